/*
 * Shows one release note in a popup viewer and manages the service requests linked to it.
 * InitView(objKey) loads the note and a collection of service request links into CompList and
 * saves the note key in applet state. LoadServiceRequestGrid reads that key to refresh the links.
 * Linking runs in two steps: ServiceRequestPopUp opens a picker child applet, and its callback
 * CloseServiceRequestPopUp adds the chosen requests. DeleteServiceRequest removes one link.
 * SaveReleaseNote validates and updates the note. RestartProcess_CopyingPriorRN builds a copy of
 * the note and its components and opens it in the release note editor.
 */
using System;
using Welririx.Standard;
using System.Collections;
using Welririx.HITS.CustomerService;
using Welririx.UI.Web.Controls;
using Welririx.Core;

namespace Welririx.HITS
{
    public class ReleaseNoteViewerApplet : Welririx.UI.Web.InfoViewerApplet
    {
        /// <summary>
        /// CompList id under which the loaded release note is registered.
        /// </summary>
        private const string m_RELNOTE = "ReleaseNote";        
        /// <summary>
        /// Error code put on the Result when an update fails.
        /// </summary>
        private const long m_CODE = 1;
        private const string m_MSG_UPDATEFAILEDID = "UpdateFailed";
        /// <summary>
        /// CompList id for the collection of service request links to this note.
        /// </summary>
        private const string m_SERVREQ_RELNOTE = "ServReqRelNote";
        /// <summary>
        /// Ids for localized messages. Each id also serves as the message text when no string table
        /// is available.
        /// </summary>
        private const string m_MSG_ISSUCCESSADDSERRQST = "IsSuccessAddSerRqst";
        private const string m_MSG_ISFAILEDADDSERRQST = "IsFailedAddSerRqst";
        private const string m_MSG_ISSUCCESSDELETESERRQST = "IsSuccessDeleteSerRqst";
        private const string m_MSG_ISFAILEDDELETESERRQST = "IsFailedDeleteSerRqst";
        private const string m_MSG_ISSAVEINFO = "IsSaveInfo";
        
        public ReleaseNoteViewerApplet()
        {
        }

		//**************************************************************
		/// <summary>
        /// Tells definition of the Release Note InfoViewer page to show.
        /// </summary>
        //**************************************************************
        protected override string PageUrl
        {
            get
            {
                // Relative to PagePath, so the viewer page sits beside this applet's other pages.
                return PagePath + "/ReleaseNoteView.aspx";
            }
        }

        // Returns a string that represents a session name, that will persist
        // the source of the page that opened the service request popup.
        protected string SessionPopupSource
        {
            get
            {
                // The instance id is part of the key, so each applet instance keeps its own popup
                // source entry in the shared session.
                return VContext.InstanceId + "_SOURCE";
            }
        }
        public override Result InitView()
        {
            Result result = Result.Success;
            
            // Opens the viewer page in an 800 by 616 window.
            result += OpenWindow(PageUrl, 800, 616);
            return result;
        }
        protected override Result InitialLoad()
        {
            Result result = Result.Success;
            result += base.InitialLoad();
            return result;
        }

        public override Result InitView(object objKey)
        {
            Result result = Result.Success;
            // Everything below runs only if the base info viewer initialized successfully.
            result += InitInfoViewer(objKey, m_RELNOTE);
            if (result.IsSuccess)
            {
                // The key must be a boxed int; any other type throws here.
                int releaseNoteKey = (int)objKey;
                IReleaseNote releaseNote = Welririx.Core.ServerApplication.NewComponent("Welririx.HITS.ReleaseNote", null, base.CurrentUser) as IReleaseNote;
                if (releaseNote != null)
                {
                    // Both components are registered before loading, because the later methods
                    // find them by their CompList ids.
                    CompList.Add(releaseNote, m_RELNOTE);
                    CompList.Add(NewComponent("Welririx.HITS.CustomerService.ServReqRelNoteCollection", CurrentUser), m_SERVREQ_RELNOTE);
                    releaseNote.ReleaseNoteKey = releaseNoteKey;

                    result += releaseNote.LoadByKey();
                    // LoadServiceRequestGrid reads the key back from state, so it must be saved
                    // first. Without this step the unboxing cast there fails.
                    SaveStateValue("HITSREALSENOTEKEY", releaseNoteKey);
                    LoadServiceRequestGrid();
                }
            }

            if (result.IsSuccess)
            {
                // The window opens only after the note and links have loaded without error.
                result += InitView();
            }
            return result;
        }

