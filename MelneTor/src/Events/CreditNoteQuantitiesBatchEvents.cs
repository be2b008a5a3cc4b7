/*
 * Drives a screen where the user picks bin locations, batches and quantities to return on a credit
 * note against the selected AR invoice line. On first activation the line's allocations are
 * fetched once, from the invoice or else from its base document, and kept in myInvoiceAllocations.
 * Every entered batch is checked against those allocations, and so is every bin when the location
 * must match. OnReload reloads the chosen rows (myBinLocationStocks) from earlier prepared
 * transactions and refreshes the grid and totals. Add and Update change those rows within the
 * allocation limits and then call OnReload. Done sends the rows to the server as prepared
 * credit-note lines, or deletes earlier preparations when no rows remain, and then calls
 * OnCancel_Clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    /// <summary>
    /// Handlers share inherited state (myWarehouse, myBinLocation, myBatchNumber, myQuantity,
    /// myBinLocationStocks, myFirstActivation); AppLogic.SelectedInvoice and SelectedInvoiceLine
    /// must be set before activation, since OnActivate and the handlers dereference them directly.
    /// </summary>
    public class CreditNoteQuantitiesBatchEvents : QuantitiesBatchBaseEvents
    {
        #region MemberProperties

        /// <summary>
        /// Hides the base Screen with the credit-note screen interface; the getter casts
        /// base.Screen, so a screen object of another type makes every access here throw
        /// InvalidCastException.
        /// </summary>
        protected new ICreditNoteQuantitiesBatchScreen Screen
        {
            get { return (ICreditNoteQuantitiesBatchScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Allocations of the invoice line, or of its base document line when the invoice line has
        /// none; loaded once on first activation and used as the allowed batches, bins and upper
        /// quantity bounds.
        /// </summary>
        private List<DocLineAllocation> myInvoiceAllocations;
        #endregion

        #region Implemented

        /// <summary>
        /// Falls back from the UoM chosen in the group details, to the line's own unit, to the
        /// item's inventory UoM; new rows added by this screen are tagged with this value.
        /// </summary>
        public override string UoM
        {
            get { return SelectedUoMGroupDetailsUoMCode ?? (AppLogic.SelectedInvoiceLine.Unit ?? AppLogic.SelectedInvoiceLine.Item.InventoryUoMName); }
        }

        public override void OnActivate()
        {
            base.OnActivate();

            myPreventFocusChange = true;

            Screen.SetItem(AppLogic.SelectedInvoiceLine.ItemCode + " * " + AppLogic.SelectedInvoiceLine.ItemName);
            myWarehouse = GetWarehouse(AppLogic.SelectedInvoiceLine.WarehouseCode);
            // Quantity is reset on every activation, while bin, allocations and the original
            // location are set up only on the first.
            Quantity = 0;

            // This block must run before OnReload, and myFirstActivation is cleared only after
            // OnReload, because OnReload also reads the flag to refetch an empty row list from the
            // server.
            if (myFirstActivation)
            {
                ResetBinLocationField();
                FillFieldsByGS1128();
                // Allocations must be loaded before FillOriginalBinLocation, which reads the first
                // of them.
                myInvoiceAllocations = GetDocLineAllocations();
                FillOriginalBinLocation();
            }

            OnReload();

            myPreventFocusChange = false;
            myFirstActivation = false;
        }

        /// <summary>
        /// Queries the server for the selected line's allocations as an AR invoice line; if that
        /// yields no entries, queries again with the line's base entry, base line and base document
        /// type, and returns the last result. The empty list created first is replaced by the
        /// service result in both paths.
        /// </summary>
        private List<DocLineAllocation> GetDocLineAllocations()
        {
            List<DocLineAllocation> allocs = new List<DocLineAllocation>();
            using (var serv = new LMSServices())
            {
                //We are working now with Invoice
                
                allocs = serv.Services.GetAllocationsForDocLine(AppLogic.BLRequestCtx, AppLogic.SelectedInvoice.DocEntry,
                    AppLogic.SelectedInvoiceLine.LineNumber,
                    (int)VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ARInvoice),
                    AppLogic.SelectedInvoiceLine.ItemCode,
                    AppLogic.SelectedInvoiceLine.WarehouseCode,
                    AppLogic.Me.Employee.BranchId);


                // No entries for the invoice line itself means the base document query supplies
                // the allocations instead.
                if (allocs.Count < 1)
                {
                    //If allocations not found we are working with delivery
                    allocs = serv.Services.GetAllocationsForDocLine(AppLogic.BLRequestCtx, AppLogic.SelectedInvoiceLine.BaseEntry,
                        AppLogic.SelectedInvoiceLine.BaseLine,
                        (int)VVDocumentType.ToInt(VVDocumentType.ToEnum(AppLogic.SelectedInvoiceLine.BaseType)),
                        AppLogic.SelectedInvoiceLine.ItemCode,
                        AppLogic.SelectedInvoiceLine.WarehouseCode,
                        AppLogic.Me.Employee.BranchId);
                }
                return allocs;
            }
        }

        private void FillOriginalBinLocation()
        {
            // Only the first allocation's bin is shown; with no allocations the bin shown is
            // empty.
            string invoiceBinCode = myInvoiceAllocations == null || myInvoiceAllocations.Count == 0 ? string.Empty : myInvoiceAllocations[0].BinCode;
            // For a warehouse without bins the warehouse code is shown instead, and the second
            // argument is true.
            Screen.SetLocationOriginal(myWarehouse.BinActivated ? invoiceBinCode : myWarehouse.WarehouseCode, !myWarehouse.BinActivated);
        }

        public override void OnReload()
        {
            // UoM for the totals line: the override code when one is set, otherwise the item's
            // inventory UoM.
            string scannerUoM = string.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? AppLogic.SelectedInvoiceLine.Item.InventoryUoMName : AppLogic.OverrideUoMCode;

            try
            {
                Screen.SetCursorToWait();

                // Server rows are fetched only when nothing is held yet, or on first activation
                // when the held list is empty; after that, the in-memory list edited by Add and
                // Update is kept. The query asks for transactions already prepared from this
                // invoice line into a credit note, so earlier work reappears when the screen is
                // opened again.
                using (LMSServices serv = new LMSServices())
                {
                    //If not retrieved from db
                    if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                    {
                        //We are working now with Invoice
                        myBinLocationStocks = serv.Services.GetMobileTransactionsConvertedToBatchStocks(AppLogic.BLRequestCtx, AppLogic.SelectedInvoiceLine.DocEntry,
                            AppLogic.SelectedInvoiceLine.LineNumber,
                           (int)VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ARInvoice),
                           (int)VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.CreditNote));
                    }

                    if (myBinLocationStocks == null)
                    {
                        myBinLocationStocks = new List<BinLocationStockBatch>();
                    }
                    else
                    {
                        // Drops rows with zero or negative quantity; this is how Update with 0
                        // removes a row, since it sets the row to 0 and then calls OnReload.
                        myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);
                    }

                    if (myBinLocationStocks != null)
                    {
                        foreach (BinLocationStockBatch stock in myBinLocationStocks)
                        {
                            //If on row uoms
                            if (AppLogic.SelectedInvoiceLine.Item.UoMGroup < 0)
                            {
                                // A negative UoMGroup marks items whose UoM is set per row; every
                                // row then takes the override UoM, or the inventory UoM when no
                                // override is set.
                                stock.UoM = AppLogic.OverrideUoMCode;
                                if (string.IsNullOrEmpty(stock.UoM))
                                {
                                    stock.UoM = AppLogic.SelectedInvoiceLine.Item.InventoryUoMName;
                                }
                                // For example, ItemsPerUnit 12 gives a multiplier of 1/12.
                                stock.QuantityMultiplier = 1 / AppLogic.SelectedInvoiceLine.ItemsPerUnit;
                            }
                            else
                            {
                                // Group UoM: the multiplier comes from the row's own UoM.
                                stock.QuantityMultiplier = GetFromInventoryQtyMultiplier(stock.ItemCode, stock.UoM);
                            }
                        }
                    }

                    // Ensures the UoM conversions in Add, Update and the totals line below have
                    // group details to work with.
                    if (AppLogic.SelectedUoMGroupDetails == null)
                        FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.SelectedInvoiceLine.ItemCode);
                }


                Screen.FillDataRepeater(myBinLocationStocks);

                // Same choice as for the rows: group conversion of the scanner UoM when group
                // details exist, else 1/ItemsPerUnit.
                var curQtyMultiplier = AppLogic.SelectedUoMGroupDetails != null ? GetFromInventoryQtyMultiplier(AppLogic.SelectedInvoiceLine.ItemCode, scannerUoM) : 1 / AppLogic.SelectedInvoiceLine.ItemsPerUnit;
                // A nonzero override quantity replaces the line's remaining open quantity as the
                // target shown in the totals.
                var remainder = AppLogic.OverrideQuantity != 0 ? AppLogic.OverrideQuantity : AppLogic.SelectedInvoiceLine.RemainingOpenQuantity;

                Screen.FillTotalQuantity(remainder, this.TotalSelectedQuantity, curQtyMultiplier,
                    scannerUoM);
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
            }
            finally
            {
                // Runs in finally so the UoM label and cursor are restored even when loading
                // fails.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? scannerUoM : SelectedUoMGroupDetailsUoMCode);
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Appends a row for the current batch in inventory units; without bins the bin number is
        /// int.MinValue and the bin code empty, the same no-location values
        /// SumQuantityForCurrentAlloc uses.
        /// </summary>
        private void AddNewBinLocationStockToMyBinStocks(decimal quantity)
        {
            myBinLocationStocks.Add(new BinLocationStockBatch()
            {
                BatchNumber = myBatchNumber,
                BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : int.MinValue,
                BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
                ItemCode = AppLogic.SelectedInvoiceLine.ItemCode,
                ItemName = AppLogic.SelectedInvoiceLine.ItemName,
                ItemType = ItemType.Batch,
                OnHandQuantity = quantity,
                UoM = UoM,
                WarehouseCode = myWarehouse.WarehouseCode
            });
        }

        public override void OnTextUoM_Pressed()
        {
            // A selected line is needed because the UoM list is built for that line's item.
            if (AppLogic.SelectedInvoiceLine == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            OpenUoMSelectionForItem(AppLogic.SelectedInvoiceLine.ItemCode);
        }

        /// <summary>
        /// Adds the entered quantity to the existing row for the current entry, or creates a row,
        /// after checking it against the allocation limits. A negative amount can reduce an
        /// existing row; with no existing row it creates a row that OnReload then removes.
        /// </summary>
        public override void OnButtonAdd_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            // Checks run in the order bin, batch, quantity, so only the first missing field is
            // reported.
            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField")+" "+ AppLogic.TranslateText("BinLocation"));
                return;
            }
            if (myBatchNumber == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Batch"));
                return;
            }

            // A zero quantity is ignored without a message.
            if (myQuantity == 0)
                return;

            // Converts the entered quantity to inventory units: through the UoM group when details
            // are selected, else by ItemsPerUnit, e.g. 3 entered with ItemsPerUnit 12 gives 36.
            decimal quantity = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(AppLogic.SelectedInvoiceLine.ItemCode, myQuantity) : myQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit;

            BinLocationStockBatch alreadyAdded = GetBinStockIfAlreadyAdded();
            // A negative entry may lower an existing row but not below zero: 10 on hand plus -15
            // is rejected.
            if (alreadyAdded != null && alreadyAdded.OnHandQuantity + quantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            try
            {
                // Strict match: the allocation for this batch in the chosen bin, or in the
                // warehouse when bins are off.
                DocLineAllocation currentAlloc = myInvoiceAllocations.SingleOrDefault(alloc => alloc.DistNumber == myBatchNumber && (!myWarehouse.BinActivated ? alloc.WarehouseCode == myWarehouse.WarehouseCode : alloc.BinInternalNumber == myBinLocation.InternalNumber));
                if (alreadyAdded != null)
                {
                    // When the location need not match, the limit becomes the batch's total over
                    // all allocations, whatever their bin or warehouse.
                    if (!AppLogic.Configuration.CreditNoteDocLocationMustBeTheSame)
                    {
                        currentAlloc = myInvoiceAllocations.FirstOrDefault(alloc => alloc.DistNumber == myBatchNumber);
                        if (currentAlloc != null)
                        {
                            currentAlloc = SumQuantityForCurrentAlloc(currentAlloc);

                        }
                    }
                    // The row after the change must stay within the limit: row 8 plus 3 against an
                    // allocation of 10 gives 11 and is rejected.
                    if (alreadyAdded.OnHandQuantity + quantity > currentAlloc.Quantity)
                    {
                        ShowQtyExceedsOpenQtyErrorMessage(currentAlloc);
                        Screen.FocusOnQuantity();
                        return;
                    }
                    if (!AppLogic.Configuration.CreditNoteDocLocationMustBeTheSame)
                    {
                        // In relaxed mode the batch total across all rows is also checked:
                        // allocations of 6 and 4 in two bins give 10, and rows of 5 and 3 plus 4
                        // more make 12, so the entry is rejected.
                        if (myBinLocationStocks.Where(stock => stock.BatchNumber == myBatchNumber).Sum(stock => stock.OnHandQuantity) + quantity > currentAlloc.Quantity)
                        {
                            ShowQtyExceedsOpenQtyErrorMessage(currentAlloc);
                            Screen.FocusOnQuantity();
                            return;
                        }

                    }
                    // The row is changed in place; OnReload below refreshes the grid from this
                    // list.
                    alreadyAdded.OnHandQuantity += quantity;
                }
                else
                {
                    // Same limits as above for a new row, with the entered quantity alone compared
                    // to the allocation.
                    if (!AppLogic.Configuration.CreditNoteDocLocationMustBeTheSame)
                    {
                        currentAlloc = myInvoiceAllocations.FirstOrDefault(alloc => alloc.DistNumber == myBatchNumber);
                        if (currentAlloc != null)
                        {
                            currentAlloc = SumQuantityForCurrentAlloc(currentAlloc);
                        }
                    }
                    if (quantity > currentAlloc.Quantity)
                    {
                        ShowQtyExceedsOpenQtyErrorMessage(currentAlloc);
                        Screen.FocusOnQuantity();
                        return;
                    }

                    if (!AppLogic.Configuration.CreditNoteDocLocationMustBeTheSame)
                    {
                        if (myBinLocationStocks.Where(stock=>stock.BatchNumber==myBatchNumber).Sum(stock=>stock.OnHandQuantity)+quantity>currentAlloc.Quantity)
                        {
                            ShowQtyExceedsOpenQtyErrorMessage(currentAlloc);
                            Screen.FocusOnQuantity();
                            return;
                        }

                    }
                    AddNewBinLocationStockToMyBinStocks(quantity);
                }

                // After a successful change the form is cleared for the next scan and focus
                // returns to the batch field; CheckQuantitiesDone may then finish the screen on
                // its own.
                OnReload();
                Quantity = 0;
                myBatchNumber = null;
                Screen.ClearBatchNumber();
                Screen.FocusOnBatchNumber();
                Screen.ClearSpecialFields();

                CheckQuantitiesDone();
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
            }
        }

        /// <summary>
        /// Sets the row for the current entry to the entered quantity instead of adding to it; 0 is
        /// accepted and removes the row through OnReload, while negative values are refused.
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

            // Unlike Add, zero passes here so that a row can be cleared.
            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            decimal quantity = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(AppLogic.SelectedInvoiceLine.ItemCode, myQuantity) : myQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit;

            try
            {
                DocLineAllocation currentAlloc = myInvoiceAllocations.SingleOrDefault(alloc => alloc.DistNumber == myBatchNumber && (!myWarehouse.BinActivated ? alloc.WarehouseCode == myWarehouse.WarehouseCode : alloc.BinInternalNumber == myBinLocation.InternalNumber));
                BinLocationStockBatch alreadyAdded = GetBinStockIfAlreadyAdded();
                // In relaxed mode the limit is the batch total over all allocations, as in Add.
                if (!AppLogic.Configuration.CreditNoteDocLocationMustBeTheSame)
                {
                    currentAlloc = myInvoiceAllocations.FirstOrDefault(alloc => alloc.DistNumber == myBatchNumber);
                    if (currentAlloc != null)
                    {
                        currentAlloc = SumQuantityForCurrentAlloc(currentAlloc);
                    }
                }
                if (quantity > currentAlloc.Quantity)
                {
                    ShowQtyExceedsOpenQtyErrorMessage(currentAlloc);
                    Screen.FocusOnQuantity();
                    return;
                }
                if (!AppLogic.Configuration.CreditNoteDocLocationMustBeTheSame)
                {
                    // The row being replaced is left out of the sum so its old value is not
                    // counted twice: rows of 5 (this one) and 3, new value 6, allocation 10 gives
                    // 3 + 6 = 9, which passes.
                    if (myBinLocationStocks.Where(stock => stock.BatchNumber == myBatchNumber && stock != alreadyAdded).Sum(stock => stock.OnHandQuantity) + quantity > currentAlloc.Quantity)
                    {
                        ShowQtyExceedsOpenQtyErrorMessage(currentAlloc);
                        Screen.FocusOnQuantity();
                        return;
                    }

                }

                if (alreadyAdded != null)
                {
                    alreadyAdded.OnHandQuantity = quantity;
                }
                else
                {
                    AddNewBinLocationStockToMyBinStocks(quantity);
                }

                OnReload();
                Quantity = 0;
                myBatchNumber = null;
                Screen.ClearBatchNumber();
                Screen.FocusOnBatchNumber();
                Screen.ClearSpecialFields();

                CheckQuantitiesDone();
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
            }
        }

        /// <summary>
        /// Builds a separate allocation with no bin or warehouse (null codes, int.MinValue numbers)
        /// whose quantity is the sum of every allocation of the current batch; the allocation list
        /// itself is not changed. The sum is keyed on myBatchNumber, which callers have just used
        /// to find the argument.
        /// </summary>
        private DocLineAllocation SumQuantityForCurrentAlloc(DocLineAllocation currentAlloc)
        {
            currentAlloc = new DocLineAllocation()
            {
                BinCode = null,
                BinInternalNumber = int.MinValue,
                DistNumber = currentAlloc.DistNumber,
                Quantity = myInvoiceAllocations.Where(alloc => alloc.DistNumber == myBatchNumber).Sum(alloc => alloc.Quantity),
                SnBMDAbs = int.MinValue,
                WarehouseCode = null,
            };
            return currentAlloc;
        }

        private void ShowQtyExceedsOpenQtyErrorMessage(DocLineAllocation currentAlloc)
        {
            // The message names the warehouse or the bin depending on whether bins are active; the
            // quantity shown is the exceeded limit, which in relaxed mode is the batch total.
            if (!myWarehouse.BinActivated)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantityForWarehouseBatch", myWarehouse.WarehouseCode + Environment.NewLine, myBatchNumber, currentAlloc.Quantity));
            }
            else
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantityForBinLocationBatch", myBinLocation.BinLocationCode + Environment.NewLine, myBatchNumber, currentAlloc.Quantity));
            }
        }

        /// <summary>
        /// Finishes the screen once the selection reaches its target, unless configuration turns
        /// this off.
        /// </summary>
        private void CheckQuantitiesDone()
        {
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
                return;

            if (Screen.HasTotalQuantity)
            {
                decimal totalQty = TotalSelectedQuantity;
                // With a total-quantity field, completion needs the formatted total to equal the
                // formatted override quantity, so differences hidden by QuantityFormat count as
                // equal.
                if (totalQty.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
                {
                    OnButtonDone_Click();
                }
            }
            else
            {
                decimal qty = this.TotalSelectedQuantity;
                // Otherwise completion needs the total to reach the remaining open quantity in
                // inventory units, both rounded by formatting; e.g. 2 remaining at 12 per unit
                // needs 24.
                if (decimal.Parse(qty.ToString(QuantityFormat)) >= decimal.Parse((AppLogic.SelectedInvoiceLine.RemainingOpenQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit).ToString(QuantityFormat)))
                    OnButtonDone_Click();
            }
        }

        /// <summary>
        /// Validates the total, then either prepares one credit-note transaction line per row or,
        /// with no rows, deletes this invoice line's earlier prepared credit-note transactions;
        /// only when no step fails or throws does it go on to OnCancel_Clicked.
        /// </summary>
        public override void OnButtonDone_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            try
            {
                Screen.SetCursorToWait();

                // The total may not exceed the remaining open quantity in inventory units, rounded
                // to the configured decimal places.
                if (this.TotalSelectedQuantity > Math.Round(AppLogic.SelectedInvoiceLine.RemainingOpenQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit, AppLogic.Configuration.DecimalPlacesQuantities))
                {
                    AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantity", AppLogic.SelectedInvoiceLine.RemainingOpenQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit));
                    return;
                }

                if (Screen.HasTotalQuantity)
                {
                    // When a total-quantity field is shown, the selection must match the override
                    // quantity as formatted, the same test CheckQuantitiesDone uses.
                    if (this.TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }

                //PrepareMobileTransaction
                if (myBinLocationStocks.Count > 0)
                {
                    var mobileTransactionPossibilities = new List<MobileTransactionParameters>();

                    foreach (var stock in myBinLocationStocks)
                    {
                        // Each row becomes one line based on the selected invoice line; DocEntry
                        // and DocLine are set to int.MinValue, the source line is not closed, and
                        // the quantity is the row's inventory quantity in the row's UoM.
                        mobileTransactionPossibilities.Add(new MobileTransactionParameters()
                        {
                            BaseDocCardCode = AppLogic.SelectedInvoice.CardCode,
                            BaseDocEntry = AppLogic.SelectedInvoice.DocEntry,
                            BaseDocLine = AppLogic.SelectedInvoiceLine.LineNumber,
                            BaseDocType = VVDocumentType.VVDocumentTypeEnum.ARInvoice,
                            BatchNum = stock.BatchNumber,
                            BinCode = stock.BinLocationCode,
                            BinInternalNumber = stock.BinInternalNumber,
                            CardCode = AppLogic.SelectedInvoice.CardCode,
                            CloseSourceLine = false,
                            DocEntry = int.MinValue,
                            DocLine = int.MinValue,
                            DocType = VVDocumentType.VVDocumentTypeEnum.CreditNote,
                            EmployeeID = AppLogic.Me.Employee.EmployeeID,
                            HeadCode = string.Empty,
                            ItemCode = stock.ItemCode,
                            OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                            PostingDate = DateTime.Now,
                            Quantity = stock.OnHandQuantity,
                            SerialNumbers = null,
                            UoMCode = stock.UoM,
                            WarehouseCode = stock.WarehouseCode
                        });
                    }

                    using (LMSServices serv = new LMSServices())
                    {
                        string mobTxsId = serv.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mobileTransactionPossibilities);
                        // An empty id from the service counts as failure and the screen stays
                        // open.
                        if (string.IsNullOrEmpty(mobTxsId))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfCreditNoteFailed"));
                            return;
                        }
                    }
                }
                else
                {
                    using (LMSServices serv = new LMSServices())
                    {
                        // With no rows left, earlier preparations for this invoice line are
                        // removed, so clearing the grid also clears what the server held for it.
                        bool resultFromDelete = serv.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx,AppLogic.SelectedInvoice.DocEntry,
                             AppLogic.SelectedInvoiceLine.LineNumber,
                            (int)VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ARInvoice),
                            (int)VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.CreditNote));
                        if (!resultFromDelete)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedCreditNotesForARInvoiceLines"));
                            return;
                        }
                    }

                }
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
                return;
            }
            finally
            {
                TrySetCursorToDefault();
            }
            // Reached only on success: each return inside try and the catch leave the method
            // before this, while finally still restores the cursor.
            OnCancel_Clicked();
        }

        /// <summary>
        /// Accepts a scanned or typed batch. A decoded batch barcode must name the line's item and
        /// carry a batch number found in the allocations, and may also set the quantity; any other
        /// input is treated as a plain batch number taken from the decoded value. The bin-missing
        /// case returns true after moving focus to the bin field.
        /// </summary>
        public override bool OnTextBatch_Validating(string batchText)
        {
            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
                myBatchNumber = null;
                Screen.ClearBatchNumber();
                Screen.FocusOnBinLocation();
                return true;
            }

            // The decoded result is stored on AppLogic.Me rather than locally, so it outlives this
            // call.
            AppLogic.Me.BarCodeDecoded = DecodeBarCode(batchText);
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.SelectedInvoiceLine.ItemCode))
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
                else
                {
                    // FoundInOriginalBatches clears the field and reports the allowed batches
                    // itself.
                    if (!FoundInOriginalBatches(AppLogic.Me.BarCodeDecoded.BatchNumber))
                    {
                        return false;
                    }
                    myBatchNumber = AppLogic.Me.BarCodeDecoded.BatchNumber;
                }

                Screen.SetBatch(myBatchNumber);

                // A quantity carried in the barcode fills the quantity field; 0 leaves the field
                // as it is.
                if (AppLogic.Me.BarCodeDecoded.Quantity != 0)
                    this.Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
            }
            else
            {
                // The raw text is replaced by the decoded value; when decoding returns null the
                // input counts as empty and the batch is cleared.
                batchText = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";

                var prevBatchNumber = myBatchNumber;
                // Quantity is reset only when a previous batch existed and differs, clearing the
                // field included; entering a first batch keeps any typed quantity.
                var changed = !string.IsNullOrEmpty(prevBatchNumber) && prevBatchNumber != batchText;

                if (!string.IsNullOrEmpty(batchText))
                {
                    if (!FoundInOriginalBatches(batchText))
                    {
                        return false;
                    }
                    myBatchNumber = batchText;
                }
                else
                {
                    myBatchNumber = null;
                }

                if (changed)
                {
                    this.Quantity = 0;
                }
            }
            
            return true;
        }

        /// <summary>
        /// Check if batch number is the same as the number in the previous document
        /// </summary>
        /// <param name="currentBatchNumber"></param>
        /// <returns></returns>
        private bool FoundInOriginalBatches(string currentBatchNumber)
        {
            List<string> originalBatches = new List<string>();

            // Allowed batches come from every allocation unless bins are active and the location
            // must match; then only allocations in the chosen bin count. That case reads
            // myBinLocation, which OnTextBatch_Validating checks before calling here.
            myInvoiceAllocations.Where(alloc => (!myWarehouse.BinActivated || !AppLogic.Configuration.CreditNoteDocLocationMustBeTheSame || alloc.BinInternalNumber == myBinLocation.InternalNumber) && !string.IsNullOrEmpty(alloc.DistNumber)).ToList().ForEach(alloc =>
            {
                if (!originalBatches.Contains(alloc.DistNumber))
                {
                    originalBatches.Add(alloc.DistNumber);
                }
            });

            if (!originalBatches.Contains(currentBatchNumber))
            {
                myBatchNumber = null;
                Screen.ClearBatchNumber();
                Screen.FocusOnBatchNumber();
                string originalBatchesString = string.Empty;
                foreach (string origBatchNum in originalBatches)
                {
                    originalBatchesString += origBatchNum + ", ";
                }
                // Trims the trailing separator, e.g. "B1, B2, " becomes "B1, B2"; with no allowed
                // batches the list stays empty.
                if (originalBatchesString.Length > 1)
                {
                    originalBatchesString = originalBatchesString.Substring(0, originalBatchesString.Length - 2);
                }
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("BatchNumberMustBeTheSameAsInTheARInvoice", Environment.NewLine + originalBatchesString));
                return false;
            }
            return true;
        }

        public override bool OnTextBinLocation_Validating(string code)
        {
            try
            {
                // Cleared first, so any rejection below leaves no bin selected; it is set only
                // after the lookup, the warehouse check and, in strict mode, the allocation check
                // all pass.
                myBinLocation = null;

                if (string.IsNullOrEmpty(code))
                {
                    // An empty code is accepted and leaves no bin chosen.
                    ResetBinLocationField();
                    return true;
                }


                var binLocation = GetBinLocation(code);
                if (binLocation == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", code));
                    Screen.FocusOnBinLocation();
                    return false;
                }

                // Shows the code, plus " * " and the description when there is one, before the
                // warehouse check runs.
                Screen.SetBinLocation(binLocation.BinLocationCode + (!string.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : string.Empty));

                if (binLocation.WarehouseCode != AppLogic.SelectedInvoiceLine.WarehouseCode)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationShouldBeInWarehouse", AppLogic.SelectedInvoiceLine.WarehouseCode));
                    Screen.FocusOnBinLocation();
                    return false;
                }

                // Bins are compared with the allocations only when configuration requires the same
                // location as the invoice.
                if (AppLogic.Configuration.CreditNoteDocLocationMustBeTheSame && !FoundInOriginalBinLocations(binLocation.BinLocationCode))
                {
                    return false;
                }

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
        /// Check if bin location code is the same as a bin location in the previous document
        /// </summary>
        /// <param name="currentBinLocationCode"></param>
        /// <returns></returns>
        private bool FoundInOriginalBinLocations(string currentBinLocationCode)
        {
            List<string> originalBinCodes = new List<string>();

            // Bin codes are gathered from every allocation whatever its batch, and compared by
            // code rather than internal number.
            myInvoiceAllocations.Where(alloc => !string.IsNullOrEmpty(alloc.BinCode)).ToList().ForEach(alloc =>
            {
                if (!originalBinCodes.Contains(alloc.BinCode))
                {
                    originalBinCodes.Add(alloc.BinCode);
                }
            });

            // On a miss the bin is cleared, focus returns to the field and the message lists the
            // allowed codes, joined as for batches.
            if (!originalBinCodes.Contains(currentBinLocationCode))
            {
                myBinLocation = null;
                Screen.ClearBinLocation();
                Screen.FocusOnBinLocation();
                string originalBinCodesString = string.Empty;
                foreach (string origCode in originalBinCodes)
                {
                    originalBinCodesString += origCode + ", ";
                }
                if (originalBinCodesString.Length > 1)
                {
                    originalBinCodesString = originalBinCodesString.Substring(0, originalBinCodesString.Length - 2);
                }
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("LocationMustBeTheSameAsInTheARInvoice", Environment.NewLine + originalBinCodesString));
                return false;
            }
            return true;
        }

        public override void OnTextQuantity_Validating(string text)
        {
            // Delegates to the base overload, passing the selected line's item.
            base.OnTextQuantity_Validating(text, AppLogic.SelectedInvoiceLine.Item);
        }

        public override void OnFocused_Changed(BinLocationStockBatch batchStock)
        {
            base.OnFocused_Changed(batchStock);
        }

        #endregion
    }
}
