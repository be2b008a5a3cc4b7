/*
 * Collects serial-numbered lines for a stock transfer, started either from a selected bin stock
 * (AppLogic.Me.SelectedBinLocationStockForTransfer) or from a transfer request line. The working
 * lines live in myTransfers, and each scanned serial adds one line worth Quantity. OnReload shows
 * copies of those lines in the repeater and recomputes the totals. OnActivate fills the from/to
 * warehouses and locations that CheckLocations, GetBinStockTransferIfAlreadyAdded and
 * AddNewBinStockTransferToMyTransfers read later. Posting first deletes the lines removed on
 * screen, then saves the remaining lines grouped by from/to bin and stores the selected total in
 * AppLogic.OverrideQuantity.
 */
namespace MelneTor.Events
{
    using MelneTor.Screens;
    using BXMobileLMSData;
    using BXMobileLMSData.Enums;
    using static BXMobileLMSData.Util;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Screen events for the serial variant of the transfer quantities screen; location fields,
    /// item code and request selection come from TransferStocksQuantitiesBaseEvents.
    /// </summary>
    public class TransferStocksQuantitiesSerialEvents : TransferStocksQuantitiesBaseEvents
    {
        /// <summary>
        /// Every serial line counts as one unit: OnTextSerialNumber_Validating passes this value to
        /// QuantitiesAvailable and AddNewBinStockTransferToMyTransfers, and QtyMultiplier returns
        /// it.
        /// </summary>
        private const decimal Quantity = 1;
        /// <summary>
        /// Working list of lines for this screen. It stays null until the first OnReload, which
        /// loads prepared lines from the server or starts an empty list, so handlers that index it
        /// assume OnActivate has already run.
        /// </summary>
        private List<BinStockTransferSerial> myTransfers;
        /// <summary>
        /// Line currently focused in the repeater, set by OnFocused_Changed; it is a display copy
        /// built in OnReload, not an element of myTransfers.
        /// </summary>
        private BinStockTransferSerial mySelectedTransfer;
        /// <summary>
        /// Lines removed with OnDelete_Pressed, kept until OnButtonDoneOrPost_Click deletes their
        /// server entries before saving the remaining lines.
        /// </summary>
        private List<BinStockTransferSerial> myTransfersToDelete = new List<BinStockTransferSerial>();
        
        ///<summary>A reference to the screen associated with this event class</summary>
        protected new ITransferStocksQuantitiesSerialScreen Screen
        {
            get
            {
                return (ITransferStocksQuantitiesSerialScreen)base.Screen;
            }
            set
            {
                base.Screen = value;
            }
        }

        /// <summary>
        /// Unit of measure stamped on new lines: the selected UoM group detail code when set,
        /// otherwise the request line's UoM, otherwise the selected bin stock's UoM.
        /// </summary>
        public string UoM
        {
            get
            {
                return SelectedUoMGroupDetailsUoMCode ?? (IsFromTransferRequest ? SelectedStockTransferRequestLine.UoM : AppLogic.Me.SelectedBinLocationStockForTransfer.UoM);
            }
        }

        private decimal QtyMultiplier
        {
            get
            {
                return Quantity;
            }
        }

        /// <summary>
        /// Sum of the line quantities, rounded to the number format's decimal digits. With a
        /// selected bin stock, only lines for the same item, item type and from warehouse count,
        /// and an empty stock bin code matches lines from any bin; with no selected stock, all
        /// lines count.
        /// </summary>
        private decimal TotalSelectedQuantity
        {
            get
            {
                decimal totalSelectedQuantity = 0;

                var selectedStock = AppLogic.Me.SelectedBinLocationStockForTransfer;
                if (selectedStock != null)
                {
                    // Add totals from previous entries
                    if (myTransfers != null)
                    {
                        // Example: stock in warehouse W01 with no bin code and three lines from
                        // W01 for the same item and type adds 1 + 1 + 1 = 3, whatever their from
                        // bins are.
                        totalSelectedQuantity += myTransfers.Where(t => t.ItemCode == selectedStock.ItemCode &&
                                                                     t.FromWarehouseCode == selectedStock.WarehouseCode &&
                                                                     (string.IsNullOrEmpty(selectedStock.BinLocationCode) || t.FromBinLocationCode == selectedStock.BinLocationCode) &&
                                                                     t.ItemType == selectedStock.ItemType)
                                                               .Sum(t => t.Quantity);
                    }
                }
                else if (myTransfers != null)
                {
                    totalSelectedQuantity += myTransfers.Sum(t => t.Quantity);
                }

                return Math.Round(totalSelectedQuantity, NFI.NumberDecimalDigits);
            }
        }
        
