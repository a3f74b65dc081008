/*
 * Posts mobile documents from the side database (RDYSDB) through the running host and takes them
 * back. Each test inserts a header with its lines, asks for "<job>_isle" and then "<job>_GeriAl",
 * and checks the header's state and LFREF. With objflag "0", the slip rows in firm 125, period 01
 * of the ERP database are also checked. With "1", posting goes through the UnityObjects stub,
 * which keeps records in memory, so only the side database is checked. Post rewrites Settings.ini
 * before every request, and Dispose restores it.
 */
using System;
using Xunit;

namespace BelvaVik.Tests
{
    /// <summary>The mobile documents posted to the ERP and taken back, in both modes of [obj] objflag.</summary>
    [Collection("host")]
    public class PostingTests : IDisposable
    {
        private readonly HostFixture host;

        public PostingTests(HostFixture host)
        {
            this.host = host;
            // xUnit builds a new instance for each test against the same fixture database, so
            // WHERE NOT EXISTS keeps repeated seeding from duplicating the items P1, P2 and the
            // account CARI1.
            Erp("INSERT INTO LG_125_ITEMS (CODE, NAME) SELECT 'P1', 'Vida' WHERE NOT EXISTS (SELECT 1 FROM LG_125_ITEMS WHERE CODE = 'P1')");
            Erp("INSERT INTO LG_125_ITEMS (CODE, NAME) SELECT 'P2', 'Somun' WHERE NOT EXISTS (SELECT 1 FROM LG_125_ITEMS WHERE CODE = 'P2')");
            Erp("INSERT INTO LG_125_CLCARD (CODE, DEFINITION_) SELECT 'CARI1', 'Cari' WHERE NOT EXISTS (SELECT 1 FROM LG_125_CLCARD WHERE CODE = 'CARI1')");
        }

        public void Dispose()
        {
            host.RestoreSettings();
        }

        private object Erp(string sql) { return host.Scalar("LOGODB", sql); }

        private object Side(string sql) { return host.Scalar("RDYSDB", sql); }

        private long Count(string sql) { return Convert.ToInt64(Erp(sql)); }

        private string Post(string job, object id, string objflag)
        {
            // objflag is written before each request, so that request runs in the chosen mode.
            new inifile(HostFixture.SettingsPath).Write("obj", "objflag", objflag);
            // The payload's '#'-separated fields end with the side document's ID.
            return host.Ask("RdysMobilFis_" + job, "json", "x", "LD..#RDYSDB#LG_000#LG_000_00#LV_000_00#" + id);
        }

        /// <summary>A side header with two lines, P1 and P2; gives its ID.</summary>
        private long Document(string header, string columns, string values, string lineColumns = "", string line1 = "", string line2 = "")
        {
            // The insert and MAX(ID) run in one batch, giving the new header's ID. Lines go to the
            // header's name plus "SATIR". Because lineColumns, line1 and line2 begin with a comma,
            // they extend the column and value lists; ", FIYAT" with ", 10" gives P1 quantity 2 at
            // price 10.
            long id = Convert.ToInt64(Side("INSERT INTO " + header + " (" + columns + ") VALUES (" + values + "); SELECT MAX(ID) FROM " + header));
            Side("INSERT INTO " + header + "SATIR (FISID, MALZEMEKODU, MIKTAR" + lineColumns + ") VALUES (" + id + ", 'P1', 2" + line1 + ")");
            Side("INSERT INTO " + header + "SATIR (FISID, MALZEMEKODU, MIKTAR" + lineColumns + ") VALUES (" + id + ", 'P2', 3" + line2 + ")");
            return id;
        }

        /// <summary>
        /// Counts the stock lines of an ERP slip. After a take-back it must be 0.
        /// </summary>
        private long Lines(object slip) { return Count("SELECT COUNT(*) FROM LG_125_01_STLINE WHERE STFICHEREF = " + slip); }

