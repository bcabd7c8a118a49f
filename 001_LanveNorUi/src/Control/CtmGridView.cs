using System.Drawing;
using System.Windows.Forms;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// A titled table: a title label above a grid (the photo information palette's tables, the
    /// GPU list). The owner sets up the grid's columns and rows and fills its cells.
    /// </summary>
    public class CtmGridView : UserControl
    {
        public CtmLabel lblTitle;
        public DataGridView Grid;

        public CtmGridView()
        {
            lblTitle = new CtmLabel();
            Grid = new DataGridView();
            SuspendLayout();
            lblTitle.Dock = DockStyle.Top;
            lblTitle.Height = 20;
            lblTitle.BackColor = Color.Transparent;
            Grid.Dock = DockStyle.Fill;
            Grid.BackgroundColor = Color.FromArgb(222, 219, 221);
            Controls.Add(Grid);
            Controls.Add(lblTitle);
            ResumeLayout(false);
        }

        /// <summary>
        /// Empties every cell of the table (the rows stay), releasing the images that the cells
        /// hold.
        /// </summary>
        public void clearGridTable()
        {
            foreach (DataGridViewRow row in Grid.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    Image image = cell.Value as Image;
                    if (image != null)
                    {
                        image.Dispose();
                    }
                    cell.Value = null;
                }
            }
        }
    }
}