        ///<summary>Called when the screen is activated</summary>
        public override void OnActivate()
        {
            // myPreventFocusChange stays true during setup so that focus changes raised while
            // OnReload fills the repeater do not push a line's locations into the location fields
            // through OnFocused_Changed.
            base.OnActivate();
            myPreventFocusChange = true;

            var selectedStock = AppLogic.Me.SelectedBinLocationStockForTransfer;
            if (selectedStock != null)
            {
                // For items managed on release only, the serial field is hidden.
                if (selectedStock.Item.SRIAndBatchManageMethod == VVManageMethod.VVManageMethodEnum.OnReleaseOnly)
                    Screen.HideSerialField();

                // A bin-activated source warehouse needs a from bin, so the field is enabled;
                // otherwise the field is disabled and shows the warehouse code.
                var binActivatedFrom = GetWarehouse(selectedStock.WarehouseCode);
                if (binActivatedFrom.BinActivated)
                    Screen.EnableBinLocationFrom();
                else
                    Screen.DisableBinLocationFrom(binActivatedFrom.WarehouseCode);

                myFromWarehouse = binActivatedFrom;

                Screen.SetDisplayData(selectedStock.ItemCode, selectedStock.ItemName);

                // Serial prefill only happens when a distribution number filter was used to reach
                // this stock.
                if (AppLogic.IsDistNumberFilterFilled && !string.IsNullOrEmpty(selectedStock.SerialNumber))
                    Screen.SetSerialNumber(selectedStock.SerialNumber);

                // The source is fixed by the selected stock: its bin code if it has one, else its
                // warehouse code.
                Screen.FillAndDisableFromLocation(string.IsNullOrEmpty(selectedStock.BinLocationCode) ? selectedStock.WarehouseCode : selectedStock.BinLocationCode);
            }
            else if (SelectedStockTransferRequestLine != null)
            {
                if (SelectedStockTransferRequestLine.Item.SRIAndBatchManageMethod == VVManageMethod.VVManageMethodEnum.OnReleaseOnly)
                    Screen.HideSerialField();

                Screen.SetDisplayData(SelectedStockTransferRequestLine.ItemCode, SelectedStockTransferRequestLine.ItemName);

                var binActivatedFrom = GetWarehouse(SelectedStockTransferRequestLine.WarehouseCodeFrom);
                if (binActivatedFrom.BinActivated)
                    Screen.EnableBinLocationFrom();
                else
                    Screen.DisableBinLocationFrom(binActivatedFrom.WarehouseCode);
                myFromWarehouse = binActivatedFrom;

                // The destination warehouse comes from the request line. For a bin-activated
                // destination, the last request destination is reused only when sticky
                // destinations are configured and it belongs to that same warehouse.
                var binActivatedTo = GetWarehouse(SelectedStockTransferRequestLine.WarehouseCodeTo);
                if (binActivatedTo.BinActivated)
                {
                    Screen.EnableBinLocationTo();

                    // If sticky destination enabled, then try to set the last destination
                    if (AppLogic.Configuration.StickyDestinationLocationForTransfers && AppLogic.LastSTRequestDestination != null && AppLogic.LastSTRequestDestination.WarehouseCode == binActivatedTo.WarehouseCode)
                    {
                        myToLocation = AppLogic.LastSTRequestDestination;
                        Screen.SetToBinLocation(AppLogic.LastSTRequestDestination.BinLocationCode, false);
                    }
                }
                else
                    Screen.DisableBinLocationTo(binActivatedTo.WarehouseCode);
                myToWarehouse = binActivatedTo;
            }

            // If sticky destination enabled, then try to set the last destination
            if (SelectedStockTransferRequestLine == null && AppLogic.Configuration.StickyDestinationLocationForTransfers && AppLogic.LastSTRequestDestination != null)
            {
                myToLocation = AppLogic.LastSTRequestDestination;
                Screen.SetToBinLocation(AppLogic.LastSTRequestDestination.BinLocationCode, false);
            }

            // GS1-128 data from the last scanned barcode fills the serial only on the first
            // activation, so returning from another screen does not overwrite what the user
            // entered.
            if (myFirstActivation)
                FillFieldsByGS1128();

            OnReload();
            myPreventFocusChange = false;
            myFirstActivation = false;

            // A bin code chosen on another screen, such as the stock info screen opened by
            // OnFindStocks_Pressed, is set and validated as the from location, then cleared below
            // so it is applied only once.
            if (!string.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
            {
                Screen.SetFromBinLocation(AppLogic.Me.SelectedBinLocationCode, false);
                OnTextFromLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
            }

            // Both hand-over selections are reset so a later activation does not apply them again.
            AppLogic.SelectedItem = null;
            AppLogic.Me.SelectedBinLocationCode = null;
        }

        /// <summary>
        /// Rebuilds the repeater and the total quantity display from myTransfers. Errors go to
        /// AppLogic.HandleException, and the cursor is restored in all cases.
        /// </summary>
        public void OnReload()
        {
            try
            {
                Screen.SetCursorToWait();

                // Server lines are loaded only while myTransfers is still null, so later reloads
                // keep the in-memory edits instead of reloading them.
                if (myTransfers == null && SelectedStockTransferRequest != null && SelectedStockTransferRequestLine != null) // Only used for scenario "Prepare lines" in serial nmumber selection screen from transfer request
                {
                    using (var services = new LMSServices())
                    {
                        myTransfers = services.Services.GetMobileTransactionsConvertedToSerialTransfers(AppLogic.BLRequestCtx,
                                                                                                        SelectedStockTransferRequest.DocEntry,
                                                                                                        SelectedStockTransferRequestLine.LineNumber,
                                                                                                        VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.InventoryTransferRequest),
                                                                                                        VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer));
                    }
                }

                var selectedStock = AppLogic.Me.SelectedBinLocationStockForTransfer;

                // An empty list is created only when nothing was loaded; a loaded or edited list
                // is shown as copies instead.
                if (myTransfers == null)
                {
                    myTransfers = new List<BinStockTransferSerial>();
                }
                else
                {
                    // The repeater gets copies whose Quantity is divided by the request line's
                    // ItemsPerUnit, so stored inventory units are shown in the line's unit.
                    // Example: 12 with ItemsPerUnit 12 shows 1. Focus events therefore carry these
                    // copies rather than the elements of myTransfers.
                    var actualTransfers = new List<BinStockTransferSerial>();
                    foreach (BinStockTransferSerial transfer in myTransfers)
                    {
                        actualTransfers.Add(new BinStockTransferSerial {
                            CardCode = transfer.CardCode,
                            FromBinInternalNumber = transfer.FromBinInternalNumber,
                            FromBinLocationCode = transfer.FromBinLocationCode,
                            FromWarehouseCode = transfer.FromWarehouseCode,
                            SerialInterNumber = transfer.SerialInterNumber,
                            SerialNumber = transfer.SerialNumber,
                            ItemCode = transfer.ItemCode,
                            ItemName = transfer.ItemName,
                            ItemType = transfer.ItemType,
                            QtyMultiplier = transfer.QtyMultiplier,
                            Quantity = transfer.Quantity / (SelectedStockTransferRequestLine != null ? SelectedStockTransferRequestLine.ItemsPerUnit : 1),
                            ToBinInternalNumber = transfer.ToBinInternalNumber,
                            ToBinLocationCode = transfer.ToBinLocationCode,
                            ToWarehouseCode = transfer.ToWarehouseCode,
                            UoM = transfer.UoM});
                    }

                    // Remove the transfer we want to manage
                    if (selectedStock != null && actualTransfers.Count > 0)
                    {
                        var transfersToDelete = actualTransfers.Where(transfer =>
                                                                    (transfer.FromBinLocationCode != selectedStock.BinLocationCode &&
                                                                    transfer.FromWarehouseCode != selectedStock.WarehouseCode) ||
                                                                    transfer.ItemCode != selectedStock.ItemCode ||
                                                                    transfer.ItemType != selectedStock.ItemType)
                                                               .ToList();
                        foreach (var transfer in transfersToDelete)
                        {
                            actualTransfers.Remove(transfer);
                        }
                    }

                    // Inventory UoM details are filled before the repeater is refreshed when none
                    // are selected yet.
                    if (AppLogic.SelectedUoMGroupDetails == null)
                        FillSelectedUoMGroupDetailsWithInventoryUoM(myItemCode);

                    Screen.FillDataRepeater(actualTransfers);
                }

                var item = GetItem(myItemCode);
                // The selected UoM group is reset to the item's inventory UoM on every reload.
                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(item.UoMGroup, item.InventoryUoMName);

                // Target quantity is the override quantity for a request, falling back to the
                // line's open quantity when that is zero, or the stock's on-hand quantity
                // otherwise.
                var quantity = IsFromTransferRequest ? AppLogic.OverrideQuantity : selectedStock.OnHandQuantity;
                if (quantity == 0 && IsFromTransferRequest)
                    quantity = SelectedStockTransferRequestLine.OpenQuantity;
                var itemsPerUnit = IsFromTransferRequest ? SelectedStockTransferRequestLine.ItemsPerUnit : 1;

                // Target and selected totals are both divided by ItemsPerUnit before display.
                // Example: OpenQuantity 24 with ItemsPerUnit 12 and 12 units selected shows 2 and
                // 1 in the line's UoM.
                Screen.FillTotalQuantity(quantity / itemsPerUnit, TotalSelectedQuantity / itemsPerUnit, QtyMultiplier, IsFromTransferRequest ? SelectedStockTransferRequestLine.UoM : selectedStock.UoM);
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
        /// Only a decoded barcode of the batch barcode type supplies a serial number here; any
        /// other barcode leaves the field unchanged.
        /// </summary>
        protected void FillFieldsByGS1128()
        {
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                Screen.SetSerialNumber(AppLogic.Me.BarCodeDecoded.SerialNumber);
            }
        }

