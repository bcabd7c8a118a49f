/*
 * Handles the two File menu save commands: one saves the images chosen from the main list, the
 * other saves the single item shown in the XE window. Both return at once if a modal window is
 * already open or if closing the review windows is not confirmed. Both then show
 * SaveImageDialogMain, build a scene Ifd from its settings and run ProgressStatusDialogSaveImage
 * as a second modal window to write the files. PauseFileWatch is set before the first dialog and
 * cleared in finally, so file watching resumes on every exit after that point. The XE path may
 * first rewrite mark bits in the X3I metadata.
 */
using System;
using System.Threading.Tasks;
using Foundation;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics.Platform;
using UIKit;
using CoreGraphics;
using System.Collections.Generic;
using System.Linq;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Main.MainProcess;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;
using SkiaSharp;
/// <summary>
/// DORTANEX PHOTOPRO アプリケーションのメインのアプリケーションデリゲートクラス
/// </summary>

namespace LanveNor.Ui
{
    public partial class AppDelegate : MauiUIApplicationDelegate
    {
        /// <summary>
        /// Mainveiwのメニューのコマンド処理 File->Save/->Copy
        /// </summary>
        [Export("SaveDocument:")]
        async void SaveDocument(NSObject sender)
        {
            // This is bound to the "SaveDocument:" selector. Because it is async void, an
            // exception rethrown below goes to the caller's synchronization context rather than
            // into a returned task.
            LanveNorUtility.Log("--SaveDocument sender:" + sender, false);

                // 他画面が閉じられていく途中にこの関数に来ることがある
                // 仕切り直して呼ばれるようになるのか判らないので単に無視する
                if (CtmModalWnd.HasModalWindow || MacOSUtilsMgr.HasModalWindow())
                {
                    LanveNorUtility.Log("Cancel SaveDocument(" + sender + ") because SharedApplication.ModalWindow != null.", false);
                    return;
                }

                // ここでDocumentが閉じないかをチェックしてクリアし、無かったら抜ける
                if (!confirmCloseReviewWindows()) return;

                List<CtmListViewItem> AllX3xList = mainWindowController.GetCtmListViewAllX3xList(true, true);
                List<CtmListViewItem> SelectedX3xList = mainWindowController.GetCtmListViewSelectedX3xList(true);
                // An empty list ends the command before PauseFileWatch is set or any dialog is
                // shown, so the try/finally below never runs in this case.
                if (AllX3xList.Count <= 0)
                {
                    return;
                }

                //Window1を全て閉じたことをMainProcessに通知する:プアッシュの画像がXEで処理されるように
                if (reviewWindows.Count == 0)
                {
                    // With no review windows left open, the main process hands back its input
                    // image storage before the save dialog opens.
                    Console.WriteLine("ReviewWindowを全てクローズしたらMainProcessが保持している入力画像格納領域のポインタをSurfaceManagerに返す");
                    m_mainProsess.returnInitialSurface();
                }

                // The dialog receives both the full list and the selected list. Which items are
                // saved is read back later from its Targets.
                SaveImageDialogMain modal = new SaveImageDialogMain(AllX3xList, SelectedX3xList);

                ProgressStatusDialogSaveImage progressDialog = null;

                // Every exit from here on passes through finally, including the error return
                // inside the parallel block.
                try
                {
                    PauseFileWatch = true; //生成するjpg/tifをファイル監視に検知させない
                    LanveNorUtility.Log("--PauseFileWatch:" + PauseFileWatch, false);

                    // The outcome is decided by modal.retCode, not by the value RunModal returns.
                    var ret = await new CtmModalWnd(modal) { ParentWnd = mainWindowController.Window }.RunModal();
                    if (modal.retCode == (int)ESppa.ResultOK)
                    {
                        // In compare mode each item goes into at most one reset list. Selected is
                        // tested first, so an item flagged both Selected and SelectedSub is
                        // recorded only as a main path.
                        if (mainWindowController.refCtmListView.isImageCompareMode)
                        {
                            for (int i1 = 0; i1 < mainWindowController.refCtmListView.Items.Count; i1++)
                            {
                                CtmListViewItem fileitem1 = mainWindowController.refCtmListView.Items[i1];
                                if (fileitem1.Selected)
                                {
                                    mainWindowController.resetMainPath.Add(fileitem1.FileName);
                                }
                                else if (fileitem1.SelectedSub)
                                {
                                    mainWindowController.resetSubPath.Add(fileitem1.FileName);
                                }
                            }
                        }

                        List<CtmListViewItem> targets = modal.Targets;
                        // The re-read and the progress dialog work on this new list, which holds
                        // the same item references, so later changes to the list behind
                        // modal.Targets do not alter what is saved.
                        List<CtmListViewItem> protectTargets = new List<CtmListViewItem>();
                        foreach (CtmListViewItem tmpitem in targets)
                        {
                            protectTargets.Add(tmpitem);
                        }

                        //Scene情報を取得
                        Ifd mainIFD = new Ifd();
                        // The dialog fills mainIFD by ref with the scene settings that are passed
                        // to the progress dialog.
                        modal.GetIfdSetting(ref mainIFD);

                        if (modal.X3fChecked)
                        {//X3FチェックボックスがonならReviewに表示する
                            // When X3F is checked, one unsigned-short entry with value 1 is added
                            // under this fixed tag id.
                            IfdEntry entry = new IfdEntry();
                            entry.Value.Add((ushort)1);
                            entry.fieldType = EmFieldType.EM_FIELD_TYPE_UNSIGNED_SHORT;
                            entry.tagId = 0x10000004;
                            mainIFD.addEntry(entry);
                        }

                        LanveNorUtility.LogDebug("+++Save Start");

                            // This is true when X3F is unchecked or the filter is Sigmatone. For
                            // example, X3F checked with any other filter gives false, and the
                            // value is passed to every re-read below.
                            bool bNotOverWriteRAW = (modal.X3fChecked == false || modal.FilterMode == EmFilterMode.Sigmatone) ? true : false;
                                LanveNorUtility.LogDebug("+++Parallel Start");
                                int ErrorCount = 0;
                                string ErrorFileName = "";
                                // Targets are re-read concurrently. A non-success result
                                // increments ErrorCount and stores that file's name, so with
                                // several failures the name kept is whichever was written last.
                                System.Threading.Tasks.Parallel.ForEach(protectTargets, tmpitem =>
                                {
                                    ImageFileInfo Tmp = null;
                                    // 読み込み直しに使う情報を更改
                                    if (MainProcess.getInstance().
                                                        reReadFileInfoIfSkip(tmpitem.imageFileInfoItem.imageFileInfo, ref Tmp, bNotOverWriteRAW) != EmReturn.EM_RETURN_SUCCESS)
                                    {
                                        ErrorCount++;
                                        ErrorFileName = tmpitem.FileName;
                                    }
                                    // Any returned info replaces the item's imageFileInfo, even
                                    // when the call reported failure for that item.
                                    if (Tmp != null)
                                    {
                                        tmpitem.imageFileInfoItem.imageFileInfo = Tmp;
                                    }
                                });

                                LanveNorUtility.LogDebug("---Parallel Start");
                                if (ErrorCount != 0)
                                {
                                    // One failure among the targets stops the whole save before
                                    // the progress dialog opens. The failed file is reported and
                                    // the finally block below clears PauseFileWatch.
                                    LanveNorUtility.Log("[Appdelegate:SaveDocument] E_ERRMSG_C_12 file:" + ErrorFileName, false);
                                    LanveNor.Ui.Common.ErrDialog.showErrDialog(E_ErrMsgID.E_ERRMSG_C_12, "[" + ErrorFileName + "]", null, null);
                                    return;
                                }

                            // The third argument is passed as null. The remaining arguments carry
                            // the folder, extension, scene Ifd, filter mode, X3F flag, custom
                            // names and section chosen in the save dialog.
                            progressDialog = new ProgressStatusDialogSaveImage(protectTargets, modal.Folder, null, modal.Extension, mainIFD,
                                                                               modal.FilterMode, modal.X3fChecked, modal.CustomColorName, modal.CustomBwName,
                                                                               modal.eSppaSection);
                            CtmModalWnd progressWnd = new CtmModalWnd(progressDialog) { ParentWnd = mainWindowController.Window };
                            // OnOpened is subscribed before RunModal starts, so the handler is in
                            // place when the window opens.
                            progressWnd.Opened += progressDialog.OnOpened;
                            ret = await progressWnd.RunModal();

                            LanveNorUtility.LogDebug("+++Save End");

                            //JPG/TIF保存に成功したらフォルダパスを保持
                            if (progressDialog.retCode == (int)ESppa.ResultOK)
                            {
                                // Only a successful save records the folder as the last save
                                // directory. A plain cancel or other codes leave the stored path
                                // unchanged.
                                PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/LastDirPath", modal.Folder, true);
                            }
                            else if (progressDialog.retCode == (int)ESppa.ResultCancel_InvalidName)//プログレスバー画面にて不正ファイル名によるキャンセルの場合
                            {
                                // These keys supply the alert title, message and button text in
                                // that order. A key with no text leaves its slot as an empty
                                // string.
                                string[] tagName = { "E_STR_MSGDLG_ERROR", "E_STR_RENAMEDLG_INVALIDNAME", "E_STR_MSGDLG_OK" };
                                string[] setStrData = {"","","",""};
                                for(int i1 = 0; i1 < tagName.GetLength(0);++i1)
                                {
                                    StringTxtData txtData = Utility.GetStringTxt4Control(tagName[i1]);
                                    if (txtData != null) setStrData[i1] = txtData.Text;
                                }
                                // The alert is awaited on the application's MainPage before
                                // finally runs.
                                await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert(setStrData[0], setStrData[1], setStrData[2]);
                            }
                        }
                    }
                catch (Exception e)
                {
                    // The message is logged and the exception rethrown. finally still clears
                    // PauseFileWatch and refreshes the pre-input images.
                    LanveNorUtility.Log("--Exception occurred msg:" + e.Message, false);
                    //ProgressStatusDialogSaveImageはDispose済みなので、ここからProgressStatusDialogSaveImageを操作してダイアログを閉じることはできない
                    throw e;
                }
                finally
                {
                    // File watching resumes on success, cancel, the error return and exceptions
                    // alike.
                    PauseFileWatch = false;
                    LanveNorUtility.Log("--PauseFileWatch:" + PauseFileWatch, false);

                    if (progressDialog != null)
                    {
                        progressDialog = null;
                    }
                    if (modal != null)
                    {
                        modal = null;
                    }
                    // This runs after every outcome inside the try, including a cancelled save
                    // dialog.
                    mainWindowController.getPreInputImages(false);
                }
        }

