/*
 * Wraps the document status enum in a class, with Open as 0 and Closed as 1.
 */
namespace BXMobileLMSData.Enums
{
    public class VVDocumentStatus
    {
        public enum VVDocumentStatusEnum
        {
            Open = 0,
            Closed = 1,
        }
    }
}
