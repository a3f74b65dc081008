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

            string[] myValue1Split = value.Split(new string[] { "<>#<>" }, StringSplitOptions.None);
            try
            {
                string datatype1 = myValue1Split[0];
                string datatype2 = myValue1Split[1];
                string datatype3 = myValue1Split[2];
                string datatype4 = myValue1Split[3];

                objLog.Log("IslemTuru", datatype1);
                objLog.Log("IslemDataTuru", datatype2);
                objLog.Log("LogoFisturu", datatype3);
                objLog.Log("Data", datatype4);

                if (datatype1.ToLower().Equals(Islemler.IslemTuru.License.ToString().ToLower()))
                {
                    try
                    {
                        BelvaVik.Lisans.LisansClass objLisansClass = new BelvaVik.Lisans.LisansClass();
                        return objLisansClass.GetLisans(datatype2,datatype4);

                    }
                    catch (Exception ex)
                    {
                        return ex.ToString();

                    }
                }

                if (datatype1.ToLower().Equals(Islemler.IslemTuru.Getsetting.ToString().ToLower()))
                {
                    try
                    {
                        SettingClass objSettingClass = new SettingClass();

                        return objSettingClass.GetSetting(datatype2);

                    }
                    catch (Exception ex)
                    {
                        return ex.ToString();

                    }
                }

                if (datatype1.ToLower().Equals(Islemler.IslemTuru.Sqlquery.ToString().ToLower()))
                {
                    try
                    {
                        SqlQueryClass objSqlQueryClass = new SqlQueryClass();

                        return objSqlQueryClass.SqlQuery(datatype2, datatype4);

                    }
                    catch (Exception ex)
                    {
                        return ex.ToString();

                    }
                }

                if (datatype1.ToLower().Equals(Islemler.IslemTuru.LogoobjectWrite.ToString().ToLower()))
                {
                    try
                    {
                        LogoObjectClass objLogoObject = new LogoObjectClass();

                        return objLogoObject.LogoObjectWrite(datatype2,datatype3, datatype4);

                    }
                    catch (Exception ex)
                    {
                        return ex.ToString();

                    }
                }


                if (datatype1.ToLower().Equals(Islemler.IslemTuru.LogoobjectDelete.ToString().ToLower()))
                {
                    try
                    {
                        LogoObjectClass objLogoObject = new LogoObjectClass();

                        return objLogoObject.LogoObjectDelete(datatype4, datatype3);

                    }
                    catch (Exception ex)
                    {
                        return ex.ToString();

                    }
                }

                
                if (datatype1.ToLower().Equals(Islemler.IslemTuru.SetDatabase.ToString().ToLower()))
                {
                    try
                    {
                        DatabaseGetSetCLass objDatabaseGetSetCLass = new DatabaseGetSetCLass();

                        return objDatabaseGetSetCLass.WriteDatabase(datatype4);

                    }
                    catch (Exception ex)
                    {
                        return ex.ToString();

                    }
                }

                if (datatype1.ToLower().Equals(Islemler.IslemTuru.GetDatabase.ToString().ToLower()))
                {
                    try
                    {
                        DatabaseGetSetCLass objDatabaseGetSetCLass = new DatabaseGetSetCLass();
                        return objDatabaseGetSetCLass.ReadDatabase(datatype2, datatype4);

                    }
                    catch (Exception ex)
                    {
                        return ex.ToString();

                    }
                }


                /***************Rdys Version 2 - Api Mobil İşlemler***********************/
                if (datatype1.ToLower().Contains("RdysMobilFis_".ToLower()))
                {
                    System.IO.File.AppendAllText(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Log\\GetData.txt", "RdysMobilFis_: " + datatype1 + Environment.NewLine);

                    try
                    {
                        MobilFisislemClass objMobilFisislemClass = new MobilFisislemClass();

                        return objMobilFisislemClass.MobilFisislem(datatype1, datatype4);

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

            return "";
        }




    }
}
