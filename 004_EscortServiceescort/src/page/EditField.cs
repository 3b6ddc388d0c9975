using System.Drawing;
using System.Windows.Forms;

namespace EscortService.escort.page
{
    /// <summary>
    /// A label and the text box beside it, as the edit forms lay out their fields.
    /// </summary>
    public class EditField
    {
        public static Sunny.UI.UITextBox add(Control form, string label, string name, int left, int top, int width)
        {
            form.Controls.Add(new Sunny.UI.UILabel() { Text = label, Location = new Point(left, top + 3), Size = new Size(90, 23) });
            Sunny.UI.UITextBox box = new Sunny.UI.UITextBox() { Name = name, Location = new Point(left + 95, top), Size = new Size(width, 29) };
            form.Controls.Add(box);
            return box;
        }
    }
}
