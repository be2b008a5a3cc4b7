/*
 * Loads the reserve invoice lines of the sales document held in AppLogic.Me, lists them on the
 * screen, and lets the user post delivery quantities against the selected line. A quantity is
 * typed or scanned, converted to inventory units, and handled in one of two ways. For a
 * bin-activated warehouse or a batch- or serial-managed item, it goes to a separate quantities
 * screen through AppLogic.OverrideQuantity and OverrideUoMCode. Otherwise it is sent to the LMS
 * service as prepared delivery lines after a stock check. The selected line, the chosen UoM group
 * details and the decoded barcode live in AppLogic, so they persist between screens until Done
 * clears them. Each successful posting is followed by OnReload, which fetches the lines again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    public class SalesIssueARReserveInvoiceLinesEvents : EventsBase
    {
        /// <summary>
        /// Lines from the most recent OnReload. Null before the first load or if the service
        /// returned null. Used to choose a default line, to sum the stock this document already
        /// holds, and to match scanned items.
        /// </summary>
        private List<ARReserveInvoiceLine> myReserveInvoiceLines = null;

        /// <summary>
        /// Quantity the user entered, in the UI unit of measure. Add accepts negative values,
        /// Update does not. Every write goes through the Quantity property so the screen shows the
        /// same value.
        /// </summary>
        private decimal myQuantity;

        /// <summary>
        /// UoM group details that were current at the end of the last reload. They are compared by
        /// reference with AppLogic.SelectedUoMGroupDetails to tell the screen whether the unit has
        /// changed since the last fill.
        /// </summary>
        private UoMGroupDetails myLastSelectedUoMGroupDetails = null;

        /// <summary>
        /// Get convenient reference to screen.
        /// </summary>
        protected new ISalesIssueARReserveInvoiceLinesScreen Screen
        {
            get { return (ISalesIssueARReserveInvoiceLinesScreen) base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Kept in AppLogic.Me rather than in this class, so the selection is still there after
        /// returning from the quantities or selection screens. OnFocused_Changed sets it and
        /// OnButtonDone_Click clears it.
        /// </summary>
        public ARReserveInvoiceLine SelectedLine
        {
            get { return AppLogic.Me.SelectedARReserveInvoiceLine; }
        }

        private decimal Quantity
        {
            get { return myQuantity; }
            set
            {
                myQuantity = value;
                Screen.SetQuantity(myQuantity);
            }
        }

        /// <summary>
        /// Takes the code from the selected UoM group details first, then the selected line's
        /// UoMCode. It is an empty string only when neither exists.
        /// </summary>
        public string UoM
        {
            get { return SelectedUoMGroupDetailsUoMCode ?? (SelectedLine != null ? SelectedLine.UoMCode : string.Empty); }
        }

        /// <summary>
        /// Event handler is called when screen is activated (e.g. by its parent in MDI).
        /// </summary>
        public override void OnActivate()
        {
            // The order matters: the quantity is zeroed and lines reloaded with isActivation true,
            // the item field is set up, and only then is myFirstActivation cleared, because
            // OnReload's finally block reads that flag.
            base.OnActivate();
            Screen.SetARReserveInvoiceText(AppLogic.Me.SelectedSalesDocument.DocNum + " * " + AppLogic.Me.SelectedSalesDocument.CardName);
            Screen.ClearFilter();
            Quantity = 0;

            OnReload(true);

            ItemFieldOnActivate(Screen.ClearItem, Screen.FocusOnItem, Screen.SetItemText, OnTextItem_Validating);

            myFirstActivation = false;
        }

        public Item GetLineItem(string itemCode)
        {
            return GetItem(itemCode);
        }

        public void OnReload(bool isActivation)
        {
            // Read before the list is refilled so the same row can be focused again at the end.
            int focusedLineNumber = Screen.TryGetDataRepeaterFocusedLineNumber();

            try
            {
                Screen.SetCursorToWait();

                using (LMSServices services = new LMSServices())
                {
                    myReserveInvoiceLines = services.Services.GetARReserveInvoiceLines(AppLogic.BLRequestCtx, AppLogic.Me.SelectedSalesDocument.DocEntry, AppLogic.Me.Employee.BranchId);
                }

                //set default UOM if none is selected
                if (myReserveInvoiceLines != null && myReserveInvoiceLines.Count > 0 && AppLogic.SelectedUoMGroupDetails == null)
                {
                    // The selected line is preferred over the first row, so a line chosen earlier
                    // keeps its own unit. The default is set only when no UoM is chosen, so a
                    // choice made in an earlier visit survives.
                    var line = SelectedLine ?? myReserveInvoiceLines[0];
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(GetItem(line.ItemCode).UoMGroup, line.UoMCode);
                }

                // The second argument is true when the UoM group details differ from those at the
                // previous fill. The third says whether a barcode is currently decoded.
                Screen.FillARReserveInvoiceLines(myReserveInvoiceLines, myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails, AppLogic.Me.BarCodeDecoded != null);
            }
            catch (Exception exception)
            {
                AppLogic.HandleException(exception);
            }
            finally
            {
                // Runs in finally, so it happens even if the fetch threw. On the first activation
                // with a preselected line, the UoM group details are recomputed from the UoM
                // property and the list is filled a second time.
                if (myFirstActivation && SelectedLine != null)
                {
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(GetItem(SelectedLine.ItemCode).UoMGroup, UoM);
                    Screen.FillARReserveInvoiceLines(myReserveInvoiceLines, myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails, AppLogic.Me.BarCodeDecoded != null);
                }

                // Stored last, after any refill, so the next reload compares against the details
                // that were actually used here.
                myLastSelectedUoMGroupDetails = AppLogic.SelectedUoMGroupDetails;

                // && binds tighter than ||, so this reads: a line is selected, or the loaded list
                // has at least one row.
                if (SelectedLine != null || myReserveInvoiceLines != null && myReserveInvoiceLines.Count > 0)
                {
                    var screenLine = SelectedLine ?? myReserveInvoiceLines[0];

                    // Fallback chain for the unit label: the selected UoM group details code, then
                    // the line's UoMCode, then the item's inventory UoM name.
                    var uomName = !string.IsNullOrEmpty(screenLine.UoMCode) ? screenLine.UoMCode : GetItem(screenLine.ItemCode).InventoryUoMName;
                    Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? uomName : SelectedUoMGroupDetailsUoMCode);
                }
                else
                {
                    Screen.SetUoMText(null);
                }

                TrySetCursorToDefault();
            }

            // Focus is restored only when coming back from a screen whose name contains
            // "SelectionScreen", after a reload triggered by Add or Update, or when configuration
            // asks to keep focus. A plain activation leaves focus as the screen set it.
            bool selectionScreenPresent = (!String.IsNullOrEmpty(AppLogic.Me.LastClosedScreenName)) && AppLogic.Me.LastClosedScreenName.Contains("SelectionScreen");
            if (selectionScreenPresent || !isActivation || AppLogic.Configuration.KeepFocusOnPreparedLine)

                Screen.TrySetDataRepeaterFocusedLineNumber(focusedLineNumber);
        }

        /// <summary>
        /// Add works on the total: the new quantity is added to what the line has already
        /// delivered. Negative input lowers the delivery, but the total may not drop below zero.
        /// </summary>
        public void OnButtonAdd_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            //if no line is selected do nothing and warn user
            if (SelectedLine == null)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            //enter the negative number for decreasing the issued quantity
            if (SelectedLine.Delivered * SelectedLine.ItemsPerUnit + UoMToInventoryUoM(SelectedLine.ItemCode, myQuantity, SelectedLine.UIUoMCode) < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            var warehouse = GetWarehouse(SelectedLine.WarehouseCode);
            var item = GetItem(SelectedLine.ItemCode);

            // For serial-managed items without a UoM group (UoMGroup < 0), the raw quantity is
            // kept. Otherwise it is converted through the selected UoM, or multiplied by
            // ItemsPerUnit when no UoM group details are chosen.
            decimal currentLineQty = (item.ManageSerialNumbers && item.UoMGroup < 0)
                ? myQuantity
                : (AppLogic.SelectedUoMGroupDetails != null
                    ? UoMToInventoryUoM(item.ItemCode, myQuantity, SelectedLine.UIUoMCode)
                    : myQuantity * SelectedLine.ItemsPerUnit);

            if (warehouse.BinActivated || item.ManageBatchNumbers || item.ManageSerialNumbers)
            {
                // A zero quantity hands over the whole remaining open quantity. Otherwise
                // delivered plus new is handed over; for serial items without a group the
                // unconverted quantity is scaled here. Example: Delivered 3, ItemsPerUnit 4,
                // quantity 2 gives 12 + 2*4 = 20.
                AppLogic.OverrideQuantity = myQuantity == 0 ?
                                            SelectedLine.RemainingOpenQuantity * SelectedLine.ItemsPerUnit :
                                            SelectedLine.Delivered * SelectedLine.ItemsPerUnit +
                                            currentLineQty * (item.ManageSerialNumbers && item.UoMGroup < 0
                                                ? SelectedLine.ItemsPerUnit : 1);

                OpenBinLocationSelector();
            }
            else
            {
                try
                {
                    // In this branch a zero quantity changes nothing. The return still runs the
                    // finally block, which resets the cursor.
                    if (myQuantity == 0)
                        return;

                    Screen.SetCursorToWait();

                    using (LMSServices services = new LMSServices())
                    {
                        //there are no delivery lines for given document and line
                        if (SelectedLine.Delivered * SelectedLine.ItemsPerUnit + currentLineQty == 0)
                        {
                            bool success = services.Services.DeletePreparedTransactions(
                                    AppLogic.BLRequestCtx,
                                    AppLogic.Me.SelectedSalesDocument.DocEntry,
                                    SelectedLine.LineNumber,
                                    VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ARInvoice),
                                    VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.Delivery));

                            if (!success)
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedDeliveryLinesForARReserveInvoiceLine"));
                                return;
                            }
                        }
                        else
                        {
                            // Check if we have enough stock
                            if (!NormalQuantitiesAvailableForNonBinManagedWH(SelectedLine.Delivered * SelectedLine.ItemsPerUnit + currentLineQty))
                                return;

                            // update is false, so GetTransactionParameters adds the
                            // already-delivered quantity to the one sent. An empty return message
                            // counts as failure.
                            string returnMessage = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, GetTransactionParameters(item.UoMGroup, false));
                            if (string.IsNullOrEmpty(returnMessage))
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfDeliveryLinesFailed"));
                                return;
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Returns before ClearFilter and OnReload, so a failed posting leaves the list
                    // as it was.
                    AppLogic.HandleException(exception);
                    return;
                }
                finally
                {
                    TrySetCursorToDefault();
                }

                Screen.ClearFilter();
                OnReload(false);
            }
        }

        /// <summary>
        /// Update replaces the line's delivered quantity with the entered one instead of adding to
        /// it. Zero removes everything prepared for the line.
        /// </summary>
        public void OnButtonUpdate_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            //if no line is selected do nothing and warn user
            if (SelectedLine == null)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            //setting negative numbers not valid in UpdateQuantityScreen, this is just a double-check
            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNonNegativeNumber") + ": " + AppLogic.TranslateText("Quantity"));
                return;
            }

            //if zero is entered have to delete current AND other prepared lines for same document and line
            if (myQuantity == 0)
            {
                // This path has no finally that resets the cursor. The reload happens only after a
                // successful delete.
                try
                {
                    using (LMSServices services = new LMSServices())
                    {
                        bool success = services.Services.DeletePreparedTransactions(
                                AppLogic.BLRequestCtx,
                                AppLogic.Me.SelectedSalesDocument.DocEntry,
                                SelectedLine.LineNumber,
                                VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ARInvoice),
                                VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.Delivery));

                        if (!success)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedDeliveryLinesForARReserveInvoiceLine"));
                            return;
                        }

                        OnReload(false);
                    }
                }
                catch (Exception exception)
                {
                    AppLogic.HandleException(exception);
                    return;
                }
                return;
            }

            var warehouse = GetWarehouse(SelectedLine.WarehouseCode);
            var item = GetItem(SelectedLine.ItemCode);

            // Same conversion to inventory units as currentLineQty in OnButtonAdd_Click.
            decimal inventoryQuantity = (item.ManageSerialNumbers && item.UoMGroup < 0)
                ? myQuantity
                : (AppLogic.SelectedUoMGroupDetails != null
                    ? UoMToInventoryUoM(SelectedLine.ItemCode, myQuantity, SelectedLine.UIUoMCode)
                    : myQuantity * SelectedLine.ItemsPerUnit);

            if (warehouse.BinActivated || item.ManageBatchNumbers || item.ManageSerialNumbers)
            {
                // Only the new quantity is handed over, without the delivered amount, because
                // Update replaces rather than adds.
                AppLogic.OverrideQuantity = inventoryQuantity * (item.ManageSerialNumbers && item.UoMGroup < 0 ? SelectedLine.ItemsPerUnit : 1);
                OpenBinLocationSelector();
            }
            else
            {
                try
                {
                    Screen.SetCursorToWait();

                    // Check if we have enough stock
                    if (!NormalQuantitiesAvailableForNonBinManagedWH(inventoryQuantity))
                        return;

                    using (LMSServices services = new LMSServices())
                    {
                        // update is true, so the quantity sent is the entered quantity alone.
                        string returnMessage = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, GetTransactionParameters(item.UoMGroup, true));
                        if (string.IsNullOrEmpty(returnMessage))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfDeliveryLinesFailed"));
                            return;
                        }
                    }
                }
                catch (Exception exception)
                {
                    AppLogic.HandleException(exception);
                    return;
                }
                finally
                {
                    TrySetCursorToDefault();
                }

                Screen.ClearFilter();
                OnReload(false);
            }
        }

        /// <summary>
        /// Builds a single delivery line based on the selected AR invoice line of the current sales
        /// document. The bin, batch and serial fields are given null or int.MinValue.
        /// </summary>
        private List<MobileTransactionParameters> GetTransactionParameters(int itemUoMGroup, bool update)
        {
            var lstParams = new List<MobileTransactionParameters>();
            lstParams.Add(new MobileTransactionParameters
            {
                BaseDocCardCode = AppLogic.Me.SelectedSalesDocument.CardCode,
                BaseDocEntry = AppLogic.Me.SelectedSalesDocument.DocEntry,
                BaseDocLine = SelectedLine.LineNumber,
                BaseDocType = VVDocumentType.VVDocumentTypeEnum.ARInvoice,
                BatchNum = null,
                BinCode = null,
                BinInternalNumber = int.MinValue,
                CardCode = AppLogic.Me.SelectedSalesDocument.CardCode,
                CloseSourceLine = false,
                DocEntry = int.MinValue,
                DocLine = int.MinValue,
                DocType = VVDocumentType.VVDocumentTypeEnum.Delivery,
                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                HeadCode = string.Empty,
                ItemCode = SelectedLine.ItemCode,
                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                PostingDate = DateTime.Now,
                Quantity = (itemUoMGroup >= 0 ? UoMToInventoryUoM(SelectedLine.ItemCode, myQuantity, UoM) : myQuantity * SelectedLine.ItemsPerUnit)
                         + (update ? 0 : (itemUoMGroup >= 0 ? UoMToInventoryUoM(SelectedLine.ItemCode, SelectedLine.Delivered, SelectedLine.UoMCode) : SelectedLine.Delivered * SelectedLine.ItemsPerUnit)),
                SerialNumbers = null,
                UoMCode = UoM,
                WarehouseCode = SelectedLine.WarehouseCode
            });

            return lstParams;
        }

        /// <summary>
        /// Callers set AppLogic.OverrideQuantity before calling this. Batch management is checked
        /// before serial, so an item with both opens the batch screen. The flag passed is true when
        /// a non-zero quantity was entered.
        /// </summary>
        private void OpenBinLocationSelector()
        {
            try
            {
                var item = GetItem(SelectedLine.ItemCode);
                // Items with a UoM group pass the selected UoM code; others pass the line's Unit.
                AppLogic.OverrideUoMCode = item.UoMGroup >= 0 ? UoM : SelectedLine.Unit;

                if (item.ManageBatchNumbers)
                    AppLogic.NewSalesIssueQuantitiesBatchScreen(myQuantity != 0); //update

                else if (item.ManageSerialNumbers)
                    AppLogic.NewSalesIssueQuantitiesSerialScreen(myQuantity != 0); //update

                else
                    AppLogic.NewSalesIssueQuantitiesNormalScreen(myQuantity != 0); //update
            }
            catch (Exception exception)
            {
                AppLogic.HandleException(exception);
            }
        }

        /// <summary>
        /// Returns false, after showing a message, when current stock or available stock is below
        /// neededQty. Exceptions are handled and also give false.
        /// </summary>
        private bool NormalQuantitiesAvailableForNonBinManagedWH(decimal neededQty)
        {
            try
            {
                // Rounded to the number format's decimal digits before it is compared with the
                // service quantities.
                neededQty = Math.Round(neededQty, Util.NFI.NumberDecimalDigits);

                using (LMSServices services = new LMSServices())
                {
                    var itemCode = SelectedLine.ItemCode;
                    var whCode = SelectedLine.WarehouseCode;

                    decimal qtyCurrent = services.Services.GetAvailableNormalStockQuantity(AppLogic.BLRequestCtx,
                        Int32.MinValue/*salesEmpID*/, whCode, itemCode, AppLogic.Me.Employee.BranchId);
                    decimal qtyCommitted = services.Services.GetPreparedNormalStockQuantity(AppLogic.BLRequestCtx,
                        Int32.MinValue/*salesEmpID last SD*/, whCode, itemCode, Int32.MinValue, Int32.MinValue, Int32.MinValue);

                    //sum the delivered quantity of all lines with the same item and warehouse
                    decimal qtyFromOtherLinesSameItemCodeAndWH = myReserveInvoiceLines == null
                        ? 0
                        : myReserveInvoiceLines.Where(l => l.WarehouseCode == whCode && l.ItemCode == itemCode)
                              .Sum(l => l.Delivered * l.ItemsPerUnit);

                    qtyCommitted = qtyCommitted - qtyFromOtherLinesSameItemCodeAndWH;

                    decimal qtyAvailable = qtyCurrent - qtyCommitted;

                    if (qtyCurrent < neededQty)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughCurrentStockForItem", itemCode, qtyCurrent));
                        return false;
                    }

                    if (qtyAvailable < neededQty)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughAvailableStockForItem", itemCode, qtyCurrent, 0, qtyCommitted, qtyAvailable, neededQty));
                        return false;
                    }
                }

                return true;
            }
            catch (Exception exception)
            {
                AppLogic.HandleException(exception);
                return false;
            }
        }

        public void OnButtonDone_Click()
        {
            // Clears every piece of shared state this screen used, so the next opening starts with
            // no line, UoM, batch or barcode chosen.
            AppLogic.Me.SelectedBatchNumber = null;
            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.OverrideUoMCode = null;
            AppLogic.Me.SelectedARReserveInvoiceLine = null;
            AppLogic.Me.BarCodeDecoded = null;

            Screen.CloseScreen();
        }

        public void OnUoM_CFL_Click()
        {
            if (SelectedLine == null)
            {
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            // Requires a selected line, because the UoM choices depend on the line's item.
            OpenUoMSelectionForItem(SelectedLine.ItemCode);
        }

        public void OnPrint_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            // PrintingEnabled also returns false when no line is selected, so the code below never
            // runs without one.
            if (!PrintingEnabled())
            {
                Screen.DisablePrintButton();
                return;
            }
            Screen.EnablePrintButton();

            Warehouse warehouse = GetWarehouse(SelectedLine.WarehouseCode);

            // Prints for the quantity already delivered, in inventory units, with the line's
            // UoMCode.
            AppLogic.NewPrintLabelsNormalScreen(SelectedLine.ItemCode, GetItem(SelectedLine.ItemCode).ItemName, SelectedLine.Delivered * SelectedLine.ItemsPerUnit, SelectedLine.UoMCode);
        }

        /// <summary>
        /// Selects or filters the rows matching the item. For a code that is not a batch barcode,
        /// it also looks up a unit of measure bound to the scanned code. If one is found, it sets
        /// the UoM group details and the line's UI unit, then selects again so the rows reflect the
        /// change.
        /// </summary>
        private void SelectFromList(Item item, string code, bool decoded)
        {
            if (myReserveInvoiceLines != null && myReserveInvoiceLines.Any(line => line.ItemCode == item.ItemCode))
            {
                Screen.SelectOrFilterByItemCode(item.ItemCode, myReserveInvoiceLines);
                if (!decoded)
                {
                    UoM uom;
                    BarCodeExistsForItem(item, code, out uom);
                    if (uom != null)
                    {
                        AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
                        SelectedLine.UIUoMCode = uom.UoMCode;
                        Screen.SelectOrFilterByItemCode(item.ItemCode, myReserveInvoiceLines);
                    }
                }
            }
            else
            {
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("ItemCodeNotFoundInList", item.ItemCode));
                // The item text is still filled in afterwards, even when the item is not on this
                // document.
                Screen.FocusOnItem();
            }

            Screen.SetItemText(item.ItemCode + " * " + item.ItemName);
        }

        public void OnTextItem_Validating(string code)
        {
            // The filter is cleared first, so an empty or failed entry leaves the full list
            // showing.
            Screen.ClearFilter();

            if (String.IsNullOrEmpty(code))
                return;

            try
            {
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);

                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    // A batch barcode must name at least one item, because matching and auto-add
                    // both rely on ItemCodes.
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                        return;
                    }

                    Item item = null;
                    if (!GetItem(out item, Screen.FocusOnItem))
                        return;
                    SelectFromList(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", true);
                    // The batch barcode's quantity becomes the entered quantity before any
                    // automatic Add.
                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                    
                    if (myReserveInvoiceLines != null)
                    {
                        var autoAddLines = myReserveInvoiceLines.Count(line => AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(line.ItemCode));

                        // Auto-add only when exactly one row has an item named by the barcode.
                        // With two rows for the same item, the user must choose.
                        if (autoAddLines == 1)
                            OnButtonAdd_Click();
                    }
                }
                else
                {
                    Item item = null;
                    if (!GetItem(out item, Screen.FocusOnItem))
                        return;
                    SelectFromList(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", false);
                }
            }
            catch (Exception exception)
            {
                AppLogic.HandleException(exception);
            }
        }

        public void OnTextQuantity_Validating(string text)
        {
            // Reset first, so any rejected input leaves the quantity at zero.
            Quantity = 0;

            if (String.IsNullOrEmpty(text))
                return;

            if (SelectedLine != null)
            {
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);

                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(SelectedLine.ItemCode))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                        Quantity = 0;
                        return;
                    }

                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;

                    // Add runs only when the typed text is not just the decoded quantity's own
                    // formatted text. A plain number that decodes to itself is therefore not
                    // posted automatically.
                    if (AppLogic.Me.BarCodeDecoded.Quantity.ToString(QuantityFormat) != text)
                        OnButtonAdd_Click();
                }
                else
                {
                    UoM uom;
                    // A barcode bound to the selected item sets the quantity to 1 and, when it
                    // carries a unit, switches to that unit. Configuration decides whether it is
                    // posted at once.
                    if (AppLogic.Me.BarCodeDecoded != null && BarCodeExistsForItem(GetItem(SelectedLine.ItemCode), AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", out uom))
                    {
                        if (uom != null)
                        {
                            AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
                            Screen.SetUoMText(uom.UoMName);
                            SelectedLine.UIUoMCode = uom.UoMCode;
                        }
                        Quantity = 1;
                        if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
                            OnButtonAdd_Click();
                        return;
                    }

                    // When the text is not a known barcode, it is read as a number after the
                    // decimal separator is normalised.
                    text = Util.ReplaceDecimalSeparator(text);

                    if (Util.DecimalParseable(text))
                        Quantity = Util.DecimalParse(text);
                    else
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotExistForItem",
                                                                         AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", SelectedLine.ItemCode));
                        Quantity = 0;
                        Screen.FocusOnQuantity();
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
        /// Printing is only offered for items in a warehouse without bins and with no batch or
        /// serial management, once something has been delivered (Delivered &gt; 0).
        /// </summary>
        private bool PrintingEnabled()
        {
            if (SelectedLine == null)
                return false;

            Warehouse warehouse = GetWarehouse(SelectedLine.WarehouseCode);
            Item item = GetItem(SelectedLine.ItemCode);

            if (warehouse.BinActivated
                || item.ManageBatchNumbers
                || item.ManageSerialNumbers
                || SelectedLine.Delivered <= 0)
                return false;

            return true;
        }

        public void OnFocused_Changed(ARReserveInvoiceLine reserveInvoiceLine)
        {
            if (!IsServerConnectionAlive())
                return;

            if (reserveInvoiceLine != null)
            {
                // The UoM group details are set before the line is stored, so PrintingEnabled and
                // the unit label below already use the new unit.
                string uoMCode = reserveInvoiceLine.UoMCode != reserveInvoiceLine.UIUoMCode
                                     ? reserveInvoiceLine.UIUoMCode
                                     : reserveInvoiceLine.UoMCode;
                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(GetItem(reserveInvoiceLine.ItemCode).UoMGroup, uoMCode);
                AppLogic.Me.SelectedARReserveInvoiceLine = reserveInvoiceLine;

                if (!PrintingEnabled())
                {
                    Screen.DisablePrintButton();
                }
                else
                {
                    Screen.EnablePrintButton();
                }

                // Falls back to the line's Unit when the UoM group details give no code.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? reserveInvoiceLine.Unit : SelectedUoMGroupDetailsUoMCode);
            }
            else
            {
                // Losing focus clears the quantity but keeps the previously selected line in
                // AppLogic.
                Quantity = 0;
            }
        }

        /// <summary>
        /// True until the end of the first OnActivate. OnReload reads it to recompute the UoM and
        /// refill the list once on the first load.
        /// </summary>
        private bool myFirstActivation = true;
    }
}
