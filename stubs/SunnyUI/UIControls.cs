// Stand-in for Sunny.UI's plain controls that the pages use as their WinForms counterparts:
// UILabel, UILine, UICheckBox, UIComboBox, UIListBox, UITreeView, UIGroupBox and
// UIFlowLayoutPanel (Add/Clear). FillColor, Watermark, ShowText, TextAlignment and ZoomScaleRect
// only style.
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UILabel : Label
    {
        public Rectangle ZoomScaleRect { get; set; }
    }

    /// <summary>A horizontal rule across the middle of its bounds.</summary>
    public class UILine : UIControl
    {
        public UILine()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(Color.FromArgb(80, 160, 255)))
            {
                e.Graphics.DrawLine(pen, 0, Height / 2, Width, Height / 2);
            }
        }
    }

    public class UICheckBox : CheckBox
    {
        public Rectangle ZoomScaleRect { get; set; }
    }

    public class UIComboBox : ComboBox
    {
        public UIComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public Color FillColor { get; set; }
        public string Watermark { get; set; } = "";
        public ContentAlignment TextAlignment { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }

    public class UIListBox : ListBox
    {
        public Color FillColor { get; set; }
        public bool ShowText { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }

    public class UITreeView : TreeView
    {
        public Color FillColor { get; set; }
        public bool ShowText { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }

    public class UIGroupBox : GroupBox
    {
        public ContentAlignment TextAlignment { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }

    public class UIFlowLayoutPanel : FlowLayoutPanel
    {
        public UIFlowLayoutPanel()
        {
            AutoScroll = true;
        }

        public bool ShowText { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public Rectangle ZoomScaleRect { get; set; }

        public void Add(Control control)
        {
            Controls.Add(control);
        }

        /// <summary>Removes and disposes every control added.</summary>
        public void Clear()
        {
            while (Controls.Count > 0)
            {
                Control control = Controls[0];
                Controls.RemoveAt(0);
                control.Dispose();
            }
        }
    }
}
