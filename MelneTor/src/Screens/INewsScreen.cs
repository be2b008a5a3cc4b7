/*
 * Contract for a screen that shows a block of news text.
 */
namespace MelneTor.Screens
{
	public interface INewsScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
	{
        void SetTextInfo(string infoText);
	}
}
