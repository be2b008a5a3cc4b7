namespace BXMobileLMSData
{
    /// <summary>
    /// An item of a delivery shown for packing, in one unit (UoMEntry): QuantityTotal delivered,
    /// QuantityInPackage already packed, PreparedForPacking entered on the device and not yet posted.
    /// </summary>
    public class ItemInPackage
    {
        public int DocEntry { get; set; }
        public string ItemCode { get; set; }
        public Item Item { get; set; }
        public string Unit { get; set; }
        public int UoMEntry { get; set; }
        public decimal ItemsPerUnit { get; set; }
        public decimal QuantityTotal { get; set; }
        public decimal QuantityInPackage { get; set; }
        public decimal PreparedForPacking { get; set; }
    }
}
