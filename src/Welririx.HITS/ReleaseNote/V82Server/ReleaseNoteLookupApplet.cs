/*
 * Backs a release note search screen whose results grid lists notes with their QA reviewer and
 * review date. PerformSearch reads two checkboxes, cbAssigned and cbOpenUnassigned, and turns them
 * into extra filter conditions on the reviewer and review-date fields. OnAssignSelect and
 * OnOpenUnassignedSelect clear the other checkbox when one is clicked. OnAssignTo and OnComplete
 * share GetSelectedNotes: it collects the keys of the selected grid rows that fit the action, and
 * the key list goes to a child applet. When no selected row fits, a localized message box is shown
 * instead.
 */
using System;
using System.Collections;
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Search;

namespace Welririx.HITS
{
    public class ReleaseNoteLookupApplet : SearchApplet
    {
        /// <summary>
        /// Message ids looked up in the localized string table. Each id is also the starting value
        /// of the message text, so if there is no string table the id itself is shown.
        /// </summary>
        private const string m_MSG_NOTECOMPLETEID = "NoteComplete";
        private const string m_MSG_NOTEASSIGNEDID = "NoteAssigned";
        /// <summary>
        /// Zero-based cell indexes into a results grid row: 8 is the reviewer cell and 9 is the
        /// review date cell. OnComplete also reads the cell just before 9, so the two must stay
        /// adjacent.
        /// </summary>
        private int reviewedByColumn = 8;
        private int reviewedDateColumn = 9;

        public ReleaseNoteLookupApplet()
            : base()
        {
        }
        				//====================================================================
        /// <summary>
        /// Initial view of the Applet, so show the Subtype Search Criteria.
        /// </summary>
        //====================================================================	
        public override Result InitView()
        {
            // Passing false to the base InitView loads the search criteria control without running
            // a search.
            return base.InitView(false, this.PagePath + "/ReleaseNoteLookup.ascx");
        }

        public override Result PerformSearch()
        {
            Result result = Result.Success;
            // Matches by substring, so a control whose key contains "Grid1" anywhere is used.
            GridState gridState = (GridState)GetControlValueContaining("Grid1");

            // With no grid state there is nowhere to show results, so the method returns success
            // without searching.
            if (gridState == null)
            {
                return result;
            }

            object cbAssigned = GetControlValueContaining("cbAssigned");
            object cbOpenUnassigned = GetControlValueContaining("cbOpenUnassigned");

            // Both checkbox values must be present and at least one checked. Otherwise the plain
            // base search runs with no extra conditions. The casts assume the stored values are
            // booleans.
            if (cbAssigned != null && cbOpenUnassigned != null && ((bool)cbAssigned || (bool)cbOpenUnassigned))
            {
                DBOperativeCollection wheres = new DBOperativeCollection();

                //If cbAssigned selected
                if ((bool)cbAssigned)
                {
                    // Assigned means both the reviewer and the review date are filled in.
                    wheres.Add(new IDOperativeByCommonID("HITS", "ReleaseNote.QAReviewedBy.EmployeeID", Welririx.Core.Data.ComparisonOperator.IS_NOT, "null"));
                    wheres.Add(new IDOperativeByCommonID("HITS", "ReleaseNote.QAReviewedDateTime", Welririx.Core.Data.ComparisonOperator.IS_NOT, "null"));
                }
                //If cbOpenUnassigned selected
                if ((bool)cbOpenUnassigned)
                {
                    // Open unassigned means no reviewer, with the review date filled in, as the
                    // conditions below state.
                    wheres.Add(new IDOperativeByCommonID("HITS", "ReleaseNote.QAReviewedBy.EmployeeID", Welririx.Core.Data.ComparisonOperator.IS, "null"));
                    wheres.Add(new IDOperativeByCommonID("HITS", "ReleaseNote.QAReviewedDateTime", Welririx.Core.Data.ComparisonOperator.IS_NOT, "null"));
                }
                // The conditions are added to the normal search criteria, not used in their place.
                result += PerformSearchAddingWhereOps(wheres);
            }
            else //for both Not selected
            {
                result += base.PerformSearch();
            }
            return result;
        }

