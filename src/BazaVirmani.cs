/*
 * Builds in-memory descriptions of payment-order tables: each static method creates a Baza for a
 * schema and table name, adds its columns in order through dodajKolonu, and returns it to the
 * caller. The arguments give the column name, PostgreSQL type, default or constraint text, key
 * kind, constraint name, referenced table and referenced column, then a flag. Four methods take an
 * optional schema that falls back to Uvijek.Baze.imeshemeVIRMANI when empty. stavkenaloga builds
 * its foreign key from that same schema, so grupanaloga and stavkenaloga must be built with the
 * same schema for the reference to match.
 */
using Uvijek;

namespace RendaLix
{
    class BazaVirmani
    {
        /// <summary>
        /// The schema is fixed to "maticni_virmani" and cannot be overridden, unlike the other
        /// methods. After naziv, the columns repeat the recipient, reference, amount and purpose
        /// columns of stavkenaloga with the same types.
        /// </summary>
        public static Baza predlosci()
        {
            Baza b = new Baza("maticni_virmani","predlosci");
            // Every table in this class starts with the same key pattern: a serial column marked
            // NOT NULL and "pk", with the table name passed as the constraint name.
            b.dodajKolonu("predlosciid", "serial", "NOT NULL", "pk", "predlosci", "", "", false);
            b.dodajKolonu("naziv", "character varying(100)", "", "", "", "", "", false);
            b.dodajKolonu("primateljnaziv", "character varying(70)", "", "", "", "", "", false);
            b.dodajKolonu("primateljadresa", "character varying(70)", "", "", "", "", "", false);
            b.dodajKolonu("primateljmjesto", "character varying(70)", "", "", "", "", "", false);
            b.dodajKolonu("primateljdrzava", "character varying(70)", "", "", "", "", "", false);
            b.dodajKolonu("modelplatitelja", "character varying(4)", "", "", "", "", "", false);
            b.dodajKolonu("pnbplatitelja", "character varying(35)", "", "", "", "", "", false);
            b.dodajKolonu("modelprimatelja", "character varying(35)", "", "", "", "", "", false);
            b.dodajKolonu("pnbprimatelja", "character varying(35)", "", "", "", "", "", false);
            b.dodajKolonu("iban", "character varying(25)", "", "", "", "", "", false);
            // numeric(15,2) keeps two decimal places and at most 13 digits before the point, so
            // 1234.5 is stored as 1234.50.
            b.dodajKolonu("iznos", "numeric(15,2)", "", "", "", "", "", false);
            b.dodajKolonu("valuta", "character varying(3)", "", "", "", "", "", false);
            b.dodajKolonu("kategorijanamjene", "character varying(4)", "", "", "", "", "", false);
            b.dodajKolonu("sifranamjene", "character varying(4)", "", "", "", "", "", false);
            b.dodajKolonu("opisplacanja", "character varying(140)", "", "", "", "", "", false);
            b.dodajKolonu("napomena", "character varying(500)", "", "", "", "", "", false);
            return b;
        }

        public static Baza ibanPlatitelja(string shema="")
        {
            // Only the empty string triggers the default schema, because the comparison is with
            // "". A null argument fails that test and is passed to Baza unchanged.
            if (shema == "") shema = Uvijek.Baze.imeshemeVIRMANI;
            Baza b = new Baza(shema, "ibanplatitelja");
            b.dodajKolonu("ibanplatiteljaid", "serial", "NOT NULL", "pk", "ibanplatitelja", "", "", false);
            b.dodajKolonu("opis", "character varying(100)", "", "", "", "", "", false);
            b.dodajKolonu("iban", "character varying(25)", "", "", "", "", "", false);
            b.dodajKolonu("bic", "character varying(11)", "", "", "", "", "", false);
            // The default is given as SQL text ("false") rather than as a C# bool.
            b.dodajKolonu("glavni", "boolean", "false", "", "", "", "", true);
            return b;
        }

        public static Baza maticni(string shema = "")
        {
            if (shema == "") shema = Uvijek.Baze.imeshemeVIRMANI;
            Baza b = new Baza(shema, "maticni");
            b.dodajKolonu("maticniid", "serial", "NOT NULL", "pk", "maticni", "", "", false);
            b.dodajKolonu("nazivpostavke", "character varying(100)", "", "", "", "", "", false);
            // "''" is the quoted SQL empty-string literal, so the default is an empty string. In
            // the other argument positions the empty C# strings are unquoted.
            b.dodajKolonu("username", "character varying(100)", "''", "", "", "", "", true);
            b.dodajKolonu("postavka", "character varying(1000)", "", "", "", "", "", false);
            return b;
        }

