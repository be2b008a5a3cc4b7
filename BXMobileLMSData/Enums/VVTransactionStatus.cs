namespace BXMobileLMSData.Enums
{
    /// <summary>
    /// State of a mobile transaction (head, line, entry): open while it is prepared, ready when it
    /// is handed to the service for posting, then processed, failed or cancelled. Names after the
    /// first of a line are other spellings the callers use for the same state.
    /// </summary>
    public class VVTransactionStatus
    {
        public enum VVTransactionStatusEnum
        {
            Open = 0, VVTransactionStatusOpen = Open, VVTransactionStatusEnum_Pending = Open, New = Open, Preparation = Open,
                Confirmed = Open, InProgress = Open, InProcess = Open,
            ReadyToProcess = 1, VVTransactionStatusReadyToProcess = ReadyToProcess, ToBeProcessed = ReadyToProcess, ToProcess = ReadyToProcess,
                Approved = ReadyToProcess, FinishedNotApproved = ReadyToProcess, VVTransactionStatusLocked = ReadyToProcess,
                VVTransactionStatusNotPosted = ReadyToProcess, Finished = ReadyToProcess,
            Processed = 2, Completed = Processed, VVTransactionStatusClosed = Processed,
            Error = 3, VVTransactionStatusError = Error,
            Cancelled = 4,
        }
    }
}
