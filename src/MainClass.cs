/*
 * Receives one request string, splits it on <>#<> into operation type, data type, voucher type and
 * data, and logs the four fields. It then hands the work to one handler class chosen by the
 * operation type. The type is compared without case to the names of Islemler.IslemTuru values, and
 * any type containing RdysMobilFis_ goes to MobilFisislemClass. The handler's string is returned
 * unchanged, an exception comes back as its text, and a type that matches nothing gives an empty
 * string.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Data.SqlClient;

using System.Data.OleDb;
using Newtonsoft.Json;
using RdysLogoFisProject;
using WebSocket4Net;
using System.Net.NetworkInformation;

using BelvaVik.Lisans;

using SolretorCryptLibrary;

namespace BelvaVik
{
    public class MainClass
    {
        public string GetData(string value)
        {
            LogCLass objLog = new LogCLass();

            // The split runs outside the try, so value must not be null. Fewer than four fields
            // make the index reads below throw, and the outer catch returns that as text; fields
            // after the fourth are ignored. Example: Sqlquery<>#<>json<>#<><>#<>SELECT 1 calls
            // SqlQuery("json", "SELECT 1"), and the empty third field is allowed.
            string[] myValueSplit = value.Split(new string[] { "<>#<>" }, StringSplitOptions.None);
            try
            {
                string IslemTuru = myValueSplit[0];
                string IslemDataTuru = myValueSplit[1];
                string LogoFisturu = myValueSplit[2];
                string Data = myValueSplit[3];

                objLog.Log("IslemTuru", IslemTuru);
                objLog.Log("IslemDataTuru", IslemDataTuru);
                objLog.Log("LogoFisturu", LogoFisturu);
                objLog.Log("Data", Data);

                // The exact-name branches are tested before the RdysMobilFis_ substring check, and
                // each one returns at once, so only the first matching branch runs.
                if (IslemTuru.ToLower().Equals(Islemler.IslemTuru.License.ToString().ToLower()))
                {
                    try
                    {
                        BelvaVik.Lisans.LisansClass objLisansClass = new BelvaVik.Lisans.LisansClass();
                        // License requests receive the data type and data fields; the voucher type
                        // is not passed.
                        return objLisansClass.GetLisans(IslemDataTuru,Data);

                    }
                    catch (Exception ex)
                    {
                        return ex.ToString();

                    }
                }

                if (IslemTuru.ToLower().Equals(Islemler.IslemTuru.Getsetting.ToString().ToLower()))
                {
                    try
                    {
                        SettingClass objSettingClass = new SettingClass();

                        return objSettingClass.GetSetting(IslemDataTuru);

                    }
                    catch (Exception ex)
                    {
                        return ex.ToString();

                    }
                }

                if (IslemTuru.ToLower().Equals(Islemler.IslemTuru.Sqlquery.ToString().ToLower()))
                {
                    try
                    {
                        SqlQueryClass objSqlQueryClass = new SqlQueryClass();

                        return objSqlQueryClass.SqlQuery(IslemDataTuru, Data);

                    }
                    catch (Exception ex)
                    {
                        return ex.ToString();

                    }
                }

                if (IslemTuru.ToLower().Equals(Islemler.IslemTuru.LogoobjectWrite.ToString().ToLower()))
                {
                    try
                    {
                        LogoObjectClass objLogoObject = new LogoObjectClass();

                        return objLogoObject.LogoObjectWrite(IslemDataTuru,LogoFisturu, Data);

                    }
                    catch (Exception ex)
                    {
                        return ex.ToString();

                    }
                }


                if (IslemTuru.ToLower().Equals(Islemler.IslemTuru.LogoobjectDelete.ToString().ToLower()))
                {
                    try
                    {
                        LogoObjectClass objLogoObject = new LogoObjectClass();

                        // The argument order differs from the write call: data comes first, then
                        // voucher type, and the data type field is not passed.
                        return objLogoObject.LogoObjectDelete(Data, LogoFisturu);

                    }
                    catch (Exception ex)
                    {
                        return ex.ToString();

                    }
                }

                
                if (IslemTuru.ToLower().Equals(Islemler.IslemTuru.SetDatabase.ToString().ToLower()))
                {
                    try
                    {
                        DatabaseGetSetCLass objDatabaseGetSetCLass = new DatabaseGetSetCLass();

                        return objDatabaseGetSetCLass.WriteDatabase(Data);

                    }
                    catch (Exception ex)
                    {
                        return ex.ToString();

                    }
                }

                if (IslemTuru.ToLower().Equals(Islemler.IslemTuru.GetDatabase.ToString().ToLower()))
                {
                    try
                    {
                        DatabaseGetSetCLass objDatabaseGetSetCLass = new DatabaseGetSetCLass();
                        return objDatabaseGetSetCLass.ReadDatabase(IslemDataTuru, Data);

                    }
                    catch (Exception ex)
                    {
                        return ex.ToString();

                    }
                }


                /***************Rdys Version 2 - Api Mobil İşlemler***********************/
                if (IslemTuru.ToLower().Contains("RdysMobilFis_".ToLower()))
                {
                    // This write sits outside the inner try. If the Log folder beside the assembly
                    // is missing or cannot be written, the outer catch returns the exception text
                    // and MobilFisislem is never called.
                    System.IO.File.AppendAllText(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Log\\GetData.txt", "RdysMobilFis_: " + IslemTuru + Environment.NewLine);

                    try
                    {
                        MobilFisislemClass objMobilFisislemClass = new MobilFisislemClass();

                        // The handler receives the full operation type, including the
                        // RdysMobilFis_ part, together with the data field; the data type and
                        // voucher type fields are not passed.
                        return objMobilFisislemClass.MobilFisislem(IslemTuru, Data);

                    }
                    catch (Exception ex)
                    {
                        return ex.ToString();

                    }
                }

            }
            catch (Exception ex)
            {
                return ex.ToString();

            }

            // Reached only when no branch matched the operation type.
            return "";
        }




    }
}
