namespace BXMobileLMSData
{
    /// <summary>
    /// Line of a goods issue being prepared as a mobile transaction line (TransactionLineCode).
    /// Quantity is in inventory units; ItemsUnitMsr is the items per unit of the line.
    /// </summary>
    public class GoodsIssueLine
    {
        public int LineNumber { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public Item Item { get; set; }
        public bool ManageBatchNumbers { get; set; }
        public bool ManageSerialNumbers { get; set; }
        public string WarehouseCode { get; set; }
        public decimal Quantity { get; set; }
        public decimal Issued { get; set; }
        public decimal ItemsUnitMsr { get; set; }
        public string Unit { get; set; }
        public string UoMCode { get; set; }
        public int UoMEntry { get; set; }
        public string TransactionHeadCode { get; set; }
        public string TransactionLineCode { get; set; }

        public string UIUoM { get; set; }
        public string UIItem { get; set; }
        public string UIQuantity { get; set; }
        public string UIWarehouse { get; set; }
    }
}
