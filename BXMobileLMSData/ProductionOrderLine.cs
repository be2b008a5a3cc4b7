using System.Collections.Generic;

namespace BXMobileLMSData
{
    /// <summary>
    /// Component or by-product line of a production order (DocAbsEntry = the order's AbsEntry).
    /// Quantities are in inventory units. The UI* members hold the display values the lines
    /// screens fill in and bind to by name.
    /// </summary>
    public class ProductionOrderLine
    {
        public int DocAbsEntry { get; set; }
        public int LineNumber { get; set; }
        public int VisualOrder { get; set; }
        public string ItemNo { get; set; }
        public string ItemName { get; set; }
        public Item Item { get; set; }
        public string Warehouse { get; set; }
        public string UoM { get; set; }
        public decimal PlannedQuantity { get; set; }
        public decimal IssuedQuantity { get; set; }
        public decimal PreparedForIssueQuantity { get; set; }
        public decimal PreparedForIssueQuantityForUser { get; set; }
        public decimal PreparedForReturnQuantity { get; set; }
        public decimal PreparedForReceiptByProductQuantity { get; set; }
        public bool AvailableStocksInWarehouse { get; set; }
        public BXMobileLMSData.Enums.VVIssueMethod.VVIssueMethodEnum ProductionOrderIssueType { get; set; }
        /// <summary>True for a by-product line (received into stock by ReceiptByProducts), false for a component.</summary>
        public bool IsByProduct { get; set; }

        public string UILineNo { get; set; }
        public string UIItem { get; set; }
        public string UIUoM { get; set; }
        public string UIQuantityDetails { get; set; }
        public string UIWarehouse { get; set; }
        public bool UIIsPrepared { get; set; }
        public bool UIAvailableStocksInWarehouse { get; set; }

        /// <summary>
        /// True when both lists hold the same lines (order, line number) in the same order with the
        /// same planned, issued and prepared quantities, i.e. a screen showing one needs no refill.
        /// </summary>
        public static bool AreTheSame(List<ProductionOrderLine> lines1, List<ProductionOrderLine> lines2)
        {
            if (lines1 == null || lines2 == null)
                return lines1 == lines2;
            if (lines1.Count != lines2.Count)
                return false;
            for (int i = 0; i < lines1.Count; i++)
            {
                ProductionOrderLine a = lines1[i], b = lines2[i];
                if (a.DocAbsEntry != b.DocAbsEntry || a.LineNumber != b.LineNumber || a.ItemNo != b.ItemNo ||
                    a.PlannedQuantity != b.PlannedQuantity || a.IssuedQuantity != b.IssuedQuantity ||
                    a.PreparedForIssueQuantity != b.PreparedForIssueQuantity || a.PreparedForIssueQuantityForUser != b.PreparedForIssueQuantityForUser ||
                    a.PreparedForReturnQuantity != b.PreparedForReturnQuantity || a.PreparedForReceiptByProductQuantity != b.PreparedForReceiptByProductQuantity ||
                    a.AvailableStocksInWarehouse != b.AvailableStocksInWarehouse)
                    return false;
            }
            return true;
        }
    }
}
