using System;
using System.Data;
using System.Globalization;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Uvijek
{
    public static class Tekst
    {
        // broj u formatu kulture (de-DE: 1.234,56) s dodatkom, poravnat desno na duzina znakova
        public static string prikBroj(decimal broj, int duzina, int decimala, string dodatak = "")
        {
            return (broj.ToString("N" + decimala) + dodatak).PadLeft(duzina);
        }

        // tekst skraćen ili dopunjen znakom do duzina; desno = poravnat udesno
        public static string vratiTekst(string tekst, int duzina, bool desno, char znak)
        {
            if (tekst.Length > duzina) return tekst.Substring(0, duzina);
            return desno ? tekst.PadLeft(duzina, znak) : tekst.PadRight(duzina, znak);
        }

        // csv odvojen s ';', prvi red su nazivi kolona; UTF-8, inače Windows-1250
        public static DataTable csvUDataTable(Stream stream)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            string tekst;
            try { tekst = new UTF8Encoding(false, true).GetString(ms.ToArray()); }
            catch (DecoderFallbackException) { tekst = Encoding.GetEncoding(1250).GetString(ms.ToArray()); }

            var tablica = new DataTable();
            var redovi = new List<string>();
            foreach (string r in tekst.TrimStart('\uFEFF').Split('\n'))
                if (r.Trim() != "") redovi.Add(r.TrimEnd('\r'));
            if (redovi.Count == 0) return tablica;
            foreach (string k in polja(redovi[0])) tablica.Columns.Add(k.Trim());
            for (int i = 1; i < redovi.Count; i++)
            {
                string[] p = polja(redovi[i]);
                if (p.Length > tablica.Columns.Count) Array.Resize(ref p, tablica.Columns.Count);
                tablica.Rows.Add(p);
            }
            return tablica;
        }

        public static DataTable csvUDataTable(string datoteka)
        {
            using (var f = File.OpenRead(datoteka)) return csvUDataTable(f);
        }

        // polja jednog reda; polje pod navodnicima smije sadržavati ';'
        private static string[] polja(string red)
        {
            var p = new List<string>();
            foreach (Match m in Regex.Matches(red, "(?<=^|;)(\"(?:[^\"]|\"\")*\"|[^;]*)"))
            {
                string v = m.Value;
                if (v.Length > 1 && v.StartsWith("\"") && v.EndsWith("\"")) v = v.Substring(1, v.Length - 2).Replace("\"\"", "\"");
                p.Add(v);
            }
            return p.ToArray();
        }

        // broj zapisan u kulturi (1.234,56) ili s decimalnom točkom (1234.56 iz ufa.csv); prazno je 0
        public static decimal stringUDecimal(string tekst)
        {
            string s = Regex.Replace(tekst ?? "", @"\s", "");
            int i = s.LastIndexOfAny(new[] { '.', ',' });
            // zadnja točka ili zarez je decimalni znak, osim kad se ponavlja ili je jedini znak grupe kulture s 3 znamenke iza
            if (i >= 0 && (s.IndexOf(s[i]) < i || (s.IndexOfAny(new[] { '.', ',' }) == i &&
                s[i].ToString() == CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator && s.Length - i == 4)))
                i = -1;
            string cijeli = Regex.Replace(i < 0 ? s : s.Substring(0, i), "[.,]", "");
            decimal broj;
            decimal.TryParse(i < 0 ? cijeli : cijeli + "." + s.Substring(i + 1), NumberStyles.Number, CultureInfo.InvariantCulture, out broj);
            return broj;
        }

        // datum kako ga PostgreSQL prima: 2026-12-10 ili 2026-12-10 14:05:00
        public static string vratiDatum(DateTime datum, bool sVremenom)
        {
            return datum.ToString(sVremenom ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
}
