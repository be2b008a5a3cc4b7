/*
 * Describes a unit of measure group by name and AbsEntry.
 */
namespace BXMobileLMSData
{
    public class UoMGroup
    {
        public string GroupName { get; set; }
        public int AbsEntry { get; set; }
    }
}
