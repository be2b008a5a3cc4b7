/*
 * Drives the screen that records per-bin quantities of an item to issue against the selected
 * production order line, for items handled without batches or serial numbers. Activation loads any
 * already prepared quantities for the line into a local list of bin stocks, and every Add or
 * Update edits that list in inventory units and then calls OnReload to refresh the grid, totals,
 * UoM label and prefilled quantity. Done sends the whole list to the server as prepared mobile
 * transaction lines, or deletes the line's prepared transactions when the list is empty, and then
 * closes the screen. Most methods share myBinLocationStocks, myBinLocation, myWarehouse,
 * myQuantity and AppLogic.Me.SelectedProductionOrderLine.
 */
using System;
using System.Collections.Generic;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using VelmeDor;
using BXMobileLMSServices;

namespace MelneTor.Events
{	
    public class IssueForProductionQuantitiesNormalEvents : QuantitiesNormalBaseEvents
    {
        #region members
		
        /// <summary>
        /// Casts the base screen to this screen's interface; a screen of another type makes the
        /// getter throw InvalidCastException.
        /// </summary>
        protected IIssueForProductionQuantitiesNormalScreen Screen
        {
            get { return (IIssueForProductionQuantitiesNormalScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Falls back to the production order line's UoM only when the selected code is null; an
        /// empty string is returned as it is.
        /// </summary>
        public override string UoM
        {
            get
            {
                return SelectedUoMGroupDetailsUoMCode ?? AppLogic.Me.SelectedProductionOrderLine.UoM;
            }
        }
        #endregion

        #region events

        /// <summary>
        /// Quantity is cleared on every activation, but the bin field reset and the GS1-128 prefill
        /// run only on the first one.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();
            myPreventFocusChange = true;
            Screen.SetItem(AppLogic.Me.SelectedProductionOrderLine.ItemNo + " * " + AppLogic.Me.SelectedProductionOrderLine.ItemName);
            myWarehouse = GetWarehouse(AppLogic.Me.SelectedProductionOrderLine.Warehouse);
            Quantity = 0m;

            if (myFirstActivation)
            {
                ResetBinLocationField();
                FillFieldsByGS1128();
            }
            // Runs before myFirstActivation is cleared, so OnReload can still see the first
            // activation and fetch stocks from the server.
            OnReload();
            myPreventFocusChange = false;
            myFirstActivation = false;

            // A bin code handed over through AppLogic.Me goes through the same validation as a
            // typed code, so it also sets myBinLocation and myWarehouse.
            if (!string.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
            {
                Screen.SetBinLocation(AppLogic.Me.SelectedBinLocationCode);
                OnTextBinLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
            }
			// Both selections are cleared so a later activation does not apply them again.
			AppLogic.SelectedItem = null;
			AppLogic.Me.SelectedBinLocationCode = null;
		}
				
        public override void OnReload()
        {
            // Computed before the try block so the finally block can still set the UoM label when
            // loading fails.
            string preferredUoM = string.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? AppLogic.Me.SelectedProductionOrderLine.Item.InventoryUoMName : AppLogic.OverrideUoMCode;
            try
            {
                Screen.SetCursorToWait();

                using (var services = new LMSServices())
                {
                    // Stocks are fetched from the server only on the first activation while the
                    // list is empty. Later reloads keep the locally edited list, so quantities
                    // added, updated or emptied on this screen survive a reload.
                    if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                    {
                        myBinLocationStocks = services.Services.GetMobileTransactionsConvertedToNormalStocks(AppLogic.BLRequestCtx,
                            AppLogic.Me.SelectedProductionOrderLine.DocAbsEntry,
                            AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                            VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder),
                            VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.IssueForProduction));
                    }

                    // Entries with zero or negative quantity are dropped here; this is how an
                    // Update to 0 removes a bin from the list.
                    if (myBinLocationStocks == null)
                        myBinLocationStocks = new List<BinLocationStockNormal>();
                    else
                        myBinLocationStocks.RemoveAll(delegate (BinLocationStockNormal stock) { return stock.OnHandQuantity <= 0m; });

                    if (myBinLocationStocks != null)
                        foreach (BinLocationStockNormal nb in myBinLocationStocks)
                        {
                            // A negative UoM group gives every entry the override UoM code and a
                            // multiplier of 1; otherwise each entry gets a multiplier for its own
                            // UoM.
                            if (AppLogic.Me.SelectedProductionOrderLine.Item.UoMGroup < 0)
                            {
                                nb.UoM = AppLogic.OverrideUoMCode;
                                nb.QuantityMultiplier = 1;
                            }
                            else
                            {
                                nb.QuantityMultiplier = GetFromInventoryQtyMultiplier(nb.ItemCode, nb.UoM);
                            }
                        }

                    if (AppLogic.SelectedUoMGroupDetails == null)
                        FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo);
                }

                Screen.FillDataRepeater(myBinLocationStocks);
              
                    // Uses the override quantity when it is nonzero, otherwise the open quantity
                    // of the line, e.g. planned 10 and issued 4 give 6.
                    decimal needed = AppLogic.OverrideQuantity != 0m ? (AppLogic.OverrideQuantity) : (AppLogic.Me.SelectedProductionOrderLine.PlannedQuantity - AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity);
                    Screen.FillTotalQuantity(needed, TotalSelectedQuantity, GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedProductionOrderLine.ItemNo, AppLogic.OverrideUoMCode), AppLogic.OverrideUoMCode);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                // Runs after failures too, so the UoM label, prefilled quantity and cursor are
                // always brought back to a usable state.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? preferredUoM : SelectedUoMGroupDetailsUoMCode);
                AutoFillQuantity();
                TrySetCursorToDefault();
            }
        }
                
