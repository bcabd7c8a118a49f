using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;

namespace LanveNor
{
    /// <summary>
    /// Browse window: the display filters, the sort of the thumbnail list, the folder commands of
    /// the tree, the context menus and the dialogs opened from the menus and tool bars.
    /// </summary>
    public partial class MainWindow
    {
        #region 状態フィルター

        private bool isRemoveLockFilter(CtmListViewItem item)
        {
            bool bFilter = false;

            // Same bit layout as the mark filter: bit 1 turns the filter on, 7 shows both, bit 2
            // keeps locked items and bit 4 keeps unlocked ones.
            if ((MainWindowPreference.eLockState & 1u) != 0u &&
                 (MainWindowPreference.eLockState ^ 7u) != 0u)
            {
                if ((MainWindowPreference.eLockState & 2u) != 0u && item.Lock == false)
                {
                    bFilter = true;
                }

                if ((MainWindowPreference.eLockState & 4u) != 0u && item.Lock == true)
                {
                    bFilter = true;
                }
            }

            return bFilter;
        }

        /// <summary>
        /// Bit 1 turns the filter on and 127 shows everything. Rating 0 stays with bit 64,
        /// ratings 1 to 5 with bits 2 to 32.
        /// </summary>
        private bool isRemoveRateFilter(CtmListViewItem item)
        {
            return isRemoveLevelFilter(MainWindowPreference.eRateState, item.RatingNo);
        }

        /// <summary>
        /// Same bit layout as the rating filter, for the colour labels 0 (none) to 5.
        /// </summary>
        private bool isRemoveLabelFilter(CtmListViewItem item)
        {
            return isRemoveLevelFilter(MainWindowPreference.eLabelState, item.LabeleColorNo);
        }

        private static bool isRemoveLevelFilter(uint state, int level)
        {
            bool bFilter = false;
            if ((state & 1u) != 0u && (state ^ 127u) != 0u && level >= 0 && level <= 5)
            {
                uint bit = (level == 0) ? 64u : (1u << level);
                if ((state & bit) == 0u)
                {
                    bFilter = true;
                }
            }
            return bFilter;
        }

        /// <summary>
        /// The format filter: bit 1 turns it on, 127 shows every format; X3F, X3I, TIFF, JPEG,
        /// DNG and AVI stay with their bit of BRIREREL_THUMB_DISP_FLAG.
        /// </summary>
        private bool isRemoveFileFilter(CtmListViewItem item)
        {
            uint state = MainWindowPreference.eFileState;
            if ((state & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.FORMAT) == 0u ||
                (state ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.FILEALL) == 0u)
            {
                return false;
            }
            BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG flag;
            switch (item.imageFileInfoItem.imageFileInfo.FileType)
            {
                case EmFileType.FOVb: flag = BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.X3F; break;
                case EmFileType.FOVi: flag = BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.X3I; break;
                case EmFileType.TIFF: flag = BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.TIFF; break;
                case EmFileType.JPEG: flag = BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.JPG; break;
                case EmFileType.DNG: flag = BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.DNG; break;
                case EmFileType.AVI: flag = BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.AVI; break;
                default: return false;
            }
            return (state & (uint)flag) == 0u;
        }

        #endregion

        #region 並び替え

