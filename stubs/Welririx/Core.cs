// Stands in for the Welririx application server: results, components by class name, local strings,
// and the namespaces that the project's files import without using their members.
namespace Welririx.Core
{
	using System;
	using System.Reflection;
	using Welririx.Core.AccessControl;
	using Welririx.Resources;

	public enum ResultSeverity
	{
		None,
		Error
	}

	/// The outcome of a call; a + b takes b's status.
	public class Result
	{
		public static readonly Result Success = new Result(0, ResultSeverity.None, null);
		public static readonly Result NoDataFound = new Result(0, ResultSeverity.None, "No data found.");

		public Result(long code, ResultSeverity severity, string message)
		{
			Severity = severity;
			Message = message;
		}

		public ResultSeverity Severity { get; }
		public string Message { get; }
		public bool IsSuccess => Severity != ResultSeverity.Error;
		public bool IsNoDataFound => this == NoDataFound;

		public static Result operator +(Result a, Result b) => b;
	}

	public static class ServerApplication
	{
		public static LocalStrings Strings { get; } = new LocalStrings();

		/// The signed-in user: the host's login.
		public static User CurrentUser { get; set; }

		/// Creates the class by its full name from the loaded assemblies.
		public static object NewComponent(string className, object parent, User user)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type type = assembly.GetType(className);
				if (type != null)
					return Activator.CreateInstance(type);
			}
			return null;
		}
	}
}

namespace Welririx.Resources
{
	using System.Resources;
	using Welririx.Core;

	public class LocalStrings
	{
		/// Gives the string id from the .resx beside the owner's class; leaves text as it was when there is none.
		public Result LoadLocalString(ref string text, object owner, string id)
		{
			try
			{
				text = new ResourceManager(owner.GetType().FullName, owner.GetType().Assembly).GetString(id) ?? text;
			}
			catch (MissingManifestResourceException)
			{
			}
			return Result.Success;
		}
	}
}

namespace Welririx.Core.Validation { internal static class Namespace { } }
namespace Welririx.Core.Configuration { internal static class Namespace { } }
namespace Welririx.Core.SessionManager { internal static class Namespace { } }
namespace Welririx.UI.Web.Events { internal static class Namespace { } }
namespace Welririx.Web.Controls { internal static class Namespace { } }
namespace Welririx.Security { internal static class Namespace { } }
namespace Welririx.ListTools { internal static class Namespace { } }
