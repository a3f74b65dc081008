using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace RdysLogoFisProject
{
    /// <summary>
    /// What every posting class shares: the two open connections that MobilFisislemClass hands
    /// over, the ERP table prefixes, and the steps that read a side document and write it to the
    /// ERP's tables or into the ERP's XML.
    /// </summary>
    public class LogoFisTemel : IDisposable
    {
        /// <summary>Open connection to the ERP database.</summary>
        public SqlConnection con;
        /// <summary>Open connection to the side database with the mobile documents.</summary>
        public SqlConnection rcon;
        public string sorgufirmalı = "";
        public string sorgufirmalıdonemlı = "";
        public string sorgufirmalıdonemlıwiev = "";
        public string Sqldatabase = "";
        public string solretorSqldatabase = "";
        /// <summary>The ERP's XML of the last document that an object method built.</summary>
        public string Logofisixml = "";

        protected class FisSatiri
        {
            public string MalzemeKodu;
            public double Miktar;
            public double Fiyat;
            public double Tutar;
        }

        protected class Fis
        {
            public int TrCode;
            public string FisNo = "";
            public DateTime Tarih;
            public int KaynakAmbar;
            public int HedefAmbar;
            public string CariKodu;
            public double Toplam;
            public List<FisSatiri> Satirlar = new List<FisSatiri>();
        }

        protected static readonly string[] Bos = new string[] { "", "", "0" };

        protected static string[] Hata(Exception ex)
        {
            return new string[] { "error", "Error: " + ex.Message, "" };
        }

        protected static DataTable Oku(SqlConnection baglanti, string sql, params object[] adDeger)
        {
            using (SqlCommand komut = Komut(baglanti, sql, adDeger))
            {
                DataTable tablo = new DataTable();
                using (SqlDataReader okuyucu = komut.ExecuteReader()) tablo.Load(okuyucu);
                return tablo;
            }
        }

        protected static int Calistir(SqlConnection baglanti, string sql, params object[] adDeger)
        {
            using (SqlCommand komut = Komut(baglanti, sql, adDeger)) return komut.ExecuteNonQuery();
        }

        private static SqlCommand Komut(SqlConnection baglanti, string sql, object[] adDeger)
        {
            SqlCommand komut = new SqlCommand(sql, baglanti);
            for (int i = 0; i + 1 < adDeger.Length; i += 2) komut.Parameters.AddWithValue((string)adDeger[i], adDeger[i + 1]);
            return komut;
        }

        /// <summary>
        /// Reads the side document's header from <paramref name="tablo"/> and its lines from
        /// tablo + "SATIR"; a document ID with no row throws.
        /// </summary>
        protected Fis BelgeOku(string tablo, string Ref, int trcode)
        {
            DataTable baslik = Oku(rcon, "SELECT * FROM " + tablo + " WHERE ID=@ID", "@ID", Ref);
            if (baslik.Rows.Count == 0) throw new InvalidOperationException(tablo + " içinde " + Ref + " numaralı fiş yok");
            DataRow b = baslik.Rows[0];
            Fis fis = new Fis { TrCode = trcode, Tarih = Convert.ToDateTime(b["TARIH"], CultureInfo.InvariantCulture) };
            if (baslik.Columns.Contains("AMBAR")) fis.KaynakAmbar = Convert.ToInt32(b["AMBAR"]);
            if (baslik.Columns.Contains("KAYNAKAMBAR")) fis.KaynakAmbar = Convert.ToInt32(b["KAYNAKAMBAR"]);
            if (baslik.Columns.Contains("HEDEFAMBAR")) fis.HedefAmbar = Convert.ToInt32(b["HEDEFAMBAR"]);
            if (baslik.Columns.Contains("CARIKODU")) fis.CariKodu = b["CARIKODU"].ToString();
            if (baslik.Columns.Contains("TOPLAM")) fis.Toplam = Sayi(b["TOPLAM"]);

            DataTable satir = Oku(rcon, "SELECT * FROM " + tablo + "SATIR WHERE FISID=@ID ORDER BY ID", "@ID", Ref);
            foreach (DataRow s in satir.Rows)
            {
                fis.Satirlar.Add(new FisSatiri
                {
                    MalzemeKodu = s["MALZEMEKODU"].ToString(),
                    Miktar = Sayi(s["MIKTAR"]),
                    Fiyat = satir.Columns.Contains("FIYAT") ? Sayi(s["FIYAT"]) : 0,
                    Tutar = satir.Columns.Contains("TUTAR") ? Sayi(s["TUTAR"]) : 0
                });
            }
            return fis;
        }

        protected static double Sayi(object deger)
        {
            return deger == null || deger == DBNull.Value ? 0 : Convert.ToDouble(deger, CultureInfo.InvariantCulture);
        }

        /// <summary>The ERP's LOGICALREF of a card by its code; an unknown code throws.</summary>
        protected int KartRef(string tablo, string kod)
        {
            DataTable t = Oku(con, "SELECT LOGICALREF FROM " + tablo + " WHERE CODE=@CODE", "@CODE", kod);
            if (t.Rows.Count == 0) throw new InvalidOperationException(tablo + " içinde " + kod + " kodlu kart yok");
            return Convert.ToInt32(t.Rows[0][0]);
        }

        protected int MalzemeRef(string kod) { return KartRef(sorgufirmalı + "_ITEMS", kod); }

        /// <summary>
        /// The LOGICALREF of each line's item, in line order; every code must stand in the ERP
        /// (and the client's, when the document has one) before anything is written or built.
        /// </summary>
        protected int[] MalzemeRefleri(Fis fis)
        {
            int[] refler = fis.Satirlar.Select(s => MalzemeRef(s.MalzemeKodu)).ToArray();
            if (fis.CariKodu != null) KartRef(sorgufirmalı + "_CLCARD", fis.CariKodu);
            return refler;
        }

        /// <summary>The next free 8-digit FICHENO of that TRCODE (all of them when trcode is null).</summary>
        protected string SonrakiFisNo(string tablo, int? trcode)
        {
            DataTable t = trcode.HasValue
                ? Oku(con, "SELECT FICHENO FROM " + tablo + " WHERE TRCODE=@TRCODE", "@TRCODE", trcode.Value)
                : Oku(con, "SELECT FICHENO FROM " + tablo);
            long enBuyuk = 0, no;
            foreach (DataRow r in t.Rows)
            {
                if (long.TryParse(r[0].ToString(), out no) && no > enBuyuk) enBuyuk = no;
            }
            return (enBuyuk + 1).ToString("00000000");
        }

        /// <summary>
        /// Writes the document as one STFICHE row and its STLINE rows; gives {"ok", "", LOGICALREF},
        /// {"error", message, ""}, or {"", "", "0"} when it has no lines.
        /// </summary>
        protected string[] StokFisiYaz(Fis fis, int iocode)
        {
            if (fis.Satirlar.Count == 0) return Bos;
            string fisTablo = sorgufirmalıdonemlı + "_STFICHE";
            int[] malzemeRefleri = MalzemeRefleri(fis);
            int cariRef = fis.CariKodu == null ? 0 : KartRef(sorgufirmalı + "_CLCARD", fis.CariKodu);
            string fisNo = fis.FisNo.Equals("") ? SonrakiFisNo(fisTablo, fis.TrCode) : fis.FisNo;
            double toplam = fis.Satirlar.Sum(s => s.Tutar);

            Calistir(con, "INSERT INTO " + fisTablo + " (TRCODE, FICHENO, DATE_, CLIENTREF, SOURCEINDEX, DESTINDEX, NETTOTAL) " +
                "VALUES (@TRCODE, @FICHENO, @DATE_, @CLIENTREF, @SOURCEINDEX, @DESTINDEX, @NETTOTAL)",
                "@TRCODE", fis.TrCode, "@FICHENO", fisNo, "@DATE_", fis.Tarih, "@CLIENTREF", cariRef,
                "@SOURCEINDEX", fis.KaynakAmbar, "@DESTINDEX", fis.HedefAmbar, "@NETTOTAL", toplam);
            int fisRef = Convert.ToInt32(Oku(con, "SELECT LOGICALREF FROM " + fisTablo + " WHERE TRCODE=@TRCODE AND FICHENO=@FICHENO",
                "@TRCODE", fis.TrCode, "@FICHENO", fisNo).Rows[0][0]);

            for (int i = 0; i < fis.Satirlar.Count; i++)
            {
                FisSatiri s = fis.Satirlar[i];
                Calistir(con, "INSERT INTO " + sorgufirmalıdonemlı + "_STLINE (STFICHEREF, STFICHELNNO, TRCODE, IOCODE, DATE_, STOCKREF, CLIENTREF, SOURCEINDEX, DESTINDEX, AMOUNT, PRICE, TOTAL) " +
                    "VALUES (@STFICHEREF, @STFICHELNNO, @TRCODE, @IOCODE, @DATE_, @STOCKREF, @CLIENTREF, @SOURCEINDEX, @DESTINDEX, @AMOUNT, @PRICE, @TOTAL)",
                    "@STFICHEREF", fisRef, "@STFICHELNNO", i + 1, "@TRCODE", fis.TrCode, "@IOCODE", iocode, "@DATE_", fis.Tarih,
                    "@STOCKREF", malzemeRefleri[i], "@CLIENTREF", cariRef, "@SOURCEINDEX", fis.KaynakAmbar,
                    "@DESTINDEX", fis.HedefAmbar, "@AMOUNT", s.Miktar, "@PRICE", s.Fiyat, "@TOTAL", s.Tutar);
            }
            return new string[] { "ok", "", fisRef.ToString() };
        }

        /// <summary>
        /// Deletes a slip's rows from <paramref name="satirTablo"/> (by <paramref name="baglanti"/>)
        /// and then its header; a reference of "0" or "" has nothing to take back.
        /// </summary>
        protected string[] FisSil(string fisTablo, string satirTablo, string baglanti, string LFREF)
        {
            try
            {
                if (LFREF == null || LFREF.Equals("") || LFREF.Equals("0")) return Bos;
                if (Calistir(con, "DELETE FROM " + fisTablo + " WHERE LOGICALREF=@REF", "@REF", int.Parse(LFREF)) == 0)
                    return new string[] { "error", "Error: " + fisTablo + " içinde " + LFREF + " referanslı fiş yok", "" };
                Calistir(con, "DELETE FROM " + satirTablo + " WHERE " + baglanti + "=@REF", "@REF", int.Parse(LFREF));
                return new string[] { "ok", "", LFREF };
            }
            catch (Exception ex)
            {
                return Hata(ex);
            }
        }

        protected string[] StokFisiSil(string LFREF)
        {
            return FisSil(sorgufirmalıdonemlı + "_STFICHE", sorgufirmalıdonemlı + "_STLINE", "STFICHEREF", LFREF);
        }

        /// <summary>
        /// Fills Logofisixml with the ERP's XML for the document, under &lt;kok&gt;&lt;kayit&gt;;
        /// gives "ok:", "" when it has no lines, or "Error: ..." (Logofisixml is then "").
        /// </summary>
        protected string XmlYaz(Func<Fis> oku, string kok, string kayit, bool fiyatli)
        {
            Logofisixml = "";
            try
            {
                Fis fis = oku();
                if (fis.Satirlar.Count == 0) return "";
                MalzemeRefleri(fis);
                XElement belge = new XElement(kayit, new XAttribute("DBOP", "INS"),
                    new XElement("TYPE", fis.TrCode),
                    new XElement("NUMBER", fis.FisNo.Equals("") ? "~" : fis.FisNo),
                    new XElement("DATE", fis.Tarih.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture)),
                    new XElement("SOURCE_WH", fis.KaynakAmbar));
                if (fis.HedefAmbar != 0) belge.Add(new XElement("DEST_WH", fis.HedefAmbar));
                if (fis.CariKodu != null) belge.Add(new XElement("ARP_CODE", fis.CariKodu));
                if (fiyatli) belge.Add(new XElement("TOTAL_NET", Metin(fis.Toplam)));
                XElement hareketler = new XElement("TRANSACTIONS");
                foreach (FisSatiri s in fis.Satirlar)
                {
                    XElement hareket = new XElement("TRANSACTION", new XElement("TYPE", 0), new XElement("MASTER_CODE", s.MalzemeKodu),
                        new XElement("SOURCE_WH", fis.KaynakAmbar), new XElement("QUANTITY", Metin(s.Miktar)));
                    if (fis.HedefAmbar != 0) hareket.Add(new XElement("DEST_WH", fis.HedefAmbar));
                    if (fiyatli) hareket.Add(new XElement("PRICE", Metin(s.Fiyat)), new XElement("TOTAL", Metin(s.Tutar)), new XElement("NETTOTAL", Metin(s.Tutar)));
                    hareketler.Add(hareket);
                }
                belge.Add(hareketler);
                Logofisixml = new XElement(kok, belge).ToString();
                return "ok:";
            }
            catch (Exception ex)
            {
                return "Error: " + ex.Message;
            }
        }

        private static string Metin(double sayi)
        {
            return sayi.ToString(CultureInfo.InvariantCulture);
        }

        public void Dispose()
        {
        }
    }
}
