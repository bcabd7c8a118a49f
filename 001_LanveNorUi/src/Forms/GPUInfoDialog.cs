/*
 * Shows up to five GPU entries from PreferenceManager.GPUInfo in a three-column grid, with a radio
 * button beside each data row so the user can pick one. The constructor builds the grid, fills it,
 * then wires the click handlers. Grid row 0 is a header, so grid row n always pairs with rdbList[n
 * - 1]; this offset links the cell-click handler, the filling loop and GetSelectedUseGPU. OK and
 * Cancel only set DialogResult and close, and the caller reads the choice through
 * GetSelectedUseGPU.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using IO = System.IO;
using Win = System.Windows.Forms;
using System.Security.AccessControl;
using LanveNor.Ui.Control;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// GPUSelectionUI
    /// </summary>
    public partial class GPUInfoDialog : CtmDialog
    {
        private String m_selectedGPUName = "";
        /// <summary>
        /// GPUSelectionUI constructor
        /// </summary>
        public GPUInfoDialog(String selectedGPUName)
        {
            InitializeComponent();
            m_selectedGPUName = selectedGPUName;
            // Array order matters: element i is the button for grid row i + 1 and is the index
            // GetSelectedUseGPU returns.
            rdbList = new LanveNor.Ui.Control.CtmRadioButton[]{
                ctmRdbUseGPU1,
                ctmRdbUseGPU2,
                ctmRdbUseGPU3,
                ctmRdbUseGPU4,
                ctmRdbUseGPU5
            };

            // Must run after InitializeComponent and after rdbList is filled, because filling the
            // grid shows and moves the buttons through rdbList.
            gridInit();
        }

        private void gridInit()
        {
            this.ctmGridViewGPUInfo.Grid.AutoGenerateColumns = false;

            this.ctmGridViewGPUInfo.Grid.ColumnHeadersVisible = false;

            this.ctmGridViewGPUInfo.Grid.RowHeadersVisible = false;

            this.ctmGridViewGPUInfo.Grid.AutoSizeRowsMode = Win::DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;


            this.ctmGridViewGPUInfo.Grid.BorderStyle = Win.BorderStyle.None;

            this.ctmGridViewGPUInfo.Grid.RowsDefaultCellStyle.BackColor = Color.FromArgb(222, 219, 221);

            this.ctmGridViewGPUInfo.Grid.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(204, 199, 201);

            this.ctmGridViewGPUInfo.Grid.MultiSelect = false;

            this.ctmGridViewGPUInfo.Grid.AdvancedCellBorderStyle.All = Win.DataGridViewAdvancedCellBorderStyle.None;

            this.ctmGridViewGPUInfo.Grid.AllowUserToResizeColumns = false;

            this.ctmGridViewGPUInfo.Grid.AllowUserToAddRows = false;

            this.ctmGridViewGPUInfo.Grid.AllowUserToDeleteRows = false;

            this.ctmGridViewGPUInfo.Grid.ReadOnly = true;

            this.ctmGridViewGPUInfo.Grid.RowTemplate.Resizable = Win.DataGridViewTriState.False;

            this.ctmGridViewGPUInfo.Grid.CellBorderStyle = Win.DataGridViewCellBorderStyle.Single;

            //------------------------------------------------------------
            // create header and row
            //------------------------------------------------------------
            for (int k = 0; k < 3; k++)
            {
                Win::DataGridViewImageColumn newColumn = new Win::DataGridViewImageColumn();

                newColumn.DefaultCellStyle.NullValue = null;

                newColumn.ImageLayout = Win.DataGridViewImageCellLayout.NotSet;

                // Integer division splits the grid width into three equal columns; any remainder
                // pixels are left unused.
                newColumn.Width = this.ctmGridViewGPUInfo.Grid.Width / 3;

                this.ctmGridViewGPUInfo.Grid.Columns.Add(newColumn);
            }

            // One header row plus five data rows; this fixed count of six is the limit
            // SetGPUInfoData checks against.
            for (int index = 0; index < 6; index++)
            {
                this.ctmGridViewGPUInfo.Grid.Rows.Add();
                // CreateCellsValue sizes its bitmaps from this height, so rows must exist and be
                // sized before SetGPUInfoData runs.
                this.ctmGridViewGPUInfo.Grid.Rows[index].Height = 19;
            }

            this.ctmGridViewGPUInfo.lblTitle.Text = "GPU選択";

            SetGPUInfoData();
            Refresh();
            // Clearing the current cell keeps any cell from showing as selected when the dialog
            // opens.
            this.ctmGridViewGPUInfo.Grid.CurrentCell = null;

            this.ctmGridViewGPUInfo.Grid.CellClick += Grid_CellClick;
            this.ctmCmnButtonUseGPUOK.Click += ctmCmnButtonUseGPUOK_Click;
            this.ctmCmnButtonUseGPUCancel.Click += ctmCmnButtonUseGPUCancel_Click;
        }

        private void Grid_CellClick(object sender, Win.DataGridViewCellEventArgs e)
        {
            // Column -1 is the row-header area and row 0 is the header row, so clicks there select
            // nothing.
            if ((e.ColumnIndex != -1) && (e.RowIndex != 0))
            {
                // Rows with no GPU keep a hidden button; clicking them leaves the current choice
                // unchanged.
                if (rdbList[e.RowIndex - 1].Visible == false)
                    return;

                // Every button is cleared before one is set, so exactly one stays checked after a
                // valid click.
                foreach (CtmRadioButton rdb in rdbList)
                {
                    rdb.Checked = false;
                }

                rdbList[e.RowIndex - 1].Checked = true;
            }
        }

        private void ctmCmnButtonUseGPUOK_Click(object sender, EventArgs e)
        {
            DialogResult = Win::DialogResult.OK;
            // Clearing the active control before closing moves focus off the button.
            this.ActiveControl = null;
            Close();
        }

        private void ctmCmnButtonUseGPUCancel_Click(object sender, EventArgs e)
        {
            DialogResult = Win::DialogResult.Cancel;
            this.ActiveControl = null;
            Close();
        }

        private void SetGPUInfoData()
        {

            //------------------------------------------------------------
            // Set Header Info
            //------------------------------------------------------------
            this.ctmGridViewGPUInfo.Grid.Rows[0].Cells[0].Value = CreateCellsValue(0, 0, "Name");
            // Cells hold bitmaps rather than text, so the header is drawn by CreateCellsValue like
            // every other cell.
            this.ctmGridViewGPUInfo.Grid.Rows[0].Cells[0].Selected = false;

            this.ctmGridViewGPUInfo.Grid.Rows[0].Cells[1].Value = CreateCellsValue(0, 1, "Driver Version");
            this.ctmGridViewGPUInfo.Grid.Rows[0].Cells[1].Selected = false;

            this.ctmGridViewGPUInfo.Grid.Rows[0].Cells[2].Value = CreateCellsValue(0, 2, "VRAM(MB)");
            this.ctmGridViewGPUInfo.Grid.Rows[0].Cells[2].Selected = false;

            //------------------------------------------------------------
            // Set Value
            //------------------------------------------------------------
            int index = 1; // First Index set Header Info
            // Entries are taken in the collection's order, and that order fixes which radio index
            // maps to which GPU.
            foreach (Dictionary<int, string> dic in PreferenceManager.GPUInfo)
            {
                // Only rows 1 to 5 exist, so entries past the fifth are dropped.
                if (index >= 6)
                    break;

                // Places the button level with its row: for index 1 with the group box at Y 19 and
                // rows 19 high, posY is 19 + 19 × 2 = 57; index 2 gives 76.
                int posY = ctmGrpBoxUseGPU.Location.Y
                    + ctmGridViewGPUInfo.Grid.Rows[index].Height * (index + 1);
                    
                rdbList[index - 1].Visible = true;
                rdbList[index- 1].Location = new System.Drawing.Point(
                    rdbList[index - 1].Location.X,
                    posY);
                ctmGridViewGPUInfo.Grid.Rows[index].Cells[0].Selected = false;
                ctmGridViewGPUInfo.Grid.Rows[index].Cells[1].Selected = false;

                UInt32 vram = 0;
                // Two integer divisions by 1024 turn a byte count into whole megabytes, matching
                // the VRAM(MB) header; for example 4294967295 becomes 4095.
                ctmGridViewGPUInfo.Grid.Rows[index].Cells[2].Value = CreateCellsValue(index, 2, (vram / 1024 / 1024).ToString());
                ctmGridViewGPUInfo.Grid.Rows[index].Cells[2].Selected = false;

                index++;
            }

            // If nothing is checked, the first button is chosen by default. With an empty GPUInfo
            // it is checked while still hidden, so GetSelectedUseGPU then returns 0.
            if (-1 == GetSelectedUseGPU())
                ctmRdbUseGPU1.Checked = true;
        }

        private Bitmap CreateCellsValue(int row, int col, string drawString)
        {
            Color FontColor = Color.FromArgb(0, 0, 0);
            Font DrawFont = new Font("Verdana", 7);
            Point pos = new Point(3, 4);

            // The bitmap is one pixel narrower and shorter than its cell, so with 19-pixel rows it
            // is 18 pixels high.
            Bitmap celBmp = new Bitmap(ctmGridViewGPUInfo.Grid.Columns[col].Width - 1, ctmGridViewGPUInfo.Grid.Rows[row].Height - 1);
            Graphics celGrp = Graphics.FromImage(celBmp);

            //------------------------------------------------------------
            // create background
            //------------------------------------------------------------
            SolidBrush brh = new SolidBrush(ctmGridViewGPUInfo.Grid[col, row].Style.BackColor);
            // The background is filled with the cell's own style back color before the text is
            // drawn on top.
            celGrp.FillRectangle(brh, 0, 0, celBmp.Width, celBmp.Height);

            //------------------------------------------------------------
            // draw text
            //------------------------------------------------------------
            brh = new SolidBrush(FontColor);
            celGrp.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            // The text starts at (3, 4) inside the bitmap and is not clipped or wrapped, so longer
            // strings are cut off at the bitmap edge.
            celGrp.DrawString(drawString, DrawFont, brh, pos);

            brh.Dispose();

            celGrp.Dispose();

            // The returned bitmap belongs to the caller, which stores it as the cell value.
            return celBmp;
        }

        /// <summary>
        /// Returns the zero-based index of the first checked button, which is also the position of
        /// its entry in PreferenceManager.GPUInfo, or -1 when none is checked.
        /// </summary>
        public int GetSelectedUseGPU()
        {
            int mode = -1;
            for (int index = 0; index < rdbList.Length; index++)
            {
                if (rdbList[index].Checked)
                {
                    mode = index;
                    break;
                }
            }
            return mode;
        }
    }
}
