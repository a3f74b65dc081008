/*
 * Writes a record into the accounting system through the UnityObjects object interface, or deletes
 * one, and reports the outcome as a text string rather than an exception. LogoObjectWrite saves
 * the incoming XML under a LogoFisleri folder beside the executable, makes sure a connection
 * exists, loads the XML into a new data object and posts it. LogoObjectDelete first runs two SQL
 * queries against the serial/lot transaction table to see whether any stock from the slip was
 * already used, and deletes only if none was. Both methods make the same call order:
 * GlobalClass.ReadSetting, then a connection state check, then a reconnect if needed. Both resolve
 * the caller's type name through RetunObjectType, which throws on any name it does not know.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.IO;
using UnityObjects;



namespace BelvaVik
{
    public class LogoObjectClass
    {
        /// <summary>
        /// One logger per LogoObjectClass instance. Only the write path logs: a successful post and
        /// a list of validation errors.
        /// </summary>
        LogCLass LogCLass = new LogCLass();
        /// <summary>
        /// Returns "ok:#&lt;internal reference&gt;#&lt;number&gt;###" on success and "Error:
        /// ...###" on failure. DataType is taken but never read. Malformed XML, a bad type name, a
        /// path outside the folder or a failed file write are thrown to the caller instead of being
        /// reported in the string.
        /// </summary>
        public String LogoObjectWrite(String DataType, String LogoDataObjectType, String XmlData)
        {
            // The trailing separator matters for the check below. Without it, a sibling such as
            // <startup>\LogoFisleriOld\a.xml would still start with "<startup>\LogoFisleri" and
            // pass.
            String LogoFisleriFolder = Path.GetFullPath(Path.Combine(Application.StartupPath, "LogoFisleri")) + Path.DirectorySeparatorChar;
            String LogoFisiPath = Path.GetFullPath(Path.Combine(LogoFisleriFolder, LogoDataObjectType + ".xml"));
            // GetFullPath has already collapsed any ".." segments, so a type name such as "..\x"
            // resolves outside the folder and fails here. "MALZEME" gives
            // <startup>\LogoFisleri\MALZEME.xml and passes. A null type name still passes, because
            // null + ".xml" is ".xml", and it is refused later by RetunObjectType.
            if (!LogoFisiPath.StartsWith(LogoFisleriFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid data object type.", "LogoDataObjectType");
            }
            // The file is written before the connection check and before the type name is
            // validated. An unknown but harmless name therefore still leaves its XML on disk. This
            // throws if the LogoFisleri folder does not exist, and it overwrites any earlier file
            // for the same type.
            File.WriteAllText(LogoFisiPath, XmlData, System.Text.Encoding.Default);

            String Sonuc = "";

            // The settings are read first so that the connection check and the table names built
            // later see current values.
            GlobalClass.ReadSetting();
            String LogoObjectConnectionstate = LogoObjectConnectionClass.LogoObjectConnectionState();


            // An existing connection is reused. A reconnect is tried only when the state is
            // anything other than the exact, case-sensitive string "ok".
            if (!LogoObjectConnectionstate.Equals("ok"))
            {
                String LogoObjectConnectionresult = LogoObjectConnectionClass.LogoObjectConnection();
                if (!LogoObjectConnectionresult.Equals("ok"))
                {
                    Sonuc = "Error: " + LogoObjectConnectionresult;
                    // Every return from this method ends in "###", the error returns included, so
                    // callers can rely on that terminator.
                    return (Sonuc + "###");
                }
            }


            XmlDocument xmldocument = new XmlDocument();
            // The XML is parsed a second time here, after the raw text was written to disk.
            // LoadXml throws XmlException on malformed input, and nothing in this method catches
            // it.
            xmldocument.LoadXml(XmlData);
            // The root element name is passed to the import as the element to read. For example,
            // if the root element is <ITEMS>, "ITEMS" is the name passed.
            String XMLType = xmldocument.DocumentElement.Name;


            // RetunObjectType throws on an unknown type name, so a misspelled name is rejected
            // rather than imported as a material card.
            UnityObjects.Data LogoData = LogoObjectConnectionClass.lg1.NewDataObject(RetunObjectType(LogoDataObjectType));


            // The import fills the data object from the full XML string. Nothing is stored until
            // Post is called.
            LogoData.ImportFromXmlStr(XMLType, XmlData);

            // Post returns false on failure rather than throwing. The error details are then read
            // from the data object's ErrorCode, ErrorDesc, DBErrorDesc and ValidateErrors
            // properties.
            if (LogoData.Post())
            {

                LogCLass.Log("Post Ok", "");

                // After a post, the object carries the values assigned by the database. For
                // example, with reference 1234 and number 0000056, the method returns
                // "ok:#1234#0000056###".
                Sonuc = "ok:#" + Convert.ToString(LogoData.DataFields.FieldByName("INTERNAL_REFERENCE").Value) + "#" + Convert.ToString(LogoData.DataFields.FieldByName("NUMBER").Value);

                LogCLass.Log("Post Ok returnstring", Sonuc);

            }
            else
            {
                // A non-zero ErrorCode takes precedence, and the validation list is consulted only
                // when no error code is set. For example, code 5 with descriptions "A" and "B"
                // gives "Error: (5)-AB".
                if (LogoData.ErrorCode != 0)
                {
                    Sonuc = "Error: " + "(" + LogoData.ErrorCode.ToString() + ")-" + LogoData.ErrorDesc + LogoData.DBErrorDesc;
                }
                else if (LogoData.ValidateErrors.Count > 0)
                {
                    String ErrorString = "XML ErrorList:";
                    // The entries are concatenated with no separator between them. For example,
                    // two errors give "XML ErrorList:(1) - first(2) - second".
                    for (int k = 0; k < LogoData.ValidateErrors.Count; k++) ErrorString += "(" + LogoData.ValidateErrors[k].ID.ToString() + ") - " + LogoData.ValidateErrors[k].Error;

                    LogCLass.Log("XML ErrorList:", ErrorString);

                    Sonuc = "Error: " + ErrorString;
                }
            }


            // If Post failed with ErrorCode 0 and an empty ValidateErrors list, Sonuc is still
            // empty and the caller receives only "###".
            return (Sonuc + "###");
        }


        /// <summary>
        /// Deletes the record whose LOGICALREF is DataLogicalref. It returns "ok:" on success and
        /// "Error: ..." otherwise, without the "###" terminator the write path appends. Failures
        /// inside the try block, including non-numeric input, are reported in the string rather
        /// than thrown.
        /// </summary>
        public String LogoObjectDelete(String DataLogicalref, String LogoDataObjectType)
        {

            String Sonuc = "";

            GlobalClass.ReadSetting();
            String LogoObjectConnectionstate = LogoObjectConnectionClass.LogoObjectConnectionState();


            if (!LogoObjectConnectionstate.Equals("ok"))
            {
                String LogoObjectConnectionresult = LogoObjectConnectionClass.LogoObjectConnection();
                if (!LogoObjectConnectionresult.Equals("ok"))
                {
                    Sonuc = "Error: " + LogoObjectConnectionresult;
                    // Unlike LogoObjectWrite, this method returns no "###" suffix, so callers of
                    // the two methods must parse the results differently.
                    return Sonuc;
                }
            }

            try
            {
                int SeriLotStokYeriVarmi = 0;
                String InslotransrefVarmi = "";

                // The same query object is reused for both statements. Each use is closed before
                // the next, so that Statement can be reassigned.
                UnityObjects.Query qb = LogoObjectConnectionClass.lg1.NewQuery();
                // The table name is put together from the database name, firm number and period
                // number. For example, firm "001" and period "01" give LG_001_01_SLTRANS.
                // DataLogicalref goes through int.Parse first, so only an integer's digits reach
                // the statement text, and a non-numeric value throws FormatException into the
                // catch below.
                qb.Statement = "SELECT LOGICALREF FROM " + GlobalClass.LogoFirmaDatabase + "..LG_" + GlobalClass.FirmaNo + "_" + GlobalClass.DonemNo + "_SLTRANS " +
                                "WHERE STFICHEREF='" + int.Parse(DataLogicalref) + "'";

                if (qb.OpenDirect())
                {
                    // Any row is enough: the next query checks every serial/lot line of the slip.
                    for (Boolean b = qb.First(); b; b = qb.Next())
                    {
                        // The loop keeps overwriting this value and leaves the last row's
                        // reference in place. Only whether it is non-empty is used afterwards.
                        InslotransrefVarmi = qb.QueryFields[0].Value.ToString();
                    }
                }
                qb.Close();

                // The second query runs only when the slip has serial/lot lines. A slip without
                // any skips straight to the delete.
                if (!InslotransrefVarmi.Equals(""))
                {
                    // Looks for serial/lot lines whose INSLTRANSREF points at any of the slip's
                    // lines, meaning stock from this slip has already been used further on. A
                    // single row is enough to refuse the delete.
                    qb.Statement = "SELECT LOGICALREF FROM " + GlobalClass.LogoFirmaDatabase + "..LG_" + GlobalClass.FirmaNo + "_" + GlobalClass.DonemNo + "_SLTRANS " +
                                "WHERE INSLTRANSREF IN (SELECT LOGICALREF FROM " + GlobalClass.LogoFirmaDatabase + "..LG_" + GlobalClass.FirmaNo + "_" + GlobalClass.DonemNo + "_SLTRANS " +
                                "WHERE STFICHEREF='" + int.Parse(DataLogicalref) + "')";

                    if (qb.OpenDirect())
                    {
                        for (Boolean b = qb.First(); b; b = qb.Next())
                        {
                            // The flag is only ever set to 1 and is never reset. Any row returned
                            // by the second query therefore blocks the delete.
                            SeriLotStokYeriVarmi = 1;
                        }
                    }
                    qb.Close();
                }

                // A refused delete leaves the record untouched. It returns a fixed Turkish message
                // that says the slip contains materials with serial/lot and stock location details
                // that have already been shipped.
                if (SeriLotStokYeriVarmi == 1)
                {
                    Sonuc = "Error: " + "Fişte Sevk Edilmiş Seri/Lot ve Stok Yeri Bilgisi Olan Malzemeler var.";
                }
                else
                {
                    // This call sits inside the try block, so an unknown type name does not
                    // propagate as it does in LogoObjectWrite. Instead it comes back as "Error:
                    // System.ArgumentException: ...".
                    UnityObjects.Data ldata = LogoObjectConnectionClass.lg1.NewDataObject(RetunObjectType(LogoDataObjectType));

                    // DataLogicalref is parsed again here. It is the same value the queries used,
                    // so the delete targets the same slip the checks inspected.
                    if (ldata.Delete(int.Parse(DataLogicalref)))
                    {
                        Sonuc = "ok:";
                    }
                    else
                    {
                        // This follows the same precedence as the write path: a non-zero ErrorCode
                        // first, then validation errors. If the delete fails with neither, Sonuc
                        // stays "" and the caller receives an empty string.
                        if (ldata.ErrorCode != 0)
                        {
                            Sonuc = "Error: " + "(" + ldata.ErrorCode.ToString() + ")-" + ldata.ErrorDesc + ldata.DBErrorDesc;
                        }
                        else if (ldata.ValidateErrors.Count > 0)
                        {
                            String ErrorString = "XML ErrorList:";
                            for (int k = 0; k < ldata.ValidateErrors.Count; k++) ErrorString += "(" + ldata.ValidateErrors[k].ID.ToString() + ") - " + ldata.ValidateErrors[k].Error;
                            Sonuc = "Error: " + ErrorString;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // err.ToString() puts the exception type, message and stack trace into the
                // returned string. A caller that shows it will show all of these.
                Sonuc = "Error: " + err.ToString();
            }

            return Sonuc;
        }


        /// <summary>
        /// Maps the Turkish type names used by callers to the object-interface DataObjectType.
        /// Matching is exact and case-sensitive, so keys must be passed exactly as written,
        /// including the trailing underscores in some names.
        /// </summary>
        private UnityObjects.DataObjectType RetunObjectType(String LogoDataObjectType)
        {
            // Each key maps to exactly one DataObjectType. Adding a supported type means adding a
            // case here, because no other code in this class maps names.
            switch (LogoDataObjectType)
            {
                case "MALZEME":
                    return UnityObjects.DataObjectType.doMaterial;

                case "MALZEME_FISI":
                    return UnityObjects.DataObjectType.doMaterialSlip;
                case "ALINAN_HIZMET_KARTI":
                    return UnityObjects.DataObjectType.doPurchService;
                case "SATIS_SIPARIS":
                    return UnityObjects.DataObjectType.doSalesOrderSlip;
                case "ALIM_SIPARIS":
                    return UnityObjects.DataObjectType.doPurchOrderSlip;
                case "ALIM_INDIRIM_KARTI":
                    return UnityObjects.DataObjectType.doPurchDisc;
                case "ALIM_MASRAF_KARTI":
                    return UnityObjects.DataObjectType.doPurchExpn;
                case "SATIS_INDIRIM_KARTI":
                    return UnityObjects.DataObjectType.doSalesDisc;
                case "SATIS_MASRAF_KARTI":
                    return UnityObjects.DataObjectType.doSalesExpn;
                case "ALIM_PROMOSYON":
                    return UnityObjects.DataObjectType.doPurchProm;
                case "SATIS_PROMOSYON":
                    return UnityObjects.DataObjectType.doSalesProm;
                case "MAL_ALIM_FIYAT_KARTI":
                    return UnityObjects.DataObjectType.doPurchPriceItem;
                case "HIZMET_ALIM_FIYAT_KARTI":
                    return UnityObjects.DataObjectType.doPurchPriceService;
                case "MALZEME_SATIS_FIYATI":
                    return UnityObjects.DataObjectType.doSalesPriceItem;
                case "HIZMET_SATIS_FIYATI":
                    return UnityObjects.DataObjectType.doSalesPriceService;
                case "SATICI_CARI_BAGLATISI":
                    return UnityObjects.DataObjectType.doSalesmanCl;
                case "ALIM_IRSALIYE":
                    return UnityObjects.DataObjectType.doPurchDispatch;
                case "SATIS_IRSALIYE":
                    return UnityObjects.DataObjectType.doSalesDispatch;
                case "ALIM_FATURA":
                    return UnityObjects.DataObjectType.doPurchInvoice;
                case "SATIS_FATURA":
                    return UnityObjects.DataObjectType.doSalesInvoice;
                case "CEK_SENET_DEVIR":
                    return UnityObjects.DataObjectType.doTransCqPn;
                case "CEK_SENET_BORDORSU":
                    return UnityObjects.DataObjectType.doCQPnRoll;
                case "BANKA_KARTI":
                    return UnityObjects.DataObjectType.doBank;
                case "BANKA_HESAP_KARTI":
                    return UnityObjects.DataObjectType.doBankAccount;
                case "BANKA_FISI":
                    return UnityObjects.DataObjectType.doBankVoucher;
                case "MUHASEBE_HESAP_KARTI":
                    return UnityObjects.DataObjectType.doGLAccount;
                case "MUHASEBE_FISI":
                    return UnityObjects.DataObjectType.doGLVoucher;
                case "MASRAF_MERKEZI":
                    return UnityObjects.DataObjectType.doOverheadPoolAcc;
                case "KASA_KARTLARI":
                    return UnityObjects.DataObjectType.doSafeDeposit;
                case "KASA_ISLEMLERI":
                    return UnityObjects.DataObjectType.doSafeDepositTrans;
                case "CARI_KART":
                    return UnityObjects.DataObjectType.doAccountsRP;
                case "CARI_FIS":
                    return UnityObjects.DataObjectType.doARAPVoucher;
                case "ODEME_PLANI":
                    return UnityObjects.DataObjectType.doPayPlan;
                case "BIRIM_SETI":
                    return UnityObjects.DataObjectType.doUnitSet;
                case "CARI_SEVKIYAT_ADRESLERI":
                    return UnityObjects.DataObjectType.doArpShipLic;
                case "SABIT_KIYMET_KAYDI":
                    return UnityObjects.DataObjectType.doFARegistry;
                case "MALZEME_FARKLI_DILDE_ACIKLAMALAR":
                    return UnityObjects.DataObjectType.doItemLangExt;
                case "CARI_KART_FARKLI_DIL_ACIKLAMALARI":
                    return UnityObjects.DataObjectType.doARAPLangExt;
                case "BANKA_KARTI_FARKLI_DILDE_ACIKLAMALAR":
                    return UnityObjects.DataObjectType.doBankLangExt;
                case "HESAP_KARTI_FARKLI_DIL_ACIKLAMALAR":
                    return UnityObjects.DataObjectType.doGLACLangExt;
                case "MUSTERI_YABANCI_DIL_ACIKLAMALARI":
                    return UnityObjects.DataObjectType.doCustLangExt;
                case "ALTERNATIFLER_":
                    return UnityObjects.DataObjectType.doItemAlters;
                case "MALZEME_RECETESI":
                    return UnityObjects.DataObjectType.doItemBOM;
                case "SERI_LOT_TABLOSU":
                    return UnityObjects.DataObjectType.doSerialLot;
                case "MALZEME_OZELLIKLERI":
                    return UnityObjects.DataObjectType.doItChCodes;
                case "IS_ISTASYONU_OZELLIKLERI":
                    return UnityObjects.DataObjectType.doWstChars;
                case "IS_ISTASYONU":
                    return UnityObjects.DataObjectType.doWorkStat;
                case "IS_ISTASYONU_GRUBU":
                    return UnityObjects.DataObjectType.doWstGroup;
                case "CALISAN":
                    return UnityObjects.DataObjectType.doEmployee;
                case "CALISAN_GRUPLARI":
                    return UnityObjects.DataObjectType.doEmpGroup;
                case "IS_ISTASYONU_MALIYETLERI":
                    return UnityObjects.DataObjectType.doWrStCost;
                case "CALISAN_MALIYETLERI":
                    return UnityObjects.DataObjectType.doEmplCost;
                case "VARDIYA":
                    return UnityObjects.DataObjectType.doShifts;
                case "VARDIYA_ATAMASI":
                    return UnityObjects.DataObjectType.doShiftAsg;
                case "URUN_RECETESI":
                    return UnityObjects.DataObjectType.doBOM;
                case "OPERASYONLAR":
                    return UnityObjects.DataObjectType.doOperation;
                case "ROTA_TANIMI":
                    return UnityObjects.DataObjectType.doRouting;
                case "RECETE_SABITLERI":
                    return UnityObjects.DataObjectType.doPrdParams;
                case "KALITE_KONTROL_SETI":
                    return UnityObjects.DataObjectType.doQCCSet;
                case "TESLIMAT_KODU":
                    return UnityObjects.DataObjectType.doDelCodes;
                case "GRUP_KODLARI":
                    return UnityObjects.DataObjectType.doGrpCodes;
                case "SATICI_POZISYON_KODLARI":
                    return UnityObjects.DataObjectType.doPosCodes;
                case "ODEME_PLANI_GRUP_KODU":
                    return UnityObjects.DataObjectType.doPPGCodes;
                case "OZEL_KODLAR":
                    return UnityObjects.DataObjectType.doSpeCodes;
                case "YETKI_KODLARI":
                    return UnityObjects.DataObjectType.doCypCodes;
                case "SATICI_CARI_BAGLANTISI_SATIS_YONETIMI_FLAG_ACIKKEN":
                    return UnityObjects.DataObjectType.doSalesmanCust;
                case "SATICI_ROTA_BAGLANTISI":
                    return UnityObjects.DataObjectType.doSlsRoute;
                case "SATICI_HEDEF_BAGLANTISI":
                    return UnityObjects.DataObjectType.doSlsTarget;
                case "ALIM_KAMPANYASI":
                    return UnityObjects.DataObjectType.doPrCampaign;
                case "SATIS_KAMPANYA":
                    return UnityObjects.DataObjectType.doSlCampaign;
                case "DAGITIM_ARACI":
                    return UnityObjects.DataObjectType.doDistVehicle;
                case "DAGITIM_ROTASI":
                    return UnityObjects.DataObjectType.doDistRouting;
                case "DAGITIM_EMRI":
                    return UnityObjects.DataObjectType.doDistOrder;
                case "ULKE_BILGILERI":
                    return UnityObjects.DataObjectType.doCountry;
                case "BILGILERI":
                    return UnityObjects.DataObjectType.doCity;
                case "POSTA_KODU_BILGISI":
                    return UnityObjects.DataObjectType.doPostCode;
                case "ILCE_BILGILERI":
                    return UnityObjects.DataObjectType.doTown;
                case "SEMT":
                    return UnityObjects.DataObjectType.doDistrict;
                case "MALZEME_SINIFI_ATAMASI":
                    return UnityObjects.DataObjectType.doItemClsAsgn;
                case "STANDART_MALIYET_PERIODLARI":
                    return UnityObjects.DataObjectType.doStdCostPrd;
                case "MALZEME_STANDART_MALIYETI":
                    return UnityObjects.DataObjectType.doItmStdCosts;
                case "IS_ISTASYONU_STANDART_MALIYETI":
                    return UnityObjects.DataObjectType.doWStStdCosts;
                case "CALISAN_STANDART_MALIYETI":
                    return UnityObjects.DataObjectType.doEmpStdCosts;
                case "STANDART_RECETE_MALIYETI":
                // Both spellings lead to the same type, so callers that send either name get
                // standard BOM cost objects.
                case "8STANDART_RECETE_MALIYETI":
                    return UnityObjects.DataObjectType.doStdBOMCosts;
                case "IS_ISTASYONU_ISTISNALARI":
                    return UnityObjects.DataObjectType.doExceptns;
                case "VERILEN_HIZMET_KARTI":
                    return UnityObjects.DataObjectType.doSalesService;
                case "EK_VERGI_KARTI":
                    return UnityObjects.DataObjectType.doAddTax;
                case "URUN_HATTI":
                    return UnityObjects.DataObjectType.doPrdLine;
                case "TALEP_KARSILAMA":
                    return UnityObjects.DataObjectType.doDemandPegging;
                case "FIYAT_FARKI_FATURASI":
                    return UnityObjects.DataObjectType.doDateDiffInvoice;
                case "PROJE_KARTI":
                    return UnityObjects.DataObjectType.doProject;
                case "GERI_ODEME_PLANLARI":
                    return UnityObjects.DataObjectType.doRePayPlan;
                case "DAGITIM_SABLONLARI":
                    return UnityObjects.DataObjectType.doDistTemp;
                case "STOK_YERI_KODLARI":
                    return UnityObjects.DataObjectType.doLocCodes;
                case "SATIS_KOSULLARI_FIS_SATIRLARI":
                    return UnityObjects.DataObjectType.doSalesConditionLine;
                case "SATIS_KOSULLARI_FIS_GENELI":
                    return UnityObjects.DataObjectType.doSalesConditionGn;
                case "ALIS_KOSULLARI_FIS_SATIRLARI":
                    return UnityObjects.DataObjectType.doPurchConditionLine;
                case "ALIS_KOSULLARI_FIS_GENELI":
                    return UnityObjects.DataObjectType.doPurchConditionGn;
                case "TALEP":
                    return UnityObjects.DataObjectType.doDemand;
                case "IHRACAT_KREDISI_DOVIZ_EXIM":
                    return UnityObjects.DataObjectType.doEximCredit;
                case "SERBEST_BOLGE_TANIMI":
                    return UnityObjects.DataObjectType.doFreeZone;
                case "GUMRUK_TANIMI":
                    return UnityObjects.DataObjectType.doCustom;
                case "ITHALAT_OPERASYON_FISI":
                    return UnityObjects.DataObjectType.doImportOpFiche;
                case "IHRACAT_OPERASYON_FISI":
                    return UnityObjects.DataObjectType.doExportOpFiche;
                case "IHRACAT_IHRAC_KAYITLI_ALIM_FATURALARI":
                    return UnityObjects.DataObjectType.doExTypedPurchInv;
                case "IHRACAT_IHRAC_KAYITLI_SATIS_FATURALARI":
                    return UnityObjects.DataObjectType.doExTypedSalesInv;
                case "IHRACAT_DAHILDE_ISLEME_IZIN_BELGESI":
                    return UnityObjects.DataObjectType.doDIIB;
                case "ITHALAT_MALZEME_DOLASIM_FISI":
                    return UnityObjects.DataObjectType.doMovementFiche;
                case "ITHALAT_MILLILESTIRME_FISLERI":
                    return UnityObjects.DataObjectType.doNationalizeFiche;
                case "ITHALAT_DAGITIM_FISLERI":
                    return UnityObjects.DataObjectType.doEximDist;
                case "MARKA_TANIMLARI":
                    return UnityObjects.DataObjectType.doMark;
                case "TANIMLI_ALANLAR":
                    return UnityObjects.DataObjectType.doDefField;
                case "TANIMLI_ALAN_TANIMLARI":
                    return UnityObjects.DataObjectType.doDefFieldDef;
                case "ZORUNLU_ALANLAR":
                    return UnityObjects.DataObjectType.doMandField;
                case "TANIMLI_ALAN_KATEGORI_LISTELERI":
                    return UnityObjects.DataObjectType.doCategList;
                case "IS_AKIS_YONETIMI_ANAKAYITLAR_IS_AKIS_ROL_TANIMLARI":
                    return UnityObjects.DataObjectType.doRoleDef;
                case "IS_AKIS_YONETIMI_ANAKAYITLAR_IS_AKIS_KARTLARI":
                    return UnityObjects.DataObjectType.doWFlowCard;
                case "PLANLANAN_GERCEKLESEN_KAYNAK_KULLANIMI_GIRISI":
                    return UnityObjects.DataObjectType.doOccupation;
                case "GRUP_SIRKETI":
                    return UnityObjects.DataObjectType.doGrpArp;
                case "TEMINAT_BORDROLARI":
                    return UnityObjects.DataObjectType.doCollatrlRoll;
                case "SATINALMA_TEKLIF_YONETIMI_EMIR":
                    return UnityObjects.DataObjectType.doPurchOfOrder;
                case "SATINALMA_TEKLIF_YONETIMI_TEKLIF":
                    return UnityObjects.DataObjectType.doPurchOffer;
                case "SATINALMA_TEKLIF_YONETIMI_SOZLESME":
                    return UnityObjects.DataObjectType.doPurchOfCont;
                case "HIZLI_URETIM_FISI":
                    return UnityObjects.DataObjectType.doQProduction;
                case "TEKLIF_YONETIMI_KATEGORILERI":
                    return UnityObjects.DataObjectType.doCustomer;
                case "SATIS_KATEGORILERI":
                    return UnityObjects.DataObjectType.doSaleOfCateg;
                case "ILGILI_KISILER_TEKLIF_YONETIMI_KATEGORILERI":
                    return UnityObjects.DataObjectType.doContact;
                case "BANKA_KREDILERI":
                    return UnityObjects.DataObjectType.doBankCredit;
                case "MALIYET_DAGITIM_FISI":
                    return UnityObjects.DataObjectType.doCostDistFiche;
                case "MALZEME_OZELLIK_SETI":
                    return UnityObjects.DataObjectType.doCharSet;
                case "MALZEME_VARIANTLARI":
                    return UnityObjects.DataObjectType.doVariant;
                case "MUHASEBE_BAGLANTI_KODLARI":
                    return UnityObjects.DataObjectType.doEntegCode;
                case "MUHENDISLIK_DEGISIKLIKLERI":
                    return UnityObjects.DataObjectType.doEngChange;
                case "MALZEME_KARTI_KALITE_KONTROL_KRITERI_ATAMALARI":
                    return UnityObjects.DataObjectType.doQCCAsgn;
                case "ZIMMET_FORMU_SABIT_KIYMET_ISLEMLERI":
                    return UnityObjects.DataObjectType.doFAZFiche;
                case "SATIS_TEKLIF_FORMU":
                    return UnityObjects.DataObjectType.doSalesOffer;
                case "SATIS_SOZLESMESI_":
                    return UnityObjects.DataObjectType.doSalesCont;
                case "SATIS_PROVIZYON_DAGITIM_FISLERI":
                    return UnityObjects.DataObjectType.doSalesProvDistFc;
                case "DURMA_NEDENLERI":
                    return UnityObjects.DataObjectType.doStopcause;
                case "SATIS_FIRSATLARI":
                    return UnityObjects.DataObjectType.doSalesOpportunity;
                case "SATIS_FAALIYETLERI":
                    return UnityObjects.DataObjectType.doSalesActivity;


                // Any name not listed here, including null or an empty string, is refused, so a
                // write or delete never lands on material cards by mistake.
                default:
                    throw new ArgumentException("Invalid data object type: " + LogoDataObjectType, "LogoDataObjectType");
            }
        }

    }
}
