using System;
using System.Collections.Generic;
using BXMobileLMSData;
using MelneTor.Screens;

namespace MelneTor.Events
{
    /// <summary>
    ///  Holds the inventory counting documents data and handles  inventory counting documents values changed event
    ///  and manage inventory counting activities.
    /// </summary>
    public class InventoryCountingEvents : EventsBase
    {
        /// <summary>
        /// Int32.MinValue means no document number filter; the validator resets to it on empty or
        /// invalid input.
        /// </summary>
        private int myDocNumber = Int32.MinValue;
        /// <summary>
        /// Util.NULL_Date means no count date filter; only dates after year 1900 are sent as a
        /// filter.
        /// </summary>
        private DateTime myCountDate = Util.NULL_Date;
        private List<InventoryCounting> myInventoryCountingDocuments;
        private string myInventoryCounter;

        ///<summary>
        /// The handler of the current screen.
        /// </summary>
        protected new IInventoryCountingScreen Screen
        {
            get { return (IInventoryCountingScreen)base.Screen; }
            set { base.Screen = value; }
        }

        protected virtual bool IsComingFromMainMenu
        {
            // A selected document is set by focusing a row and cleared by Back, so null means the
            // screen was not entered from a count screen.
            get { return (AppLogic.SelectedInventoryCountingDocument == null); }
        }

        ///<summary>
        /// It will be called when the screen received focus
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();
            if (IsComingFromMainMenu == false)
            {
                // The entry is read before reloading, because the reload fills the repeater and
                // can change the focused document.
                int lastDocEntry = AppLogic.SelectedInventoryCountingDocument.DocEntry;
                // Passing false keeps the "no result" message from showing on an automatic reload.
                OnReload_Pressed(false); //btn should be reset after returning from an other screen
                FocusOnCurrentInventoryCountingDocument(lastDocEntry);
            }
        }

