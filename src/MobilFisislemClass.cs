/*
 * Runs one slip operation per call. Data is split on '#' into two database names, three name
 * templates and a record id. The templates get the configured company and period numbers, two SQL
 * connections are opened, and IslemTuru picks a branch. Most branches post the record through a
 * helper object, or take it back, using the interface chosen by GlobalClass.ObjectFlag. After a
 * successful helper reply, the branch writes the status and returned reference into the record
 * through rcon. The caller gets "ok", an error text, or an empty string.
 */
using RdysLogoFisProject;
using System;
using System.Data.SqlClient;

namespace BelvaVik
{
    public class MobilFisislemClass
    {
        /// <summary>
        /// The SQL objects are instance fields, so one instance reuses them on every call. con is
        /// opened on the database from the first Data field and rcon on the one from the second.
        /// </summary>
        SqlConnection con = new SqlConnection();
        /// <summary>
        /// cmd only runs the date format statement on con; the helper objects are handed con
        /// itself, not this command.
        /// </summary>
        SqlCommand cmd = new SqlCommand();
        SqlConnection rcon = new SqlConnection();
        /// <summary>
        /// rcmd runs every status SELECT and UPDATE against rcon, and its parameter list stays
        /// attached between calls until it is cleared before the operation dispatch.
        /// </summary>
        SqlCommand rcmd = new SqlCommand();

        /// <summary>
        /// Builds a SQL login connection string from the server, user and password held in
        /// GlobalClass, with the given database as initial catalog; both connections are built
        /// here, each with its own catalog.
        /// </summary>
        private static string BaglantiCumlesi(string database)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = GlobalClass.SqlServer;
            builder.InitialCatalog = database;
            builder.UserID = GlobalClass.SqlUser;
            builder.Password = GlobalClass.SqlPassword;
            return builder.ConnectionString;
        }