        [Theory]
        [InlineData("1")]
        [InlineData("0")]
        public void Depo_posts_a_warehouse_transfer_and_takes_it_back(string objflag)
        {
            long id = Document("DEPOTRANSFIS", "TARIH, KAYNAKAMBAR, HEDEFAMBAR, ONAY", "'2026-12-01', 1, 2, 4");

            // Posting moves ONAY from 4 to 5 and stores the slip reference in LFREF.
            Assert.Equal("ok", Post("Depo_isle", id, objflag));
            Assert.Equal(5L, Convert.ToInt64(Side("SELECT ONAY FROM DEPOTRANSFIS WHERE ID = " + id)));
            object slip = Side("SELECT LFREF FROM DEPOTRANSFIS WHERE ID = " + id);
            Assert.NotEqual(0L, Convert.ToInt64(slip));
            if (objflag == "0")
            {
                // Count here reads TRCODE itself, not a row count: the transfer slip must have
                // type 25.
                Assert.Equal(25L, Count("SELECT TRCODE FROM LG_125_01_STFICHE WHERE LOGICALREF = " + slip));
                Assert.Equal(2L, Lines(slip));
            }

            Assert.Equal("ok", Post("Depo_GeriAl", id, objflag));
            Assert.Equal("4|0", Side("SELECT ONAY || '|' || LFREF FROM DEPOTRANSFIS WHERE ID = " + id));
            // Adds the slip rows to its line rows, so 0 means the take-back removed both the
            // header and the lines.
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM LG_125_01_STFICHE WHERE LOGICALREF = " + slip) + Lines(slip));
        }

        [Theory]
        [InlineData("1")]
        [InlineData("0")]
        public void MaiGiris_computes_the_receipt_and_posts_it_as_a_purchase_dispatch(string objflag)
        {
            long id = Document("KMKFIS", "TARIH, CARIKODU, AMBAR", "'2026-12-01', 'CARI1', 1", ", FIYAT", ", 10", ", 2.5");

            Assert.Equal("ok", Post("MaiGiris_isle", id, objflag));
            // P1 gives 2 × 10 = 20 and P2 gives 3 × 2.5 = 7.5, so the header total is 27.5 and
            // P2's line amount is 7.5.
            Assert.Equal(27.5, Convert.ToDouble(Side("SELECT TOPLAM FROM KMKFIS WHERE ID = " + id)));
            Assert.Equal(7.5, Convert.ToDouble(Side("SELECT TUTAR FROM KMKFISSATIR WHERE FISID = " + id + " AND MALZEMEKODU = 'P2'")));
            // Reading LFREF with DRM = 1 also checks that the post set the state to 1.
            object slip = Side("SELECT LFREF FROM KMKFIS WHERE DRM = 1 AND ID = " + id);
            if (objflag == "0")
            {
                Assert.Equal(27.5, Convert.ToDouble(Erp("SELECT NETTOTAL FROM LG_125_01_STFICHE WHERE TRCODE = 1 AND LOGICALREF = " + slip)));
                Assert.Equal(20.0, Convert.ToDouble(Erp("SELECT TOTAL FROM LG_125_01_STLINE WHERE PRICE = 10 AND STFICHEREF = " + slip)));
            }

            Assert.Equal("ok", Post("MaiGiris_GeriAl", id, objflag));
            Assert.Equal("0|0", Side("SELECT DRM || '|' || LFREF FROM KMKFIS WHERE ID = " + id));
            Assert.Equal(0L, Lines(slip));
        }

        [Theory]
        [InlineData("1")]
        [InlineData("0")]
        public void MalCikis_posts_a_sales_dispatch_under_its_own_number(string objflag)
        {
            // The slip number comes from the clock's ticks modulo 10,000,000, so reruns against
            // the same database do not reuse it. The total is 2 × 4 + 3 × 1 = 11.
            long id = Document("KMCFIS", "FISNO, TARIH, CARIKODU, AMBAR", "'S" + DateTime.Now.Ticks % 10000000 + "', '2026-12-01', 'CARI1', 1", ", FIYAT", ", 4", ", 1");
            string fisno = (string)Side("SELECT FISNO FROM KMCFIS WHERE ID = " + id);

            Assert.Equal("ok", Post("MalCikis_isle", id, objflag));
            Assert.Equal(11.0, Convert.ToDouble(Side("SELECT TOPLAM FROM KMCFIS WHERE ID = " + id)));
            object slip = Side("SELECT LFREF FROM KMCFIS WHERE DRM = 1 AND ID = " + id);
            // The ERP slip of type 8 must keep the document's own FISNO as its FICHENO.
            if (objflag == "0") Assert.Equal(fisno, Erp("SELECT FICHENO FROM LG_125_01_STFICHE WHERE TRCODE = 8 AND LOGICALREF = " + slip));

            Assert.Equal("ok", Post("MalCikis_GeriAl", id, objflag));
            Assert.Equal("0|0", Side("SELECT DRM || '|' || LFREF FROM KMCFIS WHERE ID = " + id));
            Assert.Equal(0L, Lines(slip));
        }

