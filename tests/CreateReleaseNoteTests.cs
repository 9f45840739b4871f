/*
 * Drives the release note creation applet through a fresh host session and database for each test.
 * Each test checks both the rows written to ReleaseNote and ReleaseNoteComponent and the text the
 * host prints. Host command lines go through HostRun.Do, and the tables are read back through
 * HostRun.Sql, which gives each row as values joined by '|' with a newline. Saving checks for
 * components before it checks the text, and the restart, copy and popup clicks move between pages
 * and applets.
 */
namespace Tests
{
	using System;
	using Xunit;

	public class CreateReleaseNoteTests
	{
		[Fact]
		public void SavingStoresTheNoteAndItsComponentsAndShowsThePostSubmitPage()
		{
			HostRun run = new HostRun();
			string output = run.Do("login 7 Ann Lee",
				"open Welririx.HITS.ReleaseNoteApplet",
				"add ReleaseNote.ReleaseNoteComponents Welririx.HITS.ReleaseNoteComponent ComponentType=Server ComponentName=Core",
				"add ReleaseNote.ReleaseNoteComponents Welririx.HITS.ReleaseNoteComponent ComponentType=Client ComponentName=UI",
				"set ReleaseNote.ReleaseNoteType Fix",
				"set ReleaseNote.NoteText Fixes the login timeout.",
				"set ReleaseNote.SoftwareChange 12",
				"set ReleaseNote.CustDistributable true",
				"click SaveReleaseNote",
				"show");

			// The first note gets key 1, and ReleaseNoteBy holds 7, the number given at login. The
			// review columns stay unset: QAReviewedBy reads back empty and QAReviewedDateTime as
			// DateTime.MinValue in current-culture text.
			Assert.Equal("1|Fix|7|12|Fixes the login timeout.|True||" + DateTime.MinValue + "\n",
				run.Sql("SELECT ReleaseNoteKey, ReleaseNoteType, ReleaseNoteBy, SoftwareChange, NoteText, CustDistributable, QAReviewedBy, QAReviewedDateTime FROM ReleaseNote"));
			// Both components belong to note 1 and come back in the order they were added.
			Assert.Equal("1|Server|Core\n1|Client|UI\n", run.Sql("SELECT ReleaseNoteKey, ComponentType, ComponentName FROM ReleaseNoteComponent"));
			Assert.Contains("active: Welririx.HITS.ReleaseNoteApplet /PostSubmitRN.aspx", output);
			Assert.Contains("<span id=\"lbMessage\">was successfully created.</span>", output);
			Assert.Contains("<span id=\"lbReleaseNoteNo\">1</span>", output);
			// The post-submit page shows the name from the login, not the number 7 stored in
			// ReleaseNoteBy.
			Assert.Contains("<B>ReleaseNoteType: </B> Fix<BR><B>ReleaseNoteBy: </B> Ann Lee<BR>", output);
		}

		[Fact]
		public void SavingWithoutAComponentOrWithoutTextStoresNothing()
		{
			HostRun run = new HostRun();
			run.Do("login 7 Ann Lee", "open Welririx.HITS.ReleaseNoteApplet", "set ReleaseNote.NoteText Some text");

			// Text is set but no component has been added, so the component check is the one that
			// fails first.
			Assert.Contains("error: At least one component is required before a Release Note can be saved.", run.Do("click SaveReleaseNote"));

			// The trailing space after NoteText sets the text to empty, so this second save fails
			// on the text check instead.
			run.Do("add ReleaseNote.ReleaseNoteComponents Welririx.HITS.ReleaseNoteComponent ComponentType=Server ComponentName=Core",
				"set ReleaseNote.NoteText ");
			string output = run.Do("click SaveReleaseNote");

			Assert.Contains("error: Release Note Text is required.", output);
			// A failed save stays on the create page.
			Assert.Contains("/CreateReleaseNote.aspx", output);
			// Neither failed save leaves a ReleaseNote row behind.
			Assert.Equal("0\n", run.Sql("SELECT COUNT(*) FROM ReleaseNote"));
		}

		[Fact]
		public void CopyingThePriorNoteStartsANewNoteWithItsFieldsAndComponents()
		{
			HostRun run = new HostRun();
			run.Do("login 7 Ann Lee");
			// This saves note 1 with a Server/Core component and leaves the applet on the
			// post-submit page.
			run.CreateNote("Fix", "First note.", "Core");

			string output = run.Do("click RestartProcess_CopyingPriorRN", "show");

			Assert.Contains("active: Welririx.HITS.ReleaseNoteApplet /CreateReleaseNote.aspx", output);
			Assert.Contains("value=\"Fix\"", output);
			Assert.Contains("<td>Server</td><td>Core</td>", output);

			run.Do("set ReleaseNote.NoteText Second note.", "click SaveReleaseNote");

			// The copy is saved as note 2 and note 1 is unchanged.
			Assert.Equal("1|Fix|First note.\n2|Fix|Second note.\n", run.Sql("SELECT ReleaseNoteKey, ReleaseNoteType, NoteText FROM ReleaseNote"));
			// The copied component gets a key of its own (2) under note 2 rather than being shared
			// with note 1.
			Assert.Equal("1|1|Core\n2|2|Core\n", run.Sql("SELECT ComponentKey, ReleaseNoteKey, ComponentName FROM ReleaseNoteComponent"));
		}

		[Fact]
		public void RestartingShowsTheCreatePageOnANewNote()
		{
			HostRun run = new HostRun();
			run.Do("login 7 Ann Lee");
			run.CreateNote("Fix", "First note.");

			string output = run.Do("click RestartProcess", "show");

			Assert.Contains("active: Welririx.HITS.ReleaseNoteApplet /CreateReleaseNote.aspx", output);
			// A restart keeps nothing from the prior note: neither its text nor any component row
			// appears.
			Assert.DoesNotContain("First note.", output);
			Assert.DoesNotContain("<td>", output);
			// With no components carried over, saving the new note fails on the component check.
			Assert.Contains("error: At least one component is required", run.Do("set ReleaseNote.NoteText Second note.", "click SaveReleaseNote"));
		}

		[Fact]
		public void TheCreatePageOpensTheInfoViewerAndTheSoftwareChangeSearch()
		{
			HostRun run = new HostRun();
			// SoftwareChange is seeded directly with a number and a description for each row.
			run.Sql("INSERT INTO SoftwareChange VALUES (12, 'Login rework'), (13, 'Export')");
			run.Do("login 7 Ann Lee");
			run.CreateNote("Fix", "First note.");

			string viewer = run.Do("click OpenInfoviewer", "show");
			// The first close leaves the viewer before the search is opened from the same create
			// page.
			string search = run.Do("close", "click SoftwareChangePopup", "show");

			Assert.Contains("active: Welririx.HITS.ReleaseNoteViewerApplet /ReleaseNoteView.aspx", viewer);
			Assert.Contains("First note.", viewer);
			Assert.Contains("active: Welririx.HITS.SoftwareChangeLookupApplet /SoftwareChangeLookup.ascx", search);
			Assert.Contains("<td>12</td><td>Login rework</td></tr><tr><td>13</td><td>Export</td>", search);
			// Closing the search returns to the post-submit page where CreateNote left the applet.
			Assert.Contains("active: Welririx.HITS.ReleaseNoteApplet /PostSubmitRN.aspx", run.Do("close"));
		}
	}
}
