/*
 * Turns stored mobile transaction records into goods-issue lines and bin stock transfers, and
 * looks up the head code of an Open transaction that is based on a given document. The data forms
 * three levels: heads, lines that point to a head through HeadCode, and entries that point to a
 * line through LineCode and to a head through HeadCode. The converters walk down from lines to
 * entries and then back up to the head, the line and the item to fill each output row. The
 * head-code lookups read only the line table and return the HeadCode of the first matching line.
 */
using System;

namespace BXMobileLMSClient
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BXMobileLMSServices;
    using BXMobileLMSData;
    using BxServiceClientLib;
    using BLServicesBaseInterfaces;
    using static BXMobileLMSClient.Demo.LMSDemoDB;
    using BXMobileLMSData.Enums;

    public partial class LMSDemoClient : BxServiceClientBase, ILMSServices
    {
        /// <summary>
        /// Builds one goods-issue line per transaction line of the given head, with item details
        /// taken from the matching Items record and the quantity summed over that line's entries.
        /// </summary>
        public List<GoodsIssueLine> GetMobileTransactionsConvertedToGoodsIssueLines(BLRequestContext request, string headCode)
        {
            List<GoodsIssueLine> issueLines;

            List<MobileTransactionLine> serverLines;
            Item itemDef;
            GoodsIssueLine issueLine;

            // If the line table is null there is nothing to convert, so the result is an empty
            // list rather than null.
            if (Database.MobileTransactionLines == null) return new List<GoodsIssueLine>();
            issueLines = new List<GoodsIssueLine>();

            // Only lines whose HeadCode equals the argument are kept, in table order; a head with
            // no lines gives an empty list.
            serverLines = Database.MobileTransactionLines.Where(l => l.HeadCode == headCode).ToList();
            foreach (MobileTransactionLine line in serverLines)
            {
                // FirstOrDefault takes the first item with the line's ItemCode; name, units and
                // batch/serial flags all come from this record.
                itemDef = Database.Items.FirstOrDefault(i => i.ItemCode == line.ItemCode);
                // LineNumber is 0 on every line. Quantity is the sum over all entries of this
                // line, so a line with entries of 2 and 3 gives 5, and a line with no entries
                // gives 0.
                issueLine = new GoodsIssueLine()
                {
                    Item = itemDef,
                    ItemCode = line.ItemCode,
                    ItemName = itemDef.ItemName,
                    ItemsUnitMsr = itemDef.SalesUnitMsr,
                    LineNumber = 0,
                    ManageBatchNumbers = itemDef.ManageBatchNumbers,
                    ManageSerialNumbers = itemDef.ManageSerialNumbers,
                    TransactionHeadCode = line.HeadCode,
                    TransactionLineCode = line.Code,
                    Quantity = Database.MobileTransactionEntries.Where(e => e.LineCode == line.Code).Sum(e => e.Quantity),
                    Unit = itemDef.SalesUnit,
                    UoMCode = line.UoMCode,
                    UoMEntry = line.UoMAbsEntry,
                    WarehouseCode = line.WHCode
                };
                issueLines.Add(issueLine);
            }
            return issueLines;
        }

        /// <summary>
        /// Produces one normal bin transfer per entry, not per line, for all lines made from the
        /// given base document line with the given document type. The two type arguments are
        /// compared as ints against the enum fields.
        /// </summary>
        public List<BinStockTransferNormal> GetMobileTransactionsConvertedToNormalTransfers(BLRequestContext request, int baseDocEntry, int baseLineNumber, int baseDocType, int docType)
        {
            List<MobileTransactionLine> serverLines;
            List<MobileTransactionEntry> serverEntries;
            List<BinStockTransferNormal> stockTransfers;
            MobileTransactionHead serverHead;
            MobileTransactionLine serverLine;
            BinStockTransferNormal stock;

            //У нас может быть несколько транзакционных строк
            if (Database.MobileTransactionEntries == null) return new List<BinStockTransferNormal>();

            // A line matches only when all four values agree: base type, base entry, base line and
            // its own document type.
            serverLines = Database.MobileTransactionLines.Where(l => (int)l.BaseDocType == baseDocType &&
                l.BaseDocEntry == baseDocEntry && l.BaseDocLine == baseLineNumber && (int)l.DocType == docType).ToList();

            // Entries are collected line by line, so the result keeps them grouped in the order
            // the lines were found. For example, two matching lines with 3 and 1 entries give 4
            // transfers.
            serverEntries = new List<MobileTransactionEntry>();
            if (serverLines != null)
                foreach (MobileTransactionLine line in serverLines)
                {
                    serverEntries.AddRange(Database.MobileTransactionEntries.Where(e => e.LineCode == line.Code));
                }
            if (serverEntries == null) return null;

            stockTransfers = new List<BinStockTransferNormal>();
            // Each entry is mapped on its own; no merging happens, so two entries for the same bin
            // and item stay two transfers.
            foreach (MobileTransactionEntry entry in serverEntries)
            {
                stock = new BinStockTransferNormal();

                // Single throws unless exactly one head and exactly one line match the entry's
                // codes, so every entry must point to existing, unique records.
                serverHead = Database.MobileTransactionHeads.Single(h => h.Code == entry.HeadCode);
                serverLine = Database.MobileTransactionLines.Single(l => l.Code == entry.LineCode);

                stock.CardCode = serverHead.CardCode;
                stock.FromBinInternalNumber = entry.BinCodeInternalNumber;
                stock.FromBinLocationCode = entry.BinCode;
                // Source and target warehouses come from the line, while source and target bins
                // come from the entry.
                stock.FromWarehouseCode = serverLine.WHCode;
                stock.ItemCode = entry.ItemCode;
                // The item name is read back from Items by code; Single throws if the code is
                // missing or appears twice.
                stock.ItemName = Database.Items.Single(i => i.ItemCode == stock.ItemCode).ItemName;
                stock.ItemType = ItemType.Normal;
                stock.Quantity = entry.Quantity;
                stock.ToBinInternalNumber = entry.ToBinCodeInternalNumber;
                stock.ToBinLocationCode = entry.ToBinCode;
                stock.ToWarehouseCode = serverLine.ToWHCode;
                stock.UoM = entry.UoMCode;

                stockTransfers.Add(stock);
            }

            return stockTransfers;
        }

        /// <summary>
        /// Same walk as the normal-transfer method, but each row is a batch transfer that also
        /// carries the entry's batch number.
        /// </summary>
        public List<BinStockTransferBatch> GetMobileTransactionsConvertedToBatchTransfers(BLRequestContext request, int baseDocEntry, int baseLineNumber, int baseDocType, int docType)
        {
            List<MobileTransactionLine> serverLines;
            List<MobileTransactionEntry> serverEntries;
            List<BinStockTransferBatch> stockTransfers;
            MobileTransactionHead serverHead;
            MobileTransactionLine serverLine;
            BinStockTransferBatch stock;

            //У нас может быть несколько транзакционных строк
            if (Database.MobileTransactionEntries == null) return new List<BinStockTransferBatch>();

            // Lines are matched on the same four values as in the normal-transfer method.
            serverLines = Database.MobileTransactionLines.Where(l => (int)l.BaseDocType == baseDocType &&
                l.BaseDocEntry == baseDocEntry && l.BaseDocLine == baseLineNumber && (int)l.DocType == docType).ToList();

            serverEntries = new List<MobileTransactionEntry>();
            if (serverLines != null)
                foreach (MobileTransactionLine line in serverLines)
                {
                    // Entries of each line are appended in the order the lines were found.
                    serverEntries.AddRange(Database.MobileTransactionEntries.Where(e => e.LineCode == line.Code));
                }
            if (serverEntries == null) return null;

            stockTransfers = new List<BinStockTransferBatch>();
            foreach (MobileTransactionEntry entry in serverEntries)
            {
                stock = new BinStockTransferBatch();

                // Exactly one matching head and exactly one matching line are required per entry,
                // or Single throws.
                serverHead = Database.MobileTransactionHeads.Single(h => h.Code == entry.HeadCode);
                serverLine = Database.MobileTransactionLines.Single(l => l.Code == entry.LineCode);

                // The batch number is copied per entry, so one line split over several batches
                // yields one transfer per batch entry.
                stock.BatchNumber = entry.BatchNumber;
                stock.CardCode = serverHead.CardCode;
                stock.FromBinInternalNumber = entry.BinCodeInternalNumber;
                stock.FromBinLocationCode = entry.BinCode;
                stock.FromWarehouseCode = serverLine.WHCode;
                stock.ItemCode = entry.ItemCode;
                stock.ItemName = Database.Items.Single(i => i.ItemCode == stock.ItemCode).ItemName;
                // ItemType is set to Batch here regardless of the item's own flags.
                stock.ItemType = ItemType.Batch;
                stock.Quantity = entry.Quantity;
                stock.ToBinInternalNumber = entry.ToBinCodeInternalNumber;
                stock.ToBinLocationCode = entry.ToBinCode;
                stock.ToWarehouseCode = serverLine.ToWHCode;
                stock.UoM = entry.UoMCode;

                stockTransfers.Add(stock);
            }

            return stockTransfers;
        }

        /// <summary>
        /// Same walk again, producing serial transfers that carry the entry's serial number.
        /// </summary>
        public List<BinStockTransferSerial> GetMobileTransactionsConvertedToSerialTransfers(BLRequestContext request, int baseDocEntry, int baseLineNumber, int baseDocType, int docType)
        {
            List<MobileTransactionLine> serverLines;
            List<MobileTransactionEntry> serverEntries;
            List<BinStockTransferSerial> stockTransfers;
            MobileTransactionHead serverHead;
            MobileTransactionLine serverLine;
            BinStockTransferSerial stock;

            //У нас может быть несколько транзакционных строк
            if (Database.MobileTransactionEntries == null) return new List<BinStockTransferSerial>();

            serverLines = Database.MobileTransactionLines.Where(l => (int)l.BaseDocType == baseDocType &&
                l.BaseDocEntry == baseDocEntry && l.BaseDocLine == baseLineNumber && (int)l.DocType == docType).ToList();

            serverEntries = new List<MobileTransactionEntry>();
            if (serverLines != null)
                foreach (MobileTransactionLine line in serverLines)
                {
                    // Entries are gathered per matching line, keeping the line order.
                    serverEntries.AddRange(Database.MobileTransactionEntries.Where(e => e.LineCode == line.Code));
                }
            if (serverEntries == null) return null;

            stockTransfers = new List<BinStockTransferSerial>();
            foreach (MobileTransactionEntry entry in serverEntries)
            {
                stock = new BinStockTransferSerial();

                // Single throws unless the entry's head code and line code each match exactly one
                // record.
                serverHead = Database.MobileTransactionHeads.Single(h => h.Code == entry.HeadCode);
                serverLine = Database.MobileTransactionLines.Single(l => l.Code == entry.LineCode);

                stock.CardCode = serverHead.CardCode;
                stock.FromBinInternalNumber = entry.BinCodeInternalNumber;
                stock.FromBinLocationCode = entry.BinCode;
                stock.FromWarehouseCode = serverLine.WHCode;
                stock.ItemCode = entry.ItemCode;
                stock.ItemName = Database.Items.Single(i => i.ItemCode == stock.ItemCode).ItemName;
                // ItemType is set to Serial here regardless of the item's own flags.
                stock.ItemType = ItemType.Serial;
                stock.Quantity = entry.Quantity;
                // The serial number is copied from the entry, so each serial scanned as its own
                // entry becomes its own transfer row.
                stock.SerialNumber = entry.SerialNumber;
                stock.ToBinInternalNumber = entry.ToBinCodeInternalNumber;
                stock.ToBinLocationCode = entry.ToBinCode;
                stock.ToWarehouseCode = serverLine.ToWHCode;
                stock.UoM = entry.UoMCode;

                stockTransfers.Add(stock);
            }

            return stockTransfers;
        }

        /// <summary>
        /// Returns the head code of the first open or in-process receipt line based on the given
        /// reserve invoice. If there is no match, or no line table, it returns null.
        /// </summary>
        public string GetHeadCodeForARReserveInvoice(BLRequestContext request, int baseDocEntry)
        {
            // A null line table skips the search and falls through to return null.
            if (Database.MobileTransactionLines != null)
            {
                // The filter requires base type ARInvoice, the line's own type Delivery and status
                // Open; FirstOrDefault returns the earliest such line in table order.
                MobileTransactionLine serverLine = Database.MobileTransactionLines.FirstOrDefault(
                    l => l.BaseDocEntry == baseDocEntry &&
                    l.BaseDocType == VVDocumentType.VVDocumentTypeEnum.ARInvoice && l.DocType == VVDocumentType.VVDocumentTypeEnum.Delivery &&
                    (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open));
                if (serverLine != null) return serverLine.HeadCode;
            }

            return null;
        }

        /// <summary>
        /// forByProducts is not read, so regular and by-product requests for the same order and
        /// document type resolve to the same head. Closed transactions are ignored, and null means
        /// none was found.
        /// </summary>
        public string GetHeadCodeForProductionOrder(BLRequestContext request, int baseDocEntry, VVDocumentType.VVDocumentTypeEnum docType, bool forByProducts)
        {
            // Returns null if the line table is null.
            if (Database.MobileTransactionLines != null)
            {
                // Requires base type ProductionOrder, the caller's document type and status Open;
                // the first match in table order decides the head.
                MobileTransactionLine serverLine = Database.MobileTransactionLines.FirstOrDefault(
                    l => l.BaseDocEntry == baseDocEntry &&
                    l.BaseDocType == VVDocumentType.VVDocumentTypeEnum.ProductionOrder && l.DocType == docType &&
                    (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open));
                if (serverLine != null) return serverLine.HeadCode;
            }

            return null;
        }

        /// <summary>
        /// Returns the head code of the first Open line whose base is the given purchase order, or
        /// null if there is none or the line table is null.
        /// </summary>
        public string GetHeadCodeForPurchaseOrder(BLRequestContext request, int baseDocEntry)
        {
            if (Database.MobileTransactionLines != null)
            {
                // There is no document-type test, so a line of any type made from this purchase
                // order can match.
                MobileTransactionLine serverLine = Database.MobileTransactionLines.FirstOrDefault(
                    l => l.BaseDocEntry == baseDocEntry &&
                    l.BaseDocType == VVDocumentType.VVDocumentTypeEnum.PurchaseOrder &&
                    (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open));
                if (serverLine != null) return serverLine.HeadCode;
            }

            return null;
        }

        /// <summary>
        /// Like the purchase-order lookup, this matches any document type on the AP reserve
        /// invoice. It returns the first open or in-process head, or null.
        /// </summary>
        public string GetHeadCodeForAPReserveInvoice(BLRequestContext request, int baseDocEntry)
        {
            // Returns null if the line table is null.
            if (Database.MobileTransactionLines != null)
            {
                // The first line in table order that has base type APReserveInvoice, this base
                // entry and status Open decides the result.
                MobileTransactionLine serverLine = Database.MobileTransactionLines.FirstOrDefault(
                    l => l.BaseDocEntry == baseDocEntry &&
                    l.BaseDocType == VVDocumentType.VVDocumentTypeEnum.APReserveInvoice &&
                    (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open));
                if (serverLine != null) return serverLine.HeadCode;
            }

            return null;
        }
    }
}
