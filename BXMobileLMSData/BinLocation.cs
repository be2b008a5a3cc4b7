/*
 * Describes a bin in the warehouse named by WarehouseCode, keyed by InternalNumber, with an
 * inactive flag; Warehouse.ReceivingBinLocations lists these.
 */
namespace BXMobileLMSData
{
    public class BinLocation
    {
        public string BinLocationCode { get; set; }
        public string Description { get; set; }
        public int InternalNumber { get; set; }
        public bool IsInactive { get; set; }
        public bool UIIsStarted { get; set; }
        public string WarehouseCode { get; set; }
    }
}
