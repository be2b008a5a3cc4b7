/*
 * Defines the quantities screen shared by serial-managed item flows. It lists bin stocks by serial
 * number and has bin and serial fields that can be validated, cleared and focused. It declares no
 * quantity field setter.
 */
using System.Collections.Generic;
using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
	public interface IQuantitiesSerialBaseScreen : ILMSScreen, IMScreenCustomizationServices
	{
		bool HasTotalQuantity { get; }

		void FillDataRepeater(List<BinLocationStockSerial> binLocationStocksSerial);
		/// <summary>
		/// Unlike the batch and normal base screens, this call has no qtyMultiplier argument.
		/// </summary>
		void FillTotalQuantity(decimal totalQuantity, decimal selectedBinQuantity, string uom);
		void FillAndValidateBinLocation(string binLocationCode);
		void FillAndValidateSerialNumber(string serialNumber);
		void FillSpecialFields(BinLocationStockSerial stock);
		void ClearSpecialFields();
		void ClearBinLocation();
		void SetBinLocation(string binLocation);
		void ClearSerialNumber();
		void FocusOnBinLocation();
		void FocusOnSerialNumber();
		void SetOKButtonText(string text);
		void SetItem(string item);
		/// <summary>
		/// newSerial fills the serial field, alongside FillAndValidateSerialNumber.
		/// </summary>
		void SetSerial(string newSerial);

		void DisableBinLocation(string text);
		void EnableBinLocation();
	}
}
