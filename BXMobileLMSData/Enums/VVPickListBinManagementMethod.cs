namespace BXMobileLMSData.Enums
{
    /// <summary>
    /// How the stock of a pick list bin row is managed. Names after the first of a line are other
    /// spellings the callers use for the same method.
    /// </summary>
    public class VVPickListBinManagementMethod
    {
        public enum VVPickListBinManagementMethodEnum
        {
            Unknown = 0, VVPickListBinManagementMethodNone = Unknown,
            SerialNumbers = 1, SerialNumber = SerialNumbers, VVPickListBinManagementMethodSerial = SerialNumbers,
            Batches = 2, Batch = Batches, VVPickListBinManagementMethodBatch = Batches,
        }
    }
}
