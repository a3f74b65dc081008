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
    /// Starts the SQL Server stand-in in this process with the ERP's and the side database's
    /// tables, points Settings.ini at it, and starts example/Host under Mono beside the tests'
    /// BelvaVik.dll, as the server program loads it. Settings.ini is put back as it was found.
    /// </summary>
    public class HostFixture : IDisposable
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string SettingsPath = Path.Combine(Dir, "Settings.ini");
        /// <summary>
        /// Field initializers run before the constructor body. This lets the port be chosen and the
        /// untouched Settings.ini be read before the constructor rewrites the file.
        /// </summary>
        public readonly int Port = FreePort();
        private readonly string original = File.ReadAllText(SettingsPath);
        private readonly string settings;
        private readonly Process host;
        private readonly SqlServer.TdsServer sql;
        private readonly string data = Path.Combine(Path.GetTempPath(), "belvavik-tests-" + Guid.NewGuid().ToString("N"));
        public readonly string SqlServerAddress;

        public HostFixture()
        {
            sql = new SqlServer.TdsServer(FreePort(), data);
            // Both scripts run before Start, so the tables exist before the host or any test
            // connects.
            sql.RunScript("LOGODB", Path.Combine(Dir, "LOGO.sql"));
            sql.RunScript("RDYSDB", Path.Combine(Dir, "Sql", "RDYS.sql"));
            sql.Start();
            SqlServerAddress = "127.0.0.1," + sql.Port;
            new inifile(SettingsPath).Write("Sql", "server", SqlServerAddress);
            // The snapshot is taken after the server address is written. RestoreSettings therefore
            // returns to this state, not to the original, and the address stays valid.
            settings = File.ReadAllText(SettingsPath);

            // Query.OpenDirect in the UnityObjects stub reads this variable. It is set before
            // Process.Start, so the child process inherits it along with the tests running in this
            // process.
            Environment.SetEnvironmentVariable("UNITYOBJECTS_SQL", "Server=" + SqlServerAddress + ";User ID=sa;Password=x");
            ProcessStartInfo start = new ProcessStartInfo("mono", "Host.exe " + Port) { WorkingDirectory = Dir, UseShellExecute = false, RedirectStandardOutput = true };
            // Makes Mono resolve file paths case-insensitively and accept backslashes.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            host = Process.Start(start);
            // Blocks until the host writes its first line, which serves as the sign that it is
            // listening before any test connects.
            host.StandardOutput.ReadLine();
        }

        public static int FreePort()
        {
            // Binding to port 0 lets the system pick a free port, which is read back and released
            // for the caller to use.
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
                // The handler runs on the socket's thread. It stores the answer and sets the event
                // that the test thread waits on.
                socket.OnMessage += (s, e) => { answer = e.Data; done.Set(); };
                socket.Connect();
                // The four fields are joined by "<>#<>" in a fixed order: job, data format, slip
                // type, payload. This is the same layout the other tests pass to
                // MainClass.GetData.
                socket.Send(islemTuru + "<>#<>" + dataTuru + "<>#<>" + fisTuru + "<>#<>" + data);
                // If there is no answer within 60 seconds, the assertion fails the calling test.
                Assert.True(done.WaitOne(TimeSpan.FromSeconds(60)), "no answer from the host");
            }
            return answer;
        }

        public void RestoreSettings()
        {
            File.WriteAllText(SettingsPath, settings);
        }

        /// <summary>Runs SQL straight on the named database of the stand-in and gives the first column of the first row.</summary>
        public object Scalar(string database, string sql)
        {
            using (System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection("Server=" + SqlServerAddress + ";Database=" + database + ";User ID=sa;Password=x"))
            using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(sql, con))
            {
                con.Open();
                return cmd.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException when the host has already exited, and that is
            // ignored so the rest of the cleanup still runs.
            try { host.Kill(); } catch (InvalidOperationException) { }
            sql.Stop();
            File.WriteAllText(SettingsPath, original);
            // An IOException while deleting the data folder is ignored, so cleanup does not fail
            // the run.
            try { Directory.Delete(data, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<HostFixture>
    {
    }
}
