/*
 * Normal quantity entry for credit notes, adding the original location flagged by whether it is a
 * warehouse code.
 */
namespace MelneTor.Screens
{
    public interface ICreditNoteQuantitiesNormalScreen : IQuantitiesNormalBaseScreen, ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        void SetLocationOriginal(string locationCode, bool isWarehouseCode);
    }
}
