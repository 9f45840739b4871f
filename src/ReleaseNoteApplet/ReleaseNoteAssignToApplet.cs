namespace Welririx.HITS
{
    #region Using clauses

    using System;
	using System.Collections;
	using System.Data.Common;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;
	using Welririx.UI.Web.Events;
	using Welririx.Core;
	using Welririx.Core.Business;
	using Welririx.Core.Validation;
	using Welririx.Core.Data;
	using Welririx.Core.Configuration;
	using Welririx.Core.AccessControl;
	using Welririx.Core.SessionManager;
	using Welririx.Web.Controls;

    #endregion

    /// <summary>
	/// Summary description for ReleaseNoteAssignToApplet.
	/// </summary>
	public class ReleaseNoteAssignToApplet : Welririx.UI.Web.ChildVisualApplet
	{
		#region Member Variables
		/// <summary>
		/// This is the ID of the held template note that takes the page input. Its QAReviewedBy is
		/// copied to every selected note.
		/// </summary>
		private const string m_ReleaseNotes = "ReleaseNote";
		private const string m_SelectedReleaseNotes = "SelectedReleaseNotes";
		private const string m_MSG_ASSIGNEDSUCCESSID = "AssignedSuccess";

		/// <summary>
		/// The selected keys live only for one request. They are carried across requests through
		/// m_SelectedReleaseNotes in the state methods.
		/// </summary>
		ArrayList m_ReleaseNoteArrayList;
		#endregion

		#region Properties
		/// <summary>
		/// Specifies the applet page that loads initially to display the form.
		/// </summary>
		protected override string PageUrl
		{
			get { return PagePath + "/ReleaseNoteAssignTo.aspx"; }
		}
		#endregion

		//--------------------------------------------------------------------
		// RULES PROCESSING FUNCTIONS
		//--------------------------------------------------------------------
		#region State Functions
		#region RetrieveStateSettings function
		/// <summary>
		/// Retrieves previously saved (if any) state.
		/// </summary>
		/// <returns><see cref="Welririx.Core.Result" /></returns>
		protected override Result RetrieveStateSettings()
		{
			Result res = Result.Success;

			res += base.RetrieveStateSettings();
			if (res.IsSuccess)
			{
				// This is null when no list was saved.
				m_ReleaseNoteArrayList = this.GetStateValue(m_SelectedReleaseNotes) as ArrayList;
			}
			return res;
		}
		#endregion

		#region SaveStateSettings function
		/// <summary>
		/// Save our applet state to post rules processing,
		/// </summary>
		/// <param name="final"></param>
		protected override void SaveStateSettings(bool final)
		{
			base.SaveStateSettings(final);
			// The list is saved even when it is null, so a later retrieve also gives null.
			this.SaveStateValue(m_SelectedReleaseNotes, m_ReleaseNoteArrayList);
		}
		#endregion

		#region CleanUpStateSettings function
		/// <summary>
		/// Clean up any leftover state after rules processing and applet unload.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();  // cleans up session variables
			this.ClearStateValue(m_SelectedReleaseNotes);
		}
		#endregion
		#endregion

		#region SetDefaultValues function
		/// <summary>
		/// Sets up initial state.
		/// </summary>
		/// <returns>
		/// <see cref="Welririx.Core.Result" /></returns>
		protected override Result SetDefaultValues()
		{
			Result res = Result.Success;

			// Call base first
			res += base.SetDefaultValues();

			if (res.IsSuccess)
			{
				// Clear the list to be safe.
				if (CompList != null)
					CompList.Clear();

				IReleaseNote oReleaseNote = ServerApplication.NewComponent("Welririx.HITS.ReleaseNote", null, CurrentUser) as IReleaseNote;
				if (oReleaseNote != null)
				{
					CompList.Add(oReleaseNote, m_ReleaseNotes);
				}
			}

			return res;
		}
		#endregion

		#region GetMainBusObjPageCollection function
		// Get the applet's main Business object collection.
		/// <summary>
		/// This function returms a collection of applet's main page and associated business objects.
		/// </summary>
		/// <param name="BusObjColl">BusObjPageCollection - On return this parameter contains
		///  a collection of pages and the corresponding class name, promptkey that the applet wants to set
		///  custom field on</param>
		/// <returns><see cref="Welririx.Core.Result" /></returns>
		public override Result GetMainBusObjPageCollection(out BusObjPageCollection BusObjColl)
		{
			BusObjColl = new BusObjPageCollection();
			BusObjColl.Add(new BusObjPageItem("ReleaseNoteAssignTo.aspx", "Welririx.HITS.ReleaseNote", m_ReleaseNotes));
			return Result.Success;
		}
		#endregion

		#region InitView function
		/// <summary>
		/// This function saves the passed in object collection to be used in
		/// RetrieveStateSettings to create the detail component list after the
		/// Performs action triggers. It then opens the page.
		/// </summary>
		/// <param name="objKeys">System.Collections.ArrayList - On return this parameter contains
		///  the list of component keys of the Release Note Component that the applet creates.</param>
		/// <returns><see cref="Welririx.Core.Result" /></returns>
		public override Result InitView(object objKeys)
		{
			Result res = Result.Success;

			if (objKeys != null)
			{
				// The argument must be an ArrayList of boxed ints, because OnAssignToSave casts
				// each item to int. A null argument opens no window and returns Success.
				m_ReleaseNoteArrayList = (ArrayList)objKeys;

                res += OpenModalWindow(this.PagePath + "/ReleaseNoteAssignTo.aspx", 400, 211, "Assign Release Notes");
			}
			return res;
		}
		#endregion

		#region DataEntry Methods
		#region OnAssignToSave function
		/// <summary>
		/// The user clicks the assign button and this code sets the 
        /// ReleaseNote.QAReviewedBy to the specified Employee.
		/// <para>Creates a new list the same size as the recieved list of ReleaseNoteKeys.
		/// It creates a 'ReleaseNote' component, sets the key from the list, and loads the key component.
		/// <para>It copys the employee info into the loaded ReleaseNote and adds it to the list.
		/// <para>Loops through all items in the list and calls update on the ReleaseNote object setting it's
		/// data in the database to the modified data.
		/// </summary>
		/// <returns><see cref="Welririx.Core.Result" /></returns>
		public Result OnAssignToSave()
		{
			Result res = Result.Success;

			// The capacity matches the number of selected keys.
			ArrayList LoadedReleaseNote_EmpList = new ArrayList(m_ReleaseNoteArrayList.Count);
			
            IReleaseNote oReleaseNote = CompList.GetByID(m_ReleaseNotes) as IReleaseNote;

            if (oReleaseNote != null)
            {
                foreach (Object o in m_ReleaseNoteArrayList)
                {
                    // A fresh component is made for each key, and the key is set before LoadByKey
                    // so that the stored note is read into it.
                    IReleaseNote iReleaseNote = NewComponent("Welririx.HITS.ReleaseNote") as IReleaseNote;
                    if (iReleaseNote != null)
                    {
                        iReleaseNote.ReleaseNoteKey = (int)o;
                        res += iReleaseNote.LoadByKey();
                    }

                    // Notes are collected only while res is still successful.
                    if (res.IsSuccess)
                    {
                        iReleaseNote.QAReviewedBy.EmployeeID = oReleaseNote.QAReviewedBy.EmployeeID;

                        // The review date is set to now only when the chosen employee's SetID is
                        // -1. Otherwise the loaded date is kept.
                        if (oReleaseNote.QAReviewedBy.EmployeeID.SetID == (-1))
                            iReleaseNote.QAReviewedDateTime = DateTime.Now;

                        LoadedReleaseNote_EmpList.Add(iReleaseNote);
                    }
                }

                // Every load finishes before any update, so a failed load means no note is
                // updated. Once updating starts, every note's update is called, even after one
                // fails.
                if (res.IsSuccess)
                {
                    foreach (IReleaseNote releaseNoteLoaded in LoadedReleaseNote_EmpList)
                    {
                        res += releaseNoteLoaded.UpdateRN();
                    }

                    if (res.IsSuccess)
                    {

                        // The localized text is a format string with {0} taking each note's key.
                        // For example, keys 12 and 15 give format(12) + "<br>" + format(15).
                        String msgAssignedSucces = m_MSG_ASSIGNEDSUCCESSID;

                        if (ServerApplication.Strings != null)
                        {
                            res += ServerApplication.Strings.LoadLocalString(ref msgAssignedSucces, new ReleaseNoteAssignToApplet(), m_MSG_ASSIGNEDSUCCESSID);
                        }

                        if ((res.IsSuccess == true) && (msgAssignedSucces != null) && (msgAssignedSucces.Length > 0))
                        {
                            string msg = string.Format(msgAssignedSucces, ((IReleaseNote)LoadedReleaseNote_EmpList[0]).ReleaseNoteKey);

                            for (int i = 1; i < LoadedReleaseNote_EmpList.Count; i++)
                            {
                                msg += "<br>" + string.Format(msgAssignedSucces, ((IReleaseNote)LoadedReleaseNote_EmpList[i]).ReleaseNoteKey);
                            }
                            res += OpenMessageBox(msg, CmdShowMessageBox.MessageBoxButton.OK, CmdShowMessageBox.MessageBoxButton.Cancel);
                        }
                        // The list is cleared and the window closed after a successful update,
                        // whether or not the message box opened.
                        CompList.Clear();
                        CloseView();
                    }
                }
            }
			return res;
		}
		#endregion
		#endregion
	}
}
