/*
 * Gives yes or no as an enum, with NO as 0, which is also the default.
 */
namespace BXMobileLMSData.Enums
{
    public enum VVYesNoEnum
    {
        VVYesNoNO = 0,
        VVYesNoYES = 1,
    }
}
