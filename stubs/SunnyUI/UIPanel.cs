// Stand-in for Sunny.UI's UIUserControl and UIPanel: a UserControl that draws a border on the
// sides RectSides names and, when ShowText is on, its Text at TextAlignment.
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIUserControl : UserControl
    {
        private ToolStripStatusLabelBorderSides rectSides = ToolStripStatusLabelBorderSides.All;
        private ContentAlignment textAlignment = ContentAlignment.MiddleCenter;

        public UIUserControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public Rectangle ZoomScaleRect { get; set; }

        public ToolStripStatusLabelBorderSides RectSides
        {
            get { return rectSides; }
            set { rectSides = value; Invalidate(); }
        }

        public ContentAlignment TextAlignment
        {
            get { return textAlignment; }
            set { textAlignment = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(Color.FromArgb(80, 160, 255)))
            {
                int r = Width - 1, b = Height - 1;
                if ((RectSides & ToolStripStatusLabelBorderSides.Left) != 0) e.Graphics.DrawLine(pen, 0, 0, 0, b);
                if ((RectSides & ToolStripStatusLabelBorderSides.Top) != 0) e.Graphics.DrawLine(pen, 0, 0, r, 0);
                if ((RectSides & ToolStripStatusLabelBorderSides.Right) != 0) e.Graphics.DrawLine(pen, r, 0, r, b);
                if ((RectSides & ToolStripStatusLabelBorderSides.Bottom) != 0) e.Graphics.DrawLine(pen, 0, b, r, b);
            }
        }
    }

    public class UIPanel : UIUserControl
    {
        private bool showText = true;

        public bool ShowText
        {
            get { return showText; }
            set { showText = value; Invalidate(); }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ShowText && !string.IsNullOrEmpty(Text))
            {
                TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, Flags(TextAlignment) | TextFormatFlags.SingleLine);
            }
        }

        internal static TextFormatFlags Flags(ContentAlignment alignment)
        {
            TextFormatFlags flags = TextFormatFlags.Default;
            switch (alignment)
            {
                case ContentAlignment.TopCenter: case ContentAlignment.MiddleCenter: case ContentAlignment.BottomCenter:
                    flags |= TextFormatFlags.HorizontalCenter; break;
                case ContentAlignment.TopRight: case ContentAlignment.MiddleRight: case ContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Right; break;
            }
            switch (alignment)
            {
                case ContentAlignment.MiddleLeft: case ContentAlignment.MiddleCenter: case ContentAlignment.MiddleRight:
                    flags |= TextFormatFlags.VerticalCenter; break;
                case ContentAlignment.BottomLeft: case ContentAlignment.BottomCenter: case ContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Bottom; break;
            }
            return flags;
        }
    }
}
