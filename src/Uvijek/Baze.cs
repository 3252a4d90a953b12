/*
 * Runs SQL on PostgreSQL through Npgsql and keeps table definitions. Each Baze helper opens its
 * own connection. A null connection string means the one Postavke.UcitajConnectionString gives for
 * the database in IMEBAZE, so IMEBAZE must be set first. npgsqlScalar, npgsql and VratiTablicu
 * hand Npgsql errors to Greska.spremigresku without rethrowing. A Baza gathers columns through
 * dodajKolonu, provjeri creates or extends the table, and kreirajCmdInsert and kreirajCmdUpdate
 * build statements from the same column list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Npgsql;

namespace Uvijek
{
    public static class Baze
    {
        // baza, shema i server u radu te njihovi opisi
        public static string IMEBAZE = "", OPISBAZE = "", SERVER = "", SIFRA = "", IMESHEME = "", OPISSHEME = "";
        // baza i shema virmana
        public static string imebazeVIRMANI = "", imeshemeVIRMANI = "";

        /// <summary>
        /// Returns the first column of the first row. After an NpgsqlException rez stays null, so a
        /// failure looks the same as no row or a SQL NULL. With praznoUmjestoNull all three give
        /// "".
        /// </summary>
        public static object npgsqlScalar(string sql, string connectionString, bool prikaziGresku = true, NpgsqlParameter[] parametri = null, bool praznoUmjestoNull = false)
        {
            object rez = null;
            try
            {
                using (var conn = new NpgsqlConnection(connectionString ?? Postavke.UcitajConnectionString(IMEBAZE)))
                {
                    conn.Open();
                    var cmd = new NpgsqlCommand(sql, conn);
                    if (parametri != null) cmd.Parameters.AddRange(parametri);
                    rez = cmd.ExecuteScalar();
                }
            }
            catch (NpgsqlException ex)
            {
                // Only NpgsqlException is caught, and other exceptions reach the caller.
                Greska.spremigresku(ErrorMessages.Provjeri(ex.Message), prikaziGresku, sql + "\n" + ex, "npgsqlScalar");
            }
            // DBNull becomes null first, so praznoUmjestoNull also covers a SQL NULL value.
            if (rez is DBNull) rez = null;
            if (rez == null && praznoUmjestoNull) rez = "";
            return rez;
        }

        // null za connectionString: baza u radu
        public static void npgsql(string sql, string connectionString)
        {
            try
            {
                using (var conn = new NpgsqlConnection(connectionString ?? Postavke.UcitajConnectionString(IMEBAZE)))
                {
                    conn.Open();
                    new NpgsqlCommand(sql, conn).ExecuteNonQuery();
                }
            }
            catch (NpgsqlException ex)
            {
                Greska.spremigresku(ErrorMessages.Provjeri(ex.Message), true, sql + "\n" + ex, "npgsql");
            }
        }

        /// <summary>
        /// On an NpgsqlException the empty table is still returned, never null, so a failure looks
        /// like zero rows.
        /// </summary>
        public static DataTable VratiTablicu(string sql, string connectionString)
        {
            var tablica = new DataTable();
            try
            {
                using (var da = new NpgsqlDataAdapter(sql, connectionString ?? Postavke.UcitajConnectionString(IMEBAZE)))
                    da.Fill(tablica);
            }
            catch (NpgsqlException ex)
            {
                Greska.spremigresku(ErrorMessages.Provjeri(ex.Message), true, sql + "\n" + ex, "VratiTablicu");
            }
            return tablica;
        }

        // skriva kolone čije ime počinje s "__"
        public static void MakniKolone(DataGridView dgv)
        {
            foreach (DataGridViewColumn k in dgv.Columns)
                if (k.Name.StartsWith("__")) k.Visible = false;
        }

        /// <summary>
        /// Uses connectionString as given, without the IMEBAZE fallback, and catches nothing. The
        /// quoted name keeps its case, and IF NOT EXISTS lets repeated calls succeed.
        /// </summary>
        public static void dodajShemu(string shema, string connectionString)
        {
            using (var conn = new NpgsqlConnection(connectionString))
            {
                conn.Open();
                new NpgsqlCommand("CREATE SCHEMA IF NOT EXISTS \"" + shema + "\"", conn).ExecuteNonQuery();
            }
        }

        // dijalog izbora baze i sheme na serveru iz postavki; false kad se odustane
        public static bool birajBazu(string vrsta)
        {
            using (var f = new BirajBazu(vrsta)) return f.ShowDialog() == DialogResult.OK;
        }
    }

    // definicija tablice: provjeri() je kreira ili joj doda kolone koje su naknadno dodane
    public class Baza
    {
        class Kolona
        {
            public string ime, tip, zadano, kljuc, imeOgranicenja, refTablica, refKolona;
            /// <summary>
            /// Only naknadno columns are added by provjeri to an existing table; the others are
            /// written just by CREATE TABLE.
            /// </summary>
            public bool naknadno;
        }

        readonly string shema, tablica;
        /// <summary>
        /// List order is the column order in CREATE TABLE, INSERT and UPDATE.
        /// </summary>
        readonly List<Kolona> kolone = new List<Kolona>();

        public Baza(string shema, string tablica)
        {
            this.shema = shema;
            this.tablica = tablica;
        }

        public void dodajKolonu(string ime, string tip, string zadano, string kljuc, string imeOgranicenja, string refTablica, string refKolona, bool naknadno)
        {
            kolone.Add(new Kolona { ime = ime, tip = tip, zadano = zadano, kljuc = kljuc, imeOgranicenja = imeOgranicenja, refTablica = refTablica, refKolona = refKolona, naknadno = naknadno });
        }

        /// <summary>
        /// A zadano of "NOT NULL" becomes a constraint, and any other non-empty value becomes a
        /// default ("0" gives DEFAULT 0). Example: id, serial, zadano "", kljuc "pk" and
        /// imeOgranicenja "racun" give "id serial CONSTRAINT racun_pk PRIMARY KEY". A kljuc of "fk"
        /// uses imeOgranicenja unchanged.
        /// </summary>
        string definicija(Kolona k)
        {
            string d = k.ime + " " + k.tip;
            if (k.zadano == "NOT NULL") d += " NOT NULL";
            else if (k.zadano != "") d += " DEFAULT " + k.zadano;
            if (k.kljuc == "pk") d += " CONSTRAINT " + k.imeOgranicenja + "_pk PRIMARY KEY";
            if (k.kljuc == "fk") d += " CONSTRAINT " + k.imeOgranicenja + " REFERENCES " + k.refTablica + " (" + k.refKolona + ")";
            return d;
        }

        public void provjeri(string imebaze = "")
        {
            // An empty imebaze means the database in Baze.IMEBAZE.
            if (imebaze == "") imebaze = Baze.IMEBAZE;
            using (var conn = new NpgsqlConnection(Postavke.UcitajConnectionString(imebaze)))
            {
                conn.Open();
                var cmd = new NpgsqlCommand("SELECT column_name FROM information_schema.columns WHERE table_schema=@shema AND table_name=@tablica", conn);
                cmd.Parameters.AddWithValue("@shema", shema);
                cmd.Parameters.AddWithValue("@tablica", tablica);
                var postojece = new List<string>();
                using (var r = cmd.ExecuteReader())
                    while (r.Read()) postojece.Add(r.GetString(0));

                string sql = "";
                // No columns in information_schema is taken to mean there is no table, so it is
                // created with every column.
                if (postojece.Count == 0)
                {
                    var definicije = new List<string>();
                    foreach (Kolona k in kolone) definicije.Add(definicija(k));
                    sql = "CREATE TABLE " + shema + "." + tablica + " (" + string.Join(", ", definicije) + ")";
                }
                else
                {
                    foreach (Kolona k in kolone)
                        if (k.naknadno && !postojece.Contains(k.ime)) sql += "ALTER TABLE " + shema + "." + tablica + " ADD COLUMN " + definicija(k) + ";";
                }
                // All ALTER statements run as one command separated by ';', and nothing runs when
                // none is needed.
                if (sql != "") new NpgsqlCommand(sql, conn).ExecuteNonQuery();
            }
        }

        // kolone koje se upisuju (bez serial), svaka u obliku string.Format(oblik, ime)
        string upisive(string oblik)
        {
            var popis = new List<string>();
            foreach (Kolona k in kolone)
                if (k.tip != "serial") popis.Add(string.Format(oblik, k.ime));
            return string.Join(", ", popis);
        }

        public string kreirajCmdInsert()
        {
            // Serial columns are left to the database. Columns id serial, naziv and iznos give
            // INSERT INTO s.t (naziv, iznos) VALUES (@naziv, @iznos), and the caller supplies
            // those parameters.
            return "INSERT INTO " + shema + "." + tablica + " (" + upisive("{0}") + ") VALUES (" + upisive("@{0}") + ")";
        }

        public string kreirajCmdUpdate(string uvjet)
        {
            // uvjet is appended verbatim, e.g. "id=@id", and its parameters are also the caller's.
            return "UPDATE " + shema + "." + tablica + " SET " + upisive("{0}=@{0}") + " WHERE " + uvjet;
        }
    }
}
