using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor.Screens;
using BXMobileLMSData;
using Enums = BXMobileLMSData.Enums;
using VelmeDor;
using BxServiceClientLib;

namespace MelneTor.Events
{
    /// <summary>
    /// Class that defines the logic behind a Receipt From Production Quantities By Serial screen (behaviour)
    /// </summary>
    public class ReceiptFromProductionQuantitiesSerialEvents : QuantitiesSerialBaseEvents
    {
        #region Declarations
        /// <summary>
        /// Holds the screen associated to this events instance
        /// </summary>
        new protected IReceiptFromProductionQuantitiesSerialScreen Screen
        {
            get { return (IReceiptFromProductionQuantitiesSerialScreen)base.Screen; }
            set { base.Screen = value; }
        }
        /// <summary>
        /// States if the added serial stock is rejected or not. Default value is false (if the Rejected checkbox is not actived).
        /// </summary>
        protected bool myRejected = false;

        /// <summary>
        ///  Expiry Date of the newly added serial stock. Only valid if Add is called and Save is not called yet.
        /// </summary>
        protected DateTime myExpiryDate = Util.NULL_Date;

        /// <summary>
        /// Production Date of the newly added serial stock. Only valid if Add is called and Save is not called yet.
        /// </summary>
        protected DateTime myProductionDate = Util.NULL_Date;

        #endregion
        #region Overrided properties
        /// <summary>
        /// Prefill the bin location field with the value saved in a previous scan even if
        /// the bin is proccessed. This is done to avoid user frustration over having to enter
        /// a bin location on a receipt from production which is the only 
        /// process yet that has no bin location screen enforcement.
        /// </summary>
        protected override bool PrefillBinLocation
        {
            get
            {
                return true;
            }
        }
        #endregion
        #region Overrided Events
        /// <summary>
        /// Method called when screen is being activated
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();
            Screen.SetItem(AppLogic.Me.SelectedProductionOrder.ItemNo + " * " + AppLogic.Me.SelectedProductionOrder.ItemName);

            // Items managed by bin location have no serial to enter, so the serial field is
            // hidden.
            if (AppLogic.Me.SelectedProductionOrder.Item.SRIAndBatchManageMethod == Enums.VVManageMethod.VVManageMethodEnum.OnReleaseOnly)
            {
                Screen.HideSerialField();
            }
            // The warehouse is taken from the production order every time the screen activates. A
            // bin scanned later can change it again.
            myWarehouse = GetWarehouse(AppLogic.Me.SelectedProductionOrder.Warehouse);
            // The bin field is reset and GS1-128 data is applied only on the first activation, so
            // returning to the screen keeps what the user already entered.
            if (myFirstActivation)
            {
                ResetBinLocationField();
                FillFieldsByGS1128();
            }
            OnReload();
            myFirstActivation = false;
        }

