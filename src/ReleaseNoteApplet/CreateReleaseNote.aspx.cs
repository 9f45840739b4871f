/*
 * Code-behind for the page that ReleaseNoteApplet shows first and keeps on its page stack while a
 * note is entered. It declares the page's controls and sets the header title on every load. The
 * data shown in those controls comes from the applet, not from this class. OnInit hooks Page_Load
 * into the Load event before the base init runs.
 */
namespace Welririx.HITS
{
	#region Using clauses

	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Welririx.UI.Web.Controls;
	using Welririx.Core;
	using Welririx.Core.Configuration;
	using Welririx.Core.SessionManager;
	using Welririx.Web.Controls;

	#endregion

	/// <summary>
	/// Summary description for CreateReleaseNote.
	/// </summary>
	public class CreateReleaseNote : Welririx.UI.Web.Controls.Page
	{
		////////////////////////////////////////////////////////////////////////////////////////////////
		// Web Designer Controls 
		////////////////////////////////////////////////////////////////////////////////////////////////
		protected Welririx.UI.Web.Controls.NavigationBar NBCreateReleaseNote;
		/// <summary>
		/// ASP.NET binds these protected fields to the markup's controls with the same IDs when the
		/// page is built. If a field is renamed without changing its markup ID, the field stays
		/// null.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox EBEffectiveDate;
		protected Welririx.UI.Web.Controls.EditBox EBReleaseNoteType;
		protected Welririx.UI.Web.Controls.EditBox EBReleaseNoteBy;
		protected Welririx.UI.Web.Controls.EditBox EBSoftwareChange;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.Button button2;
		protected Welririx.UI.Web.Controls.Button button3;
		protected Welririx.UI.Web.Controls.Button button4;
		protected Welririx.UI.Web.Controls.Button button5;
		protected Welririx.UI.Web.Controls.Button button6;
		protected Welririx.UI.Web.Controls.CheckBox cbCustDistributable;
		protected Welririx.UI.Web.Controls.Grid Grid1;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn1;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn2;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn3;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn4;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
		protected Welririx.UI.Web.Controls.HTMLComments HTMLCNoteText;
		protected Welririx.UI.Web.Controls.EditBox EditBox8;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn5;
        ////////////////////////////////////////////////////////////////////////////////////////////////
        // End of Web Designer Controls 
        ////////////////////////////////////////////////////////////////////////////////////////////////

		#region Page event handlers
		
		#region Page Load event
		private void Page_Load(object sender, System.EventArgs e)
		{
			// This runs on each request, postbacks included, so the title is set every time the
			// page is built.
			this.HeaderTitle = "ReleaseNoteApplet";	///@Change("ReleaseNoteApplet")
		}
		#endregion

		#region Page init event
		/// <summary>
		/// InitializeComponent attaches Page_Load to the Load event; without this call the title is
		/// never set. The call runs before base.OnInit, so the handler is in place for the rest of
		/// the life cycle.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion

		#region Web Form Designer generated code
		#region OnInit Designer code
		/////////////////////////////////////////////////////////////////////////////
		// Method: Designer_AutoWired_Event_Handlers
		/////////////////////////////////////////////////////////////////////////////
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#endregion // Web Form Designer generated code
		#endregion
	}
}
