/*
 * Drives a screen that picks batches for delivering the selected sales order, keeping all working
 * state in shared AppLogic.Me lists so that it survives between activations. OnReload asks the
 * service for the order's batch allocations, then records each allocation that has stock as a
 * reservation and builds one display line per batch. Scanning a batch number marks its lines as
 * prepared and loads that batch's bin stocks, tagged with the order. OnDone_Pressed matches the
 * reservations against the scanned stock and sends the resulting transaction parameters to the
 * service for preparation, then stores the returned head code. The intended order is reload, then
 * scan, then done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    /// <summary>
    /// Class containing the screen specific event handler logic.
    /// </summary>
    public class BatchDeliveryLinesEvents : EventsBase
    {
        /// <summary>
        /// Passed both as the line number to GetBatchNumbersForSalesOrder and as DocLine of every
        /// prepared transaction parameter, so requests and prepared lines use the same value.
        /// </summary>
        private const Int32 BatchDeliveryLineNum = -1000;
        /// <summary>
        /// Hides the base property with the typed screen; the cast throws InvalidCastException if
        /// the base screen is of another type.
        /// </summary>
        protected new IBatchDeliveryLinesScreen Screen
        {
            get { return (IBatchDeliveryLinesScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Reads straight through to AppLogic; OnFocused_Changed is what sets it.
        /// </summary>
        public BatchDeliveryLine SelectedDeliveryLine { get { return AppLogic.SelectedBatchDeliveryLine; } }

        /// <summary>
        /// This is called when the screen is activated.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            // A remembered batch number is validated before OnReload runs, so it is checked
            // against the lines left by an earlier load.
            if (AppLogic.Me.SelectedBatchNumber == null)
            {
                Screen.ClearBatchNumber();
            }
            else
            {
                OnTextBatchNumber_Validating(AppLogic.Me.SelectedBatchNumber);
            }
            if (AppLogic.Me.SelectedSalesDocument != null)
            {
                Screen.SetSalesDocText(AppLogic.Me.SelectedSalesDocument.DocNum, AppLogic.Me.SelectedSalesDocument.CardName);
            }

            OnReload();
        }

        #region <DataControl>
        /// <summary>
        /// This is called when the user pressed the reload button.
        /// All business logic is executed in this method.
        /// Errors are catched here and shown to the user in a message box.
        /// </summary>
        public void OnReload()
        {
            // Returns before the try block, so the cursor is never changed in this case.
            if (!IsServerConnectionAlive()) return;

            try
            {
                Screen.SetCursorToWait();

                // When DoReloadForIssue is false, nothing is fetched and only the repeater is
                // refilled from the existing list.
                if (AppLogic.Me.DoReloadForIssue)
                {
                    using (var srv = new LMSServices())
                    {
                        // Both lists are created lazily and never cleared here, so they build up
                        // across reloads and across sales orders.
                        if (AppLogic.Me.BatchDeliveryListForTransfer == null)
                        {
                            AppLogic.Me.BatchDeliveryListForTransfer = new List<BatchDeliveryLine>();
                        }
                        if (AppLogic.Me.ReservedSOBatchNumberList == null)
                        {
                            AppLogic.Me.ReservedSOBatchNumberList = new List<DocLineAllocation>();
                        }
                        List<DocLineAllocation> batchNumbers = srv.Services.GetBatchNumbersForSalesOrder(AppLogic.BLRequestCtx, AppLogic.Me.SelectedSalesDocument.DocNum, BatchDeliveryLineNum);
                        // An empty result returns before FillDataRepeater; the finally block still
                        // restores the cursor.
                        if (batchNumbers != null && batchNumbers.Count == 0)
                        {
                            return;
                        }

                        // Lines are built only once per sales order: if any line already carries
                        // this DocEntry, the whole allocation loop is skipped, so reloading does
                        // not duplicate them.
                        if (AppLogic.Me.BatchDeliveryListForTransfer.Where(w => w.BaseDocEntry == AppLogic.Me.SelectedSalesDocument.DocEntry).Count() == 0)
                        {
                            foreach (DocLineAllocation line in batchNumbers)
                            {
                                // Allocations already reserved under the same document number,
                                // line, batch and item are skipped.
                                if (AppLogic.Me.ReservedSOBatchNumberList.Where(w => w.BaseDocNumber == line.BaseDocNumber && w.BaseDocLineNumber == line.BaseDocLineNumber && w.DistNumber == line.DistNumber && w.ItemCode == line.ItemCode).Count() == 0)
                                {
                                    // Looks up every bin stock for this batch number in the
                                    // employee's branch; the empty strings leave the other filters
                                    // open.
                                    List<BinLocationStockBatch> bls = srv.Services.GetBinLocationStocksBatch(AppLogic.BLRequestCtx, string.Empty, string.Empty, string.Empty, line.DistNumber, true, AppLogic.Me.Employee.BranchId);
                                    if (bls != null)
                                    {
                                        // total sums on-hand stock only for the allocation's item,
                                        // while items collects the distinct item codes across all
                                        // bins of the batch. For example, bins holding X:5, X:3
                                        // and Y:2 for an allocation of item X give total 8 and
                                        // items 2.
                                        decimal total = 0;
                                        List<string> items = new List<string>();
                                        foreach (var b in bls)
                                        {
                                            if (b.ItemCode == line.ItemCode)
                                            {
                                                total += b.OnHandQuantity;
                                            }
                                            if (!items.Contains(b.ItemCode))
                                            {
                                                items.Add(b.ItemCode);
                                            }
                                        }
                                        // An allocation whose item has zero or negative stock gets
                                        // no reservation and no display line.
                                        if (total > 0)
                                        {
                                            // The summed stock is written onto the allocation
                                            // object itself before it is stored as a reservation.
                                            line.StockQuantity = total;
                                            AppLogic.Me.ReservedSOBatchNumberList.Add(line);

                                            // Matches the display line's batch against the
                                            // allocation's DistNumber, so a document shows each
                                            // batch at most once.
                                            if (AppLogic.Me.BatchDeliveryListForTransfer.Where(w => w.BaseDocNumber == line.BaseDocNumber && w.UIBatchNumber == line.DistNumber).Count() == 0)
                                            {
                                                // The break keeps only the first bin record, so the
                                                // line shows that bin's batch and bin code. bls
                                                // cannot be empty here because total was positive.
                                                foreach (var b in bls)
                                                {
                                                    BatchDeliveryLine bdl = new BatchDeliveryLine();
                                                    bdl.UIBatchNumber = b.BatchNumber;
                                                    bdl.UIBinLocation = b.BinLocationCode;
                                                    bdl.ItemCountInBatchSelected = 0;
                                                    bdl.ItemCountInBatchTotal = items.Count;
                                                    // Starts as "0 / N", for example "0 / 2" for the
                                                    // two-item batch above.
                                                    bdl.UIItemCountInBatch = bdl.ItemCountInBatchSelected + " / " + bdl.ItemCountInBatchTotal;
                                                    bdl.BaseDocEntry = line.BaseDocEntry;
                                                    bdl.BaseDocNumber = line.BaseDocNumber;
                                                    bdl.BaseDocLine = line.BaseDocLineNumber;
                                                    AppLogic.Me.BatchDeliveryListForTransfer.Add(bdl);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Redraws from the shared list, including lines built in earlier reloads.
                Screen.FillDataRepeater();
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
        /// This is called when the user pressed the done button.
        /// The selected batches are prepared as mobile transaction lines and the screen is closed.
        /// </summary>
        public void OnDone_Pressed()
        {
            // Returns without closing the screen.
            if (!IsServerConnectionAlive()) return;

            try
            {
                // With no scanned stock, the else branch only removes the focused line's prepared
                // transactions and then closes the screen.
                if (AppLogic.Me.SelectedBinLocationStockListForTransfer != null && AppLogic.Me.SelectedBinLocationStockListForTransfer.Count > 0)
                {
                    // The focused line's earlier prepared transactions are deleted before new ones
                    // are prepared. A failed delete shows an error but does not stop this method.
                    if (AppLogic.SelectedBatchDeliveryLine != null && AppLogic.SelectedBatchDeliveryLine.TransactionLineCode != null)
                    {
                        RemoveMobileTransactionLine();
                    }
                    Screen.SetCursorToWait();
                    List<MobileTransactionParameters> mobileTransParamsForBatch = new List<MobileTransactionParameters>();
                    // Only stock scanned for the current sales order is considered.
                    List<BinLocationStock> bls = AppLogic.Me.SelectedBinLocationStockListForTransfer.Where(s => s.SalesOrderDocEntry == AppLogic.Me.SelectedSalesDocument.DocEntry).ToList();

                    string headCode = String.IsNullOrEmpty(AppLogic.Me.SelectedSalesDocument.TransactionHeadCode) ? string.Empty : AppLogic.Me.SelectedSalesDocument.TransactionHeadCode;
                    // Only reservations whose batch and item were also scanned become transaction
                    // parameters.
                    foreach (DocLineAllocation lineAlloc in AppLogic.Me.ReservedSOBatchNumberList.Where(w => w.BaseDocEntry == AppLogic.Me.SelectedSalesDocument.DocEntry))
                    {
                        if (bls.Where(b => b.BatchNumber == lineAlloc.DistNumber && b.ItemCode == lineAlloc.ItemCode).Count() != 0)
                        {
                            BinLocationStock bls1 = bls.Where(b => b.BatchNumber == lineAlloc.DistNumber && b.ItemCode == lineAlloc.ItemCode).First();
                            // A bin with no stock, or an allocation with zero quantity, is left
                            // out.
                            if (bls1.OnHandQuantity != 0 && lineAlloc.Quantity != 0)
                            {
                                MobileTransactionParameters mob = new MobileTransactionParameters();
                                mob.BaseDocEntry = lineAlloc.BaseDocEntry;
                                mob.BaseDocLine = lineAlloc.BaseDocLineNumber;
                                mob.BaseDocType = VVDocumentType.VVDocumentTypeEnum.SalesOrder;
                                mob.BatchNum = lineAlloc.DistNumber;
                                mob.BinCode = bls1.BinLocationCode;
                                mob.BinInternalNumber = bls1.BinInternalNumber;
                                mob.CardCode = AppLogic.Me.SelectedSalesDocument.CardCode;
                                mob.CloseSourceLine = false;
                                mob.DocEntry = Int32.MinValue;
                                mob.DocLine = BatchDeliveryLineNum;
                                mob.DocType = VVDocumentType.VVDocumentTypeEnum.Delivery;
                                mob.EmployeeID = AppLogic.Me.Employee.EmployeeID;
                                mob.HeadCode = headCode;
                                mob.ItemCode = lineAlloc.ItemCode;
                                // Converts the multiplier to items per unit, with 0 treated as 1.
                                // For example, a multiplier of 4 gives 0.25.
                                mob.ItemsPerUnit = bls1.QuantityMultiplier == 0.0m ? 1.0m : 1.0m / bls1.QuantityMultiplier;
                                mob.OriginatorSystem = AppLogic.AdminInfo.ApplicationName;
                                mob.PostingDate = DateTime.Now;
                                mob.Quantity = lineAlloc.Quantity;
                                mob.SerialNumbers = null;
                                mob.UoMAbsEntry = bls1.UoMEntry;
                                mob.UoMCode = bls1.UoM;
                                mob.WarehouseCode = lineAlloc.WarehouseCode;
                                mobileTransParamsForBatch.Add(mob);
                            }
                        }
                    }
                    // Tops quantities up to the scanned on-hand stock. The sum covers every
                    // parameter with the same item and batch, including tp itself, and the
                    // shortfall goes to the first one examined. With quantities 3 and 2 and
                    // on-hand 10, the first becomes 8; the sum is then 10, so the second stays at
                    // 2.
                    foreach (MobileTransactionParameters tp in mobileTransParamsForBatch)
                    {
                        List<MobileTransactionParameters> lmtp = new List<MobileTransactionParameters>();
                        lmtp.AddRange(mobileTransParamsForBatch.Where(p => p.ItemCode == tp.ItemCode && p.BatchNum == tp.BatchNum));
                        if (lmtp.Count > 0)
                        {
                            decimal sum = lmtp.Sum(x => x.Quantity);
                            // A match is guaranteed, because each parameter was created from a
                            // matching stock entry.
                            BinLocationStock bls1 = bls.Where(b => b.BatchNumber == tp.BatchNum && b.ItemCode == tp.ItemCode).First();
                            if (sum < bls1.OnHandQuantity)
                            {
                                tp.Quantity += (bls1.OnHandQuantity - sum);
                            }
                        }
                    }
                    if (mobileTransParamsForBatch.Count > 0)
                    {
                        using (var srv = new LMSServices())
                        {
                            string head = string.Empty;
                            if (mobileTransParamsForBatch.Count > 0)
                            {
                                head = srv.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mobileTransParamsForBatch);
                            }
                            // An empty head code is reported and the method returns without
                            // closing the screen; the finally block still restores the cursor.
                            if (String.IsNullOrEmpty(head))
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfDeliveryLinesFailed"));
                                return;
                            }
                            // Storing the head code on the sales document means the next
                            // OnDone_Pressed sends it as HeadCode.
                            AppLogic.CurrentCreateDeliveryTransactionHeadCode = AppLogic.Me.SelectedSalesDocument.TransactionHeadCode = head;
                        }
                    }
                }
                else //remove a mobile transaction line?
                {
                    RemoveMobileTransactionLine();
                }
                // The screen is closed only after preparation succeeds or the removal branch has
                // run.
                Screen.CloseScreen();
            }
            catch (Exception ex)
            {
                // After an exception the screen stays open.
                AppLogic.HandleException(ex);
                return;
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Remove a mobile transaction line if AppLogic.SelectedBatchDeliveryLine is set
        /// </summary>
        protected void RemoveMobileTransactionLine()
        {
            // A call with no focused line, or a focused line without a transaction line code, does
            // nothing.
            if (AppLogic.SelectedBatchDeliveryLine == null || AppLogic.SelectedBatchDeliveryLine.TransactionLineCode == null)
            {
                return;
            }
            using (var srv = new LMSServices())
            {
                bool isDeleted = srv.Services.DeleteMobileTransactionsForLineCode(AppLogic.BLRequestCtx, AppLogic.SelectedBatchDeliveryLine.TransactionLineCode);
                // A failed delete is only shown to the user; callers are not told, so
                // OnDone_Pressed carries on.
                if (!isDeleted)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedDeliveryLines"));
                    return;
                }
            }
        }
        #endregion

        /// <summary>
        /// This is called when the user pressed the scan button
        /// </summary>
        public void OnTextBatchNumber_Validating(String batchNumberText)
        {
            // Empty input, or a list with no lines, returns silently without a warning.
            if (String.IsNullOrEmpty(batchNumberText) || AppLogic.Me.BatchDeliveryListForTransfer.Count == 0)
            {
                return;
            }
            bool isOk = false;
            // Every line with this batch number is marked, not only the first, and its selected
            // count is set to the total, for example "2 / 2".
            foreach (BatchDeliveryLine d in AppLogic.Me.BatchDeliveryListForTransfer)
            {
                if (d.UIBatchNumber == batchNumberText)
                {
                    d.UIIsPrepared = true;
                    d.ItemCountInBatchSelected = d.ItemCountInBatchTotal;
                    d.UIItemCountInBatch = d.ItemCountInBatchSelected + " / " + d.ItemCountInBatchTotal;
                    isOk = true;
                }
            }
            // An unknown batch is only warned about; none of its stock is loaded.
            if (!isOk)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("BatchNumberNotFoundInList", new Object[] { batchNumberText }));
                return;
            }
            // The stock is loaded before redrawing. The input is then cleared and refocused, ready
            // for the next scan.
            AppendBatchListForTransfer(batchNumberText);
            Screen.FillDataRepeater();
            Screen.SetBatchNumberText(string.Empty);
            Screen.FocusOnBatchNumber();
        }
        public void AppendBatchListForTransfer(string batchNumber)
        {
            using (LMSServices srv = new LMSServices())
            {
                // Runs the same branch-wide batch query as OnReload.
                List<BinLocationStockBatch> list = srv.Services.GetBinLocationStocksBatch(AppLogic.BLRequestCtx, string.Empty, string.Empty, string.Empty, batchNumber, true, AppLogic.Me.Employee.BranchId);

                // A null or empty result leaves the selected stock list unchanged, so earlier
                // scans are kept.
                if (list != null && list.Count > 0)
                {
                    if (AppLogic.Me.SelectedBinLocationStockListForTransfer == null)
                    {
                        AppLogic.Me.SelectedBinLocationStockListForTransfer = new List<BinLocationStock>();
                    }
                    else
                    {
                        // Earlier entries for the same batch and sales order are removed first, so
                        // rescanning a batch replaces its stock instead of doubling it.
                        AppLogic.Me.SelectedBinLocationStockListForTransfer.RemoveAll(item => item.BatchNumber == batchNumber && item.SalesOrderDocEntry == AppLogic.Me.SelectedSalesDocument.DocEntry);
                    }
                    List<BinLocationStock> bls = BinLocationStockBatch.ToBinLocationStocks(list);
                    foreach (var l in bls)
                    {
                        // Tagging with DocEntry lets OnDone_Pressed pick out only this order's
                        // stock.
                        l.SalesOrderDocEntry = AppLogic.Me.SelectedSalesDocument.DocEntry;
                        //Prevent empty spaces because of NULL in data base
                        if (l.BinLocationCode == null)
                        {
                            l.BinLocationCode = string.Empty;
                        }
                    }
                    AppLogic.Me.SelectedBinLocationStockListForTransfer.AddRange(bls);
                }
            }
        }
        public void OnFocused_Changed(BatchDeliveryLine deliveryLine)
        {
            // Without a server connection, the focus change is ignored and the previous selection
            // stays.
            if (!IsServerConnectionAlive()) return;

            // A null line keeps the previous selection.
            if (deliveryLine != null)
            {
                AppLogic.SelectedBatchDeliveryLine = deliveryLine;
            }
        }
        public void OnDetails_Pressed()
        {
            // Details require at least one display line and at least one scan.
            if (AppLogic.Me.BatchDeliveryListForTransfer.Count == 0 || AppLogic.Me.SelectedBinLocationStockListForTransfer == null)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NoDeliveriesHaveBeenCreated"));
                return;
            }
            // The focused line's batch is passed on through SelectedBatchNumber. OnActivate reads
            // that value again when this screen returns and revalidates it.
            AppLogic.Me.SelectedBatchNumber = AppLogic.SelectedBatchDeliveryLine.UIBatchNumber;
            AppLogic.NewBatchTransferDetailsScreen();
        }
    }
}
