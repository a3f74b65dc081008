using System;
using UnityObjects;

namespace BelvaVik
{
    /// <summary>
    /// Maps numeric text codes from stored settings to the integration library's DataObjectType
    /// values. The class holds no state, so one instance can serve any number of calls. The codes
    /// run from "0" to "140". Each code has one fixed target, and any other text resolves to the
    /// item type.
    /// </summary>
    public class LogoDataObjectType
    {
        /// <summary>
        /// Lists the same record kinds in the same order as the numeric codes, so a member's
        /// integer value is its code. For example, Malzeme is 0 and matches "0", and Satış_Fatura
        /// is 19 and matches "19". Inserting, removing or reordering members shifts every later
        /// value away from the code it pairs with below. New kinds must go at the end, and each
        /// needs a matching branch added to LgDataObjectType. The method below never reads this
        /// enum, so the pairing holds only by keeping the two lists in step by hand.
        /// </summary>
        public enum LgDataType
        {
            /// <summary>
            /// Malzeme
            /// </summary>
            Malzeme,

            /// <summary>
            /// Malzeme Fişi
            /// </summary>
            Malzeme_Fisi,

            /// <summary>
            /// Alınan Hizmet Kartı
            /// </summary>
            Alınan_Hizmet_Kartı,

            /// <summary>
            /// Satış Sipariş
            /// </summary>
            Satış_Sipariş,

            /// <summary>
            /// Alım Sipariş
            /// </summary>
            Alım_Sipariş,

            /// <summary>
            /// Alım İndirim Kartı
            /// </summary>
            Alım_İndirim_Kartı,

            /// <summary>
            /// Alım masraf kartı
            /// </summary>
            Alım_masraf_kartı,

            /// <summary>
            /// Satış İndirim Kartı
            /// </summary>
            Satış_İndirim_Kartı,

            /// <summary>
            /// Satış Masraf Kartı
            /// </summary>
            Satış_Masraf_Kartı,

            /// <summary>
            /// Alım Promosyon
            /// </summary>
            Alım_Promosyon,

            /// <summary>
            /// Satıs Promosyon
            /// </summary>
            Satıs_Promosyon,

            /// <summary>
            /// Mal Alım Fiyat Kartı
            /// </summary>
            Mal_Alım_Fiyat_Kartı,

            /// <summary>
            /// Hizmet Alım Fiyat Kartı
            /// </summary>
            Hizmet_Alım_Fiyat_Kartı,

            /// <summary>
            /// Malzeme Satış Fiyatı
            /// </summary>
            Malzeme_Satış_Fiyatı,

            /// <summary>
            /// Hizmet Satış Fiyatı
            /// </summary>
            Hizmet_Satış_Fiyatı,

            /// <summary>
            /// Satıcı Cari Bağlatısı
            /// </summary>
            Satıcı_Cari_Bağlatısı,

            /// <summary>
            /// Alım İrsaliye
            /// </summary>
            Alım_İrsaliye,

            /// <summary>
            /// Satış İrsaliye
            /// </summary>
            Satış_İrsaliye,

            /// <summary>
            /// Alım Fatura
            /// </summary>
            Alım_Fatura,

            /// <summary>
            /// Satış Fatura
            /// </summary>
            Satış_Fatura,

            /// <summary>
            /// Çek Senet Devir
            /// </summary>
            Çek_Senet_Devir,

            /// <summary>
            /// Çek Senet Bordorsu
            /// </summary>
            Çek_Senet_Bordorsu,

            /// <summary>
            /// Banka Kartı
            /// </summary>
            Banka_Kartı,

            /// <summary>
            /// Banka Hesap Kartı
            /// </summary>
            Banka_Hesap_Kartı,

            /// <summary>
            /// Banka Fişi
            /// </summary>
            Banka_Fişi,

            /// <summary>
            /// Muhasebe Hesap Kartı
            /// </summary>
            Muhasebe_Hesap_Kartı,

            /// <summary>
            /// Muhasebe Fişi
            /// </summary>
            Muhasebe_Fişi,

