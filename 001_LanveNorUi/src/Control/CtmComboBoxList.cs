/*
 * A borderless form that works as the drop-down list of a CtmComboBox. On Load it reads the items,
 * line height, font, page size and current selection from the owner, and on click or Enter it
 * writes the chosen text back. A single-column DataGridView shows the items and paints its own row
 * backgrounds. A CtmVScrollBar, kept in step in pixel units, replaces the grid's scrolling when
 * there are more items than DropDownLines. When the row at the owner's nChildKey becomes current,
 * a second CtmComboBoxList is opened beside this one as a child, bound to owner.comboBoxChild, and
 * stored in owner.comboBoxListChild. The flags CloseFlag, bChildVisible, bParentClose and bCancel
 * coordinate closing between parent and child lists when they lose activation, make a selection or
 * handle keys.
 */
#region usingブロック
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using LanveNor.Properties;

#endregion usingブロック

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// CtmComboBoxListクラス
    /// </summary>
    public class CtmComboBoxList : Form
    {
        #region 定数

        #endregion 定数

        #region 定数(private)

        #endregion 定数(private)

        #region 変数

        #endregion 変数

        #region 変数(private)

        /// <summary>オーナーのコンボボックス</summary>
        private CtmComboBox m_CtmComboBox;

        /// <summary>閉じるフラグ</summary>
        private bool m_CloseFlag = false;

        /// <summary>子リスト表示中フラグ</summary>
        private bool m_bChildVisible = false;

        /// <summary>親リストを閉じるフラグ</summary>
        private bool m_bParentClose = false;

        /// <summary>子リストフラグ</summary>
        private bool m_bChild = false;

        /// <summary>キャンセルフラグ</summary>
        private bool m_bCancel = false;

        /// <summary>親リストの左端位置</summary>
        private int m_nParentLeft = 0;

        #endregion 変数(private)

        #region プロパティ
        /// <summary>
        /// Closeフラグ
        /// </summary>
        public bool CloseFlag
        {
            // CloseFlag is set just before a close the list starts itself, or by the parent before
            // it closes a child. While it is set, Deactivate neither closes the list again nor
            // sets bParentClose.
            get { return m_CloseFlag; }
            set { m_CloseFlag = value; }
        }
        /// <summary>
        /// ChildVisibleフラグ
        /// </summary>
        public bool bChildVisible
        {
            // While this is true, Deactivate ignores the loss of activation that happens when the
            // child list is shown.
            get { return m_bChildVisible; }
            set { m_bChildVisible = value; }
        }
        /// <summary>
        /// Parentフラグ
        /// </summary>
        public bool bParentClose
        {
            // Set when a list closes because it lost activation, and by child lists when a
            // selection or Space ends the child.
            get { return m_bParentClose; }
            set { m_bParentClose = value; }
        }
        /// <summary>
        /// SelectedText
        /// </summary>
        public String strSelectedText
        {
            // In a parent list this holds the header row's text while its child list is open, and
            // is emptied when the child is closed.
            get { return m_strSelectedText; }
            set { m_strSelectedText = value; }
        }
        /// <summary>
        /// Childフラグ
        /// </summary>
        public bool bChild
        {
            // A child list indents its rows, draws a check mark on the owner's SelectedIndex row,
            // closes on the Left key, and moves itself to the left of the parent if it would run
            // off the screen.
            get { return m_bChild; }
            set { m_bChild = value; }
        }
        /// <summary>
        /// Cancelフラグ
        /// </summary>
        public bool bCancel
        {
            // Set when a child list loses activation or receives Space.
            get { return m_bCancel; }
            set { m_bCancel = value; }

        }
        /// <summary>
        /// ParentLeft
        /// </summary>
        public int ParentLeft
        {
            // The parent's left edge, used by Load when a child must flip to the parent's left
            // side.
            get { return m_nParentLeft; }
            set { m_nParentLeft = value; }
        }

        #endregion プロパティ

        #region プロパティ(private)

        #endregion プロパティ(private)

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="owner">オーナーのコンボボックス</param>
        public CtmComboBoxList(CtmComboBox owner)
        {
            // 初期化します。
            InitializeComponent();
            // Load, the click and key handlers, and the painting all read from this owner, so it
            // must not be null.
            m_CtmComboBox = owner;
        }
        #endregion コンストラクタ

        #region メソッド

        #endregion メソッド

        #region メソッド(private)

        #region 線色（リストSelectedRow色アップレフト）
        /// <summary>
        /// Each row gets a one-pixel bevel: an upper-left pen draws the top and left edges, and a
        /// lower-right pen draws the right and bottom edges. Selected rows use one pair of pens,
        /// other rows the other pair.
        /// </summary>
        private Pen penSelectUpperLeft = new Pen(new SolidBrush(Color.FromArgb(207, 202, 204)), 1.0F);
        #endregion

        #region 線色（リストSelectedRow色ロアライト）
        private Pen penSelectLowerRight = new Pen(new SolidBrush(Color.FromArgb(189, 185, 187)), 1.0F);
        #endregion

        #region 線色（リストNoSelectedRow色アップレフト）
        private Pen penNoSelectUpperLeft = new Pen(new SolidBrush(Color.FromArgb(135, 135, 137)), 1.0F);
        #endregion

        #region 線色（リストNoSelectedRow色ロアライト）
        private Pen penNoSelectLowerRight = new Pen(new SolidBrush(Color.FromArgb(119, 118, 121)), 1.0F);
        #endregion

        #region SelectedColor
        //204/199/201
        private Color selectedColor = Color.FromArgb(204, 199, 201);
        #endregion

        #region noSelectColor
        //121/121/121
        private Color noSelectColor = Color.FromArgb(121, 121, 121);
        #endregion

        #region 線色（NotSelect枠線）
        /// <summary>
        /// This pen and notSelectBgColor paint rows listed in the owner's NotSelectedCmbList, over
        /// the normal look.
        /// </summary>
        private Pen penNotSelectRect = new Pen(new SolidBrush(Color.FromArgb(113, 113, 113)), 1.0F);
        #endregion

        #region NotSelectRect
        private Color notSelectBgColor = Color.FromArgb(71, 71, 71);
        #endregion

        #region 変数
        /// <summary>選択中テキスト</summary>
        private String m_strSelectedText = String.Empty;
        #endregion
        #endregion メソッド(private)

        #region イベシト
        /// <summary>
        /// リストロードイベント
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void CtmComboBoxList_Load(object sender, EventArgs e)
        {
            // 閉じるフラグを初期化します。
            m_CloseFlag = false;

            this.grdList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // Rows are cleared first, so loading the form again does not add duplicate items.
            grdList.Rows.Clear();
            // リストの高さを調節する
            if (m_CtmComboBox.AllLineDisp)
            {
                // 全行表示
                this.Height = m_CtmComboBox.LineHight * m_CtmComboBox.ListItem.Count; // リスト数　* 行の高さ
                // AllLineDisp shows every item whatever DropDownLines says, e.g. LineHight 21 × 12
                // items = 252 px, so no scroll bar is needed.
                ctmVScrollBar.Visible = false;
            }
            else if (m_CtmComboBox.DropDownLines >= m_CtmComboBox.ListItem.Count)
            {
                // 該当行に合わせる
                this.Height = m_CtmComboBox.LineHight * m_CtmComboBox.ListItem.Count; // リスト数　* 行の高さ
                ctmVScrollBar.Visible = false;
            }
            else
            {
                // リスト数に合わせる
                this.Height = m_CtmComboBox.LineHight * m_CtmComboBox.DropDownLines;
                // Only here do the items outnumber DropDownLines. For example, 8 lines × 21 = 168
                // px tall for 12 items, with scrolling through ctmVScrollBar.
                ctmVScrollBar.Visible = true;
            }
            // リストの横幅を調整する
            this.Width = m_CtmComboBox.Width - 1;
            // リスト表示位置の調整（画面の幅からはみ出さないように）
            if (this.bChild)
            {
                // Uses the working area of the screen that holds the list's top-left corner. If
                // the child's right edge passes it, the child is placed left of the parent:
                // ParentLeft 1000 with Width 200 gives Left 800.
                Screen sc = Screen.FromPoint(this.DesktopBounds.Location);
                int intDisplayRight = (sc.WorkingArea.X + sc.WorkingArea.Width);
                if (intDisplayRight < this.Right)
                {
                    this.Left = this.ParentLeft - this.Width;
                }
            }
            //　色を設定する
            grdList.Font = m_CtmComboBox.LineFont;
            // The template height must match LineHight, because the form height above was computed
            // as LineHight × rows and the rows are added after this.
            grdList.RowTemplate.Height = m_CtmComboBox.LineHight;
            grdList.RowTemplate.MinimumHeight = m_CtmComboBox.LineHight;
            foreach (String item in m_CtmComboBox.ListItem)
            {
                // Each item becomes a one-cell row in the "name" column. The foreach casts every
                // ListItem entry to String.
                grdList.Rows.Add(new Object[] { item });
            }
            //　スクロールバー値設定
            if (ctmVScrollBar.Visible == true)
            {
                ctmVScrollBar.Height = this.Height;

                ctmVScrollBar.iMinimum = 0;
                // The scroll range is in pixels, e.g. 12 rows × 21 = 252, with a small change of
                // one pixel. This branch runs only when item count > DropDownLines, so row 0
                // exists whenever DropDownLines is not negative.
                ctmVScrollBar.iMaximum = grdList.Rows.Count * grdList.Rows[0].Height;
                ctmVScrollBar.iSmallChange = 1;
                vscrollBackPanel.Visible = true;
                // A 3-pixel strip placed just left of the scroll bar and running the full height,
                // painted in the unselected row colour.
                vscrollBackPanel.Location = new System.Drawing.Point(ctmVScrollBar.Location.X - 3, ctmVScrollBar.Location.Y);
                vscrollBackPanel.Height = Height;
                vscrollBackPanel.BackColor = this.noSelectColor;
                vscrollBackPanel.Width = 3;
            }
            else
            {
                vscrollBackPanel.Visible = false;
            }


            for (int i = 0; i < grdList.Rows.Count; i++)
            {
                // Matching is by display text, and the first equal item wins.
                if (grdList.Rows[i].Cells["name"].Value.ToString() == m_CtmComboBox.SelectedText)
                {
                    grdList.Rows[i].Selected = true;
                    // The view is then aligned to a page boundary of DropDownLines rows. With
                    // DropDownLines 8 and match i = 11, the first shown row is (11/8)*8 = 8, and
                    // the scroll bar value is 8 × 21 = 168.
                    grdList.CurrentCell = grdList[0, i];
                    //最初の行を整列する
                    grdList.FirstDisplayedScrollingRowIndex = (i / m_CtmComboBox.DropDownLines) * m_CtmComboBox.DropDownLines;
                    if (ctmVScrollBar.Visible)
                    {
                        ctmVScrollBar.iValue = grdList.FirstDisplayedScrollingRowIndex * grdList.Rows[0].Height;
                    }
                    break;
                }
            }
            if (this.bChild)
            {
                for (int i = 0; i < grdList.Rows.Count; i++)
                {
                    // Child rows get 20 px of left padding, so the text clears the check mark
                    // drawn at X+5.
                    grdList.Rows[i].DefaultCellStyle.Padding = new Padding(20, 0, 0, 0);
                }
            }
        }
        /// <summary>
        /// リストの非アクティブイベント
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void CtmComboBoxList_Deactivate(object sender, EventArgs e)
        {
            // Showing the child takes activation from the parent, so the parent must not close
            // itself while the child is open.
            if (bChildVisible)
            {
                return;
            }
            if (this.bChild)
            {
                // A child that loses activation records that as a cancellation.
                this.bCancel = true;
            }
            if (!m_CloseFlag)
            {
                // Closes only when the list has not already started its own close.
                this.bParentClose = true;
                this.Close();
            }
        }
        /// <summary>
        /// グリッドのCellMouseイベント
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">DataGridViewCellMouseEventArgs</param>
        private void grdList_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Selecting a row and setting CurrentCell can scroll the grid, so the first displayed
            // row is saved and restored to stop hovering from scrolling. If no row is displayed
            // (index -1), 0 is used. Setting CurrentCell also raises CurrentCellChanged, so
            // hovering over the nChildKey row opens the child.
            int index = 0;
            if (grdList.FirstDisplayedScrollingRowIndex >= 0)
            {
                index = grdList.FirstDisplayedScrollingRowIndex;
            }
            if (e.RowIndex >= 0)
            {
                grdList.Rows[e.RowIndex].Selected = true;
                grdList.CurrentCell = grdList[0, e.RowIndex];
                grdList.FirstDisplayedScrollingRowIndex = index;
            }
        }
        /// <summary>
        /// グリッドのCellClickイベント
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">DataGridViewCellEventArgs</param>
        private void grdList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                // Clicks on rows in NotSelectedCmbList and on the child-header row are ignored.
                if (m_CtmComboBox.NotSelectedCmbList.Contains(e.RowIndex))
                {
                    return;
                }
                if (e.RowIndex == m_CtmComboBox.nChildKey)
                {
                    return;
                }
                if (this.bChild)
                {
                    this.bParentClose = true;
                }
                m_CtmComboBox.strKeyName = "";
                if (m_CtmComboBox.comboBoxListChild != null)
                {
                    // While a child is open, this list only closes the child and does not write
                    // SelectedText to the owner.
                    m_CtmComboBox.comboBoxListChild.Close();
                }
                else
                {
                    m_CtmComboBox.SelectedText = grdList.Rows[e.RowIndex].Cells["name"].Value.ToString();
                }
                // Set before Close, so the Deactivate raised while closing does not close again or
                // set bParentClose.
                m_CloseFlag = true;
                this.Close();
            }
        }
        /// <summary>
        /// グリッドのCellPaintingイベント
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">DataGridViewCellPaintingEventArgs</param>
        private void grdList_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            Color styleColor = Color.Empty;
            // Header painting (row index -1) is left to the grid.
            if (e.RowIndex < 0)
            {
                return;
            }
            // Custom drawing applies only when the background is among the parts being painted.
            // Otherwise the grid paints the cell itself.
            if ((e.PaintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
            {
                //背景を描画する
                if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                {
                    // 選択中
                    // 背景色を描画
                    e.Graphics.FillRectangle(new SolidBrush(selectedColor), e.CellBounds);

                    e.Graphics.DrawLine(this.penSelectUpperLeft, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width - 1, e.CellBounds.Y);
                    e.Graphics.DrawLine(this.penSelectUpperLeft, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.X, e.CellBounds.Y + e.CellBounds.Height - 1);
                    e.Graphics.DrawLine(this.penSelectLowerRight, e.CellBounds.Width - 1, e.CellBounds.Y + 1, e.CellBounds.Width - 1, e.CellBounds.Y + e.CellBounds.Height);
                    e.Graphics.DrawLine(this.penSelectLowerRight, e.CellBounds.X + 1, e.CellBounds.Y + e.CellBounds.Height - 1, e.CellBounds.Width - 1, e.CellBounds.Y + e.CellBounds.Height - 1);
                    styleColor = Color.Black;
                    // 子リストを持つ行の矢印
                    if (e.RowIndex == m_CtmComboBox.nChildKey)
                    {
                        // The arrow is drawn 5 px in from the cell's right edge and 5 px below its
                        // top.
                        Image img = Resources.rightArrow_rollover;
                        e.Graphics.DrawImage(img, e.CellBounds.X + e.CellBounds.Width - img.Width + (-5), e.CellBounds.Y + 5);
                    }
                    //子リストの選択中チェック
                    if (bChild)
                    {
                        // For a child list, m_CtmComboBox is owner.comboBoxChild, so the check
                        // mark follows that combo box's SelectedIndex.
                        if (e.RowIndex == m_CtmComboBox.SelectedIndex)
                        {
                            Image img = Resources.Check_for_DropDown_Rollover;
                            e.Graphics.DrawImage(img, e.CellBounds.X + 5, e.CellBounds.Y + 5);
                        }
                    }
                }
                else
                {
                    // 未選択
                    // 背景色を描画
                    e.Graphics.FillRectangle(new SolidBrush(noSelectColor), e.CellBounds);

                    e.Graphics.DrawLine(this.penNoSelectUpperLeft, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width - 1, e.CellBounds.Y);
                    e.Graphics.DrawLine(this.penNoSelectUpperLeft, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.X, e.CellBounds.Y + e.CellBounds.Height - 1);
                    e.Graphics.DrawLine(this.penNoSelectLowerRight, e.CellBounds.Width - 1, e.CellBounds.Y + 1, e.CellBounds.Width - 1, e.CellBounds.Y + e.CellBounds.Height);
                    e.Graphics.DrawLine(this.penNoSelectLowerRight, e.CellBounds.X + 1, e.CellBounds.Y + e.CellBounds.Height - 1, e.CellBounds.Width - 1, e.CellBounds.Y + e.CellBounds.Height - 1);
                    styleColor = Color.WhiteSmoke;

                    // 子リストを持つ行の矢印
                    if (e.RowIndex == m_CtmComboBox.nChildKey)
                    {
                        Image img = Resources.rightArrow;
                        e.Graphics.DrawImage(img, e.CellBounds.X + e.CellBounds.Width - img.Width + (-5), e.CellBounds.Y + 5);
                    }
                    //子リストの選択中チェック
                    if (bChild)
                    {
                        if (e.RowIndex == m_CtmComboBox.SelectedIndex)
                        {
                            Image img = Resources.Check_for_DropDown;
                            e.Graphics.DrawImage(img, e.CellBounds.X + 5, e.CellBounds.Y + 5);
                        }
                    }
                }
                // Rows that cannot be selected are painted over whatever was drawn above, even
                // when selected, and their row style's text colour is set to black.
                if (m_CtmComboBox.NotSelectedCmbList.Contains(e.RowIndex))
                {
                    // 背景色を描画
                    e.Graphics.FillRectangle(new SolidBrush(notSelectBgColor), e.CellBounds);

                    e.Graphics.DrawLine(this.penNotSelectRect, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width - 1, e.CellBounds.Y);
                    e.Graphics.DrawLine(this.penNotSelectRect, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.X, e.CellBounds.Y + e.CellBounds.Height - 1);
                    e.Graphics.DrawLine(this.penNotSelectRect, e.CellBounds.Width - 1, e.CellBounds.Y + 1, e.CellBounds.Width - 1, e.CellBounds.Y + e.CellBounds.Height);
                    e.Graphics.DrawLine(this.penNotSelectRect, e.CellBounds.X + 1, e.CellBounds.Y + e.CellBounds.Height - 1, e.CellBounds.Width - 1, e.CellBounds.Y + e.CellBounds.Height - 1);
                    this.grdList.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.Black;
                }
                // The background bit is removed so e.Paint draws only the content and the other
                // parts over the custom background. Handled stops the grid's default painting from
                // covering it.
                DataGridViewPaintParts parts = e.PaintParts & ~DataGridViewPaintParts.Background;
                // 背景以外
                e.Paint(e.ClipBounds, parts);
                e.Handled = true;
            }
        }
        /// <summary>
        /// グリッドのCurrentCellChangedイベント
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void grdList_CurrentCellChanged(object sender, EventArgs e)
        {
            // Mono raises this inside Rows.Add, before the new row's value is set: nothing to follow yet.
            if (grdList.CurrentCell.Value == null) return;
            // Keeps the scroll bar in step with the current row in pixels, e.g. row 5 × 21 = 105.
            this.ctmVScrollBar.iValue = grdList.CurrentCell.RowIndex * grdList.Rows[0].Height;
            if (grdList.CurrentCell.RowIndex == m_CtmComboBox.nChildKey)
            {
                // Set before Show, so the Deactivate raised on this list when the child activates
                // is ignored.
                bChildVisible = true;
                m_CtmComboBox.comboBoxListChild = new CtmComboBoxList(m_CtmComboBox.comboBoxChild);
                m_CtmComboBox.comboBoxListChild.Closed += new EventHandler(m_CtmComboBox.comboBoxListChild_Closed);
                // The child's bottom edge lines up with this list's bottom. With Bottom 500 and 4
                // child items × 21, Top becomes 416. Row height is taken from this list's grid.
                m_CtmComboBox.comboBoxListChild.Top = this.Bottom - (m_CtmComboBox.comboBoxChild.Items.Count) * grdList.Rows[0].Height;
                // The child opens to the right, and its own Load may flip it to the left using
                // ParentLeft.
                m_CtmComboBox.comboBoxListChild.Left = this.Right;
                m_CtmComboBox.comboBoxListChild.Width = this.Width; ;
                m_CtmComboBox.comboBoxListChild.bChild = true;
                m_CtmComboBox.comboBoxListChild.ParentLeft = this.Left;
                m_CtmComboBox.comboBoxListChild.Show();
                strSelectedText = grdList.Rows[grdList.CurrentCell.RowIndex].Cells["name"].Value.ToString();
            }
            else
            {
                // Moving off the header row closes any open child. CloseFlag stops the child's
                // Deactivate from marking bParentClose.
                if (m_CtmComboBox.comboBoxListChild != null)
                {
                    this.strSelectedText = String.Empty;
                    bChildVisible = false;
                    m_CtmComboBox.comboBoxListChild.CloseFlag = true;
                    m_CtmComboBox.comboBoxListChild.Close();
                }
            }
        }
        /// <summary>
        /// Enterキーのイベント
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">System.Windows.Forms.KeyEventArgs</param>
        private void grdList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            //Enter Key
            if (e.KeyCode == Keys.Return)
            {
                // Enter on the child-header row does nothing.
                if (grdList.CurrentCell.RowIndex == m_CtmComboBox.nChildKey)
                {
                    return;
                }
                if (this.bChild)
                {
                    this.bParentClose = true;
                }
                m_CtmComboBox.strKeyName = "";
                // As in CellClick, an open child is closed instead of writing this list's text to
                // the owner.
                if (m_CtmComboBox.comboBoxListChild != null)
                {
                    m_CtmComboBox.comboBoxListChild.Close();
                }
                else
                {
                    m_CtmComboBox.SelectedText = grdList.Rows[grdList.CurrentCell.RowIndex].Cells["name"].Value.ToString();
                }
                m_CloseFlag = true;
                this.Close();
            }
            //Space Key
            else if (e.KeyCode == Keys.Space)
            {
                if (this.bChild)
                {
                    // Space ends the list without a selection. A child also marks a cancellation
                    // and a parent close.
                    this.bCancel = true;
                    this.bParentClose = true;
                }
                if (m_CtmComboBox.comboBoxListChild != null)
                {
                    this.strSelectedText = String.Empty;
                    m_CtmComboBox.comboBoxListChild.Close();
                }
                this.Close();
            }
            else if (this.bChild && e.KeyCode == Keys.Left)
            {
                // Left in a child closes only that child, leaving the parent open.
                this.Close();
            }
        }
        /// <summary>
        /// スクロールバーのValueChangedイベント
        /// </summary>
        /// <param name="sender">CtmVScrollBar</param>
        private void ctmVScrollBar_ValueChanged(CtmVScrollBar sender)
        {
            if (grdList.Rows.Count > 0)
            {
                // Converts the pixel value back to a row index, rounded to the nearest row: 100 /
                // 21 = 4.76 gives row 5. Indexes past the last row are ignored.
                int index = (int)System.Math.Round((float)ctmVScrollBar.iValue / (float)grdList.Rows[0].Height);
                if (index >= grdList.Rows.Count)
                {
                    return;
                }
                grdList.FirstDisplayedScrollingRowIndex = index;
            }
        }
        #endregion イベント

        #region IDisposable メンバ
        /// <summary>
        /// IDisposableの処理
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows フォーム デザイナ 生成のコード
        #region プロパティ(動的生成)
        #endregion 動的生成

        #region InitializeComponent
        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grdList = new System.Windows.Forms.DataGridView();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.name});
            this.grdList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdList.GridColor = System.Drawing.Color.Gray;
            this.grdList.Location = new System.Drawing.Point(0, 0);
            this.grdList.MultiSelect = false;
            this.grdList.Name = "grdList";
            this.grdList.ReadOnly = true;
            this.grdList.RowHeadersVisible = false;
            this.grdList.RowTemplate.Height = 21;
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
            this.name.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Gray;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.LightGray;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.name.DefaultCellStyle = dataGridViewCellStyle1;
            this.name.HeaderText = "name";
            this.name.Name = "name";
            this.name.ReadOnly = true;
            this.name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ctmVScrollBar
            // 
            this.ctmVScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.ctmVScrollBar.iLargeChange = 2;
            this.ctmVScrollBar.Location = new System.Drawing.Point(267, 0);
            this.ctmVScrollBar.MinimumSize = new System.Drawing.Size(13, 40);
            this.ctmVScrollBar.Name = "ctmVScrollBar";
            this.ctmVScrollBar.Size = new System.Drawing.Size(14, 262);
            this.ctmVScrollBar.TabIndex = 1;
            this.ctmVScrollBar.ChangeValue += new LanveNor.Ui.Control.CtmVScrollBar.ChangeValueHandler(this.ctmVScrollBar_ValueChanged);
            // 
            // CtmComboBoxList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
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
            // 
            //vscrollBackPanel
            // 
            vscrollBackPanel.BackColor = SystemColors.ControlDarkDark;
            vscrollBackPanel.ForeColor = SystemColors.ControlDarkDark;
            vscrollBackPanel.Location = new System.Drawing.Point(267-8, 0);
            vscrollBackPanel.Name = "vscrollBackPanel";
            vscrollBackPanel.Size = new System.Drawing.Size(14, 262);
            vscrollBackPanel.TabIndex = 13;

        }
        #endregion

        #region フィールド変数

        /// <summary>
        /// 親コンポーネント
        /// </summary>
        ///<value>Container</value>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The single-column list grid. Its column is named "name", which the Cells["name"] lookups
        /// depend on.
        /// </summary>
        private DataGridView grdList;
        private DataGridViewTextBoxColumn name;
        /// <summary>
        /// An external scroll bar used instead of the grid's own, driven in pixel units through
        /// ChangeValue and iValue.
        /// </summary>
        private CtmVScrollBar ctmVScrollBar;
        /// <summary>
        /// The thin strip beside the scroll bar. It is shown only when the scroll bar is.
        /// </summary>
        private Panel vscrollBackPanel;

        #endregion フィールド変数
        #endregion Windows フォーム デザイナ で生成されたコード
    }
}
