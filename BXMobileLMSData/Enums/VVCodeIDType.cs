namespace BXMobileLMSData.Enums
{
    /// <summary>Whether scanned bar codes begin with a code ID letter (see EventsBase.DecodeBarCode).</summary>
    public class VVCodeIDType
    {
        public enum VVCodeIDTypeEnum
        {
            VVCodeIDTypeNotInUse = 0,
        }
    }
}
