/*
 * Code-behind for the modal form in which a completion date is entered for a batch of release
 * notes. ReleaseNoteCompletedOnApplet opens it at 400 by 411. The page only prefills the date box.
 * The applet's OnCompletedSave copies QAReviewedDateTime from its ReleaseNote component onto each
 * selected note and updates each one.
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
	/// Summary description for ReleaseNoteCompletedOn.
	/// </summary>
	public class ReleaseNoteCompletedOn : Welririx.UI.Web.Controls.Page
	{
		////////////////////////////////////////////////////////////////////////////////////////////////
		// Web Designer Controls 
		////////////////////////////////////////////////////////////////////////////////////////////////
		protected Welririx.UI.Web.Controls.EditBox ebCompletedOn;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
		////////////////////////////////////////////////////////////////////////////////////////////////
		// End of Web Designer Controls 
		////////////////////////////////////////////////////////////////////////////////////////////////

		#region Page event handlers
		#region Page Load event
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The date is filled only on the first request, so on a postback the box keeps what
			// the user typed instead of resetting to the current time.
			if (!IsPostBack)
			{
				// The value is formatted in the server's current culture date and time format.
				this.ebCompletedOn.Text = DateTime.Now.ToString();
			}
		}
		#endregion

		#region Page init event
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
