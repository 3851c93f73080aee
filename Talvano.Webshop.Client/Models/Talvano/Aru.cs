/*
 * Maps one record of a dBASE table onto a plain object. Each property carries a DbfField attribute
 * naming the column it is bound to, and the C# type follows the column kind: character columns
 * become string, numeric columns double, date columns DateTime and logical columns bool. The class
 * holds no logic, validation or defaults, so any rule about what a value means lives in the code
 * that reads or fills it. It implements IDbfBaseEntity, as Csalad does. IsDeleted is the one
 * property with no column name attached.
 */
namespace Talvano.Webshop.Client.Models.Talvano
{
    using global::Talvano.dBASE.NET;
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComVisible(false) hides this type from COM clients and type libraries, whatever the
    /// assembly-wide COM visibility setting is.
    /// </summary>
    [ComVisible(false)]
    public class Aru : IDbfBaseEntity
    {
		/// <summary>
		/// The string in each DbfField attribute is what ties a property to a column, not the
		/// property name. Here the two match for every attributed property, so a rename in C# must
		/// leave the attribute string as the stored column name.
		/// </summary>
		[DbfField("SORSZAM")]
        public double SORSZAM { get; set; }

		/// <summary>
		/// Character columns map to string, so any length limit the column has in the file is not
		/// expressed or checked on this side.
		/// </summary>
		[DbfField("MEGNEVEZES")]
        public string MEGNEVEZES { get; set; }

		[DbfField("DESCRIPT")]
        public string DESCRIPT { get; set; }

		[DbfField("CIKKSZAM")]
        public string CIKKSZAM { get; set; }

		[DbfField("VAMTARIFA")]
        public string VAMTARIFA { get; set; }

		/// <summary>
		/// Numeric columns map to double even when they hold whole counts or codes. Comparing them
		/// against integer keys needs an explicit conversion, for example (int)SORSZAM.
		/// </summary>
		[DbfField("MENNYISEG")]
        public double MENNYISEG { get; set; }

		[DbfField("PMENNYISEG")]
        public double PMENNYISEG { get; set; }

		[DbfField("BIZOMANYBA")]
        public double BIZOMANYBA { get; set; }

		/// <summary>
		/// Names such as PBIZOMANYB, UJMENNYISE, KMENNYISE2 and FELVASKULC are cut to ten
		/// characters because a dBASE field name allows no more. The attribute must carry the cut
		/// form exactly as it is stored.
		/// </summary>
		[DbfField("PBIZOMANYB")]
        public double PBIZOMANYB { get; set; }

		[DbfField("MEGREND")]
        public double MEGREND { get; set; }

		[DbfField("ATLAGAR")]
        public double ATLAGAR { get; set; }

		[DbfField("BESZAR")]
        public double BESZAR { get; set; }

		[DbfField("DEVAR")]
        public double DEVAR { get; set; }

		[DbfField("ELADAR")]
        public double ELADAR { get; set; }

		[DbfField("BELADAR")]
        public double BELADAR { get; set; }

		[DbfField("MERTEKE")]
        public string MERTEKE { get; set; }

		[DbfField("MERTEKE2")]
        public string MERTEKE2 { get; set; }

		[DbfField("VALTOSZAM")]
        public double VALTOSZAM { get; set; }

		[DbfField("AFAKULCS")]
        public double AFAKULCS { get; set; }

		[DbfField("MIME")]
        public double MIME { get; set; }

		[DbfField("HKULCS")]
        public double HKULCS { get; set; }

		/// <summary>
		/// DateTime is a value type, so a blank date column cannot surface here as null. A check
		/// for a missing date has to compare against whatever non-null value the reader stores
		/// instead. LEJARAT, ERKEZETT, AFA_HATARN and SZLADATE are the four DateTime properties.
		/// </summary>
		[DbfField("LEJARAT")]
        public DateTime LEJARAT { get; set; }

		/// <summary>
		/// The N family is split: N1 to N5 are declared here and N6 to N10 much further down. B1 to
		/// B5 and B6 to B10 are split the same way, so code walking a family by number has to take
		/// in both blocks.
		/// </summary>
		[DbfField("N1")]
        public double N1 { get; set; }

		[DbfField("N2")]
        public double N2 { get; set; }

		[DbfField("N3")]
        public double N3 { get; set; }

		[DbfField("N4")]
        public double N4 { get; set; }

