/*
 * Drives a screen that lists released production orders one page at a time, filtered by document
 * number, due date, item and warehouse, and posts the issue-for-production transactions prepared
 * for the chosen order. Each filter validator resets its filter, sets it again only when the input
 * checks out, and returns whether the filter changed. OnReload_Pressed reads all four filters and
 * the screen's current page, refills the repeater and sets the page count. The chosen order is
 * kept in AppLogic.Me.SelectedProductionOrder: OnFocused_Changed sets it, reloading and going back
 * clear it, and SetPostButtonVisibility shows the Post button from it. After a successful post,
 * OnActivate runs again to refresh the list.
 */
using System;
using System.Collections.Generic;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using System.Linq;

namespace MelneTor.Events
{
    public class IssueForProductionEvents : EventsBase
    {
        /// <summary>
        /// Int32.MinValue marks "no document number filter", and the validators compare against it
        /// to report changes.
        /// </summary>
        protected int myDocNumber = Int32.MinValue;
        /// <summary>
        /// Util.NULL_Date plays the same "no filter" role for the due date.
        /// </summary>
        protected DateTime myDueDate = Util.NULL_Date;
        protected List<ProductionOrder> myProductionOrders;

        protected new IIssueForProductionScreen Screen
        {
            get { return (IIssueForProductionScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// True when no production order is selected, which is the state the screen is in when
        /// opened without a preselected order.
        /// </summary>
        protected virtual bool IsComingFromMainMenu
        {
            get { return AppLogic.Me.SelectedProductionOrder == null; }
        }

        public bool AllowIssuingMoreItemsForProductionThanPlanned
        {
            get { return AppLogic.Configuration.AllowIssuingMoreItemsForProductionThanPlanned; }
        }

        /// <summary>
        /// With a preselected order, its AbsEntry is captured before OnReload_Pressed, because the
        /// reload clears the selection, and the row is then refocused. The warehouse is passed back
        /// through its validator so its text is redrawn, or cleared when none is selected.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            SetPostButtonVisibility();

            if (AppLogic.ItemDocFilter == null)
            {
                Screen.ClearProduct();
            }
            else
            {
                Screen.SetItemText(ItemDocFilterText);
                // Runs the item through its validator again, which clears ItemDocFilter and looks
                // the item up once more.
                OnTextItem_Validating(AppLogic.ItemDocFilter.ItemCode);
            }
            ItemFieldOnActivate(() => Screen.ClearProduct(), () => Screen.FocusOnProduct(), code => Screen.SetItemText(code), OnValidating);

            if (!IsComingFromMainMenu)
            {
                int lastDocEntry = AppLogic.Me.SelectedProductionOrder.AbsEntry;
                OnReload_Pressed(false);
                FocusOnCurrentProductionOrder(lastDocEntry);
            }

            OnTextWarehouse_Validating(AppLogic.SelectedWarehouse != null ? AppLogic.SelectedWarehouse.WarehouseCode : null);
        }

        /// <summary>
        /// Adapts OnTextItem_Validating, which returns a bool, to the callback ItemFieldOnActivate
        /// receives.
        /// </summary>
        void OnValidating(string code)
        {
            OnTextItem_Validating(code);
        }

        /// <summary>
        /// Focuses the first row on the current page whose AbsEntry matches. If the order is not on
        /// this page, or no list is loaded, focus is not moved.
        /// </summary>
        protected void FocusOnCurrentProductionOrder(int lastDocEntry)
        {
            if (myProductionOrders == null)
            {
                return;
            }
            for (int cnt = 0; cnt < myProductionOrders.Count; cnt++)
            {
                if (myProductionOrders[cnt].AbsEntry == lastDocEntry)
                {
                    Screen.FocusDataRepeater(cnt);
                    break;
                }
            }
        }
       
        /// <summary>
        /// buttonPressed only decides whether an empty result is reported to the user; reloads
        /// triggered by activation stay silent.
        /// </summary>
        public virtual void OnReload_Pressed(bool buttonPressed)
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            // Selection is cleared because the repeater is about to be refilled and the old row
            // may no longer be shown.
            AppLogic.Me.SelectedProductionOrder = null;

            try
            {
                Screen.SetCursorToWait();
                string itemCode = AppLogic.ItemDocFilter == null ? string.Empty : AppLogic.ItemDocFilter.ItemCode;
                string whsCode = AppLogic.SelectedWarehouse == null ? string.Empty : AppLogic.SelectedWarehouse.WarehouseCode;

                using (var services = new LMSServices())
                {
                    PagingResult result = services.Services.GetReleasedProductionOrders(AppLogic.BLRequestCtx,
                                                                                      myDocNumber, myDueDate, itemCode, whsCode,
                                                                                      false, true, AppLogic.Me.Employee.BranchId,
                                                                                      false, false, Screen.CurrentPageNum);
                    // A null result is treated as zero hits and an empty repeater.
                    Int32 totalResultCount = (result == null ? 0 : result.TotalResultCount);
                    myProductionOrders = (result == null ? null : result.ProductionOrders);

                    Screen.FillDataRepeater(myProductionOrders);

                    if (buttonPressed)
                    {
                        if (myProductionOrders == null || myProductionOrders.Count == 0)
                        {
                            AppLogic.ShowInformationMessage(AppLogic.TranslateText("SearchReturnedNoResult"));
                        }
                    }

                    // Page count is the ceiling of total hits over the page size. For example, 45
                    // hits with 20 per page gives 3 pages.
                    Screen.SetDataRepeaterTotalPages((Int32)Math.Ceiling((double)totalResultCount / (double)AppLogic.Configuration.MaxNumberOfDocumentsToDisplay), totalResultCount);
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

        /// <summary>
        /// Posts all prepared lines of the selected order in one call and reports the resulting
        /// document numbers.
        /// </summary>
        public virtual void OnPost_Pressed()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (AppLogic.Me.SelectedProductionOrder == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAProductionOrderFirst"));
                return;
            }

            try
            {
                Screen.SetCursorToWait();
                using (var services = new LMSServices())
                {
                    // This check reads the count cached on the selected order object, taken from
                    // the last reload, before any head code is requested.
                    if (AppLogic.Me.SelectedProductionOrder.PreparedForIssueManualLineCount == 0)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("NothingToPost"));
                        return;
                    }

                    string issueForProdTransactionHeadCode = services.Services.GetHeadCodeForProductionOrder(AppLogic.BLRequestCtx, AppLogic.Me.SelectedProductionOrder.AbsEntry, VVDocumentType.VVDocumentTypeEnum.IssueForProduction, false);
                    if (string.IsNullOrEmpty(issueForProdTransactionHeadCode))
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("NoTransactionsCreatedForProductionOrder"));
                        return;
                    }

                    Dictionary<string, object> values = Screen.Customization_GetFieldValues();

                    List<int> ids = services.Services.PostIssueForProduction(AppLogic.BLRequestCtx, new List<string> { issueForProdTransactionHeadCode }, AppLogic.Me.Employee.EmployeeID, values, AppLogic.Me.Employee.BranchId);
                    // A null result means nothing could be posted; an empty list still falls
                    // through and reports success with no numbers.
                    if (ids == null)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("CouldNotFindPreparedOrPendingTransactionRowsForProductionOrder"));
                        return;
                    }

