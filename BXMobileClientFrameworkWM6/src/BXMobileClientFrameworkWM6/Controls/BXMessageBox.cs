/*
 * Shows a standard message box that can close itself after a shared timeout. The constructor arms
 * a one-shot timer before the blocking MessageBox.Show call. When the timer fires, its callback
 * runs on a thread-pool thread, finds the box window by its caption and sends it WM_CLOSE. The
 * useCoreDll flag picks the coredll.dll entry points instead of user32.dll. Error boxes never get
 * a timer.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace BXMobileClientFrameworkWM6.Controls
{
    public class BXMessageBox
    {
        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("coredll.dll", EntryPoint = "FindWindowW", SetLastError = true)]
        private static extern IntPtr FindWindowCE(string lpClassName, string lpWindowName);

        [DllImport("coredll.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessageCE(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        const UInt32 WM_CLOSE = 0x0010;

        /// <summary>
        /// Static, so one value applies to every box. It is in milliseconds, and zero or less
        /// disables the timer.
        /// </summary>
        private static int myTimeout;
        private System.Threading.Timer myTimeoutTimer;
        private string myCaption;
        private bool myUseCoreDll;

        public static int Timeout
        {
            get { return BXMessageBox.myTimeout; }
            set { BXMessageBox.myTimeout = value; }
        }

        public BXMessageBox(string text, string caption, MessageBoxButtons msgBoxButton, MessageBoxIcon msgBoxIcon, MessageBoxDefaultButton msgBoxDefButton, bool useCoreDll)
        {
            myCaption = caption;
            myUseCoreDll = useCoreDll;
            if (msgBoxIcon != MessageBoxIcon.Error && Timeout > 0)
            {
                // Timeout is the due time in milliseconds and a period of -1 makes the timer fire
                // only once. It is started before Show because Show blocks.
                myTimeoutTimer = new System.Threading.Timer(new TimerCallback(OnTimerElapsed), null, Timeout, -1);
            }
            // Returns only after the user or the timer closes the box.
            MessageBox.Show(text, caption, msgBoxButton, msgBoxIcon, msgBoxDefButton);
        }

        public static void Show(string text, string caption, MessageBoxButtons msgBoxButton, MessageBoxIcon msgBoxIcon, MessageBoxDefaultButton msgBoxDefButton, bool useCoreDll)
        {
            new BXMessageBox(text, caption, msgBoxButton, msgBoxIcon, msgBoxDefButton, useCoreDll);
        }

        private void OnTimerElapsed(object state)
        {
            // Mono on Linux has no user32.dll: there the box is a modal form of this process, closed on the UI thread.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // The first open form is used only to run the lambda on the UI thread. The lambda
                // closes the first modal form whose text equals the caption.
                Application.OpenForms[0].BeginInvoke((MethodInvoker)(() => { foreach (Form f in Application.OpenForms) if (f.Modal && f.Text == myCaption) { f.Close(); break; } }));
                myTimeoutTimer.Dispose();
                return;
            }
            IntPtr hWnd;
            if (myUseCoreDll)
                hWnd = FindWindowCE(null, myCaption);
            else
                hWnd = FindWindow("#32770", myCaption);
            // If no window with that caption is found, nothing is sent.
            if (hWnd != IntPtr.Zero)
            {
                if(myUseCoreDll)
                    SendMessageCE(hWnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                else
                    SendMessage(hWnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
            // Releases the one-shot timer after it has fired.
            myTimeoutTimer.Dispose();
        }
    }
}
