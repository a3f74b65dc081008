/*
 * Keeps an encrypted local copy of license data fetched from a remote API and answers license
 * queries from that copy. GetLisans first calls LisansGetir, which runs lisansurl to set
 * GlobalClass.apiurl_value from Settings.ini, then sends a multi-statement SQL query through
 * GlobalClass.apiReadWrite and overwrites Lisans.solretor with the Sifrele output of the response.
 * GetLisans then splits its '#'-separated Data argument and either dispatches to one of the list
 * or lookup methods or runs the device license check. Every reader passes the file through
 * Sifrecoz and parses the result as JSON with "Table" and "Table2" arrays, so all members share
 * that file and the GlobalClass fields as state.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace BelvaVik.Lisans
{
    /// <summary>
    /// Each public method reads Lisans.solretor next to the executable, so results reflect whatever
    /// the most recent LisansGetir call wrote there.
    /// </summary>
    public class LisansClass
    {
        /// <summary>
        /// Reads the "url" key of the "Lsn" section in Settings.ini and, when it is non-empty,
        /// replaces it with its Sifrecoz result. This uses Utf8 encoding, while the license file
        /// uses Base64. An empty key leaves apiurl_value empty.
        /// </summary>
        private void lisansurl()
        {
            inifile ini = new inifile(Path.GetDirectoryName(Application.ExecutablePath) + "\\Settings.ini");
            GlobalClass.apiurl_value = "";
            GlobalClass.apiurl_value = ini.Read("Lsn", "url");
            if (!GlobalClass.apiurl_value.Equals(""))
            {
                GlobalClass.apiurl_value = SolretorCryptLibrary.SirelemeClass.Sifrecoz(GlobalClass.apiurl_value, "LICENSE_KEY_PLACEHOLDER", SolretorCryptLibrary.SirelemeClass.Algorithm.Rijndael, SolretorCryptLibrary.SirelemeClass.EncodingType.Utf8);
            }

        }
        /// <summary>
        /// Refreshes the cached license file from the server. Every exception is swallowed, and a
        /// short or error response returns early, so any failure leaves the previous
        /// Lisans.solretor in place.
        /// </summary>
        private void LisansGetir()
        {
            // The API URL is loaded into GlobalClass.apiurl_value before apiReadWrite is called
            // below.
            lisansurl();
            try
            {
                if (File.Exists(Path.GetDirectoryName(Application.ExecutablePath) + "\\Lisans.solretor"))
                {
                    string txtLisans = File.ReadAllText(Path.GetDirectoryName(Application.ExecutablePath) + "\\Lisans.solretor");
                    string txtLisansDecyrpt = SolretorCryptLibrary.SirelemeClass.Sifrecoz(txtLisans, "LICENSE_KEY_PLACEHOLDER", SolretorCryptLibrary.SirelemeClass.Algorithm.Rijndael, SolretorCryptLibrary.SirelemeClass.EncodingType.Base64);

                    JObject o1 = JObject.Parse(txtLisansDecyrpt);
                    // Table2 carries the customer columns of the third SELECT; with several rows,
                    // the last VERGINO read wins. When the file is missing, musteriverginumarasi
                    // keeps its earlier value.
                    foreach (var p2 in o1["Table2"])
                    {
                        GlobalClass.musteriverginumarasi = p2["VERGINO"].ToString();
                    }
                }
                // Single quotes are doubled so the tax number stays inside the SQL string
                // literals. For example, O'B becomes O''B.
                string vergiNo = (GlobalClass.musteriverginumarasi ?? "").Replace("'", "''");
                // Four result sets: TIP > 0 license rows for the lowest-ID customer with this tax
                // number, all modules, the customer rows, and that customer's root licenses with
                // PARENT_ID 0 and TIP 0.
                string query = "SELECT LSN.ID AS ID, " +
                "LSN.PARENT_ID AS PARENT_ID, " +
                "LSN.TIP AS TIP, " +
                "LSN.ACK AS ACK, " +
                "LSN.TARIH AS TARIH, " +
                "LSN.SERINO AS SERINO, " +
                "LSN.LISANS AS LISANS, " +
                "LSN.MUSTERI_ID AS MUSTERI_ID, " +
                "LSN.UYGULAMA_ID AS UYGULAMA_ID, " +
                "UYGULAMA=(SELECT ADI FROM Lisans_database..UYGULAMA WHERE ID=LSN.UYGULAMA_ID), " +
                "LSN.VERSIYON_NO AS VERSIYON_NO, " +
                "VERSIYON=(SELECT TOP 1 ACIKLAMA FROM Lisans_database..VERSIYON WHERE UYGULAMA_ID=LSN.UYGULAMA_ID AND NO=LSN.VERSIYON_NO), " +
                "LSN.BAYI_ID AS BAYI_ID, " +
                "LSN.ALTBAYI_ID AS ALTBAYI_ID, " +
                "BAYI=(SELECT UNVAN FROM Lisans_database..BAYI WHERE ID=LSN.BAYI_ID), " +
                "ALTBAYI=(SELECT UNVAN FROM Lisans_database..ALTBAYI WHERE ID=LSN.ALTBAYI_ID), " +
                "LSN.UPDATE_FLAG AS UPDATE_FLAG, " +
                "LSN.KAPAMANEDEN AS KAPAMANEDEN, " +
                "LSN.CIHAZ AS CIHAZ, " +
                "LSN.GRUP_ID AS GRUP_ID " +
                "FROM Lisans_database..LISANS LSN WHERE TIP > 0 AND LSN.MUSTERI_ID=(SELECT TOP 1 ID FROM Lisans_database..MUSTERI WHERE VERGINO='" + vergiNo + "' ORDER BY ID ASC); " +
                "SELECT UYGULAMA_ID, NO, ACIKLAMA FROM Lisans_database..MODUL; " +
                "SELECT MUS.ID, MUS.UNVAN, MUS.YETKILI, MUS.VERGINO, MUS.VERGIDAIRESI, MUS.TEL, MUS.GSM, MUS.EMAIL, " +
                "MUS.IL, MUS.ILCE, MUS.ADRES, MUS.WEB, MUS.SEKTOR, " +
                "SEKTOR_ACIKLAMA=(SELECT SEKTOR + '(' + ALTSEKTOR + ')' AS SEKTOR FROM Lisans_database..SEKTOR WHERE ID=MUS.SEKTOR) " +
                "FROM Lisans_database..MUSTERI MUS WHERE VERGINO='" + vergiNo + "'; " +
                "SELECT ID FROM Lisans_database..LISANS WHERE PARENT_ID =0 AND TIP = 0 AND MUSTERI_ID=(SELECT TOP 1 ID FROM Lisans_database..MUSTERI WHERE VERGINO='" + vergiNo + "'); ";

                string xx = GlobalClass.apiReadWrite(query);
                // Responses under 500 characters are treated as unusable, and the existing cache
                // is kept.
                if (xx.Length < 500)
                {
                    return;
                }
                if (xx.Contains("ApiError"))
                {
                    return;
                }
                // The whole API response is stored encrypted, so later readers get back the same
                // JSON after Sifrecoz.
                string sifreli = SolretorCryptLibrary.SirelemeClass.Sifrele(xx, "LICENSE_KEY_PLACEHOLDER", SolretorCryptLibrary.SirelemeClass.Algorithm.Rijndael, SolretorCryptLibrary.SirelemeClass.EncodingType.Base64);
                File.WriteAllText(Path.GetDirectoryName(Application.ExecutablePath) + "\\Lisans.solretor", sifreli);
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Data must have at least seven '#'-separated fields, or the Split indexing throws; that
        /// exception is not caught here. Field 0 is the command, 1 the serial, 2 CPU, 3 MAC, 4
        /// DISK, 5 the application ID and 6 the version. The cache is refreshed from the server on
        /// every call before any branch runs.
        /// </summary>
        public string GetLisans(string DataType, string Data)
        {
            LisansGetir();
            int ilk1 = 0;
            int ikincil1 = 0;

            string UygulamaNo = "";
            string SeriNo = "";
            string CPU = "";
            string DISK = "";
            string MAC = "";

            string txtLisans = "";

            UygulamaNo = Data.Split('#')[0];

            SeriNo = Data.Split('#')[1];
            // Each hardware part gets a trailing space, and the device string is MAC + CPU + DISK.
            // For example, "x#S1#C1#M1#D1#7#3" gives the device "M1 C1 D1 " with serial S1 and
            // application 7.
            CPU = Data.Split('#')[2] + " ";
            DISK = Data.Split('#')[4] + " ";
            MAC = Data.Split('#')[3] + " ";

            string UygulamaNo_ = Data.Split('#')[5];
            string VersiyonNo_ = Data.Split('#')[6];

            if (UygulamaNo.Equals("ModulListesi"))
            {
                return ModulListesi(DataType, UygulamaNo_);
            }
            else if (UygulamaNo.Equals("KullaniciListesi"))
            {
                return KullaniciListesi(DataType, UygulamaNo_);
            }
            else if (UygulamaNo.Equals("getfirma"))
            {
                return GEtFirma(DataType, UygulamaNo_);
            }
            else if (UygulamaNo.Equals("getapiurl"))
            {
                return GlobalClass.apiurl_value;
            }
            else if (UygulamaNo.Equals("getversiyon"))
            {
                return GEtversiyon(MAC+ CPU + DISK, SeriNo, UygulamaNo_, VersiyonNo_);
            }
            else if (UygulamaNo.Equals("getupdate"))
            {
                return GEtUpdate(MAC + CPU + DISK, SeriNo, UygulamaNo_, VersiyonNo_);
            }
            else if (UygulamaNo.Equals("getLogoObjectFlag"))
            {
                // Settings.ini is read directly, without touching the license cache.
                inifile ini = new inifile(Path.GetDirectoryName(Application.ExecutablePath) + "\\Settings.ini");
                return ini.Read("obj","objflag");
            }
            else
            {
                // License check: the cached rows are scanned in four passes, and the first match
                // in each pass decides its outcome.
                txtLisans = "";
                if (File.Exists(Path.GetDirectoryName(Application.ExecutablePath) + "\\Lisans.solretor"))
                {
                    string txtLisansEncrpt = File.ReadAllText(Path.GetDirectoryName(Application.ExecutablePath) + "\\Lisans.solretor");
                    txtLisans = SolretorCryptLibrary.SirelemeClass.Sifrecoz(txtLisansEncrpt, "LICENSE_KEY_PLACEHOLDER", SolretorCryptLibrary.SirelemeClass.Algorithm.Rijndael, SolretorCryptLibrary.SirelemeClass.EncodingType.Base64);
                    JObject o1 = JObject.Parse(txtLisans);

                    foreach (var p3 in o1["Table"])
                    {
                        // A TIP 4 row for this serial and application that is already bound to a
                        // different non-empty device stops the check. The message shows the stored
                        // and current device strings and serials.
                        if (!p3["CIHAZ"].ToString().Equals("") && !p3["CIHAZ"].ToString().Equals(MAC + CPU + DISK) && p3["TIP"].ToString().Equals("4") && p3["SERINO"].ToString().Equals(SeriNo) && p3["UYGULAMA_ID"].ToString().Equals(UygulamaNo_))
                        {
                            return "Bu Anahtar Başka Terminalde Kullanılıyor" + Environment.NewLine + p3["CIHAZ"].ToString() + "=" + MAC + CPU + DISK + Environment.NewLine + p3["SERINO"].ToString() + "=" + SeriNo;
                        }
                    }
                    JObject o2 = JObject.Parse(txtLisans);
                    foreach (var p3 in o2["Table"])
                    {
                        // Only the first TIP 1 row for the application is used. The caller's
                        // version is written to that row on the server (the response is not
                        // inspected), and then lisansayarla decides whether the license is still
                        // usable.
                        if (p3["TIP"].ToString().Equals("1") && p3["UYGULAMA_ID"].ToString().Equals(UygulamaNo_))
                        {
                            string query = "UPDATE Lisans_database..LISANS SET VERSIYON_NO='" + VersiyonNo_.Replace("'", "''") + "' WHERE ID='" + p3["ID"].ToString().Replace("'", "''") + "'; ";
                            string xx = GlobalClass.apiReadWrite(query);
                            string yy = "";
                            string[] arrayer = null;
                            arrayer = GlobalClass.lisansayarla(p3["LISANS"].ToString(), p3["TARIH"].ToString());
                            yy = arrayer[1];
                            // lisansayarla returns a status in element 1. "suredoldu" returns
                            // element 0 as the message, while "kapali" returns the row's
                            // KAPAMANEDEN text instead.
                            if (yy == "suredoldu")
                            {
                                return "Uygulama Lisansı " + Environment.NewLine + arrayer[0];
                            }
                            else if (yy == "kapali")
                            {
                                return "Uygulama Lisansı " + Environment.NewLine + p3["KAPAMANEDEN"].ToString();
                            }
                            break;
                        }

                    }
                    JObject o3 = JObject.Parse(txtLisans);
                    foreach (var p3 in o3["Table"])
                    {
                        // This pass looks for a TIP 4 row already bound to this exact device,
                        // serial and application. Finding one sets ilk1, unless its status ends
                        // the call first.
                        if (p3["CIHAZ"].ToString().Equals(MAC + CPU + DISK) && p3["TIP"].ToString().Equals("4") && p3["SERINO"].ToString().Equals(SeriNo) && p3["UYGULAMA_ID"].ToString().Equals(UygulamaNo_))
                        {
                            ilk1 = 1;

                            string yy = "";
                            string[] arrayer = null;
                            arrayer = GlobalClass.lisansayarla(p3["LISANS"].ToString(), p3["TARIH"].ToString());
                            yy = arrayer[1];
                            if (yy == "suredoldu")
                            {
                                return "Terminal Lisansı " + Environment.NewLine + arrayer[0];
                            }
                            else if (yy == "kapali")
                            {
                                return "Terminal Lisansı " + Environment.NewLine + p3["KAPAMANEDEN"].ToString();
                            }
                            break;
                        }
                    }
                }
                // A device already bound and still usable succeeds without any server write.
                if (ilk1 == 1)
                {
                    return "ok";
                }
                else
                {
                    if (ilk1 == 0)
                    {
                        JObject o4 = JObject.Parse(txtLisans);
                        foreach (var p4 in o4["Table"])
                        {
                            // With no bound row, the first unbound TIP 4 row for the application
                            // is claimed, whatever its serial. Its status is checked first, then
                            // its SERINO and CIHAZ are written on the server.
                            if (p4["CIHAZ"].ToString().Equals("") && p4["TIP"].ToString().Equals("4") && p4["UYGULAMA_ID"].ToString().Equals(UygulamaNo_))
                            {
                                ikincil1 = 1;
                                string yy = "";
                                string[] arrayer = null;
                                arrayer = GlobalClass.lisansayarla(p4["LISANS"].ToString(), p4["TARIH"].ToString());
                                yy = arrayer[1];
                                if (yy == "suredoldu")
                                {
                                    return "Terminal Lisansı " + Environment.NewLine + arrayer[0];
                                }
                                else if (yy == "kapali")
                                {
                                    return "Terminal Lisansı " + Environment.NewLine + p4["KAPAMANEDEN"].ToString();
                                }
                                else
                                {
                                    // The claim goes only to the server. The local file picks it
                                    // up on the next call, because GetLisans refreshes the cache
                                    // first.
                                    string query = "UPDATE Lisans_database..LISANS SET SERINO='" + SeriNo.Replace("'", "''") + "', CIHAZ='" + (MAC + CPU + DISK).Replace("'", "''") + "' WHERE ID='" + p4["ID"].ToString().Replace("'", "''") + "'; ";
                                    string xx = GlobalClass.apiReadWrite(query);
                                    // The server's text is returned unchanged when it contains
                                    // "Queryerror"; otherwise the claim counts as successful.
                                    if (xx.IndexOf("Queryerror") > -1)
                                    {
                                        return xx;
                                    }
                                    else
                                    {
                                        return "ok";
                                    }
                                }
                            }
                        }
                        if (ikincil1 == 0)
                        {
                            // No free terminal row exists for this application, so the device
                            // cannot be registered.
                            return "Terminal Kaydı Yapılamadı.";
                        }
                    }
                    return "ok";
                }
            }
        }
        /// <summary>
        /// Builds an XML DataSet named DATA with a "Modul" table, holding one row per TIP 2 license
        /// of the application. AKTIF is "false" when lisansayarla reports "suredoldu" or "kapali".
        /// Errors are swallowed, so the XML holds the rows added before the failure, or none if the
        /// file is missing.
        /// </summary>
        public string ModulListesi(string DataType, string UygulamaNo)
        {
            DataSet ds = new DataSet();
            ds.Clear();
            ds.DataSetName = "DATA";
            ds.Tables.Add();
            ds.Tables[0].TableName = "Modul";
            ds.Tables[0].Columns.Add("NO");
            ds.Tables[0].Columns.Add("ACIKLAMA");
            ds.Tables[0].Columns.Add("AKTIF");

            try
            {
                if (File.Exists(Path.GetDirectoryName(Application.ExecutablePath) + "\\Lisans.solretor"))
                {
                    string txtLisansEncrpt = File.ReadAllText(Path.GetDirectoryName(Application.ExecutablePath) + "\\Lisans.solretor");
                    string txtLisans = SolretorCryptLibrary.SirelemeClass.Sifrecoz(txtLisansEncrpt, "LICENSE_KEY_PLACEHOLDER", SolretorCryptLibrary.SirelemeClass.Algorithm.Rijndael, SolretorCryptLibrary.SirelemeClass.EncodingType.Base64);
                    JObject o1 = JObject.Parse(txtLisans);

                    foreach (var p3 in o1["Table"])
                    {


                        if (p3["TIP"].ToString().Equals("2") && p3["UYGULAMA_ID"].ToString().Equals(UygulamaNo))
                        {
                            string[] arrayer = null;
                            arrayer = GlobalClass.lisansayarla(p3["LISANS"].ToString(), p3["TARIH"].ToString());
                            string yy = arrayer[1];
                            string AKTIF = "true";
                            if (yy == "suredoldu")
                            {
                                AKTIF = "false";
                            }
                            else if (yy == "kapali")
                            {
                                AKTIF = "false";
                            }

                            // ACK is expected to look like "(12)Abc". Splitting on ')' gives "(12"
                            // and "Abc", and removing "(" makes NO "12" and ACIKLAMA "Abc". An ACK
                            // without ')' throws at index 1 and ends the loop through the catch.
                            string REFNO = p3["ACK"].ToString().Split(')')[0].Replace("(", "");
                            string GOREV = p3["ACK"].ToString().Split(')')[1];

                            DataRow Dr = ds.Tables[0].NewRow();
                            Dr["NO"] = REFNO;
                            Dr["ACIKLAMA"] = GOREV;
                            Dr["AKTIF"] = AKTIF;
                            ds.Tables[0].Rows.Add(Dr);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return ds.GetXml();
        }
        /// <summary>
        /// Same as ModulListesi but for TIP 3 rows, copying the whole ACK text into ACIKLAMA of a
        /// "Kullanici" table.
        /// </summary>
        public string KullaniciListesi(string DataType, string UygulamaNo)
        {
            DataSet ds = new DataSet();
            ds.Clear();
            ds.DataSetName = "DATA";
            ds.Tables.Add();
            ds.Tables[0].TableName = "Kullanici";
            ds.Tables[0].Columns.Add("ACIKLAMA");
            ds.Tables[0].Columns.Add("AKTIF");

            try
            {
                if (File.Exists(Path.GetDirectoryName(Application.ExecutablePath) + "\\Lisans.solretor"))
                {
                    string txtLisansEncrpt = File.ReadAllText(Path.GetDirectoryName(Application.ExecutablePath) + "\\Lisans.solretor");
                    string txtLisans = SolretorCryptLibrary.SirelemeClass.Sifrecoz(txtLisansEncrpt, "LICENSE_KEY_PLACEHOLDER", SolretorCryptLibrary.SirelemeClass.Algorithm.Rijndael, SolretorCryptLibrary.SirelemeClass.EncodingType.Base64);

                    JObject o1 = JObject.Parse(txtLisans);

                    foreach (var p3 in o1["Table"])
                    {


                        if (p3["TIP"].ToString().Equals("3") && p3["UYGULAMA_ID"].ToString().Equals(UygulamaNo))
                        {
                            string[] arrayer = null;
                            arrayer = GlobalClass.lisansayarla(p3["LISANS"].ToString(), p3["TARIH"].ToString());
                            string yy = arrayer[1];
                            string AKTIF = "true";
                            if (yy == "suredoldu")
                            {
                                AKTIF = "false";
                            }
                            else if (yy == "kapali")
                            {
                                AKTIF = "false";
                            }

                            DataRow Dr = ds.Tables[0].NewRow();
                            Dr["ACIKLAMA"] = p3["ACK"].ToString();
                            Dr["AKTIF"] = AKTIF;
                            ds.Tables[0].Rows.Add(Dr);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return ds.GetXml();
        }

        /// <summary>
        /// Returns the UNVAN of the last Table2 row, or an empty string when the file is missing or
        /// any step throws.
        /// </summary>
        public string GEtFirma(string DataType, string UygulamaNo)
        {
            string FirmaUnvan = "";
            try
            {
                if (File.Exists(Path.GetDirectoryName(Application.ExecutablePath) + "\\Lisans.solretor"))
                {
                    string txtLisansEncrpt = File.ReadAllText(Path.GetDirectoryName(Application.ExecutablePath) + "\\Lisans.solretor");
                    string txtLisans = SolretorCryptLibrary.SirelemeClass.Sifrecoz(txtLisansEncrpt, "LICENSE_KEY_PLACEHOLDER", SolretorCryptLibrary.SirelemeClass.Algorithm.Rijndael, SolretorCryptLibrary.SirelemeClass.EncodingType.Base64);

                    JObject o1 = JObject.Parse(txtLisans);

                    foreach (var p3 in o1["Table2"])
                    {
                        FirmaUnvan = p3["UNVAN"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return FirmaUnvan;
        }
        /// <summary>
        /// Returns the VERSIYON text of the TIP 4 row matching device, serial, application and
        /// version. The last match wins, and the result is empty when nothing matches or an error
        /// is swallowed.
        /// </summary>
        public string GEtversiyon(string CIHAZ_, string SERINO_, string UygulamaNo_,string VersiyonNo_)
        {
            string VersiyonAcik = "";
            try
            {
                if (File.Exists(Path.GetDirectoryName(Application.ExecutablePath) + "\\Lisans.solretor"))
                {
                    string txtLisansEncrpt = File.ReadAllText(Path.GetDirectoryName(Application.ExecutablePath) + "\\Lisans.solretor");
                    string txtLisans = SolretorCryptLibrary.SirelemeClass.Sifrecoz(txtLisansEncrpt, "LICENSE_KEY_PLACEHOLDER", SolretorCryptLibrary.SirelemeClass.Algorithm.Rijndael, SolretorCryptLibrary.SirelemeClass.EncodingType.Base64);

                    JObject o1 = JObject.Parse(txtLisans);

                    foreach (var p3 in o1["Table"])
                    {
                        if (p3["CIHAZ"].ToString().Equals(CIHAZ_) && p3["TIP"].ToString().Equals("4") && p3["SERINO"].ToString().Equals(SERINO_) && p3["UYGULAMA_ID"].ToString().Equals(UygulamaNo_) && p3["VERSIYON_NO"].ToString().Equals(VersiyonNo_))
                        {
                            VersiyonAcik = p3["VERSIYON"].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return VersiyonAcik;
        }
        /// <summary>
        /// Uses the same matching as GEtversiyon but returns the row's UPDATE_FLAG instead. The
        /// result is empty when no row matches.
        /// </summary>
        public string GEtUpdate(string CIHAZ_, string SERINO_, string UygulamaNo_, string VersiyonNo_)
        {
            string VersiyonAcik = "";
            try
            {
                if (File.Exists(Path.GetDirectoryName(Application.ExecutablePath) + "\\Lisans.solretor"))
                {
                    string txtLisansEncrpt = File.ReadAllText(Path.GetDirectoryName(Application.ExecutablePath) + "\\Lisans.solretor");
                    string txtLisans = SolretorCryptLibrary.SirelemeClass.Sifrecoz(txtLisansEncrpt, "LICENSE_KEY_PLACEHOLDER", SolretorCryptLibrary.SirelemeClass.Algorithm.Rijndael, SolretorCryptLibrary.SirelemeClass.EncodingType.Base64);
                    JObject o1 = JObject.Parse(txtLisans);

                    foreach (var p3 in o1["Table"])
                    {
                        if (p3["CIHAZ"].ToString().Equals(CIHAZ_) && p3["TIP"].ToString().Equals("4") && p3["SERINO"].ToString().Equals(SERINO_) && p3["UYGULAMA_ID"].ToString().Equals(UygulamaNo_) && p3["VERSIYON_NO"].ToString().Equals(VersiyonNo_))
                        {
                            VersiyonAcik = p3["UPDATE_FLAG"].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return VersiyonAcik;
        }
    }
}
