/*
 * Holds the master data of an item: code and name; its inventory, purchase and sales flags; batch
 * or serial management; its bar codes; and its UoM group with separate inventory, purchase, sales
 * and counting UoM entries.
 */
using System.Collections.Generic;
using BXMobileLMSData.Enums;

namespace BXMobileLMSData
{
    public class Item
    {
        /// <summary>
        /// BarCodes starts as null, not empty, and each BarCode carries its own UoM entry, so one
        /// item can have different codes for different units.
        /// </summary>
        public List<BarCode> BarCodes { get; set; }
        public int InventoryCountingUoMEntry { get; set; }
        /// <summary>
        /// InventoryUoM, InventoryUoMEntry and InventoryUoMName are set independently, and nothing
        /// here keeps them consistent.
        /// </summary>
        public UoM InventoryUoM { get; set; }
        public int InventoryUoMEntry { get; set; }
        public string InventoryUoMName { get; set; }
        public bool IsInventoryItem { get; set; }
        public bool IsPurchaseItem { get; set; }
        public bool IsSalesItem { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public bool ManageBatchNumbers { get; set; }
        public bool ManageSerialNumbers { get; set; }
        public decimal PurchaseItemPerUnit { get; set; }
        public string PurchaseUnit { get; set; }
        public int PurchaseUoMEntry { get; set; }
        public VVManageMethod.VVManageMethodEnum SRIAndBatchManageMethod { get; set; }
        public string SalesUnit { get; set; }
        public decimal SalesUnitMsr { get; set; }
        public int SalesUoMEntry { get; set; }
        public string UIItemCode { get; set; }
        public string UIItemName { get; set; }
        public int UoMGroup { get; set; }
    }
}
