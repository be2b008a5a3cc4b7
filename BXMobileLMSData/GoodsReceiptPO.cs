using System;
using System.Collections.Generic;
using BXMobileLMSData.Enums;

namespace BXMobileLMSData
{
    /// <summary>
    /// A goods receipt (PO) document, or one being prepared as a mobile transaction (HeadCode).
    /// The UI* members hold the display strings the screens fill in and bind to by name.
    /// </summary>
    public class GoodsReceiptPO
    {
        public int DocEntry { get; set; }
        public int DocNum { get; set; }
        public DateTime DocDate { get; set; }
        public DateTime DocDueDate { get; set; }
        public VVDocumentStatus.VVDocumentStatusEnum DocStatus { get; set; }
        public bool Cancelled { get; set; }
        public string CardCode { get; set; }
        public string CardName { get; set; }
        public string HeadCode { get; set; }
        public int LineCount { get; set; }
        public string Remarks { get; set; }
        public string POI { get; set; }
        public int FolioNumberFrom { get; set; }
        public int FolioNumberTo { get; set; }
        public List<PurchaseOrderLine> Lines { get; set; }

        public string UIDocDate { get; set; }
        public string UIHeadCode { get; set; }
        public string UILineCount { get; set; }
        public string UIRemarks { get; set; }
        public string UISupplier { get; set; }
        public bool UIPOIPresent { get; set; }
    }
}
