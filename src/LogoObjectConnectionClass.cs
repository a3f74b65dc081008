/*
 * Keeps one UnityObjects.UnityApplication session in the static field lg1, which every caller
 * shares. LogoObjectConnection reloads the settings, ends any earlier session, creates a new
 * application object and logs in with the stored user, password, firm number and period number.
 * The other two methods report on that session or end it. Until LogoObjectConnection has run, lg1
 * is null, so the state call returns its Error 100 text and the close call does nothing.
 */
using System;


namespace BelvaVik
{
    public static  class LogoObjectConnectionClass
    {
        public static UnityObjects.UnityApplication lg1;

        public static string LogoObjectConnectionState()
        {
            try
            {
                if (lg1.Connected == true)
                {
                    return "ok";
                }
                else
                {
                    return lg1.GetLastErrorString();
                }
            }
            catch (Exception ex)
            {
                return "Error 100: Object Bağlantı Sağlanamadı: " + ex.ToString();
            }
        }

        public static void LogoObjectConnectionClose()
        {
            try
            {
                lg1.CompanyLogout();
                lg1.UserLogout();
                lg1.Disconnect();
            }
            catch (Exception)
            {

                
            }
        }

        public static string LogoObjectConnection()
        {
            // Settings are read first so that the login below uses the current user, password,
            // firm and period.
            GlobalClass.ReadSetting();

            try
            {
                // Bağlantıyı kapat
                lg1.CompanyLogout();
                lg1.UserLogout();
                lg1.Disconnect();
            }
            catch (Exception)
            {

                
            }

            try
            {
                // Logo Object bağlantı nesnesi oluştur
                lg1 = new UnityObjects.UnityApplication();
            }
            catch (Exception ex)
            {
                return "Error 101: Object Bağlantısı Sağlanamadı: " + ex.ToString();
            }

            // A non-numeric FirmaNo or DonemNo makes int.Parse throw, and that exception text
            // comes back without an error number.
            try
            {
                // Logo Object ile Giriş Yap
                if (lg1.Login(GlobalClass.ObjectUser, GlobalClass.ObjectPassword, int.Parse(GlobalClass.FirmaNo), int.Parse(GlobalClass.DonemNo)))
                {
                    return "ok";
                }
                else
                {
                    return lg1.GetLastErrorString();
                }
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
            
        }

    }
}