        /// <summary>
        /// Puts the items of the list in the order of the sort preference (name, category, size,
        /// date, rating or label; ties by name), reversed when the inverted sort is on.
        /// </summary>
        private void ctmListViewSort(CtmListView tmpCtmListView)
        {
            SortCompare sortCompare = new SortCompare();
            List<CtmListViewItem> list = ctmListView.Items.ToList();
            IComparer<CtmListViewItem> extension = new ExtensionComparer(ExtensionComparer.ORDER.ASCEND);
            Comparison<CtmListViewItem> byName = (c1, c2) => sortCompare.Compare(c1.FileName, c2.FileName);
            Comparison<CtmListViewItem> compare;
            switch (MainWindowPreference.eSortMode)
            {
                case EListViewSortMode.E_CATEGORY:
                    compare = (c1, c2) => { int c = extension.Compare(c1, c2); return c != 0 ? c : byName(c1, c2); };
                    break;
                case EListViewSortMode.E_SIZE:
                    compare = (c1, c2) => { int c = c1.FileSize.CompareTo(c2.FileSize); return c != 0 ? c : byName(c1, c2); };
                    break;
                case EListViewSortMode.E_DATE:
                    compare = (c1, c2) => { int c = string.CompareOrdinal(c1.Date, c2.Date); return c != 0 ? c : byName(c1, c2); };
                    break;
                case EListViewSortMode.E_RATE:
                    compare = (c1, c2) => { int c = c1.RatingNo.CompareTo(c2.RatingNo); return c != 0 ? c : byName(c1, c2); };
                    break;
                case EListViewSortMode.E_LABEL:
                    compare = (c1, c2) => { int c = c1.LabeleColorNo.CompareTo(c2.LabeleColorNo); return c != 0 ? c : byName(c1, c2); };
                    break;
                default:
                    compare = byName;
                    break;
            }
            // Equal items keep their folder order.
            List<int> order = Enumerable.Range(0, list.Count).ToList();
            order.Sort((a, b) => { int c = compare(list[a], list[b]); return c != 0 ? c : a.CompareTo(b); });
            list = order.Select(i => list[i]).ToList();
            if (MainWindowPreference.bSortInvert)
            {
                list.Reverse();
            }

            CtmListViewItem focused = ctmListView.Items.FocusedItem;
            ctmListView.Items.Clear();
            foreach (CtmListViewItem item in list)
            {
                ctmListView.Items.Add(item);
            }
            if (focused != null)
            {
                ctmListView.Items.FocusedItem = focused;
            }
        }

        #endregion

        #region フォルダ操作（TreeView）

        /// <summary>Keeps the selected folder for pasting as a copy.</summary>
        private void copyFolderFunc()
        {
            m_copyFolderPathTreeView = treeView.treeWnd.SelectedNode;
            m_bCopyFolderFunc = true;
        }

        /// <summary>Keeps the selected folder for pasting as a move.</summary>
        private void cutFolderFunc()
        {
            m_copyFolderPathTreeView = treeView.treeWnd.SelectedNode;
            m_bCopyFolderFunc = false;
        }

        /// <summary>True while a folder is kept for pasting.</summary>
        private bool CtmIsSFFDirCopy()
        {
            return m_copyFolderPathTreeView != null && m_copyFolderPathTreeView.Tag is ShellItem;
        }

        /// <summary>
        /// Makes a new folder in the selected folder, named with the "new folder" text and
        /// " (2)", " (3)"... while that name is taken, and opens its name for editing.
        /// </summary>
        private void makeNewFolderFunc()
        {
            TreeNode node = treeView.treeWnd.SelectedNode;
            ShellItem shItem = (node == null) ? null : node.Tag as ShellItem;
            if (shItem == null || string.IsNullOrEmpty(shItem.Path) || !Directory.Exists(shItem.Path))
            {
                return;
            }
            StringTxtData sData = Utility.GetStringTxt4Control("E_STR_THUMB_DIR_CONTEXT_NEWDIR");
            if (sData == null || string.IsNullOrEmpty(sData.Text))
            {
                return;
            }
            string sNewDir = Path.Combine(shItem.Path, sData.Text);
            string newPath = sNewDir;
            for (int i = 2; Directory.Exists(newPath); i++)
            {
                newPath = sNewDir + " (" + i + ")";
            }
            try
            {
                Directory.CreateDirectory(newPath);
            }
            catch (Exception ex)
            {
                MessageBoxDialogOK m = new MessageBoxDialogOK("E_STR_MSGDLG_ERR_SYSTEM_ERR", ex.Message);
                m.ShowDialog(this);
                m.Dispose();
                return;
            }
            // The node is read again so that the new folder shows, then its name is edited. A
            // placeholder child lets a node without subfolders open (Mono's TreeNode.Expand
            // raises no BeforeExpand for a node without children); reading replaces it.
            node.Collapse();
            node.Nodes.Add("Dummy");
            node.Expand();
            foreach (TreeNode child in node.Nodes)
            {
                ShellItem ci = child.Tag as ShellItem;
                if (ci != null && string.Equals(ci.Path, newPath, StringComparison.OrdinalIgnoreCase))
                {
                    treeView.treeWnd.SelectedNode = child;
                    child.BeginEdit();
                    break;
                }
            }
        }

