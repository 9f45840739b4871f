[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	using System;
	using System.IO;
	using System.Linq;
	using Mono.Data.Sqlite;
	using Welririx.Core.Data;
	using Xunit;

	/// A run of the host, as its start joins the applets, over a database of its own.
	public sealed class HostRun
	{
		readonly Host.Session m_Session;

		public HostRun()
		{
			// Each run gets a database file of its own under the temp folder. The variable is
			// process-wide, so the assembly turns test parallelization off.
			Environment.SetEnvironmentVariable("HITS_DB", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db"));
			typeof(Welririx.HITS.ReleaseNote).ToString(); // the schema is in Welririx.HITS
			// Opens the new database once, after the schema's assembly is loaded and before the
			// session starts.
			Sql("SELECT 1");
			m_Session = Host.Session.Create();
		}

		/// Runs the host's commands and gives what it printed.
		public string Do(params string[] lines) => string.Concat(lines.Select(m_Session.Execute));

		/// Creates a note through ReleaseNoteApplet, with one component.
		public void CreateNote(string type, string text, string componentName = "Core")
		{
			Do("open Welririx.HITS.ReleaseNoteApplet",
				"add ReleaseNote.ReleaseNoteComponents Welririx.HITS.ReleaseNoteComponent ComponentType=Server ComponentName=" + componentName,
				"set ReleaseNote.ReleaseNoteType " + type,
				"set ReleaseNote.NoteText " + text,
				"click SaveReleaseNote");
		}

		/// Runs SQL on the run's database; gives the rows, a line each, their values joined by '|'.
		public string Sql(string sql)
		{
			using (SqliteConnection connection = Database.Open())
			using (SqliteDataReader reader = Database.Command(connection, sql).ExecuteReader())
			{
				// No rows give "". Every row, the last too, ends in "\n".
				string rows = "";
				while (reader.Read())
					rows += string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue)) + "\n";
				return rows;
			}
		}
	}
}
