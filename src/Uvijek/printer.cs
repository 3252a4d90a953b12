using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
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
                ispisiStranicu(po, ev.PageBounds.Width * 0.72, ev.PageBounds.Height * 0.72);
                return po;
            }
            //pdf: sve stranice odjednom
            do
            {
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
            var redovi = po.stringZaPrintanje1.Concat(po.tekstposlije ?? new pisistring[0][]).ToArray();
            double x = po.lijevaMargina, sirina = sirinaStranice - 2 * po.lijevaMargina, y = po.gornjaMargina, lh = po.printFont.GetHeight();
            double dno = visinaStranice - po.gornjaMargina - 2 * lh;

            y += red(po, new[] { new pisistring(po.naslov, 100, false, true, false, po.velicinaFonta + 4, false, true, "") }, x, y, sirina, true);
            if (!string.IsNullOrEmpty(po.naslovDodatni))
                y += red(po, new[] { new pisistring(po.naslovDodatni, 100, false, false, false, po.velicinaFonta + 1, false, true, "") }, x, y, sirina, true);
            y += lh;
            foreach (var z in po.zaglavlje) y += red(po, z, x, y, sirina, true);
            po.gfx.DrawLine(XPens.Black, x, y + 1, x + sirina, y + 1);
            y += 3;

            //redovi dok stanu na stranicu (barem jedan)
            int naStranici = 0;
            while (po.redniBroj < redovi.Length && (naStranici == 0 || y + red(po, redovi[po.redniBroj], x, y, sirina, false) <= dno))
            {
                y += red(po, redovi[po.redniBroj], x, y, sirina, true);
                po.redniBroj++;
                naStranici++;
            }

            po.gfx.DrawString("Stranica " + po.brojStranice, po.printFont, XBrushes.Black, new XRect(x, dno + lh, sirina, lh), XStringFormats.TopRight);
            po.brojStranice++;
            po.hasMorePages = po.redniBroj < redovi.Length;
        }

        //crta (ili samo mjeri) jedan red stupaca, vraća njegovu visinu
        static double red(printerOpcije po, pisistring[] stupci, double x, double y, double sirina, bool crtaj)
        {
            double visina = 0;
            foreach (var s in stupci)
            {
                double w = sirina * s.sirina / 100;
                var f = new XFont(po.font, s.velicinaFonta > 0 ? s.velicinaFonta : po.velicinaFonta,
                    (s.bold ? XFontStyleEx.Bold : XFontStyleEx.Regular) | (s.italic ? XFontStyleEx.Italic : XFontStyleEx.Regular) | (s.podcrtano ? XFontStyleEx.Underline : XFontStyleEx.Regular), po.pdfFontOptions);
                double lh = f.GetHeight();
                var linije = s.prelomi ? prelomi(po.gfx, s.tekst, f, w) : new List<string> { s.tekst };
                if (crtaj)
                {
                    var cetka = new XSolidBrush(string.IsNullOrEmpty(s.boja) ? XColors.Black : XColor.FromArgb(Color.FromName(s.boja).ToArgb()));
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
                int a = 1, b = t.Length - 1; //najdulji početak koji stane
                while (a < b)
                {
                    int m = (a + b + 1) / 2;
                    if (g.MeasureString(t.Substring(0, m), f).Width <= w) a = m; else b = m - 1;
                }
                int n = a, p = t.Length - t.TrimStart().Length;
                if (n <= p)
                {
                    //stanu samo vodeći razmaci: linija je prva riječ
                    n = t.IndexOf(' ', p);
                    if (n < 0) n = t.Length;
                    linije.Add(t.Substring(p, n - p));
                }
                else
                {
                    int r = t.LastIndexOf(' ', n - 1);
                    if (t[n] != ' ' && r > p) n = r;
                    linije.Add(t.Substring(0, n).TrimEnd());
                }
                t = t.Substring(n).TrimStart();
            }
            if (t != "" || linije.Count == 0) linije.Add(t);
            return linije;
        }

        public static DataTable pretvoriTablicuUString(DataTable tablica)
        {
            var dt = new DataTable(tablica.TableName);
            foreach (DataColumn c in tablica.Columns) dt.Columns.Add(c.ColumnName, typeof(string));
            foreach (DataRow r in tablica.Rows)
                dt.Rows.Add(r.ItemArray.Select(v => (object)(v is DateTime d ? d.ToShortDateString()
                    : v is decimal || v is double || v is float ? ((IFormattable)v).ToString("N2", CultureInfo.CurrentCulture) : v.ToString())).ToArray());
            return dt;
        }

        //širine stupaca u postocima, prema najduljem tekstu stupca (najviše 40 znakova) uvećanom za razmak
        static float[] sirine(DataTable tablica, int razmak)
        {
            var d = tablica.Columns.Cast<DataColumn>().Select(c => Math.Min(40, tablica.Rows.Cast<DataRow>().Select(r => r[c].ToString().Length)
                .Concat(new[] { c.ColumnName.Length }).Max()) + razmak).ToArray();
            return d.Select(z => 100f * z / d.Sum()).ToArray();
        }

        public static List<pisistring[]> kreirajStavkeZaIspis(DataTable tablica, List<pisistring[]> stranica, int razmak, int decimala, int praznihRedova, string[] desno, string[] zbrojiti)
        {
            var s = sirine(tablica, razmak);
            var stupci = tablica.Columns.Cast<DataColumn>().ToArray();
            bool udesno(string ime) => desno != null && desno.Contains(ime);
            foreach (DataRow r in tablica.Rows)
                stranica.Add(stupci.Select((c, i) => new pisistring(r[c].ToString(), s[i], udesno(c.ColumnName), false, false, 0, false, true, "")).ToArray());

            if (zbrojiti != null && zbrojiti.Length > 0)
            {
                for (int i = 0; i < praznihRedova; i++) stranica.Add(new[] { new pisistring(" ", 100, false, false, false, 0, false, false, "") });
                stranica.Add(stupci.Select((c, i) => new pisistring(zbrojiti.Contains(c.ColumnName)
                    ? tablica.Rows.Cast<DataRow>().Sum(r => decimal.TryParse(r[c].ToString(), NumberStyles.Any, CultureInfo.CurrentCulture, out var b) ? b : 0).ToString("N" + decimala)
                    : i == 0 ? "Ukupno:" : "", s[i], udesno(c.ColumnName), true, false, 0, false, false, "")).ToArray());
            }
            return stranica;
        }

        public static List<pisistring> kreirajZaglavljeIzvjestaja(DataTable tablica, string[] desno)
        {
            var s = sirine(tablica, 2);
            return tablica.Columns.Cast<DataColumn>().Select((c, i) => new pisistring(c.ColumnName, s[i], desno != null && desno.Contains(c.ColumnName), true, false, 0, false, true, "")).ToList();
        }
    }
}
