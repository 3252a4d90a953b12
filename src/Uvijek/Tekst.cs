using System;
using System.Data;
using System.IO;

namespace Uvijek
{
    public static class Tekst
    {
        public static string prikBroj(decimal broj, int duzina, int decimala, string dodatak = "") { throw new NotImplementedException(); }
        public static string vratiTekst(string tekst, int duzina, bool desno, char znak) { throw new NotImplementedException(); }
        public static DataTable csvUDataTable(Stream stream) { throw new NotImplementedException(); }
        public static DataTable csvUDataTable(string datoteka) { throw new NotImplementedException(); }
        public static decimal stringUDecimal(string tekst) { throw new NotImplementedException(); }
        public static string vratiDatum(DateTime datum, bool sVremenom) { throw new NotImplementedException(); }
    }
}
