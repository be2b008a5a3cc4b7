/*
 * Adds only a caption setter to the serial quantities base.
 */
using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
	public interface ISalesIssueQuantitiesSerialScreen : IQuantitiesSerialBaseScreen
	{
		void SetCaption(string caption);
	}
}
