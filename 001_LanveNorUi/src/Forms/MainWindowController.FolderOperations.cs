/*
 * Implements the main window's folder operations and its preview pane: pasting a copied or cut
 * folder, moving a folder to the trash, and loading, zooming and panning a single-image preview
 * beside the thumbnail list. A paste starts in pasteFolderFunc. It rejects a destination equal to
 * or inside the source, resolves the target folder name and asks before overwriting. It then
 * copies through copyDirectory and ContextMenuCopyFile, or moves through moveDirectory while
 * clearing and later restoring file locks. The copy or cut mode is held in _eCopyCutType, which
 * CtmIsPasteState derives from the general pasteboard. Display mode changes go through
 * HandleToggleDispThumb, which updates toolbar buttons, the list renderer and the splitter, then
 * calls initImage to load the preview for the one selected item.
 */
namespace LanveNor.Ui.Forms
{
#region using
using AppKit;
using CoreGraphics;
using Foundation;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;
using LanveNor.Ui.View.CtmListViewRenderers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
#endregion using

    public partial class MainWindowController : NSWindowController, LanveNor.Ui.Control.IToolbarItemValidation
    {
        #region property

        
#region OutletControl

#pragma warning disable 0169
        [Outlet]
        CtmListView ctmListView { get; set; }
#pragma warning restore 0169

#endregion OutletControl

#endregion property
        
        #region method
        /// <summary>
        /// フォルダ・ファイルコピーの貼り付け処理
        /// </summary>
        private void pasteFolderFunc(string sourceDirName, string destDirName, enumCopyCutType eCopyCutType)
        {
            // Everything in the paste runs inside this try, so any I/O exception from listing,
            // copying, moving or deleting ends in the error dialog below. Work already done before
            // the exception stays on disk; nothing here rolls it back.
            try
            {

            //同一フォルダに貼り付け不可
            if (this.isSubFolder(sourceDirName, destDirName))
            {
                // isSubFolder returns true when the destination path equals the source or lies
                // beneath it, compared component by component. Pasting is refused with an error
                // dialog before anything is read or written.
                MessageBoxDialogOK msgBWin = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", "E_STR_THUMB_MESSAGE_NOTCREATEFILE");
                msgBWin.RunModal();
                msgBWin.Dispose();
                return;
            }
                       

            //貼り付け先にコピー元ディレクトリまたはファイルが存在するかチェック
            DialogResult result = DialogResult.OK;
            // isExistsFolder rewrites destDirName through ref to the real target folder: the
            // destination plus the source's last path component. For example, source "/src/a" with
            // destination "/dst" becomes "/dst/a". This happens whether or not that folder exists.
            // Only an existing target triggers the overwrite question; otherwise result stays OK.
            if (this.isExistsFolder(sourceDirName, ref destDirName))
            {
                MessageBoxDialogWarningSingular msgWin = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_OVERWRITE_MSG1", destDirName);
                result = msgWin.RunModal();
                msgWin.Dispose();
            }
                                                
            // Collects every file under the source, recursively. A subfolder with no files
            // anywhere beneath it produces no entry, so such empty folders are neither copied nor
            // have their locks handled. This listing runs even when the user has just chosen not
            // to overwrite.
            List<string> TargetFileList = Directory.GetFiles(sourceDirName, "*.*", SearchOption.AllDirectories).ToList();
            // The distinct parent folders of those files. The cut branch uses them to unlock and
            // later relock folders alongside the files.
            List<string> fromDirectories = TargetFileList.Select(ex =>
            {
                return Path.GetDirectoryName(ex);
            }).Distinct().ToList();
                        
            // Any answer other than OK in the overwrite dialog falls through, and nothing is
            // copied or moved.
            if (result == DialogResult.OK)
            {
                // Maps each source file to its destination by replacing every occurrence of
                // sourceDirName in the path with the resolved target. For example, "/src/a/x.jpg"
                // with "/src/a" → "/dst/a" gives "/dst/a/x.jpg". copyDirectory copies only files
                // whose computed destination appears in this list.
                List<string> copyDestFileList = TargetFileList.Select(ex =>
                {
                    return ex.Replace(sourceDirName, destDirName);
                }).ToList();
                
                // Destination folders that will hold at least one copied file. copyDirectory
                // descends into a subfolder only if some entry here starts with that subfolder's
                // destination path.
                List<string> copyDestDirList = copyDestFileList.Select(ex =>
                {
                    return Path.GetDirectoryName(ex);
                }).Distinct().ToList();
                if (eCopyCutType == enumCopyCutType.Copy)
                {
                    this.copyDirectory(sourceDirName, destDirName, copyDestFileList, copyDestDirList);
                }
                else if(eCopyCutType == enumCopyCutType.Cut)
                {
                    NSFileAttributes srcDirAtt = null;
                    // If the source folder itself is locked, the cut stops here without a message.
                    // Nothing is moved, and the pasteboard keeps its contents.
                    if (NSUtility.IsFileDirLocked(sourceDirName, ref srcDirAtt))
                    {
                        return;
                    }
                    // Records, per source path, the attributes captured while unlocking, so the
                    // same lock can be put back on the moved item. Files and their parent folders
                    // come from separate lists, so the keys do not repeat; a repeat would make Add
                    // throw into the catch below.
                    Dictionary<string, NSFileAttributes> lockNSFileAttributes = new Dictionary<string, NSFileAttributes>();
                    // 切り取った場合、デスクトップ側はファイルにロックがかかっているので、一度解除する
                    foreach (string fromDir in TargetFileList)
                    {               
                        srcDirAtt = null;
                        if (NSUtility.IsFileDirLocked(fromDir, ref srcDirAtt))
                        {
                            NSUtility.UnlockFileDir(fromDir, ref srcDirAtt);
                            lockNSFileAttributes.Add(fromDir,srcDirAtt);
                        }
                    }
                    // Parent folders are unlocked too, not only files. Both files and folders are
                    // deleted by the move.
                    foreach (string fromDir in fromDirectories)
                    {
                        srcDirAtt = null;
                        if (NSUtility.IsFileDirLocked(fromDir, ref srcDirAtt))
                        {
                            NSUtility.UnlockFileDir(fromDir, ref srcDirAtt);
                            lockNSFileAttributes.Add(fromDir,srcDirAtt);
                        }
                    }
                    // Runs only after the unlocking above, because moveDirectory deletes every
                    // source file and then the source folder recursively.
                    this.moveDirectory(sourceDirName, destDirName);
                    
                    // Relocking happens only for items that were locked before the move. Failures
                    // are logged and do not stop the loop or raise an error.
                    if (lockNSFileAttributes.Count > 0)
                    {
                        foreach (KeyValuePair<string, NSFileAttributes> keyValue in lockNSFileAttributes)
                        {
                            // Translates the recorded source path to its new location with the
                            // same Replace rule used for the copy list, so the attributes land on
                            // the moved counterpart.
                            string dstPath = keyValue.Key.Replace(sourceDirName, destDirName);
                            if (keyValue.Value != null)
                            {
                                NSError attributeErr = null;
                                if (!NSFileManager.DefaultManager.SetAttributes(keyValue.Value, dstPath, out attributeErr))
                                {
                                    LanveNorUtility.Log(" failed to lock[3] dstPath=" + dstPath + ", err=" + attributeErr, false);
                                }
                                else
                                {
                                    // 成功
                                    LanveNorUtility.Log(" locked[3] dstPath=" + dstPath, false);
                                }
                            }
                        }
                    }
                    // Only the cut path empties the pasteboard. The next CtmIsPasteState call then
                    // returns false and resets the mode to None, so the moved source can't be
                    // pasted a second time. A copy leaves the pasteboard as it is and can be
                    // pasted again.
                    NSPasteboard.GeneralPasteboard.ClearContents();
                }
                
            }
            
            }
            catch (Exception ex)
            {
                // The exception text is shown as the dialog message.
                MessageBoxDialogOK msgBWin = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", ex.Message, null, true);
                msgBWin.RunModal();
                msgBWin.Dispose();
                
                return;
            }
        }

