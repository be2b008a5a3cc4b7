using System.Collections.Generic;
using System.Linq;
using System;
using BLServicesBaseInterfaces;
using BXMobileLMSData;
using BXMobileLMSServices;
using BxServiceCommon.Data;
using BXMobileLMSData.Enums;

namespace BXMobileLMSClient
{
    public partial class LMSDemoClient : BxServiceClientLib.BxServiceClientBase, ILMSServices
    {
        /// <summary>
        /// Returns a list of content of all the bin locations based on given search criterias.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="warehouse">If provided only stocks of this warehouse are taken into account.</param>
        /// <param name="binLocation">If provided only stocks of this bin location are taken into account.</param>
        /// <param name="itemCode">If provided only stocks of this item are taken into account.</param>
        /// <param name="batch">If provided only stocks of this batch are taken into account.</param>
        /// <param name="serial">If provided only stocks of this serial are taken into account.</param>
        /// <param name="noMerge">Indicates with merging of the stocks should be done. Default is merging to single list (value false).</param>
        /// <param name="sumQuantities">If set to true, the stock quantities will be summarized to single value.</param>
        /// <param name="loadAllSerials">If set to true, even the serials with 0 inventory will be taken into account.</param>
        /// <param name="userFields">Dictionary containing user fields names and values to be added to the serial. Can be null.</param>
        /// <param name="limitResults">Specify whether we want query results to be limited or not</param>
        /// <returns></returns>
        public List<BinLocationStock> GetBinLocationStocks(BLServicesBaseInterfaces.BLRequestContext request,
            string warehouse, string binLocation, string itemCode, string batch, string serial, bool noMerge = false,
            bool sumQuantities = false, bool loadAllSerials = false, Dictionary<string, object> userFields = null,
            bool limitResults = false, int branchId = 0)
        {
            var result = new List<BinLocationStock>();

            // Batch stock is read before the check on batch, because it is needed in both
            // branches. The serial filter applies only to serial rows, and the batch filter only
            // to batch rows.
            var batchStocks = GetBinLocationStocksBatch(request, warehouse, binLocation, itemCode, batch, false, branchId);

            // Normal and serial stock is left out when a batch is given, because only batch rows
            // carry a batch number. With an empty batch, all three kinds are returned together.
            if (string.IsNullOrEmpty(batch))
            {
                var normalStocks = GetBinLocationStocksNormal(request, warehouse, binLocation, itemCode, branchId);
                var serialStocks = GetBinLocationStocksSerial(request, warehouse, binLocation, itemCode, serial, false, branchId);

                if (normalStocks != null && normalStocks.Count > 0)
                {
                    result.AddRange(BinLocationStockNormal.ToBinLocationStocks(normalStocks));
                }

                if (serialStocks != null && serialStocks.Count > 0)
                {
                    result.AddRange(BinLocationStockSerial.ToBinLocationStocks(serialStocks));
                }
            }

            if (batchStocks != null && batchStocks.Count > 0)
            {
                result.AddRange(BinLocationStockBatch.ToBinLocationStocks(batchStocks));
            }

            // The sort by warehouse, then bin code, then item mixes the three kinds into one
            // order. Rows with a null bin code come first within their warehouse under the default
            // string comparer.
            // Rows left empty by a transfer or issue are not stock any more.
            return result.Where(stock => stock.OnHandQuantity > 0 || (loadAllSerials && stock.ItemType == ItemType.Serial)).
                OrderBy(stock => stock.WarehouseCode).
                ThenBy(stock => stock.BinLocationCode).
                ThenBy(stock => stock.ItemCode).
                ToList();
        }


