/*
 * Contract for the batch delivery lines screen: refresh its list, show the sales document and
 * customer, and edit the batch number.
 */
namespace MelneTor.Screens
{
    public interface IBatchDeliveryLinesScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        void FillDataRepeater();
        void SetSalesDocText(int docEntry, string cardName);
        void SetBatchNumberText(string batchText);
        void ClearBatchNumber();
        void FocusOnBatchNumber();
    }
}
