namespace Welririx.HITS
{
	#region Using clauses
	using System;
	using System.Collections;
	using Mono.Data.Sqlite;
	using Welririx.Core;
	using Welririx.Core.Data;
	using Welririx.Standard;
	#endregion

	/// A release note: what it says, who wrote it, its QA review and its components.
	public class ReleaseNote : IReleaseNote
	{
		#region Member Variables
		/// the key of the row just stored.
		internal const string m_NEW_KEY = "SELECT last_insert_rowid()";
		/// the stored columns, after the key, in the order of the values.
		private const string m_COLUMNS = "ReleaseNoteType, ReleaseNoteBy, EffectiveDate, SoftwareChange, ProductFamily, NoteText, CustDistributable, QAReviewedBy, QAReviewedDateTime, QAComments";
		#endregion

		#region Properties
		/// <summary>
		/// 0 until the note is stored or loaded; Store sets it from the key the database reports
		/// back.
		/// </summary>
		public int ReleaseNoteKey { get; set; }
		public string ReleaseNoteType { get; set; } = "";
		public Employee ReleaseNoteBy { get; set; } = new Employee();
		public DateTime EffectiveDate { get; set; }
		public int SoftwareChange { get; set; }
		public string ProductFamily { get; set; }
		public string NoteText { get; set; }
		public bool CustDistributable { get; set; }
		/// Empty until the note is assigned.
		public Employee QAReviewedBy { get; set; } = new Employee();
		/// DateTime.MinValue until the note is completed or assigned to no one.
		public DateTime QAReviewedDateTime { get; set; }
		public string QAComments { get; set; }
		public ReleaseNoteComponents ReleaseNoteComponents { get; } = new ReleaseNoteComponents();
		#endregion

		#region Store Methods
		/// Stores the note and its components, and gives the note its new key.
		public Result Create()
		{
			// A null key leaves the choice of key to the database, and Store then reads that new
			// key into ReleaseNoteKey.
			return Store(null);
		}

		/// Stores the note's fields and its components.
		public Result UpdateRN()
		{
			// INSERT OR REPLACE rewrites the whole row, so the QA fields are also written from
			// this object's current values. Last_insert_rowid then returns this same key.
			return Store(ReleaseNoteKey);
		}

		private Result Store(object key)
		{
			return Database.Run(connection =>
			{
				// The values must follow m_COLUMNS in order, after the key as @p0.
				ReleaseNoteKey = Convert.ToInt32(Database.Command(connection, "INSERT OR REPLACE INTO ReleaseNote (ReleaseNoteKey, " + m_COLUMNS + ") VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10); " + m_NEW_KEY,
					key, ReleaseNoteType, ReleaseNoteBy.EmployeeID, EffectiveDate, SoftwareChange, ProductFamily, NoteText, CustDistributable, QAReviewedBy.EmployeeID, QAReviewedDateTime, QAComments).ExecuteScalar());
				// The components are saved after the note so they carry the key just assigned, for
				// example 1 on a first Create.
				return ReleaseNoteComponents.Save(connection, ReleaseNoteKey);
			});
		}

		/// Loads the note by its key, and its components when AutoLoad is set; no data found when there is no such note.
		public Result LoadByKey()
		{
			return Database.Run(connection =>
			{
				using (SqliteDataReader reader = Database.Command(connection, "SELECT " + m_COLUMNS + " FROM ReleaseNote WHERE ReleaseNoteKey = @p0", ReleaseNoteKey).ExecuteReader())
				{
					// When no row is found, the fields and the components are left as they were.
					if (!reader.Read())
						return Result.NoDataFound;
					// Indexes follow m_COLUMNS without the key. Columns read with the typed
					// getters must not be NULL. The ones read with "as string" become null.
					ReleaseNoteType = reader.GetString(0);
					ReleaseNoteBy = NewEmployee(reader[1]);
					EffectiveDate = reader.GetDateTime(2);
					SoftwareChange = reader.GetInt32(3);
					ProductFamily = reader[4] as string;
					NoteText = reader[5] as string;
					CustDistributable = reader.GetBoolean(6);
					QAReviewedBy = NewEmployee(reader[7]);
					QAReviewedDateTime = reader.GetDateTime(8);
					QAComments = reader[9] as string;
				}
				// With AutoLoad off, the component list keeps whatever it already held.
				return ReleaseNoteComponents.AutoLoad ? ReleaseNoteComponents.Load(connection, ReleaseNoteKey) : Result.Success;
			});
		}

