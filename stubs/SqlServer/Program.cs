// The SQL Server stand-in's command line: see TdsServer.cs.
using System;
using System.Threading;

namespace SqlServer
{
    public static class Program
    {
        /// <summary>
        /// SqlServer.exe PORT DATAFOLDER [DATABASE=script.sql ...]: each script runs into its
        /// database when that database does not exist yet.
        /// </summary>
        public static void Main(string[] args)
        {
            TdsServer server = new TdsServer(int.Parse(args[0]), args[1]);
            for (int i = 2; i < args.Length; i++)
            {
                string[] parts = args[i].Split(new[] { '=' }, 2);
                if (server.DatabasePath(parts[0], false) == null) server.RunScript(parts[0], parts[1]);
            }
            server.Start();
            Console.WriteLine("SqlServer 127.0.0.1," + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
