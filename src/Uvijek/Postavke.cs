using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Uvijek
{
    public class Postavke : Form
    {
        public Postavke() { }

        // ~/eureka/postavke.xml: predložak i postavke spajanja na server
        public static string glavnaPostavka()
        {
            return xx.dirhome() + "eureka" + xx.dir() + "postavke.xml";
        }

        // postavke baze u radu, ~/eureka/postavke_<baza>.xml
        public static string imePostavke(string imebaze = null)
        {
            return xx.dirhome() + "eureka" + xx.dir() + "postavke_" + (imebaze ?? Baze.IMEBAZE) + ".xml";
        }

        // datoteka iz koje se čita sekcija: ConnectionString uvijek iz postavke.xml, ostalo iz postavki baze dok ih ima
        static string datoteka(string sekcija, string imebaze)
        {
            if (sekcija == "ConnectionString") return glavnaPostavka();
            string ime = imePostavke(string.IsNullOrEmpty(imebaze) ? null : imebaze);
            return File.Exists(ime) ? ime : glavnaPostavka();
        }

        public static string vratiPostavku(string sekcija, string kljuc, string zadano = null, string imebaze = null)
        {
            string dat = datoteka(sekcija, imebaze);
            string vrijednost = null;
            if (File.Exists(dat)) vrijednost = XDocument.Load(dat).Root?.Element(sekcija)?.Element(kljuc)?.Value;
            return vrijednost ?? zadano ?? "";
        }

        public static void spremiPostavku(string sekcija, string kljuc, string vrijednost, string imebaze = null)
        {
            string dat = datoteka(sekcija, imebaze);
            var doc = File.Exists(dat) ? XDocument.Load(dat) : new XDocument(new XElement("postavke"));
            var s = doc.Root.Element(sekcija);
            if (s == null) doc.Root.Add(s = new XElement(sekcija));
            s.SetElementValue(kljuc, vrijednost);
            Directory.CreateDirectory(Path.GetDirectoryName(dat));
            doc.Save(dat);
        }

        public static string UcitajConnectionString(string imebaze, string server = null, string sifra = null)
        {
            if (server == null) server = Baze.SERVER != "" ? Baze.SERVER : vratiPostavku("ConnectionString", "server");
            if (sifra == null) sifra = Baze.SIFRA != "" ? Baze.SIFRA : vratiPostavku("ConnectionString", "password");
            return "Host=" + server + ";Username=postgres;Password=" + sifra + ";Database=" + imebaze + ";";
        }
    }
}
