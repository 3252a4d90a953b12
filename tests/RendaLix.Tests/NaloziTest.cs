/*
 * Tests of order editing on formRendaLix: saving, changing, copying, deleting and setting one date
 * for all orders; validation that blocks a save; the payer IBAN per group and a manually entered
 * payer; filling the recipient from the address book; templates; and a new order taken from the
 * ufa.csv file. Each test gets its own schema from Pokreni, clicks buttons on the UI thread and
 * checks rows through Sql. Confirmation message boxes are answered with OK through OdgovoriPoruku
 * before the click that shows them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Adresar;
using RendaLix;
using Uvijek;
using Xunit;
using static Okolina;

// nalozi, platitelj, partner iz adresara, predlošci i UF-e
public class NaloziTest
{
    /// <summary>
    /// count(*) comes back as a PostgreSQL bigint, so the scalar is unboxed as long.
    /// </summary>
    static long Broj(string shema) => (long)Sql("SELECT count(*) FROM " + shema + ".stavkenaloga");

    [Fact]
    public void NoviSpremiPromijeniKopirajBrisiIDatumZaSve()
    {
        var f = Pokreni("nalozi");
        Ui(() => { UpisiNalog(f, "Prvi d.o.o.", "1.234,56"); Klik(f, "btnSpremi"); });
        // The amount typed with a thousands dot and a decimal comma is stored as the numeric
        // 1234.56.
        Assert.Equal("1234.56", Sql("SELECT iznos::text FROM nalozi.stavkenaloga"));
        Assert.Contains("1.234,56", Ui(() => Polje<Label>(f, "lblUkupno").Text));

        Ui(() =>
        {
            var dgv = Polje<DataGridView>(f, "dgv");
            // Selecting the first row loads that order into the editor, so the following btnSpremi
            // updates it.
            dgv.CurrentCell = dgv.Rows[0].Cells[0];
            Polje<TextBox>(f, "nmtbIznos").Text = "100,00";
            Klik(f, "btnSpremi");
        });
        // The window count of 1 shows the order was changed in place, not added.
        Assert.Equal("100.00|1", Sql("SELECT iznos || '|' || count(*) OVER () FROM nalozi.stavkenaloga"));

        // btnSpremiKaoNovi inserts a copy of the current order, which brings the count to 2.
        Ui(() => Klik(f, "btnSpremiKaoNovi"));
        Assert.Equal(2L, Broj("nalozi"));
        // Deletes the current order, which brings the count back to 1.
        Ui(() => Klik(f, "btnBrisiNalog"));
        Assert.Equal(1L, Broj("nalozi"));

        // btnPromijeniDatum asks for confirmation in a message box; this queues the OK.
        OdgovoriPoruku();
        Ui(() => { Polje<MaskedTextBox>(f, "dateZaSve").Text = "24.12.2026"; Klik(f, "btnPromijeniDatum"); });
        // DISTINCT leaves a single value only if every order got the same date.
        Assert.Equal("2026-12-24", Sql("SELECT string_agg(DISTINCT datum::text, ',') FROM nalozi.stavkenaloga"));
        // datum upisan kao DateTime u kulturi s mjesecom na prvom mjestu
        OdgovoriPoruku();
        Ui(() =>
        {
            // The culture is switched only while Date is set and restored before the click, so the
            // stored day and month must not depend on the culture used when the value was set.
            var k = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            Polje<dateMaskedTextBox>(f, "dateZaSve").Date = new DateTime(2026, 12, 5);
            System.Threading.Thread.CurrentThread.CurrentCulture = k;
            Klik(f, "btnPromijeniDatum");
        });
        Assert.Equal("2026-12-05", Sql("SELECT string_agg(DISTINCT datum::text, ',') FROM nalozi.stavkenaloga"));

        OdgovoriPoruku();
        // btnBrisiSve also asks for confirmation, answered by the OK queued just above.
        Ui(() => Klik(f, "btnBrisiSve"));
        Assert.Equal(0L, Broj("nalozi"));
        Ui(() => f.Close());
    }

    /// <summary>
    /// Each case changes one value from those that save successfully elsewhere (IBAN check digits,
    /// the last reference digit, a shortened model); the error must name the field, and nothing may
    /// be saved, through either save button.
    /// </summary>
    [Theory]
    [InlineData("HR1310010051863000160", "HR01", "1236", "IBAN primatelja", "btnSpremiKaoNovi")]
    [InlineData("HR1210010051863000160", "HR01", "1235", "Poziv na broj primatelja", "btnSpremi")]
    [InlineData("HR1210010051863000160", "HR0", "1236", "Poziv na broj primatelja", "btnSpremi")]
    public void PogresanNalogPokazujePorukuINeSpremaSe(string iban, string model, string pnb, string poruka, string gumb)
    {
        var f = Pokreni("pogresni");
        string greska = Ui(() => { UpisiNalog(f, "Drugi d.o.o.", "10,00", iban, model, pnb); Klik(f, gumb); return Polje<Label>(f, "lblGreska").Text; });
        Assert.Contains(poruka, greska);
        Assert.Equal(0L, Broj("pogresni"));
        Ui(() => f.Close());
    }

    [Fact]
    public void IbanPlatiteljaGrupeIRucniUnosPlatitelja()
    {
        var f = Pokreni("platitelj");
        // Two payer IBANs are inserted directly; the first one inserted is expected to be the
        // default.
        int prvi = Convert.ToInt32(Sql("INSERT INTO platitelj.ibanplatitelja (opis, iban, bic) VALUES ('A banka', 'HR1723600001101234565', 'ZABAHR2X') RETURNING ibanplatiteljaid"));
        int iban = Convert.ToInt32(Sql("INSERT INTO platitelj.ibanplatitelja (opis, iban, bic) VALUES ('B banka', 'HR1210010051863000160', 'HNBAHR2X') RETURNING ibanplatiteljaid"));
        int g = Grupa(f);
        // nova grupa dobiva prvi IBAN s popisa, izabrani drugi ostaje na grupi i kod ponovnog otvaranja
        OtvoriGrupu(f, g);
        // A fresh group gets the first IBAN on the list.
        Assert.Equal(prvi, Ui(() => Polje<ComboBox>(f, "comboBoxIbanPlatitelja").SelectedValue));
        // Choosing another IBAN in the combo saves it to the group, as the check after reopening
        // shows.
        Ui(() => Polje<ComboBox>(f, "comboBoxIbanPlatitelja").SelectedValue = iban);
        OtvoriGrupu(f, g);
        Assert.Equal(iban + "|" + iban, Ui(() => Polje<ComboBox>(f, "comboBoxIbanPlatitelja").SelectedValue) + "|" + Sql("SELECT ibanplatiteljaid FROM platitelj.grupanaloga WHERE grupanalogaid=" + g));

        string greska = Ui(() =>
        {
            UpisiNalog(f, "Treći d.o.o.", "5,00");
            // With the manual payer box checked, the payer's name, address and IBAN come from
            // these fields.
            Polje<CheckBox>(f, "checkBoxPlatiteljRucno").Checked = true;
            Polje<TextBox>(f, "mtbNazivPlatitelja").Text = "Ivo Ivić";
            Polje<TextBox>(f, "mtbPlatiteljAdresa").Text = "Ilica 2";
            Polje<TextBox>(f, "mtbPlatiteljMjesto").Text = "Zagreb";
            // This IBAN differs from the one accepted below only in its check digits, so the first
            // save must fail.
            Polje<TextBox>(f, "mtbIBANPlatitelja").Text = "HR1310010051863000160";
            Klik(f, "btnSpremi");
            string g1 = Polje<Label>(f, "lblGreska").Text;
            Polje<TextBox>(f, "mtbIBANPlatitelja").Text = "HR1210010051863000160";
            Klik(f, "btnSpremi");
            // Only the first error is returned; the second save must succeed and write the row
            // checked below.
            return g1;
        });
        Assert.Contains("IBAN platitelja", greska);
        // Every manual payer field is stored on the order, and platiteljrucno is true.
        Assert.Equal("Ivo Ivić|Ilica 2|Zagreb|HR1210010051863000160|true", Sql("SELECT platiteljnaziv||'|'||platiteljadresa||'|'||platiteljmjesto||'|'||ibanplatitelja||'|'||platiteljrucno FROM platitelj.stavkenaloga"));
        Ui(() => f.Close());
    }

    [Fact]
    public void PartnerIzAdresaraPopunjavaPrimatelja()
    {
        var f = Pokreni("partner");
        // The address book opens modally from btnIzaberiIzPartnera; the answer creates a partner,
        // saves it and picks it with btnIzaberi.
        Odgovori<FormAdresarGlavni>(a =>
        {
            Kontrola<Button>(a, "btnNovi").PerformClick();
            Kontrola<TextBox>(a, "txtNaziv").Text = "Šišmiš j.d.o.o.";
            Kontrola<TextBox>(a, "txtUlica").Text = "Đure Đakovića";
            Kontrola<TextBox>(a, "txtBroj").Text = "7";
            Kontrola<TextBox>(a, "txtMjesto").Text = "Osijek";
            Kontrola<TextBox>(a, "txtDrzava").Text = "SI";
            Kontrola<TextBox>(a, "txtIban").Text = "HR1723600001101234565";
            Kontrola<Button>(a, "btnSpremi").PerformClick();
            Kontrola<Button>(a, "btnIzaberi").PerformClick();
        });
        string polja = Ui(() =>
        {
            // A new order is started first, so the partner's data fills an empty order.
            Klik(f, "btnNoviNalog");
            Klik(f, "btnIzaberiIzPartnera");
            return string.Join("|", Polje<TextBox>(f, "mtbNazivPrimatelja").Text, Polje<TextBox>(f, "mtbPrimateljAdresa").Text,
                Polje<TextBox>(f, "mtbPrimateljMjesto").Text, Polje<ComboBox>(f, "comboDrzava").SelectedValue, Polje<TextBox>(f, "mtbIBAN").Text,
                Polje<Label>(f, "lblPartner").Text.Contains("Šišmiš"));
        });
        // The address joins the street and the house number with a space, and the partner's
        // country code is selected in comboDrzava.
        Assert.Equal("Šišmiš j.d.o.o.|Đure Đakovića 7|Osijek|SI|HR1723600001101234565|True", polja);

        // The second time the address book is closed without a choice, and the recipient from
        // before must stay.
        Odgovori<FormAdresarGlavni>(a => a.Close());
        Ui(() => Klik(f, "btnIzaberiIzPartnera"));
        Assert.Equal("Šišmiš j.d.o.o.", Ui(() => Polje<TextBox>(f, "mtbNazivPrimatelja").Text));
        Ui(() => f.Close());
    }

    [Fact]
    public void PredlosciSpremanjeNoviNalogIUredivanje()
    {
        // maticni_virmani.predlosci does not depend on the test's schema, so it is cleared; the
        // final count then covers only this test.
        Sql("DELETE FROM maticni_virmani.predlosci");
        var f = Pokreni("predlosci");
        Ui(() =>
        {
            // With no templates the click must pass without an exception or a dialog left open,
            // either of which Ui would report.
            Klik(f, "btnNoviNalogIzPredloska"); // nema predložaka
            UpisiNalog(f, "Najmodavac d.o.o.", "500,00");
            Klik(f, "btnSpremiPredlozak");
            Polje<TextBox>(f, "mtbNazivPredloska").Text = "Najam";
            // The second click, made after a name is entered, saves the template row looked up
            // below.
            Klik(f, "btnSpremiPredlozak");
        });
        int id = Convert.ToInt32(Sql("SELECT predlosciid FROM maticni_virmani.predlosci WHERE naziv='Najam' AND primateljnaziv='Najmodavac d.o.o.'"));

        string primatelj = Ui(() =>
        {
            Klik(f, "btnNoviNalog");
            Polje<ComboBox>(f, "comboBoxPredlosci").SelectedValue = id;
            // A new order from the selected template copies its recipient and its amount.
            Klik(f, "btnNoviNalogIzPredloska");
            return Polje<TextBox>(f, "mtbNazivPrimatelja").Text + "|" + Polje<TextBox>(f, "nmtbIznos").Text.Trim();
        });
        Assert.Equal("Najmodavac d.o.o.|500,00", primatelj);

        // prozor predložaka: ulazak u red, promjena, spremanje, brisanje
        Odgovori<GrupaNaloga>(g => { g.grupanalogaid = Grupa(f); g.DialogResult = DialogResult.Yes; });
        string iznos = null;
        // The condition matches only modal forms, so the main formRendaLix, which is not modal, is
        // never picked.
        Odgovori(p => p is formRendaLix, p =>
        {
            var dgv = Polje<DataGridView>(p, "dgv");
            // Entering a row loads that template into the editor, so btnSpremi updates it.
            dgv.CurrentCell = dgv.Rows[0].Cells[1];
            Polje<TextBox>(p, "nmtbIznos").Text = "600,00";
            Klik((Form)p, "btnSpremi");
            // The amount is read inside the handler because the template is deleted right after.
            iznos = Sql("SELECT iznos::text FROM maticni_virmani.predlosci").ToString();
            Klik((Form)p, "btnBrisiNalog");
            p.Close();
        });
        // The click returns only after the editor closes with p.Close.
        Ui(() => Klik(f, "btnUrediPredloske"));
        Assert.Equal("600.00", iznos);
        Assert.Equal(0L, Sql("SELECT count(*) FROM maticni_virmani.predlosci"));
        Ui(() => f.Close());
    }

    [Fact]
    public void NalogIzKnjigeUlaznihRacuna()
    {
        var f = Pokreni("ufe");
        string mapa = Path.Combine(Home, "ufe");
        Directory.CreateDirectory(mapa);
        // A semicolon CSV with a header; the number field "2026/    15" holds the year and the
        // padded number. The expected amount is potrazuje minus duguje: 1.500,00 − 250,50 =
        // 1.249,50.
        File.WriteAllText(Path.Combine(mapa, "ufa.csv"), "ufabr;brrac;ime;potrazuje;duguje;ziro\n2026/    15;R-77/1;Dobavljač d.o.o.;1.500,00;250,50;HR1723600001101234565\n");
        // The mapadonosa setting tells the form which folder holds ufa.csv.
        PostavkaVirmana("ufe", "mapadonosa", mapa);
        // The setting goes straight into the table, so the group is reopened before the lookup.
        OtvoriGrupu(f, Grupa(f));

        string polja = Ui(() =>
        {
            Polje<TextBox>(f, "nmtbGodina").Text = "2026";
            Polje<TextBox>(f, "nmtbBroj").Text = "15";
            Klik(f, "btnNoviIzUfe");
            return string.Join("|", Polje<TextBox>(f, "mtbNazivPrimatelja").Text, Polje<TextBox>(f, "nmtbIznos").Text,
                Polje<TextBox>(f, "mtbIBAN").Text, Polje<TextBox>(f, "mtbModelPrimatelja").Text + Polje<TextBox>(f, "mtbPnbPrimatelja").Text,
                Polje<TextBox>(f, "mtbPnbPlatitelja").Text);
        });
        // The recipient reference is HR00 followed by the invoice number brrac, and the payer
        // reference is the number and the year joined as 15-2026.
        Assert.Equal("Dobavljač d.o.o.|1.249,50|HR1723600001101234565|HR00R-77/1|15-2026", polja);

        // No line has number 16, so the message is shown instead of filling the order.
        string greska = Ui(() => { Polje<TextBox>(f, "nmtbBroj").Text = "16"; Klik(f, "btnNoviIzUfe"); return Polje<Label>(f, "lblGreska").Text; });
        Assert.Equal("Nema podataka za upisani broj!", greska);

        // mapa UF-a bez ufa.csv
        File.Delete(Path.Combine(mapa, "ufa.csv"));
        // Even with the file missing, the lookup shows the same message instead of failing.
        OtvoriGrupu(f, Grupa(f));
        Assert.Equal("Nema podataka za upisani broj!", Ui(() => { Klik(f, "btnNoviIzUfe"); return Polje<Label>(f, "lblGreska").Text; }));
        Ui(() => f.Close());
    }
}
