/*
 * Hosts the mobile client's screens in one form. The screens form a stack in Screens, and only the
 * top one is visible inside PanelContent. RegisterScreen and the GoBack and Close methods push and
 * pop screens, calling each screen's lifecycle hooks in a fixed order. After every change,
 * InitScreen focuses a control, sets the caption and wires the bottom buttons in one of three
 * layouts: a desktop device skin, custom buttons in PanelButton, or the OS menu soft keys. OnLoad
 * resets the static DPI factors and then picks scale values from the screen size, and it runs the
 * Startup delegate on a worker thread while a loading text is painted. In TesterMode, remote test
 * commands arrive off the UI thread and CommandProcessor marshals them onto it, where a message
 * trap answers message boxes without user input.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using BLServicesBaseInterfaces;
using BxServiceCommon.Data;
using BXMobileClientFramework.Utilities;
using System.IO;
using BXMobileClientFramework.UI;

using BXMobileClientFrameworkWM6.Utilities;
using BXMobileClientFrameworkWM6.Controls;


namespace BXMobileClientFrameworkWM6.UI {
    /// <summary>
    /// Implements the tester's ICommandProcessor so remote requests can click, read, fill and
    /// search items of whatever screen is currently on top of the stack.
    /// </summary>
    public class MainForm : Form, BXMobileTester.ICommandProcessor {

        #region DPI Conversions

        /// <summary>
        /// These factors are public statics, so every form and control that reads them shares one
        /// value; a change made here affects layout wherever they are read.
        /// </summary>
        public static float DPICFLButtonMultiplier = 1.14f;

        /// <summary>
        /// Set to DPIFactorX in desktop full-screen mode and to 2 on 480x640 screens that are not
        /// plain Windows CE; otherwise it keeps its initial 1.
        /// </summary>
        public static float DPICFLWidthMultiplier = 1;

        /// <summary>
        /// Becomes 2 on any 480x640 screen, because both branches of its conditional give 2; on
        /// other sizes it stays 1.
        /// </summary>
        public static float DPICustomFactorY = 1;

        /// <summary>
        /// Horizontal scale. OnLoad resets it to 1 and SetFactorsIfNeeded may then change it, so
        /// its value is settled only after the form has loaded.
        /// </summary>
        public static float DPIFactorX;

        public static float DPIFactorY;

        /// <summary>
        /// Multiplies the form font in OnLoad and the desktop button fonts. InitDesktopMode treats
        /// 0 as 1, which is the value a static float holds before OnLoad runs.
        /// </summary>
        public static float DPIFactorFont;

        /// <summary>
        /// Text-box font scale; it follows DPIFactorY in full-screen mode and has its own values
        /// for 320x320 screens.
        /// </summary>
        public static float DPIFactorFontTextBox;

        #endregion

        #region Members

        /// <summary>
        /// When true, the desktop is treated like a device: IsWindowsDesktopNoTest becomes false,
        /// so the skin image, fixed client size and desktop layout are skipped, and
        /// AddHiddenButtonForMenuTesting creates its tiny test buttons. It must be set before the
        /// constructor runs, because the constructor reads it.
        /// </summary>
        public static bool IsTest;

        /// <summary>
        /// Owns the input panel wrapper created by CreateInputPanelInstance, so Dispose releases
        /// both together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Fixed once in the constructor: true for every platform other than WinCE.
        /// </summary>
        private bool myIsWindowsDesktopDetected;

        /// <summary>
        /// While true, OnPaintBackground draws the loading text. It is cleared when Startup
        /// finishes without throwing, when no Startup is set, or when a screen is registered from
        /// another thread.
        /// </summary>
        protected bool mySplashScreenMode;

        /// <summary>
        /// Time of the last RegisterScreen made while EnableCEDoubleOKProtectionNextScreen was set.
        /// MenuOK_Click drops clicks that come within DOUBLE_OK_WINCE_PROTECTIONTIME_MS of it. Null
        /// means no filtering.
        /// </summary>
        protected DateTime? myLastRegisterTimeCEHack;

        /// <summary>
        /// Guards AddHiddenButtonForMenuTesting so the test buttons are added only on the first
        /// OS-buttons initialisation.
        /// </summary>
        private bool myAreTestButtonsInitialized;

        /// <summary>
        /// Set after the first InitNoOSButtonsMode or InitDesktopMode, so the button layout is
        /// built once per form. Later screens only refresh texts and states through SetMenuButtons.
        /// </summary>
        private bool myAreMenuButtonsInitialized;

        /// <summary>
        /// Custom OK button. It stays null in OS-buttons mode, so SetMenuButtons can only run after
        /// one of the two custom-button paths has created it.
        /// </summary>
        private BXButton myLeftButton;

        /// <summary>
        /// Custom options button. It runs the screen's first option, and its Name holds that
        /// option's ID as text.
        /// </summary>
        private BXButton myRightButton;

        /// <summary>
        /// Icon placed between the two custom buttons that toggles the software input panel; it is
        /// created only on WinCE-based devices.
        /// </summary>
        private PictureBox myKeyboardPictureBox;

        /// <summary>
        /// Created lazily, and only when the custom-button layout runs on a mobile device.
        /// </summary>
        private BXWindowsCEInputPanelWrapper myWinCEInputPanel;

        /// <summary>
        /// Device-skin image for desktop emulation. It is loaded only when IsWindowsDesktopNoTest
        /// and is otherwise null, which switches off the skin drawing in OnPaintBackground.
        /// </summary>
        protected Image myScreenBackgroundImage;

        /// <summary>
        /// Caption painted onto the skin in desktop emulation, where the form's Text is not used
        /// for the screen title.
        /// </summary>
        protected string myTitleTextWin;

        private string ApplicationName { get; set; }

        /// <summary>
        /// Screen stack whose last element is CurrentScreen. Lower screens stay in PanelContent but
        /// are hidden until the screens above them are popped.
        /// </summary>
        private List<ScreenBase> Screens { get; set; }

        #region Server Notifications

        /// <summary>
        /// Window in milliseconds after a protected registration during which MenuOK_Click ignores
        /// clicks. For example, a click 450 ms after registration is dropped, while one at 650 ms
        /// runs normally.
        /// </summary>
        protected const int DOUBLE_OK_WINCE_PROTECTIONTIME_MS = 600;

        /// <summary>
        /// One-shot flag: the next RegisterScreen reads it, stamps myLastRegisterTimeCEHack and
        /// resets it to false.
        /// </summary>
        public bool EnableCEDoubleOKProtectionNextScreen = false;

        /// <summary>
        /// Set only by SetDesktopFullScreenMode. It switches SetFactorsIfNeeded to
        /// screen-proportional scaling, suppresses the skin image and makes InitDesktopMode fill
        /// the screen.
        /// </summary>
        private bool myIsDesktopFullScreen = false;

        /// <summary>
        /// Colours passed to both custom buttons when they are created; they are not reapplied
        /// later.
        /// </summary>
        private Color myMenuButtonBackColor = Color.FromArgb(35, 29, 75);

        private Color myMenuButtonForeColor = Color.White;

        /// <summary>
        /// Null until RegisterServerNotification is called; OnClosed tells it to quit.
        /// </summary>
        private IBLServerNotification myServerNotification = null;

        #endregion


        #region BXMobileTester

        /// <summary>
        /// Created in OnLoad only in TesterMode, and it receives the ClientDescriptor object.
        /// </summary>
        protected BXMobileTester.MobileTransponder myTransponder = null;

        /// <summary>
        /// Receives remote requests and hands them to CommandProcessor, which is passed in as a
        /// delegate.
        /// </summary>
        protected BXMobileTester.MobileObserver myObserver = null;

        /// <summary>
        /// When not None, ShowMessage skips the box and ShowYesNoMessageBox answers without showing
        /// one: Ok means yes and Cancel means no. It is set for each command and cleared in
        /// CommandProcessor's finally block.
        /// </summary>
        private MessageTrapType myMessageTrap = MessageTrapType.None;

        /// <summary>
        /// Current process, fetched on the first SendText call on Win32NT and reused after that.
        /// </summary>
        private Process myProcess = null;

        #endregion

        /// <summary>
        /// OS soft-key menu holding MenuOK and MenuOptions. Desktop emulation and the custom-button
        /// mode clear it and detach it from the form.
        /// </summary>
        private MainMenu MainMenu;
        private BXMenuItem MenuOK;
        private BXMenuItem MenuOptions;
        private Panel PanelButton;
        private Panel PanelContent;
        #endregion

        #region Constructor

        /// <summary>
        /// The form starts in splash mode. The desktop adjustments run after InitializeComponent
        /// because they undo the menu that InitializeComponent attaches.
        /// </summary>
        public MainForm() {
            mySplashScreenMode = true;

            #region W32-specific

            // Anything other than WinCE counts as desktop, including non-Windows platforms under
            // Mono.
            myIsWindowsDesktopDetected = !(Environment.OSVersion.Platform == PlatformID.WinCE);
            Screens = new List<ScreenBase>();
            if (IsWindowsDesktopNoTest) {
                // The skin is painted behind the panels by OnPaintBackground. InitDesktopMode
                // later offsets the panels so the screen appears inside it.
                Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("BXMobileClientFramework.UI.mobildevbg_bx.png");
                myScreenBackgroundImage = new Bitmap(s);
            } else if (IsWindowsCE) {
                // Only plain Windows CE is maximised here; Windows Mobile, which is WinCE with the
                // registry key, is left unchanged.
                WindowState = FormWindowState.Maximized;
            }

            #endregion

            // Created before the first screen so the Set methods and Initialize can fill it before
            // OnLoad passes it to the transponder.
            ClientDescriptor = new BXMobileTester.MobileClientDescriptor();

            // Must exist before any code passes components to the input panel wrapper.
            components = new System.ComponentModel.Container();
            InitializeComponent();

            // We need to use MainMenu for testing as a mobile device. 
            // The OS-like buttons do not work for OnFocus and OnLostFocus triggering in W32.
            // Without its menu bar the form keeps the 240x268 client area it was designed with (Mono keeps the outer size instead).
            if (IsWindowsDesktopNoTest) { MainMenu.MenuItems.Clear(); Menu = null; ClientSize = new Size(240, 268); }
        }
        #endregion

        #region Designer

        /// <summary>
        /// Disposing components also disposes the input panel wrapper it owns.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the 240x268 portrait layout. PanelContent fills the form, PanelButton is docked
        /// at the bottom and starts hidden until a custom-button mode shows it, and the OS menu
        /// carries OK and Options. KeyPreview lets MainForm_KeyDown see keys before the focused
        /// control does.
        /// </summary>
        private void InitializeComponent() {
            MainMenu = new MainMenu();
            PanelButton = new Panel();
            PanelContent = new Panel();
            MenuOK = new BXMenuItem();
            MenuOptions = new BXMenuItem();
            KeyPreview = true;
            SuspendLayout();
            KeyDown += new KeyEventHandler(MainForm_KeyDown);
            // 
            // MainMenu
            // 
            MainMenu.MenuItems.Add(MenuOK);
            MainMenu.MenuItems.Add(MenuOptions);
            // 
            // PanelButton
            // 
            PanelButton.BackColor = Color.FromArgb(247, 247, 247);
            PanelButton.Dock = DockStyle.Bottom;
            PanelButton.Location = new Point(0, 243);
            PanelButton.Name = "PanelButton";
            PanelButton.Size = new Size(240, 25);
            PanelButton.Visible = false;
            // 
            // PanelContent
            // 
            PanelContent.BackColor = Color.FromArgb(247, 247, 247);
            PanelContent.Dock = DockStyle.Fill;
            PanelContent.Location = new Point(0, 0);
            PanelContent.Name = "PanelContent";
            PanelContent.Size = new Size(240, 243);
            // 
            // MenuOK
            // 
            MenuOK.ID = 0;
            MenuOK.Text = "OK";
            MenuOK.Click += new EventHandler(MenuOK_Click);
            // 
            // MenuOptions
            // 
            MenuOptions.ID = 0;
            MenuOptions.Text = "Options";
            MenuOptions.Click += new EventHandler(MenuOptions_Click);
            // 
            // MainForm
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(247, 247, 247);
            ClientSize = new Size(240, 268);
            Controls.Add(PanelContent);
            Controls.Add(PanelButton);
            Menu = MainMenu;
            Name = "MainForm";
            ResumeLayout(false);
        }

        #endregion

        #region BXMobileTester Stuff
        /// <summary>
        /// Identifies this client to the tester. It is filled by the setters below and by
        /// Initialize.
        /// </summary>
        public BXMobileTester.MobileClientDescriptor ClientDescriptor { get; set; }
        /// <summary>
        /// KeyValue of the most recent KeyDown on the form, recorded before the current screen
        /// receives the key.
        /// </summary>
        public int LastKeyPressed { get; private set; }

        /// <summary>
        /// The descriptor object itself is what OnLoad hands to the transponder, so values set here
        /// before loading reach it.
        /// </summary>
        public void SetMobilePlatformTypeAndApplicationId(
            string platformType, string applicationId) {
            ClientDescriptor.PlatformType = platformType;
            ClientDescriptor.ApplicationId = applicationId;
        }

        public void SetMobileDeviceId(string deviceId) {
            ClientDescriptor.DeviceId = deviceId;
        }

        #endregion

        #region BXMobileTester.ICommandProcessor methods and helpers
        /// <summary>
        /// Maps the request's text code to a trap: "1" answers boxes as OK or Yes, and "2" as
        /// Cancel or No. Null or empty leaves the current trap unchanged. Any other value throws,
        /// and CommandProcessor turns that into a failed response.
        /// </summary>
        void SetMessageTrap(string autoMessageBox) {
            if (!string.IsNullOrEmpty(autoMessageBox)) {
                switch (autoMessageBox) {
                    case "1":
                        myMessageTrap = MessageTrapType.Ok;
                        break;
                    case "2":
                        myMessageTrap = MessageTrapType.Cancel;
                        break;
                    default:
                        throw new Exception(string.Format(
                            "Unsupported auto message box value: {0}", autoMessageBox));
                }
            }
        }

        /// <summary>
        /// Called in CommandProcessor's finally block, so a trap never outlives the command that
        /// set it.
        /// </summary>
        void ClearMessageTrap() {
            myMessageTrap = MessageTrapType.None;
        }


        /// <summary>
        /// Runs on the UI thread through CommandProcessor. The trap is set before the click so that
        /// any message box raised by the click's handler is answered automatically.
        /// </summary>
        public BXMobileTester.BaseCommandResponse ClickProcessor(
            BXMobileTester.ClickCommandRequest request) {
            var response = new BXMobileTester.BaseCommandResponse();
            string errorMessage = null;

            SetMessageTrap(request.AutoMessageBox);
            var result = CurrentScreen.Remote_Click(
                request.ItemID, request.ClickType, out errorMessage);

            // IgnoreError is nullable, and null or false keep the screen's result. For example, a
            // failed click with IgnoreError true still reports Ok true, but it carries the
            // screen's error text.
            response.Ok = result || (request.IgnoreError != null && (bool)request.IgnoreError);
            response.ErrorMessage = errorMessage;
            return response;
        }

        /// <summary>
        /// Same pattern as ClickProcessor: set the trap, let the current screen apply the value,
        /// then fold in IgnoreError.
        /// </summary>
        public BXMobileTester.BaseCommandResponse SetFieldProcessor(
            BXMobileTester.SetFieldCommandRequest request) {
            var response = new BXMobileTester.BaseCommandResponse();
            string errorMessage = null;

            SetMessageTrap(request.AutoMessageBox);
            var result = CurrentScreen.Remote_SetFieldValue(
                request.ItemID, request.Value, out errorMessage);

            response.Ok = result || (request.IgnoreError != null && (bool)request.IgnoreError);
            response.ErrorMessage = errorMessage;
            return response;
        }

        /// <summary>
        /// Sets no message trap, and the trap is None outside a command, so a box raised during the
        /// read is shown normally.
        /// </summary>
        public BXMobileTester.ValueCommandResponse GetFieldProcessor(
            BXMobileTester.GetFieldCommandRequest request) {
            var response = new BXMobileTester.ValueCommandResponse();
            object result = null;
            string errorMessage = null;

            var ok = CurrentScreen.Remote_GetFieldValue(
                request.ItemID, request.Column, request.Row, out result, out errorMessage);

            response.Ok = ok || (request.IgnoreError != null && (bool)request.IgnoreError);
            response.ErrorMessage = errorMessage;
            // Value is copied only when the read itself succeeded, so with IgnoreError a failed
            // read gives Ok true with a null Value.
            if (ok) {
                response.Value = result;
            }
            return response;
        }

        /// <summary>
        /// Sends keystrokes rather than addressing an item. Unlike the other processors it checks
        /// CurrentScreen for null and returns an error message instead of throwing.
        /// </summary>
        public BXMobileTester.BaseCommandResponse SendTextProcessor(
            BXMobileTester.SendTextCommandRequest request) {
            var response = new BXMobileTester.BaseCommandResponse();

            if (CurrentScreen != null) {
                // On Win32NT the process main window is brought to the foreground before the text
                // is sent.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT) {
                    if (myProcess == null) {
                        myProcess = Process.GetCurrentProcess();
                    }
                    SetForegroundWindow(myProcess.MainWindowHandle);
                }

                SetMessageTrap(request.AutoMessageBox);
                BXMobileClientFramework.UI.SendKeys.Send(request.Text);
                // Ok only means the text was handed to SendKeys; the call does not report whether
                // any control consumed it.
                response.Ok = true;
            } else {
                response.ErrorMessage = "SendText: No current screen.";
            }

            return response;
        }

        /// <summary>
        /// Lets the screen search a column of a list for Value using CompareType, direction and
        /// Count; the result is folded with IgnoreError like the others.
        /// </summary>
        public BXMobileTester.BaseCommandResponse LocateRowProcessor(
            BXMobileTester.LocateRowCommandRequest request) {
            var response = new BXMobileTester.BaseCommandResponse();
            string errorMessage = null;

            SetMessageTrap(request.AutoMessageBox);
            var result = CurrentScreen.Remote_LocateRow(
                    request.ItemID, request.Column, request.Row, request.Value,
                    request.CompareType, request.IsAscending, request.Count, out errorMessage);

            response.Ok = result || (request.IgnoreError != null && (bool)request.IgnoreError);
            response.ErrorMessage = errorMessage;
            return response;
        }

        /// <summary>
        /// Called by the observer off the UI thread. Each known request type is dispatched with
        /// Invoke, which blocks until the processor has run on the UI thread and rethrows any
        /// exception here. The finally block always clears the trap and guarantees a non-null
        /// response.
        /// </summary>
        public BXMobileTester.BaseCommandResponse CommandProcessor(BXMobileTester.BaseCommandRequest request) {
            BXMobileTester.BaseCommandResponse response = null;
            string exceptionText = null;

            try {
                if (request is BXMobileTester.ClickCommandRequest) {
                    this.Invoke((Action)(() => response = ClickProcessor(request as BXMobileTester.ClickCommandRequest)));
                } else if (request is BXMobileTester.SetFieldCommandRequest) {
                    this.Invoke((Action)(() => response = SetFieldProcessor(request as BXMobileTester.SetFieldCommandRequest)));

                } else if (request is BXMobileTester.GetFieldCommandRequest) {
                    this.Invoke((Action)(() => response = GetFieldProcessor(request as BXMobileTester.GetFieldCommandRequest)));

                } else if (request is BXMobileTester.SendTextCommandRequest) {
                    this.Invoke((Action)(() => response = SendTextProcessor(request as BXMobileTester.SendTextCommandRequest)));

                } else if (request is BXMobileTester.LocateRowCommandRequest) {
                    this.Invoke((Action)(() => response = LocateRowProcessor(request as BXMobileTester.LocateRowCommandRequest)));
                }
            } catch (Exception ex) {
                exceptionText = "Exception: " + ex.Message;
            } finally {
                ClearMessageTrap();
                // Response stays null for an unrecognised request type, giving "No response
                // created", and when Invoke threw before assignment, giving the exception message.
                if (response == null) {
                    response = new BXMobileTester.BaseCommandResponse();
                    response.Ok = false;
                    response.ErrorMessage = exceptionText ?? "No response created";
                }
            }

            return response;
        }
        #endregion

        #region Form Events

        /// <summary>
        /// Resets the DPI statics on every load, and SetFactorsIfNeeded may then overwrite them.
        /// The font is scaled before base.OnLoad raises Load, so Load handlers see the final font.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            KeyPreview = true;

            // We must set these DPI values to their default:
            DPIFactorX = 1;
            DPIFactorY = 1;
            DPIFactorFont = 1;
            DPIFactorFontTextBox = 1;


            SetFactorsIfNeeded();

            // For example, a 9 pt font with DPIFactorFont 2 on a 480x640 CE device becomes 18 pt.
            Font = new Font(Font.Name, Font.Size * DPIFactorFont, Font.Style);

            // Finished setting up form in OnLoad:
            base.OnLoad(e);

            // Asynchronous call (for OS to show general shell):
            if (Startup != null) {
                // Startup runs on its own thread so OnLoad returns and the form can paint the
                // loading text. Code inside Startup that touches controls has to marshal itself,
                // as the one-argument RegisterScreen does.
                var startupThread = new Thread(StartupWorker);
                startupThread.Start();
            } else {
                mySplashScreenMode = false;
            }

            // The tester objects are built here, so ClientDescriptor should be filled before the
            // form loads.
            if (TesterMode) {
                myTransponder = new BXMobileTester.MobileTransponder(ClientDescriptor);
                myObserver = new BXMobileTester.MobileObserver(CommandProcessor);
            }
        }

        protected override void OnDeactivate(EventArgs e) {
            // Forwards form deactivation to the top screen only; hidden screens are not notified.
            if (CurrentScreen != null)
                CurrentScreen.OnScreenDeactivate();
        }

        #endregion

        #region DPI Factors
        /// <summary>
        /// Compares the primary screen's full bounds, not the form size, so orientation matters:
        /// 640x480 does not match 480x640.
        /// </summary>
        public bool IsScreenSize(int width, int height) {
            return Screen.PrimaryScreen.Bounds.Width == width && Screen.PrimaryScreen.Bounds.Height == height;
        }

        /// <summary>
        /// Sets the DPI factors for the current device and screen size.
        /// </summary>
        private void SetFactorsIfNeeded() {
            // Full-screen desktop scales from a 240x290 reference to the real screen. For example,
            // 1920x1080 gives X 8 and Y about 3.72, and both font factors take the smaller value,
            // about 3.72.
            if (myIsDesktopFullScreen) {
                DPIFactorX = Screen.PrimaryScreen.Bounds.Width / 240f;
                DPIFactorY = Screen.PrimaryScreen.Bounds.Height / 290f;
                DPIFactorFont = Math.Min(DPIFactorX, DPIFactorY);
                DPIFactorFontTextBox = DPIFactorY;
                DPICFLWidthMultiplier = DPIFactorX;
            } else {
                // Windowed desktop emulation keeps every factor at the 1 set in OnLoad.
                if (IsWindowsDesktopNoTest) return; // We don't want to alter the DPI in any case here...

                // Only 320x320 and 480x640 screens get special values; any other size keeps the
                // factors from OnLoad. On square screens, plain CE gets X 1.2 and Y 0.9, while
                // Windows Mobile or a desktop in test mode gets smaller values.
                if (IsScreenSize(320, 320)) {
                    DPIFactorX = IsWindowsCE ? 1.2f : 1;
                    DPIFactorY = IsWindowsCE ? 0.9f : 0.7f;
                    DPIFactorFont = IsWindowsCE ? 1f : 0.8f;
                    DPIFactorFontTextBox = IsWindowsCE ? 0.9f : 0.7f;
                } else if (IsScreenSize(480, 640)) {
                    // 480x640 devices:
                    DPIFactorX = IsWindowsCE ? 2f : 1;
                    // On 480x640, only plain CE doubles X, Y and both font factors. Other
                    // platforms keep 1 for X and Y and double DPICFLWidthMultiplier instead.
                    DPIFactorY = IsWindowsCE ? 2f : 1;
                    DPIFactorFont = IsWindowsCE ? 2 : DPIFactorFont;
                    DPIFactorFontTextBox = IsWindowsCE ? 2 : DPIFactorFontTextBox;
                    DPICFLWidthMultiplier = IsWindowsCE ? DPICFLWidthMultiplier : 2;
                    DPICustomFactorY = IsWindowsCE ? 2 : 2;
                }
            }
        }

        #endregion

        #region StartupWorker and startup exceptions

        /// <summary>
        /// Signature for the startup work run by StartupWorker.
        /// </summary>
        public delegate void StartupDelegate();

        /// <summary>
        /// If set before OnLoad, it runs on a worker thread; if null, splash mode ends at once.
        /// </summary>
        public StartupDelegate Startup { get; set; }

        #region Tester Mode
        /// <summary>
        /// Read in OnLoad; set it before the form loads to create the tester transponder and
        /// observer.
        /// </summary>
        public bool TesterMode { get; set; }
        #endregion

        /// <summary>
        /// On success the splash flag is cleared. On failure the flag stays set, and the exception
        /// text is queued to the UI thread with BeginInvoke, so this worker thread does not wait
        /// for the box.
        /// </summary>
        public void StartupWorker() {
            try {
                Startup.Invoke();
                mySplashScreenMode = false;
            } catch (Exception ex) {
                // Show the exception on the UI thread:
                Action invoke = () => { MessageBox.Show(ex.ToString()); };

                BeginInvoke(invoke);
            }
        }
        #endregion

        #region Server-Agent methods
        /// <summary>
        /// ApplicationName set here becomes the caption of every message box this form shows. The
        /// translator is started with the admin language, and the server and database are recorded
        /// on the tester descriptor.
        /// </summary>
        public void Initialize(AdminInfo adminInfo, Type translatorType) {
            ApplicationName = adminInfo.ApplicationName;
            BXMobileClientFrameworkWM6.Utilities.Utility.Initialize(adminInfo);
            BXMobileClientFrameworkWM6.Utilities.Translator.InitializeTranslatorEngine(translatorType, adminInfo.Language);
            ClientDescriptor.Server = adminInfo.ServerName;
            ClientDescriptor.Database = adminInfo.DatabaseName;
        }

        /// <summary>
        /// Overload that passes empty details.
        /// </summary>
        public void ShowMessage(BXMobileClientFrameworkWM6.Utilities.MessageType messageType, string message) {
            ShowMessage(messageType, message, "");
        }

        /// <summary>
        /// Switches the shared DiagnosticLogger on or off, which affects every Log call.
        /// </summary>
        public void DiagnosticLoggingEnable(bool enable) {
            BXMobileClientFramework.Utilities.DiagnosticLogger.Enabled = enable;
        }

        /// <summary>
        /// With a trap set, no box is shown: an Ok trap answers yes and a Cancel trap answers no.
        /// Without a trap, Yes is the default button.
        /// </summary>
        public bool ShowYesNoMessageBox(string message) {
            if (myMessageTrap == MessageTrapType.None) {
                MessageBoxIcon icon = MessageBoxIcon.Exclamation;
                var response = MessageBox.Show(message, ApplicationName, MessageBoxButtons.YesNo, icon, MessageBoxDefaultButton.Button1);
                return response == DialogResult.Yes;
            } else {
                return myMessageTrap == MessageTrapType.Ok;
            }
        }

        /// <summary>
        /// Every message is logged, even when a trap suppresses the box. The marshalled call
        /// re-enters this method on the UI thread, where InvokeRequired is false.
        /// </summary>
        public void ShowMessage(
            BXMobileClientFrameworkWM6.Utilities.MessageType messageType,
            string message, string details) {
            // From another thread (the idle logout's timer) the box is shown on the form's thread,
            // without the caller's execution context: under Mono the box's synchronization context
            // would come back with it to the caller's pool thread and stall later HTTP calls there.
            if (InvokeRequired) {
                using (ExecutionContext.SuppressFlow()) Invoke((ThreadStart)(() => ShowMessage(messageType, message, details)));
                return;
            }
            // A set trap suppresses these boxes entirely, because they only offer OK and need no
            // answer.
            if (myMessageTrap == MessageTrapType.None) {
                MessageBoxIcon icon;
                // Error maps to Hand, Warning to Exclamation and Information to Asterisk; any
                // other type shows no icon.
                switch (messageType) {
                    case BXMobileClientFrameworkWM6.Utilities.MessageType.Error: icon = MessageBoxIcon.Hand; break;
                    case BXMobileClientFrameworkWM6.Utilities.MessageType.Warning: icon = MessageBoxIcon.Exclamation; break;
                    case BXMobileClientFrameworkWM6.Utilities.MessageType.Information: icon = MessageBoxIcon.Asterisk; break;
                    default: icon = MessageBoxIcon.None; break;
                }

                // The final flag is true on any WinCE-based device and false on desktop.
                BXMobileClientFrameworkWM6.Controls.BXMessageBox.Show(message, ApplicationName, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1, (IsWindowsMobile || IsWindowsCE));
            }

            Log(messageType, message, details, true);
        }

        /// <summary>
        /// Writes one line through DiagnosticLogger as "Message: &lt;type&gt;: &lt;message&gt;
        /// &lt;details&gt;". For example, Warning, "Saved" and "" give "Message: Warning: Saved "
        /// with a trailing space.
        /// </summary>
        public void Log(BXMobileClientFrameworkWM6.Utilities.MessageType messageType, string message, string details, bool logToUI) {
            BXMobileClientFramework.Utilities.DiagnosticLogger.Me.Log(String.Format("Message: {0}: {1} {2}", messageType.ToString(), message, details));
        }
        #endregion

        #region Screen-Handling
        /// <summary>
        /// From a worker thread it queues registration with BeginInvoke and returns at once, so the
        /// screen is not yet current when the call returns; that path also ends splash mode. From
        /// the UI thread it registers synchronously.
        /// </summary>
        public void RegisterScreen(ScreenBase screen) {
            // When we call RegisterScreen from another thread (like the server-agent thread), there is the need to use Invoke:
            if (InvokeRequired) {
                mySplashScreenMode = false;
                this.BeginInvoke((Action)(() => RegisterScreen(screen, null)));
            } else RegisterScreen(screen, null);
        }

        /// <summary>
        /// Top of the stack, or null when the stack is empty. For example, with Login, Menu and
        /// Order pushed in that order, it is Order.
        /// </summary>
        public ScreenBase CurrentScreen {
            get {
                if (Screens.Count == 0) return null;
                return Screens[Screens.Count - 1];
            }
        }

        /// <summary>
        /// Name of the screen that was on top before the latest push, or of the screen closed most
        /// recently. It is an empty string when the first screen is registered.
        /// </summary>
        public string LastScreenName { get; private set; }

        /// <summary>
        /// Hook order: OnInitialize, OnScreenLoad, push, OnScreenActivate, then InitScreen (focus,
        /// caption, buttons, CustomEvent_Activate), then hiding and deactivating the previous
        /// screen, and finally CustomEvent_Load. focusOnReactivate is stored on the previous screen
        /// for when it returns to the top.
        /// </summary>
        public void RegisterScreen(ScreenBase screen, Control focusOnReactivate) {
            using (var timer = new BenchmarkTimer(
                "RegisterScreen", screen.Name, "Register", (string)null, (string)null)) {
                screen.OnInitialize(this);
                // Take the last screen name before registering the new screen.
                LastScreenName = CurrentScreen == null ? "" : CurrentScreen.Name;
                screen.OnScreenLoad();

                // ORDER: Get current screen and get it out of sight:
                var currentScreen = CurrentScreen;

                // Add new screen and Dock it to the PanelContent:
                Screens.Add(screen);
                screen.OnScreenActivate();
                screen.Dock = DockStyle.Fill;
                // With Fill docking the new screen covers PanelContent, while the previous screen
                // stays inside it.
                PanelContent.Controls.Add(screen);

                // Init the new screen and adjust DPIs:
                InitScreen(screen);

                // Now, execute the OnScreenDeactivate from the last screen:
                if (currentScreen != null && currentScreen.Visible) {
                    currentScreen.Visible = false;
                    currentScreen.FocusedControlOnReactivate = focusOnReactivate;
                    currentScreen.OnScreenDeactivate();
                }

                // Finally execute custom event Load:
                screen.CustomEvent_Load();

                // Only if EnableCEDoubleOKProtectionNextScreen is true:
                if (EnableCEDoubleOKProtectionNextScreen) {
                    // Stamping the time here arms MenuOK_Click's double-click filter for the
                    // screen just registered.
                    myLastRegisterTimeCEHack = DateTime.Now;
                    EnableCEDoubleOKProtectionNextScreen = false; // Reset so that the user can put it back to true
                } else if (myLastRegisterTimeCEHack.HasValue)
                    myLastRegisterTimeCEHack = null;
            }
        }

        /// <summary>
        /// Builds a screen from the current screen and the given repeater, then pushes it. If this
        /// is called off the UI thread, the push is queued rather than done at once.
        /// </summary>
        public void RegisterCustomExternalDataScreen(BXMobileClientFrameworkWM6.Controls.BXDataRepeater dataRepeater) {
            var screen = new CustomExternalDataScreen();

            screen.InitializeScreenFromParent(CurrentScreen, dataRepeater);

            RegisterScreen(screen);
        }

        /// <summary>
        /// Pops back to jumpToScreen and reactivates it without pushing anything new.
        /// </summary>
        public void GoBackToScreen(ScreenBase jumpToScreen) {
            GoBackToScreenAndRegisterNewOne(jumpToScreen, null);
        }

        /// <summary>
        /// Expects a non-empty stack. It pops at least one screen, then pops until jumpToScreen is
        /// on top, so jumpToScreen must lie below the top. If it is the top screen itself or is not
        /// on the stack, every screen is popped and the form closes. A null jumpToScreen pops only
        /// the top screen. For example, with A, B and C pushed in that order, passing A closes C
        /// and B and reactivates A.
        /// </summary>
        public void GoBackToScreenAndRegisterNewOne(ScreenBase jumpToScreen, ScreenBase newScreen) {
            // ORDER: First remove the current screen:
            CloseCurrentScreen();

            // ORDER: Now the jump to the top of the stack:
            if (jumpToScreen != null) {
                while (CurrentScreen != null && jumpToScreen != CurrentScreen) {
                    CloseCurrentScreen();
                }
            }

            // ORDER: Now we have two options - just activate the last screen, or activate a new screen:
            if (CurrentScreen != null) {
                // Reactivation does not call OnScreenLoad again; the revealed screen kept its
                // controls and state while hidden.
                if (newScreen == null) {
                    this.CurrentScreen.OnScreenActivate();
                    CurrentScreen.Visible = true;
                    InitScreen(CurrentScreen);
                } else {
                    RegisterScreen(newScreen);
                }
            } else {
                // Just close the application:
                Close();
            }
        }
        /// <summary>
        /// Pops the top screen, then pops until a screen whose IsLoginScreen is true is on top. If
        /// the top screen is itself a login screen, it is closed first and the search continues
        /// below it. Without any login screen the stack empties and the form closes.
        /// </summary>
        public void GoBackToLoginScreen() {
            // ORDER: First remove the current screen:
            CloseCurrentScreen();

            // ORDER: Now the jump to the top of the stack:
            while (CurrentScreen != null && !CurrentScreen.IsLoginScreen) {
                CloseCurrentScreen();
            }

            // ORDER: Now we have two options - just activate the last screen, or close the application:
            if (CurrentScreen != null) {
                // These two functions are both in the Forms' Main Thread. Then, check first if we are calling it from another thread:
                if (InvokeRequired) {
                    // Two separate blocking Invokes, so activation has finished before the screen
                    // is made visible.
                    Invoke((ThreadStart)(() => { CurrentScreen.OnScreenActivate(); }));
                    Invoke((ThreadStart)(() => { CurrentScreen.Visible = true; }));
                } else {
                    CurrentScreen.OnScreenActivate();
                    CurrentScreen.Visible = true;
                }

                // InitScreen marshals itself to the UI thread when needed.
                InitScreen(CurrentScreen);
            } else {
                // Just close the application:
                Close();
            }
        }

        /// <summary>
        /// A worker-thread caller blocks until the pop has finished on the UI thread.
        /// </summary>
        private void CloseCurrentScreen() {
            if (InvokeRequired)
                Invoke((ThreadStart)(() => CloseCurrentScreenInner()));
            else
                CloseCurrentScreenInner();
        }

        /// <summary>
        /// Requires a non-empty stack. The screen is unloaded while it is still attached, then
        /// removed from PanelContent and Screens, its name is kept as LastScreenName, and finally
        /// it is disposed, so no reference to it may be used afterwards.
        /// </summary>
        private void CloseCurrentScreenInner() {
            ScreenBase screen = CurrentScreen;
            // Screen is first closed (to clear the objects)
            screen.OnScreenUnload();
            PanelContent.Controls.Remove(screen);
            Screens.Remove(screen);
            LastScreenName = screen.Name;
            screen.Dispose();
        }

        /// <summary>
        /// Pops one screen and reactivates the one below it, or closes the form when the popped
        /// screen was the last. It touches controls without marshalling.
        /// </summary>
        public void GoBackOneScreen() {
            CloseCurrentScreen();

            if (CurrentScreen != null) {
                this.CurrentScreen.OnScreenActivate();
                CurrentScreen.Visible = true;
                InitScreen(CurrentScreen);
            } else {
                Close();
            }
        }

        #endregion

        #region Device-Handling

        /// <summary>
        /// Chooses InitOSButtonsMode over the custom buttons, but only off the windowed desktop,
        /// where desktop mode always takes precedence.
        /// </summary>
        public bool UseOperatingSystemButtons { get; set; }

        public bool CustomizationDebugMode { get; set; }

        /// <summary>
        /// True on desktop unless IsTest is set. It selects the skin image, the desktop layout and
        /// drawing the caption on the skin.
        /// </summary>
        public bool IsWindowsDesktopNoTest {
            get {
                return myIsWindowsDesktopDetected && !IsTest;
            }
        }

        public bool IsWindowsDesktop {
            get {
                return myIsWindowsDesktopDetected;
            }
        }

        /// <summary>
        /// WinCE without the SYSTEM\Versions registry key. The registry is read on every access.
        /// </summary>
        public bool IsWindowsCE {
            get {
                return Environment.OSVersion.Platform == PlatformID.WinCE && !WindowsMobileKeyExists();
            }
        }

        /// <summary>
        /// WinCE with the SYSTEM\Versions key present.
        /// </summary>
        public bool IsWindowsMobile {
            get {
                return Environment.OSVersion.Platform == PlatformID.WinCE && WindowsMobileKeyExists();
            }
        }

        /// <summary>
        /// False on any desktop, including test mode.
        /// </summary>
        public bool IsMobileDevice {
            get {
                return IsWindowsCE || IsWindowsMobile;
            }
        }

        public bool IsDesktopFullScreen {
            get {
                return myIsDesktopFullScreen;
            }
        }

        #endregion

        #region Keyboard handling
        /// <summary>
        /// user32 import, called only on Win32NT by SendTextProcessor.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        internal static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Creates the wrapper once and hands it the components container, so the form's Dispose
        /// releases it.
        /// </summary>
        private void CreateInputPanelInstance() {
            if (myWinCEInputPanel == null) {
                myWinCEInputPanel = new BXWindowsCEInputPanelWrapper(components);
            }
        }
        #endregion

        #region 6.0 Graphics

        /// <summary>
        /// The base back colour is painted first, then the skin and caption in windowed desktop
        /// mode, then the loading text while in splash mode.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e) {
            // Call base:
            base.OnPaintBackground(e);

            // Screen background - only for W32:
            if (myScreenBackgroundImage != null && !myIsDesktopFullScreen) {
                // Copies the top-left 350x500 pixels of the skin without scaling; InitDesktopMode
                // sizes the form to 360x535 around it.
                e.Graphics.DrawImage(myScreenBackgroundImage,
                    new Rectangle(0, 0, 350, 500),
                    new Rectangle(0, 0, 350, 500),
                    GraphicsUnit.Pixel);
                if (!string.IsNullOrEmpty(myTitleTextWin)) {
                    var myFont = new Font(Font.Name, Font.Size, FontStyle.Bold);
                    var myBrush = new SolidBrush(Color.White);
                    // The caption at (80, 72) lies inside the 103x27 region at (80, 66) that
                    // InitScreenInner invalidates when the caption changes.
                    e.Graphics.DrawString(myTitleTextWin, myFont, myBrush, 80, 72);
                    myBrush.Dispose(); // Save some memory
                }
            }

            // Loading splash in mobile devices
            if (mySplashScreenMode) {
                // The loading text is drawn in white at (30, 120) with the form font in bold.
                var myFont = new Font(Font.Name, Font.Size, FontStyle.Bold);
                var myBrush = new SolidBrush(Color.White);
                e.Graphics.DrawString("Loading...", myFont, myBrush, 30, 120);
                myBrush.Dispose(); // Save some memory
            }
        }
        #endregion

        /// <summary>
        /// Can be called from any thread; a worker-thread caller blocks until InitScreenInner has
        /// finished on the UI thread.
        /// </summary>
        private void InitScreen(ScreenBase screen) {
            if (InvokeRequired)
                Invoke((ThreadStart)(() => InitScreenInner(screen)));
            else
                InitScreenInner(screen);
        }

        /// <summary>
        /// Focus goes to the control stored when the screen was covered, or else to the screen's
        /// default control. Neither is cleared here, so a later reactivation focuses the same
        /// control again.
        /// </summary>
        private void InitScreenInner(ScreenBase screen) {
            if (screen.FocusedControlOnReactivate != null)
                screen.FocusedControlOnReactivate.Focus();
            else if (screen.FocusedControlOnActivate != null)
                screen.FocusedControlOnActivate.Focus();

            // On devices and in test runs the caption becomes the form title. On the windowed
            // desktop it is painted on the skin, so only that title region is repainted.
            if (!IsWindowsDesktopNoTest)
                this.Text = screen.Caption;
            else {
                myTitleTextWin = screen.Caption;
                Invalidate(new Rectangle(80, 66, 103, 27));
            }

            // Three layouts: windowed desktop, custom drawn buttons, or OS soft keys.
            if (IsWindowsDesktopNoTest)
                InitDesktopMode(screen);
            else if (!UseOperatingSystemButtons)
                InitNoOSButtonsMode(screen);
            else
                InitOSButtonsMode(screen);

            // Last function to be triggered after we finalise the creation of the controls,
            // so that we can still change these controls:
            screen.CustomEvent_Activate();
            // Raised last, after CustomEvent_Activate, once all button state has been set.
            screen.OnMainFormInitializeEvent();
        }

        /// <summary>
        /// Whether HKLM\SYSTEM\Versions exists is what separates Windows Mobile from plain CE in
        /// IsWindowsCE and IsWindowsMobile.
        /// </summary>
        private bool WindowsMobileKeyExists() {
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SYSTEM\Versions");
            return rk != null;
        }

        #region Menu handling

        /// <summary>
        /// Both menus are disabled while they are rebuilt and are then enabled from the screen's
        /// OKEnabled and OptionsEnabled. OK receives OKMENUBUTTON_ID as its item ID.
        /// </summary>
        private void InitOSButtonsMode(ScreenBase screen) {
            MenuOK.Enabled = false;
            MenuOK.Text = screen.OKCaption;
            MenuOK.ID = BXMobileClientFrameworkWM6.Controls.ControlDefaults.OKMENUBUTTON_ID;
            MenuOptions.Enabled = false;
            MenuOptions.MenuItems.Clear();

            // First check for none options or one option only:
            var options = screen.Options;
            // Null options leave an empty soft key. Exactly one option goes directly on the key
            // with its ID, so MenuOptions_Click handles it.
            if (options == null) {
                MenuOptions.Text = "";
            } else {
                if (options.Count() == 1) {
                    foreach (var option in options) {
                        MenuOptions.Text = option.Caption;
                        MenuOptions.ID = option.ID;
                    }
                } else {
                    // Several options become submenu items routed to OnOptionClicked, and the key
                    // shows OptionsCaption. An empty but non-null list also lands here and gives a
                    // submenu with no items.
                    foreach (var option in options) {
                        var item = new BXMenuItem();
                        item.Text = option.Caption;
                        item.ID = option.ID;
                        item.Click += new EventHandler(this.OnOptionClicked);
                        MenuOptions.MenuItems.Add(item);
                    }

                    MenuOptions.Text = screen.OptionsCaption;
                }
            }

            // Set OK and Options menu enabled/disabled:
            MenuOK.Enabled = screen.OKEnabled;
            MenuOptions.Enabled = screen.OptionsEnabled;

            // Test buttons are added on the first OS-buttons initialisation only, and only when
            // IsTest.
            if (!myAreTestButtonsInitialized) {
                AddHiddenButtonForMenuTesting();
                myAreTestButtonsInitialized = true;
            }
        }

        /// <summary>
        /// Builds two custom buttons with a keyboard icon between them, scaled from the 240x268
        /// design. The first call sizes and creates everything, and each call then refreshes the
        /// buttons through SetMenuButtons.
        /// </summary>
        private void InitNoOSButtonsMode(ScreenBase screen) {
            // Initialize the "Buttons" for this special case:
            if (!myAreMenuButtonsInitialized) {
                // On 480x640 screens the screen bounds are used; otherwise the form's outer size
                // is used.
                float tempwidth = IsScreenSize(480, 640) ? Screen.PrimaryScreen.Bounds.Width : Width;
                float tempheight = IsScreenSize(480, 640) ? Screen.PrimaryScreen.Bounds.Height : Height;
                // On 480x640, button height is 23 × 640/268 = 54, keyboard width is 26 × 2 = 52,
                // and button width is (480 − 52)/2 = 214.
                int buttonHeight = (int)(23 * (tempheight / 268));
                int keyboardWidth = (int)(26 * (tempwidth / 240));
                int buttonWidth = (int)((tempwidth - keyboardWidth) / 2);

                // On 480x640 CE the width is halved to 107 here, and the later CE scaling by
                // 480/240 brings each button back to 214.
                if (IsScreenSize(480, 640) && IsWindowsCE) buttonWidth /= 2;

                // Now we set the parent container:
                PanelButton.Height = buttonHeight;
                PanelButton.Visible = true;

                // Remove the operating system buttons
                MainMenu.MenuItems.Clear();
                // With the menu detached, PanelButton carries the OK and options actions from here
                // on.
                Menu = null;

                // Now create the button and add it to the Controls collection:
                if (myLeftButton == null) {
                    myLeftButton = new BXButton(myMenuButtonBackColor, myMenuButtonForeColor);

                    // Set the font larger for 480x640 CE devices:
                    if (IsWindowsCE && IsScreenSize(480, 640))
                        myLeftButton.Font = new Font(myLeftButton.Font.Name, myLeftButton.Font.Size * 1.7f, myLeftButton.Font.Style);

                    myLeftButton.Name = "MainButton1";
                    myLeftButton.TranslateText = false;
                    myLeftButton.Text = screen.OKCaption;
                    myLeftButton.Top = 0;
                    myLeftButton.Left = 0;
                    myLeftButton.Height = buttonHeight;
                    // On CE the width is scaled again by the form or screen width over 240, and on
                    // 320x320 CE it is then multiplied by 1.2.
                    myLeftButton.Width = IsWindowsCE ? (int)(buttonWidth * (tempwidth / 240)) : buttonWidth;
                    if (IsWindowsCE && IsScreenSize(320, 320))
                        myLeftButton.Width = (int)(myLeftButton.Width * 1.2);
                    myLeftButton.TabStop = false;
                    myLeftButton.Click += new EventHandler(this.MenuOK_Click);
                    PanelButton.Controls.Add(myLeftButton);
                }
                if (myRightButton == null) {
                    myRightButton = new BXButton(myMenuButtonBackColor, myMenuButtonForeColor);
                    myRightButton.Name = "MainButton2";

                    // Set the font larger for 480x640 CE devices:
                    if (IsWindowsCE && IsScreenSize(480, 640))
                        myRightButton.Font = new Font(myRightButton.Font.Name, myRightButton.Font.Size * 1.7f, myRightButton.Font.Style);

                    myRightButton.TranslateText = false;
                    myRightButton.Text = screen.OptionsCaption;
                    myRightButton.Top = 0;
                    // The right button starts after the left button plus the keyboard gap; in the
                    // 480x640 CE example it starts at 214 + 52 = 266.
                    myRightButton.Left = myLeftButton.Left + myLeftButton.Width + keyboardWidth;
                    myRightButton.Height = buttonHeight;
                    myRightButton.Width = IsWindowsCE ? (int)(buttonWidth * (tempwidth / 240)) : buttonWidth;
                    if (IsWindowsCE && IsScreenSize(320, 320))
                        myRightButton.Width = (int)(myRightButton.Width * 1.2);
                    myRightButton.TabStop = false;
                    myRightButton.Click += new EventHandler(this.MenuOptions_Click);
                    PanelButton.Controls.Add(myRightButton);
                }

                // The keyboard icon exists only on WinCE-based devices, and only if the input
                // panel wrapper is there.
                if (IsMobileDevice) {
                    CreateInputPanelInstance();
                    // Now we create a keyboard picture box:
                    if (myKeyboardPictureBox == null && myWinCEInputPanel != null) {
                        myKeyboardPictureBox = new PictureBox();
                        myKeyboardPictureBox.Name = "KeyboardPic";
                        myKeyboardPictureBox.Top = 0;
                        myKeyboardPictureBox.Height = buttonHeight;
                        myKeyboardPictureBox.Width = keyboardWidth;
                        // Centres the icon in the gap between the two buttons. In the 480x640 CE
                        // example this is (0 + 214 + 266 − 52)/2 = 214.
                        myKeyboardPictureBox.Left = (myLeftButton.Left + myLeftButton.Width + myRightButton.Left - myKeyboardPictureBox.Width) / 2;

                        Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("BXMobileClientFramework.UI.CE5_KeyboardIcon.png");
                        Image myImage = new Bitmap(s);
                        myKeyboardPictureBox.Image = myImage;
                        myKeyboardPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;

                        myKeyboardPictureBox.Click += new EventHandler(this.OnKeyboardButtonClicked);
                        PanelButton.Controls.Add(myKeyboardPictureBox);
                    }
                }

                // Set even when some buttons already existed, so the sizing block runs once per
                // form.
                myAreMenuButtonsInitialized = true;
            }

            // After Initializing the buttons, we have to check text, visibility, tags and other properties.
            SetMenuButtons(screen);
        }

        /// <summary>
        /// Call it before the first screen is shown, because InitDesktopMode reads the flag only
        /// while building the buttons for the first time.
        /// </summary>
        public void SetDesktopFullScreenMode() {
            myIsDesktopFullScreen = true;
            SetFullScreenBorderlessMode(); // Automatically sets the bounds.
        }

        /// <summary>
        /// Makes the window borderless and sets its bounds to the whole primary screen. TopMost is
        /// set only outside desktop full-screen mode.
        /// </summary>
        public void SetFullScreenBorderlessMode() {
            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;
            ControlBox = false;
            MinimizeBox = false;
            if (!myIsDesktopFullScreen)
                TopMost = true;
            Bounds = Screen.PrimaryScreen.Bounds;
        }

        /// <summary>
        /// The first call builds the layout: a 240x25 button strip, scaled in full-screen mode,
        /// split into two halves, with both panels undocked and placed by hand.
        /// </summary>
        private void InitDesktopMode(ScreenBase screen) {
            // Initialize the "Buttons" for this special case,
            // but first we define the width of the buttons:
            int buttonWidth, buttonHeight, deviceWidth, screenWidth, screenHeight;
            if (!myAreMenuButtonsInitialized) {
                // Set these for now:
                buttonWidth = 240;
                buttonHeight = 25;

                // Full Screen mode with scalable buttons and form dimensions.
                if (myIsDesktopFullScreen) {
                    SetFactorsIfNeeded();
                    buttonWidth = (int)(buttonWidth * DPIFactorX);
                    buttonHeight = (int)(buttonHeight * DPIFactorY);
                }

                // For example, on a 1920x1080 full screen the strip is 240 × 8 = 1920 wide, each
                // button is 960 wide, and the button height is 25 × 3.72 ≈ 93.
                deviceWidth = buttonWidth / 2;

                PanelButton.Width = buttonWidth; // This value gets divided to two later...
                PanelButton.Height = buttonHeight + 3;
                PanelButton.Visible = true;

                // Remove the operating system buttons
                MainMenu.MenuItems.Clear();
                Menu = null;

                // Now create the button and add it to the Controls collection:
                if (myLeftButton == null) {
                    myLeftButton = new BXButton(myMenuButtonBackColor, myMenuButtonForeColor);
                    myLeftButton.Name = "MainButton1";
                    myLeftButton.TranslateText = false;
                    // DPIFactorFont is 0 only if OnLoad has not run yet; in that case the font is
                    // left unscaled.
                    myLeftButton.Font = new Font(myLeftButton.Font.Name, myLeftButton.Font.Size * (DPIFactorFont == 0 ? 1 : DPIFactorFont), myLeftButton.Font.Style);
                    myLeftButton.Text = screen.OKCaption;
                    myLeftButton.Top = 4;
                    myLeftButton.Left = 0;
                    myLeftButton.Height = buttonHeight;
                    myLeftButton.Width = deviceWidth;
                    myLeftButton.TabStop = false;
                    myLeftButton.Click += new EventHandler(this.MenuOK_Click);
                    // Turning Enabled off and back on when the button gets focus leaves it at its
                    // original value.
                    myLeftButton.GotFocus += (sender, obj) => {
                        // This does nothing; but avoids us from losing focus... Kinda tricky but works even version wide:
                        var b = myLeftButton.Enabled;
                        myLeftButton.Enabled = !b;
                        myLeftButton.Enabled = b;
                    };
                    PanelButton.Controls.Add(myLeftButton);
                }
                if (myRightButton == null) {
                    myRightButton = new BXButton(myMenuButtonBackColor, myMenuButtonForeColor);
                    myRightButton.Name = "MainButton2";
                    myRightButton.TranslateText = false;
                    myRightButton.Font = new Font(myRightButton.Font.Name, myRightButton.Font.Size * (DPIFactorFont == 0 ? 1 : DPIFactorFont), myRightButton.Font.Style);
                    myRightButton.Text = screen.OptionsCaption;
                    myRightButton.Top = 4;
                    myRightButton.Left = myLeftButton.Left + myLeftButton.Width;
                    myRightButton.Height = buttonHeight;
                    myRightButton.Width = deviceWidth;
                    myRightButton.TabStop = false;
                    myRightButton.Click += new EventHandler(this.MenuOptions_Click);
                    myRightButton.GotFocus += (sender, obj) => {
                        // This does nothing; but avoids us from losing focus... Kinda tricky but works even version wide:
                        var b = myRightButton.Enabled;
                        myRightButton.Enabled = !b;
                        myRightButton.Enabled = b;
                    };
                    PanelButton.Controls.Add(myRightButton);
                }

                // The content panel grows by the button strip plus 5 pixels before it is undocked;
                // in full-screen mode the next block overwrites its height.
                PanelContent.Height += buttonHeight + 5;

                PanelContent.Dock = DockStyle.None;
                PanelButton.Dock = DockStyle.None;

                if (myIsDesktopFullScreen) {
                    // The content width is the form width times DPIFactorX, capped at the screen
                    // width.
                    screenWidth = (int)(Width * DPIFactorX);
                    screenHeight = Screen.PrimaryScreen.Bounds.Height;
                    Size = new Size(screenWidth, screenHeight);
                    // For example, on a 1080-pixel-high screen the content is 995 high and the
                    // buttons start at y 995.
                    PanelContent.Height = (int)(0.921875 * screenHeight);
                    PanelContent.Width = screenWidth > Screen.PrimaryScreen.Bounds.Width ? Screen.PrimaryScreen.Bounds.Width : screenWidth;
                    PanelContent.Top = 0;
                    PanelContent.Left = 0;
                    PanelButton.Top = (int)(0.921875 * screenHeight);
                    PanelButton.Left = 0;
                } else {
                    // Windowed mode uses a fixed 360x535 form, with content at (54, 91) and
                    // buttons at (54, 357) so both sit inside the skin.
                    Size = new Size(360, 535);

                    // Also center the panel
                    PanelContent.Top = 91;
                    PanelContent.Left = 54;
                    PanelButton.Top = 357;
                    PanelButton.Left = 54;
                }

                myAreMenuButtonsInitialized = true;
            }

            // After Initializing the buttons, we have to check text, visibility, tags and other properties.
            SetMenuButtons(screen);

        }

        /// <summary>
        /// Runs on every InitScreen in the custom-button modes. The right button mirrors only the
        /// first option and takes its ID as its Name; with null options it gets "-1", empty text
        /// and is disabled. With an empty non-null list the loop body never runs, so the right
        /// button keeps its previous text.
        /// </summary>
        private void SetMenuButtons(ScreenBase screen) {
            myLeftButton.TranslateText = false;
            myLeftButton.Text = screen.OKCaption;

            // SetMenuButtonsVisibility is evaluated against the right button's previous text, and
            // the option handling below then overrides that result.
            myRightButton.TranslateText = false;
            // Check button visibility:
            SetMenuButtonsVisibility();

            if (screen.Options == null) {
                myRightButton.Text = string.Empty;
                myRightButton.Name = "-1";
                myRightButton.Visible = true;
                myRightButton.Enabled = false;
            } else {
                foreach (var option in screen.Options) {
                    myRightButton.Text = option.Caption;
                    myRightButton.Name = option.ID.ToString();
                    myRightButton.Visible = true;
                    // A first option with an empty caption shows a visible but disabled button.
                    myRightButton.Enabled = !string.IsNullOrEmpty(option.Caption);
                    break;
                }
            }
        }

        /// <summary>
        /// Both buttons always end up visible; only Enabled follows whether their text is empty.
        /// </summary>
        private void SetMenuButtonsVisibility() {
            // A button without text stays visible but is disabled.
            if (string.IsNullOrEmpty(myLeftButton.Text)) {
                myLeftButton.Visible = true;
                myLeftButton.Enabled = false;
            } else {
                myLeftButton.Visible = true;
                myLeftButton.Enabled = true;
            }
            if (string.IsNullOrEmpty(myRightButton.Text)) {
                myRightButton.Visible = true;
                myRightButton.Enabled = false;
            } else {
                myRightButton.Visible = true;
                myRightButton.Enabled = true;
            }
        }
        #endregion

        #region Menu setters

        /// <summary>
        /// Set OK menu button caption
        /// </summary>
        /// <param name="text"></param>
        public void SetMenuOKText(string text) {
            // Changes only the OS menu item, whose text also labels the OK benchmark. The custom
            // left button is refreshed from OKCaption in SetMenuButtons.
            MenuOK.Text = text;
        }

        /// <summary>
        /// Set options menu button enabled
        /// </summary>
        /// <param name="enabled"></param>
        public void SetMenuOptionsEnabled(bool enabled) {
            // Affects only the OS menu item; the custom right button's Enabled is derived in
            // SetMenuButtons.
            MenuOptions.Enabled = enabled;
        }

        /// <summary>
        /// Set options menu button caption
        /// </summary>
        /// <param name="text"></param>
        public void SetMenuOptionsText(string text) {
            // Affects only the OS menu item and is overwritten on the next InitOSButtonsMode.
            MenuOptions.Text = text;
        }

        /// <summary>
        /// Reruns focus, caption, buttons and the screen's activation events without changing the
        /// stack.
        /// </summary>
        public void RefreshScreen(ScreenBase screen) {
            InitScreen(screen);
        }

        #endregion


        #region Hidden Buttons for Test

        /// <summary>
        /// Adds tiny hidden buttons that let automated tests trigger menu options and data repeater navigation.
        /// </summary>
        private void AddHiddenButtonForMenuTesting() {
            // Create 10 hidden buttons for testing.
            if (IsTest) {
                // i continues across both loops, so every button gets its own 5-pixel slot along
                // the top edge.
                int i = 0;
                for (int counter = 0; counter < 10; counter++) {
                    Button b = new Button();
                    // OnTestButtonClicked parses the digits after "mnbt" as an option ID, and a
                    // number equal to OKMENUBUTTON_ID triggers OK instead.
                    b.Name = "mnbt" + counter; // "mnbt" means "menu button"
                    b.Text = "test menu " + counter;
                    b.Top = 0;
                    b.Left = 5 * (i++);
                    b.Height = 5;
                    b.Width = 5;
                    b.TabStop = false;
                    b.Click += new EventHandler(OnTestButtonClicked);
                    PanelContent.Controls.Add(b);
                }

                var list = new List<string>(new string[] { "btDataRepeaterSelectFirst", "btDataRepeaterSelectLast", "btDataRepeaterMoveDown", "btDataRepeaterMoveUp" });
                foreach (var s in list) {
                    Button b = new Button();
                    b.Name = s;
                    b.Text = s;
                    b.Top = 0;
                    // The +5 leaves one empty slot, so the repeater buttons sit at x 55, 60, 65
                    // and 70.
                    b.Left = 5 * (i++) + 5;
                    b.Height = 5;
                    b.Width = 5;
                    b.TabStop = false;
                    b.Click += new EventHandler(OnTestButtonClicked);
                    PanelContent.Controls.Add(b);
                }
            }
        }
        #endregion

        #region Complex Controls Code - Private Methods

        /// <summary>
        /// Checks every direct child first, then searches each child's subtree in order. It returns
        /// the first focused control found, or null.
        /// </summary>
        private Control FindFocusedControl(Control container) {
            foreach (Control ctrl in container.Controls) {
                if (ctrl.Focused) {
                    return ctrl;
                }
            }
            foreach (Control childContainer in container.Controls) {
                Control ctrl = FindFocusedControl(childContainer);
                if (ctrl != null) {
                    return ctrl;
                }
            }
            return null;
        }

        #endregion

        #region Events

        #region Keyboard events

        private void OnKeyboardButtonClicked(object sender, EventArgs e) {
            if (myWinCEInputPanel != null) {
                // The focused control is captured before the input panel is toggled and focused
                // again afterwards.
                var focusedControl = FindFocusedControl(this);
                myWinCEInputPanel.Enabled = !myWinCEInputPanel.Enabled;
                if (focusedControl != null)
                    focusedControl.Focus();
            }
        }
        #endregion

        #region Main Menu option clicks

        /// <summary>
        /// Submenu items are handled by their ID, and buttons by parsing their Name as an integer;
        /// int.Parse throws on a non-numeric name.
        /// </summary>
        private void OnOptionClicked(object sender, EventArgs e) {
            if (sender is BXMobileClientFrameworkWM6.Controls.BXMenuItem) {
                var option = sender as BXMobileClientFrameworkWM6.Controls.BXMenuItem;
                if (CurrentScreen != null)
                    CurrentScreen.OnOptionClicked(option.ID);
            } else if (sender is Button) {
                var button = sender as Button;
                if (CurrentScreen != null)
                    CurrentScreen.OnOptionClicked(int.Parse(button.Name));
            }
        }
        #endregion

        #region Test Buttons clicks

        /// <summary>
        /// Names starting with "mnbt" carry an option number, and a suffix that does not parse is
        /// ignored. The repeater buttons act on the first BXDataRepeater among the current screen's
        /// direct controls.
        /// </summary>
        private void OnTestButtonClicked(object sender, EventArgs e) {
            var button = sender as Button;
            if (button.Name.StartsWith("mnbt") && button.Name.Length > "mnbt".Length) {
                string name = button.Name.Substring("mnbt".Length);
                // int.MinValue marks a failed parse.
                int id = int.MinValue;
                try { id = int.Parse(name); } catch { }
                if (id != int.MinValue && CurrentScreen != null) {
                    if (id == BXMobileClientFrameworkWM6.Controls.ControlDefaults.OKMENUBUTTON_ID)
                        CurrentScreen.OnOKClicked();
                    else
                        CurrentScreen.OnOptionClicked(id);
                }
            } else if (button.Name == "btDataRepeaterSelectFirst" || button.Name == "btDataRepeaterSelectLast" ||
                button.Name == "btDataRepeaterMoveDown" || button.Name == "btDataRepeaterMoveUp") {
                foreach (Control c in CurrentScreen.Controls) {
                    if (c is BXMobileClientFrameworkWM6.Controls.BXDataRepeater) {
                        var r = (BXMobileClientFrameworkWM6.Controls.BXDataRepeater)c;
                        switch (button.Name) {
                            case "btDataRepeaterSelectFirst":
                                r.FocusedIndex = 0;
                                break;
                            case "btDataRepeaterSelectLast":
                                // Last, up and down keep FocusedIndex within 0 to Count − 1; for
                                // example, down at index 4 of 5 items does nothing.
                                if (r.DataSource.Count > 0)
                                    r.FocusedIndex = r.DataSource.Count - 1;
                                break;
                            case "btDataRepeaterMoveUp":
                                if (r.FocusedIndex > 0)
                                    r.FocusedIndex -= 1;
                                break;
                            case "btDataRepeaterMoveDown":
                                if (r.FocusedIndex < r.DataSource.Count - 1)
                                    r.FocusedIndex += 1;
                                break;
                        }
                        // Only the first repeater found is moved.
                        break;
                    }
                }
            }
        }
        #endregion

        #region Button clicks (OnClicked events)
        internal void MenuOK_Click(object sender, System.EventArgs e) {
            if (CurrentScreen != null) {
                // Within the protection window, clicks whose args are not EventArgs.Empty are
                // dropped; a call that passes EventArgs.Empty skips the filter.
                if (myLastRegisterTimeCEHack.HasValue && e != EventArgs.Empty) {
                    if (DateTime.Now.Subtract(myLastRegisterTimeCEHack.Value).TotalMilliseconds
                        < DOUBLE_OK_WINCE_PROTECTIONTIME_MS)
                        // CE sometimes fires this event two consecutive times for one click:
                        return;
                }
                OnOKClickedBeforeAfter();
            }
        }

        /// <summary>
        /// Requires a current screen. It runs OnOKClicked_Before, OnOKClicked and OnOKClicked_After
        /// in order, timing partials between them; if Before returns false, the other two are
        /// skipped.
        /// </summary>
        public void OnOKClickedBeforeAfter() {
            using (var t = new BenchmarkTimer("OK", CurrentScreen.Name, "Click", this.MenuOK.Text, null)) {
                if (!CurrentScreen.OnOKClicked_Before())
                    return;
                // Log time for pre code:
                t.Partial("Pre custom");
                CurrentScreen.OnOKClicked();
                // Log time for handler code:
                t.Partial("End event");
                CurrentScreen.OnOKClicked_After();
            }
        }

        /// <summary>
        /// Handles both the options soft key and the custom right button.
        /// </summary>
        internal void MenuOptions_Click(object sender, System.EventArgs e) {
            if (CurrentScreen != null) {
                var options = CurrentScreen.Options;
                // The options menu acts directly only when there is exactly one option, and the
                // custom right button always runs the first option it shows. Otherwise, with
                // several, the selection goes through the submenu items and OnOptionClicked; with
                // none, nothing happens.
                if (options != null && (options.Count() == 1 || (sender == myRightButton && options.Any()))) {
                    // These defaults are replaced by the first option, and the loop stops after
                    // it.
                    int reportId = -1;
                    string name = MenuOptions.Text;
                    foreach (var option in options) {
                        reportId = option.ID;
                        name = option.Caption;
                        break;
                    }
                    // Before can veto the click; otherwise the click and After run with the same
                    // option ID.
                    using (var t = new BenchmarkTimer("Option", CurrentScreen.Name, "Click", name, null)) {
                        if (!CurrentScreen.OnOptionClicked_Before(reportId))
                            return;
                        t.Partial("Pre custom");
                        CurrentScreen.OnOptionClicked(reportId);
                        t.Partial("End event");
                        CurrentScreen.OnOptionClicked_After(reportId);
                    }
                }
            }
        }

        #endregion

        #region Other general events
        /// <summary>
        /// This event will be triggered when we raise a KeyDown on the form.
        /// It stores the key and passes the event to the current screen.
        /// </summary>
        /// <param name="e"></param>
        private void MainForm_KeyDown(object sender, KeyEventArgs e) {
            LastKeyPressed = e.KeyValue;

            if (CurrentScreen != null)
                CurrentScreen.KeyPreviewEvent(sender, e);

            // Leaving Handled false lets the key continue to the focused control after the screen
            // has seen it.
            e.Handled = false;
        }

        #region ServerAgent

        /// <summary>
        /// Registers the server notification that is told to quit when the form closes.
        /// </summary>
        public void RegisterServerNotification(IBLServerNotification serverNotification) {
            // A second call replaces the first, so only the most recent notification is told to
            // quit.
            myServerNotification = serverNotification;
        }

        /// <summary>
        /// Closing this form ends the application: the notification is told to quit first, then
        /// Application.Exit closes all forms and stops the message loop.
        /// </summary>
        protected override void OnClosed(EventArgs e) {
            base.OnClosed(e);
            if (myServerNotification != null) {
                myServerNotification.Quit();
            }

            Application.Exit();
        }
        #endregion

        #endregion

        #endregion
    }
}
