/*
 * Part of the main window that pastes and deletes folders from the tree view, prepares the batch
 * adjustment dialog, and opens review windows. A folder paste takes the node remembered at cut or
 * copy time. It refuses a target that is the source or lies below it, and asks before overwriting
 * unless that warning is turned off. It then copies the tree recursively or moves it by copying
 * and deleting, using file helpers that clear and restore read-only attributes. Folder deletion
 * goes through the shell file operation with undo allowed. Review windows are opened by choosing
 * an item, a colour or mono mode and a window slot, and the last one to close resets the main
 * state through its Disposed handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Timers;
using System.Drawing.Printing;
using System.Linq;

using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;

namespace LanveNor {
    public partial class MainWindow : System.Windows.Forms.Form {

#region medalion

        /// <summary>
        /// Pastes the folder remembered in m_copyFolderPathTreeView into the folder selected in the
        /// tree, copying when m_bCopyFolderFunc is true and moving otherwise. A tree node must be
        /// selected, because SelectedNode is read before the try block; if its ShellItem has a null
        /// Path nothing happens.
        /// </summary>
        private void pastFolderFunc()
        {
            // 警告メッセージ抑制判定
            string strKey = "Warning/FileOverWriteAlert";
            // A stored value of "0" means the overwrite warning is suppressed; any other value,
            // including an empty one, lets the dialog appear when the target already exists.
            string strWarning = PreferenceManager.getSPhotoproXMLFileStringValue(strKey);

            string srcPath = "";
            string tgtPath = "";

            ShellItem shItem = (ShellItem)treeView.treeWnd.SelectedNode.Tag;

            if (shItem.Path != null)
            {
                try
                {
                    // The copy source comes from the node stored at cut or copy time. If that node
                    // is null, the NullReferenceException is caught below and rethrown as a
                    // LanveNorException.
                    srcPath = ((ShellItem)m_copyFolderPathTreeView.Tag).Path;

                    // Until isExistsFolder runs, tgtPath is the selected folder itself, not the
                    // final destination.
                    tgtPath = shItem.Path;

                    // Pasting a folder onto itself or into its own subtree is refused with a
                    // message before anything on disk changes. A recursive copy into its own
                    // subtree would keep finding the new folders it had just created.
                    if (srcPath == tgtPath || isSubFolder(srcPath, tgtPath))
                    {
                        MessageBoxDialogOK msgDialog = new MessageBoxDialogOK("E_STR_THUMB_MESSAGE_NOTCREATEFILE", null);
                        msgDialog.ShowDialog();
                        msgDialog.Dispose();
                        return;
                    }
                    // Defaults to Yes, so the operation goes ahead without asking when the target
                    // does not exist yet or the warning is suppressed.
                    DialogResult dialogResult = DialogResult.Yes;
                    // tgtPath is rewritten to the selected folder plus the source folder's last
                    // name. For example, a source of C:\a\pics pasted onto D:\b makes tgtPath
                    // D:\b\pics. The result is true only if that combined folder already exists.
                    bool bExistsFolder = isExistsFolder(srcPath, ref tgtPath);
                    // The overwrite question is asked only when both conditions hold. Answering
                    // anything other than Yes leaves the disk and the tree untouched.
                    if (bExistsFolder && strWarning != "0")
                    {
                        MessageBoxDialogWarningSingular msgDialog = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_OVERWRITE_MSG1", tgtPath);
                        dialogResult = msgDialog.ShowDialog();

                        // 今後、表示しないのチェック
                        bool wari = msgDialog.ctmCheckBoxNoDisplayWarning.Checked;
                        // Ticking "do not show again" writes "0" to both the per-warning key and
                        // the global warning key. Both are written with the same flag, so later
                        // pastes skip this dialog.
                        if (wari)
                        {
                            // 永続化する場合
                            // 個別抑制メッセージ
                            PreferenceManager.setSPhotoproXMLFileValue("Warning/FileOverWriteAlert", "0", true);
                            // 全体抑制フラグ
                            string allMsgKey = "Preference/AllWarning";
                            PreferenceManager.setSPhotoproXMLFileValue(allMsgKey, "0", true);
                        }
                        // The dialog is disposed whether or not the checkbox was ticked, after its
                        // result and checkbox state have been read.
                        msgDialog.Dispose();

                    }
                    // Copy leaves the remembered node in place, so the same folder can be pasted
                    // again. Move removes the node from its parent and clears the reference.
                    if (dialogResult == DialogResult.Yes)
                    {
                        // 確認ダイアログを表示し、[はい]が押された場合のみ、フォルダ操作
                        // 複写処理
                        if (m_bCopyFolderFunc)
                        {
                            // コピー処理
                            copyDirectory(srcPath, tgtPath);
                        }
                        else
                        {
                            // 移動処理
                            moveDirectory(srcPath, tgtPath);
                            // 移動したフォルダはTreeViewから削除する
                            m_copyFolderPathTreeView.Parent.Nodes.Remove(m_copyFolderPathTreeView);
                            // Once the reference is null, another paste before a new cut or copy
                            // fails while reading its Tag and ends in the catch below.
                            m_copyFolderPathTreeView = null;
                            // 複写にイベント状態に戻す。以下貼り付けを行うと複写になる
                            m_bCopyFolderFunc = true;
                        }
                    }
                }
                catch (LanveNorException err)
                {
                    // An application exception gets the destination path attached and no owning
                    // window, then is rethrown. tgtPath may already hold the combined path built
                    // by isExistsFolder.
                    err.strFileName = tgtPath;
                    err.oWindow = null;
                    throw err;
                }
                catch (Exception ex)
                {
                    // Any other exception, such as an IO or access error from the copy or move, is
                    // wrapped by throwDortanexException together with the destination path.
                    LanveNorException.throwDortanexException(ex, tgtPath, null);
                }
            }
        }

        // 移動先フォルダが移動元フォルダのサブフォルダを指定しているかチェック（範囲は広め）
        private bool isSubFolder(string sourceDirName, string destDirName)
        {
            // 移動元配下のパスであれば対象とする
            string srcPrefix = sourceDirName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The comparison adds a trailing separator and ignores case. For example, a source of
            // C:\a matches C:\A\b through the prefix C:\a\. A target of C:\ab does not match,
            // because the separator keeps it from counting as a child.
            if (destDirName.StartsWith(srcPrefix, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            // 移動元のサブフォルダ下のリスト取得
            string[] subDir = Directory.GetDirectories(sourceDirName);
            // Each direct subfolder is also compared with the target as an exact, case-sensitive
            // string. Directory.GetDirectories throws if the source no longer exists, and that
            // exception reaches the caller's catch.
            foreach (string strDir in subDir)
            {
                // 比較
                if (strDir == destDirName)
                {
                    return true;
                }
            }
            // A target that is neither under the source prefix nor equal to one of its direct
            // subfolders counts as outside the source.
            return false;
        }

        // 同じ場所に同フォルダが存在すればtrue
        private bool isExistsFolder(string sourceDirName, ref string destDirName)
        {
            // Builds the path where the pasted folder will land and reports whether it already
            // exists. The caller relies on receiving that path back through the ref parameter
            // either way.
            bool bExists = false;
            // 移動先
            string pasteDirName = destDirName;
            // The source's last path segment becomes the folder name under the target. For
            // example, C:\a\pics splits into "C:", "a" and "pics", and "pics" is taken.
            string[] dirNames = sourceDirName.Split(Path.DirectorySeparatorChar);
            // A backslash is always inserted, so a target that already ends in a separator
            // produces a doubled separator in the string.
            pasteDirName += "\\" + dirNames[dirNames.Length - 1];
            // 移動先のサブフォルダ下のリスト取得
            if (System.IO.Directory.Exists(pasteDirName))
            {
                bExists = true;
            }
            // The combined path is handed back whether or not it exists, so copy and move always
            // create or merge into this subfolder.
            destDirName = pasteDirName;
            return bExists;
        }

        /// <summary>        
        /// ディレクトリを丸ごとコピーする場合は、フォルダ内のファイルだけでなく
        /// サブフォルダも同様にコピーする必要があります。そのような処理を再帰メソッドで実装します。
        /// 
        /// </summary>
        /// <param name="sourceDirName">コピー元ディレクトリ</param>
        /// <param name="destDirName">コピー先ディレクトリ</param>
        public static void copyDirectory(string sourceDirName, string destDirName)
        {
            // Only exact string equality stops here. Nesting checks are left to isSubFolder in
            // pastFolderFunc.
            if (sourceDirName == destDirName)
            {
                return;
            }

            // The folder is created only when missing. An existing folder is merged into, and its
            // attributes are left as they are.
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
                // A new folder takes the attribute set of the source folder.
                File.SetAttributes(destDirName, File.GetAttributes(sourceDirName));
            }

            // A trailing separator is ensured once, so each child path below is formed by plain
            // concatenation. For example, D:\b\pics becomes D:\b\pics\ and a file x.jpg is copied
            // to D:\b\pics\x.jpg.
            if (destDirName[destDirName.Length - 1] != Path.DirectorySeparatorChar)
            {
                destDirName = destDirName + Path.DirectorySeparatorChar;
            }
            // Files at this level are copied with overwrite through ContextMenuCopyFile, which
            // also deals with read-only files on either side.
            string[] fileNames = Directory.GetFiles(sourceDirName);

            foreach (string fileName in fileNames)
            {
                ContextMenuCopyFile(fileName, destDirName + Path.GetFileName(fileName));
            }

            string[] dirNames = Directory.GetDirectories(sourceDirName);

            foreach (string dirName in dirNames)
            {
                // Each subfolder recurses with the same rules, so the whole tree is copied depth
                // first after the files of each level.
                copyDirectory(dirName, destDirName + Path.GetFileName(dirName));
            }
        }
        #region 移動
        /// <summary>        
        /// ディレクトリを丸ごと移動する。フォルダ内のファイルだけでなく
        /// サブフォルダも同様に再帰メソッドで移動し、最後に移動元を削除します。
        /// 
        /// </summary>
        /// <param name="sourceDirName">移動元ディレクトリ</param>
        /// <param name="destDirName">移動先ディレクトリ</param>
        private void moveDirectory(string sourceDirName, string destDirName)
        {
            // Same shape as copyDirectory, but each file is deleted right after it is copied and
            // the source folder is removed at the end.
            if (sourceDirName == destDirName)
            {
                return;
            }
            // An existing destination is merged into. Files of the same name are overwritten by
            // the copy step.
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
                File.SetAttributes(destDirName, File.GetAttributes(sourceDirName));
            }

            // The separator is ensured once so that child destination paths can be built by
            // concatenation.
            if (destDirName[destDirName.Length - 1] != Path.DirectorySeparatorChar)
            {
                destDirName = destDirName + Path.DirectorySeparatorChar;
            }
            string[] fileNames = Directory.GetFiles(sourceDirName);

            foreach (string fileName in fileNames)
            {
                // Copy then delete, one file at a time. If the copy throws, the exception leaves
                // before the delete, so that source file stays in place.
                ContextMenuCopyFile(fileName, destDirName + Path.GetFileName(fileName));
                ContextMenuDeleteFile(fileName);
            }

            // Subfolders are moved recursively. Each recursive call removes its own source folder
            // before returning.
            string[] dirNames = Directory.GetDirectories(sourceDirName);

            foreach (string dirName in dirNames)
            {
                // After this loop the source folder holds nothing the loops saw, and the recursive
                // Directory.Delete below also removes anything left in it.
                moveDirectory(dirName, destDirName + Path.GetFileName(dirName));
            }

            // フォルダを削除
            Directory.Delete(sourceDirName, true);

        }
        #endregion
        /// <summary>
        /// ファイルコピー
        /// </summary>
        /// <param name="sourceDirName">コピー元フォルダ</param>
        /// <param name="destDirName">コピー先フォルダ</param>
        public static void ContextMenuCopyFile(string sourceDirName, string destDirName)
        {
            // Despite the parameter names, both arguments are file paths: the file to copy and its
            // full destination name. If the source file does not exist, the method does nothing
            // and reports nothing.
            FileInfo srcFileInfo = new FileInfo(sourceDirName);
            FileInfo dstFileInfo = new FileInfo(destDirName);
            bool bSrcAttr = false;
            bool bAttr = false;
            if (srcFileInfo.Exists)
            {
                // A read-only source is remembered in both flags and made Normal for the copy.
                if ((srcFileInfo.Attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                {
                    bSrcAttr = true;
                    bAttr = true;
                    // Setting Attributes to Normal replaces every attribute on the file, not only
                    // ReadOnly.
                    srcFileInfo.Attributes = System.IO.FileAttributes.Normal;
                }
                // A read-only destination is made writable first, because File.Copy with overwrite
                // fails on a read-only target.
                if (dstFileInfo.Exists)
                {
                    if ((dstFileInfo.Attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                    {
                        bAttr = true;
                        dstFileInfo.Attributes = System.IO.FileAttributes.Normal;
                    }
                }
                // Overwrites any existing destination file.
                File.Copy(sourceDirName, destDirName, true);
                // The flags restore read-only afterwards. The source is made read-only again only
                // if it was before. The destination is made read-only whenever either side was, so
                // copying a read-only file onto a writable one leaves the copy read-only.
                if (bAttr)
                {
                    // 読み取り専用属性を元に戻す
                    if (bSrcAttr)
                    {
                        // Assigning ReadOnly sets that single attribute and drops any others the
                        // file had before.
                        srcFileInfo.Attributes = System.IO.FileAttributes.ReadOnly;
                    }
                    dstFileInfo.Attributes = System.IO.FileAttributes.ReadOnly;
                }
            }
        }
        

        /// <summary>
        /// ファイル削除
        /// </summary>
        public static void ContextMenuDeleteFile(string stFilePath)
        {
            FileInfo fileInfo = new FileInfo(stFilePath);
            // A missing file is skipped without error.
            if (fileInfo.Exists)
            {        
                // Read-only is cleared first because File.Delete refuses read-only files.
                if ((fileInfo.Attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                {
                    fileInfo.Attributes = System.IO.FileAttributes.Normal;
                }

                // No attributes are restored, since the file is gone.
                System.IO.File.Delete(stFilePath);
            }
        }
        
        /// <summary>
        /// Deletes the folder selected in the tree through the shell file operation and removes its
        /// node. The confirmation is skipped when the stored warning value is "0". A node must be
        /// selected before the call.
        /// </summary>
        private void deleteFolderFunc()
        {
            // If the item's Path is null, nothing is deleted and no dialog is shown.
            ShellItem shItem = (ShellItem)treeView.treeWnd.SelectedNode.Tag;

            if (shItem.Path != null)
            {
                DialogResult dlgResult = DialogResult.Cancel;
                // The node is captured before the dialog so the same node is removed afterwards,
                // even if the selection changes.
                TreeNode delNode = treeView.treeWnd.SelectedNode;

                // 警告メッセージ抑制判定
                string strKey = "Warning/FolderDeleteAlert";
                // "0" skips the confirmation. Any other value shows it and deletes only on Yes.
                string strWarning = PreferenceManager.getSPhotoproXMLFileStringValue(strKey);

                try
                {
                    // 警告が抑制されている場合は確認ダイアログを表示せずに削除
                    if (strWarning == "0")
                    {
                        // The suppressed path and the confirmed path below build the same shell
                        // operation. Only this one refreshes the tree view afterwards.
                        LanveNorUtility.SHFILEOPSTRUCT fileOpsStruct = new LanveNorUtility.SHFILEOPSTRUCT();
                        fileOpsStruct.hwnd = this.Handle;
                        fileOpsStruct.wFunc = LanveNorUtility.FOFunc.FO_DELETE;
                        // The shell expects pFrom as a list ended by an extra null character, so
                        // one '\0' is appended to this single path.
                        fileOpsStruct.pFrom = shItem.Path + '\0';
                        fileOpsStruct.pTo = null;
                        // FOF_ALLOWUNDO lets the shell move the folder to the Recycle Bin instead
                        // of erasing it. FOF_NOCONFIRMATION stops the shell from asking a second
                        // time.
                        fileOpsStruct.fFlags = LanveNorUtility.FOFlags.FOF_ALLOWUNDO | LanveNorUtility.FOFlags.FOF_NOCONFIRMATION;
                        fileOpsStruct.fAnyOperationsAborted = false;
                        fileOpsStruct.hNameMappings = IntPtr.Zero;
                        fileOpsStruct.lpszProgressTitle = "Hello";

                        // The return code is not checked. The tree node is removed whatever the
                        // result.
                        int retVal = LanveNorUtility.SHFileOperation(ref fileOpsStruct);

                        // TreeNodeの一個上のノードを選択
                        treeView.treeWnd.SelectedNode = delNode.Parent;
                        // 削除したフォルダは表示を削除する
                        treeView.treeWnd.Nodes.Remove(delNode);
                        // 画面をリフレッシュ
                        treeView.Refresh();
                    }
                    else
                    {
                        // The confirmation dialog moves its message label and centres it so a
                        // two-line message sits balanced in the dialog.
                        MessageBoxDialogWarningSingular mesBoxWarning = new MessageBoxDialogWarningSingular("E_STR_THUMB_MESSAGE_DELFOLDER");
                        // 2行表示の時はフォントバランス調整
                        Point meslocation = new Point(0, 43);
                        mesBoxWarning.lblDialogMessageLocation = meslocation;
                        mesBoxWarning.lblDialogMessageTextAlign = HorizontalAlignment.Center;
                        dlgResult = mesBoxWarning.ShowDialog();

                        // 今後、表示しないのチェック
                        bool wari = mesBoxWarning.ctmCheckBoxNoDisplayWarning.Checked;
                        // As in the paste path, ticking the checkbox writes "0" to the per-warning
                        // key and to the global warning key.
                        if (wari)
                        {
                            // 永続化する場合　個別抑制メッセージ
                            PreferenceManager.setSPhotoproXMLFileValue("Warning/FolderDeleteAlert", "0", true);
                            // 全体抑制フラグ
                            string allMsgKey = "Preference/AllWarning";
                            PreferenceManager.setSPhotoproXMLFileValue(allMsgKey, "0", true);
                        }
                        mesBoxWarning.Dispose();

                        // Any result other than Yes leaves the folder and the tree unchanged.
                        if (dlgResult == DialogResult.Yes)
                        {
                            // 確認ダイアログを表示し、[はい]が押された場合のみ、削除処理
                            LanveNorUtility.SHFILEOPSTRUCT fileOpsStruct = new LanveNorUtility.SHFILEOPSTRUCT();
                            fileOpsStruct.hwnd = this.Handle;
                            fileOpsStruct.wFunc = LanveNorUtility.FOFunc.FO_DELETE;
                            fileOpsStruct.pFrom = shItem.Path + '\0';
                            fileOpsStruct.pTo = null;
                            fileOpsStruct.fFlags = LanveNorUtility.FOFlags.FOF_ALLOWUNDO | LanveNorUtility.FOFlags.FOF_NOCONFIRMATION;
                            fileOpsStruct.fAnyOperationsAborted = false;
                            fileOpsStruct.hNameMappings = IntPtr.Zero;
                            fileOpsStruct.lpszProgressTitle = "Hello";

                            int retVal = LanveNorUtility.SHFileOperation(ref fileOpsStruct);

                            // TreeNodeの一個上のノードを選択
                            treeView.treeWnd.SelectedNode = delNode.Parent;
                            // 削除したフォルダは表示を削除する
                            treeView.treeWnd.Nodes.Remove(delNode);
                        }
                    }
                }
                catch (LanveNorException err)
                {
                    // Application exceptions get the folder path and no owning window attached
                    // before being rethrown.
                    err.strFileName = shItem.Path;
                    err.oWindow = null;
                    throw err;
                }
                catch (Exception ex)
                {
                    // Other exceptions are wrapped with the folder path by throwDortanexException.
                    LanveNorException.throwDortanexException(ex, shItem.Path, null);
                }
            }
        }

        #endregion


        //[RLV-0964対応]----------------------------------------------------Start
        //ﾊﾞｯﾁ設定処理をﾒｲﾝｳｨﾝﾄﾞｳへ移動
        public void BatchSetting()
        {
            // The dialog opens only if the list holds at least one item whose type is FOVb, FOVi,
            // DNG or NON. Otherwise nothing happens.
            if (!existX3File() && !existDNGProcess6File())
            {
                return;
            }

            // If a review window is open, the user must accept closing it. Cancelling leaves
            // everything as it was.
            if (!showCloseReviewWindowMsgDialog())
            {
                return;
            }

            // preliminaryStop is called on the main process before any dialog state is built.
            m_mainProcess.preliminaryStop(true, true, false);
            // The dialog gets the main list view so it can work on the listed images.
            BatchSettingDialog batchSettingDialog = new BatchSettingDialog(this.ctmListView);
            // Refreshes clsDllCapabilityDataList from the main process. Element 0 must exist,
            // because its handle is read below.
            getDllCapabilityDataList();

            // A fresh capability object is filled for each batch session, so changing its step
            // does not touch the data held by the main process.
            this.clsDllCapabilityData = new ClassDllCapabilityData();
            // The ranges offered are those of the engine library, read afresh so that the step set below stays the batch's own,
            // through the main process's manager: a throwaway one would, when finalized, end the surface library all share.
            m_mainProcess.clsImageProcessingManager.getDllCapabilityData(this.clsDllCapabilityData, this.clsDllCapabilityDataList[0].hdlDortanexDll);
            // The white balance temperature step becomes 10/1, a step of 10, for this batch only.
            this.clsDllCapabilityData.srWhiteBalanceTemperatureStep.slNum = 10;
            this.clsDllCapabilityData.srWhiteBalanceTemperatureStep.slDen = 1;

            this.clsAdjustmentParameters = new ClassAdjustmentParameters();
            BusinessLogic.InitAdjustParam(this.clsDllCapabilityData, this.clsAdjustmentParameters);
            // The process version is set after InitAdjustParam, so it overrides whatever version
            // InitAdjustParam chose.
            this.clsAdjustmentParameters.eProcessVersion = EProcessVersion.E_PROCESS_4010;
            // The values start from the original setting, in the engine's steps as the review window's.
            BusinessLogic.ChangeAdjustParamColor(this.clsAdjustmentParameters, new CustomAdjustColorEntry(), this.clsDllCapabilityData);
            // The colour entry is applied before the black-and-white entry. Each starts from a new
            // default entry object.
            BusinessLogic.ChangeAdjustParamBw(this.clsAdjustmentParameters, new CustomAdjustBWEntry(), this.clsDllCapabilityData);
            batchSettingDialog.Capability = this.clsDllCapabilityData;
            batchSettingDialog.AdjustParam = this.clsAdjustmentParameters;

            // On Cancel the list is not updated, but getPreInputImages(false) still runs, as it
            // does on the OK path.
            if (batchSettingDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                batchSettingDialog.Dispose();

                getPreInputImages(false);
                return;
            }
            // On OK the dialog is disposed before the list view is refreshed and images are
            // fetched again.
            batchSettingDialog.Dispose();
            updateListView();

            getPreInputImages(false);

        }
        //[RLV-0964対応]----------------------------------------------------End

        //----------------------------------------------------------------------
        //  getDllCapabilityDataList　対応するDLLの機能リスト情報を取得する
        //----------------------------------------------------------------------
        private void getDllCapabilityDataList()
        {
            MainProcess mainProcess = MainProcess.getInstance();

            // Copies the reference from the singleton, so this field and the main process share
            // the same list object.
            this.clsDllCapabilityDataList = mainProcess.clsDllCapabilityDataList;
        }

        /// <summary>
        /// Returns true as soon as one list item has type FOVb or FOVi. The enum is compared by its
        /// name string. An empty list returns false.
        /// </summary>
        private bool existX3File()
        {
            //file typeのｱｲﾃﾑが無いかチェック（ファイル種類を増やしたらここﾒｲﾝにする）
            for (int sint_Count = 0; sint_Count < this.ctmListView.Items.Count; sint_Count++)
            {
                string strFileType = this.ctmListView.Items[sint_Count].imageFileInfoItem.imageFileInfo.FileType.ToString();
                if (strFileType == "FOVb" || strFileType == "FOVi" )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true as soon as one list item has type DNG or NON. An empty list returns false.
        /// </summary>
        private bool existDNGProcess6File()
        {
            //file typeのｱｲﾃﾑが無いかチェック
            for (int sint_Count = 0; sint_Count < this.ctmListView.Items.Count; sint_Count++)
            {
                if( ( this.ctmListView.Items[sint_Count].imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ) ||
                    ( this.ctmListView.Items[sint_Count].imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON ) )
                {
                    return true;
                }
            }
            return false;
        }

        //----------------------------------------------------------------------
        // showCloseReviewWindowMessageDialog
        // メッセージ＋キャプション取得 求め表示
        //----------------------------------------------------------------------
        private bool showCloseReviewWindowMsgDialog()
        {
            // Reviewが開かれていなければ表示しない
            if (!existPreviewWindow())
            {
                return true;
            }

            // The caption key is turned into text, and that text is then used as the key to look
            // up the caption data shown in the title.
            string captionName = StringTextUtility.GetStringText("E_STR_MSGDLG_TITLE_CAUTION");
            StringTxtData captionData = PreferenceManager.getStringTxtData(captionName);
            MessageBoxDialogOK msgDialog = new MessageBoxDialogOK("E_STR_MSGDLG_CLOSE_REVIEW_MSG", null);
            msgDialog.Text = captionData.Text;

            // Only Cancel counts as refusal. Any other result goes on to
            // showClosingReviewWindowMsgDialog and returns true.
            if (msgDialog.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }
            showClosingReviewWindowMsgDialog();

            return true;
        }

        //----------------------------------------------------------------------
        // existPreviewWindow
        // Previewを開いているかどうかを返す
        //----------------------------------------------------------------------
        private bool existPreviewWindow()
        {

            // Reads the review window slots shared through the main process singleton.
            MainProcess mainProcess = MainProcess.getInstance();

            ReviewWindowInfoItem[] clsReviewWindowInfoItem = mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray;
            foreach (ReviewWindowInfoItem winInfoItem in clsReviewWindowInfoItem)
            {
                // Any slot holding a form counts as open. Unlike revWindow_Disposed, this does not
                // check IsDisposed.
                if ((winInfoItem.ReviewWindowForm != null))
                {
                    return true;
                }
            }
            return false;
        }



        //----------------------------------------------------------------------
        // existFrameCheckWindow
        // X, X3I, XEを開いているかどうかを返す
        //----------------------------------------------------------------------
        public bool existFrameCheckWindow()
        {

            MainProcess mainProcess = MainProcess.getInstance();

            // Same scan as existPreviewWindow, over the frame check window slots. Any non-null
            // form counts as open.
            FrameCheckWindowInfoItem[] clsFrameCheckWindowInfoItem = mainProcess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray;
            foreach (FrameCheckWindowInfoItem winInfoItem in clsFrameCheckWindowInfoItem)
            {
                if ((winInfoItem.FrameCheckWindowForm != null))
                {
                    return true;
                }
            }
            return false;
        }

        //----------------------------------------------------------------------
        // getAdjustParam
        //----------------------------------------------------------------------
        private void getAdjustParam(BatchSettingDialog dlg, ClassAdjustmentParameters AdjustParam)
        {
        }
        //----------------------------------------------------------------------
        // setAdjustParam
        // アダプションパラメータ設定
        //----------------------------------------------------------------------
        private void setAdjustParam(ClassAdjustmentParameters AdjustParam)
        {
            int iX3FCnt = 0;
            for (int iCount = 0; iCount < this.ctmListView.Items.Count; iCount++)
            {
                string strFileType = this.ctmListView.Items[iCount].imageFileInfoItem.imageFileInfo.FileType.ToString();
                if (strFileType == "FOVb" || strFileType == "FOVi")
                {
                    iX3FCnt += 1;
                }
            }
        }
        //----------------------------------------------------------------------
        //
        // イベント　Review Dispose処理
        //
        //----------------------------------------------------------------------
        private void revWindow_Disposed(object sender, System.EventArgs e)
        {
            // Reviewがまだ開かれているかどうかを取得
            int i;
            // Each review window's Disposed event lands here. The method returns at once while any
            // slot still holds a form that is not disposed, so the reset below runs only after the
            // last review window closes.
            for (i = 0; i < m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray.Count(); i++)
            {
                if ((m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm != null)
                    && (!((Form)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm).IsDisposed))
                {
                    return;
                }
            }
            // With no review window left, the main process's surface is returned to its initial
            // state before any exit or palette cleanup.
            m_mainProcess.returnInitialSurface();
            // m_bCloseCancel makes the application exit once the last review window is gone.
            if (m_bCloseCancel)
            {
                ApplicationExit();
            }

            // ガイドウィンドウの初期化
            if (PaletteParam.Guide != null)
            {
                // The guide's history is reset only when a guide exists.
                PaletteParam.Guide.initGuideHistInfo();
            }

            // Palettes are closed and the input images fetched again.
            PaletteParam.customClose();
            getPreInputImages(false);
        }

        //-------------------------------------------------------------------------------
        // GetReviewLoupeLock
        // Review画面のルーペ中のソース画像のロック状態取得
        //-------------------------------------------------------------------------------
        static public bool GetReviewLoupeLock(ref int iReviewOpenCount, ref int iReviewX3IOpenCount, ref int iXEOpenCount)
        {
            // Scans the three review slots and the three frame check slots. It returns true if any
            // visible review window has an active loupe lock, and counts what is open through the
            // ref parameters.
            bool blResult = false;
            iReviewOpenCount = 0;
            iReviewX3IOpenCount = 0;

            int iWindowNoCount;
            ReviewWindow formReview = null;
            X3IEditWindow formX3IEdit = null;

            // Fixed to three slots, so both slot arrays must hold at least three entries.
            for (iWindowNoCount = 0; iWindowNoCount < 3; iWindowNoCount++)
            {
                formReview = (ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[iWindowNoCount].ReviewWindowForm;
                formX3IEdit = (X3IEditWindow)m_mainProcess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[iWindowNoCount].FrameCheckWindowForm;

                // Only visible review windows are counted. A hidden form in a slot is ignored.
                if (formReview != null && formReview.Visible)
                {
                    iReviewOpenCount++;

                    // One locked window is enough for a true result. Counting continues over all
                    // slots.
                    if (formReview.GuideCtl.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
                    {
                        blResult = true;
                    }
                    // Visible review windows showing a FOVi file are also counted separately.
                    if (m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[iWindowNoCount].imageFileInfo.FileType == EmFileType.FOVi)
                    {
                        iReviewX3IOpenCount++;
                    }
                }

                // Frame check windows are counted whether visible or not. The count is added to
                // the value the caller passed in.
                if (formX3IEdit != null)
                {
                    iXEOpenCount++;
                }
            }
            return blResult;
        }
        /// <summary>
        /// Same lock check as the overload above, with only the count of visible review windows
        /// reported.
        /// </summary>
        static public bool GetReviewLoupeLock(ref int iReviewOpenCount)
        {
            bool blResult = false;
            iReviewOpenCount = 0;

            int iWindowNoCount;
            ReviewWindow formReview = null;

            for (iWindowNoCount = 0; iWindowNoCount < 3; iWindowNoCount++)
            {
                formReview = (ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[iWindowNoCount].ReviewWindowForm;

                if (formReview != null && formReview.Visible)
                {
                    iReviewOpenCount++;

                    if (formReview.GuideCtl.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
                    {
                        blResult = true;
                    }
                }
            }
            return blResult;
        }
        //----------------------------------------------------------------------
        // runReviewWindow
        // Review Window Open処理
        //----------------------------------------------------------------------
        public void runReviewWindow(bool bNew = false, CtmListViewItem recItem = null)
        {
            // Opens or reloads a review window for one list item. If recItem is null and the list
            // is empty, no item is chosen and the file type check below fails.
            Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★ start runReviewWindow");
            //表示するレビュー画を決める
            //最大数開かれていないかチェック
            int iReviewWindNo = 0;
            // E_UNNECESSARY stays the run kind unless BusinessLogic picks another, and with it no
            // window is shown.
            E_REVWINDOW_RUN_KIND eRunKind = E_REVWINDOW_RUN_KIND.E_UNNECESSARY;
            CtmListViewItem clsTempItem = null;
            EProcessMode eProcMode = EProcessMode.E_PROCESS_MODE_NONE;

            //引数に渡されているかで分岐
            if (recItem != null)
            {
                // A passed item takes priority over the selection and the list.
                clsTempItem = recItem;
            }
            //ListView上で選択されたものがあるかで分岐
            else if (ctmListView.SelectedItems.Count > 0)
            {
                List<BusinessLogic.ClassRevWindowsInfo> lstRevWindowsInfo = new List<BusinessLogic.ClassRevWindowsInfo>();
                BusinessLogic.getRevWindowRunCount(lstRevWindowsInfo);

                //開かれているレビューがあり、且つ新規に開くフラグが立っている場合
                if (lstRevWindowsInfo.Count > 0 & bNew)
                {
                    //X3I以外の画像をレビューで開く
                    for (int iCount = 0; iCount < ctmListView.SelectedItems.Count; iCount++)
                    {
                        CtmListViewItem itemCheck = ctmListView.SelectedItems[iCount];
                        if (itemCheck.imageFileInfoItem.imageFileInfo.FileType != EmFileType.FOVi)
                        {
                            clsTempItem = ctmListView.SelectedItems[iCount];
                            break;
                        }
                    }
                    if (clsTempItem == null)
                    {
                        // Falls back to the first selected item when all selected items are FOVi.
                        clsTempItem = ctmListView.SelectedItems[0];
                    }
                }
                else
                {
                    //上記以外は先頭の画像をレビューで開く
                    clsTempItem = ctmListView.SelectedItems[0];
                }
            }
            //どちらもないかで分岐(上で存在していればListViewが０ではないのでここでの判定は必要ない。渡されたアイテムは基本ないもんだとしても。)
            else if (ctmListView.Items.Count > 0)
            {
                List<BusinessLogic.ClassRevWindowsInfo> lstRevWindowsInfo = new List<BusinessLogic.ClassRevWindowsInfo>();
                BusinessLogic.getRevWindowRunCount(lstRevWindowsInfo);

                //開かれているレビューがあり、且つ新規に開くフラグが立っている場合
                if (lstRevWindowsInfo.Count > 0 & bNew)
                {
                    //X3I以外の画像をレビューで開く
                    for (int iCount = 0; iCount < ctmListView.Items.Count; iCount++)
                    {
                        CtmListViewItem itemCheck = ctmListView.Items[iCount];
                        if (itemCheck.imageFileInfoItem.imageFileInfo.FileType != EmFileType.FOVi)
                        {
                            clsTempItem = ctmListView.Items[iCount];
                            break;
                        }
                    }
                    if (clsTempItem == null)
                    {
                        // Same fallback for the whole list when every item is FOVi.
                        clsTempItem = ctmListView.Items[0];
                    }
                }
                else
                {
                    //上記以外は先頭の画像をレビューで開く
                    clsTempItem = ctmListView.Items[0];
                }
            }

            // ファイル形式がFoveon-BASIC画像の場合は起動アプリケーションを使用してみる。[RLV-0807]
            if (EmFileType.NON == clsTempItem.imageFileInfoItem.imageFileInfo.FileType)
            {
                // Items of type NON are handed to executeAnimationAppl instead of a review window,
                // and the toolbar update at the end is skipped.
                executeAnimationAppl();
                return;
            }
            else
            {
                // メモリチェック
                if (System.IntPtr.Size == 4)
                {
                    // In a 32-bit process (pointer size 4) the decoded size is estimated before
                    // opening.
                    Size imgSize = FileIOUtility.GetImageSize(clsTempItem.imageFileInfoItem.imageFileInfo);   // 画像Size
                    // Three bytes per pixel. For example, 4000 x 3000 pixels gives 36,000,000
                    // bytes.
                    int iSrcSize = imgSize.Width * imgSize.Height * 3;                                         // 編集前データINGサイズ24bit
                    ushort bitsPerSample = 0;
                    clsTempItem.imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.TAG_BITSPERSAMPLE, ref bitsPerSample);
                    // 16 bits per sample doubles the estimate. The 4000 x 3000 example becomes
                    // 72,000,000, still under the 77,000,000 limit, so it opens in review.
                    if (bitsPerSample == 16)
                    {
                        iSrcSize = iSrcSize * 2;
                    }
                    // 上限を超える場合は関連付けられたアプリケーションで開く
                    if (iSrcSize > 77000000)
                    {
                        string stParam = "";
                        // Over the limit, only JPEG and TIFF files are passed to Process.Start
                        // with their name in quotes, and the method returns. Other types continue
                        // to the review window.
                        if (clsTempItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.JPEG || clsTempItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TIFF)
                        {
                            stParam = "\"" + clsTempItem.imageFileInfoItem.imageFileInfo.FileName + "\"";
                            System.Diagnostics.Process.Start(stParam);
                            return;
                        }
                    }
                }
                else
                {
                    // In a 64-bit process the same estimate uses a limit of 192,000,000 bytes and
                    // does not check bits per sample. For example, 8000 x 8000 x 3 = 192,000,000
                    // is not over the limit.
                    Size imgSize = FileIOUtility.GetImageSize(clsTempItem.imageFileInfoItem.imageFileInfo);   // 画像Size
                    int iSrcSize = imgSize.Width * imgSize.Height * 3;                                         // 編集前データINGサイズ24bit
                    // 上限を超える場合は関連付けられたアプリケーションで開く
                    if (iSrcSize > 192000000)
                    {
                        string stParam = "";
                        // As in the 32-bit branch, only JPEG and TIFF are sent to the associated
                        // application.
                        if (clsTempItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.JPEG || clsTempItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TIFF)
                        {
                            stParam = "\"" + clsTempItem.imageFileInfoItem.imageFileInfo.FileName + "\"";
                            System.Diagnostics.Process.Start(stParam);
                            return;
                        }
                    }
                }

                //モノ判定
                if (clsTempItem.Mono)
                {
                    //それぞれカスタムのDLLを使う
                    if (clsTempItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.JPEG || clsTempItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi || clsTempItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG || clsTempItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON)
                    {
                        //DESCRIPTION: (#1) OTHERp6をMono画像施策
                        eProcMode = EProcessMode.E_PROCESS_MODE_MONO;
                    }
                    else 
                    {
                        //x3fは通常
                        eProcMode = EProcessMode.E_PROCESS_MODE_COLOR;
                    }
                }
                else
                {
                    //共通で通常
                    eProcMode = EProcessMode.E_PROCESS_MODE_COLOR;
                }

                // Mono items of type JPEG, FOVi, DNG or NON run in mono mode. Every other case
                // runs in colour mode.
                Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★ start 多重起動判定");
                //BusinessLogicの判定クラスを使ってどの形で開くかを決める
                if (bNew)
                {
                    // With bNew, BusinessLogic may replace the item and picks the window number
                    // and run kind for a new window, using the temporary list view.
                    BusinessLogic.getRevWindowRunInfoNew(ref clsTempItem, ref iReviewWindNo, ref eRunKind, this.ctmListViewTemp);
                }
                else
                {
                    // Without bNew, the same decision is made for reusing or reloading, and it may
                    // also replace the item through the ref argument.
                    BusinessLogic.getRevWindowRunInfo(ref clsTempItem, ref iReviewWindNo, ref eRunKind, this.ctmListViewTemp, false);
                }


                // The window number returned here is 1-based. runReviewWindowJudgment subtracts
                // one to index the slot array.
                runReviewWindowJudgment(iReviewWindNo, eRunKind, clsTempItem, eProcMode);
            }
            // The toolbar buttons are updated after the window is opened or reloaded. Early
            // returns above skip this.
            m_MainWindow.UpdateToolStripButton();
        }

        //新規　フレームアウト起動 [RLV-0898] 追加
        public void runReviewWindow(bool bNew, CtmListViewItem recItem, List<int> targetFlameList)
        {
            //表示するレビュー画を決める
            //最大数開かれていないかチェック
            int iReviewWindNo = 0;
            // Frame-targeted variant: no FOVi preference, no size check and no NON hand-off. Mono
            // mode is chosen from the Mono flag alone, whatever the file type.
            E_REVWINDOW_RUN_KIND eRunKind = E_REVWINDOW_RUN_KIND.E_UNNECESSARY;
            CtmListViewItem clsTempItem = null;
            EProcessMode eProcMode = EProcessMode.E_PROCESS_MODE_NONE;

            //引数に渡されているかで分岐
            if (recItem != null)
            {
                clsTempItem = recItem;
            }
            //ListView上で選択されたものがあるかで分岐
            else if (ctmListView.SelectedItems.Count > 0)
            {
                // Takes the first selected item, or the first list item if nothing is selected.
                // With neither and no recItem, the Mono check below fails.
                clsTempItem = ctmListView.SelectedItems[0];
            }
            //どちらもないかで分岐(上で存在していればListViewが０ではないのでここでの判定は必要ない。渡されたアイテムは基本ないもんだとしても。)
            else if (ctmListView.Items.Count > 0)
            {
                clsTempItem = ctmListView.Items[0];
            }

            //モノ判定
            if (clsTempItem.Mono)
            {
                //カスタムのDLLを使う
                eProcMode = EProcessMode.E_PROCESS_MODE_MONO;
            }
            else
            {
                //共通で通常
                eProcMode = EProcessMode.E_PROCESS_MODE_COLOR;
            }
            //BusinessLogicの判定クラスを使ってどの形で開くかを決める
            if (bNew)
            {
                // The run decision is made the same way as in the other overload.
                BusinessLogic.getRevWindowRunInfoNew(ref clsTempItem, ref iReviewWindNo, ref eRunKind, this.ctmListViewTemp);
            }
            else
            {
                BusinessLogic.getRevWindowRunInfo(ref clsTempItem, ref iReviewWindNo, ref eRunKind, this.ctmListViewTemp, false);
            }

            // The frame list is passed on together with the window number, run kind, item and
            // mode.
            runReviewWindowJudgment(iReviewWindNo, eRunKind, clsTempItem, eProcMode, targetFlameList);
            m_MainWindow.UpdateToolStripButton();
        }


        //----------------------------------------------------------------------
        // runReviewWindowJudgment
        // BusinessLogicの判定結果を元にReviewWindowの処理を実行する。
        //----------------------------------------------------------------------
        private void runReviewWindowJudgment(int iReviewWindowNo, E_REVWINDOW_RUN_KIND eRunKind, CtmListViewItem clsItem, EProcessMode eProcMode)
        {
            // ReviewWindowのインスタンス
            ReviewWindow revWindow = null;
            // Rotation is turned off on the item before any window opens or reloads it.
            Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★ start runReviewWindowJudgment");

            // 回転状態が[回転]の場合は、解除
            if (clsItem.Rotate == true)
            {
                clsItem.Rotate = false;
            }

            // The run kind from BusinessLogic decides between reloading an existing window with
            // the main or the temporary list, creating a new one, or doing nothing.
            switch (eRunKind)
            {
                // 複数起動してるものがない場合の、リロード
                case E_REVWINDOW_RUN_KIND.E_EXISTING_WINDOW:

                    // iReviewWindowNo is 1-based, so window 1 lives in slot 0.
                    revWindow = (ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[iReviewWindowNo - 1].ReviewWindowForm;
                    // [RLV-0879] Reviewが３個表示中にポップアップでなにかダイアログを表示していると、リロード時にNullになってしまうので、Nullの場合はとりあえず3関数を取得するように
                    if (revWindow == null)
                    {
                        // If the chosen slot is empty, the first occupied slot is reloaded
                        // instead. If all slots are empty, revWindow stays null and the reload
                        // call throws.
                        for (int iTempCount = 0; iTempCount < m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray.Length; iTempCount++)
                        {
                            if (m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[iTempCount].ReviewWindowForm != null)
                            {
                                revWindow = (ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[iTempCount].ReviewWindowForm;
                                break;
                            }
                        }
                    }
                    // A reload of the main list's item runs with DuplicateImage.Non.
                    revWindow.runReloadForm(clsItem, DuplicateImage.Non);
                    break;

                // プレビューのリロード
                case E_REVWINDOW_RUN_KIND.E_EXISTING_WINDOW_TEMP:
                    // Same slot lookup and fallback as the case above, for the temporary list.
                    revWindow = (ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[iReviewWindowNo - 1].ReviewWindowForm;
                    // [RLV-0879] Reviewが３個表示中にポップアップでなにかダイアログを表示していると、リロード時にNullになってしまうので、Nullの場合はとりあえず3関数を取得するように
                    if (revWindow == null)
                    {
                        for (int iTempCount = 0; iTempCount < m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray.Length; iTempCount++)
                        {
                            if (m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[iTempCount].ReviewWindowForm != null)
                            {
                                revWindow = (ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[iTempCount].ReviewWindowForm;
                                break;
                            }
                        }
                    }
                    // The temporary-list reload runs with DuplicateImage.Duplicate.
                    revWindow.runReloadForm(clsItem, DuplicateImage.Duplicate);
                    break;

                //　新規に起動
                case E_REVWINDOW_RUN_KIND.E_NEW_WINDOW:
                    // Reviewを開く
                    // ListViewを使用して、Editterで編集している別Windowを追加させる時の事を想定して、ListViewItemを渡す。
                    revWindow = new ReviewWindow(this.ctmListView, clsItem, iReviewWindowNo, (short)eProcMode, DuplicateImage.Non, false);
                    break;

                //　複数起動してるレビューに新規に起動
                case E_REVWINDOW_RUN_KIND.E_NEW_WINDOW_TEMP:
                    // The new window uses the first selected item of the temporary list view, not
                    // clsItem, so that list must have a selection.
                    revWindow = new ReviewWindow(this.ctmListViewTemp, ctmListViewTemp.SelectedItems[0], iReviewWindowNo, (short)eProcMode, DuplicateImage.Duplicate, false);
                    break;

                //　何もしない。
                case E_REVWINDOW_RUN_KIND.E_UNNECESSARY:
                    // With nothing to do, revWindow stays null and the block below is skipped.
                    break;
            }

            // Reloaded windows also pass through this block: they are stored in their slot again,
            // get the handler again and are shown.
            if (revWindow != null)
            {
                // Stores the form in the slot that existPreviewWindow, GetReviewLoupeLock and
                // revWindow_Disposed read.
                m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[iReviewWindowNo - 1].ReviewWindowForm = revWindow;
                // An open frame check window in slot 0 is closed whenever a review window is
                // shown.
                if (m_mainProcess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm != null)
                {
                    X3IEditWindow x3I = (X3IEditWindow)m_mainProcess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm;
                    x3I.Close();
                }
                // The Disposed handler lets the main window reset its state once the last review
                // window has closed.
                revWindow.Disposed += new System.EventHandler(this.revWindow_Disposed);
                revWindow.Show();
            }
        }

    }
}
