/*
 * Wraps VVIssueMethodEnum in a class; its only member is manual, value 0.
 */
namespace BXMobileLMSData.Enums
{
    public class VVIssueMethod
    {
        public enum VVIssueMethodEnum
        {
            VVIssueMethodManual = 0,
        }
    }
}