        #endregion

        #region コンテキストメニュー イベント初期化

        /// <summary>The thumbnail menu runs the same commands as the window's menus.</summary>
        private void initializeContextMenuStripEventHandlerListView()
        {
            LanveNorUtility.InitLog("start initializeContextMenuStripEventHandlerListView()");
            mThumbContextDispColor.Click += mNewReviewColor_Click;
            mThumbContextDispBW.Click += mNewReviewMono_Click;
            mThumbContextDispNew.Click += mNewReview_Click;
            mThumbContextDispFrameCheck.Click += mNewFrameCheck_Click;
            mThumbContextExtractJpeg.Click += mJpeg_Click;
            mThumbContextRotateCw.Click += mRotateExec_R_Click;
            mThumbContextRotateCcw.Click += mRotateExec_L_Click;
            mThumbContextMark.Click += mMark_Click;
            mThumbContextBW.Click += mMono_Click;
            mThumbContextLock.Click += mLock_Click;
            mThumbContextRateOne.Click += mRateOne_Click;
            mThumbContextRateTwo.Click += mRateTwo_Click;
            mThumbContextRateThree.Click += mRateThree_Click;
            mThumbContextRateFour.Click += mRateFour_Click;
            mThumbContextRateFive.Click += mRateFive_Click;
            mThumbContextRateNone.Click += mRateNone_Click;
            mThumbContextLabelRed.Click += mLabelRed_Click;
            mThumbContextLabelYellow.Click += mLabelYellow_Click;
            mThumbContextLabelGreen.Click += mLabelGreen_Click;
            mThumbContextLabelBlue.Click += mLabelBlue_Click;
            mThumbContextLabelPurple.Click += mLabelPurple_Click;
            mThumbContextLabelNone.Click += mLabelNone_Click;
            mThumbContextDelete.Click += mDelete_Click;
            mThumbContextSlideshow.Click += mSlide_Click;
            mThumbContextCut.Click += mCut_Click;
            mThumbContextCopy.Click += mCopy_Click;
            mThumbContextPast.Click += mPast_Click;
            mThumbContextInfo.Click += mInfo_Click;
        }

        /// <summary>The folder menu of the tree.</summary>
        private void initializeContextMenuStripEventHandlerTreeView()
        {
            LanveNorUtility.InitLog("start initializeContextMenuStripEventHandlerTreeView()");
            mThumbDirContextNewDir.Click += contextMenuStripNewDirTreeView;
            mThumbDirContextCopy.Click += contextMenuStripCopyTreeView;
            mThumbDirContextCut.Click += contextMenuStripCutTreeView;
            mThumbDirContextPast.Click += contextMenuStripPastTreeView;
            mThumbDirContextDelete.Click += contextMenuStripDeleteTreeView;
        }

        #endregion

        #region 表示

