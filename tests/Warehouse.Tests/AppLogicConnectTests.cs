using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using BXMobileLMSData;
using BxServiceCommon.Data;
using MelneTor;
using Newtonsoft.Json;
using Xunit;

namespace Warehouse.Tests
{
    /// <summary>
    /// A service on 127.0.0.1 that answers LMSClient's requests from Routes, keyed "VERB
    /// /path/?sorted query names", with null for the rest; a route that throws answers 500 with
    /// the exception's message. It starts with the start-up answers: Admin, of the client's
    /// version, and Config.
    /// </summary>
    public class Loopback : IDisposable
    {
        private readonly HttpListener myListener = new HttpListener();
        /// <summary>
        /// Filled from the test thread while Serve reads it. A route receives the request body as a
        /// string, and its result is sent back as JSON.
        /// </summary>
        public readonly Dictionary<string, Func<string, object>> Routes = new Dictionary<string, Func<string, object>>();
        public readonly string Url;
        /// <summary>
        /// Set after the route has run and before the answer is written. So when a client call
        /// returns, this holds that call's request, even one that failed.
        /// </summary>
        public HttpListenerRequest Last;
        public readonly Configuration Config = new Configuration { DecimalPlacesQuantities = 3 };
        public readonly AdminInfo Admin = new AdminInfo
        {
            ApplicationName = "Warehouse.Tests", DecimalSeparator = ",", ThousandSeparator = ".", DateSeparator = ".", TimeSeparator = ":",
            DateFormatString = "dd.MM.yyyy", TimeFromatString = "HH:mm", ValueDigits = 2, QuantityDigits = 3, MeasurementDigits = 2,
            PercentDigits = 2, PriceDigits = 2, SystemCurrency = "EUR",
            ServerVersionMajor = typeof(AppLogic).Assembly.GetName().Version.Major, ServerVersionMinor = typeof(AppLogic).Assembly.GetName().Version.Minor
        };

        public Loopback(int port)
        {
            // With no query names, the key ends in a bare '?'.
            Routes["GET /bxmobilelmscommon/?"] = body => Admin;
            Routes["GET /bxmobilelmscommon/?dummy"] = body => Config;
            Url = "http://127.0.0.1:" + port + "/";
            myListener.Prefixes.Add(Url);
            myListener.Start();
            // A background thread, so a thread blocked in GetContext does not keep the test
            // process running.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                // GetContext throws once Dispose has closed the listener, which ends the loop and
                // the thread.
                try { context = myListener.GetContext(); } catch (Exception) { return; }
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                // Only query names take part, in ordinal order, so the key does not depend on the
                // values or the order the client sends. For example, GET
                // /bxmobilelmscommon/?timeDummy=1 gives "GET /bxmobilelmscommon/?timeDummy".
                string key = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + "?" + string.Join("&", context.Request.QueryString.AllKeys.OrderBy(k => k, StringComparer.Ordinal));
                Func<string, object> route;
                string answer;
                // An unknown key serializes null, so the client gets the JSON text null with
                // status 200. A route that throws instead sends its message as the raw body with
                // status 500, not JSON-encoded, which lets a test hand the client a service-style
                // error text.
                try { answer = JsonConvert.SerializeObject(Routes.TryGetValue(key, out route) ? route(body) : null); }
                catch (Exception ex) { context.Response.StatusCode = 500; answer = ex.Message; }
                Last = context.Request;
                byte[] content = Encoding.UTF8.GetBytes(answer);
                context.Response.OutputStream.Write(content, 0, content.Length);
                // Close sends and ends the response, so every request gets exactly one answer,
                // whichever branch produced it.
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            // Stops the listener, which makes the pending GetContext in Serve throw.
            myListener.Close();
        }
    }

    public class AppLogicConnectTests
    {
        [Fact]
        public void AServiceErrorAtStartShowsTheServicesTextWithTheUrlAndConnectFails()
        {
            using (ProgramHarness program = new ProgramHarness(startStandIn: false))
            using (Loopback service = new Loopback(program.Port))
            {
                // The default routes answer start-up. The Admin route is replaced only afterwards,
                // so only the later Connect sees the error.
                Assert.True(program.Start());
                // The thrown message becomes the body sent with status 500. It is shaped like a
                // service error whose ExceptionMessage is the text the user should see.
                service.Routes["GET /bxmobilelmscommon/?"] = body => { throw new Exception("{\"Message\":\"An error has occurred.\",\"ExceptionMessage\":\"Company database is locked\",\"ExceptionType\":\"X\"}"); };

                Assert.False(program.Ui(() => AppLogic.Me.Connect()));
                // Expects the ExceptionMessage text in quotes, followed by the configured server
                // URL in parentheses.
                Assert.StartsWith("Error: Error: \"Company database is locked\" (" + program.Settings.ServerURL.Value + ")", program.LastMessage);
            }
        }

        [Fact]
        public void ConnectRefusesAServerOfAnotherMajorOrMinorVersionButNotOfAnotherBuild()
        {
            // The client's own assembly version. Loopback's Admin starts equal to its major and
            // minor, so each step below changes one number from that.
            Version client = typeof(AppLogic).Assembly.GetName().Version;
            using (ProgramHarness program = new ProgramHarness(startStandIn: false))
            using (Loopback service = new Loopback(program.Port))
            {
                // Admin is serialized on every request, so a change made between Start calls
                // reaches the next one.
                service.Admin.ServerVersionMinor = client.Minor + 1;
                Assert.False(program.Start());
                Assert.Contains("is not compatible", program.LastMessage);

                service.Admin.ServerVersionMinor = client.Minor;
                service.Admin.ServerVersionMajor = client.Major + 1;
                Assert.False(program.Start());

                // Each step puts back the field the previous one changed, so only one number
                // differs at a time. A different build number on its own must still be accepted.
                service.Admin.ServerVersionMajor = client.Major;
                service.Admin.ServerVersionBuild = client.Build + 1;
                Assert.True(program.Start());
            }
        }
    }
}
