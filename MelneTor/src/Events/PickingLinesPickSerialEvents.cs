/*
 * Lets a user scan serial numbers against one pick list line and post them to the server as one
 * batch. On first activation it sets up the line's open quantity, warehouse, bin field and item
 * field. Each bin, item and serial scan is checked against local state and server queries, and an
 * accepted serial is added to myPicks with a timestamp, which lowers the open quantity.
 * OnPost_Pressed checks the released quantity, matches each scan to a recommended serial, builds
 * one MobilePickingParameters per scan and sends them in a single call; the line's picked quantity
 * is raised and the session lists are reset only when that call succeeds. A valid bin, and in some
 * setups the item, must be in place before serial scans are accepted. State is shared with other
 * screens through AppLogic and the static members of PickingLinesEvents.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using static BXMobileLMSData.Util;
using BXMobileClientFrameworkWM6;
using BXMobileClientFrameworkWM6.Utilities;
using System.Linq;

namespace MelneTor.Events
{
    /// <summary>
    /// Event handler for the serial picking screen. Its fields hold the scans of the current screen
    /// session, so they persist across repeated activations of the same instance.
    /// </summary>
    public class PickingLinesPickSerialEvents : EventsBase
    {
        /// <summary>
        /// Scanned but not yet posted rows, one per serial. The list is replaced with a new empty
        /// list only after a successful post.
        /// </summary>
        private List<PickListLineSerBatBin> myPicks = new List<PickListLineSerBatBin>();
        /// <summary>
        /// Scan timestamps, appended in step with myPicks so that index i of both lists describes
        /// the same scan. The detailed log in OnPost_Pressed relies on that pairing.
        /// </summary>
        private List<DateTime> myPickDateTimes = new List<DateTime>();
        /// <summary>
        /// Starts true and is cleared at the end of OnActivate, so the setup block runs once per
        /// instance.
        /// </summary>
        private bool myFirstActivation = true;
        private Warehouse myWarehouse;
        private Item myItem;
        private BinLocation myBinLocation;
        /// <summary>
        /// Open quantity of the bin-level row, lowered by one per accepted scan. It may drop below
        /// zero, so callers read it through OpenQuantity.
        /// </summary>
        private decimal myOpenQuantity;
        /// <summary>
        /// Serials already matched as recommendations. The list is created only on first
        /// activation, so it keeps growing across posts made from the same screen.
        /// </summary>
        private List<string> myRecommendedSerials;
        /// <summary>
        /// Read from configuration on every activation. When false, it acts like the
        /// forced-allocation settings for the bin, serial and release checks.
        /// </summary>
        private bool myAllowAllocationChange;
        /// <summary>
        /// Counts accepted scans from first activation onward. A successful post does not reset it,
        /// so the released-quantity cap in OnPost_Pressed covers every scan made on this screen.
        /// </summary>
        private decimal myPickedQuantity;
        /// <summary>
        /// Speed-picking records for the unposted scans, merged by key. After a post they are moved
        /// into PickingLinesEvents.LastPicks.
        /// </summary>
        private List<SpeedPickingData> mySpeedPicks = new List<SpeedPickingData>();
        /// <summary>
        /// Every serial pick counts as exactly one unit, both in the posted parameters and in the
        /// log data.
        /// </summary>
        private static readonly decimal Quantity = 1;

        /// <summary>
        /// Narrows the base screen to the serial picking interface. The cast throws if the base
        /// screen is of another type.
        /// </summary>
        protected IPickingLinesPickSerialScreen Screen
        {
            get { return (IPickingLinesPickSerialScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Clamps the running open quantity at zero for display and checks. For example,
        /// myOpenQuantity of -1 reads as 0.
        /// </summary>
        private decimal OpenQuantity
        {
            get
            {
                if (myOpenQuantity < 0)
                {
                    return 0;
                }
                else
                {
                    return myOpenQuantity;
                }
            }
        }
        /// <summary>
        /// Prefers SelectedUoMGroupDetailsUoMCode and falls back to the bin-level row's UoM only
        /// when that value is null, not when it is empty.
        /// </summary>
        private string UoM
        {
            get
            {
                return SelectedUoMGroupDetailsUoMCode ?? AppLogic.Me.SelectedPickListLineSBB.UoM;
            }
        }
        /// <summary>
        /// Runs on every activation. The first-activation block computes the quantities and the bin
        /// field; the remaining steps refresh the package id, the item field and any bin code
        /// handed over through AppLogic.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();
            myAllowAllocationChange = AppLogic.Configuration.PickingAllowAllocationChange;
            // Prefills the package id from the app-wide value saved at the last post, but only on
            // screens that define that field.
            if (Screen.GetFieldExists("#PackageId"))
            {
                Screen.SetFieldText("#PackageId", AppLogic.LastPackageId);
            }
            if (myFirstActivation)
            {
                myRecommendedSerials = new List<string>();

                // Passing null takes the empty-code path of OnTextBinLocation_Validating.
                // myBinLocation is cleared, and because myWarehouse is still null at this point on
                // first activation, the bin field is simply cleared.
                if (!String.IsNullOrEmpty(AppLogic.Me.SelectedPickListLineSBB.BinCode))
                {
                    OnTextBinLocation_Validating(null);
                }
                // The warehouse is needed by later steps (BinActivated, WarehouseCode) and by
                // serial validation. A failed lookup would make the following dereference throw.
                myWarehouse = GetWarehouse(AppLogic.Me.SelectedPickListLineSBB.WarehouseCode);
                // Open quantity is planned minus already picked on the bin-level row. For example,
                // planned 5 and picked 2 give 3.
                myOpenQuantity = AppLogic.Me.SelectedPickListLineSBB.PlannedQuantity - AppLogic.Me.SelectedPickListLineSBB.PickedQuantity;
                // The row's own unit is used when it has one; otherwise the item's inventory unit
                // is used. Both this value and the UoM property are passed to the display.
                string uoM = !String.IsNullOrEmpty(AppLogic.Me.SelectedPickListLineSBB.UoM)
                    ? AppLogic.Me.SelectedPickListLineSBB.UoM
                    : GetItem(AppLogic.Me.SelectedPickListLineSBB.ItemCode).InventoryUoMName;
                Screen.SetDisplayData(AppLogic.SelectedPickList.AbsEntry, AppLogic.SelectedPickList.PickDate, AppLogic.Me.SelectedPickListLine, OpenQuantity, uoM, AppLogic.Me.SelectedPickListLineSBB, UoM);
                Screen.SetDisplayQuantity(OpenQuantity, uoM, 0, UoM);

                // Bin-managed warehouses get an editable bin field prefilled with the recommended
                // bin. Other warehouses show the warehouse code in a disabled field.
                if (myWarehouse.BinActivated)
                {
                    Screen.EnableBinLocation(AppLogic.Me.SelectedPickListLineSBB.BinCode);
                }
                else
                {
                    Screen.DisableBinLocation(myWarehouse.WarehouseCode);
                }
                // myPickedQuantity starts at zero only here. Later activations keep the count from
                // earlier scans.
                myPickedQuantity = 0;
            }
            // When item scanning is required, the item field stays editable and blank until a
            // matching item is validated. Otherwise the line's item is used and locked.
            if (AppLogic.Configuration.PickingScanItemCode)
            {
                Screen.EnableItem();
                if (myItem == null)
                {
                    Screen.SetItem(null);
                }
            }
            else
            {
                myItem = AppLogic.Me.SelectedPickListLine.Item;
                Screen.DisableItem();
                Screen.SetItem(myItem);
            }

            // Hands the base-class item-field helper the callbacks for blanking the item, focusing
            // the field and validating a typed code.
            ItemFieldOnActivate(SetEmptyItem, Screen.FocusOnItem, null, OnTextItem_Validating);

            if (AppLogic.Configuration.PickingScanItemCode)
            {
                Screen.EnableItem();
                if (myItem == null)
                {
                    Screen.SetItem(null);
                }
            }
            else
            {
                myItem = AppLogic.Me.SelectedPickListLine.Item;
                Screen.DisableItem();
                Screen.SetItem(myItem);
            }
            // Later activations skip the setup block, so the open quantity, the picked count and
            // the recommendations kept in fields are not recomputed.
            myFirstActivation = false;

            // A bin code left in AppLogic.Me.SelectedBinLocationCode is shown and validated here,
            // then cleared below so it is applied only once.
            if (!String.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
            {
                Screen.SetBinLocation(AppLogic.Me.SelectedBinLocationCode);
                OnTextBinLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
            }
            // Clears the shared selections after use so that another screen does not pick them up.
            AppLogic.SelectedItem = null;
            AppLogic.Me.SelectedBinLocationCode = null;
            AppLogic.Me.LogoutTimerReset();
        }

        /// <summary>
        /// Restores the bin field after an empty bin entry. With no warehouse yet, or with a
        /// bin-managed warehouse, the field is cleared. A warehouse without bins gets its disabled
        /// warehouse-code display back.
        /// </summary>
        protected virtual void ResetBinLocationField()
        {
            if (myWarehouse == null)
            {
                Screen.ClearBinLocation();
            }
            else if (!myWarehouse.BinActivated)
            {
                Screen.DisableBinLocation(myWarehouse.WarehouseCode);
            }
            else
            {
                Screen.ClearBinLocation();
            }
        }

        /// <summary>
        /// Posts the scans gathered since the last post as one batch. Order matters: server check,
        /// non-empty picks, released-quantity cap, item scanned, then recommended-serial matching,
        /// then the post. Nothing local changes until the server accepts the batch, so a failed
        /// post keeps every scan for a retry.
        /// </summary>
        public void OnPost_Pressed()
        {
            AppLogic.Me.LogoutTimerReset();
            // Without a live server connection, the post stops before any state changes.
            if (!IsServerConnectionAlive())
            {
                return;
            }
            // An empty session has nothing to post. The list is reset to an empty list after each
            // successful post.
            if (myPicks == null || myPicks.Count == 0)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleasePickFirst"));
                return;
            }
            if (AppLogic.Configuration.PickingForceAllocatedBins || !myAllowAllocationChange)
            {
                // With forced or fixed allocation, only this line's released quantity counts. For
                // example, released 4 with 5 picked is refused.
                if (AppLogic.Me.SelectedPickListLine.ReleasedQuantity - myPickedQuantity < 0)
                {
                    AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsReleasedQuantity",
                                                                       AppLogic.Me.SelectedPickListLine.ReleasedQuantity));
                    return;
                }
            }
            else
            {
                // When bins and allocations may change, the cap is the released quantity summed
                // over every line of the pick list with the same item and warehouse, not just this
                // line. For example, lines releasing 3 and 2 of the same item in one warehouse
                // allow 5 picks here.
                decimal releasedQuantityPerItemInWarehouse =
                    AppLogic.SelectedPickList.Lines
                    .Where(line => line.ItemCode == AppLogic.Me.SelectedPickListLine.ItemCode
                                   && line.WarehouseCode == AppLogic.Me.SelectedPickListLine.WarehouseCode)
                    .Sum(line => line.ReleasedQuantity);

                if (releasedQuantityPerItemInWarehouse - myPickedQuantity < 0)
                {
                    AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsReleasedQuantity",
                                                                       releasedQuantityPerItemInWarehouse));
                    return;
                }
            }
            // The item check comes after the quantity checks, so a quantity problem is reported
            // first.
            if (myItem == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScanItemFirst"));
                Screen.FocusOnItem();
                return;
            }
            // Ensures the merged recommendations can be enumerated by the matching loop below,
            // even when the row came without any.
            if (AppLogic.Me.SelectedPickListLineSBB.MergedSerBatBins == null)
            {
                AppLogic.Me.SelectedPickListLineSBB.MergedSerBatBins = new List<PickListLineSerBatBin>();
            }
            // Collects one parameter set per scanned pick. They are all sent together in a single
            // server call.
            List<MobilePickingParameters> allMobilePickingParameters = new List<MobilePickingParameters>();
            List<string> serials = new List<string>();
            // Collects the distinct serial numbers already recorded against this line on the
            // server, so a recommended serial already used there is not recommended again below.
            using (LMSServices services = new LMSServices())
            {
                List<MobilePickingParameters> odsMobilePickingData =
                    services.Services.GetMobilePickings(AppLogic.BLRequestCtx,
                                                       AppLogic.SelectedPickList.AbsEntry,
                                                       AppLogic.Me.SelectedPickListLine.LineNumber,
                                                       true);
                foreach (MobilePickingParameters data in odsMobilePickingData)
                {
                    if (!serials.Contains(data.SerialNumber))
                    {
                        serials.Add(data.SerialNumber);
                    }
                }
            }
            // i indexes myPickDateTimes in step with myPicks. Both lists are always appended
            // together, so the timestamp at i belongs to the pick at i.
            int i = 0;
            // Runs the recommendation matching and builds the parameters for each scan, in scan
            // order.
            foreach (PickListLineSerBatBin sbb in myPicks)
            {
                bool found = false;

                var mergedSBBs = AppLogic.Me.SelectedPickListLineSBB.MergedSerBatBins;
                // m is the recommendation whose serial equals the scanned serial, or null when the
                // scan matches none of them.
                var m = mergedSBBs.FirstOrDefault(x => x.SerialNumber == sbb.SerialNumber);

                // A scanned serial that is itself one of the merged recommendations is recorded as
                // the recommendation it satisfies.
                if (m != null && !myRecommendedSerials.Contains(sbb.SerialNumber))
                {
                    myRecommendedSerials.Add(sbb.SerialNumber);
                    found = true;
                }


                // With no recommendations at all, the scanned serial stands as its own
                // recommendation.
                if (AppLogic.Me.SelectedPickListLineSBB.MergedSerBatBins.Count == 0
                    && !myRecommendedSerials.Contains(sbb.SerialNumber))
                {
                    myRecommendedSerials.Add(sbb.SerialNumber);
                    found = true;
                }
                else if (m == null || !found)
                {
                    found = false;
                    // Holds the serial of the last recommendation examined. It stays null when
                    // there are no recommendations.
                    string firstRecSerial = null;
                    foreach (PickListLineSerBatBin psbb in AppLogic.Me.SelectedPickListLineSBB.MergedSerBatBins)
                    {
                        firstRecSerial = psbb.SerialNumber;
                        if (!myRecommendedSerials.Contains(psbb.SerialNumber) && !serials.Contains(psbb.SerialNumber))
                        {
                            myRecommendedSerials.Add(psbb.SerialNumber);
                            found = true;
                            break;
                        }
                    }
                    // For serial-managed items with recommendations, running out of unused
                    // recommendations stops the whole post, unless speed picking is on.
                    // firstRecSerial holds the last one examined, and it is shown in the error.
                    if (AppLogic.Me.SelectedPickListLine.Item.SRIAndBatchManageMethod == VVManageMethod.VVManageMethodEnum.OnEveryTransaction
                        && !found
                        && !String.IsNullOrEmpty(firstRecSerial)
                        && !AppLogic.Configuration.SpeedPickingEnabled)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberUnavailable",
                                                                         firstRecSerial));
                        return;
                    }
                }
                // Opens a separate service connection for each pick to fetch its document number
                // and build its parameters.
                using (LMSServices services = new LMSServices())
                {
                    // Looks up the base document number once per pick. The type is a return
                    // request or a sales order, following the line's base object type.
                    string orderDocNum = services.Services.GetDocNumber(AppLogic.BLRequestCtx,
                                                                        AppLogic.Me.SelectedPickListLine.OrderEntry,
                                                                        VVDocumentType.ToInt((AppLogic.Me.SelectedPickListLine.BaseObjectType == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.ReturnRequest 
                                                                        ? VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest : VVDocumentType.VVDocumentTypeEnum.SalesOrder)));

                    // Stays null unless detailed mobile logging is on, so the parameters carry log
                    // data only in that mode.
                    DetailedMobileLogData ddata = null;
                    if (AppLogic.Configuration.DetailedMobileLog)
                    {
                        // The log keeps the date, the hour and minute, and the second apart from
                        // each other. For example, 14:05:37 becomes Time 14:05 and Second 37.
                        var pickDT = myPickDateTimes[i];
                        ddata = new DetailedMobileLogData
                        {
                            Action = "Pick",
                            BaseDocEntry = AppLogic.Me.SelectedPickListLine.OrderEntry,
                            BaseDocLine = AppLogic.Me.SelectedPickListLine.OrderRow,
                            BaseDocNum = orderDocNum,
                            BaseDocType = AppLogic.Me.SelectedPickListLine.BaseObjectType == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.ReturnRequest
                                ? VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest
                                : VVDocumentType.VVDocumentTypeEnum.SalesOrder,
                            BatchSerial = sbb.SerialNumber,
                            BinCode = sbb.BinCode ?? myBinLocation?.BinLocationCode,
                            BinCodeTo = null,
                            CreatedDocEntry = int.MinValue,
                            CreatedDocType = VVDocumentType.VVDocumentTypeEnum.None,
                            Date = new DateTime(pickDT.Year, pickDT.Month, pickDT.Day),
                            DocEntry = AppLogic.SelectedPickList.AbsEntry,
                            DocLine = AppLogic.Me.SelectedPickListLine.LineNumber,
                            DocNum = AppLogic.SelectedPickList.AbsEntry.ToString(),
                            DocType = BXMobileLMSData.Enums.VVDocumentType.VVDocumentTypeEnum.PickList,
                            EmployeeID = AppLogic.Me.Employee.EmployeeID,
                            ItemCode = AppLogic.Me.SelectedPickListLine.ItemCode,
                            ManageBatchNumbers = AppLogic.Me.SelectedPickListLine.Item.ManageBatchNumbers,
                            ManageSerialNumbers = AppLogic.Me.SelectedPickListLine.Item.ManageSerialNumbers,
                            Module = "PickList",
                            Quantity = Quantity,
                            Second = pickDT.Second,
                            Time = new TimeSpan(pickDT.Hour, pickDT.Minute, 0),
                            WarehouseCode = myWarehouse.WarehouseCode,
                            WarehouseCodeTo = null
                        };
                    }

                    // The package id typed on screen is remembered app-wide, so the next
                    // activation prefills it.
                    AppLogic.LastPackageId = Screen.GetFieldText("#PackageId");
                    // The bin code falls back to the currently validated bin when the pick row has
                    // none. The internal number follows the same source and becomes int.MinValue
                    // when neither has a bin. RecSerialNumber is the most recently added
                    // recommendation, which is the one matched in this iteration when one was
                    // added.
                    allMobilePickingParameters.Add(new MobilePickingParameters
                    {
                        BatchNumber = null,
                        BinCode = sbb.BinCode ?? myBinLocation?.BinLocationCode,
                        BinInternalNumber = sbb.BinCode != null ? sbb.BinInternalNumber : (myBinLocation?.InternalNumber ?? int.MinValue),
                        ItemCode = AppLogic.Me.SelectedPickListLine.ItemCode,
                        ManageBatchNumbers = AppLogic.Me.SelectedPickListLine.Item.ManageBatchNumbers,
                        ManageSerialNumbers = AppLogic.Me.SelectedPickListLine.Item.ManageSerialNumbers,
                        PackageId = AppLogic.LastPackageId,
                        PickedQuantity = Quantity,
                        PickListAbsEntry = AppLogic.SelectedPickList.AbsEntry,
                        PickListLineNumber = AppLogic.Me.SelectedPickListLine.LineNumber,
                        RecBinCode = AppLogic.Me.SelectedPickListLineSBB.BinCode,
                        RecBinInternalNumber = AppLogic.Me.SelectedPickListLineSBB.BinInternalNumber,
                        RecSerialNumber = myRecommendedSerials == null || myRecommendedSerials.Count < 1 ? null : myRecommendedSerials.Last(),
                        SalesOrderDocEntry = AppLogic.Me.SelectedPickListLine.OrderEntry,
                        SalesOrderLineNumber = AppLogic.Me.SelectedPickListLine.OrderRow,
                        SerialNumber = sbb.SerialNumber,
                        WarehouseCode = myWarehouse.WarehouseCode,
                        DetailedMobileLogData = ddata
                    });
                }
                i++;
            }
            try
            {
                // The wait cursor is reset in the finally block, including on the early returns
                // inside this try.
                Screen.SetCursorToWait();
                using (LMSServices services = new LMSServices())
                {
                    var customFieldValues = Screen.Customization_GetFieldValues();
                    // Sends every pick in one call together with the screen's custom field values.
                    // PK2LineNum identifies the bin-level row, or int.MinValue when there is none.
                    if (
                        !services.Services.SetAndPostMobilePickings(
                            AppLogic.BLRequestCtx,
                            allMobilePickingParameters,
                            AppLogic.SelectedPickList.AbsEntry,
                            AppLogic.Me.SelectedPickListLine.LineNumber,
                            AppLogic.Me.SelectedPickListLineSBB == null ? int.MinValue : AppLogic.Me.SelectedPickListLineSBB.PK2LineNum,
                            AppLogic.Me.Employee.EmployeeID, customFieldValues, AppLogic.Me.Employee.BranchId))
                    {
                        // The message depends on whether picking runs in real time. The scans stay
                        // in myPicks, so the user can post again.
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText(AppLogic.Configuration.PickingRealTime
                                                                         ? "SyncMobilePickingDataFailed"
                                                                         : "PreparationOfPickListLinePickingFailed"));
                        return;
                    }
                    // Picked quantity is counted on the bin-level row in bin-managed warehouses
                    // and on the line otherwise. Each pick counts as one unit.
                    if (myWarehouse.BinActivated)
                    {
                        AppLogic.Me.SelectedPickListLineSBB.PickedQuantity += myPicks.Count;
                    }
                    else
                    {
                        AppLogic.Me.SelectedPickListLine.PickedQuantity += myPicks.Count;
                    }
                    // The speed picks are merged into LastPicks before mySpeedPicks is replaced
                    // just below.
                    AddPickToLastPicks();
                    // The session lists are reset only after a successful post, so they can never
                    // be posted twice.
                    mySpeedPicks = new List<SpeedPickingData>();
                    myPicks = new List<PickListLineSerBatBin>();
                    myPickDateTimes = new List<DateTime>();

                    // The screen closes after a post when sequential picking is on, or when the
                    // open quantity rounds to zero at the configured number of decimals.
                    if (AppLogic.Configuration.SequentialPickingEnabled ||
                        Math.Round(OpenQuantity, NFI.NumberDecimalDigits) == 0.0M)
                    {
                        // Closing with true sets PickingLinesEvents.LastPickPosted. For example,
                        // with two decimal digits an open quantity of 0.004 rounds to 0.00 and the
                        // screen closes.
                        OnCancel_Pressed(true);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception thrown during the post skips the reset of the session lists, so the
                // scans stay available for another attempt.
                AppLogic.HandleException(ex);
            }
            finally
            {

                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Callback passed to ItemFieldOnActivate that blanks the item field on screen.
        /// </summary>
        private void SetEmptyItem()
        {
            Screen.SetItem(null);
        }

        /// <summary>
        /// Opens the stock info screen for this line's item and warehouse, filtered to the current
        /// bin when one has been validated and with an empty batch filter.
        /// </summary>
        public void OnFindStocks_Pressed()
        {
            AppLogic.Me.LogoutTimerReset();
            if (!IsServerConnectionAlive())
            {
                return;
            }
            AppLogic.NewStockInfoScreen(AppLogic.Me.SelectedPickListLine.WarehouseCode,
                                        (myBinLocation != null) ? myBinLocation.BinLocationCode : null,
                                        AppLogic.Me.SelectedPickListLine.ItemCode,
                                        String.Empty,
                                        AppLogic.Configuration.AllowSelectingFindStocksLocation,
                                        AppLogic.Configuration.AllowSelectingFindStocksBatch);
        }

        /// <summary>
        /// Closes the screen without posting anything in myPicks. pickPosted tells the picking
        /// lines screen whether this close followed a successful post.
        /// </summary>
        public void OnCancel_Pressed(bool pickPosted)
        {
            PickingLinesEvents.LastPickPosted = pickPosted;
            AppLogic.Me.LogoutTimerReset();
            AppLogic.Me.SelectedBinLocationCode = null;
            // Clears the barcode-derived unit group, the decoded barcode and the handed-over bin
            // code, so the next screen does not inherit them.
            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.Me.BarCodeDecoded = null;
            Screen.CloseScreen();
        }

        /// <summary>
        /// Records one scanned serial. For serial-managed items it first looks for a merged
        /// recommendation row to reuse, and only makes a fresh row when none fits. Every path adds
        /// exactly one pick and one timestamp.
        /// </summary>
        private void AddPickToMyPicks(string binCode, SerialNumberMaster serial)
        {
            // When the lookup returns null, new rows get int.MinValue as their internal bin
            // number.
            BinLocation bin = GetBinLocation(binCode);
            if (AppLogic.Me.SelectedPickListLineSBB.MergedSerBatBins != null)
            {
                bool found = false;
                // Only serial-managed items search the recommendations. Every other item, and any
                // row list that yields no match, goes to AddNewPick.
                if (AppLogic.Me.SelectedPickListLine.Item.SRIAndBatchManageMethod == VVManageMethod.VVManageMethodEnum.OnEveryTransaction)
                {
                    // The first matching row wins. A blank slot or a compatible row earlier in the
                    // list takes precedence over later ones.
                    foreach (PickListLineSerBatBin sbb in AppLogic.Me.SelectedPickListLineSBB.MergedSerBatBins)
                    {
                        // A row with neither a bin nor a serial is a blank slot. A new row is
                        // built from it that takes the scanned bin and serial, and the slot's own
                        // values are kept for the rest.
                        if (String.IsNullOrEmpty(sbb.BinCode) && String.IsNullOrEmpty(sbb.SerialNumber))
                        {
                            myPicks.Add(new PickListLineSerBatBin
                            {
                                BinCode = binCode,
                                SerialNumber = serial.SerialNumber,
                                AbsEntry = sbb.AbsEntry,
                                AllowNegativeEntry = sbb.AllowNegativeEntry,
                                BatchNumber = null,
                                BinInternalNumber = bin?.InternalNumber ?? int.MinValue,
                                ItemCode = sbb.ItemCode,
                                ItemName = sbb.ItemName,
                                LineNumber = sbb.LineNumber,
                                ManagementMethod = sbb.ManagementMethod,
                                SerialBatchSysNumber = serial.SystemSerialNumber,
                                UoM = sbb.UoM,
                                WarehouseCode = sbb.WarehouseCode
                            });
                            myPickDateTimes.Add(DateTime.Now);
                            found = true;
                            break;
                        }
                        // A row whose bin is blank or matches the scan, and whose serial is blank
                        // or matches the scan, is added as it is. That row keeps its own serial
                        // data instead of the scanned serial's system number.
                        if (String.IsNullOrEmpty(sbb.BinCode) || sbb.BinCode == binCode)
                        {
                            if (String.IsNullOrEmpty(sbb.SerialNumber)
                                || sbb.SerialNumber == serial.SerialNumber)
                            {
                                myPicks.Add(sbb);
                                myPickDateTimes.Add(DateTime.Now);
                                found = true;
                                break;
                            }
                        }
                    }
                }
                if (!found)
                {
                    AddNewPick(binCode, serial, bin);
                }
            }
            else
            {
                AddNewPick(binCode, serial, bin);
            }
            // Uses the same unit fallback as OnActivate: the row's own UoM, or else the item's
            // inventory unit.
            string uoM = !String.IsNullOrEmpty(AppLogic.Me.SelectedPickListLineSBB.UoM)
                ? AppLogic.Me.SelectedPickListLineSBB.UoM
                : GetItem(AppLogic.Me.SelectedPickListLineSBB.ItemCode).InventoryUoMName;
            // The display is refreshed with the open quantity as it was before this pick.
            // SetDisplayQuantity below shows the lowered value.
            Screen.SetDisplayData(AppLogic.SelectedPickList.AbsEntry, AppLogic.SelectedPickList.PickDate, AppLogic.Me.SelectedPickListLine, OpenQuantity, uoM, AppLogic.Me.SelectedPickListLineSBB, UoM);
            // myOpenQuantity may go below zero. The OpenQuantity property reports zero in that
            // case.
            --myOpenQuantity;
            // Also counts toward the released-quantity cap checked in OnPost_Pressed.
            ++myPickedQuantity;
            // A speed-picking record is kept per scan. It is ignored unless speed picking is
            // enabled.
            AddPickToMySpeedPicks(serial);
            // The third value is the number of unposted scans, so the display shows session
            // progress next to the remaining open quantity.
            Screen.SetDisplayQuantity(OpenQuantity, uoM, myPicks.Count, UoM);
            Screen.ClearSerialNumber();
        }

        /// <summary>
        /// Merges speed-picking records that agree on the list, line, bin line, warehouse, item,
        /// old and new bin, and old and new serial, so a repeated match adds to PickedQty instead
        /// of adding a row. SingleOrDefault throws if two records ever share those keys.
        /// </summary>
        private void AddPickToMySpeedPicks(SerialNumberMaster serial)
        {
            if (AppLogic.Configuration.SpeedPickingEnabled)
            {
                // Describes one scanned serial as a move from the recommended bin and serial on
                // the bin-level row to the scanned serial in the current bin.
                SpeedPickingData pick = new SpeedPickingData();

                pick.PickListAbsEntry = AppLogic.SelectedPickList.AbsEntry;
                pick.PickListLineNum = AppLogic.Me.SelectedPickListLineSBB.LineNumber;
                // These null checks come after SelectedPickListLineSBB has already been read
                // above, so the fallback values are reached only if those earlier reads do not
                // throw.
                pick.PickListSBBLineNum = (AppLogic.Me.SelectedPickListLineSBB == null) ? -1 : AppLogic.Me.SelectedPickListLineSBB.PK2LineNum;
                pick.ItemCode = AppLogic.Me.SelectedPickListLineSBB.ItemCode;
                pick.ItemName = AppLogic.Me.SelectedPickListLineSBB.ItemName;
                // Fixed to serial management with quantity 1, since each call represents one
                // scanned serial.
                pick.ManagedByBatch = false;
                pick.ManagedBySerial = true;
                pick.PickedQty = 1;
                pick.OldBinNum = (AppLogic.Me.SelectedPickListLineSBB == null) ? 0 : AppLogic.Me.SelectedPickListLineSBB.BinInternalNumber;
                pick.OldBinCode = (AppLogic.Me.SelectedPickListLineSBB == null) ? string.Empty : AppLogic.Me.SelectedPickListLineSBB.BinCode;
                pick.OldSerialBatchNum = (AppLogic.Me.SelectedPickListLineSBB == null) ? -1 : AppLogic.Me.SelectedPickListLineSBB.SerialBatchSysNumber;
                pick.OldSerialBatch = (AppLogic.Me.SelectedPickListLineSBB == null) ? string.Empty : AppLogic.Me.SelectedPickListLineSBB.SerialNumber;
                // Without a validated bin, the new bin is recorded as 0 with an empty code.
                pick.NewBinNum = (myBinLocation == null) ? 0 : myBinLocation.InternalNumber;
                pick.NewBinCode = (myBinLocation == null) ? string.Empty : myBinLocation.BinLocationCode;
                pick.NewSerialBatchNum = serial.SystemSerialNumber;
                pick.NewSerialBatch = serial.SerialNumber;
                pick.UoM = AppLogic.Me.SelectedPickListLineSBB.UoM;
                pick.WarehouseCode = AppLogic.Me.SelectedPickListLineSBB.WarehouseCode;

                // Looks up an existing record with the same keys. UoM and names are not part of
                // the key. A match has its quantity raised, for example 1 + 1 = 2; otherwise a new
                // record is added.
                SpeedPickingData speedPick = mySpeedPicks.SingleOrDefault(p => p.PickListAbsEntry == pick.PickListAbsEntry &&
                                    p.PickListLineNum == pick.PickListLineNum &&
                                    p.PickListSBBLineNum == pick.PickListSBBLineNum &&
                                    p.WarehouseCode == pick.WarehouseCode &&
                                    p.ItemCode == pick.ItemCode &&
                                    p.NewBinNum == pick.NewBinNum &&
                                    p.NewSerialBatch == pick.NewSerialBatch &&
                                    p.OldBinNum == pick.OldBinNum &&
                                    p.OldSerialBatch == pick.OldSerialBatch
                );

                if (speedPick != null)
                {
                    speedPick.PickedQty = speedPick.PickedQty + pick.PickedQty;
                }
                else
                {
                    mySpeedPicks.Add(pick);
                }
            }
        }

        /// <summary>
        /// Moves this session's speed picks into the shared LastPicks list. Records with matching
        /// keys add their quantities together, using the same keys as AddPickToMySpeedPicks.
        /// </summary>
        private void AddPickToLastPicks()
        {
            if (AppLogic.Configuration.SpeedPickingEnabled)
            {
                // PickingLinesEvents.LastPicks is static and outlives this screen. The record
                // objects themselves are added to it, not copies.
                foreach (SpeedPickingData pick in mySpeedPicks)
                {
                    SpeedPickingData speedPick = PickingLinesEvents.LastPicks.SingleOrDefault(p => p.PickListAbsEntry == pick.PickListAbsEntry &&
                                        p.PickListLineNum == pick.PickListLineNum &&
                                        p.PickListSBBLineNum == pick.PickListSBBLineNum &&
                                        p.WarehouseCode == pick.WarehouseCode &&
                                        p.ItemCode == pick.ItemCode &&
                                        p.NewBinNum == pick.NewBinNum &&
                                        p.NewSerialBatch == pick.NewSerialBatch &&
                                        p.OldBinNum == pick.OldBinNum &&
                                        p.OldSerialBatch == pick.OldSerialBatch
                    );

                    if (speedPick != null)
                    {
                        speedPick.PickedQty = speedPick.PickedQty + pick.PickedQty;
                    }
                    else
                    {
                        PickingLinesEvents.LastPicks.Add(pick);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a fresh row from the bin-level row's identity plus the scanned serial and bin. It
        /// keeps the one-timestamp-per-pick pairing with myPickDateTimes.
        /// </summary>
        private void AddNewPick(string binCode, SerialNumberMaster serial, BinLocation binLocation)
        {
            myPicks.Add(new PickListLineSerBatBin
            {
                AbsEntry = AppLogic.Me.SelectedPickListLineSBB.AbsEntry,
                AllowNegativeEntry = AppLogic.Me.SelectedPickListLineSBB.AllowNegativeEntry,
                BatchNumber = null,
                BinCode = binCode,
                BinInternalNumber = binLocation?.InternalNumber ?? int.MinValue,
                ItemCode = AppLogic.Me.SelectedPickListLineSBB.ItemCode,
                ItemName = AppLogic.Me.SelectedPickListLineSBB.ItemName,
                LineNumber = AppLogic.Me.SelectedPickListLineSBB.LineNumber,
                ManagementMethod = AppLogic.Me.SelectedPickListLineSBB.ManagementMethod,
                SerialBatchSysNumber = serial.SystemSerialNumber,
                SerialNumber = serial.SerialNumber,
                UoM = AppLogic.Me.SelectedPickListLineSBB.UoM,
                WarehouseCode = AppLogic.Me.SelectedPickListLineSBB.WarehouseCode
            });
            myPickDateTimes.Add(DateTime.Now);
        }

        /// <summary>
        /// Checks one scanned serial against the open quantity, the serial master, stock,
        /// allocations, prepared stock and earlier scans. It returns the serial master, or null
        /// after showing the reason.
        /// </summary>
        private SerialNumberMaster QuantitiesAvailable(decimal neededQty, decimal openQty, string serialNumber, bool onEveryTran)
        {
            try
            {
                // Rounds to the configured number of decimals before comparing. With Quantity = 1
                // the value stays 1.
                neededQty = Math.Round(neededQty, NFI.NumberDecimalDigits);
                // The same open-quantity rule is checked earlier by the caller; here it covers
                // direct calls with other values.
                if (openQty < neededQty)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("InsufficientOpenQuantity"));
                    Screen.ClearSerialNumber();
                    Screen.FocusOnSerialNumber();
                    return null;
                }
                using (LMSServices services = new LMSServices())
                {
                    SerialNumberMaster serialNumberMaster =
                        services.Services.GetSerialNumber(AppLogic.BLRequestCtx, AppLogic.Me.SelectedPickListLine.ItemCode,
                                                          serialNumber);
                    // If the serial is unknown and the item is not managed on every transaction, a
                    // template master is fetched with a null serial. It is checked against stock
                    // that has no serial, and then given the scanned text as its serial number.
                    if (serialNumberMaster == null)
                    {
                        // onEveryTran comes from the item's management method. Such items require
                        // the serial to exist already.
                        if (onEveryTran)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialIDNotFound", serialNumber));
                            return null;
                        }
                        SerialNumberMaster newSerialNumberMaster =
                            services.Services.GetSerialNumber(AppLogic.BLRequestCtx,
                                                              AppLogic.Me.SelectedPickListLine.ItemCode,
                                                              null);
                        if (newSerialNumberMaster == null)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughCurrentStockForItem",
                                                                             AppLogic.Me.SelectedPickListLine.ItemCode, 0));
                            return null;
                        }

                        // Counts stock without a serial in the current bin, or in the whole
                        // warehouse when myBinLocation is null (passed as int.MinValue).
                        decimal currentQty =
                            services.Services.GetAvailableEmptySerialStockQuantity(AppLogic.BLRequestCtx,
                                                                                   myBinLocation == null ? int.MinValue : myBinLocation.InternalNumber,
                                                                                   AppLogic.Me.SelectedPickListLine.WarehouseCode,
                                                                                   AppLogic.Me.SelectedPickListLine.ItemCode,
                                                                                   AppLogic.Me.Employee.BranchId);
                        if (currentQty < neededQty)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughCurrentStockForItem",
                                                                             AppLogic.Me.SelectedPickListLine.ItemCode, currentQty));
                            return null;
                        }
                        // The template master now carries the scanned text, so the new pick
                        // records that text as its serial.
                        newSerialNumberMaster.SerialNumber = serialNumber;
                        return newSerialNumberMaster;
                    }
                    // Allocations are checked only when every line of the pick list comes from the
                    // same order and base type. Otherwise allocationCount stays 0.
                    bool allLinesHaveSameOrderIdAndType =
                        AppLogic.SelectedPickList.Lines.All(
                            l =>
                            l.OrderEntry == AppLogic.SelectedPickList.Lines.First().OrderEntry &&
                            l.BaseObjectType == AppLogic.SelectedPickList.Lines.First().BaseObjectType);
                    // The allocation query takes the first line's base type for the whole list.
                    // That is valid because the list was just checked to be uniform.
                    Dictionary<int, decimal> allocations =
                        allLinesHaveSameOrderIdAndType
                            ? (serialNumberMaster == null
                                   ? null
                                   : services.Services.GetAllocatedSerialStocks(AppLogic.BLRequestCtx,
                                                                                AppLogic.Me.SelectedPickListLine.WarehouseCode,
                                                                                AppLogic.Me.SelectedPickListLine.ItemCode,
                                                                                serialNumberMaster.SystemSerialNumber,
                                                                                AppLogic.Me.SelectedPickListLine.OrderEntry,
                                                                                AppLogic.Me.SelectedPickListLine.OrderRow,
                                                                                (int)AppLogic.SelectedPickList.Lines.First().BaseObjectType))
                            : null;
                    // Adds up every allocated quantity. For example, allocations {12: 1, 15: 1}
                    // give 2.
                    decimal allocationCount = allocations != null && allocations.Count > 0 ? allocations.Values.Sum() : 0;
                    bool isPreparedStock = services.Services.IsPreparedSerialStock(AppLogic.BLRequestCtx,
                                                                                   AppLogic.Me.SelectedPickListLine.ItemCode,
                                                                                   serialNumber);
                    // The serial's stock is queried in the validated bin, or across the warehouse
                    // with int.MinValue when no bin is set.
                    decimal stockQty =
                        services.Services.GetAvailableSerialStockQuantity(AppLogic.BLRequestCtx,
                                                                          myBinLocation == null ? int.MinValue : myBinLocation.InternalNumber,
                                                                          AppLogic.Me.SelectedPickListLine.WarehouseCode,
                                                                          AppLogic.Me.SelectedPickListLine.ItemCode,
                                                                          serialNumber,
                                                                          AppLogic.Me.Employee.BranchId);
                    // The checks run in order: plain stock first, then prepared stock, then stock
                    // net of allocations. The first failure decides the message.
                    if (stockQty < neededQty)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughCurrentStockForItem", AppLogic.Me.SelectedPickListLine.ItemCode, stockQty));
                        return null;
                    }
                    if (isPreparedStock)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyPrepared", serialNumber));
                        return null;
                    }
                    // Stock left after the allocations must still cover the quantity needed. For
                    // example, stock 1 with 1 allocated leaves 0, which is less than 1, so the
                    // pick is refused.
                    if (stockQty - allocationCount < neededQty)
                    {
                        // Builds a list of allocation keys. For example, keys 12 and 15 give "12,
                        // 15" once the trailing separator is removed.
                        string allocatedForDocNums = String.Empty;
                        if (allocations != null && allocations.Count > 0)
                        {
                            foreach (int orderDocNum in allocations.Keys)
                            {
                                allocatedForDocNums += orderDocNum + ", ";
                            }
                            // Removes the trailing ", " from the list of document numbers.
                            if (allocatedForDocNums.Length > 1)
                            {
                                allocatedForDocNums = allocatedForDocNums.Substring(0, allocatedForDocNums.Length - 2);
                            }
                        }
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughAllocatedStockForItem",
                                                                         AppLogic.Me.SelectedPickListLine.ItemCode,
                                                                         stockQty, allocationCount, allocatedForDocNums));
                        return null;
                    }

                    // Refuses a serial that has already been picked on this line.
                    foreach (PickListLineSerBatBin line in AppLogic.Me.SelectedPickListLine.SerBatBins)
                    {
                        // Only rows with a positive picked quantity count, so rows that were
                        // recommended but not yet picked do not block the scan.
                        if (line.SerialNumber == serialNumber && line.PickedQuantity > 0)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyScanned", serialNumber));
                            Screen.ClearSerialNumber();
                            Screen.FocusOnSerialNumber();
                            return null;
                        }
                    }
                    // Fetches this line's queued server pickings for the duplicate check below.
                    List<MobilePickingParameters> mobilePickingData =
                        services.Services.GetMobilePickings(AppLogic.BLRequestCtx, AppLogic.SelectedPickList.AbsEntry,
                                                            AppLogic.Me.SelectedPickListLine.LineNumber, false);
                    {
                        // Refuses a serial that is still waiting in the server's queue for this
                        // line, meaning picked but neither failed nor synchronized yet.
                        if (
                            mobilePickingData.Any(
                                mpd =>
                                mpd.PickedQuantity > 0 &&
                                mpd.ItemCode == AppLogic.Me.SelectedPickListLine.ItemCode &&
                                mpd.ManageSerialNumbers &&
                                mpd.SerialNumber == serialNumber &&
                                !mpd.IsFailed &&
                                !mpd.IsSynchronized))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyScanned", serialNumber));
                            Screen.ClearSerialNumber();
                            Screen.FocusOnSerialNumber();
                            return null;
                        }

                    }

                    // Reaching this point means every check passed. The caller adds this master as
                    // a pick.
                    return serialNumberMaster;
                }
            }
            catch (Exception ex)
            {
                // Errors from the services are handled here and the method returns null, so the
                // caller treats the scan as refused.
                AppLogic.HandleException(ex);
            }
            return null;
        }

        /// <summary>
        /// Clears the current bin first, so a rejected code leaves no bin selected and serial scans
        /// stay blocked in bin-managed warehouses.
        /// </summary>
        public void OnTextBinLocation_Validating(string code)
        {
            AppLogic.Me.LogoutTimerReset();
            try
            {
                myBinLocation = null;
                // An empty code leaves no bin selected and restores the field through
                // ResetBinLocationField.
                if (String.IsNullOrEmpty(code))
                {
                    ResetBinLocationField();
                    return;
                }
                // An unknown code leaves myBinLocation null, so a bin-managed warehouse keeps
                // refusing serial scans.
                BinLocation binLocation = GetBinLocation(code);
                if (binLocation == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", code));
                    Screen.FocusOnBinLocation();
                    return;
                }
                // The bin shows on screen before the warehouse and allocation checks. A bin that
                // fails those checks can stay shown, but myBinLocation stays null.
                Screen.SetBinLocation(binLocation.BinLocationCode
                                      + ((!String.IsNullOrEmpty(binLocation.Description))
                                             ? " * " + binLocation.Description
                                             : String.Empty));

                // The bin must belong to the line's warehouse. Otherwise it stays shown but is not
                // selected.
                if (binLocation.WarehouseCode != AppLogic.Me.SelectedPickListLine.WarehouseCode)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDIsNotInWarehouse",
                                                                     code,
                                                                     AppLogic.Me.SelectedPickListLine.WarehouseCode));
                    Screen.FocusOnBinLocation();
                    return;
                }
                // With forced or fixed allocation, a bin other than the recommended one is
                // refused.
                if (AppLogic.Configuration.PickingForceAllocatedBins || !myAllowAllocationChange)
                {
                    // The check applies only when the bin-level row names a recommended bin.
                    // Without one, any bin in the warehouse is accepted.
                    if (AppLogic.Me.SelectedPickListLineSBB != null &&
                        !String.IsNullOrEmpty(AppLogic.Me.SelectedPickListLineSBB.BinCode) &&
                        binLocation.BinLocationCode != AppLogic.Me.SelectedPickListLineSBB.BinCode)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationMustBeSameAsRecommendedBinLocation"));
                        Screen.ClearBinLocation();
                        return;
                    }
                }
                // Only a bin that passed every check becomes the current bin used by scans, stock
                // queries and posting.
                myBinLocation = binLocation;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        public void OnTextItem_Validating(string code)
        {
            AppLogic.Me.LogoutTimerReset();
            // An empty entry is ignored and leaves the current item as it is.
            if (String.IsNullOrEmpty(code))
            {
                return;
            }
            try
            {
                // The decoded barcode is stored app-wide. OnCancel_Pressed clears it again.
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);
                // A combined batch barcode is accepted as an item scan only if it carries at least
                // one item code.
                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                        return;
                    }
                }
                Item item;
                // When GetItem fails, nothing is changed here and Screen.FocusOnItem is handed to
                // it.
                if (GetItem(out item, Screen.FocusOnItem))
                {
                    myItem = item;
                    Screen.SetItem(item);
                    // Only the line's own item is accepted. A different item resets myItem, so
                    // serial scans stay blocked when item scanning is required.
                    if (AppLogic.Me.SelectedPickListLine != null &&
                        AppLogic.Me.SelectedPickListLine.ItemCode == item.ItemCode)
                    {
                        UoM usedUoM;
                        // When the barcode belongs to a specific unit of the item, that unit's
                        // group details become the app-wide selection.
                        BarCodeExistsForItem(item, code, out usedUoM);
                        if (usedUoM != null)
                        {
                            AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(usedUoM.AbsEntry);
                        }
                    }
                    else
                    {
                        myItem = null;
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("ItemCodeMustBeTheSameAsInThePickListLine",
                                                                               code));
                        Screen.FocusOnItem();
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Validates a scanned serial. When validateCurrentState is false, only the barcode is
        /// decoded and shown, and true is returned without adding a pick. When it is true, the
        /// checks run and the serial is added to myPicks.
        /// </summary>
        public bool OnTextSerialNumber_Validating(string serialNumberText, bool validateCurrentState)
        {
            // Refuses every scan while the server cannot be reached, since the checks below query
            // it.
            AppLogic.Me.LogoutTimerReset();
            if (!IsServerConnectionAlive())
            {
                return false;
            }
            SoundSettings.IsBarcodeScanning = true;
            // Bin-managed warehouses need a validated bin before any serial. An empty entry is
            // cleared without a message.
            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                if (!String.IsNullOrEmpty(serialNumberText))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidBinLocationFirst"));
                }
                Screen.ClearSerialNumber();
                return false;
            }
            // When item scanning is required, the item must be validated first.
            if (myItem == null && AppLogic.Configuration.PickingScanItemCode)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScanItemFirst"));
                Screen.ClearSerialNumber();
                Screen.FocusOnItem();
                return false;
            }
            // The decoded result decides how the serial is read below. It is also stored app-wide.
            AppLogic.Me.BarCodeDecoded = DecodeBarCode(serialNumberText);
            string serial;
            // A barcode holding both item and serial must name this line's item and carry a
            // serial. Any other barcode is read whole as the serial.
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type ==
                VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.Me.SelectedPickListLine.ItemCode))
                {
                    AppLogic.ShowErrorMessage(
                        AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                    Screen.ClearSerialNumber();
                    Screen.FocusOnSerialNumber();
                    return false;
                }
                if (String.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.SerialNumber))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainSerialNumber"));
                    Screen.ClearSerialNumber();
                    Screen.FocusOnSerialNumber();
                    return false;
                }
                serial = AppLogic.Me.BarCodeDecoded.SerialNumber;
            }
            else
            {
                // When decoding returns null, the serial becomes an empty string. The
                // serial-managed path then refuses it without a message.
                serial = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";
            }
            // The extracted serial is shown in place of the raw barcode text.
            Screen.SetSerial(serial);
            // A quick check on the running open quantity. For example, an open quantity of 0
            // refuses any further scan.
            if (validateCurrentState && (OpenQuantity - 1) < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("InsufficientOpenQuantity"));
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                return false;
            }
            // With forced serials or a fixed allocation, a scan may be limited to the recommended
            // serials.
            if (AppLogic.Configuration.PickingForceAllocatedSerials || !myAllowAllocationChange)
            {
                if (validateCurrentState && !string.IsNullOrEmpty(serial))
                {
                    // The scan is held to the recommended serials only when recommendations exist
                    // and carry system numbers, and there are at least as many of them as the
                    // merged planned quantity.
                    if (AppLogic.Me.SelectedPickListLineSBB.MergedSerBatBins != null &&
                        AppLogic.Me.SelectedPickListLineSBB.MergedSerBatBins.Count > 0 &&
                        AppLogic.Me.SelectedPickListLineSBB.MergedSerBatBins[0].SerialBatchSysNumber > 0 &&
                        AppLogic.Me.SelectedPickListLineSBB.MergedSerBatBins.Count >=
                        AppLogic.Me.SelectedPickListLineSBB.MergedPlannedQuantity)
                    {
                        // Checks whether the scan equals any recommended serial. The comparison is
                        // case-sensitive, unlike the duplicate check further down.
                        bool contain = false;
                        foreach (PickListLineSerBatBin psb in AppLogic.Me.SelectedPickListLineSBB.MergedSerBatBins)
                        {
                            if (serial == psb.SerialNumber)
                            {
                                contain = true;
                            }
                        }

                        if (!contain)
                        {
                            // The scan is refused only when every recommendation has a real,
                            // non-blank serial.
                            if (AppLogic.Me.SelectedPickListLineSBB.MergedSerBatBins.All(sbb => !string.IsNullOrEmpty(sbb.SerialNumber) && !sbb.SerialNumber.ToCharArray().All(c => c == ' ')))
                            {
                                // The message lists all recommended serials and the serials
                                // already scanned this session. For example, recommendations A and
                                // B with scan C give " A, B, " and "C, ".
                                string recSerials = " ";
                                foreach (PickListLineSerBatBin psb in AppLogic.Me.SelectedPickListLineSBB.MergedSerBatBins)
                                {
                                    recSerials = recSerials + psb.SerialNumber + ", ";
                                }

                                string serials = "";
                                foreach (PickListLineSerBatBin psb in myPicks)
                                {
                                    serials = serials + psb.SerialNumber + ", ";
                                }

                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("RecommendedSerials") + ": " + recSerials + AppLogic.TranslateText("SelectedSerials") + ": " + serials);
                                Screen.ClearSerialNumber();
                                Screen.FocusOnSerialNumber();
                                return false;
                            }
                        }
                    }
                }
            }
            try
            {
                // Serial-managed items must scan a real serial with stock. Other items may fall
                // back to template masters in QuantitiesAvailable.
                bool manageBySerials =
                    AppLogic.Me.SelectedPickListLine.Item.SRIAndBatchManageMethod == VVManageMethod.VVManageMethodEnum.OnEveryTransaction;
                if (validateCurrentState)
                {
                    if (manageBySerials)
                    {
                        // An empty serial for a serial-managed item is cleared without a message.
                        if (String.IsNullOrEmpty(serial))
                        {
                            Screen.ClearSerialNumber();
                            Screen.FocusOnSerialNumber();
                            return false;
                        }
                        using (LMSServices services = new LMSServices())
                        {
                            // Stock of the scanned serial in the current bin, or across the
                            // warehouse with int.MinValue when no bin is set.
                            decimal stockQty = services.Services.GetAvailableSerialStockQuantity(AppLogic.BLRequestCtx, myBinLocation == null ? int.MinValue : myBinLocation.InternalNumber,
                                                           AppLogic.Me.SelectedPickListLine.WarehouseCode,
                                                           AppLogic.Me.SelectedPickListLine.ItemCode,
                                                           serial,
                                                           AppLogic.Me.Employee.BranchId);
                            // A serial made only of spaces is treated as having no stock.
                            if (serial.ToCharArray().All(ch => ch == ' '))
                            {
                                 stockQty = 0;
                            }
                            
                            // The message names the bin when one is selected, and otherwise
                            // reports the stock quantity found.
                            if (stockQty < 1)
                            {
                                if (myBinLocation != null)
                                {
                                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberDoesNotExistInBinLocation", serial, AppLogic.Me.SelectedPickListLine.ItemCode, myBinLocation.BinLocationCode));
                                }
                                else
                                {
                                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughCurrentStockForItem", AppLogic.Me.SelectedPickListLine.ItemCode, stockQty));
                                }

                                Screen.ClearSerialNumber();
                                Screen.FocusOnSerialNumber();
                                return false;
                            }
                        }
                    }
                }
                if (serial == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidSerialNumber", serial));
                    Screen.ClearSerialNumber();
                    Screen.FocusOnSerialNumber();
                    return false;
                }
                // Open quantity is taken from the bin-level row, and the unposted scans are
                // subtracted. For example, planned 5, picked 2 and 3 scans already made leaves no
                // room for a fourth.
                decimal qtyOpen = AppLogic.Me.SelectedPickListLineSBB.PlannedQuantity -
                                  AppLogic.Me.SelectedPickListLineSBB.PickedQuantity;
                // Stays null when validateCurrentState is false, because no pick is made in that
                // mode.
                SerialNumberMaster serialNumberMaster = null;
                if (validateCurrentState)
                {
                    if ((qtyOpen - (myPicks.Count + 1) < 0))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("InsufficientOpenQuantity"));
                        Screen.ClearSerialNumber();
                        Screen.FocusOnSerialNumber();
                        return false;
                    }
                    if (manageBySerials)
                    {
                        // Duplicates are checked first against the unposted scans of this session,
                        // then against serials the server reports as prepared for picking.
                        bool sameSerialIsAlreadyScanned = false;
                        foreach (PickListLineSerBatBin line in myPicks)
                        {
                            // Duplicate scans are compared without regard to letter case.
                            if (line.SerialNumber.ToLower() == serial.ToLower())
                            {
                                sameSerialIsAlreadyScanned = true;
                                break;
                            }
                        }
                        if (!sameSerialIsAlreadyScanned)
                        {
                            using (LMSServices services = new LMSServices())
                            {
                                // The server is asked only when the session has no local
                                // duplicate.
                                bool isSerialPrepared = services.Services.IsSerialPreparedForPicking(AppLogic.BLRequestCtx, AppLogic.Me.SelectedPickListLine.ItemCode, serial);
                                if (isSerialPrepared)
                                {
                                    sameSerialIsAlreadyScanned = true;
                                }
                            }
                        }
                        if (sameSerialIsAlreadyScanned)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyScanned", serial));
                            Screen.ClearSerialNumber();
                            Screen.FocusOnSerialNumber();
                            return false;
                        }
                    }

                    // The field is cleared before the server checks, so the next scan can start
                    // even when the checks fail.
                    Screen.ClearSerialNumber();
                    Screen.FocusOnSerialNumber();
                    // Passes one unit and the bin-level open quantity. QuantitiesAvailable shows
                    // its own message when it refuses the serial.
                    serialNumberMaster = QuantitiesAvailable(Quantity, qtyOpen, serial, manageBySerials);
                    if (serialNumberMaster == null)
                    {
                        return false;
                    }
                    // In warehouses without bins, the warehouse code is stored as the pick's bin
                    // code.
                    AddPickToMyPicks((myBinLocation != null) ? myBinLocation.BinLocationCode : myWarehouse.WarehouseCode, serialNumberMaster);
                }
                // True means either that a pick was added or that only the display was updated
                // because validateCurrentState was false.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception refuses the scan, and myPicks stays unchanged unless the exception
                // came after AddPickToMyPicks had started.
                AppLogic.HandleException(ex);
                return false;
            }
        }
    }
}
