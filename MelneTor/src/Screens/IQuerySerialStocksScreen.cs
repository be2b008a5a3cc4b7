/*
 * Defines the screen that shows a serial number's stock by bin location, based on one
 * BinLocationStock.
 */
using System.Collections.Generic;
using AppLogicBaseCustomization;
using BXMobileLMSData;


namespace MelneTor.Screens
{
	public interface IQuerySerialStocksScreen : ILMSScreen, IMScreenCustomizationServices
	{
		string SerialNumber { get; }

		void FillLocationStocks(List<BinLocationStockSerial> batchLocationStocks);
		void SetDisplayData(BinLocationStock binLocationStock);
	}
}
