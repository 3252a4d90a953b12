// Stand-in for XTextFormatter.DrawString with a System.Drawing.Brush, which the author's
// GDI build of PDFsharp took and PDFsharp 6.2.4 (Core) does not: hands on with the brush's colour.
using System.Drawing;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;

namespace RendaLix
{
    public static class XTextFormatterBrush
    {
        public static void DrawString(this XTextFormatter tf, string text, XFont font, Brush brush, XRect rect)
        {
            tf.DrawString(text, font, new XSolidBrush(XColor.FromArgb(((SolidBrush)brush).Color.ToArgb())), rect);
        }
    }
}
