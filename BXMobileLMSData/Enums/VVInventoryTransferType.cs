namespace BXMobileLMSData.Enums
{
    /// <summary>
    /// Kind of stock transfer a transfer screen works on: Standard for a direct transfer or a
    /// transfer request, else the kind of recommendation.
    /// </summary>
    public class VVInventoryTransferType
    {
        public enum VVInventoryTransferTypeEnum
        {
            Standard = 0,
            IncomingRecommendation = 2,
            ReplenishmentRecommendation = 3,
        }
    }
}
