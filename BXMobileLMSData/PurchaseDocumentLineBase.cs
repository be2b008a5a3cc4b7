using System.Collections.Generic;
using BXMobileLMSData.Enums;

namespace BXMobileLMSData
{
    /// <summary>
    /// Line of a purchase document (purchase order, A/P reserve invoice, goods return request).
    /// Received is what is prepared for receipt, in the unit of the line; RemainingOpenQuantity
    /// is what is still open on the document. The UI* members hold the display strings the
    /// lines screens fill in and bind to by name.
    /// </summary>
    public class PurchaseDocumentLineBase
    {
        public int DocEntry { get; set; }
        public int LineNumber { get; set; }
        public int VisualOrder { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public Item Item { get; set; }
        public bool ManageBatchNumbers { get; set; }
        public bool ManageSerialNumbers { get; set; }
        public string WarehouseCode { get; set; }
        public string UoM { get; set; }
        public string Unit { get; set; }
        public decimal ItemsPerUnit { get; set; }
        public decimal Received { get; set; }
        public decimal RemainingOpenQuantity { get; set; }
        public VVDocumentLineStatus.VVDocumentLineStatusEnum RowStatus { get; set; }
        public string TransactionLineCode { get; set; }

        /// <summary>
        /// The line's UoM code when the line is kept in the base unit (one item per unit), else
        /// null: quantities are posted in inventory units, so another unit's code must not go with them.
        /// </summary>
        public string UoMCodeIfBaseUnit
        {
            get { return ItemsPerUnit == 1 ? UoM : null; }
        }

        public string UIItemCode { get; set; }
        public string UILineNumber { get; set; }
        public string UIQuantityDetails { get; set; }
        public string UIRowStatus { get; set; }
        public string UIUoM { get; set; }
        public string UIWarehouse { get; set; }
        public bool UIIsPrepared { get; set; }

        /// <summary>
        /// True when both lists hold the same lines (document, line number) in the same order with
        /// the same received and open quantities, i.e. a screen showing one needs no refill for the other.
        /// </summary>
        public static bool AreTheSame<T>(List<T> lines1, List<T> lines2) where T : PurchaseDocumentLineBase
        {
            if (lines1 == null || lines2 == null)
                return lines1 == lines2;
            if (lines1.Count != lines2.Count)
                return false;
            for (int i = 0; i < lines1.Count; i++)
            {
                if (lines1[i].DocEntry != lines2[i].DocEntry || lines1[i].LineNumber != lines2[i].LineNumber ||
                    lines1[i].ItemCode != lines2[i].ItemCode || lines1[i].Received != lines2[i].Received ||
                    lines1[i].RemainingOpenQuantity != lines2[i].RemainingOpenQuantity)
                    return false;
            }
            return true;
        }
    }
}
