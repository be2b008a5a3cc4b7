/*
 * Contract for a screen that lists StockTransferLine rows and edits an item, a quantity, a UoM,
 * and from and to bin locations, with set, clear and focus calls for the fields.
 */
using AppLogicBaseCustomization;
using System.Collections.Generic;
using BXMobileLMSData;
        
namespace MelneTor.Screens
{
    public interface ITransferStockRequestLineScreen : ILMSScreen, IMScreenCustomizationServices
    {
        /// <summary>
        /// The list and the uomChanged flag arrive in one call, so every refill states whether the
        /// unit changed.
        /// </summary>
        void FillStockTransferRequestLines(List<StockTransferLine> stockTransferRequestLines, bool uomChanged);

        void SetItemText(string itemText);

        void SetRequestNumberText(int requestNumber);

        void SetQuantity(decimal quantity);

        void SetUoMText(string uomName);

        void SetBinLocationFrom(string binLocation);

        void SetBinLocationTo(string binLocation);

        void ClearFilter();

        void ClearItem();

        void ClearBinLocationFrom();

        void ClearBinLocationTo();

        void FocusOnItem();

        void FocusOnQuantity();

        void FocusOnBinLocationFrom();

        void FocusOnBinLocationTo();

        void SelectOrFilterByItemCode(string filterByItemCode, List<StockTransferLine> stockTransferLines);


        /// <summary>
        /// The getter returns the focused row as an int line number, and the setter accepts a line
        /// number in the same form. TryGetDataRepeaterFocusedTransferLine returns the whole line
        /// instead.
        /// </summary>
        int TryGetDataRepeaterFocusedLineNumber();

        void TrySetDataRepeaterFocusedLineNumber(int lineNumber);

        StockTransferLine TryGetDataRepeaterFocusedTransferLine();
    }
}
