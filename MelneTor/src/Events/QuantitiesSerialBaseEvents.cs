/*
 * Base logic for screens that capture serial-numbered stock: it holds the chosen warehouse, bin
 * location and list of serial stock lines, and checks serial availability through LMSServices
 * calls. Derived classes implement reload, done and serial validation. This class adds bin
 * location validation, prefill, line selection, print, delete and cancel. myBinLocation is set by
 * bin validation or prefill and is then read by QuantitiesAvailable and GetBinStockIfAlreadyAdded.
 * mySelectedBinLocationStock is set by OnFocused_Changed and used by print and delete.
 */
using System;
using System.Collections.Generic;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using MelneTor.Screens;
using MelneTor.Events;
using VelmeDor;
using System.Linq;

namespace MelneTor.Events
{
    public abstract class QuantitiesSerialBaseEvents : EventsBase
    {
        #region Constants
        /// <summary>
        /// Fixed unit quantity of one, available to derived classes.
        /// </summary>
        protected const decimal Quantity = 1m;
        #endregion

        #region Attributes
        protected BinLocation myBinLocation;
        protected Warehouse myWarehouse;
        /// <summary>
        /// Serial stock lines captured on the screen; null until filled. Delete sets a line's
        /// OnHandQuantity to zero instead of removing it.
        /// </summary>
        protected List<BinLocationStockSerial> myBinLocationStocks;
        protected BinLocationStockSerial mySelectedBinLocationStock;
        protected bool myPreventFocusChange;
        #endregion

        #region IQuantitiesSerialBaseEvents Members
        public abstract void OnReload();
        public abstract void OnButtonDone_Click();

        public abstract void OnTextSerial_Validating(string serial);
        #endregion

        #region IBaseScreen Members
        /// <summary>
        /// Hides the base Screen with a cast, so base.Screen must implement
        /// IQuantitiesSerialBaseScreen or the getter throws InvalidCastException.
        /// </summary>
        protected new IQuantitiesSerialBaseScreen Screen
        {
            get { return (IQuantitiesSerialBaseScreen)base.Screen; }
            set { base.Screen = value; }
        }
        #endregion

        #region Properties
        public BinLocationStockSerial SelectedBinLocationStock { get { return mySelectedBinLocationStock; } }
        /// <summary>
        /// Sums OnHandQuantity over all lines, so zeroed lines add nothing; for example, lines of
        /// 1, 1 and 0 give 2. It returns 0 when the list is null and rounds to the decimal digits
        /// of Util.NFI.
        /// </summary>
        protected decimal TotalSelectedQuantity
        {
            get
            {
                decimal retVal = 0;
                if (myBinLocationStocks != null)
                {
                    retVal = myBinLocationStocks.Sum(row => row.OnHandQuantity);
                }
                return Math.Round(retVal, Util.NFI.NumberDecimalDigits);
            }
        }
        #endregion

        #region SelectionScreen
        protected bool myFirstActivation = true;

        /// <summary>
        /// Derived classes return true to have ResetBinLocationField prefill the warehouse's first
        /// receiving bin.
        /// </summary>
        protected virtual bool PrefillBinLocation
        {
            get { return false; }
        }

        public override void OnActivate()
        {
            base.OnActivate();
        }

        /// <summary>
        /// Matches on warehouse code and a case-insensitive serial, and on bin code only when the
        /// warehouse uses bins. Once the list exists, myWarehouse must be set, and myBinLocation
        /// must be set for bin-activated warehouses.
        /// </summary>
        protected virtual BinLocationStockSerial GetBinStockIfAlreadyAdded(string serialNumber)
        {
            if (myBinLocationStocks == null)
                return null;

            return myBinLocationStocks.FirstOrDefault(stock => stock.WarehouseCode == myWarehouse.WarehouseCode && stock.SerialNumber.ToLower() == serialNumber.ToLower() && (!myWarehouse.BinActivated || (stock.BinLocationCode == myBinLocation.BinLocationCode)));
        }