        /// <summary>
        /// Picks the first list entry as the selected stock when none is selected, then prefills
        /// the quantity field according to the configured mode.
        /// </summary>
        private void AutoFillQuantity()
        {
            if (mySelectedBinLocationStock == null)
                if (myBinLocationStocks != null && myBinLocationStocks.Count > 0)
                    mySelectedBinLocationStock = myBinLocationStocks[0];

            if (AppLogic.Me.SelectedProductionOrderLine == null || AppLogic.Configuration.PrefillQtyForIssueForProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                return;

            if (AppLogic.Configuration.PrefillQtyForIssueForProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
            {
                Quantity = 1m;
            }
            else if (AppLogic.Configuration.PrefillQtyForIssueForProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
            {
                // Chooses the target by Screen.HasTotalQuantity, so in total-quantity mode the
                // override quantity is the target even when it is zero.
                decimal requiredOrderLineQuantity = Screen.HasTotalQuantity ? AppLogic.OverrideQuantity : (AppLogic.Me.SelectedProductionOrderLine.PlannedQuantity - AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity);
                decimal remainingQty = requiredOrderLineQuantity - TotalSelectedQuantity;
                // The remainder is in inventory units and is converted to the current UoM, e.g.
                // open 6 minus 5 selected gives 1, times a multiplier of 12 gives 12.
                remainingQty *= GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedProductionOrderLine.ItemNo, UoM);
                // Rounds to the display precision by formatting and parsing, and a negative
                // remainder is prefilled as 0.
                double temp = double.Parse(remainingQty.ToString(QuantityFormat));
                Quantity = decimal.Parse(temp.ToString(QuantityFormat)) < 0 ? 0 : decimal.Parse(temp.ToString(QuantityFormat));
            }
        }

        /// <summary>
        /// Needs myBinLocation to be set when the warehouse uses bins; both button handlers check
        /// this before calling.
        /// </summary>
        protected void AddNewBinLocationStockToMyBinStocks()
        {
            myBinLocationStocks.Add(new BinLocationStockNormal()
            {
                BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : int.MinValue,
                BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
                FrozenByDocument = 0,
                IsFrozen = false,
                ItemCode = AppLogic.Me.SelectedProductionOrderLine.ItemNo,
                ItemName = AppLogic.Me.SelectedProductionOrderLine.ItemName,
                ItemType = ItemType.Normal,
                OnHandQuantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myQuantity),
                UoM = UoM,
                WarehouseCode = myWarehouse.WarehouseCode,
            });
        }



        public override void OnTextUoM_Pressed()
        {
            // Shows an error instead of opening the UoM selection when no production order line is
            // selected.
            if (AppLogic.Me.SelectedProductionOrderLine == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }
            OpenUoMSelectionForItem(AppLogic.Me.SelectedProductionOrderLine.ItemNo);
        }

        /// <summary>
        /// Adds the entered quantity to the bin's existing entry, or creates a new entry, after
        /// checking connection, bin, quantity and availability in that order.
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
            // A zero quantity is ignored without a message.
            if (myQuantity == 0m)
                return;

            decimal quantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myQuantity);

