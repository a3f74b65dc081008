using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace BelvaVik.Tests
{
    /// <summary>
    /// Starts example/Host under Mono beside the tests' BelvaVik.dll, as the server program loads
    /// it, and keeps Settings.ini as it was found.
    /// </summary>
    public class HostFixture : IDisposable
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string SettingsPath = Path.Combine(Dir, "Settings.ini");
        public readonly int Port = FreePort();
        private readonly string settings = File.ReadAllText(SettingsPath);
        private readonly Process host;

        public HostFixture()
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "Host.exe " + Port) { WorkingDirectory = Dir, UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            host = Process.Start(start);
            host.StandardOutput.ReadLine();
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Sends one request to the running host and gives its answer.</summary>
        public string Ask(string islemTuru, string dataTuru, string fisTuru, string data)
        {
            string answer = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            using (WebSocketSharp.WebSocket socket = new WebSocketSharp.WebSocket("ws://127.0.0.1:" + Port + "/"))
            {
                socket.OnMessage += (s, e) => { answer = e.Data; done.Set(); };
                socket.Connect();
                socket.Send(islemTuru + "<>#<>" + dataTuru + "<>#<>" + fisTuru + "<>#<>" + data);
                Assert.True(done.WaitOne(TimeSpan.FromSeconds(60)), "no answer from the host");
            }
            return answer;
        }

        public void RestoreSettings()
        {
            File.WriteAllText(SettingsPath, settings);
        }

        public void Dispose()
        {
            RestoreSettings();
            try { host.Kill(); } catch (InvalidOperationException) { }
        }
    }

    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<HostFixture>
    {
    }
}
