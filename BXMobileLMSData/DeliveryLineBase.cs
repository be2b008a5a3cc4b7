using System.Collections.Generic;
using System.Linq;
using BXMobileLMSData.Enums;

namespace BXMobileLMSData
{
    /// <summary>
    /// Line of a delivery or an A/R invoice. BaseEntry, BaseLine and BaseType name the line it was
    /// made from; PreparedForReturnQuantity is what is prepared for return, RemainingOpenQuantity
    /// what is still open. The UI* members hold the display values the lines screens bind to by name.
    /// </summary>
    public class DeliveryLineBase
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
        public int BaseEntry { get; set; }
        public int BaseLine { get; set; }
        public int BaseType { get; set; }
        public VVLineStatus.VVLineStatusEnum LineStatus { get; set; }
        public decimal PreparedForReturnQuantity { get; set; }
        public decimal RemainingOpenQuantity { get; set; }

        public string UIItem { get; set; }
        public string UILine { get; set; }
        public string UILineStatus { get; set; }
        public string UIQuantity { get; set; }
        public string UIUoM { get; set; }
        public string UIWarehouse { get; set; }
        public bool UIIsPrepared { get; set; }

        /// <summary>
        /// True when both lists hold the same lines (document, line, item, warehouse, status) in the
        /// same order with the same prepared and open quantities. Two null lists are the same.
        /// </summary>
        public static bool AreTheSame(IEnumerable<DeliveryLineBase> lines1, IEnumerable<DeliveryLineBase> lines2)
        {
            if (lines1 == null || lines2 == null)
                return lines1 == lines2;
            List<DeliveryLineBase> list1 = lines1.ToList(), list2 = lines2.ToList();
            if (list1.Count != list2.Count)
                return false;
            for (int i = 0; i < list1.Count; i++)
            {
                DeliveryLineBase a = list1[i], b = list2[i];
                if (a.DocEntry != b.DocEntry || a.LineNumber != b.LineNumber || a.ItemCode != b.ItemCode ||
                    a.WarehouseCode != b.WarehouseCode || a.LineStatus != b.LineStatus ||
                    a.PreparedForReturnQuantity != b.PreparedForReturnQuantity || a.RemainingOpenQuantity != b.RemainingOpenQuantity)
                    return false;
            }
            return true;
        }
    }
}
