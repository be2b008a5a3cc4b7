/*
 * Answers the demo client's service calls from the in-memory demo database. Paged list calls fetch
 * the full filtered list through other overloads, fill in prepared and pending quantities from the
 * open mobile transactions, and then cut one page with Page. Posting calls run PostHeads or
 * PostPickLists. These walk the pending transactions or picked rows, move stock with ChangeStock
 * and let a callback book each quantity on its base document, lowering open quantities and
 * recounting open lines. The remaining members answer requests, drafts, packages, counting, user
 * queries, printing, files and connection timing directly from the database collections.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using BLServicesBaseInterfaces;
using BxServiceClientLib;
using BxServiceCommon.Data;
using static BXMobileLMSClient.Demo.LMSDemoDB;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using BXMobileLMSServices;
using Newtonsoft.Json;

namespace BXMobileLMSClient
{
    /// <summary>
    /// The service members of the demo that take a page number, and the modules the other parts
    /// of the demo leave out: postings that move stock and close open quantities, requests, drafts,
    /// packing, printing, customization and the files of the databases.
    /// </summary>
    public partial class LMSDemoClient : BxServiceClientBase, ILMSServices
    {
        #region Paging

        /// <summary>
        /// One page (numbered from 0) of MaxNumberOfDocumentsToDisplay rows of the list.
        /// </summary>
        private List<T> Page<T>(List<T> list, int pageNum)
        {
            // The page size is read from the configuration on every call, and a negative page
            // number is read as 0. Example: a size of 20 and pageNum 2 skip 40 rows and return
            // rows 40 to 59, or fewer on the last page.
            int size = GetConfiguration(null).MaxNumberOfDocumentsToDisplay;
            return list.Skip(Math.Max(pageNum, 0) * size).Take(size).ToList();
        }

        /// <summary>
        /// TotalResultCount is the count before paging, so the caller can work out the number of
        /// pages; the paged calls below all follow this shape.
        /// </summary>
        public PagingResult GetOpenARInvoices(BLRequestContext bLRequestContext, int docNumber, string customerCode, DateTime dueDate, string itemCode, int branchId, int pageNum)
        {
            List<ARInvoice> invoices = GetOpenARInvoices(bLRequestContext, docNumber, customerCode, dueDate, itemCode, branchId);
            return new PagingResult { TotalResultCount = invoices.Count, ARInvoices = Page(invoices, pageNum) };
        }

        public PagingResult GetOpenDeliveries(BLRequestContext request, int docNumber, string customerCode, DateTime dueDate, string itemCode, bool isSalesReturn, int empId, int branchId, int pageNum)
        {
            List<Delivery> deliveries = GetOpenDeliveries(request, docNumber, customerCode, dueDate, itemCode, branchId);
            return new PagingResult { TotalResultCount = deliveries.Count, Deliveries = Page(deliveries, pageNum) };
        }

        public PagingResult GetItemsByCodeOrNamePart(BLRequestContext request, string search, int pageNum)
        {
            // A null search is passed on as an empty string.
            List<Item> items = GetItemsByCodeOrNamePart(request, search ?? "");
            return new PagingResult { TotalResultCount = items.Count, Items = Page(items, pageNum) };
        }

        public PagingResult GetOpenInventoryCountingDocuments(BLRequestContext request, int docNumber, DateTime countDate, string inventoryCounter, int userId, int branchId, int pageNum)
        {
            List<InventoryCounting> docs = GetOpenInventoryCountingDocuments(request, docNumber, countDate, inventoryCounter, userId, branchId);
            return new PagingResult { TotalResultCount = docs.Count, InventoryCountingDocuments = Page(docs, pageNum) };
        }

        public PagingResult GetOpenPickLists(BLRequestContext request, int pickListNo, string customer, DateTime dueDate, string item, string warehouse, string binLocation, int employeeNo, Dictionary<string, object> userFields, int branchId, int pageNum)
        {
            // A null list from the overload counts as empty, which gives a total of 0 and an empty
            // page.
            List<PickList> pickLists = GetOpenPickLists(request, pickListNo, customer, dueDate, item, warehouse, binLocation, employeeNo, userFields, branchId) ?? new List<PickList>();
            return new PagingResult { TotalResultCount = pickLists.Count, PickLists = Page(pickLists, pageNum) };
        }

        public PagingResult GetOpenAPReserveInvoicesOrPurchaseOrders(BLRequestContext request, int docNumber, string warehouseCode, string supplierCode, DateTime dueDate, string itemCode, int employeeId, int branchId, int pageNum, bool onlyReceived)
        {
            // With onlyReceived, only documents whose Received is above 0 are kept, and the total
            // counts only the kept ones.
            List<PurchaseDocumentBase> docs = GetOpenAPReserveInvoicesOrPurchaseOrders(request, docNumber, warehouseCode, supplierCode, dueDate, itemCode, employeeId, branchId)
                .Where(d => !onlyReceived || d.Received > 0).ToList();
            return new PagingResult { TotalResultCount = docs.Count, PurchaseDocuments = Page(docs, pageNum) };
        }

        /// <summary>
        /// The filters run before the total is taken, so TotalResultCount counts only orders that
        /// pass both. Example: a by-product line planned at 5 with IssuedQuantity -3 still
        /// qualifies, since 5 &gt; 3; at -5 it no longer does. With forReceipt, an order whose
        /// CompletedQuantity has reached PlannedQuantity drops out.
        /// </summary>
        public PagingResult GetReleasedProductionOrders(BLRequestContext request, int docNumber, DateTime dueDate, string productCode, string warehouseCode, bool forReturn, bool loadLines, int branchId, bool forReceipt, bool forByProducts, int pageNum)
        {
            // Orders for by-products are those with a by-product line still to receive.
            List<ProductionOrder> orders = GetReleasedProductionOrders(request, docNumber, dueDate, productCode, warehouseCode, forReturn, loadLines, branchId, forReceipt, forByProducts)
                .Where(o => !forByProducts || o.Lines.Any(l => l.IsByProduct && l.PlannedQuantity > Math.Abs(l.IssuedQuantity)))
                .Where(o => !forReceipt || o.CompletedQuantity < o.PlannedQuantity).ToList();
            // The product, and what is prepared on each order: the product's receipt (on no line)
            // and the lines prepared for issue, return and by-product receipt.
            foreach (ProductionOrder o in orders)
            {
                // GetItem is called with a null request context.
                o.Item = GetItem(null, o.ItemNo);
                // Gathers both the component lines and the by-product lines of the order from the
                // five-argument overload below, which fills their prepared quantities.
                List<ProductionOrderLine> lines = GetManualProductionOrderLines(request, o.AbsEntry, false, false, branchId).Concat(GetManualProductionOrderLines(request, o.AbsEntry, false, true, branchId)).ToList();
                // The line number int.MinValue selects transaction lines whose BaseDocLine is
                // int.MinValue, which is the receipt of the product itself; the same total goes
                // into the user field as well.
                o.PreparedQuantityForReceipt = o.PreparedQuantityForReceiptForUser = PreparedQuantity(o.AbsEntry, int.MinValue, VVDocumentType.VVDocumentTypeEnum.ProductionOrder, VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction);
                // These three values are counts of lines with a nonzero prepared quantity, not
                // quantities.
                o.PreparedForIssueManualLineCount = o.PreparedForIssueManualLineCountForUser = lines.Count(l => l.PreparedForIssueQuantity != 0);
                o.PreparedForReturnManualLineCount = lines.Count(l => l.PreparedForReturnQuantity != 0);
                o.PreparedForReceiptByProductManualLineCount = lines.Count(l => l.PreparedForReceiptByProductQuantity != 0);
            }
            return new PagingResult { TotalResultCount = orders.Count, ProductionOrders = Page(orders, pageNum) };
        }

        public PagingResult GetOpenSalesOrdersOrARReserveInvoices(BLRequestContext request, int docNumber, string customerCode, DateTime dueDate, string itemCode, bool onlySalesOrders, bool forTransfer, bool forSOBatchTransfer, bool batchReserved, int employeeId, int branchId, int pageNum)
        {
            // Here PreparedForTransfer is a count of unfinished stock-transfer transaction lines
            // based on the order, not a quantity; reserve invoices keep whatever the overload set.
            List<SalesDocumentBase> docs = GetOpenSalesOrdersOrARReserveInvoices(request, docNumber, customerCode, dueDate, itemCode, onlySalesOrders, forTransfer, forSOBatchTransfer, batchReserved, employeeId, branchId);
            // The order's lines with goods prepared for a transfer (a batch transfer prepares them on no line of the order).
            docs.Where(d => d.IsSalesOrder).ToList().ForEach(d => d.PreparedForTransfer = Database.MobileTransactionLines.Count(l => l.BaseDocEntry == d.DocEntry && l.BaseDocType == VVDocumentType.VVDocumentTypeEnum.SalesOrder
                && l.DocType == VVDocumentType.VVDocumentTypeEnum.StockTransfer && l.TransactionStatus != VVTransactionStatus.VVTransactionStatusEnum.Processed && l.TransactionStatus != VVTransactionStatus.VVTransactionStatusEnum.Cancelled));
            return new PagingResult { TotalResultCount = docs.Count, SalesDocuments = Page(docs, pageNum) };
        }

        public List<SalesOrderLine> GetSalesOrderLines(BLRequestContext request, int docEntry, bool forTransfer, bool forSOBatchTransfer, bool forBatchDelivery, int branchId, int empId, string headCode)
        {
            // PreparedForTransfer is converted from inventory units into the line's unit. Example:
            // 24 prepared pieces on a line with 12 items per unit give 2.
            List<SalesOrderLine> lines = GetSalesOrderLines(request, docEntry, forTransfer, forSOBatchTransfer, forBatchDelivery, branchId);
            // What is prepared for a transfer of the order's goods, in the line's unit.
            lines.ForEach(l => l.PreparedForTransfer = PreparedQuantity(l.DocEntry, l.LineNumber, VVDocumentType.VVDocumentTypeEnum.SalesOrder, VVDocumentType.VVDocumentTypeEnum.StockTransfer) / l.ItemsPerUnit);
            return lines;
        }

        public List<ProductionOrderLine> GetManualProductionOrderLines(BLRequestContext request, int docEntry, bool forReturn, bool forByProducts, int branchId)
        {
            // Only lines whose IsByProduct equals forByProducts are kept, so a caller that needs
            // both kinds asks twice.
            List<ProductionOrderLine> lines = GetManualProductionOrderLines(request, docEntry, forReturn, branchId).Where(l => l.IsByProduct == forByProducts).ToList();
            // What is prepared on each line for issue, return and by-product receipt, and whether
            // its warehouse has stock of the component.
            foreach (ProductionOrderLine l in lines)
            {
                // Each quantity comes from one document type made from this order line, so issue,
                // return and by-product receipt never add up into one another.
                l.PreparedForIssueQuantity = l.PreparedForIssueQuantityForUser = PreparedQuantity(l.DocAbsEntry, l.LineNumber, VVDocumentType.VVDocumentTypeEnum.ProductionOrder, VVDocumentType.VVDocumentTypeEnum.IssueForProduction);
                l.PreparedForReturnQuantity = PreparedQuantity(l.DocAbsEntry, l.LineNumber, VVDocumentType.VVDocumentTypeEnum.ProductionOrder, VVDocumentType.VVDocumentTypeEnum.ReturnComponents);
                l.PreparedForReceiptByProductQuantity = PreparedQuantity(l.DocAbsEntry, l.LineNumber, VVDocumentType.VVDocumentTypeEnum.ProductionOrder, VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction);
                // Availability is judged over the whole warehouse of the line through InStock, not
                // per bin.
                l.AvailableStocksInWarehouse = InStock(l.Warehouse, l.ItemNo, branchId);
            }
            return lines;
        }

        public bool FinishCountingForBinCode(BLRequestContext request, bool isGuided, string warehouseCode, string binCode, int docEntry, int userId, int branchId)
        {
            return FinishCountingForBinCode(request, warehouseCode, binCode, docEntry, userId, branchId);
        }

        public List<GoodsReceiptPOLine> GetMobileTransactionsConvertedToGoodsReceiptLines(BLRequestContext request, string headCode, bool isGoodsReceipt)
        {
            return GetMobileTransactionsConvertedToGoodsReceiptLines(request, headCode);
        }

        public string PrepareMobileTransactionHead(BLRequestContext request, MobileTransactionParameters transactionParams)
        {
            return PrepareMobileTransactionHeadRows(transactionParams);
        }

        #endregion

        #region Stock and posting

        /// <summary>
        /// Adds quantity (negative takes it away) to the stock of the item: to the bin row of its
        /// batch or serial in a warehouse with bins, else to the warehouse total. Missing rows are
        /// created; a received batch or serial is added to the masters.
        /// </summary>
        private void ChangeStock(string itemCode, string warehouseCode, int binInternalNumber, string binCode, string batchNumber, string serialNumber, decimal quantity)
        {
            // Single throws when the item code matches no item or more than one; the warehouse
            // lookup below does the same.
            Item item = Database.Items.Single(i => i.ItemCode == itemCode);
            // Runs first so that a newly received batch already has its AbsEntry when the bin row
            // looks it up below.
            AddBatchOrSerial(item, batchNumber, serialNumber);

            // Without bins only the warehouse total changes; the batch or serial is recorded in
            // the masters but not on a stock row.
            if (!Database.Warehouses.Single(w => w.WarehouseCode == warehouseCode).BinActivated)
            {
                WarehouseItem whItem = Database.WarehouseItems.FirstOrDefault(w => w.WarehouseCode == warehouseCode && w.ItemCode == itemCode);
                if (whItem == null)
                {
                    whItem = new WarehouseItem { ItemCode = itemCode, WarehouseCode = warehouseCode, ManageBatchNumbers = item.ManageBatchNumbers, ManageSerialNumbers = item.ManageSerialNumbers };
                    Database.WarehouseItems.Add(whItem);
                }
                // The quantity is added as given, so a removal larger than the stock takes InStock
                // below zero.
                whItem.InStock += quantity;
                return;
            }

            // The bin is looked up by internal number first and by code when that finds none; it
            // only supplies the code stored on a new row.
            BinLocation bin = Database.BinLocations.FirstOrDefault(b => b.InternalNumber == binInternalNumber) ?? Database.BinLocations.FirstOrDefault(b => b.BinLocationCode == binCode);
            BinLocationStock stock;
            // Batch management takes precedence over serial management when an item has both
            // flags.
            if (item.ManageBatchNumbers)
            {
                // The stock row is matched on the internal bin number only, never on the bin code.
                stock = Database.BinLocationStocksBatch.FirstOrDefault(s => s.ItemCode == itemCode && s.WarehouseCode == warehouseCode && s.BinInternalNumber == binInternalNumber && s.BatchNumber == batchNumber);
                if (stock == null)
                {
                    // A batch that the masters don't hold, as with an empty batch number, leaves
                    // the row's batch internal number at 0.
                    Batch batch = Database.Batches.FirstOrDefault(b => b.ItemCode == itemCode && b.BatchNumber == batchNumber);
                    stock = new BinLocationStockBatch { BatchNumber = batchNumber, BatchInternalNumber = batch == null ? 0 : batch.AbsEntry, ItemType = ItemType.Batch };
                    Database.BinLocationStocksBatch.Add((BinLocationStockBatch)stock);
                }
            }
            else if (item.ManageSerialNumbers)
            {
                stock = Database.BinLocationStocksSerial.FirstOrDefault(s => s.ItemCode == itemCode && s.WarehouseCode == warehouseCode && s.BinInternalNumber == binInternalNumber && s.SerialNumber == serialNumber);
                if (stock == null)
                {
                    stock = new BinLocationStockSerial { SerialNumber = serialNumber, ItemType = ItemType.Serial };
                    Database.BinLocationStocksSerial.Add((BinLocationStockSerial)stock);
                }
            }
            else
            {
                stock = Database.BinLocationStocksNormal.FirstOrDefault(s => s.ItemCode == itemCode && s.WarehouseCode == warehouseCode && s.BinInternalNumber == binInternalNumber);
                if (stock == null)
                {
                    stock = new BinLocationStockNormal { ItemType = ItemType.Normal };
                    Database.BinLocationStocksNormal.Add((BinLocationStockNormal)stock);
                }
            }
            // A row without an Item is a fresh one. Its identifying fields are filled once, with
            // UoM entry -1 and an empty UoM.
            if (stock.Item == null)
            {
                stock.Item = item;
                stock.ItemCode = item.ItemCode;
                stock.ItemName = item.ItemName;
                stock.WarehouseCode = warehouseCode;
                stock.BinInternalNumber = binInternalNumber;
                stock.BinLocationCode = bin == null ? binCode : bin.BinLocationCode;
                stock.UoMEntry = -1;
                stock.UoM = "";
            }
            // Example: a row holding 10 with a quantity of -4 ends at 6.
            stock.OnHandQuantity += quantity;
        }

        /// <summary>
        /// Adds a batch or serial of the item that the masters don't know yet, so later jobs find it.
        /// </summary>
        private void AddBatchOrSerial(Item item, string batchNumber, string serialNumber)
        {
            // New batches are numbered one above the highest AbsEntry, or 1 when there are none.
            // Example: existing entries 3 and 7 give 8. An empty number or a batch already known
            // adds nothing.
            if (item.ManageBatchNumbers && !string.IsNullOrEmpty(batchNumber) && !Database.Batches.Any(b => b.ItemCode == item.ItemCode && b.BatchNumber == batchNumber))
                Database.Batches.Add(new Batch { ItemCode = item.ItemCode, BatchNumber = batchNumber, AbsEntry = Database.Batches.Count == 0 ? 1 : Database.Batches.Max(b => b.AbsEntry) + 1 });
            // Serials get no internal number, and a serial the item already has is not added
            // twice.
            if (item.ManageSerialNumbers && !string.IsNullOrEmpty(serialNumber) && !Database.Serials.Any(s => s.ItemCode == item.ItemCode && s.SerialNumber == serialNumber))
                Database.Serials.Add(new SerialNumberMaster { ItemCode = item.ItemCode, SerialNumber = serialNumber });
        }

        /// <summary>
        /// Posts the heads (New, ready or in error) with their lines and entries: each entry's
        /// quantity times sign goes to the stock of the line's warehouse (sign 0 moves no stock),
        /// then onEntry books it on the base document. Each head gets a new document number; the
        /// numbers are returned.
        /// </summary>
        private List<int> PostHeads(List<string> headCodes, int sign, Action<MobileTransactionHead, MobileTransactionLine, MobileTransactionEntry> onEntry)
        {
            List<int> docEntries = new List<int>();
            // Heads in any other status, such as Processed or Cancelled, are skipped and get no
            // number. The result can therefore be shorter than headCodes, and a code repeated in
            // headCodes adds nothing.
            List<MobileTransactionHead> heads = Database.MobileTransactionHeads.Where(h => headCodes.Contains(h.Code) &&
                (h.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open || h.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess || h.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Error)).ToList();
            foreach (MobileTransactionHead head in heads)
            {
                // Lines and entries are copied with ToList before looping, so changes made inside
                // the loop cannot disturb the enumeration. Cancelled and processed ones are
                // skipped.
                foreach (MobileTransactionLine line in Database.MobileTransactionLines.Where(l => l.HeadCode == head.Code && l.TransactionStatus != VVTransactionStatus.VVTransactionStatusEnum.Cancelled && l.TransactionStatus != VVTransactionStatus.VVTransactionStatusEnum.Processed).ToList())
                {
                    foreach (MobileTransactionEntry entry in Database.MobileTransactionEntries.Where(e => e.LineCode == line.Code && e.TransactionStatus != VVTransactionStatus.VVTransactionStatusEnum.Cancelled && e.TransactionStatus != VVTransactionStatus.VVTransactionStatusEnum.Processed).ToList())
                    {
                        // Example: sign -1 and an entry of 5 take 5 from the stock. Stock moves
                        // before onEntry, so the callback runs after the movement is done.
                        if (sign != 0)
                            ChangeStock(entry.ItemCode, line.WHCode, entry.BinCodeInternalNumber, entry.BinCode, entry.BatchNumber, entry.SerialNumber, sign * entry.Quantity);
                        // onEntry runs once per entry even with sign 0, which is how drafts and
                        // sales orders collect their entries without moving stock.
                        if (onEntry != null)
                            onEntry(head, line, entry);
                    }
                }
                // The number is drawn only after all entries of the head are booked, and DocEntry
                // and DocNumber share it.
                head.DocEntry = int.Parse(DemoDBClass.Sequence);
                head.DocNumber = head.DocEntry;
                docEntries.Add(head.DocEntry);
                Me.SetHeadAndChildrenToProcessed(head);
            }
            return docEntries;
        }

        /// <summary>
        /// Lowers the open quantity of a base document line; a line with nothing left is closed.
        /// </summary>
        private static void CloseOpenQuantity(PurchaseDocumentLineBase line, decimal quantity)
        {
            // A missing base line is ignored, so entries without a base document post without
            // error.
            if (line == null) return;
            // The open quantity never goes below 0. Example: open 5 and quantity 8 give 0 and
            // close the line; open 5 and quantity 3 leave 2 and keep it open.
            line.RemainingOpenQuantity = Math.Max(0, line.RemainingOpenQuantity - quantity);
            if (line.RemainingOpenQuantity == 0) line.RowStatus = VVDocumentLineStatus.VVDocumentLineStatusEnum.Closed;
        }

        private static void CloseOpenQuantity(DeliveryLineBase line, decimal quantity)
        {
            if (line == null) return;
            // Unlike the purchase overload, this one leaves the row status as it is; only the open
            // quantity drops, with 0 as the floor.
            line.RemainingOpenQuantity = Math.Max(0, line.RemainingOpenQuantity - quantity);
        }

        /// <summary>
        /// Counts the open lines of a document again after a posting.
        /// </summary>
        private static int CountOpen<T>(IEnumerable<T> lines, Func<T, decimal> openQuantity)
        {
            // A line counts as open only with an open quantity above 0, so a line brought down to
            // 0 drops out of the count.
            return lines.Count(l => openQuantity(l) > 0);
        }

        public List<int> PostGoodsReceipts(BLRequestContext request, List<string> headCodes, int empID, Dictionary<string, object> userFields, int branchId)
        {
            // Receipts add stock (sign 1) and book nothing on a base document.
            return PostHeads(headCodes, 1, null);
        }

        public List<int> PostGoodsIssues(BLRequestContext request, List<string> headCodes, int empID, Dictionary<string, object> userFields, int branchId)
        {
            // Issues take the entries' quantities out of stock (sign -1) and book nothing on a
            // base document.
            return PostHeads(headCodes, -1, null);
        }

        /// <summary>
        /// A draft receipt moves no stock; it is kept as a goods receipt PO in Open status.
        /// </summary>
        public List<int> PostGoodsReceiptPODraft(BLRequestContext request, List<string> headCodes, int empID, Dictionary<string, object> userFields, int branchId)
        {
            // Heads are read before posting. Only heads whose DocEntry is among the new numbers
            // get a document, which leaves out the heads PostHeads skipped.
            List<MobileTransactionHead> heads = Database.MobileTransactionHeads.Where(h => headCodes.Contains(h.Code)).ToList();
            List<int> docEntries = PostHeads(headCodes, 0, null);
            foreach (MobileTransactionHead head in heads.Where(h => docEntries.Contains(h.DocEntry)))
            {
                BusinessPartner partner = Database.BusinessPartners.FirstOrDefault(p => p.CardCode == head.CardCode);
                // The receipt PO is created with an empty line list and today's date; a partner
                // that can't be found leaves the name empty.
                Database.GoodsReceiptPOs.Add(new GoodsReceiptPO { DocEntry = head.DocEntry, DocNum = head.DocNumber, CardCode = head.CardCode, CardName = partner == null ? "" : partner.CardName, DocDate = DateTime.Today, DocStatus = VVDocumentStatus.VVDocumentStatusEnum.Open, HeadCode = head.Code, LineCount = head.LineCountTrans, Remarks = head.Remarks, Lines = new List<PurchaseOrderLine>() });
            }
            return docEntries;
        }

        public List<int> PostPurchaseReturn(BLRequestContext request, List<string> headCodes, int empID, Dictionary<string, object> userFields, int branchId)
        {
            return PostHeads(headCodes, -1, (head, line, entry) =>
            {
                // The returned quantity lowers the open quantity of the goods return request line
                // the transaction is based on, and then the request's open lines are counted
                // again.
                CloseOpenQuantity(Database.GoodsReturnRequestLines.FirstOrDefault(l => l.DocEntry == line.BaseDocEntry && l.LineNumber == line.BaseDocLine), entry.Quantity);
                GoodsReturnRequest doc = Database.GoodsReturnRequests.FirstOrDefault(d => d.DocEntry == line.BaseDocEntry);
                if (doc != null) doc.LineCountOpen = CountOpen(Database.GoodsReturnRequestLines.Where(l => l.DocEntry == doc.DocEntry), l => l.RemainingOpenQuantity);
            });
        }

        public List<int> PostIssueForProduction(BLRequestContext request, List<string> headCodes, int empId, Dictionary<string, object> userFields, int branchId)
        {
            return PostHeads(headCodes, -1, (head, line, entry) =>
            {
                ProductionOrderLine orderLine = Database.ProductionOrderLines.FirstOrDefault(l => l.DocAbsEntry == line.BaseDocEntry && l.LineNumber == line.BaseDocLine);
                // IssuedQuantity grows by the entry. A missing order line leaves nothing to book,
                // but the stock has still moved.
                if (orderLine != null) orderLine.IssuedQuantity += entry.Quantity;
            });
        }

        public List<int> PostReturnComponents(BLRequestContext request, List<string> headCodes, int empID, Dictionary<string, object> userFields, int branchId)
        {
            return PostHeads(headCodes, 1, (head, line, entry) =>
            {
                ProductionOrderLine orderLine = Database.ProductionOrderLines.FirstOrDefault(l => l.DocAbsEntry == line.BaseDocEntry && l.LineNumber == line.BaseDocLine);
                // Returned components go back into stock and reduce IssuedQuantity by the same
                // amount.
                if (orderLine != null) orderLine.IssuedQuantity -= entry.Quantity;
            });
        }

        /// <summary>
        /// Receipt of the product of the order, or of a by-product when the line is based on a
        /// by-product line (its received quantity is kept as a negative issued quantity).
        /// </summary>
        public List<int> PostReceiptFromProduction(BLRequestContext request, List<string> headCodes, int empId, Dictionary<string, object> userFields, int branchId)
        {
            return PostHeads(headCodes, 1, (head, line, entry) =>
            {
                // The by-product match also needs the entry's item to be that line's item, so
                // receiving the main product against such a line counts as the product's receipt.
                ProductionOrderLine byProduct = Database.ProductionOrderLines.FirstOrDefault(l => l.DocAbsEntry == line.BaseDocEntry && l.LineNumber == line.BaseDocLine && l.IsByProduct && l.ItemNo == entry.ItemCode);
                ProductionOrder order = Database.ProductionOrders.FirstOrDefault(o => o.AbsEntry == line.BaseDocEntry);
                // Example: receiving 3 of a by-product whose IssuedQuantity is 0 leaves -3, while
                // receiving 3 of the product raises CompletedQuantity by 3.
                if (byProduct != null)
                    byProduct.IssuedQuantity -= entry.Quantity;
                else if (order != null)
                    order.CompletedQuantity += entry.Quantity;
            });
        }

        public List<int> PostSalesReturn(BLRequestContext request, List<string> headCodes, int empId, Dictionary<string, object> userFields, int branchId)
        {
            return PostHeads(headCodes, 1, (head, line, entry) =>
            {
                // The base document type picks the collections: sales return requests and their
                // lines, or else deliveries and their lines.
                bool byRequest = line.BaseDocType == VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest;
                List<Delivery> docs = byRequest ? Database.SalesReturnRequests : Database.Deliveries;
                List<DeliveryLine> lines = byRequest ? Database.SalesReturnRequestLines : Database.DeliveryLines;
                CloseOpenQuantity(lines.FirstOrDefault(l => l.DocEntry == line.BaseDocEntry && l.LineNumber == line.BaseDocLine), entry.Quantity);
                Delivery doc = docs.FirstOrDefault(d => d.DocEntry == line.BaseDocEntry);
                if (doc != null) doc.LineCountOpen = CountOpen(lines.Where(l => l.DocEntry == doc.DocEntry), l => l.RemainingOpenQuantity);
            });
        }

        public List<int> PostCreditNote(BLRequestContext request, List<string> headCodes, int empID, int branchId)
        {
            // A credit note puts the goods back into stock and lowers the open quantity of the
            // invoice line it is based on.
            return PostHeads(headCodes, 1, (head, line, entry) =>
            {
                CloseOpenQuantity(Database.ARInvoiceLines.FirstOrDefault(l => l.DocEntry == line.BaseDocEntry && l.LineNumber == line.BaseDocLine), entry.Quantity);
                ARInvoice doc = Database.ARInvoices.FirstOrDefault(d => d.DocEntry == line.BaseDocEntry);
                if (doc != null) doc.LineCountOpen = CountOpen(Database.ARInvoiceLines.Where(l => l.DocEntry == doc.DocEntry), l => l.RemainingOpenQuantity);
            });
        }

        /// <summary>
        /// Creates a sales order of each head: one line per transaction line with the quantity of
        /// its entries (and the batch of the first entry). No stock moves.
        /// </summary>
        public List<int> PostSalesOrders(BLRequestContext request, List<string> headCodes, int empID, Dictionary<string, object> userFields, int branchId)
        {
            List<MobileTransactionHead> heads = Database.MobileTransactionHeads.Where(h => headCodes.Contains(h.Code)).ToList();
            // The dictionary is keyed by transaction line code, so all entries of one transaction
            // line add up on a single order line.
            Dictionary<string, SalesOrderLine> lines = new Dictionary<string, SalesOrderLine>();
            // With sign 0, PostHeads only feeds the entries to the callback and numbers the heads.
            List<int> docEntries = PostHeads(headCodes, 0, (head, line, entry) =>
            {
                if (!lines.ContainsKey(line.Code))
                {
                    Item item = Database.Items.Single(i => i.ItemCode == line.ItemCode);
                    // LineNumber and VisualOrder are the count of collected lines that still have
                    // no DocEntry. Example: with two such lines already collected, the next one
                    // gets 2. DistNumber takes the batch of the line's first entry.
                    lines.Add(line.Code, new SalesOrderLine { LineNumber = lines.Values.Count(l => l.DocEntry == 0), VisualOrder = lines.Values.Count(l => l.DocEntry == 0), ItemCode = item.ItemCode, ItemTrans = item, ManageBatchNumbers = item.ManageBatchNumbers, ManageSerialNumbers = item.ManageSerialNumbers, WarehouseCode = line.WHCode, UoMCode = entry.UoMCode, UoMEntry = entry.UoMAbsEntry, Unit = item.SalesUnit, ItemsPerUnit = 1, DistNumber = entry.BatchNumber, LineStatus = VVLineStatus.VVLineStatusEnum.Open });
                }
                // Each entry adds its quantity to the line's open quantity, so three entries of 2
                // give 6.
                lines[line.Code].RemainingOpenQuantity += entry.Quantity;
            });
            foreach (MobileTransactionHead head in heads.Where(h => docEntries.Contains(h.DocEntry)))
            {
                // Lines whose DocEntry is still 0 have not yet been handed to an order; they
                // receive this head's number and become the lines of its order.
                List<SalesOrderLine> orderLines = lines.Values.Where(l => l.DocEntry == 0).ToList();
                orderLines.ForEach(l => l.DocEntry = head.DocEntry);
                BusinessPartner partner = Database.BusinessPartners.FirstOrDefault(p => p.CardCode == head.CardCode);
                Database.SalesOrderLines.AddRange(orderLines);
                // Today's date serves as both the document date and the due date; the open line
                // count is the number of lines attached.
                Database.SalesOrders.Add(new SalesOrder { DocEntry = head.DocEntry, DocNum = head.DocNumber, CardCode = head.CardCode, CardName = partner == null ? "" : partner.CardName, DocDate = DateTime.Today, DocDueDate = DateTime.Today, Remarks = head.Remarks, DocStatus = VVDocumentStatus.VVDocumentStatusEnum.Open, IsSalesOrder = true, LineCountOpen = orderLines.Count, Lines = orderLines });
            }
            return docEntries;
        }

        public List<int> PostStockTransfers(BLRequestContext bLRequestContext, List<string> pendingTransactionCodes, int empId, bool isDraft, List<DetailedMobileLogData> logDataList, Dictionary<string, object> userFields, int branchId)
        {
            // A locked (inactive) bin takes no stock and gives none.
            BinLocation lockedBin = Database.BinLocations.FirstOrDefault(b => b.IsInactive && Database.MobileTransactionEntries.Any(e => pendingTransactionCodes.Contains(e.HeadCode)
                && e.TransactionStatus != VVTransactionStatus.VVTransactionStatusEnum.Processed && (e.BinCodeInternalNumber == b.InternalNumber || e.ToBinCodeInternalNumber == b.InternalNumber)));
            // The check covers every unprocessed entry of the given heads, on the source and
            // target bin alike, and throws before any stock or document changes.
            if (lockedBin != null)
                throw new Exception("Bin location " + lockedBin.BinLocationCode + " is locked.");
            // The transferred quantities close the open quantities of the transfer requests or
            // recommendations the lines are based on.
            List<MobileTransactionLine> lines = Database.MobileTransactionLines.Where(l => pendingTransactionCodes.Contains(l.HeadCode) && l.TransactionStatus != VVTransactionStatus.VVTransactionStatusEnum.Processed && l.TransactionStatus != VVTransactionStatus.VVTransactionStatusEnum.Cancelled).ToList();
            // One number is drawn for each unprocessed head; these are the numbers returned.
            List<int> docEntries = Database.MobileTransactionHeads.Where(h => pendingTransactionCodes.Contains(h.Code) && h.TransactionStatus != VVTransactionStatus.VVTransactionStatusEnum.Processed).Select(h => int.Parse(DemoDBClass.Sequence)).ToList();
            PostStockTransfers(bLRequestContext, pendingTransactionCodes, empId, isDraft, logDataList, userFields);
            foreach (MobileTransactionLine line in lines)
            {
                // The quantity is the sum of all the line's entries, whatever their status.
                decimal quantity = Database.MobileTransactionEntries.Where(e => e.LineCode == line.Code).Sum(e => e.Quantity);
                // A line may be based on a transfer request line or a draft line. Each one found
                // has its open quantity lowered with 0 as the floor, and its document's open lines
                // are counted again. Example: open 10 with 4 transferred leaves 6. First throws
                // when the document itself is missing.
                StockTransferLine requestLine = Database.StockTransferRequestLines.FirstOrDefault(l => l.DocEntry == line.BaseDocEntry && l.LineNumber == line.BaseDocLine);
                if (requestLine != null)
                {
                    requestLine.OpenQuantity = Math.Max(0, requestLine.OpenQuantity - quantity);
                    StockTransfer request = Database.StockTransferRequests.First(r => r.DocEntry == requestLine.DocEntry);
                    request.LineCountOpen = CountOpen(Database.StockTransferRequestLines.Where(l => l.DocEntry == request.DocEntry), l => l.OpenQuantity);
                }
                DocumentDraftLine draftLine = Database.DocumentDraftLines.FirstOrDefault(l => l.DocEntry == line.BaseDocEntry && l.LineNumber == line.BaseDocLine);
                if (draftLine != null)
                {
                    draftLine.OpenQuantity = Math.Max(0, draftLine.OpenQuantity - quantity);
                    DocumentDraft draft = Database.DocumentDrafts.First(d => d.DocEntry == draftLine.DocEntry);
                    draft.LineCountOpen = CountOpen(Database.DocumentDraftLines.Where(l => l.DocEntry == draft.DocEntry), l => l.OpenQuantity);
                }
            }
            return docEntries;
        }

        /// <summary>
        /// Books the picked rows of the pick lists: each picked quantity leaves its warehouse and
        /// bin and, with a target warehouse, goes to that warehouse and bin; onPicked books it on
        /// the document the pick line comes from. Rows, lines and lists end Closed.
        /// </summary>
        private List<int> PostPickLists(List<int> pickListAbsEntries, string toWarehouseCode, int toBinNumber, Action<PickListLine, PickListLineSerBatBin> onPicked)
        {
            List<int> docEntries = new List<int>();
            // Closed pick lists are skipped, and the list is copied before the loop changes its
            // rows.
            foreach (PickList pickList in Database.PickLists.Where(p => pickListAbsEntries.Contains(p.AbsEntry) && p.Status != VVPickStatus.VVPickStatusEnum.Closed).ToList())
            {
                foreach (PickListLine line in pickList.Lines)
                {
                    // Only open rows with a picked quantity above 0 are booked, so a row picked at
                    // 0 stays open and keeps its line open.
                    foreach (PickListLineSerBatBin sbb in line.SerBatBins.Where(s => s.PickedQuantity > 0 && s.Status != VVPickStatus.VVPickStatusEnum.Closed))
                    {
                        // The row's warehouse is used when set, otherwise the line's. The picked
                        // quantity leaves that bin together with its batch or serial.
                        ChangeStock(line.ItemCode, sbb.WarehouseCode ?? line.WarehouseCode, sbb.BinInternalNumber, sbb.BinCode, sbb.BatchNumber, sbb.SerialNumber, -sbb.PickedQuantity);
                        // With a target warehouse, the same quantity, batch and serial arrive at
                        // toBinNumber. The bin code passed is null, so ChangeStock finds the
                        // target bin by its internal number.
                        if (!string.IsNullOrEmpty(toWarehouseCode))
                            ChangeStock(line.ItemCode, toWarehouseCode, toBinNumber, null, sbb.BatchNumber, sbb.SerialNumber, sbb.PickedQuantity);
                        if (onPicked != null)
                            onPicked(line, sbb);
                        sbb.Status = VVPickStatus.VVPickStatusEnum.Closed;
                    }
                    if (line.SerBatBins.All(s => s.Status == VVPickStatus.VVPickStatusEnum.Closed))
                        line.Status = VVPickStatus.VVPickStatusEnum.Closed;
                }
                // SBBLineCountOpen counts the rows still open across all lines after this posting.
                pickList.SBBLineCountOpen = pickList.Lines.Sum(l => l.SerBatBins.Count(s => s.Status != VVPickStatus.VVPickStatusEnum.Closed));
                if (pickList.Lines.All(l => l.Status == VVPickStatus.VVPickStatusEnum.Closed))
                    pickList.Status = VVPickStatus.VVPickStatusEnum.Closed;
                // Every processed list gets a number, even one where nothing was picked.
                docEntries.Add(int.Parse(DemoDBClass.Sequence));
            }
            return docEntries;
        }

        public List<int> PostIssueForProductionsForPickLists(BLRequestContext request, List<int> pickListAbsEntries, int empID, Dictionary<string, object> userFields, int branchId)
        {
            return PostPickLists(pickListAbsEntries, null, 0, (line, sbb) =>
            {
                ProductionOrderLine orderLine = Database.ProductionOrderLines.FirstOrDefault(l => l.DocAbsEntry == line.OrderEntry && l.LineNumber == line.OrderRow);
                // The picked quantity adds to IssuedQuantity of the production order line named by
                // the pick line's OrderEntry and OrderRow.
                if (orderLine != null) orderLine.IssuedQuantity += sbb.PickedQuantity;
            });
        }

        public List<int> PostInventoryTransfersForPickLists(BLRequestContext request, List<int> pickListAbsEntries, int empID, string warehouseCode, int binNumber, Dictionary<string, object> userFields, int branchId)
        {
            // A transfer pick moves the stock to warehouseCode and binNumber and books nothing on
            // another document.
            return PostPickLists(pickListAbsEntries, warehouseCode, binNumber, null);
        }

        public List<string> GetHeadCodesForStockTransfers(BLRequestContext bLRequestContext, int empId)
        {
            // Only open stock transfer heads with at least one entry by the employee qualify.
            return Database.MobileTransactionHeads.Where(h => h.DocType == VVDocumentType.VVDocumentTypeEnum.StockTransfer && h.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open
                && Database.MobileTransactionEntries.Any(e => e.HeadCode == h.Code && e.EmployeeID == empId)).Select(h => h.Code).ToList();
        }

        public List<int> GetDocNumbers(BLRequestContext request, List<string> headCodes)
        {
            // Numbers come from the heads (only those above 0), from goods receipt POs and from
            // deliveries linked to the heads; Distinct removes repeats, such as a draft head and
            // its receipt PO sharing one number.
            return Database.MobileTransactionHeads.Where(h => headCodes.Contains(h.Code) && h.DocNumber > 0).Select(h => h.DocNumber)
                .Concat(Database.GoodsReceiptPOs.Where(g => headCodes.Contains(g.HeadCode)).Select(g => g.DocNum))
                .Concat(Database.Deliveries.Where(d => headCodes.Contains(d.HeadCode)).Select(d => d.DocNum)).Distinct().ToList();
        }

        public List<BinLocationStock> GetMobileTransactionsConvertedToStocks(BLRequestContext request, string headCode)
        {
            // Builds detached stock rows, one for each entry of any status; nothing is added to
            // the database.
            List<BinLocationStock> stocks = new List<BinLocationStock>();
            foreach (MobileTransactionEntry entry in Database.MobileTransactionEntries.Where(e => e.HeadCode == headCode))
            {
                Item item = Database.Items.Single(i => i.ItemCode == entry.ItemCode);
                // The kind of stock row follows the item: batch before serial before normal, as in
                // ChangeStock.
                BinLocationStock stock = item.ManageBatchNumbers ? new BinLocationStockBatch { ItemType = ItemType.Batch } : item.ManageSerialNumbers ? (BinLocationStock)new BinLocationStockSerial { ItemType = ItemType.Serial } : new BinLocationStockNormal { ItemType = ItemType.Normal };
                stock.BatchNumber = entry.BatchNumber;
                stock.SerialNumber = entry.SerialNumber;
                stock.BinInternalNumber = entry.BinCodeInternalNumber;
                stock.BinLocationCode = entry.BinCode;
                stock.Item = item;
                stock.ItemCode = item.ItemCode;
                stock.ItemName = item.ItemName;
                stock.OnHandQuantity = entry.Quantity;
                stock.Rejected = entry.IsRejected;
                stock.UoMEntry = entry.UoMAbsEntry;
                stock.UoM = entry.UoMCode;
                stock.TransactionEntryCode = entry.Code;
                // Single throws when the entry's transaction line is missing.
                stock.WarehouseCode = Database.MobileTransactionLines.Single(l => l.Code == entry.LineCode).WHCode;
                stocks.Add(stock);
            }
            return stocks;
        }

        private bool IsSerialInOpenTransaction(string itemCode, string serialNumber, bool outgoing)
        {
            List<VVDocumentType.VVDocumentTypeEnum> outgoingTypes = GetOutgoingStockDocumentTypes();
            // outgoing is compared with membership in the outgoing types, so false selects entries
            // of incoming documents. Processed and cancelled entries are ignored.
            return Database.MobileTransactionEntries.Any(e => e.ItemCode == itemCode && e.SerialNumber == serialNumber && outgoingTypes.Contains(e.DocType) == outgoing
                && e.TransactionStatus != VVTransactionStatus.VVTransactionStatusEnum.Processed && e.TransactionStatus != VVTransactionStatus.VVTransactionStatusEnum.Cancelled);
        }

        public bool IsSerialPreparedToBeCreated(BLRequestContext request, string itemCode, string serialNumber)
        {
            return IsSerialInOpenTransaction(itemCode, serialNumber, false);
        }

        public bool IsSerialNumberAlreadyScanned(BLRequestContext request, string scannedItemCode, string scannedSerialNumber)
        {
            // A serial counts as already scanned when any open entry, incoming or outgoing, holds
            // it.
            return IsSerialInOpenTransaction(scannedItemCode, scannedSerialNumber, false) || IsSerialInOpenTransaction(scannedItemCode, scannedSerialNumber, true);
        }

        public decimal GetAvailableEmptySerialStockQuantity(BLRequestContext request, int binInternalNumber, string warehouseCode, string itemCode, int branchId)
        {
            // A bin number below 1 means all bins of the warehouse. Only serial rows that carry no
            // serial number are summed.
            return Database.BinLocationStocksSerial.Where(s => s.ItemCode == itemCode && s.WarehouseCode == warehouseCode && (binInternalNumber < 1 || s.BinInternalNumber == binInternalNumber) && string.IsNullOrEmpty(s.SerialNumber)).Sum(s => s.OnHandQuantity);
        }

        public List<DocLineAllocation> GetDeliveredStockForCustomer(BLRequestContext request, string cardCode, int docType, string itemCode, string warehouseCode, int branchId)
        {
            // docType is compared with the integer of ARInvoice; any other value reads deliveries.
            bool invoices = docType == VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ARInvoice);
            IEnumerable<DeliveryLineBase> lines = invoices
                ? Database.ARInvoiceLines.Where(l => Database.ARInvoices.Any(d => d.DocEntry == l.DocEntry && d.CardCode == cardCode)).Cast<DeliveryLineBase>()
                : Database.DeliveryLines.Where(l => Database.Deliveries.Any(d => d.DocEntry == l.DocEntry && d.CardCode == cardCode)).Cast<DeliveryLineBase>();
            // Only lines with an open quantity above 0 are offered, and an empty warehouse code
            // means any warehouse. Quantity and StockQuantity both carry the remaining open
            // quantity.
            return lines.Where(l => l.ItemCode == itemCode && (string.IsNullOrEmpty(warehouseCode) || l.WarehouseCode == warehouseCode) && l.RemainingOpenQuantity > 0)
                .Select(l => new DocLineAllocation
                {
                    BaseDocEntry = l.DocEntry,
                    BaseDocNumber = invoices ? Database.ARInvoices.First(d => d.DocEntry == l.DocEntry).DocNum : Database.Deliveries.First(d => d.DocEntry == l.DocEntry).DocNum,
                    BaseDocLineNumber = l.LineNumber,
                    ItemCode = l.ItemCode,
                    WarehouseCode = l.WarehouseCode,
                    Quantity = l.RemainingOpenQuantity,
                    StockQuantity = l.RemainingOpenQuantity
                }).ToList();
        }

        public decimal GetUdfFactor(BLRequestContext request, string itemCode, int udfFactorEntry)
        {
            Item item = Database.Items.Single(i => i.ItemCode == itemCode);
            UoMGroupDetails details = Database.UoMGroupDetails.FirstOrDefault(d => d.UoMGroupAbsEntry == item.UoMGroup && d.UoMAbsEntry == udfFactorEntry);
            // Without a matching UoM group detail the factor is 1.
            return details == null ? 1 : details.UdfFactor;
        }

        public string GenerateBatchNumber(BLRequestContext request, int empID, string terminalID, VVDocumentType.VVDocumentTypeEnum docType, int baseDocEntry, int docLine, string itemCode)
        {
            // The number is "B", then the current day as six digits of year, month and day, a dash
            // and the next sequence value; with sequence 42 it ends in "-42".
            return "B" + DateTime.Today.ToString("yyMMdd", CultureInfo.InvariantCulture) + "-" + DemoDBClass.Sequence;
        }

        public string GenerateSerialNumber(BLRequestContext request, int empID, string terminalID, VVDocumentType.VVDocumentTypeEnum docType, int baseDocEntry, int docLine, string itemCode)
        {
            // Same form as batch numbers, but starting with "S".
            return "S" + DateTime.Today.ToString("yyMMdd", CultureInfo.InvariantCulture) + "-" + DemoDBClass.Sequence;
        }

        public InventoryTransactionPricingParameters GetInventoryTransactionPricing(BLRequestContext request, int empID, string warehouseCode, string itemCode, bool isIssue)
        {
            // The price is always 0. The currency comes from the startup configuration when that
            // is an AdminInfo, and is empty otherwise.
            return new InventoryTransactionPricingParameters { Price = 0, Currency = GetStartUpConfiguration(request) is BxServiceCommon.Data.AdminInfo info ? info.SystemCurrency : "", AccountNumber = "", DistributionRule = "" };
        }

        #endregion

        #region Requests, drafts and returns

        private static T WithItem<T>(T line, Item item, Action<T, Item> fill)
        {
            // The line is changed in place and returned, which lets the method sit inside a
            // Select; with no item nothing is filled.
            if (item != null) fill(line, item);
            return line;
        }

        public PagingResult GetOpenStockTransferRequests(BLRequestContext request, int docNum, string warehouseFrom, string warehouseTo, int employeeId, int branchId, int pageNum)
        {
            // docNum below 1 and empty warehouse codes mean no filter. A request qualifies when
            // any one of its lines matches both warehouses.
            List<StockTransfer> requests = Database.StockTransferRequests.Where(r => r.LineCountOpen > 0 && (docNum < 1 || r.DocNum == docNum)
                && Database.StockTransferRequestLines.Any(l => l.DocEntry == r.DocEntry && (string.IsNullOrEmpty(warehouseFrom) || l.WarehouseCodeFrom == warehouseFrom) && (string.IsNullOrEmpty(warehouseTo) || l.WarehouseCodeTo == warehouseTo))).ToList();
            // Pending counts the open lines with transfers prepared and not yet posted.
            requests.ForEach(r => { List<StockTransferLine> lines = GetOpenStockTransferRequestLines(request, r.DocEntry, branchId);
                // All is true on an empty list, so a request with no open lines counts as having
                // stock for its lines.
                r.AvailableStocksInWarehouseForLines = lines.All(l => l.AvailableStocksInWarehouse); r.Pending = lines.Count(l => l.PendingQuantity > 0); });
            return new PagingResult { TotalResultCount = requests.Count, StockTransferRequests = Page(requests, pageNum) };
        }

        public List<StockTransferLine> GetOpenStockTransferRequestLines(BLRequestContext bLRequestContext, int docEntry, int branchId)
        {
            // Only lines with an open quantity above 0 are returned, in line-number order. An item
            // that GetItem doesn't find leaves the line without availability and pending quantity.
            return Database.StockTransferRequestLines.Where(l => l.DocEntry == docEntry && l.OpenQuantity > 0).OrderBy(l => l.LineNumber)
                .Select(l => WithItem(l, GetItem(null, l.ItemCode), (x, i) => { x.Item = i; x.ItemName = i.ItemName; x.ManageBatchNumbers = i.ManageBatchNumbers; x.ManageSerialNumbers = i.ManageSerialNumbers;
                    x.AvailableStocksInWarehouse = InStock(x.WarehouseCodeFrom, x.ItemCode, branchId);
                    x.PendingQuantity = PreparedQuantity(x.DocEntry, x.LineNumber, VVDocumentType.VVDocumentTypeEnum.InventoryTransferRequest); })).ToList();
        }

        /// <summary>
        /// Whether the warehouse holds any stock of the item.
        /// </summary>
        private bool InStock(string warehouseCode, string itemCode, int branchId)
        {
            // The on-hand quantities of all stock rows of the item in the warehouse are summed, so
            // a negative row can offset a positive one.
            return GetBinLocationStocks(null, warehouseCode, null, itemCode, null, null, false, false, true, null, false, branchId).Sum(stock => stock.OnHandQuantity) > 0;
        }

        public StockTransfer GetStockTransferRequest(BLRequestContext bLRequestContext, int requestNo, int branchId)
        {
            // SingleOrDefault returns null for an unknown number and throws when two requests
            // share one.
            return Database.StockTransferRequests.SingleOrDefault(r => r.DocNum == requestNo);
        }

        /// <summary>
        /// What the pending mobile transactions based on a line of a document hold, in inventory
        /// units: the entries ready to process or in error of its lines not yet processed (of one
        /// document type when docType is given).
        /// </summary>
        private decimal PreparedQuantity(int baseDocEntry, int baseDocLine, VVDocumentType.VVDocumentTypeEnum baseType, VVDocumentType.VVDocumentTypeEnum docType = VVDocumentType.VVDocumentTypeEnum.None)
        {
            // Transaction lines count unless Processed, but only their entries that are
            // ReadyToProcess or in Error are summed; Open entries are left out. Example: entries
            // of 4 and 6 ready and one of 3 open give 10.
            return Database.MobileTransactionLines.Where(l => l.BaseDocEntry == baseDocEntry && l.BaseDocLine == baseDocLine && l.BaseDocType == baseType && (docType == VVDocumentType.VVDocumentTypeEnum.None || l.DocType == docType) && l.TransactionStatus != VVTransactionStatus.VVTransactionStatusEnum.Processed)
                .Sum(l => Database.MobileTransactionEntries.Where(e => e.LineCode == l.Code && (e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess || e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Error)).Sum(e => e.Quantity));
        }

        private string GetOpenHeadCode(int baseDocEntry, VVDocumentType.VVDocumentTypeEnum baseType, Func<MobileTransactionHead, bool> headFilter)
        {
            // Only lines that are Open or ReadyToProcess qualify; the head of the first such line
            // is returned, and null means there is none.
            MobileTransactionLine line = Database.MobileTransactionLines.FirstOrDefault(l => l.BaseDocEntry == baseDocEntry && l.BaseDocType == baseType
                && (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess)
                && Database.MobileTransactionHeads.Any(h => h.Code == l.HeadCode && headFilter(h)));
            return line == null ? null : line.HeadCode;
        }

        public string GetHeadCodeForStockTransferRequest(BLRequestContext bLRequestContext, int baseDocEntry, bool isDraft)
        {
            // Only a head with the same draft flag is reused.
            return GetOpenHeadCode(baseDocEntry, VVDocumentType.VVDocumentTypeEnum.InventoryTransferRequest, h => h.IsDraft == isDraft);
        }

        public string GetHeadCodeForSalesReturn(BLRequestContext request, VVDocumentType.VVDocumentTypeEnum baseType, int baseDocEntry)
        {
            // Any head qualifies, so the first open line based on the document decides.
            return GetOpenHeadCode(baseDocEntry, baseType, h => true);
        }

        public string GetHeadCodeForPurchaseReturn(BLRequestContext request, int baseDocEntry)
        {
            return GetOpenHeadCode(baseDocEntry, VVDocumentType.VVDocumentTypeEnum.GoodsReturnRequest, h => true);
        }

        public DocumentDraft GetDocumentDraft(BLRequestContext request, int docType, int docNum, int branchId)
        {
            return Database.DocumentDrafts.SingleOrDefault(d => d.DocNum == docNum);
        }

        public PagingResult GetOpenDocumentDrafts(BLRequestContext request, int docNum, string warehouseFrom, string warehouseTo, int baseDocType, int docType, VVInventoryTransferType.VVInventoryTransferTypeEnum transferType, int branchId, int pageNum)
        {
            // Drafts must match the transfer type and have open lines. The remaining filters work
            // as for transfer requests, with FromWarehouseCode as the source and WarehouseCode as
            // the target.
            List<DocumentDraft> drafts = Database.DocumentDrafts.Where(d => d.TransferType == transferType && d.LineCountOpen > 0 && (docNum < 1 || d.DocNum == docNum)
                && Database.DocumentDraftLines.Any(l => l.DocEntry == d.DocEntry && (string.IsNullOrEmpty(warehouseFrom) || l.FromWarehouseCode == warehouseFrom) && (string.IsNullOrEmpty(warehouseTo) || l.WarehouseCode == warehouseTo))).ToList();
            drafts.ForEach(d => { List<DocumentDraftLine> lines = GetOpenDocumentDraftLines(request, d.DocEntry, true, branchId);
                d.AvailableStocksInWarehouseForLines = lines.All(l => l.AvailableStocksInWarehouse); d.Pending = lines.Count(l => l.PendingQuantity > 0); });
            return new PagingResult { TotalResultCount = drafts.Count, DocumentDrafts = Page(drafts, pageNum) };
        }

        public List<DocumentDraftLine> GetOpenDocumentDraftLines(BLRequestContext request, int docEntry, bool fillItemDetails, int branchId)
        {
            // With fillItemDetails false no item is passed, so availability and pending quantity
            // also stay unset.
            return Database.DocumentDraftLines.Where(l => l.DocEntry == docEntry && l.OpenQuantity > 0).OrderBy(l => l.LineNumber)
                .Select(l => WithItem(l, fillItemDetails ? GetItem(null, l.ItemCode) : null, (x, i) => { x.Item = i; x.ItemName = i.ItemName; x.ManageBatchNumbers = i.ManageBatchNumbers; x.ManageSerialNumbers = i.ManageSerialNumbers;
                    x.AvailableStocksInWarehouse = InStock(x.FromWarehouseCode, x.ItemCode, branchId);
                    x.PendingQuantity = PreparedQuantity(x.DocEntry, x.LineNumber, VVDocumentType.VVDocumentTypeEnum.InventoryTransferRequest); })).ToList();
        }

        public BinLocation GetBinLocationForDocumentDraftEntry(BLRequestContext request, int docEntry, int docLine, bool isIncoming, int branchId)
        {
            DocumentDraftLine line = Database.DocumentDraftLines.SingleOrDefault(l => l.DocEntry == docEntry && l.LineNumber == docLine);
            // isIncoming takes the target bin and otherwise the source bin; for a missing line the
            // lookup searches for a null code.
            string binCode = line == null ? null : (isIncoming ? line.ToBinCode : line.FromBinCode);
            return Database.BinLocations.SingleOrDefault(b => b.BinLocationCode == binCode);
        }

        public Dictionary<string, decimal> GetBatchNumberQuantitiesForDocumentDraftLine(BLRequestContext request, int docEntry, int docLine)
        {
            DocumentDraftLine line = Database.DocumentDraftLines.SingleOrDefault(l => l.DocEntry == docEntry && l.LineNumber == docLine);
            // A missing line or missing quantities give a new empty dictionary. Otherwise the
            // line's own dictionary is returned, so changing it changes the draft line.
            return line == null || line.BatchQuantities == null ? new Dictionary<string, decimal>() : line.BatchQuantities;
        }

        public List<string> GetSerialNumbersForDocumentDraftEntry(BLRequestContext request, int docEntry, int docLine)
        {
            DocumentDraftLine line = Database.DocumentDraftLines.SingleOrDefault(l => l.DocEntry == docEntry && l.LineNumber == docLine);
            // A missing line or list gives a new empty list. Otherwise the line's own list is
            // returned.
            return line == null || line.SerialNumbers == null ? new List<string>() : line.SerialNumbers;
        }

        public PagingResult GetOpenGoodsReturnRequests(BLRequestContext request, int docNumber, string warehouseCode, string supplierCode, DateTime dueDate, string itemCode, int employeeId, int branchId, int pageNum)
        {
            // A dueDate at or before Util.NULL_Date means no due-date filter, and docNumber below
            // 1 means any number.
            List<PurchaseDocumentBase> docs = Database.GoodsReturnRequests.Where(d => d.LineCountOpen > 0 && (docNumber < 1 || d.DocNum == docNumber)
                && (string.IsNullOrEmpty(supplierCode) || d.CardCode == supplierCode) && (dueDate <= Util.NULL_Date || d.DocDueDate == dueDate)
                && Database.GoodsReturnRequestLines.Any(l => l.DocEntry == d.DocEntry && (string.IsNullOrEmpty(warehouseCode) || l.WarehouseCode == warehouseCode) && (string.IsNullOrEmpty(itemCode) || l.ItemCode == itemCode)))
                .Cast<PurchaseDocumentBase>().ToList();
            // Received counts the open lines with prepared quantities.
            docs.ForEach(d => d.Received = GetGoodsReturnRequestLines(request, d.DocEntry).Count(l => l.Received > 0));
            return new PagingResult { TotalResultCount = docs.Count, PurchaseDocuments = Page(docs, pageNum) };
        }

        public GoodsReturnRequest GetGoodsReturnRequest(BLRequestContext request, int docNumber, int branchId)
        {
            return Database.GoodsReturnRequests.SingleOrDefault(d => d.DocNum == docNumber);
        }

        public List<PurchaseOrderLine> GetGoodsReturnRequestLines(BLRequestContext request, int docEntry)
        {
            // Received is the prepared quantity converted into the line's unit. Lines with nothing
            // left open are excluded, and the rest come in visual order.
            return Database.GoodsReturnRequestLines.Where(l => l.DocEntry == docEntry && l.RemainingOpenQuantity > 0).OrderBy(l => l.VisualOrder)
                .Select(l => WithItem(l, GetItem(null, l.ItemCode), (x, i) => { x.Item = i; x.ItemName = i.ItemName; x.ManageBatchNumbers = i.ManageBatchNumbers; x.ManageSerialNumbers = i.ManageSerialNumbers; x.Received = PreparedQuantity(x.DocEntry, x.LineNumber, VVDocumentType.VVDocumentTypeEnum.GoodsReturnRequest) / x.ItemsPerUnit; })).ToList();
        }

        public PurchaseOrderLine GetGoodsReturnRequestLine(BLRequestContext bLRequestContext, int docEntry, int docLineNum)
        {
            // Only open lines are searched, so a line with nothing left open gives null.
            return GetGoodsReturnRequestLines(bLRequestContext, docEntry).SingleOrDefault(l => l.LineNumber == docLineNum);
        }

        public PagingResult GetOpenSalesReturnRequests(BLRequestContext request, int docNumber, string customerCode, DateTime dueDate, string itemCode, bool isSalesReturn, int empId, int branchId, int pageNum)
        {
            // The item filter looks at all lines of the request, open or not, while LineCountOpen
            // must be above 0.
            List<Delivery> docs = Database.SalesReturnRequests.Where(d => d.LineCountOpen > 0 && (docNumber < 1 || d.DocNum == docNumber) && (string.IsNullOrEmpty(customerCode) || d.CardCode == customerCode)
                && (dueDate <= Util.NULL_Date || d.DocDueDate == dueDate) && (string.IsNullOrEmpty(itemCode) || Database.SalesReturnRequestLines.Any(l => l.DocEntry == d.DocEntry && l.ItemCode == itemCode))).ToList();
            // Lines with pending return transactions count as prepared, as for deliveries.
            docs.ForEach(d => d.PreparedForReturnLineCount = Database.MobileTransactionLines.Where(l => l.BaseDocEntry == d.DocEntry && l.BaseDocType == VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest
                && (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open)).Select(l => l.BaseDocLine).Distinct().Count());
            return new PagingResult { TotalResultCount = docs.Count, Deliveries = Page(docs, pageNum) };
        }

        public Delivery GetSalesReturnRequest(BLRequestContext request, int docNum, int branchId)
        {
            return Database.SalesReturnRequests.SingleOrDefault(d => d.DocNum == docNum);
        }

        public List<DeliveryLine> GetSalesReturnRequestLines(BLRequestContext request, List<int> docEntriesInt)
        {
            // A null list yields no lines. Lines are ordered by document and then by visual order,
            // and the prepared quantity is divided by ItemsUnitMsr.
            return Database.SalesReturnRequestLines.Where(l => docEntriesInt != null && docEntriesInt.Contains(l.DocEntry) && l.RemainingOpenQuantity > 0).OrderBy(l => l.DocEntry).ThenBy(l => l.VisualOrder)
                .Select(l => WithItem(l, GetItem(null, l.ItemCode), (x, i) => { x.Item = i; x.ItemName = i.ItemName; x.ManageBatchNumbers = i.ManageBatchNumbers; x.ManageSerialNumbers = i.ManageSerialNumbers;
                    x.PreparedForReturnQuantity = PreparedQuantity(x.DocEntry, x.LineNumber, VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest) / x.ItemsUnitMsr; })).ToList();
        }

        #endregion

        #region Packing

        public List<DeliveryPackage> GetDeliveryPackages(BLRequestContext request, List<int> docEntriesInt)
        {
            // A null list gives an empty result.
            return Database.DeliveryPackages.Where(p => docEntriesInt != null && docEntriesInt.Contains(p.DocEntry)).OrderBy(p => p.DocEntry).ThenBy(p => p.PackageNum).ToList();
        }

        public string GenerateDeliveryPackageNumber(BLRequestContext request, int empID, int docEntry)
        {
            // The number is one above the highest package number of the delivery, or 1 when there
            // are none. Example: packages 1 and 3 give "4".
            return (Database.DeliveryPackages.Where(p => p.DocEntry == docEntry).Select(p => p.PackageNum).DefaultIfEmpty(0).Max() + 1).ToString(CultureInfo.InvariantCulture);
        }

        public bool ClearDeliveryPackage(BLRequestContext request, int empID, int deliveryEntry, int packageNum)
        {
            // True when at least one package was removed.
            return Database.DeliveryPackages.RemoveAll(p => p.DocEntry == deliveryEntry && p.PackageNum == packageNum) > 0;
        }

        /// <summary>
        /// Puts the items (item code → UoM entry → quantity) into the package of the delivery and
        /// counts the delivery's packed lines again.
        /// </summary>
        public List<int> PostDeliveryPacking(BLRequestContext request, int deliveryDocEntry, int packageNumber, Dictionary<string, Dictionary<int, decimal>> itemsInPackages)
        {
            // A missing package is created with an empty item list, so packing into a new number
            // needs no earlier call.
            DeliveryPackage package = Database.DeliveryPackages.FirstOrDefault(p => p.DocEntry == deliveryDocEntry && p.PackageNum == packageNumber);
            if (package == null)
            {
                package = new DeliveryPackage { DocEntry = deliveryDocEntry, PackageNum = packageNumber, PackageTyp = "", ItemsInPackage = new List<ItemInPackage>() };
                Database.DeliveryPackages.Add(package);
            }
            foreach (KeyValuePair<string, Dictionary<int, decimal>> item in itemsInPackages)
                foreach (KeyValuePair<int, decimal> uom in item.Value)
                {
                    // Quantities add up per item and UoM entry, so packing the same pair twice
                    // sums into one row.
                    ItemInPackage inPackage = package.ItemsInPackage.FirstOrDefault(i => i.ItemCode == item.Key && i.UoMEntry == uom.Key);
                    if (inPackage == null)
                    {
                        inPackage = new ItemInPackage { DocEntry = deliveryDocEntry, ItemCode = item.Key, Item = GetItem(null, item.Key), UoMEntry = uom.Key, ItemsPerUnit = 1 };
                        package.ItemsInPackage.Add(inPackage);
                    }
                    inPackage.QuantityInPackage += uom.Value;
                }
            Delivery delivery = Database.Deliveries.FirstOrDefault(d => d.DocEntry == deliveryDocEntry);
            if (delivery != null)
            {
                // A packed line is a delivery line whose item appears in any package of the
                // delivery, regardless of the quantities packed.
                List<string> packed = Database.DeliveryPackages.Where(p => p.DocEntry == deliveryDocEntry).SelectMany(p => p.ItemsInPackage).Select(i => i.ItemCode).Distinct().ToList();
                delivery.LineCountPacked = Database.DeliveryLines.Count(l => l.DocEntry == deliveryDocEntry && packed.Contains(l.ItemCode));
            }
            // Only this package's number is returned.
            return new List<int> { package.PackageNum };
        }

        #endregion

        #region Counting, survey, session

        public List<BinLocationCountedStock> GetCountedStocksByBinLocation(BLRequestContext request, string warehouseCode, string binCode, int docEntry, bool onlyDocumentItems, int userId, int branchId)
        {
            // An empty bin code reads all bins; only the counts of this user and document are
            // returned.
            return Database.MobileCountings.Where(c => c.WarehouseCode == warehouseCode && (string.IsNullOrEmpty(binCode) || c.BinCode == binCode) && c.DocEntry == docEntry && c.UserID == userId)
                .Select(c => new BinLocationCountedStock { BatchNumber = c.BatchNumber, BinInternalNumber = c.BinInternalNumber, CountedQuantity = c.CountedQuantity, ItemCode = c.ItemCode, SerialNumber = c.SerialNumber, UoM = c.UoM, WarehouseCode = c.WarehouseCode }).ToList();
        }

        public bool MarkSurveyCompletedForEmployee(BLRequestContext request, int empID)
        {
            // False when the employee is unknown; otherwise the flag is set on the shared employee
            // record.
            Employee employee = Database.Employees.SingleOrDefault(e => e.EmployeeID == empID);
            if (employee == null) return false;
            employee.SurveyCompleted = true;
            return true;
        }

        public bool Quit(BLRequestContext request)
        {
            return true;
        }

        public bool SaveFeedbackDataToDatabase(BLRequestContext request, ClientFeedbackData clientFeedbackData)
        {
            // Nothing is stored; the result only says whether any data arrived.
            return clientFeedbackData != null;
        }

        public bool RemoveFavourites(BLRequestContext request, int empID, List<string> menuCodes)
        {
            // True when the employee exists; nothing is removed.
            return Database.Employees.Any(e => e.EmployeeID == empID);
        }

        #endregion

        #region Customization, printing, files

        public CustomizationData GetCustomizationData(BLRequestContext request, DateTime sinceDate, bool expandFileData)
        {
            // The shared customization object is updated in place with the current user query
            // names and returned as that same object.
            Database.Customization.UserQueries = Database.UserQueries.Select(q => q.Name).ToList();
            return Database.Customization;
        }

        /// <summary>
        /// Answers the user query from its definition: the rows of its collection whose filter
        /// field equals the named parameter, with the columns the definition names.
        /// </summary>
        public UserQueryResults ExecuteUserQuery(BLRequestContext request, UserQueryRequest userQueryRequest)
        {
            // Throws when no query has the name; SingleOrDefault also throws when two share it.
            DemoUserQuery query = Database.UserQueries.SingleOrDefault(q => q.Name == userQueryRequest.UserQueryID);
            if (query == null)
                throw new Exception("User query " + userQueryRequest.UserQueryID + " does not exist.");
            UserQueryNamedParameter parameter = userQueryRequest.NamedParameters == null ? null : userQueryRequest.NamedParameters.FirstOrDefault(p => p.Name == query.Parameter);
            // A missing parameter leaves value null. Because Convert.ToString turns a null
            // property value into an empty string, no row matches then.
            string value = parameter == null ? null : Convert.ToString(UserQueryNamedParameterUtil.DeserializeValue(parameter), CultureInfo.InvariantCulture);
            // Collection names a property of DemoDBClass read from Database, and FilterField names
            // a property of each row; both sides are compared as invariant-culture strings.
            IEnumerable<object> rows = ((System.Collections.IEnumerable)typeof(DemoDBClass).GetProperty(query.Collection).GetValue(Database, null)).Cast<object>()
                .Where(r => Convert.ToString(r.GetType().GetProperty(query.FilterField).GetValue(r, null), CultureInfo.InvariantCulture) == value);
            // Every column is reported as a string. A definition starting with "=" is a constant,
            // so "=Yes" puts Yes in every row; any other definition names a property of the row.
            return new UserQueryResults
            {
                Header = new UQResultRowHeader { ColumnNames = query.Columns.Keys.ToList(), ColumnTypes = query.Columns.Keys.Select(k => "string").ToList() },
                Rows = rows.Select(r => new UQResultRow
                {
                    Values = query.Columns.Values.Select(c => c.StartsWith("=") ? c.Substring(1) : Convert.ToString(r.GetType().GetProperty(c).GetValue(r, null), CultureInfo.InvariantCulture)).ToList()
                }).ToList()
            };
        }

        /// <summary>
        /// Printing needs a printer of the demo; the layout and copies are not checked.
        /// </summary>
        public UserPrintingResults UserPrinting(BLRequestContext request, UserPrintingRequest printData)
        {
            // The name may match either a printer's code or its description.
            bool known = Database.Printers.Any(p => p.Code == printData.PrinterName || p.Description == printData.PrinterName);
            return new UserPrintingResults { Success = known, ErrorMessage = known ? null : "Printer " + printData.PrinterName + " does not exist." };
        }

        public List<FileEntry> GetFileList(BLRequestContext request, string companyDb)
        {
            // Only the file names are returned, not the content.
            return Database.Files.Where(f => f.CompanyDb == companyDb).Select(f => new FileEntry { FileName = f.FileName }).ToList();
        }

        public List<byte> GetFileContent(BLRequestContext request, string companyDb, string pathName)
        {
            DemoFile file = Database.Files.SingleOrDefault(f => f.CompanyDb == companyDb && f.FileName == pathName);
            // Null for an unknown file; otherwise a new list holding the bytes.
            return file == null ? null : file.Content.ToList();
        }

        #endregion

        #region Connection tests

        /// <summary>
        /// Times one round of the call and gives the size of its answer as JSON.
        /// </summary>
        private bool Measure(Func<object> call, out int bytes, out int milliSecs, out int bytesPerSec)
        {
            Stopwatch watch = Stopwatch.StartNew();
            object result = call();
            // The size counts the characters of the JSON text.
            bytes = JsonConvert.SerializeObject(result).Length;
            // The time is read after serializing, so it includes the serialization.
            milliSecs = (int)watch.ElapsedMilliseconds;
            // A floor of 1 ms avoids dividing by zero, and the long product avoids overflow.
            // Example: 5000 characters in 20 ms give 250000.
            bytesPerSec = (int)(bytes * 1000L / Math.Max(1, milliSecs));
            // Success only means the call returned something other than null.
            return result != null;
        }

        public bool TestSpeed(BLRequestContext request, out int bytes, out int milliSecs, out int bytesPerSec)
        {
            // Measures serializing the whole item list.
            return Measure(() => Database.Items, out bytes, out milliSecs, out bytesPerSec);
        }

        public bool TestCalls(BLRequestContext request, out int bytes, out int milliSecs, out int bytesPerSec, out int milliSecs1)
        {
            Stopwatch watch = Stopwatch.StartNew();
            IsConnectionAlive(request);
            // milliSecs1 times the liveness call alone; the server time call is measured
            // separately.
            milliSecs1 = (int)watch.ElapsedMilliseconds;
            return Measure(() => GetServerTime(request), out bytes, out milliSecs, out bytesPerSec);
        }

        public bool TestGetItemCode(BLRequestContext request, out int bytes, out int milliSecs, out int bytesPerSec, out string resps)
        {
            string code = null;
            // The lambda also stores the code, so the measured value is also the one returned.
            // With no items the code is null and the result is false.
            bool ok = Measure(() => code = Database.Items.Select(i => i.ItemCode).FirstOrDefault(), out bytes, out milliSecs, out bytesPerSec);
            resps = code;
            return ok;
        }

        public bool TestGetWarehouseCode(BLRequestContext request, out int bytes, out int milliSecs, out int bytesPerSec, out string resps)
        {
            string code = null;
            bool ok = Measure(() => code = Database.Warehouses.Select(w => w.WarehouseCode).FirstOrDefault(), out bytes, out milliSecs, out bytesPerSec);
            resps = code;
            return ok;
        }

        public bool TestGetItem(BLRequestContext request, out int bytes, out int milliSecs, out int bytesPerSec, string itemCode)
        {
            return Measure(() => GetItem(request, itemCode), out bytes, out milliSecs, out bytesPerSec);
        }

        public bool TestSalesOrders(BLRequestContext request, out int bytes, out int milliSecs, out int bytesPerSec, out string resps)
        {
            List<SalesDocumentBase> orders = null;
            bool ok = Measure(() => orders = GetOpenSalesOrdersOrARReserveInvoices(request, 0, null, Util.NULL_Date, null, true, false, false, false, 0, 0), out bytes, out milliSecs, out bytesPerSec);
            // orders is set inside the measured call, so its count is read only afterwards.
            resps = orders.Count.ToString(CultureInfo.InvariantCulture);
            return ok;
        }

        #endregion
    }
}
