/*
 * Adapts the issue-for-production event handling to returning components for released production
 * orders. Reload fetches one page of released orders, filtered by the inherited document number
 * and due date, the item filter and the selected warehouse, and sets the page count from the
 * total. Return opens the lines screen for the selected order. Post looks up that order's
 * return-components head code, posts it with the screen's custom field values, lists the created
 * document numbers and runs OnActivate again. The Post button is shown only for an order that has
 * prepared manual return lines.
 */
using BXMobileLMSData;
using MelneTor.Screens;
using BXMobileLMSData.Enums;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MelneTor.Events
{
    public class ReturnComponentsEvents : IssueForProductionEvents
    {
        /// <summary>
        /// Hides the base Screen property with a typed view; the getter cast throws if the screen
        /// does not implement IReturnComponentsScreen.
        /// </summary>
        protected new IReturnComponentsScreen Screen
        {
            get
            {
                return (IReturnComponentsScreen)base.Screen;
            }
            set
            {
                base.Screen = value;
            }
        }
        
        /// <summary>
        /// buttonPressed separates a search the user started from an automatic reload; only a user
        /// search shows the "no result" message.
        /// </summary>
        public override void OnReload_Pressed(bool buttonPressed)
        {
            if (!IsServerConnectionAlive()) return;
            try
            {
                Screen.SetCursorToWait();
                // A missing item filter or warehouse is sent as an empty string, not null.
                string itemCode = (AppLogic.ItemDocFilter == null) ? string.Empty : AppLogic.ItemDocFilter.ItemCode;
                string whsCode = (AppLogic.SelectedWarehouse == null) ? string.Empty : AppLogic.SelectedWarehouse.WarehouseCode;

                using (var lmsSvc = new LMSServices())
                {
                    var result = lmsSvc.Services.GetReleasedProductionOrders(AppLogic.BLRequestCtx,
                        myDocNumber, myDueDate, itemCode, whsCode, true, true, AppLogic.Me.Employee.BranchId, false, false, Screen.CurrentPageNum);
                    // A null result is treated as zero results and a null order list.
                    int totalResults = (result == null) ? 0 : result.TotalResultCount;
                    myProductionOrders = (result == null) ? null : result.ProductionOrders;

                    Screen.FillDataRepeater(myProductionOrders);
                    if (buttonPressed && ((myProductionOrders == null) || (myProductionOrders.Count == 0)))
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("SearchReturnedNoResult"));
                    }
                    // The division is done in doubles, so partial pages round up. For example, 45
                    // results at 20 per page gives Ceiling(2.25) = 3 pages, where integer division
                    // would give 2; 0 results gives 0 pages.
                    Screen.SetDataRepeaterTotalPages((int)Math.Ceiling((double)totalResults / (double)AppLogic.Configuration.MaxNumberOfDocumentsToDisplay), totalResults);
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

        public override void OnPost_Pressed()
        {
            if (!IsServerConnectionAlive()) return;

            if (AppLogic.Me.SelectedProductionOrder == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAProductionOrderFirst"));
                return;
            }

            try
            {
                Screen.SetCursorToWait();

                using (var lmsSvc = new LMSServices())
                {
                    // Each production order has its own return-components head code. An empty
                    // value means nothing has been prepared to post.
                    string headCode = lmsSvc.Services.GetHeadCodeForProductionOrder(AppLogic.BLRequestCtx, AppLogic.Me.SelectedProductionOrder.AbsEntry, VVDocumentType.VVDocumentTypeEnum.ReturnComponents, false);
                    if (string.IsNullOrEmpty(headCode))
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("NoTransactionsCreatedForProductionOrder"));
                        return;
                    }

                    //Retrieve and return list of documents
                    Dictionary<string, object> customFieldsData = Screen.Customization_GetFieldValues();
                    // Only the one head code of the selected order is posted.
                    List<int> result = lmsSvc.Services.PostReturnComponents(AppLogic.BLRequestCtx, new List<string> { headCode }, AppLogic.Me.Employee.EmployeeID, customFieldsData, AppLogic.Me.Employee.BranchId);
                    if (result == null)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("CouldNotFindPreparedOrPendingTransactionRowsForProductionOrder"));
                        return;
                    }

                    string msg = AppLogic.TranslateText("SuccessfullyPostedReceiptFromProductions") + ": ";
                    foreach (int docEntry in result)
                    {
                        string docNum = lmsSvc.Services.GetDocNumber(AppLogic.BLRequestCtx, docEntry, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReturnComponents));
                        msg += docNum + ", ";
                    }
                    // Trims the trailing ", " left by the loop, in the same way as the goods
                    // receipt post message.
                    if (msg.Length > 1) msg = msg.Substring(0, msg.Length - 2);
                    AppLogic.ShowInformationMessage(msg);
                    // Reached only after a successful post; the early returns above skip it.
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

        public void OnReturn_Pressed()
        {
            if (!IsServerConnectionAlive()) return;

            // Return needs a selected production order, because the lines screen works on
            // AppLogic.Me.SelectedProductionOrder.
            if (AppLogic.Me.SelectedProductionOrder == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAProductionOrderFirst"));
                return;
            }

            AppLogic.NewReturnComponentsLinesScreen();
        }

        /// <summary>
        /// Shows Post only when an order is selected and its PreparedForReturnManualLineCount is
        /// above 0. A null order or a count of 0 hides the button.
        /// </summary>
        protected override void SetPostButtonVisibility()
        {
            if ((AppLogic.Me.SelectedProductionOrder != null) &&
                AppLogic.Me.SelectedProductionOrder.PreparedForReturnManualLineCount > 0)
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
