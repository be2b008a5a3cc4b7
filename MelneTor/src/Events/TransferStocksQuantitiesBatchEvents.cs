/*
 * Runs the screen for transferring a batch-managed item, either from a bin or warehouse stock
 * picked on AppLogic.Me or from a stock transfer request line. The pending transfer lines live in
 * myTransfers. OnActivate sets up the from and to locations and any prefilled batch, then calls
 * OnReload. OnReload loads earlier prepared transactions once, sets UoM multipliers, fills the
 * grid with display copies and shows the totals. Add and Update run CheckLocations and
 * QuantitiesAvailable, merge into myTransfers and reload, and CheckQuantitiesDone may then call
 * OnButtonDoneOrPost_Click to prepare every line on the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BXMobileLMSData;
using MelneTor.Screens;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    public class TransferStocksQuantitiesBatchEvents : TransferStocksQuantitiesBaseEvents
    {
        /// <summary>
        /// Hides the base Screen with a typed view; the getter casts base.Screen, so it throws
        /// InvalidCastException if the base holds a screen that does not implement
        /// ITransferStocksQuantitiesBatchScreen.
        /// </summary>
        protected new ITransferStocksQuantitiesBatchScreen Screen { get { return (ITransferStocksQuantitiesBatchScreen)base.Screen; } set { base.Screen = value; } }

        /// <summary>
        /// Pending batch transfer lines. The list stays null until OnReload first runs, and
        /// OnActivate calls OnReload. It then holds either the prepared transactions loaded for the
        /// request line or a new empty list. Quantities are stored after conversion through
        /// SelectedUoMToInventoryUoM or multiplication by ItemsPerUnit.
        /// </summary>
        private List<BinStockTransferBatch> myTransfers = null;
        /// <summary>
        /// Set only by SetRecommendedBatchNumber. OnTextBatch_Validating uses it to refill the
        /// batch field when the field is left empty.
        /// </summary>
        private string myRecBatchNumber = null;
        /// <summary>
        /// The batch currently chosen. It can come from a prefill, a scanned barcode or a validated
        /// entry, and ClearFieldsAndSetFocus clears it. CheckLocations stops Add and Update while
        /// it is null.
        /// </summary>
        private string myBatchNumber = null;
        private decimal myQuantity = 0.0M;
        /// <summary>
        /// Assigning through this property, not myQuantity, also pushes the value to the screen
        /// field, which keeps the two in step.
        /// </summary>
        private decimal Quantity 
        {
            get
            {
                return myQuantity;
            }
            set
            {
                myQuantity = value;
                Screen.SetQuantity(myQuantity);
            }
        }
        /// <summary>
        /// Picks the UoM code of the chosen UoM group details first. Without one, it takes the
        /// request line's UoM for request transfers, otherwise the selected bin stock's UoM.
        /// </summary>
        public string UoM
        {
            get { return SelectedUoMGroupDetailsUoMCode ?? (IsFromTransferRequest ? SelectedStockTransferRequestLine.UoM : AppLogic.Me.SelectedBinLocationStockForTransfer.UoM); }
        }
        /// <summary>
        /// Multiplier from inventory UoM to the override UoM for the current item, as returned by
        /// GetFromInventoryQtyMultiplier.
        /// </summary>
        private decimal QtyMultiplier
        {
            get
            {
                return GetFromInventoryQtyMultiplier(myItemCode, AppLogic.OverrideUoMCode);
            }
        }

        /// <summary>
        /// With a selected bin stock, only lines with that stock's item, item type and from
        /// warehouse are summed, plus its bin when the stock has one. Without a selected stock, all
        /// lines count. Example: stock WH1/BIN-A with lines of 2.5 and 1.25 from BIN-A and 4 from
        /// BIN-B gives 3.75.
        /// </summary>
        private decimal TotalSelectedQuantity
        {
            get
            {
                decimal actualSelectedQty = 0.0M;
                BinLocationStock binStock = AppLogic.Me.SelectedBinLocationStockForTransfer;
                if (binStock != null)
                {
                    if (myTransfers != null)
                    {
                        actualSelectedQty += myTransfers.Where(t => t.ItemCode == binStock.ItemCode && t.FromWarehouseCode == binStock.WarehouseCode
                                                                && (string.IsNullOrEmpty(binStock.BinLocationCode) || t.FromBinLocationCode == binStock.BinLocationCode)
                                                                && t.ItemType == binStock.ItemType).Sum(t => t.Quantity);
                    }
                }
                else
                {
                    if (myTransfers != null)
                        actualSelectedQty += myTransfers.Sum(t => t.Quantity);
                }
                // Math.Round on a decimal rounds half to even, so with 2 digits 0.125 becomes
                // 0.12.
                return Math.Round(actualSelectedQty, Util.NFI.NumberDecimalDigits);
            }
        }
        #region Overrides
        /// <summary>
        /// Order matters here. Locations and the batch are set up first, and the quantity is reset.
        /// The GS1-128 prefill comes next, then OnReload fills the grid and totals. A bin and batch
        /// handed over on AppLogic.Me are applied last, and each is validated as if typed.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();
            // While this is true, OnFocused_Changed does not copy a grid row into the fields when
            // filling the grid moves the focus.
            myPreventFocusChange = true;
            BinLocationStock selectedStock = AppLogic.Me.SelectedBinLocationStockForTransfer;
            if (selectedStock != null)
            {
                Warehouse fromWarehouse = GetWarehouse(selectedStock.WarehouseCode);
                // A bin-activated source warehouse needs a bin, so the from-bin field stays
                // editable. Otherwise the field is disabled and the warehouse code is shown.
                if (fromWarehouse.BinActivated)
                    Screen.EnableBinLocationFrom();
                else
                    Screen.DisableBinLocationFrom(fromWarehouse.WarehouseCode);
                myFromWarehouse = fromWarehouse;
                string recommendedBatch = null;
                // The unique batch is looked up in the stock's bin when it has one, otherwise in
                // its warehouse.
                if (AppLogic.Configuration.PrefillUniqueBatchesForIssues)
                {
                    recommendedBatch = GetUniqueBatchForItemAndBinOrWarehouse(selectedStock.ItemCode,
                        string.IsNullOrEmpty(selectedStock.BinLocationCode) ? selectedStock.WarehouseCode : selectedStock.BinLocationCode);
                    if (!string.IsNullOrEmpty(recommendedBatch))
                    {
                        myBatchNumber = recommendedBatch;
                    }
                }
                // When the distribution number filter is filled, the stock's own batch replaces
                // any unique-batch recommendation.
                if (AppLogic.IsDistNumberFilterFilled && !string.IsNullOrEmpty(selectedStock.BatchNumber))
                {
                    myBatchNumber = recommendedBatch = selectedStock.BatchNumber;
                }

                Screen.SetDisplayData(selectedStock.ItemCode, selectedStock.ItemName,
                    recommendedBatch);

                // The source is fixed by the selected stock, so the field shows its bin or
                // warehouse and is locked.
                Screen.FillAndDisableFromLocation(string.IsNullOrEmpty(selectedStock.BinLocationCode) ? selectedStock.WarehouseCode : selectedStock.BinLocationCode);
            }
            else if (SelectedStockTransferRequestLine != null)
            {
                // For a request line the batch display starts empty, and both source and
                // destination warehouses come from the line.
                Screen.SetDisplayData(SelectedStockTransferRequestLine.ItemCode, SelectedStockTransferRequestLine.ItemName,
                    null);
                Warehouse fromWarehouse = GetWarehouse(SelectedStockTransferRequestLine.WarehouseCodeFrom);
                if (fromWarehouse.BinActivated)
                    Screen.EnableBinLocationFrom();
                else
                    Screen.DisableBinLocationFrom(fromWarehouse.WarehouseCode);
                myFromWarehouse = fromWarehouse;

                Warehouse toWarehouse = GetWarehouse(SelectedStockTransferRequestLine.WarehouseCodeTo);
                if (toWarehouse.BinActivated)
                {
                    Screen.EnableBinLocationTo();
                    // A remembered destination is reused only when it lies in the line's
                    // destination warehouse and that warehouse uses bins.
                    if (AppLogic.Configuration.StickyDestinationLocationForTransfers && AppLogic.LastSTRequestDestination != null && AppLogic.LastSTRequestDestination.WarehouseCode == toWarehouse.WarehouseCode)
                    {
                        myToLocation = AppLogic.LastSTRequestDestination;
                        Screen.SetToBinLocation(AppLogic.LastSTRequestDestination.BinLocationCode, false);
                    }
                }
                else
                    Screen.DisableBinLocationTo(toWarehouse.WarehouseCode);
                myToWarehouse = toWarehouse;
            }

            // Without a request line, the remembered destination is applied with no warehouse
            // check.
            if (SelectedStockTransferRequestLine == null && AppLogic.Configuration.StickyDestinationLocationForTransfers && AppLogic.LastSTRequestDestination != null)
            {
                myToLocation = AppLogic.LastSTRequestDestination;
                Screen.SetToBinLocation(AppLogic.LastSTRequestDestination.BinLocationCode, false);
            }

            Quantity = 0.0M;

            // Barcode data is applied only on the first activation, so returning to the screen
            // does not apply the same scan again.
            if (myFirstActivation)
            {
                FillFieldsByGS1128();
            }

            // For request lines with a prefill setting other than None, AutoFillQuantity runs
            // inside this call and replaces any quantity set by the barcode prefill.
            OnReload();

            // Focus changes start moving row data into the fields only after the grid has been
            // filled.
            myPreventFocusChange = false;
            myFirstActivation = false;

            if (!string.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
            {
                Screen.SetFromBinLocation(AppLogic.Me.SelectedBinLocationCode, false);
                // Runs the normal bin validation, which can also prefill a unique batch for
                // request lines.
                OnTextFromLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
            }

            if (!string.IsNullOrEmpty(AppLogic.Me.SelectedBatchNumber))
            {
                Screen.SetBatchNumber(AppLogic.Me.SelectedBatchNumber, false);
                // OnTextBatch_Validating clears AppLogic.Me.SelectedBatchNumber itself, so the
                // handed-over batch is applied once.
                OnTextBatch_Validating(AppLogic.Me.SelectedBatchNumber);
            }

            // Cleared so that a later item selection is not taken for this one, and the bin is
            // not applied again on a later activation.
            AppLogic.SelectedItem = null;
            AppLogic.Me.SelectedBinLocationCode = null;
        }

        /// <summary>
        /// Works only for strategy transfers. Each draft-line batch quantity is reduced by what
        /// existing mobile transactions already take from that line. The first batch with a
        /// positive remainder, in the dictionary's enumeration order, is kept. Example: draft A=10
        /// and B=5 with A=10 already taken leaves A=0 and B=5, so B is chosen.
        /// </summary>
        private void SetRecommendedBatchNumber()
        {
            if (IsForStrategies)
            {
                using (LMSServices services = new LMSServices())
                {
                    Dictionary<string, decimal> batches = services.Services.GetBatchNumberQuantitiesForDocumentDraftLine(AppLogic.BLRequestCtx,
                        SelectedStockTransferRequest.DocEntry, SelectedStockTransferRequestLine.LineNumber);

                    List<BinStockTransferBatch> allocatedBatchQuantities =
                        services.Services.GetMobileTransactionsConvertedToBatchTransfers(AppLogic.BLRequestCtx,
                        SelectedStockTransferRequestLine.DocEntry, SelectedStockTransferRequestLine.LineNumber,
                        VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.InventoryTransferRequest),
                        VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer));

                    if (allocatedBatchQuantities != null)
                    {
                        foreach (BinStockTransferBatch batch in allocatedBatchQuantities)
                        {
                            // Transactions for batches that are not on the draft line are ignored,
                            // not added as new keys.
                            if (batches.ContainsKey(batch.BatchNumber))
                                batches[batch.BatchNumber] -= batch.Quantity;
                        }
                    }

                    // When no batch has a positive remainder, myRecBatchNumber keeps whatever
                    // value it already had.
                    foreach (KeyValuePair<string, decimal> batch in batches)
                    {
                        if (batch.Value > 0)
                        {
                            myRecBatchNumber = batch.Key;
                            break;
                        }
                    }
                }

                // The recommendation goes into the field only when no batch has been chosen yet,
                // so a scanned or prefilled batch is not overwritten.
                if (!string.IsNullOrEmpty(myRecBatchNumber) && string.IsNullOrEmpty(myBatchNumber))
                {
                    Screen.SetBatchNumber(myRecBatchNumber, true);
                }
            }
        }

        #endregion

        #region Screen Events
        /// <summary>
        /// Rebuilds everything the screen shows from myTransfers: the line multipliers, the grid
        /// rows, the total and selected quantities, the UoM text and the autofilled quantity. It
        /// runs after every Add and Update as well as on activation.
        /// </summary>
        public void OnReload()
        {
            BinLocationStock selectedStock = AppLogic.Me.SelectedBinLocationStockForTransfer;
            Item item = IsFromTransferRequest ? SelectedStockTransferRequestLine.Item : selectedStock.Item;
            // Worked out before the try so that the finally block can show a UoM even when loading
            // fails.
            string inventoryUoM = !string.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? AppLogic.OverrideUoMCode : item.InventoryUoMName;
            try
            {
                Screen.SetCursorToWait();
                using (LMSServices services = new LMSServices())
                {
                    // Loads only while myTransfers is null. Later reloads keep the in-memory list,
                    // so lines added on this screen are not replaced by server data.
                    if (myTransfers == null && SelectedStockTransferRequest != null && SelectedStockTransferRequestLine != null)
                        myTransfers = services.Services.GetMobileTransactionsConvertedToBatchTransfers(AppLogic.BLRequestCtx, SelectedStockTransferRequest.DocEntry, SelectedStockTransferRequestLine.LineNumber,
                            VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.InventoryTransferRequest),
                            VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer));

                    if (myTransfers == null)
                        myTransfers = new List<BinStockTransferBatch>();

                    // Lines at zero or below are dropped here. An Update to 0, or a negative Add
                    // with no matching line, disappears at the next reload.
                    myTransfers.RemoveAll(stock => stock.Quantity <= 0);

                    foreach (BinStockTransferBatch b in myTransfers)
                    {
                        // For an item with no UoM group (UoMGroup < 0), on a
                        // recommendation line, the line takes the override or inventory UoM. Its multiplier
                        // is the reciprocal of ItemsPerUnit; for example, 12 items per unit gives
                        // 1/12.
                        if (TransferType != VVInventoryTransferType.VVInventoryTransferTypeEnum.Standard &&
                            SelectedStockTransferRequestLine.Item.UoMGroup < 0)
                        {
                            b.UoM = AppLogic.OverrideUoMCode;
                            if (string.IsNullOrEmpty(b.UoM))
                                b.UoM = SelectedStockTransferRequestLine.Item.InventoryUoMName;

                            // Example: ItemsPerUnit 12 gives a multiplier of 1/12.
                            b.QtyMultiplier = 1 / SelectedStockTransferRequestLine.ItemsPerUnit;
                        }
                        else
                            b.QtyMultiplier = GetFromInventoryQtyMultiplier(b.ItemCode, b.UoM);
                    }

                    // The grid receives copies, so dividing the quantity for display leaves the
                    // stored values in myTransfers unchanged.
                    List<BinStockTransferBatch> uiContext = new List<BinStockTransferBatch>();

                    foreach (BinStockTransferBatch t in myTransfers)
                    {

                        uiContext.Add(new BinStockTransferBatch
                                {
                                    FromBinInternalNumber = t.FromBinInternalNumber,
                                    FromBinLocationCode = t.FromBinLocationCode,
                                    FromWarehouseCode = t.FromWarehouseCode,
                                    BatchInternalNumber = t.BatchInternalNumber,
                                    BatchNumber = t.BatchNumber,
                                    CardCode = t.CardCode,
                                    ItemCode = t.ItemCode,
                                    ItemName = t.ItemName,
                                    ItemType = t.ItemType,
                                    QtyMultiplier = IsOverrideUoMStockTransferRequest ? QtyMultiplier * SelectedStockTransferRequestLine.ItemsPerUnit : t.QtyMultiplier,
                                    Quantity = t.Quantity / (SelectedStockTransferRequestLine != null ? SelectedStockTransferRequestLine.ItemsPerUnit : 1),
                                    ToBinInternalNumber = t.ToBinInternalNumber,
                                    ToBinLocationCode = t.ToBinLocationCode,
                                    ToWarehouseCode = t.ToWarehouseCode,
                                    UoM = IsOverrideUoMStockTransferRequest ? AppLogic.OverrideUoMCode : t.UoM
                                });
                    }

                    // A row is removed when both its bin and its warehouse differ from the
                    // selected stock, or when its item or type differs. For stock WH1/BIN-A, a
                    // WH1/BIN-B row stays and a WH2/BIN-C row goes. This filter is looser than the
                    // one in TotalSelectedQuantity.
                    if (selectedStock != null && uiContext.Count > 0)
                    {
                        List<BinStockTransferBatch> itemsToBeRemoved = uiContext.Where(transfer =>
                                    (transfer.FromBinLocationCode != selectedStock.BinLocationCode &&
                                    transfer.FromWarehouseCode != selectedStock.WarehouseCode) ||
                                    transfer.ItemCode != selectedStock.ItemCode || transfer.ItemType != selectedStock.ItemType).ToList();
                        foreach (BinStockTransferBatch itr in itemsToBeRemoved)
                            uiContext.Remove(itr);
                    }
                    Screen.FillDataRepeater(uiContext);

                    if (AppLogic.SelectedUoMGroupDetails == null)
                        FillSelectedUoMGroupDetailsWithInventoryUoM(myItemCode);

                    // For a request, the total comes from AppLogic.OverrideQuantity and falls back
                    // to the line's OpenQuantity when that is 0. Example: OpenQuantity 48 with
                    // ItemsPerUnit 12 is shown as 4, and 24 selected is shown as 2.
                    decimal onHandQty = IsFromTransferRequest ? AppLogic.OverrideQuantity : selectedStock.OnHandQuantity;
                    if (onHandQty == 0 && IsFromTransferRequest)
                        onHandQty = SelectedStockTransferRequestLine.OpenQuantity;
                    decimal itemsPerUnit = IsFromTransferRequest ? SelectedStockTransferRequestLine.ItemsPerUnit : 1;
                    decimal multiplier = IsOverrideUoMStockTransferRequest ? QtyMultiplier * itemsPerUnit : QtyMultiplier;
                    Screen.FillTotalQuantity(onHandQty / itemsPerUnit, TotalSelectedQuantity / itemsPerUnit, multiplier, AppLogic.OverrideUoMCode);
                }
                // Sits inside the try after the service block, so any earlier failure skips the
                // recommendation.
                SetRecommendedBatchNumber();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                // In finally, the UoM text, autofill and cursor reset run whether loading
                // succeeded or not.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? inventoryUoM : SelectedUoMGroupDetailsUoMCode);
                AutoFillQuantity();
                TrySetCursorToDefault();

            }
        }

        /// <summary>
        /// Applies only a decoded batch barcode. It sets both the batch field and the quantity, and
        /// the Quantity setter updates the screen.
        /// </summary>
        protected void FillFieldsByGS1128()
        {
            if (AppLogic.Me.BarCodeDecoded != null &&
                AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                myBatchNumber = AppLogic.Me.BarCodeDecoded.BatchNumber;
                Screen.SetBatchNumber(myBatchNumber, false);
                Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
            }
        }

        /// <summary>
        /// Returns true only when two checks pass. First, stock available at the source minus
        /// prepared quantity must cover neededQty. Second, on-hand stock from the Int32.MinValue
        /// bin query minus stock allocated to bins must cover it too. Failures show a message and
        /// return false, and so do exceptions. Example: available 10 and prepared 3 with 8 needed
        /// gives 7 &lt; 8, so it fails.
        /// </summary>
        private bool QuantitiesAvailable(decimal neededQty)
        {
            try
            {
                neededQty = Math.Round(neededQty, Util.NFI.NumberDecimalDigits);
                string fromWarehouseCode = AppLogic.Me.SelectedBinLocationStockForTransfer != null ? AppLogic.Me.SelectedBinLocationStockForTransfer.WarehouseCode : SelectedStockTransferRequestLine.WarehouseCodeFrom;
                // With no request line, -1 stands in for the document entry and line number sent
                // to the service.
                int objEntry = SelectedStockTransferRequestLine != null ? SelectedStockTransferRequestLine.DocEntry : -1;
                int objLineNum = SelectedStockTransferRequestLine != null ? SelectedStockTransferRequestLine.LineNumber : -1;
                // The object type follows the source: StockTransfer when a bin stock is selected,
                // otherwise InventoryTransferRequest.
                int objType = VVDocumentType.ToInt(AppLogic.Me.SelectedBinLocationStockForTransfer != null ? VVDocumentType.VVDocumentTypeEnum.StockTransfer : VVDocumentType.VVDocumentTypeEnum.InventoryTransferRequest);

                using (LMSServices services = new LMSServices())
                {
                    Batch batch = services.Services.GetBatch(AppLogic.BLRequestCtx, myItemCode, myBatchNumber);
                    // An unknown batch fails at once, before any stock query.
                    if (batch == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BatchIDNotFound", myBatchNumber));
                        return false;
                    }
                    decimal availableStockQty = services.Services.GetAvailableBatchStockQuantity(
                        AppLogic.BLRequestCtx, myFromLocation != null ? myFromLocation.InternalNumber : Int32.MinValue, fromWarehouseCode, myItemCode, batch.BatchNumber, AppLogic.Me.Employee.BranchId);

                    decimal preparedQty = services.Services.GetPreparedBatchStockQuantity(
                        AppLogic.BLRequestCtx, myFromLocation != null ? myFromLocation.InternalNumber : Int32.MinValue, fromWarehouseCode, myItemCode, batch.BatchNumber, objEntry, objLineNum,
                        objType);

                    if (availableStockQty - preparedQty < neededQty)
                    {
                        // The message that mentions prepared stock is used only when some stock is
                        // prepared.
                        string errorMsg = preparedQty > 0 ?
                                            AppLogic.TranslateText("NotEnoughStockForItem", myItemCode, availableStockQty, preparedQty, availableStockQty - preparedQty, neededQty)
                                            : AppLogic.TranslateText("NotEnoughCurrentStockForItem", myItemCode, availableStockQty);
                        AppLogic.ShowErrorMessage(errorMsg);
                        return false;
                    }

                    // Asked again with Int32.MinValue for the bin, the same value used when no
                    // from bin is set.
                    decimal currentOnHandStockQty = services.Services.GetAvailableBatchStockQuantity(
                        AppLogic.BLRequestCtx, Int32.MinValue, fromWarehouseCode, myItemCode, batch.BatchNumber, AppLogic.Me.Employee.BranchId);

                    Dictionary<int, decimal> allocatedStocks = batch != null ?
                        services.Services.GetAllocatedBatchStocks(
                        AppLogic.BLRequestCtx, fromWarehouseCode, myItemCode, batch.SysNumber, objEntry, objLineNum, objType)
                        : null;

                    decimal allocatedTotalQty = allocatedStocks != null && allocatedStocks.Count > 0 ? allocatedStocks.Values.Sum() : 0;

                    if (currentOnHandStockQty - allocatedTotalQty < neededQty)
                    {
                        string allBinCodes = string.Empty;
                        if (allocatedStocks != null && allocatedStocks.Count > 0)
                        {
                            // Example: keys 101 and 205 build "101, 205, ", and the trailing two
                            // characters are cut to give "101, 205".
                            foreach (int binCode in allocatedStocks.Keys)
                            {
                                allBinCodes += binCode + ", ";
                            }
                            if (allBinCodes.Length > 1)
                                allBinCodes = allBinCodes.Substring(0, allBinCodes.Length - 2);
                        }
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughAllocatedStockForItem", myItemCode, currentOnHandStockQty, allocatedTotalQty, allBinCodes));
                        return false;
                    }
                }

                return true;

            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Checks are done in order and stop at the first failure: both ends set, ends different,
        /// bin-activated warehouses given a bin, batch chosen. It also fills myFromWarehouse and
        /// myToWarehouse from a bin's warehouse code when they are null, which the matching code in
        /// later methods depends on.
        /// </summary>
        private bool CheckLocations()
        {
            if (myFromLocation == null && myFromWarehouse == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("FromBinLocation"));
                return false;
            }
            if (myToLocation == null && myToWarehouse == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("ToBinLocation"));
                return false;
            }
            // Only bin codes are compared here. A bin-to-warehouse route passes this check.
            if (myToLocation != null && myFromLocation != null && myFromLocation.BinLocationCode == myToLocation.BinLocationCode)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("FromAndToBinLocationsMustBeDifferent"));
                return false;
            }
            if (myToLocation == null && myFromLocation == null && myFromWarehouse == myToWarehouse)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("FromAndToBinLocationsMustBeDifferent"));
                return false;
            }
            if (myFromWarehouse == null && myFromLocation != null)
            {
                myFromWarehouse = GetWarehouse(myFromLocation.WarehouseCode);
            }
            if (myFromWarehouse != null && myFromWarehouse.BinActivated && myFromLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIsBinActivated", myFromWarehouse.WarehouseCode));
                return false;
            }
            if (myToWarehouse == null && myToLocation != null)
            {
                myToWarehouse = GetWarehouse(myToLocation.WarehouseCode);
            }
            if (myToWarehouse != null && myToWarehouse.BinActivated && myToLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIsBinActivated", myToWarehouse.WarehouseCode));
                return false;
            }
            if (myBatchNumber == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BatchNumber"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds the first line on the same route as the current fields: source and destination are
        /// each matched by bin code when a bin is set, else by warehouse code. Batch, item and UoM
        /// must match as well. The batch comparison ignores case through ToLower. It needs
        /// myTransfers loaded and myBatchNumber set.
        /// </summary>
        private BinStockTransferBatch GetBinStockTransferIfAlreadyAdded()
        {
            if (myFromLocation != null && myToLocation != null)
                return myTransfers.FirstOrDefault(t => t.FromBinLocationCode == myFromLocation.BinLocationCode && t.ToBinLocationCode == myToLocation.BinLocationCode && t.BatchNumber.ToLower() == myBatchNumber.ToLower() 
                                                        && t.ItemCode == myItemCode && t.UoM == UoM);
            else if (myFromLocation == null && myToLocation != null)
                return myTransfers.FirstOrDefault(t => t.FromWarehouseCode == myFromWarehouse.WarehouseCode && t.ToBinLocationCode == myToLocation.BinLocationCode && t.BatchNumber.ToLower() == myBatchNumber.ToLower()
                                                        && t.ItemCode == myItemCode && t.UoM == UoM);
            else if (myFromLocation != null && myToLocation == null)
                return myTransfers.FirstOrDefault(t => t.FromBinLocationCode == myFromLocation.BinLocationCode && t.ToWarehouseCode == myToWarehouse.WarehouseCode && t.BatchNumber.ToLower() == myBatchNumber.ToLower()
                                                        && t.ItemCode == myItemCode && t.UoM == UoM);
            else
                return myTransfers.FirstOrDefault(t => t.FromWarehouseCode == myFromWarehouse.WarehouseCode && t.ToWarehouseCode == myToWarehouse.WarehouseCode && t.BatchNumber.ToLower() == myBatchNumber.ToLower()
                                                        && t.ItemCode == myItemCode && t.UoM == UoM);
        }
        /// <summary>
        /// Sums all lines on the same route and batch with the same matching as
        /// GetBinStockTransferIfAlreadyAdded. When ignoreUoM is false, a line's UoM must also equal
        /// UoM, and a null and an empty UoM count as equal. Example: 12 in EA and 24 in BOX: with
        /// ignoreUoM true it returns 36; with false and UoM BOX it returns 24.
        /// </summary>
        private decimal GetSelectedQuantity(bool ignoreUoM)
        {
            List<BinStockTransferBatch> binStockTransfers = null;
            if (myFromLocation != null && myToLocation != null)
                binStockTransfers = myTransfers.Where(t => t.FromBinLocationCode == myFromLocation.BinLocationCode && t.ToBinLocationCode == myToLocation.BinLocationCode && t.BatchNumber.ToLower() == myBatchNumber.ToLower()
                                                        && t.ItemCode == myItemCode && (ignoreUoM || t.UoM == UoM || (string.IsNullOrEmpty(t.UoM) && string.IsNullOrEmpty(UoM)))).ToList();
            else if (myFromLocation == null && myToLocation != null)
                binStockTransfers = myTransfers.Where(t => t.FromWarehouseCode == myFromWarehouse.WarehouseCode && t.ToBinLocationCode == myToLocation.BinLocationCode && t.BatchNumber.ToLower() == myBatchNumber.ToLower()
                                                        && t.ItemCode == myItemCode && (ignoreUoM || t.UoM == UoM || (string.IsNullOrEmpty(t.UoM) && string.IsNullOrEmpty(UoM)))).ToList();
            else if (myFromLocation != null && myToLocation == null)
                binStockTransfers = myTransfers.Where(t => t.FromBinLocationCode == myFromLocation.BinLocationCode && t.ToWarehouseCode == myToWarehouse.WarehouseCode && t.BatchNumber.ToLower() == myBatchNumber.ToLower()
                                                        && t.ItemCode == myItemCode && (ignoreUoM || t.UoM == UoM || (string.IsNullOrEmpty(t.UoM) && string.IsNullOrEmpty(UoM)))).ToList();
            else
                binStockTransfers = myTransfers.Where(t => t.FromWarehouseCode == myFromWarehouse.WarehouseCode && t.ToWarehouseCode == myToWarehouse.WarehouseCode && t.BatchNumber.ToLower() == myBatchNumber.ToLower()
                                                        && t.ItemCode == myItemCode && (ignoreUoM || t.UoM == UoM || (string.IsNullOrEmpty(t.UoM) && string.IsNullOrEmpty(UoM)))).ToList();
            if (binStockTransfers != null)
                return binStockTransfers.Sum(t => t.Quantity);
            else
                return 0.0M;
        }

        public void OnButtonAdd_Click()
        {
            if (!IsServerConnectionAlive())
                return;
            if (!CheckLocations())
                return;
            // The on-hand check adds the new amount to everything already selected from this
            // stock.
            if (AppLogic.Me.SelectedBinLocationStockForTransfer != null && AppLogic.Me.SelectedBinLocationStockForTransfer.OnHandQuantity < TotalSelectedQuantity + SelectedUoMToInventoryUoM(myItemCode, myQuantity))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("InsufficientQuantity"));
                return;
            }
            // A zero quantity ends the click silently, after the location and on-hand checks.
            if (myQuantity == 0.0M)
                return;

            decimal itemsPerUnit = IsFromTransferRequest ? SelectedStockTransferRequestLine.ItemsPerUnit : 1;
            // Example: with no UoM group details, quantity 2 and ItemsPerUnit 12 give 24.
            decimal qty = (AppLogic.SelectedUoMGroupDetails != null) ? SelectedUoMToInventoryUoM(myItemCode, myQuantity) : myQuantity * itemsPerUnit;

            BinStockTransferBatch alreadyAdded = GetBinStockTransferIfAlreadyAdded();

            // A negative amount may reduce an existing line but not take it below zero. Existing
            // 24 plus -12 is accepted; 24 plus -30 is rejected.
            if (alreadyAdded != null && alreadyAdded.Quantity + qty < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            // Availability is checked for everything already on this route and batch, across all
            // UoMs, plus the new amount.
            if (!QuantitiesAvailable(GetSelectedQuantity(true) + qty))
                return;

            // Adds to the matching line instead of creating a duplicate.
            if (alreadyAdded == null)
                AddNewBinStockTransferToMyTransfers();
            else
                alreadyAdded.Quantity += qty;

            OnReload();

            if (IsFromTransferRequest && AppLogic.Configuration.PrefillQtyForTransferRequest == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                Quantity = 0M;

            ClearFieldsAndSetFocus();
            // May call OnButtonDoneOrPost_Click when the request line is complete.
            CheckQuantitiesDone();
        }

        /// <summary>
        /// Unlike Add, this sets the matching line's quantity to the entered amount. A quantity of
        /// 0 is allowed and removes the line at the next OnReload.
        /// </summary>
        public void OnButtonUpdate_Click()
        {
            if (!IsServerConnectionAlive())
                return;
            if (!CheckLocations())
                return;
            if (myQuantity < 0.0M)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            decimal itemsPerUnit = IsFromTransferRequest ? SelectedStockTransferRequestLine.ItemsPerUnit : 1;

            decimal qty = (AppLogic.SelectedUoMGroupDetails != null) ? SelectedUoMToInventoryUoM(myItemCode, myQuantity) : myQuantity * itemsPerUnit;

            decimal totalSelectedQty = TotalSelectedQuantity + qty - GetSelectedQuantity(false);
            if (AppLogic.Me.SelectedBinLocationStockForTransfer != null && AppLogic.Me.SelectedBinLocationStockForTransfer.OnHandQuantity < totalSelectedQty)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("InsufficientQuantity"));
                return;
            }

            // Availability is checked for the route total across all UoMs, with the old same-UoM
            // quantity swapped for the new one.
            if (!QuantitiesAvailable(GetSelectedQuantity(true) + qty - GetSelectedQuantity(false)))
                return;

            BinStockTransferBatch alreadyAdded = GetBinStockTransferIfAlreadyAdded();
            if (alreadyAdded == null)
                AddNewBinStockTransferToMyTransfers();
            else
                alreadyAdded.Quantity = qty;

            OnReload();

            if (IsFromTransferRequest && AppLogic.Configuration.PrefillQtyForTransferRequest == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                Quantity = 0M;

            ClearFieldsAndSetFocus();
            CheckQuantitiesDone();
        }

        /// <summary>
        /// Acts only for request lines when screens may close on completion. With a total field,
        /// selected and OverrideQuantity must format the same. Otherwise the requested amount,
        /// OpenQuantity for Standard transfers and Quantity for others, times ItemsPerUnit, must be
        /// reached. Example: OpenQuantity 4, ItemsPerUnit 12 and 48 selected posts.
        /// </summary>
        private void CheckQuantitiesDone()
        {
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
                return;
            if (SelectedStockTransferRequestLine == null)
                return;
            if (Screen.HasTotalQuantity)
            {
                if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
                {
                    OnButtonDoneOrPost_Click();
                }
            }
            else
            {
                decimal requestedQuantity = (TransferType == VVInventoryTransferType.VVInventoryTransferTypeEnum.Standard ? SelectedStockTransferRequestLine.OpenQuantity : SelectedStockTransferRequestLine.Quantity);
                decimal selectedQuantity = TotalSelectedQuantity;

                // Both sides go through QuantityFormat and are parsed again, so only their
                // formatted values are compared.
                if (decimal.Parse(selectedQuantity.ToString(QuantityFormat)) >= decimal.Parse((requestedQuantity * SelectedStockTransferRequestLine.ItemsPerUnit).ToString(QuantityFormat)))
                {
                    OnButtonDoneOrPost_Click();
                }
            }
        }

        /// <summary>
        /// Clears quantity and batch before the base reset. myTransfers is kept, so the lines added
        /// so far stay.
        /// </summary>
        protected override void ClearFieldsAndSetFocus()
        {
            Quantity = 0.0M;
            myBatchNumber = null;
            Screen.ClearBatchNumber();
            base.ClearFieldsAndSetFocus();
        }

        /// <summary>
        /// Prefills the quantity for request lines only: 1 for the One setting, or the remaining
        /// amount for RemainingQuantity. Remaining is the requested amount minus the selected
        /// total, divided by ItemsPerUnit and scaled to the current UoM. Example: open 60, pending
        /// 0, selected 24, ItemsPerUnit 12 and multiplier 1 give 3.
        /// </summary>
        private void AutoFillQuantity()
        {
            if (!IsFromTransferRequest)
                return;
            if (SelectedStockTransferRequestLine == null || AppLogic.Configuration.PrefillQtyForTransferRequest == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                return;
            if (AppLogic.Configuration.PrefillQtyForTransferRequest == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
            {
                Quantity = 1;
            }
            else if (AppLogic.Configuration.PrefillQtyForTransferRequest == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
            {
                // With a total field, the requested amount is AppLogic.OverrideQuantity; otherwise
                // it is open minus pending on the line.
                decimal requestedQuantity = (Screen.HasTotalQuantity ? AppLogic.OverrideQuantity : (SelectedStockTransferRequestLine.OpenQuantity - SelectedStockTransferRequestLine.PendingQuantity));
                decimal preparationTotalQuantity = TotalSelectedQuantity;
                decimal missingQuantity = requestedQuantity - preparationTotalQuantity;
                missingQuantity = missingQuantity / SelectedStockTransferRequestLine.ItemsPerUnit;
                missingQuantity = missingQuantity * GetFromInventoryQtyMultiplier(SelectedStockTransferRequestLine.ItemCode, UoM);
                double shorterMissingQuantity = double.Parse(missingQuantity.ToString(QuantityFormat));

                // The double round trip rounds to the QuantityFormat precision. Results below zero
                // are set to 0.
                Quantity = decimal.Parse(shorterMissingQuantity.ToString(QuantityFormat)) < 0 ? 0 : decimal.Parse(shorterMissingQuantity.ToString(QuantityFormat));
            }
        }

        /// <summary>
        /// Builds a new line from the current fields. A missing bin becomes an empty code and an
        /// int.MinValue internal number. The warehouse code falls back to the bin's warehouse. The
        /// quantity is converted the same way as qty in Add and Update.
        /// </summary>
        private void AddNewBinStockTransferToMyTransfers()
        {
            myTransfers.Add(new BinStockTransferBatch
            {
                CardCode = IsFromTransferRequest ? SelectedStockTransferRequest.CardCode : null,
                FromBinLocationCode = myFromLocation != null ? myFromLocation.BinLocationCode : string.Empty,
                FromBinInternalNumber = myFromLocation != null ? myFromLocation.InternalNumber : int.MinValue,
                FromWarehouseCode = myFromWarehouse != null ? myFromWarehouse.WarehouseCode : myFromLocation.WarehouseCode,
                ToBinLocationCode = myToLocation != null ? myToLocation.BinLocationCode : string.Empty,
                ToBinInternalNumber = myToLocation != null ? myToLocation.InternalNumber : int.MinValue,
                ToWarehouseCode = myToWarehouse != null ? myToWarehouse.WarehouseCode : myToLocation.WarehouseCode,
                BatchNumber = myBatchNumber,
                ItemCode = myItemCode,
                ItemName = IsFromTransferRequest ? SelectedStockTransferRequestLine.ItemName : AppLogic.Me.SelectedBinLocationStockForTransfer.ItemName,
                ItemType = ItemType.Batch,
                Quantity = (AppLogic.SelectedUoMGroupDetails != null) ? SelectedUoMToInventoryUoM(myItemCode, myQuantity) : myQuantity * (IsFromTransferRequest ? SelectedStockTransferRequestLine.ItemsPerUnit : 1),
                UoM = UoM
            });
        }

        public void OnTextUoM_Pressed()
        {
            OpenUoMSelectionForItem(myItemCode);
        }

        public void OnButtonDoneOrPost_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            // Outside request lines, posting needs at least some selected stock.
            if (!IsFromTransferRequest && TotalSelectedQuantity == 0.0M)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectStock"));
                return;
            }
            try
            {
                if(Screen.HasTotalQuantity)
                {
                    // With a total field, posting is refused unless the selected total formats the
                    // same as AppLogic.OverrideQuantity.
                    if(TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }

                if (myTransfers.Count > 0)
                {
                    // Sets the override quantity to the selected total once preparation succeeds.
                    List<MobileTransactionParameters> transParams = myTransfers.Select(transfer => NewMobileTransactionParametersForTransfer(transfer, null, transfer.BatchNumber)).ToList();
                    // Every line is sent with its own batch number. If preparation fails the
                    // screen stays open with its lines.
                    if (!TransferStocksPrepareLine(transParams))
                        return;
                    AppLogic.OverrideQuantity = TotalSelectedQuantity;
                }
                else if (SelectedStockTransferRequestLine != null)
                {
                    // With no lines left, the line's earlier mobile transaction entries are
                    // deleted, so quantities prepared before do not remain.
                    using (LMSServices services = new LMSServices())
                        services.Services.DeleteMobileTransactionEntriesForStockTransferLine(AppLogic.BLRequestCtx,
                            SelectedStockTransferRequestLine.DocEntry, SelectedStockTransferRequestLine.LineNumber);
                }
            }
            catch (Exception ex)
            {
                // After an exception OnCancel_Pressed is skipped, so the screen stays as it is.
                AppLogic.HandleException(ex);
                return;
            }

            OnCancel_Pressed();
        }

        /// <summary>
        /// Clears the stored batch first, so a failed check leaves no batch chosen. Empty text, or
        /// text in angle brackets for strategies, puts back the recommended batch. Otherwise the
        /// text is decoded and the batch looked up for the item. A batch barcode must carry a batch
        /// number and, when it lists item codes, the current item.
        /// </summary>
        public void OnTextBatch_Validating(string batchText)
        {
            try
            {
                AppLogic.Me.SelectedBatchNumber = null;
                myBatchNumber = null;
                if (string.IsNullOrEmpty(batchText) || (IsForStrategies && batchText.StartsWith("<") && batchText.EndsWith(">")))
                {
                    if (string.IsNullOrEmpty(myRecBatchNumber))
                        return;
                    Screen.SetBatchNumber(myRecBatchNumber, true);
                    return;
                }

                using (LMSServices services = new LMSServices())
                {
                    // The decoded result is kept on AppLogic.Me, where OnFocused_Changed later
                    // reads its type.
                    AppLogic.Me.BarCodeDecoded = DecodeBarCode(batchText);

                    string searchBatchValue;
                    if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                    {
                        if (AppLogic.Me.BarCodeDecoded.ItemCodes.Count > 0 && !AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(myItemCode))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                            myBatchNumber = null;
                            Screen.ClearBatchNumber();
                            return;
                        }
                        if (string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.BatchNumber))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainBatchNumber"));
                            myBatchNumber = null;
                            Screen.ClearBatchNumber();
                            return;
                        }
                        searchBatchValue = AppLogic.Me.BarCodeDecoded.BatchNumber;
                    }
                    else
                    {
                        // Any other decode uses the raw value, or an empty string when decoding
                        // returned null.
                        searchBatchValue = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";
                    }

                    Batch batch = services.Services.GetBatch(AppLogic.BLRequestCtx, myItemCode, searchBatchValue);

                    if (batch == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BatchIDNotFound", searchBatchValue));
                        Screen.FocusOnBatchNumber();
                    }
                    else
                    {
                        // The batch number is taken from the service result rather than the typed
                        // text.
                        myBatchNumber = batch.BatchNumber;
                        if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                        {
                            Screen.SetBatchNumber(myBatchNumber, false);
                            // Only a batch barcode rewrites the field, and its quantity is used
                            // only when it is not zero.
                            if (AppLogic.Me.BarCodeDecoded.Quantity != 0.0M)
                                Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// After the base validation, a request line with unique-batch prefill gets the only batch
        /// in the bin, or in the source warehouse when the text is empty. That batch replaces any
        /// batch already chosen.
        /// </summary>
        public override void OnTextFromLocation_Validating(string fromLocation)
        {
            base.OnTextFromLocation_Validating(fromLocation);
            try
            {
                string recommendedBatch = null;
                if (SelectedStockTransferRequestLine != null && AppLogic.Configuration.PrefillUniqueBatchesForIssues)
                {
                    recommendedBatch = GetUniqueBatchForItemAndBinOrWarehouse(SelectedStockTransferRequestLine.ItemCode,
                        string.IsNullOrEmpty(fromLocation) ? SelectedStockTransferRequestLine.WarehouseCodeFrom : fromLocation);
                    if (!string.IsNullOrEmpty(recommendedBatch))
                    {
                        myBatchNumber = recommendedBatch;
                        Screen.SetBatchNumber(recommendedBatch, false);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Resets the quantity to 0 first. A batch barcode supplies the quantity; here an empty
        /// item code list also fails the item check. A matching item barcode sets its UoM and
        /// quantity 1, and may add at once. Other text is parsed as a number. When decoding returns
        /// null, nothing more happens and the quantity stays 0.
        /// </summary>
        public void OnTextQuantity_Validating(string text)
        {
            Quantity = 0.0M;
            if (string.IsNullOrEmpty(text))
                return;

            AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);

            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(myItemCode))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                    Quantity = 0.0M;
                    return;
                }
                Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
            }
            else if (AppLogic.Me.BarCodeDecoded != null)
            {
                Item item = GetItem(myItemCode);
                UoM matchingUoM;
                if (BarCodeExistsForItem(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", out matchingUoM))
                {
                    if (matchingUoM != null)
                    {
                        // Switching the UoM group details to the barcode's UoM changes the
                        // conversion that Add applies to this quantity.
                        AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(matchingUoM.AbsEntry);
                        Screen.SetUoMText(matchingUoM.UoMName);
                    }
                    Quantity = 1.0M;
                    // With auto-post on scan, each matching scan adds one unit straight away
                    // through the normal Add checks.
                    if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
                        OnButtonAdd_Click();
                    return;
                }

                // The separator is replaced first so that Util.DecimalParseable sees the form it
                // expects.
                text = Util.ReplaceDecimalSeparator(text);
                if (Util.DecimalParseable(text))
                    Quantity = Util.DecimalParse(text);
                else
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotExistForItem", text, myItemCode));
                    Quantity = 0.0M;
                    Screen.FocusOnQuantity();
                }
            }
        }

        public void OnFindStocks_Pressed()
        {
            if (!IsServerConnectionAlive())
                return;

            // The source warehouse comes from the chosen warehouse, then from the request line,
            // and is otherwise null.
            string warehouseCode = myFromWarehouse != null ? myFromWarehouse.WarehouseCode : (SelectedStockTransferRequestLine != null ? SelectedStockTransferRequestLine.WarehouseCodeFrom : null);

            // Location and batch may be picked in the stock info screen only outside strategies
            // and when configuration allows it.
            AppLogic.NewStockInfoScreen(warehouseCode,
                myFromLocation != null ? myFromLocation.BinLocationCode : null,
                myItemCode, myBatchNumber, (!IsForStrategies && AppLogic.Configuration.AllowSelectingFindStocksLocation),
                 (!IsForStrategies && AppLogic.Configuration.AllowSelectingFindStocksBatch));
        }

        /// <summary>
        /// When a grid row gains focus outside activation, and destinations are not sticky, its
        /// UoM, locations and batch are loaded into the fields. Otherwise the quantity is cleared,
        /// except after a batch barcode scan, which keeps the scanned quantity. AutoFillQuantity
        /// always runs last and may replace the quantity.
        /// </summary>
        public void OnFocused_Changed(BinStockTransferBatch batchStockTransfer)
        {
            if (!myPreventFocusChange && !AppLogic.Configuration.StickyDestinationLocationForTransfers && batchStockTransfer != null)
            {
                Item item = GetItem(batchStockTransfer.ItemCode);
                // The row's UoM becomes the chosen UoM group details, so the next Add or Update
                // converts in the row's unit.
                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(item.UoMGroup, batchStockTransfer.UoM);
                string fromBin = !string.IsNullOrEmpty(batchStockTransfer.FromBinLocationCode) ? batchStockTransfer.FromBinLocationCode : batchStockTransfer.FromWarehouseCode;
                string toBin = !string.IsNullOrEmpty(batchStockTransfer.ToBinLocationCode) ? batchStockTransfer.ToBinLocationCode : batchStockTransfer.ToWarehouseCode;
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? batchStockTransfer.UoM : SelectedUoMGroupDetailsUoMCode);
                Screen.FillAndValidateLocations(fromBin, toBin, batchStockTransfer.BatchNumber);
            }
            else if (AppLogic.Me.BarCodeDecoded == null || AppLogic.Me.BarCodeDecoded.Type != VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                Quantity = 0.0M;
            }
            AutoFillQuantity();
        }
        #endregion Screen Events
    }
}
