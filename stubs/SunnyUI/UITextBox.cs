// Stand-in for Sunny.UI's UITextBox: a UIPanel holding a TextBox. Text, Multiline, ReadOnly and
// AppendText go to the inner box; Type Integer/Double lets only such numbers be typed, read
// back through IntValue/DoubleValue; EnterAsTab moves on to the next control on Enter.
// Watermark and Symbol only style.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UITextBox : UIPanel
    {
        public enum UIEditType
        {
            String,
            Integer,
            Double
        }

        private readonly TextBox edit = new TextBox();

        public UITextBox()
        {
            ShowText = false;
            Padding = new Padding(4, 4, 4, 2);
            Size = new System.Drawing.Size(150, 29);
            edit.BorderStyle = BorderStyle.None;
            edit.Dock = DockStyle.Fill;
            edit.TextChanged += (s, e) => OnTextChanged(e);
            edit.KeyPress += edit_KeyPress;
            edit.KeyDown += edit_KeyDown;
            Controls.Add(edit);
        }

        public UIEditType Type { get; set; } = UIEditType.String;

        public string Watermark { get; set; } = "";

        public int Symbol { get; set; }

        public bool EnterAsTab { get; set; }

        public override string Text
        {
            get { return edit.Text; }
            set { edit.Text = value ?? ""; }
        }

        public bool Multiline
        {
            get { return edit.Multiline; }
            set
            {
                edit.Multiline = value;
                edit.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None;
            }
        }

        public bool ReadOnly
        {
            get { return edit.ReadOnly; }
            set { edit.ReadOnly = value; }
        }

        /// <summary>The text as a whole number; 0 when it is not one.</summary>
        public int IntValue
        {
            get
            {
                int value;
                return int.TryParse(Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
            }
            set { Text = value.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>The text as a number; 0 when it is not one.</summary>
        public double DoubleValue
        {
            get
            {
                double value;
                return double.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
            }
            set { Text = value.ToString(CultureInfo.InvariantCulture); }
        }

        public void AppendText(string text)
        {
            edit.AppendText(text);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            edit.Focus();
        }

        private void edit_KeyDown(object sender, KeyEventArgs e)
        {
            if (EnterAsTab && e.KeyCode == Keys.Enter && !Multiline)
            {
                e.SuppressKeyPress = true;
                Form form = FindForm();
                if (form != null)
                {
                    form.SelectNextControl(this, true, true, true, true);
                }
            }
        }

        /// <summary>For the number types, refuses a key that would not leave a number being typed.</summary>
        private void edit_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Type == UIEditType.String || char.IsControl(e.KeyChar))
            {
                return;
            }
            string text = edit.Text.Substring(0, edit.SelectionStart) + e.KeyChar
                + edit.Text.Substring(edit.SelectionStart + edit.SelectionLength);
            if (text == "-")
            {
                return;
            }
            bool ok = Type == UIEditType.Integer
                ? int.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int i)
                : double.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double d);
            e.Handled = !ok;
        }
    }
}
