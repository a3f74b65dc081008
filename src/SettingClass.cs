/*
 * Reads the SQL, company and object-login settings from Settings.ini beside the running assembly
 * and returns them as one row. The result is either the XML of a DataSet or JSON. The DataSet is
 * named DATA and holds a single table, Table, with fourteen text columns, so the XML is a DATA
 * root holding one Table element. For JSON, the XML is converted with Json.NET and then patched by
 * string replacement so the table comes out as an array. Any other DataType yields an empty
 * string, and any exception yields Error: followed by its text.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using System.Data.SqlClient;

using Newtonsoft.Json;

namespace BelvaVik
{
    class SettingClass
    {
        public string GetSetting(string DataType)
        {
            try
            {
                inifile myIni;
                myIni = new inifile(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Settings.ini");

                DataSet ds = new DataSet();

                ds.Clear();
                ds.DataSetName = "DATA";
                ds.Tables.Add();
                // Tables.Count - 1 is the table just added; it is the only table, so the index is
                // 0 here.
                ds.Tables[ds.Tables.Count - 1].TableName = "Table";

                ds.Tables[ds.Tables.Count - 1].Columns.Add("SqlServer");
                ds.Tables[ds.Tables.Count - 1].Columns.Add("SqlUser");
                ds.Tables[ds.Tables.Count - 1].Columns.Add("SqlPassword");
                ds.Tables[ds.Tables.Count - 1].Columns.Add("LogoDatabase");
                ds.Tables[ds.Tables.Count - 1].Columns.Add("LogoFirmaDatabase");
                ds.Tables[ds.Tables.Count - 1].Columns.Add("Firma");
                ds.Tables[ds.Tables.Count - 1].Columns.Add("Donem");
                ds.Tables[ds.Tables.Count - 1].Columns.Add("FirmaNo");
                ds.Tables[ds.Tables.Count - 1].Columns.Add("DonemNo");
                ds.Tables[ds.Tables.Count - 1].Columns.Add("SolretorDatabase1");
                ds.Tables[ds.Tables.Count - 1].Columns.Add("SolretorDatabase2");
                ds.Tables[ds.Tables.Count - 1].Columns.Add("ObjectFlag");
                ds.Tables[ds.Tables.Count - 1].Columns.Add("ObjectUser");
                ds.Tables[ds.Tables.Count - 1].Columns.Add("ObjectPassword");




                DataRow dr = ds.Tables[ds.Tables.Count - 1].NewRow();
                // The ini keys do not match the column names: SqlUser comes from key sa, the two
                // Solretor databases come from rstdatabase1 and rstdatabase2, and the object
                // settings come from section obj. Renaming a key in the file means changing it
                // here as well.
                dr["SqlServer"] = myIni.Read("Sql", "server");
                dr["SqlUser"] = myIni.Read("Sql", "sa");
                dr["SqlPassword"] = myIni.Read("Sql", "password");
                dr["LogoDatabase"] = myIni.Read("Sql", "logodatabase");
                dr["LogoFirmaDatabase"] = myIni.Read("Sql", "logofirmadatabase");
                dr["Firma"] = myIni.Read("Sql", "firma");
                dr["Donem"] = myIni.Read("Sql", "donem");
                dr["FirmaNo"] = myIni.Read("Sql", "firmano");
                dr["DonemNo"] = myIni.Read("Sql", "donemno");
                dr["SolretorDatabase1"] = myIni.Read("Sql", "rstdatabase1");
                dr["SolretorDatabase2"] = myIni.Read("Sql", "rstdatabase2");
                dr["ObjectFlag"] = myIni.Read("obj", "objflag");
                dr["ObjectUser"] = myIni.Read("obj", "objuser");
                dr["ObjectPassword"] = myIni.Read("obj", "objpasword");

                ds.Tables[ds.Tables.Count - 1].Rows.Add(dr);

                // The comparison is case-sensitive, so xml and json work but XML or Json fall
                // through to the empty-string branch.
                if (DataType.Equals("xml"))
                {
                    return ds.GetXml();

                }
                else if (DataType.Equals("json"))
                {
                    XDocument doc = XDocument.Parse(ds.GetXml());
                    // Json.NET turns a single element into an object rather than an array, so the
                    // text here is {"DATA":{"Table":{...}}} and needs the replacements below.
                    string jsonText = JsonConvert.SerializeXNode(doc);


                    // Opens the array for the first key of DATA. With the one table built here,
                    // the text becomes {"DATA":{"Table":[{...}}} before the closing rule runs.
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
                    // Closes the array at the end: {"DATA":{"Table":[{...}}} becomes
                    // {"DATA":{"Table":[{...}]}}. This replaces every }}} in the text, not only
                    // the last one.
                    jsonText = jsonText.Replace("}}}", "}]}}");


                    // This group opens as [{ any table that follows another key after a comma.
                    // These rules are for output with several tables, Table1 to Table15; the
                    // one-table output built above is converted by the first group and the }}}
                    // rule.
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

                    // Turns the } that ends one table's last row into }] when the next table's
                    // array follows, so each earlier array is closed. There is no rule for Table
                    // itself, so nothing is closed before it.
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



                    return jsonText;
                }
                else
                {
                    return "";
                }

            }
            catch (Exception ex)
            {
                // Errors from the ini read, the DataSet or the JSON steps all return here, so a
                // caller has to check for the Error: prefix.
                return "Error: " + ex.ToString();
            }
        }

    }
}
