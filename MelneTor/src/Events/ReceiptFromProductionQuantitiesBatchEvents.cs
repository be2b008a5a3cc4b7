/*
 * Collects receipts from production of a batch item as a local list of batch stock lines and hands
 * them to the server as prepared mobile transaction lines for the selected production order.
 * OnActivate loads lines already prepared on the server through OnReload. OnReload also sets unit
 * multipliers, refreshes the list and totals, and prefills the quantity. Add and Update merge the
 * entered batch into the line found by GetBinStockIfAlreadyAdded or append a new one, reset the
 * batch entry and may finish through CheckQuantitiesDone. Done posts all lines, or deletes the
 * prepared ones when the list is empty, then clears the selection state in AppLogic and closes the
 * screen.
 */
namespace MelneTor.Events
{
    #region References
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BLServicesBaseInterfaces;
    using MelneTor.Screens;
    using BXMobileLMSData;
    using BXMobileLMSData.Enums;
    using VelmeDor;
    #endregion

    public class ReceiptFromProductionQuantitiesBatchEvents : QuantitiesBatchBaseEvents
    {
        #region Event Handlers
        /// <summary>
        /// Set only by the Rejected checkbox. It is copied onto new lines and is part of the
        /// matching key, so the same batch can be held once as rejected and once as not rejected.
        /// </summary>
        protected bool myRejected;

        /// <summary>
        /// Re-types the inherited screen as the receipt interface; the cast throws
        /// InvalidCastException if the base holds a screen of another type.
        /// </summary>
        protected new IReceiptFromProductionQuantitiesBatchScreen Screen
        {
            get
            {
                return (IReceiptFromProductionQuantitiesBatchScreen)base.Screen;
            }

            set
            {
                base.Screen = value;
            }
        }

        /// <summary>
        /// A unit picked from the unit group wins. Otherwise the inventory unit of the order's item
        /// is used, or an empty string when GetUoM returns null.
        /// </summary>
        public override string UoM
        {
            get
            {
                if (SelectedUoMGroupDetailsUoMCode != null)
                {
                    return SelectedUoMGroupDetailsUoMCode;
                }

                UoM uoM = GetUoM(AppLogic.Me.SelectedProductionOrder.InventoryUoMEntry);
                return uoM != null ? uoM.UoMCode : string.Empty;
            }
        }

        /// <summary>
        /// Always true here, so bin location prefill is switched on for receipts from production.
        /// </summary>
        protected override bool PrefillBinLocation
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// myPreventFocusChange stays true while the list is refilled, so OnFocused_Changed calls
        /// raised by it do not overwrite the editor fields. myFirstActivation is cleared only after
        /// OnReload, because OnReload reads it to decide whether server lines are loaded.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();
            myPreventFocusChange = true;
            Screen.SetItem(AppLogic.Me.SelectedProductionOrder.ItemNo + " * " + AppLogic.Me.SelectedProductionOrder.ItemName);
            // Starts from the order's warehouse; a validated bin location can later replace it
            // with the bin's own warehouse.
            myWarehouse = GetWarehouse(AppLogic.Me.SelectedProductionOrder.Warehouse);
            if (myFirstActivation)
            {
                ResetBinLocationField();
                FillFieldsByGS1128();
            }

            // Zeroed before the reload so AutoFillQuantity starts from a clean value.
            Quantity = 0;
            OnReload();
            myPreventFocusChange = false;
            myFirstActivation = false;
        }

        public override void OnReload()
        {
            // Computed before the try so the finally block can still show a unit if the reload
            // fails.
            string overrideUoMCode = string.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? AppLogic.Me.SelectedProductionOrder.Item.InventoryUoMName : AppLogic.OverrideUoMCode;
            try
            {
                Screen.SetCursorToWait();

                using (var client = new LMSServices())
                {
                    // Lines already prepared on the server are loaded only on the first activation
                    // while the list is empty, so local edits, even an emptied list, are not
                    // overwritten.
                    if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                    {
                        // Base line int.MinValue with the order as base document is the same key
                        // Done uses when it posts or deletes, so this reads back exactly what Done
                        // wrote.
                        myBinLocationStocks = client.Services.GetMobileTransactionsConvertedToBatchStocks(AppLogic.BLRequestCtx, AppLogic.Me.SelectedProductionOrder.AbsEntry, int.MinValue, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder), VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction)); //get all mobile transactions from mobile transaction lines table
                    }

                    if (myBinLocationStocks == null)
                    {
                        myBinLocationStocks = new List<BinLocationStockBatch>();
                    }
                    else
                    {
                        // Lines at zero or below are dropped on every reload. For example, a line
                        // of 5 that gets an Add of -5, or an Update to 0, disappears from the
                        // list.
                        myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);
                    }

