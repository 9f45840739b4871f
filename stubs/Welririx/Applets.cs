// Stands in for the Welririx application server: applets, opened by name, with their state, components,
// control values, pages, message boxes and child applets; search applets that run their search as SQL.
namespace Welririx.Core.Business
{
	using System.Collections.Generic;

	/// The applet's components, each under an ID.
	public class ComponentList : Dictionary<string, object>
	{
		public void Add(object component, string id) => this[id] = component;

		public object GetByID(string id) => TryGetValue(id, out object component) ? component : null;
	}
}

namespace Welririx.UI.Web
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Web.UI;
	using Welririx.Core;
	using Welririx.Core.AccessControl;
	using Welririx.Core.Business;
	using Welririx.Core.Context;
	using Welririx.UI.Web.Controls;

	public class BusObjPageItem
	{
		public BusObjPageItem(string page, string className, string componentID)
		{
		}
	}

	public class BusObjPageCollection : List<BusObjPageItem>
	{
	}

	public class VisualApplet
	{
		/// The applet whose page the host shows.
		public static VisualApplet ActiveApplet { get; private set; }
		/// Message boxes and commands, for the host to print.
		public static List<string> Outbox { get; } = new List<string>();

		readonly Hashtable m_State = new Hashtable();
		VisualApplet m_Parent;
		EventDelegate m_Delegate;

		public ViewContext VContext { get; } = new ViewContext();
		public ComponentList CompList { get; } = new ComponentList();
		public User CurrentUser => ServerApplication.CurrentUser;
		/// The page last shown.
		public Welririx.UI.Web.Controls.Page Page { get; internal set; }
		/// The page that the applet shows.
		public string ViewUrl { get; private set; }
		protected string PagePath => "";
		protected virtual string PageUrl => null;

		#region Opening and closing
		/// Creates the applet by name, calls SetDefaultValues, then InitView() or the InitView(arg) of its own type.
		public static Result Open(string className, VisualApplet parent, EventDelegate handler, object arg)
		{
			VisualApplet applet = (VisualApplet)ServerApplication.NewComponent(className, null, ServerApplication.CurrentUser);
			applet.m_Parent = parent;
			applet.m_Delegate = handler;
			ActiveApplet = applet;
			return applet.Call(() =>
			{
				Result res = applet.SetDefaultValues();
				if (res.IsSuccess)
					res += arg == null ? applet.InitView() : applet.InitViewWith(arg);
				return res;
			});
		}

		Result InitViewWith(object arg)
		{
			for (Type type = GetType(); ; type = type.BaseType)
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (method.Name == "InitView" && method.GetParameters().Length == 1 && method.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
						return (Result)method.Invoke(this, new[] { arg });
		}

		/// Retrieves the applet's state, does the work, and saves the state.
		public Result Call(Func<Result> work)
		{
			Result res = RetrieveStateSettings();
			if (res.IsSuccess)
				res += work();
			SaveStateSettings(false);
			return res;
		}

		protected Result CallChildApplet(string className, EventDelegate handler, object arg) => Open(className, this, handler, arg);

		protected Result OpenApplet(string className, object arg) => Open(className, null, null, arg);

		/// Returns to the parent and calls its delegate with what it is given.
		protected Result CloseView(params object[] info)
		{
			CleanUpStateSettings();
			ActiveApplet = m_Parent;
			return m_Delegate == null ? Result.Success : m_Parent.Call(() => m_Delegate(info));
		}

		/// A popup's OK.
		public virtual Result ClosePopup() => CloseView();
		#endregion

		#region State
		public virtual Result InitView() => SetViewPage(PageUrl);

		public virtual Result InitView(object arg) => InitView();

		/// Makes a new component of the same class for each CompList entry, under the same ID.
		protected virtual Result SetDefaultValues()
		{
			foreach (string id in new List<string>(CompList.Keys))
				CompList[id] = ServerApplication.NewComponent(CompList[id].GetType().FullName, null, CurrentUser);
			VContext.ControlValues.Clear();
			return Result.Success;
		}

		protected internal virtual Result InitialLoad() => Result.Success;

		protected virtual Result RetrieveStateSettings() => Result.Success;

		protected virtual void SaveStateSettings(bool final)
		{
		}

		protected virtual void CleanUpStateSettings() => m_State.Clear();

		protected void SaveStateValue(string key, object value) => m_State[key] = value;

		protected object GetStateValue(string key) => m_State[key];

		protected void ClearStateValue(string key) => m_State.Remove(key);

		public virtual Result GetMainBusObjPageCollection(out BusObjPageCollection BusObjColl)
		{
			BusObjColl = new BusObjPageCollection();
			return Result.Success;
		}

		protected object NewComponent(string className, User user = null) => ServerApplication.NewComponent(className, null, CurrentUser);
		#endregion

		#region Pages
		protected Result SetViewPage(string url)
		{
			ViewUrl = url;
			return Result.Success;
		}

		protected Result OpenWindow(string url, int width, int height) => SetViewPage(url);

		protected Result OpenModalWindow(string url, int width, int height, string title) => SetViewPage(url);

		protected Result OpenMessageBox(string text, params CmdShowMessageBox.MessageBoxButton[] buttons)
		{
			Outbox.Add("message box: " + text);
			return Result.Success;
		}

		protected Control FindControl(string id) => Page.FindControl(id);

		protected bool ValidatePageControls()
		{
			Page.Validate();
			return Page.IsValid;
		}
		#endregion

		#region Control values and binds
		protected Result SetControlValue(string key, object value)
		{
			VContext.ControlValues[key] = value;
			return Result.Success;
		}

		protected object GetControlValue(string key) => VContext.ControlValues[key];

		protected object GetControlValueContaining(string name)
		{
			foreach (DictionaryEntry entry in VContext.ControlValues)
				if (entry.Key.ToString().Contains(name))
					return entry.Value;
			return null;
		}

		/// The value at a common ID, Table.Column[.Member], taken as a path from a CompList entry.
		public object GetBound(string path)
		{
			int dot = path.IndexOf('.');
			return dot < 0 ? CompList.GetByID(path) : GetMember(CompList.GetByID(path.Substring(0, dot)), path.Substring(dot + 1));
		}

		public static object GetMember(object target, string path)
		{
			foreach (string member in path.Split('.'))
				target = target?.GetType().GetProperty(member)?.GetValue(target);
			return target;
		}

		/// Sets a member from the text typed in, parsed to the member's type.
		public static void SetMember(object target, string path, string text)
		{
			int dot = path.LastIndexOf('.');
			if (dot > 0)
				target = GetMember(target, path.Substring(0, dot));
			PropertyInfo property = target.GetType().GetProperty(path.Substring(dot + 1));
			Type type = property.PropertyType;
			property.SetValue(target, type == typeof(string) ? text : type.GetMethod("Parse", new[] { typeof(string) }).Invoke(null, new object[] { text }));
		}

		/// A bound field typed in: sets the component, and the control values of the fields bound to it.
		public void SetBound(string path, string text)
		{
			SetComponent(path, text);
			foreach (Control control in Page.Fields())
				if ((control as IBound)?.Bind == path)
					Page.Type(control, text);
		}

		/// Posts the page's bound fields into their components, as a browser's submit does.
		public void PostPage()
		{
			foreach (Control control in Page?.Fields() ?? new Control[0])
			{
				string bind = (control as IBound)?.Bind, key = Page.Key(control);
				if (bind != null && !(control is Grid) && VContext.ControlValues.Contains(key) && CompList.GetByID(bind.Split('.')[0]) != null)
					SetComponent(bind, VContext.ControlValues[key].ToString());
			}
		}

		void SetComponent(string path, string text)
		{
			int dot = path.IndexOf('.');
			SetMember(CompList.GetByID(path.Substring(0, dot)), path.Substring(dot + 1), text);
		}

		/// Refills each grid bound to a CompList collection from its items.
		public void UpdateGridStates()
		{
			foreach (Control control in Page?.Fields() ?? new Control[0])
				if (control is Grid grid && grid.Bind != null)
					VContext.ControlValues[grid.ID] = grid.Fill(GetBound(grid.Bind));
		}
		#endregion
	}

	public class ChildVisualApplet : VisualApplet
	{
	}

	public class InfoViewerApplet : VisualApplet
	{
		/// Starts the viewer on a key, with an empty component list.
		protected Result InitInfoViewer(object key, string componentID)
		{
			CompList.Clear();
			return Result.Success;
		}
	}

	public class InfoViewerPage : Welririx.UI.Web.Controls.Page
	{
	}
}