        protected override void CleanUpStateSettings()
        {
            // The note key is dropped from state along with the base settings. Calls made after
            // cleanup cannot rely on it.
            base.CleanUpStateSettings();

            // Remove the stored release note key.
            ClearStateValue("HITSREALSENOTEKEY");

        }

        public Result SaveReleaseNote()
        {
            Result result = Result.Success;

            // If page validation fails, nothing is saved and the method still returns success.
            if (ValidatePageControls())
            {
                IReleaseNote relNote = (IReleaseNote)CompList.GetByID(m_RELNOTE);
                if (relNote != null)
                {
                    ReleaseNoteApplet rnApplet = new ReleaseNoteApplet();
                    // A separate ReleaseNoteApplet instance runs the verification rules, so the
                    // viewer and the editor apply the same checks.
                    result += rnApplet.VerifyReleaseNote(relNote);

                    if (result.IsSuccess)
                    {

                        result += relNote.UpdateRN();

                        if (result.IsSuccess)
                        {
                            // On success the page gets an update-success command.
                            result += Page.AddCommand(new CmdUpdateRecordSuccess());
                        }
                        else
                        {
                            // On failure, the localized text is appended as an Error result with
                            // code 1 on top of the failed update result.
                            string failMsg = m_MSG_UPDATEFAILEDID;
                            if (ServerApplication.Strings != null)
                            {
                                result += ServerApplication.Strings.LoadLocalString(ref failMsg, new ReleaseNoteViewerApplet(), m_MSG_UPDATEFAILEDID);
                            }

                            if (result.IsSuccess && failMsg != null && failMsg.Length > 0)
                            {
                                result += new Result(m_CODE, ResultSeverity.Error, failMsg);
                            }
                        }
                    }// if verifyresult.issuccess
                }
            }

            return result;
        }

        private Result LoadServiceRequestGrid()
        {
            Result result = Result.Success;

            // This is the instance registered in InitView. It is null if the applet's components
            // are gone.
            IServReqRelNoteCollection sRelNoteCollection = (IServReqRelNoteCollection)CompList.GetByID(m_SERVREQ_RELNOTE);
            
            if (sRelNoteCollection != null)
            {
                // Clearing first keeps rows from a previous load from piling up with the reloaded
                // ones.
                result += sRelNoteCollection.Clear();
                if (result.IsSuccess)
                {
                    // Unboxes the key saved in InitView.
                    sRelNoteCollection.ReleaseNoteKey = (int) GetStateValue("HITSREALSENOTEKEY");
                    result += sRelNoteCollection.Load();

                    // Pushes the reloaded rows to the page grids.
                    UpdateGridStates();
                }
            }
            else
            {
                // A missing collection is treated as an expired session: the user is told, then
                // the view closes.
                result += OpenMessageBox("Your session has expired. Restart this process.");
                if (result.IsSuccess)
                {
                    result += CloseView();
                }
            }

            return result;
        }

        public Result ServiceRequestPopUp()
        {
            Result result = Result.Success;

            // Records which page opened the picker. GetSelectedNotes removes this entry when the
            // picker returns a grid.
            VContext.Session[SessionPopupSource] = VContext.SourceID;
            // CloseServiceRequestPopUp is registered as the callback, so the picker's results
            // arrive there as its info arguments.
            result += base.CallChildApplet("Welririx.HITS.ReleaseNotePTApplet", new EventDelegate(CloseServiceRequestPopUp), true);
            return result;
        }

