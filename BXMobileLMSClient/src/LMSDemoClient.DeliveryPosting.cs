/*
 * Posts mobile transaction heads as deliveries into the demo tables reached through Database. For
 * each selected head it builds a delivery header. It then walks that head's open lines and their
 * open entries, writing delivery lines, lowering on-hand stock, recording batch or serial
 * allocations and reducing the open quantities of the base sales order or reserve invoice. Sales
 * order lines that reach zero are closed and their pick list lines reset, and an order is closed
 * once none of its lines stay open. All changes are made in place on the shared tables, and the
 * new delivery entries are returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLServicesBaseInterfaces;
using BxServiceClientLib;
using static BXMobileLMSClient.Demo.LMSDemoDB;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using BXMobileLMSServices;
using VVTransactionStatusEnum = BXMobileLMSData.Enums.VVTransactionStatus.VVTransactionStatusEnum;
using VVDocumentStatusEnum = BXMobileLMSData.Enums.VVDocumentStatus.VVDocumentStatusEnum;
using VVLineStatusEnum = BXMobileLMSData.Enums.VVLineStatus.VVLineStatusEnum;
using VVPickStatusEnum = BXMobileLMSData.Enums.VVPickStatus.VVPickStatusEnum;

namespace BXMobileLMSClient
{
    public partial class LMSDemoClient : BxServiceClientBase, ILMSServices
    {
        /// <summary>
        /// The parameters request, empID, isCashAndCarry, userFields and branchId are not read
        /// here. The result holds one DocEntry per posted head, in the order the heads query yields
        /// them, and is empty when no code matches.
        /// </summary>
        public List<Int32> PostDeliveries(BLRequestContext request, List<String> headCodes, Int32 empID, Boolean isCashAndCarry, Dictionary<String, Object> userFields, Int32 branchId)
        {
            List<Int32> docEntries = new List<Int32>();
            
            // Heads are taken from the table, not from headCodes, so a duplicated or unknown code
            // adds nothing. Heads in any status other than Open or ReadyToProcess are skipped
            // silently.
            List<MobileTransactionHead> heads = Database.MobileTransactionHeads.Where(h =>
                headCodes.Contains(h.Code) && (
                h.TransactionStatus == VVTransactionStatusEnum.Open ||
                h.TransactionStatus == VVTransactionStatusEnum.ReadyToProcess)).ToList();
            
            foreach (MobileTransactionHead head in heads)
            {
                if (head != null)
                {
                    Delivery delivery = new Delivery();
                    delivery.CardCode = head.CardCode;
                    // Single throws when no business partner, or more than one, has the head's
                    // CardCode; this stops the post after earlier heads' deliveries were already
                    // added.
                    delivery.CardName = Database.BusinessPartners.Single(p => p.CardCode == head.CardCode).CardName;
                    delivery.DocDate = DateTime.Today;

                    // Numbers follow the last delivery in the table, not the largest. An empty
                    // table gives DocEntry 1 and DocNum 500; a last delivery with DocEntry 7 and
                    // DocNum 506 gives 8 and 507.
                    delivery.DocEntry = Database.Deliveries.Count == 0 ? 1 : Database.Deliveries.Last().DocEntry + 1;
                    delivery.DocNum = Database.Deliveries.Count == 0 ? 500 : Database.Deliveries.Last().DocNum + 1;
                    delivery.DocStatus = VVDocumentStatusEnum.Open;
                    delivery.HeadCode = head.Code;
                    // The open line count is copied from the head's transaction line count, not
                    // counted from the lines posted below.
                    delivery.LineCountOpen = head.LineCountTrans;
                    delivery.Remarks = head.Remarks;
                    
                    // The header is added before its lines are built, so the next head in the loop
                    // numbers itself after this one.
                    Database.Deliveries.Add(delivery);
                    docEntries.Add(delivery.DocEntry);

                    // Only lines still Open or ReadyToProcess are posted. A line's position in
                    // this list becomes its delivery line number and visual order, so the first
                    // line is 0.
                    List<MobileTransactionLine> lines = Database.MobileTransactionLines
                        .Where(l => l.HeadCode == head.Code &&
                        (
                            l.TransactionStatus == VVTransactionStatusEnum.Open ||
                            l.TransactionStatus == VVTransactionStatusEnum.ReadyToProcess)).ToList();

                    foreach (MobileTransactionLine line in lines)
                    {
                        // Entries are filtered the same way. A line with no open entries still
                        // gets a delivery line, with quantity 0.
                        List<MobileTransactionEntry> entries = Database.MobileTransactionEntries.Where(e =>
                            e.LineCode == line.Code &&
                            (e.TransactionStatus == VVTransactionStatusEnum.Open ||
                            e.TransactionStatus == VVTransactionStatusEnum.ReadyToProcess)).ToList();

                        // The order is found by the line's base entry alone and may be null. It is
                        // needed later to close lines and the order itself.
                        SalesOrder order = Database.SalesOrders.SingleOrDefault(o => o.DocEntry == line.BaseDocEntry);
                        // A line based on an A/R reserve invoice lowers the invoice line's open
                        // quantity; the delivery gets one line per transaction line, in the item's
                        // inventory unit and with its batch and serial management.
                        Item lineItem = Database.Items.Single(i => i.ItemCode == line.ItemCode);
                        // Only lines whose base type is ARInvoice look up a reserve invoice line,
                        // matched on both entry and line number.
                        ARReserveInvoiceLine reserveLine = line.BaseDocType == VVDocumentType.VVDocumentTypeEnum.ARInvoice ? Database.ARReserveInvoiceLines.SingleOrDefault(l => l.DocEntry == line.BaseDocEntry && l.LineNumber == line.BaseDocLine) : null;
                        // The assignment inside the condition stores the new open quantity: the
                        // entry total is converted to the invoice unit and the result is clamped
                        // at zero. For example, open 2 with entries totalling 12 and ItemsPerUnit
                        // 6 gives 0, so the invoice loses one open line.
                        if (reserveLine != null && (reserveLine.RemainingOpenQuantity = Math.Max(0, reserveLine.RemainingOpenQuantity - entries.Sum(e => e.Quantity) / reserveLine.ItemsPerUnit)) == 0)
                            Database.ARReserveInvoices.Single(r => r.DocEntry == reserveLine.DocEntry).LineCountOpen--;
                        // Quantity and RemainingOpenQuantity are both the entry total in the
                        // inventory unit, with ItemsUnitMsr 1. The base fields link the line back
                        // to its source document.
                        Database.DeliveryLines.Add(new DeliveryLine { DocEntry = delivery.DocEntry, LineNumber = lines.IndexOf(line), VisualOrder = lines.IndexOf(line), ItemCode = line.ItemCode, WarehouseCode = line.WHCode,
                            Item = lineItem, ItemName = lineItem.ItemName, ManageBatchNumbers = lineItem.ManageBatchNumbers, ManageSerialNumbers = lineItem.ManageSerialNumbers, UoMEntry = lineItem.InventoryUoMEntry,
                            UoM = lineItem.InventoryUoMName, Unit = lineItem.InventoryUoMName, ItemsUnitMsr = 1, Quantity = entries.Sum(e => e.Quantity), RemainingOpenQuantity = entries.Sum(e => e.Quantity),
                            BaseEntry = line.BaseDocEntry, BaseLine = line.BaseDocLine, BaseType = VVDocumentType.ToInt(line.BaseDocType) });

                        foreach (MobileTransactionEntry entry in entries)
                        {
                            //update Stocks (OnHand and Inr)
                            Item item = Database.Items.Single(i => i.ItemCode == entry.ItemCode);

                            // Single throws if the line's warehouse is missing. Bin-activated
                            // warehouses keep stock per bin, split into batch, serial or plain
                            // rows; other warehouses keep one count per item.
                            if(Database.Warehouses.Single(w => w.WarehouseCode == line.WHCode).BinActivated)
                            {
                                // Batch management is checked first, so an item flagged for both
                                // batches and serials is treated as batch-managed here and in the
                                // allocation below.
                                if (item.ManageBatchNumbers)
                                {
                                    BinLocationStockBatch stock = Database.BinLocationStocksBatch.SingleOrDefault(s =>
                                        s.ItemCode == item.ItemCode &&
                                        s.BinInternalNumber == entry.BinCodeInternalNumber &&
                                        s.BatchNumber == entry.BatchNumber &&
                                        s.WarehouseCode == line.WHCode);

                                    // A missing stock row is skipped without error, so the entry
                                    // still posts but no stock changes.
                                    if(stock != null)
                                        stock.OnHandQuantity -= entry.Quantity;

                                }
                                else if (item.ManageSerialNumbers)
                                {
                                    BinLocationStockSerial stock = Database.BinLocationStocksSerial.SingleOrDefault(s =>
                                        s.ItemCode == item.ItemCode &&
                                        s.BinInternalNumber == entry.BinCodeInternalNumber &&
                                        s.SerialNumber == entry.SerialNumber &&
                                        s.WarehouseCode == line.WHCode);

                                    if (stock != null)
                                        stock.OnHandQuantity -= entry.Quantity;
                                }
                                else
                                {
                                    BinLocationStockNormal stock = Database.BinLocationStocksNormal.SingleOrDefault(s =>
                                        s.ItemCode == item.ItemCode &&
                                        s.BinInternalNumber == entry.BinCodeInternalNumber &&
                                        s.WarehouseCode == line.WHCode);

                                    if (stock != null)
                                        stock.OnHandQuantity -= entry.Quantity;
                                }
                            }
                            else
                            {
                                // Without bins, the InStock count of the warehouse item row is
                                // lowered; nothing changes if no row exists.
                                WarehouseItem stock = Database.WarehouseItems.SingleOrDefault(i =>
                                i.WarehouseCode == line.WHCode &&
                                i.ItemCode == line.ItemCode);

                                if (stock != null)
                                    stock.InStock -= entry.Quantity;
                            }

                            // The batch or serial of an entry is kept as an allocation of the
                            // delivery line, as the demo data's deliveries have, so that a return
                            // takes only what was delivered.
                            if (item.ManageBatchNumbers || item.ManageSerialNumbers)
                                Database.DocLineAllocations[VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.Delivery)].Add(new DocLineAllocation { BaseDocEntry = delivery.DocEntry, BaseDocNumber = delivery.DocNum, BaseDocLineNumber = lines.IndexOf(line), ItemCode = entry.ItemCode, WarehouseCode = line.WHCode,
                                    BinCode = entry.BinCode, BinInternalNumber = entry.BinCodeInternalNumber, DistNumber = item.ManageBatchNumbers ? entry.BatchNumber : entry.SerialNumber, Quantity = entry.Quantity });

                            // The order line must also carry the entry's item code, so an entry
                            // for another item leaves the order untouched.
                            SalesOrderLine orderLine = Database.SalesOrderLines.SingleOrDefault(l => 
                                l.DocEntry == line.BaseDocEntry &&
                                l.LineNumber == line.BaseDocLine &&
                                l.ItemCode == entry.ItemCode);

                            if (orderLine != null)
                            {
                                // Both counters drop by the entry quantity and are clamped at
                                // zero. For example, remaining 5 with entries of 3 and 3 goes to
                                // 2, then to -1, which becomes 0.
                                orderLine.RemainingOpenQuantity -= entry.Quantity;
                                orderLine.Delivered -= entry.Quantity;

                                if (orderLine.RemainingOpenQuantity < 0)
                                    orderLine.RemainingOpenQuantity = 0;

                                if (orderLine.Delivered < 0)
                                    orderLine.Delivered = 0;

                                // Closing is checked per entry, as soon as the remaining quantity
                                // hits zero and an order was found.
                                if (orderLine.RemainingOpenQuantity == 0 && order != null)
                                {
                                    // Every pick list line for this order row is reset to
                                    // ToProcess, together with its batch, serial and bin rows.
                                    if (Database.PickListLines != null)
                                    {
                                        foreach (PickListLine pickLine in Database.PickListLines.Where(p =>
                                            p.OrderEntry == order.DocEntry &&
                                            p.OrderRow == orderLine.LineNumber))
                                        {
                                            pickLine.Status = VVPickStatusEnum.ToProcess;

                                            foreach (PickListLineSerBatBin bin in pickLine.SerBatBins)
                                            {
                                                bin.Status = VVPickStatusEnum.ToProcess;
                                            }
                                        }

                                        // All pick lists are checked, not only those touched here.
                                        // A list with no lines also passes All and becomes
                                        // ToProcess.
                                        foreach (PickList pickList in Database.PickLists)
                                        {
                                            if (pickList.Lines.All(l => l.Status == VVPickStatusEnum.ToProcess))
                                            {
                                                pickList.Status = VVPickStatusEnum.ToProcess;
                                            }
                                        }
                                    }

                                    // The order's open line count drops once for each line closed
                                    // here; the order's own status is decided after the line loop.
                                    orderLine.LineStatus = VVLineStatusEnum.Closed;
                                    order.LineCountOpen--;
                                }
                                       
                            }
                        }

                        if (order != null)
                        {
                            // The order's Delivered field is reset to 0 after each posted line
                            // that is based on it.
                            order.Delivered = 0;

                            // Fewer than one open line left closes the whole order document.
                            if (order.LineCountOpen < 1)
                            {
                                order.DocStatus = VVDocumentStatusEnum.Closed;
                            }
                        }
                    }

                    // This call runs once per head, after all of that head's lines and entries
                    // have been posted above.
                    Me.SetHeadAndChildrenToProcessed(head);
                }
            }
            // The list holds only the new DocEntry values; DocNum values are not returned.
            return docEntries;
        }
    }
}
