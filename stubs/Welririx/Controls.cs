// Stands in for the Welririx application server: its Web Forms page and controls, grid states and commands.
namespace Welririx.UI.Web.Controls
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using Welririx.Core;
	using Welririx.Search;
	using Welririx.UI.Web;

	public delegate Result EventDelegate(params object[] info);

	public class CmdShowMessageBox
	{
		public enum MessageBoxButton
		{
			OK,
			Cancel,
			YES,
			NO
		}
	}

	public class CmdUpdateRecordSuccess
	{
	}

	/// A page of the active applet: shows its bound values and control values.
	public class Page : System.Web.UI.Page
	{
		VisualApplet m_Applet;

		public string HeaderTitle { get; set; }

		/// Hands the page to the active applet.
		protected override void OnInit(EventArgs e)
		{
			m_Applet = VisualApplet.ActiveApplet;
			m_Applet.Page = this;
			m_Applet.VContext.SourceID = Request.Path;
			base.OnInit(e);
		}

		/// Calls the applet's InitialLoad and shows the bound values, before the page's own Load.
		protected override void OnLoad(EventArgs e)
		{
			m_Applet.InitialLoad();
			foreach (Control control in Fields())
			{
				string bind = (control as IBound)?.Bind;
				if (control is Grid grid && bind != null && !m_Applet.VContext.ControlValues.Contains(grid.ID))
					m_Applet.VContext.ControlValues[grid.ID] = grid.Fill(m_Applet.GetBound(bind));
				else if (bind != null && !(control is Grid))
					Show(control, m_Applet.GetBound(bind));
			}
			base.OnLoad(e);
		}

		/// Shows the control values, and adds one for each control that has none yet.
		protected override void OnPreRender(EventArgs e)
		{
			Hashtable values = m_Applet.VContext.ControlValues;
			foreach (Control control in Fields())
			{
				string key = Key(control);
				if (values.Contains(key))
					Show(control, values[key]);
				else
					values[key] = control is CheckBox box ? box.Checked : control is Grid grid ? (object)grid.NewState() : ((ITextControl)control).Text;
			}
			base.OnPreRender(e);
		}

		public Result AddCommand(object command)
		{
			VisualApplet.Outbox.Add("command: " + command.GetType().Name);
			return Result.Success;
		}

		/// A check box or criteria field filled in.
		public void Post(string controlID, string text) => Type(Fields().First(control => control.ID == controlID), text);

		internal void Type(Control control, string text) => m_Applet.VContext.ControlValues[Key(control)] = control is CheckBox ? (object)bool.Parse(text) : text;

		/// The controls that hold a value.
		internal IEnumerable<Control> Fields() => Fields(this);

		static IEnumerable<Control> Fields(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				if (control.ID != null && (control is ITextControl || control is CheckBox || control is Grid))
					yield return control;
				foreach (Control child in Fields(control))
					yield return child;
			}
		}

		/// Control values are keyed by control ID; a search page's check box by "SearchCheck_" + ID.
		internal string Key(Control control) => control is CheckBox && m_Applet is SearchApplet ? "SearchCheck_" + control.ID : control.ID;

		static void Show(Control control, object value)
		{
			if (control is CheckBox box)
				box.Checked = value is bool isChecked && isChecked;
			else if (control is Grid grid)
				grid.State = (GridState)value;
			else
				((ITextControl)control).Text = value?.ToString();
		}
	}

	internal interface IBound
	{
		string Bind { get; }
	}

	public class EditBox : TextBox, IBound
	{
		public string Bind { get; set; }
	}

	public class HTMLComments : TextBox, IBound
	{
		public HTMLComments()
		{
			TextMode = TextBoxMode.MultiLine;
		}

		public string Bind { get; set; }
	}

	public class CheckBox : System.Web.UI.WebControls.CheckBox, IBound
	{
		public string Bind { get; set; }
	}

	public class Label : System.Web.UI.WebControls.Label
	{
	}

	public class Button : System.Web.UI.WebControls.Button
	{
	}

	public class MenuCommand : System.Web.UI.WebControls.Button
	{
	}

	public class GroupBox : Panel
	{
	}

	public class NavigationBar : Panel
	{
	}

	public class SearchRange : Panel
	{
	}

	public class TextTemplate : Literal
	{
	}

	public class SubProcessBox : Panel
	{
		/// HTML shown inside the box.
		public string Inner { get; set; }

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.Write(Inner);
			base.RenderContents(writer);
		}
	}

	public class GridColumn : WebControl, IBound
	{
		public string Bind { get; set; }
		public string Text { get; set; }
	}

	/// A grid of GridColumns; bound to a CompList collection it shows its items.
	[ParseChildren(false), PersistChildren(true)]
	public class Grid : WebControl, IBound
	{
		public string Bind { get; set; }
		public GridState State { get; set; }

		protected override HtmlTextWriterTag TagKey => HtmlTextWriterTag.Table;

		internal GridState NewState()
		{
			GridState state = new GridState();
			foreach (GridColumn column in Controls.OfType<GridColumn>())
				state.Columns.Add(new GridState.ColumnInfo { ID = column.ID, Bind = column.Bind });
			return state;
		}

		internal GridState Fill(object items)
		{
			GridState state = NewState();
			foreach (object item in items as IEnumerable ?? new object[0])
				state.AddRow(i => VisualApplet.GetMember(item, state.Columns[i].Bind.Substring(state.Columns[i].Bind.IndexOf('.') + 1)));
			return state;
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.Write("<tr>" + string.Concat(Controls.OfType<GridColumn>().Select(column => "<th>" + HttpUtility.HtmlEncode(column.Text) + "</th>")) + "</tr>");
			foreach (GridState.GridRow row in State?.Rows ?? new List<GridState.GridRow>())
				writer.Write("<tr>" + string.Concat(row.Cells.Select(cell => "<td>" + HttpUtility.HtmlEncode(Convert.ToString(cell.Value)) + "</td>")) + "</tr>");
		}
	}

	/// A grid's columns (IDs and binds, in order), rows, selected rows and deleted keys.
	public class GridState
	{
		public class ColumnInfo
		{
			public string ID { get; set; }
			public string Bind { get; set; }
		}

		public class GridCell
		{
			public ColumnInfo Column { get; set; }
			public object Value { get; set; }
		}

		public class GridRow
		{
			public List<GridCell> Cells { get; } = new List<GridCell>();
		}

		public List<ColumnInfo> Columns { get; } = new List<ColumnInfo>();
		public List<GridRow> Rows { get; } = new List<GridRow>();
		public List<GridRow> SelectedRows { get; } = new List<GridRow>();
		public ArrayList DeletedKeys { get; } = new ArrayList();

		public void AddRow(Func<int, object> valueOf)
		{
			GridRow row = new GridRow();
			for (int i = 0; i < Columns.Count; i++)
				row.Cells.Add(new GridCell { Column = Columns[i], Value = valueOf(i) });
			Rows.Add(row);
		}
	}
}
