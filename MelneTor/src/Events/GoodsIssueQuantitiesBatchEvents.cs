/*
 * Lets the user pick batch and bin quantities for the selected goods-issue line. On activation it
 * sets up the item, warehouse and quantity, loads the line's prepared batch rows from the server
 * on the first activation, and applies a bin or batch handed back by another screen. Add and
 * Update change rows of myBinLocationStocks in memory only: they convert the entered quantity to
 * inventory units and check stock first. Each change reloads the grid and totals, and can finish
 * the screen by itself once the total matches the override quantity. Done turns the rows into
 * mobile transaction lines prepared on the server and stores the returned head code, or deletes
 * the line's prepared transactions when no rows remain, and then closes through OnCancel_Clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor.Screens;
using BXMobileLMSData;
using Enums = BXMobileLMSData.Enums;
using BXMobileLMSData.Enums;
using BXMobileLMSServices;

namespace MelneTor.Events
{
    public class GoodsIssueQuantitiesBatchEvents : QuantitiesBatchBaseEvents
    {
        #region Properties
        protected IGoodsIssueQuantitiesBatchScreen Screen
        {
            get { return ((IGoodsIssueQuantitiesBatchScreen)(base.Screen)); }
            set { base.Screen = value; }
        }
        public override string UoM
        {
            // Falls back to the line's own UoM code while no UoM from a UoM group is selected. New
            // rows store this value as their UoM.
            get { return SelectedUoMGroupDetailsUoMCode ?? AppLogic.SelectedGoodsIssueLine.UoMCode; }
        }

        #endregion
        #region EventHandlers

        #region OnActivate
        public override void OnActivate()
        {
            base.OnActivate();
            // myPreventFocusChange stays true while the fields and grid are filled, and is cleared
            // only after OnReload.
            myPreventFocusChange = true;
            Screen.SetItem(AppLogic.SelectedGoodsIssueLine.ItemCode + " * " + AppLogic.SelectedGoodsIssueLine.ItemName);
            // The warehouse's BinActivated flag decides whether Add and Update require a bin and
            // what bin data new rows store.
            myWarehouse = GetWarehouse(AppLogic.SelectedGoodsIssueLine.WarehouseCode);
            Quantity = 0;
            // These run only on the first activation. myFirstActivation is cleared only after
            // OnReload, so the first reload can still fetch rows from the server.
            if (myFirstActivation)
            {
                ResetBinLocationField();
                FillFieldsByGS1128();
            }
            OnReload();
            myPreventFocusChange = false;
            myFirstActivation = false;
            
            // A bin or batch left in AppLogic.Me by another screen, such as the stock info screen
            // opened from OnFindStocks_Pressed, is shown and run through the same validation as
            // typed input.
            if (!string.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
            {
                Screen.SetBinLocation(AppLogic.Me.SelectedBinLocationCode);
                OnTextBinLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
            }

            if (!string.IsNullOrEmpty(AppLogic.Me.SelectedBatchNumber))
            {
                Screen.SetBatch(AppLogic.Me.SelectedBatchNumber);
                OnTextBatch_Validating(AppLogic.Me.SelectedBatchNumber);
            }

            // Clears the item, bin and batch handed back by another screen, so they are not used
            // again on the next activation.
            AppLogic.SelectedItem = null;
            AppLogic.Me.SelectedBinLocationCode = null;
            AppLogic.Me.SelectedBatchNumber = null;
        }
        #endregion

        public override void OnReload()
        {
            // The display UoM name is the override UoM code when one is set, otherwise the item's
            // inventory UoM name. It is used for the total and as the fallback UoM label.
            string itemsInventoryUoMName = string.IsNullOrEmpty(AppLogic.OverrideUoMCode)
                                               ? AppLogic.SelectedGoodsIssueLine.Item.InventoryUoMName
                                               : AppLogic.OverrideUoMCode;
            try
            {
                Screen.SetCursorToWait();
                using (LMSServices services = new LMSServices())
                {
                    // Fetched from the server only on the first activation while the list is empty.
                    // After that, added, updated and emptied rows live only in memory until Done.
                    if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                    {
// An empty TransactionLineCode is replaced by a fixed code before the server call.
myBinLocationStocks = services.Services.GetMobileTransactionsConvertedToBatchStocks(AppLogic.BLRequestCtx,
                                                                                                    string.IsNullOrEmpty(AppLogic.SelectedGoodsIssueLine.TransactionLineCode)
                                                                                                        ? "-666"
                                                                                                        : AppLogic.SelectedGoodsIssueLine.TransactionLineCode);
                    }
                    // A null result becomes an empty list so Add, Update and Done can use it.
                    // Otherwise every reload removes rows with zero or negative on-hand quantity,
                    // which is how an Update to 0 deletes a row.
                    if (myBinLocationStocks == null)
                    {
                        myBinLocationStocks = new List<BinLocationStockBatch>();
                    }
                    else
                    {
                        myBinLocationStocks.RemoveAll(
                            stock => stock.OnHandQuantity <= 0);
                    }

                    if (myBinLocationStocks != null)
                    {
                        foreach (BinLocationStockBatch binLocationStock in myBinLocationStocks)
                        {
                            // Items with a negative UoMGroup take the override UoM code, or the
                            // inventory UoM name when it is empty, and a multiplier of 1 /
                            // ItemsUnitMsr; an ItemsUnitMsr of 12 gives 1/12. Other items take
                            // GetFromInventoryQtyMultiplier for the row's own UoM.
                            if (AppLogic.SelectedGoodsIssueLine.Item.UoMGroup < 0)
                            {
                                binLocationStock.UoM = AppLogic.OverrideUoMCode;
                                if (string.IsNullOrEmpty(binLocationStock.UoM))
                                {
                                    binLocationStock.UoM = AppLogic.SelectedGoodsIssueLine.Item.InventoryUoMName;
                                }
                                binLocationStock.QuantityMultiplier = 1 / AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr;
                            }
                            else
                            {
                                binLocationStock.QuantityMultiplier = GetFromInventoryQtyMultiplier(binLocationStock.ItemCode, binLocationStock.UoM);
                            }
                        }
                    }
                    if (AppLogic.SelectedUoMGroupDetails == null)
                    {
                        FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.SelectedGoodsIssueLine.ItemCode);
                    }
                }

                Screen.FillDataRepeater(myBinLocationStocks);
                // With UoM group details, the total's multiplier comes from
                // GetFromInventoryQtyMultiplier for the display UoM. Without them it is 1 /
                // ItemsUnitMsr, the same as for rows without a UoM group.
                decimal quantitiesMultiply = AppLogic.SelectedUoMGroupDetails != null
                                                 ? GetFromInventoryQtyMultiplier(AppLogic.SelectedGoodsIssueLine.ItemCode, itemsInventoryUoMName)
                                                 : 1 / AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr;
                Screen.FillTotalQuantity(AppLogic.OverrideQuantity,
                                         TotalSelectedQuantity,
                                         quantitiesMultiply,
                                         itemsInventoryUoMName);
            }
            catch (Exception exception)
            {
                AppLogic.HandleException(exception);
            }
            finally
            {
                // Runs in finally so the UoM label is set even when loading fails; a selected
                // group UoM code takes precedence over the display name.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode)
               ? itemsInventoryUoMName
               : SelectedUoMGroupDetailsUoMCode);
               TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Appends one row for the current batch, bin and quantity. When the warehouse has no bins,
        /// the bin number is int.MinValue and the bin code is empty. OnHandQuantity is stored in
        /// inventory units: the entry is converted with SelectedUoMToInventoryUoM or multiplied by
        /// ItemsUnitMsr, so 3 units at 12 give 36. The UoM entry comes from the selected group
        /// details, or else from the line.
        /// </summary>
        private void AddNewBinLocationStockToMyBinStocks()
        {
                myBinLocationStocks.Add(new BinLocationStockBatch
                                            {
                                                BatchNumber = myBatchNumber,
                                                BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : int.MinValue,
                                                BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
                                                ItemCode = AppLogic.SelectedGoodsIssueLine.ItemCode, 
                                                ItemName = AppLogic.SelectedGoodsIssueLine.ItemName,
                                                ItemType = ItemType.Batch,
                                                OnHandQuantity = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(AppLogic.SelectedGoodsIssueLine.ItemCode, myQuantity) : myQuantity * AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr,
												UoMEntry = AppLogic.SelectedUoMGroupDetails != null ? AppLogic.SelectedUoMGroupDetails.UoMAbsEntry : AppLogic.SelectedGoodsIssueLine.UoMEntry,
                                                UoM = UoM,
                                                WarehouseCode = myWarehouse.WarehouseCode,
                                            });
        }


        public override void OnTextUoM_Pressed()
        {
            // Without a selected line there is no item whose UoMs could be offered.
            if (AppLogic.SelectedGoodsIssueLine == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }
            OpenUoMSelectionForItem(AppLogic.SelectedGoodsIssueLine.ItemCode);
        }

        public override void OnButtonAdd_Click()
        {
            if (!IsServerConnectionAlive())
                return;
            // A bin is required only in bin-activated warehouses, and a batch is always required.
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
            // Zero returns without a message. Negative values get past this check and can reduce
            // an existing row.
            if (myQuantity == 0)
            {
                return;
            }
            // Converted to inventory units the same way as new rows, so the checks below compare
            // like with like.
            decimal selectedQuantity = AppLogic.SelectedUoMGroupDetails != null
                                           ? SelectedUoMToInventoryUoM(AppLogic.SelectedGoodsIssueLine.ItemCode, myQuantity)
                                           : myQuantity * AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr;
            BinLocationStockBatch stock = GetBinStockIfAlreadyAdded();
            // An existing row may be reduced but not below zero: a row holding 10 with -15 entered
            // after conversion is rejected with PleaseSelectTheCorrectQuantity.
            if (stock != null && stock.OnHandQuantity + selectedQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }
            // The batch's new running total in this bin is checked against stock.
            if (!QuantitiesAvailable(GetSelectedQuantity(true) + selectedQuantity))
                return;

            try
            {
                // Adds to the row found by GetBinStockIfAlreadyAdded or appends a new one; nothing
                // reaches the server before OnButtonDone_Click.
                if (stock != null)
                {
                    stock.OnHandQuantity += selectedQuantity;
                }
                else
                {
                   AddNewBinLocationStockToMyBinStocks();
                }
                // OnReload refreshes the grid and total from the in-memory list. Quantity and
                // batch inputs are then cleared and focus returns to the batch field for the next
                // scan.
                OnReload();
                Quantity = 0;
                myBatchNumber = null;
                Screen.ClearBatchNumber();
                Screen.FocusOnBatchNumber();
                Screen.ClearSpecialFields();
                if (Screen.HasTotalQuantity)
                {
                    // Totals are compared as strings in QuantityFormat, so differences below the
                    // shown precision are ignored. When they match and
                    // DontCloseScreensWithCompletedQty is off, Done runs at once.
                    if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat)
                        && !AppLogic.Configuration.DontCloseScreensWithCompletedQty)
                    {
                        OnButtonDone_Click();
                    }
                }

            }
            catch (Exception exception)
            {
                AppLogic.HandleException(exception);
            }
        }
        /// <summary>
        /// Unlike Add, this sets the matching row to the entered quantity instead of adding to it,
        /// and it accepts 0 but not negative values.
        /// </summary>
        public override void OnButtonUpdate_Click()
        {
            if (!IsServerConnectionAlive())
                return;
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
            decimal selectedQuantity = AppLogic.SelectedUoMGroupDetails != null
                                           ? SelectedUoMToInventoryUoM(AppLogic.SelectedGoodsIssueLine.ItemCode, myQuantity)
                                           : myQuantity * AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr;
            // A zero quantity skips the stock check; the row is set to 0, and the OnReload below
            // removes it. Otherwise the checked figure is the total with
            // GetSelectedQuantity(false) taken out and the new quantity put in: a total of 20, a
            // value of 8 and a new 5 give 17.
            if (selectedQuantity != 0.0M)
            {
                if (!QuantitiesAvailable(TotalSelectedQuantity + selectedQuantity - GetSelectedQuantity(false)))
                    return;
            }
            try
            {
                BinLocationStockBatch stock = GetBinStockIfAlreadyAdded();
                if (stock != null)
                {
                    stock.OnHandQuantity = selectedQuantity;
                }
                else
                {
                    AddNewBinLocationStockToMyBinStocks();
                }
                OnReload();
                Quantity = 0;
                myBatchNumber = null;
                Screen.ClearBatchNumber();
                Screen.FocusOnBatchNumber();
                Screen.ClearSpecialFields();
                if (Screen.HasTotalQuantity)
                {
                    if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat)
                        && !AppLogic.Configuration.DontCloseScreensWithCompletedQty)
                    {
                        OnButtonDone_Click();
                    }
                }

            }
            catch (Exception exception)
            {
                AppLogic.HandleException(exception);
            }
        }

        /// <summary>
        /// Checks stock for the line's item and warehouse, passing int.MinValue for the three
        /// remaining arguments.
        /// </summary>
        private bool QuantitiesAvailable(decimal neededQuantity)
        {
            return
                QuantitiesAvailable(neededQuantity, AppLogic.SelectedGoodsIssueLine.ItemCode,
                                    AppLogic.SelectedGoodsIssueLine.WarehouseCode, int.MinValue, int.MinValue, int.MinValue);
        }
        public override void OnButtonDone_Click()
        {
            if (!IsServerConnectionAlive())
                return;
            try
            {
                Screen.SetCursorToWait();
                // On screens showing a total, nothing is sent while the selected total differs
                // from the override quantity.
                if (Screen.HasTotalQuantity)
                {
                    if (TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }
                // With rows present, each in-memory row becomes one transaction line. The account,
                // currency, distribution rule and price are read from GoodsIssueLinesEvents; the
                // dates and remarks come from the selected issue, and PostingDate is the current
                // time.
                if (myBinLocationStocks.Count > 0)
                {
                    List<MobileTransactionParameters> transactionLines = new List<MobileTransactionParameters>();
                    foreach (BinLocationStockBatch stock in myBinLocationStocks)
                    {
                        // ItemsPerUnit inverts the row's multiplier, so 1/12 gives 12, and a zero
                        // multiplier gives 1 instead of dividing by zero. HeadCode is the current
                        // head code, or an empty string when there is none.
                        transactionLines.Add(new MobileTransactionParameters
                        {
                            AccountCode = GoodsIssueLinesEvents.AccountNumber,
                            BaseDocEntry = AppLogic.SelectedGoodsIssue.DocEntry,
                            BaseDocLine = AppLogic.SelectedGoodsIssueLine.LineNumber,
                            BaseDocType = Enums.VVDocumentType.VVDocumentTypeEnum.None,
                            BatchNum = stock.BatchNumber,
                            BinCode = stock.BinLocationCode,
                            BinInternalNumber = stock.BinInternalNumber,
                            CloseSourceLine = false,
                            Currency = GoodsIssueLinesEvents.Currency,
                            DistributionRuleCode = GoodsIssueLinesEvents.DistributionRule,
                            DocDate = AppLogic.SelectedGoodsIssue.DocDate,
                            DocEntry = int.MinValue,
                            DocLine = int.MinValue,
                            DocType = Enums.VVDocumentType.VVDocumentTypeEnum.GoodsIssue,
                            EmployeeID = AppLogic.Me.Employee.EmployeeID,
                            HeadCode = AppLogic.CurrentCreateGoodsIssueTransactionHeadCode == null ? string.Empty : AppLogic.CurrentCreateGoodsIssueTransactionHeadCode,
                            ItemCode = stock.ItemCode,
                            ItemsPerUnit = stock.QuantityMultiplier == 0.0M ? 1.0M : 1.0M / stock.QuantityMultiplier,
                            OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                            PostingDate = DateTime.Now,
                            Quantity = stock.OnHandQuantity,
                            Remarks = AppLogic.SelectedGoodsIssue.Remarks,
                            SerialNumbers = null,
                            UnitPrice = GoodsIssueLinesEvents.Price,
   							UoMAbsEntry = stock.UoMEntry, 
                            UoMCode = stock.UoM,
                            WarehouseCode = AppLogic.SelectedGoodsIssueLine.WarehouseCode
                        });
                    }
                    using (LMSServices services = new LMSServices())
                    {
                        // An empty returned head code means preparation failed, and the screen
                        // stays open. A non-empty one is stored, and later Done calls send it back
                        // as HeadCode.
                        string headCode = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, transactionLines);
                        if (string.IsNullOrEmpty(headCode))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfGoodsIssueLinesFailed"));
                            return;
                        }
                        AppLogic.CurrentCreateGoodsIssueTransactionHeadCode = headCode;
                    }
                }
                else
                {
                    // With no rows left, the line's prepared transactions are deleted on the
                    // server by its TransactionLineCode. A failed delete keeps the screen open.
                    using (LMSServices services = new LMSServices())
                    {
                        bool deleteOperationSucceeded = services.Services.DeleteMobileTransactionsForLineCode(AppLogic.BLRequestCtx, AppLogic.SelectedGoodsIssueLine.TransactionLineCode);
                        if (!deleteOperationSucceeded)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedGoodsIssueLines"));
                            return;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
               AppLogic.HandleException(exception);
               // Returning here, as the early returns inside try also do, skips OnCancel_Clicked,
               // so the screen closes only after a successful prepare or delete.
               return;
            }
            finally
            {
                TrySetCursorToDefault();
            }
            OnCancel_Clicked();
        }
        public override void OnCancel_Clicked()
        {
            // EnableItemClear is set before the base cancel, both after Done and on a plain
            // cancel.
            GoodsIssueLinesEvents.EnableItemClear = true;
            base.OnCancel_Clicked();
        }

        public override bool OnTextBatch_Validating(string batchText)
        {
            try
            {
                // Cleared first, so only a batch confirmed by GetBatch stays set. Empty text
                // returns true with no batch, which Add and Update then reject.
                myBatchNumber = null;
                if (string.IsNullOrEmpty(batchText))
                {
                    return true;
                }
                using (LMSServices services = new LMSServices())
                {
                    // The decoded barcode is kept in AppLogic.Me.BarCodeDecoded. A batch barcode
                    // must list the line's item code and carry a batch number. Any other decoded
                    // code supplies its Value as the batch code, and a null decode supplies an
                    // empty string.
                    AppLogic.Me.BarCodeDecoded = DecodeBarCode(batchText);
                    string batchCode;
                    if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                    {
                        if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.SelectedGoodsIssueLine.ItemCode))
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
                        batchCode = AppLogic.Me.BarCodeDecoded.BatchNumber;
                    }
                    else
                    {
                        batchCode = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";
                    }
                    // The batch is looked up on the server for the line's item, and myBatchNumber
                    // takes the server's BatchNumber.
                    Batch batch = services.Services.GetBatch(AppLogic.BLRequestCtx, AppLogic.SelectedGoodsIssueLine.ItemCode, batchCode);
                    if (batch == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BatchIDNotFound", batchCode));
                        Screen.FocusOnBatchNumber();
                        return false;
                    }
                    myBatchNumber = batch.BatchNumber;
                    // Only for batch barcodes, the field is rewritten with the batch number and a
                    // non-zero encoded quantity is copied into Quantity.
                    if (AppLogic.Me.BarCodeDecoded != null &&
                        AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                    {
                        Screen.SetBatch(myBatchNumber);
                        if (AppLogic.Me.BarCodeDecoded.Quantity != 0)
                        {
                            Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
               // Exceptions go to HandleException, and the method still returns true.
               AppLogic.HandleException(exception);
            }
            return true;
        }

        public override bool OnTextBinLocation_Validating(string code)
        {
            // After the base validation, and only when PrefillUniqueBatchesForIssues is on, the
            // lookup receives the warehouse code for warehouses without bins and the bin code
            // otherwise. A returned batch is filled in and focus moves to quantity, skipping batch
            // entry.
            base.OnTextBinLocation_Validating(code);
            try
            {
                string batch = null;
                if (AppLogic.Configuration.PrefillUniqueBatchesForIssues)
                {
                    batch = GetUniqueBatchForItemAndBinOrWarehouse(AppLogic.SelectedGoodsIssueLine.ItemCode, !myWarehouse.BinActivated ? myWarehouse.WarehouseCode : code);
                    if (!string.IsNullOrEmpty(batch))
                    {
                        myBatchNumber = batch;
                        Screen.SetBatch(batch);
                        Screen.FocusOnQuantity();
                    }
                }
            }
            catch (Exception exception)
            {
               AppLogic.HandleException(exception);
            }
            return true;
        }
        public override void OnTextQuantity_Validating(string text)
        {
            // Quantity parsing uses the selected line's item.
            OnTextQuantity_Validating(text, AppLogic.SelectedGoodsIssueLine.Item);
        }

        #region Find Stocks

        /// <summary>
        /// Opens the stock info screen for the line's warehouse and item, with the current bin (or
        /// null), the current batch and the two configuration flags. A bin or batch picked there
        /// comes back through AppLogic.Me and is applied on the next OnActivate.
        /// </summary>
        public void OnFindStocks_Pressed()
        {
            if (!IsServerConnectionAlive())
                return;
            AppLogic.NewStockInfoScreen(
                AppLogic.SelectedGoodsIssueLine.WarehouseCode,
                myBinLocation != null ? myBinLocation.BinLocationCode : null,
                AppLogic.SelectedGoodsIssueLine.ItemCode,
                myBatchNumber,
                AppLogic.Configuration.AllowSelectingFindStocksLocation,
                AppLogic.Configuration.AllowSelectingFindStocksBatch);
        }

        #endregion Find Stocks

        #endregion EventHandlers
    }
}
