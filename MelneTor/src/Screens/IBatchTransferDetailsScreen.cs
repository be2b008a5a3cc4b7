/*
 * Contract for a batch transfer details view that lists bin location stock rows, with batch number
 * and sales document captions.
 */
using System.Collections.Generic;
using BXMobileLMSData;

namespace MelneTor.Screens
{
	public interface IBatchTransferDetailsScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
	{
        void FillDataRepeater(List<BinLocationStock> binStocks);

		void SetBatchNumberText(string batchNumberText);
		void SetSalesDocText(int docEntry, string cardName);
    }
}
