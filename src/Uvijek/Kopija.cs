/*
 * Runs pg_dump for the database in Baze.IMEBAZE and writes a custom-format file into the kopije
 * folder, then reports the result in the text box. It uses Baze.SERVER and Baze.SIFRA, so a
 * database must have been chosen beforehand.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Uvijek
{
    // rezervna kopija baze u radu (pg_dump -Fc) u ~/eureka/kopije/
    public class Kopija : Form
    {
        private Label lblMapa;
        private Button btnKopija;
        private TextBox txtRezultat;

        readonly string mapa = xx.dirhome() + "eureka" + xx.dir() + "kopije" + xx.dir();

        // odmah: kopija se radi čim se prozor otvori
        public Kopija(bool odmah)
        {
            InitializeComponent();
            lblMapa.Text = "Mapa kopija: " + mapa;
            Text = "Rezervna kopija baze " + Baze.IMEBAZE;
            // With odmah set, the backup runs when the form is first shown, so the window is
            // already visible while pg_dump works.
            if (odmah) Shown += new EventHandler(btnKopija_Click);
        }

        private void btnKopija_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                Directory.CreateDirectory(mapa);
                // The time part uses hyphens instead of colons because Windows file names cannot
                // contain colons; the seconds keep repeated backups from overwriting each other.
                string dat = mapa + Baze.IMEBAZE + "_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".backup";
                var psi = new ProcessStartInfo("pg_dump", "-h " + Baze.SERVER + " -U postgres -Fc -f \"" + dat + "\" \"" + Baze.IMEBAZE + "\"");
                psi.UseShellExecute = false;
                psi.RedirectStandardError = true;
                psi.CreateNoWindow = true;
                // pg_dump has no command-line option for a password, so it is passed through the
                // PGPASSWORD environment variable of the child process only.
                psi.EnvironmentVariables["PGPASSWORD"] = Baze.SIFRA;
                using (var p = Process.Start(psi))
                {
                    // Standard error is read to the end before WaitForExit, so the child cannot
                    // block on a full error pipe.
                    string greska = p.StandardError.ReadToEnd();
                    p.WaitForExit();
                    // Success is judged only by exit code 0, and the reported size is read from
                    // the file just written.
                    txtRezultat.Text = p.ExitCode == 0 ? "Kopija je kreirana:\r\n" + dat + "\r\n" + new FileInfo(dat).Length + " bajtova"
                        : "Kopija nije kreirana!\r\n" + greska;
                }
            }
            catch (Exception ex)
            {
                // This also covers pg_dump being absent from PATH, when Process.Start itself
                // throws.
                txtRezultat.Text = "Kopija nije kreirana (pg_dump)!\r\n" + ex.Message;
            }
            Cursor = Cursors.Default;
        }

        private void InitializeComponent()
        {
            this.lblMapa = new Label();
            this.btnKopija = new Button();
            this.txtRezultat = new TextBox();
            this.SuspendLayout();
            // 
            // lblMapa
            // 
            this.lblMapa.AutoSize = true;
            this.lblMapa.Location = new Point(12, 15);
            this.lblMapa.Name = "lblMapa";
            // 
            // btnKopija
            // 
            this.btnKopija.Location = new Point(12, 40);
            this.btnKopija.Name = "btnKopija";
            this.btnKopija.Size = new Size(160, 30);
            this.btnKopija.TabIndex = 0;
            this.btnKopija.Text = "&Kreiraj kopiju";
            this.btnKopija.Click += new EventHandler(this.btnKopija_Click);
            // 
            // txtRezultat
            // 
            this.txtRezultat.Location = new Point(12, 80);
            this.txtRezultat.Multiline = true;
            this.txtRezultat.Name = "txtRezultat";
            this.txtRezultat.ReadOnly = true;
            this.txtRezultat.ScrollBars = ScrollBars.Vertical;
            this.txtRezultat.Size = new Size(460, 100);
            this.txtRezultat.TabIndex = 1;
            // 
            // Kopija
            // 
            this.ClientSize = new Size(484, 192);
            this.Controls.Add(this.lblMapa);
            this.Controls.Add(this.btnKopija);
            this.Controls.Add(this.txtRezultat);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Kopija";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
