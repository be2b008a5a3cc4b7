/*
 * A Panel that stores an IsAccessible flag for other code; the panel never reads the flag itself.
 */
using System.Windows.Forms;

namespace BXMobileClientFrameworkWM6.Controls
{
    public class BXPanel : Panel
    {
        #region Private member variables

        bool isAccessible;

        #endregion

        #region Public Properties

        public bool IsAccessible { get { return isAccessible; } set { isAccessible = value; } }

        #endregion

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BXPanel
            // 
            this.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.ResumeLayout(false);

        }
    }
}
