/*
 * Two xUnit tests run against the test database, each in a schema it drops and recreates first.
 * The first builds a grupanaloga table with only its oldest columns and checks that provjeri adds
 * the later columns and what an existing row holds in them. The second saves orders and a template
 * through formRendaLix.spremiNalog, passing the database and schema as arguments while the Baze
 * names point elsewhere, and then checks where the rows were written.
 */
using System;
using RendaLix;
using Uvijek;
using Xunit;
using static Okolina;

public class BazaTest
{
    [Fact]
    public void ProvjeriStarijojTabliciDodajeNaknadneKolone()
    {
        Postavke("starija");
        // The table gets only three columns, so every later column is left for provjeri to add.
        Sql("DROP SCHEMA IF EXISTS starija CASCADE; CREATE SCHEMA starija; CREATE TABLE starija.grupanaloga (grupanalogaid serial PRIMARY KEY, naziv varchar(50), datumpromjene date)");
        // This row exists before the check, so its values show what the added columns hold for old
        // data.
        Sql("INSERT INTO starija.grupanaloga (naziv) VALUES ('stara')");

        BazaVirmani.grupanaloga("starija").provjeri(BAZA);

        // Convert.ToInt32 accepts whichever integer type the scalar comes back as; the old row
        // must read 0 here and false in batchbooking.
        Assert.Equal(0, Convert.ToInt32(Sql("SELECT ibanplatiteljaid FROM starija.grupanaloga")));
        Assert.Equal(false, Sql("SELECT batchbooking FROM starija.grupanaloga"));
        // A count of 4 proves that all four purpose and reference columns now exist, whatever
        // their values.
        Assert.Equal(4L, Sql("SELECT count(*) FROM information_schema.columns WHERE table_schema='starija' AND table_name='grupanaloga' AND column_name IN ('kategorijanamjene','sifranamjene','modelprimatelja','pnbprimatelja')"));
    }

    [Fact]
    public void SpremiNalogUZadanuBazuIShemu()
    {
        Postavke("druga");
        // Baze is pointed at another schema, so the rows landing in druga show that spremiNalog
        // follows its schema argument.
        Baze.imebazeVIRMANI = "postgres";
        Baze.imeshemeVIRMANI = "nijeova";
        // The template table lives in maticni_virmani, as the final query reads it there, so that
        // schema must exist before predlosci().provjeri.
        Sql("DROP SCHEMA IF EXISTS druga CASCADE; CREATE SCHEMA druga; CREATE SCHEMA IF NOT EXISTS maticni_virmani");
        BazaVirmani.grupanaloga("druga").provjeri(BAZA);
        BazaVirmani.stavkenaloga("druga").provjeri(BAZA);
        BazaVirmani.predlosci().provjeri(BAZA);
        int g = Convert.ToInt32(Sql("INSERT INTO druga.grupanaloga (naziv) VALUES ('g') RETURNING grupanalogaid"));

        formRendaLix.spremiNalog(true, "Primatelj d.o.o.", "Ulica 1", "Split", "HR", "HR99", "HR01", "", "1234-56", "HR1723600001101234565",
            123.45m, "EUR", "", "GDSV", "Račun 1", "", new DateTime(2026, 12, 24), g, "", "stavkenaloga", 0, BAZA, "druga");
        int id = Convert.ToInt32(Sql("SELECT stavkenalogaid FROM druga.stavkenaloga"));
        // A false first argument with the saved id updates that row: the amount becomes 200 and
        // the date becomes DateTime.MinValue.
        formRendaLix.spremiNalog(false, "Primatelj d.o.o.", "Ulica 1", "Split", "HR", "HR99", "HR01", "", "1234-56", "HR1723600001101234565",
            200m, "EUR", "", "GDSV", "Račun 1", "", DateTime.MinValue, g, "", "stavkenaloga", id, BAZA, "druga");
        // Saving into "predlosci" with the schema argument druga still writes to
        // maticni_virmani.predlosci.
        formRendaLix.spremiNalog(true, "Predložak", "", "", "HR", "HR99", "HR00", "", "", "HR1723600001101234565",
            0m, "EUR", "", "", "", "", DateTime.MinValue, 0, "Najam iz drugog programa", "predlosci", 0, BAZA, "druga");

        // The window count of 1 shows that the update replaced the row rather than adding one, and
        // DateTime.MinValue was stored as a null date.
        Assert.Equal("200.00|<null>|1", Sql("SELECT iznos || '|' || coalesce(datum::text, '<null>') || '|' || count(*) OVER () FROM druga.stavkenaloga"));
        Assert.Equal("Predložak", Sql("SELECT primateljnaziv FROM maticni_virmani.predlosci WHERE naziv='Najam iz drugog programa'"));
    }
}