        /// <summary>
        /// Returns "ok" on success, an "Error"-prefixed text or a helper's message on failure, and
        /// "" when no branch returns: the Sevkiyat operations, an unknown IslemTuru, or a helper
        /// reply that matches neither the ok test nor the error test. Operation names are matched
        /// ignoring case.
        /// </summary>
        public string MobilFisislem(string IslemTuru, string Data)
        {
            try
            { 

            // Runs first, so the GlobalClass server, login, database, company, period and flag
            // values used below are all read after it.
            GlobalClass.ReadSetting();

            // Data needs at least six '#'-separated fields: the database for con, the database for
            // rcon, three name templates and the record id. Fewer fields throw
            // IndexOutOfRangeException, and a null Data throws too; the outer catch returns either
            // as "Error: ...". Example: "A#B#C#D#E#42" gives Ref "42", and fields past the sixth
            // are ignored.
            string[] DataSplit = Data.Split('#');

            string LogoSqlDatabase = DataSplit[0];
            string SolretorSqlDatabase = DataSplit[1];
            string sorgufirmalı = DataSplit[2];
            string sorgufirmalıdonemlı = DataSplit[3];
            string sorgufirmalıdonemlıwiev = DataSplit[4];
            // Ref is the record id as text; it is bound as @ID for every rcmd statement and is
            // also passed to the helpers.
            string Ref = DataSplit[5];


            // "LD.." is a regex meaning LD followed by any two characters, in any case, so "LD01"
            // or "ldXY" is replaced by GlobalClass.LogoDatabase. "LFD01" does not match, because
            // its L and D are not adjacent. The next line handles that form, and it also scans
            // whatever text this line has just inserted.
            LogoSqlDatabase = System.Text.RegularExpressions.Regex.Replace(LogoSqlDatabase, "LD..", GlobalClass.LogoDatabase, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            LogoSqlDatabase = System.Text.RegularExpressions.Regex.Replace(LogoSqlDatabase, "LFD..", GlobalClass.LogoFirmaDatabase, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Each "_000" becomes "_" plus the company number. For example, with FirmaNo "125",
            // "T_000" becomes "T_125".
            sorgufirmalı = System.Text.RegularExpressions.Regex.Replace(sorgufirmalı, "_000", "_" + GlobalClass.FirmaNo, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // This template takes both company and period: with FirmaNo "125" and DonemNo "01",
            // "T_000_00" becomes "T_125_01". The view template on the next line gets the same
            // rewrite.
            sorgufirmalıdonemlı = System.Text.RegularExpressions.Regex.Replace(sorgufirmalıdonemlı, "_000_00", "_" + GlobalClass.FirmaNo + "_" + GlobalClass.DonemNo, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            sorgufirmalıdonemlıwiev = System.Text.RegularExpressions.Regex.Replace(sorgufirmalıdonemlıwiev, "_000_00", "_" + GlobalClass.FirmaNo + "_" + GlobalClass.DonemNo, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Assigned only after both connections are open; every connection failure returns
            // before this point, so no branch runs with a closed helper.
            RdyLogoFisiModul ojekt;


                try
                {

                    // If Open throws, the catch below closes both connections, returns the
                    // exception text, and no branch runs.
                    con.ConnectionString = BaglantiCumlesi(LogoSqlDatabase);
                    con.Open();

                    // Unlike the catch below, this else returns a fixed message without exception
                    // details.
                    if (con.State == System.Data.ConnectionState.Open)
                    {

                        cmd.Connection = con;
                        // SET DATEFORMAT dmy makes SQL Server read ambiguous date strings as
                        // day-month-year for the rest of this session. It covers every later
                        // command on con, including those the helpers run through it, so it has to
                        // run before they are handed the connection.
                        cmd.CommandText = "Set DateFormat dmy";

                        cmd.ExecuteNonQuery();





                        // rcon is opened only once con is ready; a throw here also lands in the
                        // catch that closes both and returns.
                        rcon.ConnectionString = BaglantiCumlesi(SolretorSqlDatabase);
                        rcon.Open();

                        // Nothing more is needed once rcon is open; setup carries on after this
                        // try.
                        if (rcon.State == System.Data.ConnectionState.Open)
                        {




                        }
                        else
                        {
                            // Closing is wrapped so that a failure while closing cannot replace
                            // the message returned below.
                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return "Error: Solretor Sql Bağlantı Sağlanamadı";

                        }


                    }
                    else
                    {
                        try
                        {
                            rcon.Close();
                            con.Close();
                        }
                        catch
                        { }

                        return "Error: Sql Bağlantı Sağlanamadı";

                    }

                }
                catch (Exception e)
                {
                try
                {
                    rcon.Close();
                    con.Close();
                }
                catch
                { }

                // Appending e uses its ToString, so the returned text carries the exception type,
                // message and stack trace.
                return "Error: Sql Bağlantı Sağlanamadı: " + e;

                }


                // ojekt is built only after both connections are open, and most branches below
                // hand their work to it.
                ojekt = new RdyLogoFisiModul();

                try
                {

                    // The helper gets these same connection objects rather than new ones. It
                    // therefore shares con's date format, and the closes done here also end its
                    // access.
                    ojekt.con = con;
                    ojekt.rcon = rcon;
                    ojekt.sorgufirmalı = sorgufirmalı ;
                    ojekt.sorgufirmalıdonemlı = sorgufirmalıdonemlı;
                    ojekt.sorgufirmalıdonemlıwiev = sorgufirmalıdonemlıwiev;
                    ojekt.Sqldatabase = LogoSqlDatabase;
                    ojekt.solretorSqldatabase = SolretorSqlDatabase;
                }
                catch (Exception e)
                {
                    return "Error: Sql Bağlantı Sağlanamadı: " + e;
                }

                // Cleared because rcmd outlives each call: otherwise @ID and an earlier call's
                // @LFREF or @FISNO would still be attached, and adding @ID again would clash. @ID
                // is bound once here for every rcmd statement below.
                rcmd.Parameters.Clear();
                rcmd.Parameters.AddWithValue("@ID", Ref);

                // Both sides are lowered, so the match ignores case; a null IslemTuru throws here
                // and ends in the outer catch.
                if (IslemTuru.ToLower().Equals("RdysMobilFis_Depo_isle".ToLower()))
                {

                    // ObjectFlag "1" takes the object interface, which passes ojekt.Logofisixml to
                    // LogoObjectClass and reads back a '#'-separated reply. Any other value, "0"
                    // included, takes ojekt's direct methods, which return string arrays.
                    if (GlobalClass.ObjectFlag.Equals("1"))
                    {

                        // The write below reads ojekt.Logofisixml after this call, so this call
                        // has to come first.
                        ojekt.LogoObjectFisisle(Ref);


                        LogoObjectClass logobje = new LogoObjectClass();
                        // The second argument names the record kind. A reply holding neither "ok:"
                        // nor "Error:" matches no case below, and the method ends with "".
                        string returnjson = logobje.LogoObjectWrite("json", "MALZEME_FISI", ojekt.Logofisixml);


                        // A successful reply must split on '#' into at least three parts. For a
                        // reply like "ok:#R#N", donus[1] is "R", stored as LFREF, and donus[2] is
                        // "N", stored as FISNO. Fewer parts throw, and the outer catch returns the
                        // exception.
                        if (returnjson.Contains("ok:"))
                        {

                            string[] donus = returnjson.Split('#');

                            rcmd.Connection = rcon;
                            // ONAY becomes '5' after a successful post; @ID is the Ref already
                            // bound before the dispatch.
                            rcmd.CommandText = "UPDATE DEPOTRANSFIS SET ONAY='5',LFREF=@LFREF,FISNO=@FISNO WHERE ID=@ID";
                            rcmd.Parameters.AddWithValue("@LFREF", donus[1]);
                            rcmd.Parameters.AddWithValue("@FISNO", donus[2]);
                            rcmd.ExecuteNonQuery();
                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return "ok";

                        }
                        else if (returnjson.Contains("Error:"))
                        {

                            // On an object-interface error the caller only gets the reply text;
                            // the finally at the end closes the connections.
                            return returnjson;

                        }

                    }
                    else
                    {

                        // The direct result is read by position: [0] holds "ok" or "error", [1]
                        // the message on error, and [2] the new reference on success.
                        string[] cevap = ojekt.LogoNormalFisisle(Ref);

                        if (cevap[0].Contains("ok"))
                        {


                            rcmd.Connection = rcon;
                            // Only the reference is written here, since the direct result carries
                            // no slip number.
                            rcmd.CommandText = "UPDATE DEPOTRANSFIS SET ONAY='5',LFREF=@LFREF WHERE ID=@ID";
                            rcmd.Parameters.AddWithValue("@LFREF", cevap[2]);
                            rcmd.ExecuteNonQuery();
                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return "ok";

                        }
                        else if (cevap[0].Contains("error"))
                        {

                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            // The helper's message is returned as is, with no "Error" prefix
                            // added, so here only "ok" marks success.
                            return cevap[1];

                        }


                    }



                }
                else if (IslemTuru.ToLower().Equals("RdysMobilFis_Depo_GeriAl".ToLower()))
                {

                    if (GlobalClass.ObjectFlag.Equals("1"))
                    {

                        // Stays "0" when no DEPOTRANSFIS row has this ID, and the delete below is
                        // then called with "0".
                        string LFREF = "0";

                        rcmd.Connection = rcon;
                        rcmd.CommandText = "SELECT * FROM DEPOTRANSFIS WHERE ID=@ID";
                        // If several rows share the ID, the loop keeps the last LFREF read.
                        SqlDataReader drcmd = rcmd.ExecuteReader();

                        while (drcmd.Read())
                        {

                            LFREF = drcmd["LFREF"].ToString();


                        }
                        // The reader is closed before rcmd runs its UPDATE, since SqlClient allows
                        // only one open reader per connection unless multiple active result sets
                        // are enabled.
                        drcmd.Close();

                        LogoObjectClass logobje = new LogoObjectClass();
                        // Deletes the record through the reference stored when it was posted,
                        // using the same kind, "MALZEME_FISI".
                        string returnjson = logobje.LogoObjectDelete(LFREF, "MALZEME_FISI");


                        if (returnjson.Contains("ok:"))
                        {


                            rcmd.Connection = rcon;
                            // ONAY becomes '4', and LFREF goes back to '0', the same default the
                            // lookup above falls back to.
                            rcmd.CommandText = "UPDATE DEPOTRANSFIS SET ONAY='4',LFREF='0' WHERE ID=@ID";
                            rcmd.ExecuteNonQuery();
                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return "ok";

                        }
                        else if (returnjson.Contains("Error:"))
                        {

                            return returnjson;

                        }

                    }
                    else
                    {

                        string LFREF = "0";


                        rcmd.Connection = rcon;
                        rcmd.CommandText = "SELECT * FROM DEPOTRANSFIS WHERE ID=@ID";
                        SqlDataReader drcmd = rcmd.ExecuteReader();

                        while (drcmd.Read())
                        {

                            LFREF = drcmd["LFREF"].ToString();


                        }
                        drcmd.Close();


                        // The direct path takes the transfer back through its stored reference,
                        // not through Ref.
                        string[] cevap = ojekt.Logodepotransfergerial(LFREF);

                        if (cevap[0].Contains("ok"))
                        {


                            rcmd.Connection = rcon;
                            rcmd.CommandText = "UPDATE DEPOTRANSFIS SET ONAY='4',LFREF='0' WHERE ID=@ID";
                            rcmd.ExecuteNonQuery();
                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return "ok";
                        }
                        else if (cevap[0].Contains("error"))
                        {

                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return cevap[1];

                        }


                    }


                }
                else if (IslemTuru.ToLower().Equals("RdysMobilFis_MaiGiris_isle".ToLower()))
                {

                    // kmk gets the same connections, names and Ref, and runs yukleHesapla before
                    // anything is posted. If any of this throws, the branch returns at once and
                    // nothing is posted.
                    KMK_Hesaplama_Class kmk=new KMK_Hesaplama_Class();

                    try
                    {
                        kmk.con = con;
                        kmk.rcon = rcon;
                        kmk.sorgufirmalı = sorgufirmalı;
                        kmk.sorgufirmalıdonemlı = sorgufirmalıdonemlı;
                        kmk.sorgufirmalıdonemlıwiev = sorgufirmalıdonemlıwiev;
                        kmk.Sqldatabase = LogoSqlDatabase;
                        kmk.solretorSqldatabase = SolretorSqlDatabase;
                        kmk.degistirref = Ref;
                        kmk.yukleHesapla();
                    }
                    catch (Exception e)
                    {
                        // Any failure during setup or in yukleHesapla is reported with this
                        // connection message, whatever its cause, followed by the exception text.
                        return "Error: Sql Bağlantı Sağlanamadı: " + e;
                    }
                    finally
                    {
                        // Runs whether yukleHesapla succeeds or throws, before the catch's return
                        // completes.
                        kmk.Dispose();
                    }

                        // Posting starts only after kmk has finished and been disposed.
                        if (GlobalClass.ObjectFlag.Equals("1"))
                        {


                        // As in the Depo branch, the write right after this call reads
                        // ojekt.Logofisixml, here with "ALIM_IRSALIYE" as the record kind.
                        ojekt.LogoObjectsatinalmairsaliyeisle(Ref);
                        LogoObjectClass logobje = new LogoObjectClass();
                        string returnjson = logobje.LogoObjectWrite("json", "ALIM_IRSALIYE", ojekt.Logofisixml);


                        if (returnjson.Contains("ok:"))
                        {

                            string[] donus= returnjson.Split('#');

                            rcmd.Connection = rcon;
                            // DRM becomes '1' on KMKFIS, with the reference and number taken from
                            // the reply parts as in the Depo branch.
                            rcmd.CommandText = "UPDATE KMKFIS SET DRM = '1', LFREF = @LFREF,FISNO=@FISNO WHERE ID = @ID";
                            rcmd.Parameters.AddWithValue("@LFREF", donus[1]);
                            rcmd.Parameters.AddWithValue("@FISNO", donus[2]);
                            rcmd.ExecuteNonQuery();
                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return "ok";

                        }
                        else if (returnjson.Contains("Error:"))
                        {
                          
                            return returnjson;

                        }

                        }
                        else
                        {

                            // The result uses the same [0]/[1]/[2] layout as the Depo direct path.
                            string[] cevap = ojekt.Logosatinalmairsaliyesle(Ref);

                            if (cevap[0].Contains("ok"))
                            {


                                rcmd.Connection = rcon;
                                rcmd.CommandText = "UPDATE KMKFIS SET DRM = '1', LFREF = @LFREF WHERE ID = @ID";
                                rcmd.Parameters.AddWithValue("@LFREF", cevap[2]);
                                rcmd.ExecuteNonQuery();
                                try
                                {
                                    rcon.Close();
                                    con.Close();
                                }
                                catch
                                { }

                                return "ok";

                            }
                            else if (cevap[0].Contains("error"))
                            {

                                try
                                {
                                    rcon.Close();
                                    con.Close();
                                }
                                catch
                                { }

                                return cevap[1];

                            }


                        }

                }
                else if (IslemTuru.ToLower().Equals("RdysMobilFis_MaiGiris_GeriAl".ToLower()))
                {

                    if (GlobalClass.ObjectFlag.Equals("1"))
                    {

                        // The reference to delete comes from KMKFIS; "0" stays when no row
                        // matches.
                        string LFREF = "0";

                        rcmd.Connection = rcon;
                        rcmd.CommandText = "SELECT * FROM KMKFIS WHERE ID=@ID";
                        SqlDataReader drcmd = rcmd.ExecuteReader();

                        while (drcmd.Read())
                        {

                            LFREF = drcmd["LFREF"].ToString();


                        }
                        drcmd.Close();

                        LogoObjectClass logobje = new LogoObjectClass();
                        // The record kind matches the one used when posting.
                        string returnjson = logobje.LogoObjectDelete(LFREF, "ALIM_IRSALIYE");


                        if (returnjson.Contains("ok:"))
                        {


                            rcmd.Connection = rcon;
                            // DRM and LFREF both go back to '0'.
                            rcmd.CommandText = "UPDATE KMKFIS SET DRM='0',LFREF='0' WHERE ID=@ID";
                            rcmd.ExecuteNonQuery();
                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return "ok";

                        }
                        else if (returnjson.Contains("Error:"))
                        {

                            return returnjson;

                        }

                    }
                    else
                    {

                        string LFREF = "0";


                        rcmd.Connection = rcon;
                        rcmd.CommandText = "SELECT * FROM KMKFIS WHERE ID=@ID";
                        SqlDataReader drcmd = rcmd.ExecuteReader();

                        while (drcmd.Read())
                        {

                            LFREF = drcmd["LFREF"].ToString();


                        }
                        drcmd.Close();


                        // KMCFIS take-backs below use this same Logoirsaliyegerial call.
                        string[] cevap = ojekt.Logoirsaliyegerial(LFREF);

                        if (cevap[0].Contains("ok"))
                        {


                            rcmd.Connection = rcon;
                            rcmd.CommandText = "UPDATE KMKFIS SET DRM='0',LFREF='0' WHERE ID=@ID";
                            rcmd.ExecuteNonQuery();
                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return "ok";
                        }
                        else if (cevap[0].Contains("error"))
                        {

                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return cevap[1];

                        }


                    }


                }
                else if (IslemTuru.ToLower().Equals("RdysMobilFis_MalCikis_isle".ToLower()))
                {


                    // kmc gets the same setup as kmk in the MaiGiris branch, runs yukleHesapla,
                    // and is disposed before posting; a throw ends the branch with the connection
                    // message.
                    KMC_Hesaplama_Class kmc = new KMC_Hesaplama_Class();

                    try
                    {
                        kmc.con = con;
                        kmc.rcon = rcon;
                        kmc.sorgufirmalı = sorgufirmalı;
                        kmc.sorgufirmalıdonemlı = sorgufirmalıdonemlı;
                        kmc.sorgufirmalıdonemlıwiev = sorgufirmalıdonemlıwiev;
                        kmc.Sqldatabase = LogoSqlDatabase;
                        kmc.solretorSqldatabase = SolretorSqlDatabase;
                        kmc.degistirref = Ref;
                        kmc.yukleHesapla();
                    }
                    catch (Exception e)
                    {
                        return "Error: Sql Bağlantı Sağlanamadı: " + e;
                    }
                    finally
                    {
                        kmc.Dispose();
                    }
                        if (GlobalClass.ObjectFlag.Equals("1"))
                        {


                            // As in MaiGiris, the write reads ojekt.Logofisixml after this call,
                            // here with the kind "SATIS_IRSALIYE".
                            ojekt.LogoObjectsatisirsaliyeisle(Ref);
                            LogoObjectClass logobje = new LogoObjectClass();
                            string returnjson = logobje.LogoObjectWrite("json", "SATIS_IRSALIYE", ojekt.Logofisixml);


                            if (returnjson.Contains("ok:"))
                            {
                                string[] donus= returnjson.Split('#');

                                rcmd.Connection = rcon;
                                rcmd.CommandText = "UPDATE KMCFIS SET DRM = '1', LFREF = @LFREF,FISNO=@FISNO WHERE ID = @ID";
                                rcmd.Parameters.AddWithValue("@LFREF", donus[1]);
                                rcmd.Parameters.AddWithValue("@FISNO", donus[2]);
                                rcmd.ExecuteNonQuery();
                                try
                                {
                                    rcon.Close();
                                    con.Close();
                                }
                                catch
                                { }

                                return "ok";

                            }
                            else if (returnjson.Contains("Error:"))
                            {

                                return returnjson;

                            }

                        }
                        else
                        {
                            // Only this direct path reads FISNO first. It stays "" when no KMCFIS
                            // row matches and is passed to the helper together with Ref.
                            string fisno = "";

                            rcmd.Connection = rcon;
                            rcmd.CommandText = "SELECT * FROM KMCFIS WHERE ID=@ID";
                            SqlDataReader drcmd = rcmd.ExecuteReader();

                            while (drcmd.Read())
                            {
                                fisno = drcmd["FISNO"].ToString();


                            }
                            drcmd.Close();


                            // The array is read by position, as in the other direct branches.
                            string[] cevap = ojekt.Logosatisirsaliyesle(Ref,fisno);

                            if (cevap[0].Contains("ok"))
                            {


                                rcmd.Connection = rcon;
                                rcmd.CommandText = "UPDATE KMCFIS SET DRM = '1', LFREF = @LFREF WHERE ID = @ID";
                                rcmd.Parameters.AddWithValue("@LFREF", cevap[2]);
                                rcmd.ExecuteNonQuery();
                                try
                                {
                                    rcon.Close();
                                    con.Close();
                                }
                                catch
                                { }

                                return "ok";

                            }
                            else if (cevap[0].Contains("error"))
                            {

                                try
                                {
                                    rcon.Close();
                                    con.Close();
                                }
                                catch
                                { }

                                return cevap[1];

                            }


                        }

                }
                else if (IslemTuru.ToLower().Equals("RdysMobilFis_MalCikis_GeriAl".ToLower()))
                {

                    if (GlobalClass.ObjectFlag.Equals("1"))
                    {

                        // The reference comes from KMCFIS and stays "0" when no row matches.
                        string LFREF = "0";

                        rcmd.Connection = rcon;
                        rcmd.CommandText = "SELECT * FROM KMCFIS WHERE ID=@ID";
                        SqlDataReader drcmd = rcmd.ExecuteReader();

                        while (drcmd.Read())
                        {

                            LFREF = drcmd["LFREF"].ToString();


                        }
                        drcmd.Close();

                        LogoObjectClass logobje = new LogoObjectClass();
                        // Deleted with "SATIS_IRSALIYE", the kind used when posting.
                        string returnjson = logobje.LogoObjectDelete(LFREF, "SATIS_IRSALIYE");


                        if (returnjson.Contains("ok:"))
                        {


                            rcmd.Connection = rcon;
                            rcmd.CommandText = "UPDATE KMCFIS SET DRM='0',LFREF='0' WHERE ID=@ID";
                            rcmd.ExecuteNonQuery();
                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return "ok";

                        }
                        else if (returnjson.Contains("Error:"))
                        {

                            return returnjson;

                        }

                    }
                    else
                    {

                        string LFREF = "0";


                        rcmd.Connection = rcon;
                        rcmd.CommandText = "SELECT * FROM KMCFIS WHERE ID=@ID";
                        SqlDataReader drcmd = rcmd.ExecuteReader();

                        while (drcmd.Read())
                        {

                            LFREF = drcmd["LFREF"].ToString();


                        }
                        drcmd.Close();


                        // This is the same method as in the MaiGiris take-back, here fed the
                        // KMCFIS reference.
                        string[] cevap = ojekt.Logoirsaliyegerial(LFREF);

                        if (cevap[0].Contains("ok"))
                        {


                            rcmd.Connection = rcon;
                            rcmd.CommandText = "UPDATE KMCFIS SET DRM='0',LFREF='0' WHERE ID=@ID";
                            rcmd.ExecuteNonQuery();
                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return "ok";
                        }
                        else if (cevap[0].Contains("error"))
                        {

                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return cevap[1];

                        }


                    }


                }
                else if (IslemTuru.ToLower().Equals("RdysMobilFis_Sevkiyat_isle".ToLower()))
                {

                    // Only the status changes: no helper is called and no reply is checked. The
                    // branch does not return, so control leaves the try, the connections are
                    // closed, and the method returns "".
                    rcmd.Connection = rcon;
                    rcmd.CommandText = "UPDATE SEVKIYATFIS SET DRM='5' WHERE ID=@ID";
                    rcmd.ExecuteNonQuery();


                }
                else if (IslemTuru.ToLower().Equals("RdysMobilFis_Sevkiyat_GeriAl".ToLower()))
                {

                        rcmd.Connection = rcon;
                        // The take-back sets DRM to '1' and likewise ends with "" rather than
                        // "ok".
                        rcmd.CommandText = "UPDATE SEVKIYATFIS SET DRM='1' WHERE ID=@ID";
                        rcmd.ExecuteNonQuery();

                }
                else if (IslemTuru.ToLower().Equals("RdysMobilFis_Sayım_isle".ToLower()))
                {

                    if (GlobalClass.ObjectFlag.Equals("1"))
                    {

                        // Count surplus is handled first, then the shortage; each posted slip
                        // keeps its own reference, LFREF for the surplus and LEREF for the
                        // shortage.
                        string cevapef = ojekt.LogoObjectsayimfazlasiFisisle(Ref);
                        // Stays "" unless the surplus step reached the write, so the check at the
                        // end can only report a surplus that was actually written.
                        string returnjsonef = "";


                        // Here the helper returns a single string rather than an array; only a
                        // reply holding "ok:" leads to a write.
                        if (cevapef.Contains("ok:"))
                        {
                            LogoObjectClass logobje = new LogoObjectClass();
                            // Writes ojekt.Logofisixml as it stands after the surplus call, before
                            // the shortage call runs.
                            returnjsonef = logobje.LogoObjectWrite("json", "MALZEME_FISI", ojekt.Logofisixml);

                            if (returnjsonef.Contains("ok:"))
                            {
                                string[] donus= returnjsonef.Split('#');

                                rcmd.Connection = rcon;
                                // DRM becomes '2' with the surplus reference. FISNO is set again
                                // if the shortage is also written, so the shortage number then
                                // replaces this one.
                                rcmd.CommandText = "UPDATE SAYIMFIS SET DRM = '2', LFREF = @LFREF,FISNO=@FISNO WHERE ID = @ID";
                                rcmd.Parameters.AddWithValue("@LFREF", donus[1]);
                                rcmd.Parameters.AddWithValue("@FISNO", donus[2]);
                                rcmd.ExecuteNonQuery();

                            }
                            else if (returnjsonef.Contains("Error:"))
                            {

                                return returnjsonef;

                            }

                        }


                      // The shortage step runs unless the surplus write reported "Error:".
                      string cevapee = ojekt.LogoObjectsayimeksigiFisisle(Ref);


                        // A shortage reply without "ok:" leaves the result to the surplus check
                        // below; if that also fails, the method ends with "".
                        if (cevapee.Contains("ok:"))
                        {
                            LogoObjectClass logobje = new LogoObjectClass();
                            string returnjsonee = logobje.LogoObjectWrite("json", "MALZEME_FISI", ojekt.Logofisixml);

                            if (returnjsonee.Contains("ok:"))
                            {
                                string[] donus= returnjsonee.Split('#');

                                rcmd.Connection = rcon;
                                // Parameters are reset here so @LFREF and @FISNO from the surplus
                                // step are not added twice.
                                rcmd.CommandText = "UPDATE SAYIMFIS SET DRM = '2', LEREF = @LEREF,FISNO=@FISNO WHERE ID = @ID";
                                rcmd.Parameters.Clear();
                                rcmd.Parameters.AddWithValue("@ID", Ref);
                                rcmd.Parameters.AddWithValue("@LEREF", donus[1]);
                                rcmd.Parameters.AddWithValue("@FISNO", donus[2]);
                                rcmd.ExecuteNonQuery();
                                try
                                {
                                    rcon.Close();
                                    con.Close();
                                }
                                catch
                                { }

                                return "ok";

                            }
                            else if (returnjsonee.Contains("Error:"))
                            {

                                return returnjsonee;

                            }
                        }

                        // Only the surplus was posted.
                        if (returnjsonef.Contains("ok:"))
                        {
                            return "ok";
                        }


                    }
                    else
                    {
                        // The direct path runs the shortage first and the surplus second, the
                        // reverse of the object path, and collects each failed step's message in
                        // hatalar.
                        string hatalar = "";

                        // Each result is an array: [0] the status, [1] the message, [2] the
                        // reference.
                        string[] cevapee = ojekt.Logosayimeksigiisle(Ref);

                        if(cevapee[0].Contains("ok"))
                        {

                        }


                        if (cevapee[0].Contains("error"))
                        {
                            hatalar += cevapee[1];
                        }

                        // The surplus step runs even when the shortage step failed.
                        string[] cevapef = ojekt.Logosayimfazlasiisle(Ref);

                        if (cevapef[0].Contains("ok"))
                        {

                        }

                        if (cevapef[0].Contains("error"))
                        {
                            hatalar += cevapef[1];
                        }



                        // One success is enough. Both cevapee[2] and cevapef[2] are written,
                        // whichever step succeeded, and any message gathered in hatalar is not
                        // returned.
                        if (cevapef[0].Contains("ok") || cevapee[0].Contains("ok"))
                        {


                            rcmd.Connection = rcon;
                            rcmd.CommandText = "UPDATE SAYIMFIS SET DRM='2',LEREF=@LEREF,LFREF=@LFREF WHERE ID=@ID";
                            rcmd.Parameters.AddWithValue("@LEREF", cevapee[2]);
                            rcmd.Parameters.AddWithValue("@LFREF", cevapef[2]);
                            rcmd.ExecuteNonQuery();
                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return "ok";

                        }
                        else if (cevapee[0].Contains("error") || cevapef[0].Contains("error"))
                        {

                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            // The messages are joined with no separator, so "A" then "B" give
                            // "Error:AB". If neither step reports "ok" or "error", neither branch
                            // runs and the method returns "".
                            return "Error:" + hatalar;

                        }


                    }
                }
                else if (IslemTuru.ToLower().Equals("RdysMobilFis_Sayım_GeriAl".ToLower()))
                {

                    if (GlobalClass.ObjectFlag.Equals("1"))
                    {

                        // Both references default to "0". Each slip is deleted only if its
                        // reference parses above zero, so when both are "0" nothing is deleted and
                        // the method ends with "".
                        string LFREF = "0";
                        string LEREF = "0";

                        rcmd.Connection = rcon;
                        rcmd.CommandText = "SELECT * FROM SAYIMFIS WHERE ID=@ID";
                        SqlDataReader drcmd = rcmd.ExecuteReader();

                        while (drcmd.Read())
                        {

                            LFREF = drcmd["LFREF"].ToString();
                            LEREF = drcmd["LEREF"].ToString();


                        }
                        drcmd.Close();

                        LogoObjectClass logobje = new LogoObjectClass();

                        string returnjsonLF = "";

                        // int.Parse needs digits: a NULL column reads as "" and throws
                        // FormatException, which the outer catch returns as "Error: ...".
                        if (int.Parse(LFREF) > 0)
                        {

                            // Both surplus and shortage are deleted as "MALZEME_FISI", the kind
                            // they were written with.
                            returnjsonLF = logobje.LogoObjectDelete(LFREF, "MALZEME_FISI");

                            if (returnjsonLF.Contains("ok:"))
                            {

                                rcmd.Connection = rcon;
                                // DRM goes back to 0; the shortage slip, if any, is taken back next.
                                rcmd.CommandText = "UPDATE SAYIMFIS SET DRM='0',LFREF='0' WHERE ID=@ID";
                                rcmd.ExecuteNonQuery();

                            }
                            else if (returnjsonLF.Contains("Error:"))
                            {

                                // The shortage slip is left in place when the surplus delete
                                // fails.
                                return returnjsonLF;

                            }

                        }


                        // Reached after a successful surplus delete, or when LFREF is not above
                        // zero.
                        if (int.Parse(LEREF) > 0)
                        {

                            string returnjsonLE = logobje.LogoObjectDelete(LEREF, "MALZEME_FISI");

                            if (returnjsonLE.Contains("ok:"))
                            {

                                rcmd.Connection = rcon;
                                rcmd.CommandText = "UPDATE SAYIMFIS SET DRM='0',LEREF='0' WHERE ID=@ID";
                                rcmd.ExecuteNonQuery();
                                try
                                {
                                    rcon.Close();
                                    con.Close();
                                }
                                catch
                                { }

                                return "ok";

                            }
                            else if (returnjsonLE.Contains("Error:"))
                            {

                                return returnjsonLE;

                            }

                        }

                        // Only the surplus was taken back.
                        if (returnjsonLF.Contains("ok:"))
                        {
                            return "ok";
                        }

                    }
                    else
                    {

                        // In this path both references go to the helpers as read, "0" included.
                        string LFREF = "0";
                        string LEREF = "0";


                        rcmd.Connection = rcon;
                        rcmd.CommandText = "SELECT * FROM SAYIMFIS WHERE ID=@ID";
                        SqlDataReader drcmd = rcmd.ExecuteReader();

                        while (drcmd.Read())
                        {

                            LFREF = drcmd["LFREF"].ToString();
                            LEREF = drcmd["LEREF"].ToString();

                        }
                        drcmd.Close();


                        // The surplus reversal is always attempted, even when LFREF is "0", and
                        // the shortage reversal follows it.
                        string[] cevapLF = ojekt.Logosayimfazlasigerial(LFREF);

                        if (cevapLF[0].Contains("ok"))
                        {


                            rcmd.Connection = rcon;
                            rcmd.CommandText = "UPDATE SAYIMFIS SET DRM='0',LFREF='0' WHERE ID=@ID";
                            rcmd.ExecuteNonQuery();
                        }
                        else if (cevapLF[0].Contains("error"))
                        {

                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            // The shortage reversal is skipped when this one fails.
                            return cevapLF[1];

                        }


                        // This is reached unless the surplus reversal reported "error".
                        string[] cevapLE = ojekt.Logosayimeksigigerial(LEREF);

                        if (cevapLE[0].Contains("ok"))
                        {


                            rcmd.Connection = rcon;
                            rcmd.CommandText = "UPDATE SAYIMFIS SET DRM='0',LEREF='0' WHERE ID=@ID";
                            rcmd.ExecuteNonQuery();
                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return "ok";
                        }
                        else if (cevapLE[0].Contains("error"))
                        {

                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return cevapLE[1];

                        }

                        // Only the surplus was taken back.
                        if (cevapLF[0].Contains("ok"))
                        {
                            return "ok";
                        }


                    }


                }
               
                else if (IslemTuru.ToLower().Equals("RdysMobilFis_Talep_isle".ToLower()))
                {

                    // talep gets the same connections and names as ojekt; only its Logofisixml is
                    // used afterwards.
                    Talep_Fisi_LogoObject_isle_Class talep = new Talep_Fisi_LogoObject_isle_Class();

                    talep.con = con;
                    talep.rcon = rcon;
                    talep.sorgufirmalı = sorgufirmalı;
                    talep.sorgufirmalıdonemlı = sorgufirmalıdonemlı;
                    talep.sorgufirmalıdonemlıwiev = sorgufirmalıdonemlıwiev;
                    talep.Sqldatabase = LogoSqlDatabase;
                    talep.solretorSqldatabase = SolretorSqlDatabase;



                    if (GlobalClass.ObjectFlag.Equals("1"))
                    {
                        // Logofisixml is copied into fisist before Dispose, so the write below
                        // still has the text once talep is released.
                        talep.LogoObjectFisisle(Ref);

                        string fisist=talep.Logofisixml;

                        talep.Dispose();

                        ojekt.LogoObjectsatisirsaliyeisle(Ref);
                        LogoObjectClass logobje = new LogoObjectClass();
                        // Written with the kind "TALEP"; the reply is checked and split like the
                        // others.
                        string returnjson = logobje.LogoObjectWrite("json", "TALEP", fisist);


                        if (returnjson.Contains("ok:"))
                        {

                            string[] donus= returnjson.Split('#');

                            rcmd.Connection = rcon;
                            // DRM becomes '1' on TALEPFIS, with the reference and number from the
                            // reply parts.
                            rcmd.CommandText = "UPDATE TALEPFIS SET DRM = '1', LFREF = @LFREF,FISNO=@FISNO WHERE ID = @ID";
                            rcmd.Parameters.AddWithValue("@LFREF", donus[1]);
                            rcmd.Parameters.AddWithValue("@FISNO", donus[2]);
                            rcmd.ExecuteNonQuery();
                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return "ok";

                        }
                        else if (returnjson.Contains("Error:"))
                        {

                            return returnjson;

                        }

                    }
                    else
                    {
                        // The direct path uses a separate helper, talep2, set up the same way and
                        // disposed right after its call.
                        Talep_Fisi_LogoMormal_isle_Class talep2 = new Talep_Fisi_LogoMormal_isle_Class();

                        talep2.con = con;
                        talep2.rcon = rcon;
                        talep2.sorgufirmalı = sorgufirmalı;
                        talep2.sorgufirmalıdonemlı = sorgufirmalıdonemlı;
                        talep2.sorgufirmalıdonemlıwiev = sorgufirmalıdonemlıwiev;
                        talep2.Sqldatabase = LogoSqlDatabase;
                        talep2.solretorSqldatabase = SolretorSqlDatabase;


                        // Returns the [0]/[1]/[2] layout read below.
                        string[] cevap = talep2.LogoNormalFisisle(Ref);
                        talep2.Dispose();


                        if (cevap[0].Contains("ok"))
                        {


                            rcmd.Connection = rcon;
                            rcmd.CommandText = "UPDATE TALEPFIS SET DRM = '1', LFREF = @LFREF WHERE ID = @ID";
                            rcmd.Parameters.AddWithValue("@LFREF", cevap[2]);
                            rcmd.ExecuteNonQuery();
                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return "ok";

                        }
                        else if (cevap[0].Contains("error"))
                        {

                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return cevap[1];

                        }


                    }
                }
                else if (IslemTuru.ToLower().Equals("RdysMobilFis_Talep_GeriAl".ToLower()))
                {

                    if (GlobalClass.ObjectFlag.Equals("1"))
                    {

                        // The reference comes from TALEPFIS; "0" stays when no row matches.
                        string LFREF = "0";

                        rcmd.Connection = rcon;
                        rcmd.CommandText = "SELECT * FROM TALEPFIS WHERE ID=@ID";
                        SqlDataReader drcmd = rcmd.ExecuteReader();

                        while (drcmd.Read())
                        {

                            LFREF = drcmd["LFREF"].ToString();


                        }
                        drcmd.Close();

                        LogoObjectClass logobje = new LogoObjectClass();
                        // Deleted with "TALEP", the kind used when writing.
                        string returnjson = logobje.LogoObjectDelete(LFREF, "TALEP");


                        if (returnjson.Contains("ok:"))
                        {


                            rcmd.Connection = rcon;
                            rcmd.CommandText = "UPDATE TALEPFIS SET DRM='0',LFREF='0' WHERE ID=@ID";
                            rcmd.ExecuteNonQuery();
                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return "ok";

                        }
                        else if (returnjson.Contains("Error:"))
                        {

                            return returnjson;

                        }

                    }
                    else
                    {

                        string LFREF = "0";


                        rcmd.Connection = rcon;
                        rcmd.CommandText = "SELECT * FROM TALEPFIS WHERE ID=@ID";
                        SqlDataReader drcmd = rcmd.ExecuteReader();

                        while (drcmd.Read())
                        {

                            LFREF = drcmd["LFREF"].ToString();


                        }
                        drcmd.Close();


                        // A new talep2 is set up for the take-back and disposed once
                        // LogoNormalFisigerial returns.
                        Talep_Fisi_LogoMormal_isle_Class talep2 = new Talep_Fisi_LogoMormal_isle_Class();

                        talep2.con = con;
                        talep2.rcon = rcon;
                        talep2.sorgufirmalı = sorgufirmalı;
                        talep2.sorgufirmalıdonemlı = sorgufirmalıdonemlı;
                        talep2.sorgufirmalıdonemlıwiev = sorgufirmalıdonemlıwiev;
                        talep2.Sqldatabase = LogoSqlDatabase;
                        talep2.solretorSqldatabase = SolretorSqlDatabase;


                        string[] cevap = talep2.LogoNormalFisigerial(LFREF);
                        talep2.Dispose();

                        if (cevap[0].Contains("ok"))
                        {


                            rcmd.Connection = rcon;
                            rcmd.CommandText = "UPDATE TALEPFIS SET DRM='0',LFREF='0' WHERE ID=@ID";
                            rcmd.ExecuteNonQuery();
                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return "ok";
                        }
                        else if (cevap[0].Contains("error"))
                        {

                            try
                            {
                                rcon.Close();
                                con.Close();
                            }
                            catch
                            { }

                            return cevap[1];

                        }


                    }


                }



            }
            catch (Exception e)
            {
                // Any exception, including bad Data or a failed UPDATE, comes back as text.
                return "Error: " + e;
            }
            finally
            {
                // Every way out closes both connections, so this instance can serve the next call.
                try
                {
                    // Close does not throw on a connection that is already closed or never opened,
                    // so closing again after a branch has done so has no effect.
                    rcon.Close();
                    con.Close();
                }
                catch
                { }
            }



            // Reached only when the try ends without returning: the Sevkiyat branches, an unknown
            // IslemTuru, or a reply that matches neither the success test nor the error test. The
            // finally has already closed both connections by now.
            try
            {
                rcon.Close();
                con.Close();
            }
            catch
            { }



            // An empty result means no branch returned, and that includes a Sevkiyat status change
            // that did run.
            return "";



        }




    }
}