        /// <summary>
        /// Restores focus to the row with the given DocEntry; does nothing if the list is null or
        /// the entry is not on the current page.
        /// </summary>
        private void FocusOnCurrentInventoryCountingDocument(int lastDocEntry)
        {
            // The list is null when the server returned no paging result or the reload failed
            // before assignment.
            if (myInventoryCountingDocuments == null)
            {
                return;
            }

            for (int i = 0; i < myInventoryCountingDocuments.Count; i++)
            {
                if (myInventoryCountingDocuments[i].DocEntry == lastDocEntry)
                {
                    Screen.FocusDataRepeater(i);
                    return;
                }
            }
        }
        /// <summary>
        /// Loads all open countings by document number/date/inventory counter and current user and branch.
        /// </summary>
        /// <param name="buttonPressed">If called via button click.</param>
        public void OnReload_Pressed(bool buttonPressed)
        {
            if (IsServerConnectionAlive() == false)
            {
                return;
            }
            try
            {
                ((ILMSScreen)Screen).SetCursorToWait();
                using (LMSServices services = new LMSServices())
                {
                    // Dates up to year 1900 are treated as no filter and replaced by
                    // Util.NULL_Date.
                    DateTime searchCountDate = myCountDate.Year > 1900 ? myCountDate : Util.NULL_Date;

                    PagingResult pagingResult = services.Services.GetOpenInventoryCountingDocuments(
                        AppLogic.BLRequestCtx,
                        myDocNumber, searchCountDate,
                        myInventoryCounter, AppLogic.Me.Employee.UserID, AppLogic.Me.Employee.BranchId,
                        ((IPageableScreen)Screen).CurrentPageNum);

                    // A null result counts as zero documents so the page count below becomes zero.
                    int totalCount = pagingResult == null ? 0 : pagingResult.TotalResultCount;
                    myInventoryCountingDocuments = pagingResult == null ? null : pagingResult.InventoryCountingDocuments;

                    // The repeater is filled even with a null list so stale rows from a previous
                    // search are replaced.
                    Screen.FillDataRepeater(myInventoryCountingDocuments);
                    // The empty-result message is only shown for an explicit button press.
                    if (buttonPressed &&
                        (myInventoryCountingDocuments == null || myInventoryCountingDocuments.Count == 0))
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("SearchReturnedNoResult"));
                    }
                    ((IPageableScreen)Screen).SetDataRepeaterTotalPages((int)Math.Ceiling((double)totalCount / (double)AppLogic.Configuration.MaxNumberOfDocumentsToDisplay), totalCount);
                }
            }
            catch (Exception handledException)
            {
                AppLogic.HandleException(handledException);
            }
            finally
            {
                // Runs on success, failure and early exit from the try so the wait cursor never
                // stays on.
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Opens the inventory counting location screen
        /// </summary>
        public virtual void OnCount_Pressed()
        {
            if (IsServerConnectionAlive() == false)
            {
                return;
            }
            if (AppLogic.SelectedInventoryCountingDocument == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }
            AppLogic.NewInventoryCountingLocationScreen();
        }

        /// <summary>
        ///  Clears selected inventory counting and closes current screen 
        /// </summary>
        public virtual void OnBack_Pressed()
        {
            AppLogic.SelectedInventoryCountingDocument = null;
            ((ILMSScreen)Screen).CloseScreen();
        }

        /// <summary>
        ///  Updates document number when document number TextBox 
        ///  is validated
        /// </summary>
        /// <param name="docNumberText">the new document number that is entered 
        /// in DocumentNumberTextBox</param>
        public bool OnTextDocumentNumber_Validating(string docNumberText)
        {
            // The filter is reset first so an unparsable or non-positive entry leaves no document
            // number filter.
            int backupDocNumber = myDocNumber;
            myDocNumber = Int32.MinValue;
            if (String.IsNullOrEmpty(docNumberText))
            {
                Screen.ClearDocNumber();
                // Reports a change only if a filter was set before clearing.
                return (backupDocNumber != Int32.MinValue);
            }
            try
            {
                int dn = Int32.Parse(docNumberText);
                // Zero and negative numbers go through the same error path as unparsable text.
                if (dn < 1)
                    throw new Exception();
                myDocNumber = dn;
            }
            catch (Exception)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNumericValueGreaterThanZero"));
                Screen.FocusOnDocNumber();
            }

            // True tells the caller the filter changed; an invalid entry after a valid one also
            // counts as a change.
            return (backupDocNumber != myDocNumber);
        }
        /// <summary>
        ///  Updates count date when count date TextBox 
        ///  is validated
        /// </summary>
        /// <param name="countDateText">the new count date that is entered 
        /// in count date TextBox</param>	
        public bool OnTextCountDate_Validating(string countDateText)
        {
            DateTime backupCountDate = myCountDate;
            if (String.IsNullOrEmpty(countDateText))
            {
                myCountDate = Util.NULL_Date;
                Screen.ClearCountDate();
                return (backupCountDate != Util.NULL_Date);
            }
            try
            {
                // Any parse failure falls to the catch, which clears the date filter.
                myCountDate = GetExactDate(countDateText);
            }
            catch
            {
                myCountDate = Util.NULL_Date;
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("CountDateIsInvalid", countDateText));
                Screen.ClearCountDate();
                Screen.FocusOnCountDate();
            }
            // Always reports a change when no date was set before, even if the new input was
            // invalid and the date stays empty.
            return (backupCountDate.Equals(Util.NULL_Date) || backupCountDate != myCountDate);
        }
        /// <summary>
        ///  Updates inventory counter when inventory counter TextBox 
        ///  is validated
        /// </summary>
        /// <param name="inventoryCounterText">the new inventory counter that is entered 
        /// in inventory counter TextBox</param>	
        public bool OnTextInventoryCounter_Validating(string inventoryCounterText)
        {
            string backupInventoryCounter = myInventoryCounter;
            if (String.IsNullOrEmpty(inventoryCounterText))
            {
                myInventoryCounter = null;
                Screen.ClearInventoryCounter();
                // Empty input becomes null, so the filter is only reported changed if a counter
                // was set.
                return (backupInventoryCounter != null);
            }
            myInventoryCounter = inventoryCounterText;
            return (backupInventoryCounter != myInventoryCounter);
        }
        /// <summary>
        ///  Handles that focus has been changed between the data repeater items
        /// </summary>
        /// <param name="invCounting">Newly focused InventoryCounting doc</param>
        public void OnFocused_Changed(InventoryCounting invCounting)
        {
            // Null focus events are ignored so a selection survives repeater refreshes.
            if (invCounting != null)
            {
                AppLogic.SelectedInventoryCountingDocument = invCounting;
            }
        }
    }
}
