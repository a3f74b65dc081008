/*
 * Each public method pairs a reader, which turns a side-database document into a Fis, with one of
 * two routes. The object route, XmlYaz, fills Logofisixml. The direct route goes through Yaz to
 * StokFisiYaz, which inserts STFICHE and STLINE rows on con. The take-back methods pass the
 * LOGICALREF that a direct posting returned to StokFisiSil. Readers are handed over as lambdas so
 * that reading runs inside the route's try block, and a missing document or unknown item comes
 * back as an error result.
 */
using System;
using System.Data;
using System.Linq;
using BelvaVik.LogoManual;

namespace RdysLogoFisProject
{
    /// <summary>
    /// Posts the side database's warehouse transfers, purchase and sales dispatches and counts to
    /// the ERP, through its XML (LogoObject... methods) or straight into its tables, and takes the
    /// direct postings back.
    /// </summary>
    public class RdyLogoFisiModul : LogoFisTemel
    {
        /// <summary>
        /// TRCODE values of the two dispatch kinds; the transfer and count types come from
        /// StokFisiData.FisTuru cast to int.
        /// </summary>
        private const int SatinalmaIrsaliyesi = 1;
        private const int SatisIrsaliyesi = 8;

        private Fis DepoTransferi(string Ref) { return BelgeOku("DEPOTRANSFIS", Ref, (int)StokFisiData.FisTuru.Ambar_Fisi); }

        private Fis SatinalmaIrsaliye(string Ref) { return BelgeOku("KMKFIS", Ref, SatinalmaIrsaliyesi); }

        private Fis SatisIrsaliye(string Ref, string fisno)
        {
            Fis fis = BelgeOku("KMCFIS", Ref, SatisIrsaliyesi);
            // A null number becomes "", which the write route turns into the next free number.
            fis.FisNo = fisno ?? "";
            return fis;
        }

        /// <summary>
        /// The count's lines less the on-hand quantity of its warehouse, item by item: the surplus
        /// (fazla) or the shortage, each as a positive quantity.
        /// </summary>
        private Fis SayimFarki(string Ref, bool fazla)
        {
            StokFisiData.FisTuru tur = fazla ? StokFisiData.FisTuru.Sayım_Fazlası_Fisi : StokFisiData.FisTuru.Sayım_Eksigi_Fisi;
            Fis sayim = BelgeOku("SAYIMFIS", Ref, (int)tur);
            // Only type, date and warehouse are copied; the difference lines carry no price or
            // amount, so Fiyat, Tutar and Toplam stay 0.
            Fis fark = new Fis { TrCode = sayim.TrCode, Tarih = sayim.Tarih, KaynakAmbar = sayim.KaynakAmbar };
            foreach (var malzeme in sayim.Satirlar.GroupBy(s => s.MalzemeKodu))
            {
                // Lines are grouped by item first, so a count may list the same item more than
                // once; each group costs one ERP query, and an unknown code throws from
                // MalzemeRef.
                DataTable eldeki = Oku(con, "SELECT SUM(ONHAND) FROM " + sorgufirmalıdonemlıwiev + "_STINVTOT WHERE STOCKREF=@STOCKREF AND INVENNO=@INVENNO",
                    "@STOCKREF", MalzemeRef(malzeme.Key), "@INVENNO", sayim.KaynakAmbar);
                // Example: counted 7 + 3 = 10 against 12 on hand gives -2, so the shortage slip
                // gets quantity 2 and the surplus slip skips the item. SUM over no rows is NULL,
                // which Sayi turns into 0, so an item missing from STINVTOT counts entirely as
                // surplus.
                double miktar = malzeme.Sum(s => s.Miktar) - Sayi(eldeki.Rows[0][0]);
                if (fazla ? miktar > 0 : miktar < 0) fark.Satirlar.Add(new FisSatiri { MalzemeKodu = malzeme.Key, Miktar = Math.Abs(miktar) });
            }
            return fark;
        }

        private string[] Yaz(Func<Fis> oku, int iocode)
        {
            try
            {
                // The reader runs here, inside the try, so its exceptions also become {"error",
                // message, ""}.
                return StokFisiYaz(oku(), iocode);
            }
            catch (Exception ex)
            {
                return Hata(ex);
            }
        }

        public string LogoObjectFisisle(string Ref) { return XmlYaz(() => DepoTransferi(Ref), "ITEM_SLIPS", "ITEM_SLIP", false); }

        /// <summary>
        /// The second argument goes into every STLINE row's IOCODE.
        /// </summary>
        public string[] LogoNormalFisisle(string Ref) { return Yaz(() => DepoTransferi(Ref), 3); }

        public string[] Logodepotransfergerial(string LFREF) { return StokFisiSil(LFREF); }

        public string LogoObjectsatinalmairsaliyeisle(string Ref) { return XmlYaz(() => SatinalmaIrsaliye(Ref), "PURCHASE_DISPATCHES", "DISPATCH", true); }

        public string[] Logosatinalmairsaliyesle(string Ref) { return Yaz(() => SatinalmaIrsaliye(Ref), 1); }

        public string[] Logoirsaliyegerial(string LFREF) { return StokFisiSil(LFREF); }

        /// <summary>
        /// This route always passes "" as the number, so its XML always carries NUMBER "~".
        /// </summary>
        public string LogoObjectsatisirsaliyeisle(string Ref) { return XmlYaz(() => SatisIrsaliye(Ref, ""), "SALES_DISPATCHES", "DISPATCH", true); }

        public string[] Logosatisirsaliyesle(string Ref, string fisno) { return Yaz(() => SatisIrsaliye(Ref, fisno), 4); }

        public string LogoObjectsayimfazlasiFisisle(string Ref) { return XmlYaz(() => SayimFarki(Ref, true), "ITEM_SLIPS", "ITEM_SLIP", false); }

        public string LogoObjectsayimeksigiFisisle(string Ref) { return XmlYaz(() => SayimFarki(Ref, false), "ITEM_SLIPS", "ITEM_SLIP", false); }

        public string[] Logosayimfazlasiisle(string Ref) { return Yaz(() => SayimFarki(Ref, true), 2); }

        public string[] Logosayimeksigiisle(string Ref) { return Yaz(() => SayimFarki(Ref, false), 3); }

        public string[] Logosayimfazlasigerial(string LFREF) { return StokFisiSil(LFREF); }

        public string[] Logosayimeksigigerial(string LEREF) { return StokFisiSil(LEREF); }
    }
}
