namespace BXMobileLMSData.Enums
{
    /// <summary>
    /// How the stock of a pick list bin row is managed.
    /// </summary>
    public class VVPickListBinManagementMethod
    {
        public enum VVPickListBinManagementMethodEnum
        {
            Unknown = 0,
            SerialNumbers = 1,
            Batches = 2,
        }
    }
}
