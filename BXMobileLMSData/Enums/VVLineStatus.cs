/*
 * Wraps the line status enum in a class, with Open as 0 and Closed as 1.
 */
namespace BXMobileLMSData.Enums
{
    public class VVLineStatus
    {
        public enum VVLineStatusEnum
        {
            Open = 0,
            Closed = 1,
        }
    }
}
