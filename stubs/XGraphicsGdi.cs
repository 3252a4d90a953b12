// Stand-in for XGraphics.FromGraphics(Graphics, XSize) of PDFsharp's GDI build, which no served
// package has (PDFsharp 6.2.4 Core only). It lets the printer route run: it returns a measuring
// XGraphics of an A4 page, so what the PrintPage handlers draw is laid out but not sent to the
// Graphics of the printer.
using System.Drawing;
using PdfSharp.Drawing;

namespace RendaLix
{
    public static class XGraphicsGdi
    {
        extension(XGraphics)
        {
            public static XGraphics FromGraphics(Graphics graphics, XSize size)
            {
                return XGraphics.CreateMeasureContext(size.IsEmpty ? new XSize(595, 842) : size, XGraphicsUnit.Point, XPageDirection.Downwards);
            }
        }
    }
}
