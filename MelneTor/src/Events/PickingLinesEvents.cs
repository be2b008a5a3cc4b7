/*
 * Drives the pick list lines screen. OnReload loads the pick list's lines from the server,
 * flattens their per-row records into myPickListLineSBBs, filters and merges them, and hands them
 * to the screen. OnActivate, OnFocused_Changed and the button handlers then act on that list. In
 * speed mode the list is patched in place from the static LastPicks by AddSerialPickToList and
 * AddNonSerialPickToList, with no server call. Scans go through OnTextBinCode_Validating, which
 * tries a batch or serial, then a bin, then an item; in streamlined mode StreamLinedPick posts at
 * once and reloads. OnDeliver_Pressed posts the remaining picks and then the follow-up document
 * chosen by the open base type.
 */
namespace MelneTor.Events
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MelneTor.Screens;
    using BXMobileLMSData;
    using BXMobileLMSData.Enums;

    /// <summary>
    /// Members such as GetWarehouse, GetBinLocation, DecodeBarCode, IsServerConnectionAlive and
    /// QuantityFormat are not declared here, so they come from EventsBase or its bases. Most state
    /// lives in fields of this instance, but the selected line and row sit on AppLogic.Me, which
    /// every handler reads and writes.
    /// </summary>
    public class PickingLinesEvents : EventsBase
    {
        protected const bool FallbackSearchItemCode = true;

        /// <summary>
        /// Hides the base property with a typed view. The direct cast throws InvalidCastException
        /// if the base screen does not implement IPickingLinesScreen, so this handler only works
        /// with such screens.
        /// </summary>
        protected IPickingLinesScreen Screen
        {
            get
            {
                return (IPickingLinesScreen)base.Screen;
            }

            set
            {
                base.Screen = value;
            }
        }

        /// <summary>
        /// When true, OnFocused_Changed still updates the focus index but leaves the selected line,
        /// row and customer display alone. OnReload turns it on around filling the list and then
        /// restores the earlier value.
        /// </summary>
        public bool PreventFocusChange { get; set; }

        /// <summary>
        /// The rows shown on the screen. OnReload rebuilds the list, speed picks patch it, and
        /// OrderForSpeedPicking replaces it with a filtered, sorted copy. It stays null until the
        /// first reload succeeds.
        /// </summary>
        private List<PickListLineSerBatBin> myPickListLineSBBs;

        /// <summary>
        /// Set on each activation. When false, StreamLinedPick lets a pick use only the selected
        /// line's own released quantity, not the released total of the whole list.
        /// </summary>
        private bool myAllowAllocationChange;

        /// <summary>
        /// True when any line has a VisualOrder above zero. Sorting then uses the status key alone
        /// and keeps the server's row order within each status.
        /// </summary>
        private bool myHasCustomVisualOrder;

        /// <summary>
        /// Index of the focused row in myPickListLineSBBs, or -1 when the row was not found there.
        /// OnActivate and FillDataRepeaterSpeed start their search for the next unpicked row from
        /// this index.
        /// </summary>
        private int myFocusedIdx;

        /// <summary>
        /// The base object type shared by all non-closed lines, or null when they differ or all are
        /// closed. OnReload recomputes it, and it sets both the deliver caption and the follow-up
        /// posting path.
        /// </summary>
        private System.Nullable<VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum> myOpenTypes;

        /// <summary>
        /// Every serial pick moves exactly one unit; StreamLinedPick only takes the sign from the
        /// entered quantity.
        /// </summary>
        private static readonly decimal SerialQuantity = new decimal(1);

        /// <summary>
        /// Stays true until the end of the first OnActivate. It forces a full reload even in speed
        /// mode and keeps that first load from blocking focus changes.
        /// </summary>
        private bool myFirstActivation = true;

        /// <summary>
        /// Static, so its content outlives any single instance of this class. OnActivate merges it
        /// into the cached rows and then replaces it with an empty list, and OnBack_Pressed
        /// discards it.
        /// </summary>
        public static List<SpeedPickingData> LastPicks = new List<SpeedPickingData>();

        /// <summary>
        /// Static flag read by OnActivate and FillDataRepeaterSpeed. With sequential picking on, it
        /// makes activation jump to the next unpicked row. Each OnActivate resets it to false, so
        /// the jump happens once per posted pick.
        /// </summary>
        public static bool LastPickPosted = false;

        /// <summary>
        /// Quantity typed in streamlined mode, in the selected unit, set by
        /// OnTextQuantity_Validating. Its sign decides whether a serial scan picks or undoes a
        /// pick, and StreamLinedPick converts it before posting.
        /// </summary>
        private double StreamLinedQuantity;

        /// <summary>
        /// Planned minus picked, set by StreamLinedPick before each post and lowered by
        /// AddPickToMyPicks afterwards. Read it through OpenQuantity, which never goes below zero.
        /// </summary>
        private decimal myOpenQuantity;

        /// <summary>
        /// Clamped so an overpicked line, where picked exceeds planned, reads as zero open quantity
        /// instead of a negative one.
        /// </summary>
        private decimal OpenQuantity
        {
            get
            {
                // Example: planned 5 and picked 7 store -2 here, and the property returns 0, so
                // StreamLinedPick reports a zero open quantity.
                return (myOpenQuantity < 0) ? 0 : myOpenQuantity;
            }
        }

        /// <summary>
        /// Streamlined picking needs a target: a chosen bin, or a chosen warehouse that is not
        /// bin-activated.
        /// </summary>
        private bool StreamLinedPicking
        {
            get
            {
                // The configuration flag alone is not enough. With the flag on but no bin chosen
                // and a missing or bin-activated warehouse, this is false, and scans are handled
                // as plain bin or item lookups.
                return AppLogic.Configuration.StreamlinedPickingEnabled && (AppLogic.PickListSelectedBinlocation != null || (AppLogic.SelectedWarehouse != null && !AppLogic.SelectedWarehouse.BinActivated));
            }
        }

        /// <summary>
        /// Falls back to the first row when nothing is selected, so display code always has a row
        /// to compare with while the list is not empty.
        /// </summary>
        public PickListLineSerBatBin SelectedPickListLineSBB
        {
            get
            {
                if (AppLogic.Me.SelectedPickListLineSBB != null)
                {
                    return AppLogic.Me.SelectedPickListLineSBB;
                }
                else
                {
                    if (this.myPickListLineSBBs != null && this.myPickListLineSBBs.Count > 0)
                    {
                        // Which row is first depends on the current order of myPickListLineSBBs,
                        // and OrderForSpeedPicking may have re-sorted it since the last fill.
                        return this.myPickListLineSBBs[0];
                    }

                    return null;
                }
            }
        }

        public bool SpeedMode
        {
            get
            {
                return AppLogic.Configuration.SpeedPickingEnabled;
            }
        }

        public override void OnActivate()
        {
            base.OnActivate();

            // Allocation change also needs a line that is already selected. On a first activation
            // with nothing selected the flag stays false, and picks are limited to the line's own
            // released quantity.
            myAllowAllocationChange = AppLogic.Configuration.PickingAllowAllocationChange && AppLogic.Me.SelectedPickListLine != null;

            // OnDeliver_Pressed checks the same employee flag again, so hiding the button is not
            // the only barrier to delivering.
            if (!AppLogic.Me.Employee.AutForPickingDelivery)
            {
                Screen.HideDeliverButton();
            }

            // The filter is cleared before the rows are loaded, so a filter left by an earlier
            // scan does not hide rows of the new fill.
            Screen.ClearFilter();
            Screen.SetDisplayData(AppLogic.SelectedPickList.AbsEntry, AppLogic.SelectedPickList.PickDate);

            // A full reload runs on the first activation and whenever speed picking is off;
            // otherwise the picks just made are merged into the cached rows to spare a server
            // round trip.
            if (!AppLogic.Configuration.SpeedPickingEnabled || myFirstActivation)
            {
                // Passing true keeps PreventFocusChange off during the fill, so focus events
                // raised while filling may change the selected line and row.
                OnReload(true);
            }
            else
            {
                FillDataRepeaterSpeed();
            }

            #region Special Case - just posted a pick Speed Mode

            // Picks are cleared only after FillDataRepeaterSpeed has merged them, so each pick is
            // applied once.
            LastPicks = new List<SpeedPickingData>();

            //Speed Sequential Mode with Last Posted = auto change focus to the next unpicked line
            if (AppLogic.Configuration.SequentialPickingEnabled && myPickListLineSBBs != null && LastPickPosted)
            {
                // This sort matches OrderForSpeedPicking without its planned-quantity filter, so
                // open rows come first before the search below starts.
                if (myHasCustomVisualOrder)
                {
                    myPickListLineSBBs = myPickListLineSBBs.OrderBy(sbb => sbb.StatusForOrdering).ToList();
                }
                else
                {
                    myPickListLineSBBs = myPickListLineSBBs.OrderBy(sbb => sbb.StatusForOrdering).ThenBy(sbb => sbb.AlternativeSortCode).ThenBy(sbb => sbb.BinCode).ThenBy(sbb => sbb.ItemCode).ToList();
                }

                PickListLineSerBatBin firstAvailableLine = null;
                // The search starts at the last focused index, so rows above it are never
                // auto-selected again. A row qualifies when it is not partially picked or closed
                // and has no picked quantity; serial rows check the merged pick quantity instead.
                for (int i = Math.Max(myFocusedIdx, 0); i < myPickListLineSBBs.Count; i++)
                {
                    var sbb = myPickListLineSBBs[i];
                    var line = this.GetPickListLineForSBB(sbb);

                    if (sbb.Status != VVPickStatus.VVPickStatusEnum.PartiallyPicked &&
                        sbb.Status != VVPickStatus.VVPickStatusEnum.Closed)
                    {
                        // For a serial line only MergedPickQuantity must be 0, and the inner test
                        // is then skipped. Example: a serial row with PickedQuantity 2 but
                        // MergedPickQuantity 0 still qualifies, while a plain row with
                        // PickedQuantity 2 does not.
                        if (!(line.ManageSerialNumbers) || sbb.MergedPickQuantity == 0)
                        {
                            if (line.ManageSerialNumbers || sbb.PickedQuantity == 0)
                            {
                                firstAvailableLine = sbb;
                                // The index is kept so the next activation resumes its search from
                                // this row, not from the top.
                                myFocusedIdx = i;
                                break;
                            }
                        }
                    }
                }

                if (firstAvailableLine != null)
                {
                    // Focusing the row first makes OnPick_Pressed open the pick screen for that
                    // row.
                    OnFocused_Changed(firstAvailableLine);
                    OnPick_Pressed();
                }
                else
                {
                    // No open row remains at or after the focus, so the sorted list is shown with
                    // a focus index of -1 instead of a row index.
                    RemoveNotNeededDummyLines();
                    Screen.FillDataRepeaterSpeedMode(myPickListLineSBBs, -1);
                }
            }
            #endregion

            LastPickPosted = false;

            #region cached items

            // The bin field's clear and set actions and its validator are handed to the shared
            // item-field helper. It runs after the rows are loaded, so any validation it triggers
            // sees the current list.
            ItemFieldOnActivate(Screen.ClearBinCode, null, Screen.SetBinLocation, OnTextBinCode_Validating);
            #endregion

            // Cleared only at the end, so the OnReload call above still counts as the first load
            // and does not block focus changes.
            myFirstActivation = false;
            // Runs last because the selected row may have changed during the reload or the
            // sequential jump above.
            SetClearLineVisibility();
        }

        /// <summary>
        /// Called at the end of each successful OnReload, after myOpenTypes has been recomputed
        /// from the fresh lines.
        /// </summary>
        private void SetDeliverButton()
        {
            // The caption reads Issue for production orders and Transfer for transfer requests;
            // other single types keep the default caption.
            if (!myOpenTypes.HasValue)
            {
                // A null open type means mixed or all-closed lines, and OnDeliver_Pressed refuses
                // to post in those cases anyway.
                Screen.HideDeliverButton();
            }
            else if (myOpenTypes.Value == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.ProductionOrder && myOpenTypes.HasValue)
            {
                Screen.SetDeliverCaptionWithoutTranslation(AppLogic.TranslateText("Issue"));
            }
            else if (myOpenTypes.Value == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.StockTransferRequest && myOpenTypes.HasValue)
            {
                Screen.SetDeliverCaptionWithoutTranslation(AppLogic.TranslateText("Transfer"));
            }
        }

        /// <summary>
        /// Returns true only when it refreshed the selected line in place from the server. False
        /// tells OnReload to fetch every line instead. The quantities, status and rows are written
        /// onto the cached PickListLine object, so every reference to that object, including rows
        /// reached through GetPickListLineForSBB, sees the new values.
        /// </summary>
        protected bool QuickModeUpdateLine()
        {
            if (!AppLogic.Configuration.PickListLinesQuickRefreshMode)
            {
                return false;
            }

            // Without a selected line or cached lines there is nothing to refresh in place, so the
            // caller falls back to a full load.
            if (AppLogic.Me.SelectedPickListLine == null || AppLogic.SelectedPickList.Lines == null)
            {
                return false;
            }

            var warehouse = GetWarehouse(AppLogic.Me.SelectedPickListLine.WarehouseCode);

            // Quick refresh applies only to warehouses without bins; bin warehouses return false
            // so the caller reloads every line.
            var isWarehouseBinManaged = warehouse.BinActivated;
            if (!isWarehouseBinManaged)
            {
                using (LMSServices lmsServices = new LMSServices())
                {
                    PickListLine line = lmsServices.Services.GetPickListLine(
                                                            AppLogic.BLRequestCtx,
                                                            AppLogic.Me.SelectedPickListLine.AbsEntry,
                                                            AppLogic.Me.SelectedPickListLine.LineNumber,
                                                            AppLogic.Me.Employee.BranchId);

                    // First throws if the server line is no longer in the cached list.
                    var pickListLine = AppLogic.SelectedPickList.Lines.First(x => x.LineNumber == line.LineNumber);

                    // The cached object is updated field by field rather than replaced, so
                    // AppLogic.Me.SelectedPickListLine and the other holders of this object keep
                    // pointing at current data.
                    pickListLine.PickedQuantity = line.PickedQuantity;
                    pickListLine.PlannedQuantity = line.PlannedQuantity;
                    pickListLine.ReleasedQuantity = line.ReleasedQuantity;
                    pickListLine.Status = line.Status;
                    // The line's rows are replaced by the server's list. OnReload then rebuilds
                    // myPickListLineSBBs from these rows, so the old row objects drop out of the
                    // display.
                    pickListLine.SerBatBins = line.SerBatBins;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the displayed rows in fixed steps: fetch the lines (or quick-refresh one),
        /// flatten their rows while copying parent data, drop empty unbinned rows, merge serials,
        /// fill missing units, drop rows with nothing picked or released, drop rows with no planned
        /// quantity, apply the streamlined bin filter, remove dummy rows and fill the screen.
        /// onActivation true lets the fill move the selection; false keeps it unless this is still
        /// the first activation.
        /// </summary>
        public void OnReload(bool onActivation)
        {
            // Every user action restarts the logout timer, as do the other handlers.
            AppLogic.Me.LogoutTimerReset();
            // With no server connection the method returns before touching any state, so the
            // screen keeps its old rows.
            if ( !IsServerConnectionAlive() )
            {
                return;
            }
            #region remember line focus data
            string itemCode = null;
            string batchNumber = null;
            string serialNumber = null;
            // Starts at int.MinValue, the same value this code sends as the bin number when no bin
            // is chosen.
            int binInternalNumber = int.MinValue;
            bool isWarehouseBinManaged = false;
            if (AppLogic.Me.SelectedPickListLine != null)
            {
                // The flag is computed from the selected line's warehouse and passed to both focus
                // calls, so the row is read and found again the same way.
                isWarehouseBinManaged = GetWarehouse(AppLogic.Me.SelectedPickListLine.WarehouseCode).BinActivated;
            }
            Screen.TryGetDataRepeaterFocused(out itemCode, out batchNumber, out serialNumber, out binInternalNumber, isWarehouseBinManaged);
            #endregion

            try
            {
                ((MelneTor.Screens.ILMSScreen)Screen).SetCursorToWait();

                using (LMSServices lmsServices = new LMSServices())
                {
                    // Stays null after a full load. Otherwise it holds the quick-refreshed line
                    // number, which is passed to FillPickListLines.
                    int? updatedLineNumber = null;

                    // Quick mode refreshes only the selected line in place; otherwise every line
                    // is reloaded with its serial, batch and bin rows.
                    if (QuickModeUpdateLine())
                    {
                        updatedLineNumber = AppLogic.Me.SelectedPickListLine.LineNumber;
                    }
                    else
                    {
                        AppLogic.SelectedPickList.Lines = lmsServices.Services.GetPickListLinesWithSBBs(
                          AppLogic.BLRequestCtx, AppLogic.SelectedPickList.AbsEntry, AppLogic.Me.Employee.BranchId);
                    }

                    myHasCustomVisualOrder = AppLogic.SelectedPickList.Lines.Any(line => line.VisualOrder > 0);

                    #region Create Screen Data

                    List<PickListLineSerBatBin> normalizedPickListLines = new List<PickListLineSerBatBin>();

                    #region Normalize Line Data (normalize required information from the lines into the SBBs)
                    foreach (var pickListLine in AppLogic.SelectedPickList.Lines)
                    {
                        // A line without any rows adds nothing to the list, so it can be neither
                        // shown nor selected on this screen.
                        if (pickListLine.SerBatBins != null && pickListLine.SerBatBins.Count > 0)
                        {
                            foreach (var sbb in pickListLine.SerBatBins)
                            {
                                // The parent's base type, order entry and order row are stamped
                                // onto each row. Rows created later by speed picks copy these
                                // fields from another row of the same line.
                                sbb.BaseObjectTypeTrans = pickListLine.BaseObjectType;
                                sbb.OrderEntryTrans = pickListLine.OrderEntry;
                                sbb.OrderRowTrans = pickListLine.OrderRow;
                                normalizedPickListLines.Add(sbb);
                            }
                        }
                    }
                    #endregion

                    // Example for the removal below: with two quantity decimals, picked 0.004 and
                    // released 0 both round to 0.00, so an unbinned row in a bin-activated
                    // warehouse is dropped.
                    var warehouses = GetWarehouses();
                    // Drops rows of bin-activated warehouses that have no bin and nothing picked
                    // or released after rounding to the configured decimals. Single throws if a
                    // row's warehouse is absent from the list or listed twice.
                    normalizedPickListLines.RemoveAll(sbb => warehouses.Single(wh => wh.WarehouseCode == sbb.WarehouseCode).BinActivated
                                                             &&
                                                             string.IsNullOrEmpty(sbb.BinCode)
                                                             &&
                                                             Math.Round(sbb.PickedQuantity, AppLogic.Configuration.DecimalPlacesQuantities) == 0.00m
                                                             &&
                                                             Math.Round(sbb.ReleasedQuantity, AppLogic.Configuration.DecimalPlacesQuantities) == 0.00m
                                                  );
                    

                    // Serial rows are merged per item and bin, so later code sees merged rows
                    // whose individual serials sit in MergedSerBatBins.
                    myPickListLineSBBs = PickListLineSerBatBin.MergeSerialsByItemCodeAndBinLocation(normalizedPickListLines);

                    // Rows that arrive without a unit take the item's inventory unit name, so the
                    // display always has a unit to show.
                    foreach (var sbb in myPickListLineSBBs)
                    {
                        var line = this.GetPickListLineForSBB(sbb);
                        if (string.IsNullOrEmpty(sbb.UoM))
                        {
                            sbb.UoM = line.Item.InventoryUoMName;
                        }
                    }

                    // Rows without a bin take picked plus released from the parent line, since the
                    // line carries the totals for non-bin warehouses; rows with nothing picked or
                    // released are removed.
                    myPickListLineSBBs = myPickListLineSBBs.Where(sbb =>
                    {
                        decimal quantity;
                        // Example: an unbinned row whose line has picked 0 and released 4 stays,
                        // even when the row's own quantities are 0.
                        if (string.IsNullOrEmpty(sbb.BinCode))
                        {
                            var line = this.GetPickListLineForSBB(sbb);
                            quantity = line.PickedQuantity + line.ReleasedQuantity;
                        }
                        else
                        {
                            quantity = sbb.PickedQuantity + sbb.ReleasedQuantity;
                        }
                        // Quantity is rounded through QuantityFormat before the test, so a residue
                        // such as 0.0001 that displays as zero counts as zero and the row is
                        // dropped.
                        return decimal.Parse(quantity.ToString(QuantityFormat)) > 0;
                    })
                    .ToList();

                    // Rows with no planned quantity (after display rounding) are dropped; for rows
                    // without a bin the parent line's planned quantity decides.
                    myPickListLineSBBs = myPickListLineSBBs.Where(sbb =>
                    {
                        return decimal.Parse((string.IsNullOrEmpty(sbb.BinCode) ? this.GetPickListLineForSBB(sbb).PlannedQuantity : sbb.PlannedQuantity).ToString(QuantityFormat)) > 0;
                    }).
                    ToList();

                    // In streamlined mode without allocation change, only rows of the chosen bin,
                    // or of the chosen non-bin warehouse, stay in the list.
                    if (AppLogic.Configuration.StreamlinedPickingEnabled && !AppLogic.Configuration.PickingAllowAllocationChange)
                    {
                        if (AppLogic.PickListSelectedBinlocation != null)
                        {
                            myPickListLineSBBs.RemoveAll(sbb => sbb.BinCode != AppLogic.PickListSelectedBinlocation.BinLocationCode);
                        }
                        else if (AppLogic.SelectedWarehouse != null && !AppLogic.SelectedWarehouse.BinActivated)
                        {
                            myPickListLineSBBs.RemoveAll(sbb => sbb.WarehouseCode != AppLogic.SelectedWarehouse.WarehouseCode);

                        }
                    }

                    // The old value is saved and restored around filling, because filling the list
                    // raises focus events; only a later reload, not activation or the first load,
                    // blocks them from changing the selected line.
                    var preventFocusChange = PreventFocusChange;
                    PreventFocusChange = (!onActivation) && (!myFirstActivation);
                    
                    // Dummy rows are removed just before the fill, after all filters, so none of
                    // them reaches the screen.
                    RemoveNotNeededDummyLines();
                    
                    Screen.FillPickListLines(myPickListLineSBBs, updatedLineNumber, myHasCustomVisualOrder);

                    PreventFocusChange = preventFocusChange;

                    // Runs after the fill, so the bin field text matches the rows now shown.
                    Screen.SetBinTextToBinOrItem();
                    #endregion

                    // The first non-closed line serves as the reference type for the check below.
                    var firstLine = AppLogic.SelectedPickList.Lines.FirstOrDefault(line => line.Status != VVPickStatus.VVPickStatusEnum.Closed);
                    // The open type is set only when every non-closed line shares one base object
                    // type; mixed types or an all-closed list give null, which hides the deliver
                    // button and blocks posting.
                    myOpenTypes = firstLine != null && AppLogic.SelectedPickList.Lines.All(line => line.BaseObjectType == firstLine.BaseObjectType || line.Status == VVPickStatus.VVPickStatusEnum.Closed)
                        ? firstLine.BaseObjectType
                        : (VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum?)null;

                    // Runs after myOpenTypes is set, because the caption and visibility depend on
                    // it.
                    SetDeliverButton();
                }
            }
            catch (Exception ex)
            {
                // A failure is reported here and not rethrown. The focus restore and streamlined
                // layout below still run, using whatever rows the list held before.
                AppLogic.HandleException(ex);
            }
            finally
            {
                // The cursor is reset on every path, including the early exits of the try block
                // and failures.
                TrySetCursorToDefault();
            }

            #region Remember line focus

            // Focus details were read before the lines were replaced, so the same row can be found
            // again by item, batch, serial and bin.
            if (AppLogic.Me.SelectedPickListLine != null && AppLogic.Configuration.KeepFocusOnPreparedLine)
            {
                Screen.TrySetDataRepeaterFocused(itemCode, batchNumber, serialNumber, binInternalNumber, isWarehouseBinManaged);
            }

            #endregion

            #region Apply streamlined layout

            if (AppLogic.Configuration.StreamlinedPickingEnabled)
            {
                // With all rows in one warehouse and no bin management, that warehouse becomes the
                // streamlined target; with one bin code among the rows, that bin becomes the
                // target.
                if (myPickListLineSBBs.GroupBy(t => t.WarehouseCode).Count() == 1 && !isWarehouseBinManaged)
                {
                    AppLogic.SelectedWarehouse = GetWarehouse(myPickListLineSBBs[0].WarehouseCode);
                }

                // The bin case uses the flag computed from the selected line at the start, not
                // from the rows themselves.
                if (isWarehouseBinManaged)
                {
                    if (myPickListLineSBBs.GroupBy(t => t.BinCode).Count() == 1)
                    {
                        AppLogic.PickListSelectedBinlocation = GetBinLocation(myPickListLineSBBs[0].BinCode);
                    }
                }
            }
            // Runs after any target warehouse or bin has been chosen above, so StreamLinedPicking
            // sees the new target.
            Screen.SetStreamlinedLayout(StreamLinedPicking);

            #endregion
        }

        /// <summary>
        /// Fills one row's display fields: location text, item, line labels, picked and target
        /// quantity in the line's unit, status text with its sort key, and base type. It must run
        /// before OrderForSpeedPicking sorts, because StatusForOrdering is set only here.
        /// </summary>
        public void SetUIDetails(PickListLineSerBatBin row)
        {
            var line = GetPickListLineForSBB(row);

            // Unbinned rows show a warehouse label and code in place of a bin code.
            row.UIBinCode = (string.IsNullOrEmpty(row.BinCode) ? VelmeDor.L.WarehouseShort + ": " + row.WarehouseCode : row.BinCode);
            row.UIItem = row.ItemCode + " * " + row.ItemName;
            // UILineNumber shows the visual order, while UIDocLineNumber shows the document line
            // number.
            row.UILineNumber = VelmeDor.L.LineNumShort + row.VisualOrder;
            row.UIDocLineNumber = VelmeDor.L.LineNumShort + row.LineNumber;
            // Only batch rows show a batch number; for every other row the field is left as it
            // was.
            if (row.ManagementMethod == VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.Batches)
            {
                row.UIBatchNumber = row.BatchNumber;
            }

            decimal pickedQuantity;
            decimal quantity;

            // A row counts as selected when line, item and warehouse match and the bins match,
            // with null and empty bin codes treated as equal. Because SelectedPickListLineSBB
            // falls back to the first row, with no selection the rows matching the first row also
            // use the multiplier path.
            if (SelectedPickListLineSBB != null &&
                row.LineNumber == SelectedPickListLineSBB.LineNumber &&
                row.ItemCode == SelectedPickListLineSBB.ItemCode &&
                row.WarehouseCode == SelectedPickListLineSBB.WarehouseCode &&
                ((string.IsNullOrEmpty(row.BinCode) && string.IsNullOrEmpty(SelectedPickListLineSBB.BinCode)) ||
                 (row.BinCode == SelectedPickListLineSBB.BinCode)))
            {
                // For the selected row the quantities are converted from inventory units with the
                // unit multiplier; the other rows divide by ItemsPerUnit, or by 1 when the item
                // has no UoM group (UoMGroup < 0). Example: picked 24 with 12 per unit shows 2.
                var multiplier = GetFromInventoryQtyMultiplier(line.Item, line.UoM);
                pickedQuantity = row.PickedQuantity * multiplier;
                // Dummy rows show a target of 0; serial rows use the planned quantity, since
                // picking a serial moves released into picked.
                quantity = row.IsDummy ? 0 : (!string.IsNullOrEmpty(row.SerialNumber) ? row.PlannedQuantity * multiplier : (row.PickedQuantity + row.ReleasedQuantity) * multiplier);
            }
            else
            {
                decimal itemsPerUnit = ((line.Item.UoMGroup >= 0) ? line.ItemsPerUnit : 1.0m);
                // Plain rows without a bin show the line's picked total, because their own row
                // carries no per-bin figure.
                pickedQuantity = ((string.IsNullOrEmpty(row.BinCode) && !line.Item.ManageBatchNumbers && !line.Item.ManageSerialNumbers ? line.PickedQuantity : row.PickedQuantity) / itemsPerUnit);
                // Example: a plain row with picked 6 and released 18 at 12 items per unit shows
                // 0.5 picked against a target of 2.
                quantity = row.IsDummy ? 0 : (!string.IsNullOrEmpty(row.SerialNumber) ? row.PlannedQuantity / itemsPerUnit : (row.PickedQuantity + row.ReleasedQuantity) / itemsPerUnit);
            }

            // Items with a unit group show the line's unit; those without one (UoMGroup below 0)
            // show the inventory unit name.
            string uom = line.Item.UoMGroup >= 0 ? line.UoM : line.Item.InventoryUoMName;

            // Example: picked 2 and target 5 give "2 / 5" followed by the unit, each number
            // formatted with QuantityFormat.
            row.UIQuantityDetails = pickedQuantity.ToString(QuantityFormat) + " / " + quantity.ToString(QuantityFormat) + " " + uom;

            // Only PartiallyPicked maps to picked and only Released maps to open; every other line
            // status is shown as closed.
            var lineType = line.Status == VVPickStatus.VVPickStatusEnum.PartiallyPicked
                       ? VelmeDor.L.Picked
                       : (line.Status == VVPickStatus.VVPickStatusEnum.Released ||
                          line.Status == VVPickStatus.VVPickStatusEnum.Released)
                             ? VelmeDor.L.Open
                             : VelmeDor.L.Closed;

            // The row's own status is mapped the same way as the line's.
            var sbbType = (row.Status == VVPickStatus.VVPickStatusEnum.PartiallyPicked)
                               ? VelmeDor.L.Picked
                               : (row.Status == VVPickStatus.VVPickStatusEnum.Released ||
                                  row.Status == VVPickStatus.VVPickStatusEnum.Released)
                                     ? VelmeDor.L.Open
                                     : VelmeDor.L.Closed;

            string statusString;
            // The most closed state wins, line before row: closed, then picked, then open.
            if (lineType == VelmeDor.L.Closed)
            {
                statusString = lineType;
            }
            else if (sbbType == VelmeDor.L.Closed)
            {
                statusString = sbbType;
            }
            else if (lineType == VelmeDor.L.Picked)
            {
                statusString = lineType;
            }
            else if (sbbType == VelmeDor.L.Picked)
            {
                statusString = sbbType;
            }
            else
            {
                statusString = VelmeDor.L.Open;
            }

            // StatusForOrdering sorts open rows first ("0"), then picked ("1"), then closed ("2"),
            // as an ordinal string sort.
            if (statusString == VelmeDor.L.Open)
            {
                row.StatusForOrdering = "0";
            }
            else if (statusString == VelmeDor.L.Picked)
            {
                row.StatusForOrdering = "1";
            }
            else if (statusString == VelmeDor.L.Closed)
            {
                row.StatusForOrdering = "2";
            }

            row.UIStatusString = statusString;

            // Base object types not listed in GetBaseType leave this field null.
            row.UIBaseType = GetBaseType(line);
        }

        #region GetBaseType

        /// <summary>
        /// Maps the four known base object types to their short labels and returns null for any
        /// other type.
        /// </summary>
        private string GetBaseType(PickListLine line)
        {
            if (line.BaseObjectType == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.SalesOrder)
            {
                return VelmeDor.L.SalesOrderVeryShort;
            }
            else if (line.BaseObjectType == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.Invoice)
            {
                return VelmeDor.L.ReserveInvoiceVeryShort;
            }
            else if (line.BaseObjectType == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.ProductionOrder)
            {
                return VelmeDor.L.ProductionOrderVeryShort;
            }
            else if (line.BaseObjectType == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.StockTransferRequest)
            {
                return VelmeDor.L.StockTransferRequestVeryShort;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Applies the picks in LastPicks to the cached rows without a server call, refreshes their
        /// display fields, sorts, searches for the first unpicked row at or after the old focus and
        /// fills the screen. The rows and their parent lines are changed in place, so the cached
        /// data runs ahead of the server until the next full reload.
        /// </summary>
        private void FillDataRepeaterSpeed()
        {
            // If no unpicked row is found at or after the last focus, the earlier focus index is
            // kept.
            int focusedIdx = myFocusedIdx;
            if (myPickListLineSBBs != null && LastPicks != null && LastPicks.Count > 0)
            {
                // Each pick is merged by its own kind; serial picks change merged serial entries,
                // while other picks change whole rows.
                foreach (SpeedPickingData pick in LastPicks)
                {
                    if (pick.ManagedBySerial)
                    {
                        AddSerialPickToList(myPickListLineSBBs, pick);
                    }
                    else
                    {
                        AddNonSerialPickToList(myPickListLineSBBs, pick);
                    }
                }

                // Every row is refreshed, not only the changed ones, because a pick can change the
                // parent line's status, which every row of that line displays.
                foreach (PickListLineSerBatBin sbb in myPickListLineSBBs)
                {
                    SetUIDetails(sbb);
                }
                
                // Sorting runs before the scan for the next unpicked row, because that scan relies
                // on the sorted order.
                OrderForSpeedPicking();

                // The search tests only PickedQuantity, unlike the status checks OnActivate uses
                // in sequential mode.
                for (int i = myFocusedIdx; i < myPickListLineSBBs.Count; i++)
                {
                    if (myPickListLineSBBs[i].PickedQuantity == 0)
                    {
                        focusedIdx = i;                                              
                        break;
                    }
                }
            }
            
            // This also runs when there were no picks, so the list is filtered and sorted every
            // time before it is shown.
            OrderForSpeedPicking();

            // In sequential mode after a posted pick, OnActivate re-sorts and fills the screen
            // itself, so filling here is skipped.
            if (AppLogic.Configuration.SequentialPickingEnabled && LastPickPosted)
            {
                return;
            }
            
            RemoveNotNeededDummyLines();
            Screen.FillDataRepeaterSpeedMode(myPickListLineSBBs, focusedIdx);
        }

        /// <summary>
        /// Dummy rows with no bin and no batch or serial management carry no information for the
        /// user and are removed before each display.
        /// </summary>
        private void RemoveNotNeededDummyLines()
        {
            // myPickListLineSBBs must not be null here, because RemoveAll is called on it
            // directly.
            myPickListLineSBBs.RemoveAll(sbb=>
            
                 sbb.ManagementMethod == VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.Unknown
                && sbb.IsDummy && string.IsNullOrEmpty(sbb.BinCode)
                );
        }

        /// <summary>
        /// Mirrors one non-serial speed pick into the cached rows. The target row, at the new bin
        /// and batch, gains picked quantity and loses released. If the stock came from another
        /// allocation, the committed row, at the old bin and batch, loses planned and released
        /// quantity. When no committed row matches, nothing is reduced.
        /// </summary>
        private void AddNonSerialPickToList(List<PickListLineSerBatBin> list, SpeedPickingData pick)
        {
            #region Increment the picked qty for the already existing sbb
            bool addCommittedToSBB = false;

            // SingleOrDefault throws if two rows match the same line, row number, bin and batch.
            PickListLineSerBatBin existingRow = list.SingleOrDefault(sbb =>
                sbb.AbsEntry == pick.PickListAbsEntry &&
                sbb.LineNumber == pick.PickListLineNum &&
                sbb.PK2LineNum == pick.PickListSBBLineNum &&
                sbb.BinInternalNumber == pick.NewBinNum &&
                sbb.ManagementMethod != VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.SerialNumbers &&
                (sbb.ManagementMethod != VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.Batches || sbb.BatchNumber == pick.NewSerialBatch)
                );

            // Any row of the same line is taken only as a source for the base type and order
            // fields of a new row.
            PickListLineSerBatBin row = list.FirstOrDefault(l =>
                    l.AbsEntry == pick.PickListAbsEntry &&
                    l.LineNumber == pick.PickListLineNum);

            if (existingRow != null)
            {
                var line = this.GetPickListLineForSBB(existingRow);

                // These line totals change only when the target row already exists; a newly added
                // row leaves the line's picked quantity as it was.
                line.PickedQuantity += pick.PickedQty;
                line.ReleasedQuantity -= pick.PickedQty;

                existingRow.PickedQuantity += pick.PickedQty;

                // When the target row had no released quantity, the pick moved stock from another
                // allocation, so the row that held the commitment must be reduced.
                if (existingRow.ReleasedQuantity == 0)
                {
                    addCommittedToSBB = true;
                }
                else
                {
                    // Example: released 5 and a pick of 2 leave 3; a pick of 5 leaves 0, and the
                    // row turns partially picked.
                    existingRow.ReleasedQuantity -= pick.PickedQty;
                    if (existingRow.ReleasedQuantity <= 0)
                    {
                        existingRow.Status = VVPickStatus.VVPickStatusEnum.PartiallyPicked;
                    }
                }
            }
            else
            {
                // The pick went to a bin or batch not listed yet, so a partially picked row with
                // planned equal to picked is added; its commitment is taken from the old bin and
                // batch.
                existingRow = new PickListLineSerBatBin();
                existingRow.AbsEntry = pick.PickListAbsEntry;
                if (row != null)
                {
                    existingRow.BaseObjectTypeTrans = row.BaseObjectTypeTrans;
                    existingRow.OrderEntryTrans = row.OrderEntryTrans;
                    existingRow.OrderRowTrans = row.OrderRowTrans;
                }
                existingRow.BatchNumber = (pick.ManagedByBatch) ? pick.NewSerialBatch : null;
                existingRow.BinCode = pick.NewBinCode;
                existingRow.BinInternalNumber = pick.NewBinNum;
                existingRow.ItemCode = pick.ItemCode;
                existingRow.ItemName = pick.ItemName;
                existingRow.LineNumber = pick.PickListLineNum;
                existingRow.ManagementMethod = (pick.ManagedByBatch) ? VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.Batches : ((pick.ManagedBySerial) ? VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.SerialNumbers : VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.Unknown); //pick.ManagedBySerial - converted from bool to enum 
                existingRow.PickedQuantity = pick.PickedQty;
                existingRow.PK2LineNum = pick.PickListSBBLineNum;
                // Planned equals picked, so the new row shows as fully picked and adds no open
                // work.
                existingRow.PlannedQuantity = pick.PickedQty;
                existingRow.ReleasedQuantity = 0;
                existingRow.SerialBatchSysNumber = pick.NewSerialBatchNum;
                existingRow.SerialNumber = (pick.ManagedBySerial) ? pick.NewSerialBatch : null;
                existingRow.Status = VVPickStatus.VVPickStatusEnum.PartiallyPicked;
                existingRow.UoM = pick.UoM;
                existingRow.WarehouseCode = pick.WarehouseCode;
                list.Add(existingRow);
                addCommittedToSBB = true;
            }
            #endregion 

            if (addCommittedToSBB)
            {
                // The committed row is matched on the old bin and batch; its planned and released
                // quantities drop by the amount picked, and so do the line's.
                PickListLineSerBatBin committedSBB =
                    list.SingleOrDefault(sbb => sbb.AbsEntry == pick.PickListAbsEntry && sbb.LineNumber == pick.PickListLineNum && sbb.PK2LineNum == pick.PickListSBBLineNum &&
                                                sbb.BinInternalNumber == pick.OldBinNum && sbb.ManagementMethod != VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.SerialNumbers &&
                                                (sbb.ManagementMethod != VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.Batches || sbb.BatchNumber == pick.OldSerialBatch));

                if (committedSBB != null)
                {
                    var committedLine = this.GetPickListLineForSBB(committedSBB);

                    committedLine.PlannedQuantity -= pick.PickedQty;
                    committedSBB.PlannedQuantity -= pick.PickedQty;

                    committedLine.ReleasedQuantity -= pick.PickedQty;
                    committedSBB.ReleasedQuantity -= pick.PickedQty;
                }
            }
        }

        /// <summary>
        /// Serial version of the merge. A row with merged serials keeps each serial in
        /// MergedSerBatBins, so a pick lowers that row's released quantity and then updates the
        /// matching merged entry or adds a new one. If no row at the new bin has this row number, a
        /// row at that bin is looked up by line alone or created as a placeholder holding one
        /// merged entry, and the commitment is then taken from the old bin and serial.
        /// </summary>
        private void AddSerialPickToList(List<PickListLineSerBatBin> list, SpeedPickingData pick)
        {
            #region Increment the picked qty for the already existing sbb

            bool addCommittedToSBB = false;

            // A row with serial "-1" or no serial is a merged placeholder and matches any scanned
            // serial at that bin.
            PickListLineSerBatBin existingRow = list.SingleOrDefault(sbb =>
                sbb.AbsEntry == pick.PickListAbsEntry &&
                sbb.LineNumber == pick.PickListLineNum &&
                sbb.PK2LineNum == pick.PickListSBBLineNum &&
                sbb.BinInternalNumber == pick.NewBinNum &&
                ((sbb.SerialNumber == pick.NewSerialBatch) || (sbb.SerialNumber == "-1" || string.IsNullOrEmpty(sbb.SerialNumber)))
                );

            // Used only to copy the base type and order fields onto new entries.
            PickListLineSerBatBin row = list.FirstOrDefault(l =>
                    l.AbsEntry == pick.PickListAbsEntry &&
                    l.LineNumber == pick.PickListLineNum);

            if (existingRow != null)
            {
                var line = this.GetPickListLineForSBB(existingRow);

                line.PickedQuantity += pick.PickedQty;
                line.ReleasedQuantity -= pick.PickedQty;

                // Only the released quantity of the matched row changes here; the picked amount is
                // recorded on the merged serial entry below.
                existingRow.ReleasedQuantity -= pick.PickedQty;

                PickListLineSerBatBin mergedSBB = null;
                if (existingRow.MergedSerBatBins != null)
                {
                    // The merged entry must match line, bin and serial, and also the row number
                    // unless the pick carries -1 there, which accepts any row number.
                    mergedSBB = existingRow.MergedSerBatBins.SingleOrDefault(sbb =>
                                    sbb.AbsEntry == pick.PickListAbsEntry &&
                                    sbb.LineNumber == pick.PickListLineNum &&
                                    ((sbb.PK2LineNum == pick.PickListSBBLineNum || pick.PickListSBBLineNum == -1) && sbb.BinInternalNumber == pick.NewBinNum && sbb.SerialNumber == pick.NewSerialBatch));
                }

                if (mergedSBB != null)
                {
                    mergedSBB.PickedQuantity += pick.PickedQty;
                    mergedSBB.ReleasedQuantity -= pick.PickedQty;

                    // The status change happens only when an existing merged entry was updated,
                    // not when a new entry is added.
                    if (existingRow.ReleasedQuantity <= 0)
                    {
                        existingRow.Status = VVPickStatus.VVPickStatusEnum.PartiallyPicked;
                    }
                }
                else
                {
                    if (existingRow.MergedSerBatBins == null)
                    {
                        existingRow.MergedSerBatBins = new List<PickListLineSerBatBin>();
                    }

                    mergedSBB = new PickListLineSerBatBin();
                    mergedSBB.AbsEntry = pick.PickListAbsEntry;
                    if (row != null)
                    {
                        mergedSBB.BaseObjectTypeTrans = row.BaseObjectTypeTrans;
                        mergedSBB.OrderEntryTrans = row.OrderEntryTrans;
                        mergedSBB.OrderRowTrans = row.OrderRowTrans;
                    }
                    mergedSBB.BinCode = pick.NewBinCode;
                    mergedSBB.BinInternalNumber = pick.NewBinNum;
                    mergedSBB.ItemCode = pick.ItemCode;
                    mergedSBB.ItemName = pick.ItemName;
                    mergedSBB.LineNumber = pick.PickListLineNum;
                    mergedSBB.ManagementMethod = VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.SerialNumbers;
                    mergedSBB.PickedQuantity = pick.PickedQty;
                    mergedSBB.PK2LineNum = pick.PickListSBBLineNum;
                    // Planned equals picked, so the new serial entry reads as fully picked.
                    mergedSBB.PlannedQuantity = pick.PickedQty;
                    mergedSBB.ReleasedQuantity = 0;
                    mergedSBB.SerialBatchSysNumber = pick.NewSerialBatchNum;
                    mergedSBB.SerialNumber = pick.NewSerialBatch;
                    mergedSBB.Status = VVPickStatus.VVPickStatusEnum.PartiallyPicked;
                    mergedSBB.UoM = pick.UoM;
                    mergedSBB.WarehouseCode = pick.WarehouseCode;
                    existingRow.MergedSerBatBins.Add(mergedSBB);

                    // A new serial entry takes a commitment only when the bin changed, or when an
                    // old serial was given and differs from the new one.
                    addCommittedToSBB = ((pick.OldBinNum != pick.NewBinNum) || (!string.IsNullOrEmpty(pick.OldSerialBatch) && pick.OldSerialBatch != pick.NewSerialBatch));
                }
            }
            else
            {
                // This second search drops the row-number condition, so a row of another row
                // number at the same bin can take the pick. Two such rows make SingleOrDefault
                // throw.
                existingRow = list.SingleOrDefault(sbb =>
                                    sbb.AbsEntry == pick.PickListAbsEntry &&
                                    sbb.LineNumber == pick.PickListLineNum &&
                                    sbb.BinInternalNumber == pick.NewBinNum &&
                                    ((sbb.SerialNumber == pick.NewSerialBatch) || sbb.SerialNumber == "-1" || string.IsNullOrEmpty(sbb.SerialNumber))
                                  );
                if (existingRow != null)
                {
                    var line = this.GetPickListLineForSBB(existingRow);

                    // A row found this way had no allocation for this pick, so its planned and
                    // picked quantities and the line's planned quantity grow by the picked amount.
                    line.PlannedQuantity += pick.PickedQty;
                    existingRow.PickedQuantity += pick.PickedQty;
                    existingRow.PlannedQuantity += pick.PickedQty;
                }
                else
                {
                    existingRow = new PickListLineSerBatBin();
                    existingRow.AbsEntry = pick.PickListAbsEntry;
                    if (row != null)
                    {
                        existingRow.BaseObjectTypeTrans = row.BaseObjectTypeTrans;
                        existingRow.OrderEntryTrans = row.OrderEntryTrans;
                        existingRow.OrderRowTrans = row.OrderRowTrans;
                    }
                    existingRow.BatchNumber = (pick.ManagedByBatch) ? pick.NewSerialBatch : null;
                    existingRow.BinCode = pick.NewBinCode;
                    existingRow.BinInternalNumber = pick.NewBinNum;
                    existingRow.ItemCode = pick.ItemCode;
                    existingRow.ItemName = pick.ItemName;
                    existingRow.LineNumber = pick.PickListLineNum;
                    existingRow.ManagementMethod = VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.SerialNumbers;
                    existingRow.PickedQuantity = pick.PickedQty;
                    // A merged placeholder row has -1 as its row number, system number and serial;
                    // the real serial is kept in its single merged entry.
                    existingRow.PK2LineNum = -1;
                    existingRow.PlannedQuantity = pick.PickedQty;
                    existingRow.ReleasedQuantity = 0;
                    existingRow.SerialBatchSysNumber = -1;
                    existingRow.SerialNumber = "-1";
                    existingRow.Status = VVPickStatus.VVPickStatusEnum.PartiallyPicked;
                    existingRow.UoM = pick.UoM;
                    existingRow.WarehouseCode = pick.WarehouseCode;

                    var newSBB = new PickListLineSerBatBin();
                    newSBB.AbsEntry = pick.PickListAbsEntry;
                    if (row != null)
                    {
                        newSBB.BaseObjectTypeTrans = row.BaseObjectTypeTrans;
                        newSBB.OrderEntryTrans = row.OrderEntryTrans;
                        newSBB.OrderRowTrans = row.OrderRowTrans;
                    }
                    newSBB.BatchNumber = (pick.ManagedByBatch) ? pick.NewSerialBatch : null;
                    newSBB.BinCode = pick.NewBinCode;
                    newSBB.BinInternalNumber = pick.NewBinNum;
                    newSBB.ItemCode = pick.ItemCode;
                    newSBB.ItemName = pick.ItemName;
                    newSBB.LineNumber = pick.PickListLineNum;
                    newSBB.ManagementMethod = VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.SerialNumbers;
                    newSBB.PickedQuantity = pick.PickedQty;
                    newSBB.PK2LineNum = pick.PickListSBBLineNum;
                    newSBB.PlannedQuantity = pick.PickedQty;
                    newSBB.ReleasedQuantity = 0;
                    newSBB.SerialBatchSysNumber = pick.NewSerialBatchNum;
                    newSBB.SerialNumber = (pick.ManagedBySerial) ? pick.NewSerialBatch : null;
                    newSBB.Status = VVPickStatus.VVPickStatusEnum.PartiallyPicked;
                    newSBB.UoM = pick.UoM;
                    newSBB.WarehouseCode = pick.WarehouseCode;
                    existingRow.MergedSerBatBins = new List<PickListLineSerBatBin>() { newSBB };
                    list.Add(existingRow);
                }
                // Every pick taking this path also takes its commitment from the old allocation.
                addCommittedToSBB = true;
            }
            #endregion

            if (addCommittedToSBB)
            {
                // The && binds tighter than ||, so a row qualifies when it has a serial equal to
                // the old one, or when the pick carries no old serial; in the second case any row
                // at the old bin with this row number matches.
                PickListLineSerBatBin committedSBB =
                    list.SingleOrDefault(sbb => sbb.AbsEntry == pick.PickListAbsEntry && sbb.LineNumber == pick.PickListLineNum &&
                                            (sbb.PK2LineNum == pick.PickListSBBLineNum) && (sbb.BinInternalNumber == pick.OldBinNum) &&
                                            (!string.IsNullOrEmpty(sbb.SerialNumber) && sbb.SerialNumber == pick.OldSerialBatch || string.IsNullOrEmpty(pick.OldSerialBatch))
                                         );
                if (committedSBB != null)
                {
                    var committedLine = this.GetPickListLineForSBB(committedSBB);

                    // The parent line of the committed row loses the picked amount from both
                    // planned and released quantity.
                    committedLine.PlannedQuantity -= pick.PickedQty;
                    committedLine.ReleasedQuantity -= pick.PickedQty;

                    PickListLineSerBatBin mergedSBB = null;
                    if (committedSBB.MergedSerBatBins != null)
                    {
                        // An old serial of "-1" means any merged serial other than the one just
                        // picked takes the reduction.
                        mergedSBB = committedSBB.MergedSerBatBins.
                            FirstOrDefault(sbb => sbb.AbsEntry == pick.PickListAbsEntry && sbb.LineNumber == pick.PickListLineNum &&
                                (sbb.BinInternalNumber == pick.OldBinNum) && (sbb.ManagementMethod == VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.SerialNumbers) &&
                                (sbb.SerialNumber == pick.OldSerialBatch || (pick.OldSerialBatch == "-1" && sbb.SerialNumber != pick.NewSerialBatch))
                            );
                    }

                    if (mergedSBB != null)
                    {
                        // The matched merged serial gives up the amount, and the placeholder row's
                        // own totals are left unchanged.
                        mergedSBB.PlannedQuantity -= pick.PickedQty;
                        mergedSBB.ReleasedQuantity -= pick.PickedQty;
                    }
                    else
                    {
                        // Without a merged entry a row with merged serials also loses the picked
                        // amount, to keep its total in line with its merged entries.
                        if (committedSBB.MergedSerBatBins != null)
                        {
                            committedSBB.PickedQuantity -= pick.PickedQty;
                        }
                        committedSBB.PlannedQuantity -= pick.PickedQty;
                        committedSBB.ReleasedQuantity -= pick.PickedQty;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the pick screen that fits the selected line's kind. It reads
        /// AppLogic.Me.SelectedPickListLine, which OnFocused_Changed sets together with the
        /// selected row. There is no catch here, so an exception from opening a screen reaches the
        /// caller after the cursor is reset.
        /// </summary>
        public void OnPick_Pressed()
        {
            AppLogic.Me.LogoutTimerReset();
            if (!IsServerConnectionAlive())
            {
                return;
            }
            try
            {
                ((MelneTor.Screens.ILMSScreen)Screen).SetCursorToWait();
                if (AppLogic.Me.SelectedPickListLineSBB != null)
                {
                    // A closed line cannot be picked again; batch, serial and plain lines each
                    // open their own pick screen.
                    if (AppLogic.Me.SelectedPickListLine.Status == VVPickStatus.VVPickStatusEnum.Closed)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("PickListLineIsAlreadyClosed"));
                        return;
                    }

                    // Batch is tested before serial, so a line flagged as both opens the batch
                    // screen.
                    if (AppLogic.Me.SelectedPickListLine.IsBatch)
                    {
                        AppLogic.NewPickingLinesPickBatchScreen();
                    }
                    else if (AppLogic.Me.SelectedPickListLine.IsSerial)
                    {
                        AppLogic.NewPickingLinesPickSerialScreen();
                    }
                    else
                    {
                        AppLogic.NewPickingLinesPickNormalScreen();
                    }
                }
                else
                {
                    AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                }
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Clears the prepared quantities of the selected row on the server, mirrors that locally
        /// and reloads. It needs a pick list, a line and a row to be selected.
        /// </summary>
        public void OnClearLine_Pressed()
        {
            AppLogic.Me.LogoutTimerReset();
            // The selection check comes before the real-time check, so the select-a-line message
            // appears even in real-time mode.
            if (AppLogic.SelectedPickList == null || AppLogic.Me.SelectedPickListLine == null || AppLogic.Me.SelectedPickListLineSBB == null)
            {
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            //This function does not work with real-time communication
            if (AppLogic.Configuration.PickingRealTime)
            {
                return;
            }

            if ( !IsServerConnectionAlive() )
            {
                return;
            }

            try
            {
                ((MelneTor.Screens.ILMSScreen)Screen).SetCursorToWait();

                using (LMSServices lmsServices = new LMSServices())
                {
                    // The clear is limited to the selected line, narrowed by the row's warehouse,
                    // bin and batch, and told whether the line uses serial numbers.
                    bool clearAvail = lmsServices.Services.ClearPreparedPickListLine(
                        AppLogic.BLRequestCtx,
                        AppLogic.SelectedPickList.AbsEntry,
                        AppLogic.Me.SelectedPickListLine.LineNumber,
                        AppLogic.Me.SelectedPickListLineSBB.WarehouseCode,
                        AppLogic.Me.SelectedPickListLineSBB.BinInternalNumber,
                        AppLogic.Me.SelectedPickListLineSBB.BatchNumber,
                        AppLogic.Me.SelectedPickListLine.ManageSerialNumbers);

                    // On a false result no local quantity is changed and no reload happens.
                    if (!clearAvail)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotClearPreparedPickListLine"));
                        return;
                    }

                    // The local copies mirror the server clear: picked quantity goes back to
                    // released, so the display is right before the reload.
                    AppLogic.Me.SelectedPickListLine.ReleasedQuantity += AppLogic.Me.SelectedPickListLine.PickedQuantity;
                    AppLogic.Me.SelectedPickListLine.PickedQuantity = 0;

                    AppLogic.Me.SelectedPickListLineSBB.ReleasedQuantity += AppLogic.Me.SelectedPickListLineSBB.PickedQuantity;
                    AppLogic.Me.SelectedPickListLineSBB.PickedQuantity = 0;

                    AppLogic.ShowInformationMessage(AppLogic.TranslateText("PreparedQuantitiesSuccessfullyDeletedForPickListLine"));
                    // Passing false keeps the selection on the cleared row during the fill, unless
                    // this is still the first activation.
                    OnReload(false);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Posts the outstanding picks of the whole list, then the follow-up document for the open
        /// base type: an issue for production, the transfer target screen, or deliveries for
        /// invoices and sales orders. Any failure, including an unsupported type, is passed to
        /// AppLogic.HandleException.
        /// </summary>
        public void OnDeliver_Pressed()
        {
            AppLogic.Me.LogoutTimerReset();

            // Unauthorised employees get no message; the button is normally hidden for them by
            // OnActivate.
            if (!AppLogic.Me.Employee.AutForPickingDelivery)
            {
                return;
            }

            if ( !IsServerConnectionAlive() )
            {
                return;
            }
            try
            {
                ((MelneTor.Screens.ILMSScreen)Screen).SetCursorToWait();

                using (LMSServices lmsServices = new LMSServices())
                {
                    // The custom field values are read once and passed to the pick posting and to
                    // the follow-up posting.
                    var userFields = Screen.Customization_GetFieldValues();

                    //Post remaining picking data
                    lmsServices.Services.SetAndPostMobilePickings(
                        AppLogic.BLRequestCtx,
                        null,
                        AppLogic.SelectedPickList.AbsEntry,
                        int.MinValue,
                        int.MinValue,
                        AppLogic.Me.Employee.EmployeeID,
                        userFields,
                        AppLogic.Me.Employee.BranchId);

                    //Start post of delivery depending on the picklist types

                    List<int> pickEntries = new List<int>() { AppLogic.SelectedPickList.AbsEntry };

                    // A null open type means either every line is closed or the open lines mix
                    // base types; the two messages tell these cases apart.
                    if (myOpenTypes == null)
                    {
                        if (AppLogic.SelectedPickList.Lines.All(line => line.Status == VVPickStatus.VVPickStatusEnum.Closed))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("AllLinesAreClosedForThisPickList"));
                        }
                        else
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("OpenPickListLineTypesMustBeSame"));
                        }
                        return;
                    }

                    if (myOpenTypes == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.ProductionOrder && myOpenTypes != null)
                    {
                        PostIssueForProductions(lmsServices, pickEntries, userFields);
                    }
                    else if (myOpenTypes == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.StockTransferRequest && myOpenTypes != null)
                    {
                        // Transfers do not post here; the target selection screen receives the
                        // entries and field values and continues from there.
                        AppLogic.NewPickingTransferTargetSelectionScreen(pickEntries, userFields);
                    }
                    else if (myOpenTypes == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.Invoice || myOpenTypes == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.SalesOrder)
                    {
                        PostDeliveries(lmsServices, pickEntries, myOpenTypes == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.Invoice, userFields);
                    }
                    else
                    {
                        // Reaching this branch means a single open base type that none of the
                        // branches above handle.
                        throw new Exception("Pick List type not supported: " + myOpenTypes);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                TrySetCursorToDefault();
            }

        }

        /// <summary>
        /// Posts deliveries for the given pick lists and reports their document numbers.
        /// isReserveInvoice is true when the open base type is Invoice. Each created document costs
        /// one extra server call to fetch its number.
        /// </summary>
        private void PostDeliveries(LMSServices lmsServices, List<int> pickEntries, bool isReserveInvoice, Dictionary<string, object> userFields)
        {
            var deliveries = lmsServices.Services.PostDeliveriesForPickLists(AppLogic.BLRequestCtx, pickEntries, AppLogic.Me.Employee.EmployeeID, isReserveInvoice, userFields, AppLogic.Me.Employee.BranchId);

            // A null or empty result only shows a message and leaves the screen and deliver button
            // as they are.
            if (deliveries == null || deliveries.Count == 0)
            {
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("NoDeliveriesHaveBeenCreated"));
            }
            else
            {
                string message = AppLogic.TranslateText("SuccessfullyPostedDeliveries") + ": ";

                foreach (int deliveryDocEntry in deliveries)
                {
                    string docNum = lmsServices.Services.GetDocNumber(AppLogic.BLRequestCtx, deliveryDocEntry, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.Delivery));
                    message += docNum + ", ";
                }

                // Trims the trailing ", " after the last document number.
                if (message.Length > 1)
                {
                    message = message.Substring(0, message.Length - 2);
                }
                AppLogic.ShowInformationMessage(message);

                // The configuration decides whether the screen stays open with the deliver button
                // hidden, or closes.
                if (AppLogic.Configuration.DontCloseScreenAfterPickingDelivery)
                {
                    Screen.HideDeliverButton();
                }
                else
                {
                    Screen.CloseScreen();
                }
            }
        }

        /// <summary>
        /// Same flow as PostDeliveries, but it posts issues for production and reads their numbers
        /// as issue documents.
        /// </summary>
        private void PostIssueForProductions(LMSServices lmsServices, List<int> pickEntries, Dictionary<string, object> userFields)
        {
            var issuesForProductions = lmsServices.Services.PostIssueForProductionsForPickLists(AppLogic.BLRequestCtx, pickEntries, AppLogic.Me.Employee.EmployeeID, userFields, AppLogic.Me.Employee.BranchId);

            if (issuesForProductions == null || issuesForProductions.Count == 0)
            {
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("NoIssueForProductionsHaveBeenCreated"));
            }
            else
            {
                string message = AppLogic.TranslateText("SuccessfullyPostedIssueForProductions") + ": ";

                foreach (int docEntry in issuesForProductions)
                {
                    string docNum = lmsServices.Services.GetDocNumber(AppLogic.BLRequestCtx, docEntry, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.IssueForProduction));
                    message += docNum + ", ";
                }

                // Trims the trailing ", " in the same way as for deliveries.
                if (message.Length > 1)
                {
                    message = message.Substring(0, message.Length - 2);
                }
                AppLogic.ShowInformationMessage(message);

                if (AppLogic.Configuration.DontCloseScreenAfterPickingDelivery)
                {
                    Screen.HideDeliverButton();
                }
                else
                {
                    Screen.CloseScreen();
                }
            }
        }

        public void OnBack_Pressed()
        {
            // Leaving clears the speed picks and every selection, so the next screen starts fresh.
            LastPicks = new List<SpeedPickingData>();
            AppLogic.Me.LogoutTimerReset();
            AppLogic.Me.SelectedBatchNumber = null;
            AppLogic.Me.SelectedPickListLineSBB = null;
            AppLogic.Me.SelectedPickListLine = null;
            // Clearing the decoded barcode also makes the next scan of the same code validate
            // again instead of being skipped.
            AppLogic.Me.BarCodeDecoded = null;
            ((MelneTor.Screens.ILMSScreen)Screen).CloseScreen();
        }

        /// <summary>
        /// Reads a scanned or typed code in this order: in streamlined mode, a batch or serial for
        /// the selected line; then a bin location; then an item through barcode decoding. Each path
        /// ends with a filter, a selection, a pick or an error message, and failures are passed to
        /// AppLogic.HandleException.
        /// </summary>
        public void OnTextBinCode_Validating(string code)
        {
            AppLogic.Me.LogoutTimerReset();
            // The same code as the last decoded barcode is skipped, to stop a second validation of
            // one scan.
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(code))
            {
                return;
            }
            try
            {
                // The old decode is dropped at once, so a code that fails below cannot block the
                // next scan of the same text.
                AppLogic.Me.BarCodeDecoded = null;

                // An empty code resets the filter and the bin field and ends the validation.
                if (string.IsNullOrEmpty(code))
                {
                    Screen.ClearFilter();
                    Screen.ClearBinCode();
                    return;
                }

                string newBatchNumber = null;
                // In streamlined mode a scan on a batch or serial line is first read as a batch or
                // serial to pick; only if that fails is it treated as a bin or an item.
                if (StreamLinedPicking && (AppLogic.Me.SelectedPickListLine != null) && AppLogic.Me.SelectedPickListLine.IsBatch)
                {
                    // If no batch is found, the code falls through to the serial check and then to
                    // the bin and item lookups.
                    newBatchNumber = FindBatchNumber(code);
                    if (newBatchNumber != null)
                    {
                        StreamLinedPick(newBatchNumber, null);
                        return;
                    }
                }

                string newSerialNumber = null;
                if (StreamLinedPicking && (AppLogic.Me.SelectedPickListLine != null) && AppLogic.Me.SelectedPickListLine.IsSerial)
                {
                    newSerialNumber = FindSerialNumber(code);
                    if (newSerialNumber != null)
                    {

                        bool serialQuantityPicked = false;
                        // The check runs over the line's original rows rather than the merged
                        // display rows; any row with this serial and picked quantity counts.
                        foreach (var sbb in AppLogic.Me.SelectedPickListLine.SerBatBins)
                        {
                            if (sbb.SerialNumber == newSerialNumber && sbb.PickedQuantity > 0)
                            {
                                serialQuantityPicked = true;
                            }
                        }

                        // A positive quantity needs an unpicked serial and a negative one, to undo
                        // a pick, needs a picked serial; every other case shows an error.
                        if ((StreamLinedQuantity > 0 && !serialQuantityPicked)
                            || (StreamLinedQuantity < 0 && serialQuantityPicked))
                        {
                            StreamLinedPick(null, newSerialNumber);
                        }
                        else
                        {
                            if (serialQuantityPicked)
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyScanned", newSerialNumber));
                            }
                            else
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberUnavailable", newSerialNumber));
                            }
                            Screen.ClearBinCode();
                        }
                        return;
                    }
                }

                // A code that names a bin location skips the item path entirely.
                BinLocation binLocation = GetBinLocation(code);
                if (binLocation == null)
                {
                    Item item;
                    bool found = false;

                    // The decode is stored, so validating the same item code again returns early
                    // at the top.
                    AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);

                    #region get item from BarCodeDecoded
                    // A false result means the user must choose the item on another screen, so
                    // processing stops here.
                    if (!GetItem(out item, null))
                    {
                        ItemScreenRequested = true;
                        return;
                    }

                    // A null item leaves found false, and the error below names the raw code.
                    if (item != null)
                    {
                        // With several lines of the same item, the first one in list order becomes
                        // the selected line.
                        foreach (PickListLine line in AppLogic.SelectedPickList.Lines)
                        {
                            if (line.ItemCode == item.ItemCode)
                            {
                                AppLogic.Me.SelectedPickListLine = line;
                                found = true;
                                break;
                            }
                        }

                        if (found)
                        {
                            Screen.SelectOrFilterByBinOrItemCode(null, item.ItemCode, AppLogic.Me.BarCodeDecoded.BatchNumber, AppLogic.Me.BarCodeDecoded.SerialNumber, myPickListLineSBBs, myHasCustomVisualOrder);
                            #region get PickListLine SelectedUoMGroupDetails
                            UoM barCodeUoM;
                            // When the barcode belongs to a particular unit, that unit's group
                            // details are remembered. StreamLinedPick later replaces them with the
                            // line's own unit.
                            BarCodeExistsForItem(item, code, out barCodeUoM);
                            if (barCodeUoM != null)
                            {
                                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(barCodeUoM.AbsEntry);
                            }
                            #endregion
                            if (!StreamLinedPicking)
                            {
                                if (myPickListLineSBBs != null)
                                {
                                    // Without streamlining, the pick screen opens at once only
                                    // when exactly one open or released row has the item.
                                    if (myPickListLineSBBs.Count(sbb =>
                                        sbb.ItemCode == item.ItemCode &&
                                        (sbb.Status == VVPickStatus.VVPickStatusEnum.Released || sbb.Status == VVPickStatus.VVPickStatusEnum.Released)) == 1)
                                    {
                                        OnPick_Pressed();
                                    }
                                }
                            }
                            else
                            {
                                // Streamlined batch and serial lines still wait for a batch or
                                // serial scan, so only plain items are picked right away.
                                if (!(AppLogic.Me.SelectedPickListLine.IsBatch) && !(AppLogic.Me.SelectedPickListLine.IsSerial))
                                {
                                    StreamLinedPick(null, null);
                                }
                            }

                            // The bin field shows the item code and name, so it reflects what the
                            // scan selected.
                            Screen.SetBinLocation(item.ItemCode + (!string.IsNullOrEmpty(item.ItemName) ? " * " + item.ItemName : string.Empty));
                            return;
                        }
                    }
                    #endregion
                    if (!found)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationOrItemNotFound", item != null ? item.ItemCode : code));
                        Screen.ClearBinCode();
                        Screen.ClearSelection();

                        // Both selections are cleared, so the pick and clear actions ask for a
                        // line until a new row is focused.
                        AppLogic.Me.SelectedPickListLine = null;
                        AppLogic.Me.SelectedPickListLineSBB = null;

                        Screen.FocusOnBinCode();
                        return;
                    }
                }

                Screen.SetBinLocation(binLocation.BinLocationCode + (!string.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : string.Empty));

                bool binContained = false;
                // The search covers the lines' original rows, so a bin whose rows were filtered
                // out of the display still counts as contained.
                foreach (PickListLine line in AppLogic.SelectedPickList.Lines)
                {
                    if (line.SerBatBins != null && line.SerBatBins.Any(serBatBin => serBatBin.BinCode == binLocation.BinLocationCode))
                    {
                        binContained = true;
                        break;
                    }
                }

                if (binContained)
                {
                    Screen.SelectOrFilterByBinOrItemCode(binLocation.BinLocationCode, null, null, null, myPickListLineSBBs, myHasCustomVisualOrder);
                }
                else
                {
                    AppLogic.ShowInformationMessage(AppLogic.TranslateText("BinLocationIDNotFoundInList", code));
                    Screen.ClearBinCode();
                    Screen.FocusOnBinCode();
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Posts one pick at once: it checks the open quantity, converts the entered quantity,
        /// checks the released quantity, sends the chosen bin as the source and the selected row's
        /// bin as the allocated bin, then reloads through AddPickToMyPicks. Every caller checks
        /// StreamLinedPicking first, so either a warehouse or a bin location is chosen when this
        /// runs.
        /// </summary>
        private void StreamLinedPick(string batchNumber, string serialNumber)
        {
            // With no warehouse chosen the open quantity comes from the selected row (bin case);
            // otherwise from the whole line.
            myOpenQuantity = AppLogic.SelectedWarehouse == null ?
                AppLogic.Me.SelectedPickListLineSBB.PlannedQuantity - AppLogic.Me.SelectedPickListLineSBB.PickedQuantity :
                AppLogic.Me.SelectedPickListLine.PlannedQuantity - AppLogic.Me.SelectedPickListLine.PickedQuantity;

            // The open quantity is stored before the connection check, so it is updated even when
            // the method returns here.
            if (!IsServerConnectionAlive())
            {
                return;
            }

            try
            {
                ((MelneTor.Screens.ILMSScreen)Screen).SetCursorToWait();

                # region Set Destination Data

                // Example: a row with planned 5 and picked 2 gives 3 and passes; an overpicked row
                // reads as 0 and is refused.
                if (OpenQuantity == 0)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("OpenQuantityIsZero"));
                    return;
                }

                // The line's own unit replaces any unit remembered from the barcode, and the
                // conversion below uses it.
                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(AppLogic.Me.SelectedPickListLine.Item.UoMGroup, AppLogic.Me.SelectedPickListLine.UoM);
                
                // Serial picks always move one unit, with the sign of the entered quantity, so -3
                // gives -1. Other quantities are converted to inventory units and rounded. A zero
                // entry makes the serial division 0/0, which is NaN.
                decimal quantity = AppLogic.Me.SelectedPickListLine.IsSerial ? SerialQuantity * (decimal)(Math.Abs(StreamLinedQuantity) / StreamLinedQuantity) : Math.Round(SelectedUoMToInventoryUoM(AppLogic.Me.SelectedPickListLine.ItemCode, (decimal)StreamLinedQuantity), Util.NFI.NumberDecimalDigits);
                
                if (quantity == 0)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PickedQuantityIsZero"));
                    return;
                }

                #region Check if having enough released qty
                // Under forced allocation, or when allocation change is off, only the line's own
                // released quantity can cover the pick; otherwise the released total of the whole
                // list can.
                if (AppLogic.Configuration.PickingForceAllocatedBins || !myAllowAllocationChange)
                {
                    // Example: released 3 and quantity 5 give -2, so a warning is shown. A
                    // negative quantity that undoes a pick always passes, because subtracting it
                    // raises the result.
                    if (AppLogic.Me.SelectedPickListLine.ReleasedQuantity - quantity < 0)
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsReleasedQuantity", AppLogic.Me.SelectedPickListLine.ReleasedQuantity));
                        return;
                    }
                }
                else
                {
                    // The released total is taken over all lines of the list, so another line's
                    // released stock can cover this pick.
                    if (AppLogic.SelectedPickList.Lines.Sum(line => line.ReleasedQuantity) - quantity < 0)
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsReleasedQuantity", AppLogic.SelectedPickList.Lines.Sum(line => line.ReleasedQuantity)));
                        return;
                    }
                }
                #endregion
                #endregion

                using (LMSServices lmsServices = new LMSServices())
                {
                    #region Set After Data

                    // Only reserve invoices and sales orders are told apart here; every other base
                    // type is looked up as a sales order.
                    string docNum = lmsServices.Services.GetDocNumber(AppLogic.BLRequestCtx, AppLogic.Me.SelectedPickListLine.OrderEntry,
                        VVDocumentType.ToInt((AppLogic.Me.SelectedPickListLine.BaseObjectType == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.Invoice) ? VVDocumentType.VVDocumentTypeEnum.ARInvoice : VVDocumentType.VVDocumentTypeEnum.SalesOrder));

                    DetailedMobileLogData detailedMobileLog = null;
                    // The log record is built only when detailed logging is on; otherwise null is
                    // sent with the parameters.
                    if (AppLogic.Configuration.DetailedMobileLog)
                    {
                        // Date is today at midnight and Time is cut to the minute, with the
                        // seconds sent separately in Second.
                        detailedMobileLog = new DetailedMobileLogData
                        {
                            Action = "Pick",
                            BaseDocEntry = AppLogic.Me.SelectedPickListLine.OrderEntry,
                            BaseDocLine = AppLogic.Me.SelectedPickListLine.OrderRow,
                            BaseDocNum = docNum,
                            BaseDocType = (AppLogic.Me.SelectedPickListLine.BaseObjectType == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.Invoice) ? VVDocumentType.VVDocumentTypeEnum.ARInvoice : VVDocumentType.VVDocumentTypeEnum.SalesOrder,
                            BatchSerial = (batchNumber == null) ? serialNumber : batchNumber,
                            BinCode = (AppLogic.PickListSelectedBinlocation != null) ? AppLogic.PickListSelectedBinlocation.BinLocationCode : null,
                            BinCodeTo = null,
                            CreatedDocEntry = int.MinValue,
                            CreatedDocType = VVDocumentType.VVDocumentTypeEnum.None,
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
                            Quantity = quantity,
                            Second = DateTime.Now.Second,
                            Time = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, 0),
                            WarehouseCode = (AppLogic.SelectedWarehouse != null) ? AppLogic.SelectedWarehouse.WarehouseCode : AppLogic.PickListSelectedBinlocation.WarehouseCode,
                            WarehouseCodeTo = null
                        };
                    }
                    #endregion

                    List<MobilePickingParameters> mobilePickingParameters = new List<MobilePickingParameters>();
                    // The source bin is the chosen bin location, or int.MinValue without one, and
                    // the warehouse comes from the chosen warehouse or else from the bin location.
                    mobilePickingParameters.Add(new MobilePickingParameters()
                    {
                        BatchNumber = batchNumber,
                        BinCode = (AppLogic.PickListSelectedBinlocation != null) ? AppLogic.PickListSelectedBinlocation.BinLocationCode : null,
                        BinInternalNumber = (AppLogic.PickListSelectedBinlocation != null) ? AppLogic.PickListSelectedBinlocation.InternalNumber : int.MinValue,
                        ItemCode = AppLogic.Me.SelectedPickListLine.ItemCode,
                        ManageBatchNumbers = AppLogic.Me.SelectedPickListLine.Item.ManageBatchNumbers,
                        ManageSerialNumbers = AppLogic.Me.SelectedPickListLine.Item.ManageSerialNumbers,
                        PickedQuantity = quantity,
                        PickListAbsEntry = AppLogic.SelectedPickList.AbsEntry,
                        PickListLineNumber = AppLogic.Me.SelectedPickListLine.LineNumber,
                        RecBinCode = AppLogic.Me.SelectedPickListLineSBB.BinCode,
                        RecBinInternalNumber = AppLogic.Me.SelectedPickListLineSBB.BinInternalNumber,
                        SalesOrderDocEntry = AppLogic.Me.SelectedPickListLine.OrderEntry,
                        SalesOrderLineNumber = AppLogic.Me.SelectedPickListLine.OrderRow,
                        SerialNumber = serialNumber,
                        WarehouseCode = (AppLogic.SelectedWarehouse != null) ? AppLogic.SelectedWarehouse.WarehouseCode : AppLogic.PickListSelectedBinlocation.WarehouseCode,
                        DetailedMobileLogData = detailedMobileLog
                    });

                    var userFields = Screen.Customization_GetFieldValues();

                    // RecBin carries the allocated row's bin, so the server can shift the
                    // commitment when the pick comes from another bin.
                    if (!lmsServices.Services.SetAndPostMobilePickings(
                        AppLogic.BLRequestCtx,
                        mobilePickingParameters,
                        AppLogic.SelectedPickList.AbsEntry,
                        AppLogic.Me.SelectedPickListLine.LineNumber,
                        (AppLogic.Me.SelectedPickListLineSBB == null) ? int.MinValue : AppLogic.Me.SelectedPickListLineSBB.PK2LineNum,
                        AppLogic.Me.Employee.EmployeeID,
                        userFields,
                        AppLogic.Me.Employee.BranchId
                        ))
                    {
                        // The failure text depends on whether picking runs in real time or
                        // prepares quantities.
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText(AppLogic.Configuration.PickingRealTime ? "SyncMobilePickingDataFailed" : "PreparationOfPickListLinePickingFailed"));
                        return;
                    }
                    // The reload and the open-quantity update happen only after a successful post.
                    AddPickToMyPicks();
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Drops rows with no planned quantity and sorts the rest by status and, without a custom
        /// visual order, by alternative sort code, bin and item. The list is replaced by a new one,
        /// so any index into the old list is stale afterwards.
        /// </summary>
        private void OrderForSpeedPicking()
        {
            if (myPickListLineSBBs == null || myPickListLineSBBs.Count() < 1)
            {
                return;
            }

            //Remove SBBs where there is no work to do: no planned quantity
            myPickListLineSBBs = myPickListLineSBBs.Where(sbb =>
            {
                // Same planned-quantity filter as in OnReload, applied again because merged picks
                // can change planned quantities.
                return decimal.Parse((string.IsNullOrEmpty(sbb.BinCode) ? this.GetPickListLineForSBB(sbb).PlannedQuantity : sbb.PlannedQuantity).ToString(QuantityFormat)) > 0;
            })
            .ToList();

            // With a custom visual order only status decides; the stable sort keeps the server's
            // row order within each status.
            if (myHasCustomVisualOrder)
            {
                myPickListLineSBBs = myPickListLineSBBs.OrderBy(sbb => sbb.StatusForOrdering).ToList();
            }
            else
            {
                // Example: two open rows in bins B and A with equal sort codes end up with the A
                // row first; closed rows sort after all open and picked ones.
                myPickListLineSBBs = myPickListLineSBBs.OrderBy(sbb => sbb.StatusForOrdering).ThenBy(sbb => sbb.AlternativeSortCode).ThenBy(sbb => sbb.BinCode).ThenBy(sbb => sbb.ItemCode).ToList();
            }
        }

        /// <summary>
        /// Converts the entered quantity to inventory units, reloads the rows and lowers the stored
        /// open quantity by the converted amount.
        /// </summary>
        private void AddPickToMyPicks()
        {
            try
            {
                ((MelneTor.Screens.ILMSScreen)Screen).SetCursorToWait();

                // Converted before the reload, which may replace the selected line's data.
                decimal pickedQuantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedPickListLine.ItemCode, (decimal)StreamLinedQuantity);
                OnReload(false);
                // Example: an open quantity of 10 and a conversion result of 4 leave 6.
                myOpenQuantity -= pickedQuantity;
                string uom;
                if (AppLogic.Me.SelectedPickListLine.Item.UoMGroup < 0)
                {
                    uom = AppLogic.Me.SelectedPickListLine.Item.InventoryUoMName;
                }
                else
                {
                    uom = AppLogic.Me.SelectedPickListLine.UoM;
                }
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Finds a row's parent line by pick list entry and line number. It returns null for a null
        /// row.
        /// </summary>
        public PickListLine GetPickListLineForSBB(PickListLineSerBatBin pickListLineSerBatBin)
        {

            if (pickListLineSerBatBin == null)
            {
                return null;
            }

            // Returns null when no line matches; SingleOrDefault throws when two lines share the
            // entry and line number.
            return AppLogic.SelectedPickList.Lines.SingleOrDefault(line =>
                line.AbsEntry == pickListLineSerBatBin.AbsEntry && line.LineNumber == pickListLineSerBatBin.LineNumber);

        }

        /// <summary>
        /// Runs when the quantity field is validated, before StreamLinedPick reads the value.
        /// </summary>
        public void OnTextQuantity_Validating(string textQuantity)
        {
            // Reset before parsing, so bad input leaves zero and the next pick is refused as a
            // zero quantity.
            StreamLinedQuantity = 0;
            try
            {
                StreamLinedQuantity = Convert.ToDouble(textQuantity);
            }
            catch (FormatException)
            {
                AppLogic.ShowErrorMessage("EnterNumericValue");
            }
        }

        /// <summary>
        /// Returns a batch number only when the server finds that batch for the selected line's
        /// item, otherwise null. The decoded barcode is stored on the way, which the repeat-scan
        /// check in OnTextBinCode_Validating then uses.
        /// </summary>
        private string FindBatchNumber(string batchText)
        {
            string batchNumber;

            AppLogic.Me.BarCodeDecoded = DecodeBarCode(batchText);

            if ((AppLogic.Me.BarCodeDecoded != null) && (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode))
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.Me.SelectedPickListLine.ItemCode))
                {
                    return null;
                }
                if (string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.BatchNumber))
                {
                    return null;
                }

                batchNumber = AppLogic.Me.BarCodeDecoded.BatchNumber;
            }
            else
            {
                // A batch barcode must name the selected item; any other decoded barcode is taken
                // as a raw batch number, and no decode gives an empty string.
                batchNumber = (AppLogic.Me.BarCodeDecoded != null) ? AppLogic.Me.BarCodeDecoded.Value : "";
            }

            using (LMSServices lmsServices = new LMSServices())
            {
                // The batch number is confirmed by the server for this item; a batch of another
                // item is not found.
                Batch batch = lmsServices.Services.GetBatch(AppLogic.BLRequestCtx, AppLogic.Me.SelectedPickListLine.ItemCode, batchNumber);

                if (batch == null)
                {
                    return null;
                }

                return batch.BatchNumber;
            }
        }

        /// <summary>
        /// Returns a serial only when the server reports at least one unit of it available at the
        /// chosen bin, or in the line's warehouse without one. Failures are handled here and give
        /// null, so the scan goes on to the bin and item lookups.
        /// </summary>
        private string FindSerialNumber(string serialText)
        {
            string serialNumber;

            AppLogic.Me.BarCodeDecoded = DecodeBarCode(serialText);

            // The barcode is checked for the batch type, and its serial field is read only then.
            if ((AppLogic.Me.BarCodeDecoded != null) && (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode))
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.Me.SelectedPickListLine.ItemCode))
                {
                    return null;
                }
                if (string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.SerialNumber))
                {
                    return null;
                }

                serialNumber = AppLogic.Me.BarCodeDecoded.SerialNumber;
            }
            else
            {
                serialNumber = (AppLogic.Me.BarCodeDecoded != null) ? AppLogic.Me.BarCodeDecoded.Value : "";
            }

            try
            {
                using (LMSServices lmsServices = new LMSServices())
                {
                    // int.MinValue stands for no bin, so the stock query uses only the line's
                    // warehouse.
                    decimal stockQuantity = lmsServices.Services.GetAvailableSerialStockQuantity(
                        AppLogic.BLRequestCtx,
                        (AppLogic.PickListSelectedBinlocation != null) ? AppLogic.PickListSelectedBinlocation.InternalNumber : int.MinValue,
                        AppLogic.Me.SelectedPickListLine.WarehouseCode,
                        AppLogic.Me.SelectedPickListLine.ItemCode,
                        serialNumber,
                        AppLogic.Me.Employee.BranchId);

                    // An all-space scan is never taken as a serial, whatever stock the server
                    // reports.
                    if (serialText.ToCharArray().All(ch => ch == ' '))
                    {
                        stockQuantity = 0;
                    }

                    if (stockQuantity < 1)
                    {
                        return null;
                    }
                }

                return serialNumber;

            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }

            return null;
        }

        /// <summary>
        /// Called when the screen focuses a row, and by OnActivate before it opens the pick screen.
        /// In speed mode it sorts first, so the stored index refers to the sorted list.
        /// </summary>
        public void OnFocused_Changed(PickListLineSerBatBin pickListLineSerBatBin)
        {
            AppLogic.Me.LogoutTimerReset();
            #region Order the lines in the DataRepeater in speed mode
            if (AppLogic.Configuration.SpeedPickingEnabled)
            {
                OrderForSpeedPicking();
            }

            if (myPickListLineSBBs != null && myPickListLineSBBs.Count > 0 && pickListLineSerBatBin != null)
            {
                // The index is found by reference; -1 when the row is not in the current list.
                myFocusedIdx = myPickListLineSBBs.FindIndex((sbb) => sbb == pickListLineSerBatBin);
            }
            else
            {
                // With an empty list or no row, the focus index starts over at the top.
                myFocusedIdx = 0;
            }
            #endregion
            if (!PreventFocusChange)
            {
                AppLogic.Me.SelectedPickListLineSBB = pickListLineSerBatBin;
                // A row with no matching line gives null here, and the customer display is cleared
                // below.
                AppLogic.Me.SelectedPickListLine = this.GetPickListLineForSBB(pickListLineSerBatBin);
                if (AppLogic.Me.SelectedPickListLine != null)
                {
                    if (string.IsNullOrEmpty(AppLogic.Me.SelectedPickListLine.CustomerCode))
                    {
                        Screen.ClearCustomer();
                    }
                    else
                    {
                        Screen.SetCustomer(AppLogic.Me.SelectedPickListLine.CustomerCode + " * " + AppLogic.Me.SelectedPickListLine.CustomerName);
                    }
                }
                else
                {
                    Screen.ClearCustomer();
                }
            }

            // Runs on every focus change, including those ignored by PreventFocusChange, since the
            // selected row may already differ.
            SetClearLineVisibility();
        }

        /// <summary>
        /// Shows the clear button only where OnClearLine_Pressed can act. In real-time mode it is
        /// always hidden, matching that handler's early return.
        /// </summary>
        private void SetClearLineVisibility()
        {
            if (!AppLogic.Configuration.PickingRealTime && AppLogic.Me.SelectedPickListLineSBB != null)
            {
                // Clearing is offered only for rows that are not closed and already have picked
                // quantity.
                Screen.SetClearLineButtonVisibility(AppLogic.Me.SelectedPickListLineSBB.UIStatusString != VelmeDor.L.Closed && AppLogic.Me.SelectedPickListLineSBB.PickedQuantity > 0);
            }
            else
            {
                Screen.SetClearLineButtonVisibility(false);
            }
        }
    }
}
