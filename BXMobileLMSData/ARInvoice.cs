using System.Collections.Generic;

namespace BXMobileLMSData
{
    /// <summary>An A/R invoice, the base of a credit note.</summary>
    public class ARInvoice : DeliveryBase
    {
        public List<ARInvoiceLine> Lines { get; set; }

        public string UIReturned { get; set; }
    }
}
