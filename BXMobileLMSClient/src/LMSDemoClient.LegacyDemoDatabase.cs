/*
 * Serves purchase orders, sales orders, bin-location stock and warehouse stock from a demo
 * database that is loaded once from a file and then cached. The order loaders copy a stored order
 * and fill in its remaining quantities from the demo mobile transaction lines and entries,
 * counting only those that are Processed or ReadyToProcess. They then recompute the quantity of
 * lines based on another order of the same type by loading that base order. The stock selects
 * filter in memory and return at most 100 rows, while the transaction members return empty results
 * without reading the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BXMobileLMSClient.Demo;
using BXMobileLMSClient.Demo.LMSDemoDB;
using BXMobileLMSServices;
using BXMobileLMSData;
using BxServiceClientLib;
using BXMobileLMSData.Enums;
using BxServiceCommon.Data;

namespace BXMobileLMSClient
{
    public partial class LMSDemoClient : BxServiceClientBase, ILMSServices
    {
        #region Demo works directly on the BarcodeS demo scenario database

        /// <summary>
        /// Cache for the loaded demo database; once it is set, the Database property never reloads
        /// it.
        /// </summary>
        private LMSDemoDatabase _demoDB;

        /// <summary>
        /// Path handed to LMSDemoDatabase.Load on the first Database access, so it must be set
        /// before that access; changing it afterwards has no effect on the cached database.
        /// </summary>
        public string DemoDbFile { get; set; }

        /// <summary>
        /// Loads the Demo DB if it wasn't loaded yet
        /// (and write it to _demoDB).
        /// </summary>
        public LMSDemoDatabase Database
        {
            // The null-coalescing assignment loads the database on the first call only; later
            // calls return the cached instance.
            get { return _demoDB ?? (_demoDB = LMSDemoDatabase.Load(DemoDbFile)); }
        }

        #endregion

        #region IBarcodeMobileServices

        /// <summary>
        /// Fails through Single if no purchase order, or more than one, has this DocEntry.
        /// </summary>
        public PurchaseOrder PurchaseOrderLoad(int documentInternalNumber)
        {
            const VVDocumentType.VVDocumentTypeEnum docType = VVDocumentType.VVDocumentTypeEnum.PurchaseOrder;
            // Quantities below are written onto the DeepClone result, not onto the instance held
            // in Database.PurchaseOrders.
            PurchaseOrder p = Database.PurchaseOrders.Single(po => po.DocEntry == documentInternalNumber).DeepClone();

            foreach (var line in p.Lines)
            {
                // Example: ordered 10, with matching transaction lines of 3 Processed, 2
                // ReadyToProcess and 4 in another status, gives 5 used and 5 remaining; a line
                // matches only on document, line number, type and item code together.
                decimal quantityUsed = Database.MobileTransactionLines.Where(l => l.BaseDocEntry == p.DocEntry 
                    && l.BaseDocLine == line.LineNumber && l.BaseDocType == docType
                    && l.ItemCode == line.ItemCode 
                    && (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Processed
                     || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess))
                    .Sum(l => l.Quantity);

                line.RemainingOpenQuantity = line.QuantityOrdered - quantityUsed;

                // Lines without batch numbers keep only the line-level figure.
                if (line.BatchNumbers != null)
                {
                    foreach (var batch in line.BatchNumbers)
                    {
                        // Walks from the counted transaction lines to their entries by LineCode,
                        // keeps entries that are themselves Processed or ReadyToProcess, and sums
                        // only those whose batch number equals this batch.
                        decimal batchQtyUsed = Database.MobileTransactionLines.Where(l => l.BaseDocEntry == p.DocEntry
                            && l.BaseDocLine == line.LineNumber && l.BaseDocType == docType 
                            && l.ItemCode == line.ItemCode
                            && (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Processed
                            || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess))
                            .SelectMany(l => Database.MobileTransactionEntries.Where(e => e.LineCode == l.Code 
                                && (e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Processed
                                 || e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess)))
                            .Sum(e => e.BatchNumber == batch.BatchNumber ? e.Quantity : 0);

                        // Example: batch quantity 6 with entries of 2 for this batch and 3 for
                        // another batch gives 4 remaining.
                        batch.RemainingOpenQuantity = batch.Quantity - batchQtyUsed;
                    }
                }
            }

            // Handles lines copied from another purchase order; a BaseDocEntry of 0 marks a line
            // with no base document.
            foreach (var line in p.Lines.Where(l => l.BaseDocEntry != 0 && l.BaseDocType == docType))
            {
                // Recursively loads the base order, which runs this whole calculation for it, but
                // only QuantityOrdered of the base line is read; if no base line has that number,
                // the result is null and counts as 0.
                decimal? orderedQuantity = PurchaseOrderLoad(line.BaseDocEntry).Lines.Where(l => l.LineNumber == line.BaseDocLine).Select(l => l.QuantityOrdered).FirstOrDefault();
                // Unlike the loop above, this sum counts transaction lines of every status and
                // does not compare item codes.
                decimal? remainingQuantity = Database.MobileTransactionLines.Where(l => l.BaseDocEntry == line.BaseDocEntry && l.BaseDocLine == line.BaseDocLine && l.BaseDocType == line.BaseDocType).Sum(l => l.Quantity);
                // Example: base line ordered 10 with transaction lines totalling 4 against it sets
                // Quantity to 6.
                line.Quantity = (orderedQuantity.HasValue ? orderedQuantity.Value : 0) - (remainingQuantity.HasValue ? remainingQuantity.Value : 0);
            }

            return p;
        }

        /// <summary>
        /// Mirrors PurchaseOrderLoad, but reads the line's Quantity where the purchase side reads
        /// QuantityOrdered, and it also records the delivered amount.
        /// </summary>
        public SalesOrder SalesOrderLoad(int documentInternalNumber)
        {
            // Single fails when the DocEntry matches no sales order or several.
            SalesOrder s = Database.SalesOrders.Single(o => o.DocEntry == documentInternalNumber).DeepClone();

            const VVDocumentType.VVDocumentTypeEnum documentType = VVDocumentType.VVDocumentTypeEnum.SalesOrder;

            foreach (var line in s.Lines)
            {
                decimal quantityUsed = Database.MobileTransactionLines.Where(l => l.BaseDocEntry == s.DocEntry
                    && l.BaseDocLine == line.LineNumber && l.BaseDocType == documentType && l.ItemCode == line.ItemCode
                    && (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Processed
                     || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess))
                    .Sum(l => l.Quantity);
                // Delivered and remaining quantities are derived only from Processed or
                // ReadyToProcess lines; example: Quantity 8 with 5 counted gives 5 delivered and 3
                // remaining.
                line.QuantityDelivered = quantityUsed;
                line.RemainingOpenQuantity = line.Quantity - quantityUsed;
                if (line.BatchNumbers != null)
                {
                    foreach (var batch in line.BatchNumbers)
                    {
                        // Same entry-level batch sum as for purchase orders: only entries of
                        // counted lines, in a counted status and with the same batch number,
                        // contribute.
                        var batchQtyUsed = Database.MobileTransactionLines
                                                   .Where(l =>
                                                          l.BaseDocEntry == s.DocEntry
                                                       && l.BaseDocLine == line.LineNumber && l.BaseDocType == documentType 
                                                       && l.ItemCode == line.ItemCode
                                                       && (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Processed
                                                       || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess))
                                                   .SelectMany(l => Database.MobileTransactionEntries.Where(e => e.LineCode == l.Code 
                                                       && (e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Processed
                                                       || e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess)))
                                                   .Sum(e => e.BatchNumber == batch.BatchNumber ? e.Quantity : 0);

                        batch.RemainingOpenQuantity = batch.Quantity - batchQtyUsed;
                    }
                }
            }

            // This runs after the first loop, so RemainingOpenQuantity above was computed from
            // Quantity before this loop overwrites it.
            foreach (var line in s.Lines.Where(l => l.BaseDocEntry != 0 && l.BaseDocType == documentType))
            {
                // Recursive load of the base sales order; a missing base line yields null, treated
                // as 0.
                decimal? orderedQuantity = SalesOrderLoad(line.BaseDocEntry).Lines.Where(l => l.LineNumber == line.BaseDocLine).Select(l => l.Quantity).FirstOrDefault();
                // Counts base-document transaction lines of any status.
                decimal? remainingQuantity = Database.MobileTransactionLines.Where(l => l.BaseDocEntry == line.BaseDocEntry && l.BaseDocLine == line.BaseDocLine && l.BaseDocType == line.BaseDocType).Sum(l => l.Quantity);
                line.Quantity = (orderedQuantity.HasValue ? orderedQuantity.Value : 0) - (remainingQuantity.HasValue ? remainingQuantity.Value : 0);
            }

            return s;
        }

        /// <summary>
        /// This load and the other two stock loads below throw NotImplementedException on every
        /// call without reading the database.
        /// </summary>
        public BinLocationStockBatch BinLocationStockBatchLoad(int warehouseInternalNumber, int binLocationInternalNumber, int itemInternalNumber, int batchInternalNumber)
        {
            throw new NotImplementedException("Demo scenario not updated!");
        }

        public BinLocationStockSerial BinLocationStockSerialLoad(int warehouseInternalNumber, int binLocationInternalNumber, int itemInternalNumber, int serialInternalNumber)
        {
            throw new NotImplementedException("Demo scenario not updated!");
        }

        public BinLocationStockNormal BinLocationStockNormalLoad(int warehouseInternalNumber, int binLocationInternalNumber, int itemInternalNumber)
        {
            throw new NotImplementedException("Demo scenario not updated!");
        }

        /// <summary>
        /// An empty or null filter argument disables that filter; rows must also be batch items
        /// with positive on-hand stock whose item is an inventory item.
        /// </summary>
        public List<BinLocationStockBatch> BinLocationStockBatchSelect(string warehouse, string binLocation, string itemCode, string batch)
        {
            // OfType keeps only batch stock objects, and the ItemType check must match as well;
            // Take caps the result at 100 rows in database order.
            return Database.BinLocationStocks.OfType<BinLocationStockBatch>()
                           .Where(s => s.ItemType == ItemType.Batch &&
                                       s.OnHandQuantity > 0 &&
                                       s.Item.IsInventoryItem
                        && (string.IsNullOrEmpty(binLocation) || s.BinLocationCode == binLocation)
                        && (string.IsNullOrEmpty(itemCode) || s.ItemCode == itemCode)
                        && (string.IsNullOrEmpty(batch) || s.BatchNumber == batch)
                        && (string.IsNullOrEmpty(warehouse) || s.WarehouseCode == warehouse))
                           .Take(100)
                           .ToList();
        }

        /// <summary>
        /// Same filtering as the batch select, applied to serial stock and matched on the serial
        /// number.
        /// </summary>
        public List<BinLocationStockSerial> BinLocationStockSerialSelect(string warehouse, string binLocation, string itemCode, string serial)
        {
            return Database.BinLocationStocks.OfType<BinLocationStockSerial>()
                           .Where(s => s.ItemType == ItemType.Serial &&
                                       s.OnHandQuantity > 0 &&
                                       s.Item.IsInventoryItem
                        && (string.IsNullOrEmpty(binLocation) || s.BinLocationCode == binLocation)
                        && (string.IsNullOrEmpty(itemCode) || s.ItemCode == itemCode)
                        && (string.IsNullOrEmpty(serial) || s.SerialNumber == serial)
                        && (string.IsNullOrEmpty(warehouse) || s.WarehouseCode == warehouse))
                           .Take(100)
                           .ToList();
        }

        /// <summary>
        /// Normal stock has no batch or serial filter; the result is likewise capped at 100 rows.
        /// </summary>
        public List<BinLocationStockNormal> BinLocationStockNormalSelect(string warehouse, string binLocation, string itemCode)
        {
            return Database.BinLocationStocks.OfType<BinLocationStockNormal>()
                           .Where(s => s.ItemType == ItemType.Normal &&
                                       s.OnHandQuantity > 0 &&
                                       s.Item.IsInventoryItem
                        && (string.IsNullOrEmpty(binLocation) || s.BinLocationCode == binLocation)
                        && (string.IsNullOrEmpty(itemCode) || s.ItemCode == itemCode)
                        && (string.IsNullOrEmpty(warehouse) || s.WarehouseCode == warehouse))
                           .Take(100)
                           .ToList();
        }

        /// <summary>
        /// The three light selects throw NotImplementedException and never touch the database.
        /// </summary>
        public List<BinLocationStockBatch> BinLocationStockBatchSelectLight(BinLocationStockBatch stock)
        {
            throw new NotImplementedException("Demo scenario is not updated!");
        }

        public List<BinLocationStockSerial> BinLocationStockSerialSelectLight(BinLocationStockSerial stock)
        {
            throw new NotImplementedException("Demo scenario is not updated!");
        }

        public List<BinLocationStockNormal> BinLocationStockNormalSelectLight(BinLocationStockNormal stock)
        {
            throw new NotImplementedException("Demo scenario is not updated!");
        }

        /// <summary>
        /// Returns in-stock warehouse rows for items that are inventory items managing neither
        /// batch nor serial numbers, at most 100 rows.
        /// </summary>
        public List<WarehouseItem> WarehouseItemSelect(string warehouse, string itemCode)
        {
            // Each Single lookup throws if the item code matches no item or several, so every
            // warehouse row checked needs exactly one item record.
            return Database.WarehouseItems.Where(
                w => w.InStock > 0
                     && Database.Items.Single(it => it.ItemCode == w.ItemCode).IsInventoryItem
                     && !Database.Items.Single(it => it.ItemCode == w.ItemCode).ManageBatchNumbers
                     && !Database.Items.Single(it => it.ItemCode == w.ItemCode).ManageSerialNumbers
                     && (string.IsNullOrEmpty(itemCode) || w.ItemCode == itemCode)
                     && (string.IsNullOrEmpty(warehouse) || w.WarehouseCode == warehouse))
                                .Take(100)
                                .ToList();
        }

        /// <summary>
        /// Throws on every call, like WarehouseItemSelectLight below.
        /// </summary>
        public WarehouseItem WarehouseItemLoad(int warehouseInternalNumber, int itemInternalNumber)
        {
            throw new NotImplementedException("Demo scenario is not updated!");
        }

        public List<WarehouseItem> WarehouseItemSelectLight(WarehouseItem warehouseItem)
        {
            throw new NotImplementedException("Demo scenario is not updated!");
        }
        #endregion

        #region Transactions

        /// <summary>
        /// Returns a new default response without reading or writing the demo database, whatever
        /// the value of save.
        /// </summary>
        public DocumentTransactionResponse DocumentTransactionSubmit(DocumentTransaction documentTransaction, Login login, bool save)
        {
            return new DocumentTransactionResponse();
        }


        /// <summary>
        /// Always returns a new empty list for any order.
        /// </summary>
        public List<DocumentTransaction> ExportStockTransaction(SalesOrder order)
        {
            return new List<DocumentTransaction>();
        }

        #endregion
    }
}