		[DbfField("N5")]
        public double N5 { get; set; }

		[DbfField("B1")]
        public double B1 { get; set; }

		[DbfField("B2")]
        public double B2 { get; set; }

		[DbfField("B3")]
        public double B3 { get; set; }

		[DbfField("B4")]
        public double B4 { get; set; }

		[DbfField("B5")]
        public double B5 { get; set; }

		/// <summary>
		/// M1 to M8 sit together here, but M9 is declared near the end beside AJ9, MR9, R9, UJM9
		/// and Z9. The Z, R, UJM, MR and AJ families follow the same pattern: eight members
		/// together and a ninth placed later.
		/// </summary>
		[DbfField("M1")]
        public double M1 { get; set; }

		[DbfField("M2")]
        public double M2 { get; set; }

		[DbfField("M3")]
        public double M3 { get; set; }

		[DbfField("M4")]
        public double M4 { get; set; }

		[DbfField("M5")]
        public double M5 { get; set; }

		[DbfField("M6")]
        public double M6 { get; set; }

		[DbfField("M7")]
        public double M7 { get; set; }

		[DbfField("M8")]
        public double M8 { get; set; }

		[DbfField("Z1")]
        public double Z1 { get; set; }

		[DbfField("Z2")]
        public double Z2 { get; set; }

		[DbfField("Z3")]
        public double Z3 { get; set; }

		[DbfField("Z4")]
        public double Z4 { get; set; }

		[DbfField("Z5")]
        public double Z5 { get; set; }

		[DbfField("Z6")]
        public double Z6 { get; set; }

		[DbfField("Z7")]
        public double Z7 { get; set; }

		[DbfField("Z8")]
        public double Z8 { get; set; }

		[DbfField("R1")]
        public double R1 { get; set; }

		[DbfField("R2")]
        public double R2 { get; set; }

		[DbfField("R3")]
        public double R3 { get; set; }

		[DbfField("R4")]
        public double R4 { get; set; }

		[DbfField("R5")]
        public double R5 { get; set; }

		[DbfField("R6")]
        public double R6 { get; set; }

		[DbfField("R7")]
        public double R7 { get; set; }

		[DbfField("R8")]
        public double R8 { get; set; }

		[DbfField("KESZFOK")]
        public string KESZFOK { get; set; }

		[DbfField("KOLTFOK")]
        public string KOLTFOK { get; set; }

		/// <summary>
		/// Logical columns map to bool, which has only two states, so every logical value read into
		/// this class arrives as either true or false.
		/// </summary>
		[DbfField("ARU")]
        public bool ARU { get; set; }

		[DbfField("HIANY")]
        public double HIANY { get; set; }

		[DbfField("TOBBLET")]
        public double TOBBLET { get; set; }

		[DbfField("RMENNYISEG")]
        public double RMENNYISEG { get; set; }

		[DbfField("UJMENNYISE")]
        public double UJMENNYISE { get; set; }

		[DbfField("ERKEZETT")]
        public DateTime ERKEZETT { get; set; }

		[DbfField("CSOPKOD")]
        public double CSOPKOD { get; set; }

		/// <summary>
		/// CSALKOD is declared as double both here and in Csalad, so values from the two types can
		/// be compared directly without conversion. SORSZAM is shared the same way.
		/// </summary>
		[DbfField("CSALKOD")]
        public double CSALKOD { get; set; }

		[DbfField("MERET")]
        public string MERET { get; set; }

		[DbfField("GM2")]
        public double GM2 { get; set; }

		[DbfField("VAGAT")]
        public string VAGAT { get; set; }

		[DbfField("VOLUMEN")]
        public double VOLUMEN { get; set; }

		[DbfField("MOZOG")]
        public bool MOZOG { get; set; }

		[DbfField("RIZSMASULY")]
        public double RIZSMASULY { get; set; }

		[DbfField("VONALKOD")]
        public string VONALKOD { get; set; }

		[DbfField("UJM1")]
        public double UJM1 { get; set; }

		[DbfField("UJM2")]
        public double UJM2 { get; set; }

		[DbfField("UJM3")]
        public double UJM3 { get; set; }

		[DbfField("UJM4")]
        public double UJM4 { get; set; }

		[DbfField("UJM5")]
        public double UJM5 { get; set; }

		[DbfField("UJM6")]
        public double UJM6 { get; set; }

