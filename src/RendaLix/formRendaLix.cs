/*
 * Lets the user enter payment orders for one order group in a PostgreSQL database, then print them
 * or write them as a SEPA credit-transfer XML file. Startup picks the database and schema, checks
 * its tables through provjeriNovo and opens the group picker. After that the grid lists the
 * group's items, and dgv_CellEnter copies the current row into the detail panel. The novi flag
 * decides whether spremi inserts or updates through the static spremiNalog. Items can also start
 * from saved templates, from the address book or from an invoice list loaded by preuzmiUfe. Built
 * with predlozak set, the same class edits the template table instead, switched by the baza field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Adresar;
using Npgsql;
using sepa;
using Uvijek;
using pisistring = Uvijek.printer.pisistring;
using System.Xml.Serialization;

namespace RendaLix
{
    public class formRendaLix : Form
    {
        /// <summary>
        /// Name of the table the form works on, with a trailing space: "stavkenaloga " for payment
        /// order items or "predlosci " for templates. Every test calls Trim() on it, and
        /// spremiNalog trims it again when it receives it.
        /// </summary>
        private string baza;
        private string imebaze;
        private string imesheme;
        /// <summary>
        /// True when the next save must insert a new row instead of updating the current one. The
        /// new-item actions set it, and so does punidgv when the grid comes back empty.
        /// dgv_CellEnter and the save buttons clear it.
        /// </summary>
        private bool novi;
        /// <summary>
        /// Settings of the current order group. When batchbooking is set, the purpose category,
        /// purpose code and receiver model and reference come from the group, the category combo is
        /// disabled, and the XML export marks each payment block for batch booking.
        /// </summary>
        private GrupaNaloga.grupaNaloga_struct grupa;
        /// <summary>
        /// Id of the selected order group; 0 means none is chosen, and formRendaLix_Shown then
        /// closes the form. Every item query, delete and date update filters on it.
        /// </summary>
        private int grupanalogaid;
        /// <summary>
        /// Invoice rows read by preuzmiUfe and searched by izUfe. It stays null when the import
        /// folder setting is empty; in that case the controls that call izUfe are hidden.
        /// </summary>
        private DataTable tablicaUfe;
        public dgvEnter dgv;
        private GroupBox grpDetalji;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem postavkeToolStripMenuItem;
        private ToolStripMenuItem općePostavkeToolStripMenuItem;
        private ToolStripMenuItem postavkeVirmanaToolStripMenuItem;
        private Button btnIspisiPregled;
        private Button btnKreirajDatoteku;
        private Button btnPromjeniGrupu;
        private myTextBox mtbNazivGrupeNaloga;
        private Label lblGrupaNaloga;
        private Button btnBrisiNalog;
        private Label label2;
        private myTextBox mtbOpisPlacanja;
        private NumericTextBox nmtbIznos;
        private myTextBox mtbModelPlatitelja;
        private myTextBox mtbPnbPlatitelja;
        private Label label3;
        private myTextBox mtbModelPrimatelja;
        private myTextBox mtbPnbPrimatelja;
        private Label label4;
        private Label label5;
        private Label label9;
        private Label label8;
        private myTextBox mtbPrimateljMjesto;
        private Label label7;
        private myTextBox mtbPrimateljAdresa;
        private Label label6;
        private myTextBox mtbNazivPrimatelja;
        private myTextBox mtbIBAN;
        private Label lblZiroracun;
        private myComboBox comboValuta;
        private Button btnIzaberiIzPartnera;
        private Label label10;
        private dateMaskedTextBox dateDatumIzvrsenja;
        private Button btnNoviNalog;
        private myComboBox comboBoxIbanPlatitelja;
        private Label lblIbanPlatitelja;
        private Button btnNoviNalogIzPredloska;
        private myComboBox comboBoxPredlosci;
        private Label label15;
        private Label label14;
        private myComboBox comboBoxKategorijaNamjene;
        private myComboBox comboBoxSifraNamjene;
        private Button btnSpremiPredlozak;
        private Button btnSpremi;
        private ToolStripMenuItem urediPredloškeToolStripMenuItem;
        private Label lblPartner;
        private Button btnPromjenaBaze;
        private Label lblShema;
        private myComboBox comboDrzava;
        private Button btnBrisiSve;
        private Label lblNazivPredloska;
        private myTextBox mtbNazivPredloska;
        private Label label13;
        private Button btnUrediPredloske;
        private Label lblGreska;
        private Button btnNoviIzUfe;
        private NumericTextBox nmtbBroj;
        private NumericTextBox nmtbGodina;
        private myTextBox mtbZnak;
        private Label lblUkupno;
        private Label lblStatus;
        private dateMaskedTextBox dateZaSve;
        private CheckBox checkBoxIzaberiPrinter;
        private CheckBox checkUPdf;
        private Button btnIspisiObrazac;
        private Button btnSpremiKaoNovi;
        private Button btnPromijeniDatum;
        private CheckBox checkBoxIspisiOznacene;
        private ToolStripMenuItem kreiranjeRezervneKopijeToolStripMenuItem;
        private CheckBox checkBoxPlatiteljRucno;
        private myTextBox mtbIBANPlatitelja;
        private Label lbl4;
        private Label lbl3;
        private myTextBox mtbPlatiteljMjesto;
        private Label lbl2;
        private myTextBox mtbPlatiteljAdresa;
        private Label lbl1;
        private myTextBox mtbNazivPlatitelja;
        private Panel panelPlatitelj;

        private Panel panel1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the form either for order items or, with predlozak set, for templates.
        /// _grupanalogaid, _imebaze and _imesheme let a caller open a known group in a known
        /// database and schema. Loading continues in RendaLix_Load and formRendaLix_Shown.
        /// </summary>
        public formRendaLix(bool predlozak = false, int _grupanalogaid = 0, string _imebaze = "", string _imesheme = "")
        {
            InitializeComponent();
            // The de-DE culture on this thread makes number and date text use a comma as decimal
            // separator and day.month.year order. This matches the "0,00" default amount and the
            // ##.##.#### date masks.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");

            // Template mode shows the template name box. It hides the group, database,
            // template-picking, print and export controls, because templates are read from
            // maticni_virmani.predlosci without any group filter.
            if (predlozak)
            {
                lblNazivPredloska.Visible = mtbNazivPredloska.Visible = true;
                btnSpremiPredlozak.Visible = menuStrip1.Visible = btnUrediPredloske.Visible = lblShema.Visible = btnPromjenaBaze.Visible = false;
                nmtbBroj.Visible = mtbZnak.Visible = nmtbGodina.Visible = btnNoviNalogIzPredloska.Visible = comboBoxPredlosci.Visible = mtbNazivGrupeNaloga.Visible = lblGrupaNaloga.Visible = false;
                btnIspisiPregled.Visible = btnBrisiSve.Visible = false;
                btnKreirajDatoteku.Visible=false;
                btnPromjeniGrupu.Visible =false;
                btnNoviNalogIzPredloska.Visible = false;
                dateDatumIzvrsenja.Visible = false;
                comboBoxIbanPlatitelja.Visible = lblIbanPlatitelja.Visible = false;
                baza = "predlosci "; BackColor = Color.SteelBlue;
                Text = Text + " - Uređivanje predložaka";
            }
            else baza = "stavkenaloga ";

            // Stored before database selection so the calls below can read them; an empty _imebaze
            // means the user must pick a database.
            this.imebaze = _imebaze;
            this.grupanalogaid = _grupanalogaid;
            this.imesheme = _imesheme;

            // The else belongs to the inner if. So the block runs only when no database name was
            // passed and birajBazu succeeded; when a name is passed, none of these steps run in
            // the constructor. Application.Exit returns normally, so construction still completes
            // after a failed choice.
            if (imebaze == "") if (!birajBazu()) Application.Exit();
                else
                {
                    btnPromjenaBaze.Visible = false;
                    if (imebaze != "") Baze.imebazeVIRMANI = this.imebaze;
                    if (imesheme != "") Baze.imeshemeVIRMANI = this.imesheme;

                    provjeriNovo();
                    punidgv();
                    dgv.Focus();

                    // A group id of 0 opens the group picker; otherwise the group's settings are
                    // loaded directly and the purpose category is locked for batch-booking groups.
                    if (grupanalogaid == 0)
                    {
                        izaberiGrupuNaloga();
                    }
                    else
                    {
                        grupa = new GrupaNaloga.grupaNaloga_struct(grupanalogaid);
                        if (grupa.batchbooking) comboBoxKategorijaNamjene.Enabled = false;
                
                    }
                }
        }

        /// <summary>
        /// Runs after construction. Embedded CSV resources fill the purpose-code, purpose-category
        /// and country combos, and the currency combo comes from an XML list. These fills,
        /// postaviFormu and the HR and current-year defaults happen only when a group is already
        /// chosen.
        /// </summary>
        private void RendaLix_Load(object sender, EventArgs e)
        {
            // izaberiBazu sets Baze.IMEBAZE to "postgres" before choosing. If it still holds that
            // value here, the form treats it as no database selected and closes.
            if (Baze.IMEBAZE != "postgres")
            {
                grupa = new GrupaNaloga.grupaNaloga_struct(grupanalogaid);
                if (grupa.batchbooking) comboBoxKategorijaNamjene.Enabled = false;

                if (grupanalogaid != 0)
                {
                    // The combo helpers return the combo, so each result is assigned back to its
                    // field before values are selected in it.
                    comboValuta = combo.puniComboXmlValuta(comboValuta);
                    comboValuta.SelectedValue = "HRK";

                    var asm = Assembly.GetExecutingAssembly();
                    comboBoxSifraNamjene = combo.puniComboTablica(Tekst.csvUDataTable(asm.GetManifestResourceStream("RendaLix.Resources.SifraNamjene.csv")), comboBoxSifraNamjene, true);
                    comboBoxKategorijaNamjene = combo.puniComboTablica(Tekst.csvUDataTable(asm.GetManifestResourceStream("RendaLix.Resources.KategorijaNamjene.csv")), comboBoxKategorijaNamjene, true);
                    comboDrzava = combo.puniComboTablica(Tekst.csvUDataTable(asm.GetManifestResourceStream("RendaLix.Resources.Drzave.csv")), comboDrzava, true);

                    postaviFormu();
                                                       
                    comboDrzava.SelectedValue = "HR";
                    nmtbGodina.Text = DateTime.Now.Year.ToString();
                }
            }
            else Close();
        }

        #region ... funkcije ...

        /// <summary>
        /// Switches to or re-checks a database and reloads the view. For items it asks for the
        /// database, checks the tables and opens the group picker; for templates it only refills
        /// the grid. Returns false when the database choice fails.
        /// </summary>
        private bool birajBazu()
        {
            bool ok = true;
            if (baza.Trim() != "predlosci") ok = izaberiBazu();
            if (ok)
            {
                if (baza.Trim() != "predlosci")
                {
                    provjeriNovo();
                }
                if (baza.Trim() == "stavkenaloga")
                {
                    izaberiGrupuNaloga();
                }
                else
                {
                    punidgv();
                }
            }

            return ok;
        }
        /// <summary>
        /// Selects the database for order items and makes sure its tables pass provjeriNovo. A
        /// saved bazavirmani setting is used directly and hides the database-switch button;
        /// otherwise Baze.birajBazu offers a choice, and cancelling it closes the form. Afterwards
        /// it prepares the settings file and the template list.
        /// </summary>
        private bool izaberiBazu()
        {
            bool ok = false;
            // Iterates backwards because closing a form removes it from Application.OpenForms,
            // which would shift the indices of a forward loop. Every other open form is closed
            // before the database changes.
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                if (Application.OpenForms[i].Name != "formRendaLix") Application.OpenForms[i].Close();
            }

            Baze.IMEBAZE = "postgres"; 

            if (Postavke.vratiPostavku("ConnectionString","bazavirmani") == "")
            {
                if (!Baze.birajBazu("virmani")) Close();
                else ok = true;
            }
            else
            {
                Baze.IMEBAZE = Postavke.vratiPostavku("ConnectionString","bazavirmani");
                Baze.OPISBAZE = "";
                Baze.SERVER = Postavke.vratiPostavku("ConnectionString", "server");
                Baze.SIFRA = Postavke.vratiPostavku("ConnectionString", "password");
                Baze.IMESHEME = Postavke.vratiPostavku("ConnectionString", "shemavirmani");
                Baze.OPISSHEME = "";

                btnPromjenaBaze.Visible = false;

                ok = true;
            }

            if (ok)
            {
                // Retries until the chosen database passes provjeriNovo. A failure is logged and
                // the user picks another database; cancelling that choice closes the form and
                // leaves the loop.
                while (true)
                {

                    // Each pass copies the connection globals into the VIRMANI names, which
                    // provjeriNovo and every later query in this form use.
                    Baze.imebazeVIRMANI = Baze.IMEBAZE;
                    Baze.imeshemeVIRMANI = Baze.IMESHEME;
                    lblShema.Text = Baze.OPISSHEME + "/ " + Baze.imeshemeVIRMANI;

                    try
                    {
                        provjeriNovo();

                        Text = "Virmani " + Baze.imebazeVIRMANI + "/ " + Baze.OPISBAZE + "/ " +
                               Postavke.vratiPostavku("Opci", "naziv");

                        ok = true;
                    }
                    catch (Exception ex)
                    {
                        Greska.spremigresku(ErrorMessages.Provjeri(ex.Message), true, ex.ToString(), "");

                        if (!Baze.birajBazu("virmani"))
                        {
                            Close();
                            break;
                        }
                        continue;
                    }
                    break;
                }

                // When no settings file exists yet, postavke.xml from the folder built with
                // xx.dirhome() and xx.dir() is copied to Postavke.imePostavke(). The settings
                // dialog then opens so it can be edited.
                if (!File.Exists(Postavke.imePostavke()))
                {
                    File.Copy(xx.dirhome() + "eureka" + xx.dir() + "postavke.xml", Postavke.imePostavke());

                    var pst = new Postavke();
                    pst.ShowDialog();
                }

                // Only the items view shows the template combo used by
                // btnNoviNalogIzPredloska_Click.
                if (baza.Trim() == "stavkenaloga")
                {
                    puniComboPredlosci();
                }
            }

            return ok;
        }
        /// <summary>
        /// Runs provjeri on each table definition the program uses. Address-book tables come first,
        /// then the VIRMANI schema and maticni_virmani are registered with the payment database's
        /// connection string, then the bank table and the payment tables. An exception from any
        /// step propagates, and izaberiBazu treats that as an unusable database.
        /// </summary>
        private void provjeriNovo()
        {
            BAZA.mjesto().provjeri();

            BAZA.grupapartnera().provjeri();
            BAZA.partneri().provjeri();
            BAZA.adresarMaticni().provjeri();

            BAZA.kontakti().provjeri();
            Baze.dodajShemu(Baze.imeshemeVIRMANI, Postavke.UcitajConnectionString(Baze.imebazeVIRMANI));
            Baze.dodajShemu("maticni_virmani", Postavke.UcitajConnectionString(Baze.imebazeVIRMANI));

            BAZA.banka().provjeri();

            BazaVirmani.maticni("").provjeri(Baze.imebazeVIRMANI);
            BazaVirmani.ibanPlatitelja("").provjeri(Baze.imebazeVIRMANI);
            BazaVirmani.grupanaloga("").provjeri(Baze.imebazeVIRMANI);
            BazaVirmani.predlosci().provjeri(Baze.imebazeVIRMANI);
            BazaVirmani.stavkenaloga("").provjeri(Baze.imebazeVIRMANI);
        }
        /// <summary>
        /// Shows the group picker, titled with the database, its description and the company name
        /// from the general settings.
        /// </summary>
        private void izaberiGrupuNaloga()
        {
            var grupaNaloga = new GrupaNaloga(btnPromjenaBaze.Visible) {Text = "Grupa naloga /" + Baze.imebazeVIRMANI + "/ " + Baze.OPISBAZE + "/ " + Postavke.vratiPostavku("Opci", "naziv")};

            var dr = grupaNaloga.ShowDialog();

            // Reset before the result is read, so any answer other than Yes leaves no group
            // selected; at startup formRendaLix_Shown then closes the form. Retry re-runs database
            // selection, which opens this picker again for items.
            grupanalogaid = 0;
            if (dr == DialogResult.Yes)
            {
                grupanalogaid = grupaNaloga.grupanalogaid;
                postaviFormu();
            }
            else
                if (dr == DialogResult.Retry) birajBazu();
        }
        /// <summary>
        /// Loads everything tied to the selected group. This covers the grid rows, the payer
        /// account list with the group's stored account restored, the invoice import data and the
        /// group's batch-booking settings.
        /// </summary>
        public void postaviFormu()
        {
            punidgv();
            // Read before puniComboIbanPlatitelja because binding that combo fires
            // comboBoxIbanPlatitelja_SelectedIndexChanged, which writes the then-selected id into
            // this same grupanaloga column.
            int ibanGrupe = (int)Baze.npgsqlScalar("select ibanplatiteljaid FROM " + Baze.imeshemeVIRMANI + ".grupanaloga WHERE grupanalogaid=" + grupanalogaid.ToString(), Postavke.UcitajConnectionString(Baze.imebazeVIRMANI));
            puniComboIbanPlatitelja();
            //punjenje popisa sprema prvi IBAN na grupu: vrati IBAN grupe
            if (ibanGrupe > 0) comboBoxIbanPlatitelja.SelectedValue = ibanGrupe;

            comboBoxIbanPlatitelja.SelectedValue =
                (int)Baze.npgsqlScalar("select ibanplatiteljaid FROM " + Baze.imeshemeVIRMANI +
                                  ".grupanaloga WHERE grupanalogaid=" + grupanalogaid.ToString(),
                                  Postavke.UcitajConnectionString(Baze.imebazeVIRMANI));
            preuzmiUfe();

            nmtbBroj.Focus();
            grupa = new GrupaNaloga.grupaNaloga_struct(grupanalogaid);
            // Enabled is set both ways here, so switching to a group without batch booking
            // re-enables the category combo.
            comboBoxKategorijaNamjene.Enabled = !grupa.batchbooking;

        }

        /// <summary>
        /// Template ids become the combo values, which btnNoviNalogIzPredloska_Click reads back as
        /// predlosciid.
        /// </summary>
        private void puniComboPredlosci()
        {

            string sql = "SELECT naziv, predlosciid as oznaka FROM maticni_virmani.predlosci ORDER BY naziv";
            DataTable tablica = Baze.VratiTablicu(sql, Postavke.UcitajConnectionString(Baze.imebazeVIRMANI));
            comboBoxPredlosci.DisplayMember = "naziv";
            comboBoxPredlosci.ValueMember = "oznaka";
            comboBoxPredlosci.DataSource = tablica;

        }
        /// <summary>
        /// Lists the payer accounts of the current schema as "IBAN description", ordered by the
        /// glavni flag and then description. The values are ibanplatiteljaid, which
        /// btnKreirajDatoteku_Click uses to look up the IBAN and bank identifier.
        /// </summary>
        private void puniComboIbanPlatitelja()
        {
            comboBoxIbanPlatitelja.DisplayMember = "naziv";
            comboBoxIbanPlatitelja.ValueMember = "oznaka";

            string sql = "select ibanplatiteljaid as oznaka, iban||' '||opis as naziv FROM " + Baze.imeshemeVIRMANI + ".ibanplatitelja ORDER BY glavni asc,opis";
            DataTable tablica = Baze.VratiTablicu(sql, Postavke.UcitajConnectionString(Baze.imebazeVIRMANI));
            comboBoxIbanPlatitelja.DataSource = tablica;
            comboBoxIbanPlatitelja.SelectedValue = -1;
        }

        /// <summary>
        /// Reloads the grid for the current mode and clears the status and total labels. The
        /// __-prefixed aliases carry fields that dgv_CellEnter, spremi, the XML export and the
        /// printouts read by these exact names. Renaming one breaks those readers.
        /// </summary>
        private void punidgv()
        {
            lblStatus.Text = lblUkupno.Text ="";
            DataTable tablica;
            if (baza.Trim() == "stavkenaloga")
            {
                tablica = Baze.VratiTablicu("SELECT  primateljnaziv as \"Primatelj\", opisplacanja as \"Opis\", modelplatitelja||' '||pnbplatitelja as \"PNB platitelja\", modelprimatelja||' '||pnbprimatelja as \"PNB primatelja\", iban as \"IBAN\", iznos as \"Iznos\",datum as \"Datum\", stavkenalogaid as __stavkenalogaid, primateljadresa as __primateljadresa, primateljmjesto as __primateljmjesto, primateljdrzava as __primateljdrzava, modelplatitelja as __modelplatitelja, pnbplatitelja as __pnbplatitelja, modelprimatelja as __modelprimatelja, pnbprimatelja as __pnbprimatelja, valuta as __valuta, kategorijanamjene as __kategorijanamjene, sifranamjene as __sifranamjene, napomena as __napomena, grupanalogaid as __grupanalogaid, platiteljnaziv as __platiteljnaziv, platiteljadresa as __platiteljadresa, platiteljmjesto as __platiteljmjesto, ibanplatitelja as __ibanplatitelja, platiteljrucno as __platiteljrucno  FROM " + Baze.imeshemeVIRMANI + ".stavkenaloga WHERE grupanalogaid=" + grupanalogaid.ToString() + " ORDER BY stavkenalogaid", Postavke.UcitajConnectionString(Baze.imebazeVIRMANI)); 
                // Total and count are shown only for items: the sum of Iznos in N2 format and the
                // number of rows with a non-zero amount. Amounts 100, 0 and 250,5 show "Ukupno
                // ....... 350,50 kn (2)".
                if (tablica.Rows.Count > 0)
                    lblUkupno.Text ="Ukupno  .......  "+((decimal) tablica.Compute("sum(Iznos)", "")).ToString("N2")+" kn   ("+tablica.Select("iznos <>0", "").Count()+")";
            }
            else
            {
                tablica = Baze.VratiTablicu("SELECT naziv as \"Naziv\", primateljnaziv as \"Primatelj\", opisplacanja as \"Opis\", modelplatitelja||' '||pnbplatitelja as \"PNB platitelja\", modelprimatelja||' '||pnbprimatelja as \"PNB primatelja\", iban as \"IBAN\", iznos as \"Iznos\", predlosciid as __predlosciid, primateljadresa as __primateljadresa, primateljmjesto as __primateljmjesto, primateljdrzava as __primateljdrzava, modelplatitelja as __modelplatitelja, pnbplatitelja as __pnbplatitelja, modelprimatelja as __modelprimatelja, pnbprimatelja as __pnbprimatelja, valuta as __valuta, kategorijanamjene as __kategorijanamjene, sifranamjene as __sifranamjene, napomena as __napomena  FROM maticni_virmani.predlosci ORDER BY naziv", Postavke.UcitajConnectionString(Baze.imebazeVIRMANI));
                lblUkupno.Text = "";
            }
            // An empty list has no row to update, so the next save inserts.
            if (tablica.Rows.Count == 0) novi = true;

            dgv.DataSource = tablica;
            Baze.MakniKolone(dgv);
            // Automatic sizing is switched off first so the fixed widths set below stay as given.
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            Uvijek.dgv.postaviKolone(dgv, "Iznos", 70, "D", "###,###,###.00");
            dgv.Columns["Primatelj"].Width = 120;
            dgv.Columns["Opis"].Width = 100;
            if (baza.Trim() == "stavkenaloga")
            {
                dgv.Columns["PNB primatelja"].Width = 150;
                dgv.Columns["PNB platitelja"].Width = 150;
            }
            else
            {
                dgv.Columns["PNB primatelja"].Width = 110;
                dgv.Columns["PNB platitelja"].Width = 110;
            }
            dgv.Columns["IBAN"].Width = 140;
            // Datum exists only in the items query, hence the mode check; the group name is read
            // again from grupanaloga on every refresh.
            if (baza.Trim()== "stavkenaloga")dgv.Columns["Datum"].Width = 80;
            if (baza.Trim()== "stavkenaloga")mtbNazivGrupeNaloga.Text="  " + Baze.npgsqlScalar("SELECT naziv FROM " + Baze.imeshemeVIRMANI + ".grupanaloga WHERE grupanalogaid=" + grupanalogaid.ToString(), Postavke.UcitajConnectionString(Baze.imebazeVIRMANI)).ToString();


        }
        #endregion

        #region +++ Button i tekstboxovi i sl. +++

        /// <summary>
        /// Saves, reloads, and puts the cursor back on the same row index so the user stays on the
        /// edited item. Focus then returns to the invoice-number box for the next entry.
        /// </summary>
        private void btnSpremi_Click(object sender, EventArgs e)
        {
            if (spremi(baza))
            {
                int dgvRow = -1;
                if (dgv.Rows.Count > 0) dgvRow = dgv.CurrentRow.Index;
                punidgv();
                // Setting CurrentCell raises dgv_CellEnter, which reloads the detail fields from
                // that row and clears novi.
                if (dgvRow > -1) dgv.CurrentCell = dgv.Rows[dgvRow].Cells[0];
                novi = false;
                nmtbBroj.Focus();
                nmtbBroj.SelectAll();
            }
        }

        /// <summary>
        /// Forces an insert even when a row is selected, so the detail fields become a new item
        /// copied from the current one. Afterwards the last grid row is selected; items are ordered
        /// by stavkenalogaid and templates by naziv.
        /// </summary>
        private void btnSpremiKaoNovi_Click(object sender, EventArgs e)
        {
            novi = true;
            spremi(baza);
            novi = false;
            punidgv();
            if (dgv.Rows.Count > 0) dgv.CurrentCell = dgv.Rows[dgv.Rows.Count - 1].Cells[0];
            nmtbBroj.Focus();
            nmtbBroj.SelectAll();
        }
        /// <summary>
        /// Two-step action: the first click, or a click with an empty name, only reveals the
        /// template name box. A click with a name inserts the detail fields as a new template in
        /// predlosci whatever the form's mode. It then refreshes the template combo and hides the
        /// box.
        /// </summary>
        private void btnSpremiPredlozak_Click(object sender, EventArgs e)
        {
            if (!lblNazivPredloska.Visible || mtbNazivPredloska.Text.Trim() == "")
            {
                lblNazivPredloska.Visible = mtbNazivPredloska.Visible = true;
                mtbNazivPredloska.Focus();
            }
            else
            {
                novi = true;
                spremi("predlosci");
                puniComboPredlosci();
                novi = false;

                lblNazivPredloska.Visible = mtbNazivPredloska.Visible = false;
                dgv.Focus();

            }
        }
        /// <summary>
        /// Validates the detail fields. When updating, it takes the id of the current grid row from
        /// the target table's hidden id column. It then passes every field to spremiNalog, with
        /// napomena, database and schema empty so the current Baze names apply. Returns false when
        /// validation or the write fails.
        /// </summary>
        private bool spremi(string bazaZaSpremanje)
        {
            if (provjeri())
            {
                int id = 0;
                if (!novi & dgv.Rows.Count > 0)
                {
                    if (bazaZaSpremanje.Trim() == "stavkenaloga") id = (int)dgv.CurrentRow.Cells["__stavkenalogaid"].Value;
                    else id = (int) dgv.CurrentRow.Cells["__predlosciid"].Value;
                }

                return spremiNalog(novi, mtbNazivPrimatelja.Text, mtbPrimateljAdresa.Text, mtbPrimateljMjesto.Text,
                            comboDrzava.SelectedValue.ToString(), mtbModelPlatitelja.Text,
                            mtbModelPrimatelja.Text, mtbPnbPlatitelja.Text, mtbPnbPrimatelja.Text, mtbIBAN.Text,
                            nmtbIznos.DecimalValue, comboValuta.SelectedValue.ToString(),
                            comboBoxKategorijaNamjene.SelectedValue.ToString(), comboBoxSifraNamjene.SelectedValue.ToString(),
                            mtbOpisPlacanja.Text, "", dateDatumIzvrsenja.Date, grupanalogaid, mtbNazivPredloska.Text,
                            bazaZaSpremanje, id,"","",mtbNazivPlatitelja.Text,mtbPlatiteljAdresa.Text,mtbPlatiteljMjesto.Text,mtbIBANPlatitelja.Text,checkBoxPlatiteljRucno.Checked);
            }
            return false;
        }

        /// <summary>
        /// Writes one item or template row over its own Npgsql connection and returns true on
        /// success. The insert or update statement comes from the table definition, and the update
        /// is filtered by id. Every value is bound as a named parameter with strings trimmed, and
        /// the same parameter set is added for both tables. A database error is logged through
        /// Greska and yields false.
        /// </summary>
        public static bool spremiNalog(bool novi, string nazivprimatelja, string primateljadresa, string primateljmjesto, string drzava, string modelplatitelja, string modelprimatelja, string pnbplatitelja, string pnbprimatelja, string iban, decimal iznos, string valuta, string kategorijanamjene, string sifranamjene, string opisplacanja, string napomena, DateTime datumizvrsenja, int grupanalogaid, string nazivpredloska, string bazaZaSpremanje = "stavkenaloga", int id = 0, string baza = "", string shema = "",string platiteljnaziv="",string platiteljadresa="",string platiteljmjesto="",string ibanplatitelja = "",Boolean platiteljrucno=false)
        {
            if (baza == "") baza = Baze.imebazeVIRMANI;
            if (shema == "") shema = Baze.imeshemeVIRMANI;
            using (NpgsqlConnection conn = new NpgsqlConnection(Postavke.UcitajConnectionString(baza)))
            {
                conn.Open();

                NpgsqlCommand cmd;
                if (bazaZaSpremanje.Trim() == "stavkenaloga")
                {
                    if (novi) cmd = new NpgsqlCommand(BazaVirmani.stavkenaloga(shema).kreirajCmdInsert(), conn);
                    else cmd = new NpgsqlCommand(BazaVirmani.stavkenaloga(shema).kreirajCmdUpdate("stavkenalogaid=" + id), conn);
                }
                else
                {
                    if (novi) cmd = new NpgsqlCommand(BazaVirmani.predlosci().kreirajCmdInsert(), conn);
                    else cmd = new NpgsqlCommand(BazaVirmani.predlosci().kreirajCmdUpdate("predlosciid=" + id), conn);
                }
                cmd.Parameters.AddWithValue("@primateljnaziv", nazivprimatelja.Trim());
                cmd.Parameters.AddWithValue("@primateljadresa", primateljadresa.Trim());
                cmd.Parameters.AddWithValue("@primateljmjesto", primateljmjesto.Trim());
                cmd.Parameters.AddWithValue("@primateljdrzava", drzava.Trim());
                cmd.Parameters.AddWithValue("@modelplatitelja", modelplatitelja.Trim());
                cmd.Parameters.AddWithValue("@pnbplatitelja", pnbplatitelja.Trim());
                cmd.Parameters.AddWithValue("@modelprimatelja", modelprimatelja.Trim());
                cmd.Parameters.AddWithValue("@pnbprimatelja", pnbprimatelja.Trim());
                cmd.Parameters.AddWithValue("@iban", iban.Trim());
                cmd.Parameters.AddWithValue("@iznos", iznos);
                cmd.Parameters.AddWithValue("@valuta", valuta.Trim());
                cmd.Parameters.AddWithValue("@kategorijanamjene", kategorijanamjene.Trim());
                cmd.Parameters.AddWithValue("@sifranamjene", sifranamjene.Trim());
                cmd.Parameters.AddWithValue("@opisplacanja", opisplacanja.Trim());
                cmd.Parameters.AddWithValue("@napomena", napomena.Trim());
                // DateTime.MinValue is stored as NULL. The XML export reads such a date back as an
                // empty string and refuses to write the file.
                if (datumizvrsenja == DateTime.MinValue) cmd.Parameters.AddWithValue("@datum", DBNull.Value);
                else cmd.Parameters.AddWithValue("@datum", datumizvrsenja);
                cmd.Parameters.AddWithValue("@grupanalogaid", grupanalogaid);
                cmd.Parameters.AddWithValue("@naziv", nazivpredloska.Trim());

                cmd.Parameters.AddWithValue("@platiteljnaziv", platiteljnaziv.Trim());
                cmd.Parameters.AddWithValue("@platiteljadresa", platiteljadresa.Trim());
                cmd.Parameters.AddWithValue("@platiteljmjesto", platiteljmjesto.Trim());
                cmd.Parameters.AddWithValue("@ibanplatitelja", ibanplatitelja.Trim());
                cmd.Parameters.AddWithValue("@platiteljrucno", platiteljrucno);
             
                try
                {
                    cmd.ExecuteNonQuery();
                    return true;
                }
                catch (Exception ex)
                {
                    Greska.spremigresku("Spremanje naloga \n" + ex.ToString(), true,"","");
                }
            }
            return false;
        }
        /// <summary>
        /// Collects every problem in lblGreska instead of stopping at the first one, and returns
        /// true only when nothing was added. It also rewrites the model fields in place to upper
        /// case with an HR prefix. So "1" becomes "HR1", which then fails the four-character check
        /// in provjeriPozivNaBroj.
        /// </summary>
        private bool provjeri()
        {
            lblGreska.Text = "";
            if (!kontrolniBroj.provjeriIBAN(mtbIBAN.Text.Trim())) lblGreska.Text += " Nije upisan dobar IBAN primatelja! \n";
            if (checkBoxPlatiteljRucno.Checked) {
                if (!kontrolniBroj.provjeriIBAN(mtbIBANPlatitelja.Text.Trim())) lblGreska.Text += " Nije upisan dobar IBAN platitelja! \n";
            }

            mtbModelPlatitelja.Text = mtbModelPlatitelja.Text.ToUpper();
            mtbModelPrimatelja.Text = mtbModelPrimatelja.Text.ToUpper();

            // The prefix is added before the reference checks because every case in
            // provjeriPozivNaBroj compares against the full "HRnn" form.
            if (!mtbModelPlatitelja.Text.StartsWith("HR")) mtbModelPlatitelja.Text = "HR" + mtbModelPlatitelja.Text;
            if (!mtbModelPrimatelja.Text.StartsWith("HR")) mtbModelPrimatelja.Text = "HR" + mtbModelPrimatelja.Text;

            if (!provjeriPozivNaBroj(mtbModelPlatitelja.Text, mtbPnbPlatitelja.Text))
                lblGreska.Text += " Poziv na broj platitelja na odgovara modelu! \n";

            if (!provjeriPozivNaBroj(mtbModelPrimatelja.Text, mtbPnbPrimatelja.Text))
                lblGreska.Text += " Poziv na broj primatelja na odgovara modelu! \n";

            if (lblGreska.Text.Trim() == "") return true;
            return false;
        }

        /// <summary>
        /// Checks a reference number against its model. The reference is split on "-" into up to
        /// four parts by vratiDioPNB. Each model then tests the parts it needs with the
        /// kontrolniBroj functions, sometimes on parts joined together. A model that is not exactly
        /// four characters fails; a four-character model with no case below passes unchecked.
        /// </summary>
        public static bool provjeriPozivNaBroj(string model, string pnb)
        {
            bool ok = true;
            string pnb1 = vratiDioPNB(1, pnb);
            string pnb2 = vratiDioPNB(2, pnb);
            string pnb3 = vratiDioPNB(3, pnb);
            string pnb4 = vratiDioPNB(4, pnb);

            if (model.Length != 4) ok = false;
            else
            {
                switch (model)
                {
                    case "HR00":
                        if (pnb.Trim() == "") ok = false;
                        break;
                    case "HR01":
                        // Parts are joined without dashes, so "12-34-5" is checked as the single
                        // string "12345".
                        ok = kontrolniBroj.MOD11INI(pnb1 + pnb2 + pnb3);
                        break;
                    case "HR02":
                        // With no dash at all the reference is accepted unchecked; with a dash,
                        // parts two and three must each pass.
                        if (pnb.Split('-').Length > 1) ok = (kontrolniBroj.MOD11INI(pnb2) && kontrolniBroj.MOD11INI(pnb3));
                        break;
                    case "HR03":
                        ok = kontrolniBroj.MOD11INI(pnb1) && kontrolniBroj.MOD11INI(pnb2) && kontrolniBroj.MOD11INI(pnb3);
                        break;
                    case "HR04":
                        ok = kontrolniBroj.MOD11INI(pnb1) && kontrolniBroj.MOD11INI(pnb3);
                        break;
                    case "HR05":
                        // A fourth part is not allowed for this model.
                        if (pnb4 != "") ok = false;
                        else
                            ok = kontrolniBroj.MOD11INI(pnb1);
                        break;
                    case "HR06":
                        ok = kontrolniBroj.MOD11INI(pnb2 + pnb3);
                        break;
                    case "HR07":
                        ok = kontrolniBroj.MOD11INI(pnb2);
                        break;
                    case "HR08":
                        ok = kontrolniBroj.MOD11INI(pnb1 + pnb2) && kontrolniBroj.MOD11INI(pnb3);
                        break;
                    case "HR09":
                        ok = kontrolniBroj.MOD11INI(pnb1 + pnb2);
                        break;
                    case "HR10":
                        ok = kontrolniBroj.MOD11INI(pnb1) && kontrolniBroj.MOD11INI(pnb2 + pnb3);
                        break;
                    case "HR11":
                        ok = kontrolniBroj.MOD11INI(pnb1) && kontrolniBroj.MOD11INI(pnb2);
                        break;
                    case "HR12":
                        ok = kontrolniBroj.MOD11JMB(pnb1);
                        break;
                    case "HR13":
                        ok = kontrolniBroj.MOD11P7(pnb1);
                        break;
                    case "HR14":
                        ok = kontrolniBroj.MOD10ZB(pnb1);
                        break;
                    case "HR15":
                        if (pnb3 != "") ok = false;
                        else
                            ok = kontrolniBroj.MODUL10(pnb1) && kontrolniBroj.MODUL10(pnb2);
                        break;
                    case "HR16":
                        if (pnb1 == "" || pnb2 == "" || pnb3 == "") ok = false;
                        else
                            ok = kontrolniBroj.MOD11INI(pnb1) && kontrolniBroj.MOD11INI(pnb2);

                        break;
                    case "HR17":
                        ok = kontrolniBroj.ISO7064(pnb1);
                        break;
                    case "HR18":
                        ok = kontrolniBroj.MOD11P7(pnb1);
                        break;
                    case "HR23":
                    case "HR24":
                        if (pnb1.Length != 4) ok = false;
                        else
                            ok = kontrolniBroj.MOD11INI(pnb1);
                        break;
                    case "HR26":
                        if (pnb1 == "" || pnb2 == "" || pnb3 == "" || pnb1.Length != 4)
                            ok = false;
                        else
                            ok = kontrolniBroj.MOD11INI(pnb1) &&
                                 ((pnb2.Length == 11) ? kontrolniBroj.ISO7064(pnb2) : kontrolniBroj.MOD11INI(pnb2)) &&
                                 ((pnb3.Length == 11) ? kontrolniBroj.ISO7064(pnb3) : kontrolniBroj.MOD11INI(pnb3));

                        break;
                    case "HR27":
                        // Accepted only with an empty third part and a fourth part of exactly "2".
                        // So "12-34--2" passes the shape test, and then parts one and two are
                        // checked.
                        if (pnb1 == "" || pnb2 == "" || pnb3 != "" || pnb4 != "2") ok = false;
                        else
                            ok = kontrolniBroj.MOD11INI(pnb1) && kontrolniBroj.MOD11INI(pnb2);
                        break;
                    case "HR28":
                        if (pnb1 == "" || pnb2 == "" || pnb3 == "") ok = false;
                        else
                            ok = kontrolniBroj.MOD11INI(pnb1) && kontrolniBroj.MOD11INI(pnb2) &&
                                 kontrolniBroj.MOD11INI(pnb3);
                        break;
                    case "HR29":
                        if (pnb1 == "" || pnb2 == "" || pnb3 == "" || pnb4 != "") ok = false;
                        else
                            ok = kontrolniBroj.MOD11INI(pnb1) && kontrolniBroj.MOD11INI(pnb2) &&
                                 kontrolniBroj.MOD11INI(pnb3);
                        break;
                    case "HR30":
                        // Shape only: three non-empty parts and no fourth, with no check-digit
                        // test.
                        if (pnb1 == "" || pnb2 == "" || pnb3 == "" || pnb4 != "") ok = false;
                        break;
                    case "HR31":
                        ok = kontrolniBroj.ISO7064(pnb1);
                        break;
                    case "HR33":
                        if (pnb1 == "" || pnb2 == "" || pnb3 == "" || pnb4 != "") ok = false;
                        else ok = kontrolniBroj.ISO7064(pnb1) && kontrolniBroj.ISO7064(pnb2);
                        break;
                    case "HR34":
                        if (pnb1 == "" || pnb2 == "" || pnb3 == "" || pnb4 != "") ok = false;
                        else ok = kontrolniBroj.ISO7064(pnb1) && kontrolniBroj.ISO7064(pnb2) && kontrolniBroj.MOD11INI(pnb3);
                        break;
                    case "HR35":
                        if (pnb1 == "" || pnb2 == "" || pnb3 != "" || pnb4 != "") ok = false;
                        else ok = kontrolniBroj.MOD11INI(pnb1) && kontrolniBroj.ISO7064(pnb2);
                        break;
                    case "HR40":
                        ok = kontrolniBroj.MODUL10MODUL11(pnb1);
                        break;
                    case "HR41":
                        // ok starts true and only flips to false here. A 13-character first part
                        // passing MOD11JMB and a second part passing MOD11INI are enough.
                        if (pnb1.Length != 13 || !kontrolniBroj.MOD11JMB(pnb1) || !kontrolniBroj.MOD11INI(pnb2))
                            ok = false;
                        break;
                    case "HR42":
                        ok = kontrolniBroj.MOD11JMB(pnb1 + pnb2 + pnb3);
                        break;
                    case "HR43":
                        if (pnb1 == "" || pnb2 == "" || pnb3 == "" || pnb4 == "" || !kontrolniBroj.MOD11INI(pnb2))
                            ok = false;
                        break;
                    case "HR55":
                        ok = kontrolniBroj.MOD11INI(pnb1);
                        break;
                    case "HR62":
                    case "HR63":
                        if (pnb1.Length != 4 || pnb2 == "" || pnb3 == "" || !kontrolniBroj.MOD11INI(pnb1) ||
                            !kontrolniBroj.ISO7064(pnb2) || !kontrolniBroj.MOD11INI(pnb3))
                            ok = false;
                        break;
                    case "HR64":
                        if (pnb1.Length != 4 || pnb2.Length > 5 || pnb2 == "" || pnb3 == "" ||
                            !kontrolniBroj.MOD11INI(pnb1) || !kontrolniBroj.ISO7064(pnb2) ||
                            !(pnb3.Length == 11 ? kontrolniBroj.ISO7064(pnb3) : true))
                            ok = false;
                        break;
                    case "HR65":
                        if (pnb1.Length != 4 || pnb2.Length != 3 || pnb2 == "" || pnb3 == "" ||
                            !kontrolniBroj.MOD11INI(pnb1) || !kontrolniBroj.MOD11INI(pnb2) || !kontrolniBroj.ISO7064(pnb3))
                            ok = false;
                        break;
                    case "HR67":
                        ok = (pnb1.Length == 11 && kontrolniBroj.ISO7064(pnb1));
                        break;
                    case "HR68":
                        ok = (pnb1.Length == 4 && pnb2.Length == 11 && pnb3.Length <= 5 &&
                            kontrolniBroj.MOD11INI(pnb1) && kontrolniBroj.ISO7064(pnb2));

                         break;
                    case "HR69":
                         ok = (pnb1.Length == 5 && pnb2.Length == 11 &&
                             kontrolniBroj.MOD11INI(pnb1) && kontrolniBroj.ISO7064(pnb2));
                         break;
                     // Every part must be empty, so a blank reference passes and "123" fails.
                     case "HR99":
                         ok = (pnb1 == "" && pnb2 == "" && pnb3 == "" && pnb4 == "");
                         break;
                }
            }
            return ok;
        }
        /// <summary>
        /// Returns part number koji (counting from 1) of a dash-separated reference, or "" when
        /// there are fewer parts. Characters collect into ret until a dash. At the dash either the
        /// wanted part is complete, or the counter moves on and ret restarts. For "123-45-6": part
        /// 1 is "123", part 2 is "45", part 3 is "6".
        /// </summary>
        private static string vratiDioPNB(int koji, string pnb)
        {
            int brojac = 1;
            var ret = "";

            for (int i = 0; i <= pnb.Length - 1; i++)
            {
                if (pnb.Substring(i, 1) == "-")
                {
                    if (brojac == koji)
                    {
                        break;
                    }
                    brojac++;
                    ret = "";
                }
                else ret += pnb.Substring(i, 1);
            }

            // Reached when the string ends before the wanted part begins. Part 4 of "123-45-6"
            // ends with brojac at 3, so the leftover "6" is discarded and "" is returned.
            if (brojac != koji) ret = "";
            return ret;
        }
        #endregion

        #region +++ akcije gumba i tb nad masterom ili općenite funkcije tj. nisu vezane za jedan element na formi +++

        /// <summary>
        /// Clears the detail fields for a new item and sets today's date. For a batch-booking group
        /// the category, purpose code and receiver model and reference are taken from the group.
        /// Otherwise the codes are cleared and both models start as "HR".
        /// </summary>
        private void btnNoviNalog_Click(object sender, EventArgs e)
        {
            novi = true;
            lblPartner.Text = "Novi nalog !";
            mtbIBAN.Text = mtbPnbPlatitelja.Text = mtbPnbPrimatelja.Text = mtbNazivPrimatelja.Text = mtbPrimateljAdresa.Text = mtbPrimateljMjesto.Text = string.Empty;
            mtbOpisPlacanja.Text = " Plaćanje računa ";
            dateDatumIzvrsenja.Text = DateTime.Now.ToShortDateString();
            nmtbIznos.Text = "0,00";

            comboDrzava.SelectedValue = "HR";
            mtbNazivPredloska.Text =  string.Empty;
            mtbModelPlatitelja.Focus();

            if (grupa.batchbooking)
            {
                comboBoxKategorijaNamjene.SelectedValue = grupa.kategorijanamjene;
                comboBoxSifraNamjene.SelectedValue = grupa.sifranamjene;
                mtbModelPrimatelja.Text = grupa.modelprimatelja;
                mtbPnbPrimatelja.Text = grupa.pnbprimatelja;
            }
            else
            {
                comboBoxSifraNamjene.SelectedValue = "";
                comboBoxKategorijaNamjene.SelectedValue = "";
                mtbModelPlatitelja.Text = mtbModelPrimatelja.Text = "HR";
            }

        }
        /// <summary>
        /// Upper-cases the receiver IBAN before checking it, so a valid IBAN typed in lower case
        /// passes. On failure the message is shown and focus goes back to the box.
        /// </summary>
        private void mtbIBAN_Validated(object sender, EventArgs e)
        {
            mtbIBAN.Text = mtbIBAN.Text.ToUpper();

            if (!kontrolniBroj.provjeriIBAN(((myTextBox)sender).Text.Trim()))
            {
                lblGreska.Text = "Nije upisan dobar IBAN!";
                ((myTextBox)sender).Focus();
            }


        }

        /// <summary>
        /// Shared by both reference boxes; the sender's Name tells payer from receiver. An empty
        /// reference sets the model to HR99, and a reference with a bare "HR" or empty model gets
        /// HR00, then the pair is checked. Typing "123" in the payer box with model "HR" sets HR00
        /// and passes.
        /// </summary>
        private void mtbPnbPrimatelja_Validated(object sender, EventArgs e)
        {
            lblGreska.Text = "";
            if (((myTextBox)sender).Text.Trim() == "")
            {
                if (((myTextBox)sender).Name.Contains("Platitelja")) mtbModelPlatitelja.Text = "HR99";
                if (((myTextBox)sender).Name.Contains("Primatelja")) mtbModelPrimatelja.Text = "HR99";
            }
            else
            {
                if (((myTextBox)sender).Name.Contains("Platitelja") & (mtbModelPlatitelja.Text == "HR" || mtbModelPlatitelja.Text == "")) mtbModelPlatitelja.Text = "HR00";
                if (((myTextBox)sender).Name.Contains("Primatelja") & (mtbModelPrimatelja.Text == "HR" || mtbModelPrimatelja.Text == "")) mtbModelPrimatelja.Text = "HR00";
            }
            if (((myTextBox)sender).Name.Contains("Platitelja") & !provjeriPozivNaBroj(mtbModelPlatitelja.Text, mtbPnbPlatitelja.Text)) lblGreska.Text = " Poziv na broj platitelja ne odgovara modelu!";
            if (((myTextBox)sender).Name.Contains("Primatelja") & !provjeriPozivNaBroj(mtbModelPrimatelja.Text, mtbPnbPrimatelja.Text)) lblGreska.Text = " Poziv na broj primatelja ne odgovara modelu!";
        }

        /// <summary>
        /// Fills the receiver fields from a partner picked in the address book; a partnerid of 0 or
        /// less leaves the fields unchanged. Street and house number are joined with a space, and
        /// the country changes only when the partner has one.
        /// </summary>
        private void btnIzaberiIzPartnera_Click(object sender, EventArgs e)
        {
            lblPartner.Text = "Učitavam ...";

            var partner =FormAdresarGlavni.vratipartnera(new Adresar_funkc.partner_struct(),true);
            if (partner.partnerid > 0)
            {
                lblPartner.Text = partner.tekst;
                mtbNazivPrimatelja.Text = partner.naziv;

                mtbPrimateljAdresa.Text = partner.ulica + " " + partner.broj_ulice;
                mtbPrimateljMjesto.Text = partner.mjesto;
                if (partner.drzava != "")
                    comboDrzava.SelectedValue = partner.drzava;


                mtbIBAN.Text = partner.iban;
            }
        }
        private void općePostavkeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var f = new Postavke();
            f.ShowDialog();
        }

        private void btnPromjeniGrupu_Click(object sender, EventArgs e)
        {
            izaberiGrupuNaloga();
        }
        /// <summary>
        /// Copies the current grid row into the detail panel and sets novi to false, so the next
        /// save updates this row. Payer columns and Datum exist only in the items query and Naziv
        /// only in the template query, hence the mode checks.
        /// </summary>
        private void dgv_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (dgv.Rows.Count > 0)
            {
                novi = false;
                mtbNazivPrimatelja.Text = dgv.CurrentRow.Cells["Primatelj"].Value.ToString();
                mtbPrimateljAdresa.Text = dgv.CurrentRow.Cells["__primateljadresa"].Value.ToString();
                mtbPrimateljMjesto.Text = dgv.CurrentRow.Cells["__primateljmjesto"].Value.ToString();
                comboDrzava.SelectedValue = dgv.CurrentRow.Cells["__primateljdrzava"].Value.ToString();
                mtbModelPlatitelja.Text = dgv.CurrentRow.Cells["__modelplatitelja"].Value.ToString();
                mtbPnbPlatitelja.Text = dgv.CurrentRow.Cells["__pnbplatitelja"].Value.ToString();
                mtbModelPrimatelja.Text = dgv.CurrentRow.Cells["__modelprimatelja"].Value.ToString();
                mtbPnbPrimatelja.Text = dgv.CurrentRow.Cells["__pnbprimatelja"].Value.ToString();
                mtbIBAN.Text = dgv.CurrentRow.Cells["IBAN"].Value.ToString();
                nmtbIznos.Text = Tekst.prikBroj((decimal)(dgv.CurrentRow.Cells["Iznos"].Value), 15, 2, "");
                comboValuta.SelectedValue = dgv.CurrentRow.Cells["__valuta"].Value.ToString();
                comboBoxKategorijaNamjene.SelectedValue = dgv.CurrentRow.Cells["__kategorijanamjene"].Value.ToString();
                comboBoxSifraNamjene.SelectedValue = dgv.CurrentRow.Cells["__sifranamjene"].Value.ToString();
                mtbOpisPlacanja.Text = dgv.CurrentRow.Cells["Opis"].Value.ToString();

                if (baza.Trim() == "stavkenaloga")
                {
                mtbNazivPlatitelja.Text = dgv.CurrentRow.Cells["__platiteljnaziv"].Value.ToString();
                mtbPlatiteljAdresa.Text = dgv.CurrentRow.Cells["__platiteljadresa"].Value.ToString();
                mtbPlatiteljMjesto.Text = dgv.CurrentRow.Cells["__platiteljmjesto"].Value.ToString();
                mtbIBANPlatitelja.Text = dgv.CurrentRow.Cells["__ibanplatitelja"].Value.ToString();

                checkBoxPlatiteljRucno.Checked = (Boolean)dgv.CurrentRow.Cells["__platiteljrucno"].Value;
                }

                if ( baza.Trim() == "stavkenaloga") dateDatumIzvrsenja.Text = dgv.CurrentRow.Cells["Datum"].Value.ToString();
                if (baza.Trim() == "predlosci") mtbNazivPredloska.Text = dgv.CurrentRow.Cells["Naziv"].Value.ToString();

            }

        }
        /// <summary>
        /// Starts a new item from the template selected in the combo. novi is set, the fields are
        /// filled from the predlosci row, and the date becomes today. For a batch-booking group,
        /// the group's category, purpose code and receiver model and reference replace the
        /// template's.
        /// </summary>
        private void btnNoviNalogIzPredloska_Click(object sender, EventArgs e)
        {
            if (comboBoxPredlosci.SelectedValue == null) return;
            var tablica = Baze.VratiTablicu("SELECT * FROM maticni_virmani.predlosci WHERE predlosciid=" + comboBoxPredlosci.SelectedValue.ToString(), Postavke.UcitajConnectionString(Baze.imebazeVIRMANI));
            if (tablica.Rows.Count > 0)
            {
                novi = true;
                mtbNazivPrimatelja.Text = tablica.Rows[0]["primateljnaziv"].ToString();
                mtbPrimateljAdresa.Text = tablica.Rows[0]["primateljadresa"].ToString();
                mtbPrimateljMjesto.Text = tablica.Rows[0]["primateljmjesto"].ToString();
                comboDrzava.SelectedValue = tablica.Rows[0]["primateljdrzava"].ToString();
                mtbModelPlatitelja.Text = tablica.Rows[0]["modelplatitelja"].ToString();
                mtbPnbPlatitelja.Text = tablica.Rows[0]["pnbplatitelja"].ToString();
                mtbIBAN.Text = tablica.Rows[0]["iban"].ToString();
                nmtbIznos.Text = Tekst.prikBroj((decimal)tablica.Rows[0]["iznos"], 15, 2, "");
                comboValuta.SelectedValue = tablica.Rows[0]["valuta"].ToString();
                mtbOpisPlacanja.Text = tablica.Rows[0]["opisplacanja"].ToString();
                dateDatumIzvrsenja.Text = DateTime.Now.ToShortDateString();
                lblPartner.Text = "Novi iz predloška !";

                if (grupa.batchbooking)
                {
                    comboBoxKategorijaNamjene.SelectedValue = grupa.kategorijanamjene;
                    comboBoxSifraNamjene.SelectedValue = grupa.sifranamjene;
                    mtbModelPrimatelja.Text = grupa.modelprimatelja;
                    mtbPnbPrimatelja.Text = grupa.pnbprimatelja;
                }
                else
                {
                    mtbModelPrimatelja.Text = tablica.Rows[0]["modelprimatelja"].ToString();
                    mtbPnbPrimatelja.Text = tablica.Rows[0]["pnbprimatelja"].ToString();
                    comboBoxKategorijaNamjene.SelectedValue = tablica.Rows[0]["kategorijanamjene"].ToString();
                    comboBoxSifraNamjene.SelectedValue = tablica.Rows[0]["sifranamjene"].ToString();
                }
            }

        }
        /// <summary>
        /// Enter in the grid jumps to the first detail field, so a row can be picked and edited
        /// from the keyboard.
        /// </summary>
        private void dgv_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) mtbModelPlatitelja.Focus();
        }
        /// <summary>
        /// Opens a second instance of this form in template mode as a modal dialog; with no
        /// database name given, its constructor goes through birajBazu. The template combo here is
        /// refilled afterwards from the table.
        /// </summary>
        private void btnUrediPredloske_Click(object sender, EventArgs e)
        {
            var ePredlosci = new formRendaLix(true);
            ePredlosci.ShowDialog();
            puniComboPredlosci();
        }
        /// <summary>
        /// Deletes the current row at once, without confirmation, from the table of the current
        /// mode, then reloads the grid.
        /// </summary>
        private void btnBrisiNalog_Click(object sender, EventArgs e)
        {
            if (dgv.Rows.Count > 0)
            {
                if (baza.Trim() == "stavkenaloga") Baze.npgsql("DELETE FROM " + Baze.imeshemeVIRMANI + ".stavkenaloga WHERE stavkenalogaid=" + dgv.CurrentRow.Cells["__stavkenalogaid"].Value, Postavke.UcitajConnectionString(Baze.imebazeVIRMANI));
                else Baze.npgsql("DELETE FROM maticni_virmani.predlosci WHERE predlosciid=" + dgv.CurrentRow.Cells["__predlosciid"].Value, Postavke.UcitajConnectionString(Baze.imebazeVIRMANI));
                punidgv();
            }
        }
        /// <summary>
        /// Only for items: after confirmation, every item of the current group is deleted. The
        /// braceless if takes the MessageBox check as its whole body.
        /// </summary>
        private void btnBrisiSve_Click(object sender, EventArgs e)
        {
            if (dgv.Rows.Count > 0 & baza.Trim() == "stavkenaloga")

                if (MessageBox.Show("Želite obrisati sve naloge?", "", MessageBoxButtons.OKCancel).ToString() == "OK")
                {
                    Baze.npgsql("DELETE FROM " + Baze.imeshemeVIRMANI + ".stavkenaloga WHERE grupanalogaid=" + grupanalogaid, null);
                    punidgv();
                }
        }
        /// <summary>
        /// Writes the group's items as a SEPA credit-transfer XML document paid from the account
        /// selected in the combo. The grid's table goes through xx.selectDataTable with the
        /// arguments "iznos&gt;0" and "Datum". The loops below treat each run of consecutive rows
        /// with the same Datum as one payment block. The file goes to the mapadatoteka folder.
        /// </summary>
        private void btnKreirajDatoteku_Click(object sender, EventArgs e)
        {
            var greska = false;
            if (comboBoxIbanPlatitelja.SelectedValue==null)
            {
                MessageBox.Show("Izaberite IBAN platitelja");
                comboBoxIbanPlatitelja.Focus();
                return;
            }

            var tablica = (DataTable)dgv.DataSource;
            tablica = xx.selectDataTable(tablica, "iznos>0", "Datum");

            if (tablica.Rows.Count > 0)
            {
                var xmlDoc = new Document();

                var dt = DateTime.Now;

                xmlDoc.CstmrCdtTrfInitn = new CustomerCreditTransferInitiationV03();

                xmlDoc.CstmrCdtTrfInitn.GrpHdr = new GroupHeader32();
                // Built from year, two-digit month and two-digit day; MsgId adds two-digit hour,
                // minute and second. Day 5 of month 3 at 9:07:03 gives "UN" + year + "0305" +
                // "090703". messageid without the time is reused as a file name below.
                string messageid = "UN" + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString().PadLeft(2, '0') + DateTime.Now.Day.ToString().PadLeft(2, '0');
                xmlDoc.CstmrCdtTrfInitn.GrpHdr.MsgId = messageid + dt.Hour.ToString().PadLeft(2, '0') + dt.Minute.ToString().PadLeft(2, '0') + dt.Second.ToString().PadLeft(2, '0');
                xmlDoc.CstmrCdtTrfInitn.GrpHdr.CreDtTm = dt;
                // Header count and control sum cover all rows of the table, while each block below
                // carries its own count and sum.
                xmlDoc.CstmrCdtTrfInitn.GrpHdr.NbOfTxs = tablica.Rows.Count.ToString();
                xmlDoc.CstmrCdtTrfInitn.GrpHdr.CtrlSum = (decimal)tablica.Compute("sum(Iznos)", "");
                xmlDoc.CstmrCdtTrfInitn.GrpHdr.InitgPty = new PartyIdentification32_1();
                xmlDoc.CstmrCdtTrfInitn.GrpHdr.InitgPty.Nm = Postavke.vratiPostavku("Opci", "naziv", "", Baze.imebazeVIRMANI);

                var pmtinflista = new List<PaymentInstructionInformation3>();
                DateTime datum;

                // t is the row cursor shared by both loops: the inner loop advances it through one
                // date, and the outer loop opens a new block where the date changed. With dates
                // D1, D1, D2, block 0 takes rows 0 and 1 and block 1 takes row 2.
                int t = 0;
                do
                {


                    // Only the first row of each block is tested. An empty date stops the export
                    // and sets greska, so no file is written.
                    if (tablica.Rows[t]["Datum"].ToString() == "")
                    {
                        greska = true;
                        MessageBox.Show("Na jednom ili više naloga nije upisan datum plaćanja!");
                        break;

                    }
                    datum = (DateTime)tablica.Rows[t]["Datum"];

                    #region pripreme
                    pmtinflista.Add(new PaymentInstructionInformation3());
                    int q = pmtinflista.Count - 1;
                    // Block ids run "Grupa-0", "Grupa-1" and so on in block order.
                    pmtinflista[q].PmtInfId = "Grupa-" + q.ToString();

                    pmtinflista[q].PmtMtd = PaymentMethod3Code.TRF;
                    pmtinflista[q].ReqdExctnDt = datum;
                    pmtinflista[q].Dbtr = new PartyIdentification32_2();
                    pmtinflista[q].Dbtr.Nm = Postavke.vratiPostavku("Opci", "naziv", "", Baze.imebazeVIRMANI);
                    pmtinflista[q].Dbtr.PstlAdr = new PostalAddress6();
                    // Debtor name and address lines come from the general settings: street with
                    // house number, then municipality.
                    pmtinflista[q].Dbtr.PstlAdr.AdrLine = new string[] { Postavke.vratiPostavku("Opci", "ulica", "", Baze.imebazeVIRMANI) + " " + Postavke.vratiPostavku("Opci", "kucnibroj", "", Baze.imebazeVIRMANI), Postavke.vratiPostavku("Opci", "opcina", "", Baze.imebazeVIRMANI) };
                    pmtinflista[q].DbtrAcct = new CashAccount16_HR();
                    pmtinflista[q].DbtrAcct.Id = new AccountIdentification4Choice_HR();

                    // Debtor IBAN and the bank identifier for DbtrAgt are read from the
                    // ibanplatitelja row chosen in the combo, once per block.
                    pmtinflista[q].DbtrAcct.Id.IBAN = Baze.npgsqlScalar("SELECT iban FROM " + Baze.imeshemeVIRMANI + ".ibanplatitelja WHERE ibanplatiteljaid="+comboBoxIbanPlatitelja.SelectedValue, Postavke.UcitajConnectionString(Baze.imebazeVIRMANI)).ToString();
                    

                    pmtinflista[q].DbtrAgt = new BranchAndFinancialInstitutionIdentification4_1();
                    pmtinflista[q].DbtrAgt.FinInstnId = new FinancialInstitutionIdentification7_1();
                    pmtinflista[q].DbtrAgt.FinInstnId.Item = Baze.npgsqlScalar("SELECT bic FROM " + Baze.imeshemeVIRMANI + ".ibanplatitelja WHERE ibanplatiteljaid=" + comboBoxIbanPlatitelja.SelectedValue, Postavke.UcitajConnectionString(Baze.imebazeVIRMANI)).ToString();


                    // Batch-booking groups set BtchBookg and put the purpose category on the
                    // block; otherwise the category goes on each transaction below.
                    if(grupa.batchbooking)
                    {
                        pmtinflista[q].BtchBookgSpecified = true;
                        pmtinflista[q].BtchBookg = true;
                        pmtinflista[q].PmtTpInf = new PaymentTypeInformation19_1() { CtgyPurp = new CategoryPurpose1Choice() { Cd = grupa.kategorijanamjene } };
                    }
                    #endregion

                    decimal ctrlSum = 0;
                    var toprim = new List<CreditTransferTransactionInformation10>();
                    do
                    {
                        // A change of date ends this block; the outer loop then starts the next
                        // one at the same row.
                        if ((DateTime)tablica.Rows[t]["Datum"] != datum) break;
                        toprim.Add(new CreditTransferTransactionInformation10());
                        int i = toprim.Count - 1;

                        toprim[i].PmtId = new PaymentIdentification1();
                        // InstrId uses t, the row's index in the whole table, so numbers keep
                        // counting across blocks. EndToEndId joins the payer model and reference
                        // without a space: "HR00" and "45-7" give "HR0045-7".
                        toprim[i].PmtId.InstrId = "Nalog-" + t.ToString();
                        toprim[i].PmtId.EndToEndId = tablica.Rows[t]["__modelplatitelja"].ToString() + tablica.Rows[t]["__pnbplatitelja"].ToString();

                        if (!grupa.batchbooking)
                        {

                            toprim[i].PmtTpInf = new PaymentTypeInformation19_2();
                            if (tablica.Rows[t]["__kategorijanamjene"].ToString().Trim() != "")
                            {
                                toprim[i].PmtTpInf.CtgyPurp = new CategoryPurpose1Choice();
                                toprim[i].PmtTpInf.CtgyPurp.Cd = tablica.Rows[t]["__kategorijanamjene"].ToString();
                            }
                        }
                        toprim[i].Amt = new AmountType3Choice();
                        toprim[i].Amt.InstdAmt = new ActiveOrHistoricCurrencyAndAmount();
                        toprim[i].Amt.InstdAmt.Ccy = tablica.Rows[t]["__valuta"].ToString();
                        // Each amount is rounded to two decimals both in the transaction and in
                        // the block's control sum, so the two agree.
                        toprim[i].Amt.InstdAmt.Value = Math.Round((decimal)tablica.Rows[t]["Iznos"], 2);
                        ctrlSum += Math.Round((decimal)tablica.Rows[t]["Iznos"], 2);

                        toprim[i].Cdtr = new PartyIdentification32_2();
                        toprim[i].Cdtr.Nm = tablica.Rows[t]["Primatelj"].ToString();

                        toprim[i].Cdtr.PstlAdr = new PostalAddress6();
                        if (tablica.Rows[t]["__primateljdrzava"].ToString().Trim() != "") toprim[i].Cdtr.PstlAdr.Ctry = tablica.Rows[t]["__primateljdrzava"].ToString();
                        // Each of the two address lines stays null when the address or place is
                        // blank.
                        toprim[i].Cdtr.PstlAdr.AdrLine = new string[2];
                        if (tablica.Rows[t]["__primateljadresa"].ToString().Trim() != "") toprim[i].Cdtr.PstlAdr.AdrLine[0] = tablica.Rows[t]["__primateljadresa"].ToString();
                        if (tablica.Rows[t]["__primateljmjesto"].ToString().Trim() != "") toprim[i].Cdtr.PstlAdr.AdrLine[1] = tablica.Rows[t]["__primateljmjesto"].ToString();
                        toprim[i].CdtrAcct = new CashAccount16_2();
                        toprim[i].CdtrAcct.Id = new AccountIdentification4Choice_2();
                        toprim[i].CdtrAcct.Id.Item = tablica.Rows[t]["IBAN"].ToString().Trim();

                        if (tablica.Rows[t]["__sifranamjene"].ToString().Trim() != "")
                        {
                            toprim[i].Purp = new Purpose2Choice();
                            toprim[i].Purp.Cd = tablica.Rows[t]["__sifranamjene"].ToString();
                        }
                        // The remittance is structured: type SCOR, the receiver model and
                        // reference joined as the reference, and the payment description as
                        // additional text.
                        var cdtrRefInfStrict = new StructuredRemittanceInformation7();
                        cdtrRefInfStrict.CdtrRefInf = new CreditorReferenceInformation2();
                        cdtrRefInfStrict.CdtrRefInf.Tp = new CreditorReferenceType2();
                        cdtrRefInfStrict.CdtrRefInf.Tp.CdOrPrtry = new CreditorReferenceType1Choice();
                        cdtrRefInfStrict.CdtrRefInf.Tp.CdOrPrtry.Cd = DocumentType3Code.SCOR;
                        cdtrRefInfStrict.CdtrRefInf.Ref = tablica.Rows[t]["__modelprimatelja"].ToString() + tablica.Rows[t]["__pnbprimatelja"].ToString();
                        cdtrRefInfStrict.AddtlRmtInf = tablica.Rows[t]["Opis"].ToString();

                        toprim[i].RmtInf = new RemittanceInformation5();
                        toprim[i].RmtInf.Item = cdtrRefInfStrict;

                        t++;
                    } while (t <= tablica.Rows.Count - 1);

                    pmtinflista[q].NbOfTxs = toprim.Count.ToString();
                    pmtinflista[q].CtrlSum = ctrlSum;                    

                    pmtinflista[q].CdtTrfTxInf = toprim.ToArray();
                } while (t <= tablica.Rows.Count - 1);

                if (!greska)
                {
                    xmlDoc.CstmrCdtTrfInitn.PmtInf = pmtinflista.ToArray();

                    var se = new XmlSerializer(typeof(Document));
                    string ulaz = "sepa.xml";
                    // The file is normally sepa.xml. When the payer entry's text contains the
                    // literal in the condition, it is named messageid + ".xml" instead.
                    // File.CreateText overwrites any existing file of that name.
                    if (comboBoxIbanPlatitelja.Text.Contains("2360000")) ulaz = messageid+".xml";
                    string fileName = PostavkeVirmani.vratiPostavku("mapadatoteka");
                    // The separator is "/" when xx.Mono() is true and a backslash otherwise.
                    if (xx.Mono()) fileName = fileName + "/" + ulaz; else fileName = fileName + "\\" + ulaz;
                    using (StreamWriter sw = File.CreateText(fileName)) { se.Serialize(sw, xmlDoc); }
                    lblStatus.Text="Datoteka kreirana!";


                }

            }
        }

        /// <summary>
        /// Shared by both model boxes: adds "HR" when it is absent, so "01" becomes "HR01". The
        /// boxes accept four characters, so typing "0101" gives "HR0101", which provjeriPozivNaBroj
        /// rejects for its length.
        /// </summary>
        private void mtbModelPlatitelja_Validated(object sender, EventArgs e)
        {
            if (!((myTextBox)sender).Text.StartsWith("HR")) ((myTextBox)sender).Text = "HR" + ((myTextBox)sender).Text;

        }

        private void postavkeVirmanaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var f = new PostavkeVirmani();
            f.ShowDialog();

        }

        /// <summary>
        /// Stores the chosen payer account on the current group whenever a positive id is selected,
        /// and postaviFormu reads it back next time. This also runs while puniComboIbanPlatitelja
        /// binds the list.
        /// </summary>
        private void comboBoxIbanPlatitelja_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxIbanPlatitelja.SelectedValue!=null) if ((int)comboBoxIbanPlatitelja.SelectedValue > 0) Baze.npgsql("UPDATE " + Baze.imeshemeVIRMANI + ".grupanaloga SET ibanplatiteljaid='" + comboBoxIbanPlatitelja.SelectedValue + "' WHERE grupanalogaid=" + grupanalogaid, null);
        }
        /// <summary>
        /// Loads the invoice list used by izUfe from the mapadonosa folder, and shows the
        /// invoice-number controls only when that setting is non-empty. When xx.Mono() is false it
        /// joins UFA.DBF with part.dbf on sifra through ODBC. Otherwise it reads ufa.csv and
        /// renames its first six columns by position to the names izUfe reads.
        /// </summary>
        private void preuzmiUfe()
        {

            string ufedatoteka = PostavkeVirmani.vratiPostavku("mapadonosa");
            string strCon;
            OdbcDataAdapter da;
            DataSet ds;

            if (ufedatoteka.Trim() != "")
            {

                // Starts as an empty table, so a folder without the dBase file leaves no rows to
                // find.
                tablicaUfe = new DataTable();

                if (!xx.Mono())
                {
                    strCon = "driver=Microsoft dBase Driver (*.dbf);Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
                             ufedatoteka +
                             ";Extended Properties=dBASE III;";
                    if (File.Exists(ufedatoteka + "\\ufa.dbf"))
                    {
                        using (OdbcConnection sqlConnection = new OdbcConnection(strCon))
                        {
                            sqlConnection.Open();
                            da = new OdbcDataAdapter(
                                "SELECT * FROM " + ufedatoteka + "\\UFA.DBF u INNER JOIN " +
                                ufedatoteka + "\\part.dbf p  ON u.sifra=p.sifra", strCon);
                            ds = new DataSet();

                            da.Fill(ds);
                            tablicaUfe = ds.Tables[0];
                        }
                    }
                }
                else
                {
                    if (File.Exists(ufedatoteka + "/ufa.csv"))
                    {
                        tablicaUfe = Tekst.csvUDataTable(ufedatoteka + "/ufa.csv");
                        tablicaUfe.Columns[0].ColumnName = "ufabr";
                        tablicaUfe.Columns[1].ColumnName = "brrac";
                        tablicaUfe.Columns[2].ColumnName = "ime";
                        tablicaUfe.Columns[3].ColumnName = "potrazuje";
                        tablicaUfe.Columns[4].ColumnName = "duguje";
                        tablicaUfe.Columns[5].ColumnName = "ziro";
                    }
                    else tablicaUfe = new DataTable();
                }
                // The controls appear as soon as the folder is set, even when no file was found
                // there.
                nmtbBroj.Visible = mtbZnak.Visible = nmtbGodina.Visible = btnNoviIzUfe.Visible = true;
            }
            else nmtbBroj.Visible = mtbZnak.Visible = nmtbGodina.Visible = btnNoviIzUfe.Visible = false;

        }
        /// <summary>
        /// Enter in the year box runs the same lookup as the "Novi nalog iz UF-e" button.
        /// </summary>
        private void nmtbGodina_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                lblGreska.Text = "";
                izUfe();
            }
        }
        /// <summary>
        /// Looks up one invoice by year + sign + number, with the number left-padded with spaces to
        /// six characters. Number "45", sign "/" and year Y give "Y/    45". On a hit it fills a
        /// new item: payer reference "number-year" and receiver reference brrac, both under HR00,
        /// with today's date.
        /// </summary>
        private void izUfe()
        {
            //bez ufa.csv tablica nema stupaca
            var rows = tablicaUfe.Columns.Contains("ufabr") ? tablicaUfe.Select("ufabr='" + nmtbGodina.Text + mtbZnak.Text + nmtbBroj.Text.PadLeft(6) + "'") : new DataRow[0];
            if (rows.Count() > 0)
            {
                lblGreska.Text = "";
                mtbModelPlatitelja.Text = "HR00";
                mtbPnbPlatitelja.Text = nmtbBroj.Text + "-" + nmtbGodina.Text;
                // Amount is potrazuje minus duguje in de-DE N2 format; potrazuje 1250 and duguje
                // 250 give "1.000,00".
                nmtbIznos.Text = (Tekst.stringUDecimal(rows[0]["potrazuje"].ToString()) - Tekst.stringUDecimal(rows[0]["duguje"].ToString())).ToString("N2");
                comboValuta.SelectedValue = "HRK";
                mtbOpisPlacanja.Text = "Plaćanje računa ";
                mtbNazivPrimatelja.Text = rows[0]["ime"].ToString();
                mtbPrimateljAdresa.Text = "";
                mtbPrimateljMjesto.Text = "";
                comboDrzava.SelectedValue = "HR";
                mtbIBAN.Text = rows[0]["ziro"].ToString();
                mtbModelPrimatelja.Text = "HR00";
                mtbPnbPrimatelja.Text = rows[0]["brrac"].ToString();
                dateDatumIzvrsenja.Text = DateTime.Now.ToShortDateString();
                comboBoxKategorijaNamjene.SelectedValue = "";
                comboBoxSifraNamjene.SelectedValue = "";
                novi = true;
                grpDetalji.Focus();
            }
            else
            {
                lblGreska.Text = "Nema podataka za upisani broj!";
                nmtbBroj.Focus();
            }
            
        }
        private void btnNoviIzUfe_Click(object sender, EventArgs e)
        {
            izUfe();
        }

        #endregion

        #region +++ Ispisi  +++
        /// <summary>
        /// Prints an A4 overview of every grid row. Each item gets an amount line with currency,
        /// description and payer reference, then a receiver line with name, address, IBAN and
        /// reference. An optional line with category and purpose codes and a "----" separator
        /// follow. The list ends with the Iznos total.
        /// </summary>
        private void btnNaPrinter_Click(object sender, EventArgs e)
        {
            var parametri = new List<pisistring[]>();
            DataTable tablica = (DataTable)dgv.DataSource;
            string primatelj ="";
            foreach (DataRow v in tablica.Rows)
            {
                parametri.Add(new List<pisistring>
                              {
                                  new pisistring(Tekst.prikBroj((decimal) v["Iznos"], 15, 2, ""), 25, true, true, false, 10f, true, false, ""),
                                  new pisistring(" " + v["__valuta"], 5, false, false, false, 10f, false, false, ""),
                                  new pisistring(v["Opis"].ToString().PadRight(50), 40, false, false, false, 10f, false, true, ""),
                                  new pisistring((v["__modelplatitelja"] + " " + v["__pnbplatitelja"]).PadRight(50), 30, false, false, false, 10f, false, false, ""),
                              }.ToArray());
                primatelj = v["Primatelj"].ToString();
                if (v["__primateljadresa"].ToString().Trim() != "") primatelj = primatelj + ", " + v["__primateljadresa"].ToString();
                if (v["__primateljmjesto"].ToString().Trim() != "") primatelj = primatelj + ", " + v["__primateljmjesto"].ToString();
                // The country is appended even when empty. A receiver "X" with no address, place
                // "Y" and country "HR" prints "X, Y, HR".
                primatelj = primatelj + ", " + v["__primateljdrzava"].ToString();
                parametri.Add(new List<pisistring>
                              {
                                   new pisistring(primatelj.PadRight(50), 40, false, false, false, 10f, false, true, ""),
                                   new pisistring(v["IBAN"].ToString().PadRight(50), 30, false, false, false, 10f, false, false, ""),
                                   new pisistring((v["__modelprimatelja"] + " " + v["__pnbprimatelja"]).PadRight(50), 30, false, false, false, 10f, false, false, "")
                              }.ToArray());
                string greska = "";
                if (v["__kategorijanamjene"].ToString().Trim() != "") greska = greska +"Kategorija namjene: " + v["__kategorijanamjene"] + "          ";
                if (v["__sifranamjene"].ToString().Trim() != "") greska = greska + "Šifra namjene: " + v["__sifranamjene"];
                if (greska != "") parametri.Add(new List<pisistring> { new pisistring(greska, 100, false, false, false, 0f, false, false, "") }.ToArray());
                parametri.Add(new List<pisistring>
                                      {
                                            new pisistring("----", 100, false, false, false, 0f, false, false, ""),

                                      }.ToArray());
            }
            parametri.Add(new List<pisistring>
                          {
                                new pisistring("----", 100, false, false, false, 0f, false, false, ""),

                          }.ToArray());
            parametri.Add(new List<pisistring>
                          {
                                new pisistring(" ", 100, false, false, false, 0f, false, false, ""),

                          }.ToArray());
            parametri.Add(new List<pisistring>
                          {
                                new pisistring("Ukupno: " +Tekst.prikBroj((decimal) tablica.Compute("sum(Iznos)", ""),20,2,""), 100, false, false, false, 10f, false, false, ""),

                          }.ToArray());

            string naslov = "Nalozi " + grupa.naziv + " .. na dan " + DateTime.Now.ToShortDateString();
            string subheader = null;
            var zag = new List<pisistring[]>
                      {
                          new List<pisistring>
                          {
                		new pisistring("                                                   Iznos".PadLeft(15)+"  Primatelj", 25, true, false, false, 10f, false, true, ""),
                              new pisistring("  ", 5, true, false, false, 0f, false, false, ""),
                              new pisistring("Opis                                                                       IBAN primatelja".PadRight(50), 40, false, false, false, 10f, false, true, ""),
                              new pisistring("Model i poziv na broj platitelja             Model i poziv na broj primatelja".PadRight(50), 30, false, false, false, 10f, false, true, ""),
                          }.ToArray()
                      };
            var bf = new List<pisistring[]>();

            // These static printer flags are only ever set to true here, never reset by this form.
            if (checkUPdf.Checked) Uvijek.printer.PrintajPDF = true;
            if (checkBoxIzaberiPrinter.Checked) Uvijek.printer.PrintDialog = true;

            Printaj.A4("a4", parametri.ToArray(), naslov, zag.ToArray(), subheader, bf.ToArray(), 9f, false,false, 1,null);

        }

        /// <summary>
        /// Prints the items on the "virmani" form layout, either every row or, with the "Ispiši
        /// samo označene" box checked, only the selected grid rows. A payer account must be chosen
        /// first.
        /// </summary>
        private void btnIspisiObrazac_Click(object sender, EventArgs e)
        {
            if (dgv.Rows.Count > 0)
            {
                if (comboBoxIbanPlatitelja.SelectedValue == null)
                {
                    MessageBox.Show("Izaberite IBAN platitelja");
                    comboBoxIbanPlatitelja.Focus();
                    return;
                }

                
                DataTable tablica;

                if (!checkBoxIspisiOznacene.Checked) tablica = (DataTable)dgv.DataSource; else
                {
                    // Clone copies only the schema; each selected row is then added and filled
                    // cell by cell, by column position, from the grid.
                    tablica = ((DataTable)dgv.DataSource).Clone();
                    for (int i = 0; i < dgv.SelectedRows.Count; i++)
                    {
                        tablica.Rows.Add();
                        for (int j = 0; j < dgv.Columns.Count; j++)
                        {
                            tablica.Rows[i][j] = dgv.SelectedRows[i].Cells[j].Value;
                        }
                    }
                }

                if (checkUPdf.Checked) Uvijek.printer.PrintajPDF = true;
                if (checkBoxIzaberiPrinter.Checked) Uvijek.printer.PrintDialog = true;

                

                Printaj.A4("virmani", new List<pisistring[]>().ToArray(), "", new List<pisistring[]>().ToArray(), null, null, 9f, false,false, 1,tablica);
            }
        }
        #endregion

        /// <summary>
        /// Closes the form when no group was chosen during construction or loading, so the user
        /// never edits without a group.
        /// </summary>
        private void formRendaLix_Shown(object sender, EventArgs e)
        {
            if (grupanalogaid == 0) Close();
            btnIspisiObrazac.BringToFront();
        }

        /// <summary>
        /// Opens the backup window without blocking, so work on this form can continue.
        /// </summary>
        private void kreiranjeRezervneKopijeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var f = new Kopija(false);
            f.Show();
        }

        /// <summary>
        /// The manual payer panel shows only while the box is checked. provjeri checks the payer
        /// IBAN only then, and the flag is saved with each item.
        /// </summary>
        private void checkBoxPlatiteljRucno_CheckedChanged(object sender, EventArgs e)
        {
            panelPlatitelj.Visible = checkBoxPlatiteljRucno.Checked;
        }

        /// <summary>
        /// Only for items: after confirmation, sets the date of every item in the group to the date
        /// in dateZaSve, formatted by Tekst.vratiDatum, then reloads the grid.
        /// </summary>
        private void btnPromijeniDatum_Click(object sender, EventArgs e)
        {
            if (dgv.Rows.Count > 0 & baza.Trim() == "stavkenaloga")

                if (MessageBox.Show("Promijeniti datum na svim nalozima?", "", MessageBoxButtons.OKCancel).ToString() == "OK")
                {
                    Baze.npgsql("UPDATE  " + Baze.imeshemeVIRMANI + ".stavkenaloga SET datum='" + Tekst.vratiDatum(dateZaSve.Date,false) + "'  WHERE grupanalogaid=" + grupanalogaid, Postavke.UcitajConnectionString(Baze.imebazeVIRMANI));
                    punidgv();
                }
        }

        /// <summary>
        /// Re-runs database selection and reloads the view for the current mode.
        /// </summary>
        private void btnPromjenaBaze_Click(object sender, EventArgs e)
        {
            birajBazu();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and event wiring. Some handlers are shared: both reference boxes use
        /// mtbPnbPrimatelja_Validated, both model boxes use mtbModelPlatitelja_Validated, and the
        /// overview print button calls btnNaPrinter_Click. The grid is read-only with full-row
        /// selection, so edits go only through the detail panel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formRendaLix));
            this.grpDetalji = new GroupBox();
            this.panelPlatitelj = new Panel();
            this.lbl3 = new Label();
            this.lbl4 = new Label();
            this.lbl2 = new Label();
            this.lbl1 = new Label();
            this.btnSpremiKaoNovi = new Button();
            this.lblNazivPredloska = new Label();
            this.checkBoxPlatiteljRucno = new CheckBox();
            this.lblGreska = new Label();
            this.lblPartner = new Label();
            this.btnSpremiPredlozak = new Button();
            this.btnSpremi = new Button();
            this.label15 = new Label();
            this.label14 = new Label();
            this.label10 = new Label();
            this.btnIzaberiIzPartnera = new Button();
            this.label9 = new Label();
            this.label8 = new Label();
            this.label7 = new Label();
            this.label6 = new Label();
            this.lblZiroracun = new Label();
            this.label5 = new Label();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label2 = new Label();
            this.menuStrip1 = new MenuStrip();
            this.postavkeToolStripMenuItem = new ToolStripMenuItem();
            this.općePostavkeToolStripMenuItem = new ToolStripMenuItem();
            this.postavkeVirmanaToolStripMenuItem = new ToolStripMenuItem();
            this.kreiranjeRezervneKopijeToolStripMenuItem = new ToolStripMenuItem();
            this.btnIspisiPregled = new Button();
            this.btnKreirajDatoteku = new Button();
            this.btnPromjeniGrupu = new Button();
            this.lblGrupaNaloga = new Label();
            this.btnBrisiNalog = new Button();
            this.btnNoviNalog = new Button();
            this.lblIbanPlatitelja = new Label();
            this.btnNoviNalogIzPredloska = new Button();
            this.urediPredloškeToolStripMenuItem = new ToolStripMenuItem();
            this.btnPromjenaBaze = new Button();
            this.lblShema = new Label();
            this.btnBrisiSve = new Button();
            this.label13 = new Label();
            this.btnUrediPredloske = new Button();
            this.btnNoviIzUfe = new Button();
            this.lblUkupno = new Label();
            this.lblStatus = new Label();
            this.checkBoxIzaberiPrinter = new CheckBox();
            this.checkUPdf = new CheckBox();
            this.btnIspisiObrazac = new Button();
            this.btnPromijeniDatum = new Button();
            this.checkBoxIspisiOznacene = new CheckBox();
            this.dateZaSve = new dateMaskedTextBox();
            this.mtbZnak = new myTextBox();
            this.nmtbGodina = new NumericTextBox();
            this.nmtbBroj = new NumericTextBox();
            this.comboBoxPredlosci = new myComboBox();
            this.comboBoxIbanPlatitelja = new myComboBox();
            this.mtbNazivGrupeNaloga = new myTextBox();
            this.mtbIBANPlatitelja = new myTextBox();
            this.mtbPlatiteljMjesto = new myTextBox();
            this.mtbPlatiteljAdresa = new myTextBox();
            this.mtbNazivPlatitelja = new myTextBox();
            this.comboDrzava = new myComboBox();
            this.mtbNazivPredloska = new myTextBox();
            this.comboBoxKategorijaNamjene = new myComboBox();
            this.comboBoxSifraNamjene = new myComboBox();
            this.dateDatumIzvrsenja = new dateMaskedTextBox();
            this.mtbPrimateljMjesto = new myTextBox();
            this.mtbPrimateljAdresa = new myTextBox();
            this.mtbNazivPrimatelja = new myTextBox();
            this.mtbIBAN = new myTextBox();
            this.comboValuta = new myComboBox();
            this.mtbModelPrimatelja = new myTextBox();
            this.mtbPnbPrimatelja = new myTextBox();
            this.mtbModelPlatitelja = new myTextBox();
            this.mtbPnbPlatitelja = new myTextBox();
            this.mtbOpisPlacanja = new myTextBox();
            this.nmtbIznos = new NumericTextBox();
            this.dgv = new dgvEnter();
            this.panel1 = new Panel();
            this.grpDetalji.SuspendLayout();
            this.panelPlatitelj.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // grpDetalji
            // 
            this.grpDetalji.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right)));
            this.grpDetalji.Controls.Add(this.panelPlatitelj);
            this.grpDetalji.Controls.Add(this.btnSpremiKaoNovi);
            this.grpDetalji.Controls.Add(this.lblNazivPredloska);
            this.grpDetalji.Controls.Add(this.checkBoxPlatiteljRucno);
            this.grpDetalji.Controls.Add(this.lblGreska);
            this.grpDetalji.Controls.Add(this.comboDrzava);
            this.grpDetalji.Controls.Add(this.mtbNazivPredloska);
            this.grpDetalji.Controls.Add(this.lblPartner);
            this.grpDetalji.Controls.Add(this.btnSpremiPredlozak);
            this.grpDetalji.Controls.Add(this.btnSpremi);
            this.grpDetalji.Controls.Add(this.label15);
            this.grpDetalji.Controls.Add(this.label14);
            this.grpDetalji.Controls.Add(this.comboBoxKategorijaNamjene);
            this.grpDetalji.Controls.Add(this.comboBoxSifraNamjene);
            this.grpDetalji.Controls.Add(this.label10);
            this.grpDetalji.Controls.Add(this.dateDatumIzvrsenja);
            this.grpDetalji.Controls.Add(this.btnIzaberiIzPartnera);
            this.grpDetalji.Controls.Add(this.label9);
            this.grpDetalji.Controls.Add(this.label8);
            this.grpDetalji.Controls.Add(this.mtbPrimateljMjesto);
            this.grpDetalji.Controls.Add(this.label7);
            this.grpDetalji.Controls.Add(this.mtbPrimateljAdresa);
            this.grpDetalji.Controls.Add(this.label6);
            this.grpDetalji.Controls.Add(this.mtbNazivPrimatelja);
            this.grpDetalji.Controls.Add(this.mtbIBAN);
            this.grpDetalji.Controls.Add(this.lblZiroracun);
            this.grpDetalji.Controls.Add(this.comboValuta);
            this.grpDetalji.Controls.Add(this.label5);
            this.grpDetalji.Controls.Add(this.mtbModelPrimatelja);
            this.grpDetalji.Controls.Add(this.mtbPnbPrimatelja);
            this.grpDetalji.Controls.Add(this.label4);
            this.grpDetalji.Controls.Add(this.mtbModelPlatitelja);
            this.grpDetalji.Controls.Add(this.mtbPnbPlatitelja);
            this.grpDetalji.Controls.Add(this.label3);
            this.grpDetalji.Controls.Add(this.label2);
            this.grpDetalji.Controls.Add(this.mtbOpisPlacanja);
            this.grpDetalji.Controls.Add(this.nmtbIznos);
            this.grpDetalji.Location = new Point(805, 129);
            this.grpDetalji.Name = "grpDetalji";
            this.grpDetalji.Size = new Size(432, 598);
            this.grpDetalji.TabIndex = 5;
            this.grpDetalji.TabStop = false;
            this.grpDetalji.Text = "Detalji";
            // 
            // panelPlatitelj
            // 
            this.panelPlatitelj.BackColor = Color.LightSteelBlue;
            this.panelPlatitelj.Controls.Add(this.lbl3);
            this.panelPlatitelj.Controls.Add(this.mtbIBANPlatitelja);
            this.panelPlatitelj.Controls.Add(this.lbl4);
            this.panelPlatitelj.Controls.Add(this.mtbPlatiteljMjesto);
            this.panelPlatitelj.Controls.Add(this.lbl2);
            this.panelPlatitelj.Controls.Add(this.mtbPlatiteljAdresa);
            this.panelPlatitelj.Controls.Add(this.lbl1);
            this.panelPlatitelj.Controls.Add(this.mtbNazivPlatitelja);
            this.panelPlatitelj.Location = new Point(9, 405);
            this.panelPlatitelj.Name = "panelPlatitelj";
            this.panelPlatitelj.Size = new Size(408, 103);
            this.panelPlatitelj.TabIndex = 194;
            this.panelPlatitelj.Visible = false;
            // 
            // lbl3
            // 
            this.lbl3.AutoSize = true;
            this.lbl3.Location = new Point(41, 56);
            this.lbl3.Name = "lbl3";
            this.lbl3.Size = new Size(79, 13);
            this.lbl3.TabIndex = 190;
            this.lbl3.Text = "Mjesto platitelja";
            // 
            // lbl4
            // 
            this.lbl4.AutoSize = true;
            this.lbl4.ImageAlign = ContentAlignment.MiddleLeft;
            this.lbl4.Location = new Point(41, 81);
            this.lbl4.Name = "lbl4";
            this.lbl4.Size = new Size(73, 13);
            this.lbl4.TabIndex = 186;
            this.lbl4.Text = "IBAN platitelja";
            this.lbl4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lbl2
            // 
            this.lbl2.AutoSize = true;
            this.lbl2.Location = new Point(41, 33);
            this.lbl2.Name = "lbl2";
            this.lbl2.Size = new Size(81, 13);
            this.lbl2.TabIndex = 189;
            this.lbl2.Text = "Adresa platitelja";
            // 
            // lbl1
            // 
            this.lbl1.AutoSize = true;
            this.lbl1.Location = new Point(41, 10);
            this.lbl1.Name = "lbl1";
            this.lbl1.Size = new Size(75, 13);
            this.lbl1.TabIndex = 188;
            this.lbl1.Text = "Naziv platitelja";
            // 
            // btnSpremiKaoNovi
            // 
            this.btnSpremiKaoNovi.BackColor = Color.LightSteelBlue;
            this.btnSpremiKaoNovi.Location = new Point(203, 540);
            this.btnSpremiKaoNovi.Name = "btnSpremiKaoNovi";
            this.btnSpremiKaoNovi.Size = new Size(84, 36);
            this.btnSpremiKaoNovi.TabIndex = 178;
            this.btnSpremiKaoNovi.TabStop = false;
            this.btnSpremiKaoNovi.Text = "Spremi kao novi";
            this.btnSpremiKaoNovi.UseVisualStyleBackColor = false;
            this.btnSpremiKaoNovi.Click += new EventHandler(this.btnSpremiKaoNovi_Click);
            // 
            // lblNazivPredloska
            // 
            this.lblNazivPredloska.AutoSize = true;
            this.lblNazivPredloska.Location = new Point(6, 516);
            this.lblNazivPredloska.Name = "lblNazivPredloska";
            this.lblNazivPredloska.Size = new Size(83, 13);
            this.lblNazivPredloska.TabIndex = 75;
            this.lblNazivPredloska.Text = "Naziv predloška";
            this.lblNazivPredloska.Visible = false;
            // 
            // checkBoxPlatiteljRucno
            // 
            this.checkBoxPlatiteljRucno.AutoSize = true;
            this.checkBoxPlatiteljRucno.Location = new Point(9, 391);
            this.checkBoxPlatiteljRucno.Name = "checkBoxPlatiteljRucno";
            this.checkBoxPlatiteljRucno.Size = new Size(121, 17);
            this.checkBoxPlatiteljRucno.TabIndex = 185;
            this.checkBoxPlatiteljRucno.Text = "Ručni unos platitelja";
            this.checkBoxPlatiteljRucno.UseVisualStyleBackColor = true;
            this.checkBoxPlatiteljRucno.CheckedChanged += new EventHandler(this.checkBoxPlatiteljRucno_CheckedChanged);
            // 
            // lblGreska
            // 
            this.lblGreska.AutoSize = true;
            this.lblGreska.ForeColor = Color.Maroon;
            this.lblGreska.Location = new Point(6, 582);
            this.lblGreska.Name = "lblGreska";
            this.lblGreska.Size = new Size(13, 13);
            this.lblGreska.TabIndex = 177;
            this.lblGreska.Text = "..";
            // 
            // lblPartner
            // 
            this.lblPartner.AutoSize = true;
            this.lblPartner.Location = new Point(340, 164);
            this.lblPartner.Name = "lblPartner";
            this.lblPartner.Size = new Size(13, 13);
            this.lblPartner.TabIndex = 73;
            this.lblPartner.Text = "..";
            // 
            // btnSpremiPredlozak
            // 
            this.btnSpremiPredlozak.BackColor = Color.LightSteelBlue;
            this.btnSpremiPredlozak.Location = new Point(127, 540);
            this.btnSpremiPredlozak.Name = "btnSpremiPredlozak";
            this.btnSpremiPredlozak.Size = new Size(70, 36);
            this.btnSpremiPredlozak.TabIndex = 72;
            this.btnSpremiPredlozak.TabStop = false;
            this.btnSpremiPredlozak.Text = "Spremi kao predložak";
            this.btnSpremiPredlozak.UseVisualStyleBackColor = false;
            this.btnSpremiPredlozak.Click += new EventHandler(this.btnSpremiPredlozak_Click);
            // 
            // btnSpremi
            // 
            this.btnSpremi.BackColor = Color.LightSteelBlue;
            this.btnSpremi.Location = new Point(293, 540);
            this.btnSpremi.Name = "btnSpremi";
            this.btnSpremi.Size = new Size(84, 36);
            this.btnSpremi.TabIndex = 20;
            this.btnSpremi.Text = "&Spremi";
            this.btnSpremi.UseVisualStyleBackColor = false;
            this.btnSpremi.Click += new EventHandler(this.btnSpremi_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new Point(6, 146);
            this.label15.Name = "label15";
            this.label15.Size = new Size(97, 13);
            this.label15.TabIndex = 44;
            this.label15.Text = "Kategorija namjene";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(6, 124);
            this.label14.Name = "label14";
            this.label14.Size = new Size(71, 13);
            this.label14.TabIndex = 43;
            this.label14.Text = "Šifra namjene";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(6, 361);
            this.label10.Name = "label10";
            this.label10.Size = new Size(82, 13);
            this.label10.TabIndex = 40;
            this.label10.Text = "Datum izvršenja";
            // 
            // btnIzaberiIzPartnera
            // 
            this.btnIzaberiIzPartnera.Location = new Point(127, 175);
            this.btnIzaberiIzPartnera.Name = "btnIzaberiIzPartnera";
            this.btnIzaberiIzPartnera.Size = new Size(100, 23);
            this.btnIzaberiIzPartnera.TabIndex = 38;
            this.btnIzaberiIzPartnera.TabStop = false;
            this.btnIzaberiIzPartnera.Text = "Izaberi iz partnera";
            this.btnIzaberiIzPartnera.UseVisualStyleBackColor = true;
            this.btnIzaberiIzPartnera.Click += new EventHandler(this.btnIzaberiIzPartnera_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(6, 276);
            this.label9.Name = "label9";
            this.label9.Size = new Size(41, 13);
            this.label9.TabIndex = 37;
            this.label9.Text = "Država";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(6, 253);
            this.label8.Name = "label8";
            this.label8.Size = new Size(38, 13);
            this.label8.TabIndex = 35;
            this.label8.Text = "Mjesto";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(6, 230);
            this.label7.Name = "label7";
            this.label7.Size = new Size(93, 13);
            this.label7.TabIndex = 33;
            this.label7.Text = "Adresa, ulica i broj";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(6, 207);
            this.label6.Name = "label6";
            this.label6.Size = new Size(81, 13);
            this.label6.TabIndex = 31;
            this.label6.Text = "Naziv primatelja";
            // 
            // lblZiroracun
            // 
            this.lblZiroracun.AutoSize = true;
            this.lblZiroracun.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblZiroracun.Location = new Point(6, 310);
            this.lblZiroracun.Name = "lblZiroracun";
            this.lblZiroracun.Size = new Size(32, 13);
            this.lblZiroracun.TabIndex = 29;
            this.lblZiroracun.Text = "IBAN";
            this.lblZiroracun.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(6, 55);
            this.label5.Name = "label5";
            this.label5.Size = new Size(32, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Iznos";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(6, 335);
            this.label4.Name = "label4";
            this.label4.Size = new Size(115, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Poziv na broj primatelja";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(6, 24);
            this.label3.Name = "label3";
            this.label3.Size = new Size(109, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Poziv na broj platitelja";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 85);
            this.label2.Name = "label2";
            this.label2.Size = new Size(71, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Opis plaćanja";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Font = new Font("Segoe UI", 10F);
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.postavkeToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(1249, 27);
            this.menuStrip1.TabIndex = 6;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // postavkeToolStripMenuItem
            // 
            this.postavkeToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.općePostavkeToolStripMenuItem,
            this.postavkeVirmanaToolStripMenuItem,
            this.kreiranjeRezervneKopijeToolStripMenuItem});
            this.postavkeToolStripMenuItem.Name = "postavkeToolStripMenuItem";
            this.postavkeToolStripMenuItem.Size = new Size(75, 23);
            this.postavkeToolStripMenuItem.Text = "Postavke";
            // 
            // općePostavkeToolStripMenuItem
            // 
            this.općePostavkeToolStripMenuItem.Name = "općePostavkeToolStripMenuItem";
            this.općePostavkeToolStripMenuItem.Size = new Size(227, 24);
            this.općePostavkeToolStripMenuItem.Text = "Opće Postavke";
            this.općePostavkeToolStripMenuItem.Click += new EventHandler(this.općePostavkeToolStripMenuItem_Click);
            // 
            // postavkeVirmanaToolStripMenuItem
            // 
            this.postavkeVirmanaToolStripMenuItem.Name = "postavkeVirmanaToolStripMenuItem";
            this.postavkeVirmanaToolStripMenuItem.Size = new Size(227, 24);
            this.postavkeVirmanaToolStripMenuItem.Text = "Postavke Virmana";
            this.postavkeVirmanaToolStripMenuItem.Click += new EventHandler(this.postavkeVirmanaToolStripMenuItem_Click);
            // 
            // kreiranjeRezervneKopijeToolStripMenuItem
            // 
            this.kreiranjeRezervneKopijeToolStripMenuItem.Name = "kreiranjeRezervneKopijeToolStripMenuItem";
            this.kreiranjeRezervneKopijeToolStripMenuItem.Size = new Size(227, 24);
            this.kreiranjeRezervneKopijeToolStripMenuItem.Text = "Kreiranje rezervne kopije";
            this.kreiranjeRezervneKopijeToolStripMenuItem.Click += new EventHandler(this.kreiranjeRezervneKopijeToolStripMenuItem_Click);
            // 
            // btnIspisiPregled
            // 
            this.btnIspisiPregled.Location = new Point(535, 6);
            this.btnIspisiPregled.Name = "btnIspisiPregled";
            this.btnIspisiPregled.Size = new Size(97, 35);
            this.btnIspisiPregled.TabIndex = 7;
            this.btnIspisiPregled.Text = "Ispiši pregled upisanih naloga";
            this.btnIspisiPregled.UseVisualStyleBackColor = true;
            this.btnIspisiPregled.Click += new EventHandler(this.btnNaPrinter_Click);
            // 
            // btnKreirajDatoteku
            // 
            this.btnKreirajDatoteku.Location = new Point(777, 6);
            this.btnKreirajDatoteku.Name = "btnKreirajDatoteku";
            this.btnKreirajDatoteku.Size = new Size(75, 35);
            this.btnKreirajDatoteku.TabIndex = 8;
            this.btnKreirajDatoteku.Text = "Kreiraj datoteku";
            this.btnKreirajDatoteku.UseVisualStyleBackColor = true;
            this.btnKreirajDatoteku.Click += new EventHandler(this.btnKreirajDatoteku_Click);
            // 
            // btnPromjeniGrupu
            // 
            this.btnPromjeniGrupu.Location = new Point(187, 1);
            this.btnPromjeniGrupu.Name = "btnPromjeniGrupu";
            this.btnPromjeniGrupu.Size = new Size(99, 35);
            this.btnPromjeniGrupu.TabIndex = 9;
            this.btnPromjeniGrupu.Text = "Promijeni grupu naloga";
            this.btnPromjeniGrupu.UseVisualStyleBackColor = true;
            this.btnPromjeniGrupu.Click += new EventHandler(this.btnPromjeniGrupu_Click);
            // 
            // lblGrupaNaloga
            // 
            this.lblGrupaNaloga.AutoSize = true;
            this.lblGrupaNaloga.Location = new Point(9, 43);
            this.lblGrupaNaloga.Name = "lblGrupaNaloga";
            this.lblGrupaNaloga.Size = new Size(71, 13);
            this.lblGrupaNaloga.TabIndex = 11;
            this.lblGrupaNaloga.Text = "Grupa naloga";
            // 
            // btnBrisiNalog
            // 
            this.btnBrisiNalog.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnBrisiNalog.ForeColor = Color.Maroon;
            this.btnBrisiNalog.Location = new Point(12, 693);
            this.btnBrisiNalog.Name = "btnBrisiNalog";
            this.btnBrisiNalog.Size = new Size(90, 23);
            this.btnBrisiNalog.TabIndex = 168;
            this.btnBrisiNalog.TabStop = false;
            this.btnBrisiNalog.Text = "Briši nalog";
            this.btnBrisiNalog.UseVisualStyleBackColor = true;
            this.btnBrisiNalog.Click += new EventHandler(this.btnBrisiNalog_Click);
            // 
            // btnNoviNalog
            // 
            this.btnNoviNalog.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnNoviNalog.Location = new Point(805, 88);
            this.btnNoviNalog.Name = "btnNoviNalog";
            this.btnNoviNalog.Size = new Size(75, 35);
            this.btnNoviNalog.TabIndex = 169;
            this.btnNoviNalog.TabStop = false;
            this.btnNoviNalog.Text = "Novi nalog";
            this.btnNoviNalog.UseVisualStyleBackColor = true;
            this.btnNoviNalog.Click += new EventHandler(this.btnNoviNalog_Click);
            // 
            // lblIbanPlatitelja
            // 
            this.lblIbanPlatitelja.AutoSize = true;
            this.lblIbanPlatitelja.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.lblIbanPlatitelja.Location = new Point(9, 65);
            this.lblIbanPlatitelja.Name = "lblIbanPlatitelja";
            this.lblIbanPlatitelja.Size = new Size(95, 17);
            this.lblIbanPlatitelja.TabIndex = 41;
            this.lblIbanPlatitelja.Text = "IBAN platitelja";
            // 
            // btnNoviNalogIzPredloska
            // 
            this.btnNoviNalogIzPredloska.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnNoviNalogIzPredloska.Location = new Point(1113, 88);
            this.btnNoviNalogIzPredloska.Name = "btnNoviNalogIzPredloska";
            this.btnNoviNalogIzPredloska.Size = new Size(124, 35);
            this.btnNoviNalogIzPredloska.TabIndex = 171;
            this.btnNoviNalogIzPredloska.TabStop = false;
            this.btnNoviNalogIzPredloska.Text = "Novi nalog iz predloška";
            this.btnNoviNalogIzPredloska.UseVisualStyleBackColor = true;
            this.btnNoviNalogIzPredloska.Click += new EventHandler(this.btnNoviNalogIzPredloska_Click);
            // 
            // urediPredloškeToolStripMenuItem
            // 
            this.urediPredloškeToolStripMenuItem.Name = "urediPredloškeToolStripMenuItem";
            this.urediPredloškeToolStripMenuItem.Size = new Size(32, 19);
            this.urediPredloškeToolStripMenuItem.Text = "Uredi predloške";
            // 
            // btnPromjenaBaze
            // 
            this.btnPromjenaBaze.BackColor = SystemColors.ButtonFace;
            this.btnPromjenaBaze.FlatAppearance.BorderColor = Color.White;
            this.btnPromjenaBaze.ForeColor = Color.DarkSlateBlue;
            this.btnPromjenaBaze.Location = new Point(116, 1);
            this.btnPromjenaBaze.Name = "btnPromjenaBaze";
            this.btnPromjenaBaze.Size = new Size(65, 35);
            this.btnPromjenaBaze.TabIndex = 74;
            this.btnPromjenaBaze.TabStop = false;
            this.btnPromjenaBaze.Text = "Promjena baze";
            this.btnPromjenaBaze.UseVisualStyleBackColor = false;
            this.btnPromjenaBaze.Click += new EventHandler(this.btnPromjenaBaze_Click);
            // 
            // lblShema
            // 
            this.lblShema.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lblShema.AutoSize = true;
            this.lblShema.BackColor = SystemColors.Control;
            this.lblShema.BorderStyle = BorderStyle.Fixed3D;
            this.lblShema.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.lblShema.Location = new Point(944, 6);
            this.lblShema.Name = "lblShema";
            this.lblShema.Size = new Size(26, 19);
            this.lblShema.TabIndex = 174;
            this.lblShema.Text = "    ";
            this.lblShema.TextAlign = ContentAlignment.MiddleRight;
            // 
            // btnBrisiSve
            // 
            this.btnBrisiSve.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnBrisiSve.ForeColor = Color.Maroon;
            this.btnBrisiSve.Location = new Point(108, 693);
            this.btnBrisiSve.Name = "btnBrisiSve";
            this.btnBrisiSve.Size = new Size(90, 23);
            this.btnBrisiSve.TabIndex = 175;
            this.btnBrisiSve.Text = "Obriši sve naloge";
            this.btnBrisiSve.UseVisualStyleBackColor = true;
            this.btnBrisiSve.Click += new EventHandler(this.btnBrisiSve_Click);
            // 
            // label13
            // 
            this.label13.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label13.AutoSize = true;
            this.label13.Location = new Point(1026, 42);
            this.label13.Name = "label13";
            this.label13.Size = new Size(53, 13);
            this.label13.TabIndex = 77;
            this.label13.Text = "Predlošci:";
            this.label13.Visible = false;
            // 
            // btnUrediPredloske
            // 
            this.btnUrediPredloske.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnUrediPredloske.Location = new Point(1142, 28);
            this.btnUrediPredloske.Name = "btnUrediPredloske";
            this.btnUrediPredloske.Size = new Size(95, 27);
            this.btnUrediPredloske.TabIndex = 176;
            this.btnUrediPredloske.Text = "Uredi predloške";
            this.btnUrediPredloske.UseVisualStyleBackColor = true;
            this.btnUrediPredloske.Click += new EventHandler(this.btnUrediPredloske_Click);
            // 
            // btnNoviIzUfe
            // 
            this.btnNoviIzUfe.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnNoviIzUfe.Location = new Point(942, 88);
            this.btnNoviIzUfe.Name = "btnNoviIzUfe";
            this.btnNoviIzUfe.Size = new Size(136, 35);
            this.btnNoviIzUfe.TabIndex = 178;
            this.btnNoviIzUfe.TabStop = false;
            this.btnNoviIzUfe.Text = "Novi nalog iz UF-e";
            this.btnNoviIzUfe.UseVisualStyleBackColor = true;
            this.btnNoviIzUfe.Click += new EventHandler(this.btnNoviIzUfe_Click);
            // 
            // lblUkupno
            // 
            this.lblUkupno.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblUkupno.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.lblUkupno.Location = new Point(306, 690);
            this.lblUkupno.Name = "lblUkupno";
            this.lblUkupno.Size = new Size(332, 24);
            this.lblUkupno.TabIndex = 179;
            this.lblUkupno.Text = "..";
            this.lblUkupno.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.ForeColor = Color.Maroon;
            this.lblStatus.Location = new Point(735, 44);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(10, 13);
            this.lblStatus.TabIndex = 178;
            this.lblStatus.Text = ".";
            // 
            // checkBoxIzaberiPrinter
            // 
            this.checkBoxIzaberiPrinter.AutoSize = true;
            this.checkBoxIzaberiPrinter.Location = new Point(597, 44);
            this.checkBoxIzaberiPrinter.Name = "checkBoxIzaberiPrinter";
            this.checkBoxIzaberiPrinter.Size = new Size(89, 17);
            this.checkBoxIzaberiPrinter.TabIndex = 181;
            this.checkBoxIzaberiPrinter.Text = "Izaberi printer";
            this.checkBoxIzaberiPrinter.UseVisualStyleBackColor = true;
            // 
            // checkUPdf
            // 
            this.checkUPdf.AutoSize = true;
            this.checkUPdf.Location = new Point(535, 44);
            this.checkUPdf.Name = "checkUPdf";
            this.checkUPdf.Size = new Size(56, 17);
            this.checkUPdf.TabIndex = 180;
            this.checkUPdf.Text = "u PDF";
            this.checkUPdf.UseVisualStyleBackColor = true;
            // 
            // btnIspisiObrazac
            // 
            this.btnIspisiObrazac.Location = new Point(638, 6);
            this.btnIspisiObrazac.Name = "btnIspisiObrazac";
            this.btnIspisiObrazac.Size = new Size(88, 35);
            this.btnIspisiObrazac.TabIndex = 182;
            this.btnIspisiObrazac.Text = "Ispiši naloge na obrazac - HUB";
            this.btnIspisiObrazac.UseVisualStyleBackColor = true;
            this.btnIspisiObrazac.Click += new EventHandler(this.btnIspisiObrazac_Click);
            // 
            // btnPromijeniDatum
            // 
            this.btnPromijeniDatum.Location = new Point(487, 62);
            this.btnPromijeniDatum.Name = "btnPromijeniDatum";
            this.btnPromijeniDatum.Size = new Size(32, 24);
            this.btnPromijeniDatum.TabIndex = 183;
            this.btnPromijeniDatum.Text = ">>";
            this.btnPromijeniDatum.UseVisualStyleBackColor = true;
            this.btnPromijeniDatum.Click += new EventHandler(this.btnPromijeniDatum_Click);
            // 
            // checkBoxIspisiOznacene
            // 
            this.checkBoxIspisiOznacene.AutoSize = true;
            this.checkBoxIspisiOznacene.Location = new Point(535, 66);
            this.checkBoxIspisiOznacene.Name = "checkBoxIspisiOznacene";
            this.checkBoxIspisiOznacene.Size = new Size(127, 17);
            this.checkBoxIspisiOznacene.TabIndex = 184;
            this.checkBoxIspisiOznacene.Text = "Ispiši samo označene";
            this.checkBoxIspisiOznacene.UseVisualStyleBackColor = true;
            // 
            // dateZaSve
            // 
            this.dateZaSve.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.dateZaSve.Location = new Point(411, 62);
            this.dateZaSve.Mask = "##.##.####";
            this.dateZaSve.Name = "dateZaSve";
            this.dateZaSve.Size = new Size(70, 23);
            this.dateZaSve.TabIndex = 179;
            // 
            // mtbZnak
            // 
            this.mtbZnak.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.mtbZnak.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.mtbZnak.Location = new Point(922, 62);
            this.mtbZnak.MaxLength = 1;
            this.mtbZnak.Name = "mtbZnak";
            this.mtbZnak.Size = new Size(11, 23);
            this.mtbZnak.TabIndex = 18;
            this.mtbZnak.Text = "/";
            // 
            // nmtbGodina
            // 
            this.nmtbGodina.AllowSpace = false;
            this.nmtbGodina.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.nmtbGodina.Decimala = 0;
            this.nmtbGodina.DecimalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.nmtbGodina.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.nmtbGodina.FormatirajKodIzlaza = true;
            this.nmtbGodina.IntValue = 0;
            this.nmtbGodina.Location = new Point(936, 62);
            this.nmtbGodina.MaxLength = 4;
            this.nmtbGodina.Name = "nmtbGodina";
            this.nmtbGodina.Size = new Size(58, 23);
            this.nmtbGodina.TabIndex = 19;
            this.nmtbGodina.Text = "0";
            this.nmtbGodina.TextAlign = HorizontalAlignment.Right;
            this.nmtbGodina.KeyPress += new KeyPressEventHandler(this.nmtbGodina_KeyPress);
            // 
            // nmtbBroj
            // 
            this.nmtbBroj.AllowSpace = false;
            this.nmtbBroj.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.nmtbBroj.Decimala = 0;
            this.nmtbBroj.DecimalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.nmtbBroj.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.nmtbBroj.FormatirajKodIzlaza = true;
            this.nmtbBroj.IntValue = 0;
            this.nmtbBroj.Location = new Point(863, 62);
            this.nmtbBroj.MaxLength = 6;
            this.nmtbBroj.Name = "nmtbBroj";
            this.nmtbBroj.Size = new Size(58, 23);
            this.nmtbBroj.TabIndex = 17;
            this.nmtbBroj.Text = "0";
            this.nmtbBroj.TextAlign = HorizontalAlignment.Right;
            // 
            // comboBoxPredlosci
            // 
            this.comboBoxPredlosci.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.comboBoxPredlosci.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.comboBoxPredlosci.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.comboBoxPredlosci.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPredlosci.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.comboBoxPredlosci.FormattingEnabled = true;
            this.comboBoxPredlosci.Location = new Point(1029, 58);
            this.comboBoxPredlosci.Name = "comboBoxPredlosci";
            this.comboBoxPredlosci.Size = new Size(208, 24);
            this.comboBoxPredlosci.TabIndex = 172;
            this.comboBoxPredlosci.TabStop = false;
            // 
            // comboBoxIbanPlatitelja
            // 
            this.comboBoxIbanPlatitelja.DropDownWidth = 300;
            this.comboBoxIbanPlatitelja.Font = new Font("Consolas", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxIbanPlatitelja.FormattingEnabled = true;
            this.comboBoxIbanPlatitelja.Location = new Point(110, 63);
            this.comboBoxIbanPlatitelja.Name = "comboBoxIbanPlatitelja";
            this.comboBoxIbanPlatitelja.Size = new Size(248, 23);
            this.comboBoxIbanPlatitelja.TabIndex = 10;
            this.comboBoxIbanPlatitelja.TabStop = false;
            this.comboBoxIbanPlatitelja.SelectedIndexChanged += new EventHandler(this.comboBoxIbanPlatitelja_SelectedIndexChanged);
            // 
            // mtbNazivGrupeNaloga
            // 
            this.mtbNazivGrupeNaloga.Location = new Point(86, 41);
            this.mtbNazivGrupeNaloga.Name = "mtbNazivGrupeNaloga";
            this.mtbNazivGrupeNaloga.ReadOnly = true;
            this.mtbNazivGrupeNaloga.Size = new Size(272, 20);
            this.mtbNazivGrupeNaloga.TabIndex = 10;
            // 
            // mtbIBANPlatitelja
            // 
            this.mtbIBANPlatitelja.BackColor = Color.Azure;
            this.mtbIBANPlatitelja.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.mtbIBANPlatitelja.Location = new Point(130, 74);
            this.mtbIBANPlatitelja.MaxLength = 25;
            this.mtbIBANPlatitelja.Name = "mtbIBANPlatitelja";
            this.mtbIBANPlatitelja.Size = new Size(259, 23);
            this.mtbIBANPlatitelja.TabIndex = 187;
            // 
            // mtbPlatiteljMjesto
            // 
            this.mtbPlatiteljMjesto.BackColor = Color.Azure;
            this.mtbPlatiteljMjesto.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.mtbPlatiteljMjesto.Location = new Point(130, 51);
            this.mtbPlatiteljMjesto.MaxLength = 70;
            this.mtbPlatiteljMjesto.Name = "mtbPlatiteljMjesto";
            this.mtbPlatiteljMjesto.Size = new Size(259, 23);
            this.mtbPlatiteljMjesto.TabIndex = 193;
            // 
            // mtbPlatiteljAdresa
            // 
            this.mtbPlatiteljAdresa.BackColor = Color.Azure;
            this.mtbPlatiteljAdresa.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.mtbPlatiteljAdresa.Location = new Point(130, 28);
            this.mtbPlatiteljAdresa.MaxLength = 70;
            this.mtbPlatiteljAdresa.Name = "mtbPlatiteljAdresa";
            this.mtbPlatiteljAdresa.Size = new Size(259, 23);
            this.mtbPlatiteljAdresa.TabIndex = 192;
            // 
            // mtbNazivPlatitelja
            // 
            this.mtbNazivPlatitelja.BackColor = Color.Azure;
            this.mtbNazivPlatitelja.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.mtbNazivPlatitelja.Location = new Point(130, 5);
            this.mtbNazivPlatitelja.MaxLength = 70;
            this.mtbNazivPlatitelja.Name = "mtbNazivPlatitelja";
            this.mtbNazivPlatitelja.Size = new Size(259, 23);
            this.mtbNazivPlatitelja.TabIndex = 191;
            // 
            // comboDrzava
            // 
            this.comboDrzava.DropDownWidth = 200;
            this.comboDrzava.Font = new Font("Consolas", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.comboDrzava.FormattingEnabled = true;
            this.comboDrzava.Location = new Point(127, 276);
            this.comboDrzava.Name = "comboDrzava";
            this.comboDrzava.RightToLeft = RightToLeft.No;
            this.comboDrzava.Size = new Size(187, 23);
            this.comboDrzava.TabIndex = 74;
            // 
            // mtbNazivPredloska
            // 
            this.mtbNazivPredloska.BackColor = Color.LemonChiffon;
            this.mtbNazivPredloska.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.mtbNazivPredloska.Location = new Point(127, 511);
            this.mtbNazivPredloska.MaxLength = 140;
            this.mtbNazivPredloska.Name = "mtbNazivPredloska";
            this.mtbNazivPredloska.Size = new Size(290, 23);
            this.mtbNazivPredloska.TabIndex = 76;
            this.mtbNazivPredloska.Visible = false;
            // 
            // comboBoxKategorijaNamjene
            // 
            this.comboBoxKategorijaNamjene.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.comboBoxKategorijaNamjene.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.comboBoxKategorijaNamjene.DropDownWidth = 400;
            this.comboBoxKategorijaNamjene.Font = new Font("Consolas", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.comboBoxKategorijaNamjene.FormattingEnabled = true;
            this.comboBoxKategorijaNamjene.Location = new Point(127, 143);
            this.comboBoxKategorijaNamjene.Name = "comboBoxKategorijaNamjene";
            this.comboBoxKategorijaNamjene.Size = new Size(201, 23);
            this.comboBoxKategorijaNamjene.TabIndex = 42;
            // 
            // comboBoxSifraNamjene
            // 
            this.comboBoxSifraNamjene.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.comboBoxSifraNamjene.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.comboBoxSifraNamjene.DropDownWidth = 400;
            this.comboBoxSifraNamjene.Font = new Font("Consolas", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.comboBoxSifraNamjene.FormattingEnabled = true;
            this.comboBoxSifraNamjene.Location = new Point(127, 121);
            this.comboBoxSifraNamjene.Name = "comboBoxSifraNamjene";
            this.comboBoxSifraNamjene.Size = new Size(201, 23);
            this.comboBoxSifraNamjene.TabIndex = 41;
            // 
            // dateDatumIzvrsenja
            // 
            this.dateDatumIzvrsenja.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.dateDatumIzvrsenja.Location = new Point(127, 358);
            this.dateDatumIzvrsenja.Mask = "##.##.####";
            this.dateDatumIzvrsenja.Name = "dateDatumIzvrsenja";
            this.dateDatumIzvrsenja.Size = new Size(70, 23);
            this.dateDatumIzvrsenja.TabIndex = 63;
            // 
            // mtbPrimateljMjesto
            // 
            this.mtbPrimateljMjesto.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.mtbPrimateljMjesto.Location = new Point(127, 250);
            this.mtbPrimateljMjesto.MaxLength = 70;
            this.mtbPrimateljMjesto.Name = "mtbPrimateljMjesto";
            this.mtbPrimateljMjesto.Size = new Size(290, 23);
            this.mtbPrimateljMjesto.TabIndex = 53;
            // 
            // mtbPrimateljAdresa
            // 
            this.mtbPrimateljAdresa.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.mtbPrimateljAdresa.Location = new Point(127, 227);
            this.mtbPrimateljAdresa.MaxLength = 70;
            this.mtbPrimateljAdresa.Name = "mtbPrimateljAdresa";
            this.mtbPrimateljAdresa.Size = new Size(290, 23);
            this.mtbPrimateljAdresa.TabIndex = 52;
            // 
            // mtbNazivPrimatelja
            // 
            this.mtbNazivPrimatelja.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.mtbNazivPrimatelja.Location = new Point(127, 204);
            this.mtbNazivPrimatelja.MaxLength = 70;
            this.mtbNazivPrimatelja.Name = "mtbNazivPrimatelja";
            this.mtbNazivPrimatelja.Size = new Size(290, 23);
            this.mtbNazivPrimatelja.TabIndex = 51;
            // 
            // mtbIBAN
            // 
            this.mtbIBAN.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.mtbIBAN.Location = new Point(127, 307);
            this.mtbIBAN.MaxLength = 25;
            this.mtbIBAN.Name = "mtbIBAN";
            this.mtbIBAN.Size = new Size(290, 23);
            this.mtbIBAN.TabIndex = 60;
            this.mtbIBAN.Validated += new EventHandler(this.mtbIBAN_Validated);
            // 
            // comboValuta
            // 
            this.comboValuta.DropDownWidth = 200;
            this.comboValuta.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.comboValuta.FormattingEnabled = true;
            this.comboValuta.Location = new Point(303, 48);
            this.comboValuta.Name = "comboValuta";
            this.comboValuta.RightToLeft = RightToLeft.No;
            this.comboValuta.Size = new Size(114, 24);
            this.comboValuta.TabIndex = 32;
            this.comboValuta.TabStop = false;
            // 
            // mtbModelPrimatelja
            // 
            this.mtbModelPrimatelja.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.mtbModelPrimatelja.Location = new Point(127, 330);
            this.mtbModelPrimatelja.MaxLength = 4;
            this.mtbModelPrimatelja.Name = "mtbModelPrimatelja";
            this.mtbModelPrimatelja.Size = new Size(53, 23);
            this.mtbModelPrimatelja.TabIndex = 61;
            this.mtbModelPrimatelja.Validated += new EventHandler(this.mtbModelPlatitelja_Validated);
            // 
            // mtbPnbPrimatelja
            // 
            this.mtbPnbPrimatelja.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.mtbPnbPrimatelja.Location = new Point(186, 330);
            this.mtbPnbPrimatelja.MaxLength = 22;
            this.mtbPnbPrimatelja.Name = "mtbPnbPrimatelja";
            this.mtbPnbPrimatelja.Size = new Size(231, 23);
            this.mtbPnbPrimatelja.TabIndex = 62;
            this.mtbPnbPrimatelja.Validated += new EventHandler(this.mtbPnbPrimatelja_Validated);
            // 
            // mtbModelPlatitelja
            // 
            this.mtbModelPlatitelja.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.mtbModelPlatitelja.Location = new Point(127, 19);
            this.mtbModelPlatitelja.MaxLength = 4;
            this.mtbModelPlatitelja.Name = "mtbModelPlatitelja";
            this.mtbModelPlatitelja.Size = new Size(53, 23);
            this.mtbModelPlatitelja.TabIndex = 21;
            this.mtbModelPlatitelja.Validated += new EventHandler(this.mtbModelPlatitelja_Validated);
            // 
            // mtbPnbPlatitelja
            // 
            this.mtbPnbPlatitelja.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.mtbPnbPlatitelja.Location = new Point(186, 19);
            this.mtbPnbPlatitelja.MaxLength = 22;
            this.mtbPnbPlatitelja.Name = "mtbPnbPlatitelja";
            this.mtbPnbPlatitelja.Size = new Size(231, 23);
            this.mtbPnbPlatitelja.TabIndex = 22;
            this.mtbPnbPlatitelja.Validated += new EventHandler(this.mtbPnbPrimatelja_Validated);
            // 
            // mtbOpisPlacanja
            // 
            this.mtbOpisPlacanja.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.mtbOpisPlacanja.Location = new Point(127, 80);
            this.mtbOpisPlacanja.MaxLength = 140;
            this.mtbOpisPlacanja.Multiline = true;
            this.mtbOpisPlacanja.Name = "mtbOpisPlacanja";
            this.mtbOpisPlacanja.Size = new Size(290, 41);
            this.mtbOpisPlacanja.TabIndex = 33;
            // 
            // nmtbIznos
            // 
            this.nmtbIznos.AllowSpace = false;
            this.nmtbIznos.Decimala = 2;
            this.nmtbIznos.DecimalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.nmtbIznos.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.nmtbIznos.FormatirajKodIzlaza = true;
            this.nmtbIznos.IntValue = 0;
            this.nmtbIznos.Location = new Point(127, 48);
            this.nmtbIznos.Name = "nmtbIznos";
            this.nmtbIznos.Size = new Size(144, 26);
            this.nmtbIznos.TabIndex = 31;
            this.nmtbIznos.Text = "0";
            this.nmtbIznos.TextAlign = HorizontalAlignment.Right;
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.AllowUserToOrderColumns = true;
            this.dgv.AllowUserToResizeRows = false;
            this.dgv.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgv.BackgroundColor = Color.LightSteelBlue;
            this.dgv.BorderStyle = BorderStyle.Fixed3D;
            this.dgv.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dgv.Location = new Point(12, 88);
            this.dgv.Name = "dgv";
            this.dgv.ReadOnly = true;
            this.dgv.RowHeadersVisible = false;
            this.dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new Size(787, 599);
            this.dgv.StandardTab = true;
            this.dgv.TabIndex = 4;
            this.dgv.CellEnter += new DataGridViewCellEventHandler(this.dgv_CellEnter);
            this.dgv.KeyDown += new KeyEventHandler(this.dgv_KeyDown);
            // 
            // panel1
            // 
            this.panel1.Location = new Point(12, 41);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1225, 684);
            this.panel1.TabIndex = 185;
            this.panel1.Visible = false;
            // 
            // formRendaLix
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(1249, 737);
            this.Controls.Add(this.checkBoxIspisiOznacene);
            this.Controls.Add(this.btnPromijeniDatum);
            this.Controls.Add(this.btnIspisiObrazac);
            this.Controls.Add(this.checkBoxIzaberiPrinter);
            this.Controls.Add(this.checkUPdf);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.dateZaSve);
            this.Controls.Add(this.lblUkupno);
            this.Controls.Add(this.mtbZnak);
            this.Controls.Add(this.nmtbGodina);
            this.Controls.Add(this.nmtbBroj);
            this.Controls.Add(this.btnNoviIzUfe);
            this.Controls.Add(this.btnUrediPredloske);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.btnBrisiSve);
            this.Controls.Add(this.lblShema);
            this.Controls.Add(this.btnPromjenaBaze);
            this.Controls.Add(this.comboBoxPredlosci);
            this.Controls.Add(this.btnNoviNalogIzPredloska);
            this.Controls.Add(this.lblIbanPlatitelja);
            this.Controls.Add(this.comboBoxIbanPlatitelja);
            this.Controls.Add(this.btnNoviNalog);
            this.Controls.Add(this.btnBrisiNalog);
            this.Controls.Add(this.lblGrupaNaloga);
            this.Controls.Add(this.mtbNazivGrupeNaloga);
            this.Controls.Add(this.btnPromjeniGrupu);
            this.Controls.Add(this.btnKreirajDatoteku);
            this.Controls.Add(this.btnIspisiPregled);
            this.Controls.Add(this.grpDetalji);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.panel1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "formRendaLix";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Eureka • Virmani";
            this.Load += new EventHandler(this.RendaLix_Load);
            this.Shown += new EventHandler(this.formRendaLix_Shown);
            this.grpDetalji.ResumeLayout(false);
            this.grpDetalji.PerformLayout();
            this.panelPlatitelj.ResumeLayout(false);
            this.panelPlatitelj.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
