/*
 * Drives a screen that issues serial-numbered stock to the selected production order line. On
 * activation it loads earlier prepared serial stocks from the server once. After that, scanned
 * serials live only in the in-memory list myBinLocationStocks, alongside the shared fields
 * myWarehouse and myBinLocation. A scan checks the bin, decodes the barcode, rejects duplicates
 * and unavailable serials, appends the serial, reloads the display and may run Done automatically.
 * Done groups serials by bin code and sends them for preparation, or deletes prepared transactions
 * when the list is empty, and only on success calls the cancel handler.
 */
using System;
using MelneTor;
using MelneTor.Screens;
using BXMobileLMSData;
using System.Collections.Generic;
using BXMobileLMSData.Enums;
using System.Linq;

namespace MelneTor.Events
{
    public class IssueForProductionQuantitiesSerialEvents : QuantitiesSerialBaseEvents 
    {
        /// <summary>
        /// Hides the base Screen with a typed view; the getter casts base.Screen, so a screen of
        /// any other type throws InvalidCastException on first access.
        /// </summary>
        protected new IIssueForProductionQuantitiesSerialScreen Screen { get { return (IIssueForProductionQuantitiesSerialScreen)base.Screen; } set { base.Screen = value; } }
        
        #region Event handlers

        public override void OnActivate()
        {
            base.OnActivate();
            // The item is shown as item number and name joined by " * ".
            Screen.SetItem(AppLogic.Me.SelectedProductionOrderLine.ItemNo + " * " + AppLogic.Me.SelectedProductionOrderLine.ItemName);
            // Starts from the order line's warehouse; OnTextBinLocation_Validating may later
            // replace it with the chosen bin's warehouse.
            myWarehouse = GetWarehouse(AppLogic.Me.SelectedProductionOrderLine.Warehouse);
            // Resetting the bin field and the GS1-128 prefill happen only on the first activation,
            // so later activations keep the user's bin choice.
            if (myFirstActivation)
            {
                ResetBinLocationField();
                FillFieldsByGS1128();
            }
            // OnReload must run before myFirstActivation is cleared, because its server fetch
            // depends on that flag being true.
            OnReload();
            myFirstActivation = false;
            if (!string.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
            {
                Screen.SetBinLocation(AppLogic.Me.SelectedBinLocationCode);
                OnTextBinLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
            }
            AppLogic.SelectedItem = null;
            AppLogic.Me.SelectedBinLocationCode = null;
        }

        public override void OnReload()
        {
            try
            {
                Screen.SetCursorToWait();
                using (LMSServices Service = new LMSServices())
                {
                    // The stocks are fetched from the server only on the first activation while the
                    // list is empty. After that, serials scanned or deleted live only in this list
                    // until Done, so a reload must not overwrite them.
                    if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                        myBinLocationStocks = Service.Services.GetMobileTransactionsConvertedToSerialStocks(AppLogic.BLRequestCtx
                            , AppLogic.Me.SelectedProductionOrderLine.DocAbsEntry
                            , AppLogic.Me.SelectedProductionOrderLine.LineNumber
                            , VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder)
                            , VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.IssueForProduction));
                    // A null server result becomes an empty list so Count, Add and the repeater
                    // work. Otherwise entries with zero or negative on-hand quantity are dropped
                    // on every reload.
                    if (myBinLocationStocks == null)
                        myBinLocationStocks = new List<BinLocationStockSerial>();
                    else
                        myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);
                    if (AppLogic.SelectedUoMGroupDetails == null)
                        FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo);
                    Screen.FillDataRepeater(myBinLocationStocks);
                    // The target is OverrideQuantity when it is nonzero, else the remaining
                    // quantity; for example, planned 10 and issued 4 give 6.
                    decimal totalQuantity = AppLogic.OverrideQuantity != 0 ? AppLogic.OverrideQuantity : AppLogic.Me.SelectedProductionOrderLine.PlannedQuantity - AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity;
                    // The selected total comes from the base class's TotalSelectedQuantity, so it
                    // reflects the list just shown.
                    Screen.FillTotalQuantity(totalQuantity, TotalSelectedQuantity, GetUoMCodeForQty());
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Picks the unit label for the totals. With a negative UoMGroup it uses the item's
        /// inventory UoM name, falling back to the line UoM when that is empty. Otherwise it uses
        /// the inventory UoM object's code, or the line UoM when that object is null.
        /// </summary>
        private string GetUoMCodeForQty()
        {
            string UOMCode;
            if (AppLogic.Me.SelectedProductionOrderLine.Item.UoMGroup < 0)
            {
                UOMCode = AppLogic.Me.SelectedProductionOrderLine.Item.InventoryUoMName;
                if (string.IsNullOrEmpty(UOMCode))
                    UOMCode = AppLogic.Me.SelectedProductionOrderLine.UoM;
            }
            else
                UOMCode = AppLogic.Me.SelectedProductionOrderLine.Item.InventoryUoM == null ? AppLogic.Me.SelectedProductionOrderLine.UoM : AppLogic.Me.SelectedProductionOrderLine.Item.InventoryUoM.UoMCode;
            return UOMCode;
        }

