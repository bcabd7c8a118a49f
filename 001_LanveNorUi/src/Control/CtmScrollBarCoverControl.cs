/*
 * Covers each registered tree view's native scroll bars with a pair of image-drawn scroll bar
 * controls placed on the host UserControl. addScroll wraps a tree view in a ScrollContainer with
 * new vertical and horizontal covers, adds them to the host and hooks the tree's size,
 * invalidation and scroll-value events to setScrollView. Each trigger recomputes every registered
 * pair. setScrollPos reads the tree's native scroll state with GetScrollInfo, moves the covers
 * over its right and bottom edges in host coordinates, turns that state into inner size, outer
 * size and value, and has each cover redraw.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LanveNor.Ui.Control
{
    internal class CtmScrollBarCoverControl
    {
        private const int m_iScrollHideSize = 16;

        /// <summary>
        /// The host that receives the covers; every cover position is converted into its client
        /// coordinates.
        /// </summary>
        UserControl m_fForm;

        /// <summary>
        /// One entry per addScroll call; adding the same tree twice creates a second pair of
        /// covers.
        /// </summary>
        IList<ScrollContainer> ListScrollCtrl = new List<ScrollContainer>();

        /// <summary>標準スクロールバーの高さ</summary>
        private int m_iBackSizeBase = new HScrollBar().Height;

        #region import関数 API
        //Win32API
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetScrollInfo(IntPtr hWnd, int fnBar, ref SCROLLINFO info);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SetScrollInfo(IntPtr hwnd, int bar, ref SCROLLINFO si, int fRedraw);
        #endregion

        #region Constructor
        /// <summary>
        /// The host must not be null, because addScroll adds controls to it directly.
        /// </summary>
        public CtmScrollBarCoverControl(UserControl form)
        {
            m_fForm = form;
        }
        #endregion

        #region Event
        /// <summary>
        /// Runs the same recomputation as the tree events, for a paint of the host.
        /// </summary>
        private  void m_fForm_Paint(object sender, PaintEventArgs e)
        {
            setScrollView();
        }
       #endregion

        #region method
        /// <summary>
        /// The tree must already have a parent, because setScrollPos converts its location through
        /// that parent.
        /// </summary>
        public void addScroll(CtmTreeViewWnd pnl)
        {
            ListScrollCtrl.Add(new ScrollContainer(pnl));

            // Tab indexes come from counts taken before the covers are added, e.g. 3 host controls
            // and a first entry give 4 and 5.
            ListScrollCtrl[ListScrollCtrl.Count - 1].VScrollbar.TabIndex = m_fForm.Controls.Count + ListScrollCtrl.Count;
            ListScrollCtrl[ListScrollCtrl.Count - 1].HScrollbar.TabIndex = m_fForm.Controls.Count + ListScrollCtrl.Count + 1;

            m_fForm.Controls.Add(ListScrollCtrl[ListScrollCtrl.Count - 1].VScrollbar);
            // BringToFront puts each cover above the tree view in z-order so it hides the native
            // bar beneath.
            ListScrollCtrl[ListScrollCtrl.Count - 1].VScrollbar.BringToFront();
            m_fForm.Controls.Add(ListScrollCtrl[ListScrollCtrl.Count - 1].HScrollbar);
            ListScrollCtrl[ListScrollCtrl.Count - 1].HScrollbar.BringToFront();
            // Each of these events reruns setScrollView for every registered tree, not only the
            // one that raised it.
            pnl.SizeChanged += new EventHandler(pnl_SizeChanged);
            pnl.Invalidated += new InvalidateEventHandler(pnl_Invalidated);
            pnl.ChangeScrollValue += new CtmTreeViewWnd.ChangeScrollValueHandler(setScrollView);
            // This immediate pass positions the new covers without waiting for an event.
            setScrollView();
        }

        private void setScrollView()
        {
            if (ListScrollCtrl.Count > 0)
            {
                foreach (ScrollContainer pnl in ListScrollCtrl)
                {
         
                    setScrollPos(pnl.pPanel, pnl.VScrollbar, pnl.HScrollbar);
                }
            }
        }

        void pnl_Invalidated(object sender, InvalidateEventArgs e)
        {
            setScrollView();
        }

        void pnl_SizeChanged(object sender, EventArgs e)
        {
            setScrollView();
        }

        void  m_fForm_Shown(object sender, EventArgs  e)
        {
            
        }
        #endregion

        #region class
        //ScrollBar作成
        private class ScrollContainer
        {
            TreeView m_pPanel;
            CtmVScrollBarCover m_scV;
            CtmHScrollBarCover m_scH;

            /// <summary>
            /// Each container owns a fresh pair of covers, created here before addScroll adds them
            /// to the host.
            /// </summary>
            public ScrollContainer(TreeView pnl)
            {
                m_pPanel = pnl;
                m_scV = new CtmVScrollBarCover();
                m_scH = new CtmHScrollBarCover();
            }

            #region property
            /// <summary>
            /// スクロールをつけるパネル
            /// </summary>
            public TreeView pPanel
            {
                get { return m_pPanel; }
                set { m_pPanel = value; }
            }

            /// <summary>
            /// スクロールバー取得、設定
            /// </summary>
            public CtmVScrollBarCover VScrollbar
            {
                get { return m_scV; }
                set { m_scV = value; }
            }

            /// <summary>
            /// スクロールバー取得、設定
            /// </summary>
            public CtmHScrollBarCover HScrollbar
            {
                get { return m_scH; }
                set { m_scH = value; }
            }
            #endregion
        }
        #endregion

        #region Struct

        // c++ からの移行 スクロールの Struct を他メドットで使用するためのメソッド
        public struct SCROLLINFO
        {
            /// <summary>
            /// Field order and types follow the Win32 SCROLLINFO layout that GetScrollInfo fills;
            /// cbSize must hold the struct size.
            /// </summary>
            public UInt32 cbSize;
            public UInt32 fMask;
            public Int32 nMin;
            public Int32 nMax;
            public UInt32 nPage;
            public Int32 nPos;
            public Int32 nTrackPos;
        }
        #endregion

        #region enum

        public enum ScrollBarDirection
        {
            SB_HORZ = 0,
            SB_VERT = 1,
            SB_CTL = 2,
            SB_BOTH = 3
        }

        /// <summary>
        /// スクロールバーの特質を再プレゼントするのに使用するEnumです。
        /// </summary>
        private enum ScrollInfoMask
        {
            SIF_RANGE = 0x1,
            SIF_PAGE = 0x2,
            SIF_POS = 0x4,
            SIF_DISABLENOSCROLL = 0x8,
            SIF_TRACKPOS = 0x10,
            /// <summary>
            /// SIF_ALL leaves out SIF_DISABLENOSCROLL.
            /// </summary>
            SIF_ALL = (SIF_RANGE + SIF_PAGE + SIF_POS + SIF_TRACKPOS),
        }
        #endregion

        private void setScrollPos(TreeView targetCtrl, CtmVScrollBarCover ctmVScrollbar, CtmHScrollBarCover ctmHScrollbar)
        {
            // A zero-size tree is skipped; this also keeps the horizontal cover's width, taken
            // from the tree's width, above zero for its bitmap.
            if (targetCtrl.Width <= 0 || targetCtrl.Height <= 0)
            {
                return;
            }

            // Pending window messages are processed before the native scroll state is read.
            Application.DoEvents();

            SCROLLINFO vScroolInfo = new SCROLLINFO(), hScroolInfo = new SCROLLINFO();
            // cbSize and fMask are set before each GetScrollInfo call, which then fills range,
            // page, position and track position.
            vScroolInfo.cbSize = (uint)Marshal.SizeOf(vScroolInfo);
            vScroolInfo.fMask = (uint)ScrollInfoMask.SIF_ALL;
            hScroolInfo.cbSize = (uint)Marshal.SizeOf(hScroolInfo);
            hScroolInfo.fMask = (uint)ScrollInfoMask.SIF_ALL;

            GetScrollInfo(targetCtrl.Handle, (int)ScrollBarDirection.SB_VERT, ref vScroolInfo);

            GetScrollInfo(targetCtrl.Handle, (int)ScrollBarDirection.SB_HORZ, ref hScroolInfo);

            // The position is the tree view's location converted into the host's client coordinates.
            Point hostPos = m_fForm.PointToClient(targetCtrl.Parent.PointToScreen(targetCtrl.Location));
            int currentTopY = hostPos.Y;
            // After this, nMax and nPage are either both zero or both nonzero; a range with no
            // page size counts as no horizontal scrolling below.
            if(hScroolInfo.nMax == 0)
            {
                hScroolInfo.nPage = 0;
            }
            else
            {
                if(hScroolInfo.nPage == 0)
                {
                    hScroolInfo.nMax = 0;
                }
            }
            // The vertical cover sits inside the tree's right edge, full height and one system
            // thickness wide; the horizontal one lies along the bottom edge, full width.
            ctmVScrollbar.Location = new Point(hostPos.X + targetCtrl.Width - m_iBackSizeBase, currentTopY);
            ctmVScrollbar.Size = new Size(m_iBackSizeBase, targetCtrl.Height );
            // bVHVisible true on both makes the horizontal cover leave the bottom-right corner
            // free.
            ctmVScrollbar.bVHVisible = true;

            ctmHScrollbar.Location = new Point(hostPos.X, currentTopY + targetCtrl.Height - m_iBackSizeBase);
            ctmHScrollbar.Size = new Size(targetCtrl.Width, m_iBackSizeBase);
            ctmHScrollbar.bVHVisible = true;

           // The cast relies on addScroll having registered only CtmTreeViewWnd instances.
           int nodeCount = (targetCtrl as CtmTreeViewWnd).GetVisibleNodeCount();

           //縦スクロールバーの最大値とサイズをセットする
            if (0 < vScroolInfo.nMax && targetCtrl.VisibleCount < nodeCount)
            {
                // Negative positions are replaced with 1.
                if(0 > vScroolInfo.nPos)
                {
                    vScroolInfo.nPos = 1;
                }
                // Node counts become pixels, e.g. 50 nodes at item height 20 give 1000; with
                // Height 300 and nPos 10 the value is 200, a thumb offset of one fifth.
                ctmVScrollbar.iInnerSize = nodeCount* targetCtrl.ItemHeight;
                ctmVScrollbar.iOuterSize = targetCtrl.Height ;
               
                ctmVScrollbar.iValue = (vScroolInfo.nPos) * targetCtrl.ItemHeight;

                ctmVScrollbar.Visible = true;
                // The covers are shown but disabled, so they only draw and take no input.
                ctmVScrollbar.Enabled = false;
                
             }
            else //スクロールバーを非表示
             {
                 // Content one pixel larger than the view makes the cover draw a nearly
                 // full-length thumb instead of hiding, e.g. 300 / 301 of the track.
                 ctmVScrollbar.iInnerSize = targetCtrl.Height+1;
                 ctmVScrollbar.iOuterSize = targetCtrl.Height;

                  ctmVScrollbar.Visible = true;
                  ctmVScrollbar.Enabled = false;
             }

            //横スクロールバーの最大値とサイズをセットする
            if (0 < hScroolInfo.nMax && targetCtrl.Width < hScroolInfo.nMax)
            {
                // Horizontal units are already pixels: nMax 600 over Width 200 gives a thumb one
                // third of the track.
                ctmHScrollbar.iInnerSize = hScroolInfo.nMax; 
                ctmHScrollbar.iOuterSize = targetCtrl.Width;
                ctmHScrollbar.iValue = hScroolInfo.nPos;

                ctmHScrollbar.Visible = true;
                 ctmHScrollbar.Enabled = false;
            }
            else //スクロールバーを非表示
            {
                // The same one-pixel-larger content as in the vertical case, so the horizontal
                // thumb nearly fills its track.
                ctmHScrollbar.iInnerSize = targetCtrl.Width+1;
                ctmHScrollbar.iOuterSize = targetCtrl.Width;
                ctmHScrollbar.Visible = true;
                 ctmHScrollbar.Enabled = false;
            }

            // Both covers rebuild their images last, after every size and value above is set.
            ctmVScrollbar.CreatelBackgroundColor();
            ctmHScrollbar.CreatelBackgroundColor();
        }
    }


}
