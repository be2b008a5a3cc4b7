/*
 * Identifies a batch of one item by its number, system number and AbsEntry.
 */
namespace BXMobileLMSData
{
    public class Batch
    {
        public string BatchNumber { get; set; }
        public int SysNumber { get; set; }
        public int AbsEntry { get; set; }
        public string ItemCode { get; set; }
    }
}
