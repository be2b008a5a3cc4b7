/*
 * Holds a demo copy of the LMS data, loaded from a JSON file embedded in the assembly and reached
 * through the lazily created instance Me. InitData must run before DB is read. It deserializes the
 * resource into DemoDBClass, replaces null collections with empty ones, then fills values derived
 * from other rows: item names and flags on lines, bin numbers on stock rows, and the Lines of
 * document heads, found by matching item codes and entry numbers across the flat lists. After
 * that, callers read and change these lists in memory. Two static helpers list the outgoing stock
 * document types, and SetHeadAndChildrenToProcessed marks a mobile transaction and its rows as
 * processed.
 */
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using BxServiceCommon.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BXMobileLMSClient.Demo
{
    /// <summary>
    /// Because there is not always access to a sap backend, the demo can be run using a static local copy of the database.
    /// </summary>
    public class LMSDemoDB
    {
        /// <summary>
        /// Stays null until InitData has run once; after that it is the single in-memory store that
        /// all demo reads and writes go through.
        /// </summary>
        public DemoDBClass DB;

        /// <summary>
        /// Backing field for Me; it holds the only instance that Me hands out.
        /// </summary>
        private static LMSDemoDB TheLMSDemoDB;
        /// <summary>
        /// Creates the instance on first access and returns the same one afterwards. Getting it
        /// does not load data, so InitData still has to be called before DB is used.
        /// </summary>
        public static LMSDemoDB Me { get { if (TheLMSDemoDB == null) TheLMSDemoDB = new LMSDemoDB(); return TheLMSDemoDB; } }

        /// <summary>
        /// Mirrors the shape of the embedded JSON, so the property names must match the file's
        /// keys. Properties with an initializer stay non-null when the JSON omits them; the others
        /// are null until InitCollections runs.
        /// </summary>
        public class DemoDBClass
        {
            public List<Employee> Employees { get; set; }

            public List<BusinessPartner> BusinessPartners { get; set; }

            public List<Warehouse> Warehouses { get; set; }

            public List<BinLocation> BinLocations { get; set; }

            /// <summary>
            /// Not read or filled by the loading code here, so its contents come only from the JSON
            /// or from later callers.
            /// </summary>
            public Dictionary<string, Dictionary<string, object>> BinLocationUserFields { get; set; } = new Dictionary<string, Dictionary<string, object>>();

            public List<PrintingParameters> PrintedLabels { get; set; } = new List<PrintingParameters>();

            public List<Item> Items { get; set; }

            public List<Batch> Batches { get; set; }

            public List<SerialNumberMaster> Serials { get; set; }

            public List<BinLocationStockNormal> BinLocationStocksNormal { get; set; }

            public List<BinLocationStockBatch> BinLocationStocksBatch { get; set; }

            public List<BinLocationStockSerial> BinLocationStocksSerial { get; set; }

            public List<WarehouseItem> WarehouseItems { get; set; }

            public List<UoM> UoMs { get; set; }

            public List<UoMGroup> UoMGroups { get; set; }

            public List<UoMGroupDetails> UoMGroupDetails { get; set; }

            public List<MobileTransactionHead> MobileTransactionHeads { get; set; }

            public List<MobileTransactionLine> MobileTransactionLines { get; set; }

            public List<MobileTransactionEntry> MobileTransactionEntries { get; set; }

            public List<MobilePickingParameters> MobilePickings { get; set; }

            public List<InventoryCountingParameters> MobileCountings { get; set; }



            /// <summary>
            /// Typed as the base class, so it depends on TypeNameHandling.Auto in InitData to
            /// rebuild the derived document types named in the JSON.
            /// </summary>
            public List<PurchaseDocumentBase> PurchaseDocs { get; set; }

            public List<PurchaseOrderLine> PurchaseOrderLines { get; set; }
            
            public List<APReserveInvoiceLine> APReserveInvoiceLines { get; set; }

            public List<SalesOrder> SalesOrders { get; set; }

            public List<SalesOrderLine> SalesOrderLines { get; set; }

            public List<ARReserveInvoice> ARReserveInvoices { get; set; }

            public List<ARReserveInvoiceLine> ARReserveInvoiceLines { get; set; }

            public List<ARInvoice> ARInvoices { get; set; }

            public List<ARInvoiceLine> ARInvoiceLines { get; set; }
            
            public List<ProductionOrder> ProductionOrders { get; set; }

            public List<ProductionOrderLine> ProductionOrderLines { get; set; }

            public List<GoodsReceiptPO> GoodsReceiptPOs { get; set; }

            public List<GoodsReceiptPOLine> GoodsReceiptPOLines { get; set; }

            public List<Delivery> Deliveries { get; set; }

            public List<DeliveryLine> DeliveryLines { get; set; }

            public List<InventoryCounting> InventoryCountingDocs { get; set; }

            public List<PickList> PickLists { get; set; }

            public List<PickListLine> PickListLines { get; set; }

            public List<PickListLineSerBatBin> PickListLineSBBs { get; set; }

            /// <summary>The serials and batches each document line was made out for, by document type.</summary>
            public Dictionary<int, List<DocLineAllocation>> DocLineAllocations { get; set; }

            public List<BusinessPlace> BusinessPlaces { get; set; }

            public List<Printer> Printers { get; set; }

            /// <summary>
            /// Sales return requests reuse the delivery head and line types, and goods return
            /// request lines reuse the purchase order line type.
            /// </summary>
            public List<Delivery> SalesReturnRequests { get; set; }

            public List<DeliveryLine> SalesReturnRequestLines { get; set; }

            public List<GoodsReturnRequest> GoodsReturnRequests { get; set; }

            public List<PurchaseOrderLine> GoodsReturnRequestLines { get; set; }

            public List<StockTransfer> StockTransferRequests { get; set; }

            public List<StockTransferLine> StockTransferRequestLines { get; set; }

            public List<DocumentDraft> DocumentDrafts { get; set; }

            public List<DocumentDraftLine> DocumentDraftLines { get; set; }

            public List<DeliveryPackage> DeliveryPackages { get; set; }

            public List<DatabaseEntry> Databases { get; set; }

            public List<DemoFile> Files { get; set; }

            public CustomizationData Customization { get; set; }

            public List<DemoUserQuery> UserQueries { get; set; }

            /// <summary>The survey and news links handed out with the configuration.</summary>
            public Configuration Configuration { get; set; }



            /// <summary>
            /// Static, so one counter is shared by the whole process and is not reset when InitData
            /// runs.
            /// </summary>
            static int mySequence = 0;
            /// <summary>
            /// Each read advances the counter before returning it, so the first read gives "1", the
            /// next "2", and so on; reading it twice for one value yields two different strings.
            /// </summary>
            public static string Sequence
            {
                get
                {
                    mySequence++;
                    return mySequence.ToString();
                }
            }
        }

        /// <summary>
        /// A transaction head kept in the demo store; its Code is the key that lines and entries
        /// refer to through their HeadCode.
        /// </summary>
        public class MobileTransactionHead
        {
            /// <summary>
            /// Starts empty and is not filled by the loading code here;
            /// SetHeadAndChildrenToProcessed finds the rows through DB.MobileTransactionLines
            /// instead of this list.
            /// </summary>
            public List<MobileTransactionLine> Lines = new List<MobileTransactionLine>();

            public string Code;
            public VVDocumentType.VVDocumentTypeEnum BaseDocTypeTrans;
            public string BusinessLogicUnitID;
            public string CardCode;
            public string CardName;
            public int DocEntry;
            public int DocNumber;
            public VVDocumentType.VVDocumentTypeEnum DocType;
            public string ExternalDocNumber;
            public bool IsDraft;
            public int LineCountTrans;
            public string OriginatorSystem;
            public DateTime PostingDate;
            public string POI;
            public int FolioNumberFrom;
            public int FolioNumberTo;
            public DateTime ProcessingDate;
            public string ProcessingErrorMessage;
            public bool ProcessingHasError;
            public int ProcessingRetryCount;
            public DateTime ProcessingTime;
            public string Ref2;
            public string Remarks;
            public VVTransactionStatus.VVTransactionStatusEnum TransactionStatus;
        }

        /// <summary>
        /// One transaction line; HeadCode ties it to its MobileTransactionHead by that head's Code.
        /// </summary>
        public class MobileTransactionLine
        {
            public string Code;
            public string HeadCode;
            public string AccountCode;
            public string BaseCardCode;
            public int BaseDocEntry;
            public int BaseDocLine;
            public int BaseDocNumberTrans;
            public VVDocumentType.VVDocumentTypeEnum BaseDocType;
            public bool CloseSourceLine;
            public string Currency;
            public string DistributionRuleCode;
            public int DocEntry;
            public int DocLine;
            public VVDocumentType.VVDocumentTypeEnum DocType;
            public int EntryCountTrans;
            public string ItemCode;
            public string ItemNameTrans;
            public bool ManageBatchNumbersTrans;
            public bool ManageSerialNumbersTrans;
            public int PriceListNumber;
            public decimal TotalEntryQuantityTrans;
            public string ToWHCode;
            public VVTransactionStatus.VVTransactionStatusEnum TransactionStatus;
            public decimal UnitPrice;
            public int UoMAbsEntry;
            public string UoMCode;
            public string WHCode;
        }

        /// <summary>
        /// One posted entry under a transaction line, tied to both its head and its line by
        /// HeadCode and LineCode.
        /// </summary>
        public class MobileTransactionEntry
        {
            public string Code;
            public string HeadCode;
            public string LineCode;

            public DateTime BatchAdmissionDate;
            public DateTime BatchExpiryDate;
            public DateTime BatchManufacturingDate;
            public string BatchNotes;
            public string BatchNumber;
            public bool BatchWriteAdmissionDate;
            public bool BatchWriteExpiryDate;
            public bool BatchWriteManufacturingDate;
            public bool BatchWriteNotes;

            public string BinCode;
            public int BinCodeInternalNumber;
            public string Comments;
            public int DocEntry;
            public int DocLine;
            public VVDocumentType.VVDocumentTypeEnum DocType;
            public int EmployeeID;
            public bool IsRejected;
            public string ItemCode;
            public string ItemNameTrans;
            public decimal ItemsPerUnit;
            public bool ManageBatchNumbersTrans;
            public bool ManageSerialNumbersTrans;
            public decimal Quantity;
            public string SerialNumber;
            public string ToBinCode;
            public int ToBinCodeInternalNumber;
            public string ToWHCodeTrans;
            public VVTransactionStatus.VVTransactionStatusEnum TransactionStatus;
            public int UoMAbsEntry;
            public string UoMCode;
            public string WHCodeTrans;
        }

        /// <summary>
        /// A file of a company database (e.g. a sound); Content is base64 in the JSON.
        /// </summary>
        public class DemoFile
        {
            public string CompanyDb;
            public string FileName;
            public byte[] Content;
        }

        /// <summary>
        /// A user query: the rows of the DemoDBClass collection named Collection whose FilterField
        /// equals the named parameter Parameter. Columns maps each result column to a property of
        /// the row, or to a fixed value written as "=value".
        /// </summary>
        public class DemoUserQuery
        {
            public string Name;
            public string Collection;
            public string FilterField;
            public string Parameter;
            public Dictionary<string, string> Columns;
        }

        #region Demo User
        /// <summary>
        /// Set only after loading and filling have both finished, so an exception part-way leaves
        /// it false and the next call starts over.
        /// </summary>
        private bool myIsInitialized = false;
        /// <summary>
        /// Loads the store once; later calls return at once and keep any in-memory changes made
        /// since the first load.
        /// </summary>
        public void InitData()
        {
            if (myIsInitialized) return;

            // GetManifestResourceStream returns null when no resource has this name, and the
            // StreamReader constructor then throws ArgumentNullException. The name must match the
            // default namespace plus the file's folder and name.
            var file = this.GetType().Assembly.GetManifestResourceStream("BXMobileLMSClient.Demo.LMSDemoDB.js");
            var reader = new JsonTextReader(new StreamReader(file));
            // With Auto, Json.NET reads $type entries from the file where the declared type
            // differs from the object's type, such as derived documents in PurchaseDocs.
            var serializer = new JsonSerializer { TypeNameHandling = TypeNameHandling.Auto };
            DB = serializer.Deserialize<DemoDBClass>(reader);

            // Must come before FillTransientData, whose ForEach calls would throw on any list the
            // JSON left null.
            InitCollections();
            FillTransientData();
            myIsInitialized = true;
        }

        /// <summary>
        /// Replaces each listed null collection with an empty one, and Customization and
        /// Configuration with default objects, so later code can iterate without null checks.
        /// Collections already present from the JSON are kept as they are.
        /// </summary>
        private void InitCollections()
        {
         
            if (DB.APReserveInvoiceLines == null) DB.APReserveInvoiceLines = new List<APReserveInvoiceLine>();
            if (DB.ARInvoiceLines == null) DB.ARInvoiceLines = new List<ARInvoiceLine>();
            if (DB.ARInvoices == null) DB.ARInvoices = new List<ARInvoice>();
            if (DB.ARReserveInvoiceLines == null) DB.ARReserveInvoiceLines = new List<ARReserveInvoiceLine>();
            if (DB.ARReserveInvoices == null) DB.ARReserveInvoices = new List<ARReserveInvoice>();
            if (DB.Batches == null) DB.Batches = new List<Batch>();
            if (DB.BinLocations == null) DB.BinLocations = new List<BinLocation>();
            if (DB.BinLocationStocksBatch == null) DB.BinLocationStocksBatch = new List<BinLocationStockBatch>();
            if (DB.BinLocationStocksNormal == null) DB.BinLocationStocksNormal = new List<BinLocationStockNormal>();
            if (DB.BinLocationStocksSerial == null) DB.BinLocationStocksSerial = new List<BinLocationStockSerial>();
            if (DB.BusinessPartners == null) DB.BusinessPartners = new List<BusinessPartner>();
            if (DB.Deliveries == null) DB.Deliveries = new List<Delivery>();
            if (DB.DeliveryLines == null) DB.DeliveryLines = new List<DeliveryLine>();
            if (DB.Employees == null) DB.Employees = new List<Employee>();
            if (DB.GoodsReceiptPOLines == null) DB.GoodsReceiptPOLines = new List<GoodsReceiptPOLine>();
            if (DB.GoodsReceiptPOs == null) DB.GoodsReceiptPOs = new List<GoodsReceiptPO>();
            if (DB.InventoryCountingDocs == null) DB.InventoryCountingDocs = new List<InventoryCounting>();
            if (DB.Items == null) DB.Items = new List<Item>();
            if (DB.MobilePickings == null) DB.MobilePickings = new List<MobilePickingParameters>();
            if (DB.MobileCountings == null) DB.MobileCountings = new List<InventoryCountingParameters>();
            if (DB.MobileTransactionEntries == null) DB.MobileTransactionEntries = new List<MobileTransactionEntry>();
            if (DB.MobileTransactionHeads == null) DB.MobileTransactionHeads = new List<MobileTransactionHead>();
            if (DB.MobileTransactionLines == null) DB.MobileTransactionLines = new List<MobileTransactionLine>();
            if (DB.PickLists == null) DB.PickLists = new List<PickList>();
            if (DB.PickListLines == null) DB.PickListLines = new List<PickListLine>();
            if (DB.PickListLineSBBs == null) DB.PickListLineSBBs = new List<PickListLineSerBatBin>();
            if (DB.DocLineAllocations == null) DB.DocLineAllocations = new Dictionary<int, List<DocLineAllocation>>();
            if (DB.ProductionOrderLines == null) DB.ProductionOrderLines = new List<ProductionOrderLine>();
            if (DB.ProductionOrders == null) DB.ProductionOrders = new List<ProductionOrder>();
            if (DB.PurchaseDocs == null) DB.PurchaseDocs = new List<PurchaseDocumentBase>();
            if (DB.PurchaseOrderLines == null) DB.PurchaseOrderLines = new List<PurchaseOrderLine>();
            if (DB.SalesOrderLines == null) DB.SalesOrderLines = new List<SalesOrderLine>();
            if (DB.SalesOrders == null) DB.SalesOrders = new List<SalesOrder>();
            if (DB.Serials == null) DB.Serials = new List<SerialNumberMaster>();
            if (DB.UoMGroupDetails == null) DB.UoMGroupDetails = new List<UoMGroupDetails>();
            if (DB.UoMGroups == null) DB.UoMGroups = new List<UoMGroup>();
            if (DB.UoMs == null) DB.UoMs = new List<UoM>();
            if (DB.Warehouses == null) DB.Warehouses = new List<Warehouse>();
            if (DB.WarehouseItems == null) DB.WarehouseItems = new List<WarehouseItem>();
            if (DB.BusinessPlaces == null) DB.BusinessPlaces = new List<BusinessPlace>();
            if (DB.Printers == null) DB.Printers = new List<Printer>();
            if (DB.SalesReturnRequests == null) DB.SalesReturnRequests = new List<Delivery>();
            if (DB.SalesReturnRequestLines == null) DB.SalesReturnRequestLines = new List<DeliveryLine>();
            if (DB.GoodsReturnRequests == null) DB.GoodsReturnRequests = new List<GoodsReturnRequest>();
            if (DB.GoodsReturnRequestLines == null) DB.GoodsReturnRequestLines = new List<PurchaseOrderLine>();
            if (DB.StockTransferRequests == null) DB.StockTransferRequests = new List<StockTransfer>();
            if (DB.StockTransferRequestLines == null) DB.StockTransferRequestLines = new List<StockTransferLine>();
            if (DB.DocumentDrafts == null) DB.DocumentDrafts = new List<DocumentDraft>();
            if (DB.DocumentDraftLines == null) DB.DocumentDraftLines = new List<DocumentDraftLine>();
            if (DB.DeliveryPackages == null) DB.DeliveryPackages = new List<DeliveryPackage>();
            if (DB.Databases == null) DB.Databases = new List<DatabaseEntry>();
            if (DB.Files == null) DB.Files = new List<DemoFile>();
            if (DB.Customization == null) DB.Customization = new CustomizationData();
            if (DB.UserQueries == null) DB.UserQueries = new List<DemoUserQuery>();
            if (DB.Configuration == null) DB.Configuration = new Configuration();
        }

        /// <summary>
        /// Derives per-row values from the loaded lists: it looks items up by code, copies their
        /// names and batch or serial flags onto rows, and attaches lines to their heads. The order
        /// of the blocks matters where a later block reads values set by an earlier one, as with
        /// pick list rows, then lines, then lists.
        /// </summary>
        private void FillTransientData()
        {
            DB.BinLocationStocksNormal.ForEach(s =>
            {
                // No lookup is done for an empty bin code. A code that matches no bin also yields
                // null, and the row then keeps its JSON warehouse code.
                var bin = string.IsNullOrEmpty(s.BinLocationCode) ? null : DB.BinLocations.FirstOrDefault(a => a.BinLocationCode == s.BinLocationCode);
                var item = DB.Items.FirstOrDefault(a => a.ItemCode == s.ItemCode);
                // Rows without a matching bin get internal number 0.
                s.BinInternalNumber = bin == null ? 0 : bin.InternalNumber;
                if (bin != null) s.WarehouseCode = bin.WarehouseCode;
                s.Item = item;
                s.ItemName = item != null ? item.ItemName : "???";
                // Batch management wins when an item has both flags set; an item with neither flag
                // is Normal.
                s.ItemType = item.ManageBatchNumbers ? ItemType.Batch : (item.ManageSerialNumbers ? ItemType.Serial : ItemType.Normal);
                // Stock rows are given no unit: entry -1 and an empty code.
                s.UoMEntry = -1;
                s.UoM = "";
            });
            // Serial stock rows get the same bin, item and type values as the normal rows above.
            DB.BinLocationStocksSerial.ForEach(s =>
            {
                var bin = string.IsNullOrEmpty(s.BinLocationCode) ? null : DB.BinLocations.FirstOrDefault(a => a.BinLocationCode == s.BinLocationCode);
                var item = DB.Items.FirstOrDefault(a => a.ItemCode == s.ItemCode);
                s.BinInternalNumber = bin == null ? 0 : bin.InternalNumber;
                if (bin != null) s.WarehouseCode = bin.WarehouseCode;
                s.Item = item;
                s.ItemName = item != null ? item.ItemName : "???";
                s.ItemType = item.ManageBatchNumbers ? ItemType.Batch : (item.ManageSerialNumbers ? ItemType.Serial : ItemType.Normal);
                s.UoMEntry = -1;
                s.UoM = "";
            });
            // Batch stock rows get the same bin, item and type values as the normal rows above.
            DB.BinLocationStocksBatch.ForEach(s =>
            {
                var bin = string.IsNullOrEmpty(s.BinLocationCode) ? null : DB.BinLocations.FirstOrDefault(a => a.BinLocationCode == s.BinLocationCode);
                var item = DB.Items.FirstOrDefault(a => a.ItemCode == s.ItemCode);
                s.BinInternalNumber = bin == null ? 0 : bin.InternalNumber;
                if (bin != null) s.WarehouseCode = bin.WarehouseCode;
                s.Item = item;
                s.ItemName = item != null ? item.ItemName : "???";
                s.ItemType = item.ManageBatchNumbers ? ItemType.Batch : (item.ManageSerialNumbers ? ItemType.Serial : ItemType.Normal);
                s.UoMEntry = -1;
                s.UoM = "";
            });

            // Purchase order lines copy the name and the batch and serial flags of the item with
            // the same code.
            DB.PurchaseOrderLines.ForEach(l =>
            {
                var item = DB.Items.FirstOrDefault(a => a.ItemCode == l.ItemCode);
                l.Item = item;
                l.ItemName = item != null ? item.ItemName : "???";
                l.ManageBatchNumbers = item.ManageBatchNumbers;
                l.ManageSerialNumbers = item.ManageSerialNumbers;
            });

            // Each sales order gets a new list of the sales order lines with its DocEntry. The
            // sales order lines themselves get no item data here.
            DB.SalesOrders.ForEach(o => o.Lines = DB.SalesOrderLines.Where(l => l.DocEntry == o.DocEntry).ToList());

            // Reserve invoice lines on the purchasing side get item name and flags the same way as
            // purchase order lines.
            DB.APReserveInvoiceLines.ForEach(l =>
            {
                var item = DB.Items.FirstOrDefault(a => a.ItemCode == l.ItemCode);
                l.Item = item;
                l.ItemName = item != null ? item.ItemName : "???";
                l.ManageBatchNumbers = item.ManageBatchNumbers;
                l.ManageSerialNumbers = item.ManageSerialNumbers;
            });

            // Each sales reserve invoice collects its lines by DocEntry from
            // ARReserveInvoiceLines.
            DB.ARReserveInvoices.ForEach(i => i.Lines = DB.ARReserveInvoiceLines.Where(l => l.DocEntry == i.DocEntry).ToList());

            DB.ARInvoiceLines.ForEach(l =>
            {
                var item = DB.Items.FirstOrDefault(a => a.ItemCode == l.ItemCode);
                l.Item = item;
                l.ItemName = item != null ? item.ItemName : "???";
                l.ManageBatchNumbers = item.ManageBatchNumbers;
                l.ManageSerialNumbers = item.ManageSerialNumbers;
            });

            // Runs after the invoice lines above, so the attached lines already carry item names
            // and flags.
            DB.ARInvoices.ForEach(i => i.Lines = DB.ARInvoiceLines.Where(l => l.DocEntry == i.DocEntry).ToList());

            DB.ProductionOrderLines.ForEach(l =>
            {
                // Production order lines name their item in ItemNo, not ItemCode, and only the
                // item and its name are copied.
                var item = DB.Items.FirstOrDefault(a => a.ItemCode == l.ItemNo);
                l.Item = item;
                l.ItemName = item != null ? item.ItemName : "???";
            });

            // Production orders match lines through DocAbsEntry against the order's AbsEntry, not
            // through DocEntry.
            DB.ProductionOrders.ForEach(o => o.Lines = DB.ProductionOrderLines.Where(l => l.DocAbsEntry == o.AbsEntry).ToList());

            // Goods receipt lines get item name and flags by item code, like the other document
            // lines.
            DB.GoodsReceiptPOLines.ForEach(l =>
            {
                var item = DB.Items.FirstOrDefault(a => a.ItemCode == l.ItemCode);
                l.Item = item;
                l.ItemName = item != null ? item.ItemName : "???";
                l.ManageBatchNumbers = item.ManageBatchNumbers;
                l.ManageSerialNumbers = item.ManageSerialNumbers;
            });

            DB.GoodsReceiptPOs.ForEach(r => r.Lines = DB.PurchaseOrderLines.Where(l => l.DocEntry == r.DocEntry).ToList());


            DB.DeliveryLines.ForEach(l =>
            {
                var item = DB.Items.FirstOrDefault(a => a.ItemCode == l.ItemCode);
                l.Item = item;
                l.ItemName = item != null ? item.ItemName : "???";
                l.ManageBatchNumbers = item.ManageBatchNumbers;
                l.ManageSerialNumbers = item.ManageSerialNumbers;
            });

            // Deliveries collect their already filled lines by DocEntry.
            DB.Deliveries.ForEach(d => d.Lines = DB.DeliveryLines.Where(l => l.DocEntry == d.DocEntry).ToList());

            DB.InventoryCountingDocs.ForEach(d =>
            {

                // Old counting dates are replaced with the current time. For example, if the
                // current year is Y, a date in Y-3 or earlier becomes now, while a date in Y-2 is
                // kept.
                if (d.CountDate.Year < (DateTime.Now.Year - 2)) d.CountDate = DateTime.Now;
                // Every counting document is forced to static counting and an open status,
                // whatever the JSON says.
                d.CountingType = VVCountingType.VVCountingTypeEnum.Static;
                d.Status = VVDocumentStatus.VVDocumentStatusEnum.Open;
            });

            DB.PickListLineSBBs.ForEach(s =>
            {
                var item = DB.Items.FirstOrDefault(i => i.ItemCode == s.ItemCode);
                s.ItemName = item != null ? item.ItemName : "???";
                // Batch-managed items map to Batches, serial-managed ones to SerialNumbers, and
                // items with neither flag to Unknown; batch wins when both flags are set.
                s.ManagementMethod = item.ManageBatchNumbers ? VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.Batches : (item.ManageSerialNumbers ? VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.SerialNumbers : VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.Unknown);
                // Every serial, batch and bin row starts as Released, whatever the file says.
                s.Status = VVPickStatus.VVPickStatusEnum.Released;
            });

            // This runs after the serial, batch and bin rows get their names and statuses, so the
            // rows attached here already carry those values. Every line is reset to Released; its base
            // type is the file's, a sales order where the file gives none.
            DB.PickListLines.ForEach(l =>
            {
                var item = DB.Items.FirstOrDefault(i => i.ItemCode == l.ItemCode);
                l.Item = item;
                l.ItemName = item != null ? item.ItemName : "???";
                l.ManageBatchNumbers = item.ManageBatchNumbers;
                l.ManageSerialNumbers = item.ManageSerialNumbers;
                // IsBatch and IsSerial repeat the item's flags, so they always agree with
                // ManageBatchNumbers and ManageSerialNumbers on a pick line.
                l.IsBatch = item.ManageBatchNumbers;
                l.IsSerial = item.ManageSerialNumbers;
                l.Status = VVPickStatus.VVPickStatusEnum.Released;
                if (l.BaseObjectType == 0) l.BaseObjectType = VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.SalesOrder;
                // Set on every pick line, with no check of the item's flags.
                l.IssuePrimarilyBySerialBatch = true;
                // A row belongs to the line when both the pick list entry AbsEntry and the
                // LineNumber match, so line numbers only need to be unique within one pick list.
                l.SerBatBins = DB.PickListLineSBBs.Where(s => s.AbsEntry == l.AbsEntry && s.LineNumber == l.LineNumber).ToList();
                // Runs after the default base type is set above, so rows under a line with no base
                // type in the file get SalesOrder too.
                l.SerBatBins.ForEach(s => s.BaseObjectTypeTrans = l.BaseObjectType);
            });

            // Must run after the pick lines are filled, because the row count below reads each
            // line's SerBatBins.
            DB.PickLists.ForEach(p =>
            {
                p.Status = VVPickStatus.VVPickStatusEnum.Released;
                // The pick date is set to the load time for every list.
                p.PickDate = DateTime.Now;
                p.Lines = DB.PickListLines.Where(l => l.AbsEntry == p.AbsEntry).ToList();
                // Counts the serial, batch and bin rows across the list's lines. For example,
                // lines with 3 and 1 rows give 4; a list with no lines gives 0.
                p.SBBLineCountOpen = p.Lines.Sum(l => l.SerBatBins.Count);
            });
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Converts each type from GetOutgoingStockDocumentTypes with VVDocumentType.ToInt, keeping
        /// that list's order and number of entries.
        /// </summary>
        public static List<int> GetOutgoingStockDocumentTypesAsInt()
        {
            var result = new List<int>();
            var stockDocTypes = GetOutgoingStockDocumentTypes();
            foreach (VVDocumentType.VVDocumentTypeEnum t in stockDocTypes)
            {
                result.Add(VVDocumentType.ToInt(t));
            }
            return result;
        }

        /// <summary>
        /// Builds a new list on each call, so callers may change the result without affecting later
        /// calls.
        /// </summary>
        public static List<VVDocumentType.VVDocumentTypeEnum> GetOutgoingStockDocumentTypes()
        {
            var result = new List<VVDocumentType.VVDocumentTypeEnum>();
            result.Add(VVDocumentType.VVDocumentTypeEnum.Delivery);
            result.Add(VVDocumentType.VVDocumentTypeEnum.SalesReturn);
            result.Add(VVDocumentType.VVDocumentTypeEnum.IssueForProduction);
            result.Add(VVDocumentType.VVDocumentTypeEnum.ARInvoice);
            result.Add(VVDocumentType.VVDocumentTypeEnum.SalesReturn);
            return result;
        }

        #endregion

        #region Transaction

        /// <summary>
        /// Marks the head and every line and entry whose HeadCode equals the head's Code. Rows are
        /// found in the flat DB lists, not in head.Lines, and entries are matched by head, not by
        /// LineCode.
        /// </summary>
        public void SetHeadAndChildrenToProcessed(MobileTransactionHead head)
        {
            // The head passed in is changed directly, whether or not it is in
            // DB.MobileTransactionHeads.
            head.TransactionStatus = VVTransactionStatus.VVTransactionStatusEnum.Processed;
            DB.MobileTransactionLines.ForEach(l => { if (l.HeadCode == head.Code) l.TransactionStatus = VVTransactionStatus.VVTransactionStatusEnum.Processed; });
            DB.MobileTransactionEntries.ForEach(e => { if (e.HeadCode == head.Code) e.TransactionStatus = VVTransactionStatus.VVTransactionStatusEnum.Processed; });
        }

        #endregion
    }

}
