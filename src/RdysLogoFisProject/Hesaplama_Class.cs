namespace RdysLogoFisProject
{
    /// <summary>
    /// For one side document (degistirref): each line's TUTAR = MIKTAR x FIYAT, and the header's
    /// TOPLAM = the sum of its lines.
    /// </summary>
    public abstract class Hesaplama_Class : LogoFisTemel
    {
        public string degistirref = "";

        protected abstract string Tablo { get; }

        public void yukleHesapla()
        {
            Calistir(rcon, "UPDATE " + Tablo + "SATIR SET TUTAR = MIKTAR * FIYAT WHERE FISID=@ID", "@ID", degistirref);
            Calistir(rcon, "UPDATE " + Tablo + " SET TOPLAM = (SELECT ISNULL(SUM(TUTAR), 0) FROM " + Tablo + "SATIR WHERE FISID=@ID) WHERE ID=@ID", "@ID", degistirref);
        }
    }

    /// <summary>The calculation of a goods receipt (KMKFIS).</summary>
    public class KMK_Hesaplama_Class : Hesaplama_Class
    {
        protected override string Tablo { get { return "KMKFIS"; } }
    }

    /// <summary>The calculation of a goods issue (KMCFIS).</summary>
    public class KMC_Hesaplama_Class : Hesaplama_Class
    {
        protected override string Tablo { get { return "KMCFIS"; } }
    }
}
