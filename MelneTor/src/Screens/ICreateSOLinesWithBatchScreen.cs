/*
 * Contract for entering sales order lines by batch: list bin location stock, show the batch or
 * serial and customer text, and focus the batch field.
 */
using System.Collections.Generic;

using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface ICreateSOLinesWithBatchScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        void FillDataRepeater(List<BinLocationStock> binStocks);
        void SetBatchSerialText(string batchSerialText);
        void SetCustomerText(string customerText);
        void FocusOnBatchSerial();
    }
}
