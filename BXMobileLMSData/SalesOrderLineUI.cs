namespace BXMobileLMSData
{
    /// <summary>A sales order line with the display values the lines screens bind to by name.</summary>
    public class SalesOrderLineUI : SalesOrderLine
    {
        public string UIItemCode { get; set; }
        public string UILineNumber { get; set; }
        public string UILineStatus { get; set; }
        public string UIQuantityDetails { get; set; }
        public string UIWarehouse { get; set; }
        public string UIDistNumber { get; set; }
        public bool UIIsPrepared { get; set; }
        public bool UIAvailableStocksInWarehouse { get; set; }
    }
}
