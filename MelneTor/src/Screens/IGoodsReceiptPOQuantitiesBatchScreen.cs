/*
 * Batch quantity entry for goods receipt PO, with a settable caption.
 */
namespace MelneTor.Screens
{
	public interface IGoodsReceiptPOQuantitiesBatchScreen : IQuantitiesBatchBaseScreen, ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
	{
        void SetCaption(string caption);
    }
}