        /// <summary>
        /// Each scanned serial adds one unit. In a warehouse without bins the entry gets
        /// int.MinValue and an empty bin code, so all such serials fall into one group in Done.
        /// When bins are active, myBinLocation must be set, which OnTextSerial_Validating checks
        /// first.
        /// </summary>
        protected void AddNewBinLocationStockToMyBinStocks(string serialNumber)
        {
            myBinLocationStocks.Add(new BinLocationStockSerial()
            {
                BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : int.MinValue,
                BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
                ItemCode = AppLogic.Me.SelectedProductionOrderLine.ItemNo,
                ItemName = AppLogic.Me.SelectedProductionOrderLine.ItemName,
                ItemType = ItemType.Serial,
                OnHandQuantity = 1,
                SerialNumber = serialNumber,
                UoM = AppLogic.Me.SelectedProductionOrderLine.UoM,
                WarehouseCode = myWarehouse.WarehouseCode
            });
        }

        public override void OnButtonDone_Click()
        {
            if (!IsServerConnectionAlive())
                return;
            
            try
            {
                Screen.SetCursorToWait();

                // The selected total must match OverrideQuantity after both are formatted with
                // QuantityFormat, so values equal after rounding pass. A mismatch returns before
                // any server call.
                if (Screen.HasTotalQuantity)
                {
                    if (TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }

                }

                if (myBinLocationStocks.Count > 0)
                {
                    // Serials are grouped by bin code, and each group becomes one transaction
                    // parameter.
                    Dictionary<string, List<BinLocationStockSerial>> bins = new Dictionary<string, List<BinLocationStockSerial>>();
                    foreach (BinLocationStockSerial bin in myBinLocationStocks)
                    {
                        string binLocation = bin.BinLocationCode;
                        if (!bins.ContainsKey(binLocation))
                            bins.Add(binLocation, new List<BinLocationStockSerial> { bin });
                        else
                            bins[binLocation].Add(bin);
                    }
                    List<MobileTransactionParameters> parameters = new List<MobileTransactionParameters>();
                    foreach (List<BinLocationStockSerial> binLocationStocks in bins.Values)
                    {
                        List<string> serials = new List<string>();
                        foreach (BinLocationStockSerial binLocationStock in binLocationStocks)
                        {
                            serials.Add(binLocationStock.SerialNumber);
                        }
                        // Bin, item, UoM and warehouse are taken from the group's first entry,
                        // which is valid because every entry in a group shares the bin code and
                        // all come from the same order line.
                        parameters.Add(new MobileTransactionParameters
                        {
                            BaseDocEntry = AppLogic.Me.SelectedProductionOrder.AbsEntry,
                            BaseDocLine = AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                            BaseDocType = VVDocumentType.VVDocumentTypeEnum.ProductionOrder,
                            BatchNum = null,
                            BinCode = binLocationStocks[0].BinLocationCode,
                            BinInternalNumber = binLocationStocks[0].BinInternalNumber,
                            CloseSourceLine = false,
                            DocEntry = int.MinValue,
                            DocLine = int.MinValue,
                            DocType = VVDocumentType.VVDocumentTypeEnum.IssueForProduction,
                            EmployeeID = AppLogic.Me.Employee.EmployeeID,
                            HeadCode = String.Empty,
                            ItemCode = binLocationStocks[0].ItemCode,
                            OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                            PostingDate = DateTime.Now,
                            Quantity = 1,
                            SerialNumbers = serials,
                            UoMCode = binLocationStocks[0].UoM,
                            WarehouseCode = binLocationStocks[0].WarehouseCode
                        });
                    }

                    using (LMSServices Service = new LMSServices())
                    {
                        // A null or empty result counts as failure. The return skips the cancel
                        // call, so the screen and its list stay as they are.
                        string result = Service.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, parameters);
                        if (string.IsNullOrEmpty(result))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfProductionOrderLinesFailed"));
                            return;
                        }
                    }
                }
                else
                {
                    // An empty list means everything was removed, so any prepared transactions for
                    // this line are deleted on the server instead.
                    using (LMSServices Service = new LMSServices())
                    {
                        bool result = Service.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx
                        , AppLogic.Me.SelectedProductionOrder.AbsEntry
                        , AppLogic.Me.SelectedProductionOrderLine.LineNumber
                        , VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder)
                        , VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.IssueForProduction));
                        if (!result)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedProductionOrderLines"));
                            return;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // An exception also returns before the cancel call.
                AppLogic.HandleException(exc);
                return;
            }
            finally
            {
                TrySetCursorToDefault();
            }

            // Reached only after a successful prepare or delete.
            OnCancel_Clicked();
        }

        public override void OnTextSerial_Validating(string serialNoText)
        {
            if (!IsServerConnectionAlive())
                return;
            if (string.IsNullOrEmpty(serialNoText))
                return;
            // In a bin-activated warehouse a bin must be chosen first, because
            // AddNewBinLocationStockToMyBinStocks reads myBinLocation.
            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
                return;
            }

            string serialToFind;
            // The decoded barcode is stored on AppLogic.Me, so it stays available after this
            // handler returns.
            AppLogic.Me.BarCodeDecoded = DecodeBarCode(serialNoText);
            // A batch-type barcode must list the line's item code and carry a serial number. Any
            // other barcode uses its decoded Value, or an empty string when decoding returned
            // null.
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.Me.SelectedProductionOrderLine.ItemNo))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                    Screen.ClearSerialNumber();
                    return;
                }
                else if (string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.SerialNumber))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainSerialNumber"));
                    Screen.ClearSerialNumber();
                    return;
                }
                serialToFind = AppLogic.Me.BarCodeDecoded.SerialNumber;
            }
            else
                serialToFind = AppLogic.Me.BarCodeDecoded == null ? "" : AppLogic.Me.BarCodeDecoded.Value;

            Screen.SetSerial(serialToFind);

            // Duplicates are caught by GetBinStockIfAlreadyAdded and by a case-insensitive match
            // on the list, so "ab12" is rejected when "AB12" is already present.
            if (GetBinStockIfAlreadyAdded(serialToFind) != null
                || (myBinLocationStocks != null && myBinLocationStocks.Any(stock => stock.SerialNumber.ToLower() == serialToFind.ToLower())))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyScanned", serialToFind));
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                return;
            }
            // Availability is checked for exactly one unit of this serial; on false, the field is
            // cleared and refocused.
            if (!QuantitiesAvailable(1, serialToFind))
            {
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                return;
            }

            try
            {
                AddNewBinLocationStockToMyBinStocks(serialToFind);
                // The reload refreshes the repeater and totals without a server fetch, because
                // myFirstActivation is false after activation and the list is not null.
                OnReload();
                Screen.SetOKButtonText(VelmeDor.L.Update);
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                Screen.ClearSpecialFields();
                // May run Done at once, so the serial just added can be submitted in the same
                // scan.
                CheckQuantitiesDone();
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
            }
        }

        /// <summary>
        /// Auto-completion is skipped entirely when the configuration keeps screens open at
        /// completed quantity.
        /// </summary>
        private void CheckQuantitiesDone()
        {
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
                return;

            // With a total-quantity field, the formatted selected total must equal
            // OverrideQuantity exactly. Otherwise Done fires when the rounded selected total
            // reaches the remaining quantity; for example, planned 5 and issued 3 trigger it at
            // the second serial.
            if (Screen.HasTotalQuantity)
            {
                decimal totalQty = TotalSelectedQuantity;
                if (totalQty.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    OnButtonDone_Click();
            }
            else
            {
                decimal issuedQty = TotalSelectedQuantity;
                if (decimal.Parse(issuedQty.ToString(QuantityFormat)) 
                    >= decimal.Parse((AppLogic.Me.SelectedProductionOrderLine.PlannedQuantity - AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity).ToString(QuantityFormat)))
                {
                    OnButtonDone_Click();
                }
            }
        }

        /// <summary>
        /// Treats the stock as a phantom warehouse when the item is managed on release only. It
        /// checks against myWarehouse, which may be the chosen bin's warehouse rather than the
        /// line's.
        /// </summary>
        private bool QuantitiesAvailable(decimal neededQty, string serialNumber)
        {
            bool isPhantomWhs = AppLogic.Me.SelectedProductionOrderLine.Item.SRIAndBatchManageMethod == VVManageMethod.VVManageMethodEnum.OnReleaseOnly;
            return QuantitiesAvailable(neededQty, serialNumber, isPhantomWhs
                                       , AppLogic.Me.SelectedProductionOrderLine.ItemNo
                                       , myWarehouse.WarehouseCode
                                       , AppLogic.Me.SelectedProductionOrder.AbsEntry
                                       , AppLogic.Me.SelectedProductionOrderLine.LineNumber
                                       , VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder));
        }

        public override void OnTextBinLocation_Validating(string code)
        {
            try
            {
                // Cleared first, so an empty or unknown code leaves no bin selected, which blocks
                // scanning in bin-activated warehouses.
                myBinLocation = null;
                if (string.IsNullOrEmpty(code))
                {
                    ResetBinLocationField();
                    return;
                }

                BinLocation bl = GetBinLocation(code);
                if (bl == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", code));
                    Screen.FocusOnBinLocation();
                    return;
                }

                // The field shows the bin code, plus " * " and the description when one exists.
                Screen.SetBinLocation(bl.BinLocationCode + (!string.IsNullOrEmpty(bl.Description) ? " * " + bl.Description : string.Empty));
                myBinLocation = bl;
                // The working warehouse follows the bin, so new serials and availability checks
                // use the bin's warehouse.
                myWarehouse = GetWarehouse(myBinLocation.WarehouseCode);
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
            }
        }

        /// <summary>
        /// Opens stock info for the line's warehouse and item, passing the current bin code or
        /// null. The configuration decides whether location and batch may be changed there.
        /// </summary>
        public void OnFindStocks_Pressed()
        {
            if (!IsServerConnectionAlive())
                return;

            AppLogic.NewStockInfoScreen(AppLogic.Me.SelectedProductionOrderLine.Warehouse
                , myBinLocation != null ? myBinLocation.BinLocationCode : null
                , AppLogic.Me.SelectedProductionOrderLine.ItemNo
                , string.Empty
                , AppLogic.Configuration.AllowSelectingFindStocksLocation
                , AppLogic.Configuration.AllowSelectingFindStocksBatch);
        }
        #endregion
    }

}
