/*
 * Builds the list of stock lines for the selected sales order from scanned batch or serial
 * numbers, and turns it into prepared mobile transaction lines on the server. OnActivate shows the
 * customer and calls OnReload, which loads lines already prepared under
 * AppLogic.CurrentCreateSOTransactionHeadCode into myBinStocks. OnTextBatchSerial_Validating
 * merges lookup results into that list, OnFocused_Changed records the focused row, and
 * OnDelete_Click removes that row on the server and then locally. OnDone_Click sends the whole
 * list as transaction parameters, or deletes the order's prepared transactions when the list is
 * empty, and on success closes through OnCancel_Click. Every change to myBinStocks is followed by
 * refilling the screen's repeater from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    public class CreateSOLinesWithBatchEvents : EventsBase
    {
        /// <summary>
        /// Working list behind the repeater. It stays null until OnReload finds a head code or a
        /// scan creates it, and every later edit works on this list.
        /// </summary>
        private List<BinLocationStock> myBinStocks;

        /// <summary>
        /// Hides the base Screen with a typed view so the screen-specific calls below compile; the
        /// getter casts, so the base screen must implement ICreateSOLinesWithBatchScreen.
        /// </summary>
        protected new ICreateSOLinesWithBatchScreen Screen
        {
            get { return (ICreateSOLinesWithBatchScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// The customer line is only set when a sales order is selected. The lines are then
        /// reloaded.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            if (AppLogic.Me.SelectedSalesOrder != null)
            {
                Screen.SetCustomerText(AppLogic.Me.SelectedSalesOrder.CardCode + " * " + AppLogic.Me.SelectedSalesOrder.CardName);
            }

            OnReload();

            // Records the current head code on CreateSOWithBatchEvents, stored as an empty string
            // rather than null when no head code exists yet.
            CreateSOWithBatchEvents.LastSOHeadCode = AppLogic.CurrentCreateSOTransactionHeadCode == null ? string.Empty : AppLogic.CurrentCreateSOTransactionHeadCode;
        }

        /// <summary>
        /// Loads prepared lines from the server. With no current head code nothing is fetched, and
        /// myBinStocks and the screen keep their previous contents.
        /// </summary>
        public void OnReload()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            try
            {
                Screen.SetCursorToWait();
                using (var services = new LMSServices())
                {
                    if (AppLogic.CurrentCreateSOTransactionHeadCode != null)
                    {
                        myBinStocks = services.Services.GetMobileTransactionsConvertedToStocks(AppLogic.BLRequestCtx, AppLogic.CurrentCreateSOTransactionHeadCode);
                        Screen.FillDataRepeater(myBinStocks);
                    }
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            finally
            {
                // Runs in finally, so the wait cursor is reset even when the service call throws
                // and HandleException has reported it.
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Deletes the focused line. It needs a loaded, non-empty list and a row focused through
        /// OnFocused_Changed.
        /// </summary>
        public void OnDelete_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (myBinStocks == null || myBinStocks.Count < 1 || AppLogic.SelectedBinLocationStock == null)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            using (var services = new LMSServices())
            {
                bool success;
                // The server delete, keyed by the line's TransactionEntryCode, comes first. The
                // local list is changed only when it reports success, so the screen never drops a
                // line the server still holds.
                success = services.Services.DeleteMobileTransactionsForEntryCode(AppLogic.BLRequestCtx, AppLogic.SelectedBinLocationStock.TransactionEntryCode);
                if (!success)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedMobileTransactionsForSalesOrderLine"));
                    return;
                }
            }
            // Removes the entry held in AppLogic.SelectedBinLocationStock from the list and
            // redraws; the selection itself is not cleared here.
            myBinStocks.Remove(AppLogic.SelectedBinLocationStock);
            Screen.FillDataRepeater(myBinStocks);
        }

        /// <summary>
        /// Commits the list and closes the screen, but only when no step failed. Every failure path
        /// returns before OnCancel_Click.
        /// </summary>
        public void OnDone_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            try
            {
                Screen.SetCursorToWait();

                // A non-empty list is sent as new prepared lines. An empty list means the user
                // removed everything, so the order's prepared transactions are deleted instead.
                if (myBinStocks != null && myBinStocks.Count > 0)
                {
                    // Prepare the transactions to be saved
                    List<MobileTransactionParameters> transactionParams = new List<MobileTransactionParameters>();

                    // Create one list item for each Item that does not have serial numbers
                    foreach (BinLocationStock line in myBinStocks)
                    {
                        // Every line whose type is not Serial, batch lines included, becomes one
                        // parameter carrying its own batch number and full OnHandQuantity.
                        if (line.ItemType != ItemType.Serial)
                        {
                            // No base document is referenced: BaseDocType is None and
                            // DocEntry/DocLine are Int32.MinValue. ItemsPerUnit is the reciprocal
                            // of QuantityMultiplier, so a multiplier of 4 gives 0.25, and a
                            // multiplier of 0 falls back to 1 instead of dividing by zero.
                            transactionParams.Add(new MobileTransactionParameters
                                                      {
                                                          BaseDocType = VVDocumentType.VVDocumentTypeEnum.None, BatchNum = line.BatchNumber,
                                                          BinCode = line.BinLocationCode,
                                                          BinInternalNumber = line.BinInternalNumber,
                                                          CardCode = AppLogic.Me.SelectedSalesOrder.CardCode,
                                                          CloseSourceLine = false,
                                                          DocEntry = Int32.MinValue,
                                                          DocLine = Int32.MinValue,
                                                          DocType = VVDocumentType.VVDocumentTypeEnum.SalesOrder,
                                                          EmployeeID = AppLogic.Me.Employee.EmployeeID,
                                                          HeadCode = AppLogic.CurrentCreateSOTransactionHeadCode == null ? string.Empty : AppLogic.CurrentCreateSOTransactionHeadCode,
                                                          ItemCode = line.ItemCode,
                                                          ItemsPerUnit = line.QuantityMultiplier == 0.0M ? 1.0M : 1.0M / line.QuantityMultiplier,
                                                          OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                                                          PostingDate = DateTime.Now,
                                                          Quantity = line.OnHandQuantity,
                                                          Remarks = AppLogic.Me.SelectedSalesOrder.Remarks,
                                                          SerialNumbers = null,
                                                          UoMAbsEntry = line.UoMEntry,
                                                          UoMCode = line.UoM,
                                                          WarehouseCode = line.WarehouseCode
                                                      });
                        }
                    }

                    // Create one list item for each serial number of the item that has serial numbers
                    Dictionary<string, List<BinLocationStock>> binStockPerBinLocationCode = new Dictionary<string, List<BinLocationStock>>();
                    // Serial lines are grouped by bin location code so that one parameter can
                    // carry all serial numbers taken from the same bin.
                    foreach (BinLocationStock line in myBinStocks)
                    {
                        if (line.ItemType == ItemType.Serial)
                        {
                            string binLocationCode = line.BinLocationCode;
                            if (!binStockPerBinLocationCode.ContainsKey(binLocationCode))
                            {
                                binStockPerBinLocationCode.Add(binLocationCode, new List<BinLocationStock> { line });
                            }
                            else
                            {
                                binStockPerBinLocationCode[binLocationCode].Add(line);
                            }
                        }
                    }

                    // One parameter per bin group. For example, serials S1 and S2 in bin A and S3
                    // in bin B give two parameters with lists [S1, S2] and [S3]. Item code, UoM
                    // and warehouse are taken from the group's first line, and Quantity is fixed
                    // at 1 while the serials travel in SerialNumbers.
                    foreach (List<BinLocationStock> binStocks in binStockPerBinLocationCode.Values)
                    {
                        List<string> serialNumbers = new List<string>();
                        foreach (BinLocationStock line in binStocks)
                        {
                            serialNumbers.Add(line.SerialNumber);
                        }

                        transactionParams.Add(new MobileTransactionParameters
                                                  {
                                                      BaseDocType = VVDocumentType.VVDocumentTypeEnum.None, BatchNum = null,
                                                      BinCode = binStocks[0].BinLocationCode,
                                                      BinInternalNumber = binStocks[0].BinInternalNumber,
                                                      CardCode = AppLogic.Me.SelectedSalesOrder.CardCode,
                                                      CloseSourceLine = false,
                                                      DocEntry = Int32.MinValue,
                                                      DocLine = Int32.MinValue,
                                                      DocType = VVDocumentType.VVDocumentTypeEnum.SalesOrder,
                                                      EmployeeID = AppLogic.Me.Employee.EmployeeID,
                                                      HeadCode = AppLogic.CurrentCreateSOTransactionHeadCode == null ? string.Empty : AppLogic.CurrentCreateSOTransactionHeadCode,
                                                      ItemCode = binStocks[0].ItemCode,
                                                      OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                                                      PostingDate = DateTime.Now,
                                                      Quantity = 1,
                                                      Remarks = AppLogic.Me.SelectedSalesOrder.Remarks,
                                                      SerialNumbers = serialNumbers,
                                                      UoMAbsEntry = binStocks[0].UoMEntry,
                                                      UoMCode = binStocks[0].UoM,
                                                      WarehouseCode = binStocks[0].WarehouseCode
                                                  });

                    }




                    using (var services = new LMSServices())
                    {
                        string headCodeForFinish = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, transactionParams);
                        if (string.IsNullOrEmpty(headCodeForFinish))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfGoodsIssueLinesFailed"));
                            return;
                        }

                        // The returned head code is what the order list and its post use; an
                        // empty value means preparation failed and the screen stays open.
                        AppLogic.CurrentCreateSOTransactionHeadCode = headCodeForFinish;
                    }
                }
                else
                {
                    // The delete uses the selected sales order's HeadCode, not
                    // CurrentCreateSOTransactionHeadCode.
                    using (var services = new LMSServices())
                    {
                        bool success;
                        success = services.Services.DeleteMobileTransactionsForHeadCode(AppLogic.BLRequestCtx, AppLogic.Me.SelectedSalesOrder.HeadCode);
                        if (!success)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedSalesOrder"));
                            return;
                        }
                    }

                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
                // Returning here skips OnCancel_Click, so after an exception the screen stays open
                // with its list intact.
                return;
            }
            finally
            {
                TrySetCursorToDefault();
            }
            // Reached only when preparation or deletion succeeded. It clears the shared selections
            // and closes the screen.
            OnCancel_Click();
        }

        /// <summary>
        /// Clears the item, warehouse, UoM, barcode and stock-line selections in AppLogic so the
        /// next screen starts clean. Without a live connection the method returns early and the
        /// screen stays open.
        /// </summary>
        public void OnCancel_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.OverrideUoMCode = null;
            AppLogic.SelectedBinLocationStock = null;
            AppLogic.Me.BarCodeDecoded = null;
            AppLogic.SelectedWarehouse = null;
            AppLogic.SelectedItem = null;
            Screen.CloseScreen();
        }

        /// <summary>
        /// Handles a scanned or typed code. It is tried first as a batch number and only when no
        /// batch stock is found as a serial number. Empty text is ignored.
        /// </summary>
        public void OnTextBatchSerial_Validating(string batchSerialText)
        {
            if (!IsServerConnectionAlive() || String.IsNullOrEmpty(batchSerialText))
            {
                return;
            }

            try
            {
                Screen.SetCursorToWait();
                using (var services = new LMSServices())
                {
                    // If batch is found, adjust the uoms
                    List<BinLocationStockBatch> stocksBatch = services.Services.GetBinLocationStocksBatch(AppLogic.BLRequestCtx, string.Empty, string.Empty, string.Empty, batchSerialText, true, AppLogic.Me.Employee.BranchId);
                    if (stocksBatch != null && stocksBatch.Count > 0)
                    {
                        foreach (BinLocationStockBatch stock in stocksBatch)
                        {
                            if (stock.Item != null && !string.IsNullOrEmpty(stock.Item.SalesUnit))
                            {
                                // Converts stock to the item's sales unit when one is defined. For
                                // example, 24 on hand with SalesUnitMsr 12 becomes 2 in the sales
                                // UoM, with UoM and UoMEntry switched to match.
                                stock.OnHandQuantity = stock.OnHandQuantity / stock.Item.SalesUnitMsr;
                                stock.UoM = stock.Item.SalesUnit;
                                stock.UoMEntry = stock.Item.SalesUoMEntry;
                            }
                        }

                        // Drops existing batch lines whose batch number equals the scanned text
                        // ignoring case, and also batch lines with no batch number. Rescanning
                        // "b1" after "B1" therefore replaces those lines instead of adding
                        // duplicates. A null list starts a new one.
                        myBinStocks = myBinStocks != null ? myBinStocks.Where(s => s.ItemType != ItemType.Batch || (!string.IsNullOrEmpty(s.BatchNumber) && s.BatchNumber.ToLower() != batchSerialText.ToLower())).ToList() : new List<BinLocationStock>();

                        myBinStocks.AddRange(BinLocationStockBatch.ToBinLocationStocks(stocksBatch));
                    }
                    else
                    {
                        // If serial number is found, adjust the uoms
                        List<BinLocationStockSerial> stocksSerial = services.Services.GetBinLocationStocksSerial(AppLogic.BLRequestCtx, string.Empty, string.Empty, string.Empty, batchSerialText, true, AppLogic.Me.Employee.BranchId);
                        if (stocksSerial != null && stocksSerial.Count > 0)
                        {
                            // Applies the same replacement rule to serial lines, matching the
                            // scanned serial number case-insensitively.
                            myBinStocks = myBinStocks != null ? myBinStocks.Where(s => s.ItemType != ItemType.Serial || (!string.IsNullOrEmpty(s.SerialNumber) && s.SerialNumber.ToLower() != batchSerialText.ToLower())).ToList() : new List<BinLocationStock>();

                            myBinStocks.AddRange(BinLocationStockSerial.ToBinLocationStocks(stocksSerial));
                        }
                        else
                        {
                            // Nothing matched, so the list is left as it was; the screen is still
                            // refilled and the input cleared below.
                            AppLogic.ShowWarningMessage(AppLogic.TranslateText("StockNotFound"));
                        }
                    }

                    // Remove from the stock line all null bin codes
                    if (myBinStocks != null)
                    {
                        // Replaces null bin codes with empty strings on every line in the list,
                        // including lines loaded earlier.
                        foreach (BinLocationStock line in myBinStocks)
                        {
                            if (line.BinLocationCode == null)
                            {
                                line.BinLocationCode = string.Empty;
                            }
                        }
                    }

                    // Redraws the list, then clears and refocuses the input so the next scan can
                    // follow at once.
                    Screen.FillDataRepeater(myBinStocks);
                    Screen.SetBatchSerialText(string.Empty);
                    Screen.FocusOnBatchSerial();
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

        /// <summary>
        /// Stores the focused row globally, where OnDelete_Click reads it.
        /// </summary>
        public void OnFocused_Changed(BinLocationStock soLine)
        {
            AppLogic.SelectedBinLocationStock = soLine;
        }
    }
}
