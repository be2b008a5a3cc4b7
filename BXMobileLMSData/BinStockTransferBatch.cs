/*
 * Describes the transfer of a batch-managed item, naming the batch by internal number and by batch
 * number.
 */
namespace BXMobileLMSData
{
    public class BinStockTransferBatch : BinStockTransfer
    {
        public int BatchInternalNumber { get; set; }
        public string BatchNumber { get; set; }
        public string UIBatchNumber { get; set; }
        public string UIItemCode { get; set; }
    }
}
