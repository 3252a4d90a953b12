/*
 * Fills a myComboBox from a DataTable or from the currency list in an embedded XML resource, and
 * sets a DataGridView column's width, format and alignment. Both fill paths build a fresh
 * two-column table, with oznaka as the value and naziv as the shown text, and bind it. The same
 * combo is returned with its members and DataSource set.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

namespace Uvijek
{
    public static class combo
    {
        // valute iz Resources/Valute.xml; vrijednost je ISO oznaka
        public static myComboBox puniComboXmlValuta(myComboBox cb)
        {
            var ds = new DataSet();
            // The manifest name must match exactly. ReadXml names the tables after the XML
            // elements, so "valuta" must be an element of the resource.
            ds.ReadXml(Assembly.GetExecutingAssembly().GetManifestResourceStream("RendaLix.Resources.Valute.xml"));
            return puniComboTablica(ds.Tables["valuta"], cb, false);
        }

        // vrijednost je prva kolona, prikazuje se "oznaka naziv"; prazno dodaje prazan izbor (SelectedValue = "")
        public static myComboBox puniComboTablica(DataTable tablica, myComboBox cb, bool prazno)
        {
            var t = new DataTable();
            t.Columns.Add("oznaka");
            t.Columns.Add("naziv");
            if (prazno) t.Rows.Add("", "");
            foreach (DataRow r in tablica.Rows)
                t.Rows.Add(r[0].ToString(), r[0] + (tablica.Columns.Count > 1 ? " " + r[1] : ""));
            cb.DisplayMember = "naziv";
            cb.ValueMember = "oznaka";
            cb.DataSource = t;
            return cb;
        }
    }

    public static class dgv
    {
        // širina, poravnanje ("D" desno, inače lijevo) i format kolone
        public static void postaviKolone(DataGridView dgv, string kolona, int sirina, string poravnanje, string format)
        {
            // The indexer returns null for an unknown name, so kolona must name an existing
            // column.
            var k = dgv.Columns[kolona];
            k.Width = sirina;
            k.DefaultCellStyle.Format = format;
            // Any other value, including "d" or null, aligns left.
            k.DefaultCellStyle.Alignment = poravnanje == "D" ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
        }
    }
}
