/*
 * Holds one counted line of stock in a bin: the item, bin, warehouse, counted quantity and UoM.
 * Batch fields and serial fields sit side by side, so a single type can hold a row of any
 * ItemType, and the set that does not apply is simply left unset. The UI-prefixed strings carry
 * the display form of the values.
 */
using System;

namespace BXMobileLMSData
{
    public class CountedStock
    {
        public string BatchAttribute1 { get; set; }
        public string BatchAttribute2 { get; set; }
        public string BatchDetails { get; set; }
        /// <summary>
        /// A date field that is never set holds DateTime.MinValue, not null, so callers cannot use
        /// null to detect a missing expiry or manufacturing date.
        /// </summary>
        public DateTime BatchExpiryDate { get; set; }
        public DateTime BatchManufacturingDate { get; set; }
        public string BatchNumber { get; set; }
        public int BinInternalNumber { get; set; }
        public string BinLocationCode { get; set; }
        public decimal CountedQuantity { get; set; }
        /// <summary>
        /// Item and the plain ItemCode and ItemName are separate properties, and this class does
        /// not keep them in step.
        /// </summary>
        public Item Item { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public ItemType ItemType { get; set; }
        public string Location { get; set; }
        public decimal QuantityMultiplier { get; set; }
        public string SerialAttribute1 { get; set; }
        public string SerialAttribute2 { get; set; }
        public string SerialDetails { get; set; }
        public DateTime SerialExpiryDate { get; set; }
        public DateTime SerialManufacturingDate { get; set; }
        public string SerialNumber { get; set; }
        public string UIBatchOrSerial { get; set; }
        public string UIBinLocationCode { get; set; }
        public string UIItemCode { get; set; }
        public string UIQuantity { get; set; }
        public string UoM { get; set; }
        public string WarehouseCode { get; set; }
    }
}
