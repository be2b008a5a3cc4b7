/*
 * Runs the screen for picking serial numbers for one line of a delivery being created, keeping a
 * local list of one-unit serial stocks for that line. OnActivate sets up the item, warehouse and
 * bin and calls OnReload, which loads the list from the server only when needed, drops empty
 * stocks and recomputes quantity multipliers and the total. Each scan goes through
 * OnTextSerial_Validating, which decodes the barcode, rejects duplicates or unavailable serials,
 * adds a stock and reloads. OnButtonDone_Click turns the list into one set of mobile transaction
 * parameters per bin and sends them to the server, or deletes the prepared lines when the list is
 * empty, then leaves through OnCancel_Clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BXMobileLMSData;
using Enums = BXMobileLMSData.Enums;


namespace MelneTor.Events
{
    /// <summary>
    /// Events of the "Quantities Serial" screen for the create delivery process.
    /// </summary>
    public class CreateDeliveryQuantitiesSerialEvents : QuantitiesSerialBaseEvents
    {
        #region ICreateDeliveryQuantitiesSerialScreen

        /// <summary>
        /// Returns the in/out screen interface of this class
        /// </summary>
        protected new Screens.ICreateDeliveryQuantitiesSerialScreen Screen
        {
            // Casts the base screen to this screen's interface, so every screen call in this class
            // needs a screen that implements it.
            get { return ((Screens.ICreateDeliveryQuantitiesSerialScreen)base.Screen); }
            set { base.Screen = value; }
        }

        #endregion


        /// <summary>
        /// Loads component data based on the conditions.
        /// </summary>
        public override void OnActivate()
        {
            // Base activation runs first so that inherited state is set before the delivery line's
            // data is applied here.
            base.OnActivate();

            Screen.SetItem(AppLogic.SelectedDeliveryLine.ItemCode + " * " + AppLogic.SelectedDeliveryLine.ItemName);

            // The warehouse is read again on every activation, and its BinActivated flag decides
            // whether scans need a bin and what bin data new stocks get.
            myWarehouse = this.GetWarehouse(AppLogic.SelectedDeliveryLine.WarehouseCode);

            // The bin field is reset and GS1-128 data is filled in only the first time the screen
            // opens, so a return to the screen keeps what the user entered.
            if (myFirstActivation)
            {
                ResetBinLocationField();

            FillFieldsByGS1128();
            }

            // OnReload must run while myFirstActivation is still true, because that flag lets it
            // query the server when the local list is empty; the flag is cleared only afterwards.
            OnReload();

            myFirstActivation = false;

            // A bin code passed in from another screen is shown and then validated as if the user
            // had typed it.
            if (!String.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
            {
                Screen.SetBinLocation(AppLogic.Me.SelectedBinLocationCode);
                this.OnTextBinLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
            }

            // Clears the item and bin passed in from another screen so they are not picked up
            // again on a later activation.
            AppLogic.SelectedItem = null;
            AppLogic.Me.SelectedBinLocationCode = null;
        }

        /// <summary>
        /// Loads serial info list and fills the Repeater components list with this list.
        /// </summary>
        public override void OnReload()
        {
            try
            {

                // The wait cursor is put back in the finally block, whether the reload succeeds or
                // throws.
                Screen.SetCursorToWait();

                // The server is queried only on the first activation while the local list is empty,
                // so serials scanned or deleted on this screen are not replaced by a later reload.
                if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                {
                    using (var services = new LMSServices())
                    {
                        myBinLocationStocks = services.Services.GetMobileTransactionsConvertedToSerialStocks(
                            AppLogic.BLRequestCtx,
                            String.IsNullOrEmpty(AppLogic.SelectedDeliveryLine.TransactionLineCode) ? "-666" : AppLogic.SelectedDeliveryLine.TransactionLineCode);
                    }
                }

                // A null result becomes an empty list, so later code can add scanned serials and
                // read Count without null checks.
                if (myBinLocationStocks == null)
                {
                    myBinLocationStocks = new List<BinLocationStockSerial>();
                }
                else
                {
                    // Stocks with zero or negative on-hand quantity are removed, so only serials
                    // that still count toward the delivery stay listed.
                    myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);
                }

                // When no unit-of-measure group details are selected yet, they are filled from the
                // item's inventory unit for this line's item.
                if (AppLogic.SelectedUoMGroupDetails == null)
                {
                    FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.SelectedDeliveryLine.ItemCode);
                }

                Screen.FillDataRepeater(myBinLocationStocks);

                if (myBinLocationStocks != null)
                {
                    // Each stock's multiplier converts its quantity into the line's unit; an item
                    // whose UoM group is negative uses the reciprocal of the line's items per
                    // unit, so 12 items per unit gives 1/12 per serial.
                    foreach (var stock in myBinLocationStocks)
                    {
                        if (AppLogic.SelectedDeliveryLine.Item.UoMGroup < 0)
                            stock.QuantityMultiplier = 1 / AppLogic.SelectedDeliveryLine.ItemsUnitMsr;
                        else
                        {
                            stock.QuantityMultiplier = GetFromInventoryQtyMultiplier(stock.ItemCode, stock.UoM);
                        }
                    }
                }

                // The total is shown against the override quantity in the unit chosen by
                // GetUoMCodeForQty.
                Screen.FillTotalQuantity(AppLogic.OverrideQuantity, TotalSelectedQuantity, GetUoMCodeForQty());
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

        /// <summary>
        /// Gets Uom Code for needed quantity
        /// </summary>
        private string GetUoMCodeForQty()
        {
            // A negative UoM group takes the item's inventory UoM name and, if that is empty, the
            // line's unit; otherwise the inventory UoM's code is used, or the line's unit when
            // there is no inventory UoM.
            string uomCode;
            if (AppLogic.SelectedDeliveryLine.Item.UoMGroup < 0)
            {
                uomCode = AppLogic.SelectedDeliveryLine.Item.InventoryUoMName;
                if (String.IsNullOrEmpty(uomCode)) uomCode = AppLogic.SelectedDeliveryLine.Unit;
            }
            else
            {
                uomCode = AppLogic.SelectedDeliveryLine.Item.InventoryUoM != null
                              ? AppLogic.SelectedDeliveryLine.Item.InventoryUoM.UoMCode
                              : AppLogic.SelectedDeliveryLine.Unit;
            }

            return uomCode;
        }

        /// <summary>
        /// Each scanned serial becomes a stock with on-hand quantity 1; without bins the bin number
        /// is int.MinValue and the bin code empty, and with bins myBinLocation must be set, which
        /// OnTextSerial_Validating checks before calling this.
        /// </summary>
        private void AddNewBinLocationStockToMyBinStocks(string serialNumber)
        {
            myBinLocationStocks.Add(new BinLocationStockSerial()
            {
                BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : int.MinValue,
                BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
                ItemCode = AppLogic.SelectedDeliveryLine.ItemCode,
                ItemName = AppLogic.SelectedDeliveryLine.ItemName,
                ItemType = ItemType.Serial,
                OnHandQuantity = 1,
                SerialNumber = serialNumber,
                UoMEntry = AppLogic.SelectedDeliveryLine.Item.InventoryUoMEntry,
                UoM = AppLogic.SelectedDeliveryLine.Item.InventoryUoMName,
                WarehouseCode = myWarehouse.WarehouseCode
            });

        }

        /// <summary>
        /// Prepares the delivery lines for the scanned serials, then closes the screen
        /// </summary>
        public override void OnButtonDone_Click()
        {
            // Returns without any change when the server cannot be reached.
            if (!IsServerConnectionAlive()) return;

            try
            {
                Screen.SetCursorToWait();

                if (Screen.HasTotalQuantity)
                {
                    // Totals are compared as text in QuantityFormat, so values that differ only
                    // past the format's decimals count as equal; any mismatch keeps the screen
                    // open.
                    if (TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }

                // Serials are grouped by bin code; stocks added without bins all share the empty
                // code and so end up in one group.
                if (myBinLocationStocks.Count > 0) //update mobile transaction line
                {
                    var binStocksByBinLocation = new Dictionary<string, List<BinLocationStockSerial>>();
                    foreach (var binStock in myBinLocationStocks)
                    {
                        var binLocationCode = binStock.BinLocationCode;
                        if (!binStocksByBinLocation.ContainsKey(binLocationCode))
                        {
                            binStocksByBinLocation.Add(binLocationCode, new List<BinLocationStockSerial> { binStock });
                        }
                        else
                        {
                            binStocksByBinLocation[binLocationCode].Add(binStock);
                        }
                    }

                    var mobileTransactionParamsList = new List<MobileTransactionParameters>();
                    foreach (var binStocksList in binStocksByBinLocation.Values)
                    {
                        var serialNumbersList = new List<string>();
                        foreach (var binStock in binStocksList)
                        {
                            serialNumbersList.Add(binStock.SerialNumber);
                        }

                        // One parameter set is built per bin: item, unit, warehouse and bin come
                        // from the group's first stock, Quantity is 1 and every serial of the bin
                        // goes into SerialNumbers.
                        mobileTransactionParamsList.Add(new MobileTransactionParameters
                                    {
                                        BaseDocEntry = AppLogic.Me.SelectedDelivery.DocEntry,
                                        BaseDocLine = AppLogic.SelectedDeliveryLine.LineNumber,
                                        BaseDocType = Enums.VVDocumentType.VVDocumentTypeEnum.None,
                                        BatchNum = null,
                                        BinCode = binStocksList[0].BinLocationCode,
                                        BinInternalNumber = binStocksList[0].BinInternalNumber,
                                        CardCode = AppLogic.Me.SelectedDelivery.CardCode,
                                        CloseSourceLine = false,
                                        DocEntry = int.MinValue,
                                        DocLine = int.MinValue,
                                        DocType = Enums.VVDocumentType.VVDocumentTypeEnum.Delivery,
                                        EmployeeID = AppLogic.Me.Employee.EmployeeID,
                                        HeadCode =
                                            AppLogic.CurrentCreateDeliveryTransactionHeadCode == null
                                                ? string.Empty
                                                : AppLogic.CurrentCreateDeliveryTransactionHeadCode,
                                        ItemCode = binStocksList[0].ItemCode,
                                        ItemsPerUnit =
                                            binStocksList[0].QuantityMultiplier == (decimal)0.00000 ? (decimal)1.0 : (decimal)1.0 / binStocksList[0].QuantityMultiplier,
                                        OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                                        PostingDate = DateTime.Now,
                                        Quantity = 1,
                                        SerialNumbers = serialNumbersList,
                                        UoMAbsEntry = binStocksList[0].UoMEntry,
                                        UoMCode = binStocksList[0].UoM,
                                        WarehouseCode = binStocksList[0].WarehouseCode,
                                    });
                    }

                    using (var services = new LMSServices())
                    {
                        var mobileTransactionHeadCode = services.Services.PrepareMobileTransactionLines(
                            AppLogic.BLRequestCtx, mobileTransactionParamsList);
                        // An empty head code is treated as failure and returns before
                        // OnCancel_Clicked, so the screen stays open.
                        if (String.IsNullOrEmpty(mobileTransactionHeadCode))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfDeliveryLinesFailed"));
                            return;
                        }
                        AppLogic.CurrentCreateDeliveryTransactionHeadCode = mobileTransactionHeadCode;
                    }
                }
                else
                {
                    // With no serials left, the transactions already prepared for this line code
                    // are deleted instead of new ones being prepared.
                    using (var services = new LMSServices())
                    {
                        var success = services.Services.DeleteMobileTransactionsForLineCode(AppLogic.BLRequestCtx,
                            AppLogic.SelectedDeliveryLine.TransactionLineCode);
                        if (!success)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedDeliveryLines"));
                            return;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // On an exception the method returns, so the screen only closes after the server
                // calls succeed.
                AppLogic.HandleException(ex);
                return;
            }
            finally
            {
                TrySetCursorToDefault();
            }

            // Reached only when every step above succeeded; it leaves the screen through the same
            // path as the cancel button.
            OnCancel_Clicked();
        }

        /// <summary>
        /// Adds a new BinLocationStock entry for the scanned serial number
        /// and refreshes the Screen components.
        /// </summary>
        public override void OnTextSerial_Validating(string serialNoText)
        {
            if (!IsServerConnectionAlive()) return;
            // An empty scan is ignored without any message.
            if (String.IsNullOrEmpty(serialNoText)) return;

            // In a warehouse with bins, a bin must be chosen before a serial can be added, because
            // the new stock takes its bin from myBinLocation.
            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
                return;
            }

            // The decoded barcode is stored on AppLogic.Me, where it stays after this method
            // returns.
            AppLogic.Me.BarCodeDecoded = DecodeBarCode(serialNoText);

            string serialToFind;
            // A batch-type barcode is accepted only when its item codes include the line's item
            // and it carries a serial number, which is then used; any other barcode uses its
            // decoded value, or an empty string when nothing was decoded.
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == Enums.VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.SelectedDeliveryLine.ItemCode))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                    Screen.ClearSerialNumber();
                    return;
                }
                if (String.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.SerialNumber))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainSerialNumber"));
                    Screen.ClearSerialNumber();
                    return;
                }
                serialToFind = AppLogic.Me.BarCodeDecoded.SerialNumber;
            }
            else
            {
                serialToFind = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";
            }

            Screen.SetSerial(serialToFind);

            // A serial is a duplicate if the base lookup finds it or the local list already has it
            // in any letter case, so "ab12" and "AB12" count as the same serial.
            if (GetBinStockIfAlreadyAdded(serialToFind) != null || (myBinLocationStocks != null && myBinLocationStocks.Any(stock => stock.SerialNumber.ToLower() == serialToFind.ToLower())))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyScanned", serialToFind));
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                return;
            }

            // Exactly one unit is checked per scanned serial.
            if (!QuantitiesAvailable(1, serialToFind))
            {
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                return;
            }

            try
            {
                AddNewBinLocationStockToMyBinStocks(serialToFind);

                // The reload after adding recomputes multipliers and the total that the
                // auto-complete check below compares.
                OnReload();

                Screen.ClearSerialNumber();

                Screen.FocusOnSerialNumber();

                Screen.ClearSpecialFields();

                // When the total reaches the override quantity and configuration allows closing
                // completed screens, the done logic runs automatically as if the button had been
                // pressed.
                if (Screen.HasTotalQuantity)
                {
                    if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat) &&
                        !AppLogic.Configuration.DontCloseScreensWithCompletedQty)
                    {
                        OnButtonDone_Click();
                    }
                }

            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Initiates back process
        /// </summary>
        public override void OnCancel_Clicked()
        {
            // The static flag on the delivery lines events is set before the base back process
            // runs.
            CreateDeliveryLinesEvents.EnableItemClear = true;

            base.OnCancel_Clicked();
        }

        private bool QuantitiesAvailable(decimal neededQty, string serialNumber)
        {
            // Serial management counts as per-transaction only for the OnEveryTransaction method;
            // this flag and the line's item, warehouse and base document fields are passed to the
            // base overload.
            var isManageMethodSerial = AppLogic.SelectedDeliveryLine.Item.SRIAndBatchManageMethod == Enums.VVManageMethod.VVManageMethodEnum.OnEveryTransaction;
            return QuantitiesAvailable(neededQty, serialNumber, isManageMethodSerial,
                                AppLogic.SelectedDeliveryLine.ItemCode,
                                AppLogic.SelectedDeliveryLine.WarehouseCode,
                                AppLogic.SelectedDeliveryLine.BaseEntry,
                                AppLogic.SelectedDeliveryLine.BaseLine,
                                AppLogic.SelectedDeliveryLine.BaseType);
        }

        /// <summary>
        /// Shows the stocks info screen for the WH, bin location and item.
        /// </summary>
        public void OnFindStocks_Pressed()
        {
            if (!IsServerConnectionAlive()) return;
            // A null bin code is passed when no bin is selected, and an empty string as the fourth
            // argument.
            AppLogic.NewStockInfoScreen(AppLogic.SelectedDeliveryLine.WarehouseCode,
                                        myBinLocation != null ? myBinLocation.BinLocationCode : null,
                                        AppLogic.SelectedDeliveryLine.ItemCode,
                                        String.Empty,
                                        AppLogic.Configuration.AllowSelectingFindStocksLocation,
                                        AppLogic.Configuration.AllowSelectingFindStocksBatch);
        }
    }
}
