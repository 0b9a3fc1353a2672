/*
 * Checks the Panel control on Panel.aspx: the served HTML must hold the title, the child controls
 * inside the work-area cell and the MinNews fold script. Chromium then clicks the fold image
 * twice.
 */
using Xunit;

namespace WebControls.Tests
{
	[Collection("site")]
	public class PanelControlTests
	{
		[Fact]
		public void PanelShowsTitleChildrenAndFoldButton()
		{
			var html = WebPage.Get("Panel.aspx").Html;
			Assert.Contains("&nbsp;公司新闻</font>", html);
			Assert.Matches("<td height=\"197px\"[^>]*>\\s*<p id=\"content\">今天公司发布了新的产品。</p>\\s*<span id=\"News_Note\">欢迎访问</span>\\s*</td>", html);
			Assert.Contains("function MinNews(Sender)", html);
			Assert.Contains("<img onclick=\"MinNews(this)\"", html);
		}

		[Fact]
		public void FoldButtonHidesAndShowsTheWorkAreaInChromium()
		{
			using (var browser = new Browser())
			{
				browser.Open("Panel.aspx");
				var seen = browser.Run(@"
					var button = document.querySelector('img[onclick]'), panel = document.querySelector('form > table');
					function state() { return getComputedStyle(panel.rows[3]).display + ',' + getComputedStyle(panel.rows[4]).display; }
					var seen = [state()];
					button.click();
					seen.push(state());
					button.click();
					seen.push(state());
					return seen.join(' ');");
				// Rows 3 and 4 of the panel's table hide on the first click and come back on the
				// second.
				Assert.Equal("table-row,table-row none,none table-row,table-row", seen);
			}
		}
	}
}
