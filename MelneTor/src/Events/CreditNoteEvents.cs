/*
 * Handles a screen that lists open AR invoices, which the user filters by document number,
 * customer, due date and item, and from which the user opens an invoice's return lines or posts
 * its prepared returns as credit notes. The document number and due date filters live in this
 * object, while the customer, the item and the chosen invoice live in shared AppLogic state, so
 * they outlast the screen until OnCancel_Pressed clears them. Each Validating handler clears its
 * filter first, sets it again only on success, and returns whether the filter changed.
 * OnReload_Pressed sends all the filters and the current page to GetOpenARInvoices and fills the
 * repeater. OnActivate shows the stored filters again and, when an invoice is still selected,
 * reloads and refocuses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BXMobileLMSData;
using BXMobileLMSData.Enums;
using MelneTor.Screens;

namespace MelneTor.Events
{
    public class CreditNoteEvents : EventsBase
    {
        //ICreditNoteScreen Screen
        protected ICreditNoteScreen Screen
        {
            get
            {
                // The base class holds the screen untyped, and this cast throws
                // InvalidCastException if the screen assigned does not implement
                // ICreditNoteScreen.
                return (ICreditNoteScreen)base.Screen;
            }
            set { base.Screen = value; }
        }

        //int myDocNumber
        private int myDocNumber = int.MinValue;

        //DateTime myDueDate
        private DateTime myDueDate = Util.NULL_Date;

        //List<ARInvoice> myInvoices
        private List<ARInvoice> myInvoices;

        //bool IsComingFromMainMenu()
        protected virtual bool IsComingFromMainMenu()
        {
            // SelectedInvoice is set by OnFocused_Changed and cleared by OnReload_Pressed and
            // OnCancel_Pressed, so a null value is read as a fresh entry rather than a return to
            // this screen.
            return AppLogic.SelectedInvoice == null;
        }

        //void OnActivate()
        public override void OnActivate()
        {
            base.OnActivate();

            // This runs before any reload, so the button reflects the invoice that was selected
            // when the screen was left.
            SetPostButtonVisibility();

            if (AppLogic.Me.SelectedBusinessPartner == null)
            {
                Screen.ClearCustomer();
            }
            else
            {
                Screen.SetCustomerText(SelectedBusinessPartnerText);
            }

            if (AppLogic.ItemDocFilter == null)
            {
                Screen.ClearItem();
            }
            else
            {
                Screen.SetItemText(ItemDocFilterText);
                // The stored item is validated again, which clears ItemDocFilter and sets it again
                // from a fresh lookup.
                OnTextItem_Validating(AppLogic.ItemDocFilter.ItemCode);
            }

            // The base class gets the screen's item-field operations and OnValidating as
            // callbacks.
            ItemFieldOnActivate(
                () => Screen.ClearItem(),
                () => Screen.FocusOnItem(),
                (s) => Screen.SetItemText(s),
                OnValidating
            );

            if (!IsComingFromMainMenu())
            {
                // DocEntry is read now because OnReload_Pressed sets SelectedInvoice to null.
                int lastDocEntry = AppLogic.SelectedInvoice.DocEntry;
                OnReload_Pressed(false);
                FocusOnCurrentInvoice(lastDocEntry);
            }
            else
            {
                // On a fresh entry only the local filters are reset to their unset values, and the
                // customer and item filters kept in AppLogic stay in force.
                this.myDocNumber = int.MinValue;
                this.myDueDate = Util.NULL_Date;
            }
        }

        //void OnValidating(string code)
        void OnValidating(string code)
        {
            OnTextItem_Validating(code);
        }

        //void FocusOnCurrentInvoice(int lastDocEntry)
        private void FocusOnCurrentInvoice(int lastDocEntry)
        {
            // The list is null before the first load or when the server returned no result.
            if (this.myInvoices == null)
            {
                return;
            }

            // Only the rows of the current page are searched, so an invoice on another page leaves
            // the focus unchanged.
            for (int inx = 0; inx < this.myInvoices.Count; inx++)
            {
                if (myInvoices[inx].DocEntry == lastDocEntry)
                {
                    Screen.FocusDataRepeater(inx);
                    return;
                }
            }
        }

        //void OnReload_Pressed(bool buttonPressed)
        public virtual void OnReload_Pressed(bool buttonPressed)
        {
            // With no connection, nothing is cleared or reloaded.
            if (!IsServerConnectionAlive())
            {
                return;
            }

            // The rows are about to be replaced, so the old selection is dropped, and focusing a
            // row sets it again.
            AppLogic.SelectedInvoice = null;

            try
            {
                Screen.SetCursorToWait();

                // An empty string means no filter, just as int.MinValue and Util.NULL_Date do for
                // the document number and due date.
                string customerCardCode =
                    AppLogic.Me.SelectedBusinessPartner == null ?
                        string.Empty :
                        AppLogic.Me.SelectedBusinessPartner.CardCode;
                string itemCode =
                    AppLogic.ItemDocFilter == null ?
                        string.Empty :
                        AppLogic.ItemDocFilter.ItemCode;

                using (LMSServices services = new LMSServices())
                {
                    PagingResult result =
                        services.Services.GetOpenARInvoices(
                            AppLogic.BLRequestCtx, myDocNumber,
                            customerCardCode, myDueDate, itemCode,
                            AppLogic.Me.Employee.BranchId,
                            (Screen as IPageableScreen).CurrentPageNum);

                    // The page count is the total divided by MaxNumberOfDocumentsToDisplay,
                    // rounded up, so 45 results at 20 per page give 3 pages and 0 results give 0
                    // pages.
                    int totalResultCount = result == null ? 0 : result.TotalResultCount;

                    myInvoices = result == null ? null : result.ARInvoices;
                    Screen.FillDataRepeater(myInvoices);

                    if (buttonPressed)
                    {
                        // The empty-result message appears only on an explicit button press, so
                        // reloads started from OnActivate stay silent.
                        if (myInvoices == null || (myInvoices != null && myInvoices.Count == 0))
                        {
                            AppLogic.ShowInformationMessage(
                                    AppLogic.TranslateText("SearchReturnedNoResult"));
                        }
                    }

                    (Screen as IPageableScreen).SetDataRepeaterTotalPages(
                        (int)Math.Ceiling((double)totalResultCount / AppLogic.Configuration.MaxNumberOfDocumentsToDisplay),
                        totalResultCount
                    );
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            finally
            {
                // This runs on success, early return and exception alike, so the wait cursor is
                // never left on.
                TrySetCursorToDefault();
            }
        }

        //void OnReturn_Pressed()
        public void OnReturn_Pressed()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            // NewCreditNoteLinesScreen opens the lines screen for the invoice held in
            // SelectedInvoice, so it needs a selection.
            if (AppLogic.SelectedInvoice == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAnARInvoice"));
                return;
            }

            AppLogic.NewCreditNoteLinesScreen();
        }

        //void OnPost_Pressed()
        public virtual void OnPost_Pressed()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (AppLogic.SelectedInvoice == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAnARInvoice"));
                return;
            }

            try
            {
                Screen.SetCursorToWait();

                using (LMSServices lmsServices = new LMSServices())
                {
                    // This check sits inside the try block so that the finally block still
                    // restores the cursor after this early return.
                    if (AppLogic.SelectedInvoice.PreparedForReturnLineCount == 0)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("NothingToPost"));
                        return;
                    }

                    // The head code identifies the transactions prepared for this invoice, and an
                    // empty value means none were created.
                    string transNoHeadCode = lmsServices.Services.GetHeadCodeForCreditNote(AppLogic.BLRequestCtx, AppLogic.SelectedInvoice.DocEntry);
                    if (string.IsNullOrEmpty(transNoHeadCode))
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("NoTransactionsCreatedForARInvoice"));
                        return;
                    }

                    // Exactly one head code is posted, and the result holds the entries of the
                    // created documents, with null meaning no prepared or pending rows were found.
                    List<int> docEntries = lmsServices.Services.PostCreditNote(AppLogic.BLRequestCtx, new List<string>() { transNoHeadCode }, AppLogic.Me.Employee.EmployeeID, AppLogic.Me.Employee.BranchId);
                    if (docEntries == null)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("CouldNotFindPreparedOrPendingTransactionRowsForARInvoice"));
                        return;
                    }
                    // The message builds up as "label: 101, 102, " and the trailing separator is
                    // cut afterwards, giving "label: 101, 102".
                    string successMessage = AppLogic.TranslateText("SuccessfullyPostedCreditNotes") + ": ";
                    foreach (int docEntry in docEntries)
                    {
                        string docNumber = lmsServices.Services.GetDocNumber(AppLogic.BLRequestCtx, docEntry, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ARInvoice));
                        successMessage = successMessage + docNumber + ", ";
                    }
                    
                    if (successMessage.Length > 1)
                    {
                        // This removes the last two characters, the ", " added after the final
                        // number.
                        successMessage = successMessage.Substring(0, successMessage.Length - 2);
                    }
                    AppLogic.ShowInformationMessage(successMessage);

                    // SelectedInvoice is still set, so OnActivate takes its reload path, shows the
                    // posted state and refocuses the same invoice.
                    OnActivate();
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }

        //void OnCancel_Pressed()
        public void OnCancel_Pressed()
        {
            // Clearing the shared selection and filters makes the next opening of the screen start
            // in the fresh-entry state.
            AppLogic.SelectedInvoice = null;
            AppLogic.SelectedInvoiceLine = null;
            AppLogic.Me.SelectedBusinessPartner = null;
            AppLogic.ItemDocFilter = null;

            Screen.CloseScreen();
        }

        //bool OnTextInvoiceDocNumber_Validating(string docNumberText)
        public bool OnTextInvoiceDocNumber_Validating(string docNumberText)
        {
            if (!IsServerConnectionAlive())
            {
                return false;
            }

            // The return value tells the caller whether the document number filter changed, with
            // int.MinValue meaning unset.
            int oldDocNumber = this.myDocNumber;
            // The filter is cleared before parsing so that any failure below leaves it unset.
            myDocNumber = int.MinValue;

            if (string.IsNullOrEmpty(docNumberText))
            {
                Screen.ClearDocNumber();
                // Empty text counts as a change only if a number was set before.
                return oldDocNumber != int.MinValue;
            }

            try
            {
                // Non-numeric text raises FormatException, caught below, while a value beyond the
                // range of int raises OverflowException, which goes to the general handler.
                int newDocNumber = int.Parse(docNumberText);

                using (LMSServices lmsServices = new LMSServices())
                {
                    // The number becomes a filter only if an invoice with that number exists in
                    // the employee's branch.
                    ARInvoice arInvoice =
                        lmsServices.Services.GetARInvoice(
                            AppLogic.BLRequestCtx, newDocNumber,
                            AppLogic.Me.Employee.BranchId
                        );

                    if (arInvoice == null)
                    {
                        AppLogic.ShowErrorMessage(
                            AppLogic.TranslateText("ARInvoiceNotFound", docNumberText));
                        Screen.FocusOnDocNumber();

                        return oldDocNumber != int.MinValue;
                    }

                    myDocNumber = newDocNumber;
                }
            }
            catch (FormatException)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNumericValueGreaterThanZero"));
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }

            // With an old value of 100, entering 100 again returns false, while bad text leaves
            // int.MinValue and so returns true.
            return oldDocNumber != this.myDocNumber;
        }

        //void OnTextCustomer_CFLClick()
        public void OnTextCustomer_CFLClick()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            AppLogic.NewBusinessPartnerSelectionScreen(false);
        }

        //bool OnTextCustomer_Validating(string customerCode)
        public bool OnTextCustomer_Validating(string customerCode)
        {
            if (!IsServerConnectionAlive())
            {
                return false;
            }

            // The same pattern as the document number: clear the selection, look up the code, and
            // report whether it changed.
            BusinessPartner oldCustomer = AppLogic.Me.SelectedBusinessPartner;
            AppLogic.Me.SelectedBusinessPartner = null;

            if (string.IsNullOrEmpty(customerCode))
            {
                return !(oldCustomer == null);
            }

            try
            {
                using (LMSServices lmsServices = new LMSServices())
                {
                    BusinessPartner newCustomer =
                        lmsServices.Services.GetCustomer(AppLogic.BLRequestCtx, customerCode);

                    if (newCustomer == null)
                    {
                        AppLogic.ShowErrorMessage(
                            AppLogic.TranslateText("CustomerIDNotFound", customerCode));
                        Screen.FocusOnCustomer();

                        // For a code that is not found, the selection stays null, so the answer
                        // depends only on whether there was a customer before.
                        return !(oldCustomer == null);
                    }
                    if (newCustomer.Inactive)
                    {
                        AppLogic.ShowErrorMessage(
                            AppLogic.TranslateText("CustomerIsInactive", customerCode));
                        Screen.FocusOnCustomer();

                        // For an inactive customer the selection stays null, and the result is
                        // true only if a customer with a different code was selected before.
                        return oldCustomer != null &&
                               oldCustomer.CardCode != newCustomer.CardCode;
                    }

                    // The text shows the code and the name joined by " * ", the same format the
                    // item field uses.
                    Screen.SetCustomerText(newCustomer.CardCode + " * " + newCustomer.CardName);
                    AppLogic.Me.SelectedBusinessPartner = newCustomer;
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }

            // This is reached with a null selection when the lookup threw; the cleared filter then
            // counts as a change, as for a code that is not found.
            if (oldCustomer != null)
            {
                // With C1 selected before, choosing C2 returns true and choosing C1 again returns
                // false.
                return AppLogic.Me.SelectedBusinessPartner == null || oldCustomer.CardCode != AppLogic.Me.SelectedBusinessPartner.CardCode;
            }

            return true;
        }

        //bool OnTextDueDate_Validating(string dueDateString)
        public bool OnTextDueDate_Validating(string dueDateString)
        {
            // No server call is made here, so unlike the other handlers this one needs no
            // connection check.
            DateTime oldDueDate = myDueDate;
            this.myDueDate = Util.NULL_Date;

            if (string.IsNullOrEmpty(dueDateString))
            {
                return oldDueDate != Util.NULL_Date;
            }

            try
            {
                // Any exception from GetExactDate is reported as an invalid date, and the filter
                // is left at NULL_Date.
                myDueDate = GetExactDate(dueDateString);
            }
            catch (Exception)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("DueDateIsInvalid", dueDateString));
                Screen.FocusOnDueDate();
            }

            // With no prior date this returns true even when parsing failed, while with a prior
            // date it is true only if the stored value differs.
            return oldDueDate == Util.NULL_Date || oldDueDate != this.myDueDate;
        }

        //void OnTextItem_CFLClick()
        public void OnTextItem_CFLClick()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            AppLogic.NewItemSelectionScreen(true);
        }

        //bool OnTextItem_Validating(string code)
        public bool OnTextItem_Validating(string code)
        {
            if (!IsServerConnectionAlive())
            {
                return false;
            }

            // This follows the same clear, look up and compare pattern as the customer handler,
            // using the shared ItemDocFilter.
            Item oldItemDocFilter = AppLogic.ItemDocFilter;
            AppLogic.ItemDocFilter = null;

            if (string.IsNullOrEmpty(code))
            {
                return !(oldItemDocFilter == null);
            }

            try
            {
                // The decoded barcode is stored in shared state before GetItem runs.
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);
                // A batch barcode that carries no item code cannot name an item, so it is
                // rejected.
                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode
                    && !AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                    return !(oldItemDocFilter == null);
                }

                Item item;
                if (GetItem(out item, () => Screen.FocusOnItem(), false, false, false))
                {
                    AppLogic.ItemDocFilter = item;
                    Screen.SetItemText(item.ItemCode + " * " + item.ItemName);
                }
                else
                {
                    // When the lookup fails the filter stays cleared, and the result depends only
                    // on whether an item was set before.
                    return !(oldItemDocFilter == null);
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }

            if (oldItemDocFilter != null)
            {
                // With a prior item, the result is true only when a new item is set with a
                // different code, so an exception during lookup returns false.
                return AppLogic.ItemDocFilter != null && oldItemDocFilter.ItemCode != AppLogic.ItemDocFilter.ItemCode;
            }

            return true;
        }

        //void OnFocused_Changed(ARInvoice invoice)
        public virtual void OnFocused_Changed(ARInvoice invoice)
        {
            // OnReturn_Pressed and OnPost_Pressed act on this shared selection.
            AppLogic.SelectedInvoice = invoice;
            SetPostButtonVisibility();
        }

        //void SetPostButtonVisibility()
        private void SetPostButtonVisibility()
        {
            // This is the same condition OnPost_Pressed checks, so the button is shown only when
            // posting has something to post.
            if (AppLogic.SelectedInvoice != null
                && AppLogic.SelectedInvoice.PreparedForReturnLineCount > 0)
            {
                Screen.ShowPostButton();
            }
            else
            {
                Screen.HidePostButton();
            }
        }
    }
}
