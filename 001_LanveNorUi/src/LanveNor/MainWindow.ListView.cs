/*
 * Main-window logic that opens or reloads review windows for a list item, refreshes the update
 * indicators, and rebuilds the thumbnail list when a folder is chosen. Choosing a tree node calls
 * scanFolder, which sets m_path and calls updateListView. updateListView rebuilds ctmListView and
 * then starts image preloading through getPreInputImages. The update-check results are kept in
 * m_update, m_lens and m_updateAndLens. preUpdateStatus fills them, and updateAppStatus and
 * updateLensStatus later clear parts of them. Each of the three pushes the combined value to
 * revbtns and to every open review window. Review windows are tracked in
 * m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray, which several methods here
 * read and write.
 */
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.DownloadManager;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using LanveNor.Main.MainProcess;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;
using System.Drawing;

namespace LanveNor
{
    /// <summary>
    /// メインウィンドウ
    /// </summary>
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Updates the status of the review window.
        /// </summary>
        /// <param name="iReviewWindowNo">The i review window no.</param>
        /// <param name="eRunKind">Kind of the e run.</param>
        /// <param name="eProcMode">The proc mode.</param>
        private void runReviewWindowJudgment(int iReviewWindowNo, E_REVWINDOW_RUN_KIND eRunKind, CtmListViewItem clsItem,
            EProcessMode eProcMode, List<int> targetFlameList)
        {
            // iReviewWindowNo is 1-based. Both the lookup of an existing window and the final
            // store use index iReviewWindowNo - 1, so callers pass 1 or more.
            ReviewWindow rvForm = null;

            // The item always leaves here with Rotate false, whichever path below then uses it.
            if (clsItem.Rotate == true)
            {
                clsItem.Rotate = false;
            }
            // The two EXISTING kinds reload a form that is already open, and the two NEW kinds
            // construct one. The TEMP variants pass DuplicateImage.Duplicate and the others pass
            // DuplicateImage.Non. E_UNNECESSARY leaves rvForm null, so nothing after the switch
            // runs.
            switch (eRunKind)
            {
                case E_REVWINDOW_RUN_KIND.E_EXISTING_WINDOW:
                    rvForm = (ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[
                        iReviewWindowNo - 1].ReviewWindowForm;
                    // When the requested slot is empty, the form in the first occupied slot is
                    // reused, scanning from index 0 upward.
                    if (rvForm == null)
                    {
                        for (int i = 0; i < m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray.Length; i++)
                        {
                            if (m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm != null)
                            {
                                rvForm = (ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm;
                                break;
                            }
                        }
                    }
                    // The reused form is reloaded with clsItem in place; no new window is created.
                    rvForm.runReloadForm(clsItem, DuplicateImage.Non);
                    break;
                // Same slot lookup and fallback as above, but the form reloads the item as a
                // duplicate image.
                case E_REVWINDOW_RUN_KIND.E_EXISTING_WINDOW_TEMP:
                    rvForm = (ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[
                        iReviewWindowNo - 1].ReviewWindowForm;
                    if (rvForm == null)
                    {
                        for (int i = 0; i < m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray.Length; i++)
                        {
                            if (m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm != null)
                            {
                                rvForm = (ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm;
                                break;
                            }
                        }
                    }
                    rvForm.runReloadForm(clsItem, DuplicateImage.Duplicate);
                    break;
                case E_REVWINDOW_RUN_KIND.E_NEW_WINDOW:
                    // A new window is built over the main list, showing clsItem.
                    rvForm = new ReviewWindow(ctmListView, clsItem, iReviewWindowNo, (short)eProcMode, DuplicateImage.Non, false);
                    break;
                case E_REVWINDOW_RUN_KIND.E_NEW_WINDOW_TEMP:
                    // This kind ignores clsItem and shows the first selected item of
                    // ctmListViewTemp, so that list needs at least one selection here.
                    rvForm = new ReviewWindow(ctmListViewTemp, ctmListViewTemp.SelectedItems[0], iReviewWindowNo, (short)eProcMode, DuplicateImage.Duplicate, false);
                    break;
                case E_REVWINDOW_RUN_KIND.E_UNNECESSARY:
                    break;
            }

            // Whether reused or new, the form is recorded in the requested slot, so a fallback
            // reuse leaves it listed under both its old slot and this one. Any frame check window
            // held at index 0 is closed before the review window is shown.
            if (rvForm != null)
            {
                m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[iReviewWindowNo - 1].ReviewWindowForm = rvForm;
                if (m_mainProcess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm != null)
                {
                    X3IEditWindow frameCheckForm = (X3IEditWindow)m_mainProcess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm;
                    frameCheckForm.Close();
                }
                // The Disposed handler is attached so that closing this form reaches
                // revWindow_Disposed.
                rvForm.Disposed += this.revWindow_Disposed;

                // タイミングバグ回避のため、Showは常に最後
                rvForm.Show();
            }
        }

        /// <summary>
        /// Runs the review window form disposed.
        /// </summary>
        /// <param name="mode">The mode.</param>
        public void runReviewWindowDisposed(int mode)
        {
            // The mode value is passed to closeReviewWindow unchanged.
            this.closeReviewWindow(mode);
        }

        /// <summary>
        /// 更新情報画面表示
        /// </summary>
        /// <param name="_mode">アップデートモード</param>
        public void ShowUpdateInfoDialog(DownloadManager.UPDATE_APP _mode)
        {
            // preUpdateStatus runs first so the button bar and review windows show fresh status,
            // and it may show its own connection messages. The switch below still branches on the
            // _mode argument, not on the freshly computed fields.
            preUpdateStatus();

            DialogResult ret = DialogResult.Cancel;

            // Only UPD_APP_REQUEST can show the warning. UPD_NO_UPDATE and every other value go
            // straight to AboutBRIRERELDialog.
            switch (_mode)
            {
                case DownloadManager.UPDATE_APP.UPD_APP_REQUEST:
                    AboutBRIRERELDialog aboutBRIRERELDialog1 = null;

                    // 警告を出す場合
                    string strName1 = "Warning/UpdateAlert";
                    // The warning is shown only when the preference value is exactly "1"; any
                    // other string skips straight to the about dialog.
                    string strValue1 = PreferenceManager.getSPhotoproXMLFileStringValue(strName1);
                    if (strValue1 == "1")
                    {
                        MessageBoxDialogWarningSingular messageBoxDialogWarningSingular = null;
                        messageBoxDialogWarningSingular = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_SPPUD_REQUEST");
                        messageBoxDialogWarningSingular.Text = "";
                        messageBoxDialogWarningSingular.lblDialogMessageLocation = new Point(0, 43);
                        messageBoxDialogWarningSingular.lblDialogMessageTextAlign = HorizontalAlignment.Center;
                        messageBoxDialogWarningSingular.ctmCheckBoxNoDisplayWarning.Visible = true;
                        // isShowDialog on the shared instance is true only while this modal
                        // warning is open.
                        GetInstance(null).isShowDialog = true;
                        ret = messageBoxDialogWarningSingular.ShowDialog();
                        GetInstance(null).isShowDialog = false;

                        // If "do not display" is checked, both Warning/UpdateAlert and
                        // Preference/AllWarning are saved as "0", whichever button closed the
                        // dialog.
                        bool isDispNo = messageBoxDialogWarningSingular.ctmCheckBoxNoDisplayWarning.Checked;
                        if (isDispNo)
                        {
                            PreferenceManager.setSPhotoproXMLFileValue("Warning/UpdateAlert", "0", true);
                            string strNameAll = "Preference/AllWarning";
                            PreferenceManager.setSPhotoproXMLFileValue(strNameAll, "0", true);
                        }
                        // Yes opens the download dialog and breaks out, so the about dialog is
                        // skipped. Any other result falls through to the about dialog.
                        if (ret == DialogResult.Yes)
                        {
                            this.ShowSWDownloadDialog();
                            break;
                        }
                    }

                    aboutBRIRERELDialog1 = new AboutBRIRERELDialog();
                    aboutBRIRERELDialog1.ShowDialog();
                    break;

                case DownloadManager.UPDATE_APP.UPD_NO_UPDATE:
                    aboutBRIRERELDialog1 = new AboutBRIRERELDialog();
                    aboutBRIRERELDialog1.ShowDialog();
                    break;
                default:
                    aboutBRIRERELDialog1 = new AboutBRIRERELDialog();
                    aboutBRIRERELDialog1.ShowDialog();
                    break;

            }
        }

        /// <summary>
        /// 更新判定表示
        /// </summary>
        public void preUpdateStatus()
        {
            // Two checks run in turn: application info first, then lens info. Each fills its pair
            // of ref version fields. Either one returning UPD_APP_ERROR is mapped to UPD_NO after
            // a "not connected" message, so the user can see this message twice.
            DownloadManager obj = new DownloadManager();
            m_update = obj.startFileDownloadUpdInfoATxt(ref HPVersion, ref downAppVer);

            if (m_update == DownloadManager.UPDATE_APP.UPD_APP_ERROR)
            {
                m_update = DownloadManager.UPDATE_APP.UPD_NO;
                StringTxtData sCntrolData = Utility.GetStringTxt4Control("E_STR_MSGDLG_LDUD_NONCONNECT");
                MessageBoxDialogOK dlg = new MessageBoxDialogOK(sCntrolData.Text);
                dlg.ShowDialog();
                dlg.Dispose();
            }


            m_lens = obj.startFileDownloadUpdInfoLTxtForCheck(ref localLensVer, ref downLensVer);
            if (m_lens == DownloadManager.UPDATE_APP.UPD_APP_ERROR)
            {
                m_lens = DownloadManager.UPDATE_APP.UPD_NO;
                StringTxtData sCntrolData = Utility.GetStringTxt4Control("E_STR_MSGDLG_LDUD_NONCONNECT");
                MessageBoxDialogOK dlg = new MessageBoxDialogOK(sCntrolData.Text);
                dlg.ShowDialog();
                dlg.Dispose();
            }

            obj = null;

            // Precedence: if either part is UPD_NO, all three fields become UPD_NO_UPDATE.
            // Otherwise an application request wins, then lens-available, then m_update as is.
            // Example: m_update UPD_APP_AVAIL and m_lens UPD_LENS_AVAIL give m_updateAndLens
            // UPD_LENS_AVAIL.
            if (m_update == DownloadManager.UPDATE_APP.UPD_NO || m_lens == DownloadManager.UPDATE_APP.UPD_NO)
            {
                m_updateAndLens = DownloadManager.UPDATE_APP.UPD_NO_UPDATE; //情報取得失敗したときはわからない
                m_update = DownloadManager.UPDATE_APP.UPD_NO_UPDATE;
                m_lens = DownloadManager.UPDATE_APP.UPD_NO_UPDATE;
            }
            else if (m_update == DownloadManager.UPDATE_APP.UPD_APP_REQUEST)
            {
                m_updateAndLens = m_update;
            }
            else if (m_lens == DownloadManager.UPDATE_APP.UPD_LENS_AVAIL)
            {
                m_updateAndLens = m_lens;
            }
            else
            {
                m_updateAndLens = m_update;
            };

            //アプリケーション更新
            this.revbtns.AppUpdateMode = (int)m_updateAndLens;
            // AppUpdateMode is set from the combined value before update and Refresh, so the
            // buttons repaint with the new state.
            this.revbtns.update();
            this.revbtns.Refresh();
            // Every occupied review-window slot refreshes its tool through updateRvTool, so the
            // open windows match the main buttons.
            for (int i = 0; i < m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray.Length; i++)
            {
                if (m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm != null)
                {
                    ReviewWindow rvForm = (ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm;
                    rvForm.updateRvTool();
                }
            }
        }

        /// <summary>
        /// Acts only when the combined state is UPD_APP_AVAIL or UPD_APPLENS_AVAIL, a state treated
        /// here as a completed download. Both m_updateAndLens and m_update become UPD_NO_UPDATE,
        /// and m_lens is left as it was. Any other state makes this call do nothing.
        /// </summary>
        public void updateAppStatus()
        {
            if (m_updateAndLens == DownloadManager.UPDATE_APP.UPD_APP_AVAIL || m_updateAndLens == DownloadManager.UPDATE_APP.UPD_APPLENS_AVAIL)
            {//ダウンロードが完了していた場合
                m_updateAndLens = DownloadManager.UPDATE_APP.UPD_NO_UPDATE;
                m_update = DownloadManager.UPDATE_APP.UPD_NO_UPDATE;

                //アプリケーション更新
                this.revbtns.AppUpdateMode = (int)m_updateAndLens;
                this.revbtns.update();
                this.revbtns.Refresh();

                m_update = DownloadManager.UPDATE_APP.UPD_NO_UPDATE;

                for (int i = 0; i < m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray.Length; i++)
                {
                    if (m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm != null)
                    {
                        ReviewWindow rvForm = (ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm;
                        rvForm.updateRvTool();
                    }
                }
            }
        }

        public void updateLensStatus()
        {
            // A pending UPD_APP_REQUEST is kept as it is. Otherwise the combined state falls back
            // to m_update if that says an application update is available, else to UPD_NO_UPDATE.
            // Example: combined UPD_LENS_AVAIL with m_update UPD_APP_AVAIL becomes UPD_APP_AVAIL.
            if (m_updateAndLens != DownloadManager.UPDATE_APP.UPD_APP_REQUEST)
            {
                if (m_update == DownloadManager.UPDATE_APP.UPD_APP_AVAIL || m_update == DownloadManager.UPDATE_APP.UPD_APPLENS_AVAIL)
                {
                    m_updateAndLens = m_update;
                }
                else
                {
                    m_updateAndLens = DownloadManager.UPDATE_APP.UPD_NO_UPDATE;
                }
            }

            // The lens part is cleared unconditionally, whatever the combined state was.
            m_lens = DownloadManager.UPDATE_APP.UPD_NO_UPDATE;

            DownloadManager obj = new DownloadManager();
            // The local lens version is re-read after the lens state is cleared. A null result
            // keeps the previous localLensVer.
            string localLensVer1 = obj.localUpdInfoLTxtRev();
            if (localLensVer1 != null)
            {
                localLensVer = localLensVer1;
            }
            obj = null;
            this.revbtns.AppUpdateMode = (int)m_updateAndLens;
            this.revbtns.update();
            // Unlike the other two status methods, this one repaints the whole window rather than
            // only revbtns.
            this.Refresh();
            for (int i = 0; i < m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray.Length; i++)
            {
                if (m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm != null)
                {
                    ReviewWindow rvForm = (ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm;
                    rvForm.updateRvTool();
                }
            }
        }

        /// <summary>
        /// ツリービューで、フォルダが選択された時の処理
        /// </summary>
        /// <param name="e">The <see cref="TreeViewEventArgs"/> instance containing the event data.</param>
        private void afterSelectTreeView(TreeViewEventArgs e)
        {
            // Nodes without a Tag are ignored completely: m_path, the list and the label all stay
            // unchanged.
            if (e.Node.Tag == null)
                return;

            ShellItem tag = (ShellItem)e.Node.Tag;
            // A tag with no Path clears m_path and then still reaches the refresh calls at the
            // end.
            if (tag.Path != null)
            {
                //存在しないフォルダを指定した場合もエラーメッセージを出さないようにする。
                try
                {
                    // An existing folder is loaded by scanFolder, and its path is then written
                    // into the upper combo box.
                    if (System.IO.Directory.Exists(tag.Path))
                    {
                        scanFolder(tag.Path);
                        cmbTreeUpper.SetText(tag.Path);
                    }
                    else
                    {
                        // For a missing folder the list is emptied and the path cleared, with no
                        // message shown. The list layout is suspended and resumed here, and
                        // updateListView returns early when the path is null.
                        ctmListView.ClearListItems();
                        ctmListView.SuspendLayout();
                        ctmListView.ResumeLayout();
                        m_path = null;
                    }
                }
                catch (Exception)
                {
                    // Any exception empties the list and clears m_path like the missing-folder
                    // case. Unlike that case, it returns before MainWindowUpdate and the label
                    // update run.
                    ctmListView.ClearListItems();
                    ctmListView.SuspendLayout();
                    ctmListView.ResumeLayout();
                    m_path = null;
                    return;
                }
            }
            else
            {
                m_path = null;
            }

            // Both refresh steps read m_path, which is null unless a folder was loaded above.
            MainWindowUpdate();
            treeviewBottomLabelUpdate();
        }

        /// <summary>
        /// フォルダ内ファイルの読み込み
        /// </summary>
        /// <param name="FullPath">フルパス</param>
        private void scanFolder(String FullPath)
        {
            // m_path is set before any listing, so it holds the new folder even if a later step
            // stops early. The files gathered into allFiles only decide whether updateListView
            // runs. If GetFiles throws for any pattern, the method returns and the thumbnail list
            // is not rebuilt.
            List<String> allFiles = new List<string>();

            // ◆Thumbnail load variable
            m_path = FullPath;

            // Each pattern returned for this mask is passed to Directory.GetFiles in turn.
            var exList = MainWindowPreference.getFormatFilterString(127u);
            foreach (var fileEx in exList)
            {
                try
                {
                    allFiles.AddRange(System.IO.Directory.GetFiles(FullPath, fileEx));
                }
                catch (Exception)
                {
                    return;
                }
            }

            updateListView();
        }

        /// <summary>
        /// The treeview bottom label update.
        /// </summary>
        private void treeviewBottomLabelUpdate()
        {
            // The label shows the total-size text for the current m_path, built from the two
            // string keys passed here.
            lblTreeBottom.Text = BusinessLogic.GetTotalSizeString(
                    m_path,
                    "E_STR_THUMB_DIR_CONT_MULTI",
                    "E_STR_THUMB_DIR_CONT_SIZE",
                    m_mainProcess
                    );
        }

        /// <summary>
        /// フォルダ / 日付からファイル選択が変わった時の処理
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ctmListView_SelectionChanged(object sender, EventArgs e)
        {
            // サムネイル選択時の処理
            MainWindowUpdate();
        }

        /// <summary>
        /// The changeThumbSizeL.
        /// </summary>
        private void changeThumbSizeL()
        {
            // The size grows by one step only while it is below the maximum, and the current size
            // is reapplied to the list either way. Example: step 20, max 200, size 180 becomes
            // 200, and a further call leaves it at 200.
            if (m_ThumbSize < ctmListView.ThumnailMaxSize)
            {
                m_ThumbSize = m_ThumbSize + ctmListView.ThumnailStepSize;
            }
            ctmListView.ThumbnailSize = new Size(m_ThumbSize, m_ThumbSize);
        }

        /// <summary>
        /// The changeThumbSizeS.
        /// </summary>
        private void changeThumbSizeS()
        {
            // Mirror of changeThumbSizeL: the size shrinks by one step only while it is above the
            // minimum, and the size is reapplied either way.
            if (m_ThumbSize > ctmListView.ThumnailMinSize)
            {
                m_ThumbSize = m_ThumbSize - ctmListView.ThumnailStepSize;
            }
            ctmListView.ThumbnailSize = new Size(m_ThumbSize, m_ThumbSize);
        }

        /// <summary>
        /// The changeThumbSizeFree.
        /// </summary>
        private void changeThumbSizeFree()
        {
            // Pixel size is the slider value times 10 plus one step. Example: value 12 with step
            // 20 gives 140. The raw slider value, not the pixel size, is what gets saved to
            // iThumbSize.
            m_ThumbSize = m_ThumbSlider.ctmSlider.Value * 10 + ctmListView.ThumnailStepSize;
            ctmListView.ThumbnailSize = new Size(m_ThumbSize, m_ThumbSize);

            //サムネイルサイズ引き継ぎ
            MainWindowPreference.iThumbSize = m_ThumbSlider.ctmSlider.Value;
        }

        /// <summary>
        /// 一覧更新
        /// </summary>
        public void updateListView()
        {
            // When a filter-state image exists, the bottom panel shows it at the image width plus
            // 4 and gets its tooltip. With no image, the panel keeps whatever it showed before.
            Image iStateImage = MainWindowPreference.getViewFormatStateFilterImage();
            if (iStateImage != null)
            {
                pnlThumbBottom2.BackgroundImage = iStateImage;
                pnlThumbBottom2.Width = iStateImage.Width + 4;

                String strFilter = MainWindowPreference.getViewFormatStateFilterTooltip();
                this.ToolTipFilter.SetToolTip(this.pnlThumbBottom2, strFilter);
                ToolTipFilter.ForeColor = Color.Black;
            }

            // Comparison is released when the list's folder differs from m_path. This runs before
            // the null check, so clearing the path also ends comparison.
            if (isComparison && ctmListView.FolderPath != m_path)
            {
                comparisonToRelease();
                btnBtmImgComp.bSwitchStatus = false;
            }

            // With no folder selected, nothing is rebuilt and the current list stays as it is.
            if (m_path == null) return;

            EmReturn retcode;

            //　表示ファイル内容
            // 追加後に処理スキップ対応
            List<String> allFiles = BusinessLogic.GetPictureFileList(m_path, true, MainWindowPreference.eFileState);
            isRemoveStateFilter(allFiles);

            // This empty list view is only handed to ctmListViewSort and is disposed in the
            // finally block.
            var tmpCtmListView = new CtmListView();

            //センター表示位置対応
            var listpostion = 0;
            // Selected file names and the scroll position are captured before the list is cleared.
            // The scroll value is saved only when something is selected.
            List<String> selectedRows = new List<string>();

            if (ctmListView.Items != null && ctmListView.SelectedItems != null && ctmListView.SelectedItems.Count > 0)
            {
                selectedRows = ctmListView.SelectedItems.Select(ex => ex.FileName).ToList();
                listpostion = ctmListView.iScrollValue;
            }

            // 合焦対応
            String focusFileName = null;
            // The focused file is remembered only while the list control itself has focus.
            if (ctmListView.Items != null && ctmListView.Items.FocusedItem != null && ctmListView.Focused)
            {
                focusFileName = ctmListView.Items.FocusedItem.FileName;
            }

            // 比較表示対応
            bool bDispSelFrame = false;
            int OtherFocusIndex = -1;
            string strBaseFileName = String.Empty;
            string strSubFileName = String.Empty;
            // Comparison targets are saved by file name, because item indexes change once the list
            // is rebuilt.
            if (isComparison && ctmListView.Items != null)
            {
                bDispSelFrame = ctmListView.DispSelFrame; //比較表示かどうか
                OtherFocusIndex = ctmListView.OtherFocusIndex;  //B->Cに変更
                if (m_ThumbBaseIndex > -1) strBaseFileName = ctmListView.Items[m_ThumbBaseIndex].FileName;
                if (m_ThumbSubIndex > -1) strSubFileName = ctmListView.Items[m_ThumbSubIndex].FileName;
            }

            try
            {
                // Exactly three review-window slots are scanned, so reviewWindowInfoItemArray must
                // hold at least three entries.
                int CNT_REV = 3;

                //処理前に再表示対象を確認
                int i;
                ReviewWindow[] arrRvForm = new ReviewWindow[CNT_REV];
                ReviewWindow rvForm = null;

                int j = 0;
                for (i = 0; i < CNT_REV; i++)
                {
                    if (m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm != null)
                    {
                        rvForm = (ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm;

                        //対象ファイルが存在しない場合の判定
                        if (!allFiles.Contains(rvForm.Item.FileName) && (ReviewWindow.ChgDir.Original == rvForm.chgDir))
                        {
                            if (File.Exists(rvForm.Item.FileName)) 
                            { 
                                rvForm.chgDir = ReviewWindow.ChgDir.Change;
                                rvForm.Item = (CtmListViewItem)rvForm.Item.Clone(); 
                                rvForm.singleStepFileNo();
                                continue;
                            }
                        }

                        arrRvForm[j] = rvForm;
                        j++;
                    }
                }

                //ThumbnailImageListのクリア
                ctmListView.ClearThumbnailCache();
                ctmListView.ClearListItems();

                //画面レイアウト、描画の動きを全てストップ命令(循環参照対応)
                ctmListView.SuspendLayout();

                //ファイル名でソートを実施する。 －＞CtmListViewがランダムで順序正しく表示されないため再度リソート
                StringComparer ordinary = StringComparer.OrdinalIgnoreCase;
                // Ordinal case-insensitive sort: "b.jpg" and "A.jpg" end up as "A.jpg", "b.jpg".
                allFiles.Sort(ordinary);

                ctmListView.FolderPath = m_path;

                //セットアップ：プログレスバーコントロール
                int iProgpos = 0;
                int iProgmin = 10;
                double iProgrow = 1.0 / iProgmin;
                int iProgmax = (int)(allFiles.Count() * iProgrow);


                foreach (String fileName in allFiles)
                {
                    retcode = EmReturn.OK;
                    FileIOReadWrite fileio = new FileIOReadWrite();

                    // Files that fail openRead are skipped without any message and do not advance
                    // the progress counter.
                    retcode = fileio.openRead(fileName);
                    if (retcode == EmReturn.OK)
                    {
                        // BoolAdd appends the new item at the end. The parameterless
                        // isRemoveStateFilter checks that last item, and it is removed again if
                        // any state filter excludes it.
                        if (ctmListView.Items.BoolAdd(fileName) == true)
                        {
                            if (isRemoveStateFilter() == true)
                            {
                                ctmListView.Items.Remove(ctmListView.Items[ctmListView.Items.Count - 1]);
                            }
                        }

                        if (allFiles.Count > iProgmin)
                        {
                            //コントロール：プログレスバー（マスタ）
                            if (iProgpos >= iProgmax)
                            {
                                progressStatusDialogNormal.setPercentageProgressBar(allFiles.Count, iProgpos);
                                iProgrow = iProgrow + 1.0 / iProgmin;
                                iProgmax = (int)(allFiles.Count() * iProgrow);
                            }
                        }
                        else
                        {
                            progressStatusDialogNormal.setPercentageProgressBar(allFiles.Count, iProgpos);
                        }
                        iProgpos++;

                    }
                }

                ctmListViewSort(tmpCtmListView);

                // 元の選択ファイルを再選択する
                foreach (var item in ctmListView.Items)
                {
                    var selectedRow = selectedRows.Where(ex => ex == item.FileName).ToList();
                    if (selectedRow != null && selectedRow.Count > 0)
                    {
                        item.Selected = true;

                    }
                    if (focusFileName != null && focusFileName == item.FileName)
                    {
                        item.Focused = true;
                    }
                }
                UpdateToolStripButton();

                // 以前の比較表示の状態を再出力
                if (isComparison && ctmListView.Items != null)
                {
                    // The saved comparison files are looked up by name in the rebuilt list. If a
                    // previously set base or sub item cannot be found, comparison is released.
                    // Otherwise DispSelFrame is restored, and OtherFocusIndex points at the sub
                    // item when the base is selected, else at the base item.
                    int iPreItemIndex = m_ThumbBaseIndex;
                    int iPreSubItemIndex = m_ThumbSubIndex;
                    m_ThumbBaseIndex = -1;
                    m_ThumbSubIndex = -1;

                    //比較表示対象フォルダにその画像があるの確認
                    for (i = 0; i < ctmListView.Items.Count; i++)
                    {
                        if (iPreItemIndex != -1)
                        {
                            if (ctmListView.Items[i].FileName == strBaseFileName)
                            {
                                m_ThumbBaseIndex = i;
                            }
                        }

                        if (iPreSubItemIndex != -1)
                        {
                            if (ctmListView.Items[i].FileName == strSubFileName)
                            {
                                m_ThumbSubIndex = i;
                            }
                        }
                    }

                    //比較表示の非表示処理
                    if ((m_ThumbBaseIndex == -1 && iPreItemIndex != -1) || (m_ThumbSubIndex == -1 && iPreSubItemIndex != -1))
                    {
                        comparisonToRelease();
                        btnBtmImgComp.bSwitchStatus = false;
                    }
                    else
                    {
                        ctmListView.DispSelFrame = bDispSelFrame;              //比較表示かどうか
                        ctmListView.OtherFocusIndex = isBaseSelected ? m_ThumbSubIndex : m_ThumbBaseIndex;  //B->Cに変更
                    }
                }

                //情報の復旧作業  画面レイアウト、描画の動きの再開
                ctmListView.ResumeLayout();
                // getPreInputImages reads SafeItems, so CreateSafeItems has to run before the
                // preload call that follows.
                ctmListView.CreateSafeItems();

                // フォーカス移動で早期処理時のプレロードを実施する。
                getPreInputImages(false);

                //ReviewWindow 表示ウィンドウの存在いファイル対応
                for (i = 0; i < CNT_REV; i++)
                {
                    // Only windows that kept their Original directory state reach existFile;
                    // windows switched to Change above were left out.
                    if (arrRvForm[i] != null)
                    {
                        existFile(arrRvForm[i]);
                    }
                }

                //表示位置の復旧
                if (listpostion > 0)
                {
                    // The scroll position is restored only when the saved value is above 0.
                    ctmListView.iScrollValue = listpostion;
                }
            }
            catch (LanveNorException ex)
            {
                // A LanveNorException is passed up as it is; any other exception is wrapped by
                // throwDortanexException.
                throw ex;
            }
            catch (Exception ex)
            {
                LanveNorException.throwDortanexException(ex);
            }
            finally
            {
                // The name list is cleared and the temporary view disposed on every path,
                // including after an exception.
                allFiles.Clear();
                tmpCtmListView.Dispose();
            }
        }

        public void getPreInputImages(bool select = false)
        {
            // Guards run in this order. Preloading turned off, another review window active, an
            // open frame check window, or a running image request each stop preloading and return.
            // App closing returns without stopping, and a selection-triggered call with selection
            // preloading off returns silently.
            if (CommonPreference.bPreliminary == false)
            {
                m_mainProcess.preliminaryStop(true, true, false);
                return;
            }

            if (MainProcess.AppClosing) { return; }

            if (m_mainProcess.reviewWindowInfoManagement.lastActiveWindowNo != 0)
            {
                m_mainProcess.preliminaryStop(true, true, false);
                return;
            }

            if (m_mainProcess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm != null)
            {
                m_mainProcess.preliminaryStop(true, true, false);
                return;
            }

            if (m_mainProcess.isRunningGetRequestImage())
            {
                m_mainProcess.preliminaryStop(true, true, false);
                return;
            }

            if (CommonPreference.bPreliminary_SELECT == false && select == true)
            {
                return;
            }

            //先行入力ファイルのリスト生成(プレロード用)
            int cnt = 0;
            List<string> fileNames = new List<string>();

            if (m_mainProcess != null)
            {
                //プレロードように表示中ファイル（表示対象）
                if (CommonPreference.bPreliminary_SELECT == true)
                {
                    foreach (var item in ctmListView.SelectedItems)
                    {
                        fileNames.Add(item.FileName);
                        cnt++;
                    }

                    // A selection-triggered call with nothing selected adds no files and returns
                    // here.
                    if (fileNames.Count == 0 && select == true) return;
                }

                // iPreliminary_PRI picks which items follow the selection. 0 takes all items in
                // list order. 1 to 3 take items with Mark, Mono or Lock set. 4 orders by rating 5
                // down to 1, leaving out other ratings. 5 to 9 take label colours 1 to 5. 10 puts
                // FOVb files before FOVi. Any other value adds nothing beyond the selection.
                switch (CommonPreference.iPreliminary_PRI)
                {
                    case 0: //ファイル名順
                        foreach (var item in ctmListView.SafeItems)
                        {
                            fileNames.Add(item.FileName);
                        }
                        break;
                    case 1: //チェックマーク
                        foreach (var item in ctmListView.SafeItems)
                        {
                            if (item.Mark) fileNames.Add(item.FileName);
                        }
                        break;
                    case 2: //モノクロ
                        foreach (var item in ctmListView.SafeItems)
                        {
                            if (item.Mono) fileNames.Add(item.FileName);
                        }
                        break;
                    case 3: //ロック
                        foreach (var item in ctmListView.SafeItems)
                        {
                            if (item.Lock) fileNames.Add(item.FileName);
                        }
                        break;
                    case 4: //レーテイング
                        foreach (var item in ctmListView.SafeItems)
                        {
                            if (item.RatingNo == 5)
                            {
                                fileNames.Add(item.FileName);
                            }
                        }
                        foreach (var item in ctmListView.SafeItems)
                        {
                            if (item.RatingNo == 4)
                            {
                                fileNames.Add(item.FileName);
                            }
                        }
                        foreach (var item in ctmListView.SafeItems)
                        {
                            if (item.RatingNo == 3)
                            {
                                fileNames.Add(item.FileName);

                            }
                        }
                        foreach (var item in ctmListView.SafeItems)
                        {
                            if (item.RatingNo == 2)
                            {
                                fileNames.Add(item.FileName);
                            }
                        }
                        foreach (var item in ctmListView.SafeItems)
                        {
                            if (item.RatingNo == 1)
                            {
                                fileNames.Add(item.FileName);
                            }
                        }
                        break;
                    case 5: //ラベル1
                        foreach (var item in ctmListView.SafeItems)
                        {
                            if (item.LabeleColorNo == 1)
                            {
                                fileNames.Add(item.FileName);
                            }
                        }
                        break;
                    case 6: //ラベル2
                        foreach (var item in ctmListView.SafeItems)
                        {
                            if (item.LabeleColorNo == 2)
                            {
                                fileNames.Add(item.FileName);
                            }
                        }
                        break;
                    case 7: //ラベル3
                        foreach (var item in ctmListView.SafeItems)
                        {
                            if (item.LabeleColorNo == 3)
                            {
                                fileNames.Add(item.FileName);
                            }
                        }
                        break;
                    case 8: //ラベル4
                        foreach (var item in ctmListView.SafeItems)
                        {
                            if (item.LabeleColorNo == 4)
                            {
                                fileNames.Add(item.FileName);
                            }
                        }
                        break;
                    case 9: //ラベル5
                        foreach (var item in ctmListView.SafeItems)
                        {
                            if (item.LabeleColorNo == 5)
                            {
                                fileNames.Add(item.FileName);
                            }
                        }
                        break;
                    case 10: //カメラ内画像優先
                        foreach (var item in ctmListView.SafeItems)
                        {
                            if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb)
                            {
                                fileNames.Add(item.FileName);
                            }
                        }
                        foreach (var item in ctmListView.SafeItems)
                        {
                            if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi)
                            {
                                fileNames.Add(item.FileName);
                            }
                        }
                        break;
                }

                // A selection-triggered run first stops the current preload with different flags.
                // Otherwise m_isOpen is reset to false before preliminary starts.
                if (select)
                {
                    m_mainProcess.preliminaryStop(true, false, true);
                }
                else
                {
                    m_mainProcess.m_isOpen = false;
                }
                m_mainProcess.preliminary(fileNames, CommonPreference.iPreliminary_HDD, select, cnt);
            }
        }

        //状態フィルター適用
        private void isRemoveStateFilter(System.Collections.Generic.List<String> FilterFiles)
        {
            // Each current item that exists on disk and appears in FilterFiles is tested against
            // the filters in order, and the first match is enough. Its name is then removed from
            // FilterFiles. This runs before the list is cleared, so it judges the items' current
            // state.
            foreach (var item in ctmListView.Items)
            {
                if (File.Exists(item.FileName) && FilterFiles.Contains(item.FileName))
                {
                    bool bFilter = false;

                    if (isRemoveMarkFilter(item)) { bFilter = true; }
                    else if (isRemoveMonochromeFilter(item)) { bFilter = true; }
                    else if (isRemoveLockFilter(item)) { bFilter = true; }
                    else if (isRemoveRateFilter(item)) { bFilter = true; }
                    else if (isRemoveLabelFilter(item)) { bFilter = true; }

                    if (bFilter == true)
                    {
                        FilterFiles.Remove(item.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// Only the last item in the list is tested, so the list must hold at least one item; the
        /// caller invokes this right after BoolAdd appends one.
        /// </summary>
        private bool isRemoveStateFilter()
        {
            bool bFilter = false;

            if (isRemoveMarkFilter(ctmListView.Items[ctmListView.Items.Count - 1])) { bFilter = true; }
            else if (isRemoveMonochromeFilter(ctmListView.Items[ctmListView.Items.Count - 1])) { bFilter = true; }
            else if (isRemoveLockFilter(ctmListView.Items[ctmListView.Items.Count - 1])) { bFilter = true; }
            else if (isRemoveRateFilter(ctmListView.Items[ctmListView.Items.Count - 1])) { bFilter = true; }
            else if (isRemoveLabelFilter(ctmListView.Items[ctmListView.Items.Count - 1])) { bFilter = true; }

            return bFilter;
        }

        /// <summary>
        /// Same last-item pattern as above, using only the file filter.
        /// </summary>
        private bool isRemoveFormatFilter()
        {
            bool bFilter = false;

            if (isRemoveFileFilter(ctmListView.Items[ctmListView.Items.Count - 1])) { bFilter = true; }

            return bFilter;
        }

        private bool isRemoveMarkFilter(CtmListViewItem item)
        {
            bool bFilter = false;

            // In eMarkState, bit 1 turns the filter on, bit 2 drops unmarked items and bit 4 drops
            // marked items. A value of 7 disables it, because XOR with 7 gives zero. Example: 3
            // drops unmarked items, 5 drops marked items, and 1 alone drops nothing.
            if ((MainWindowPreference.eMarkState & 1u) != 0u &&
                 (MainWindowPreference.eMarkState ^ 7u) != 0u)
            {
                if ((MainWindowPreference.eMarkState & 2u) != 0u && item.Mark == false)
                {
                    bFilter = true;
                }

                if ((MainWindowPreference.eMarkState & 4u) != 0u && item.Mark == true)
                {
                    bFilter = true;
                }
            }


            return bFilter;
        }

        private bool isRemoveMonochromeFilter(CtmListViewItem item)
        {
            bool bFilter = false;

            // eMonoState uses the same bit layout as eMarkState, applied to the Mono flag instead
            // of Mark.
            if ((MainWindowPreference.eMonoState & 1u) != 0u &&
                 (MainWindowPreference.eMonoState ^ 7u) != 0u)
            {
                if ((MainWindowPreference.eMonoState & 2u) != 0u && item.Mono == false)
                {
                    bFilter = true;
                }

                if ((MainWindowPreference.eMonoState & 4u) != 0u && item.Mono == true)
                {
                    bFilter = true;
                }
            }


            return bFilter;
        }

    }
}
