namespace BXMobileLMSData
{
    /// <summary>
    /// A batch reserved for a sales order line (BaseDocEntry, BaseDocNumber, BaseDocLine) shown for
    /// batch delivery: ItemCountInBatchSelected of the ItemCountInBatchTotal items in the batch are
    /// chosen. The UI* members hold the display values the screen binds to by name.
    /// </summary>
    public class BatchDeliveryLine
    {
        public int BaseDocEntry { get; set; }
        public int BaseDocNumber { get; set; }
        public int BaseDocLine { get; set; }
        public int ItemCountInBatchSelected { get; set; }
        public int ItemCountInBatchTotal { get; set; }
        public string TransactionLineCode { get; set; }

        public string UIBatchNumber { get; set; }
        public string UIBinLocation { get; set; }
        public string UIItemCountInBatch { get; set; }
        public bool UIIsPrepared { get; set; }
    }
}
