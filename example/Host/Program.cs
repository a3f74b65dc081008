using System;
using System.Threading;
using BelvaVik;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Host
{
    /// <summary>
    /// The server's part, short: each text message that arrives over the WebSocket goes to
    /// MainClass.GetData, and its answer goes back to the sender.
    /// </summary>
    public class Program
    {
        public class GetDataBehavior : WebSocketBehavior
        {
            protected override void OnMessage(MessageEventArgs e)
            {
                Send(new MainClass().GetData(e.Data));
            }
        }

        public static WebSocketServer Start(int port)
        {
            WebSocketServer server = new WebSocketServer(System.Net.IPAddress.Loopback, port);
            server.AddWebSocketService<GetDataBehavior>("/");
            server.Start();
            return server;
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8181;
            Start(port);
            Console.WriteLine("ws://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
