using System.Collections.Generic;
using System.Linq;

namespace BXMobileLMSData
{
    /// <summary>
    /// Line of a sales document that is issued (sales order, A/R reserve invoice). Delivered is
    /// what is prepared for delivery, in the unit of the line (ItemsPerUnit items per unit);
    /// RemainingOpenQuantity is what is still open on the document.
    /// </summary>
    public class SalesDocumentLineBase
    {
        public int DocEntry { get; set; }
        public int LineNumber { get; set; }
        public int VisualOrder { get; set; }
        public string ItemCode { get; set; }
        public string WarehouseCode { get; set; }
        public string UoMCode { get; set; }
        public string Unit { get; set; }
        public decimal ItemsPerUnit { get; set; }
        public decimal Delivered { get; set; }
        public decimal RemainingOpenQuantity { get; set; }
        public bool AvailableStocksInWarehouse { get; set; }

        public string UIUoMCode { get; set; }

        /// <summary>
        /// The line's UoM code when the line is kept in the base unit (one item per unit), else
        /// null: quantities are posted in inventory units, so another unit's code must not go with them.
        /// </summary>
        public string UoMCodeIfBaseUnit
        {
            get { return ItemsPerUnit == 1 ? UoMCode : null; }
        }

        /// <summary>True when the other line shows the same: same document line, item, warehouse and quantities.</summary>
        protected virtual bool IsSameLine(SalesDocumentLineBase other)
        {
            return DocEntry == other.DocEntry && LineNumber == other.LineNumber && ItemCode == other.ItemCode &&
                   WarehouseCode == other.WarehouseCode && Delivered == other.Delivered &&
                   RemainingOpenQuantity == other.RemainingOpenQuantity;
        }

        /// <summary>
        /// True when both lists hold the same lines in the same order, i.e. a screen showing one
        /// needs no refill for the other. Two null lists are the same.
        /// </summary>
        public static bool AreTheSame(IEnumerable<SalesDocumentLineBase> lines1, IEnumerable<SalesDocumentLineBase> lines2)
        {
            if (lines1 == null || lines2 == null)
                return lines1 == lines2;
            List<SalesDocumentLineBase> list1 = lines1.ToList(), list2 = lines2.ToList();
            if (list1.Count != list2.Count)
                return false;
            for (int i = 0; i < list1.Count; i++)
                if (!list1[i].IsSameLine(list2[i]))
                    return false;
            return true;
        }

        /// <summary>
        /// Copies every data member of the line (the members of its type T) onto the display line,
        /// which derives from T; the display members the screen set are kept.
        /// </summary>
        public static void FillFieldsForUILine<T>(T uiLine, T line) where T : SalesDocumentLineBase
        {
            foreach (var property in typeof(T).GetProperties())
                if (property.CanRead && property.CanWrite)
                    property.SetValue(uiLine, property.GetValue(line, null), null);
        }
    }
}
