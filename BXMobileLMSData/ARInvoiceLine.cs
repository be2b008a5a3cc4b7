namespace BXMobileLMSData
{
    /// <summary>Line of an A/R invoice; ItemsPerUnit is items per unit of the line.</summary>
    public class ARInvoiceLine : DeliveryLineBase
    {
        public decimal ItemsPerUnit { get; set; }

        /// <summary>The line's UoM code when the line is kept in the base unit (one item per unit), else null.</summary>
        public string UoMCodeIfBaseUnit
        {
            get { return ItemsPerUnit == 1 ? UoM : null; }
        }
    }
}