namespace Welririx.Search
{
	using System.Collections.Generic;
	using System.Linq;
	using Mono.Data.Sqlite;
	using Welririx.Core;
	using Welririx.Core.Data;
	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;

	public class SearchApplet : VisualApplet
	{
		DBOperativeCollection m_Wheres = new DBOperativeCollection();
		bool m_SearchNow;

		public Result InitView(bool modal, string page) => SetViewPage(page);

		public Result InitView(bool modal, bool searchNow, string page, DBOperativeCollection wheres)
		{
			m_Wheres = wheres;
			m_SearchNow = searchNow;
			return SetViewPage(page);
		}

		protected internal override Result InitialLoad()
		{
			Result res = base.InitialLoad();
			if (m_SearchNow)
			{
				m_SearchNow = false;
				res += PerformSearch();
			}
			return res;
		}

		public virtual Result PerformSearch() => PerformSearchAddingWhereOps(new DBOperativeCollection());

		/// Selects the columns bound by the page's grid from the table of its first column, with the where
		/// operatives and the filled criteria (on another table: rows whose first column is among its rows).
		public Result PerformSearchAddingWhereOps(DBOperativeCollection wheres)
		{
			Grid grid = Page.Fields().OfType<Grid>().First();
			GridState state = grid.NewState();
			string[] first = state.Columns[0].Bind.Split('.');
			List<string> terms = new List<string>();
			List<object> values = new List<object>();
			foreach (IDOperativeByCommonID op in m_Wheres.Concat(wheres))
			{
				string column = op.CommonID.Split('.')[1];
				if (op.Operator == ComparisonOperator.EQUAL)
				{
					terms.Add(column + " = @p" + values.Count);
					values.Add(op.Value);
				}
				else
					terms.Add(column + (op.Operator == ComparisonOperator.IS ? " IS NULL" : " IS NOT NULL"));
			}
			foreach (EditBox box in Page.Fields().OfType<EditBox>())
			{
				string text = GetControlValue(box.ID) as string;
				if (box.Bind == null || string.IsNullOrEmpty(text))
					continue;
				string[] bind = box.Bind.Split('.');
				string term = bind[1] + " = @p" + values.Count;
				terms.Add(bind[0] == first[0] ? term : first[1] + " IN (SELECT " + first[1] + " FROM " + bind[0] + " WHERE " + term + ")");
				values.Add(text);
			}
			string sql = "SELECT " + string.Join(", ", state.Columns.Select(c => c.Bind.Split('.')[1])) + " FROM " + first[0]
				+ (terms.Count > 0 ? " WHERE " + string.Join(" AND ", terms) : "");
			return Database.Run(connection =>
			{
				using (SqliteDataReader reader = Database.Command(connection, sql, values.ToArray()).ExecuteReader())
					while (reader.Read())
						state.AddRow(reader.GetValue);
				return SetControlValue(grid.ID, state);
			});
		}

		/// The popup's OK hands its grid's GridState to the parent.
		public override Result ClosePopup() => CloseView(GetControlValue(Page.Fields().OfType<Grid>().First().ID));
	}
}
