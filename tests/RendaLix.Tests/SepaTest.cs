/*
 * Enters credit transfers in the main form, writes a pain.001.001.03 file into a per-schema folder
 * and loads it back with XSD validation. The first test checks the header totals, one payment
 * block per execution date and one transaction's fields. The second checks batch booking, and that
 * an order without a date gives a message and no file.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using Xunit;
using static Okolina;

// SEPA datoteka pain.001.001.03
public class SepaTest
{
    /// <summary>
    /// Every element lookup is qualified with this namespace, and the XSD is registered under it,
    /// so unqualified names would find nothing.
    /// </summary>
    static readonly XNamespace ns = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03";

    /// <summary>
    /// Creates a folder named after the schema under Home and stores it as that schema's
    /// mapadatoteka setting, which is where the created files are then looked for.
    /// </summary>
    static string Mapa(string shema)
    {
        string mapa = Path.Combine(Home, shema);
        Directory.CreateDirectory(mapa);
        PostavkaVirmana(shema, "mapadatoteka", mapa);
        return mapa;
    }

    /// <summary>
    /// With no ValidationEventHandler set, a schema error throws while XDocument.Load reads, so any
    /// returned document has passed validation.
    /// </summary>
    static XDocument Valjana(string datoteka)
    {
        var s = new XmlReaderSettings { ValidationType = ValidationType.Schema };
        s.Schemas.Add(ns.NamespaceName, Path.Combine(Repo, "..", "shared", "pain.001.001.03.xsd"));
        using (var r = XmlReader.Create(datoteka, s)) return XDocument.Load(r);
    }

    [Fact]
    public void DatotekaSBlokomPoDatumuIzvrsenjaValjanaPoShemi()
    {
        var f = Pokreni("sepa");
        string mapa = Mapa("sepa");
        IbanPlatitelja(f, "sepa");
        Ui(() =>
        {
            // Amounts use a decimal comma. The first and third orders share 24.12.2026 and are
            // expected in the same block.
            UpisiNalog(f, "Prvi d.o.o.", "100,00", datum: "24.12.2026"); Klik(f, "btnSpremi");
            UpisiNalog(f, "Drugi d.o.o.", "23,45", datum: "31.12.2026");
            Polje<ComboBox>(f, "comboBoxSifraNamjene").SelectedValue = "GDSV";
            Klik(f, "btnSpremi");
            UpisiNalog(f, "Treći d.o.o.", "1,55", datum: "24.12.2026"); Klik(f, "btnSpremi");
            Klik(f, "btnKreirajDatoteku");
        });

        var x = Valjana(Directory.GetFiles(mapa, "UN*.xml").Single());
        var hdr = x.Descendants(ns + "GrpHdr").Single();
        // 3 transactions, and 100.00 + 23.45 + 1.55 = 125.00 written with a decimal point.
        Assert.Equal("3|125.00|Moja tvrtka d.o.o.", (string)hdr.Element(ns + "NbOfTxs") + "|" + (string)hdr.Element(ns + "CtrlSum") + "|" + (string)hdr.Element(ns + "InitgPty").Element(ns + "Nm"));
        var blokovi = x.Descendants(ns + "PmtInf").Select(p => (string)p.Element(ns + "ReqdExctnDt") + ":" + (string)p.Element(ns + "NbOfTxs") + ":" + (string)p.Element(ns + "CtrlSum"));
        // Blocks are compared in date order: 24.12 holds two orders totalling 100.00 + 1.55 =
        // 101.55, and 31.12 holds only 23.45.
        Assert.Equal(new[] { "2026-12-24:2:101.55", "2026-12-31:1:23.45" }, blokovi);
        var pmt = x.Descendants(ns + "PmtInf").First();
        Assert.Equal("Ilica 1|10000 Zagreb|HR1723600001101234565|ZABAHR2X", string.Join("|", pmt.Element(ns + "Dbtr").Descendants(ns + "AdrLine").Select(a => a.Value)
            .Concat(new[] { pmt.Element(ns + "DbtrAcct").Value.Trim(), pmt.Element(ns + "DbtrAgt").Value.Trim() })));
        var drugi = x.Descendants(ns + "CdtTrfTxInf").Single(t => t.Element(ns + "Cdtr").Element(ns + "Nm").Value == "Drugi d.o.o.");
        // The last Cd is taken because the purpose code GDSV also sits in a Cd element, ahead of
        // the SCOR reference type.
        Assert.Equal("HRK 23.45|Vukovarska 5|Split|HR|HR1210010051863000160|GDSV|SCOR|HR011236|Plaćanje računa", string.Join("|",
            drugi.Descendants(ns + "InstdAmt").Single().Attribute("Ccy").Value + " " + drugi.Descendants(ns + "InstdAmt").Single().Value,
            string.Join("|", drugi.Descendants(ns + "AdrLine").Select(a => a.Value)), drugi.Descendants(ns + "Ctry").Single().Value,
            drugi.Element(ns + "CdtrAcct").Value.Trim(), drugi.Element(ns + "Purp").Value.Trim(), drugi.Descendants(ns + "Cd").Last().Value,
            drugi.Descendants(ns + "Ref").Single().Value, drugi.Descendants(ns + "AddtlRmtInf").Single().Value));
        Ui(() => f.Close());
    }

    [Fact]
    public void GrupaSBatchBookingomINalogBezDatuma()
    {
        var f = Pokreni("sepab", batch: true);
        string mapa = Mapa("sepab");
        IbanPlatitelja(f, "sepab");
        Ui(() => { UpisiNalog(f, "Prvi d.o.o.", "100,00", datum: "24.12.2026"); Klik(f, "btnSpremi"); Klik(f, "btnKreirajDatoteku"); });

        var pmt = Valjana(Directory.GetFiles(mapa, "UN*.xml").Single()).Descendants(ns + "PmtInf").Single();
        Assert.Equal("true|SUPP", pmt.Element(ns + "BtchBookg").Value + "|" + pmt.Element(ns + "PmtTpInf").Value.Trim());
        // The file is deleted so that the empty-folder check below refers only to the second
        // attempt.
        File.Delete(Directory.GetFiles(mapa, "UN*.xml").Single());

        OdgovoriPoruku();
        // The execution date is cleared after UpisiNalog fills the order, so saving and file
        // creation run without a date.
        Ui(() => { UpisiNalog(f, "Bez datuma d.o.o.", "5,00"); Polje<MaskedTextBox>(f, "dateDatumIzvrsenja").Text = ""; Klik(f, "btnSpremi"); Klik(f, "btnKreirajDatoteku"); });
        Assert.Contains("nije upisan datum", Poruke.Last());
        Assert.Empty(Directory.GetFiles(mapa, "*.xml"));
        Ui(() => f.Close());
    }
}
