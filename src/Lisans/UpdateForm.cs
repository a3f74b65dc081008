/*
 * Downloads update.exe for the application number and version passed in Tag, showing progress, and
 * closes when the transfer ends. Load parses Tag and starts the timer. The first tick stops it and
 * starts an asynchronous download from GlobalClass.apiurl_value, and the completion handler closes
 * the form.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace BelvaVik.Lisans
{
    public partial class UpdateForm : Form
    {
        private string UygulamaNo = "";
        private string Versiyon = "";

        public UpdateForm()
        {
            InitializeComponent();
        }

        private void UpdateForm_Load(object sender, EventArgs e)
        {
            // Tag must contain a '#', as in "7#2.1"; otherwise reading index 1 throws during Load.
            UygulamaNo = this.Tag.ToString().Split('#')[0];
            Versiyon = this.Tag.ToString().Split('#')[1];
            timer1.Enabled = true;
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Disabled first so the one-second timer fires once and the download starts only once.
            timer1.Enabled = false;
            guncellemeal();
        }

        private void guncellemeal()
        {
            string urlstr = GlobalClass.apiurl_value;
            WebClient client = new WebClient();
            client.DownloadProgressChanged += client_ProgressChanged;
            client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadCompleted);
            client.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
            // For version "2.1" of application "7", this requests base +
            // "/SETUP_UPDATE/7/2.1/UPDATE/update.exe" and saves it beside the executable.
            client.DownloadFileAsync(new Uri(urlstr + "/SETUP_UPDATE/"+  UygulamaNo + "/" + Versiyon + "/UPDATE/update.exe"), Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\update.exe");
        }

        void client_ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            ProgressBar1.Value = e.ProgressPercentage;
        }
        void client_DownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
                // A failed download leaves no update.exe behind, so GEtUpdate answers "no".
                if (e.Error != null || e.Cancelled) File.Delete(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\update.exe");
                // Closing ends ShowDialog in GEtUpdate, which then checks whether update.exe
                // exists.
                this.Close();
        }

    }
}
