/*
 * Turns unposted mobile transaction lines from the demo in-memory store into bin-location stock
 * records in batch, serial and normal forms. Each method first picks the matching lines, either by
 * base document entry, base line, base type and doc type, or by a single line code. It then
 * gathers the entries that belong to those lines and maps each entry to one stock record. Item
 * names come from Database.Items and warehouse codes from the owning line, so those lookups must
 * find exactly one match per entry. Nothing is written back to the store.
 */
using BLServicesBaseInterfaces;
using static BXMobileLMSClient.Demo.LMSDemoDB;
using BXMobileLMSData;
using BXMobileLMSServices;
using BxServiceClientLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BXMobileLMSClient
{
    public partial class LMSDemoClient : BxServiceClientBase, ILMSServices
    {
        /// <summary>
        /// Returns one batch stock record per entry on the unposted lines recorded against the
        /// given base document line; the request context is not read here. An empty list comes back
        /// when no line matches or the matching lines have no entries.
        /// </summary>
        public List<BinLocationStockBatch> GetMobileTransactionsConvertedToBatchStocks(BLRequestContext request, int baseDocEntry, int baseLineNumber, int baseDocType, int docType)
        {
            // When the store holds no entry collection at all there is nothing to convert, so an
            // empty list is returned before any line is examined.
            if (Database.MobileTransactionEntries == null)
            {
                return new List<BinLocationStockBatch>();
            }
            // A line matches only when the base document entry, base line number, base type and
            // the line's own DocType all agree and it is not yet posted. For example, base entry 15,
            // base line 0, base type 22 and doc type 20 select just the lines recorded against
            // line 0 of that base document.
            var lines = Database.MobileTransactionLines.Where(l => l.BaseDocEntry == baseDocEntry && l.BaseDocLine == baseLineNumber && (int)l.BaseDocType == baseDocType && (int)l.DocType == docType && IsNotPosted(l)).ToList();
            // Entries are collected line by line in the order the lines were found, so the result
            // is grouped by line and keeps the store's entry order within each line.
            var mobileTransactionentry = new List<MobileTransactionEntry>();
            if (lines != null)
            {
                foreach (var line in lines)
                {
                    // Entries link to their line by the line's code.
                    mobileTransactionentry.AddRange(Database.MobileTransactionEntries.Where(entry => entry.DocType == line.DocType && entry.LineCode == line.Code));
                }
            }
            if (mobileTransactionentry == null)
            {
                return null;
            }
            var result = new List<BinLocationStockBatch>();
            // Each entry becomes its own record with no merging: two entries of 3 and 2 units for
            // the same batch in the same bin give two records with OnHandQuantity 3 and 2, not one
            // record of 5.
            foreach (var entry in mobileTransactionentry)
            {
                // Single throws InvalidOperationException unless exactly one item has the entry's
                // item code, and likewise unless exactly one line in the whole store has the
                // entry's line code, whatever its doc type. One entry that fails either lookup
                // fails the whole call rather than being skipped.
                var newStock = new BinLocationStockBatch()
                {
                    BatchNumber = entry.BatchNumber,
                    BinInternalNumber = entry.BinCodeInternalNumber,
                    BinLocationCode = entry.BinCode,
                    ItemCode = entry.ItemCode,
                    ItemName = Database.Items.Single(e => e.ItemCode == entry.ItemCode).ItemName,
                    ItemType = ItemType.Batch,
                    OnHandQuantity = entry.Quantity,
                    Rejected = entry.IsRejected,
                    UoMEntry = entry.UoMAbsEntry,
                    UoM = entry.UoMCode,
                    WarehouseCode = Database.MobileTransactionLines.Single(l => l.Code == entry.LineCode).WHCode
                };
                result.Add(newStock);
            }
            return result;
        }

        /// <summary>
        /// Serial counterpart of the base-document batch lookup: the same line filter and entry
        /// gathering, but each record carries the entry's serial number and ItemType.Serial instead
        /// of a batch number.
        /// </summary>
        public List<BinLocationStockSerial> GetMobileTransactionsConvertedToSerialStocks(BLRequestContext request, int baseDocEntry, int baseLineNumber, int baseDocType, int docType)
        {
            if (Database.MobileTransactionEntries == null)
            {
                return new List<BinLocationStockSerial>();
            }
            // Same four-key match as the batch variant, again limited to lines that IsNotPosted
            // accepts.
            var lines = Database.MobileTransactionLines.Where(l => l.BaseDocEntry == baseDocEntry && l.BaseDocLine == baseLineNumber && (int)l.BaseDocType == baseDocType && (int)l.DocType == docType && IsNotPosted(l)).ToList();
            var mobileTransactionentry = new List<MobileTransactionEntry>();
            if (lines != null)
            {
                foreach (var line in lines)
                {
                    mobileTransactionentry.AddRange(Database.MobileTransactionEntries.Where(entry => entry.DocType == line.DocType && entry.LineCode == line.Code));
                }
            }
            if (mobileTransactionentry == null)
            {
                return null;
            }
            var result = new List<BinLocationStockSerial>();
            foreach (var entry in mobileTransactionentry)
            {
                // OnHandQuantity is copied from the entry as is, so a serial entry's quantity is
                // passed through without being set to one.
                var newStock = new BinLocationStockSerial()
                {
                    BinInternalNumber = entry.BinCodeInternalNumber,
                    BinLocationCode = entry.BinCode,
                    ItemCode = entry.ItemCode,
                    ItemName = Database.Items.Single(e => e.ItemCode == entry.ItemCode).ItemName,
                    ItemType = ItemType.Serial,
                    OnHandQuantity = entry.Quantity,
                    Rejected = entry.IsRejected,
                    SerialNumber = entry.SerialNumber,
                    UoMEntry = entry.UoMAbsEntry,
                    UoM = entry.UoMCode,
                    WarehouseCode = Database.MobileTransactionLines.Single(l => l.Code == entry.LineCode).WHCode
                };
                result.Add(newStock);
            }
            return result;
        }

        /// <summary>
        /// Looks up stock by one line code instead of a base document and returns normal stock
        /// records, which set neither a batch nor a serial number.
        /// </summary>
        public List<BinLocationStockNormal> GetMobileTransactionsConvertedToNormalStocks(BLRequestContext request, string lineCode)
        {
            if (Database.MobileTransactionEntries == null)
            {
                return new List<BinLocationStockNormal>();
            }
            // The line code alone selects the lines; a code that matches no unposted line leaves
            // the entry list empty and yields an empty result.
            var lines = Database.MobileTransactionLines.Where(l => l.Code == lineCode && IsNotPosted(l)).ToList();
            var mobileTransactionentry = new List<MobileTransactionEntry>();
            if (lines != null)
            {
                foreach (var line in lines)
                {
                    mobileTransactionentry.AddRange(Database.MobileTransactionEntries.Where(entry => entry.DocType == line.DocType && entry.LineCode == line.Code));
                }
            }
            if (mobileTransactionentry == null)
            {
                return null;
            }
            var result = new List<BinLocationStockNormal>();
            foreach (var entry in mobileTransactionentry)
            {
                // ItemType.Normal marks these records as plain items, so the batch and serial
                // fields stay at their defaults.
                var newStock = new BinLocationStockNormal()
                {
                    BinInternalNumber = entry.BinCodeInternalNumber,
                    BinLocationCode = entry.BinCode,
                    ItemCode = entry.ItemCode,
                    ItemName = Database.Items.Single(e => e.ItemCode == entry.ItemCode).ItemName,
                    ItemType = ItemType.Normal,
                    OnHandQuantity = entry.Quantity,
                    Rejected = entry.IsRejected,
                    UoMEntry = entry.UoMAbsEntry,
                    UoM = entry.UoMCode,
                    WarehouseCode = Database.MobileTransactionLines.Single(l => l.Code == entry.LineCode).WHCode
                };
                result.Add(newStock);
            }
            return result;
        }

        /// <summary>
        /// Batch stock for a single line code, built exactly as in the base-document overload once
        /// the lines are chosen.
        /// </summary>
        public List<BinLocationStockBatch> GetMobileTransactionsConvertedToBatchStocks(BLRequestContext request, string lineCode)
        {
            if (Database.MobileTransactionEntries == null)
            {
                return new List<BinLocationStockBatch>();
            }
            var lines = Database.MobileTransactionLines.Where(l => l.Code == lineCode && IsNotPosted(l)).ToList();
            var mobileTransactionentry = new List<MobileTransactionEntry>();
            if (lines != null)
            {
                foreach (var line in lines)
                {
                    mobileTransactionentry.AddRange(Database.MobileTransactionEntries.Where(entry => entry.DocType == line.DocType && entry.LineCode == line.Code));
                }
            }
            if (mobileTransactionentry == null)
            {
                return null;
            }
            var result = new List<BinLocationStockBatch>();
            foreach (var entry in mobileTransactionentry)
            {
                // BatchNumber is copied from each entry; ItemName and WarehouseCode use the same
                // single-match lookups as the other variants and throw when either does not find
                // exactly one row.
                var newStock = new BinLocationStockBatch()
                {
                    BatchNumber = entry.BatchNumber,
                    BinInternalNumber = entry.BinCodeInternalNumber,
                    BinLocationCode = entry.BinCode,
                    ItemCode = entry.ItemCode,
                    ItemName = Database.Items.Single(e => e.ItemCode == entry.ItemCode).ItemName,
                    ItemType = ItemType.Batch,
                    OnHandQuantity = entry.Quantity,
                    Rejected = entry.IsRejected,
                    UoMEntry = entry.UoMAbsEntry,
                    UoM = entry.UoMCode,
                    WarehouseCode = Database.MobileTransactionLines.Single(l => l.Code == entry.LineCode).WHCode
                };
                result.Add(newStock);
            }
            return result;
        }

        /// <summary>
        /// Serial stock for a single line code. The record's ItemType is fixed by the method called
        /// and not read from the item, so an entry is reported as serial stock whatever kind of
        /// item it refers to.
        /// </summary>
        public List<BinLocationStockSerial> GetMobileTransactionsConvertedToSerialStocks(BLRequestContext request, string lineCode)
        {
            if (Database.MobileTransactionEntries == null)
            {
                return new List<BinLocationStockSerial>();
            }
            var lines = Database.MobileTransactionLines.Where(l => l.Code == lineCode && IsNotPosted(l)).ToList();
            var mobileTransactionentry = new List<MobileTransactionEntry>();
            if (lines != null)
            {
                foreach (var line in lines)
                {
                    mobileTransactionentry.AddRange(Database.MobileTransactionEntries.Where(entry => entry.DocType == line.DocType && entry.LineCode == line.Code));
                }
            }
            if (mobileTransactionentry == null)
            {
                return null;
            }
            var result = new List<BinLocationStockSerial>();
            foreach (var entry in mobileTransactionentry)
            {
                // SerialNumber comes from the entry, while Rejected and the UoM entry and code
                // pass through unchanged, as in every variant here.
                var newStock = new BinLocationStockSerial()
                {
                    BinInternalNumber = entry.BinCodeInternalNumber,
                    BinLocationCode = entry.BinCode,
                    ItemCode = entry.ItemCode,
                    ItemName = Database.Items.Single(e => e.ItemCode == entry.ItemCode).ItemName,
                    ItemType = ItemType.Serial,
                    OnHandQuantity = entry.Quantity,
                    Rejected = entry.IsRejected,
                    SerialNumber = entry.SerialNumber,
                    UoMEntry = entry.UoMAbsEntry,
                    UoM = entry.UoMCode,
                    WarehouseCode = Database.MobileTransactionLines.Single(l => l.Code == entry.LineCode).WHCode
                };
                result.Add(newStock);
            }
            // Result order follows the matched lines first, then each line's entries.
            return result;
        }
    }
}
