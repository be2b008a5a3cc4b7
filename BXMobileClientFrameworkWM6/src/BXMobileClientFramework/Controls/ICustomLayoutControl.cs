/*
 * Declares a settable CustomLayoutData property for controls that position themselves from layout
 * data.
 */
namespace BXMobileClientFramework.Controls
{
    public interface ICustomLayoutControl
    {
        BXMobileClientFramework.Utilities.CustomLayoutData LayoutData { get; set; }
    }
}
