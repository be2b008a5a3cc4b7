/*
 * Records which batches, and bin locations where the warehouse uses them, are being returned for
 * the selected line of a delivery or a sales return request. On the first activation it loads the
 * source line's original allocations once. Each reload then fetches or keeps the list of entered
 * batch stocks, sets their unit multipliers and sends the list and totals to the screen. Add and
 * Update check the bin, batch and quantity against the line's open quantity and those allocations
 * before changing the list. Done sends the list to the server as prepared return transactions, or
 * deletes the prepared ones when the list is empty.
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
    /// Event handler for the batch quantities screen of a sales return. SalesReturnType decides
    /// whether the source document is a return request or a delivery, and so the document type
    /// passed in each server call.
    /// </summary>
    public class SalesReturnQuantitiesBatchEvents : QuantitiesBatchBaseEvents
    {
        /// <summary>
        /// The return type is fixed for the life of the handler because its setter is private.
        /// </summary>
        public SalesReturnQuantitiesBatchEvents(SalesReturnType salesReturnType)
        {
            this.SalesReturnType = salesReturnType;
        }

        /// <summary>
        /// Original allocations of the source line, loaded on the first activation by
        /// GetDocLineAllocations. They are the reference for allowed batches, allowed bins and
        /// maximum quantities. The field stays null until that first activation.
        /// </summary>
        private List<DocLineAllocation> myDeliveryAllocations;

        /// <summary>
        /// Hides the base Screen with the typed interface. The getter casts base.Screen, so a base
        /// screen of another type throws InvalidCastException on access.
        /// </summary>
        protected new ISalesReturnQuantitiesBatchScreen Screen
        {
            get
            {
                return (ISalesReturnQuantitiesBatchScreen)base.Screen;
            }
            set
            {
                base.Screen = value;
            }
        }

        /// <summary>
        /// Gets the unit of measure.
        /// </summary>
        /// <value>The unit of measure.</value>
        public override string UoM
        {
            get
            {
                // The first non-null value wins: the selected UoM group code, then the line's
                // Unit, then the item's inventory UoM name. An empty string is not skipped by ??,
                // so it would be returned as is.
                return SelectedUoMGroupDetailsUoMCode ?? AppLogic.SelectedDeliveryLine.Unit ?? AppLogic.SelectedDeliveryLine.Item.InventoryUoMName;
            }
        }

        public SalesReturnType SalesReturnType { get; private set; }


        /// <summary>
        /// Gets the screen id.
        /// </summary>
        /// <param name="salesReturnType">Type of the sales return.</param>
        public static string ScreenId(SalesReturnType salesReturnType)
        {
            // ByRequest maps to the by-request screen id; BasedOnDelivery and any other value fall
            // through to the default screen id.
            switch (salesReturnType)
            {
                case Events.SalesReturnType.ByRequest:
                    return "SalesReturnQuantitiesBatchByRequestScreen";
                case SalesReturnType.BasedOnDelivery:
                default:
                    return "SalesReturnQuantitiesBatchScreen";
            }
        }

        /// <summary>
        /// Called when [activate].
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            // Raised while the fields are being filled and cleared again at the end of activation.
            myPreventFocusChange = true;

            Screen.SetItem(AppLogic.SelectedDeliveryLine.ItemCode + " * " + AppLogic.SelectedDeliveryLine.ItemName);
            myWarehouse = GetWarehouse(AppLogic.SelectedDeliveryLine.WarehouseCode);
            // The entered quantity is reset on every activation, not only the first one.
            Quantity = 0;

            // Bin field reset, GS1-128 filling and allocation loading happen once only. The
            // allocations must be loaded before FillOriginalBinLocation, which reads them.
            if (myFirstActivation)
            {
                ResetBinLocationField();
                FillFieldsByGS1128();

                myDeliveryAllocations = GetDocLineAllocations();

                FillOriginalBinLocation();

            }

            // The reload runs before myFirstActivation is cleared, because OnReload uses that flag
            // to decide whether an empty stock list is fetched again from the server.
            OnReload();

            myPreventFocusChange = false;
            myFirstActivation = false;
        }

        /// <summary>
        /// Gets the delivery allocations.
        /// </summary>
        private List<DocLineAllocation> GetDocLineAllocations()
        {
            // Allocations are looked up in up to two steps. The first step asks for the selected
            // line's own allocations, typed as a return request or a delivery. If that returns
            // none, a ByRequest line whose base type is not Delivery gets the customer's delivered
            // stock. Any other line gets the allocations of its base document line (BaseEntry,
            // BaseLine, BaseType). For example, a BasedOnDelivery line without allocations of its
            // own falls back to its base line.
            var result = new List<DocLineAllocation>();

            using (var services = new LMSServices())
            {
                result = services.Services.GetAllocationsForDocLine(
                                     AppLogic.BLRequestCtx,
                                     AppLogic.Me.SelectedDelivery.DocEntry,
                                     AppLogic.SelectedDeliveryLine.LineNumber,
                                     VVDocumentType.ToInt(SalesReturnType == Events.SalesReturnType.ByRequest ? VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest : VVDocumentType.VVDocumentTypeEnum.Delivery)
                                 , AppLogic.SelectedDeliveryLine.ItemCode, AppLogic.SelectedDeliveryLine.WarehouseCode, AppLogic.Me.Employee.BranchId);

                if (result.Count < 1)
                {
                    if (SalesReturnType == Events.SalesReturnType.ByRequest &&
                        VVDocumentType.ToEnum(AppLogic.SelectedDeliveryLine.BaseType) != VVDocumentType.VVDocumentTypeEnum.Delivery)
                    {
                        result = services.Services.GetDeliveredStockForCustomer(
                                     AppLogic.BLRequestCtx,
                                     AppLogic.Me.SelectedDelivery.CardCode,
                                     VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest),
                                     AppLogic.SelectedDeliveryLine.ItemCode, AppLogic.SelectedDeliveryLine.WarehouseCode, AppLogic.Me.Employee.BranchId);
                    }
                    else
                    {
                        result = services.Services.GetAllocationsForDocLine(
                                        AppLogic.BLRequestCtx,
                                        AppLogic.SelectedDeliveryLine.BaseEntry,
                                        AppLogic.SelectedDeliveryLine.BaseLine,
                                        VVDocumentType.ToInt(VVDocumentType.ToEnum(AppLogic.SelectedDeliveryLine.BaseType)),
                                       AppLogic.SelectedDeliveryLine.ItemCode, AppLogic.SelectedDeliveryLine.WarehouseCode, AppLogic.Me.Employee.BranchId);
                    }

                }
            }

            return result;
        }

        /// <summary>
        /// Fills the original bin location.
        /// </summary>
        private void FillOriginalBinLocation()
        {
            // Takes the first allocation's bin code, or an empty string when there are no
            // allocations.
            string originalBinLocation = myDeliveryAllocations == null || myDeliveryAllocations.Count == 0 ? string.Empty : myDeliveryAllocations[0].BinCode;

            // A bin-activated warehouse shows the original bin; otherwise the warehouse code is
            // shown. The second argument is true exactly when the warehouse has no bins.
            Screen.SetLocationOriginal(myWarehouse.BinActivated ? originalBinLocation : myWarehouse.WarehouseCode, !myWarehouse.BinActivated);
        }

        /// <summary>
        /// Called when the associated screen wants to reload all its content to reflect possible changes.
        /// </summary>
        public override void OnReload()
        {
            // The display unit is the override UoM code when one is set, otherwise the item's
            // inventory UoM name.
            string uoM = string.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? AppLogic.SelectedDeliveryLine.Item.InventoryUoMName : AppLogic.OverrideUoMCode;

            try
            {
                Screen.SetCursorToWait();

                using (var services = new LMSServices())
                {
                    // Stocks are fetched from the server only while the list is null, or empty on
                    // the first activation; after that, local changes are the truth, even when
                    // emptied, and are not overwritten by a reload.
                    if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                    {
                        myBinLocationStocks = services.Services.GetMobileTransactionsConvertedToBatchStocks(
                                                      AppLogic.BLRequestCtx,
                                                      AppLogic.SelectedDeliveryLine.DocEntry,
                                                      AppLogic.SelectedDeliveryLine.LineNumber,
                                                      VVDocumentType.ToInt(SalesReturnType == Events.SalesReturnType.ByRequest ? VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest : VVDocumentType.VVDocumentTypeEnum.Delivery),
                                                      VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesReturn));
                    }

                    // A null server result becomes an empty list. Otherwise, entries with zero or
                    // negative on-hand quantity are dropped, so an entry that Update sets to 0
                    // disappears at this reload.
                    if (myBinLocationStocks == null)
                    {
                        myBinLocationStocks = new List<BinLocationStockBatch>();
                    }
                    else
                    {
                        myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);
                    }

                    if (myBinLocationStocks != null)
                    {
                        foreach (var stock in myBinLocationStocks)
                        {
                            // For an item whose UoM group is negative, the stock takes the
                            // override UoM, or the inventory UoM when no override is set. Its
                            // multiplier is the reciprocal of ItemsUnitMsr: with ItemsUnitMsr 12,
                            // the multiplier is 1/12. Other items get the multiplier from the base
                            // helper for the stock's own item and UoM.
                            var isNegativeUoM = AppLogic.SelectedDeliveryLine.Item.UoMGroup < 0;
                            if (isNegativeUoM)
                            {
                                stock.UoM = AppLogic.OverrideUoMCode;
                                if (string.IsNullOrEmpty(stock.UoM))
                                {
                                    stock.UoM = AppLogic.SelectedDeliveryLine.Item.InventoryUoMName;
                                }

                                stock.QuantityMultiplier = 1 / AppLogic.SelectedDeliveryLine.ItemsUnitMsr;
                            }
                            else
                            {
                                stock.QuantityMultiplier = GetFromInventoryQtyMultiplier(stock.ItemCode, stock.UoM);
                            }
                        }
                    }

                    // Gives the selected UoM group details a default from the line item's
                    // inventory UoM when none are set yet.
                    if (AppLogic.SelectedUoMGroupDetails == null)
                    {
                        FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.SelectedDeliveryLine.ItemCode);
                    }
                }

                Screen.FillDataRepeater(myBinLocationStocks);

                // Without group details the multiplier is 1 / ItemsUnitMsr; with them it comes
                // from the helper for the display unit chosen above.
                decimal qtyMultiplierForUoM = AppLogic.SelectedUoMGroupDetails == null ?
                    1 / AppLogic.SelectedDeliveryLine.ItemsUnitMsr : GetFromInventoryQtyMultiplier(AppLogic.SelectedDeliveryLine.ItemCode, uoM);
                // A nonzero override quantity replaces the line's remaining open quantity as the
                // total shown.
                decimal totalQty = AppLogic.OverrideQuantity != 0 ? AppLogic.OverrideQuantity : AppLogic.SelectedDeliveryLine.RemainingOpenQuantity;
                Screen.FillTotalQuantity(totalQty, TotalSelectedQuantity, qtyMultiplierForUoM, uoM);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                // This runs in finally, so the UoM label and cursor are restored even when loading
                // fails. The label prefers the selected group's UoM code over the display unit.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? uoM : SelectedUoMGroupDetailsUoMCode);
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Adds the new bin location stock to my bin stocks.
        /// </summary>
        /// <param name="quantity">The quantity.</param>
        private void AddNewBinLocationStockToMyBinStocks(decimal quantity)
        {
            // Builds the entry from the current batch, bin and warehouse. Without bins,
            // int.MinValue and an empty code mark the entry as having no bin. Callers pass the
            // quantity already converted to inventory units.
            myBinLocationStocks.Add(new BinLocationStockBatch()
            {
                BatchNumber = myBatchNumber,
                BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : int.MinValue,
                BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
                ItemCode = AppLogic.SelectedDeliveryLine.ItemCode,
                ItemName = AppLogic.SelectedDeliveryLine.ItemName,
                ItemType = ItemType.Batch,
                OnHandQuantity = quantity,
                UoM = UoM,
                WarehouseCode = myWarehouse.WarehouseCode
            });
        }

        /// <summary>
        /// Called when [button UoM_ pressed].
        /// </summary>
        public override void OnTextUoM_Pressed()
        {
            // UoM selection needs a selected line, because the choice is made for that line's
            // item.
            if (AppLogic.SelectedDeliveryLine == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            OpenUoMSelectionForItem(AppLogic.SelectedDeliveryLine.ItemCode);
        }

        /// <summary>
        /// Called when The process of deciding to add the entered data.
        /// </summary>
        public override void OnButtonAdd_Click()
        {
            // The checks run in order: connection, bin (only for bin-activated warehouses), batch,
            // then quantity. Each failure returns before the list changes.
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

            // A zero quantity is ignored without a message. A negative quantity is allowed and
            // reduces an existing entry.
            if (myQuantity == 0)
            {
                return;
            }

            // Converts the entered amount to inventory units. Without group details it multiplies
            // by ItemsUnitMsr: 2 entered with ItemsUnitMsr 12 gives 24.
            var quantity = AppLogic.SelectedUoMGroupDetails != null ?
                    SelectedUoMToInventoryUoM(AppLogic.SelectedDeliveryLine.ItemCode, myQuantity) :
                    myQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr;

            BinLocationStockBatch currentBinLocationStockBatch = GetBinStockIfAlreadyAdded();

            // A reduction may not take an existing entry below zero. For example, 5 on hand with
            // -8 entered is rejected.
            if (currentBinLocationStockBatch != null && (currentBinLocationStockBatch.OnHandQuantity + quantity) < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            // A nonzero override quantity is used as is; otherwise the limit is the remaining
            // quantity times ItemsUnitMsr, rounded to the configured decimals. Remaining 3 with
            // ItemsUnitMsr 12 gives 36.
            decimal openQty = Math.Round(AppLogic.OverrideQuantity != 0 ? AppLogic.OverrideQuantity :
                            AppLogic.SelectedDeliveryLine.RemainingOpenQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr,
                            AppLogic.Configuration.DecimalPlacesQuantities);

            // Sum of all entries plus the new quantity, rounded the same way. With entries
            // totalling 30, adding 12 gives 42, which exceeds 36 and is rejected. A null list
            // yields 0 and passes.
            var stocksTotalQuantity =
                myBinLocationStocks == null ? 0 : Math.Round(myBinLocationStocks.Sum(s => s.OnHandQuantity) + quantity,
                                                             AppLogic.Configuration.DecimalPlacesQuantities);
            if (stocksTotalQuantity > openQty)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantity", openQty));
                return;
            }

            try
            {
                // Exact allocation for this batch in the chosen bin, or in the warehouse when
                // there are no bins. SingleOrDefault throws InvalidOperationException when several
                // allocations match, and the catch passes that to HandleException.
                var currentAlloc = myDeliveryAllocations.SingleOrDefault(alloc => alloc.DistNumber == myBatchNumber
                                                                                  && (myWarehouse.BinActivated ?
                                                                                      alloc.BinInternalNumber == myBinLocation.InternalNumber :
                                                                                      alloc.WarehouseCode == myWarehouse.WarehouseCode));
                // When the location need not match the original, the exact allocation is replaced
                // by a new one whose Quantity is the batch's total over all bins.
                if (currentBinLocationStockBatch != null)
                {
                    if (!AppLogic.Configuration.SalesReturnDocLocationMustBeTheSame)
                    {
                        currentAlloc = myDeliveryAllocations.FirstOrDefault(alloc => alloc.DistNumber == myBatchNumber);

                        if (currentAlloc != null)
                        {
                            currentAlloc = SumQuantityForCurrentAlloc(currentAlloc);
                        }
                    }

                    // The existing entry's new total must stay within the allocation found above.
                    if ((currentBinLocationStockBatch.OnHandQuantity + quantity) > currentAlloc.Quantity)
                    {
                        ShowQtyExceedsOpenQtyErrorMessage(currentAlloc);
                        Screen.FocusOnQuantity();
                        return;
                    }

                    // When location is free, the batch's entries across all bins plus the new
                    // quantity must also fit the summed allocation. Batch allocated 10 in bin A
                    // and 5 in bin B gives a limit of 15. With entries of 8 in A and 6 in B,
                    // adding 2 to B gives 16, which is rejected.
                    if (!AppLogic.Configuration.SalesReturnDocLocationMustBeTheSame)
                    {
                        if (myBinLocationStocks.Where(
                                    stock => stock.BatchNumber == myBatchNumber).Sum(
                                        stock => stock.OnHandQuantity) + quantity > currentAlloc.Quantity)
                        {
                            ShowQtyExceedsOpenQtyErrorMessage(currentAlloc);
                            Screen.FocusOnQuantity();
                            return;
                        }
                    }

                    currentBinLocationStockBatch.OnHandQuantity += quantity;
                }
                else
                {
                    // A new entry gets the same two limits as the existing-entry branch above,
                    // with no existing quantity to add.
                    if (!AppLogic.Configuration.SalesReturnDocLocationMustBeTheSame)
                    {
                        currentAlloc = myDeliveryAllocations.FirstOrDefault(alloc => alloc.DistNumber == myBatchNumber);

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

                    if (!AppLogic.Configuration.SalesReturnDocLocationMustBeTheSame)
                    {
                        if ((myBinLocationStocks.Where(stock => stock.BatchNumber == myBatchNumber).Sum(stock => stock.OnHandQuantity) +
                                quantity) > currentAlloc.Quantity)
                        {
                            ShowQtyExceedsOpenQtyErrorMessage(currentAlloc);
                            Screen.FocusOnQuantity();
                            return;
                        }
                    }
                    AddNewBinLocationStockToMyBinStocks(quantity);
                }

                // The reload runs first so the screen shows the changed list. Then the inputs are
                // cleared and focus returns to the batch field for the next scan. The last step
                // may finish the line automatically.
                OnReload();

                Quantity = 0;
                myBatchNumber = null;
                Screen.ClearBatchNumber();
                Screen.FocusOnBatchNumber();
                Screen.ClearSpecialFields();


                CheckQuantitiesDone();

            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return;
            }
        }

        /// <summary>
        /// Called when The process of deciding to update the selected data.
        /// </summary>
        public override void OnButtonUpdate_Click()
        {
            // Update replaces the selected entry's quantity instead of adding to it.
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

            // Negative quantities are rejected here. Zero is accepted, and the entry set to zero
            // is then removed by the next reload.
            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            decimal quantity = AppLogic.SelectedUoMGroupDetails != null ?
                                        SelectedUoMToInventoryUoM(AppLogic.SelectedDeliveryLine.ItemCode, myQuantity) :
                                        myQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr;
            // Same limit as in Add, but without rounding.
            decimal openQty = AppLogic.OverrideQuantity != 0 ? AppLogic.OverrideQuantity :
                        AppLogic.SelectedDeliveryLine.RemainingOpenQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr;

            try
            {
                var currentAlloc = myDeliveryAllocations.SingleOrDefault(alloc => alloc.DistNumber == myBatchNumber
                                                                                  && (myWarehouse.BinActivated ?
                                                                                      alloc.BinInternalNumber == myBinLocation.InternalNumber :
                                                                                      alloc.WarehouseCode == myWarehouse.WarehouseCode));

                var currentBinLocationStockBatch = GetBinStockIfAlreadyAdded();


                // The list total after replacement is the sum, plus the new quantity, minus the
                // entry's old quantity. Entries of 20 and 10, with the 10 updated to 15, give 20 +
                // 10 + 15 - 10 = 35, which fits within 36.
                if (Math.Round((myBinLocationStocks == null ? 0 : myBinLocationStocks.Sum(s => s.OnHandQuantity)) + quantity -
                         (currentBinLocationStockBatch != null ? currentBinLocationStockBatch.OnHandQuantity : 0), AppLogic.Configuration.DecimalPlacesQuantities) > openQty)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantity", openQty));
                    return;
                }

                // As in Add, a free location swaps the exact allocation for one summing the batch
                // over all bins.
                if (!AppLogic.Configuration.SalesReturnDocLocationMustBeTheSame)
                {
                    currentAlloc = myDeliveryAllocations.FirstOrDefault(alloc => alloc.DistNumber == myBatchNumber);

                    if (currentAlloc != null)
                    {
                        currentAlloc = SumQuantityForCurrentAlloc(currentAlloc);
                    }
                }

                // The new quantity alone is checked against the allocation, because it replaces
                // rather than adds.
                if (quantity > currentAlloc.Quantity)
                {
                    ShowQtyExceedsOpenQtyErrorMessage(currentAlloc);
                    Screen.FocusOnQuantity();
                    return;
                }

                if (!AppLogic.Configuration.SalesReturnDocLocationMustBeTheSame)
                {

                    // Per-batch total across bins, with the old quantity of the entry being
                    // replaced subtracted.
                    if ((myBinLocationStocks.Where(stock => stock.BatchNumber == myBatchNumber).Sum(stock => stock.OnHandQuantity) + quantity - (currentBinLocationStockBatch != null ? currentBinLocationStockBatch.OnHandQuantity : 0)) >
                         currentAlloc.Quantity)
                    {
                        ShowQtyExceedsOpenQtyErrorMessage(currentAlloc);
                        Screen.FocusOnQuantity();
                        return;
                    }
                }
                if (currentBinLocationStockBatch != null)
                {
                    currentBinLocationStockBatch.OnHandQuantity = quantity;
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
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return;
            }
        }

        /// <summary>
        /// Sums the quantity for current alloc.
        /// </summary>
        /// <param name="currentAlloc">The current alloc.</param>
        private DocLineAllocation SumQuantityForCurrentAlloc(DocLineAllocation currentAlloc)
        {
            // Returns a new object, so the shared allocation list is left unchanged. Bin,
            // warehouse and SnBMDAbs are cleared to null or int.MinValue. Quantity sums every
            // allocation of myBatchNumber: batch allocations of 10 and 5 give 15.
            currentAlloc = new DocLineAllocation
                                    {
                                        BinCode = null,
                                        BinInternalNumber = int.MinValue,
                                        DistNumber = currentAlloc.DistNumber,
                                        Quantity = myDeliveryAllocations.Where(alloc => alloc.DistNumber == myBatchNumber).Sum(alloc => alloc.Quantity),
                                        SnBMDAbs = int.MinValue,
                                        WarehouseCode = null
                                    };
            return currentAlloc;
        }

        /// <summary>
        /// Shows the qty exceeds open qty error message.
        /// </summary>
        /// <param name="currentAlloc">The current alloc.</param>
        private void ShowQtyExceedsOpenQtyErrorMessage(DocLineAllocation currentAlloc)
        {
            // The message key and the location shown depend on whether the warehouse uses bins.
            // The location is followed by a newline, then the batch and the allowed quantity.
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
        /// Checks the quantities done.
        /// </summary>
        private void CheckQuantitiesDone()
        {
            // Configuration can turn off automatic completion, leaving the user to press Done.
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
            {
                return;
            }

            if (Screen.HasTotalQuantity)
            {
                var currentQty = TotalSelectedQuantity;

                // With a total-quantity field, completion needs the selected total to equal the
                // override quantity once both are formatted with QuantityFormat. Values that
                // differ only beyond that precision count as equal.
                if (currentQty.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
                {
                    OnButtonDone_Click();
                }
            }
            else
            {
                var currentQty = TotalSelectedQuantity;
                // Without that field, completion happens once the selected total reaches the
                // remaining quantity times ItemsUnitMsr. Both values are first rounded through
                // QuantityFormat by formatting and parsing.
                if (decimal.Parse(currentQty.ToString(QuantityFormat)) >= decimal.Parse((AppLogic.SelectedDeliveryLine.RemainingOpenQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr).ToString(QuantityFormat)))
                {
                    OnButtonDone_Click();
                }
            }
        }

        /// <summary>
        /// Called when The process of deciding to complete the entry is executed.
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

                // The selected total may not exceed the remaining quantity times ItemsUnitMsr,
                // rounded to the configured decimals. The override quantity is not used for this
                // limit.
                if (TotalSelectedQuantity > Math.Round(AppLogic.SelectedDeliveryLine.RemainingOpenQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr,
                                                       AppLogic.Configuration.DecimalPlacesQuantities))
                {
                    AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantity", AppLogic.SelectedDeliveryLine.RemainingOpenQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr));
                    return;
                }

                if (Screen.HasTotalQuantity)
                {
                    // When the screen has a total-quantity field, the selection must match the
                    // override quantity at display precision.
                    if (TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }

                // A non-empty list becomes one transaction per entry, in the entry's UoM with its
                // on-hand quantity. DocEntry and DocLine are int.MinValue, and the attachments
                // come from the image cache.
                if (myBinLocationStocks.Count > 0)
                {
                    var mobileTransactionsParameters = new List<MobileTransactionParameters>();
                    foreach (var stock in myBinLocationStocks)
                    {

                        mobileTransactionsParameters.Add(new MobileTransactionParameters()
                        {
                            BaseDocCardCode = AppLogic.Me.SelectedDelivery.CardCode,
                            BaseDocEntry = AppLogic.Me.SelectedDelivery.DocEntry,
                            BaseDocLine = AppLogic.SelectedDeliveryLine.LineNumber,
                            BaseDocType =
                                SalesReturnType == Events.SalesReturnType.ByRequest
                                    ? VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest
                                    : VVDocumentType.VVDocumentTypeEnum.Delivery,
                            BatchNum = stock.BatchNumber,
                            BinCode = stock.BinLocationCode,
                            BinInternalNumber = stock.BinInternalNumber,
                            CardCode = AppLogic.Me.SelectedDelivery.CardCode,
                            CloseSourceLine = false,
                            DocEntry = int.MinValue,
                            DocLine = int.MinValue,
                            DocType = VVDocumentType.VVDocumentTypeEnum.SalesReturn,
                            EmployeeID = AppLogic.Me.Employee.EmployeeID,
                            HeadCode = string.Empty,
                            ItemCode = stock.ItemCode,
                            OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                            PostingDate = DateTime.Now,
                            Quantity = stock.OnHandQuantity,
                            SerialNumbers = null,
                            UoMCode = stock.UoM,
                            WarehouseCode = stock.WarehouseCode,
                            AttachmentFileContents = ImageCache.Get(stock.BatchNumber, null, stock.TransactionEntryCode, stock.WarehouseCode, stock.BinLocationCode, stock.UoM, true)});
                    }

                    using (var services = new LMSServices())
                    {
                        var result = services.Services.PrepareMobileTransactionLines(
                                                            AppLogic.BLRequestCtx,
                                                            mobileTransactionsParameters);

                        // Cached images of the sent entries are removed before the result is
                        // checked, so they are gone even when preparation fails.
                        foreach (var mobileTransaction in mobileTransactionsParameters)
                        {
                            ImageCache.Remove(mobileTransaction.BatchNum, mobileTransaction.WarehouseCode, mobileTransaction.BinCode, mobileTransaction.UoMCode);
                        }

                        // A null or empty result from the server is treated as failure, and the
                        // screen stays open.
                        if (string.IsNullOrEmpty(result))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfSalesReturnsFailed"));
                            return;
                        }
                    }

                }
                else
                {
                    // An empty list removes any returns already prepared for this source line and
                    // document type.
                    using (var services = new LMSServices())
                    {
                        var success = services.Services.DeletePreparedTransactions(
                                 AppLogic.BLRequestCtx,
                                 AppLogic.Me.SelectedDelivery.DocEntry, 
                                 AppLogic.SelectedDeliveryLine.LineNumber,
                                 VVDocumentType.ToInt(SalesReturnType == Events.SalesReturnType.ByRequest ? VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest : VVDocumentType.VVDocumentTypeEnum.Delivery),
                                 VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesReturn));

                        if (!success)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedSalesReturnsForDeliveryLines"));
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

            // The screen closes only after success; every error path above returns before reaching
            // this call.
            OnCancel_Clicked();
        }

        /// <summary>
        /// Called when [text validating].
        /// </summary>
        /// <param name="batchText">The batch text.</param>
        public override bool OnTextBatch_Validating(string batchText)
        {
            // A bin-activated warehouse needs the bin before a batch. This path returns true after
            // clearing the batch and moving focus to the bin, while the other rejections return
            // false.
            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
                myBatchNumber = null;
                Screen.ClearBatchNumber();
                Screen.FocusOnBinLocation();
                return true;
            }

            // The decoded result is stored on AppLogic.Me, so it stays available after this
            // method.
            AppLogic.Me.BarCodeDecoded = DecodeBarCode(batchText);

            // A batch barcode must carry the line's item code and a batch number, and that batch
            // must be among the original ones. A nonzero quantity in the barcode then fills the
            // quantity field.
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.SelectedDeliveryLine.ItemCode))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                    myBatchNumber = null;
                    Screen.ClearBatchNumber();
                    return false;
                }
                else if (string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.BatchNumber))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainBatchNumber"));
                    myBatchNumber = null;
                    Screen.ClearBatchNumber();
                    return false;
                }
                else
                {
                    if (!FoundInOriginalBatches(AppLogic.Me.BarCodeDecoded.BatchNumber))
                    {
                        return false;
                    }

                    myBatchNumber = AppLogic.Me.BarCodeDecoded.BatchNumber;
                    Screen.SetBatch(myBatchNumber);

                    if (AppLogic.Me.BarCodeDecoded.Quantity != 0)
                    {
                        Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                    }
                }
            }
            else
            {
                // For any other input, the decoded Value is used; when decoding yields null, an
                // empty string is used and the typed text is discarded.
                batchText = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";

                // Set when a different batch was already chosen, so the old quantity is cleared
                // and not carried over to the new batch.
                var quantityChanged = !string.IsNullOrEmpty(myBatchNumber) && myBatchNumber != batchText;

                // An empty value clears the batch and still returns true.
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

                if (quantityChanged)
                {
                    Quantity = 0;
                }
            }

            return true;
        }

        /// <summary>
        /// Finds the original batches.
        /// </summary>
        /// <param name="currentBatchNumber">The current batch number.</param>
        private bool FoundInOriginalBatches(string currentBatchNumber)
        {
            var originalBatches = new List<string>();
            // The allowed batches are the distinct non-empty DistNumbers of the allocations. They
            // are limited to the current bin only when the warehouse uses bins and the location
            // must match.
            myDeliveryAllocations.Where(alloc => (myWarehouse.BinActivated == false || AppLogic.Configuration.SalesReturnDocLocationMustBeTheSame == false || alloc.BinInternalNumber == myBinLocation.InternalNumber) && string.IsNullOrEmpty(alloc.DistNumber) == false)
                .ToList().ForEach(alloc =>
                {
                    if (!originalBatches.Contains(alloc.DistNumber))
                    {
                        originalBatches.Add(alloc.DistNumber);
                    }
                });

            // On a miss, the batch is cleared and the allowed batches are listed in the error.
            if (!originalBatches.Contains(currentBatchNumber))
            {
                myBatchNumber = null;
                Screen.ClearBatchNumber();
                Screen.FocusOnBatchNumber();

                var originalBatchesString = string.Empty;
                foreach (var originalBatch in originalBatches)
                {
                    originalBatchesString += originalBatch + ", ";
                }

                // Removes the trailing ", ": "B1, B2, " becomes "B1, B2". With no allowed batches
                // the list is empty.
                if (originalBatchesString.Length > 1)
                {
                    originalBatchesString = originalBatchesString.Substring(0, originalBatchesString.Length - 2);
                }

                AppLogic.ShowErrorMessage(AppLogic.TranslateText("BatchNumberMustBeTheSameAsInTheDelivery", Environment.NewLine + originalBatchesString));

                return false;
            }

            return true;
        }

        /// <summary>
        /// Called when [text validating].
        /// </summary>
        /// <param name="code">The code.</param>
        public override bool OnTextBinLocation_Validating(string code)
        {
            try
            {
                // Cleared first, so any rejection below leaves no bin selected.
                myBinLocation = null;

                // An empty code resets the field and is accepted.
                if (string.IsNullOrEmpty(code))
                {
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
                // The bin is shown before the warehouse check, so a bin from another warehouse
                // still appears in the field even though it is rejected.
                Screen.SetBinLocation(binLocation.BinLocationCode + (!string.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : string.Empty));

                // The bin must belong to the selected line's warehouse.
                if (binLocation.WarehouseCode != AppLogic.SelectedDeliveryLine.WarehouseCode)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationShouldBeInWarehouse", AppLogic.SelectedDeliveryLine.WarehouseCode));
                    Screen.FocusOnBinLocation();
                    return false;
                }

                // When configuration requires the original location, the bin must be one of the
                // bins in the allocations.
                if (AppLogic.Configuration.SalesReturnDocLocationMustBeTheSame && !FoundInOriginalBinLocations(binLocation.BinLocationCode))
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
        /// Collects the distinct non-empty bin codes of the allocations and compares them by code,
        /// not by internal number. On a miss, the bin is cleared and the codes are listed the same
        /// way as the batches.
        /// </summary>
        private bool FoundInOriginalBinLocations(string currentBinLocationCode)
        {
            var originalBinCodes = new List<string>();
            myDeliveryAllocations.Where(alloc => string.IsNullOrEmpty(alloc.BinCode) == false)
                .ToList().ForEach(alloc =>
                {
                    if (!originalBinCodes.Contains(alloc.BinCode))
                    {
                        originalBinCodes.Add(alloc.BinCode);
                    }
                });

            if (!originalBinCodes.Contains(currentBinLocationCode))
            {
                myBinLocation = null;
                Screen.ClearBinLocation();
                Screen.FocusOnBinLocation();

                var originalBinCodesString = string.Empty;
                foreach (var originalBinCode in originalBinCodes)
                {
                    originalBinCodesString += originalBinCode + ", ";
                }

                if (originalBinCodesString.Length > 1)
                {
                    originalBinCodesString = originalBinCodesString.Substring(0, originalBinCodesString.Length - 2);
                }

                AppLogic.ShowErrorMessage(AppLogic.TranslateText("LocationMustBeTheSameAsInTheDelivery", Environment.NewLine + originalBinCodesString));

                return false;
            }

            return true;
        }

        /// <summary>
        /// Called when [quantity validating].
        /// </summary>
        /// <param name="text">The text.</param>
        public override void OnTextQuantity_Validating(string text)
        {
            // Delegates to the base overload with the selected line's item.
            OnTextQuantity_Validating(text, AppLogic.SelectedDeliveryLine.Item);
        }

        /// <summary>
        /// Called when [focused changed].
        /// </summary>
        /// <param name="batchStock">The batch stock selected.</param>
        public override void OnFocused_Changed(BinLocationStockBatch batchStock)
        {
            base.OnFocused_Changed(batchStock);

            // When nothing is selected but the list has entries, the first entry becomes the
            // selection.
            if (mySelectedBinLocationStock == null && myBinLocationStocks != null && myBinLocationStocks.Count > 0)
            {
                mySelectedBinLocationStock = myBinLocationStocks[0];
            }
        }
    }
}
