/*
 * Drives the inventory counting location screen. On activation it shows the selected counting
 * document's number and remarks, and it fills in the location field for a warehouse that does not
 * use bins. Entered text is matched first as a bin location and then as a warehouse. The match is
 * stored in AppLogic.SelectedWarehouse and myBinLocation, which Count then passes to the
 * quantities screen. In demo mode, a successful validation opens that screen directly.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using BXMobileClientFramework;
using MelneTor.Screens;
using BXMobileLMSData;

namespace MelneTor.Events
{
    public class InventoryCountingLocationEvents : EventsBase
    {
        /// <summary>
        /// Hides the base Screen with the typed interface. The cast fails at runtime if the base
        /// screen does not implement it.
        /// </summary>
        protected new IInventoryCountingLocationScreen Screen
        {
            get { return (IInventoryCountingLocationScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Bin found by the last validation. It is null when the text matched a plain warehouse or
        /// validation failed.
        /// </summary>
        private BinLocation myBinLocation;

        public override void OnActivate()
        {
            base.OnActivate();
            Screen.SetDocumentNumber(AppLogic.SelectedInventoryCountingDocument.DocNum.ToString(CultureInfo.InvariantCulture));
            Screen.SetRemarks(AppLogic.SelectedInventoryCountingDocument.Comments);
            if (AppLogic.SelectedWarehouse == null)
            {
                Screen.ClearWHBinLocation();
            }
            else 
            {
                // A bin-activated warehouse leaves the field untouched, because counting there
                // needs a specific bin.
                if (!AppLogic.SelectedWarehouse.BinActivated)
                {
                    Screen.SetWHBinLocation(AppLogic.SelectedWarehouse.WarehouseCode);
                }
            }
        }

        public void OnCount_Pressed()
        {
            if (!IsServerConnectionAlive()) return;

            // Revalidates the current text with countPressed true. This re-resolves both
            // selections, so a selection from earlier input is never reused.
            if (!OnTextWHBinLocation_Validating(Screen.GetWHBinLocationText(), true)) return;
            // Validation can succeed through the bin branch even when the lookup of the bin's
            // warehouse code returns null.
            if (AppLogic.SelectedWarehouse == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("WarehouseOrBinLocationShort"));
                return;
            }
            AppLogic.NewInventoryCountingQuantitiesScreen(AppLogic.SelectedWarehouse.WarehouseCode, myBinLocation == null ? null : myBinLocation.BinLocationCode);
        }

        public void OnBack_Pressed()
        {
            // Clears the selection so the next activation starts with an empty field.
            AppLogic.SelectedWarehouse = null;
            Screen.CloseScreen();
        }

        public void OnWHBinLocation_CFL_Click()
        {
            OpenWarehouseSelection(false, true);
        }

        public bool OnTextWHBinLocation_Validating(string locationText, bool countPressed)
        {
            // Both selections are reset first, so every failing path below leaves nothing
            // selected.
            myBinLocation = null;
            AppLogic.SelectedWarehouse = null;

            // Outside a Count press, validation only resolves in demo mode. Otherwise it returns
            // false with the selections already cleared.
            if (!countPressed && !AppLogic.DemoMode) return false;

            try
            {
                if (string.IsNullOrEmpty(locationText))
                {
                    Screen.ClearWHBinLocation();
                    if (countPressed)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("WarehouseOrBinLocationShort"));
                    }
                    return false;
                }

                BinLocation oBinLocation;
                Warehouse oWarehouse;
                // Bins are tried before warehouses, so text that matches both resolves as a bin.
                oBinLocation = GetBinLocation(locationText);

                if (oBinLocation == null)
                {
                    oWarehouse = GetWarehouse(locationText);

                    if (oWarehouse == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationOrWarehouseIDNotFound", locationText));
                        Screen.FocusOnWHBinLocation();
                        return false;
                    }
                    // A bin-activated warehouse cannot be counted as a whole and must be entered
                    // through one of its bins.
                    if (oWarehouse.BinActivated)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIsBinActivated", locationText));
                        Screen.FocusOnWHBinLocation();
                        return false;
                    }
                    AppLogic.SelectedWarehouse = oWarehouse;

                    if (AppLogic.DemoMode)
                    {
                        // myBinLocation is still null in this branch, so the quantities screen
                        // gets only the warehouse code.
                        AppLogic.NewInventoryCountingQuantitiesScreen(AppLogic.SelectedWarehouse.WarehouseCode, myBinLocation == null ? null : myBinLocation.BinLocationCode);
                    }
                    return true;
                }

                // Shows the bin code followed by " * " and its description. For example, bin 01-A
                // with description Top shows "01-A * Top", and an empty description shows just
                // "01-A".
                Screen.SetWHBinLocation(oBinLocation.BinLocationCode + (string.IsNullOrEmpty(oBinLocation.Description) ? string.Empty : " * " + oBinLocation.Description));
                myBinLocation = oBinLocation;

                AppLogic.SelectedWarehouse = GetWarehouse(oBinLocation.WarehouseCode);

                if (AppLogic.DemoMode)
                {
                    AppLogic.NewInventoryCountingQuantitiesScreen(AppLogic.SelectedWarehouse.WarehouseCode, myBinLocation == null ? null : myBinLocation.BinLocationCode);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any lookup or screen error is reported through HandleException, and the method
                // returns false.
                AppLogic.HandleException(ex);
                return false;
            }
        }

    }
}
