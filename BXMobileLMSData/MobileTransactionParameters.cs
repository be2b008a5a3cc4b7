/*
 * Holds data only, with no logic. The fields are grouped in the order head, base document and mode
 * flags, line, batch, serial, and attachments.
 */
using System;
using System.Collections.Generic;
using BXMobileLMSData.Enums;

namespace BXMobileLMSData
{
    /// <summary>
    /// One prepared mobile transaction as the client hands it to the service: what goes into the
    /// head (document type, partner, dates), the line (base document line, item, warehouses,
    /// price) and its entries (quantity, bin, batch, one entry per serial number).
    /// HeadCode and LineCode come back filled once the transaction is prepared.
    /// </summary>
    public class MobileTransactionParameters
    {
        public string HeadCode { get; set; }
        public string LineCode { get; set; }

        public VVDocumentType.VVDocumentTypeEnum DocType { get; set; }
        public int DocEntry { get; set; }
        public int DocLine { get; set; }
        public DateTime DocDate { get; set; }
        public DateTime PostingDate { get; set; }
        public bool IsDraft { get; set; }
        public string CardCode { get; set; }
        public string BusinessLogicUnitID { get; set; }
        public string ExternalDocumentNumber { get; set; }
        public string OriginatorSystem { get; set; }
        public string Ref2 { get; set; }
        public string Remarks { get; set; }
        public int EmployeeID { get; set; }
        public string POI { get; set; }
        public int FolioNumberFrom { get; set; }
        public int FolioNumberTo { get; set; }

        /// <summary>
        /// BaseDocType, BaseDocEntry and BaseDocLine together name one line of a base document;
        /// when they are not set, the ints stay 0 and the type stays at the enum's 0 value.
        /// </summary>
        public VVDocumentType.VVDocumentTypeEnum BaseDocType { get; set; }
        public int BaseDocEntry { get; set; }
        public int BaseDocLine { get; set; }
        public string BaseDocCardCode { get; set; }
        public bool CloseSourceLine { get; set; }
        public bool IsReceiptByProducts { get; set; }
        public bool IsSimpleAddMode { get; set; }

        public string ItemCode { get; set; }
        public decimal Quantity { get; set; }
        public decimal ItemsPerUnit { get; set; }
        public int UoMAbsEntry { get; set; }
        public string UoMCode { get; set; }
        public string WarehouseCode { get; set; }
        /// <summary>
        /// Each bin is named both by code and by internal number. The two are set separately and
        /// are not checked against each other here.
        /// </summary>
        public string BinCode { get; set; }
        public int BinInternalNumber { get; set; }
        /// <summary>
        /// The To-prefixed warehouse and bin fields mirror WarehouseCode, BinCode and
        /// BinInternalNumber for the receiving side.
        /// </summary>
        public string ToWarehouseCode { get; set; }
        public string ToBinCode { get; set; }
        public int ToBinInternalNumber { get; set; }
        public string AccountCode { get; set; }
        public string Currency { get; set; }
        public string DistributionRuleCode { get; set; }
        public int PriceListNumber { get; set; }
        public decimal UnitPrice { get; set; }
        public bool IsRejected { get; set; }

        public string BatchNum { get; set; }
        public string BatchAttribute1 { get; set; }
        public string BatchAttribute2 { get; set; }
        public string BatchDetails { get; set; }
        /// <summary>
        /// Batch and serial dates that are never set hold DateTime.MinValue rather than null.
        /// </summary>
        public DateTime BatchExpiryDate { get; set; }
        public DateTime BatchManufacturingDate { get; set; }
        public string Location { get; set; }

        /// <summary>
        /// SerialNumbers starts as null; a caller that sends no serials must either leave it null
        /// or give an empty list, and readers must handle both.
        /// </summary>
        public List<string> SerialNumbers { get; set; }
        public string SerialAttribute1 { get; set; }
        public string SerialAttribute2 { get; set; }
        public string SerialDetails { get; set; }
        public DateTime SerialExpiryDate { get; set; }
        public DateTime SerialManufacturingDate { get; set; }

        /// <summary>
        /// Maps each string key to its content split into byte arrays in a SortedList ordered by
        /// long key, so the chunks enumerate in key order. For example, chunks added under keys 1
        /// and then 0 still come out as key 0 first, then key 1.
        /// </summary>
        public Dictionary<string, SortedList<long, byte[]>> AttachmentFileContents { get; set; }
    }
}
