/*
 * Pairs a bar code string with its unit of measure entry, as listed in Item.BarCodes.
 */
namespace BXMobileLMSData
{
    public class BarCode
    {
        public string BarCodeCode { get; set; }
        public int UoMAbsEntry { get; set; }
    }
}