            /// <summary>
            /// Masraf Merkezi
            /// </summary>
            Masraf_Merkezi,

            /// <summary>
            /// Kasa Kartları
            /// </summary>
            Kasa_Kartları,

            /// <summary>
            /// Kasa İşlemleri
            /// </summary>
            Kasa_İşlemleri,

            /// <summary>
            /// Cari Kart
            /// </summary>
            Cari_Kart,

            /// <summary>
            /// Cari Fiş
            /// </summary>
            Cari_Fiş,

            /// <summary>
            /// Ödeme Planı
            /// </summary>
            Ödeme_Planı,

            /// <summary>
            /// Birim Seti
            /// </summary>
            Birim_Seti,

            /// <summary>
            /// Cari Sevkiyat Adresleri
            /// </summary>
            Cari_Sevkiyat_Adresleri,

            /// <summary>
            /// Sabit Kıymet Kaydı
            /// </summary>
            Sabit_Kıymet_Kaydı,

            /// <summary>
            /// Malzeme Farklı Dilde Açıklamalar
            /// </summary>
            Malzeme_Farklı_Dilde_Açıklamalar,

            /// <summary>
            /// Cari Kart Farklı Dil Açıklamaları
            /// </summary>
            Cari_Kart_Farklı_Dil_Açıklamaları,

            /// <summary>
            /// Banka Kartı Farklı Dilde Açıklamalar
            /// </summary>
            Banka_Kartı_Farklı_Dilde_Açıklamalar,

            /// <summary>
            /// Hesap Kartı Farklı Dil Açıklamalar
            /// </summary>
            Hesap_Kartı_Farklı_Dil_Açıklamalar,

            /// <summary>
            /// Müşteri Yabancı Dil Açıklamaları
            /// </summary>
            Müşteri_Yabancı_Dil_Açıklamaları,

            /// <summary>
            /// Alternatifler 
            /// </summary>
            Alternatifler_,

            /// <summary>
            /// Malzeme Reçetesi
            /// </summary>
            Malzeme_Reçetesi,

            /// <summary>
            /// Seri Lot Tablosu
            /// </summary>
            Seri_Lot_Tablosu,

            /// <summary>
            /// Malzeme Özellikleri
            /// </summary>
            Malzeme_Özellikleri,

            /// <summary>
            /// İş İstasyonu Özellikleri
            /// </summary>
            İş_İstasyonu_Özellikleri,

            /// <summary>
            /// İş İstasyonu
            /// </summary>
            İş_İstasyonu,

            /// <summary>
            /// İş İstasyonu Grubu
            /// </summary>
            İş_İstasyonu_Grubu,

            /// <summary>
            /// Çalışan
            /// </summary>
            Çalışan,

            /// <summary>
            /// Çalışan Grupları
            /// </summary>
            Çalışan_Grupları,

            /// <summary>
            /// İş İstasyonu Maliyetleri
            /// </summary>
            İş_İstasyonu_Maliyetleri,

            /// <summary>
            /// Çalışan Maliyetleri
            /// </summary>
            Çalışan_Maliyetleri,

            /// <summary>
            /// Vardiya
            /// </summary>
            Vardiya,

            /// <summary>
            /// Vardiya Ataması
            /// </summary>
            Vardiya_Ataması,

            /// <summary>
            /// Ürün Reçetesi
            /// </summary>
            Ürün_Reçetesi,

            /// <summary>
            /// Operasyonlar
            /// </summary>
            Operasyonlar,

            /// <summary>
            /// Rota Tanımı
            /// </summary>
            Rota_Tanımı,

            /// <summary>
            /// Reçete Sabitleri
            /// </summary>
            Reçete_Sabitleri,

            /// <summary>
            /// Kalite Kontrol Seti
            /// </summary>
            Kalite_Kontrol_Seti,

            /// <summary>
            /// Teslimat Kodu
            /// </summary>
            Teslimat_Kodu,

            /// <summary>
            /// Grup Kodları
            /// </summary>
            Grup_Kodları,

            /// <summary>
            /// Satıcı Pozisyon Kodları
            /// </summary>
            Satıcı_Pozisyon_Kodları,

