/*
 * Two handlers for the settings screen. WriteDatabase stores fourteen '#'-separated values in
 * Settings.ini beside the running assembly. ReadDatabase connects to a given SQL Server with a SQL
 * login and lists its databases as XML or JSON. Both report failures as text beginning with
 * "Error: " instead of throwing, and WriteDatabase answers "ok" on success.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;

using Newtonsoft.Json;

namespace BelvaVik
{
    public class DatabaseGetSetCLass
    {
        /// <summary>
        /// Data holds the settings '#'-separated in the order of GetSetting's columns; each is
        /// written to Settings.ini under the key that GlobalClass.ReadSetting reads.
        /// </summary>
        public string WriteDatabase(string Data)
        {
            // Each pair is section then key; row i takes the i-th '#' field of Data, so this order
            // must match the sender's order: eleven Sql keys, then three obj keys.
            string[][] keys = new string[][]
            {
                new string[] { "Sql", "server" }, new string[] { "Sql", "sa" }, new string[] { "Sql", "password" },
                new string[] { "Sql", "logodatabase" }, new string[] { "Sql", "logofirmadatabase" },
                new string[] { "Sql", "firma" }, new string[] { "Sql", "donem" },
                new string[] { "Sql", "firmano" }, new string[] { "Sql", "donemno" },
                new string[] { "Sql", "rstdatabase1" }, new string[] { "Sql", "rstdatabase2" },
                new string[] { "obj", "objflag" }, new string[] { "obj", "objuser" }, new string[] { "obj", "objpasword" }
            };
            try
            {
                string[] values = Data.Split('#');
                // Fewer than fourteen fields returns an error before anything is written; fields
                // past the fourteenth are ignored, and no value can contain '#'.
                if (values.Length < keys.Length) return "Error: " + keys.Length + " değer gerekli, " + values.Length + " geldi";

                inifile myIni = new inifile(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Settings.ini");
                // Each Write rereads and rewrites the whole file, so an exception part-way leaves
                // the earlier keys already saved.
                for (int i = 0; i < keys.Length; i++) myIni.Write(keys[i][0], keys[i][1], values[i]);
                return "ok";
            }
            catch (Exception ex)
            {
                return "Error: " + ex.Message;
            }
        }

        /// <summary>
        /// Data is server#user#password; returns the names of that server's databases in the
        /// DATA/Table layout of SqlQueryClass.
        /// </summary>
        public string ReadDatabase(string DataType, string Data)
        {
            string[] DataSplit = Data.Split('#');
            DataSet ds = new DataSet("DATA");
            try
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                builder.DataSource = DataSplit[0];
                builder.UserID = DataSplit[1];
                builder.Password = DataSplit[2];
                // No database is named in the builder, so the login's default database is used;
                // the adapter opens and closes the connection itself.
                using (SqlConnection mycon = new SqlConnection(builder.ConnectionString))
                {
                    new SqlDataAdapter("SELECT name FROM sys.databases", mycon).Fill(ds);
                }
            }
            catch (Exception ex)
            {
                return "Error: Sql Bağlantı Sağlanamadı: " + ex.Message;
            }

            // DataType is compared case-sensitively; any value other than "xml" or "json" gives
            // "".
            if (DataType.Equals("xml")) return ds.GetXml();
            if (DataType.Equals("json")) return "{\"DATA\":" + JsonConvert.SerializeObject(ds) + "}";
            return "";
        }
    }
}