        /// <summary>
        /// Determines whether the specified path is directory path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>
        ///   <c>true</c> if the specified path is directory path; otherwise, <c>false</c>.
        /// </returns>
        private bool IsDirectoryPath(string path)
        {
            // Returns false only when a file exists at the path. An existing folder and a path
            // where nothing exists both yield true.
            if (File.Exists(path))
            {
                return false;
            }
            else if (Directory.Exists(path))
            {
                return true;
            }
            return true;
        }


        /// <summary>
        /// Gets the string from int ptr.
        /// </summary>
        /// <param name="intPtr">The int PTR.</param>
        /// <returns></returns>
        private string GetStringFromIntPtr(System.IntPtr intPtr)
        {
            // Wraps NSString.FromHandle to turn a native string handle into a managed string.
            return NSString.FromHandle(intPtr);
        }

        /// <summary>
        /// Gets the selected folder path.
        /// </summary>
        /// <returns></returns>
        private string GetSelectedFolderPath()
        {
            string strFolderPath = null;
            // Reads the item for the tree view's selected row. When no row is selected, the item
            // is null and the method returns null.
            NSObject treeSelectedNSObject = frmTreeView.ItemAtRow(frmTreeView.SelectedRow);
            if (treeSelectedNSObject == null)
            {
                return strFolderPath;
            }
            // The selected item is taken as a FileSystemItem, and its fullPath is the result.
            strFolderPath = (treeSelectedNSObject as FileSystemItem).fullPath;
            return strFolderPath;
        }

        /// <summary>
        /// Gets the selected folder path.
        /// </summary>
        /// <returns></returns>
        private string GetSelectedFolderParentPath()
        {
            string strFolderPath = null;
            NSObject treeSelectedNSObject = frmTreeView.ItemAtRow(frmTreeView.SelectedRow);
            if (treeSelectedNSObject == null)
            {
                return strFolderPath;
            }

            // Returns the parent node's path. A selected item with no parent, such as a top-level
            // node, yields null, just like having no selection.
            FileSystemItem fileSysItem = (treeSelectedNSObject as FileSystemItem).parent;
            if (fileSysItem == null)
            {
                return strFolderPath;
            }
            strFolderPath = fileSysItem.fullPath;
            
            return strFolderPath;
        }

        /// <summary>
        /// Makes the directory.
        /// </summary>
        /// <param name="dstpath">The dstpath.</param>
        /// <param name="attributePath">The attribute path.</param>
        private void MakeDirectory(string dstpath, string attributePath)
        {
            // Only a missing folder is created. It then takes the file attributes of
            // attributePath, which callers pass as the source folder. An existing destination
            // keeps its own attributes.
            if (!Directory.Exists(dstpath))
            {
                //フォルダー作成
                Directory.CreateDirectory(dstpath);

                //ファイル属性を親のフォルダから取得　
                File.SetAttributes(dstpath, File.GetAttributes(attributePath));
            }
        }

