/*
 * Runs the stock transfer screen on top of the stock query screen: the focused row of the repeater
 * becomes the stock to transfer, and the Transfer Line button opens the batch, serial or normal
 * quantity screen for it according to its item type. When multi-item stock transfers are on, each
 * activation or reload asks the server for the employee's pending transfer head codes and shows
 * the Post button only if any exist. Posting sends those head codes, lists the numbers of the
 * created documents and reloads. Back offers to post pending transfers first and then clears the
 * shared transfer state.
 */
using System;

using BXMobileLMSData;
using Enums = BXMobileLMSData.Enums;

#pragma warning disable 1591
using System.Collections.Generic;

namespace MelneTor.Events
{
    /// <summary>
    /// Events of the "Transfer Stocks" screen
    /// </summary>
    public class TransferStocksEvents : QueryStocksEvents
    {
        #region ITransferStocksScreen

        /// <summary>
        /// Head codes of pending transfers for the current employee; they are set only by
        /// SetPostButtonVisibility and stay null while multi-item transfers are disabled.
        /// </summary>
        private List<string> myPendingHeadCodes;
        /// <summary>
        /// While true, focus changes in the repeater no longer replace the selected stock; it is
        /// set when a quantity screen is opened and cleared on every activation.
        /// </summary>
        private bool myIsLocationChangeBlocked;

        /// <summary>
        /// Returns the in/out screen interface of this class
        /// </summary>
        protected new Screens.ITransferStocksScreen Screen
        {
            get { return ((Screens.ITransferStocksScreen)base.Screen); }
            set { base.Screen = value; }
        }
        #endregion

        #region Public interface
        /// <summary>
        /// Is Multi Item Stock Transfers enabled for the current con service
        /// </summary>
        public static bool MultiItemStockTransfersEnabled
        {
            get { return AppLogic.Configuration.MultiItemStockTransfersEnabled; }
        }

        /// <summary>
        /// Last from location used when skipped form location.
        /// </summary>
        public static String LastFromLocationText { get; set; }

        /// <summary>
        /// Last to location used.
        /// </summary>
        public static String LastToLocationText { get; set; }
        #endregion

        #region QueryStocksEvents

        /// <summary>
        /// Is Coming from main menu or after selecting stock at To Location
        /// </summary>
        protected virtual bool IsComingFromMainMenu
        {
            // A null selected stock is taken to mean the screen was opened from the main menu
            // rather than reached back after a stock was chosen.
            get { return (AppLogic.Me.SelectedBinLocationStockForTransfer == null); }
        }

        /// <summary>
        /// Notifies that form is activated
        /// </summary>
        public override void OnActivate()
        {
            // Item selection is reset before base activation, and only on entry from the main
            // menu.
            if (IsComingFromMainMenu) AppLogic.Me.IsItemSelectionDone = false;
            base.OnActivate();

            myIsLocationChangeBlocked = false;

            if (!IsComingFromMainMenu)
            {
                // The selected row's key values are copied before the reload so that row can be
                // focused again once the repeater is refilled.
                int binInternalNumber = AppLogic.Me.SelectedBinLocationStockForTransfer.BinInternalNumber;
                string itemCode = AppLogic.Me.SelectedBinLocationStockForTransfer.ItemCode;
                string uom = AppLogic.Me.SelectedBinLocationStockForTransfer.UoM;
                string warehouseCode = AppLogic.Me.SelectedBinLocationStockForTransfer.WarehouseCode;

                // when returning from details
                if (!string.IsNullOrEmpty(BinOrWHCode))
                {
                    Screen.SetWHBinLocation(BinOrWHCode);

                }
                // This reload also refreshes the Post button through the override below.
                OnReload_Pressed(false);
                Screen.TryFocusDataRepeater(warehouseCode, binInternalNumber, itemCode, uom);
            }
            else
            {
                SetPostButtonVisibility();
            }
        }

        /// <summary>
        /// Reloads the info for the queried item in the WH/bin.
        /// </summary>
        /// <param name="buttonPressed">True if the reload button was used</param>
        public override void OnReload_Pressed(bool buttonPressed)
        {
            // Every reload, by button or by code, also refreshes the pending head codes and the
            // Post button.
            base.OnReload_Pressed(buttonPressed);
            this.SetPostButtonVisibility();
        }

