namespace BXMobileLMSData.Enums
{
    /// <summary>
    /// When the serial numbers and batches of an item are managed (Item.SRIAndBatchManageMethod):
    /// on every transaction, or on release only. Names after the first of a line are other
    /// spellings the callers use for the same method.
    /// </summary>
    public class VVManageMethod
    {
        public enum VVManageMethodEnum
        {
            OnEveryTransaction = 0, VVManageMethodOnEveryTransaction = OnEveryTransaction, Serial = OnEveryTransaction,
                Individual = OnEveryTransaction, byDefinedQuantity = OnEveryTransaction, ManageItemMethodByBatchNo = OnEveryTransaction,
                TopSerial = OnEveryTransaction, mmBySystemSerialNumber = OnEveryTransaction,
            OnReleaseOnly = 1, BatchWise = OnReleaseOnly, VVManageMethodByBatches = OnReleaseOnly, REGULAR = OnReleaseOnly,
                BinLocation = OnReleaseOnly,
        }
    }
}
