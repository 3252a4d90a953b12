using System;
using System.Windows.Forms;

namespace Uvijek
{
    public class Kopija : Form
    {
        public Kopija(bool x) { }
    }
}
