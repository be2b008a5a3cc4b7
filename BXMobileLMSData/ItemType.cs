/*
 * Names the kind of stock tracking: Normal is 0, Batch is 1 and Serial is 2, so Normal is the
 * default.
 */
namespace BXMobileLMSData
{
    public enum ItemType
    {
        Normal,
        Batch,
        Serial
    }
}
