/*
 * Drives a goods receipt list screen. On activation it resets the remarks and sets the document
 * date to today. When a receipt is already selected or a post has just finished, it reloads the
 * pending receipts from the service and refocuses the one last worked on. Focusing a row stores
 * that receipt and its head code in AppLogic, and Resume, Post and the lines screen read them from
 * there. New checks the typed date, refusing an empty, unparsable or future date, and builds a
 * fresh GoodsReceiptPO from it and the remarks. Post sends the focused head code to the service,
 * lists the created document numbers, remembers the head code for the next activation and reloads.
 */
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MelneTor.Events
{
    public class GoodsReceiptEvents : EventsBase
    {
        /// <summary>
        /// Static, so the value is shared by all instances of this class. OnActivate resets it each
        /// time, and OnNew_Click copies it into the new receipt.
        /// </summary>
        private static string myRemarks;
        /// <summary>
        /// Util.NULL_Date marks "no valid date". OnTextDocDate_Validating resets to it before
        /// parsing, so a failed check never leaves an older date behind.
        /// </summary>
        private static DateTime myDocDate = Util.NULL_Date;
        /// <summary>
        /// Filled by OnReload_Click and passed to the data repeater, so index i here is row i on
        /// screen; FocusOnCurrentGoodsReceipt depends on that match.
        /// </summary>
        private List<GoodsReceiptPO> myGoodsReceipts;

        /// <summary>
        /// Hides the base Screen property with a typed view. The getter casts, so it throws if the
        /// base screen does not implement IGoodsReceiptScreen.
        /// </summary>
        protected new IGoodsReceiptScreen Screen
        {
            get
            {
                return (IGoodsReceiptScreen)base.Screen;
            }
            set
            {
                base.Screen = value;
            }
        }

        /// <summary>
        /// Set after a successful post and read on the next OnActivate as a fallback for
        /// refocusing. OnActivate clears it at the end, so it applies to one activation only.
        /// </summary>
        public static string LastGoodsReceiptHeadCode { get; set; }

        public override void OnActivate()
        {
            base.OnActivate();

            myRemarks = string.Empty;
            this.Screen.ClearRemarks();
            myDocDate = DateTime.Today;
            this.Screen.SetDocDateText(myDocDate);

            // A fresh entry from the main menu, with no selection and no pending head code, skips
            // the reload. Returning from another screen or following a post reloads and refocuses.
            if (!IsComingFromMainMenu() || !string.IsNullOrEmpty(LastGoodsReceiptHeadCode))
            {
                //If we callback from Goods Receipt Pallets and we came from the Goods Receipt Screen then the currently selected goods receipt should be the same as in the first callback
                string currentHeadCode = (AppLogic.SelectedGoodsReceiptPO != null) && !string.IsNullOrEmpty(AppLogic.SelectedGoodsReceiptPO.HeadCode) ? AppLogic.SelectedGoodsReceiptPO.HeadCode : LastGoodsReceiptHeadCode;
                // The head code to refocus is captured above, before this reload refills the list.
                OnReload_Click();
                // If the list is null or no receipt has that head code, the focus is left as it
                // is.
                this.FocusOnCurrentGoodsReceipt(currentHeadCode);
            }
            LastGoodsReceiptHeadCode = null;
        }

        /// <summary>
        /// Virtual so subclasses can change the test. Here a null selection counts as coming from
        /// the main menu, because OnBack_Click and OnPost_Click both clear it.
        /// </summary>
        protected virtual bool IsComingFromMainMenu()
        {
            return AppLogic.SelectedGoodsReceiptPO == null;
        }

        public void OnReload_Click()
        {
            if (!IsServerConnectionAlive()) return;
            try
            {
                this.Screen.SetCursorToWait();

                using (var lmsSvc = new LMSServices())
                {
                    // Replaces the whole list. If the call throws, HandleException reports it and
                    // the previous list stays in place.
                    myGoodsReceipts = lmsSvc.Services.GetMobileTransactionsConvertedToGoodsReceipts(AppLogic.BLRequestCtx, false);
                    Screen.FillDataRepeater(myGoodsReceipts);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                // Runs in finally, so the wait cursor is cleared even when the load fails.
                TrySetCursorToDefault();
            }
        }

        private void FocusOnCurrentGoodsReceipt(string lastHeadCode)
        {
            if (myGoodsReceipts == null) return;
            for (int i = 0; i < myGoodsReceipts.Count; i++)
            {
                // The first receipt whose head code matches wins. A null lastHeadCode matches a
                // receipt whose HeadCode is also null.
                if (myGoodsReceipts[i].HeadCode == lastHeadCode)
                {
                    this.Screen.FocusDataRepeater(i);
                    return;
                }
            }
        }

        public void OnResume_Click()
        {
            if (!IsServerConnectionAlive()) return;

            GoodsReceiptPO goodsReceiptPO = AppLogic.SelectedGoodsReceiptPO;
            // Resume needs a receipt chosen through OnFocused_Changed; without one the click does
            // nothing and shows no message.
            if (goodsReceiptPO == null) return;
            AppLogic.NewGoodsReceiptLinesScreen();
        }

        public void OnNew_Click()
        {
            if (!IsServerConnectionAlive()) return;

            //First validate remarks and doc date
            //Only docDate has a business logic that must be respected - the delivery date cannot be greater than today
            if (string.IsNullOrEmpty(this.Screen.GetDocDateText()))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Date"));
                return;
            }

            // OnTextDocDate_Validating shows its own error and sets myDocDate. It returns false
            // for future or unparsable dates.
            if (!OnTextDocDate_Validating(this.Screen.GetDocDateText()))
            {
                return;
            }
            // Catches a parse that succeeded but gave Util.NULL_Date, which the validator accepts
            // because that date is not later than today.
            if (myDocDate == Util.NULL_Date)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Date"));
                return;
            }
            OnTextRemarks_Validating(this.Screen.GetRemarksText());

            // A null head code marks this as a new transaction, unlike OnFocused_Changed, which
            // copies the head code of an existing receipt.
            AppLogic.CurrentCreateGoodsReceiptTransactionHeadCode = null;
            AppLogic.SelectedGoodsReceiptPO = new GoodsReceiptPO { DocDate = myDocDate, Remarks = myRemarks };
            AppLogic.NewGoodsReceiptLinesScreen();
        }

        public void OnBack_Click()
        {
            // Clearing both selections makes IsComingFromMainMenu true on the next activation.
            AppLogic.SelectedGoodsReceiptPOLine = null;
            AppLogic.SelectedGoodsReceiptPO = null;
            this.Screen.CloseScreen();
        }

        public void OnTextRemarks_Validating(string remarks)
        {
            myRemarks = remarks;
        }

        public bool OnTextDocDate_Validating(string docDateString)
        {
            // Reset first, so every false return below leaves myDocDate at Util.NULL_Date.
            myDocDate = Util.NULL_Date;

            if (string.IsNullOrEmpty(docDateString)) return false;
            try
            {
                DateTime dt = GetExactDate(docDateString);
                // The comparison is strict, so today itself is accepted.
                if (dt > DateTime.Today)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterEarlierDate"));
                    this.Screen.FocusOnDocDate();
                    return false;
                }
                myDocDate = dt;
                return true;
            }
            catch (Exception)
            {
                // Any exception from GetExactDate is treated as unparsable text, and the raw
                // string is passed into the message.
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("DocDateIsInvalid", docDateString));
                this.Screen.FocusOnDocDate();
                return false;
            }
        }

        /// <summary>
        /// When no row is focused, Resume and Post are hidden, but AppLogic keeps the previously
        /// selected receipt and head code.
        /// </summary>
        public void OnFocused_Changed(GoodsReceiptPO receipt)
        {
            if (receipt != null)
            {
                AppLogic.SelectedGoodsReceiptPO = receipt;
                AppLogic.CurrentCreateGoodsReceiptTransactionHeadCode = receipt.HeadCode;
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
            if (!IsServerConnectionAlive()) return;

            try
            {
                this.Screen.SetCursorToWait();
                using (var lmsSvc = new LMSServices())
                {
                    // Post uses the head code set by OnFocused_Changed, which OnNew_Click and a
                    // successful post reset to null.
                    string headCode = AppLogic.CurrentCreateGoodsReceiptTransactionHeadCode;

                    if (string.IsNullOrEmpty(headCode))
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectAGoodsReceiptToPost"));
                        // The return inside try still runs the finally block, so the cursor is
                        // restored.
                        return;
                    }

                    //Retrieve and return list of documents
                    Dictionary<string, object> customFieldsData = this.Screen.Customization_GetFieldValues();
                    // Only one head code is posted, and the result holds the entries of the
                    // created documents.
                    List<int> result = lmsSvc.Services.PostGoodsReceipts(AppLogic.BLRequestCtx, new List<string> { headCode }, AppLogic.Me.Employee.EmployeeID, customFieldsData, AppLogic.Me.Employee.BranchId);
                    if (result == null)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("CouldNotPostGoodsReceipt"));
                        return;
                    }
                    string msg = AppLogic.TranslateText("SuccessfullyCreatedGoodsReceipts") + ": ";
                    foreach (int docEntry in result)
                    {
                        // Makes one service call per created entry to turn it into a document
                        // number.
                        string docNum = lmsSvc.Services.GetDocNumber(AppLogic.BLRequestCtx, docEntry, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.GoodsReceipt)); //59 -> VVDocumentType=GOODS_RECEIPT
                        msg += docNum + ", ";
                    }
                    // Trims the trailing ", ". Entries numbered 101 and 102 give "…: 101, 102, ",
                    // which becomes "…: 101, 102".
                    if (msg.Length > 1) msg = msg.Substring(0, msg.Length - 2);
                    AppLogic.ShowInformationMessage(msg);
                    // Stored so the next OnActivate reloads and refocuses this receipt even though
                    // the selection is cleared below.
                    LastGoodsReceiptHeadCode = AppLogic.SelectedGoodsReceiptPO.HeadCode;
                    AppLogic.SelectedGoodsReceiptPO = null;
                    AppLogic.SelectedGoodsReceiptPOLine = null;
                    AppLogic.CurrentCreateGoodsReceiptTransactionHeadCode = null;
                    // The list is reloaded after the selection is cleared, so the screen shows the
                    // receipts as they stand after the post.
                    OnReload_Click();
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }
    }
}
