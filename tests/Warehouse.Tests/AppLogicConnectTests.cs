using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BXMobileClientFramework.Utilities;
using BXMobileClientFrameworkWM6.UI;
using BXMobileLMSConfigService;
using BXMobileLMSData;
using BxServiceCommon.Data;
using MelneTor;
using Newtonsoft.Json;
using TalviVel.Services;
using Xunit;

namespace Warehouse.Tests
{
    /// <summary>
    /// A service on 127.0.0.1 that answers LMSClient's requests from Routes, keyed "VERB
    /// /path/?sorted query names", with null for the rest; a route that throws answers 500 with
    /// the exception's message.
    /// </summary>
    public class Loopback : IDisposable
    {
        private readonly HttpListener myListener = new HttpListener();
        public readonly string Url = "http://127.0.0.1:" + FreePort() + "/";
        public readonly Dictionary<string, Func<string, object>> Routes = new Dictionary<string, Func<string, object>>();
        public HttpListenerRequest Last;

        public Loopback()
        {
            myListener.Prefixes.Add(Url);
            myListener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = myListener.GetContext(); } catch (Exception) { return; }
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                string key = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + "?" + string.Join("&", context.Request.QueryString.AllKeys.OrderBy(k => k, StringComparer.Ordinal));
                Func<string, object> route;
                string answer;
                try { answer = JsonConvert.SerializeObject(Routes.TryGetValue(key, out route) ? route(body) : null); }
                catch (Exception ex) { context.Response.StatusCode = 500; answer = ex.Message; }
                Last = context.Request;
                byte[] content = Encoding.UTF8.GetBytes(answer);
                context.Response.OutputStream.Write(content, 0, content.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            myListener.Close();
        }
    }

    /// <summary>
    /// The main program's start (006 Program.Main) on a loopback service: MainForm in test mode
    /// running on its own UI thread, the real ScreenFactory, AppLogic.StartUp; message boxes are
    /// answered by MainForm's tester trap and read back from its log.
    /// </summary>
    public class App : IDisposable
    {
        public static MainForm Form;
        public static readonly Loopback Service = new Loopback();
        public static AdminInfo Admin;
        public static Configuration Config = new Configuration { DecimalPlacesQuantities = 3 };
        private readonly string[] mySaved;

        public App()
        {
            ConfigManager settings = new ConfigManager();
            mySaved = new[] { settings.ServerURL.Value, settings.Database.Value, settings.Language.Value };
            settings.ServerURL.Value = Service.Url;
            settings.Database.Value = "TEST";
            settings.Language.Value = "English";
            Version version = typeof(AppLogic).Assembly.GetName().Version;
            // The formats of FrameworkTests, which may run alongside and read the same Utility.
            Admin = new AdminInfo
            {
                ApplicationName = "Warehouse.Tests", DecimalSeparator = ",", ThousandSeparator = ".", DateSeparator = ".", TimeSeparator = ":",
                DateFormatString = "dd.MM.yyyy", TimeFromatString = "HH:mm", ValueDigits = 2, QuantityDigits = 3, MeasurementDigits = 2,
                PercentDigits = 2, PriceDigits = 2, SystemCurrency = "EUR", ServerVersionMajor = version.Major, ServerVersionMinor = version.Minor
            };
            Service.Routes["GET /bxmobilelmscommon/?"] = body => Admin;
            Service.Routes["GET /bxmobilelmscommon/?dummy"] = body => Config;

            MainForm.IsTest = true;
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread ui = new Thread(() => { Form = new MainForm(); Form.Shown += (s, e) => shown.Set(); Application.Run(Form); }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            shown.WaitOne();
            Assert.True(Ui(() => AppLogic.StartUp(new ScreenFactory(Form))));
            Ui(() => Form.ClickProcessor(new BXMobileTester.ClickCommandRequest { ItemID = "none", AutoMessageBox = "1" }));
        }

        public static T Ui<T>(Func<T> action)
        {
            T result = default(T);
            Form.Invoke((Action)(() => result = action()));
            return result;
        }

        public static void Ui(Action action)
        {
            Form.Invoke(action);
        }

        /// <summary>
        /// Runs the action on the UI thread and returns the messages it showed.
        /// </summary>
        public static string Messages(Action action)
        {
            DiagnosticLogger.Me.Clear();
            Ui(action);
            return DiagnosticLogger.Me.GetLog();
        }

        public static bool Connect(string url)
        {
            new ConfigManager().ServerURL.Value = url;
            return Ui(() => AppLogic.Me.Connect());
        }

        public void Dispose()
        {
            ConfigManager settings = new ConfigManager();
            settings.ServerURL.Value = mySaved[0];
            settings.Database.Value = mySaved[1];
            settings.Language.Value = mySaved[2];
            Ui(() => Form.Close());
            Service.Dispose();
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<App>
    {
    }

    [Collection("App")]
    public class AppLogicConnectTests
    {
        [Fact]
        public void ConnectFailsWithTheServersErrorAndItsUrlWhenNoConfigurationComesBack()
        {
            string deadUrl = "http://127.0.0.1:" + Loopback.FreePort() + "/";
            App.Service.Routes["GET /bxmobilelmscommon/?"] = body => { throw new Exception("{\"Message\":\"An error has occurred.\",\"ExceptionMessage\":\"Company database is locked\",\"ExceptionType\":\"X\"}"); };
            try
            {
                bool connected = true;
                Assert.Contains("Message: Error: Error: \"Company database is locked\" (" + App.Service.Url + ")", App.Messages(() => connected = AppLogic.Me.Connect()));
                Assert.False(connected);

                string shown = App.Messages(() => connected = App.Connect(deadUrl));
                Assert.False(connected);
                Assert.Contains("Message: Error:", shown);
                Assert.Contains("(" + deadUrl + ")", shown);
            }
            finally
            {
                App.Service.Routes["GET /bxmobilelmscommon/?"] = body => App.Admin;
                Assert.True(App.Connect(App.Service.Url));
            }
        }

        [Fact]
        public void ConnectRefusesAServerOfAnotherMajorOrMinorVersionButNotOfAnotherBuild()
        {
            Version client = typeof(AppLogic).Assembly.GetName().Version;
            try
            {
                bool connected = true;
                App.Admin.ServerVersionMinor = client.Minor + 1;
                Assert.Contains("is not compatible", App.Messages(() => connected = AppLogic.Me.Connect()));
                Assert.False(connected);

                App.Admin.ServerVersionMinor = client.Minor;
                App.Admin.ServerVersionMajor = client.Major - 1;
                Assert.False(App.Connect(App.Service.Url));

                App.Admin.ServerVersionMajor = client.Major;
                App.Admin.ServerVersionBuild = client.Build + 1;
                Assert.True(App.Connect(App.Service.Url));
            }
            finally
            {
                App.Admin.ServerVersionMajor = client.Major;
                App.Admin.ServerVersionMinor = client.Minor;
                App.Admin.ServerVersionBuild = 0;
                Assert.True(App.Connect(App.Service.Url));
            }
        }
    }
}
