/*
 * Defines the list screen that shows the lines of one pick list. FillPickListLines loads them in
 * full, or in speed mode with a starting focus index. Callers can filter the list by bin, item,
 * batch or serial number, and read back or restore which line has focus. The other members toggle
 * the customer, bin and deliver controls.
 */
using System.Collections.Generic;
using BXMobileLMSData;
using AppLogicBaseCustomization;
using System;


namespace MelneTor.Screens
{
    public interface IPickingLinesScreen : ILMSScreen, IMScreenCustomizationServices
    {
        /// <summary>
        /// onlyLineNumber is nullable, so a call may pass no line number. hasCustomVisualOrder is
        /// passed again to the filter call below.
        /// </summary>
        void FillPickListLines(List<BXMobileLMSData.PickListLineSerBatBin> pickListLineSBBs, int? onlyLineNumber, bool hasCustomVisualOrder);
        /// <summary>
        /// focusOnIdx is a position in serBatBins, the list being shown.
        /// </summary>
        void FillDataRepeaterSpeedMode(List<BXMobileLMSData.PickListLineSerBatBin> serBatBins, int focusOnIdx);
        void SetDisplayData(int absEntry, DateTime pickDate);
        void SetCustomer(string customerData);
        void SetBinLocation(string binLocation);
        /// <summary>
        /// All four filter strings and the line list are passed together, along with the same
        /// custom-order flag as FillPickListLines.
        /// </summary>
        void SelectOrFilterByBinOrItemCode(string filterByBinLocationCode, string filterByItemCode, string filterByBatchNumber, string filterBySerialNumber, List<BXMobileLMSData.PickListLineSerBatBin> serBatBins, bool hasCustomVisualOrder);
        void ClearFilter();

        void ClearCustomer();
        void ClearBinCode();

        void FocusOnBinCode();

        void SetStreamlinedLayout(bool streamLinedPicking);

        void HideDeliverButton();

        void SetClearLineButtonVisibility(bool visible);

        /// <summary>
        /// The focused row comes back as four out values. binManaged is passed in by the caller
        /// rather than returned.
        /// </summary>
        void TryGetDataRepeaterFocused(out string itemCode, out string locationCode, out string uomCode, out int lineNumber, bool binManaged);
        /// <summary>
        /// This mirrors TryGetDataRepeaterFocused with the same four keys, so a focus read before a
        /// refill can be given back afterwards.
        /// </summary>
        void TrySetDataRepeaterFocused(string itemCode, string locationCode, string uomCode, int lineNumber, bool binManaged);

        void ClearSelection();
        void SetBinTextToBinOrItem();

        void SetDeliverCaptionWithoutTranslation(string caption);
    }
}
