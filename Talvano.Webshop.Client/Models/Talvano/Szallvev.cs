using System;
using Talvano.dBASE.NET;

namespace Talvano.Webshop.Client.Models.Talvano
{
    /// <summary>
    /// Each mapped property names its column in DbfFieldAttribute. The property itself can be
    /// renamed, but the attribute text must match the column name exactly, or the field is no
    /// longer bound. ComVisible(false) keeps this type out of COM even when the assembly is
    /// COM-visible.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class Szallvev : IDbfBaseEntity
    {
        /// <summary>
        /// AZONOSITO
        /// </summary>
        [DbfFieldAttribute("AZONOSITO")]
        public string AZONOSITO { get; set; }

        /// <summary>
        /// NEV1
        /// </summary>
        [DbfFieldAttribute("NEV1")]
        public string NEV1 { get; set; }

        /// <summary>
        /// NEV2
        /// </summary>
        [DbfFieldAttribute("NEV2")]
        public string NEV2 { get; set; }

        /// <summary>
        /// BANK1
        /// </summary>
        [DbfFieldAttribute("BANK1")]
        public string BANK1 { get; set; }

        /// <summary>
        /// BANK2
        /// </summary>
        [DbfFieldAttribute("BANK2")]
        public string BANK2 { get; set; }

        /// <summary>
        /// VAROS
        /// </summary>
        [DbfFieldAttribute("VAROS")]
        public string VAROS { get; set; }

        /// <summary>
        /// UTCA
        /// </summary>
        [DbfFieldAttribute("UTCA")]
        public string UTCA { get; set; }

        /// <summary>
        /// HAZSZAM
        /// </summary>
        [DbfFieldAttribute("HAZSZAM")]
        public string HAZSZAM { get; set; }

        /// <summary>
        /// IRSZAM
        /// </summary>
        [DbfFieldAttribute("IRSZAM")]
        public string IRSZAM { get; set; }

        /// <summary>
        /// BANKSZAMLA
        /// </summary>
        [DbfFieldAttribute("BANKSZAMLA")]
        public string BANKSZAMLA { get; set; }

        /// <summary>
        /// TELEFON
        /// </summary>
        [DbfFieldAttribute("TELEFON")]
        public string TELEFON { get; set; }

        /// <summary>
        /// FAX
        /// </summary>
        [DbfFieldAttribute("FAX")]
        public string FAX { get; set; }

        /// <summary>
        /// MOBIL
        /// </summary>
        [DbfFieldAttribute("MOBIL")]
        public string MOBIL { get; set; }

        /// <summary>
        /// ADOSZAM
        /// </summary>
        [DbfFieldAttribute("ADOSZAM")]
        public string ADOSZAM { get; set; }

        /// <summary>
        /// UGYINTEZO
        /// </summary>
        [DbfFieldAttribute("UGYINTEZO")]
        public string UGYINTEZO { get; set; }

        /// <summary>
        /// EMAIL
        /// </summary>
        [DbfFieldAttribute("EMAIL")]
        public string EMAIL { get; set; }

        /// <summary>
        /// INTERNET
        /// </summary>
        [DbfFieldAttribute("INTERNET")]
        public string INTERNET { get; set; }

        /// <summary>
        /// KEDV1
        /// </summary>
        [DbfFieldAttribute("KEDV1")]
        public double KEDV1 { get; set; }

        /// <summary>
        /// KEDV2
        /// </summary>
        [DbfFieldAttribute("KEDV2")]
        public double KEDV2 { get; set; }

        /// <summary>
        /// NAPOK
        /// </summary>
        [DbfFieldAttribute("NAPOK")]
        public double NAPOK { get; set; }

        /// <summary>
        /// FIZMOD
        /// </summary>
        [DbfFieldAttribute("FIZMOD")]
        public string FIZMOD { get; set; }

        /// <summary>
        /// SWIFT
        /// </summary>
        [DbfFieldAttribute("SWIFT")]
        public string SWIFT { get; set; }

        /// <summary>
        /// KI
        /// </summary>
        [DbfFieldAttribute("KI")]
        public string KI { get; set; }

        /// <summary>
        /// CEGJEGYZEK
        /// </summary>
        [DbfFieldAttribute("CEGJEGYZEK")]
        public string CEGJEGYZEK { get; set; }

        /// <summary>
        /// UZLETKOTO
        /// </summary>
        [DbfFieldAttribute("UZLETKOTO")]
        public string UZLETKOTO { get; set; }

        /// <summary>
        /// HITELKERET
        /// </summary>
        [DbfFieldAttribute("HITELKERET")]
        public double HITELKERET { get; set; }

        /// <summary>
        /// KAMATLAB
        /// </summary>
        [DbfFieldAttribute("KAMATLAB")]
        public double KAMATLAB { get; set; }

        /// <summary>
        /// IDAZON
        /// </summary>
        [DbfFieldAttribute("IDAZON")]
        public string IDAZON { get; set; }

        /// <summary>
        /// KOZADOSZAM
        /// </summary>
        [DbfFieldAttribute("KOZADOSZAM")]
        public string KOZADOSZAM { get; set; }

        /// <summary>
        /// JARAT
        /// </summary>
        [DbfFieldAttribute("JARAT")]
        public string JARAT { get; set; }

        /// <summary>
        /// VEVOFOK
        /// </summary>
        [DbfFieldAttribute("VEVOFOK")]
        public string VEVOFOK { get; set; }

        /// <summary>
        /// SZALLFOK
        /// </summary>
        [DbfFieldAttribute("SZALLFOK")]
        public string SZALLFOK { get; set; }

        /// <summary>
        /// BEVFOK
        /// </summary>
        [DbfFieldAttribute("BEVFOK")]
        public string BEVFOK { get; set; }

        /// <summary>
        /// MUNKASZAM
        /// </summary>
        [DbfFieldAttribute("MUNKASZAM")]
        public string MUNKASZAM { get; set; }

        /// <summary>
        /// JOVENG
        /// </summary>
        [DbfFieldAttribute("JOVENG")]
        public string JOVENG { get; set; }

        /// <summary>
        /// IBAN
        /// </summary>
        [DbfFieldAttribute("IBAN")]
        public string IBAN { get; set; }

        /// <summary>
        /// MEGSZUNT
        /// </summary>
        [DbfFieldAttribute("MEGSZUNT")]
        public bool MEGSZUNT { get; set; }

        /// <summary>
        /// DEVARSZINT
        /// </summary>
        [DbfFieldAttribute("DEVARSZINT")]
        public double DEVARSZINT { get; set; }

        /// <summary>
        /// UGYFELKOD
        /// </summary>
        [DbfFieldAttribute("UGYFELKOD")]
        public string UGYFELKOD { get; set; }

        /// <summary>
        /// PUINTEZO
        /// </summary>
        [DbfFieldAttribute("PUINTEZO")]
        public string PUINTEZO { get; set; }

        /// <summary>
        /// PUINTTEL
        /// </summary>
        [DbfFieldAttribute("PUINTTEL")]
        public string PUINTTEL { get; set; }

        /// <summary>
        /// MUKENG
        /// </summary>
        [DbfFieldAttribute("MUKENG")]
        public string MUKENG { get; set; }

        /// <summary>
        /// AFAPUTE
        /// </summary>
        [DbfFieldAttribute("AFAPUTE")]
        public bool AFAPUTE { get; set; }

        /// <summary>
        /// KATA
        /// </summary>
        [DbfFieldAttribute("KATA")]
        public bool KATA { get; set; }

        /// <summary>
        /// VPID
        /// </summary>
        [DbfFieldAttribute("VPID")]
        public string VPID { get; set; }

        /// <summary>
        /// MGTERMIG
        /// </summary>
        [DbfFieldAttribute("MGTERMIG")]
        public string MGTERMIG { get; set; }

        /// <summary>
        /// BEJID
        /// </summary>
        [DbfFieldAttribute("BEJID")]
        public string BEJID { get; set; }

        /// <summary>
        /// EPULET
        /// </summary>
        [DbfFieldAttribute("EPULET")]
        public string EPULET { get; set; }

        /// <summary>
        /// LEPCSOHAZ
        /// </summary>
        [DbfFieldAttribute("LEPCSOHAZ")]
        public string LEPCSOHAZ { get; set; }

        /// <summary>
        /// EMELET
        /// </summary>
        [DbfFieldAttribute("EMELET")]
        public string EMELET { get; set; }

        /// <summary>
        /// AJTO
        /// </summary>
        [DbfFieldAttribute("AJTO")]
        public string AJTO { get; set; }

        /// <summary>
        /// KTJELLEG
        /// </summary>
        [DbfFieldAttribute("KTJELLEG")]
        public string KTJELLEG { get; set; }

        /// <summary>
        /// FELADO
        /// </summary>
        [DbfFieldAttribute("FELADO")]
        public bool FELADO { get; set; }

        /// <summary>
        /// TERTI
        /// </summary>
        [DbfFieldAttribute("TERTI")]
        public bool TERTI { get; set; }

        /// <summary>
        /// SZALLCIM
        /// </summary>
        [DbfFieldAttribute("SZALLCIM")]
        public string SZALLCIM { get; set; }

        /// <summary>
        /// STATUS
        /// </summary>
        [DbfFieldAttribute("STATUS")]
        public double STATUS { get; set; }

        /// <summary>
        /// ADO_ENG
        /// </summary>
        [DbfFieldAttribute("ADO_ENG")]
        public bool ADO_ENG { get; set; }

        /// <summary>
        /// KAPCSOLT
        /// </summary>
        [DbfFieldAttribute("KAPCSOLT")]
        public bool KAPCSOLT { get; set; }

        /// <summary>
        /// KTDSZERZ
        /// </summary>
        [DbfFieldAttribute("KTDSZERZ")]
        public string KTDSZERZ { get; set; }

        /// <summary>
        /// KTDKDATUM
        /// </summary>
        [DbfFieldAttribute("KTDKDATUM")]
        public DateTime KTDKDATUM { get; set; }

        /// <summary>
        /// KTDVDATUM
        /// </summary>
        [DbfFieldAttribute("KTDVDATUM")]
        public DateTime KTDVDATUM { get; set; }

        /// <summary>
        /// CSOPADO
        /// </summary>
        [DbfFieldAttribute("CSOPADO")]
        public string CSOPADO { get; set; }

        /// <summary>
        /// ORSZAG
        /// </summary>
        [DbfFieldAttribute("ORSZAG")]
        public string ORSZAG { get; set; }

        /// <summary>
        /// TOROLHETO
        /// </summary>
        [DbfFieldAttribute("TOROLHETO")]
        public bool TOROLHETO { get; set; }

        /// <summary>
        /// DATUM
        /// </summary>
        [DbfFieldAttribute("DATUM")]
        public DateTime DATUM { get; set; }

        /// <summary>
        /// DSZALLFOK
        /// </summary>
        [DbfFieldAttribute("DSZALLFOK")]
        public string DSZALLFOK { get; set; }

        /// <summary>
        /// BESZALLKOD
        /// </summary>
        [DbfFieldAttribute("BESZALLKOD")]
        public string BESZALLKOD { get; set; }

        /// <summary>
        /// KTDKOD
        /// </summary>
        [DbfFieldAttribute("KTDKOD")]
        public string KTDKOD { get; set; }

        /// <summary>
        /// MEGYE
        /// </summary>
        [DbfFieldAttribute("MEGYE")]
        public string MEGYE { get; set; }

        /// <summary>
        /// TAO
        /// </summary>
        [DbfFieldAttribute("TAO")]
        public string TAO { get; set; }
        /// <summary>
        /// This property has no DbfFieldAttribute, so it is not bound to a named column the way the
        /// properties above are.
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}
