using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace Uvijek
{
    public static class printer
    {
        public static bool PrintajPDF = false;
        public static bool PrintDialog = false;

        public class pisistring
        {
            public pisistring(string tekst, float sirina, bool desno, bool bold, bool italic, float velicinaFonta, bool podcrtano, bool prelomi, string boja) { }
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

        public static printerOpcije pd_PrintPage(object sender, PrintPageEventArgs ev, printerOpcije po) { throw new NotImplementedException(); }
        public static DataTable pretvoriTablicuUString(DataTable tablica) { throw new NotImplementedException(); }
        public static List<pisistring[]> kreirajStavkeZaIspis(DataTable tablica, List<pisistring[]> stranica, int a, int b, int c, string[] desno, string[] zbrojiti) { throw new NotImplementedException(); }
        public static List<pisistring> kreirajZaglavljeIzvjestaja(DataTable tablica, string[] desno) { throw new NotImplementedException(); }
    }
}
