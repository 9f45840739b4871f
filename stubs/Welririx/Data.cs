// Stands in for the Welririx application server: its data layer over the SQLite file that HITS_DB names.
namespace Welririx.Core.Data
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Reflection;
	using Mono.Data.Sqlite;
	using Welririx.Standard;

	public enum ComparisonOperator
	{
		EQUAL,
		IS,
		IS_NOT
	}

	/// A where operative on a common ID, Table.Column[.Member].
	public class IDOperativeByCommonID
	{
		public IDOperativeByCommonID(string nameSpace, string commonID, ComparisonOperator op, object value)
		{
			CommonID = commonID;
			Operator = op;
			Value = value;
		}

		public string CommonID { get; }
		public ComparisonOperator Operator { get; }
		public object Value { get; }
	}

	public class DBOperativeCollection : List<IDOperativeByCommonID>
	{
	}

	public static class Database
	{
		/// Opens the database file, made from the .sql schemas of the loaded assemblies on first use.
		public static SqliteConnection Open()
		{
			SqliteConnection connection = new SqliteConnection("Data Source=" + (Environment.GetEnvironmentVariable("HITS_DB") ?? "hits.db"));
			connection.Open();
			if (Convert.ToInt64(Command(connection, "SELECT COUNT(*) FROM sqlite_master").ExecuteScalar()) == 0)
			{
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
					if (!assembly.IsDynamic)
						foreach (string name in assembly.GetManifestResourceNames())
							if (name.EndsWith(".sql"))
								Command(connection, new StreamReader(assembly.GetManifestResourceStream(name)).ReadToEnd()).ExecuteNonQuery();
			}
			return connection;
		}

		/// A command with the values as @p0, @p1, ...; an employee number -1 is NULL.
		public static SqliteCommand Command(SqliteConnection connection, string sql, params object[] values)
		{
			SqliteCommand command = new SqliteCommand(sql, connection);
			for (int i = 0; i < values.Length; i++)
			{
				object value = values[i] is EmployeeID id ? (id.SetID == -1 ? null : (object)id.SetID) : values[i];
				command.Parameters.AddWithValue("@p" + i, value ?? DBNull.Value);
			}
			return command;
		}

		/// Runs the work in one transaction; a database error becomes an error result.
		public static Core.Result Run(Func<SqliteConnection, Core.Result> work)
		{
			try
			{
				using (SqliteConnection connection = Open())
				using (SqliteTransaction transaction = connection.BeginTransaction())
				{
					Core.Result res = work(connection);
					transaction.Commit();
					return res;
				}
			}
			catch (SqliteException e)
			{
				return new Core.Result(1, Core.ResultSeverity.Error, e.Message);
			}
		}
	}
}
