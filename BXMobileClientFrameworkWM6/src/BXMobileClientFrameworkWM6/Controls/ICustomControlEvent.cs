/*
 * Declares how a control exposes a bool-returning named-event handler, lists its custom events and
 * performs a custom click.
 */
using System.Collections.Generic;

namespace BXMobileClientFrameworkWM6.Controls
{
    public delegate bool CustomEventHandlerDelegate(object sender, string eventName);
    public interface ICustomControlEvent
    {
        CustomEventHandlerDelegate CustomEventHandler { get; set; }
        List<string> ListCustomEvents();
        void CustomClick();
    }
}
