/*
 * Handles the list-and-preview part of an image editing window: it wires the thumbnail context
 * menu, runs the batch settings dialog, turns a tree-view selection into a path, rebuilds the
 * thumbnail list from that path, and keeps toolbar buttons and the list/preview split layout up to
 * date. Control usually goes from a selection or menu event, through m_path, into updateListView.
 * That method rebuilds the items, restores the previous selection and scroll position, and then
 * calls UpdateToolStripButton. The members share form fields: m_path, m_item, m_ThumbSize,
 * m_DispStatus and m_ImageBaseQuickCheck. A periodic timer calls back into any open review
 * windows. Status changes in setDispThumbStatus depend on the previous m_DispStatus, so that field
 * has to reflect the current layout.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;

namespace LanveNor
{
    public partial class X3IEditWindow : System.Windows.Forms.Form
    {
        /* ************************************************ */
        /* Method
        /* ************************************************ */

        //*
        //*		ヘルプマニュアルを表示する
        //*
        public void showSWNDialog()
        {
            String strText;

            // The manual's location is read from the string table under the enum's name. When no
            // entry exists the method returns quietly and opens nothing.
            StringTxtData? stdStringText = Utility.GetStringTxt4Control(StringTextEnums.E_STR_MENU_HELP_HTMLMANUAL.ToString());
            if (stdStringText == null)
            {
                return;
            }

            strText = stdStringText.Text;

            try
            {
                // The looked-up text is passed straight to Process.Start, so it is treated as a
                // file, link or command for the shell to open.
                Process.Start(strText);
            }
            catch (LanveNorException e)
            {
                // The owning window reference is cleared before the application exception is
                // rethrown; any other exception is wrapped by throwDortanexException.
                e.oWindow = null;
                throw e;
            }
            catch (System.Exception e)
            {
                // Any exception that is not already a LanveNorException is handed to
                // throwDortanexException, so callers only need to handle the application's own
                // exception type.
                LanveNorException.throwDortanexException(e);
            }
        }

        #region コンテキストメニュー イベント初期化

        //***********************************************
        // thumbnail menu
        private void initializeContextMenuStripEventHandlerListView()
        {
            // Enables every menu item first and then subscribes the click handlers. Each call adds
            // another subscription to every event, so a second call would run every handler twice
            // per click.
            LanveNorUtility.InitLog("start initializeContextMenuStripEventHandlerListView()");
            initializeContextMenuStripListView();

            mThumbContextDispNew.Click += mReviewWindow_Click;
            mThumbContextSaveImage.Click += mSaveData_Click;
            mThumbContextSaveComposeFlag.Click += mSaveComposeFlag_Click;
            mThumbContextInfo.Click += mInfo_Click;
            mThumbContextCheckAll.Click += mCheckAll_Click;
            // The clockwise item uses the R handler and the counter-clockwise item uses the L
            // handler.
            mThumbContextRotateCw.Click += mRotateExec_R_Click;    // R
            mThumbContextRotateCcw.Click += mRotateExec_L_Click;   // L
            mThumbContextCopy.Click += mCopy_Click;

        }

        private void initializeContextMenuStripListView()
        {
            mThumbContextDispNew.Enabled = true;
            mThumbContextSaveImage.Enabled = true;
            mThumbContextSaveComposeFlag.Enabled = true;
            mThumbContextInfo.Enabled = true;
            mThumbContextCheckAll.Enabled = true;
            mThumbContextRotateCw.Enabled = true;
            mThumbContextRotateCcw.Enabled = true;
            mThumbContextCopy.Enabled = true;

            // The picture-box zoom items are enabled here as well, alongside the thumbnail menu
            // items.
            mPictBoxZoom400.Enabled = true;
            mPictBoxZoom200.Enabled = true;
            mPictBoxZoomFit.Enabled = true;
            mPictBoxZoomSameSize.Enabled = true;

        }
        void showSelectRenameDialog()
        {
            ThumbContextRenameDialog? oRenameDialog = null;
            // The array is sized to the whole selection, but the loop below stops after the first
            // item. Only the first selected file name reaches the dialog. With nothing selected,
            // the array has length 0 and indexing element 0 throws.
            String[] strTempArray = new String[ctmListView.SelectedItems.Count];
            int iIndex = 0;
            foreach (CtmListViewItem tempItem in ctmListView.SelectedItems)
            {
                strTempArray[iIndex++] = tempItem.FileName;
                break;
            }

            oRenameDialog = new ThumbContextRenameDialog(strTempArray[0]);
            oRenameDialog.ShowDialog();
            oRenameDialog.Dispose();

            // The cache is rebuilt and the folder redisplayed however the dialog was closed, so a
            // rename made inside it shows up in the list.
            ctmListView.thumbnailCacheRebuild();
            folderRedisplayProvisional();
        }

        #endregion

        #region コンテキストメニュー イベント初期化
        /**
         *	"初期化" - ContextMenuTreeView
         */
        //***********************************************
        // folder menu
        private void initializeContextMenuStripEventHandlerTreeView()
        {
            LanveNorUtility.InitLog("start initializeContextMenuStripEventHandlerTreeView()");
            initializeContextMenuStripTreeView();
        }

        private void initializeContextMenuStripTreeView()
        {
        }
        #endregion

        #region バッチ処理ダイアログ

        /// <summary>
        /// Batch_Click
        /// </summary>
        public void BatchSetting()
        {
            // Stops when no list item has the file type tested by existX3File.
            if (!existX3File())
            {
                return;
            }

            //変更系レビューウィンドウの確認メッセージ
            if (!showCloseReviewWindowMsgDialog())
            {
                return;
            }

            BatchSettingDialog batchSetting = new BatchSettingDialog(ctmListView);

            // Refreshes the capability list from the MainProcess singleton, then creates fresh
            // capability and adjustment objects for InitAdjustParam to fill. Each batch run
            // therefore starts from newly initialised parameters, not from those of an earlier
            // run.
            getDllCapabilityDataList();
            clsDllCapabilityData = new ClassDllCapabilityData();
            clsAdjustmentParameters = new ClassAdjustmentParameters();

            BusinessLogic.InitAdjustParam(clsDllCapabilityData, clsAdjustmentParameters);

            batchSetting.Capability = clsDllCapabilityData;
            batchSetting.AdjustParam = clsAdjustmentParameters;

            // On Cancel the dialog is disposed and the list is left as it was. Only a confirmed
            // dialog leads to updateListView.
            if (batchSetting.ShowDialog() == DialogResult.Cancel)
            {
                batchSetting.Dispose();
                return;
            }

            batchSetting.Dispose();

            updateListView();

        }


        private void getDllCapabilityDataList()
        {
            MainProcess? mp = MainProcess.getInstance();
            // Copies the reference held by the singleton, so this field and MainProcess share one
            // list.
            clsDllCapabilityDataList = mp.clsDllCapabilityDataList;
        }

        //X3Fのみチェックする
        private bool existX3File()
        {
            // Returns true at the first item whose file type string is exactly "FOVb", compared
            // case-sensitively. An empty list returns false.
            for (int i = 0; i < ctmListView.Items.Count; i++)
            {
                String strFileType = ctmListView.Items[i].imageFileInfoItem.imageFileInfo.FileType.ToString();

                if (strFileType == "FOVb")
                {
                    return true;
                }
            }
            return false;
        }


        private bool showCloseReviewWindowMsgDialog()
        {
            // With no review window open there is nothing to confirm, so the batch may go ahead.
            if (!existPreviewWindow())
            {
                return true;
            }

            String strText = StringTextUtility.GetStringText("E_STR_MSGDLG_TITLE_CAUTION");
            StringTxtData stdTitle = PreferenceManager.getStringTxtData(strText);
            // The dialog body comes from the message key, and the window title is the caution text
            // from the preference string table.
            MessageBoxDialogOK msgDlg = new MessageBoxDialogOK("E_STR_MSGDLG_CLOSE_REVIEW_MSG", (string)null)
            {
                Text = stdTitle.Text
            };
            if (msgDlg.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            // Once the user confirms, showClosingReviewWindowMsgDialog is called before returning
            // true.
            showClosingReviewWindowMsgDialog();
            return true;

        }

        private bool existPreviewWindow()
        {
            MainProcess? mp = MainProcess.getInstance();
            ReviewWindowInfoItem[] items = mp.reviewWindowInfoManagement.reviewWindowInfoItemArray;
            // Returns true as soon as any slot in the review window table holds a form. A table
            // with only empty slots returns false.
            foreach (ReviewWindowInfoItem item in items)
            {
                if (item.ReviewWindowForm != null)
                {
                    return true;
                }

            }

            return false;
        }

        /// <summary>
        /// フレームチェックウィンドウが開いているかを返します
        /// </summary>
        public bool existFrameCheckWindow()
        {
            MainProcess? mp = MainProcess.getInstance();
            FrameCheckWindowInfoItem[] items = mp.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray;
            // Same scan as existPreviewWindow, but over the frame check window table.
            foreach (FrameCheckWindowInfoItem item in items)
            {
                if (item.FrameCheckWindowForm != null)
                {
                    return true;
                }

            }

            return false;
        }

        private void getAdjustParam(BatchSettingDialog dlg, ClassAdjustmentParameters AdjustParam)
        {
        }
        private void setAdjustParam(ClassAdjustmentParameters AdjustParam)
        {
            int iCount = 0;
            // Counts items whose file type string is "FOVb", using the same test as existX3File,
            // into a local counter.
            for (int i = 0; i < ctmListView.Items.Count; i++)
            {
                String strFileType = ctmListView.Items[i].imageFileInfoItem.imageFileInfo.FileType.ToString();

                if (strFileType == "FOVb")
                {
                    iCount++;
                }
            }
        }

        #endregion
        /***********************************************
         ***********************************************/
        #region TreeView

        private void afterSelectTreeView(TreeViewEventArgs e)
        {
            // Nodes without a ShellItem tag are ignored. In that case m_path and the window state
            // are left untouched.
            if (e.Node.Tag == null)
            {
                return;
            }
            ShellItem item = (ShellItem)e.Node.Tag;

            if (item.Path != null)
            {
                try
                {
                    // An existing directory goes to scanFolder, which sets m_path and rebuilds the
                    // list.
                    if (Directory.Exists(item.Path))
                    {

                        scanFolder(item.Path);

                    }
                    else
                    {
                        // When the path is not an existing directory, the list is emptied and
                        // m_path is cleared. A later updateListView then returns at once.
                        ctmListView.ClearListItems();
                        ctmListView.SuspendLayout();
                        ctmListView.ResumeLayout();
                        m_path = null;
                    }

                }
                catch (Exception)
                {
                    // On any exception the list is cleared the same way, but the method returns
                    // before MainWindowUpdate and treeviewBottomLabelUpdate run.
                    ctmListView.ClearListItems();
                    ctmListView.SuspendLayout();
                    ctmListView.ResumeLayout();
                    m_path = null;
                    return;
                }
            }
            else
            {
                // A node with no path clears m_path but still refreshes the main window below.
                m_path = null;
            }

            MainWindowUpdate();
            treeviewBottomLabelUpdate();

        }

        private void scanFolder(String FullPath)
        {
            List<String> files = new List<string>();
            // m_path is assigned before the scan. If a pattern lookup throws, the method returns
            // with m_path already set but without rebuilding the list.
            m_path = FullPath;

            // Directory.GetFiles runs once per filter pattern returned for the mask 127u. Any
            // failure stops the scan and skips the list update.
            foreach (String pattern in MainWindowPreference.getFormatFilterString(127u))
            {
                try
                {
                    files.AddRange(Directory.GetFiles(FullPath, pattern));
                }
                catch (Exception)
                {
                    return;
                }
            }

            // The list is rebuilt from m_path, not from the gathered file names.
            updateListView();
        }


        private void scanFolder()
        {
            List<String> files = new List<string>();

            foreach (String pattern in MainWindowPreference.getFormatFilterString(127u))
            {
                try
                {
                    // Scans the folder that contains m_path. If m_path is null, GetDirectoryName
                    // returns null and GetFiles throws ArgumentNullException, which the catch
                    // turns into an early return.
                    files.AddRange(Directory.GetFiles(Path.GetDirectoryName(m_path), pattern));
                }
                catch (Exception)
                {
                    return;
                }
            }
            updateListView();

        }


        void treeviewBottomLabelUpdate()
        {
        }

        #endregion


        //***********************************************
        // WatchDog
        //***********************************************
        #region WatchDog
        private void m_Watcher_Tick(object sender, EventArgs e)
        {
            // The timer is stopped while the tick runs so a slow pass cannot overlap the next
            // tick. It is restarted at the end.
            m_Watcher.Enabled = false;
            if (this.OwnedForms.Length <= 1)
            {
                // Review windows are only notified when this form owns no windows, or when the
                // only owned window is a PhotoInfoDialog. Any other dialog on top postpones the
                // check to a later tick.
                if (this.OwnedForms.Length == 0 || (this.OwnedForms[0].GetType() == typeof(PhotoInfoDialog)))
                {
                    List<BusinessLogic.ClassRevWindowsInfo> listRevWindowsInfo = new List<BusinessLogic.ClassRevWindowsInfo>();
                    BusinessLogic.getRevWindowRunCount(listRevWindowsInfo);
                    for (int cnt = 0; cnt < listRevWindowsInfo.Count; cnt++)
                    {
                        // Window ids are 1-based while the info array is 0-based, hence the -1. An
                        // id of 1 maps to slot 0.
                        ReviewWindow? tempWindow = m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[listRevWindowsInfo[cnt].iWindowId - 1].ReviewWindowForm as ReviewWindow;
                        tempWindow.watcher_Changed();
                    }
                }
            }
            // Re-arms the timer at 3000 ms, so checks repeat about every three seconds after each
            // pass ends.
            m_Watcher.Interval = 3000;
            m_Watcher.Enabled = true;
        }

        public void watchTickImmediately()
        {
            if (m_Watcher != null)
            {
                // Runs the tick handler at once with null arguments. The handler ignores them, and
                // the timer is stopped and restarted as in a normal tick.
                m_Watcher_Tick(null, null);
            }
        }

        #endregion


        //***********************************************
        // ListView Utilities
        //***********************************************
        #region リストビューユーティリティ


        /* ************************************************ */
        /* Event
        /* ************************************************ */

        private void ctmListView_SelectionChanged(object sender, EventArgs e)
        {
            MainWindowUpdate();
        }

        #endregion

        #region サムネイルサイズ変更

        private void changeThumbSizeL()
        {
            // Grows by one step only while below the maximum. The size is reassigned either way,
            // so the list is refreshed even at the limit.
            if (m_ThumbSize < ctmListView.ThumnailMaxSize)
            {
                m_ThumbSize += ctmListView.ThumnailStepSize;
            }
            ctmListView.ThumbnailSize = new Size(m_ThumbSize, m_ThumbSize);
        }

        private void changeThumbSizeS()
        {
            // Shrinks by one step only while above the minimum, and likewise reassigns the size
            // every time.
            if (m_ThumbSize > ctmListView.ThumnailMinSize)
            {
                m_ThumbSize -= ctmListView.ThumnailStepSize;
            }
            ctmListView.ThumbnailSize = new Size(m_ThumbSize, m_ThumbSize);
        }

        private void changeThumbSizeFree()
        {
            // Maps the slider to pixels as value * 10 + step. For example, slider 12 with a step
            // of 10 gives 12 * 10 + 10 = 130, so the thumbnails become 130x130.
            m_ThumbSize = m_ThumbSlider.ctmSlider.Value * 10 + ctmListView.ThumnailStepSize;
            ctmListView.ThumbnailSize = new Size(m_ThumbSize, m_ThumbSize);
            // The stored preference is the raw slider value, not the pixel size. viewThumb later
            // receives this slider value.
            XEWindowPreference.iThumbSize = m_ThumbSlider.ctmSlider.Value;
        }

        #endregion

        #region ListView更新

        /// <summary>
        /// リスト更新
        /// </summary>
        public void updateListView()
        {
            // Without a path there is nothing to load, and the current list is left unchanged.
            if (m_path == null)
            {
                return;
            }
            CtmListView tempListView = new CtmListView();

            int iScrollTemp = 0;
            List<String> strSelectTemp = new List<string>();
            // Selected file names and the scroll offset are saved before the list is cleared, so
            // they can be restored after the rebuild.
            if ((ctmListView.Items != null) && (ctmListView.SelectedItems != null) && (ctmListView.SelectedItems.Count > 0))
            {
                strSelectTemp = ctmListView.SelectedItems.Select(ex => ex.FileName).ToList();
                iScrollTemp = ctmListView.iScrollValue;
            }

            try
            {
                // Clears the thumbnail cache and items before loading, so no thumbnail from the
                // previous content is reused.
                ctmListView.ClearThumbnailCache();
                ctmListView.ClearListItems();
                ctmListView.SuspendLayout();
                ctmListView.FolderPath = Path.GetDirectoryName(m_path);
                int iSortNum = 0;

                EmReturn emret = EmReturn.OK;
                FileIOReadWrite clsFileIO = new FileIOReadWrite();
                // Items are added only when openRead reports OK. For any other result the list
                // stays empty after the clear above.
                emret = clsFileIO.openRead(m_path);
                //表示可能なファイルなら
                if (emret == EmReturn.OK)
                {
                    // Only the exact extensions ".x3i" and ".X3I" are expanded into their
                    // contained entries. Mixed case such as ".X3i" falls through and is added as a
                    // single item.
                    if (Path.GetExtension(m_path).Equals(".x3i") || Path.GetExtension(m_path).Equals(".X3I"))
                    {
                        for (int i = 0; i < m_item.imageFileInfoItem.imageFileInfo.x3fDataList.Count(); i++)
                        {
                            ImageFileInfo info = m_item.imageFileInfoItem.imageFileInfo.x3fDataList[i];
                            String strFullPath = info.FileName;
                            // The display name is the entry's file name without extension, plus
                            // "_" and its SortNum. For example, entry "IMG01.X3F" with SortNum 3
                            // shows as "IMG01_3", which keeps repeated source files apart.
                            String strFileName = Path.GetFileNameWithoutExtension(strFullPath) + "_" + info.SortNum.ToString();

                            // The entries come from m_item's loaded file info, not from the file
                            // just opened, so m_item must already describe the file at m_path.
                            ctmListView.Items.Add(strFullPath, strFileName, info, m_item.imageFileInfoItem.imageFileInfo);
                        }
                    }
                    else
                    {
                        ctmListView.Items.Add(m_path);
                    }
                    iSortNum++;
                }


                // Reselects each rebuilt item whose FileName matches a saved name. If several
                // items share a name, all of them are selected.
                foreach (CtmListViewItem item in ctmListView.Items)
                {
                    List<String> strJudgeSel = strSelectTemp.Where(ex => ex == item.FileName).ToList();
                    if ((strJudgeSel != null) && (strJudgeSel.Count > 0))
                    {
                        item.Selected = true;
                    }
                }

                // Button states are recomputed while layout is still suspended, so they reflect
                // the new items and selection.
                UpdateToolStripButton();

                ctmListView.ResumeLayout();
                ctmListView.CreateSafeItems();

                //前のスクロール位置に戻す
                if (iScrollTemp > 0)
                {
                    ctmListView.iScrollValue = iScrollTemp;
                }

            }
            catch (LanveNorException spe)
            {
                throw spe;
            }
            catch (System.Exception e)
            {
                LanveNorException.throwDortanexException(e);
            }
            finally
            {
                // The temporary list view is disposed whether loading succeeds or throws.
                tempListView.Dispose();
            }
        }

        #endregion

        #region viewInformationThumb

        #region viewInformationThumbSetRenderer

        void viewInformationThumbSetRenderer(bool bInformationThumbSet, int iThumbValue)
        {
            CtmListView.CtmListViewRenderer m_renderer = null;
            // Tiles mode also resizes thumbnails with the slider formula value * 10 + step.
            // Default mode keeps the current size.
            if (bInformationThumbSet)
            {
                m_renderer = new CtmListViewRenderers.TilesRenderer();
                m_ThumbSize = iThumbValue * 10 + ctmListView.ThumnailStepSize;
                ctmListView.ThumbnailSize = new Size(m_ThumbSize, m_ThumbSize);
            }
            else
            {
                m_renderer = new CtmListViewRenderers.DefaultRenderer();
            }

            if (m_renderer != null)
            {
                ctmListView.SetRenderer(m_renderer);
            }
        }
        #endregion

        #endregion

        #region リストスタイル切替
        private void listStyleChanged(CtmButtonRepair btn)
        {
            // When the switch is on, the information view is shown with the fixed value 6.
            // Otherwise the plain thumbnail view uses the stored slider preference.
            if (btn.bSwitchStatus == true)
            {
                viewInformationThumb(6);
            }
            else
            {
                // The switch status is set to true before viewThumb is called.
                btnBtmList.bSwitchStatus = true;
                viewThumb(XEWindowPreference.iThumbSize);
            }
        }
        #endregion

        #region 更新できるかを判断

        private void existFile(ReviewWindow revWindowTemp)
        {
            // Looks for the list item that holds the same file as the review window. Without a
            // match nothing changes.
            for (int i = 0; i < ctmListView.Items.Count; i++)
            {
                CtmListViewItem item = ctmListView.Items[i];
                if (item.imageFileInfoItem.imageFileInfo.FileName == revWindowTemp.Item.FileName)
                {
                    revWindowTemp.chgDir = ReviewWindow.ChgDir.Original;
                    // The cached thumbnail and print preview images of the review window's old
                    // item are disposed and cleared before that item is replaced.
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
                    // After the swap, the window is told its value changed and its file number is
                    // recomputed against the new item. Only the first match is used.
                    revWindowTemp.Item = item;
                    revWindowTemp.setValueChanged();
                    revWindowTemp.multipleStepFileNo();
                    return;
                }
            }
        }
        #endregion


        #region fFilter_Checkboxとfullpathをすりあわせて判断し結果を返す
        private bool checkFilterModeOfMark(ImageFileInfo info, EListViewStateFilter filter)
        {
            uint judgeValue = 0;
            bool judgeResult = false;
            // For E_ONLY_MARK, the result is false only when the mark tag can be read and bit 0 is
            // set. E_ONLY_NONMARK gives the opposite for every case. Unlisted filters return
            // false.
            switch (filter)
            {
                case EListViewStateFilter.E_ONLY_MARK:
                    // If the mark tag cannot be read, it counts as unmarked: E_ONLY_MARK yields
                    // true and E_ONLY_NONMARK yields false.
                    if (FileIOUtility.getFileTagMarkValue(info, ref judgeValue))
                    {
                        if ((judgeValue & 1u) != 0)
                        {
                            judgeResult = false;

                        }
                        else
                        {
                            judgeResult = true;
                        }
                    }
                    else
                    {
                        judgeResult = true;

                    }
                    break;
                case EListViewStateFilter.E_ONLY_NONMARK:
                    if (FileIOUtility.getFileTagMarkValue(info, ref judgeValue))
                    {
                        if ((judgeValue & 1u) != 0)
                        {
                            judgeResult = true;

                        }
                        else
                        {
                            judgeResult = false;
                        }
                    }
                    else
                    {
                        judgeResult = false;

                    }
                    break;



                case EListViewStateFilter.E_ONLY_MONO:
                    // The mono filters only test whether the black-and-white tag can be read. The
                    // value read into judgeValue is not inspected.
                    if (FileIOUtility.getFileTag_BwValue(info, ref judgeValue))
                    {
                        judgeResult = false;
                    }
                    else
                    {
                        judgeResult = true;

                    }

                    break;
                case EListViewStateFilter.E_ONLY_NONMONO:
                    if (FileIOUtility.getFileTag_BwValue(info, ref judgeValue))
                    {
                        judgeResult = true;
                    }
                    else
                    {
                        judgeResult = false;

                    }
                    break;
                default:
                    break;
            }
            return judgeResult;
        }

        private bool checkFilterModeOfLock(String filename, EListViewStateFilter filter)
        {
            bool judgeResult = false;

            // File.GetAttributes throws for a path that does not exist, so the file must exist
            // before this is called.
            FileAttributes attribute = System.IO.File.GetAttributes(filename);
            switch (filter)
            {
                case EListViewStateFilter.E_ONLY_LOCK:
                    // E_ONLY_LOCK yields false for a read-only file and true otherwise.
                    // E_ONLY_NONLOCK gives the opposite. Other filters return false.
                    if ((attribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        judgeResult = false;
                    }
                    else
                    {
                        judgeResult = true;

                    }


                    break;
                case EListViewStateFilter.E_ONLY_NONLOCK:
                    if ((attribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        judgeResult = true;
                    }
                    else
                    {
                        judgeResult = false;

                    }
                    break;
                default:
                    break;
            }
            return judgeResult;
        }

        #endregion

        #region ツールバーのボタンの制御

        /// <summary>
        /// ツールバーのボタンの制御
        /// </summary>
        public void UpdateToolStripButton()
        {
            // Toolbar buttons are set first. The menu DropDownOpening handlers are then called
            // directly with null event arguments, so the menu item states are recomputed without
            // opening the menus.
            FileButtonControl();
            EditButtonControl();
            QuickCheckButtonContorol();
            this.mFile_DropDownOpening(this, null);
            this.mEdit_DropDownOpening(this, null);
            this.mDisplay_DropDownOpening(this, null);
        }

        private void FileButtonControl()                                        // ボタン：制御
        {
            try
            {
                int iReviewNo = 0;
                // The loupe lock state and review number are read on every call and passed to each
                // FuncMenuEnable check.
                bool bReview = MainWindow.GetReviewLoupeLock(ref iReviewNo);
                this.btnX3I.Enabled 
                    = !m_item.Lock && isChangeCheckState();        // X3I保存
                this.btnImgSave.Enabled
                    = FuncMenuEnable.IsX3IFileSave(ctmListView, bReview);       // 画像をJPEG保存
                this.btnInfo.Enabled
                    = FuncMenuEnable.IsMainFilePhotoInfo(ctmListView, bReview); // 画像情報
                this.btnPrt.Enabled
                    = FuncMenuEnable.IsMainFilePrint(ctmListView, bReview);     // 印刷
                this.btnReview.Enabled
                    = FuncMenuEnable.IsX3IFileOpenNew_SEPARATE( 
                    ctmListView, bReview, iReviewNo);                           // 次画面 

            }
            catch (LanveNorException spe)
            {
                throw spe;
            }
            catch (System.Exception e)
            {
                LanveNorException.throwDortanexException(e);
            }

        }

        private void EditButtonControl()                                        // 編集：制御
        {
            try
            {
                int iReviewNo = 0;
                bool bReview = MainWindow.GetReviewLoupeLock(ref iReviewNo);
                this.btnAllCheck.Enabled   // 全選択/全解除
                    = FuncMenuEnable.IsX3IFileFlagOn(ctmListView, bReview);
                this.btnRotate_R.Enabled
                    = !m_item.Lock &&
                    FuncMenuEnable.IsX3IEditRotateR( 
                    ctmListView, bReview);		                            // 右回転
                this.btnRotate_L.Enabled
                    = !m_item.Lock &&
                    FuncMenuEnable.IsX3IEditRotateL( 
                    ctmListView, bReview);		                            // 左回転
                this.btnX3F.Enabled
                    = FuncMenuEnable.IsX3ICopy( 
                    ctmListView, bReview);		                                // X3Fコピー

            }
            catch (LanveNorException spe)
            {
                throw spe;
            }
            catch (System.Exception e)
            {
                LanveNorException.throwDortanexException(e);
            }
        }

        private void QuickCheckButtonContorol()                                 // 瞬間チェック：制御
        {
            try
            {
                int iTemp = 0;
                bool bFlag = MainWindow.GetReviewLoupeLock(ref iTemp);
                bool bOpen = !bFlag && (pictBox.Image != null);
                // While the review loupe lock is on, the list slider and the list style button are
                // disabled.
                toolStripMultiSlider.Enabled = !bFlag;                          // ファイル一覧表示状態スライダ
                btnBtmList.Enabled = !bFlag;                                    // ファイル一覧表示切替ボタン
                // The fit, same-size and zoom controls also need an image in the picture box, so
                // they stay disabled until a quick-check image is loaded.
                m_MultiCtrlRight.btnFitin.Enabled = !bFlag && pictBox.Image != null; // フィットボタン
                m_MultiCtrlRight.btnSame.Enabled = !bFlag && pictBox.Image != null; // 原寸ボタン
                m_MultiCtrlRight.ctmCmbZoom.Enabled = !bFlag && pictBox.Image != null; // コンボボックス

            }
            catch (LanveNorException spe)
            {
                throw spe;
            }
            catch (System.Exception e)
            {
                LanveNorException.throwDortanexException(e);
            }

        }
        #endregion

        public bool Exposure
        {
            get
            {
                return m_Exposure;
            }
            set
            {
                m_Exposure = value;
            }
        }

        public ImageFileInfo? imageFileInfoTmp
        {
            get
            {
                return m_imageFileInfo;
            }
            set
            {
                m_imageFileInfo = value;
            }
        }

        #region サムネイル表示エリアのリサイズ (ファイル一覧状態)

        public void ResizeThumbArea()
        {

            // Thumbnail-only and undefined layouts have no split to resize. Otherwise the current
            // status is reapplied to recompute sizes from the panel's new dimensions.
            if ((m_DispStatus == E_DISP_THUMB_STATUS.E_DISP_THUMB) || (E_DISP_THUMB_STATUS.E_DISP_Undefined == m_DispStatus))
            {
                return;
            }

            setDispThumbStatus(m_DispStatus);
        }
        #endregion

        #region 画像ビューの再読み込み・回転
        public void ReloadQuickCheckImage()
        {
            // Redraws the quick-check image through the same path used when a split layout opens.
            dispThumbPictBox();
        }

        public void RotateQuickCheckImage(System.Drawing.RotateFlipType rotateType)
        {
            if (m_ImageBaseQuickCheck == null)
            {
                return;
            }

            // The rotation is applied in place to the base image, so later reloads of this field
            // show it rotated.
            m_ImageBaseQuickCheck.RotateFlip(rotateType);

            Image? imageTmp = m_ImageBaseQuickCheck;

            pictBox.Image = imageTmp;
            // The scroll position is reset after rotation, because the image's width and height
            // may have swapped. The float scroll values are then copied from the integer ones
            // before the view is redrawn.
            pictBox.setInitialScrollPoint();
            pictBox.HScroll.fValue = pictBox.HScroll.iValue;
            pictBox.VScroll.fValue = pictBox.VScroll.iValue;
            pictBox.setViewScrollAndPict();
        }
        #endregion

        #region '表示エリアの状態を変更する(瞬間チェック)
        private void setDispThumbStatus(E_DISP_THUMB_STATUS status)
        {
            // The previous status is kept because the transitions below act differently depending
            // on which layout the window is leaving.
            E_DISP_THUMB_STATUS preStatus = m_DispStatus;

            m_DispStatus = status;
            bool bEnabled = false;

            int imageThumbAreaHeight = pnlThumbMain.Size.Height;
            int imageThumbAreaWidth = pnlThumbMain.Size.Width;

            Size pbSize = new Size(m_ThumbSize, m_ThumbSize);

            // In list style the list row is sized for a fixed 235x130 cell. In thumbnail style,
            // sizes of 90 or less lose 17 pixels of height.
            if (btnBtmList.bSwitchStatus == true)
            {
                pbSize.Width = 235;
                pbSize.Height = 130;

            }
            else
            {
                if (m_ThumbSize <= 90)
                {
                    pbSize.Height -= 17;
                }
            }


            switch (status)
            {
                case E_DISP_THUMB_STATUS.E_DISP_THUMB:
                    {
                        bEnabled = false;
                        // Going back to thumbnail-only clears the preview and disposes the cached
                        // quick-check image, so that image is not kept in memory while hidden.
                        pictBox.ClearImage();
                        if (m_ImageBaseQuickCheck != null)
                        {
                            m_ImageBaseQuickCheck.Dispose();

                        }
                        m_ImageBaseQuickCheck = null;
                        if (btnBtmList.bSwitchStatus == true)
                        {
                            viewInformationThumb(6);
                        }
                        else
                        {
                            viewThumb(XEWindowPreference.iThumbSize);
                        }

                        splChangeDisp.Visible = false;
                        pictBox.Visible = false;
                        ctmListView.Dock = DockStyle.Fill;
                        ctmListView.m_bScrollBtnStint = false;
                        break;
                    }

                case E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL:
                    {
                        bEnabled = true;
                        // Leaving thumbnail-only shows the splitter and preview first.
                        if (preStatus == E_DISP_THUMB_STATUS.E_DISP_THUMB)
                        {
                            splChangeDisp.Visible = true;
                            pictBox.Visible = true;
                            pictBox.Dock = DockStyle.Fill;
                        }
                        splChangeDisp.m_bIsSplitterH = true;

                        // When switching from another layout, the splitter is hidden while it and
                        // the list are moved, then shown again afterwards.
                        if (preStatus != E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
                        {
                            splChangeDisp.Visible = false;
                        }

                        splChangeDisp.Location = new Point(0, imageThumbAreaHeight / 2);
                        splChangeDisp.Dock = DockStyle.Bottom;
                        splChangeDisp.Size = new Size(imageThumbAreaWidth, splChangeDisp.Size.Height);

                        // The list is docked at the bottom with height pbSize.Height + 23 +
                        // scrollbar height. With a 600-pixel panel, a 130 cell and a 17-pixel
                        // scrollbar, the list is 170 high and placed at y = 430.
                        ctmListView.Location = new Point(0, imageThumbAreaHeight - pbSize.Height - 23 - ctmListView.HScrollBar.Height);
                        ctmListView.Dock = DockStyle.Bottom;
                        ctmListView.Size = new Size(imageThumbAreaWidth, pbSize.Height + 23 + ctmListView.HScrollBar.Height);
                        if (preStatus != E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
                        {
                            splChangeDisp.Visible = true;
                        }

                        ctmListView.Refresh();
                        // Scroll button stinting is turned on only in the horizontal layout. The
                        // other branches turn it off.
                        ctmListView.m_bScrollBtnStint = true;
                        // The preview image is loaded only when coming from thumbnail-only.
                        // Switching between split layouts keeps the image already shown.
                        if (preStatus == E_DISP_THUMB_STATUS.E_DISP_THUMB)
                        {
                            dispThumbPictBox();
                        }
                        break;
                    }
                case E_DISP_THUMB_STATUS.E_DISP_VERTICAL:
                    {
                        bEnabled = true;
                        if (preStatus == E_DISP_THUMB_STATUS.E_DISP_THUMB)
                        {
                            splChangeDisp.Visible = true;
                            pictBox.Visible = true;
                            pictBox.Dock = DockStyle.Fill;
                        }

                        splChangeDisp.m_bIsSplitterH = false;
                        if (preStatus != E_DISP_THUMB_STATUS.E_DISP_VERTICAL)
                        {
                            splChangeDisp.Visible = false;
                        }

                        splChangeDisp.Location = new Point(imageThumbAreaWidth / 2, 0);
                        splChangeDisp.Dock = DockStyle.Right;
                        splChangeDisp.Size = new Size(splChangeDisp.Size.Width, imageThumbAreaHeight);

                        // The list is docked on the right with width pbSize.Width + 30. With an
                        // 800-pixel panel and a 235 cell, the list is 265 wide and placed at x =
                        // 535.
                        ctmListView.Location = new Point(imageThumbAreaWidth - pbSize.Width - 30, 0);
                        ctmListView.Dock = DockStyle.Right;

                        ctmListView.Size = new Size(pbSize.Width + 30, imageThumbAreaHeight);
                        if (preStatus != E_DISP_THUMB_STATUS.E_DISP_VERTICAL)
                        {
                            splChangeDisp.Visible = true;
                        }

                        if (preStatus == E_DISP_THUMB_STATUS.E_DISP_THUMB)
                        {
                            dispThumbPictBox();
                        }
                        ctmListView.m_bScrollBtnStint = false;
                        break;
                    }
                default:
                    ctmListView.m_bScrollBtnStint = false;
                    break;


            }

            // Only the thumbnail-only state writes bEnabled (false there) to the fit and zoom
            // controls. Split layouts leave those controls as they were.
            if (status == E_DISP_THUMB_STATUS.E_DISP_THUMB)
            {
                m_MultiCtrlRight.btnFitin.Enabled = bEnabled;
                m_MultiCtrlRight.ctmCmbZoom.Enabled = bEnabled;
            }

            // After any change, the list is asked to bring its top item into view.
            ctmListView.TopItemVisible();

        }


        #endregion

    }
}
