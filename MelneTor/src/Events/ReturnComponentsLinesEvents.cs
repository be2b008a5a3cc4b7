/*
 * Runs the screen for returning issued components of the selected production order. OnReload
 * fetches the order's lines from the LMS service, settles the unit-of-measure group details, fills
 * the screen, sets the UoM label and prefills the quantity. OnFocused_Changed stores the focused
 * line and its UoM details in AppLogic, and the Add and Update buttons read that selection. Lines
 * in bin-activated warehouses, or with batch- or serial-managed items, are sent to a quantities
 * screen. Other lines are prepared or deleted directly on the server, followed by a reload.
 * myProductionOrderLines and myLastSelectedUoMGroupDetails carry state from one reload to the
 * next.
 */
namespace MelneTor.Events
{
    using System;
    using System.Collections.Generic;
    using BXMobileLMSData;
    using BXMobileLMSData.Enums;
    using MelneTor.Screens;

    /// <summary>
    ///   This class handles the events of the ReturnComponentsLines screen
    /// </summary>
    public class ReturnComponentsLinesEvents : IssueForProductionLinesEvents
    {
        /// <summary>
        ///   Gets the screen object for this handler
        /// </summary>
        protected new IReturnComponentsLinesScreen Screen
        {
            get
            {
                // The base screen must implement IReturnComponentsLinesScreen; any other screen
                // type makes this cast throw InvalidCastException.
                return (IReturnComponentsLinesScreen)base.Screen;
            }

            set
            {
                base.Screen = value;
            }
        }

        /// <inheritdoc/>
        public override void OnActivate()
        {
            // Please call the base class before you enter custom code:
            base.OnActivate();
        }

        /// <inheritdoc/>
        public override void OnReload(bool isActivation)
        {
            // The focused line number is read before the lines are refetched, so that it can be
            // restored at the end of the method.
            int focusedNumber = Screen.TryGetDataRepeaterFocusedLineNumber(true);
            try
            {
                Screen.SetCursorToWait();
                using (LMSServices services = new LMSServices())
                {
                    myProductionOrderLines = services.Services.GetManualProductionOrderLines(
                        AppLogic.BLRequestCtx,
                        AppLogic.Me.SelectedProductionOrder.AbsEntry,
                        true,
                        false,
                        AppLogic.Me.Employee.BranchId);
                }

                // UoM details are resolved only when none are selected yet, using the selected
                // line or, failing that, the first fetched line.
                if (AppLogic.SelectedUoMGroupDetails == null && myProductionOrderLines != null && myProductionOrderLines.Count > 0)
                {
                     ProductionOrderLine productionOrderLine = AppLogic.Me.SelectedProductionOrderLine ?? myProductionOrderLines[0];
                     AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(productionOrderLine.Item.UoMGroup, productionOrderLine.UoM);
                }
                // The second argument is true only when the selected UoM details differ from those
                // used on the previous reload.
                Screen.FillProductionOrderLines(myProductionOrderLines, myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                // This block runs even when the fetch threw, in which case myProductionOrderLines
                // still holds the previous list. On the first activation with a selected line, the
                // details are rebuilt from the inherited UoM and the lines are filled again.
                if (myFirstActivation && AppLogic.Me.SelectedProductionOrderLine != null)
                {
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(AppLogic.Me.SelectedProductionOrderLine.Item.UoMGroup, UoM);
                    Screen.FillProductionOrderLines(myProductionOrderLines, myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails);
                }
                    
                // This value is stored so the next reload can tell whether the UoM details
                // changed.
                myLastSelectedUoMGroupDetails = AppLogic.SelectedUoMGroupDetails;

                // The same fallback as above applies: the selected line, else the first line, else
                // a null label when there are no lines at all.
                if (AppLogic.Me.SelectedProductionOrderLine != null || (myProductionOrderLines != null && myProductionOrderLines.Count > 0))
                {
                    ProductionOrderLine productionOrderLine = AppLogic.Me.SelectedProductionOrderLine ?? myProductionOrderLines[0];
                    // The label prefers the code of the selected UoM details, then the line's UoM,
                    // then the item's inventory UoM name.
                    string editUoM = !string.IsNullOrEmpty(productionOrderLine.UoM) ? productionOrderLine.UoM : productionOrderLine.Item.InventoryUoMName;
                    Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? editUoM : SelectedUoMGroupDetailsUoMCode);
                }
                else
                {
                    Screen.SetUoMText(null);
                }

                // The quantity is prefilled only after the selection and UoM text are settled,
                // because AutoFillQuantity reads the selected line.
                AutoFillQuantity();
                TrySetCursorToDefault();
            }

            // Focus returns to the saved line after a selection screen closes, on reloads that are
            // not activations, or when configured to keep focus.
            if ((!string.IsNullOrEmpty(AppLogic.Me.LastClosedScreenName) && AppLogic.Me.LastClosedScreenName.Contains("SelectionScreen"))
                || !isActivation || AppLogic.Configuration.KeepFocusOnPreparedLine)
            {
                Screen.TrySetDataRepeaterFocusedLineNumber(focusedNumber);
            }
        }

