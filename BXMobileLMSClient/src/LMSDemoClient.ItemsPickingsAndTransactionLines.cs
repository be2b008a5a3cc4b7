/*
 * In-memory demo implementation of part of ILMSServices, where every call reads and changes the
 * collections of the shared Database. Inventory counts stored in MobileCountings are either
 * deleted or, when a bin is finished, written into stock: as a stock change for warehouses without
 * bins, or as bin stock rows keyed by batch, serial or item. Items are looked up by code, barcode
 * or name fragment. Mobile pickings are merged into stored entries and then posted against the
 * pick list, its line and its SBB row, and each posted entry is marked synchronized. A transaction
 * is prepared in a fixed order: head first, then one line per parameter, then entry rows, then the
 * head's derived fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLServicesBaseInterfaces;
using static BXMobileLMSClient.Demo.LMSDemoDB;
using BXMobileLMSData;
using BxServiceClientLib;
using BXMobileLMSServices;

namespace BXMobileLMSClient
{
    public partial class LMSDemoClient : BxServiceClientBase, ILMSServices
    {
        /// <summary>
        /// Finishes one user's counting of a document in a warehouse and bin by writing each
        /// selected count into stock. All stock changes happen inside this call, and there is no
        /// undo.
        /// </summary>
        public bool FinishCountingForBinCode(BLRequestContext request, string warehouseCode, string binCode, int docEntry, int userID, int branchId)
        {
            // An entry is selected only when its warehouse, document entry and user all match as
            // well. ToList fixes the selection, so the sums below all read from the same set.
            List<InventoryCountingParameters> countings = Database.MobileCountings.Where(cnt =>
                                                                                {
                                                                                    // A binCode closes that bin's entries; an empty or
                                                                                    // null one closes the entries without a bin.
                                                                                    if (cnt.BinCode != binCode && !string.IsNullOrEmpty(binCode))
                                                                                    {
                                                                                        return false;
                                                                                    }
                                                                                    if (!string.IsNullOrEmpty(cnt.BinCode) && string.IsNullOrEmpty(binCode))
                                                                                    {
                                                                                        return false;
                                                                                    }
                                                                                    if (cnt.WarehouseCode != warehouseCode)
                                                                                    {
                                                                                        return false;
                                                                                    }
                                                                                    if (cnt.DocEntry != docEntry)
                                                                                    {
                                                                                        return false;
                                                                                    }
                                                                                    if (cnt.UserID != userID)
                                                                                    {
                                                                                        return false;
                                                                                    }
                                                                                    return true;
                                                                                }).ToList();

            // The path for each counting depends on whether its warehouse uses bins. Single throws
            // if the counting's warehouse code has no warehouse, or has more than one.
            foreach (var counting in countings)
            {
                // A warehouse without bins keeps one stock figure per item, which the item's counts
                // there replace together.
                if (!Database.Warehouses.Single(w => w.WarehouseCode == counting.WarehouseCode).BinActivated)
                {
                    // With no stock row for the item in this warehouse, the current stock counts
                    // as 0.
                    WarehouseItem warehouseItem = Database.WarehouseItems.FirstOrDefault(w => w.WarehouseCode == counting.WarehouseCode && w.ItemCode == counting.ItemCode);
                    // The delta is all selected counts of this item minus current stock. For
                    // example, counts of 3 and 4 with InStock 5 give ChangeStock +2, and a count
                    // of 2 gives -3. The delta is computed again for every counting of the item.
                    ChangeStock(counting.ItemCode, counting.WarehouseCode, counting.BinInternalNumber, counting.BinCode, counting.BatchNumber, counting.SerialNumber, countings.Where(c => c.ItemCode == counting.ItemCode).Sum(c => c.CountedQuantity) - (warehouseItem == null ? 0 : warehouseItem.InStock));
                    continue;
                }
                // Batch management is checked before serial management, so an item flagged for
                // both is handled as batch. First throws if the item code is unknown.
                if (Database.Items.First(i => i.ItemCode == counting.ItemCode).ManageBatchNumbers)
                {
                    // Atualiza quantidade da localização
                    var existingLocationStockBatch = Database.BinLocationStocksBatch.FirstOrDefault(bls => bls.BatchNumber == counting.BatchNumber && bls.BinInternalNumber == counting.BinInternalNumber && bls.WarehouseCode == counting.WarehouseCode);
                    // Batch rows are found by batch number, bin and warehouse, not by item code. A
                    // found row takes the counted quantity in place of its old value; the quantity
                    // is not added.
                    if (existingLocationStockBatch != null)
                    {
                        existingLocationStockBatch.OnHandQuantity = counting.CountedQuantity;
                    }
                    else
                    {
                        // A count for a batch that has no row yet in the bin creates that row. Its
                        // names come from the item record, and its bin code comes from the
                        // counting.
                        var item = Database.Items.First(i => i.ItemCode == counting.ItemCode);
                        Database.BinLocationStocksBatch.Add(new BinLocationStockBatch
                        {
                            BatchNumber = counting.BatchNumber,
                            BinInternalNumber = counting.BinInternalNumber,
                            BinLocationCode = counting.BinCode,
                            Item = item,
                            ItemCode = item.ItemCode,
                            ItemName = item.ItemName,
                            ItemType = ItemType.Batch,
                            OnHandQuantity = counting.CountedQuantity,
                            WarehouseCode = counting.WarehouseCode
                        });
                    }

                } else if (Database.Items.First(i => i.ItemCode == counting.ItemCode).ManageSerialNumbers) {
                    // Atualiza quantidade da localização
                    var existingLocationStockSerial = Database.BinLocationStocksSerial.FirstOrDefault(bls => bls.SerialNumber == counting.SerialNumber && bls.BinInternalNumber == counting.BinInternalNumber && bls.WarehouseCode == counting.WarehouseCode);
                    // Serial rows are found by serial number, bin and warehouse. A found row is
                    // overwritten with the count, and a missing one is created below.
                    if (existingLocationStockSerial != null)
                    {
                        existingLocationStockSerial.OnHandQuantity = counting.CountedQuantity;
                    }
                    else
                    {
                        var item = Database.Items.First(i => i.ItemCode == counting.ItemCode);
                        Database.BinLocationStocksSerial.Add(new BinLocationStockSerial
                        {
                            SerialNumber = counting.SerialNumber,
                            BinInternalNumber = counting.BinInternalNumber,
                            BinLocationCode = counting.BinCode,
                            Item = item,
                            ItemCode = item.ItemCode,
                            ItemName = item.ItemName,
                            ItemType = ItemType.Serial,
                            OnHandQuantity = counting.CountedQuantity,
                            WarehouseCode = counting.WarehouseCode
                        });
                    }
                } else
                {
                    // Atualiza quantidade da localização
                    var existingLocationStockNormal = Database.BinLocationStocksNormal.FirstOrDefault(bls => bls.ItemCode == counting.ItemCode && bls.BinInternalNumber == counting.BinInternalNumber && bls.WarehouseCode == counting.WarehouseCode);
                    // Rows for items without batch or serial numbers are found by item code, bin
                    // and warehouse.
                    if (existingLocationStockNormal != null)
                    {
                        existingLocationStockNormal.OnHandQuantity = counting.CountedQuantity;
                    }
                    else
                    {
                        var item = Database.Items.First(i => i.ItemCode == counting.ItemCode);
                        Database.BinLocationStocksNormal.Add(new BinLocationStockNormal
                        {
                            BinInternalNumber = counting.BinInternalNumber,
                            BinLocationCode = counting.BinCode,
                            Item = item,
                            ItemCode = item.ItemCode,
                            ItemName = item.ItemName,
                            ItemType = ItemType.Normal,
                            OnHandQuantity = counting.CountedQuantity,
                            WarehouseCode = counting.WarehouseCode
                        });
                    }
                }
            }
            // Returns true even when no counting matched.
            return true;
        }

        /// <summary>
        /// Deletes stored counting entries of one item in a document and warehouse, and reports
        /// whether anything was removed.
        /// </summary>
        public bool DeleteMobileInventoryCountingForItem(BLRequestContext blRequestContext, int docEntry, string itemCode, decimal countedQty, int binInternalNumber, string batchNumber, string serialNumber, string whCode, string uomCode, bool isQuickCounting)
        {
            var count = Database.MobileCountings.RemoveAll(c =>
            {
                if (c.DocEntry != docEntry)
                {
                    return false;
                }
                if (c.ItemCode != itemCode)
                {
                    return false;
                }
                // A bin number of 0 or less leaves the bin unchecked, so entries in any bin match.
                if (binInternalNumber > 0 && c.BinInternalNumber != binInternalNumber)
                {
                    return false;
                }
                // An empty batch or serial number leaves that field unchecked.
                if (!string.IsNullOrEmpty(batchNumber) && c.BatchNumber != batchNumber)
                {
                    return false;
                }
                if (!string.IsNullOrEmpty(serialNumber) && c.SerialNumber != serialNumber)
                {
                    return false;
                }
                if (c.WarehouseCode != whCode)
                {
                    return false;
                }
                // In quick counting the quantity and unit are ignored, so every entry of the item
                // that matches the other fields is removed. Otherwise only entries with exactly
                // this quantity and unit are removed.
                if (!isQuickCounting)
                {
                    if (c.CountedQuantity != countedQty)
                    {
                        return false;
                    }
                    if (c.UoM != uomCode)
                    {
                        return false;
                    }
                }
                return true;
            });
            // RemoveAll returns the number removed, so true means at least one entry was deleted.
            return count > 0;
        }

        /// <summary>
        /// Returns the one item whose code, or one of whose barcodes, equals the given code.
        /// Returns null when nothing matches or when there is no item list.
        /// </summary>
        public Item GetItem(BLRequestContext request, string code)
        {
            if(Database.Items == null)
                return null;
#pragma warning disable S3626 // Jump statements should not be redundant
            // Items with null BarCodes are still matched by code, because ?. turns their barcode
            // test into null. SingleOrDefault throws when more than one item matches, for example
            // when the code is one item's code and another item's barcode.
            var item = (from i in Database.Items where i.ItemCode == code || i.BarCodes?.FirstOrDefault(b => b.BarCodeCode == code) != null select i).SingleOrDefault();
#pragma warning restore S3626 // Jump statements should not be redundant
            // The stored item gets an empty barcode list in place of null, so callers can
            // enumerate it directly.
            if (item != null && item.BarCodes == null)
            {
                item.BarCodes = new List<BarCode>();
            }

            return item;
        }

        /// <summary>
        /// Returns the items whose code or any barcode appears in the list. Code matches come
        /// first, then barcode matches, each group in database order.
        /// </summary>
        public List<Item> QueryItems(BLRequestContext request, List<string> itemCodesOrBarCodes)
        {
            if (Database.Items == null)
                return new List<Item>();

#pragma warning disable S3626 // Jump statements should not be redundant
            // Items matched by their own item code.
            var items = (from i in Database.Items where itemCodesOrBarCodes.Contains(i.ItemCode) select i).ToList();
            // Items matched by one of their barcodes; items with null BarCodes are skipped.
            var itemsForBarcodes = (from i in Database.Items where i.BarCodes != null && i.BarCodes.Any(b => itemCodesOrBarCodes.Contains(b.BarCodeCode)) select i).ToList();
#pragma warning restore S3626 // Jump statements should not be redundant
            foreach (var item in itemsForBarcodes)
            {
                // An item found both ways is kept once. For example, if "A1" is the code of item
                // A1 and "123" is one of its barcodes, the list ["A1","123"] returns A1 once.
                if (items.All(i => i.ItemCode != item.ItemCode))
                {
                    items.Add(item);
                }
            }

            items.ForEach(i =>
            {
            });
            return items;
        }

        /// <summary>
        /// Case-insensitive substring search on code or name through ToLower. For example, "ab"
        /// finds an item coded "XAB1". An empty search matches every item.
        /// </summary>
        public List<Item> GetItemsByCodeOrNamePart(BLRequestContext request, string search)
        {
            if (Database.Items == null)
                return new List<Item>();

            return Database.Items.Where(i => i.ItemCode.ToLower().Contains(search.ToLower()) || i.ItemName.ToLower().Contains(search.ToLower())).ToList();
        }

        /// <summary>
        /// Returns the stored pickings of one pick list line, optionally only those not yet
        /// synchronized. Item name and batch/serial flags are filled in from the item records.
        /// </summary>
        public List<MobilePickingParameters> GetMobilePickings(BLRequestContext request, int pickListAbsEntry, int pickListLineNumber, bool nonSyncedOnly)
        {
            if (Database.MobilePickings == null)
                return new List<MobilePickingParameters>();

            // With nonSyncedOnly false, every entry of the line is returned; with true, only
            // entries with IsSynchronized false.
            var pickings = Database.MobilePickings.Where(p => p.PickListAbsEntry == pickListAbsEntry && p.PickListLineNumber == pickListLineNumber && (nonSyncedOnly == false || nonSyncedOnly && p.IsSynchronized == false)).ToList();
            foreach(var mobPick in pickings)
            {
                // Single throws if a picking's item code is unknown or duplicated.
                Item item = Database.Items.Single(i => i.ItemCode == mobPick.ItemCode);
                mobPick.ItemName = item.ItemName;
                mobPick.ManageBatchNumbers = item.ManageBatchNumbers;
                mobPick.ManageSerialNumbers = item.ManageSerialNumbers;
            }
            return pickings;
        }

        /// <summary>
        /// Merges incoming picks into the stored pickings of a pick list line, then simulates
        /// posting every unsent entry of that line. Posting lowers released quantities, raises
        /// picked quantities and sets Picked statuses.
        /// </summary>
        public bool SetAndPostMobilePickings(BLRequestContext request, List<MobilePickingParameters> mobilePickingParams, int pickListAbsEntry, int pickListLineNumber, int pickListSBBLineNumber, int empID, Dictionary<string, object> userFields, int branchId)
        {
            // The merge targets are taken before the loop. A pick added in this call is therefore
            // never a target, and two incoming picks with the same key become two entries.
            var existing = new List<MobilePickingParameters>();
            if (Database.MobilePickings != null)
            {
                existing = Database.MobilePickings.Where(p => p.PickListAbsEntry == pickListAbsEntry && p.PickListLineNumber == pickListLineNumber).ToList();
            }
            // No picks (null) only posts what is stored and not yet sent.
            foreach (var pick in mobilePickingParams ?? new List<MobilePickingParameters>())
            {
                // An empty batch or serial number on the incoming pick matches any stored batch or
                // serial, so an unqualified pick merges into the first unsent stored entry of that
                // item, warehouse and bin; a sent entry is counted already and is not added again.
                var exists = existing.FirstOrDefault(e => !e.IsSynchronized && e.ItemCode == pick.ItemCode && e.WarehouseCode == pick.WarehouseCode && e.BinInternalNumber == pick.BinInternalNumber && (pick.BatchNumber == "" || pick.BatchNumber == e.BatchNumber) && (pick.SerialNumber == "" || pick.SerialNumber == e.SerialNumber));
                // A pick with no unsent stored match becomes a new, unsent and not-failed entry.
                if (exists == null)
                {
                    // Only the posting and location fields are copied. Item name and batch/serial
                    // flags are filled in by the posting loop below.
                    MobilePickingParameters mobilePicking = new MobilePickingParameters();
                    mobilePicking.BatchNumber = pick.BatchNumber;
                    mobilePicking.BinCode = pick.BinCode;
                    mobilePicking.BinInternalNumber = pick.BinInternalNumber;
                    mobilePicking.IsSynchronized = false;
                    mobilePicking.IsFailed = false;
                    mobilePicking.ItemCode = pick.ItemCode;
                    mobilePicking.PickedQuantity = pick.PickedQuantity;
                    mobilePicking.PickListAbsEntry = pick.PickListAbsEntry;
                    mobilePicking.PickListLineNumber = pick.PickListLineNumber;
                    mobilePicking.RecBatchNumber = pick.RecBatchNumber;
                    mobilePicking.RecBinCode = pick.RecBinCode;
                    mobilePicking.RecBinInternalNumber = pick.RecBinInternalNumber;
                    mobilePicking.RecSerialNumber = pick.RecSerialNumber;
                    mobilePicking.SalesOrderDocEntry = pick.SalesOrderDocEntry;
                    mobilePicking.SalesOrderLineNumber = pick.SalesOrderLineNumber;
                    mobilePicking.SerialNumber = pick.SerialNumber;
                    mobilePicking.WarehouseCode = pick.WarehouseCode;
                    Database.MobilePickings.Add(mobilePicking);
                } else
                {
                    // A failed entry absorbs the pick without adding its quantity, so the failed
                    // quantity stays as it was.
                    exists.IsSynchronized = false;
                    if (!exists.IsFailed)
                    {
                        exists.PickedQuantity += pick.PickedQuantity;
                    }
                }
            }

            if (Database.MobilePickings == null)
                return false;

            // Simular o envio ao SBO
            var pickings = Database.MobilePickings.Where(p => p.PickListAbsEntry == pickListAbsEntry && p.PickListLineNumber == pickListLineNumber).OrderBy(k => k.ItemCode).ThenBy(p => p.WarehouseCode).ToList();
            // Entries are posted sorted by item, then warehouse. Every entry of the line gets item
            // name and flags, including entries that are skipped.
            foreach (var picking in pickings)
            {
                var item = Database.Items.Single(i => i.ItemCode == picking.ItemCode);
                picking.ItemName = item.ItemName;
                picking.ManageBatchNumbers = item.ManageBatchNumbers;
                picking.ManageSerialNumbers = item.ManageSerialNumbers;
                // Entries already sent are not counted again.
                if (!picking.IsFailed && !picking.IsSynchronized)
                {
                    // The pick list and line are looked up by the method's arguments, not by the
                    // entry's own pick list fields.
                    PickList pickList = Database.PickLists.SingleOrDefault(p => p.AbsEntry == pickListAbsEntry);
                    PickListLine pickListLine = Database.PickListLines.SingleOrDefault(l => l.AbsEntry == pickListAbsEntry && l.LineNumber == pickListLineNumber);
                    // The SBB row is the row PK2LineNum of the picked line; a merged serial row (-1)
                    // stands for the line's rows, of which the picked serial's is taken.
                    PickListLineSerBatBin pickListLineSBB = Database.PickListLineSBBs.FirstOrDefault(s => s.AbsEntry == pickListAbsEntry && s.LineNumber == pickListLineNumber && (s.PK2LineNum == pickListSBBLineNumber || pickListSBBLineNumber == -1 && s.SerialNumber == picking.SerialNumber));
                    // Para SBB (serial, batches, bin locations)
                    if (pickListLineSBB != null)
                    {
                        // Each posted quantity moves from released to picked. For example,
                        // released 10 and a pick of 4 give released 6 and picked 4. A later pick
                        // of 6 brings released to 0 and marks the row Picked.
                        pickListLineSBB.ReleasedQuantity -= picking.PickedQuantity;
                        pickListLineSBB.PickedQuantity += picking.PickedQuantity;
                        if (pickListLineSBB.ReleasedQuantity <= 0)
                        {
                            pickListLineSBB.Status = BXMobileLMSData.Enums.VVPickStatus.VVPickStatusEnum.Picked;
                        }
                    }

                    // Para Linhas (com ou sem BNS ou SNS
                    pickListLine.ReleasedQuantity -= picking.PickedQuantity;
                    pickListLine.PickedQuantity += picking.PickedQuantity;
                    // The line's quantities change for every posted entry, whether or not an SBB
                    // row was found.
                    if (pickListLine.ReleasedQuantity <= 0)
                    {
                        // The line status becomes Picked only once all of its SBB rows are
                        // Picked.
                        if (pickListLine.SerBatBins.Count(s => s.Status != BXMobileLMSData.Enums.VVPickStatus.VVPickStatusEnum.Picked) == 0)
                        {
                            pickListLine.Status = BXMobileLMSData.Enums.VVPickStatus.VVPickStatusEnum.Picked;
                        }
                    }
                    // Picking list
                    pickList.SBBLineCountOpen = pickList.Lines.Sum(l => l.SBBLineCountOpen);
                    // Marking the entry synchronized keeps a later call from posting it again.
                    // Failed entries stay unsynchronized and are never posted here.
                    picking.IsSynchronized = true;
                }
            }
            // Returns false only when there is no pickings list; otherwise it returns true, even
            // if nothing was posted.
            return true;
        }

        /// <summary>
        /// The head must exist first because lines need its code, and entry rows need the line
        /// codes. The head's derived fields are refreshed last, once the lines are in place.
        /// </summary>
        public string PrepareMobileTransactionLines(BLRequestContext request, List<MobileTransactionParameters> transactionParams)
        {
            // The first parameter alone decides the head, so an empty list throws here.
            string transHeadCode = PrepareMobileTransactionHeadRows(transactionParams[0]);
            // Besides returning the line codes, this step writes the head and line codes into each
            // parameter, and PrepareMobileTransactionEntryRows receives those parameters
            // afterwards.
            var transLinesCodes = PrepareMobileTransactionLineRows(ref transactionParams, transHeadCode);
            PrepareMobileTransactionEntryRows(transactionParams, transLinesCodes);
            // The head's line count and base document type now follow its lines.
            MobileTransactionHeads_FillTransientFields(GetHead(transHeadCode), false, false);
            return transHeadCode;
        }

        /// <summary>
        /// Finds or creates the transaction head for a parameter and returns its code. An explicit
        /// HeadCode is looked up directly; without one, the head is searched by the parameter's
        /// values.
        /// </summary>
        private string PrepareMobileTransactionHeadRows(MobileTransactionParameters p)
        {
            MobileTransactionHead head = null;
            if (!string.IsNullOrEmpty(p.HeadCode))
            {
                head = GetHead(p.HeadCode);
            } 
            else
            {
                head = GetHeadIfExistsForParams(p);
            }

            // If a given HeadCode finds no head, a new head is created with a new sequence code,
            // so the given code is not reused.
            if (head == null)
            {
                head = new MobileTransactionHead();
                // New heads take their code from the shared demo sequence, which lines also use.
                head.Code = DemoDBClass.Sequence;
                head.BusinessLogicUnitID = p.BusinessLogicUnitID;
                head.CardCode = p.CardCode;
                head.DocType = p.DocType;
                head.ExternalDocNumber = p.ExternalDocumentNumber;
                head.IsDraft = p.IsDraft;
                head.OriginatorSystem = p.OriginatorSystem;
                head.PostingDate = p.PostingDate;
                // A new head starts with no processing date, error or retries, and with status
                // Open.
                head.ProcessingDate = Util.NULL_Date;
                head.ProcessingTime = default(DateTime);
                head.ProcessingErrorMessage = null;
                head.ProcessingHasError = false;
                head.ProcessingRetryCount = 0;
                head.Ref2 = p.Ref2;
                head.Remarks = p.Remarks;
                head.TransactionStatus = BXMobileLMSData.Enums.VVTransactionStatus.VVTransactionStatusEnum.Open;
                MobileTransactionHeads_FillTransientFields(head, false, false);
                this.Database.MobileTransactionHeads.Add(head);
            }
            else
            {
                // An existing head gets the posting fields from the parameter. Its DocType, status
                // and processing state stay as they were.
                head.BusinessLogicUnitID = p.BusinessLogicUnitID;
                head.ExternalDocNumber = p.ExternalDocumentNumber;
                head.CardCode = p.CardCode;
                head.IsDraft = p.IsDraft;
                head.OriginatorSystem = p.OriginatorSystem;
                head.PostingDate = p.PostingDate;
                head.Ref2 = p.Ref2;
                head.Remarks = p.Remarks;
                MobileTransactionHeads_FillTransientFields(head, false, false);
            }
            // The folio numbers (POI and range) stay with the head that is posted.
            if (p.POI != null)
            {
                head.POI = p.POI;
                head.FolioNumberFrom = p.FolioNumberFrom;
                head.FolioNumberTo = p.FolioNumberTo;
            }
            return head.Code;
        }

        /// <summary>
        /// Finds or creates one transaction line per parameter under the head. Returns their codes
        /// in parameter order, one per parameter, so a line matched twice appears twice.
        /// </summary>
        private List<string> PrepareMobileTransactionLineRows(ref List<MobileTransactionParameters> transactionParamList, string headCode)
        {
            var linesCodes = new List<string>();
            foreach (var p in transactionParamList)
            {
                // GetLine decides whether the parameter updates a stored line of this head or
                // needs a new one.
                var existingLine = GetLine(headCode, p);
                MobileTransactionLine line;
                if (existingLine == null)
                {
                    // New lines take a sequence code, the parameter's values and status Open.
                    line = new MobileTransactionLine();
                    line.Code = DemoDBClass.Sequence;
                    line.AccountCode = p.AccountCode;
                    line.BaseDocEntry = p.BaseDocEntry;
                    line.BaseDocLine = p.BaseDocLine;
                    line.BaseCardCode = p.BaseDocCardCode;
                    line.BaseDocType = p.BaseDocType;
                    line.CloseSourceLine = p.CloseSourceLine;
                    line.Currency = p.Currency;
                    line.DistributionRuleCode = p.DistributionRuleCode;
                    line.DocType = p.DocType;
                    line.HeadCode = headCode;
                    line.ItemCode = p.ItemCode;
                    line.PriceListNumber = p.PriceListNumber;
                    line.ToWHCode = p.ToWarehouseCode;
                    line.TransactionStatus = BXMobileLMSData.Enums.VVTransactionStatus.VVTransactionStatusEnum.Open;
                    line.UnitPrice = p.UnitPrice;
                    line.WHCode = p.WarehouseCode;
                    Database.MobileTransactionLines.Add(line);
                    linesCodes.Add(line.Code);
                }
                else
                { 
                    // An existing line gets the parameter's values again, but its DocType and
                    // TransactionStatus are kept.
                    line = existingLine;
                    line.AccountCode = p.AccountCode;
                    line.BaseDocEntry = p.BaseDocEntry;
                    line.BaseDocLine = p.BaseDocLine;
                    line.BaseDocType = p.BaseDocType;
                    line.BaseCardCode = p.BaseDocCardCode;
                    line.CloseSourceLine = p.CloseSourceLine;
                    line.Currency = p.Currency;
                    line.DistributionRuleCode = p.DistributionRuleCode;
                    line.HeadCode = headCode;
                    line.ItemCode = p.ItemCode;
                    line.PriceListNumber = p.PriceListNumber;
                    line.ToWHCode = p.ToWarehouseCode;
                    line.UnitPrice = p.UnitPrice;
                    line.WHCode = p.WarehouseCode;
                    linesCodes.Add(line.Code);
                }
                // Each parameter now carries its head and line codes for the steps that follow.
                p.HeadCode = headCode;
                p.LineCode = line.Code;
            }
            // Line codes returned in parameter order.
            return linesCodes;
        }
    }
}
