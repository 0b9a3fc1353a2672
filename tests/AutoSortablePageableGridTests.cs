/*
 * Checks AutoSortablePageableGrid from the outside and from the inside. Most tests fetch example
 * pages through WebPage, then follow postback links or fill the Go boxes, and read the page number
 * from the 当前页 label and the rows from text-only cells. One test drives Chromium to see the Go
 * link post back by script. The last two build grids in process and call their event handlers
 * directly. Every expected row comes from Row, and Table builds the same 23 rows for the
 * in-process grids.
 */
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Web.UI.WebControls;
using TaldeTro.Web.UI.WebControl;
using Xunit;

namespace WebControls.Tests
{
	/// <summary>Grid.aspx: 23 rows, Id 1 to 23 and Name "User " + the letter 'A' + Id * 7 % 23; PageSize 5.</summary>
	[Collection("site")]
	public class AutoSortablePageableGridTests
	{
		/// <summary>
		/// 7 and 23 share no factor, so ids 1 to 23 give each letter A to W exactly once: Row(1) is
		/// "1 User H" (7 → H), Row(2) is "1 User O"'s neighbour "2 User O" (14 → O), and Row(23) is
		/// "23 User A" (161 % 23 = 0).
		/// </summary>
		static string Row(int id) => id + " User " + (char)('A' + id * 7 % 23);

		static string[] Page(params int[] ids) => System.Array.ConvertAll(ids, Row);

		/// <summary>
		/// The page number is read from the 当前页 label, so this also checks the label is kept in
		/// step with the rows.
		/// </summary>
		static void Shows(WebPage page, int current, params int[] ids)
		{
			Assert.Equal(current, page.CurrentPage);
			Assert.Equal(Page(ids), page.Rows());
		}

		[Fact]
		public void PageBarLinksPageThroughTheTable()
		{
			var page = WebPage.Get("Grid.aspx");
			Assert.Equal(Page(1, 2, 3, 4, 5), page.Rows());
			// 23 rows at 5 a page make 5 pages, and the last one holds only ids 21 to 23.
			Assert.Contains("总页数:5&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;总记录数:23", page.Html);
			page = page.Click("下一页");
			Shows(page, 2, 6, 7, 8, 9, 10);
			page = page.Click("尾页");
			Shows(page, 5, 21, 22, 23);
			page = page.Click("上一页");
			Shows(page, 4, 16, 17, 18, 19, 20);
			page = page.Click("首页");
			Shows(page, 1, 1, 2, 3, 4, 5);
		}

		[Fact]
		public void GoPagesToTheNumberTypedInEitherBox()
		{
			// The typed values fill the text inputs in order: "3" goes to the first Go box and the
			// second is left empty.
			var page = WebPage.Get("Grid.aspx").PostBack("Grid", "GridGo", "3", "");
			Shows(page, 3, 11, 12, 13, 14, 15);
			Assert.Contains("name=\"Grid\" MaxLength=\"10\" value=\"3\"", page.Html);
			// With 3 in the first box and 99 in the second, the test expects the second box to win
			// and a number past the end to land on the last page, 5.
			page = page.Click("首页").PostBack("Grid", "GridGo", "3", "99");
			Shows(page, 5, 21, 22, 23);
			// With both boxes empty the grid is expected to stay on the page it was on, 4.
			page = page.Click("上一页").PostBack("Grid", "GridGo", "", "");
			Shows(page, 4, 16, 17, 18, 19, 20);
		}

		[Fact]
		public void PageBarStandsWhereAutoPageLocationSays()
		{
			var all = WebPage.Get("Grid.aspx").Html;
			int grid = all.IndexOf("id=\"Grid\"");
			// Grid.aspx is expected to draw the page bar both above and below the grid, Sql.aspx
			// only above and General.aspx only below.
			Assert.True(all.IndexOf("跳转至") < grid && all.LastIndexOf("跳转至") > grid);
			var top = WebPage.Get("Sql.aspx").Html;
			Assert.True(top.IndexOf("跳转至") < top.IndexOf("id=\"Grid\"") && top.IndexOf("跳转至") == top.LastIndexOf("跳转至"));
			var bottom = WebPage.Get("General.aspx").Html;
			Assert.True(bottom.IndexOf("跳转至") > bottom.IndexOf("id=\"Grid\"") && bottom.IndexOf("跳转至") == bottom.LastIndexOf("跳转至"));
		}

		[Fact]
		public void HeaderSortsAscendingFirstThenReverses()
		{
			// Sorting from page 2 is expected to go back to page 1, and it starts ascending, so
			// the first names are A to E.
			var page = WebPage.Get("Grid.aspx").Click("下一页").Click("姓名");
			Assert.Equal(1, page.CurrentPage);
			Assert.Equal(new[] { "User A", "User B", "User C", "User D", "User E" }, Names(page));
			// The test expects webdings glyph 5 after the header on an ascending sort and glyph 6
			// after a second click on the same header reverses it.
			Assert.Contains("姓名</a><span style=\"font-family:webdings;font-size:X-Small;\"> 5</span>", page.Html);
			page = page.Click("姓名");
			Assert.Equal(1, page.CurrentPage);
			Assert.Equal(new[] { "User W", "User V", "User U", "User T", "User S" }, Names(page));
			Assert.Contains("姓名</a><span style=\"font-family:webdings;font-size:X-Small;\"> 6</span>", page.Html);
			// Clicking a different header starts ascending again on that column, which brings back
			// the original id order.
			page = page.Click("编号");
			Assert.Equal(Page(1, 2, 3, 4, 5), page.Rows());
			Assert.Contains("编号</a><span style=\"font-family:webdings;font-size:X-Small;\"> 5</span>", page.Html);
		}