                    //In order listview item and edit text Text item lookups work
                    if (myBinLocationStocks != null)
                    {
                        foreach (BinLocationStockBatch stock in myBinLocationStocks)
                        {
                            // For an item whose UoMGroup is negative, every line takes the
                            // override unit and a multiplier of 1. Otherwise the multiplier comes
                            // from the line's own unit.
                            if (AppLogic.Me.SelectedProductionOrder.Item.UoMGroup < 0)
                            {
                                stock.UoM = AppLogic.OverrideUoMCode;
                                stock.QuantityMultiplier = 1;
                            }
                            else
                            {
                                stock.QuantityMultiplier = GetFromInventoryQtyMultiplier(stock.ItemCode, stock.UoM);
                            }
                        }
                    }

                    if (AppLogic.SelectedUoMGroupDetails == null)
                    {
                        FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.Me.SelectedProductionOrder.ItemNo); //for overriding usual uom with uoms defined in the SAP
                    }
                }

                // The list and totals are pushed to the screen after the service client is
                // disposed, from the normalised local list.
                Screen.FillDataRepeater(myBinLocationStocks);
                Screen.FillTotalQuantity(AppLogic.OverrideQuantity, TotalSelectedQuantity, GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedProductionOrder.ItemNo, AppLogic.OverrideUoMCode), AppLogic.OverrideUoMCode);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                // Runs even when loading throws, so the unit text, quantity prefill and cursor are
                // always restored.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? overrideUoMCode : SelectedUoMGroupDetailsUoMCode);
                AutoFillQuantity();
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// First selects the first line if none is selected, then prefills according to
        /// configuration: None leaves the quantity alone, One sets 1. RemainingQuantity takes the
        /// open amount, which is the override quantity when the screen shows a total and planned
        /// minus completed otherwise. It subtracts what is already listed and converts with the
        /// unit multiplier. Example: planned 100, completed 30, listed 50, multiplier 1 gives 20;
        /// with 80 listed it gives -10, which is clamped to 0.
        /// </summary>
        private void AutoFillQuantity()
        {
            if (mySelectedBinLocationStock == null && myBinLocationStocks != null && myBinLocationStocks.Count > 0)
            {
                mySelectedBinLocationStock = myBinLocationStocks[0];
            }

            if (AppLogic.Me.SelectedProductionOrder == null || AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
            {
                return;
            }

            if (AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
            {
                Quantity = 1;
            }
            else if (AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
            {
                decimal overrideQuantity = Screen.HasTotalQuantity ? AppLogic.OverrideQuantity : AppLogic.Me.SelectedProductionOrder.PlannedQuantity - AppLogic.Me.SelectedProductionOrder.CompletedQuantity;
                overrideQuantity -= TotalSelectedQuantity;
                overrideQuantity *= GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedProductionOrder.ItemNo, UoM);
                // The string round trip through QuantityFormat rounds the value to the displayed
                // precision before it is assigned.
                double overrideQuantityDouble = double.Parse(overrideQuantity.ToString(QuantityFormat));

                Quantity = decimal.Parse(overrideQuantityDouble.ToString(QuantityFormat)) < 0 ? 0 : decimal.Parse(overrideQuantityDouble.ToString(QuantityFormat));
            }
        }

        /// <summary>
        /// Builds a line from the current entry. Dates typed in the special fields win over dates
        /// taken from a scanned barcode. Bin fields are filled only in bin-activated warehouses and
        /// are otherwise int.MinValue and empty. The entered quantity is stored in inventory units.
        /// Callers check the bin and the batch first, and OnReload guarantees the list exists.
        /// </summary>
        private void AddNewBinLocationStockToMyBinStocks()
        {
            DateTime? expirationDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#ExpirationDate"));
            DateTime? manufacturingDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#ManufacturingDate"));

            myBinLocationStocks.Add(new BinLocationStockBatch
            {
                BatchNumber = myBatchNumber,
                BatchExpiryDate = expirationDate.HasValue ? expirationDate.GetValueOrDefault() : myExpiryDate,
                BatchManufacturingDate = manufacturingDate.HasValue ? manufacturingDate.GetValueOrDefault() : myProductionDate,
                BatchAttribute1 = (string)Screen.Customization_GetFieldValue("#Attribute1"),
                BatchAttribute2 = (string)Screen.Customization_GetFieldValue("#Attribute2"),
                BatchDetails = (string)Screen.Customization_GetFieldValue("#Details"),
                Location = (string)Screen.Customization_GetFieldValue("#Location"),
                BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : int.MinValue,
                BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
                ItemCode = AppLogic.Me.SelectedProductionOrder.ItemNo,
                ItemName = AppLogic.Me.SelectedProductionOrder.ItemName,
                ItemType = ItemType.Batch,
                OnHandQuantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrder.ItemNo, myQuantity),
                Rejected = myRejected,
                UoM = UoM,
                WarehouseCode = myWarehouse.WarehouseCode
            });
        }

        /// <summary>
        /// Asks the server for a new batch number and runs it through the same validation as typed
        /// text. If the call throws, the exception is reported and the empty string still goes to
        /// the screen and validation.
        /// </summary>
        public void OnButtonNewBatch_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            string batchNumber = string.Empty;

            try
            {
                using (var client = new LMSServices())
                {
                    batchNumber = client.Services.GenerateBatchNumber(AppLogic.BLRequestCtx, AppLogic.Me.Employee.EmployeeID, "TODO", VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction, AppLogic.Me.SelectedProductionOrder.AbsEntry, int.MinValue, AppLogic.Me.SelectedProductionOrder.ItemNo);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }

            Screen.SetBatch(batchNumber);
            OnTextBatch_Validating(batchNumber);
        }

        public override void OnTextUoM_Pressed()
        {
            if (AppLogic.Me.SelectedProductionOrder == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAProductionOrderFirst"));
                return;
            }

            OpenUoMSelectionForItem(AppLogic.Me.SelectedProductionOrder.ItemNo);
        }

        /// <summary>
        /// Clearing the chosen unit details and the decoded barcode keeps them from carrying over
        /// into the next use of these screens. Done also ends here after a successful send.
        /// </summary>
        public override void OnCancel_Clicked()
        {
            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.Me.BarCodeDecoded = null;
            Screen.CloseScreen();
        }

        /// <summary>
        /// A line matches on warehouse, batch number ignoring case, and bin code (only when the
        /// warehouse is bin-activated). The unit must be equal or empty on the line, and the
        /// rejected flag must be equal. Batch "B1" matches a line holding "b1". Only the first
        /// match is returned, and null when there is no list.
        /// </summary>
        protected override BinLocationStockBatch GetBinStockIfAlreadyAdded()
        {
            if (myBinLocationStocks == null)
            {
                return null;
            }

            return myBinLocationStocks.FirstOrDefault(stock => (stock.WarehouseCode == myWarehouse.WarehouseCode && stock.BatchNumber.ToLower() == myBatchNumber.ToLower()) && (myWarehouse.BinActivated ? stock.BinLocationCode == myBinLocation.BinLocationCode : true) && (stock.UoM == UoM || string.IsNullOrEmpty(stock.UoM)) && stock.Rejected == myRejected);
        }

        /// <summary>
        /// Add is incremental. The entered amount, converted to inventory units, is added to the
        /// matching line, so a negative amount reduces it. A result below zero is refused: a line
        /// of 10 with -4 becomes 6, while -12 shows an error. A zero quantity is ignored without a
        /// message.
        /// </summary>
        public override void OnButtonAdd_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
                return;
            }

            if (myBatchNumber == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Batch"));
                return;
            }

            if (myQuantity == 0)
            {
                return;
            }

            decimal onHandQty = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrder.ItemNo, myQuantity);
            BinLocationStockBatch existingStock = GetBinStockIfAlreadyAdded();
            if (existingStock != null && existingStock.OnHandQuantity + onHandQty < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            try
            {
                if (existingStock != null)
                {
                    existingStock.OnHandQuantity += onHandQty;
                }
                else
                {
                    AddNewBinLocationStockToMyBinStocks();
                }
                OnReload();

                // With prefill None the quantity is cleared here. Otherwise the AutoFillQuantity
                // run inside OnReload has already set the next value.
                if (AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                {
                    Quantity = 0;
                }
                // Clearing the batch and its barcode dates forces a new batch entry before the
                // next Add or Update.
                myBatchNumber = null;
                myExpiryDate = Util.NULL_Date;
                myProductionDate = Util.NULL_Date;
                Screen.SetOKButtonText(L.Update);
                Screen.ClearBatchNumber();
                Screen.FocusOnBatchNumber();
                Screen.ClearSpecialFields();

                CheckQuantitiesDone();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Unlike Add, Update overwrites the matching line's quantity with the entered amount and
        /// refreshes its dates and special fields from the screen. Zero is accepted here, and the
        /// line is then removed by the OnReload filter. When nothing matches, a new line is
        /// appended.
        /// </summary>
        public override void OnButtonUpdate_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
                return;
            }

            if (myBatchNumber == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Batch"));
                return;
            }

            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            decimal onHandQty = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrder.ItemNo, myQuantity);

            try
            {
                //if no batch then add new
                BinLocationStockBatch existingStockWithSameBatch = GetBinStockIfAlreadyAdded();
                if (existingStockWithSameBatch != null)
                {
                    existingStockWithSameBatch.OnHandQuantity = onHandQty;
                    DateTime? expirationDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#ExpirationDate"));
                    DateTime? manufacturingDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#ManufacturingDate"));

                    existingStockWithSameBatch.BatchExpiryDate = expirationDate.HasValue ? expirationDate.GetValueOrDefault() : myExpiryDate;
                    existingStockWithSameBatch.BatchManufacturingDate = manufacturingDate.HasValue ? manufacturingDate.GetValueOrDefault() : myProductionDate;
                    existingStockWithSameBatch.BatchAttribute1 = (string)Screen.Customization_GetFieldValue("#Attribute1");
                    existingStockWithSameBatch.BatchAttribute2 = (string)Screen.Customization_GetFieldValue("#Attribute2");
                    existingStockWithSameBatch.BatchDetails = (string)Screen.Customization_GetFieldValue("#Details");
                    existingStockWithSameBatch.Location = (string)Screen.Customization_GetFieldValue("#Location");
                }
                else
                {
                    AddNewBinLocationStockToMyBinStocks();
                }
                OnReload();

                if (AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                {
                    Quantity = 0;
                }
                myBatchNumber = null;
                myExpiryDate = Util.NULL_Date;
                myProductionDate = Util.NULL_Date;
                Screen.SetOKButtonText(L.Update);
                Screen.ClearBatchNumber();
                Screen.FocusOnBatchNumber();
                Screen.ClearSpecialFields();

                CheckQuantitiesDone();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Finishes automatically unless configuration keeps screens open. With a total shown on
        /// the screen, the listed quantity must equal the override quantity exactly once both are
        /// formatted. Otherwise it must reach planned minus completed: with planned 100 and
        /// completed 40, a listed quantity of 60 or more triggers Done.
        /// </summary>
        private void CheckQuantitiesDone()
        {
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
            {
                return;
            }

            if (Screen.HasTotalQuantity)
            {
                decimal selectedQty = TotalSelectedQuantity;

                if (selectedQty.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
                {
                    OnButtonDone_Click();
                }
            }
            else
            {
                decimal selectedQty = TotalSelectedQuantity;

                if (decimal.Parse(selectedQty.ToString(QuantityFormat)) >= decimal.Parse((AppLogic.Me.SelectedProductionOrder.PlannedQuantity - AppLogic.Me.SelectedProductionOrder.CompletedQuantity).ToString(QuantityFormat)))
                {
                    OnButtonDone_Click();
                }
            }
        }

        /// <summary>
        /// After a bin lookup that sets a bin, the warehouse switches to the bin's own warehouse,
        /// so matching and new lines use it rather than the order's warehouse.
        /// </summary>
        public override bool OnTextBinLocation_Validating(string code)
        {
            bool result = base.OnTextBinLocation_Validating(code);

            if (myBinLocation != null)
            {
                myWarehouse = GetWarehouse(myBinLocation.WarehouseCode); //because of bar code
            }

            return result;
        }

        /// <summary>
        /// A failed prepare (empty result), a failed delete or an exception returns early and keeps
        /// the screen open with the lines intact. Only success reaches OnCancel_Clicked. The
        /// finally block resets the cursor on every path.
        /// </summary>
        public override void OnButtonDone_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            try
            {
                Screen.SetCursorToWait();

                if (myBinLocationStocks.Count > 0)
                {
                    List<MobileTransactionParameters> mobileTransactionParameters = new List<MobileTransactionParameters>();

                    foreach (BinLocationStockBatch binLocationStock in myBinLocationStocks)
                    {
                        // The order header is the base document, so the line number is
                        // int.MinValue.
                        mobileTransactionParameters.Add(new MobileTransactionParameters
                        {
                            BaseDocEntry = AppLogic.Me.SelectedProductionOrder.AbsEntry,
                            BaseDocLine = int.MinValue,
                            BaseDocType = VVDocumentType.VVDocumentTypeEnum.ProductionOrder,
                            BatchExpiryDate = binLocationStock.BatchExpiryDate,
                            BatchManufacturingDate = binLocationStock.BatchManufacturingDate,
                            BatchAttribute1 = binLocationStock.BatchAttribute1,
                            BatchAttribute2 = binLocationStock.BatchAttribute2,
                            BatchDetails = binLocationStock.BatchDetails,
                            Location = binLocationStock.Location,
                            BatchNum = binLocationStock.BatchNumber,
                            BinCode = binLocationStock.BinLocationCode,
                            BinInternalNumber = binLocationStock.BinInternalNumber,
                            CloseSourceLine = false,
                            DocEntry = int.MinValue,
                            DocLine = int.MinValue,
                            DocType = VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction,
                            EmployeeID = AppLogic.Me.Employee.EmployeeID,
                            HeadCode = string.Empty,
                            IsRejected = binLocationStock.Rejected,
                            ItemCode = binLocationStock.ItemCode,
                            OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                            PostingDate = DateTime.Now,
                            Quantity = binLocationStock.OnHandQuantity,
                            SerialNumbers = null,
                            UoMCode = binLocationStock.UoM,
                            WarehouseCode = binLocationStock.WarehouseCode
                        });
                    }

                    // The whole list goes in one call; each line's Quantity is the OnHandQuantity
                    // that Add and Update filled through SelectedUoMToInventoryUoM.
                    using (var client = new LMSServices())
                    {
                        string result = client.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mobileTransactionParameters);
                        if (string.IsNullOrEmpty(result))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfReceiptFromProductionFailed"));
                            return;
                        }
                    }
                }
                else
                {
                    // An emptied list deletes the lines prepared earlier, so the server matches
                    // what the user left.
                    using (var client = new LMSServices())
                    {
                        bool isDeleteSuccessful = client.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.Me.SelectedProductionOrder.AbsEntry, int.MinValue, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder), VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction));
                        if (!isDeleteSuccessful)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedProductionOrderLines"));
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return;
            }
            finally
            {
                TrySetCursorToDefault();
            }

            OnCancel_Clicked();
        }

        /// <summary>
        /// Dates are reset first so values from an earlier scan never stick to a new batch. A batch
        /// barcode must name the order's item and carry a batch number; otherwise the batch is
        /// cleared and false is returned. Its dates count only when they are neither MinValue nor
        /// NULL_Date, and a non-zero scanned quantity replaces the entered one. Any other input is
        /// accepted as a plain batch.
        /// </summary>
        public override bool OnTextBatch_Validating(string batchText)
        {
            myExpiryDate = Util.NULL_Date;
            myProductionDate = Util.NULL_Date;

            AppLogic.Me.BarCodeDecoded = DecodeBarCode(batchText);
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.Me.SelectedProductionOrder.ItemNo))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                    myBatchNumber = null;
                    Screen.ClearBatchNumber();
                    return false;
                }

                if (string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.BatchNumber))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainBatchNumber"));
                    myBatchNumber = null;
                    Screen.ClearBatchNumber();
                    return false;
                }

                if (AppLogic.Me.BarCodeDecoded.ExpiryDate != DateTime.MinValue && AppLogic.Me.BarCodeDecoded.ExpiryDate != Util.NULL_Date)
                {
                    myExpiryDate = AppLogic.Me.BarCodeDecoded.ExpiryDate;
                }
                else
                {
                    myExpiryDate = Util.NULL_Date;
                }

                if (AppLogic.Me.BarCodeDecoded.ProductionDate != DateTime.MinValue && AppLogic.Me.BarCodeDecoded.ProductionDate != Util.NULL_Date)
                {
                    myProductionDate = AppLogic.Me.BarCodeDecoded.ProductionDate;
                }
                else
                {
                    myProductionDate = Util.NULL_Date;
                }

                myBatchNumber = AppLogic.Me.BarCodeDecoded.BatchNumber;
                Screen.SetBatch(myBatchNumber);

                if (AppLogic.Me.BarCodeDecoded.Quantity != 0)
                {
                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                }

                return true;
            }
            else
            {
                // The raw text is replaced by the decoded value, so when DecodeBarCode returns
                // null the batch number ends up null.
                batchText = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";

                // Switching to a different batch zeroes the quantity. Going from "A" to "B" clears
                // it, while re-entering "A" keeps it.
                bool isDifferentBatch = !string.IsNullOrEmpty(myBatchNumber) && myBatchNumber != batchText;

                if (!string.IsNullOrEmpty(batchText))
                {
                    myBatchNumber = batchText;
                }
                else
                {
                    myBatchNumber = null;
                }

                if (isDifferentBatch)
                {
                    Quantity = 0;
                }

                return true;
            }
        }

        public void OnCheckBoxRejected_CheckStateChanged(bool rejected)
        {
            myRejected = rejected;
        }

        /// <summary>
        /// Validates against the production order's item.
        /// </summary>
        public override void OnTextQuantity_Validating(string text)
        {
            OnTextQuantity_Validating(text, AppLogic.Me.SelectedProductionOrder.Item);
        }

        /// <summary>
        /// Focusing a line loads its unit, bin, rejected flag, batch and special fields into the
        /// editor, so a following Update matches that same line. While focus changes are suppressed
        /// or no line is given, the quantity is zeroed unless a batch barcode is decoded, which
        /// keeps the scanned quantity. The prefill runs in every case.
        /// </summary>
        public override void OnFocused_Changed(BinLocationStockBatch batchStock)
        {
            if (!myPreventFocusChange && batchStock != null)
            {
                Item item = GetItem(batchStock.ItemCode);
                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(item.UoMGroup, batchStock.UoM);

                mySelectedBinLocationStock = batchStock;
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? item.InventoryUoMName : SelectedUoMGroupDetailsUoMCode);
                Screen.FillAndValidateBinLocation(mySelectedBinLocationStock.BinLocationCode);
                Screen.FillAndValidateRejected(mySelectedBinLocationStock.Rejected);
                Screen.FillAndValidateBatchNumber(mySelectedBinLocationStock.BatchNumber);
                Screen.FillSpecialFields(mySelectedBinLocationStock);
            }
            else if (AppLogic.Me.BarCodeDecoded == null || AppLogic.Me.BarCodeDecoded.Type != VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                Quantity = 0;
            }

            AutoFillQuantity();
        }
        #endregion
    }
}
