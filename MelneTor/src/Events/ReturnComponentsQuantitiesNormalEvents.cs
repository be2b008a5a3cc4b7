/*
 * Runs the screen where components of the selected production order line are returned to bins,
 * reusing the inherited issue-for-production quantities flow with return-specific rules. OnReload
 * fetches any stock rows the service already holds for this line on first activation, drops rows
 * at or below zero, sets each row's UoM multiplier, and pushes the list and totals to the screen.
 * The Add and Update handlers edit the in-memory myBinLocationStocks list and then call OnReload,
 * and CheckQuantitiesDone may fire OnButtonDone_Click automatically. Done checks the total against
 * the issued or override quantity, then either submits every row as a prepared transaction or,
 * when the list is empty, deletes this line's prepared transactions before leaving through
 * OnCancel_Clicked.
 */
#region USING_DIRECTIVES

using System;
using System.Collections.Generic;

using BXMobileLMSData;
using BXMobileLMSData.Enums;

using MelneTor.Screens;

#endregion

namespace MelneTor.Events
{
    /// <summary>
    /// The fields used here, such as myBinLocationStocks, mySelectedBinLocationStock, myQuantity
    /// and myWarehouse, are not declared in this class and come from the inherited issue flow, so
    /// every handler shares one list and one selection.
    /// </summary>
    public class ReturnComponentsQuantitiesNormalEvents : IssueForProductionQuantitiesNormalEvents
    {
        #region Public Properties

