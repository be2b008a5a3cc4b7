/*
 * Lets a user transfer a serial-numbered item for one sales order line. Each scanned serial number
 * becomes a one-unit row in myTransfers, which is checked against the chosen source and
 * destination locations and against server stock before it is added. OnReload loads the stored
 * rows from the server only once, then refreshes the repeater and the quantity totals from the
 * in-memory list. Removed rows are queued in myTransfersToDelete and deleted on the server only in
 * OnButtonDone_Click. That method then saves one transaction per from/to bin pair, or clears the
 * line's prepared transactions when no rows remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using MelneTor.Screens;

namespace MelneTor.Events
{
    public class SOTransferQuantitiesSerialEvents : SOTransferQuantitiesBaseEvents
    {
        /// <summary>
        /// Hides the base Screen with the serial-specific interface; the getter casts base.Screen,
        /// so the object stored there must implement ITransferStocksQuantitiesSerialScreen or the
        /// cast throws InvalidCastException.
        /// </summary>
        new protected ITransferStocksQuantitiesSerialScreen Screen
        {
            get { return (ITransferStocksQuantitiesSerialScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Stays null until OnReload first fills it from the server or with an empty list, so the
        /// handlers below rely on OnActivate having called OnReload.
        /// </summary>
        private List<BinStockTransferSerial> myTransfers;
        /// <summary>
        /// Repeater row last reported by OnFocused_Changed, which OnDelete_Pressed removes; it may
        /// be null when nothing is focused.
        /// </summary>
        private BinStockTransferSerial mySelectedTransfer;
        /// <summary>
        /// Rows the user removed; their stored transactions are deleted on the server only when
        /// OnButtonDone_Click runs, not at the moment of removal.
        /// </summary>
        private List<BinStockTransferSerial> myTransfersToDelete = new List<BinStockTransferSerial>();

        /// <summary>
        /// A serial number always stands for one unit, so every scanned row carries this quantity
        /// and the selected total equals the number of rows.
        /// </summary>
        const decimal Quantity = 1;

        public string UoM
        {
            get
            {
                // The UoM code from the selected group details wins; when none is selected, the
                // sales order line's own UoM code is used.
                return SelectedUoMGroupDetailsUoMCode != null ? SelectedUoMGroupDetailsUoMCode : SelectedSalesOrderLine.UoMCode;
            }
        }

        /// <summary>
        /// Returns the total selected quantity from all items of the repeater
        /// </summary>
        private decimal TotalSelectedQuantity
        {
            get
            {
                // Starts at zero so a null list gives a total of 0; with one unit per row, three
                // scanned rows give 3.
                decimal totalQty = 0;
                if (myTransfers != null)
                {
                    totalQty += myTransfers.Sum(t => t.Quantity);
                }
                // Rounded to the number format's decimal digits so the total lines up with the
                // formatted string comparisons in OnButtonDone_Click and CheckQuantitiesDone.
                return Math.Round(totalQty, Util.NFI.NumberDecimalDigits);
            }
        }

        #region Events

        public override void OnActivate()
        {
            base.OnActivate();

            // Stops OnFocused_Changed from refilling the location fields while OnReload
            // repopulates the repeater; the flag is lowered again once the reload is done.
            myPreventFocusChange = true;
            Item item = GetItem(SelectedSalesOrderLine.ItemCode);
            Screen.SetDisplayData(item.ItemCode, item.ItemName);
            Warehouse whsFrom = GetWarehouse(SelectedSalesOrderLine.WarehouseCode);

            // A bin-activated source warehouse needs a bin entry; for other warehouses the bin
            // field is disabled and filled with the warehouse code.
            if (whsFrom.BinActivated)
            {
                Screen.EnableBinLocationFrom();
            }
            else
            {
                Screen.DisableBinLocationFrom(whsFrom.WarehouseCode);
            }

            // Kept for CheckLocations, GetBinStockTransferIfAlreadyAdded and
            // AddNewBinStockTransferToMyTransfers, which all read the source warehouse.
            myFromWarehouse = whsFrom;

            // With sticky destinations configured, the destination of the last transfer request is
            // reused as both the To location and its warehouse.
            if (AppLogic.Configuration.StickyDestinationLocationForTransfers && AppLogic.LastSTRequestDestination != null)
            {
                myToLocation = AppLogic.LastSTRequestDestination;
                myToWarehouse = GetWarehouse(myToLocation.WarehouseCode);
                Screen.SetToBinLocation(AppLogic.LastSTRequestDestination.BinLocationCode, false);
            }

            // The decoded GS1-128 barcode is applied only on the first activation, so returning to
            // the screen does not put an old scan back into the serial field.
            if (myFirstActivation)
            {
                FillFieldsByGS1128();
            }

            OnReload();
            myPreventFocusChange = false;
            myFirstActivation = false;

            // A bin code left in AppLogic.Me.SelectedBinLocationCode is entered as the source bin
            // and validated as if typed.
            if (!string.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
            {
                Screen.SetFromBinLocation(AppLogic.Me.SelectedBinLocationCode, false);
                OnTextFromLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
            }

            // Both shared selections are cleared so they are used once and not applied again on
            // the next activation.
            AppLogic.SelectedItem = null;
            AppLogic.Me.SelectedBinLocationCode = null;
        }

        public void OnReload()
        {
            try
            {
                Screen.SetCursorToWait();

                // The server is queried only while myTransfers is null, which is the first reload.
                // Later calls reuse the in-memory list, so unsaved scans and removals survive a
                // reload.
                if (myTransfers == null && SelectedSalesOrder != null && SelectedSalesOrderLine != null)
                {
                    using (LMSServices serv = new LMSServices())
                    {
                        myTransfers = serv.Services.GetMobileTransactionsConvertedToSerialTransfers(AppLogic.BLRequestCtx, SelectedSalesOrder.DocEntry,
                            SelectedSalesOrderLine.LineNumber, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesOrder),
                            VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer));
                    }
                }

                // With no order, no line or no server result, the list starts empty and the
                // repeater is not filled in this pass.
                if (myTransfers == null)
                {
                    myTransfers = new List<BinStockTransferSerial>();
                }
                else
                {
                    // The repeater receives copies of the rows, not the objects in myTransfers,
                    // which is why OnDelete_Pressed matches rows by field values.
                    var serialStockTransfers = new List<BinStockTransferSerial>();
                    foreach (var currentTransfer in myTransfers)
                    {
                        serialStockTransfers.Add(new BinStockTransferSerial
                        {
                            CardCode = currentTransfer.CardCode,
                            FromBinInternalNumber = currentTransfer.FromBinInternalNumber,
                            FromBinLocationCode = currentTransfer.FromBinLocationCode,
                            FromWarehouseCode = currentTransfer.FromWarehouseCode,
                            SerialInterNumber = currentTransfer.SerialInterNumber,
                            SerialNumber = currentTransfer.SerialNumber,
                            ItemCode = currentTransfer.ItemCode,
                            ItemName = currentTransfer.ItemName,
                            ItemType = currentTransfer.ItemType,
                            QtyMultiplier = currentTransfer.QtyMultiplier,
                            Quantity = currentTransfer.Quantity,
                            ToBinInternalNumber = currentTransfer.ToBinInternalNumber,
                            ToBinLocationCode = currentTransfer.ToBinLocationCode,
                            ToWarehouseCode = currentTransfer.ToWarehouseCode,
                            UoM = currentTransfer.UoM
                        });
                    }

                    // Group details are filled from the item's inventory UoM before the repeater
                    // is filled, when none are selected yet.
                    if (AppLogic.SelectedUoMGroupDetails == null)
                    {
                        FillSelectedUoMGroupDetailsWithInventoryUoM(myItemCode);
                    }
                    Screen.FillDataRepeater(serialStockTransfers);
                }

                Item item = GetItem(myItemCode);
                // Replaced on every reload with the details of the item's inventory UoM, whatever
                // was selected before.
                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(item.UoMGroup, item.InventoryUoMName);

                // The target quantity is the override quantity; 0 means none is set, and the
                // line's remaining open quantity is used instead.
                decimal overrideQty = AppLogic.OverrideQuantity;

                if (overrideQty == 0)
                {
                    overrideQty = SelectedSalesOrderLine.RemainingOpenQuantity;
                }

                // Divisor that turns inventory units into display units. A line with a negative
                // UoMEntry uses its ItemsPerUnit; otherwise the reciprocal of the inventory
                // multiplier for the override UoM is used. Example: ItemsPerUnit 6, target 12 and
                // 3 scanned serials show as 2 and 0.5.
                decimal remainingOpenQuantity = SelectedSalesOrderLine.UoMEntry < 0 ? SelectedSalesOrderLine.ItemsPerUnit : 1 / GetFromInventoryQtyMultiplier(myItemCode, AppLogic.OverrideUoMCode);
                Screen.FillTotalQuantity(overrideQty / remainingOpenQuantity, TotalSelectedQuantity / remainingOpenQuantity, 1, AppLogic.OverrideUoMCode);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                // Runs even when the server call fails, so the wait cursor never stays on.
                TrySetCursorToDefault();
            }
        }

        protected void FillFieldsByGS1128()
        {
            // Only batch-type barcodes fill the serial field; a null or other decoded barcode
            // leaves it unchanged.
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                Screen.SetSerialNumber(AppLogic.Me.BarCodeDecoded.SerialNumber);
            }
        }

        #region Quantity checks

        /// <summary>
        /// Checks if enough stock of the serial number is available and it is not prepared yet
        /// </summary>
        private bool QuantitiesAvailable(decimal neededQty, string serialNumber)
        {
            try
            {
                // Rounded with the same digit count as TotalSelectedQuantity so both sides of the
                // stock comparisons match.
                neededQty = Math.Round(neededQty, Util.NFI.NumberDecimalDigits);
                string whsCode = SelectedSalesOrderLine.WarehouseCode;

                using (LMSServices serv = new LMSServices())
                {
                    // Without a source bin, int.MinValue is passed as the bin number, the same
                    // marker AddNewBinStockTransferToMyTransfers stores for rows without a bin.
                    decimal currentStockQty = serv.Services.GetAvailableSerialStockQuantity(AppLogic.BLRequestCtx, myFromLocation != null
                        ? myFromLocation.InternalNumber : int.MinValue, whsCode, myItemCode, serialNumber, AppLogic.Me.Employee.BranchId);

                    // An unknown serial number stops the check with a message before any
                    // allocation is queried.
                    SerialNumberMaster serialMaster = serv.Services.GetSerialNumber(AppLogic.BLRequestCtx, myItemCode, serialNumber);
                    if (serialMaster == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialIDNotFound", serialNumber));
                        return false;
                    }

                    // Allocations for the serial come back keyed by document entry, with this
                    // sales order line passed along; their values are summed into allocatedQty,
                    // which is 0 when there are none.
                    Dictionary<int, decimal> allocatedStocks = serialMaster != null ? serv.Services.GetAllocatedSerialStocks(AppLogic.BLRequestCtx, whsCode, myItemCode,
                        serialMaster.SystemSerialNumber, SelectedSalesOrderLine.DocEntry, SelectedSalesOrderLine.LineNumber, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesOrder)) : null;
                    decimal allocatedQty = allocatedStocks != null && allocatedStocks.Count > 0 ? allocatedStocks.Values.Sum() : 0;
                    bool isPrepared = serv.Services.IsPreparedSerialStock(AppLogic.BLRequestCtx, myItemCode, serialNumber);

                    // Check if there is enough stock available for the item
                    if (currentStockQty < neededQty)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughCurrentStockForItem", myItemCode, currentStockQty));
                        return false;
                    }

                    if (isPrepared)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyPrepared", serialNumber));
                        return false;
                    }

                    // Example: stock 1, allocated 1, needed 1 gives 0 < 1, so the serial is
                    // refused and the allocating documents are listed.
                    if (currentStockQty - allocatedQty < neededQty)
                    {
                        string docNums = string.Empty;
                        if (allocatedStocks != null && allocatedStocks.Count > 0)
                        {
                            foreach (int docEntry in allocatedStocks.Keys)
                            {
                                // Builds text such as "101, 205, ", and the trailing comma and
                                // space are then cut off to leave "101, 205".
                                docNums += docEntry + ", ";
                            }

                            if (docNums.Length > 1)
                            {
                                docNums = docNums.Substring(0, docNums.Length - 2);
                            }
                        }
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughAllocatedStockForItem", myItemCode, currentStockQty, allocatedQty, docNums));
                        return false;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                // Any exception is reported and treated as stock not available.
                AppLogic.HandleException(e);
                return false;
            }
        }
        
        #endregion

        public void OnButtonDone_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            try
            {
                // When the screen shows a target total, saving is allowed only if the formatted
                // selected total equals the formatted override quantity; for example, 3 scanned
                // against 4 gives a warning.
                if (Screen.HasTotalQuantity && TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                {
                    AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                    return;
                }

                try
                {
                    Screen.SetCursorToWait();

                    // Removed rows are deleted first. Every deletion is attempted even after one
                    // fails, but any failure shows a message and stops before anything is
                    // inserted.
                    if (myTransfersToDelete != null && myTransfersToDelete.Count > 0)
                    {
                        using (LMSServices serv = new LMSServices())
                        {
                            bool deleted = true;
                            foreach (BinStockTransferSerial currentTransfer in myTransfersToDelete)
                            {
                                if (!serv.Services.DeleteMobileTransactionsForEntryCode(AppLogic.BLRequestCtx, currentTransfer.TransactionEntryCode))
                                {
                                    deleted = false;
                                }
                            }

                            if (!deleted)
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedStockTransferLinesSerial"));
                                return;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Returning here keeps the insert step from running after a failed deletion.
                    AppLogic.HandleException(ex);
                    return;
                }
                finally
                {
                    TrySetCursorToDefault();
                }

                // One parameter set is built per row, each taking the serial numbers of every row
                // with the same from/to bin codes. Sorting by those codes puts equal pairs next to
                // each other for the loop below.
                var parametersForInsert = myTransfers.Select(t => NewMobileTransactionParametersForTransfer(t, GetSerialNumbersForLocations(t.FromBinLocationCode, t.ToBinLocationCode), null)).ToList();
                parametersForInsert = parametersForInsert.OrderBy(parameters => parameters.BinCode).ThenBy(parameters => parameters.ToBinCode).ToList();

                // Remove the duplicate from & to 
                var insertParams = new List<MobileTransactionParameters>();
                string fromBin = null, toBin = null;
                foreach (var parameters in parametersForInsert)
                {
                    // Keeps only the first entry of each run of equal bin pairs. Example: rows A→B
                    // (S1), A→B (S2) and A→C (S3) leave two entries, A→B with S1 and S2, and A→C
                    // with S3.
                    if (parameters.BinCode != fromBin || parameters.ToBinCode != toBin)
                    {
                        insertParams.Add(parameters);
                    }
                    fromBin = parameters.BinCode;
                    toBin = parameters.ToBinCode;
                }

                using (LMSServices serv = new LMSServices())
                {
                    // An empty list means every row was removed, so the line's prepared
                    // transactions are deleted on the server instead. When
                    // TransferStocksPrepareLine returns false, the method stops without updating
                    // the quantity or closing the screen.
                    if (insertParams.Count > 0)
                    {
                        if (!TransferStocksPrepareLine(insertParams)) return;
                    }
                    else
                    {
                        if (SelectedSalesOrderLine != null) serv.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx,
                            SelectedSalesOrderLine.DocEntry, SelectedSalesOrderLine.LineNumber, 
                            VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesOrder),
                            VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer));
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
            // Reached only when no step above returned early, so the screen closes only after a
            // successful save.
            OnCancel_Pressed();
        }

        private List<string> GetSerialNumbersForLocations(string fromBinCode, string toBinCode)
        {
            var serialNumbers = new List<string>();
            foreach (var transfer in myTransfers)
            {
                // Rows are matched on bin codes only, so rows without bins share the empty code
                // and are grouped together.
                if (transfer.FromBinLocationCode == fromBinCode && transfer.ToBinLocationCode == toBinCode)
                {
                    serialNumbers.Add(transfer.SerialNumber);
                }
            }
            // Returns null instead of an empty list when no row matches.
            return serialNumbers.Count > 0 ? serialNumbers : null;
        }

        public void OnDelete_Pressed()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (mySelectedTransfer == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            // Matched by warehouse, bin and serial values because repeater rows are copies made in
            // OnReload, not the objects held in myTransfers.
            myTransfers.RemoveAt(myTransfers.IndexOf(myTransfers.First(tr => tr.FromWarehouseCode == mySelectedTransfer.FromWarehouseCode &&
                tr.FromBinLocationCode == mySelectedTransfer.FromBinLocationCode && tr.ToWarehouseCode == mySelectedTransfer.ToWarehouseCode &&
                tr.ToBinLocationCode == mySelectedTransfer.ToBinLocationCode && tr.SerialNumber == mySelectedTransfer.SerialNumber)));

            // Queued for deletion on the server at Done; OnReload then refreshes the repeater and
            // totals from memory without fetching again.
            myTransfersToDelete.Add(mySelectedTransfer);

            OnReload();
        }

        private bool CheckLocations(string serialNumber) 
        {
            // A missing source or destination shows a message only when a serial was entered, but
            // the serial field is cleared and focus moved either way.
            if (myFromLocation == null && myFromWarehouse == null)
            {
                if (!string.IsNullOrEmpty(serialNumber))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidFromLocationFirst"));
                }

                Screen.ClearSerialNumber();
                Screen.FocusOnFromLocation();
                return false;
            }

            if (myToLocation == null && myToWarehouse == null)
            {
                if (!string.IsNullOrEmpty(serialNumber))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidToLocationFirst"));
                }

                Screen.ClearSerialNumber();
                Screen.FocusOnToLocation();
                return false;
            }

            // Equal bin codes on both sides are refused, since the transfer would not move the
            // stock.
            if (myToLocation != null && myFromLocation != null && myFromLocation.BinLocationCode == myToLocation.BinLocationCode)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("FromAndToBinLocationsMustBeDifferent"));
                return false;
            }

            // Without bins on either side, the two warehouses are compared with == and refused
            // when equal.
            if (myToLocation == null && myFromLocation == null && myFromWarehouse == myToWarehouse)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("FromAndToBinLocationsMustBeDifferent"));
                return false;
            }

            // A bin-activated warehouse on either side needs a bin location, not just the
            // warehouse.
            if (myFromWarehouse.BinActivated && myFromLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIsBinActivated", myFromWarehouse.WarehouseCode));
                return false;
            }

            if (myToWarehouse.BinActivated && myToLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIsBinActivated", myToWarehouse.WarehouseCode));
                return false;
            }
            return true;
        }        

        private BinStockTransferSerial GetBinStockTransferIfAlreadyAdded(string serialNumber)
        {
            // Picks one of four match rules, depending on which side has a bin, comparing bin
            // codes where present and warehouse codes otherwise. Serial numbers compare
            // case-insensitively through ToLower, so "abc1" matches "ABC1".
            if (myFromLocation != null && myToLocation != null)
            {
                return myTransfers.FirstOrDefault(t => t.FromBinLocationCode == myFromLocation.BinLocationCode &&
                    t.ToBinLocationCode == myToLocation.BinLocationCode && t.SerialNumber.ToLower() == serialNumber.ToLower() && t.ItemCode == myItemCode);
            }
            else if (myFromLocation == null && myToLocation != null)
            {
                return myTransfers.FirstOrDefault(t => t.FromWarehouseCode == myFromWarehouse.WarehouseCode &&
                    t.ToBinLocationCode == myToLocation.BinLocationCode && t.SerialNumber.ToLower() == serialNumber.ToLower() && t.ItemCode == myItemCode);
            }
            else if (myFromLocation != null && myToLocation == null)
            {
                return myTransfers.FirstOrDefault(t => t.FromBinLocationCode == myFromLocation.BinLocationCode &&
                    t.ToWarehouseCode == myToWarehouse.WarehouseCode && t.SerialNumber.ToLower() == serialNumber.ToLower() && t.ItemCode == myItemCode);
            }
            else
            {
                return myTransfers.FirstOrDefault(t => t.FromWarehouseCode == myFromWarehouse.WarehouseCode &&
                   t.ToWarehouseCode == myToWarehouse.WarehouseCode && t.SerialNumber.ToLower() == serialNumber.ToLower() && t.ItemCode == myItemCode);
            }
        }

        public void OnTextSerialNumber_Validating(string serialNoText)
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            // An empty input is ignored without a message.
            if (string.IsNullOrEmpty(serialNoText))
            {
                return;
            }

            // Is it a barcode?
            AppLogic.Me.BarCodeDecoded = DecodeBarCode(serialNoText);

            string serialToFind;
            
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
            {
                serialToFind = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";
            }

            // Replace the content of the control with the serial number text.
            Screen.SetSerialNumber(serialToFind);

            if (!CheckLocations(serialToFind))
                return;

            // If the chosen bin has less than the desired quantity for the line, we will prevent from adding it
            if (AppLogic.Me.SelectedBinLocationStockForTransfer != null && AppLogic.Me.SelectedBinLocationStockForTransfer.OnHandQuantity < TotalSelectedQuantity + Quantity)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("InsufficientQuantity"));
                Screen.ClearSerialNumber();
                return;
            }

            BinStockTransferSerial foundTransfer = GetBinStockTransferIfAlreadyAdded(serialToFind);

            // Check if transfer is already added.
            if (foundTransfer != null || myTransfers != null && myTransfers.Any(t => t.SerialNumber.ToLower() == serialToFind.ToLower()))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyScanned", serialToFind));
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                return;
            }

            // The server check always asks for one unit, matching the fixed quantity of a serial
            // row.
            if (!QuantitiesAvailable(1, serialToFind))
            {
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                return;
            }

            try
            {
                // The row is added, the repeater is refreshed, and then the screen may complete
                // itself through CheckQuantitiesDone.
                AddNewBinStockTransferToMyTransfers(serialToFind);
                OnReload();

                CheckQuantitiesDone();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        private void CheckQuantitiesDone()
        {
            // A configuration switch turns the automatic completion off entirely.
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty) return;

            if (SelectedSalesOrderLine == null)
            {
                return;
            }

            // If SAP assignment mode, close page
            if (Screen.HasTotalQuantity)
            {
                // With a target total shown, Done runs as soon as the formatted totals are equal.
                if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
                {
                    OnButtonDone_Click();
                }
            }
            else
            {
                // If All assignment mode, check if all items got their quantity already
                decimal totalQty = SelectedSalesOrderLine.RemainingOpenQuantity;
                // Otherwise the target is the remaining open quantity times ItemsPerUnit. Example:
                // 2 remaining with 6 per unit completes once 12 serials are scanned; both sides
                // are rounded through the quantity format first.
                if (decimal.Parse(TotalSelectedQuantity.ToString(QuantityFormat)) >= decimal.Parse((totalQty * SelectedSalesOrderLine.ItemsPerUnit).ToString(QuantityFormat)))
                {
                    OnButtonDone_Click();
                }
            }
        }

        private void AddNewBinStockTransferToMyTransfers(string serialNumber)
        {
            Item item = GetItem(SelectedSalesOrderLine.ItemCode);

            // Rows without a bin get an empty bin code and int.MinValue as bin number. The
            // warehouse comes from the stored warehouse, or from the location when no warehouse is
            // set.
            myTransfers.Add(new BinStockTransferSerial
            {
                CardCode = SelectedSalesOrder.CardCode,
                FromBinLocationCode = myFromLocation != null ? myFromLocation.BinLocationCode : String.Empty,
                FromBinInternalNumber = myFromLocation != null ? myFromLocation.InternalNumber : int.MinValue,
                FromWarehouseCode = myFromWarehouse != null ? myFromWarehouse.WarehouseCode : myFromLocation.WarehouseCode,
                ToBinLocationCode = myToLocation != null ? myToLocation.BinLocationCode : String.Empty,
                ToBinInternalNumber = myToLocation != null ? myToLocation.InternalNumber : int.MinValue,
                ToWarehouseCode = myToWarehouse != null ? myToWarehouse.WarehouseCode : myToLocation.WarehouseCode,
                SerialNumber = serialNumber,
                ItemCode = myItemCode,
                ItemName = item.ItemName,
                ItemType = ItemType.Serial,
                Quantity = Quantity,
                UoM = UoM
            });

            // The field is cleared so the next serial can be scanned straight away.
            Screen.ClearSerialNumber();
        }

        public void OnFindStocks_Pressed()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            // Uses the source warehouse, else the sales order line's warehouse, else null; a bin
            // code is passed only when a source bin is set.
            var whsCode = myFromWarehouse != null ? myFromWarehouse.WarehouseCode
                : SelectedSalesOrderLine != null ? SelectedSalesOrderLine.WarehouseCode : null;
            AppLogic.NewStockInfoScreen(whsCode, myFromLocation != null ? myFromLocation.BinLocationCode : null, myItemCode,
                string.Empty, AppLogic.Configuration.AllowSelectingFindStocksLocation, AppLogic.Configuration.AllowSelectingFindStocksBatch);
        }
        #endregion

        #region Events (xaml related)

        public void OnFocused_Changed(BinStockTransferSerial serialStockTransfer)
        {
            // The selection is always recorded, even while location refills are suppressed.
            mySelectedTransfer = serialStockTransfer;

            // Location fields follow the focused row only outside OnActivate's reload and when
            // sticky destinations are off. The bin code is preferred, with the warehouse code used
            // for rows without a bin.
            if (!myPreventFocusChange && !AppLogic.Configuration.StickyDestinationLocationForTransfers && serialStockTransfer != null)
            {
                string fromToBeSet = !string.IsNullOrEmpty(serialStockTransfer.FromBinLocationCode) ? serialStockTransfer.FromBinLocationCode : serialStockTransfer.FromWarehouseCode;
                string toToBeSet = !string.IsNullOrEmpty(serialStockTransfer.ToBinLocationCode) ? serialStockTransfer.ToBinLocationCode : serialStockTransfer.ToWarehouseCode;
                Screen.FillAndValidateLocations(fromToBeSet, toToBeSet);
            }
        }
        
        #endregion
    }
}
