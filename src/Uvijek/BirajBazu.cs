/*
 * Lets the user pick a database and a schema on the configured server, then publishes the choice
 * through Baze's static fields. The constructor lists every database except templates and
 * postgres, each with its comment, and fills the schema list for the initial selection. Each
 * change of database opens a new connection to that database and lists its schemas, skipping pg_
 * ones and information_schema. The schema box can be edited, so a typed name that is not in the
 * list is also accepted.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Uvijek
{
    // izbor baze i sheme na serveru; U redu postavlja Baze.IMEBAZE, IMESHEME, SERVER, SIFRA i opise
    public class BirajBazu : Form
    {
        private Label lblBaza;
        private ComboBox comboBaza;
        private Label lblShema;
        private ComboBox comboShema;
        private Button btnOK;
        private Button btnOdustani;

        /// <summary>
        /// The server and password are read from postavke.xml once, and every connection this
        /// dialog opens uses them instead of the current Baze values.
        /// </summary>
        readonly string server = Postavke.vratiPostavku("ConnectionString", "server");
        readonly string sifra = Postavke.vratiPostavku("ConnectionString", "password");
        /// <summary>
        /// Schemas of the selected database, kept so btnOK_Click can look up the description of the
        /// chosen schema.
        /// </summary>
        DataTable tSheme = new DataTable();

        public BirajBazu(string vrsta)
        {
            InitializeComponent();
            Text = "Izbor baze - " + vrsta + " (" + server + ")";
            comboBaza.DisplayMember = "prikaz";
            comboBaza.ValueMember = "ime";
            // prikaz adds " - comment" only when a comment exists: a NULL comment makes the
            // concatenation NULL and COALESCE replaces it with '', so a database "firma" without a
            // comment is shown as "firma".
            comboBaza.DataSource = Baze.VratiTablicu("SELECT datname AS ime, COALESCE(shobj_description(oid,'pg_database'),'') AS opis, " +
                "datname || COALESCE(' - ' || shobj_description(oid,'pg_database'),'') AS prikaz FROM pg_database " +
                "WHERE NOT datistemplate AND datname <> 'postgres' ORDER BY 1", Postavke.UcitajConnectionString("postgres", server, sifra));
            comboBaza.SelectedIndexChanged += new EventHandler(comboBaza_SelectedIndexChanged);
            // Called directly once so the schema list is filled for the database selected after
            // binding.
            comboBaza_SelectedIndexChanged(null, null);
        }

        // sheme izabrane baze
        private void comboBaza_SelectedIndexChanged(object sender, EventArgs e)
        {
            string ime = comboBaza.SelectedValue as string;
            // With no selected database, SelectedValue is null and the schema list keeps its
            // previous content.
            if (ime == null) return;
            tSheme = Baze.VratiTablicu("SELECT nspname AS ime, COALESCE(obj_description(oid,'pg_namespace'),'') AS opis FROM pg_namespace " +
                "WHERE nspname !~ '^pg_' AND nspname <> 'information_schema' ORDER BY 1", Postavke.UcitajConnectionString(ime, server, sifra));
            comboShema.DisplayMember = "ime";
            comboShema.DataSource = tSheme;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The name comes from the box text, trimmed and lowercased, so a typed "Firma " is
            // used as "firma".
            string shema = comboShema.Text.Trim().ToLower();
            string ime = comboBaza.SelectedValue as string;
            if (ime == null || shema == "")
            {
                MessageBox.Show("Izaberite bazu i upišite ili izaberite shemu!");
                return;
            }
            // Single quotes are doubled for DataTable.Select filter syntax; a typed schema that is
            // not in the list matches nothing and gets an empty description.
            var s = tSheme.Select("ime='" + shema.Replace("'", "''") + "'");
            Baze.SERVER = server;
            Baze.SIFRA = sifra;
            Baze.IMEBAZE = ime;
            Baze.OPISBAZE = ((DataRowView)comboBaza.SelectedItem)["opis"].ToString();
            Baze.IMESHEME = shema;
            Baze.OPISSHEME = s.Length > 0 ? s[0]["opis"].ToString() : "";
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblBaza = new Label();
            this.comboBaza = new ComboBox();
            this.lblShema = new Label();
            this.comboShema = new ComboBox();
            this.btnOK = new Button();
            this.btnOdustani = new Button();
            this.SuspendLayout();
            // 
            // lblBaza
            // 
            this.lblBaza.AutoSize = true;
            this.lblBaza.Location = new Point(12, 15);
            this.lblBaza.Name = "lblBaza";
            this.lblBaza.Text = "Baza podataka:";
            // 
            // comboBaza
            // 
            this.comboBaza.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBaza.Location = new Point(120, 12);
            this.comboBaza.Name = "comboBaza";
            this.comboBaza.Size = new Size(300, 21);
            this.comboBaza.TabIndex = 0;
            // 
            // lblShema
            // 
            this.lblShema.AutoSize = true;
            this.lblShema.Location = new Point(12, 48);
            this.lblShema.Name = "lblShema";
            this.lblShema.Text = "Shema:";
            // 
            // comboShema
            // 
            this.comboShema.Location = new Point(120, 45);
            this.comboShema.Name = "comboShema";
            this.comboShema.Size = new Size(300, 21);
            this.comboShema.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(234, 85);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(90, 30);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "&U redu";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnOdustani
            // 
            this.btnOdustani.DialogResult = DialogResult.Cancel;
            this.btnOdustani.Location = new Point(330, 85);
            this.btnOdustani.Name = "btnOdustani";
            this.btnOdustani.Size = new Size(90, 30);
            this.btnOdustani.TabIndex = 3;
            this.btnOdustani.Text = "&Odustani";
            // 
            // BirajBazu
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOdustani;
            this.ClientSize = new Size(434, 127);
            this.Controls.Add(this.lblBaza);
            this.Controls.Add(this.comboBaza);
            this.Controls.Add(this.lblShema);
            this.Controls.Add(this.comboShema);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnOdustani);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.Name = "BirajBazu";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
