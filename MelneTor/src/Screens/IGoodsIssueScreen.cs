/*
 * Contract for the goods issue list screen: list and focus issues, read and edit remarks and
 * document date, and show or hide Resume and Post. The date is read back as text but set from a
 * DateTime.
 */
using System;
using System.Collections.Generic;
using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface IGoodsIssueScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        void FillDataRepeater(List<GoodsIssue> issues);
        void FocusDataRepeater(int index);
		void ClearRemarks();
		void FocusOnRemarks();
		string GetRemarksText();
        void ClearDocDate();
        void FocusOnDocDate();
        string GetDocDateText();
        void SetDocDateText(DateTime docDate);
        void ShowResumeButton();
        void HideResumeButton();
        void ShowPostButton();
        void HidePostButton();
    }
}