            /// <summary>
            /// Ödeme Planı Grup Kodu
            /// </summary>
            Ödeme_Planı_Grup_Kodu,

            /// <summary>
            /// Özel Kodlar
            /// </summary>
            Özel_Kodlar,

            /// <summary>
            /// Yetki Kodları
            /// </summary>
            Yetki_Kodları,

            /// <summary>
            /// Satıcı Cari Bağlantısı Satış Yönetimi Flag Açıkken
            /// </summary>
            Satıcı_Cari_Bağlantısı_Satış_Yönetimi_Flag_Açıkken,

            /// <summary>
            /// Satıcı Rota Baglantısı
            /// </summary>
            Satıcı_Rota_Baglantısı,

            /// <summary>
            /// Satıcı Hedef Bağlantısı
            /// </summary>
            Satıcı_Hedef_Bağlantısı,

            /// <summary>
            /// Alım Kampanyası
            /// </summary>
            Alım_Kampanyası,

            /// <summary>
            /// Satış Kampanya
            /// </summary>
            Satış_Kampanya,

            /// <summary>
            /// Dağıtım Aracı
            /// </summary>
            Dağıtım_Aracı,

            /// <summary>
            /// Dağıtım Rotası
            /// </summary>
            Dağıtım_Rotası,

            /// <summary>
            /// Dağıtım Emri
            /// </summary>
            Dağıtım_Emri,

            /// <summary>
            /// Ülke Bilgileri
            /// </summary>
            Ülke_Bilgileri,

            /// <summary>
            /// Bilgileri
            /// </summary>
            Bilgileri,

            /// <summary>
            /// Posta Kodu Bilgisi
            /// </summary>
            Posta_Kodu_Bilgisi,

            /// <summary>
            /// İlçe Bilgileri
            /// </summary>
            İlçe_Bilgileri,

            /// <summary>
            /// Semt
            /// </summary>
            Semt,

            /// <summary>
            /// Malzeme Sınıfı Ataması
            /// </summary>
            Malzeme_Sınıfı_Ataması,

            /// <summary>
            /// Standart Maliyet Periodları
            /// </summary>
            Standart_Maliyet_Periodları,

            /// <summary>
            /// Malzeme Standart Maliyeti
            /// </summary>
            Malzeme_Standart_Maliyeti,

            /// <summary>
            /// İş İstasyonu Standart Maliyeti
            /// </summary>
            İş_İstasyonu_Standart_Maliyeti,

            /// <summary>
            /// Çalışan Standart Maliyeti
            /// </summary>
            Çalışan_Standart_Maliyeti,

            /// <summary>
            /// Standart Reçete Maliyeti
            /// </summary>
            Standart_Reçete_Maliyeti,

            /// <summary>
            /// İş İstasyonu İstisnaları
            /// </summary>
            İş_istasyonu_İstisnaları,

            /// <summary>
            /// Verilen Hizmet Kartı
            /// </summary>
            Verilen_Hizmet_Kartı,

            /// <summary>
            /// Ek Vergi Kartı
            /// </summary>
            Ek_Vergi_Kartı,

            /// <summary>
            /// Ürün Hattı
            /// </summary>
            Ürün_Hattı,

            /// <summary>
            /// Talep Karşılama
            /// </summary>
            Talep_Karşılama,

            /// <summary>
            /// Fiyat Farkı Faturası
            /// </summary>
            Fiyat_Farkı_Faturası,

            /// <summary>
            /// Proje Kartı
            /// </summary>
            Proje_Kartı,

            /// <summary>
            /// Geri Ödeme Planları
            /// </summary>
            Geri_Ödeme_Planları,

            /// <summary>
            /// Dağıtım Şablonları
            /// </summary>
            Dağıtım_Şablonları,

            /// <summary>
            /// Stok Yeri Kodları
            /// </summary>
            Stok_Yeri_Kodları,

            /// <summary>
            /// Satış Koşulları Fiş Satırları
            /// </summary>
            Satış_Koşulları_Fiş_Satırları,