        /// <summary>
        /// Returns a list containing stocks for items which are managed by batches.
        /// If bin locations are activated for warehouses, stocks of those items which are assigned to a bin location are returned.
        /// If bin locations are not activated for warehouses, all stocks of batch items in the warehouses are returned.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="warehouse"></param>
        /// <param name="binLocation"></param>
        /// <param name="itemCode"></param>
        /// <param name="salesItemOnly"></param>
        /// <returns></returns>
        public List<BinLocationStockBatch> GetBinLocationStocksBatch(BLServicesBaseInterfaces.BLRequestContext request, string warehouse, string binLocation, string itemCode,
            string batch, bool salesItemOnly, int branchId = 0)
        {
            var stockSBatch = Database.BinLocationStocksBatch.Where(s =>
                (String.IsNullOrEmpty(warehouse) || s.WarehouseCode == warehouse) &&
                (String.IsNullOrEmpty(binLocation) || s.BinLocationCode == binLocation || s.BinInternalNumber == int.MinValue) &&
                (String.IsNullOrEmpty(itemCode) || s.ItemCode == itemCode) &&
                (String.IsNullOrEmpty(batch) || s.BatchNumber == batch)).
                ToList();

            // Warehouse-level rows are added only when no bin location is asked for and either no
            // warehouse is given or the given warehouse has bins off. Single throws if the
            // warehouse code is unknown or appears twice, so a non-empty warehouse must exist
            // exactly once in Database.Warehouses.
            if ((String.IsNullOrEmpty(warehouse) || !Database.Warehouses.Single(w => w.WarehouseCode == warehouse).BinActivated) && String.IsNullOrEmpty(binLocation))
            {
                // Only batch-managed warehouse items become warehouse-level batch rows. Their
                // BatchNumber is left unset, so the batch filter above does not apply to them.
                var warehouseItems = Database.WarehouseItems.Where(wi => wi.ManageBatchNumbers == true
                    && !Database.Warehouses.Single(w => w.WarehouseCode == wi.WarehouseCode).BinActivated
                    && (String.IsNullOrEmpty(warehouse) || wi.WarehouseCode == warehouse)
                    && (String.IsNullOrEmpty(itemCode) || wi.ItemCode == itemCode)).ToList();

                // The null check is extra, since ToList never returns null. An empty list just
                // adds nothing.
                if (warehouseItems != null && warehouseItems.Count > 0)
                {
                    foreach (var whItem in warehouseItems)
                    {
                        // Single throws if the warehouse item's code has no item or more than one
                        // in Database.Items.
                        var item = Database.Items.Single(i => i.ItemCode == whItem.ItemCode);
                        // Each added row stands for a whole warehouse with no bin.
                        // BinInternalNumber int.MinValue marks it, BinLocationCode is null and
                        // OnHandQuantity is the warehouse's InStock, so it can sit beside real bin
                        // rows in one list.
                        stockSBatch.Add(new BinLocationStockBatch
                        {
                            BinInternalNumber = int.MinValue,
                            BinLocationCode = null,
                            Item = item,
                            ItemCode = item.ItemCode,
                            ItemName = item.ItemName,
                            ItemType = BXMobileLMSData.ItemType.Batch,
                            OnHandQuantity = whItem.InStock,
                            WarehouseCode = whItem.WarehouseCode
                        });
                    }
                }
            }

            return (stockSBatch);
        }


        /// <summary>
        /// Returns a list containing stocks for items which are not managed by batches or serials.
        /// If bin locations are activated for warehouses, stocks of those items which are assigned to a bin location are returned.
        /// If bin locations are not activated for warehouses, all stocks of items in the warehouses are returned.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="warehouse"></param>
        /// <param name="binLocation"></param>
        /// <param name="itemCode"></param>
        /// <returns></returns>
        public List<BinLocationStockNormal> GetBinLocationStocksNormal(BLServicesBaseInterfaces.BLRequestContext request, string warehouse,
            string binLocation, string itemCode, int branchId = 0)
        {
            var stocksNormal = Database.BinLocationStocksNormal.Where(s =>
                (String.IsNullOrEmpty(warehouse) || s.WarehouseCode == warehouse) &&
                (String.IsNullOrEmpty(binLocation) || s.BinLocationCode == binLocation ||
                    s.BinInternalNumber == int.MinValue) &&
                (String.IsNullOrEmpty(itemCode) || s.ItemCode == itemCode)).
                ToList();

            if ((String.IsNullOrEmpty(warehouse) || !Database.Warehouses.Single(w => w.WarehouseCode == warehouse).BinActivated) && String.IsNullOrEmpty(binLocation))
            {
                // Normal stock here means items managed by neither batch nor serial, so each
                // warehouse item lands in exactly one of the three lists.
                // A warehouse with bins holds its stock in the bins' rows above.
                var warehouseItems = Database.WarehouseItems.Where(wi => wi.ManageBatchNumbers == false &&
                    wi.ManageSerialNumbers == false &&
                    !Database.Warehouses.Single(w => w.WarehouseCode == wi.WarehouseCode).BinActivated &&
                    (String.IsNullOrEmpty(warehouse) || wi.WarehouseCode == warehouse) &&
                    (String.IsNullOrEmpty(itemCode) || wi.ItemCode == itemCode)).ToList();

                if (warehouseItems != null && warehouseItems.Count > 0)
                {
                    foreach (var whItem in warehouseItems)
                    {
                        var item = Database.Items.Single(i => i.ItemCode == whItem.ItemCode);
                        stocksNormal.Add(new BinLocationStockNormal
                        {
                            BinInternalNumber = int.MinValue,
                            BinLocationCode = null,
                            Item = item,
                            ItemCode = item.ItemCode,
                            ItemName = item.ItemName,
                            ItemType = BXMobileLMSData.ItemType.Normal,
                            OnHandQuantity = whItem.InStock,
                            WarehouseCode = whItem.WarehouseCode
                        });
                    }
                }
            }

            return (stocksNormal);
        }