        /// <inheritdoc/>
        public override void OnButtonAdd_Click()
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

            // The entered quantity is converted from the line's UI UoM into the inventory UoM
            // before it is compared with the prepared amount.
            decimal inventoryUoMQuantity = UoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myQuantity, AppLogic.Me.SelectedProductionOrderLine.UIUoM);
            // Add accepts negative entries as long as the total prepared for return stays at or
            // above zero. For example, with 5 prepared, entering -3 leaves 2 and is accepted,
            // while -6 would give -1 and is rejected.
            if (AppLogic.Me.SelectedProductionOrderLine.PreparedForReturnQuantity + inventoryUoMQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            Warehouse warehouse = GetWarehouse(AppLogic.Me.SelectedProductionOrderLine.Warehouse);
            bool binActivated = warehouse.BinActivated;

            if (binActivated || AppLogic.Me.SelectedProductionOrderLine.Item.ManageBatchNumbers 
                || AppLogic.Me.SelectedProductionOrderLine.Item.ManageSerialNumbers)
            {
                // The quantities screen receives the new cumulative total (prepared plus entered),
                // or the issued quantity when nothing was entered.
                AppLogic.OverrideQuantity = myQuantity != 0 ? AppLogic.Me.SelectedProductionOrderLine.PreparedForReturnQuantity + inventoryUoMQuantity 
                    : AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity;

                OpenBinLocationSelector();
                return;
            }

            try
            {
                // A zero quantity on a plain line does nothing. The finally block still resets the
                // cursor, but the filter clear and reload below are skipped.
                if (myQuantity == 0)
                {
                    return;
                }
                else
                {
                    Screen.SetCursorToWait();
                    using (LMSServices services = new LMSServices())
                    {
                        // When the entry brings the total to exactly zero (for example, 4 prepared
                        // and -4 entered), the line's preparation is deleted instead of being
                        // rewritten.
                        if (AppLogic.Me.SelectedProductionOrderLine.PreparedForReturnQuantity + inventoryUoMQuantity == 0)
                        {
                            bool success = services.Services.DeletePreparedTransactions(
                                AppLogic.BLRequestCtx,
                                AppLogic.Me.SelectedProductionOrder.AbsEntry,
                                AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                                VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder),
                                VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReturnComponents));
                            if (!success)
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedProductionOrderLines"));
                                return;
                            }
                        }
                        else 
                        {
                            // Passing false makes the parameters carry the cumulative quantity
                            // rather than the entered amount alone.
                            string result = services.Services.PrepareMobileTransactionLines(
                            AppLogic.BLRequestCtx,
                            GetTransactionParameters(false));

                            // An empty result string is treated as a failed preparation.
                            if (string.IsNullOrEmpty(result))
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfProductionOrderLinesFailed"));
                                return;
                            }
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

            // This point is reached only after a successful delete or prepare, since every failure
            // path returns earlier.
            Screen.ClearFilter();
            OnReload(false);
        }

        /// <inheritdoc/>
        public override void OnButtonUpdate_Click()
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

