/*
 * Lets a user return batch-managed components from the selected production order line, editing a
 * local list of bin/batch stock entries and then sending it to the server. OnReload loads that
 * list from the server's already prepared return transactions, drops empty entries, sets each
 * entry's UoM multiplier and redisplays it. Add and Update change the list in inventory UoM, then
 * call OnReload and CheckQuantitiesDone, which can finish the screen on its own. Done turns each
 * entry into a mobile transaction for server preparation, or deletes the prepared ones when the
 * list is empty, and then closes the screen. Batch entry, barcode scans and row focus feed the
 * selected batch, UoM and prefilled quantity.
 */
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelneTor.Events
{
    /// <summary>
    /// Reuses the issue-for-production batch flow but posts under the ReturnComponents document
    /// type and limits returns by the line's issued quantity.
    /// </summary>
    public class ReturnComponentsQuantitiesBatchEvents : IssueForProductionQuantitiesBatchEvents
    {
        /// <summary>
        /// Hides the base Screen with the return-specific interface; the getter casts the base
        /// value, so a screen that does not implement IReturnComponentsQuantitiesBatchScreen makes
        /// every Screen access throw InvalidCastException.
        /// </summary>
        protected new IReturnComponentsQuantitiesBatchScreen Screen
        {
            get
            {
                return (IReturnComponentsQuantitiesBatchScreen)base.Screen;
            }

            set
            {
                base.Screen = value;
            }
        }

        /// <summary>
        /// Answers true whenever the base class asks whether the bin location should be prefilled.
        /// </summary>
        protected override bool PrefillBinLocation
        {
            get
            {
                return true;
            }
        }

        public override void OnActivate()
        {
            base.OnActivate();
        }

        public override void OnReload()
        {
            // Computed before the try block so the finally block has a fallback UoM label even
            // when loading fails.
            string initialUoMText = String.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? AppLogic.Me.SelectedProductionOrderLine.Item.InventoryUoMName : AppLogic.OverrideUoMCode;
            try
            {
                try
                {
                    Screen.SetCursorToWait();

                    using (LMSServices service = new LMSServices())
                    {
                        // The server list is fetched only on the first activation when nothing is
                        // held locally; after that the edited local list, even when emptied, is
                        // kept and redisplayed instead of being overwritten by server data.
                        if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                        {
                            // Prepared transactions of type ReturnComponents for this production
                            // order line come back converted to batch stocks, so returns saved
                            // earlier show up again.
                            myBinLocationStocks = service.Services.GetMobileTransactionsConvertedToBatchStocks(AppLogic.BLRequestCtx,
                                                                                                           AppLogic.Me.SelectedProductionOrderLine.DocAbsEntry,
                                                                                                           AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                                                                                                           VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder),
                                                                                                           VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReturnComponents));
                        }

                        //Remove zeroed stocks
                        if (myBinLocationStocks == null)
                        {
                            myBinLocationStocks = new List<BinLocationStockBatch>();
                        }
                        else
                        {
                            // Entries at zero or below are dropped, so an entry that an Add brings
                            // from 5 down to exactly 0 disappears on the next reload.
                            myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);
                        }

                        //This is fresh stocks from server so each uom group quantity is in inventory uom, so set selected uom to inventory uom
                        if (myBinLocationStocks != null)
                        {
                            foreach (var batch in myBinLocationStocks)
                            {
                                // With a negative UoM group on the item, each entry takes the
                                // override UoM code and a multiplier of 1; otherwise the
                                // multiplier converts from inventory UoM into the entry's own UoM.
                                if (AppLogic.Me.SelectedProductionOrderLine.Item.UoMGroup < 0)
                                {
                                    batch.UoM = AppLogic.OverrideUoMCode;
                                    batch.QuantityMultiplier = 1;
                                }
                                else
                                {
                                    batch.QuantityMultiplier = GetFromInventoryQtyMultiplier(batch.ItemCode, batch.UoM);
                                }
                            }
                        }

                        //Too chunky (should be better done as a one time operation at OnLoad, but was called before uomgroups was initiated
                        if (AppLogic.SelectedUoMGroupDetails == null)
                        {
                            FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo);
                        }
                    }

                    // The list is shown after the entries have been filtered and their multipliers
                    // set, so the display matches what Done will send.
                    Screen.FillDataRepeater(myBinLocationStocks);

                    // A nonzero override quantity replaces the issued quantity as the target total
                    // shown on screen.
                    decimal total = AppLogic.OverrideQuantity != 0 ? AppLogic.OverrideQuantity : AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity;
                    Screen.FillTotalQuantity(total, TotalSelectedQuantity, GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedProductionOrderLine.ItemNo, AppLogic.OverrideUoMCode), AppLogic.OverrideUoMCode);
                }
                catch (Exception ex)
                {
                    AppLogic.HandleException(ex);
                }
            }
            finally
            {
                // The finally block sets the UoM label, applies the quantity prefill and restores
                // the cursor even when loading threw.
                Screen.SetUoMText(String.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? initialUoMText : SelectedUoMGroupDetailsUoMCode);

                AutoFillQuantity();

                // Try set default cursor
                this.TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Selects the first entry when none is selected, then prefills Quantity by configuration:
        /// None leaves it unchanged, One sets 1, and RemainingQuantity sets what is still needed in
        /// the current UoM.
        /// </summary>
        private void AutoFillQuantity()
        {
            if (mySelectedBinLocationStock == null && myBinLocationStocks != null && myBinLocationStocks.Count > 0)
            {
                mySelectedBinLocationStock = myBinLocationStocks[0];
            }

            if (AppLogic.Me.SelectedProductionOrderLine == null || AppLogic.Configuration.PrefillQtyForReturnComponents == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
            {
                return;
            }

            if (AppLogic.Configuration.PrefillQtyForReturnComponents == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
            {
                Quantity = 1;
            }
            else if (AppLogic.Configuration.PrefillQtyForReturnComponents == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
            {
                // Example: issued 10, already selected 4, multiplier 12 for the current UoM gives
                // (10 - 4) * 12 = 72. When the screen shows a total, the override quantity is the
                // target instead of the issued one.
                decimal req = (Screen.HasTotalQuantity ? AppLogic.OverrideQuantity : AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity) - TotalSelectedQuantity;
                req = req * GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedProductionOrderLine.ItemNo, this.UoM);
                // Round-tripping through QuantityFormat rounds to the displayed precision; a
                // negative remainder, when more than the target is selected, is clamped to 0.
                double quantityNormalized = double.Parse(req.ToString(QuantityFormat));
                Quantity = decimal.Parse(quantityNormalized.ToString(QuantityFormat)) < 0 ? 0 : decimal.Parse(quantityNormalized.ToString(QuantityFormat));
            }

        }

        /// <summary>
        /// Asks the server for a new batch number and runs it through the usual batch validation;
        /// when generation throws, the exception is handled and validation still runs with an empty
        /// string.
        /// </summary>
        public void OnButtonNewBatch_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            string newBatchSerial = string.Empty;
            try
            {
                using (LMSServices service = new LMSServices())
                {
                    newBatchSerial = service.Services.GenerateBatchNumber(
                            AppLogic.BLRequestCtx,
                            AppLogic.Me.Employee.EmployeeID,
                            "TODO",
                            VVDocumentType.VVDocumentTypeEnum.ProductionOrder,
                            AppLogic.Me.SelectedProductionOrder.AbsEntry,
                            AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                            AppLogic.Me.SelectedProductionOrderLine.ItemNo);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }

            Screen.SetBatch(newBatchSerial);
            OnTextBatch_Validating(newBatchSerial);
        }

        /// <summary>
        /// Adds the entered quantity to the matching entry or creates a new one; a zero quantity is
        /// silently ignored, while a negative one lowers an existing entry.
        /// </summary>
        public override void OnButtonAdd_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (myWarehouse.BinActivated && (myBinLocation == null))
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

            // All list quantities are kept in inventory UoM, so the entry is converted before it
            // is compared or added.
            decimal inventoryUoMQuantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myQuantity);

            BinLocationStockBatch existingBinStock = GetBinStockIfAlreadyAdded();
            // Example: an entry holding 5 accepts -5, which reaches 0 and is removed on reload,
            // but rejects -7 because the result would be -2.
            if ((existingBinStock != null) && (existingBinStock.OnHandQuantity + inventoryUoMQuantity) < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            try
            {
                if (existingBinStock != null)
                {
                    existingBinStock.OnHandQuantity += inventoryUoMQuantity;
                }
                else
                {
                    AddNewBinLocationStockToMyBinStocks();
                }

                // Reloading re-filters and redisplays the edited local list and reruns the
                // quantity prefill for the next entry.
                OnReload();
                // Under a prefill mode the reload has already set the next quantity, so Quantity
                // is cleared only when prefill is None.
                if (AppLogic.Configuration.PrefillQtyForReturnComponents == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                {
                    Quantity = 0;
                }

                // The batch is cleared so that each entry needs a new batch scan or input.
                myBatchNumber = null;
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
        /// Unlike Add, this replaces the matching entry's quantity instead of adding to it; zero is
        /// accepted and removes the entry on reload, because empty entries are filtered out.
        /// </summary>
        public override void OnButtonUpdate_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (myWarehouse.BinActivated && (myBinLocation == null))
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

            decimal inventoryUoMQuantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myQuantity);
            try
            {
                BinLocationStockBatch existingBinStock = GetBinStockIfAlreadyAdded();
                if (existingBinStock != null)
                {
                    existingBinStock.OnHandQuantity = inventoryUoMQuantity;
                }
                else
                {
                    AddNewBinLocationStockToMyBinStocks();
                }

                OnReload();
                if (AppLogic.Configuration.PrefillQtyForReturnComponents == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                {
                    Quantity = 0;
                }

                myBatchNumber = null;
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
        /// Calls Done automatically once the selected total matches the target at the displayed
        /// precision, unless configuration keeps screens open after completion.
        /// </summary>
        private void CheckQuantitiesDone()
        {
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
            {
                return;
            }

            if (Screen.HasTotalQuantity)
            {
                decimal value = TotalSelectedQuantity;
                // Comparing formatted strings means, with QuantityFormat "0.00", a total of 4.999
                // shows as "5.00" and counts as equal to a target of 5.
                if (value.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
                {
                    OnButtonDone_Click();
                    return;
                }
            }
            else
            {
                decimal value = TotalSelectedQuantity;
                // Without a shown total, both sides are rounded through QuantityFormat and
                // compared as decimals against the issued quantity.
                if (decimal.Parse(value.ToString(QuantityFormat)) == decimal.Parse(AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity.ToString(QuantityFormat)))
                {
                    OnButtonDone_Click();
                }
            }
        }

        /// <summary>
        /// Checks the totals, then saves the local list on the server as prepared return
        /// transactions; the screen closes only when every step succeeds.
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

                // The warning passes the excess over the issued quantity, for example 12 selected
                // against 10 issued gives 2.
                if (TotalSelectedQuantity > AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity)
                {
                    AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsIssuedQuantity", TotalSelectedQuantity - AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity));
                    return;
                }

                if (Screen.HasTotalQuantity)
                {
                    if (TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }

                // OnReload replaces a null list with an empty one, so the list is set here once
                // the screen has loaded.
                if (myBinLocationStocks.Count > 0)
                {
                    List<MobileTransactionParameters> transactions = new List<MobileTransactionParameters>();
                    foreach (BinLocationStockBatch batch in myBinLocationStocks)
                    {
                        // One transaction per entry, based on the production order line; the
                        // quantity is the entry's inventory UoM amount.
                        transactions.Add(new MobileTransactionParameters
                        {
                            BaseDocEntry = AppLogic.Me.SelectedProductionOrder.AbsEntry,
                            BaseDocLine = AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                            BaseDocType = VVDocumentType.VVDocumentTypeEnum.ProductionOrder,
                            BatchNum = batch.BatchNumber,
                            BinCode = batch.BinLocationCode,
                            BinInternalNumber = batch.BinInternalNumber,
                            CloseSourceLine = false,
                            DocEntry = int.MinValue,
                            DocLine = int.MinValue,
                            DocType = VVDocumentType.VVDocumentTypeEnum.ReturnComponents,
                            EmployeeID = AppLogic.Me.Employee.EmployeeID,
                            HeadCode = string.Empty,
                            ItemCode = batch.ItemCode,
                            OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                            PostingDate = DateTime.Now,
                            Quantity = batch.OnHandQuantity,
                            SerialNumbers = null,
                            UoMCode = batch.UoM,
                            WarehouseCode = batch.WarehouseCode,
                        });
                    }

                    using (LMSServices service = new LMSServices())
                    {
                        string rc = service.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, transactions);
                        // An empty or null result from preparation is treated as failure, and the
                        // screen stays open.
                        if (string.IsNullOrEmpty(rc))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfReturnComponentsFailed"));
                            return;
                        }
                    }

                }
                else
                {
                    // An empty list means nothing is to be returned, so any return transactions
                    // prepared earlier for this line are deleted on the server.
                    using (LMSServices service = new LMSServices())
                    {
                        bool rc = service.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx,
                                                                              AppLogic.Me.SelectedProductionOrder.AbsEntry,
                                                                              AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                                                                              VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder),
                                                                              VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReturnComponents));
                        if (!rc)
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
                // Returning here keeps the screen open after a handled error; the finally block
                // still restores the cursor.
                return;
            }
            finally
            {
                // Try set default cursor
                this.TrySetCursorToDefault();
            }

            // Reached only on the success path, since every failed check returns inside the try
            // block.
            this.OnCancel_Clicked();
        }

        /// <summary>
        /// Decodes the text; a batch barcode must match the line's item and carry a batch number,
        /// and any other input is used as a plain batch number.
        /// </summary>
        public override bool OnTextBatch_Validating(string batchText)
        {
            AppLogic.Me.BarCodeDecoded = DecodeBarCode(batchText);

            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.Me.SelectedProductionOrderLine.ItemNo))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                    // A rejected scan clears both the stored batch and the field, so Add and
                    // Update refuse until a valid batch is entered.
                    myBatchNumber = null;
                    Screen.ClearBatchNumber();
                    return false;
                }

                if (String.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.BatchNumber))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainBatchNumber"));
                    myBatchNumber = null;
                    Screen.ClearBatchNumber();
                    return false;
                }

                this.myBatchNumber = AppLogic.Me.BarCodeDecoded.BatchNumber;
                Screen.SetBatch(myBatchNumber);

                // A barcode quantity of zero leaves the current quantity unchanged.
                if (AppLogic.Me.BarCodeDecoded.Quantity != 0)
                {
                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                }

                return true;
            }

            // For non-batch input the decoded value is used, or an empty string when nothing was
            // decoded.
            batchText = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";

            // Computed before myBatchNumber is overwritten: only a change from one non-empty batch
            // to a different value counts, so the first entry of a batch keeps the quantity.
            bool batchTextModified = !String.IsNullOrEmpty(this.myBatchNumber) && (this.myBatchNumber != batchText);

            if (!String.IsNullOrEmpty(batchText))
            {
                this.myBatchNumber = batchText;
            }
            else
            {
                this.myBatchNumber = null;
            }

            if (batchTextModified)
            {
                // Reset Quantity if the batch number is changed
                this.Quantity = 0;
            }

            return true;
        }

        /// <summary>
        /// Focusing a row loads its item's UoM details and copies its bin, batch and special fields
        /// into the form; the prefill then runs either way.
        /// </summary>
        public override void OnFocused_Changed(BinLocationStockBatch batchStock)
        {
            if (!myPreventFocusChange && batchStock != null)
            {
                Item selectedItem = GetItem(batchStock.ItemCode);
                // The selected UoM follows the focused row's own UoM, which affects later
                // conversions in Add, Update and the prefill.
                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(selectedItem.UoMGroup, batchStock.UoM);

                mySelectedBinLocationStock = batchStock;

                Screen.SetUoMText(String.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? selectedItem.InventoryUoMName : SelectedUoMGroupDetailsUoMCode);
                Screen.FillAndValidateBinLocation(mySelectedBinLocationStock.BinLocationCode);
                Screen.FillAndValidateBatchNumber(mySelectedBinLocationStock.BatchNumber);
                Screen.FillSpecialFields(mySelectedBinLocationStock);
            }
            else if (AppLogic.Me.BarCodeDecoded == null || AppLogic.Me.BarCodeDecoded.Type != VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                Quantity = 0;
            }

            AutoFillQuantity();
        }
    }
}
