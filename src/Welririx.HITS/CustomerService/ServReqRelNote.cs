namespace Welririx.HITS.CustomerService
{
	#region Using clauses
	using System.Collections;
	using Mono.Data.Sqlite;
	using Welririx.Core;
	using Welririx.Core.Data;
	#endregion

	/// A service request; service requests are made by another HITS module.
	public class HITSServiceRequest
	{
		public int ServiceRequestNumber { get; set; }
		public string Summary { get; set; }
	}

	/// The link between a service request and the release note that it is fixed in.
	public class ServReqRelNote : IServReqRelNote
	{
		/// The service requests linked to the release note @p0.
		internal const string m_LINKED_REQUESTS = "SELECT s.ServiceRequestNumber, s.Summary FROM ServReqRelNote l JOIN HITSServiceRequest s ON s.ServiceRequestNumber = l.ServiceRequestNumber WHERE l.ReleaseNoteKey = @p0";

		public IReleaseNote ReleaseNoteKey { get; } = new ReleaseNote();
		public HITSServiceRequest ServiceRequestNumber { get; } = new HITSServiceRequest();

		/// Loads the linked service request; no data found when the two are not linked.
		public Result Load()
		{
			return Database.Run(connection =>
			{
				using (SqliteDataReader reader = Database.Command(connection, m_LINKED_REQUESTS + " AND s.ServiceRequestNumber = @p1", ReleaseNoteKey.ReleaseNoteKey, ServiceRequestNumber.ServiceRequestNumber).ExecuteReader())
				{
					if (!reader.Read())
						return Result.NoDataFound;
					ServiceRequestNumber.Summary = reader[1] as string;
				}
				return Result.Success;
			});
		}

		public Result AddReleaseNote()
		{
			return Store("INSERT INTO ServReqRelNote (ReleaseNoteKey, ServiceRequestNumber) VALUES (@p0, @p1)");
		}

		public Result DeleteReleaseNote()
		{
			return Store("DELETE FROM ServReqRelNote WHERE ReleaseNoteKey = @p0 AND ServiceRequestNumber = @p1");
		}

		private Result Store(string sql)
		{
			return Database.Run(connection =>
			{
				Database.Command(connection, sql, ReleaseNoteKey.ReleaseNoteKey, ServiceRequestNumber.ServiceRequestNumber).ExecuteNonQuery();
				return Result.Success;
			});
		}
	}

	/// The service requests linked to a release note.
	public class ServReqRelNoteCollection : IServReqRelNoteCollection, IEnumerable
	{
		private readonly ArrayList m_Links = new ArrayList();

		public int ReleaseNoteKey { get; set; }

		public Result Clear()
		{
			m_Links.Clear();
			return Result.Success;
		}

		public Result Load()
		{
			return Database.Run(connection =>
			{
				using (SqliteDataReader reader = Database.Command(connection, ServReqRelNote.m_LINKED_REQUESTS, ReleaseNoteKey).ExecuteReader())
					while (reader.Read())
					{
						ServReqRelNote link = new ServReqRelNote();
						link.ReleaseNoteKey.ReleaseNoteKey = ReleaseNoteKey;
						link.ServiceRequestNumber.ServiceRequestNumber = reader.GetInt32(0);
						link.ServiceRequestNumber.Summary = reader[1] as string;
						m_Links.Add(link);
					}
				return Result.Success;
			});
		}

		public IEnumerator GetEnumerator() => m_Links.GetEnumerator();
	}
}
