/*
 * Printing tests: with checkUPdf set, the print buttons write a PDF, and Okolina.Pdf turns the
 * newest one into text with pdftotext. The tests check the content of the order overview, the
 * layout of HUB-3 forms three to a page, including the start and gap offsets measured from word
 * boxes, and page breaks in Printaj.posaljiTablicuNaIspis. The last test calls
 * printer.pd_PrintPage directly, first to build the whole PDF, then once per page the way a
 * PrintPage handler would.
 */
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using RendaLix;
using Xunit;
using static Okolina;

// pregled naloga, HUB-3 obrasci, Printaj.posaljiTablicuNaIspis i prijelom stranica
public class IspisTest
{
    [Fact]
    public void PregledNalogaUPdf()
    {
        // The group name is given here because the overview title must include it.
        var f = Pokreni("pregled", "Plaće prosinac");
        string tekst = Ui(() =>
        {
            UpisiNalog(f, "Prvi d.o.o.", "1.234,56"); Klik(f, "btnSpremi");
            UpisiNalog(f, "Drugi d.o.o.", "10,00");
            // Only the second order changes its purpose code, which the overview must report on
            // its own line.
            Polje<ComboBox>(f, "comboBoxSifraNamjene").SelectedValue = "SALA";
            Klik(f, "btnSpremi");
            Polje<CheckBox>(f, "checkUPdf").Checked = true;
            Klik(f, "btnIspisiPregled");
            return Pdf();
        });
        Assert.Contains("Nalozi Plaće prosinac", tekst);
        Assert.Matches(@"Iznos\s+Opis", tekst);
        // -layout output keeps the amount, the currency label, the description and the model on
        // one line.
        Assert.Matches(@"1\.234,56\s+HRK\s+Plaćanje računa\s+HR99", tekst);
        Assert.Matches(@"Drugi d\.o\.o\., Vukovarska 5, Split, HR\s+HR1210010051863000160\s+HR01 1236", tekst);
        Assert.Contains("Šifra namjene: SALA", tekst);
        // 1.234,56 + 10,00 = 1.244,56.
        Assert.Matches(@"Ukupno:\s+1\.244,56", tekst);
        Ui(() => f.Close());
    }