            /// <summary>
            /// Satış Koşulları Fiş Geneli
            /// </summary>
            Satış_Koşulları_Fiş_Geneli,

            /// <summary>
            /// Alış Koşulları Fiş Satırları
            /// </summary>
            Alış_Koşulları_Fiş_Satırları,

            /// <summary>
            /// Alış Koşulları Fiş Geneli
            /// </summary>
            Alış_Koşulları_Fiş_Geneli,

            /// <summary>
            /// Talep
            /// </summary>
            Talep,

            /// <summary>
            /// İhracat Kredisi Döviz Exim
            /// </summary>
            İhracat_Kredisi_Döviz_Exim,

            /// <summary>
            /// Serbest Bölge Tanımı
            /// </summary>
            Serbest_Bölge_Tanımı,

            /// <summary>
            /// Gümrük Tanımı
            /// </summary>
            Gümrük_Tanımı,

            /// <summary>
            /// İthalat Operasyon Fişi
            /// </summary>
            İthalat_Operasyon_Fişi,

            /// <summary>
            /// İhracat Operasyon Fişi
            /// </summary>
            İhracat_Operasyon_Fişi,

            /// <summary>
            /// İhracat İhraç Kayıtlı Alım Faturaları
            /// </summary>
            İhracat_İhraç_Kayıtlı_Alım_Faturaları,

            /// <summary>
            /// İhracat İhraç Kayıtlı Satış Faturaları
            /// </summary>
            İhracat_İhraç_Kayıtlı_Satış_Faturaları,

            /// <summary>
            /// İhracat Dahilde İşleme İzin Belgesi
            /// </summary>
            İhracat_Dahilde_İşleme_İzin_Belgesi,

            /// <summary>
            /// İthalat Malzeme Dolaşım Fişi
            /// </summary>
            İthalat_Malzeme_Dolaşım_Fişi,

            /// <summary>
            /// İthalat Millileştirme Fişleri
            /// </summary>
            İthalat_Millileştirme_Fişleri,

            /// <summary>
            /// İthalat Dağıtım Fişleri
            /// </summary>
            İthalat_Dağıtım_Fişleri,

            /// <summary>
            /// Marka Tanımları
            /// </summary>
            Marka_Tanımları,

            /// <summary>
            /// Tanımlı Alanlar
            /// </summary>
            Tanımlı_Alanlar,

            /// <summary>
            /// Tanımlı Alan Tanımları
            /// </summary>
            Tanımlı_Alan_Tanımları,

            /// <summary>
            /// Zorunlu Alanlar
            /// </summary>
            Zorunlu_Alanlar,

            /// <summary>
            /// Tanımlı Alan Kategori Listeleri
            /// </summary>
            Tanımlı_Alan_Kategori_Listeleri,

            /// <summary>
            /// İş Akış Yönetimi / AnaKayıtlar/ İş Akış Rol Tanımları
            /// </summary>
            İş_Akış_Yönetimi_AnaKayıtlar_İş_Akış_Rol_Tanımları,

            /// <summary>
            /// İş Akış Yönetimi/AnaKayıtlar/ İş Akış Kartları
            /// </summary>
            İş_Akış_Yönetimi_AnaKayıtlar_İş_Akış_Kartları,

            /// <summary>
            /// Planlanan Gerçekleşen Kaynak Kullanımı Girişi
            /// </summary>
            Planlanan_Gerçekleşen_Kaynak_Kullanımı_Girişi,

            /// <summary>
            /// Grup Şirketi
            /// </summary>
            Grup_Şirketi,

            /// <summary>
            /// Teminat Bordroları
            /// </summary>
            Teminat_Bordroları,

            /// <summary>
            /// Satınalma Teklif Yönetimi/ Emir
            /// </summary>
            Satınalma_Teklif_Yönetimi_Emir,

            /// <summary>
            /// Satınalma Teklif Yönetimi/ Teklif
            /// </summary>
            Satınalma_Teklif_Yönetimi_Teklif,

            /// <summary>
            /// Satınalma Teklif Yönetimi/ Sözleşme 
            /// </summary>
            Satınalma_Teklif_Yönetimi_Sözleşme,