        /// <summary>
        /// Mainveiwのメニューのコマンド処理 File->Save Adjusted X3I Files
        /// </summary>
        [Export("SaveAdjustedX3I:")]
        async void SaveAdjustedX3I(NSObject sender)
        {
                // 他画面が閉じられていく途中にこの関数に来ることがある
                // 仕切り直して呼ばれるようになるのか判らないので単に無視する
                if (CtmModalWnd.HasModalWindow || MacOSUtilsMgr.HasModalWindow())
                {
                    // The log text names SaveDocument even though this is the X3I command.
                    LanveNorUtility.Log("Cancel SaveDocument(" + sender + ") because SharedApplication.ModalWindow != null.", false);
                    return;
                }

                // ここでDocumentが閉じないかをチェックしてクリアし、無かったら抜ける
                if (!confirmCloseReviewWindows()) return;

                //X3Iの設定数がSigmatone1/Sigmatone2/Custom合わせて3未満の場合は変換を行わない
                if (xeWindow.getCheckedCount() < 3)
                {
                    // Fewer than three checked settings shows a caution and stops. This return
                    // comes before PauseFileWatch is set, so finally is not involved.
                    MessageBoxDialogOK msg = new MessageBoxDialogOK("E_STR_MSGDLG_CAUTION_X3I_NUMBER", null, null);
                    msg.RunModal();
                    msg.Dispose();
                    return;
                }

                // Both lists hold only the XE window's item, so the save dialog offers just that
                // one item.
                List<CtmListViewItem> AllX3xList = new List<CtmListViewItem>();
                List<CtmListViewItem> SelectedX3xList = new List<CtmListViewItem>();
                AllX3xList.Add(xeWindow.Item);
                SelectedX3xList.Add(xeWindow.Item);

                SaveImageDialogMain modal = new SaveImageDialogMain(AllX3xList, SelectedX3xList);
                modal.IsXEWindow = true;

                ProgressStatusDialogSaveImage progressDialog = null;

                try
                {
                    PauseFileWatch = true; //生成するjpg/tifをファイル監視に検知させない
                    LanveNorUtility.Log("--PauseFileWatch:" + PauseFileWatch, false);
                    // The dialog is parented to the XE window rather than the main window.
                    var ret = await new CtmModalWnd(modal) { ParentWnd = xeWindow.Window }.RunModal();
                    if (modal.retCode == (int)ESppa.ResultOK)
                    {
                        List<CtmListViewItem> targets = modal.Targets;
                        List<CtmListViewItem> protectTargets = new List<CtmListViewItem>();
                        foreach (CtmListViewItem tmpitem in targets)
                        {
                            protectTargets.Add(tmpitem);
                        }

                        //X3I情報更新確認のアラートを表示
                        if (xeWindow.isChangeCheckState() && !protectTargets[0].Lock)
                        {
                            // The warning is shown only when the stored preference is exactly "1".
                            // Any other value skips the dialog and leaves modalRet as OK, so the
                            // flags are written back without asking.
                            bool enableWarning = (PreferenceManager
                                                                 .getSPhotoproXMLFileStringValue("Warning/ComposeFlagOverWriteAlert")
                                                                .Equals("1")) ? true : false;

                            var modalRet = DialogResult.OK;
                            if (enableWarning)
                            {
                                MessageBoxDialogWarningSingular warningDialog =
                                            new MessageBoxDialogWarningSingular("E_STR_MSGDLG_WARN_X3I_COMP_FLAG");

                                // The dialog's result decides whether the mark bits are written
                                // below.
                                modalRet = warningDialog.RunModal("E_STR_MSGDLG_WARN_X3I_COMP_FLAG");

                                // A ticked checkbox writes "0" to both this warning and the global
                                // warning setting, whatever button was chosen.
                                if (warningDialog.IsChecked)
                                {
                                    PreferenceManager.setSPhotoproXMLFileValue("Warning/ComposeFlagOverWriteAlert",
                                                                                     "0", true);
                                    PreferenceManager.setSPhotoproXMLFileValue("Preference/AllWarning",
                                                                                     "0", true);
                                }
                            }
                            if (modalRet == DialogResult.OK)
                            {
                                ///①問題なければ以下の処理を行う。
                                //一旦チェック状態を取得し、上書きしたTAG_HEAD_MARK_BITSにセット
                                uint currentValue = 0;
                                uint tagID = 0;
                                uint markBits = 0;
                                uint currentMarkBits = 0;

                                tagID = (uint)(EmTagID.TAG_HEAD_MARK_BITS);
                                // The current mark bits come from the first target. If the read
                                // fails, the method returns without saving, and finally still
                                // runs.
                                if (protectTargets[0].imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.TAG_HEAD_MARK_BITS, ref currentValue) == -1)
                                {
                                    LanveNorUtility.LogDebug("getTagValue error:TAG_HEAD_MARK_BITS");
                                    return;
                                }

                                // 最下位の2bitを残す
                                currentMarkBits = currentValue & 0x03;

                                // Checked state goes above the two kept low bits. For example,
                                // state 5 (0b101) shifted by 2 gives 20, and OR with low bits 3
                                // gives 23 (0b10111). Any other bits of the old value are dropped.
                                markBits = (this.xeWindow.getCheckedState() << 2) | currentMarkBits;

                                // The XE window builds the Ifd that carries the new head mark
                                // bits.
                                Ifd ifd = xeWindow.setIfdTagHead(tagID, markBits);


                                //メタ情報ファイルの更新
                                FileIOX3ifileInfo fileIOX3ifileInfo = new FileIOX3ifileInfo();
                                // The metadata is written for the XE window's own item. A failed
                                // write returns before any files are saved.
                                if (fileIOX3ifileInfo.writeX3iInfo(xeWindow.Item.imageFileInfoItem.imageFileInfo, ifd) == -1)
                                {
                                    LanveNorUtility.LogDebug("writeX3iInfo error:TAG_HEAD_MARK_BITS");
                                    return;
                                }

                                //InitialCheck情報を現在の値で上書き
                                for (int i = 0; i < xeWindow.refCtmListView.Items.Count(); i++)
                                {
                                    // The current check state of every list item becomes its
                                    // recorded initial state after the write.
                                    xeWindow.refCtmListView.Items[i].InitialChecked = xeWindow.refCtmListView.Items[i].Checked;
                                }

                                // This runs only after the metadata write succeeded.
                                MainProcess.getInstance().preliminaryDeleteFile(xeWindow.Item.imageFileInfoItem.imageFileInfo.FileName);
                            }
                        }

                        //Scene情報を取得
                        Ifd mainIFD = new Ifd();
                        // Scene settings and the optional X3F entry are built the same way as in
                        // SaveDocument.
                        modal.GetIfdSetting(ref mainIFD);

                        if (modal.X3fChecked)
                        {//X3FチェックボックスがonならReviewに表示する
                            IfdEntry entry = new IfdEntry();
                            entry.Value.Add((ushort)1);
                            entry.fieldType = EmFieldType.EM_FIELD_TYPE_UNSIGNED_SHORT;
                            entry.tagId = 0x10000004;
                            mainIFD.addEntry(entry);
                        }

                        LanveNorUtility.LogDebug("+++Save Start");

                        // Unlike SaveDocument, no re-read pass happens before the progress dialog,
                        // and it is parented to the XE window.
                        progressDialog = new ProgressStatusDialogSaveImage(protectTargets,
                                                                               modal.Folder, null, modal.Extension, mainIFD,
                                                                               modal.FilterMode, modal.X3fChecked,
                                                                               modal.CustomColorName, modal.CustomBwName,
                                                                               modal.eSppaSection);
                        CtmModalWnd progressWnd = new CtmModalWnd(progressDialog) { ParentWnd = xeWindow.Window };
                        progressWnd.Opened += progressDialog.OnOpened;
                        ret = await progressWnd.RunModal();

                        LanveNorUtility.LogDebug("+++Save End");
                        if (progressDialog.retCode == (int)ESppa.ResultOK)
                        {
                            // As in SaveDocument, only success records the folder.
                            PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/LastDirPath", modal.Folder, true);
                        }
                        else if (progressDialog.retCode == (int)ESppa.ResultCancel_InvalidName)//プログレスバー画面にて不正ファイル名によるキャンセルの場合
                        {
                            // These keys give the title, message and button of the invalid-name
                            // alert.
                            string[] tagName = { "E_STR_MSGDLG_ERROR", "E_STR_RENAMEDLG_INVALIDNAME", "E_STR_MSGDLG_OK" };
                            string[] setStrData = { "", "", "", "" };
                            for (int i1 = 0; i1 < tagName.GetLength(0); ++i1)
                            {
                                StringTxtData txtData = Utility.GetStringTxt4Control(tagName[i1]);
                                if (txtData != null) setStrData[i1] = txtData.Text;
                            }
                            await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert(setStrData[0], setStrData[1], setStrData[2]);
                        }
                    }
                }
                catch (Exception e)
                {
                    LanveNorUtility.Log("--Exception occurred msg:" + e.Message, false);
                    //ProgressStatusDialogSaveImageはDispose済みなので、ここからProgressStatusDialogSaveImageを操作してダイアログを閉じることはできない
                    throw e;
                }
                finally
                {
                    // Early returns after the metadata steps also pass through here, so file
                    // watching always resumes.
                    PauseFileWatch = false;
                    LanveNorUtility.Log("--PauseFileWatch:" + PauseFileWatch, false);

                    if (progressDialog != null)
                    {
                        progressDialog = null;
                    }
                    if (modal != null)
                    {
                        modal = null;
                    }
                    // The main window controller is refreshed even though this command ran from
                    // the XE window.
                    mainWindowController.getPreInputImages(false);
                }
        }

        /// <summary>
        /// Ten values name the Main, Review and XE windows and the transitions between them, with
        /// None as zero.
        /// </summary>
        private enum EMenuChange : int
        {
            None = 0,
            Main = 1,
            Review = 2,
            XE = 3,
            Main2Review = 4,
            XE2Review = 5,
            Review2Main = 6,
            XE2Main = 7,
            Main2XE = 8,
            Review2XE = 9,
        }
    }
    /// <summary>
    /// Holds two mode constants: rate is 0 and label is 1.
    /// </summary>
    public class Rate_Color_Label
    {
        public const int MODE_RATE=0;
        public const int MODE_LABEL=1;
    }
}