    /// <summary>
    /// Takes the yMin of every word that starts with "==" (the amount fields) from the -bbox
    /// output, in document order, rounded to whole points; bbox numbers use a dot, so they are
    /// parsed with the invariant culture.
    /// </summary>
    static double[] VisineIznosa(string bbox) =>
        Regex.Matches(bbox, "yMin=\"([0-9.]+)\"[^>]*>==").Cast<Match>().Select(m => Math.Round(double.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture))).ToArray();

    [Fact]
    public void ObrasciHub3TriPoStraniciSPomacima()
    {
        var f = Pokreni("hub");
        IbanPlatitelja(f, "hub");
        string tekst = Ui(() =>
        {
            // Four forms at three per page make two pages, and pdftotext ends each page with a
            // form feed, which is why exactly two are expected.
            foreach (var i in new[] { "1.234,56", "2,00", "3,00", "4,00" }) { UpisiNalog(f, "Primatelj " + i, i, datum: "24.12.2026"); Klik(f, "btnSpremi"); }
            Polje<CheckBox>(f, "checkUPdf").Checked = true;
            Klik(f, "btnIspisiObrazac");
            return Pdf();
        });
        Assert.Equal(2, tekst.Count(c => c == '\f'));
        Assert.Contains("==1.234,56", tekst);
        Assert.Contains("Moja tvrtka d.o.o.", tekst);
        Assert.Contains("HR1723600001101234565", tekst);
        Assert.Contains("HR011236", tekst);
        Assert.Contains("24.12.2026", tekst);
        // This print uses no offsets and gives the baseline positions for the comparison below.
        var bez = Ui(() => { Klik(f, "btnIspisiObrazac"); return VisineIznosa(Pdf("-bbox")); });

        // The settings go straight into the schema's maticni table, and the next print reads them.
        PostavkaVirmana("hub", "pocetakispisa", "50");
        PostavkaVirmana("hub", "razmakispisa", "20");
        var s = Ui(() => { Klik(f, "btnIspisiObrazac"); return VisineIznosa(Pdf("-bbox")); });
        // dva iznosa po nalogu; drugi nalog 285 točaka niže, s razmakom još 20
        Assert.Equal(285, bez[2] - bez[0]);
        // A start of 50 moves the first form down 50 points, and each later form moves 285 + 20 =
        // 305 further: baseline plus 50, 355 and 660.
        Assert.Equal(new[] { bez[0] + 50, bez[0] + 50 + 305, bez[0] + 50 + 610 }, new[] { s[0], s[2], s[4] });
        Ui(() => f.Close());
    }

    [Fact]
    public void TablicaSeLomiNaStraniceSaZaglavljemIZbrojem()
    {
        Postavke("tablica");
        var t = new DataTable();
        t.Columns.Add("Naziv");
        t.Columns.Add("Iznos", typeof(decimal));
        // 80 rows of 1.5 make the expected total of 120.
        for (int i = 1; i <= 80; i++) t.Rows.Add("Stavka " + i, 1.5m);
        Uvijek.printer.PrintajPDF = true;
        // de-DE is set inside the Ui call, so amounts print with a decimal comma; Ui also carries
        // this culture into later calls.
        string tekst = Ui(() => { System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE"); Printaj.posaljiTablicuNaIspis(t, "Popis stavki", new[] { "Iznos" }, new[] { "Iznos" }); return Pdf(); });

        // The split leaves an empty piece after the last form feed, so blank pieces are removed.
        var stranice = tekst.Split('\f').Where(s => s.Trim() != "").ToArray();
        Assert.True(stranice.Length >= 2);
        // Every page must repeat the title and the column header.
        Assert.All(stranice, s => Assert.Matches(@"Popis stavki[\s\S]*Naziv\s+Iznos", s));
        Assert.Equal(80, Regex.Matches(tekst, @"Stavka \d+\s+1,50").Count);
        // The total is checked only on the last page.
        Assert.Matches(@"Ukupno:\s+120,00", stranice.Last());
    }

    [Fact]
    public void PrinterIspisujeStranicuPoDogadajuKaoPdf()
    {
        Postavke("printer");
        PdfSharp.Internal.NativeMethods.FontDirectory = "/usr/share/fonts/";
        // 80 single-cell rows, enough to run over more than one page.
        var redovi = Enumerable.Range(1, 80).Select(i => new[] { new Uvijek.printer.pisistring("Red " + i, 100, false, false, false, 0f, false, false, "") }).ToArray();
        // A factory, so each run starts from a fresh document and fresh counters.
        Func<Uvijek.printer.printerOpcije> opcije = () => new Uvijek.printer.printerOpcije
        {
            documentPDF = new PdfSharp.Pdf.PdfDocument(), font = "DejaVu Sans", velicinaFonta = 11f, lijevaMargina = 22, gornjaMargina = 22, brojStranice = 1,
            naslov = "Naslov", stringZaPrintanje1 = redovi, zaglavlje = new Uvijek.printer.pisistring[0][],
            pdfFontOptions = new PdfSharp.Drawing.XPdfFontOptions(PdfSharp.Pdf.PdfFontEncoding.Unicode)
        };
        // Called with null arguments, it returns options whose document already holds every page.
        var pdf = Uvijek.printer.pd_PrintPage(null, null, opcije());

        var po = opcije();
        int stranica = 0;
        // A bitmap's Graphics stands in for the printer surface.
        using (var bmp = new System.Drawing.Bitmap(100, 100))
        using (var g = System.Drawing.Graphics.FromImage(bmp))
            do
            {
                // Each call prints one page and returns options with hasMorePages and the row
                // counter; the limit of 10 stops the loop if hasMorePages never clears.
                po = Uvijek.printer.pd_PrintPage(null, new System.Drawing.Printing.PrintPageEventArgs(g, new System.Drawing.Rectangle(0, 0, 787, 1070), new System.Drawing.Rectangle(0, 0, 827, 1169), null), po);
                stranica++;
            } while (po.hasMorePages && stranica < 10);
        Assert.True(pdf.documentPDF.PageCount > 1);
        // The number of page events must match the page count of the PDF built in one go.
        Assert.Equal(pdf.documentPDF.PageCount, stranica);
        // After the last page redniBroj is 80, so every row was printed.
        Assert.Equal(80, po.redniBroj);
    }
}
