/*
 * Holds process-wide settings loaded from Settings.ini beside the executable, turns a license
 * number and start date into a status label and code, and sends encrypted queries to a web API. A
 * separate logger appends text files under a Log folder next to the assembly. ReadSetting must run
 * before the Sql and obj fields hold anything but empty strings, and apiurl_value must be set
 * before apiReadWrite does anything but return an error. The static fields are shared by every
 * caller with no locking. Every method catches its own exceptions, so failures show up as empty
 * values, silent returns or an ApiError string rather than throws.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Data.SqlClient;
using System.Reflection;
using WebSocket4Net;
using WSError = SuperSocket.ClientEngine.ErrorEventArgs;
using SolretorCryptLibrary;
using Newtonsoft.Json.Linq;
using static SolretorCryptLibrary.SirelemeClass;


namespace BelvaVik
{
    public class GlobalClass
    {
        /// <summary>
        /// Base address of the web API; apiReadWrite appends its route to this and refuses to run
        /// while it is empty.
        /// </summary>
        public static string apiurl_value="";
        public static string musteriverginumarasi { get; set; }
        public static string SqlServer = "";
        public static string SqlUser = "";
        public static string SqlPassword = "";
        public static string LogoDatabase = "";
        public static string LogoFirmaDatabase = "";
        public static string Firma = "";
        public static string Donem = "";
        public static string FirmaNo = "";
        public static string DonemNo = "";
        public static string SolretorDatabase1 = "";
        public static string SolretorDatabase2 = "";
        public static string ObjectFlag = "";
        public static string ObjectUser = "";
        public static string ObjectPassword = "";


        /// <summary>
        /// Directory of the executing assembly, or an empty string if resolving it throws.
        /// </summary>
        public static string ApplicationPath()
        {
            string appPath = "";
            try
            {
                appPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            }
            catch (Exception)
            {
                appPath = "";
            }
            return appPath;
        }
        public static void ReadSetting()
        {
            try
            {
                // If any read throws, the catch just returns, so the fields after it keep their
                // previous values.
                inifile sqlIniFile = new inifile(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Settings.ini");
                SqlServer = sqlIniFile.Read("Sql", "server");
                SqlUser = sqlIniFile.Read("Sql", "sa");
                SqlPassword = sqlIniFile.Read("Sql", "password");
                LogoDatabase = sqlIniFile.Read("Sql", "logodatabase");
                LogoFirmaDatabase = sqlIniFile.Read("Sql", "logofirmadatabase");
                Firma = sqlIniFile.Read("Sql", "firma");
                Donem = sqlIniFile.Read("Sql", "donem");
                FirmaNo = sqlIniFile.Read("Sql", "firmano");
                DonemNo = sqlIniFile.Read("Sql", "donemno");
                SolretorDatabase1 = sqlIniFile.Read("Sql", "rstdatabase1");
                SolretorDatabase2 = sqlIniFile.Read("Sql", "rstdatabase2");
                ObjectFlag = sqlIniFile.Read("obj", "objflag");
                ObjectUser = sqlIniFile.Read("obj", "objuser");
                ObjectPassword = sqlIniFile.Read("obj", "objpasword");
            }
            catch (Exception)
            {
                return;
            }

        }

        
        /// <summary>
        /// Returns {label, code, "0"}; index 2 is never changed, and a license number outside the
        /// handled values leaves the defaults {"", "0", "0"}.
        /// </summary>
        public static string[] lisansayarla(string lisans,string tarih)
        {
            string[] lisansbilgi = new string[3] {"","0","0" };
            int musterilisansno = 0;
            DateTime SonTarih = DateTime.Now;


            // Unparseable input falls back silently: the license number stays 0, which matches no
            // branch, and the start date stays the current moment.
            try { musterilisansno = Int32.Parse(lisans); }
            catch { }
            try { SonTarih = Convert.ToDateTime(tarih); }
            catch { }

            // Codes 10000, -10000 and 10001 pick fixed states; only values from 2 to 9999 are
            // treated as demo day counts.
            if (musterilisansno == 10000)
            {
                lisansbilgi[0] = "Lisanslı";
                lisansbilgi[1] = "lisansli";
            }
            else if (musterilisansno == -10000)
            {
                lisansbilgi[0] = "Kapalı";
                lisansbilgi[1] = "kapali";
            }

            else if (musterilisansno == 10001)
            {
                lisansbilgi[0] = "Bayi Seti";
                lisansbilgi[1] = "Bayi Seti";
            }
            else if (musterilisansno > 1 && musterilisansno < 10000)
            {
                // Expiry is the start date plus the license number in days, pinned to 23:59:59,
                // and is compared with today at 23:59:59, so the difference is a whole number of
                // days. Example: a start 40 days ago with license 30 gives SonGun -10, the "10 Gün
                // Önce Doldu" label with the sign removed, and code suredoldu. A start today with
                // license 30 gives 30 and code demo.
                DateTime MsSqlGun = Convert.ToDateTime(SonTarih.AddDays(musterilisansno).Day.ToString("00") + "." + SonTarih.AddDays(musterilisansno).Month.ToString("00") + "." + SonTarih.AddDays(musterilisansno).Year + " 23:59:59");
                DateTime Today = Convert.ToDateTime(DateTime.Now.Day.ToString("00") + "." + DateTime.Now.Month.ToString("00") + "." + DateTime.Now.Year + " 23:59:59");
                int SonGun = (int)(MsSqlGun - Today).TotalDays;

                // Zero means the demo ends today, and that day is already reported as expired.
                if (SonGun == 0)
                {
                    lisansbilgi[0] = "Demo Süresi Doldu";
                    lisansbilgi[1] = "suredoldu";
                }

                if (SonGun > 0)
                {
                    lisansbilgi[0] = "Demo: " + SonGun.ToString() + " Gün Kaldı";
                    lisansbilgi[1] = "demo";
                }

                if (SonGun < 0)
                {
                    lisansbilgi[0] = "Demo: " + SonGun.ToString().Replace("-", "") + " Gün Önce Doldu";
                    lisansbilgi[1] = "suredoldu";
                }
            }
            return lisansbilgi;
        }
        public static string apiReadWrite(string query)
        {
            string result = "";
            // Errors are returned as strings starting with ApiError- instead of being thrown, so
            // callers must check for that prefix.
            if (apiurl_value.Equals("")) return "ApiError- Url Gerekli";

            try
            {
                // The query is encrypted to a hex string and posted as a form body with an empty
                // field name.
                string ApiData = SirelemeClass.Sifrele(query, "ENCRYPTION_KEY_PLACEHOLDER", SirelemeClass.Algorithm.RijndaelManaged, SirelemeClass.EncodingType.HexString);
                string webApiAddress = apiurl_value;
                WebClient webClient = new WebClient();
                System.Net.ServicePointManager.Expect100Continue = true;
                // These ServicePointManager settings are process-wide and also affect later
                // connections made elsewhere in the process.
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                webClient.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                webClient.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                string postData = "=" + ApiData;
                string returnvalue = webClient.UploadString(webApiAddress + "/api/SolretorRestApi", "POST", postData);

                // Surrounding double quotes are trimmed from the response before it is decrypted.
                returnvalue = returnvalue.Trim('\"');
                result = SolretorCryptLibrary.SirelemeClass.Sifrecoz(returnvalue, "ENCRYPTION_KEY_PLACEHOLDER", SirelemeClass.Algorithm.RijndaelManaged, SirelemeClass.EncodingType.HexString);

                // Any decrypted reply shorter than 500 characters is treated as a failure, and its
                // content is discarded.
                if (result.Length < 500)
                {
                    return "ApiError-";
                }

            }
            catch (Exception err)
            {
                return "ApiError- " + err.ToString();
            }
            return result;
        }
    }
    /// <summary>
    /// Appends diagnostic text to files in a Log folder beside the assembly and creates the folder
    /// on demand. Every write swallows its exceptions, so logging never throws to the caller.
    /// </summary>
    public class LogCLass
    {
        public string ApplicationPath()
        {
            string appPath = "";
            try
            {
                appPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            }
            catch (Exception)
            {
                appPath = "";
            }
            return appPath;
        }
        public void Log(string header, string message)
        {
            try
            {
                if (!Directory.Exists(ApplicationPath() + "\\Log"))
                {
                    Directory.CreateDirectory(ApplicationPath() + "\\Log");
                }

                // Each entry is the local timestamp, an arrow, and the header, then the message on
                // the next line, followed by a blank line as a separator.
                File.AppendAllText(ApplicationPath() + "\\Log\\Log.txt", DateTime.Now + ":--> " + header + Environment.NewLine + message + Environment.NewLine + Environment.NewLine);
            }
            catch (Exception)
            {
                return;
            }
        }

        public void XmlData(string XmlData)
        {
            try
            {
                if (!Directory.Exists(ApplicationPath() + "\\Log"))
                {
                    Directory.CreateDirectory(ApplicationPath() + "\\Log");
                }

                // XML payloads are appended one per line to XmlData.txt with no timestamp.
                File.AppendAllText(ApplicationPath() + "\\Log\\XmlData.txt",XmlData + Environment.NewLine);
            }
            catch (Exception)
            {
                return;
            }
        }

        public void RequestData(string Data)
        {
            try
            {
                if (!Directory.Exists(ApplicationPath() + "\\Log"))
                {
                    Directory.CreateDirectory(ApplicationPath() + "\\Log");
                }

                // Request data is appended the same way to RequestData.txt, again without a
                // timestamp.
                File.AppendAllText(ApplicationPath() + "\\Log\\RequestData.txt", Data + Environment.NewLine);
            }
            catch (Exception)
            {
                return;
            }
        }
    }
}
