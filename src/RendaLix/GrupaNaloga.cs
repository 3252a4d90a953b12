/*
 * Lets the user pick a grupanaloga row or create one, in the schema and database named by
 * Baze.imeshemeVIRMANI and Baze.imebazeVIRMANI. It runs as a modal dialog whose DialogResult
 * reports the outcome: Yes with grupanalogaid set after a pick or a successful insert, Retry from
 * Promjena baze. Load fills both purpose combos from embedded CSV resources, applies the
 * checkbox's enabled state, then fills the grid newest first. grupaNaloga_struct separately loads
 * one group's saved fields by id.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Npgsql;
using Uvijek;

namespace RendaLix
{
    public class GrupaNaloga : Form
    {
        /// <summary>
        /// Set only by izaberi, and meaningful only when the dialog ended with Yes.
        /// </summary>
        public int grupanalogaid;
        private dgvEnter dgv;
        private Button btnIzaberi;
        private Button btnPromjenaBaze;
        private GroupBox grpNovaGrupa;
        private Label label1;
        private myTextBox mtbNaziv;
        private CheckBox checkBoxBatchBooking;
        private Label label2;
        private myComboBox comboBoxKategorijaNamjene;
        private Label label3;
        private myComboBox comboBoxSifraNamjene;
        private Label label4;
        private myTextBox mtbModelPrimatelja;
        private myTextBox mtbPnbPrimatelja;
        private Button btnNovaGrupa;
        private Label lblGreska;

        public GrupaNaloga(bool promjenaBaze)
        {
            InitializeComponent();
            btnPromjenaBaze.Visible = promjenaBaze;
        }

        // podaci grupe naloga; za 0 prazno
        public struct grupaNaloga_struct
        {
            public string naziv, kategorijanamjene, sifranamjene, modelprimatelja, pnbprimatelja;
            public bool batchbooking;
            /// <summary>
            /// A struct constructor must assign every field before it returns, so all fields are
            /// set to empty and false before the early returns for id 0 or a missing row.
            /// </summary>
            public grupaNaloga_struct(int grupanalogaid)
            {
                naziv = kategorijanamjene = sifranamjene = modelprimatelja = pnbprimatelja = "";
                batchbooking = false;
                if (grupanalogaid == 0) return;
                DataTable t = Baze.VratiTablicu("SELECT * FROM " + Baze.imeshemeVIRMANI + ".grupanaloga WHERE grupanalogaid=" + grupanalogaid, Postavke.UcitajConnectionString(Baze.imebazeVIRMANI));
                if (t.Rows.Count == 0) return;
                DataRow r = t.Rows[0];
                naziv = r["naziv"].ToString();
                // A NULL batchbooking reads as false.
                batchbooking = r["batchbooking"] != DBNull.Value && (bool)r["batchbooking"];
                kategorijanamjene = r["kategorijanamjene"].ToString();
                sifranamjene = r["sifranamjene"].ToString();
                modelprimatelja = r["modelprimatelja"].ToString();
                pnbprimatelja = r["pnbprimatelja"].ToString();
            }
        }

        private void GrupaNaloga_Load(object sender, EventArgs e)
        {
            var asm = Assembly.GetExecutingAssembly();
            // The field is reassigned to whatever puniComboTablica returns, so later reads of
            // SelectedValue go through that object.
            comboBoxSifraNamjene = combo.puniComboTablica(Tekst.csvUDataTable(asm.GetManifestResourceStream("RendaLix.Resources.SifraNamjene.csv")), comboBoxSifraNamjene, true);
            comboBoxKategorijaNamjene = combo.puniComboTablica(Tekst.csvUDataTable(asm.GetManifestResourceStream("RendaLix.Resources.KategorijaNamjene.csv")), comboBoxKategorijaNamjene, true);
            // Called directly because the checkbox starts unchecked and CheckedChanged has not
            // fired; this leaves the four batch fields disabled.
            checkBoxBatchBooking_CheckedChanged(null, null);
            punidgv();
        }

        private void punidgv()
        {
            // Newest change date comes first, with ties broken by higher id, so a group created
            // today lands at the top.
            dgv.DataSource = Baze.VratiTablicu("SELECT naziv as \"Naziv\", datumpromjene as \"Datum promjene\", batchbooking as \"Batch booking\", grupanalogaid as __grupanalogaid FROM " + Baze.imeshemeVIRMANI + ".grupanaloga ORDER BY datumpromjene desc, grupanalogaid desc", Postavke.UcitajConnectionString(Baze.imebazeVIRMANI));
            Baze.MakniKolone(dgv);
            dgv.Columns["Naziv"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        private void izaberi(int id)
        {
            grupanalogaid = id;
            DialogResult = DialogResult.Yes;
        }

        private void btnIzaberi_Click(object sender, EventArgs e)
        {
            // With no current row, as in an empty table, nothing happens.
            if (dgv.CurrentRow != null) izaberi((int)dgv.CurrentRow.Cells["__grupanalogaid"].Value);
        }

        private void dgv_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0) btnIzaberi_Click(sender, e);
        }

        private void dgv_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) return;
            e.Handled = true;
            btnIzaberi_Click(sender, e);
        }

        private void btnPromjenaBaze_Click(object sender, EventArgs e)
        {
            // Retry closes the dialog with grupanalogaid left unchanged.
            DialogResult = DialogResult.Retry;
        }

        private void checkBoxBatchBooking_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxKategorijaNamjene.Enabled = comboBoxSifraNamjene.Enabled = mtbModelPrimatelja.Enabled = mtbPnbPrimatelja.Enabled = checkBoxBatchBooking.Checked;
        }

        // nova grupa se sprema i odmah izabire
        private void btnNovaGrupa_Click(object sender, EventArgs e)
        {
            bool bb = checkBoxBatchBooking.Checked;
            // Read before validation because the checks need it; a null SelectedValue becomes an
            // empty string.
            string kategorija = bb ? (comboBoxKategorijaNamjene.SelectedValue ?? "").ToString() : "";
            lblGreska.Text = "";
            // else if shows only the first failing rule. lblGreska was cleared above, so its text
            // alone tells whether to stop.
            if (mtbNaziv.Text.Trim() == "") lblGreska.Text = "Upišite naziv grupe naloga!";
            else if (bb && kategorija.Trim() == "") lblGreska.Text = "Za batch booking izaberite kategoriju namjene!";
            if (lblGreska.Text != "") return;

            // ibanplatiteljaid is always 0 and datumpromjene is today's date. Without batch
            // booking, the four purpose fields are stored as empty strings; with it, the model is
            // uppercased, e.g. hr00 becomes HR00.
            object id = Baze.npgsqlScalar(BazaVirmani.grupanaloga().kreirajCmdInsert() + " RETURNING grupanalogaid", Postavke.UcitajConnectionString(Baze.imebazeVIRMANI), true, new[]
            {
                new NpgsqlParameter("@ibanplatiteljaid", (object)0),
                new NpgsqlParameter("@naziv", mtbNaziv.Text.Trim()),
                new NpgsqlParameter("@datumpromjene", DateTime.Today),
                new NpgsqlParameter("@batchbooking", bb),
                new NpgsqlParameter("@kategorijanamjene", kategorija),
                new NpgsqlParameter("@sifranamjene", bb ? (comboBoxSifraNamjene.SelectedValue ?? "").ToString() : ""),
                new NpgsqlParameter("@modelprimatelja", bb ? mtbModelPrimatelja.Text.Trim().ToUpper() : ""),
                new NpgsqlParameter("@pnbprimatelja", bb ? mtbPnbPrimatelja.Text.Trim() : "")
            });
            // A null id leaves the dialog open with the typed values.
            if (id != null) izaberi((int)id);
        }

        /// <summary>
        /// mtbModelPrimatelja starts as HR within its four-character limit. The fixed dialog border
        /// with no maximize or minimize box keeps the absolute layout in place.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgv = new dgvEnter();
            this.btnIzaberi = new Button();
            this.btnPromjenaBaze = new Button();
            this.grpNovaGrupa = new GroupBox();
            this.label1 = new Label();
            this.mtbNaziv = new myTextBox();
            this.checkBoxBatchBooking = new CheckBox();
            this.label2 = new Label();
            this.comboBoxKategorijaNamjene = new myComboBox();
            this.label3 = new Label();
            this.comboBoxSifraNamjene = new myComboBox();
            this.label4 = new Label();
            this.mtbModelPrimatelja = new myTextBox();
            this.mtbPnbPrimatelja = new myTextBox();
            this.btnNovaGrupa = new Button();
            this.lblGreska = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.grpNovaGrupa.SuspendLayout();
            this.SuspendLayout();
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
            this.dgv.Location = new Point(12, 12);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.ReadOnly = true;
            this.dgv.RowHeadersVisible = false;
            this.dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new Size(496, 220);
            this.dgv.StandardTab = true;
            this.dgv.TabIndex = 0;
            this.dgv.CellDoubleClick += new DataGridViewCellEventHandler(this.dgv_CellDoubleClick);
            this.dgv.KeyDown += new KeyEventHandler(this.dgv_KeyDown);
            // 
            // btnIzaberi
            // 
            this.btnIzaberi.Location = new Point(12, 238);
            this.btnIzaberi.Name = "btnIzaberi";
            this.btnIzaberi.Size = new Size(120, 25);
            this.btnIzaberi.TabIndex = 1;
            this.btnIzaberi.Text = "Izaberi";
            this.btnIzaberi.Click += new EventHandler(this.btnIzaberi_Click);
            // 
            // btnPromjenaBaze
            // 
            this.btnPromjenaBaze.Location = new Point(388, 238);
            this.btnPromjenaBaze.Name = "btnPromjenaBaze";
            this.btnPromjenaBaze.Size = new Size(120, 25);
            this.btnPromjenaBaze.TabIndex = 3;
            this.btnPromjenaBaze.Text = "Promjena baze";
            this.btnPromjenaBaze.Click += new EventHandler(this.btnPromjenaBaze_Click);
            // 
            // grpNovaGrupa
            // 
            this.grpNovaGrupa.Controls.Add(this.label1);
            this.grpNovaGrupa.Controls.Add(this.mtbNaziv);
            this.grpNovaGrupa.Controls.Add(this.checkBoxBatchBooking);
            this.grpNovaGrupa.Controls.Add(this.label2);
            this.grpNovaGrupa.Controls.Add(this.comboBoxKategorijaNamjene);
            this.grpNovaGrupa.Controls.Add(this.label3);
            this.grpNovaGrupa.Controls.Add(this.comboBoxSifraNamjene);
            this.grpNovaGrupa.Controls.Add(this.label4);
            this.grpNovaGrupa.Controls.Add(this.mtbModelPrimatelja);
            this.grpNovaGrupa.Controls.Add(this.mtbPnbPrimatelja);
            this.grpNovaGrupa.Controls.Add(this.btnNovaGrupa);
            this.grpNovaGrupa.Controls.Add(this.lblGreska);
            this.grpNovaGrupa.Location = new Point(12, 272);
            this.grpNovaGrupa.Name = "grpNovaGrupa";
            this.grpNovaGrupa.Size = new Size(496, 210);
            this.grpNovaGrupa.TabIndex = 2;
            this.grpNovaGrupa.TabStop = false;
            this.grpNovaGrupa.Text = "Nova grupa naloga";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(10, 25);
            this.label1.Name = "label1";
            this.label1.Text = "Naziv";
            // 
            // mtbNaziv
            // 
            this.mtbNaziv.Location = new Point(140, 22);
            this.mtbNaziv.MaxLength = 50;
            this.mtbNaziv.Name = "mtbNaziv";
            this.mtbNaziv.Size = new Size(340, 20);
            this.mtbNaziv.TabIndex = 0;
            // 
            // checkBoxBatchBooking
            // 
            this.checkBoxBatchBooking.AutoSize = true;
            this.checkBoxBatchBooking.Location = new Point(140, 50);
            this.checkBoxBatchBooking.Name = "checkBoxBatchBooking";
            this.checkBoxBatchBooking.TabIndex = 1;
            this.checkBoxBatchBooking.Text = "Batch booking (skupno terećenje)";
            this.checkBoxBatchBooking.CheckedChanged += new EventHandler(this.checkBoxBatchBooking_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(10, 81);
            this.label2.Name = "label2";
            this.label2.Text = "Kategorija namjene";
            // 
            // comboBoxKategorijaNamjene
            // 
            this.comboBoxKategorijaNamjene.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxKategorijaNamjene.DropDownWidth = 400;
            this.comboBoxKategorijaNamjene.Location = new Point(140, 78);
            this.comboBoxKategorijaNamjene.Name = "comboBoxKategorijaNamjene";
            this.comboBoxKategorijaNamjene.Size = new Size(340, 21);
            this.comboBoxKategorijaNamjene.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(10, 108);
            this.label3.Name = "label3";
            this.label3.Text = "Šifra namjene";
            // 
            // comboBoxSifraNamjene
            // 
            this.comboBoxSifraNamjene.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSifraNamjene.DropDownWidth = 400;
            this.comboBoxSifraNamjene.Location = new Point(140, 105);
            this.comboBoxSifraNamjene.Name = "comboBoxSifraNamjene";
            this.comboBoxSifraNamjene.Size = new Size(340, 21);
            this.comboBoxSifraNamjene.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(10, 135);
            this.label4.Name = "label4";
            this.label4.Text = "Model i PNB primatelja";
            // 
            // mtbModelPrimatelja
            // 
            this.mtbModelPrimatelja.Location = new Point(140, 132);
            this.mtbModelPrimatelja.MaxLength = 4;
            this.mtbModelPrimatelja.Name = "mtbModelPrimatelja";
            this.mtbModelPrimatelja.Size = new Size(50, 20);
            this.mtbModelPrimatelja.TabIndex = 4;
            this.mtbModelPrimatelja.Text = "HR";
            // 
            // mtbPnbPrimatelja
            // 
            this.mtbPnbPrimatelja.Location = new Point(196, 132);
            this.mtbPnbPrimatelja.MaxLength = 22;
            this.mtbPnbPrimatelja.Name = "mtbPnbPrimatelja";
            this.mtbPnbPrimatelja.Size = new Size(284, 20);
            this.mtbPnbPrimatelja.TabIndex = 5;
            // 
            // btnNovaGrupa
            // 
            this.btnNovaGrupa.Location = new Point(140, 165);
            this.btnNovaGrupa.Name = "btnNovaGrupa";
            this.btnNovaGrupa.Size = new Size(150, 25);
            this.btnNovaGrupa.TabIndex = 6;
            this.btnNovaGrupa.Text = "Kreiraj novu grupu";
            this.btnNovaGrupa.Click += new EventHandler(this.btnNovaGrupa_Click);
            // 
            // lblGreska
            // 
            this.lblGreska.ForeColor = Color.Red;
            this.lblGreska.Location = new Point(296, 160);
            this.lblGreska.Name = "lblGreska";
            this.lblGreska.Size = new Size(190, 40);
            // 
            // GrupaNaloga
            // 
            this.ClientSize = new Size(520, 494);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.btnIzaberi);
            this.Controls.Add(this.grpNovaGrupa);
            this.Controls.Add(this.btnPromjenaBaze);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GrupaNaloga";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Grupa naloga";
            this.Load += new EventHandler(this.GrupaNaloga_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.grpNovaGrupa.ResumeLayout(false);
            this.grpNovaGrupa.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
