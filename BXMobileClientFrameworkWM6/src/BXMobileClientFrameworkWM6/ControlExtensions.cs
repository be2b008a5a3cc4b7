/*
 * Adds InvokeIfRequired, which runs an action at once when already on the control's UI thread, and
 * otherwise marshals it through the blocking Control.Invoke.
 */
using System;
using System.Windows.Forms;

namespace BXMobileClientFrameworkWM6
{
    static class ControlExtensions
    {
        public static void InvokeIfRequired<T>(this T c, Action<T> action) where T : Control
        {
            if (c.InvokeRequired)
            {
                c.Invoke(new Action(() => action(c)));
            }
            else
            {
                action(c);
            }
        }
    }
}
