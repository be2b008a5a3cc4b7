namespace BXMobileLMSData
{
    /// <summary>
    /// Line of a delivery; also a line of a delivery being created on the device (cash and carry,
    /// batch delivery), which carries its transaction head and line codes. Quantity is the line
    /// quantity, DeliveredQuantity what of it is delivered; ItemsUnitMsr is items per unit.
    /// </summary>
    public class DeliveryLine : DeliveryLineBase
    {
        public decimal Quantity { get; set; }
        public decimal DeliveredQuantity { get; set; }
        public decimal ItemsUnitMsr { get; set; }
        public int UoMEntry { get; set; }
        public string TransactionHeadCode { get; set; }
        public string TransactionLineCode { get; set; }

        /// <summary>The line's UoM code when the line is kept in the base unit (one item per unit), else null.</summary>
        public string UoMCodeIfBaseUnit
        {
            get { return ItemsUnitMsr == 1 ? UoM : null; }
        }
    }
}
