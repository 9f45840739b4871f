/*
 * Code-behind for the release note info viewer page, which declares the page's controls and sets
 * the header title when the page loads. OnInit first runs InitializeComponent, which sets the page
 * ID and subscribes Page_Load, and then calls the base InfoViewerPage. Page_Load then runs later,
 * during the Load phase.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core;

namespace Welririx.HITS
{
    /// <summary>
    ///	ReleaseNoteView design.
    /// </summary>
    public class ReleaseNoteView : InfoViewerPage
    {        
        /// <summary>
        /// ASP.NET fills each protected field from the markup control with the same ID. A field
        /// renamed here but not in the markup stays null at run time.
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
        protected Welririx.UI.Web.Controls.NavigationBar NBReleaseNoteView;
        protected Welririx.UI.Web.Controls.Button button7;
        protected Welririx.UI.Web.Controls.Button button8;
        protected Welririx.UI.Web.Controls.EditBox EditBox1;
        protected Welririx.UI.Web.Controls.EditBox EditBox3;
        protected Welririx.UI.Web.Controls.EditBox EditBox5;
        protected Welririx.UI.Web.Controls.EditBox EditBox6;
        protected Welririx.UI.Web.Controls.EditBox EditBox7;
        protected Welririx.UI.Web.Controls.HTMLComments HTMLQAComments;
        protected Welririx.UI.Web.Controls.GroupBox Groupbox2;
        protected Welririx.UI.Web.Controls.EditBox EditBox4;
        protected Welririx.UI.Web.Controls.CheckBox CheckBox1;
        protected Welririx.UI.Web.Controls.EditBox EditBox8;
        protected Welririx.UI.Web.Controls.GroupBox Groupbox3;
        protected Welririx.UI.Web.Controls.GridColumn grdCol5;
        protected Welririx.UI.Web.Controls.Grid GRID2;
        protected Welririx.UI.Web.Controls.GridColumn gridColumn5;
        protected Welririx.UI.Web.Controls.MenuCommand newWithInfo;

        /// <summary>
        /// Runs only because InitializeComponent subscribes it to Load; without that line the
        /// header title is never set.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
			// Set on every request, postbacks included, since no IsPostBack check guards it.
			HeaderTitle = "Release Note InfoViewer";
        }

		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the page ID and the Load handler are in
		/// place before the base class does its own Init handling.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);

		}
	


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
            this.ID = "ReleaseNoteView";
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
