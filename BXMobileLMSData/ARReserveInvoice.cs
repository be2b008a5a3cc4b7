using System.Collections.Generic;

namespace BXMobileLMSData
{
    /// <summary>An A/R reserve invoice, issued like a sales order.</summary>
    public class ARReserveInvoice : SalesDocumentBase
    {
        public List<ARReserveInvoiceLine> Lines { get; set; }
    }
}