        /// <summary>
        /// Returns a list containing stocks for items which are managed by serials.
        /// If bin locations are activated for warehouses, stocks of those items which are assigned to a bin location are returned.
        /// If bin locations are not activated for warehouses, all stocks of serial items in the warehouses are returned.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="warehouse"></param>
        /// <param name="binLocation"></param>
        /// <param name="itemCode"></param>
        /// <param name="salesItemOnly"></param>
        /// <returns></returns>
        public List<BinLocationStockSerial> GetBinLocationStocksSerial(BLServicesBaseInterfaces.BLRequestContext request, string warehouse, string binLocation, string itemCode,
            string serial, bool salesItemOnly, int branchId = 0)
        {
            var stockSSerial = Database.BinLocationStocksSerial.Where(s =>
                s.OnHandQuantity > 0 &&
                (String.IsNullOrEmpty(warehouse) || s.WarehouseCode == warehouse) &&
                (String.IsNullOrEmpty(binLocation) || s.BinLocationCode == binLocation || s.BinInternalNumber == int.MinValue) &&
                (String.IsNullOrEmpty(itemCode) || s.ItemCode == itemCode) &&
                (String.IsNullOrEmpty(serial) || s.SerialNumber == serial)).
                ToList();

            if ((String.IsNullOrEmpty(warehouse) || !Database.Warehouses.Single(w => w.WarehouseCode == warehouse).BinActivated) && String.IsNullOrEmpty(binLocation) && String.IsNullOrEmpty(serial))
            {
                // Only serial-managed items are added. OnHandQuantity is the warehouse total, not
                // one row per serial, so a query for one serial number gets none of them.
                var warehouseItems = Database.WarehouseItems.Where(wi => wi.ManageSerialNumbers == true
                    && !Database.Warehouses.Single(w => w.WarehouseCode == wi.WarehouseCode).BinActivated
                    && (String.IsNullOrEmpty(warehouse) || wi.WarehouseCode == warehouse)
                    && (String.IsNullOrEmpty(itemCode) || wi.ItemCode == itemCode)).ToList();

                if (warehouseItems != null && warehouseItems.Count > 0)
                {
                    foreach (var whItem in warehouseItems)
                    {
                        var item = Database.Items.Single(i => i.ItemCode == whItem.ItemCode);
                        stockSSerial.Add(new BinLocationStockSerial
                        {
                            BinInternalNumber = int.MinValue,
                            BinLocationCode = null,
                            Item = item,
                            ItemCode = item.ItemCode,
                            ItemName = item.ItemName,
                            ItemType = BXMobileLMSData.ItemType.Serial,
                            OnHandQuantity = whItem.InStock,
                            WarehouseCode = whItem.WarehouseCode
                        });
                    }
                }
            }

            return (stockSSerial);
        }



