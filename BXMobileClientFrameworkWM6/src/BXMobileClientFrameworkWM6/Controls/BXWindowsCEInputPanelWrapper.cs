using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BXMobileClientFrameworkWM6.Controls
{
    /// <summary>
    /// The Windows CE soft input panel (SIP); Enabled shows or hides it. Windows CE only.
    /// </summary>
    public class BXWindowsCEInputPanelWrapper : Component
    {
        private const int SIPF_OFF = 0;
        private const int SIPF_ON = 1;
        private bool myEnabled;

        [DllImport("coredll.dll")]
        private static extern bool SipShowIM(int dwFlag);

        public BXWindowsCEInputPanelWrapper(IContainer container)
        {
            container.Add(this);
        }

        public bool Enabled
        {
            get { return myEnabled; }
            set
            {
                SipShowIM(value ? SIPF_ON : SIPF_OFF);
                myEnabled = value;
            }
        }
    }
}
