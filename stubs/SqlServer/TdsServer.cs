// Stand-in for Microsoft SQL Server, which cannot be had here. It speaks enough TDS 7.4 on
// 127.0.0.1 for System.Data.SqlClient (prelogin without encryption, Login7 for any user, SQL
// batches, RPC sp_executesql, result sets, row counts and errors) and hands every statement on to
// SQLite through Mono.Data.Sqlite: one SQLite file per database name in a data folder, every one
// attached to each connection, the login's own database as main.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServer
{
    public class TdsServer
    {
        private readonly TcpListener listener;
        private readonly string dataFolder;

        public TdsServer(int port, string dataFolder)
        {
            this.dataFolder = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(this.dataFolder);
            DatabasePath("master", true);
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        /// <summary>The file of a database by its name (any case); null when it does not exist and create is false.</summary>
        public string DatabasePath(string name, bool create)
        {
            string found = Directory.GetFiles(dataFolder, "*.db").FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).Equals(name, StringComparison.OrdinalIgnoreCase));
            if (found != null || !create) return found;
            string path = Path.Combine(dataFolder, name + ".db");
            SqliteConnection.CreateFile(path);
            return path;
        }

        /// <summary>Runs a .sql file, in batches between GO lines, into the named database (made when missing).</summary>
        public void RunScript(string database, string scriptPath)
        {
            DatabasePath(database, true);
            using (Session session = new Session(this, database))
            {
                foreach (string batch in Regex.Split(File.ReadAllText(scriptPath), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    foreach (Session.Result result in session.Execute(batch, new List<KeyValuePair<string, object>>()))
                    {
                        if (result.Error != null) throw new InvalidOperationException(scriptPath + ": " + result.Error);
                    }
                }
            }
        }

        private void Serve(TcpClient client)
        {
            Session session = null;
            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    byte type;
                    byte[] message;
                    while ((message = ReadMessage(stream, out type)) != null)
                    {
                        TokenWriter reply = new TokenWriter();
                        if (type == 0x12) PreloginReply(reply);
                        else if (type == 0x10) session = Login(message, reply);
                        else if (type == 0x01) session.Batch(Encoding.Unicode.GetString(message, HeadersLength(message), message.Length - HeadersLength(message)), reply);
                        else if (type == 0x03) session.Rpc(new TdsReader(message, HeadersLength(message)), reply);
                        else if (type == 0x06) reply.Done(0x20, 0, 0);
                        else reply.Error(0, "TDS paketi desteklenmiyor: " + type, 0x02);
                        WriteMessage(stream, reply.ToArray());
                    }
                }
            }
            catch (Exception)
            {
                // A connection that breaks or sends what the stand-in cannot read is dropped.
            }
            finally
            {
                if (session != null) session.Dispose();
            }
        }

        private static int HeadersLength(byte[] message)
        {
            return message.Length >= 4 ? BitConverter.ToInt32(message, 0) : 0;
        }

        private static byte[] ReadMessage(Stream stream, out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadExactly(stream, header, 8)) return null;
                type = header[0];
                byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadExactly(stream, body, body.Length)) return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        private static bool ReadExactly(Stream stream, byte[] buffer, int count)
        {
            int read = 0, n;
            while (read < count && (n = stream.Read(buffer, read, count - read)) > 0) read += n;
            return read == count;
        }

        private static void WriteMessage(Stream stream, byte[] body)
        {
            const int size = 4096 - 8;
            byte packetId = 1;
            for (int offset = 0; offset < body.Length || offset == 0; offset += size)
            {
                int length = Math.Min(size, body.Length - offset);
                bool last = offset + length >= body.Length;
                byte[] header = { 0x04, (byte)(last ? 0x01 : 0x00), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packetId++, 0 };
                stream.Write(header, 0, 8);
                stream.Write(body, offset, length);
                if (last) break;
            }
            stream.Flush();
        }

        /// <summary>VERSION, ENCRYPTION (not supported), INSTOPT, THREADID and MARS (off).</summary>
        private static void PreloginReply(TokenWriter reply)
        {
            // The encryption option is always 2 (not supported), so the connection stays
            // unencrypted, whereas SQL Server can offer and require TLS here.
            byte[][] options = { new byte[] { 12, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                reply.Bytes((byte)i, (byte)(offset >> 8), (byte)offset, (byte)(options[i].Length >> 8), (byte)options[i].Length);
                offset += options[i].Length;
            }
            reply.Bytes(0xFF);
            foreach (byte[] option in options) reply.Bytes(option);
        }

        private Session Login(byte[] login, TokenWriter reply)
        {
            // Any user name and password are accepted, unlike SQL Server, which checks the login
            // and refuses one that does not match.
            int offset = BitConverter.ToUInt16(login, 68), length = BitConverter.ToUInt16(login, 70);
            string database = length == 0 ? "master" : Encoding.Unicode.GetString(login, offset, length * 2);
            if (DatabasePath(database, false) == null)
            {
                reply.Error(4060, "Cannot open database \"" + database + "\" requested by the login. The login failed.", 0x02);
                return null;
            }
            Session session = new Session(this, database);
            reply.EnvChange(1, Encoding.Unicode.GetBytes(database), true);
            reply.EnvChange(7, new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }, false);
            // The packet size is always announced as 4096, whatever the login asked for, whereas
            // SQL Server grants the size the client requests within its limits.
            reply.EnvChange(4, Encoding.Unicode.GetBytes("4096"), true);
            byte[] program = Encoding.Unicode.GetBytes("SqlServer stand-in");
            reply.Bytes(0xAD).UShort(1 + 4 + 1 + program.Length + 4).Bytes(1, 0x74, 0x00, 0x00, 0x04, (byte)(program.Length / 2)).Bytes(program).Bytes(12, 0, 0, 0);
            reply.Done(0, 0, 0);
            return session;
        }

        /// <summary>One client's SQLite connection: its own database as main, every other one attached.</summary>
        public class Session : IDisposable
        {
            public class Result
            {
                public List<string> Names = new List<string>();
                public List<object[]> Rows;
                public int RowCount = -1;
                public string Error;
            }

            private readonly SqliteConnection connection;
            private readonly string database;

            public Session(TdsServer server, string database)
            {
                this.database = database;
                connection = new SqliteConnection("Data Source=" + server.DatabasePath(database, false) + ";Version=3;Default Timeout=30");
                connection.Open();
                List<string> names = new List<string> { database };
                foreach (string file in Directory.GetFiles(server.dataFolder, "*.db"))
                {
                    string name = Path.GetFileNameWithoutExtension(file);
                    if (name.Equals(database, StringComparison.OrdinalIgnoreCase)) continue;
                    Run("ATTACH DATABASE @file AS [" + name + "]", "@file", file);
                    names.Add(name);
                }
                Run("CREATE TEMP TABLE sysdatabases (name TEXT)");
                foreach (string name in names) Run("INSERT INTO temp.sysdatabases VALUES (@name)", "@name", name);
            }

            private void Run(string sql, params object[] nameValue)
            {
                using (SqliteCommand command = new SqliteCommand(sql, connection))
                {
                    for (int i = 0; i + 1 < nameValue.Length; i += 2) command.Parameters.Add(new SqliteParameter((string)nameValue[i], nameValue[i + 1]));
                    command.ExecuteNonQuery();
                }
            }

            /// <summary>Runs each statement of the batch in turn, up to the first that fails.</summary>
            public List<Result> Execute(string batch, List<KeyValuePair<string, object>> parameters)
            {
                List<Result> results = new List<Result>();
                foreach (string statement in SqlTranslator.Split(batch))
                {
                    if (SqlTranslator.IsIgnored(statement)) continue;
                    Result result = new Result();
                    results.Add(result);
                    try
                    {
                        using (SqliteCommand command = new SqliteCommand(SqlTranslator.Translate(statement, database), connection))
                        {
                            foreach (KeyValuePair<string, object> p in parameters)
                            {
                                if (Regex.IsMatch(statement, Regex.Escape(p.Key) + @"\b", RegexOptions.IgnoreCase)) command.Parameters.Add(new SqliteParameter(p.Key, ToSqlite(p.Value)));
                            }
                            using (SqliteDataReader reader = command.ExecuteReader())
                            {
                                if (reader.FieldCount == 0)
                                {
                                    result.RowCount = reader.RecordsAffected;
                                    continue;
                                }
                                for (int i = 0; i < reader.FieldCount; i++) result.Names.Add(reader.GetName(i));
                                result.Rows = new List<object[]>();
                                while (reader.Read())
                                {
                                    object[] row = new object[reader.FieldCount];
                                    for (int i = 0; i < row.Length; i++) row[i] = Value(reader, i);
                                    result.Rows.Add(row);
                                }
                            }
                        }
                    }
                    catch (SqliteException ex)
                    {
                        result.Error = ex.Message;
                        break;
                    }
                }
                return results;
            }

            private static object ToSqlite(object value)
            {
                if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                // A decimal is handed to SQLite as a double, so digits beyond double precision can
                // be lost, unlike SQL Server's exact decimal storage.
                if (value is decimal) return (double)(decimal)value;
                return value ?? DBNull.Value;
            }

            private static object Value(SqliteDataReader reader, int i)
            {
                try
                {
                    object value = reader.GetValue(i);
                    if (value is int || value is short || value is byte || value is bool) return Convert.ToInt64(value);
                    if (value is float || value is decimal) return Convert.ToDouble(value);
                    return value;
                }
                catch (FormatException)
                {
                    return reader.GetString(i);
                }
                catch (InvalidCastException)
                {
                    return reader.GetString(i);
                }
            }

            public void Batch(string sql, TokenWriter reply)
            {
                Write(Execute(sql, new List<KeyValuePair<string, object>>()), reply, false);
            }

            /// <summary>sp_executesql: the statement, its declaration, then the named values.</summary>
            public void Rpc(TdsReader request, TokenWriter reply)
            {
                ushort nameLength = request.UShort();
                string procedure = nameLength == 0xFFFF ? request.UShort().ToString() : request.Text(nameLength);
                request.UShort();
                List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
                while (!request.End) parameters.Add(request.Parameter());
                // Only sp_executesql runs (procedure ID 10 or its name); SQL Server runs any
                // stored procedure it holds.
                if (procedure != "10" && !procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    reply.Error(2812, "Could not find stored procedure '" + procedure + "'.", 0x02);
                    return;
                }
                // The declaration string in parameters[1] is skipped, so names and types are never
                // checked against it; SQL Server rejects a passed value whose name is not declared
                // there.
                Write(Execute((string)parameters[0].Value, parameters.Skip(2).ToList()), reply, true);
            }

            private static void Write(List<Result> results, TokenWriter reply, bool inProcedure)
            {
                byte done = inProcedure ? (byte)0xFF : (byte)0xFD;
                bool failed = false;
                foreach (Result result in results)
                {
                    if (result.Error != null)
                    {
                        // Every SQLite failure is reported as error 50000 with SQLite's own
                        // message, not the specific number and text SQL Server would send.
                        reply.Error(50000, result.Error, 0);
                        reply.Done(0x02, 0, 0, inProcedure ? (byte)0xFE : (byte)0xFD);
                        failed = true;
                        break;
                    }
                    if (result.Rows != null)
                    {
                        reply.Results(result.Names, result.Rows);
                        reply.Done(0x11, 0xC1, result.Rows.Count, done);
                    }
                    else
                    {
                        reply.Done(0x11, 0xC5, result.RowCount, done);
                    }
                }
                if (failed) return;
                if (inProcedure)
                {
                    reply.Bytes(0x79).Bytes(BitConverter.GetBytes(0));
                    reply.Done(0, 0, 0, 0xFE);
                }
                else
                {
                    reply.Done(0, 0, 0);
                }
            }

            public void Dispose()
            {
                connection.Dispose();
            }
        }
    }
}
