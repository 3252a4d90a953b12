/*
 * Lays out tabular reports and draws them with PDFsharp's XGraphics, either on a printer page or
 * into a PdfDocument. A printerOpcije carries the state between pages: redniBroj is the next row,
 * brojStranice the page number and hasMorePages whether rows remain. For a printer, pd_PrintPage
 * draws one page per PrintPage event; for a PDF it adds pages until every row is drawn.
 * kreirajZaglavljeIzvjestaja and kreirajStavkeZaIspis build header and body rows from a DataTable,
 * with widths from sirine.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using RendaLix;

namespace Uvijek
{
    public static class printer
    {
        public static bool PrintajPDF = false;
        public static bool PrintDialog = false;

        public class pisistring
        {
            public string tekst, boja;
            public float sirina, velicinaFonta;
            public bool desno, bold, italic, podcrtano, prelomi;

            // sirina u postocima retka; velicinaFonta 0 = veličina izvještaja; prelomi = lomi tekst u više linija unutar širine stupca
            public pisistring(string tekst, float sirina, bool desno, bool bold, bool italic, float velicinaFonta, bool podcrtano, bool prelomi, string boja)
            {
                this.tekst = tekst; this.sirina = sirina; this.desno = desno; this.bold = bold; this.italic = italic;
                this.velicinaFonta = velicinaFonta; this.podcrtano = podcrtano; this.prelomi = prelomi; this.boja = boja;
            }
        }

        /// <summary>
        /// redniBroj and brojStranice must hold the first row and page number before the first
        /// page. stringZaPrintanje1 and zaglavlje are read without a null check, while tekstposlije
        /// may be null.
        /// </summary>
        public class printerOpcije
        {
            public int brojStranice;
            public PdfDocument documentPDF;
            public string font;
            public XGraphics gfx;
            public double gornjaMargina;
            public bool hasMorePages;
            public bool landscape;
            public double lijevaMargina;
            public string naslov;
            public string naslovDodatni;
            public PdfPage pagePDF;
            public XPdfFontOptions pdfFontOptions;
            public XFont printFont;
            public int redniBroj;
            public pisistring[][] stringZaPrintanje1;
            public pisistring[][] tekstposlije;
            public float velicinaFonta;
            public pisistring[][] zaglavlje;
            public bool zaglavljeRacun;
            public bool zaglavljeDokumenta;
        }

        public static printerOpcije pd_PrintPage(object sender, PrintPageEventArgs ev, printerOpcije po)
        {
            po.printFont = new XFont(po.font, po.velicinaFonta, XFontStyleEx.Regular, po.pdfFontOptions);
            if (ev != null)
            {
                //printer: jedna stranica po događaju
                ev.Graphics.PageUnit = GraphicsUnit.Point;
                po.gfx = XGraphics.FromGraphics(ev.Graphics, new XSize());
                // PageBounds is in hundredths of an inch and a point is 1/72 inch, so multiplying
                // by 0.72 converts them: 850 hundredths gives 612 points.
                ispisiStranicu(po, ev.PageBounds.Width * 0.72, ev.PageBounds.Height * 0.72);
                po.gfx.Dispose();
                return po;
            }
            //pdf: sve stranice odjednom
            do
            {
                // Each pass adds a page. Because redniBroj persists in po, every page continues
                // from where the previous one stopped, until ispisiStranicu clears hasMorePages.
                po.pagePDF = po.documentPDF.AddPage();
                if (po.landscape) po.pagePDF.Orientation = PdfSharp.PageOrientation.Landscape;
                po.gfx = XGraphics.FromPdfPage(po.pagePDF);
                ispisiStranicu(po, po.pagePDF.Width.Point, po.pagePDF.Height.Point);
                po.gfx.Dispose();
            } while (po.hasMorePages);
            return po;
        }

        static void ispisiStranicu(printerOpcije po, double sirinaStranice, double visinaStranice)
        {
            // Body rows and the optional trailing rows are joined again on each page, and
            // redniBroj indexes this combined list.
            var redovi = new List<pisistring[]>(po.stringZaPrintanje1);
            if (po.tekstposlije != null) redovi.AddRange(po.tekstposlije);
            double x = po.lijevaMargina, sirina = sirinaStranice - 2 * po.lijevaMargina, y = po.gornjaMargina, lh = po.printFont.GetHeight();
            // dno is the lowest y a row may reach: the top margin mirrored at the bottom, plus two
            // lines, one of which holds the page number.
            double dno = visinaStranice - po.gornjaMargina - 2 * lh;

            // The title and the optional subtitle, 4 and 1 points above the report size, repeat on
            // every page together with the header rows.
            y += red(po, new[] { new pisistring(po.naslov, 100, false, true, false, po.velicinaFonta + 4, false, true, "") }, x, y, sirina, true);
            if (!string.IsNullOrEmpty(po.naslovDodatni))
                y += red(po, new[] { new pisistring(po.naslovDodatni, 100, false, false, false, po.velicinaFonta + 1, false, true, "") }, x, y, sirina, true);
            y += lh;
            foreach (var z in po.zaglavlje) y += red(po, z, x, y, sirina, true);
            po.gfx.DrawLine(XPens.Black, x, y + 1, x + sirina, y + 1);
            y += 3;

            //redovi dok stanu na stranicu (barem jedan)
            int naStranici = 0;
            // Each candidate row is first only measured. The first row on a page is drawn even
            // past dno, so a row taller than the page still advances redniBroj instead of leaving
            // endless empty pages.
            while (po.redniBroj < redovi.Count && (naStranici == 0 || y + red(po, redovi[po.redniBroj], x, y, sirina, false) <= dno))
            {
                y += red(po, redovi[po.redniBroj], x, y, sirina, true);
                po.redniBroj++;
                naStranici++;
            }

            po.gfx.DrawString("Stranica " + po.brojStranice, po.printFont, XBrushes.Black, new XRect(x, dno + lh, sirina, lh), XStringFormats.TopRight);
            po.brojStranice++;
            po.hasMorePages = po.redniBroj < redovi.Count;
        }

        //crta (ili samo mjeri) jedan red stupaca, vraća njegovu visinu
        static double red(printerOpcije po, pisistring[] stupci, double x, double y, double sirina, bool crtaj)
        {
            // With crtaj false only the height is computed. A row is as tall as its tallest cell:
            // that cell's line count times its line height.
            double visina = 0;
            foreach (var s in stupci)
            {
                // On a 500-point line, a cell of sirina 20 is 100 points wide.
                double w = sirina * s.sirina / 100;
                var f = new XFont(po.font, s.velicinaFonta > 0 ? s.velicinaFonta : po.velicinaFonta,
                    (s.bold ? XFontStyleEx.Bold : XFontStyleEx.Regular) | (s.italic ? XFontStyleEx.Italic : XFontStyleEx.Regular) | (s.podcrtano ? XFontStyleEx.Underline : XFontStyleEx.Regular), po.pdfFontOptions);
                double lh = f.GetHeight();
                var linije = s.prelomi ? prelomi(po.gfx, s.tekst, f, w) : new List<string> { s.tekst };
                if (crtaj)
                {
                    var cetka = new XSolidBrush(string.IsNullOrEmpty(s.boja) ? XColors.Black : XColor.FromArgb(Color.FromName(s.boja).ToArgb()));
                    // Right-aligned lines lose their leading spaces and are drawn in a box
                    // narrowed by half the font size, which leaves a gap before the next column.
                    for (int i = 0; i < linije.Count; i++)
                        //desno poravnati tekst ostavlja razmak do sljedećeg stupca
                        po.gfx.DrawString(s.desno ? linije[i].TrimStart() : linije[i], f, cetka, new XRect(x, y + i * lh, w - (s.desno ? f.Size / 2 : 0), lh), s.desno ? XStringFormats.TopRight : XStringFormats.TopLeft);
                }
                visina = Math.Max(visina, linije.Count * lh);
                x += w;
            }
            return visina;
        }

        //lomi tekst u linije koje stanu u širinu stupca, po razmacima gdje može
        static List<string> prelomi(XGraphics g, string t, XFont f, double w)
        {
            var linije = new List<string>();
            while (t != "" && g.MeasureString(t, f).Width > w)
            {
                // Binary search for the longest prefix that fits, over lengths 1 to length - 1. If
                // nothing fits, a stays 1, and every branch below still consumes at least one
                // character.
                int a = 1, b = t.Length - 1; //najdulji početak koji stane
                while (a < b)
                {
                    int m = (a + b + 1) / 2;
                    if (g.MeasureString(t.Substring(0, m), f).Width <= w) a = m; else b = m - 1;
                }
                int n = a, p = t.Length - t.TrimStart().Length;
                // When no more than the leading spaces fit, the first word becomes a line by
                // itself even though it is wider than w.
                if (n <= p)
                {
                    //stanu samo vodeći razmaci: linija je prva riječ
                    n = t.IndexOf(' ', p);
                    if (n < 0) n = t.Length;
                    linije.Add(t.Substring(p, n - p));
                }
                else
                {
                    // Otherwise the cut moves back to the last space before n. If t[n] is already
                    // a space, or no space follows the leading ones, the word is split at n
                    // instead. Example: for "abc def" where "abc d" fits, n = 5, t[5] = 'e' and r
                    // = 3, giving the line "abc" and the remainder "def".
                    int r = t.LastIndexOf(' ', n - 1);
                    if (t[n] != ' ' && r > p) n = r;
                    linije.Add(t.Substring(0, n).TrimEnd());
                }
                t = t.Substring(n).TrimStart();
            }
            // An empty text still yields one empty line, so the cell keeps one line of height.
            if (t != "" || linije.Count == 0) linije.Add(t);
            return linije;
        }

        /// <summary>
        /// Copies a table with all columns as strings. DateTime becomes the current culture's short
        /// date, decimal, double and float become N2, and anything else uses ToString, so DBNull
        /// becomes empty.
        /// </summary>
        public static DataTable pretvoriTablicuUString(DataTable tablica)
        {
            var dt = new DataTable(tablica.TableName);
            foreach (DataColumn c in tablica.Columns) dt.Columns.Add(c.ColumnName, typeof(string));
            foreach (DataRow r in tablica.Rows)
            {
                var red = new object[r.ItemArray.Length];
                for (int i = 0; i < red.Length; i++)
                {
                    object v = r[i];
                    if (v is DateTime) red[i] = ((DateTime)v).ToShortDateString();
                    else if (v is decimal || v is double || v is float) red[i] = ((IFormattable)v).ToString("N2", CultureInfo.CurrentCulture);
                    else red[i] = v.ToString();
                }
                dt.Rows.Add(red);
            }
            return dt;
        }

        //širine stupaca u postocima, prema najduljem tekstu stupca (najviše 40 znakova) uvećanom za razmak
        static float[] sirine(DataTable tablica, int razmak)
        {
            // Each column counts the longer of its name and its longest value, capped at 40, plus
            // razmak, and is then scaled to a percentage. Counts 10 and 50 with razmak 2 give 12
            // and 42 of 54, about 22.2% and 77.8%.
            var d = new int[tablica.Columns.Count];
            int ukupno = 0;
            for (int i = 0; i < d.Length; i++)
            {
                d[i] = tablica.Columns[i].ColumnName.Length;
                foreach (DataRow r in tablica.Rows) d[i] = Math.Max(d[i], r[i].ToString().Length);
                d[i] = Math.Min(40, d[i]) + razmak;
                ukupno += d[i];
            }
            var s = new float[d.Length];
            for (int i = 0; i < d.Length; i++) s[i] = 100f * d[i] / ukupno;
            return s;
        }

        //je li kolona u popisu (desno poravnatih, za zbrajanje)
        static bool uPopisu(string[] popis, string ime)
        {
            return popis != null && Array.IndexOf(popis, ime) >= 0;
        }

        /// <summary>
        /// Appends one wrapping row per DataRow to stranica and returns the same list. Cells in
        /// desno columns are right-aligned.
        /// </summary>
        public static List<pisistring[]> kreirajStavkeZaIspis(DataTable tablica, List<pisistring[]> stranica, int razmak, int decimala, int praznihRedova, string[] desno, string[] zbrojiti)
        {
            var s = sirine(tablica, razmak);
            int n = tablica.Columns.Count;
            foreach (DataRow r in tablica.Rows)
            {
                var red = new pisistring[n];
                for (int i = 0; i < n; i++)
                    red[i] = new pisistring(r[i].ToString(), s[i], uPopisu(desno, tablica.Columns[i].ColumnName), false, false, 0, false, true, "");
                stranica.Add(red);
            }

            // A totals row follows only when zbrojiti has names, placed after praznihRedova
            // single-space full-width rows.
            if (zbrojiti != null && zbrojiti.Length > 0)
            {
                for (int i = 0; i < praznihRedova; i++) stranica.Add(new pisistring[] { new pisistring(" ", 100, false, false, false, 0, false, false, "") });
                var zbroj = new pisistring[n];
                for (int i = 0; i < n; i++)
                {
                    string ime = tablica.Columns[i].ColumnName;
                    // The first column shows "Ukupno:" unless that column is itself summed, in
                    // which case the sum replaces it.
                    string tekst = i == 0 ? "Ukupno:" : "";
                    if (uPopisu(zbrojiti, ime))
                    {
                        decimal suma = 0, b;
                        foreach (DataRow r in tablica.Rows)
                            if (decimal.TryParse(r[i].ToString(), NumberStyles.Any, CultureInfo.CurrentCulture, out b)) suma += b;
                        tekst = suma.ToString("N" + decimala);
                    }
                    zbroj[i] = new pisistring(tekst, s[i], uPopisu(desno, ime), true, false, 0, false, false, "");
                }
                stranica.Add(zbroj);
            }
            return stranica;
        }

        /// <summary>
        /// Builds a header row of bold, wrapping column names. razmak must equal the one given to
        /// kreirajStavkeZaIspis for the header and body widths to agree.
        /// </summary>
        public static List<pisistring> kreirajZaglavljeIzvjestaja(DataTable tablica, string[] desno, int razmak = 2)
        {
            var s = sirine(tablica, razmak);
            var zaglavlje = new List<pisistring>();
            for (int i = 0; i < tablica.Columns.Count; i++)
                zaglavlje.Add(new pisistring(tablica.Columns[i].ColumnName, s[i], uPopisu(desno, tablica.Columns[i].ColumnName), true, false, 0, false, true, ""));
            return zaglavlje;
        }
    }
}
