/*
 * xUnit tests that drive MainClass.GetData with one request string of four fields joined by
 * "<>#<>": command, output format ("xml" or "json"), a third field, and a payload. They share one
 * HostFixture through the "host" collection, which supplies the SQL Server address and the Ask and
 * Scalar helpers. The tests check how result sets are shaped in XML and JSON, how server errors
 * come back, how databases are listed, and when a posted slip may be deleted.
 */
using System.IO;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BelvaVik.Tests
{
    [Collection("host")]
    public class SqlTests
    {
        private readonly HostFixture host;

        public SqlTests(HostFixture host)
        {
            this.host = host;
        }

        /// <summary>
        /// Sends the SQL text as the payload, with "x" in the third field.
        /// </summary>
        private static string Query(string dataTuru, string sql)
        {
            return new MainClass().GetData("Sqlquery<>#<>" + dataTuru + "<>#<>x<>#<>" + sql);
        }

        [Fact]
        public void Sqlquery_fills_in_the_placeholders_and_answers_every_result_set()
        {
            // The DELETE empties the table first, so the later reads see only C1 and C2. The first
            // row uses N'' literals, so the Turkish characters are kept.
            Query("xml", "DELETE FROM LFD..LG_000_CLCARD; INSERT INTO LFD..LG_000_CLCARD (CODE, DEFINITION_) VALUES (N'C1', N'Çarşı'); " +
                "INSERT INTO LFD..LG_000_CLCARD (CODE, DEFINITION_) VALUES ('C2', 'Pazar')");

            string xml = Query("xml", "SELECT CODE, DEFINITION_ FROM LFD..LG_000_CLCARD ORDER BY CODE");
            Assert.Contains("<CODE>C1</CODE>", xml);
            Assert.Contains("<DEFINITION_>Çarşı</DEFINITION_>", xml);

            // Each result set appears under DATA in order, as Table and then Table1. Values come
            // back as strings, so the count reads as "0".
            JObject json = JObject.Parse(Query("json", "SELECT TOP 1 CODE FROM LFD..LG_000_CLCARD ORDER BY CODE DESC; SELECT COUNT(*) AS N FROM LFD..LG_000_00_STFICHE"));
            Assert.Equal("C2", (string)json["DATA"]["Table"][0]["CODE"]);
            Assert.Equal("0", (string)json["DATA"]["Table1"][0]["N"]);
        }

        [Fact]
        public void Sqlquery_answers_while_another_call_writes_the_query_copy()
        {
            string copy = Path.Combine(Path.GetDirectoryName(typeof(MainClass).Assembly.Location), "SqlQuery.txt");
            // The file next to the assembly is held open with FileShare.None, so SqlQuery.txt
            // cannot be written, and the query must still return its JSON.
            using (new FileStream(copy, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                Assert.Equal("{\"DATA\":{\"Table\":[{\"N\":\"1\"}]}}", Query("json", "SELECT 1 AS N"));
            }
        }

        [Fact]
        public void Sqlquery_answers_a_wrong_query_with_the_servers_error()
        {
            string answer = Query("json", "SELECT * FROM LFD..NO_SUCH_TABLE");
            Assert.StartsWith("Error: ", answer);
            Assert.Contains("NO_SUCH_TABLE", answer);
        }

        [Fact]
        public void GetDatabase_lists_the_servers_databases()
        {
            // For GetDatabase, the payload is the server address, "sa" and "x" joined by '#'.
            string xml = new MainClass().GetData("GetDatabase<>#<>xml<>#<>x<>#<>" + host.SqlServerAddress + "#sa#x");
            Assert.Contains("<name>LOGODB</name>", xml);
            Assert.Contains("<name>RDYSDB</name>", xml);

            JObject json = JObject.Parse(new MainClass().GetData("GetDatabase<>#<>json<>#<>x<>#<>" + host.SqlServerAddress + "#sa#x"));
            Assert.Contains("LOGODB", json["DATA"]["Table"].Values<string>("name"));
        }

        [Fact]
        public void LogoobjectDelete_deletes_a_posted_slip_unless_its_serial_lot_lines_are_used()
        {
            string xml = "<ITEM_SLIPS><ITEM_SLIP><TYPE>25</TYPE><NUMBER>~</NUMBER></ITEM_SLIP></ITEM_SLIPS>";
            // The second '#'-separated field of the write answer is taken as the slip reference
            // for the deletes.
            string first = host.Ask("LogoobjectWrite", "json", "MALZEME_FISI", xml).Split('#')[1];
            Assert.Equal("ok:", host.Ask("LogoobjectDelete", "json", "MALZEME_FISI", first));
            // After the first delete succeeds, deleting the same reference again must return an
            // error.
            Assert.StartsWith("Error: ", host.Ask("LogoobjectDelete", "json", "MALZEME_FISI", first));

            string used = host.Ask("LogoobjectWrite", "json", "MALZEME_FISI", xml).Split('#')[1];
            // Adds serial/lot lines for the slip, plus one line whose INSLTRANSREF points at the
            // highest LOGICALREF then present, so the slip's lines count as used and the delete
            // must be refused with this exact text.
            host.Scalar("LOGODB", "INSERT INTO LG_125_01_SLTRANS (STFICHEREF, INSLTRANSREF) VALUES (" + used + ", 0)");
            host.Scalar("LOGODB", "INSERT INTO LG_125_01_SLTRANS (STFICHEREF, INSLTRANSREF) SELECT 0, MAX(LOGICALREF) FROM LG_125_01_SLTRANS");
            host.Scalar("LOGODB", "INSERT INTO LG_125_01_SLTRANS (STFICHEREF, INSLTRANSREF) VALUES (" + used + ", 0)");
            Assert.Equal("Error: Fişte Sevk Edilmiş Seri/Lot ve Stok Yeri Bilgisi Olan Malzemeler var.",
                host.Ask("LogoobjectDelete", "json", "MALZEME_FISI", used));
        }
    }
}
