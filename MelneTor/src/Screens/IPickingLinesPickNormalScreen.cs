/*
 * Defines the screen for picking a pick list line that has neither batch nor serial numbers. It
 * has the same shape as the batch variant, minus the batch field: display data, then Clear, Focus
 * and Set calls for the item, bin and quantity fields.
 */
using System;
using AppLogicBaseCustomization;

namespace MelneTor.Screens
{
    public interface IPickingLinesPickNormalScreen : ILMSScreen, IMScreenCustomizationServices
    {
        /// <summary>
        /// Same arguments as the batch variant's SetDisplayData, minus the unique batch number.
        /// openQuantity pairs with openUoM, and uom is passed apart.
        /// </summary>
        void SetDisplayData(int pickListAbsEntry, DateTime pickListPickDate, BXMobileLMSData.PickListLine pickListLine, decimal openQuantity, string openUoM, BXMobileLMSData.PickListLineSerBatBin pickListLineSerBatBin, string uom);

        void ClearItem();
        void ClearBinLocation();

        void FocusOnItem();
        void FocusOnBinLocation();
        void FocusOnQuantity();

        void SetOpenQuantity(decimal openQuantity, string uom);

        void SetBinLocation(string binLocation);
        void SetQuantity(decimal quantity);
        void SetItem(BXMobileLMSData.Item item);
        void SetStaticItem(BXMobileLMSData.Item item);
        /// <summary>
        /// SetUoMText takes no argument, unlike SetOpenQuantity, which receives the unit as a
        /// string.
        /// </summary>
        void SetUoMText();

        void DisableBinLocation(string text);
        void EnableBinLocation(string recBinLoc);

        void DisableItem();
        void EnableItem();

        void HideCustomer();

        //custom fields
        bool GetFieldExists(string fieldName);
        /// <summary>
        /// Named custom fields, the same three calls as on the other pick screens.
        /// </summary>
        string GetFieldText(string fieldName);
        void SetFieldText(string fieldName, string text);
    }
}
