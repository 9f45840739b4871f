// The start: does the Welririx application server's part for the HITS applets. It reads commands from
// standard input, one a line, and hosts Mono's ASP.NET in-process over the web folder beside it.
namespace Host
{
	using System;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Threading;
	using System.Web;
	using System.Web.Compilation;
	using System.Web.Hosting;
	using Welririx.Core;
	using Welririx.Core.AccessControl;
	using Welririx.Standard;
	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;

	public static class Program
	{
		/// <summary>
		/// Creates one Session inside the ASP.NET application domain, then hands it each line of
		/// standard input and writes back its reply text. The loop stops when ReadLine returns null
		/// at the end of input.
		/// </summary>
		public static void Main()
		{
			Session session = Session.Create();
			string line;
			while ((line = Console.ReadLine()) != null)
				Console.Write(session.Execute(line));
		}
	}

	/// The host's loop, inside the ASP.NET application domain.
	public class Session : MarshalByRefObject
	{
		/// <summary>
		/// Runs inside the domain made by CreateApplicationHost. It sets en-US as the culture for
		/// the current thread and as the default for new threads, so int.Parse and other number and
		/// date handling work the same way every time.
		/// </summary>
		public Session()
		{
			CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			BuildManager.GetReferencedAssemblies(); // loads the web folder's bin/
		}

		public static Session Create()
		{
			// The new domain has virtual path "/" and is rooted at the "web" folder under the
			// executable's base directory. Main gets back a proxy, and calls cross into the domain
			// because Session is a MarshalByRefObject.
			return (Session)ApplicationHost.CreateApplicationHost(typeof(Session), "/", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "web"));
		}

		/// <summary>
		/// A null lease never expires, so the proxy held by Main stays valid however long the gap
		/// between input lines.
		/// </summary>
		public override object InitializeLifetimeService() => null;

		/// Runs one command, loads the active applet's page as a browser would, and tells what came of it.
		public string Execute(string line)
		{
			// A blank or all-space line has no words and gives an empty reply.
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return "";
			StringBuilder output = new StringBuilder();
			string page = null;
			try
			{
				// Run returns null for commands with nothing to report. Load runs after the
				// command so the page reflects it, and it is skipped if Run throws.
				Result res = Run(VisualApplet.ActiveApplet, words);
				if (res != null && !res.IsSuccess)
					output.AppendLine("error: " + res.Message);
				page = Load();
			}
			catch (Exception e)
			{
				// Invoke wraps a thrown exception in another one, so the inner message is shown
				// when there is one.
				output.AppendLine("error: " + (e.InnerException ?? e).Message);
			}
			foreach (string message in VisualApplet.Outbox)
				output.AppendLine(message);
			// The messages are cleared after being written so the next command does not repeat
			// them.
			VisualApplet.Outbox.Clear();
			VisualApplet active = VisualApplet.ActiveApplet;
			if (active != null)
				output.AppendLine("active: " + active.GetType().FullName + " " + active.ViewUrl);
			// Run does nothing for "show"; its only effect is printing the page here.
			if (words[0] == "show")
				output.AppendLine(page);
			return output.ToString();
		}

		static Result Run(VisualApplet applet, string[] words)
		{
			// Holds the words from the third on, rejoined by single spaces; for example, "login 12
			// Ann Lee" gives "Ann Lee".
			string value = string.Join(" ", words.Skip(2));
			switch (words[0])
			{
				case "login":
					ServerApplication.CurrentUser = new User { Employee = new Employee { EmployeeID = EmployeeID.Parse(words[1]), Name = value } };
					return null;
				case "open":
					return VisualApplet.Open(words[1], null, null, words.Length > 2 ? (object)int.Parse(words[2]) : null);
				case "set":
					applet.SetBound(words[1], value);
					return null;
				case "add":
					object item = ServerApplication.NewComponent(words[2], null, ServerApplication.CurrentUser);
					// Each word after the type name is a name=value pair, for example Key=3.
					foreach (string[] member in words.Skip(3).Select(pair => pair.Split('=')))
						VisualApplet.SetMember(item, member[0], member[1]);
					object collection = applet.GetBound(words[1]);
					// Add is looked up by name, so the bound collection can be of any type that
					// has a public Add method.
					collection.GetType().GetMethod("Add").Invoke(collection, new[] { item });
					applet.UpdateGridStates();
					return null;
				case "post":
					applet.Page.Post(words[1], value);
					return null;
				case "select":
					GridState grid = (GridState)applet.VContext.ControlValues[words[1]];
					grid.SelectedRows.Clear();
					// Replaces the selection with the rows at the given indexes; for example,
					// "select G 0 2" selects the first and third rows.
					grid.SelectedRows.AddRange(words.Skip(2).Select(row => grid.Rows[int.Parse(row)]));
					return null;
				case "delete":
					((GridState)applet.VContext.ControlValues[words[1]]).DeletedKeys.Add(words[2]);
					return null;
				case "click":
					applet.PostPage();
					// The second word names a public method that takes no arguments; its return
					// value is cast to Result.
					return applet.Call(() => (Result)applet.GetType().GetMethod(words[1], Type.EmptyTypes).Invoke(applet, null));
				case "close":
					return applet.Call(applet.ClosePopup);
				case "show":
					return null;
				default:
					return new Result(1, ResultSeverity.Error, "unknown command: " + words[0]);
			}
		}

		/// Runs the active applet's page (a search control inside Search.aspx) and gives its HTML.
		static string Load()
		{
			string url = VisualApplet.ActiveApplet?.ViewUrl?.TrimStart('/');
			if (url == null)
				return null;
			// A control path such as "/A/B.ascx" becomes "Search.aspx?control=/A/B.ascx".
			if (url.EndsWith(".ascx"))
				url = "Search.aspx?control=/" + url;
			int query = url.IndexOf('?');
			StringWriter html = new StringWriter();
			// Splits at the first '?' into the page path and the query, with a null query when
			// there is none.
			Request request = new Request(query < 0 ? url : url.Substring(0, query), query < 0 ? null : url.Substring(query + 1), html);
			HttpRuntime.ProcessRequest(request);
			// Waits until EndOfRequest signals, because ProcessRequest can return before the page
			// is written.
			request.Done.WaitOne();
			if (request.Status != 200)
				throw new Exception("page " + request.Status + ": " + Regex.Match(html.ToString(), "<title>(.*?)</title>", RegexOptions.Singleline).Groups[1].Value);
			return html.ToString();
		}

		class Request : SimpleWorkerRequest
		{
			public readonly ManualResetEvent Done = new ManualResetEvent(false);
			/// <summary>
			/// Stays 200 unless SendStatus reports another code.
			/// </summary>
			public int Status = 200;

			public Request(string page, string query, TextWriter output) : base(page, query, output)
			{
			}

			public override void SendStatus(int statusCode, string statusDescription)
			{
				Status = statusCode;
				base.SendStatus(statusCode, statusDescription);
			}

			public override void EndOfRequest()
			{
				base.EndOfRequest();
				Done.Set();
			}
		}
	}
}