        public Result CloseServiceRequestPopUp(params object[] info)
        {
            Result result = Result.Success;
            ArrayList selectedKeys = null;

            if (info != null && info.Length > 0)
            {
                // info[0] must be the picker's GridState. Otherwise no keys come back and nothing
                // changes.
                selectedKeys = GetSelectedNotes(info);
                if (selectedKeys != null && selectedKeys.Count > 0)
                {
                    string message;
                    IServReqRelNoteCollection serRelNotes = (IServReqRelNoteCollection)CompList.GetByID(m_SERVREQ_RELNOTE);
                    if (serRelNotes != null)
                    {
                        // The note key comes from the loaded collection, not from applet state.
                        int releaseNoteKey = serRelNotes.ReleaseNoteKey;
                        // One link object is reused for every selected request. Only its request
                        // number changes between passes.
                        IServReqRelNote serRelNote = Welririx.Core.ServerApplication.NewComponent("Welririx.HITS.CustomerService.ServReqRelNote", null, base.CurrentUser) as IServReqRelNote;
                        if (serRelNote != null)
                        {
                            serRelNote.ReleaseNoteKey.ReleaseNoteKey = releaseNoteKey;
                            for (int i = 0; i < selectedKeys.Count; i++)
                            {
                                serRelNote.ServiceRequestNumber.ServiceRequestNumber = (int)selectedKeys[i];
                                result += serRelNote.Load();
                                // A link is added only when loading finds no existing row, so a
                                // request that is already linked is not added twice.
                                if (result.IsNoDataFound)
                                {
                                    result += serRelNote.AddReleaseNote();
                                }
                                // The first failing pass ends the loop. Requests after it are not
                                // tried.
                                if (!result.IsSuccess)
                                {
                                    break;
                                }
                            }//for

                            // Picks the success or failure message from the accumulated result.
                            // The text is a localized lookup when a string table exists.
                            if (result.IsSuccess)
                            {
                                message = m_MSG_ISSUCCESSADDSERRQST;
                                if (ServerApplication.Strings != null)
                                {
                                    result += ServerApplication.Strings.LoadLocalString(ref message, new ReleaseNoteViewerApplet(), m_MSG_ISSUCCESSADDSERRQST);
                                }
                            }
                            else
                            {
                                message = m_MSG_ISFAILEDADDSERRQST;
                                if (ServerApplication.Strings != null)
                                {
                                    result += ServerApplication.Strings.LoadLocalString(ref message, new ReleaseNoteViewerApplet(), m_MSG_ISFAILEDADDSERRQST);
                                }
                            }

                            if (message != null && message.Length > 0)
                            {
                                result += base.OpenMessageBox(message, CmdShowMessageBox.MessageBoxButton.YES, CmdShowMessageBox.MessageBoxButton.NO);
                            }

                        }//if serRelNote

                        // The grid reloads after the attempt, whether it succeeded or failed.
                        result += LoadServiceRequestGrid();
                    }//if sReleaseNoteCollection

                }//if selectedKeys.Count > 0

            }//if info

            return result;

        }//CloseServiceRequestPopUp

        public Result DeleteServiceRequest()
        {
            Result result = Result.Success;
            string message;
            // Finds the control key ending in GRID2. An empty string means no such control.
            string gridName = GetControlName("GRID2");

            if (gridName != null && gridName.Length > 0)
            {
                GridState serRelNoteGridState = GetControlValue(gridName) as GridState;
                if (serRelNoteGridState != null)
                {
                    // Only the first deleted key is handled. It is parsed as the service request
                    // number.
                    int serviceRequestNumber = int.Parse(serRelNoteGridState.DeletedKeys[0].ToString());
                    IServReqRelNoteCollection serRelNotes = (IServReqRelNoteCollection)CompList.GetByID(m_SERVREQ_RELNOTE);
                    if (serRelNotes != null)
                    {
                        int releaseNoteKey = serRelNotes.ReleaseNoteKey;
                        IServReqRelNote serRelNote = Welririx.Core.ServerApplication.NewComponent("Welririx.HITS.CustomerService.ServReqRelNote", null, base.CurrentUser) as IServReqRelNote;
                        if (serRelNote != null)
                        {
                            serRelNote.ServiceRequestNumber.ServiceRequestNumber = serviceRequestNumber;
                            serRelNote.ReleaseNoteKey.ReleaseNoteKey = releaseNoteKey;
                            result += serRelNote.Load();
                            // Deletion runs only if the link row actually exists.
                            if (result.IsSuccess && !result.IsNoDataFound)
                            {
                                result += serRelNote.DeleteReleaseNote();
                            }
                            
                            // The outcome message follows the accumulated result, so a failed load
                            // also shows the failure message.
                            if (result.IsSuccess)
                            {
                                message = m_MSG_ISSUCCESSDELETESERRQST;
                                if (ServerApplication.Strings != null)
                                {
                                    result += ServerApplication.Strings.LoadLocalString(ref message, new ReleaseNoteViewerApplet(), m_MSG_ISSUCCESSDELETESERRQST); 
                                }
                            }
                            else
                            {
                                message = m_MSG_ISFAILEDDELETESERRQST;
                                if (ServerApplication.Strings != null)
                                {
                                    result += ServerApplication.Strings.LoadLocalString(ref message, new ReleaseNoteViewerApplet(), m_MSG_ISFAILEDDELETESERRQST);
                                }
                            }

                            if (message != null && message.Length > 0  )
                            {
                                result += base.OpenMessageBox(message, CmdShowMessageBox.MessageBoxButton.YES, CmdShowMessageBox.MessageBoxButton.NO);
                            }

                        }//if serRelNote
                    }//if sReleaseNoteCollection
                }//if serRelNoteGridState
            }//if gridName

            // Runs even when the grid or components were not found, so the displayed links always
            // reflect storage.
            result += LoadServiceRequestGrid();

            return result;

        }//DeleteServiceRequest

