/*
 * Runs the sign-in screen: it shows company, user ID, the resolved user name, password, branch and
 * printer, and forwards user actions to a LoginEvents object held in AppLogicEventHandler. That
 * object answers through the public Fill, Clear and Focus methods, which set only field text or
 * focus and make no decisions of their own. Pressing OK, or Enter in the password box, first runs
 * the employee check with true and only then sends the password to login. Leaving the user field
 * runs the same check with false, which updates the user name. The first paint on a device sets
 * the system clock and shows any pending sound-file message once; the Exit option closes the main
 * form.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using MelneTor;
using MelneTor.Events;
using Res = VelmeDor.L;
using AppLogicBaseCustomization;
#endregion

namespace TalviVel.Screens
{
    public class LoginScreen : LMSScreenBase, MelneTor.Screens.ILoginScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        /// <summary>
        /// The handler assigned to AppLogicEventHandler must be a LoginEvents; with any other type
        /// the cast yields null, and every handler below that forwards to ScreenEvents would fail.
        /// </summary>
        public LoginEvents ScreenEvents { get { return base.AppLogicEventHandler as LoginEvents; } }

        private const int OPTION_EXIT = 1;
        bool myIsServerTimeSet = false;

        #region CreateControls
        private System.ComponentModel.IContainer components;
        private BXLabelledTextBox TextUser;
        private BXLabelledStaticTextBox ComboBoxPrinter;
        private BXLabelledTextBox TextPassword;
        private BXLabelledStaticTextBox TextCompany;
        private BXLabelledStaticTextBox TextUserName;
        private System.Windows.Forms.Label LabelClientVersion;
        private System.Windows.Forms.Label LabelDemoMode1;
        private System.Windows.Forms.Label LabelDemoMode2;
        private System.Windows.Forms.Label LabelDemoMode3;
        private System.Windows.Forms.Panel PanelDemoMode;
        private BXLabelledStaticTextBox ComboBoxBusinessPlace;
        #endregion

        #region Constructors

        public LoginScreen()            
        {
            // Must run before anything else in the constructor, because every following line reads
            // or moves controls that InitializeComponent creates.
            this.InitializeComponent();

            if (!MelneTor.AppLogic.AdminInfo.MultipleBranches)
            {
                this.ComboBoxBusinessPlace.Hide();

                // With the branch field hidden, the printer field moves up into its slot so no
                // empty row is left between password and printer.
                this.ComboBoxPrinter.Location = this.ComboBoxBusinessPlace.Location;
            }

            // The company name is read once, at construction; a later change in AdminInfo is not
            // reflected on an existing instance.
            this.TextCompany.Text = MelneTor.AppLogic.AdminInfo.CompanyName;

            // Replaces the designer's placeholder text with the translated label, a colon and the
            // version, e.g. a version string of 2.1 gives the translated word followed by ": 2.1".
            this.LabelClientVersion.Text = MelneTor.AppLogic.TranslateText("ClientVersion") + ": " + MelneTor.AppLogic.ClientVersionStr;

            // The designer creates the panel hidden, and nothing on this screen hides it again, so
            // it stays visible for the whole life of the instance once demo mode is on.
            if (MelneTor.AppLogic.DemoMode)
                this.PanelDemoMode.Visible = true;
           
        }

        #endregion

        #region  Screen Filling

        /// <summary>
        /// A null employee blanks the name field instead of leaving the previous user's name on
        /// screen.
        /// </summary>
        public void FillEmployee(BXMobileLMSData.Employee employee)
        {
            if (employee == null)
            {
                TextUserName.Text = String.Empty;
                return;
            }
            TextUserName.Text = Res.NameFormatFormat(employee.FirstName, employee.LastName);
        }

        /// <summary>
        /// Follows the same null rule as FillEmployee: null blanks the field; otherwise the
        /// printer's description is shown, not an ID.
        /// </summary>
        public void FillPrinter(BXMobileLMSData.Printer printer)
        {
            if (printer == null)
            {
                ComboBoxPrinter.Text = String.Empty;
                return;
            }
            ComboBoxPrinter.Text = printer.Description;
        }

        /// <summary>
        /// Still fills the field when a single-branch setup has hidden it, so the stored text may
        /// be set while nothing is shown.
        /// </summary>
        public void FillBusinessPlace(BXMobileLMSData.BusinessPlace businessPlace)
        {
            if (businessPlace == null)
            {
                ComboBoxBusinessPlace.Text = String.Empty;
                return;
            }
            ComboBoxBusinessPlace.Text = businessPlace.BranchName;
        }
        #endregion

        #region Events

        public override void OnOKClicked()
        {
            // The employee check runs with true here and false on field validation. If it reports
            // failure, the login call below is never made and the password is left in place.
            base.OnOKClicked();
			
			// first check employee, because login cannot be performed without passing
			// employee validation and default print station decision
			if (!ScreenEvents.OnEmployeeIDScanned(TextUser.Text, true))
				return;
			
            // Only the password is passed here; the user ID was already given to the employee
            // check just above, so login relies on the state that check left.
            ScreenEvents.OnLoginPressed(TextPassword.Text);
        }

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                // Exit is the only option. Its ID must match the case in OnOptionClicked.
                return new OptionItem[] { new OptionItem() { Caption = Res.Exit, ID = OPTION_EXIT } };
            }
        }

        /// <summary>
        /// The getter always returns the localized login caption, so a value passed to the setter
        /// never comes back from this property.
        /// </summary>
        public override string OKCaption
        {
            get
            {
                return Res.Login;
            }
            set
            {
                base.OKCaption = value;
            }
        }

        public override void OnOptionClicked(int id)
        {
            // The base handler runs for every ID, including ones this switch ignores.
            base.OnOptionClicked(id);

            switch (id)
            {
                case OPTION_EXIT:
                    // Closing the main form ends the application from the sign-in screen.
                    this.MainForm.Close();
                    break;

                // Any ID other than Exit falls through with no action beyond the base call.
                default:
                    break;
            }
        }

        public void SetMessageTimeout(int seconds)
        {
            // The value is in whole seconds and is stored in milliseconds, so 5 becomes 5000. This
            // sets the timeout of every BXMessageBox shown afterwards, not only those on this
            // screen.
            BXMessageBox.Timeout = seconds * 1000;
        }

        /// <summary>
        /// Enter in the password box takes the same path as the OK button, employee check included.
        /// Marking the key Handled keeps the text box from processing it further.
        /// </summary>
        private void TextPassword_TextBoxKeyPressed(object sender, EventArgs e)
        {
            //enter
            if (((KeyPressEventArgs)e).KeyChar == (char)Keys.Enter)
            {
                ((KeyPressEventArgs)e).Handled = true;
                OnOKClicked();
            }
        }        
        #endregion
       
        #region Combobox Events
        /// <summary>
        /// Only the list button of this field reaches the events object; the field has TabStop
        /// false and no text handler on this screen.
        /// </summary>
        private void ComboBoxBusinessPlace_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnComboBoxBusinessPlace_CFLClick();
        }
        /// <summary>
        /// Forwards the printer list button the same way; what the events object does with the
        /// choice is not decided here.
        /// </summary>
        private void ComboBoxPrinter_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnComboBoxPrinter_CFLClick();
        }
        #endregion

        #region TextBox Events
        /// <summary>
        /// Fills in the user name as soon as the user ID field loses focus. The cancel argument is
        /// never set, so focus can always leave, even for an unknown ID.
        /// </summary>
        private void TextEmployee_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ScreenEvents.OnEmployeeIDScanned(TextUser.Text, false);            
        }
        #endregion

        #region Login Functions
        /// <summary>
        /// Clears the dependent fields first and the user ID last. Focus is not moved;
        /// FocusOnEmployeeID does that.
        /// </summary>
        public void ClearEmployee()
        {
            TextUserName.Text = string.Empty;
            TextPassword.Text = string.Empty;
            ComboBoxPrinter.Text = string.Empty;
            ComboBoxBusinessPlace.Text = string.Empty;
            TextUser.Text = string.Empty;
        }

        /// <summary>
        /// Clears only the printer text and leaves the user, password and branch fields unchanged.
        /// </summary>
        public void ClearPrinter()
        {
            ComboBoxPrinter.Text = string.Empty;
        }

        /// <summary>
        /// Clears only the branch text; the field is cleared even when it is hidden.
        /// </summary>
        public void ClearBusinessPlace()
        {
            ComboBoxBusinessPlace.Text = string.Empty;
        }

        public void FocusOnEmployeeID()
        {
            // Only moves focus; any text in the field stays, so call ClearEmployee first to start
            // a fresh entry.
            TextUser.Focus();
        }
        #endregion

        #region Form Events

        private void LoginScreen_Paint(object sender, PaintEventArgs e)
        {
            // Runs on the first paint rather than in the constructor, and only once per screen
            // instance because the flag is set right after. It is skipped on a desktop build so a
            // development machine's clock is never changed.
            if ((!myIsServerTimeSet) && (!IsWindowsDesktop))
            {
                AppLogic.SetSystemTime();
                myIsServerTimeSet = true;
            }

            // The base paint runs after the clock is set and before any message box is shown.
            OnPaint(sender, e);

            if (!String.IsNullOrEmpty(AppLogic.MissingSoundFileMessage))
            {
                System.Windows.Forms.MessageBox.Show(AppLogic.MissingSoundFileMessage);
                // Cleared after showing so the message box appears once; repaints that follow,
                // including the one after the box closes, see null and skip it.
                AppLogic.MissingSoundFileMessage = null;
            }
        }

        #endregion
        #region Screen Generated Code


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, not during finalization;
            // the base dispose runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TextUser = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.ComboBoxPrinter = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextPassword = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.TextCompany = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextUserName = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.LabelClientVersion = new System.Windows.Forms.Label();
            this.LabelDemoMode1 = new System.Windows.Forms.Label();
            this.LabelDemoMode2 = new System.Windows.Forms.Label();
            this.LabelDemoMode3 = new System.Windows.Forms.Label();
            this.PanelDemoMode = new System.Windows.Forms.Panel();
            this.ComboBoxBusinessPlace = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.PanelDemoMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextUser
            // 
            this.TextUser.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextUser.Caption = "User";
            this.TextUser.CFLButtonEnabled = false;
            this.TextUser.ForeColor = System.Drawing.Color.Black;
            this.TextUser.LabelWidthPercent = 30;
            this.TextUser.Location = new System.Drawing.Point(3, 26);
            this.TextUser.MaxLength = 32767;
            this.TextUser.MultiLine = false;
            this.TextUser.Name = "TextUser";
            this.TextUser.PasswordChar = '\0';
            this.TextUser.ReadOnly = false;
            this.TextUser.Size = new System.Drawing.Size(234, 21);
            this.TextUser.TabIndex = 1;
            this.TextUser.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextUser.TranslateCaption = true;
            this.TextUser.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextEmployee_TextBoxValidating);
           
            // 
            // ComboBoxPrinter
            // 
            this.ComboBoxPrinter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.ComboBoxPrinter.Caption = "Printer";
            this.ComboBoxPrinter.CFLButtonEnabled = true;
            this.ComboBoxPrinter.ForeColor = System.Drawing.Color.Black;
            this.ComboBoxPrinter.LabelWidthPercent = 30;
            this.ComboBoxPrinter.Location = new System.Drawing.Point(3, 118);
            this.ComboBoxPrinter.Name = "ComboBoxPrinter";
            this.ComboBoxPrinter.Size = new System.Drawing.Size(234, 21);
            this.ComboBoxPrinter.TabIndex = 5;
            this.ComboBoxPrinter.TabStop = false;
            this.ComboBoxPrinter.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ComboBoxPrinter.TranslateCaption = true;
            this.ComboBoxPrinter.CFLClick += new System.EventHandler(this.ComboBoxPrinter_CFLClick);
            // 
            // TextPassword
            // 
            this.TextPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextPassword.Caption = "Password";
            this.TextPassword.CFLButtonEnabled = false;
            this.TextPassword.ForeColor = System.Drawing.Color.Black;
            this.TextPassword.LabelWidthPercent = 30;
            this.TextPassword.Location = new System.Drawing.Point(3, 72);
            this.TextPassword.MaxLength = 32767;
            this.TextPassword.MultiLine = false;
            this.TextPassword.Name = "TextPassword";
            this.TextPassword.PasswordChar = '*';
            this.TextPassword.ReadOnly = false;
            this.TextPassword.Size = new System.Drawing.Size(234, 21);
            this.TextPassword.TabIndex = 4;
            this.TextPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextPassword.TranslateCaption = true;
            this.TextPassword.UoM = "";
            this.TextPassword.TextBoxKeyPressed += new System.EventHandler(this.TextPassword_TextBoxKeyPressed);
            // 
            // TextCompany
            // 
            this.TextCompany.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextCompany.Caption = "Company";
            this.TextCompany.CFLButtonEnabled = false;
            this.TextCompany.ForeColor = System.Drawing.Color.Black;
            this.TextCompany.LabelWidthPercent = 30;
            this.TextCompany.Location = new System.Drawing.Point(3, 3);
            this.TextCompany.Name = "TextCompany";
            this.TextCompany.Size = new System.Drawing.Size(234, 21);
            this.TextCompany.TabIndex = 0;
            this.TextCompany.TabStop = false;
            this.TextCompany.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.TextCompany.TranslateCaption = true;
            // 
            // TextUserName
            // 
            this.TextUserName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextUserName.Caption = "User Name";
            this.TextUserName.CFLButtonEnabled = false;
            this.TextUserName.ForeColor = System.Drawing.Color.Black;
            this.TextUserName.LabelWidthPercent = 30;
            this.TextUserName.Location = new System.Drawing.Point(3, 49);
            this.TextUserName.Name = "TextUserName";
            this.TextUserName.Size = new System.Drawing.Size(234, 21);
            this.TextUserName.TabIndex = 2;
            this.TextUserName.TabStop = false;
            this.TextUserName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.TextUserName.TranslateCaption = true;
            // 
            // LabelClientVersion
            // 
            this.LabelClientVersion.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.LabelClientVersion.ForeColor = System.Drawing.Color.Black;
            this.LabelClientVersion.Location = new System.Drawing.Point(3, 250);
            this.LabelClientVersion.Name = "LabelClientVersion";
            this.LabelClientVersion.Size = new System.Drawing.Size(234, 16);
            this.LabelClientVersion.Text = "ClientVersion";
            // 
            // LabelDemoMode1
            // 
            this.LabelDemoMode1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.LabelDemoMode1.ForeColor = System.Drawing.Color.Red;
            this.LabelDemoMode1.Location = new System.Drawing.Point(5, 3);
            this.LabelDemoMode1.Name = "LabelDemoMode1";
            this.LabelDemoMode1.Size = new System.Drawing.Size(97, 16);
            this.LabelDemoMode1.Text = "DEMO MODE";
            // 
            // LabelDemoMode2
            // 
            this.LabelDemoMode2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.LabelDemoMode2.ForeColor = System.Drawing.Color.Black;
            this.LabelDemoMode2.Location = new System.Drawing.Point(5, 19);
            this.LabelDemoMode2.Name = "LabelDemoMode2";
            this.LabelDemoMode2.Size = new System.Drawing.Size(97, 16);
            this.LabelDemoMode2.Text = "Demo User: 1";
            // 
            // LabelDemoMode3
            // 
            this.LabelDemoMode3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.LabelDemoMode3.ForeColor = System.Drawing.Color.Black;
            this.LabelDemoMode3.Location = new System.Drawing.Point(5, 35);
            this.LabelDemoMode3.Name = "LabelDemoMode3";
            this.LabelDemoMode3.Size = new System.Drawing.Size(97, 16);
            this.LabelDemoMode3.Text = "Password: 1234";
            // 
            // PanelDemoMode
            // 
            this.PanelDemoMode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.PanelDemoMode.Controls.Add(this.LabelDemoMode2);
            this.PanelDemoMode.Controls.Add(this.LabelDemoMode3);
            this.PanelDemoMode.Controls.Add(this.LabelDemoMode1);
            this.PanelDemoMode.Location = new System.Drawing.Point(3, 162);
            this.PanelDemoMode.Name = "PanelDemoMode";
            this.PanelDemoMode.Size = new System.Drawing.Size(234, 53);
            this.PanelDemoMode.Visible = false;
            // 
            // ComboBoxBusinessPlace
            // 
            this.ComboBoxBusinessPlace.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.ComboBoxBusinessPlace.Caption = "BusinessPlace";
            this.ComboBoxBusinessPlace.CFLButtonEnabled = true;
            this.ComboBoxBusinessPlace.ForeColor = System.Drawing.Color.Black;
            this.ComboBoxBusinessPlace.LabelWidthPercent = 30;
            this.ComboBoxBusinessPlace.Location = new System.Drawing.Point(3, 95);
            this.ComboBoxBusinessPlace.Name = "ComboBoxBusinessPlace";
            this.ComboBoxBusinessPlace.Size = new System.Drawing.Size(234, 21);
            this.ComboBoxBusinessPlace.TabIndex = 3;
            this.ComboBoxBusinessPlace.TabStop = false;
            this.ComboBoxBusinessPlace.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ComboBoxBusinessPlace.TranslateCaption = true;
            this.ComboBoxBusinessPlace.CFLClick += new System.EventHandler(this.ComboBoxBusinessPlace_CFLClick);
            // 
            // LoginScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "Login";
            this.Controls.Add(this.ComboBoxBusinessPlace);
            this.Controls.Add(this.PanelDemoMode);
            this.Controls.Add(this.LabelClientVersion);
            this.Controls.Add(this.TextUser);
            this.Controls.Add(this.ComboBoxPrinter);
            this.Controls.Add(this.TextPassword);
            this.Controls.Add(this.TextCompany);
            this.Controls.Add(this.TextUserName);
            this.IsLoginScreen = true;
            this.Name = "LoginScreen";
            this.Paint += new PaintEventHandler(LoginScreen_Paint);
            this.Controls.SetChildIndex(this.TextUserName, 0);
            this.Controls.SetChildIndex(this.TextCompany, 0);
            this.Controls.SetChildIndex(this.TextPassword, 0);
            this.Controls.SetChildIndex(this.ComboBoxPrinter, 0);
            this.Controls.SetChildIndex(this.TextUser, 0);
            this.Controls.SetChildIndex(this.LabelClientVersion, 0);
            this.Controls.SetChildIndex(this.PanelDemoMode, 0);
            this.Controls.SetChildIndex(this.ComboBoxBusinessPlace, 0);
            this.PanelDemoMode.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #endregion

    }
}