        [Fact]
        public void Sayim_posts_the_surplus_and_the_shortage_against_the_on_hand_quantity()
        {
            // Seeds an on-hand quantity of 5 for P1 and P2 in warehouse 7, matching the count's
            // AMBAR, as lines of slip reference 0 with TRCODE 1 and IOCODE 1.
            Erp("INSERT INTO LG_125_01_STLINE (STFICHEREF, TRCODE, IOCODE, STOCKREF, SOURCEINDEX, AMOUNT) SELECT 0, 1, 1, LOGICALREF, 7, 5 FROM LG_125_ITEMS WHERE CODE IN ('P1', 'P2')");
            long id = Document("SAYIMFIS", "TARIH, AMBAR", "'2026-12-01', 7");
            // P1 is counted as 9 and P2 keeps 3, so P1 has a surplus of 9 − 5 = 4 and P2 a
            // shortage of 5 − 3 = 2.
            Side("UPDATE SAYIMFISSATIR SET MIKTAR = 9 WHERE MALZEMEKODU = 'P1' AND FISID = " + id);

            Assert.Equal("ok", Post("Sayım_isle", id, "0"));
            object surplus = Side("SELECT LFREF FROM SAYIMFIS WHERE DRM = 2 AND ID = " + id), shortage = Side("SELECT LEREF FROM SAYIMFIS WHERE ID = " + id);
            // Packs the slip type and line amount into one number: type 50 with amount 4 gives
            // 50004, and type 51 with amount 2 gives 51002. The surplus slip sits in LFREF, with
            // DRM set to 2, and the shortage slip sits in LEREF.
            string slipLine = "SELECT F.TRCODE * 1000 + L.AMOUNT FROM LG_125_01_STFICHE F JOIN LG_125_01_STLINE L ON L.STFICHEREF = F.LOGICALREF WHERE F.LOGICALREF = ";
            Assert.Equal(50004.0, Convert.ToDouble(Erp(slipLine + surplus)));
            Assert.Equal(51002.0, Convert.ToDouble(Erp(slipLine + shortage)));

            Assert.Equal("ok", Post("Sayım_GeriAl", id, "0"));
            Assert.Equal("0|0", Side("SELECT LFREF || '|' || LEREF FROM SAYIMFIS WHERE ID = " + id));
            Assert.Equal(0L, Lines(surplus) + Lines(shortage));

            // In object mode, the slips stay in the stub's memory, so only the references being
            // set and then cleared are checked.
            Assert.Equal("ok", Post("Sayım_isle", id, "1"));
            Assert.NotEqual(0L, Convert.ToInt64(Side("SELECT LFREF FROM SAYIMFIS WHERE ID = " + id)));
            Assert.NotEqual(0L, Convert.ToInt64(Side("SELECT LEREF FROM SAYIMFIS WHERE ID = " + id)));
            Assert.Equal("ok", Post("Sayım_GeriAl", id, "1"));
            Assert.Equal("0|0", Side("SELECT LFREF || '|' || LEREF FROM SAYIMFIS WHERE ID = " + id));
        }

        [Theory]
        [InlineData("1")]
        [InlineData("0")]
        public void Talep_posts_a_demand_slip_and_takes_it_back(string objflag)
        {
            long id = Document("TALEPFIS", "TARIH, AMBAR", "'2026-12-01', 1");

            Assert.Equal("ok", Post("Talep_isle", id, objflag));
            object slip = Side("SELECT LFREF FROM TALEPFIS WHERE DRM = 1 AND ID = " + id);
            // The demand slip must carry one DEMANDLINE for each of the two side lines.
            if (objflag == "0") Assert.Equal(2L, Count("SELECT COUNT(*) FROM LG_125_01_DEMANDLINE WHERE DEMANDFICHEREF = " + slip));

            Assert.Equal("ok", Post("Talep_GeriAl", id, objflag));
            Assert.Equal("0|0", Side("SELECT DRM || '|' || LFREF FROM TALEPFIS WHERE ID = " + id));
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM LG_125_01_DEMANDFICHE WHERE LOGICALREF = " + slip));
        }