        public static Baza grupanaloga(string shema = "")
        {
            if (shema == "") shema = Uvijek.Baze.imeshemeVIRMANI;
            Baza b = new Baza(shema, "grupanaloga");
            b.dodajKolonu("grupanalogaid", "serial", "NOT NULL", "pk", "grupanaloga", "", "", false);
            // The default of 0 is written as text. This column has no "fk" entry, so nothing in
            // this description links it to the ibanplatitelja table.
            b.dodajKolonu("ibanplatiteljaid", "integer", "0", "", "", "", "", true);
            b.dodajKolonu("naziv", "character varying(50)", "", "", "", "", "", false);
            b.dodajKolonu("datumpromjene", "date", "", "", "", "", "", false);
            // In PostgreSQL, bool is an alias of boolean, so this matches the boolean column in
            // ibanplatitelja.
            b.dodajKolonu("batchbooking", "bool", "false", "", "", "", "", true);
            b.dodajKolonu("kategorijanamjene", "character varying(4)", "", "", "", "", "", true);
            b.dodajKolonu("sifranamjene", "character varying(4)", "", "", "", "", "", true);
            b.dodajKolonu("modelprimatelja", "character varying(35)", "", "", "", "", "", true);
            b.dodajKolonu("pnbprimatelja", "character varying(35)", "", "", "", "", "", true);
            return b;
        }

        public static Baza stavkenaloga(string shema = "")
        {
            // This default must be resolved before the foreign key below is built, or the
            // reference would read ".grupanaloga".
            if (shema == "") shema = Uvijek.Baze.imeshemeVIRMANI;
            Baza b = new Baza(shema, "stavkenaloga");
            b.dodajKolonu("stavkenalogaid", "serial", "NOT NULL", "pk", "stavkenaloga", "", "", false);
            // The referenced table is qualified with the resolved schema. For example, with shema
            // "abc" it becomes "abc.grupanaloga", referencing column grupanalogaid under the
            // constraint name stavkenaloga_grupanaloga.
            b.dodajKolonu("grupanalogaid", "integer", "", "fk", "stavkenaloga_grupanaloga", shema + ".grupanaloga", "grupanalogaid", true);
            b.dodajKolonu("primateljnaziv", "character varying(70)", "", "", "", "", "", false);
            b.dodajKolonu("primateljadresa", "character varying(70)", "", "", "", "", "", false);
            b.dodajKolonu("primateljmjesto", "character varying(70)", "", "", "", "", "", false);
            b.dodajKolonu("primateljdrzava", "character varying(70)", "", "", "", "", "", false);
            b.dodajKolonu("modelplatitelja", "character varying(4)", "", "", "", "", "", false);
            b.dodajKolonu("pnbplatitelja", "character varying(35)", "", "", "", "", "", false);
            b.dodajKolonu("modelprimatelja", "character varying(35)", "", "", "", "", "", false);
            b.dodajKolonu("pnbprimatelja", "character varying(35)", "", "", "", "", "", false);
            b.dodajKolonu("iban", "character varying(25)", "", "", "", "", "", false);
            b.dodajKolonu("iznos", "numeric(15,2)", "", "", "", "", "", false);
            b.dodajKolonu("valuta", "character varying(3)", "", "", "", "", "", false);
            b.dodajKolonu("kategorijanamjene", "character varying(4)", "", "", "", "", "", false);
            b.dodajKolonu("sifranamjene", "character varying(4)", "", "", "", "", "", false);
            b.dodajKolonu("opisplacanja", "character varying(140)", "", "", "", "", "", false);
            b.dodajKolonu("napomena", "character varying(500)", "", "", "", "", "", false);            
            // After the columns shared with predlosci come the date and the payer's own name,
            // address, place and IBAN.
            b.dodajKolonu("datum", "date", "", "", "", "", "", false);
            b.dodajKolonu("platiteljnaziv", "character varying(70)", "", "", "", "", "", true);
            b.dodajKolonu("platiteljadresa", "character varying(70)", "", "", "", "", "", true);
            b.dodajKolonu("platiteljmjesto", "character varying(70)", "", "", "", "", "", true);
            b.dodajKolonu("ibanplatitelja", "character varying(25)", "", "", "", "", "", true);
            // Defaults to false, given as SQL text like the other boolean defaults.
            b.dodajKolonu("platiteljrucno", "bool", "false", "", "", "", "", true);
            return b;
        }
    }
}