        /// <summary>
        /// This method is invoked whenever the Bin Location quantities for the current Serial (Items By Bin Location) screen is being loaded/reloaded.
        /// </summary>
        public override void OnReload()
        {
            try
            {
                try
                {
                    Screen.SetCursorToWait();

                    using (var services = new LMSServices())
                    {
                        // The server list is fetched only on the first activation while the list is
                        // empty, so serials added or deleted on this screen survive later reloads
                        // instead of being replaced by the server's prepared lines.
                        if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                        {
                            myBinLocationStocks = services.Services.GetMobileTransactionsConvertedToSerialStocks(AppLogic.BLRequestCtx, AppLogic.Me.SelectedProductionOrder.AbsEntry, int.MinValue, (int)Enums.VVDocumentType.ToInt(Enums.VVDocumentType.VVDocumentTypeEnum.ProductionOrder), (int)Enums.VVDocumentType.ToInt(Enums.VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction));
                        }
                        if (myBinLocationStocks == null)
                        {
                            myBinLocationStocks = new List<BinLocationStockSerial>();
                        }
                        else
                        {
                            // Serial Receipt from Production stock on hand quantities are always higher than 0. Reject all others.
                            myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);
                        }
                        // Quantities and the total are shown in a UoM, so when no UoM group
                        // details are selected the item's inventory UoM is loaded first.
                        if (AppLogic.SelectedUoMGroupDetails == null)
                        {
                            FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.Me.SelectedProductionOrder.ItemNo);
                        }
                        Screen.FillDataRepeater(myBinLocationStocks);
                        Screen.FillTotalQuantity(AppLogic.OverrideQuantity, TotalSelectedQuantity, this.GetUoMCodeForQty());
                    }
                }
                catch (Exception ex)
                {
                    AppLogic.HandleException(ex);
                }
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }


        /// <summary>
        /// Returns the UoM code for the header's quantity field. WYSIWYG: in this case the UoM code expected is that of 
        /// the line's UoM and not of it's inventory UoM (unlike what transaction forms do when they request for a 
        /// recalculation).
        /// If the selected production order UoM is a free or non coherent UoM returns an empty string.
        /// </summary>
        /// <returns>Selected production order UoM Name or UoM Code.</returns>
        /// <remarks> InventoryUoMName was introduced when support for non cohrent UoM's was introduced. We must search for it first to maintain
        /// backward compatibility with older versions of the Data and Services layers (where InventoryUoMName did not exist)</remarks>
        private string GetUoMCodeForQty()
        {
            string uomName;

            // A negative UoM group takes the UoM name path, and an empty name falls back to the
            // order's inventory UoM.
            if (AppLogic.Me.SelectedProductionOrder.Item.UoMGroup < 0)
            {
                uomName = AppLogic.Me.SelectedProductionOrder.Item.InventoryUoMName;
                if (string.IsNullOrEmpty(uomName))
                {
                    uomName = AppLogic.Me.SelectedProductionOrder.InventoryUoM; //present for older server modules/WS versions
                }
            }
            else
            {
                // If the item has no inventory UoM object, the order's own inventory UoM is used
                // instead.
                uomName = AppLogic.Me.SelectedProductionOrder.Item.InventoryUoM != null ? AppLogic.Me.SelectedProductionOrder.Item.InventoryUoM.UoMCode : AppLogic.Me.SelectedProductionOrder.InventoryUoM;
            }
            return uomName;
        }

        /// <summary>
        ///Adds a new serial stock container item to the bin location stock list.
        /// </summary>
        private void AddNewBinLocationStockToMyBinStocks(string serialNumber, decimal quantity)
        {
            // Dates typed in the custom fields take priority. The dates taken from the scanned
            // barcode are used only when these fields do not parse.
            DateTime? expiryDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#SerialExpirationDate"));
            DateTime? productionDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#SerialManufacturingDate"));
            
            // Bin fields are filled only for a bin-activated warehouse. Otherwise they hold
            // int.MinValue and an empty string.
            this.myBinLocationStocks.Add(new BinLocationStockSerial()
            {
                BinInternalNumber = myWarehouse.BinActivated ? (myBinLocation == null ? int.MinValue : myBinLocation.InternalNumber) : int.MinValue,
                BinLocationCode = myWarehouse.BinActivated ? (myBinLocation == null ? string.Empty : myBinLocation.BinLocationCode) : string.Empty,
                ItemCode = AppLogic.Me.SelectedProductionOrder.ItemNo,
                ItemName = AppLogic.Me.SelectedProductionOrder.ItemName,
                ItemType = ItemType.Serial,
                OnHandQuantity = quantity,
                Rejected = myRejected,
                SerialNumber = serialNumber,
                SerialExpiryDate = expiryDate.HasValue ? expiryDate.GetValueOrDefault() : myExpiryDate,
                SerialManufacturingDate = productionDate.HasValue ? productionDate.GetValueOrDefault() : myProductionDate,
                SerialAttribute1 = (string)Screen.Customization_GetFieldValue("#SerialAttribute1"),
                SerialAttribute2 = (string)Screen.Customization_GetFieldValue("#SerialAttribute2"),
                SerialDetails = (string)Screen.Customization_GetFieldValue("#SerialDetails"),
                UoM = AppLogic.Me.SelectedProductionOrder.InventoryUoM,
                WarehouseCode = myWarehouse.WarehouseCode
            });
        }

        /// <summary>
		/// This method is invoked whenever a control CodeBar event pops up.
        /// </summary>
        public override void OnTextBinLocation_Validating(string code)
        {
            base.OnTextBinLocation_Validating(code);

            //On these screens the warehouse does not selected, because there is no chance to waste because it is unknown
            if (myBinLocation != null)
            {
                // A bin can belong to another warehouse, so the warehouse follows the bin that was
                // scanned. Later duplicate checks and new stocks then use this warehouse.
                myWarehouse = GetWarehouse(myBinLocation.WarehouseCode);
            }
        }
        /// <summary>
        /// This method is invoked whenever the done button is selected; it prepares the items received from production on the server.
        /// </summary>
        public override void OnButtonDone_Click()
        {
            // Both branches below call the server, so without a connection nothing is changed and
            // the screen stays open.
            if (!IsServerConnectionAlive()) return;
            try
            {
                Screen.SetCursorToWait();

                if (myBinLocationStocks.Count > 0)
                {
                    // Stocks are grouped by bin location code so that the prepared lines for one
                    // bin come out together. Every entry in a group has the same BinLocationCode,
                    // so the bin values read from the group's first entry match each serial's own
                    // bin.
                    Dictionary<string, List<BinLocationStockSerial>> binSerialsAdded = new Dictionary<string, List<BinLocationStockSerial>>();
                    foreach (BinLocationStockSerial stock in this.myBinLocationStocks)
                    {
                        string binLocCode = stock.BinLocationCode;
                        if (!binSerialsAdded.ContainsKey(binLocCode))
                        {
                            binSerialsAdded.Add(binLocCode, new List<BinLocationStockSerial>() { stock });
                        }
                        else
                        {
                            binSerialsAdded[binLocCode].Add(stock);
                        }
                    }

                    List<MobileTransactionParameters> receiptFromProductionLines = new List<MobileTransactionParameters>();
                    foreach (List<BinLocationStockSerial> serialNumbers in binSerialsAdded.Values)
                    {
                        foreach (BinLocationStockSerial serialNumber in serialNumbers)
                        {
                            // One line is prepared per serial number, with that serial's own
                            // quantity, dates and attributes.
                            receiptFromProductionLines.Add(new MobileTransactionParameters()
                            {
                                BaseDocEntry = AppLogic.Me.SelectedProductionOrder.AbsEntry,
                                BaseDocLine = int.MinValue,
                                BaseDocType = Enums.VVDocumentType.VVDocumentTypeEnum.ProductionOrder,
                                SerialExpiryDate = serialNumber.SerialExpiryDate,
                                SerialManufacturingDate = serialNumber.SerialManufacturingDate,
                                SerialAttribute1 = serialNumber.SerialAttribute1,
                                SerialAttribute2 = serialNumber.SerialAttribute2,
                                SerialDetails = serialNumber.SerialDetails,
                                BatchNum = null,
                                BinCode = serialNumbers[0].BinLocationCode,
                                BinInternalNumber = serialNumbers[0].BinInternalNumber,
                                CloseSourceLine = false,
                                DocEntry = int.MinValue,
                                DocLine = int.MinValue,
                                DocType = Enums.VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction,
                                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                                HeadCode = string.Empty,
                                IsRejected = serialNumbers[0].Rejected,
                                ItemCode = serialNumbers[0].ItemCode,
                                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                                PostingDate = DateTime.Now,
                                Quantity = serialNumber.OnHandQuantity,
                                SerialNumbers = new List<string>() { serialNumber.SerialNumber },
                                UoMCode = serialNumbers[0].UoM,
                                WarehouseCode = serialNumbers[0].WarehouseCode
                            });
                        }
                    }

                    using (var services = new LMSServices())
                    {
                        // An empty transaction ID counts as a failed preparation. The method
                        // returns before OnCancel_Clicked, so the screen and its list stay as they
                        // are and the user can try again.
                        string transactionID = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, receiptFromProductionLines);
                        if (string.IsNullOrEmpty(transactionID))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfReceiptFromProductionFailed", new object[0]));
                            return;
                        }
                    }
                }
                else
                {
                    // An empty list on Done means nothing is to be received, so any lines prepared
                    // earlier for this production order are deleted on the server.
                    using (var services = new LMSServices())
                    {
                        bool deleted = services.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.Me.SelectedProductionOrder.AbsEntry, int.MinValue, (int)Enums.VVDocumentType.ToInt(Enums.VVDocumentType.VVDocumentTypeEnum.ProductionOrder), (int)Enums.VVDocumentType.ToInt(Enums.VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction));
                        if (!deleted)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedProductionOrderLines", new Object[] { }));
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                // Returning here also skips OnCancel_Clicked, which keeps the user on the screen
                // after an error.
                return;
            }
            finally
            {
                TrySetCursorToDefault();
            }
            //Call Cancel to return to the previous screen anyway
            OnCancel_Clicked();
        }

        /// <summary>
        /// This method is invoked whenever the New Serial (Items By Bin Location) button is selected (it generates a new serial number).
        /// </summary>
        public void OnButtonNewSerial_Click()
        {
            if (!IsServerConnectionAlive()) return;

            // If generation throws, the serial stays empty. OnTextSerial_Validating returns at
            // once on an empty value, so nothing is added.
            string generatedSerial = string.Empty;

            try
            {
                using (var services = new LMSServices())
                {
                    generatedSerial = services.Services.GenerateSerialNumber(AppLogic.BLRequestCtx, AppLogic.Me.Employee.EmployeeID, "TODO", Enums.VVDocumentType.VVDocumentTypeEnum.ProductionOrder, AppLogic.Me.SelectedProductionOrder.AbsEntry, int.MinValue, AppLogic.Me.SelectedProductionOrder.ItemNo);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }

            Screen.SetSerial(generatedSerial);
            OnTextSerial_Validating(generatedSerial);
        }

        /// <summary>
        /// This method is invoked whenever the Add button is selected.
        /// Adds the entered quantity of the production order item to the received stock list.
        /// </summary>
        public void OnButtonAdd_Click()
        {
            string qty = Screen.GetTextQuantity();
            decimal parsedQty = 0M;

            try
            {
                // Any text that decimal.Parse cannot read, including an empty field, shows the
                // numeric-value message and adds nothing.
                parsedQty = decimal.Parse(qty);
            }
            catch
            {
                //Display error message and return
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNumericValueGreaterThanZero", new Object[] { }));
                return;
            }
            
            // A stock added through the Add button has no serial number. Only the typed quantity
            // is recorded for it.
            AddNewBinLocationStockToMyBinStocks(null, parsedQty);

            OnReload();

            Screen.SetOKButtonText(L.Update);

            Screen.ClearSerialNumber();
            Screen.ClearSpecialFields();
            Screen.ClearQuantityField();

            this.CheckQuantitiesDone();
        }

        /// <summary>
        /// Retrieves a serial stock container item if it was already added
        /// to the list
        /// </summary>
        protected override BinLocationStockSerial GetBinStockIfAlreadyAdded(string serialNumber)
        {
            if (myBinLocationStocks == null)
            {
                return null;
            }
            // Serial numbers are compared without regard to case by lower-casing both sides, so
            // "ab1" and "AB1" count as the same serial. The bin is compared only when the
            // warehouse uses bins, and rejected and accepted stocks are kept apart.
            return myBinLocationStocks.FirstOrDefault(stock =>
                stock.WarehouseCode == myWarehouse.WarehouseCode
                && stock.SerialNumber.ToLower() == serialNumber.ToLower()
                && (myWarehouse.BinActivated ? stock.BinLocationCode == myBinLocation.BinLocationCode : true)
                && stock.Rejected == myRejected);
        }

        /// <summary>
        /// This method is invoked whenever the validation process is executed on the serial (Items By Bin Location) in QuantitiesSerialOrBatch screen.
        /// </summary>
        public override void OnTextSerial_Validating(string serialNoText)
        {
            if (!IsServerConnectionAlive()) return;
            // An empty value, such as the result of a failed serial generation, is ignored without
            // any message.
            if (string.IsNullOrEmpty(serialNoText)) return;

            // In a bin-activated warehouse the bin decides the stock's location, so a serial
            // cannot be taken before a bin is entered.
            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField", new Object[] { }) + " " + AppLogic.TranslateText("BinLocation", new Object[] { }));
                return;
            }

            AppLogic.Me.BarCodeDecoded = DecodeBarCode(serialNoText);

            string serialToFind = string.Empty;
            // Only an item barcode carries its own serial and dates. It has to belong to the
            // production order's item and must contain a serial number.
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == Enums.VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.Me.SelectedProductionOrder.ItemNo))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode", new Object[] { }));
                    Screen.ClearSerialNumber();
                    return;
                }

                if (string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.SerialNumber))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainSerialNumber", new Object[] { }));
                    Screen.ClearSerialNumber();                    
                    return;
                }

                // DateTime.MinValue and Util.NULL_Date both mean that the barcode has no date. The
                // field is reset in that case so a date from an earlier scan is not carried over
                // to this serial.
                if (!AppLogic.Me.BarCodeDecoded.ExpiryDate.Equals(DateTime.MinValue) && !AppLogic.Me.BarCodeDecoded.ExpiryDate.Equals(Util.NULL_Date))
                {
                    myExpiryDate = AppLogic.Me.BarCodeDecoded.ExpiryDate;
                }
                else
                {
                    myExpiryDate = Util.NULL_Date;
                }

                if (!AppLogic.Me.BarCodeDecoded.ProductionDate.Equals(DateTime.MinValue) && !AppLogic.Me.BarCodeDecoded.ProductionDate.Equals(Util.NULL_Date))
                {
                    myProductionDate = AppLogic.Me.BarCodeDecoded.ProductionDate;
                }
                else
                {
                    myProductionDate = Util.NULL_Date;
                }

                serialToFind = AppLogic.Me.BarCodeDecoded.SerialNumber;
            }
            else
            {
                // For a barcode that is not an item barcode, the decoded raw value itself is taken
                // as the serial number.
                serialToFind = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";
            }

            Screen.SetSerial(serialToFind);

            //First evaluate if the serial number is unique amongst serial numbers for the same item among the received items
            if (GetBinStockIfAlreadyAdded(serialToFind) != null
                || (myBinLocationStocks != null && myBinLocationStocks.Any(stock => stock.SerialNumber.ToLower() == serialToFind.ToLower())))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyScanned", new Object[] { serialToFind }));
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                return;
            }
            //No conflicts with lines added in this window, check with server
            try
            {
                using (var services = new LMSServices())
                {
                    // Any available quantity above zero means that the serial already exists in
                    // stock, so it cannot be received again.
                    decimal serialQty = services.Services.GetAvailableSerialStockQuantity(AppLogic.BLRequestCtx, myBinLocation == null ? int.MinValue : myBinLocation.InternalNumber, AppLogic.Me.SelectedProductionOrder.Warehouse, AppLogic.Me.SelectedProductionOrder.ItemNo, serialToFind, AppLogic.Me.Employee.BranchId);
                    if (serialQty > 0)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyOnStock", new Object[] { serialToFind }));
                        Screen.ClearSerialNumber();
                        Screen.FocusOnSerialNumber();
                        return;
                    }
                    // A serial that is already prepared to be created on the server, for example
                    // by another device, is refused as well.
                    bool serialPreparedResult = services.Services.IsSerialPreparedToBeCreated(AppLogic.BLRequestCtx, AppLogic.Me.SelectedProductionOrder.ItemNo, serialToFind);
                    if (serialPreparedResult)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyPrepared", new Object[] { serialToFind }));
                        Screen.ClearSerialNumber();
                        Screen.FocusOnSerialNumber();
                        return;
                    }
                }

                //Serial validated, add it to container
                AddNewBinLocationStockToMyBinStocks(serialToFind, 1);

                // Each validated serial counts as quantity 1. The reload refreshes the total, and
                // CheckQuantitiesDone may then finish the screen.
                OnReload();
                Screen.SetOKButtonText(L.Update);
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                Screen.ClearSpecialFields();
                CheckQuantitiesDone();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return;
            }
        }

        private void CheckQuantitiesDone()
        {
            // With this setting on, the screen never closes by itself and the user has to press
            // Done.
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
            {
                return;
            }
            if (Screen.HasTotalQuantity)
            {
                // The formatted strings are compared, so quantities that are equal at display
                // precision count as equal. For example, with the format "0.000", 4.9996 and 5
                // both give "5.000".
                if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
                {
                    //Call Done to return to the previous screen anyway
                    this.OnButtonDone_Click();
                }
            }
            else
            {
                // The target is the planned quantity minus the completed quantity. For example,
                // planned 10 and completed 7 give 3, so Done runs once the total reaches 3 or
                // more. Both sides are first rounded to display precision.
                if (decimal.Parse(TotalSelectedQuantity.ToString(QuantityFormat)) >= decimal.Parse((AppLogic.Me.SelectedProductionOrder.PlannedQuantity - AppLogic.Me.SelectedProductionOrder.CompletedQuantity).ToString(QuantityFormat)))
                {
                    //Call Done to return to the previous screen anyway
                    this.OnButtonDone_Click();
                }
            }
        }

        public void OnCheckBoxRejected_CheckStateChanged(bool rejected)
        {
            // The rejected state applies to stocks added after this change, and it is part of the
            // duplicate match in GetBinStockIfAlreadyAdded.
            myRejected = rejected;
        }
        #endregion
    }
}