		private static Employee NewEmployee(object number)
		{
			// A NULL column gives -1, and any other value is converted to int. Only the ID is set,
			// never the Name.
			return new Employee { EmployeeID = new EmployeeID { SetID = number is DBNull ? -1 : Convert.ToInt32(number) } };
		}
		#endregion

		/// Copies the note's own fields, not its QA review nor its components; the key only when asked.
		public Result CopyFrom(IReleaseNote source, bool copyKey = false)
		{
			// A source that is not a ReleaseNote throws InvalidCastException here.
			ReleaseNote note = (ReleaseNote)source;
			if (copyKey)
				ReleaseNoteKey = note.ReleaseNoteKey;
			ReleaseNoteType = note.ReleaseNoteType;
			// The Employee instance is shared with the source, not copied.
			ReleaseNoteBy = note.ReleaseNoteBy;
			EffectiveDate = note.EffectiveDate;
			SoftwareChange = note.SoftwareChange;
			ProductFamily = note.ProductFamily;
			NoteText = note.NoteText;
			CustDistributable = note.CustDistributable;
			return Result.Success;
		}
	}

	/// A component of a release note.
	public class ReleaseNoteComponent : IReleaseNoteComponent
	{
		/// 0 or less until the component is stored.
		public int ComponentKey { get; set; }
		public string ComponentType { get; set; }
		public string ComponentName { get; set; }

		public Result CopyFrom(IReleaseNoteComponent source, bool copyKey = false)
		{
			// A source that is not a ReleaseNoteComponent throws InvalidCastException here.
			ReleaseNoteComponent component = (ReleaseNoteComponent)source;
			if (copyKey)
				ComponentKey = component.ComponentKey;
			ComponentType = component.ComponentType;
			ComponentName = component.ComponentName;
			return Result.Success;
		}
	}

	/// A release note's components.
	public class ReleaseNoteComponents : IEnumerable
	{
		/// <summary>
		/// Add accepts any IReleaseNoteComponent, but Save casts every item to
		/// ReleaseNoteComponent.
		/// </summary>
		private readonly ArrayList m_Components = new ArrayList();

		/// Whether loading the note loads its components too.
		public bool AutoLoad { get; set; } = true;
		public int Count => m_Components.Count;

		public Result Add(IReleaseNoteComponent component)
		{
			m_Components.Add(component);
			return Result.Success;
		}

		public IEnumerator GetEnumerator() => m_Components.GetEnumerator();

		internal Result Load(SqliteConnection connection, int releaseNoteKey)
		{
			// Clearing first makes a reload replace the list rather than append to it.
			m_Components.Clear();
			using (SqliteDataReader reader = Database.Command(connection, "SELECT ComponentKey, ComponentType, ComponentName FROM ReleaseNoteComponent WHERE ReleaseNoteKey = @p0", releaseNoteKey).ExecuteReader())
				while (reader.Read())
					m_Components.Add(new ReleaseNoteComponent { ComponentKey = reader.GetInt32(0), ComponentType = reader[1] as string, ComponentName = reader[2] as string });
			return Result.Success;
		}

		/// Stores the components under the note; a key of 0 or less is a new component.
		internal Result Save(SqliteConnection connection, int releaseNoteKey)
		{
			// Each component gets back its stored key, so the next Save replaces that row. For
			// example, key 0 is sent as null and stored as 2, and the next Save sends 2.
			foreach (ReleaseNoteComponent component in m_Components)
			{
				component.ComponentKey = Convert.ToInt32(Database.Command(connection, "INSERT OR REPLACE INTO ReleaseNoteComponent (ComponentKey, ReleaseNoteKey, ComponentType, ComponentName) VALUES (@p0, @p1, @p2, @p3); " + ReleaseNote.m_NEW_KEY,
					component.ComponentKey > 0 ? (object)component.ComponentKey : null, releaseNoteKey, component.ComponentType, component.ComponentName).ExecuteScalar());
			}
			return Result.Success;
		}
	}
}
