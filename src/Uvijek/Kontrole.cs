using System;
using System.Globalization;
using System.Windows.Forms;

namespace Uvijek
{
    // Enter ne prelazi u sljedeći red nego diže KeyDown (obrada je na formi)
    public class dgvEnter : DataGridView
    {
        /// <summary>
        /// Enter is taken here so the grid does not move to the next row. KeyDown is raised by hand
        /// so the form's handler still sees it. Masking with KeyCode lets Shift+Enter and
        /// Ctrl+Enter count as Enter too.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if ((keyData & Keys.KeyCode) != Keys.Enter) return base.ProcessDialogKey(keyData);
            OnKeyDown(new KeyEventArgs(keyData));
            return true;
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            // Returning true for Enter also stops the grid's own Enter handling while it has
            // focus.
            return e.KeyCode == Keys.Enter || base.ProcessDataGridViewKey(e);
        }
    }

    public class myTextBox : TextBox { }
    public class myComboBox : ComboBox { }

    // broj u formatu kulture; kod izlaza formatiran na Decimala decimala (bez točke tisućica kad je Decimala 0: godina 2026)
    public class NumericTextBox : TextBox
    {
        public bool AllowSpace { get; set; }
        public int Decimala { get; set; }
        public bool FormatirajKodIzlaza { get; set; }

        public decimal DecimalValue
        {
            get { return Tekst.stringUDecimal(Text); }
            // With Decimala 2, 1234.5 becomes "1.234,50" under a hr-HR culture. The "0" format
            // keeps whole numbers such as years without a group separator.
            set { Text = value.ToString(Decimala > 0 ? "N" + Decimala : "0"); }
        }

        public int IntValue
        {
            // The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
            get { return (int)DecimalValue; }
            set { DecimalValue = value; }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            // Only typed characters are filtered, and both ',' and '.' are let through whatever
            // the culture.
            if (!(char.IsControl(c) || char.IsDigit(c) || c == '-' || (c == ' ' && AllowSpace) || (Decimala > 0 && (c == ',' || c == '.'))))
                e.Handled = true;
            base.OnKeyPress(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            // Reading and writing DecimalValue back gives the text the setter's format on leaving.
            if (FormatirajKodIzlaza) DecimalValue = DecimalValue;
            base.OnLeave(e);
        }
    }

    // datum dd.mm.yyyy (Mask "##.##.####")
    public class dateMaskedTextBox : MaskedTextBox
    {
        // '.' u maski je decimalni znak kulture (de-DE: ','), zato invarijantna kultura
        public dateMaskedTextBox() { Culture = CultureInfo.InvariantCulture; }

        // upisani datum; DateTime.MinValue kad datum nije upisan
        public DateTime Date
        {
            get
            {
                DateTime d;
                // A partly filled mask does not match the exact format and gives MinValue.
                if (DateTime.TryParseExact(Text, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
                return DateTime.MinValue;
            }
            // MinValue clears the box, the inverse of the getter.
            set { base.Text = value == DateTime.MinValue ? "" : value.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture); }
        }

        // prima i datum s vremenom ili kratki datum kulture (10.12.2026 00:00:00, 10.12.2026)
        public override string Text
        {
            get { return base.Text; }
            set
            {
                DateTime d;
                // TryParse uses the current culture. Whatever it reads is rewritten as invariant
                // dd.MM.yyyy, and text it cannot read goes to the mask unchanged.
                if (DateTime.TryParse(value, out d)) base.Text = d.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                else base.Text = value;
            }
        }
    }
}
