/*
 * Describes the transfer of one serial-managed unit, identified by serial number, internal number
 * and TransactionEntryCode.
 */
namespace BXMobileLMSData
{
    public class BinStockTransferSerial : BinStockTransfer
    {
        public int SerialInterNumber { get; set; }
        public string SerialNumber { get; set; }
        public string TransactionEntryCode { get; set; }
        public string UISerialNumber { get; set; }
    }
}
