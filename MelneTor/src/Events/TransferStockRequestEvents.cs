/*
 * Drives a screen that lists open stock transfer requests or, for the recommendation transfer
 * types, open document drafts. The list can be filtered by request number and by from/to
 * warehouse. The number filter lives in myDocNumber and the warehouse filters in the shared
 * AppLogic selections. Reloading queries the server for the current page and fills the data
 * repeater, and the focused row becomes the selected request stored on AppLogic. That selection
 * decides whether Post is shown and lets Transfer open a line screen. Posting resolves a head code
 * for the selected request, posts its transfers, reports the new document numbers and re-runs
 * activation to refresh the list.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using BXMobileLMSData;
using MelneTor;
using BXMobileLMSServices;
using MelneTor.Screens;
using BXMobileLMSData.Enums;


namespace MelneTor.Events
{
    /// <summary>
    /// Keeps the filter and the loaded page between event calls, while the selected request and
    /// both warehouses live on AppLogic, where other screens can also read or change them.
    /// </summary>
    public class TransferStockRequestEvents : EventsBase
    {
        #region Attributes and Properties

        /// <summary>
        /// An integer representing the requested document number
        /// When 'int.MinValue' this mean that the document number is not already set
        /// </summary>
        private int myDocNumber = int.MinValue;

        /// <summary>
        /// List of open stock transfer requests to the screen
        /// </summary>
        private List<StockTransfer> myStockTransferRequests;

        /// <summary>
        /// Hides the base Screen with a typed view; the cast throws InvalidCastException if the
        /// assigned screen does not implement ITransferStockRequestScreen.
        /// </summary>
        protected new ITransferStockRequestScreen Screen
        {
            get { return (ITransferStockRequestScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// True when no request is selected; OnActivate only reloads and refocuses the list when a
        /// request is still selected.
        /// </summary>
        protected virtual bool IsComingFromMainMenu()
        {
            return SelectedStockTransferRequest == null;
        }

        public VVInventoryTransferType.VVInventoryTransferTypeEnum TransferType { get; set; }

        /// <summary>
        /// Any type other than Standard counts as strategies, which switches the data source to
        /// drafts and the selection to a different AppLogic slot.
        /// </summary>
        public bool IsForStrategies
        {
            get { return TransferType != VVInventoryTransferType.VVInventoryTransferTypeEnum.Standard; }
        }

        /// <summary>
        /// Reads and writes one of two AppLogic slots depending on TransferType, so changing
        /// TransferType after a selection makes the earlier selection invisible here.
        /// </summary>
        private StockTransfer SelectedStockTransferRequest 
        {
            get
            {
                if(this.IsForStrategies)
                {
                    return AppLogic.SelectedRecommendationDraft;
                }
                else
                {
                    return AppLogic.Me.SelectedStockTransferRequest;
                }
            }
            set
            {
                if (this.IsForStrategies)
                {
                    AppLogic.SelectedRecommendationDraft = value;
                }
                else
                {
                    AppLogic.Me.SelectedStockTransferRequest = value;
                }
            }
        }
        #endregion

        #region Events 

        /// <summary>
        /// Tasks to do when the screen is activated.
        /// You can set/update screen's content or some specific business logic here.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();
            SetScreenCaption();
            SetPostButtonVisibility();

            if (!IsComingFromMainMenu())
            {
                // DocEntry is read before reloading because a reload that returns an empty page
                // calls OnFocused_Changed(null), which clears the selection.
                int lastDocEntry = SelectedStockTransferRequest.DocEntry;
                // False suppresses the "no result" message, since this reload is not a user
                // search.
                this.OnReload_Pressed(false);
               
                // Restores focus to the same request by DocEntry, because its row index may have
                // changed after the reload.
                FocusOnCurrentRequest(lastDocEntry);

            }

            // Re-validating with the current codes re-fetches both warehouses and rewrites the
            // text fields; a null code clears that field and its selection.
            this.OnTextWarehouseFrom_Validating(AppLogic.SelectedWarehouse != null ? AppLogic.SelectedWarehouse.WarehouseCode : null);
            this.OnTextWarehouseTo_Validating(AppLogic.SelectedWarehouseTo != null ? AppLogic.SelectedWarehouseTo.WarehouseCode : null);
        }

        /// <summary>
        /// Tasks to do when the screen is closed.
        /// </summary>
        public override void OnUnLoad()
        {
            base.OnUnLoad();
            // Clears only the slot chosen by the current TransferType.
            SelectedStockTransferRequest = null;
            AppLogic.SelectedWarehouse = null;
            AppLogic.SelectedWarehouseTo = null;
        }

        #endregion

        /// <summary>
        /// Set the screen caption
        /// </summary>
        public void SetScreenCaption()
        {
            // A Standard transfer type leaves the caption unchanged.
            if (this.TransferType == VVInventoryTransferType.VVInventoryTransferTypeEnum.IncomingRecommendation)
            {
                this.Screen.SetCaptionWithoutTranslation(AppLogic.TranslateText("IncomingRecommendationShort"));
            }
            else if (this.TransferType == VVInventoryTransferType.VVInventoryTransferTypeEnum.ReplenishmentRecommendation)
            {
                this.Screen.SetCaptionWithoutTranslation(AppLogic.TranslateText("ReplenishmentRecommendationShort"));
            }
        }

        /// <summary>
        /// Linear search by DocEntry that focuses the first matching row; a null list or no match
        /// leaves the focus as it is.
        /// </summary>
        protected void FocusOnCurrentRequest(int lastDocEntry)
        {
            if(myStockTransferRequests ==  null)
            {
                return;
            }
            for (int i = 0; i < myStockTransferRequests.Count; i++)
            {
                if (myStockTransferRequests[i].DocEntry == lastDocEntry)
                {
                    Screen.FocusDataRepeater(i);
                    break;
                }
            }
        }

        #region General button methods

        /// <summary>
        /// 'Reload' button pressed
        /// </summary>
        public void OnReload_Pressed(bool buttonPressed)
        {
            // When the connection check fails, nothing is queried and the repeater keeps its
            // previous contents.
            if (!this.IsServerConnectionAlive())
            {
                return;
            }

            try
            {
                // show a waiting cursor
                this.Screen.SetCursorToWait();

                using (LMSServices lmsServices = new LMSServices())
                {
                    PagingResult pagingResult;
                    // An unset warehouse is sent as an empty string, and myDocNumber is sent as
                    // int.MinValue when no request number is set.
                    string whFrom = AppLogic.SelectedWarehouse == null ? string.Empty : AppLogic.SelectedWarehouse.WarehouseCode;
                    string whTo = AppLogic.SelectedWarehouseTo == null ? string.Empty : AppLogic.SelectedWarehouseTo.WarehouseCode;                            
                    if (IsForStrategies)
                    {
                        // Queries drafts of both document types for the current transfer type,
                        // then converts them into a PagingResult of StockTransfer objects.
                        pagingResult = StockTransfer.GetFromDrafts(lmsServices.Services.GetOpenDocumentDrafts(AppLogic.BLRequestCtx, myDocNumber, whFrom, whTo, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.InventoryTransferRequest), VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer), TransferType, AppLogic.Me.Employee.BranchId, this.Screen.CurrentPageNum));
                    }                        
                    else
                    {
                        pagingResult = lmsServices.Services.GetOpenStockTransferRequests(AppLogic.BLRequestCtx, myDocNumber, whFrom, whTo, AppLogic.Me.Employee.EmployeeID, AppLogic.Me.Employee.BranchId, this.Screen.CurrentPageNum);
                    }

                    // A null result is treated as zero results with a null list.
                    int totalResultCount = pagingResult == null ? 0 : pagingResult.TotalResultCount; 
                    myStockTransferRequests = pagingResult == null ?  null : pagingResult.StockTransferRequests;

                    // fill the DataRepeater ctrl
                    this.Screen.FillDataRepeater(myStockTransferRequests);
                    // An empty list leaves no request to post or transfer.
                    if (myStockTransferRequests == null || myStockTransferRequests.Count == 0) OnFocused_Changed(null);

                    // The no-result message appears only for an explicit Reload press.
                    if (buttonPressed && (myStockTransferRequests == null || myStockTransferRequests.Count == 0))
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("SearchReturnedNoResult"));
                    }

                    // Total pages is the result count divided by the page size, rounded up. For
                    // example, 45 results at 20 per page gives 2.25, which becomes 3 pages, and 0
                    // results gives 0 pages.
                    this.Screen.SetDataRepeaterTotalPages((int)Math.Ceiling((double)totalResultCount / (double)AppLogic.Configuration.MaxNumberOfDocumentsToDisplay), totalResultCount);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                // restore default cursor
                this.TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// 'Post' button pressed
        /// </summary>
        public void OnPost_Pressed()
        {
            if (!this.IsServerConnectionAlive())
            {
                return;
            }

            // Post needs a focused request; SetPostButtonVisibility normally hides the button
            // otherwise, but this guard also covers direct calls.
            if (this.SelectedStockTransferRequest == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            try
            {
                // show a waiting cursor
                this.Screen.SetCursorToWait();

                using (LMSServices lmsServices = new LMSServices())
                {
                    // An empty head code means the server has no transactions prepared for this
                    // request, so nothing is posted.
                    string headCode = lmsServices.Services.GetHeadCodeForStockTransferRequest(AppLogic.BLRequestCtx, SelectedStockTransferRequest.DocEntry, IsForStrategies);
                    if (string.IsNullOrEmpty(headCode))
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("NoTransactionsCreatedForStockTransferRequest"));
                        return;
                    }

                    Dictionary<string, object> customFields = this.Screen.Customization_GetFieldValues();
                    // Posts only the selected request's head code, passing along the custom field
                    // values currently entered on the screen.
                    List<int> stockTransferDocEntries = lmsServices.Services.PostStockTransfers(AppLogic.BLRequestCtx, new List<string> { headCode }, AppLogic.Me.Employee.EmployeeID, IsForStrategies, null, customFields, AppLogic.Me.Employee.BranchId);

                    // A null result means no prepared or pending rows were found. An empty list
                    // instead falls through to the success message with no numbers.
                    if (stockTransferDocEntries == null)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("CouldNotFindPreparedOrPendingTransactionRowsForStockTransferRequest"));
                        return;
                    }

                    string infoMsg = AppLogic.TranslateText("SuccessfullyPostedStockTransfers") + ": ";
                    foreach (int docEntry in stockTransferDocEntries)
                    {
                        // Each new stock transfer's DocEntry is turned into its document number
                        // for display.
                        string docNum = lmsServices.Services.GetDocNumber(AppLogic.BLRequestCtx, docEntry, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer));
                        infoMsg += docNum + ", ";                         
                    }
                    // Strips the trailing two-character separator. For example, "Posted: 101, 102,
                    // " becomes "Posted: 101, 102". With no entries, the ": " after the label is
                    // removed instead.
                    if (infoMsg.Length > 1)
                    {
                        infoMsg = infoMsg.Substring(0, infoMsg.Length - 2);
                    }
                    AppLogic.ShowInformationMessage(infoMsg);

                    // The selection is still set, so activation reloads the list and refocuses the
                    // posted request, which updates the Post button.
                    this.OnActivate();
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                // restore default cursor
                this.TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// 'Transfer...' button pressed
        /// </summary>
        public void OnTransfer_Pressed()
        {
            if (!this.IsServerConnectionAlive())
            {
                return;
            }

            // Chooses the line screen from TransferType; the selected request stays in its
            // AppLogic slot while that screen opens.
            if (this.SelectedStockTransferRequest != null)
            {
                if (this.TransferType== VVInventoryTransferType.VVInventoryTransferTypeEnum.Standard)
                {
                    AppLogic.NewTransferStockRequestLineScreen();
                }
                else if (this.TransferType == VVInventoryTransferType.VVInventoryTransferTypeEnum.IncomingRecommendation)
                {
                    AppLogic.NewIncomingRecommendationLineScreen();
                }
                else if (this.TransferType == VVInventoryTransferType.VVInventoryTransferTypeEnum.ReplenishmentRecommendation)
                {
                    AppLogic.NewReplenishmentRecommendationLineScreen();
                }
            }
            else
            {
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectAStockTransferRequest"));
            }
        }

        /// <summary>
        /// 'From warehouse' textfield CF Lightning pressed
        /// </summary>
        public void OnTextWarehouseFrom_CFL_Click()
        {
            // The first argument picks the target field; false here and true for the To warehouse.
            OpenWarehouseSelection(false, false);
        }

        /// <summary>
        /// 'To warehouse' textfield CF Lightning pressed
        /// </summary>
        public void OnTextWarehouseTo_CFL_Click()
        {
            OpenWarehouseSelection(true, false);
        }

        /// <summary>
        /// 'Back/Cancel' button pressed
        /// </summary>
        public void OnCancel_Pressed()
        {
            this.Screen.CloseScreen();
        }

        #endregion

        #region Text fields validation, formating and CFL methods

        /// <summary>
        /// Returns whether the number filter changed, judged against its value before the call.
        /// </summary>
        public bool OnTextRequestNumber_Validating(string docNumberText)
        {
            if (!this.IsServerConnectionAlive())
            {
                return false;
            }

            int tmpDocNumber = myDocNumber; 
            // The filter is reset before validating, so every failure path leaves no number filter
            // set.
            myDocNumber = int.MinValue;
            
            if (string.IsNullOrEmpty(docNumberText))
            {
                Screen.ClearRequestNumber();
                // Empty input returns true only if a number was set before.
                return (tmpDocNumber != int.MinValue);
            }

            try
            {
                // Non-numeric input throws FormatException, which is handled below. A value
                // outside the int range throws OverflowException, which reaches the general
                // handler.
                int reqNo = int.Parse(docNumberText);

                using (LMSServices lmsServices = new LMSServices())
                {
                    // For strategies the number is looked up as a stock transfer draft; otherwise
                    // it is looked up as a stock transfer request in the employee's branch.
                    StockTransfer stockTransferRequest = 
                        IsForStrategies ? 
                        StockTransfer.GetFromDraft(lmsServices.Services.GetDocumentDraft(AppLogic.BLRequestCtx, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer), reqNo, AppLogic.Me.Employee.BranchId))
                        : lmsServices.Services.GetStockTransferRequest(AppLogic.BLRequestCtx, reqNo, AppLogic.Me.Employee.BranchId);
 
                    if (stockTransferRequest == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("RequestNumberNotFound", new object[] { docNumberText }));
                        Screen.FocusOnRequestNumber();
                        // An unknown number leaves the filter cleared, so this returns true only
                        // if a number was set before.
                        return (tmpDocNumber != int.MinValue);
                    }

                    myDocNumber = reqNo;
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
            
            // For example, a previous 100 and a valid 100 gives false. A previous int.MinValue and
            // a valid 200 gives true. A previous 100 followed by a parse failure gives true,
            // because the filter is now cleared.
            return (tmpDocNumber != myDocNumber);
        }

        public bool OnTextWarehouseFrom_Validating(string whCode)
        {
            Warehouse tmpWarehouse = AppLogic.SelectedWarehouse;
            AppLogic.SelectedWarehouse = null;
            
            // The field is cleared before lookup, so an unknown code leaves it empty and the
            // warehouse unselected.
            Screen.ClearWarehouseFrom();

            if (string.IsNullOrEmpty(whCode))
            {
                return (tmpWarehouse != null);
            }

            // validate 'Warehouse from'
            Warehouse warehouse = GetWarehouse(whCode);
            if (warehouse == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIDNotFound", new object[] { whCode }));
                return (tmpWarehouse != null);
            }

            AppLogic.SelectedWarehouse = warehouse;                

            Screen.SetWarehouseFromText(AppLogic.SelectedWarehouse.WarehouseCode);

            // True when a warehouse is newly selected or its code differs from the previous one.
            return (tmpWarehouse == null || tmpWarehouse.WarehouseCode != AppLogic.SelectedWarehouse.WarehouseCode);
        }

        /// <summary>
        /// Mirrors the From validation for the destination warehouse, using
        /// AppLogic.SelectedWarehouseTo.
        /// </summary>
        public bool OnTextWarehouseTo_Validating(string whCode)
        {
            Warehouse tmpWarehouse = AppLogic.SelectedWarehouseTo;
            AppLogic.SelectedWarehouseTo = null;

            Screen.ClearWarehouseTo();

            if (string.IsNullOrEmpty(whCode))
            {
                return (tmpWarehouse != null);
            }

            // validate 'Warehouse to'
            Warehouse warehouse = GetWarehouse(whCode);
            if (warehouse == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIDNotFound", new object[] { whCode }));
                return (tmpWarehouse != null);
            }

            AppLogic.SelectedWarehouseTo = warehouse;

            Screen.SetWarehouseToText(AppLogic.SelectedWarehouseTo.WarehouseCode);

            // True when a warehouse is newly selected or its code differs from the previous one.
            return (tmpWarehouse == null || tmpWarehouse.WarehouseCode != AppLogic.SelectedWarehouseTo.WarehouseCode);
        }

        #endregion

        #region "Focused" event

        /// <summary>
        /// Called for focus changes in the repeater and with null after a reload that returns no
        /// rows.
        /// </summary>
        public void OnFocused_Changed(StockTransfer stockTransferRequest)
        {
            SelectedStockTransferRequest = stockTransferRequest;
            SetPostButtonVisibility();
        }

        #endregion

        #region Data Repeater methods
        /// <summary>
        /// Show or hide the POST button according the selected line's state
        /// </summary>
        private void SetPostButtonVisibility()
        {
          // Post is shown only when the selected request has a Pending value above zero.
          if (SelectedStockTransferRequest != null && SelectedStockTransferRequest.Pending > 0)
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
