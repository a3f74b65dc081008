/*
 * Defines the slip kinds as an enum nested in StokFisiData, each member pinned to an explicit
 * integer value.
 */
namespace BelvaVik.LogoManual
{
    public class StokFisiData
    {
        public enum FisTuru
        {
            Fire_Fisi = 11,
            Sarf_Fisi = 12,
            Uretimden_Giris_Fisi = 13,
            Devir_Fisi = 14,
            Ambar_Fisi = 25,
            Sayım_Fazlası_Fisi = 50,
            Sayım_Eksigi_Fisi = 51
        }


    }
}
