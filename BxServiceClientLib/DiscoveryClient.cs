namespace BxServiceClientLib
{
  using System;
  using System.Collections.Generic;
  using System.Configuration;
  using System.Globalization;
  using System.Net;
  using System.Net.Sockets;
  using System.Text;
  using Newtonsoft.Json;

  /// <summary>
  /// Finds services on the network: sends DISCOVERY_REQUEST as one UDP datagram to
  /// DiscoveryAddress:DiscoveryPort and collects, for DiscoveryWaitMillis, the answers, each a
  /// ServerInfo in JSON. The address comes from the application setting "DiscoveryAddress"
  /// (default 127.0.0.1, this machine only; a broadcast address such as 255.255.255.255 asks the
  /// whole network), the port from "DiscoveryPort".
  /// </summary>
  public class DiscoveryClient
  {
    public const string DISCOVERY_REQUEST = "BXSERVICE_DISCOVER";

    public static string DiscoveryAddress = ConfigurationManager.AppSettings["DiscoveryAddress"] ?? "127.0.0.1";
    public static int DiscoveryPort = int.Parse(ConfigurationManager.AppSettings["DiscoveryPort"] ?? "15150", CultureInfo.InvariantCulture);
    public static int DiscoveryWaitMillis = 2000;

    public class ServerInfo
    {
      /// <summary>
      /// Name to show for the service.
      /// </summary>
      public string ServerName { get; set; }
      /// <summary>
      /// The service's URL; when it holds "address URL", the part after the space is the URL.
      /// </summary>
      public string Hostname { get; set; }
    }

    /// <summary>
    /// Every service that answered in time, once each; an empty list when none did.
    /// </summary>
    public List<ServerInfo> DiscoverServers()
    {
      List<ServerInfo> servers = new List<ServerInfo>();
      using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
      {
        udp.EnableBroadcast = true;
        byte[] request = Encoding.UTF8.GetBytes(DISCOVERY_REQUEST);
        udp.Send(request, request.Length, DiscoveryAddress, DiscoveryPort);

        DateTime until = DateTime.Now.AddMilliseconds(DiscoveryWaitMillis);
        while (DateTime.Now < until)
        {
          udp.Client.ReceiveTimeout = Math.Max(1, (int)(until - DateTime.Now).TotalMilliseconds);
          IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
          byte[] answer;
          try
          {
            answer = udp.Receive(ref sender);
          }
          catch (SocketException)
          {
            // Time is up, or nothing listens at the address.
            break;
          }
          ServerInfo server = JsonConvert.DeserializeObject<ServerInfo>(Encoding.UTF8.GetString(answer));
          if (server != null && !servers.Exists(s => s.Hostname == server.Hostname))
          {
            servers.Add(server);
          }
        }
      }
      return servers;
    }
  }
}