		[DbfField("UJM7")]
        public double UJM7 { get; set; }

		[DbfField("UJM8")]
        public double UJM8 { get; set; }

		[DbfField("NETTOSULY")]
        public double NETTOSULY { get; set; }

		[DbfField("BRUTTOSULY")]
        public double BRUTTOSULY { get; set; }

		[DbfField("ANYAGTIPUS")]
        public string ANYAGTIPUS { get; set; }

		[DbfField("SZELESSEG")]
        public double SZELESSEG { get; set; }

		[DbfField("HOSSZUSAG")]
        public double HOSSZUSAG { get; set; }

		[DbfField("VASTAGSAG")]
        public double VASTAGSAG { get; set; }

		[DbfField("FAJSULY")]
        public double FAJSULY { get; set; }

		[DbfField("TOLTOTOMEG")]
        public double TOLTOTOMEG { get; set; }

		[DbfField("MR1")]
        public double MR1 { get; set; }

		[DbfField("MR2")]
        public double MR2 { get; set; }

		[DbfField("MR3")]
        public double MR3 { get; set; }

		[DbfField("MR4")]
        public double MR4 { get; set; }

		[DbfField("MR5")]
        public double MR5 { get; set; }

		[DbfField("MR6")]
        public double MR6 { get; set; }

		[DbfField("MR7")]
        public double MR7 { get; set; }

		[DbfField("MR8")]
        public double MR8 { get; set; }

		[DbfField("KTDKG")]
        public double KTDKG { get; set; }

		[DbfField("KTDFT")]
        public double KTDFT { get; set; }

		[DbfField("N6")]
        public double N6 { get; set; }

		[DbfField("N7")]
        public double N7 { get; set; }

		[DbfField("N8")]
        public double N8 { get; set; }

		[DbfField("N9")]
        public double N9 { get; set; }

		[DbfField("N10")]
        public double N10 { get; set; }

		[DbfField("B6")]
        public double B6 { get; set; }

		[DbfField("B7")]
        public double B7 { get; set; }

		[DbfField("B8")]
        public double B8 { get; set; }

		[DbfField("B9")]
        public double B9 { get; set; }

		[DbfField("B10")]
        public double B10 { get; set; }

		[DbfField("BEVFOK")]
        public string BEVFOK { get; set; }

		[DbfField("VEVOFOK")]
        public string VEVOFOK { get; set; }

		[DbfField("JOGCIM")]
        public string JOGCIM { get; set; }

		[DbfField("AJ1")]
        public double AJ1 { get; set; }

		[DbfField("AJ2")]
        public double AJ2 { get; set; }

		[DbfField("AJ3")]
        public double AJ3 { get; set; }

		[DbfField("AJ4")]
        public double AJ4 { get; set; }

		[DbfField("AJ5")]
        public double AJ5 { get; set; }

		[DbfField("AJ6")]
        public double AJ6 { get; set; }

		[DbfField("AJ7")]
        public double AJ7 { get; set; }

		[DbfField("AJ8")]
        public double AJ8 { get; set; }

		[DbfField("NYOMTAT")]
        public bool NYOMTAT { get; set; }

		[DbfField("EGYEDI")]
        public double EGYEDI { get; set; }

		[DbfField("SZAMLARA")]
        public bool SZAMLARA { get; set; }

		[DbfField("MELOSZAM")]
        public string MELOSZAM { get; set; }

		[DbfField("DEVBESZAR")]
        public double DEVBESZAR { get; set; }

		[DbfField("LOGIKAI")]
        public bool LOGIKAI { get; set; }

		/// <summary>
		/// KAPCSARU1 to KAPCSARU5, KAPCSMENNY to KAPCSMENN5 and KAPCS1_SZA to KAPCS5_SZA are three
		/// five-member families. The matching digit is what lines members up across them, for
		/// example KAPCSARU3 with KAPCSMENN3 and KAPCS3_SZA.
		/// </summary>
		[DbfField("KAPCSARU1")]
        public double KAPCSARU1 { get; set; }

		[DbfField("KAPCSARU2")]
        public double KAPCSARU2 { get; set; }

		[DbfField("KAPCSARU3")]
        public double KAPCSARU3 { get; set; }

		[DbfField("KAPCSARU4")]
        public double KAPCSARU4 { get; set; }

