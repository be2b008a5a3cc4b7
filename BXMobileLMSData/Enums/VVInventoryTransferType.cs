namespace BXMobileLMSData.Enums
{
    /// <summary>
    /// Kind of stock transfer a transfer screen works on: a direct transfer between warehouses,
    /// a transfer request, or a recommendation. Names after the first of a line are other
    /// spellings the callers use for the same kind.
    /// </summary>
    public class VVInventoryTransferType
    {
        public enum VVInventoryTransferTypeEnum
        {
            Standard = 0, VVInventoryTransferTypeWarehouseToWarehouse = Standard,
            StockTransfer = 1, StockTransferRequest = StockTransfer, Straight = StockTransfer, VVInventoryTransferTypeIn = StockTransfer,
                BinToWarehouse = StockTransfer, Request = StockTransfer,
            IncomingRecommendation = 2,
            ReplenishmentRecommendation = 3,
        }
    }
}
