/*
 * Drives the quantity-entry screen for one selected purchase order line during goods receipt, in
 * either a normal mode or a free mode chosen at construction. OnActivate prepares the screen and
 * calls OnReload, which loads or reuses the in-memory list of bin stocks, sets each stock's unit
 * conversion and refreshes the grid, totals and prefilled quantity. Add and Update change that
 * list in inventory units and then reload. Done turns every remaining stock into a transaction
 * line, sends them to the server and keeps the returned head code, or deletes the prepared lines
 * when the list is empty, and only then closes through OnCancel_Clicked. The state shared across
 * these steps is the inherited bin, quantity and stock fields plus the static selections on
 * AppLogic.
 */
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelneTor.Events
{
    public class CreateGoodsReceiptPOQuantitiesNormalEvents : QuantitiesNormalBaseEvents
    {
        #region Members

        /// <summary>
        /// Set only in the constructor; it switches the caption, whether AutoFillQuantity prefills,
        /// the values written into each transaction line, which head code is read and stored, and
        /// which lines screen gets EnableItemClear on close.
        /// </summary>
        protected readonly bool myIsFreeGRPO;
        #endregion

        #region Properties

        /// <summary>
        /// Casts the base screen on every access, so a base screen of another type throws
        /// InvalidCastException here.
        /// </summary>
        protected new IGoodsReceiptPOQuantitiesNormalScreen Screen { get => (IGoodsReceiptPOQuantitiesNormalScreen)base.Screen; set => base.Screen = value; }
        /// <summary>
        /// The UoM code of the selected UoM group detail wins; otherwise the line's own UoM code is
        /// used. New stocks and the remaining-quantity prefill both use this value.
        /// </summary>
        public override string UoM => SelectedUoMGroupDetailsUoMCode ?? AppLogic.SelectedGoodsReceiptPOLine.UoMCode;
        protected override bool PrefillBinLocation => true;

        #endregion

        #region Constructors

        public CreateGoodsReceiptPOQuantitiesNormalEvents(bool isFreeGRPO)
        {
            myIsFreeGRPO = isFreeGRPO;
        }

        #endregion

        #region Events

        public override void OnActivate()
        {
            base.OnActivate();

            // Held true while the fields are filled and set back to false once activation
            // finishes.
            myPreventFocusChange = true;

            if (!myIsFreeGRPO) Screen.SetCaption("GoodsReceipt");

            Screen.SetItem(AppLogic.SelectedGoodsReceiptPOLine.ItemCode + " * " + AppLogic.SelectedGoodsReceiptPOLine.ItemName);

            myWarehouse = GetWarehouse(AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode);

            // Cleared on every activation; in free mode the AutoFillQuantity call at the end of
            // OnReload may then set it again.
            Quantity = 0;

            // Bin reset and barcode-based prefill run only on the first activation, so returning
            // to the screen keeps what the user entered.
            if (myFirstActivation)
            {
                ResetBinLocationField();

                FillFieldsByGS1128();
            }

            OnReload();

            myPreventFocusChange = false;
            // Cleared only after OnReload, because OnReload reads this flag to decide whether to
            // fetch stocks from the server.
            myFirstActivation = false;
        }

        public override void OnReload()
        {
            // The override UoM code wins when set; otherwise the item's inventory UoM name is used
            // for the totals and the UoM label.
            string uoM = string.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? AppLogic.SelectedGoodsReceiptPOLine.Item.InventoryUoMName : AppLogic.OverrideUoMCode;

            try
            {
                Screen.SetCursorToWait();

                using (var services = new LMSServices())
                {
                    // Stocks are fetched from the server only on the first activation while the
                    // list is empty, so bins added, edited or emptied here survive later reloads;
                    // an empty transaction line code is sent as "-1".
                    if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1)) myBinLocationStocks = services.Services.GetMobileTransactionsConvertedToNormalStocks(AppLogic.BLRequestCtx,
                        string.IsNullOrEmpty(AppLogic.SelectedGoodsReceiptPOLine.TransactionLineCode) ? "-1" : AppLogic.SelectedGoodsReceiptPOLine.TransactionLineCode);

                    // Stocks with zero or negative quantity are dropped on every reload, so an Add
                    // or Update that brings a bin to 0 removes it from the list.
                    if (myBinLocationStocks == null) myBinLocationStocks = new List<BinLocationStockNormal>();
                    else myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);

                    // NOTE: Item uomGroup < 0 is used to handle -1 uomGroup as well as unset-uomGroup
                    if (myBinLocationStocks != null)
                        foreach (var BinLocationStock in myBinLocationStocks)
                            if (AppLogic.SelectedGoodsReceiptPOLine.Item.UoMGroup < 0)
                            {
                                // For items without a valid UoM group, the override code is used,
                                // falling back to the inventory UoM name when empty.
                                BinLocationStock.UoM = AppLogic.OverrideUoMCode;
                                if (string.IsNullOrEmpty(BinLocationStock.UoM)) BinLocationStock.UoM = AppLogic.SelectedGoodsReceiptPOLine.Item.InventoryUoMName;
                                // Example: ItemsUnitMsr 12 gives a multiplier of 1/12. A zero
                                // ItemsUnitMsr throws DivideByZeroException, which the catch
                                // passes to HandleException while the finally block still runs.
                                BinLocationStock.QuantityMultiplier = 1 / AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr;
                            }
                            else BinLocationStock.QuantityMultiplier = GetFromInventoryQtyMultiplier(BinLocationStock.ItemCode, BinLocationStock.UoM);

                    // When no UoM is selected yet, the item's inventory UoM is filled in, so later
                    // conversions have a group detail to work from.
                    if (AppLogic.SelectedUoMGroupDetails == null) FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.SelectedGoodsReceiptPOLine.ItemCode);
                }

                Screen.FillDataRepeater(myBinLocationStocks);

                {
                    // With group details present, the conversion for uoM is used; otherwise
                    // 1/ItemsUnitMsr is used, matching the per-stock fallback above.
                    decimal qtyMultiplier = AppLogic.SelectedUoMGroupDetails != null ? GetFromInventoryQtyMultiplier(AppLogic.SelectedGoodsReceiptPOLine.ItemCode, uoM) : 1 / AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr;
                    Screen.FillTotalQuantity(AppLogic.OverrideQuantity, TotalSelectedQuantity, qtyMultiplier, uoM);
                }

            }
            catch (Exception ex) { AppLogic.HandleException(ex); }
            finally
            {
                // Runs in the finally block so the UoM label, prefill and cursor are restored even
                // when loading failed.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? uoM : SelectedUoMGroupDetailsUoMCode);
                AutoFillQuantity();
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Selects the first stock when none is selected, in both modes, and then prefills the
        /// quantity only in free mode according to the configured prefill type.
        /// </summary>
        private void AutoFillQuantity()
        {
            if (mySelectedBinLocationStock == null && myBinLocationStocks != null && myBinLocationStocks.Count > 0) mySelectedBinLocationStock = myBinLocationStocks[0];

            if (!myIsFreeGRPO) return;

            if (AppLogic.SelectedGoodsReceiptPOLine == null || AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                return;
            if (AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
            {
                Quantity = 1;
            }
            else if (AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
            {
                // Example: an override quantity of 10 with 4 already selected leaves 6 before unit
                // conversion. The line quantity is used instead when the screen shows no total.
                var decimalQty = (Screen.HasTotalQuantity ? AppLogic.OverrideQuantity : AppLogic.SelectedGoodsReceiptPOLine.Quantity) - TotalSelectedQuantity;
                decimalQty *= GetFromInventoryQtyMultiplier(AppLogic.SelectedGoodsReceiptPOLine.ItemCode, UoM);
                // Formatting with QuantityFormat and parsing back rounds the value to that
                // format's precision; a negative remainder becomes 0.
                var doubleQty = double.Parse(decimalQty.ToString(QuantityFormat));
                Quantity = decimal.Parse(doubleQty.ToString(QuantityFormat)) < 0 ? 0 : decimal.Parse(doubleQty.ToString(QuantityFormat));
            }
        }

        /// <summary>
        /// Callers check first that a bin is chosen when the warehouse uses bins. Without bins, the
        /// stock gets int.MinValue and an empty bin code.
        /// </summary>
        private void AddNewBinLocationStockToMyBinStocks()
        {
            myBinLocationStocks.Add(
                new BinLocationStockNormal()
                {
                    BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : int.MinValue,
                    BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
                    FrozenByDocument = 0,
                    IsFrozen = false,
                    ItemCode = AppLogic.SelectedGoodsReceiptPOLine.ItemCode,
                    ItemName = AppLogic.SelectedGoodsReceiptPOLine.ItemName,
                    ItemType = ItemType.Normal,
                    OnHandQuantity = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(AppLogic.SelectedGoodsReceiptPOLine.ItemCode, myQuantity) : myQuantity * AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr, // NOTE: The Quantity property returned to us should be in UoM, we need to convert it to inventory uom
                    UoMEntry = AppLogic.SelectedUoMGroupDetails != null ? AppLogic.SelectedUoMGroupDetails.UoMAbsEntry : AppLogic.SelectedGoodsReceiptPOLine.UoMEntry,
                    UoM = UoM,
                    WarehouseCode = myWarehouse.WarehouseCode,
                });
        }

        public override void OnTextUoM_Pressed()
        {
            // UoM selection needs a line to look up the item's UoM group.
            if (AppLogic.SelectedGoodsReceiptPOLine == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            OpenUoMSelectionForItem(AppLogic.SelectedGoodsReceiptPOLine.ItemCode);
        }

        /// <summary>
        /// Adds the entered quantity to the bin's existing stock or creates a new one. Negative
        /// input is accepted as long as the bin stays at or above zero, and zero input does
        /// nothing.
        /// </summary>
        public override void OnButtonAdd_Click()
        {
            if (!IsServerConnectionAlive()) return;

            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
                return;
            }

            if (myQuantity == 0) return;

            decimal onHandQuantity = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(AppLogic.SelectedGoodsReceiptPOLine.ItemCode, myQuantity) : myQuantity * AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr; // NOTE: The Quantity property returned to us should be in UoM, we need to convert it to inventory uom
            var binLocationStock = GetBinStockIfAlreadyAdded();
            // Example: a bin holding 5 accepts -3, leaving 2, but rejects -6 because it would
            // leave -1.
            if (binLocationStock != null && binLocationStock.OnHandQuantity + onHandQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            try
            {
                if (binLocationStock != null)
                {
                    binLocationStock.OnHandQuantity += onHandQuantity;
                }
                else AddNewBinLocationStockToMyBinStocks();
                // Reload refreshes grid and totals from the changed list and drops bins that
                // reached zero.
                OnReload();

                ResetBinLocationField();
                // The quantity is cleared only when prefill is off; otherwise the AutoFillQuantity
                // call inside OnReload has already set it.
                if (AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None) Quantity = 0;
                Screen.SetOKButtonText(VelmeDor.L.Update);
                Screen.FocusOnBinLocation();

                if (Screen.HasTotalQuantity)
                {
                    // Totals are compared as formatted strings, so differences below the format's
                    // precision count as equal. A complete total submits at once unless the
                    // configuration keeps screens open.
                    if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat) && !AppLogic.Configuration.DontCloseScreensWithCompletedQty) OnButtonDone_Click();
                }

            }
            catch (Exception ex) { AppLogic.HandleException(ex); }
        }

        /// <summary>
        /// Unlike Add, this replaces the bin's quantity with the entered value. Negative values are
        /// refused, and 0 removes the bin on the following reload.
        /// </summary>
        public override void OnButtonUpdate_Click()
        {
            if (!IsServerConnectionAlive()) return;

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

            decimal onHandQuantity = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(AppLogic.SelectedGoodsReceiptPOLine.ItemCode, myQuantity) : myQuantity * AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr; // NOTE: The Quantity property returned to us should be in UoM, we need to convert it to inventory uom

            try
            {
                var binLocationStock = GetBinStockIfAlreadyAdded();
                if (binLocationStock != null) binLocationStock.OnHandQuantity = onHandQuantity;
                else AddNewBinLocationStockToMyBinStocks();
                OnReload();

                ResetBinLocationField();
                if (AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None) Quantity = 0;
                Screen.SetOKButtonText(VelmeDor.L.Update);
                Screen.FocusOnBinLocation();

                if (Screen.HasTotalQuantity)
                {
                    if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat) && !AppLogic.Configuration.DontCloseScreensWithCompletedQty) OnButtonDone_Click();
                }


            }
            catch (Exception ex) { AppLogic.HandleException(ex); }
        }
        /// <summary>
        /// Submits the current list as the prepared lines for this line, or removes prepared lines
        /// when the list is empty. The screen closes only when the server step succeeds.
        /// </summary>
        public override void OnButtonDone_Click()
        {
            if (!IsServerConnectionAlive()) return;


            try
            {
                Screen.SetCursorToWait();

                if (Screen.HasTotalQuantity)
                {
                    // Uses the same formatted-string comparison as Add and Update. The early
                    // return still resets the cursor through the finally block.
                    if (TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }

                if (myBinLocationStocks.Count > 0)
                {
                    List<MobileTransactionParameters> mobileTransactionLineParams = new List<MobileTransactionParameters>();
                    foreach (var binLocationStock in myBinLocationStocks)
                    {
                        // Free mode leaves account, currency and distribution rule null, uses the
                        // current date and price 0, and marks the line as a goods receipt PO.
                        // Normal mode takes these values from the static GoodsReceiptLinesEvents
                        // fields and the order's date.
                        mobileTransactionLineParams.Add(new MobileTransactionParameters
                        {
                            AccountCode = myIsFreeGRPO ? null : GoodsReceiptLinesEvents.AccountNumber,
                            BaseDocEntry = AppLogic.SelectedGoodsReceiptPO.DocEntry,
                            BaseDocLine = AppLogic.SelectedGoodsReceiptPOLine.LineNumber,
                            BaseDocType = VVDocumentType.VVDocumentTypeEnum.PurchaseOrder,
                            BatchNum = null,
                            BinCode = binLocationStock.BinLocationCode,
                            BinInternalNumber = binLocationStock.BinInternalNumber,
                            CardCode = AppLogic.SelectedGoodsReceiptPO.CardCode,
                            CloseSourceLine = false,
                            Currency = myIsFreeGRPO ? null : GoodsReceiptLinesEvents.Currency,
                            DistributionRuleCode = myIsFreeGRPO ? null : GoodsReceiptLinesEvents.DistributionRule,
                            DocDate = myIsFreeGRPO ? DateTime.Now : AppLogic.SelectedGoodsReceiptPO.DocDate,
                            DocEntry = int.MinValue,
                            DocLine = int.MinValue,
                            DocType = myIsFreeGRPO ? VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO : VVDocumentType.VVDocumentTypeEnum.GoodsReceipt,
                            EmployeeID = AppLogic.Me.Employee.EmployeeID,
                            HeadCode = myIsFreeGRPO ? AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode == null ? string.Empty : AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode : AppLogic.CurrentCreateGoodsReceiptTransactionHeadCode == null ? string.Empty : AppLogic.CurrentCreateGoodsReceiptTransactionHeadCode,
                            ItemCode = binLocationStock.ItemCode,
                            ItemsPerUnit = binLocationStock.QuantityMultiplier == 0.0M ? 1.0M : 1.0M/binLocationStock.QuantityMultiplier,
                            OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                            PostingDate = DateTime.Now,
                            Quantity = binLocationStock.OnHandQuantity,
                            Remarks = AppLogic.SelectedGoodsReceiptPO.Remarks,
                            SerialNumbers = null,
                            UnitPrice = myIsFreeGRPO ? 0.0M : GoodsReceiptLinesEvents.Price,
                            UoMAbsEntry = binLocationStock.UoMEntry,
                            UoMCode = binLocationStock.UoM,
                            WarehouseCode = binLocationStock.WarehouseCode,
                            AttachmentFileContents = ImageCache.Get(binLocationStock.ItemCode, null, binLocationStock.TransactionEntryCode, binLocationStock.WarehouseCode, binLocationStock.BinLocationCode, binLocationStock.UoM, true)
                        });
                    }
                    using (var services = new LMSServices())
                    {
                        string headCode = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mobileTransactionLineParams);
                        // Cached images are removed for every sent line right after the call,
                        // before the returned head code is checked.
                        foreach (var param in mobileTransactionLineParams)
                        {
                            ImageCache.Remove(param.ItemCode, param.WarehouseCode, param.BinCode, param.UoMCode);
                        }
                        if (string.IsNullOrEmpty(headCode))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfGoodsReceiptLinesFailed"));
                            return;
                        }
                        // The head code is stored for the active mode so later submissions in the
                        // same mode reuse it.
                        if (myIsFreeGRPO)
                        {
                            AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode = headCode;
                        }
                        else AppLogic.CurrentCreateGoodsReceiptTransactionHeadCode = headCode;

                    }
                }
                else
                {
                    using (var services = new LMSServices())
                    {
                        // An empty list means every bin was cleared, so the lines already prepared
                        // for this transaction line code are deleted instead.
                        bool isDeleted = services.Services.DeleteMobileTransactionsForLineCode(AppLogic.BLRequestCtx, AppLogic.SelectedGoodsReceiptPOLine.TransactionLineCode);
                        if (!isDeleted)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedGoodsReceiptLines"));
                            return;
                        }
                    }
                }

            }
            catch (Exception ex) { AppLogic.HandleException(ex); return; }
            finally { TrySetCursorToDefault(); }

            OnCancel_Clicked();
        }

        public override void OnCancel_Clicked()
        {
            // Sets EnableItemClear on the lines screen that matches the current mode before the
            // base close.
            if (myIsFreeGRPO) CreateGoodsReceiptPOLinesEvents.EnableItemClear = true;
            else GoodsReceiptLinesEvents.EnableItemClear = true;
            base.OnCancel_Clicked();
        }

        public override void OnTextBinLocation_Validating(string code)
        {
            try
            {
                // Cleared first, so any early return leaves no bin chosen, and Add and Update then
                // refuse to run in bin-managed warehouses.
                myBinLocation = null;

                if (string.IsNullOrEmpty(code))
                {
                    ResetBinLocationField();
                    return;
                }

                BinLocation binLocation = GetBinLocation(code);
                if (binLocation == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", code));
                    Screen.FocusOnBinLocation();
                    return;
                }

                // The bin is shown before the warehouse check, but it is stored only when its
                // warehouse matches the line's warehouse.
                Screen.SetBinLocation(binLocation.BinLocationCode + (!string.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : string.Empty));

                if (binLocation.WarehouseCode != AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationShouldBeInWarehouse", AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode));
                    Screen.FocusOnBinLocation();
                    return;
                }

                myBinLocation = binLocation;

            }
            catch (Exception ex) { AppLogic.HandleException(ex); }
        }
        public override void OnTextQuantity_Validating(string text)
        {
            // Passes the line's item so the base validation can apply that item's rules.
            OnTextQuantity_Validating(text, AppLogic.SelectedGoodsReceiptPOLine.Item);
        }

        public override void OnFocused_Changed(BinLocationStockNormal normalStock)
        {
            base.OnFocused_Changed(normalStock);
            // Applies the prefill again after a focus change, using the base handling's result.
            AutoFillQuantity();
        }


        #endregion
    }
}