        //====================================================================
        /// <summary>
        /// when an "Assign" clicked, uncheck cbOpenUnassigned if it's checked
        /// </summary>
        //====================================================================	
        public Result OnAssignSelect()
        {
            Result result = Result.Success;

            // The enumerator is created before the check below but only advanced inside it.
            IDictionaryEnumerator dictEnum = VContext.ControlValues.GetEnumerator();
            string cbOpenUnassigned = null;
            object cbAssigned = GetControlValueContaining("cbAssigned");
            object cbOpenUnassignedValue = GetControlValueContaining("cbOpenUnassigned");

            // Acts only when both checkboxes exist on the page.
            if (cbAssigned != null && cbOpenUnassignedValue != null)
            {
                // find the cbOpenUnassigned Key
                while (dictEnum.MoveNext())
                {
                    // Only keys containing the "SearchCheck_" prefix are considered. The loop does
                    // not stop at a match, so the last matching key is the one that gets cleared.
                    if (dictEnum.Key.ToString().IndexOf("SearchCheck_") != -1)
                    {
                        if (dictEnum.Key.ToString().IndexOf("cbOpenUnassigned") != -1)
                        {
                            cbOpenUnassigned = dictEnum.Key.ToString();
                        }
                    }
                }

                // If cbOpenUnassigned is found
                if (cbOpenUnassigned != null)
                {
                    // Setting the value to false unchecks the box, so the two filters are not both
                    // active after this click.
                    result += SetControlValue(cbOpenUnassigned, false);
                }
            }

            return result;
        }

        //====================================================================
        /// <summary>
        /// when an "Open Unassigned" clicked, uncheck cbAssigned if it's checked
        /// </summary>
        //====================================================================	
        public Result OnOpenUnassignedSelect()
        {
            Result result = Result.Success;

            // Mirrors OnAssignSelect, except that the key searched for is the one containing
            // "cbAssigned".
            IDictionaryEnumerator dictEnum = VContext.ControlValues.GetEnumerator();
            string cbSelected = null;
            object cbAssigned = GetControlValueContaining("cbAssigned");
            object cbOpenUnassignedValue = GetControlValueContaining("cbOpenUnassigned");

            if (cbAssigned != null && cbOpenUnassignedValue != null)
            {
                // find the cbAssigned Key
                while (dictEnum.MoveNext())
                {
                    if (dictEnum.Key.ToString().IndexOf("SearchCheck_") != -1)
                    {
                        if (dictEnum.Key.ToString().IndexOf("cbAssigned") != -1)
                        {
                            cbSelected = dictEnum.Key.ToString();
                        }
                    }
                }

                // If cbAssigned is found
                if (cbSelected != null)
                {
                    // Unchecks the Assigned box.
                    result += SetControlValue(cbSelected, false);
                }
            }

            return result;
        }

        //====================================================================
        /// <summary>
        /// when an "Assign To..." button is clicked, open ReleaseNoteAssignToApplet
        /// </summary>
        //====================================================================	
        public Result OnAssignTo()
        {
            Result result = Result.Success;
            // Only selected rows with an empty reviewer cell (index 8) qualify for assignment.
            ArrayList selectedRows = GetSelectedNotes("Assign", reviewedByColumn);
            if (selectedRows != null && selectedRows.Count > 0)
            {
                // The list of ReleaseNoteKey integers is passed as the child applet's argument.
                result += base.CallChildApplet("Welririx.HITS.ReleaseNoteAssignToApplet", null, selectedRows);

            }
            else
            {
                // Reached both when nothing is selected (null list) and when rows are selected but
                // none qualify (empty list).
                string notesMsg = m_MSG_NOTEASSIGNEDID;
                if (ServerApplication.Strings != null)
                {
                    // The fresh instance is passed to the string lookup along with the id. The
                    // message box opens only if the lookup left the result successful.
                    result += ServerApplication.Strings.LoadLocalString(ref notesMsg, new ReleaseNoteLookupApplet(), m_MSG_NOTEASSIGNEDID);
                }

                if (result.IsSuccess && notesMsg != null && notesMsg.Length > 0)
                {
                    result += base.OpenMessageBox(notesMsg, CmdShowMessageBox.MessageBoxButton.YES, CmdShowMessageBox.MessageBoxButton.NO);
                }
            }
            return result;
        }

