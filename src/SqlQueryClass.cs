/*
 * Runs a caller-supplied SQL text on the server named in the GlobalClass settings and returns the
 * result sets as XML or JSON. Each call reloads the settings and opens its own connection. It then
 * sets the session date format, rewrites placeholder names in the text with the configured
 * database, firm and period values, and saves the rewritten text to SqlQuery.txt. Finally it fills
 * a DataSet named DATA and serializes it. Failures come back as strings starting with Error:, and
 * the connection is closed before each return inside the open branch and its catch.
 */
using System;


using System.Xml.Linq;

using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;


using Newtonsoft.Json;

namespace BelvaVik
{
    public class SqlQueryClass
    {

        SqlConnection con = new SqlConnection();
        SqlCommand cmd = new SqlCommand();

        public string SqlQuery(string DataType, string Query)
        {
            

            SqlConnection mycon = new SqlConnection();
            SqlCommand mycomm = new SqlCommand();

            GlobalClass.ReadSetting();

            DataSet myTablo = new DataSet();

            myTablo.Clear();
            myTablo.DataSetName = "DATA";

            try
            {

                // No database is named, so table names rely on the LD.. and LFD.. prefixes
                // rewritten below or on the login's default database.
                mycon.ConnectionString = "Server=" + GlobalClass.SqlServer + ";User ID=" + GlobalClass.SqlUser + ";Password=" + GlobalClass.SqlPassword;

                try
                {
                    mycon.Open();
                    if (mycon.State == ConnectionState.Open)
                    {
                        mycomm.Connection = mycon;
                        // Runs first on the same connection so that date literals in the query are
                        // read as day/month/year for this session.
                        mycomm.CommandText = "Set DateFormat dmy";
                        mycomm.ExecuteNonQuery();



                        string myqr = Query;

                        // Placeholders are replaced without regard to case, and the firm rule runs
                        // before the period rule. Example: with LogoFirmaDatabase DB, FirmaNo 001
                        // and DonemNo 01, lfd..T_000_00_X becomes DB..T_001_01_X.
                        myqr = Regex.Replace(myqr, @"LD\.\.", GlobalClass.LogoDatabase + "..", RegexOptions.IgnoreCase);
                        myqr = Regex.Replace(myqr, @"LFD\.\.", GlobalClass.LogoFirmaDatabase + "..", RegexOptions.IgnoreCase);
                        myqr = Regex.Replace(myqr, "_000_", "_" + GlobalClass.FirmaNo + "_", RegexOptions.IgnoreCase);
                        myqr = Regex.Replace(myqr, "_00_", "_" + GlobalClass.DonemNo + "_", RegexOptions.IgnoreCase);

                        // The copy of the query is only kept for reading; a folder that can't be
                        // written, or another call writing it at the same time, must not stop the query.
                        try
                        {
                            File.WriteAllText(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\SqlQuery.txt", myqr);
                        }
                        catch (IOException)
                        {
                        }
                        catch (UnauthorizedAccessException)
                        {
                        }


                        SqlDataAdapter myAdapter = new SqlDataAdapter(myqr, mycon);

                        // Each result set becomes its own table, named Table, Table1 and so on.
                        myAdapter.Fill(myTablo);

                        // Case-sensitive: a DataType other than xml or json skips both branches
                        // and ends at the empty return at the end of the method, after the
                        // connection is closed there.
                        if (DataType.Equals("xml"))
                        {
                            try
                            {
                                mycon.Close();
                            }
                            catch
                            {
                            }
                            

                            return myTablo.GetXml();
                        }
                        else if (DataType.Equals("json"))
                        {
                            XDocument doc = XDocument.Parse(myTablo.GetXml());
                            // Each table is an array even when it has one row.
                            XNamespace json = "http://james.newtonking.com/projects/json";
                            foreach (XElement satir in doc.Root.Elements()) satir.SetAttributeValue(json + "Array", "true");
                            string jsonText = JsonConvert.SerializeXNode(doc);

                            try
                            {
                                mycon.Close();
                            }
                            catch
                            {
                            }
                            
                            return jsonText;
                        }
                    }
                    else
                    {
                        try
                        {
                            mycon.Close();
                        }
                        catch
                        {
                        }
                        
                        return "Error: Sql Bağlantı Sağlanamadı";
                    }

                }
                catch (Exception ex)
                {
                    // Failures in opening, querying or converting all land here, so the exception
                    // text appended below is what tells them apart.
                    try
                    {
                        mycon.Close();
                    }
                    catch
                    {
                    }
                    
                    return "Error: Sql Bağlantı Sağlanamadı: " + ex.ToString();

                }



            }
            catch (Exception ex)
            {
                return "Error: " + ex.ToString();
            }

            try
            {
                mycon.Close();
            }
            catch
            {
            }
           

            return "";

        }

    }
}
