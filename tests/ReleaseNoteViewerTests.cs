/*
 * Exercises the release note viewer opened with note key 1. It covers showing the note, saving
 * edits, linking and unlinking service requests through a popup, and copying the note into the
 * creation applet. Service requests are seeded directly into HITSServiceRequest. Each
 * ServReqRelNote row pairs a note key with a request number.
 */
namespace Tests
{
	using Xunit;

	public class ReleaseNoteViewerTests
	{
		const string m_VIEWER = "Welririx.HITS.ReleaseNoteViewerApplet";

		/// Note 1, with service requests 501 and 502 fixed by employee 7 and 503 fixed by employee 9.
		static HostRun OneNote()
		{
			HostRun run = new HostRun();
			run.Sql("INSERT INTO HITSServiceRequest VALUES (501, 7, 'Login times out'), (502, 7, 'Export fails'), (503, 9, 'Printing fails')");
			run.Do("login 7 Ann Lee");
			run.CreateNote("Fix", "First note.", "Core");
			return run;
		}

		[Fact]
		public void OpeningShowsTheNoteItsComponentsAndItsServiceRequests()
		{
			HostRun run = OneNote();
			// Only request 502 is linked, so the viewer must list it and neither of the others.
			run.Sql("INSERT INTO ServReqRelNote VALUES (1, 502)");

			// The trailing 1 passes the key of the note to open.
			string output = run.Do("open " + m_VIEWER + " 1", "show");

			Assert.Contains("active: " + m_VIEWER + " /ReleaseNoteView.aspx", output);
			Assert.Contains("First note.</textarea>", output);
			Assert.Contains("<td>Server</td><td>Core</td>", output);
			Assert.Contains("<tr><th>Service Request</th><th>Summary</th></tr><tr><td>502</td><td>Export fails</td></tr>\n", output);
		}

		[Fact]
		public void SavingStoresTheChangeUnlessTheTextIsEmptied()
		{
			HostRun run = OneNote();
			run.Do("open " + m_VIEWER + " 1");

			// A successful save is reported as the command CmdUpdateRecordSuccess.
			Assert.Contains("command: CmdUpdateRecordSuccess", run.Do("set ReleaseNote.NoteText Changed note.", "set ReleaseNote.ProductFamily HITS", "click SaveReleaseNote"));
			Assert.Contains("error: Release Note Text is required.", run.Do("set ReleaseNote.NoteText ", "click SaveReleaseNote"));
			// The rejected save leaves the first save's text in place, and the note keeps its
			// single Core component.
			Assert.Equal("Changed note.|HITS|Core\n", run.Sql("SELECT NoteText, ProductFamily, ComponentName FROM ReleaseNote JOIN ReleaseNoteComponent USING (ReleaseNoteKey)"));
		}

		[Fact]
		public void ThePopupLinksTheSelectedServiceRequestsAndDeletingUnlinksOne()
		{
			HostRun run = OneNote();

			// Closing the popup with nothing selected links nothing and prints neither an error
			// nor a message.
			string output = run.Do("open " + m_VIEWER + " 1", "click ServiceRequestPopUp", "close");
			Assert.DoesNotContain("error:", output);
			Assert.DoesNotContain("message box:", output);
			Assert.EndsWith("active: " + m_VIEWER + " /ReleaseNoteView.aspx\n", output);
			Assert.Equal("", run.Sql("SELECT * FROM ServReqRelNote"));

			string popup = run.Do("click ServiceRequestPopUp", "show");
			// Requests 501 and 502 of employee 7, the signed-in user, are listed; 503, fixed by
			// employee 9, is not.
			Assert.Contains("<td>501</td><td>Login times out</td></tr><tr><td>502</td><td>Export fails</td></tr>\n</table>", popup);

			// Selecting both popup rows and closing links them to note 1.
			output = run.Do("select Grid1 0 1", "close", "show");
			Assert.Contains("message box: The Service Requests were added to the Release Note.", output);
			Assert.Contains("<td>501</td><td>Login times out</td></tr><tr><td>502</td>", output);
			Assert.Equal("1|501\n1|502\n", run.Sql("SELECT * FROM ServReqRelNote"));

			// "delete GRID2 501" marks the linked request, and DeleteServiceRequest removes only
			// that link.
			output = run.Do("delete GRID2 501", "click DeleteServiceRequest", "show");
			Assert.Contains("message box: The Service Request was removed from the Release Note.", output);
			Assert.DoesNotContain("<td>501</td>", output);
			Assert.Equal("1|502\n", run.Sql("SELECT * FROM ServReqRelNote"));
		}

		[Fact]
		public void CopyingOpensReleaseNoteAppletOnACopyOfTheNote()
		{
			HostRun run = OneNote();

			// The copy opens on the create page with the note's text and components filled in.
			string output = run.Do("open " + m_VIEWER + " 1", "click RestartProcess_CopyingPriorRN", "show");

			Assert.Contains("active: Welririx.HITS.ReleaseNoteApplet /CreateReleaseNote.aspx", output);
			Assert.Contains("First note.</textarea>", output);
			Assert.Contains("<td>Server</td><td>Core</td>", output);
			run.Do("click SaveReleaseNote");
			// Saving the unchanged copy creates note 2 with the same text and component, leaving
			// note 1 as it was.
			Assert.Equal("1|First note.|Core\n2|First note.|Core\n", run.Sql("SELECT ReleaseNoteKey, NoteText, ComponentName FROM ReleaseNote JOIN ReleaseNoteComponent USING (ReleaseNoteKey)"));
		}
	}
}
