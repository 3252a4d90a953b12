using System;
using System.Windows.Forms;

namespace RendaLix
{
    public class PostavkeVirmani : Form
    {
        public PostavkeVirmani() { }
        public static string vratiPostavku(string naziv) { throw new NotImplementedException(); }
    }
}
