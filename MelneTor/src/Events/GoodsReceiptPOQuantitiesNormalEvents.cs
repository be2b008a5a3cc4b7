/*
 * Drives the screen where quantities are entered per bin for one line of a purchase order, goods
 * return request or AP reserve invoice, which is received or returned. Each line-specific property
 * reads either the selected purchase order line or the selected AP reserve invoice line, depending
 * on the document type. OnActivate sets up the caption, item and warehouse and then calls
 * OnReload. OnReload loads the server's prepared stocks into the shared myBinLocationStocks list
 * and refreshes the totals. Add and Update edit that list in inventory units and reload, and Done
 * turns the list into prepared mobile transaction lines on the server, or deletes them when the
 * list is empty, before leaving the screen.
 */
using System;
using System.Collections.Generic;
using BXMobileLMSData;
using MelneTor.Screens;
using VelmeDor;
using System.Windows.Forms;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    public class GoodsReceiptPOQuantitiesNormalEvents : QuantitiesNormalBaseEvents
    {
        /// <summary>
        /// Hides the base Screen with the typed interface. The getter casts base.Screen, so it
        /// throws InvalidCastException if the base holds a screen that does not implement this
        /// interface.
        /// </summary>
        protected new IGoodsReceiptPOQuantitiesNormalScreen Screen
        {
            get { return (IGoodsReceiptPOQuantitiesNormalScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Purchase orders and goods return requests both use SelectedPurchaseOrderLine. Every
        /// other document falls through to SelectedAPReserveInvoiceLine.
        /// </summary>
        private bool IsPurchaseOrderOrGoodsReturnRequest
        {
            get { return AppLogic.SelectedPurchaseDocument.IsPurchaseOrder || AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest; }
        }


        /// <summary>
        /// A code from the selected UoM group details takes priority. Only when that is null is the
        /// unit of the current document line used.
        /// </summary>
        public override string UoM
        {
            get
            {
                return SelectedUoMGroupDetailsUoMCode ?? (IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.Unit : AppLogic.Me.SelectedAPReserveInvoiceLine.Unit);
            }
        }

        /// <summary>
        /// Maps the selected document to its base type. Purchase order and goods return request map
        /// to themselves, and anything else is treated as an AP reserve invoice.
        /// </summary>
        private VVDocumentType.VVDocumentTypeEnum BaseDocType
        {
            get { return AppLogic.SelectedPurchaseDocument.IsPurchaseOrder ? VVDocumentType.VVDocumentTypeEnum.PurchaseOrder : (AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest ? VVDocumentType.VVDocumentTypeEnum.GoodsReturnRequest : VVDocumentType.VVDocumentTypeEnum.APReserveInvoice); }
        }

        /// <summary>
        /// Goods return requests produce goods returns. Purchase orders and AP reserve invoices
        /// both produce goods receipt POs.
        /// </summary>
        private VVDocumentType.VVDocumentTypeEnum DocType
        {
            get { return AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest ? VVDocumentType.VVDocumentTypeEnum.GoodsReturn : VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO; }
        }

        /// <summary>
        /// This and the following SelectedPurchaseDocumentLine properties all read from the line
        /// picked by IsPurchaseOrderOrGoodsReturnRequest. They throw NullReferenceException when
        /// that line is not selected.
        /// </summary>
        private int SelectedPurchaseDocumentLineDocEntry
        {
            get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.DocEntry : AppLogic.Me.SelectedAPReserveInvoiceLine.DocEntry; }
        }
        
        private int SelectedPurchaseDocumentLineLineNumber
        {
            get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.LineNumber : AppLogic.Me.SelectedAPReserveInvoiceLine.LineNumber; }
        }

        private Item SelectedPurchaseDocumentLineItem
        {
            get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.Item : AppLogic.Me.SelectedAPReserveInvoiceLine.Item; }
        }

        private string SelectedPurchaseDocumentLineItemCode
        { 
            get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.ItemCode : AppLogic.Me.SelectedAPReserveInvoiceLine.ItemCode; }
        }

        private string SelectedPurchaseDocumentLineItemName
        {
            get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.ItemName : AppLogic.Me.SelectedAPReserveInvoiceLine.ItemName; }
        }

        private string SelectedPurchaseDocumentLineWarehouseCode
        {
            get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.WarehouseCode : AppLogic.Me.SelectedAPReserveInvoiceLine.WarehouseCode; }
        }

        /// <summary>
        /// CheckQuantitiesDone and OnButtonDone_Click multiply this by ItemsPerUnit before
        /// comparing it with the selected total.
        /// </summary>
        private decimal SelectedPurchaseDocumentLineRemainingOpenQuantity
        {
            get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.RemainingOpenQuantity : AppLogic.Me.SelectedAPReserveInvoiceLine.RemainingOpenQuantity; }
        }

        private decimal SelectedPurchaseDocumentLineItemsPerUnit
        {
            get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.ItemsPerUnit : AppLogic.Me.SelectedAPReserveInvoiceLine.ItemsPerUnit; }
        }

        protected override bool PrefillBinLocation
        {
            get { return true; }
        }

        public override void OnActivate()
        {
            base.OnActivate();

            // Stays set while OnActivate fills the fields and is cleared again at the end.
            myPreventFocusChange = true;

            // A purchase order keeps the screen's default caption; only the other two document
            // kinds replace it.
            if (!AppLogic.SelectedPurchaseDocument.IsPurchaseOrder)
            {
                if (AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest)
                {
                    Screen.SetCaption("GoodsReturnShort");
                }
                else
                {
                    Screen.SetCaption("APReserveInvoiceShort");
                }
            }

            Screen.SetItem(SelectedPurchaseDocumentLineItemCode + " * " + SelectedPurchaseDocumentLineItemName);
            myWarehouse = GetWarehouse(SelectedPurchaseDocumentLineWarehouseCode);
            // The entered quantity is cleared on every activation. AutoFillQuantity, run from
            // OnReload, may then set it again.
            Quantity = 0;

            // The bin field reset and the GS1-128 prefill happen only on the first activation, so
            // returning to the screen keeps what the user entered.
            if (myFirstActivation)
            {
                ResetBinLocationField();
                FillFieldsByGS1128();
            }

            // Runs before myFirstActivation is cleared, so the first reload can still fetch server
            // stocks into an existing but empty list.
            OnReload();

            myPreventFocusChange = false;
            myFirstActivation = false;
        }

        public override void OnReload()
        {
            // The UoM label shown on screen is the override code, or the item's inventory UoM name
            // when no override is set.
            string uom = string.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? SelectedPurchaseDocumentLineItem.InventoryUoMName : AppLogic.OverrideUoMCode;

            try
            {
                Screen.SetCursorToWait();

                using (LMSServices lms = new LMSServices())
                {
                    // Server stocks are fetched only on the first activation while the list is
                    // empty. After that, reloads keep the local edits, even when emptied, instead
                    // of overwriting them with the server's prepared transactions.
                    if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                    {
                        myBinLocationStocks = lms.Services.GetMobileTransactionsConvertedToNormalStocks(AppLogic.BLRequestCtx, SelectedPurchaseDocumentLineDocEntry, SelectedPurchaseDocumentLineLineNumber, VVDocumentType.ToInt(BaseDocType), VVDocumentType.ToInt(DocType));
                    }

                    // A null result becomes an empty list. Otherwise entries with zero or negative
                    // on-hand quantity are dropped, so an Update to 0 removes that bin entry on
                    // this reload.
                    if (myBinLocationStocks == null)
                        myBinLocationStocks = new List<BinLocationStockNormal>();
                    else
                        myBinLocationStocks.RemoveAll(delegate (BinLocationStockNormal stock) { return stock.OnHandQuantity <= 0; });

                    if (myBinLocationStocks != null)
                    {
                        foreach (BinLocationStockNormal stock in myBinLocationStocks)
                        {
                            // For items with a negative UoMGroup, each entry gets the override or
                            // inventory UoM, and a multiplier of 1 / ItemsPerUnit. For example,
                            // ItemsPerUnit 12 gives a multiplier of 1/12. An ItemsPerUnit of 0
                            // throws DivideByZeroException, which the catch below passes to
                            // HandleException while the finally block still runs.
                            if (SelectedPurchaseDocumentLineItem.UoMGroup < 0)
                            {
                                stock.UoM = AppLogic.OverrideUoMCode;
                                if (string.IsNullOrEmpty(stock.UoM))
                                    stock.UoM = SelectedPurchaseDocumentLineItem.InventoryUoMName;
                                stock.QuantityMultiplier = 1 / SelectedPurchaseDocumentLineItemsPerUnit;
                            }
                            else
                            {
                                stock.QuantityMultiplier = GetFromInventoryQtyMultiplier(stock.ItemCode, stock.UoM);
                            }
                        }
                    }

                    // When no UoM group details are selected yet, they are filled from the item's
                    // inventory UoM. If that sets them, the multiplier below comes from
                    // GetFromInventoryQtyMultiplier rather than ItemsPerUnit.
                    if (AppLogic.SelectedUoMGroupDetails == null)
                        FillSelectedUoMGroupDetailsWithInventoryUoM(SelectedPurchaseDocumentLineItemCode);
                }

                Screen.FillDataRepeater(myBinLocationStocks);

                decimal multiplier = (AppLogic.SelectedUoMGroupDetails != null ? GetFromInventoryQtyMultiplier(SelectedPurchaseDocumentLineItemCode, uom) : 1 / SelectedPurchaseDocumentLineItemsPerUnit);
                // The target is the override quantity when it is non-zero; otherwise it is the
                // line's remaining open quantity.
                decimal totalQuantity = (AppLogic.OverrideQuantity != 0) ? AppLogic.OverrideQuantity : SelectedPurchaseDocumentLineRemainingOpenQuantity;
                Screen.FillTotalQuantity(totalQuantity, this.TotalSelectedQuantity, multiplier, uom);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                // Runs even after a failed load, so the UoM label, the auto-filled quantity and
                // the cursor are always refreshed.
                Screen.SetUoMText(string.IsNullOrEmpty(this.SelectedUoMGroupDetailsUoMCode) ? uom : this.SelectedUoMGroupDetailsUoMCode);
                AutoFillQuantity();
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Selects the first stock entry when none is selected. It then leaves the quantity
        /// unchanged if no document line is selected or the prefill setting is None.
        /// </summary>
        private void AutoFillQuantity()
        {
            if (mySelectedBinLocationStock == null && myBinLocationStocks != null && myBinLocationStocks.Count > 0)
                mySelectedBinLocationStock = myBinLocationStocks[0];

            if ((IsPurchaseOrderOrGoodsReturnRequest && AppLogic.Me.SelectedPurchaseOrderLine == null)
                || (!IsPurchaseOrderOrGoodsReturnRequest && AppLogic.Me.SelectedAPReserveInvoiceLine == null)
                || AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                return;

            if (AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
                Quantity = 1;
            else if (AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
            {
                // Remaining is the target minus the quantity already selected, times the UoM
                // multiplier. The target is the override quantity when the screen has a total,
                // otherwise the open quantity. For example, a target of 10, 4 selected and a
                // multiplier of 1 gives 6. With 12 selected the result is -2, which is clamped to
                // 0. Formatting with QuantityFormat and parsing back keeps only the digits that
                // format shows.
                decimal remainingQty = ((Screen.HasTotalQuantity ? AppLogic.OverrideQuantity : SelectedPurchaseDocumentLineRemainingOpenQuantity) - TotalSelectedQuantity) * GetFromInventoryQtyMultiplier(SelectedPurchaseDocumentLineItemCode, UoM);
                double qty = double.Parse(remainingQty.ToString(QuantityFormat));
                Quantity = decimal.Parse(qty.ToString(QuantityFormat)) < 0 ? 0 : decimal.Parse(qty.ToString(QuantityFormat));
            }
        }

        /// <summary>
        /// Bin fields are filled only for bin-activated warehouses; otherwise they are int.MinValue
        /// and an empty code. The callers have already rejected a missing bin. OnHandQuantity is
        /// stored in inventory units; without UoM group details, 3 units with ItemsPerUnit 12 store
        /// 36.
        /// </summary>
        private void AddNewBinLocationStockToMyBinStocks()
        {
            myBinLocationStocks.Add(new BinLocationStockNormal()
            {
                BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : int.MinValue,
                BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
                FrozenByDocument = 0,
                IsFrozen = false,
                ItemCode = SelectedPurchaseDocumentLineItemCode,
                ItemName = SelectedPurchaseDocumentLineItemName,
                ItemType = ItemType.Normal,
                OnHandQuantity = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(SelectedPurchaseDocumentLineItemCode, myQuantity) : myQuantity * SelectedPurchaseDocumentLineItemsPerUnit,
                UoM = UoM,
                WarehouseCode = myWarehouse.WarehouseCode
            });
        }


        /// <summary>
        /// UoM selection is refused until the matching document line is selected.
        /// </summary>
        public override void OnTextUoM_Pressed()
        {
            if ((IsPurchaseOrderOrGoodsReturnRequest && AppLogic.Me.SelectedPurchaseOrderLine == null) || (!IsPurchaseOrderOrGoodsReturnRequest && AppLogic.Me.SelectedAPReserveInvoiceLine == null))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            OpenUoMSelectionForItem(SelectedPurchaseDocumentLineItemCode);
        }


        /// <summary>
        /// Adds the entered quantity to the bin's entry. The checks run in order: connection, bin,
        /// a silent return on zero, availability, and then a check that the merged entry does not
        /// go below zero.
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

            // Converts the entered quantity to inventory units, using the same rule as
            // AddNewBinLocationStockToMyBinStocks.
            decimal qty = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(SelectedPurchaseDocumentLineItemCode, myQuantity) : myQuantity * SelectedPurchaseDocumentLineItemsPerUnit;

            // Availability is checked for the quantity GetSelectedQuantity(true) reports plus the
            // new amount.
            if (!QuantitiesAvailable(GetSelectedQuantity(true) + qty))
                return;

            BinLocationStockNormal binToUpdate = GetBinStockIfAlreadyAdded();
            // Negative quantities may reduce an existing entry, but not below zero. An entry of 10
            // with -4 becomes 6; with -12 the error is shown instead.
            if (binToUpdate != null && binToUpdate.OnHandQuantity + qty < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            try
            {
                if (binToUpdate != null)
                    binToUpdate.OnHandQuantity += qty;
                else
                    AddNewBinLocationStockToMyBinStocks();

                // The reload recalculates totals and drops entries that reached zero.
                OnReload();

                ResetBinLocationField();

                // Only cleared when prefill is None, because otherwise the AutoFillQuantity call
                // inside OnReload has already set the next value.
                if (AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                    Quantity = 0;

                Screen.SetOKButtonText(L.Update);
                Screen.FocusOnFirstEmptyControl();

                // May finish the screen at once through OnButtonDone_Click.
                CheckQuantitiesDone();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Replaces the bin entry's quantity instead of adding to it. Negative input is rejected,
        /// and 0 is accepted: it sets the entry to 0, which OnReload then removes.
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

            decimal qty = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(SelectedPurchaseDocumentLineItemCode, myQuantity) : myQuantity * SelectedPurchaseDocumentLineItemsPerUnit;

            // The check uses the total with the entry's old amount, from
            // GetSelectedQuantity(false), swapped for the new one. It is skipped when the new
            // amount is 0.
            if (qty != 0 && !QuantitiesAvailable(TotalSelectedQuantity + qty - GetSelectedQuantity(false)))
                return;

            try
            {
                BinLocationStockNormal binToUpdate = GetBinStockIfAlreadyAdded();

                if (binToUpdate != null)
                    binToUpdate.OnHandQuantity = qty;
                else
                    AddNewBinLocationStockToMyBinStocks();

                OnReload();
                ResetBinLocationField();

                if (AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                    Quantity = 0;

                Screen.SetOKButtonText(L.Update);
                Screen.FocusOnFirstEmptyControl();

                CheckQuantitiesDone();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Stock is only checked for inventory items on goods return requests; every other case
        /// counts as available.
        /// </summary>
        private bool QuantitiesAvailable(decimal neededQty)
        {
            return !SelectedPurchaseDocumentLineItem.IsInventoryItem || !AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest ? true : QuantitiesAvailable(neededQty, SelectedPurchaseDocumentLineItemCode, SelectedPurchaseDocumentLineWarehouseCode, SelectedPurchaseDocumentLineDocEntry, SelectedPurchaseDocumentLineLineNumber, VVDocumentType.ToInt(BaseDocType));
        }

        /// <summary>
        /// Closes the screen when the selected total reaches the target, unless the configuration
        /// keeps completed screens open.
        /// </summary>
        private void CheckQuantitiesDone()
        {
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
                return;

            if (Screen.HasTotalQuantity)
            {
                // With a total quantity on screen, the totals must match exactly once both are
                // formatted with QuantityFormat.
                if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    OnButtonDone_Click();
            }
            else if (decimal.Parse(TotalSelectedQuantity.ToString(QuantityFormat)) >= decimal.Parse((SelectedPurchaseDocumentLineRemainingOpenQuantity * SelectedPurchaseDocumentLineItemsPerUnit).ToString(QuantityFormat)))
                OnButtonDone_Click();
        }

        /// <summary>
        /// Validates the totals and then saves the list as prepared lines, or deletes them when the
        /// list is empty. It leaves through OnCancel_Clicked only when nothing returned early.
        /// </summary>
        public override void OnButtonDone_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            try
            {
                Screen.SetCursorToWait();

                // Only AP reserve invoice lines block over-delivery. With 5 remaining,
                // ItemsPerUnit 1 and 7 selected, the warning reports an excess of 2.
                if (!IsPurchaseOrderOrGoodsReturnRequest)
                {
                    decimal remQty = AppLogic.Me.SelectedAPReserveInvoiceLine.RemainingOpenQuantity * AppLogic.Me.SelectedAPReserveInvoiceLine.ItemsPerUnit;
                    if (this.TotalSelectedQuantity > Math.Round(remQty, AppLogic.Configuration.DecimalPlacesQuantities))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsDocumentQuantity", new object[] { this.TotalSelectedQuantity - remQty }));
                        return;
                    }
                }

                if (Screen.HasTotalQuantity && TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                {
                    AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                    return;
                }

                if (myBinLocationStocks.Count > 0)
                {
                    // Builds one transaction line per bin entry. Each uses the document header's
                    // card code and entry together with the current line number, and leaves
                    // DocEntry and DocLine as int.MinValue.
                    List<MobileTransactionParameters> mobTrans = new List<MobileTransactionParameters>();
                    foreach (BinLocationStockNormal bin in myBinLocationStocks)
                    {
                        mobTrans.Add(new MobileTransactionParameters()
                        {
                            BaseDocCardCode = AppLogic.SelectedPurchaseDocument.CardCode,
                            BaseDocEntry = AppLogic.SelectedPurchaseDocument.DocEntry,
                            BaseDocLine = SelectedPurchaseDocumentLineLineNumber,
                            BaseDocType = BaseDocType,
                            BatchNum = null,
                            BinCode = bin.BinLocationCode,
                            BinInternalNumber = bin.BinInternalNumber,
                            CardCode = AppLogic.SelectedPurchaseDocument.CardCode,
                            CloseSourceLine = false,
                            DocEntry = int.MinValue,
                            DocLine = int.MinValue,
                            DocType = DocType,
                            EmployeeID = AppLogic.Me.Employee.EmployeeID,
                            HeadCode = string.Empty,
                            ItemCode = bin.ItemCode,
                            OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                            PostingDate = DateTime.Now,
                            Quantity = bin.OnHandQuantity,
                            SerialNumbers = null,
                            UoMCode = bin.UoM,
                            WarehouseCode = bin.WarehouseCode,
                            AttachmentFileContents = ImageCache.Get(bin.ItemCode, null, bin.TransactionEntryCode, bin.WarehouseCode, bin.BinLocationCode, bin.UoM, true)
                        });
                    }

                    using (LMSServices lms = new LMSServices())
                    {
                        // The cached attachments are removed after the call whether or not
                        // preparation succeeded.
                        string docEntries = lms.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mobTrans);
                        foreach (MobileTransactionParameters param in mobTrans)
                            ImageCache.Remove(param.ItemCode, param.WarehouseCode, param.BinCode, param.UoMCode);

                        // An empty result counts as a failed preparation, and the screen stays
                        // open.
                        if (string.IsNullOrEmpty(docEntries))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText(AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest ? "PreparationOfGoodsReturnLinesFailed" : "PreparationOfGoodsReceiptLinesFailed"));
                            return;
                        }
                    }
                }
                else
                {
                    using (LMSServices lms = new LMSServices())
                    {
                        // An empty list means everything was removed, so the prepared transactions
                        // for this line are deleted on the server instead.
                        bool success = lms.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.SelectedPurchaseDocument.DocEntry, SelectedPurchaseDocumentLineLineNumber, VVDocumentType.ToInt(BaseDocType), VVDocumentType.ToInt(DocType));
                        if (!success)
                        {
                            if (AppLogic.SelectedPurchaseDocument.IsPurchaseOrder)
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedGoodsReceiptPOLinesForPurchaseOrderLine"));
                            }
                            else if (AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest)
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedGoodsReturnLinesForGoodsReturnRequestLine"));
                            }
                            else
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedGoodsReceiptLinesForAPReserveInvoiceLine"));
                            }

                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                // A failure returns here, so the screen is not closed; the finally block still
                // resets the cursor.
                return;
            }
            finally
            {
                TrySetCursorToDefault();
            }

            OnCancel_Clicked();
        }

        public override void OnTextBinLocation_Validating(string code)
        {
            try
            {
                // Cleared first so that every failed path leaves no bin. Add and Update then
                // reject it for bin-activated warehouses.
                myBinLocation = null;

                if (string.IsNullOrEmpty(code))
                {
                    ResetBinLocationField();
                    return;
                }

                BinLocation curBinLocation = GetBinLocation(code);
                if (curBinLocation == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", new object[] { code }));
                    Screen.FocusOnBinLocation();
                    return;
                }

                // The bin is displayed before the warehouse check, so a bin from another warehouse
                // still shows in the field but is not kept.
                Screen.SetBinLocation(curBinLocation.BinLocationCode + (!string.IsNullOrEmpty(curBinLocation.Description) ? " * " + curBinLocation.Description : string.Empty));

                if (curBinLocation.WarehouseCode != SelectedPurchaseDocumentLineWarehouseCode)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationShouldBeInWarehouse", new object[] { SelectedPurchaseDocumentLineWarehouseCode }));
                    Screen.FocusOnBinLocation();
                    return;
                }

                myBinLocation = curBinLocation;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        public override void OnTextQuantity_Validating(string text)
        {
            OnTextQuantity_Validating(text, SelectedPurchaseDocumentLineItem);
        }

        /// <summary>
        /// After the focused stock entry changes, the prefilled quantity is recalculated.
        /// </summary>
        public override void OnFocused_Changed(BinLocationStockNormal normalStock)
        {
            base.OnFocused_Changed(normalStock);
            AutoFillQuantity();
        }
    }
}
