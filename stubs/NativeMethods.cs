// Stand-in for PdfSharp.Internal.NativeMethods.FontDirectory of the author's PDFsharp build, which
// PDFsharp 6.2.4 (Core) does not have. Setting FontDirectory installs a font resolver over the
// TrueType files under that folder: a family is found by its file name ("DejaVu Sans" ->
// DejaVuSans.ttf, DejaVuSans-Bold.ttf, ...), and its faces are embedded in the PDF.
using System;
using System.IO;
using System.Linq;
using PdfSharp.Fonts;

namespace PdfSharp.Internal
{
    public static class NativeMethods
    {
        static FontDirectoryResolver resolver;

        public static string FontDirectory
        {
            get { return resolver?.Mapa; }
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

            string[] datoteke() => Directory.Exists(Mapa)
                ? Directory.GetFiles(Mapa, "*.*", SearchOption.AllDirectories).Where(f => f.EndsWith(".ttf", StringComparison.OrdinalIgnoreCase)).ToArray()
                : new string[0];

            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            {
                var ime = familyName.Replace(" ", "").ToLowerInvariant();
                var lica = datoteke().ToDictionary(f => Path.GetFileNameWithoutExtension(f).ToLowerInvariant(), f => f, (StringComparer)StringComparer.Ordinal);
                string nadji(params string[] nastavci) => nastavci.Select(n => ime + n).FirstOrDefault(lica.ContainsKey);

                string lice = null;
                if (bold && italic) lice = nadji("-bolditalic", "-boldoblique");
                else if (bold) lice = nadji("-bold");
                else if (italic) lice = nadji("-italic", "-oblique");
                if (lice != null) return new FontResolverInfo(lica[lice]);

                lice = nadji("", "-regular", "-book", "-roman");
                if (lice == null) return null;
                return new FontResolverInfo(lica[lice], bold, italic);
            }

            public byte[] GetFont(string faceName) => File.ReadAllBytes(faceName);
        }
    }
}
