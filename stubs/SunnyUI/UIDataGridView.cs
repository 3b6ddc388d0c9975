// Stand-in for Sunny.UI's UIDataGridView: a DataGridView with AddColumn (a bound text column),
// SetRowHeight, Init (whole-row, read-only, fill-width grid that binds only the added columns)
// and SelectedIndex (the current row; -1 for none). ScrollBarRectColor and ZoomScaleRect only style.
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIDataGridView : DataGridView
    {
        public Color ScrollBarRectColor { get; set; }

        public Rectangle ZoomScaleRect { get; set; }

        public DataGridViewColumn AddColumn(string columnName, string dataPropertyName, int fillWeight = 100,
            DataGridViewContentAlignment alignment = DataGridViewContentAlignment.MiddleCenter, bool readOnly = true)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.HeaderText = columnName;
            column.DataPropertyName = dataPropertyName;
            column.Name = dataPropertyName;
            column.FillWeight = fillWeight;
            column.ReadOnly = readOnly;
            column.DefaultCellStyle.Alignment = alignment;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            Columns.Add(column);
            return column;
        }

        public void SetRowHeight(int height)
        {
            RowTemplate.Height = height;
            foreach (DataGridViewRow row in Rows)
            {
                row.Height = height;
            }
        }

        public void Init()
        {
            AutoGenerateColumns = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            RowHeadersVisible = false;
        }

        public int SelectedIndex
        {
            get { return CurrentRow == null ? -1 : CurrentRow.Index; }
            set
            {
                if (value < 0 || value >= Rows.Count)
                {
                    ClearSelection();
                    return;
                }
                DataGridViewCell cell = null;
                foreach (DataGridViewCell c in Rows[value].Cells)
                {
                    if (c.Visible)
                    {
                        cell = c;
                        break;
                    }
                }
                CurrentCell = cell;
                Rows[value].Selected = true;
            }
        }
    }
}
