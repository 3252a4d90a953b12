using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Uvijek
{
    public class Postavke : Form
    {
        private Button btnSpremi;
        private TextBox[] tb;

        // postavke koje program čita: sekcija, ključ, natpis; kontrole se zovu "tb" + ključ
        static readonly string[,] polja = {
            { "ConnectionString", "server", "Server" }, { "ConnectionString", "password", "Lozinka" },
            { "ConnectionString", "bazavirmani", "Baza virmana" }, { "ConnectionString", "shemavirmani", "Shema virmana" },
            { "Opci", "naziv", "Naziv" }, { "Opci", "ulica", "Ulica" }, { "Opci", "kucnibroj", "Kućni broj" },
            { "Opci", "opcina", "Općina" }, { "Opci", "fontzaracun", "Font za ispis" } };

        public Postavke()
        {
            InitializeComponent();
            for (int i = 0; i < tb.Length; i++) tb[i].Text = vratiPostavku(polja[i, 0], polja[i, 1]);
        }

        private void btnSpremi_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < tb.Length; i++) spremiPostavku(polja[i, 0], polja[i, 1], tb[i].Text.Trim());
            DialogResult = DialogResult.OK;
        }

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

        private void InitializeComponent()
        {
            this.tb = new TextBox[polja.GetLength(0)];
            this.btnSpremi = new Button();
            this.SuspendLayout();
            for (int i = 0; i < tb.Length; i++)
            {
                this.Controls.Add(new Label { AutoSize = true, Location = new Point(12, 15 + i * 28), Name = "lbl" + polja[i, 1], Text = polja[i, 2] + ":" });
                this.Controls.Add(this.tb[i] = new TextBox { Location = new Point(120, 12 + i * 28), Name = "tb" + polja[i, 1], Size = new Size(300, 20), TabIndex = i });
            }
            // btnSpremi
            this.btnSpremi.Location = new Point(330, 20 + tb.Length * 28);
            this.btnSpremi.Name = "btnSpremi";
            this.btnSpremi.Size = new Size(90, 30);
            this.btnSpremi.TabIndex = tb.Length;
            this.btnSpremi.Text = "&Spremi";
            this.btnSpremi.Click += new EventHandler(this.btnSpremi_Click);
            // Postavke
            this.AcceptButton = this.btnSpremi;
            this.ClientSize = new Size(434, 62 + tb.Length * 28);
            this.Controls.Add(this.btnSpremi);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.Name = "Postavke";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Opće postavke";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}