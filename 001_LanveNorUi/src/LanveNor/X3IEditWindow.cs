/*
 * Runs file operations for the edit window's thumbnail list (ctmListView): rotation, monochrome
 * copies, marking, locking, deletion, and copy, cut and paste through the system clipboard. It
 * also checks the current selection, closes the review and frame-check windows, switches the
 * thumbnail view and opens the help and about dialogs. Most operations show a modal
 * ProgressStatusDialogSelectedItems with an EFunctionMode, wait iDelayMsec, dispose the dialog and
 * then refresh the list. Rotation also writes the head rotation tag of the shown file (m_item) and
 * keeps the main window's thumbnails and quick-check images in step, or hands the whole job to the
 * main window in comparison mode. copyFileFunc and cutFileFunc fill m_CopyFileList,
 * m_CopyFilesForExplorer and m_bCopyFileFunc and put them on the clipboard; pastFileFunc reads
 * them back and copies or moves the files into the directory part of m_path with the folder
 * watcher off.
 */
using Microsoft.VisualBasic.FileIO;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.IsolatedStorage;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace LanveNor
{
    /// <summary>
    /// X3iメイン画面クラス
    /// </summary>
    public partial class X3IEditWindow : Form
    {
        /// <summary>
        /// ファイル右回転（選択されたファイルの回転情報を変更する）
        /// <returns>true:非表示にしたファイルを復活,false:操作呼び出し時の状態のため復活したく内容に区別する</returns>>
        /// </summary>
        public bool rightRotateFileFunc()
        {
            // Set to true at the end only when the progress dialog returns Yes, which tells the
            // caller to bring hidden files back.
            bool bRebootFunc = false;
            DialogResult result = DialogResult.No;
            // Holds the head rotation tag read from the file; it is only trusted when getTagValue
            // returns OK.
            uint uIfdTagHEADAngle = 0;
 
            //==== セクションごとの同期モードの場合はメインウィンドウへ処理をまわす ====
            if ((m_MainWindow.getCtmListView.SelectedItems.Count == 1) && m_MainWindow.isComparison)
            {
                // bFlg is set when the shown file is the one the main list focuses, either as the
                // single selection or, with display sync on, as the item at OtherFocusIndex.
                bool bFlg = false;
                CtmListViewItem itemSelect = m_MainWindow.getCtmListView.SelectedItems[0];
                // This compares object references, not file names, so a different ImageFileInfo
                // for the same file does not match here.
                if (itemSelect.imageFileInfoItem.imageFileInfo == m_item.imageFileInfoItem.imageFileInfo)
                {
                    bFlg = true;
                }
                else if (m_MainWindow.getCtmListView.OtherFocusIndex != -1 && m_MainWindow.isDisplaySync)
                {
                    //==== 中表示が不一致エラー対応 ====
                    CtmListViewItem itemOther = m_MainWindow.getCtmListView.Items[m_MainWindow.getCtmListView.OtherFocusIndex];
                    if (itemOther.imageFileInfoItem.imageFileInfo == m_item.imageFileInfoItem.imageFileInfo)
                    {
                        bFlg = true;
                    }
                }
                if (bFlg)
                {
                    // The main window rotates the file itself, so this window does none of the
                    // work below; false is returned so that no hidden files are brought back.
                    m_MainWindow.rightRotateFileFunc(false);
                    return false;
                }
            }
            //==== 通常処理 ====
            bRebootFunc = false;
            result = DialogResult.No;
            uIfdTagHEADAngle = 0;

            //進捗ダイアログの設定(パスワード要らない場合とキャンセルの時は共通)
            ProgressStatusDialogSelectedItems statProgress = new ProgressStatusDialogSelectedItems(EFunctionMode.E_ROTATE_R, ctmListView);
            // 通知ダイアログ表示 
            result = statProgress.ShowDialog(this);
            // Sleep blocks the UI thread for iDelayMsec after the dialog closes and before it is
            // disposed.
            System.Threading.Thread.Sleep(iDelayMsec); //'表示が早すぎると違和感があるため

            //進捗ダイアログはここで削除
            statProgress.Dispose();

            //回転処理後はフォーカス情報が失われるのでここで再設定
            setItemToPhotoDialogFromMain();

            //サムネ画像を回転
            dispThumbPictBox();

            //回転角の算出を行う
            if ((m_item.imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref uIfdTagHEADAngle) == EmReturn.OK))
            {
                // Steps the angle clockwise in 90 degree steps: 0 becomes 90, 90 becomes 180, 180
                // becomes 270, and 270 wraps to 0 below. Any other value is written back
                // unchanged.
                if ((90 == uIfdTagHEADAngle) || (180 == uIfdTagHEADAngle) || (uIfdTagHEADAngle == 0))
                {
                    uIfdTagHEADAngle = uIfdTagHEADAngle + 90;
                }
                else if (270 == uIfdTagHEADAngle)
                {
                    //'beyond 360 degree
                    uIfdTagHEADAngle = 0;
                }

                //回転角更新
                if ((m_item.imageFileInfoItem.imageFileInfo.setTagValue(EmTagID.TAG_HEAD_ROTATION, uIfdTagHEADAngle) == EmReturn.OK))
                {
                    // The new angle is packed into an Ifd entry and pushed into the header info
                    // that m_mainProcess keeps for the screen, so the displayed header matches the
                    // tag.
                    Ifd ifdTag = BusinessLogic.SetIfdTagHead((uint)EmTagID.TAG_HEAD_ROTATION, uIfdTagHEADAngle);
                    // 画面に使用しているObjectに再度設定する
                    m_mainProcess.setImageHeaderInfo(m_item.imageFileInfoItem.imageFileInfo, ifdTag);
                }
            }

            //サムネイル画像も回転する
            for (int i = 0; i < m_MainWindow.getCtmListView.Items.Count; i++)
            {
                // Items are matched by FileName, so every list entry for this file gets its cached
                // thumbnail turned, not just the selected one.
                if (m_MainWindow.getCtmListView.Items[i].imageFileInfoItem.imageFileInfo.FileName == m_item.imageFileInfoItem.imageFileInfo.FileName)
                {
                    if (m_MainWindow.getCtmListView.Items[i].imageFileInfoItem.imageThumb != null)
                    {
                        // RotateFlip rotates the cached Image in place by 90 degrees clockwise;
                        // entries without a thumbnail yet are skipped.
                        m_MainWindow.getCtmListView.Items[i].imageFileInfoItem.imageThumb.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    }
                }
            }
            // The thumbnail cache is rebuilt after the in-place rotations so that the list draws
            // the turned images.
            m_MainWindow.getCtmListView.thumbnailCacheRebuild();

            //数が1の場合のみ
            if (m_MainWindow.getCtmListView.SelectedItems.Count == 1)
            {
                //表示フォーカスしているアイテムを取得
                CtmListViewItem itemSelect = m_MainWindow.getCtmListView.SelectedItems[0];
                // The main window's quick-check image is rotated only when its single selection is
                // this same ImageFileInfo object.
                if (itemSelect.imageFileInfoItem.imageFileInfo == m_item.imageFileInfoItem.imageFileInfo)
                {
                    MainWindow mainWindow = MainWindow.GetInstance(null);
                    mainWindow.RotateQuickCheckImage(RotateFlipType.Rotate90FlipNone);
                }
            }

            //セクションごとの同期モードの場合、中表示が不一致時対応
            if (m_MainWindow.getCtmListView.OtherFocusIndex != -1)
            {
                // The secondary display in sync mode shows the item at OtherFocusIndex; its image
                // is turned too when that item is the rotated file.
                CtmListViewItem itemOther = m_MainWindow.getCtmListView.Items[m_MainWindow.getCtmListView.OtherFocusIndex];
                if (itemOther.imageFileInfoItem.imageFileInfo == m_item.imageFileInfoItem.imageFileInfo)
                {
                    m_MainWindow.RotateQuickCheckImageSub(RotateFlipType.Rotate90FlipNone);
                }
            }

            // The return value follows the progress dialog's result alone; it does not depend on
            // whether the tag read or write succeeded.
            if (result == DialogResult.Yes)
            {
                bRebootFunc = true;
            }
            return bRebootFunc;
        }

        /// <summary>
        /// ファイル左回転（選択されたファイルの回転情報を変更する）
        /// </summary>
        /// <returns>true:非表示にしたファイルを復活,false:操作呼び出し時の状態のため復活したく内容に区別する</returns>>
        public bool leftRotateFileFunc()
        {
            // Same flow as rightRotateFileFunc, but every step turns counterclockwise.
            bool bRebootFunc = false;
            DialogResult result = DialogResult.No;
            uint uIfdTagHEADAngle = 0;
 
            //==== セクションごとの同期モードの場合はメインウィンドウへ処理をまわす ====
            if ((m_MainWindow.getCtmListView.SelectedItems.Count == 1) && m_MainWindow.isComparison)
            {
                // Same hand-off test as in the right rotation: the single selected item, or the
                // item at OtherFocusIndex when display sync is on, must be this window's
                // ImageFileInfo.
                bool bFlg = false;
                CtmListViewItem itemSelect = m_MainWindow.getCtmListView.SelectedItems[0];
                if (itemSelect.imageFileInfoItem.imageFileInfo == m_item.imageFileInfoItem.imageFileInfo)
                {
                    bFlg = true;
                }
                else if (m_MainWindow.getCtmListView.OtherFocusIndex != -1 && m_MainWindow.isDisplaySync)
                {
                    //==== 中表示が不一致エラー対応 ====
                    CtmListViewItem itemOther = m_MainWindow.getCtmListView.Items[m_MainWindow.getCtmListView.OtherFocusIndex];
                    if (itemOther.imageFileInfoItem.imageFileInfo == m_item.imageFileInfoItem.imageFileInfo)
                    {
                        bFlg = true;
                    }
                }
                if (bFlg)
                {
                    // The main window performs the left rotation; returning false tells the caller
                    // not to bring hidden files back.
                    m_MainWindow.leftRotateFileFunc(false);
                    return false;
                }
            }
            //==== 通常処理 ====
            bRebootFunc = false;
            // Resets the locals again before the normal path, exactly as in the right rotation.
            result = DialogResult.No;
            uIfdTagHEADAngle = 0;

            //進捗ダイアログの設定(パスワード要らない場合とキャンセルの時は共通)
            ProgressStatusDialogSelectedItems statProgress = new ProgressStatusDialogSelectedItems(EFunctionMode.E_ROTATE_L, ctmListView);
            // 通知ダイアログ表示 
            result = statProgress.ShowDialog(this);
            // Blocks the UI thread for iDelayMsec before the dialog is disposed.
            System.Threading.Thread.Sleep(iDelayMsec); //表示が早すぎると違和感があるため

            //進捗ダイアログはここで削除
            statProgress.Dispose();

            //回転処理後はフォーカス情報が失われるのでここで再設定
            setItemToPhotoDialogFromMain();

            //サムネ画像を回転
            dispThumbPictBox();

            //回転角の算出を行う
            if ((m_item.imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref uIfdTagHEADAngle) == EmReturn.OK))
            {
                // Steps the angle counterclockwise: 270 becomes 180, 180 becomes 90, 90 becomes 0,
                // and 0 wraps to 270 below. Other values pass through unchanged.
                if ((90 == uIfdTagHEADAngle) || (180 == uIfdTagHEADAngle) || (270 == uIfdTagHEADAngle))
                {
                    uIfdTagHEADAngle = uIfdTagHEADAngle - 90;
                }
                else if (uIfdTagHEADAngle == 0)
                {
                    //'below 0 degree
                    uIfdTagHEADAngle = 270;
                }

                //回転角更新
                if ((m_item.imageFileInfoItem.imageFileInfo.setTagValue(EmTagID.TAG_HEAD_ROTATION, uIfdTagHEADAngle) == EmReturn.OK))
                {
                    // Builds the Ifd entry for the new angle so the screen's header info can be
                    // updated to match the written tag.
                    Ifd ifdTag = BusinessLogic.SetIfdTagHead((uint)EmTagID.TAG_HEAD_ROTATION, uIfdTagHEADAngle);
                    
                    // 画面に使用しているObjectに再度設定する。
                    m_mainProcess.setImageHeaderInfo(m_item.imageFileInfoItem.imageFileInfo, ifdTag);
                }
            }

            //サムネイル画像も回転する
            for (int i = 0; i < m_MainWindow.getCtmListView.Items.Count; i++)
            {
                // Matching by FileName turns every list entry that shows this file.
                if (m_MainWindow.getCtmListView.Items[i].imageFileInfoItem.imageFileInfo.FileName == m_item.imageFileInfoItem.imageFileInfo.FileName)
                {
                    if (m_MainWindow.getCtmListView.Items[i].imageFileInfoItem.imageThumb != null)
                    {
                        // Rotate270FlipNone turns the cached thumbnail 90 degrees counterclockwise
                        // in place.
                        m_MainWindow.getCtmListView.Items[i].imageFileInfoItem.imageThumb.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    }
                }
            }
            // The cache must be rebuilt after the in-place rotation, or the list keeps drawing the
            // old image.
            m_MainWindow.getCtmListView.thumbnailCacheRebuild();

            //数が1の場合のみ
            if (m_MainWindow.getCtmListView.SelectedItems.Count == 1)
            {
                //表示フォーカスしているアイテムを取得
                CtmListViewItem itemSelect = m_MainWindow.getCtmListView.SelectedItems[0];
                // The quick-check image is turned only when the main list's single selection is
                // this same ImageFileInfo object.
                if (itemSelect.imageFileInfoItem.imageFileInfo == m_item.imageFileInfoItem.imageFileInfo)
                {
                    MainWindow mainWindow = MainWindow.GetInstance(null);
                    mainWindow.RotateQuickCheckImage(RotateFlipType.Rotate270FlipNone);
                }
            }

            //セクションごとの同期モードの場合、中表示が不一致時対応
            if (m_MainWindow.getCtmListView.OtherFocusIndex != -1)
            {
                // The sync-mode secondary display is turned when the item at OtherFocusIndex is
                // this file.
                CtmListViewItem itemOther = m_MainWindow.getCtmListView.Items[m_MainWindow.getCtmListView.OtherFocusIndex];
                if (itemOther.imageFileInfoItem.imageFileInfo == m_item.imageFileInfoItem.imageFileInfo)
                {
                    m_MainWindow.RotateQuickCheckImageSub(RotateFlipType.Rotate270FlipNone);
                }
            }

            // true only when the progress dialog answered Yes.
            if (result == DialogResult.Yes)
            {
                bRebootFunc = true;
            }
            return bRebootFunc;
        }

        /// <summary>
        /// モノクロファイル作成
        /// </summary>
        private void monoFileFunc()
        {
            // The progress dialog is given the monochrome mode and ctmListView; it runs the
            // operation before ShowDialog returns.
            ProgressStatusDialogSelectedItems statProgress = new ProgressStatusDialogSelectedItems(EFunctionMode.E_MONO, ctmListView);
            // 通知ダイアログ表示 
            statProgress.ShowDialog(this);
            // Blocks the UI thread for iDelayMsec before disposing the dialog.
            System.Threading.Thread.Sleep(iDelayMsec); //表示が早すぎると違和感があるため
            //進捗ダイアログはここで削除
            statProgress.Dispose();
            // The upper thumbnail text is updated first, then the list is redrawn.
            ThumbUpperTextUpdate();
            updateListView();
        }

        /// <summary>
        /// お気に入り付け
        /// </summary>
        public void markFileFunc()
        {
            // The progress dialog receives the mark mode and ctmListView and applies the mark
            // while it is shown modally.
            ProgressStatusDialogSelectedItems statProgress = new ProgressStatusDialogSelectedItems(EFunctionMode.E_MARK, ctmListView);
            // 通知ダイアログ表示 
            statProgress.ShowDialog(this);
            // Blocks the UI thread for iDelayMsec before disposing the dialog.
            System.Threading.Thread.Sleep(iDelayMsec); //表示が早すぎると違和感があるため
            //進捗ダイアログはここで削除
            statProgress.Dispose();
            // 再表示処理
            updateListView();
            // Gives focus back to the list so keyboard navigation continues after the modal
            // dialog.
            this.ActiveControl = ctmListView;
        }

        /// <summary>
        /// ファイルロック
        /// </summary>
        public void lockFileFunc()
        {
            // The progress dialog receives the lock mode and ctmListView and applies the lock
            // while it is shown.
            ProgressStatusDialogSelectedItems statProgress = new ProgressStatusDialogSelectedItems(EFunctionMode.E_LOCK, ctmListView);
            // 通知ダイアログ表示 
            statProgress.ShowDialog(this);
            // Blocks the UI thread for iDelayMsec before disposing the dialog.
            System.Threading.Thread.Sleep(iDelayMsec); //表示が早すぎると違和感があるため
            //進捗ダイアログはここで削除
            statProgress.Dispose();
            // The main window is updated as well as this list, since the lock state is shown in
            // both.
            MainWindowUpdate();
            // 再表示処理
            updateListView();
            // Gives focus back to the list after the modal dialog.
            this.ActiveControl = ctmListView;
        }

        /// <summary>
        /// ファイル削除(ドロップダウンから)
        /// </summary>
        /// <returns>true:非表示にしたファイルを復活,false:操作呼び出し時の状態のため復活したく内容に区別する</returns>
        public bool deleteFileFunc()
        {
            bool bRebootFunc = false;
            // A null file name makes the overload work on the current selection and allows the
            // locked-file warning.
            bRebootFunc = deleteFileFunc(null);
            return bRebootFunc;
        }

        /// <summary>
        /// ファイル削除
        /// </summary>
        /// <param name="strFileName"></param>
        /// <returns>true:非表示にしたファイルを復活,false:操作呼び出し時の状態のため復活したく内容に区別する</returns>
        public bool deleteFileFunc(string strFileName)
        {
            // Becomes true only when a delete actually ran, either without a prompt or after the
            // user answered Yes.
            bool bRebootFunc = false;
            DialogResult result = DialogResult.Cancel;

            // A stored preference value of "0" for this key means the delete confirmation is
            // turned off.
            string convertKeyW = "Warning/FileDeleteAlert";
            string convertValueW = PreferenceManager.getSPhotoproXMLFileStringValue(convertKeyW);
            //ロック時
            bool warnningWithLock = false;
            // Stays null unless the locked-file path below reads its own preference, so the second
            // half of the condition at 350 cannot match otherwise.
            string convertValueL = null;

            // The default confirmation text; the locked-file text replaces it below.
            string messageKey = "E_STR_THUMB_MESSAGE_SELDEL";
            // The locked-file warning is used only for selection-based deletes (null file name)
            // that include at least one locked item.
            if (strFileName == null && this.checkLockFiles())
            {
                messageKey = "E_STR_THUMB_MESSAGE_UNLOCKDEL";
                convertKeyW = "Warning/FileDeleteAlertWithLock";
                // The locked-file confirmation has its own switch, so turning off the plain delete
                // warning does not silence it.
                convertValueL = PreferenceManager.getSPhotoproXMLFileStringValue(convertKeyW);
                warnningWithLock = true;
            }

            // The prompt is skipped when the switch that applies is "0": the plain key for
            // ordinary deletes, the lock key when locked files are selected. For example,
            // FileDeleteAlert "0" with a locked item selected still prompts unless
            // FileDeleteAlertWithLock is "0" too.
            if ((convertValueW == "0" && (warnningWithLock == false)) ||
                (convertValueL == "0" && (warnningWithLock == true)))
            {
                ProgressStatusDialogSelectedItems statusDialog;
                // With no file name the dialog works on ctmListView; otherwise it is also given
                // that one file name.
                if (strFileName == null)
                {
                    statusDialog = new ProgressStatusDialogSelectedItems(
                    EFunctionMode.E_DETETE, ctmListView);
                }
                else
                {
                    statusDialog = new ProgressStatusDialogSelectedItems(
                    EFunctionMode.E_DETETE, ctmListView, strFileName);
                }
                // 通知ダイアログ表示 
                statusDialog.ShowDialog(this);
                // Unlike the other operations, the dialog is disposed before the delay rather than
                // after it.
                statusDialog.Dispose();
                System.Threading.Thread.Sleep(iDelayMsec); //表示が早すぎると違和感があるため
                //表示しなおす前に画像が死んでいないか判断する
                //画像が死んでいれば、ファイル名から無視して、画像がないということで再表示する。
                folderRedisplayProvisional();
                bRebootFunc = true;
            }
            else
            {
                MessageBoxDialogWarningSingular msg =
                    new MessageBoxDialogWarningSingular(messageKey);
                // Centers the message and fixes its position inside the warning dialog.
                msg.lblDialogMessageLocation = new Point(0, 43);
                msg.lblDialogMessageTextAlign = HorizontalAlignment.Center;
                result = msg.ShowDialog();
                // The "do not show again" box is read before Dispose, while the dialog's controls
                // still exist.
                bool isCheck = msg.ctmCheckBoxNoDisplayWarning.Checked;
                if (isCheck)
                {
                    // Ticking the box turns off only the warning that was actually shown.
                    if (warnningWithLock)
                    {
                        PreferenceManager.setSPhotoproXMLFileValue("Warning/FileDeleteAlertWithLock", "0", true);
                    }
                    else
                    {
                        PreferenceManager.setSPhotoproXMLFileValue("Warning/FileDeleteAlert", "0", true);
                    }
                    string convertPreferenceWarningAllKey = "Preference/AllWarning";
                    // Preference/AllWarning is also set to "0" whenever any single warning is
                    // silenced.
                    PreferenceManager.setSPhotoproXMLFileValue(convertPreferenceWarningAllKey, "0", true);
                }
                msg.Dispose();
                // Any answer other than Yes leaves the files untouched and returns false.
                if (result == DialogResult.Yes)
                {
                    ProgressStatusDialogSelectedItems statusDialog;
                    // Same dialog setup as the silent path: the selection, or the one given file
                    // name.
                    if (strFileName == null)
                    {
                        statusDialog = new ProgressStatusDialogSelectedItems(
                        EFunctionMode.E_DETETE, ctmListView);
                    }
                    else
                    {
                        statusDialog = new ProgressStatusDialogSelectedItems(
                        EFunctionMode.E_DETETE, ctmListView, strFileName);
                    }
                    // 通知ダイアログ表示 
                    statusDialog.ShowDialog(this);
                    // Disposed before the delay, as on the silent path.
                    statusDialog.Dispose();
                    System.Threading.Thread.Sleep(iDelayMsec); //表示が早すぎると違和感があるため
                    //表示しなおす前に画像が死んでいないか判断する
                    //画像が死んでいれば、ファイル名から無視して、画像がないということで再表示する。

                    folderRedisplayProvisional();
                    bRebootFunc = true;
                }
            }
            // Runs on every path, including a declined prompt, before the result is returned.
            watchTickImmediately();
            return bRebootFunc;
        }

        /// <summary>
        /// ロックされたファイルが選択に含まれているか
        /// </summary>
        /// <returns></returns>
        public bool checkLockFiles()
        {
            // An empty selection returns false without looping.
            bool bRet = false;

            if (0 < ctmListView.SelectedItems.Count)
            {
                foreach (CtmListViewItem item in ctmListView.SelectedItems)
                {
                    // The search stops at the first locked item; the count of locked items is not
                    // needed.
                    if (item.Lock)
                    {
                        bRet = true;
                        break;
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// フォルダの再表示処理
        /// </summary>
        public void folderRedisplayProvisional()
        {
            // Rebuilds the list from the current folder contents.
            updateListView();
            // With nothing selected after the refresh, the tool strip buttons are updated to match
            // the empty selection.
            if (ctmListView.SelectedItems.Count <= 0)
            {
                UpdateToolStripButton();
            }
        }

        /// <summary>
        /// フォルダパス指定による再描画処理（暫定）
        /// </summary>
        /// <param name="filePath">再描画したいフォルダのパス</param>
        public void folderRedisplayProvisional(string filePath)
        {
            // Refreshes only when the given path equals m_path exactly, using ordinal,
            // case-sensitive string equality; other folders are ignored.
            if (m_path == filePath)
            {
                updateListView();
            }
        }

        /// <summary>
        /// ファイルをコピー
        /// </summary>
        public void copyFileFunc()
        {
            // true marks the clipboard content as a copy; selectFileList writes this into the
            // drop-effect bytes.
            m_bCopyFileFunc = true;
            selectFileList();
        }

        /// <summary>
        /// ファイルのリストアップ
        /// </summary>
        private void selectFileList()
        {
            // Both lists are rebuilt from scratch, so an earlier copy or cut is forgotten.
            m_CopyFileList.Clear();
            m_CopyFilesForExplorer.Clear();

            // 選択されているファイルをリストアップ
            String[] filesForExplorer = new String[ctmListView.SelectedItems.Count];
            for (int i = 0; i < ctmListView.SelectedItems.Count; i++)
            {
                m_CopyFileList.Add(ctmListView.SelectedItems[i].imageFileInfoItem.imageFileInfo.FileName);
                m_CopyFilesForExplorer.Add(ctmListView.SelectedItems[i].imageFileInfoItem.imageFileInfo.FileName);
                filesForExplorer[i] = ctmListView.SelectedItems[i].imageFileInfoItem.imageFileInfo.FileName;
            }
            //エクスプローラにデータ受け渡し
            IDataObject data = new DataObject(DataFormats.FileDrop, filesForExplorer);
            // "Preferred DropEffect" is a 4-byte little-endian value. 5 is Copy (1) plus Link (4)
            // for a copy, and 2 is Move for a cut; pastFileFunc checks for exactly these values.
            MemoryStream memo = new MemoryStream(4);
            byte[] bytes = new byte[] { (byte)(m_bCopyFileFunc ? 5 : 2), 0, 0, 0 };
            memo.Write(bytes, 0, bytes.Length);
            data.SetData("Preferred DropEffect", memo);
            //ドロップ処理
            Clipboard.SetDataObject(data, true);

        }

        /// <summary>
        /// ファイルの貼り付け
        /// </summary>
        public void pastFileFunc()
        {

            // Pasted files go into the directory part of m_path, as returned by
            // Path.GetDirectoryName.
            string copyPath = Path.GetDirectoryName(m_path);
            MessageBoxDialogWarningSingular msg;
            MessageBoxDialogWarningMultiple msgMulti;
            DialogResult result = DialogResult.Cancel;
            string strFileName = "";
            string fullFilePath = "";
            string afterCopyPath = "";
            string monoPath = "";
            // bFlg stays true while multi-file overwrite questions are still asked; an OK answer
            // or a disabled warning turns it off for the rest of the paste.
            bool bFlg = true;
            // A value of "0" for this key means overwrite questions are not asked.
            string convertKey = "Warning/FileOverWriteAlert";
            string convertValue = PreferenceManager.getSPhotoproXMLFileStringValue(convertKey);

            // The progress dialog is created outside the try so that the finally block can always
            // dispose it.
            ProgressStatusDialogNormal statusProgress = new ProgressStatusDialogNormal();

            try
            {
                // When the clipboard has no file list, the list built earlier by selectFileList is
                // used as it is.
                if (Clipboard.ContainsFileDropList())
                {
                    m_CopyFilesForExplorer.Clear();
                    //'エクスプローラで使われるデータを取得
                    m_CopyFilesForExplorer = Clipboard.GetFileDropList();




                    //'値の取得
                    IDataObject iData = Clipboard.GetDataObject();
                    // Another program may put no drop-effect stream on the clipboard; in that case
                    // m_bCopyFileFunc keeps its earlier value.
                    MemoryStream mStream = (MemoryStream)iData.GetData("Preferred DropEffect");
                    //'ファイルをコピペ(true)or移動(false)

                    if (mStream != null)
                    {
                        // Only the first byte is read; the values used here (5 and 2) fit in that
                        // byte.
                        DragDropEffects ddes = (DragDropEffects)mStream.ReadByte();
                        // Copy|Link (5) is what selectFileList writes for a copy; Move (2) is what
                        // it writes for a cut. Any other value leaves the mode unchanged.
                        if (ddes == (DragDropEffects.Copy | DragDropEffects.Link))
                        {
                            //'右クリック→コピー→ペーストの場合
                            m_bCopyFileFunc = true;
                        }
                        else if (ddes == DragDropEffects.Move)
                        {
                            //'右クリック→切り取り→ペーストの場合
                            m_bCopyFileFunc = false;
                        }
                    }

                    // Pre-scan: monoPath ends up as the destination path of the first file that
                    // already exists there, or "" when none does. result becomes Yes only for
                    // files that come before that first clash.
                    for (int cnt = 0; cnt < m_CopyFilesForExplorer.Count; cnt++)
                    {
                        monoPath = copyPath + Path.DirectorySeparatorChar + Path.GetFileName(m_CopyFilesForExplorer[cnt]);

                        if (File.Exists(monoPath))
                        {
                            break;
                        }
                        monoPath = "";
                        result = DialogResult.Yes;
                    }
                }

                // The progress dialog is placed relative to this window and shown non-modally so
                // the loop keeps running.
                statusProgress.setDialogPositionManual(this, statusProgress);

                statusProgress.Show(this);
                // One pass per clipboard entry: work out the destination, decide whether to
                // overwrite, then copy or move.
                for (int cnt = 0; cnt < m_CopyFilesForExplorer.Count; cnt++)
                {

                    //進捗ダイアログに値を渡す
                    this.Invoke(new setPercentageProgressBarDelegate(statusProgress.setPercentageProgressBar),
                                          new object[] { m_CopyFilesForExplorer.Count, cnt });

                    strFileName = m_CopyFilesForExplorer[cnt];
                    fullFilePath = copyPath + Path.DirectorySeparatorChar + Path.GetFileName(m_CopyFilesForExplorer[cnt]);
                    // afterCopyPath always keeps the destination; fullFilePath is cleared below
                    // when nothing is there to overwrite.
                    afterCopyPath = fullFilePath;
                    // A destination that does not exist needs no question, so result is set to Yes
                    // for it.
                    if (File.Exists(fullFilePath) == false)
                    {
                        fullFilePath = "";
                        result = DialogResult.Yes;
                    }
                    // With one file, the overwrite question is asked for that file, unless the
                    // warning is turned off; answering No ends the paste with nothing changed.
                    if (m_CopyFilesForExplorer.Count == 1)
                    {
                        if (String.Compare(fullFilePath, "") != 0)
                        {
                            result = DialogResult.Yes;
                            // When the warning is turned off, result stays Yes and the file is
                            // overwritten without a prompt.
                            if (convertValue != "0")
                            {
                                msg = new MessageBoxDialogWarningSingular
                               ("E_STR_MSGDLG_OVERWRITE_MSG1", fullFilePath);
                                result = msg.ShowDialog(this);
                                // The box is read before Dispose; ticking it turns off both the
                                // overwrite warning and AllWarning.
                                bool isCheck = msg.ctmCheckBoxNoDisplayWarning.Checked;
                                if (isCheck)
                                {
                                    PreferenceManager.setSPhotoproXMLFileValue("Warning/FileOverWriteAlert", "0", true);
                                    string convertPreferenceWarningAllKey = "Preference/AllWarning";
                                    PreferenceManager.setSPhotoproXMLFileValue(convertPreferenceWarningAllKey, "0", true);
                                }
                                msg.Dispose();
                                // Only No returns; any other non-Yes answer falls through, and the
                                // copy step below runs only for Yes or OK.
                                if (result != DialogResult.Yes)
                                {
                                    if (result == DialogResult.No)
                                    {
                                        return;
                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        //'2つ以上は一括確認
                        if (bFlg)
                        {
                            // resultMono names the file to ask about; "" means no question for
                            // this entry.
                            string resultMono = fullFilePath;
                            // At index 0 the question names the first clash found by the pre-scan,
                            // even when entry 0 itself is new. For example, with A (new) and B
                            // (existing), the first dialog asks about B while A is being handled.
                            if (monoPath != "" && cnt == 0)
                            {
                                resultMono = monoPath;
                            }

                            // When the loop reaches the clash that was already asked about at
                            // index 0, monoPath is cleared and that file is not asked about again.
                            if (monoPath == fullFilePath && cnt > 0)
                            {
                                monoPath = "";
                                resultMono = monoPath;
                            }

                            if (resultMono != "")
                            {
                                // A disabled warning stops all further questions; result keeps its
                                // value from the code above.
                                if (convertValue == "0")
                                {
                                    bFlg = false;
                                }
                                else
                                {

                                    msgMulti = new MessageBoxDialogWarningMultiple
                                   ("E_STR_MSGDLG_OVERWRITE_MSG1", resultMono);
                                    result = msgMulti.ShowDialog(this);
                                    bool isCheck = msgMulti.ctmCheckBoxNoDisplayWarning.Checked;
                                    if (isCheck)
                                    {
                                        PreferenceManager.setSPhotoproXMLFileValue("Warning/FileOverWriteAlert", "0", true);
                                        // Ticking the box also updates the local copy, so the
                                        // warning is not shown again during this same paste.
                                        convertValue = "0";
                                        string convertPreferenceWarningAllKey = "Preference/AllWarning";
                                        PreferenceManager.setSPhotoproXMLFileValue(convertPreferenceWarningAllKey, "0", true);
                                    }
                                    msgMulti.Dispose();
                                    if (result != DialogResult.Yes)
                                    {
                                        // No on a question raised early about another file
                                        // (resultMono differs from fullFilePath) still lets the
                                        // current entry proceed; No on the entry's own clash
                                        // leaves result No, and that entry is skipped.
                                        if (result == DialogResult.No)
                                        {
                                            if (resultMono != fullFilePath)
                                            {
                                                result = DialogResult.Yes;
                                            }
                                        }
                                        else if (result == DialogResult.OK)
                                        {
                                            bFlg = false;
                                        }
                                        else if (result == DialogResult.Cancel)
                                        {
                                            // Cancel stops the whole paste. Files already handled
                                            // stay as they are, and the watcher is turned back on.
                                            LanveNorUtility.EnableWatcher();
                                            return;
                                        }
                                    }
                                }


                            }
                        }
                    }

                    // Only Yes or OK writes the entry; result carries over between iterations
                    // until something sets it again.
                    if (result == DialogResult.Yes || result == DialogResult.OK)
                    {

                        // The folder watcher is turned off before writing, so the writes are not
                        // picked up while the paste runs; it is turned back on after the loop.
                        LanveNorUtility.DisableWatcher();

                        if (m_bCopyFileFunc)
                        {
                            //続ける場合は上書きして処理

                            if (afterCopyPath != strFileName)
                            {
                                // An existing destination is deleted only when resetReadOnly
                                // returns true for it.
                                if (BusinessLogic.resetReadOnly(afterCopyPath))
                                {
                                    File.Delete(afterCopyPath);
                                }
                                if (System.IO.File.Exists(strFileName))
                                {
                                    // The third argument allows File.Copy to overwrite a
                                    // destination that is still there.
                                    File.Copy(strFileName, afterCopyPath, true);
                                }
                                else if (System.IO.Directory.Exists(strFileName))
                                {
                                    // Directories are copied with the VisualBasic FileSystem so
                                    // the shell progress and conflict dialogs appear; cancelling
                                    // them does nothing further here.
                                    Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(strFileName, afterCopyPath,
                                        Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.UICancelOption.DoNothing);

                                }

                            }
                        }
                        else
                        {
                            //続ける場合は上書きして処理
                            if (afterCopyPath != strFileName)
                            {
                                if (BusinessLogic.resetReadOnly(afterCopyPath))
                                {
                                    File.Delete(afterCopyPath);
                                }
                                try
                                {
                                    if (System.IO.File.Exists(strFileName))
                                    {
                                        // File.Move throws IOException when the destination still
                                        // exists; the catch below then copies with overwrite and
                                        // deletes the source.
                                        File.Move(strFileName, afterCopyPath);
                                    }
                                    else if (System.IO.Directory.Exists(strFileName))
                                    {
                                        // ThrowException on cancel raises
                                        // OperationCanceledException, which is caught below so
                                        // that the source folder is not deleted.
                                        Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(strFileName, afterCopyPath,
                                         Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.UICancelOption.ThrowException);
                                        // Clears read-only flags through the whole source tree
                                        // before deleting it recursively.
                                        DeleteDirectory(strFileName);
                                    }
                                }
                                catch (OperationCanceledException)
                                {
                                    // The copy was cancelled in the shell dialog, so the source folder is kept.
                                }
                                catch (IOException)
                                {
                                    // Fallback for a failed move: copy with overwrite, then delete
                                    // the source file.
                                    LanveNorUtility.Log("!!!!!! cut and paste Exception if same file is exsist!!!!", false);
                                    File.Copy(strFileName, afterCopyPath, true);
                                    File.Delete(strFileName);
                                }
                                
                            }
                        }
                    }
                }

                //切り取り貼り付けの場合はクリップボードを破棄
                if (m_bCopyFileFunc == false)
                {
                    // After a cut the lists and the clipboard are emptied, so the same cut can be
                    // pasted only once.
                    m_CopyFileList.Clear();
                    m_CopyFilesForExplorer.Clear();
                    Clipboard.Clear();
                }

                // The thumbnail cache is rebuilt before the list is redrawn, so pasted files get
                // their thumbnails.
                ctmListView.thumbnailCacheRebuild();

                folderRedisplayProvisional();

                // On the normal path the watcher is turned back on only after every entry has been
                // processed.
                LanveNorUtility.EnableWatcher();
            }
            catch (LanveNorException se)
            {
                // The current file name and this window are attached to the exception before it is
                // rethrown, for the error handler.
                se.strFileName = strFileName;
                se.oWindow = this;
                throw (se);
            }
            catch (Exception e)
            {
                // Any other exception is wrapped into a LanveNorException carrying the same file
                // name and window.
                LanveNorException.throwDortanexException(e, strFileName, this);
            }
            finally
            {
                // Runs on every exit, including the early returns, so the non-modal progress
                // dialog always closes.
                if (statusProgress != null)
                {
                    statusProgress.Dispose();
                    statusProgress = null;
                }
            }

        }

        /// <summary>
        /// Clears read-only flags in the whole tree first, because DirectoryInfo.Delete(true) fails
        /// on read-only entries.
        /// </summary>
        public static void DeleteDirectory(string dir)
        {
            var dirInfo = new DirectoryInfo(dir);

            //read-onlyの属性を無くしておく。                
            RemoveReadonlyAttribute(dirInfo);

            //ディレクトリを根こそぎ削除
            dirInfo.Delete(true);
        }

        /// <summary>
        /// ディレクトリに付けられている読み込み専用属性を削除
        /// </summary>
        /// <param name="dirInfo">ディレクトリを表すDirectoryInfo</param>
        public static void RemoveReadonlyAttribute(System.IO.DirectoryInfo dirInfo)
        {
            //ディレクトリの属性を見てみて、読み取り専用が付いていたら外す
            if ((dirInfo.Attributes & System.IO.FileAttributes.ReadOnly) ==
                                            System.IO.FileAttributes.ReadOnly)
                dirInfo.Attributes = System.IO.FileAttributes.Normal;

            //ディレクトリ内のすべてのファイル・ディレクトリに対して再帰的に
            //読み取り属性を削除
            //ファイルの属性を調べて、読み取り専用が付いていたら外す
            foreach (System.IO.FileInfo fileInfo in dirInfo.GetFiles())
            {
                // Assigning Normal clears every attribute of a flagged file, not only ReadOnly;
                // files without the flag keep theirs.
                if ((fileInfo.Attributes & System.IO.FileAttributes.ReadOnly) ==
                                                System.IO.FileAttributes.ReadOnly)
                    fileInfo.Attributes = System.IO.FileAttributes.Normal;
            }
            //ディレクトリ内のすべてのディレクトリに対して再帰を行う
            foreach (System.IO.DirectoryInfo subDirInfo in dirInfo.GetDirectories())
            {
                // The recursion follows the folder depth, with one call per subdirectory.
                RemoveReadonlyAttribute(subDirInfo);
            }
        }


        /// <summary>
        /// ファイルを切り取り
        /// </summary>
        public void cutFileFunc()
        {
            // false marks the clipboard content as a cut; selectFileList writes Move (2) as the
            // drop effect and pastFileFunc moves the files.
            m_bCopyFileFunc = false;
            selectFileList();
        }


        /// <summary>
        /// AVI以外のファイルが選択されているかのチェック
        /// </summary>
        /// <returns>チェック結果</returns>
        private bool CtmIsSFFFileSelectNonAVI()
        {
            //ファイルが一つ以上選択されているか
            if (0 < ctmListView.SelectedItems.Count)
            {
                // When an item has focus, only that item decides the result; if it is an AVI the
                // method returns false without looking at the rest.
                if (ctmListView.Items.FocusedItem != null)
                {
                    if (ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.FileType != EmFileType.AVI)
                    {
                        return true;
                    }
                }
                else
                {
                    // With no focused item, counts the AVI items in the selection.
                    int dnpCount = 0;
                    for (int lp = 0; lp < ctmListView.SelectedItems.Count; lp++)
                    {
                        if(ctmListView.SelectedItems[lp].imageFileInfoItem.imageFileInfo.FileType == EmFileType.AVI)
                        {
                            dnpCount++;
                        }
                    }
                    // false only when every selected item is an AVI; for example, 3 selected with
                    // 2 AVI gives true.
                    if(ctmListView.SelectedItems.Count == dnpCount)
                    {
                        //AVIのみは除外
                        return false;
                    }
                    else
                    {
                        return true;
                    }

                }
            }
            return false;
        }

        /// <summary>
        /// Like CtmIsSFFFileSelectNonAVI, but a non-AVI item counts only when getFileTagMarkValue
        /// succeeds for it; the returned mark value itself is not checked.
        /// </summary>
        private bool CtmIsSFFFileSelectNonAVIMark()
        {
            //ファイルが一つ以上選択されているか
            if (0 < ctmListView.SelectedItems.Count)
            {
                if (ctmListView.Items.FocusedItem != null)
                {
                    // With a focused item, true requires that item to be non-AVI and its mark
                    // lookup to succeed; otherwise the method falls through to false.
                    if (ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.FileType != EmFileType.AVI)
                    {
                        ImageFileInfo info = ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo;
                        uint markValue = 0;
                        if (FileIOUtility.getFileTagMarkValue(info, ref markValue))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    // bRess becomes true when any selected non-AVI item has a readable mark value.
                    bool bRess = false;
                    int dnpCount = 0;
                    for (int lp = 0; lp < ctmListView.SelectedItems.Count; lp++)
                    {
                        if (ctmListView.SelectedItems[lp].imageFileInfoItem.imageFileInfo.FileType == EmFileType.AVI)
                        {
                            dnpCount++;
                            // AVI items are counted and skipped without a mark lookup.
                            continue;
                        }

                        ImageFileInfo info = ctmListView.SelectedItems[lp].imageFileInfoItem.imageFileInfo;
                        uint markValue = 0;
                        if (FileIOUtility.getFileTagMarkValue(info, ref markValue))
                        {
                            bRess = true;
                        }
                    }
                    // An all-AVI selection returns false; otherwise the mark results decide.
                    if (ctmListView.SelectedItems.Count == dnpCount)
                    {
                        //AVIのみは除外
                        return false;
                    }
                    else
                    {
                        return bRess;
                    }

                }
            }
            return false;
        }


        /// <summary>
        /// ファイルが選択されているかのチェック
        /// </summary>
        /// <returns>チェック結果</returns>
        private bool CtmIsSFFFileSelect()
        {
            //ファイルが一つ以上選択されているか
            if (0 < ctmListView.SelectedItems.Count)
            {
                // true for any non-empty selection, whatever the file types.
                return true;
            }
            return false;
        }

        /// <summary>
        /// クリップボードに何かしらのデータがコピーされているかどうかの判定
        /// </summary>
        /// <returns>true コピーされている  false データがない</returns>
        private bool CtmIsSFFFileCopy()
        {
            //クリップボードにファイル(ドロップリスト)があるかチェック
            if (Clipboard.ContainsFileDropList())
            {
                // Only a file drop list counts; text or images on the clipboard give false.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Closes every review window, then shows the closing-review notice modally with a caution
        /// title read from the string table.
        /// </summary>
        private void showClosingReviewWindowMsgDialog()
        {
            // As in MainWindow: the review windows are closed before the notice is shown modally,
            // since under Mono Close() does nothing for a form that a modal dialog disables.
            closeReviewWindow();

            MessageBoxDialogCloseReview messageBoxDialogCloseReview = new MessageBoxDialogCloseReview("E_STR_MSGDLG_CLOSING_REVIEW_MSG", null);
            messageBoxDialogCloseReview.Text = PreferenceManager.getStringTxtData(StringTextUtility.GetStringText("E_STR_MSGDLG_TITLE_CAUTION")).Text;
            messageBoxDialogCloseReview.ShowDialog();
        }

        /// <summary>
        /// すべてのレビューウィンドウを閉じる
        /// </summary>
        public void closeReviewWindow()
        {
            try
            {
                // The management object owns the array of open review windows; a null array means
                // there is nothing to close.
                ReviewWindowInfoItem[] reviewWindowInfoItems = m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray;
                if (reviewWindowInfoItems != null)
                {
                    // True while a Close has been sent and the slot has not yet been seen empty,
                    // so Close is not sent twice for the same window.
                    bool isClosedFlag = false;	//閉じられたウィンドウが存在するか

                    // Every time a slot still holds a form, the scan starts over from 0 (i = -1,
                    // then i++), so the loop ends only after one full pass sees every
                    // ReviewWindowForm null. It relies on each slot's form reference becoming null
                    // after its window closes.
                    for (int i = 0; i < reviewWindowInfoItems.Length; i++)
                    {
                        if (reviewWindowInfoItems[i].ReviewWindowForm != null)
                        {
                            if (!isClosedFlag)	//一回だけ実行
                            {
                                ((ReviewWindow)reviewWindowInfoItems[i].ReviewWindowForm).Close();
                                isClosedFlag = true;
                            }
                            // Example: with slots [W1, null], W1 is closed and the scan restarts;
                            // once slot 0 reads null, the flag is cleared, slot 1 is null too, and
                            // the loop ends.
                            i = -1;	//先頭から再スタートさせる
                        }
                        else
                        {
                            isClosedFlag = false;
                        }
                        // Each step waits 100 ms and pumps messages, giving the closing window
                        // time to finish; a full pass with n slots takes at least n × 100 ms.
                        System.Threading.Thread.Sleep(100);
                        Application.DoEvents();
                    }
                }
            }
            catch (LanveNorException se)
            {
                throw (se);
            }
            catch (Exception e)
            {
                // Exceptions other than LanveNorException are wrapped into one with no file name.
                LanveNorException.throwDortanexException(e);
            }
        }

        /// <summary>
        /// すべてのフレーム連写ウィンドウを閉じる
        /// </summary>
        public void closeFrameCheckWindow()
        {
            try
            {
                // Same restart-until-empty scan as closeReviewWindow, over the frame-check window
                // array.
                FrameCheckWindowInfoItem[] frameCheckWindowInfoItems = m_mainProcess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray;
                if (frameCheckWindowInfoItems != null)
                {
                    // Prevents a second Close while the same window is still shutting down.
                    bool isClosedFlag = false;	//閉じられたウィンドウが存在するか

                    // Restarts from slot 0 whenever a form is still present, so the loop ends only
                    // when every FrameCheckWindowForm is null.
                    for (int i = 0; i < frameCheckWindowInfoItems.Length; i++)
                    {
                        if (frameCheckWindowInfoItems[i].FrameCheckWindowForm != null)
                        {
                            if (!isClosedFlag)	//一回だけ実行
                            {
                                ((ReviewWindow)frameCheckWindowInfoItems[i].FrameCheckWindowForm).Close();
                                isClosedFlag = true;
                            }
                            // Restarts the scan from slot 0.
                            i = -1;	//先頭から再スタートさせる
                        }
                        else
                        {
                            isClosedFlag = false;
                        }
                        // Waits 100 ms and pumps messages so the window can finish closing.
                        System.Threading.Thread.Sleep(100);
                        Application.DoEvents();
                    }
                }
            }
            catch (LanveNorException se)
            {
                throw (se);
            }
            catch (Exception e)
            {
                // Any cast or close failure that is not a LanveNorException is wrapped and
                // rethrown.
                LanveNorException.throwDortanexException(e);
            }
        }


        /// <summary>
        /// サムネイル１個表示枠をクリック
        /// </summary>
        /// <param name="iThumbValue">操作位置識別子</param>
        private void viewThumb(int iThumbValue)
        {
            // サムネイルパネル全体の再描画を遅延させる
            SuspendLayout();


            // The plain thumbnail view always turns the shooting-information mode off.
            bool bSwitch = false;
            // Only when information mode is on are the button, the saved preference and the
            // renderer switched back; the renderer gets 0 here.
            if (btnBtmList.bSwitchStatus)
            {
                btnBtmList.bSwitchStatus = bSwitch;
                btnBtmList.Invalidate();
                XEWindowPreference.bThumbWithInfo = bSwitch;
                // 撮影情報の有無
                viewInformationThumbSetRenderer(bSwitch, 0);
            }

            //一緒であると、値が更新されないため
            if (m_ThumbSlider.ctmSlider.Value == iThumbValue)
            {
                //サイズを自由に変更可能とする
                changeThumbSizeFree();
            }
            else
            {
                // Setting a different value fires the slider's change handling, which resizes the
                // thumbnails. When the value is already equal no change fires, so
                // changeThumbSizeFree is called above instead.
                m_ThumbSlider.ctmSlider.Value = iThumbValue; //遅延時間がある
            }

            // 画像拡大用コントロールを再描画する
            m_ThumbSlider.ctmSlider.Refresh();

            // サムネイルパネル全体の再描画を再開する
            this.ResumeLayout(false);
            // ResumeLayout(false) skips the pending layout, and PerformLayout then runs it once
            // after all the changes.
            this.PerformLayout();
            // The thumbnail area is resized after the layout so it fits the new thumbnail size.
            ResizeThumbArea();
        }

        /// <summary>
        /// サムネイルで撮影情報付きのボタンを押下
        /// </summary>
        /// <param name="iThumbValue"></param>
        private void viewInformationThumb(int iThumbValue)
        {
            // Information mode is switched on, shown on the button and saved in
            // XEWindowPreference.
            bool bSwitch = true;
            btnBtmList.bSwitchStatus = bSwitch;
            btnBtmList.Invalidate();
            XEWindowPreference.bThumbWithInfo = bSwitch;

            // The renderer receives the requested size value together with the mode.
            viewInformationThumbSetRenderer(bSwitch, iThumbValue);

            // 再描画する
            ctmListView.Refresh();     
            // Resized after the refresh so the area fits the new item size.
            ResizeThumbArea();
        }

        /// <summary>
        /// 表示アイテムを再表示する
        /// </summary>
        private void updateLatestInformation()
        {
            try
            {
                updateListView();
                // Resumes layout and repaints the window after the list has been rebuilt.
                this.ResumeLayout();
                Refresh();
            }
            catch (LanveNorException se)
            {
                throw (se);
            }
            catch (Exception e)
            {
                // Wrapped exceptions carry no file name and no window.
                LanveNorException.throwDortanexException(e, null, null);
            }
        }


        #region ヘルプ操作・バージョン情報
        
        /// <summary>
        /// ヘルプファイル起動
        /// </summary>
        public void showHelpFile()
        {
            try
            {
                // The manual is looked up next to the executable; if it is missing, nothing
                // happens.
                string strFileName = AppDomain.CurrentDomain.BaseDirectory + "User Manual.pdf";
                if (strFileName != null &&
                    File.Exists(strFileName))
                {
                    // Process.Start on a document path opens it with the program the system
                    // associates with PDF files.
                    Process.Start(strFileName);
                }
            }
            catch (LanveNorException se)
            {
                // The window is cleared on the exception before it is rethrown, so the error is
                // not tied to this window.
                se.oWindow = null;
                throw (se);
            }
            catch (Exception e)
            {
                LanveNorException.throwDortanexException(e, null, null);
            }
        }

        /// <summary>
        /// Lensファームチェック
        /// </summary>
        private void showLensUpdate()
        {
            // Shown modally; this window is blocked until the lens firmware dialog closes.
            LensDownloadingDialog dialogLensDownload = new LensDownloadingDialog();
            dialogLensDownload.ShowDialog();
        }

        /// <summary>
        /// バージョン情報ダイアログ表示
        /// </summary>
        public void showAboutBrirerelDialog()
        {
            //メッセージ表示
            AboutBRIRERELDialog dialogAboutBRIREREL = new AboutBRIRERELDialog();
            // Shown modally with no owner window passed.
            dialogAboutBRIREREL.ShowDialog();
        }
        #endregion
    }
}
