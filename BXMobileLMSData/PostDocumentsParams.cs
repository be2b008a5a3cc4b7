/*
 * Holds data only, with no logic. The identifying lists and maps come first, then the boolean
 * options, then the single values that narrow a query.
 */
using System;
using System.Collections.Generic;
using BXMobileLMSData.Enums;

namespace BXMobileLMSData
{
    /// <summary>
    /// Body of the service's POST requests that post, query or change documents: who posts
    /// (EmpID, BranchId), which prepared transactions (HeadCodes) or base documents, and the
    /// options of the call. Each request fills only the fields it needs.
    /// </summary>
    public class PostDocumentsParams
    {
        public int EmpID { get; set; }
        public int BranchId { get; set; }
        /// <summary>
        /// HeadCodes holds values of the same kind as MobileTransactionParameters.HeadCode, the
        /// code that is filled once a transaction is prepared.
        /// </summary>
        public List<string> HeadCodes { get; set; }
        public List<int> BaseDocEntries { get; set; }
        public VVDocumentType.VVDocumentTypeEnum BaseDocumentType { get; set; }
        public int DeliveryDocEntry { get; set; }
        public List<UserFieldNamedParameter> UserFieldData { get; set; }
        public List<DetailedMobileLogData> DetailedMobileLogDataList { get; set; }
        public List<MobilePickingParameters> MobilePickingParams { get; set; }
        /// <summary>
        /// Uses two nested maps, a string key to an inner map of int key to decimal. For example,
        /// outer key "A" with inner {1: 5} holds 5 under key 1 within "A".
        /// </summary>
        public Dictionary<string, Dictionary<int, decimal>> ItemsInPackages { get; set; }
        public List<string> MenuCodes { get; set; }

        /// <summary>
        /// Each option defaults to false, so a request that does not set an option gets its false
        /// behavior.
        /// </summary>
        public bool IsCashAndCarry { get; set; }
        public bool IsDeliveryPackingPost { get; set; }
        public bool IsDraft { get; set; }
        public bool IsInvoice { get; set; }
        public bool IsIssue { get; set; }
        public bool IsPurchaseReturn { get; set; }
        public bool IsUpdate { get; set; }
        public bool FreeGRPO { get; set; }
        public bool LimitResults { get; set; }
        public bool LoadAllSerials { get; set; }
        public bool NoMerge { get; set; }
        public bool SumQuantities { get; set; }

        /// <summary>
        /// The pick list and package numbers default to 0 when a request does not use them.
        /// </summary>
        public int PickListAbsEntry { get; set; }
        public int PickListLineNumber { get; set; }
        public int PickListSBBLineNumber { get; set; }
        public int PackageNumber { get; set; }
        public int PageNum { get; set; }
        public string CardCode { get; set; }
        /// <summary>
        /// DueDate stays DateTime.MinValue when not set.
        /// </summary>
        public DateTime DueDate { get; set; }
        public string ItemCode { get; set; }
        public string WarehouseCode { get; set; }
        public string BinLocationCode { get; set; }
        public int BinInternalNumber { get; set; }
        public string BatchNumber { get; set; }
        public string SerialNumber { get; set; }
    }
}
