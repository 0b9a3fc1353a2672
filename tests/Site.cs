using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;
using Xunit;

namespace WebControls.Tests
{
	/// <summary>
	/// Runs example/serve (the example site in the ASP.NET host, with the SQL Server stand-in) for
	/// the tests of the "site" collection, and stops it and all it started afterwards.
	/// </summary>
	public sealed class Site : IDisposable
	{
		public const string Root = "http://127.0.0.1:8080/";
		public static readonly string Folder = FindFolder();
		readonly Process serve;

		public Site()
		{
			var start = new ProcessStartInfo("bash", Path.Combine(Folder, "example", "serve"))
			{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
			serve = Process.Start(start);
			serve.OutputDataReceived += delegate { };
			serve.ErrorDataReceived += delegate { };
			serve.BeginOutputReadLine();
			serve.BeginErrorReadLine();
			for (var waited = Stopwatch.StartNew(); ; Thread.Sleep(500))
			{
				try
				{
					WebPage.Get("Panel.aspx");
					return;
				}
				catch (WebException) when (waited.Elapsed < TimeSpan.FromMinutes(3) && !serve.HasExited)
				{
				}
			}
		}

		public void Dispose()
		{
			Process.Start("kill", "-TERM " + serve.Id).WaitForExit();
			serve.WaitForExit();
		}

		static string FindFolder()
		{
			var folder = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(folder, "example", "serve")))
				folder = Path.GetDirectoryName(folder.TrimEnd('/'));
			return folder;
		}
	}

	[CollectionDefinition("site")]
	public class SiteCollection : ICollectionFixture<Site>
	{
	}

	/// <summary>
	/// A page of the site as a browser holds it: GET it, then post its form back as __doPostBack
	/// does, with every hidden and text input.
	/// </summary>
	public class WebPage
	{
		public readonly string Path, Html;

		WebPage(string path, string html)
		{
			Path = path;
			Html = html;
		}

		public static WebPage Get(string path)
		{
			return new WebPage(path, new WebClient { Encoding = Encoding.UTF8 }.DownloadString(Site.Root + path));
		}

		/// <summary>Follows the postback link whose text is <paramref name="text"/>.</summary>
		public WebPage Click(string text)
		{
			var link = Regex.Match(Html, "<a [^>]*href=\"javascript:([^\"]*)\"[^>]*>" + Regex.Escape(text) + "</a>");
			Assert.True(link.Success, "no link " + text);
			var call = Regex.Match(HttpUtility.HtmlDecode(link.Groups[1].Value), @"__doPostBack\('([^']*)','([^']*)'\)");
			return PostBack(call.Groups[1].Value, call.Groups[2].Value);
		}

		/// <summary>Posts back; <paramref name="typed"/> replaces the value of the text inputs in order.</summary>
		public WebPage PostBack(string target, string argument, params string[] typed)
		{
			var fields = new List<string>();
			int text = 0;
			foreach (Match input in Regex.Matches(Html, "<input [^>]*>"))
			{
				string name = Attribute(input.Value, "name"), type = Attribute(input.Value, "type")?.ToLower();
				if (name == null || (type != "hidden" && type != "text"))
					continue;
				string value = name == "__EVENTTARGET" ? target : name == "__EVENTARGUMENT" ? argument : Attribute(input.Value, "value") ?? "";
				if (type == "text" && text < typed.Length)
					value = typed[text++];
				fields.Add(Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(value));
			}
			var client = new WebClient { Encoding = Encoding.UTF8 };
			client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
			return new WebPage(Path, client.UploadString(Site.Root + Path, string.Join("&", fields)));
		}

		static string Attribute(string tag, string name)
		{
			var match = Regex.Match(tag, @"\s" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
			return match.Success ? HttpUtility.HtmlDecode(match.Groups[1].Value) : null;
		}

		/// <summary>The texts of the cells that hold only text, row by row.</summary>
		public string[] Rows()
		{
			return Regex.Matches(Html, @"<tr[^>]*>\s*((?:<td>[^<]*</td>)+)\s*</tr>").Cast<Match>()
				.Select(row => string.Join(" ", Regex.Matches(row.Groups[1].Value, "<td>([^<]*)</td>").Cast<Match>().Select(cell => cell.Groups[1].Value)))
				.ToArray();
		}

		public int CurrentPage => int.Parse(Regex.Match(Html, @"当前页:(\d+)").Groups[1].Value);
	}

	/// <summary>
	/// Headless Chromium driven through chromedriver's WebDriver protocol, for the controls' scripts.
	/// </summary>
	public sealed class Browser : IDisposable
	{
		readonly Process driver;
		readonly string session;
		readonly JavaScriptSerializer json = new JavaScriptSerializer();

		public Browser()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			driver = Process.Start(new ProcessStartInfo("chromedriver", "--port=" + port) { UseShellExecute = false, RedirectStandardOutput = true });
			session = "http://127.0.0.1:" + port + "/session";
			var options = new { binary = "/usr/bin/chromium", args = new[] { "--headless", "--no-sandbox", "--disable-gpu", "--disable-background-networking", "--window-size=800,600" } };
			for (var waited = Stopwatch.StartNew(); ; Thread.Sleep(200))
			{
				try
				{
					var created = Send("", new { capabilities = new { alwaysMatch = new Dictionary<string, object> { { "goog:chromeOptions", options } } } });
					session += "/" + ((Dictionary<string, object>)created)["sessionId"];
					return;
				}
				catch (WebException) when (waited.Elapsed < TimeSpan.FromSeconds(30))
				{
				}
			}
		}

		public void Open(string path)
		{
			Send("/url", new { url = Site.Root + path });
		}

		/// <summary>Runs a script in the page; with async, it ends by calling its last argument.</summary>
		public object Run(string script, bool async = false)
		{
			return Send(async ? "/execute/async" : "/execute/sync", new { script, args = new object[0] });
		}

		object Send(string path, object body)
		{
			var client = new WebClient { Encoding = Encoding.UTF8 };
			client.Headers[HttpRequestHeader.ContentType] = "application/json";
			var answer = (Dictionary<string, object>)json.DeserializeObject(client.UploadString(session + path, json.Serialize(body)));
			return answer["value"];
		}

		public void Dispose()
		{
			try
			{
				new WebClient().UploadString(session, "DELETE", "");
			}
			finally
			{
				driver.Kill();
				driver.WaitForExit();
			}
		}
	}
}
