/*
 * Runs the main window's file commands on the thumbnail list and the folder tree: rating, marking,
 * monochrome conversion, rotation, locking, deletion, new folders, and copy, cut and paste through
 * the pasteboard. The rating, mark, monochrome, rotation and lock commands all work the same way:
 * take SemaphoreTree0, bind three FuncMenuEditDetail methods as the start, next and end delegates
 * of a ProgressStatusDialogNormal, await it as a modal window under this.Window, refresh the views
 * and release the semaphore. Paste and delete first ask through warning dialogs whose checkbox
 * writes "0" to preferences, and later runs read those preferences to skip the dialogs. CopyFunc
 * stores the mode and a folder's tree parent in fields that PasteFunc reads and then clears.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using System.Linq;
using CoreFoundation;
using CoreGraphics;
using Foundation;
using UIKit;
using ObjCRuntime;

using Microsoft.Maui.Controls;


using Microsoft.Maui.Controls.Xaml;

using LanveNor.Manager.PreferenceManager;
using LanveNor.Common;

using LanveNor.Main.MainProcess;
using LanveNor.Main.Rendering;
using LanveNor.Main.functional;

using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Stamp;
using LanveNor.Ui.Dialog;
using LanveNor.Ui.View;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Forms
{
    public partial class MainWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
    {
        #region レート評価付与
        /// <summary>
        /// Applies the rating in _rate to the selected items. It sets FuncMenuEditDetail.rate and
        /// then runs the same Mark start, next and end delegates as markFileFunc, so the rate field
        /// is what sets the two commands apart. After the progress dialog closes, it turns off the
        /// list's rating overlay and redraws the list.
        /// </summary>
        public async Task RateLabelFileFunc(int _rate)
        {
            // The semaphore is held for the whole command, including the selection count. Each
            // return path releases it, so acquires and releases stay balanced.
            await SemaphoreTree0.WaitAsync();

            // An empty selection ends the command before any dialog is built, so no progress
            // dialog is shown for zero items.
            int count = ctmListView.SelectedItems.Count;
            if (count <= 0) {
                SemaphoreTree0.Release();
                return;
            }

            FuncMenuEditDetail funcMenuEditDetail = new FuncMenuEditDetail(ctmListView);

            funcMenuEditDetail.rate = _rate;              // レート数値のセット

            // All three delegates are bound to this one FuncMenuEditDetail instance, so the start,
            // next and end calls of a run act on the same object, including the rate set above.
            ProgressStatusDialogNormal.DelegateThreadFuncStart DFuncStart     = new ProgressStatusDialogNormal.DelegateThreadFuncStart     (funcMenuEditDetail.MarkDelegateThreadFuncStart);
            ProgressStatusDialogNormal.DelegatThreadFuncNext   DFuncNext      = new ProgressStatusDialogNormal.DelegatThreadFuncNext       (funcMenuEditDetail.MarkDelegatThreadFuncNext );
            ProgressStatusDialogNormal.DelegateThreadFuncEnd   DFuncEnd       = new ProgressStatusDialogNormal.DelegateThreadFuncEnd       (funcMenuEditDetail.MarkDelegateThreadFuncEnd);

            // The count passed to the dialog is the size of the selection. The using block
            // disposes the dialog after the modal run finishes and its result fields have been
            // read.
            using (ProgressStatusDialogNormal dialog = new ProgressStatusDialogNormal(count, DFuncStart, DFuncNext, DFuncEnd))
            {
                dialog.Finish += new System.EventHandler(this.HandleFinishProgressDialog);
                CtmModalWnd ctmModalWnd = new CtmModalWnd(dialog);
                ctmModalWnd.ParentWnd = this.Window;
                // Execution continues here only after the awaited modal run completes, so
                // ResultCount and retCode are read after the run.
                await ctmModalWnd.RunModal();
                dialog.Finish -= new System.EventHandler(this.HandleFinishProgressDialog);

                int    processedCount = dialog.ResultCount;
                int    retCode        = dialog.retCode;
            }

            // The rating overlay is turned off and the list redrawn whatever the run returned,
            // because retCode is not examined in this method.
            ctmListView.showingRateLabel = false; //レート表示解除
            ctmListView.Refresh();

            // The release comes after the redraw, so a command waiting on SemaphoreTree0 starts
            // only after the list has been refreshed.
            SemaphoreTree0.Release();
        }
        #endregion

        #region マーク付与
        /// <summary>
        /// Marks the selected items through FuncMenuEditDetail's Mark delegates. Unlike the rating
        /// command, it leaves rate at whatever the FuncMenuEditDetail constructor sets, and it does
        /// not refresh the list after the dialog.
        /// </summary>
        public async Task markFileFunc()
        {
            await SemaphoreTree0.WaitAsync();

            int count = ctmListView.SelectedItems.Count;
            if (count <= 0) {
                SemaphoreTree0.Release();
                return;
            }

            FuncMenuEditDetail funcMenuEditDetail = new FuncMenuEditDetail(ctmListView);

            ProgressStatusDialogNormal.DelegateThreadFuncStart DFuncStart     = new ProgressStatusDialogNormal.DelegateThreadFuncStart     (funcMenuEditDetail.MarkDelegateThreadFuncStart);
            ProgressStatusDialogNormal.DelegatThreadFuncNext   DFuncNext      = new ProgressStatusDialogNormal.DelegatThreadFuncNext       (funcMenuEditDetail.MarkDelegatThreadFuncNext );
            ProgressStatusDialogNormal.DelegateThreadFuncEnd   DFuncEnd       = new ProgressStatusDialogNormal.DelegateThreadFuncEnd       (funcMenuEditDetail.MarkDelegateThreadFuncEnd);

            using (ProgressStatusDialogNormal dialog = new ProgressStatusDialogNormal(count, DFuncStart, DFuncNext, DFuncEnd))
            {
                dialog.Finish += new System.EventHandler(this.HandleFinishProgressDialog);
                CtmModalWnd ctmModalWnd = new CtmModalWnd(dialog);
                ctmModalWnd.ParentWnd = this.Window;
                await ctmModalWnd.RunModal();
                dialog.Finish -= new System.EventHandler(this.HandleFinishProgressDialog);

                int    processedCount = dialog.ResultCount;
                int    retCode        = dialog.retCode;
            }
            SemaphoreTree0.Release();
        }
        #endregion            

        #region モノクロに変換
        /// <summary>
        /// Converts the selected items to monochrome through the Mono delegates. The steps match
        /// markFileFunc, with no list refresh after the dialog.
        /// </summary>
        public async Task monoFileFunc()
        {
            await SemaphoreTree0.WaitAsync();

            int count = ctmListView.SelectedItems.Count;
            if (count <= 0) {
                SemaphoreTree0.Release();
                return;
            }

            FuncMenuEditDetail funcMenuEditDetail = new FuncMenuEditDetail(ctmListView);

            ProgressStatusDialogNormal.DelegateThreadFuncStart DFuncStart     = new ProgressStatusDialogNormal.DelegateThreadFuncStart     (funcMenuEditDetail.MonoDelegateThreadFuncStart);
            ProgressStatusDialogNormal.DelegatThreadFuncNext   DFuncNext      = new ProgressStatusDialogNormal.DelegatThreadFuncNext       (funcMenuEditDetail.MonoDelegatThreadFuncNext );
            ProgressStatusDialogNormal.DelegateThreadFuncEnd   DFuncEnd       = new ProgressStatusDialogNormal.DelegateThreadFuncEnd       (funcMenuEditDetail.MonoDelegateThreadFuncEnd);

            using (ProgressStatusDialogNormal dialog = new ProgressStatusDialogNormal(count, DFuncStart, DFuncNext, DFuncEnd))
            {
                dialog.Finish += new System.EventHandler(this.HandleFinishProgressDialog);
                CtmModalWnd ctmModalWnd = new CtmModalWnd(dialog);
                ctmModalWnd.ParentWnd = this.Window;
                await ctmModalWnd.RunModal();
                dialog.Finish -= new System.EventHandler(this.HandleFinishProgressDialog);

                int    processedCount = dialog.ResultCount;
                int    retCode        = dialog.retCode;
            }
            SemaphoreTree0.Release();
        }
        #endregion

        #region 右90°回転
        /// <summary>
        /// Rotates the selected items 90° to the right. After the run, the list is redrawn only if
        /// ResultCount is positive, and the photo info panel is updated only when retCode is 0.
        /// When the display status is anything other than none, the viewer image is reloaded as
        /// well.
        /// </summary>
        public async Task rightRotateFileFunc()
        {
            LanveNorUtility.Log("<start>", false);
            await SemaphoreTree0.WaitAsync();

            int count = ctmListView.SelectedItems.Count;
            if (count <= 0) { 
                SemaphoreTree0.Release();

                return; 
            }

            FuncMenuEditDetail funcMenuEditDetail = new FuncMenuEditDetail(ctmListView);

            // The start and end delegates are shared with left rotation; only the next delegate
            // fixes the direction.
            ProgressStatusDialogNormal.DelegateThreadFuncStart DFuncStart     = new ProgressStatusDialogNormal.DelegateThreadFuncStart     (funcMenuEditDetail.RotateDelegateThreadFuncStart);
            ProgressStatusDialogNormal.DelegatThreadFuncNext   DFuncNext      = new ProgressStatusDialogNormal.DelegatThreadFuncNext       (funcMenuEditDetail.RotateRightDelegatThreadFuncNext );
            ProgressStatusDialogNormal.DelegateThreadFuncEnd   DFuncEnd       = new ProgressStatusDialogNormal.DelegateThreadFuncEnd       (funcMenuEditDetail.RotateDelegateThreadFuncEnd);

            using (ProgressStatusDialogNormal dialog = new ProgressStatusDialogNormal(count, DFuncStart, DFuncNext, DFuncEnd))
            {
                dialog.Finish += new System.EventHandler(this.HandleFinishProgressDialog);
                CtmModalWnd ctmModalWnd = new CtmModalWnd(dialog);
                ctmModalWnd.ParentWnd = this.Window;
                await ctmModalWnd.RunModal();
                dialog.Finish -= new System.EventHandler(this.HandleFinishProgressDialog);

                int procCount = dialog.ResultCount;

                // A ResultCount of 0 skips the redraw, while any positive count, even 1 out of 10
                // selected, triggers it.
                if(procCount > 0)
                {
                    ctmListView.Refresh();
                }

                // retCode 0 is the only value that updates the photo info panel through the
                // application delegate. Any other code leaves the panel as it was.
                if(dialog.retCode == 0)
                {
                    (UIKit.UIApplication.SharedApplication.Delegate as AppDelegate).UpdatePhotoInfoPanel(false);
                }
            }
            // In this overload the semaphore is released before the viewer reload, so the reload
            // below runs without holding SemaphoreTree0.
            SemaphoreTree0.Release();

            // ビューアを更新
            if (m_eDispStatus != E_DISP_THUMB_STATUS.none)
            {
                // When subPictureBoxUpdateDirection is true, both picture boxes'
                // isSelectedPictureBox flags are inverted before initImage and inverted again
                // after it. initImage therefore runs with the two selections swapped, and the
                // original selection is restored afterwards. Removing only one of the two flips
                // would leave the selection swapped.
                if(ctmListView.subPictureBoxUpdateDirection == true)
                {
                    pictureBoxMw.isSelectedPictureBox    = !pictureBoxMw.isSelectedPictureBox;
                    pictureBoxSubMw.isSelectedPictureBox = !pictureBoxSubMw.isSelectedPictureBox;
                }
                initImage();
                if(ctmListView.subPictureBoxUpdateDirection == true)
                {
                    pictureBoxMw.isSelectedPictureBox    = !pictureBoxMw.isSelectedPictureBox;
                    pictureBoxSubMw.isSelectedPictureBox = !pictureBoxSubMw.isSelectedPictureBox;
                }
            }

            LanveNorUtility.Log("<end>", false);
        }

        /// <summary>
        /// Rotates the single file shown in the sending window. sender must be an X3IEditWindow, or
        /// the cast throws. Its item's FileName goes to FuncMenuEditDetail, so the run covers just
        /// that file with a count of 1. No empty-selection check is needed here, and the viewer is
        /// not reloaded.
        /// </summary>
        public async Task rightRotateFileFunc(object sender)
        {
            await SemaphoreTree0.WaitAsync();

            string fileName = ((X3IEditWindow)sender).Item.FileName;
            int    count    = 1;

            FuncMenuEditDetail funcMenuEditDetail;

            funcMenuEditDetail = new FuncMenuEditDetail(ctmListView, fileName);

            ProgressStatusDialogNormal.DelegateThreadFuncStart DFuncStart     = new ProgressStatusDialogNormal.DelegateThreadFuncStart     (funcMenuEditDetail.RotateDelegateThreadFuncStart);
            ProgressStatusDialogNormal.DelegatThreadFuncNext   DFuncNext      = new ProgressStatusDialogNormal.DelegatThreadFuncNext       (funcMenuEditDetail.RotateRightDelegatThreadFuncNext );
            ProgressStatusDialogNormal.DelegateThreadFuncEnd   DFuncEnd       = new ProgressStatusDialogNormal.DelegateThreadFuncEnd       (funcMenuEditDetail.RotateDelegateThreadFuncEnd);

            using (ProgressStatusDialogNormal dialog = new ProgressStatusDialogNormal(count, DFuncStart, DFuncNext, DFuncEnd))
            {
                dialog.Finish += new System.EventHandler(this.HandleFinishProgressDialog);
                CtmModalWnd ctmModalWnd = new CtmModalWnd(dialog);
                ctmModalWnd.ParentWnd = this.Window;
                await ctmModalWnd.RunModal();
                dialog.Finish -= new System.EventHandler(this.HandleFinishProgressDialog);

                int procCount = dialog.ResultCount;

                if(procCount > 0)
                {
                    ctmListView.Refresh();
                }

                if(dialog.retCode == 0)
                {
                    (UIKit.UIApplication.SharedApplication.Delegate as AppDelegate).UpdatePhotoInfoPanel(false);
                }
            }
            SemaphoreTree0.Release();
        }
        #endregion

        #region 左90°回転
        /// <summary>
        /// Left counterpart of rightRotateFileFunc. It differs in the next delegate, and it
        /// releases SemaphoreTree0 only after the viewer reload, so the reload runs while the
        /// semaphore is still held.
        /// </summary>
        public async Task leftRotateFileFunc()
        {
            LanveNorUtility.Log("<start>", false);
            await SemaphoreTree0.WaitAsync();

            int count = ctmListView.SelectedItems.Count;
            if (count <= 0) { 
                SemaphoreTree0.Release();
                return; 
            }

            FuncMenuEditDetail funcMenuEditDetail = new FuncMenuEditDetail(ctmListView);

            ProgressStatusDialogNormal.DelegateThreadFuncStart DFuncStart     = new ProgressStatusDialogNormal.DelegateThreadFuncStart     (funcMenuEditDetail.RotateDelegateThreadFuncStart);
            ProgressStatusDialogNormal.DelegatThreadFuncNext   DFuncNext      = new ProgressStatusDialogNormal.DelegatThreadFuncNext       (funcMenuEditDetail.RotateLeftDelegatThreadFuncNext );
            ProgressStatusDialogNormal.DelegateThreadFuncEnd   DFuncEnd       = new ProgressStatusDialogNormal.DelegateThreadFuncEnd       (funcMenuEditDetail.RotateDelegateThreadFuncEnd);

            using (ProgressStatusDialogNormal dialog = new ProgressStatusDialogNormal(count, DFuncStart, DFuncNext, DFuncEnd))
            {
                dialog.Finish += new System.EventHandler(this.HandleFinishProgressDialog);
                CtmModalWnd ctmModalWnd = new CtmModalWnd(dialog);
                ctmModalWnd.ParentWnd = this.Window;
                await ctmModalWnd.RunModal();
                dialog.Finish -= new System.EventHandler(this.HandleFinishProgressDialog);

                int procCount = dialog.ResultCount;

                if(procCount > 0)
                {
                    ctmListView.Refresh();
                }

                if(dialog.retCode == 0)
                {
                    (UIKit.UIApplication.SharedApplication.Delegate as AppDelegate).UpdatePhotoInfoPanel(false);
                }
            }

            // ビューアを更新
            if (m_eDispStatus != E_DISP_THUMB_STATUS.none)
            {
                if(ctmListView.subPictureBoxUpdateDirection == true)
                {
                    pictureBoxMw.isSelectedPictureBox    = !pictureBoxMw.isSelectedPictureBox;
                    pictureBoxSubMw.isSelectedPictureBox = !pictureBoxSubMw.isSelectedPictureBox;
                }
                initImage();
                if(ctmListView.subPictureBoxUpdateDirection == true)
                {
                    pictureBoxMw.isSelectedPictureBox    = !pictureBoxMw.isSelectedPictureBox;
                    pictureBoxSubMw.isSelectedPictureBox = !pictureBoxSubMw.isSelectedPictureBox;
                }
            }

            SemaphoreTree0.Release();
            LanveNorUtility.Log("<end>", false);
        }

        /// <summary>
        /// Left counterpart of the sender overload: it rotates the one file named by the
        /// X3IEditWindow's item, with a count of 1.
        /// </summary>
        public async Task leftRotateFileFunc(object sender)
        {
            await SemaphoreTree0.WaitAsync();

            string fileName = ((X3IEditWindow)sender).Item.FileName;
            int    count    = 1;

            FuncMenuEditDetail funcMenuEditDetail;

            funcMenuEditDetail = new FuncMenuEditDetail(ctmListView, fileName);

            ProgressStatusDialogNormal.DelegateThreadFuncStart DFuncStart     = new ProgressStatusDialogNormal.DelegateThreadFuncStart     (funcMenuEditDetail.RotateDelegateThreadFuncStart);
            ProgressStatusDialogNormal.DelegatThreadFuncNext   DFuncNext      = new ProgressStatusDialogNormal.DelegatThreadFuncNext       (funcMenuEditDetail.RotateLeftDelegatThreadFuncNext );
            ProgressStatusDialogNormal.DelegateThreadFuncEnd   DFuncEnd       = new ProgressStatusDialogNormal.DelegateThreadFuncEnd       (funcMenuEditDetail.RotateDelegateThreadFuncEnd);

            using (ProgressStatusDialogNormal dialog = new ProgressStatusDialogNormal(count, DFuncStart, DFuncNext, DFuncEnd))
            {
                dialog.Finish += new System.EventHandler(this.HandleFinishProgressDialog);
                CtmModalWnd ctmModalWnd = new CtmModalWnd(dialog);
                ctmModalWnd.ParentWnd = this.Window;
                await ctmModalWnd.RunModal();
                dialog.Finish -= new System.EventHandler(this.HandleFinishProgressDialog);

                int procCount = dialog.ResultCount;

                if(procCount > 0)
                {
                    ctmListView.Refresh();
                }

                if(dialog.retCode == 0)
                {
                    (UIKit.UIApplication.SharedApplication.Delegate as AppDelegate).UpdatePhotoInfoPanel(false);
                }
            }
            SemaphoreTree0.Release();
        }
        #endregion
        #region

        /// <summary>
        /// Has an empty body. Each command attaches it to its progress dialog's Finish event for
        /// the length of the modal run and detaches it afterwards, so raising Finish does no extra
        /// work here.
        /// </summary>
        void HandleFinishProgressDialog (object sender, System.EventArgs e)
        {
        }
        #endregion

        #region ロック付与
        /// <summary>
        /// Locks the selected items through the Lock delegates. There is no early return for an
        /// empty selection, so the dialog is built with whatever count the selection has, including
        /// 0.
        /// </summary>
        public async Task lockFileFunc()
        {
            await SemaphoreTree0.WaitAsync();

            int count = ctmListView.SelectedItems.Count;

            FuncMenuEditDetail funcMenuEditDetail = new FuncMenuEditDetail(ctmListView);

            ProgressStatusDialogNormal.DelegateThreadFuncStart DFuncStart     = new ProgressStatusDialogNormal.DelegateThreadFuncStart     (funcMenuEditDetail.LockDelegateThreadFuncStart);
            ProgressStatusDialogNormal.DelegatThreadFuncNext   DFuncNext      = new ProgressStatusDialogNormal.DelegatThreadFuncNext       (funcMenuEditDetail.LockDelegatThreadFuncNext );
            ProgressStatusDialogNormal.DelegateThreadFuncEnd   DFuncEnd       = new ProgressStatusDialogNormal.DelegateThreadFuncEnd       (funcMenuEditDetail.LockDelegateThreadFuncEnd);

            using (ProgressStatusDialogNormal dialog = new ProgressStatusDialogNormal(count, DFuncStart, DFuncNext, DFuncEnd))
            {
                dialog.Finish += new System.EventHandler(this.HandleFinishProgressDialog);
                CtmModalWnd ctmModalWnd = new CtmModalWnd(dialog);
                ctmModalWnd.ParentWnd = this.Window;
                await ctmModalWnd.RunModal();
                dialog.Finish -= new System.EventHandler(this.HandleFinishProgressDialog);

                int   processedCount = dialog.ResultCount;
                int   retCode        = dialog.retCode;

                dialog.Finish        -= new System.EventHandler(this.HandleFinishProgressDialog);
            }

            SemaphoreTree0.Release();

            // Runs after the release, so the top toolbar re-evaluates its enabled states against
            // this window without holding SemaphoreTree0.
            frmToolStripTop.UpdateEnabled(this);
        }
        #endregion

        #region ファイルペースト
        /// <summary>
        /// Pastes the listed source files into dstPath in two passes. The first pass checks each
        /// destination name against existing files and asks about overwrites. The second passes the
        /// list, the last dialog result and the warning flags to FuncMenuEditDetail's Paste
        /// delegates under one progress dialog. The method does not take SemaphoreTree0 itself;
        /// PasteFunc holds it around the call. Any exception is shown in an error dialog and is not
        /// rethrown.
        /// </summary>
        public async Task pasteFileFunc(List<string> srcFileNameList, string dstPath, enumCopyCutType eCopyCutType)
        {
            string sMessage = "";
            DialogResult result = DialogResult.Cancel;
            string m_sDuplicationSaveFileMultiple = "";  // ダイアログボックスへの入力された名前の事前通知用の文字列型（複数対象決
            bool m_bMessageBoxDialogWarningMultipleDisplay = true; // 「以降表示しない」がチェックされた場合、false 。以降ダイアログ表示しない。

            // A value of "0" suppresses the overwrite dialogs below. The multi-file branch also
            // sets the local copy to "0" when the checkbox is ticked, so the rest of the loop and
            // the Paste delegates see the change at once.
            string stOverWrite = PreferenceManager.getSPhotoproXMLFileStringValue("Warning/FileOverWriteAlert");

            try
            {
                for (int i = 0; i < srcFileNameList.Count; i++)
                {
                    string srcFileName = srcFileNameList[i];

                    // The destination is built from dstPath, "/" and the source's file name; for
                    // example, pasting "/a/p.jpg" into "/b" checks "/b/p.jpg". If nothing exists
                    // there, sMessage is cleared and result set to OK, so an empty sMessage means
                    // no conflict for this file.
                    sMessage = dstPath + "/" + Path.GetFileName(srcFileNameList[i]);
                    if (File.Exists(sMessage) == false)
                    {
                        sMessage = "";
                        result = DialogResult.OK;
                    }

                    // single file
                    if (srcFileNameList.Count == 1)
                    {
                        // With one source file, a conflict shows the single-file warning unless
                        // the overwrite preference is "0". Answering No returns before anything is
                        // copied. Any other answer falls through, and result is kept for the Paste
                        // delegates.
                        if (sMessage != "" && stOverWrite != "0")
                        {
                            // ダイアログ表示
                            MessageBoxDialogWarningSingular dialog = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_OVERWRITE_MSG1", sMessage);
                            result = dialog.RunModal();
                            // Ticking the checkbox writes "0" to both the overwrite warning and
                            // Preference/AllWarning, so later pastes read stOverWrite as "0" and
                            // skip this dialog.
                            if (dialog.IsChecked == true)
                            {
                                PreferenceManager.setSPhotoproXMLFileValue("Warning/FileOverWriteAlert", "0", true);
                                PreferenceManager.setSPhotoproXMLFileValue("Preference/AllWarning"     , "0", true);
                            }

                            if (result == DialogResult.No)
                            {
                                // キャンセルと同じ処理
                                return; //キャンセルで抜ける
                            }
                        }
                    }
                    // multiple files
                    else
                    {

                        //複数警告でダイアログを一つ一つ表示する
                        if (m_bMessageBoxDialogWarningMultipleDisplay == true)
                        {
                            // srcFileName_ starts as the conflicting destination path, or as empty
                            // when there is no conflict. An empty value skips the dialog for this
                            // file.
                            string srcFileName_ = sMessage;  //すでに同じ名前が存在する場合はその名前を、しない場合は空文字が入る

                            // A non-empty m_sDuplicationSaveFileMultiple replaces the name shown
                            // for the first file. On later files, a value equal to the current
                            // conflict path clears both strings, so no dialog is shown for that
                            // file.
                            if (m_sDuplicationSaveFileMultiple != "" && i == 0)  //親フォルダ名を含まない名前の場合のみ、保存ファイルの入力項目を初期化しない
                            {
                                srcFileName_ = m_sDuplicationSaveFileMultiple;
                            }
                            if (m_sDuplicationSaveFileMultiple == sMessage && i > 0)  //入力されたファイル名と重複している場合、次の処理入力できる様はじめの位置にする
                            {
                                m_sDuplicationSaveFileMultiple = "";
                                srcFileName_ = m_sDuplicationSaveFileMultiple;
                            }


                            if (srcFileName_ != "")
                            {
                                // With the overwrite preference off, no dialog is shown for this
                                // file or any later one. The display flag drops to false and the
                                // loop moves on without changing result.
                                if (stOverWrite == "0")
                                {
                                    m_bMessageBoxDialogWarningMultipleDisplay = false;
                                    continue;
                                }
                                MessageBoxDialogWarningMultiple dialog = new MessageBoxDialogWarningMultiple("E_STR_MSGDLG_OVERWRITE_MSG1", srcFileName_);
                                result = dialog.RunModal();

                                if (dialog.IsChecked == true)
                                {
                                    PreferenceManager.setSPhotoproXMLFileValue("Warning/FileOverWriteAlert", "0", true);
                                    stOverWrite = "0";
                                    PreferenceManager.setSPhotoproXMLFileValue("Preference/AllWarning"     , "0", true);
                                }

                                // Cancel leaves the method before the progress dialog is built, so
                                // the Paste delegates never run.
                                if (result == DialogResult.Cancel)
                                {
                                    return; //キャンセルで処理から抜ける
                                }
                                // No stays No only when the dialog showed the conflict path
                                // itself. If it showed a different name, result becomes OK.
                                if (result == DialogResult.No)
                                {
                                    if (srcFileName_ != sMessage)
                                    {
                                        result = DialogResult.OK;
                                    }
                                }

                                // All turns off the dialog for the remaining files. Example: with
                                // three files, where the first two conflict and the third does
                                // not, choosing All on the first keeps All for the second, and the
                                // third resets result to OK, which is the value passed on.
                                if (result == DialogResult.All)
                                {
                                    m_bMessageBoxDialogWarningMultipleDisplay = false;
                                }
                            }
                        }
                    }
                }

                // One progress dialog covers the whole list, sized by srcFileNameList.Count.
                FuncMenuEditDetail funcMenuEditDetail = new FuncMenuEditDetail(ctmListView);

                ProgressStatusDialogNormal.DelegateThreadFuncStart DFuncStart     = new ProgressStatusDialogNormal.DelegateThreadFuncStart     (funcMenuEditDetail.PasteDelegateThreadFuncStart);
                ProgressStatusDialogNormal.DelegatThreadFuncNext   DFuncNext      = new ProgressStatusDialogNormal.DelegatThreadFuncNext       (funcMenuEditDetail.PasteDelegatThreadFuncNext );
                ProgressStatusDialogNormal.DelegateThreadFuncEnd   DFuncEnd       = new ProgressStatusDialogNormal.DelegateThreadFuncEnd       (funcMenuEditDetail.PasteDelegateThreadFuncEnd);

                // These fields carry the outcome of the prompting pass into FuncMenuEditDetail
                // before the dialog starts, because the Paste delegates run only during the modal
                // run. This includes the result of the last file examined.
                funcMenuEditDetail.files = srcFileNameList;
                funcMenuEditDetail.stOverWrite = stOverWrite;
                funcMenuEditDetail.m_bMessageBoxDialogWarningMultipleDisplay = m_bMessageBoxDialogWarningMultipleDisplay;
                funcMenuEditDetail.dstPath = dstPath;
                funcMenuEditDetail.m_dialogResult = result;
                funcMenuEditDetail.m_sDuplicationSaveFileMultiple = m_sDuplicationSaveFileMultiple;
                funcMenuEditDetail.eCopyCutType = eCopyCutType;

                using (ProgressStatusDialogNormal dialog = new ProgressStatusDialogNormal(srcFileNameList.Count, DFuncStart, DFuncNext, DFuncEnd))
                {
                    dialog.Finish += new System.EventHandler(this.HandleFinishProgressDialog);
                    CtmModalWnd ctmModalWnd = new CtmModalWnd(dialog);
                    ctmModalWnd.ParentWnd = this.Window;
                    await ctmModalWnd.RunModal();
                    dialog.Finish -= new System.EventHandler(this.HandleFinishProgressDialog);

                    int    processedCount = dialog.ResultCount;
                    int    retCode        = dialog.retCode;

                }
                // bRefreshListView is read after the dialog closes. When the Paste delegates have
                // set it, the thumbnail cache is rebuilt.
                if (funcMenuEditDetail.bRefreshListView == true)
                {
                    ctmListView.thumbnailCacheRebuildForce();
                }
            }
            catch (Exception e)
            {
                // Exceptions from either pass, including the dialogs, land here. The message is
                // shown in a modal error dialog and the method returns normally, so callers such
                // as PasteFunc go on with their refresh and cleanup.
                MessageBoxDialogOK dialog = new MessageBoxDialogOK(
                    "E_STR_MSGDLG_ERROR",
                    e.Message,
                    null, true);

                dialog.RunModal();
                dialog.Dispose();
            }
        }
        #endregion

        #region 削除機能
        //現在選択中のすべてのアイテムを削除
        public async Task<bool> deleteFileFunc()
        {
            // A null file name sends the overload below down its current-selection path.
            return await deleteFileFunc(null);
        }

        //指定されたアイテムを削除
        public async Task<bool> deleteFileFunc(string strFileName)
        {
            // Returns true right away when every selected item is locked. It returns true when the
            // delete run reports retCode 0, and false when the user declines or the run fails.
            bool ret = false;

            DialogResult result = DialogResult.OK;

            // strFileName が null にすれば現在のフォーカスであり、で、Lock がかかっている場合は初期設定を Lock のメッセージボックスから
            bool isDirectory = true;

            if(strFileName == null)
            {
                // The counter is incremented once per locked item. When it equals the selection
                // size, the method returns true without any dialog; this includes an empty
                // selection, where both are 0.
                int countUnLock = 0;
                foreach(CtmListViewItem item in ctmListView.SelectedItems)
                {
                    if(item.Lock)
                    {
                        countUnLock++;
                    }
                }
                if(countUnLock == ctmListView.SelectedItems.Count)
                {
                    return true; // すべて Lock がかかっていたら何も処理しない
                }
            }

            // stDelFileLockAry is read only when some selected item is locked. blockDel records
            // that case, so the lock-specific message and preference are used.
            string stDelFileAry = PreferenceManager.getSPhotoproXMLFileStringValue("Warning/FileDeleteAlert");
            bool blockDel = false;
            string stDelFileLockAry = null;
            string msg = "E_STR_THUMB_MESSAGE_SELDEL";

            string dirName = Path.GetDirectoryName(strFileName);

            if(strFileName == null)
            {
                if(checkLockFiles() == true)
                {
                    msg = "E_STR_THUMB_MESSAGE_UNLOCKDEL";
                    stDelFileLockAry = PreferenceManager.getSPhotoproXMLFileStringValue("Warning/FileDeleteAlertWithLock");
                    blockDel = true;
                }
            }

            // The dialog is skipped when the preference matching the case is "0": the plain delete
            // preference when nothing is locked, the with-lock preference when something is. For a
            // named file, blockDel stays false, so only the plain preference counts. isDirectory
            // serves here as the show-dialog flag.
            if ((stDelFileAry == "0" && blockDel == false) 
                ||
                (stDelFileLockAry == "0" && blockDel != false))
            {
                isDirectory = false;
            }

            if (isDirectory == true)
            {
                MessageBoxDialogWarningSingular dialog = new MessageBoxDialogWarningSingular(
                    "E_STR_MSGDLG_WARNING",
                    msg);
                result = dialog.RunModal();

                // The checkbox writes "0" to the preference for the case just shown and to
                // Preference/AllWarning, so the next delete in the same case skips the dialog.
                if (dialog.IsChecked == true)
                {
                    if(blockDel == true)
                    {
                        PreferenceManager.setSPhotoproXMLFileValue("Warning/FileDeleteAlertWithLock" , "0", true);
                    }
                    else
                    {
                        PreferenceManager.setSPhotoproXMLFileValue("Warning/FileDeleteAlert" , "0", true);
                    }

                    PreferenceManager.setSPhotoproXMLFileValue("Preference/AllWarning", "0", true);
                }
            }

            // When no dialog was shown, result is still the initial OK, so a suppressed warning
            // goes straight to deletion. Any answer other than OK returns false before file
            // watching is paused.
            if (result != DialogResult.OK)
            {
                return ret;
            }

            AppDelegate ad = (UIKit.UIApplication.SharedApplication.Delegate as AppDelegate);
            // File watching is paused before the semaphore is taken. It is resumed only after the
            // delete run, the trash review and the release.
            ad.PauseFileWatch = true;

            string errorString = "";

            await SemaphoreTree0.WaitAsync();

            List<string> listSelected = new List<string>();
            // For the current selection, locked items are left out. For an item whose directory
            // isCinemaDNGFolder reports true, the directory path is handed to the delete run
            // instead of the file path.
            if (strFileName == null) {
                MainProcess mainProcess = MainProcess.getInstance();
                foreach(CtmListViewItem item in ctmListView.SelectedItems)
                {
                    if(item.Lock == false)
                    {
                        if (mainProcess.isCinemaDNGFolder(Path.GetDirectoryName(item.FileName)) == true)
                        {
                            listSelected.Add(Path.GetDirectoryName(item.FileName));
                        }
                        else
                        {
                            listSelected.Add(item.FileName);
                        }
                    }
                }
                mainProcess = null;
            }
            else
            {
                listSelected.Add(strFileName);
            }

            List<string> deletedFiles = new List<string>();

            FuncMenuEditDetail funcMenuEditDetail = new FuncMenuEditDetail(ctmListView);
            ProgressStatusDialogNormal.DelegateThreadFuncStart DFuncStart = new ProgressStatusDialogNormal.DelegateThreadFuncStart(funcMenuEditDetail.DeleteDelegateThreadFuncStart);
            ProgressStatusDialogNormal.DelegatThreadFuncNext   DFuncNext  = new ProgressStatusDialogNormal.DelegatThreadFuncNext  (funcMenuEditDetail.DeleteDelegatThreadFuncNext );
            ProgressStatusDialogNormal.DelegateThreadFuncEnd   DFuncEnd   = new ProgressStatusDialogNormal.DelegateThreadFuncEnd  (funcMenuEditDetail.DeleteDelegateThreadFuncEnd);

            funcMenuEditDetail.files = listSelected;

            // The dialog is created with a count of 1 and StartCompletePercentage set to 40. The
            // Delete delegates receive every path through the files field set above.
            using (ProgressStatusDialogNormal dialog = new ProgressStatusDialogNormal(1, DFuncStart, DFuncNext, DFuncEnd))
            {
                dialog.Finish += new System.EventHandler(this.HandleFinishProgressDialog);
                dialog.StartCompletePercentage = 40;
                CtmModalWnd ctmModalWnd = new CtmModalWnd(dialog);
                ctmModalWnd.ParentWnd = this.Window;
                await ctmModalWnd.RunModal();
                dialog.Finish -= new System.EventHandler(this.HandleFinishProgressDialog);

                int    processedCount = dialog.ResultCount;

                // On retCode 0, the deleted paths are taken from FuncMenuEditDetail. Otherwise its
                // error string is kept for display after the release, and deletedFiles stays the
                // empty list created above.
                if (dialog.retCode == 0)
                {
                    deletedFiles = funcMenuEditDetail.deletedFiles;
                    ret = true;
                }
                else
                {
                    errorString = funcMenuEditDetail.errorString;
                }

                dialog.Finish -= new System.EventHandler(this.HandleFinishProgressDialog);
            }

            // ReviewAllFiles2Trash is called on both outcomes; after a failed run it receives the
            // empty list.
            ad.ReviewAllFiles2Trash(deletedFiles);

            SemaphoreTree0.Release();

            ad.PauseFileWatch = false;

            // The error sheet is shown only after the semaphore is released and file watching
            // resumed, so waiting on that dialog holds neither of them.
            if (errorString.Length != 0)
            {
                MessageBoxDialogOK dialog = new MessageBoxDialogOK(
                    "E_STR_MSGDLG_ERROR",
                    errorString
                        , null, true);
                dialog.RunSheetModal (this.Window);
                dialog.Dispose();
            }

            return ret;
        }


        /// <summary>
        /// Returns true if any selected item is locked, and false when none is or the selection is
        /// empty. The loop visits every item even after a match.
        /// </summary>
        public bool checkLockFiles()
        {
            bool ret = false;
            foreach (CtmListViewItem item in ctmListView.SelectedItems)
            {
                if (item.Lock)
                {
                    ret = true;
                }
            }

            return ret;

        }
        #endregion

        #region 新規フォルダ作成機能
        /// <summary>
        /// Creates a new folder under the folder selected in the tree. The error title falls back
        /// to a built-in English sentence when the localized string is missing or empty. With no
        /// selection the method returns silently. Otherwise it creates the folder named by
        /// makeNewFolderName and reloads the selected node, or shows the error dialog when that
        /// name is empty.
        /// </summary>
        private async void makeNewFolderFunc()
        {
            StringTxtData ttle0 = Utility.GetStringTxt4Control("E_STR_MSGDLG_ERR_SYSTEM_ERR");

            string ttl = "A system error has occurred. Please restart the computer.";
            
            if ((ttle0 != null) && (ttle0.Text != null) && (ttle0.Text != ""))
            {
                ttl = ttle0.Text;
            }

            string sDirPath = GetSelectedFolderPath();
            if (string.IsNullOrEmpty(sDirPath))
            {
                return;
            }

            try
            {
                //新規フォルダ作成中にファイルに変更があったとしても、変更による影響は無いに等しいのでここで止める
                folderTreeView.rootDirectoryWatcher.Created -= folderTreeView.OnFileCreated;

                // The watcher's Created handler is detached while the folder is made, so the tree
                // is not told about the new folder by the watcher. The handler is attached again
                // after the node reload.
                string sNewMakePath = makeNewFolderName(sDirPath);  // 新規フォルダ名

                if (sNewMakePath != "")
                {
                    System.IO.Directory.CreateDirectory(sNewMakePath); // 新規フォルダを作成する

                    updateCurrentTreeView();
                }
                else
                {
                    // 確実に作れるところで例外終了した場合の処理
                    MessageBoxDialogOK dialog = new MessageBoxDialogOK(
                        "E_STR_MSGDLG_ERROR",
                        ttl
                       , null, true);
                    dialog.RunModal();
                    dialog.Dispose();
                }

                //監視を再起動する
                folderTreeView.rootDirectoryWatcher.Created += folderTreeView.OnFileCreated;
            }
            catch (Exception e)
            {
                MessageBoxDialogOK dialog = new MessageBoxDialogOK(
                    "E_STR_MSGDLG_ERROR",
                    e.Message,
                    null, true);

                dialog.RunModal();
                dialog.Dispose();
            }
        }

        /// <summary>
        /// 新規フォルダ名を作成する。「新規フォルダ」があれば「新規フォルダ (2)」が、
        /// 「新規フォルダ (2)」があれば「新規フォルダ (3)」が作成されるといった具合にフォルダ名を決めます。
        /// </summary>
        /// <param name="sNewMakePath">基準となる親フォルダのパス</param>
        /// <returns>作成するフォルダのパス（決められない場合は空文字）</returns>
        string makeNewFolderName(string sNewMakePath)
        {
            // Example: with parent "/p" and localized name "N", it returns "/p/N" when that is
            // free. If "/p/N" exists, it tries "/p/N (2)", then "/p/N (3)", and so on; the counter
            // starts at 2 because it is incremented before the first suffix. A missing or empty
            // localized name, or the counter reaching Int32.MaxValue, yields an empty string,
            // which the caller treats as an error.
            string sCreateFolder = "";

            StringTxtData ttl = Utility.GetStringTxt4Control("E_STR_THUMB_DIR_CONTEXT_NEWDIR");

            if ((ttl != null) && (ttl.Text != null) && (ttl.Text != ""))
            {
                String strDefault = sNewMakePath + "/" + ttl.Text;
                sCreateFolder = strDefault;     // 仮保存

                for (Int32 loop = 1; loop < Int32.MaxValue; )
                {
                    if (System.IO.Directory.Exists(sCreateFolder))
                    {
                        loop++;
                        sCreateFolder = strDefault + " (" + loop.ToString() +")";
                        if (loop == Int32.MaxValue)
                        {
                            sCreateFolder = "";
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            return sCreateFolder;
        }
        #endregion

        #region メニュー表示更新
        /// <summary>
        /// Reloads the node currently selected in the tree. With no selection it does nothing.
        /// </summary>
        private void updateCurrentTreeView()
        {
            NSObject       item = folderTreeView.SelectedItem;
            if(item == null){
                return;
            }

            updateTreeView(item);
        }

        /// <summary>
        /// Reloads the selected node's parent. The selection is cleared and the parent's path
        /// captured before the reload, so the parent can be selected again by that path afterwards.
        /// </summary>
        private void updateParentTreeView()
        {
            FileSystemItem item = folderTreeView.SelectedItem;
            if(item == null){
                return;
            }

            FileSystemItem parent = folderTreeView.GetParent(item);

            folderTreeView.DeselectItem();

            string fullPath = parent.fullPath;
            
            updateTreeView(parent);
            
            folderTreeView.SelectItem(fullPath);
        }
        
        /// <summary>
        /// Clears the node's cached children with resetChildlen, reloads it through the tree and
        /// redraws. A null argument does nothing, which PasteFunc relies on when no parent was
        /// recorded.
        /// </summary>
        public void updateTreeView(NSObject obj)
        {
            if (obj != null)
            {
                FileSystemItem item = obj as FileSystemItem;

                item.resetChildlen();
                folderTreeView.ReloadItem(item, true);
                
                folderTreeView.Display();
            }
        }

        /// <summary>
        /// Shows the given path in the upper combo's text field.
        /// </summary>
        public void UpdateTreeUpper(string strPath)
        {
            cmbTreeUpper.SetTextField(strPath);
        }

        /// <summary>
        /// Updates the displayed list items first and then reapplies the display filter to them.
        /// </summary>
        private void updateCurrentListView()
        {
            UpdateDisplayItems(false);
            UpdateDisplayFilter();
        }
        #endregion

        #region Copy&Cut Paste
        /// <summary>
        /// Puts the given paths on the general pasteboard and records the mode: isCopyOrCut true
        /// means Copy, false means Cut. For a folder, it also stores the tree parent of the
        /// selected folder in _cutSrcParentObject, so PasteFunc can reload that parent afterwards.
        /// Both fields are reset first, so an earlier parent never carries over.
        /// </summary>
        private void CopyFunc(string[] fileStrings, bool isCopyOrCut, bool isDirectory)
        {
            _eCopyCutType = enumCopyCutType.None;
            _cutSrcParentObject = null;


            UIPasteboard.General.Strings = fileStrings;

            if (isCopyOrCut == false)
            {
                _eCopyCutType = enumCopyCutType.Cut;
            }
            else
            {
                _eCopyCutType = enumCopyCutType.Copy;
            }

            if (isDirectory == true)
            {
                FileSystemItem selectedItem = folderTreeView.SelectedItem;

                if (selectedItem == null) return;  // ルートでそのまま Cut すると、カレントメニューが選択されていないので null で落ちる対策

                NSObject parent = folderTreeView.GetParent(selectedItem);

                _cutSrcParentObject = NSObject.FromObject(parent);
            }
        }

        /// <summary>
        /// Pastes the strings on the general pasteboard into the selected tree folder. An empty
        /// pasteboard only clears the copy/cut state. Only a single string naming an existing
        /// directory takes the folder branch; several strings always go to pasteFileFunc as one
        /// list. File watching and the tree watcher's Created and Deleted handlers are off, and
        /// SemaphoreTree0 is held, for the whole paste.
        /// </summary>
        private async void PasteFunc()
        {
            String[] strings = UIPasteboard.General.Strings;

            if (strings == null || strings.Count() <= 0)
            {
                _eCopyCutType = enumCopyCutType.None;
                _cutSrcParentObject = null;

                return;
            }

            // A mode of None, as left by a previous paste, becomes Copy.
            if (_eCopyCutType == MainWindow.enumCopyCutType.None)
            {
                _eCopyCutType = enumCopyCutType.Copy;
            }

            bool isDirectory = false;

            if (strings.Count() == 1)
            {
                String fileOrDirStr = strings[0];
                isDirectory = IsDirectoryPath(fileOrDirStr);
            }

            /// パフォーマンス向上のためfile監視を停止する
            AppDelegate ad = (UIKit.UIApplication.SharedApplication.Delegate as AppDelegate);
            ad.PauseFileWatch = true;
            folderTreeView.rootDirectoryWatcher.Created -= folderTreeView.OnFileCreated;
            folderTreeView.rootDirectoryWatcher.Deleted -= folderTreeView.OnFileDeleted;
            // The semaphore is taken with a blocking Wait and held across the awaited paste calls.
            // pasteFileFunc and pasteFolderFunc do not take it themselves.
            SemaphoreTree0.Wait();

            if (isDirectory == true)
            {
                string fileOrDirStr = strings[0];

                string destDirPath = GetSelectedFolderPath();

                // This call is awaited, so the tree refresh below runs after nested copies have
                // finished.
                await pasteFolderFunc((String)fileOrDirStr, (String)destDirPath, _eCopyCutType);

                // After a folder paste, the destination node is reloaded, then the parent recorded
                // by CopyFunc if there is one. updateTreeView ignores null.
                updateCurrentTreeView();
                //cut&pasteの場合、親ノードのchildの数も更新する
                updateTreeView(_cutSrcParentObject);
            }
            else
            {
                List<string> list = new List<string>();

                for (uint i = 0; i < strings.Count(); i++)
                {
                    string s = strings[i];
                    list.Add(s);
                }

                string destDir = GetSelectedFolderPath();
  
                await pasteFileFunc(list, destDir, _eCopyCutType);

                // For files, both the tree node and the list are refreshed after the paste.
                updateCurrentTreeView();
                updateCurrentListView();
            }

            /// ファイル監視の停止を解除する
            if (folderTreeView.SelectedItem != null)
            {
                // The current node is re-selected by its path and the select box moved before the
                // lock is released and watching resumed.
                folderTreeView.SelectItem(folderTreeView.SelectedItem.fullPath); //選択位置が変わったのでセレクトブラウザを修正
            }
            folderTreeView.MoveSelectBox();

            SemaphoreTree0.Release();
            ad.PauseFileWatch = false;
            folderTreeView.rootDirectoryWatcher.Created += folderTreeView.OnFileCreated;
            folderTreeView.rootDirectoryWatcher.Deleted += folderTreeView.OnFileDeleted;

            // Clearing the mode here means a Cut followed by two pastes runs the first with Cut
            // and the second with Copy.
            if (_eCopyCutType != MainWindow.enumCopyCutType.None)
            {
                _eCopyCutType = enumCopyCutType.None;
                _cutSrcParentObject = null;
            }
        }

        /// <summary>
        /// Recursively pastes a folder into destDirName under its own name. It creates the target,
        /// pastes each file through pasteFileFunc one at a time, recurses into subfolders, and on
        /// Cut deletes the source tree last. Example: copying "/s/A", which holds file f and
        /// subfolder B, into "/d" makes "/d/A", pastes f into it, then makes "/d/A/B" and fills it.
        /// </summary>
        private async Task pasteFolderFunc(string sourceDirName, string destDirName, enumCopyCutType eCopyCutType)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                   "Source directory does not exist or could not be found: "
                   + sourceDirName);
            }

            //フォルダの重複コピーは許可しない
            var destDirPath = destDirName + "/" + dir.Name;
            // A destination that already exists is skipped, so an existing folder is never merged
            // into.
            if (Directory.Exists(destDirPath))
            {
                // Returning here also skips the Cut deletion below, so an existing destination
                // leaves the source in place.
                return;
            }

            // If the destination directory doesn't exist, create it.
            if (!Directory.Exists(destDirPath))
            {
                Directory.CreateDirectory(destDirPath);
            }


            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            // Each file goes through pasteFileFunc on its own, so every file gets its own
            // overwrite check and its own progress dialog with a count of 1.
            foreach (FileInfo file in files)
            {
                await pasteFileFunc(new List<string> { file.FullName }, destDirPath, eCopyCutType);
            }

            // If copying subdirectories, copy them and their contents to new location.
            foreach (DirectoryInfo subdir in dirs)
            {
                // Subfolders are awaited, so sibling subfolders and the deletion below run only
                // after nested copies have finished.
                await pasteFolderFunc(subdir.FullName, destDirPath, eCopyCutType);
            }

            // The source is deleted recursively only after all its files and subfolders have been
            // awaited. Cutting "/s/A" into "/d" removes "/s/A" once "/d/A" is complete.
            if (eCopyCutType == MainWindow.enumCopyCutType.Cut)
            {
                // Cut の場合ディレクトリを削除する処理
                dir.Delete(true);
            }
        }

        private bool IsDirectoryPath(string path)
        {
            if (File.Exists(path))
            {
                return false;
            }

            if (Directory.Exists(path))
            {
                return true;
            }

            // A path that is neither an existing file nor an existing directory is treated as a
            // file, so a pasteboard string naming something already gone goes down the file
            // branch.
            return false;
        }
        #endregion

        #region

        /// <summary>
        /// Turns a native CFString handle into a managed string through CFString.FromHandle.
        /// </summary>
        private String GetStringFromIntPtr(IntPtr intPtr)
        {
            return CFString.FromHandle((NativeHandle)intPtr);
        }

        /// <summary>
        /// Returns the selected tree node's full path, or null when nothing is selected.
        /// makeNewFolderFunc treats null as nothing to do, while the paste paths pass it on as the
        /// destination.
        /// </summary>
        private String GetSelectedFolderPath()
        {
            string sDirPath = null;
            FileSystemItem item = (FileSystemItem)folderTreeView.SelectedItem;
            if (item == null)
            {
                return sDirPath;
            }
            sDirPath = item.fullPath;
            return sDirPath;
        }

        /// <summary>
        /// OutlineView上で選択中のフォルダの親フォルダのパスを返す
        /// </summary>
        /// <returns>親フォルダのパス（無い場合は null）</returns>
        String GetSelectedFolderParentPath()
        {
            // A selected node whose parent field is null yields null as well.
            String sPath = null;
            FileSystemItem item = (FileSystemItem)folderTreeView.SelectedItem;
            if (item == null)
            {
                return sPath;
            }

            FileSystemItem parent = item.parent;
            if (parent == null)
            {
                return sPath;
            }
            sPath = parent.fullPath;

            return sPath;
        }
        #endregion

        #region ファイルシステム関係(ディレクトリ作成)
        /// <summary>
        /// Creates dstpath only when it does not exist, then copies the attributes of attributePath
        /// onto it. An existing directory keeps its own attributes.
        /// </summary>
        private void MakeDirectory(String dstpath, String attributePath)
        {
            if (!Directory.Exists(dstpath))
            {
                DirectoryInfo di = Directory.CreateDirectory(dstpath);
                File.SetAttributes(dstpath, File.GetAttributes(attributePath));
            }
        }
        #endregion
    }
}
