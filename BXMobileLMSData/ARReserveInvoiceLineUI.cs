namespace BXMobileLMSData
{
    /// <summary>An A/R reserve invoice line with the display values the lines screen binds to by name.</summary>
    public class ARReserveInvoiceLineUI : ARReserveInvoiceLine
    {
        public string UIItemCode { get; set; }
        public string UILineNumber { get; set; }
        public string UIQuantityDetails { get; set; }
        public string UIWarehouse { get; set; }
        public string UIWarehouseStatus { get; set; }
        public bool UIIsPrepared { get; set; }
        public bool UIAvailableStocksInWarehouse { get; set; }
    }
}
