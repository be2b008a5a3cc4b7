/*
 * Extends the normal quantities base with a caption and an item scan field that can be set,
 * focused and toggled.
 */
using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
	public interface ISalesIssueQuantitiesNormalScreen : IQuantitiesNormalBaseScreen
	{
		void SetCaption(string caption);
		void FocusOnItemScan();
		void SetItemScan(Item item);

		void DisableItemScan();
		void EnableItemScan();
	}
}
