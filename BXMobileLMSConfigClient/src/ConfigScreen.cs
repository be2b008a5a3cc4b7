/*
 * A Windows Forms screen that loads the client's stored settings from a config manager, lets the
 * user edit them across four tabs, and writes them back when OK passes its checks. The constructor
 * first applies the stored server URL, which queries the server for the database list; only then
 * can the stored database be focused and its sound files listed. The sound lists, the database
 * repeater and the selection fields myServerURL, myDatabaseName, myLanguage and myWindowLayout are
 * kept in step by event handlers, and OK validates and saves those fields. A diagnostics tab runs
 * timing calls on a worker thread and passes text back to the UI through static fields and Invoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelmeDor;
using BXMobileLMSData;
using MelneTor;
using BXMobileLMSClient;
using BxServiceClientLib;
using BXMobileClientFrameworkWM6;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.Utilities;
using System.IO;

namespace BXMobileLMSConfigClient
{
    /// <summary>
    /// ALDERO Mobile: Client Configuration Tool
    /// </summary>
    public class ConfigScreen : Form
    {
        /// <summary>
        /// Controls below are created, placed and given their event handlers in
        /// InitializeComponent, which the constructor calls before it touches any of them.
        /// </summary>
        private System.Windows.Forms.MainMenu MainMenu;
        private BXLabelledTextBox TextServerURL;
        private BXDataRepeater DataRepeater;
        private System.Windows.Forms.VScrollBar DataRepeaterScrollBar;
        private System.Windows.Forms.MenuItem OKMenuItem;
        private System.Windows.Forms.MenuItem CancelMenuItem;
        private BXLabel LabelClientConfig;
        private System.Windows.Forms.TabControl tabDiagnostics;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private BXLabel LabelLanguage;
        private System.Windows.Forms.ComboBox ComboBoxLanguage;
        private System.Windows.Forms.Panel DataRepeaterPanel;
        private BXDataRepeaterValueElement ValueElementCompanyName;
        private BXDataRepeaterValueElement ValueElementDatabaseName;
        private BXLabelledCheckBox CheckBoxNoBuiltInButtons;
        private BXLabelledCheckBox CheckBoxDemoMode;
        private System.Windows.Forms.Button ShowIDButton;
        private System.Windows.Forms.ComboBox ComboBoxWindowLayout;
        private BXLabel LabelWindowLayout;
        private BXLabelledCheckBox CheckBoxCustomizationAssist;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Button buttonTests;
        private System.Windows.Forms.TextBox textBoxDiagnosticResults;
        private BXLabelledCheckBox CheckBoxTesterMode;
        private BXLabelledTextBox TextTimeout;
        private BXLabelledTextBox TextTwoDigitYearMax;
        private System.Windows.Forms.TabPage tabPage4;
        private BXLabelledCheckBox CheckBoxPlaySound;
        private System.Windows.Forms.ComboBox ComboBoxFailSound;
        private System.Windows.Forms.ComboBox ComboBoxSuccessSound;
        private BXLabel LabelFailSound;
        private BXLabel LabelSuccessSound;
        private System.Windows.Forms.Button ButtonPlaySuccess;
        private System.Windows.Forms.Button ButtonPlayFail;

        /// <summary>
        /// Reads and writes the persisted settings; OK copies the edited values into its properties
        /// before the application exits.
        /// </summary>
        private BXMobileLMSConfigService.ConfigManager myConfigManager;
        /// <summary>
        /// Holds the server URL only after a query returned at least one database;
        /// ValidateServerURL sets it to null on a failed connection, and OK refuses to save while
        /// it is empty outside demo mode.
        /// </summary>
        private string myServerURL;
        /// <summary>
        /// Kept in step with the repeater's focused row by DataRepeater_FocusedChanged;
        /// ValidateServerURL clears it when the server returns no databases.
        /// </summary>
        private string myDatabaseName;
        private string myLanguage;
        private string myWindowLayout;
        /// <summary>
        /// Result of the last database query; replaced by a new empty list at the start of every
        /// validation, so it is empty rather than null after a failure.
        /// </summary>
        private List<DatabaseEntry> myDatabases;
        private List<FileEntry> myFileList;
        /// <summary>
        /// Worker thread and its entry point for the diagnostics run; the thread is kept so the
        /// same button can abort it.
        /// </summary>
        private System.Threading.ThreadStart myStarter;
        private System.Threading.Thread myThread;
        /// <summary>
        /// Static so the worker thread can write them and UpdateResults and UpdateButton can read
        /// them on the UI thread after Invoke.
        /// </summary>
        private static string Results;
        private static string ButtonCaption;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// True while the sound lists are set programmatically
        /// </summary>
        private bool startUpMode = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigScreen()
        {
            // Must run first: every control used below is created here.
            InitializeComponent();

            // Problem with back color.
            this.TextServerURL.BackColor = LabelLanguage.BackColor;

            // Fill prop values
            myConfigManager = new BXMobileLMSConfigService.ConfigManager();

            // Replaces the menu captions set in InitializeComponent with the texts from L.
            OKMenuItem.Text = L.OK;
            CancelMenuItem.Text = L.Cancel;

            // Prep single record repeater
            DataRepeater.Visualizer = DataRepeaterPanel;

            // Get stamped Device ID (will be blank if not stamped)
            string stampedDeviceID = WM6DeviceIDUtility.GetDeviceID();
            // The device ID from the XML config is the fallback.
            string xmlDeviceID     = myConfigManager.DeviceID.Value;
            // Any non-null stamped value, even an empty string, takes precedence over the XML
            // value.
            string finalDeviceID   = ((stampedDeviceID != null) ? stampedDeviceID : xmlDeviceID);
            AppLogic.SetDeviceID(finalDeviceID);

            // Restore Server URL (will set databases list as well)
            if (!string.IsNullOrEmpty(myConfigManager.ServerURL.Value))
            {
                // Setting the text does not validate it, so ValidateServerURL is called explicitly
                // to query the server and bind the database list.
                this.TextServerURL.Text = myConfigManager.ServerURL.Value;
                ValidateServerURL();

                // Restore selected Company DB
                if ((!string.IsNullOrEmpty(myConfigManager.Database.Value)) &&
                    (myDatabases != null) && (myDatabases.Count > 0))
                {
                    // Only reached once the repeater has a data source, because a non-empty
                    // myDatabases means ValidateServerURL assigned it.
                    FocusOnDatabase(myConfigManager.Database.Value);
                }

                // Fill file list for selected database
                if ((myDatabases != null) && (myDatabases.Count > 0))
                {
                    // No database set in config? Use first one in list.
                    FillFileList((!string.IsNullOrEmpty(myConfigManager.Database.Value)) ? (myConfigManager.Database.Value) : (myDatabases[0].DatabaseName));
                }
            }

            // Restore Language list
            FillLanguagesComboBox();

            // Restore Window Layouts list
            FillWindowLayoutComboBox();

            // Restore Language
            if (!string.IsNullOrEmpty(myConfigManager.Language.Value))
            {
                // The combo boxes were filled just above, so the lookup can find the stored name;
                // an unknown name leaves no selection and OK will ask for one.
                FocusOnLanguage(myConfigManager.Language.Value);
            }

            // Restore Window Layout
            if (!string.IsNullOrEmpty(myConfigManager.WindowLayout.Value))
            {
                // Selecting an item raises SelectedIndexChanged, which stores the name in
                // myWindowLayout; with no stored value the layout named Normal is chosen, if
                // C.WindowLayouts has it.
                FocusOnWindowLayout(myConfigManager.WindowLayout.Value);
            }
            else
            {
                // Falls back to Normal so a first-time configuration passes the window-layout
                // check in OK.
                FocusOnWindowLayout("Normal");
            }

            // Restore checkboxes
            if (myConfigManager.NoBuiltInButtons.Value == "Y")
                CheckBoxNoBuiltInButtons.Checked = true;

            // Checkboxes start unchecked, so only the value Y changes them; any other stored value
            // leaves them off.
            if (myConfigManager.CustomizationAssist.Value == "Y")
                CheckBoxCustomizationAssist.Checked = true;

            if (myConfigManager.DemoMode.Value == "Y")
                CheckBoxDemoMode.Checked = true;

            if (myConfigManager.TesterMode.Value == "Y")
                CheckBoxTesterMode.Checked = true;

            // Assigning the value it already has does not raise CheckStateChanged, so the handler
            // is called directly to enable or disable the sound controls to match.
            CheckBoxPlaySound.Checked = (myConfigManager.PlaySound.Value == "Y");
            CheckBoxPlaySound_CheckStateChanged(null, null);

            // Restore networking properties
            TextTimeout.Value = myConfigManager.Timeout.Value;
            // Values are copied unvalidated; OK checks them before saving.
            TextTwoDigitYearMax.Value = myConfigManager.TwoDigitYearMax.Value;
        }

        /// <summary>
        /// Disposes designer components when called from Dispose(); ExitApplication calls it before
        /// the application exits.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Populate language list
        /// </summary>
        private void FillLanguagesComboBox()
        {
            // Items appear in the key order of C.Languages; nothing is sorted or deduplicated
            // here.
            foreach (string language in C.Languages.Keys)
            {
                // Populate list
                this.ComboBoxLanguage.Items.Add(language);
            }
        }

        /// <summary>
        /// Populate window layout list
        /// </summary>
        private void FillWindowLayoutComboBox()
        {
            foreach (string windowLayout in C.WindowLayouts.Keys)
            {
                // Populate list
                this.ComboBoxWindowLayout.Items.Add(windowLayout);
            }
        }

        /// <summary>
        /// Language selection changes
        /// </summary>
        private void ComboBoxLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected text is stored as is; OK saves it as the language setting.
            myLanguage = (string)ComboBoxLanguage.Items[ComboBoxLanguage.SelectedIndex];
        }

        /// <summary>
        /// Window Layout selection changes
        /// </summary>
        private void ComboBoxWindowLayout_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stored as the window-layout setting on OK.
            myWindowLayout = (string)ComboBoxWindowLayout.Items[ComboBoxWindowLayout.SelectedIndex];
        }

        /// <summary>
        /// Server URL validation
        /// </summary>
        private void TextServerURL_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Previous URL and focused row are captured because ValidateServerURL rebinds the
            // repeater, which can move the focus.
            string previousServerURL  = myServerURL;
            int    previousFocusedIndex = DataRepeater.FocusedIndex;

            ValidateServerURL();

            // The old row is restored only when the URL is unchanged and the index still falls
            // inside the new list; a new server keeps whatever focus the rebinding gave.
            if (previousServerURL == myServerURL)
            {
                // Restore previously selected db
                if ((previousFocusedIndex > -1) && (DataRepeater.DataSource != null) && (DataRepeater.DataSource.Count > previousFocusedIndex))
                {
                    DataRepeater.FocusedIndex = previousFocusedIndex;
                }
            }

            // Fill file list for selected database
            if ((myDatabases != null) && (myDatabases.Count > 0))
            {
                // The sound lists are rebuilt for whichever database is focused after validation.
                FillFileList(((DatabaseEntry)DataRepeater.DataSource[DataRepeater.FocusedIndex]).DatabaseName);
            }
        }

        /// <summary>
        /// Focus on a matching database from the DB list
        /// </summary>
        /// <param name="dbName"></param>
        private void FocusOnDatabase(string dbName)
        {
            // Linear search by database name; the first match wins and no match leaves the focus
            // unchanged.
            for (int i = 0; i < DataRepeater.DataSource.Count; i++)
            {
                if (((DatabaseEntry)DataRepeater.DataSource[i]).DatabaseName == dbName)
                {
                    DataRepeater.FocusedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Focus on a matching language from the language list
        /// </summary>
        /// <param name="languageName"></param>
        private void FocusOnLanguage(string languageName)
        {
            // Exact, case-sensitive string comparison against the combo items.
            for (int i = 0; i < ComboBoxLanguage.Items.Count; i++)
            {
                if ((string)ComboBoxLanguage.Items[i] == languageName)
                {
                    ComboBoxLanguage.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Focus on a matching Window Layout from the Window Layout list
        /// </summary>
        /// <param name="windowLayoutName"></param>
        private void FocusOnWindowLayout(string windowLayoutName)
        {
            for (int i = 0; i < ComboBoxWindowLayout.Items.Count; i++)
            {
                if ((string)ComboBoxWindowLayout.Items[i] == windowLayoutName)
                {
                    ComboBoxWindowLayout.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Sets server URL an update company db list
        /// </summary>
        private void ValidateServerURL()
        {
            // Use the URL from the text box. It doesn't save the URL to config file.
            myDatabases = new List<DatabaseEntry>();
            // The typed URL and timeout are applied to the client before the call, so GetDatabases
            // talks to this server; the config file itself is untouched until OK.
            AppLogic.SetServerConfig(this.TextServerURL.Text, TextTimeout.Text);

            // The outer finally restores the cursor even when the inner catch returns early.
            try
            {
                try
                {
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    System.Windows.Forms.Cursor.Show();

                    using (LMSServices lmsServices = new LMSServices())
                    {
                        // Any exception from creating the service, the call or its disposal lands
                        // in the catch below.
                        myDatabases = lmsServices.Services.GetDatabases(AppLogic.BLRequestCtx);
                    }
                }
                catch
                {
                    // Server has not been contacted successfully. Set URL to null
                    // and clear datasource.
                    myServerURL = null;
                    // On failure the repeater is unbound, and the cleared URL makes OK and the
                    // diagnostics refuse to go on.
                    MessageBox.Show(L.CouldNotConnectToServerPleaseVerifyURL);
                    DataRepeater.DataSource = null;
                    return;
                }
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                System.Windows.Forms.Cursor.Show();
            }

            // A successful call with an empty or null list is treated as a separate error: the URL
            // is not accepted and the database selection is cleared.
            if ((myDatabases != null) && (myDatabases.Count > 0))
            {
                DataRepeater.DataSource = myDatabases;
                myServerURL = this.TextServerURL.Text;
            }
            else
            {
                myDatabaseName = null;
                MessageBox.Show(L.CouldNotGetDatabasesFromServer);
            }
        }

        /// <summary>
        /// Populate list of sound file attachments
        /// </summary>
        /// <param name="companyDb"></param>
        private void FillFileList(string companyDb)
        {
            // Both lists are rebuilt from scratch. The success list gets two fixed entries
            // (default at 0, no sound at 1), the fail list only the default at 0, so a file sits
            // one position lower in the fail list.
            ComboBoxSuccessSound.Items.Clear();
            ComboBoxFailSound.Items.Clear();
            ComboBoxSuccessSound.Items.Add("< " + L.DefaultSound + " >");
            ComboBoxSuccessSound.Items.Add("[ " + L.NoSound + " ]");
            ComboBoxFailSound.Items.Add("< " + L.DefaultSound + " >");

            // Defaults are selected before the server call so the lists hold a valid choice even
            // if the call fails.
            ComboBoxSuccessSound.SelectedIndex = 0;
            ComboBoxFailSound.SelectedIndex    = 0;

            // Reset so that a failed call leaves an empty list rather than the previous database's
            // files.
            myFileList = new List<FileEntry>();

            try
            {
                try
                {
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    System.Windows.Forms.Cursor.Show();

                    using (LMSServices lmsServices = new LMSServices())
                    {
                        myFileList = lmsServices.Services.GetFileList(AppLogic.BLRequestCtx, companyDb);
                    }
                }
                catch { /* No server? No files. */ return; }
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                System.Windows.Forms.Cursor.Show();
            }

            if ((myFileList != null) && (myFileList.Count > 0))
            {
                // Indices stay at 0, the default entry, when the stored file name is not in the
                // list.
                int iSuccessIndex = 0;
                int iFailIndex    = 0;
                // i is the file's 1-based position, which equals its fail-list index; its
                // success-list index is i + 1 because of the extra no-sound entry. For the third
                // file, i = 3, so success index 4 and fail index 3.
                int i             = 1;
                foreach (FileEntry fileEntry in myFileList)
                {
                    ComboBoxSuccessSound.Items.Add(fileEntry.FileName);
                    ComboBoxFailSound.Items.Add(fileEntry.FileName);

                    // Success list has one extra fixed entry ("no sound")
                    if (!string.IsNullOrEmpty(myConfigManager.SuccessSound.Value) && myConfigManager.SuccessSound.Value.Equals(fileEntry.FileName))
                        iSuccessIndex = i + 1;

                    if (!string.IsNullOrEmpty(myConfigManager.FailSound.Value) && myConfigManager.FailSound.Value.Equals(fileEntry.FileName))
                        iFailIndex = i;

                    i++;
                }

                // startUpMode stops the SelectedIndexChanged handlers from playing each sound
                // while the stored choices are restored.
                startUpMode = true;
                // A stored success value starting with [ is the saved no-sound entry text, so
                // index 1 is chosen; it relies on OK saving the displayed item text.
                ComboBoxSuccessSound.SelectedIndex = (myConfigManager.SuccessSound.Value.StartsWith("[") ? 1 : iSuccessIndex);
                ComboBoxFailSound.SelectedIndex    = iFailIndex;
                startUpMode = false;
            }
        }

        /// <summary>
        /// Config OK Clicked
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // In demo mode a server and database are not required, and the stored ones are left
            // unchanged below.
            if (!CheckBoxDemoMode.Checked)
            {
                if (string.IsNullOrEmpty(myServerURL))
                {
                    MessageBox.Show(L.PleaseEnterAValidServerURL);
                    return;
                }

                if (string.IsNullOrEmpty(myDatabaseName))
                {
                    MessageBox.Show(L.PleaseSelectADatabase);
                    return;
                }
            }

            if (string.IsNullOrEmpty(myLanguage))
            {
                MessageBox.Show(L.PleaseSelectLanguage);
                return;
            }

            if (string.IsNullOrEmpty(myWindowLayout))
            {
                MessageBox.Show(L.PleaseSelectWindowLayout);
                return;
            }

            // An empty timeout is allowed; any other text must parse as an integer.
            if (!string.IsNullOrEmpty(TextTimeout.Text) && !Util.IntTryParse(TextTimeout.Text))
            {
                MessageBox.Show(L.PleaseSetValidNumericDataForTimeout);
                return;
            }

            if (!string.IsNullOrEmpty(TextTwoDigitYearMax.Text))
            {
                // The year limit must be exactly four characters, parse as an integer and exceed
                // 999: 0999 parses to 999 and is rejected, while four digits starting with 1 to 9
                // pass.
                if (!((TextTwoDigitYearMax.Text.Length == 4) && Util.IntTryParse(TextTwoDigitYearMax.Text) && (int.Parse(TextTwoDigitYearMax.Text) > 999)))
                {
                    MessageBox.Show(L.PleaseSetValidNumericDataForTwoDigitYearMax);
                    return;
                }
            }

            // The server and database are written only outside demo mode, matching the checks
            // above.
            if (!CheckBoxDemoMode.Checked)
            {
                myConfigManager.ServerURL.Value = myServerURL;
                myConfigManager.Database.Value  = myDatabaseName;
            }
            myConfigManager.Language.Value               = myLanguage;
            myConfigManager.WindowLayout.Value           = myWindowLayout;
            // Flags are stored as Y or N, the same values the constructor tests when restoring the
            // checkboxes.
            myConfigManager.NoBuiltInButtons.Value       = ((CheckBoxNoBuiltInButtons.Checked)       ? ("Y") : ("N"));
            myConfigManager.CustomizationAssist.Value    = ((CheckBoxCustomizationAssist.Checked)    ? ("Y") : ("N"));
            myConfigManager.DemoMode.Value               = ((CheckBoxDemoMode.Checked)               ? ("Y") : ("N"));
            myConfigManager.TesterMode.Value             = ((CheckBoxTesterMode.Checked)             ? ("Y") : ("N"));
            myConfigManager.PlaySound.Value              = ((CheckBoxPlaySound.Checked)              ? ("Y") : ("N"));
            // The displayed item text is saved, so the fixed entries are stored as their bracketed
            // labels; FillFileList relies on that for the no-sound entry.
            myConfigManager.SuccessSound.Value           = ComboBoxSuccessSound.Items[ComboBoxSuccessSound.SelectedIndex].ToString();
            myConfigManager.FailSound.Value              = ComboBoxFailSound.Items[ComboBoxFailSound.SelectedIndex].ToString();
            // Stored trimmed, although the checks above ran on the untrimmed text.
            myConfigManager.Timeout.Value                = TextTimeout.Text.Trim();
            myConfigManager.TwoDigitYearMax.Value        = TextTwoDigitYearMax.Text.Trim();

            // OK ends the application after saving; there is no way to stay on the screen.
            MessageBox.Show(L.SuccessfullySavedSettings);
            ExitApplication();
        }

        /// <summary>
        /// Config Cancel Clicked
        /// </summary>
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            ExitApplication();
        }

        /// <summary>
        /// Exit application
        /// </summary>
        private void ExitApplication()
        {
            // The form is disposed before the message loop is told to exit.
            Dispose();
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Index change
        /// </summary>
        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // Fires whenever the repeater focus moves, including during rebinding, and is the only
            // place myDatabaseName gets a value.
            myDatabaseName = ((DatabaseEntry)DataRepeater.FocusedItem).DatabaseName;
        }

        /// <summary>
        /// Mask DB repeater click event
        /// </summary>
        private void DataRepeater_Clicked(object sender, EventArgs e)
        {
            //Cell (or details) is repeater clicked,
            if ((myDatabases != null) && (myDatabases.Count > 0))
            {
                // Moves the focus to the row whose name matches the current selection; rows with
                // other names are skipped.
                for(int i = 0; i < myDatabases.Count; i++)
                {
                    if (myDatabases[i].DatabaseName != myDatabaseName)
                        continue;

                    DataRepeater.FocusedIndex = i;
                }
            }
        }

        /// <summary>
        /// Server URL "CFL" button click
        /// </summary>
        private void TextServerURL_CFLClick(object sender, EventArgs e)
        {
            // The dialog is checked for IsDisposed before use; when it closes with OK, the chosen
            // URL goes through the same validation as a typed one.
            ServerSelectScreen dlg = new ServerSelectScreen();
            if (!dlg.IsDisposed)
            {
                dlg.ShowDialog();
                if (dlg.DialogResult == DialogResult.OK)
                {
                    this.TextServerURL.Text = dlg.SelectedServerURL;

                    // Validate supplied URL.
                    TextServerURL_TextBoxValidating(null, null);
                }
            }
        }

        /// <summary>
        /// Show Device ID click
        /// </summary>
        private void ShowIDButton_Click(object sender, EventArgs e)
        {
            // The ID is shown only when the service object is an LMSClient; otherwise the click
            // does nothing visible.
            using (LMSServices lmsServices = new LMSServices())
            {
                if (lmsServices.Services is LMSClient)
                {
                    string deviceID = ((LMSClient)lmsServices.Services).GetDeviceID();
                    MessageBox.Show("Device ID = " + deviceID);
                }
            }
        }

        #region Sound

        /// <summary>
        /// The combo boxes and test buttons follow the checkbox: they are usable only while sound
        /// playing is on.
        /// </summary>
        private void CheckBoxPlaySound_CheckStateChanged(object sender, EventArgs e)
        {
            ComboBoxSuccessSound.Enabled = CheckBoxPlaySound.Checked;
            ButtonPlaySuccess.Enabled    = CheckBoxPlaySound.Checked;
            ComboBoxFailSound.Enabled    = CheckBoxPlaySound.Checked;
            ButtonPlayFail.Enabled       = CheckBoxPlaySound.Checked;
        }

        /// <summary>
        /// Index 0 (default) and 1 (no sound) neither conflict nor play; any higher index is a
        /// server file.
        /// </summary>
        private void ComboBoxSuccessSound_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A success file at index n is the fail-list entry n - 1, so choosing the file already
            // used for failure resets the fail list to default.
            if (ComboBoxSuccessSound.SelectedIndex > 1)
            {
                // Did this one have the same value as the Fail list?
                if ((ComboBoxSuccessSound.SelectedIndex - 1) == ComboBoxFailSound.SelectedIndex)
                {
                        ComboBoxFailSound.SelectedIndex = 0;
                }

                // Client will change programmatically at startup, don't play it.
                if (!startUpMode)
                    ButtonPlaySuccess_Click(null, null);
            }
        }

        /// <summary>
        /// The fail choice gives way when it matches the success file: it resets to default instead
        /// of playing.
        /// </summary>
        private void ComboBoxFailSound_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ComboBoxFailSound.SelectedIndex > 0)
            {
                // Did this one have the same value as the Success list?
                if ((ComboBoxSuccessSound.SelectedIndex - 1) == ComboBoxFailSound.SelectedIndex)
                {
                        ComboBoxFailSound.SelectedIndex = 0;
                }
                else
                {
                    // Client will change programmatically at startup, don't play it.
                    if (!startUpMode)
                        ButtonPlayFail_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Index 0 plays the built-in success resource, a higher index downloads the named file
        /// from the focused database, and index 1 returns without playing.
        /// </summary>
        private void ButtonPlaySuccess_Click(object sender, EventArgs e)
        {
            if (ComboBoxSuccessSound.SelectedIndex == 1) // Nothing to test. Nosound required.
            {
                return;
            }

            Stream stream = ((ComboBoxSuccessSound.SelectedIndex == 0) ?
                new MemoryStream(MelneTor.Properties.Resources.SUCCESS) :
                GetStreamFromServer(ComboBoxSuccessSound.Items[ComboBoxSuccessSound.SelectedIndex].ToString())
            );

            // When playback fails the choice falls back to the default entry, so an unplayable
            // file cannot be saved.
            if (!SoundSettings.PlayStreamSound(stream))
            {
                MessageBox.Show(L.CannotBePlayedAsSound);
                ComboBoxSuccessSound.SelectedIndex = 0;
            }
        }

        private void ButtonPlayFail_Click(object sender, EventArgs e)
        {
            Stream stream = ((ComboBoxFailSound.SelectedIndex == 0) ?
                new MemoryStream(MelneTor.Properties.Resources.FAIL) :
                GetStreamFromServer(ComboBoxFailSound.Items[ComboBoxFailSound.SelectedIndex].ToString())
            );

            if (!SoundSettings.PlayStreamSound(stream))
            {
                MessageBox.Show(L.CannotBePlayedAsSound);
                ComboBoxFailSound.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Downloads the file from the database focused in the repeater and copies it into a memory
        /// stream; any failure returns null.
        /// </summary>
        private Stream GetStreamFromServer(string fileName)
        {
            try
            {
                using (LMSServices lmsServices = new LMSServices())
                {
                    return new MemoryStream(lmsServices.Services.GetFileContent(AppLogic.BLRequestCtx, ((DatabaseEntry)DataRepeater.DataSource[DataRepeater.FocusedIndex]).DatabaseName, fileName).ToArray());
                }
            }
            catch { return null; }
        }

        #endregion

        /// <summary>
        /// Allow only positive integers to be typed in
        /// </summary>
        private void TextTwoDigitYearMax_KeyPressed(object sender, EventArgs e)
        {
            // Backspace always passes, so the user can delete even when the box is full.
            if (((KeyPressEventArgs)e).KeyChar == (char)Keys.Back) // backspace
            {
                ((KeyPressEventArgs)e).Handled = false;
                return;
            }

            // Length is checked before the key is added: at four characters every key is blocked,
            // below that only digits pass, which caps input at four digits.
            if (((BXLabelledTextBox)sender).Text.Length > 3)
                ((KeyPressEventArgs)e).Handled = true;
            else
                ((KeyPressEventArgs)e).Handled = !char.IsNumber(((KeyPressEventArgs)e).KeyChar);
        }

        #region Diagnostics

        /// <summary>
        /// Each result is framed by blank lines and prefixed with its test ID.
        /// </summary>
        private void TestDone(string testID, string results)
        {
            AppendResults(System.Environment.NewLine + testID + ": " + results + System.Environment.NewLine);
        }

        /// <summary>
        /// Test 1: Speed
        /// 
        /// Create a large stream (same as GetFileContent), to test the plain speed between client and server.
        /// </summary>
        /// <param name="lmsServices"></param>
        private void Test01(LMSClient lmsServices)
        {
            // Perform x times, average results
            int callCount  = 2;
            // Totals are ints, so sizes and times add up in bytes and milliseconds before
            // averaging.
            int totalSize  = 0;
            int totalTime  = 0;
            double totalSpeed = 0.0f;

            int     sizeResult,  timeResult;
            int     speedResult;

            for (int i = 0; i < callCount; i++)
            {
                lmsServices.TestSpeed(AppLogic.BLRequestCtx, out sizeResult, out timeResult, out speedResult);

                totalSize  += sizeResult;
                totalTime  += timeResult;
                totalSpeed += speedResult;
            }

            // Averages per call and converts bytes to kB with integer division: two calls of
            // 2,048,000 bytes give 4,096,000 / 2 / 1024 = 2000 kB.
            totalSize  = totalSize / callCount / 1024;
            totalTime  = totalTime / callCount;
            // Speed stays a double, so it is only rounded by the 0 format when printed.
            totalSpeed = totalSpeed / callCount / 1024;

            TestDone("T01", string.Format("Transfer ({0} calls avg.):" + System.Environment.NewLine + "  {1} kB in {2} ms ({3} kB/s)", callCount, totalSize, totalTime, totalSpeed.ToString("0")));
        }

        /// <summary>
        /// Test 2: numer of calls
        /// 
        /// Perform as many testcalls as possible in as short as possible.
        /// </summary>
        /// <param name="lmsServices"></param>
        private void Test02(LMSClient lmsServices)
        {
            // Perform x times, average results
            int callCount  = 200;
            int totalTime  = 0;
            int totalTimeSQL = 0;

            int clientAvgTime = 0;
            int serverAvgTime = 0;
            int sqlSessionTime = 0;

            int unused, milliSecs, timeSQL;

            for (int i = 0; i < callCount; i++)
            {
                // The same variable receives both unused out values; only milliSecs and timeSQL are
                // kept.
                lmsServices.TestCalls(AppLogic.BLRequestCtx, out unused, out milliSecs, out unused, out timeSQL);
                    // Only the total and SQL times are kept from each of the 200 calls.
                    totalTime    += milliSecs;
                    totalTimeSQL += timeSQL;
            }

            clientAvgTime = totalTime    / callCount;
            serverAvgTime = totalTimeSQL / callCount;
            // The remainder is the part of each call outside SQL: totals of 4000 ms and 1000 ms
            // over 200 calls give 20 ms (= 5 + 15).
            sqlSessionTime = (totalTime - totalTimeSQL) / callCount;

            TestDone("T02", string.Format("Calls ({0} calls avg.):" + System.Environment.NewLine + "  {1} ms (= {2} + {3})", callCount, clientAvgTime, serverAvgTime, sqlSessionTime));
        }

        /// <summary>
        /// Find an existing Item ID and Warehouse Code
        /// </summary>
        /// <param name="lmsServices"></param>
        /// <param name="itemCode"></param>
        /// <param name="warehouseCode"></param>
        private void GetCodes(LMSClient lmsServices, out string itemCode, out string warehouseCode)
        {
            // Timing outputs are discarded; only the item and warehouse codes are returned.
            int bytes, milliSecs, bytesPerSec;

            // Find valid Item ID
            lmsServices.TestGetItemCode(AppLogic.BLRequestCtx, out bytes, out milliSecs, out bytesPerSec, out itemCode);

            // Find valid Warehouse Code
            lmsServices.TestGetWarehouseCode(AppLogic.BLRequestCtx, out bytes, out milliSecs, out bytesPerSec, out warehouseCode);
        }

        /// <summary>
        /// Get Item by Ccode
        /// </summary>
        /// <param name="lmsServices"></param>
        /// <param name="itemCode"></param>
        private void Test03(LMSClient lmsServices, string itemCode)
        {
            // Perform x times, average results
            int callCount = 100;
            int totalTime = 0;

            int unused, milliSecs;
            string itemName;

            for (int i = 0; i < callCount; i++)
            {
                // The item code found by GetCodes is requested repeatedly, and only the elapsed
                // time is summed.
                lmsServices.TestGetItem(AppLogic.BLRequestCtx, out unused, out milliSecs, out unused, itemCode);
                    totalTime  += milliSecs;
            }

            int clientAvgTime = totalTime / callCount;

            TestDone("T03", string.Format("Get Item ({0} calls avg.):" + System.Environment.NewLine + "  Item {1}, {2} ms", callCount, itemCode, clientAvgTime));
        }

        /// <summary>
        /// Get single Sales Order Details
        /// </summary>
        /// <param name="lmsServices"></param>
        private void Test04(LMSClient lmsServices)
        {
            // Perform x times, average results
            int callCount = 5;
            int totalTime = 0;

            int unused, milliSecs;
            string docNum = string.Empty;

            for (int i = 0; i < callCount; i++)
            {
                // docNum keeps the value from the last call and is printed with the average.
                lmsServices.TestSalesOrders(AppLogic.BLRequestCtx, out unused, out milliSecs, out unused, out docNum);
                totalTime  += milliSecs;
            }

            int clientAvgTime = totalTime / callCount;

            TestDone("T04", string.Format("Get Sales Order ({0} calls avg.):" + System.Environment.NewLine + "  Order {1}, {2} ms", callCount, docNum, clientAvgTime));
        }

        /// <summary>
        /// Start tests when button clicked
        /// </summary>
        private void buttonTests_Click(object sender, EventArgs e)
        {
            // The connection settings are rebuilt on every click, including the click that stops a
            // run.
            Connect();
            // The caption, set by RunTests through SetButtonCaption, doubles as the running-state
            // flag.
            if (buttonTests.Text == "Stop")
            {
                myThread.Abort();
                buttonTests.Text = "Run Tests";
            }
            else
            {
                // Tests run on a new thread so the UI stays responsive; RunTests reaches the
                // controls only through Invoke.
                myStarter = new System.Threading.ThreadStart(RunTests);
                myThread  = new System.Threading.Thread(myStarter);
                myThread.Start();
            }
        }

        /// <summary>
        /// Connect to Server
        /// </summary>
        private void Connect()
        {
            // Builds server settings from the validated URL and focused database with empty
            // credentials, a fresh random token and a 15-second timeout, and installs them for
            // later service calls.
            BLServicesBaseInterfaces.BLServerConfiguration blServerCfg =
                new BLServicesBaseInterfaces.BLServerConfiguration();
            blServerCfg.ContextPassword = string.Empty;
            blServerCfg.ContextUser = string.Empty;
            blServerCfg.LanguageISO = "en-US";
            blServerCfg.ServerURL = myServerURL;
            blServerCfg.ServiceContext = myDatabaseName;
            blServerCfg.AccessToken = Guid.NewGuid().ToString("N");
            blServerCfg.Timeout  = 15;
            AppLogic.BLServerCfg = blServerCfg;

            AppLogic.GetClientAndServerVersions();
        }

        /// <summary>
        /// Runs on the UI thread through Invoke and copies the static Results text into the box.
        /// </summary>
        private void UpdateResults(object sender, EventArgs e)
        {
            textBoxDiagnosticResults.Text = Results;
            textBoxDiagnosticResults.Update();
        }

        private void UpdateButton(object sender, EventArgs e)
        {
            buttonTests.Text = ButtonCaption;
            buttonTests.Update();
        }

        /// <summary>
        /// Run all non-interactive tests
        /// </summary>
        private void RunTests()
        {
            // The outer finally resets the caption however the run ends, including an abort.
            try
            {
                try
                {
                    SetButtonCaption("Stop");

                    // Stops before any call if no server URL was accepted.
                    if (string.IsNullOrEmpty(myServerURL))
                    {
                        MessageBox.Show(L.CouldNotConnectToServerPleaseVerifyURL);
                        return;
                    }

                    string itemCode  = string.Empty;
                    string whsCode   = string.Empty;

                    SetResults(string.Empty);

                    // Test failures are written into the results rather than shown, and the
                    // finally sends whatever was collected to the server.
                    try
                    {
                        System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                        using (LMSServices lmsServices = new LMSServices())
                        {
                            // The tests run only when the service object is an LMSClient;
                            // otherwise nothing beyond the header-less empty result is produced.
                            if (lmsServices.Services is LMSClient)
                            {
                                LMSClient lmsClient = (LMSClient)lmsServices.Services;

                                AppendResults(">>>>>>> Starting tests... <<<<<<<" + System.Environment.NewLine + System.Environment.NewLine);

                                string time = "Client time: " + System.DateTime.Now + System.Environment.NewLine;
                                AppendResults(time);

                                string server       = "Server: "           + myServerURL        + System.Environment.NewLine;
                                string database     = "Database: "         + myDatabaseName     + System.Environment.NewLine;
                                string clientVersion = "Client version: "   + AppLogic.ClientVersionStr + System.Environment.NewLine;

                                AppendResults(server);
                                AppendResults(database);
                                AppendResults(clientVersion);

                                // Order matters: GetCodes must run before Test03, which uses the
                                // item code it finds.
                                Test01(lmsClient);
                                Test02(lmsClient);

                                GetCodes(lmsClient, out itemCode, out whsCode);

                                Test03(lmsClient, itemCode);
                                Test04(lmsClient);

                                AppendResults(System.Environment.NewLine + ">>>>>>> Finished tests <<<<<<<" + System.Environment.NewLine + System.Environment.NewLine);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An abort from the Stop button is recognised by text and reported as a
                        // stop rather than an error.
                        if (ex.ToString().Contains("ThreadAbortException"))
                        {
                            AppendResults(System.Environment.NewLine + "Testing stopped" + System.Environment.NewLine + System.Environment.NewLine);
                        }
                        else
                        {
                            AppendResults("Error: " + ex.Message);
                        }
                    }
                    finally
                    {
                        // Runs after both success and failure, so the log holds the partial
                        // results of a stopped or failed run.
                        SendLogsToServer(Results);
                        System.Windows.Forms.Cursor.Current = Cursors.Default;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from outside the test block, such as the log upload, are shown
                    // unless they come from the abort.
                    if (!ex.ToString().Contains("ThreadAbortException"))
                    {
                        MessageBox.Show(ex.ToString());
                    }
                }
            }
            finally
            {
                SetButtonCaption("Run Tests");
            }
        }

        /// <summary>
        /// Sends the text as a diagnostic log with employee ID -1, only through an LMSClient
        /// service.
        /// </summary>
        private static void SendLogsToServer(string logContents)
        {
            using (LMSServices lmsServices = new LMSServices())
            {
                if (lmsServices.Services is LMSClient)
                {
                    BxServiceCommon.Data.DiagnosticLogRequest writeDiagReq = new BxServiceCommon.Data.DiagnosticLogRequest();
                    writeDiagReq.EmployeeID  = -1;
                    writeDiagReq.LogContents = logContents;
                    lmsServices.Services.WriteDiagnosticLog(AppLogic.BLRequestCtx, writeDiagReq);
                }
            }
        }

        /// <summary>
        /// Appends to the static buffer on the calling thread, then has the UI thread redraw the
        /// whole text.
        /// </summary>
        private void AppendResults(string text)
        {
            Results += text;
            textBoxDiagnosticResults.Invoke(new EventHandler(UpdateResults));
        }

        private void SetResults(string text)
        {
            Results = text;
            textBoxDiagnosticResults.Invoke(new EventHandler(UpdateResults));
        }

        /// <summary>
        /// Invoke on the button marshals the caption change to the UI thread.
        /// </summary>
        private void SetButtonCaption(string caption)
        {
            ButtonCaption = caption;
            buttonTests.Invoke(new EventHandler(UpdateButton));
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates and lays out the four tab pages and their controls, binds the repeater
        /// template's value elements to the CompanyName and DatabaseName fields, hides that
        /// template panel, and wires every event handler used above.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainMenu = new System.Windows.Forms.MainMenu();
            this.OKMenuItem = new System.Windows.Forms.MenuItem();
            this.CancelMenuItem = new System.Windows.Forms.MenuItem();
            this.DataRepeaterScrollBar = new System.Windows.Forms.VScrollBar();
            this.tabDiagnostics = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.ShowIDButton = new System.Windows.Forms.Button();
            this.DataRepeaterPanel = new System.Windows.Forms.Panel();
            this.ValueElementCompanyName = new BXDataRepeaterValueElement();
            this.ValueElementDatabaseName = new BXDataRepeaterValueElement();
            this.LabelLanguage = new BXLabel();
            this.ComboBoxLanguage = new System.Windows.Forms.ComboBox();
            this.TextServerURL = new BXLabelledTextBox();
            this.DataRepeater = new BXDataRepeater();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.CheckBoxTesterMode = new BXLabelledCheckBox();
            this.CheckBoxCustomizationAssist = new BXLabelledCheckBox();
            this.ComboBoxWindowLayout = new System.Windows.Forms.ComboBox();
            this.TextTimeout = new BXLabelledTextBox();
            this.TextTwoDigitYearMax = new BXLabelledTextBox();
            this.LabelWindowLayout = new BXLabel();
            this.CheckBoxDemoMode = new BXLabelledCheckBox();
            this.CheckBoxNoBuiltInButtons = new BXLabelledCheckBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.textBoxDiagnosticResults = new System.Windows.Forms.TextBox();
            this.buttonTests = new System.Windows.Forms.Button();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.ButtonPlaySuccess = new System.Windows.Forms.Button();
            this.ButtonPlayFail = new System.Windows.Forms.Button();
            this.ComboBoxFailSound = new System.Windows.Forms.ComboBox();
            this.ComboBoxSuccessSound = new System.Windows.Forms.ComboBox();
            this.LabelFailSound = new BXLabel();
            this.LabelSuccessSound = new BXLabel();
            this.CheckBoxPlaySound = new BXLabelledCheckBox();
            this.LabelClientConfig = new BXLabel();
            this.tabDiagnostics.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.DataRepeaterPanel.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainMenu
            // 
            this.MainMenu.MenuItems.Add(this.OKMenuItem);
            this.MainMenu.MenuItems.Add(this.CancelMenuItem);
            // 
            // OKMenuItem
            // 
            this.OKMenuItem.Text = "OK";
            this.OKMenuItem.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // CancelMenuItem
            // 
            this.CancelMenuItem.Text = "Cancel";
            this.CancelMenuItem.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // DataRepeaterScrollBar
            // 
            this.DataRepeaterScrollBar.LargeChange = 1;
            this.DataRepeaterScrollBar.Location = new System.Drawing.Point(217, 30);
            this.DataRepeaterScrollBar.Maximum = 0;
            this.DataRepeaterScrollBar.Name = "DataRepeaterScrollBar";
            this.DataRepeaterScrollBar.Size = new System.Drawing.Size(15, 130);
            this.DataRepeaterScrollBar.TabIndex = 4;
            // 
            // tabDiagnostics
            // 
            this.tabDiagnostics.Controls.Add(this.tabPage1);
            this.tabDiagnostics.Controls.Add(this.tabPage2);
            this.tabDiagnostics.Controls.Add(this.tabPage3);
            this.tabDiagnostics.Controls.Add(this.tabPage4);
            this.tabDiagnostics.Dock = System.Windows.Forms.DockStyle.None;
            this.tabDiagnostics.Location = new System.Drawing.Point(0, 27);
            this.tabDiagnostics.Name = "tabDiagnostics";
            this.tabDiagnostics.SelectedIndex = 0;
            this.tabDiagnostics.Size = new System.Drawing.Size(240, 241);
            this.tabDiagnostics.TabIndex = 27;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.tabPage1.Controls.Add(this.ShowIDButton);
            this.tabPage1.Controls.Add(this.DataRepeaterPanel);
            this.tabPage1.Controls.Add(this.LabelLanguage);
            this.tabPage1.Controls.Add(this.ComboBoxLanguage);
            this.tabPage1.Controls.Add(this.TextServerURL);
            this.tabPage1.Controls.Add(this.DataRepeater);
            this.tabPage1.Controls.Add(this.DataRepeaterScrollBar);
            this.tabPage1.Location = new System.Drawing.Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(240, 218);
            this.tabPage1.Text = "General";
            // 
            // ShowIDButton
            // 
            this.ShowIDButton.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            this.ShowIDButton.ForeColor = System.Drawing.Color.White;
            this.ShowIDButton.Location = new System.Drawing.Point(196, 192);
            this.ShowIDButton.Name = "ShowIDButton";
            this.ShowIDButton.Size = new System.Drawing.Size(36, 21);
            this.ShowIDButton.TabIndex = 34;
            this.ShowIDButton.Text = "ID";
            this.ShowIDButton.Click += new System.EventHandler(this.ShowIDButton_Click);
            // 
            // DataRepeaterPanel
            // 
            this.DataRepeaterPanel.Controls.Add(this.ValueElementCompanyName);
            this.DataRepeaterPanel.Controls.Add(this.ValueElementDatabaseName);
            this.DataRepeaterPanel.Location = new System.Drawing.Point(5, 31);
            this.DataRepeaterPanel.Name = "DataRepeaterPanel";
            this.DataRepeaterPanel.Size = new System.Drawing.Size(212, 38);
            this.DataRepeaterPanel.Visible = false;
            // 
            // ValueElementCompanyName
            // 
            this.ValueElementCompanyName.DataField = "CompanyName";
            this.ValueElementCompanyName.Location = new System.Drawing.Point(3, 20);
            this.ValueElementCompanyName.Name = "ValueElementCompanyName";
            this.ValueElementCompanyName.Size = new System.Drawing.Size(206, 15);
            this.ValueElementCompanyName.TabIndex = 1;
            this.ValueElementCompanyName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // ValueElementDatabaseName
            // 
            this.ValueElementDatabaseName.DataField = "DatabaseName";
            this.ValueElementDatabaseName.Location = new System.Drawing.Point(3, 3);
            this.ValueElementDatabaseName.Name = "ValueElementDatabaseName";
            this.ValueElementDatabaseName.Size = new System.Drawing.Size(206, 15);
            this.ValueElementDatabaseName.TabIndex = 0;
            this.ValueElementDatabaseName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // LabelLanguage
            // 
            this.LabelLanguage.ForeColor = System.Drawing.Color.Black;
            this.LabelLanguage.Location = new System.Drawing.Point(4, 168);
            this.LabelLanguage.Name = "LabelLanguage";
            this.LabelLanguage.Size = new System.Drawing.Size(76, 20);
            this.LabelLanguage.Text = "Language";
            // 
            // ComboBoxLanguage
            // 
            this.ComboBoxLanguage.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.ComboBoxLanguage.ForeColor = System.Drawing.Color.Black;
            this.ComboBoxLanguage.Location = new System.Drawing.Point(80, 165);
            this.ComboBoxLanguage.Name = "ComboBoxLanguage";
            this.ComboBoxLanguage.Size = new System.Drawing.Size(152, 22);
            this.ComboBoxLanguage.TabIndex = 25;
            this.ComboBoxLanguage.SelectedIndexChanged += new System.EventHandler(this.ComboBoxLanguage_SelectedIndexChanged);
            // 
            // TextServerURL
            // 
            this.TextServerURL.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextServerURL.Caption = "Server URL";
            this.TextServerURL.CFLButtonEnabled = true;
            this.TextServerURL.ForeColor = System.Drawing.Color.Black;
            this.TextServerURL.LabelWidthPercent = 30;
            this.TextServerURL.Location = new System.Drawing.Point(4, 6);
            this.TextServerURL.MaxLength = 32767;
            this.TextServerURL.MultiLine = false;
            this.TextServerURL.Name = "TextServerURL";
            this.TextServerURL.PasswordChar = '\0';
            this.TextServerURL.ReadOnly = false;
            this.TextServerURL.Size = new System.Drawing.Size(228, 21);
            this.TextServerURL.TabIndex = 0;
            this.TextServerURL.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextServerURL.TranslateCaption = true;
            this.TextServerURL.CFLClick += new System.EventHandler(this.TextServerURL_CFLClick);
            this.TextServerURL.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextServerURL_TextBoxValidating);
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(4, 30);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.DataRepeaterScrollBar;
            this.DataRepeater.Size = new System.Drawing.Size(213, 130);
            this.DataRepeater.TabIndex = 2;
            this.DataRepeater.Click += new System.EventHandler(this.DataRepeater_Clicked);
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.tabPage2.Controls.Add(this.CheckBoxTesterMode);
            this.tabPage2.Controls.Add(this.CheckBoxCustomizationAssist);
            this.tabPage2.Controls.Add(this.ComboBoxWindowLayout);
            this.tabPage2.Controls.Add(this.TextTimeout);
            this.tabPage2.Controls.Add(this.TextTwoDigitYearMax);
            this.tabPage2.Controls.Add(this.LabelWindowLayout);
            this.tabPage2.Controls.Add(this.CheckBoxDemoMode);
            this.tabPage2.Controls.Add(this.CheckBoxNoBuiltInButtons);
            this.tabPage2.Location = new System.Drawing.Point(0, 0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(232, 215);
            this.tabPage2.Text = "Advanced";
            // 
            // CheckBoxTesterMode
            // 
            this.CheckBoxTesterMode.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.CheckBoxTesterMode.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxTesterMode.Location = new System.Drawing.Point(4, 164);
            this.CheckBoxTesterMode.Name = "CheckBoxTesterMode";
            this.CheckBoxTesterMode.Size = new System.Drawing.Size(228, 21);
            this.CheckBoxTesterMode.TabIndex = 39;
            this.CheckBoxTesterMode.Text = "Tester Mode";
            // 
            // CheckBoxCustomizationAssist
            // 
            this.CheckBoxCustomizationAssist.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.CheckBoxCustomizationAssist.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxCustomizationAssist.Location = new System.Drawing.Point(4, 32);
            this.CheckBoxCustomizationAssist.Name = "CheckBoxCustomizationAssist";
            this.CheckBoxCustomizationAssist.Size = new System.Drawing.Size(228, 21);
            this.CheckBoxCustomizationAssist.TabIndex = 37;
            this.CheckBoxCustomizationAssist.Text = "Customization Assist Mode";
            // 
            // ComboBoxWindowLayout
            // 
            this.ComboBoxWindowLayout.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.ComboBoxWindowLayout.ForeColor = System.Drawing.Color.Black;
            this.ComboBoxWindowLayout.Location = new System.Drawing.Point(90, 58);
            this.ComboBoxWindowLayout.Name = "ComboBoxWindowLayout";
            this.ComboBoxWindowLayout.Size = new System.Drawing.Size(142, 22);
            this.ComboBoxWindowLayout.TabIndex = 35;
            this.ComboBoxWindowLayout.SelectedIndexChanged += new System.EventHandler(this.ComboBoxWindowLayout_SelectedIndexChanged);
            // 
            // TextTimeout
            // 
            this.TextTimeout.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextTimeout.Caption = "Timeout (sec)";
            this.TextTimeout.CFLButtonEnabled = false;
            this.TextTimeout.ForeColor = System.Drawing.Color.Black;
            this.TextTimeout.LabelWidthPercent = 38;
            this.TextTimeout.Location = new System.Drawing.Point(4, 87);
            this.TextTimeout.MaxLength = 32767;
            this.TextTimeout.MultiLine = false;
            this.TextTimeout.Name = "TextTimeout";
            this.TextTimeout.PasswordChar = '\0';
            this.TextTimeout.ReadOnly = false;
            this.TextTimeout.Size = new System.Drawing.Size(228, 21);
            this.TextTimeout.TabIndex = 0;
            this.TextTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextTimeout.TranslateCaption = true;
            // 
            // TextTwoDigitYearMax
            // 
            this.TextTwoDigitYearMax.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextTwoDigitYearMax.Caption = "Year Max (yyyy)";
            this.TextTwoDigitYearMax.CFLButtonEnabled = false;
            this.TextTwoDigitYearMax.ForeColor = System.Drawing.Color.Black;
            this.TextTwoDigitYearMax.LabelWidthPercent = 38;
            this.TextTwoDigitYearMax.Location = new System.Drawing.Point(4, 117);
            this.TextTwoDigitYearMax.MaxLength = 32767;
            this.TextTwoDigitYearMax.MultiLine = false;
            this.TextTwoDigitYearMax.Name = "TextTwoDigitYearMax";
            this.TextTwoDigitYearMax.PasswordChar = '\0';
            this.TextTwoDigitYearMax.ReadOnly = false;
            this.TextTwoDigitYearMax.Size = new System.Drawing.Size(228, 21);
            this.TextTwoDigitYearMax.TabIndex = 0;
            this.TextTwoDigitYearMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextTwoDigitYearMax.TranslateCaption = true;
            this.TextTwoDigitYearMax.TextBoxKeyPressed += new System.EventHandler(this.TextTwoDigitYearMax_KeyPressed);
            // 
            // LabelWindowLayout
            // 
            this.LabelWindowLayout.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.LabelWindowLayout.ForeColor = System.Drawing.Color.Black;
            this.LabelWindowLayout.Location = new System.Drawing.Point(4, 61);
            this.LabelWindowLayout.Name = "LabelWindowLayout";
            this.LabelWindowLayout.Size = new System.Drawing.Size(86, 20);
            this.LabelWindowLayout.Text = "Win. Layout";
            // 
            // CheckBoxDemoMode
            // 
            this.CheckBoxDemoMode.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.CheckBoxDemoMode.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxDemoMode.Location = new System.Drawing.Point(4, 191);
            this.CheckBoxDemoMode.Name = "CheckBoxDemoMode";
            this.CheckBoxDemoMode.Size = new System.Drawing.Size(228, 21);
            this.CheckBoxDemoMode.TabIndex = 33;
            this.CheckBoxDemoMode.Text = "Demo Mode";
            this.CheckBoxDemoMode.Visible = false;
            // 
            // CheckBoxNoBuiltInButtons
            // 
            this.CheckBoxNoBuiltInButtons.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.CheckBoxNoBuiltInButtons.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxNoBuiltInButtons.Location = new System.Drawing.Point(4, 6);
            this.CheckBoxNoBuiltInButtons.Name = "CheckBoxNoBuiltInButtons";
            this.CheckBoxNoBuiltInButtons.Size = new System.Drawing.Size(228, 21);
            this.CheckBoxNoBuiltInButtons.TabIndex = 30;
            this.CheckBoxNoBuiltInButtons.Text = "Don't Use Built-in OS Buttons";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.textBoxDiagnosticResults);
            this.tabPage3.Controls.Add(this.buttonTests);
            this.tabPage3.Location = new System.Drawing.Point(0, 0);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(232, 215);
            this.tabPage3.Text = "Diagnostics";
            // 
            // textBoxDiagnosticResults
            // 
            this.textBoxDiagnosticResults.Location = new System.Drawing.Point(7, 7);
            this.textBoxDiagnosticResults.Multiline = true;
            this.textBoxDiagnosticResults.Name = "textBoxDiagnosticResults";
            this.textBoxDiagnosticResults.ReadOnly = true;
            this.textBoxDiagnosticResults.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxDiagnosticResults.Size = new System.Drawing.Size(226, 181);
            this.textBoxDiagnosticResults.TabIndex = 36;
            // 
            // buttonTests
            // 
            this.buttonTests.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            this.buttonTests.ForeColor = System.Drawing.Color.White;
            this.buttonTests.Location = new System.Drawing.Point(159, 194);
            this.buttonTests.Name = "buttonTests";
            this.buttonTests.Size = new System.Drawing.Size(74, 21);
            this.buttonTests.TabIndex = 35;
            this.buttonTests.Text = "Run tests";
            this.buttonTests.Click += new System.EventHandler(this.buttonTests_Click);
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.tabPage4.Controls.Add(this.ButtonPlaySuccess);
            this.tabPage4.Controls.Add(this.ButtonPlayFail);
            this.tabPage4.Controls.Add(this.ComboBoxFailSound);
            this.tabPage4.Controls.Add(this.ComboBoxSuccessSound);
            this.tabPage4.Controls.Add(this.LabelFailSound);
            this.tabPage4.Controls.Add(this.LabelSuccessSound);
            this.tabPage4.Controls.Add(this.CheckBoxPlaySound);
            this.tabPage4.Location = new System.Drawing.Point(0, 0);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(240, 218);
            this.tabPage4.Text = "Sounds";
            // 
            // ButtonPlaySuccess
            // 
            this.ButtonPlaySuccess.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            this.ButtonPlaySuccess.ForeColor = System.Drawing.Color.White;
            this.ButtonPlaySuccess.Location = new System.Drawing.Point(159, 107);
            this.ButtonPlaySuccess.Name = "ButtonPlaySuccess";
            this.ButtonPlaySuccess.Size = new System.Drawing.Size(74, 21);
            this.ButtonPlaySuccess.TabIndex = 50;
            this.ButtonPlaySuccess.Text = "Test";
            this.ButtonPlaySuccess.Click += new System.EventHandler(this.ButtonPlaySuccess_Click);
            // 
            // ButtonPlayFail
            // 
            this.ButtonPlayFail.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            this.ButtonPlayFail.ForeColor = System.Drawing.Color.White;
            this.ButtonPlayFail.Location = new System.Drawing.Point(159, 190);
            this.ButtonPlayFail.Name = "ButtonPlayFail";
            this.ButtonPlayFail.Size = new System.Drawing.Size(74, 21);
            this.ButtonPlayFail.TabIndex = 49;
            this.ButtonPlayFail.Text = "Test";
            this.ButtonPlayFail.Click += new System.EventHandler(this.ButtonPlayFail_Click);
            // 
            // ComboBoxFailSound
            // 
            this.ComboBoxFailSound.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.ComboBoxFailSound.ForeColor = System.Drawing.Color.Black;
            this.ComboBoxFailSound.Location = new System.Drawing.Point(7, 162);
            this.ComboBoxFailSound.Name = "ComboBoxFailSound";
            this.ComboBoxFailSound.Size = new System.Drawing.Size(226, 22);
            this.ComboBoxFailSound.TabIndex = 46;
            this.ComboBoxFailSound.SelectedIndexChanged += new System.EventHandler(this.ComboBoxFailSound_SelectedIndexChanged);
            // 
            // ComboBoxSuccessSound
            // 
            this.ComboBoxSuccessSound.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.ComboBoxSuccessSound.ForeColor = System.Drawing.Color.Black;
            this.ComboBoxSuccessSound.Location = new System.Drawing.Point(7, 79);
            this.ComboBoxSuccessSound.Name = "ComboBoxSuccessSound";
            this.ComboBoxSuccessSound.Size = new System.Drawing.Size(226, 22);
            this.ComboBoxSuccessSound.TabIndex = 45;
            this.ComboBoxSuccessSound.SelectedIndexChanged += new System.EventHandler(this.ComboBoxSuccessSound_SelectedIndexChanged);
            // 
            // LabelFailSound
            // 
            this.LabelFailSound.ForeColor = System.Drawing.Color.Black;
            this.LabelFailSound.Location = new System.Drawing.Point(7, 136);
            this.LabelFailSound.Name = "LabelFailSound";
            this.LabelFailSound.Size = new System.Drawing.Size(226, 20);
            this.LabelFailSound.Text = "Fail Sound";
            // 
            // LabelSuccessSound
            // 
            this.LabelSuccessSound.ForeColor = System.Drawing.Color.Black;
            this.LabelSuccessSound.Location = new System.Drawing.Point(7, 53);
            this.LabelSuccessSound.Name = "LabelSuccessSound";
            this.LabelSuccessSound.Size = new System.Drawing.Size(226, 20);
            this.LabelSuccessSound.Text = "Success Sound";
            // 
            // CheckBoxPlaySound
            // 
            this.CheckBoxPlaySound.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.CheckBoxPlaySound.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxPlaySound.Location = new System.Drawing.Point(7, 7);
            this.CheckBoxPlaySound.Name = "CheckBoxPlaySound";
            this.CheckBoxPlaySound.Size = new System.Drawing.Size(228, 21);
            this.CheckBoxPlaySound.TabIndex = 40;
            this.CheckBoxPlaySound.Text = "Play Sound";
            this.CheckBoxPlaySound.CheckStateChanged += new System.EventHandler(this.CheckBoxPlaySound_CheckStateChanged);
            // 
            // LabelClientConfig
            // 
            this.LabelClientConfig.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.LabelClientConfig.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.LabelClientConfig.ForeColor = System.Drawing.Color.Black;
            this.LabelClientConfig.Location = new System.Drawing.Point(4, 5);
            this.LabelClientConfig.Name = "LabelClientConfig";
            this.LabelClientConfig.Size = new System.Drawing.Size(232, 20);
            this.LabelClientConfig.Text = "Client configuration parameters";
            this.LabelClientConfig.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ConfigScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.tabDiagnostics);
            this.Controls.Add(this.LabelClientConfig);
            this.ForeColor = System.Drawing.Color.Black;
            this.Menu = this.MainMenu;
            this.Name = "ConfigScreen";
            this.Text = "Fensanix Scan Configuration";
            this.tabDiagnostics.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.DataRepeaterPanel.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
   }
}
