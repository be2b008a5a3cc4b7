/*
 * Two background listeners let a tester on the network find and drive this client.
 * MobileTransponder answers every UDP datagram on its port with the descriptor serialized as XML.
 * MobileObserver accepts TCP connections one at a time, reads a whole request, runs it through the
 * supplied function and writes the response back on the same connection. Both start their thread
 * in the constructor and run until the process ends, because the threads are background threads.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Serialization;

namespace BXMobileTester
{
    /// <summary>
    /// Answers a tester's search: every datagram received on TransponderPort is answered with the
    /// client's descriptor as XML.
    /// </summary>
    public class MobileTransponder
    {
        public const int TransponderPort = 7776;
        private MobileClientDescriptor myDescriptor;

        public MobileTransponder(MobileClientDescriptor descriptor)
        {
            myDescriptor = descriptor;
            new Thread(Listen) { IsBackground = true }.Start();
        }

        private void Listen()
        {
            // The socket is bound inside the thread, so a port that is already in use fails there
            // and not in the constructor.
            var udp = new UdpClient(TransponderPort);
            var serializer = new XmlSerializer(typeof(MobileClientDescriptor));
            while (true)
            {
                var sender = new IPEndPoint(IPAddress.Any, 0);
                // The datagram's content is ignored; only the sender's endpoint is used, to
                // address the reply.
                udp.Receive(ref sender);
                var answer = new MemoryStream();
                serializer.Serialize(answer, myDescriptor);
                udp.Send(answer.ToArray(), (int)answer.Length, sender);
            }
        }
    }

    /// <summary>
    /// Takes tester commands on ObserverPort: each connection sends one BaseCommandRequest as XML
    /// and closes its sending side; the processor's BaseCommandResponse is written back as XML.
    /// </summary>
    public class MobileObserver
    {
        public const int ObserverPort = 7777;
        private Func<BaseCommandRequest, BaseCommandResponse> myProcessor;

        public MobileObserver(Func<BaseCommandRequest, BaseCommandResponse> processor)
        {
            myProcessor = processor;
            new Thread(Listen) { IsBackground = true }.Start();
        }

        private void Listen()
        {
            var listener = new TcpListener(IPAddress.Any, ObserverPort);
            var requestSerializer = new XmlSerializer(typeof(BaseCommandRequest));
            var responseSerializer = new XmlSerializer(typeof(BaseCommandResponse));
            listener.Start();
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    // ReadToEnd returns only when the tester closes its sending side, and that is
                    // what ends the request.
                    string text = new StreamReader(stream).ReadToEnd();
                    var request = (BaseCommandRequest)requestSerializer.Deserialize(new StringReader(text));
                    var writer = new StreamWriter(stream);
                    // Connections are served one after another on this single thread, so a slow
                    // processor delays the next tester command.
                    responseSerializer.Serialize(writer, myProcessor(request));
                    writer.Flush();
                }
            }
        }
    }
}
