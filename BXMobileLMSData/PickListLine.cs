using System.Collections.Generic;
using System.Linq;
using BXMobileLMSData.Enums;

namespace BXMobileLMSData
{
    /// <summary>
    /// Line of a pick list, made from line OrderRow of the document OrderEntry of type
    /// BaseObjectType. Quantities are in inventory units: Planned = Picked + Released.
    /// SerBatBins are its serial, batch and bin rows.
    /// </summary>
    public class PickListLine
    {
        public int AbsEntry { get; set; }
        public int LineNumber { get; set; }
        public int VisualOrder { get; set; }
        public VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum BaseObjectType { get; set; }
        public int OrderEntry { get; set; }
        public int OrderRow { get; set; }
        public string CustomerCode { get; set; }
        public string CustomerName { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public Item Item { get; set; }
        public bool ManageBatchNumbers { get; set; }
        public bool ManageSerialNumbers { get; set; }
        public bool IsBatch { get; set; }
        public bool IsSerial { get; set; }
        public bool IssuePrimarilyBySerialBatch { get; set; }
        public string WarehouseCode { get; set; }
        public string UoM { get; set; }
        public decimal ItemsPerUnit { get; set; }
        public decimal PlannedQuantity { get; set; }
        public decimal PickedQuantity { get; set; }
        public decimal ReleasedQuantity { get; set; }
        public VVPickStatus.VVPickStatusEnum Status { get; set; }
        public List<PickListLineSerBatBin> SerBatBins { get; set; }

        /// <summary>The number of its serial, batch and bin rows not closed yet.</summary>
        public int SBBLineCountOpen
        {
            get { return SerBatBins == null ? 0 : SerBatBins.Count(s => s.Status != VVPickStatus.VVPickStatusEnum.Closed); }
        }
    }
}
