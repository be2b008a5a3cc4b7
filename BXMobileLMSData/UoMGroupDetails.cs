/*
 * Describes one unit inside a UoM group, identified by UoMAbsEntry and UoMGroupAbsEntry.
 * AlternativeQuantity and BaseQuantity are stated against BaseUoMCode, and UI-prefixed strings
 * hold display text.
 */
namespace BXMobileLMSData
{
    public class UoMGroupDetails
    {
        public decimal AlternativeQuantity { get; set; }
        public decimal BaseQuantity { get; set; }
        public string BaseUoMCode { get; set; }
        public string UIAlternativeQuantity { get; set; }
        public string UIInfo { get; set; }
        public string UIUoMCode { get; set; }
        public int UdfFactor { get; set; }
        public int UoMAbsEntry { get; set; }
        public string UoMCode { get; set; }
        public int UoMGroupAbsEntry { get; set; }
        public string UoMName { get; set; }
    }
}
