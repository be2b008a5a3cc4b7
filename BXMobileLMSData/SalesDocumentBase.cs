using System;
using BXMobileLMSData.Enums;

namespace BXMobileLMSData
{
    /// <summary>
    /// Head of an open sales document that can be issued: a sales order (IsSalesOrder) or an A/R
    /// reserve invoice (IsReserveInvoice). Delivered and PreparedForTransfer count the lines that
    /// have prepared transactions. The UI* members hold the display values the screens fill in and
    /// bind to by name.
    /// </summary>
    public class SalesDocumentBase
    {
        public int DocEntry { get; set; }
        public int DocNum { get; set; }
        public DateTime DocDate { get; set; }
        public DateTime DocDueDate { get; set; }
        public string CardCode { get; set; }
        public string CardName { get; set; }
        public string Remarks { get; set; }
        public string ShipToAddress { get; set; }
        public VVDocumentStatus.VVDocumentStatusEnum DocStatus { get; set; }
        public VVWarehouseStatus.VVWarehouseStatusEnum WarehouseStatus { get; set; }
        public bool IsSalesOrder { get; set; }
        public bool IsReserveInvoice { get; set; }
        public int LineCountOpen { get; set; }
        public int Delivered { get; set; }
        public int PreparedForTransfer { get; set; }
        public bool AvailableStocksInWarehouseForLines { get; set; }
        public bool HasNonInventoryItem { get; set; }
        public string TransactionHeadCode { get; set; }

        public string UICardCode { get; set; }
        public string UIDelivered { get; set; }
        public string UIDocDueDate { get; set; }
        public string UIDocNum { get; set; }
        public string UILineCount { get; set; }
        public string UIRemarks { get; set; }
        public bool UIAvailableStocksInWarehouseForLines { get; set; }
        public bool UIDetails { get; set; }
    }
}