                    string message = AppLogic.TranslateText("SuccessfullyPostedIssueForProductions") + ": ";
                    foreach (int id in ids)
                    {
                        string docNumField = services.Services.GetDocNumber(AppLogic.BLRequestCtx, id, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.IssueForProduction));
                        message += (docNumField + ", ");
                    }
                    // Removes the trailing ", ". IDs resolving to 101 and 102 give "…: 101, 102".
                    // With no IDs, the ": " after the label is removed instead.
                    if (message.Length > 1)
                    {
                        message = message.Substring(0, message.Length - 2);
                    }

                    AppLogic.ShowInformationMessage(message);

                    // Re-running activation refreshes the filters, the list and the Post button,
                    // so the posted order shows its new state.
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

        /// <summary>
        /// Opens the line entry screen for the selected order; an order must be chosen first.
        /// </summary>
        public void OnIssue_Pressed()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (AppLogic.Me.SelectedProductionOrder == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAProductionOrderFirst"));
                return;
            }
            AppLogic.NewIssueForProductionLinesScreen();
        }

        /// <summary>
        /// Clears the order, warehouse and item filter before closing so they do not carry into the
        /// next visit. No connection check is made.
        /// </summary>
        public void OnBack_Pressed()
        {
            AppLogic.Me.SelectedProductionOrder = null;
            AppLogic.SelectedWarehouse = null;
            AppLogic.ItemDocFilter = null;
            Screen.CloseScreen();
        }

        /// <summary>
        /// Returns whether the document number filter changed. The filter is reset first and stays
        /// at Int32.MinValue when parsing or lookup fails. For example, going from 100 to "abc"
        /// leaves it unset and returns true. A number too large for Int32 is handled by the general
        /// catch.
        /// </summary>
        public bool OnTextProductionOrderNumber_Validating(string docNumberText)
        {
            if (!IsServerConnectionAlive())
            {
                return false;
            }

            Int32 oldDocNumber = myDocNumber;
            myDocNumber = Int32.MinValue;
            if (string.IsNullOrEmpty(docNumberText))
            {
                Screen.ClearProductionOrderNo();
                // Clearing the field counts as a change only when a number was set before.
                return oldDocNumber != Int32.MinValue;
            }

            try
            {
                Int32 productionOrderNum = Int32.Parse(docNumberText);

                using (var services = new LMSServices())
                {
                    ProductionOrder prodOrder = services.Services.GetProductionOrder(AppLogic.BLRequestCtx, productionOrderNum);
                    if (prodOrder == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("ProductionOrderNumberNotFound", docNumberText));
                        Screen.FocusOnProductionOrderNo();
                        return oldDocNumber != Int32.MinValue;
                    }

                    myDocNumber = productionOrderNum;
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

            return oldDocNumber != myDocNumber;
        }

        public void OnTextItem_CFLClick()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }
            AppLogic.NewItemSelectionScreen(true);
        }

        /// <summary>
        /// Returns whether the item filter changed. The decoded barcode is stored on AppLogic.Me
        /// before GetItem runs, and batch barcodes that carry no item code are rejected.
        /// </summary>
        public bool OnTextItem_Validating(string productText)
        {
            if (!IsServerConnectionAlive())
            {
                return false;
            }
            Item oldSelectedItem = AppLogic.ItemDocFilter;
            AppLogic.ItemDocFilter = null;

            if (string.IsNullOrEmpty(productText))
            {
                return oldSelectedItem != null;
            }

            try
            {
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(productText);
                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                        return oldSelectedItem != null;
                    }
                }
                
                Item selectItem;
                if (GetItem(out selectItem, () => Screen.FocusOnProduct(), false, false, false, "ProductIDNotFound"))
                {
                    AppLogic.ItemDocFilter = selectItem;
                    Screen.SetItemText(selectItem.ItemCode + " * " + selectItem.ItemName);
                }
                else
                {
                    return oldSelectedItem != null;
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }

            // True when no item was set before, or when the new item's code differs. After an
            // exception the filter is null, so the result is true only if there was no old item.
            return oldSelectedItem == null || (AppLogic.ItemDocFilter != null && oldSelectedItem.ItemCode != AppLogic.ItemDocFilter.ItemCode);
        }

        /// <summary>
        /// Returns true whenever no date was set before, even if the new text fails to parse, and
        /// otherwise when the date differs. An invalid date leaves the filter unset.
        /// </summary>
        public bool OnTextDueDate_Validating(string dueDateText)
        {
            DateTime oldDate = myDueDate;
            myDueDate = Util.NULL_Date;


            if (string.IsNullOrEmpty(dueDateText))
            {
                Screen.ClearDueDate();
                return oldDate != Util.NULL_Date;
            }

            try
            {
                DateTime date = GetExactDate(dueDateText);
                myDueDate = date;
            }
            catch (Exception)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("DueDateIsInvalid", dueDateText));
                Screen.FocusOnDueDate();
            }

            return oldDate == Util.NULL_Date || oldDate != myDueDate;
        }

        /// <summary>
        /// The selection and screen text are cleared first, so an unknown code leaves no warehouse
        /// selected. The method returns whether the selected warehouse code changed.
        /// </summary>
        public bool OnTextWarehouse_Validating(string whCode)
        {
            Warehouse oldSelectedWhs = AppLogic.SelectedWarehouse;
            AppLogic.SelectedWarehouse = null;
            Screen.ClearWarehouse();

            if (string.IsNullOrEmpty(whCode))
            {
                return oldSelectedWhs != null;
            }

            Warehouse selectedWhs = GetWarehouse(whCode);
            if (selectedWhs == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIDNotFound", whCode));
                return oldSelectedWhs != null;
            }

            AppLogic.SelectedWarehouse = selectedWhs;
            Screen.SetWarehouseText(AppLogic.SelectedWarehouse.WarehouseCode);

            return oldSelectedWhs == null || oldSelectedWhs.WarehouseCode != AppLogic.SelectedWarehouse.WarehouseCode;
        }

        public void OnTextWarehouse_CFL_Click()
        {
            OpenWarehouseSelection(false, false);
        }

        /// <summary>
        /// Records the focused order and recomputes Post button visibility from it.
        /// </summary>
        public virtual void OnFocused_Changed(ProductionOrder productionOrder)
        {
            AppLogic.Me.SelectedProductionOrder = productionOrder;
            SetPostButtonVisibility();
        }

        /// <summary>
        /// With TransactionSeparationForProductionIssue on, only lines prepared by the current user
        /// count toward showing Post; with it off, all prepared lines count. With no order
        /// selected, the button is hidden.
        /// </summary>
        protected virtual void SetPostButtonVisibility()
        {
            if (AppLogic.Me.SelectedProductionOrder != null)
            {
                if ((AppLogic.Configuration.TransactionSeparationForProductionIssue && AppLogic.Me.SelectedProductionOrder.PreparedForIssueManualLineCountForUser > 0) ||
                    (!AppLogic.Configuration.TransactionSeparationForProductionIssue && AppLogic.Me.SelectedProductionOrder.PreparedForIssueManualLineCount > 0))
                {
                    Screen.ShowPostButton();
                    return;
                }
            }
            Screen.HidePostButton();
        }
    }
}
