/*
 * Identifies a serial number of one item, with its system serial number.
 */
namespace BXMobileLMSData
{
    public class SerialNumberMaster
    {
        public string SerialNumber { get; set; }
        public int SystemSerialNumber { get; set; }
        public string ItemCode { get; set; }
    }
}
