namespace BXMobileLMSData.Enums
{
    /// <summary>
    /// State of a mobile transaction (head, line, entry): open while it is prepared, ready when it
    /// is handed to the service for posting, then processed, failed or cancelled.
    /// </summary>
    public class VVTransactionStatus
    {
        public enum VVTransactionStatusEnum
        {
            Open = 0,
            ReadyToProcess = 1,
            Processed = 2,
            Error = 3,
            Cancelled = 4,
        }
    }
}
