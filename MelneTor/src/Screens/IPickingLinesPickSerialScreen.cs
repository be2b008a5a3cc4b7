/*
 * Defines the screen for picking a serial-managed pick list line. Each scan fills a bin or a
 * serial number rather than a typed quantity. SetDisplayQuantity shows open and picked amounts
 * side by side, each with its own unit.
 */
using System;
using AppLogicBaseCustomization;

namespace MelneTor.Screens
{
    public interface IPickingLinesPickSerialScreen : ILMSScreen, IMScreenCustomizationServices
    {
        /// <summary>
        /// The argument order matches the other pick screens: header, line, open quantity with its
        /// unit, the ser/bat/bin record, then uom.
        /// </summary>
        void SetDisplayData(int pickListAbsEntry, DateTime pickListPickDate, BXMobileLMSData.PickListLine pickListLine, decimal openQuantity, string openUoM, BXMobileLMSData.PickListLineSerBatBin pickListLineSerBatBinbool, string uom);

        void ClearBinLocation();
        void ClearSerialNumber();

        void FocusOnBinLocation();
        void FocusOnSerialNumber();

        /// <summary>
        /// Open and picked amounts arrive as two separate quantity and unit pairs, so the two units
        /// do not have to be the same.
        /// </summary>
        void SetDisplayQuantity(decimal openQuantity, string openUoM, decimal pickedQuantity, string pickedUoM);
        
        void SetBinLocation(string binLocation);
        void SetSerial(string serialNumber);

        void EnableItem();
        void DisableItem();
        void SetItem(BXMobileLMSData.Item item);

        void FocusOnItem();
        void DisableBinLocation(string text);
        void EnableBinLocation(string recBinLoc);

        //custom fields
        bool GetFieldExists(string fieldName);
        string GetFieldText(string fieldName);
        void SetFieldText(string fieldName, string text);

        /// <summary>
        /// ClearItem sits apart from the bin and serial clears but belongs with the item calls
        /// above.
        /// </summary>
        void ClearItem();
    }
}
