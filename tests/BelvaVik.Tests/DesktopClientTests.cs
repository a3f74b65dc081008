/*
 * Tests the desktop-side client classes against a running host. ClientClass is aimed at a second
 * host started inside this test process on its own free port. LisansClientClass is aimed at the
 * shared fixture's host. The tests check three things: a licence start is refused when there is no
 * licence server; the module and user lists come back empty after each shows one message box; and
 * GEtUpdate downloads update.exe from a local HttpListener only while UpdateFlag is "1" and the
 * server serves the file.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using BelvaVik.Lisans;
using Xunit;

namespace BelvaVik.Tests
{
    /// <summary>What a desktop program reaches through LisansClientClass; the forms open under Xvfb.</summary>
    [Collection("host")]
    public class DesktopClientTests
    {
        private readonly HostFixture host;

        public DesktopClientTests(HostFixture host)
        {
            this.host = host;
        }

        /// <summary>
        /// Gives a fresh LisansClientClass on every call, aimed at the fixture's host on loopback
        /// with application and version number "1", so no state carries from one call to the next.
        /// </summary>
        private LisansClientClass Client()
        {
            return new LisansClientClass { ConnectionIp = "127.0.0.1", ConnectionPort = host.Port.ToString(), UygulamaNo = "1", VersiyonNo = "1" };
        }

        [Fact]
        public void ClientClass_sends_one_request_to_the_host_and_keeps_its_answer()
        {
            int port = HostFixture.FreePort();
            // This host runs inside the test process, not in the fixture's Mono process. Stopping
            // it in finally frees the port even when the assertion fails.
            WebSocketSharp.Server.WebSocketServer server = global::Host.Program.Start(port);
            try
            {
                Client.ClientClass client = new Client.ClientClass { ConnectionIp = "127.0.0.1", ConnectionPort = port.ToString() };
                client.IslemTuru = Islemler.IslemTuru.Getsetting;
                client.IslemDataTuru = Islemler.IslemDataTuru.xml;
                client.PostData("");
                // Expects the firm number 125 from Settings.ini, the same firm whose LG_125 tables
                // the other test classes use.
                Assert.Contains("<FirmaNo>125</FirmaNo>", client.returndata_String);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void LisansStart_is_refused_without_a_licence_server()
        {
            LisansClientClass client = Client();
            string answer = client.LisansStart();

            Assert.NotEqual("ok", answer);
            // The key is filled in even though the start is refused, and must be exactly 32
            // lower-case hexadecimal characters.
            Assert.Matches(new Regex("^[0-9a-f]{32}$"), client.LisansKey);
            Assert.Equal("", client.Firma);
            // With no licence answer, Firma stays empty and UpdateFlag is never set.
            Assert.Null(client.UpdateFlag);
        }

        [Fact]
        public void Module_and_user_lists_are_empty_without_a_licence()
        {
            // Counts the message boxes that the two list calls show.
            int boxes = 0;
            using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 300 })
            {
                // Each list call blocks in a modal box. This WinForms timer ticks on the box's
                // message loop every 300 ms and closes one open form per tick. The break stops the
                // loop after that Close, so the loop does not go on over OpenForms after the
                // collection has changed.
                closer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms) { boxes++; form.Close(); break; }
                };
                closer.Start();
                Assert.Empty(Client().ModulListesi());
                Assert.Empty(Client().KullaniciListesi());
            }
            // Two means each list call showed exactly one box.
            Assert.Equal(2, boxes);
        }

        [Fact]
        public void GEtUpdate_downloads_update_exe_in_its_form_only_when_flagged()
        {
            string target = Path.Combine(Application.StartupPath, "update.exe");
            int port = HostFixture.FreePort();
            byte[] update = new byte[300 * 1024];
            update[0] = (byte)'M';
            HttpListener web = new HttpListener();
            web.Prefixes.Add("http://127.0.0.1:" + port + "/");
            web.Start();
            string asked = null;
            // Serves exactly two requests. The first gets the 300 KB payload and records the
            // requested path; the second gets 404. The UpdateFlag "0" call must therefore make no
            // request, otherwise the flagged call would receive the 404.
            new Thread(() =>
            {
                HttpListenerContext context = web.GetContext();
                asked = context.Request.Url.AbsolutePath;
                context.Response.ContentLength64 = update.Length;
                context.Response.OutputStream.Write(update, 0, update.Length);
                context.Response.Close();
                context = web.GetContext();
                context.Response.StatusCode = 404;
                context.Response.Close();
            }) { IsBackground = true }.Start();
            // apiurl_value is static and shared by every test, so it is saved here and put back in
            // finally.
            string apiurl = GlobalClass.apiurl_value;
            try
            {
                GlobalClass.apiurl_value = "http://127.0.0.1:" + port;
                LisansClientClass client = Client();
                client.Versiyon = "2.1";

                client.UpdateFlag = "0";
                Assert.Equal("no", client.GEtUpdate());

                client.UpdateFlag = "1";
                Assert.Equal("ok", client.GEtUpdate());
                // The path is built from UygulamaNo "1" and Versiyon "2.1".
                Assert.Equal("/SETUP_UPDATE/1/2.1/UPDATE/update.exe", asked);
                Assert.Equal(update.Length, new FileInfo(target).Length);

                // The flag is still "1", but the second request meets the 404. The call must
                // answer "no", and the update.exe downloaded just before must no longer exist.
                Assert.Equal("no", client.GEtUpdate());
                Assert.False(File.Exists(target));
            }
            finally
            {
                GlobalClass.apiurl_value = apiurl;
                web.Stop();
                File.Delete(target);
            }
        }
    }
}
