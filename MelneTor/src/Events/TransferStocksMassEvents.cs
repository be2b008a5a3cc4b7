/*
 * Runs a mass stock transfer: the user picks a source warehouse or bin and a target warehouse or
 * bin, the stock at the source is loaded, and the whole stock is moved to the target in one
 * prepared and posted transaction. Source and target selections live in the shared
 * AppLogic.SelectedWarehouse and AppLogic.SelectedWarehouseTo, together with the myBinLocationFrom
 * and myBinLocationTo fields, and both OnActivate and the validating handlers keep them in line
 * with each other. Loading fills myStocks to build transfers from and myMergedStocks for display.
 * OnTransfer_Pressed checks both locations again and turns each stock row into a batch, serial or
 * normal transfer. TransferStocksPrepareLine then prepares and posts them, cancelling the prepared
 * lines if posting throws.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BLServicesBaseInterfaces;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSServices;

#endregion

namespace MelneTor.Events
{
    public class TransferStocksMassEvents : EventsBase
    {
        /// <summary>
        /// Source bin chosen by the user; null when the source is a warehouse without bins or no
        /// valid input has been given.
        /// </summary>
        protected BinLocation myBinLocationFrom;
        /// <summary>
        /// Target bin, where null has the same meaning as for the source bin.
        /// </summary>
        protected BinLocation myBinLocationTo;
        /// <summary>
        /// Stock rows the transfers are built from; ClearStocks sets this to null, which
        /// OnTransfer_Pressed treats as nothing to move.
        /// </summary>
        protected List<BinLocationStock> myStocks;
        /// <summary>
        /// Result of a second stock query on the same location that differs from myStocks only in
        /// its first boolean argument; this list, not myStocks, is what the screen displays.
        /// </summary>
        protected List<BinLocationStock> myMergedStocks;

        #region Properties

        /// <summary>
        /// Narrows the base screen to the mass transfer screen interface; the cast throws if a
        /// screen of another type was assigned.
        /// </summary>
        protected ITransferStocksMassScreen Screen
        {
            get { return (ITransferStocksMassScreen)base.Screen; }
            set { base.Screen = value; }
        }

        #endregion

        /// <summary>
        /// Brings the fields and stock list in line with warehouse selections that may have changed
        /// while the screen was inactive. A source warehouse without bins is shown at once and its
        /// stock reloaded, since no bin is needed; for a warehouse with bins, stock stays cleared
        /// until a bin is chosen.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            if (AppLogic.SelectedWarehouse != null)
            {
                if (!AppLogic.SelectedWarehouse.BinActivated)
                {
                    Screen.SetWHBinLocationFrom(AppLogic.SelectedWarehouse.WarehouseCode);
                    myBinLocationFrom = null;
                    ReloadStocks();
                }
                else
                {
                    if (myBinLocationFrom == null)
                    {
                        ClearStocks();
                    }
                }
                // A bin kept from before is dropped when it belongs to a warehouse other than the
                // one now selected.
                if (myBinLocationFrom != null)
                {
                    if (myBinLocationFrom.WarehouseCode != AppLogic.SelectedWarehouse.WarehouseCode)
                    {
                        myBinLocationFrom = null;
                        Screen.ClearWHBinLocationFrom();
                    }
                }
			}
			else
			{
                Screen.ClearWHBinLocationFrom();
                myBinLocationFrom = null;
                ClearStocks();
			}

            // The target side follows the same rules but loads no stock.
            if (AppLogic.SelectedWarehouseTo != null)
            {
                if (!AppLogic.SelectedWarehouseTo.BinActivated)
                {
                    Screen.SetWHBinLocationTo(AppLogic.SelectedWarehouseTo.WarehouseCode);
                    myBinLocationTo = null;
                }
                if (myBinLocationTo != null)
                {
	                if (myBinLocationTo.WarehouseCode != AppLogic.SelectedWarehouseTo.WarehouseCode)
	                {
	                    myBinLocationTo = null;
	                    Screen.ClearWHBinLocationTo();
	                    return;
	                }
                }
			}
			else
			{
                Screen.ClearWHBinLocationTo();
                myBinLocationTo = null;
			}
        }

        /// <summary>
        /// Every early exit and the error path clear the stock list, so no transfer is built from
        /// the stock of an earlier location.
        /// </summary>
        private void ReloadStocks()
        {
			if (!IsServerConnectionAlive())
			{
				ClearStocks();
				return;
			}
            if (AppLogic.SelectedWarehouse == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidWarehouseFirst"));
                ClearStocks();
                return;
            }
            // A warehouse with bins needs a bin before its stock is queried; a warehouse without
            // bins is queried with an empty bin code.
            if (AppLogic.SelectedWarehouse.BinActivated && myBinLocationFrom == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidBinLocationFirst"));
                ClearStocks();
                Screen.FocusOnWHBinLocationFrom();
                return;
            }
            try
            {
                Screen.SetCursorToWait();
                using (LMSServices service = new LMSServices())
                {
                    String whCode = AppLogic.SelectedWarehouse.WarehouseCode;
                    String binCode = ((myBinLocationFrom == null) ? String.Empty : myBinLocationFrom.BinLocationCode);
                    // The screen's customization field values go to the query as criteria, with
                    // IsQueryScreen set to N.
                    Dictionary<String, Object> userDefinedCriteria = Screen.Customization_GetFieldValues();
                    userDefinedCriteria.Add("IsQueryScreen", "N");

                    myStocks = service.Services.GetBinLocationStocks(AppLogic.BLRequestCtx, whCode, binCode, String.Empty, String.Empty, String.Empty,
                        true, false, true, userDefinedCriteria, false, AppLogic.Me.Employee.BranchId);
                    myMergedStocks = service.Services.GetBinLocationStocks(AppLogic.BLRequestCtx, whCode, binCode, String.Empty, String.Empty, String.Empty,
                        false, false, true, userDefinedCriteria, false, AppLogic.Me.Employee.BranchId);

                    // A row without a unit of measure gets the item's inventory UoM code, or the
                    // inventory UoM name when no UoM object is attached; only myStocks is filled
                    // in, since it feeds the transfer quantities.
                    if (myStocks != null)
                    {
                        foreach (BinLocationStock stock in myStocks)
                        {
                            if (String.IsNullOrEmpty(stock.UoM))
                            {
                                stock.UoM = (stock.Item.InventoryUoM != null) ? stock.Item.InventoryUoM.UoMCode : stock.Item.InventoryUoMName;
                            }
                        }
                    }

                    Screen.FillDataRepeater(myMergedStocks);
                }
            }
            catch (Exception ex)
            {
                ClearStocks();
                AppLogic.HandleException(ex);
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Drops the rows transfers are built from and empties the displayed list.
        /// </summary>
        private void ClearStocks()
        {
            myStocks = null;
            Screen.ClearDataRepeater();
        }

        #region CFL

        /// <summary>
        /// The source and target pickers differ only in the first argument passed to
        /// OpenWarehouseSelection.
        /// </summary>
        public void OnWarehouseFrom_CFL_Click()
        {
            OpenWarehouseSelection(false, true);
        }

        public void OnWarehouseTo_CFL_Click()
        {
            OpenWarehouseSelection(true, true);
        }

        #endregion

        #region OnValidating

        /// <summary>
        /// Accepts a bin code or, failing that, a warehouse code for the source, and returns true
        /// once a valid source is set and a stock reload has run. A warehouse code with bins is
        /// rejected, because such a warehouse has to be given through one of its bins. The
        /// selection is cleared first, so any rejected input leaves no source selected.
        /// </summary>
        public bool OnTextBinLocationFrom_Validating(String code)
        {
            myBinLocationFrom = null;
            AppLogic.SelectedWarehouse = null;

            try
            {
                if (String.IsNullOrEmpty(code))
                {
                    Screen.ClearWHBinLocationFrom();
                    if (AppLogic.SelectedWarehouse != null && AppLogic.SelectedWarehouse.BinActivated)
                    {
                        ClearStocks();
                    }
                    return false;
                }

                // Bin codes are tried before warehouse codes, so a code that matches both is taken
                // as a bin.
                BinLocation binLocation = GetBinLocation(code);
                if (binLocation == null)
                {
                    Warehouse warehouse = GetWarehouse(code);
                    if (warehouse == null)
                    {
                        AppLogic.ShowErrorMessage(
                            AppLogic.TranslateText("BinLocationOrWarehouseIDNotFound", code));
                        Screen.FocusOnWHBinLocationFrom();
                        return false;
                    }
                    else
                    {
                        if (warehouse.BinActivated)
                        {
                            AppLogic.ShowErrorMessage(
                                AppLogic.TranslateText("WarehouseIsBinActivated", code));
                            Screen.FocusOnWHBinLocationFrom();
                            return false;
                        }

                        AppLogic.SelectedWarehouse = warehouse;
                        ReloadStocks();
                        return true;
                    }
                }

                // FillSourceWarehouse selects the bin's warehouse; the field text is then replaced
                // by the bin code, followed by " * " and the description when there is one, e.g.
                // "A-01 * Shelf".
                FillSourceWarehouse(binLocation);

                Screen.SetWHBinLocationFrom(binLocation.BinLocationCode +
                    ((!String.IsNullOrEmpty(binLocation.Description)) ? " * " + binLocation.Description : String.Empty));
                myBinLocationFrom = binLocation;
                AppLogic.SelectedWarehouse = GetWarehouse(binLocation.WarehouseCode);
                ReloadStocks();
                return true;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Makes the bin's warehouse the source when none is selected or a different one is; when
        /// it already matches, nothing changes, the field text included.
        /// </summary>
        private void FillSourceWarehouse(BinLocation binLocation)
        {
            if (binLocation == null)
                return;
            if (AppLogic.SelectedWarehouse == null || binLocation.WarehouseCode != AppLogic.SelectedWarehouse.WarehouseCode)
            {
                AppLogic.SelectedWarehouse = GetWarehouse(binLocation.WarehouseCode);
                Screen.SetWHBinLocationFrom(binLocation.WarehouseCode);
            }
        }

        /// <summary>
        /// Mirrors the source validation for the target but loads no stock, since stock is read
        /// only at the source.
        /// </summary>
        public bool OnTextBinLocationTo_Validating(String code)
        {
            myBinLocationTo = null;
            AppLogic.SelectedWarehouseTo = null;
            try
            {
                if (String.IsNullOrEmpty(code))
                {
                    Screen.ClearWHBinLocationTo();
                    return false;
                }

                BinLocation binLocation = GetBinLocation(code);
                if (binLocation == null)
                {
                    Warehouse warehouse = GetWarehouse(code);
                    if (warehouse == null)
                    {
                        AppLogic.ShowErrorMessage(
                            AppLogic.TranslateText("BinLocationOrWarehouseIDNotFound", code));
                        Screen.FocusOnWHBinLocationTo();
                        return false;
                    }
                    else
                    {
                        if (warehouse.BinActivated)
                        {
                            AppLogic.ShowErrorMessage(
                                AppLogic.TranslateText("WarehouseIsBinActivated", code));
                            Screen.FocusOnWHBinLocationTo();
                            return false;
                        }

                        AppLogic.SelectedWarehouseTo = warehouse;
                        return true;
                    }
                }

                FillTargetWarehouse(binLocation);

                Screen.SetWHBinLocationTo(binLocation.BinLocationCode +
                    ((!String.IsNullOrEmpty(binLocation.Description)) ? " * " + binLocation.Description : String.Empty));
                myBinLocationTo = binLocation;
                AppLogic.SelectedWarehouseTo = GetWarehouse(binLocation.WarehouseCode);
                return true;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Makes the bin's warehouse the target when none is selected or a different one is,
        /// mirroring FillSourceWarehouse.
        /// </summary>
        private void FillTargetWarehouse(BinLocation binLocation)
        {
            if (binLocation == null)
                return;
            if (AppLogic.SelectedWarehouseTo == null ||
                binLocation.WarehouseCode != AppLogic.SelectedWarehouseTo.WarehouseCode)
            {
                AppLogic.SelectedWarehouseTo = GetWarehouse(binLocation.WarehouseCode);
                Screen.SetWHBinLocationTo(binLocation.WarehouseCode);
            }
        }

        #endregion

        #region Button Click
        /// <summary>
        /// Both fields are validated again from their current text before anything is moved. The
        /// checks run in order: source and target present, stock present, a target bin when the
        /// target warehouse uses bins, and source different from target. The first check that fails
        /// shows its message and stops.
        /// </summary>
        public virtual void OnTransfer_Pressed()
        {
            // A failed source validation stops here only while a warehouse with bins is still
            // selected; otherwise the null warehouse check below shows the message.
            if (!OnTextBinLocationFrom_Validating(Screen.GetWHBinLocationFrom()) && AppLogic.SelectedWarehouse != null && AppLogic.SelectedWarehouse.BinActivated)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidFromLocationFirst"));
                return;
            }
            if (!OnTextBinLocationTo_Validating(Screen.GetWHBinLocationTo()) && AppLogic.SelectedWarehouseTo != null && AppLogic.SelectedWarehouseTo.BinActivated)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidToLocationFirst"));
                return;
            }

            if (AppLogic.SelectedWarehouse == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidFromLocationFirst"));
                return;
            }
            if (AppLogic.SelectedWarehouseTo == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidToLocationFirst"));
                return;
            }

            // These bring the selected warehouses in line with the chosen bins; with no bin they
            // do nothing.
            FillSourceWarehouse(myBinLocationFrom);
            FillTargetWarehouse(myBinLocationTo);

            if (myStocks == null || myStocks.Count == 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALocationWithAvailableStocks"));
                return;
            }
            if (AppLogic.SelectedWarehouseTo.BinActivated && !OnTextBinLocationTo_Validating(Screen.GetWHBinLocationTo()))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidToLocationFirst"));
                return;
            }
            if (AppLogic.SelectedWarehouseTo.BinActivated && myBinLocationTo == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidToLocationFirst"));
                return;
            }
            // Source and target count as the same when neither uses bins and the warehouse codes
            // match, or when both use bins and the bin InternalNumbers match; a side with bins
            // paired with a side without them always counts as different.
            if ((!AppLogic.SelectedWarehouse.BinActivated && !AppLogic.SelectedWarehouseTo.BinActivated && 
                    AppLogic.SelectedWarehouse.WarehouseCode == AppLogic.SelectedWarehouseTo.WarehouseCode) ||
                (AppLogic.SelectedWarehouse.BinActivated && AppLogic.SelectedWarehouseTo.BinActivated && 
                    myBinLocationFrom.InternalNumber == myBinLocationTo.InternalNumber))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("SourceAndTargetLocationsMustBeDifferent"));
                return;
            }

            try
            {
                Screen.SetCursorToWait();
                // A serial transfer carries its one serial number as a single-item list and a
                // batch transfer carries its batch number; a normal transfer passes null for both.
                List<BinStockTransfer> transfers = GetTransfersFromStocks();
                List<MobileTransactionParameters> transactionParams = transfers.Select(transfer =>
                    TransferStocksQuantitiesBaseEvents.NewMobileTransactionParametersForTransfer(transfer,
                        transfer is BinStockTransferSerial ? new List<String> { (transfer as BinStockTransferSerial).SerialNumber } : null,
                        transfer is BinStockTransferBatch ? (transfer as BinStockTransferBatch).BatchNumber : null)).ToList();

                // On failure the fields are kept so the user can retry; on success the stock and
                // all location fields are cleared.
                if (!TransferStocksPrepareLine(transactionParams))
                {
                    return;
                }
                ClearStocks();
                ClearAllFields();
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
        /// Moves the full on-hand quantity of each stock row: batch and normal rows convert
        /// OnHandQuantity with SelectedUoMToInventoryUoM, and serial rows move quantity 1. A side
        /// with no bin is written as an empty bin code and an internal number of Int32.MinValue.
        /// Rows of any other ItemType are left out.
        /// </summary>
        private List<BinStockTransfer> GetTransfersFromStocks()
        {
            List<BinStockTransfer> transfers = new List<BinStockTransfer>();
            foreach (BinLocationStock stock in myStocks)
            {
                if (stock.ItemType == ItemType.Batch)
                {
                    transfers.Add(new BinStockTransferBatch()
                    {
                        FromBinLocationCode = (myBinLocationFrom != null) ? myBinLocationFrom.BinLocationCode : String.Empty,
                        FromBinInternalNumber = (myBinLocationFrom != null) ? myBinLocationFrom.InternalNumber : Int32.MinValue,
                        FromWarehouseCode = (AppLogic.SelectedWarehouse != null) ? AppLogic.SelectedWarehouse.WarehouseCode : myBinLocationFrom.WarehouseCode,
                        ToBinLocationCode = (myBinLocationTo != null) ? myBinLocationTo.BinLocationCode : String.Empty,
                        ToBinInternalNumber = (myBinLocationTo != null) ? myBinLocationTo.InternalNumber : Int32.MinValue,
                        ToWarehouseCode = (AppLogic.SelectedWarehouseTo != null) ? AppLogic.SelectedWarehouseTo.WarehouseCode : myBinLocationTo.WarehouseCode,
                        BatchInternalNumber = stock.BatchInternalNumber,
                        BatchNumber = stock.BatchNumber,
                        ItemCode = stock.Item.ItemCode,
                        ItemName = stock.Item.ItemName,
                        ItemType = ItemType.Batch,
                        Quantity = SelectedUoMToInventoryUoM(stock.Item.ItemCode, stock.OnHandQuantity),
                        UoM = stock.UoM
                    });
                }
                else if (stock.ItemType == ItemType.Serial)
                {
                    transfers.Add(new BinStockTransferSerial()
                    {
                        FromBinLocationCode = (myBinLocationFrom != null) ? myBinLocationFrom.BinLocationCode : String.Empty,
                        FromBinInternalNumber = (myBinLocationFrom != null) ? myBinLocationFrom.InternalNumber : Int32.MinValue,
                        FromWarehouseCode = (AppLogic.SelectedWarehouse != null) ? AppLogic.SelectedWarehouse.WarehouseCode : myBinLocationFrom.WarehouseCode,
                        ToBinLocationCode = (myBinLocationTo != null) ? myBinLocationTo.BinLocationCode : String.Empty,
                        ToBinInternalNumber = (myBinLocationTo != null) ? myBinLocationTo.InternalNumber : Int32.MinValue,
                        ToWarehouseCode = (AppLogic.SelectedWarehouseTo != null) ? AppLogic.SelectedWarehouseTo.WarehouseCode : myBinLocationTo.WarehouseCode,
                        SerialInterNumber = stock.SerialInterNumber,
                        SerialNumber = stock.SerialNumber,
                        ItemCode = stock.Item.ItemCode,
                        ItemName = stock.Item.ItemName,
                        ItemType = ItemType.Serial,
                        Quantity = 1,
                        UoM = stock.UoM
                    });
                }
                else if (stock.ItemType == ItemType.Normal)
                {
                    transfers.Add(new BinStockTransferNormal()
                    {
                        FromBinLocationCode = (myBinLocationFrom != null) ? myBinLocationFrom.BinLocationCode : String.Empty,
                        FromBinInternalNumber = (myBinLocationFrom != null) ? myBinLocationFrom.InternalNumber : Int32.MinValue,
                        FromWarehouseCode = (AppLogic.SelectedWarehouse != null) ? AppLogic.SelectedWarehouse.WarehouseCode : myBinLocationFrom.WarehouseCode,
                        ToBinLocationCode = (myBinLocationTo != null) ? myBinLocationTo.BinLocationCode : String.Empty,
                        ToBinInternalNumber = (myBinLocationTo != null) ? myBinLocationTo.InternalNumber : Int32.MinValue,
                        ToWarehouseCode = (AppLogic.SelectedWarehouseTo != null) ? AppLogic.SelectedWarehouseTo.WarehouseCode : myBinLocationTo.WarehouseCode,
                        FrozenByDocument = stock.FrozenByDocument,
                        IsFrozen = stock.IsFrozen,
                        ItemCode = stock.Item.ItemCode,
                        ItemName = stock.Item.ItemName,
                        ItemType = ItemType.Normal,
                        Quantity = SelectedUoMToInventoryUoM(stock.Item.ItemCode, stock.OnHandQuantity),
                        UoM = stock.UoM
                    });
                }
            }
            return transfers;
        }

        /// <summary>
        /// Resets both warehouse selections, both bins and their fields, returning the screen to
        /// its starting state after a successful post.
        /// </summary>
        private void ClearAllFields()
        {
            AppLogic.SelectedWarehouse = null;
            Screen.ClearWHBinLocationFrom();
            AppLogic.SelectedWarehouseTo = null;
            Screen.ClearWHBinLocationTo();
            myBinLocationFrom = null;
            Screen.ClearWHBinLocationFrom();
            myBinLocationTo = null;
            Screen.ClearWHBinLocationTo();
        }

        /// <summary>
        /// Works in two service steps: PrepareMobileTransactionLines returns a GUID for the
        /// prepared lines, and PostStockTransfers posts them by that GUID. An empty GUID means
        /// preparation failed and nothing is posted. An exception after preparation cancels the
        /// prepared head and is rethrown to the outer catch, which reports it and returns false.
        /// </summary>
        protected bool TransferStocksPrepareLine(List<MobileTransactionParameters> transactionParams)
        {
            try
            {
                Screen.SetCursorToWait();

                using (LMSServices service = new LMSServices())
                {
                    String lineGUID = service.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, transactionParams);
                    if (String.IsNullOrEmpty(lineGUID))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfStockTransferLinesFailed"));
                        return false;
                    }

                    try
                    {
                        List<BXMobileLMSData.DetailedMobileLogData> detailedLogs =
                            new List<BXMobileLMSData.DetailedMobileLogData>();
                        foreach (MobileTransactionParameters trParams in transactionParams)
                        {
                            // When DetailedMobileLog is off, a null entry is still added for each
                            // parameter set, so detailedLogs stays as long as transactionParams.
                            DetailedMobileLogData detailedMobileLog = null;
                            if (AppLogic.Configuration.DetailedMobileLog)
                            {
                                String docNumber = service.Services.GetDocNumber(AppLogic.BLRequestCtx,
                                    trParams.DocEntry, BXMobileLMSData.Enums.VVDocumentType.ToInt(trParams.DocType));
                                if (trParams.SerialNumbers != null && trParams.SerialNumbers.Count > 0)
                                {
                                    foreach (String serialNumber in trParams.SerialNumbers)
                                    {
                                        detailedMobileLog = TransferStocksQuantitiesBaseEvents.GetMobileLogData(trParams, docNumber, serialNumber, "MassTransfer");
                                    }
                                }
                                else
                                {
                                    detailedMobileLog = TransferStocksQuantitiesBaseEvents.GetMobileLogData(trParams, docNumber, null, "MassTransfer");
                                }
                            }
                            detailedLogs.Add(detailedMobileLog);
                        }

                        Dictionary<String, Object> userDefinedCriteria = Screen.Customization_GetFieldValues();
                        List<int> docEntries = service.Services.PostStockTransfers(AppLogic.BLRequestCtx,
                            new List<String> { lineGUID },
                            AppLogic.Me.Employee.EmployeeID, false, detailedLogs, userDefinedCriteria,
                            AppLogic.Me.Employee.BranchId);
                        // A null result is reported as nothing found to post; an empty list still
                        // counts as success.
                        if (docEntries == null)
                        {
                            AppLogic.ShowInformationMessage(AppLogic.TranslateText(
                                "CouldNotFindPreparedOrPendingTransactionRowsForStockTransferRequest"));
                            return false;
                        }

                        // Each posted document number is appended with ", " and the last two
                        // characters are then cut, e.g. 1001 and 1002 give "<translated text>:
                        // 1001, 1002"; with an empty list the trailing ": " is cut instead.
                        String message = AppLogic.TranslateText("SuccessfullyPostedStockTransfers") + ": ";
                        foreach (int docEntry in docEntries)
                        {
                            String docNumber = service.Services.GetDocNumber(AppLogic.BLRequestCtx, docEntry, BXMobileLMSData.Enums.VVDocumentType.ToInt(BXMobileLMSData.Enums.VVDocumentType.VVDocumentTypeEnum.StockTransfer));
                            message += docNumber + ", ";
                        }
                        if (message.Length > 1) message = message.Substring(0, message.Length - 2);
                        AppLogic.ShowInformationMessage(message);

                        return true;
                    }
                    catch
                    {
                        // The bare catch also covers failures while building the log data, so the
                        // prepared lines are cancelled before the exception reaches the outer
                        // handler.
                        service.Services.CancelPreparedHead(AppLogic.BLRequestCtx, lineGUID);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return false;
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Clears both shared warehouse selections so they are not carried into the next screen
        /// that reads them.
        /// </summary>
        public virtual void OnBack_Pressed()
        {
            AppLogic.SelectedWarehouse = null;
            AppLogic.SelectedWarehouseTo = null;
            Screen.CloseScreen();
        }
        #endregion
    }
}
