/*
 * Shows the details of a sales issue with no controls of its own beyond the base screen. The OK
 * button first runs the base OK handling and then raises the done event through ScreenEvents.
 * ScreenEvents is the shared AppLogicEventHandler cast to the sales-issue events type.
 */
using VelmeDor;
using System.Windows.Forms;
using MelneTor.Events;
using BXMobileClientFrameworkWM6.Utilities;

namespace TalviVel.Screens
{
    public class SalesIssueDetailsScreen : LMSScreenBase, MelneTor.Screens.ISalesIssueDetailsScreen
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SalesIssueDetailsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "SalesOrder";
            this.Name = "SalesIssueDetailsScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SalesIssueDetailsScreen_Paint);
            this.ResumeLayout(false);
        }
        #endregion

        public new MelneTor.Events.SalesIssueDetailsEvents ScreenEvents
        {
            get
            {
                return (MelneTor.Events.SalesIssueDetailsEvents)AppLogicEventHandler;
            }
        }

        /// <summary>
        /// The getter always returns L.OK, so a value assigned through the setter is stored in the
        /// base but never read back here.
        /// </summary>
        public override string OKCaption 
        { 
            get
            {
                return L.OK;
            }
            set
            {
                base.OKCaption = value;
            }
        }

        public SalesIssueDetailsScreen()
        {
            InitializeComponent();
        }

        public override void OnOKClicked()
        {
            // The base handling runs first, and only then is the done event raised.
            base.OnOKClicked();
            this.ScreenEvents.OnButtonDone_Click();
        }

        private void SalesIssueDetailsScreen_Paint(object sender, PaintEventArgs e)
        {
            // Passes the event to the inherited two-argument OnPaint, which does the screen's
            // drawing.
            OnPaint(sender, e);
        }
    }
}
