/*
 * Lets the user pick a target warehouse, or a bin within one, for the pick lists it was given,
 * then posts stock transfers for those lists. OnTextWHBinLocation_Validating resolves the typed
 * text first as a bin and then as a warehouse. It stores the result in myBinLocation and in the
 * shared AppLogic.SelectedWarehouseTo. OnChooseLocation_Click reads both values, merges the
 * screen's customization fields into the user-field dictionary and calls
 * PostInventoryTransfersForPickLists. It then reports the document numbers of the transfers that
 * were created.
 */
using System;
using System.Collections.Generic;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    public class PickingTransferTargetSelectionEvents : EventsBase
    {
        /// <summary>
        /// Bin chosen as the transfer target. It stays null when a plain warehouse was entered, and
        /// int.MinValue is sent in its place.
        /// </summary>
        private BinLocation myBinLocation = null;
        private List<int> myPickEntries = null;
        /// <summary>
        /// The caller's dictionary is kept by reference, so the customization values merged in
        /// later also change the caller's copy.
        /// </summary>
        private Dictionary<string, object> myUserFields = null;

        protected new IPickingTransferTargetSelectionScreen Screen
        {
            get { return (IPickingTransferTargetSelectionScreen)base.Screen; }
            set { base.Screen = value; }
        }

        public PickingTransferTargetSelectionEvents(List<int> pickEntries, Dictionary<string, object> userFields)
        {
            myPickEntries = pickEntries;
            myUserFields = userFields;
        }

        #region Event handlers

        public override void OnActivate()
        {
            base.OnActivate();

            // The target warehouse is shared through AppLogic, so one chosen on another screen is
            // shown here on activation.
            if (AppLogic.SelectedWarehouseTo != null)
            {
                Screen.SetWHBinLocation(AppLogic.SelectedWarehouseTo.WarehouseCode);
            }
            else
            {
                Screen.ClearWHBinLocation();
            }
        }

        public void OnChooseLocation_Click()
        {
            // Posting is blocked when there is no target warehouse, or when that warehouse uses
            // bins and no bin has been chosen.
            if ((AppLogic.SelectedWarehouseTo == null) || (AppLogic.SelectedWarehouseTo != null && AppLogic.SelectedWarehouseTo.BinActivated && myBinLocation == null))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidToLocationFirst"));
                return;
            }

            try
            {
                using (LMSServices serv = new LMSServices())
                {
                   var customizationValues = Screen.Customization_GetFieldValues();
                   // A screen value with the same key as an existing user field overwrites it. New
                   // keys are added.
                   foreach(var key in customizationValues.Keys)
                   {
                       myUserFields[key] = customizationValues[key];
                   }
                  
                    List<int> preparedTransfers = serv.Services.PostInventoryTransfersForPickLists(AppLogic.BLRequestCtx, myPickEntries, AppLogic.Me.Employee.EmployeeID, AppLogic.SelectedWarehouseTo.WarehouseCode, myBinLocation != null ? myBinLocation.InternalNumber : int.MinValue, myUserFields, AppLogic.Me.Employee.BranchId);

                    // A null or empty list means the service created no transfers. The screen then
                    // stays open so the user can retry.
                    if (preparedTransfers == null || preparedTransfers.Count == 0)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("NoStockTransfersHaveBeenCreated"));
                    }
                    else
                    {
                        string message = AppLogic.TranslateText("SuccessfullyPostedStockTransfers") + ": ";
                        foreach (int transferEntry in preparedTransfers)
                        {
                            string docNumber = serv.Services.GetDocNumber(AppLogic.BLRequestCtx, transferEntry, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer));
                            message += docNumber + ", ";
                        }

                        // Each document number is followed by ", ". For example, "Posted: 12, 13,
                        // " is cut by two characters to "Posted: 12, 13".
                        if (message.Length > 1)
                        {
                            // Removing last ','
                            message = message.Substring(0, message.Length - 2);
                        }

                        AppLogic.ShowInformationMessage(message);
                        Screen.CloseScreen();
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        public void OnCancel_Click()
        {
            // Cancelling also clears the shared target warehouse, so the next screen does not
            // inherit it.
            AppLogic.SelectedWarehouseTo = null;
            Screen.CloseScreen();
        }

        public void OnTextWHBinLocation_Validating(string locationText)
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            // Both selections are reset before the lookup, so a failed or empty entry leaves no
            // target selected.
            myBinLocation = null;
            AppLogic.SelectedWarehouseTo = null;

            try
            {
                if (string.IsNullOrEmpty(locationText))
                {
                    Screen.ClearWHBinLocation();
                    return;
                }

                // The text is tried as a bin code first and falls back to a warehouse code only
                // when no bin matches.
                BinLocation location = GetBinLocation(locationText);
                if (location == null)
                {
                    Warehouse warehouse = GetWarehouse(locationText);
                    if (warehouse == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationOrWarehouseIDNotFound", locationText));
                        Screen.FocusOnWHBinLocation();
                    }
                    else
                    {
                        // A plain warehouse leaves myBinLocation null. This passes the posting
                        // check only if the warehouse does not use bins.
                        AppLogic.SelectedWarehouseTo = warehouse;
                    }
                }
                else
                {
                    Screen.SetWHBinLocation(location.BinLocationCode + (!String.IsNullOrEmpty(location.Description) ? " * " + location.Description : String.Empty));
                    myBinLocation = location;
                    // When a bin is entered, the warehouse is derived from the bin's own
                    // WarehouseCode.
                    AppLogic.SelectedWarehouseTo = GetWarehouse(location.WarehouseCode);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        public void OnTextWHBinLocation_CFLClick()
        {
            OpenWarehouseSelection(true, true);
        }

        #endregion
    }
}
