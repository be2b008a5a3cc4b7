/*
 * Describes a draft document line: the item, its source and target warehouses and bins, the unit
 * and items per unit, the total, open and pending quantities, and the batch or serial detail that
 * goes with it.
 */
using System.Collections.Generic;

namespace BXMobileLMSData
{
    /// <summary>
    /// Line of a draft document; read into a StockTransferLine by StockTransferLine.GetFromDraftLines.
    /// Quantities are in inventory units.
    /// </summary>
    public class DocumentDraftLine
    {
        public int DocEntry { get; set; }
        public int LineNumber { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public Item Item { get; set; }
        public bool ManageBatchNumbers { get; set; }
        public bool ManageSerialNumbers { get; set; }
        public string FromWarehouseCode { get; set; }
        public string WarehouseCode { get; set; }
        public string UoM { get; set; }
        public decimal ItemsPerUnit { get; set; }
        public decimal Quantity { get; set; }
        public decimal OpenQuantity { get; set; }
        public decimal PendingQuantity { get; set; }
        public bool AvailableStocksInWarehouse { get; set; }
        public string FromBinCode { get; set; }
        public string ToBinCode { get; set; }
        /// <summary>
        /// BatchQuantities maps each string key to a decimal quantity, and SerialNumbers lists
        /// strings. Both start as null rather than empty, so readers must handle a collection that
        /// is missing.
        /// </summary>
        public Dictionary<string, decimal> BatchQuantities { get; set; }
        public List<string> SerialNumbers { get; set; }
    }
}
