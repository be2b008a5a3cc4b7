/*
 * Serial quantity entry for goods receipt PO, adding a caption, a hideable serial field and read
 * or clear access to the quantity text.
 */
namespace MelneTor.Screens
{
    public interface IGoodsReceiptPOQuantitiesSerialScreen : IQuantitiesSerialBaseScreen, ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        void SetCaption(string caption);
        void HideSerialField();
        string GetTextQuantity();
        void ClearQuantityField();
        void ProcessEventHandlers();
    }
}
