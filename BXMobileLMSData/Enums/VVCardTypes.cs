namespace BXMobileLMSData.Enums
{
    /// <summary>Kind of business partner.</summary>
    public enum VVCardTypes
    {
        CUSTOMER = 0,
        SUPPLIER = 1,
    }
}
