/*
 * Shows a borderless pop-up list for a CtmCmbDropDown owner and sends the picked string back to
 * it. On Load it fills a one-column DataGridView from the owner's ListItem and sizes the form from
 * the owner's LineHight, DropDownLines and AllLineDisp. It then selects the row whose text equals
 * the owner's SelectedText. A custom vertical scroll bar and the grid follow each other in pixel
 * units of row height. A click or Enter sets the owner's SelectedText and closes; Space closes
 * without changing it; losing activation closes unless m_CloseFlag was already set by a pick.
 */
using LanveNor.Ui.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanveNor.Ui.Control
{
    public class CtmCmbDropDownList : Form
    {
        private IContainer components;

        private CtmCmbDropDown m_CtmComboBox;

        private DataGridView grdList;

        /// <summary>
        /// All four border pens use the same grey as noSelectColor, so cell edges blend into the
        /// cell fill.
        /// </summary>
        private Pen penSelectUpperLeft = new Pen(new SolidBrush(Color.FromArgb(225, 225, 225)), 1f);

        private Pen penSelectLowerRight = new Pen(new SolidBrush(Color.FromArgb(225, 225, 225)), 1f);

        private Pen penNoSelectUpperLeft = new Pen(new SolidBrush(Color.FromArgb(225, 225, 225)), 1f);

        private Pen penNoSelectLowerRight = new Pen(new SolidBrush(Color.FromArgb(225, 225, 225)), 1f);

        private Color selectedColor = Color.FromArgb(198, 198, 198);

        private Color noSelectColor = Color.FromArgb(225, 225, 225);

        /// <summary>
        /// Set to true just before a pick closes the form, so the Deactivate that follows does not
        /// call Close a second time.
        /// </summary>
        private bool m_CloseFlag;

        /// <summary>
        /// Lower bound on the pop-up width in pixels; a narrower owner still gets a 285-pixel list.
        /// </summary>
        private int m_nListMinSize = 285;

        /// <summary>
        /// Gap above the grid; it is added to the form height only when AllLineDisp is set.
        /// </summary>
        private int m_nMargin = 5;

        /// <summary>
        /// Horizontal shift of the grid and of the selected-row outline; 0 by default.
        /// </summary>
        private int m_nTextMargin;

        private DataGridViewTextBoxColumn name;

        private Panel vscrollBackPanel;

        private CtmVScrollBar ctmVScrollBar;

        /// <summary>
        /// Read during Load, so a new value applies the next time the list is shown.
        /// </summary>
        public void SetMargin(int value)
        {
            m_nMargin = value;
        }

        /// <summary>
        /// Read both in Load and on every cell paint.
        /// </summary>
        public void SetTextMargin(int value)
        {
            m_nTextMargin = value;
        }

        /// <summary>
        /// The owner must be set before Load runs, because Load reads all of its sizing and item
        /// data.
        /// </summary>
        public CtmCmbDropDownList(CtmCmbDropDown owner)
        {
            InitializeComponent();
            m_CtmComboBox = owner;
        }

        private void CtmCmbDropDownList_Load(object sender, EventArgs e)
        {
            m_CloseFlag = false;
            grdList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            grdList.Rows.Clear();
            // AllLineDisp shows every item plus a top and bottom margin: LineHight 20, 5 items,
            // margin 5 gives a 110-pixel form around a 100-pixel grid placed at Top 5.
            if (m_CtmComboBox.AllLineDisp)
            {
                base.Height = m_CtmComboBox.LineHight * m_CtmComboBox.ListItem.Count + m_nMargin * 2;
                grdList.Height = m_CtmComboBox.LineHight * m_CtmComboBox.ListItem.Count;
                ctmVScrollBar.Visible = false;
            }
            else
            {
                // All items fit within DropDownLines, so no scroll bar. Otherwise the height is
                // capped: DropDownLines 8 at 20 pixels gives 160 pixels even for 30 items.
                if (m_CtmComboBox.DropDownLines >= m_CtmComboBox.ListItem.Count)
                {
                    base.Height = m_CtmComboBox.LineHight * m_CtmComboBox.ListItem.Count;
                    grdList.Height = m_CtmComboBox.LineHight * m_CtmComboBox.ListItem.Count;
                    ctmVScrollBar.Visible = false;
                }
                else
                {
                    base.Height = m_CtmComboBox.LineHight * m_CtmComboBox.DropDownLines;
                    grdList.Height = m_CtmComboBox.LineHight * m_CtmComboBox.DropDownLines;
                    ctmVScrollBar.Visible = true;
                }
            }
            base.BackColor = noSelectColor;
            // The list is one pixel narrower than the owner, but never narrower than
            // m_nListMinSize.
            if (m_CtmComboBox.Width > m_nListMinSize)
            {
                base.Width = m_CtmComboBox.Width - 1;
            }
            else
            {
                base.Width = m_nListMinSize;
            }
            grdList.Font = new Font(m_CtmComboBox.LineFont.Name, m_CtmComboBox.LineFont.Size);
            grdList.RowTemplate.Height = m_CtmComboBox.LineHight;
            grdList.RowTemplate.MinimumHeight = m_CtmComboBox.LineHight;
            grdList.Top = m_nMargin;
            grdList.Width = base.Width;
            // Shifts the grid right by the text margin, relative to its designer position.
            grdList.Left = grdList.Left + m_nTextMargin;
            foreach (string item in m_CtmComboBox.ListItem)
            {
                grdList.Rows.Add(item);
            }
            if (ctmVScrollBar.Visible)
            {
                ctmVScrollBar.Height = base.Height;
                ctmVScrollBar.iMinimum = 0;
                // Scroll range in pixels: 30 rows of 20 pixels gives a maximum of 600. The value
                // maps back to a row in ctmVScrollBar_ValueChanged.
                ctmVScrollBar.iMaximum = grdList.Rows.Count * grdList.Rows[0].Height;
                ctmVScrollBar.iSmallChange = 1;
                vscrollBackPanel.Visible = true;
                // A 3-pixel strip in the list colour fills the gap just left of the scroll bar,
                // over the full form height.
                vscrollBackPanel.Location = new Point(ctmVScrollBar.Location.X - 3, ctmVScrollBar.Location.Y);
                vscrollBackPanel.Height = base.Height;
                vscrollBackPanel.BackColor = noSelectColor;
                vscrollBackPanel.Width = 3;
            }
            else
            {
                vscrollBackPanel.Visible = false;
            }
            for (int i = 0; i < grdList.Rows.Count; i++)
            {
                // The double negation is a plain equality test; the first row whose text equals
                // the owner's SelectedText wins.
                if (!(grdList.Rows[i].Cells["name"].Value.ToString() != m_CtmComboBox.SelectedText))
                {
                    grdList.Rows[i].Selected = true;
                    grdList.CurrentCell = grdList[0, i];
                    // Scrolls to the start of the page that holds the row: row 13 with
                    // DropDownLines 8 gives 13 / 8 * 8 = 8 as the first shown row.
                    grdList.FirstDisplayedScrollingRowIndex = i / m_CtmComboBox.DropDownLines * m_CtmComboBox.DropDownLines;
                    if (ctmVScrollBar.Visible)
                    {
                        // Puts the thumb at the row's pixel offset, for example row 13 at 20
                        // pixels gives 260.
                        ctmVScrollBar.iValue = grdList.CurrentCell.RowIndex * grdList.Rows[0].Height;
                    }
                    break;
                }
            }
        }

        private void CtmCmbDropDownList_Deactivate(object sender, EventArgs e)
        {
            // After a pick the flag is true and Close has already been called, so only a plain
            // loss of focus closes here.
            if (!m_CloseFlag)
            {
                Close();
            }
        }

        private void grdList_CurrentCellChanged(object sender, EventArgs e)
        {
            // Runs on every current-cell change, including hover from grdList_CellMouseMove, so
            // the thumb follows keyboard and mouse movement.
            ctmVScrollBar.iValue = grdList.CurrentCell.RowIndex * grdList.Rows[0].Height;
        }

        private void grdList_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter takes the current row's text; Space closes and leaves m_CloseFlag false and
            // SelectedText unchanged.
            if (e.KeyCode == Keys.Return)
            {
                m_CtmComboBox.SelectedText = grdList.Rows[grdList.CurrentCell.RowIndex].Cells["name"].Value.ToString();
                m_CloseFlag = true;
                Close();
            }
            else if (e.KeyCode == Keys.Space)
            {
                Close();
            }
        }

        private void grdList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative RowIndex means a header was clicked, and that is ignored. The text is
            // read before Close, and SelectedText is set on the owner after the form has closed.
            if (e.RowIndex >= 0)
            {
                string text = grdList.Rows[e.RowIndex].Cells["name"].Value.ToString();
                m_CloseFlag = true;
                Close();
                m_CtmComboBox.SelectedText = text;
            }
        }

        private void grdList_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            // FirstDisplayedScrollingRowIndex is -1 when no row is shown, so 0 is used then.
            int currentFirstDisplayedRowIndex = 0;
            if (grdList.FirstDisplayedScrollingRowIndex >= 0)
            {
                currentFirstDisplayedRowIndex = grdList.FirstDisplayedScrollingRowIndex;
            }
            if (e.RowIndex >= 0)
            {
                grdList.Rows[e.RowIndex].Selected = true;
                grdList.CurrentCell = grdList[0, e.RowIndex];
                // Setting CurrentCell can scroll the grid to bring the cell into view, so the
                // earlier first row is put back to keep hover from moving the list.
                grdList.FirstDisplayedScrollingRowIndex = currentFirstDisplayedRowIndex;
            }
        }

        private void grdList_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only data rows whose background is being painted are handled; other parts fall
            // through to the default painting.
            if (e.RowIndex >= 0 && (e.PaintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
            {
                if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                {
                    e.Graphics.FillRectangle(new SolidBrush(selectedColor), e.CellBounds);
                    // The selected outline starts m_nTextMargin pixels left of the cell, while the
                    // unselected outline starts at the cell edge.
                    e.Graphics.DrawLine(penSelectUpperLeft, e.CellBounds.X - m_nTextMargin, e.CellBounds.Y, e.CellBounds.Width - 1, e.CellBounds.Y);
                    e.Graphics.DrawLine(penSelectUpperLeft, e.CellBounds.X - m_nTextMargin, e.CellBounds.Y, e.CellBounds.X - m_nTextMargin, e.CellBounds.Y + e.CellBounds.Height - 1);
                    e.Graphics.DrawLine(penSelectLowerRight, e.CellBounds.Width - 1, e.CellBounds.Y + 1, e.CellBounds.Width - 1, e.CellBounds.Y + e.CellBounds.Height);
                    e.Graphics.DrawLine(penSelectLowerRight, e.CellBounds.X + 1 - m_nTextMargin, e.CellBounds.Y + e.CellBounds.Height - 1, e.CellBounds.Width - 1, e.CellBounds.Y + e.CellBounds.Height - 1);
                    e.CellStyle.ForeColor = Color.Black;
                }
                else
                {
                    e.Graphics.FillRectangle(new SolidBrush(noSelectColor), e.CellBounds);
                    e.Graphics.DrawLine(penNoSelectUpperLeft, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width - 1, e.CellBounds.Y);
                    e.Graphics.DrawLine(penNoSelectUpperLeft, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.X, e.CellBounds.Y + e.CellBounds.Height - 1);
                    e.Graphics.DrawLine(penNoSelectLowerRight, e.CellBounds.Width - 1, e.CellBounds.Y + 1, e.CellBounds.Width - 1, e.CellBounds.Y + e.CellBounds.Height);
                    e.Graphics.DrawLine(penNoSelectLowerRight, e.CellBounds.X + 1, e.CellBounds.Y + e.CellBounds.Height - 1, e.CellBounds.Width - 1, e.CellBounds.Y + e.CellBounds.Height - 1);
                    e.CellStyle.ForeColor = Color.Black;
                }
                // The remaining parts, such as text, are drawn by the grid without its own
                // background. Handled stops the default painting from covering the custom fill.
                DataGridViewPaintParts paintParts = e.PaintParts;
                paintParts &= ~DataGridViewPaintParts.Background;
                e.Paint(e.ClipBounds, paintParts);
                e.Handled = true;
            }
        }

        private void ctmVScrollBar_ValueChanged(CtmVScrollBar sender)
        {
            // With no rows, Rows[0] below would not exist.
            if (grdList.Rows.Count <= 0)
            {
                return;
            }
            // Turns pixels back into a row index: a value of 250 with 20-pixel rows gives 12.5,
            // which Math.Round rounds to even as 12. An index past the last row is ignored.
            int newFirstDisplayRowIndex = (int)Math.Round((float)ctmVScrollBar.iValue / (float)grdList.Rows[0].Height);
            if (newFirstDisplayRowIndex >= grdList.Rows.Count)
            {
                return;
            }
            grdList.FirstDisplayedScrollingRowIndex = newFirstDisplayRowIndex;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a read-only, single full-row-select grid with no headers or user
        /// editing, and the event handlers wired up. The scroll bar's ChangeValue feeds
        /// ctmVScrollBar_ValueChanged.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle nameCellStyle = new DataGridViewCellStyle();
            grdList = new DataGridView();
            name = new DataGridViewTextBoxColumn();
            vscrollBackPanel = new Panel();
            ctmVScrollBar = new CtmVScrollBar();
            ((ISupportInitialize)grdList).BeginInit();
            SuspendLayout();
            grdList.AllowUserToAddRows = false;
            grdList.AllowUserToDeleteRows = false;
            grdList.AllowUserToResizeColumns = false;
            grdList.AllowUserToResizeRows = false;
            grdList.BackgroundColor = SystemColors.Window;
            grdList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            grdList.CellBorderStyle = DataGridViewCellBorderStyle.None;
            grdList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            grdList.ColumnHeadersVisible = false;
            grdList.Columns.AddRange(new DataGridViewColumn[] { name });
            grdList.GridColor = Color.Gray;
            grdList.Location = new Point(0, 0);
            grdList.MultiSelect = false;
            grdList.Name = "grdList";
            grdList.ReadOnly = true;
            grdList.RowHeadersVisible = false;
            grdList.RowTemplate.Height = 21;
            grdList.ScrollBars = ScrollBars.Vertical;
            grdList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdList.Size = new Size(268, 246);
            grdList.TabIndex = 12;
            grdList.CellClick += grdList_CellClick;
            grdList.CellMouseMove += grdList_CellMouseMove;
            grdList.CellPainting += grdList_CellPainting;
            grdList.CurrentCellChanged += grdList_CurrentCellChanged;
            grdList.KeyDown += grdList_KeyDown;
            name.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            nameCellStyle.BackColor = Color.Gray;
            nameCellStyle.ForeColor = Color.White;
            nameCellStyle.SelectionBackColor = Color.LightGray;
            nameCellStyle.SelectionForeColor = Color.Black;
            name.DefaultCellStyle = nameCellStyle;
            name.HeaderText = "name";
            name.Name = "name";
            name.ReadOnly = true;
            name.SortMode = DataGridViewColumnSortMode.NotSortable;
            vscrollBackPanel.BackColor = SystemColors.ControlDarkDark;
            vscrollBackPanel.ForeColor = SystemColors.ControlDarkDark;
            vscrollBackPanel.Location = new Point(259, 0);
            vscrollBackPanel.Name = "vscrollBackPanel";
            vscrollBackPanel.Size = new Size(14, 262);
            vscrollBackPanel.TabIndex = 13;
            ctmVScrollBar.BackColor = Color.Transparent;
            ctmVScrollBar.bOtherInput = false;
            ctmVScrollBar.Dock = DockStyle.Right;
            ctmVScrollBar.fValue = 0f;
            ctmVScrollBar.iLargeChange = 0;
            ctmVScrollBar.iLauretteSize = 541;
            ctmVScrollBar.iMaximum = 100;
            ctmVScrollBar.iMinimum = 0;
            ctmVScrollBar.iSmallChange = 1;
            ctmVScrollBar.iValue = 0;
            ctmVScrollBar.Location = new Point(254, 0);
            ctmVScrollBar.MinimumSize = new Size(13, 40);
            ctmVScrollBar.Name = "ctmVScrollBar";
            ctmVScrollBar.ScrollControl = null;
            ctmVScrollBar.Size = new Size(14, 246);
            ctmVScrollBar.TabIndex = 14;
            ctmVScrollBar.ChangeValue += new CtmVScrollBar.ChangeValueHandler(ctmVScrollBar_ValueChanged);
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(268, 246);
            ControlBox = false;
            Controls.Add(ctmVScrollBar);
            Controls.Add(vscrollBackPanel);
            Controls.Add(grdList);
            FormBorderStyle = FormBorderStyle.None;
            Location = new Point(259, 0);
            Name = "CtmCmbDropDownList";
            StartPosition = FormStartPosition.Manual;
            Text = "CtmCmbDropDownList";
            Deactivate += CtmCmbDropDownList_Deactivate;
            Load += CtmCmbDropDownList_Load;
            ((ISupportInitialize)grdList).EndInit();
            ResumeLayout(false);
        }
    }
}
