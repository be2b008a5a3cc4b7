/*
 * Describes the transfer of an item without batches or serials, together with its frozen state.
 */
namespace BXMobileLMSData
{
    public class BinStockTransferNormal : BinStockTransfer
    {
        public int FrozenByDocument { get; set; }
        public bool IsFrozen { get; set; }
    }
}