        /// <summary>
        /// Handles the Transfer Line button
        /// </summary>
        public void OnTransferLine_Pressed()
        {
            if (!IsServerConnectionAlive()) return;

            if (AppLogic.Me.SelectedBinLocationStockForTransfer == null)
            {
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectStock"));
                return;
            }


            // Blocks focus changes so the stock chosen here stays selected while the quantity
            // screen is open.
            myIsLocationChangeBlocked = true;
            AppLogic.OverrideUoMCode = AppLogic.Me.SelectedBinLocationStockForTransfer.UoM;
            // The filter flag is set when either a batch or a serial number has been entered.
            AppLogic.IsDistNumberFilterFilled = !String.IsNullOrEmpty(myBatchNumber) || !String.IsNullOrEmpty(mySerialNumber);
            if (AppLogic.Me.SelectedBinLocationStockForTransfer.ItemType == ItemType.Batch)
                AppLogic.NewTransferStocksQuantitiesBatchScreen(false, Enums.VVInventoryTransferType.VVInventoryTransferTypeEnum.Standard);
            else if (AppLogic.Me.SelectedBinLocationStockForTransfer.ItemType == ItemType.Serial)
                AppLogic.NewTransferStocksQuantitiesSerialScreen(false, Enums.VVInventoryTransferType.VVInventoryTransferTypeEnum.Standard);
            else
                AppLogic.NewTransferStocksQuantitiesNormalScreen(false, Enums.VVInventoryTransferType.VVInventoryTransferTypeEnum.Standard);
        }

        /// <summary>
        /// Handles the back button
        /// </summary>
        public override void OnBack_Pressed()
        {
            // The question is asked only when transfers are pending; the back process runs
            // whatever the answer and after any posting.
            if (myPendingHeadCodes != null && myPendingHeadCodes.Count > 0 && AppLogic.ScreenFactory.ShowYesNoMessageBox(AppLogic.TranslateText("PostOpenStockTransfers")))
            {
                OnPost_Pressed();
            }
            ProcessBack();
        }

        private void ProcessBack()
        {
            // Clears the static locations and the shared transfer selections, so the next entry
            // counts as coming from the main menu.
            LastFromLocationText = null;
            LastToLocationText = null;
            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.OverrideUoMCode = null;
            AppLogic.Me.SelectedBinLocationStockForTransfer = null;
            AppLogic.LastSTRequestDestination = null;
            base.OnBack_Pressed();
        }
        #endregion

        /// <summary>
        /// Handles the Post button
        /// </summary>
        public virtual void OnPost_Pressed()
        {
            // Without pending head codes nothing is sent and an information message is shown.
            if (myPendingHeadCodes == null || myPendingHeadCodes.Count < 1)
            {
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("NoTransactionsCreatedForStockTransfers"));
                return;
            }

            using (var services = new LMSServices())
            {
                try
                {
                    var customizationFields = Screen.Customization_GetFieldValues();
                    var docEntryList = services.Services.PostStockTransfers(AppLogic.BLRequestCtx, myPendingHeadCodes,
                        AppLogic.Me.Employee.EmployeeID,
                        false,
                        null,
                        customizationFields, AppLogic.Me.Employee.BranchId);

                    // A null list means the server found no prepared or pending rows for the sent
                    // head codes.
                    if (docEntryList == null)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("CouldNotFindPreparedOrPendingTransactionRowsForStockTransfers"));
                        return;
                    }

                    var message = AppLogic.TranslateText("SuccessfullyPostedStockTransfers") + ": ";
                    // Each document entry is turned into a document number with a separate server
                    // call, and the numbers are joined with ", ".
                    foreach (int stockTransferDocEntry in docEntryList)
                    {
                        var docNumber =
                            services.Services.GetDocNumber(AppLogic.BLRequestCtx, stockTransferDocEntry,
                                                           Enums.VVDocumentType.ToInt(
                                                               Enums.VVDocumentType.VVDocumentTypeEnum
                                                                    .StockTransfer));
                        message += docNumber + ", ";
                    }
                    // Drops the last two characters, so entries giving numbers 15 and 16 show
                    // "...: 15, 16"; with an empty list the ": " after the text is removed.
                    if (message.Length > 1) message = message.Substring(0, message.Length - 2);
                    AppLogic.ShowInformationMessage(message);
                }
                catch (Exception ex)
                {
                    AppLogic.HandleException(ex);
                }
                finally
                {
                    // The reload runs after success, after the null-result return and after an
                    // exception, so the pending head codes and Post button always match the
                    // server.
                    OnReload_Pressed(false);
                }
            }
        }

        private void SetPostButtonVisibility()
        {
            // When multi-item transfers are off, neither the head codes nor the Post button are
            // touched.
            if (!MultiItemStockTransfersEnabled) return;
            using (var services = new LMSServices())
            {
                myPendingHeadCodes = services.Services.GetHeadCodesForStockTransfers(AppLogic.BLRequestCtx, AppLogic.Me.Employee.EmployeeID);
                if (myPendingHeadCodes != null && myPendingHeadCodes.Count > 0)
                {
                    Screen.ShowPostButton();
                }
                else
                {
                    Screen.HidePostButton();
                }
            }
        }

        /// <summary>
        /// Receives notification that the focus moved within the repeater
        /// </summary>
        /// <param name="binLocationStock">Focused item (WH/bin/item)</param>
        public override void OnFocused_Changed(BinLocationStock binLocationStock)
        {
            // Ignores focus moves while a quantity screen is open, so the chosen stock is not
            // overwritten.
            if (myIsLocationChangeBlocked) return;
            AppLogic.Me.SelectedBinLocationStockForTransfer = binLocationStock;
        }
    }
}
