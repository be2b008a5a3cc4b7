/*
 * Shows goods receipt headers in a data repeater and passes each user action (OK, the Back option,
 * the Reload/Resume/Post buttons, field validation, row focus) to a GoodsReceiptEvents handler.
 * The handler drives the screen back through the public focus, clear, get/set and show/hide
 * methods. FillDataRepeater writes display strings onto each receipt before binding, and the
 * repeater's row template reads those fields. Resume and Post start hidden and are hidden again
 * whenever the list is empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Utilities;

using MelneTor.Screens;
using MelneTor.Events;
using VelmeDor;
using BXMobileLMSConfigService;
using BXMobileLMSData;
using System.Drawing.Drawing2D;

namespace TalviVel.Screens
{
    public partial class GoodsReceiptScreen : LMSScreenBase, IGoodsReceiptScreen
    {

        #region ILMSScreen Members

        public GoodsReceiptEvents ScreenEvents
        {
            // The cast goes through object so the base class's handler can be read as
            // GoodsReceiptEvents; a handler of any other type makes every forwarded event throw
            // InvalidCastException.
            get { return (GoodsReceiptEvents)(object)AppLogicEventHandler; }
        }
        #endregion
        public override string OKCaption
        {
            get
            {
                // The OK soft key is labelled New, and OnOKClicked turns it into OnNew_Click.
                return L.New;
            }
        }
        public override IEnumerable<OptionItem> Options
        {
            get
            {
                return new OptionItem[] { new OptionItem() { Caption = L.Back, ID = OPTION_BACK } };
            }
        }

        const int OPTION_BACK = 2;

        public GoodsReceiptScreen():base()
        {
            InitializeComponent();
            // The panel serves as the row template, and its value elements bind to UIHeadCode,
            // UIDocDate, UIRemarks and UILineCount.
            this.DataRepeater.Visualizer = this.PanelDataRepeater;
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
        }


        public void FillDataRepeater(List<GoodsReceiptPO> receipts)
        {
            if (receipts != null)
            {
                foreach (GoodsReceiptPO goodsReceiptPO in receipts)
                {
                    // Receipts are changed in place, so the caller's list objects carry the UI
                    // strings afterwards.
                    goodsReceiptPO.UIHeadCode = L.LineNumShort + goodsReceiptPO.HeadCode;
                    // A receipt whose DocDate equals Util.NULL_Date shows the date label and ": "
                    // with no date after it.
                    goodsReceiptPO.UIDocDate = L.Date +": "+
                        (goodsReceiptPO.DocDate != Util.NULL_Date ? Utility.ToUIString(goodsReceiptPO.DocDate) : "");
                    goodsReceiptPO.UIRemarks = goodsReceiptPO.Remarks;
                    goodsReceiptPO.UILineCount = L.Lines + ": " + goodsReceiptPO.LineCount;
                }
            }
            // A null list is bound as well and skips the formatting loop.
            this.DataRepeater.DataSource = receipts;
            // A null or empty list hides Resume and Post, but a non-empty one leaves them as they
            // were, so showing them is up to the event handler.
            if (receipts == null || receipts.Count == 0)
            {
                this.HideResumeButton();
                this.HidePostButton();
            }
        }

        #region Events

        #region ScreenBase Events
        public override void OnOKClicked()
        {
            base.OnOKClicked();
            this.ScreenEvents.OnNew_Click();
        }
        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);
            // Only OPTION_BACK gets extra handling here; any other id reaches only the base class.
            switch (id)
            {                    
                case OPTION_BACK:
                    this.ScreenEvents.OnBack_Click();
                    break;

            } // switch

        }
        #endregion

        /// <summary>
        /// e.Cancel is never set, so the field always accepts leaving, and the handler gets the
        /// raw, unparsed text.
        /// </summary>
        private void TextRemarks_TextBoxValidating(object sender, CancelEventArgs e)
        {
            this.ScreenEvents.OnTextRemarks_Validating(this.TextRemarks.Text);
        }

        private void TextDocDate_TextBoxValidating(object sender, CancelEventArgs e)
        {
            this.ScreenEvents.OnTextDocDate_Validating(this.TextDocDate.Text);
        }

        private void ButtonReload_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnReload_Click();
        }

        private void ButtonResume_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnResume_Click();
        }

        private void ButtonPost_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnPost_Click();
        }

        #endregion
        #region Functions
        public void FocusOnRemarks()
        {
            this.TextRemarks.Focus();
        }
        public void ClearRemarks()
        {
            this.TextRemarks.Text = string.Empty;
        }
        public string GetRemarksText()
        {
            return this.TextRemarks.Text;
        }
        public void FocusOnDocDate()
        {
            this.TextDocDate.Focus();
        }
        public void ClearDocDate()
        {
            this.TextDocDate.Text = string.Empty;
        }
        public string GetDocDateText()
        {
            return this.TextDocDate.Text;
        }
        public void SetDocDateText(DateTime docDate)
        {
            // Uses the same Utility.ToUIString formatting as the list's date column.
            this.TextDocDate.Text = Utility.ToUIString(docDate);
        }
        public void ShowResumeButton()
        {
            this.ButtonResume.Show();
        }
        public void HideResumeButton()
        {
            this.ButtonResume.Hide();
        }
        public void ShowPostButton()
        {
            this.ButtonPost.Show();
        }
        public void HidePostButton()
        {
            this.ButtonPost.Hide();
        }
        #endregion

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // The focused row object is passed on as a GoodsReceiptPO, so the handler receives the
            // receipt itself rather than its index.
            this.ScreenEvents.OnFocused_Changed((GoodsReceiptPO)this.DataRepeater.FocusedItem);
        }

        public void FocusDataRepeater(int index)
        {
            // The index must be below the bound count; with three receipts, index 3 leaves the
            // focus unchanged.
            if ((DataRepeater.DataSource!=null) && (((System.Collections.ICollection)DataRepeater.DataSource).Count>index))
            {
                DataRepeater.FocusedIndex = index;
            }
        }

        private void GoodsReceiptScreen_Paint(object sender, PaintEventArgs e)
        {
            // Painting is handed to the OnPaint overload that takes the sender and the event args.
            OnPaint(sender, e);
        }
    }
}