        /// <summary>Tiles with the file details (TilesRenderer) or plain thumbnails (DefaultRenderer).</summary>
        private void viewInformationThumbSetRenderer(bool bInformationThumbSet, int iThumbValue)
        {
            CtmListView.CtmListViewRenderer renderer;
            if (bInformationThumbSet)
            {
                renderer = new CtmListViewRenderers.TilesRenderer();
                m_ThumbSize = iThumbValue * 10 + ctmListView.ThumnailStepSize;
                ctmListView.ThumbnailSize = new Size(m_ThumbSize, m_ThumbSize);
            }
            else
            {
                renderer = new CtmListViewRenderers.DefaultRenderer();
            }
            ctmListView.SetRenderer(renderer);
        }

        /// <summary>The list button switches between the tiles with details and the thumbnails.</summary>
        private void listStyleChanged(CtmButtonRepair btn)
        {
            if (btn.bSwitchStatus == true)
            {
                viewInformationThumb(6);
            }
            else
            {
                btnBtmList.bSwitchStatus = true;
                viewThumb(MainWindowPreference.iThumbSize);
            }
        }

        /// <summary>
        /// Points a review window at the list item of the same file after the list was read
        /// again, releasing the images kept for the old item.
        /// </summary>
        private void existFile(ReviewWindow revWindowTemp)
        {
            for (int i = 0; i < ctmListView.Items.Count; i++)
            {
                CtmListViewItem item = ctmListView.Items[i];
                if (item.imageFileInfoItem.imageFileInfo.FileName == revWindowTemp.Item.FileName)
                {
                    revWindowTemp.chgDir = ReviewWindow.ChgDir.Original;
                    if (revWindowTemp.Item.imageFileInfoItem.imageThumb != null)
                    {
                        revWindowTemp.Item.imageFileInfoItem.imageThumb.Dispose();
                        revWindowTemp.Item.imageFileInfoItem.imageThumb = null;
                    }
                    if (revWindowTemp.Item.imageFileInfoItem.imagePrintPreview != null)
                    {
                        revWindowTemp.Item.imageFileInfoItem.imagePrintPreview.Dispose();
                        revWindowTemp.Item.imageFileInfoItem.imagePrintPreview = null;
                    }
                    revWindowTemp.Item = item;
                    revWindowTemp.setValueChanged();
                    revWindowTemp.multipleStepFileNo();
                    return;
                }
            }
        }

        /// <summary>
        /// A file the rotation commands change: not locked, and an image (not a movie or an
        /// unknown type).
        /// </summary>
        private bool checkIsRotateFile(CtmListViewItem item)
        {
            if (item == null || item.Lock || item.imageFileInfoItem.imageFileInfo == null)
            {
                return false;
            }
            EmFileType type = item.imageFileInfoItem.imageFileInfo.FileType;
            return type != EmFileType.NON && type != EmFileType.AVI;
        }

        #endregion

        #region ダイアログ

        /// <summary>Shows the photo information palette (one for the program).</summary>
        public void showPhotoDialog(Form owner)
        {
            if (mPhotInfoDialog == null || mPhotInfoDialog.IsDisposed)
            {
                mPhotInfoDialog = new PhotoInfoDialog();
            }
            if (!mPhotInfoDialog.Visible)
            {
                mPhotInfoDialog.Show(owner);
            }
            MainWindowPreference.bOpenInfoPalette = true;
        }

        /// <summary>The photo information palette when it is shown (null when not).</summary>
        internal static PhotoInfoDialog PhotoInfoDialogShown
        {
            get { return (mPhotInfoDialog != null && !mPhotInfoDialog.IsDisposed && mPhotInfoDialog.Visible) ? mPhotInfoDialog : null; }
        }

        /// <summary>The window whose image the photo information palette shows (this window when null).</summary>
        private Form m_photoDialogSource = null;

        /// <summary>The photo information palette shows the selected items.</summary>
        public void setItemToPhotoDialogFromMain()
        {
            m_photoDialogSource = null;
            if (mPhotInfoDialog != null && !mPhotInfoDialog.IsDisposed && mPhotInfoDialog.Visible)
            {
                mPhotInfoDialog.setPhotoInfoFIle(ctmListView);
            }
        }

