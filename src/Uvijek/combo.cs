using System;
using System.Data;
using System.Windows.Forms;

namespace Uvijek
{
    public static class combo
    {
        public static myComboBox puniComboXmlValuta(myComboBox cb) { throw new NotImplementedException(); }
        public static myComboBox puniComboTablica(DataTable tablica, myComboBox cb, bool prazno) { throw new NotImplementedException(); }
    }

    public static class dgv
    {
        public static void postaviKolone(DataGridView dgv, string kolona, int sirina, string poravnanje, string format) { throw new NotImplementedException(); }
    }
}
