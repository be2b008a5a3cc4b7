namespace BxServiceClientLib
{
  using System;
  using System.Diagnostics;
  using System.Globalization;
  using System.IO;
  using System.Net;
  using System.Text;
  using BLServicesBaseInterfaces;
  using BxServiceClientLib.JSON;
  using Newtonsoft.Json;

  /// <summary>
  /// Base of the service clients: sends GET, POST and PUT requests for routes relative to the
  /// service URL, with the client's identity in the request headers and JSON bodies both ways.
  /// An error answer of the service is raised as BLRException carrying the service's text.
  /// </summary>
  public class BxServiceClientBase
  {
    #region Header Names
    public const string HEADER_ACCESSTOKEN = "AccessToken";
    public const string HEADER_COMPANY = "Company";
    public const string HEADER_USERNAME = "UserName";
    public const string HEADER_PASSWORD = "Password";
    public const string HEADER_LANGUAGE = "Accept-Language";
    public const string HEADER_DEVICEID = "DeviceID";
    public const string HEADER_PROCESSID = "ProcessID";
    public const string HEADER_PROCESSUSER = "ProcessUser";
    /// <summary>
    /// Answer header in which the service reports its own time for the request, in milliseconds.
    /// </summary>
    public const string HEADER_EXECUTIONMILLIS = "ExecutionMillis";
    #endregion

    /// <summary>
    /// Route on which the service tells the device id it knows this client by.
    /// </summary>
    public const string CTR_DEVICEID = "bxservicedeviceid/";

    private readonly string _ServiceURL;
    private readonly string _AccessToken;
    private readonly string _Company;
    private readonly string _UserName;
    private readonly string _Password;
    private readonly string _IsoLanguage;
    private readonly string _DeviceID;
    private readonly string _ProcessID;
    private readonly string _ProcessUser;

    /// <summary>
    /// Request timeout in milliseconds; HttpWebRequest's own default until SetTimeout is called.
    /// </summary>
    private int _TimeoutMillis = 100000;

    /// <summary>
    /// When set, each request writes one line (verb, URL, status, bytes and time) to it.
    /// </summary>
    public Action<string> DiagnosticLoggerMethod { get; set; }

    #region Construction
    public BxServiceClientBase(Uri serviceURL, string accessToken, string company, string username, string password,
      string isoLanguage, string deviceID, string processID, string processUser)
    {
      // Routes are appended to the URL, so it always ends with one slash.
      _ServiceURL = serviceURL.ToString().TrimEnd('/') + "/";
      _AccessToken = accessToken;
      _Company = company;
      _UserName = username;
      _Password = password;
      _IsoLanguage = isoLanguage;
      _DeviceID = deviceID;
      _ProcessID = processID;
      _ProcessUser = processUser;
    }

    public BxServiceClientBase(Uri serviceURL, string company, string username, string password, string isoLanguage, string deviceID)
      : this(serviceURL, null, company, username, password, isoLanguage, deviceID, null, null)
    {
    }
    #endregion

    /// <summary>
    /// Timeout of each later request, in seconds.
    /// </summary>
    public void SetTimeout(int timeoutInSecs)
    {
      _TimeoutMillis = timeoutInSecs * 1000;
    }

    /// <summary>
    /// The device id the service knows this client by.
    /// </summary>
    public string GetDeviceID()
    {
      return Get<StringValueClass>(CTR_DEVICEID).Value;
    }

    #region Requests
    protected T Get<T>(string route)
    {
      return Send<T>("GET", route, null);
    }

    protected T Post<T>(string route, object data)
    {
      return Send<T>("POST", route, data);
    }

    protected T Put<T>(string route, object data)
    {
      return Send<T>("PUT", route, data);
    }

    /// <summary>
    /// Builds "?name1=value1&amp;name2=value2" from name, value pairs. Values are written in the
    /// invariant culture (dates as yyyy-MM-ddTHH:mm:ss, enums by name, null as empty) and escaped.
    /// </summary>
    protected string CreateQueryParameters(params object[] nameValuePairs)
    {
      StringBuilder query = new StringBuilder();
      for (int i = 0; i + 1 < nameValuePairs.Length; i += 2)
      {
        object value = nameValuePairs[i + 1];
        string text = value is DateTime ? ((DateTime)value).ToString("s", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
        query.Append(i == 0 ? "?" : "&");
        query.Append(Uri.EscapeDataString(Convert.ToString(nameValuePairs[i], CultureInfo.InvariantCulture)));
        query.Append("=");
        query.Append(Uri.EscapeDataString(text ?? string.Empty));
      }
      return query.ToString();
    }

    /// <summary>
    /// Sends one request and measures it: bytes of the answer, total milliseconds, bytes per
    /// second, the service's own time (ExecutionMillis header) and the answer's text value.
    /// </summary>
    protected bool TestSpeed(string method, string route, out int bytes, out int milliSecs, out int bytesPerSec, out int serverMilliSecs, out string response)
    {
      Stopwatch watch = Stopwatch.StartNew();
      string body;
      using (HttpWebResponse webResponse = GetResponse(method, route, null))
      {
        body = ReadBody(webResponse);
        int.TryParse(webResponse.Headers[HEADER_EXECUTIONMILLIS], NumberStyles.Integer, CultureInfo.InvariantCulture, out serverMilliSecs);
      }
      watch.Stop();

      bytes = Encoding.UTF8.GetByteCount(body);
      milliSecs = (int)watch.ElapsedMilliseconds;
      bytesPerSec = (int)(bytes * 1000L / Math.Max(1, milliSecs));
      StringValueClass value = JsonConvert.DeserializeObject<StringValueClass>(body);
      response = value == null ? null : value.Value;
      Log(method, route, body.Length, milliSecs);
      return true;
    }

    private T Send<T>(string method, string route, object data)
    {
      Stopwatch watch = Stopwatch.StartNew();
      string body;
      using (HttpWebResponse webResponse = GetResponse(method, route, data == null ? null : JsonConvert.SerializeObject(data)))
      {
        body = ReadBody(webResponse);
      }
      Log(method, route, body.Length, (int)watch.ElapsedMilliseconds);
      return JsonConvert.DeserializeObject<T>(body);
    }

    private HttpWebResponse GetResponse(string method, string route, string json)
    {
      HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_ServiceURL + route);
      request.Method = method;
      request.Timeout = _TimeoutMillis;
      request.ReadWriteTimeout = _TimeoutMillis;
      request.Accept = "application/json";
      SetHeader(request, HEADER_ACCESSTOKEN, _AccessToken);
      SetHeader(request, HEADER_COMPANY, _Company);
      SetHeader(request, HEADER_USERNAME, _UserName);
      SetHeader(request, HEADER_PASSWORD, _Password);
      SetHeader(request, HEADER_LANGUAGE, _IsoLanguage);
      SetHeader(request, HEADER_DEVICEID, _DeviceID);
      SetHeader(request, HEADER_PROCESSID, _ProcessID);
      SetHeader(request, HEADER_PROCESSUSER, _ProcessUser);

      if (json != null)
      {
        byte[] content = Encoding.UTF8.GetBytes(json);
        request.ContentType = "application/json; charset=utf-8";
        request.ContentLength = content.Length;
        using (Stream stream = request.GetRequestStream())
        {
          stream.Write(content, 0, content.Length);
        }
      }
      else if (method != "GET")
      {
        request.ContentLength = 0;
      }

      try
      {
        return (HttpWebResponse)request.GetResponse();
      }
      catch (WebException ex)
      {
        // An answer with an error status carries the service's error text; without an answer
        // (no connection, timeout) the WebException itself goes to the caller.
        HttpWebResponse errorResponse = ex.Response as HttpWebResponse;
        if (errorResponse == null)
        {
          throw;
        }
        string errorText;
        using (errorResponse)
        {
          errorText = ReadBody(errorResponse);
        }
        Log(method, route, errorText.Length, -1);
        throw new BLRException(new BLResponseInfo
        {
          IsError = true,
          ErrorCode = ((int)errorResponse.StatusCode).ToString(CultureInfo.InvariantCulture),
          ErrorText = string.IsNullOrEmpty(errorText) ? ex.Message : errorText,
          Operation = method + " " + route
        });
      }
    }

    private static void SetHeader(HttpWebRequest request, string name, string value)
    {
      if (value == null)
      {
        return;
      }
      // Header values must be ASCII, so other characters travel escaped.
      request.Headers[name] = Uri.EscapeDataString(value);
    }

    private static string ReadBody(HttpWebResponse webResponse)
    {
      using (StreamReader reader = new StreamReader(webResponse.GetResponseStream(), Encoding.UTF8))
      {
        return reader.ReadToEnd();
      }
    }

    private void Log(string method, string route, int length, int milliSecs)
    {
      if (DiagnosticLoggerMethod != null)
      {
        DiagnosticLoggerMethod(string.Format(CultureInfo.InvariantCulture, "{0} {1}{2}: {3} chars, {4} ms", method, _ServiceURL, route, length, milliSecs));
      }
    }
    #endregion
  }
}
