/*
 * Extends the serial quantities base with calls to hide the serial field and to read or clear the
 * quantity as text.
 */
using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
	public interface IReceiptByProductsQuantitiesSerialScreen : IQuantitiesSerialBaseScreen
	{
		void HideSerialField();
		string GetTextQuantity();
		void ClearQuantityField();
	}
}
