/*
 * Checks the grid over the Employees table through SqlClient, both on Sql.aspx and when bound in
 * process. It also checks ConnectionXMLDocument, which reads, writes and checks the XML file that
 * holds the connection settings. Each SettingsFileTests instance works on its own temporary file,
 * and Dispose deletes that file.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using TaldeTro.ImportExportLibrary;
using TaldeTro.Web.UI.WebControl;
using Xunit;

namespace WebControls.Tests
{
	/// <summary>Sql.aspx and the grid over the SQL Server stand-in's Employees table (Id 1 to 12).</summary>
	[Collection("site")]
	public class SqlTests
	{
		[Fact]
		public void SqlPageRunsTheQueryForEachPageAndSort()
		{
			var page = WebPage.Get("Sql.aspx");
			// 12 rows at 5 a page make 3 pages.
			Assert.Equal(new[] { "1 Zhang", "2 Wang", "3 Li", "4 Zhao", "5 Chen" }, page.Rows());
			Assert.Contains("总页数:3&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;总记录数:12", page.Html);
			page = page.Click("下一页");
			Assert.Equal(new[] { "6 Liu", "7 Yang", "8 Huang", "9 Wu", "10 Zhou" }, page.Rows());
			// The view state is decoded from Base64 to make sure the connection string, seen here
			// by its catalog name, is not written into the page.
			var viewState = Convert.FromBase64String(Regex.Match(page.Html, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value);
			Assert.DoesNotContain("initial catalog=Dravinix", Encoding.UTF8.GetString(viewState));
			page = page.Click("姓名");
			// Sorting from page 2 is expected to return to page 1 and show the names in ascending
			// order.
			Assert.Equal(new[] { "5 Chen", "8 Huang", "3 Li", "6 Liu", "12 Sun" }, page.Rows());
		}

		[Fact]
		public void GridBindsAQueryOverASqlConnection()
		{
			var grid = new AutoSortablePageableGrid { PageSize = 5, DefaultSortString = "Name desc" };
			// The connection string comes from the example site's Config.xml, so this test reaches
			// the same server as the site.
			grid.DataBind("select Id, Name from Employees", new SqlConnection(ConnectionXMLDocument.GetConnectionString(Path.Combine(Site.Folder, "example", "Config.xml"))));
			// 12 rows give 3 pages of 5, and only the 5 rows of the first page become Items; "Name
			// desc" puts Zhou first.
			Assert.Equal((3, 12, 5), (grid.AutoPageCount, grid.RecordCount, grid.Items.Count));
			Assert.Equal("Zhou", grid.Items[0].Cells[1].Text);
		}
	}

	public class SettingsFileTests : IDisposable
	{
		/// <summary>
		/// A fresh GUID file name for each instance keeps tests from sharing a settings file.
		/// </summary>
		readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

		public void Dispose()
		{
			File.Delete(path);
		}

		[Fact]
		public void MissingFileIsCreatedWithTheDefaults()
		{
			// A missing file gives the default settings and is written to disk with them.
			Assert.Equal("data source=localhost;initial catalog=Dravinix;user id=sa;password=;persist security info=False;", ConnectionXMLDocument.GetConnectionString(path));
			Assert.Contains("<SqlServerName>localhost</SqlServerName>", File.ReadAllText(path));
		}

		[Fact]
		public void SavedAndHandEditedFilesGiveTheirValues()
		{
			var saved = ConnectionXMLDocument.CreateConnectionStringFile(path, new ConnectionClass("srv", "Sales", "app", "pw", "persist security info=False;"));
			Assert.Equal("data source=srv;initial catalog=Sales;user id=app;password=pw;persist security info=False;", saved.GetConnectionString());
			// The values edited by hand in the file must show in the next connection string.
			File.WriteAllText(path, File.ReadAllText(path).Replace("srv", "db.example").Replace("<PassWord>pw</PassWord>", "<PassWord>secret</PassWord>"));
			Assert.Equal("data source=db.example;initial catalog=Sales;user id=app;password=secret;persist security info=False;", ConnectionXMLDocument.GetConnectionString(path));
		}

		[Fact]
		public void FileWithAFieldMissingRaisesTheErrorNamingTheFile()
		{
			// The file has no DatabaseName or PassWord element, so reading it must throw an
			// Exception whose message names the file.
			File.WriteAllText(path, "<ConnectionString><SqlServerName>srv</SqlServerName><UserName>sa</UserName></ConnectionString>");
			var error = Assert.Throws<Exception>(() => ConnectionXMLDocument.GetConnectionString(path));
			Assert.Contains("数据库连接文件(" + path + ")有错误", error.Message);
		}
	}
}