        /// <summary>
        /// Checks if the required quantities exists in the selected stock location
        /// </summary>
        /// <param name="neededQty">Quantity needed</param>
        /// <param name="serialNumber">Serial number</param>
        /// <returns>Whether the required quantity exists at the selected location stock</returns>
        private bool QuantitiesAvailable(decimal neededQty, string serialNumber)
        {
            try
            {
                // Rounding matches the precision used by TotalSelectedQuantity, so the comparisons
                // below use the same number of decimals.
                neededQty = Math.Round(neededQty, NFI.NumberDecimalDigits);

                // The source warehouse is the selected stock's warehouse, or the request line's
                // from warehouse when no stock was selected.
                var warehouseCode = AppLogic.Me.SelectedBinLocationStockForTransfer != null
                                        ? AppLogic.Me.SelectedBinLocationStockForTransfer.WarehouseCode
                                        : SelectedStockTransferRequestLine.WarehouseCodeFrom;
                using (var services = new LMSServices())
                {
                    // int.MinValue is passed as the bin number when no from bin is selected, the
                    // same marker AddNewBinStockTransferToMyTransfers stores for lines without a
                    // bin.
                    var size = services.Services.GetAvailableSerialStockQuantity(AppLogic.BLRequestCtx, myFromLocation != null ? myFromLocation.InternalNumber : int.MinValue, warehouseCode, myItemCode, serialNumber, AppLogic.Me.Employee.BranchId);
                    var serialMaster = services.Services.GetSerialNumber(AppLogic.BLRequestCtx, myItemCode, serialNumber);

                    if (serialMaster == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialIDNotFound", serialNumber));
                        return false;
                    }

                    // Allocations for this serial are read per document, with -1 for the entry and
                    // line when there is no request line. The document type is a stock transfer
                    // when a bin stock was selected and a transfer request otherwise.
                    var totalsBySerial = serialMaster != null ? services.Services.GetAllocatedSerialStocks(AppLogic.BLRequestCtx,
                                                                                                              warehouseCode,
                                                                                                              myItemCode,
                                                                                                              serialMaster.SystemSerialNumber,
                                                                                                              SelectedStockTransferRequestLine != null ? SelectedStockTransferRequestLine.DocEntry : -1,
                                                                                                              SelectedStockTransferRequestLine != null ? SelectedStockTransferRequestLine.LineNumber : -1,
                                                                                                              AppLogic.Me.SelectedBinLocationStockForTransfer != null ? VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer) : VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.InventoryTransferRequest))
                                                              : null;
                    // Allocated quantity is the sum of the returned values, or 0 when nothing is
                    // allocated.
                    var allocatedSize = totalsBySerial != null && totalsBySerial.Count > 0 ? totalsBySerial.Values.Sum() : 0;

                    var isSerialPrepared = services.Services.IsPreparedSerialStock(AppLogic.BLRequestCtx, myItemCode, serialNumber);

                    // Checks run in order: unknown serial, stock below need, serial already
                    // prepared, then free stock (stock minus allocated) below need. The first
                    // failure shows its message and returns false.
                    if (size < neededQty)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughCurrentStockForItem", myItemCode, size));
                        return false;
                    }