            /// <summary>
            /// Hızlı Üretim Fişi
            /// </summary>
            Hızlı_Üretim_Fişi,

            /// <summary>
            /// Teklif Yönetimi Kategorileri
            /// </summary>
            Teklif_Yönetimi_Kategorileri,

            /// <summary>
            /// Satış Kategorileri
            /// </summary>
            Satış_Kategorileri,

            /// <summary>
            /// İlgili Kişiler Teklif Yönetimi Kategorileri
            /// </summary>
            İlgili_Kişiler_Teklif_Yönetimi_Kategorileri,

            /// <summary>
            /// Banka Kredileri
            /// </summary>
            Banka_Kredileri,

            /// <summary>
            /// Maliyet Dağıtım Fişi
            /// </summary>
            Maliyet_Dağıtım_Fişi,

            /// <summary>
            /// Malzeme Özellik Seti
            /// </summary>
            Malzeme_Özellik_Seti,

            /// <summary>
            /// Malzeme Variantları
            /// </summary>
            Malzeme_Variantları,

            /// <summary>
            /// Muhasebe Bağlantı Kodları
            /// </summary>
            Muhasebe_Bağlantı_Kodları,

            /// <summary>
            /// Mühendislik değişiklikleri
            /// </summary>
            Mühendislik_değişiklikleri,

            /// <summary>
            /// Malzeme Kartı Kalite Kontrol Kriteri atamaları
            /// </summary>
            Malzeme_Kartı_Kalite_Kontrol_Kriteri_atamaları,

            /// <summary>
            /// Zimmet formu Sabit Kıymet İşlemleri
            /// </summary>
            Zimmet_formu_Sabit_Kıymet_İşlemleri,

            /// <summary>
            /// Satış Teklif Formu
            /// </summary>
            Satış_Teklif_Formu,

            /// <summary>
            /// Satış Sözleşmesi 
            /// </summary>
            Satış_Sözleşmesi_,

            /// <summary>
            /// Satış Provizyon Dağıtım Fişleri
            /// </summary>
            Satış_Provizyon_Dağıtım_Fişleri,

            /// <summary>
            /// Durma nedenleri
            /// </summary>
            Durma_nedenleri,

            /// <summary>
            /// Satış Fırsatları
            /// </summary>
            Satış_Fırsatları,

            /// <summary>
            /// Satış Faaliyetleri
            /// </summary>
            Satış_Faaliyetleri
        }

