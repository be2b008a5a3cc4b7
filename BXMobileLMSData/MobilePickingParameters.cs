namespace BXMobileLMSData
{
    /// <summary>
    /// One pick made on the device for a pick list line: what was picked from where (bin, batch,
    /// serial) and the bin, batch and serial the pick list recommended (Rec*). IsSynchronized and
    /// IsFailed tell whether the service has posted it.
    /// </summary>
    public class MobilePickingParameters
    {
        public int PickListAbsEntry { get; set; }
        public int PickListLineNumber { get; set; }
        public int SalesOrderDocEntry { get; set; }
        public int SalesOrderLineNumber { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public bool ManageBatchNumbers { get; set; }
        public bool ManageSerialNumbers { get; set; }
        public string WarehouseCode { get; set; }
        public string BinCode { get; set; }
        public int BinInternalNumber { get; set; }
        public string BatchNumber { get; set; }
        public string SerialNumber { get; set; }
        public string RecBinCode { get; set; }
        public int RecBinInternalNumber { get; set; }
        public string RecBatchNumber { get; set; }
        public string RecSerialNumber { get; set; }
        public decimal PickedQuantity { get; set; }
        public string PackageId { get; set; }
        public bool IsSynchronized { get; set; }
        public bool IsFailed { get; set; }
        public DetailedMobileLogData DetailedMobileLogData { get; set; }
    }
}
