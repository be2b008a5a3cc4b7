/*
 * Keeps mobile transaction data for the demo client in in-memory lists on Database, in three
 * levels: heads, their lines (linked by HeadCode), and the entries under each line (linked by
 * LineCode and HeadCode). The lookup helpers treat a record as live only when its status is Open
 * or ReadyToProcess. The delete methods remove entries together with the lines they belong to, so
 * lines and their entries go as one unit. Cancelling marks records Cancelled instead of removing
 * them, which hides them from the lookups. The conversion method reads the entries of unposted
 * lines back out as normal bin stock rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLServicesBaseInterfaces;
using BXMobileLMSData;
using static BXMobileLMSClient.Demo.LMSDemoDB;
using BXMobileLMSData.Enums;
using BXMobileLMSServices;
using BxServiceCommon.Data;

namespace BXMobileLMSClient
{
    public partial class LMSDemoClient : BxServiceClientLib.BxServiceClientBase, ILMSServices
    {
        /// <summary>
        /// Replaces the entries of a set of lines: first every entry whose LineCode is in lineCodes
        /// is removed, then one entry is written for each serial number of each parameter set. For
        /// example, a parameter set with SerialNumbers ["A","B"] and Quantity 1 gives two entries,
        /// each with quantity 1. Entries of lines not named in lineCodes are left in place and the
        /// new ones are added beside them.
        /// </summary>
        private void PrepareMobileTransactionEntryRows(List<MobileTransactionParameters> transactionParamList, List<string> lineCodes)
        {
            foreach (string lineCode in lineCodes)
            {
                DeleteEntriesForLine(lineCode);
            }

            MobileTransactionEntry entry;

            foreach (MobileTransactionParameters aPars in transactionParamList)
            {
                // A null serial list becomes a one-element list holding an empty string, so a
                // non-serial item still yields exactly one entry; this changes the caller's
                // parameter object.
                if (aPars.SerialNumbers ==  null)
                {
                    aPars.SerialNumbers = new List<string> {""};
                }

                foreach (string serial in aPars.SerialNumbers)
                {
                    entry = new MobileTransactionEntry();
                    entry.Code = DemoDBClass.Sequence;
                    // Batch dates are set to Util.NULL_Date and every batch write flag to false,
                    // so only the batch number is taken from the parameters.
                    entry.BatchAdmissionDate = Util.NULL_Date;
                    entry.BatchExpiryDate = Util.NULL_Date;
                    entry.BatchManufacturingDate = Util.NULL_Date;
                    entry.BatchNotes = "";
                    entry.BatchNumber = aPars.BatchNum;
                    entry.BatchWriteAdmissionDate = false;
                    entry.BatchWriteExpiryDate = false;
                    entry.BatchWriteManufacturingDate = false;
                    entry.BatchWriteNotes = false;
                    entry.BinCode = aPars.BinCode;
                    entry.BinCodeInternalNumber = aPars.BinInternalNumber;
                    entry.DocType = aPars.DocType;
                    entry.EmployeeID = aPars.EmployeeID;
                    entry.HeadCode = aPars.HeadCode;
                    entry.ItemCode = aPars.ItemCode;
                    entry.ItemsPerUnit = aPars.ItemsPerUnit;
                    entry.LineCode = aPars.LineCode;
                    entry.Quantity = aPars.Quantity;
                    entry.IsRejected = aPars.IsRejected;
                    entry.SerialNumber = serial;
                    entry.ToBinCode = aPars.ToBinCode;
                    entry.ToBinCodeInternalNumber = aPars.ToBinInternalNumber;
                    // Each new entry starts as ReadyToProcess, one of the two statuses the lookups
                    // count as live.
                    entry.TransactionStatus = VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess;
                    entry.UoMAbsEntry = aPars.UoMAbsEntry;
                    entry.UoMCode = aPars.UoMCode;

                    Database.MobileTransactionEntries.Add(entry);
                }
            }
        }


        /// <summary>
        /// Returns the head with this code only while it is Open or ReadyToProcess, else null;
        /// SingleOrDefault throws if two live heads share the code.
        /// </summary>
        private MobileTransactionHead GetHead(string headCode)
        {
            if (Database.MobileTransactionHeads == null)
            {
                return null;
            }

            return Database.MobileTransactionHeads.SingleOrDefault(h => h.Code == headCode && (h.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open || h.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess));
        }


        private MobileTransactionLine GetLine(string headCode, MobileTransactionParameters transPars)
        {
            if (Database.MobileTransactionLines == null)
            {
                return null;
            }

            // Matches one live line of the head. A negative BaseDocLine in the parameters matches
            // any base line, and a DocEntry of zero or less matches any doc entry. DocLine is
            // skipped only when DocEntry <= 0 and DocLine < 0 together: DocEntry 0 with DocLine -1
            // ignores both, while DocEntry 0 with DocLine 2 still needs DocLine 2. The first match
            // in store order wins.
            MobileTransactionLine line = Database.MobileTransactionLines.FirstOrDefault(l =>
                l.HeadCode == headCode && l.BaseDocEntry == transPars.BaseDocEntry && (transPars.BaseDocLine < 0 || l.BaseDocLine == transPars.BaseDocLine) &&
                l.BaseDocType == transPars.BaseDocType &&
                l.ItemCode == transPars.ItemCode && l.WHCode == transPars.WarehouseCode && l.DocType == transPars.DocType &&
                    (transPars.DocEntry <= 0 || l.DocEntry == transPars.DocEntry) &&
                    ((transPars.DocEntry <= 0 && transPars.DocLine < 0) || l.DocLine == transPars.DocLine)
                 && (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess)
                 );

            // Stock transfers must also agree on the destination warehouse. This is checked only
            // on the first match, so null comes back when that line has another ToWHCode, even if
            // a later line has the right one.
            if (line != null && transPars.DocType == VVDocumentType.VVDocumentTypeEnum.StockTransfer)
            {
                if (line.ToWHCode == transPars.ToWarehouseCode)
                    return line;
                else
                    return null;
            }
            else
            {
                return line;
            }
        }

        public bool ClearPreparedPickListLine(BLRequestContext request, int absEntry, int lineNum, string whCode, int binNumber, string batchNum, bool isSerial)
        {
            return false;
        }

        public bool IsSerialPreparedForPicking(BLRequestContext request, string itemCode, string serial)
        {
            return false;
        }

        /// <summary>
        /// Removes every entry of one line; the line itself is kept.
        /// </summary>
        private void DeleteEntriesForLine(string lineCode)
        {
            if (Database.MobileTransactionEntries == null)
            {
                return;
            }

            Database.MobileTransactionEntries.RemoveAll(e => e.LineCode == lineCode);
        }

        /// <summary>
        /// Looks for a live head to reuse for these parameters, going through the lines of the same
        /// base document. A null result means none was found.
        /// </summary>
        private MobileTransactionHead GetHeadIfExistsForParams(MobileTransactionParameters transPars)
        {
            //mobile production order or visual job order
            if (transPars.DocType == VVDocumentType.VVDocumentTypeEnum.ProductionOrder && transPars.BaseDocType == VVDocumentType.VVDocumentTypeEnum.None)
            {
                 // The document types tested here return null when there is no base document, so
                 // no head is reused for them.
                 return null;
            }

            if (transPars.DocType == VVDocumentType.VVDocumentTypeEnum.ProductionOrder && transPars.BaseDocType == VVDocumentType.VVDocumentTypeEnum.None)
            {
                return null;
            }

            //Employee Production Completion
            if (transPars.DocType == VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction && transPars.BaseDocType == VVDocumentType.VVDocumentTypeEnum.None)
            {
                return null;
            }

            //Employee Production Issue
            if (transPars.DocType == VVDocumentType.VVDocumentTypeEnum.IssueForProduction && transPars.BaseDocType == VVDocumentType.VVDocumentTypeEnum.None)
            {
                return null;
            }

            //Stock Transfer
            if (transPars.DocType == VVDocumentType.VVDocumentTypeEnum.StockTransfer && transPars.BaseDocType == VVDocumentType.VVDocumentTypeEnum.None)
            {
                return null;
            }

            if (Database.MobileTransactionLines == null)
            {
                return null;
            }
            //get all lines that match the base docEntry and type
            List<MobileTransactionLine> lines =
                Database.MobileTransactionLines.Where(
                    l => l.BaseDocEntry == transPars.BaseDocEntry && l.BaseDocType == transPars.BaseDocType &&
                        (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open)).ToList();

            if (lines.Count < 1)
            {
                return null;
            }
            //get all distinct head codes
            List<string> headCodes = new List<string>();
            // Collects head codes without repeats, in the order their lines appear.
            foreach (MobileTransactionLine line in lines)
            {
                if (!headCodes.Contains(line.HeadCode))
                {
                    headCodes.Add(line.HeadCode);
                }
            }

            if (Database.MobileTransactionHeads == null)
            {
                return null;
            }

            //get all heads that match these parameters and are draft if requested
            List<MobileTransactionHead> heads =
                Database.MobileTransactionHeads.Where(h => h.DocType == transPars.DocType && headCodes.Contains(h.Code) && h.IsDraft == transPars.IsDraft).ToList();

            if (heads.Count < 1)
            {
                return null;
            }
            return GetHead(heads[0].Code);
        }

        /// <summary>
        /// Fills the fields a head does not store itself: its lines, line count, base document type
        /// and partner name. onlyOpen limits Lines to Open or ReadyToProcess lines. loadEntries is
        /// not read here. A null head is returned as is.
        /// </summary>
        private MobileTransactionHead MobileTransactionHeads_FillTransientFields(MobileTransactionHead headRow, bool onlyOpen, bool loadEntries)
        {
            if (headRow == null)
            {
                return headRow;
            }
            //fill collection of lines
            if (Database.MobileTransactionLines != null)
            {
                headRow.Lines = Database.MobileTransactionLines.Where(l => l.HeadCode == headRow.Code && (!onlyOpen || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open)).ToList();
            }
            //fill linecount
            headRow.LineCountTrans = headRow.Lines == null ? 0 : headRow.Lines.Count;

            //fill basedoctype
            if (headRow.Lines != null)
            {
                // The base document type of the head is taken from its first line only; a head
                // with an empty line list has none.
                headRow.BaseDocTypeTrans = VVDocumentType.VVDocumentTypeEnum.None;
                foreach (MobileTransactionLine line in headRow.Lines)
                {
                    headRow.BaseDocTypeTrans = line.BaseDocType;
                    break;
                }
            }
            else
            {
                headRow.BaseDocTypeTrans = VVDocumentType.VVDocumentTypeEnum.None;
            }

            //fill cardName
            BusinessPartner partner = Database.BusinessPartners.SingleOrDefault(p => p.CardCode == headRow.CardCode);
            if (partner != null)
            {
                headRow.CardName = partner.CardName;
            }


            return headRow;
        }

        /// <summary>
        /// Removes entries, then lines, then the head with this code, skipping any null collection;
        /// it returns true even when nothing matched.
        /// </summary>
        public bool DeleteMobileTransactionsForHeadCode(BLRequestContext request, string headCode)
        {
            if (Database.MobileTransactionEntries != null)
            {
                Database.MobileTransactionEntries.RemoveAll(t => t.HeadCode == headCode);
            }

            if (Database.MobileTransactionLines != null)
            {
                Database.MobileTransactionLines.RemoveAll(t => t.HeadCode == headCode);
            }

            if (Database.MobileTransactionHeads != null)
            {
                Database.MobileTransactionHeads.RemoveAll(t => t.Code == headCode);
            }

            return true;
        }
        /// <summary>
        /// Removes the line and its entries; the head stays even if it has no lines left.
        /// </summary>
        public bool DeleteMobileTransactionsForLineCode(BLRequestContext request, string lineCode)
        {
            if (Database.MobileTransactionEntries != null)
            {
                Database.MobileTransactionEntries.RemoveAll(t => t.LineCode == lineCode);
            }

            if (Database.MobileTransactionLines != null)
            {
                Database.MobileTransactionLines.RemoveAll(t => t.Code == lineCode);
            }

            return true;
        }

        /// <summary>
        /// Removes only the entry with this code; its line and head are left unchanged.
        /// </summary>
        public bool DeleteMobileTransactionsForEntryCode(BLRequestContext request, string entryCode)
        {
            if (Database.MobileTransactionEntries != null)
            {
                Database.MobileTransactionEntries.RemoveAll(t => t.Code == entryCode);
            }

            return true;
        }

        /// <summary>
        /// Deletes prepared lines of one base document line, plus their entries. Base entry and
        /// base line must match exactly. The base type is only compared when the line's BaseDocLine
        /// is not negative. A line with doc type None matches any docType.
        /// </summary>
        public bool DeletePreparedTransactions(BLRequestContext blRequestContext, int baseDocEntry, int baseDocLine, int baseDocType, int docType)
        {
            if (Database.MobileTransactionLines != null)
            {
                // Codes are collected first, so the same list can remove both the lines and the
                // entries that point at them.
                List<string> lineCodesToDelete = new List<string>();

                foreach (MobileTransactionLine line in Database.MobileTransactionLines)
                {
                    if (line.BaseDocEntry == baseDocEntry && line.BaseDocLine == baseDocLine && (line.BaseDocLine < 0 || line.BaseDocType == VVDocumentType.ToEnum(baseDocType)) &&
                        (line.DocType == VVDocumentType.VVDocumentTypeEnum.None || line.DocType == VVDocumentType.ToEnum(docType)))
                    {
                        lineCodesToDelete.Add(line.Code);
                    }
                }

                Database.MobileTransactionLines.RemoveAll(l => lineCodesToDelete.Contains(l.Code));

                if (Database.MobileTransactionEntries != null)
                {
                    Database.MobileTransactionEntries.RemoveAll(l => lineCodesToDelete.Contains(l.LineCode));
                }
            }

            return true;
        }

        /// <summary>
        /// Marks the head, its lines and its entries Cancelled instead of removing them. GetHead,
        /// GetLine and IsNotPosted then skip them, while the delete methods can still remove them.
        /// </summary>
        public bool CancelPreparedHead(BLRequestContext blRequestContext, string headCodeToCancel)
        {
            if (Database.MobileTransactionEntries != null)
            {
                Database.MobileTransactionEntries.ForEach(e => { if (e.HeadCode == headCodeToCancel) e.TransactionStatus = VVTransactionStatus.VVTransactionStatusEnum.Cancelled; });
            }

            if (Database.MobileTransactionLines != null)
            {
                Database.MobileTransactionLines.ForEach(l => { if (l.HeadCode == headCodeToCancel) l.TransactionStatus = VVTransactionStatus.VVTransactionStatusEnum.Cancelled; });
            }

            if (Database.MobileTransactionHeads != null)
            {
                Database.MobileTransactionHeads.ForEach(h => { if (h.Code == headCodeToCancel) h.TransactionStatus = VVTransactionStatus.VVTransactionStatusEnum.Cancelled; });
            }

            return true;
        }

        /// <summary>
        /// Same deletion as DeletePreparedTransactions, with the base type fixed to
        /// InventoryTransferRequest and the doc type fixed to StockTransfer; here doc type None
        /// does not match. It returns false only when the entry store is null, and then no line is
        /// removed.
        /// </summary>
        public bool DeleteMobileTransactionEntriesForStockTransferLine(BLRequestContext blRequestContext, int baseDocEntry, int baseDocLine)
        {
            if (Database.MobileTransactionEntries == null)
            {
                return false;
            }

            if (Database.MobileTransactionLines != null)
            {
                List<string> lineCodesToDelete = new List<string>();

                foreach (MobileTransactionLine line in Database.MobileTransactionLines)
                {
                    if (line.BaseDocEntry == baseDocEntry && line.BaseDocLine == baseDocLine && (line.BaseDocLine < 0 || line.BaseDocType == VVDocumentType.VVDocumentTypeEnum.InventoryTransferRequest) &&
                        (line.DocType == VVDocumentType.VVDocumentTypeEnum.StockTransfer))
                    {
                        lineCodesToDelete.Add(line.Code);
                    }
                }

                Database.MobileTransactionLines.RemoveAll(l => lineCodesToDelete.Contains(l.Code));

                if (Database.MobileTransactionEntries != null)
                {
                    Database.MobileTransactionEntries.RemoveAll(l => lineCodesToDelete.Contains(l.LineCode));
                }
            }

            return true;
        }

        /// <summary>
        /// A line not yet posted nor cancelled: what the posts select.
        /// </summary>
        private static bool IsNotPosted(MobileTransactionLine line)
        {
            // Any status other than Processed and Cancelled passes, which is wider than the
            // Open/ReadyToProcess test the lookups use.
            return line.TransactionStatus != VVTransactionStatus.VVTransactionStatusEnum.Processed && line.TransactionStatus != VVTransactionStatus.VVTransactionStatusEnum.Cancelled;
        }

        /// <summary>
        /// Turns the entries of unposted lines for one base document line into normal stock rows,
        /// one row per entry. The lines are selected the same way DeletePreparedTransactions
        /// selects them. Two serial entries of quantity 1 give two rows of 1, not one row of 2. An
        /// empty result means no entries; a null entry store gives an empty list.
        /// </summary>
        public List<BinLocationStockNormal> GetMobileTransactionsConvertedToNormalStocks(BLRequestContext request, int baseDocEntry, int baseLineNumber, int baseDocType, int docType)
        {
            if (Database.MobileTransactionEntries == null)
            {
                return new List<BinLocationStockNormal> ();
            }

            //get lines
            List<MobileTransactionLine> lines = Database.MobileTransactionLines.Where(l => l.BaseDocEntry == baseDocEntry &&
                l.BaseDocLine == baseLineNumber && (l.BaseDocLine < 0 || l.BaseDocType == VVDocumentType.ToEnum(baseDocType)) &&
                (l.DocType == VVDocumentType.VVDocumentTypeEnum.None || l.DocType == VVDocumentType.ToEnum(docType)) && IsNotPosted(l))
                .ToList();

            //get all entries fro these lines

            List<MobileTransactionEntry> entries = new List<MobileTransactionEntry>();
            if (lines != null)
            {
                foreach (MobileTransactionLine line in lines)
                {
                    // Entries are collected line by line, so the output is grouped by line in
                    // store order.
                    entries.AddRange(Database.MobileTransactionEntries.Where(e => e.LineCode == line.Code));
                }
            }

            if (entries == null)
            {
                return null;
            }

            List<BinLocationStockNormal> stocks = new List<BinLocationStockNormal>();

            foreach (MobileTransactionEntry entry in entries)
            {
                BinLocationStockNormal stock = new BinLocationStockNormal();
                stock.BinInternalNumber = entry.BinCodeInternalNumber;
                stock.BinLocationCode = entry.BinCode;
                stock.ItemCode = entry.ItemCode;
                // Single throws unless the item code appears exactly once in Items.
                stock.ItemName = Database.Items.Single(i => i.ItemCode == entry.ItemCode).ItemName;
                stock.ItemType = ItemType.Normal;
                stock.OnHandQuantity = entry.Quantity;
                stock.Rejected = entry.IsRejected;
                stock.UoMEntry = entry.UoMAbsEntry;
                stock.UoM = entry.UoMCode;
                // The warehouse comes from the parent line, because entries do not carry one;
                // Single throws unless exactly one line has that code.
                stock.WarehouseCode = Database.MobileTransactionLines.Single(l => l.Code == entry.LineCode).WHCode;

                stocks.Add(stock);
            }

            return stocks;
        }
    }
}
