namespace BXMobileLMSData.Enums
{
    /// <summary>
    /// When the serial numbers and batches of an item are managed (Item.SRIAndBatchManageMethod):
    /// on every transaction, or on release only.
    /// </summary>
    public class VVManageMethod
    {
        public enum VVManageMethodEnum
        {
            OnEveryTransaction = 0,
            OnReleaseOnly = 1,
        }
    }
}
