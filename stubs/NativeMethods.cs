// Stand-in for PdfSharp.Internal.NativeMethods.FontDirectory of the author's PDFsharp build, which
// PDFsharp 6.2.4 (Core) does not have. Setting FontDirectory installs a font resolver over the
// TrueType files under that folder: a family is found by its file name ("DejaVu Sans" ->
// DejaVuSans.ttf, DejaVuSans-Bold.ttf, ...), and its faces are embedded in the PDF.
using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Fonts;

namespace PdfSharp.Internal
{
    public static class NativeMethods
    {
        static FontDirectoryResolver resolver;

        public static string FontDirectory
        {
            get
            {
                if (resolver == null) return null;
                return resolver.Mapa;
            }
            set
            {
                if (resolver == null)
                {
                    resolver = new FontDirectoryResolver { Mapa = value };
                    GlobalFontSettings.FontResolver = resolver;
                }
                else resolver.Mapa = value;
            }
        }

        class FontDirectoryResolver : IFontResolver
        {
            public string Mapa;

            // TrueType datoteke mape po imenu bez nastavka (malim slovima)
            Dictionary<string, string> datoteke()
            {
                var lica = new Dictionary<string, string>();
                if (Directory.Exists(Mapa))
                    foreach (string f in Directory.GetFiles(Mapa, "*.*", SearchOption.AllDirectories))
                        if (f.EndsWith(".ttf", StringComparison.OrdinalIgnoreCase)) lica[Path.GetFileNameWithoutExtension(f).ToLowerInvariant()] = f;
                return lica;
            }

            // datoteka prvog lica obitelji ime + nastavak koje postoji
            static string nadji(Dictionary<string, string> lica, string ime, params string[] nastavci)
            {
                foreach (string n in nastavci)
                    if (lica.ContainsKey(ime + n)) return lica[ime + n];
                return null;
            }

            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            {
                string ime = familyName.Replace(" ", "").ToLowerInvariant();
                var lica = datoteke();

                string lice = null;
                if (bold && italic) lice = nadji(lica, ime, "-bolditalic", "-boldoblique");
                else if (bold) lice = nadji(lica, ime, "-bold");
                else if (italic) lice = nadji(lica, ime, "-italic", "-oblique");
                if (lice != null) return new FontResolverInfo(lice);

                lice = nadji(lica, ime, "", "-regular", "-book", "-roman");
                if (lice == null) return null;
                return new FontResolverInfo(lice, bold, italic);
            }

            public byte[] GetFont(string faceName)
            {
                return File.ReadAllBytes(faceName);
            }
        }
    }
}
