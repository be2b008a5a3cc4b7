/*
 * Lets the user prepare component quantities for issue to the currently selected production order,
 * working through its manual lines. OnActivate loads the lines through OnReload, which fetches
 * them from the LMS service, fills the screen, shows the unit of measure and pre-fills the
 * quantity. The user picks a line, then enters or scans an item or a quantity. Add and Update then
 * either send a preparation request, delete the line's prepared transactions, or open a batch,
 * serial or normal quantities screen. Shared state sits on AppLogic (selected order and line,
 * selected UoM group details, override quantity and UoM code) and in myQuantity and the cached
 * line list; Done clears the AppLogic selections before closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using BXMobileLMSServices;
using MelneTor.Screens;

namespace MelneTor.Events
{
    /// <summary>
    /// Prepare Components (Issue Production) screen's events.
    /// </summary>
    public class IssueForProductionLinesEvents : EventsBase
    {
        #region glbVar

        /// <summary>
        /// Hides the base Screen with the typed screen interface; the getter casts, so a base
        /// screen of another type throws InvalidCastException here.
        /// </summary>
        new protected IIssueForProductionLinesScreen Screen
        {
            get { return (IIssueForProductionLinesScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Stays true until the first OnActivate has run OnReload; OnReload's finally block reads
        /// it to re-derive the UoM details from a preselected line only on that first load.
        /// </summary>
        protected bool myFirstActivation = true;

        /// <summary>
        /// Lines from the last reload, reused for item lookup, filtering, auto-add counting and the
        /// stock check; null until a load succeeds or when the service returns null.
        /// </summary>
        protected List<ProductionOrderLine> myProductionOrderLines;
        /// <summary>
        /// Backing field for Quantity, in the unit shown on screen; Add and Update convert it to
        /// the inventory unit before any calculation.
        /// </summary>
        protected decimal myQuantity;
        /// <summary>
        /// UoM group details in effect at the end of the last reload; OnReload compares them with
        /// == against AppLogic.SelectedUoMGroupDetails to tell FillProductionOrderLines whether the
        /// unit changed.
        /// </summary>
        protected UoMGroupDetails myLastSelectedUoMGroupDetails;

        #endregion

        #region events
        #region general events
        /// <summary>
        /// onActivate
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();
            // Header text is the document number, a " * " separator and the due date.
            Screen.SetProductionOrder(AppLogic.Me.SelectedProductionOrder.DocNumber + " * ", AppLogic.Me.SelectedProductionOrder.DueDate);
            Screen.ClearFilter();
            // Set through the property so the screen shows zero too; the AutoFillQuantity call
            // inside OnReload may replace it.
            Quantity = 0;

            // reload
            OnReload(true);

            // item textfield events
            ItemFieldOnActivate(Screen.ClearItem, Screen.FocusOnItem, Screen.SetItemText, OnTextItem_Validating);

            // Cleared only after the reload above, so that reload still sees the first-activation
            // flag.
            myFirstActivation = false;
        }

        /// <summary>
        /// reload the lines of the form
        /// </summary>
        public virtual void OnReload(bool isActivation)
        {
            // get the data
            int focusedIndex = -1;
            // With KeepFocusOnPreparedLine the focused line is read before the list is refilled,
            // so the same line gets focus again. Without it the index is read after refilling, at
            // the end of this method. It stays -1 if neither read runs.
            if (AppLogic.Configuration.KeepFocusOnPreparedLine)
            {
                focusedIndex = Screen.TryGetDataRepeaterFocusedLineNumber(true);
            }

            try
            {
                Screen.SetCursorToWait();
                using (var services = new LMSServices())
                {
                    // Lines are fetched for the order's AbsEntry and the employee's branch; the
                    // using block disposes the service wrapper even when the call throws.
                    myProductionOrderLines = services.Services.GetManualProductionOrderLines(AppLogic.BLRequestCtx, AppLogic.Me.SelectedProductionOrder.AbsEntry, false, false, AppLogic.Me.Employee.BranchId);
                }

                // When lines exist and no UoM details are selected yet, they are derived from the
                // selected line, or from the first line if none is selected, using its item's UoM
                // group and its UoM.
                if (myProductionOrderLines != null && myProductionOrderLines.Count > 0 && AppLogic.SelectedUoMGroupDetails == null)
                {
                    ProductionOrderLine selectedLine = AppLogic.Me.SelectedProductionOrderLine;
                    if (selectedLine == null) selectedLine = myProductionOrderLines[0];
                    AppLogic.SelectedUoMGroupDetails = base.GetUoMGroupDetails(selectedLine.Item.UoMGroup, selectedLine.UoM);
                }

                // The second argument is true when the current UoM details are not == to those
                // used at the last reload.
                Screen.FillProductionOrderLines(myProductionOrderLines, !(myLastSelectedUoMGroupDetails == AppLogic.SelectedUoMGroupDetails));
            }
            catch (Exception ex)
            {
                // Errors are reported, not rethrown, so the finally block still runs against
                // whatever list is cached, which may be the previous one or null.
                AppLogic.HandleException(ex);
            }
            finally
            {
                // On first activation with a preselected line, the details are rebuilt from the
                // line's UoM group and the UoM property, and the list is filled again. UoM prefers
                // an already selected UoM code over the line's own.
                if (myFirstActivation && AppLogic.Me.SelectedProductionOrderLine != null)
                {
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(AppLogic.Me.SelectedProductionOrderLine.Item.UoMGroup, UoM);
                    Screen.FillProductionOrderLines(myProductionOrderLines, !(myLastSelectedUoMGroupDetails == AppLogic.SelectedUoMGroupDetails));
                }

                // Saved for the comparison on the next reload.
                myLastSelectedUoMGroupDetails = AppLogic.SelectedUoMGroupDetails;

                // This guard ensures the next line always has a line: the selected one, otherwise
                // the first line of a non-empty list.
                if (AppLogic.Me.SelectedProductionOrderLine != null || (myProductionOrderLines != null && myProductionOrderLines.Count > 0))
                {
                    ProductionOrderLine selectedLine = AppLogic.Me.SelectedProductionOrderLine ?? myProductionOrderLines[0];
                    // The planning unit is the line's UoM, or the item's inventory UoM name when
                    // that is empty. The text shown prefers the selected UoM details' code when it
                    // is set.
                    string planningUoM = !string.IsNullOrEmpty(selectedLine.UoM)
                                             ? selectedLine.UoM
                                             : selectedLine.Item.InventoryUoMName;
                    Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? planningUoM : SelectedUoMGroupDetailsUoMCode);
                }
                else
                {
                    Screen.SetUoMText(null);
                }

                // autofill quantity
                AutoFillQuantity();

                // Runs in finally so an exception does not leave the wait cursor showing.
                TrySetCursorToDefault();
            }

            // Without KeepFocusOnPreparedLine the focus is read from the refilled list instead of
            // being carried over.
            if (!AppLogic.Configuration.KeepFocusOnPreparedLine)
            {
                focusedIndex = Screen.TryGetDataRepeaterFocusedLineNumber(false);
            }

            Screen.TrySetDataRepeaterFocusedLineNumber(focusedIndex);
        }

        /// <summary>
        /// OnAdd_Click
        /// </summary>
        public virtual void OnButtonAdd_Click()
        {
            // Stops here when the server connection check fails.
            if (IsServerConnectionAlive() == false)
            {
                return;
            }

            if (AppLogic.Me.SelectedProductionOrderLine == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            // Add treats myQuantity as an increment in the line's UI unit, converted to the
            // inventory unit and added to the quantity already prepared. A negative entry reduces
            // it: with 5 prepared, -2 gives 3 and passes, while -6 gives -1 and is rejected below.
            decimal quantityForCalc = (UoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo,
                                                         myQuantity,
                                                         AppLogic.Me.SelectedProductionOrderLine.UIUoM));

            if (AppLogic.Me.SelectedProductionOrderLine.PreparedForIssueQuantity + quantityForCalc < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            // Blocked when the line reports that the warehouse has no available stock.
            if (AppLogic.Me.SelectedProductionOrderLine.AvailableStocksInWarehouse == false)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("InsufficientQuantity"));
                return;
            }

            Warehouse warehouse = GetWarehouse(AppLogic.Me.SelectedProductionOrderLine.Warehouse);
            // A bin-activated warehouse or a batch- or serial-managed item goes to a quantities
            // screen instead of preparing directly. A nonzero entry passes the new prepared total
            // as the override. A zero entry passes the open quantity: planned 10, issued 4 gives
            // 6.
            if (warehouse.BinActivated || AppLogic.Me.SelectedProductionOrderLine.Item.ManageBatchNumbers || AppLogic.Me.SelectedProductionOrderLine.Item.ManageSerialNumbers)
            {
                AppLogic.OverrideQuantity = (myQuantity != 0)
                                                ? AppLogic.Me.SelectedProductionOrderLine.PreparedForIssueQuantity +
                                                  quantityForCalc
                                                : AppLogic.Me.SelectedProductionOrderLine.PlannedQuantity -
                                                  AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity;
                OpenBinLocationSelector();
            }
            else
            {
                try
                {
                    // A zero entry on the direct path does nothing; the return still runs the
                    // finally block.
                    if (myQuantity == 0)
                    {
                        return;
                    }

                    Screen.SetCursorToWait();
                    using (var services = new LMSServices())
                    {
                        // When the increment brings the prepared total to exactly zero (3
                        // prepared, -3 entered), the line's prepared transactions of this
                        // document-type pair are deleted instead of preparing a zero quantity.
                        if (AppLogic.Me.SelectedProductionOrderLine.PreparedForIssueQuantity + quantityForCalc == 0)
                        {
                            //do not close line but delete all prepared transactions
                            bool result = services.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx,
                                                                                       AppLogic.Me.SelectedProductionOrder.
                                                                                           AbsEntry,
                                                                                       AppLogic.Me.
                                                                                           SelectedProductionOrderLine.
                                                                                           LineNumber,
                                                                                       VVDocumentType.ToInt(
                                                                                           VVDocumentType.VVDocumentTypeEnum
                                                                                               .ProductionOrder)
                                                                                       ,
                                                                                       VVDocumentType.ToInt(
                                                                                           VVDocumentType.VVDocumentTypeEnum
                                                                                               .IssueForProduction)
                                                                       );
                            if (!result)
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedProductionOrderLines"));
                                return;
                            }
                        }
                        else
                        {
                            // Checks stock against the new prepared total, not just the increment.
                            if (!NormalQuantitiesAvailableForNonBinManagedWH(AppLogic.Me.SelectedProductionOrderLine.PreparedForIssueQuantity + quantityForCalc))
                            {
                                return;
                            }

                            // With update false, the parameters carry the entered quantity plus
                            // the quantity already prepared. A null or empty result counts as
                            // failure.
                            var retVal = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, GetTransactionParameters(false));
                            if (string.IsNullOrEmpty(retVal))
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfProductionOrderLinesFailed"));
                                return;
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Returns so no reload follows a failure; the finally block still resets the
                    // cursor.
                    AppLogic.HandleException(ex);
                    return;
                }
                finally
                {
                    TrySetCursorToDefault();
                }

                // The filter is cleared and the lines reloaded so the list shows the new prepared
                // quantities.
                Screen.ClearFilter();
                OnReload(false);
            }
        }

        /// <summary>
        /// OnUpdate_Click
        /// </summary>
        public virtual void OnButtonUpdate_Click()
        {
            if (IsServerConnectionAlive() == false)
            {
                return;
            }

            if (AppLogic.Me.SelectedProductionOrderLine == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            // Update treats myQuantity as the new prepared total rather than an increment, so it
            // must not be negative.
            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNonNegativeNumber") + ": " + AppLogic.TranslateText("Quantity"));
                return;
            }

            // A zero total deletes every prepared transaction of this line and reloads only if the
            // delete succeeds. This branch sets no wait cursor.
            if (myQuantity == 0)
            {
                try
                {
                    using (var services = new LMSServices())
                    {
                        bool result = services.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx,
                                                                                   AppLogic.Me.SelectedProductionOrder.AbsEntry,
                                                                                   AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                                                                                   VVDocumentType.ToInt(
                                                                                       VVDocumentType.VVDocumentTypeEnum.
                                                                                           ProductionOrder),
                                                                                   VVDocumentType.ToInt(
                                                                                       VVDocumentType.VVDocumentTypeEnum.
                                                                                           IssueForProduction)
                                                                   );
                        if (!result)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedProductionOrderLines"));
                        }
                        else
                        {
                            AppLogic.ShowInformationMessage(AppLogic.TranslateText("PreparedQuantitiesSuccessfullyDeletedForProductionOrderLine", AppLogic.Me.SelectedProductionOrderLine.LineNumber));
                            OnReload(false);
                        }
                    }
                }
                catch (Exception ex)
                {
                    AppLogic.HandleException(ex);
                }
                // The zero case always ends here, whether the delete succeeded, failed or threw.
                return;
            }

            if (!AppLogic.Me.SelectedProductionOrderLine.AvailableStocksInWarehouse)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("InsufficientQuantity"));
                return;
            }

            Warehouse warehouse = GetWarehouse(AppLogic.Me.SelectedProductionOrderLine.Warehouse);
            // Converted from the line's UI unit to the inventory unit, as in Add, but looked up
            // through the item's ItemCode.
            decimal quantityForCalc = (UoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.Item.ItemCode,
                                                         myQuantity,
                                                         AppLogic.Me.SelectedProductionOrderLine.UIUoM));
            if (warehouse.BinActivated || AppLogic.Me.SelectedProductionOrderLine.Item.ManageBatchNumbers || AppLogic.Me.SelectedProductionOrderLine.Item.ManageSerialNumbers)
            {
                // Unlike Add, the override is the entered total itself, with no prepared quantity
                // added.
                AppLogic.OverrideQuantity = quantityForCalc;
                OpenBinLocationSelector();
            }
            else
            {
                try
                {
                    Screen.SetCursorToWait();

                    // A return inside try still runs finally, so the cursor is reset when stock is
                    // short.
                    if (!NormalQuantitiesAvailableForNonBinManagedWH(quantityForCalc)) return;

                    using (var services = new LMSServices())
                    {
                        // With update true, the parameters carry only the entered quantity.
                        string retVal = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, GetTransactionParameters(true));
                        if (string.IsNullOrEmpty(retVal))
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
        }

        /// <summary>
        /// avaliability control
        /// </summary>
        /// <param name="neededQty"></param>
        /// <returns></returns>
        protected bool NormalQuantitiesAvailableForNonBinManagedWH(decimal neededQty)
        {
            try
            {
                // Rounded to Util.NFI's NumberDecimalDigits so tiny conversion remainders do not
                // fail the comparisons below.
                neededQty = Math.Round(neededQty, Util.NFI.NumberDecimalDigits);

                decimal currentStock;
                decimal preparedStock;
                decimal preparedStockByOtherTransactions;
                decimal availableStock;

                using (var services = new LMSServices())
                {
                    string itemCode = AppLogic.Me.SelectedProductionOrderLine.ItemNo;
                    string whCode = AppLogic.Me.SelectedProductionOrderLine.Warehouse;
                    currentStock = services.Services.GetAvailableNormalStockQuantity(AppLogic.BLRequestCtx, int.MinValue, whCode, itemCode, AppLogic.Me.Employee.BranchId);
                    preparedStock = services.Services.GetPreparedNormalStockQuantity(AppLogic.BLRequestCtx, int.MinValue, whCode, itemCode, int.MinValue, int.MinValue, int.MinValue);
                    //sum all prepared stock of the lines of this production order
                    preparedStockByOtherTransactions = (myProductionOrderLines == null ? 0 : myProductionOrderLines
                        .Where(l => l.Warehouse == whCode && l.ItemNo == itemCode)
                        .Sum(l => l.PreparedForIssueQuantity));
                    preparedStock -= preparedStockByOtherTransactions;
                    availableStock = currentStock - preparedStock;

                    if (currentStock < neededQty)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughCurrentStockForItem", itemCode, currentStock));
                        return false;
                    }
                    if (availableStock < neededQty)
                    {
                        // The message gets the item code, current stock, a literal 0, the adjusted
                        // prepared stock, the available stock and the needed quantity, in that
                        // order.
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughAvailableStockForItem", itemCode, currentStock, 0, preparedStock, availableStock, neededQty));
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception is reported and treated as not enough stock.
                AppLogic.HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// TransactionParameters
        /// </summary>
        private List<MobileTransactionParameters> GetTransactionParameters(bool update)
        {
            // Builds a one-element list for a single line, typed as an issue for production with
            // the production order as base and no batch, bin or serials. Quantity is the entry
            // converted from the UoM property's unit. For Add, the existing prepared quantity,
            // converted from the line's UoM, is added to it: the per-user figure when
            // TransactionSeparationForProductionIssue is on, otherwise the line total. For
            // example, 4 prepared plus 2 entered sends 6. CloseSourceLine is false and PostingDate
            // is the local current time.
            List<MobileTransactionParameters> Parameters = new List<MobileTransactionParameters>();
            Parameters.Add(new MobileTransactionParameters()
            {
                BaseDocEntry = AppLogic.Me.SelectedProductionOrder.AbsEntry,
                BaseDocLine = AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                BaseDocType = VVDocumentType.VVDocumentTypeEnum.ProductionOrder,
                BatchNum = null,
                BinCode = null,
                BinInternalNumber = int.MinValue,
                CloseSourceLine = false,
                DocEntry = int.MinValue,
                DocLine = int.MinValue,
                DocType = VVDocumentType.VVDocumentTypeEnum.IssueForProduction,
                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                HeadCode = string.Empty,
                ItemCode = AppLogic.Me.SelectedProductionOrderLine.ItemNo,
                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                PostingDate = DateTime.Now,
                Quantity = UoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo,
                        myQuantity,
                        UoM) + (update 
                        ? 0 
                        : UoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo,
                            AppLogic.Configuration.TransactionSeparationForProductionIssue ? AppLogic.Me.SelectedProductionOrderLine.PreparedForIssueQuantityForUser : AppLogic.Me.SelectedProductionOrderLine.PreparedForIssueQuantity,
                            AppLogic.Me.SelectedProductionOrderLine.UoM)),
                SerialNumbers = null,
                UoMCode = UoM,
                WarehouseCode = AppLogic.Me.SelectedProductionOrderLine.Warehouse,
            });

            return Parameters;
        }

        /// <summary>
        /// OpenBinLocationSelector
        /// </summary>
        private void OpenBinLocationSelector()
        {
            try
            {
                // Items with a UoM group of 0 or above use the UoM property. Others use the
                // inventory UoM's code, or the line's UoM when that lookup returns null. Batch
                // management is checked before serial management, and normal is the fallback. Each
                // screen is told whether a nonzero quantity was entered, which matches how Add
                // chose the override quantity.
                UoM uom = GetUoM(AppLogic.Me.SelectedProductionOrderLine.Item.InventoryUoMEntry);
                AppLogic.OverrideUoMCode = (AppLogic.Me.SelectedProductionOrderLine.Item.UoMGroup >= 0) ? UoM : (uom != null ? uom.UoMCode : AppLogic.Me.SelectedProductionOrderLine.UoM);
                if (AppLogic.Me.SelectedProductionOrderLine.Item.ManageBatchNumbers)
                {
                    AppLogic.NewIssueForProductionQuantitiesBatchScreen((myQuantity != 0));
                }
                else if (AppLogic.Me.SelectedProductionOrderLine.Item.ManageSerialNumbers)
                {
                    AppLogic.NewIssueForProductionQuantitiesSerialScreen((myQuantity != 0));
                }
                else
                {
                    AppLogic.NewIssueForProductionQuantitiesNormalScreen((myQuantity != 0));
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// is fired when clicking on done button on the form.
        /// </summary>
        public void OnButtonDone_Click()
        {
            // Clears the shared selections so the next opening starts fresh; with the UoM details
            // null, the next OnReload derives them again from a line.
            AppLogic.Me.SelectedBatchNumber = null;
            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.OverrideUoMCode = null;
            AppLogic.Me.SelectedProductionOrderLine = null;
            AppLogic.Me.BarCodeDecoded = null;

            // close form
            Screen.CloseScreen();
        }

        /// <summary>
        /// OnUoM_CFL_Pressed
        /// </summary>
        public void OnUoM_CFL_Pressed()
        {
            // The UoM picker needs a selected line because it lists units for that line's item.
            if (AppLogic.Me.SelectedProductionOrderLine == null)
            {
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            OpenUoMSelectionForItem(AppLogic.Me.SelectedProductionOrderLine.ItemNo);
        }
        #endregion

        #region text events
        /// <summary>
        /// SelectFromList
        /// </summary>
        /// <param name="item"></param>
        /// <param name="code"></param>
        /// <param name="decoded"></param>
        private void SelectFromList(Item item, string code, bool decoded)
        {
            // Acts only if the item is on a cached line. If the scanned code is a barcode tied to
            // a UoM, the UoM details are switched and the item is selected again so the list
            // reflects the new unit. The item text is set in both branches.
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

        /// <summary>
        /// OnItem_Validating.
        /// </summary>
        /// <param name="code">Entered keyword.</param>
        public void OnTextItem_Validating(string code)
        {
            // The filter is cleared first, so even an empty entry removes the previous filter.
            Screen.ClearFilter();
            if (string.IsNullOrEmpty(code))
            {
                return;
            }

            try
            {
                // decode barcode
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);
                // A batch barcode must carry at least one item code; GetItem resolves the item,
                // and false means stop.
                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                        return;
                    }
                    Item item;
                    if (!GetItem(out item, Screen.FocusOnItem))
                    {
                        return;
                    }
                    SelectFromList(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", true);
                    // The quantity comes from the barcode. Add runs automatically only when
                    // exactly one cached line has an item listed in the barcode, so two lines for
                    // the same item need a manual choice.
                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                    if (myProductionOrderLines != null && myProductionOrderLines.Count(line => AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(line.ItemNo)) == 1)
                    {
                        OnButtonAdd_Click();
                    }
                }
                else
                {
                    Item item;
                    if (!GetItem(out item, Screen.FocusOnItem))
                    {
                        return;
                    }
                    // A plain item entry only selects or filters and then reloads, which also
                    // pre-fills the quantity for the selected line.
                    SelectFromList(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", false);
                    OnReload(false);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// OnQuantity_Validating.
        /// </summary>
        /// <param name="text">Entered keyword.</param>
        public void OnTextQuantity_Validating(string text)
        {
            // Reset first so any early exit leaves the quantity at zero.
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
                    // A batch barcode must name the selected line's item.
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.Me.SelectedProductionOrderLine.ItemNo))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                        Quantity = 0;
                        return;
                    }
                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                    // Add runs automatically only when the text differs from the decoded quantity
                    // formatted with QuantityFormat. When they are equal, the quantity is set and
                    // left for the user to confirm.
                    if (AppLogic.Me.BarCodeDecoded.Quantity.ToString(QuantityFormat) != text)
                    {
                        OnButtonAdd_Click();
                        return;
                    }
                }
                else
                {
                    UoM uom;
                    if (AppLogic.Me.BarCodeDecoded != null)
                    {
                        // A barcode known for the line's item sets the quantity to 1, switches to
                        // the barcode's UoM if it has one, and adds at once when
                        // PostQuantityWhenScanningBarCode is on. Other text is parsed as a decimal
                        // quantity after the separator is normalised. When BarCodeDecoded is null,
                        // nothing here runs and the quantity stays 0.
                        if (BarCodeExistsForItem(AppLogic.Me.SelectedProductionOrderLine.Item,
                                                 AppLogic.Me.BarCodeDecoded != null
                                                     ? AppLogic.Me.BarCodeDecoded.Value
                                                     : "", out uom))
                        {
                            if (uom != null)
                            {
                                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
                                Screen.SetUoMText(uom.UoMName);
                                // Changes the line's UI unit, which Add uses next when it converts
                                // the quantity.
                                AppLogic.Me.SelectedProductionOrderLine.UIUoM = uom.UoMCode;
                            }
                            Quantity = 1;
                            if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
                            {
                                OnButtonAdd_Click();
                            }
                        }
                        else
                        {
                            // if string is a decimal parseable
                            text = Util.ReplaceDecimalSeparator(text);
                            if (Util.DecimalParseable(text))
                            {
                                // quantity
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
            }
            else
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                Quantity = 0;
                Screen.FocusOnQuantity();
            }
        }

        #endregion

        #region list events

        /// <summary>
        /// set the PreDefined Quantity at first
        /// </summary>
        private void AutoFillQuantity()
        {
            // Pre-fills nothing without a selected line or when the configuration is None; any
            // value other than One or RemainingQuantity leaves 0.
            if (AppLogic.Me.SelectedProductionOrderLine == null || AppLogic.Configuration.PrefillQtyForIssueForProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
            {
                return;
            }

            // Rates between the line's planning unit (UoM) and its display unit (UIUoM), used to
            // express the pre-filled value in the unit shown.
            var uomGroupDetailForPO = GetUoMGroupDetails(AppLogic.Me.SelectedProductionOrderLine.Item.UoMGroup, AppLogic.Me.SelectedProductionOrderLine.UoM);
            var uomGroupDetailForPOL = GetUoMGroupDetails(AppLogic.Me.SelectedProductionOrderLine.Item.UoMGroup, AppLogic.Me.SelectedProductionOrderLine.UIUoM);

            decimal autoValue = 0;

            if (AppLogic.Configuration.PrefillQtyForIssueForProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
            {
                autoValue = 1;
            }
            else if (AppLogic.Configuration.PrefillQtyForIssueForProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
            {
                //open qty
                autoValue = AppLogic.Me.SelectedProductionOrderLine.PlannedQuantity - AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity - UoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, AppLogic.Me.SelectedProductionOrderLine.PreparedForIssueQuantity, AppLogic.Me.SelectedProductionOrderLine.UoM);
            }

            //convert
            autoValue = autoValue * GetConversionRate(uomGroupDetailForPO, uomGroupDetailForPOL);

            // Formatting with QuantityFormat and parsing back rounds the value to the displayed
            // precision. Negatives become 0: planned 10, issued 4, prepared 7 gives -1, shown as
            // 0.
            double quantity = double.Parse(autoValue.ToString(QuantityFormat));

            Quantity = (decimal.Parse(quantity.ToString(QuantityFormat)) < 0 ? 0 : decimal.Parse(quantity.ToString(QuantityFormat)));
        }

        /// <summary>
        /// is fired when an item is selected in data repeater.
        /// </summary>
        /// <param name="productionOrderLine">It's the selected line.</param>
        public virtual void OnFocused_Changed(ProductionOrderLine productionOrderLine)
        {
            // Ignores the focus change when the server connection check fails.
            if (IsServerConnectionAlive() == false) return;

            if (productionOrderLine != null)
            {
                // The display unit is used when it differs from the planning unit, so a unit
                // chosen earlier on this line survives refocusing.
                string uom = productionOrderLine.UoM != productionOrderLine.UIUoM
                                 ? productionOrderLine.UIUoM
                                 : productionOrderLine.UoM;
                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(productionOrderLine.Item.UoMGroup, uom);
                AppLogic.Me.SelectedProductionOrderLine = productionOrderLine;
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? productionOrderLine.UoM : SelectedUoMGroupDetailsUoMCode);

                // autofill quantity
                AutoFillQuantity();
            }
            else
            {
                // A null focus zeroes the quantity but keeps the selected line on AppLogic.
                Quantity = 0;
            }
        }

        #endregion
        #endregion

        #region props
        /// <summary>
        /// Quantity
        /// </summary>
        protected decimal Quantity
        {
            get { return myQuantity; }
            set
            {
                // Writes through to the screen; setting myQuantity directly would leave the
                // displayed quantity stale.
                myQuantity = value;
                Screen.SetQuantity(myQuantity);
            }
        }

        /// <summary>
        /// UoM
        /// </summary>
        public string UoM
        {
            // The selected UoM details' code, else the selected line's UoM, else an empty string
            // when no line is selected.
            get { return SelectedUoMGroupDetailsUoMCode ?? (AppLogic.Me.SelectedProductionOrderLine == null ? string.Empty : AppLogic.Me.SelectedProductionOrderLine.UoM); }
        }

        /// <summary>
        /// SelectedProductionOrderLine
        /// </summary>
        public ProductionOrderLine SelectedProductionOrderLine
        {
            // Read-only pass-through to the selection on AppLogic.Me.
            get { return AppLogic.Me.SelectedProductionOrderLine; }
        }
        #endregion
    }
}
