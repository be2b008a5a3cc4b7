/*
 * Collects receipt-from-production quantities for the selected production order line into a local
 * list of bin stocks, then sends them to the server as prepared mobile transactions. On the first
 * activation, the list is loaded from what the server already holds for the line. After that, Add
 * (which sums) and Update (which overwrites) edit the list in place. They find an existing entry
 * by warehouse, bin, UoM and rejected flag. After each edit the grid reloads, the bin field
 * resets, and the screen may finish on its own once the required total is reached. Done posts
 * every entry, or deletes the prepared transactions when the list is empty, then clears the UoM
 * and barcode selection and closes. Entered quantities are converted from the selected UoM into
 * inventory UoM before they are stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BXMobileLMSData;
using BXMobileLMSData.Enums;
using MelneTor.Screens;
using VelmeDor;

namespace MelneTor.Events
{
    public partial class ReceiptByProductsQuantitiesNormalEvents : QuantitiesNormalBaseEvents
    {
        /// <summary>
        /// Set by the rejected checkbox. It is part of the key used to merge entries, and it is
        /// copied into each new stock entry and each transaction.
        /// </summary>
        protected bool myRejected;

        protected new IQuantitiesNormalBaseScreen Screen
        {
            get { return (IQuantitiesNormalBaseScreen)base.Screen; }
            set
            {
                base.Screen = value;
            }
        }

        /// <summary>
        /// A selected UoM group detail code takes priority. Otherwise this returns the inventory
        /// UoM of the line's item, or the line's own UoM when no UoM record is found.
        /// </summary>
        public override string UoM
        {
            get
            {
                if (SelectedUoMGroupDetailsUoMCode != null)
                {
                    return SelectedUoMGroupDetailsUoMCode;
                }
                else
                {
                    UoM uom = GetUoM(AppLogic.Me.SelectedProductionOrderLine.Item.InventoryUoMEntry);
                    return uom == null ? AppLogic.Me.SelectedProductionOrderLine.UoM : uom.UoMCode;
                }
            }
        }

        protected override bool PrefillBinLocation
        {
            get { return true; }
        }

        public override void OnActivate()
        {
            base.OnActivate();

            // While this is set, OnFocused_Changed skips its selection logic, so refilling the
            // grid during activation does not overwrite the bin, the UoM or the selected stock.
            myPreventFocusChange = true;
            Screen.SetItem(AppLogic.Me.SelectedProductionOrderLine.ItemNo + " * " + AppLogic.Me.SelectedProductionOrderLine.ItemName);

            // The warehouse starts as the production order line's warehouse.
            // OnTextBinLocation_Validating can replace it with the validated bin's warehouse.
            myWarehouse = GetWarehouse(AppLogic.Me.SelectedProductionOrderLine.Warehouse);

            // Runs only on the first activation, so returning to the screen keeps the bin field
            // and whatever FillFieldsByGS1128 filled.
            if (myFirstActivation)
            {
                ResetBinLocationField();
                FillFieldsByGS1128();
            }

            // The quantity is zeroed before the reload. The reload's AutoFillQuantity can then
            // refill it according to configuration; with the None setting it stays 0.
            Quantity = 0;
            OnReload();

            myPreventFocusChange = false;

            // Cleared only after OnReload, so the reload during the first activation still counts
            // as first and can fetch stocks from the server.
            myFirstActivation = false;
        }

        /// <summary>
        /// Stocks come from the server only on the first activation while the list is empty; after
        /// that the edited local list is the source, so unsaved changes, even an emptied list,
        /// survive a reload.
        /// </summary>
        public override void OnReload()
        {
            // Fallback text for the UoM label when no UoM group detail is selected.
            string inventoryUoM = string.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? AppLogic.Me.SelectedProductionOrderLine.Item.InventoryUoMName
                                                                                 : AppLogic.OverrideUoMCode;
            try
            {
                Screen.SetCursorToWait();

                using (LMSServices service = new LMSServices())
                {
                    // Fetches from the server when there is no list yet, or on the first
                    // activation while the list is empty. Later reloads keep local edits,
                    // including an emptied list.
                    if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                    {
                        myBinLocationStocks = service.Services.GetMobileTransactionsConvertedToNormalStocks(AppLogic.BLRequestCtx, AppLogic.Me.SelectedProductionOrderLine.DocAbsEntry,
                                                                                                       AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                                                                                                       VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder),
                                                                                                       VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction));
                    }

                    // A null server result becomes an empty list, so Add can append to it.
                    if (myBinLocationStocks == null)
                    {
                        myBinLocationStocks = new List<BinLocationStockNormal>();
                    }
                    else
                    {
                        // Drops entries with zero or negative quantity. An Update to 0 therefore
                        // removes the entry on the next reload.
                        myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);
                    }

                    if (myBinLocationStocks != null)
                    {
                        foreach (BinLocationStockNormal stock in myBinLocationStocks)
                        {
                            // For an item without a UoM group (negative group), the stock is shown
                            // in the override UoM with multiplier 1. Otherwise the multiplier
                            // converts inventory quantity into the stock's UoM.
                            if (AppLogic.Me.SelectedProductionOrderLine.Item.UoMGroup < 0)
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

                    // Defaults the UoM selection to the item's inventory UoM when none is chosen.
                    if (AppLogic.SelectedUoMGroupDetails == null)
                    {
                        FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo);
                    }
                }

                Screen.FillDataRepeater(myBinLocationStocks);
                Screen.FillTotalQuantity(AppLogic.OverrideQuantity, TotalSelectedQuantity, GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedProductionOrderLine.ItemNo, AppLogic.OverrideUoMCode), AppLogic.OverrideUoMCode);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                // Runs even when loading failed, so the UoM label, the quantity prefill and the
                // cursor are always restored.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? inventoryUoM : SelectedUoMGroupDetailsUoMCode);
                AutoFillQuantity();
                TrySetCursorToDefault();
            }
        }

        private void AutoFillQuantity()
        {
            // The first stock becomes the default selection when none is chosen yet.
            if (mySelectedBinLocationStock == null && myBinLocationStocks != null && myBinLocationStocks.Count > 0)
            {
                mySelectedBinLocationStock = myBinLocationStocks[0];
            }

            if (AppLogic.Me.SelectedProductionOrderLine == null || AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
            {
                return;
            }

            if (AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
            {
                Quantity = 1;
            }
            else if (AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
            {
                // The target is the override quantity when a total is shown; otherwise it is
                // planned minus the absolute issued quantity. Example: planned 10, issued 3 gives
                // 7; with 4 already selected, 3 remain. With a multiplier of 2 for the selected
                // UoM, the prefill is 6.
                decimal remaining = (Screen.HasTotalQuantity
                                        ? AppLogic.OverrideQuantity
                                        : AppLogic.Me.SelectedProductionOrderLine.PlannedQuantity - Math.Abs(AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity)
                                   ) - TotalSelectedQuantity;

                remaining = remaining * GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedProductionOrderLine.ItemNo, UoM);

                // Rounds through QuantityFormat and clamps negatives to 0. For example, a
                // remaining -1.5 becomes 0 once more than the target has been selected.
                var remainingAllowed = Convert.ToDouble(remaining.ToString(QuantityFormat));
                Quantity = decimal.Parse(remainingAllowed.ToString(QuantityFormat)) < 0 ? 0 : decimal.Parse(remainingAllowed.ToString(QuantityFormat));
            }
        }

        /// <summary>
        /// Bin fields are filled only when the warehouse uses bins; otherwise the bin number is
        /// int.MinValue and the bin code is empty. The quantity is stored in inventory UoM.
        /// </summary>
        private void AddNewBinLocationStockToMyBinStocks()
        {
            myBinLocationStocks.Add(new BinLocationStockNormal
            {
                BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : int.MinValue,
                BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
                FrozenByDocument = 0,
                IsFrozen = false,
                ItemCode = AppLogic.Me.SelectedProductionOrderLine.ItemNo,
                ItemName = AppLogic.Me.SelectedProductionOrderLine.ItemName,
                ItemType = ItemType.Normal,
                OnHandQuantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myQuantity),
                Rejected = myRejected,
                UoM = UoM,
                WarehouseCode = myWarehouse.WarehouseCode,
            });
        }

        public override void OnTextUoM_Pressed()
        {
            if (AppLogic.Me.SelectedProductionOrderLine == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            OpenUoMSelectionForItem(AppLogic.Me.SelectedProductionOrderLine.ItemNo);
        }

        public override void OnCancel_Clicked()
        {
            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.Me.BarCodeDecoded = null;
            Screen.CloseScreen();
        }

        /// <summary>
        /// Returns the first entry with the same warehouse, the same bin (when the warehouse uses
        /// bins), the same UoM or no UoM, and the same rejected flag.
        /// </summary>
        protected override BinLocationStockNormal GetBinStockIfAlreadyAdded()
        {
            if (myBinLocationStocks == null)
            {
                return null;
            }

            return myBinLocationStocks.FirstOrDefault(stock => stock.WarehouseCode == myWarehouse.WarehouseCode &&
                                                               (myWarehouse.BinActivated ? stock.BinLocationCode == myBinLocation.BinLocationCode : true) &&
                                                               (stock.UoM == UoM || string.IsNullOrEmpty(stock.UoM)) &&
                                                               stock.Rejected == myRejected);
        }

        /// <summary>
        /// Adds the entered quantity to a matching entry, or creates a new entry. A zero quantity
        /// is ignored. A negative quantity acts as a correction as long as the sum stays at or
        /// above zero: an existing 5 plus -3 gives 2, while 5 plus -6 is refused.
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

            if (myQuantity == 0)
            {
                return;
            }

            decimal newQty = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myQuantity);
            var stock = GetBinStockIfAlreadyAdded();
            if (stock != null && stock.OnHandQuantity + newQty < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            try
            {
                if (stock != null)
                {
                    stock.OnHandQuantity += newQty;
                }
                else
                {
                    AddNewBinLocationStockToMyBinStocks();
                }
                // The reload reapplies the multipliers and drops entries that are now zero or
                // below, before the bin field is reset for the next entry.
                OnReload();
                ResetBinLocationField();

                // With the None prefill setting the quantity is cleared. Otherwise the reload's
                // AutoFillQuantity has already set it.
                if (AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                {
                    Quantity = 0;
                }

                Screen.FocusOnBinLocation();
                // May post and close the screen once the total is reached.
                CheckQuantitiesDone();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Like Add, but it replaces the matching entry's quantity instead of adding to it. Zero is
        /// accepted, which removes the entry on the reload; negatives are refused.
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

            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            decimal newQty = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myQuantity);

            try
            {
                var stock = GetBinStockIfAlreadyAdded();
                if (stock != null)
                {
                    stock.OnHandQuantity = newQty;
                }
                else
                {
                    AddNewBinLocationStockToMyBinStocks();
                }
                OnReload();
                ResetBinLocationField();

                if (AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                {
                    Quantity = 0;
                }

                Screen.FocusOnBinLocation();
                CheckQuantitiesDone();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// When a total is shown, completion needs an exact match after formatting. Otherwise it
        /// needs at least planned minus the absolute issued quantity. For example, planned 10 and
        /// issued 3 completes at 7 or more.
        /// </summary>
        private void CheckQuantitiesDone()
        {
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
            {
                return;
            }

            if (Screen.HasTotalQuantity)
            {
                if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
                {
                    OnButtonDone_Click();
                }
            }
            else
            {
                if (decimal.Parse(TotalSelectedQuantity.ToString(QuantityFormat)) >= decimal.Parse((AppLogic.Me.SelectedProductionOrderLine.PlannedQuantity - Math.Abs(AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity)).ToString(QuantityFormat)))
                {
                    OnButtonDone_Click();
                }
            }
        }

        /// <summary>
        /// Keeps the warehouse in step with the validated bin, so merge lookups and new entries use
        /// the bin's warehouse.
        /// </summary>
        public override void OnTextBinLocation_Validating(string code)
        {
            base.OnTextBinLocation_Validating(code);
            if (myBinLocation != null)
            {
                myWarehouse = GetWarehouse(myBinLocation.WarehouseCode);
            }
        }

        public override void OnButtonDone_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            try
            {
                Screen.SetCursorToWait();
                // When a total is shown, posting is refused unless the selected total equals it
                // after formatting.
                if (Screen.HasTotalQuantity)
                {
                    if (TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }

                // Each stock entry becomes one transaction against the production order line,
                // carrying its bin, rejected flag, quantity and UoM. DocEntry and DocLine are left
                // as int.MinValue.
                if (myBinLocationStocks.Count > 0)
                {
                    var listToCreateMobTrans = new List<MobileTransactionParameters>();

                    foreach (BinLocationStockNormal stock in myBinLocationStocks)
                    {
                        listToCreateMobTrans.Add(new MobileTransactionParameters
                        {
                            IsReceiptByProducts = true,
                            BaseDocEntry = AppLogic.Me.SelectedProductionOrderLine.DocAbsEntry,
                            BaseDocLine = AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                            BaseDocType = VVDocumentType.VVDocumentTypeEnum.ProductionOrder,
                            BatchNum = null,
                            BinCode = stock.BinLocationCode,
                            BinInternalNumber = stock.BinInternalNumber,
                            CloseSourceLine = false,
                            DocEntry = int.MinValue,
                            DocLine = int.MinValue,
                            DocType = VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction,
                            EmployeeID = AppLogic.Me.Employee.EmployeeID,
                            HeadCode = string.Empty,
                            IsRejected = stock.Rejected,
                            ItemCode = stock.ItemCode,
                            OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                            PostingDate = DateTime.Now,
                            Quantity = stock.OnHandQuantity,
                            SerialNumbers = null,
                            UoMCode = stock.UoM,
                            WarehouseCode = stock.WarehouseCode
                        });
                    }

                    using (LMSServices service = new LMSServices())
                    {
                        string result = service.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, listToCreateMobTrans);
                        // An empty result counts as failure, and the screen stays open.
                        if (string.IsNullOrEmpty(result))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfReceiptFromProductionFailed"));
                            return;
                        }
                    }
                }
                else
                {
                    // An empty list deletes the line's prepared transactions on the server, so
                    // clearing every entry also removes an earlier preparation.
                    using (LMSServices service = new LMSServices())
                    {
                        var success = service.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx,
                                                                                  AppLogic.Me.SelectedProductionOrderLine.DocAbsEntry,
                                                                                  AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                                                                                  VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder),
                                                                                  VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction));
                        if (!success)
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
                // On failure the screen stays open. The finally block resets the cursor on every
                // path, including the early returns.
                return;
            }
            finally
            {
                TrySetCursorToDefault();
            }

            // Reached only after a successful post or delete; it clears the UoM and barcode state
            // and closes.
            OnCancel_Clicked();
        }

        public void OnCheckBoxRejected_CheckStateChanged(bool rejected)
        {
            myRejected = rejected;
        }

        public override void OnTextQuantity_Validating(string text)
        {
            base.OnTextQuantity_Validating(text, AppLogic.Me.SelectedProductionOrderLine.Item);
        }

        /// <summary>
        /// When focus changes are allowed and a stock is focused, this selects it and takes its UoM
        /// group details, UoM label and bin. Otherwise, including when the stock is null, the
        /// quantity is zeroed unless the last decoded barcode is a batch barcode. In both cases the
        /// quantity prefill is applied afterwards.
        /// </summary>
        public override void OnFocused_Changed(BinLocationStockNormal normalStock)
        {
            if (!myPreventFocusChange && normalStock != null)
            {
                var item = GetItem(normalStock.ItemCode);
                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(GetItem(normalStock.ItemCode).UoMGroup, normalStock.UoM);

                mySelectedBinLocationStock = normalStock;
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? item.InventoryUoMName : SelectedUoMGroupDetailsUoMCode);
                Screen.FillAndValidateBinLocation(normalStock.BinLocationCode);
            }
            else
            {
                if (AppLogic.Me.BarCodeDecoded == null || AppLogic.Me.BarCodeDecoded.Type != VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    Quantity = 0;
                }
            }
            AutoFillQuantity();
        }
    }
}
