/*
 * Extends the stock query screen contract with calls to hide or show a post button.
 */
using AppLogicBaseCustomization;
        
namespace MelneTor.Screens
{
    public interface ITransferStocksScreen : IQueryStocksScreen, ILMSScreen, IMScreenCustomizationServices
    {
        void HidePostButton();

        void ShowPostButton();
    }
}
