using System;
using System.Collections.Generic;
using BXMobileLMSData.Enums;

namespace BXMobileLMSData
{
    /// <summary>
    /// A delivery (or a sales return request shown as one). LineCountPacked and
    /// LineCountPackableTotal are the packing progress; the SalesReturn* members hold the folio
    /// numbering entered for its return.
    /// </summary>
    public class Delivery : DeliveryBase
    {
        public List<DeliveryLine> Lines { get; set; }
        public DateTime DocDate { get; set; }
        public VVDocumentStatus.VVDocumentStatusEnum DocStatus { get; set; }
        public int LineCountPacked { get; set; }
        public int LineCountPackableTotal { get; set; }
        public string SalesReturnPOI { get; set; }
        public int SalesReturnFolioNumberFrom { get; set; }
        public int SalesReturnFolioNumberTo { get; set; }

        public string UIHeadCode { get; set; }
        public string UILineCount { get; set; }
        public string UIPacked { get; set; }
    }
}
