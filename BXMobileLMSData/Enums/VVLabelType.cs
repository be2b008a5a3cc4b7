namespace BXMobileLMSData.Enums
{
    /// <summary>What a printed label is for: an item (bar code) or a bin location.</summary>
    public class VVLabelType
    {
        public enum VVLabelTypeEnum
        {
            VVLabelTypeBarCode = 0,
            BinLocation = 1,
        }
    }
}
