namespace BXMobileLMSData.Enums
{
    /// <summary>
    /// How a quantity field is filled in before the user types: not at all, with one, or with the
    /// quantity still open on the line.
    /// </summary>
    public class VVQuantityPreFillType
    {
        public enum VVQuantityPreFillTypeEnum
        {
            None = 0,
            One = 1,
            RemainingQuantity = 2,
        }
    }
}
