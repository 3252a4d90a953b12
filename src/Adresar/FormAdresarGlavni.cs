/*
 * Shows public.partneri in a read-only grid with an edit panel and runs as a modal dialog. Every
 * current-cell change copies that row into the text boxes and the partnerid field. Spremi inserts
 * when that field is 0 and updates otherwise, then reloads and reselects. Novi clears the panel
 * and sets partnerid to 0. In pick mode, the Izaberi button, a double-click or Enter stores the
 * current row in izabrani and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Npgsql;
using Uvijek;

namespace Adresar
{
    public class FormAdresarGlavni : Form
    {
        /// <summary>
        /// partnerid is the row the edit panel belongs to, 0 for a new partner; pocetniid only
        /// chooses the row selected on load.
        /// </summary>
        private int partnerid, pocetniid;
        private bool izbor;
        private Adresar_funkc.partner_struct izabrani;
        private DataGridView dgv;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBox txtNaziv;
        private TextBox txtUlica;
        private TextBox txtBroj;
        private TextBox txtMjesto;
        private TextBox txtDrzava;
        private TextBox txtIban;
        private Button btnNovi;
        private Button btnSpremi;
        private Button btnIzaberi;
        private Label lblPoruka;

        // izbor: prozor je otvoren za izbor partnera ([Izaberi], dvoklik ili Enter na popisu)
        private FormAdresarGlavni(int _partnerid, bool _izbor)
        {
            InitializeComponent();
            pocetniid = _partnerid;
            // Pick mode and the Izaberi button's visibility are set together; outside pick mode,
            // izaberi and the Enter handler do nothing.
            izbor = btnIzaberi.Visible = _izbor;
        }

        // otvara adresar; vraća izabranog partnera, partnerid 0 kad nije izabran nijedan
        public static Adresar_funkc.partner_struct vratipartnera(Adresar_funkc.partner_struct partner, bool izbor)
        {
            // Only partnerid is taken from the argument. izabrani is a struct, so the returned
            // copy outlives the disposed form; without a pick, its string fields are null rather
            // than empty.
            using (var f = new FormAdresarGlavni(partner.partnerid, izbor))
            {
                f.ShowDialog();
                return f.izabrani;
            }
        }

        private void punidgv(int id)
        {
            // The __ columns carry the raw key, street and house number that partner() reads
            // beside the display columns. concat_ws skips NULLs, so street Ilica with a NULL
            // number shows as Ilica.
            dgv.DataSource = Baze.VratiTablicu("SELECT partnerid AS __partnerid, naziv AS \"Naziv\", concat_ws(' ', ulica, broj_ulice) AS \"Ulica i broj\", " +
                "mjesto AS \"Mjesto\", drzava AS \"Država\", iban AS \"IBAN\", ulica AS __ulica, broj_ulice AS __broj_ulice FROM public.partneri ORDER BY naziv", null);
            Baze.MakniKolone(dgv);
            dgv.AutoResizeColumns();
            if (dgv.Rows.Count == 0) btnNovi_Click(null, null);
            foreach (DataGridViewRow r in dgv.Rows)
                if ((int)r.Cells["__partnerid"].Value == id) dgv.CurrentCell = r.Cells["Naziv"];
        }

        /// <summary>
        /// Cells holding DB NULL become empty strings through DBNull.ToString. tekst joins name,
        /// displayed street and number, and place, e.g. Naziv d.o.o., Ilica 5, Zagreb.
        /// </summary>
        private static Adresar_funkc.partner_struct partner(DataGridViewRow r)
        {
            var p = new Adresar_funkc.partner_struct
            {
                partnerid = (int)r.Cells["__partnerid"].Value, naziv = r.Cells["Naziv"].Value.ToString(),
                ulica = r.Cells["__ulica"].Value.ToString(), broj_ulice = r.Cells["__broj_ulice"].Value.ToString(),
                mjesto = r.Cells["Mjesto"].Value.ToString(), drzava = r.Cells["Država"].Value.ToString(), iban = r.Cells["IBAN"].Value.ToString()
            };
            p.tekst = p.naziv + ", " + r.Cells["Ulica i broj"].Value + ", " + p.mjesto;
            return p;
        }

        private void izaberi()
        {
            if (!izbor || dgv.CurrentRow == null) return;
            izabrani = partner(dgv.CurrentRow);
            DialogResult = DialogResult.OK;
        }

        private void FormAdresarGlavni_Load(object sender, EventArgs e)
        {
            punidgv(pocetniid);
        }

        private void dgv_CurrentCellChanged(object sender, EventArgs e)
        {
            if (dgv.CurrentRow == null) return;
            var p = partner(dgv.CurrentRow);
            partnerid = p.partnerid;
            txtNaziv.Text = p.naziv; txtUlica.Text = p.ulica; txtBroj.Text = p.broj_ulice;
            txtMjesto.Text = p.mjesto; txtDrzava.Text = p.drzava; txtIban.Text = p.iban;
            lblPoruka.Text = "";
        }

        private void btnIzaberi_Click(object sender, EventArgs e)
        {
            izaberi();
        }

        private void dgv_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0) izaberi();
        }

        private void dgv_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter || !izbor) return;
            // SuppressKeyPress keeps the grid from handling Enter itself, which would move the
            // current row down before izaberi reads it.
            e.SuppressKeyPress = e.Handled = true;
            izaberi();
        }

        private void btnNovi_Click(object sender, EventArgs e)
        {
            partnerid = 0;
            txtNaziv.Text = txtUlica.Text = txtBroj.Text = txtMjesto.Text = txtIban.Text = "";
            txtDrzava.Text = "HR";
            lblPoruka.Text = "Novi partner";
            txtNaziv.Focus();
        }

        // novi partner (partnerid 0) se upisuje, postojeći mijenja
        private void btnSpremi_Click(object sender, EventArgs e)
        {
            if (txtNaziv.Text.Trim() == "") { lblPoruka.Text = "Upišite naziv partnera!"; return; }
            string[] polja = { "naziv", "ulica", "broj_ulice", "mjesto", "drzava", "iban" };
            TextBox[] tb = { txtNaziv, txtUlica, txtBroj, txtMjesto, txtDrzava, txtIban };
            var par = new List<NpgsqlParameter>();
            var postavi = new List<string>();
            for (int i = 0; i < polja.Length; i++)
            {
                string vrijednost = tb[i].Text.Trim();
                // iban and drzava have every space removed and are uppercased instead of trimmed,
                // e.g. ' hr' becomes HR.
                if (polja[i] == "iban" || polja[i] == "drzava") vrijednost = tb[i].Text.Replace(" ", "").ToUpper();
                par.Add(new NpgsqlParameter("@" + polja[i], vrijednost));
                postavi.Add(polja[i] + "=@" + polja[i]);
            }
            par.Add(new NpgsqlParameter("@partnerid", partnerid));
            string sql = partnerid == 0
                ? "INSERT INTO public.partneri (" + string.Join(", ", polja) + ") VALUES (@" + string.Join(", @", polja) + ")"
                : "UPDATE public.partneri SET " + string.Join(", ", postavi) + " WHERE partnerid=@partnerid";
            // RETURNING makes both statements yield a key: the new one after INSERT, the same one
            // after UPDATE. A null result leaves the grid and message unchanged.
            var id = Baze.npgsqlScalar(sql + " RETURNING partnerid", null, true, par.ToArray());
            if (id == null) return;
            // Reselecting the saved row runs dgv_CurrentCellChanged, which copies its partnerid
            // back, so a second Spremi updates instead of inserting again.
            punidgv((int)id);
            // Set after punidgv because the cell change it causes clears lblPoruka.
            lblPoruka.Text = "Partner je spremljen.";
        }

        private void InitializeComponent()
        {
            this.dgv = new DataGridView();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.txtNaziv = new TextBox();
            this.txtUlica = new TextBox();
            this.txtBroj = new TextBox();
            this.txtMjesto = new TextBox();
            this.txtDrzava = new TextBox();
            this.txtIban = new TextBox();
            this.btnNovi = new Button();
            this.btnSpremi = new Button();
            this.btnIzaberi = new Button();
            this.lblPoruka = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv.Location = new Point(12, 12);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.ReadOnly = true;
            this.dgv.RowHeadersVisible = false;
            this.dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new Size(736, 260);
            this.dgv.TabIndex = 0;
            this.dgv.CellDoubleClick += new DataGridViewCellEventHandler(this.dgv_CellDoubleClick);
            this.dgv.CurrentCellChanged += new EventHandler(this.dgv_CurrentCellChanged);
            this.dgv.KeyDown += new KeyEventHandler(this.dgv_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label1.Location = new Point(12, 285);
            this.label1.Name = "label1";
            this.label1.Text = "Naziv";
            // 
            // txtNaziv
            // 
            this.txtNaziv.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtNaziv.Location = new Point(110, 282);
            this.txtNaziv.MaxLength = 70;
            this.txtNaziv.Name = "txtNaziv";
            this.txtNaziv.Size = new Size(400, 20);
            this.txtNaziv.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label2.Location = new Point(12, 311);
            this.label2.Name = "label2";
            this.label2.Text = "Ulica i broj";
            // 
            // txtUlica
            // 
            this.txtUlica.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtUlica.Location = new Point(110, 308);
            this.txtUlica.MaxLength = 70;
            this.txtUlica.Name = "txtUlica";
            this.txtUlica.Size = new Size(330, 20);
            this.txtUlica.TabIndex = 2;
            // 
            // txtBroj
            // 
            this.txtBroj.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtBroj.Location = new Point(446, 308);
            this.txtBroj.MaxLength = 10;
            this.txtBroj.Name = "txtBroj";
            this.txtBroj.Size = new Size(64, 20);
            this.txtBroj.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label3.Location = new Point(12, 337);
            this.label3.Name = "label3";
            this.label3.Text = "Mjesto, država";
            // 
            // txtMjesto
            // 
            this.txtMjesto.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtMjesto.Location = new Point(110, 334);
            this.txtMjesto.MaxLength = 70;
            this.txtMjesto.Name = "txtMjesto";
            this.txtMjesto.Size = new Size(330, 20);
            this.txtMjesto.TabIndex = 4;
            // 
            // txtDrzava
            // 
            this.txtDrzava.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtDrzava.CharacterCasing = CharacterCasing.Upper;
            this.txtDrzava.Location = new Point(446, 334);
            this.txtDrzava.MaxLength = 2;
            this.txtDrzava.Name = "txtDrzava";
            this.txtDrzava.Size = new Size(30, 20);
            this.txtDrzava.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label4.Location = new Point(12, 363);
            this.label4.Name = "label4";
            this.label4.Text = "IBAN";
            // 
            // txtIban
            // 
            this.txtIban.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtIban.CharacterCasing = CharacterCasing.Upper;
            this.txtIban.Location = new Point(110, 360);
            this.txtIban.MaxLength = 42;
            this.txtIban.Name = "txtIban";
            this.txtIban.Size = new Size(250, 20);
            this.txtIban.TabIndex = 6;
            // 
            // btnNovi
            // 
            this.btnNovi.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnNovi.Location = new Point(110, 392);
            this.btnNovi.Name = "btnNovi";
            this.btnNovi.Size = new Size(90, 23);
            this.btnNovi.TabIndex = 8;
            this.btnNovi.Text = "Novi";
            this.btnNovi.Click += new EventHandler(this.btnNovi_Click);
            // 
            // btnSpremi
            // 
            this.btnSpremi.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnSpremi.Location = new Point(206, 392);
            this.btnSpremi.Name = "btnSpremi";
            this.btnSpremi.Size = new Size(90, 23);
            this.btnSpremi.TabIndex = 7;
            this.btnSpremi.Text = "Spremi";
            this.btnSpremi.Click += new EventHandler(this.btnSpremi_Click);
            // 
            // btnIzaberi
            // 
            this.btnIzaberi.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnIzaberi.Location = new Point(658, 392);
            this.btnIzaberi.Name = "btnIzaberi";
            this.btnIzaberi.Size = new Size(90, 23);
            this.btnIzaberi.TabIndex = 9;
            this.btnIzaberi.Text = "Izaberi";
            this.btnIzaberi.Click += new EventHandler(this.btnIzaberi_Click);
            // 
            // lblPoruka
            // 
            this.lblPoruka.AutoSize = true;
            this.lblPoruka.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblPoruka.ForeColor = Color.Red;
            this.lblPoruka.Location = new Point(310, 397);
            this.lblPoruka.Name = "lblPoruka";
            // 
            // FormAdresarGlavni
            // 
            this.ClientSize = new Size(760, 427);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtNaziv);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtUlica);
            this.Controls.Add(this.txtBroj);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtMjesto);
            this.Controls.Add(this.txtDrzava);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtIban);
            this.Controls.Add(this.btnNovi);
            this.Controls.Add(this.btnSpremi);
            this.Controls.Add(this.btnIzaberi);
            this.Controls.Add(this.lblPoruka);
            this.Name = "FormAdresarGlavni";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Adresar - partneri";
            this.Load += new EventHandler(this.FormAdresarGlavni_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
