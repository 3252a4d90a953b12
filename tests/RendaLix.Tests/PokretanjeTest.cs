/*
 * Starts the main form against a test schema and checks first startup, choosing a database and a
 * new schema, the general settings menu and the backup export. Results are read back from the
 * PostgreSQL catalog, the settings store and the files the program writes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RendaLix;
using Uvijek;
using Xunit;
using static Okolina;

// start i izbor baze, Opće postavke i rezervna kopija
public class PokretanjeTest
{
    /// <summary>
    /// Counts how many of six qualified table names exist. {0} is the schema under test, so for
    /// "prvi" four of the names become prvi.grupanaloga and so on, and a count of 6 means every
    /// table was created.
    /// </summary>
    const string TABLICE = "SELECT count(*) FROM information_schema.tables WHERE table_schema||'.'||table_name IN " +
        "('{0}.grupanaloga','{0}.stavkenaloga','{0}.ibanplatitelja','{0}.maticni','maticni_virmani.predlosci','public.partneri')";

    [Fact]
    public void PrviPutBazaIzPostavkiDobivaTabliceIPostavke()
    {
        // The Postavke reply is queued before Pokreni because this test expects that dialog during
        // first startup, and the naziv typed here is what the assertions read back.
        Odgovori<Postavke>(p => { Kontrola<TextBox>(p, "tbnaziv").Text = "Prva d.o.o."; Kontrola<Button>(p, "btnSpremi").PerformClick(); });
        var f = Pokreni("prvi", novaBaza: true);

        Assert.Equal(6L, Sql(string.Format(TABLICE, "prvi")));
        Assert.Equal("Prva d.o.o.", Uvijek.Postavke.vratiPostavku("Opci", "naziv"));
        Assert.Contains("<ulica>Ilica</ulica>", File.ReadAllText(Path.Combine(Eureka, "postavke_" + BAZA + ".xml")));
        Assert.StartsWith("Virmani " + BAZA + "/ / ", Ui(() => f.Text));
        Ui(() => f.Close());
    }

    [Fact]
    public void BezBazeUPostavkamaDijalogBiraBazuINovuShemu()
    {
        Odgovori(f => f.Name == "BirajBazu", d =>
        {
            Kontrola<ComboBox>(d, "comboBaza").SelectedValue = BAZA;
            Kontrola<ComboBox>(d, "comboShema").Text = "Nova_Shema";
            Kontrola<Button>(d, "btnOK").PerformClick();
        });
        var f = Pokreni("nova_shema", bazaIzPostavki: false);

        // The schema was typed as Nova_Shema, but the expected name is all lower case.
        Assert.Equal(BAZA + "/nova_shema", Baze.imebazeVIRMANI + "/" + Baze.imeshemeVIRMANI);
        Assert.Equal(6L, Sql(string.Format(TABLICE, "nova_shema")));
        Ui(() => f.Close());
    }

    [Fact]
    public void OpcePostavkeSpremajuPostavkeBaze()
    {
        var f = Pokreni("opce");
        Odgovori<Postavke>(p => { Kontrola<TextBox>(p, "tbopcina").Text = "21000 Split"; Kontrola<Button>(p, "btnSpremi").PerformClick(); });
        Ui(() => Polje<ToolStripMenuItem>(f, "općePostavkeToolStripMenuItem").PerformClick());

        // Passing BAZA reads opcina as it is stored for this database.
        Assert.Equal("21000 Split", Uvijek.Postavke.vratiPostavku("Opci", "opcina", null, BAZA));
        Ui(() => f.Close());
    }

    [Fact]
    public void RezervnaKopijaBazeKojuPgRestoreCita()
    {
        var f = Pokreni("kopija");
        string rez = Ui(() =>
        {
            Polje<ToolStripMenuItem>(f, "kreiranjeRezervneKopijeToolStripMenuItem").PerformClick();
            var k = Application.OpenForms.OfType<Kopija>().Single();
            Kontrola<Button>(k, "btnKopija").PerformClick();
            string t = Kontrola<TextBox>(k, "txtRezultat").Text;
            k.Close();
            f.Close();
            return t;
        });
        // Single fails if the backup folder holds no file, or more than one, for BAZA.
        string datoteka = Directory.GetFiles(Path.Combine(Eureka, "kopije"), BAZA + "_*").Single();
        Assert.Contains(datoteka, rez);

        var p = Process.Start(new ProcessStartInfo("pg_restore", "-l " + datoteka) { RedirectStandardOutput = true, UseShellExecute = false });
        // Output is read to the end before WaitForExit, so a full pipe cannot stall pg_restore.
        string popis = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        // pg_restore -l lists the archive contents, and this line shows that the stavkenaloga
        // table of the kopija schema was dumped.
        Assert.Contains("TABLE kopija stavkenaloga", popis);
    }
}
