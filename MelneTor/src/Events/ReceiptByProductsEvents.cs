/*
 * Handles the receipt-by-products screen actions on top of the issue-for-production event logic.
 * Reload asks the services layer for one page of released production orders. It filters them by
 * the inherited document number and due date plus the current item and warehouse selections, then
 * fills the list and the page count. Post reads the selected order's prepared line count, resolves
 * a code for the order, posts receipts from production and lists the resulting document numbers.
 * Receive opens the lines screen for that order. The selection lives in
 * AppLogic.Me.SelectedProductionOrder: Reload clears it, while Post, Receive and the post-button
 * check each read it.
 */
using System;
using System.Collections.Generic;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using BXMobileLMSServices;

namespace MelneTor.Events
{
    /// <summary>
    /// Uses the base class's myDocNumber, myDueDate, myProductionOrders and Screen. It overrides
    /// reload, post and post-button visibility, and adds Receive.
    /// </summary>
    public class ReceiptByProductsEvents : IssueForProductionEvents
    {
        /// <summary>
        /// buttonPressed separates a user-triggered search from other reloads, and only a
        /// user-triggered search reports an empty result. The cursor is reset in the finally block
        /// even when the query throws.
        /// </summary>
        public override void OnReload_Pressed(bool buttonPressed)
        {
            if (!IsServerConnectionAlive()) //in case the SAP DI API Server has disconnected, we return to the login screen.
                return;

            // The selection is dropped before querying, so Post and Receive refuse to act until a
            // new order is set.
            AppLogic.Me.SelectedProductionOrder = null;

            try
            {
                ((ILMSScreen)Screen).SetCursorToWait();

                // A null item filter or a null selected warehouse is sent as String.Empty instead
                // of being dereferenced.
                string itemCode = AppLogic.ItemDocFilter == null ? String.Empty : AppLogic.ItemDocFilter.ItemCode;
                string whCode = AppLogic.SelectedWarehouse == null ? String.Empty : AppLogic.SelectedWarehouse.WarehouseCode;

                using (LMSServices services = new LMSServices())
                {
                    PagingResult pagingResult = services.Services.GetReleasedProductionOrders(
                        AppLogic.BLRequestCtx,
                        myDocNumber,
                        myDueDate,
                        itemCode,
                        whCode,
                        false,
                        true, //we want to retrieve the number of item lines
                        AppLogic.Me.Employee.BranchId,
                        true, //we want the number of item lines for ReceiptFromProduction
                        true, //we want the number of item lines for ReceiptForbyProduct
                        Screen.CurrentPageNum);

                    // A null paging result counts as zero hits, and FillDataRepeater then receives
                    // null rather than an empty list.
                    int totalResultCount = pagingResult == null ? 0 : pagingResult.TotalResultCount;
                    myProductionOrders = pagingResult == null ? null : pagingResult.ProductionOrders;
                    Screen.FillDataRepeater(myProductionOrders);

                    if (buttonPressed)
                    {
                        // Null and empty lists are treated alike; a reload not triggered by the
                        // button leaves the list empty without a message.
                        if (myProductionOrders == null || myProductionOrders.Count == 0)
                        {
                            //no result has been found, so we show a messagebox to the user and we don't proceed
                            AppLogic.ShowInformationMessage(AppLogic.TranslateText("SearchReturnedNoResult"));
                        }
                    }

                    // The page count is the total divided by the configured page size, rounded up:
                    // 45 results at 20 per page gives Ceiling(2.25) = 3 pages, and 0 results gives
                    // 0 pages.
                    Screen.SetDataRepeaterTotalPages(
                        (int)System.Math.Ceiling((double)totalResultCount / AppLogic.Configuration.MaxNumberOfDocumentsToDisplay),
                        totalResultCount);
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
        /// Posting requires a live connection, a selected order, a nonzero prepared line count and
        /// a non-empty code from the services layer. Each failed check shows a message and returns
        /// before anything is posted.
        /// </summary>
        public override void OnPost_Pressed()
        {
            if (!IsServerConnectionAlive()) //in case the SAP DI API Server has disconnected, we return to the login screen.
                return;

            if (AppLogic.Me.SelectedProductionOrder == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAProductionOrderFirst"));
                return;
            }

            try
            {
                ((ILMSScreen)Screen).SetCursorToWait();

                using (LMSServices services = new LMSServices())
                {
                    // The count is read from the order object already held in AppLogic.Me rather
                    // than re-fetched, so it is only as current as that object.
                    int preparedLinesCount =
                        AppLogic.Me.SelectedProductionOrder.PreparedForReceiptByProductManualLineCount;

                    if (preparedLinesCount == 0)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("NothingToPost"));
                        return;
                    }

                    // The code looked up for this order and the receipt-from-production type is
                    // what gets posted, wrapped in a one-element list.
                    string whsCode = services.Services.GetHeadCodeForProductionOrder(AppLogic.BLRequestCtx,
                                                                                     AppLogic.Me.SelectedProductionOrder.
                                                                                         AbsEntry, VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction, true);
                    if (string.IsNullOrEmpty(whsCode))
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("NoTransactionsCreatedForProductionOrder"));
                        return;
                    }

                    Dictionary<string, object> customFields = Screen.Customization_GetFieldValues();

                    List<int> postedReceiptProductDocEntries = services.Services.PostReceiptFromProduction(AppLogic.BLRequestCtx,
                                                                                                           new
                                                                                                               List
                                                                                                               <string> {
                                                                                                                   whsCode
                                                                                                               },
                                                                                                           AppLogic.Me.
                                                                                                               Employee.EmployeeID,
                                                                                                           customFields,
                                                                                                           AppLogic.Me.
                                                                                                               Employee.BranchId);

                    // Null means nothing was found to post; an empty list would instead fall
                    // through and show the success text with no numbers.
                    if (postedReceiptProductDocEntries == null)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("CouldNotFindPreparedOrPendingTransactionRowsForProductionOrder"));
                        return;
                    }

