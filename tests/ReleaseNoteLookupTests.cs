/*
 * Exercises the release note lookup applet: searching by check boxes and criteria, the two check
 * boxes clearing each other, and assigning or completing the selected notes. Notes are made
 * through CreateNote, and their review state is set directly with SQL. "post" sets a control value
 * that a later "click" reads. "select Grid1" picks result rows by position, and Keys pulls the
 * note numbers out of the rendered grid.
 */
namespace Tests
{
	using System;
	using System.Linq;
	using System.Text.RegularExpressions;
	using Xunit;

	public class ReleaseNoteLookupTests
	{
		const string m_LOOKUP = "Welririx.HITS.ReleaseNoteLookupApplet";

		/// Notes 1 and 2 are assigned to employee 12, note 3 is not.
		static HostRun ThreeNotes()
		{
			HostRun run = new HostRun();
			run.Do("login 7 Ann Lee");
			run.CreateNote("Fix", "One.", "Core");
			run.CreateNote("Feature", "Two.", "UI");
			run.CreateNote("Fix", "Three.", "Core");
			// Keys below 3 are notes 1 and 2. The lookup is opened last, so each test starts on
			// it.
			run.Sql("UPDATE ReleaseNote SET QAReviewedBy = 12 WHERE ReleaseNoteKey < 3");
			run.Do("open " + m_LOOKUP);
			return run;
		}

		/// The release note numbers that the grid shows.
		static string Keys(string output) => string.Join(",", Regex.Matches(output, "<tr><td>(\\d+)</td>").Cast<Match>().Select(match => match.Groups[1].Value));

		[Fact]
		public void SearchingFollowsTheCheckBoxesAndTheCriteria()
		{
			HostRun run = ThreeNotes();

			// With nothing posted, the search returns every note, in key order.
			Assert.Equal("1,2,3", Keys(run.Do("click PerformSearch", "show")));
			// cbAssigned keeps only the notes whose QAReviewedBy is set.
			Assert.Equal("1,2", Keys(run.Do("post cbAssigned true", "click PerformSearch", "show")));
			// Posted values persist between searches, so cbAssigned has to be cleared before
			// cbOpenUnassigned alone selects note 3.
			Assert.Equal("3", Keys(run.Do("post cbAssigned false", "post cbOpenUnassigned true", "click PerformSearch", "show")));
			Assert.Equal("2", Keys(run.Do("post cbOpenUnassigned false", "post EBReleaseNoteType Feature", "click PerformSearch", "show")));
			// Posting an empty type drops the type filter, so only the component name Core
			// applies, matching notes 1 and 3.
			Assert.Equal("1,3", Keys(run.Do("post EBReleaseNoteType ", "post EBCompName Core", "click PerformSearch", "show")));
		}

		[Fact]
		public void EachCheckBoxClearsTheOther()
		{
			HostRun run = ThreeNotes();
			// Both boxes are checked first, so the click handler has a conflict to resolve.
			run.Do("post cbAssigned true", "post cbOpenUnassigned true");

			// OnAssignSelect keeps cbAssigned and unchecks cbOpenUnassigned. The rendered IDs
			// carry the ctl00 prefix.
			string output = run.Do("click OnAssignSelect", "show");
			Assert.Contains("id=\"ctl00_cbAssigned\" type=\"checkbox\" name=\"ctl00$cbAssigned\" checked=\"checked\"", output);
			Assert.DoesNotContain("name=\"ctl00$cbOpenUnassigned\" checked", output);

			// OnOpenUnassignedSelect does the reverse.
			output = run.Do("post cbOpenUnassigned true", "click OnOpenUnassignedSelect", "show");
			Assert.DoesNotContain("name=\"ctl00$cbAssigned\" checked", output);
			Assert.Contains("name=\"ctl00$cbOpenUnassigned\" checked=\"checked\"", output);
		}

		[Fact]
		public void AssigningStoresTheReviewerOnTheSelectedNotes()
		{
			HostRun run = new HostRun();
			run.Do("login 7 Ann Lee");
			run.CreateNote("Fix", "One.");
			run.CreateNote("Fix", "Two.");
			run.CreateNote("Fix", "Three.");

			// Rows 0 and 2 of the unfiltered search are notes 1 and 3.
			string output = run.Do("open " + m_LOOKUP, "click PerformSearch", "select Grid1 0 2", "click OnAssignTo");
			Assert.Contains("active: Welririx.HITS.ReleaseNoteAssignToApplet /ReleaseNoteAssignTo.aspx", output);

			output = run.Do("set ReleaseNote.QAReviewedBy.EmployeeID 12", "click OnAssignToSave");

			Assert.Contains("message box: Release Note 1 was assigned.<br>Release Note 3 was assigned.", output);
			Assert.Contains("active: " + m_LOOKUP, output);
			// Note 2 is untouched. Unset dates read back as 0001-01-01, the date part of
			// DateTime.MinValue.
			Assert.Equal("1|12|0001-01-01\n2||0001-01-01\n3|12|0001-01-01\n", run.Sql("SELECT ReleaseNoteKey, QAReviewedBy, date(QAReviewedDateTime) FROM ReleaseNote"));

			// assigned to no one, the note is stamped with today's date
			run.Do("click PerformSearch", "select Grid1 1", "click OnAssignTo", "click OnAssignToSave");
			// Row 1 of this search is note 2, the only note still unassigned.
			Assert.Equal("2||" + DateTime.Now.ToString("yyyy-MM-dd") + "\n", run.Sql("SELECT ReleaseNoteKey, QAReviewedBy, date(QAReviewedDateTime) FROM ReleaseNote WHERE ReleaseNoteKey = 2"));
		}

		[Fact]
		public void CompletingStoresTheDateShownOnTheSelectedNote()
		{
			HostRun run = ThreeNotes();

			// Row 1 is note 2, which is assigned to employee 12 and not completed.
			string output = run.Do("click PerformSearch", "select Grid1 1", "click OnComplete", "show");
			Assert.Contains("active: Welririx.HITS.ReleaseNoteCompletedOnApplet /ReleaseNoteCompletedOn.aspx", output);
			// The completed-on page is prefilled with today's date in M/d/yyyy form.
			Assert.Contains("value=\"" + DateTime.Now.ToString("M/d/yyyy"), output);

			output = run.Do("click OnCompletedSave");

			Assert.Contains("message box: Release Note 2 was completed.", output);
			// Only note 2 gets today's date; notes 1 and 3 keep DateTime.MinValue.
			Assert.Equal("1|0001-01-01\n2|" + DateTime.Now.ToString("yyyy-MM-dd") + "\n3|0001-01-01\n", run.Sql("SELECT ReleaseNoteKey, date(QAReviewedDateTime) FROM ReleaseNote"));
		}

		[Fact]
		public void WhenNoSelectedNoteQualifiesTheLookupSaysSo()
		{
			HostRun run = ThreeNotes();

			// Rows 0 and 1 are notes 1 and 2, both already assigned, so none of the selected notes
			// can be assigned.
			Assert.Contains("message box: Select one or more Release Notes that are not assigned yet.", run.Do("click PerformSearch", "select Grid1 0 1", "click OnAssignTo"));
			// Row 2 is note 3, which is unassigned, so it cannot be completed.
			Assert.Contains("message box: Select one or more Release Notes that are assigned and not completed yet.", run.Do("select Grid1 2", "click OnComplete"));
			// After either message the lookup remains the active applet.
			Assert.Contains("active: " + m_LOOKUP, run.Do("show"));
		}
	}
}
