using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using BXMobileLMSData;
using MelneTor.Events;
using MelneTor.Screens;
using ScanControls.Controls;

namespace TalviVel.Screens
{
    /// <summary>
    /// Base of every screen of the program: ties the framework screen to its events object.
    /// </summary>
    public class LMSScreenBase : ScreenBase, ILMSScreen
    {
        public EventsBase AppLogicEventHandler { get; set; }

        public bool IsFocusingEnabled { get; set; }

        /// <summary>
        /// The page id of the screen's customization: its name, e.g. "QueryStocksScreen".
        /// </summary>
        public override string Id
        {
            get { return Name; }
        }

        /// <summary>
        /// Sets the OK caption of the framework screen, past any override of OKCaption.
        /// </summary>
        protected string OKCaptionSilent
        {
            set { base.OKCaption = value; }
        }

        public override void OnScreenLoad()
        {
            AppLogicEventHandler.OnLoad(this);
        }

        public override void OnScreenUnload()
        {
            AppLogicEventHandler.OnUnLoad();
        }

        public override void OnScreenActivate()
        {
            base.OnScreenActivate();
            AppLogicEventHandler.OnActivate();
        }

        public override void OnScreenDeactivate()
        {
            base.OnScreenDeactivate();
            AppLogicEventHandler.OnDeactivate();
        }

        public void CloseScreen()
        {
            MainForm.GoBackOneScreen();
        }

        /// <summary>
        /// The idle logout calls this on its timer's thread: the screens change on the form's.
        /// </summary>
        public void GoBackToLoginScreen()
        {
            MainForm.Invoke((MethodInvoker)MainForm.GoBackToLoginScreen);
        }

        public void FocusOnFirstEmptyControl()
        {
            if (!IsFocusingEnabled)
                return;

            Control first = null;
            foreach (Control c in Controls)
            {
                if (c is BXLabelledTextBox && c.Visible && c.Enabled && !((BXLabelledTextBox)c).ReadOnly && string.IsNullOrEmpty(c.Text)
                    && (first == null || c.TabIndex < first.TabIndex))
                    first = c;
            }
            if (first != null)
                first.Focus();
        }

        public void SetCursorToDefault()
        {
            Cursor.Current = Cursors.Default;
        }

        public void SetCursorToWait()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// Asks each choose-from-list field of the screen for its default value.
        /// </summary>
        public void SetDefaultValidValue()
        {
            foreach (Control c in GetControlsRecursive(this.Controls))
            {
                if (c is IChooseFromListControl)
                    ((IChooseFromListControl)c).SetDefaultValidValue();
            }
        }

        /// <summary>
        /// A customized pick-list field's list button opens the generic selection over its values.
        /// </summary>
        protected override void AddCflEvents(BXLabelledTextBox cflTextBox)
        {
            cflTextBox.CFLClick += (sender, e) => MelneTor.AppLogic.NewGenericSelectionScreen(cflTextBox);
        }

        /// <summary>
        /// Paint handler of the screens: frames each visible list of the screen.
        /// </summary>
        protected void OnPaint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(Color.FromArgb(35, 29, 75)))
            {
                foreach (Control c in Controls)
                {
                    if ((c is BXDataRepeater || c is BXDataRepeaterMulti) && c.Visible)
                        e.Graphics.DrawRectangle(pen, c.Left - 1, c.Top - 1, c.Width + 1, c.Height + 1);
                }
            }
        }

        /// <summary>
        /// True when the quantity box holds a number above zero.
        /// </summary>
        protected bool ValidateQuantityInnerTextBox(BXLabelledTextBox textBox)
        {
            string text = Util.ReplaceDecimalSeparator(textBox.Text);
            return Util.DecimalParseable(text) && Util.DecimalParse(text) > 0;
        }

        protected string GetQtyDetails(decimal prepared, decimal open)
        {
            return GetQtyDetails(prepared, open, null);
        }

        /// <summary>
        /// "prepared / open"; with a quantity prepared by this user, "own (all) / open".
        /// </summary>
        protected string GetQtyDetails(decimal prepared, decimal open, decimal? preparedForUser)
        {
            string format = AppLogicEventHandler.QuantityFormat;
            return (preparedForUser.HasValue ? preparedForUser.Value.ToString(format) + " (" + prepared.ToString(format) + ")" : prepared.ToString(format))
                + " / " + open.ToString(format);
        }

        protected bool GetPrepared(decimal prepared, decimal open)
        {
            return prepared >= open;
        }
    }
}
