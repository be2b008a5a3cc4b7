/*
 * Normal quantity entry for goods receipt PO, with a settable caption.
 */
namespace MelneTor.Screens
{
    public interface IGoodsReceiptPOQuantitiesNormalScreen : IQuantitiesNormalBaseScreen, ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
	{
        void SetCaption(string caption);
	}
}
