namespace BXMobileLMSData.Enums
{
    public class VVLineStatus
    {
        public enum VVLineStatusEnum
        {
            Open = 0, VVLineStatusOpen = Open, VVLineStatusEnumOpen = Open,
            Closed = 1,
        }
    }
}
