/*
 * Checks the fixed-columns grid on FixColumns.aspx. One test reads the served HTML for the frame,
 * the overlay layers and the script settings. The others drive Chromium to scroll the frame and
 * then look at what shows at chosen points, or at which script errors are raised.
 */
using Xunit;

namespace WebControls.Tests
{
	/// <summary>FixColumns.aspx: 30 shops by 12 months in a 400 by 200 frame, the first column fixed.</summary>
	[Collection("site")]
	public class FixColumnsDataGridTests
	{
		[Fact]
		public void PageHoldsTheFrameTheOverlaysAndTheScript()
		{
			var html = WebPage.Get("FixColumns.aspx").Html;
			Assert.Contains("title=\"30 shops\"", html);
			Assert.Contains("position:absolute;width:400px;height:200px;", html);
			// The scroller's handler copies its scrollTop to child 1 and its scrollLeft to child
			// 3, which keeps the overlays in line with the body.
			Assert.Contains("<div id='LayFrame_Grid' style='left:'><div onscroll=\"this.parentElement.children[1].scrollTop=this.scrollTop;this.parentElement.children[3].scrollLeft=this.scrollLeft\"", html);
			// The three layers are expected in the order z-index 1, 3, 2.
			Assert.Matches("Z-INDEX:1;.*\\s*</div><div .*Z-INDEX:3;.*\\s*</div><div .*Z-INDEX:2;", html);
			Assert.Contains("<td id=\"HEADER0\">Name</td>", html);
			Assert.Contains("var Frame=LayFrame_Grid;var FixColumnsNum=1;", html);
		}

		[Fact]
		public void OverlaysKeepTheHeaderAndFirstColumnInViewInChromium()
		{
			using (var browser = new Browser())
			{
				browser.Open("FixColumns.aspx");
				// After scrolling 300px both ways, the top-left point should still show the fixed
				// header cell, the left edge should show a shop from the fixed column, the top
				// edge a month header and the body a number.
				var seen = browser.Run(@"
					var done = arguments[0], scroller = LayFrame_Grid.children[0], box = scroller.getBoundingClientRect();
					scroller.scrollTop = 300;
					scroller.scrollLeft = 300;
					function at(x, y) { return document.elementFromPoint(box.left + x, box.top + y).textContent; }
					setTimeout(function () { done([at(5, 5), at(5, 100), at(200, 5), at(200, 100)].join('|')); }, 500);", true);
				var cells = ((string)seen).Split('|');
				Assert.Equal("Name", cells[0]);
				Assert.Matches("^Shop (8|9|10)$", cells[1]);
				Assert.Matches("^\\d+月$", cells[2]);
				Assert.Matches("^\\d+$", cells[3]);
			}
		}

		[Fact]
		public void ScrollingWithOneRowOrNoFixedColumnRaisesNoScriptErrorInChromium()
		{
			using (var browser = new Browser())
			{
				foreach (var path in new[] { "FixColumns.aspx?rows=1", "FixColumns.aspx?fix=0" })
				{
					browser.Open(path);
					// Putting the path on both sides makes a failure name the page; the right side
					// matches only when no error was collected.
					Assert.Equal(path + " ", path + " " + browser.Run(@"
						var done = arguments[0], errors = [], scroller = LayFrame_Grid.children[0];
						window.onerror = function (message) { errors.push(message); };
						scroller.dispatchEvent(new Event('scroll'));
						setTimeout(function () { done(errors.join('|')); }, 300);", true));
				}
			}
		}
	}
}
