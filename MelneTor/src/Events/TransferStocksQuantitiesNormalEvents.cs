/*
 * Drives the screen that moves normal (non-batch) item stock between warehouses or bin locations,
 * either from a stock row the user picked or from a line of a stock transfer request. OnActivate
 * fills the source and destination, then OnReload loads the planned transfers once from the server
 * into myTransfers and redraws the list and totals. Add and Update check the locations, on-hand
 * stock and server-side availability before changing myTransfers, and both end by reloading and
 * possibly finishing the request line. Done/Post sends every planned transfer for preparation on
 * the server. myTransfers holds quantities in inventory units, while myQuantity and the screen
 * show them in the request line's units or the chosen unit of measure.
 */
using BXMobileLMSData;
using Enums = BXMobileLMSData.Enums;
using BXMobileLMSData.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelneTor.Events
{
    public class TransferStocksQuantitiesNormalEvents : TransferStocksQuantitiesBaseEvents
    {
        /// <summary>
        /// Planned transfers with quantities in inventory units. Fetched from the server only while
        /// it is still null, then kept and edited in place across reloads; OnReload displays copies
        /// of its entries, not the entries themselves.
        /// </summary>
        private List<BinStockTransferNormal> myTransfers;
        /// <summary>
        /// Quantity the user entered, in the selected unit of measure or the request line's unit,
        /// before any conversion to inventory units.
        /// </summary>
        private decimal myQuantity;

        /// <summary>
        /// Narrows the base screen to the normal-transfer screen interface through a cast, so the
        /// base must hold a screen of that type.
        /// </summary>
        protected Screens.ITransferStocksQuantitiesNormalScreen Screen
        {
            get { return (Screens.ITransferStocksQuantitiesNormalScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Setting the value also pushes it to the screen's quantity field, so code that resets it
        /// here keeps the display in step.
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

        /// <summary>
        /// Uses the UoM chosen from the item's UoM group first, then the request line's UoM, then
        /// the selected stock row's UoM.
        /// </summary>
        public string UoM
        {
            get { return SelectedUoMGroupDetailsUoMCode ?? (IsFromTransferRequest ? SelectedStockTransferRequestLine.UoM : AppLogic.Me.SelectedBinLocationStockForTransfer.UoM); }
        }

        /// <summary>
        /// Conversion factor from inventory units to the override UoM for the current item.
        /// </summary>
        private decimal QtyMultiplier
        {
            get { return GetFromInventoryQtyMultiplier(myItemCode, AppLogic.OverrideUoMCode); }
        }

        /// <summary>
        /// Sums the planned quantities in inventory units. When a stock row is selected, only
        /// transfers of that item and item type from its warehouse count, and from its bin too when
        /// the row has one; otherwise all transfers count. The sum is rounded to the display
        /// decimal digits so that string comparisons elsewhere line up.
        /// </summary>
        private decimal TotalSelectedQuantity
        {
            get
            {
                decimal ret = 0;
                var selectedStock = AppLogic.Me.SelectedBinLocationStockForTransfer;
                if (selectedStock != null)
                {
                    if (myTransfers != null)
                        ret += myTransfers.Where(t => t.ItemCode == selectedStock.ItemCode && t.FromWarehouseCode == selectedStock.WarehouseCode &&
                            (String.IsNullOrEmpty(selectedStock.BinLocationCode) || t.FromBinLocationCode == selectedStock.BinLocationCode) && t.ItemType == selectedStock.ItemType).Sum(t => t.Quantity);
                }
                else if (myTransfers != null)
                {
                    ret += myTransfers.Sum(t => t.Quantity);
                }
                return Math.Round(ret, Util.NFI.NumberDecimalDigits);
            }
        }

        /// <summary>
        /// Focus-change handling is held off until setup and the first reload are done, so that
        /// filling the list does not overwrite the locations set here.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            myPreventFocusChange = true;

            var selectedStock = AppLogic.Me.SelectedBinLocationStockForTransfer;
            // A selected stock row fixes the source: its bin or, if it has none, its warehouse is
            // filled in and locked.
            if (selectedStock != null)
            {
                Warehouse fromWarehouse = GetWarehouse(selectedStock.WarehouseCode);
                if (fromWarehouse.BinActivated)
                    Screen.EnableBinLocationFrom();
                else
                    Screen.DisableBinLocationFrom(fromWarehouse.WarehouseCode);
                myFromWarehouse = fromWarehouse;

                Screen.SetDisplayData(selectedStock.ItemCode, selectedStock.ItemName);

                Screen.FillAndDisableFromLocation(String.IsNullOrEmpty(selectedStock.BinLocationCode) ? selectedStock.WarehouseCode : selectedStock.BinLocationCode);
            }
            else if (SelectedStockTransferRequestLine != null)
            {
                Screen.SetDisplayData(SelectedStockTransferRequestLine.ItemCode, SelectedStockTransferRequestLine.ItemName);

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
                    // The last destination is reused only if sticky destinations are on and it
                    // lies in this line's destination warehouse.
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
            // Without a request line the sticky destination is reused whatever warehouse it
            // belongs to.
            if (SelectedStockTransferRequestLine == null && AppLogic.Configuration.StickyDestinationLocationForTransfers && AppLogic.LastSTRequestDestination != null)
            {
                myToLocation = AppLogic.LastSTRequestDestination;
                Screen.SetToBinLocation(AppLogic.LastSTRequestDestination.BinLocationCode, false);
            }

            Quantity = 0;

            // A scanned batch barcode prefills the quantity only on the first activation, so
            // returning to the screen does not apply it again.
            if (myFirstActivation)
                FillFieldsByGS1128();

            OnReload();

            myPreventFocusChange = false;

            myFirstActivation = false;

            // A bin picked on another screen is applied by running the normal from-location
            // validation. It and the selected item are then cleared so they do not apply again on
            // the next activation.
            if (!String.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
            {
                Screen.SetFromBinLocation(AppLogic.Me.SelectedBinLocationCode, false);
                OnTextFromLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
            }

            AppLogic.SelectedItem = null;
            AppLogic.Me.SelectedBinLocationCode = null;
        }

        /// <summary>
        /// Rebuilds the list and totals from myTransfers. Whatever happens inside, the finally
        /// block still sets the UoM text, prefills the quantity and restores the cursor.
        /// </summary>
        public void OnReload()
        {
            var selectedStock = AppLogic.Me.SelectedBinLocationStockForTransfer;

            // With no request line this reads the item from the selected stock row, so one of the
            // two must be set.
            Item item = IsFromTransferRequest ? SelectedStockTransferRequestLine.Item : selectedStock.Item;
            var inventoryUoM = String.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? item.InventoryUoMName : AppLogic.OverrideUoMCode;

            try
            {
                Screen.SetCursorToWait();

                using (var s = new LMSServices())
                {
                    // Earlier mobile transactions for the request line are loaded as the starting
                    // plan only once, when myTransfers has not been set yet.
                    if (myTransfers == null && SelectedStockTransferRequest != null && SelectedStockTransferRequestLine != null)
                        myTransfers = s.Services.GetMobileTransactionsConvertedToNormalTransfers(AppLogic.BLRequestCtx, SelectedStockTransferRequest.DocEntry,
                            SelectedStockTransferRequestLine.LineNumber, Enums.VVDocumentType.ToInt(Enums.VVDocumentType.VVDocumentTypeEnum.InventoryTransferRequest), 
                            Enums.VVDocumentType.ToInt(Enums.VVDocumentType.VVDocumentTypeEnum.StockTransfer));

                    if (myTransfers == null)
                        myTransfers = new List<BinStockTransferNormal>();

                    // Entries at zero or below are dropped here, so an Add that brings a line down
                    // to exactly 0, or an Update to 0, removes that transfer.
                    myTransfers.RemoveAll((stock) => { return stock.Quantity <= 0; });

                    foreach (var transfer in myTransfers)
                    {
                        // Only recommendation lines (TransferType other than Standard) read the
                        // line's UoM group here.
                        if (TransferType != VVInventoryTransferType.VVInventoryTransferTypeEnum.Standard && SelectedStockTransferRequestLine.Item.UoMGroup < 0)
                        {
                            transfer.UoM = AppLogic.OverrideUoMCode;
                            if (String.IsNullOrEmpty(transfer.UoM))
                            {
                                transfer.UoM = SelectedStockTransferRequestLine.Item.InventoryUoMName;
                            }
                            // The multiplier is the inverse of the line's items per unit; for
                            // example, 12 items per unit gives 1/12.
                            transfer.QtyMultiplier = 1 / SelectedStockTransferRequestLine.ItemsPerUnit;
                        }
                        else
                        {
                            // Other entries take the factor from inventory units to their own UoM.
                            transfer.QtyMultiplier = GetFromInventoryQtyMultiplier(transfer.ItemCode, transfer.UoM);
                        }
                    }

                    // Display copies turn inventory quantities back into request-line units; for
                    // example, 24 with 12 items per unit shows as 2. The stored entries keep 24.
                    var dataForDataRepeater = new List<BinStockTransferNormal>();

                    foreach (var transfer in myTransfers)
                    {
                        dataForDataRepeater.Add(new BinStockTransferNormal
                        {
                            CardCode = transfer.CardCode,
                            FromBinInternalNumber = transfer.FromBinInternalNumber,
                            FromBinLocationCode = transfer.FromBinLocationCode,
                            FromWarehouseCode = transfer.FromWarehouseCode,
                            FrozenByDocument = transfer.FrozenByDocument,
                            IsFrozen = transfer.IsFrozen,
                            ItemCode = transfer.ItemCode,
                            ItemName = transfer.ItemName,
                            ItemType = transfer.ItemType,
                            QtyMultiplier = IsOverrideUoMStockTransferRequest ? QtyMultiplier * SelectedStockTransferRequestLine.ItemsPerUnit : transfer.QtyMultiplier,
                            Quantity = transfer.Quantity / (SelectedStockTransferRequestLine != null ? SelectedStockTransferRequestLine.ItemsPerUnit : 1),
                            ToBinInternalNumber = transfer.ToBinInternalNumber,
                            ToBinLocationCode = transfer.ToBinLocationCode,
                            ToWarehouseCode = transfer.ToWarehouseCode,
                            UoM = IsOverrideUoMStockTransferRequest ? AppLogic.OverrideUoMCode : transfer.UoM
                        });
                    }

                    // With a stock row selected, a row is dropped if its item or item type
                    // differs, or if both its bin and its warehouse differ from the row's.
                    if (selectedStock != null && dataForDataRepeater.Count > 0)
                    {
                        var selectedTransfers = dataForDataRepeater.Where(transfer => (transfer.FromBinLocationCode != selectedStock.BinLocationCode && transfer.FromWarehouseCode != selectedStock.WarehouseCode) ||
                            transfer.ItemCode != selectedStock.ItemCode || transfer.ItemType != selectedStock.ItemType).ToList();
                        foreach (var transfer in selectedTransfers)
                        {
                            dataForDataRepeater.Remove(transfer);
                        }
                    }

                    Screen.FillDataRepeater(dataForDataRepeater);

                    // With no UoM chosen yet, the item's inventory UoM is used as the default.
                    if (AppLogic.SelectedUoMGroupDetails == null)
                        FillSelectedUoMGroupDetailsWithInventoryUoM(myItemCode);

                    // The target is the override quantity for a request, or on-hand stock for a
                    // stock row. An override of 0 falls back to the line's open quantity.
                    decimal totalQty = (IsFromTransferRequest ? AppLogic.OverrideQuantity : selectedStock.OnHandQuantity);
                    if (totalQty == 0 && IsFromTransferRequest)
                        totalQty = SelectedStockTransferRequestLine.OpenQuantity;
                    decimal itemsPerUnit = IsFromTransferRequest ? SelectedStockTransferRequestLine.ItemsPerUnit : 1;
                    // Both totals are divided by items per unit, so the screen shows them in line
                    // units.
                    decimal multiplier = IsOverrideUoMStockTransferRequest ? QtyMultiplier * itemsPerUnit : QtyMultiplier;
                    Screen.FillTotalQuantity((totalQty) / itemsPerUnit, TotalSelectedQuantity / itemsPerUnit, multiplier, AppLogic.OverrideUoMCode);

                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            finally
            {
                Screen.SetUoMText(String.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? inventoryUoM : SelectedUoMGroupDetailsUoMCode);
                AutoFillQuantity();
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Applies only to batch barcodes decoded earlier.
        /// </summary>
        protected void FillFieldsByGS1128()
        {
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
            }
        }

        /// <summary>
        /// Asks the server whether the needed inventory quantity can be taken from the source. It
        /// fails if current stock is short, or if current stock minus what is already prepared is
        /// short. For example, with 10 current, 4 prepared and 7 needed, the first check passes but
        /// 6 available is below 7, so it fails. Any exception is reported and counts as
        /// unavailable.
        /// </summary>
        private bool QuantitiesAvailable(decimal neededQty)
        {
            try
            {
                neededQty = Math.Round(neededQty, Util.NFI.NumberDecimalDigits);
                // The stock row's warehouse comes first; otherwise the request line's source
                // warehouse is used.
                string warehouse = AppLogic.Me.SelectedBinLocationStockForTransfer != null ? AppLogic.Me.SelectedBinLocationStockForTransfer.WarehouseCode : SelectedStockTransferRequestLine.WarehouseCodeFrom;
                // Without a request line, -1 is sent for the document entry and line number.
                int stockTransferRequestDocEntry = SelectedStockTransferRequestLine != null ? SelectedStockTransferRequestLine.DocEntry : -1;
                int stockTransferRequestLineNum = SelectedStockTransferRequestLine != null ? SelectedStockTransferRequestLine.LineNumber : -1;
                int docType = Enums.VVDocumentType.ToInt(AppLogic.Me.SelectedBinLocationStockForTransfer != null ? Enums.VVDocumentType.VVDocumentTypeEnum.StockTransfer : 
                    Enums.VVDocumentType.VVDocumentTypeEnum.InventoryTransferRequest);

                using (var serv = new LMSServices())
                {
                    // Int32.MinValue stands for "no source bin", the same marker
                    // AddNewBinStockTransferToMyTransfers stores.
                    decimal currAvail = serv.Services.GetAvailableNormalStockQuantity(AppLogic.BLRequestCtx, myFromLocation != null ? myFromLocation.InternalNumber : Int32.MinValue, warehouse, myItemCode, AppLogic.Me.Employee.BranchId);
                    decimal prepared = serv.Services.GetPreparedNormalStockQuantity(AppLogic.BLRequestCtx, myFromLocation != null ? myFromLocation.InternalNumber : Int32.MinValue, warehouse, myItemCode, 
                        stockTransferRequestDocEntry, stockTransferRequestLineNum, docType);
                    decimal avail = currAvail - prepared;

                    if (currAvail < neededQty)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughCurrentStockForItem", myItemCode, currAvail));
                        return false;
                    }

                    if (avail < neededQty)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughAvailableStockForItem", myItemCode, currAvail, 0, prepared, avail, neededQty));
                        return false;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
                return false;
            }
        }

        /// <summary>
        /// Checks both ends in order and stops at the first failure with a message. As a side
        /// effect it fills a missing warehouse from the chosen bin's warehouse, which
        /// GetBinStockTransferIfAlreadyAdded and GetSelectedQuantity rely on when one end has no
        /// bin.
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

            // Two bins with the same code count as the same place.
            if (myToLocation != null && myFromLocation != null && myFromLocation.BinLocationCode == myToLocation.BinLocationCode)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("FromAndToBinLocationsMustBeDifferent"));
                return false;
            }

            // With no bins on either end, the two warehouse references must differ.
            if (myToLocation == null && myFromLocation == null && myFromWarehouse == myToWarehouse)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("FromAndToBinLocationsMustBeDifferent"));
                return false;
            }

            if (myFromWarehouse == null && myFromLocation != null)
                myFromWarehouse = GetWarehouse(myFromLocation.WarehouseCode);

            // A bin-activated warehouse needs a bin, not just the warehouse.
            if (myFromWarehouse != null && myFromWarehouse.BinActivated && myFromLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIsBinActivated", myFromWarehouse.WarehouseCode));
                return false;
            }

            if (myToWarehouse == null && myToLocation != null)
                myToWarehouse = GetWarehouse(myToLocation.WarehouseCode);

            if (myToWarehouse != null && myToWarehouse.BinActivated && myToLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIsBinActivated", myToWarehouse.WarehouseCode));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Finds the first planned transfer with the same source and destination, at bin level
        /// where a bin is set and at warehouse level otherwise, for the same item and current UoM.
        /// Returns null if there is none.
        /// </summary>
        private BinStockTransferNormal GetBinStockTransferIfAlreadyAdded()
        {
            if (myFromLocation != null && myToLocation != null)
            {
                var transferAlreadyAdded = myTransfers.FirstOrDefault(t => t.FromBinLocationCode == myFromLocation.BinLocationCode &&
                                                              t.ToBinLocationCode == myToLocation.BinLocationCode && t.ItemCode == myItemCode &&
                                                              t.UoM == UoM);
                return transferAlreadyAdded;
            }

            if (myFromLocation == null && myToLocation != null)
            {
                var transferAlreadyAdded = myTransfers.FirstOrDefault(t => t.FromWarehouseCode == myFromWarehouse.WarehouseCode &&
                                                              t.ToBinLocationCode == myToLocation.BinLocationCode && t.ItemCode == myItemCode &&
                                                              t.UoM == UoM);
                return transferAlreadyAdded;
            }

            if (myFromLocation != null && myToLocation == null)
            {
                var transferAlreadyAdded = myTransfers.FirstOrDefault(t => t.FromBinLocationCode == myFromLocation.BinLocationCode &&
                                                              t.ToWarehouseCode == myToWarehouse.WarehouseCode && t.ItemCode == myItemCode &&
                                                              t.UoM == UoM);
                return transferAlreadyAdded;
            }

            var transferAlreadyAddedA = myTransfers.FirstOrDefault(t => t.FromWarehouseCode == myFromWarehouse.WarehouseCode &&
                                                              t.ToWarehouseCode == myToWarehouse.WarehouseCode && t.ItemCode == myItemCode &&
                                                              t.UoM == UoM);
            return transferAlreadyAddedA;
        }

        /// <summary>
        /// Sums planned inventory quantities on the current route for the current item. With
        /// ignoreUoM it counts every UoM; otherwise only the current UoM, with an empty UoM
        /// matching an empty UoM. The four branches cover every combination of bin and no bin.
        /// </summary>
        private decimal GetSelectedQuantity(bool ignoreUoM)
        {
            var selectedTransfers = myTransfers;

            if (myFromLocation != null && myToLocation != null)
            {
                selectedTransfers = myTransfers.Where(t => t.FromBinLocationCode == myFromLocation.BinLocationCode &&
                                                              t.ToBinLocationCode == myToLocation.BinLocationCode && t.ItemCode == myItemCode &&
                                                              ((ignoreUoM || t.UoM == UoM) || (string.IsNullOrEmpty(t.UoM) && string.IsNullOrEmpty(UoM)))).ToList();
            }

            if (myFromLocation == null && myToLocation != null)
            {
                selectedTransfers = myTransfers.Where(t => t.FromWarehouseCode == myFromWarehouse.WarehouseCode &&
                                                              t.ToBinLocationCode == myToLocation.BinLocationCode && t.ItemCode == myItemCode &&
                                                              ((ignoreUoM || t.UoM == UoM) || (string.IsNullOrEmpty(t.UoM) && string.IsNullOrEmpty(UoM)))).ToList();
            }

            if (myFromLocation != null && myToLocation == null)
            {
                selectedTransfers = myTransfers.Where(t => t.FromBinLocationCode == myFromLocation.BinLocationCode &&
                                                              t.ToWarehouseCode == myToWarehouse.WarehouseCode && t.ItemCode == myItemCode &&
                                                               ((ignoreUoM || t.UoM == UoM) || (string.IsNullOrEmpty(t.UoM) && string.IsNullOrEmpty(UoM)))).ToList();
            }

            if (myFromLocation == null && myToLocation == null)
            {
                selectedTransfers = myTransfers.Where(t => t.FromWarehouseCode == myFromWarehouse.WarehouseCode &&
                                                              t.ToWarehouseCode == myToWarehouse.WarehouseCode && t.ItemCode == myItemCode &&
                                                              ((ignoreUoM || t.UoM == UoM) || (string.IsNullOrEmpty(t.UoM) && string.IsNullOrEmpty(UoM)))).ToList();
            }

            if (selectedTransfers != null)
            {
                return selectedTransfers.Sum(t => t.Quantity);
            }

            return 0;
        }

        /// <summary>
        /// Adds the entered quantity to the matching planned transfer, or creates one. A negative
        /// entry may reduce an existing transfer but not below zero.
        /// </summary>
        public void OnButtonAdd_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            if (!CheckLocations())
                return;

            // The on-hand check uses the existing total plus the new quantity converted to
            // inventory units.
            if (AppLogic.Me.SelectedBinLocationStockForTransfer != null && AppLogic.Me.SelectedBinLocationStockForTransfer.OnHandQuantity < TotalSelectedQuantity + SelectedUoMToInventoryUoM(
                myItemCode, myQuantity))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("InsufficientQuantity"));
                return;
            }

            if (myQuantity == 0)
                return;

            decimal itemsPerUnit = IsFromTransferRequest ? SelectedStockTransferRequestLine.ItemsPerUnit : 1;
            // With a chosen UoM the quantity is converted through its group; otherwise it is
            // scaled by items per unit. For example, 2 with 12 items per unit gives 24.
            decimal quantityForFind = (AppLogic.SelectedUoMGroupDetails != null) ? SelectedUoMToInventoryUoM(myItemCode, myQuantity) : myQuantity * itemsPerUnit;

            var transferAlreadyAdded = GetBinStockTransferIfAlreadyAdded();

            if (transferAlreadyAdded != null && (transferAlreadyAdded.Quantity + quantityForFind < 0))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            // Availability is checked for all UoMs already planned on this route plus the new
            // amount.
            if (!QuantitiesAvailable(GetSelectedQuantity(true) + quantityForFind))
                return;

            if (transferAlreadyAdded == null)
                AddNewBinStockTransferToMyTransfers();
            else
                transferAlreadyAdded.Quantity += quantityForFind;

            // Reload before resetting the quantity, because the reload's prefill may set it again.
            OnReload();

            if (IsFromTransferRequest && AppLogic.Configuration.PrefillQtyForTransferRequest == Enums.VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                Quantity = 0;

            ClearFieldsAndSetFocus();

            CheckQuantitiesDone();
        }

        /// <summary>
        /// Replaces the current-UoM quantity of the matching transfer instead of adding to it. Zero
        /// is allowed, and the next reload then removes the transfer.
        /// </summary>
        public void OnButtonUpdate_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            if (!CheckLocations())
                return;

            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            decimal multiplier = IsFromTransferRequest ? SelectedStockTransferRequestLine.ItemsPerUnit : 1;
            decimal quantityForUpdate = (AppLogic.SelectedUoMGroupDetails != null) ? SelectedUoMToInventoryUoM(myItemCode, myQuantity) : myQuantity * multiplier;

            // The new total swaps the current-UoM amount on this route for the entered amount. For
            // example, a total of 30 with 10 here, updated to 6, gives 26.
            var totalSelectedQuantity = TotalSelectedQuantity + quantityForUpdate - GetSelectedQuantity(false);

            if (AppLogic.Me.SelectedBinLocationStockForTransfer != null && AppLogic.Me.SelectedBinLocationStockForTransfer.OnHandQuantity < totalSelectedQuantity)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("InsufficientQuantity"));
                return;
            }
            if (!QuantitiesAvailable(GetSelectedQuantity(true) + quantityForUpdate - GetSelectedQuantity(false)))
                return;

            var transferAlreadyAdded = GetBinStockTransferIfAlreadyAdded();

            if (transferAlreadyAdded == null)
                AddNewBinStockTransferToMyTransfers();
            else
                transferAlreadyAdded.Quantity = quantityForUpdate;

            OnReload();

            if (IsFromTransferRequest && AppLogic.Configuration.PrefillQtyForTransferRequest == Enums.VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                Quantity = 0;

            ClearFieldsAndSetFocus();

            CheckQuantitiesDone();
        }

        /// <summary>
        /// Triggers Done/Post automatically once a request line's quantity is reached. Both sides
        /// are formatted with QuantityFormat before comparing, so they are compared at display
        /// precision.
        /// </summary>
        private void CheckQuantitiesDone()
        {
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
                return;

            if (SelectedStockTransferRequestLine == null)
                return;

            if (Screen.HasTotalQuantity)
            {
                decimal totalSelectedQuantity = this.TotalSelectedQuantity;
                // With a total-quantity field, the total must equal the override quantity exactly.
                if (totalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    OnButtonDoneOrPost_Click();
            }
            else
            {
                // Standard transfers compare against the open quantity and other types against the
                // line quantity, both converted to inventory units with items per unit; reaching
                // or passing the value finishes.
                decimal quantity = TransferType == VVInventoryTransferType.VVInventoryTransferTypeEnum.Standard ? SelectedStockTransferRequestLine.OpenQuantity : SelectedStockTransferRequestLine.Quantity;

                decimal totalSelectedQuantity = this.TotalSelectedQuantity;
                if (decimal.Parse(totalSelectedQuantity.ToString(QuantityFormat)) >= decimal.Parse((quantity * SelectedStockTransferRequestLine.ItemsPerUnit).ToString(QuantityFormat)))
                    OnButtonDoneOrPost_Click();
            }
        }

        /// <summary>
        /// The quantity is reset before the base class clears the other fields.
        /// </summary>
        protected override void ClearFieldsAndSetFocus()
        {
            Quantity = 0;

            base.ClearFieldsAndSetFocus();
        }

        /// <summary>
        /// Prefills the quantity only for request lines, according to the configured mode: none,
        /// one, or the remaining quantity.
        /// </summary>
        private void AutoFillQuantity()
        {
            if (!IsFromTransferRequest)
                return;

            if (SelectedStockTransferRequestLine == null || AppLogic.Configuration.PrefillQtyForTransferRequest == Enums.VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                return;

            if (AppLogic.Configuration.PrefillQtyForTransferRequest == Enums.VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
            {
                Quantity = 1;
                return;
            }

            if (AppLogic.Configuration.PrefillQtyForTransferRequest == Enums.VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
            {
                // Remaining = (override quantity, or open minus pending) minus what is already
                // planned, divided by items per unit, then converted to the current UoM. For
                // example, with 30 open, 6 pending, 12 planned and factors of 1, this gives 12.
                // After formatting, a negative result becomes 0.
                decimal quantity = ((Screen.HasTotalQuantity ? AppLogic.OverrideQuantity : SelectedStockTransferRequestLine.OpenQuantity - SelectedStockTransferRequestLine.PendingQuantity) - TotalSelectedQuantity) / SelectedStockTransferRequestLine.ItemsPerUnit;
                quantity *= GetFromInventoryQtyMultiplier(SelectedStockTransferRequestLine.ItemCode, UoM);
                double quantityDouble = double.Parse(quantity.ToString(QuantityFormat));
                Quantity = decimal.Parse(quantityDouble.ToString(QuantityFormat)) < 0 ? 0 : decimal.Parse(quantityDouble.ToString(QuantityFormat));
            }
        }

        /// <summary>
        /// Adds a transfer for the current route in inventory units. A missing bin becomes an empty
        /// code with Int32.MinValue as its internal number, and a missing warehouse is taken from
        /// the bin.
        /// </summary>
        private void AddNewBinStockTransferToMyTransfers()
        {
            myTransfers.Add(new BinStockTransferNormal
            {
                CardCode = IsFromTransferRequest ? SelectedStockTransferRequest.CardCode : null,
                FromBinLocationCode = myFromLocation != null ? myFromLocation.BinLocationCode : String.Empty,
                FromBinInternalNumber = myFromLocation != null ? myFromLocation.InternalNumber : Int32.MinValue,
                FromWarehouseCode = myFromWarehouse != null ? myFromWarehouse.WarehouseCode : myFromLocation.WarehouseCode,
                ToBinLocationCode = myToLocation != null ? myToLocation.BinLocationCode : String.Empty,
                ToBinInternalNumber = myToLocation != null ? myToLocation.InternalNumber : Int32.MinValue,
                ToWarehouseCode = myToWarehouse != null ? myToWarehouse.WarehouseCode : myToLocation.WarehouseCode,
                FrozenByDocument = 0,
                IsFrozen = false,
                ItemCode = myItemCode,
                ItemName = IsFromTransferRequest ? SelectedStockTransferRequestLine.ItemName : AppLogic.Me.SelectedBinLocationStockForTransfer.ItemName,
                ItemType = BXMobileLMSData.ItemType.Normal,
                Quantity = (AppLogic.SelectedUoMGroupDetails != null) ? SelectedUoMToInventoryUoM(myItemCode, myQuantity) : myQuantity * (IsFromTransferRequest ? SelectedStockTransferRequestLine.ItemsPerUnit : 1),
                UoM = UoM
            });
        }

        public void OnTextUoM_Pressed()
        {
            OpenUoMSelectionForItem(myItemCode);
        }

        /// <summary>
        /// Prepares every planned transfer on the server and then leaves through OnCancel_Pressed.
        /// Any failure or rejection keeps the screen open.
        /// </summary>
        public void OnButtonDoneOrPost_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            // Outside a request, there must be something planned.
            if (!IsFromTransferRequest && TotalSelectedQuantity == 0.0M)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectStock"));
                return;
            }

            try
            {
                if (Screen.HasTotalQuantity)
                {
                    // With a total-quantity field, the planned total must match the override
                    // quantity at display precision.
                    if (this.TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }

                if (myTransfers.Count > 0)
                {
                    // Sets the override quantity to the selected total once preparation succeeds.
                    var parametersList = myTransfers.Select((transfer) => { return NewMobileTransactionParametersForTransfer(transfer, null, null); }).ToList();
                    if (!TransferStocksPrepareLine(parametersList))
                        return;
                    AppLogic.OverrideQuantity = this.TotalSelectedQuantity;
                }
                else if (SelectedStockTransferRequestLine != null)
                {
                    using (var s = new LMSServices())
                        s.Services.DeleteMobileTransactionEntriesForStockTransferLine(AppLogic.BLRequestCtx, SelectedStockTransferRequestLine.DocEntry, SelectedStockTransferRequestLine.LineNumber);
                }
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
                return;
            }

            OnCancel_Pressed();
        }

        /// <summary>
        /// The quantity is zeroed first, so every early return leaves it at 0. The decoded result
        /// is stored on AppLogic.Me, where FillFieldsByGS1128 and OnFocused_Changed read it later.
        /// If decoding yields null, nothing more happens.
        /// </summary>
        public void OnTextQuantity_Validating(string text)
        {
            Quantity = 0;

            if (String.IsNullOrEmpty(text))
                return;

            AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);

            // A batch barcode must list the current item; its quantity is then used.
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(myItemCode))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                    Quantity = 0;
                    return;
                }
                Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
            }
            else if(AppLogic.Me.BarCodeDecoded != null)
            {
                Item item = GetItem(myItemCode);

                // An item barcode selects its UoM if it has one and sets the quantity to 1, and it
                // may add the line straight away if so configured.
                if (BarCodeExistsForItem(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", out var uoM))
                {
                    if (uoM != null)
                    {
                        AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uoM.AbsEntry);
                        Screen.SetUoMText(uoM.UoMName);
                    }

                    Quantity = 1;

                    if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
                        OnButtonAdd_Click();
                    return;
                }
                // If the text is not a barcode for the item, it is read as a number after its
                // decimal separator is normalised.
                text = Util.ReplaceDecimalSeparator(text);
                if (Util.DecimalParseable(text))
                {
                    Quantity = Util.DecimalParse(text);
                    return;

                }

                AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotExistForItem", text, myItemCode));
                Quantity = 0;
                Screen.FocusOnQuantity();
            }
        }

        /// <summary>
        /// Opens stock lookup for the current item at the known source warehouse and bin. Choosing
        /// a location or batch there is allowed only outside strategies and when configured.
        /// </summary>
        public void OnFindStocks_Pressed()
        {
            if (!IsServerConnectionAlive())
                return;
             
            string warehouse = myFromWarehouse != null ? myFromWarehouse.WarehouseCode : (SelectedStockTransferRequestLine != null ? SelectedStockTransferRequestLine.WarehouseCodeFrom : null);

            AppLogic.NewStockInfoScreen(warehouse, myFromLocation != null ? myFromLocation.BinLocationCode : null, myItemCode,
                String.Empty, !IsForStrategies && AppLogic.Configuration.AllowSelectingFindStocksLocation,
                !IsForStrategies && AppLogic.Configuration.AllowSelectingFindStocksBatch);
        }


        /// <summary>
        /// Focusing a row copies its UoM and locations into the inputs, unless setup is running,
        /// sticky destinations are on, or no row is focused.
        /// </summary>
        public void OnFocused_Changed(BinStockTransferNormal normalStockTransfer)
        {
            if (!myPreventFocusChange && !AppLogic.Configuration.StickyDestinationLocationForTransfers && normalStockTransfer != null)
            {
                var item = GetItem(normalStockTransfer.ItemCode);

                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(item.UoMGroup, normalStockTransfer.UoM);

                // Each end shows its bin when it has one, and its warehouse otherwise.
                string fromLocation = !String.IsNullOrEmpty(normalStockTransfer.FromBinLocationCode) ? normalStockTransfer.FromBinLocationCode : normalStockTransfer.FromWarehouseCode;
                string toLocation = !String.IsNullOrEmpty(normalStockTransfer.ToBinLocationCode) ? normalStockTransfer.ToBinLocationCode : normalStockTransfer.ToWarehouseCode;
                Screen.SetUoMText(String.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? normalStockTransfer.UoM : SelectedUoMGroupDetailsUoMCode);
                Screen.FillAndValidateLocations(fromLocation, toLocation);
            }
            else if (AppLogic.Me.BarCodeDecoded == null || AppLogic.Me.BarCodeDecoded.Type != VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                Quantity = 0;
            }
            // Runs in every case, so the prefill reflects the newly focused route.
            AutoFillQuantity();
        }

    }

}
