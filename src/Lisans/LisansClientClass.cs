/*
 * Registers the current Windows session with a license server and fetches per-installation
 * settings through BelvaVik.Client.ClientClass. LisansStart reads the session's client, domain and
 * user names, builds a registry value name from them and the application number, and loads or
 * creates a hashed installation id under HKCU\SOFTWARE\SolretorReg. It then posts a "start"
 * request. Only if the reply is "ok" does it ask in turn for the company, version, update flag,
 * object flag and API URL, keeping each reply in a field or in GlobalClass. GEtUpdate,
 * ModulListesi and KullaniciListesi read those fields, so the caller sets ConnectionIp,
 * ConnectionPort, UygulamaNo and VersiyonNo, then calls LisansStart before them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using BelvaVik;

namespace BelvaVik.Lisans
{
    /// <summary>
    /// Public fields carry connection settings in and server replies out, so one instance keeps
    /// state from LisansStart to the later calls.
    /// </summary>
    public class LisansClientClass
    {
        /// <summary>
        /// Copied as given into each ClientClass before every request in this class.
        /// </summary>
        public string ConnectionIp = "";
        public string ConnectionPort = "";
        /// <summary>
        /// Installation id read from or written to the registry; it is the second '#' field of
        /// every request except the API URL one.
        /// </summary>
        private string SolretorRegValue = "";
        /// <summary>
        /// Registry value name built from the decorated domain, client and user names plus
        /// UygulamaNo, so each such combination keeps its own id.
        /// </summary>
        private string SolretorRegKeyValue = "";
        /// <summary>
        /// UygulamaNo and VersiyonNo are the last two '#' fields of each request and must be set by
        /// the caller before LisansStart.
        /// </summary>
        public string UygulamaNo;
        public string VersiyonNo;
        /// <summary>
        /// Versiyon and UpdateFlag hold raw server replies; GEtUpdate starts a download only when
        /// UpdateFlag is exactly "1".
        /// </summary>
        public string Versiyon;
        public string UpdateFlag;
        /// <summary>
        /// "" and "json" both map to json, "xml" maps to xml, and any other value leaves the
        /// client's IslemDataTuru as it was.
        /// </summary>
        public string Datatype = "json";
        /// <summary>
        /// Filled by GetTerminalServerClientNameWTSAPI and then rewritten by LisansStart, so after
        /// start they hold values like "Desktop: PC01" and "(user1)" instead of raw names.
        /// </summary>
        public string WTSClientName;
        public string WTSDomainName;
        public string WTSUserName;
        /// <summary>
        /// Set to the installation id just before the start request is posted.
        /// </summary>
        public string LisansKey = "";
        public string Firma="";
        public string ObjectFlag="";
        /// <summary>
        /// The getfirma request reuses the instance from the start request; every other request
        /// creates a new one.
        /// </summary>
        private BelvaVik.Client.ClientClass Client_;

        /// <summary>
        /// Member order must match the native WTS_INFO_CLASS numbering, because the enum goes to
        /// Wtsapi32 as its integer value; reordering would query a different item.
        /// </summary>
        private enum WTS_INFO_CLASS
        {
            WTSInitialProgram,
            WTSApplicationName,
            WTSWorkingDirectory,
            WTSOEMId,
            WTSSessionId,
            WTSUserName,
            WTSWinStationName,
            WTSDomainName,
            WTSConnectState,
            WTSClientBuildNumber,
            WTSClientName,
            WTSClientDirectory,
            WTSClientProductId,
            WTSClientHardwareId,
            WTSClientAddress,
            WTSClientDisplay,
            WTSClientProtocolType
        }

        /// <summary>
        /// With no CharSet given, strings are marshalled as ANSI, which is why every result is read
        /// back with PtrToStringAnsi.
        /// </summary>
        [DllImport("Wtsapi32.dll")]
        private static extern bool WTSQuerySessionInformation(
            System.IntPtr hServer, int sessionId, 
            WTS_INFO_CLASS wtsInfoClass, out System.IntPtr ppBuffer, 
            out uint pBytesReturned);

        /// <summary>
        /// Returns "ok" after the full sequence, the server's own reply when the start request is
        /// not answered "ok", or the exception text when a request throws; fields set before a
        /// failure keep their values.
        /// </summary>
        public string LisansStart()
        {
            // Sets WTSClientName, WTSDomainName and WTSUserName for the current session as a side
            // effect; the returned text is not kept here.
            GetTerminalServerClientNameWTSAPI();//terminalservices clientname getir
            // Non-empty names get a label or parentheses, and empty ones stay empty, so missing
            // parts add nothing to the value name.
            WTSClientName = (!WTSClientName.Equals("")) ? "Desktop: " + WTSClientName : "";
            WTSDomainName = (!WTSDomainName.Equals("")) ? WTSDomainName.ToString() : "";
            WTSUserName = (!WTSUserName.Equals("")) ? "(" + WTSUserName + ")" : "";
            // With domain "DOM", client "PC01", user "user1" and UygulamaNo "7", the value name
            // becomes "DOMDesktop: PC01(user1) 7".
            SolretorRegKeyValue = WTSDomainName + WTSClientName + WTSUserName + " " + UygulamaNo;


            // Stays null if both calls below throw; each later registry step has its own try, so a
            // failing key only means the id is not read or saved.
            Microsoft.Win32.RegistryKey key = null;
            try
            {
                // CreateSubKey opens the key if it exists and creates it otherwise, so the
                // OpenSubKey below finds it even on first run.
                key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\SolretorReg");
            }
            catch
            {
            }

            try
            {
                // Reopened with write access so that SetValue can store a newly generated id.
                key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\SolretorReg", true);
            }
            catch
            {
            }

            try
            {
                // When no value of that name exists, GetValue returns null, ToString throws into
                // the empty catch, and SolretorRegValue stays "", which leads to a new id below.
                SolretorRegValue = key.GetValue(SolretorRegKeyValue).ToString();
            }
            catch
            {
            }

            // An empty id means nothing was stored: a new one is hashed from the clock and saved
            // under the session-specific name so later runs reuse it.
            if (SolretorRegValue.Equals(""))//else  custom bir değer oluştur
            {
                // Input joins millisecond, day, month and millisecond again, each from its own
                // DateTime.Now read; on 3 November at millisecond 45 this is normally "4531145",
                // hashed with MD5 over Unicode text.
                string o = SolretorCryptLibrary.SirelemeClass.GenerateHash(
                    DateTime.Now.Millisecond.ToString() +
                    DateTime.Now.Day.ToString() +
                    DateTime.Now.Month.ToString() +
                    DateTime.Now.Millisecond.ToString(),
                    "<license-hash-key>",
                    SolretorCryptLibrary.SirelemeClass.Algorithm.MD5,
                     SolretorCryptLibrary.SirelemeClass.EncodingType.Unicode);

                SolretorRegValue = o;
                try
                {
                    // If the key never opened, this write fails silently; the id still serves this
                    // run, but a different one is generated next run.
                    key.SetValue(SolretorRegKeyValue, o);
                }
                catch (Exception)
                {
                }
                
            }

            // From here on, any exception is turned into the return value instead of escaping.
            try
            {
                ///start
                Client_ = new BelvaVik.Client.ClientClass();
                Client_.ConnectionIp = ConnectionIp;
                Client_.ConnectionPort = ConnectionPort;
                // The same Datatype mapping is repeated before every request in this class.
                if (Datatype.Equals(""))
                {
                    Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.json;
                }
                else if(Datatype.Equals("json"))
                {
                    Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.json;
                }
                else if(Datatype.Equals("xml"))
                {
                    Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.xml;
                }
                // Every request in this class is sent as a License operation with the SATIS_FATURA
                // object type.
                Client_.IslemTuru = BelvaVik.Islemler.IslemTuru.License;
                Client_.LogoFisturu = BelvaVik.Islemler.LogoDataObjectType.SATIS_FATURA;
                LisansKey = SolretorRegValue;
                // Sent as "start#<id>#Desktop: PC01#Desktop: DOM#(user1)#7#<VersiyonNo>#"; here
                // the domain field gets a "Desktop: " prefix that the follow-up requests do not
                // add.
                Client_.PostData("start#" + SolretorRegValue + "#" + WTSClientName + "#Desktop: " +WTSDomainName +"#" + WTSUserName + "#" + UygulamaNo + "#" + VersiyonNo +"#");
                // Only the exact, case-sensitive reply "ok" lets the follow-up requests run.
                if (Client_.returndata_String.Equals("ok"))
                {
                    //getfirma
                    Client_.ConnectionIp = ConnectionIp;
                    // The reused instance gets the same settings again before the second request.
                    Client_.ConnectionPort = ConnectionPort;
                    if (Datatype.Equals(""))
                    {
                        Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.json;
                    }
                    else if (Datatype.Equals("json"))
                    {
                        Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.json;
                    }
                    else if (Datatype.Equals("xml"))
                    {
                        Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.xml;
                    }
                    Client_.IslemTuru = BelvaVik.Islemler.IslemTuru.License;
                    Client_.LogoFisturu = BelvaVik.Islemler.LogoDataObjectType.SATIS_FATURA;
                    // Follow-up requests share the layout
                    // command#id#client#domain#user#app#version#, and each reply is stored
                    // unchanged.
                    Client_.PostData("getfirma#" + SolretorRegValue + "#" + WTSClientName + "#" + WTSDomainName + "#" + WTSUserName + "#" + UygulamaNo + "#" + VersiyonNo + "#");
                    // Firma holds whatever text the server returned, including an empty string.
                    Firma = Client_.returndata_String;

                    //getversiyon

                    Client_ = new BelvaVik.Client.ClientClass();
                    Client_.ConnectionIp = ConnectionIp;
                    Client_.ConnectionPort = ConnectionPort;
                    if (Datatype.Equals(""))
                    {
                        Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.json;
                    }
                    else if (Datatype.Equals("json"))
                    {
                        Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.json;
                    }
                    else if (Datatype.Equals("xml"))
                    {
                        Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.xml;
                    }
                    Client_.IslemTuru = BelvaVik.Islemler.IslemTuru.License;
                    Client_.LogoFisturu = BelvaVik.Islemler.LogoDataObjectType.SATIS_FATURA;

                    
                    // Versiyon later becomes part of the download path built by UpdateForm.
                    Client_.PostData("getversiyon#"+ SolretorRegValue + "#" + WTSClientName + "#" + WTSDomainName + "#" + WTSUserName + "#" + UygulamaNo + "#" + VersiyonNo + "#");
                    Versiyon = Client_.returndata_String;

                    //getGuncelleme
                    Client_ = new BelvaVik.Client.ClientClass();
                    Client_.ConnectionIp = ConnectionIp;
                    Client_.ConnectionPort = ConnectionPort;
                    if (Datatype.Equals(""))
                    {
                        Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.json;
                    }
                    else if (Datatype.Equals("json"))
                    {
                        Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.json;
                    }
                    else if (Datatype.Equals("xml"))
                    {
                        Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.xml;
                    }
                    Client_.IslemTuru = BelvaVik.Islemler.IslemTuru.License;
                    Client_.LogoFisturu = BelvaVik.Islemler.LogoDataObjectType.SATIS_FATURA;

                    
                    // This reply decides in GEtUpdate whether a download is offered.
                    Client_.PostData("getupdate#" + SolretorRegValue + "#" + WTSClientName + "#" + WTSDomainName + "#" + WTSUserName + "#" + UygulamaNo + "#" + VersiyonNo + "#");
                    UpdateFlag = Client_.returndata_String;

                    //getObjectFlag
                    Client_ = new BelvaVik.Client.ClientClass();
                    Client_.ConnectionIp = ConnectionIp;
                    Client_.ConnectionPort = ConnectionPort;
                    if (Datatype.Equals(""))
                    {
                        Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.json;
                    }
                    else if (Datatype.Equals("json"))
                    {
                        Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.json;
                    }
                    else if (Datatype.Equals("xml"))
                    {
                        Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.xml;
                    }
                    Client_.IslemTuru = BelvaVik.Islemler.IslemTuru.License;
                    Client_.LogoFisturu = BelvaVik.Islemler.LogoDataObjectType.SATIS_FATURA;


                    Client_.PostData("getLogoObjectFlag#" + SolretorRegValue + "#" + WTSClientName + "#" + WTSDomainName + "#" + WTSUserName + "#" + UygulamaNo + "#" + VersiyonNo + "#");
                    // ObjectFlag is only stored for callers; nothing in this class reads it.
                    ObjectFlag = Client_.returndata_String;

                    //api url

                    Client_ = new BelvaVik.Client.ClientClass();
                    Client_.ConnectionIp = ConnectionIp;
                    Client_.ConnectionPort = ConnectionPort;
                    if (Datatype.Equals(""))
                    {
                        Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.json;
                    }
                    else if (Datatype.Equals("json"))
                    {
                        Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.json;
                    }
                    else if (Datatype.Equals("xml"))
                    {
                        Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.xml;
                    }
                    Client_.IslemTuru = BelvaVik.Islemler.IslemTuru.License;
                    Client_.LogoFisturu = BelvaVik.Islemler.LogoDataObjectType.SATIS_FATURA;
                    // Sends "getapiurl#######" with no id or session fields.
                    Client_.PostData("getapiurl"+"#######");
                    // The reply becomes the base URL that UpdateForm downloads from, shared
                    // through GlobalClass.
                    GlobalClass.apiurl_value = Client_.returndata_String;

                }
                else
                {
                    // The start reply is handed back as the failure reason, and none of the
                    // follow-up fields are filled.
                    return Client_.returndata_String;
                }
            }
            catch (Exception ex)
            {
                // ToString gives the exception type, message and stack trace as the returned text.
                return ex.ToString();
            }

            return "ok";
        }

        /// <summary>
        /// Needs LisansStart first: while UpdateFlag is still null, Equals throws and the exception
        /// text is returned. Returns "ok" only when update.exe exists beside the executable after
        /// the download dialog closes, otherwise "no".
        /// </summary>
        public string GEtUpdate()
        {
            try
            {
                if (UpdateFlag.Equals("1"))
                {
                    try
                    {
                        // The old update.exe is removed first, so its presence afterwards shows
                        // that this run's download finished.
                        File.Delete(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\update.exe");
                    }
                    catch (Exception)
                    {
                        
                    }
                    UpdateForm uf = new UpdateForm();
                    // UpdateForm splits this Tag at '#' into application number and version, for
                    // example "7#2.1".
                    uf.Tag = UygulamaNo + "#" + Versiyon;
                    // Blocks until UpdateForm closes itself when the download ends or fails.
                    uf.ShowDialog();
                    uf.Dispose();

                    if (File.Exists(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\update.exe"))
                    {
                        return "ok";
                    }
                    else
                    {
                        return "no";
                    }
                }
                else
                {
                    return "no";
                }
            }
            catch (Exception ex)
            {

                return ex.ToString();
            }
            
        }

        /// <summary>
        /// Requests the module list and maps each row of the first XML table to NO, ACIKLAMA and
        /// AKTIF. On any error it shows the exception and returns the rows added so far, which may
        /// be none or only some.
        /// </summary>
        public List<DataModulListesi> ModulListesi()
        {
            System.Data.DataSet PDataSet = new System.Data.DataSet();
            List<DataModulListesi> ad = new List<DataModulListesi>();
            try
            {
                Client_ = new BelvaVik.Client.ClientClass();
                Client_.ConnectionIp = ConnectionIp;
                Client_.ConnectionPort = ConnectionPort;
                if (Datatype.Equals(""))
                {
                    Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.json;
                }
                else if (Datatype.Equals("json"))
                {
                    Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.json;
                }
                else if (Datatype.Equals("xml"))
                {
                    Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.xml;
                }
                Client_.IslemTuru = BelvaVik.Islemler.IslemTuru.License;
                Client_.LogoFisturu = BelvaVik.Islemler.LogoDataObjectType.SATIS_FATURA;
                Client_.PostData("ModulListesi#" + SolretorRegValue + "#" + WTSClientName + "#" + WTSDomainName + "#" + WTSUserName + "#" + UygulamaNo + "#" + VersiyonNo + "#");
                
                // The reply is parsed as XML whatever Datatype says; a malformed reply, no table,
                // or a missing column throws into the catch.
                PDataSet.ReadXml(System.Xml.XmlReader.Create(new StringReader(Client_.returndata_String)));
                foreach (System.Data.DataRow row in PDataSet.Tables[0].Rows)
                {
                    ad.Add(new DataModulListesi
                    {
                        NO = row["NO"].ToString(),
                        ACIKLAMA = row["ACIKLAMA"].ToString(),
                        AKTIF = row["AKTIF"].ToString()
                    });
                }
                return ad;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return ad;
            }
        }

        /// <summary>
        /// Holds one module row; each value is the column's text.
        /// </summary>
        public class DataModulListesi
        {

            public string NO { get; set; }
            public string ACIKLAMA { get; set; }
            public string AKTIF { get; set; }
        }

        /// <summary>
        /// Same flow as ModulListesi for the user list, reading only ACIKLAMA and AKTIF from each
        /// row of the first table.
        /// </summary>
        public List<DataKullaniciListesi> KullaniciListesi()
        {
            System.Data.DataSet PDataSet = new System.Data.DataSet();
            List<DataKullaniciListesi> ad = new List<DataKullaniciListesi>();
            try
            {
                Client_ = new BelvaVik.Client.ClientClass();
                Client_.ConnectionIp = ConnectionIp;
                Client_.ConnectionPort = ConnectionPort;
                if (Datatype.Equals(""))
                {
                    Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.json;
                }
                else if (Datatype.Equals("json"))
                {
                    Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.json;
                }
                else if (Datatype.Equals("xml"))
                {
                    Client_.IslemDataTuru = BelvaVik.Islemler.IslemDataTuru.xml;
                }
                Client_.IslemTuru = BelvaVik.Islemler.IslemTuru.License;
                Client_.LogoFisturu = BelvaVik.Islemler.LogoDataObjectType.SATIS_FATURA;
                Client_.PostData("KullaniciListesi#" + SolretorRegValue + "#" + WTSClientName + "#" + WTSDomainName + "#" + WTSUserName + "#" + UygulamaNo + "#" + VersiyonNo + "#");
                
                PDataSet.ReadXml(System.Xml.XmlReader.Create(new StringReader(Client_.returndata_String)));
                foreach (System.Data.DataRow row in PDataSet.Tables[0].Rows)
                {
                    ad.Add(new DataKullaniciListesi
                    {
                        ACIKLAMA = row["ACIKLAMA"].ToString(),
                        AKTIF = row["AKTIF"].ToString()
                    });
                }
                return ad;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return ad;
            }
        }
        /// <summary>
        /// Holds one user row returned by KullaniciListesi.
        /// </summary>
        public class DataKullaniciListesi
        {
            public string ACIKLAMA { get; set; }
            public string AKTIF { get; set; }
        }


        /// <summary>
        /// Queries every WTS_INFO_CLASS item for the current session and returns them as "Name:
        /// value" lines. Only the client, domain and user names are also kept in fields, which
        /// LisansStart then reads.
        /// </summary>
        private string GetTerminalServerClientNameWTSAPI()
        {
            IntPtr buffer = IntPtr.Zero;
            uint bytesReturned;
            string RetVal = "";
            
            try
            {
                // IntPtr.Zero and -1 are the Wtsapi32 values for the current server and the
                // current session.
                bool success = WTSQuerySessionInformation(IntPtr.Zero, -1,
                    WTS_INFO_CLASS.WTSApplicationName, out buffer, out bytesReturned);
                RetVal += "WTSApplicationName: " + Marshal.PtrToStringAnsi(buffer) + Environment.NewLine;
                
            }
            finally
            {
                buffer = IntPtr.Zero;
            }



            try
            {
                bool success = WTSQuerySessionInformation(IntPtr.Zero, -1,
                    WTS_INFO_CLASS.WTSClientAddress, out buffer, out bytesReturned);
                RetVal += "WTSClientAddress: " + Marshal.PtrToStringAnsi(buffer) + Environment.NewLine;
                
            }
            finally
            {
                buffer = IntPtr.Zero;
            }

            try
            {
                bool success = WTSQuerySessionInformation(IntPtr.Zero, -1,
                    WTS_INFO_CLASS.WTSClientBuildNumber, out buffer, out bytesReturned);
                RetVal += "WTSClientBuildNumber: " + Marshal.PtrToStringAnsi(buffer) + Environment.NewLine;
                
            }
            finally
            {
                buffer = IntPtr.Zero;
            }

            try
            {
                bool success = WTSQuerySessionInformation(IntPtr.Zero, -1,
                    WTS_INFO_CLASS.WTSClientDirectory, out buffer, out bytesReturned);
                RetVal += "WTSClientDirectory: " + Marshal.PtrToStringAnsi(buffer) + Environment.NewLine;
                
            }
            finally
            {
                buffer = IntPtr.Zero;
            }

            try
            {
                bool success = WTSQuerySessionInformation(IntPtr.Zero, -1,
                    WTS_INFO_CLASS.WTSClientDisplay, out buffer, out bytesReturned);
                RetVal += "WTSClientDisplay: " + Marshal.PtrToStringAnsi(buffer) + Environment.NewLine;
                
            }
            finally
            {
                buffer = IntPtr.Zero;
            }

            try
            {
                bool success = WTSQuerySessionInformation(IntPtr.Zero, -1,
                    WTS_INFO_CLASS.WTSClientHardwareId, out buffer, out bytesReturned);
                RetVal += "WTSClientHardwareId: " + Marshal.PtrToStringAnsi(buffer) + Environment.NewLine;
                
            }
            finally
            {
                buffer = IntPtr.Zero;
            }


            try
            {
                bool success = WTSQuerySessionInformation(IntPtr.Zero, -1,
                    WTS_INFO_CLASS.WTSClientName, out buffer, out bytesReturned);
                RetVal += "WTSClientName: " + Marshal.PtrToStringAnsi(buffer) + Environment.NewLine;
                // A second read of the same buffer supplies the raw client name that LisansStart
                // later labels.
                WTSClientName = Marshal.PtrToStringAnsi(buffer);
            }
            finally
            {
                buffer = IntPtr.Zero;
            }

            try
            {
                bool success = WTSQuerySessionInformation(IntPtr.Zero, -1,
                    WTS_INFO_CLASS.WTSClientProductId, out buffer, out bytesReturned);
                RetVal += "WTSClientProductId: " + Marshal.PtrToStringAnsi(buffer) + Environment.NewLine;
                
            }
            finally
            {
                buffer = IntPtr.Zero;
            }

            try
            {
                bool success = WTSQuerySessionInformation(IntPtr.Zero, -1,
                    WTS_INFO_CLASS.WTSClientProtocolType, out buffer, out bytesReturned);
                RetVal += "WTSClientProtocolType: " + Marshal.PtrToStringAnsi(buffer) + Environment.NewLine;
                
            }
            finally
            {
                buffer = IntPtr.Zero;
            }

            try
            {
                bool success = WTSQuerySessionInformation(IntPtr.Zero, -1,
                    WTS_INFO_CLASS.WTSConnectState, out buffer, out bytesReturned);
                RetVal += "WTSConnectState: " + Marshal.PtrToStringAnsi(buffer) + Environment.NewLine;
                
            }
            finally
            {
                buffer = IntPtr.Zero;
            }

            try
            {
                bool success = WTSQuerySessionInformation(IntPtr.Zero, -1,
                    WTS_INFO_CLASS.WTSDomainName, out buffer, out bytesReturned);
                RetVal += "WTSDomainName: " + Marshal.PtrToStringAnsi(buffer) + Environment.NewLine;
                // The raw domain name is kept here; LisansStart leaves it undecorated.
                WTSDomainName = Marshal.PtrToStringAnsi(buffer);
            }
            finally
            {
                buffer = IntPtr.Zero;
            }

            try
            {
                bool success = WTSQuerySessionInformation(IntPtr.Zero, -1,
                    WTS_INFO_CLASS.WTSInitialProgram, out buffer, out bytesReturned);
                RetVal += "WTSInitialProgram: " + Marshal.PtrToStringAnsi(buffer) + Environment.NewLine;
                
            }
            finally
            {
                buffer = IntPtr.Zero;
            }

            try
            {
                bool success = WTSQuerySessionInformation(IntPtr.Zero, -1,
                    WTS_INFO_CLASS.WTSOEMId, out buffer, out bytesReturned);
                RetVal += "WTSOEMId: " + Marshal.PtrToStringAnsi(buffer) + Environment.NewLine;
                
            }
            finally
            {
                buffer = IntPtr.Zero;
            }

            try
            {
                bool success = WTSQuerySessionInformation(IntPtr.Zero, -1,
                    WTS_INFO_CLASS.WTSSessionId, out buffer, out bytesReturned);
                RetVal += "WTSSessionId: " + Marshal.PtrToStringAnsi(buffer) + Environment.NewLine;
                
            }
            finally
            {
                buffer = IntPtr.Zero;
            }

            try
            {
                bool success = WTSQuerySessionInformation(IntPtr.Zero, -1,
                    WTS_INFO_CLASS.WTSUserName, out buffer, out bytesReturned);
                RetVal += "WTSUserName: " + Marshal.PtrToStringAnsi(buffer) + Environment.NewLine;
                // The raw user name is kept here; LisansStart later wraps it in parentheses.
                WTSUserName = Marshal.PtrToStringAnsi(buffer);
            }
            finally
            {
                buffer = IntPtr.Zero;
            }

            try
            {
                bool success = WTSQuerySessionInformation(IntPtr.Zero, -1,
                    WTS_INFO_CLASS.WTSWinStationName, out buffer, out bytesReturned);
                RetVal += "WTSWinStationName: " + Marshal.PtrToStringAnsi(buffer) + Environment.NewLine;
                
            }
            finally
            {
                buffer = IntPtr.Zero;
            }

            try
            {
                bool success = WTSQuerySessionInformation(IntPtr.Zero, -1,
                    WTS_INFO_CLASS.WTSWorkingDirectory, out buffer, out bytesReturned);
                RetVal += "WTSWorkingDirectory: " + Marshal.PtrToStringAnsi(buffer) + Environment.NewLine;
                
            }
            finally
            {
                buffer = IntPtr.Zero;
            }

            return RetVal;
        }
    }
}
