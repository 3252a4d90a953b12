/*
 * Edits the settings that payment-order printing and export read from the virmani database: four
 * name/value rows in the maticni table and the list of payer IBANs in ibanplatitelja. On load, the
 * four text boxes are filled through vratiPostavku and the grid through punidgv. Saving the
 * settings checks both numeric fields before it writes anything. The IBAN editor shares the
 * ibanplatiteljaid field across grid clicks, save and delete. Every IBAN change reloads the grid,
 * and the reload also puts the editor back into new-record state.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Npgsql;
using Uvijek;

namespace RendaLix
{
    public class PostavkeVirmani : Form
    {
        /// <summary>
        /// Id of the IBAN row being edited: 0 while a new one is being entered, so a save inserts
        /// rather than updates and delete does nothing; otherwise the id of the grid row last
        /// clicked.
        /// </summary>
        private int ibanplatiteljaid;
        private GroupBox grpPostavke;
        private Label label1;
        private myTextBox mtbMapaDatoteka;
        private Label label2;
        private myTextBox mtbMapaDonosa;
        private Label label3;
        private myTextBox mtbPocetakIspisa;
        private Label label4;
        private myTextBox mtbRazmakIspisa;
        private Button btnSpremi;
        private GroupBox grpIban;
        private dgvEnter dgv;
        private Label label5;
        private myTextBox mtbOpis;
        private Label label6;
        private myTextBox mtbIBAN;
        private Label label7;
        private myTextBox mtbBIC;
        private CheckBox checkBoxGlavni;
        private Button btnNoviIban;
        private Button btnSpremiIban;
        private Button btnBrisiIban;
        private Label lblGreska;
        private Button btnZatvori;

        public PostavkeVirmani()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Built on every call, so each query uses whatever server and password
        /// Postavke.UcitajConnectionString resolves at that moment.
        /// </summary>
        static string cs()
        {
            return Postavke.UcitajConnectionString(Baze.imebazeVIRMANI);
        }

        // postavka iz tablice maticni sheme virmana, "" ako je nema
        public static string vratiPostavku(string naziv)
        {
            // If a name appears in several rows, ORDER BY maticniid LIMIT 1 returns the value from
            // the row with the lowest maticniid.
            return Baze.npgsqlScalar("SELECT postavka FROM " + Baze.imeshemeVIRMANI + ".maticni WHERE nazivpostavke=@naziv ORDER BY maticniid LIMIT 1", cs(), true,
                new[] { new NpgsqlParameter("@naziv", naziv) }, true).ToString();
        }

        private static void spremiPostavku(string naziv, string postavka)
        {
            // Deleting before inserting leaves exactly one row per name after a save, even if
            // duplicates existed; the value is stored trimmed, so " 12 " is saved as "12".
            Baze.npgsqlScalar("DELETE FROM " + Baze.imeshemeVIRMANI + ".maticni WHERE nazivpostavke=@naziv; INSERT INTO " + Baze.imeshemeVIRMANI + ".maticni (nazivpostavke, postavka) VALUES (@naziv, @postavka)", cs(), true,
                new[] { new NpgsqlParameter("@naziv", naziv), new NpgsqlParameter("@postavka", postavka.Trim()) });
        }

        private void PostavkeVirmani_Load(object sender, EventArgs e)
        {
            mtbMapaDatoteka.Text = vratiPostavku("mapadatoteka");
            mtbMapaDonosa.Text = vratiPostavku("mapadonosa");
            mtbPocetakIspisa.Text = vratiPostavku("pocetakispisa");
            mtbRazmakIspisa.Text = vratiPostavku("razmakispisa");
            // Runs after the text boxes are filled; punidgv also clears the IBAN editor, so the
            // form opens ready for a new IBAN.
            punidgv();
        }

        private void btnSpremi_Click(object sender, EventArgs e)
        {
            lblGreska.Text = "";
            // Both numbers are checked before any write, so one bad value leaves all four stored
            // settings unchanged.
            if (!jeBroj(mtbPocetakIspisa.Text) || !jeBroj(mtbRazmakIspisa.Text))
            {
                lblGreska.Text = "Početak i razmak ispisa moraju biti brojevi!";
                return;
            }
            spremiPostavku("mapadatoteka", mtbMapaDatoteka.Text);
            spremiPostavku("mapadonosa", mtbMapaDonosa.Text);
            spremiPostavku("pocetakispisa", mtbPocetakIspisa.Text);
            spremiPostavku("razmakispisa", mtbRazmakIspisa.Text);
            lblGreska.Text = "Postavke spremljene.";
        }

        // kako ga čita ispis virmana (Convert.ToDouble u kulturi programa), bez točke tisućica; prazno je 0
        private static bool jeBroj(string tekst)
        {
            double broj;
            // Blank input passes and is stored as "". Only a leading sign and the culture's
            // decimal separator are accepted; with a comma-decimal culture, " -12,5 " is trimmed
            // and parses, while "12.5" and "1e3" are rejected. Negative values pass.
            return tekst.Trim() == "" || double.TryParse(tekst.Trim(), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out broj);
        }

        #region ... IBAN platitelja ...

        private void punidgv()
        {
            // The id is read back by the alias __ibanplatiteljaid in dgv_CellClick, and the other
            // aliases are the column names used there, so the aliases and those lookups must stay
            // in step.
            dgv.DataSource = Baze.VratiTablicu("SELECT opis as \"Opis\", iban as \"IBAN\", bic as \"BIC\", glavni as \"Glavni\", ibanplatiteljaid as __ibanplatiteljaid FROM " + Baze.imeshemeVIRMANI + ".ibanplatitelja ORDER BY opis", cs());
            Baze.MakniKolone(dgv);
            dgv.Columns["Opis"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // Called with a null sender so the editor is reset without moving focus to mtbOpis;
            // the focus step runs only for a real button click.
            btnNoviIban_Click(null, null);
        }

        private void dgv_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on the column header gives RowIndex -1 and is ignored.
            if (e.RowIndex < 0) return;
            var red = dgv.Rows[e.RowIndex];
            // Unboxing with (int) requires the id column to come back as a 32-bit integer.
            ibanplatiteljaid = (int)red.Cells["__ibanplatiteljaid"].Value;
            mtbOpis.Text = red.Cells["Opis"].Value.ToString();
            mtbIBAN.Text = red.Cells["IBAN"].Value.ToString();
            mtbBIC.Text = red.Cells["BIC"].Value.ToString();
            // A NULL Glavni value arrives as DBNull and is shown as unchecked instead of being
            // cast.
            checkBoxGlavni.Checked = red.Cells["Glavni"].Value != DBNull.Value && (bool)red.Cells["Glavni"].Value;
        }

        private void btnNoviIban_Click(object sender, EventArgs e)
        {
            // Setting the id to 0 is what turns the next save into an insert.
            ibanplatiteljaid = 0;
            // Clears the selection so no grid row appears tied to the emptied editor.
            dgv.ClearSelection();
            mtbOpis.Text = mtbIBAN.Text = mtbBIC.Text = "";
            checkBoxGlavni.Checked = false;
            if (sender != null) mtbOpis.Focus();
        }

        private void btnSpremiIban_Click(object sender, EventArgs e)
        {
            // The normalized value is written back to the box, so the user sees the text that is
            // checked and stored; for example "hr12 3456" becomes "HR123456".
            mtbIBAN.Text = mtbIBAN.Text.Replace(" ", "").ToUpper();
            // The BIC is only trimmed, so inner spaces stay and count toward the 8 or 11 character
            // length.
            mtbBIC.Text = mtbBIC.Text.Trim().ToUpper();
            lblGreska.Text = "";
            // The IBAN is checked first, and the BIC rule is checked only when the IBAN passes, so
            // at most one message is shown.
            if (!kontrolniBroj.provjeriIBAN(mtbIBAN.Text)) lblGreska.Text = "Nije upisan dobar IBAN platitelja!";
            else if (mtbBIC.Text.Length != 8 && mtbBIC.Text.Length != 11) lblGreska.Text = "BIC mora imati 8 ili 11 znakova!";
            if (lblGreska.Text != "") return;

            var b = BazaVirmani.ibanPlatitelja();
            // An id of 0 selects the insert command; otherwise an update limited to that id. The
            // four named parameters fill the command built from b.
            Baze.npgsqlScalar(ibanplatiteljaid == 0 ? b.kreirajCmdInsert() : b.kreirajCmdUpdate("ibanplatiteljaid=" + ibanplatiteljaid), cs(), true, new[]
            {
                new NpgsqlParameter("@opis", mtbOpis.Text.Trim()),
                new NpgsqlParameter("@iban", mtbIBAN.Text),
                new NpgsqlParameter("@bic", mtbBIC.Text),
                new NpgsqlParameter("@glavni", checkBoxGlavni.Checked)
            });
            // The reload also resets the editor, so after saving, the id returns to 0 and the next
            // save inserts.
            punidgv();
        }

        private void btnBrisiIban_Click(object sender, EventArgs e)
        {
            // There is nothing to delete while a new, unsaved record is in the editor.
            if (ibanplatiteljaid == 0) return;
            if (MessageBox.Show("Obrisati IBAN " + mtbIBAN.Text + "?", "Brisanje", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            Baze.npgsql("DELETE FROM " + Baze.imeshemeVIRMANI + ".ibanplatitelja WHERE ibanplatiteljaid=" + ibanplatiteljaid, cs());
            // The reload clears the editor, so the id of the deleted row is not kept.
            punidgv();
        }

        #endregion

        /// <summary>
        /// Lays out the settings group above the IBAN group, with the message label and Zatvori
        /// below them. Zatvori is the CancelButton and returns DialogResult.Cancel, so Esc also
        /// closes the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpPostavke = new GroupBox();
            this.label1 = new Label();
            this.mtbMapaDatoteka = new myTextBox();
            this.label2 = new Label();
            this.mtbMapaDonosa = new myTextBox();
            this.label3 = new Label();
            this.mtbPocetakIspisa = new myTextBox();
            this.label4 = new Label();
            this.mtbRazmakIspisa = new myTextBox();
            this.btnSpremi = new Button();
            this.grpIban = new GroupBox();
            this.dgv = new dgvEnter();
            this.label5 = new Label();
            this.mtbOpis = new myTextBox();
            this.label6 = new Label();
            this.mtbIBAN = new myTextBox();
            this.label7 = new Label();
            this.mtbBIC = new myTextBox();
            this.checkBoxGlavni = new CheckBox();
            this.btnNoviIban = new Button();
            this.btnSpremiIban = new Button();
            this.btnBrisiIban = new Button();
            this.lblGreska = new Label();
            this.btnZatvori = new Button();
            this.grpPostavke.SuspendLayout();
            this.grpIban.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // grpPostavke
            // 
            this.grpPostavke.Controls.Add(this.label1);
            this.grpPostavke.Controls.Add(this.mtbMapaDatoteka);
            this.grpPostavke.Controls.Add(this.label2);
            this.grpPostavke.Controls.Add(this.mtbMapaDonosa);
            this.grpPostavke.Controls.Add(this.label3);
            this.grpPostavke.Controls.Add(this.mtbPocetakIspisa);
            this.grpPostavke.Controls.Add(this.label4);
            this.grpPostavke.Controls.Add(this.mtbRazmakIspisa);
            this.grpPostavke.Controls.Add(this.btnSpremi);
            this.grpPostavke.Location = new Point(12, 12);
            this.grpPostavke.Name = "grpPostavke";
            this.grpPostavke.Size = new Size(536, 160);
            this.grpPostavke.TabIndex = 0;
            this.grpPostavke.TabStop = false;
            this.grpPostavke.Text = "Postavke";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(10, 25);
            this.label1.Name = "label1";
            this.label1.Text = "Mapa SEPA datoteke";
            // 
            // mtbMapaDatoteka
            // 
            this.mtbMapaDatoteka.Location = new Point(170, 22);
            this.mtbMapaDatoteka.Name = "mtbMapaDatoteka";
            this.mtbMapaDatoteka.Size = new Size(350, 20);
            this.mtbMapaDatoteka.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(10, 51);
            this.label2.Name = "label2";
            this.label2.Text = "Mapa knjige UF-a (ufa.csv)";
            // 
            // mtbMapaDonosa
            // 
            this.mtbMapaDonosa.Location = new Point(170, 48);
            this.mtbMapaDonosa.Name = "mtbMapaDonosa";
            this.mtbMapaDonosa.Size = new Size(350, 20);
            this.mtbMapaDonosa.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(10, 77);
            this.label3.Name = "label3";
            this.label3.Text = "Početak ispisa HUB-3 (pt)";
            // 
            // mtbPocetakIspisa
            // 
            this.mtbPocetakIspisa.Location = new Point(170, 74);
            this.mtbPocetakIspisa.Name = "mtbPocetakIspisa";
            this.mtbPocetakIspisa.Size = new Size(80, 20);
            this.mtbPocetakIspisa.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(10, 103);
            this.label4.Name = "label4";
            this.label4.Text = "Razmak ispisa HUB-3 (pt)";
            // 
            // mtbRazmakIspisa
            // 
            this.mtbRazmakIspisa.Location = new Point(170, 100);
            this.mtbRazmakIspisa.Name = "mtbRazmakIspisa";
            this.mtbRazmakIspisa.Size = new Size(80, 20);
            this.mtbRazmakIspisa.TabIndex = 3;
            // 
            // btnSpremi
            // 
            this.btnSpremi.Location = new Point(170, 126);
            this.btnSpremi.Name = "btnSpremi";
            this.btnSpremi.Size = new Size(140, 25);
            this.btnSpremi.TabIndex = 4;
            this.btnSpremi.Text = "Spremi postavke";
            this.btnSpremi.Click += new EventHandler(this.btnSpremi_Click);
            // 
            // grpIban
            // 
            this.grpIban.Controls.Add(this.dgv);
            this.grpIban.Controls.Add(this.label5);
            this.grpIban.Controls.Add(this.mtbOpis);
            this.grpIban.Controls.Add(this.label6);
            this.grpIban.Controls.Add(this.mtbIBAN);
            this.grpIban.Controls.Add(this.label7);
            this.grpIban.Controls.Add(this.mtbBIC);
            this.grpIban.Controls.Add(this.checkBoxGlavni);
            this.grpIban.Controls.Add(this.btnNoviIban);
            this.grpIban.Controls.Add(this.btnSpremiIban);
            this.grpIban.Controls.Add(this.btnBrisiIban);
            this.grpIban.Location = new Point(12, 180);
            this.grpIban.Name = "grpIban";
            this.grpIban.Size = new Size(536, 290);
            this.grpIban.TabIndex = 1;
            this.grpIban.TabStop = false;
            this.grpIban.Text = "IBAN platitelja";
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.AllowUserToResizeRows = false;
            this.dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgv.BackgroundColor = Color.LightSteelBlue;
            this.dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dgv.Location = new Point(10, 20);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.ReadOnly = true;
            this.dgv.RowHeadersVisible = false;
            this.dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new Size(516, 150);
            this.dgv.StandardTab = true;
            this.dgv.TabIndex = 0;
            this.dgv.CellClick += new DataGridViewCellEventHandler(this.dgv_CellClick);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(10, 181);
            this.label5.Name = "label5";
            this.label5.Text = "Opis";
            // 
            // mtbOpis
            // 
            this.mtbOpis.Location = new Point(60, 178);
            this.mtbOpis.MaxLength = 100;
            this.mtbOpis.Name = "mtbOpis";
            this.mtbOpis.Size = new Size(466, 20);
            this.mtbOpis.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(10, 207);
            this.label6.Name = "label6";
            this.label6.Text = "IBAN";
            // 
            // mtbIBAN
            // 
            this.mtbIBAN.Location = new Point(60, 204);
            this.mtbIBAN.MaxLength = 34;
            this.mtbIBAN.Name = "mtbIBAN";
            this.mtbIBAN.Size = new Size(200, 20);
            this.mtbIBAN.TabIndex = 2;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(280, 207);
            this.label7.Name = "label7";
            this.label7.Text = "BIC";
            // 
            // mtbBIC
            // 
            this.mtbBIC.Location = new Point(320, 204);
            this.mtbBIC.MaxLength = 11;
            this.mtbBIC.Name = "mtbBIC";
            this.mtbBIC.Size = new Size(110, 20);
            this.mtbBIC.TabIndex = 3;
            // 
            // checkBoxGlavni
            // 
            this.checkBoxGlavni.AutoSize = true;
            this.checkBoxGlavni.Location = new Point(450, 206);
            this.checkBoxGlavni.Name = "checkBoxGlavni";
            this.checkBoxGlavni.TabIndex = 4;
            this.checkBoxGlavni.Text = "Glavni";
            // 
            // btnNoviIban
            // 
            this.btnNoviIban.Location = new Point(60, 240);
            this.btnNoviIban.Name = "btnNoviIban";
            this.btnNoviIban.Size = new Size(110, 25);
            this.btnNoviIban.TabIndex = 5;
            this.btnNoviIban.Text = "Novi IBAN";
            this.btnNoviIban.Click += new EventHandler(this.btnNoviIban_Click);
            // 
            // btnSpremiIban
            // 
            this.btnSpremiIban.Location = new Point(180, 240);
            this.btnSpremiIban.Name = "btnSpremiIban";
            this.btnSpremiIban.Size = new Size(110, 25);
            this.btnSpremiIban.TabIndex = 6;
            this.btnSpremiIban.Text = "Spremi IBAN";
            this.btnSpremiIban.Click += new EventHandler(this.btnSpremiIban_Click);
            // 
            // btnBrisiIban
            // 
            this.btnBrisiIban.Location = new Point(300, 240);
            this.btnBrisiIban.Name = "btnBrisiIban";
            this.btnBrisiIban.Size = new Size(110, 25);
            this.btnBrisiIban.TabIndex = 7;
            this.btnBrisiIban.Text = "Briši IBAN";
            this.btnBrisiIban.Click += new EventHandler(this.btnBrisiIban_Click);
            // 
            // lblGreska
            // 
            this.lblGreska.ForeColor = Color.Red;
            this.lblGreska.Location = new Point(12, 480);
            this.lblGreska.Name = "lblGreska";
            this.lblGreska.Size = new Size(400, 25);
            // 
            // btnZatvori
            // 
            this.btnZatvori.DialogResult = DialogResult.Cancel;
            this.btnZatvori.Location = new Point(438, 478);
            this.btnZatvori.Name = "btnZatvori";
            this.btnZatvori.Size = new Size(110, 25);
            this.btnZatvori.TabIndex = 2;
            this.btnZatvori.Text = "Zatvori";
            // 
            // PostavkeVirmani
            // 
            this.CancelButton = this.btnZatvori;
            this.ClientSize = new Size(560, 514);
            this.Controls.Add(this.grpPostavke);
            this.Controls.Add(this.grpIban);
            this.Controls.Add(this.lblGreska);
            this.Controls.Add(this.btnZatvori);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PostavkeVirmani";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Postavke Virmana";
            this.Load += new EventHandler(this.PostavkeVirmani_Load);
            this.grpPostavke.ResumeLayout(false);
            this.grpPostavke.PerformLayout();
            this.grpIban.ResumeLayout(false);
            this.grpIban.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
