namespace BXMobileLMSData
{
    /// <summary>Price, currency, account and distribution rule the service proposes for a goods receipt or issue line.</summary>
    public class InventoryTransactionPricingParameters
    {
        public decimal Price { get; set; }
        public string Currency { get; set; }
        public string AccountNumber { get; set; }
        public string DistributionRule { get; set; }
    }
}
