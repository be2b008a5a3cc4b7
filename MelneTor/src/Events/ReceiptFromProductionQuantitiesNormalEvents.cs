/*
 * Drives a screen that records receipt-from-production quantities of the selected production
 * order's item into warehouse bins. On activation it loads earlier prepared transactions for the
 * order as a list of bin stock rows, drops rows with no positive quantity, and gives each row a
 * quantity multiplier. The user then adds to or overwrites rows keyed by warehouse, bin, unit and
 * rejected flag; each change reloads the list, resets the bin field and may finish the screen once
 * the total reaches its target. Finishing sends every row to the service as prepared transaction
 * lines, or deletes the prepared transactions when no rows remain, and then clears the shared unit
 * and barcode state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    public class ReceiptFromProductionQuantitiesNormalEvents : QuantitiesNormalBaseEvents
    {
        /// <summary>
        /// Hides the base Screen with the receipt-specific interface; the getter casts what the
        /// base holds, so a screen of another type there throws InvalidCastException, and the
        /// setter stores into the base.
        /// </summary>
        protected IReceiptFromProductionQuantitiesNormalScreen Screen
        {
            get { return (IReceiptFromProductionQuantitiesNormalScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Prefers the unit code of the selected UoM group details; otherwise it looks up the
        /// order's inventory unit entry, and returns an empty string when that lookup finds
        /// nothing.
        /// </summary>
        public override string UoM
        {
            get
            {
                if (SelectedUoMGroupDetailsUoMCode != null)
                    return SelectedUoMGroupDetailsUoMCode;

                UoM uomGroup = GetUoM(AppLogic.Me.SelectedProductionOrder.InventoryUoMEntry);

                if (uomGroup == null)
                    return string.Empty;
                else
                    return uomGroup.UoMCode;
            }
        }

        protected override bool PrefillBinLocation
        {
            get { return true; }
        }

        /// <summary>
        /// Set by the rejected checkbox and stored on new rows; it is part of the match key in
        /// GetBinStockIfAlreadyAdded, so rejected and accepted receipts into the same bin and unit
        /// stay separate rows.
        /// </summary>
        protected bool myRejected = false;

        public override void OnActivate()
        {
            base.OnActivate();

            // While this is true, OnFocused_Changed does not copy a focused row into the input
            // fields, so filling the repeater during activation cannot overwrite the fields.
            myPreventFocusChange = true;
            Screen.SetItem(AppLogic.Me.SelectedProductionOrder.ItemNo + " * " + AppLogic.Me.SelectedProductionOrder.ItemName);
            myWarehouse = GetWarehouse(AppLogic.Me.SelectedProductionOrder.Warehouse);

            // Runs only on the first activation, because myFirstActivation is cleared at the end
            // of this method, so returning to the screen keeps the bin the user entered.
            if (myFirstActivation)
            {
                ResetBinLocationField();
                FillFieldsByGS1128();
            }

            // Zeroed before OnReload, whose AutoFillQuantity may then prefill it according to
            // configuration.
            Quantity = 0;
            OnReload();
            myPreventFocusChange = false;
            myFirstActivation = false;
        }

        public override void OnReload()
        {
            // Fallback unit label for the finally block, computed before the try so it exists even
            // when loading throws.
            string uomCode = string.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? AppLogic.Me.SelectedProductionOrder.Item.InventoryUoMName : AppLogic.OverrideUoMCode;
            try
            {
                Screen.SetCursorToWait();
                // The service is queried only when no list exists yet, or on first activation with
                // an empty list; later reloads reuse the in-memory list, which holds edits not yet
                // sent. int.MinValue as line number matches the BaseDocLine sent in
                // OnButtonDone_Click.
                using (LMSServices srv = new LMSServices())
                {
                    // retrieve the bin location stock for Selected Product
                    if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                        myBinLocationStocks = srv.Services.GetMobileTransactionsConvertedToNormalStocks(AppLogic.BLRequestCtx,
                                                                                                        AppLogic.Me.SelectedProductionOrder.AbsEntry,
                                                                                                        int.MinValue,
                                                                                                        VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder),
                                                                                                        VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction));


                    // Rows with zero or negative quantity are dropped on every reload, so an
                    // Update to 0, or an Add that brings a row down to 0, removes that row once
                    // OnReload runs.
                    if (myBinLocationStocks == null)
                        myBinLocationStocks = new List<BinLocationStockNormal>();
                    else
                        myBinLocationStocks.RemoveAll(delegate(BinLocationStockNormal stock) { return stock.OnHandQuantity <= 0; });


                    if (myBinLocationStocks != null)
                    {
                        foreach (BinLocationStockNormal binStock in myBinLocationStocks)
                        {
                            // An item whose UoMGroup is negative takes the override unit code with
                            // multiplier 1; any other item gets the multiplier for converting from
                            // inventory units to the row's own unit.
                            if (AppLogic.Me.SelectedProductionOrder.Item.UoMGroup < 0)
                            {
                                binStock.UoM = AppLogic.OverrideUoMCode;
                                binStock.QuantityMultiplier = 1;
                            }
                            else
                                binStock.QuantityMultiplier = GetFromInventoryQtyMultiplier(binStock.ItemCode, binStock.UoM);
                        }
                    }

                    // Only filled when nothing is selected, so a unit the user picked survives
                    // reloads.
                    if (AppLogic.SelectedUoMGroupDetails == null)
                        FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.Me.SelectedProductionOrder.ItemNo);
                }


                Screen.FillDataRepeater(myBinLocationStocks);
                Screen.FillTotalQuantity(AppLogic.OverrideQuantity, TotalSelectedQuantity, GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedProductionOrder.ItemNo, AppLogic.OverrideUoMCode), AppLogic.OverrideUoMCode);
            }
            catch (Exception ex)
            {
                // On failure the finally block still sets the unit label, prefills the quantity
                // and restores the cursor.
                AppLogic.HandleException(ex);
            }
            finally
            {
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? uomCode : SelectedUoMGroupDetailsUoMCode);
                AutoFillQuantity();
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Selects the first row when none is selected, then sets Quantity by configuration: None
        /// leaves it, One sets 1, and RemainingQuantity sets the target minus the total already
        /// entered, converted to the current unit and floored at 0. The target is the override
        /// quantity when the screen has a total quantity, else planned minus completed. Example
        /// with multiplier 1: planned 10, completed 4, entered 5 gives 1; entered 7 gives -1, which
        /// becomes 0.
        /// </summary>
        private void AutoFillQuantity()
        {
            if (mySelectedBinLocationStock == null && myBinLocationStocks != null && myBinLocationStocks.Count > 0)
                mySelectedBinLocationStock = myBinLocationStocks[0];

            if (AppLogic.Me.SelectedProductionOrder == null || AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                return;

            if (AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
                Quantity = (Decimal)1;
            else if (AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
            {
                decimal userQuantity = (Screen.HasTotalQuantity ? AppLogic.OverrideQuantity : (AppLogic.Me.SelectedProductionOrder.PlannedQuantity - AppLogic.Me.SelectedProductionOrder.CompletedQuantity)) - TotalSelectedQuantity;
                userQuantity *= GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedProductionOrder.ItemNo, UoM);
                // The round trip through strings with QuantityFormat rounds the value to the
                // precision that format shows.
                double quantity = double.Parse(userQuantity.ToString(QuantityFormat));

                Quantity =  decimal.Parse(quantity.ToString(QuantityFormat)) < 0 ? 0 : decimal.Parse(quantity.ToString(QuantityFormat));
            }
        }

        /// <summary>
        /// Stores the quantity converted to inventory units; the bin fields are filled only for
        /// bin-activated warehouses, otherwise int.MinValue and an empty code. Callers must already
        /// have checked that a bin is set when bins are active.
        /// </summary>
        private void AddNewBinLocationStockToMyBinStocks()
        {
            myBinLocationStocks.Add(new BinLocationStockNormal
            {
                BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : int.MinValue,
                BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
                FrozenByDocument = default(int),
                IsFrozen = false,
                ItemCode = AppLogic.Me.SelectedProductionOrder.ItemNo,
                ItemName = AppLogic.Me.SelectedProductionOrder.ItemName,
                ItemType = ItemType.Normal,
                OnHandQuantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrder.ItemNo, myQuantity),
                Rejected = this.myRejected,
                UoM = UoM,
                WarehouseCode = myWarehouse.WarehouseCode
            });
        }

        /// <summary>
        /// A unit can only be chosen once a production order is selected, since the choice is made
        /// for its item.
        /// </summary>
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
        /// Sends nothing to the service; only OnButtonDone_Click stores the list. Clearing the
        /// shared unit details and decoded barcode keeps the next screen from inheriting them.
        /// </summary>
        public override void OnCancel_Clicked()
        {

            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.Me.BarCodeDecoded = null;
            Screen.CloseScreen();
        }

        /// <summary>
        /// Matches on warehouse, rejected flag and unit, where a row without a unit matches any
        /// unit, and on the bin only when the warehouse uses bins; returns null when there is no
        /// list or no match.
        /// </summary>
        protected override BinLocationStockNormal GetBinStockIfAlreadyAdded()
        {
            if (myBinLocationStocks == null)
                return null;

            return myBinLocationStocks.FirstOrDefault(stock =>  stock.WarehouseCode == myWarehouse.WarehouseCode &&
                                                                (myWarehouse.BinActivated ? stock.BinLocationCode == myBinLocation.BinLocationCode : true) &&
                                                                (stock.UoM == UoM || string.IsNullOrEmpty(stock.UoM)) &&
                                                                stock.Rejected == myRejected);
        }

        /// <summary>
        /// Adds the entered quantity, converted to inventory units, to the matching row; a negative
        /// entry subtracts. Example: a row of 5 with -3 becomes 2, while -6 is refused because the
        /// result would be below 0. A zero entry is ignored without a message. A negative entry
        /// with no matching row becomes a new negative row, which the following reload removes.
        /// </summary>
        public override void OnButtonAdd_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
                return;
            }

            if (myQuantity == 0)
                return;

            decimal calculatedQuantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrder.ItemNo, myQuantity);

            BinLocationStockNormal existingBinLocationStock = GetBinStockIfAlreadyAdded();

            if (existingBinLocationStock != null &&
                existingBinLocationStock.OnHandQuantity + calculatedQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            try
            {
                if (existingBinLocationStock != null)
                    existingBinLocationStock.OnHandQuantity += calculatedQuantity;
                else
                    AddNewBinLocationStockToMyBinStocks();

                // Reloads after the change so rows at or below zero drop out and the totals
                // refresh; the list already exists, so it is not fetched again.
                OnReload();

                ResetBinLocationField();
                if (AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                    Quantity = 0;


                // After the first change the OK button reads Update.
                Screen.SetOKButtonText(L.Update);
                Screen.FocusOnBinLocation();

                CheckQuantitiesDone();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }

        }

        /// <summary>
        /// Overwrites the matching row's quantity instead of adding to it; negatives are refused,
        /// and 0 is allowed and removes the row on reload. Without a match it adds a new row, like
        /// OnButtonAdd_Click.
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

            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            decimal calculatedQuantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrder.ItemNo, myQuantity);

            try
            {
                BinLocationStockNormal existingBinLocationStock = GetBinStockIfAlreadyAdded();

                if (existingBinLocationStock != null)
                    existingBinLocationStock.OnHandQuantity = calculatedQuantity;
                else
                    AddNewBinLocationStockToMyBinStocks();

                OnReload();

                ResetBinLocationField();

                if (AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                    Quantity = 0;
                Screen.SetOKButtonText(L.Update);
                Screen.FocusOnBinLocation();
                CheckQuantitiesDone();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Finishes the screen automatically unless configuration forbids it. With a total quantity
        /// on screen, the formatted total must equal the override quantity exactly; otherwise the
        /// rounded total must reach planned minus completed. Example: planned 10, completed 4,
        /// entered 6 finishes.
        /// </summary>
        private void CheckQuantitiesDone()
        {
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
                return;

            if (Screen.HasTotalQuantity)
            {
                if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    OnButtonDone_Click();
            }
            else
            {
                if (decimal.Parse(TotalSelectedQuantity.ToString(QuantityFormat)) >=
                    decimal.Parse((AppLogic.Me.SelectedProductionOrder.PlannedQuantity - AppLogic.Me.SelectedProductionOrder.CompletedQuantity).ToString(QuantityFormat)))
                    OnButtonDone_Click();
            }
        }

        /// <summary>
        /// Takes the warehouse from the validated bin, so a bin in another warehouse switches
        /// myWarehouse, which then drives the match key and the fields of new rows.
        /// </summary>
        public override void OnTextBinLocation_Validating(string code)
        {
            base.OnTextBinLocation_Validating(code);
            if (myBinLocation != null)
                myWarehouse = GetWarehouse(myBinLocation.WarehouseCode);
        }

        /// <summary>
        /// With rows present, each row becomes one transaction line carrying its inventory-unit
        /// quantity, unit, bin and rejected flag; an empty prepared ID counts as failure and keeps
        /// the screen open. With no rows, the order's prepared receipt transactions are deleted
        /// instead, so clearing every row also clears what the service had stored.
        /// </summary>
        public override void OnButtonDone_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            try
            {
                Screen.SetCursorToWait();
                if (myBinLocationStocks.Count > 0)
                {
                    List<MobileTransactionParameters> transactions = new List<MobileTransactionParameters>();
                    foreach (BinLocationStockNormal binStock in myBinLocationStocks)
                    {
                        transactions.Add(new MobileTransactionParameters
                            {
                                BaseDocEntry = AppLogic.Me.SelectedProductionOrder.AbsEntry,
                                BaseDocLine = int.MinValue,
                                BaseDocType = VVDocumentType.VVDocumentTypeEnum.ProductionOrder,
                                BatchNum = null,
                                BinCode = binStock.BinLocationCode,
                                BinInternalNumber = binStock.BinInternalNumber,
                                CloseSourceLine = false,
                                DocEntry = int.MinValue,
                                DocLine = int.MinValue,
                                DocType = VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction,
                                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                                HeadCode = string.Empty,
                                IsRejected = binStock.Rejected,
                                ItemCode = binStock.ItemCode,
                                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                                PostingDate = DateTime.Now,
                                Quantity = binStock.OnHandQuantity,
                                SerialNumbers = null,
                                UoMCode = binStock.UoM,
                                WarehouseCode = binStock.WarehouseCode
                            });
                    }

                    using (LMSServices srv = new LMSServices())
                    {
                        string preparedID = srv.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, transactions);

                        if (string.IsNullOrEmpty(preparedID))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfReceiptFromProductionFailed"));
                            return;
                        }
                    }
                }
                else
                {
                    using (LMSServices srv = new LMSServices())
                    {
                        bool deletePreparedTransactionsResult = srv.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx,
                                                                                                        AppLogic.Me.SelectedProductionOrder.AbsEntry,
                                                                                                        int.MinValue,
                                                                                                        VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder),
                                                                                                        VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction));

                        if (!deletePreparedTransactionsResult)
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
            // Reached only on success, since every failure path above returns first; the finally
            // block still restores the cursor on those paths.
            OnCancel_Clicked();
        }

        /// <summary>
        /// Affects only rows added or matched later, not rows already in the list.
        /// </summary>
        public void OnCheckBoxRejected_CheckStateChanged(Boolean rejected)
        {
            myRejected = rejected;
        }

        public override void OnTextQuantity_Validating(string text)
        {
            OnTextQuantity_Validating(text, AppLogic.Me.SelectedProductionOrder.Item);
        }

        /// <summary>
        /// When focus changes are allowed and a row is focused, loads that row's unit, bin and
        /// rejected flag into the fields and makes it the selected row. Otherwise the quantity is
        /// zeroed unless the current barcode is a batch barcode. Either way AutoFillQuantity then
        /// runs and may prefill the quantity again.
        /// </summary>
        public override void OnFocused_Changed(BinLocationStockNormal normalStock)
        {
            if (!myPreventFocusChange && normalStock != null)
            {
                Item itemSelected = GetItem(normalStock.ItemCode);
                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(GetItem(normalStock.ItemCode).UoMGroup, normalStock.UoM);
                mySelectedBinLocationStock = normalStock;
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? itemSelected.InventoryUoMName : SelectedUoMGroupDetailsUoMCode);
                Screen.FillAndValidateBinLocation(normalStock.BinLocationCode);
                Screen.FillAndValidateRejected(mySelectedBinLocationStock.Rejected);
            }
            else if (AppLogic.Me.BarCodeDecoded == null || AppLogic.Me.BarCodeDecoded.Type != VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                Quantity = 0;
            }

            AutoFillQuantity();
        }

    }
}
