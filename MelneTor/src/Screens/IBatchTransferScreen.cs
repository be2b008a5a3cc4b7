/*
 * Contract for the batch transfer screen: list bin location stock and set or focus the batch
 * number and target bin location fields.
 */
using System.Collections.Generic;
using BXMobileLMSData;

namespace MelneTor.Screens
{
	public interface IBatchTransferScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
	{
        void FillDataRepeater(List<BinLocationStock> binStocks);

		void SetBatchNumberText(string batchText);
		void SetBinLocationToText(string binLocation);

        void FocusOnBatchNumber();
        void FocusOnBinLocationTo();
	}
}