        /// <summary>
        /// Shows an error and returns false at the first failing check, or returns true. Any
        /// exception is passed to AppLogic.HandleException and also gives false.
        /// </summary>
        protected bool QuantitiesAvailable(decimal neededQty, string serialNumber, bool onEveryTransaction, string itemCode, string whCode, int docEntry, int docLine, int docType)
        {
            try
            {
                // Rounds to the same precision as TotalSelectedQuantity so that the comparisons
                // below use one scale.
                neededQty = Math.Round(neededQty, Util.NFI.NumberDecimalDigits);
                using (var services = new LMSServices())
                {
                    SerialNumberMaster item = services.Services.GetSerialNumber(AppLogic.BLRequestCtx, itemCode, serialNumber);
                    decimal availableStock;

                    // The serial is not in the serial master.
                    if (item == null)
                    {
                        // If the serial is required on every transaction, an unknown serial is an
                        // error. Otherwise the item must have a master entry for a null serial,
                        // and stock without a serial is checked instead.
                        if (onEveryTransaction)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialIDNotFound", serialNumber));
                            return false;
                        }
                        else
                        {
                            SerialNumberMaster itemEmpty = services.Services.GetSerialNumber(AppLogic.BLRequestCtx, itemCode, null);
                            if (itemEmpty == null)
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughCurrentStockForItem", itemCode, 0));
                                return false;
                            }
                        }
                        // int.MinValue is passed when no bin location is chosen.
                        availableStock = services.Services.GetAvailableEmptySerialStockQuantity(AppLogic.BLRequestCtx, myBinLocation == null ? int.MinValue : myBinLocation.InternalNumber, whCode, itemCode, AppLogic.Me.Employee.BranchId);
                        if (availableStock < neededQty)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughCurrentStockForItem", itemCode, availableStock));
                            return false;
                        }
                        return true;
                    }
                    // Gets SystemSerialNumber
                    int systemSerialNumber = item.SystemSerialNumber;
                    // Allocations are keyed by bin location code and hold quantities; the document
                    // entry, line and type are passed to the service with them.
                    Dictionary<int, decimal> allocatedStocks = item == null ? null : services.Services.GetAllocatedSerialStocks(AppLogic.BLRequestCtx, whCode, itemCode, systemSerialNumber, docEntry, docLine, docType);
                    // An absent or empty allocation result counts as zero.
                    decimal allocatedStockQty = allocatedStocks == null || allocatedStocks.Count <= 0 ? 0 : allocatedStocks.Values.Sum();

                    bool preparedStock = services.Services.IsPreparedSerialStock(AppLogic.BLRequestCtx, itemCode, serialNumber);

                    availableStock = services.Services.GetAvailableSerialStockQuantity(AppLogic.BLRequestCtx, myBinLocation == null ? int.MinValue : myBinLocation.InternalNumber, whCode, itemCode, serialNumber, AppLogic.Me.Employee.BranchId);

                    // The checks run in a fixed order: raw availability, then whether the serial
                    // is already prepared, then availability net of allocations.
                    if (availableStock < neededQty)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughCurrentStockForItem", itemCode, availableStock));
                        return false;
                    }

