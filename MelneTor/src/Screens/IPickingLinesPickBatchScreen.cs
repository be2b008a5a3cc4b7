/*
 * Defines what callers can do with the screen for picking a batch-managed pick list line.
 * SetDisplayData loads the pick list header, the line, its open quantity and the batch in one
 * call. After that, each input field (item, bin, batch, quantity) has its own Clear, Focus and Set
 * calls. Named custom fields are read and written through the last three members.
 */
using System;
using AppLogicBaseCustomization;

namespace MelneTor.Screens
{
    public interface IPickingLinesPickBatchScreen : ILMSScreen, IMScreenCustomizationServices
    {
        /// <summary>
        /// openQuantity goes with openUoM, and uom is passed as a separate value. uniqueBatchNumber
        /// is the one argument the normal-item variant of this call does not take.
        /// </summary>
        void SetDisplayData(int pickListAbsEntry, DateTime pickListPickDate, BXMobileLMSData.PickListLine pickListLine, decimal openQuantity, string openUoM, BXMobileLMSData.PickListLineSerBatBin pickListLineSerBatBin, string uniqueBatchNumber, string uom);

        void ClearItem();
        void ClearBinLocation();
        void ClearBatchNumber();

        void FocusOnItem();
        void FocusOnBinLocation();
        void FocusOnBatchNumber();
        void FocusOnQuantity();

        void SetOpenQuantity(decimal openQuantity, string uom);

        void SetBatch(string batchNumber);
        void SetBinLocation(string binLocation);
        void SetQuantity(decimal quantity);
        void SetItem(BXMobileLMSData.Item item);
        void SetStaticItem(BXMobileLMSData.Item item);

        void SetUoMText();

        /// <summary>
        /// Disabling takes text and enabling takes recBinLoc, so both bin-field state changes carry
        /// a string from the caller.
        /// </summary>
        void DisableBinLocation(string text);
        void EnableBinLocation(string recBinLoc);

        void DisableItem();
        void EnableItem();

        void HideCustomer();

        //custom fields
        bool GetFieldExists(string fieldName);
        /// <summary>
        /// Custom fields are addressed only by fieldName. GetFieldExists lets a caller test a name
        /// before reading or writing it.
        /// </summary>
        string GetFieldText(string fieldName);
        void SetFieldText(string fieldName, string text);
    }
}
