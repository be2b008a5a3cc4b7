/*
 * Lists open sales orders for stock transfer and posts the transfers prepared for the focused
 * order. Filter validators keep the document number and due date in fields, and the customer and
 * item on AppLogic. Each validator returns whether its filter changed. OnReload_Pressed queries
 * one page of documents, keeps only sales orders in mySalesOrders and fills the repeater. Focus
 * changes store the order in AppLogic.Me.SelectedSalesOrder, which controls the Post button, Post,
 * Transfer and the activation path: null means arriving from the menu and resets filters,
 * otherwise the list reloads and refocuses. Screen.IsBatchTransfer switches the query, posting and
 * caption between the single and batch variants.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BXMobileLMSData;
using MelneTor.Screens;


using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    public class SOTransferEvents : EventsBase
    {
        /// <summary>
        /// int.MinValue means no document-number filter. It is passed unchanged to the service
        /// query.
        /// </summary>
        private int myDocNumber = int.MinValue;
        /// <summary>
        /// Due-date filter. It starts as default(DateTime), year 1. Reload maps any year of 1900 or
        /// earlier to Util.NULL_Date, so the unset value also means no filter.
        /// </summary>
        private DateTime myDueDate;
        /// <summary>
        /// Orders from the last reload, in repeater row order: entry i is row i, which
        /// FocusOnCurrentSalesOrder relies on. It is null until the first reload.
        /// </summary>
        private List<SalesOrder> mySalesOrders;

        #region ISOTransferScreen members

        #region public Screen
        /// <summary>
        /// Typed view over base.Screen. The getter casts, so the base screen must implement
        /// ISOTransferScreen.
        /// </summary>
        protected ISOTransferScreen Screen
        {
            get { return (ISOTransferScreen)base.Screen; }
            set { base.Screen = value; }
        }
        #endregion

        #region public OnActivate
        public override void OnActivate()
        {
            base.OnActivate();

            // button visibility per procedure
            SetPostButtonVisibility();

            // The customer field is rebuilt from the shared selection on every activation. Text
            // and state are set only here and in the customer validator.
            if (AppLogic.Me.SelectedBusinessPartner == null)
            {
                Screen.ClearCustomer();
            }
            else
            {
                Screen.SetCustomerText(SelectedBusinessPartnerText);
            }

            // A stored item filter is shown and then revalidated by its code. Revalidation clears
            // AppLogic.ItemDocFilter and sets it again only if the lookup succeeds.
            if (AppLogic.ItemDocFilter == null)
            {
                Screen.ClearItem();
            }
            else
            {
                Screen.SetItemText(ItemDocFilterText);

                OnTextItem_Validating(AppLogic.ItemDocFilter.ItemCode);
            }

            // Hands the item field's clear, focus and set-text actions, plus the validator
            // adapter, to the base helper.
            ItemFieldOnActivate(Screen.ClearItem, Screen.FocusOnItem, Screen.SetItemText, OnValidating);

            // A null selected order counts as coming from the menu, which resets the
            // document-number and due-date filters. Otherwise those filters are kept, and the
            // DocEntry is captured before the reload so the same order can be refocused in the new
            // list. The reload passes false, so no "no result" message is shown.
            if (IsComingFromMainMenu)
            {
                myDocNumber = int.MinValue;
                myDueDate = Util.NULL_Date;
            }
            else
            {
                int lastDocEntry = AppLogic.Me.SelectedSalesOrder.DocEntry;

                OnReload_Pressed(false);

                FocusOnCurrentSalesOrder(lastDocEntry);
            }

            // Only the batch variant overrides the caption.
            if (Screen.IsBatchTransfer)
            {
                Screen.SetCaption("SOBatchTransfer");
            }
        }

        /// <summary>
        /// Adapter that discards the bool result, so the validator matches the void delegate
        /// expected by ItemFieldOnActivate.
        /// </summary>
        private void OnValidating(string code)
        {
            OnTextItem_Validating(code);
        }

        /// <summary>
        /// Focuses on the current sales order (if it can be found) by the doc entry specified.
        /// </summary>
        /// <param name="lastDocEntry">The doc entry of the sales order to be focused.</param>
        private void FocusOnCurrentSalesOrder(int lastDocEntry)
        {
            // Nothing has been loaded yet, so focus stays as it is.
            if (mySalesOrders == null)
            {
                return;
            }

            // The first row with a matching DocEntry gets focus. If none matches, focus is left
            // unchanged.
            for (int i = 0; i < mySalesOrders.Count; i++)
            {
                if (mySalesOrders[i].DocEntry == lastDocEntry)
                {
                    Screen.FocusDataRepeater(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Virtual, so a derived class can change what counts as arriving from the menu. OnActivate
        /// takes its reset-or-reload branch from this value.
        /// </summary>
        protected virtual bool IsComingFromMainMenu
        {
            get { return AppLogic.Me.SelectedSalesOrder == null; }
        }
        #endregion

        #region public Reload_Pressed
        /// <summary>
        /// buttonPressed only controls whether an empty result shows the "SearchReturnedNoResult"
        /// message. Activation passes false.
        /// </summary>
        public void OnReload_Pressed(bool buttonPressed)
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            try
            {
                Screen.SetCursorToWait();

                string itemCode = AppLogic.ItemDocFilter == null ? string.Empty : AppLogic.ItemDocFilter.ItemCode;
                string cardCode = AppLogic.Me.SelectedBusinessPartner == null ? string.Empty : AppLogic.Me.SelectedBusinessPartner.CardCode;
                DateTime dueDate = myDueDate;
                // Example: the unset default date has year 1, which is 1900 or earlier, so
                // Util.NULL_Date is sent to the service instead.
                if (dueDate.Year <= 1900)
                {
                    dueDate = Util.NULL_Date;
                }

                // A new list is created before the query. If the query throws, mySalesOrders is
                // left empty and FillDataRepeater is not called.
                mySalesOrders = new List<SalesOrder>();

                using (var services = new LMSServices())
                {
                    // The screen's current page number is sent with the query, so the service
                    // returns a single page.
                    int currentPageNum = Screen.CurrentPageNum;
                    // always 'Open' documents
                    PagingResult result = services.Services.GetOpenSalesOrdersOrARReserveInvoices(AppLogic.BLRequestCtx, myDocNumber, cardCode, 
                        dueDate, itemCode, true, true, Screen.IsBatchTransfer, false, AppLogic.Me.Employee.EmployeeID, AppLogic.Me.Employee.BranchId, currentPageNum);

                    // A null result counts as zero documents and no rows.
                    int totalNrOfLines = result == null ? 0 : result.TotalResultCount;

                    List<SalesDocumentBase> list = result == null ? null : result.SalesDocuments;
                    if (list != null)
                    {
                        foreach (SalesDocumentBase documentBase in list)
                        {
                            // Only sales orders are kept. totalNrOfLines still holds the service's
                            // total count, so the row count can be smaller than a full page while
                            // the page count is based on all returned documents.
                            if (documentBase.IsSalesOrder)
                            {
                                // Each kept document is copied field by field into a new
                                // SalesOrder for the repeater.
                                mySalesOrders.Add(new SalesOrder()
                                    {
                                        AvailableStocksInWarehouseForLines = documentBase.AvailableStocksInWarehouseForLines,
                                        CardCode = documentBase.CardCode,
                                        CardName = documentBase.CardName,
                                        Delivered = documentBase.Delivered,
                                        DocDate = documentBase.DocDate,
                                        DocDueDate = documentBase.DocDueDate,
                                        DocEntry = documentBase.DocEntry,
                                        DocNum = documentBase.DocNum,
                                        DocStatus = documentBase.DocStatus,
                                        HasNonInventoryItem = documentBase.HasNonInventoryItem,
                                        IsReserveInvoice = documentBase.IsReserveInvoice,
                                        IsSalesOrder = documentBase.IsSalesOrder,
                                        LineCountOpen = documentBase.LineCountOpen,
                                        PreparedForTransfer = documentBase.PreparedForTransfer,
                                        Remarks = documentBase.Remarks,
                                        ShipToAddress = documentBase.ShipToAddress,
                                        TransactionHeadCode = documentBase.TransactionHeadCode,
                                        WarehouseStatus = documentBase.WarehouseStatus,
                                    });
                            }
                        }
                    }

                    Screen.FillDataRepeater(mySalesOrders);

                    if (buttonPressed)
                    {
                        // mySalesOrders is always non-null here, so the Count check is what
                        // decides.
                        if (mySalesOrders == null || mySalesOrders.Count == 0)
                        {
                            AppLogic.ShowInformationMessage(AppLogic.TranslateText("SearchReturnedNoResult"));
                        }
                    }

                    // Pages are ceil(total / MaxNumberOfDocumentsToDisplay). The cast to double
                    // avoids integer division. For example, 45 documents at 20 per page gives
                    // 2.25, rounded up to 3 pages, where integer division would give 2. A total of
                    // 0 gives 0 pages.
                    Screen.SetDataRepeaterTotalPages((int) Math.Ceiling((double)totalNrOfLines / AppLogic.Configuration.MaxNumberOfDocumentsToDisplay), totalNrOfLines);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                // Runs after success and after a handled exception alike.
                TrySetCursorToDefault();
            }
        }
        #endregion

        #region public Post_Pressed
        public void OnPost_Pressed()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            // Posting requires a focused order, which is set through OnFocused_Changed.
            if (AppLogic.Me.SelectedSalesOrder == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectASalesDocumentFirst"));
                return;
            }

            try
            {
                Screen.SetCursorToWait();

                using (LMSServices services = new LMSServices())
                {
                    // An order with nothing prepared returns here. The using block and finally
                    // still dispose the services and reset the cursor.
                    if (AppLogic.Me.SelectedSalesOrder.PreparedForTransfer == 0)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("NothingToPost"));
                        return;
                    }

                    // Looks up the transaction head code for the stock-transfer document type,
                    // using the batch flag of this screen. A null or empty code means nothing has
                    // been recorded for this order.
                    string transactionHeadCode = services.Services.GetHeadCodeForSalesOrder(AppLogic.BLRequestCtx,
                        AppLogic.Me.SelectedSalesOrder.DocEntry, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer), Screen.IsBatchTransfer, false);

                    if (string.IsNullOrEmpty(transactionHeadCode))
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("NoTransactionsCreatedForSalesOrder"));
                        return;
                    }

                    // Customization values are read once and sent to both the batch order update
                    // and the posting call.
                    var customerInfoFields = Screen.Customization_GetFieldValues();

                    // In batch mode the sales order is updated first. A null result stops before
                    // anything is posted.
                    if (Screen.IsBatchTransfer)
                    {
                        var result = services.Services.UpdateSalesOrder(AppLogic.BLRequestCtx, 
                            AppLogic.Me.SelectedSalesOrder.DocEntry, transactionHeadCode, 
                            AppLogic.Me.Employee.EmployeeID, customerInfoFields, 
                            AppLogic.Me.Employee.BranchId);

                        if (result == null)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("SalesOrderUpdateFailed"));
                            return;
                        }
                    }

                    // Posts the transfers for the single head code and returns the DocEntry of
                    // each posted document.
                    List<int> postedDocEntries = services.Services.PostStockTransfersForSalesOrders(AppLogic.BLRequestCtx, 
                        new List<string>(new string[] { transactionHeadCode }), AppLogic.Me.Employee.EmployeeID, 
                        customerInfoFields, AppLogic.Me.Employee.BranchId);

                    if (postedDocEntries == null)
                    {
                        // this should not happen in this situation
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("CouldNotFindPreparedOrPendingTransactionRowsForStockTransfers"));
                        return;
                    }

                    // Builds "T: n1, n2, " and then trims the last two characters. For example,
                    // posted numbers 500 and 501 give "T: 500, 501". An empty list trims only ":
                    // ", leaving "T". The length check always passes because the prefix alone is
                    // longer than one character.
                    string informationMessage = AppLogic.TranslateText("SuccessfullyPostedStockTransfers") + ": ";

                    foreach (int docEntry in postedDocEntries)
                    {
                        // One service call per posted document converts its DocEntry into the
                        // visible document number.
                        string docNum = services.Services.GetDocNumber(AppLogic.BLRequestCtx, docEntry, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer));

                        informationMessage += docNum + ", ";
                    }

                    if (informationMessage.Length > 1)
                    {
                        informationMessage = informationMessage.Substring(0, informationMessage.Length - 2);
                    }

                    AppLogic.ShowInformationMessage(informationMessage);

                    // Re-runs activation. Because SelectedSalesOrder is still set, it takes the
                    // reload branch and refocuses the posted order by its DocEntry.
                    OnActivate();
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
        #endregion

        #region public Transfer_Pressed
        public void OnTransfer_Pressed()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            // Transfer requires a focused order, the same as Post.
            if (AppLogic.Me.SelectedSalesOrder == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectASalesDocumentFirst"));
                return;
            }

            // The batch lines screen also gets the order as SelectedSalesDocument. The
            // single-transfer path leaves SelectedSalesDocument as it is.
            if (Screen.IsBatchTransfer)
            {
                AppLogic.Me.SelectedSalesDocument = AppLogic.Me.SelectedSalesOrder;
                AppLogic.NewSOBatchTransferLinesScreen();
            }
            else
            {
                AppLogic.NewSOTransferLinesScreen();
            }
        }
        #endregion

        #region public Cancel_Pressed
        /// <summary>
        /// Clearing SelectedSalesOrder means the next activation of this screen counts as coming
        /// from the menu, which resets its filters.
        /// </summary>
        public void OnCancel_Pressed()
        {
            AppLogic.Me.SelectedSalesOrder = null;
            AppLogic.Me.SelectedSalesDocument = null;
            AppLogic.Me.SelectedBusinessPartner = null;
            AppLogic.ItemDocFilter = null;

            Screen.CloseScreen();
        }
        #endregion

        #region public TextDocumentNumber_Validating
        /// <summary>
        /// Returns true when the document-number filter changed. The field is reset to int.MinValue
        /// first, so every failure path leaves no filter.
        /// </summary>
        public bool OnTextDocumentNumber_Validating(string docNumberText)
        {
            if (!IsServerConnectionAlive())
            {
                return false;
            }

            int oldDocNum = myDocNumber;
            myDocNumber = int.MinValue;

            // Clearing the text counts as a change only if a number was set before.
            if (string.IsNullOrEmpty(docNumberText))
            {
                Screen.ClearSalesOrderDocNum();
                return oldDocNum != int.MinValue;
            }

            try
            {
                // Non-numeric text throws FormatException and shows the numeric-value message. A
                // number outside the int range throws OverflowException, which the general handler
                // receives instead.
                int docNum = int.Parse(docNumberText);

                using (LMSServices services = new LMSServices())
                {
                    // The number is checked against the employee's branch. For example, old 100
                    // and text "100" found again stores 100 and returns false.
                    SalesOrder salesOrder = services.Services.GetSalesOrder(AppLogic.BLRequestCtx, docNum, AppLogic.Me.Employee.BranchId);
                    if (salesOrder == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SalesDocumentNotFound", docNumberText));
                        Screen.FocusOnSalesOrderDocNum();
                        // An unknown number leaves the filter empty and reports a change only if
                        // one was set before.
                        return oldDocNum != int.MinValue;
                    }

                    myDocNumber = docNum;
                }
            }
            catch (FormatException)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNumericValueGreaterThanZero"));
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }

            return oldDocNum != myDocNumber;
        }
        #endregion

        #region public TextCustomer_CFLClick
        public void OnTextCustomer_CFLClick()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            AppLogic.NewBusinessPartnerSelectionScreen(false);
        }
        #endregion

        #region public TextCustomer_Validating
        /// <summary>
        /// Returns true when the customer filter changed. The selection is cleared first and is set
        /// again only after a successful lookup of an active customer.
        /// </summary>
        public bool OnTextCustomer_Validating(string customerCode)
        {
            if (!IsServerConnectionAlive())
            {
                return false;
            }

            BusinessPartner oldCustomer = AppLogic.Me.SelectedBusinessPartner;
            AppLogic.Me.SelectedBusinessPartner = null;

            if (string.IsNullOrEmpty(customerCode))
            {
                // An empty code counts as a change only if a customer was selected before.
                return !(oldCustomer == null);
            }

            try
            {
                using (LMSServices services = new LMSServices())
                {
                    BusinessPartner newCustomer = services.Services.GetCustomer(AppLogic.BLRequestCtx, customerCode);

                    if (newCustomer == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("CustomerIDNotFound", customerCode));
                        Screen.FocusOnCustomer();
                        return !(oldCustomer == null);
                    }

                    if (newCustomer.Inactive)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("CustomerIsInactive", customerCode));
                        Screen.FocusOnCustomer();
                        // For an inactive customer, a change is reported only if a different
                        // customer was selected before. Re-entering the same code returns false
                        // even though the selection is now null.
                        return !(oldCustomer == null || oldCustomer.CardCode == newCustomer.CardCode);
                    }

                    // Shown as "CardCode * CardName", the same format OnTextItem_Validating uses
                    // for items.
                    Screen.SetCustomerText(newCustomer.CardCode + " * " + newCustomer.CardName);
                    AppLogic.Me.SelectedBusinessPartner = newCustomer;
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }

            // After an exception the selection is still null, which counts as a change when a
            // customer was selected before.
            return oldCustomer == null || AppLogic.Me.SelectedBusinessPartner == null || oldCustomer.CardCode != AppLogic.Me.SelectedBusinessPartner.CardCode;
        }
        #endregion

        #region public TextItem_CFLClick
        public void OnTextItem_CFLClick()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            AppLogic.NewItemSelectionScreen(true);
        }
        #endregion

        #region public TextItem_Validating
        /// <summary>
        /// Returns true when the item filter changed. AppLogic.ItemDocFilter is cleared first and
        /// is set again only when GetItem succeeds.
        /// </summary>
        public bool OnTextItem_Validating(string code)
        {
            if (!IsServerConnectionAlive())
            {
                return false;
            }

            Item oldItem = AppLogic.ItemDocFilter;
            AppLogic.ItemDocFilter = null;

            if (string.IsNullOrEmpty(code))
            {
                return !(oldItem == null);
            }

            try
            {
                // The decoded barcode is stored on AppLogic.Me.BarCodeDecoded before GetItem is
                // called.
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);

                // A batch barcode that carries no item code cannot become an item filter.
                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode && AppLogic.Me.BarCodeDecoded.ItemCodes.Any() == false)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                    return !(oldItem == null);
                }

                Item newItem;
                if (GetItem(out newItem, Screen.FocusOnItem, false, false, false))
                {
                    AppLogic.ItemDocFilter = newItem;
                    Screen.SetItemText(newItem.ItemCode + " * " + newItem.ItemName);
                }
                else
                {
                    return !(oldItem == null);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }

            // With no earlier item this always returns true, even after an exception. With an
            // earlier item, it returns true only if a new item with a different code was set. For
            // example, A1 followed by A1 returns false.
            return oldItem == null || (AppLogic.ItemDocFilter != null && oldItem.ItemCode != AppLogic.ItemDocFilter.ItemCode);
        }
        #endregion

        #region public TextDueDate_Validating
        /// <summary>
        /// Unlike the other validators there is no server check, because the date is parsed
        /// locally. The field is reset to Util.NULL_Date first.
        /// </summary>
        public bool OnTextDueDate_Validating(string dueDateString)
        {
            DateTime oldValue = myDueDate;
            myDueDate = Util.NULL_Date;

            if (string.IsNullOrEmpty(dueDateString))
            {
                Screen.ClearDueDate();
                return oldValue != Util.NULL_Date;
            }

            try
            {
                // An invalid string throws inside GetExactDate and is reported as an invalid due
                // date. myDueDate stays Util.NULL_Date in that case.
                DateTime dueDate = GetExactDate(dueDateString);
                myDueDate = dueDate;
            }
            catch (Exception)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("DueDateIsInvalid", dueDateString));
                Screen.FocusOnDueDate();
            }

            // Reports a change when no date was set before, or when the stored date differs from
            // the old one.
            return oldValue == Util.NULL_Date || oldValue != myDueDate;
        }
        #endregion

        /// <summary>
        /// salesOrder may be null, which hides the Post button and makes Post and Transfer ask for
        /// a selection.
        /// </summary>
        public void OnFocused_Changed(SalesOrder salesOrder)
        {
            AppLogic.Me.SelectedSalesOrder = salesOrder;

            //btnPost visibility and other possible screen elements
            SetPostButtonVisibility();
        }

        /// <summary>
        /// Sets the visibility for the Post button.
        /// </summary>
        private void SetPostButtonVisibility()
        {
            // The button is shown only when an order is selected and more than zero lines are
            // prepared for transfer. OnPost_Pressed still rejects an order whose prepared count is
            // 0.
            if (AppLogic.Me.SelectedSalesOrder != null && AppLogic.Me.SelectedSalesOrder.PreparedForTransfer > 0)
            {
                Screen.ShowPostButton();
            }
            else
            {
                Screen.HidePostButton();
            }
        }
        #endregion
    }
}
