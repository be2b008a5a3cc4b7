/*
 * Contract for choosing the warehouse or bin location to count, shown with the counting document
 * number and remarks.
 */
namespace MelneTor.Screens
{
    public interface IInventoryCountingLocationScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        void ClearWHBinLocation();
        void FocusOnWHBinLocation();
        string GetWHBinLocationText();
        void SetDocumentNumber(string docNum);
        void SetRemarks(string remarks);
        void SetWHBinLocation(string location);
    }
}
