/*
 * Serves the mobile LMS service calls from in-memory demo data instead of a remote service: every
 * lookup reads collections through the Database property and builds its answer with LINQ queries.
 * Lines of reserve invoices and AR invoices are enriched before return: the item is attached, then
 * its name, then how much of the line pending mobile transactions already hold. Some calls write
 * back into the shared data, such as locking a bin or storing its user fields, so later queries
 * see those changes. Logging must be configured through the static fields before a client is
 * constructed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using BxServiceCommon.Data;
using BXMobileLMSServices;
using BXMobileLMSData;
using BLServicesBaseInterfaces;
using static BXMobileLMSClient.Demo.LMSDemoDB;
using BxServiceClientLib;
using BXMobileLMSClient.Demo;

namespace BXMobileLMSClient
{

    public partial class LMSDemoClient : BxServiceClientLib.BxServiceClientBase, ILMSServices
    {

        /// <summary>
        /// Copied into DiagnosticLoggerMethod only by the constructor, so it must be assigned
        /// before the client is created; changing it later leaves existing clients unchanged.
        /// </summary>
        public static Action<string> TheDiagnosticLoggerMethod;
        /// <summary>
        /// Read only when a client is constructed; when false, the constructor leaves
        /// DiagnosticLoggerMethod as it is.
        /// </summary>
        public static bool DiagnosticLoggingEnabled;

        /// <summary>
        /// Every service method below reads from and writes to the data reached through this
        /// property, so changes made by one call are visible to the next.
        /// </summary>
        protected DemoDBClass Database { get { return Me.DB; } }

        public LMSDemoClient(Uri serviceURL, string company, string username, string password, string isoLanguage, string deviceID)
            : base(serviceURL, company, username, password, isoLanguage, deviceID)
        {
            // The static logger is handed over only while logging is enabled at construction time.
            if (DiagnosticLoggingEnabled)
                DiagnosticLoggerMethod = TheDiagnosticLoggerMethod;
            Me.InitData();
        }

        #region ILMSServices Members

        public object GetStartUpConfiguration(BLRequestContext request)
        {
            // Fixed regional and display settings; only MultipleBranches depends on the data, e.g.
            // two business places give true and one gives false.
            return new AdminInfo
            {
                ApplicationName = "Fensanix Scan",
                HostAddOnID = "MBWH9",
                CompanyName = "Fensanix Scan Demo",
                DatabaseName = "",
                Language = "",
                OnLine = true,
                DecimalSeparator = ".",
                ThousandSeparator = ",",
                DateSeparator = "/",
                TimeSeparator = ":",
                TimeFromatString = "hh:mm tt",
                DateFormatString = "MM'/'dd'/'yy",
                ValueDigits = 2,
                QuantityDigits = 3,
                MeasurementDigits = 3,
                PriceDigits = 2,
                PercentDigits = 3,
                SystemCurrency = "$",
                SystemCurrencyPosition = 1,
                MultipleBranches = Database.BusinessPlaces.Count > 1
            };
        }

        /// <summary>
        /// ServerTime here is local time from DateTime.Now, while GetServerTime returns UTC.
        /// </summary>
        public Configuration GetConfiguration(BLRequestContext request)
        {
            // Scanner settings are constants except the timeout, folio, stock-counting and URL
            // values, which are copied from the stored configuration on each call.
            return new Configuration
            {
                AllowSelectingFindStocksBatch = true,
                AllowSelectingFindStocksLocation = true,
                OptimizedSerialHandling = true,
                ServerTime = DateTime.Now,
                DecimalPlacesQuantities = 3,
                MaxNumberOfDocumentsToDisplay = 20,
                PickingAllowAllocationChange = false,
                PickingRealTime = true,
                UseButtonsOnMainMenu = false,
                BarCodePrefix = "(",
                BarCodeSuffix = ")",
                GS1128Separator = "$",
                CodeIDType = BXMobileLMSData.Enums.VVCodeIDType.VVCodeIDTypeEnum.VVCodeIDTypeNotInUse,
                TimeoutInterval = Database.Configuration.TimeoutInterval,
                FolioNumberingEnabled = Database.Configuration.FolioNumberingEnabled,
                ShowStockCountingDataOnScanners = Database.Configuration.ShowStockCountingDataOnScanners,
                FeedbackSurveyURL = Database.Configuration.FeedbackSurveyURL,
                ProductNewsURL = Database.Configuration.ProductNewsURL,
                ReleaseNotesURL = Database.Configuration.ReleaseNotesURL,
                ProductRoadmapURL = Database.Configuration.ProductRoadmapURL
            };
        }

        /// <summary>
        /// Returns UTC, unlike the local ServerTime reported by GetConfiguration.
        /// </summary>
        public DateTime GetServerTime(BLRequestContext request)
        {
            return DateTime.UtcNow;
        }

        public bool WriteDiagnosticLog(BLRequestContext request, DiagnosticLogRequest diagnosticLog)
        {
            // Always reports failure; nothing is written.
            return false;
        }

        public bool IsConnectionAlive(BLRequestContext request)
        {
            // Always true, since the demo data is local.
            return true;
        }

        public APReserveInvoice GetAPReserveInvoice(BLRequestContext request, int docNumber, int branchId)
        {
            if (Database.PurchaseDocs == null) return null;
            // Purchase orders share this collection and are excluded; SingleOrDefault throws if
            // two non-order documents share the number.
            PurchaseDocumentBase doc = Database.PurchaseDocs.SingleOrDefault(p => !p.IsPurchaseOrder && p.DocNum == docNumber);
            // The as-cast yields null when the matching document is not an APReserveInvoice.
            if (doc != null)
                return doc as APReserveInvoice;
            return null;
        }

        public List<APReserveInvoiceLine> GetAPReserveInvoiceLines(BLRequestContext request, int docEntry)
        {
            if (Database.APReserveInvoiceLines == null)
                return new List<APReserveInvoiceLine>();
            // Fully received lines (no remaining open quantity) are dropped and the rest are kept
            // in visual order.
            List<APReserveInvoiceLine> lines = Database.APReserveInvoiceLines.Where(l => l.DocEntry == docEntry
                && l.RemainingOpenQuantity > 0).OrderBy(l => l.DocEntry).ThenBy(l => l.VisualOrder).ToList();
            // Item must be set before the next step, which reads ItemName from it.
            lines.ForEach(l => l.Item = GetItem(null, l.ItemCode));
            lines.ForEach(l => l.ItemName = l.Item.ItemName);
            // Received is what the pending mobile transactions on the line hold, in the line's unit.
            lines.ForEach(l => l.Received = PreparedQuantity(docEntry, l.LineNumber, BXMobileLMSData.Enums.VVDocumentType.VVDocumentTypeEnum.APReserveInvoice) / l.ItemsPerUnit);
            return lines;
        }

        public List<ARInvoice> GetOpenARInvoices(BLRequestContext bLRequestContext, int docNumber, string customerCode, DateTime dueDate, string itemCode, int branchId)
        {
            if (Database.ARInvoices == null)
                return new List<ARInvoice>();
            // Each filter is skipped when its argument is empty: docNumber below 1, a null or
            // empty customer or item code, or a due date at or before Util.NULL_Date. An item code
            // keeps an invoice only if one of its lines carries that item.
            List<ARInvoice> invoices = Database.ARInvoices.Where(p => p.LineCountOpen > 0
                && (docNumber < 1 || p.DocNum == docNumber)
                && (string.IsNullOrEmpty(customerCode) || p.CardCode == customerCode)
                && (dueDate <= Util.NULL_Date || p.DocDueDate == dueDate)
                && (string.IsNullOrEmpty(itemCode) || Database.ARInvoiceLines.Where(l => l.DocEntry == p.DocEntry).Any(l => l.ItemCode == itemCode))).ToList();
            // Without transaction lines the invoices are returned as they stand, without touching
            // PreparedForReturnLineCount.
            if (Database.MobileTransactionLines == null)
                return invoices;
            foreach (var invoice in invoices)
            {
                // The invoice objects are the stored ones, so the count is reset before recounting
                // to keep an earlier call's value from remaining.
                invoice.PreparedForReturnLineCount = 0;
                // Only open or ready (not yet posted) mobile transactions based on this invoice
                // count as prepared for return.
                List<MobileTransactionLine> prepDocs = Database.MobileTransactionLines.Where(l => l.BaseDocEntry == invoice.DocEntry
                    && l.BaseDocType == BXMobileLMSData.Enums.VVDocumentType.VVDocumentTypeEnum.ARInvoice
                    && (l.TransactionStatus == BXMobileLMSData.Enums.VVTransactionStatus.VVTransactionStatusEnum.Open || l.TransactionStatus == BXMobileLMSData.Enums.VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess)).ToList();
                if (prepDocs != null && prepDocs.Count > 0)
                {
                    List<int> baseDocLines = new List<int>();
                    foreach (MobileTransactionLine line in prepDocs)
                    {
                        if (line.BaseDocEntry == invoice.DocEntry
                            && line.BaseDocType == BXMobileLMSData.Enums.VVDocumentType.VVDocumentTypeEnum.ARInvoice
                            && !baseDocLines.Contains(line.BaseDocLine))
                        {
                            baseDocLines.Add(line.BaseDocLine);
                        }
                    }
                    // With no transaction the count stays 0 (set above), also once prepared lines
                    // are posted.
                    invoice.PreparedForReturnLineCount = baseDocLines.Count;
                }
            }
            return invoices;
        }

        public List<ARInvoiceLine> GetARInvoiceLines(BLRequestContext request, int docEntry, int branchId)
        {
            if (Database.ARInvoiceLines == null)
                return new List<ARInvoiceLine>();
            // Only lines still open are returned, ordered by visual order within the document.
            List<ARInvoiceLine> lines = Database.ARInvoiceLines.Where(l => l.DocEntry == docEntry
                && l.RemainingOpenQuantity > 0).OrderBy(l => l.DocEntry).ThenBy(l => l.VisualOrder).ToList();
            lines.ForEach(l => l.Item = GetItem(null, l.ItemCode));
            lines.ForEach(l => l.ItemName = l.Item.ItemName);
            // What the pending credit notes on the line hold, in the line's unit.
            lines.ForEach(l => l.PreparedForReturnQuantity = PreparedQuantity(docEntry, l.LineNumber, BXMobileLMSData.Enums.VVDocumentType.VVDocumentTypeEnum.ARInvoice, BXMobileLMSData.Enums.VVDocumentType.VVDocumentTypeEnum.CreditNote) / l.ItemsPerUnit);
            return lines;
        }

        public ARInvoice GetARInvoice(BLRequestContext request, int docNumber, int branchId)
        {
            if (Database.ARInvoices == null) return null;
            return Database.ARInvoices.SingleOrDefault(i => i.DocNum == docNumber);
        }

        public ARReserveInvoice GetARReserveInvoice(BLRequestContext request, int docNumber, int branchId)
        {
            if (Database.ARReserveInvoices == null) return null;
            return Database.ARReserveInvoices.SingleOrDefault(i => i.DocNum == docNumber);
        }

        public List<ARReserveInvoiceLine> GetARReserveInvoiceLines(BLRequestContext request, int docEntry, int branchId)
        {
            if (Database.ARReserveInvoiceLines == null)
                return new List<ARReserveInvoiceLine>();
            List<ARReserveInvoiceLine> reserveInvoiceLines = Database.ARReserveInvoiceLines.Where(l => l.DocEntry == docEntry
                && l.RemainingOpenQuantity > 0).OrderBy(l => l.DocEntry).ThenBy(l => l.VisualOrder).ToList();
            // Each open line is completed by FillPrepared, passing ARInvoice as the document type
            // and the caller's branch.
            reserveInvoiceLines.ForEach(l => FillPrepared(l, BXMobileLMSData.Enums.VVDocumentType.VVDocumentTypeEnum.ARInvoice, branchId));
            return reserveInvoiceLines;
        }

        public Batch GetBatch(BLRequestContext request, string itemCode, string batchNumber)
        {
            if (Database.Batches == null) return null;
            // An empty item code matches a batch of any item; FirstOrDefault returns the first
            // match instead of throwing on duplicates.
            Batch batch = Database.Batches.FirstOrDefault(b => (string.IsNullOrEmpty(itemCode) || b.ItemCode == itemCode)
                && b.BatchNumber == batchNumber);
            return batch;
        }

        public List<Batch> QueryBatchesByBinOrWarehouse(BLRequestContext request, string itemCode, string binOrWarehouse, int branchId)
        {
            // Unlike the other list queries, missing batch data yields null rather than an empty
            // list.
            if (Database.Batches == null) return null;
            // With no bin or warehouse given, every batch of the item is returned.
            if (String.IsNullOrEmpty(binOrWarehouse))
                return Database.Batches.Where(b => b.ItemCode == itemCode).ToList();
            // The code is tried as a warehouse first and only then as a bin; SingleOrDefault
            // throws if two warehouses share it.
            Warehouse warehouse = Database.Warehouses.SingleOrDefault(w => w.WarehouseCode == binOrWarehouse);
            List<BinLocationStockBatch> binLocationStock;
            if (warehouse != null)
                binLocationStock = GetBinLocationStocksBatch(null, warehouse.WarehouseCode, null, itemCode, null, false, branchId);
            else
            {
                // When no warehouse matches, the code must name exactly one bin. Otherwise
                // SingleOrDefault throws, or returns null and no batches are returned.
                BinLocation bin = Database.BinLocations.SingleOrDefault(b => b.BinLocationCode == binOrWarehouse);
                if (bin == null)
                    return new List<Batch>();
                binLocationStock = GetBinLocationStocksBatch(null, bin.WarehouseCode, bin.BinLocationCode, itemCode, null, false, branchId);
            }
            // Collects distinct batch numbers from the stock rows, e.g. rows with batches 5, 5 and
            // 7 give 5 and 7.
            List<int> absEntries = new List<int>();
            foreach (var stock in binLocationStock)
                if (!absEntries.Contains(stock.BatchInternalNumber))
                    absEntries.Add(stock.BatchInternalNumber);
            // Only batches of the requested item whose AbsEntry appears in the stock are returned.
            return Database.Batches.Where(b => absEntries.Contains(b.AbsEntry) && b.ItemCode == itemCode).ToList();
        }

        public bool SetBinLocationLock(BLRequestContext request, string binCode, bool enable)
        {
            // enable unlocks the bin, otherwise it is locked (made inactive); an unknown bin fails.
            BinLocation bin = Database.BinLocations == null ? null : Database.BinLocations.SingleOrDefault(b => b.BinLocationCode == binCode);
            if (bin == null) return false;
            // The stored bin object is changed in place, so later queries see the new state.
            bin.IsInactive = !enable;
            return true;
        }

        public bool SetBinLocation(BLRequestContext request, string binCode, Dictionary<string, object> userFields)
        {
            // The bin's user fields are kept by bin code; an unknown bin fails.
            if (Database.BinLocations == null || !Database.BinLocations.Any(b => b.BinLocationCode == binCode)) return false;
            // The indexer replaces any fields stored earlier for the bin as a whole; they are not
            // merged.
            Database.BinLocationUserFields[binCode] = userFields;
            return true;
        }

        #endregion

    }
}
