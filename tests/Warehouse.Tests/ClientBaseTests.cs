/*
 * Checks how LMSClient builds its requests and reports service errors, using a Loopback on a free
 * port with no program around it. The first test records the raw URL and headers the client sends
 * under a culture whose decimal separator is a comma. The second makes a route throw so that a 500
 * answer reaches the client.
 */
using System;
using System.Globalization;
using System.Threading;
using BLServicesBaseInterfaces;
using BXMobileLMSClient;
using Xunit;

namespace Warehouse.Tests
{
    public class ClientBaseTests
    {
        [Fact]
        public void QueryValuesTravelEscapedInTheInvariantCultureWithTheIdentityInTheHeaders()
        {
            // Saved so the finally block can restore it; otherwise the changed culture would leak
            // into later tests on the same thread.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes 2.5 as 2,5, so a client that formatted with the current culture would
            // fail the URL check below.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            using (Loopback service = new Loopback(ProgramHarness.FreePort()))
            {
                try
                {
                    LMSClient client = new LMSClient(new Uri(service.Url), "token", "DB 1", "user", "pass", "en-US", "device", null, null);
                    // The key lists the query names in ordinal order, independent of the order the
                    // client writes them.
                    service.Routes["GET /bxmobilelmsinventorytransactions/?batchNumber&binInternalNumber&countedQty&docEntry&isQuickCounting&itemCode&serialNumber&uomCode&whCode"] = body => true;

                    // The arguments map in order to docEntry, itemCode, countedQty,
                    // binInternalNumber, batchNumber, serialNumber, whCode, uomCode and
                    // isQuickCounting. The route's true comes back through JSON as the return
                    // value.
                    Assert.True(client.DeleteMobileInventoryCountingForItem(null, 7, "A&B 1", 2.5m, -1, null, "S1", "01", "PCS", true));
                    // Shows the escaping: the & and the space in the item code become %26 and %20.
                    // A null batch number is sent as an empty value, and the boolean is written as
                    // True.
                    Assert.Equal("/bxmobilelmsinventorytransactions/?docEntry=7&itemCode=A%26B%201&countedQty=2.5&binInternalNumber=-1&batchNumber=&serialNumber=S1&whCode=01&uomCode=PCS&isQuickCounting=True", service.Last.RawUrl);
                    // The company name is escaped in the header too, with its space becoming %20.
                    Assert.Equal("DB%201", service.Last.Headers["Company"]);
                    Assert.Equal("token", service.Last.Headers["AccessToken"]);

                    client.GetCustomizationData(null, new DateTime(2024, 3, 5, 6, 7, 8), false);
                    // The date is sent in a sortable form with its colons escaped as %3A, and the
                    // false flag is written as False.
                    Assert.Equal("/bxmobilelmscustomization/?sinceDate=2024-03-05T06%3A07%3A08&expandFileData=False", service.Last.RawUrl);
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        [Fact]
        public void AServiceErrorAnswerIsRaisedWithTheServicesText()
        {
            using (Loopback service = new Loopback(ProgramHarness.FreePort()))
            {
                LMSClient client = new LMSClient(new Uri(service.Url), null, "DB", null, null, "en-US", null, null, null);
                // The route's exception text becomes the raw body of the 500 answer.
                service.Routes["GET /bxmobilelmscommon/?timeDummy"] = body => { throw new Exception("{\"Message\":\"Server is down for maintenance\"}"); };

                BLRException error = Assert.Throws<BLRException>(() => client.GetServerTime(null));
                Assert.Equal("{\"Message\":\"Server is down for maintenance\"}", error.Message);
                // The HTTP status ends up as the error code, written as text.
                Assert.Equal("500", error.ErrorInfo.ErrorCode);
            }
        }
    }
}