                    if (isSerialPrepared)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyPrepared", serialNumber));
                        return false;
                    }

                    // Example: stock 1 and allocated 1 leaves 0 free, which is below the needed 1,
                    // so the message lists the allocating keys, such as 12, 15, with the trailing
                    // separator cut off.
                    if ((size - allocatedSize) < neededQty)
                    {
                        string absoluteEntries = string.Empty;
                        if (totalsBySerial != null && totalsBySerial.Count > 0)
                        {
                            foreach (int absoluteEntry in totalsBySerial.Keys)
                                absoluteEntries += absoluteEntry + ", ";
                            if (absoluteEntries.Length > 1)
                                absoluteEntries = absoluteEntries.Substring(0, absoluteEntries.Length - 2);
                        }

                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughAllocatedStockForItem", myItemCode, size, allocatedSize, absoluteEntries));
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any service error is reported and counted as unavailable, so the caller does not
                // add the serial.
                AppLogic.HandleException(ex);
                return false;
            }
        }

        ///<summary>Called when the OK button is pressed</summary>
        public void OnButtonDoneOrPost_Click()
        {
            // Posting needs the server, and outside a request at least one selected unit. With a
            // total quantity on screen, the selected total must equal the override quantity when
            // both are formatted with QuantityFormat.
            if (!IsServerConnectionAlive())
                return;

            if (!IsFromTransferRequest && TotalSelectedQuantity == 0.0m)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectStock"));
                return;
            }

            try
            {
                if (Screen.HasTotalQuantity)
                {
                    if (TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }

                try
                {
                    Screen.SetCursorToWait();

                    // Delete from the database what was removed in the screen
                    if (myTransfersToDelete != null && myTransfersToDelete.Count > 0)
                    {
                        using (var services = new LMSServices())
                        {
                            var success = true;
                            foreach (BinStockTransferSerial transferToDelete in myTransfersToDelete)
                            {
                                if (!services.Services.DeleteMobileTransactionsForEntryCode(AppLogic.BLRequestCtx, transferToDelete.TransactionEntryCode))
                                    success = false;
                            }

                            if (!success)
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedStockTransferLinesSerial"));
                                return;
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

                // One parameter set is built per line, each carrying the serials of every line
                // with the same from and to bin codes. After sorting by bin codes, only the first
                // set of each pair is kept, since later ones would repeat the same serials.
                var newTransactions = myTransfers.Select(t => NewMobileTransactionParametersForTransfer(t, GetSerialNumbersForLocations(t.FromBinLocationCode, t.ToBinLocationCode), null)).ToList();
                newTransactions = newTransactions.OrderBy(parameters => parameters.BinCode).ThenBy(parameters => parameters.ToBinCode).ToList();
                var orderedTransfers = new List<MobileTransactionParameters>();
                string fromBinCode = null;
                string toBinCode = null;
                // Example: lines A to B with serial S1, A to B with serial S2, and A to C with
                // serial S3 give two sets, A to B with S1 and S2, and A to C with S3.
                foreach (var nextTransfer in newTransactions)
                {
                    if(nextTransfer.BinCode != fromBinCode || nextTransfer.ToBinCode != toBinCode)
                    {
                        orderedTransfers.Add(nextTransfer);
                    }
                    fromBinCode = nextTransfer.BinCode;
                    toBinCode = nextTransfer.ToBinCode;
                }

                using (var services     = new LMSServices())
                {
                    // When no lines remain for a request line, all of its stored entries are
                    // deleted so that removing every serial also clears them on the server. A
                    // failed save returns before the override quantity is updated.
                    if (orderedTransfers.Count > 0)
                    {
                        if (!TransferStocksPrepareLine(orderedTransfers))
                            return;
                    }
                    else if (SelectedStockTransferRequestLine != null)
                    {
                        // Used for batch / serial scenario: All serial / batch number are removed
                        services.Services.DeleteMobileTransactionEntriesForStockTransferLine(AppLogic.BLRequestCtx,
                                                                                             SelectedStockTransferRequestLine.DocEntry,
                                                                                             SelectedStockTransferRequestLine.LineNumber);
                    }
                }
                // Sets the override quantity to the selected total once the lines are saved.
                AppLogic.OverrideQuantity = TotalSelectedQuantity;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return;
            }

            // Reached only when saving succeeded; every error path above returns first and leaves
            // the screen open.
            OnCancel_Pressed();
        }

        ///<summary>Called when the text in the quantity screen is validated (enter pressed)</summary>
        ///<param name = "text">Quantity</param>
        public void OnTextQuantity_Validating(string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            // The decoded barcode is kept on AppLogic.Me for later handlers. A batch barcode only
            // has its item checked against this item, while any other barcode known for the item
            // triggers OnButtonAdd_Click when PostQuantityWhenScanningBarCode is configured.
            AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);            

            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(myItemCode))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                    return;
                }
            }
            else if (AppLogic.Me.BarCodeDecoded != null)
            {
                var item = GetItem(myItemCode);
                UoM uom;
                var barCodeExists = BarCodeExistsForItem(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", out uom);
                if (barCodeExists && AppLogic.Configuration.PostQuantityWhenScanningBarCode)
                    OnButtonAdd_Click();
            }
        }

        /// <summary>
        /// Collects the serials of all lines whose from and to bin codes both equal the given ones;
        /// lines without bins match on empty codes. Returns null instead of an empty list when none
        /// match.
        /// </summary>
        private List<string> GetSerialNumbersForLocations(string fromBinCode, string toBinCode)
        {
            List<string> serialNumbers = new List<string>();

            foreach (BinStockTransferSerial transfer in myTransfers)
            {
                if (transfer.FromBinLocationCode == fromBinCode && transfer.ToBinLocationCode == toBinCode)
                    serialNumbers.Add(transfer.SerialNumber);
            }

            if (serialNumbers.Count > 0)
                return serialNumbers;
            return null;
        }

        ///<summary>Called when "delete" button is pressed</summary>
        public void OnDelete_Pressed()
        {
            if (!IsServerConnectionAlive())
                return;

            // A line must be focused first. The matching element of myTransfers is found by
            // locations and serial, not by reference, because the repeater holds copies; First
            // throws InvalidOperationException if no element matches.
            if (mySelectedTransfer == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            myTransfers.RemoveAt(myTransfers.IndexOf(myTransfers.First(tr =>
                                                                        tr.FromWarehouseCode == mySelectedTransfer.FromWarehouseCode &&
                                                                        tr.FromBinLocationCode == mySelectedTransfer.FromBinLocationCode &&
                                                                        tr.ToWarehouseCode == mySelectedTransfer.ToWarehouseCode &&
                                                                        tr.ToBinLocationCode == mySelectedTransfer.ToBinLocationCode &&
                                                                        tr.SerialNumber == mySelectedTransfer.SerialNumber)));
            // The focused copy is queued for server deletion, which happens in
            // OnButtonDoneOrPost_Click.
            myTransfersToDelete.Add(mySelectedTransfer);
            
            OnReload();
        }

        /// <summary>
        /// Location rules checked in order: a source and a destination are both set, from and to
        /// bins differ, from and to warehouses differ when no bins are set, and a bin is chosen for
        /// any bin-activated warehouse. A missing location clears the serial and moves focus to
        /// that field, and its message is shown only when a serial was entered.
        /// </summary>
        private bool CheckLocations(string serialNumber)
        {
            if (myFromLocation == null && myFromWarehouse == null)
            {
                if (!string.IsNullOrEmpty(serialNumber)) // Only show error message if serialnumber is validated
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidFromLocationFirst"));

                // Exit and Clear the serial number in screen
                Screen.ClearSerialNumber();
                Screen.FocusOnFromLocation();
                return false;
            }
            if (myToLocation == null && myToWarehouse == null)
            {
                if (!string.IsNullOrEmpty(serialNumber)) // Only show error message if serialnumber is validated
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidToLocationFirst"));

                // Exit and Clear the serial number in screen
                Screen.ClearSerialNumber();
                Screen.FocusOnToLocation();
                return false;
            }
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
            if (myFromWarehouse != null && myFromWarehouse.BinActivated && myFromLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIsBinActivated", myFromWarehouse.WarehouseCode));// Warehouse with code [0] is bin activated
                return false;
            }
            if (myToWarehouse != null && myToWarehouse.BinActivated && myToLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIsBinActivated", myToWarehouse.WarehouseCode));// Warehouse with code [0] is bin activated
                return false;
            }
            return true;
        }

        /// <summary>
        /// Looks for a line with the same item and serial (case-insensitive) on the current route.
        /// Each endpoint is matched by bin code when a bin is selected and by warehouse code
        /// otherwise, giving four combinations.
        /// </summary>
        private BinStockTransferSerial GetBinStockTransferIfAlreadyAdded(string serialNumber)
        {
            if (myFromLocation != null && myToLocation != null)
                return myTransfers.FirstOrDefault(t => t.FromBinLocationCode == myFromLocation.BinLocationCode &&
                                                        t.ToBinLocationCode == myToLocation.BinLocationCode &&
                                                        t.SerialNumber.ToLower() == serialNumber.ToLower() &&
                                                        t.ItemCode == myItemCode);
            else if (myFromLocation == null && myToLocation != null)
                return myTransfers.FirstOrDefault(t => t.FromWarehouseCode == myFromWarehouse.WarehouseCode &&
                                                        t.ToBinLocationCode == myToLocation.BinLocationCode &&
                                                        t.SerialNumber.ToLower() == serialNumber.ToLower() &&
                                                        t.ItemCode == myItemCode);
            else if (myFromLocation != null && myToLocation == null)
                return myTransfers.FirstOrDefault(t => t.FromBinLocationCode == myFromLocation.BinLocationCode &&
                                                        t.ToWarehouseCode == myToWarehouse.WarehouseCode &&
                                                        t.SerialNumber.ToLower() == serialNumber.ToLower() &&
                                                        t.ItemCode == myItemCode);
            return myTransfers.FirstOrDefault(t =>  t.FromWarehouseCode == myFromWarehouse.WarehouseCode &&
                                                    t.ToWarehouseCode == myToWarehouse.WarehouseCode &&
                                                    t.SerialNumber.ToLower() == serialNumber.ToLower() &&
                                                    t.ItemCode == myItemCode);
        }

        ///<summary>Called when the add button on the default quantities screen is pressed</summary>
        public void OnButtonAdd_Click()
        {
            // The text is parsed with the current culture; text that cannot be parsed shows the
            // numeric-value message and adds nothing.
            var text = Screen.GetTextQuantity();
            decimal quantity;
            try
            {
                quantity = decimal.Parse(text);
            }
            catch
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNumericValueGreaterThanZero"));
                return;
            }

            // A manually entered quantity becomes a line with no serial number, then totals are
            // refreshed, the field is cleared and auto-posting is checked.
            AddNewBinStockTransferToMyTransfers(null, quantity);
            OnReload();
            Screen.ClearQuantityField();
            CheckQuantitiesDone();
        }

        ///<summary>Called when the serial number is validated on screen</summary>
        public void OnTextSerialNumber_Validating(string serialNoText)
        {
            if (!IsServerConnectionAlive())
                return;

            if (string.IsNullOrEmpty(serialNoText))
                return;

            string serialToFind;
            // A batch barcode must belong to this item and contain a serial, which then becomes
            // the serial to find; any other input uses the decoded value as the serial itself.
            AppLogic.Me.BarCodeDecoded = DecodeBarCode(serialNoText);            

            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(myItemCode))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                    Screen.ClearSerialNumber();
                    return;
                }

                if (string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.SerialNumber))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainSerialNumber"));
                    Screen.ClearSerialNumber();
                    return;
                }

                serialToFind = AppLogic.Me.BarCodeDecoded.SerialNumber;
            }
            else
                serialToFind = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";

            // The field gets the extracted serial before the checks, so a batch barcode is
            // replaced by just its serial number.
            Screen.SetSerialNumber(serialToFind);

            // Check e.g. if location codes are filled
            if (!CheckLocations(serialToFind))
                return;

            // Check if there are enough quantities at the bin
            if (AppLogic.Me.SelectedBinLocationStockForTransfer != null && // Will be null when strategy are in use
                (AppLogic.Me.SelectedBinLocationStockForTransfer.OnHandQuantity < (TotalSelectedQuantity + 1))) // +1 quantity is the new serial to validate
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("InsufficientQuantity"));
                Screen.ClearSerialNumber();
                return;
            }

            // Check if a local line exists in memory whith the same serial
            BinStockTransferSerial alreadyAddedInMemory = GetBinStockTransferIfAlreadyAdded(serialToFind);

            // The second check matches the serial on any route, so the same serial cannot be added
            // twice even between different locations.
            if (alreadyAddedInMemory != null ||
                (myTransfers != null && myTransfers.Any(t=>t.SerialNumber.ToLower() == serialToFind.ToLower())))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyScanned", serialToFind));
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                return;
            }

            // Check if serial already exists on an not posted transfer entry
            using (var services = new LMSServices())
            {
                // The server check finds the serial in entries stored but not yet posted.
                if (services.Services.IsSerialNumberAlreadyScanned(AppLogic.BLRequestCtx, myItemCode, serialToFind))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyScanned", serialToFind));
                    Screen.ClearSerialNumber();
                    Screen.FocusOnSerialNumber();
                    return;
                }

                // If strategies are used --> Only selected Serial number are allowed
                if (IsForStrategies)
                {
                    var serialNumbersStrategies = services.Services.GetSerialNumbersForDocumentDraftEntry(AppLogic.BLRequestCtx, SelectedStockTransferRequest.DocEntry, SelectedStockTransferRequestLine.LineNumber);
                    var serialNumbers = string.Empty;
                    foreach (string number in serialNumbersStrategies)
                    {
                        serialNumbers += number + ", ";
                    }
                    if (serialNumbers.Length > 1)
                        serialNumbers = serialNumbers.Substring(0, serialNumbers.Length - 2);

                    if (serialNumbersStrategies.Count > 0 && !serialNumbersStrategies.Contains(serialToFind))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("RecommendedSerials") + ": " + serialNumbers);
                        Screen.FocusOnSerialNumber();
                        return;
                    }
                }
            }

            // Availability is checked for one unit at the chosen from bin, or the warehouse when
            // no bin is chosen, before the line is added.
            if (!QuantitiesAvailable(Quantity, serialToFind))
            {
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                return;
            }

            try
            {
                AddNewBinStockTransferToMyTransfers(serialToFind, Quantity);
                OnReload();
                CheckQuantitiesDone();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Auto-posting runs only for request lines and only when screens may close on a completed
        /// quantity.
        /// </summary>
        private void CheckQuantitiesDone()
        {
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty) // no post if don't close is set
                return;

            if (SelectedStockTransferRequestLine == null) // only do it for draft transfers as the user should see the completed quantity in the screen
                return;

            // If we scan one quantity => OnButtonDoneOrPost
            if (Screen.HasTotalQuantity)
            {
                if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
                {
                    OnButtonDoneOrPost_Click();
                    return;
                }
            }
            else // If we enter the quantity manually, we need the if clause, since otherwise the screen might be closed when the user enters e.g. a 1 befor the full 100
            {
                var openQuantity = TransferType == VVInventoryTransferType.VVInventoryTransferTypeEnum.Standard ? SelectedStockTransferRequestLine.OpenQuantity : SelectedStockTransferRequestLine.Quantity;
                var totalSelectedQuantity = TotalSelectedQuantity;
                if (decimal.Parse(totalSelectedQuantity.ToString(QuantityFormat)) >= decimal.Parse((openQuantity * SelectedStockTransferRequestLine.ItemsPerUnit).ToString(QuantityFormat)))
                    OnButtonDoneOrPost_Click();
            }
        }

        ///<summary>Adds a new transfer with values based upon the current warehouse/locations/item</summary>
        private void AddNewBinStockTransferToMyTransfers(string serialNumber, decimal quantity)
        {
            // Lines without a bin store an empty bin code and int.MinValue as the bin number. The
            // warehouse code comes from the warehouse field, or from the bin location when that
            // field is null.
            myTransfers.Add(new BinStockTransferSerial()
            {
                CardCode = IsFromTransferRequest ? SelectedStockTransferRequest.CardCode : null,
                FromBinLocationCode = myFromLocation != null ? myFromLocation.BinLocationCode : string.Empty,
                FromBinInternalNumber = myFromLocation != null ? myFromLocation.InternalNumber : int.MinValue,
                FromWarehouseCode = myFromWarehouse != null ? myFromWarehouse.WarehouseCode : myFromLocation.WarehouseCode,
                ToBinLocationCode = myToLocation != null ? myToLocation.BinLocationCode : string.Empty,
                ToBinInternalNumber = myToLocation != null ? myToLocation.InternalNumber : int.MinValue,
                ToWarehouseCode = myToWarehouse != null ? myToWarehouse.WarehouseCode : myToLocation.WarehouseCode,
                SerialNumber = serialNumber,
                ItemCode = myItemCode,
                ItemName = IsFromTransferRequest ? SelectedStockTransferRequestLine.ItemName : AppLogic.Me.SelectedBinLocationStockForTransfer.ItemName,
                ItemType = ItemType.Serial,
                Quantity = quantity,
                UoM = UoM
            });

            // The serial field is cleared after every add so the next scan starts empty.
            Screen.ClearSerialNumber();
        }

        ///<summary>Searches for other warehouses holding the selected product</summary>
        public void OnFindStocks_Pressed()
        {
            if (!IsServerConnectionAlive())
                return;

            // The search starts in the from warehouse, then the request line's from warehouse, or
            // no warehouse. Choosing a location or batch in the stock info screen is allowed only
            // without strategies and when configured.
            var warehouseCode = myFromWarehouse != null
                              ? myFromWarehouse.WarehouseCode
                              : SelectedStockTransferRequestLine != null
                              ? SelectedStockTransferRequestLine.WarehouseCodeFrom
                              : null;

            AppLogic.NewStockInfoScreen(warehouseCode,
                                        myFromLocation != null ? myFromLocation.BinLocationCode : null,
                                        myItemCode,
                                        string.Empty,
                                        !IsForStrategies && AppLogic.Configuration.AllowSelectingFindStocksLocation,
                                        !IsForStrategies && AppLogic.Configuration.AllowSelectingFindStocksBatch);
        }

        /// <summary>
        /// Always records the focused line for OnDelete_Pressed. Only when sticky destinations are
        /// off and no setup is running does it copy that line's bins, or warehouses when no bin is
        /// set, into the location fields.
        /// </summary>
        public void OnFocused_Changed(BinStockTransferSerial serialStockTransfer)
        {
            mySelectedTransfer = serialStockTransfer;

            // If sticky destination not selected, then when moving focus, update, but don't validate
            if (!myPreventFocusChange && !AppLogic.Configuration.StickyDestinationLocationForTransfers && serialStockTransfer != null)
            {
                string fromPlace = !string.IsNullOrEmpty(serialStockTransfer.FromBinLocationCode) ? serialStockTransfer.FromBinLocationCode : serialStockTransfer.FromWarehouseCode;
                string toPlace = !string.IsNullOrEmpty(serialStockTransfer.ToBinLocationCode) ? serialStockTransfer.ToBinLocationCode : serialStockTransfer.ToWarehouseCode;
                Screen.FillAndValidateLocations(fromPlace, toPlace);
            }
        }
    }
}
