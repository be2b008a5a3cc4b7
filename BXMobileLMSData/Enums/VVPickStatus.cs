namespace BXMobileLMSData.Enums
{
    /// <summary>
    /// Pick status of a pick list, its lines and their bin rows.
    /// </summary>
    public class VVPickStatus
    {
        public enum VVPickStatusEnum
        {
            Released = 0,
            Picked = 1,
            PartiallyPicked = 2,
            Closed = 3,
            ToProcess = 4,
        }
    }
}
