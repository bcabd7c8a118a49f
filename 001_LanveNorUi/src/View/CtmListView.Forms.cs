/*
 * Keeps the list state where the rest of the code reads it. Items live in the owner-linked item
 * collection, and selection is a flag on each item that the selected collection only filters.
 * Focus and the Shift anchor are item references that count only while the item still belongs to
 * this list, and thumbnails are stored inside the items. Layout is computed on demand from the
 * renderer's item size, the window mode and the scroll positions, so GetItemBounds drives
 * painting, hit testing, scrolling and the reader's visible-first order. Refresh resizes the
 * scroll bars, wakes the thumbnail reader and repaints unless suspended. Mouse and key input both
 * end in clickSelect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;

namespace LanveNor.Ui.View
{
    /// <summary>
    /// The thumbnail list of the Windows Forms windows (browse window, multi-frame editor): items,
    /// selection, keyboard and mouse navigation, layout in a grid (WindowMode 0) or in one row
    /// (WindowMode 2: X3I frames with check boxes, 3: film strip under the preview), and a
    /// thumbnail cache filled by a background thread. The logic follows the iPad CtmListView
    /// (CtmListView.cs); drawing goes through a CtmListViewRenderer.
    /// </summary>
    public class CtmListView : System.Windows.Forms.Control
    {
        #region Events

        /// <summary>
        /// Raised on mouse up over an item outside its label and rating areas, after mouse down has
        /// already updated the selection; a check-box hit still raises it.
        /// </summary>
        public event ItemClickEventHandler ItemClick;
        /// <summary>
        /// Raised on a double click over an item unless the click hit the check box.
        /// </summary>
        public event ItemDoubleClickEventHandler ItemDoubleClick;
        /// <summary>
        /// Label and rating events are raised on left mouse down outside WindowMode 2, instead of
        /// changing the selection.
        /// </summary>
        public event ItemLabelClickEventHandler ItemLabelMouseClick;
        public event ItemRateClickEventHandler ItemRateMouseClick;
        /// <summary>
        /// Raised after mouse down has flipped the item's Checked, and only while
        /// AllowCheckBoxClick is set.
        /// </summary>
        public event ItemCheckBoxClickEventHandler ItemCheckBoxClick;
        /// <summary>
        /// Raised through OnSelectionChangedInternal; SelectAll and clickSelect raise it even when
        /// the set of selected items did not change.
        /// </summary>
        public event EventHandler SelectionChanged;

        #endregion

        #region Fields

        private readonly CtmListViewItemCollection mItems;
        /// <summary>
        /// Holds no items of its own; it filters mItems by each item's SelectedInternal.
        /// </summary>
        private readonly CtmListViewSelectedItemCollection mSelectedItems;
        /// <summary>
        /// Remove and Clear of the item collection also take the dropped items out of this list.
        /// </summary>
        private List<CtmListViewItem> m_SafeItems = new List<CtmListViewItem>();
        private CtmListViewRenderer mRenderer;
        /// <summary>
        /// Default 96x96; with the default renderer this gives cells of 108x124, margin included.
        /// </summary>
        private Size mThumbnailSize = new Size(96, 96);
        private int mWindowMode;
        /// <summary>
        /// Drawn only while DispSelFrame is on.
        /// </summary>
        private int mOtherFocusIndex = -1;
        private bool mDispSelFrame;
        /// <summary>
        /// Number of SuspendLayout calls not yet resumed. While it is above 0, Refresh and OnResize
        /// do nothing and OnPaint draws only the background.
        /// </summary>
        private int mSuspendCount;
        /// <summary>
        /// Start of a Shift range. Plain and Control clicks and SelectAnyItem set it, and Shift
        /// clicks keep it, so each Shift click selects from the same item.
        /// </summary>
        private CtmListViewItem mShiftAnchor;
        private readonly CtmListViewCacheThumbnail thumbnailCache;

        /// <summary>
        /// Set while the scroll buttons of the film strip are hidden by the window's own layout
        /// (the film strip sizes the list to one row).
        /// </summary>
        public bool m_bScrollBtnStint = false;

        #endregion

        public CtmListView()
        {
            // UserPaint with AllPaintingInWmPaint and double buffering puts all drawing in OnPaint
            // without flicker. Selectable lets the list take focus, so it receives the navigation
            // keys.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable |
                     ControlStyles.SupportsTransparentBackColor, true);
            mItems = new CtmListViewItemCollection(this);
            mSelectedItems = new CtmListViewSelectedItemCollection(this);
            Colors = new CtmListViewColor();
            // The renderer reads ThumbnailSize and WindowMode through its CtmListView, so it is
            // linked before anything measures an item.
            mRenderer = new CtmListViewRenderers.DefaultRenderer();
            mRenderer.CtmListView = this;
            MultiSelect = true;

            // Both bars exist from the start, and updateScrollBars shows only the one for the
            // current mode. A value change repaints because GetItemBounds subtracts the bar's
            // value.
            VScrollBar = new VScrollBar { Dock = DockStyle.Right, Visible = true };
            HScrollBar = new HScrollBar { Dock = DockStyle.Bottom, Visible = false };
            VScrollBar.ValueChanged += (s, e) => Invalidate();
            HScrollBar.ValueChanged += (s, e) => Invalidate();
            Controls.Add(VScrollBar);
            Controls.Add(HScrollBar);

            // The reader thread is started by the first Request, not here.
            thumbnailCache = new CtmListViewCacheThumbnail(this);
        }

        #region Properties

        public CtmListViewItemCollection Items { get { return mItems; } }

        public CtmListViewSelectedItemCollection SelectedItems { get { return mSelectedItems; } }

        /// <summary>Items whose full image fits in memory (the preload list), built by CreateSafeItems.</summary>
        public List<CtmListViewItem> SafeItems
        {
            get { return m_SafeItems; }
            set { m_SafeItems = value; }
        }

        public CtmListViewColor Colors { get; set; }

        public VScrollBar VScrollBar { get; private set; }
        public HScrollBar HScrollBar { get; private set; }

        public bool MultiSelect { get; set; }
        public bool AllowDrag { get; set; }
        public bool AllowCheckBoxClick { get; set; }
        public bool ShowCheckBoxes { get; set; }
        public ContentAlignment CheckBoxAlignment { get; set; }
        public BorderStyle BorderStyle { get; set; }
        public Font ColumnHeaderFont { get; set; }
        public Font GroupHeaderFont { get; set; }
        public string PersistentCacheFile { get; set; }
        public long PersistentCacheSize { get; set; }
        public long TotalItemSize { get; set; }

        /// <summary>Folder the items were read from.</summary>
        public string FolderPath { get; set; }

        public int ThumnailMinSize { get { return 10; } }
        public int ThumnailMaxSize { get { return 210; } }
        public int ThumnailStepSize { get { return 10; } }

        /// <summary>Height of the rating and label strip under a large thumbnail.</summary>
        public int RateLabelHeight { get { return 25; } }

        /// <summary>Stops reading monochrome thumbnails (while the window is busy).</summary>
        public bool PauseBWThunailCashe
        {
            get { return thumbnailCache.PauseMono; }
            // Turning the pause off wakes the reader, so monochrome items skipped during the pause
            // are read.
            set { thumbnailCache.PauseMono = value; if (!value) thumbnailCache.Request(); }
        }

        public Size ThumbnailSize
        {
            get { return mThumbnailSize; }
            set
            {
                // Setting the same size does nothing, so no thumbnails are dropped.
                if (mThumbnailSize == value) return;
                mThumbnailSize = value;
                // Drops every stored thumbnail so all are read again. Refresh then resizes the
                // scroll bars for the new cell size and wakes the reader.
                thumbnailCache.Rebuild();
                Refresh();
            }
        }

        /// <summary>0: grid, 2: X3I frames in one row with check boxes, 3: film strip in one row.</summary>
        public int WindowMode
        {
            get { return mWindowMode; }
            // There is no equality check: each set lays the list out again, and moving between
            // grid and row modes swaps the visible scroll bar.
            set { mWindowMode = value; Refresh(); }
        }

        /// <summary>Index of the second image of the comparison view, -1 when none.</summary>
        public int OtherFocusIndex
        {
            get { return mOtherFocusIndex; }
            set { mOtherFocusIndex = value; Invalidate(); }
        }

        /// <summary>The comparison view is on: the two compared items get frames.</summary>
        public bool DispSelFrame
        {
            get { return mDispSelFrame; }
            set { mDispSelFrame = value; Invalidate(); }
        }

        private bool isHorizontal { get { return mWindowMode == 2 || mWindowMode == 3; } }

        private ScrollBar activeScrollBar { get { return isHorizontal ? (ScrollBar)HScrollBar : VScrollBar; } }

        /// <summary>Scroll position of the list (vertical in the grid, horizontal in one row).</summary>
        public int iScrollValue
        {
            get { return activeScrollBar.Value; }
            set
            {
                ScrollBar bar = activeScrollBar;
                // The highest value that still shows a full page. Example: 1000 pixels of content
                // with a 300-pixel page gives Maximum 999 and LargeChange 300, so values are
                // clamped to 0-700.
                int max = Math.Max(bar.Minimum, bar.Maximum - bar.LargeChange + 1);
                bar.Value = Math.Max(bar.Minimum, Math.Min(max, value));
            }
        }

        #endregion

        #region Layout

        private Size itemSize
        {
            get
            {
                // Cell size is the renderer's item size plus its margin; GetItemBounds splits the
                // margin evenly on both sides.
                Size s = mRenderer.MeasureItem();
                Size m = mRenderer.MeasureItemMargin();
                return new Size(s.Width + m.Width, s.Height + m.Height);
            }
        }

        private Rectangle itemArea
        {
            get
            {
                Rectangle r = ClientRectangle;
                // The item area leaves out whichever scroll bar is visible, so items never lie
                // under it.
                if (VScrollBar.Visible) r.Width -= VScrollBar.Width;
                if (HScrollBar.Visible) r.Height -= HScrollBar.Height;
                return r;
            }
        }

        private int columns
        {
            get
            {
                // In one row every item gets its own column, so every row index is 0 and only the
                // horizontal offset matters.
                if (isHorizontal) return Math.Max(1, mItems.Count);
                // In the grid, the count of whole cells that fit across. Example: 500 pixels wide
                // with 108-pixel cells gives 4 columns; a narrower area still gets 1.
                return Math.Max(1, itemArea.Width / Math.Max(1, itemSize.Width));
            }
        }

        /// <summary>Bounds of item index in client coordinates (scroll applied).</summary>
        internal Rectangle GetItemBounds(int index)
        {
            Size s = itemSize;
            // Example with 4 columns and 108x124 cells: index 5 is column 1, row 1. Its cell is at
            // (108, 124 - scroll), and after the 2-pixel half margins the item bounds are (110,
            // 126 - scroll, 104, 120).
            int col = index % columns;
            int row = index / columns;
            int x = col * s.Width - (isHorizontal ? HScrollBar.Value : 0);
            int y = row * s.Height - (isHorizontal ? 0 : VScrollBar.Value);
            Size m = mRenderer.MeasureItemMargin();
            return new Rectangle(x + m.Width / 2, y + m.Height / 2, s.Width - m.Width, s.Height - m.Height);
        }

        private void updateScrollBars()
        {
            Size s = itemSize;
            Rectangle area = itemArea;
            if (isHorizontal)
            {
                HScrollBar.Visible = true;
                VScrollBar.Visible = false;
                // The row is as wide as all cells placed side by side.
                int total = mItems.Count * s.Width;
                setBar(HScrollBar, total, Math.Max(1, area.Width), s.Width);
            }
            else
            {
                VScrollBar.Visible = true;
                HScrollBar.Visible = false;
                // Rows are rounded up: 9 items in 4 columns need 3 rows.
                int rows = (mItems.Count + columns - 1) / columns;
                setBar(VScrollBar, rows * s.Height, Math.Max(1, area.Height), s.Height);
            }
        }

        private static void setBar(ScrollBar bar, int total, int page, int step)
        {
            bar.Minimum = 0;
            // Example: 3 rows of 124 pixels in a 300-pixel page give Maximum 371, LargeChange 300
            // and a highest value of 72. When everything fits, the bar is disabled and LargeChange
            // equals the total, so the highest value is 0.
            bar.Maximum = Math.Max(0, total - 1);
            bar.LargeChange = Math.Max(1, Math.Min(page, Math.Max(1, total)));
            bar.SmallChange = Math.Max(1, step);
            bar.Enabled = total > page;
            int max = Math.Max(0, bar.Maximum - bar.LargeChange + 1);
            // Pulls the position back when the content has shrunk, so no space is shown past the
            // last item.
            if (bar.Value > max) bar.Value = max;
        }

        /// <summary>Stops layout and drawing of the list while items are changed.</summary>
        public new void SuspendLayout()
        {
            // Counted so that ResumeLayout knows how many base resumes are owed.
            mSuspendCount++;
            base.SuspendLayout();
        }

        /// <summary>
        /// Starts layout and drawing again, however often the list was suspended (the windows
        /// suspend it again when a folder is left before the next one is read), and redraws it.
        /// </summary>
        public new void ResumeLayout()
        {
            // Unwinds every outstanding suspend in one call, each without its own layout pass; one
            // PerformLayout and one Refresh follow.
            while (mSuspendCount > 0)
            {
                mSuspendCount--;
                base.ResumeLayout(false);
            }
            base.PerformLayout();
            Refresh();
        }

        public override void Refresh()
        {
            // While suspended, the scroll bars, the reader and painting are all left alone;
            // ResumeLayout refreshes once at the end.
            if (mSuspendCount > 0) return;
            // A call from another thread is queued to the UI thread with BeginInvoke and returns
            // before the refresh runs.
            if (IsHandleCreated && InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(Refresh));
                return;
            }
            // Scroll bars are updated first, so the reader's visible-first order and the paint
            // below use the current geometry.
            updateScrollBars();
            thumbnailCache.Request();
            base.Refresh();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // A resize changes the column count and the page size, so the bars and the reader
            // order are updated unless suspended; ResizeRedraw repaints.
            if (mSuspendCount == 0)
            {
                updateScrollBars();
                thumbnailCache.Request();
            }
        }

        /// <summary>
        /// Scrolls so that item itemIndex is fully shown. Returns false for an index outside the list.
        /// </summary>
        public bool EnsureVisible(int itemIndex, bool arrow = false)
        {
            if (itemIndex < 0 || itemIndex >= mItems.Count) return false;
            // Brings the bars up to date first, so the bounds match the current item count and
            // area.
            updateScrollBars();
            Rectangle b = GetItemBounds(itemIndex);
            Rectangle area = itemArea;
            Size s = itemSize;
            if (isHorizontal)
            {
                // Scrolls so the whole cell, margin included, starts at the area's edge. Example:
                // with 108-pixel cells, item bounds left -50 and offset 300, the new offset is 300
                // - 50 - 2 = 248, after which the bounds left is 2. The right branch aligns the
                // cell's right edge in the same way.
                if (b.Left < area.Left) iScrollValue = HScrollBar.Value + b.Left - area.Left - (s.Width - b.Width) / 2;
                else if (b.Right > area.Right) iScrollValue = HScrollBar.Value + b.Right - area.Right + (s.Width - b.Width) / 2;
            }
            else
            {
                // Follows the same rule vertically in the grid; an item that is already fully
                // shown leaves the offset unchanged.
                if (b.Top < area.Top) iScrollValue = VScrollBar.Value + b.Top - area.Top - (s.Height - b.Height) / 2;
                else if (b.Bottom > area.Bottom) iScrollValue = VScrollBar.Value + b.Bottom - area.Bottom + (s.Height - b.Height) / 2;
            }
            return true;
        }

        /// <summary>
        /// A call with one argument binds here rather than to the overload with the optional
        /// parameter.
        /// </summary>
        public bool EnsureVisible(int itemIndex)
        {
            return EnsureVisible(itemIndex, false);
        }

        /// <summary>Scrolls the focused (else the first selected) item into view.</summary>
        public void TopItemVisible()
        {
            // FocusedItem is null when the focused item has left the list, so the first selected
            // item is used instead.
            CtmListViewItem item = mItems.FocusedItem ?? (mSelectedItems.Count > 0 ? mSelectedItems[0] : null);
            if (item != null) EnsureVisible(item.Index);
        }

        /// <summary>Indexes of the items inside the visible area.</summary>
        internal IEnumerable<int> VisibleIndexes()
        {
            // Lazy: bounds are computed as the caller enumerates, from the scroll state at that
            // moment.
            Rectangle area = itemArea;
            for (int i = 0; i < mItems.Count; i++)
            {
                Rectangle b = GetItemBounds(i);
                // Items are laid out in index order, so the first item wholly past the right edge
                // (row) or bottom edge (grid) ends the walk. Items before the area are still
                // checked one by one.
                if (b.IntersectsWith(area)) yield return i;
                else if (isHorizontal ? b.Left > area.Right : b.Top > area.Bottom) yield break;
            }
        }

        #endregion

        #region Items and selection

        public void SetRenderer(CtmListViewRenderer renderer)
        {
            // A null renderer is ignored. A new renderer is linked, and Refresh measures the cells
            // again with it.
            if (renderer == null) return;
            mRenderer = renderer;
            mRenderer.CtmListView = this;
            Refresh();
        }

        /// <summary>Empties the list.</summary>
        public void ClearListItems()
        {
            // The item collection's Clear also resets focus and scroll, and raises
            // SelectionChanged when anything was selected.
            mItems.Clear();
            m_SafeItems.Clear();
        }

        public void ClearThumbnailCache()
        {
            // Keeps the stored thumbnails but forgets failed reads, and causes any read in
            // progress to be thrown away.
            thumbnailCache.Clear();
        }

        /// <summary>Reads every thumbnail again (after states or files changed).</summary>
        public void thumbnailCacheRebuild()
        {
            thumbnailCache.Rebuild();
            Refresh();
        }

        /// <summary>True when no thumbnail is waiting to be read.</summary>
        public bool isThumbnailCacheComp()
        {
            // Items skipped while monochrome reading is paused do not count as waiting.
            return thumbnailCache.IsIdle;
        }

        /// <summary>
        /// Rebuilds SafeItems from Items: raw files (FOVb), movies (FOVi, AVI), DNG and the
        /// maker's JPEG always; any other image when its decoded size (3 bytes a pixel, twice for
        /// 16-bit data) fits the limit of the process size.
        /// </summary>
        public void CreateSafeItems()
        {
            m_SafeItems.Clear();
            for (int i = 0; i < mItems.Count; i++)
            {
                ImageFileInfo info = mItems[i].imageFileInfoItem.imageFileInfo;
                if (info == null) continue;
                if ((info.FileType == EmFileType.JPEG && info.IsDortanexImage) ||
                    info.FileType == EmFileType.FOVb ||
                    info.FileType == EmFileType.FOVi ||
                    info.FileType == EmFileType.AVI ||
                    info.FileType == EmFileType.DNG)
                {
                    m_SafeItems.Add(mItems[i]);
                }
                else
                {
                    Size size = FileIOUtility.GetImageSize(info);
                    // Example: 8000x6000 gives 144,000,000, which is within either limit. With
                    // 16-bit samples it doubles to 288,000,000 and the item is left out.
                    long imageSize = (long)size.Width * size.Height * 3;
                    ushort imageDataBits = 0;
                    // Only a value of exactly 16 doubles the size; any other value counts as 8-bit
                    // data.
                    info.getTagValue(EmTagID.TAG_BITSPERSAMPLE, ref imageDataBits);
                    if (imageDataBits == 16)
                    {
                        imageSize *= 2;
                    }
                    // A 32-bit process (4-byte pointers) gets the lower limit.
                    long limit = (IntPtr.Size == 4) ? 180000000L : 192000000L;
                    if (imageSize <= limit)
                    {
                        m_SafeItems.Add(mItems[i]);
                    }
                }
            }
        }

        public void SelectAll()
        {
            // Does nothing without MultiSelect. Otherwise SelectionChanged is raised even when all
            // items were already selected.
            if (!MultiSelect) return;
            foreach (CtmListViewItem item in mItems) item.SelectedInternal = true;
            OnSelectionChangedInternal();
            Refresh();
        }

        public void ClearSelection()
        {
            // Raises SelectionChanged only when at least one item was selected.
            mSelectedItems.Clear();
        }

        public void InvertSelection()
        {
            // Flips every item regardless of MultiSelect; focus and anchor stay as they were.
            foreach (CtmListViewItem item in mItems) item.SelectedInternal = !item.SelectedInternal;
            OnSelectionChangedInternal();
            Refresh();
        }

        /// <summary>Selects the marked items only.</summary>
        public void SelectAllMarkImage() { selectWhere(item => item.Mark); }

        /// <summary>Selects the monochrome items only.</summary>
        public void SelectAllMarkMonochrome() { selectWhere(item => item.Mono); }

        /// <summary>Selects the locked items only.</summary>
        public void SelectAllMarkLock() { selectWhere(item => item.Lock); }

        private void selectWhere(Func<CtmListViewItem, bool> pred)
        {
            // Replaces the selection outright; focus and anchor do not move.
            foreach (CtmListViewItem item in mItems) item.SelectedInternal = pred(item);
            OnSelectionChangedInternal();
            Refresh();
        }

        /// <summary>
        /// Selects item index alone and focuses it; subIndex (the other image of the comparison,
        /// -1 for none) is selected with it.
        /// </summary>
        public void SelectAnyItem(int index, int subIndex)
        {
            for (int i = 0; i < mItems.Count; i++)
            {
                // A subIndex of -1, or any index outside the list, matches nothing, so only index
                // is selected. If index is invalid as well, nothing is selected.
                mItems[i].SelectedInternal = (i == index || i == subIndex);
            }
            // Focus, anchor and scrolling change only for a valid index.
            if (index >= 0 && index < mItems.Count)
            {
                mItems.FocusedItem = mItems[index];
                mShiftAnchor = mItems[index];
                EnsureVisible(index);
            }
            OnSelectionChangedInternal();
            Refresh();
        }

        /// <summary>
        /// Selects the item of file fileName alone, focuses it and scrolls to it. Returns false
        /// when no item has that file.
        /// </summary>
        public bool SelectFileName(string fileName)
        {
            for (int i = 0; i < mItems.Count; i++)
            {
                // Ordinal comparison that ignores case; the first matching item wins.
                if (string.Equals(mItems[i].FileName, fileName, StringComparison.OrdinalIgnoreCase))
                {
                    SelectAnyItem(i, -1);
                    return true;
                }
            }
            return false;
        }

        /// <summary>Next frame of the "in progress" marks of items being processed.</summary>
        public void AnimateInvalidate()
        {
            // Advances the renderer's animation frame; the repaint picks up the new frame.
            mRenderer.frameUpdate();
            Invalidate();
        }

        internal void OnSelectionChangedInternal()
        {
            if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
        }

        #endregion

        #region Drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The background is filled even while suspended, so a suspended list shows as empty.
            using (SolidBrush back = new SolidBrush(Colors.BackColor))
            {
                g.FillRectangle(back, ClientRectangle);
            }
            if (mSuspendCount > 0) return;
            Region clip = g.Clip;
            // Clipping to the item area keeps partly shown items off the scroll bar; the old clip
            // is restored afterward.
            g.SetClip(itemArea);
            foreach (int i in VisibleIndexes())
            {
                CtmListViewItem item = mItems[i];
                ItemState state = ItemState.None;
                if (item.SelectedInternal) state |= ItemState.Selected;
                if (item.Focused) state |= ItemState.Focused;
                // The second compared image is flagged only while the comparison view is on.
                if (mDispSelFrame && i == mOtherFocusIndex) state |= ItemState.OtherFocused;
                mRenderer.DrawItem(g, item, state, GetItemBounds(i));
            }
            g.Clip = clip;
        }

        #endregion

        #region Mouse and keyboard

        /// <summary>What is under point pt (client coordinates).</summary>
        public HitInfo HitTest(Point pt)
        {
            // Points on a scroll bar or outside the item area hit nothing.
            if (!itemArea.Contains(pt)) return new HitInfo(-1, false, false, false, false);
            foreach (int i in VisibleIndexes())
            {
                Rectangle b = GetItemBounds(i);
                if (b.Contains(pt))
                {
                    CtmListViewItem item = mItems[i];
                    // Label and rating areas are tested in every mode but acted on only outside
                    // mode 2; the check box counts only in mode 2.
                    bool inLabel = mRenderer.GetLabelRect(item, b).Contains(pt);
                    bool inRate = mRenderer.GetRateRect(item, b).Contains(pt);
                    bool inCheck = mWindowMode == 2 && mRenderer.GetCheckBoxRect(b).Contains(pt);
                    return new HitInfo(i, true, inCheck, inLabel, inRate);
                }
            }
            return new HitInfo(-1, false, false, false, false);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Taking focus lets the arrow and page keys reach OnKeyDown after a click.
            Focus();
            HitInfo h = HitTest(e.Location);
            if (!h.ItemHit)
            {
                // A plain left click on empty space clears the selection. With Control or Shift
                // held, or with another button, the selection is kept.
                if (e.Button == MouseButtons.Left && (ModifierKeys & (Keys.Control | Keys.Shift)) == 0)
                {
                    mSelectedItems.Clear();
                }
                return;
            }
            CtmListViewItem item = mItems[h.ItemIndex];
            // A check-box click toggles Checked and leaves selection and focus as they were.
            if (h.CheckBoxHit && AllowCheckBoxClick)
            {
                item.Checked = !item.Checked;
                Invalidate();
                if (ItemCheckBoxClick != null) ItemCheckBoxClick(this, new ItemEventArgs(item));
                return;
            }
            // Label and rating clicks only raise their events; the selection is not changed.
            if (e.Button == MouseButtons.Left && h.InLabelArea && mWindowMode != 2)
            {
                if (ItemLabelMouseClick != null) ItemLabelMouseClick(this, new ItemEventArgs(item));
                return;
            }
            if (e.Button == MouseButtons.Left && h.InRateArea && mWindowMode != 2)
            {
                if (ItemRateMouseClick != null) ItemRateMouseClick(this, new ItemEventArgs(item));
                return;
            }
            // A right click on a selected item moves only the focus, so a multiple selection
            // stays. On an unselected item it falls through and selects as a left click does.
            if (e.Button == MouseButtons.Right && item.SelectedInternal)
            {
                mItems.FocusedItem = item;
                Invalidate();
                return;
            }
            clickSelect(item, ModifierKeys);
        }

        /// <summary>Selection by click: plain selects alone, Control toggles, Shift selects the range from the anchor.</summary>
        private void clickSelect(CtmListViewItem item, Keys modifiers)
        {
            // Shift range: the anchor, the clicked item and everything between them become the
            // selection, and all else is cleared. Example: anchor 2 and a click on 5 select 2-5; a
            // Shift click on 0 then selects 0-2. An anchor that has left the list is ignored, and
            // the click is handled as a Control or plain click.
            if (MultiSelect && (modifiers & Keys.Shift) != 0 && mShiftAnchor != null && mShiftAnchor.mOwner == this)
            {
                int a = mShiftAnchor.Index, b = item.Index;
                int lo = Math.Min(a, b), hi = Math.Max(a, b);
                for (int i = 0; i < mItems.Count; i++) mItems[i].SelectedInternal = (i >= lo && i <= hi);
            }
            else if (MultiSelect && (modifiers & Keys.Control) != 0)
            {
                // Control toggles one item and makes it the new anchor.
                item.SelectedInternal = !item.SelectedInternal;
                mShiftAnchor = item;
            }
            else
            {
                // A plain click, or any click without MultiSelect, leaves only this item selected.
                foreach (CtmListViewItem it in mItems) it.SelectedInternal = (it == item);
                mShiftAnchor = item;
            }
            // Every path ends with focus on the item, the item scrolled into view and
            // SelectionChanged raised, even when nothing changed.
            mItems.FocusedItem = item;
            EnsureVisible(item.Index);
            OnSelectionChangedInternal();
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            HitInfo h = HitTest(e.Location);
            // Tested at the release point, so pressing on one item and releasing on another
            // reports the second.
            if (h.ItemHit && !h.InLabelArea && !h.InRateArea && ItemClick != null)
            {
                ItemClick(this, new ItemClickEventArgs(mItems[h.ItemIndex], e.Location, e.Button));
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            HitInfo h = HitTest(e.Location);
            if (h.ItemHit && !h.CheckBoxHit && ItemDoubleClick != null)
            {
                ItemDoubleClick(this, new ItemClickEventArgs(mItems[h.ItemIndex], e.Location, e.Button));
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ScrollBar bar = activeScrollBar;
            // Scrolls one SmallChange (one cell) per event in the wheel's direction, whatever the
            // size of Delta. Example: a Delta of 120 in a grid of 124-pixel cells scrolls up 124
            // pixels.
            iScrollValue = bar.Value - Math.Sign(e.Delta) * bar.SmallChange;
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Masking off the modifiers makes Shift+arrow count too. These keys then reach
            // OnKeyDown instead of moving focus to another control.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.Home:
                case Keys.End:
                case Keys.PageUp:
                case Keys.PageDown:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // A KeyDown handler that sets Handled keeps the list from navigating.
            if (!e.Handled) ExecuteOnKeyDown(e);
        }

        /// <summary>
        /// Keyboard navigation, also called by the windows for keys pressed on the preview:
        /// arrows, Page keys, Home and End move the focus (Shift extends the selection), Control+A
        /// selects all.
        /// </summary>
        public void ExecuteOnKeyDown(KeyEventArgs e)
        {
            // An empty list has nothing to move to, and the keys stay unhandled.
            if (mItems.Count == 0) return;
            if (e.Control && e.KeyCode == Keys.A)
            {
                SelectAll();
                e.Handled = true;
                return;
            }
            CtmListViewItem focused = mItems.FocusedItem;
            // Without a focused item, index is -1 and any navigation key below goes to the first
            // item.
            int index = (focused != null) ? focused.Index : -1;
            int cols = columns;
            // A page is the number of whole cells across in one row, or whole visible rows times
            // columns in the grid. Example: a 300-pixel height, 124-pixel cells and 4 columns give
            // 2 rows, so 8 items.
            int page = Math.Max(1, (isHorizontal ? itemArea.Width / Math.Max(1, itemSize.Width) : (itemArea.Height / Math.Max(1, itemSize.Height)) * cols));
            int next;
            switch (e.KeyCode)
            {
                case Keys.Left: next = index - 1; break;
                case Keys.Right: next = index + 1; break;
                // In one row, Up and Down act like Left and Right.
                case Keys.Up: next = isHorizontal ? index - 1 : index - cols; break;
                case Keys.Down: next = isHorizontal ? index + 1 : index + cols; break;
                case Keys.PageUp: next = index - page; break;
                case Keys.PageDown: next = index + page; break;
                case Keys.Home: next = 0; break;
                case Keys.End: next = mItems.Count - 1; break;
                // Other keys return unhandled.
                default: return;
            }
            if (index < 0) next = 0;
            // Clamps to the list, so moving past either end stops at the first or last item.
            next = Math.Max(0, Math.Min(mItems.Count - 1, next));
            e.Handled = true;
            // Staying on a focused, selected item does nothing more, for example Home at the first
            // item, so no SelectionChanged is raised; the key is still marked handled.
            if (next == index && focused != null && focused.SelectedInternal) return;
            // Only Shift is passed on: Shift extends the selection from the anchor, and Control
            // with an arrow moves like a plain arrow.
            clickSelect(mItems[next], e.Shift ? Keys.Shift : Keys.None);
        }

        public void ExecuteOnKeyUp(KeyEventArgs e)
        {
            // Only repaints; no list state changes.
            Invalidate();
        }

        /// <summary>The window's preview lost the focus: the list draws its focus mark again.</summary>
        public void SetNavigationLostFocus(EventArgs e)
        {
            Invalidate();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only signals the reader to stop. The background thread ends after any read in
                // progress and is not waited for.
                thumbnailCache.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Nested types

        /// <summary>
        /// Flags, so one item can be selected, focused and the other compared image at the same
        /// time.
        /// </summary>
        [Flags]
        public enum ItemState
        {
            None = 0,
            Selected = 1,
            Focused = 2,
            OtherFocused = 4,
        }

        /// <summary>What lies under a point of the list.</summary>
        public class HitInfo
        {
            public HitInfo(int itemIndex, bool inItemArea, bool checkBoxHit, bool inLabelArea, bool inRateArea)
            {
                ItemIndex = itemIndex;
                InItemArea = inItemArea;
                CheckBoxHit = checkBoxHit;
                InLabelArea = inLabelArea;
                InRateArea = inRateArea;
            }

            /// <summary>
            /// An ItemIndex of -1 means no item. HitTest sets InItemArea true exactly when an item
            /// is hit.
            /// </summary>
            public bool ItemHit { get { return ItemIndex != -1; } }
            public int ItemIndex { get; private set; }
            public bool InItemArea { get; private set; }
            public bool CheckBoxHit { get; private set; }
            public bool InLabelArea { get; private set; }
            public bool InRateArea { get; private set; }
        }

        /// <summary>The items of the list, in display order.</summary>
        public class CtmListViewItemCollection : IList<CtmListViewItem>
        {
            private readonly CtmListView mOwner;
            private readonly List<CtmListViewItem> mList = new List<CtmListViewItem>();
            private CtmListViewItem mFocused;

            internal CtmListViewItemCollection(CtmListView owner)
            {
                mOwner = owner;
            }

            public CtmListView CtmListView { get { return mOwner; } }

            public int Count { get { return mList.Count; } }

            public bool IsReadOnly { get { return false; } }

            public CtmListViewItem this[int index]
            {
                get { return mList[index]; }
                set
                {
                    // The old item is detached and the new one attached before the list refreshes.
                    mList[index].mOwner = null;
                    value.mOwner = mOwner;
                    mList[index] = value;
                    mOwner.Refresh();
                }
            }

            public CtmListViewItem FocusedItem
            {
                // The stored reference can outlive the item's removal; the owner check makes it
                // read as null then.
                get { return (mFocused != null && mFocused.mOwner == mOwner) ? mFocused : null; }
                set
                {
                    mFocused = value;
                    mOwner.Invalidate();
                }
            }

            /// <summary>Adds the image file filename with its information read through MainProcess.</summary>
            public void Add(string filename)
            {
                BoolAdd(filename);
            }

            /// <summary>
            /// Adds the image file filename with its information read through MainProcess.
            /// Returns false, and adds nothing, when the file cannot be read as an image.
            /// </summary>
            public bool BoolAdd(string filename)
            {
                CtmListViewItem item = new CtmListViewItem(filename);
                // If LoadFileInfo fails, the list is left unchanged.
                if (!item.LoadFileInfo())
                {
                    return false;
                }
                Add(item);
                return true;
            }

            /// <summary>Adds a frame of an X3I file.</summary>
            public void Add(string filename, string text, ImageFileInfo imageFileInfo, ImageFileInfo imageFileInfoX3I)
            {
                Add(new CtmListViewItem(filename, text, imageFileInfo, imageFileInfoX3I));
            }

            public void Add(CtmListViewItem item)
            {
                // Each Add refreshes. Between SuspendLayout and ResumeLayout those refreshes
                // return at once, so bulk adds are laid out once.
                item.mOwner = mOwner;
                mList.Add(item);
                mOwner.Refresh();
            }

            public void Insert(int index, CtmListViewItem item)
            {
                item.mOwner = mOwner;
                mList.Insert(index, item);
                mOwner.Refresh();
            }

            /// <summary>
            /// Inserts the image file filename at index with its information read through
            /// MainProcess; a file that cannot be read as an image is not inserted.
            /// </summary>
            public void Insert(int index, string filename)
            {
                CtmListViewItem item = new CtmListViewItem(filename);
                if (item.LoadFileInfo())
                {
                    Insert(index, item);
                }
            }

            public bool Remove(CtmListViewItem item)
            {
                // Read before removal, so SelectionChanged is raised only when a selected item
                // left.
                bool selected = item.SelectedInternal;
                bool removed = mList.Remove(item);
                if (removed)
                {
                    // Clearing the owner makes focus and Shift anchor references to this item read
                    // as absent.
                    item.mOwner = null;
                    mOwner.m_SafeItems.Remove(item);
                    if (selected) mOwner.OnSelectionChangedInternal();
                    mOwner.Refresh();
                }
                return removed;
            }

            public void RemoveAt(int index)
            {
                // An index outside the list throws from the list's indexer.
                Remove(mList[index]);
            }

            public void Clear()
            {
                bool selected = mList.Any(i => i.SelectedInternal);
                foreach (CtmListViewItem item in mList) item.mOwner = null;
                mList.Clear();
                mFocused = null;
                mOwner.m_SafeItems.Clear();
                // The constructor creates this collection before the scroll bars, hence the null
                // check; both offsets return to the top.
                if (mOwner.HScrollBar != null) { mOwner.HScrollBar.Value = 0; mOwner.VScrollBar.Value = 0; }
                if (selected) mOwner.OnSelectionChangedInternal();
                mOwner.Refresh();
            }

            public bool Contains(CtmListViewItem item) { return mList.Contains(item); }

            public int IndexOf(CtmListViewItem item) { return mList.IndexOf(item); }

            public void CopyTo(CtmListViewItem[] array, int arrayIndex) { mList.CopyTo(array, arrayIndex); }

            public IEnumerator<CtmListViewItem> GetEnumerator() { return mList.GetEnumerator(); }

            IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        }

        /// <summary>The selected items, in display order.</summary>
        public class CtmListViewSelectedItemCollection : IEnumerable<CtmListViewItem>
        {
            private readonly CtmListView mOwner;

            internal CtmListViewSelectedItemCollection(CtmListView owner)
            {
                mOwner = owner;
            }

            public CtmListView CtmListView { get { return mOwner; } }

            /// <summary>
            /// Scans every item on each call. The indexer below does the same, so a loop by index
            /// over the selection walks the list again at each step.
            /// </summary>
            public int Count { get { return mOwner.mItems.Count(i => i.SelectedInternal); } }

            public CtmListViewItem this[int index]
            {
                get { return mOwner.mItems.Where(i => i.SelectedInternal).ElementAt(index); }
            }

            /// <summary>
            /// An item of another list is never contained, even when it is selected there.
            /// </summary>
            public bool Contains(CtmListViewItem item) { return item.SelectedInternal && item.mOwner == mOwner; }

            internal void Clear()
            {
                bool any = false;
                foreach (CtmListViewItem item in mOwner.mItems)
                {
                    // Only items that were selected count as a change.
                    if (item.SelectedInternal) { item.SelectedInternal = false; any = true; }
                }
                if (any)
                {
                    mOwner.OnSelectionChangedInternal();
                    mOwner.Invalidate();
                }
            }

            public IEnumerator<CtmListViewItem> GetEnumerator()
            {
                // Enumerates a copy, so handlers can change the selection while iterating it.
                return mOwner.mItems.Where(i => i.SelectedInternal).ToList().GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        }

        /// <summary>
        /// Draws the items. The default drawing is a thumbnail with the file name, the state marks
        /// (mark, monochrome, lock), the colour label and the rating under it.
        /// </summary>
        public class CtmListViewRenderer : IDisposable
        {
            private int m_frame_count;

            public CtmListView CtmListView { get; internal set; }

            protected int FrameCount { get { return m_frame_count; } }

            public virtual Size MeasureItemMargin()
            {
                // 4 pixels in each direction, which GetItemBounds halves to 2 on each side of an
                // item.
                return new Size(4, 4);
            }

            /// <summary>
            /// The thumbnail with 4 pixels of padding around it and a 16-pixel text row; outside
            /// WindowMode 2 a thumbnail wider than 115 gets the rating and label strip as well.
            /// </summary>
            public virtual Size MeasureItem()
            {
                Size t = CtmListView.ThumbnailSize;
                // Example: a 96x96 thumbnail gives 104x120. A 120x120 thumbnail gives 128x169
                // outside mode 2, because it also gets the 25-pixel strip.
                Size s = new Size(t.Width + 8, t.Height + 8 + 16);
                if (CtmListView.WindowMode != 2 && t.Width > 115)
                {
                    s.Height += CtmListView.RateLabelHeight;
                }
                return s;
            }

            /// <summary>Advances the "in progress" animation one frame (8 frames a cycle).</summary>
            public void frameUpdate()
            {
                // Counts 0 to 7 and wraps.
                m_frame_count = (m_frame_count + 1) % 8;
            }

            protected virtual Rectangle GetThumbnailRect(Rectangle bounds)
            {
                Size t = CtmListView.ThumbnailSize;
                // The width is capped to the bounds minus padding; the height is always the
                // thumbnail height.
                return new Rectangle(bounds.X + 4, bounds.Y + 4, Math.Min(t.Width, bounds.Width - 8), t.Height);
            }

            /// <summary>The strip under the thumbnail that holds the label box and the stars.</summary>
            protected Rectangle GetStripRect(Rectangle bounds)
            {
                // 16 pixels high, 4 pixels above the item's bottom edge, inset 4 on each side.
                return new Rectangle(bounds.X + 4, bounds.Bottom - 16 - 4, bounds.Width - 8, 16);
            }

            public virtual Rectangle GetLabelRect(CtmListViewItem item, Rectangle bounds)
            {
                Rectangle s = GetStripRect(bounds);
                // A 12x12 label box, 14 pixels left of the star area and 2 pixels down. Example: a
                // strip whose right edge is at 108 puts the stars at 48-108 and the box at x 34.
                return new Rectangle(s.Right - 5 * 12 - 14, s.Y + 2, 12, 12);
            }

            public virtual Rectangle GetRateRect(CtmListViewItem item, Rectangle bounds)
            {
                Rectangle s = GetStripRect(bounds);
                return new Rectangle(s.Right - 5 * 12, s.Y, 5 * 12, 16);
            }

            public Rectangle GetCheckBoxRect(Rectangle bounds)
            {
                return new Rectangle(bounds.X + 4, bounds.Y + 4, 14, 14);
            }

            /// <summary>
            /// Indexed by LabeleColorNo; 0 means no label, and only 1-5 are filled.
            /// </summary>
            private static readonly Color[] labelColors =
            {
                Color.Transparent, Color.Red, Color.Yellow, Color.LimeGreen, Color.DodgerBlue, Color.MediumPurple
            };

            public virtual void DrawItem(Graphics g, CtmListViewItem item, ItemState state, Rectangle bounds)
            {
                CtmListViewColor colors = CtmListView.Colors;
                bool selected = (state & ItemState.Selected) != 0;
                using (SolidBrush b = new SolidBrush(selected ? colors.SelectedColor : colors.ItemBackColor))
                {
                    g.FillRectangle(b, bounds);
                }
                Rectangle tr = GetThumbnailRect(bounds);
                Image thumb = item.ThumbnailImage;
                if (thumb != null)
                {
                    // Fits the image inside the rectangle, keeping its aspect, and centres it.
                    // Example: 160x120 in 96x96 scales by 0.6 to 96x72, at a y offset of 12.
                    float scale = Math.Min((float)tr.Width / thumb.Width, (float)tr.Height / thumb.Height);
                    int w = Math.Max(1, (int)(thumb.Width * scale)), h = Math.Max(1, (int)(thumb.Height * scale));
                    g.DrawImage(thumb, tr.X + (tr.Width - w) / 2, tr.Y + (tr.Height - h) / 2, w, h);
                }
                else
                {
                    // Until a thumbnail has been read, only a frame marks its place.
                    using (Pen p = new Pen(colors.UnFocusedColor1))
                    {
                        g.DrawRectangle(p, tr.X, tr.Y, tr.Width - 1, tr.Height - 1);
                    }
                }

                Rectangle strip = GetStripRect(bounds);
                string marks = (item.Mark ? "\u2713" : "") + (item.Mono ? "M" : "") + (item.Lock ? "L" : "");
                Rectangle textRect = strip;
                // In mode 2 the check box replaces the label and stars, and the text uses the
                // whole strip.
                if (CtmListView.WindowMode == 2)
                {
                    Rectangle cb = GetCheckBoxRect(bounds);
                    ControlPaint.DrawCheckBox(g, cb, item.Checked ? ButtonState.Checked : ButtonState.Normal);
                }
                else
                {
                    Rectangle lr = GetLabelRect(item, bounds);
                    // The name stops 2 pixels short of the label box.
                    textRect.Width = Math.Max(0, lr.Left - strip.Left - 2);
                    if (item.LabeleColorNo > 0 && item.LabeleColorNo < labelColors.Length)
                    {
                        using (SolidBrush lb = new SolidBrush(labelColors[item.LabeleColorNo]))
                        {
                            g.FillRectangle(lb, lr);
                        }
                    }
                    using (Pen p = new Pen(colors.UnFocusedColor2))
                    {
                        g.DrawRectangle(p, lr);
                    }
                    Rectangle rr = GetRateRect(item, bounds);
                    // The rating is clamped to 0-5 and drawn as filled stars, then empty ones: 3
                    // draws three filled and two empty, and 7 draws five filled.
                    string stars = new string('\u2605', Math.Max(0, Math.Min(5, item.RatingNo))) + new string('\u2606', 5 - Math.Max(0, Math.Min(5, item.RatingNo)));
                    TextRenderer.DrawText(g, stars, CtmListView.Font, rr, colors.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
                    // Stores on the item where its label box was drawn.
                    item.RateLabelLocation = new Point(lr.X, lr.Y);
                }
                TextRenderer.DrawText(g, marks + (marks.Length > 0 ? " " : "") + item.Text, CtmListView.Font, textRect, colors.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding);

                // The focus rectangle shows only while the list itself has focus.
                if ((state & ItemState.Focused) != 0 && CtmListView.Focused)
                {
                    ControlPaint.DrawFocusRectangle(g, bounds);
                }
                // During comparison every selected item gets the frame too, not only the other
                // compared one.
                if ((state & (ItemState.OtherFocused)) != 0 || (CtmListView.DispSelFrame && selected))
                {
                    using (Pen p = new Pen(colors.CompareFrameColor, 2))
                    {
                        g.DrawRectangle(p, bounds.X + 1, bounds.Y + 1, bounds.Width - 2, bounds.Height - 2);
                    }
                }
            }

            public virtual void Dispose()
            {
            }
        }

        /// <summary>
        /// Thumbnail cache: a background thread reads the thumbnails of the shown items (colour or
        /// monochrome as the item is) through MainProcess and keeps them in their items.
        /// </summary>
        internal class CtmListViewCacheThumbnail : IDisposable
        {
            private readonly CtmListView mOwner;
            private readonly object mLock = new object();
            /// <summary>
            /// Auto-reset, so several Requests made before the reader wakes merge into one wake-up.
            /// </summary>
            private readonly AutoResetEvent mWake = new AutoResetEvent(false);
            /// <summary>
            /// Items whose read failed; they are skipped until Clear or Rebuild empties this set.
            /// </summary>
            private readonly HashSet<CtmListViewItem> mFailed = new HashSet<CtmListViewItem>();
            private Thread mThread;
            /// <summary>
            /// Volatile because the UI thread reads or writes these while the reader runs.
            /// </summary>
            private volatile bool mStop;
            private volatile bool mBusy;
            /// <summary>
            /// Raised by Clear and Rebuild; a read that began under an older value is thrown away.
            /// </summary>
            private int mGeneration;

            public CtmListViewCacheThumbnail(CtmListView owner)
            {
                mOwner = owner;
            }

            public bool PauseMono { get; set; }

            /// <summary>
            /// Takes the lock and scans the list, so every call costs a full search.
            /// </summary>
            public bool IsIdle { get { return !mBusy && nextItem(out _) == null; } }

            /// <summary>Wakes the reader for the items now shown.</summary>
            public void Request()
            {
                if (mStop) return;
                // The thread is created on first use, as a background thread so it does not hold
                // the process open; after Dispose no new one starts.
                if (mThread == null)
                {
                    mThread = new Thread(run) { IsBackground = true, Name = "CtmListView thumbnails" };
                    mThread.Start();
                }
                mWake.Set();
            }

            public void Clear()
            {
                lock (mLock)
                {
                    mGeneration++;
                    mFailed.Clear();
                }
            }

            public void Rebuild()
            {
                lock (mLock)
                {
                    mGeneration++;
                    mFailed.Clear();
                    foreach (CtmListViewItem item in mOwner.mItems.ToList())
                    {
                        // The thumbnails are set to null, so nextItem finds every item again.
                        if (item.imageFileInfoItem != null) item.imageFileInfoItem.imageThumb = null;
                    }
                }
            }

            /// <summary>The next shown item without a thumbnail (null when none).</summary>
            private CtmListViewItem nextItem(out int generation)
            {
                lock (mLock)
                {
                    // The generation is read under the same lock as the search, so a Clear or
                    // Rebuild after this point is noticed when the result is stored.
                    generation = mGeneration;
                    List<CtmListViewItem> items = mOwner.mItems.ToList();
                    foreach (int i in visibleFirst(items.Count))
                    {
                        CtmListViewItem item = items[i];
                        if (item.imageFileInfoItem == null || item.imageFileInfoItem.imageFileInfo == null) continue;
                        if (item.imageFileInfoItem.imageThumb != null || mFailed.Contains(item)) continue;
                        // While paused, monochrome items are passed over rather than marked
                        // failed, so they are read once the pause ends.
                        if (PauseMono && item.Mono) continue;
                        return item;
                    }
                    return null;
                }
            }

            private IEnumerable<int> visibleFirst(int count)
            {
                List<int> visible;
                // Indexes past the copied list's count are dropped, because the list may have
                // changed since the copy. If VisibleIndexes throws, the order falls back to plain
                // index order.
                try { visible = mOwner.VisibleIndexes().Where(i => i < count).ToList(); }
                catch (Exception) { visible = new List<int>(); }
                foreach (int i in visible) yield return i;
                // Visible items come first, then the rest in index order.
                for (int i = 0; i < count; i++) if (!visible.Contains(i)) yield return i;
            }

            private void run()
            {
                while (!mStop)
                {
                    CtmListViewItem item = nextItem(out int generation);
                    if (item == null)
                    {
                        mBusy = false;
                        // With nothing to do, the reader waits for a Request, or at most 500 ms,
                        // before searching again.
                        mWake.WaitOne(500);
                        continue;
                    }
                    mBusy = true;
                    Image img = null;
                    try
                    {
                        // The thumbnail is read in the item's current colour mode.
                        EmColor color = item.Mono ? EmColor.MONOCHROME : EmColor.COLOR;
                        MainProcess.getInstance().getThumbnailImage(item.FileName, color, ref img, item.imageFileInfoItem.imageFileInfo);
                        // The file keeps its thumbnail unturned: a read one is turned by the file's rotation, as the item's thumbnail is kept.
                        if (img != null) LanveNor.Ui.Common.BusinessLogic.ImageRotate(img, item.imageFileInfoItem.imageFileInfo);
                    }
                    catch (Exception ex)
                    {
                        // A failure is logged and treated like an empty result, so the item is
                        // marked failed.
                        LanveNorUtility.LogDebug("CtmListView thumbnail: " + item.FileName + " " + ex.Message);
                        img = null;
                    }
                    lock (mLock)
                    {
                        // If the cache was cleared or rebuilt during the read, the image is
                        // disposed and the item is not marked failed, so it is read again under
                        // the new generation.
                        if (generation != mGeneration)
                        {
                            if (img != null) img.Dispose();
                            continue;
                        }
                        if (img == null) mFailed.Add(item);
                        else item.imageFileInfoItem.imageThumb = img;
                    }
                    try
                    {
                        if (mOwner.IsHandleCreated && !mOwner.IsDisposed)
                        {
                            // The repaint is queued to the UI thread; the catch covers the handle
                            // going away between the check and the call.
                            mOwner.BeginInvoke(new MethodInvoker(mOwner.Invalidate));
                        }
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
            }

            public void Dispose()
            {
                // Waking the thread lets it see the stop flag without waiting out its 500 ms.
                mStop = true;
                mWake.Set();
            }
        }

        #endregion
    }

    /// <summary>
    /// Colours of the list.
    /// </summary>
    public class CtmListViewColor
    {
        /// <summary>
        /// Default colours; the list and its renderer read them on every paint.
        /// </summary>
        public Color BackColor { get; set; } = Color.FromArgb(62, 60, 59);
        public Color ItemBackColor { get; set; } = Color.FromArgb(74, 72, 71);
        public Color SelectedColor { get; set; } = Color.FromArgb(110, 110, 140);
        public Color ForeColor { get; set; } = Color.FromArgb(220, 220, 220);
        public Color UnFocusedColor1 { get; set; } = Color.FromArgb(90, 80, 80);
        public Color UnFocusedColor2 { get; set; } = Color.FromArgb(20, 20, 20);
        public Color CompareFrameColor { get; set; } = Color.Orange;
    }
}