		[Fact]
		public void GoWrittenAsATextLinkPostsBackInChromium()
		{
			using (var browser = new Browser())
			{
				browser.Open("Sql.aspx");
				// window.before marks the old document: the loop below waits until a new document
				// has replaced it and finished loading, giving up after 20 seconds.
				browser.Run("window.before = true; document.getElementById('Goto_Grid').value = '2'; document.getElementById('GridGo').click();");
				for (var waited = Stopwatch.StartNew(); (bool)browser.Run("return !!window.before || document.readyState != 'complete'") && waited.Elapsed.TotalSeconds < 20; )
					Thread.Sleep(200);
				// slice(1) skips the header row, so only the ids of the data rows are joined.
				Assert.Equal("/Sql.aspx 当前页:2 6,7,8,9,10", browser.Run(@"
					var ids = [].slice.call(document.querySelectorAll('#Grid tr'), 1).map(function (row) { return row.cells[0].textContent; });
					return location.pathname + ' ' + document.body.textContent.match(/当前页:\d+/)[0] + ' ' + ids.join(',');"));
			}
		}

		[Fact]
		public void GeneralGridPagesWithItsPagerAndThePageBarAndKeepsTheSort()
		{
			var page = WebPage.Get("General.aspx");
			Assert.Equal(Page(1, 2, 3, 4, 5), page.Rows());
			Assert.Contains("当前页:1&nbsp;&nbsp;&nbsp;&nbsp;总页数:5&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;总记录数:23", page.Html);
			// The General grid's own pager links, written as "[ n ]", page it as well as the page
			// bar does.
			page = page.Click("[ 2 ]");
			Assert.Equal(Page(6, 7, 8, 9, 10), page.Rows());
			page = page.Click("下一页");
			Shows(page, 3, 11, 12, 13, 14, 15);
			Assert.Contains(">Page 3</span>", page.Html);
			// Unlike Grid.aspx, sorting here is expected to keep page 3, which in name order holds
			// K to O (the 11th to 15th letters).
			page = page.Click("姓名");
			Assert.Equal(new[] { "User K", "User L", "User M", "User N", "User O" }, Names(page));
			page = page.Click("[ 4 ]");
			Assert.Equal(new[] { "User P", "User Q", "User R", "User S", "User T" }, Names(page));
			page = page.Click("尾页");
			Assert.Equal(new[] { "User U", "User V", "User W" }, Names(page));
			// Going back to page 1 through the Go box keeps the name sort, so the page shows A to
			// E.
			page = page.PostBack("Grid", "GridGo", "1");
			Assert.Equal(new[] { "User A", "User B", "User C", "User D", "User E" }, Names(page));
		}

		static DataTable Table()
		{
			var table = new DataTable();
			table.Columns.Add("Id", typeof(int));
			table.Columns.Add("Name", typeof(string));
			for (int id = 1; id <= 23; id++)
				table.Rows.Add(id, Row(id).Substring(id.ToString().Length + 1));
			return table;
		}

		[Fact]
		public void GeneralGridBoundToADataViewKeepsItsRowsForThePager()
		{
			var view = Table().DefaultView;
			// Id > 3 leaves ids 4 to 23, which is 20 rows or 4 pages of 5; page index 1 is the
			// second page, ids 9 to 13, so its first cell is 9.
			view.RowFilter = "Id > 3";
			var grid = new AutoSortablePageableGrid { AutoSortWay = Way.General, AllowPaging = true, PageSize = 5, DataSource = view };
			grid.DataBind();
			Assert.Equal((20, 4), (grid.RecordCount, grid.AutoPageCount));
			grid.OnPageIndexChanged(null, new DataGridPageChangedEventArgs(null, 1));
			Assert.Equal("9", grid.Items[0].Cells[0].Text);
		}

		[Fact]
		public void HeaderLeavesTheOrderAloneWithoutAllowAutoSort()
		{
			var grid = new AutoSortablePageableGrid { PageSize = 5, AllowAutoSort = false };
			grid.DataBind(Table());
			// A Sort command on Name with AllowAutoSort off must leave id 1 in the first row.
			grid.OnSortCommand(null, new DataGridSortCommandEventArgs(null, new DataGridCommandEventArgs(null, null, new CommandEventArgs("Sort", "Name"))));
			Assert.Equal("1", grid.Items[0].Cells[0].Text);
		}

		/// <summary>
		/// Drops the id and the first space, keeping "User X".
		/// </summary>
		static string[] Names(WebPage page) => System.Array.ConvertAll(page.Rows(), row => row.Substring(row.IndexOf(' ') + 1));
	}
}