        // Screen
        protected new IReturnComponentsQuantitiesNormalScreen Screen
        {
            // Hides the base Screen with the return-specific interface; the cast throws
            // InvalidCastException if the base holds a screen of another type.
            get { return (IReturnComponentsQuantitiesNormalScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Forces the inherited bin-prefill switch on for returns, whatever the base class would
        /// answer.
        /// </summary>
        protected override bool PrefillBinLocation
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region IEvent

        // OnActivate
        public override void OnActivate()
        {
            base.OnActivate();
        }

        #endregion

        #region IQuantitiesNormal

        // OnReload
        public override void OnReload()
        {
            // Taken before the try so the finally block can still label the UoM if loading fails;
            // with no override it falls back to the line item's inventory UoM name.
            string initialUomCode = string.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? AppLogic.Me.SelectedProductionOrderLine.Item.InventoryUoMName : AppLogic.OverrideUoMCode;
            try
            {
                Screen.SetCursorToWait();
                // Get Data
                using (LMSServices svc = new LMSServices())
                {
                    // Stocks are fetched from the service only on the first activation while the
                    // list is empty; otherwise the in-memory edits, even an emptied list, are kept
                    // across reloads.
                    if (myBinLocationStocks == null || (myFirstActivation && this.myBinLocationStocks.Count < 1))
                    {
                        // Fetches the rows stored for this line, with production order as the base
                        // type and ReturnComponents as the transaction type.
                        myBinLocationStocks = svc.Services.GetMobileTransactionsConvertedToNormalStocks(AppLogic.BLRequestCtx,
                                                                                                AppLogic.Me.SelectedProductionOrderLine.DocAbsEntry,
                                                                                                AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                                                                                                VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder),
                                                                                                VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReturnComponents)
                                                                                                );
                    }

                    // A null result becomes an empty list so the repeater, the loops and Done can
                    // always iterate it.
                    if (this.myBinLocationStocks == null)
                    {
                        this.myBinLocationStocks = new List<BinLocationStockNormal>();
                    }
                    else
                    {
                        // Rows at or below zero are removed on every reload, so an Update to 0 or
                        // an Add that brings a row to exactly 0 makes that row disappear from the
                        // list.
                        myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);
                    }
                    if (myBinLocationStocks != null)
                    {
                        foreach (BinLocationStockNormal bs in myBinLocationStocks)
                        {
                            // A negative UoM group on the line's item gives every row the override
                            // UoM code and multiplier 1, so quantities pass through unconverted;
                            // otherwise each row's multiplier comes from its own item and UoM.
                            if (AppLogic.Me.SelectedProductionOrderLine.Item.UoMGroup < 0)
                            {
                                bs.UoM = AppLogic.OverrideUoMCode;
                                bs.QuantityMultiplier = 1;
                            }
                            else
                            {
                                bs.QuantityMultiplier = GetFromInventoryQtyMultiplier(bs.ItemCode, bs.UoM);
                            }
                        }
                    }
                    // Filled only when nothing is selected yet, so a UoM chosen by a focus change
                    // survives later reloads.
                    if (AppLogic.SelectedUoMGroupDetails == null)
                    {
                        FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo);
                    }
                }
                // Fill Elements
                Screen.FillDataRepeater(this.myBinLocationStocks);

                // Fill total
                decimal totalQuantity = AppLogic.OverrideQuantity != 0 ? AppLogic.OverrideQuantity : AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity;
                // Target is the override quantity when nonzero, else the issued quantity; for
                // example override 0 and issued 12 shows 12 next to the running
                // TotalSelectedQuantity.
                Screen.FillTotalQuantity(totalQuantity, TotalSelectedQuantity, GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedProductionOrderLine.ItemNo, AppLogic.OverrideUoMCode), AppLogic.OverrideUoMCode);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                // Run in finally so the UoM label, the quantity prefill and the cursor reset
                // happen even after a handled exception.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? initialUomCode : SelectedUoMGroupDetailsUoMCode);
                AutoFillQuantity();
                TrySetCursorToDefault();
            }
        }

        // AutoFillQuantity
        private void AutoFillQuantity()
        {
            // Get selected bin
            if (mySelectedBinLocationStock == null)
            {
                // With no row selected, the first row becomes the selection, so a later Add or
                // Update works against it.
                if (myBinLocationStocks != null && myBinLocationStocks.Count > 0)
                {
                    mySelectedBinLocationStock = myBinLocationStocks[0];
                }
            }

            // Verify something is selected first
            if (AppLogic.Me.SelectedProductionOrderLine == null || AppLogic.Configuration.PrefillQtyForReturnComponents == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
            {
                return;
            }

            // The configured prefill mode decides the suggested quantity: none leaves it
            // untouched, One suggests 1, RemainingQuantity suggests what is still open.
            if (AppLogic.Configuration.PrefillQtyForReturnComponents == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
            {
                // Min Quantity
                Quantity = 1;
            }
            else if (AppLogic.Configuration.PrefillQtyForReturnComponents == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
            {
                // Difference between issued and added items
                decimal diff = (Screen.HasTotalQuantity ? AppLogic.OverrideQuantity : AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity) - this.TotalSelectedQuantity;
                // Convert to UoM
                diff *= GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedProductionOrderLine.ItemNo, this.UoM);
                // Worked case: issued 10, selected 4, multiplier 12 gives 72 in the selected UoM;
                // the value is rounded through QuantityFormat via double and back, and a negative
                // result after over-selecting is clamped to 0.
                double finalQuantity = double.Parse(diff.ToString(QuantityFormat));
                // Return difference
                Quantity = decimal.Parse(finalQuantity.ToString(QuantityFormat)) < 0 ? 0 : decimal.Parse(finalQuantity.ToString(QuantityFormat));
            }
        }

        /// <summary>
        /// Add increments the row for the same bin if one exists, otherwise appends a new row; a
        /// zero quantity is ignored without a message.
        /// </summary>
        public override void OnButtonAdd_Click()
        {
            // Check connection
            if (!IsServerConnectionAlive())
            {
                return;
            }
            // Check Bin
            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
                return;
            }
            // Check Quantity
            if (myQuantity == 0)
            {
                return;
            }

            // Get Converted Quantity
            decimal newQuantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myQuantity);
            // Get BinLocationStock if already in list
            BinLocationStockNormal bin = GetBinStockIfAlreadyAdded();
            // A negative entry may subtract from an existing row but not past zero: row 5 plus -3
            // gives 2, while row 5 plus -6 is rejected.
            if (bin != null && (bin.OnHandQuantity + newQuantity) < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            try
            {
                // Update List
                if (bin != null)
                {
                    bin.OnHandQuantity += newQuantity;
                }
                else
                {
                    // The edit must come before OnReload, which redraws the list, drops rows at or
                    // below zero and refreshes the prefilled quantity.
                    AddNewBinLocationStockToMyBinStocks();
                }
                // Reload
                OnReload();
                // Clear bin field
                ResetBinLocationField();
                // resetting quantity
                if (AppLogic.Configuration.PrefillQtyForReturnComponents == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                {
                    // Cleared only when prefill is off; in the other modes OnReload has already
                    // set the suggested quantity.
                    Quantity = 0;
                }
                //Set focus to bin field			
                Screen.FocusOnBinLocation();
                // Check if quantities are done
                CheckQuantitiesDone();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Update replaces a row's quantity instead of adding to it: row 5 updated with 2 becomes
        /// 2, and 0 is accepted so the row is dropped on reload.
        /// </summary>
        public override void OnButtonUpdate_Click()
        {
            // Check connection
            if (!IsServerConnectionAlive())
            {
                return;
            }
            // Check Bin
            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
                return;
            }
            // Check if quantity is negative
            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            // Get Converted Quantity
            decimal newQuantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myQuantity);

            try
            {
                // Update List
                BinLocationStockNormal bin = GetBinStockIfAlreadyAdded();
                if (bin != null)
                {
                    bin.OnHandQuantity = newQuantity;
                }
                else
                {
                    AddNewBinLocationStockToMyBinStocks();
                }
                // Reload
                OnReload();
                // Clear bin field
                ResetBinLocationField();
                // resetting quantity
                if (AppLogic.Configuration.PrefillQtyForReturnComponents == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                {
                    Quantity = 0;
                }
                //Set focus to bin field         
                Screen.FocusOnBinLocation();
                // Check if quantities are done
                CheckQuantitiesDone();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Quantities are compared after formatting with QuantityFormat, so differences finer than
        /// that format count as equal; a match calls OnButtonDone_Click, which can submit and leave
        /// the screen.
        /// </summary>
        private void CheckQuantitiesDone()
        {
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
            {
                return;
            }

            // With a total field the target is OverrideQuantity, compared as formatted strings;
            // otherwise the issued quantity, compared as parsed decimals.
            if (Screen.HasTotalQuantity)
            {
                decimal tQty = TotalSelectedQuantity;
                if (tQty.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
                {
                    OnButtonDone_Click();
                }
            }
            else
            {
                decimal tQty = TotalSelectedQuantity;
                if (decimal.Parse(tQty.ToString(QuantityFormat)) == decimal.Parse(AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity.ToString(QuantityFormat)))
                {
                    OnButtonDone_Click();
                }
            }
        }

        public override void OnButtonDone_Click()
        {
            // Check connection
            if (!IsServerConnectionAlive())
            {
                return;
            }
            try
            {
                Screen.SetCursorToWait();

                // Verify Quantities
                if (this.TotalSelectedQuantity > AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity)
                {
                    AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsIssuedQuantity", new object[] { TotalSelectedQuantity - AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity }));
                    return;
                }
                // With a total field on screen the selection must equal the override quantity
                // exactly once formatted, not merely stay within the issued quantity.
                if (Screen.HasTotalQuantity)
                {
                    if (this.TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }

                // Each remaining row becomes one transaction carrying its bin, item, warehouse,
                // UoM and OnHandQuantity, all linked back to this production order line.
                if (myBinLocationStocks.Count > 0)
                {
                    // Create list of transactions
                    List<MobileTransactionParameters> transactions = new List<MobileTransactionParameters>();
                    foreach (BinLocationStockNormal bs in myBinLocationStocks)
                    {
                        MobileTransactionParameters currentTransaction = new MobileTransactionParameters
                        {
                            BaseDocEntry = AppLogic.Me.SelectedProductionOrder.AbsEntry,
                            BaseDocLine = AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                            BaseDocType = VVDocumentType.VVDocumentTypeEnum.ProductionOrder,
                            BatchNum = null,
                            BinCode = bs.BinLocationCode,
                            BinInternalNumber = bs.BinInternalNumber,
                            CloseSourceLine = false,
                            DocEntry = int.MinValue,
                            DocLine = int.MinValue,
                            DocType = VVDocumentType.VVDocumentTypeEnum.ReturnComponents,
                            EmployeeID = AppLogic.Me.Employee.EmployeeID,
                            HeadCode = string.Empty,
                            ItemCode = bs.ItemCode,
                            OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                            PostingDate = DateTime.Now,
                            Quantity = bs.OnHandQuantity,
                            SerialNumbers = null,
                            UoMCode = bs.UoM,
                            WarehouseCode = bs.WarehouseCode
                        };

                        transactions.Add(currentTransaction);
                    }

                    using (LMSServices svc = new LMSServices())
                    {
                        // Prepare data
                        string tranNumber = svc.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, transactions);
                        // An empty or null transaction number counts as failure, and the early
                        // return keeps the user on the screen instead of reaching
                        // OnCancel_Clicked.
                        if (string.IsNullOrEmpty(tranNumber))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfReturnComponentsFailed"));
                            return;
                        }
                    }
                }
                else
                {
                    // Remove all records
                    using (LMSServices svc = new LMSServices())
                    {
                        // An empty list deletes the prepared return transactions for this line, so
                        // removing every row also clears what was prepared before on the server.
                        bool removed = svc.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.Me.SelectedProductionOrder.AbsEntry, AppLogic.Me.SelectedProductionOrderLine.LineNumber, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder), VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReturnComponents));
                        if (!removed)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedProductionOrderLines"));
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Returning here skips OnCancel_Clicked after an error; the finally block still
                // restores the cursor.
                AppLogic.HandleException(ex);
                return;
            }
            finally
            {
                TrySetCursorToDefault();
            }

            // Go on with the next line or complete document
            OnCancel_Clicked();
        }

        // OnFocused_Changed
        public override void OnFocused_Changed(BinLocationStockNormal normalStock)
        {
            // Unless focus changes are suppressed, the focused row becomes the selection and
            // drives the UoM details, the UoM label and the bin field.
            if (!this.myPreventFocusChange && normalStock != null)
            {
                Item item = GetItem(normalStock.ItemCode);
                // The stored UoM group details come from the row's own item group and UoM, which
                // later conversions of the entered quantity read.
                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(GetItem(normalStock.ItemCode).UoMGroup, normalStock.UoM);

                mySelectedBinLocationStock = normalStock;

                // Falls back to the item's inventory UoM name when the selected details carry no
                // UoM code.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? item.InventoryUoMName : SelectedUoMGroupDetailsUoMCode);
                Screen.FillAndValidateBinLocation(normalStock.BinLocationCode);
            }
            else
            {
                // Reset Quantity
                if (AppLogic.Me.BarCodeDecoded == null || AppLogic.Me.BarCodeDecoded.Type != VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    // Cleared unless the last decoded barcode is a batch barcode, in which case
                    // the entered quantity is kept.
                    Quantity = 0;
                }
            }
            // Runs on both branches, so a configured prefill mode can replace the quantity that
            // was just cleared.
            AutoFillQuantity();
        }
        #endregion
    }
}
