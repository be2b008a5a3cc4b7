/*
 * Records one counted quantity of an item in a bin, keyed by BinInternalNumber and WarehouseCode.
 * BatchNumber or SerialNumber names the batch or serial that was counted.
 */
namespace BXMobileLMSData
{
    public class BinLocationCountedStock
    {
        public string BatchNumber { get; set; }
        public int BinInternalNumber { get; set; }
        public decimal CountedQuantity { get; set; }
        public string ItemCode { get; set; }
        public string SerialNumber { get; set; }
        public string UoM { get; set; }
        public string WarehouseCode { get; set; }
    }
}
