namespace BXMobileLMSData.Enums
{
    public class VVDocumentLineStatus
    {
        public enum VVDocumentLineStatusEnum
        {
            Open = 0, VVDocumentLineStatusOpen = Open, VVDocumentLineStatusEnum_Open = Open,
            Closed = 1, Close = Closed,
        }
    }
}
