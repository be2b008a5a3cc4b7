/*
 * Drives the receipt-from-production screen on top of the issue-for-production event handling it
 * inherits, overriding reload, post and the post-button visibility rule. Reload fetches one page
 * of released production orders from the server, filtered by the shared document number, due date,
 * item and warehouse filters and the employee's branch, then fills the repeater and the page
 * count. Receive stores a unit-of-measure override on the shared application state and opens a
 * quantities screen chosen by whether the item manages batches or serials. Post then turns the
 * prepared receipt quantity of the selected order into documents. Reload and post check the server
 * connection first and restore the busy cursor in a finally block.
 */
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using System;
using System.Collections.Generic;

namespace MelneTor.Events
{
    public class ReceiptFromProductionEvents : IssueForProductionEvents
    {
        /// <summary>
        /// buttonPressed only controls the "no results" message: with false, an empty or null list
        /// is shown without any message.
        /// </summary>
        public override void OnReload_Pressed(bool buttonPressed)
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            // The selection is cleared before the list is replaced, so no order from the previous
            // result stays selected.
            AppLogic.Me.SelectedProductionOrder = null;
            try
            {
                Screen.SetCursorToWait();
                // A missing item filter or warehouse becomes an empty string, which is what the
                // server receives instead of null.
                var itemCode = AppLogic.ItemDocFilter == null ? string.Empty : AppLogic.ItemDocFilter.ItemCode;
                var warehouseCode = AppLogic.SelectedWarehouse == null ? string.Empty : AppLogic.SelectedWarehouse.WarehouseCode;
                using (var services = new LMSServices())
                {
                    // The literal booleans are passed by position, so their meaning comes from the
                    // service signature. Screen.CurrentPageNum picks the page of results that
                    // comes back.
                    var pagingResult = services.Services.GetReleasedProductionOrders(AppLogic.BLRequestCtx,
                                                                                 myDocNumber,
                                                                                 myDueDate,
                                                                                 itemCode,
                                                                                 warehouseCode,
                                                                                 false,
                                                                                 true,
                                                                                 AppLogic.Me.Employee.BranchId,
                                                                                 true,
                                                                                 false,
                                                                                 Screen.CurrentPageNum);
                    // A null paging result counts as zero hits and a null list, and
                    // FillDataRepeater receives that null as it is.
                    var totalCount = pagingResult == null ? 0 : pagingResult.TotalResultCount;
                    myProductionOrders = pagingResult == null ? null : pagingResult.ProductionOrders;
                    Screen.FillDataRepeater(myProductionOrders);

                    //BugFix 37597
                    if (buttonPressed)
                    {
                        if (myProductionOrders == null || myProductionOrders.Count == 0)
                        {
                            AppLogic.ShowInformationMessage(AppLogic.TranslateText("SearchReturnedNoResult"));
                        }
                    }

                    // The page count is total hits over the configured page size, rounded up. For
                    // example, 45 hits with 20 per page gives ceil(2.25) = 3 pages. The double
                    // casts avoid integer division, which would give 2.
                    Screen.SetDataRepeaterTotalPages((int)Math.Ceiling((double)totalCount / (double)AppLogic.Configuration.MaxNumberOfDocumentsToDisplay), totalCount);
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

        /// <summary>
        /// The steps run in a fixed order: prepared-quantity check, head code lookup, posting, then
        /// a lookup of a display number for each created document. Any early return skips
        /// OnActivate.
        /// </summary>
        public override void OnPost_Pressed()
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
                    // BugFix 48900: Check quantity of selected document
                    if (AppLogic.Me.SelectedProductionOrder.PreparedQuantityForReceipt == 0)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("NothingToPost"));
                        return;
                    }