        /// <summary>
        /// Gets the available quanitty for an item without batch.
        /// If warehouse is given, then stocks only in the warehouse are taken into account.
        /// If bin location is given, then stocks only in the bin location are taken into account.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="binInternalNumber"></param>
        /// <param name="warehouseCode"></param>
        /// <param name="itemCode"></param>
        /// <returns></returns>
        public decimal GetAvailableNormalStockQuantity(BLServicesBaseInterfaces.BLRequestContext request, int binInternalNumber, string warehouseCode, string itemCode, int branchId = 0)
        {
            decimal result = 0M;

            // Any bin number below 1, including the int.MinValue marker, means "no bin". The total
            // then covers warehouse stock, and if warehouseCode is empty it covers every
            // warehouse. For example, 5 in one warehouse plus 3 in another gives 8.
            if (binInternalNumber < 1)
            {
                // Item flags come from Database.Items rather than the warehouse row. Single throws
                // if a warehouse item has no matching item or more than one. Rows with InStock of
                // zero or less are skipped, so negative stock never reduces the total.
                var warehouseItems = Database.WarehouseItems.Where(wi => Database.Items.Single(it => it.ItemCode == wi.ItemCode).ManageBatchNumbers == false &&
                        Database.Items.Single(it => it.ItemCode == wi.ItemCode).ManageSerialNumbers == false &&
                        wi.InStock > 0M && (String.IsNullOrEmpty(warehouseCode) || wi.WarehouseCode == warehouseCode) &&
                        (String.IsNullOrEmpty(itemCode) || wi.ItemCode == itemCode)).
                        OrderBy(i => i.WarehouseCode).ThenBy(i => i.ItemCode).
                        ToList();

                // With no matching rows the total is 0 rather than an error.
                if (warehouseItems == null || warehouseItems.Count < 1)
                {
                    return 0;
                }

                foreach (var wi in warehouseItems)
                {
                    result += wi.InStock;
                }

                return (result);
            }

            // A real bin needs an exact match on item, warehouse and bin. A null or empty itemCode
            // or warehouseCode here matches nothing and gives 0.
            var stocks = Database.BinLocationStocksNormal.Where(s => s.ItemCode == itemCode &&
                        s.WarehouseCode == warehouseCode && s.BinInternalNumber == binInternalNumber).
                        ToList();

            foreach (var s in stocks)
            {
                result += s.OnHandQuantity;
            }

            return (result);
        }

        /// <summary>
        /// Gets the available quanitty for a batch.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="binInternalNumber"></param>
        /// <param name="warehouseCode"></param>
        /// <param name="itemCode"></param>
        /// <param name="batchNumber"></param>
        /// <returns></returns>
        public decimal GetAvailableBatchStockQuantity(BLServicesBaseInterfaces.BLRequestContext request, int binInternalNumber, string warehouseCode, string itemCode, string batchNumber, int branchId = 0)
        {
            decimal result = 0M;

            // A bin number below 1 means "no bin": the whole warehouse counts. An empty
            // batchNumber sums every batch of the item. For example, batches of 2 and 4 give 6.
            var stocks = Database.BinLocationStocksBatch.Where(s => s.ItemCode == itemCode && s.WarehouseCode == warehouseCode &&
                        (binInternalNumber < 1 || s.BinInternalNumber == binInternalNumber) && (String.IsNullOrEmpty(batchNumber) || s.BatchNumber == batchNumber)).
                        ToList();

            foreach (var s in stocks)
            {
                result += s.OnHandQuantity;
            }

            return (result);
        }


        /// <summary>
        /// Gets the available quanitty for a serial.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="binInternalNumber"></param>
        /// <param name="warehouseCode"></param>
        /// <param name="itemCode"></param>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public decimal GetAvailableSerialStockQuantity(BLServicesBaseInterfaces.BLRequestContext request, int binInternalNumber, string warehouseCode, string itemCode, string serialNumber, int branchId = 0)
        {
            decimal result = 0M;

            // As with batches, a bin number below 1 counts the whole warehouse. An empty
            // serialNumber sums every serial of the item, so the result counts serial units
            // rather than checking one serial.
            var stocks = Database.BinLocationStocksSerial.Where(s => s.ItemCode == itemCode && s.WarehouseCode == warehouseCode &&
                        (binInternalNumber < 1 || s.BinInternalNumber == binInternalNumber) && (String.IsNullOrEmpty(serialNumber) || s.SerialNumber == serialNumber)).
                        ToList();

            foreach (var s in stocks)
            {
                result += s.OnHandQuantity;
            }

            return (result);
        }


        public decimal GetPreparedNormalStockQuantity(BLRequestContext request, int binInternalNumber, string warehouseCode, string itemCode, int excludeDocEntry, int excludeDocLine, int excludeDocType)
        {
            // With no mobile transaction store loaded, nothing is counted as set aside.
            if (Database.MobileTransactionEntries == null)
            {
                return 0;
            }

            // The list is extended with Add, so it is assumed to be a list this call may change.
            // Warehouse documents count as outgoing here as well as the outgoing stock types.
            List<VVDocumentType.VVDocumentTypeEnum> docTypes = BXMobileLMSClient.Demo.LMSDemoDB.GetOutgoingStockDocumentTypes();
            docTypes.Add(VVDocumentType.VVDocumentTypeEnum.Warehouse);

            // Only entries still in Preparation or FinishedNotApproved count as set aside. For
            // example, two open picking entries of 3 and 2 give 5. Single throws if an entry's
            // LineCode has no transaction line or more than one. Entries with a batch or serial
            // are left out so they are not counted twice against normal stock.
            return Database.MobileTransactionEntries.Where(e => e.ItemCode == itemCode &&
                                                              String.IsNullOrEmpty(e.BatchNumber) &&
                                                              String.IsNullOrEmpty(e.SerialNumber) &&
                                                              (binInternalNumber < 1 || e.BinCodeInternalNumber == binInternalNumber) &&
                                                              docTypes.Contains(e.DocType) &&
                                                              (e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess ||
                                                                e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open) &&
                                                              Database.MobileTransactionLines.Single(l => l.Code == e.LineCode).WHCode == warehouseCode
                                                             ).
                                                   Select(e => e.Quantity).
                                                   Sum();
        }


