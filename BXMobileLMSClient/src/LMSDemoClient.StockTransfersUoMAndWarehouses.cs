/*
 * Books stock transfers against the in-memory demo data in Database and serves lookups of units of
 * measure, unit groups, warehouses and production orders. PostStockTransfers walks each requested
 * head, then its lines, then each line's entries. For every entry it takes the quantity out of the
 * source warehouse and puts it into the destination warehouse, changing the stored rows in place.
 * Warehouses with bins activated use bin-level batch, serial or plain rows, and other warehouses
 * use warehouse-item totals. A head is marked processed once all its entries are applied. Each
 * lookup first checks its collection for null and then returns null or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BXMobileLMSClient.Demo;
using BXMobileLMSServices;
using BXMobileLMSData;
using static BXMobileLMSClient.Demo.LMSDemoDB;
using BLServicesBaseInterfaces;

namespace BXMobileLMSClient
{
    public partial class LMSDemoClient : BxServiceClientLib.BxServiceClientBase, BXMobileLMSServices.ILMSServices
    {
        //Methods
        #region Public Methods

        //Business

        #region Inventory Transfer Methods
        public List<int> PostStockTransfers(BLRequestContext bLRequestContext, List<string> headCodes, int empID, bool isDraft, List<DetailedMobileLogData> logDataList, 
            Dictionary<string, object> userFields)
        {
            List<int> docNums = new List<int>();

            // Heads come back in Database order, not headCodes order. Codes with no matching head
            // are skipped without error, and a code listed twice still yields each head only once.
            List<MobileTransactionHead> heads = Database.MobileTransactionHeads.Where(l => headCodes.Contains(l.Code)).ToList();

            // These holders are declared once and reassigned for every entry; each value only
            // matters within the branch that sets it.
            Item item;
            BinLocationStockBatch stockBatch;
            BinLocationStockSerial stockSerial;
            BinLocationStockNormal stockNormal;
            WarehouseItem whItem;
            foreach (MobileTransactionHead head in heads)
            {
                if (head != null)
                {
                    // Lines belong to a head through HeadCode, and entries belong to a line
                    // through LineCode, giving the head → line → entry walk below.
                    List<MobileTransactionLine> lines = Database.MobileTransactionLines.Where(l => l.HeadCode == head.Code).ToList();
                    foreach (MobileTransactionLine line in lines)
                    {
                        List<MobileTransactionEntry> entries = Database.MobileTransactionEntries.Where(l => l.LineCode == line.Code).ToList();
                        foreach (MobileTransactionEntry entry in entries)
                        {
                            // The item's ManageBatchNumbers and ManageSerialNumbers flags pick the
                            // kind of stock row on both the source and destination side. If no
                            // item matches, item is null and reading those flags throws.
                            item = Database.Items.FirstOrDefault(i => i.ItemCode == entry.ItemCode);
                            //Remove from BasketWH
                            if (Database.Warehouses.Single(w => w.WarehouseCode == line.WHCode).BinActivated)
                            {
                                //BinActivated
                                if (item.ManageBatchNumbers)
                                {
                                    // Single on the warehouse above throws unless exactly one
                                    // warehouse has the code. First here throws unless a source
                                    // row exists for this bin, item and batch. The subtraction has
                                    // no lower bound: 3 on hand minus a quantity of 5 leaves -2.
                                    stockBatch = Database.BinLocationStocksBatch.First(s => s.BinInternalNumber == entry.BinCodeInternalNumber && s.ItemCode == entry.ItemCode && s.BatchNumber == entry.BatchNumber);
                                    stockBatch.OnHandQuantity -= entry.Quantity;
                                }
                                else if (item.ManageSerialNumbers)
                                {
                                    // Serial rows are matched by bin, item and serial number, and
                                    // the entry's quantity is subtracted just as for batches.
                                    stockSerial = Database.BinLocationStocksSerial.First(s => s.BinInternalNumber == entry.BinCodeInternalNumber && s.ItemCode == entry.ItemCode && s.SerialNumber == entry.SerialNumber);
                                    stockSerial.OnHandQuantity -= entry.Quantity;
                                }
                                else
                                {
                                    // Plain rows are matched by bin and item only, since such
                                    // items have no batch or serial number.
                                    stockNormal = Database.BinLocationStocksNormal.First(s => s.BinInternalNumber == entry.BinCodeInternalNumber && s.ItemCode == entry.ItemCode);
                                    stockNormal.OnHandQuantity -= entry.Quantity;
                                }
                            }
                            else
                            {
                                //No BinActivated
                                Database.WarehouseItems.First(w => w.WarehouseCode == line.WHCode && w.ItemCode == line.ItemCode).InStock -= entry.Quantity;
                            }

                            //Add to DestinationWH
                            if (Database.Warehouses.Single(w => w.WarehouseCode == line.ToWHCode).BinActivated)
                            {
                                //BinActivated
                                if (item.ManageBatchNumbers)
                                {
                                    // The destination uses the entry's To bin number.
                                    // FirstOrDefault is used here, not First, because the
                                    // destination row may not exist yet.
                                    stockBatch = Database.BinLocationStocksBatch.FirstOrDefault(s => s.BinInternalNumber == entry.ToBinCodeInternalNumber && s.ItemCode == entry.ItemCode && s.BatchNumber == entry.BatchNumber);
                                    // Example: moving 5 units of a batch into a bin that already
                                    // holds 7 of it leaves 12. With no row yet, a new row is added
                                    // holding 5. Its BatchInternalNumber is the AbsEntry of the
                                    // matching Batches record, or the default value if none
                                    // matches.
                                    if (stockBatch != null)
                                    {
                                        // Update already existing entry:
                                        stockBatch.OnHandQuantity += entry.Quantity;
                                    }
                                    else
                                    {
                                        // Create new entry:
                                        Database.BinLocationStocksBatch.Add(new BinLocationStockBatch()
                                        {
                                            BatchNumber = entry.BatchNumber,
                                            BatchInternalNumber = Database.Batches.Where(x => x.ItemCode == entry.ItemCode && x.BatchNumber == entry.BatchNumber).Select(x => x.AbsEntry).FirstOrDefault(),
                                            BinInternalNumber = entry.ToBinCodeInternalNumber,
                                            BinLocationCode = entry.ToBinCode,
                                            Item = item,
                                            ItemCode = item.ItemCode,
                                            ItemName = item.ItemName,
                                            ItemType = ItemType.Batch,
                                            OnHandQuantity = entry.Quantity,
                                            UoM = entry.UoMCode,
                                            UoMEntry = entry.UoMAbsEntry,
                                            WarehouseCode = line.ToWHCode
                                        });
                                    }

                                }
                                else if (item.ManageSerialNumbers)
                                {
                                    // Serial rows at the destination are matched by To bin, item
                                    // and serial number.
                                    stockSerial = Database.BinLocationStocksSerial.FirstOrDefault(s => s.BinInternalNumber == entry.ToBinCodeInternalNumber && s.ItemCode == entry.ItemCode && s.SerialNumber == entry.SerialNumber);
                                    // A missing row is created with the entry's quantity.
                                    // SerialInterNumber is taken from the matching Serials
                                    // record's SystemSerialNumber, or the default value when there
                                    // is none.
                                    if (stockSerial != null)
                                    {
                                        // Update already existing entry:
                                        stockSerial.OnHandQuantity += entry.Quantity;
                                    }
                                    else
                                    {
                                        // Create new entry:
                                        Database.BinLocationStocksSerial.Add(new BinLocationStockSerial()
                                        {
                                            BinInternalNumber = entry.ToBinCodeInternalNumber,
                                            BinLocationCode = entry.ToBinCode,
                                            Item = item,
                                            ItemCode = item.ItemCode,
                                            ItemName = item.ItemName,
                                            ItemType = ItemType.Serial,
                                            OnHandQuantity = entry.Quantity,
                                            SerialNumber = entry.SerialNumber,
                                            SerialInterNumber = Database.Serials.Where(x => x.ItemCode == entry.ItemCode && x.SerialNumber == entry.SerialNumber).Select(x => x.SystemSerialNumber).FirstOrDefault(),
                                            UoM = entry.UoMCode,
                                            UoMEntry = entry.UoMAbsEntry,
                                            WarehouseCode = line.ToWHCode
                                        });
                                    }
                                }
                                else
                                {
                                    // Plain rows at the destination are matched by To bin and item
                                    // only.
                                    stockNormal = Database.BinLocationStocksNormal.FirstOrDefault(s => s.BinInternalNumber == entry.ToBinCodeInternalNumber && s.ItemCode == entry.ItemCode);
                                    // An existing row gains the quantity. Otherwise a new plain
                                    // row is created with the entry's UoM and the destination
                                    // warehouse code.
                                    if (stockNormal != null)
                                    {
                                        // Update already existing entry:
                                        stockNormal.OnHandQuantity += entry.Quantity;
                                    }
                                    else
                                    {
                                        // Create new entry:
                                        Database.BinLocationStocksNormal.Add(new BinLocationStockNormal()
                                        {
                                            BinInternalNumber = entry.ToBinCodeInternalNumber,
                                            BinLocationCode = entry.ToBinCode,
                                            Item = item,
                                            ItemCode = item.ItemCode,
                                            ItemName = item.ItemName,
                                            ItemType = ItemType.Normal,
                                            OnHandQuantity = entry.Quantity,
                                            UoM = entry.UoMCode,
                                            UoMEntry = entry.UoMAbsEntry,
                                            WarehouseCode = line.ToWHCode
                                        });
                                    }
                                }
                            }
                            else
                            {
                                //No BinActivated
                                whItem = Database.WarehouseItems.FirstOrDefault(w => w.WarehouseCode == line.ToWHCode && w.ItemCode == line.ItemCode);
                                // A warehouse without bins keeps one total per item. A missing
                                // total is created from the entry quantity, and it copies the
                                // item's batch and serial flags.
                                if (whItem != null)
                                {
                                    // Update entry:
                                    whItem.InStock += entry.Quantity;
                                }
                                else
                                {
                                    // Create new entry:
                                    Database.WarehouseItems.Add(new WarehouseItem()
                                    {
                                        InStock = entry.Quantity,
                                        ItemCode = entry.ItemCode,
                                        ManageBatchNumbers = item.ManageBatchNumbers,
                                        ManageSerialNumbers = item.ManageSerialNumbers,
                                        WarehouseCode = line.ToWHCode
                                    });
                                }
                            }
                        }
                    }
                    // Marking happens only after every entry of the head has been applied. If an
                    // exception is thrown partway through, changes already made stay in Database
                    // and the head is left unmarked.
                    LMSDemoDB.Me.SetHeadAndChildrenToProcessed(head);
                }
            }

            return docNums;
        }
        #endregion //Inventory Transfer Methods

        /// <summary>
        /// The transfers prepared for sales orders are booked like other stock transfers.
        /// </summary>
        public List<int> PostStockTransfersForSalesOrders(BLRequestContext bLRequestContext, List<string> headCodes, int empID, Dictionary<string, object> userFields, int branchId)
        {
            // Passes false for the draft flag and null for the log data, and hands branchId on as
            // an extra argument.
            return PostStockTransfers(bLRequestContext, headCodes, empID, false, null, userFields, branchId);
        }

        public UoM GetUoM(BLRequestContext request, int uomEntry)
        {
            // A null UoM collection gives null, the same as an unknown entry.
            if (Database.UoMs == null)
            {
                return null;
            }

            // SingleOrDefault gives null when no UoM has this AbsEntry and throws if more than one
            // has it.
            return Database.UoMs.SingleOrDefault(u => u.AbsEntry == uomEntry);
        }

        public UoMGroup GetUoMGroup(BLRequestContext request, int uomGroupEntry)
        {
            if (Database.UoMGroups == null)
            {
                return null;
            }

            // Groups are matched on AbsEntry alone. No match gives null, and duplicate entries
            // throw.
            return Database.UoMGroups.SingleOrDefault(u => u.AbsEntry == uomGroupEntry);
        }

        public List<UoMGroupDetails> GetUoMGroupDetailsList(BLRequestContext request, int uomGroupEntry)
        {
            if (Database.UoMGroupDetails == null)
            {
                // Callers get an empty list, never null, whether the collection is missing or the
                // group has no details.
                return new List<UoMGroupDetails>();
            }

            // Gives every detail row of the group, in stored order.
            return Database.UoMGroupDetails.Where(u => u.UoMGroupAbsEntry == uomGroupEntry).ToList();
        }

        public UoMGroupDetails GetUoMGroupDetails(BLRequestContext request, int uomGroupEntry, string uomCode)
        {
            if (Database.UoMGroupDetails == null)
            {
                return null;
            }

            // A detail is picked by group and unit code together, so the same code may appear in
            // other groups without conflict.
            return Database.UoMGroupDetails.SingleOrDefault(u => u.UoMGroupAbsEntry == uomGroupEntry && u.UoMCode == uomCode);
        }

        public UoMGroupDetails GetUoMGroupDetailsByUoM(BLRequestContext request, int uomAbsEntry)
        {
            if (Database.UoMGroupDetails == null)
            {
                return null;
            }

            // This match uses the UoM AbsEntry across all groups. A unit listed in more than one
            // group makes SingleOrDefault throw.
            return Database.UoMGroupDetails.SingleOrDefault(u => u.UoMAbsEntry == uomAbsEntry);
        }

        public Warehouse GetWarehouse(BLRequestContext request, string warehouseCode, int branchId)
        {
            if (Database.Warehouses == null)
            {
                return null;
            }

            // The warehouse is matched by code only. An unknown code gives null, and a duplicate
            // code throws.
            return Database.Warehouses.SingleOrDefault(w => w.WarehouseCode == warehouseCode);
        }

        public List<Warehouse> GetWarehouses(BLRequestContext request, int branchId)
        {
            if (Database.Warehouses == null)
            {
                return new List<Warehouse>();
            }

            // The stored list itself is returned, not a copy, so changes a caller makes to it
            // change Database.Warehouses.
            return Database.Warehouses;
        }

        public ProductionOrder GetProductionOrder(BLRequestContext request, int docNumber)
        {
            if (Database.ProductionOrders == null)
            {
                return null;
            }

            // The order is matched by DocNumber. No match gives null, and a repeated number
            // throws.
            return Database.ProductionOrders.SingleOrDefault(o => o.DocNumber == docNumber);
        }

        #endregion Public Methods
    }
}
