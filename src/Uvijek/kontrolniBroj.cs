using System;

namespace Uvijek
{
    public static class kontrolniBroj
    {
        public static bool provjeriIBAN(string iban) { throw new NotImplementedException(); }
        public static bool MOD11INI(string broj) { throw new NotImplementedException(); }
        public static bool MOD11JMB(string broj) { throw new NotImplementedException(); }
        public static bool MOD11P7(string broj) { throw new NotImplementedException(); }
        public static bool MOD10ZB(string broj) { throw new NotImplementedException(); }
        public static bool MODUL10(string broj) { throw new NotImplementedException(); }
        public static bool ISO7064(string broj) { throw new NotImplementedException(); }
        public static bool MODUL10MODUL11(string broj) { throw new NotImplementedException(); }
    }
}
