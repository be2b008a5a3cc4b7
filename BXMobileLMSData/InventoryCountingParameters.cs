/*
 * Carries the input for one counting entry sent to the service: the document by DocEntry, the
 * user, item, warehouse and bin, the counted quantity with its UoM and UoM group, and the batch or
 * serial data with its attributes and dates. IsAdd and IsQuickCounting are mode flags for the
 * call, and both default to false.
 */
using System;

namespace BXMobileLMSData
{
    public class InventoryCountingParameters
    {
        public string BatchAttribute1 { get; set; }
        public string BatchAttribute2 { get; set; }
        public string BatchDetails { get; set; }
        public string BatchNumber { get; set; }
        public string BinCode { get; set; }
        public int BinInternalNumber { get; set; }
        public decimal CountedQuantity { get; set; }
        public int DocEntry { get; set; }
        /// <summary>
        /// Any of the four dates that is left unset holds DateTime.MinValue, so a missing date
        /// cannot be told apart by null.
        /// </summary>
        public DateTime ExpiryDate { get; set; }
        public bool IsAdd { get; set; }
        public bool IsQuickCounting { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string Location { get; set; }
        public DateTime ProductionDate { get; set; }
        public string SerialAttribute1 { get; set; }
        public string SerialAttribute2 { get; set; }
        public string SerialDetails { get; set; }
        public DateTime SerialExpiryDate { get; set; }
        public DateTime SerialManufacturingDate { get; set; }
        public string SerialNumber { get; set; }
        public string UoM { get; set; }
        public int UoMGroup { get; set; }
        public int UserID { get; set; }
        public string WarehouseCode { get; set; }
    }
}
