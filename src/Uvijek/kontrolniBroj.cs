using System;
using System.Text.RegularExpressions;

namespace Uvijek
{
    // kontrolni brojevi: IBAN (ISO 13616) i kontrole modela poziva na broj (FINA, Jedinstveni registar modela);
    // svaka kontrola prima znamenke s kontrolnom znamenkom na kraju; prazno ili neznamenke ne prolaze
    public static class kontrolniBroj
    {
        public static bool provjeriIBAN(string iban)
        {
            if (!Regex.IsMatch(iban, "^[A-Z]{2}[0-9]{2}[A-Z0-9]{11,30}$") || (iban.StartsWith("HR") && iban.Length != 21)) return false;
            // prva 4 znaka na kraj, slova u brojeve (A=10 ... Z=35), ostatak dijeljenja s 97 mora biti 1
            int ostatak = 0;
            foreach (char c in iban.Substring(4) + iban.Substring(0, 4))
                ostatak = c <= '9' ? (ostatak * 10 + c - '0') % 97 : (ostatak * 100 + c - 'A' + 10) % 97;
            return ostatak == 1;
        }

        // ponderi 2, 3, 4, ... zdesna; ostatak 0 ili 1 daje 0, inače 11 - ostatak
        public static bool MOD11INI(string broj)
        {
            var z = znamenke(broj, 2);
            if (z == null) return false;
            int ost = zbroj(z, 1, 2, 0) % 11;
            return z[z.Length - 1] == (ost <= 1 ? 0 : 11 - ost);
        }

        // JMBG: ponderi 2..7 zdesna (7,6,5,4,3,2,7,6,5,4,3,2 za 12 znamenaka); ostatak 0 daje 0, ostatak 1 je neispravan broj
        public static bool MOD11JMB(string broj)
        {
            var z = znamenke(broj, 2);
            if (z == null) return false;
            int ost = zbroj(z, 1, 2, 7) % 11;
            return ost != 1 && z[z.Length - 1] == (ost == 0 ? 0 : 11 - ost);
        }

        // broj počinje s 3; ponderi 2..7 zdesna; ostatak 0 daje 5, ostatak 1 daje 0, inače 11 - ostatak
        public static bool MOD11P7(string broj)
        {
            var z = znamenke(broj, 2);
            if (z == null || z[0] != 3) return false;
            int ost = zbroj(z, 1, 2, 7) % 11;
            return z[z.Length - 1] == (ost == 0 ? 5 : ost == 1 ? 0 : 11 - ost);
        }

        // ponderi 1, 2, 1, 2, ... zdesna; kontrolna znamenka je ostatak dijeljenja zbroja s 10
        public static bool MOD10ZB(string broj)
        {
            var z = znamenke(broj, 2);
            return z != null && z[z.Length - 1] == zbroj(z, 1, 1, 2) % 10;
        }

        // Luhn: zdesna svaka druga znamenka (počevši od prve) udvostručena, zbroj znamenki umnožaka dopunjen do djeljivog s 10
        public static bool MODUL10(string broj)
        {
            var z = znamenke(broj, 2);
            return z != null && z[z.Length - 1] == luhn(z, 1);
        }

        // ISO 7064 MOD 11,10 (kao za OIB)
        public static bool ISO7064(string broj)
        {
            var z = znamenke(broj, 2);
            if (z == null) return false;
            int t = 10;
            for (int i = 0; i < z.Length - 1; i++)
            {
                t = (t + z[i]) % 10;
                t = (t == 0 ? 10 : t) * 2 % 11;
            }
            return z[z.Length - 1] == (11 - t) % 10;
        }

        // dvije kontrolne znamenke na kraju, obje iz osnovnog broja: Luhn (MODUL 10) pa MODUL 11 s ponderima 2..7
        // (MODUL 11: ostatak 1 daje 0, ostatak 0 je neispravan broj)
        public static bool MODUL10MODUL11(string broj)
        {
            var z = znamenke(broj, 3);
            if (z == null) return false;
            int ost = zbroj(z, 2, 2, 7) % 11;
            return z[z.Length - 2] == luhn(z, 2) && ost != 0 && z[z.Length - 1] == (ost == 1 ? 0 : 11 - ost);
        }

        private static int[] znamenke(string broj, int najmanje)
        {
            if (broj == null || broj.Length < najmanje) return null;
            var z = new int[broj.Length];
            for (int i = 0; i < broj.Length; i++)
            {
                if (broj[i] < '0' || broj[i] > '9') return null;
                z[i] = broj[i] - '0';
            }
            return z;
        }

        // zbroj znamenki bez zadnjih 'bez' (kontrolnih), zdesna s ponderima prvi, prvi + 1, ... do zadnji pa opet od prvi
        // (zadnji 0: ponderi rastu bez ponavljanja); prvi ponder je za znamenku ispred kontrolne
        private static int zbroj(int[] z, int bez, int prvi, int zadnji)
        {
            int s = 0, ponder = prvi;
            for (int i = z.Length - bez - 1; i >= 0; i--)
            {
                s += z[i] * ponder;
                ponder++;
                if (zadnji > 0 && ponder > zadnji) ponder = prvi;
            }
            return s;
        }

        private static int luhn(int[] z, int bez)
        {
            int s = 0;
            for (int i = 0; i < z.Length - bez; i++)
            {
                int p = z[z.Length - bez - 1 - i] * (i % 2 == 0 ? 2 : 1);
                s += p / 10 + p % 10;
            }
            return (10 - s % 10) % 10;
        }
    }
}
