/*
 * Extends the serial quantities base with a rejected flag, hiding the serial field, and text
 * quantity read and clear.
 */
using AppLogicBaseCustomization;
using BXMobileLMSData;


namespace MelneTor.Screens
{
	public interface IReceiptFromProductionQuantitiesSerialScreen : IQuantitiesSerialBaseScreen
	{
		void FillAndValidateRejected(bool rejected);
		void HideSerialField();
		string GetTextQuantity();
		void ClearQuantityField();
	}
}