                    // BugFix 44512: Use correct HeadCode - use article depending on the configuration
                    // BugFix 44162: Get Head code depending on user or administrator
                    var headCode = services.Services.GetHeadCodeForProductionOrder(AppLogic.BLRequestCtx,
                                                                                       AppLogic.Me.
                                                                                           SelectedProductionOrder.
                                                                                           AbsEntry,
                                                                                       VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction,
                                                                                       false);
                    // An empty head code means the server has no transactions for this order and
                    // receipt type, so nothing is posted.
                    if (string.IsNullOrEmpty(headCode))
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("NoTransactionsCreatedForProductionOrder"));
                        return;
                    }
                    // Custom field values are read from the screen and sent along with the
                    // posting.
                    var userFields = Screen.Customization_GetFieldValues();
                    // Postings can be separated depending on the employees branch
                    var docEntries = services.Services.PostReceiptFromProduction(AppLogic.BLRequestCtx,
                                                                                 new List<string>() { headCode },
                                                                                 AppLogic.Me.Employee.EmployeeID,
                                                                                 userFields,
                                                                                 AppLogic.Me.Employee.BranchId);
                    // Only null is treated as "nothing found". An empty list goes on and shows the
                    // success text alone, because the trim below removes the prefix's ": ".
                    if (docEntries == null)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText(
                            "CouldNotFindPreparedOrPendingTransactionRowsForProductionOrder"));
                        return;
                    }
                    // This builds text such as "prefix: 101, 102, ", which the trim below turns
                    // into "prefix: 101, 102".
                    var posted = AppLogic.TranslateText("SuccessfullyPostedReceiptFromProductions") + ": ";
                    foreach (var docEntry in docEntries)
                    {
                        var number = services.Services.GetDocNumber(AppLogic.BLRequestCtx, docEntry, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction));
                        posted = posted + number + ", ";
                    }

                    // remove last characters
                    if (posted.Length > 1)
                    {
                        // Drops the last two characters, the trailing ", " after the last number.
                        posted = posted.Substring(0, posted.Length - 2);
                    }
                    AppLogic.ShowInformationMessage(posted);

                    // Activation logic runs again only after a successful post.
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

        /// <summary>
        /// Only checks the connection and the selection before handing over to the quantities
        /// screen. It makes no server call itself.
        /// </summary>
        public void OnReceive_Pressed()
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

            // BugFix 43937: Add overridden UoM
            OpenBinLocationSelector();
        }

        /// <summary>
        /// The item's inventory UoM wins, then the order's own inventory UoM, otherwise an empty
        /// string. The result is set on AppLogic.OverrideUoMCode before the quantities screen is
        /// opened. An exception is handled here, and no screen opens.
        /// </summary>
        private void OpenBinLocationSelector()
        {
            try
            {
                // pass the inventory-UoM to be used for the receipt from prod.
                var inventoryUoM = GetUoM(AppLogic.Me.SelectedProductionOrder.Item.InventoryUoMEntry);
                var productionOrderInventoryUoM = GetUoM(AppLogic.Me.SelectedProductionOrder.InventoryUoMEntry);
                AppLogic.OverrideUoMCode = inventoryUoM != null
                    ? inventoryUoM.UoMCode
                    : productionOrderInventoryUoM != null
                        ? productionOrderInventoryUoM.UoMCode
                        : string.Empty;

                // ItemCodes with either serial or batchnumbers need to use special screens
                if (AppLogic.Me.SelectedProductionOrder.Item.ManageBatchNumbers)
                {
                    // Batch management is checked before serial management, so an item flagged for
                    // both gets the batch screen.
                    AppLogic.NewReceiptFromProductionQuantitiesBatchScreen();
                }
                else if (AppLogic.Me.SelectedProductionOrder.Item.ManageSerialNumbers)
                {
                    AppLogic.NewReceiptFromProductionQuantitiesSerialScreen();
                }
                else
                {
                    AppLogic.NewReceiptFromProductionQuantitiesNormalScreen();
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Has an event-handler signature and ignores both arguments. Sets the override to the
        /// remaining quantity: planned 100 minus completed 35 gives 65. It needs a selected
        /// production order.
        /// </summary>
        public void SetOverrideQuantity(object obj, EventArgs sender)
        {
            AppLogic.OverrideQuantity = AppLogic.Me.SelectedProductionOrder.PlannedQuantity - AppLogic.Me.SelectedProductionOrder.CompletedQuantity;
        }

        /// <summary>
        /// With transaction separation for receipts configured, only the quantity prepared for the
        /// current user counts. Otherwise the order's total prepared quantity counts. Either way it
        /// must be above zero, and with no order selected the button is hidden.
        /// </summary>
        protected override void SetPostButtonVisibility()
        {
            // if transaction separation is done for releases, only check the quantity for the current user!
            if (AppLogic.Me.SelectedProductionOrder != null && ((AppLogic.Configuration.TransactionSeparationForProductionReceipt && AppLogic.Me.SelectedProductionOrder.PreparedQuantityForReceiptForUser > 0) ||
                (!AppLogic.Configuration.TransactionSeparationForProductionReceipt && AppLogic.Me.SelectedProductionOrder.PreparedQuantityForReceipt > 0)))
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
