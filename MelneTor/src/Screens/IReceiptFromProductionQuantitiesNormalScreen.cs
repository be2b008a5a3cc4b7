/*
 * Adds a rejected flag to the normal quantities base for production receipts.
 */
using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
	public interface IReceiptFromProductionQuantitiesNormalScreen : IQuantitiesNormalBaseScreen
	{
		void FillAndValidateRejected(bool rejected);
	}
}
