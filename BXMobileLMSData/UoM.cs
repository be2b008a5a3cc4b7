/*
 * Describes a unit of measure by AbsEntry, code and name.
 */
namespace BXMobileLMSData
{
    public class UoM
    {
        public int AbsEntry { get; set; }
        public string UoMCode { get; set; }
        public string UoMName { get; set; }
    }
}