            BinLocationStockNormal bsn = GetBinStockIfAlreadyAdded();

            // A negative entry may reduce an existing bin quantity but not below zero, e.g. 5 with
            // -3 leaves 2 while 5 with -7 is rejected.
            if (bsn != null && bsn.OnHandQuantity + quantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            if (!QuantitiesAvailable(GetSelectedQuantity(true) + quantity))
            {
                return;
            }

            try
            {
                if (bsn != null)
                    bsn.OnHandQuantity += quantity;
                else
                    AddNewBinLocationStockToMyBinStocks();

                // Reloading refreshes the grid and totals and removes entries that dropped to
                // zero.
                OnReload();

                ResetBinLocationField();

                // With a prefill mode set, OnReload has already written a new prefilled quantity,
                // so the field is cleared only when prefill is off.
                if (AppLogic.Configuration.PrefillQtyForIssueForProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                    Quantity = 0m;

                Screen.SetOKButtonText(VelmeDor.L.Update);
                Screen.FocusOnBinLocation();
                // Can close the screen through OnButtonDone_Click once the required quantity is
                // reached.
                CheckQuantitiesDone();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Replaces the bin's quantity instead of adding to it; a value of 0 is allowed and makes
        /// OnReload remove the entry.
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

            if (myQuantity < 0m)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            decimal quantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myQuantity);

            // The availability check is skipped for 0, so removing a bin never fails on stock.
            if (quantity != 0.0m)
                if (!QuantitiesAvailable(TotalSelectedQuantity + quantity - GetSelectedQuantity(false)))
                {
                    return;
                }

            try
            {
                BinLocationStockNormal bsn = GetBinStockIfAlreadyAdded();

                if (bsn != null)
                    bsn.OnHandQuantity = quantity;
                else
                    AddNewBinLocationStockToMyBinStocks();

                OnReload();

                ResetBinLocationField();

                if (AppLogic.Configuration.PrefillQtyForIssueForProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                    Quantity = 0m;

                Screen.SetOKButtonText(VelmeDor.L.Update);
                Screen.FocusOnBinLocation();
                CheckQuantitiesDone();

            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Finishes the screen automatically unless the configuration keeps completed screens open.
        /// </summary>
        private void CheckQuantitiesDone()
        {
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
                return;

            if (Screen.HasTotalQuantity)
            {
                decimal td = TotalSelectedQuantity;
                // In total-quantity mode the totals must match exactly after formatting, so
                // differences beyond the display precision are ignored.
                if (td.ToString(QuantityFormat) == (AppLogic.OverrideQuantity.ToString(QuantityFormat)))
                {
                    OnButtonDone_Click();
                }
            }
            else
            {
                decimal td = TotalSelectedQuantity;
                // Without a total quantity, finishing needs the formatted total to reach the
                // line's open quantity, e.g. 6.000 against planned 10 minus issued 4.
                if (decimal.Parse(td.ToString(QuantityFormat)) >= decimal.Parse((AppLogic.Me.SelectedProductionOrderLine.PlannedQuantity - AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity).ToString(QuantityFormat)))
                {
                    OnButtonDone_Click();
                }
            }
        }

        /// <summary>
        /// Passes the current item, warehouse, production order and line to the base availability
        /// check.
        /// </summary>
        private bool QuantitiesAvailable(decimal neededQty)
        {
            return QuantitiesAvailable(neededQty, AppLogic.Me.SelectedProductionOrderLine.ItemNo, myWarehouse.WarehouseCode, AppLogic.Me.SelectedProductionOrder.AbsEntry, AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                                VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder));
        }

        public void OnFindStocks_Pressed()
        {
            if (!IsServerConnectionAlive())
                return;

            // Passes the validated bin code, or null when no bin is set.
            AppLogic.NewStockInfoScreen(AppLogic.Me.SelectedProductionOrderLine.Warehouse,
                myBinLocation != null ? myBinLocation.BinLocationCode : null,
                AppLogic.Me.SelectedProductionOrderLine.ItemNo,
                string.Empty,
                AppLogic.Configuration.AllowSelectingFindStocksLocation,
                AppLogic.Configuration.AllowSelectingFindStocksBatch);
        }

        /// <summary>
        /// On success the screen closes through OnCancel_Clicked; a failed check, a server error or
        /// an exception returns early and leaves the screen open.
        /// </summary>
        public override void OnButtonDone_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            try
            {
                Screen.SetCursorToWait();

                if (Screen.HasTotalQuantity)
                {
                    // A warning return here still runs the finally block, so the cursor is reset.
                    if (TotalSelectedQuantity.ToString(QuantityFormat) != (AppLogic.OverrideQuantity.ToString(QuantityFormat)))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }

                // The list holds the full state of the line, so each entry becomes one transaction
                // line carrying its bin, warehouse, quantity and UoM.
                if (myBinLocationStocks.Count > 0)
                {
                    List<MobileTransactionParameters> lmobtransparams = new List<MobileTransactionParameters>();

                    foreach (BinLocationStockNormal stock in myBinLocationStocks)
                    {
                        lmobtransparams.Add(new MobileTransactionParameters()
                        {
                            BaseDocEntry = AppLogic.Me.SelectedProductionOrder.AbsEntry,
                            BaseDocLine = AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                            BaseDocType = VVDocumentType.VVDocumentTypeEnum.ProductionOrder,
                            BatchNum = null,
                            BinCode = stock.BinLocationCode,
                            BinInternalNumber = stock.BinInternalNumber,
                            CloseSourceLine = false,
                            DocEntry = int.MinValue,
                            DocLine = int.MinValue,
                            DocType = VVDocumentType.VVDocumentTypeEnum.IssueForProduction,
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

                    using (var services = new LMSServices())
                    {
                        // A null or empty reply from the server counts as failure.
                        string returnVal = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, lmobtransparams);

                        if (string.IsNullOrEmpty(returnVal))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfProductionOrderLinesFailed"));
                            return;
                        }
                    }
                }
                else
                {
                    // An empty list means nothing is to be issued, so prepared transactions for
                    // this line are deleted instead.
                    using (var services = new LMSServices())
                    {
                        bool isDeleted = services.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx,
                              AppLogic.Me.SelectedProductionOrder.AbsEntry,
                              AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                              VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder),
                              VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.IssueForProduction));

                        if (!isDeleted)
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
        /// Clears myBinLocation first, so an empty or unknown code leaves no bin selected and Add
        /// or Update will ask for one.
        /// </summary>
        public override void OnTextBinLocation_Validating(string code)
        {
            try
            {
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

                // Shows the code, followed by " * " and the description when the bin has one.
                Screen.SetBinLocation(bl.BinLocationCode + (!string.IsNullOrEmpty(bl.Description) ? " * " + bl.Description : string.Empty));
                myBinLocation = bl;

                // Switches to the bin's own warehouse, which then decides the bin requirement, the
                // warehouse of new entries and the availability check.
                myWarehouse = GetWarehouse(myBinLocation.WarehouseCode);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        public override void OnTextQuantity_Validating(string text)
        {
            // Validates the text against the selected production order line's item.
            OnTextQuantity_Validating(text, AppLogic.Me.SelectedProductionOrderLine.Item);
        }

        public override void OnFocused_Changed(BinLocationStockNormal normalStock)
        {
            base.OnFocused_Changed(normalStock);
            // After the base handling of the newly focused row, the quantity field is prefilled
            // again.
            AutoFillQuantity();
        }

    #endregion
}
}
