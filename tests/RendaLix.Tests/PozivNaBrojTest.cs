using RendaLix;
using Uvijek;
using Xunit;

// provjera modela i poziva na broj, kako je zovu drugi programi, i IBAN-a
public class PozivNaBrojTest
{
    /// <summary>
    /// Rows are model, reference and expected result. Most valid cases are paired with a near miss
    /// differing in one check digit or one part.
    /// </summary>
    [Theory]
    [InlineData("HR00", "bilo-što", true)]
    [InlineData("HR00", "", false)]
    [InlineData("HR99", "", true)]
    [InlineData("HR99", "1236", false)]
    [InlineData("HR01", "12-3-6", true)]        // MOD11INI nad spojenim dijelovima
    [InlineData("HR01", "1235", false)]
    [InlineData("HR02", "99-1236-1236", true)]  // drugi i treći dio
    [InlineData("HR02", "99-1236-1235", false)]
    [InlineData("HR05", "1236-1-2", true)]
    [InlineData("HR05", "1236-1-2-3", false)]   // četvrti dio nije dopušten
    [InlineData("HR12", "0308964384007", true)] // MOD11JMB
    [InlineData("HR12", "0308964384008", false)]
    [InlineData("HR13", "34567890122", true)]   // MOD11P7
    [InlineData("HR13", "34567890121", false)]
    [InlineData("HR14", "2233445568", true)]    // MOD10ZB
    [InlineData("HR14", "2233445567", false)]
    [InlineData("HR15", "79927398713-12345674", true)] // MODUL10 oba dijela
    [InlineData("HR15", "79927398713-12345674-1", false)]
    [InlineData("HR17", "12345678903", true)]   // ISO 7064 (OIB)
    [InlineData("HR17", "12345678901", false)]
    [InlineData("HR23", "1236", true)]
    [InlineData("HR23", "12346", false)]        // prvi dio točno 4 znamenke
    [InlineData("HR26", "1236-12345678903-1236", true)]
    [InlineData("HR26", "1236-12345678901-1236", false)]
    [InlineData("HR27", "1236-1236", false)]    // četvrti dio mora biti 2
    [InlineData("HR33", "12345678903-12345678903-1", true)]
    [InlineData("HR33", "12345678903-12345678903", false)] // treći dio nedostaje
    [InlineData("HR35", "1236-12345678903-1", false)]      // treći dio nije dopušten
    [InlineData("HR40", "05437039538", true)]   // MODUL10MODUL11
    [InlineData("HR40", "05437039539", false)]
    [InlineData("HR67", "12345678903", true)]
    [InlineData("HR67", "1236", false)]
    [InlineData("HR68", "1236-12345678903-1", true)]
    [InlineData("HR68", "1236-12345678903-123456", false)]
    [InlineData("HR0", "1236", false)]          // model nema 4 znaka
    [InlineData("HR01", "12A6", false)]         // slova u pozivu na broj
    public void ModelIPozivNaBroj(string model, string pnb, bool ispravan)
    {
        // A static method, so it needs no form and no UI thread.
        Assert.Equal(ispravan, formRendaLix.provjeriPozivNaBroj(model, pnb));
    }

    /// <summary>
    /// Covers the check digits, the country length (HR is 21 characters) and the empty string.
    /// </summary>
    [Theory]
    [InlineData("HR1210010051863000160", true)]
    [InlineData("DE89370400440532013000", true)]
    [InlineData("HR1310010051863000160", false)] // kontrolni broj
    [InlineData("HR121001005186300016", false)]  // HR IBAN ima 21 znak
    [InlineData("", false)]
    public void Iban(string iban, bool ispravan)
    {
        Assert.Equal(ispravan, kontrolniBroj.provjeriIBAN(iban));
    }
}
