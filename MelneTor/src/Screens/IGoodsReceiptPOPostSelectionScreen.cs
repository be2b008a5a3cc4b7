/*
 * Contract for choosing purchase documents to post. It has the same POI and folio number range
 * fields as the folio numbering screen, plus a way to enable POI input.
 */
using System.Collections.Generic;
using BXMobileLMSData;

namespace MelneTor.Screens
{
	public interface IGoodsReceiptPOPostSelectionScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
	{
        void FillPurchaseOrders(List<PurchaseDocumentBase> purchaseDocs);
        void SetPOI(string value);
        void SetFolioNumberFrom(string value);
        void SetFolioNumberTo(string value);
        void FocusOnPOI();
        void FocusOnFolioNumberFrom();
        void FocusOnFolioNumberTo();
		void EnablePOI();
	}
}