        /// <summary>
        /// Returns the library record type for a decimal code held as text. The argument must not
        /// be null. The first check calls Equals on it as an instance method, so null raises
        /// NullReferenceException before any comparison runs. Codes "0" to "140" each give one
        /// distinct type. Every other string falls through to doMaterial. That includes empty text,
        /// padded or signed text, and numbers above 140. A caller cannot tell a real "0" from an
        /// unrecognised value by the result alone. If that difference matters, the caller has to
        /// check the input first.
        /// </summary>
        public DataObjectType LgDataObjectType(string code)
        {
            // string.Equals with a string argument compares ordinal and exact. Leading zeros,
            // surrounding spaces, a plus sign or full-width digits will not match. For example,
            // "05", " 5" and "+5" all miss this code and end up as doMaterial. Trim or normalise
            // stored values before calling if they may carry such text. The whole chain works the
            // same way, so this rule applies to every check below.
            if (code.Equals("0"))
                return DataObjectType.doMaterial;
            // The checks run top to bottom, and the first match returns. Each code string appears
            // exactly once, so reordering these branches does not change any result. It only
            // changes how many comparisons run before a match. A code near the end, such as "140",
            // makes about 141 string comparisons.
            if (code.Equals("1"))
                return DataObjectType.doMaterialSlip;
            if (code.Equals("2"))
                return DataObjectType.doPurchService;
            if (code.Equals("3"))
                return DataObjectType.doSalesOrderSlip;
            if (code.Equals("4"))
                return DataObjectType.doPurchOrderSlip;
            if (code.Equals("5"))
                return DataObjectType.doPurchDisc;
            if (code.Equals("6"))
                return DataObjectType.doPurchExpn;
            if (code.Equals("7"))
                return DataObjectType.doSalesDisc;
            if (code.Equals("8"))
                return DataObjectType.doSalesExpn;
            if (code.Equals("9"))
                return DataObjectType.doPurchProm;
            // From here on the codes have two or more digits. Because matching is exact, "10" is
            // never caught by the "1" check above. That check compares whole strings, not
            // prefixes.
            if (code.Equals("10"))
                return DataObjectType.doSalesProm;
            if (code.Equals("11"))
                return DataObjectType.doPurchPriceItem;
            if (code.Equals("12"))
                return DataObjectType.doPurchPriceService;
            if (code.Equals("13"))
                return DataObjectType.doSalesPriceItem;
            if (code.Equals("14"))
                return DataObjectType.doSalesPriceService;
            // Code 15 pairs with the enum member Satıcı_Cari_Bağlatısı. Code 65 pairs with the
            // similarly named Satıcı_Cari_Bağlantısı_Satış_Yönetimi_Flag_Açıkken and returns
            // doSalesmanCust, not doSalesmanCl. The two must not be swapped when editing.
            if (code.Equals("15"))
                return DataObjectType.doSalesmanCl;
            if (code.Equals("16"))
                return DataObjectType.doPurchDispatch;
            if (code.Equals("17"))
                return DataObjectType.doSalesDispatch;
            if (code.Equals("18"))
                return DataObjectType.doPurchInvoice;
            if (code.Equals("19"))
                return DataObjectType.doSalesInvoice;
            if (code.Equals("20"))
                return DataObjectType.doTransCqPn;
            if (code.Equals("21"))
                return DataObjectType.doCQPnRoll;
            if (code.Equals("22"))
                return DataObjectType.doBank;
            if (code.Equals("23"))
                return DataObjectType.doBankAccount;
            if (code.Equals("24"))
                return DataObjectType.doBankVoucher;
            if (code.Equals("25"))
                return DataObjectType.doGLAccount;
            if (code.Equals("26"))
                return DataObjectType.doGLVoucher;
            if (code.Equals("27"))
                return DataObjectType.doOverheadPoolAcc;
            if (code.Equals("28"))
                return DataObjectType.doSafeDeposit;
            if (code.Equals("29"))
                return DataObjectType.doSafeDepositTrans;
            if (code.Equals("30"))
                return DataObjectType.doAccountsRP;
            if (code.Equals("31"))
                return DataObjectType.doARAPVoucher;
            if (code.Equals("32"))
                return DataObjectType.doPayPlan;
            if (code.Equals("33"))
                return DataObjectType.doUnitSet;
            if (code.Equals("34"))
                return DataObjectType.doArpShipLic;
            if (code.Equals("35"))
                return DataObjectType.doFARegistry;
            if (code.Equals("36"))
                return DataObjectType.doItemLangExt;
            if (code.Equals("37"))
                return DataObjectType.doARAPLangExt;
            if (code.Equals("38"))
                return DataObjectType.doBankLangExt;
            if (code.Equals("39"))
                return DataObjectType.doGLACLangExt;
            if (code.Equals("40"))
                return DataObjectType.doCustLangExt;
            // Code 41 matches the enum member Alternatifler_, whose name ends with an underscore.
            // Its position, not its spelling, is what ties it to this code.
            if (code.Equals("41"))
                return DataObjectType.doItemAlters;
            if (code.Equals("42"))
                return DataObjectType.doItemBOM;
            if (code.Equals("43"))
                return DataObjectType.doSerialLot;
            if (code.Equals("44"))
                return DataObjectType.doItChCodes;
            if (code.Equals("45"))
                return DataObjectType.doWstChars;
            if (code.Equals("46"))
                return DataObjectType.doWorkStat;
            if (code.Equals("47"))
                return DataObjectType.doWstGroup;
            if (code.Equals("48"))
                return DataObjectType.doEmployee;
            if (code.Equals("49"))
                return DataObjectType.doEmpGroup;
            if (code.Equals("50"))
                return DataObjectType.doWrStCost;
            if (code.Equals("51"))
                return DataObjectType.doEmplCost;
            if (code.Equals("52"))
                return DataObjectType.doShifts;
            if (code.Equals("53"))
                return DataObjectType.doShiftAsg;
            if (code.Equals("54"))
                return DataObjectType.doBOM;
            if (code.Equals("55"))
                return DataObjectType.doOperation;
            if (code.Equals("56"))
                return DataObjectType.doRouting;
            if (code.Equals("57"))
                return DataObjectType.doPrdParams;
            if (code.Equals("58"))
                return DataObjectType.doQCCSet;
            if (code.Equals("59"))
                return DataObjectType.doDelCodes;
            if (code.Equals("60"))
                return DataObjectType.doGrpCodes;
            if (code.Equals("61"))
                return DataObjectType.doPosCodes;
            if (code.Equals("62"))
                return DataObjectType.doPPGCodes;
            if (code.Equals("63"))
                return DataObjectType.doSpeCodes;
            if (code.Equals("64"))
                return DataObjectType.doCypCodes;
            if (code.Equals("65"))
                return DataObjectType.doSalesmanCust;
            if (code.Equals("66"))
                return DataObjectType.doSlsRoute;
            if (code.Equals("67"))
                return DataObjectType.doSlsTarget;
            if (code.Equals("68"))
                return DataObjectType.doPrCampaign;
            if (code.Equals("69"))
                return DataObjectType.doSlCampaign;
            if (code.Equals("70"))
                return DataObjectType.doDistVehicle;
            if (code.Equals("71"))
                return DataObjectType.doDistRouting;
            if (code.Equals("72"))
                return DataObjectType.doDistOrder;
            if (code.Equals("73"))
                return DataObjectType.doCountry;
            // Code 74 matches the enum member named Bilgileri, which sits at position 74 between
            // Ülke_Bilgileri and Posta_Kodu_Bilgisi. The pairing comes only from that position.
            if (code.Equals("74"))
                return DataObjectType.doCity;
            if (code.Equals("75"))
                return DataObjectType.doPostCode;
            if (code.Equals("76"))
                return DataObjectType.doTown;
            if (code.Equals("77"))
                return DataObjectType.doDistrict;
            if (code.Equals("78"))
                return DataObjectType.doItemClsAsgn;
            if (code.Equals("79"))
                return DataObjectType.doStdCostPrd;
            if (code.Equals("80"))
                return DataObjectType.doItmStdCosts;
            if (code.Equals("81"))
                return DataObjectType.doWStStdCosts;
            if (code.Equals("82"))
                return DataObjectType.doEmpStdCosts;
            if (code.Equals("83"))
                return DataObjectType.doStdBOMCosts;
            if (code.Equals("84"))
                return DataObjectType.doExceptns;
            // Code 85 returns doSalesService. That is a different type from code 2, which returns
            // doPurchService. The matching enum members are Verilen_Hizmet_Kartı at 85 and
            // Alınan_Hizmet_Kartı at 2.
            if (code.Equals("85"))
                return DataObjectType.doSalesService;
            if (code.Equals("86"))
                return DataObjectType.doAddTax;
            if (code.Equals("87"))
                return DataObjectType.doPrdLine;
            if (code.Equals("88"))
                return DataObjectType.doDemandPegging;
            if (code.Equals("89"))
                return DataObjectType.doDateDiffInvoice;
            if (code.Equals("90"))
                return DataObjectType.doProject;
            if (code.Equals("91"))
                return DataObjectType.doRePayPlan;
            if (code.Equals("92"))
                return DataObjectType.doDistTemp;
            if (code.Equals("93"))
                return DataObjectType.doLocCodes;
            if (code.Equals("94"))
                return DataObjectType.doSalesConditionLine;
            if (code.Equals("95"))
                return DataObjectType.doSalesConditionGn;
            if (code.Equals("96"))
                return DataObjectType.doPurchConditionLine;
            if (code.Equals("97"))
                return DataObjectType.doPurchConditionGn;
            if (code.Equals("98"))
                return DataObjectType.doDemand;
            if (code.Equals("99"))
                return DataObjectType.doEximCredit;
            // The codes reach three digits here. Matching stays exact, so "100" is not caught by
            // the "10" check above. Code "0100" matches nothing and falls back to doMaterial.
            if (code.Equals("100"))
                return DataObjectType.doFreeZone;
            if (code.Equals("101"))
                return DataObjectType.doCustom;
            if (code.Equals("102"))
                return DataObjectType.doImportOpFiche;
            if (code.Equals("103"))
                return DataObjectType.doExportOpFiche;
            if (code.Equals("104"))
                return DataObjectType.doExTypedPurchInv;
            if (code.Equals("105"))
                return DataObjectType.doExTypedSalesInv;
            if (code.Equals("106"))
                return DataObjectType.doDIIB;
            if (code.Equals("107"))
                return DataObjectType.doMovementFiche;
            if (code.Equals("108"))
                return DataObjectType.doNationalizeFiche;
            if (code.Equals("109"))
                return DataObjectType.doEximDist;
            if (code.Equals("110"))
                return DataObjectType.doMark;
            if (code.Equals("111"))
                return DataObjectType.doDefField;
            if (code.Equals("112"))
                return DataObjectType.doDefFieldDef;
            if (code.Equals("113"))
                return DataObjectType.doMandField;
            if (code.Equals("114"))
                return DataObjectType.doCategList;
            if (code.Equals("115"))
                return DataObjectType.doRoleDef;
            if (code.Equals("116"))
                return DataObjectType.doWFlowCard;
            if (code.Equals("117"))
                return DataObjectType.doOccupation;
            if (code.Equals("118"))
                return DataObjectType.doGrpArp;
            if (code.Equals("119"))
                return DataObjectType.doCollatrlRoll;
            if (code.Equals("120"))
                return DataObjectType.doPurchOfOrder;
            if (code.Equals("121"))
                return DataObjectType.doPurchOffer;
            if (code.Equals("122"))
                return DataObjectType.doPurchOfCont;
            if (code.Equals("123"))
                return DataObjectType.doQProduction;
            // Code 124 returns doCustomer, while code 30 returns doAccountsRP. Settings that pick
            // a customer-like record depend on which of the two codes was stored.
            if (code.Equals("124"))
                return DataObjectType.doCustomer;
            if (code.Equals("125"))
                return DataObjectType.doSaleOfCateg;
            if (code.Equals("126"))
                return DataObjectType.doContact;
            if (code.Equals("127"))
                return DataObjectType.doBankCredit;
            if (code.Equals("128"))
                return DataObjectType.doCostDistFiche;
            if (code.Equals("129"))
                return DataObjectType.doCharSet;
            if (code.Equals("130"))
                return DataObjectType.doVariant;
            if (code.Equals("131"))
                return DataObjectType.doEntegCode;
            if (code.Equals("132"))
                return DataObjectType.doEngChange;
            if (code.Equals("133"))
                return DataObjectType.doQCCAsgn;
            if (code.Equals("134"))
                return DataObjectType.doFAZFiche;
            if (code.Equals("135"))
                return DataObjectType.doSalesOffer;
            if (code.Equals("136"))
                return DataObjectType.doSalesCont;
            if (code.Equals("137"))
                return DataObjectType.doSalesProvDistFc;
            if (code.Equals("138"))
                return DataObjectType.doStopcause;
            if (code.Equals("139"))
                return DataObjectType.doSalesOpportunity;
            // "140" is the highest code handled. Its enum partner, Satış_Faaliyetleri, is the last
            // member of LgDataType. Any new kind added to the enum needs a new check after this
            // one, using the next code, "141".
            if (code.Equals("140"))
                return DataObjectType.doSalesActivity;
            // This is the fallback for every string not matched above, so it returns the same
            // value as code "0". For example, "", "abc", "-1", "141" and " 0" all come back as
            // doMaterial without any error. A mistyped or out-of-range stored setting therefore
            // behaves as if items had been chosen, and nothing in this method reports it.
            return DataObjectType.doMaterial;
        }
    }
}
