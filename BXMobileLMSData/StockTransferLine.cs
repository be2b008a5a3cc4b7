/*
 * Holds one line of an inventory transfer request together with the display strings the screens
 * show for it, and converts drafted transfer lines into this shape. GetFromDraftLines copies the
 * data fields of each draft line one to one, leaving the UI fields for the screens to fill.
 */
using System.Collections.Generic;

namespace BXMobileLMSData
{
    /// <summary>
    /// Line of an inventory transfer request from WarehouseCodeFrom to WarehouseCodeTo. Quantity
    /// is the requested quantity, OpenQuantity what is still open, PendingQuantity what mobile
    /// transactions prepared and not yet posted (inventory units).
    /// </summary>
    public class StockTransferLine
    {
        public int DocEntry { get; set; }
        public int LineNumber { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public Item Item { get; set; }
        public bool ManageBatchNumbers { get; set; }
        public bool ManageSerialNumbers { get; set; }
        public string WarehouseCodeFrom { get; set; }
        public string WarehouseCodeTo { get; set; }
        public string UoM { get; set; }
        public decimal ItemsPerUnit { get; set; }
        public decimal Quantity { get; set; }
        public decimal OpenQuantity { get; set; }
        public decimal PendingQuantity { get; set; }
        public bool AvailableStocksInWarehouse { get; set; }

        /// <summary>
        /// GetFromDraftLines never sets these display strings, so they stay null until a screen
        /// fills them.
        /// </summary>
        public string UIUoM { get; set; }
        public string UIItem { get; set; }
        public string UILineNumber { get; set; }
        public string UIQuantityDetails { get; set; }

        /// <summary>The draft lines as transfer request lines; null for null.</summary>
        public static List<StockTransferLine> GetFromDraftLines(List<DocumentDraftLine> draftLines)
        {
            // A null list gives null rather than an empty list, so callers must check for it.
            if (draftLines == null)
                return null;
            // ConvertAll keeps the count and order of the draft lines. The draft's
            // FromWarehouseCode becomes WarehouseCodeFrom, and its WarehouseCode becomes
            // WarehouseCodeTo.
            return draftLines.ConvertAll(l => new StockTransferLine
            {
                DocEntry = l.DocEntry,
                LineNumber = l.LineNumber,
                ItemCode = l.ItemCode,
                ItemName = l.ItemName,
                Item = l.Item,
                ManageBatchNumbers = l.ManageBatchNumbers,
                ManageSerialNumbers = l.ManageSerialNumbers,
                WarehouseCodeFrom = l.FromWarehouseCode,
                WarehouseCodeTo = l.WarehouseCode,
                UoM = l.UoM,
                ItemsPerUnit = l.ItemsPerUnit,
                Quantity = l.Quantity,
                OpenQuantity = l.OpenQuantity,
                PendingQuantity = l.PendingQuantity,
                AvailableStocksInWarehouse = l.AvailableStocksInWarehouse
            });
        }
    }
}