            // Update sends the entered amount on its own instead of adding it to what is already
            // prepared, so negative values are refused here.
            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNonNegativeNumber") + ": " + AppLogic.TranslateText("Quantity"));
                return;
            }

            // A zero entry deletes the line's preparation, passing None as the last document type,
            // and then reloads. This branch sets no wait cursor.
            if (myQuantity == 0)
            {
                try
                {
                    using (LMSServices services = new LMSServices())
                    {
                        bool success = services.Services.DeletePreparedTransactions(
                            AppLogic.BLRequestCtx,
                            AppLogic.Me.SelectedProductionOrder.AbsEntry,
                            AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                            VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder),
                            VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.None));
                        if (!success)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedProductionOrderLines"));
                            return;
                        }

                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("PreparedQuantitiesSuccessfullyDeletedForProductionOrderLine", AppLogic.Me.SelectedProductionOrderLine.LineNumber));
                        OnReload(false);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    AppLogic.HandleException(ex);
                    return;
                }
            }

            Warehouse warehouse = GetWarehouse(AppLogic.Me.SelectedProductionOrderLine.Warehouse);
            bool binActivated = warehouse.BinActivated;
            decimal inventoryUoMQuantity = UoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.Item.ItemCode, myQuantity, AppLogic.Me.SelectedProductionOrderLine.UIUoM);

            if (binActivated || AppLogic.Me.SelectedProductionOrderLine.Item.ManageBatchNumbers
                || AppLogic.Me.SelectedProductionOrderLine.Item.ManageSerialNumbers)
            {
                // Unlike Add, the quantities screen receives only the converted entered quantity,
                // not a sum with the amount already prepared.
                AppLogic.OverrideQuantity = inventoryUoMQuantity;
                OpenBinLocationSelector();
                return;
            }

            try
            {
                Screen.SetCursorToWait();
                using (LMSServices services = new LMSServices())
                {
                    // Passing true sends the entered quantity without the existing prepared
                    // amount.
                    string result = services.Services.PrepareMobileTransactionLines(
                        AppLogic.BLRequestCtx,
                        GetTransactionParameters(true));

                    if (string.IsNullOrEmpty(result))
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
        /// Builds a one-element list describing a ReturnComponents transaction based on the
        /// selected production order line. Int.MinValue fills the document entry, document line and
        /// bin number, and null fills the batch, bin code and serials. The quantity is the entered
        /// amount converted with the inherited UoM; when update is false, the prepared-for-return
        /// amount, converted with the line's UoM, is added to it. For example, with 3 entered and 2
        /// prepared, Add sends 5 while Update sends 3.
        /// </summary>
        private List<MobileTransactionParameters> GetTransactionParameters(bool update)
        {
            List<MobileTransactionParameters> transParams = new List<MobileTransactionParameters>();
            transParams.Add(new MobileTransactionParameters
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
                DocType = VVDocumentType.VVDocumentTypeEnum.ReturnComponents,
                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                HeadCode = string.Empty,
                ItemCode = AppLogic.Me.SelectedProductionOrderLine.ItemNo,
                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                PostingDate = DateTime.Now,
                Quantity = UoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myQuantity, UoM) + (update ? 0 : 
                    UoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, AppLogic.Me.SelectedProductionOrderLine.PreparedForReturnQuantity, AppLogic.Me.SelectedProductionOrderLine.UoM)),
                SerialNumbers = null,
                UoMCode = UoM,
                WarehouseCode = AppLogic.Me.SelectedProductionOrderLine.Warehouse
            });
        
            return transParams;
        }

        /// <summary>
        /// Sets the override UoM code and opens the batch, serial or normal return-quantities
        /// screen. Batch management is checked first, so an item flagged for both batches and
        /// serials goes to the batch screen. Each screen receives whether a non-zero quantity was
        /// entered. Exceptions are passed to AppLogic.HandleException.
        /// </summary>
        private void OpenBinLocationSelector()
        {
            try
            {
                UoM inventoryUoM = GetUoM(AppLogic.Me.SelectedProductionOrderLine.Item.InventoryUoMEntry);
                // Items with a UoM group number of zero or more use the inherited UoM. Otherwise
                // the code comes from the inventory UoM entry, falling back to the line's UoM when
                // that lookup yields null.
                AppLogic.OverrideUoMCode = AppLogic.Me.SelectedProductionOrderLine.Item.UoMGroup >= 0 ? UoM : 
                    inventoryUoM != null ? inventoryUoM.UoMCode : AppLogic.Me.SelectedProductionOrderLine.UoM;

                if (AppLogic.Me.SelectedProductionOrderLine.Item.ManageBatchNumbers)
                {
                    AppLogic.NewReturnComponentsQuantitiesBatchScreen(myQuantity != 0);
                }
                else if (AppLogic.Me.SelectedProductionOrderLine.Item.ManageSerialNumbers)
                {
                    AppLogic.NewReturnComponentsQuantitiesSerialScreen(myQuantity != 0);
                }
                else
                {
                    AppLogic.NewReturnComponentsQuantitiesNormalScreen(myQuantity != 0);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Prefills the quantity field according to PrefillQtyForReturnComponents. One gives 1, and
        /// RemainingQuantity gives the issued quantity minus the prepared-for-return amount
        /// converted to the inventory UoM. For example, issued 10 with 4 prepared gives 6. Any
        /// other setting leaves 0. The value is then scaled by the conversion rate between the
        /// line's UoM details and its UI UoM details, rounded through QuantityFormat, and clamped
        /// to zero when negative.
        /// </summary>
        private void AutoFillQuantity()
        {
            if (AppLogic.Me.SelectedProductionOrderLine == null 
                || AppLogic.Configuration.PrefillQtyForReturnComponents == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
            {
                return;
            }

            UoMGroupDetails uomGroupDetails = GetUoMGroupDetails(AppLogic.Me.SelectedProductionOrderLine.Item.UoMGroup, AppLogic.Me.SelectedProductionOrderLine.UoM);
            UoMGroupDetails returnUoMGroupDetails = GetUoMGroupDetails(AppLogic.Me.SelectedProductionOrderLine.Item.UoMGroup, AppLogic.Me.SelectedProductionOrderLine.UIUoM);
            decimal quantity = 0;

            if(AppLogic.Configuration.PrefillQtyForReturnComponents == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
            {
                quantity = 1;
            }
            else if(AppLogic.Configuration.PrefillQtyForReturnComponents == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
            {
                quantity = AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity - UoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, AppLogic.Me.SelectedProductionOrderLine.PreparedForReturnQuantity, AppLogic.Me.SelectedProductionOrderLine.UoM); 
            }

            quantity *= GetConversionRate(uomGroupDetails, returnUoMGroupDetails);
            // Formatting with QuantityFormat and parsing the result back rounds the value to the
            // displayed precision, going through double and back to decimal.
            double q =  double.Parse(quantity.ToString(QuantityFormat));
            Quantity = decimal.Parse(q.ToString(QuantityFormat)) < 0 ? 0 : decimal.Parse(q.ToString(QuantityFormat));
        }

        /// <inheritdoc/>
        public override void OnFocused_Changed(ProductionOrderLine productionOrderLine)
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (productionOrderLine != null)
            {
                // Both branches yield the UI UoM value, since they differ only when UoM and UIUoM
                // are equal.
                string uomToTake = productionOrderLine.UoM != productionOrderLine.UIUoM ? productionOrderLine.UIUoM : productionOrderLine.UoM;
                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(productionOrderLine.Item.UoMGroup, uomToTake);
                // The selection is stored before AutoFillQuantity runs, because that method reads
                // it from AppLogic.
                AppLogic.Me.SelectedProductionOrderLine = productionOrderLine;
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? productionOrderLine.UoM : SelectedUoMGroupDetailsUoMCode);

                AutoFillQuantity();
                return;
            }

            // When no line is focused, the quantity is cleared unless the last decoded barcode was
            // a batch barcode, in which case the entered quantity is kept.
            if (AppLogic.Me.BarCodeDecoded == null || AppLogic.Me.BarCodeDecoded.Type != VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                Quantity = 0;
            }
        }
    }
}
