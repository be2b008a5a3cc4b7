/*
 * Adds a rejected flag to the batch quantities base for production receipts.
 */
using AppLogicBaseCustomization;
using BXMobileLMSData;


namespace MelneTor.Screens
{
	public interface IReceiptFromProductionQuantitiesBatchScreen : IQuantitiesBatchBaseScreen
	{
		void FillAndValidateRejected(bool rejected);
	}
}
