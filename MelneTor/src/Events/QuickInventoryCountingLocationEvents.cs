/*
 * Runs the location step of quick inventory counting for the selected counting document. The user
 * enters a bin location or a warehouse, and OnTextWHBinLocation_Validating resolves it into
 * myBinLocation and AppLogic.SelectedWarehouse. OnCount_Pressed then opens the quantities screen
 * with those codes. OnReload loads the bin codes known for the document into myLastBinCodes, which
 * validation checks when restricted-zone handling is configured.
 */
#region Usings

using BLServicesBaseInterfaces;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using System;
using System.Collections.Generic;

#endregion

namespace MelneTor.Events
{
    public class QuickInventoryCountingLocationEvents : EventsBase
    {
        #region Properties

        protected IQuickInventoryCountingLocationScreen Screen
        {
            get => (IQuickInventoryCountingLocationScreen)base.Screen;
            set => base.Screen = value;
        }

        #endregion

        public override void OnActivate()
        {
            base.OnActivate();

            // Invariant culture keeps the document number free of culture-specific digit grouping.
            Screen.SetDocumentNumber(AppLogic.SelectedInventoryCountingDocument.DocNum.ToString(
                System.Globalization.CultureInfo.InvariantCulture));
            Screen.SetRemarks(AppLogic.SelectedInventoryCountingDocument.Comments);
            if (AppLogic.SelectedWarehouse == null)
            {
                Screen.ClearWHBinLocation();
            }
            else
            {
                // A remembered warehouse is prefilled only when it is not bin-activated, since
                // such a warehouse cannot be counted without a bin.
                if (!AppLogic.SelectedWarehouse.BinActivated)
                {
                    Screen.SetWHBinLocation(AppLogic.SelectedWarehouse.WarehouseCode);
                }
            }

            OnReload();
        }

        public void OnReload()
        {
            try
            {
                Screen.SetCursorToWait();

                using (var s = new LMSServices())
                {
                    // The dictionary is keyed by bin code, and validation uses those keys to
                    // restrict which bins can be entered.
                    myLastBinCodes = s.Services.GetBinLocationsForQuickCounting(AppLogic.BLRequestCtx,
                        AppLogic.SelectedInventoryCountingDocument.DocEntry, AppLogic.Me.Employee.BranchId);
                    Screen.FillCountedStocks(myLastBinCodes);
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

        public void OnCount_Pressed()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            // Validation always runs with countPressed true here, so the typed text is looked up
            // again and the selected warehouse is set from it.
            if (!OnTextWHBinLocation_Validating(Screen.GetWHBinLocationText(), true))
            {
                return;
            }

            if (AppLogic.SelectedWarehouse == null)
            {
                AppLogic.ShowErrorMessage(
                    AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("WarehouseOrBinLocationShort"));
                return;
            }

            // Passes the warehouse and the bin code; the bin code is null when a plain warehouse
            // was entered.
            AppLogic.NewQuickInventoryCountingQuantitiesScreen(AppLogic.SelectedWarehouse.WarehouseCode,
                myBinLocation?.BinLocationCode);
        }

        public void OnBack_Pressed()
        {
            // Clears the warehouse so the next activation does not prefill it.
            AppLogic.SelectedWarehouse = null;
            Screen.CloseScreen();
        }

        public void OnWHBinLocation_CFL_Click()
        {
            OpenWarehouseSelection(false, true);
        }

        /// <summary>
        /// Resets the bin and warehouse selection first, so every failing path leaves neither set.
        /// With countPressed false it returns false right after that reset and does no lookup.
        /// </summary>
        public bool OnTextWHBinLocation_Validating(string locationText, bool countPressed)
        {
            myBinLocation = null;
            AppLogic.SelectedWarehouse = null;

            if (!countPressed)
            {
                return false;
            }

            try
            {
                if (string.IsNullOrEmpty(locationText))
                {
                    Screen.ClearWHBinLocation();
                    if (countPressed)
                    {
                        AppLogic.ShowErrorMessage(
                            AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("WarehouseOrBinLocationShort"));
                    }

                    return false;
                }

                // The text is tried as a bin location first and only as a warehouse when no bin
                // matches.
                BinLocation binLocation = GetBinLocation(locationText);
                if (binLocation == null)
                {
                    Warehouse warehouse = GetWarehouse(locationText);
                    if (warehouse == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationOrWarehouseIDNotFound", locationText)
                        );
                        Screen.FocusOnWHBinLocation();
                        return false;
                    }

                    // A bin-activated warehouse is rejected because counting it needs a specific
                    // bin.
                    if (warehouse.BinActivated)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIsBinActivated", locationText));
                        Screen.FocusOnWHBinLocation();
                        return false;
                    }

                    AppLogic.SelectedWarehouse = warehouse;
                    return true;
                }

                // With restriction on, a bin counts only if it was among the codes from the last
                // OnReload; before any successful load every bin is refused.
                if (AppLogic.Configuration.RestrictedZoneHandlingInQuickCounting)
                {
                    if (myLastBinCodes == null || !myLastBinCodes.ContainsKey(binLocation.BinLocationCode))
                    {
                        AppLogic.ShowErrorMessage(
                            AppLogic.TranslateText("BinsAreRestrictedMustSelectFromList", binLocation.BinLocationCode));
                        Screen.FocusOnWHBinLocation();
                        return false;
                    }
                }

                // Shown as "code * description", or just the code when the description is empty.
                Screen.SetWHBinLocation(binLocation.BinLocationCode + (
                    !string.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : string.Empty));
                myBinLocation = binLocation;
                // The warehouse is derived from the bin's own warehouse code, so the two
                // selections stay consistent.
                AppLogic.SelectedWarehouse = GetWarehouse(binLocation.WarehouseCode);
                return true;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return false;
            }
        }

        #region Fields

        private BinLocation myBinLocation;
        private Dictionary<string, bool> myLastBinCodes;

        #endregion
    }
}
