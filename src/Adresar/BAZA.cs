using System;
using Uvijek;

namespace Adresar
{
    public static class BAZA
    {
        public static Baza mjesto() { throw new NotImplementedException(); }
        public static Baza grupapartnera() { throw new NotImplementedException(); }
        public static Baza partneri() { throw new NotImplementedException(); }
        public static Baza adresarMaticni() { throw new NotImplementedException(); }
        public static Baza kontakti() { throw new NotImplementedException(); }
        public static Baza banka() { throw new NotImplementedException(); }
    }
}