                    if (preparedStock)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyPrepared", serialNumber));
                        return false;
                    }

                    // For example, available 1, allocated 1 and needed 1 gives 0 < 1, which
                    // rejects the serial.
                    if (availableStock - allocatedStockQty < neededQty)
                    {
                        string binLocations = string.Empty;
                        // Joins the bin codes, then trims the trailing ", ": keys 3 and 7 give "3,
                        // 7, " and then "3, 7".
                        if (allocatedStocks != null && allocatedStocks.Count > 0)
                        {
                            foreach (int binLocCode in allocatedStocks.Keys)
                            {
                                binLocations += binLocCode + ", ";
                            }
                            if (binLocations.Length > 1)
                                binLocations = binLocations.Substring(0, binLocations.Length - 2);
                        }

                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughAllocatedStockForItem", itemCode, availableStock, allocatedStockQty, binLocations));
                        return false;
                    }
                }
                return true;
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
                return false;
            }
        }

        /// <summary>
        /// Only a decoded batch-type barcode fills the serial field, and the serial is only set
        /// here, not validated.
        /// </summary>
        protected void FillFieldsByGS1128()
        {
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == BXMobileLMSData.Enums.VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                Screen.SetSerial(AppLogic.Me.BarCodeDecoded.SerialNumber);
            }
        }

        /// <summary>
        /// With no warehouse the field is cleared. A warehouse without bins disables it. A
        /// warehouse with bins enables it and prefills or clears it.
        /// </summary>
        protected virtual void ResetBinLocationField()
        {
            if (myWarehouse == null)
            {
                Screen.ClearBinLocation();
            }
            else if (!myWarehouse.BinActivated)
            {
                Screen.DisableBinLocation(myWarehouse.WarehouseCode);
            }
            else
            {
                Screen.EnableBinLocation();
                if (PrefillBinLocation)
                {
                    if (myWarehouse.ReceivingBinLocations != null && myWarehouse.ReceivingBinLocations.Count > 0)
                    {
                        string binLocationCode = myWarehouse.ReceivingBinLocations[0].BinLocationCode;
                        Screen.SetBinLocation(binLocationCode);
                        // Sets myBinLocation without going through OnTextBinLocation_Validating,
                        // so no not-found message is shown.
                        myBinLocation = GetBinLocation(binLocationCode);
                    }
                    else
                    {
                        Screen.ClearBinLocation();
                    }
                }
                else
                {
                    Screen.ClearBinLocation();
                }
            }
        }
        #endregion

        #region ButtonEvents
        public void OnPrint_Pressed()
        {
            // Stops silently when the connection check fails.
            if (!IsServerConnectionAlive())
            {
                return;
            }
            // Printing needs a focused line.
            if (mySelectedBinLocationStock == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            // Opens label printing for the selected line's item, serial, quantity and unit of
            // measure.
            AppLogic.NewPrintLabelsSerialScreen(mySelectedBinLocationStock.ItemCode, mySelectedBinLocationStock.ItemName, mySelectedBinLocationStock.SerialNumber, mySelectedBinLocationStock.OnHandQuantity, mySelectedBinLocationStock.UoM);
        }

        public void OnButtonDelete_Clicked()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }
            if (mySelectedBinLocationStock == null || myBinLocationStocks == null || myBinLocationStocks.Count < 1)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            // Marks the line as deleted by zeroing its quantity. OnReload then refreshes the
            // display from the list.
            mySelectedBinLocationStock.OnHandQuantity = 0;

            OnReload();
            // Drops the cached image entry keyed by the line's serial, warehouse, bin and unit of
            // measure.
            this.ImageCache.Remove(mySelectedBinLocationStock.SerialNumber, mySelectedBinLocationStock.WarehouseCode, mySelectedBinLocationStock.BinLocationCode, mySelectedBinLocationStock.UoM);
            // Changes the OK button text to L.Update.
            Screen.SetOKButtonText(L.Update);
        }

        public virtual void OnCancel_Clicked()
        {
            // Clears the bin code and decoded barcode stored on AppLogic.Me so the next screen
            // does not reuse them.
            AppLogic.Me.SelectedBinLocationCode = null;
            AppLogic.Me.BarCodeDecoded = null;
            Screen.CloseScreen();
        }
        #endregion

        #region Fields Validating
        public virtual void OnTextBinLocation_Validating(string code)
        {
            try
            {
                // Cleared first so that an empty or unknown code leaves no bin selected.
                myBinLocation = null;

                if (string.IsNullOrEmpty(code))
                {
                    Screen.ClearBinLocation();
                    return;
                }
                BinLocation binLoc = GetBinLocation(code);
                if (binLoc == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", code));
                    // Focus returns to the bin field so the user can correct the code.
                    Screen.FocusOnBinLocation();
                    return;
                }
                // Shows the code, followed by " * " and the description when one exists, for
                // example "A-01 * Shelf".
                Screen.SetBinLocation(binLoc.BinLocationCode + (!string.IsNullOrEmpty(binLoc.Description) ? " * " + binLoc.Description : string.Empty));
                myBinLocation = binLoc;
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
        }
        #endregion

        public void OnFocused_Changed(BinLocationStockSerial serialStock)
        {
            try
            {
                // A null row is ignored, so the previous selection stays in place.
                if (serialStock != null)
                {
                    mySelectedBinLocationStock = serialStock;
                    Screen.FillSpecialFields(mySelectedBinLocationStock);
                }
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
            }
        }
    }
}
