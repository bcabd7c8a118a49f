/*
 * Runs the main window's file commands on the thumbnail list: slideshow, batch rename, opening a
 * movie, rotation, monochrome, mark, protect, rate, label, delete and copying to the clipboard,
 * plus saving window state on exit. Most edit commands follow one pattern: pick an EFunctionMode,
 * run it modally through ProgressStatusDialogSelectedItems over ctmListView, pause for iDelayMsec,
 * dispose, then refresh the list, footer and any open frame-check window. Several refreshes depend
 * on MainWindowPreference state values, and isShowDialog is set to true only while a modal dialog
 * is open. exitMainWindow saves preferences and closes child windows before the main process is
 * terminated.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// スライドショーの表示
        /// </summary>
        private void showSlideshowDialog()
        {
            // With an empty list nothing is built or shown, so SlideshowDialog is never created
            // with zero candidates.
            if (1 <= ctmListView.Items.Count)
            {
                List<CtmListViewItem> items = new List<CtmListViewItem>();
                foreach (CtmListViewItem item in this.ctmListView.Items)
                {
                    // AVI items are always added; other types are added only if an entry with the
                    // same FileName is in SafeItems, and NON items are always skipped.
                    if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.AVI)
                    {
                        items.Add(item);
                    }
                    else if (item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.NON)
                    {
                        // SafeItems is scanned once for each non-AVI item, and the break stops at
                        // the first match, so each item is added at most once.
                        foreach (CtmListViewItem tmp in this.ctmListView.SafeItems)
                        {
                            if (item.FileName == tmp.FileName)
                            {
                                items.Add(item);
                                break;
                            }
                        }
                    }
                }
                mSlideshowDialog = new SlideshowDialog(items);
                // The flag is raised on the singleton before the modal call and lowered after
                // Dispose, so other code can tell a dialog is open for the whole time it blocks.
                MainWindow.GetInstance(null).isShowDialog = true;
                mSlideshowDialog.ShowDialog();
                mSlideshowDialog.Dispose();
                MainWindow.GetInstance(null).isShowDialog = false;
            }
        }

        /// <summary>
        /// リネームダイアログの表示
        /// </summary>
        private void showAllRenameDialog()
        {
            // The watcher stays off until the end of the method, so renames made by the dialog are
            // not picked up as outside file changes; the single EnableWatcher call at the end
            // turns it back on.
            LanveNorUtility.DisableWatcher();
            ThumbMenuFileRenameDialog dlg = null;
            List<string> filenames;
            // The selection takes priority; only when nothing is selected is every list item
            // offered for renaming.
            if (0 < ctmListView.SelectedItems.Count)
            {
                filenames = ctmListView.SelectedItems.Select(ex => ex.FileName).ToList();
            }
            else
            {
                filenames = ctmListView.Items.Select(ex => ex.FileName).ToList();
            }
            // Any name that contains this text is dropped, whether it came from the selection or
            // the full list.
            filenames.RemoveAll(s => s.Contains("BRIREREL_metadata.xmp"));
            dlg = new ThumbMenuFileRenameDialog(filenames);
            if (dlg != null)
            {
                MainWindow.GetInstance(null).isShowDialog = true;
                DialogResult result = dlg.ShowDialog();
                dlg.Dispose();
                MainWindow.GetInstance(null).isShowDialog = false;
                if (result == DialogResult.OK)
                {
                    // The thumbnail cache is rebuilt before the list is refreshed, so the
                    // redisplay does not use thumbnails keyed by the old names. Nothing is
                    // refreshed on Cancel.
                    ctmListView.thumbnailCacheRebuild();
                    folderRedisplayProvisional();
                }
            }
            LanveNorUtility.EnableWatcher();
        }

        /// <summary>
        /// アニメーションアプリケーションの実行
        /// </summary>
        private void executeAnimationAppl()
        {
            // When an external player is configured but its path does not exist, the problem is
            // only logged and nothing is launched.
            if ( MainWindowPreference.bAnimationApp && !File.Exists(MainWindowPreference.sSelAppName) )
            {
                LanveNorUtility.Log("AVI execute path is invalid(" + 
                    MainWindowPreference.bAnimationApp.ToString() + ")",false);
                return;
            }
            try
            {
                string fileName = null;
                // The focused item is used if there is one; otherwise the first list item is used.
                if(ctmListView.Items.FocusedItem != null)
                {
                    fileName = ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.FileName;
                }
                else
                {
                    fileName = ctmListView.Items[0].imageFileInfoItem.imageFileInfo.FileName;
                }
                
                // Without an external player, the file is handed to Process.Start so the shell
                // opens it with its associated program.
                if (!MainWindowPreference.bAnimationApp)
                {
                    Process.Start(fileName);
                }
                else
                {
                    string app = MainWindowPreference.sSelAppName;
                    // The path is put in double quotes so a path that contains spaces reaches the
                    // player as one argument.
                    string argument = "\"" + fileName + "\"";
                    Process.Start(app, argument);
                }
            }
            catch (LanveNorException ex)
            {
                // Exceptions that are already LanveNorException pass up unchanged; any other
                // exception is converted by throwDortanexException in the next handler.
                throw ex;
            }
            catch (Exception ex)
            {
                LanveNorException.throwDortanexException(ex);
            }
        }

        /// <summary>
        /// メインウィンドウ終了処理
        /// </summary>
        private void exitMainWindow()
        {
            try
            {
                // Preferences are saved and child windows are closed first, while the main process
                // still exists, and only then is it terminated.
                this.MainWindowFinalize();
                m_mainProcess.terminateProcess();
            }
            catch (LanveNorException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                LanveNorException.throwDortanexException(ex);
            }
        }

        /// <summary>
        /// メインウィンドウ処理終了
        /// </summary>
        private void MainWindowFinalize()
        {
            try
            {
                #region DataSave

                // 画面情報（最大化した時の情報保存）
                if (this.WindowState == FormWindowState.Maximized)
                {
                    // In the maximized state the current bounds are not the restore size, so the
                    // position offset by 100 pixels and the form's MinimumSize are stored instead.
                    // For example, a window at (0,0) is saved as (100,100). iWindowRight and
                    // iWindowBottom hold a width and a height, not edge coordinates.
                    MainWindowPreference.bMaxSize = true;
                    MainWindowPreference.iWindowLeft = this.Location.X + 100;
                    MainWindowPreference.iWindowTop = this.Location.Y + 100;
                    MainWindowPreference.iWindowRight = this.MinimumSize.Width;
                    MainWindowPreference.iWindowBottom = this.MinimumSize.Height;
                }
                // 画面情報（復元した時の情報保存）
                else
                {
                    MainWindowPreference.bMaxSize = false;
                    // When minimized, only bMaxSize is cleared and the bounds saved earlier are
                    // kept, because a minimized form's Location and Size do not describe its
                    // normal placement.
                    if (this.WindowState != FormWindowState.Minimized)
                    {
                        MainWindowPreference.iWindowLeft = this.Location.X;
                        MainWindowPreference.iWindowTop = this.Location.Y;
                        MainWindowPreference.iWindowRight = this.Size.Width;
                        MainWindowPreference.iWindowBottom = this.Size.Height;
                    }
                }

                // フォルダー幅情報保存
                MainWindowPreference.iFolderWidth = this.splMain.SplitPosition;

                // ブックマーク情報保存
                MainWindowPreference.sLastDir = "";
                // sLastDir is reset to an empty string first, so with no tree selection an empty
                // string is saved rather than a stale folder.
                if (this.treeView.treeWnd.SelectedNode != null)
                {
                    MainWindowPreference.sLastDir = this.treeView.treeWnd.SelectedNode.FullPath;
                }
                // Writes the folder and bookmark data, including the sLastDir just set, so this
                // call must follow the assignments above.
                MainWindowPreference.writeXmlArrayFolderDir();
                
                // フレームチェック画面情報保存処理
                if (m_mainProcess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm != null)
                {
                    // Only slot 0 of the frame-check window array is checked; its own
                    // exitMainWindow lets it save and close before the main window goes away.
                    X3IEditWindow FrameCheckWindowForm =
                        (X3IEditWindow)m_mainProcess
                            .frameCheckWindowInfoManagement
                            .frameCheckWindowInfoItemArray[0]
                            .FrameCheckWindowForm;
                    FrameCheckWindowForm.exitMainWindow();
                }
                closeReviewWindow(true);
                
                if(mPhotInfoDialog != null)
                {
                    // Whether the info palette is visible is recorded before it is closed, because
                    // after Close it would no longer report as visible.
                    MainWindowPreference.bOpenInfoPalette = mPhotInfoDialog.Visible;

                    // Close()にてDisposeした場合、
                    // 内部ダイアログの参照先情報は失われている為、再度openInfoPaletteが開けなくなるので注意
                    if (mPhotInfoDialog.IsDisposed == false)
                    {
                        mPhotInfoDialog.Close();
                    }
                }
                else
                {
                    MainWindowPreference.bOpenInfoPalette = false;
                }

                // Palette dialogs are destroyed last, after the info palette state has been read
                // and saved.
                PaletteParam.destroyPaletteDialog();
                #endregion
            }
            catch (LanveNorException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                LanveNorException.throwDortanexException(ex);
            }
        }
        /// <summary>
        /// IFD(Tagヘッダ)のみで構成されるIFD構造体を設定
        /// </summary>
        /// <param name="tagHead">mixコードのTagヘッダ</param>
        /// <param name="value">Tagヘッダに対応した値</param>
        /// <returns>IFD構造体</returns>
        public Ifd setIfdTagHead(uint tagHead, uint value)
        {
            // Builds an Ifd with exactly one entry of count 1 and type LONG that holds the given
            // tag and value. C# overload resolution picks this version for a uint value and the
            // SHORT version for a ushort, so the type of the caller's value decides the field
            // type.
            Ifd ifdFrhd = new Ifd();
            IfdEntry ifdEntFrhdFormat = new IfdEntry();
            ifdEntFrhdFormat.count = 1;
            ifdEntFrhdFormat.fieldType = EmFieldType.LONG;
            ifdEntFrhdFormat.tagId = tagHead;
            ifdEntFrhdFormat.Value.Add(value);
            ifdFrhd.addEntry(ifdEntFrhdFormat);
            return ifdFrhd;
        }

        /// <summary>
        /// IFD(Tagヘッダ)のみで構成されるIFD構造体を設定
        /// </summary>
        /// <param name="tagHead">mixコードのTagヘッダ</param>
        /// <param name="value">Tagヘッダに対応した値</param>
        /// <returns>IFD構造体</returns>
        public Ifd setIfdTagHead(uint tagHead, ushort value)
        {
            // Same single-entry shape as the uint overload, but typed SHORT. For example,
            // setIfdTagHead(tag, (ushort)1) produces one SHORT entry whose value list has one
            // element.
            Ifd ifdFrhd = new Ifd();
            IfdEntry ifdEntFrhdFormat = new IfdEntry();
            ifdEntFrhdFormat.count = 1;
            ifdEntFrhdFormat.fieldType = EmFieldType.SHORT;
            ifdEntFrhdFormat.tagId = tagHead;
            ifdEntFrhdFormat.Value.Add(value);
            ifdFrhd.addEntry(ifdEntFrhdFormat);
            return ifdFrhd;
        }

        /// <summary>
        /// '回転' 右回転
        /// 戻り値：ファイル書き換え成功最終判断
        /// falseのとき、メッセージボックスでメッセージ出力済
        /// </summary>
        public bool rightRotateFileFunc(bool isShowDialog = true)
        {
            bool result = false;
            DialogResult ret = DialogResult.No;

            EFunctionMode mode = EFunctionMode.E_ROTATE_R;
            // In comparison mode with display sync and a valid other focus (index 0 or higher),
            // the _ALL variant is chosen so the item focused in the other pane is rotated too.
            if(isComparison && isDisplaySync && ctmListView.OtherFocusIndex >= 0)
            {
                mode = EFunctionMode.E_ROTATE_R_ALL;
            }
            ProgressStatusDialogSelectedItems dialogOper =
                new ProgressStatusDialogSelectedItems(mode, ctmListView);
            // With isShowDialog set, the progress dialog is shown with this form as owner;
            // otherwise it is shown without an owner.
            if (isShowDialog)
            {
                ret = dialogOper.ShowDialog(this);
            }
            else
            {
                ret = dialogOper.ShowDialog();
            }
            // Waits iDelayMsec after the dialog closes and before it is disposed and the views are
            // refreshed; the same pause follows every operation dialog in this file.
            Thread.Sleep(iDelayMsec);
            dialogOper.Dispose();

            // The photo dialog is refreshed first, then the main thumbnail; the other pane's
            // thumbnail is redrawn only if checkIsRotateFile accepts that item.
            this.setItemToPhotoDialogFromMain();
            this.dispThumbPictBox(false);
            if(isComparison && isDisplaySync && ctmListView.OtherFocusIndex >= 0 &&
                checkIsRotateFile(ctmListView.Items[ctmListView.OtherFocusIndex]))
            {
                this.dispThumbPictBox(true, ctmListView.OtherFocusIndex);
            }

            // The frame-check window may hold an older list item for the same file, so it is given
            // the current instance. Items are matched by FileName because the list items may have
            // been replaced.
            var form = (X3IEditWindow)m_mainProcess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm;
            if (form != null && !form.IsDisposed)
            {
                // 比較時の追加更新
                if (-1 != ctmListView.OtherFocusIndex && isComparison && isDisplaySync)
                {
                    var item = ctmListView.Items[ctmListView.OtherFocusIndex];
                    // The other-focus item is checked first, then the selection loop, and the loop
                    // stops at its first match; if both match, updateListView runs twice.
                    if (form.m_item.imageFileInfoItem.imageFileInfo.FileName.Equals(item.imageFileInfoItem.imageFileInfo.FileName))
                    {
                        form.m_item = item;
                        form.updateListView();
                    }
                }
                // 比較時の追加更新ここまで
                for (int i = 0; i < ctmListView.SelectedItems.Count; i++)
                {
                    var item = ctmListView.SelectedItems[i];
                    if (form.m_item.imageFileInfoItem.imageFileInfo.FileName.Equals(item.imageFileInfoItem.imageFileInfo.FileName))
                    {
                        form.m_item = item;
                        form.updateListView();
                        break;
                    }
                }
            }

            // Only a Yes result counts as success; No, Cancel or any other result returns false.
            if (ret == DialogResult.Yes)
            {
                result = true;
            }

            return result;
        }
        /// <summary>
        /// '回転' 左回転
        /// 戻り値：ファイル書き換え成功最終判断
        /// falseのとき、メッセージボックスでメッセージ出力済
        /// </summary>
        public bool leftRotateFileFunc(bool isShowDialog = true)
        {
            bool result = false;
            DialogResult ret = DialogResult.No;

            // Mirrors rightRotateFileFunc step by step, with the left-rotation modes E_ROTATE_L
            // and E_ROTATE_L_ALL.
            EFunctionMode mode = EFunctionMode.E_ROTATE_L;
            if (isComparison && isDisplaySync && ctmListView.OtherFocusIndex >= 0)
            {
                mode = EFunctionMode.E_ROTATE_L_ALL;
            }
            ProgressStatusDialogSelectedItems dialogOper =
                new ProgressStatusDialogSelectedItems(mode, ctmListView);
            if (isShowDialog)
            {
                ret = dialogOper.ShowDialog(this);
            }
            else
            {
                ret = dialogOper.ShowDialog();
            }
            Thread.Sleep(iDelayMsec);
            dialogOper.Dispose();

            this.setItemToPhotoDialogFromMain();
            this.dispThumbPictBox(false);
            if (isComparison && isDisplaySync && ctmListView.OtherFocusIndex >= 0 &&
                checkIsRotateFile(ctmListView.Items[ctmListView.OtherFocusIndex]))
            {
                this.dispThumbPictBox(true, ctmListView.OtherFocusIndex);
            }

            // The frame-check window is synced exactly as after a right rotation: the other-focus
            // item first, then the first selected item with a matching FileName.
            var form = (X3IEditWindow)m_mainProcess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm;
            if (form != null && !form.IsDisposed)
            {
                // 比較時の追加更新
                if (-1 != ctmListView.OtherFocusIndex && isComparison && isDisplaySync)
                {
                    var item = ctmListView.Items[ctmListView.OtherFocusIndex];
                    if (form.m_item.imageFileInfoItem.imageFileInfo.FileName.Equals(item.imageFileInfoItem.imageFileInfo.FileName))
                    {
                        form.m_item = item;
                        form.updateListView();
                    }
                }
                // 比較時の追加更新ここまで
                for (int i = 0; i < ctmListView.SelectedItems.Count; i++)
                {
                    var item = ctmListView.SelectedItems[i];
                    if (form.m_item.imageFileInfoItem.imageFileInfo.FileName.Equals(item.imageFileInfoItem.imageFileInfo.FileName))
                    {
                        form.m_item = item;
                        form.updateListView();
                        break;
                    }
                }
            }

            if (ret == DialogResult.Yes)
            {
                result = true;
            }

            return result;
        }
        /// <summary>
        /// モノクロファイル化処理
        /// </summary>
        private void monoFileFunc()
        {
            // Unlike the rotation methods, the dialog result is ignored here, so this method
            // reports neither success nor failure.
            ProgressStatusDialogSelectedItems dialogOper =
                new ProgressStatusDialogSelectedItems(EFunctionMode.E_MONO, ctmListView);
            dialogOper.ShowDialog(this);
            Thread.Sleep(iDelayMsec);
            dialogOper.Dispose();
            // Only the upper thumbnail text is refreshed at this point; a full list refresh
            // follows only under the eMonoState condition below.
            this.ThumbUpperTextUpdate();

            //モノクロの実行時のリストビューの更新
            if ((MainWindowPreference.eMonoState & 1u) != 0 &&
                (MainWindowPreference.eMonoState ^ 7u) != 0)
            {
                // Runs only when bit 0 of eMonoState is set and eMonoState is not exactly 7. For
                // example, 1 or 3 refreshes the list, while 7, 0 or 6 does not.
                updateListView();
            }

            //FooterViewer更新
            this.getPreInputImages(false);

        }
        /// <summary>
        /// マーク化処理
        /// </summary>
        public void markFileFunc()
        {
            ProgressStatusDialogSelectedItems dialogOper =
                new ProgressStatusDialogSelectedItems(EFunctionMode.E_MARK, ctmListView);
            dialogOper.ShowDialog(this);
            Thread.Sleep(iDelayMsec);
            dialogOper.Dispose();

            //マークの実行時のリストビューの更新
            if ((MainWindowPreference.eMarkState & 1u) != 0 &&
                (MainWindowPreference.eMarkState ^ 7u) != 0)
            {
                updateListView();
            }
            // Gives keyboard focus back to the list after the modal dialog, so list shortcuts work
            // right away.
            this.ActiveControl = ctmListView;

            //FooterViewer更新
            this.getPreInputImages(false);

        }
        /// <summary>
        /// プロテクト化処理
        /// </summary>
        public void lockFileFunc()
        {
            ProgressStatusDialogSelectedItems dialogOper =
                new ProgressStatusDialogSelectedItems(EFunctionMode.E_LOCK, ctmListView);
            dialogOper.ShowDialog(this);
            Thread.Sleep(iDelayMsec);
            dialogOper.Dispose();

            //表示状態の更新処理
            MainWindowUpdate();

            // After protect, the matching frame-check window gets the current item and a
            // MainWindowUpdate rather than updateListView, matching the main window's own refresh
            // above.
            var form = (X3IEditWindow)m_mainProcess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm;
            if (form != null && !form.IsDisposed)
            {
                for (int i = 0; i < ctmListView.SelectedItems.Count; i++)
                {
                    var item = ctmListView.SelectedItems[i];
                    if (form.m_item.imageFileInfoItem.imageFileInfo.FileName.Equals(item.imageFileInfoItem.imageFileInfo.FileName))
                    {
                        form.m_item = item;
                        form.MainWindowUpdate();
                        break;
                    }
                }
            }
            //プロテクトの実行後のリストビューの更新
            if ((MainWindowPreference.eLockState & 1u) != 0 &&
                (MainWindowPreference.eLockState ^ 7u) != 0)
            {
                // Same gate as mono and mark: bit 0 of eLockState set and eLockState not equal to
                // 7.
                updateListView();

            }
            this.ActiveControl = ctmListView;

            //FooterViewer更新
            this.getPreInputImages(false);
        }
        /// <summary>
        /// レート化処理
        /// </summary>
        public void rateFileFunc(int rateno)
        {
            // rateno 0 keeps RATE_NONE, and 1 to 5 map onto consecutive modes. For example, rateno
            // 3 gives RATE_ONE + 2. This depends on the five rating modes being consecutive in
            // EFunctionMode.
            EFunctionMode mode = EFunctionMode.RATE_NONE;
            if (1 <= rateno && rateno <= 5)
            {
                mode = (EFunctionMode)((int)EFunctionMode.RATE_ONE + rateno - 1);
            }
            else if (0 != rateno)
            {
                // Any other value, negative or above 5, returns at once without showing a dialog
                // or changing anything.
                return;
            }

            ProgressStatusDialogSelectedItems dialogOper =
                new ProgressStatusDialogSelectedItems(mode, ctmListView);
            dialogOper.ShowDialog(this);
            Thread.Sleep(iDelayMsec);
            dialogOper.Dispose();

            //レートの実行時のリストビューの更新
            if ((MainWindowPreference.eRateState & 1u) != 0 &&
                (MainWindowPreference.eRateState ^ 127u) != 0)
            {
                // The rate and label gates compare the state with 127 instead of 7; the list
                // refreshes when bit 0 is set and the state is any other value, such as 1 or 3.
                updateListView();
            }

            this.ActiveControl = ctmListView;

            //FooterViewer更新
            this.getPreInputImages(false);

        }

        /// <summary>
        /// ラベル化処理
        /// </summary>
        public void labelFileFunc(int labelno)
        {
            EFunctionMode mode = EFunctionMode.LABEL_NONE;
            if (1 <= labelno && labelno <= 5)
            {
                // Same mapping as ratings: labelno 1 gives LABEL_RED, and labelno 5 gives
                // LABEL_RED + 4, so the five label modes must be consecutive in EFunctionMode.
                mode = (EFunctionMode)((int)EFunctionMode.LABEL_RED + labelno - 1);
            }
            else if (0 != labelno)
            {
                return;
            }

            ProgressStatusDialogSelectedItems dialogOper =
                new ProgressStatusDialogSelectedItems(mode, ctmListView);
            dialogOper.ShowDialog(this);
            Thread.Sleep(iDelayMsec);
            dialogOper.Dispose();

            //ラベルの実行時のリストビューの更新
            if ((MainWindowPreference.eLabelState & 1u) != 0 &&
                (MainWindowPreference.eLabelState ^ 127u) != 0)
            {
                // Refreshes under the same rule as ratings: bit 0 of eLabelState set and
                // eLabelState not equal to 127.
                updateListView();

            }
            this.ActiveControl = ctmListView;

            //FooterViewer更新
            this.getPreInputImages(false);

        }
        /// <summary>
        /// 削除処理
        /// </summary>
        public bool deleteFileFunc()
        {
            bool result = false;
            // Passing null means the current selection is deleted and the locked-file check below
            // applies.
            result = this.deleteFileFunc(null);
            return result;
        }
        /// <summary>
        /// 削除処理
        /// </summary>
        public bool deleteFileFunc(string strFileName)
        {
            bool result = false;
            DialogResult ret = DialogResult.Cancel;

            // The key read here decides whether the confirmation is skipped; a stored value of
            // exactly "0" means no confirmation.
            string warningNoAlertKey = "Warning/FileDeleteAlert";
            string warningNoAlertValue = PreferenceManager.getSPhotoproXMLFileStringValue(warningNoAlertKey);

            bool bWarningLocked = false;
            string warningLockedValue = null;

            string thumbMessage = "E_STR_THUMB_MESSAGE_SELDEL";

            // Only a null file name, which means deleting the selection, switches to the
            // locked-file message and to the separate key for deletes that include protected
            // files.
            if ( strFileName == null && checkLockFiles() ) // ThumbMenuFileDelete.csからの操作を除外
            {
                thumbMessage = "E_STR_THUMB_MESSAGE_UNLOCKDEL";

                warningNoAlertKey = "Warning/FileDeleteAlertWithLock";
                warningLockedValue = PreferenceManager.getSPhotoproXMLFileStringValue(warningNoAlertKey);
                
                bWarningLocked = true;
            }

            // The confirmation is skipped only when the key that applies to this case reads "0".
            // For example, with locked files selected, FileDeleteAlert being "0" is not enough;
            // FileDeleteAlertWithLock must also be "0".
            if ( ( "0".Equals( warningNoAlertValue ) && ( bWarningLocked == false ) )
                || ( "0".Equals( warningLockedValue ) && ( bWarningLocked != false ) ) )
            {
                ProgressStatusDialogSelectedItems dialogOper;
                // With a file name, the delete dialog is given that one file; with null, it works
                // on the list view's selection.
                if(strFileName == null)
                {
                    dialogOper =
                        new ProgressStatusDialogSelectedItems(EFunctionMode.E_DETETE, ctmListView);
                }
                else
                {
                    dialogOper =
                        new ProgressStatusDialogSelectedItems(EFunctionMode.E_DETETE, ctmListView, strFileName);
                }
                dialogOper.ShowDialog(this);
                dialogOper.Dispose();

                Thread.Sleep(iDelayMsec);
                this.folderRedisplayProvisional();
                result = true;
            }
            else
            {
                // The message string is a resource key chosen above: the unlock-and-delete text
                // when protected files are selected, otherwise the plain delete text.
                MessageBoxDialogWarningSingular dialogOper = new MessageBoxDialogWarningSingular(thumbMessage);
                Point point = new Point(0, 43);
                dialogOper.lblDialogMessageLocation = point;
                dialogOper.lblDialogMessageTextAlign = HorizontalAlignment.Center;
                ret = dialogOper.ShowDialog();
                // The checkbox is read before Dispose, while the dialog's controls still exist.
                bool bChecked = dialogOper.ctmCheckBoxNoDisplayWarning.Checked;
                if (bChecked)
                {
                    if ( bWarningLocked == false )
                    {
                        PreferenceManager.setSPhotoproXMLFileValue("Warning/FileDeleteAlert", "0", true);
                    }
                    else
                    {
                        PreferenceManager.setSPhotoproXMLFileValue("Warning/FileDeleteAlertWithLock", "0", true);
                    }

                    // Ticking the box also sets the global warning preference to "0", in addition
                    // to the key for this case.
                    string preferenceKey = "Preference/AllWarning";
                    PreferenceManager.setSPhotoproXMLFileValue(preferenceKey, "0", true);
                }
                dialogOper.Dispose();

                // Anything other than Yes leaves the files untouched and returns false, without
                // refreshing the folder.
                if (ret == DialogResult.Yes)
                {
                    ProgressStatusDialogSelectedItems dialogOp;
                    if(strFileName == null)
                    {
                        dialogOp =
                            new ProgressStatusDialogSelectedItems(EFunctionMode.E_DETETE, ctmListView);
                    }
                    else
                    {
                        dialogOp =
                            new ProgressStatusDialogSelectedItems(EFunctionMode.E_DETETE, ctmListView, strFileName);
                    }
                    dialogOp.ShowDialog(this);
                    dialogOp.Dispose();
                    Thread.Sleep(iDelayMsec);
                    this.folderRedisplayProvisional();
                    result = true;
                }
            }
            // True means the delete dialog ran, either without a prompt or after Yes, and the
            // folder view was refreshed.
            return result;
        }
        /// <summary>
        /// 複数のプロテクトされているファイルが含まれるか判定
        /// </summary>
        /// <returns>ロック設定ファイルあり：true、ロック設定ファイルなし：false</returns>
        public bool checkLockFiles()
        {
            // Returns true if any selected item is locked, so a single protected file is enough;
            // with no selection the result is false.
            bool result = false;

            //リストビューから選択しているファイルを取得
            if (0 < ctmListView.SelectedItems.Count)
            {
                foreach (CtmListViewItem item in ctmListView.SelectedItems)
                {
                    // The loop stops at the first locked item, because one is enough to decide the
                    // result.
                    if (item.Lock)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 画像ファイルの更新処理（コピー／移動／削除／リネーム）暫定
        /// </summary>
        public void folderRedisplayProvisional()
        {
            this.updateListView();
            // The toolbar buttons are updated only when nothing is selected after the refresh.
            if (0 >= ctmListView.SelectedItems.Count)
            {
                this.UpdateToolStripButton();
            }
        }

        /// <summary>
        /// 画像ファイルの更新処理（コピー／移動／削除／リネーム）暫定 filePath指定版
        /// </summary>
        public void folderRedisplayProvisional(string filePath)
        {
            // The folder is refreshed only when the given path is exactly equal to m_path; the C#
            // == operator compares strings ordinally, so a path that differs only in case does not
            // match.
            if (m_path == filePath)
            {
                this.updateListView();
            }
        }
        /// <summary>
        /// '編集'->'コピー'の処理を行う。
        /// </summary>
        public void copyFileFunc()
        {
            // The flag must be set before selectFileList, because that method reads it to choose
            // the drop effect placed on the clipboard.
            m_bCopyFileFunc = true;//コピー
            this.selectFileList();
        }
        /// <summary>
        /// 選択ファイルリストを作成し、
        /// 編集メニューコピー、切り取りステートメントをON
        /// </summary>
        private void selectFileList()
        {

            // Both lists are cleared first, so the new selection replaces any earlier copy or cut
            // rather than adding to it.
            m_CopyFileList.Clear();
            m_CopyFilesForExplorer.Clear();

            //エクスプローラーのコピー＆ペーストの為に用意
            string[] files = new string[ctmListView.SelectedItems.Count];

            // The main process decides which path is used for each item: a CinemaDNG folder item
            // is listed by its FilePath, and any other item by its image file name.
            var mp = MainProcess.getInstance();

            //リストビュー内から選択しているファイルを取得
            for (int cnt = 0; cnt < ctmListView.SelectedItems.Count; cnt++)
            {
                // files is filled at the same index as the loop, so its length and order match the
                // selection and the lists built here.
                if (mp.isCinemaDNGFolder(ctmListView.SelectedItems[cnt].FilePath))
                {
                    //ﾌｧｲﾙ格納ﾘｽﾄ追加処理
                    m_CopyFileList.Add(ctmListView.SelectedItems[cnt].FilePath);
                    //ﾌｧｲﾙ格納変数追加処理
                    m_CopyFilesForExplorer.Add(ctmListView.SelectedItems[cnt].FilePath);
                    files[cnt] = ctmListView.SelectedItems[cnt].FilePath;
                }
                else
                {
                    //ﾌｧｲﾙ格納ﾘｽﾄ追加処理
                    m_CopyFileList.Add(ctmListView.SelectedItems[cnt].imageFileInfoItem.imageFileInfo.FileName);
                    //ﾌｧｲﾙ格納変数追加処理
                    m_CopyFilesForExplorer.Add(ctmListView.SelectedItems[cnt].imageFileInfoItem.imageFileInfo.FileName);
                    files[cnt] = ctmListView.SelectedItems[cnt].imageFileInfoItem.imageFileInfo.FileName;
                }
                
            }

            //エクスプローラーのコピー＆ペーストの為に用意
            IDataObject iData = new DataObject(DataFormats.FileDrop, files);

            //ここから 切りとり方法を明記
            MemoryStream ms = new MemoryStream(4);
            byte[] bytes;
            // Per the existing comments, one four-byte value is written for copy and a different
            // one for cut; it goes under the "Preferred DropEffect" format so Explorer can tell
            // whether a paste should copy or move.
            if (m_bCopyFileFunc) //コピーの場合True
            {
                bytes = new byte[] { 5, 0, 0, 0 };
            }
            else//切り取りの場合False
            {
                bytes = new byte[] { 2, 0, 0, 0 };
            }
            // The value is written to the stream before the stream is attached to the data object,
            // so the stream holds the four bytes when it reaches the clipboard.
            ms.Write(bytes, 0, bytes.Length);
            iData.SetData("Preferred DropEffect", ms);
            // Passing true asks Windows Forms to keep the data on the clipboard after the
            // application exits, so Explorer can still paste the files later.
            System.Windows.Forms.Clipboard.SetDataObject(iData, true);
        }
    }
}
