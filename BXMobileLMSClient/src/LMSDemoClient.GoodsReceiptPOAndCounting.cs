/*
 * Books mobile goods receipts against purchase orders or reserve invoices in an in-memory demo
 * database, and stores and queries inventory counting entries. Receipt posting walks each open or
 * failed head, then its lines and their entries; for each entry it raises warehouse or bin stock
 * and lowers the open quantity on the base document line. Every posted head also adds one receipt
 * document whose numbers follow the last stored receipt. Counting results are saved per user and
 * document through one matching routine; the query methods read those saved counts back or mark
 * which bins already have counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLServicesBaseInterfaces;
using BxServiceClientLib;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using static BXMobileLMSClient.Demo.LMSDemoDB;
using BXMobileLMSServices;
using BxServiceCommon.Data;

namespace BXMobileLMSClient
{
    public partial class LMSDemoClient : BxServiceClientBase, ILMSServices
    {
        #region --- Purchase Orders ---

        /// <summary>
        /// Creates one receipt per qualifying head and returns their DocEntry values in the order
        /// the heads sit in the database, not in the order of headCodes; codes with no open or
        /// failed head add nothing, so an empty or unmatched list returns an empty list.
        /// </summary>
        public List<int> PostGoodsReceiptPOs(BLRequestContext request, List<string> headCodes, int empID, bool freeGRPO, Dictionary<string, object> userFields, int branchId)
        {
            List<int> docEntries = new List<int>();
            // Only heads whose status is Open or Error are taken, and each head appears once even
            // when its code repeats in headCodes.
            List<MobileTransactionHead> receiptHeads = Database.MobileTransactionHeads.Where(h => headCodes.Contains(h.Code) && (h.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open || h.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Error)).ToList();

            GoodsReceiptPO grpo;
            foreach (MobileTransactionHead head in receiptHeads)
            {
                if (head == null)
                {
                    continue;
                }

                grpo = new GoodsReceiptPO();
                grpo.Cancelled = false;
                grpo.CardCode = head.CardCode;
                // Single throws when the head's partner code matches no business partner or more
                // than one.
                grpo.CardName = Database.BusinessPartners.Single(p => p.CardCode == head.CardCode).CardName;
                grpo.DocDate = DateTime.Today;
                // Numbers come from the last stored receipt: if it has DocEntry 7 and DocNum 512,
                // the new one gets 8 and 513; with no receipts yet they start at 1 and 500.
                grpo.DocEntry = (Database.GoodsReceiptPOs.Count == 0) ? 1 : Database.GoodsReceiptPOs.Last().DocEntry + 1;
                grpo.DocNum = (Database.GoodsReceiptPOs.Count == 0) ? 500 : Database.GoodsReceiptPOs.Last().DocNum + 1;
                grpo.DocStatus = VVDocumentStatus.VVDocumentStatusEnum.Open;
                grpo.HeadCode = head.Code;
                grpo.POI = head.POI;
                grpo.FolioNumberFrom = head.FolioNumberFrom;
                grpo.FolioNumberTo = head.FolioNumberTo;
                grpo.LineCount = head.LineCountTrans;
                grpo.Remarks = head.Remarks;

                // The receipt is stored before its lines are processed, so the next head in the
                // loop numbers from this one.
                Database.GoodsReceiptPOs.Add(grpo);
                docEntries.Add(grpo.DocEntry);

                // Lines and entries still open, ready (entries are prepared ready) or in error are
                // booked, so parts already processed under a head are not booked twice.
                List<MobileTransactionLine> receiptLines = Database.MobileTransactionLines.Where(l => l.HeadCode == head.Code && (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Error)).ToList();
                foreach (MobileTransactionLine line in receiptLines)
                {
                    // Entries filtered here include ReadyToProcess, which the line filter above
                    // leaves out.
                    List<MobileTransactionEntry> receiptEntries = Database.MobileTransactionEntries.Where(e => e.LineCode == line.Code && (e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open || e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess || e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Error)).ToList();

                    // The base document is the purchase order or the reserve invoice the line names.
                    PurchaseDocumentBase po = Database.PurchaseDocs.SingleOrDefault(o => o.IsPurchaseOrder == (line.BaseDocType == VVDocumentType.VVDocumentTypeEnum.PurchaseOrder) && o.DocEntry == line.BaseDocEntry);

                    foreach (MobileTransactionEntry entry in receiptEntries)
                    {
                        // Single throws when the entry's item code is not in the item list.
                        Item item = Database.Items.Single(i => i.ItemCode == entry.ItemCode);
                        AddBatchOrSerial(item, entry.BatchNumber, entry.SerialNumber);
                        // Bin-managed warehouses keep stock (in the inventory unit) per bin and per batch or serial. Other
                        // warehouses keep one total per item.
                        if (Database.Warehouses.Single(w => w.WarehouseCode == line.WHCode).BinActivated)
                        {
                            // Batch management is checked before serial management, so an item
                            // flagged for both is stocked as a batch.
                            if (item.ManageBatchNumbers)
                            {
                                // A bin batch record is keyed by item, bin internal number, batch
                                // and warehouse; the first receipt for that key creates it with
                                // the entry quantity, and later ones add to it.
                                BinLocationStockBatch batch = Database.BinLocationStocksBatch.SingleOrDefault(s => s.ItemCode == item.ItemCode && s.BinInternalNumber == entry.BinCodeInternalNumber && s.BatchNumber == entry.BatchNumber && s.WarehouseCode == line.WHCode);
                                if (batch == null)
                                {
                                    Database.BinLocationStocksBatch.Add(new BinLocationStockBatch()
                                    {
                                        BatchNumber = entry.BatchNumber,
                                        BinInternalNumber = entry.BinCodeInternalNumber,
                                        BinLocationCode = entry.BinCode,
                                        Item = item,
                                        ItemCode = item.ItemCode,
                                        ItemName = item.ItemName,
                                        ItemType = ItemType.Batch,
                                        OnHandQuantity = entry.Quantity,
                                        UoM = item.InventoryUoMName,
                                        UoMEntry = item.InventoryUoMEntry,
                                        WarehouseCode = line.WHCode,
                                    });
                                }
                                else
                                {
                                    batch.OnHandQuantity += entry.Quantity;
                                }
                            }
                            else if (item.ManageSerialNumbers)
                            {
                                // Same create-or-add rule as for batches, keyed on the serial
                                // number instead.
                                BinLocationStockSerial serial = Database.BinLocationStocksSerial.SingleOrDefault(s => s.ItemCode == item.ItemCode && s.BinInternalNumber == entry.BinCodeInternalNumber && s.SerialNumber == entry.SerialNumber && s.WarehouseCode == line.WHCode);
                                if (serial == null)
                                {
                                    Database.BinLocationStocksSerial.Add(new BinLocationStockSerial()
                                    {
                                        BinInternalNumber = entry.BinCodeInternalNumber,
                                        BinLocationCode = entry.BinCode,
                                        Item = item,
                                        ItemCode = item.ItemCode,
                                        ItemName = item.ItemName,
                                        ItemType = ItemType.Serial,
                                        OnHandQuantity = entry.Quantity,
                                        SerialNumber = entry.SerialNumber,
                                        UoM = item.InventoryUoMName,
                                        UoMEntry = item.InventoryUoMEntry,
                                        WarehouseCode = line.WHCode,
                                    });
                                }
                                else
                                {
                                    serial.OnHandQuantity += entry.Quantity;
                                }
                            }
                            else
                            {
                                // Items with neither batches nor serials are keyed by item, bin
                                // and warehouse only.
                                BinLocationStockNormal normal = Database.BinLocationStocksNormal.SingleOrDefault(s => s.ItemCode == item.ItemCode && s.BinInternalNumber == entry.BinCodeInternalNumber && s.WarehouseCode == line.WHCode);
                                if (normal == null)
                                {
                                    Database.BinLocationStocksNormal.Add(new BinLocationStockNormal()
                                    {
                                        BinInternalNumber = entry.BinCodeInternalNumber,
                                        BinLocationCode = entry.BinCode,
                                        Item = item,
                                        ItemCode = item.ItemCode,
                                        ItemName = item.ItemName,
                                        ItemType = ItemType.Normal,
                                        OnHandQuantity = entry.Quantity,
                                        UoM = item.InventoryUoMName,
                                        UoMEntry = item.InventoryUoMEntry,
                                        WarehouseCode = line.WHCode,
                                    });
                                }
                                else
                                {
                                    normal.OnHandQuantity += entry.Quantity;
                                }
                            }
                        }
                        else
                        {
                            // Outside bins the total is keyed by warehouse and the line's item
                            // code, and it is created on the first receipt and increased
                            // afterwards.
                            WarehouseItem wh = Database.WarehouseItems.SingleOrDefault(i => i.WarehouseCode == line.WHCode && i.ItemCode == line.ItemCode);
                            if (wh == null)
                            {
                                Database.WarehouseItems.Add(new WarehouseItem()
                                {
                                    InStock = entry.Quantity,
                                    ItemCode = item.ItemCode,
                                    WarehouseCode = line.WHCode,
                                });
                            }
                            else
                            {
                                wh.InStock += entry.Quantity;
                            }
                        }

                        // Reserve invoice lines are searched when the base document is a reserve
                        // invoice; otherwise, including when po is null, purchase order lines are
                        // searched, matched by base entry, line number and the entry's item.
                        PurchaseDocumentLineBase poLine = (po is APReserveInvoice ? Database.APReserveInvoiceLines.Cast<PurchaseDocumentLineBase>() : Database.PurchaseOrderLines).SingleOrDefault(l => l.DocEntry == line.BaseDocEntry && l.LineNumber == line.BaseDocLine && l.ItemCode == entry.ItemCode);
                        if (poLine != null)
                        {
                            // Both quantities are reduced by the received amount and floored at
                            // zero: with 5 open and 8 received, RemainingOpenQuantity becomes -3
                            // and is then reset to 0.
                            poLine.RemainingOpenQuantity -= entry.Quantity;
                            poLine.Received -= entry.Quantity;
                            if (poLine.RemainingOpenQuantity < 0)
                            {
                                poLine.RemainingOpenQuantity = 0;
                            }
                            if (poLine.Received < 0)
                            {
                                poLine.Received = 0;
                            }
                            // A line that reaches zero open quantity is closed and the document's
                            // open-line count drops by one.
                            if (poLine.RemainingOpenQuantity == 0 && po != null)
                            {
                                poLine.RowStatus = VVDocumentLineStatus.VVDocumentLineStatusEnum.Closed;
                                po.LineCountOpen -= 1;
                            }
                        }
                    }

                    // This runs once per receipt line after all its entries are booked.
                    if (po != null)
                    {
                        po.Received = 0;
                        // Only purchase orders are closed when no open lines remain; a reserve
                        // invoice keeps its status.
                        if (po.LineCountOpen < 1 && po is PurchaseOrder)
                        {
                            ((PurchaseOrder)po).DocStatus = VVDocumentStatus.VVDocumentStatusEnum.Closed;
                        }
                    }
                }

                Me.SetHeadAndChildrenToProcessed(head);
            }
            // One DocEntry per posted head, even if that head had no lines or entries.
            return docEntries;
        }

        #endregion
        #region --- Inventory Counting ---

        /// <summary>
        /// Returns one row per saved count for the user, document and warehouse, restricted to one
        /// bin when binCode is given and to counts above zero.
        /// </summary>
        public List<CountedStock> GetCountedQuantities(BLRequestContext request, string warehouseCode, string binCode, int docEntry, int userID)
        {
            List<CountedStock> stocks = new List<CountedStock>();
            List<InventoryCountingParameters> countings = Database.MobileCountings.Where(c => c.WarehouseCode == warehouseCode && (string.IsNullOrEmpty(binCode) || c.BinCode == binCode) && c.DocEntry == docEntry && c.CountedQuantity > 0 && c.UserID == userID).ToList();

            if (countings.Count >= 1)
            {
                Item item;
                foreach (InventoryCountingParameters counting in countings)
                {
                    // The item name is written back onto the stored counting record, not only onto
                    // the returned row.
                    counting.ItemName = Database.Items.Single(i => i.ItemCode == counting.ItemCode).ItemName;

                    // Single throws if a counted item code is not in the item list.
                    item = Database.Items.Single(i => i.ItemCode == counting.ItemCode);
                    stocks.Add(new CountedStock()
                    {
                        BatchNumber = counting.BatchNumber,
                        BinInternalNumber = counting.BinInternalNumber,
                        BinLocationCode = counting.BinCode,
                        CountedQuantity = counting.CountedQuantity,
                        Item = item,
                        ItemCode = item.ItemCode,
                        ItemName = item.ItemName,
                        ItemType = (item.ManageBatchNumbers) ? ItemType.Batch : ((item.ManageSerialNumbers) ? ItemType.Serial : ItemType.Normal),
                        SerialNumber = counting.SerialNumber,
                        UoM = counting.UoM,
                        WarehouseCode = counting.WarehouseCode
                    });
                }
            }

            return stocks;
        }

        public int GetCountedStockNumber(BLRequestContext request, string warehouseCode, string binCode, int docEntry, int userID)
        {
            // Counts the same filtered rows, so saved entries with a zero quantity are not
            // included.
            return GetCountedQuantities(request, warehouseCode, binCode, docEntry, userID).Count;
        }

        /// <summary>
        /// ToDictionary throws if two active bins share a code; a bin counted under another user
        /// still shows true, because user is not checked.
        /// </summary>
        public Dictionary<string, bool> GetBinLocationsForQuickCounting(BLRequestContext request, int docEntry, int branchId)
        {
            // Every active bin, marked true once a count was saved for it in this document.
            return Database.BinLocations.Where(b => !b.IsInactive).ToDictionary(b => b.BinLocationCode, b => Database.MobileCountings.Any(c => c.DocEntry == docEntry && c.BinCode == b.BinLocationCode));
        }

        /// <summary>
        /// Each filter is skipped when its argument is empty: docNumber zero or below, countDate
        /// equal to Util.NULL_Date, or a null or empty counter name.
        /// </summary>
        public List<InventoryCounting> GetOpenInventoryCountingDocuments(BLRequestContext request, int docNumber, DateTime countDate, string inventoryCounter, int userID, int branchId)
        {
            // A missing document list yields an empty result instead of a null reference.
            if (Database.InventoryCountingDocs == null)
            {
                return new List<InventoryCounting>();
            }
            // The counter name matches as a substring of either counter field.
            return Database.InventoryCountingDocs.Where(d => (docNumber <= 0 || d.DocNum == docNumber) && (countDate == Util.NULL_Date || d.CountDate == countDate) && (string.IsNullOrEmpty(inventoryCounter) || d.InventoryCounter1.Contains(inventoryCounter) || d.InventoryCounter2.Contains(inventoryCounter))).ToList();
        }

        /// <summary>
        /// Returns false only for a null counting; every other input is stored or merged and
        /// returns true.
        /// </summary>
        public bool SetCountedQuantities(BLRequestContext request, InventoryCountingParameters counting)
        {
            if (counting == null)
            {
                return false;
            }

            // A batch number decides the path first, so a counting carrying both batch and serial
            // is matched by batch only.
            if (!string.IsNullOrEmpty(counting.BatchNumber))
            {
                FillCountedQuantities(counting, true);
            }
            else if (!string.IsNullOrEmpty(counting.SerialNumber))
            {
                FillCountedQuantities(counting, false);
            }
            else
            {
                FillCountedQuantities(counting);
            }

            return true;
        }

        /// <summary>
        /// isBatch picks the match rule: null ignores batch and serial, true requires the same
        /// batch, false requires the same serial; all other fields, including user and unit, must
        /// match as well.
        /// </summary>
        private void FillCountedQuantities(InventoryCountingParameters counting, bool? isBatch = null)
        {
            List<InventoryCountingParameters> sameCountings = Database.MobileCountings.Where(c => c.BinCode == counting.BinCode && c.BinInternalNumber == counting.BinInternalNumber && c.DocEntry == counting.DocEntry && c.ItemCode == counting.ItemCode && c.UoM == counting.UoM && c.WarehouseCode == counting.WarehouseCode && c.UserID == counting.UserID && (!isBatch.HasValue || ((isBatch.HasValue && !isBatch == true && c.SerialNumber == counting.SerialNumber)) || (isBatch.HasValue && isBatch == true && c.BatchNumber == counting.BatchNumber))).ToList();
            // When several stored countings match, only the first in list order is updated.
            InventoryCountingParameters sameCounting = (sameCountings.Count >= 1) ? sameCountings[0] : null;
            if (sameCounting != null)
            {
                // int.MinValue marks a counting sent without a quantity.
                if (counting.CountedQuantity != int.MinValue)
                {
                    // With IsAdd the new amount adds to the stored one: stored 4, sent 3 gives 7;
                    // without IsAdd the stored value becomes 3.
                    sameCounting.CountedQuantity = counting.CountedQuantity + ((counting.IsAdd) ? sameCounting.CountedQuantity : 0);
                }
                else
                {
                    // Without a quantity the stored value is left as it was, and only the passed
                    // object is set to 0.
                    counting.CountedQuantity = 0;
                }
            }
            else
            {
                // A new counting without a quantity is stored as 0, which the counted-quantity
                // queries then skip because they require counts above zero.
                if (counting.CountedQuantity == int.MinValue)
                {
                    counting.CountedQuantity = 0;
                }
                // The passed object itself becomes the stored record, so later changes to it by
                // the caller also change the saved counting.
                Database.MobileCountings.Add(counting);
            }
        }

        #endregion
    }
}
