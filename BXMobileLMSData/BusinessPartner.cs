/*
 * Describes a business partner by CardCode and CardName, with its inactive flag, its VVCardTypes
 * card type and UI-prefixed copies for display.
 */
using BXMobileLMSData.Enums;

namespace BXMobileLMSData
{
    public class BusinessPartner
    {
        public string CardCode { get; set; }
        public string CardName { get; set; }
        public bool Inactive { get; set; }
        public string UICardCode { get; set; }
        public string UICardName { get; set; }
        public VVCardTypes CardType { get; set; }
    }
}
