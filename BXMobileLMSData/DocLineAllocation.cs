namespace BXMobileLMSData
{
    /// <summary>
    /// Stock of a document line allocated to a warehouse or bin location and, for batch or serial
    /// items, to one batch or serial number (DistNumber).
    /// </summary>
    public class DocLineAllocation
    {
        public int BaseDocEntry { get; set; }
        public int BaseDocNumber { get; set; }
        public int BaseDocLineNumber { get; set; }
        public string ItemCode { get; set; }
        public string WarehouseCode { get; set; }
        public string BinCode { get; set; }
        public int BinInternalNumber { get; set; }
        public string DistNumber { get; set; }
        public int SnBMDAbs { get; set; }
        public decimal Quantity { get; set; }
        public decimal StockQuantity { get; set; }
    }
}
