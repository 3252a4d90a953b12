/*
 * Carries one partner row between the address-book form and its callers.
 */
namespace Adresar
{
    public static class Adresar_funkc
    {
        public struct partner_struct
        {
            public int partnerid;
            public string tekst, naziv, ulica, broj_ulice, mjesto, drzava, iban;
        }
    }
}
