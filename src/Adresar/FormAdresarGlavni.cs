using System;
using System.Windows.Forms;

namespace Adresar
{
    public class FormAdresarGlavni : Form
    {
        public static Adresar_funkc.partner_struct vratipartnera(Adresar_funkc.partner_struct partner, bool izbor) { throw new NotImplementedException(); }
    }
}
