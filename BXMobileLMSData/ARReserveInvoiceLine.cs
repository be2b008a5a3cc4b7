using BXMobileLMSData.Enums;

namespace BXMobileLMSData
{
    /// <summary>Line of an A/R reserve invoice.</summary>
    public class ARReserveInvoiceLine : SalesDocumentLineBase
    {
        public VVWarehouseStatus.VVWarehouseStatusEnum WarehouseStatus { get; set; }
    }
}
