/*
 * Prints report and virmani pages either through a Windows Forms PrintDocument or into a PdfSharp
 * document that is saved under a folder on the desktop and then opened. A4 copies its arguments
 * into static fields and into a Uvijek.printer.printerOpcije object (po), then either hooks a page
 * event handler and calls Print, or calls the page drawing code directly for PDF. The page
 * handlers read and update po and tablica, so A4 must set them before any page is drawn.
 * posaljiTablicuNaIspis turns a DataTable into printable rows plus a header and hands them to A4.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using PdfSharp.Drawing.Layout;  

using System.Diagnostics;

namespace RendaLix
{
    internal class Printaj
    {
        /// <summary>
        /// Margins shared by all layouts; A4 copies them into po for each copy, while
        /// pd_PrintVirmani overrides po.lijevaMargina with 12.
        /// </summary>
        static double lijevaMargina = 22, gornjaMargina = 22;
        static float velicinaFonta = 9f;
        /// <summary>
        /// Reset to 1 by A4 for every copy and passed to the page code through po.
        /// </summary>
        static int brojStranice = 0;
        /// <summary>
        /// Index of the next row to print; A4 resets it to 0 for each copy, and pd_PrintVirmani
        /// advances po.redniBroj once per printed row of tablica.
        /// </summary>
        static int redniBroj = 0;
        static bool zaglavljeRacun = false;
        static string naslov, naslovDodatni;
        static Uvijek.printer.pisistring[][] zaglavlje;
        static Uvijek.printer.pisistring[][] tekstposlije;
        static Uvijek.printer.pisistring[][] stringZaPrintanje1;
        static XFont printFont;
        static PdfSharp.Pdf.PdfDocument documentPDF;
        static PdfSharp.Drawing.XGraphics gfx;
        /// <summary>
        /// Set by pd_PrintVirmani after each page: true while tablica still has rows left, which
        /// either drives ev.HasMorePages or a further PDF page.
        /// </summary>
        static bool hasMorePages = false;
        static bool landscape = false;
        public static string font;
        /// <summary>
        /// Unicode encoding with default embedding, used when pd_PrintVirmani creates the first
        /// size 11 font of each page.
        /// </summary>
        static XPdfFontOptions pdfFontOptions = new XPdfFontOptions(PdfSharp.Pdf.PdfFontEncoding.Unicode, PdfFontEmbedding.Default);
        static PdfSharp.Pdf.PdfPage pagePDF;
        /// <summary>
        /// Rebuilt by A4 for every copy; pd_PrintPage1 replaces it with the object returned by
        /// Uvijek.printer.pd_PrintPage so page state carries from one event to the next.
        /// </summary>
        static Uvijek.printer.printerOpcije po;
        /// <summary>
        /// Assigned only in the "virmani" case of A4; pd_PrintVirmani reads rows from it.
        /// </summary>
        static DataTable tablica;

        /// <summary>
        /// koji picks the layout case-insensitively, "a4" or "virmani"; any other value attaches no
        /// drawing code. The whole print is repeated primjeraka times, each pass rebuilding the
        /// static state and po from the same arguments.
        /// </summary>
        public static void A4(string koji, Uvijek.printer.pisistring[][] string1, string _naslov, Uvijek.printer.pisistring[][] _zaglavlje, string _naslovDodatni = null, Uvijek.printer.pisistring[][] _tekstposlije = null, float _velicinafonta = 9, bool _zaglavljeRacun = false, bool _landscape = false, int primjeraka = 1, DataTable tt = null)
        {
            //Fixanje fontova za pdf na linux-u
            if (Uvijek.xx.Mono())  PdfSharp.Internal.NativeMethods.FontDirectory = "/usr/share/fonts/";


            // Every PDF copy would be saved to the same path, so only one is made.
            if (Uvijek.printer.PrintajPDF) primjeraka = 1;

            PrintDialog printDialog1 = null;
            bool nastavi = true;
            if (Uvijek.printer.PrintDialog)
            {
                printDialog1 = new PrintDialog();
                // Cancelling the dialog skips all copies; the flags at the end are still reset.
                if (printDialog1.ShowDialog() != DialogResult.OK) nastavi = false;
            }

            if (nastavi)
            {
                for (int brojac = 1; brojac <= primjeraka; brojac++)
                {
                    // Read for each copy, so a changed setting takes effect between copies.
                    font = Uvijek.Postavke.vratiPostavku("Opci", "fontzaracun");

                    stringZaPrintanje1 = string1;
                    naslov = _naslov;
                    naslovDodatni = _naslovDodatni;
                    tekstposlije = _tekstposlije;
                    zaglavlje = _zaglavlje;
                    velicinaFonta = _velicinafonta;
                    zaglavljeRacun = _zaglavljeRacun;
                    landscape = _landscape;

                    brojStranice = 1;
                    redniBroj = 0;

                    PrintDocument pd = null;
                    if (!Uvijek.printer.PrintajPDF)
                    {
                        pd = new PrintDocument();
                        pd.PrintController = new StandardPrintController();
                        if (Uvijek.printer.PrintDialog) pd.PrinterSettings = printDialog1.PrinterSettings;
                    }
                    //PDF
                    documentPDF = new PdfSharp.Pdf.PdfDocument();


                    // Bundles the current static state into one object that the shared page code
                    // can read and return updated.
                    po = new Uvijek.printer.printerOpcije();
                    po.brojStranice = brojStranice;
                    po.documentPDF = documentPDF;
                    po.font = font;
                    po.gfx = gfx;
                    po.gornjaMargina = gornjaMargina;
                    po.hasMorePages = hasMorePages;
                    po.landscape = landscape;
                    po.lijevaMargina = lijevaMargina;
                    po.naslov = naslov;
                    po.naslovDodatni = naslovDodatni;
                    po.pagePDF = pagePDF;
                    po.pdfFontOptions = pdfFontOptions;
                    po.printFont = printFont;
                    po.redniBroj = redniBroj;
                    po.stringZaPrintanje1 = stringZaPrintanje1;
                    po.tekstposlije = tekstposlije;
                    po.velicinaFonta = velicinaFonta;
                    po.zaglavlje = zaglavlje;
                    po.zaglavljeRacun = zaglavljeRacun;
                    po.zaglavljeDokumenta = true;

                    // Builds a 40 character file name from the title: padded with '-' or cut to
                    // 40, then spaces, ':' and '/' become '-'. For example "Racun 5/24" becomes
                    // "Racun-5-24" followed by 30 dashes. _naslov must not be null.
                    string ime = _naslov.PadRight(40, '-').Substring(0, 40).Replace(" ", "-").Replace(":", "-").Replace("/", "-");

                    switch (koji.ToLower())
                    {
                        case "a4":
                            //aktiviraj event za standard
                            if (!Uvijek.printer.PrintajPDF)
                                pd.PrintPage += new PrintPageEventHandler(pd_PrintPage1);
                            else Uvijek.printer.pd_PrintPage(null, null, po);
                            break;

                        case "virmani":
                            //aktiviraj event za virmane
                            tablica = tt; //ovdje postavimo dt koji se koristi u virmanima
                            if (!Uvijek.printer.PrintajPDF)
                                pd.PrintPage += new PrintPageEventHandler(pd_PrintVirmani1);
                            else pd_PrintVirmani(); //tek ovdje se printa, ne radi kroz petlju u eventu zbog pdf konverzije
                            break;
                        default:
                            break;
                    }


                    if (!Uvijek.printer.PrintajPDF)
                    {
                        // Only the printer path applies landscape here; for PDF the flag reaches
                        // the page code through po.landscape.
                        if (_landscape) pd.DefaultPageSettings.Landscape = true;
                        pd.Print();
                    }
                    else
                    {
                        // The output folder on the desktop is created when missing;
                        // Uvijek.xx.dir() supplies the path separator.
                        if (!Directory.Exists(
                            Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + Uvijek.xx.dir() + "Eureka-pdf_dokumenti"))
                            Directory.CreateDirectory(
                                Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + Uvijek.xx.dir() + "Eureka-pdf_dokumenti");
                        ime = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + Uvijek.xx.dir() + "Eureka-pdf_dokumenti" + Uvijek.xx.dir() + ime + ".pdf";
                        try
                        {
                            // Saving replaces an existing file of the same name; if that fails,
                            // for example while the file is open elsewhere, the message below is
                            // shown. The file is then opened with xdg-open under Mono, otherwise
                            // through the shell.
                            documentPDF.Save(ime);
                            if (Uvijek.xx.Mono()) Process.Start("xdg-open", "\"" + ime + "\""); else Process.Start(ime);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Greška kod kreiranja pdf datoteke! \nProvjerite da pdf datoteka s istim imenom nije već otvorena. ");
                        }
                    }


                }
            }

            //rezet postavki- da se dijalog ne pojavljuje svaki put
            Uvijek.printer.PrintajPDF = false;
            // Both flags are cleared after every call, even after a cancelled dialog, so the next
            // call prints directly without a dialog unless they are set again.
            Uvijek.printer.PrintDialog = false;
        }

        /// <summary>
        /// Printer event handler for the "a4" layout; keeping the returned po lets page number and
        /// row position carry into the next PrintPage event.
        /// </summary>
        static void pd_PrintPage1(object sender, PrintPageEventArgs ev)
        {
            po = Uvijek.printer.pd_PrintPage(sender, ev,po);

            ev.HasMorePages = po.hasMorePages;
        }



        /// <summary>
        /// Does nothing for a table with no rows. desno and zbrojiti are passed to the row and
        /// header builders, and the report is printed at font size 11.
        /// </summary>
        public static void posaljiTablicuNaIspis(DataTable tablica, string naslov1, string[] desno, string[] zbrojiti = null, bool landscape = false)
        {
            if (tablica.Rows.Count > 0)
            {
                var stranica1 = new List<Uvijek.printer.pisistring[]>();

                //konverzija u string
                DataTable dt = Uvijek.printer.pretvoriTablicuUString(tablica);

                stranica1 = Uvijek.printer.kreirajStavkeZaIspis(dt, stranica1, 2, 2, 2, desno, zbrojiti);

                var naslovStranice = new List<Uvijek.printer.pisistring[]>();
                naslovStranice.Add(Uvijek.printer.kreirajZaglavljeIzvjestaja(dt, desno).ToArray());

                A4("a4", stranica1.ToArray(), naslov1, naslovStranice.ToArray(), null, null, 11.0f, false, landscape);
            }
        }

        static void pd_PrintVirmani1(object sender, PrintPageEventArgs ev)
        {
            pd_PrintVirmani(sender, ev);
            ev.HasMorePages = po.hasMorePages;
        }

        /// <summary>
        /// Draws up to three virmani forms from tablica, starting at po.redniBroj, onto one new
        /// page. A PDF page is added to po.documentPDF in both modes, but in printer mode drawing
        /// goes to the event's Graphics instead.
        /// </summary>
        static void pd_PrintVirmani(object sender = null, PrintPageEventArgs ev = null)
        {
            po.pagePDF = po.documentPDF.AddPage();

            if (Uvijek.printer.PrintajPDF)
                po.gfx = PdfSharp.Drawing.XGraphics.FromPdfPage(po.pagePDF);
            else
            {
                // Point units make the printer coordinates match the PDF coordinates used below.
                ev.Graphics.PageUnit = GraphicsUnit.Point;
                po.gfx = XGraphics.FromGraphics(ev.Graphics, new XSize());
            }

            po.lijevaMargina = 12;

            //argumenti za razmak s gornje margine
            double razmak = 0.00;
            string ra = PostavkeVirmani.vratiPostavku("pocetakispisa").Trim();
            if (ra != "") razmak = Convert.ToDouble(ra);

            //ispis virmana 3 po stranici
            double visina = 10 + razmak;
            double visina1 = visina;
            int tab = 0;
            po.printFont = new XFont(po.font, 11, XFontStyleEx.Regular, po.pdfFontOptions);
            // The payer IBAN is looked up once per page via two queries: the grupanaloga row of
            // the first table row's __grupanalogaid gives ibanplatiteljaid, which gives the IBAN.
            // An empty tablica would fail here.
            string ibanPlatitelja = (Uvijek.Baze.npgsqlScalar("SELECT iban FROM " + Uvijek.Baze.imeshemeVIRMANI + ".ibanplatitelja WHERE ibanplatiteljaid=" +
                Uvijek.Baze.npgsqlScalar("select ibanplatiteljaid FROM " + Uvijek.Baze.imeshemeVIRMANI + ".grupanaloga WHERE grupanalogaid=" +
                tablica.Rows[0]["__grupanalogaid"].ToString(), Uvijek.Postavke.UcitajConnectionString(Uvijek.Baze.imebazeVIRMANI, null, null), true, null, true).ToString(),
                Uvijek.Postavke.UcitajConnectionString(Uvijek.Baze.imebazeVIRMANI, null, null), true, null, true)).ToString();

            // Stops after three forms or when the rows run out; for 7 rows the pages hold 3, 3 and
            // 1 forms.
            while (tab < 3 & po.redniBroj < tablica.Rows.Count)
            {
                var k = tablica.Rows[po.redniBroj];
                po.printFont = new XFont(po.font, 11);
                po.gfx.DrawString(k["__valuta"].ToString(),  po.printFont , XBrushes.Black, 209, visina1, new XStringFormat());
                // Iznos must be a non-null decimal; a zero amount leaves both amount fields blank.
                decimal iz = (decimal)k["Iznos"];
                if (iz!=0)
                {
                    po.gfx.DrawString(Uvijek.Tekst.vratiTekst("==" + Uvijek.Tekst.prikBroj(iz, 18, 2).Trim(), 23, true, ' '), po.printFont, XBrushes.Black, 300, visina1, new XStringFormat());
                    po.gfx.DrawString(Uvijek.Tekst.vratiTekst("==" + Uvijek.Tekst.prikBroj(iz, 18, 2).Trim(), 23, true, ' '), po.printFont, XBrushes.Black, 460, visina1, new XStringFormat());
                }

                string a = ibanPlatitelja;
                // When the row is marked __platiteljrucno, its own payer IBAN replaces the one
                // from the database.
                if ((bool) k["__platiteljrucno"]) a = k["__ibanplatitelja"].ToString();
                po.gfx.DrawString(a, po.printFont, XBrushes.Black, 209, visina1 + 17, new XStringFormat());
                po.gfx.DrawString(a, po.printFont, XBrushes.Black, 427, visina1 + 17, new XStringFormat());

                po.gfx.DrawString(k["__modelplatitelja"].ToString(), po.printFont, XBrushes.Black, 142, visina1 + 43, new XStringFormat());
                po.gfx.DrawString(k["__pnbplatitelja"].ToString(), po.printFont, XBrushes.Black, 206, visina1 + 43, new XStringFormat());
                po.gfx.DrawString(k["__modelplatitelja"].ToString() + k["__pnbplatitelja"].ToString(), new XFont(po.font,10), XBrushes.Black, 427, visina1 + 43, new XStringFormat());
                

                po.gfx.DrawString(k["IBAN"].ToString(), po.printFont, XBrushes.Black, 215, visina1 + 58, new XStringFormat());
                po.gfx.DrawString(k["IBAN"].ToString(), po.printFont, XBrushes.Black, 427, visina1 + 58, new XStringFormat());
                po.gfx.DrawString(k["__modelprimatelja"].ToString(), po.printFont, XBrushes.Black, 142, visina1 + 84, new XStringFormat());
                po.gfx.DrawString(k["__pnbprimatelja"].ToString(), po.printFont, XBrushes.Black, 206, visina1 + 84, new XStringFormat());
                po.gfx.DrawString(k["__modelprimatelja"].ToString() + k["__pnbprimatelja"].ToString(), new XFont(po.font,10), XBrushes.Black, 427, visina1 + 84, new XStringFormat());
                
                po.gfx.DrawString(k["__sifranamjene"].ToString(), po.printFont, XBrushes.Black, 144, visina1 + 107, new XStringFormat());
                // DBNull gives an empty string, so rows without a date skip this field.
                if (k["Datum"].ToString()!="" && ((DateTime)k["Datum"])>DateTime.MinValue) po.gfx.DrawString(((DateTime)k["Datum"]).ToShortDateString(),po.printFont, XBrushes.Black, 144, visina1 + 132, new XStringFormat());

                // XTextFormatter wraps Opis inside each rectangle, so long descriptions break over
                // lines instead of running across other fields.
                var tf = new XTextFormatter(po.gfx);
                var rect = new XRect(234, visina1 + 99, 180, 50);
                tf.DrawString(k["Opis"].ToString(), new XFont(po.font,10), Brushes.Black, rect);
                rect = new XRect(427, visina1 + 98, 150, 50);
                tf.DrawString(k["Opis"].ToString(), new XFont(po.font,10), Brushes.Black, rect);

                po.printFont = new XFont(po.font, 9);
                // Sender block is name, street with house number, and municipality from the
                // settings of the virmani database, one per line; a __platiteljrucno row uses its
                // own payer fields instead.
                string posiljatelj = Uvijek.Postavke.vratiPostavku("Opci", "naziv", null, Uvijek.Baze.imebazeVIRMANI).Trim() + "\n" +
                           Uvijek.Postavke.vratiPostavku("Opci", "ulica", null, Uvijek.Baze.imebazeVIRMANI).Trim() + " " +
                           Uvijek.Postavke.vratiPostavku("Opci", "kucnibroj", null, Uvijek.Baze.imebazeVIRMANI).Trim() + "\n" +
                           Uvijek.Postavke.vratiPostavku("Opci", "opcina", null, Uvijek.Baze.imebazeVIRMANI).Trim();
                if ((bool) k["__platiteljrucno"]) posiljatelj = k["__platiteljnaziv"].ToString() + "\n" +
                       k["__platiteljadresa"].ToString() + "\n" +
                       k["__platiteljmjesto"].ToString() ;

                rect = new XRect(10, visina1 + 10, 110, 40);
                tf.DrawString(posiljatelj, po.printFont, Brushes.Black, rect);
                // Math.Min keeps Substring in range when the sender text is shorter than 15
                // characters.
                po.gfx.DrawString(posiljatelj.Substring(0, Math.Min(15, posiljatelj.Length)),
                new XFont(po.font, 8), XBrushes.Black, 427, visina1 - 10, new XStringFormat());
                var primatelj = k["Primatelj"].ToString() + "\n" +
                                k["__primateljadresa"].ToString() + "\n" +
                                k["__primateljmjesto"].ToString() ;
                rect = new XRect(10, visina1 + 83, 110, 60);
                tf.DrawString(primatelj, po.printFont, Brushes.Black, rect);
                rect = new XRect(427, visina1 + 222, 110, 35);
                tf.DrawString(primatelj, new XFont(po.font,8), Brushes.Black, rect);
                razmak = 0.00;
                ra = PostavkeVirmani.vratiPostavku("razmakispisa").Trim();
                if (ra != "") razmak = Convert.ToDouble(ra);
                // Each form sits 285 points plus razmakispisa below the previous one; with both
                // settings 0 the forms start at 10, 295 and 580.
                visina1 += 285.0 + razmak ;

                tab++;
                po.redniBroj++;
            }

            // Only the graphics wrapper made from the printer's Graphics is disposed here.
            if (!Uvijek.printer.PrintajPDF) po.gfx.Dispose();
            if (po.redniBroj < tablica.Rows.Count)
            {
                hasMorePages = true;
                tab = 0;
                visina1 = visina; //visina1 predstavlja tekuću visinu ispisa
            }
            else hasMorePages = false;

            // In printer mode the flag goes back through po to pd_PrintVirmani1; in PDF mode each
            // remaining page is one more recursive call, so 7 rows give three calls.
            if (!Uvijek.printer.PrintajPDF)
                po.hasMorePages = hasMorePages;
            else if (hasMorePages)
            {
                //tek ovdje se printa, ne radi kroz petlju u eventu zbog pdf konverzije
                pd_PrintVirmani(); 
            }

        }
    }
}