        public Result RestartProcess_CopyingPriorRN()
        {
            Result result = Result.Success;
            IReleaseNote releaseNote = (IReleaseNote)CompList.GetByID(m_RELNOTE);
            if (releaseNote != null)
            {
                // Resets defaults before the copy is built. Nothing is copied if this fails.
                result += SetDefaultValues();
                if (result.IsSuccess)
                {
                    IReleaseNote newReleaseNote = (IReleaseNote)NewComponent("Welririx.HITS.ReleaseNote");
                    if (newReleaseNote != null)
                    {
                        // Copies the note's own values. The components are copied one by one
                        // below.
                        result += newReleaseNote.CopyFrom(releaseNote);
                        if (result.IsSuccess)
                        {
                            int count = 1;
                            
                            // Each component is copied into a new component object and added to
                            // the new note's collection.
                            foreach (IReleaseNoteComponent rComponent in releaseNote.ReleaseNoteComponents)
                            {
                                IReleaseNoteComponent nRComponent = Welririx.Core.ServerApplication.NewComponent("Welririx.HITS.ReleaseNoteComponent", null, base.CurrentUser) as IReleaseNoteComponent;
                                result += nRComponent.CopyFrom(rComponent);
                                if (result.IsSuccess)
                                {
                                    // Each copy gets a distinct negative key from its position:
                                    // the first is -1, the second -2, and so on.
                                    nRComponent.ComponentKey = count * (-1);
                                    result += newReleaseNote.ReleaseNoteComponents.Add(nRComponent);
                                }
                                // The count advances even when a copy fails, so the keys keep
                                // following the original positions.
                                count++;
                            }
                            if (result.IsSuccess)
                            {
                                // The copy opens in the release note editor only if every step
                                // succeeded.
                                result += base.OpenApplet("Welririx.HITS.ReleaseNoteApplet", newReleaseNote);
                            }

                        }//if result.IsSuccess
                    }//if newReleaseNote
                }//if result.IsSuccess
            }//if releaseNote
            return result;
        }//RestartProcess_CopyingPriorRN

        private ArrayList GetSelectedNotes(params object[] info)
        {
            ArrayList selectedRows = null;

            // Only a GridState as the first argument counts as a picker result.
            if (info != null && info.Length > 0 && info[0] is GridState)
            {
                // The popup source entry is removed as soon as a picker result arrives, even if no
                // rows are selected.
                VContext.Session.Remove(SessionPopupSource);
                GridState gridState = info[0] as GridState;
                if (gridState != null && gridState.SelectedRows.Count > 0)
                {
                    selectedRows = new ArrayList(gridState.SelectedRows.Count);
                    
                    foreach (GridState.GridRow gridRow in gridState.SelectedRows)
                    {
                        // find the first bound key, and add into row array
                        foreach (GridState.GridCell gridCell in gridRow.Cells)
                        {								
                            // Takes the first cell whose column has an id as the row key.
                            // int.Parse throws if that value is not a whole number.
                            if ( gridCell.Column.ID != null )
                            {
                                selectedRows.Add(int.Parse(gridCell.Value.ToString()));
                                break;
                            }
						}
					}
				}
			}

            // Null when no rows were selected, otherwise one service request number per selected
            // row.
            return selectedRows;
        }

       //====================================================================
        /// <summary>
        /// find matching control key name for the html control, no matching then
        /// return "". 
        /// </summary>
        //====================================================================	
        private string GetControlName(string sName)
        {
            // The empty string is the no-match result. The caller checks its length.
            string ctrlKey = "";

            IDictionaryEnumerator entry = VContext.ControlValues.GetEnumerator();
            if (entry != null)
            {
                while (entry.MoveNext())
                {
                    // Suffix match: the first key in enumeration order that ends with the name is
                    // returned.
                    if (entry.Key.ToString().EndsWith(sName))
                    {
                        ctrlKey = entry.Key.ToString();
                        break;
                    }
                }
            }
            return ctrlKey;
        }
    }
}
