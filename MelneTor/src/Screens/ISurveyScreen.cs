/*
 * Adds a text setter and a button enable flag to the shared screen interfaces.
 */
using AppLogicBaseCustomization;

namespace MelneTor.Screens
{
    public interface ISurveyScreen : ILMSScreen, IMScreenCustomizationServices
    {
        void SetTextInfo(string infoText);

        void EnableSurveyButton(bool isEnabled);

    }
}
