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
	using Welririx.Resources;
	#endregion

	///\addtogroup HITS ReleaseNote Viewer
	/// This Visual applet is used to add a new ReleaseNote into the system.
	/// @cond
	/// The applet Opens when the "New Release Note" button is clicked on from the ReleaseNote Viewer, 
	/// from the "Assign To" menu item, menu "Software Change Log"
	///
	/// or when the "New Release Note" button is clicked from the "Completed On" menu item,
	/// from the "Release Notes" Tab,
	/// and from the ReleaseNotes menu option "Release Note Report" from the publish Reports menu.
	/// @endcond
	/// @{
	#region ReleaseNoteApplet class
	/// Opens the applet page CreateReleaseNote.aspx
	public class ReleaseNoteApplet : Welririx.UI.Web.VisualApplet
	{
		/// Enum denoting all possible error messages from ResultCode enumeration
		///\addtogroup HITS ReleaseNoteApplet
		/// @{
		public enum ResultCodes
		{
			/// <summary>
			/// VerifyReleaseNote uses these values as Result codes, so callers that test for them
			/// depend on the numbers staying fixed.
			/// </summary>
			MissingComponent = 1,
			MissingText = 2
		}
		#region Member Variables
		///@{
		/// ID of the release note in the component list.
		private const string m_RELNOTE = "ReleaseNote";
		/// state key of the page list.
		private const string m_PAGE_LIST = "PageList";
		/// state key of the new release note flag.
		private const string m_PAGE_NEW = "NewRN";
		///@}
		///@{ 
		/// error message for createfailed. The message is Localized.
		private const string m_MSG_CREATEFAILEDID = "CreateFailed";
		///@}
		#endregion

		#region ReleaseNote Methods

		private const string m_CREATE_NOTE_PAGE = "CreateReleaseNote.aspx";
		/// <summary>
		/// InitialLoad compares this name with the top of the page stack. RetrieveCurrentPage
		/// strips any "?..." suffix first, so a query string on the pushed name does not stop the
		/// match.
		/// </summary>
		private const string m_POST_SUBMIT_PAGE = "PostSubmitRN.aspx";
		/// <summary>
		/// Constructor
		/// </summary>
		public ReleaseNoteApplet()
		{
		}

		#region Properties
		///\addtogroup HITS ReleaseNote Viewer
		/// * @{
		#region PageUrl property

		/// <summary>
		/// Specifies the applet page that loads initially to display the form.
		/// </summary>
		protected override string PageUrl
		{
			// For example, with PagePath "/Apps/RN" this gives "/Apps/RN/CreateReleaseNote.aspx".
			get { return PagePath + "/" + m_CREATE_NOTE_PAGE; }
		}
		#endregion
		#endregion
		#endregion

		#region State Functions

		#region SetDefaultValues function
		/// <summary>
		/// Sets up initial state.
		/// </summary>
		/// <returns>
        /// <see cref="Welririx.Core.Result" /></returns>
		///\addtogroup HITS ReleaseNote Viewer
		/// * @{
		/// Creates and sets up a  releasenote object and Sets up the ComponentList, which stores Component objects in a list
		/// and is named "ReleaseNote"
		/// Also adds/initializes the EmployeeName, and EffectiveDate to be the current date.
		protected override Result SetDefaultValues()
		{
			// The held release note is created only when the component list has none. A note
			// already held keeps its values when this runs again.
			Result res = Result.Success;

			// Call base first
			res += base.SetDefaultValues();

			if (res.IsSuccess)
			{
				this.SaveStateValue(m_PAGE_LIST, null);
			}

			// The page list is replaced by an empty stack whatever the base call returned.
			// AddCurrentPage pushes only when a stack is stored under m_PAGE_LIST.
			Stack sPageNames = new Stack();
			// Store an empty page list.
			if (sPageNames != null)
				this.SaveStateValue(m_PAGE_LIST, sPageNames);

			this.SaveStateValue(m_PAGE_NEW, true);

			// A new note starts with the current user's employee as ReleaseNoteBy and the current
			// time as EffectiveDate.
			if (CompList.GetByID(m_RELNOTE) == null)
			{
				IReleaseNote oReleaseNote = ServerApplication.NewComponent("Welririx.HITS.ReleaseNote", null, CurrentUser) as IReleaseNote;
				if (oReleaseNote != null)
				{
					CompList.Add(oReleaseNote, m_RELNOTE);
					oReleaseNote.ReleaseNoteBy = CurrentUser.Employee;
					oReleaseNote.EffectiveDate = DateTime.Now;
					// AutoLoad is turned off for the new note's component collection. Components
					// added on the page, or copied in RestartProcess_CopyingPriorRN, are held
					// there until Create.
					oReleaseNote.ReleaseNoteComponents.AutoLoad = false;
				}
			}
			return res;
		}
		#endregion
		#endregion

		#region CleanUpStateSettings function
		/// <summary>
		/// Clean up any leftover state after rules processing and applet unload.
		/// </summary>
		///\addtogroup HITS ReleaseNote Viewer
		/// * @{
		///./Cleans up state settings by clearing page list as well as any leftover state in session
		/// by calling the base CleanUpStateSettings method.
		/// @}
		protected override void CleanUpStateSettings()
		{
			// Base session cleanup runs first, then the two keys this applet owns are cleared.
			base.CleanUpStateSettings();  // cleans up session variables

			this.ClearStateValue(m_PAGE_LIST);   // clears the page list
			this.ClearStateValue(m_PAGE_NEW);
		}
		#endregion

		#region InitView functions
		/// <summary>
		/// Marks the release note as new and shows the create page.
		/// </summary>
		/// <returns><see cref="Welririx.Core.Result" /></returns>
		public override Result InitView()
		{
			Result res = Result.Success;

			// Each call pushes another entry onto the page stack, so the stack grows with every
			// restart.
			this.SaveStateValue(m_PAGE_NEW, true);
			AddCurrentPage(m_CREATE_NOTE_PAGE);
			res += SetViewPage(PageUrl);

			return res;
		}

		/// <summary>
		/// Marks the release note as new, shows the create page and, if a prior
		/// release note is passed in, copies it into the new one.
		/// </summary>
		/// <param name="oRelease">The prior release note, or null.</param>
		/// <returns><see cref="Welririx.Core.Result" /></returns>
		public Result InitView(object oRelease)
		{
			Result res = Result.Success;

			// The view and page stack are set before any copying. RestartProcess_CopyingPriorRN
			// calls InitView again, so the create page is pushed twice on that path.
			this.SaveStateValue(m_PAGE_NEW, true);
			AddCurrentPage(m_CREATE_NOTE_PAGE);
			res += SetViewPage(PageUrl);

			// With a null argument this behaves like the parameterless InitView.
			if (oRelease != null)
				res += RestartProcess_CopyingPriorRN(oRelease as IReleaseNote);

			return res;
		}
		#endregion

		#region Load Data Methods
		#region InitialLoad function
		/// <summary>
		/// Performs the initial load of the applet.
		/// On the post submit page it shows the release note number and the summary.
		/// </summary>
		/// <returns>
		/// <see cref="Welririx.Core.Result" /></returns>
		protected override Result InitialLoad()
		{
			Result res = Result.Success;

			//call base first
			res += base.InitialLoad();

			if (res.IsSuccess)
			{
				// This is "" when no page has been pushed, so the comparison below fails and
				// nothing is filled.
				string sPage = RetrieveCurrentPage();
				IReleaseNote oReleaseNote = CompList.GetByID(m_RELNOTE) as IReleaseNote;

				// The number and summary are filled only on the post-submit page and only while a
				// note is held.
				if (sPage.CompareTo(m_POST_SUBMIT_PAGE) == 0 && oReleaseNote != null)
				{
					string sSummary = "";
					// The key shown is the one the note holds after Create in SaveReleaseNote.
					res += SetControlValue("lbReleaseNoteNo", oReleaseNote.ReleaseNoteKey.ToString());
					if (res.IsSuccess)
					{
						res += GetSummaryString(oReleaseNote, out sSummary);
						if (res.IsSuccess)
						{
							// SubProcessBox1 must exist on the post-submit page and be a
							// SubProcessBox, because the cast and the assignment below rely on it.
							Welririx.UI.Web.Controls.SubProcessBox oSubProcessBox = (Welririx.UI.Web.Controls.SubProcessBox)FindControl("SubProcessBox1");
							oSubProcessBox.Inner = sSummary;
						}
					}
				}
			}

			return res;
		}
		#endregion
		#endregion

		#region GetMainBusObjPageCollection function
		/// <summary>
		///  Returns a collection of the pages that the applet wants
		///  to set custom field on during posting custom field values
		/// </summary>
		/// <param name="BusObjColl">BusObjPageCollection - On return this parameter contains
		///  a collection of pages and the corresponding class name, promptkey that the applet wants to set
		///  custom field on</param>
		/// <returns>Success</returns>
		public override Result GetMainBusObjPageCollection(out BusObjPageCollection BusObjColl)
		{
			// Both pages register the same class name and the m_RELNOTE prompt key, so custom
			// fields post to the one held note on either page.
			BusObjColl = new BusObjPageCollection();
			BusObjColl.Add(new BusObjPageItem(m_CREATE_NOTE_PAGE, "Welririx.HITS.Software", m_RELNOTE));
			BusObjColl.Add(new BusObjPageItem(m_POST_SUBMIT_PAGE, "Welririx.HITS.Software", m_RELNOTE));
			return Result.Success;
		}
		#endregion

		#region DataEntry Methods
		/// <summary>
		/// This method Calls the SoftWareChangeLookupApplet to pop up a list
		/// of softwarechanges when the user clicks the magnifying glass using CallChildApplet.
		/// </summary>
		/// <returns><see cref="Welririx.Core.Result" /></returns>
		///\addtogroup HITS ReleaseNote Viewer
		/// * @{
		/// @}
		public Result SoftwareChangePopup()
		{
			return CallChildApplet("Welririx.HITS.SoftwareChangeLookupApplet", null, true);
		}
		#endregion

		#region Save Methods
		#region SaveReleaseNote function
		/// <summary>
		/// This method will first ValidatePageControls, if it is valid the code
		/// then calls VerifyReleaseNote. If it passes the verify, the code then
		/// calls create on the releasenote object and creates a new ReleaseNote
		/// in the database. If the insert is successful the user is browsed to the postsubmit
		/// page. If the create fails a MessageBox with the localized create failed message is shown.
		/// </summary>
		/// <returns><see cref="Welririx.Core.Result" /></returns>
		///\addtogroup HITS ReleaseNote Viewer
		/// * @{
		/// @}
		public Result SaveReleaseNote()
		{
			Result res = Result.Success;

			// When page validation fails, or no note is held, nothing is saved and res stays
			// Success.
			if (ValidatePageControls())
			{
				//--- get the release note from the component list & validate it ---
				IReleaseNote oReleaseNote = CompList.GetByID(m_RELNOTE) as IReleaseNote;
				if (oReleaseNote != null)
				{
					res += VerifyReleaseNote(oReleaseNote);
					if (res.IsSuccess)
					{
						//---if the component list is valid then create the release note ---
						res += oReleaseNote.Create();
						if (res.IsSuccess)
						{
							// The text goes into the URL as Msg, and PostSubmitRN shows it
							// HTML-encoded in lbMessage.
							String msgCreateSuccess = "was successfully created.";
							// The post-submit page is pushed so that InitialLoad finds it on top
							// of the stack and fills the note number and summary.
							this.AddCurrentPage(m_POST_SUBMIT_PAGE);
							res += SetViewPage(PagePath + "/" + m_POST_SUBMIT_PAGE + "?Msg=" + msgCreateSuccess);
						}
						else
						{

							//--- the create failed ---
							string sMsg = m_MSG_CREATEFAILEDID;

							// sMsg starts as the resource ID and LoadLocalString replaces it by
							// ref. Without a string table the ID itself is the text.
							if (ServerApplication.Strings != null)
							{
								res += ServerApplication.Strings.LoadLocalString(ref sMsg, new ReleaseNoteApplet(), m_MSG_CREATEFAILEDID);
							}

							// The box opens only when res is successful and the text is non-empty.
							if ((res.IsSuccess == true) && (sMsg != null) && (sMsg.Length > 0))
								res += OpenMessageBox(sMsg, CmdShowMessageBox.MessageBoxButton.OK, CmdShowMessageBox.MessageBoxButton.Cancel);

						}
					}
				}
			}

			return res;
		}
		#endregion
		#region VerifyReleaseNote function
		/// <summary>
		/// Performs validation on the releasenoteCreate page.
		/// </summary>
		/// <returns><see cref="Welririx.Core.Result" /></returns>
		///\addtogroup HITS ReleaseNote Viewer
		/// * @{
		/// There should be atleast one component and the releasenote text should not be null
		/// @}
		public Result VerifyReleaseNote(IReleaseNote oReleaseNote)
		{
			Result res = Result.Success;

			// Only the first failing check is reported. A note with no components and no text gets
			// only MissingComponent. Null text and empty text both count as missing.
			if (oReleaseNote.ReleaseNoteComponents.Count == 0)
				res += new Result((int)ResultCodes.MissingComponent, ResultSeverity.Error, "At least one component is required before a Release Note can be saved.");
			else if (oReleaseNote.NoteText == null || oReleaseNote.NoteText.Length == 0)
				res += new Result((int)ResultCodes.MissingText, ResultSeverity.Error, "Release Note Text is required.");

			return res;
		}
		#endregion
		#endregion

        #region Info Viewer Methods

        #region OpenInfoveiwer()
        /// <summary>
        /// Opens the viewer on the held note's key. With no note held, nothing opens and Success is
        /// returned.
        /// </summary>
        public Result OpenInfoviewer()
        {
            Result res = Result.Success;
            IReleaseNote iReleaseNote = CompList.GetByID(m_RELNOTE) as IReleaseNote;
            if (iReleaseNote != null)
            {
                res += CallChildApplet("Welririx.HITS.ReleaseNoteViewerApplet", null, iReleaseNote.ReleaseNoteKey);
            }
            return res;
        }
        #endregion

        #endregion

		#region SummaryString function
		/// <summary>
		/// Populates the SubProcessBox with the inner text for the Postsubmitpage.
		/// </summary>
		///\addtogroup HITS ReleaseNote Viewer
		/// * @{
		/// Sets the InnerTEXT for the SubProcessBox1 to be displayed on the PostSubmit page.
		/// ./The Text specifies the current Release Note TYPE and Release Note BY.
		/// @}
		private Result GetSummaryString(IReleaseNote oReleaseNote, out string sTemp)
		{
			Result res = Result.Success;
			sTemp = "";

			// For example, type "Bug" and author "Smith" give "<B>ReleaseNoteType: </B>
			// Bug<BR><B>ReleaseNoteBy: </B> Smith<BR>". Both values go in through ToString.
			string sDispinfo = "<B>ReleaseNoteType: </B> {0}<BR><B>ReleaseNoteBy: </B> {1}<BR>";
			if (oReleaseNote != null)
			{
				sTemp = string.Format(sDispinfo, oReleaseNote.ReleaseNoteType.ToString(), oReleaseNote.ReleaseNoteBy.ToString());
			}
			return res;
		}
		#endregion
		#region RestartProcess function
		/// <summary>
		/// Restarts the process
		/// </summary>
		///\addtogroup HITS ReleaseNote Viewer
		/// * @{
		/// Calls SetDefaultValues and InitView
		/// @}
		public Result RestartProcess()
		{
			// This calls the base SetDefaultValues, not this class's override, so the page stack,
			// the new flag and the held note are not reset here. InitView then pushes the create
			// page and marks the note new.
			Result res = Result.Success;

			//-----> set the default values
			res += base.SetDefaultValues();
			if (res.IsSuccess)
			{
				// Call your own function
				res += InitView();
			}

			return res;
		}
		#endregion
        #region RestartProcess_CopyingPriorRN function
        /// <summary>
		/// This method will create a new Release Note Component based on the old Release Note Component,
		/// and add that component to the Release Note. 
		/// 
		/// <para><code>oReleaseNote_old</code> has to be loaded into the component before it is passed in or you will receive a null parameter error.</para>
        /// </summary>
        /// <returns><see cref="Welririx.Core.Result" /></returns>
		public Result RestartProcess_CopyingPriorRN(IReleaseNote oReleaseNote_old)
        {
            Result res = Result.Success;

            // A null argument does nothing and returns Success.
            if (oReleaseNote_old != null)
            {
                //Call SetDefaultValues to make a new ReleaseNote with that ID
                res += base.SetDefaultValues();
                if (res.IsSuccess)
                {                    
                    IReleaseNote iReleaseNote = CompList.GetByID(m_RELNOTE) as IReleaseNote;
                    if (iReleaseNote != null)
                    {
						//Copy over the Release Note properties from the old Release Note into the new one.
						res += iReleaseNote.CopyFrom(oReleaseNote_old, false);
						if (res.IsSuccess)
						{
							// The keys run -1, -2, -3 and so on by position in the old list. For
							// example, three old components get -1, -2 and -3, so no two
							// components in the new note share a key.
							int i = 1;
							//For each ReleaseNoteComponent in the oldReleaseNote, create a new ReleaseNoteComponent,
							// copy the old properties into that component, and add it to the new ReleaseNoteComponents collection.
							foreach (IReleaseNoteComponent iReleaseNoteComponent_old in oReleaseNote_old.ReleaseNoteComponents)
							{
								IReleaseNoteComponent iReleaseNoteComponent = ServerApplication.NewComponent("Welririx.HITS.ReleaseNoteComponent", null, CurrentUser) as IReleaseNoteComponent;

								res += iReleaseNoteComponent.CopyFrom(iReleaseNoteComponent_old, false);
								// A component is added only while res is still successful. i
								// advances either way, so each key stays tied to the component's
								// position in the old list.
								if (res.IsSuccess)
								{
									//So that it doesn't look like a new Release Note Component, we will set it onto the file with a negative number
									//because for the Release Note Component's Create method to work, it's Key property has to be 0.
									iReleaseNoteComponent.ComponentKey = i * -1;
									res += iReleaseNote.ReleaseNoteComponents.Add(iReleaseNoteComponent);
								}
								i++;
							}
							if (res.IsSuccess)
							{
								// Call your own function
								res += this.InitView();
							}
						}
                    }
                }
            }
            return res;
        }
		/// <summary>
		/// The source is the note currently held, so the new note starts as a copy of the one just
		/// entered or saved.
		/// </summary>
		public Result RestartProcess_CopyingPriorRN()
        {
            Result res = Result.Success;
            IReleaseNote iReleaseNote_Old = CompList.GetByID(m_RELNOTE) as IReleaseNote;
            if (iReleaseNote_Old != null)
            {
                res += RestartProcess_CopyingPriorRN(iReleaseNote_Old);
            }
            return res;
        }
        #endregion

		#region private void AddCurrentPage(String strPageUrl)
		/// <summary>
		/// Adds a page name to the stack.
		/// </summary>
		/// <param name="strPageUrl">Used to tell AddCurrentPage which page to Add to the Stack.</param>
		protected void AddCurrentPage(string strPageUrl)
		{
			// If no stack is stored under m_PAGE_LIST, the page is dropped without notice.
			Stack sPageNames = (Stack)this.GetStateValue(m_PAGE_LIST);

			if (sPageNames != null)
			{
				sPageNames.Push(strPageUrl);
			}
		}
		#endregion

		#region private String RetrieveCurrentPage()
		/// <summary>
		/// Returns the stack's current value without removing it.
		/// </summary>
		/// <returns>Returns the Stack's top value.</returns>
		protected String RetrieveCurrentPage()
		{
			// This stays "" when the stack is missing, empty, or has a null on top.
			string sPage = "";

			Stack sPageNames = (Stack)this.GetStateValue(m_PAGE_LIST);
			if ((sPageNames != null) && (sPageNames.Count > 0) && (sPageNames.Peek() != null))
			{
				sPage = (string)sPageNames.Peek();
				// loose any parameters (if any have been appended to the URL)
				int iParamPos = sPage.IndexOf("?");

				// For example, "PostSubmitRN.aspx?Msg=x" becomes "PostSubmitRN.aspx". A "?" at
				// position 0 is left in place.
				if (iParamPos > 0)
					sPage = sPage.Substring(0, iParamPos);
			}

			return sPage;
		}
		#endregion
	}
	#endregion
	/// @} // Welririx.HITS.ReleaseNoteApplet
}
/// @} // Doxygen HITS group command
