// Stands in for the Welririx application server: the signed-in user, employees and the view context.
namespace Welririx.Standard
{
	public class EmployeeID
	{
		/// The employee's number, -1 when none is set.
		public int SetID { get; set; } = -1;

		public static EmployeeID Parse(string text) => new EmployeeID { SetID = text.Length == 0 ? -1 : int.Parse(text) };

		public override string ToString() => SetID == -1 ? "" : SetID.ToString();
	}

	public class Employee
	{
		public EmployeeID EmployeeID { get; set; } = new EmployeeID();
		public string Name { get; set; }

		public override string ToString() => Name ?? EmployeeID.ToString();
	}
}

namespace Welririx.Core.AccessControl
{
	using Welririx.Standard;

	public class User
	{
		public Employee Employee { get; set; }
	}
}

namespace Welririx.Core.Context
{
	using System;
	using System.Collections;
	using Welririx.Core.AccessControl;

	public class ViewContext
	{
		static readonly Hashtable m_Session = new Hashtable();

		/// Control values, keyed by control ID.
		public Hashtable ControlValues { get; } = new Hashtable();
		public Hashtable Session => m_Session;
		public string InstanceId { get; } = Guid.NewGuid().ToString();
		/// The page that the last call came from.
		public string SourceID { get; set; }
		public User CurrentUser => ServerApplication.CurrentUser;
	}
}
