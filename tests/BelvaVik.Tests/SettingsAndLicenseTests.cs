/*
 * Checks the settings and licence requests that MainClass.GetData handles. Some are called inside
 * this process and some go through the host with Ask. RuleTests covers two pure rules without the
 * host. Requests are four fields joined by "<>#<>": job, data format, slip type and payload. Any
 * Settings.ini change a test makes is undone by RestoreSettings in Dispose.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BelvaVik.Tests
{
    [Collection("host")]
    public class SettingsAndLicenseTests : IDisposable
    {
        private readonly HostFixture host;

        public SettingsAndLicenseTests(HostFixture host)
        {
            this.host = host;
        }

        public void Dispose()
        {
            host.RestoreSettings();
        }

        [Fact]
        public void Getsetting_gives_the_settings_in_xml_and_json_with_the_obj_section()
        {
            string xml = new MainClass().GetData("Getsetting<>#<>xml<>#<>x<>#<>");
            Assert.Contains("<SqlServer>" + host.SqlServerAddress + "</SqlServer>", xml);
            Assert.Contains("<ObjectUser>LOGO</ObjectUser>", xml);

            JObject json = JObject.Parse(new MainClass().GetData("Getsetting<>#<>json<>#<>x<>#<>"));
            // The JSON form wraps the settings in DATA.Table as a one-row array. ObjectFlag is the
            // [obj] objflag that the fixture left as "1".
            JToken row = json["DATA"]["Table"][0];
            Assert.Equal("125", (string)row["FirmaNo"]);
            Assert.Equal("1", (string)row["ObjectFlag"]);
        }

        [Fact]
        public void SetDatabase_rewrites_Settings_ini_and_Getsetting_reads_it_back()
        {
            // The fourteen '#'-separated values have fixed positions: the 1st is the server, the
            // 5th the firm database, the 8th the firm number (kept as "007" with its zeros), the
            // 11th the second side database, the 12th the object flag and the 14th the object
            // password.
            string answer = new MainClass().GetData("SetDatabase<>#<>json<>#<>x<>#<>" +
                "127.0.0.1,1500#usr#pw#LD1#LFD1#7#2#007#02#R1#R2#0#ou#op");
            Assert.Equal("ok", answer);

            JToken row = JObject.Parse(new MainClass().GetData("Getsetting<>#<>json<>#<>x<>#<>"))["DATA"]["Table"][0];
            Assert.Equal("127.0.0.1,1500", (string)row["SqlServer"]);
            Assert.Equal("LFD1", (string)row["LogoFirmaDatabase"]);
            Assert.Equal("007", (string)row["FirmaNo"]);
            Assert.Equal("R2", (string)row["SolretorDatabase2"]);
            Assert.Equal("0", (string)row["ObjectFlag"]);
            Assert.Equal("op", (string)row["ObjectPassword"]);

            // A payload with too few values must give an error, not "ok".
            Assert.StartsWith("Error:", new MainClass().GetData("SetDatabase<>#<>json<>#<>x<>#<>only#three#values"));
        }

        [Fact]
        public void LogoobjectWrite_posts_through_the_object_interface_and_refuses_broken_xml()
        {
            string answer = host.Ask("LogoobjectWrite", "json", "MALZEME_FISI", "<ITEM_SLIPS><ITEM_SLIP><TYPE>25</TYPE><NUMBER>~</NUMBER></ITEM_SLIP></ITEM_SLIPS>");
            // The answer has the form "ok:#<reference>#<8-digit number>###". The stub gives a
            // NUMBER of "~" the next number of its type, formatted with eight digits.
            Assert.Matches(new Regex(@"^ok:#\d+#\d{8}###$"), answer);

            // Broken XML must give no "ok:" and must name XmlException in the answer.
            string broken = host.Ask("LogoobjectWrite", "json", "MALZEME_FISI", "<ITEM_SLIPS><ITEM_SLIP>");
            Assert.DoesNotContain("ok:", broken);
            Assert.Contains("XmlException", broken);
        }

        [Fact]
        public void LogoobjectWrite_posts_nothing_when_the_object_interface_cannot_log_in()
        {
            string folder = Path.Combine(System.Windows.Forms.Application.StartupPath, "LogoFisleri");
            // Creates the LogoFisleri folder only if it is absent, and deletes it afterwards only
            // in that case.
            bool made = !Directory.Exists(folder);
            Directory.CreateDirectory(folder);
            // A firm number of "x" cannot be parsed.
            new inifile(HostFixture.SettingsPath).Write("Sql", "firmano", "x");
            // Clearing lg1 forces a new connection, which reads that setting and fails with
            // FormatException before anything is posted. The answer still ends with "###".
            LogoObjectConnectionClass.lg1 = null;
            try
            {
                string answer = new MainClass().GetData("LogoobjectWrite<>#<>json<>#<>MALZEME_FISI<>#<><ITEM_SLIPS><ITEM_SLIP><TYPE>25</TYPE></ITEM_SLIP></ITEM_SLIPS>");
                Assert.StartsWith("Error: System.FormatException", answer);
                Assert.EndsWith("###", answer);
            }
            finally
            {
                if (made) Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void License_answers_its_settings_and_refuses_start_without_a_licence_server()
        {
            // getLogoObjectFlag answers the object flag "1" from the settings, and getapiurl
            // answers an empty string.
            Assert.Equal("1", host.Ask("License", "json", "SATIS_FATURA", "getLogoObjectFlag#k#c#d#u#1#1#"));
            Assert.Equal("", host.Ask("License", "json", "SATIS_FATURA", "getapiurl#######"));

            string start = host.Ask("License", "json", "SATIS_FATURA", "start#key#Desktop: pc#Desktop: dom#(user)#1#1#");
            Assert.NotEqual("ok", start);
            // The refusal may carry further lines, but its first line must not contain "ok".
            Assert.DoesNotContain("ok", start.Split('\n')[0]);
        }
    }

    public class RuleTests
    {
        [Fact]
        public void LgDataObjectType_maps_codes_and_falls_back_to_material()
        {
            LogoDataObjectType types = new LogoDataObjectType();
            // Codes "0", "19" and "140" map to their object types, while "141" is unmapped and
            // falls back to material.
            Assert.Equal(UnityObjects.DataObjectType.doMaterial, types.LgDataObjectType("0"));
            Assert.Equal(UnityObjects.DataObjectType.doSalesInvoice, types.LgDataObjectType("19"));
            Assert.Equal(UnityObjects.DataObjectType.doSalesActivity, types.LgDataObjectType("140"));
            Assert.Equal(UnityObjects.DataObjectType.doMaterial, types.LgDataObjectType("141"));
        }

        [Fact]
        public void Lisansayarla_reads_fixed_codes_and_demo_days()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The expected dates are written as dd.MM.yyyy under tr-TR. The thread's culture is
            // restored in finally so it does not carry over to other tests on that thread.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
            try
            {
                string daysAgo(int days) => DateTime.Now.AddDays(-days).ToString("dd.MM.yyyy");
                // The fixed codes 10000, -10000 and 10001 map to licensed, closed and dealer set.
                // A 15-day demo started 5 days ago has 15 − 5 = 10 days left. One started 15 days
                // ago has just expired, and one started 18 days ago expired 3 days ago.
                Assert.Equal(new[] { "Lisanslı", "lisansli", "0" }, GlobalClass.lisansayarla("10000", ""));
                Assert.Equal(new[] { "Kapalı", "kapali", "0" }, GlobalClass.lisansayarla("-10000", ""));
                Assert.Equal(new[] { "Bayi Seti", "Bayi Seti", "0" }, GlobalClass.lisansayarla("10001", ""));
                Assert.Equal(new[] { "Demo: 10 Gün Kaldı", "demo", "0" }, GlobalClass.lisansayarla("15", daysAgo(5)));
                Assert.Equal(new[] { "Demo Süresi Doldu", "suredoldu", "0" }, GlobalClass.lisansayarla("15", daysAgo(15)));
                Assert.Equal(new[] { "Demo: 3 Gün Önce Doldu", "suredoldu", "0" }, GlobalClass.lisansayarla("15", daysAgo(18)));
                // A code of "1", like one that is not a number, gives an empty text and "0".
                Assert.Equal(new[] { "", "0", "0" }, GlobalClass.lisansayarla("1", daysAgo(1)));
                Assert.Equal(new[] { "", "0", "0" }, GlobalClass.lisansayarla("abc", ""));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
