/*
 * Forms the abstract base for screens where quantities of an item are entered against warehouses
 * and bin locations, keeping a list of stock rows already added. Subclasses supply the UoM and
 * implement reload, add, update, done and the UoM and quantity handlers. This class matches rows
 * by warehouse, bin and UoM, turns typed numbers or scanned barcodes into a quantity, sets up the
 * bin field, checks server stock availability and prints labels for the selected row. Scan results
 * live in the shared AppLogic.Me.BarCodeDecoded, which cancelling clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using MelneTor.Screens;

namespace MelneTor.Events
{
    public abstract class QuantitiesNormalBaseEvents : EventsBase
    {
        #region Properties

        new protected IQuantitiesNormalBaseScreen Screen
        {
            get { return (IQuantitiesNormalBaseScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Setting the value also writes its formatted text to the screen, so every assignment here
        /// updates the display.
        /// </summary>
        protected decimal Quantity
        {
            get
            {
                return myQuantity;
            }
            set
            {
                myQuantity = value;
                Screen.SetQuantity(GetStringFromQuantity(myQuantity));
            }
        }

        /// <summary>
        /// Selected bin location stock
        /// </summary>
        public BinLocationStockNormal SelectedBinLocationStock
        {
            get { return mySelectedBinLocationStock; }
        }

        /// <summary>
        /// Sums OnHandQuantity over all rows regardless of warehouse, bin or UoM, rounded to the
        /// configured decimal digits; 0 when there is no list.
        /// </summary>
        protected decimal TotalSelectedQuantity
        {
            get
            {
                decimal result = 0m;

                if (myBinLocationStocks != null)
                    result = myBinLocationStocks.Sum(row => row.OnHandQuantity);

                return Math.Round(result, Util.NFI.NumberDecimalDigits);
            }
        }

        public abstract string UoM { get; }

        /// <summary>
        /// Subclasses return true to have ResetBinLocationField prefill the warehouse's first
        /// receiving bin.
        /// </summary>
        protected virtual bool PrefillBinLocation
        {
            get { return false; }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Current bin; null after an empty or unknown bin entry.
        /// </summary>
        protected BinLocation myBinLocation;
        protected decimal myQuantity;
        protected Warehouse myWarehouse;

        /// <summary>
        /// Rows added so far; null is treated as no rows.
        /// </summary>
        protected List<BinLocationStockNormal> myBinLocationStocks;
        protected BinLocationStockNormal mySelectedBinLocationStock;
        /// <summary>
        /// When true, OnFocused_Changed treats any focus change as a deselection.
        /// </summary>
        protected bool myPreventFocusChange;
        protected bool myFirstActivation = true;

        #endregion

        #region Public Interface

        public override void OnActivate()
        {
            base.OnActivate();
        }

        public abstract void OnReload();
        public abstract void OnButtonAdd_Click();
        public abstract void OnButtonUpdate_Click();
        public abstract void OnButtonDone_Click();
        public abstract void OnTextUoM_Pressed();
        public abstract void OnTextQuantity_Validating(string text);

        /// <summary>
        /// Returns the first row in the current warehouse, in the current bin when the warehouse
        /// uses bins, whose UoM equals this UoM or is empty. It needs myWarehouse set, and
        /// myBinLocation too when bins are active.
        /// </summary>
        protected virtual BinLocationStockNormal GetBinStockIfAlreadyAdded()
        {
            if (myBinLocationStocks == null)
                return null;

            return myBinLocationStocks.FirstOrDefault(stock =>
            {
                return stock.WarehouseCode == myWarehouse.WarehouseCode &&
                    (myWarehouse.BinActivated ? stock.BinLocationCode == myBinLocation.BinLocationCode : true) &&
                    (stock.UoM == this.UoM || string.IsNullOrEmpty(stock.UoM));
            });
        }

        /// <summary>
        /// Sums rows in the current warehouse and bin. With ignoreUoM every UoM counts; otherwise a
        /// row with an empty UoM matches only when this UoM is also empty. With rows of 5 EA and 3
        /// BOX in one bin, ignoreUoM gives 8 and UoM "EA" gives 5.
        /// </summary>
        protected virtual decimal GetSelectedQuantity(bool ignoreUoM)
        {
            if(myBinLocationStocks == null)
                return 0m;

            List<BinLocationStockNormal> foundStocks = myBinLocationStocks.Where(stock =>
            {
                return stock.WarehouseCode == myWarehouse.WarehouseCode &&
                        (myWarehouse.BinActivated ? stock.BinLocationCode == myBinLocation.BinLocationCode : true) &&
                        (ignoreUoM || UoM == stock.UoM || (string.IsNullOrEmpty(UoM) && string.IsNullOrEmpty(stock.UoM)));
            }).ToList();

            if (foundStocks != null)
                return foundStocks.Sum(stock => stock.OnHandQuantity);
            else
                return 0m;
        }

        /// <summary>
        /// Only a batch barcode sets the quantity; any other decoded type leaves it unchanged.
        /// </summary>
        protected void FillFieldsByGS1128()
        {
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
            }
        }

        /// <summary>
        /// With no warehouse the bin field is cleared. A warehouse without bins disables the field,
        /// passing its code. With bins the field is enabled and either cleared or prefilled with
        /// the first receiving bin, which also sets myBinLocation; clearing here does not reset
        /// myBinLocation.
        /// </summary>
        protected virtual void ResetBinLocationField()
        {
            //Get If Warehouse Has Bin Loc: YES:
            if (myWarehouse != null)
            {
                if (myWarehouse.BinActivated == false)
                {
                    Screen.DisableBinLocation(myWarehouse.WarehouseCode);
                }
                else
                {
                    Screen.EnableBinLocation();

                    if (PrefillBinLocation == false)
                    {
                        Screen.ClearBinLocation();
                    }
                    else
                    {
                        if (myWarehouse.ReceivingBinLocations != null && myWarehouse.ReceivingBinLocations.Count > 0)
                        {
                            string firstBinLocCode = myWarehouse.ReceivingBinLocations[0].BinLocationCode;
                            Screen.SetBinLocation(firstBinLocCode);
                            myBinLocation = GetBinLocation(firstBinLocCode);
                        }
                        else
                            Screen.ClearBinLocation();
                    }
                }
            }
            //NO: Clear Text
            else
            {
                Screen.ClearBinLocation();
            }
        }

        /// <summary>
        /// Checks the needed quantity against two server figures for the bin, or with int.MinValue
        /// when no bin is set: available stock, and stock already prepared by other documents,
        /// excluding the given document line. With 10 available, 4 prepared and 7 needed, the first
        /// check passes but 6 left is less than 7, so it fails. Every failure, including an
        /// exception, shows a message and returns false.
        /// </summary>
        protected bool QuantitiesAvailable(decimal neededQty, string itemCode, string whCode, int excludeDocEntry, int excludeDocLine, int excludeDocType)
        {
            try
            {
                // Rounded to the same precision that quantities are displayed with before
                // comparing.
                neededQty = Math.Round(neededQty, Util.NFI.NumberDecimalDigits);

                using (var svc = new LMSServices())
                {
                    decimal availableQty = svc.Services.GetAvailableNormalStockQuantity(AppLogic.BLRequestCtx,
                        myBinLocation != null ? myBinLocation.InternalNumber : int.MinValue, whCode, itemCode, AppLogic.Me.Employee.BranchId);

                    decimal prepQty = svc.Services.GetPreparedNormalStockQuantity(AppLogic.BLRequestCtx,
                        myBinLocation != null ? myBinLocation.InternalNumber : int.MinValue, whCode, itemCode, excludeDocEntry, excludeDocLine, excludeDocType);

                    decimal currentQty = availableQty - prepQty;

                    if (availableQty < neededQty)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughCurrentStockForItem", itemCode, availableQty));
                        return false;
                    }

                    if (currentQty < neededQty)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughAvailableStockForItem", itemCode, availableQty, 0, prepQty, currentQty, neededQty));
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return false;
            }
        }

        #endregion

        #region Command events
        
        /// <summary>
        /// Needs a selected row and passes its item, on-hand quantity and UoM to the label screen.
        /// </summary>
        public void OnPrint_Pressed()
        {
            if (IsServerConnectionAlive() == false)
                return;

            if(mySelectedBinLocationStock == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            //Navigate to "Print labels normal" screen
            AppLogic.NewPrintLabelsNormalScreen(mySelectedBinLocationStock.ItemCode, 
                mySelectedBinLocationStock.ItemName, 
                mySelectedBinLocationStock.OnHandQuantity, 
                mySelectedBinLocationStock.UoM);
        }
               
        /// <summary>
        /// Clears the shared bin code and scan result so the next screen does not pick them up.
        /// </summary>
        public virtual void OnCancel_Clicked()
        {
            AppLogic.Me.SelectedBinLocationCode = null;
            AppLogic.Me.BarCodeDecoded = null;
            Screen.CloseScreen();
        }

        #endregion

        #region TextBox events

        /// <summary>
        /// myBinLocation is cleared first, so an empty, unknown or failing entry leaves no bin. A
        /// known bin is shown as "code * description", or the code alone when there is no
        /// description.
        /// </summary>
        public virtual void OnTextBinLocation_Validating(string code)
        {
            try
            {
                myBinLocation = null;

                if (string.IsNullOrEmpty(code))
                {
                    Screen.ClearBinLocation();
                    return;
                }

                BinLocation binLocation = GetBinLocation(code);
                if (binLocation == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", code));
                    Screen.FocusOnBinLocation();
                    return;
                }
                Screen.SetBinLocation(binLocation.BinLocationCode + (!string.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : string.Empty));

                myBinLocation = binLocation;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Quantity starts at 0 and the text is decoded as a barcode. A batch barcode must list the
        /// selected item's code and supplies the quantity. Another decoded value that is one of the
        /// item's barcodes counts as one unit and switches the UoM; otherwise the text is parsed as
        /// a plain number. When decoding yields null, the quantity stays 0.
        /// </summary>
        protected void OnTextQuantity_Validating(string text, Item item)
        {
            Quantity = 0;

            if (string.IsNullOrEmpty(text))
                return;

            AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);

            //GS1-128:
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(item.ItemCode))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                    Quantity = 0;
                    return;
                }

                Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
            }
            //EAN:
            else if (AppLogic.Me.BarCodeDecoded != null)
            {
                //NUMBER READ SUCCESSFULLY:
                UoM matchingUoM;
                // The null check here cannot be hit inside this branch, so the decoded value is
                // always passed.
                if (BarCodeExistsForItem(item, AppLogic.Me.BarCodeDecoded == null ? "" : AppLogic.Me.BarCodeDecoded.Value, out matchingUoM))
                {
                    if (matchingUoM != null)
                    {
                        AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(matchingUoM.AbsEntry);
                        Screen.SetUoMText(matchingUoM.UoMName);
                    }

                    // One scan counts as one unit of the matched UoM, or of the current UoM when
                    // the barcode names none.
                    Quantity = 1;

                    //Scanned?:
                    if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
                    {
                        // With this setting a scan adds the line at once, and the return skips the
                        // rest of the handler.
                        OnButtonAdd_Click();
                        return;
                    }
                }
                //BARCODE READ FAILED:
                //NOT NUMBER:
                else
                {
                    // Normalises the decimal separator before Util's parse check.
                    text = Util.ReplaceDecimalSeparator(text);

                    if (Util.DecimalParseable(text))
                    {
                        Quantity = Util.DecimalParse(text);
                    }
                    else
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotExistForItem", text, item.ItemCode));
                        Quantity = 0;
                        Screen.FocusOnQuantity();
                        return;
                    }
                }
            }
        }

        #endregion

        #region DataRepeater events

        /// <summary>
        /// On a real selection it loads the row's item and UoM details, stores the row, shows its
        /// UoM and fills and validates its bin. On deselection, or while focus changes are
        /// suppressed, it zeroes the quantity unless a batch barcode supplied it; the stored
        /// selected row is kept either way.
        /// </summary>
        public virtual void OnFocused_Changed(BinLocationStockNormal normalStock)
        {
            try
            {
                //Focus & selection:
                if (myPreventFocusChange == false && normalStock != null)
                {
                    //Get Item:
                    Item item = GetItem(normalStock.ItemCode);

                    //Get UoM Details:
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(item.UoMGroup, normalStock.UoM);

                    //Fill data:
                    mySelectedBinLocationStock = normalStock;

                    // Falls back to the row's own UoM when the group details give no code.
                    Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? normalStock.UoM : SelectedUoMGroupDetailsUoMCode);

                    Screen.FillAndValidateBinLocation(normalStock.BinLocationCode);
                }
                //Deselection:
                else
                {
                    //Reset only when not via barcode:
                    if (AppLogic.Me.BarCodeDecoded == null || AppLogic.Me.BarCodeDecoded.Type != VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                        Quantity = 0;
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        #endregion
    }
}
