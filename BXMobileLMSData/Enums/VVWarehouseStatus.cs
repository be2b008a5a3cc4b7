/*
 * Wraps VVWarehouseStatusEnum in a class; its only member is open, value 0.
 */
namespace BXMobileLMSData.Enums
{
    public class VVWarehouseStatus
    {
        public enum VVWarehouseStatusEnum
        {
            VVWarehouseStatusOpen = 0,
        }
    }
}