        public decimal GetPreparedBatchStockQuantity(BLRequestContext request, int binInternalNumber, string warehouseCode, string itemCode, string batchNumber, int excludeDocEntry, int excludeDocLine, int excludeDocType)
        {
            if (Database.MobileTransactionEntries == null)
            {
                return 0;
            }

            List<VVDocumentType.VVDocumentTypeEnum> docTypes = BXMobileLMSClient.Demo.LMSDemoDB.GetOutgoingStockDocumentTypes();
            docTypes.Add(VVDocumentType.VVDocumentTypeEnum.Warehouse);

            // The batch number is compared with ==, so null and empty are different values here,
            // unlike in the other filters. The warehouse comes from the transaction line, not from
            // the entry.
            return Database.MobileTransactionEntries.Where(e => e.ItemCode == itemCode && e.BatchNumber == batchNumber &&
                                                              String.IsNullOrEmpty(e.SerialNumber) &&
                                                              (binInternalNumber < 1 || e.BinCodeInternalNumber == binInternalNumber) &&
                                                              docTypes.Contains(e.DocType) &&
                                                              (e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess ||
                                                                e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open) &&
                                                              Database.MobileTransactionLines.Single(l => l.Code == e.LineCode).WHCode == warehouseCode
                                                             ).
                                                   Select(e => e.Quantity).
                                                   Sum();
        }


        public bool IsPreparedSerialStock(BLRequestContext request, string itemCode, string serialNumber)
        {
            if (Database.MobileTransactionEntries == null)
            {
                return false;
            }

            List<VVDocumentType.VVDocumentTypeEnum> docTypes = BXMobileLMSClient.Demo.LMSDemoDB.GetOutgoingStockDocumentTypes();
            docTypes.Add(VVDocumentType.VVDocumentTypeEnum.Warehouse);

            // A serial counts as set aside if at least one open outgoing entry holds it in any
            // warehouse or bin, because neither is filtered here.
            return Database.MobileTransactionEntries.Count(e => e.ItemCode == itemCode &&
                                                              String.IsNullOrEmpty(e.BatchNumber) &&
                                                              (e.SerialNumber == serialNumber) &&
                                                              docTypes.Contains(e.DocType) &&
                                                              (e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess ||
                                                                e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open)
                                                             ) > 0;
        }

        /// <summary>
        /// Demo mode keeps no allocations. An empty dictionary means nothing is allocated, and it
        /// is never null.
        /// </summary>
        public Dictionary<int, decimal> GetAllocatedBatchStocks(BLRequestContext request, string warehouseCode, string itemCode, int sysNumber, int excludeDocEntry, int excludeDocLine, int excludeDocType)
        {
            return new Dictionary<int, decimal>();
        }


        public Dictionary<int, decimal> GetAllocatedSerialStocks(BLRequestContext request, string warehouseCode, string itemCode, int sysNumber, int excludeDocEntry, int excludeDocLine, int excludeDocType)
        {
            return new Dictionary<int, decimal>();
        }

        /// <summary>
        /// The serials and batches the line of the document of that type was made out for; an
        /// empty list when it has none.
        /// </summary>
        public List<DocLineAllocation> GetAllocationsForDocLine(BLRequestContext request, int docEntry, int docLine, int docType, string itemCode, string warehouseCode, int branchId = 0)
        {
            List<DocLineAllocation> allocations;
            if (!Database.DocLineAllocations.TryGetValue(docType, out allocations))
                return new List<DocLineAllocation>();
            return allocations.Where(a => a.BaseDocEntry == docEntry && a.BaseDocLineNumber == docLine && a.ItemCode == itemCode && (string.IsNullOrEmpty(warehouseCode) || a.WarehouseCode == warehouseCode)).ToList();
        }
    }
}
