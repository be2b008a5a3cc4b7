/*
 * Lists goods issues in a repeater and passes user actions on to the events object taken from
 * AppLogicEventHandler: new, back, reload, resume, post, field validation and change of focused
 * row. The application logic then drives the screen through its public fill, focus, clear, set and
 * show/hide methods. The repeater draws each row from the hidden PanelDataRepeater, whose value
 * elements read the UI fields that FillDataRepeater writes. Rows can only be focused after a list
 * has been bound, because FocusDataRepeater reads the bound list's count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Utilities;

using MelneTor.Screens;
using MelneTor.Events;
using VelmeDor;
using BXMobileLMSData;

namespace TalviVel.Screens
{
    public partial class GoodsIssueScreen : LMSScreenBase, IGoodsIssueScreen
    {

        #region ILMSScreen Members

        public GoodsIssueEvents ScreenEvents
        {
            // The cast goes through object, so it compiles whatever the handler's declared type
            // is. If the handler is not a GoodsIssueEvents, it throws InvalidCastException at run
            // time.
            get { return (GoodsIssueEvents)(object)AppLogicEventHandler; }
        }
        #endregion
        public override string OKCaption
        {
            get
            {
                // The caption is always the New text. OnOKClicked turns an OK press into
                // OnNew_Click.
                return L.New;
            }
        }
        public override IEnumerable<OptionItem> Options
        {
            get
            {
                // A new one-item array is built on every read. Its ID is matched in
                // OnOptionClicked.
                return new OptionItem[] { new OptionItem() { Caption = L.Back, ID = OPTION_BACK } };
            }
        }

        const int OPTION_BACK = 2;

        public GoodsIssueScreen():base()
        {
            InitializeComponent();
            // The panel becomes the row template. The scroll bar was already assigned in
            // InitializeComponent, so that assignment is only repeated here.
            this.DataRepeater.Visualizer = this.PanelDataRepeater;
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
        }


        /// <summary>
        /// Writes display strings onto each issue before binding, because the repeater's value
        /// elements read the UIHeadCode, UIDocDate, UIRemarks and UILineCount fields. A null list
        /// is still bound, which clears the repeater, and then hides Resume and Post.
        /// </summary>
        public void FillDataRepeater(List<GoodsIssue> issues)
        {
            if (issues != null)
            {
                foreach (GoodsIssue goodsIssue in issues)
                {
                    goodsIssue.UIHeadCode = L.LineNumShort + goodsIssue.HeadCode;
                    // A DocDate equal to Util.NULL_Date leaves only the label and colon, for
                    // example "Date: ".
                    goodsIssue.UIDocDate = L.Date +": "+
                        (goodsIssue.DocDate != Util.NULL_Date ? Utility.ToUIString(goodsIssue.DocDate) : "");
                    goodsIssue.UIRemarks = goodsIssue.Remarks;
                    goodsIssue.UILineCount = L.Lines + ": " + goodsIssue.LineCount;
                }
            }
            this.DataRepeater.DataSource = issues;
            // A non-empty list leaves both buttons as they were, so showing them is left to the
            // caller.
            if (issues == null || issues.Count == 0)
            {
                this.HideResumeButton();
                this.HidePostButton();
            }
        }

        #region Events

        #region ScreenBase Events
        public override void OnOKClicked()
        {
            // The base handling runs before the new-issue event is raised.
            base.OnOKClicked();
            this.ScreenEvents.OnNew_Click();
        }
        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);
            // Any id other than OPTION_BACK is only handled by the base.
            switch (id)
            {                    
                case OPTION_BACK:
                    this.ScreenEvents.OnBack_Click();
                    break;

            } // switch

        }
        #endregion

        /// <summary>
        /// The event is never cancelled, so focus always leaves the box. Validation of the text is
        /// left to the application logic.
        /// </summary>
        private void TextRemarks_TextBoxValidating(object sender, CancelEventArgs e)
        {
            this.ScreenEvents.OnTextRemarks_Validating(this.TextRemarks.Text);
        }

        private void TextDocDate_TextBoxValidating(object sender, CancelEventArgs e)
        {
            // Like the remarks box, this never cancels and passes the text exactly as typed.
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
            // Uses the same ToUIString formatting as the repeater's date column.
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
            // The cast assumes the repeater is bound to GoodsIssue objects, as FillDataRepeater
            // binds them.
            this.ScreenEvents.OnFocused_Changed((GoodsIssue)this.DataRepeater.FocusedItem);
        }

        /// <summary>
        /// Does nothing when no data is bound or the index is past the end. A negative index is not
        /// filtered out.
        /// </summary>
        public void FocusDataRepeater(int index)
        {
            // The data source is read as an ICollection, which List<GoodsIssue> implements.
            if ((DataRepeater.DataSource!=null) && (((System.Collections.ICollection)DataRepeater.DataSource).Count>index))
            {
                // For example, with three issues bound, index 2 is focused and index 3 is ignored.
                DataRepeater.FocusedIndex = index;
            }
        }

        private void GoodsIssueScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
    }
}
