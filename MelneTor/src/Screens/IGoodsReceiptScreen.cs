/*
 * Contract for the goods receipt list screen: list receipts, read and edit remarks and document
 * date, and show or hide Resume and Post. The date is set from a DateTime but read back as text.
 */
using System;
using System.Collections.Generic;

using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface IGoodsReceiptScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
	{
        void FillDataRepeater(List<GoodsReceiptPO> receipts);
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
