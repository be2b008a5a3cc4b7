using System.Collections.Generic;

namespace BXMobileLMSData
{
    /// <summary>
    /// A sales order. HeadCode is the mobile transaction head of an order created on the device
    /// (batch sales order creation).
    /// </summary>
    public class SalesOrder : SalesDocumentBase
    {
        public List<SalesOrderLine> Lines { get; set; }
        public string HeadCode { get; set; }

        public string UIHeadCode { get; set; }
        public string UIPreparedForTransfer { get; set; }
    }
}
