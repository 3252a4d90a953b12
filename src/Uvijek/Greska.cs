/*
 * Provides two error helpers. spremigresku appends an entry to a log under the user's home folder
 * and can also show the message. Provjeri turns a database server error text into a Croatian
 * message for the user.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Uvijek
{
    public static class Greska
    {
        // zapisuje grešku u ~/eureka/greske.log i po želji je prikazuje korisniku
        public static void spremigresku(string poruka, bool prikazi, string detalji, string modul)
        {
            try
            {
                // The folder is created on every call so the first error on a new machine can
                // still be logged; an IOException while writing is swallowed so the message box
                // below is still shown.
                Directory.CreateDirectory(xx.dirhome() + "eureka");
                File.AppendAllText(xx.dirhome() + "eureka" + xx.dir() + "greske.log",
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + modul + "\n" + poruka + "\n" + detalji + "\n\n");
            }
            catch (IOException) { }
            if (prikazi) MessageBox.Show(poruka, "Greška", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    public static class ErrorMessages
    {
        // poruka za korisnika iz poruke servera
        public static string Provjeri(string poruka)
        {
            // Checks run in order and the first match wins; each one matches either a SQLSTATE
            // code or the server's English text.
            if (poruka.Contains("28P01") || poruka.Contains("password authentication failed")) return "Neispravna lozinka za spajanje na server!";
            // && binds tighter than ||, so this reads as 3D000, or both "does not exist" and
            // "database".
            if (poruka.Contains("3D000") || poruka.Contains("does not exist") && poruka.Contains("database")) return "Baza podataka ne postoji na serveru!";
            if (poruka.Contains("3F000")) return "Shema ne postoji u bazi podataka!";
            if (poruka.Contains("Connection refused") || poruka.Contains("No such host") || poruka.Contains("Failed to connect")) return "Server baze podataka nije dostupan!";
            if (poruka.Contains("42501")) return "Korisnik nema ovlasti za ovu radnju na bazi!";
            // Any unrecognized text is returned in full after a generic prefix.
            return "Greška u radu s bazom podataka: " + poruka;
        }
    }
}
