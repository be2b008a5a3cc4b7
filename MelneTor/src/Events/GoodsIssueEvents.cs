/*
 * Drives the goods-issue list screen: on activation it resets date and remarks, reloads from the
 * server the mobile transactions converted to goods issues, and refocuses the issue last worked
 * on. Focus changes store the focused issue and its head code in AppLogic and show or hide Resume
 * and Post. New checks the date and remarks, creates a GoodsIssue in memory and opens the lines
 * screen. Post sends the current head code to the server, lists the created document numbers,
 * keeps the head code in LastGoodsIssueHeadCode and reloads. myDocDate and myRemarks are static,
 * so every instance shares them.
 */
using System;
using System.Collections.Generic;
using MelneTor.Screens;
using BXMobileLMSData;
using Enums = BXMobileLMSData.Enums;
using BXMobileLMSData.Enums;
using BXMobileLMSServices;

namespace MelneTor.Events
{
    public class GoodsIssueEvents : EventsBase
    {
        /// <summary>
        /// NULL_Date means "no valid date"; OnTextDocDate_Validating sets it to NULL_Date first and
        /// keeps the parsed date only when it is valid.
        /// </summary>
        private static DateTime myDocDate = BXMobileLMSData.Util.NULL_Date;
        private static string myRemarks;
        private List<GoodsIssue> myGoodsIssues;

        #region Properties
        protected IGoodsIssueScreen Screen
        {
            get { return ((IGoodsIssueScreen)(base.Screen)); }
            set { base.Screen = value; }
        }

        /// <summary>
        /// OnPost_Click sets this before its reload, and OnActivate reads it to refocus that issue
        /// and then clears it.
        /// </summary>
        public static string LastGoodsIssueHeadCode { get; set; }

        #endregion

        #region EventHandlers
        #region OnActivate

        public override void OnActivate()
        {
            base.OnActivate();
            myRemarks = string.Empty;
            Screen.ClearRemarks();
            myDocDate = DateTime.Today;
            Screen.SetDocDateText(myDocDate);
            // The list reloads only when a goods issue is still selected, as when a lines screen
            // returns, or when a head code is remembered. Otherwise the first open from the main
            // menu makes no server call.
            if (!IsComingFromMainMenu() || !string.IsNullOrEmpty(LastGoodsIssueHeadCode))
            {
                // The selected issue's head code is preferred, and LastGoodsIssueHeadCode is the
                // fallback.
                var lastHeadCode = (AppLogic.SelectedGoodsIssue != null && !string.IsNullOrEmpty(AppLogic.SelectedGoodsIssue.HeadCode))
                                   ? AppLogic.SelectedGoodsIssue.HeadCode
                                   : LastGoodsIssueHeadCode;

                OnReload_Click();
                FocusOnCurrentGoodsIssue(lastHeadCode);
            }
            // Cleared so a later activation does not refocus the same issue again.
            LastGoodsIssueHeadCode = null;
        }

        protected virtual bool IsComingFromMainMenu()
        {
            // A null selection is taken as opening from the main menu; OnBack_Click clears the
            // selection so the next activation counts as such. Subclasses may override this.
            return (AppLogic.SelectedGoodsIssue == null);
        }

        #endregion

        #region Button clicks

        public void OnReload_Click()
        {
            // Returns without loading when IsServerConnectionAlive returns false.
            if (!IsServerConnectionAlive())
                return;

            try
            {
                Screen.SetCursorToWait();
                using (LMSServices services = new LMSServices())
                {
                    // myGoodsIssues is replaced on each reload, and FocusOnCurrentGoodsIssue
                    // searches it by index to match the grid rows.
                    myGoodsIssues = services.Services.GetMobileTransactionsConvertedToGoodsIssues(AppLogic.BLRequestCtx);
                    Screen.FillDataRepeater(myGoodsIssues);
                }
            }
            catch (Exception exception)
            {
               AppLogic.HandleException(exception);
            }
            finally
            {
                // Runs in finally so the wait cursor is reset after both success and a handled
                // exception.
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Linear search that focuses the first row whose HeadCode matches. If nothing matches, or
        /// the list was never loaded, focus stays unchanged.
        /// </summary>
        private void FocusOnCurrentGoodsIssue(String lastHeadCode)
        {
            if (myGoodsIssues == null)
                return;

            for (int i = 0; i < myGoodsIssues.Count; i++)
            {
                if (myGoodsIssues[i].HeadCode == lastHeadCode)
                {
                    Screen.FocusDataRepeater(i);
                    return;
                }
            }
        }

        public void OnResume_Click()
        {
            if (!IsServerConnectionAlive())
                return;
            // Resume needs a selection, which OnFocused_Changed sets.
            if (AppLogic.SelectedGoodsIssue == null)
                return;

            AppLogic.NewGoodsIssueLinesScreen();
        }

        public void OnNew_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            // Empty text is reported directly. OnTextDocDate_Validating then reports parse and
            // future-date errors itself, and the NULL_Date check covers any remaining case where
            // no date was stored.
            if (string.IsNullOrEmpty(Screen.GetDocDateText()))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Date"));
                return;
            }
            if (!OnTextDocDate_Validating(Screen.GetDocDateText()))
            {
                return;
            }
            if (myDocDate == Util.NULL_Date)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Date"));
                return;
            }
            OnTextRemarks_Validating(Screen.GetRemarksText());
            // Cleared so the new issue is not tied to the transaction head code of the issue
            // focused earlier.
            AppLogic.CurrentCreateGoodsIssueTransactionHeadCode = null;
            AppLogic.SelectedGoodsIssue = new GoodsIssue { DocDate = myDocDate, Remarks = myRemarks };
            AppLogic.NewGoodsIssueLinesScreen();
        }