        /// <summary>
        /// A review window became the active one: the palette shows its image (nothing changes
        /// for a null item, a duplicate image).
        /// </summary>
        public void setItemToPhotoDialogFromRev(ReviewWindow reviewWindow, CtmListViewItem item)
        {
            m_photoDialogSource = reviewWindow;
            if (item != null && PhotoInfoDialogShown != null)
            {
                mPhotInfoDialog.setPhotoInfoFIle(item);
            }
        }

        /// <summary>A review window closes: the palette shows this window's selection again if it showed that window's image.</summary>
        public void removeItemToPhotoDialogFromRev(ReviewWindow reviewWindow)
        {
            if (m_photoDialogSource == reviewWindow)
            {
                setItemToPhotoDialogFromMain();
            }
        }

        /// <summary>The multi-frame editor became the active window: the palette shows its selected frame.</summary>
        public void setItemToPhotoDialogFromXE(X3IEditWindow editWindow, CtmListView list)
        {
            m_photoDialogSource = editWindow;
            if (PhotoInfoDialogShown != null && list.SelectedItems.Count > 0)
            {
                mPhotInfoDialog.setPhotoInfoFIleX3fInX3i(list.SelectedItems[0]);
            }
        }

        private void showSaveImageDialog()
        {
            if (ctmListView.SelectedItems.Count == 0)
            {
                return;
            }
            SaveImageDialogMain dialog = new SaveImageDialogMain(ctmListView);
            isShowDialog = true;
            dialog.ShowDialog(this);
            isShowDialog = false;
            dialog.Dispose();
        }

        public void showPrintDialog(bool isCalledFromReview = false, LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters adjustParam = null, CtmListViewItem revItem = null)
        {
            PrintReviewDialog dialog = new PrintReviewDialog(ctmListView, new List<Image>(), new List<LanveNor.Common.Print.PhotoInfo>(), adjustParam ?? clsAdjustmentParameters, isCalledFromReview, revItem);
            isShowDialog = true;
            dialog.ShowDialog(this);
            isShowDialog = false;
            dialog.Dispose();
        }

        /// <summary>The page setup of the printer that the print dialog uses.</summary>
        public void showPrinterSettig()
        {
            if (LanveNor.Common.Print.PrintManager.DefaultPrintDocument == null)
            {
                LanveNor.Common.Print.PrintManager.DefaultPrintDocument = new PrintDocument();
            }
            using (PageSetupDialog dialog = new PageSetupDialog())
            {
                dialog.Document = LanveNor.Common.Print.PrintManager.DefaultPrintDocument;
                isShowDialog = true;
                dialog.ShowDialog(this);
                isShowDialog = false;
            }
        }

        private void showPreferenceDialog()
        {
            PreferenceDialog dialog = new PreferenceDialog();
            isShowDialog = true;
            dialog.ShowDialog(this);
            isShowDialog = false;
            dialog.Dispose();
            MainWindowUpdate();
        }

        private void showExtractionOfJpegDataDialog()
        {
            ExtractionOfJpegDataDialog dialog = new ExtractionOfJpegDataDialog(ctmListView);
            isShowDialog = true;
            dialog.ShowDialog(this);
            isShowDialog = false;
            dialog.Dispose();
            folderRedisplayProvisional();
        }

        /// <summary>Renames the first selected file, then reads the folder again.</summary>
        private void showSelectRenameDialog()
        {
            if (ctmListView.SelectedItems.Count == 0)
            {
                return;
            }
            ThumbContextRenameDialog dialog = new ThumbContextRenameDialog(ctmListView.SelectedItems[0].FileName);
            isShowDialog = true;
            dialog.ShowDialog(this);
            isShowDialog = false;
            dialog.Dispose();
            ctmListView.thumbnailCacheRebuild();
            folderRedisplayProvisional();
        }

        #endregion
    }
}