       //====================================================================
        /// <summary>
        /// when an "Complete..." button is clicked, open ReleaseNoteCompletedOnApplet
        /// </summary>
        //====================================================================	
        public Result OnComplete()
        {
            Result result = Result.Success;
            // Uses the review date index (9). GetSelectedNotes also checks index 8 for a reviewer.
            ArrayList selectedRows = GetSelectedNotes("Complete", reviewedDateColumn);

            if (selectedRows != null && selectedRows.Count > 0)
            {
                // The qualifying note keys go to the completion child applet.
                result += base.CallChildApplet("Welririx.HITS.ReleaseNoteCompletedOnApplet", null, selectedRows);

            }
            else
            {
                // Same fallback as OnAssignTo, using the completion message id.
                string notesMsg = m_MSG_NOTECOMPLETEID;
                if (ServerApplication.Strings != null)
                {
                    result += ServerApplication.Strings.LoadLocalString(ref notesMsg, new ReleaseNoteLookupApplet(), m_MSG_NOTECOMPLETEID);
                }

                if (result.IsSuccess && notesMsg != null && notesMsg.Length > 0)
                {
                    result += base.OpenMessageBox(notesMsg, CmdShowMessageBox.MessageBoxButton.YES, CmdShowMessageBox.MessageBoxButton.NO);
                }
            }
            return result;
        }


        //====================================================================
        /// <summary>
        /// when an "Assign To ..." or "Complete ..." clicked,  
        /// return an arraylist of selection ReleaseNoteKeys only if the "reviewedBy" or "ReviewedOn" column are empty.
        /// used to assign to or complete.
        /// </summary>
        //====================================================================	
        private ArrayList GetSelectedNotes(string operation, int column )
        {
            // Stays null unless a grid with at least one selected row is found. Callers treat null
            // and an empty list alike.
            ArrayList selectedRows = null;
            string gridName = "";
            foreach (System.Collections.DictionaryEntry entry in VContext.ControlValues)
            {
                // Takes the first control key ending in "Grid1". The enumeration order of the
                // control value dictionary decides which key wins if several match.
                if (entry.Key.ToString().EndsWith("Grid1"))
                {
                    gridName = entry.Key.ToString();
                    break;
                }
            }
            if (gridName != null)
            {
                // The control value must really be a GridState and have a selected row. The value
                // is fetched again for each use.
                if (GetControlValue(gridName) is GridState &&
                     ((GridState)GetControlValue(gridName)).SelectedRows.Count > 0)
                {
                    GridState gridState = (GridState)GetControlValue(gridName);
                    selectedRows = new ArrayList(gridState.SelectedRows.Count);

                    foreach (GridState.GridRow gridRow in gridState.SelectedRows)
                    {
                        if (operation == "Assign")
                        {
                            // Assign: the row qualifies when the cell at the given index renders
                            // as an empty string.
                            if (gridRow.Cells[column].Value.ToString() == "")
                            {
                                // find the ReleaseNoteKey, and add into row array
                                foreach (GridState.GridCell  gridCell in gridRow.Cells)
                                {
                                    // Scans the row's cells for the one bound to
                                    // ReleaseNote.ReleaseNoteKey. Column position does not matter
                                    // for this lookup.
                                    if (gridCell.Column.ID != null && gridCell.Column.Bind.CompareTo("ReleaseNote.ReleaseNoteKey") == 0)
                                    {
                                        // int.Parse throws if the key cell is not a whole number.
                                        selectedRows.Add(int.Parse(gridCell.Value.ToString()));
                                        break;
                                    }
                                }
                            }
                        }
                        else if (operation == "Complete")
                        {
                            // Complete: with column 9, cell 8 (reviewer) must be non-empty and
                            // cell 9 must equal the text of a default DateTime. A row with
                            // reviewer "Smith" and date "1/1/0001 12:00:00 AM" qualifies, while
                            // one with a real date does not.
                            if (gridRow.Cells[column - 1].Value.ToString() != "" && gridRow.Cells[column].Value.ToString() == "1/1/0001 12:00:00 AM")
                            {
                                // find the ReleaseNoteKey, and add into row array
                                foreach (GridState.GridCell gridCell in gridRow.Cells)
                                {
                                    if (gridCell.Column.ID != null && gridCell.Column.Bind.CompareTo("ReleaseNote.ReleaseNoteKey") == 0)
                                    {
                                        selectedRows.Add(int.Parse(gridCell.Value.ToString()));
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Keys come out in the order the grid lists its selected rows. A row with no
            // ReleaseNoteKey-bound cell adds nothing.
            return selectedRows;
        }
    
    }
}
