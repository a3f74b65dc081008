/*
 * Handles a TALEPFIS demand slip, which BelgeOku reads with TRCODE 0, in two ways. The object
 * route builds DEMAND_SLIPS XML into Logofisixml. The direct route inserts a DEMANDFICHE header
 * and DEMANDLINE rows on con and returns the new LOGICALREF, which LogoNormalFisigerial later
 * takes to delete them. Both routes check every item code against the ERP before producing
 * anything.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace RdysLogoFisProject
{
    /// <summary>Builds the ERP's XML (DEMAND_SLIPS) of a side demand slip (TALEPFIS).</summary>
    public class Talep_Fisi_LogoObject_isle_Class : LogoFisTemel
    {
        public string LogoObjectFisisle(string Ref)
        {
            // Cleared first so that a failed or empty slip never leaves the XML of an earlier call
            // behind.
            Logofisixml = "";
            try
            {
                Fis fis = BelgeOku("TALEPFIS", Ref, 0);
                // An empty slip answers "" rather than "ok:", with Logofisixml left "".
                if (fis.Satirlar.Count == 0) return "";
                // The result is discarded; the call only makes an unknown item code throw before
                // any XML is built.
                MalzemeRefleri(fis);
                // Unlike XmlYaz, lines use ITEM_CODE and carry no TYPE or price, and the header
                // has no TYPE element.
                Logofisixml = new XElement("DEMAND_SLIPS", new XElement("DEMAND_SLIP", new XAttribute("DBOP", "INS"),
                    new XElement("NUMBER", "~"),
                    new XElement("DATE", fis.Tarih.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture)),
                    new XElement("SOURCE_WH", fis.KaynakAmbar),
                    new XElement("TRANSACTIONS", fis.Satirlar.Select(s => new XElement("TRANSACTION",
                        new XElement("ITEM_CODE", s.MalzemeKodu),
                        new XElement("QUANTITY", s.Miktar.ToString(CultureInfo.InvariantCulture))))))).ToString();
                return "ok:";
            }
            catch (Exception ex)
            {
                return "Error: " + ex.Message;
            }
        }
    }

    /// <summary>Writes a side demand slip straight into the ERP's DEMANDFICHE/DEMANDLINE, and takes it back.</summary>
    public class Talep_Fisi_LogoMormal_isle_Class : LogoFisTemel
    {
        public string[] LogoNormalFisisle(string Ref)
        {
            try
            {
                Fis fis = BelgeOku("TALEPFIS", Ref, 0);
                if (fis.Satirlar.Count == 0) return Bos;
                int[] malzemeRefleri = MalzemeRefleri(fis);
                string fisTablo = sorgufirmalıdonemlı + "_DEMANDFICHE";
                // The highest numeric FICHENO in the whole table plus one, in eight digits:
                // "00000041" gives "00000042"; numbers that do not parse are skipped.
                string fisNo = SonrakiFisNo(fisTablo, null);
                Calistir(con, "INSERT INTO " + fisTablo + " (FICHENO, DATE_, SOURCEINDEX) VALUES (@FICHENO, @DATE_, @SOURCEINDEX)",
                    "@FICHENO", fisNo, "@DATE_", fis.Tarih, "@SOURCEINDEX", fis.KaynakAmbar);
                // The new header's LOGICALREF is read back by the number just written, taking the
                // first matching row.
                int fisRef = Convert.ToInt32(Oku(con, "SELECT LOGICALREF FROM " + fisTablo + " WHERE FICHENO=@FICHENO", "@FICHENO", fisNo).Rows[0][0]);
                for (int i = 0; i < fis.Satirlar.Count; i++)
                {
                    // LINENO_ counts from 1 in slip order, and ITEMREF comes from the same index
                    // of malzemeRefleri, which was built in line order.
                    Calistir(con, "INSERT INTO " + sorgufirmalıdonemlı + "_DEMANDLINE (DEMANDFICHEREF, LINENO_, ITEMREF, AMOUNT) VALUES (@DEMANDFICHEREF, @LINENO_, @ITEMREF, @AMOUNT)",
                        "@DEMANDFICHEREF", fisRef, "@LINENO_", i + 1, "@ITEMREF", malzemeRefleri[i], "@AMOUNT", fis.Satirlar[i].Miktar);
                }
                return new string[] { "ok", "", fisRef.ToString() };
            }
            catch (Exception ex)
            {
                // Rows inserted before an exception stay in the ERP tables; only the error result
                // comes back.
                return Hata(ex);
            }
        }

        public string[] LogoNormalFisigerial(string LFREF)
        {
            // The header is deleted first; when no header matches, the lines are left untouched
            // and an error is returned.
            return FisSil(sorgufirmalıdonemlı + "_DEMANDFICHE", sorgufirmalıdonemlı + "_DEMANDLINE", "DEMANDFICHEREF", LFREF);
        }
    }
}
