/*
 * Runs the by-product receipt screen for the production order held in AppLogic.Me. It loads that
 * order's manual lines, tracks the selected line, quantity and unit of measure, and prepares or
 * deletes receipt transactions on the server. OnActivate fills the header and calls OnReload,
 * which fetches the lines, makes planned quantities positive, resolves UoM group details, refills
 * the list and pre-fills the quantity. The item and quantity fields accept barcodes that can
 * select a line, set the unit and quantity, and trigger Add. Add and Update either call
 * PrepareMobileTransactionLines directly or, for bin-activated warehouses and batch or serial
 * items, store an override quantity and unit in AppLogic and open a detail screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    public class ReceiptByProductsLinesEvents : EventsBase
    {
        /// <summary>
        /// Lines from the last OnReload. This is null before the first load, and it keeps the
        /// previous list if a reload throws.
        /// </summary>
        protected List<ProductionOrderLine> myProductionOrderLines = null;
        /// <summary>
        /// Backing value for Quantity. It is converted to the inventory unit before being sent or
        /// compared with prepared quantities.
        /// </summary>
        protected decimal myQuantity = 0;
        /// <summary>
        /// Compared with AppLogic.SelectedUoMGroupDetails in OnReload. A difference tells
        /// FillProductionOrderLines that the unit selection changed since the previous reload.
        /// </summary>
        protected UoMGroupDetails myLastSelectedUoMGroupDetails = null;

        protected new IReceiptByProductsLinesScreen Screen
        {
            get { return (IReceiptByProductsLinesScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// The setter also pushes the value to the screen. Assigning myQuantity directly would
        /// leave the displayed quantity stale.
        /// </summary>
        protected decimal Quantity
        {
            get { return myQuantity; }
            set
            {
                myQuantity = value;
                Screen.SetQuantity(myQuantity);
            }
        }

        public string UoM
        {
            // The selected UoM group code wins. Otherwise the selected line's unit is used, and an
            // empty string when no line is selected.
            get { return SelectedUoMGroupDetailsUoMCode ?? (AppLogic.Me.SelectedProductionOrderLine == null ? string.Empty : AppLogic.Me.SelectedProductionOrderLine.UoM); }
        }

        public ProductionOrderLine SelectedProductionOrderLine
        {
            get { return AppLogic.Me.SelectedProductionOrderLine; }
        }

        #region Event handlers

        public override void OnActivate()
        {
            base.OnActivate();

            // Assumes AppLogic.Me.SelectedProductionOrder is set before this screen activates.
            Screen.SetProductionOrder(AppLogic.Me.SelectedProductionOrder.DocNumber + " * ", AppLogic.Me.SelectedProductionOrder.DueDate);
            Screen.ClearFilter();
            Quantity = 0;

            OnReload(true);

            // Wires the item field's clear, focus, set-text and validate actions into the shared
            // item-field handling.
            ItemFieldOnActivate(() => Screen.ClearItem(), () => Screen.FocusOnItem(), (text) => Screen.SetItemText(text), OnTextItem_Validating);

            // Cleared only after OnReload(true) above has run, so the first reload still sees the
            // first-activation flag.
            myFirstActivation = false;
        }

        /// <summary>
        /// True until the first OnActivate finishes. OnReload uses it to re-derive UoM details for
        /// a line that was already selected on entry.
        /// </summary>
        protected bool myFirstActivation = true;

        public virtual void OnReload(bool isActivation)
        {
            // The focused row is captured before the list is refilled, so it can be restored at
            // the end.
            int old = Screen.TryGetDataRepeaterFocusedLineNumber();

            try
            {
                Screen.SetCursorToWait();

                using (LMSServices serv = new LMSServices())
                {
                    myProductionOrderLines = serv.Services.GetManualProductionOrderLines(AppLogic.BLRequestCtx, AppLogic.Me.SelectedProductionOrder.AbsEntry, false, true, AppLogic.Me.Employee.BranchId);
                }

                if (myProductionOrderLines != null && myProductionOrderLines.Count > 0)
                {
                    // Planned quantities are stored as absolute values, for example -5 becomes 5,
                    // so the remaining-quantity sums elsewhere work with positive amounts.
                    myProductionOrderLines.ForEach(l =>
                    {
                        l.PlannedQuantity = Math.Abs(l.PlannedQuantity);
                    });

                    // With no unit chosen yet, the details come from the selected line or, failing
                    // that, the first line.
                    if (AppLogic.SelectedUoMGroupDetails == null)
                    {
                        ProductionOrderLine l = AppLogic.Me.SelectedProductionOrderLine ?? myProductionOrderLines[0];

                        AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(l.Item.UoMGroup, l.UoM);
                    }
                }

                Screen.FillProductionOrderLines(myProductionOrderLines, myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails);
            }
            catch (System.Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                // Runs even after an exception. On first activation with a preselected line, it
                // recomputes the details from the UoM property and refills the list.
                if (myFirstActivation && AppLogic.Me.SelectedProductionOrderLine != null)
                {
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(AppLogic.Me.SelectedProductionOrderLine.Item.UoMGroup, UoM);

                    Screen.FillProductionOrderLines(myProductionOrderLines, myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails);
                }

                // Recorded after both fills so the next reload compares against the unit actually
                // shown.
                myLastSelectedUoMGroupDetails = AppLogic.SelectedUoMGroupDetails;

                if (AppLogic.Me.SelectedProductionOrderLine != null || (myProductionOrderLines != null && myProductionOrderLines.Count > 0))
                {
                    ProductionOrderLine s = AppLogic.Me.SelectedProductionOrderLine ?? myProductionOrderLines[0];
                    // The line's own unit is preferred, and the item's inventory unit is used when
                    // the line has none.
                    string defaultUoM = !string.IsNullOrEmpty(s.UoM) ? s.UoM : s.Item.InventoryUoMName;

                    Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? defaultUoM : SelectedUoMGroupDetailsUoMCode);
                }
                else
                {
                    Screen.SetUoMText(null);
                }

                AutoFillQuantity();
                TrySetCursorToDefault();
            }

            // && binds tighter than ||, so focus is restored in three cases: after returning from
            // a screen whose name contains "SelectionScreen", on any reload not caused by
            // activation, or when KeepFocusOnPreparedLine is configured.
            bool setCursorToPreparedLine = !String.IsNullOrEmpty(AppLogic.Me.LastClosedScreenName) && (AppLogic.Me.LastClosedScreenName.Contains("SelectionScreen")) || !isActivation || AppLogic.Configuration.KeepFocusOnPreparedLine;
            if (setCursorToPreparedLine)
            {
                Screen.TrySetDataRepeaterFocusedLineNumber(old);
            }
        }

        public virtual void OnButtonAdd_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (AppLogic.Me.SelectedProductionOrderLine == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            // The entered amount is converted to the inventory unit and added to what is already
            // prepared. For example, prepared 10 plus entered -12 gives -2 and is rejected, while
            // -10 gives 0 and deletes the preparation further down.
            decimal qty = UoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myQuantity, AppLogic.Me.SelectedProductionOrderLine.UIUoM);
            if (AppLogic.Me.SelectedProductionOrderLine.PreparedForReceiptByProductQuantity + qty < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            Warehouse warehouse = GetWarehouse(AppLogic.Me.SelectedProductionOrderLine.Warehouse);
            // Bin, batch and serial cases are handed to a detail screen before the zero check.
            // Even a zero quantity opens the selector for them.
            if (warehouse.BinActivated || AppLogic.Me.SelectedProductionOrderLine.Item.ManageBatchNumbers || AppLogic.Me.SelectedProductionOrderLine.Item.ManageSerialNumbers)
            {
                // With a quantity entered, the override is the new prepared total. With none, it
                // is planned minus issued, for example 20 - |-5| = 15.
                AppLogic.OverrideQuantity = myQuantity != 0 ? AppLogic.Me.SelectedProductionOrderLine.PreparedForReceiptByProductQuantity + qty : AppLogic.Me.SelectedProductionOrderLine.PlannedQuantity - Math.Abs(AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity);
                OpenBinLocationSelector();
                return;
            }

            try
            {
                // For plain lines, an empty quantity does nothing.
                if (myQuantity == 0)
                {
                    return;
                }
                Screen.SetCursorToWait();

                using (LMSServices serv = new LMSServices())
                {
                    // A total of zero removes the line's prepared receipt transactions instead of
                    // preparing a zero quantity.
                    if (AppLogic.Me.SelectedProductionOrderLine.PreparedForReceiptByProductQuantity + qty == 0)
                    {
                        bool ok = serv.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.Me.SelectedProductionOrder.AbsEntry, AppLogic.Me.SelectedProductionOrderLine.LineNumber, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder), VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction));
                        if (!ok)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedProductionOrderLines"));
                            return;
                        }
                    }
                    else
                    {

                        // With update false, the sent quantity includes the amount already
                        // prepared, so the line's prepared total grows.
                        var transParams = GetTransactionParameters(false);

                        string preparedTransactions = serv.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, transParams);
                        if (string.IsNullOrEmpty(preparedTransactions))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfProductionOrderLinesFailed"));
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                // On failure the method returns here, skipping the reload. The finally block still
                // resets the cursor.
                return;
            }
            finally
            {
                TrySetCursorToDefault();
            }

            // The filter is cleared before the reload, so the refreshed list shows all lines
            // again.
            Screen.ClearFilter();
            OnReload(false);
        }

        public virtual void OnButtonUpdate_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (AppLogic.Me.SelectedProductionOrderLine == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            // Update replaces the prepared amount, so only non-negative values make sense. Zero is
            // handled as a delete below.
            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNonNegativeNumber") + ": " + AppLogic.TranslateText("Quantity"));
                return;
            }

            if (myQuantity == 0)
            {
                // Special handling of 0-quantity: Delete the line
                try
                {
                    using (LMSServices serv = new LMSServices())
                    {
                        // Deletes the prepared transactions for the selected line. This call
                        // passes the enum's default value as the target document type.
                        bool ok = serv.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.Me.SelectedProductionOrder.AbsEntry, AppLogic.Me.SelectedProductionOrderLine.LineNumber, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder), VVDocumentType.ToInt(default(VVDocumentType.VVDocumentTypeEnum)));
                        if (!ok)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedProductionOrderLines"));
                            return;
                        }

                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("PreparedQuantitiesSuccessfullyDeletedForProductionOrderLine",AppLogic.Me.SelectedProductionOrderLine.LineNumber));

                        // Reloads so the deleted preparation disappears from the list. The cursor
                        // is not switched to wait on this path.
                        OnReload(false);
                        return;
                    }
                }
                catch (System.Exception ex)
                {
                    AppLogic.HandleException(ex);
                    return;
                }
            }
            

            Warehouse warehouse = GetWarehouse(AppLogic.Me.SelectedProductionOrderLine.Warehouse);

            decimal qty = UoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.Item.ItemCode, myQuantity, AppLogic.Me.SelectedProductionOrderLine.UIUoM);
            if (warehouse.BinActivated || AppLogic.Me.SelectedProductionOrderLine.Item.ManageBatchNumbers || AppLogic.Me.SelectedProductionOrderLine.Item.ManageSerialNumbers)
            {
                // Unlike Add, the override here is only the converted entered amount, because
                // Update sets the prepared quantity rather than adding to it.
                AppLogic.OverrideQuantity = qty;
                OpenBinLocationSelector();
                return;
            }

            try
            {
                Screen.SetCursorToWait();

                using (LMSServices serv = new LMSServices())
                {
                    // With update true, the entered amount alone becomes the prepared quantity.
                    string preparedTransactions = serv.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, GetTransactionParameters(true));
                    if (string.IsNullOrEmpty(preparedTransactions))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfProductionOrderLinesFailed"));
                        return;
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

            Screen.ClearFilter();
            OnReload(false);
        }

        /// <summary>
        /// Builds the single transaction entry for the selected line. int.MinValue marks no bin,
        /// document or line, and the null batch and serial fields leave those details empty. The
        /// quantity is the entered amount in the inventory unit plus, for Add only, the
        /// already-prepared amount. For example, entered 3 with 2 prepared sends 5 for Add and 3
        /// for Update.
        /// </summary>
        private List<MobileTransactionParameters> GetTransactionParameters(bool update)
        {
            List<MobileTransactionParameters> parms = new List<MobileTransactionParameters>();

            parms.Add(new MobileTransactionParameters()
            {
                IsReceiptByProducts = true,
                BaseDocEntry = AppLogic.Me.SelectedProductionOrder.AbsEntry,
                BaseDocLine = AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                BaseDocType = VVDocumentType.VVDocumentTypeEnum.ProductionOrder,
                BatchNum = null,
                BinCode = null,
                BinInternalNumber = int.MinValue,
                CloseSourceLine = false,
                DocEntry = int.MinValue,
                DocLine = int.MinValue,
                DocType = VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction,
                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                HeadCode = string.Empty,
                ItemCode = AppLogic.Me.SelectedProductionOrderLine.ItemNo,
                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                PostingDate = DateTime.Now,
                Quantity = UoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myQuantity, UoM) + (update ? 0 : UoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, AppLogic.Me.SelectedProductionOrderLine.PreparedForReceiptByProductQuantity, AppLogic.Me.SelectedProductionOrderLine.UoM)),
                SerialNumbers = null,
                UoMCode = UoM,
                WarehouseCode = AppLogic.Me.SelectedProductionOrderLine.Warehouse
            });

            return parms;
        }
        /// <summary>
        /// Sets the override unit for the detail screen and opens it. Batch handling takes
        /// precedence over serial handling, and both over the normal screen. The flag tells the
        /// screen whether a quantity was entered.
        /// </summary>
        private void OpenBinLocationSelector()
        {
            try
            {
                var uom = GetUoM(AppLogic.Me.SelectedProductionOrderLine.Item.InventoryUoMEntry);
                // Items with a UoM group (value >= 0) use the screen's current unit. Others use
                // the item's inventory unit code when it resolves, or else the line's unit.
                AppLogic.OverrideUoMCode = (AppLogic.Me.SelectedProductionOrderLine.Item.UoMGroup >= 0 ? UoM : (uom != null ? uom.UoMCode : AppLogic.Me.SelectedProductionOrderLine.UoM));

                if (AppLogic.Me.SelectedProductionOrderLine.Item.ManageBatchNumbers)
                {
                    AppLogic.NewReceiptByProductsQuantitiesBatchScreen(myQuantity != 0);
                }
                else if (AppLogic.Me.SelectedProductionOrderLine.Item.ManageSerialNumbers)
                {
                    AppLogic.NewReceiptByProductsQuantitiesSerialScreen(myQuantity != 0);
                }
                else
                {
                    AppLogic.NewReceiptByProductsQuantitiesNormalScreen(myQuantity != 0);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        public void OnButtonDone_Click()
        {
            // Clears the shared selection and barcode state in AppLogic, so a later screen does
            // not start with this screen's line or unit.
            AppLogic.Me.SelectedBatchNumber = null;
            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.OverrideUoMCode = null;
            AppLogic.Me.SelectedProductionOrderLine = null;
            AppLogic.Me.BarCodeDecoded = null;

            Screen.CloseScreen();
        }

        public void OnUoM_CFL_Pressed()
        {
            // A unit can only be chosen for an existing line, because the choices depend on that
            // line's item.
            if (AppLogic.Me.SelectedProductionOrderLine == null)
            {
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            OpenUoMSelectionForItem(AppLogic.Me.SelectedProductionOrderLine.ItemNo);
        }

        /// <summary>
        /// Selects or filters the list to the item when one of the lines carries it. When the
        /// scanned code maps to a specific unit, that unit becomes current and the selection is
        /// applied again. The item text is set in every case.
        /// </summary>
        private void SelectFromList(Item item, string code, bool decoded)
        {
            if (myProductionOrderLines != null && myProductionOrderLines.Any(line => line.ItemNo == item.ItemCode))
            {
                Screen.SelectOrFilterByItemCode(item.ItemCode, myProductionOrderLines);

                UoM uom;
                BarCodeExistsForItem(item, code, out uom);
                if (uom != null)
                {
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
                    Screen.SelectOrFilterByItemCode(item.ItemCode, myProductionOrderLines);
                }
            }
            else
            {
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("ItemCodeNotFoundInList", item.ItemCode));
                Screen.FocusOnItem();
            }

            Screen.SetItemText(item.ItemCode + " * " + item.ItemName);
        }

        public void OnTextItem_Validating(string code)
        {
            // The filter is cleared first, so an empty entry shows the full list again.
            Screen.ClearFilter();

            if (string.IsNullOrEmpty(code))
            {
                return;
            }

            try
            {
                // The decoded barcode is kept in AppLogic.Me, and both the quantity field and the
                // detail screens read it from there.
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);

                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                        return;
                    }

                    Item item = null;
                    if (!GetItem(out item, () => Screen.FocusOnItem()))
                    {
                        return;
                    }

                    SelectFromList(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", true);
                    // A batch barcode carries its own quantity. Setting it here lets the Add below
                    // use it.
                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;

                    if (myProductionOrderLines != null)
                    {
                        // Add runs automatically only when exactly one line has one of the
                        // barcode's item codes. Otherwise the user has to pick the line.
                        if (myProductionOrderLines.Count(line => AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(line.ItemNo)) == 1)
                        {
                            OnButtonAdd_Click();
                        }
                    }
                }
                else
                {
                    Item item = null;
                    if (!GetItem(out item, () => Screen.FocusOnItem()))
                    {
                        return;
                    }

                    SelectFromList(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", false);
                    // Other codes only select the item, and the reload then refreshes units, the
                    // pre-filled quantity and the focus.
                    OnReload(false);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        public void OnTextQuantity_Validating(string text)
        {
            // Reset first, so any input that fails validation leaves the quantity at 0.
            Quantity = 0;

            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            if (AppLogic.Me.SelectedProductionOrderLine != null)
            {
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);

                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    // A batch barcode must name the selected line's item. This keeps one item's
                    // quantity from being posted against another item's line.
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.Me.SelectedProductionOrderLine.ItemNo))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                        Quantity = 0;
                        return;
                    }

                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;

                    // Add runs only when the input differs from the barcode quantity as formatted.
                    // A typed number that formats back to the same text just fills the field.
                    if (AppLogic.Me.BarCodeDecoded.Quantity.ToString(QuantityFormat) != text)
                    {
                        OnButtonAdd_Click();
                    }
                }
                else if (AppLogic.Me.BarCodeDecoded != null)
                {
                    UoM uom;
                    if (BarCodeExistsForItem(AppLogic.Me.SelectedProductionOrderLine.Item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", out uom))
                    {
                        if (uom != null)
                        {
                            AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
                            Screen.SetUoMText(uom.UoMName);
                            // The scanned unit is stored on the line, so Add converts the quantity
                            // using this unit.
                            AppLogic.Me.SelectedProductionOrderLine.UIUoM = uom.UoMCode;
                        }

                        // A barcode that matches the item counts as one unit of the resolved unit.
                        Quantity = 1;

                        if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
                        {
                            OnButtonAdd_Click();
                        }
                    }
                    else
                    {
                        // Input that is not a known barcode is read as a typed number after the
                        // decimal separator is normalized.
                        text = Util.ReplaceDecimalSeparator(text);
                        if (Util.DecimalParseable(text))
                        {
                            Quantity = Util.DecimalParse(text);
                        }
                        else
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotExistForItem", AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", AppLogic.Me.SelectedProductionOrderLine.ItemNo));
                            Quantity = 0;
                            Screen.FocusOnQuantity();
                        }
                    }
                }
            }
            else
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                Quantity = 0;
                Screen.FocusOnQuantity();
            }
        }

        /// <summary>
        /// Pre-fills the quantity from configuration. None leaves it unchanged, and One gives 1.
        /// RemainingQuantity gives planned minus issued minus prepared, for example 10 - |-3| - 2 =
        /// 5, converted from the line's unit to its display unit. Negative results become 0.
        /// </summary>
        private void AutoFillQuantity()
        {
            if (AppLogic.Me.SelectedProductionOrderLine == null || AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
            {
                return;
            }

            UoMGroupDetails detailsFrom = GetUoMGroupDetails(AppLogic.Me.SelectedProductionOrderLine.Item.UoMGroup, AppLogic.Me.SelectedProductionOrderLine.UoM);
            UoMGroupDetails detailsTo = GetUoMGroupDetails(AppLogic.Me.SelectedProductionOrderLine.Item.UoMGroup, AppLogic.Me.SelectedProductionOrderLine.UIUoM);

            decimal qty = 0;
            if (AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
            {
                qty = 1;
            }
            else if (AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
            {
                // Prepared quantity is converted to the inventory unit before it is subtracted
                // from the planned and issued amounts.
                qty = AppLogic.Me.SelectedProductionOrderLine.PlannedQuantity - Math.Abs(AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity) - UoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, AppLogic.Me.SelectedProductionOrderLine.PreparedForReceiptByProductQuantity, AppLogic.Me.SelectedProductionOrderLine.UoM);
            }

            qty *= GetConversionRate(detailsFrom, detailsTo);

            // The value goes through QuantityFormat as a string, which rounds it to the screen's
            // display precision before it is assigned.
            double qty2 = double.Parse(qty.ToString(QuantityFormat));
            Quantity = (decimal.Parse(qty2.ToString(QuantityFormat)) < 0 ? 0 : decimal.Parse(qty2.ToString(QuantityFormat)));
        }

        public virtual void OnFocused_Changed(ProductionOrderLine productionOrderLine)
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (productionOrderLine != null)
            {
                // The display unit is taken when it differs from the line's unit, so a previously
                // chosen unit survives refocusing.
                string newUoM = productionOrderLine.UoM != productionOrderLine.UIUoM ? productionOrderLine.UIUoM : productionOrderLine.UoM;
                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(productionOrderLine.Item.UoMGroup, newUoM);

                // The focused line becomes the shared selection that Add, Update, the unit picker
                // and the barcode handlers act on.
                AppLogic.Me.SelectedProductionOrderLine = productionOrderLine;
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? productionOrderLine.UoM : SelectedUoMGroupDetailsUoMCode);

                AutoFillQuantity();
            }
            else
            {
                // Losing focus only zeros the quantity. The previously selected line stays in
                // AppLogic.Me.
                Quantity = 0;
            }
        }

        #endregion
    }
}
