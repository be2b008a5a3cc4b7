using System;
using System.Collections.Generic;

namespace BXMobileLMSData
{
    /// <summary>
    /// A released production order of product ItemNo. Quantities are in inventory units; the
    /// Prepared* members count what mobile transactions prepared and are not yet posted (the
    /// ...ForUser ones only those of the current employee). The UI* members hold the display
    /// strings the screens fill in and bind to by name.
    /// </summary>
    public class ProductionOrder
    {
        public int AbsEntry { get; set; }
        public int DocNumber { get; set; }
        public DateTime DueDate { get; set; }
        public string ItemNo { get; set; }
        public string ItemName { get; set; }
        public Item Item { get; set; }
        public string Warehouse { get; set; }
        public string Remarks { get; set; }
        public string InventoryUoM { get; set; }
        public int InventoryUoMEntry { get; set; }
        public decimal PlannedQuantity { get; set; }
        public decimal CompletedQuantity { get; set; }
        public decimal PreparedQuantityForReceipt { get; set; }
        public decimal PreparedQuantityForReceiptForUser { get; set; }
        public int LineCountManualIssued { get; set; }
        public int LineCountManualByProduct { get; set; }
        public int LineCountManualByProductRemaining { get; set; }
        public int PreparedForIssueManualLineCount { get; set; }
        public int PreparedForIssueManualLineCountForUser { get; set; }
        public int PreparedForReturnManualLineCount { get; set; }
        public int PreparedForReceiptByProductManualLineCount { get; set; }
        public List<ProductionOrderLine> Lines { get; set; }

        public string UIProductionOrderNo { get; set; }
        public string UIDueDate { get; set; }
        public string UIWarehouse { get; set; }
        public string UIProduct { get; set; }
        public string UILineDetails { get; set; }
        public string UIRemarks { get; set; }
    }
}
