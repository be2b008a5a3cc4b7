/*
 * Lists the message-trap outcomes: none, OK or cancel.
 */
using System.Windows.Forms;
using BXMobileClientFramework.Utilities;

namespace BXMobileClientFrameworkWM6.UI
{
    public enum MessageTrapType
    {
        None,
        Ok,
        Cancel
    }
}
