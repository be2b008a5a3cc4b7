/*
 * Screen for locking or unlocking a bin location: the entered location goes to the event handler
 * when its text box validates, and the handler reports back through UpdateScreen or resets through
 * ClearScreen. The stored lock flag drives both the status text and the OK caption, so pressing OK
 * asks the handler to flip whichever state was last reported.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using AppLogicBaseCustomization;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileClientFrameworkWM6;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using VelmeDor;


namespace TalviVel.Screens
{
    public class LockBinLocationScreen : LMSScreenBase, ILockBinLocationScreen
    {
	    private const int OPTION_BACK = 2;

        private IContainer components = null;
        protected BXLabelledTextBox TextBinLocation;
        protected BXLabelledStaticTextBox TextStatus;
        /// <summary>
        /// Last lock state passed to UpdateScreen; reset to false by ClearScreen.
        /// </summary>
        private bool myIsBinLocked;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.TextBinLocation = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.TextStatus = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.SuspendLayout();
            this.TextBinLocation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextBinLocation.Caption = "BinLocationShort";
            this.TextBinLocation.Location = new System.Drawing.Point(3, 3);
            this.TextBinLocation.Name = "TextBinLocation";
            this.TextBinLocation.PasswordChar = '\0';
            this.TextBinLocation.Size = new System.Drawing.Size(234, 21);
            this.TextBinLocation.TabIndex = 0;
            this.TextBinLocation.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextBinLocation_Validating);
            this.TextStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextStatus.Caption = "Status";
            this.TextStatus.Location = new System.Drawing.Point(3, 26);
            this.TextStatus.Name = "TextStatus";
            this.TextStatus.Size = new System.Drawing.Size(234, 21);
            this.TextStatus.TabIndex = 1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "LockBinLocationShort";
            this.Controls.Add(this.TextBinLocation);
            this.Controls.Add(this.TextStatus);
            this.Name = "LockBinLocationScreen";
            this.OKCaption = "Done";
            this.Controls.SetChildIndex(this.TextStatus, 0);
            this.Controls.SetChildIndex(this.TextBinLocation, 0);
            this.ResumeLayout(false);

        }

		public LockBinLocationEvents ScreenEvents
		{
			get
			{
				// The cast assumes the attached handler is a LockBinLocationEvents, otherwise it
				// throws InvalidCastException on first use.
				return(LockBinLocationEvents)this.AppLogicEventHandler;
			}
		}

		public override string OKCaption 
		{
			get
			{
				// The caption offers the opposite action, so a locked bin shows Unlock and an
				// unlocked one shows Lock.
				return myIsBinLocked ? VelmeDor.L.Unlock : VelmeDor.L.Lock;
			}
			set
			{ base.OKCaption = value; }
		}

		public override IEnumerable<OptionItem> Options
		{
			get
			{
				return new[] 
				{
					new OptionItem
					{
						Caption = VelmeDor.L.Back, 
						ID = OPTION_BACK
					}
				};
			}
		}

		public LockBinLocationScreen()
		{
			InitializeComponent();
		}

		private void TextBinLocation_Validating(object sender, CancelEventArgs e)
		{
			// The validation is never cancelled here; the text is only forwarded.
			ScreenEvents.OnBinLocation_Validating(TextBinLocation.Text);
		}

		public void ClearScreen()
		{
			TextBinLocation.Text = string.Empty;
			TextStatus.Text = string.Empty;
			myIsBinLocked = false;
			MainForm.RefreshScreen(this);
			// Focus returns to the location box on desktop, or elsewhere only when
			// NoBuiltInButtons is not "Y".
			if (IsWindowsDesktop || Program.TheConfigManager.NoBuiltInButtons.Value != "Y")
			{
				TextBinLocation.Focus();
			}
		}

		public void UpdateScreen(bool locked)
		{
			myIsBinLocked = locked;
			TextStatus.Text = locked ? VelmeDor.L.Locked : VelmeDor.L.Unlocked; 
			MainForm.RefreshScreen(this);
			if (IsWindowsDesktop || Program.TheConfigManager.NoBuiltInButtons.Value != "Y")
			{
				TextBinLocation.Focus();
			}
		}
	
		public override void OnOKClicked()
		{
			base.OnOKClicked();
			// The base handling runs first, then the handler acts on the current lock state.
			ScreenEvents.OnLockOrUnlock_Clicked();
		}
		public override void OnOptionClicked(int id)
		{
			base.OnOptionClicked(id);
			switch (id)
			{
				case OPTION_BACK:
				{
					ScreenEvents.OnBack_Clicked();
					break;
				}
			}
		}
	}

}