                    string messageText = AppLogic.TranslateText("SuccessfullyPostedReceiptFromProductions") + ": ";

                    // Each returned entry costs one extra service call to turn it into its display
                    // document number, appended with a trailing separator.
                    foreach (int postedReceiptProductionDocEntry in postedReceiptProductDocEntries)
                    {
                        string docNum = services.Services.GetDocNumber(AppLogic.BLRequestCtx, postedReceiptProductionDocEntry, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction));
                        messageText = messageText + docNum + ", ";
                    }

                    // The text ends in ": " or ", " here, so the last two characters are dropped.
                    // "Posted: 101, 102, " becomes "Posted: 101, 102", and with no entries
                    // "Posted: " becomes "Posted".
                    if (messageText.Length > 1)
                    {
                        messageText = messageText.Substring(0, messageText.Length - 2);
                    }

                    AppLogic.ShowInformationMessage(messageText);
                    // Runs only after a successful post; the early returns above skip it.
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
        /// Checks only the connection and that an order is selected before opening the lines
        /// screen; no services call is made here.
        /// </summary>
        public void OnReceive_Pressed()
        {
            if (!IsServerConnectionAlive()) //in case the SAP DI API Server has disconnected, we return to the login screen.
                return;

            if (AppLogic.Me.SelectedProductionOrder == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAProductionOrderFirst"));
                return;
            }

            AppLogic.NewReceiptByProductsLinesScreen();
        }

        /// <summary>
        /// Shows Post only when an order is selected and its prepared line count is above zero. A
        /// zero count also makes OnPost_Pressed stop with a nothing-to-post message.
        /// </summary>
        protected override void SetPostButtonVisibility()
        {
            if (AppLogic.Me.SelectedProductionOrder != null &&
                AppLogic.Me.SelectedProductionOrder.PreparedForReceiptByProductManualLineCount > 0)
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