        /// <summary>
        /// コンテキストメニューでコピーしたファイルを貼り付けます。
        /// </summary>
        /// <param name="sourceDirName">コピー元</param>
        /// <param name="destDirName">コピー先</param>
        public static void ContextMenuCopyFile(string sourceDirName, string destDirName)
        {
            // Both paths name single files despite the parameter names. A missing source makes the
            // whole method do nothing.
            FileInfo finfo_src = new FileInfo(sourceDirName);
            FileInfo finfo = new FileInfo(destDirName);
            
            bool bReadOnly = false;
            // The read-only flag is cleared on the source and on an existing destination before
            // copying, so File.Copy with overwrite can replace a read-only target.
            if (finfo_src.Exists)
            {
                if ((finfo_src.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    bReadOnly = true;
                    finfo_src.Attributes = FileAttributes.Normal;

                }
                // Setting Attributes to Normal drops every other attribute flag as well, not just
                // ReadOnly.
                if (finfo.Exists && (finfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    bReadOnly = true;
                    finfo.Attributes = FileAttributes.Normal;
                }

                // The third argument allows an existing destination file to be overwritten.
                File.Copy(sourceDirName, destDirName, true);

                // One shared flag covers both files. If either the source or the destination was
                // read-only, both end with ReadOnly set, and that replaces any other attributes
                // they had.
                if (bReadOnly)
                {
                    finfo_src.Attributes = FileAttributes.ReadOnly;
                    finfo.Attributes = FileAttributes.ReadOnly;
                }
            }
        }
        

        /// <summary>
        /// Copies the directory.
        /// </summary>
        /// <param name="sourceDirName">Name of the source dir.</param>
        /// <param name="destDirName">Name of the dest dir.</param>
        /// <param name="copyDestFileList"></param>
        /// <param name="copyDestDirList"></param>
        public void copyDirectory(string sourceDirName, string destDirName, List<string> copyDestFileList, List<string> copyDestDirList)
        {
            //宛先のフォルダが無かったら作成   
            MakeDirectory(destDirName, sourceDirName);

            //宛先のフォルダ名後方に￥が付いていない場合は付ける
            if (destDirName[destDirName.Length - 1] != Path.DirectorySeparatorChar)
            {
                // Appending the separator lets file and subfolder names be joined by plain
                // concatenation. Those joined paths must match the strings in copyDestFileList and
                // copyDestDirList exactly.
                destDirName += Path.DirectorySeparatorChar;
            }

            //宛先とコピー元のフォルダが同じ場合でもファイルはコピー
            //フォルダ内に存在するファイルをコピー

            //フォルダ内に存在する全てのファイルに対して
            foreach (string fileName in Directory.GetFiles(sourceDirName))
            {
                //コピー先のファイルパスを作成
                string destfileName = destDirName + Path.GetFileName(fileName);

                // A file is copied only when its destination path is in the precomputed list,
                // which holds every file found under the original source. Each file at this level
                // therefore matches unless the Replace mapping produced a different string.
                if (copyDestFileList.Where(ex => ex == destfileName).ToList().Count() > 0)
                {
                    //ファイルを一行づつコピー
                    ContextMenuCopyFile(fileName, destfileName);
                }
            }

            //フォルダ内に存在する全てのフォルダに対して再起コピー作業
            foreach (string subDirName in Directory.GetDirectories(sourceDirName))
            {
                
                //コピー先のサブフォルダパスを作成する
                string destSubDirName = destDirName + Path.GetFileName(subDirName);

                // The prefix test below compares the first len characters of each list entry with
                // this subfolder's destination path. A subfolder counts as needed when at least
                // one destination folder equals it or starts with it.
                int len = destSubDirName.Length;

                int count = 0;
                // Entries shorter than the subfolder path are skipped. For those, Substring would
                // throw, and they cannot begin with it anyway.
                foreach (string tmpDir in copyDestDirList)
                {
                    if (tmpDir.Length >= len)
                    {
                        if (tmpDir.Substring(0, len) == destSubDirName)
                        {
                            count++;
                        }
                    }
                }
                //コピー先のサブフォルダとディレクトリを指定して再帰関数（その関数がまた自分を呼び出し繰り返し処理を行う）
                if (count > 0)
                {
                    // Recursion carries the same two lists down unchanged. Each level joins names
                    // onto the separator-terminated path built above.
                    copyDirectory(subDirName, destSubDirName, copyDestFileList, copyDestDirList);
                }
            }
        }

        /// <summary>
        /// Moves the directory.
        /// </summary>
        /// <param name="sourceDirName">Name of the source dir.</param>
        /// <param name="destDirName">Name of the dest dir.</param>
        private void moveDirectory(string sourceDirName, string destDirName)
        {
            //宛先のフォルダが無かったら作成
            if (!Directory.Exists(destDirName))
            {
                //フォルダー作成
                Directory.CreateDirectory(destDirName);

                //ファイル属性を親のフォルダから取得　
                File.SetAttributes(destDirName, File.GetAttributes(sourceDirName));
            }

            //宛先のフォルダ名後方に￥が付いていない場合は付ける
            if (destDirName[destDirName.Length - 1] != Path.DirectorySeparatorChar)
            {
                // Same trailing-separator rule as in copyDirectory, so the joined file and
                // subfolder paths are well-formed.
                destDirName += Path.DirectorySeparatorChar;
            }
            
            //フォルダ内に存在する全てのファイルのコピー
            foreach (string fileName in Directory.GetFiles(sourceDirName))
            {
                //ファイルを一行づつコピー
                ContextMenuCopyFile(fileName, destDirName + Path.GetFileName(fileName));
                //ファイルの削除(ファイルがReadOnlyの時は読み取り属性をなくしてから削除する)
                ContextMenuDeleteFile(fileName);
            }

            //フォルダ内に存在する全てのフォルダに対して再起コピー作業
            foreach (string subDirName in Directory.GetDirectories(sourceDirName))
            {                
                //コピー先のサブフォルダパスを作成する
                string destSubDirName = destDirName + Path.GetFileName(subDirName);

                //コピー先のサブフォルダとディレクトリを指定して再帰関数（その関数がまた自分を呼び出し繰り返し処理を行う）
                this.moveDirectory(subDirName, destSubDirName);
            }
            // Runs after all files were copied and deleted and every subfolder was moved. It
            // removes the now-empty source tree, including any empty subfolders, which are not
            // recreated at the destination unless they were reached by recursion.
            Directory.Delete(sourceDirName, true);           
        }

        /// <summary>
        /// コンテキストメニューで貼り付けたファイルを削除します。
        /// </summary>
        /// <param name="stFilePath">パスを含むファイル名</param>
        public static void ContextMenuDeleteFile(string stFilePath)
        {
            // A missing path is ignored. A read-only file has its attributes reset to Normal first
            // so Delete can remove it.
            FileInfo finfo = new FileInfo(stFilePath);
            if (finfo.Exists)
            {
                if ((finfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    finfo.Attributes = FileAttributes.Normal;
                }
                finfo.Delete();
            }
        }

        /// <summary>
        /// Determines whether [is sub folder] [the specified source dir name].
        /// </summary>
        /// <param name="sourceDirName">Name of the source dir.</param>
        /// <param name="destDirName">Name of the dest dir.</param>
        /// <returns>
        ///   <c>true</c> if [is sub folder] [the specified source dir name]; otherwise, <c>false</c>.
        /// </returns>
        private bool isSubFolder(string sourceDirName, string destDirName)
        {
            // Starts as true and flips to false on the first mismatch. The result is true only
            // when every component of the source matches the same position in the destination.
            bool ret = true;

            // Splits on '/' only. An absolute path like "/src/a" becomes "", "src", "a", with the
            // leading empty element compared like any other.
            string[] sourceParents = sourceDirName.Split('/');
            string[] destParents = destDirName.Split('/');

            // コピー先のパスがコピー元と同一か、階層が短い場合は、コピー不可
            for (int index = 0; index < sourceParents.Length; index++)
            {
                // Before the source's last component, reaching the destination's last index means
                // the destination is shorter, so the result is false and the paste is allowed. For
                // example, source "/src/a" and destination "/src" stop at index 1.
                if (index != sourceParents.Length - 1)
                {
                    if (index == destParents.Length - 1)
                    {
                        ret = false;
                        break;
                    }
                }
                
                // Worked cases: source "/src/a" with destination "/src/a/b" or "/src/a" matches at
                // every index and returns true, so the paste is blocked. Destination "/src/ab"
                // differs at the last index and returns false.
                if (!sourceParents[index].Equals(destParents[index]))
                {
                    ret = false;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Determines whether [is exists folder] [the specified source dir name].
        /// </summary>
        /// <param name="sourceDirName">Name of the source dir.</param>
        /// <param name="destDirName">Name of the dest dir.</param>
        /// <returns>
        ///   <c>true</c> if [is exists folder] [the specified source dir name]; otherwise, <c>false</c>.
        /// </returns>
        private bool isExistsFolder(string sourceDirName, ref string destDirName)
        {
            bool ret = false;
            //sourceDirNameを分解しディレクトリ名だけを,destDirNameは分解せずディレクトリ名を入れてパスを再構成
            //存在チェックを行う

            string tmpDir = destDirName;
            
            string[] arrSourceDir = sourceDirName.Split('/');            
                       
            // Takes the last segment of the source after splitting on '/'. A source ending in '/'
            // gives an empty segment, so the target becomes the destination followed by a lone
            // '/'.
            tmpDir = tmpDir + "/" + arrSourceDir[arrSourceDir.Length - 1];

            if (Directory.Exists(tmpDir))
            {
                ret = true;
            }

            // The caller's destination is overwritten even when no folder exists at tmpDir. The
            // paste then always works against this composed target path.
            destDirName = tmpDir;
            return ret;
        }

        /// <summary>
        /// Ctms the is paste state.
        /// </summary>
        /// <returns></returns>
        private bool CtmIsPasteState()
        {
            //コピー中か
            NSArray TrashFilesItem = (NSArray)NSPasteboard.GeneralPasteboard.GetPropertyListForType(NSPasteboard.NSFilenamesType);

            // An empty or missing filename list on the general pasteboard means there is nothing
            // to paste, and any remembered Cut or Copy mode is dropped back to None.
            if (TrashFilesItem == null || TrashFilesItem.Count < (nuint)1)
            {
                _eCopyCutType = enumCopyCutType.None;
                return false;
            }

            //基本はコピー
            if (_eCopyCutType == enumCopyCutType.None)
            {
                // With filenames present, a mode of None becomes Copy. A Cut already stored in the
                // field is left as it is, so pasteFolderFunc will move instead of copy.
                _eCopyCutType = enumCopyCutType.Copy;
            }

            return true;
        }

        /// <summary>
        /// フォルダ削除メニューの選択
        /// </summary>
        private void deleteFolderFunc()
        {
            // No selected tree item means there is nothing to delete, and the method returns
            // without asking.
            string strFolderPath = this.GetSelectedFolderPath();
            if (string.IsNullOrEmpty(strFolderPath))
            {
                return;
            }

            DialogResult result = DialogResult.Cancel;

            MessageBoxDialogWarningSingular msgBWin = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_WARNING", "E_STR_THUMB_MESSAGE_DELFOLDER");
            result = msgBWin.RunModal();
            msgBWin.Dispose();
            if (result == DialogResult.OK)
            {
                try
                {
                    {
                        NSMutableArray delArray = new NSMutableArray();
                        delArray.Add(NSUrl.FromFilename(strFolderPath));

                        // Only the top-level files of the folder are listed, not its subfolders.
                        // The list is read before recycling because the folder is gone from this
                        // path once it is in the trash.
                        string[] delArry = Directory.GetFiles(strFolderPath);

                        // RecycleUrls moves the folder to the trash asynchronously, and the rest
                        // of the work waits for its callback. A non-null error there leaves the
                        // tree and the main window as they were and shows no dialog; the catch
                        // below only covers exceptions thrown before or while starting the call.
                        NSWorkspace.SharedWorkspace.RecycleUrls(delArray, (urls2, error) =>
                        {
                            if (error == null)
                            {
                                // On success, the tree is refreshed from the parent of the deleted
                                // folder. The app delegate is then given the pre-read file list
                                // and asked to update the main window's items.
                                this.updateParentTreeView();

                                List<string> deleteFileList = delArry.ToList();

                                AppDelegate appDelegate = NSApplication.SharedApplication.Delegate as AppDelegate;

                                appDelegate.ReviewAllFiles2Trash(deleteFileList);

                                appDelegate.UpdateMainWindowDisplayItemsDelete();
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    // Reached by synchronous failures such as GetFiles throwing, and shows the
                    // exception text.
                    MessageBoxDialogOK msgBWin = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", ex.Message, null, true);
                    msgBWin.RunModal();
                    msgBWin.Dispose();
                }  
            }
        }
                
        /// <summary>
        /// フォルダ表示倍率の選択
        /// </summary>
        private void HandleStepValueChangedMw(object sender, EventArgs e)
        {
            CtmTextStepperController controller = sender as CtmTextStepperController;

            //FitInをOFにする
            pictureBoxMwController.FitIn = false;

            //Magnification計算
            int iValue = controller.IntValue;
            // Magnification is 1 / 2^value. For example, a stepper value of 1 gives 0.5, 0 gives
            // 1.0 and -1 gives 2.0. Turning FitIn off first makes the explicit magnification take
            // effect.
            float fWork = (float)Math.Pow(2, iValue);
            float fMagnification = (1 / fWork);
            pictureBoxMwController.Magnification = fMagnification;

            //変更の反映
            controller.DisplayType = CtmTextStepperController.TYPES.SCALE;
        }

        /// <summary>
        /// 倍率表示の更新(メインウィンドウ)
        /// </summary>
        private void HandleMagnificationChangedMw(object sender, EventArgs e)
        {
            // Shows the picture box's current magnification in the stepper as a rate. The step
            // handler switches the display back to SCALE whenever the stepper itself is changed.
            frmToolStripBottom.TextStepController(LanveNor.Ui.Control.CtmToolStrip.ECommands.TEXTSTEPID_FITIN_MW).DisplayType = CtmTextStepperController.TYPES.RATE;
            frmToolStripBottom.TextStepController(LanveNor.Ui.Control.CtmToolStrip.ECommands.TEXTSTEPID_FITIN_MW).FloatValue = pictureBoxMwController.Magnification;
        }

        /// <summary>
        /// プレビュー切替
        /// </summary>
        private void HandlePictureBoxDoubleClicked(object sender, PictClickEventArgs e)
        {
            //MW
            if (pictureBoxMwController.FitIn == true)
            {
                // A double click toggles between modes. From fit-in it goes to stepper value 0,
                // which is magnification 1.0; from any zoom level it returns to fit-in.
                ZoomPictBox(0);
            }
            else
            {
                ActionFitIn();
            }
        }

        /// <summary>
        /// Handles the pict dragged.
        /// </summary>
        private void HandlePictDragged(object sender, PictDraggedEventArgs e)
        {
            // ルーペロック中は表示位置を変更しない
            if (m_bLoupeLockActive == true)
            {
                return;
            }
            // 移動量を算出
            nfloat deltaX = e.Location.X - e.OldLocation.X;
            // The drag distance since the last event is subtracted from the scroll origin, so the
            // image moves with the pointer rather than against it.
            nfloat deltaY = e.Location.Y - e.OldLocation.Y;
            
            // 表示領域のサイズを取得
            CGRect visibleRect = (sender as CtmPictureBoxMw).EnclosingScrollView.DocumentVisibleRect;
            // プレビュー画像のサイズを取得
            CGSize documentSize = pictureBoxMwController.PixelSize;
            // 現在の左下の座標を取得
            CGPoint origin = visibleRect.Location;
            // Flip
            if ((sender as CtmPictureBoxMw).IsFlipped)
            {
                // In a flipped view the Y axis grows downward, so the vertical delta is negated to
                // keep the same drag direction on screen.
                deltaY = deltaY * -1;
            }
            // X-symmetry
            origin.X -= deltaX;
            // Y-symmetry
            origin.Y -= deltaY;

            // Clamps the origin to the range 0 to document size minus visible size. For example,
            // document width 2000 and visible width 800 give a maximum of 1200, so an origin of
            // 1250 becomes 1200. When the document is narrower than the view, that bound is
            // negative and, being tested first, is the value used.
            if (origin.X > (documentSize.Width - visibleRect.Width))
            {
                origin.X = documentSize.Width - visibleRect.Width;
            }
            else if (origin.X < 0)
            {
                origin.X = 0;
            }

            if (origin.Y > (documentSize.Height - visibleRect.Height))
            {
                origin.Y = documentSize.Height - visibleRect.Height;
            }
            else if (origin.Y < 0)
            {
                origin.Y = 0;
            }
            // 表示位置を移動
            pictureBoxMwController.View.ScrollPoint(origin);
        }

        /// <summary>
        /// Zooms the pict box.
        /// </summary>
        /// <param name="iValue">The i value.</param>
        private void ZoomPictBox(int iValue)
        {
            // With no image loaded, the zoom request is ignored and the stepper keeps its value.
            if (pictureBoxMwController.Image == null)
            {
                return;
            }
            //FitInをOFにする

            pictureBoxMwController.FitIn = false;

            CtmTextStepperController controller = frmToolStripBottom.TextStepController(LanveNor.Ui.Control.CtmToolStrip.ECommands.TEXTSTEPID_FITIN_MW);
            // The stepper value is set first so the stepper and the picture box agree.
            // Magnification follows the same 1 / 2^value rule as the stepper handler.
            controller.IntValue = iValue;

            //Magnification計算

            float fWork = (float)Math.Pow(2, iValue);
            float fMagnification = (1 / fWork);
            pictureBoxMwController.Magnification = fMagnification;

            //再描画
            controller.DisplayType = CtmTextStepperController.TYPES.SCALE;
        }

        /// <summary>
        /// FITIN
        /// </summary>
        private void ActionFitIn()
        {
            if (pictureBoxMwController.Image == null)
            {
                return;
            }
            // Ignored when no image is loaded; otherwise fit-in mode is switched on.
            pictureBoxMwController.FitIn = true;
        }

        
#region ToolBar

        /// <summary>
        /// Handles the toggle disp thumb.
        /// </summary>
        /// <param name="eDispThumbStatus">The e disp thumb status.</param>
        private void HandleToggleDispThumb(LanveNor.Ui.Common.E_DISP_THUMB_STATUS eDispThumbStatus)
        {
            bool bEnabledStatus = false;
            // The previous mode is kept so that, after switching, initImage runs only when leaving
            // the thumbnail grid mode.
            LanveNor.Ui.Common.E_DISP_THUMB_STATUS ePrevStatus = m_eDispStatus;
            m_eDispStatus = eDispThumbStatus;

            // The new mode is pushed to both the splitter and the list view, so their layout code
            // sees the same value.
            splChangeDisp.eDispThumbStatus = eDispThumbStatus;
            ctmListView.m_eThumbType = eDispThumbStatus;

            // Thumbnail mode shows only the list: the preview image is cleared, the first splitter
            // pane is hidden and the fit-in controls are disabled.
            if (eDispThumbStatus == LanveNor.Ui.Common.E_DISP_THUMB_STATUS.E_DISP_THUMBNAIL)
            {
                // サムネイルを押下すると画像表示領域をクリアする
                this.pictureBoxMwController.clearImage();

                this.frmToolStripBottom.Button(LanveNor.Ui.Control.CtmToolStrip.ECommands.BUTTONID_DISP_THUMB).State = NSCellStateValue.On;
                this.frmToolStripBottom.Button(LanveNor.Ui.Control.CtmToolStrip.ECommands.BUTTONID_THUMB_H).State = NSCellStateValue.Off;
                this.frmToolStripBottom.Button(LanveNor.Ui.Control.CtmToolStrip.ECommands.BUTTONID_THUMB_V).State = NSCellStateValue.Off;

                bEnabledStatus = false;

                // The three mode buttons act as a radio group. Exactly one ends in On for each of
                // the three modes handled here.
                this.frmToolStripBottom.Button(LanveNor.Ui.Control.CtmToolStrip.ECommands.BUTTONID_DISP_THUMB).State = NSCellStateValue.On;
                this.frmToolStripBottom.Button(LanveNor.Ui.Control.CtmToolStrip.ECommands.BUTTONID_THUMB_H).State = NSCellStateValue.Off;
                this.frmToolStripBottom.Button(LanveNor.Ui.Control.CtmToolStrip.ECommands.BUTTONID_THUMB_V).State = NSCellStateValue.Off;

                // The list button's state picks the renderer: tiles when it is On, the default
                // thumbnail renderer otherwise.
                if (this.frmToolStripBottom.Button(LanveNor.Ui.Control.CtmToolStrip.ECommands.BUTTONID_LIST).State == NSCellStateValue.On)
                {
                    TilesRenderer renderer = new TilesRenderer();
                    this.ctmListView.SetRenderer(renderer);
                }
                else
                {
                    DefaultRenderer defaultRenderer = new DefaultRenderer();

                    //スライダのサイズでサムネイルのサイズを更新
                    int size = (int)this.frmToolStripBottom.Slider().IntValue;

                    // 初期値の場合はサイズ指定しない。
                    if (size != 110)
                    {
                        // The slider value is used as a square thumbnail size, except when it
                        // reads 110, in which case the list view keeps its current size.
                        this.ctmListView.ThumbnailSize = new CGSize((float)size, (float)size);
                    }

                    this.ctmListView.SetRenderer(defaultRenderer);
                }
                splChangeDisp.Subviews[0].Hidden = true;
            }
            else if (eDispThumbStatus == LanveNor.Ui.Common.E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
            {
                if (pictureBoxMwController.Image != null)
                {
                    bEnabledStatus = true;
                }

                this.frmToolStripBottom.Button(LanveNor.Ui.Control.CtmToolStrip.ECommands.BUTTONID_DISP_THUMB).State = NSCellStateValue.Off;
                this.frmToolStripBottom.Button(LanveNor.Ui.Control.CtmToolStrip.ECommands.BUTTONID_THUMB_H).State = NSCellStateValue.On;
                this.frmToolStripBottom.Button(LanveNor.Ui.Control.CtmToolStrip.ECommands.BUTTONID_THUMB_V).State = NSCellStateValue.Off;

                // Both preview modes show the first pane and differ only in orientation:
                // horizontal stacks the panes, vertical puts them side by side.
                splChangeDisp.Subviews[0].Hidden = false;
                splChangeDisp.IsVertical = false;

                // Recomputes the divider position for the new orientation before any image is
                // loaded.
                this.setSplitterPositionOfQuickCheck();

                // Without an image, the scroll view's frame is sized for the empty state.
                if (pictureBoxMwController.Image == null)
                {
                    this.pictureBoxMwController.updatedScrollViewNoImageFrameSize();
                }
            }
            else if (eDispThumbStatus == LanveNor.Ui.Common.E_DISP_THUMB_STATUS.E_DISP_VERTICAL)
            {
                if (pictureBoxMwController.Image != null)
                {
                    bEnabledStatus = true;
                }
                this.frmToolStripBottom.Button(LanveNor.Ui.Control.CtmToolStrip.ECommands.BUTTONID_DISP_THUMB).State = NSCellStateValue.Off;
                this.frmToolStripBottom.Button(LanveNor.Ui.Control.CtmToolStrip.ECommands.BUTTONID_THUMB_H).State = NSCellStateValue.Off;
                this.frmToolStripBottom.Button(LanveNor.Ui.Control.CtmToolStrip.ECommands.BUTTONID_THUMB_V).State = NSCellStateValue.On;

                splChangeDisp.Subviews[0].Hidden = false;
                splChangeDisp.IsVertical = true;

                this.setSplitterPositionOfQuickCheck();

                if (pictureBoxMwController.Image == null)
                {
                    this.pictureBoxMwController.updatedScrollViewNoImageFrameSize();
                }
            }

            // The fit-in button and stepper are enabled only in a preview mode with an image
            // already present. initImage may change this again when it loads a picture.
            setEnabledFrmToolStripBottom(bEnabledStatus);

            // Entering a preview mode from thumbnail mode loads the preview for the current
            // selection. Switching between horizontal and vertical keeps the image already shown.
            if (ePrevStatus == LanveNor.Ui.Common.E_DISP_THUMB_STATUS.E_DISP_THUMBNAIL)
            {
                initImage();
            }
        }

        /// <summary>
        /// Sets the enabled FRM tool strip bottom.
        /// </summary>
        /// <param name="bEnableFlag">if set to <c>true</c> [b enable flag].</param>
        private void setEnabledFrmToolStripBottom(bool bEnableFlag)
        {
            // Only the fit-in button and the zoom stepper follow this flag. Other bottom toolbar
            // items are untouched.
            this.frmToolStripBottom.Button(LanveNor.Ui.Control.CtmToolStrip.ECommands.BUTTONID_FITIN_MW).Enabled = bEnableFlag;
            this.frmToolStripBottom.TextStepController(LanveNor.Ui.Control.CtmToolStrip.ECommands.TEXTSTEPID_FITIN_MW).Enabled = bEnableFlag;
            
            // 表示するのに時間をかけないため呼んでいる。
            this.frmToolStripBottom.Display();
        }

        /// <summary>
        /// Inits the image.
        /// </summary>
        private void initImage()
        {
            // Every call starts from a blank state: message hidden, image cleared. Each exit path
            // below then sets the message and toolbar state it needs.
            this.lblPictBoxErrMsg.StringValue = "";
            this.lblPictBoxErrMsg.Hidden = true;

            this.pictureBoxMwController.clearImage();

            // Thumbnail mode has no preview pane, so the zoom controls are disabled and nothing is
            // loaded.
            if (this.m_eDispStatus == LanveNor.Ui.Common.E_DISP_THUMB_STATUS.E_DISP_THUMBNAIL)
            {
                this.setEnabledFrmToolStripBottom(false);
                return;
            }

            // A preview is shown only for exactly one selected item. Zero or several selections
            // show the matching message and disable zoom.
            if (1 != ctmListView.SelectedItems.Count)
            {
                string strMessKey = "";
                if (0 == ctmListView.SelectedItems.Count)
                {
                    strMessKey = "E_STR_INFO_IMAGE_NOT_SELECT";
                }
                else
                {
                    strMessKey = "E_STR_INFO_IMAGE_MULTI_SELECT";
                }
                this.lblPictBoxErrMsg.StringValue = getStringText(strMessKey);
                this.lblPictBoxErrMsg.Hidden = false;

                this.setEnabledFrmToolStripBottom(false);
                return;
            }

            // A null open item returns with the message hidden and the image cleared, leaving the
            // toolbar enabled state as it was.
            CtmListViewItem ctmListItem = GetCtmListViewOpenItem();
            if (ctmListItem == null)
            {
                return;
            }

            // Fit-in is turned on and the pixel size reset, so a new image starts fitted and a
            // failed load leaves no stale size.
            this.pictureBoxMwController.FitIn = true;
            this.pictureBoxMwController.PixelSize = CGSize.Empty;

            System.Drawing.Image dImage = null;
            NSImage srcImage = null;
            NSImage nsImage = null;

            // checkDispImage decides from file type and estimated memory size whether a preview
            // may be built at all.
            if (checkDispImage(ctmListItem))
            {
                // X3F and X3I items take the in-camera JPEG. RAW items take a System.Drawing
                // preview that is rotated and converted. All other types take a native preview
                // image. Every fetch runs under the shared Utility.m_CritSecBaseImage lock, which
                // serializes it with other users of that lock.
                if (BusinessLogic.isX3F(ctmListItem) || BusinessLogic.isX3I(ctmListItem))
                {
                    // ImageSizeで指定したキャッシュが存在しない場合はNULL
                    lock (Utility.m_CritSecBaseImage)
                    {
                        MainProcess.getInstance().getInCameraJPEGImageForMac(ctmListItem.imageFileInfoItem.imageFileInfo, ref nsImage);
                    }
                }
                else
                {
                    lock (Utility.m_CritSecBaseImage)
                    {
                        if (ctmListItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EmFileTypeRAW)
                        {
                            MainProcess.getInstance().getPreviewImage(ctmListItem.imageFileInfoItem.imageFileInfo, ref dImage);
                            BusinessLogic.ImageRotate(dImage, ctmListItem.imageFileInfoItem.imageFileInfo);
                            nsImage = NSUtility.ToNSImage(dImage, ctmListItem.imageFileInfoItem.imageFileInfo);
                        }
                        else
                        {
                            MainProcess.getInstance().getPreviewImageForMac(ctmListItem.imageFileInfoItem.imageFileInfo, ref nsImage);
                        }
                    }
                }

                // Rotates the native image to the orientation recorded for the file. The result,
                // which may be null, is what gets displayed.
                srcImage = BusinessLogic.NSImageRotate(nsImage, ctmListItem.imageFileInfoItem.imageFileInfo);

                // When the file's capability data reports a trimming mode above 0, the pixel size
                // is computed from a crop instead of the full image size.
                LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData classDllCapa
                        = MainProcess.getInstance().getClassDllCapabilityData(ctmListItem.imageFileInfoItem.imageFileInfo);

                // トリミングあり
                if (classDllCapa != null && 0 < classDllCapa.usTrimmingMode && srcImage != null)
                {
                    // 常に表示する
                    {
                        ushort usLeft = 0;
                        ushort usRight = 0;
                        ushort usTop = 0;
                        ushort usBottom = 0;
                        // Full image size and preview size. When the file's orientation is
                        // rotated, width and height are swapped so both are measured in the same
                        // display orientation.
                        nint iLandscape_x = (nint)ctmListItem.ImageSize.Width, iLandscape_y = (nint)ctmListItem.ImageSize.Height;
                        nint iPreviewSize_x = (nint)srcImage.Size.Width, iPreviewSize_y = (nint)srcImage.Size.Height;

                        //--- 回転を考慮したサイズへする
                        bool bRotate = BusinessLogic.IsSizeRotate(ctmListItem.imageFileInfoItem.imageFileInfo);
                        //横縦逆で返す
                        if (bRotate)
                        {
                            BusinessLogic.ChangeSizeWH(ref iLandscape_x, ref iLandscape_y);
                            BusinessLogic.ChangeSizeWH(ref iPreviewSize_x, ref iPreviewSize_y);
                        }

                        // 原稿サイズから算出したガイド情報からトリミング位置の取得
                        LanveNorUtility.getCropPosFromAspectRate(
                            (int)iLandscape_x, (int)iLandscape_y,
                            LanveNorUtility.getAspectRateFromCropPos((ushort)iPreviewSize_x, (ushort)iPreviewSize_y,
                                                0, 0),
                            ref usLeft, ref usTop, ref usRight, ref usBottom);

                        // The crop is computed by applying the preview's aspect ratio to the full
                        // image size. Pixel size is the crop's width and height, swapped back for
                        // rotated files so it matches the displayed orientation.
                        if (bRotate == false)
                        {
                            this.pictureBoxMwController.PixelSize = new CGSize((float)(usRight - usLeft),
                            (float)(usBottom - usTop));
                        }
                        else
                        {
                            this.pictureBoxMwController.PixelSize = new CGSize((float)(usBottom - usTop),
                            (float)(usRight - usLeft));
                        }
                    }
                }
                else
                {
                    // Without trimming, the list item's recorded image size is used as the pixel
                    // size.
                    this.pictureBoxMwController.PixelSize = ctmListItem.ImageSize;
                }

                // A null result after loading and rotating counts as no image: the no-image
                // message is shown and zoom stays disabled.
                if (srcImage != null)
                {
                    // The controller receives the image first; the local reference is disposed
                    // right after, and then the zoom controls are enabled.
                    this.pictureBoxMwController.Image = srcImage;
                    srcImage.Dispose();
                    this.setEnabledFrmToolStripBottom(true);
                }
                else
                {
                    this.lblPictBoxErrMsg.StringValue = getStringText("E_STR_MESSAGE_QUICK_NO_IMAGE");
                    this.lblPictBoxErrMsg.Hidden = false;

                    this.setEnabledFrmToolStripBottom(false);
                }
            }
            else
            {
                // Types rejected by checkDispImage show the same no-image message as a failed
                // load.
                this.lblPictBoxErrMsg.StringValue = getStringText("E_STR_MESSAGE_QUICK_NO_IMAGE");
                this.lblPictBoxErrMsg.Hidden = false;

                this.setEnabledFrmToolStripBottom(false);
            }
        }

        /// <summary>
        /// Checks the disp image.
        /// </summary>
        /// <param name="ctmListItem">The CTM list item.</param>
        /// <returns></returns>
        private bool checkDispImage(CtmListViewItem ctmListItem)
        {
            bool bRet = false;

            // JPEG files, and RAW files flagged IsDortanexImage, are always shown. Link files are
            // never shown. Every other type must pass the size estimate below.
            if ((ctmListItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EmFileTypeRAW
                && ctmListItem.imageFileInfoItem.imageFileInfo.IsDortanexImage)
                || ctmListItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EmFileTypeJPEG)
            {
                bRet = true;
            }
            else if (ctmListItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EmFileTypeLinkFile)
            {
            }
            else
            {
                // ImageSizeを確認し、
                // 180,000,000バイトを超える場合は、表示しない
                if (IntPtr.Size == 4)
                {
                    // 32bit
                    Size attImgSize = FileIOUtility.GetImageSize(ctmListItem.imageFileInfoItem.imageFileInfo);
                    // Estimated size is width × height × 3 bytes, doubled when the BPP tag reads
                    // 16. For example, 6000 × 4000 gives 72,000,000, or 144,000,000 at 16 bpp, and
                    // is shown. 8000 × 6000 at 16 bpp gives 288,000,000 and is not. Both
                    // pointer-size branches apply this same limit.
                    int attImgSize2 = attImgSize.Width * attImgSize.Height * 3;
                    ushort attBpp = 0;
                    ctmListItem.imageFileInfoItem.imageFileInfo.getTagValue((EmTagID)EmTRTag.EM_TR_BPP, ref attBpp);
                    if (attBpp == 16)
                    {
                        attImgSize2 *= 2;
                    }

                    if (attImgSize2 <= 180000000)
                    {
                        bRet = true;
                    }
                }
                else
                {
                    // 64Bit
                    Size attImgSize = FileIOUtility.GetImageSize(ctmListItem.imageFileInfoItem.imageFileInfo);
                    int attImgSize2 = attImgSize.Width * attImgSize.Height * 3;
                    ushort attBpp = 0;
                    ctmListItem.imageFileInfoItem.imageFileInfo.getTagValue((EmTagID)EmTRTag.EM_TR_BPP, ref attBpp);
                    if (attBpp == 16)
                    {
                        attImgSize2 *= 2;
                    }

                    if (attImgSize2 <= 180000000)
                    {
                        bRet = true;
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Sets the splitter position of quick check.
        /// </summary>
        private void setSplitterPositionOfQuickCheck()
        {
            // The divider position stays 0 for modes other than horizontal and vertical. The
            // factors are pixel margins, larger when the list button is On.
            System.nfloat positionOfDivider = (System.nfloat)0.0;
            // スプリッターの高さ
            int iSpFactor = 40;

            // スプリッターの幅
            int iSpFactor2 = 35;

            if (this.frmToolStripBottom.Button(LanveNor.Ui.Control.CtmToolStrip.ECommands.BUTTONID_LIST).State == NSCellStateValue.On)
            {
                // スプリッターの高さ
                iSpFactor = 65;

                // スプリッターの幅
                iSpFactor2 = 170;
            }

            // Horizontal divider = splitter height − thumbnail height − height factor. For
            // example, 600 − 110 − 40 = 450. Vertical uses the width with the width factor, such
            // as 900 − 110 − 35 = 755.
            if (splChangeDisp.eDispThumbStatus == LanveNor.Ui.Common.E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
            {
                // 水平方向
                // マックス位置　＝ ビュー全体の高さ(Y) - サムネイルの高さ  -  スプリッターの高さ
                positionOfDivider = splChangeDisp.Frame.Height - this.ctmListView.ThumbnailSize.Height - iSpFactor;
            }
            else if (splChangeDisp.eDispThumbStatus == LanveNor.Ui.Common.E_DISP_THUMB_STATUS.E_DISP_VERTICAL)
            {
                // 垂直方向
                // マックス位置　＝ ビュー全体の横幅(X) - サムネイルの横幅 -  スプリッターの幅
                positionOfDivider = splChangeDisp.Frame.Width - (this.ctmListView.ThumbnailSize.Width) - iSpFactor2 ;
            }

            // The same value is stored as the splitter's limit and applied as the divider
            // position, so the thumbnail pane starts at that extreme.
            splChangeDisp.m_fMaxMinPoint = positionOfDivider;
            splChangeDisp.SetPositionOfDivider(positionOfDivider, 0);
            splChangeDisp.Display();

            // クイックチェックパネルの割り振り位置をmaxにしておく
            if (splChangeDisp.eDispThumbStatus == LanveNor.Ui.Common.E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
            {
                // In horizontal mode the list is then asked to lay out as a single horizontal row
                // that fits the pane just sized.
                this.ctmListView.navigationManager.displayOfOneHorizontalRow();
            }
        }
#endregion ToolBar

        /// <summary>
        /// Gets the string text.
        /// </summary>
        /// <param name="stringText">The string text.</param>
        /// <returns></returns>
        private string getStringText(string stringText)
        {
            // Looks up display text by key. An unknown key yields an empty string rather than
            // null, so labels can be assigned directly.
            LanveNor.Manager.PreferenceManager.StringTxtData strTxt = Utility.GetStringTxt4Control(stringText);
            if (strTxt == null)
            {
                return string.Empty;
            }
            return strTxt.Text;
        }

#endregion method
    }
}
