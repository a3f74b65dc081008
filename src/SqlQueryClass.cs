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

                mycon.ConnectionString = "Server=" + GlobalClass.SqlServer + ";User ID=" + GlobalClass.SqlUser + ";Password=" + GlobalClass.SqlPassword;

                try
                {
                    mycon.Open();
                    if (mycon.State == ConnectionState.Open)
                    {
                        mycomm.Connection = mycon;
                        mycomm.CommandText = "Set DateFormat dmy";
                        mycomm.ExecuteNonQuery();



                        string myqr = Query;

                        myqr = Regex.Replace(myqr, @"LD\.\.", GlobalClass.LogoDatabase + "..", RegexOptions.IgnoreCase);
                        myqr = Regex.Replace(myqr, @"LFD\.\.", GlobalClass.LogoFirmaDatabase + "..", RegexOptions.IgnoreCase);
                        myqr = Regex.Replace(myqr, "_000_", "_" + GlobalClass.FirmaNo + "_", RegexOptions.IgnoreCase);
                        myqr = Regex.Replace(myqr, "_00_", "_" + GlobalClass.DonemNo + "_", RegexOptions.IgnoreCase);

                        File.WriteAllText(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\SqlQuery.txt", myqr);


                        SqlDataAdapter myAdapter = new SqlDataAdapter(myqr, mycon);

                        myAdapter.Fill(myTablo);

                        if (DataType.Equals("xml"))
                        {
                            try
                            {
                                mycon.Close();
                            }
                            catch
                            {
                            }
                            

                            return myTablo.GetXml().ToString();
                        }
                        else if (DataType.Equals("json"))
                        {
                            XDocument doc = XDocument.Parse(myTablo.GetXml());
                            string jsonText = JsonConvert.SerializeXNode(doc);

                            jsonText = jsonText.Replace("{\"Table\":{", "{\"Table\":[{");
                            jsonText = jsonText.Replace("{\"Table1\":{", "{\"Table1\":[{");
                            jsonText = jsonText.Replace("{\"Table2\":{", "{\"Table2\":[{");
                            jsonText = jsonText.Replace("{\"Table3\":{", "{\"Table3\":[{");
                            jsonText = jsonText.Replace("{\"Table4\":{", "{\"Table4\":[{");
                            jsonText = jsonText.Replace("{\"Table5\":{", "{\"Table5\":[{");
                            jsonText = jsonText.Replace("{\"Table6\":{", "{\"Table6\":[{");
                            jsonText = jsonText.Replace("{\"Table7\":{", "{\"Table7\":[{");
                            jsonText = jsonText.Replace("{\"Table8\":{", "{\"Table8\":[{");
                            jsonText = jsonText.Replace("{\"Table9\":{", "{\"Table9\":[{");
                            jsonText = jsonText.Replace("{\"Table10\":{", "{\"Table10\":[{");
                            jsonText = jsonText.Replace("{\"Table11\":{", "{\"Table11\":[{");
                            jsonText = jsonText.Replace("{\"Table12\":{", "{\"Table12\":[{");
                            jsonText = jsonText.Replace("{\"Table13\":{", "{\"Table13\":[{");
                            jsonText = jsonText.Replace("{\"Table14\":{", "{\"Table14\":[{");
                            jsonText = jsonText.Replace("{\"Table15\":{", "{\"Table15\":[{");
                            jsonText = jsonText.Replace("}}}", "}]}}");


                            jsonText = jsonText.Replace(",\"Table\":{", ",\"Table\":[{");
                            jsonText = jsonText.Replace(",\"Table1\":{", ",\"Table1\":[{");
                            jsonText = jsonText.Replace(",\"Table2\":{", ",\"Table2\":[{");
                            jsonText = jsonText.Replace(",\"Table3\":{", ",\"Table3\":[{");
                            jsonText = jsonText.Replace(",\"Table4\":{", ",\"Table4\":[{");
                            jsonText = jsonText.Replace(",\"Table5\":{", ",\"Table5\":[{");
                            jsonText = jsonText.Replace(",\"Table6\":{", ",\"Table6\":[{");
                            jsonText = jsonText.Replace(",\"Table7\":{", ",\"Table7\":[{");
                            jsonText = jsonText.Replace(",\"Table8\":{", ",\"Table8\":[{");
                            jsonText = jsonText.Replace(",\"Table9\":{", ",\"Table9\":[{");
                            jsonText = jsonText.Replace(",\"Table10\":{", ",\"Table10\":[{");
                            jsonText = jsonText.Replace(",\"Table11\":{", ",\"Table11\":[{");
                            jsonText = jsonText.Replace(",\"Table12\":{", ",\"Table12\":[{");
                            jsonText = jsonText.Replace(",\"Table13\":{", ",\"Table13\":[{");
                            jsonText = jsonText.Replace(",\"Table14\":{", ",\"Table14\":[{");
                            jsonText = jsonText.Replace(",\"Table15\":{", ",\"Table15\":[{");

                            jsonText = jsonText.Replace("},\"Table1\":[", "}],\"Table1\":[");
                            jsonText = jsonText.Replace("},\"Table2\":[", "}],\"Table2\":[");
                            jsonText = jsonText.Replace("},\"Table3\":[", "}],\"Table3\":[");
                            jsonText = jsonText.Replace("},\"Table4\":[", "}],\"Table4\":[");
                            jsonText = jsonText.Replace("},\"Table5\":[", "}],\"Table5\":[");
                            jsonText = jsonText.Replace("},\"Table6\":[", "}],\"Table6\":[");
                            jsonText = jsonText.Replace("},\"Table7\":[", "}],\"Table7\":[");
                            jsonText = jsonText.Replace("},\"Table8\":[", "}],\"Table8\":[");
                            jsonText = jsonText.Replace("},\"Table9\":[", "}],\"Table9\":[");
                            jsonText = jsonText.Replace("},\"Table10\":[", "}],\"Table10\":[");
                            jsonText = jsonText.Replace("},\"Table11\":[", "}],\"Table11\":[");
                            jsonText = jsonText.Replace("},\"Table12\":[", "}],\"Table12\":[");
                            jsonText = jsonText.Replace("},\"Table13\":[", "}],\"Table13\":[");
                            jsonText = jsonText.Replace("},\"Table14\":[", "}],\"Table14\":[");
                            jsonText = jsonText.Replace("},\"Table15\":[", "}],\"Table15\":[");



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