		[DbfField("KAPCSARU5")]
        public double KAPCSARU5 { get; set; }

		/// <summary>
		/// The first member of this family has no digit: KAPCSMENNY stands where KAPCSMENN1 would
		/// be. Index-based access must special-case position 1, for example building the name as i
		/// == 1 ? "KAPCSMENNY" : "KAPCSMENN" + i.
		/// </summary>
		[DbfField("KAPCSMENNY")]
        public double KAPCSMENNY { get; set; }

		[DbfField("KAPCSMENN2")]
        public double KAPCSMENN2 { get; set; }

		[DbfField("KAPCSMENN3")]
        public double KAPCSMENN3 { get; set; }

		[DbfField("KAPCSMENN4")]
        public double KAPCSMENN4 { get; set; }

		[DbfField("KAPCSMENN5")]
        public double KAPCSMENN5 { get; set; }

		[DbfField("HLFOK")]
        public double HLFOK { get; set; }

		[DbfField("HPA")]
        public double HPA { get; set; }

		[DbfField("LITER")]
        public double LITER { get; set; }

		[DbfField("JOVADO")]
        public double JOVADO { get; set; }

		[DbfField("FAJTAKOD")]
        public string FAJTAKOD { get; set; }

		[DbfField("JUTALEK")]
        public double JUTALEK { get; set; }

		/// <summary>
		/// Numbering starts at 2 because the first member of this family is HKULCS, declared much
		/// earlier without a digit. A loop over positions 1 to 10 must map 1 to HKULCS and 2 to 10
		/// to HKULCSn.
		/// </summary>
		[DbfField("HKULCS2")]
        public double HKULCS2 { get; set; }

		[DbfField("HKULCS3")]
        public double HKULCS3 { get; set; }

		[DbfField("HKULCS4")]
        public double HKULCS4 { get; set; }

		[DbfField("HKULCS5")]
        public double HKULCS5 { get; set; }

		[DbfField("HKULCS6")]
        public double HKULCS6 { get; set; }

		[DbfField("HKULCS7")]
        public double HKULCS7 { get; set; }

		[DbfField("HKULCS8")]
        public double HKULCS8 { get; set; }

		[DbfField("HKULCS9")]
        public double HKULCS9 { get; set; }

		[DbfField("HKULCS10")]
        public double HKULCS10 { get; set; }

		[DbfField("FIXAR")]
        public bool FIXAR { get; set; }

		[DbfField("ARLISTA")]
        public bool ARLISTA { get; set; }

		/// <summary>
		/// KMENNYISEG has no digit and the rest shorten to KMENNYISE2 to KMENNYISE5. Both the
		/// missing 1 and the ten-character cut have to be matched when addressing this family by
		/// position.
		/// </summary>
		[DbfField("KMENNYISEG")]
        public double KMENNYISEG { get; set; }

		[DbfField("KMENNYISE2")]
        public double KMENNYISE2 { get; set; }

		[DbfField("KMENNYISE3")]
        public double KMENNYISE3 { get; set; }

		[DbfField("KMENNYISE4")]
        public double KMENNYISE4 { get; set; }

		[DbfField("KMENNYISE5")]
        public double KMENNYISE5 { get; set; }

		[DbfField("BESZAZON")]
        public string BESZAZON { get; set; }

		[DbfField("SZAVIDO")]
        public double SZAVIDO { get; set; }

		/// <summary>
		/// AFA_HATARN is a date column and AFAKULCS_R a numeric one. Both keep underscores in their
		/// stored names, and the attribute strings must keep them too.
		/// </summary>
		[DbfField("AFA_HATARN")]
        public DateTime AFA_HATARN { get; set; }

		[DbfField("AFAKULCS_R")]
        public double AFAKULCS_R { get; set; }

		[DbfField("KALORIA")]
        public double KALORIA { get; set; }

		[DbfField("FELVASKULC")]
        public double FELVASKULC { get; set; }

		[DbfField("KAPCS1_SZA")]
        public double KAPCS1_SZA { get; set; }

		[DbfField("KAPCS2_SZA")]
        public double KAPCS2_SZA { get; set; }

		[DbfField("KAPCS3_SZA")]
        public double KAPCS3_SZA { get; set; }

		[DbfField("KAPCS4_SZA")]
        public double KAPCS4_SZA { get; set; }

		[DbfField("KAPCS5_SZA")]
        public double KAPCS5_SZA { get; set; }

