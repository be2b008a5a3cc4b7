/*
 * Contract for the purchase order lines screen of goods receipt. It fills lines, filters or
 * selects by item code, shows item, order, quantity, unit and bin location, and toggles bin input
 * and printing. Focus is tracked by line number.
 */
using System.Collections.Generic;

using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
	public interface IGoodsReceiptPOLinesScreen : ILMSScreen, IMScreenCustomizationServices
	{
        /// <summary>
        /// Unlike the other lines screens, this fill also takes a nullable lineNumber next to the
        /// uomChanged and decoded flags.
        /// </summary>
        void FillPurchaseOrderLines(List<PurchaseOrderLine> lines, bool uomChanged, bool decoded, int? lineNumber);
        void SelectOrFilterByItemCode(string filterByItemCode, List<PurchaseOrderLine> purchaseOrderLines);
        void SetItemText(string itemText);
        void SetPurchaseOrderText(string purchaseOrder);
        void SetQuantity(decimal quantity);
        void SetUoMText(string uomName);
        void SetBinLocation(string binLocation);
        /// <summary>
        /// This is the only ClearFilter in these interfaces that takes a parameter, disableReload.
        /// </summary>
        void ClearFilter(bool disableReload);
        void ClearItem();
        void ClearSelection();
        void ClearBinLocation();
        void FocusOnItem();
        void FocusOnQuantity();
        void FocusOnBinLocation();
        void EnableBinLocation();
        void DisableBinLocation();
        void EnablePrintButton();
        void DisablePrintButton();
        int TryGetDataRepeaterFocusedLineNumber();
        void TrySetDataRepeaterFocusedLineNumber(int lineNumber);
        /// <summary>
        /// The base document label caption depends on whether a goods return is being handled.
        /// </summary>
        void SetBaseDocumentLabelCaption(bool isGoodsReturn);
	}
}
