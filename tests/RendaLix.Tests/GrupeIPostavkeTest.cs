/*
 * UI tests for order groups and payment settings drive formRendaLix and its dialogs on the single
 * UI thread from Okolina. The answer for a modal dialog is queued with Odgovori before the click
 * that opens it; the timer then runs that answer while the click waits inside ShowDialog. The
 * tests read results from private fields by reflection and check rows with Sql. One test creates a
 * batch group, switches to it and back again; the other fills PostavkeVirmani, covering a rejected
 * number and a new payer IBAN.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using RendaLix;
using Uvijek;
using Xunit;
using static Okolina;

// grupe naloga i Postavke virmana
public class GrupeIPostavkeTest
{
    [Fact]
    public void NovaBatchGrupaIPromjenaGrupeNaloga()
    {
        // Pokreni creates the group "Prva grupa" and opens the main form with it.
        var f = Pokreni("grupe", "Prva grupa");
        int prva = Grupa(f);
        // One order is saved in the first group, so switching back to it must show one row.
        Ui(() => { UpisiNalog(f, "Prvi d.o.o.", "1,00"); Klik(f, "btnSpremi"); });

        // This answer waits in the queue and runs only when btnPromjeniGrupu below shows
        // GrupaNaloga modally.
        Odgovori<GrupaNaloga>(g =>
        {
            Kontrola<TextBox>(g, "mtbNaziv").Text = "Batch grupa";
            Kontrola<CheckBox>(g, "checkBoxBatchBooking").Checked = true;
            Kontrola<ComboBox>(g, "comboBoxKategorijaNamjene").SelectedValue = "SUPP";
            Kontrola<ComboBox>(g, "comboBoxSifraNamjene").SelectedValue = "GDSV";
            Kontrola<TextBox>(g, "mtbModelPrimatelja").Text = "HR01";
            Kontrola<TextBox>(g, "mtbPnbPrimatelja").Text = "777-2";
            // btnNovaGrupa creates the group with these batch and default purpose values and makes
            // it the form's group.
            Kontrola<Button>(g, "btnNovaGrupa").PerformClick();
        });
        string nalog = Ui(() =>
        {
            Klik(f, "btnPromjeniGrupu");
            Klik(f, "btnNoviNalog");
            // The values are joined into one string, so a single assertion covers row count,
            // whether the category is enabled, and the values the new order takes from the group.
            return string.Join("|", Polje<DataGridView>(f, "dgv").Rows.Count, Polje<ComboBox>(f, "comboBoxKategorijaNamjene").Enabled,
                Polje<ComboBox>(f, "comboBoxKategorijaNamjene").SelectedValue, Polje<ComboBox>(f, "comboBoxSifraNamjene").SelectedValue,
                Polje<TextBox>(f, "mtbModelPrimatelja").Text, Polje<TextBox>(f, "mtbPnbPrimatelja").Text);
        });
        // The new group has no orders, the category combo is disabled for a batch group, and the
        // new order copies the group's purpose, model and reference.
        Assert.Equal("0|False|SUPP|GDSV|HR01|777-2", nalog);
        // Grupa(f) now returns the new group's id, which confirms that the form switched groups.
        Assert.Equal("Batch grupa|true", Sql("SELECT naziv||'|'||batchbooking FROM grupe.grupanaloga WHERE grupanalogaid=" + Grupa(f)));

        // natrag na prvu grupu izborom iz popisa
        Odgovori<GrupaNaloga>(g =>
        {
            var dgv = Kontrola<DataGridView>(g, "dgv");
            // The row is found by the hidden __grupanalogaid column, so the order of rows in the
            // list does not matter.
            dgv.CurrentCell = dgv.Rows.Cast<DataGridViewRow>().Single(r => (int)r.Cells["__grupanalogaid"].Value == prva).Cells[0];
            Kontrola<Button>(g, "btnIzaberi").PerformClick();
        });
        string grupa = Ui(() => { Klik(f, "btnPromjeniGrupu"); return Polje<TextBox>(f, "mtbNazivGrupeNaloga").Text.Trim() + "|" + Polje<DataGridView>(f, "dgv").Rows.Count + "|" + Polje<ComboBox>(f, "comboBoxKategorijaNamjene").Enabled; });
        // Back in the first group: its name, its single order, and an enabled category combo
        // because that group is not batch.
        Assert.Equal("Prva grupa|1|True", grupa);

        // btnPromjenaBaze closes the dialog so that ShowDialog returns Retry, which the next line
        // checks.
        Odgovori<GrupaNaloga>(g => Kontrola<Button>(g, "btnPromjenaBaze").PerformClick());
        Assert.Equal(DialogResult.Retry, Ui(() => new GrupaNaloga(true).ShowDialog()));
        Ui(() => f.Close());
    }

    [Fact]
    public void PostavkeVirmanaMapeIspisIIbanPlatitelja()
    {
        var f = Pokreni("postavkev");
        // The handler runs on the UI thread during ShowDialog, so the result is stored here and
        // asserted after the menu click returns.
        string odbijeno = null;
        Odgovori<PostavkeVirmani>(p =>
        {
            Kontrola<TextBox>(p, "mtbMapaDatoteka").Text = "/tmp/sepa";
            Kontrola<TextBox>(p, "mtbMapaDonosa").Text = "/tmp/ufe";
            // ispis čita 12.5 kao 125 (de-DE): odbija se; negativni pomak se prima
            Kontrola<TextBox>(p, "mtbPocetakIspisa").Text = "12.5";
            // The comma form "2,5" is accepted as it stands and is stored as typed, as the
            // settings check below shows.
            Kontrola<TextBox>(p, "mtbRazmakIspisa").Text = "2,5";
            Kontrola<Button>(p, "btnSpremi").PerformClick();
            // The expected value is the message alone, so the folder setting added nothing: the
            // rejected click saved nothing.
            odbijeno = Kontrola<Label>(p, "lblGreska").Text + PostavkeVirmani.vratiPostavku("mapadatoteka");
            // A negative start is accepted, so the second click saves all four settings.
            Kontrola<TextBox>(p, "mtbPocetakIspisa").Text = "-4";
            Kontrola<Button>(p, "btnSpremi").PerformClick();
            Kontrola<Button>(p, "btnNoviIban").PerformClick();
            Kontrola<TextBox>(p, "mtbOpis").Text = "Zaba";
            Kontrola<TextBox>(p, "mtbIBAN").Text = "HR1723600001101234565";
            Kontrola<TextBox>(p, "mtbBIC").Text = "ZABAHR2X";
            Kontrola<Button>(p, "btnSpremiIban").PerformClick();
            p.Close();
        });
        // The menu item opens PostavkeVirmani modally; the queued handler fills and closes it
        // before PerformClick returns.
        Ui(() => Polje<ToolStripMenuItem>(f, "postavkeVirmanaToolStripMenuItem").PerformClick());

        Assert.Equal("Početak i razmak ispisa moraju biti brojevi!", odbijeno);
        // Settings come back as the text that was typed, including the comma in "2,5".
        Assert.Equal("/tmp/sepa|/tmp/ufe|-4|2,5", string.Join("|", new[] { "mapadatoteka", "mapadonosa", "pocetakispisa", "razmakispisa" }.Select(PostavkeVirmani.vratiPostavku)));
        Assert.Equal("ZABAHR2X", Sql("SELECT bic FROM postavkev.ibanplatitelja WHERE iban='HR1723600001101234565'"));
        // The group is reopened so the IBAN combo reloads from ibanplatitelja.
        OtvoriGrupu(f, Grupa(f));
        // Each combo item's display text starts with the IBAN, followed by its description.
        Assert.Contains("HR1723600001101234565 Zaba", Ui(() => ((DataTable)Polje<ComboBox>(f, "comboBoxIbanPlatitelja").DataSource).Rows.Cast<DataRow>().Select(r => r["naziv"].ToString())));
        Ui(() => f.Close());
    }
}
