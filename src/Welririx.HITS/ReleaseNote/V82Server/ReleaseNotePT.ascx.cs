using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Context;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.HITS;

namespace Welririx.HITS
{
	/// <summary>
	///		Summary description for ReleaseNotePT.
	/// </summary>
	public class ReleaseNotePT : System.Web.UI.UserControl
	{
  		protected Welririx.UI.Web.Controls.EditBox EBServiceRequestFixedBy;
		protected Welririx.UI.Web.Controls.Grid Grid1;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
