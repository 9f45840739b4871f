/*
 * Declares an abstract user-control base class whose protected fields hold a screen's grid,
 * columns, edit boxes, check boxes, buttons, menu commands, search range and navigation bar. Its
 * only behaviour is attaching an empty Load handler during initialization. Since the class is
 * abstract, a derived control supplies the instance and fills these fields.
 */
namespace Welririx.HITS
{
	#region Using clauses

	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.SessionState;

	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;
	using Welririx.UI.Web.Events;
	using Welririx.Core;
	using Welririx.Core.Business;
	using Welririx.Core.Configuration;
	using Welririx.Core.AccessControl;
	using Welririx.Core.SessionManager;
	using Welririx.Resources;
    using Welririx.Web.Controls;

	#endregion

	/// <summary>
	/// Being abstract, this class is never instantiated itself. In ASP.NET code-behind, a field
	/// like these is assigned from the declared control whose ID matches the field name.
	/// </summary>
	public abstract class ReleaseNoteLookup : System.Web.UI.UserControl
	{
		#region Member Variables
		#region ReleaseNote Member Variables
		protected Welririx.UI.Web.Controls.Grid Grid1;
		////////////////////////////////////////////////////////////////////////////////////////////////
		// Web Designer Controls 
		////////////////////////////////////////////////////////////////////////////////////////////////
		protected Welririx.UI.Web.Controls.CheckBox cbCustDistributable;
		protected Welririx.UI.Web.Controls.EditBox EBReleaseNoteBy;
		protected Welririx.UI.Web.Controls.EditBox EBReleaseNoteType;
		protected Welririx.UI.Web.Controls.EditBox EBCompType;
		protected Welririx.UI.Web.Controls.EditBox EBNoteText;
		protected Welririx.UI.Web.Controls.EditBox EBReleaseNoteKey;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.GridColumn gdCol6;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn1;
		protected Welririx.UI.Web.Controls.SearchRange SearchRange1;
		protected Welririx.UI.Web.Controls.EditBox Editbox1;
		protected Welririx.UI.Web.Controls.EditBox EBProdFamily;
		protected Welririx.UI.Web.Controls.EditBox EBSoftwareChangeNo;
		protected Welririx.UI.Web.Controls.GridColumn grdCol9;
		protected Welririx.UI.Web.Controls.GridColumn grdCol10;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.CheckBox cbAssigned;
		protected Welririx.UI.Web.Controls.CheckBox cbOpenUnassigned;
		protected Welririx.UI.Web.Controls.Button button2;
		protected Welririx.UI.Web.Controls.MenuCommand mnuAssign;
		protected Welririx.UI.Web.Controls.MenuCommand mnuComplete;
        protected Welririx.UI.Web.Controls.EditBox EBQARevBy;
        protected Welririx.UI.Web.Controls.EditBox EBCompName;
        ////////////////////////////////////////////////////////////////////////////////////////////////
        // End of Web Designer Controls 
        ////////////////////////////////////////////////////////////////////////////////////////////////
		#endregion
		#endregion

		#region Page event handlers
		#region Page Load event
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#endregion

		#region Page init event
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so Page_Load is subscribed before any Init
		/// handlers run and before Load is raised. Removing the call leaves Page_Load never
		/// attached.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// base.OnInit raises the Init event, so skipping it would stop every Init subscriber
			// of this control from running.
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
