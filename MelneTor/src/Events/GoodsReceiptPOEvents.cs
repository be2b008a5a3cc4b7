/*
 * Drives a screen that lists open purchase documents to receive goods against, or open goods
 * return requests when built with isGoodsReturn true. The supplier, document number, item and due
 * date fields each validate their input, store the result either in shared AppLogic state or in
 * fields here, and return whether the filter changed. OnReload_Pressed then queries the server
 * with those filters for the screen's current page and fills the list. Focusing a row stores it in
 * AppLogic.SelectedPurchaseDocument, which decides which buttons show and where Receive and Post
 * lead, and OnCancel_Pressed clears that shared state before closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    public class GoodsReceiptPOEvents: EventsBase    
    {
        /// <summary>
        /// Sent as the page number when every matching document is wanted at once, as when
        /// gathering documents for posting.
        /// </summary>
        protected const int NO_PAGINATION_IN_RESULT = -1;

        #region Properties

        /// <summary>
        /// Narrows the base screen to the goods receipt interface; the setter writes to the base
        /// property, so both views refer to one object.
        /// </summary>
        new protected IGoodsReceiptPOScreen Screen
        {
            get { return (IGoodsReceiptPOScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// True when no document is selected in shared state; OnActivate takes this as a fresh
        /// entry rather than a return from a lines screen.
        /// </summary>
        protected virtual bool IsComingFromMainMenu
        {
            get { return AppLogic.SelectedPurchaseDocument == null; }
        }

        #endregion

        #region Fields

        /// <summary>
        /// int.MinValue means no document number filter; validation resets to it before parsing, so
        /// a rejected entry leaves no filter.
        /// </summary>
        private int myDocNumber = int.MinValue;
        /// <summary>
        /// Due date filter; Util.NULL_Date means none.
        /// </summary>
        private DateTime myDueDate;
        /// <summary>
        /// Documents of the last loaded page, searched to find the row index to refocus.
        /// </summary>
        private List<PurchaseDocumentBase> myPurchaseDocs;
        /// <summary>
        /// Fixed for the object's lifetime; it selects the server queries, message keys, posting
        /// path and button rules.
        /// </summary>
        private bool myIsGoodsReturn;

        #endregion

        #region .Ctor

        public GoodsReceiptPOEvents(bool isGoodsReturn)
        {
            myIsGoodsReturn = isGoodsReturn;
        }

        #endregion

        #region Public Interface

        /// <summary>
        /// Restores the supplier and item texts from shared state, then either reloads and
        /// refocuses the previously selected document or, on a fresh entry, clears the document
        /// number and due date filters.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            // Runs before any reload; in receipt mode this makes its own server query for postable
            // documents.
            SetPostButtonVisibility();

            if (AppLogic.Me.SelectedBusinessPartner == null)
                Screen.ClearSupplier();
            else
                Screen.SetSupplierText(SelectedBusinessPartnerText);

            if (AppLogic.ItemDocFilter == null)
                Screen.ClearItem();
            else
            {
                Screen.SetItemText(ItemDocFilterText);
                // Re-validating resolves the item again from its code, which clears and resets
                // AppLogic.ItemDocFilter and re-decodes the code as a barcode.
                OnTextItem_Validating(AppLogic.ItemDocFilter.ItemCode);
            }
            
            ItemFieldOnActivate(Screen.ClearItem, Screen.FocusOnItem, Screen.SetItemText, a => OnValidating(a));

            if (IsComingFromMainMenu == false)
            {
                // Captured before the reload so that the row to refocus is known by key once the
                // list is rebuilt.
                int lastDocEntry = AppLogic.SelectedPurchaseDocument.DocEntry;
                bool lastIsPurchaseOrder = AppLogic.SelectedPurchaseDocument.IsPurchaseOrder;

                OnReload_Pressed(false);

                FocusOnCurrentPurchaseDoc(lastDocEntry, lastIsPurchaseOrder); 
            }
            else
            {
                // Supplier and item filters come from shared state and are kept; only the fields
                // owned here are reset.
                myDocNumber = int.MinValue; 
                myDueDate = Util.NULL_Date; 
            }
        }
            
        /// <summary>
        /// Calls the item validator and drops its changed flag.
        /// </summary>
        private void OnValidating(string code)
        {
            OnTextItem_Validating(code);
        }

        /// <summary>
        /// A row matches only when both DocEntry and IsPurchaseOrder agree, since the list can hold
        /// documents of different kinds; the first match is focused, and nothing happens when the
        /// document is not on the loaded page.
        /// </summary>
        private void FocusOnCurrentPurchaseDoc(int lastDocEntry, bool lastIsPurchaseOrder)
        {
            if (myPurchaseDocs == null)
                return;

            for (int i = 0; i < myPurchaseDocs.Count; i++)
            {
                if (myPurchaseDocs[i].DocEntry == lastDocEntry &&
                    myPurchaseDocs[i].IsPurchaseOrder == lastIsPurchaseOrder)
                {
                    Screen.FocusDataRepeater(i);
                    break;
                }    
            }
        }

        #region Command events

        /// <summary>
        /// buttonPressed only decides whether an empty result shows a message. Errors go to
        /// AppLogic.HandleException, and the cursor is restored in finally on every path.
        /// </summary>
        public void OnReload_Pressed(bool buttonPressed)
        {      
            if (IsServerConnectionAlive() == false)
                return;

            try
            {
                Screen.SetCursorToWait();

                PagingResult result = GetDataRepeaterDataSource(Screen.CurrentPageNum, false);

                // A null result counts as zero documents and an empty list.
                int totalResultCount = result == null ? 0 : result.TotalResultCount;
                myPurchaseDocs = result == null ? null : result.PurchaseDocuments;

                Screen.FillDataRepeater(myPurchaseDocs);

                if (buttonPressed)
                {
                    if (myPurchaseDocs == null || myPurchaseDocs.Count == 0)
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("SearchReturnedNoResult"));
                }

                // Page count rounds up: 45 results at 20 per page gives Math.Ceiling(2.25) = 3
                // pages.
                Screen.SetDataRepeaterTotalPages((int)Math.Ceiling(totalResultCount / (double)AppLogic.Configuration.MaxNumberOfDocumentsToDisplay), totalResultCount);
            }
            catch (Exception  ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Builds the server query from the shared item and supplier filters and this object's
        /// document number and due date, with empty strings meaning no filter. onlyReceived is
        /// passed only to the purchase document query; the return request query has no such
        /// argument.
        /// </summary>
        PagingResult GetDataRepeaterDataSource(int pageNum, bool onlyReceived)
        {
            string itemCode = AppLogic.ItemDocFilter == null ? string.Empty : AppLogic.ItemDocFilter.ItemCode;
            string supplierCode = AppLogic.Me.SelectedBusinessPartner == null ? string.Empty : AppLogic.Me.SelectedBusinessPartner.CardCode;
            string docObjectCodeInternal = string.Empty;//Empty string, means "Goods Receipt P.O." or "Gooods Return Request" modules

            DateTime dueDateForSearch = myDueDate;
            // Years of 1900 or earlier, including the DateTime default, are sent as the null date.
            if (dueDateForSearch.Year <= 1900)
                dueDateForSearch = Util.NULL_Date;

            // The service object is disposed as the using block ends, right after the query
            // returns.
            using (var svc = new LMSServices())
            {
                return myIsGoodsReturn ?
                    svc.Services.GetOpenGoodsReturnRequests(AppLogic.BLRequestCtx, myDocNumber, docObjectCodeInternal, supplierCode, dueDateForSearch, itemCode, AppLogic.Me.Employee.EmployeeID, AppLogic.Me.Employee.BranchId, pageNum) :
                    svc.Services.GetOpenAPReserveInvoicesOrPurchaseOrders(AppLogic.BLRequestCtx, myDocNumber, docObjectCodeInternal, supplierCode, dueDateForSearch, itemCode, AppLogic.Me.Employee.EmployeeID, AppLogic.Me.Employee.BranchId, pageNum, onlyReceived);
            }            
        }

        /// <summary>
        /// Takes one of two paths. With a selected GRPO draft or goods return request it posts on
        /// the server and reports the resulting document numbers. Otherwise, in receipt mode only,
        /// it gathers all documents with received quantity and opens a selection screen. In return
        /// mode with no request selected nothing happens.
        /// </summary>
        public void OnPost_Pressed()
        {
            if (IsServerConnectionAlive() == false)
                return;

            if (AppLogic.SelectedPurchaseDocument != null && (AppLogic.SelectedPurchaseDocument.IsDraftGRPO || AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest)) //Directly post selected GRPO draft Or "Goods Return Request" doc
            {
                try
                {
                    Screen.SetCursorToWait();

                    using (var svc = new LMSServices())
                    {
                        // A draft is posted by its DocEntry as text, a return request by a head
                        // code fetched from the server for its DocEntry.
                        List<string> baseLineKeys = new List<string>();
                        if (AppLogic.SelectedPurchaseDocument.IsDraftGRPO)
                            baseLineKeys.Add(AppLogic.SelectedPurchaseDocument.DocEntry.ToString());
                        else
                            baseLineKeys.Add(svc.Services.GetHeadCodeForPurchaseReturn(AppLogic.BLRequestCtx, AppLogic.SelectedPurchaseDocument.DocEntry));

                        // Values of the screen's customization fields are sent along with the
                        // post.
                        Dictionary<string, object> custFieldValues = Screen.Customization_GetFieldValues();

                        List<int> postedDocEntries = AppLogic.SelectedPurchaseDocument.IsDraftGRPO ?
                            svc.Services.PostGoodsReceiptPODraft(AppLogic.BLRequestCtx, baseLineKeys, AppLogic.Me.Employee.EmployeeID, custFieldValues, AppLogic.Me.Employee.BranchId) :
                            svc.Services.PostPurchaseReturn(AppLogic.BLRequestCtx, baseLineKeys, AppLogic.Me.Employee.EmployeeID, custFieldValues, AppLogic.Me.Employee.BranchId);

                        // Null means the server found nothing prepared to post; an empty list
                        // instead leads to a success message with no numbers.
                        if (postedDocEntries == null)
                        {
                            AppLogic.ShowInformationMessage(AppLogic.TranslateText(AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest ? "CouldNotFindPreparedOrPendingTransactionRowsForGoodsReturnRequestDocuments" : "CouldNotFindPreparedOrPendingTransactionRowsForPurchaseDocuments"));
                            return;
                        }

                        string successMessage = AppLogic.TranslateText(AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest ? "SuccessfullyPostedGoodsReturn" : "SuccessfullyPostedGoodsReceiptPOs") + ": ";
                        foreach (int docEntry in postedDocEntries)
                        {
                            // The document type for the number lookup follows myIsGoodsReturn, not
                            // the selected document's own kind.
                            string docNumber = svc.Services.GetDocNumber(AppLogic.BLRequestCtx, docEntry, VVDocumentType.ToInt(myIsGoodsReturn ? VVDocumentType.VVDocumentTypeEnum.GoodsReturn : VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO));
                            successMessage = successMessage + docNumber + ", ";
                        }
                        // The translated prefix plus ": " is always at least two characters, so
                        // the trim always runs; with no posted entries it removes the ": " itself.
                        // For entries numbered 1001 and 1002 the message ends ": 1001, 1002".
                        if (successMessage.Length > 1)
                            successMessage = successMessage.Substring(0, successMessage.Length - 2); //strips last comma and space if not empty

                        AppLogic.ShowInformationMessage(successMessage);
                        // Reloads the current page without the empty-result message so the list
                        // reflects the post.
                        OnReload_Pressed(false);
                    }                   
                }
                catch (Exception  ex)
                {
                    AppLogic.HandleException(ex);
                }
                finally
                {
                    TrySetCursorToDefault();
                }
            }
            else if (myIsGoodsReturn == false) //Receive then select lines, on "Goods Receipt P.O." module
            {
                // Fetches all matching documents unpaged with onlyReceived set, keeps those with
                // Received above zero, and hands them to the selection screen through
                // AppLogic.PostablePurchaseDocuments.
                List<PurchaseDocumentBase> postablePurchaseDocs = GetPurchaseDocumentsForPosting();
                AppLogic.PostablePurchaseDocuments = postablePurchaseDocs == null ? null : postablePurchaseDocs.Where(doc => doc.Received > 0).ToList();
                if (AppLogic.PostablePurchaseDocuments == null || AppLogic.PostablePurchaseDocuments.Count < 1)
                    AppLogic.ShowInformationMessage(AppLogic.TranslateText("NothingToPost"));
                else
                    AppLogic.NewGoodsReceiptPOPostSelectionScreen();
            }
        }

        private List<PurchaseDocumentBase> GetPurchaseDocumentsForPosting()
        {
            PagingResult result = GetDataRepeaterDataSource(NO_PAGINATION_IN_RESULT, true);
            return result == null ? null : result.PurchaseDocuments;
        }

        /// <summary>
        /// Requires a selected document. Purchase orders and return requests open the lines screen;
        /// any other non-draft document opens the reserve invoice lines screen.
        /// </summary>
        public void OnReceive_Pressed()//or Select in "Goods Return" module
        {
            if (IsServerConnectionAlive() == false)
                return;

            if (AppLogic.SelectedPurchaseDocument == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText(myIsGoodsReturn ? "PleaseSelectAGoodsReturnRequestDocument" : "PleaseSelectAPurchaseDocumentFirst"));
                return;
            }

            //Navigate to GR PO lines screen
            if (AppLogic.SelectedPurchaseDocument.IsPurchaseOrder || AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest)
                AppLogic.NewGoodsReceiptPOLinesScreen();

            //Navigate to GR PO A/P Invoice Lines screen
            else if (AppLogic.SelectedPurchaseDocument.IsDraftGRPO == false)
                AppLogic.NewGoodsReceiptPOAPReserveInvoiceLinesScreen();

            //else is "GRPO Draft" do nothing; button will be hidden anyway
        }

        /// <summary>
        /// Clears the shared selection and filters so the next entry from the main menu starts
        /// empty.
        /// </summary>
        public void OnCancel_Pressed()
        {
            AppLogic.SelectedPurchaseDocument = null;
            AppLogic.PostablePurchaseDocuments = null;
            AppLogic.Me.SelectedBusinessPartner = null;
            AppLogic.ItemDocFilter = null;
            Screen.CloseScreen();
        }

        #endregion

        #region TextBox events

        public void OnTextSupplier_CFLClick()
        {
            if (IsServerConnectionAlive() == false)
                return;

            AppLogic.NewBusinessPartnerSelectionScreen(true);
        }

        /// <summary>
        /// Clears the shared supplier first, so any failure leaves no supplier filter, and returns
        /// whether the filter changed so the caller can decide to reload. Empty input counts as a
        /// change only when a supplier was set before, and an unknown code is handled the same way.
        /// </summary>
        public bool OnTextSupplier_Validating(string supplierCode)
        {
            if (IsServerConnectionAlive() == false)
                return false;

            BusinessPartner lastBusinessPartner = AppLogic.Me.SelectedBusinessPartner;
            AppLogic.Me.SelectedBusinessPartner = null;

            if (string.IsNullOrEmpty(supplierCode))
            {
                return (lastBusinessPartner != null);
            }

            try
            {
                using (var svc = new LMSServices())
                {
                    BusinessPartner businessPartner = svc.Services.GetSupplier(AppLogic.BLRequestCtx, supplierCode);
                    if (businessPartner == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SupplierIDNotFound", supplierCode));
                        Screen.FocusOnSupplier();
                        return (lastBusinessPartner != null);
                    }

                    if (businessPartner.Inactive)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SupplierIsInactive", supplierCode));
                        Screen.FocusOnSupplier();
                        // The selection is already cleared here, yet re-entering the same inactive
                        // supplier reports no change; a different earlier supplier reports one.
                        return (lastBusinessPartner != null && lastBusinessPartner.CardCode != businessPartner.CardCode);
                    }

                    // Shown as "code * name".
                    Screen.SetSupplierText(businessPartner.CardCode + " * " + businessPartner.CardName);
                    AppLogic.Me.SelectedBusinessPartner = businessPartner;
                }
            }
            catch (Exception  ex)
            {
                AppLogic.HandleException(ex);
            }
            // Reached also after an exception; then SelectedBusinessPartner is still null, which
            // counts as a change when a supplier was selected before.
            return (lastBusinessPartner == null || AppLogic.Me.SelectedBusinessPartner == null || lastBusinessPartner.CardCode != AppLogic.Me.SelectedBusinessPartner.CardCode);
        }

      

        /// <summary>
        /// Parses the number and looks it up in the employee's branch. In receipt mode the number
        /// is accepted if it exists as either a purchase order or an AP reserve invoice.
        /// </summary>
        public bool OnTextDocumentNumber_Validating(string docNumberText)
        {
            if (IsServerConnectionAlive() == false)
                return false;

            int lastDocNumber = myDocNumber;
            myDocNumber = int.MinValue;

            if (string.IsNullOrEmpty(docNumberText))
            {
                Screen.ClearPurchaseDocNumber();
                return (lastDocNumber != int.MinValue);
            }

            try
            {
                // Non-numeric text throws FormatException, answered below with a message, and the
                // filter stays cleared.
                int docNumber = int.Parse(docNumberText);

                using (var svc = new LMSServices())
                {
                    PurchaseOrder order = null;
                    APReserveInvoice invoice = null;
                    GoodsReturnRequest grr = null;
                    if (myIsGoodsReturn)
                        grr = svc.Services.GetGoodsReturnRequest(AppLogic.BLRequestCtx, docNumber, AppLogic.Me.Employee.BranchId);
                    else
                    {
                        order = svc.Services.GetPurchaseOrder(AppLogic.BLRequestCtx, docNumber, AppLogic.Me.Employee.BranchId);
                        invoice = svc.Services.GetAPReserveInvoice(AppLogic.BLRequestCtx, docNumber, AppLogic.Me.Employee.BranchId);
                    }

                    if (order == null && invoice == null && grr == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText(myIsGoodsReturn ? "GoodsReturnRequestDocumentNotFound" : "PurchaseDocumentNotFound", docNumberText));
                        Screen.FocusOnPurchaseDocNumber();
                        return (lastDocNumber != int.MinValue);
                    }

                    myDocNumber = docNumber;

                    // In demo mode a valid number reloads the list at once, showing the no-result
                    // message if nothing matches.
                    if (AppLogic.DemoMode)
                        OnReload_Pressed(true);
                }
            }
            catch (FormatException)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNumericValueGreaterThanZero"));
            }
            catch (Exception  ex)
            {
                AppLogic.HandleException(ex);
            }
            // Entering the same number again returns false; a failed entry after 15 had been set
            // returns true.
            return (lastDocNumber != myDocNumber);
        }

        public void OnTextItem_CFLClick()
        {
            if (IsServerConnectionAlive() == false)
                return;

            AppLogic.NewItemSelectionScreen(true);
        }

        /// <summary>
        /// Decodes the text as a barcode into shared AppLogic.Me.BarCodeDecoded, rejects a batch
        /// barcode that has no item codes, and resolves the item with GetItem. On success it sets
        /// the shared item filter and shows "code * name".
        /// </summary>
        public bool OnTextItem_Validating(string code)
        {
            if (IsServerConnectionAlive() == false)
                return false;

            Item lastItem = AppLogic.ItemDocFilter;
            AppLogic.ItemDocFilter = null;

            if (string.IsNullOrEmpty(code))
            {
                return (lastItem != null);
            }

            try
            {
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);
                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode &&
                    !AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                    return (lastItem != null);
                }

                Item item;
                if (GetItem(out item, Screen.FocusOnItem, false, false, false))
                {
                    AppLogic.ItemDocFilter = item;
                    Screen.SetItemText(item.ItemCode + " * " + item.ItemName);
                }
                else
                    return (lastItem != null);
            }
            catch (Exception  ex)
            {
                AppLogic.HandleException(ex);
            }
            // After an exception the filter is null, so this is true only when no item was
            // selected before.
            return (lastItem == null || (AppLogic.ItemDocFilter != null && lastItem.ItemCode != AppLogic.ItemDocFilter.ItemCode));
        }

        /// <summary>
        /// Unlike the other validators, it makes no connection check, since the text is parsed
        /// locally by GetExactDate. Invalid text shows a message and leaves the filter at
        /// Util.NULL_Date.
        /// </summary>
        public bool OnTextDueDate_Validating(string dueDateString)
        {
            DateTime lastDueDate = myDueDate;
            myDueDate = Util.NULL_Date;

            if (string.IsNullOrEmpty(dueDateString))
            {
                Screen.ClearDueDate();
                return (lastDueDate != Util.NULL_Date);
            }

            try
            {
                myDueDate = GetExactDate(dueDateString);
            }
            catch (Exception )
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("DueDateIsInvalid", dueDateString));
                Screen.FocusOnDueDate();
            }

            // True whenever there was no date before, even if the new text was invalid; otherwise
            // true only when the date differs.
            return (lastDueDate == Util.NULL_Date || lastDueDate != myDueDate);
        }

        #endregion

        #region DataRepeater events

        /// <summary>
        /// A null document keeps the previous selection but still refreshes both buttons.
        /// </summary>
        public void OnFocused_Changed(PurchaseDocumentBase purchaseDocument)
        {
            if (purchaseDocument != null)
                AppLogic.SelectedPurchaseDocument = purchaseDocument;

            SetPostButtonVisibility();
            SetReceiveButtonVisibility();
        }


        #endregion

        #region Helpers

        /// <summary>
        /// Receipt mode queries the server for all received documents on every call and shows Post
        /// when any has received quantity or a draft is selected. Return mode makes no server call
        /// and shows Post only for a selected return request with received quantity.
        /// </summary>
        private void SetPostButtonVisibility()
        {
            List<PurchaseDocumentBase> postablePurchaseDocs = myIsGoodsReturn ? null : GetPurchaseDocumentsForPosting();

            if (myIsGoodsReturn)
            {
                if (AppLogic.SelectedPurchaseDocument != null && AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest && AppLogic.SelectedPurchaseDocument.Received > 0)
                    Screen.ShowPostButton();
                else
                    Screen.HidePostButton();
            }
            else
            {
                if (postablePurchaseDocs != null && (postablePurchaseDocs.Any(doc => doc.Received > 0) ||
                (AppLogic.SelectedPurchaseDocument != null && AppLogic.SelectedPurchaseDocument.IsDraftGRPO)))
                    Screen.ShowPostButton();
                else
                    Screen.HidePostButton();
            }
        }

        /// <summary>
        /// Drafts are posted directly from this screen, so Receive is hidden while one is selected.
        /// </summary>
        private void SetReceiveButtonVisibility()
        {
            if (AppLogic.SelectedPurchaseDocument != null && AppLogic.SelectedPurchaseDocument.IsDraftGRPO)
                Screen.HideReceiveButton();
            else
                Screen.ShowReceiveButton();
        }

        #endregion

        #endregion
    }
}
