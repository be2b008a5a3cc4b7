/*
 * Adds to the batch quantities base a call that takes a location code and a flag for whether it is
 * a warehouse code.
 */
using AppLogicBaseCustomization;
using BXMobileLMSData;


namespace MelneTor.Screens
{
	public interface ISalesReturnQuantitiesBatchScreen : IQuantitiesBatchBaseScreen
	{
		void SetLocationOriginal(string locationCode, bool isWarehouseCode);
	}
}
