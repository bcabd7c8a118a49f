/*
 * Pops up a borderless list for a CtmComboBox2 owner, showing its rows in a three-column grid with
 * a custom vertical scrollbar. On Load the form sizes itself from the owner's line settings, fills
 * the grid from ListItem, copies column styles and preselects the row whose name matches the
 * owner's SelectedText. Clicking a row or pressing Enter writes SelectedText and SelectedIndex
 * back to the owner and closes, while losing activation closes without a choice. The scrollbar
 * value is a pixel offset (row index times row height), and it is kept in step with the grid from
 * both sides.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Manager;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
namespace LanveNor.Ui.Control
{
	public class CtmComboBoxList2 : Form
	{
		public void SetTextMargin(int value)
		{
			m_nTextMargin = value;
		}
		#region メンバ変数
		/// <summary>
		/// The constructor stores the owner, Load dereferences it throughout, and a committed
		/// choice writes to it, so it must not be null.
		/// </summary>
		private CtmComboBox2 m_CtmComboBox;
		//	ペン
		private Pen penSelectUpperLeft = new Pen(new SolidBrush(Color.FromArgb(207, 202, 204)), 1);
		private Pen penSelectLowerRight = new Pen(new SolidBrush(Color.FromArgb(189, 185, 187)), 1);
		private Pen penNoSelectUpperLeft = new Pen(new SolidBrush(Color.FromArgb(135, 135, 137)), 1);
		private Pen penNoSelectLowerRight = new Pen(new SolidBrush(Color.FromArgb(119, 118, 121)), 1);
		//	色
		private Color selectedColor = Color.FromArgb(198, 198, 198);
		/// <summary>
		/// CellPainting uses selectedColor for the selected row and noSelectColor for the others;
		/// noSelectColor also fills the thin strip beside the scrollbar.
		/// </summary>
		private Color noSelectColor = Color.FromArgb(225, 225, 225);
		private int m_nTextMargin = 10;
		/// <summary>
		/// Set to true just before Close on a committed choice, so the Deactivate raised while
		/// closing does not call Close again; Load resets it to false.
		/// </summary>
		private bool m_CloseFlag;
		#endregion
		#region 初期化
		public CtmComboBoxList2(CtmComboBox2 owner)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			m_CtmComboBox = owner;
		}
		#endregion
		#region フォームのイベントハンドラ
		//-------------------------------------------------------------------------
		//	フォームイベント
		//
		//-------------------------------------------------------------------------
		private void CtmComboBoxList_Load(object sender, EventArgs e)
		{
			m_CloseFlag = false;

			grdList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			grdList.Rows.Clear();
			grdList.Refresh();

			// Height is the line height times the visible rows. With AllLineDisp every item gets a
			// line; otherwise at most DropDownLines are shown. With LineHight 20 and DropDownLines
			// 8, 5 items give 100 px and no scrollbar, and 12 items give 160 px with a scrollbar.
			if (m_CtmComboBox.AllLineDisp)
			{
				//すべて表示する」がオンの場合は常に表示数分の高さを取る
				this.Height = m_CtmComboBox.LineHight * m_CtmComboBox.ListItem.Count;
				ctmVScrollBar.Visible = false;
			}
			else
			{
				//行数によってフォームの高さ、ｽｸﾛｰﾙﾊﾞｰ表示を設定
				if (m_CtmComboBox.DropDownLines >= m_CtmComboBox.ListItem.Count)
				{
					this.Height = m_CtmComboBox.LineHight * m_CtmComboBox.ListItem.Count;
					ctmVScrollBar.Visible = false;
				}
				else
				{
					this.Height = m_CtmComboBox.LineHight * m_CtmComboBox.DropDownLines;
					ctmVScrollBar.Visible = true;
				}
			}

			this.Width = m_CtmComboBox.Width - 1;

			grdList.Font = m_CtmComboBox.LineFont;
			grdList.RowTemplate.Height = m_CtmComboBox.LineHight;
			grdList.RowTemplate.MinimumHeight = m_CtmComboBox.LineHight;
			//リストボックスの中身を追加

			foreach (string[] listItem in m_CtmComboBox.ListItem)
			{
				// Each string array becomes one row, its entries filling the name, ver and vram
				// columns in that order.
				grdList.Rows.Add(listItem);
			}

			name.DefaultCellStyle = m_CtmComboBox.name.InheritedStyle;
			ver.DefaultCellStyle = m_CtmComboBox.ver.InheritedStyle;
			// vram gets a style of its own: the owner's ver font, right alignment and 35 px of
			// right padding.
			DataGridViewCellStyle w = new DataGridViewCellStyle();
			w.Font = m_CtmComboBox.ver.InheritedStyle.Font;
			w.Alignment = DataGridViewContentAlignment.MiddleRight;
			w.SelectionBackColor = Color.LightGray;
			w.SelectionForeColor = Color.Black;
			w.Padding = new Padding(0, 0, 35, 2);
			vram.DefaultCellStyle = w;


			//スクロールバーの初期化
			if (ctmVScrollBar.Visible)
			{
				ctmVScrollBar.Height = this.Height;
				ctmVScrollBar.iMinimum = 0;
				// The range is in pixels, row count times row height, so 12 rows of 20 px give
				// 240. Rows[0] exists here because this branch runs only when items outnumber
				// DropDownLines.
				ctmVScrollBar.iMaximum = grdList.Rows.Count * grdList.Rows[0].Height;
				ctmVScrollBar.iSmallChange = 1;

				vscrollBackPanel.Visible = true;
				vscrollBackPanel.Location = new Point(ctmVScrollBar.Location.X - 3, ctmVScrollBar.Location.Y);
				vscrollBackPanel.Height = this.Height;
				vscrollBackPanel.BackColor = noSelectColor;
				vscrollBackPanel.Width = 3;
			}
			else
			{
				vscrollBackPanel.Visible = false;
			}

			for (int i = 0; i < grdList.Rows.Count; i++)
			{
				// Only the first row whose name equals SelectedText is selected. The grid then
				// scrolls to the start of that row's page, so row 10 with DropDownLines 8 shows
				// from row 8.
				if (grdList.Rows[i].Cells["name"].Value.ToString() == m_CtmComboBox.SelectedText)
				{
					grdList.Rows[i].Selected = true;
					grdList.CurrentCell = grdList[0, i];
					grdList.FirstDisplayedScrollingRowIndex = (i / m_CtmComboBox.DropDownLines) * m_CtmComboBox.DropDownLines;

					if (ctmVScrollBar.Visible)
					{
						ctmVScrollBar.iValue = grdList.CurrentCell.RowIndex * grdList.Rows[0].Height;
					}

					return;
				}
			}
		}

		//-------------------------------------------------------------------------
		//	フォームが非アクティブになった時に発生
		//
		//-------------------------------------------------------------------------
		private void CtmComboBoxList_Deactivate(object sender, EventArgs e)
		{
			// Closing on deactivation dismisses the popup when focus moves elsewhere and leaves
			// the owner unchanged.
			if (!m_CloseFlag)
			{
				this.Close();
			}
		}
		#endregion
		#region グリッドイベント
		private void grdList_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Setting CurrentCell can scroll the grid, so the first visible row is captured first
			// and restored afterwards; a negative index, meaning no row is displayed, is treated
			// as 0.
			int currentFirstDisplayedRowIndex = 0;
			if (grdList.FirstDisplayedScrollingRowIndex >= 0)
			{
				currentFirstDisplayedRowIndex = grdList.FirstDisplayedScrollingRowIndex;
			}
			if (e.RowIndex >= 0)
			{
				grdList.Rows[e.RowIndex].Selected = true;
				grdList.CurrentCell = grdList[0, e.RowIndex];
				grdList.FirstDisplayedScrollingRowIndex = currentFirstDisplayedRowIndex;
			}
		}
		private void grdList_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0)
			{
				// Commits the clicked row: its name text and row index go to the owner before the
				// flag is set and the form closes.
				m_CtmComboBox.SelectedText = grdList.Rows[e.RowIndex].Cells["name"].Value.ToString();
				m_CtmComboBox.SelectedIndex = e.RowIndex;
				m_CloseFlag = true;
				this.Close();
			}
		}
		/// <summary>
		/// For a body cell whose background is being painted, fills the background with the custom
		/// colour, paints every other part over it, and marks the event handled so the grid skips
		/// its own background. Header cells keep the default painting.
		/// </summary>
		private void grdList_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			//	ヘッダの処理
			if (e.RowIndex < 0)
			{
				return;
			}
			else if ((e.PaintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
			{
				if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
				{
					e.Graphics.FillRectangle(new SolidBrush(selectedColor), e.CellBounds);
					e.CellStyle.ForeColor = Color.Black;
				}
				else
				{
					e.Graphics.FillRectangle(new SolidBrush(noSelectColor), e.CellBounds);
					e.CellStyle.ForeColor = Color.Black;
				}

				DataGridViewPaintParts parts = e.PaintParts & ~DataGridViewPaintParts.Background;
				e.Paint(e.ClipBounds, parts);
				e.Handled = true;
			}

		}

		private void grdList_CurrentCellChanged(object sender, EventArgs e)
		{
			// Keeps the scrollbar thumb on the current row whenever the current cell moves by
			// hover, key or Load.
			ctmVScrollBar.iValue = grdList.CurrentCell.RowIndex * grdList.Rows[0].Height;
		}

		private void grdList_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter commits the current row the same way as a click. Space closes without touching
			// the owner and leaves the flag false.
			if (e.KeyCode == Keys.Return)
			{
				//　エンター
				m_CtmComboBox.SelectedText = grdList.Rows[grdList.CurrentCell.RowIndex].Cells["name"].Value.ToString();
				m_CtmComboBox.SelectedIndex = grdList.CurrentCell.RowIndex;
				m_CloseFlag = true;
				this.Close();

			}
			else if (e.KeyCode == Keys.Space)
			{
				//	スペース
				this.Close();
			}
		}
		#endregion
		#region スクロールバーイベントハンドラ
		//=========================================================================
		//	処理	：スクロールバーの値が変更されたとき
		//	引数	：void
		//	戻り値	：void
		//=========================================================================
		private void ctmVScrollBar_ValueChanged(CtmVScrollBar sender)
		{
			if (grdList.Rows.Count > 0)
			{
				// Converts the pixel value back to a row index with Math.Round, which rounds
				// halves to even: with 20 px rows, 50 px gives 2 and 70 px gives 4. An index past
				// the last row is ignored.
				int newFirstDisplayRowIndex = (int)Math.Round(ctmVScrollBar.iValue / (float)grdList.Rows[0].Height);
				if (newFirstDisplayRowIndex >= grdList.Rows.Count)
				{
					return;
				}
				grdList.FirstDisplayedScrollingRowIndex = newFirstDisplayRowIndex;
			}
		}
		#endregion
		#region Disposeメソッド
		//=========================================================================
		//	Dispose
		//=========================================================================
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows フォーム デザイナで生成されたコード
		private System.ComponentModel.IContainer components;
		private void InitializeComponent()
		{
			DataGridViewCellStyle gridCellStyleLine = new DataGridViewCellStyle();
			this.grdList = new System.Windows.Forms.DataGridView();
			this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ver = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.vram = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.vscrollBackPanel = new System.Windows.Forms.Panel();
			this.ctmVScrollBar = new LanveNor.Ui.Control.CtmVScrollBar();
			((System.ComponentModel.ISupportInitialize)(this.grdList)).BeginInit();
			this.SuspendLayout();
			// 
			// grdList
			// 
			this.grdList.AllowUserToAddRows = false;
			this.grdList.AllowUserToDeleteRows = false;
			this.grdList.AllowUserToResizeColumns = false;
			this.grdList.AllowUserToResizeRows = false;
			this.grdList.BackgroundColor = System.Drawing.SystemColors.Window;
			this.grdList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.grdList.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.grdList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.grdList.ColumnHeadersVisible = false;
			this.grdList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.name,
            this.ver,
            this.vram});
			this.grdList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdList.GridColor = System.Drawing.Color.Gray;
			this.grdList.Location = new System.Drawing.Point(2, 2);
			this.grdList.MultiSelect = false;
			this.grdList.Name = "grdList";
			this.grdList.ReadOnly = true;
			this.grdList.RowHeadersVisible = false;
			this.grdList.RowTemplate.Height = 23;
			this.grdList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.grdList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.grdList.Size = new System.Drawing.Size(284, 262);
			this.grdList.TabIndex = 12;
			this.grdList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdList_CellClick);
			this.grdList.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grdList_CellMouseMove);
			this.grdList.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grdList_CellPainting);
			this.grdList.CurrentCellChanged += new System.EventHandler(this.grdList_CurrentCellChanged);
			this.grdList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdList_KeyDown);
			// 
			// name
			// 
			this.name.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			gridCellStyleLine.BackColor = System.Drawing.Color.Gray;
			gridCellStyleLine.ForeColor = System.Drawing.Color.White;
			gridCellStyleLine.SelectionBackColor = System.Drawing.Color.LightGray;
			gridCellStyleLine.SelectionForeColor = System.Drawing.Color.Black;
			this.name.DefaultCellStyle = gridCellStyleLine;
			this.name.HeaderText = "name";
			this.name.Name = "name";
			this.name.ReadOnly = true;
			this.name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.name.MinimumWidth = 125;
			// 
			// ver
			// 
			this.ver.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.ver.DefaultCellStyle = gridCellStyleLine;
			this.ver.HeaderText = "ver";
			this.ver.Name = "ver";
			this.ver.ReadOnly = true;
			this.ver.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ver.Width = 70;
			this.ver.ToolTipText = this.name.ToolTipText;
			// 
			// vram
			// 
			this.vram.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.vram.DefaultCellStyle = gridCellStyleLine;
			this.vram.HeaderText = "vram";
			this.vram.Name = "vram";
			this.vram.ReadOnly = true;
			this.vram.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.vram.Width = 61;
			this.vram.ToolTipText = this.name.ToolTipText;
			// 
			// vscrollBackPanel
			// 
			this.vscrollBackPanel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.vscrollBackPanel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.vscrollBackPanel.Location = new System.Drawing.Point(259, 0);
			this.vscrollBackPanel.Name = "vscrollBackPanel";
			this.vscrollBackPanel.Size = new System.Drawing.Size(14, 262);
			this.vscrollBackPanel.TabIndex = 13;
			// 
			// ctmVScrollBar
			// 
			this.ctmVScrollBar.BackColor = System.Drawing.Color.Transparent;
			this.ctmVScrollBar.bOtherInput = false;
			this.ctmVScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
			this.ctmVScrollBar.fValue = 0F;
			this.ctmVScrollBar.iLargeChange = 0;
			this.ctmVScrollBar.iLauretteSize = 541;
			this.ctmVScrollBar.iMaximum = 100;
			this.ctmVScrollBar.iMinimum = 0;
			this.ctmVScrollBar.iSmallChange = 1;
			this.ctmVScrollBar.iValue = 0;
			this.ctmVScrollBar.Location = new System.Drawing.Point(254, 0);
			this.ctmVScrollBar.MinimumSize = new System.Drawing.Size(13, 40);
			this.ctmVScrollBar.Name = "ctmVScrollBar";
			this.ctmVScrollBar.ScrollControl = null;
			this.ctmVScrollBar.Size = new System.Drawing.Size(14, 246);
			this.ctmVScrollBar.TabIndex = 14;
			this.ctmVScrollBar.ChangeValue += new LanveNor.Ui.Control.CtmVScrollBar.ChangeValueHandler(this.ctmVScrollBar_ValueChanged);
			// 
			// CtmComboBoxList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 12);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(284, 262);
			this.ControlBox = false;
			this.Controls.Add(this.ctmVScrollBar);
			this.Controls.Add(this.vscrollBackPanel);
			this.Controls.Add(this.grdList);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "CtmComboBoxList";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "CtmComboBoxList";
			this.Deactivate += new System.EventHandler(this.CtmComboBoxList_Deactivate);
			this.Load += new System.EventHandler(this.CtmComboBoxList_Load);
			((System.ComponentModel.ISupportInitialize)(this.grdList)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private DataGridView grdList;
		public DataGridViewTextBoxColumn name;
		public DataGridViewTextBoxColumn ver;
		public DataGridViewTextBoxColumn vram;
		private CtmVScrollBar ctmVScrollBar;
		private Panel vscrollBackPanel;
	}
}
