using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BXMobileClientFramework.Utilities;
using BXMobileClientFrameworkWM6.UI;
using BXMobileLMSConfigService;
using BXServiceStandIn;
using MelneTor;
using TalviVel.Services;
using Xunit;

// AppLogic.Me, the settings and the stand-in's data are one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Warehouse.Tests
{
    /// <summary>
    /// The main program as a user starts it: the stand-in on a free 127.0.0.1 port, the settings
    /// pointed at it (the old ones come back on Dispose), and Program.Main's start on a UI thread
    /// of its own (MainForm with IsTest, the real ScreenFactory, AppLogic.StartUp, the sounds,
    /// Application.Run). Tests drive the screens through MainForm's tester processors, which
    /// answer message boxes with OK instead of showing them; what was shown is read back from
    /// MainForm's log.
    ///   using (var p = new ProgramHarness()) { p.Start(); p.Login("1111", "demo");
    ///     p.PressMenuButton("OnButtonQueryStocksPressed"); p.SetField("TextItem", "A100"); ... }
    /// </summary>
    public class ProgramHarness : IDisposable
    {
        public readonly ConfigManager Settings = new ConfigManager();
        public readonly int Port = FreePort();
        public StandIn StandIn { get; private set; }
        public MainForm Form { get; private set; }
        private readonly Dictionary<Config, string> mySavedSettings = new Dictionary<Config, string>();
        private Thread myUiThread;
        private Exception myUiException;

        /// <summary>
        /// Starts the stand-in and writes the settings of a first start against it; change
        /// Settings before Start for other values.
        /// </summary>
        public ProgramHarness(bool startStandIn = true)
        {
            foreach (FieldInfo field in typeof(ConfigManager).GetFields().Where(f => f.FieldType == typeof(Config)))
            {
                Config config = (Config)field.GetValue(Settings);
                mySavedSettings[config] = config.Value;
            }
            Settings.ServerURL.Value = "http://127.0.0.1:" + Port + "/";
            Settings.Database.Value = "DEMO_NORTH";
            Settings.Language.Value = "English";
            Settings.WindowLayout.Value = "Normal";
            Settings.PlaySound.Value = "Y";
            Settings.SuccessSound.Value = string.Empty;
            Settings.FailSound.Value = string.Empty;
            Settings.Timeout.Value = "15";
            if (startStandIn)
            {
                // Each program starts on the demo data as the stand-in loads it, whatever earlier tests posted.
                typeof(BXMobileLMSClient.Demo.LMSDemoDB).GetField("TheLMSDemoDB", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                StandIn = StandIn.Start(Port);
            }
        }

        // A port is handed out once per run: the client keeps connections to a port it called before.
        private static readonly HashSet<int> ourPorts = new HashSet<int>();

        public static int FreePort()
        {
            int port;
            do
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            while (!ourPorts.Add(port));
            return port;
        }

        /// <summary>
        /// Does what Program.Main does after the settings check, on a new UI thread, and returns
        /// AppLogic.StartUp's result; on true the form runs and the splash screen is current.
        /// </summary>
        public bool Start()
        {
            Type program = typeof(ScreenFactory).Assembly.GetType("TalviVel.Program");
            Assert.True((bool)Invoke(program, "SettingsExist"));
            DiagnosticLogger.Me.Clear();
            bool started = false;
            ManualResetEvent ready = new ManualResetEvent(false);
            myUiThread = new Thread(() =>
            {
                try
                {
                    AppLogic.SetDiagnosticLoggerMethod(message => program.GetMethod("LogDiagnostic", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { message }));
                    Form = new MainForm();
                    MainForm.IsTest = true;
                    // The tester processors leave this trap set: message boxes answer OK unseen.
                    FieldInfo trap = typeof(MainForm).GetField("myMessageTrap", BindingFlags.NonPublic | BindingFlags.Instance);
                    trap.SetValue(Form, Enum.Parse(trap.FieldType, "Ok"));
                    Form.UseOperatingSystemButtons = Settings.NoBuiltInButtons.Value != "Y";
                    Form.CustomizationDebugMode = Settings.CustomizationAssist.Value == "Y";
                    AppLogic.CustomizationDebugMode = Form.CustomizationDebugMode;
                    AppLogic.DemoMode = false;
                    string deviceID = BXMobileClientFrameworkWM6.Utilities.WM6DeviceIDUtility.GetDeviceID() ?? Settings.DeviceID.Value;
                    Form.SetMobilePlatformTypeAndApplicationId("WinForm", "WH9");
                    Form.SetMobileDeviceId(deviceID);
                    AppLogic.SetDeviceID(deviceID);
                    AppLogic.TimeoutInSecs = int.Parse(Settings.Timeout.Value);
                    Form.Icon = new System.Drawing.Icon(program.Assembly.GetManifestResourceStream("TalviVel.BXMobileWH9.ico"));
                    started = AppLogic.StartUp(new ScreenFactory(Form));
                    if (started)
                    {
                        Invoke(program, "InitializeSoundPlayer");
                        Form.RegisterServerNotification(AppLogic.Me);
                        Form.Text = AppLogic.ClientVersionStr;
                        Form.Load += (s, e) => ready.Set();
                        Application.Run(Form);
                    }
                }
                catch (Exception ex)
                {
                    myUiException = ex;
                }
                finally
                {
                    ready.Set();
                }
            });
            myUiThread.SetApartmentState(ApartmentState.STA);
            myUiThread.IsBackground = true;
            myUiThread.Start();
            Assert.True(ready.WaitOne(60000), "start-up did not finish");
            Assert.Null(myUiException);
            return started;
        }

        /// <summary>
        /// Start, then (after the splash screen's timer) log in through the login screen:
        /// employee id, password, OK; waits for the main menu.
        /// </summary>
        public void StartAndLogin(string pin = "1111", string password = "demo")
        {
            Assert.True(Start(), string.Join(Environment.NewLine, Messages));
            Login(pin, password);
            WaitFor("MainMenuScreen");
        }

        /// <summary>
        /// Types the employee id (its validation fills name, printer and business place as on
        /// leaving the field) and the password, and presses Login. Waits for the login screen
        /// first; does not wait for the result.
        /// </summary>
        public void Login(string pin, string password)
        {
            WaitFor("LoginScreen");
            SetField("TextUser", pin);
            SetField("TextPassword", password);
            Click("OK");
        }

        private static object Invoke(Type type, string method)
        {
            return type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        /// <summary>
        /// Runs on the UI thread (exceptions come back to the caller).
        /// </summary>
        public T Ui<T>(Func<T> func)
        {
            Assert.True(myUiThread.IsAlive, "the program has ended: " + myUiException);
            return (T)Form.Invoke(func);
        }

        public void Ui(Action action)
        {
            Assert.True(myUiThread.IsAlive, "the program has ended: " + myUiException);
            Form.Invoke(action);
        }

        public ScreenBase Screen
        {
            get { return Ui(() => Form.CurrentScreen); }
        }

        public string ScreenName
        {
            get { return Ui(() => Form.CurrentScreen == null ? null : Form.CurrentScreen.GetType().Name); }
        }

        /// <summary>
        /// Waits until the screen of that class name (e.g. "LoginScreen") is current.
        /// </summary>
        public void WaitFor(string screenName, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (ScreenName != screenName)
            {
                Assert.True(DateTime.Now < end, "waited for " + screenName + ", current " + ScreenName + Environment.NewLine + string.Join(Environment.NewLine, Messages));
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Clicks a control by name on the current screen ("OK" and "Option" are the menu keys);
        /// List clicks a field's choose-from-list button.
        /// </summary>
        public void Click(string itemID, BXMobileTester.ClickType clickType = BXMobileTester.ClickType.Normal)
        {
            // A user presses only what is shown and enabled.
            Assert.True(Ui(() => Form.CurrentScreen.Controls.Find(itemID, true).All(c => c.Visible && c.Enabled)), itemID + " is not shown or not enabled");
            BXMobileTester.BaseCommandResponse response = Ui(() => Form.ClickProcessor(new BXMobileTester.ClickCommandRequest { ItemID = itemID, ClickType = clickType, AutoMessageBox = "1" }));
            Assert.True(response.Ok, response.ErrorMessage);
        }

        /// <summary>
        /// Whether the user sees the current screen's control of that name.
        /// </summary>
        public bool Shown(string control)
        {
            return Ui(() => Form.CurrentScreen.Controls.Find(control, true)[0].Visible);
        }

        /// <summary>
        /// Sets a field's text as typed, with its validation.
        /// </summary>
        public void SetField(string itemID, object value)
        {
            BXMobileTester.BaseCommandResponse response = Ui(() => Form.SetFieldProcessor(new BXMobileTester.SetFieldCommandRequest { ItemID = itemID, Value = value, AutoMessageBox = "1" }));
            Assert.True(response.Ok, response.ErrorMessage);
        }

        /// <summary>
        /// A field's value; for a list, the column of a 1-based row (or of the focused row).
        /// </summary>
        public object GetField(string itemID, string column = null, int? row = null)
        {
            BXMobileTester.ValueCommandResponse response = Ui(() => Form.GetFieldProcessor(new BXMobileTester.GetFieldCommandRequest { ItemID = itemID, Column = column, Row = row }));
            Assert.True(response.Ok, response.ErrorMessage);
            return response.Value;
        }

        /// <summary>
        /// Focuses a list's 1-based row.
        /// </summary>
        public void LocateRow(string itemID, int row)
        {
            BXMobileTester.BaseCommandResponse response = Ui(() => Form.LocateRowProcessor(new BXMobileTester.LocateRowCommandRequest { ItemID = itemID, Row = row, AutoMessageBox = "1" }));
            Assert.True(response.Ok, response.ErrorMessage);
        }

        /// <summary>
        /// Chooses the current screen's option of that caption, e.g. "Back".
        /// </summary>
        public void Option(string caption)
        {
            Ui(() => Form.CurrentScreen.OnOptionClicked(Form.CurrentScreen.Options.First(o => o.Caption == caption).ID));
        }

        /// <summary>
        /// Presses the main menu's button of a MainMenuEvents handler, e.g. "OnButtonGRPOPressed"
        /// presses ButtonGRPO.
        /// </summary>
        public void PressMenuButton(string handler)
        {
            Assert.Equal("MainMenuScreen", ScreenName);
            string button = handler.Substring("On".Length, handler.Length - "On".Length - "Pressed".Length);
            // Without buttons on the menu (the handheld layout of /test) its functions are the options.
            if (Ui(() => Form.CurrentScreen.Options) == null)
                Click(button);
            else
                Option(Ui(() => Form.CurrentScreen.Controls.Find(button, true)[0].Text));
        }

        /// <summary>
        /// The messages shown since the start or the last ClearMessages, oldest first, as
        /// MainForm logs them: "Error: text details", "Warning: …", "Information: …".
        /// </summary>
        public List<string> Messages
        {
            get
            {
                return DiagnosticLogger.Me.GetLog().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
                    .Where(l => l.Contains(" Message: ")).Select(l => l.Substring(l.IndexOf(" Message: ") + " Message: ".Length)).ToList();
            }
        }

        public string LastMessage
        {
            get { return Messages.LastOrDefault(); }
        }

        public void ClearMessages()
        {
            DiagnosticLogger.Me.Clear();
        }

        public void Dispose()
        {
            AppLogic.LogoutTimerDispose();
            if (Form != null && Form.IsHandleCreated && myUiThread.IsAlive)
            {
                Ui(() => Form.Close());
                myUiThread.Join(10000);
            }
            // Closing may have armed the idle logout again; left running, it would log out the
            // next test's program.
            AppLogic.LogoutTimerDispose();
            if (StandIn != null)
            {
                StandIn.Stop();
            }
            foreach (KeyValuePair<Config, string> saved in mySavedSettings)
            {
                saved.Key.Value = saved.Value;
            }
        }
    }
}
