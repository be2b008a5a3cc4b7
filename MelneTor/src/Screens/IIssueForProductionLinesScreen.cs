/*
 * Contract for the issue-for-production lines screen. It fills production order lines, filters or
 * selects by item code, and shows the order with its due date, item, quantity and unit. Focus is
 * read and restored by line number, and the getter takes keepPreviousLine.
 */
using System;
using System.Collections.Generic;

using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface IIssueForProductionLinesScreen : ILMSScreen, IMScreenCustomizationServices
    {
        void FillProductionOrderLines(List<ProductionOrderLine> productionOrderLines, bool uomChanged);
        void SelectOrFilterByItemCode(string itemCodeFilter, List<ProductionOrderLine> productionOrderLines);
        void SetItemText(string itemText);
        void SetProductionOrder(string productionOrderText, DateTime dueDate);
        void SetUoMText(string uomName);
        void SetQuantity(decimal quantity);
        void ClearItem();
        void ClearFilter();
        void FocusOnItem();
        void FocusOnQuantity();
        int TryGetDataRepeaterFocusedLineNumber(bool keepPreviousLine);
        void TrySetDataRepeaterFocusedLineNumber(int lineNumber);
    }
}