        [Fact]
        public void Sevkiyat_only_marks_the_shipment()
        {
            // This document has no lines or ERP slip. Only its DRM moves from 1 to 5 and back to
            // 1, and the answers of the two calls are not checked.
            long id = Convert.ToInt64(Side("INSERT INTO SEVKIYATFIS (DRM) VALUES (1); SELECT MAX(ID) FROM SEVKIYATFIS"));
            Post("Sevkiyat_isle", id, "0");
            Assert.Equal(5L, Convert.ToInt64(Side("SELECT DRM FROM SEVKIYATFIS WHERE ID = " + id)));
            Post("Sevkiyat_GeriAl", id, "0");
            Assert.Equal(1L, Convert.ToInt64(Side("SELECT DRM FROM SEVKIYATFIS WHERE ID = " + id)));
        }

        [Fact]
        public void An_object_interface_error_leaves_the_instance_ready_for_the_next_call()
        {
            // Writes the object mode directly because MobilFisislemClass is called here in this
            // process, not through the host. Dispose restores the file.
            new inifile(HostFixture.SettingsPath).Write("obj", "objflag", "1");
            MobilFisislemClass mobil = new MobilFisislemClass();
            // Reference 999999 was never posted, so the stub's Delete fails with code 3. The
            // identical second answer shows that the failure does not leave the instance in a
            // changed state.
            string first = mobil.MobilFisislem("RdysMobilFis_Depo_GeriAl", "LD..#RDYSDB#LG_000#LG_000_00#LV_000_00#999999");
            Assert.StartsWith("Error: (3)", first);
            Assert.Equal(first, mobil.MobilFisislem("RdysMobilFis_Depo_GeriAl", "LD..#RDYSDB#LG_000#LG_000_00#LV_000_00#999999"));
        }

        [Fact]
        public void Direct_slips_take_the_next_free_number_of_their_type()
        {
            // Seeds the highest existing number for two slip types. The type-25 transfers must
            // continue from 740 to 741 and 742, unaffected by the higher 9000 of type 1.
            Erp("INSERT INTO LG_125_01_STFICHE (TRCODE, FICHENO) VALUES (25, '00000740')");
            Erp("INSERT INTO LG_125_01_STFICHE (TRCODE, FICHENO) VALUES (1, '00009000')");
            long first = Document("DEPOTRANSFIS", "TARIH, KAYNAKAMBAR, HEDEFAMBAR", "'2026-12-01', 1, 2");
            long second = Document("DEPOTRANSFIS", "TARIH, KAYNAKAMBAR, HEDEFAMBAR", "'2026-12-01', 1, 2");
            Assert.Equal("ok", Post("Depo_isle", first, "0"));
            Assert.Equal("ok", Post("Depo_isle", second, "0"));
            Assert.Equal("00000741", Erp("SELECT FICHENO FROM LG_125_01_STFICHE WHERE LOGICALREF = (SELECT LFREF FROM RDYSDB..DEPOTRANSFIS WHERE ID = " + first + ")"));
            Assert.Equal("00000742", Erp("SELECT FICHENO FROM LG_125_01_STFICHE WHERE LOGICALREF = (SELECT LFREF FROM RDYSDB..DEPOTRANSFIS WHERE ID = " + second + ")"));
        }

        [Theory]
        [InlineData("1")]
        [InlineData("0")]
        public void An_unknown_item_or_a_missing_document_is_an_error_and_changes_nothing(string objflag)
        {
            long id = Document("DEPOTRANSFIS", "TARIH, KAYNAKAMBAR, HEDEFAMBAR, ONAY", "'2026-12-01', 1, 2, 4");
            // Renames P2 to 'YOK', which has no row in LG_125_ITEMS, so the transfer must fail.
            Side("UPDATE DEPOTRANSFISSATIR SET MALZEMEKODU = 'YOK' WHERE MALZEMEKODU = 'P2' AND FISID = " + id);
            long slips = Count("SELECT COUNT(*) FROM LG_125_01_STFICHE");

            Assert.NotEqual("ok", Post("Depo_isle", id, objflag));
            // A side ID that does not exist must fail as well.
            Assert.NotEqual("ok", Post("MaiGiris_isle", 999999, objflag));
            // Neither failure may leave a partial result: ONAY stays 4, LFREF stays 0 and the
            // number of ERP slips is unchanged.
            Assert.Equal("4|0", Side("SELECT ONAY || '|' || LFREF FROM DEPOTRANSFIS WHERE ID = " + id));
            Assert.Equal(slips, Count("SELECT COUNT(*) FROM LG_125_01_STFICHE"));
            // In direct mode, the error text must name the unknown item code.
            if (objflag == "0") Assert.Contains("YOK", Post("Depo_isle", id, objflag));
        }
    }
}
