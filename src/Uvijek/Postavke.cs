/*
 * Reads and writes XML settings under ~/eureka. The ConnectionString section always lives in
 * postavke.xml; other sections come from the per-database file once it exists, and from
 * postavke.xml until then. The form edits nine settings, listed in polja in the same order as the
 * boxes in tb. The constructor loads them and Spremi writes them back trimmed.
 * UcitajConnectionString builds Npgsql connection strings from values it resolves itself or from
 * values passed by the caller.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Uvijek
{
    public class Postavke : Form
    {
        private Label lblserver;
        private TextBox tbserver;
        private Label lblpassword;
        private TextBox tbpassword;
        private Label lblbazavirmani;
        private TextBox tbbazavirmani;
        private Label lblshemavirmani;
        private TextBox tbshemavirmani;
        private Label lblnaziv;
        private TextBox tbnaziv;
        private Label lblulica;
        private TextBox tbulica;
        private Label lblkucnibroj;
        private TextBox tbkucnibroj;
        private Label lblopcina;
        private TextBox tbopcina;
        private Label lblfontzaracun;
        private TextBox tbfontzaracun;
        private Button btnSpremi;
        /// <summary>
        /// Index i of tb pairs with row i of polja, so adding a setting needs both a box here and a
        /// row there.
        /// </summary>
        private TextBox[] tb;

        // postavke koje program čita: sekcija i ključ, redom kontrola u tb
        static readonly string[,] polja = {
            { "ConnectionString", "server" }, { "ConnectionString", "password" },
            { "ConnectionString", "bazavirmani" }, { "ConnectionString", "shemavirmani" },
            { "Opci", "naziv" }, { "Opci", "ulica" }, { "Opci", "kucnibroj" },
            { "Opci", "opcina" }, { "Opci", "fontzaracun" } };

        public Postavke()
        {
            InitializeComponent();
            tb = new TextBox[] { tbserver, tbpassword, tbbazavirmani, tbshemavirmani, tbnaziv, tbulica, tbkucnibroj, tbopcina, tbfontzaracun };
            // Opci values come from the per-database file of the current Baze.IMEBAZE if that file
            // exists at this moment, otherwise from postavke.xml.
            for (int i = 0; i < tb.Length; i++) tb[i].Text = vratiPostavku(polja[i, 0], polja[i, 1]);
        }

        private void btnSpremi_Click(object sender, EventArgs e)
        {
            // Each call loads and saves its file again, so one click means nine load/save cycles.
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
            // An empty imebaze is treated like null and falls back to Baze.IMEBAZE; for example,
            // section "Opci" with database "x" uses postavke_x.xml if it exists, otherwise
            // postavke.xml.
            string ime = imePostavke(string.IsNullOrEmpty(imebaze) ? null : imebaze);
            return File.Exists(ime) ? ime : glavnaPostavka();
        }

        public static string vratiPostavku(string sekcija, string kljuc, string zadano = null, string imebaze = null)
        {
            string dat = datoteka(sekcija, imebaze);
            // A missing file, section or key all give zadano, or "" when no default was passed.
            if (File.Exists(dat))
            {
                XElement s = XDocument.Load(dat).Root.Element(sekcija);
                if (s != null && s.Element(kljuc) != null) return s.Element(kljuc).Value;
            }
            if (zadano == null) return "";
            return zadano;
        }

        public static void spremiPostavku(string sekcija, string kljuc, string vrijednost, string imebaze = null)
        {
            string dat = datoteka(sekcija, imebaze);
            // A new file starts with a postavke root; the section is added if it is missing, and
            // SetElementValue adds or replaces the key.
            var doc = File.Exists(dat) ? XDocument.Load(dat) : new XDocument(new XElement("postavke"));
            var s = doc.Root.Element(sekcija);
            if (s == null) doc.Root.Add(s = new XElement(sekcija));
            s.SetElementValue(kljuc, vrijednost);
            // The folder is created before saving so the first save also works on a machine that
            // has no eureka folder yet.
            Directory.CreateDirectory(Path.GetDirectoryName(dat));
            doc.Save(dat);
        }

        public static string UcitajConnectionString(string imebaze, string server = null, string sifra = null)
        {
            // Explicit arguments take priority, then non-empty Baze values, then postavke.xml; for
            // example "x", "localhost" and "p" give
            // "Host=localhost;Username=postgres;Password=p;Database=x;".
            if (server == null) server = Baze.SERVER != "" ? Baze.SERVER : vratiPostavku("ConnectionString", "server");
            if (sifra == null) sifra = Baze.SIFRA != "" ? Baze.SIFRA : vratiPostavku("ConnectionString", "password");
            return "Host=" + server + ";Username=postgres;Password=" + sifra + ";Database=" + imebaze + ";";
        }

        private void InitializeComponent()
        {
            this.lblserver = new Label();
            this.tbserver = new TextBox();
            this.lblpassword = new Label();
            this.tbpassword = new TextBox();
            this.lblbazavirmani = new Label();
            this.tbbazavirmani = new TextBox();
            this.lblshemavirmani = new Label();
            this.tbshemavirmani = new TextBox();
            this.lblnaziv = new Label();
            this.tbnaziv = new TextBox();
            this.lblulica = new Label();
            this.tbulica = new TextBox();
            this.lblkucnibroj = new Label();
            this.tbkucnibroj = new TextBox();
            this.lblopcina = new Label();
            this.tbopcina = new TextBox();
            this.lblfontzaracun = new Label();
            this.tbfontzaracun = new TextBox();
            this.btnSpremi = new Button();
            this.SuspendLayout();
            // 
            // lblserver
            // 
            this.lblserver.AutoSize = true;
            this.lblserver.Location = new Point(12, 15);
            this.lblserver.Name = "lblserver";
            this.lblserver.Text = "Server:";
            // 
            // tbserver
            // 
            this.tbserver.Location = new Point(120, 12);
            this.tbserver.Name = "tbserver";
            this.tbserver.Size = new Size(300, 20);
            this.tbserver.TabIndex = 0;
            // 
            // lblpassword
            // 
            this.lblpassword.AutoSize = true;
            this.lblpassword.Location = new Point(12, 43);
            this.lblpassword.Name = "lblpassword";
            this.lblpassword.Text = "Lozinka:";
            // 
            // tbpassword
            // 
            this.tbpassword.Location = new Point(120, 40);
            this.tbpassword.Name = "tbpassword";
            this.tbpassword.Size = new Size(300, 20);
            this.tbpassword.TabIndex = 1;
            // 
            // lblbazavirmani
            // 
            this.lblbazavirmani.AutoSize = true;
            this.lblbazavirmani.Location = new Point(12, 71);
            this.lblbazavirmani.Name = "lblbazavirmani";
            this.lblbazavirmani.Text = "Baza virmana:";
            // 
            // tbbazavirmani
            // 
            this.tbbazavirmani.Location = new Point(120, 68);
            this.tbbazavirmani.Name = "tbbazavirmani";
            this.tbbazavirmani.Size = new Size(300, 20);
            this.tbbazavirmani.TabIndex = 2;
            // 
            // lblshemavirmani
            // 
            this.lblshemavirmani.AutoSize = true;
            this.lblshemavirmani.Location = new Point(12, 99);
            this.lblshemavirmani.Name = "lblshemavirmani";
            this.lblshemavirmani.Text = "Shema virmana:";
            // 
            // tbshemavirmani
            // 
            this.tbshemavirmani.Location = new Point(120, 96);
            this.tbshemavirmani.Name = "tbshemavirmani";
            this.tbshemavirmani.Size = new Size(300, 20);
            this.tbshemavirmani.TabIndex = 3;
            // 
            // lblnaziv
            // 
            this.lblnaziv.AutoSize = true;
            this.lblnaziv.Location = new Point(12, 127);
            this.lblnaziv.Name = "lblnaziv";
            this.lblnaziv.Text = "Naziv:";
            // 
            // tbnaziv
            // 
            this.tbnaziv.Location = new Point(120, 124);
            this.tbnaziv.Name = "tbnaziv";
            this.tbnaziv.Size = new Size(300, 20);
            this.tbnaziv.TabIndex = 4;
            // 
            // lblulica
            // 
            this.lblulica.AutoSize = true;
            this.lblulica.Location = new Point(12, 155);
            this.lblulica.Name = "lblulica";
            this.lblulica.Text = "Ulica:";
            // 
            // tbulica
            // 
            this.tbulica.Location = new Point(120, 152);
            this.tbulica.Name = "tbulica";
            this.tbulica.Size = new Size(300, 20);
            this.tbulica.TabIndex = 5;
            // 
            // lblkucnibroj
            // 
            this.lblkucnibroj.AutoSize = true;
            this.lblkucnibroj.Location = new Point(12, 183);
            this.lblkucnibroj.Name = "lblkucnibroj";
            this.lblkucnibroj.Text = "Kućni broj:";
            // 
            // tbkucnibroj
            // 
            this.tbkucnibroj.Location = new Point(120, 180);
            this.tbkucnibroj.Name = "tbkucnibroj";
            this.tbkucnibroj.Size = new Size(300, 20);
            this.tbkucnibroj.TabIndex = 6;
            // 
            // lblopcina
            // 
            this.lblopcina.AutoSize = true;
            this.lblopcina.Location = new Point(12, 211);
            this.lblopcina.Name = "lblopcina";
            this.lblopcina.Text = "Općina:";
            // 
            // tbopcina
            // 
            this.tbopcina.Location = new Point(120, 208);
            this.tbopcina.Name = "tbopcina";
            this.tbopcina.Size = new Size(300, 20);
            this.tbopcina.TabIndex = 7;
            // 
            // lblfontzaracun
            // 
            this.lblfontzaracun.AutoSize = true;
            this.lblfontzaracun.Location = new Point(12, 239);
            this.lblfontzaracun.Name = "lblfontzaracun";
            this.lblfontzaracun.Text = "Font za ispis:";
            // 
            // tbfontzaracun
            // 
            this.tbfontzaracun.Location = new Point(120, 236);
            this.tbfontzaracun.Name = "tbfontzaracun";
            this.tbfontzaracun.Size = new Size(300, 20);
            this.tbfontzaracun.TabIndex = 8;
            // 
            // btnSpremi
            // 
            this.btnSpremi.Location = new Point(330, 272);
            this.btnSpremi.Name = "btnSpremi";
            this.btnSpremi.Size = new Size(90, 30);
            this.btnSpremi.TabIndex = 9;
            this.btnSpremi.Text = "&Spremi";
            this.btnSpremi.Click += new EventHandler(this.btnSpremi_Click);
            // 
            // Postavke
            // 
            this.AcceptButton = this.btnSpremi;
            this.ClientSize = new Size(434, 314);
            this.Controls.Add(this.lblserver);
            this.Controls.Add(this.tbserver);
            this.Controls.Add(this.lblpassword);
            this.Controls.Add(this.tbpassword);
            this.Controls.Add(this.lblbazavirmani);
            this.Controls.Add(this.tbbazavirmani);
            this.Controls.Add(this.lblshemavirmani);
            this.Controls.Add(this.tbshemavirmani);
            this.Controls.Add(this.lblnaziv);
            this.Controls.Add(this.tbnaziv);
            this.Controls.Add(this.lblulica);
            this.Controls.Add(this.tbulica);
            this.Controls.Add(this.lblkucnibroj);
            this.Controls.Add(this.tbkucnibroj);
            this.Controls.Add(this.lblopcina);
            this.Controls.Add(this.tbopcina);
            this.Controls.Add(this.lblfontzaracun);
            this.Controls.Add(this.tbfontzaracun);
            this.Controls.Add(this.btnSpremi);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Postavke";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Opće postavke";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
