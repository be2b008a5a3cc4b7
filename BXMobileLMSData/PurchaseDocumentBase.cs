using System;

namespace BXMobileLMSData
{
    /// <summary>
    /// Head of a purchase document shown for goods receipt: a purchase order, an A/P reserve invoice,
    /// a goods receipt PO draft or a goods return request. The UI* members hold the display strings
    /// that the screens fill in and bind to by name.
    /// </summary>
    public class PurchaseDocumentBase
    {
        public int DocEntry { get; set; }
        public int DocNum { get; set; }
        public string CardCode { get; set; }
        public string CardName { get; set; }
        public DateTime DocDueDate { get; set; }
        public string Comments { get; set; }
        public bool IsPurchaseOrder { get; set; }
        public bool IsDraftGRPO { get; set; }
        public bool IsGoodsReturnRequest { get; set; }
        public int LineCountOpen { get; set; }
        public int Received { get; set; }

        public string UICardCode { get; set; }
        public string UIDocDueDate { get; set; }
        public string UIDocNum { get; set; }
        public string UIReceived { get; set; }
        public string UIRemarks { get; set; }
    }
}
