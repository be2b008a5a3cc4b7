/*
 * Describes a branch by id and name, with a description for display.
 */
namespace BXMobileLMSData
{
    public class BusinessPlace
    {
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string UIDescription { get; set; }
    }
}
