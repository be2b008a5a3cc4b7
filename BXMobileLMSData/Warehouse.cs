/*
 * Describes a warehouse by code and name, whether bins are activated, and the bin locations listed
 * for receiving. That list starts as null, not empty.
 */
using System.Collections.Generic;

namespace BXMobileLMSData
{
    public class Warehouse
    {
        public bool BinActivated { get; set; }
        public List<BinLocation> ReceivingBinLocations { get; set; }
        public string UIWarehouseCode { get; set; }
        public string UIWarehouseName { get; set; }
        public string WarehouseCode { get; set; }
        public string WarehouseName { get; set; }
    }
}
