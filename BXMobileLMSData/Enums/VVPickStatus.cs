namespace BXMobileLMSData.Enums
{
    /// <summary>
    /// Pick status of a pick list, its lines and their bin rows. Names after the first of a line
    /// are other spellings the callers use for the same status.
    /// </summary>
    public class VVPickStatus
    {
        public enum VVPickStatusEnum
        {
            Released = 0, VVPickStatusReleased = Released, NotPicked = Released, VVPickStatusOpen = Released,
            Picked = 1, VVPickStatusEnum_Picked = Picked,
            PartiallyPicked = 2, VVPickStatusPartiallyPicked = PartiallyPicked,
            Closed = 3, VVPickStatusClosed = Closed,
            ToProcess = 4,
        }
    }
}
