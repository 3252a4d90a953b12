/*
 * Describes the address-book tables in schema public, with one factory per table. Each builds a
 * new Baza from the schema and table name and adds its columns in order. Each column row gives a
 * name, an SQL type, either NOT NULL or a default literal, and a pk/fk marker with constraint
 * details. The only link between tables is kontakti.partnerid, a foreign key to public.partneri.
 */
using Uvijek;

namespace Adresar
{
    // tablice adresara, u shemi public baze u radu
    public static class BAZA
    {
        public static Baza mjesto()
        {
            Baza b = new Baza("public", "mjesto");
            // Each table's serial key is NOT NULL and marked pk, with the table name as the fifth
            // argument.
            b.dodajKolonu("mjestoid", "serial", "NOT NULL", "pk", "mjesto", "", "", false);
            b.dodajKolonu("postanskibroj", "character varying(10)", "", "", "", "", "", false);
            b.dodajKolonu("naziv", "character varying(70)", "", "", "", "", "", false);
            return b;
        }

        public static Baza grupapartnera()
        {
            Baza b = new Baza("public", "grupapartnera");
            b.dodajKolonu("grupapartneraid", "serial", "NOT NULL", "pk", "grupapartnera", "", "", false);
            b.dodajKolonu("naziv", "character varying(50)", "", "", "", "", "", false);
            return b;
        }

        public static Baza partneri()
        {
            Baza b = new Baza("public", "partneri");
            b.dodajKolonu("partnerid", "serial", "NOT NULL", "pk", "partneri", "", "", false);
            // A default of 0 and no fk marker: grupapartnera is not referenced, so 0 can stand for
            // no group without failing a constraint.
            b.dodajKolonu("grupapartneraid", "integer", "0", "", "", "", "", false);
            b.dodajKolonu("naziv", "character varying(70)", "", "", "", "", "", false);
            b.dodajKolonu("ulica", "character varying(70)", "''", "", "", "", "", false);
            b.dodajKolonu("broj_ulice", "character varying(10)", "''", "", "", "", "", false);
            b.dodajKolonu("mjesto", "character varying(70)", "''", "", "", "", "", false);
            // Two characters with default 'HR'. The form uppercases the input and limits it to two
            // characters, so it fits.
            b.dodajKolonu("drzava", "character varying(2)", "'HR'", "", "", "", "", false);
            // Holds 34 characters without spaces. The form allows 42 because it strips spaces
            // before saving: 34 characters in groups of four carry 8 spaces.
            b.dodajKolonu("iban", "character varying(34)", "''", "", "", "", "", false);
            // FormAdresarGlavni neither reads nor writes oib.
            b.dodajKolonu("oib", "character varying(11)", "''", "", "", "", "", false);
            return b;
        }

        public static Baza adresarMaticni()
        {
            Baza b = new Baza("public", "adresarmaticni");
            b.dodajKolonu("adresarmaticniid", "serial", "NOT NULL", "pk", "adresarmaticni", "", "", false);
            b.dodajKolonu("nazivpostavke", "character varying(100)", "", "", "", "", "", false);
            b.dodajKolonu("username", "character varying(100)", "''", "", "", "", "", false);
            b.dodajKolonu("postavka", "character varying(1000)", "", "", "", "", "", false);
            return b;
        }

        public static Baza kontakti()
        {
            Baza b = new Baza("public", "kontakti");
            b.dodajKolonu("kontaktiid", "serial", "NOT NULL", "pk", "kontakti", "", "", false);
            // fk marker: kontakti_partneri is the constraint name, and public.partneri and
            // partnerid are the referenced table and column.
            b.dodajKolonu("partnerid", "integer", "", "fk", "kontakti_partneri", "public.partneri", "partnerid", false);
            b.dodajKolonu("ime", "character varying(70)", "", "", "", "", "", false);
            b.dodajKolonu("telefon", "character varying(30)", "", "", "", "", "", false);
            b.dodajKolonu("email", "character varying(100)", "", "", "", "", "", false);
            return b;
        }

        public static Baza banka()
        {
            Baza b = new Baza("public", "banka");
            b.dodajKolonu("bankaid", "serial", "NOT NULL", "pk", "banka", "", "", false);
            b.dodajKolonu("naziv", "character varying(100)", "", "", "", "", "", false);
            b.dodajKolonu("bic", "character varying(11)", "", "", "", "", "", false);
            b.dodajKolonu("vbdi", "character varying(7)", "", "", "", "", "", false);
            return b;
        }
    }
}
