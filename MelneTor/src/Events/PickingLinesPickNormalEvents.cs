/*
 * Drives the screen for picking one pick list line: it sets up the line once, checks what the user
 * enters for item, bin and quantity, and posts each pick to the server. On first activation,
 * OnActivate reads the selected line and its allocation (AppLogic.Me.SelectedPickListLine and
 * SelectedPickListLineSBB) and sets the warehouse, the open quantity and the bin field. Input then
 * comes through the OnText*_Validating handlers, which fill myItem, myBinLocation and the
 * quantity. OnPost_Pressed checks these, calls SetAndPostMobilePickings, then updates the local
 * open and picked totals in AddPickToMyPicks or closes the screen. OnActivate must run first,
 * because the post and stock checks use myWarehouse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using MelneTor.Screens;

namespace MelneTor.Events
{
    public class PickingLinesPickNormalEvents : EventsBase
    {
        /// <summary>
        /// Guards the one-time setup in OnActivate and is cleared at the end of the first
        /// activation, so later activations keep the warehouse, open quantity and picked quantity
        /// they already hold.
        /// </summary>
        private bool myFirstActivation = true;

        /// <summary>
        /// Resolved from the allocation's warehouse code on first activation. OnPost_Pressed,
        /// QuantitiesAvailable and the bin logic read it without a null check.
        /// </summary>
        private Warehouse myWarehouse;

        /// <summary>
        /// Holds a bin only after OnTextBinLocation_Validating has accepted it. Every validation
        /// call first resets it to null, so a rejected entry leaves no bin selected.
        /// </summary>
        private BinLocation myBinLocation;

        /// <summary>
        /// The item confirmed for this line. It is set by scanning, or on activation to the line's
        /// item when scanning is not required. It is reset to null when a different item is
        /// scanned.
        /// </summary>
        private Item myItem;

        /// <summary>
        /// Open quantity in inventory units: the value from SelectedUoMToInventoryUoM is subtracted
        /// from it after each pick, and it is multiplied by GetFromInventoryQtyMultiplier for
        /// display. It can go negative, so read it through OpenQuantity.
        /// </summary>
        private decimal myOpenQuantity;

        /// <summary>
        /// Entered quantity in the selected unit of measure. Write it through Quantity so the
        /// screen field stays in step.
        /// </summary>
        private decimal myQuantity;

        /// <summary>
        /// Copied from configuration on every activation. Together with PickingForceAllocatedBins
        /// it decides whether the bin must match the recommended one and which released total
        /// limits a pick.
        /// </summary>
        private bool myAllowAllocationChange;

        /// <summary>
        /// Sum of the inventory quantities posted from this screen for the line. It is subtracted
        /// from the released quantity when checking a new pick.
        /// </summary>
        private decimal myPickedQuantity;

        /// <summary>
        /// Casts the base screen to this screen's interface. Any other screen type throws
        /// InvalidCastException on access.
        /// </summary>
        protected IPickingLinesPickNormalScreen Screen
        {
            get { return (IPickingLinesPickNormalScreen) base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Clamps a negative remainder to zero. Example: with open 2, a pick of 3 allowed by the
        /// all-lines limit leaves myOpenQuantity at -1, OpenQuantity reads 0, and the next post is
        /// refused with OpenQuantityIsZero.
        /// </summary>
        private decimal OpenQuantity
        {
            get { return myOpenQuantity >= 0 ? myOpenQuantity : 0; }
        }

        /// <summary>
        /// The setter does no validation; it only stores the value and pushes it to the screen.
        /// </summary>
        private decimal Quantity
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
            get
            {
                // Falls back to the allocation row's unit only when SelectedUoMGroupDetailsUoMCode
                // is null.
                return SelectedUoMGroupDetailsUoMCode ?? AppLogic.Me.SelectedPickListLineSBB.UoM;
            }
        }

        public PickListLine SelectedPickListLine
        {
            get { return AppLogic.Me.SelectedPickListLine; }
        }

        /// <summary>
        /// Order matters here: first-time setup, then OnReload, then the item field mode, then the
        /// quantity prefill, then a bin carried in from elsewhere, and last the clearing of shared
        /// selections. There is no catch, so exceptions leave the method after the cursor is reset.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            myAllowAllocationChange = AppLogic.Configuration.PickingAllowAllocationChange;

            try
            {
                Screen.SetCursorToWait();

                if (Screen.GetFieldExists("#PackageId"))
                {
                    // Refills the package field with the last posted package id, so several picks
                    // can share one package.
                    Screen.SetFieldText("#PackageId", AppLogic.LastPackageId);
                }

                if (myFirstActivation)
                {
                    Screen.SetStaticItem(AppLogic.Me.SelectedPickListLine.Item);

                    AppLogic.Me.SelectedPickListLineActualData = new SelectedPickListLineActualData();

                    // On first activation myWarehouse is still null here, so validating with null
                    // clears myBinLocation and takes the null-warehouse branch of
                    // ResetBinLocationField. The recommended bin code is then written by
                    // EnableBinLocation below.
                    if (!string.IsNullOrEmpty(AppLogic.Me.SelectedPickListLineSBB.BinCode))
                    {
                        OnTextBinLocation_Validating(null);
                    }

                    myWarehouse = GetWarehouse(AppLogic.Me.SelectedPickListLineSBB.WarehouseCode);

                    // In a bin-activated warehouse, inventory items use the allocation row's
                    // released quantity. All other cases use the whole line's released quantity.
                    myOpenQuantity = myWarehouse.BinActivated && AppLogic.Me.SelectedPickListLine.Item.IsInventoryItem ? AppLogic.Me.SelectedPickListLineSBB.ReleasedQuantity : AppLogic.Me.SelectedPickListLine.ReleasedQuantity;

                    if (myWarehouse.BinActivated)
                    {
                        Screen.EnableBinLocation(AppLogic.Me.SelectedPickListLineSBB.BinCode);
                    }
                    else
                    {
                        Screen.DisableBinLocation(myWarehouse.WarehouseCode);
                    }

                    myPickedQuantity = 0;
                }

                // Runs on every activation, not only the first, so the display reflects the
                // current open quantity and unit.
                OnReload();

                // When item scanning is required, the item field stays editable and is emptied
                // only if nothing was scanned yet. Otherwise the line's item is preset and focus
                // jumps to quantity.
                if (AppLogic.Configuration.PickingScanItemCode)
                {
                    if (AppLogic.Configuration.SequentialPickingEnabled)
                    {
                        Screen.HideCustomer();
                    }

                    Screen.EnableItem();
                    if (myItem == null)
                        Screen.SetItem(null);
                }
                else
                {
                    myItem = AppLogic.Me.SelectedPickListLine.Item;

                    Screen.DisableItem();
                    Screen.SetItem(myItem);
                    Screen.FocusOnQuantity();
                }

                ItemFieldOnActivate(SetEmptyItem, Screen.FocusOnItem, null, OnValidating);

                // Runs after OnReload, which loads SelectedUoMGroupDetails if needed; the
                // remaining-quantity prefill uses that unit.
                AutoFillQuantity();

                myFirstActivation = false;

                // A bin code left in AppLogic.Me is applied after setup, so myWarehouse is known
                // when it is validated.
                if (!string.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
                {
                    Screen.SetBinLocation(AppLogic.Me.SelectedBinLocationCode);
                    OnTextBinLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
                }

                // The shared selected item and bin are cleared so a later screen or activation
                // does not reuse them.
                AppLogic.SelectedItem = null;
                AppLogic.Me.SelectedBinLocationCode = null;
            }
            finally
            {
                // Runs in finally so the wait cursor is removed even when setup throws.
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Adapts OnTextItem_Validating to the callback signature and drops its result.
        /// </summary>
        private void OnValidating(string code)
        {
            OnTextItem_Validating(code);
        }

        private void SetEmptyItem()
        {
            Screen.SetItem(null);
        }

        /// <summary>
        /// Resets the logout timer, loads unit group details for the line's unit when none are
        /// selected, then recomputes the displayed and recorded quantities. Errors go to
        /// HandleException, and the unit text is refreshed in finally either way.
        /// </summary>
        private void OnReload()
        {
            AppLogic.Me.LogoutTimerReset();
            try
            {
                if (AppLogic.SelectedUoMGroupDetails == null)
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(AppLogic.Me.SelectedPickListLine.Item.UoMGroup, AppLogic.Me.SelectedPickListLine.UoM);

                // Uses the line's unit when the item has a unit group of 0 or more, and otherwise
                // the inventory unit name.
                var uom = AppLogic.Me.SelectedPickListLine.Item.UoMGroup >= 0 ? AppLogic.Me.SelectedPickListLine.UoM : AppLogic.Me.SelectedPickListLine.Item.InventoryUoMName;

                // Converts inventory quantities to the display unit. Example: open 12 with a
                // multiplier of 0.5 is shown and stored as 6.
                AppLogic.Me.SelectedPickListLineActualData.SetQuantities(OpenQuantity * GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedPickListLine.ItemCode, uom), SelectedPickListLine.PlannedQuantity * GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedPickListLine.ItemCode, uom), uom);
                Screen.SetDisplayData(AppLogic.SelectedPickList.AbsEntry, AppLogic.SelectedPickList.PickDate, AppLogic.Me.SelectedPickListLine, OpenQuantity * GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedPickListLine.ItemCode, uom), uom, AppLogic.Me.SelectedPickListLineSBB, UoM);
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            finally
            {
                Screen.SetUoMText();
            }
        }

        /// <summary>
        /// Does nothing without an allocation row or when prefill is None. One sets 1.
        /// RemainingQuantity converts OpenQuantity to the selected unit. It uses the inventory
        /// unit's code when no group details are selected, or an empty string when that unit is not
        /// found. Any other setting leaves the quantity as it is.
        /// </summary>
        private void AutoFillQuantity()
        {
            if (AppLogic.Me.SelectedPickListLineSBB == null || AppLogic.Configuration.PrefillQtyForPicking == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
            {
                return;
            }

            if (AppLogic.Configuration.PrefillQtyForPicking == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
            {
                Quantity = 1;
            }
            else if (AppLogic.Configuration.PrefillQtyForPicking == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
            {
                using (new LMSServices())
                {
                    UoM inventoryUoM = GetUoM(AppLogic.Me.SelectedPickListLine.Item.InventoryUoMEntry);
                    decimal openQuantityInventoryUom = OpenQuantity * GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedPickListLine.ItemCode, AppLogic.SelectedUoMGroupDetails != null ? AppLogic.SelectedUoMGroupDetails.UoMCode : inventoryUoM == null ? string.Empty : inventoryUoM.UoMCode);
                    // The value is passed through QuantityFormat strings so it is limited to what
                    // that format prints. Negative results are clamped to 0 below.
                    double value = Double.Parse(openQuantityInventoryUom.ToString(QuantityFormat));
                    Quantity = Decimal.Parse(value.ToString(QuantityFormat)) < 0 ? 0 : Decimal.Parse(value.ToString(QuantityFormat));
                }
            }
        }

        /// <summary>
        /// Without a warehouse, the field is cleared. For a warehouse without bins, the field is
        /// disabled and shows the warehouse code. For a bin-activated warehouse, it is cleared for
        /// a new entry.
        /// </summary>
        protected virtual void ResetBinLocationField()
        {
            if (myWarehouse == null)
            {
                Screen.ClearBinLocation();
                return;
            }

            if (!myWarehouse.BinActivated)
            {
                Screen.DisableBinLocation(myWarehouse.WarehouseCode);
            }
            else
            {
                Screen.ClearBinLocation();
            }
        }

        /// <summary>
        /// Checks run in this order: connection, open quantity, nonzero picked quantity, released
        /// limit, item scanned, bin chosen. Only then is the post sent; each failed check shows a
        /// message and returns.
        /// </summary>
        public void OnPost_Pressed()
        {
            AppLogic.Me.LogoutTimerReset();
            if (!IsServerConnectionAlive())
            {
                return;
            }

            try
            {
                Screen.SetCursorToWait();
                if (OpenQuantity == 0)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("OpenQuantityIsZero"));
                    return;
                }

                // Converted to inventory units and rounded to the number format's decimals. With
                // two decimals, 0.004 rounds to 0 and is refused as zero.
                var pickedQuantity = Math.Round(SelectedUoMToInventoryUoM(AppLogic.Me.SelectedPickListLine.ItemCode, myQuantity), Util.NFI.NumberDecimalDigits);
                if (pickedQuantity == 0)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PickedQuantityIsZero"));
                    return;
                }

                // Strict mode limits the pick to this line's released quantity minus what was
                // already posted. Example: released 10, picked 6, new pick 5 gives -1, and the
                // warning shows 4 as still allowed.
                if (AppLogic.Configuration.PickingForceAllocatedBins || !myAllowAllocationChange)
                {
                    if (AppLogic.Me.SelectedPickListLine.ReleasedQuantity - myPickedQuantity - pickedQuantity < 0)
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsReleasedQuantity", AppLogic.Me.SelectedPickListLine.ReleasedQuantity - myPickedQuantity));
                        return;
                    }
                }
                else
                {
                    // Otherwise the limit is the released quantity summed over every pick list
                    // line with the same item and warehouse. Only this line's own posted picks are
                    // subtracted.
                    var totalReleasedQty = AppLogic.SelectedPickList.Lines.Where(line => line.ItemCode == AppLogic.Me.SelectedPickListLine.ItemCode &&
                        line.WarehouseCode == AppLogic.Me.SelectedPickListLine.WarehouseCode).Sum(line => line.ReleasedQuantity);

                    if (totalReleasedQty - myPickedQuantity - pickedQuantity < 0)
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsReleasedQuantity", totalReleasedQty - myPickedQuantity));
                        return;
                    }
                }

                if (myItem == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScanItemFirst"));
                    Screen.FocusOnItem();
                    return;
                }

                // A bin is required only for inventory items in a bin-activated warehouse.
                if (myWarehouse.BinActivated && myBinLocation == null && myItem.IsInventoryItem)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidBinLocationFirst"));
                    Screen.FocusOnBinLocation();
                    return;
                }

                using (var services = new LMSServices())
                {
                    // The base document number (invoice or sales order, by the line's base type)
                    // is used only in the detailed log data.
                    var docNum = services.Services.GetDocNumber(AppLogic.BLRequestCtx, AppLogic.Me.SelectedPickListLine.OrderEntry,
                        VVDocumentType.ToInt(AppLogic.Me.SelectedPickListLine.BaseObjectType == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.Invoice ? VVDocumentType.VVDocumentTypeEnum.ARInvoice : VVDocumentType.VVDocumentTypeEnum.SalesOrder));

                    DetailedMobileLogData detailedMobileLogData = null;
                    if (AppLogic.Configuration.DetailedMobileLog)
                    {
                        // Date holds today's date with no time. Time keeps hours and minutes, and
                        // seconds go in Second.
                        detailedMobileLogData = new DetailedMobileLogData
                        {
                            Action = "Pick",
                            BaseDocEntry = AppLogic.Me.SelectedPickListLine.OrderEntry,
                            BaseDocLine = AppLogic.Me.SelectedPickListLine.OrderRow,
                            BaseDocNum = docNum,
                            BaseDocType = AppLogic.Me.SelectedPickListLine.BaseObjectType == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.Invoice ? VVDocumentType.VVDocumentTypeEnum.ARInvoice : VVDocumentType.VVDocumentTypeEnum.SalesOrder,
                            BatchSerial = null,
                            BinCode = myBinLocation != null ? myBinLocation.BinLocationCode : null,
                            BinCodeTo = null,
                            CreatedDocEntry = int.MinValue,
                            CreatedDocType = 0,
                            Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day),
                            DocEntry = AppLogic.SelectedPickList.AbsEntry,
                            DocLine = AppLogic.Me.SelectedPickListLine.LineNumber,
                            DocNum = AppLogic.SelectedPickList.AbsEntry.ToString(),
                            DocType = VVDocumentType.VVDocumentTypeEnum.PickList,
                            EmployeeID = AppLogic.Me.Employee.EmployeeID,
                            ItemCode = AppLogic.Me.SelectedPickListLine.ItemCode,
                            ManageBatchNumbers = AppLogic.Me.SelectedPickListLine.Item.ManageBatchNumbers,
                            ManageSerialNumbers = AppLogic.Me.SelectedPickListLine.Item.ManageSerialNumbers,
                            Module = "PickList",
                            Quantity = pickedQuantity,
                            Second = DateTime.Now.Second,
                            Time = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, 0),
                            WarehouseCode = myWarehouse.WarehouseCode,
                            WarehouseCodeTo = null
                        };
                    }
                    var parameters = new List<MobilePickingParameters>();
                    // The package id is saved before the server call, so the next activation
                    // refills it even if the post fails.
                    AppLogic.LastPackageId = Screen.GetFieldText("#PackageId");
                    // BinCode is the bin actually used and RecBinCode the recommended one.
                    // int.MinValue marks "no bin" in BinInternalNumber.
                    parameters.Add(new MobilePickingParameters()
                        {
                            BatchNumber = null,
                            BinCode = myBinLocation != null ? myBinLocation.BinLocationCode : null,
                            BinInternalNumber = myBinLocation != null ? myBinLocation.InternalNumber : int.MinValue,
                            ItemCode = AppLogic.Me.SelectedPickListLine.ItemCode,
                            ManageBatchNumbers = AppLogic.Me.SelectedPickListLine.Item.ManageBatchNumbers,
                            ManageSerialNumbers = AppLogic.Me.SelectedPickListLine.Item.ManageSerialNumbers,
                            PackageId = AppLogic.LastPackageId,
                            PickedQuantity = pickedQuantity,
                            PickListAbsEntry = AppLogic.SelectedPickList.AbsEntry,
                            PickListLineNumber = AppLogic.Me.SelectedPickListLine.LineNumber,
                            RecBinCode = AppLogic.Me.SelectedPickListLineSBB.BinCode,
                            RecBinInternalNumber = AppLogic.Me.SelectedPickListLineSBB.BinInternalNumber,
                            SalesOrderDocEntry = AppLogic.Me.SelectedPickListLine.OrderEntry,
                            SalesOrderLineNumber = AppLogic.Me.SelectedPickListLine.OrderRow,
                            SerialNumber = null,
                            WarehouseCode = myWarehouse.WarehouseCode,
                            DetailedMobileLogData = detailedMobileLogData
                        });

                    var fieldValues = Screen.Customization_GetFieldValues();
                    if (!services.Services.SetAndPostMobilePickings(AppLogic.BLRequestCtx, parameters, AppLogic.SelectedPickList.AbsEntry, AppLogic.Me.SelectedPickListLine.LineNumber,
                            AppLogic.Me.SelectedPickListLineSBB == null ? int.MinValue : AppLogic.Me.SelectedPickListLineSBB.PK2LineNum, AppLogic.Me.Employee.EmployeeID, fieldValues, AppLogic.Me.Employee.BranchId))
                    {
                        // The failure text depends on whether picking runs in real time.
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText(AppLogic.Configuration.PickingRealTime ? "SyncMobilePickingDataFailed" : "PreparationOfPickListLinePickingFailed"));
                        return;
                    }

                    // For a warehouse without bins in quick refresh mode, the screen closes
                    // straight away with pickPosted false and the local totals are not updated.
                    // Otherwise the pick is recorded, and the screen closes when sequential
                    // picking is on or nothing is left open.
                    if (!myWarehouse.BinActivated && AppLogic.Configuration.PickListLinesQuickRefreshMode)
                    {
                        OnBack_Pressed(false);
                    }
                    else
                    {
                        AddPickToMyPicks();
                        if (AppLogic.Configuration.SequentialPickingEnabled || Math.Round(OpenQuantity, Util.NFI.NumberDecimalDigits) == 0)
                        {
                            OnBack_Pressed(true);
                        }
                        else if (AppLogic.Configuration.PickingScanItemCode)
                        {
                            // Clearing the item forces a new scan before the next pick on this
                            // line.
                            Screen.ClearItem();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }

        public void OnFindStocks_Pressed()
        {
            AppLogic.Me.LogoutTimerReset();
            if (!IsServerConnectionAlive())
            {
                return;
            }

            // Opens stock information for the line's warehouse and item, limited to the current
            // bin when one is selected.
            AppLogic.NewStockInfoScreen(AppLogic.Me.SelectedPickListLine.WarehouseCode, myBinLocation != null ? myBinLocation.BinLocationCode : null, AppLogic.Me.SelectedPickListLine.ItemCode, string.Empty, AppLogic.Configuration.AllowSelectingFindStocksLocation, AppLogic.Configuration.AllowSelectingFindStocksBatch);
        }

        /// <summary>
        /// Tells PickingLinesEvents whether a pick was posted and clears the shared bin, unit and
        /// barcode selections so the next line starts fresh. Then it closes the screen.
        /// </summary>
        public void OnBack_Pressed(bool pickPosted)
        {
            PickingLinesEvents.LastPickPosted = pickPosted;
            AppLogic.Me.LogoutTimerReset();
            AppLogic.Me.SelectedBinLocationCode = null;
            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.Me.BarCodeDecoded = null;
            Screen.CloseScreen();
        }

        private void AddPickToMyPicks()
        {
            try
            {
                Screen.SetCursorToWait();

                // The entered quantity in inventory units, not rounded here as it is in
                // OnPost_Pressed.
                var pickQuantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedPickListLine.ItemCode, myQuantity);
                var actualPickQuantity = pickQuantity * GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedPickListLine.ItemCode, UoM);
                // OnReload still shows the old open quantity. The display is refreshed again
                // below, after the subtraction.
                OnReload();
                // Example: open 10 and a pick of 4 leave 6 open and 4 picked.
                myOpenQuantity -= pickQuantity;
                myPickedQuantity += pickQuantity;

                if (AppLogic.Configuration.SpeedPickingEnabled)
                {
                    // Records the pick for speed picking. No batch or serial is set, and an empty
                    // bin code or 0 means no bin.
                    var pick = new SpeedPickingData();
                    pick.PickListAbsEntry = AppLogic.SelectedPickList.AbsEntry;
                    pick.PickListLineNum = AppLogic.Me.SelectedPickListLineSBB.LineNumber;
                    pick.PickListSBBLineNum = AppLogic.Me.SelectedPickListLineSBB == null ? -1 : AppLogic.Me.SelectedPickListLineSBB.PK2LineNum;
                    pick.ItemCode = AppLogic.Me.SelectedPickListLineSBB.ItemCode;
                    pick.ItemName = AppLogic.Me.SelectedPickListLineSBB.ItemName;
                    pick.ManagedByBatch = false;
                    pick.ManagedBySerial = false;
                    pick.PickedQty = pickQuantity;
                    pick.OldBinNum = AppLogic.Me.SelectedPickListLineSBB == null ? 0 : AppLogic.Me.SelectedPickListLineSBB.BinInternalNumber;
                    pick.OldBinCode = AppLogic.Me.SelectedPickListLineSBB == null ? string.Empty : AppLogic.Me.SelectedPickListLineSBB.BinCode;
                    pick.OldSerialBatchNum = -1;
                    pick.OldSerialBatch = null;
                    pick.NewBinNum = myBinLocation == null ? 0 : myBinLocation.InternalNumber;
                    pick.NewBinCode = myBinLocation == null ? string.Empty : myBinLocation.BinLocationCode;
                    pick.NewSerialBatchNum = -1;
                    pick.NewSerialBatch = null;
                    pick.UoM = AppLogic.Me.SelectedPickListLineSBB.UoM;
                    pick.WarehouseCode = AppLogic.Me.SelectedPickListLineSBB.WarehouseCode;

                    // Merges with an entry having the same pick list, line, allocation row,
                    // warehouse, item, old and new bin and batch. Two picks of 3 and 2 from one
                    // bin become one entry of 5. SingleOrDefault throws InvalidOperationException
                    // if more than one entry matches.
                    SpeedPickingData oldPick = PickingLinesEvents.LastPicks.SingleOrDefault(p => p.PickListAbsEntry == pick.PickListAbsEntry &&
                                                        p.PickListLineNum == pick.PickListLineNum &&
                                                        p.PickListSBBLineNum == pick.PickListSBBLineNum &&
                                                        p.WarehouseCode == pick.WarehouseCode &&
                                                        p.ItemCode == pick.ItemCode &&
                                                        p.NewBinNum == pick.NewBinNum && p.NewSerialBatch == pick.NewSerialBatch &&
                                                        p.OldBinNum == pick.OldBinNum && p.OldSerialBatch == pick.OldSerialBatch);

                    if (oldPick != null)
                    {
                        oldPick.PickedQty += pick.PickedQty;
                    }
                    else
                    {
                        PickingLinesEvents.LastPicks.Add(pick);
                    }
                }

                // The prefill is recomputed from the reduced open quantity, and the open and
                // planned values are then shown in the line's display unit.
                AutoFillQuantity();
                var uom = AppLogic.Me.SelectedPickListLine.Item.UoMGroup >= 0 ? AppLogic.Me.SelectedPickListLine.UoM : AppLogic.Me.SelectedPickListLine.Item.InventoryUoMName;
                Screen.SetOpenQuantity(OpenQuantity * GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedPickListLine.ItemCode, uom), uom);
                AppLogic.Me.SelectedPickListLineActualData.SetQuantities(OpenQuantity * GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedPickListLine.ItemCode, uom), SelectedPickListLine.PlannedQuantity * GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedPickListLine.ItemCode, uom), uom);

                // Without prefill, the entered quantity is reset so the same amount is not posted
                // twice by mistake.
                if (AppLogic.Configuration.PrefillQtyForPicking == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                {
                    Quantity = 0;
                }
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }

        public void OnTextUoM_Pressed()
        {
            AppLogic.Me.LogoutTimerReset();
            OpenUoMSelectionForItem(AppLogic.Me.SelectedPickListLine.ItemCode);
        }

        /// <summary>
        /// Empty input resets the field and is accepted. An unknown bin, a bin in another
        /// warehouse, or in strict mode a bin other than the recommended one is refused. Exceptions
        /// are reported but return true, with no bin selected.
        /// </summary>
        public bool OnTextBinLocation_Validating(string code)
        {
            AppLogic.Me.LogoutTimerReset();
            try
            {
                myBinLocation = null;

                if (string.IsNullOrEmpty(code))
                {
                    ResetBinLocationField();
                    return true;
                }

                BinLocation binLocation = GetBinLocation(code);

                if (binLocation == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", code));
                    Screen.FocusOnBinLocation();
                    return false;
                }

                // Shows the code with its description, for example "A-01 * Top". The text is set
                // before the warehouse check, so a rejected bin from another warehouse stays on
                // screen.
                Screen.SetBinLocation(binLocation.BinLocationCode + (!string.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : string.Empty));

                if (binLocation.WarehouseCode != AppLogic.Me.SelectedPickListLine.WarehouseCode)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDIsNotInWarehouse", code, AppLogic.Me.SelectedPickListLine.WarehouseCode));
                    Screen.FocusOnBinLocation();
                    return false;
                }

                // The recommended-bin rule applies only when the allocation row names a bin.
                // Without strict mode, any bin in the line's warehouse is accepted.
                if (AppLogic.Me.SelectedPickListLineSBB != null && !string.IsNullOrEmpty(AppLogic.Me.SelectedPickListLineSBB.BinCode) &&
                    binLocation.BinLocationCode != AppLogic.Me.SelectedPickListLineSBB.BinCode)
                {
                    if (AppLogic.Configuration.PickingForceAllocatedBins || !myAllowAllocationChange)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationMustBeSameAsRecommendedBinLocation"));
                        Screen.ClearBinLocation();
                        return false;
                    }
                }

                myBinLocation = binLocation;
                return true;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return true;
            }
        }

        /// <summary>
        /// Empty input is accepted without changing myItem. A batch barcode must carry item codes,
        /// and the found item must be the line's item. Exceptions are reported and return true.
        /// </summary>
        public bool OnTextItem_Validating(string code)
        {
            AppLogic.Me.LogoutTimerReset();
            if (string.IsNullOrEmpty(code))
            {
                return true;
            }

            try
            {
                // The decoded barcode is kept in AppLogic.Me.BarCodeDecoded until OnBack_Pressed
                // clears it.
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);

                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode && (!AppLogic.Me.BarCodeDecoded.ItemCodes.Any()))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                    return false;
                }

                Item item;
                if (GetItem(out item, Screen.FocusOnItem, false, false, false))
                {
                    myItem = item;
                    Screen.SetItem(item);
                    UoM barcodeUoM;

                    if (AppLogic.Me.SelectedPickListLine != null && AppLogic.Me.SelectedPickListLine.ItemCode == item.ItemCode)
                    {
                        // If the scanned code is a barcode of a specific unit of the item, that
                        // unit becomes the selected unit.
                        BarCodeExistsForItem(item, code, out barcodeUoM);
                        if (barcodeUoM != null)
                        {
                            AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(barcodeUoM.AbsEntry);
                            Screen.SetUoMText();
                        }

                    }
                    else
                    {
                        // The screen already shows the wrong item, but myItem is cleared, so
                        // posting asks for a scan again.
                        myItem = null;
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("ItemCodeMustBeTheSameAsInThePickListLine", code));
                        Screen.FocusOnItem();
                        return false;
                    }

                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return true;
            }
        }

        /// <summary>
        /// The quantity is set to 0 first, so any refused input leaves 0 and a later post is
        /// stopped as a zero pick. Batch barcodes go through the stock checks. An item barcode
        /// counts as one unit. Any other text is parsed as a number.
        /// </summary>
        public bool OnTextQuantity_Validating(string text)
        {
            AppLogic.Me.LogoutTimerReset();
            try
            {
                Quantity = 0;

                if (string.IsNullOrEmpty(text))
                {
                    return false;
                }

                AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);
                if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    // The batch barcode must list the line's item. On success QuantitiesAvailable
                    // sets the quantity from the barcode.
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.Me.SelectedPickListLine.ItemCode))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                        Quantity = 0;
                        return false;
                    }
                    if (!QuantitiesAvailable(AppLogic.Me.BarCodeDecoded.Quantity))
                    {
                        return false;
                    }
                    return true;
                }
                if (AppLogic.Me.BarCodeDecoded != null)
                {
                    UoM uom;
                    // A barcode of the item itself sets the quantity to 1 and may switch the unit
                    // to the one the barcode is tied to.
                    if (BarCodeExistsForItem(myItem, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", out uom))
                    {
                        if (uom != null)
                        {
                            AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
                            Screen.SetUoMText();
                        }

                        Quantity = 1;

                        // With this setting the scan posts at once, inside validation, using the
                        // quantity of 1 just set.
                        if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
                        {
                            OnPost_Pressed();
                        }
                        return true;
                    }


                    // Text that is not a barcode of the item is tried as a number, so typing 3
                    // sets the quantity to 3.
                    text = Util.ReplaceDecimalSeparator(text);
                    if (Util.DecimalParseable(text))
                    {
                        Quantity = Util.DecimalParse(text);
                        return true;
                    }
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotExistForItem", text, AppLogic.Me.SelectedPickListLine.ItemCode));
                    Quantity = 0;
                    Screen.FocusOnQuantity();
                    return false;
                }
                return false;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                Quantity = 0;
                Screen.FocusOnQuantity();
                return false;
            }
        }

        /// <summary>
        /// Checks a quantity in the selected unit against open quantity and stock, all in inventory
        /// units. On success it stores the rounded input as Quantity. Zero passes the sign check.
        /// </summary>
        private bool QuantitiesAvailable(decimal qty)
        {
            qty = Math.Round(qty, Util.NFI.NumberDecimalDigits);
            decimal quantity = Math.Round(SelectedUoMToInventoryUoM(AppLogic.Me.SelectedPickListLine.ItemCode, qty), Util.NFI.NumberDecimalDigits);

            if (quantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNumericValueGreaterThanZero"));
                Quantity = 0;
                Screen.FocusOnQuantity();
                return false;
            }

            using (var services = new LMSServices())
            {
                // Stock is read for the line's warehouse and item, and for the selected bin when
                // there is one.
                List<BinLocationStockNormal> binLocationStocks = services.Services.GetBinLocationStocksNormal(AppLogic.BLRequestCtx, AppLogic.Me.SelectedPickListLine.WarehouseCode,
                    myBinLocation != null ? myBinLocation.BinLocationCode : null, AppLogic.Me.SelectedPickListLine.ItemCode, AppLogic.Me.Employee.BranchId);

                if (binLocationStocks == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationStocksNotFound"));
                    Screen.FocusOnBinLocation();
                    return false;
                }

                // Strict mode allows up to this line's open quantity. Otherwise the limit is the
                // released quantity summed over all pick list lines, whatever their item.
                decimal totalOpenQuantity = AppLogic.Configuration.PickingForceAllocatedBins || !myAllowAllocationChange ? OpenQuantity : AppLogic.SelectedPickList.Lines.Sum(line => line.ReleasedQuantity);

                if (totalOpenQuantity - quantity < 0)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("InsufficientOpenQuantity"));
                    Quantity = 0;
                    Screen.FocusOnQuantity();
                    return false;
                }

                decimal pickedQuantity = 0;
                // Already-picked stock is summed from allocation rows in the selected bin for
                // bin-activated warehouses, and from whole lines for the same item and warehouse
                // otherwise.
                if (myWarehouse.BinActivated)
                {
                    foreach (var line in AppLogic.SelectedPickList.Lines.Where(line => line.ItemCode == myItem.ItemCode && line.WarehouseCode == myWarehouse.WarehouseCode))
                    {
                        if (line.SerBatBins != null)
                        {
                            foreach (var sbb in line.SerBatBins.Where(sbb => sbb.BinInternalNumber == myBinLocation.InternalNumber))
                            {
                                pickedQuantity += sbb.PickedQuantity;
                            }
                        }
                    }
                }
                else
                {
                    foreach (var line in AppLogic.SelectedPickList.Lines.Where(line => line.ItemCode == myItem.ItemCode &&
                                                                                        line.WarehouseCode == myWarehouse.WarehouseCode))
                    {
                        pickedQuantity += line.PickedQuantity;
                    }
                }


                var docEntry = AppLogic.Me.SelectedPickListLine.OrderEntry;
                var rowNum = AppLogic.Me.SelectedPickListLine.OrderRow;
                var baseDocType = VVDocumentType.ToInt(AppLogic.Me.SelectedPickListLine.BaseObjectType == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.Invoice ? VVDocumentType.VVDocumentTypeEnum.ARInvoice : VVDocumentType.VVDocumentTypeEnum.SalesOrder);
                var totalStockOnHand = binLocationStocks == null ? 0 : binLocationStocks.Sum(stock => stock.OnHandQuantity);
                var reservedStock = services.Services.GetPreparedNormalStockQuantity(AppLogic.BLRequestCtx, myBinLocation != null ? myBinLocation.InternalNumber : int.MinValue, AppLogic.Me.SelectedPickListLine.WarehouseCode,
                    AppLogic.Me.SelectedPickListLine.ItemCode, docEntry, rowNum, baseDocType);
                // Example: on hand 20, reserved 5 and picked 8 leave 7 available. A quantity of 9
                // passes the on-hand check but fails the available check.
                var availableStock = totalStockOnHand - reservedStock - pickedQuantity;

                if (totalStockOnHand < quantity)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughCurrentStockForItem", AppLogic.Me.SelectedPickListLine.ItemCode, totalStockOnHand));
                    Screen.FocusOnQuantity();
                    return false;
                }

                if (availableStock < quantity)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughAvailableStockForItem", AppLogic.Me.SelectedPickListLine.ItemCode, totalStockOnHand, 0, reservedStock, availableStock, quantity));
                    Screen.FocusOnQuantity();
                    return false;
                }

                // Stores the rounded quantity in the selected unit, not the inventory value used
                // for the checks.
                Quantity = qty;
                return true;
            }
        }
    }
}
