// BXServiceStandIn stands in for the company database's mobile service: the HTTP back end that
// LMSClient (BXMobileLMSClient) talks to, and that DiscoveryClient finds by UDP. That service
// can't be had here. This console program answers the same requests on this machine only: it
// listens on http://127.0.0.1:PORT/ (PORT from its command line) and answers each request LMSClient
// sends by calling the same ILMSServices member on one LMSDemoClient, the project's demo back end
// over the data embedded in LMSDemoDB, which it keeps in memory for the whole run, so what one job
// posts the next query sees. Start: mono BXServiceStandIn.exe PORT
namespace BXServiceStandIn
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Globalization;
  using System.IO;
  using System.Linq;
  using System.Net;
  using System.Net.Sockets;
  using System.Text;
  using System.Threading;
  using BLServicesBaseInterfaces;
  using BxServiceClientLib;
  using BxServiceClientLib.JSON;
  using BxServiceCommon.Data;
  using BXMobileLMSClient;
  using BXMobileLMSData;
  using BXMobileLMSServices;
  using Newtonsoft.Json;

  /// <summary>
  /// Answers LMSClient's requests one after the other. A request is known by its verb, route and
  /// the sorted names of its query parameters (Routes.cs); values are read back the way
  /// BxServiceClientBase writes them, and the answer goes back as JSON. An exception of the demo
  /// back end goes back as status 500 with its message, which the client raises as BLRException.
  /// </summary>
  public partial class StandIn
  {
    private static readonly object NotFound = new object();

    private readonly string _Url;
    private readonly HttpListener _Listener = new HttpListener();
    private readonly LMSDemoClient D;
    private ILMSServices S { get { return D; } }

    // The request being answered: its identity headers, query values and body.
    private BLRequestContext R;
    private Dictionary<string, string> _Query;
    private string _Body;

    static void Main(string[] args)
    {
      if (args.Length != 1)
      {
        Console.WriteLine("Usage: mono BXServiceStandIn.exe PORT");
        return;
      }
      StandIn standIn = new StandIn("http://127.0.0.1:" + int.Parse(args[0], CultureInfo.InvariantCulture) + "/");
      new Thread(standIn.AnswerDiscovery) { IsBackground = true }.Start();
      standIn.Run();
    }

    /// <summary>
    /// Starts the stand-in inside the calling process (the tests): it answers on a background
    /// thread until Stop. Discovery is answered only once AnswerDiscovery runs.
    /// </summary>
    public static StandIn Start(int port)
    {
      StandIn standIn = new StandIn("http://127.0.0.1:" + port + "/");
      new Thread(standIn.Run) { IsBackground = true }.Start();
      while (!standIn._Listener.IsListening)
      {
        Thread.Sleep(10);
      }
      return standIn;
    }

    public void Stop()
    {
      _Listener.Close();
    }

    private StandIn(string url)
    {
      _Url = url;
      D = new LMSDemoClient(new Uri(url), null, null, null, "en-US", null);
    }

    private void Run()
    {
      HttpListener listener = _Listener;
      listener.Prefixes.Add(_Url);
      listener.Start();
      Console.WriteLine("BXServiceStandIn listening on " + _Url);
      while (true)
      {
        HttpListenerContext context;
        try
        {
          context = listener.GetContext();
        }
        catch (Exception) when (!listener.IsListening)
        {
          return;
        }
        try
        {
          Answer(context);
        }
        catch (Exception ex)
        {
          // The connection is gone (the client left, or the listener answered the request itself).
          Console.WriteLine("{0} {1}: {2}", context.Request.HttpMethod, context.Request.Url.PathAndQuery, ex.Message);
        }
      }
    }

    /// <summary>
    /// Answers DiscoveryClient's datagram, sent to 127.0.0.1 at DiscoveryClient.DiscoveryPort,
    /// with this service's name and URL.
    /// </summary>
    public void AnswerDiscovery()
    {
      UdpClient udp;
      try
      {
        udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, DiscoveryClient.DiscoveryPort));
      }
      catch (SocketException ex)
      {
        Console.WriteLine("No discovery answers: " + ex.Message);
        return;
      }
      byte[] answer = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new DiscoveryClient.ServerInfo { ServerName = "BXServiceStandIn (" + Environment.MachineName + ")", Hostname = _Url }));
      while (true)
      {
        IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
        if (Encoding.UTF8.GetString(udp.Receive(ref sender)) == DiscoveryClient.DISCOVERY_REQUEST)
        {
          udp.Send(answer, answer.Length, sender);
        }
      }
    }

    private void Answer(HttpListenerContext context)
    {
      Stopwatch watch = Stopwatch.StartNew();
      HttpListenerRequest request = context.Request;
      _Query = new Dictionary<string, string>();
      foreach (string pair in request.Url.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
      {
        string[] nameValue = pair.Split(new[] { '=' }, 2);
        _Query[Uri.UnescapeDataString(nameValue[0])] = nameValue.Length > 1 ? Uri.UnescapeDataString(nameValue[1]) : string.Empty;
      }
      using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
      {
        _Body = reader.ReadToEnd();
      }
      R = new BLRequestContext
      {
        AccessToken = Header(request, BxServiceClientBase.HEADER_ACCESSTOKEN),
        ServiceContext = Header(request, BxServiceClientBase.HEADER_COMPANY),
        ContextUser = Header(request, BxServiceClientBase.HEADER_USERNAME),
        ContextPassword = Header(request, BxServiceClientBase.HEADER_PASSWORD)
      };
      string key = request.HttpMethod + " " + request.Url.AbsolutePath.Substring(1) + "?" + string.Join("&", _Query.Keys.OrderBy(k => k, StringComparer.Ordinal));

      int status = 200;
      object answer;
      try
      {
        answer = OwnAnswer(key, request);
        if (answer == NotFound)
        {
          answer = Answer(key);
        }
        if (answer == NotFound)
        {
          status = 404;
          answer = new { Message = "No HTTP resource was found that matches the request URI '" + request.Url + "'." };
        }
        else if (answer is AdminInfo)
        {
          SetVersion((AdminInfo)answer);
        }
      }
      catch (Exception ex)
      {
        status = 500;
        answer = new { Message = "An error has occurred.", ExceptionMessage = ex.Message, ExceptionType = ex.GetType().FullName };
      }

      byte[] content = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
      HttpListenerResponse response = context.Response;
      response.StatusCode = status;
      response.ContentType = "application/json; charset=utf-8";
      response.Headers[BxServiceClientBase.HEADER_EXECUTIONMILLIS] = watch.ElapsedMilliseconds.ToString(CultureInfo.InvariantCulture);
      response.ContentLength64 = content.Length;
      // A later request sent into a kept-alive connection of Mono's listener now and then got no
      // answer (ReceiveFailure), so each answer closes its connection.
      response.KeepAlive = false;
      response.OutputStream.Write(content, 0, content.Length);
      response.Close();
      Console.WriteLine("{0} {1} -> {2}, {3} bytes, {4} ms", request.HttpMethod, request.Url.PathAndQuery, status, content.Length, watch.ElapsedMilliseconds);
    }

    /// <summary>
    /// The requests of LMSClient that are no ILMSServices member: the device id and the
    /// connection tests of the config program, each answered as a StringValueClass.
    /// </summary>
    private object OwnAnswer(string key, HttpListenerRequest request)
    {
      switch (key)
      {
        case "GET " + BxServiceClientBase.CTR_DEVICEID + "?":
          // The id the client sends, else the address it calls from.
          string deviceID = Header(request, BxServiceClientBase.HEADER_DEVICEID);
          return V(string.IsNullOrEmpty(deviceID) ? request.RemoteEndPoint.Address.ToString() : deviceID);
        case "GET " + LMSClient.CTR_COMMON + "?dataSize":
          return V(new string('x', Q<int>("dataSize")));
        case "GET " + LMSClient.CTR_COMMON + "?itemCodeDummy":
          return V(BXMobileLMSClient.Demo.LMSDemoDB.Me.DB.Items.Select(i => i.ItemCode).FirstOrDefault());
        case "GET " + LMSClient.CTR_COMMON + "?warehouseDummy":
          return V(S.GetWarehouses(R, -1).Select(w => w.WarehouseCode).FirstOrDefault());
        case "GET " + LMSClient.CTR_COMMON + "?itemCode&itemDummy":
          return V(S.GetItem(R, Q<string>("itemCode")).ItemName);
        case "GET " + LMSClient.CTR_COMMON + "?branchId&salesOrderDummy":
          PagingResult orders = S.GetOpenSalesOrdersOrARReserveInvoices(R, 0, null, Util.NULL_Date, null, true, false, false, false, 0, Q<int>("branchId"), 0);
          return V(orders.SalesDocuments.Select(o => o.DocNum.ToString(CultureInfo.InvariantCulture)).FirstOrDefault());
      }
      return NotFound;
    }

    /// <summary>
    /// The service's version is the client's (MelneTor's assembly version), so AppLogic's check
    /// of major and minor passes.
    /// </summary>
    private static void SetVersion(AdminInfo adminInfo)
    {
      Version version = typeof(MelneTor.BLServicesFactory).Assembly.GetName().Version;
      adminInfo.ServerVersionMajor = version.Major;
      adminInfo.ServerVersionMinor = version.Minor;
      adminInfo.ServerVersionBuild = version.Build;
      adminInfo.ServerVersionRevision = version.Revision;
    }

    private static string Header(HttpListenerRequest request, string name)
    {
      string value = request.Headers[name];
      return value == null ? null : Uri.UnescapeDataString(value);
    }

    /// <summary>
    /// A query value as BxServiceClientBase writes it: invariant culture, dates as
    /// yyyy-MM-ddTHH:mm:ss, enums by name; an empty value is a null string.
    /// </summary>
    private T Q<T>(string name)
    {
      string text = _Query[name];
      Type type = typeof(T);
      if (type == typeof(string))
      {
        return (T)(object)(text.Length == 0 ? null : text);
      }
      if (type == typeof(DateTime))
      {
        return (T)(object)DateTime.ParseExact(text, "s", CultureInfo.InvariantCulture);
      }
      if (type.IsEnum)
      {
        return (T)Enum.Parse(type, text);
      }
      return (T)Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Doc entries that LMSClient joins with commas.
    /// </summary>
    private List<int> Ints(string name)
    {
      return _Query[name].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToList();
    }

    private T Body<T>()
    {
      return JsonConvert.DeserializeObject<T>(_Body);
    }

    /// <summary>
    /// User fields back from the form LMSClient.ConvertToUserFieldData sends them in.
    /// </summary>
    private static Dictionary<string, object> UF(List<UserFieldNamedParameter> userFieldData)
    {
      if (userFieldData == null)
      {
        return null;
      }
      return userFieldData.ToDictionary(f => f.Name, f => UserQueryNamedParameterUtil.DeserializeValue(new UserQueryNamedParameter { Name = f.Name, Type = f.Type ?? string.Empty, Value = f.Value }));
    }

    private static StringValueClass V(string value)
    {
      return new StringValueClass { Value = value };
    }
  }
}
