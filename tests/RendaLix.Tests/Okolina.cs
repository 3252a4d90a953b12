/*
 * Shared test environment: the static constructor wipes the temporary HOME, puts an xdg-open that
 * does nothing at the front of PATH, recreates the test database and starts one STA thread that
 * runs a WinForms message loop. Ui runs code on that thread through Invoke, keeps the culture
 * across calls and fails the test if a modal dialog had to be cancelled. Modal dialogs are handled
 * by a queue: Odgovori adds a condition and an action before the click that opens the dialog, and
 * a timer on the UI thread checks visible modal forms every 100 ms, runs the first matching answer
 * and removes it. Other helpers read private fields by reflection, start the main form with a
 * prepared group and return the text of the newest PDF.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Npgsql;
using RendaLix;
using Uvijek;
using Xunit;

// Okolina testova: privremeni HOME (test.runsettings), baza rendalix_test na lokalnom PostgreSQL-u,
// jedna UI nit za sve forme i odgovaranje na modalne dijaloge.
public static class Okolina
{
    /// <summary>
    /// This database is dropped and created again each time the static constructor runs.
    /// </summary>
    public const string BAZA = "rendalix_test";
    /// <summary>
    /// The profile folder comes from HOME; the static constructor refuses to go on unless it lies
    /// under the temp path.
    /// </summary>
    public static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
    public static readonly string Eureka = Path.Combine(Home, "eureka");
    /// <summary>
    /// Five directories up from the test output folder, which is expected to be the repository root
    /// that holds eureka/postavke.xml.
    /// </summary>
    public static readonly string Repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
    /// <summary>
    /// With pooling off, each Sql call opens and closes its own connection, so no idle pooled
    /// connection is left behind.
    /// </summary>
    static readonly string CsServer = "Host=localhost;Username=postgres;Password=postgres;Database=postgres;Pooling=false";

    /// <summary>
    /// A control whose handle belongs to the UI thread, used only as the target for Invoke.
    /// </summary>
    static Control ui;
    /// <summary>
    /// The culture is stored between Ui calls so a change made in one call carries into the next.
    /// </summary>
    static System.Globalization.CultureInfo kultura = Thread.CurrentThread.CurrentCulture;
    /// <summary>
    /// The test thread adds to this list and the UI thread's timer reads from it, so every access
    /// is locked.
    /// </summary>
    static readonly List<KeyValuePair<Func<Form, bool>, Action<Form>>> odgovori = new List<KeyValuePair<Func<Form, bool>, Action<Form>>>();
    /// <summary>
    /// odgovori_ fills this list on the UI thread, and Ui empties it and asserts it was empty.
    /// </summary>
    public static readonly List<string> neocekivani = new List<string>();

    static Okolina()
    {
        // The next line deletes Home recursively, so any path outside the temp folder stops the
        // run; the trailing slash is trimmed so the prefix test matches.
        if (!Home.StartsWith(Path.GetTempPath().TrimEnd('/'))) throw new InvalidOperationException("HOME nije privremen: " + Home);
        if (Directory.Exists(Home)) Directory.Delete(Home, true);
        Directory.CreateDirectory(Eureka);
        // xdg-open koji ništa ne otvara
        string bin = Path.Combine(Home, "bin");
        Directory.CreateDirectory(bin);
        File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\nexit 0\n");
        // The script must be executable before any code looks it up on PATH, hence the wait.
        System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
        // Put first on PATH so this xdg-open is found before any other.
        Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
        // A null database connects to the server's postgres database, since the test database
        // cannot be dropped from a connection to itself.
        Sql("DROP DATABASE IF EXISTS " + BAZA + " WITH (FORCE)", null);
        Sql("CREATE DATABASE " + BAZA, null);

        // lokalna varijabla: nit ne smije čekati statički konstruktor
        var spreman = new ManualResetEvent(false);
        // c is set on the new thread and read only after the event has been signalled.
        Control c = null;
        var t = new Thread(() =>
        {
            c = new Control();
            // CreateControl and reading Handle create the window handle on this thread, so Invoke
            // on the control runs here.
            c.CreateControl();
            var h = c.Handle;
            // A WinForms timer ticks on the UI thread, including inside the nested loop of a modal
            // ShowDialog, so answers run while a Ui call is blocked on a dialog.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) => odgovori_();
            timer.Start();
            spreman.Set();
            // Runs the loop with no main form until the process ends; IsBackground keeps this
            // thread from holding the process open.
            Application.Run();
        });
        // WinForms requires a single-threaded apartment.
        t.SetApartmentState(ApartmentState.STA);
        t.IsBackground = true;
        t.Start();
        // Waits until the handle exists, so ui is never used before it can take Invoke.
        spreman.WaitOne();
        ui = c;
    }

    // SQL na bazi (null: poslužiteljska baza postgres)
    public static object Sql(string sql, string baza = BAZA)
    {
        // Only the database name changes between the server connection and the test one.
        using (var c = new NpgsqlConnection(baza == null ? CsServer : CsServer.Replace("Database=postgres", "Database=" + baza)))
        {
            c.Open();
            var r = new NpgsqlCommand(sql, c).ExecuteScalar();
            // A database null comes back as a C# null.
            return r is DBNull ? null : r;
        }
    }

    // postavke.xml iz predloška s bazom i shemom testa; postavke baze već postoje osim ako novaBaza
    public static void Postavke(string shema, string baza = BAZA, bool novaBaza = false)
    {
        // The template's empty database and schema tags are filled with this test's values.
        string p = File.ReadAllText(Path.Combine(Repo, "eureka", "postavke.xml"))
            .Replace("<bazavirmani></bazavirmani>", "<bazavirmani>" + baza + "</bazavirmani>")
            .Replace("<shemavirmani></shemavirmani>", "<shemavirmani>" + shema + "</shemavirmani>");
        File.WriteAllText(Path.Combine(Eureka, "postavke.xml"), p);
        string pb = Path.Combine(Eureka, "postavke_" + baza + ".xml");
        // novaBaza deletes the per-database file, so the program finds no saved settings for that
        // database.
        if (novaBaza) File.Delete(pb); else File.WriteAllText(pb, p);
        // Baze's static names are cleared, so values left by an earlier test are not reused.
        Baze.IMEBAZE = Baze.SERVER = Baze.SIFRA = Baze.IMESHEME = Baze.imebazeVIRMANI = Baze.imeshemeVIRMANI = "";
    }

    // na prvi prikazani dijalog za koji uvjet vrijedi izvrši odgovor
    public static void Odgovori(Func<Form, bool> uvjet, Action<Form> odgovor)
    {
        lock (odgovori) odgovori.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(uvjet, odgovor));
    }

    /// <summary>
    /// The typed form matches by form type and casts before calling the answer.
    /// </summary>
    public static void Odgovori<T>(Action<T> odgovor) where T : Form => Odgovori(f => f is T, f => odgovor((T)f));

    /// <summary>
    /// Message boxes are recognised by the name of their internal form type.
    /// </summary>
    public static bool JePoruka(Form f) => f.GetType().Name == "MessageBoxForm";

    // tekst poruke (MessageBox) koja je odgovorena s OK
    public static List<string> Poruke = new List<string>();
    /// <summary>
    /// Answers the next message box with dr and records its text in Poruke.
    /// </summary>
    public static void OdgovoriPoruku(DialogResult dr = DialogResult.OK) =>
        Odgovori(JePoruka, f => { Poruke.Add(TekstPoruke(f)); f.DialogResult = dr; });

    /// <summary>
    /// Joins the values of every private string instance field of the form, in the order reflection
    /// returns them.
    /// </summary>
    public static string TekstPoruke(Form f) =>
        string.Join(" ", f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
            .Where(p => p.FieldType == typeof(string)).Select(p => p.GetValue(f) as string));

    /// <summary>
    /// Records when each unanswered modal form was first seen.
    /// </summary>
    static readonly Dictionary<Form, DateTime> vidjeni = new Dictionary<Form, DateTime>();
    static void odgovori_()
    {
        // The list is copied first because an answer can close a form and change OpenForms.
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
        {
            // Forms shown without ShowDialog, such as the main form, are skipped.
            if (!f.Visible || !f.Modal) continue;
            KeyValuePair<Func<Form, bool>, Action<Form>> o;
            // With no match FirstOrDefault returns a default pair whose Key is null, which the
            // next check tests.
            lock (odgovori) o = odgovori.FirstOrDefault(p => p.Key(f));
            if (o.Key != null)
            {
                // Removed before it runs, so each answer fires only once; the action itself runs
                // outside the lock.
                lock (odgovori) odgovori.Remove(o);
                o.Value(f);
            }
            else
            {
                // An unmatched modal is left for 5 seconds, then recorded and closed with Cancel
                // so the blocked call can return.
                if (!vidjeni.ContainsKey(f)) vidjeni[f] = DateTime.Now;
                else if (DateTime.Now - vidjeni[f] > TimeSpan.FromSeconds(5))
                {
                    neocekivani.Add(f.GetType().Name + ": " + f.Text + " " + (JePoruka(f) ? TekstPoruke(f) : ""));
                    vidjeni.Remove(f);
                    f.DialogResult = DialogResult.Cancel;
                }
            }
        }
    }

    // izvrši na UI niti
    public static T Ui<T>(Func<T> f)
    {
        T rez = default(T);
        Exception greska = null;
        // kultura ostaje na UI niti kao u programu (Invoke inače vraća kulturu pozivatelja)
        ui.Invoke((MethodInvoker)(() =>
        {
            // Restores the culture from the previous call; the line after saves any change the
            // code made, such as a test switching to de-DE.
            Thread.CurrentThread.CurrentCulture = kultura;
            // The exception is caught on the UI thread and thrown again on the test thread, with
            // the original as its inner exception.
            try { rez = f(); } catch (Exception e) { greska = e; }
            kultura = Thread.CurrentThread.CurrentCulture;
        }));
        if (greska != null) throw new Exception(greska.Message, greska);
        // The list is emptied after every call, so a dialog cancelled during this call fails the
        // assertion.
        var n = neocekivani.ToArray();
        neocekivani.Clear();
        Assert.Empty(n);
        return rez;
    }

    public static void Ui(Action a) => Ui(() => { a(); return 0; });

    // privatno polje forme
    public static T Polje<T>(object o, string ime) =>
        (T)o.GetType().GetField(ime, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);

    // kontrola forme po imenu
    public static T Kontrola<T>(Control f, string ime) where T : Control => (T)f.Controls.Find(ime, true)[0];

    /// <summary>
    /// Buttons are read from the form's private fields, not found by control name.
    /// </summary>
    public static void Klik(Form f, string gumb) => Polje<Button>(f, gumb).PerformClick();

    // glavna forma programa kako je pokreće Program.Main, s grupom naloga koju zadaje test
    public static formRendaLix Pokreni(string shema, string grupa = "Grupa", bool batch = false, bool novaBaza = false, bool bazaIzPostavki = true)
    {
        Postavke(shema, BAZA, novaBaza);
        // With bazaIzPostavki false, postavke.xml is written again with empty database and schema
        // names.
        if (!bazaIzPostavki) Postavke("", "");
        // Answers the group dialog the form shows at start: it inserts a group with the given
        // name, the batch flag (True or False) and default purpose values, and returns its id with
        // Yes.
        Odgovori<GrupaNaloga>(g =>
        {
            g.grupanalogaid = Convert.ToInt32(Sql("INSERT INTO " + shema + ".grupanaloga (naziv, datumpromjene, batchbooking, kategorijanamjene, sifranamjene, modelprimatelja, pnbprimatelja) VALUES ('" + grupa + "', now(), " + batch + ", 'SUPP', 'GDSV', 'HR01', '1234-56') RETURNING grupanalogaid"));
            g.DialogResult = DialogResult.Yes;
        });
        return Ui(() =>
        {
            // The schema is dropped just before the form is created; the queued insert runs only
            // when the form shows its group dialog, by which time the form must have rebuilt the
            // schema's tables.
            Sql("DROP SCHEMA IF EXISTS " + shema + " CASCADE");
            var f = new formRendaLix(false, 0, "", "");
            // Show rather than ShowDialog, so the call returns and the main form is not modal,
            // which keeps the answer timer off it.
            f.Show();
            return f;
        });
    }

    // [Novi nalog] i upis naloga na glavnoj formi (poziva se na UI niti)
    public static void UpisiNalog(formRendaLix f, string primatelj, string iznos, string iban = "HR1210010051863000160", string model = "HR01", string pnb = "1236", string datum = null)
    {
        // The fields are set after btnNoviNalog, so the typed values make up a new order.
        Klik(f, "btnNoviNalog");
        Polje<TextBox>(f, "mtbNazivPrimatelja").Text = primatelj;
        Polje<TextBox>(f, "mtbPrimateljAdresa").Text = "Vukovarska 5";
        Polje<TextBox>(f, "mtbPrimateljMjesto").Text = "Split";
        Polje<TextBox>(f, "mtbIBAN").Text = iban;
        Polje<TextBox>(f, "mtbModelPlatitelja").Text = "HR99";
        Polje<TextBox>(f, "mtbModelPrimatelja").Text = model;
        Polje<TextBox>(f, "mtbPnbPrimatelja").Text = pnb;
        Polje<TextBox>(f, "nmtbIznos").Text = iznos;
        // The date is typed only when one is given; otherwise the form's own value stays.
        if (datum != null) Polje<MaskedTextBox>(f, "dateDatumIzvrsenja").Text = datum;
    }

    // postavka virmana u tablici maticni sheme
    public static void PostavkaVirmana(string shema, string naziv, string vrijednost) =>
        Sql("INSERT INTO " + shema + ".maticni (nazivpostavke, postavka) VALUES ('" + naziv + "', '" + vrijednost + "')");

    // [Promijeni grupu naloga] s izborom grupe id
    public static void OtvoriGrupu(formRendaLix f, int id)
    {
        // Queued before the click, so the dialog opened by btnPromjeniGrupu gets this group id and
        // Yes.
        Odgovori<GrupaNaloga>(g => { g.grupanalogaid = id; g.DialogResult = DialogResult.Yes; });
        Ui(() => Klik(f, "btnPromjeniGrupu"));
    }

    /// <summary>
    /// The form's private grupanalogaid field holds the id of the current group.
    /// </summary>
    public static int Grupa(formRendaLix f) => Polje<int>(f, "grupanalogaid");

    // IBAN platitelja (Zagrebačka banka) izabran na grupi
    public static void IbanPlatitelja(formRendaLix f, string shema)
    {
        int iban = Convert.ToInt32(Sql("INSERT INTO " + shema + ".ibanplatitelja (opis, iban, bic) VALUES ('Zaba', 'HR1723600001101234565', 'ZABAHR2X') RETURNING ibanplatiteljaid"));
        OtvoriGrupu(f, Grupa(f));
        // Selecting the IBAN in the combo stores it on the current group.
        Ui(() => Polje<ComboBox>(f, "comboBoxIbanPlatitelja").SelectedValue = iban);
    }

    // najnoviji PDF koji je napisao Printaj.A4 i njegov tekst (pdftotext)
    public static string Pdf(string opcije = "-layout")
    {
        // Printaj writes its PDF files into this folder on the Desktop.
        var mapa = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Eureka-pdf_dokumenti"));
        // The newest file by write time; Last throws if the folder holds no PDF.
        var pdf = mapa.GetFiles("*.pdf").OrderBy(d => d.LastWriteTimeUtc).Last();
        // The "-" argument makes pdftotext write to standard output; -layout keeps columns in
        // place, while -bbox gives word boxes for VisineIznosa.
        var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftotext", opcije + " \"" + pdf.FullName + "\" -")
            { RedirectStandardOutput = true, UseShellExecute = false, StandardOutputEncoding = System.Text.Encoding.UTF8 });
        string tekst = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        // The file is deleted so the next call reads the next print and not this one.
        pdf.Delete();
        return tekst;
    }
}