        public void OnBack_Click()
        {
            // Clearing both selections makes the next OnActivate treat the screen as opened from
            // the main menu.
            AppLogic.SelectedGoodsIssueLine = null;
            AppLogic.SelectedGoodsIssue = null;
            Screen.CloseScreen();
        }

        #endregion

        #region Validation

        public void OnTextRemarks_Validating(string remarks)
        {
            myRemarks = remarks;
        }

        public bool OnTextDocDate_Validating(string docDateString)
        {
            // Reset first so every failing path leaves NULL_Date behind for OnNew_Click to find.
            myDocDate = Util.NULL_Date;
            if (string.IsNullOrEmpty(docDateString))
            {
                return false;
            }
            try
            {
                DateTime docDate = GetExactDate(docDateString);
                // Today is accepted and any later date is rejected with EnterEarlierDate. The date
                // field gets focus again.
                if (docDate > DateTime.Today)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterEarlierDate"));
                    Screen.FocusOnDocDate();
                    return false;
                }
                else
                {
                    myDocDate = docDate;
                    return true;
                }
            }
            catch (Exception)
            {
                // Text that GetExactDate cannot turn into a date ends here, and the message
                // includes the text as entered.
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("DocDateIsInvalid", docDateString));
                Screen.FocusOnDocDate();
                return false;
            }
        }
        #endregion
        #endregion

        #region Custom code

        /// <summary>
        /// A null issue only hides the buttons; the previous SelectedGoodsIssue and head code stay
        /// as they were.
        /// </summary>
        public void OnFocused_Changed(GoodsIssue issue)
        {
            if (issue != null)
            {
                AppLogic.SelectedGoodsIssue = issue;
                AppLogic.CurrentCreateGoodsIssueTransactionHeadCode = issue.HeadCode;
                Screen.ShowResumeButton();
                Screen.ShowPostButton();
            }
            else
            {
                Screen.HideResumeButton();
                Screen.HidePostButton();
            }
        }

        public void OnPost_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            try
            {
                Screen.SetCursorToWait();
                using (LMSServices services = new LMSServices())
                {
                    // The head code comes from the last focused issue, or from the last Done on
                    // the batch screen. If it is empty, nothing is posted, and finally still
                    // resets the cursor.
                    string headCode = AppLogic.CurrentCreateGoodsIssueTransactionHeadCode;
                    if (string.IsNullOrEmpty(headCode))
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectAGoodsIssueToPost"));
                        return;
                    }

                    Dictionary<string, object> customFields = Screen.Customization_GetFieldValues();

                    // Posts exactly one head code, wrapped in a list, together with the employee
                    // ID, custom field values and branch. The server returns the created document
                    // entries.
                    List<int> docEntries = services.Services.PostGoodsIssues(AppLogic.BLRequestCtx,
                                                                   new List<string> { headCode },
                                                                   AppLogic.Me.Employee.EmployeeID,
                                                                   customFields,
                                                                   AppLogic.Me.Employee.BranchId);

                    if (docEntries == null)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("CouldNotPostGoodsIssue"));
                        return;
                    }

                    string infotext = AppLogic.TranslateText("SuccessfullyCreatedGoodsIssues") + ": ";
                    // Each entry is turned into its document number, and the trailing ", " is cut
                    // off; entries 7 and 9 with numbers 101 and 102 give "prefix: 101, 102".
                    foreach (int docEntry in docEntries)
                    {
                        var docNum = services.Services.GetDocNumber(AppLogic.BLRequestCtx,
                                                                                docEntry,
                                                                                Enums.VVDocumentType.ToInt(Enums.VVDocumentType.VVDocumentTypeEnum.GoodsIssue));
                        infotext += docNum + ", ";
                    }

                    if (infotext.Length > 1)
                        infotext = infotext.Substring(0, infotext.Length - 2);

                    AppLogic.ShowInformationMessage(infotext);

                    // The head code is kept before the selection is cleared, so the reload below
                    // and the next OnActivate can refocus it.
                    LastGoodsIssueHeadCode = AppLogic.SelectedGoodsIssue.HeadCode;

                    AppLogic.SelectedGoodsIssue = null;
                    AppLogic.SelectedGoodsIssueLine = null;
                    AppLogic.CurrentCreateGoodsIssueTransactionHeadCode = null;

                    // The reload opens its own services object inside this using block and handles
                    // its own exceptions.
                    OnReload_Click();
                }
            }
            catch (Exception exception)
            {
                AppLogic.HandleException(exception);
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }
        #endregion
    }
}
