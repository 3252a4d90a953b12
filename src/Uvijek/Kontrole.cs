using System;
using System.Windows.Forms;

namespace Uvijek
{
    public class dgvEnter : DataGridView { }
    public class myTextBox : TextBox { }
    public class myComboBox : ComboBox { }
    public class NumericTextBox : TextBox
    {
        public bool AllowSpace { get; set; }
        public int Decimala { get; set; }
        public decimal DecimalValue { get; set; }
        public bool FormatirajKodIzlaza { get; set; }
        public int IntValue { get; set; }
    }
    public class dateMaskedTextBox : MaskedTextBox
    {
        public DateTime Date { get; set; }
    }
}
