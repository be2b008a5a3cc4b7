/*
 * Wraps VVCountingTypeEnum in a class; its only member is Static, value 0.
 */
namespace BXMobileLMSData.Enums
{
    public class VVCountingType
    {
        public enum VVCountingTypeEnum
        {
            Static = 0,
        }
    }
}
