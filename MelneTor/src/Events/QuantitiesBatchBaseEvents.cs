/*
 * Base event handling for screens where a user enters batch-tracked quantities against a
 * warehouse, an optional bin location, a batch number and a unit of measure. Derived classes
 * implement the screen-specific button and validation handlers. This class keeps the shared entry
 * state in protected fields and pushes every change to the screen through the typed Screen
 * property. Quantities come from typed text, a decoded batch barcode or an item barcode. Lines
 * already entered are summed from myBinLocationStocks, and QuantitiesAvailable asks the server
 * whether enough stock remains before it is taken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    public abstract class QuantitiesBatchBaseEvents : EventsBase
    {
        /// <summary>
        /// Both dates start at Util.NULL_Date and are replaced only by barcode dates whose year is
        /// after 1900.
        /// </summary>
        protected DateTime myExpiryDate = Util.NULL_Date;
        protected DateTime myProductionDate = Util.NULL_Date;
        protected BinLocation myBinLocation = null;
        protected string myBatchNumber = null;
        /// <summary>
        /// Assign through the Quantity property rather than this field, so the screen text stays in
        /// step with the value.
        /// </summary>
        protected decimal myQuantity = 0;
        protected Warehouse myWarehouse = null;
        /// <summary>
        /// Stock lines already entered on this screen; may be null, and every reader below treats
        /// null as an empty list.
        /// </summary>
        protected List<BinLocationStockBatch> myBinLocationStocks = null;
        protected BinLocationStockBatch mySelectedBinLocationStock = null;
        /// <summary>
        /// While true, OnFocused_Changed does not copy the focused row into the fields; it only
        /// resets the quantity.
        /// </summary>
        protected bool myPreventFocusChange = false;
        protected bool myFirstActivation = true;

        /// <summary>
        /// Hides the base Screen with a typed view; the cast throws InvalidCastException if the
        /// base screen does not implement IQuantitiesBatchBaseScreen.
        /// </summary>
        protected new IQuantitiesBatchBaseScreen Screen
        {
            get { return (IQuantitiesBatchBaseScreen)base.Screen; }
            set { base.Screen = value; }
        }

        public override void OnActivate()
        {
            base.OnActivate();
        }
        public abstract string UoM { get; }
        public abstract void OnReload();
        public abstract void OnButtonAdd_Click();
        public abstract void OnButtonUpdate_Click();
        public abstract void OnButtonDone_Click();
        public abstract void OnTextUoM_Pressed();
        public abstract bool OnTextBatch_Validating(string batchNumber);
        public abstract void OnTextQuantity_Validating(string text);
        
        protected decimal Quantity
        {
            get { return myQuantity; }
            // Every assignment, including the resets to 0 below, also rewrites the quantity text
            // on the screen.
            set
            {
                myQuantity = value;
                Screen.SetQuantity(GetStringFromQuantity(myQuantity));
            }
        }
        /// <summary>
        /// Returns the first entered line with the same warehouse, the same batch ignoring case,
        /// the same bin when the warehouse uses bins, and the current UoM. A line with a blank UoM
        /// matches any unit. Once the list exists, myWarehouse and myBatchNumber must be set, and
        /// myBinLocation too for bin-activated warehouses, or the lambda throws
        /// NullReferenceException.
        /// </summary>
        protected virtual BinLocationStockBatch GetBinStockIfAlreadyAdded()
        {
            if (myBinLocationStocks == null)
                return null;
            
            return myBinLocationStocks.FirstOrDefault(stock =>
                 stock.WarehouseCode == myWarehouse.WarehouseCode &&
                 stock.BatchNumber.ToLower() == myBatchNumber.ToLower() &&
                 (!myWarehouse.BinActivated || stock.BinLocationCode == myBinLocation.BinLocationCode) &&
                 (stock.UoM == UoM || String.IsNullOrEmpty(stock.UoM)));
        }

        public BinLocationStockBatch SelectedBinLocationStock
        {
            get { return mySelectedBinLocationStock; }
        }

        /// <summary>
        /// Sums on-hand quantity of every entered line for the current batch across all warehouses,
        /// bins and units, using ordinal ignore-case comparison. Math.Round uses banker's rounding
        /// by default, so with 2 decimal digits a sum of 2.345 becomes 2.34.
        /// </summary>
        protected decimal SelectedQuantity
        {
            get
            {
                decimal result = 0;
                if (myBinLocationStocks != null)
                {
                    result = myBinLocationStocks.Where(row => String.Equals(row.BatchNumber, myBatchNumber, StringComparison.OrdinalIgnoreCase)).Sum(row => row.OnHandQuantity);
                }
                return Math.Round(result, Util.NFI.NumberDecimalDigits);
            }
        }

        /// <summary>
        /// Same rounding as SelectedQuantity but over every entered line, whatever its batch.
        /// </summary>
        protected decimal TotalSelectedQuantity
        {
            get
            {
                decimal result = 0;
                if (myBinLocationStocks != null)
                {
                    result = myBinLocationStocks.Sum(row => row.OnHandQuantity);
                }
                return Math.Round(result, Util.NFI.NumberDecimalDigits);
            }
        }

        /// <summary>
        /// Filters like GetBinStockIfAlreadyAdded but sums all matches, and matches units more
        /// strictly: a blank line UoM matches only when the current UoM is also blank. Example with
        /// current UoM "Box" and lines Box 5 and blank 3: false gives 5, true gives 8.
        /// </summary>
        protected virtual decimal GetSelectedQuantity(bool ignoreUoM)
        {
            if (myBinLocationStocks == null)
                return 0;

            var userStock = myBinLocationStocks
                .Where(stock =>
                 stock.WarehouseCode == myWarehouse.WarehouseCode &&
                 stock.BatchNumber.ToLower() == myBatchNumber.ToLower() &&
                 (!myWarehouse.BinActivated || stock.BinLocationCode == myBinLocation.BinLocationCode) &&
                 (ignoreUoM || UoM == stock.UoM || (String.IsNullOrEmpty(UoM) && String.IsNullOrEmpty(stock.UoM))))
                .ToList();

            if (userStock != null)
                return userStock.Sum(stock => stock.OnHandQuantity);

            return 0;
        }

        /// <summary>
        /// Acts only when the last decoded barcode is a batch barcode; otherwise nothing changes. A
        /// date with year 1900 or earlier counts as absent and keeps the existing value.
        /// </summary>
        protected void FillFieldsByGS1128()
        {
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                myBatchNumber = AppLogic.Me.BarCodeDecoded.BatchNumber;
                if (AppLogic.Me.BarCodeDecoded.ExpiryDate.Year > 1900)
                    myExpiryDate = AppLogic.Me.BarCodeDecoded.ExpiryDate;
                if (AppLogic.Me.BarCodeDecoded.ProductionDate.Year > 1900)
                    myProductionDate = AppLogic.Me.BarCodeDecoded.ProductionDate;

                Screen.SetBatch(myBatchNumber);
                // Setting the property also writes the barcode quantity to the screen.
                Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
            }
        }

        /// <summary>
        /// Derived classes return true to have ResetBinLocationField preselect the warehouse's
        /// first receiving bin.
        /// </summary>
        protected virtual bool PrefillBinLocation
        {
            get { return false; }
        }

        /// <summary>
        /// Checks run in order: no warehouse clears the field, a warehouse without bins disables it
        /// for that warehouse code, otherwise it is enabled. It is then either cleared or filled
        /// with the first receiving bin. Only the prefill branch sets myBinLocation.
        /// </summary>
        protected virtual void ResetBinLocationField()
        {
            if (myWarehouse == null)
            {
                Screen.ClearBinLocation();
                return;
            }
            if (!myWarehouse.BinActivated)
            {
                Screen.DisableBinLocation(myWarehouse.WarehouseCode);
                return;
            }
            Screen.EnableBinLocation();
            if (!PrefillBinLocation)
            {
                Screen.ClearBinLocation();
                return;
            }
            if (myWarehouse.ReceivingBinLocations != null && myWarehouse.ReceivingBinLocations.Count > 0)
            {
                var code = myWarehouse.ReceivingBinLocations[0].BinLocationCode;
                Screen.SetBinLocation(code);
                myBinLocation = GetBinLocation(code);
            }
            else
                Screen.ClearBinLocation();
        }

        /// <summary>
        /// Runs two checks with the server, and the first that fails shows its message and returns
        /// false. First, stock available for the current bin minus stock prepared for other
        /// document lines must cover the need. Second, the batch's warehouse-wide available stock
        /// minus its allocations must cover it. The given document entry, line and type are passed
        /// as exclusions. Example: available 10, prepared 4, needed 7 fails because 6 &lt; 7.
        /// </summary>
        protected bool QuantitiesAvailable(decimal neededQty, string itemCode, string whCode, int excludeDocEntry, int excludeDocLine, int excludeDocType)
        {
            try
            {
                // Rounded to the same digits as the stock sums, so tiny fractions do not tip the
                // comparison.
                neededQty = Math.Round(neededQty, Util.NFI.NumberDecimalDigits);
                // Validate quantity against available stock quantity
                using (var services = new LMSServices())
                {
                    #region Stock on hand per batch

                    var batch = services.Services.GetBatch(AppLogic.BLRequestCtx, itemCode, myBatchNumber);
                    // Without a batch record neither check can run.
                    if (batch == null)
                    {
                        // Batch not found, show error and return
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BatchIDNotFound",myBatchNumber));
                        return false;
                    }

                    // Get available stock during most recent scanning for current bin, whse and item
                    decimal availableQty = services.Services.GetAvailableBatchStockQuantity(AppLogic.BLRequestCtx, 
                        myBinLocation != null ? myBinLocation.InternalNumber : int.MinValue, whCode, itemCode, batch.BatchNumber, AppLogic.Me.Employee.BranchId);

                    // Get total prepared stock for document lines of diff document type (eg. mapped pur/trans problem in whse?),
                    // this doesn't apply when scanning in dispatch screen, because scanning out from same bin could have only been possible
                    // if there would be available stock because this physically exists in the bin - and if that's true then there should be
                    // no access to such stock for other users/doc lines
                    decimal preparedQty = services.Services.GetPreparedBatchStockQuantity(AppLogic.BLRequestCtx, myBinLocation != null? myBinLocation.InternalNumber : int.MinValue,
                        whCode, itemCode, batch.BatchNumber, excludeDocEntry, excludeDocLine, excludeDocType);

                    if (availableQty - preparedQty < neededQty)
                    {
                        // Not enough stock in bin with current whse+batch for this item, report actual stock, prepared stock, etc.
                        string errText;
                        // The detailed message is used only when other lines hold prepared stock;
                        // otherwise only the available quantity is reported.
                        if (preparedQty > 0)
                            errText = AppLogic.TranslateText("NotEnoughStockForItem", itemCode, availableQty, preparedQty, availableQty - preparedQty, neededQty);
                        else
                            errText = AppLogic.TranslateText("NotEnoughCurrentStockForItem", itemCode, availableQty);

                        AppLogic.ShowErrorMessage(errText); // Not enough stock
                        return false;
                    }

                    #endregion

                    #region Total Sotck on hands of allocated batch stock

                    // Get total available batch stocks 
                    // by document item you are checking.
                    decimal availableBatchStockQty = services.Services.GetAvailableBatchStockQuantity(AppLogic.BLRequestCtx, int.MinValue,
                        whCode, itemCode, batch.BatchNumber, AppLogic.Me.Employee.BranchId);

                    // Get total allocated batch stocks for document lines of diff document type (eg. mapped pur/trans problem in whse?),
                    // this doesn't apply when scanning in dispatch screen, because scanning out from same bin could have only been possible
                    // if there would be available stock because this physically exists in the bin - and if that's true then there should be
                    // no access to such stock for other users/doc lines
                    // Getting the existing allocation for the given batch and sending it to client
                    Dictionary<int, decimal> allocatedStocksDetails = batch != null ? services.Services.GetAllocatedBatchStocks(AppLogic.BLRequestCtx, whCode, itemCode, batch.SysNumber, excludeDocEntry, excludeDocLine, excludeDocType) : null;

                    // Getting the total allocated value.
                    decimal preparedBatchStockQty = (allocatedStocksDetails != null && allocatedStocksDetails.Count > 0) ? allocatedStocksDetails.Values.Sum() : 0;

                    // Allocation keys are line numbers, listed in the message for the user.
                    if (availableBatchStockQty - preparedBatchStockQty < neededQty)
                    {
                        // Not enough allocated stock in bin with current whse+item+batch for this item, report actual stock, prepared stock, etc.
                        string linesNos = string.Empty;

                        if (allocatedStocksDetails != null && allocatedStocksDetails.Count > 0)
                        {
                            foreach (int lineNo in allocatedStocksDetails.Keys)
                            {
                                linesNos += lineNo + ", ";
                            }

                            // Updating the string to remove last delimiter.
                            if (linesNos.Length > 1)
                            {
                                // Removes the trailing ", ", so keys 3 and 7 give "3, 7".
                                linesNos = linesNos.Substring(0, linesNos.Length - 2);
                            }
                        }
                        
                        // Notify user.
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughAllocatedStockForItem", itemCode, availableQty, preparedBatchStockQty, linesNos));
                        return false;
                    }

                    #endregion
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including one from the services, is reported and treated as not
                // enough stock.
                AppLogic.HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// The quantity is reset to 0 first, so empty text, an undecodable value or a rejected
        /// barcode all leave 0. A batch barcode must list the item's code and supplies its own
        /// quantity. An item barcode sets its unit, if any, and a quantity of 1. Any other text is
        /// read as a number.
        /// </summary>
        protected void OnTextQuantity_Validating(string text, Item item)
        {
            Quantity = 0;
            if (String.IsNullOrEmpty(text))
                return;

            AppLogic.Me.BarCodeDecoded = this.DecodeBarCode(text);
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                // Rejects a batch barcode for a different item instead of taking its quantity.
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(item.ItemCode))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                    Quantity = 0;
                    return;
                }
                Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                return;
            }
            if (AppLogic.Me.BarCodeDecoded != null)
            {
                UoM uom;
                if (BarCodeExistsForItem(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", out uom))
                {
                    if (uom != null)
                    {
                        // The scanned barcode's unit replaces the selected unit-of-measure group
                        // details and the unit shown on screen.
                        AppLogic.SelectedUoMGroupDetails = this.GetUoMGroupDetailsByUoM(uom.AbsEntry);
                        Screen.SetUoMText(uom.UoMName);
                    }
                    Quantity = 1;

                    // Complete scanning automatically if user has turned this feature on in configuration
                    if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
                    {
                        // Add pressed will automatically post the quantity
                        this.OnButtonAdd_Click();
                    }
                    return;
                }
                // Not a known barcode for the item, so the text is tried as a typed quantity after
                // normalising the decimal separator.
                text = Util.ReplaceDecimalSeparator(text);
                if (Util.DecimalParseable(text))
                {
                    Quantity = Util.DecimalParse(text);
                }
                else
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotExistForItem", text, item.ItemCode));
                    // Text that is neither barcode nor number leaves 0 and returns focus for
                    // another entry.
                    Quantity = 0;
                    Screen.FocusOnQuantity();
                }
            }
        }

        public void OnPrint_Pressed()
        {
            // Needs a live server connection and a selected row; the label screen gets that row's
            // item, batch, quantity and unit.
            if (!IsServerConnectionAlive())
                return;
            if (mySelectedBinLocationStock == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }
            AppLogic.NewPrintLabelsBatchScreen(mySelectedBinLocationStock.ItemCode, mySelectedBinLocationStock.ItemName,
                mySelectedBinLocationStock.BatchNumber, mySelectedBinLocationStock.OnHandQuantity, mySelectedBinLocationStock.UoM);
        }

        /// <summary>
        /// Clears the shared selection and decoded barcode on AppLogic.Me, so they do not carry
        /// into the next screen, then closes.
        /// </summary>
        public virtual void OnCancel_Clicked()
        {
            AppLogic.Me.SelectedBinLocationCode = null;
            AppLogic.Me.SelectedBatchNumber = null;
            AppLogic.Me.BarCodeDecoded = null;
            Screen.CloseScreen();
        }

        /// <summary>
        /// Clears myBinLocation before the lookup, so a failed or empty entry leaves no bin
        /// selected. Empty input is valid and clears the field.
        /// </summary>
        public virtual bool OnTextBinLocation_Validating(string code)
        {
            try
            {
                myBinLocation = null;
                if (String.IsNullOrEmpty(code))
                {
                    Screen.ClearBinLocation();
                    return true;
                }

                BinLocation binLocation = GetBinLocation(code);
                if (binLocation == null)
                {
                    // Code not found
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound",code));
                    Screen.FocusOnBinLocation();
                    return false;
                }
                // Shows the code followed by " * " and the description when there is one, e.g.
                // "A-01 * Top shelf".
                Screen.SetBinLocation(binLocation.BinLocationCode + (!String.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : String.Empty));
                myBinLocation = binLocation;
                return true;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Copies the focused row into the form: it becomes the selected stock, its unit group
        /// details are loaded, and its bin, batch and special fields are filled and validated on
        /// the screen. The unit text prefers the group detail code over the row's own unit.
        /// Exceptions are reported and not rethrown.
        /// </summary>
        public virtual void OnFocused_Changed(BinLocationStockBatch batchStock)
        {
            try
            {
                if (!myPreventFocusChange && batchStock != null)
                {
                    // The row's item must exist; its UoM group is read without a null check.
                    var item = GetItem(batchStock.ItemCode);
                    AppLogic.SelectedUoMGroupDetails = this.GetUoMGroupDetails(item.UoMGroup, batchStock.UoM);
                    this.mySelectedBinLocationStock = batchStock;
                    Screen.SetUoMText(String.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? batchStock.UoM : SelectedUoMGroupDetailsUoMCode);
                    Screen.FillAndValidateBinLocation(mySelectedBinLocationStock.BinLocationCode);
                    Screen.FillAndValidateBatchNumber(mySelectedBinLocationStock.BatchNumber);
                    Screen.FillSpecialFields(mySelectedBinLocationStock);
                }
                else
                {
                    // We need the quantity after focus was removed otherwise the whole thing (for example bar code scanning)
                    // will not work because the logic checks if focus was changed recorded - so post stock will not be called
                    if (AppLogic.Me.BarCodeDecoded == null || AppLogic.Me.BarCodeDecoded.Type != VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                        Quantity = 0;
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }
    }
}
