namespace BXMobileLMSData.Enums
{
    /// <summary>
    /// Kind of stock transfer a transfer screen works on: a direct transfer between warehouses,
    /// a transfer request, or a recommendation.
    /// </summary>
    public class VVInventoryTransferType
    {
        public enum VVInventoryTransferTypeEnum
        {
            Standard = 0,
            StockTransfer = 1,
            IncomingRecommendation = 2,
            ReplenishmentRecommendation = 3,
        }
    }
}
