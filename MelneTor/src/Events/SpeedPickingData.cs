namespace MelneTor.Events
{
    /// <summary>
    /// One speed pick kept on the client until the pick list is posted: the pick list line and
    /// sub-line, the bin and batch or serial it was allocated to (Old...) and the ones actually
    /// picked (New...).
    /// </summary>
    public class SpeedPickingData
    {
        public int PickListAbsEntry { get; set; }
        public int PickListLineNum { get; set; }
        public int PickListSBBLineNum { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public bool ManagedByBatch { get; set; }
        public bool ManagedBySerial { get; set; }
        public decimal PickedQty { get; set; }
        public int OldBinNum { get; set; }
        public string OldBinCode { get; set; }
        public int OldSerialBatchNum { get; set; }
        public string OldSerialBatch { get; set; }
        public int NewBinNum { get; set; }
        public string NewBinCode { get; set; }
        public int NewSerialBatchNum { get; set; }
        public string NewSerialBatch { get; set; }
        public string UoM { get; set; }
        public string WarehouseCode { get; set; }
    }
}
