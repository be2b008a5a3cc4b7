/*
 * Contract for the main menu. It displays admin info, the employee and branch name, greys out
 * buttons in demo mode, hides the branch text and reports its resolution.
 */
using BxServiceCommon.Data;

using BXMobileLMSData;
using BXMobileLMSData.Enums;

namespace MelneTor.Screens
{
    public interface IMainMenuScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        void SetDisplayData(AdminInfo adminInfo, Employee employee, string branchName, bool displayButtons);
        void GreyOutButtonsForDemoMode();
        void HideTextBranch();
        void SetQuickCountingCaption(string caption);
        string GetResolution();
    }
}
