/*
 * Plain record of one item's stock in one warehouse, with batch and serial tracking flags.
 */
namespace BXMobileLMSData
{
    public class WarehouseItem
    {
        public decimal InStock { get; set; }
        public string ItemCode { get; set; }
        public bool ManageBatchNumbers { get; set; }
        public bool ManageSerialNumbers { get; set; }
        public string WarehouseCode { get; set; }
    }
}