		[DbfField("DEVIZANEM")]
        public string DEVIZANEM { get; set; }

		[DbfField("ARFOLYAM")]
        public double ARFOLYAM { get; set; }

		[DbfField("AJ9")]
        public double AJ9 { get; set; }

		[DbfField("M9")]
        public double M9 { get; set; }

		[DbfField("MR9")]
        public double MR9 { get; set; }

		[DbfField("R9")]
        public double R9 { get; set; }

		[DbfField("UJM9")]
        public double UJM9 { get; set; }

		[DbfField("Z9")]
        public double Z9 { get; set; }

		[DbfField("DEVBAR")]
        public double DEVBAR { get; set; }

		/// <summary>
		/// DEVN1 to DEVN5 and DEVB1 to DEVB5 each have five members. They line up by digit with N1
		/// to N5 and B1 to B5, but have no counterparts for N6 to N10 or B6 to B10.
		/// </summary>
		[DbfField("DEVN1")]
        public double DEVN1 { get; set; }

		[DbfField("DEVN2")]
        public double DEVN2 { get; set; }

		[DbfField("DEVN3")]
        public double DEVN3 { get; set; }

		[DbfField("DEVN4")]
        public double DEVN4 { get; set; }

		[DbfField("DEVN5")]
        public double DEVN5 { get; set; }

		[DbfField("DEVB1")]
        public double DEVB1 { get; set; }

		[DbfField("DEVB2")]
        public double DEVB2 { get; set; }

		[DbfField("DEVB3")]
        public double DEVB3 { get; set; }

		[DbfField("DEVB4")]
        public double DEVB4 { get; set; }

		[DbfField("DEVB5")]
        public double DEVB5 { get; set; }

		[DbfField("MEGSZUNT")]
        public bool MEGSZUNT { get; set; }

		[DbfField("KEDVLIMIT")]
        public double KEDVLIMIT { get; set; }

		[DbfField("KEDVMERTEK")]
        public double KEDVMERTEK { get; set; }

		[DbfField("AKCIOS")]
        public bool AKCIOS { get; set; }

		[DbfField("KIEMAKCIOS")]
        public bool KIEMAKCIOS { get; set; }

		[DbfField("CIMKERE")]
        public bool CIMKERE { get; set; }

		[DbfField("JOVEDEKI")]
        public bool JOVEDEKI { get; set; }

		[DbfField("MONOGRAM")]
        public string MONOGRAM { get; set; }

		[DbfField("SZIGORU")]
        public bool SZIGORU { get; set; }

		[DbfField("MEGJEGYZES")]
        public string MEGJEGYZES { get; set; }

		[DbfField("VENYKOTELE")]
        public bool VENYKOTELE { get; set; }

		[DbfField("ARLISTABAN")]
        public bool ARLISTABAN { get; set; }

		[DbfField("KEREKITSEN")]
        public bool KEREKITSEN { get; set; }

		[DbfField("SZAVIDO1")]
        public double SZAVIDO1 { get; set; }

		/// <summary>
		/// NO_VISIBLE is an ordinary logical column bound by name like the others; nothing in this
		/// class acts on its value.
		/// </summary>
		[DbfField("NO_VISIBLE")]
        public bool NO_VISIBLE { get; set; }

		[DbfField("FELNOTT")]
        public double FELNOTT { get; set; }

		[DbfField("GYEREK")]
        public double GYEREK { get; set; }

		[DbfField("KESZARUKOD")]
        public double KESZARUKOD { get; set; }

		[DbfField("GYARTSZAM")]
        public bool GYARTSZAM { get; set; }

		[DbfField("GYARTMODOS")]
        public bool GYARTMODOS { get; set; }

		/// <summary>
		/// SZLADATE is the last DateTime property and, like the other three, cannot hold null.
		/// </summary>
		[DbfField("SZLADATE")]
        public DateTime SZLADATE { get; set; }

		[DbfField("VEVOKOD")]
        public string VEVOKOD { get; set; }

		[DbfField("KELLARVETE")]
        public bool KELLARVETE { get; set; }

		[DbfField("YELLOW")]
        public bool YELLOW { get; set; }

        /// <summary>
        /// IsDeleted is the only property without a DbfField attribute, so no column name links it
        /// to the file. Its value depends entirely on the code that sets or reads it.
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}
