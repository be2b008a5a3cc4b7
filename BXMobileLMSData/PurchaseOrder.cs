/*
 * Describes a purchase document that adds an Open or Closed DocStatus, with Open as the default.
 */
using BXMobileLMSData.Enums;

namespace BXMobileLMSData
{
    public class PurchaseOrder : PurchaseDocumentBase
    {
        public VVDocumentStatus.VVDocumentStatusEnum DocStatus { get; set; }
    }
}
