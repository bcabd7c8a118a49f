/*
 * Drives a window that lists the frames stored inside one X3I file (m_item), lets the user tick
 * which frames take part in composition, previews the selected frame, and runs edit, clipboard and
 * file operations on the list. The window stays hidden while its native handle settles:
 * OnHandlerChanged polls until the window can be ordered out, and only then does AwakeFromNib wire
 * events, restore saved geometry and load the list before the window is shown. Long operations
 * share one pattern: a FuncMenuEditDetailXE supplies start/next/end delegates to a
 * ProgressStatusDialogNormal run modally, with SemaphoreTree0 serializing them. Ticked frames are
 * saved as a bit mask in TAG_HEAD_MARK_BITS.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Foundation;
using UIKit;
using CoreGraphics;
using ObjCRuntime;
using SkiaSharp;
using SkiaSharp.Views.iOS;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;
using LanveNor.Ui.View.CtmListViewRenderers;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Main.MainProcess;
using MainProcess = LanveNor.Main.MainProcess;
using FileIOManager = LanveNor.Manager.FileIOManager;
using PreferenceManager = LanveNor.Manager.PreferenceManager;
namespace LanveNor.Ui.Forms
{
    public partial class X3IEditWindow : ContentPage, IToolbarItemValidation, IWindowDelegate
    {
        /// <summary>
        /// Folder-tree node remembered for a cut operation. It is reset to null whenever the
        /// copy/cut state is reset, and after a folder paste it is handed to updateTreeView so that
        /// node reloads its children.
        /// </summary>
        private NSObject _cutSrcParentObject;
        /// <summary>
        /// Preset zoom level last chosen. AwakeFromNib starts it at 100%, and ZoomPictBoxCmb stores
        /// it. A click in fit mode returns to it, a selection change reapplies it, and
        /// HandleDispRectChanged uses it to turn scroll offsets into unscaled image coordinates.
        /// </summary>
        public E_ZOOM_SIZE m_preDisplayRatio;
        private CtmTreeView frmTreeView;
        private Microsoft.Maui.Controls.Label lblThumbBottom;
        private Microsoft.Maui.Controls.Label lblThumbBottomDisp;
        private Microsoft.Maui.Controls.Label lblTreeBottom;
        private Microsoft.Maui.Controls.ScrollView scrollViewTree;
        /// <summary>
        /// Sentinel stored in m_preZoom to mean fit-to-window. The other values the zoom helpers
        /// store are small exponents or preset numbers, so 99 stands apart from them.
        /// </summary>
        private const int PRE_ZOOM_FIT = 99;
        /// <summary>
        /// Exponent for 400%: 1/2^-2 = 4.
        /// </summary>
        private const int PRE_ZOOM_400 = -2;
        /// <summary>
        /// Exponent for 200%: 1/2^-1 = 2.
        /// </summary>
        private const int PRE_ZOOM_200 = -1;
        /// <summary>
        /// Exponent 3 gives 1/2^3 = 0.125, which is 12.5%.
        /// </summary>
        private const int PRE_ZOOM_125 = 3;
        /// <summary>
        /// Exponent 0 gives magnification 1. The same-size and 100% commands use this actual-size
        /// view.
        /// </summary>
        private const int PRE_ZOOM_SAM = 0;
        /// <summary>
        /// Added to heights when the page is laid out and when the window is centred. At 0 it
        /// leaves those values unchanged.
        /// </summary>
        private const int TITLE_BAR_OFFSET = 0;
        private NSMutableDictionary m_slideShowOptions;
        /// <summary>
        /// Extension flags. They select the glob patterns in getSelectDirFileList and the filter
        /// text in UpdateDisplayFilter. InitializeController starts with every extension set.
        /// </summary>
        private DISPLAY_EXT m_displayExt;
        /// <summary>
        /// Property filter (marked, mono, locked, their negations, or ALL). It is handed to the
        /// list-building task, and FuncFileWatch checks it to choose its refresh test.
        /// </summary>
        private DISPLAY_PROP m_displayProp;
        /// <summary>
        /// Sort column and direction handed to the list-building task in UpdateDisplayItems. They
        /// start as name, ascending.
        /// </summary>
        private View.SortColumn m_displayOrder;
        private View.SortOrder m_orderReverse;
        /// <summary>
        /// Localized filter prefix. UpdateDisplayFilter fills it on the first call while it is
        /// still empty and keeps it after that.
        /// </summary>
        private string m_strPrefixFilter;
        /// <summary>
        /// The X3I file this window edits. Its imageFileInfo.x3fDataList is treated as parallel to
        /// ctmListView.Items: list position i is frame entry i. That pairing is how check states
        /// become Compose flags and mask bits.
        /// </summary>
        private CtmListViewItem m_item;
        /// <summary>
        /// Current zoom mode of the preview. It holds PRE_ZOOM_FIT, a power-of-two exponent set by
        /// the stepper helpers, or an E_ZOOM_SIZE value set by ZoomPictBoxCmb. Most code only
        /// compares it with PRE_ZOOM_FIT. HandleDispRectChanged also uses it as an exponent when
        /// m_preDisplayRatio matches no preset.
        /// </summary>
        private int m_preZoom;
        /// <summary>
        /// When true, HandleDispRectChanged ignores scroll updates, so the saved scroll point stays
        /// untouched.
        /// </summary>
        private bool m_isIgnoreRectChangeEvent;
        /// <summary>
        /// Preview layout. Undefined hides the preview pane; HORIZONTAL and VERTICAL show it beside
        /// the list. Many handlers skip preview work while it is Undefined.
        /// </summary>
        private E_DISP_THUMB_STATUS m_eDispStatus;
        /// <summary>
        /// Repeating timer that InitDoubleClickFileOpenReviewWindow uses to retry while the main
        /// progress bar is showing. Every owner invalidates and disposes it before replacing it.
        /// </summary>
        private NSTimer m_delayStartTimer;
        /// <summary>
        /// Backing field for AdjustBrightness. When set, initImage builds the preview through the
        /// full edit pipeline instead of the embedded in-camera JPEG.
        /// </summary>
        private bool m_isAdjustBrightness;
        /// <summary>
        /// Set when the window is reopened. WindowWillClose then keeps the frame-check window
        /// registration and clears this flag.
        /// </summary>
        private bool m_isReOpenedXeWindow;
        /// <summary>
        /// GCHandle to this page. It is allocated once in the constructor and passed to
        /// SetWindowDelegate so native window callbacks can reach the managed object. A normal
        /// handle also keeps the page from being collected.
        /// </summary>
        private GCHandle _gchSelf;
        /// <summary>
        /// Native window captured in OnHandlerChanged. The window helpers (frame, title, style
        /// mask, ordering) all act on it, so they depend on OnHandlerChanged having run first.
        /// </summary>
        private UIWindow _uiw;
        /// <summary>
        /// Set once the delayed window setup in OnHandlerChanged has run, so later timer ticks skip
        /// that setup.
        /// </summary>
        private bool _bDidHandlerChangedProc;
        /// <summary>
        /// Repeating timer that retries the hidden-window setup every 10 ms until the native window
        /// can be ordered out.
        /// </summary>
        private NSTimer _HandlerChangedTimer;
        /// <summary>
        /// Folder whose top-level file count saveExecInfo recorded after a watch pass. When a
        /// property filter hides files, FuncFileWatch compares a fresh count with the recorded one
        /// for this same folder.
        /// </summary>
        private string _fileWatchPreDirName;
        /// <summary>
        /// Single-slot semaphore that serializes list and tree operations. Some paths take it with
        /// a blocking Wait and others with WaitAsync. Each path must release it exactly once, early
        /// returns included.
        /// </summary>
        private readonly SemaphoreSlim SemaphoreTree0 = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Recorded file count paired with _fileWatchPreDirName. -1 means no pass has recorded a
        /// count yet.
        /// </summary>
        private int _fileWatchPreAllFileCount = -1;

        /// <summary>
        /// Marks the selected frames. It takes the semaphore with a blocking Wait and returns
        /// early, releasing it, when nothing is selected. Otherwise it runs the mark delegates
        /// under a modal progress dialog sized to the selection count. The semaphore stays held
        /// across the await, so other list operations wait until the dialog closes.
        /// </summary>
        public async Task markFileFunc()
        {
            SemaphoreTree0.Wait();
            int cntItem = ctmListView.SelectedItems.Count;
            if (cntItem <= 0)
            {
                SemaphoreTree0.Release();
                return;
            }
            FuncMenuEditDetailXE fme = new FuncMenuEditDetailXE(ctmListView);
            ProgressStatusDialogNormal mProgressStatusDialog = new ProgressStatusDialogNormal(cntItem, fme.MarkDelegateThreadFuncStart, fme.MarkDelegatThreadFuncNext, fme.MarkDelegateThreadFuncEnd);
            if (mProgressStatusDialog != null)
            {
                mProgressStatusDialog.Finish += HandleFinishProgressDialog;
                // RunModal is awaited, so the Finish handler stays attached for the whole run and
                // is detached only afterwards.
                await new CtmModalWnd(mProgressStatusDialog) { ParentWnd = this.Window }.RunModal();
                mProgressStatusDialog.Finish -= HandleFinishProgressDialog;
                int cnt = mProgressStatusDialog.ResultCount;
                int ret = mProgressStatusDialog.retCode;
                mProgressStatusDialog = null;
            }
            SemaphoreTree0.Release();
        }

        /// <summary>
        /// Same flow as markFileFunc, using the mono delegates: blocking Wait, early exit on an
        /// empty selection, a modal progress dialog over the selected count, and a release at the
        /// end.
        /// </summary>
        public async Task monoFileFunc()
        {
            SemaphoreTree0.Wait();
            int cntItem = ctmListView.SelectedItems.Count;
            if (cntItem <= 0)
            {
                SemaphoreTree0.Release();
                return;
            }
            FuncMenuEditDetailXE fme = new FuncMenuEditDetailXE(ctmListView);
            ProgressStatusDialogNormal mProgressStatusDialog = new ProgressStatusDialogNormal(cntItem, fme.MonoDelegateThreadFuncStart, fme.MonoDelegatThreadFuncNext, fme.MonoDelegateThreadFuncEnd);
            if (mProgressStatusDialog != null)
            {
                mProgressStatusDialog.Finish += HandleFinishProgressDialog;
                await new CtmModalWnd(mProgressStatusDialog) { ParentWnd = this.Window }.RunModal();
                mProgressStatusDialog.Finish -= HandleFinishProgressDialog;
                int cnt = mProgressStatusDialog.ResultCount;
                int ret = mProgressStatusDialog.retCode;
                mProgressStatusDialog = null;
            }
            SemaphoreTree0.Release();
        }

        /// <summary>
        /// Rotates clockwise. Unlike mark and mono, it sizes the dialog by every list item rather
        /// than the selection, so it runs whenever the list is non-empty. Afterwards it redraws the
        /// list if anything was rotated and refreshes the info panel when the dialog reports return
        /// code 0. It re-renders the preview after releasing the semaphore, because rotation
        /// changes the displayed image.
        /// </summary>
        public async Task rightRotateFileFunc()
        {
            await SemaphoreTree0.WaitAsync();
            int cntItem = ctmListView.Items.Count;
            if (cntItem <= 0)
            {
                SemaphoreTree0.Release();
                return;
            }
            FuncMenuEditDetailXE fme = new FuncMenuEditDetailXE(ctmListView);
            ProgressStatusDialogNormal mProgressStatusDialog = new ProgressStatusDialogNormal(cntItem, fme.RotateDelegateThreadFuncStart, fme.RotateRightDelegatThreadFuncNext, fme.RotateDelegateThreadFuncEnd);
            if (mProgressStatusDialog != null)
            {
                mProgressStatusDialog.Finish += HandleFinishProgressDialog;
                await new CtmModalWnd(mProgressStatusDialog) { ParentWnd = this.Window }.RunModal();
                mProgressStatusDialog.Finish -= HandleFinishProgressDialog;
                // ResultCount is the number of items the delegates processed. At zero, no list
                // redraw is needed.
                if (mProgressStatusDialog.ResultCount > 0)
                {
                    ctmListView.Refresh();
                }
                if (mProgressStatusDialog.retCode == 0)
                {
                    AppDelegate appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
                    appDelegate.UpdatePhotoInfoPanelXE();
                }
                mProgressStatusDialog = null;
            }
            SemaphoreTree0.Release();
            if (m_eDispStatus != E_DISP_THUMB_STATUS.E_DISP_Undefined)
            {
                initImage();
            }
        }

        /// <summary>
        /// Counter-clockwise twin of rightRotateFileFunc. The one ordering difference is that the
        /// preview is re-rendered before the semaphore is released, so initImage runs while other
        /// list operations are still blocked.
        /// </summary>
        public async Task leftRotateFileFunc()
        {
            await SemaphoreTree0.WaitAsync();
            int cntItem = ctmListView.Items.Count;
            if (cntItem <= 0)
            {
                SemaphoreTree0.Release();
                return;
            }
            FuncMenuEditDetailXE fme = new FuncMenuEditDetailXE(ctmListView);
            ProgressStatusDialogNormal mProgressStatusDialog = new ProgressStatusDialogNormal(cntItem, fme.RotateDelegateThreadFuncStart, fme.RotateLeftDelegatThreadFuncNext, fme.RotateDelegateThreadFuncEnd);
            if (mProgressStatusDialog != null)
            {
                mProgressStatusDialog.Finish += HandleFinishProgressDialog;
                await new CtmModalWnd(mProgressStatusDialog) { ParentWnd = this.Window }.RunModal();
                mProgressStatusDialog.Finish -= HandleFinishProgressDialog;
                if (mProgressStatusDialog.ResultCount > 0)
                {
                    ctmListView.Refresh();
                }
                if (mProgressStatusDialog.retCode == 0)
                {
                    AppDelegate appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
                    appDelegate.UpdatePhotoInfoPanelXE();
                }
                mProgressStatusDialog = null;
            }
            if (m_eDispStatus != E_DISP_THUMB_STATUS.E_DISP_Undefined)
            {
                initImage();
            }
            SemaphoreTree0.Release();
        }
        /// <summary>
        /// Finish handler attached around each modal progress run. It has no work of its own.
        /// </summary>
        private void HandleFinishProgressDialog(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Toggles lock on the selection through the lock delegates. There is no empty-selection
        /// check, so the dialog runs with a count of zero when nothing is selected. Afterwards the
        /// top toolbar re-evaluates its buttons, with this page passed as the
        /// IToolbarItemValidation, because lock state changes what is allowed.
        /// </summary>
        public async Task lockFileFunc()
        {
            await SemaphoreTree0.WaitAsync();
            int cntItem = ctmListView.SelectedItems.Count;
            FuncMenuEditDetailXE fme = new FuncMenuEditDetailXE(ctmListView);
            ProgressStatusDialogNormal mProgressStatusDialog = new ProgressStatusDialogNormal(cntItem, fme.LockDelegateThreadFuncStart, fme.LockDelegatThreadFuncNext, fme.LockDelegateThreadFuncEnd);
            if (mProgressStatusDialog != null)
            {
                mProgressStatusDialog.Finish += HandleFinishProgressDialog;
                await new CtmModalWnd(mProgressStatusDialog) { ParentWnd = this.Window }.RunModal();
                mProgressStatusDialog.Finish -= HandleFinishProgressDialog;
                int cnt = mProgressStatusDialog.ResultCount;
                int ret = mProgressStatusDialog.retCode;
                mProgressStatusDialog.Finish -= HandleFinishProgressDialog;
                mProgressStatusDialog = null;
            }
            SemaphoreTree0.Release();
            frmToolStripTop.UpdateEnabled(this);
        }
        /// <summary>
        /// Builds a one-entry IFD for writing a single tag: count 1, LONG field type, and the given
        /// tag id and value. Callers pass a uint, so overload resolution picks this version rather
        /// than the SHORT one below.
        /// </summary>
        public Ifd setIfdTagHead(uint tagHead, uint value)
        {
            Ifd ifd = new Ifd();
            IfdEntry item = new IfdEntry();
            item.count = 1;
            item.fieldType = EmFieldType.E_LONG;
            item.tagId = tagHead;
            item.Value.Add(value);
            ifd.addEntry(item);
            return ifd;
        }
        /// <summary>
        /// SHORT-typed variant of the same one-entry IFD, chosen when the value is a ushort.
        /// </summary>
        public Ifd setIfdTagHead(uint tagHead, ushort value)
        {
            Ifd ifd = new Ifd();
            IfdEntry item = new IfdEntry();
            item.count = 1;
            item.fieldType = EmFieldType.E_SHORT;
            item.tagId = tagHead;
            item.Value.Add(value);
            ifd.addEntry(item);
            return ifd;
        }

        /// <summary>
        /// Builds the composition bit mask: for every checked list item i, bit
        /// x3fDataList[i].OrgIndex is set. Example: items at positions 0 and 2 are checked, with
        /// OrgIndex 0 and 3, giving 1 | 8 = 9. C# uses only the low five bits of a uint shift
        /// count, so an OrgIndex of 32 would land on bit 0.
        /// </summary>
        public uint getCheckedState()
        {
            uint bitData = 0;
            uint bitTemp = 0x0001;
            for (int i = 0; i < ctmListView.Items.Count; i++)
            {
                if (ctmListView.Items[i].Checked)
                {
                    int orgIdx = m_item.imageFileInfoItem.imageFileInfo.x3fDataList[i].OrgIndex;
                    bitData = (uint)(bitData | (uint)(bitTemp << orgIdx));
                }
            }
            return bitData;
        }
        /// <summary>
        /// Reports whether any item's check box differs from the state it had when loaded or last
        /// saved. An empty list returns false. The save button, the save menu item and the close
        /// prompt all depend on this.
        /// </summary>
        public bool isChangeCheckState()
        {
            bool bRet = false;
            foreach (CtmListViewItem item in ctmListView.Items)
            {
                if (item.InitialChecked != item.Checked)
                {
                    bRet = true;
                    break;
                }
            }
            return bRet;
        }
        /// <summary>
        /// Counts checked items. Saving the composition flags requires at least three.
        /// </summary>
        public int getCheckedCount()
        {
            int nRet = 0;
            for (int i = 0; i < ctmListView.Items.Count; i++)
            {
                if (ctmListView.Items[i].Checked)
                {
                    nRet++;
                }
            }
            return nRet;
        }
        /// <summary>
        /// Pastes files into dstPath through the paste delegates. It is async void, so callers get
        /// control back at the first await and cannot wait for the copy to finish. Overwrite
        /// handling belongs to the delegate object: this method only pre-scans for a name clash and
        /// hands the result, along with the overwrite preference, to that object. Exceptions are
        /// shown in an error box.
        /// </summary>
        public async void pasteFileFunc(List<System.String> srcFileNameList, System.String dstPath, enumCopyCutType eCopyCutType)
        {
            DialogResult dialogResult = DialogResult.Cancel;
            string m_sDuplicationSaveFileMultiple = "";
            bool m_bMessageBoxDialogWarningMultipleDisplay = true;
            string stOverWrite = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Warning/FileOverWriteAlert");
            try
            {
                // Only multi-file pastes are pre-scanned, and the loop stops at the first source
                // whose name already exists in dstPath. dialogResult becomes OK once an earlier
                // name was found free. So [a, b] where b clashes gives dst/b and OK, while [b, a]
                // gives dst/b and Cancel. With no clash the path ends empty and the result is OK.
                // A single-file paste keeps Cancel and an empty path.
                if (srcFileNameList.Count > 1)
                {
                    for (int i = 0; i < srcFileNameList.Count; i++)
                    {
                        m_sDuplicationSaveFileMultiple = dstPath + "/" + Path.GetFileName(srcFileNameList[i]);
                        if (File.Exists(m_sDuplicationSaveFileMultiple))
                        {
                            break;
                        }
                        m_sDuplicationSaveFileMultiple = "";
                        dialogResult = DialogResult.OK;
                    }
                }
                FuncMenuEditDetailXE fme = new FuncMenuEditDetailXE(ctmListView);
                ProgressStatusDialogNormal mProgressStatusDialog = new ProgressStatusDialogNormal(srcFileNameList.Count, fme.PasteDelegateThreadFuncStart, fme.PasteDelegatThreadFuncNext, fme.PasteDelegateThreadFuncEnd);
                fme.files = srcFileNameList;
                fme.stOverWrite = stOverWrite;
                fme.m_bMessageBoxDialogWarningMultipleDisplay = m_bMessageBoxDialogWarningMultipleDisplay;
                fme.dstPath = dstPath;
                fme.m_dialogResult = dialogResult;
                fme.m_sDuplicationSaveFileMultiple = m_sDuplicationSaveFileMultiple;
                fme.eCopyCutType = eCopyCutType;
                if (mProgressStatusDialog != null)
                {
                    mProgressStatusDialog.Finish += HandleFinishProgressDialog;
                    await new CtmModalWnd(mProgressStatusDialog) { ParentWnd = this.Window }.RunModal();
                    mProgressStatusDialog.Finish -= HandleFinishProgressDialog;
                    int cnt = mProgressStatusDialog.ResultCount;
                    int ret = mProgressStatusDialog.retCode;
                    mProgressStatusDialog = null;
                }
                // The delegate object reports whether files changed, and only then is the
                // thumbnail cache rebuilt.
                if (fme.bRefreshListView == true)
                {
                    ctmListView.thumbnailCacheRebuildForce();
                }
            }
            catch (Exception ex)
            {
                MessageBoxDialogOK m = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", ex.Message, null, true);
                m.RunModal();
                m.Dispose();
            }
        }
        /// <summary>
        /// Deletes the current selection. Passing null selects that mode in the overload.
        /// </summary>
        public async Task<bool> deleteFileFunc()
        {
            return await deleteFileFunc(null);
        }
        /// <summary>
        /// Deletes either the selection (strFileName null) or one named file. Apart from the
        /// all-locked shortcut, it returns true only when the delete task ends with return code 0,
        /// and a cancelled prompt returns false. File watching is paused and the semaphore held
        /// while the modal delete runs. Any error message is shown only after both are released.
        /// </summary>
        public async Task<bool> deleteFileFunc(string strFileName)
        {
            bool bCheckWarningDialg = true;
            bool ret = false;
            DialogResult dialogResult = DialogResult.OK;
            bool bLockStatus = false;
            string strWarningValue = null;
            string sWarningMessageIDStringTxt = "E_STR_THUMB_MESSAGE_SELDEL";
            // When every selected item is locked there is nothing to delete, so the method reports
            // success without prompting. An empty selection satisfies 0 == 0 and takes the same
            // path.
            if (strFileName == null)
            {
                int cntLocked = 0;
                foreach (CtmListViewItem item in ctmListView.SelectedItems)
                {
                    if (item.Lock == true)
                    {
                        cntLocked++;
                    }
                }
                if (cntLocked == ctmListView.SelectedItems.Count)
                {
                    return true;
                }
            }
            var WarningValue = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Warning/FileDeleteAlert");
            string dir = Path.GetDirectoryName(strFileName);
            // When locked files are in the selection, a separate prompt text and a separate "don't
            // warn again" preference are used, because locked files are skipped rather than
            // deleted.
            if (strFileName == null)
            {
                if (checkLockFiles())
                {
                    sWarningMessageIDStringTxt = "E_STR_THUMB_MESSAGE_UNLOCKDEL";
                    strWarningValue = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Warning/FileDeleteAlertWithLock");
                    bLockStatus = true;
                }
            }
            // A stored "0" disables the matching prompt: FileDeleteAlert for ordinary deletes,
            // FileDeleteAlertWithLock when locked files are selected. Any other value, null
            // included, keeps the prompt.
            if ((WarningValue == "0")
                && (bLockStatus == false))
            {
                bCheckWarningDialg = false;
            }
            if ((strWarningValue == "0")
                && (bLockStatus != false))
            {
                bCheckWarningDialg = false;
            }
            if (bCheckWarningDialg == true)
            {
                MessageBoxDialogWarningSingular m = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_WARNING", sWarningMessageIDStringTxt);
                var parentView = this.Window.Handler.PlatformView;
                dialogResult = m.RunModal();
                // Ticking the dialog's check box turns off that specific warning and also writes
                // "0" to Preference/AllWarning.
                if (m.IsChecked)
                {
                    if (bLockStatus == true)
                    {
                        PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Warning/FileDeleteAlertWithLock", "0", true);
                    }
                    else
                    {
                        PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Warning/FileDeleteAlert", "0", true);
                    }
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Preference/AllWarning", "0", true);
                }
            }
            if (dialogResult != DialogResult.OK)
            {
                return ret;
            }
            AppDelegate appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
            appDelegate.PauseFileWatch = true;
            String errorString = "";
            SemaphoreTree0.Wait();
            List<string> sendFilePathList = new List<string>();
            // Locked items are left out of the list sent to the delete task. A named file is sent
            // as-is, without a lock check.
            if (strFileName == null)
            {
                foreach (CtmListViewItem item in ctmListView.SelectedItems)
                {
                    if (item.Lock == false)
                    {
                        sendFilePathList.Add(item.FileName);
                    }
                }
            }
            else
            {
                sendFilePathList.Add(strFileName);
            }
            List<string> deletedFiles = new List<string>();
            FuncMenuEditDetail fme = new FuncMenuEditDetail(ctmListView);
            // The dialog is created with a count of 1 and starts at 40 percent, because the whole
            // file list goes to the delegates as a single step.
            ProgressStatusDialogNormal mProgressStatusDialog = new ProgressStatusDialogNormal(1, fme.DeleteDelegateThreadFuncStart, fme.DeleteDelegatThreadFuncNext, fme.DeleteDelegateThreadFuncEnd);
            fme.files = sendFilePathList;
            if (mProgressStatusDialog != null)
            {
                mProgressStatusDialog.Finish += HandleFinishProgressDialog;
                mProgressStatusDialog.StartCompletePercentage = 40;
                await new CtmModalWnd(mProgressStatusDialog) { ParentWnd = this.Window }.RunModal();
                mProgressStatusDialog.Finish -= HandleFinishProgressDialog;
                int cnt = mProgressStatusDialog.ResultCount;
                if (mProgressStatusDialog.retCode == 0)
                {
                    deletedFiles = fme.deletedFiles;
                    ret = true;
                }
                else
                {
                    errorString = fme.errorString;
                }
                mProgressStatusDialog.Finish -= HandleFinishProgressDialog;
                mProgressStatusDialog = null;
            }
            // Runs even after a failed delete, in which case deletedFiles is still the empty list
            // created above.
            appDelegate.ReviewAllFiles2Trash(deletedFiles);
            SemaphoreTree0.Release();
            appDelegate.PauseFileWatch = false;
            if (errorString.Length > 0)
            {
                MessageBoxDialogOK m = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", errorString, null, true);
                m.RunSheetModal(this.Window);
                m.Dispose();
            }
            return ret;
        }
        /// <summary>
        /// True when at least one selected item is locked. It keeps scanning after a hit, so it
        /// always walks the whole selection.
        /// </summary>
        public bool checkLockFiles()
        {
            bool bret = false;
            foreach (CtmListViewItem item in ctmListView.SelectedItems)
            {
                if (item.Lock == true)
                {
                    bret = true;
                }
            }
            return bret;
        }
        /// <summary>
        /// Creates a new, uniquely named subfolder under the selected folder and refreshes the
        /// tree. An empty name from makeNewFolderName shows the localized system-error text, with
        /// built-in English as the fallback when the string table has none. Exceptions from
        /// CreateDirectory show their own message.
        /// </summary>
        private async void makeNewFolderFunc()
        {
            StringTxtData sData = Utility.GetStringTxt4Control("E_STR_MSGDLG_ERR_SYSTEM_ERR");
            string errorMsg = "A system error has occurred. Please restart the computer.";
            if (sData != null && sData.Text != null && sData.Text != "")
            {
                errorMsg = sData.Text;
            }
            System.String path = GetSelectedFolderPath();
            if (!String.IsNullOrEmpty(path))
            {
                try
                {
                    System.String newPath = makeNewFolderName(path);
                    if (newPath != "")
                    {
                        Directory.CreateDirectory(newPath);
                        updateCurrentTreeView();
                    }
                    else
                    {
                        MessageBoxDialogOK m = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", errorMsg, null, true);
                        m.RunModal();
                        m.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    MessageBoxDialogOK m = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", ex.Message, null, true);
                    m.RunModal();
                    m.Dispose();
                }
            }
        }
        /// <summary>
        /// Picks a free folder name: the localized base name first, then " (2)", " (3)" and so on.
        /// Example: with "Base" and "Base (2)" present, it returns "Base (3)". It returns empty
        /// when the base name has no localized text or the counter reaches Int32.MaxValue, and the
        /// caller treats empty as failure.
        /// </summary>
        private string makeNewFolderName(string sNewMakePath)
        {
            string ret = "";
            StringTxtData sData = Utility.GetStringTxt4Control("E_STR_THUMB_DIR_CONTEXT_NEWDIR");
            if (sData != null && sData.Text != null && sData.Text != "")
            {
                string sNewDir = sNewMakePath + "/" + sData.Text;
                ret = sNewDir;
                int i = 1;
                while (true)
                {
                    if (System.IO.Directory.Exists(ret) == false)
                    {
                        break;
                    }
                    i++;
                    ret = sNewDir + " (" + i + ")";
                    if (i == System.Int32.MaxValue)
                    {
                        ret = "";
                        break;
                    }
                }
            }
            return ret;
        }
        private void updateCurrentTreeView()
        {
        }
        private void updateParentTreeView()
        {
        }
        /// <summary>
        /// Makes a tree node drop its cached children so they are read again. A null node is
        /// ignored.
        /// </summary>
        public void updateTreeView(NSObject obj)
        {
            if (obj != null)
            {
                (obj as FileSystemItem).resetChildlen();
            }
        }

        public void UpdateTreeUpper(string strPath)
        {
        }
        /// <summary>
        /// Reloads the list, then the filter text. UpdateDisplayItems is not awaited, so
        /// UpdateDisplayFilter runs as soon as the reload reaches its first await.
        /// </summary>
        private void updateCurrentListView()
        {
            UpdateDisplayItems(false);
            UpdateDisplayFilter();
        }

        /// <summary>
        /// Pending clipboard operation: Copy, Cut or None. It goes back to None after every paste
        /// attempt, so a cut can be pasted only once.
        /// </summary>
        private enumCopyCutType _eCopyCutType = enumCopyCutType.None;
        /// <summary>
        /// Starts a new copy or cut by forgetting any pending operation and cut source, and by
        /// clearing the shared clipboard text.
        /// </summary>
        private void CopyFunc(string[] fileStrings, bool isCopyOrCut, bool isDirectory)
        {
            _eCopyCutType = enumCopyCutType.None;
            _cutSrcParentObject = null;
            Microsoft.Maui.ApplicationModel.DataTransfer.Clipboard.Default.SetTextAsync(null);
            NSArray fileArray = NSArray.FromStrings(fileStrings);
        }
        private void PasteFunc()
        {
            NSArray fileArray = null;
            if (fileArray == null || fileArray.Count <= 0)
            {
                _eCopyCutType = enumCopyCutType.None;
                _cutSrcParentObject = null;
                return;
            }
            if (_eCopyCutType == enumCopyCutType.None)
            {
                _eCopyCutType = enumCopyCutType.Copy;
            }
            var bIsDirectory = false;
            if (fileArray.Count == 1)
            {
                string dttString = GetStringFromIntPtr(fileArray.ValueAt(0));
                bIsDirectory = IsDirectoryPath(dttString);
            }
            var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
            appDelegate.PauseFileWatch = true;
            SemaphoreTree0.Wait();
            if (bIsDirectory)
            {
                string sourceDirName = GetStringFromIntPtr(fileArray.ValueAt(0));
                string destDirName = GetSelectedFolderPath();
                pasteFolderFunc(sourceDirName, destDirName, _eCopyCutType);
                updateCurrentTreeView();
                updateTreeView(_cutSrcParentObject);
            }
            else
            {
                // File to Folder
                List<string> srcFileNameList = new List<string>();
                for (uint i = 0; i < fileArray.Count; i++)
                {
                    string strVal = GetStringFromIntPtr(fileArray.ValueAt(i));
                    srcFileNameList.Add(strVal);
                }
                string dstPath = GetSelectedFolderPath();
                pasteFileFunc(srcFileNameList, dstPath, _eCopyCutType);
                updateCurrentTreeView();
                updateCurrentListView();
            }
            SemaphoreTree0.Release();
            appDelegate.PauseFileWatch = false;
            if (_eCopyCutType != enumCopyCutType.None)
            {
                _eCopyCutType = enumCopyCutType.None;
                _cutSrcParentObject = null;
            }
        }
        /// <summary>
        /// Pastes a whole folder. Pasting into the source itself or into one of its subfolders is
        /// refused with an error. Otherwise the destination becomes destDir/sourceName (via
        /// isExistsFolder), and if that folder already exists the user confirms the overwrite. Copy
        /// merges files into it. Cut moves them, unlocking locked files and folders first and
        /// relocking the moved copies afterwards. Exceptions show their message.
        /// </summary>
        private async void pasteFolderFunc(string sourceDirName, string destDirName, enumCopyCutType eCopyCutType)
        {
            try
            {
                if (isSubFolder(sourceDirName, destDirName))
                {
                    MessageBoxDialogOK m1 = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", "E_STR_THUMB_MESSAGE_NOTCREATEFILE", null, false);
                    m1.RunModal();
                    m1.Dispose();
                }
                else
                {
                    DialogResult dialogResult = DialogResult.OK;
                    if (isExistsFolder(sourceDirName, ref destDirName))
                    {
                        MessageBoxDialogWarningSingular m1 = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_OVERWRITE_MSG1", destDirName);
                        var parentView = this.Window.Handler.PlatformView;
                        dialogResult = m1.RunModal();
                    }
                    // All files below the source, recursively, plus the distinct folders that
                    // contain them. A folder with no files anywhere below it appears in neither
                    // list.
                    var lstFile = Directory.GetFiles(sourceDirName, "*.*", SearchOption.AllDirectories).ToList();
                    List<String> objCopyDestFileList = lstFile.Select(ex => Path.GetDirectoryName(ex)).Distinct().ToList();
                    if (dialogResult == DialogResult.OK)
                    {
                        // Maps each source path to the destination by string replacement. Example:
                        // source /a/x and destination /b/x turn /a/x/s/p.jpg into /b/x/s/p.jpg.
                        // copyDirectory copies only the files and folders found in these lists.
                        List<string> copyLstFile = lstFile.Select(ex => ex.Replace(sourceDirName, destDirName)).ToList();
                        List<String> copyDestFileList = copyLstFile.Select(ex => Path.GetDirectoryName(ex)).Distinct().ToList();
                        if (eCopyCutType == enumCopyCutType.Copy)
                        {
                            copyDirectory(sourceDirName, destDirName, copyLstFile, copyDestFileList);
                        }
                        else if (eCopyCutType == enumCopyCutType.Cut)
                        {
                            // A locked source folder ends the cut without a message.
                            NSFileAttributes att = null;
                            if (NSUtility.IsFileDirLocked(sourceDirName, ref att))
                            {
                                return;
                            }
                            // After unlocking each locked file and folder, its original attributes
                            // are saved here, keyed by source path, so the move can delete the
                            // originals.
                            Dictionary<string, NSFileAttributes> dstDirLockStatus = new Dictionary<string, NSFileAttributes>();
                            foreach (var fileName in lstFile)
                            {
                                att = null;
                                if (NSUtility.IsFileDirLocked(fileName, ref att))
                                {
                                    NSUtility.UnlockFileDir(fileName, ref att);
                                    dstDirLockStatus.Add(fileName, att);
                                }
                            }
                            foreach (var dirName in objCopyDestFileList)
                            {
                                att = null;
                                if (NSUtility.IsFileDirLocked(dirName, ref att))
                                {
                                    NSUtility.UnlockFileDir(dirName, ref att);
                                    dstDirLockStatus.Add(dirName, att);
                                }
                            }
                            moveDirectory(sourceDirName, destDirName);
                            if (dstDirLockStatus.Count > 0)
                            {
                                // Each saved attribute set is reapplied at the moved path.
                                // Failures are only logged.
                                foreach (var item in dstDirLockStatus)
                                {
                                    string dstPath = item.Key.Replace(sourceDirName, destDirName);
                                    if (item.Value != null)
                                    {
                                        NSError error = null;
                                        if (!NSFileManager.DefaultManager.SetAttributes(item.Value, dstPath, out error))
                                        {
                                            LanveNorUtility.Log(" failed to lock[3] dstPath=" + dstPath + ", err=" + error, false);
                                        }
                                        else
                                        {
                                            LanveNorUtility.Log(" locked[3] dstPath=" + dstPath, false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxDialogOK m = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", ex.Message, null, true);
                m.RunModal();
                m.Dispose();
            }
        }
        /// <summary>
        /// Classifies a pasted path: false for an existing file, true for anything else, including
        /// a path that does not exist.
        /// </summary>
        private bool IsDirectoryPath(string path)
        {
            bool bIsUrl = false;
            if (File.Exists(path))
            {
                return bIsUrl;
            }
            else
            {
                bIsUrl = true;
                return bIsUrl;
            }
        }
        /// <summary>
        /// Turns a CFString handle taken from an NSArray slot into a managed string.
        /// </summary>
        private String GetStringFromIntPtr(IntPtr intPtr)
        {
            string srcPath = CoreFoundation.CFString.FromHandle(intPtr);
            return srcPath;
        }
        private string GetSelectedFolderPath()
        {
            return null;
        }
        private string GetSelectedFolderParentPath()
        {
            return null;
        }
        /// <summary>
        /// Creates dstpath only when it is missing, then copies the attributes of attributePath
        /// onto it. An existing folder keeps its own attributes.
        /// </summary>
        private void MakeDirectory(string dstpath, string attributePath)
        {
            if (!Directory.Exists(dstpath))
            {
                System.IO.Directory.CreateDirectory(dstpath);
                File.SetAttributes(dstpath, File.GetAttributes(attributePath));
            }
        }
        /// <summary>
        /// Copies one file with overwrite, working around read-only flags. It clears read-only on
        /// the source and on an existing destination, copies, and marks both read-only if either
        /// had been. Example: a read-only source over a writable destination leaves both read-only.
        /// Setting Normal also replaces every other attribute bit. A missing source does nothing,
        /// and if File.Copy throws the cleared flags are not restored.
        /// </summary>
        public static void ContextMenuCopyFile(string sourceDirName, string destDirName)
        {
            FileInfo srcFile = new FileInfo(sourceDirName);
            FileInfo destFile = new FileInfo(destDirName);
            bool hasReadOnly = false;
            if (srcFile.Exists)
            {
                if ((srcFile.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    hasReadOnly = true;
                    srcFile.Attributes = FileAttributes.Normal;
                }
                if (destFile.Exists)
                    if ((destFile.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        hasReadOnly = true;
                        destFile.Attributes = FileAttributes.Normal;
                    }
                File.Copy(sourceDirName, destDirName, true);
                if (hasReadOnly)
                {
                    srcFile.Attributes = FileAttributes.ReadOnly;
                    destFile.Attributes = FileAttributes.ReadOnly;
                }
            }
        }
        /// <summary>
        /// Recursively copies sourceDirName into destDirName, limited to the precomputed lists. A
        /// file is copied only if its destination path is in copyDestFileList. A subfolder is
        /// entered only if some entry in copyDestDirList starts with that subfolder's destination
        /// path. The destination folder is created first and takes the source folder's attributes.
        /// </summary>
        public void copyDirectory(string sourceDirName, string destDirName, List<String> copyDestFileList, List<String> copyDestDirList)
        {
            MakeDirectory(destDirName, sourceDirName);
            // Ensures a trailing separator so file and folder names can be appended directly.
            if (destDirName[destDirName.Length - 1] != Path.DirectorySeparatorChar)
                destDirName = destDirName + Path.DirectorySeparatorChar;

            foreach (var item in Directory.GetFiles(sourceDirName))
            {
                string destfileName = destDirName + Path.GetFileName(item);
                // Linear search for each file, so the cost grows with the number of files times
                // the list size.
                if (copyDestFileList.Where(ex => ex == destfileName).ToList().Count() > 0)
                {
                    ContextMenuCopyFile(item, destfileName);
                }
            }
            foreach (string subDirName in Directory.GetDirectories(sourceDirName))
            {
                var dirName = destDirName + Path.GetFileName(subDirName);
                var dirLen = dirName.Length;
                int count = 0;
                // 移動先のフォルダ名配下にファイルがあるディレクトリだけ処理する
                foreach (var ex in copyDestDirList)
                {
                    if (ex.Length >= dirLen && ex.Substring(0, dirLen) == dirName)
                    {
                        count++;
                    }
                }
                if (count > 0)
                {
                    copyDirectory(subDirName, dirName, copyDestFileList, copyDestDirList);
                }
            }
        }

        /// <summary>
        /// Moves a folder tree by copy and delete. Each file is copied with ContextMenuCopyFile and
        /// then deleted, subfolders are handled recursively, and the emptied source is removed. An
        /// existing destination is merged into and keeps its attributes; a new one takes the
        /// source's.
        /// </summary>
        private void moveDirectory(string sourceDirName, string destDirName)
        {
            if (!Directory.Exists(destDirName))
            {
                System.IO.Directory.CreateDirectory(destDirName);
                File.SetAttributes(destDirName, File.GetAttributes(sourceDirName));
            }

            if (destDirName[destDirName.Length - 1] != Path.DirectorySeparatorChar)
                destDirName = destDirName + Path.DirectorySeparatorChar;

            foreach (string fileName in Directory.GetFiles(sourceDirName))
            {
                ContextMenuCopyFile(fileName, destDirName + Path.GetFileName(fileName));
                ContextMenuDeleteFile(fileName);
            }
            foreach (string subDirName in Directory.GetDirectories(sourceDirName))
            {
                moveDirectory(subDirName, destDirName + Path.GetFileName(subDirName));
            }
            System.IO.Directory.Delete(sourceDirName, true);
        }
        /// <summary>
        /// Deletes a file, clearing read-only first so deletion is allowed. A missing file is
        /// ignored.
        /// </summary>
        public static void ContextMenuDeleteFile(string stFilePath)
        {
            FileInfo file = new FileInfo(stFilePath);
            if (file.Exists)
            {
                if ((file.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    file.Attributes = FileAttributes.Normal;
                }
                file.Delete();
            }
        }
        /// <summary>
        /// Returns true when destDirName equals sourceDirName or lies inside it, comparing
        /// '/'-separated segments position by position. Example: source /a/b and dest /a/b/c give
        /// ["",a,b] and ["",a,b,c]; all compared segments match, so the result is true. The first
        /// test returns false once dest runs out of segments before source, which also keeps
        /// arrDest[i] in range. Source /a/b/c with dest /a/b stops at i = 2.
        /// </summary>
        private bool isSubFolder(string sourceDirName, string destDirName)
        {
            bool isSub = true;
            string[] arrSource = sourceDirName.Split('/');
            string[] arrDest = destDirName.Split('/');
            for (int i = 0; i < arrSource.Length; i++)
            {
                if ((i != (arrSource.Length - 1)) && (i == (arrDest.Length - 1)))
                {
                    isSub = false;
                    break;
                }
                if (!arrSource[i].Equals(arrDest[i]))
                {
                    isSub = false;
                    break;
                }
            }
            return isSub;
        }
        /// <summary>
        /// Rewrites destDirName as destDirName plus the source folder's last segment, and reports
        /// whether that folder exists. Example: source /a/photos and dest /b give /b/photos. The
        /// rewrite happens even when the folder does not exist, so the paste always targets the
        /// subfolder.
        /// </summary>
        private bool isExistsFolder(string sourceDirName, ref string destDirName)
        {
            bool isExists = false;
            string dstName = destDirName;
            string[] arrSource = sourceDirName.Split('/');
            dstName += "/" + arrSource[arrSource.Length - 1];
            if (Directory.Exists(dstName))
            {
                isExists = true;
            }
            destDirName = dstName;
            return isExists;
        }

        private bool CtmIsPasteState()
        {
            NSArray fileArray = null;
            if (fileArray == null || fileArray.Count <= 0)
            {
                _eCopyCutType = enumCopyCutType.None;
                return false;
            }
            if (_eCopyCutType == enumCopyCutType.None)
            {
                _eCopyCutType = enumCopyCutType.Copy;
            }
            return true;
        }

        private async void deleteFolderFunc()
        {
            var path = GetSelectedFolderPath();
            if (String.IsNullOrEmpty(path))
            {
                return;
            }
            MessageBoxDialogWarningSingular m = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_WARNING", "E_STR_THUMB_MESSAGE_DELFOLDER");
            var parentView = this.Window.Handler.PlatformView;
            DialogResult dialogResult = m.RunModal();
            if (dialogResult == DialogResult.OK)
            {
                try
                {
                    NSMutableArray urls = new NSMutableArray();
                    urls.Add(NSUrl.FromFilename(path));
                    string[] allFolder = Directory.GetFiles(path);
                }
                catch (Exception ex)
                {
                    MessageBoxDialogOK m1 = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", ex.Message, null, true);
                    m1.RunModal();
                    m1.Dispose();
                }
            }
        }
        /// <summary>
        /// Stepper handler: value n gives magnification 1/2^n, so 1 gives 0.5, 0 gives 1 and -1
        /// gives 2. It leaves fit mode, records n in m_preZoom and switches the stepper to scale
        /// display.
        /// </summary>
        private void HandleStepValueChangedXw(object sender, EventArgs e)
        {
            var stepper = sender as CtmTextStepper;
            pictureBoxXw.FitIn = false;
            var zoomValue = stepper.IntValue;
            m_preZoom = zoomValue;
            float fMagnification = (float)(1.0 / Math.Pow(2.0, zoomValue));
            pictureBoxXw.Magnification = fMagnification;
            stepper.DisplayType = CtmTextStepper.TYPES.SCALE;
            frmToolStripBottom.ImageZoomXController().Zoom(fMagnification);
        }
        /// <summary>
        /// Keeps the toolbar in step with the picture box. The stepper switches to rate display
        /// showing the new magnification, and the zoom control follows.
        /// </summary>
        private void HandleMagnificationChangedXw(object sender, EventArgs e)
        {
            frmToolStripBottom.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN_XW).DisplayType = CtmTextStepper.TYPES.RATE;
            frmToolStripBottom.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN_XW).FloatValue = pictureBoxXw.Magnification;
            frmToolStripBottom.ImageZoomXController().Zoom(pictureBoxXw.Magnification);
        }
        /// <summary>
        /// Pans the preview by dragging, except while the loupe lock is on. The drag delta is
        /// subtracted from the scroll origin so the image follows the pointer, with Y inverted for
        /// a flipped view. The result is clamped to [0, content - viewport]. If the content fits on
        /// an axis, that axis stays at 0.
        /// </summary>
        private void HandlePictDragged(object sender, PictDraggedEventArgs e)
        {
            if (m_bLoupeLockActive == true)
            {
                return;
            }
            nfloat difX = (nfloat)(e.Location.X - e.OldLocation.X);
            nfloat difY = (nfloat)(e.Location.Y - e.OldLocation.Y);

            var pictBox = sender as CtmPictureBoxXw;
            var oldRect = pictBox.EnclosingScrollView;
            var crntRect = new Rect(oldRect.ScrollX, oldRect.ScrollY, oldRect.Width, oldRect.Height);
            // Content size at the current zoom. Example: a width of 4000 at 0.5 gives 2000. With
            // an 800-wide viewport, X is clamped to 0..1200, so a pan to 1250 stops at 1200.
            var basePtX = pictBox.PixelSize * pictBox.Magnification;
            Point newPoint = crntRect.Location;

            if ((sender as CtmPictureBoxXw).IsFlipped == true)
            {
                difY *= -1;
            }
            newPoint.X = newPoint.X - difX;
            newPoint.Y = newPoint.Y - difY;
            if (basePtX.Width <= crntRect.Width)
            {
                newPoint.X = 0;
            }
            else if (newPoint.X > (basePtX.Width - crntRect.Width))
            {
                newPoint.X = (basePtX.Width - crntRect.Width);
            }
            else if (newPoint.X < 0)
            {
                newPoint.X = 0;
            }
            if (basePtX.Height <= crntRect.Height)
            {
                newPoint.Y = 0;
            }
            else if (newPoint.Y > (basePtX.Height - crntRect.Height))
            {
                newPoint.Y = (basePtX.Height - crntRect.Height);
            }
            else if (newPoint.Y < 0)
            {
                newPoint.Y = 0;
            }
            pictBox.ScrollToAsyncOnMainThread(newPoint.X, newPoint.Y, false);
        }
        /// <summary>
        /// Applies a power-of-two zoom, where iValue n gives 1/2^n (0 gives 1, -2 gives 4). It sets
        /// the stepper to n so the toolbar matches. Nothing happens without an image.
        /// </summary>
        private void ZoomPictBox(int iValue)
        {
            if (pictureBoxXw.Image == null)
            {
                return;
            }
            pictureBoxXw.FitIn = false;
            var stepper = frmToolStripBottom.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN_XW);
            stepper.IntValue = iValue;
            float fMagnification = (float)(1.0 / Math.Pow(2.0, iValue));
            pictureBoxXw.Magnification = fMagnification;
            stepper.DisplayType = CtmTextStepper.TYPES.SCALE;
            m_preZoom = iValue;
            frmToolStripBottom.ImageZoomXController().Zoom(fMagnification);
        }
        /// <summary>
        /// Applies a preset zoom by indexing m_zoomMapMw with the enum's integer value, turns fit
        /// mode off and remembers the preset in m_preDisplayRatio. m_preZoom receives the same
        /// integer, which marks the view as not in fit mode. DispatchDispRectUpdated then reports
        /// the new view rect so the saved scroll point can update.
        /// </summary>
        private void ZoomPictBoxCmb(E_ZOOM_SIZE size)
        {
            if (pictureBoxXw == null)
            {
                return;
            }
            if (pictureBoxXw.Image == null)
            {
                return;
            }
            pictureBoxXw.FitIn = false;
            pictureBoxXw.IsFitIn = false;
            float fMagnification_tmp = m_zoomMapMw[(int)size];
            pictureBoxXw.Magnification = fMagnification_tmp;
            frmToolStripBottom.ImageZoomXController().Zoom(pictureBoxXw.Magnification);
            m_preDisplayRatio = size;
            m_preZoom = (int)size;
            pictureBoxXw.DispatchDispRectUpdated();
        }
        /// <summary>
        /// Turns on fit-to-window and records PRE_ZOOM_FIT so later selection changes keep fitting.
        /// The zoom control shows whatever magnification the picture box then reports.
        /// </summary>
        private void ActionFitIn()
        {
            if (pictureBoxXw.Image == null)
            {
                return;
            }
            pictureBoxXw.FitIn = true;
            m_preZoom = PRE_ZOOM_FIT;
            frmToolStripBottom.ImageZoomXController().Zoom(pictureBoxXw.Magnification);
        }
        /// <summary>
        /// Switches to actual size: exponent 0, magnification 1.
        /// </summary>
        private void ActionZoom()
        {
            if (pictureBoxXw.Image == null)
            {
                return;
            }
            pictureBoxXw.FitIn = false;
            m_preZoom = 0;
            ZoomPictBox(0);
            frmToolStripBottom.ImageZoomXController().Zoom(pictureBoxXw.Magnification);
        }
        /// <summary>
        /// Switches the preview layout. Undefined clears the image, hides the preview pane
        /// (Subviews[0], placed first by AwakeFromNib) and rebuilds the list renderer from the list
        /// button's state. The other two states show the pane and set the split direction. Bottom
        /// zoom controls are enabled only when an image is loaded. The image is rebuilt only when
        /// leaving Undefined.
        /// </summary>
        private void HandleToggleDispThumb(E_DISP_THUMB_STATUS eDispThumbStatus)
        {
            bool bEnableToolStrip = false;
            E_DISP_THUMB_STATUS m_eDispStatus_Pre = m_eDispStatus;
            m_eDispStatus = eDispThumbStatus;
            splChangeDisp.eDispThumbStatus = eDispThumbStatus;
            ctmListView.m_eThumbType = eDispThumbStatus;
            if (eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_Undefined)
            {
                pictureBoxXw.clearImage(true);
                bEnableToolStrip = false;
                if (frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_LIST).State == true)
                {
                    TilesRenderer renderer = new TilesRenderer();
                    ctmListView.SetRenderer(renderer);
                }
                else
                {
                    DefaultRenderer renderer = new DefaultRenderer();
                    int thumbSize = (int)frmToolStripBottom.Slider().Value;
                    // A slider value of 110 is not pushed to the list; any other value sets a
                    // square thumbnail size.
                    if (thumbSize != 110)
                    {
                        ctmListView.ThumbnailSize = new CoreGraphics.CGSize(thumbSize, thumbSize);
                    }
                    ctmListView.SetRenderer(renderer);
                }
                (splChangeDisp.Subviews[0]).IsVisible = false;
            }
            else if (eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
            {
                if (pictureBoxXw.Image != null)
                {
                    bEnableToolStrip = true;
                }
                (splChangeDisp.Subviews[0]).IsVisible = true;
                splChangeDisp.IsVertical = false;
                setSplitterPositionOfQuickCheck();
                if (pictureBoxXw.Image == null)
                {
                    pictureBoxXw.updatedScrollViewNoImageFrameSize();
                }
            }
            else if (eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_VERTICAL)
            {
                if (pictureBoxXw.Image != null)
                {
                    bEnableToolStrip = true;
                }
                (splChangeDisp.Subviews[0]).IsVisible = true;
                splChangeDisp.IsVertical = true;
                setSplitterPositionOfQuickCheck();
                if (pictureBoxXw.Image == null)
                {
                    pictureBoxXw.updatedScrollViewNoImageFrameSize();
                }
            }
            setEnabledFrmToolStripBottom(bEnableToolStrip);
            // 現在 Undefinedから別値への変更時にだけ Layout後の initImage
            // 実行が必要って塩梅なので調整。
            if (m_eDispStatus_Pre == E_DISP_THUMB_STATUS.E_DISP_Undefined)
            {
                initImage();
            }
        }
        /// <summary>
        /// Enables or disables the fit, actual-size, stepper and zoom controls together, so they
        /// always agree.
        /// </summary>
        private void setEnabledFrmToolStripBottom(bool bEnableFlag)
        {
            frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_FITIN_XW).Enabled = bEnableFlag;
            frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_ORIGINAL_SIZE_XW).Enabled = bEnableFlag;
            frmToolStripBottom.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN_XW).Enabled = bEnableFlag;
            frmToolStripBottom.ImageZoomXController().Enabled(bEnableFlag);
        }
        /// <summary>
        /// Renders the preview for the single selected frame. It clears the error label, then stops
        /// early when the preview is hidden or when there is no item. If the selection is not
        /// exactly one item, it stops with a no-selection or multi-selection message. Only SFF and
        /// SFF video frames are decoded; others get the no-image message. A decoded image is set on
        /// the picture box, the bottom zoom controls are enabled, and the SKImage is disposed after
        /// conversion.
        /// </summary>
        private void initImage()
        {
            lblPictBoxErrMsg.Text = "";
            lblPictBoxErrMsg.IsVisible = false;
            if (m_eDispStatus == E_DISP_THUMB_STATUS.E_DISP_Undefined)
            {
                setEnabledFrmToolStripBottom(false);
                return;
            }
            if (ctmListView.SelectedItems.Count != 1)
            {
                string slectString = "";
                if (ctmListView.SelectedItems.Count == 0)
                    slectString = "E_STR_INFO_IMAGE_NOT_SELECT";
                else
                    slectString = "E_STR_INFO_IMAGE_MULTI_SELECT";
                lblPictBoxErrMsg.Text = getStringText(slectString);
                lblPictBoxErrMsg.IsVisible = true;
                pictureBoxXw.clearImage(true);
                setEnabledFrmToolStripBottom(false);
                return;
            }
            if (m_preZoom == PRE_ZOOM_FIT)
            {
                pictureBoxXw.clearImage(true);
            }
            else
            {
                pictureBoxXw.clearImage(false);
            }
            CtmListViewItem item = GetCtmListViewOpenItem();
            if (item == null)
            {
                return;
            }
            SKImage image = null;
            SKImage image_Raw = null;
            SKImage image_Edit = null;
            if (checkDispImage(item))
            {
                // Decoding runs under Utility.m_CritSecBaseImage so it cannot overlap other
                // holders of that shared lock.
                lock (Utility.m_CritSecBaseImage)
                {
                    // Brightness path. It extracts the main image to AdjustBrightness.jpg under
                    // the app's Application Support Temp folder, replacing any old copy. It then
                    // reads that file's info and renders it through getEditImage. If reading fails
                    // with anything worse than a missing-tag warning, it first takes the rotated
                    // in-camera JPEG as a fallback.
                    if (AdjustBrightness == true)
                    {
                        string filePath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile) + "/Library/Application Support", LanveNorUtility.ExeProcessname.sExeProcessName)
                            + "/Temp" + "/AdjustBrightness.jpg";
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                        MainProcess.MainProcess.getInstance().extractMainImage(item.imageFileInfoItem.imageFileInfo, filePath);
                        FileIOManager.FileIOManager fileManager = new FileIOManager.FileIOManager();
                        ImageFileInfo outputImageFileInfo = new ImageFileInfo();
                        EmReturn emRet = fileManager.readFileInfo(
                                                           filePath,
                                                           outputImageFileInfo,
                                                           false,
                                                           null,
                                                           false,
                                                           false);
                        if (emRet != EmReturn.EM_RET_OK && emRet != EmReturn.EM_RET_WARN_NO_TAG)
                        {
                            MainProcess.MainProcess.getInstance().getInCameraJPEGImage(item.imageFileInfoItem.imageFileInfo, ref image_Raw);
                            Common.BusinessLogic.ImageRotate(ref image_Raw, item.imageFileInfoItem.imageFileInfo);
                            image_Edit = image_Raw;
                        }
                        getEditImage(outputImageFileInfo, ref image_Raw, item.imageFileInfoItem.imageFileInfo);
                        MainProcess.MainProcess.getInstance().finalizeEditImage(outputImageFileInfo);

                    }
                    else
                    {
                        // Normal path: the in-camera JPEG, rotated for display and stored in both
                        // locals.
                        MainProcess.MainProcess.getInstance().getInCameraJPEGImage(item.imageFileInfoItem.imageFileInfo, ref image_Raw);
                        Common.BusinessLogic.ImageRotate(ref image_Raw, item.imageFileInfoItem.imageFileInfo);
                        image_Edit = image_Raw;
                    }
                }
                // After the brightness path image_Edit is normally null, so the edited image in
                // image_Raw is rotated here instead.
                if (image_Edit != null)
                {
                    image = image_Edit;
                }
                else
                {
                    Common.BusinessLogic.ImageRotate(ref image_Raw, item.imageFileInfoItem.imageFileInfo);
                }
                ClassDllCapabilityData classDllCapabilityData = MainProcess.MainProcess.getInstance().getClassDllCapabilityData(item.imageFileInfoItem.imageFileInfo);
                // With a trimming mode, the displayed pixel size is cropped to the decoded image's
                // aspect ratio. For rotated sizes, width and height are swapped before the crop is
                // computed and the crop extents are swapped back afterwards, so PixelSize matches
                // what is shown.
                if (classDllCapabilityData != null && 0 < classDllCapabilityData.usTrimmingMode)
                {
                    ushort usCropLeft = 0;
                    ushort usCropUp = 0;
                    ushort usCropRight = 0;
                    ushort usCropDown = 0;
                    float fWidth = (float)item.ImageSize.Width;
                    float fHeight = (float)item.ImageSize.Height;

                    float fImgWidth;
                    float fImgHeight;
                    if (image != null)
                    {
                        fImgWidth = image.Width;
                        fImgHeight = image.Height;
                    }
                    else
                    {
                        fImgWidth = image_Raw.Width;
                        fImgHeight = image_Raw.Height;
                    }

                    bool bIsSizeRot = BusinessLogic.IsSizeRotate(item.imageFileInfoItem.imageFileInfo);
                    if (bIsSizeRot == true)
                    {
                        BusinessLogic.ChangeSizeWH(ref fWidth, ref fHeight);
                        BusinessLogic.ChangeSizeWH(ref fImgWidth, ref fImgHeight);
                    }
                    LanveNorUtility.getCropPosFromAspectRate((int)fWidth, (int)fHeight, LanveNorUtility.getAspectRateFromCropPos((ushort)fImgWidth, (ushort)fImgHeight, 0, 0), out usCropLeft, out usCropUp, out usCropRight, out usCropDown);
                    if (bIsSizeRot == false)
                    {
                        // PixelSize is the crop extent: right minus left, and down minus up.
                        pictureBoxXw.PixelSize = new Size((float)(usCropRight - usCropLeft), (float)(usCropDown - usCropUp));
                    }
                    else
                    {
                        pictureBoxXw.PixelSize = new Size((float)(usCropDown - usCropUp), (float)(usCropRight - usCropLeft));
                    }
                }
                else
                {
                    pictureBoxXw.PixelSize = new Size(item.ImageSize.Width, item.ImageSize.Height);
                }
                // image_Raw is preferred. In the normal path image and image_Raw are the same
                // object, so only one conversion and one Dispose happen.
                if (image_Raw != null)
                {
                    pictureBoxXw.Image = image_Raw.ToUIImage();
                    image_Raw.Dispose();
                    setEnabledFrmToolStripBottom(true);
                    return;
                }
                else if (image != null)
                {
                    pictureBoxXw.Image = image.ToUIImage();
                    image.Dispose();
                    setEnabledFrmToolStripBottom(true);
                    return;
                }
                lblPictBoxErrMsg.Text = getStringText("E_STR_MESSAGE_QUICK_NO_IMAGE");
                lblPictBoxErrMsg.IsVisible = true;
                setEnabledFrmToolStripBottom(false);
                return;
            }
            lblPictBoxErrMsg.Text = getStringText("E_STR_MESSAGE_QUICK_NO_IMAGE");
            lblPictBoxErrMsg.IsVisible = true;
            setEnabledFrmToolStripBottom(false);
        }
        /// <summary>
        /// Runs the edit pipeline to produce a display image. It loads capability data and fills
        /// adjustment parameters in analyse mode from the first-generation defaults. It then calls
        /// getEditImageMainX3I with CMD_JPEGGET, which returns the image through the ref parameter.
        /// Output size equals the image size times 1. A null imageFileInfo leaves image unchanged.
        /// </summary>
        private void getEditImage(ImageFileInfo imageFileInfo, ref SKImage image, ImageFileInfo imageFileInfoX3F)
        {
            if (imageFileInfo != null)
            {
                MainProcess.MainProcess.getInstance().getCapabilityDataClass(imageFileInfo);
                Ifd outputIfd = new Ifd();
                ClassAdjustmentParameters pstCameraParm = new ClassAdjustmentParameters();
                pstCameraParm.eProcessMode = EProcessMode.E_ANALYSE;
                IntPtr ptCallbackData = IntPtr.Zero;
                IntPtr pstCropInfo = IntPtr.Zero;
                stRECT rect;
                rect.left = 0;
                rect.top = 0;
                rect.right = 0;
                rect.bottom = 0;
                AdjustmentParametersIF paramIf = new AdjustmentParametersIF(imageFileInfo);
                paramIf.setBrirerelSection(E_SPPA_SELECT_GROUP.E_SPPA_SPPE_SELECT_GROUP_FULL4X5);
                MainProcess.MainProcess.getInstance().getAdjustmentParametersFirstGeneration(EmFilterMode.E_FILTER_ALL, 0, "無題", paramIf, ref pstCameraParm);
                // With no crop rectangle supplied, the full image size from FileIOUtility becomes
                // the rectangle.
                if (rect.right == 0)
                {
                    SKSize size = FileIOUtility.GetImageSize(imageFileInfo);
                    rect.right = (int)size.Width;
                    rect.bottom = (int)size.Height;
                }
                float fOutputResolutionMagnifi = 1f; // 1が等倍 2で二倍ということ
                pstCameraParm.usHeight = (ushort)Math.Round((rect.bottom * fOutputResolutionMagnifi));
                // Sizes are stored as ushort, so any dimension above 65535 would wrap.
                pstCameraParm.usWidth = (ushort)Math.Round((float)((ushort)rect.right * fOutputResolutionMagnifi));
                MainProcess.MainProcess.getInstance().getEditImageMainX3I(E_RPEventID.CMD_JPEGGET,
                                                                      pstCameraParm,
                                                                      imageFileInfo,
                                                                      progressBarCallBack,
                                                                      ImageEditEndCallBack,
                                                                      ptCallbackData,
                                                                      pstCropInfo,
                                                                      rect,
                                                                      this,
                                                                      out image,
                                                                      imageFileInfoX3F
                                                                      );
                paramIf.Dispose();
            }
        }
        /// <summary>
        /// Static progress callback, marked so native code can call it. It ignores the percentage
        /// and always returns iApp2DllNormalID.
        /// </summary>
        [MonoPInvokeCallback(typeof(funcPtrPercentage))]
        private static int progressBarCallBack(int iPercentage, IntPtr objData)
        {
            return MainProcess.MainProcess.getInstance().iApp2DllNormalID;
        }

        /// <summary>
        /// End-of-edit callback passed to getEditImageMainX3I. It does nothing, because the image
        /// comes back through the out parameter.
        /// </summary>
        public void ImageEditEndCallBack(IntPtr cpInputImage, IntPtr cpLensInfo, SKBitmap bmOutputImage
                                                  , stRECT rcInputImagePixel, IntPtr cpCamFile, int returnStatus, FuncImagePram param)
        {
        }
        /// <summary>
        /// Only SFF still or video frames can be previewed. Any other file type makes initImage
        /// show the no-image message.
        /// </summary>
        private bool checkDispImage(CtmListViewItem ctmListItem)
        {
            bool bRet = false;
            if (ctmListItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.E_TYPE_SFF || ctmListItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.E_TYPE_SFF_VIDEO)
            {
                bRet = true;
            }
            return bRet;
        }
        /// <summary>
        /// Places the split divider so the list pane is just large enough for one thumbnail plus
        /// margins, with bigger margins in list mode. Example: horizontal layout, a pane 700 high
        /// and 110-point thumbnails in normal mode give 700 - 110 - 40 - 10 = 540. The same value
        /// becomes m_fMaxMinPoint. In horizontal mode the list is also kept to one row.
        /// </summary>
        private void setSplitterPositionOfQuickCheck()
        {
            nfloat position = 0;
            int iOffsetBottom = 40;
            int iOffsetRight = 35; // 30(めもり)+余り分
            if (frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_LIST).State == true)
            {
                iOffsetBottom = 65;
                iOffsetRight = 170;
            }
            if (splChangeDisp.eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
            {
                position = (nfloat)(splChangeDisp.Frame.Height - ctmListView.ThumbnailSize.Height - iOffsetBottom - 10);//サムネイルリストの下にノンブルが来るのでこれだけとる。
            }
            else if (splChangeDisp.eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_VERTICAL)
            {
                position = (nfloat)(splChangeDisp.Frame.Width - ctmListView.ThumbnailSize.Width - iOffsetRight);
            }
            splChangeDisp.m_fMaxMinPoint = position;
            splChangeDisp.SetPositionOfDivider(position, 0);
            if (splChangeDisp.eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
            {
                ctmListView.navigationManager.displayOfOneHorizontalRow();
            }
        }
        /// <summary>
        /// Looks up a localized string by key and returns empty when the table has no entry.
        /// </summary>
        private string getStringText(string stringText)
        {
            StringTxtData sData = Utility.GetStringTxt4Control(stringText);
            if (sData != null)
            {
                return sData.Text;
            }
            return string.Empty;
        }
        /// <summary>
        /// A single click toggles between fit and the last preset. In fit mode it zooms to
        /// m_preDisplayRatio, centred on the click: the converted click point is scaled by new/old
        /// magnification, then half the viewport is subtracted. Example: a click at (400, 300) at
        /// 0.25, zooming to 100%, gives ratio 4 and point (1600, 1200). With an 800 x 600 viewport
        /// the view scrolls to (1200, 900). Outside fit mode the click returns to fit.
        /// </summary>
        private void HandlePictureBoxOneClicked(object sender, PictClickEventArgs e)
        {
            var view = sender as CtmPictureBoxXw;
            if (pictureBoxXw.FitIn)
            {
                Point ptPhysicalImagePoint = pictureBoxXw.ConvertPointFromView(e.Location);
                float fLastMagnification = pictureBoxXw.Magnification;
                m_preZoom = (int)m_preDisplayRatio;

                ZoomPictBoxCmb(m_preDisplayRatio);
                if (pictureBoxXw.Image != null)
                {
                    float ratio = pictureBoxXw.Magnification / fLastMagnification;
                    var pos = view.EnclosingScrollView;
                    var rect = new Rect(pos.ScrollX, pos.ScrollY, pos.Width, pos.Height);
                    ptPhysicalImagePoint.X = ptPhysicalImagePoint.X * ratio - rect.Width / 2.0f;
                    ptPhysicalImagePoint.Y = ptPhysicalImagePoint.Y * ratio - rect.Height / 2.0f;
                    pictureBoxXw.ScrollToAsyncOnMainThread(ptPhysicalImagePoint.X, ptPhysicalImagePoint.Y, false);
                }
            }
            else
            {
                ActionFitIn();
            }
        }
        // 切り取りを行う
        public void ActionCutListView()
        {
            // Cut: collects the selected items' file names in selection order and hands them to
            // CopyFunc with the copy flag false. Nothing happens without a selection.
            if (ctmListView.SelectedItems.Count == 0)
            {
                return;
            }
            String[] strings = new String[ctmListView.SelectedItems.Count];
            int i = 0;
            foreach (CtmListViewItem item in ctmListView.SelectedItems)
            {
                strings[i] = item.FileName;
                i++;
            }
            CopyFunc(strings, false, false);
        }
        // コピーを行う
        public void ActionCopyListView()
        {
            // Copy: same as the cut action, but with the copy flag true.
            if (ctmListView.SelectedItems.Count == 0)
            {
                return;
            }
            String[] strings = new String[ctmListView.SelectedItems.Count];
            int i = 0;
            foreach (CtmListViewItem item in ctmListView.SelectedItems)
            {
                strings[i] = item.FileName;
                i++;
            }
            CopyFunc(strings, true, false);
        }
        // 貼り付けを行う
        public void ActionPasteListView()
        {
            // Keeps file watching paused for the whole paste.
            var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
            appDelegate.PauseFileWatch = true;
            PasteFunc();
            appDelegate.PauseFileWatch = false;
        }
        // フォルダを削除を行う
        public void ActionDeleteFolderTreeView()
        {
            // Deletes the selected folder while holding the semaphore, with file watching paused.
            var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
            appDelegate.PauseFileWatch = true;
            SemaphoreTree0.Wait();
            deleteFolderFunc();
            SemaphoreTree0.Release();
            appDelegate.PauseFileWatch = false;
        }
        public CtmListView ListView
        {
            get
            {
                return ctmListView;
            }
        }
        public CtmListViewItem Item
        {
            get
            {
                return m_item;
            }
        }
        /// <summary>
        /// Toggled by adjustBrightness. initImage reads it to choose the edit-pipeline path.
        /// </summary>
        public bool AdjustBrightness
        {
            get
            {
                return m_isAdjustBrightness;
            }
            set
            {
                m_isAdjustBrightness = value;
            }
        }
        public bool isIgnoreRectChangeEvent
        {
            get
            {
                return m_isIgnoreRectChangeEvent;
            }
            set
            {
                m_isIgnoreRectChangeEvent = value;
            }
        }
        public bool isReOpenedXeWindow
        {
            get
            {
                return m_isReOpenedXeWindow;
            }
            set
            {
                m_isReOpenedXeWindow = value;
            }
        }
        public UIWindow GetUIWindow()
        {
            return _uiw;
        }
        /// <summary>
        /// InitializeComponent must run first, because InitializeController sets properties and
        /// handlers on controls it creates. The GCHandle is allocated only once per page.
        /// </summary>
        public X3IEditWindow(CtmListViewItem item)
        {
            InitializeComponent();
            InitializeController();
            m_item = item;
            if (_gchSelf.IsAllocated == false)
            {
                _gchSelf = GCHandle.Alloc(this);
            }
        }
        /// <summary>
        /// Preset magnifications indexed by E_ZOOM_SIZE's integer value. HandleDispRectChanged
        /// holds a matching switch, including 0.06 for 6.25%.
        /// </summary>
        float[] m_zoomMapMw = new float[] { 0.06f, 0.125f, 0.25f, 0.5f, 1, 2, 3, 4, 8, 16 };
        CtmListView ctmListView = new CtmListView(false);
        /// <summary>
        /// Minimum window width. openPreference adds 120 for large icons, once per call.
        /// </summary>
        double minWidth = 900;
        /// <summary>
        /// Attaches the list to its clip layout and scroll view each time the page appears, before
        /// the base handler runs.
        /// </summary>
        protected override void OnAppearing()
        {
            ctmListView.ClipView = AbsLayoutForList;
            ScrollViewList.contentView = ctmListView;
            base.OnAppearing();
        }
        /// <summary>
        /// Sizes the splitter to the page height minus both toolbars; at normal icon size the bars
        /// count as a fixed 52 points. Example: height 800 gives 800 - 52 - 52 = 696 at y = 52. The
        /// inner split then starts 20 lower with height 676. A negative style mask skips the
        /// full-screen adjustment.
        /// </summary>
        private void OnSizeChanged(object sender, EventArgs e)
        {
            var toolHeight = frmToolStripTop.Frame.Height;
            var bottomHeight = frmToolStripBottom.Frame.Height;
            if (CommonPreference.eCharIconSize == ECharIconSize.E_CHARICON_SIZE_NORMAL)
            {
                toolHeight = 52d;
                bottomHeight = 52d;
            }
            var height = this.Height - TITLE_BAR_OFFSET - toolHeight - bottomHeight;
            long windowStyle = MacOSUtilsMgr.GetWindowStyleMask(_uiw);
            if (windowStyle >= 0 && (windowStyle & 16384L) > 0) // Full Screen?
            {
                height = height + TITLE_BAR_OFFSET;
            }
            Layout.SetLayoutBounds(splitter, new Rect(0, toolHeight, 1, height));
            splitterViewLayout.SetLayoutBounds(splChangeDisp, new Rect(0, 20, 1, height - 20));
        }
        /// <summary>
        /// Called when the splitter moves. With the preview hidden, the list fills the split view;
        /// otherwise the divider is recomputed and subviews are laid out again. The list is redrawn
        /// in every case.
        /// </summary>
        private void OnSplitterThumb(object sender, EventArgs evt)
        {
            var rect = splChangeDisp.Frame;
            switch (m_eDispStatus)
            {
                case E_DISP_THUMB_STATUS.E_DISP_Undefined:
                    splChangeDispLayout.SetLayoutBounds(ScrollViewList, new Rect(0, 0, rect.Width, rect.Height));
                    break;
                case E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL:
                case E_DISP_THUMB_STATUS.E_DISP_VERTICAL:
                    setSplitterPositionOfQuickCheck();
                    splChangeDisp.AdjustSubviews();
                    break;
                default:
                    break;
            }
            ctmListView.Refresh();
        }
        /// <summary>
        /// Subscribes handlers and sets the defaults: every extension, no property filter, name
        /// ascending, preview Undefined, fit zoom, brightness off. Toolbar icon size and type come
        /// from the preferences.
        /// </summary>
        private void InitializeController()
        {
            HandlerChanged += OnHandlerChanged;
            ScrollViewList.SizeChanged += ScrollViewList_SizeChanged;
            ScrollViewList.Scrolled += ScrollViewList_Scrolled;
            m_slideShowOptions = null;
            m_displayExt = DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.AVI | DISPLAY_EXT.X3I;
            m_displayProp = DISPLAY_PROP.ALL;
            m_displayOrder = View.SortColumn.Name;
            m_orderReverse = View.SortOrder.Ascending;
            m_strPrefixFilter = "";
            m_eDispStatus = E_DISP_THUMB_STATUS.E_DISP_Undefined; // 値セットを切り替わりタイミングに移行させるためいったんこれで。
            m_preZoom = PRE_ZOOM_FIT;
            frmToolStripTop.IconSize = CommonPreference.eCharIconSize;
            frmToolStripTop.Type = CtmToolStrip.TYPES.XETOP;
            frmToolStripBottom.IconSize = CommonPreference.eCharIconSize;
            frmToolStripBottom.Type = CtmToolStrip.TYPES.XEBOTTOM;
            m_isAdjustBrightness = false;
            m_isIgnoreRectChangeEvent = false;
        }
        /// <summary>
        /// Keeps the list's visible rectangle equal to the scroll view's viewport. The redraw waits
        /// until a renderer exists.
        /// </summary>
        private void ScrollViewList_Scrolled(object sender, ScrolledEventArgs e)
        {
            ctmListView.VisibleRect = new CoreGraphics.CGRect(ScrollViewList.ScrollX, ScrollViewList.ScrollY, ScrollViewList.Frame.Width, ScrollViewList.Frame.Height);
            if (ctmListView?.mRenderer != null)
            {
                ctmListView.mRenderer.frameUpdate();
                ctmListView.Refresh();
            }
        }
        /// <summary>
        /// Same visible-rectangle update as for scrolling, here for size changes.
        /// </summary>
        private void ScrollViewList_SizeChanged(object sender, EventArgs e)
        {
            ctmListView.VisibleRect = new CoreGraphics.CGRect(ScrollViewList.ScrollX, ScrollViewList.ScrollY, ScrollViewList.Frame.Width, ScrollViewList.Frame.Height);
            if (ctmListView?.mRenderer != null)
            {
                ctmListView.mRenderer.frameUpdate();
                ctmListView.Refresh();
            }
        }
        /// <summary>
        /// Hides a newly created window. It restricts the scene to 1 x 1 and retries OrderOutWindow
        /// up to 40 times, 5 ms apart, until it returns 0. It then detaches itself, so it runs once
        /// per window.
        /// </summary>
        public async void WindowHandlerChanged(object sender, EventArgs e)
        {
            Window wnd = sender as Window;
            var window = (((Window)wnd).Handler.PlatformView as UIWindow);
            if (window != null)
            {
                // Do not draw window , it win be draw within resize
                window.WindowScene.SizeRestrictions.MinimumSize = new CoreGraphics.CGSize(1, 1);
                window.WindowScene.SizeRestrictions.MaximumSize = new CoreGraphics.CGSize(1, 1);
                int iRet = -1;
                for (int nCallCount = 0; iRet != 0 && nCallCount < 40; nCallCount++)
                {
                    await Task.Delay(5);
                    iRet = MacOSUtilsMgr.OrderOutWindow(window);
                }
            }
            ((Window)wnd).HandlerChanged -= WindowHandlerChanged;
        }
        /// <summary>
        /// Deferred window setup. It captures the native window, saves its size limits, shrinks it
        /// to 1 x 1 and starts a 10 ms repeating timer. On the first successful OrderOutWindow, the
        /// timer sets the window delegate and collection behaviour and restores the limits. It then
        /// runs AwakeFromNib (only if ScrollViewList.bHandler was true here), InitAfterAppExec and
        /// WindowDidBecomeKey, shows the window and makes it key.
        /// </summary>
        private void OnHandlerChanged(object sender, EventArgs e)
        {
            bool flg = ScrollViewList.bHandler;
            _uiw = (((Window)Window)?.Handler?.PlatformView as UIWindow);
            if (_uiw == null)
            {
                return;
            }
            var orgMinSize = _uiw.WindowScene.SizeRestrictions.MinimumSize;
            var orgMaxSize = _uiw.WindowScene.SizeRestrictions.MaximumSize;
            {
                _uiw.WindowScene.SizeRestrictions.MinimumSize = new CoreGraphics.CGSize(1.0f, 1.0f);
                _uiw.WindowScene.SizeRestrictions.MaximumSize = new CoreGraphics.CGSize(1.0f, 1.0f);
            }
            if (_uiw != null)
            {
                // Any timer left from an earlier handler change is stopped and released before a
                // new one is created.
                if (_HandlerChangedTimer != null)
                {
                    _HandlerChangedTimer.Invalidate();
                    _HandlerChangedTimer.Dispose();
                    _HandlerChangedTimer = null;
                }
                _HandlerChangedTimer = NSTimer.CreateScheduledTimer(0.01, true, (a) =>
                {
                    // This flag keeps the setup from running twice if another tick is already
                    // queued when the timer is invalidated.
                    if (!_bDidHandlerChangedProc)
                    {
                        if (MacOSUtilsMgr.OrderOutWindow(_uiw) == 0)
                        {
                            // Set Window delegate
                            MacOSUtilsMgr.SetWindowDelegate(_uiw, _gchSelf);
                            // Set NSWindowCollectionBehaviorFullScreenPrimary
                            MacOSUtilsMgr.SetCollectionBehavior(_uiw, 128);
                            _HandlerChangedTimer.Invalidate();
                            _uiw.WindowScene.SizeRestrictions.MinimumSize = orgMinSize;
                            _uiw.WindowScene.SizeRestrictions.MaximumSize = orgMaxSize;
                            _bDidHandlerChangedProc = true;
                            if (flg)
                            {
                                AwakeFromNib();
                            }
                            InitAfterAppExec();
                            WindowDidBecomeKey();
                            MacOSUtilsMgr.OrderFrontWindow(_uiw);
                            MacOSUtilsMgr.MakeKeyWindow(_uiw);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// One-time wiring after the window exists. It sets the title to the file name, configures
        /// the picture box and its events, builds the split view, loads the list and hooks list
        /// events. It restores saved geometry through openPreference, which needs _uiw, and
        /// installs the context menu.
        /// </summary>
        public void AwakeFromNib()
        {
            // 便宜対応  予備停止
            MainProcess.MainProcess.getInstance().preliminaryStop(true, true, false);
            if (_uiw != null)
            {
                MacOSUtilsMgr.SetWindowTitle(_uiw, System.IO.Path.GetFileName(Item.imageFileInfoItem.imageFileInfo.FileName));
            }
            if (pictureBoxXw != null)
            {
                var rect = pictureBoxXw.Frame;
                rect.Width = 100;
                pictureBoxXw.Frame = rect;
                pictureBoxXw.DispRectUpdated += HandleDispRectChanged;
                // Background grey: 44/255 on each channel.
                float r = (float)44 / (float)255;
                float g = (float)44 / (float)255;
                float b = (float)44 / (float)255;
                var color = Color.FromRgba(r, g, b, 1);
                pictureBoxXw.BackgroundColor = color;
                var scrollView = pictureBoxXw.EnclosingScrollView;
                pictureBoxXw.InitScrollView();
                pictureBoxXw.MagnificationChanged += HandleMagnificationChangedXw;
                pictureBoxXw.PictOneClick += HandlePictureBoxOneClicked;
                pictureBoxXw.PictDragged += HandlePictDragged;
                pictureBoxXw.IsFitIn = true;
                pictureBoxXw.RulersVisible = false;
                pictureBoxXw.AddObservers();
            }
            if (splChangeDisp != null)
            {
                // 枠の上にプレビューを置く順番は、追加順依存
                splChangeDisp.Subviews = new List<Microsoft.Maui.Controls.View>() { scrollViewPictBox, ScrollViewList };
                splChangeDisp.absLayout = splChangeDispLayout;
            }
            splitter.EndLiveResize += HandleViewDidEndLiveResize;

            // Not awaited, so the rest of setup continues once the reload reaches its modal
            // progress await.
            UpdateDisplayItems();

            // Initial list frame, used until layout adjusts it.
            ctmListView.Frame = new CoreGraphics.CGRect(0f, 0f, 900f, 193f);
            ctmListView.SelectionChanged += HandleListViewSelectionChanged;
            ctmListView.OnResizeListView += HandleListViewOnResize;
            ctmListView.AllowCheckBoxClick = true;
            ctmListView.ItemCheckBoxClick += HandleCheckBoxClicked;

            SetupBackgrouondColors();
            openPreference();
            InitializeToolbarItems();
            UpdateDisplayFilter();
            lblThumbUpper.Text = "";
            ctmListView.SetContextXEMenu();
            ctmListView.WindowMode = 2;
            ctmListView.EnclosingScrollView.ShowsHorizontalScrollIndicator = true;
            ctmListView.EnclosingScrollView.ShowsVerticalScrollIndicator = false;
            // The first click in fit mode zooms to 100%.
            m_preDisplayRatio = E_ZOOM_SIZE.ZOOM_100_Per;
        }
        private void HandleItemCheckBoxClickEventHandler(object sender, ItemEventArgs e)
        {
        }
        /// <summary>
        /// Any picture click goes back to fit-to-window.
        /// </summary>
        private void HandlePictClickEventHandler(object sender, PictClickEventArgs e)
        {
            ActionFitIn();
        }
        public void pictBoxZoomXwCmbBox(E_ZOOM_SIZE eZoom)
        {
            ZoomPictBoxCmb(eZoom);
        }

        /// <summary>
        /// After a live resize, the splitter may move to at most two thirds of the window width; a
        /// 1200-wide window gives 800.
        /// </summary>
        private void HandleViewDidEndLiveResize(object sender, EventArgs e)
        {
            var win = (Window.Handler.PlatformView as UIWindow);
            splitter.m_fMaxPoint = ((win.Frame.Width / (nfloat)3) * 2);
        }
        /// <summary>
        /// Teardown. It detaches toolbar, list and picture box handlers, orders the native window
        /// out and closes the MAUI window.
        /// </summary>
        public void Dispose(bool disposing)
        {
            frmToolStripTop.ItemClicked -= HandleToolbarItemClicked;
            frmToolStripBottom.ItemClicked -= HandleToolbarItemClicked;
            ctmListView.ItemDoubleClick -= HandleListViewDoubleClicked;
            ctmListView.SelectionChanged -= HandleListViewSelectionChanged;
            ctmListView.OnResizeListView -= HandleListViewOnResize;
            if (pictureBoxXw != null)
            {
                pictureBoxXw.MagnificationChanged -= HandleMagnificationChangedXw;
                pictureBoxXw.PictDragged -= HandlePictDragged;
                pictureBoxXw = null;
            }

            var w = (Window?.Handler?.PlatformView as UIWindow);
            if (w != null)
            {
                MacOSUtilsMgr.OrderOutWindow(w);
            }

            Microsoft.Maui.Controls.Application.Current.CloseWindow(Window);
        }
        /// <summary>
        /// Context menu for the frame list. Each item carries the selector that ValidateMenuItem
        /// checks and the app delegate handles. Both separators reuse one static separator item.
        /// </summary>
        public class CtmListViewXEMenuDelegate : UIContextMenuInteractionDelegate
        {
            #region seeMore menu
            public static MenuMemberItem SeparateMenuMemberItem = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.SEPARATOR, 0, null, 0, null);
            #endregion
            #region Show image differences menu
            private MenuMemberItem mThumbContextDisp = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_THUMB_CONTEXT_DISP, "openDocumentFromXE:", 65535, null);
            private MenuMemberItem mThumbContextSaveImage = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_THUMB_CONTEXT_SAVE_IMAGE, "saveDocumentXE:", 65535, null);
            private MenuMemberItem mThumbContextSaveComposeFlag = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_THUMB_CONTEXT_SAVE_COMPOSE_FLAG, "saveComposeFlag:", 65535, null);
            private MenuMemberItem mThumbContextInfo = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_THUMB_CONTEXT_INFO, "showInfoPanelXE:", -1, null);
            private MenuMemberItem toolStripSeparatorConText1 = SeparateMenuMemberItem;
            private MenuMemberItem mThumbContextCheckAllFrame = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_THUMB_CONTEXT_CHECK_ALL_FRAME, "checkAllFrames:", 65535, null);
            private MenuMemberItem toolStripSeparatorConText2 = SeparateMenuMemberItem;
            private MenuMemberItem mThumbContextRotateCw = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_THUMB_CONTEXT_ROTATE_CW, "rotateRXE:", -1, null);
            private MenuMemberItem mThumbContextRotateCcw = new MenuMemberItem(false, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_THUMB_CONTEXT_ROTATE_CCW, "rotateLXE:", -1, null);
            private MenuMemberItem mThumbContextCopy = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_THUMB_CONTEXT_COPY_AS_X3F, "copyAsX3F:", -1, null);
            #endregion

            /// <summary>
            /// Builds the menu in a fixed order: display, save image, save composition flags, info,
            /// separator, check all frames, separator, rotate clockwise, rotate counter-clockwise,
            /// copy as X3F.
            /// </summary>
            public UIMenu HandleGetContextMenuListView(UIMenuElement[] suggestedActions)
            {
                List<MenuMemberItem> menu = new List<MenuMemberItem>();
                #region see more
                menu.Add(mThumbContextDisp);
                menu.Add(mThumbContextSaveImage);
                menu.Add(mThumbContextSaveComposeFlag);
                menu.Add(mThumbContextInfo);
                menu.Add(toolStripSeparatorConText1);
                menu.Add(mThumbContextCheckAllFrame);
                menu.Add(toolStripSeparatorConText2);
                menu.Add(mThumbContextRotateCw);
                menu.Add(mThumbContextRotateCcw);
                menu.Add(mThumbContextCopy);
                #endregion
                UIMenu retMenu = MenuMemberItem.GetUIMenu("", menu);
                menu.Clear();
                menu = null;
                var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
                return retMenu;
            }
            /// <summary>
            /// Builds the menu lazily each time it is requested, whatever the touch location.
            /// </summary>
            public override UIContextMenuConfiguration GetConfigurationForMenu(UIContextMenuInteraction interaction, CoreGraphics.CGPoint location)
            {
                return UIContextMenuConfiguration.Create(null, null, HandleGetContextMenuListView);
            }
        }
        /// <summary>
        /// List background: grey 64/255 on each channel, in Display P3.
        /// </summary>
        private void SetupBackgrouondColors()
        {
            byte r = 64;
            byte g = 64;
            byte b = 64;
            ctmListView.BackgroundColor = UIColor.FromDisplayP3(r / 255f, g / 255f, b / 255f, 1.0f);
        }
        /// <summary>
        /// Localizes and sizes the labels above the split view. The label array is null-terminated,
        /// so each loop stops at the first null and here handles only lblThumbUpper. Each label's
        /// current text serves as the lookup key. Mid and large icon sizes set the label height to
        /// 24 or 28, bottom-align the label (Y = height - charSize) and switch to the toolbar font.
        /// lblThumbBottom is moved down 1 and made 2 shorter.
        /// </summary>
        private void SetupInnerSplitContents(ECharIconSize displaySize)
        {
            StringTxtData sData = null;
            int charSize = 24;
            Microsoft.Maui.Controls.Label[] uiLabels = new Microsoft.Maui.Controls.Label[] { lblThumbUpper, null };
            for (int i = 0; uiLabels[i] != null; i++)
            {
                sData = Utility.GetStringTxt4Control(uiLabels[i].Text);
                if (sData != null)
                {
                    uiLabels[i].Text = sData.Text;
                    uiLabels[i].TextColor = sData.StringColor;
                    uiLabels[i].FontFamily = sData.StringFont.Family;
                    uiLabels[i].FontSize = sData.StringFont.Size;
                }
            }
            sData = Utility.GetStringTxt4Control("E_STR_THUMB_DIR_CONT_MULTI");
            charSize = 0;
            switch (CommonPreference.eCharIconSize)
            {
                case ECharIconSize.E_CHARICON_SIZE_MID:
                    charSize = 24;
                    Microsoft.Maui.Font font = Microsoft.Maui.Font.OfSize(CtmToolStrip.kToolStripFontName, CtmToolStrip.kToolStripFontMidSize, FontWeight.Regular, FontSlant.Default);
                    for (int i = 0; uiLabels[i] != null; i++)
                    {
                        var rect = uiLabels[i].Frame;
                        if (i < 2)
                        {
                            rect.Y = uiLabels[i].Bounds.Height - charSize;
                        }
                        else
                        {
                            rect.Y = 0;
                        }
                        rect.Height = charSize;
                        if (uiLabels[i] == lblThumbBottom)
                        {
                            rect.Y++;
                            rect.Height -= 2;
                        }
                        uiLabels[i].Frame = rect;
                        if (font != Microsoft.Maui.Font.Default)
                        {
                            uiLabels[i].FontFamily = font.Family;
                            uiLabels[i].FontSize = font.Size;
                        }
                    }
                    break;
                case ECharIconSize.E_CHARICON_SIZE_LARGE:
                    {
                        charSize = 28;
                        Microsoft.Maui.Font fontLarge = Microsoft.Maui.Font.OfSize(CtmToolStrip.kToolStripFontName, CtmToolStrip.kToolStripFontLargeSize, FontWeight.Regular, FontSlant.Default);
                        for (int i = 0; uiLabels[i] != null; i++)
                        {
                            var rect = uiLabels[i].Frame;
                            if (i < 2)
                            {
                                rect.Y = uiLabels[i].Bounds.Height - charSize;
                            }
                            else
                            {
                                rect.Y = 0;
                            }
                            rect.Height = charSize;
                            if (uiLabels[i] == lblThumbBottom)
                            {
                                rect.Y++;
                                rect.Height -= 2;
                            }
                            uiLabels[i].Frame = rect;
                            if (fontLarge != Microsoft.Maui.Font.Default)
                            {
                                uiLabels[i].FontFamily = fontLarge.Family;
                                uiLabels[i].FontSize = fontLarge.Size;
                            }
                        }
                        break;
                    }
                case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                default:
                    charSize = 20;
                    for (int i = 0; uiLabels[i] != null; i++)
                    {
                    }
                    break;
            }
            MainWindowPreference.readXmlArrayFolderDir();
        }
        private void InitializeToolbarItems()
        {
            frmToolStripTop.ItemClicked += HandleToolbarItemClicked;
            frmToolStripBottom.ItemClicked += HandleToolbarItemClicked;
        }
        Boolean m_bLoupeLockActive = false;
        /// <summary>
        /// Setting the loupe lock freezes the window. The picture box enters loupe mode and the
        /// bottom toolbar is disabled. The top toolbar is disabled, and re-validated when the lock
        /// is released. While locked, the native style mask loses bit 8 and collection behaviour
        /// becomes 512. Unlocking restores bit 8 and behaviour 128. Only the setter is public.
        /// </summary>
        public bool LoupeLockActive
        {
            private get
            {
                return m_bLoupeLockActive;
            }
            set
            {
                m_bLoupeLockActive = value;
                pictureBoxXw.LoupeLockMode = value;
                frmToolStripBottom.Enabled = !value;
                if (value)
                {
                    frmToolStripTop.Enabled = !value;
                }
                else
                {
                    frmToolStripTop.UpdateEnabled(this);
                }
                if (value)
                {
                    long mask = MacOSUtilsMgr.GetWindowStyleMask(_uiw);
                    mask &= ~8L;
                    MacOSUtilsMgr.SetWindowStyleMask(_uiw, mask);
                    MacOSUtilsMgr.SetCollectionBehavior(_uiw, 512);
                }
                else
                {
                    long mask = MacOSUtilsMgr.GetWindowStyleMask(_uiw);
                    mask |= 8L;
                    MacOSUtilsMgr.SetWindowStyleMask(_uiw, mask);
                    // Set NSWindowCollectionBehaviorFullScreenPrimary
                    MacOSUtilsMgr.SetCollectionBehavior(_uiw, 128);
                }
            }
        }
        /// <summary>
        /// Decides whether a toolbar button is enabled. Buttons with no table entry stay enabled.
        /// If an entry has a check delegate, that delegate decides. Otherwise the review button
        /// depends on the review window count, and the composition-save button needs an unlocked
        /// file with changed checks.
        /// </summary>
        public bool ValidateToolbarItem(CtmToolStrip.ECommands identifier)
        {
            bool ret = true;
            var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;

            var menuEnableItemXE = appDelegate.MenuEnableTable.GetMenuEnableXEButton(identifier);
            if (menuEnableItemXE != null)
            {
                if (menuEnableItemXE.DelegateXEMenuCheck != null)
                {
                    ret = menuEnableItemXE.DelegateXEMenuCheck(ctmListView, m_bLoupeLockActive);
                }
                else if (identifier == CtmToolStrip.ECommands.BUTTONID_REVIEW)
                {
                    ret = FuncMenuEnable.IsX3IFileOpenNew_SEPARATE(ctmListView, m_bLoupeLockActive, appDelegate.ReviewWindowCount);
                }
                else if (identifier == CtmToolStrip.ECommands.BUTTONID_X3I)
                {
                    ret = (m_item.Lock == false && isChangeCheckState() == true);
                }
            }
            return ret;
        }

        // called if the slider moves
        private void UpdateThumbnailSize(float newValue)
        {
            // Resizes thumbnails from the slider. List mode is switched off first by clicking its
            // button. The square size is then applied, and if the preview is shown the divider is
            // recomputed for the new size.
            if (frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_LIST).State == true)
            {
                // 切替
                frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_LIST).PerformClick(this);
            }
            CoreGraphics.CGSize resizeSize = new CoreGraphics.CGSize((int)newValue, (int)newValue);
            ctmListView.ThumbnailSize = resizeSize;
            if (m_eDispStatus != E_DISP_THUMB_STATUS.E_DISP_Undefined)
            {
                setSplitterPositionOfQuickCheck();
                splChangeDisp.AdjustSubviews();
            }
        }

        // メニュー操作
        //   表示→枠/スライダ調整
        public void thumbnailSizeXE(int tag)
        {
            // Menu thumbnail sizes: tag 1 is the minimum, 2 a quarter of the range, 3 half, and 4
            // the maximum; any other tag means the minimum. Example: a range of 50..250 gives 50,
            // 100, 150 and 250.
            CtmSlider2 slider = frmToolStripBottom.Slider();
            float setSliderIntValue = (float)slider.MinValue;
            switch (tag)
            {
                case 1:
                    setSliderIntValue = (float)slider.MinValue;
                    break;
                case 2:
                    setSliderIntValue = (float)(slider.MinValue + (slider.MaxValue - slider.MinValue) / 4f);
                    break;
                case 3:
                    setSliderIntValue = (float)(slider.MinValue + (slider.MaxValue - slider.MinValue) / 2f);
                    break;
                case 4:
                    setSliderIntValue = (float)slider.MaxValue;
                    break;
            }
            slider.Value = setSliderIntValue;
            UpdateThumbnailSize(setSliderIntValue);
        }
        // 表示→印刷表示モード
        public void displayModeXE(NSObject sender)
        {
            // Turns list display on if it is off. It never turns it off.
            CtmButton button = frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_LIST);
            if (button.State == false)
            {
                button.State = true;
                HandleToggleRenderer(button, null);
            }

        }
        // ツールボックス：明度調整 相当
        public void adjustBrightness()
        {
            // Toggles the brightness-adjusted preview and syncs its button. It then collapses the
            // selection to the first selected item by clearing every item and reselecting that
            // one.
            AdjustBrightness = !AdjustBrightness;
            if (AdjustBrightness == true)
            {
                frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_BRIGHTNESS).State = true;
            }
            else
            {
                frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_BRIGHTNESS).State = false;
            }

            if (ctmListView.SelectedItems.Count != 0)
            {
                int i = ctmListView.SelectedItems[0].Index;
                foreach (View.CtmListViewItem item in ctmListView.Items)
                {
                    item.Selected = false;
                }
                ctmListView.Items[i].Selected = true;
            }
        }

        // ツールボックス： X3Fのコピー
        public void copyAsX3F()
        {
            // Copies the selected frames out of the X3I as standalone files. For each frame, it
            // extracts the bytes at the frame's OrgIndex and writes them to the app's temp
            // directory as name_N.X3F, where N is the list position plus 1. Example: IMG.X3I at
            // position 2 gives IMG_3.X3F. All paths then go on the pasteboard. Failures are only
            // logged, and the loop continues.
            if (ctmListView.SelectedItems.Count == 0)
            {
                return;
            }
            byte[] orgIndexImages = null;

            string[] saveFilenames = new string[ctmListView.SelectedItems.Count];
            for (int i = 0; i < ctmListView.SelectedItems.Count; ++i)
            {
                ImageFileInfo srcImageFileInfo = m_item.imageFileInfoItem.imageFileInfo;
                int orgIdx = ctmListView.SelectedItems[i].Index;
                // オリジナルのファイルの場合、実ファイルから画像データを取得する。
                FileIOReadWrite rd = new FileIOReadWrite();
                if (rd.openRead(srcImageFileInfo.FileName) != EmReturn.EM_RET_OK)
                {
                    LanveNorUtility.Log("read image failed.", false);
                }
                if (new FileIOX3ifileInfo().extractX3FData(rd, srcImageFileInfo, srcImageFileInfo.x3fDataList[orgIdx].OrgIndex, ref orgIndexImages) != EmReturn.EM_RET_OK)
                {
                    LanveNorUtility.Log("read image failed.", false);
                }
                // 実フォルダに出力して持っていってもらう
                string dstPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)
                      + Const.LIBRALY_DIRECTORY + Const.APP_SUPPORT_DIRECTORY + "/" + LanveNorUtility.ExeProcessname.sExeProcessName + Const.TMP_DIRECTORY + "/";
                saveFilenames[i] = dstPath + Path.GetFileNameWithoutExtension(srcImageFileInfo.FileName) + "_" + (orgIdx + 1) + ".X3F";
                if (rd.openWrite(saveFilenames[i]) != EmReturn.EM_RET_OK)
                {
                    LanveNorUtility.Log("read image failed.", false);
                }
                if (rd.writeBytes(orgIndexImages) != EmReturn.EM_RET_OK)
                {
                    LanveNorUtility.Log("read image failed.", false);
                }
                rd.close();
            }
            // Clears the text clipboard, then replaces the pasteboard strings with the written
            // paths.
            UIPasteboard pasteboard = UIPasteboard.General;
            Microsoft.Maui.ApplicationModel.DataTransfer.Clipboard.Default.SetTextAsync(null);
            pasteboard.Strings = saveFilenames;
            pasteboard.Dispose();
        }

        /// <summary>
        /// Calls ReviewWindow.WillBecameKeyMainWindow and reports this window to the app delegate
        /// as the active one.
        /// </summary>
        public void WindowDidBecomeKey()
        {
            var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
            ReviewWindow.WillBecameKeyMainWindow();
            appDelegate.OnActivateWindow(this);
        }
        public void WindowDidResignKey()
        {
        }
        private void updateDockingPalette(bool bResign, bool bUserExecDockingOperation = false)
        {
        }
        /// <summary>
        /// Close guard. Without changed checks, closing is allowed. With changes and the warning
        /// set to "1", the user confirms: at least three frames must be checked, or closing is
        /// refused. The mask is then written as in saveComposeFlag and closing is allowed. When the
        /// warning is off, or the user declines, the checks revert to their initial state and the
        /// window closes without saving.
        /// </summary>
        public bool WindowShouldClose(NSObject sender)
        {
            bool bRet = true;
            if (isChangeCheckState())
            {
                bool bWarning = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Warning/ComposeFlagOverWriteAlert").Equals("1");
                DialogResult dialogResult = DialogResult.OK;
                if (bWarning)
                {
                    MessageBoxDialogWarningSingular m = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_WARN_X3I_COMP_FLAG", null);
                    dialogResult = m.RunModal();
                    if (m.IsChecked)
                    {
                        PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Warning/ComposeFlagOverWriteAlert", "0", true);
                        PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Preference/AllWarning", "0", true);
                    }
                    if (dialogResult == DialogResult.OK)
                    {
                        if (getCheckedCount() < 3)
                        {
                            MessageBoxDialogOK mOk = new MessageBoxDialogOK("E_STR_MSGDLG_CAUTION_X3I_NUMBER", null, null, false);
                            mOk.RunModal();
                            mOk.Dispose();
                            bRet = false;
                            return bRet;
                        }
                        uint bitData = 0;
                        uint bitForceCase = 0;
                        // The low two bits of the existing tag are kept, and the frame mask is
                        // placed above them.
                        m_item.imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.TAG_HEAD_MARK_BITS, ref bitData);
                        bitForceCase = bitData & 0x0003;
                        uint id = (uint)((getCheckedState() << 2) | bitForceCase);
                        Ifd ifd = setIfdTagHead((uint)EmTagID.TAG_HEAD_MARK_BITS, id);
                        if ((int)new FileIOX3ifileInfo().writeX3iInfo(m_item.imageFileInfoItem.imageFileInfo, ifd) == -1)
                        {
                            LanveNorUtility.LogDebug("writeX3iInfo error:TAG_HEAD_MARK_BITS");
                        }
                        MainProcess.MainProcess.getInstance().preliminaryDeleteFile(m_item.imageFileInfoItem.imageFileInfo.FileName);
                        return bRet;
                    }
                }
                ImageFileInfo imageFileInfo = m_item.imageFileInfoItem.imageFileInfo;
                // Reverts by position: it iterates over the frame list's count and indexes the
                // list items in parallel.
                for (int i = 0; i < imageFileInfo.x3fDataList.Count; i++)
                {
                    ctmListView.Items[i].Checked = ctmListView.Items[i].InitialChecked;
                }
            }
            return bRet;
        }
        public void WindowDidMove()
        {
        }
        public void WindowDidEndLiveResize()
        {
        }
        public void WindowDidChangeScreen()
        {
        }
        public void WindowDidMiniaturize()
        {
        }
        /// <summary>
        /// Saves geometry and, unless the window is being reopened, clears FrameCheckWindowForm on
        /// the first frame-check entry. It then clears the reopen flag and, unless the app is
        /// quitting, asks the app delegate for its prior input images.
        /// </summary>
        public void WindowWillClose(NSObject obj)
        {
            closePreference();
            if (!isReOpenedXeWindow)
            {
                MainProcess.MainProcess.getInstance().frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm = null;
            }
            isReOpenedXeWindow = false;
            if (!MainProcess.MainProcess.AppClosing)
            {
                (UIKit.UIApplication.SharedApplication.Delegate as AppDelegate).getPreInputImages();
            }
        }
        public CtmListView refCtmListView
        {
            get
            {
                return ctmListView;
            }
        }
        public CtmListView.CtmListViewItemCollection Items
        {
            get
            {
                return ctmListView.Items;
            }
        }
        /// <summary>
        /// Snapshot list rebuilt by CreateSafeItems when the list finishes loading.
        /// </summary>
        public List<CtmListViewItem> SafeItems
        {
            get
            {
                return ctmListView.SafeItems;
            }
        }
        public CtmListView.CtmListViewSelectedItemCollection SelectedItems
        {
            get
            {
                return ctmListView.SelectedItems;
            }
        }
        /// <summary>
        /// The item that the preview and open commands act on: the first selected item, or item 0
        /// when nothing is selected. Returns null for an empty list.
        /// </summary>
        public CtmListViewItem GetCtmListViewOpenItem()
        {
            if (ctmListView.Items.Count <= 0)
            {
                return null;
            }
            int index = 0;
            if (ctmListView.SelectedItems.Count > 0)
            {
                index = ctmListView.SelectedItems[0].Index;
            }
            return ctmListView.Items[index];
        }
        /// <summary>
        /// Routes a command through the app delegate by Objective-C selector, so toolbar and menu
        /// share one handler. A selector the delegate does not respond to is ignored. The page's
        /// platform view is passed as the sender.
        /// </summary>
        private void CallAppDelegate(string selector)
        {
            var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
            ObjCRuntime.Selector sel = new ObjCRuntime.Selector(selector);
            if (appDelegate.RespondsToSelector(sel))
            {
                appDelegate.PerformSelector(sel, Handler?.PlatformView as NSObject, 0);
            }
        }
        /// <summary>
        /// Loads the filter prefix once, then fetches the localized texts matching the current
        /// extension and property filters.
        /// </summary>
        private void UpdateDisplayFilter()
        {
            StringTxtData sData = null;
            if (m_strPrefixFilter.Equals(""))
            {
                sData = Utility.GetStringTxt4Control("E_STR_THUMB_DISPLAY_FILTER");
                if (sData != null)
                {
                    m_strPrefixFilter = sData.Text;
                    sData = null;
                }
            }
            switch (m_displayExt)
            {
                case DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.AVI | DISPLAY_EXT.X3I:
                    if (m_displayProp != DISPLAY_PROP.ALL)
                    {
                        sData = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_IMG");
                    }
                    break;
                case DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.X3I:
                    sData = Utility.GetStringTxt4Control(m_displayProp == DISPLAY_PROP.ALL ? "E_STR_THUMB_DISP_ONLY_STILL" : "E_STR_THUMB_DISP_STILL");
                    break;
                case DISPLAY_EXT.X3F:
                    sData = Utility.GetStringTxt4Control(m_displayProp == DISPLAY_PROP.ALL ? "E_STR_THUMB_DISP_ONLY_X3F" : "E_STR_THUMB_DISP_X3F");
                    break;
                case DISPLAY_EXT.X3I:
                    sData = Utility.GetStringTxt4Control(m_displayProp == DISPLAY_PROP.ALL ? "E_STR_THUMB_DISP_ONLY_X3I" : "E_STR_THUMB_DISP_X3I");
                    break;
                case DISPLAY_EXT.JPG:
                    sData = Utility.GetStringTxt4Control(m_displayProp == DISPLAY_PROP.ALL ? "E_STR_THUMB_DISP_ONLY_JPEG" : "E_STR_THUMB_DISP_JPEG");
                    break;
                case DISPLAY_EXT.TIF:
                    sData = Utility.GetStringTxt4Control(m_displayProp == DISPLAY_PROP.ALL ? "E_STR_THUMB_DISP_ONLY_TIFF" : "E_STR_THUMB_DISP_TIFF");
                    break;
            }
            if (sData != null)
            {
                string sDisplayExt = sData.Text;
                sData = null;
            }
            switch (m_displayProp)
            {
                case DISPLAY_PROP.MARK:
                    sData = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_MARKED");
                    break;
                case DISPLAY_PROP.NO_MARK:
                    sData = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_UNMARKED");
                    break;
                case DISPLAY_PROP.MONO:
                    sData = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_BW_MARKED");
                    break;
                case DISPLAY_PROP.NO_MONO:
                    sData = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_BW_UNMARKED");
                    break;
                case DISPLAY_PROP.LOCK:
                    sData = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_LOCKED");
                    break;
                case DISPLAY_PROP.NO_LOCK:
                    sData = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_UNLOCKED");
                    break;
                case DISPLAY_PROP.ALL:
                    if (m_displayExt == (DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.AVI | DISPLAY_EXT.X3I))
                    {
                        sData = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_ALL_IMG");
                    }
                    break;
            }
        }
        public void UpdateDisplayItemsIfNeeded(string currentFolder)
        {
        }
        /// <summary>
        /// Rebuilds the list. It clears the items, lists matching files in the X3I's folder and
        /// keeps only the X3I's own file name. The list delegates then run over that one-entry list
        /// under a modal progress dialog, with the current filter and sort settings.
        /// HandleFinishProgressMakeCtmListViewItem completes the setup when the task finishes.
        /// </summary>
        public async Task UpdateDisplayItems(bool bSelectedClear = false)
        {
            CoreGraphics.CGRect visivleRect = CoreGraphics.CGRect.Empty;
            if (ctmListView.Items != null && ctmListView.SelectedItems != null && ctmListView.SelectedItems.Count > 0)
            {
                visivleRect = ctmListView.Frame;
            }
            ctmListView.Items.Clear();
            string dirName = Path.GetDirectoryName(m_item.imageFileInfoItem.imageFileInfo.FileName);
            List<string> files = getSelectDirFileList(dirName);
            string fileName = m_item.imageFileInfoItem.imageFileInfo.FileName;
            // Removes every other file. The i-- keeps the index on the element that slid into
            // place. The match is an exact, case-sensitive string comparison.
            for (int i = 0; i < files.Count(); i++)
            {
                if (!fileName.Equals(files[i]))
                {
                    files.RemoveAt(i);
                    i--;
                }
            }
            FuncMenuEditDetailXE fme = new FuncMenuEditDetailXE(ctmListView);
            ProgressStatusDialogNormal mProgressStatusDialog = new ProgressStatusDialogNormal(files.Count, fme.ListDelegateThreadFuncStart, fme.ListDelegatThreadFuncNext, fme.ListDelegateThreadFuncEnd);
            fme.files = files;
            fme.displayProp = m_displayProp;
            fme.displayOrder = m_displayOrder;
            fme.orderReverse = m_orderReverse;
            if (mProgressStatusDialog != null)
            {
                mProgressStatusDialog.Finish += HandleFinishProgressMakeCtmListViewItem;
                await new CtmModalWnd(mProgressStatusDialog) { ParentWnd = this.Window }.RunModal();
                int cnt = mProgressStatusDialog.ResultCount;
                mProgressStatusDialog.Finish -= HandleFinishProgressMakeCtmListViewItem;
            }
        }
        /// <summary>
        /// Completes a list rebuild. It snapshots the items and re-validates the toolbar. If
        /// drawing was paused, it resumes drawing and redraws the visible area.
        /// </summary>
        private void HandleFinishProgressMakeCtmListViewItem(object sender, EventArgs e)
        {
            ctmListView.CreateSafeItems();
            frmToolStripTop.UpdateEnabled(this);
            if (ctmListView.PauseDisplay)
            {
                ctmListView.PauseDisplay = false;
                ctmListView.SetNeedsDisplayInRect(ctmListView.VisibleRect);
            }
        }
        /// <summary>
        /// Builds glob patterns from the extension flags and collects matching files in that folder
        /// only, not subfolders. If any pattern throws, the files gathered so far are returned and
        /// the remaining patterns are skipped.
        /// </summary>
        private List<string> getSelectDirFileList(string path)
        {
            List<string> patterns = new List<string>();
            if ((m_displayExt & DISPLAY_EXT.AVI) == DISPLAY_EXT.AVI)
            {
                patterns.Add("*.avi");
            }
            if ((m_displayExt & DISPLAY_EXT.JPG) == DISPLAY_EXT.JPG)
            {
                patterns.Add("*.jpeg");
                patterns.Add("*.jpg");
                patterns.Add("*.jpe");
            }
            if ((m_displayExt & DISPLAY_EXT.TIF) == DISPLAY_EXT.TIF)
            {
                patterns.Add("*.tif");
                patterns.Add("*.tiff");
            }
            if ((m_displayExt & DISPLAY_EXT.X3F) == DISPLAY_EXT.X3F)
            {
                patterns.Add("*.x3f");
            }
            if ((m_displayExt & DISPLAY_EXT.X3I) == DISPLAY_EXT.X3I)
            {
                patterns.Add("*.x3i");
            }
            List<string> files = new List<string>();
            foreach (string pattern in patterns)
            {
                try
                {
                    files.AddRange(Directory.GetFiles(path, pattern));
                }
                catch (Exception)
                {
                    Console.WriteLine(" Access denied path:" + path);
                    return files;
                }
            }
            return files;
        }
        /// <summary>
        /// Rebuilds thumbnails under the semaphore, then restores the zoom. In fit mode it only
        /// syncs the stepper. Otherwise it reapplies the preset with the scroll-rect handler
        /// detached, so nowPoint survives, and scrolls back to nowPoint.
        /// </summary>
        public void UpdateListViewThumbnail()
        {
            SemaphoreTree0.Wait();
            ctmListView.thumbnailCacheRebuild();
            SemaphoreTree0.Release();
            if (m_preZoom == PRE_ZOOM_FIT)
            {
                frmToolStripBottom.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN_XW).FloatValue = pictureBoxXw.Magnification;
                return;
            }
            pictureBoxXw.DispRectUpdated -= HandleDispRectChanged;
            ZoomPictBoxCmb(m_preDisplayRatio);
            pictureBoxXw.DispRectUpdated += HandleDispRectChanged;
            System.Console.WriteLine(this + "@:" + pictureBoxXw.nowPoint.ToString());
            pictureBoxXw.EnclosingScrollView.SetScrolledPosition(pictureBoxXw.nowPoint.X, pictureBoxXw.nowPoint.Y);
        }
        /// <summary>
        /// Menu validation. The app delegate may veto first; otherwise each selector maps to its
        /// own check, with the loupe lock passed in. Zoom items also need exactly one selected
        /// frame, and 100% and same-size share a check. The result is passed with the item to
        /// UpdateTitleStringFromState.
        /// </summary>
        [Export("validateMenuItem:")]
        public bool ValidateMenuItem(UICommand anItem)
        {
            var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
            Console.WriteLine("XE.ValidateMenuItem() --- in [" + anItem.Title + "]");
            bool bRet = true;
            if (!appDelegate.DisableItemIfNeeded(anItem))
            {
                bRet = false;
            }
            else
            {
                bool bLoupeLock = LoupeLockActive;
                if (anItem.Action == new ObjCRuntime.Selector("openDocumentFromXE:"))
                {
                    bRet = FuncMenuEnable.IsX3IFileOpenNew_SEPARATE(ctmListView, bLoupeLock, appDelegate.ReviewWindowCount);
                }
                else if (anItem.Action == new ObjCRuntime.Selector("saveDocumentXE:"))
                {
                    bRet = FuncMenuEnable.IsX3IFileSave(ctmListView, bLoupeLock);
                }
                else if (anItem.Action == new ObjCRuntime.Selector("saveComposeFlag:"))
                {
                    bRet = !m_item.Lock && isChangeCheckState();
                }
                else if (anItem.Action == new ObjCRuntime.Selector("showInfoPanelXE:"))
                {
                    bRet = FuncMenuEnable.IsMainFilePhotoInfo(ctmListView, bLoupeLock);
                }
                else if (anItem.Action == new ObjCRuntime.Selector("printXE:"))
                {
                    bRet = FuncMenuEnable.IsMainFilePrint(ctmListView, bLoupeLock);
                }
                else if (anItem.Action == new ObjCRuntime.Selector("closeXE:"))
                {
                    bRet = FuncMenuEnable.IsMainFileTerminate(ctmListView, bLoupeLock);
                }
                else if (anItem.Action == new ObjCRuntime.Selector("checkAllFrames:"))
                {
                    bRet = FuncMenuEnable.IsX3IFileFlagOn(ctmListView, bLoupeLock);
                }
                else if (anItem.Action == new ObjCRuntime.Selector("rotateRXE:"))
                {
                    bRet = FuncMenuEnable.IsX3IEditRotateR(ctmListView, bLoupeLock);
                }
                else if (anItem.Action == new ObjCRuntime.Selector("rotateLXE:"))
                {
                    bRet = FuncMenuEnable.IsX3IEditRotateL(ctmListView, bLoupeLock);
                }
                else if (anItem.Action == new ObjCRuntime.Selector("copyAsX3F:"))
                {
                    bRet = FuncMenuEnable.IsX3ICopy(ctmListView, bLoupeLock);
                }
                else if (anItem.Action == new ObjCRuntime.Selector("adjustBrightness:"))
                {
                    bRet = FuncMenuEnable.IsX3IBrightness(ctmListView, bLoupeLock);
                }
                else if (anItem.Action == new ObjCRuntime.Selector("thumbnailSizeXE:"))
                {
                    bRet = FuncMenuEnable.IsMainViewThumbnailSize(ctmListView, bLoupeLock);
                }
                else if (anItem.Action == new ObjCRuntime.Selector("displayModeXE:"))
                {
                    bRet = FuncMenuEnable.IsMainViewThumbnailMode(ctmListView, bLoupeLock);
                }
                else if (anItem.Action == new ObjCRuntime.Selector("pictBoxXwZoom4000:"))
                {
                    bRet = ctmListView.SelectedItems.Count == 1 && FuncMenuEnable.IsX3IContextReview400_SEPARATE(m_item, bLoupeLock, 400f);
                }
                else if (anItem.Action == new ObjCRuntime.Selector("pictBoxXwZoom2000:"))
                {
                    bRet = ctmListView.SelectedItems.Count == 1 && FuncMenuEnable.IsX3IContextReview200_SEPARATE(m_item, bLoupeLock, 200f);
                }
                else if (anItem.Action == new ObjCRuntime.Selector("pictBoxXwZoom1000:") || anItem.Action == new ObjCRuntime.Selector("pictBoxXwSameSize:"))
                {
                    bRet = ctmListView.SelectedItems.Count == 1 && FuncMenuEnable.IsX3IContextReviewSameSize_SEPARATE(m_item, bLoupeLock, 100f);
                }
                else if (anItem.Action == new ObjCRuntime.Selector("pictBoxXwFitIn:"))
                {
                    bRet = ctmListView.SelectedItems.Count == 1 && FuncMenuEnable.IsX3IContextReviewFitIn_SEPARATE(m_item, bLoupeLock, 100f);
                }
                else if (anItem.Action == new ObjCRuntime.Selector("pictBoxXwZoom0250:"))
                {
                    bRet = ctmListView.SelectedItems.Count == 1 && FuncMenuEnable.IsX3IContextReview025_SEPARATE(m_item, bLoupeLock, 25f);
                }
                else if (anItem.Action == new ObjCRuntime.Selector("pictBoxXwZoom0500:"))
                {
                    bRet = ctmListView.SelectedItems.Count == 1 && FuncMenuEnable.IsX3IContextReview050_SEPARATE(m_item, bLoupeLock, 50f);
                }
            }
            appDelegate.UpdateTitleStringFromState(ref anItem, bRet);
            return bRet;
        }
        /// <summary>
        /// Restores window state. Saved left, top, right and bottom are used as X, Y, width and
        /// height. Large icons raise the minimum width by 120 and widen the frame to fit. The first
        /// window opened without saved preferences is centred. The method then maximizes if that
        /// was saved, shows the horizontal preview, resizes toolbars for mid or large icons, and
        /// restores the thumbnail size and list mode.
        /// </summary>
        private void openPreference()
        {
            Rect rectWindow = new Rect(XEWindowPreference.iWindowLeft, XEWindowPreference.iWindowTop, XEWindowPreference.iWindowRight, XEWindowPreference.iWindowBottom);
            if (CommonPreference.eCharIconSize == ECharIconSize.E_CHARICON_SIZE_LARGE)
            {
                minWidth += 120;
                if (minWidth > rectWindow.Width)
                {
                    rectWindow.Width = minWidth;
                }
            }
            _uiw.WindowScene.SizeRestrictions.MinimumSize = new CoreGraphics.CGSize(minWidth, 600d);
            _uiw.WindowScene.SizeRestrictions.MaximumSize = new CoreGraphics.CGSize(10000d, 10000d);
            var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
            appDelegate.XeWindowOpenedCount++;
            if (!PreferenceManager.PreferenceManager.bGetPreferenceInfo && appDelegate.XeWindowOpenedCount == 1)
            {
                // Centring example: on a screen 1440 wide, a width of 900 gives X = 270.
                rectWindow.X = ((double)UIScreen.MainScreen.Bounds.Width - rectWindow.Width) / 2d;
                rectWindow.Y = (double)((UIScreen.MainScreen.Bounds.Height - _uiw.WindowScene.SizeRestrictions.MinimumSize.Height) / 2 + TITLE_BAR_OFFSET);
            }
            MacOSUtilsMgr.SetWindowFrame(_uiw, (CoreGraphics.CGRect)rectWindow, true);
            if (XEWindowPreference.bMaxSize)
            {
                MacOSUtilsMgr.ZoomWindow(_uiw);
            }
            HandleToggleDispThumb(E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL);
            Rect rectTop = frmToolStripTop.Frame;
            Rect rectSplitter = splitter.Frame;
            Rect rectBottom = frmToolStripBottom.Frame;
            double diffHeight;
            Rect rectNew;
            switch (CommonPreference.eCharIconSize)
            {
                case ECharIconSize.E_CHARICON_SIZE_MID:
                    diffHeight = 59d - rectTop.Height;
                    rectNew = rectTop;
                    rectNew.Height += diffHeight;
                    frmToolStripTop.Frame = rectNew;
                    frmToolStripTop.HeightRequest = rectNew.Height;
                    Layout.SetLayoutBounds(frmToolStripTop, new Rect(0, 0, 1, rectNew.Height));
                    rectNew = rectBottom;
                    rectNew.Height += diffHeight;
                    frmToolStripBottom.Frame = rectNew;
                    frmToolStripBottom.HeightRequest = rectNew.Height;
                    Layout.SetLayoutBounds(frmToolStripBottom, new Rect(0, 1, 1, rectNew.Height));
                    rectSplitter.Height = frmToolStripTop.Frame.Y - frmToolStripBottom.Frame.Height;
                    rectSplitter.Y = frmToolStripBottom.Frame.Height;
                    splitter.Frame = rectSplitter;
                    break;
                case ECharIconSize.E_CHARICON_SIZE_LARGE:
                    diffHeight = 67d - rectTop.Height;
                    rectNew = rectTop;
                    rectNew.Height += diffHeight;
                    frmToolStripTop.Frame = rectNew;
                    frmToolStripTop.HeightRequest = rectNew.Height;
                    Layout.SetLayoutBounds(frmToolStripTop, new Rect(0, 0, 1, rectNew.Height));
                    rectNew = rectBottom;
                    rectNew.Height += diffHeight;
                    frmToolStripBottom.Frame = rectNew;
                    frmToolStripBottom.HeightRequest = rectNew.Height;
                    Layout.SetLayoutBounds(frmToolStripBottom, new Rect(0, 1, 1, rectNew.Height));
                    rectSplitter.Height = frmToolStripTop.Frame.Y - frmToolStripBottom.Frame.Height;
                    rectSplitter.Y = frmToolStripBottom.Frame.Height;
                    splitter.Frame = rectSplitter;
                    break;
                case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                    break;
            }
            SetupInnerSplitContents(CommonPreference.eCharIconSize);
            int iThumbSize = XEWindowPreference.iThumbSize;
            CtmSlider2 slider = frmToolStripBottom.Slider();
            // The preference stores a step from 0 to 19. Example: a slider range of 50..240 gives
            // 190 / 19 = 10 per step, so step 6 is 110. The division is integer, so the step width
            // is truncated.
            slider.Value = (int)slider.MinValue + (int)(slider.MaxValue - slider.MinValue) / 19 * iThumbSize;
            UpdateThumbnailSize(slider.Value);
            if (XEWindowPreference.bThumbWithInfo)
            {
                displayModeXE(null);
            }
        }
        /// <summary>
        /// Post-launch step, run from the handler-change timer.
        /// </summary>
        public void InitAfterAppExec()
        {
            LanveNorUtility.InitLog("start InitAfterAppExec", false);
            setTreeViewSelectedDirectory(true);
        }
        /// <summary>
        /// Opens a file the app was launched with. It cancels any pending retry, tries to select
        /// the file, and opens it if found. Otherwise, while the main progress bar is showing, it
        /// retries every 0.5 s through timerDelayStart_Tick. If the bar is not showing, it reloads
        /// the list once and tries again, logging if the file is still missing. Returns whether the
        /// file was selected.
        /// </summary>
        public async Task<bool> InitDoubleClickFileOpenReviewWindow()
        {
            if (m_delayStartTimer != null)
            {
                m_delayStartTimer.Invalidate();
                m_delayStartTimer.Dispose();
                m_delayStartTimer = null;
            }
            var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
            string selFileName = appDelegate.DoubleClickExecFileName;
            bool bRet = false;
            if (!String.IsNullOrEmpty(appDelegate.DoubleClickExecFileName))
            {
                bRet = ctmListView.SelectFileName(selFileName);
            }
            if (bRet)
            {
                CallAppDelegate("openDocument:");
            }
            else
            {
                LanveNorUtility.Log("selFileName is not included in ctmListViewItem: So call UpdateDisplayItem()", false);
                if (LanveNorUtility.isMainProgressBarShowing)
                {
                    m_delayStartTimer = NSTimer.CreateRepeatingScheduledTimer(0.5, (timer) =>
                    {
                        timerDelayStart_Tick(null);
                    });
                }
                else
                {
                    await UpdateDisplayItems(false);
                    bRet = ctmListView.SelectFileName(selFileName);
                    if (bRet)
                    {
                        CallAppDelegate("openDocument:");
                    }
                    else
                    {
                        LanveNorUtility.Log("selFileName is not included in ctmListViewItem: after UpdateListViewItems() Why????????", false);
                    }
                }
            }
            return bRet;
        }
        /// <summary>
        /// When launched by double click, it returns at once. Otherwise it walks sLastDir up to the
        /// nearest existing folder: /a/b/c with only /a present becomes /a/b, then /a. The walk
        /// stops at length 1 or when no '/' remains past index 0.
        /// </summary>
        private void setTreeViewSelectedDirectory(bool bAppExec = false)
        {
            string dirPath = null;
            var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
            if (bAppExec && !String.IsNullOrEmpty(appDelegate.DoubleClickExecFileName))
            {
                dirPath = Path.GetDirectoryName(appDelegate.DoubleClickExecFileName);
                return;
            }
            dirPath = MainWindowPreference.sLastDir;
            while (!Directory.Exists(dirPath))
            {
                if (dirPath.Length <= 1)
                {
                    break;
                }
                int index = dirPath.LastIndexOf("/");
                if (index <= 0)
                {
                    break;
                }
                dirPath = dirPath.Substring(0, index);
            }
        }
        /// <summary>
        /// Converts a list format filter to extension flags. E_ALL and unmatched values mean every
        /// extension.
        /// </summary>
        private DISPLAY_EXT FormatFilter2DisplayExt(EListViewFormatFilter filter)
        {
            DISPLAY_EXT ext = DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.AVI | DISPLAY_EXT.X3I;
            switch (filter)
            {
                case EListViewFormatFilter.E_X3F:
                    ext = DISPLAY_EXT.X3F;
                    break;
                case EListViewFormatFilter.E_X3I:
                    ext = DISPLAY_EXT.X3I;
                    break;
                case EListViewFormatFilter.E_JPG:
                    ext = DISPLAY_EXT.JPG;
                    break;
                case EListViewFormatFilter.E_TIFF:
                    ext = DISPLAY_EXT.TIF;
                    break;
                case EListViewFormatFilter.E_PICTURE_ONLY:
                    ext = DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.X3I;
                    break;
                case EListViewFormatFilter.E_ALL:
                    break;
            }
            return ext;
        }
        /// <summary>
        /// Inverse of FormatFilter2DisplayExt. Any flag combination other than the five listed maps
        /// to E_ALL.
        /// </summary>
        private EListViewFormatFilter DisplayExt2FormatFilter(DISPLAY_EXT ext)
        {
            EListViewFormatFilter filter = EListViewFormatFilter.E_ALL;
            switch (ext)
            {
                case DISPLAY_EXT.X3F:
                    filter = EListViewFormatFilter.E_X3F;
                    break;
                case DISPLAY_EXT.X3I:
                    filter = EListViewFormatFilter.E_X3I;
                    break;
                case DISPLAY_EXT.JPG:
                    filter = EListViewFormatFilter.E_JPG;
                    break;
                case DISPLAY_EXT.TIF:
                    filter = EListViewFormatFilter.E_TIFF;
                    break;
                case DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.X3I:
                    filter = EListViewFormatFilter.E_PICTURE_ONLY;
                    break;
                case DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.AVI | DISPLAY_EXT.X3I:
                    break;
            }
            return filter;
        }
        /// <summary>
        /// Converts a state filter to a property filter. E_ALL_MARK and unmatched values mean ALL.
        /// </summary>
        private DISPLAY_PROP StateFilter2DisplayProp(EListViewStateFilter filter)
        {
            DISPLAY_PROP prop = DISPLAY_PROP.ALL;
            switch (filter)
            {
                case EListViewStateFilter.E_ONLY_MARK:
                    prop = DISPLAY_PROP.MARK;
                    break;
                case EListViewStateFilter.E_ONLY_NONMARK:
                    prop = DISPLAY_PROP.NO_MARK;
                    break;
                case EListViewStateFilter.E_ONLY_MONO:
                    prop = DISPLAY_PROP.MONO;
                    break;
                case EListViewStateFilter.E_ONLY_NONMONO:
                    prop = DISPLAY_PROP.NO_MONO;
                    break;
                case EListViewStateFilter.E_ONLY_LOCK:
                    prop = DISPLAY_PROP.LOCK;
                    break;
                case EListViewStateFilter.E_ONLY_NONLOCK:
                    prop = DISPLAY_PROP.NO_LOCK;
                    break;
                case EListViewStateFilter.E_ALL_MARK:
                    break;
            }
            return prop;
        }
        /// <summary>
        /// Inverse of StateFilter2DisplayProp. ALL and unmatched values give E_ALL_MARK.
        /// </summary>
        private EListViewStateFilter DisplayProp2StateFilter(DISPLAY_PROP prop)
        {
            EListViewStateFilter filter = EListViewStateFilter.E_ALL_MARK;
            switch (prop)
            {
                case DISPLAY_PROP.MARK:
                    filter = EListViewStateFilter.E_ONLY_MARK;
                    break;
                case DISPLAY_PROP.NO_MARK:
                    filter = EListViewStateFilter.E_ONLY_NONMARK;
                    break;
                case DISPLAY_PROP.MONO:
                    filter = EListViewStateFilter.E_ONLY_MONO;
                    break;
                case DISPLAY_PROP.NO_MONO:
                    filter = EListViewStateFilter.E_ONLY_NONMONO;
                    break;
                case DISPLAY_PROP.LOCK:
                    filter = EListViewStateFilter.E_ONLY_LOCK;
                    break;
                case DISPLAY_PROP.NO_LOCK:
                    filter = EListViewStateFilter.E_ONLY_NONLOCK;
                    break;
                case DISPLAY_PROP.ALL:
                    break;
            }
            return filter;
        }
        /// <summary>
        /// Converts a sort mode to a sort column, with name as the default.
        /// </summary>
        private View.SortColumn SortMode2DisplayOrder(EListViewSortMode mode)
        {
            View.SortColumn column = View.SortColumn.Name;
            switch (mode)
            {
                case EListViewSortMode.E_CATEGORY:
                    column = View.SortColumn.Extension;
                    break;
                case EListViewSortMode.E_SIZE:
                    column = View.SortColumn.Size;
                    break;
                case EListViewSortMode.E_DATE:
                    column = View.SortColumn.Date;
                    break;
                case EListViewSortMode.E_NAME:
                    break;
            }
            return column;
        }
        /// <summary>
        /// Inverse of SortMode2DisplayOrder, with E_NAME as the default.
        /// </summary>
        private EListViewSortMode DisplayOrder2SortMode(View.SortColumn col)
        {
            EListViewSortMode mode = EListViewSortMode.E_NAME;
            switch (col)
            {
                case View.SortColumn.Extension:
                    mode = EListViewSortMode.E_CATEGORY;
                    break;
                case View.SortColumn.Size:
                    mode = EListViewSortMode.E_SIZE;
                    break;
                case View.SortColumn.Date:
                    mode = EListViewSortMode.E_DATE;
                    break;
                case View.SortColumn.Name:
                    break;
            }
            return mode;
        }
        public void UpdateToolStripEnabled()
        {
            frmToolStripTop.UpdateEnabled(this);
        }
        /// <summary>
        /// Saves window state. The frame is stored only when the window is neither minimized nor
        /// zoomed, so the normal size survives maximizing. Thumbnail size is stored as the step
        /// (value - min) / ((max - min) / 19), with integer division. Example: value 110 on 50..240
        /// gives 60 / 10 = 6, matching openPreference.
        /// </summary>
        public void closePreference()
        {
            CoreGraphics.CGRect frame = MacOSUtilsMgr.GetWindowFrame(_uiw);
            bool bMiniaturized = false;
            bool bZoomed = false;
            MacOSUtilsMgr.IsWindowMiniaturized(_uiw, ref bMiniaturized);
            MacOSUtilsMgr.IsWindowZoomed(_uiw, ref bZoomed);
            if (!bMiniaturized && !bZoomed)
            {
                XEWindowPreference.iWindowLeft = (int)frame.X;
                XEWindowPreference.iWindowTop = (int)frame.Y;
                XEWindowPreference.iWindowRight = (int)frame.Width;
                XEWindowPreference.iWindowBottom = (int)frame.Height;
            }
            XEWindowPreference.bMaxSize = bZoomed;
            CtmSlider2 slider = frmToolStripBottom.Slider();
            XEWindowPreference.iThumbSize = (int)(slider.Value - slider.MinValue) / ((int)(slider.MaxValue - slider.MinValue) / 19);
            XEWindowPreference.bThumbWithInfo = frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_LIST).State;
        }
        /// <summary>
        /// All items that pass the X3F existence and capability check.
        /// </summary>
        public List<CtmListViewItem> GetCtmListViewAllX3xList(bool bSensorDllCapability)
        {
            return ctmListView.Items.Where(ex => BusinessLogicMenu.IsX3FExistAndCapability(ex, bSensorDllCapability)).ToList();
        }
        /// <summary>
        /// Selected items that pass the same check.
        /// </summary>
        public List<CtmListViewItem> GetCtmListViewSelectedX3xList(bool bSensorDllCapability)
        {
            return ctmListView.SelectedItems.Where(ex => BusinessLogicMenu.IsX3FExistAndCapability(ex, bSensorDllCapability)).ToList();
        }
        /// <summary>
        /// Actual size: exponent 0, magnification 1.
        /// </summary>
        public void PictBoxXwSameSize()
        {
            m_preZoom = PRE_ZOOM_SAM;
            ZoomPictBox(PRE_ZOOM_SAM);
        }
        /// <summary>
        /// 400%: exponent -2.
        /// </summary>
        public void PictBoxXwZoom4000()
        {
            m_preZoom = PRE_ZOOM_400;
            ZoomPictBox(PRE_ZOOM_400);
        }
        /// <summary>
        /// 200%: exponent -1.
        /// </summary>
        public void PictBoxXwZoom2000()
        {
            m_preZoom = PRE_ZOOM_200;
            ZoomPictBox(PRE_ZOOM_200);
        }
        public void PictBoxXwFitIn()
        {
            m_preZoom = PRE_ZOOM_FIT;
            ActionFitIn();
        }
        /// <summary>
        /// 25% preset, applied through the zoom table.
        /// </summary>
        public void PictBoxXwZoom0250()
        {
            m_preZoom = 2;
            ZoomPictBoxCmb(E_ZOOM_SIZE.ZOOM_025_00_Per);
        }
        /// <summary>
        /// 50% preset, applied through the zoom table.
        /// </summary>
        public void PictBoxXwZoom0500()
        {
            m_preZoom = 3;
            ZoomPictBoxCmb(E_ZOOM_SIZE.ZOOM_050_Per);
        }
        /// <summary>
        /// 100% uses the same exponent path as actual size.
        /// </summary>
        public void PictBoxXwZoom1000()
        {
            m_preZoom = PRE_ZOOM_SAM;
            ZoomPictBox(PRE_ZOOM_SAM);
        }

        // ReviewWindowを開く 相当処理
        public void HandleTreeSingleClick(object sender, EventArgs e)
        {
            // Reloads the list after a folder selection. File watching and the black-and-white
            // thumbnail cache are paused and the cache is cleared. The list is rebuilt under the
            // semaphore, and the preview is cleared before both resume.
            var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;

            // Pause ThumbnailCache
            appDelegate.PauseFileWatch = true;
            ctmListView.PauseBWThumbnailCache = true;
            ctmListView.ClearThumbnailCache();

            SemaphoreTree0.Wait();
            TreeSelectionDidChange(null);
            SemaphoreTree0.Release();
            pictureBoxXw.clearImage(true);

            // Stop Pause
            ctmListView.PauseBWThumbnailCache = false;
            appDelegate.PauseFileWatch = false;
        }
        public void TreeSelectionDidChange(NSNotification notification)
        {
            // Called with the selection-clear flag and not awaited. The toolbar is re-validated
            // right after.
            UpdateDisplayItems(true); // 選択解除状態にする
            frmToolStripTop.UpdateEnabled(this);
        }
        /// <summary>
        /// Handles toolbar events. The command comes from a button's or slider's Tag. A stepper
        /// goes straight to the zoom handler and leaves the command at ID_NONE. Most buttons go
        /// through CallAppDelegate so menu and toolbar share one handler. Composition save,
        /// brightness, copy, slider, list mode and zoom are handled here.
        /// </summary>
        public void HandleToolbarItemClicked(object sender, System.EventArgs e)
        {
            var uiControl = sender as CtmButton;
            CtmToolStrip.ECommands commandId = CtmToolStrip.ECommands.ID_NONE;
            if (uiControl != null)
            {
                commandId = (CtmToolStrip.ECommands)(int)uiControl.Tag;
            }
            var sliderUiControl = sender as CtmSlider2;
            if (sliderUiControl != null)
            {
                commandId = (CtmToolStrip.ECommands)sliderUiControl.Tag;
            }
            if (sender is CtmTextStepper)
            {
                HandleStepValueChangedXw(sender, e);
            }

            switch (commandId)
            {
                case CtmToolStrip.ECommands.BUTTONID_SAVE:
                    CallAppDelegate("saveDocumentXE:");
                    break;
                case CtmToolStrip.ECommands.BUTTONID_INFO:
                    CallAppDelegate("showInfoPanelXE:");
                    break;
                case CtmToolStrip.ECommands.BUTTONID_PRINT:
                    CallAppDelegate("printXE:");
                    break;
                case CtmToolStrip.ECommands.BUTTONID_SLIDESHOW:
                    break;
                case CtmToolStrip.ECommands.BUTTONID_ROTATE_L:
                    CallAppDelegate("rotateLXE:");
                    break;
                case CtmToolStrip.ECommands.BUTTONID_ROTATE_R:
                    CallAppDelegate("rotateRXE:");
                    break;
                case CtmToolStrip.ECommands.BUTTONID_REVIEW:
                    CallAppDelegate("openDocumentFromXE:");
                    break;
                case CtmToolStrip.ECommands.BUTTONID_X3I:
                    saveComposeFlag();
                    break;
                case CtmToolStrip.ECommands.BUTTONID_ALLFRAME_ON:
                    CallAppDelegate("checkAllFrames:");
                    break;
                case CtmToolStrip.ECommands.BUTTONID_BRIGHTNESS:
                    adjustBrightness();
                    break;
                case CtmToolStrip.ECommands.BUTTONID_X3F:
                    copyAsX3F();
                    break;
                case CtmToolStrip.ECommands.SLIDERID_ZOOM:
                    UpdateThumbnailSize(frmToolStripBottom.Slider().Value);
                    break;
                case CtmToolStrip.ECommands.BUTTONID_LIST:
                    HandleToggleRenderer(sender, e);
                    break;
                case CtmToolStrip.ECommands.BUTTONID_FITIN_XW:
                    ActionFitIn();
                    break;
                case CtmToolStrip.ECommands.BUTTONID_ORIGINAL_SIZE_XW:
                    ActionZoom();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Switches the list renderer from the list button's state: tiles when on, default
        /// thumbnails at the slider size when off. The sender must be a CtmButton. This runs under
        /// the semaphore, and the divider is recomputed afterwards when the preview is shown.
        /// </summary>
        public void HandleToggleRenderer(object sender, System.EventArgs e)
        {
            SemaphoreTree0.Wait();

            if ((sender as CtmButton).State == true)
            {
                TilesRenderer renderer = new TilesRenderer();
                ctmListView.SetRenderer(renderer);
            }
            else
            {
                DefaultRenderer renderer = new DefaultRenderer();
                int thumbSize = (int)frmToolStripBottom.Slider().Value;
                if (thumbSize != 110)
                {
                    ctmListView.ThumbnailSize = new CoreGraphics.CGSize(thumbSize, thumbSize);
                }
                ctmListView.SetRenderer(renderer);
            }
            SemaphoreTree0.Release();

            if (m_eDispStatus != E_DISP_THUMB_STATUS.E_DISP_Undefined)
            {
                setSplitterPositionOfQuickCheck();
                splChangeDisp.AdjustSubviews();
            }
        }
        /// <summary>
        /// Opens the double-clicked frame, with file watching paused and the semaphore held. Under
        /// the loupe lock it does nothing. It opens the document when the selection contains an SFF
        /// file. A focused SFF item whose IsDortanexImage is false shows error C_02. Any other
        /// focused item has its version checked and shows C_16. Exceptions become message boxes,
        /// and finally releases the semaphore and resumes watching.
        /// </summary>
        public async void HandleListViewDoubleClicked(object sender, ItemClickEventArgs e)
        {
            LanveNorUtility.LogDebug("+++DoubleClicked");
            // Pause FileWatchTimer
            var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
            appDelegate.PauseFileWatch = true;

            await SemaphoreTree0.WaitAsync();

            if (LoupeLockActive == true)
            {
                SemaphoreTree0.Release();
                appDelegate.PauseFileWatch = false;
                return;
            }

            try
            {
                if (BusinessLogicMenu.CtmIsSFFFileExist(ctmListView, true, false, true, false, false))
                {
                    if (ctmListView.SelectedItems.Count != 0)
                    {
                        CallAppDelegate("openDocument:");
                    }
                }
                else if (ctmListView.Items.FocusedItem != null &&
                        ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.E_TYPE_SFF
                        && ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.IsDortanexImage == false
                    )
                {
                    ErrDialog.showErrDialog(E_ErrMsgID.E_ERRMSG_C_02);
                }
                else if (ctmListView.Items.FocusedItem != null)
                {
                    String cameraModel = null;
                    UInt64 processVersion = 0;
                    uint x3fVersion = 0;
                    MainProcess.MainProcess.getInstance().checkX3FFileVersion(ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo, ref cameraModel, ref processVersion, ref x3fVersion);
                    LanveNorUtility.Log("************ E_ERRMSG_C_16 file:" + ctmListView.Items.FocusedItem.FileName, false);
                    ErrDialog.showErrDialog(E_ErrMsgID.E_ERRMSG_C_16);
                }
            }
            catch (LanveNorException ex)
            {
                string strTitle = "[" + ex.strFileName + "]";
                MessageBoxDialogOK m = new MessageBoxDialogOK(ex.eErrMsgId.ToString(), strTitle, null, true);
                m.RunModal();
                m.Dispose();
            }
            catch (Exception)
            {
                MessageBoxDialogOK m = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", E_ErrMsgID.E_ERRMSG_C_13.ToString(), null, true);
                m.RunModal();
                m.Dispose();
            }
            finally
            {
                SemaphoreTree0.Release();

                // Stop FileWatchTimer
                appDelegate.PauseFileWatch = false;
            }
        }
        /// <summary>
        /// Records the scroll position in unscaled image coordinates so it can be restored after a
        /// zoom change. The display rect origin is divided by the current preset's magnification,
        /// falling back to 1/2^m_preZoom for an unknown preset. Example: X = 600 at 200% gives 300.
        /// A null argument or the ignore flag skips the update.
        /// </summary>
        private void HandleDispRectChanged(object sender, DispRectUpdatedEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            if (m_isIgnoreRectChangeEvent == true)
            {
                return;
            }
            float fMagnification = (float)(1.0 / Math.Pow(2.0, m_preZoom));
            switch (m_preDisplayRatio)
            {
                case E_ZOOM_SIZE.ZOOM_006_25_Per:
                    fMagnification = 0.06f; // 6.25%
                    break;
                case E_ZOOM_SIZE.ZOOM_012_50_Per:
                    fMagnification = 0.125f;
                    break;
                case E_ZOOM_SIZE.ZOOM_025_00_Per:
                    fMagnification = 0.25f;
                    break;
                case E_ZOOM_SIZE.ZOOM_050_Per:
                    fMagnification = 0.5f;
                    break;
                case E_ZOOM_SIZE.ZOOM_100_Per:
                    fMagnification = 1;
                    break;
                case E_ZOOM_SIZE.ZOOM_200_Per:
                    fMagnification = 2;
                    break;
                case E_ZOOM_SIZE.ZOOM_300_Per:
                    fMagnification = 3;
                    break;
                case E_ZOOM_SIZE.ZOOM_400_Per:
                    fMagnification = 4;
                    break;
                case E_ZOOM_SIZE.ZOOM_800_Per:
                    fMagnification = 8;
                    break;
                case E_ZOOM_SIZE.ZOOM_1600_Per:
                    fMagnification = 16;
                    break;
                default:
                    break;
            }
            nfloat difX = (nfloat)e.DispRect.X / fMagnification;
            nfloat difY = (nfloat)e.DispRect.Y / fMagnification;
            System.Console.WriteLine(this + "@HandleDispRectChanged:" + difX + "," + difY);
            pictureBoxXw.nowPoint = new CoreGraphics.CGPoint(difX, difY);
        }
        /// <summary>
        /// Refreshes everything for a new selection: info label, info panel, preview, then zoom. In
        /// fit mode the stepper is synced; otherwise the preset is reapplied and the view scrolls
        /// back to nowPoint. The scroll-rect handler is detached meanwhile so re-rendering cannot
        /// overwrite nowPoint. The work runs under the semaphore and is skipped under the loupe
        /// lock.
        /// </summary>
        public void HandleListViewSelectionChanged(object sender, EventArgs e)
        {
            // Eventが起きない様に制御
            pictureBoxXw.DispRectUpdated -= HandleDispRectChanged;

            SemaphoreTree0.Wait();

            if (LoupeLockActive == true)
            {
                SemaphoreTree0.Release();
                return;
            }

            UpdateMainItemInfo();
            (UIKit.UIApplication.SharedApplication.Delegate as AppDelegate).UpdatePhotoInfoPanelXE();
            initImage();
            if (m_preZoom == PRE_ZOOM_FIT)
            {
                frmToolStripBottom.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN_XW).FloatValue = pictureBoxXw.Magnification;
            }
            else
            {
                ZoomPictBoxCmb(m_preDisplayRatio);
                System.Console.WriteLine(this + "@:" + pictureBoxXw.nowPoint.ToString());
                pictureBoxXw.EnclosingScrollView.SetScrolledPosition(pictureBoxXw.nowPoint.X, pictureBoxXw.nowPoint.Y);
            }

            frmToolStripTop.UpdateEnabled(this);
            SemaphoreTree0.Release();

            // Eventを復帰させる
            pictureBoxXw.DispRectUpdated += HandleDispRectChanged;
        }
        /// <summary>
        /// Shows details when exactly one item is selected; otherwise the label is blanked.
        /// </summary>
        public void UpdateMainItemInfo()
        {
            View.CtmListView.CtmListViewSelectedItemCollection selectedItems = ctmListView.SelectedItems;
            if (selectedItems.Count == 1)
            {
                lblThumbUpper.Text = FuncPhotoInfo.GetItemString(selectedItems[0], false); // いちファイルの時に画像情報を表示
            }
            else
            {
                lblThumbUpper.Text = "";
            }
        }
        /// <summary>
        /// After a rotation, drops the open item's cached size and re-renders when the preview is
        /// shown.
        /// </summary>
        public void UpdateReviewWindowRotate()
        {
            if (m_eDispStatus != E_DISP_THUMB_STATUS.E_DISP_Undefined)
            {
                CtmListViewItem item = GetCtmListViewOpenItem();
                if (item == null)
                {
                    return;
                }
                // 回転変更時にサイズ情報は保証しないように変更.
                item.ResetImageSize();
                initImage();
            }
        }
        /// <summary>
        /// When the list resizes with the preview shown, recomputes the divider and resizes an
        /// empty preview.
        /// </summary>
        public void HandleListViewOnResize(object sender, EventArgs e)
        {
            if (m_eDispStatus != E_DISP_THUMB_STATUS.E_DISP_Undefined)
            {
                setSplitterPositionOfQuickCheck();
                // メニューボタン操作の不整合対策
                if (pictureBoxXw.Image == null)
                {
                    pictureBoxXw.updatedScrollViewNoImageFrameSize();
                }
            }
        }
        /// <summary>
        /// Copies every item's check state into the Compose flag of the frame at the same position.
        /// It then redraws and re-validates only the composition-save button.
        /// </summary>
        public void HandleCheckBoxClicked(object sender, ItemEventArgs e)
        {
            for (int i = 0; i < ctmListView.Items.Count(); i++)
            {
                CtmListViewItem item = ctmListView.Items[i];
                m_item.imageFileInfoItem.imageFileInfo.x3fDataList[i].Compose = item.Checked;
            }
            ctmListView.Refresh();
            frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_X3I).Enabled = ValidateToolbarItem(CtmToolStrip.ECommands.BUTTONID_X3I);

        }
        public void HandleRequestedQuit(object sender, EventArgs e)
        {
            LanveNorUtility.garbageCollect();
        }
        // XeWindow Func
        public void saveComposeFlag()
        {
            // Saves the ticked frames into the file; fewer than three checked shows a caution and
            // stops. InvokeOnMainThread waits for its block, so dialogResult is set before it is
            // tested. On OK it writes (mask << 2) | (low two bits of the old TAG_HEAD_MARK_BITS).
            // Example: old value 0b1101 keeps 1, and checked OrgIndex 0, 1, 3 give 0b1011 << 2 =
            // 44, so 45 is written. A read or write failure is logged and ends the save. Success
            // makes the current checks the new baseline.
            if (getCheckedCount() < 3)
            {
                UIKit.UIApplication.SharedApplication.InvokeOnMainThread(async () =>
                {
                    MessageBoxDialogOK m = new MessageBoxDialogOK("E_STR_MSGDLG_CAUTION_X3I_NUMBER", null, null, false);
                    m.RunModal();
                    m.Dispose();
                    return;
                });
                return;
            }
            DialogResult dialogResult = DialogResult.OK;
            UIKit.UIApplication.SharedApplication.InvokeOnMainThread(() =>
            {
                MessageBoxDialogWarningSingular m = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_WARN_X3I_COMP_FLAG", null);
                dialogResult = m.RunModal();
            });
            if (dialogResult == DialogResult.OK)
            {
                uint bitData = 0;
                uint bitForceCase = 0;
                if ((int)m_item.imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.TAG_HEAD_MARK_BITS, ref bitData) == -1)
                {
                    LanveNorUtility.LogDebug("getTagValue error:TAG_HEAD_MARK_BITS");
                    return;
                }
                bitForceCase = bitData & 0x0003;
                uint id = (uint)((getCheckedState() << 2) | bitForceCase);
                Ifd ifd = setIfdTagHead((uint)EmTagID.TAG_HEAD_MARK_BITS, id);
                if ((int)new FileIOX3ifileInfo().writeX3iInfo(m_item.imageFileInfoItem.imageFileInfo, ifd) == -1)
                {
                    LanveNorUtility.LogDebug("writeX3iInfo error:TAG_HEAD_MARK_BITS");
                    return;
                }
                else
                {
                    for (int i = 0; i < ctmListView.Items.Count(); i++)
                    {
                        ctmListView.Items[i].InitialChecked = ctmListView.Items[i].Checked;
                    }
                }
                // DateModify の更新が発生しているので、予備停止対応
                MainProcess.MainProcess.getInstance().preliminaryDeleteFile(m_item.imageFileInfoItem.imageFileInfo.FileName);
            }
        }
        /// <summary>
        /// Checks every item. Only Checked changes here; the Compose flags in x3fDataList are
        /// updated by HandleCheckBoxClicked.
        /// </summary>
        public void checkAllFrames()
        {
            for (int i = 0; i < ctmListView.Items.Count(); i++)
            {
                ctmListView.Items[i].Checked = true;
            }
            ctmListView.Refresh();
        }
        /// <summary>
        /// Logs the mounted device path taken from the notification.
        /// </summary>
        private void OnDidMount(NSNotification notification)
        {
            string devPath = (string)(NSString)notification.UserInfo.ValueForKey(new NSString("NSDevicePath"));
            LanveNorUtility.Log("[OnDidMount] start : [" + devPath + "]", false);
            LanveNorUtility.Log("[OnDidMount] end", false);
        }
        private void OnDidUnmount(NSNotification notification)
        {
        }
        private void HandleDragFileCopy(List<String> srcFileList, String dstFolder)
        {
        }
        /// <summary>
        /// Drag-move of files: cuts them into the drop folder while holding the semaphore. A null
        /// list or empty folder is ignored.
        /// </summary>
        private void HandleDragFileMove(List<String> srcFileList, String dstFolder)
        {
            string path = dstFolder;
            if (srcFileList == null || srcFileList.Count < 0 || String.IsNullOrEmpty(path))
            {
                return;
            }
            SemaphoreTree0.Wait();
            pasteFileFunc(srcFileList, path, enumCopyCutType.Cut);
            SemaphoreTree0.Release();
        }
        private void HandleDragDirMove(String srcFolder, String dstFolder)
        {
            string path = dstFolder;
            if (String.IsNullOrEmpty(srcFolder) || String.IsNullOrEmpty(path))
            {
                return;
            }
            SemaphoreTree0.Wait();
            NSObject obj = null;
            if (obj == null)
            {
                SemaphoreTree0.Release();
                return;
            }
            var selectedObj = obj as FileSystemItem;
            pasteFolderFunc(srcFolder, path, enumCopyCutType.Cut);
            if (selectedObj != null)
            {
                FileSystemItem objSource = null;
                if (objSource != null)
                {
                    updateTreeView(objSource);
                }
            }
            SemaphoreTree0.Release();
        }
        /// <summary>
        /// Drag-copy of a folder into the drop folder while holding the semaphore. Empty paths are
        /// ignored.
        /// </summary>
        private void HandleDragDirCopy(String srcFolder, String dstFolder)
        {
            string path = dstFolder;
            if (String.IsNullOrEmpty(srcFolder) || String.IsNullOrEmpty(path))
            {
                return;
            }
            SemaphoreTree0.Wait();
            pasteFolderFunc(srcFolder, path, enumCopyCutType.Copy);
            SemaphoreTree0.Release();
        }
        // Folder 削除対応
        public void FuncFileWatch()
        {
            // Periodic folder check. It exits when file watching is paused, and re-checks that
            // flag between steps so a user operation starting mid-scan stops it. For a vanished
            // folder it walks up the parents. For an existing folder it refreshes the list when a
            // listed file is gone or the file count no longer fits, and refreshes the tree when
            // the visible subfolder count differs. Exceptions are swallowed, and finally releases
            // the semaphore.
            var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
            if (appDelegate.PauseFileWatch == true)
            {
                debugWatchLog(1, "--- [FuncFileWatch](71)--- watch pause return");
                return;
            }
            SemaphoreTree0.Wait();

            try
            {
                if (frmTreeView.SelectedRow < 0)
                {
                    // no selection (do nothing)
                    return;
                }

                if (appDelegate.PauseFileWatch == true)
                {
                    debugWatchLog(1, "--- [FuncFileWatch](72)--- watch pause return");
                    return;
                }
                NSObject obj = null;
                if (obj == null)
                {
                    return;
                }
                if (appDelegate.PauseFileWatch == true)
                {
                    debugWatchLog(1, "--- [FuncFileWatch](73)--- watch pause return");
                    return;
                }
                FileSystemItem rootItem = obj as FileSystemItem;
                if (rootItem == null || String.IsNullOrEmpty(rootItem.fullPath))
                {
                    debugWatchLog(1, "*** [FuncFileWatch](95)--- [end]--[select FileSystemItem  is null error]-");
                    return;
                }
                string path = rootItem.fullPath;
                // The folder is gone, so it climbs parent nodes, reloading the first level where
                // the folder is present and recording both paths.
                if (!Directory.Exists(path))
                {
                    FileSystemItem parent = rootItem;
                    while (parent != null)
                    {
                        if (appDelegate.PauseFileWatch == true)
                        {
                            debugWatchLog(1, "--- [FuncFileWatch](74)--- watch pause return");
                            return;
                        }
                        parent = parent.parent;
                        if (Directory.Exists(path))
                        {
                            updateTreeView(parent);
                            UpdateDisplayItems();
                            UpdateDisplayFilter();
                            ctmListView.Refresh();
                            saveExecInfo(parent.fullPath);
                            saveExecInfo(path);
                            break;
                        }
                    }
                }
                else
                {
                    bool bRefreshTree = false;
                    bool bRefreshCtmListView = false;
                    foreach (CtmListViewItem item in ctmListView.Items)
                    {
                        if (appDelegate.PauseFileWatch == true)
                        {
                            debugWatchLog(1, "--- [FuncFileWatch](75)--- watch pause return");
                            return;
                        }
                        if (!System.IO.File.Exists(item.FileName))
                        {
                            bRefreshCtmListView = true;
                            break;
                        }
                    }
                    if (appDelegate.PauseFileWatch == true)
                    {
                        debugWatchLog(1, "--- [FuncFileWatch](76)--- watch pause return");
                        return;
                    }
                    var files = getSelectDirFileList(path);
                    // With no property filter, more items than matching files means something was
                    // deleted. With a filter the counts are not comparable, so the reload is
                    // triggered by a change in the folder's total file count since the last pass
                    // for the same folder.
                    if (m_displayProp == DISPLAY_PROP.ALL)
                    {
                        if (ctmListView.Items.Count > files.Count)
                        {
                            bRefreshCtmListView = true;
                        }
                    }
                    else if (_fileWatchPreDirName == path && _fileWatchPreAllFileCount != getDirAllFileCount(path))
                    {
                        bRefreshCtmListView = true;
                    }
                    if (appDelegate.PauseFileWatch == true)
                    {
                        debugWatchLog(1, "--- [FuncFileWatch](77)--- watch pause return");
                        return;
                    }
                    int countOfSubFolders = rootItem.numberOfChildren;
                    if (countOfSubFolders > 1)
                    {
                        for (var i = 0; i < countOfSubFolders; i++)
                        {
                            if (appDelegate.PauseFileWatch == true)
                            {
                                debugWatchLog(1, "--- [FuncFileWatch](78)--- watch pause return");
                                return;
                            }
                            if (rootItem.childAtIndex(i) != null && !Directory.Exists(path))
                            {
                                bRefreshTree = true;
                                break;
                            }
                        }
                    }
                    if (appDelegate.PauseFileWatch == true)
                    {
                        debugWatchLog(1, "--- [FuncFileWatch](79)--- watch pause return");
                        return;
                    }

                    NSUrl url_d = new NSUrl(path, true);
                    NSArray arry = new NSArray();
                    NSError err;
                    NSUrl[] urls = NSFileManager.DefaultManager.GetDirectoryContent(url_d, arry, NSDirectoryEnumerationOptions.SkipsHiddenFiles, out err);
                    if (urls == null)
                    {
                        return;
                    }
                    string[] contents = new string[urls.Length];
                    for (var i = 0; i < urls.Length; i++)
                    {
                        contents[i] = urls[i].Path;
                    }
                    urls = null;

                    int invisibleFoldersCount = 0;
                    if (contents != null)
                    {
                        foreach (var item in contents)
                        {
                            if (appDelegate.PauseFileWatch == true)
                            {
                                debugWatchLog(1, "--- [FuncFileWatch](80)--- watch pause return");
                                return;
                            }
                            string path_s = item;
                            // Counts visible entries that are not files, i.e. the subfolders the
                            // tree should show, for comparison with the node's child count.
                            if (!File.Exists(path_s) && !FileSystemItem.isInvisible(path_s))
                            {
                                invisibleFoldersCount++;
                            }
                        }
                        if (appDelegate.PauseFileWatch == true)
                        {
                            debugWatchLog(1, "--- [FuncFileWatch](81)--- watch pause return");
                            return;
                        }

                        if (invisibleFoldersCount != countOfSubFolders)
                        {
                            bRefreshTree = true;
                        }
                    }

                    if (appDelegate.PauseFileWatch == true)
                    {
                        debugWatchLog(1, "--- [FuncFileWatch](82)--- watch pause return");
                        return;
                    }

                    if (bRefreshCtmListView)
                    {
                        updateTreeView(rootItem);
                        UpdateDisplayItems();
                        UpdateDisplayFilter();
                        ctmListView.Refresh();
                    }
                    else if (bRefreshTree)
                    {
                        updateTreeView(rootItem);
                    }
                    // Records this folder and its file count as the baseline for the next pass.
                    saveExecInfo(path);
                }
                return;
            }
            catch (Exception)
            { // 途中でフォルダを削除したとき、落ちるので
                return;
            }
            finally
            {
                SemaphoreTree0.Release();
            }
        }
        /// <summary>
        /// Stores the folder and its current top-level file count for the next watch pass.
        /// </summary>
        private void saveExecInfo(string lastDirName)
        {
            _fileWatchPreDirName = lastDirName;
            _fileWatchPreAllFileCount = getDirAllFileCount(lastDirName);
        }
        /// <summary>
        /// Counts top-level files only. Any exception, such as denied access, is logged and counts
        /// as 0.
        /// </summary>
        private int getDirAllFileCount(string dirName)
        {
            try
            {
                var files = Directory.GetFiles(dirName);
                return (files == null ? 0 : files.Length);
            }
            catch (Exception ex)
            { // ディレクトリ配下にアクセス権がない場所があると、例外で落ちるので
                LanveNorUtility.Log("Directory.GetFiles() path:" + dirName + " Exception occurred:" + ex.Message, false);
                return 0;
            }
        }
        /// <summary>
        /// Logs only messages below level 2; every call here passes 1.
        /// </summary>
        private void debugWatchLog(int level, String message)
        {
            if (level >= 2)
            {
                return;
            }
            LanveNorUtility.Log(message, false);
        }

        /// <summary>
        /// Stops the retry timer so each tick is a single attempt, then retries opening the
        /// launched file. The returned task is not awaited.
        /// </summary>
        private void timerDelayStart_Tick(NSObject sender)
        {
            if (m_delayStartTimer != null)
            {
                m_delayStartTimer.Invalidate();
                m_delayStartTimer.Dispose();
                m_delayStartTimer = null;
            }
            LanveNorUtility.Log("@@@ timer fired ", false);
            InitDoubleClickFileOpenReviewWindow();
        }


        /// <summary>
        /// Starts the FileConverter app bundle from the entry assembly's folder, unless a process
        /// with that name is already running.
        /// </summary>
        private void runFileConverter()
        {
            bool isRunning = false;
            foreach (Process p in Process.GetProcessesByName("FileConverter"))
            {
                if (p.ProcessName == "FileConverter")
                {
                    isRunning = true;
                }
            }
            if (!isRunning)
            {
                ProcessStartInfo psi = new ProcessStartInfo();
                string currentDir = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
                psi.FileName = currentDir + "/FileConverter.app";
                LanveNorUtility.Log("currentDir: " + currentDir, false);
                psi.WindowStyle = ProcessWindowStyle.Hidden;
                LanveNorUtility.Log("System.Environment.UserDomainName: " + System.Environment.UserDomainName, false);
                LanveNorUtility.Log("System.Environment.UserName: " + System.Environment.UserName, false);
                Process.Start(psi);
            }
        }

        /// <summary>
        /// Enables or disables both rotate buttons together.
        /// </summary>
        public void SetEnableEditButton(bool bStatus)
        {
            frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_ROTATE_L).Enabled = bStatus;
            frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_ROTATE_R).Enabled = bStatus;
        }
        /// <summary>
        /// Disabling stretches a translucent overlay view across the whole layout so it covers the
        /// content and intercepts touches. Enabling shrinks it back to zero size.
        /// </summary>
        public bool EnableWindow
        {
            get
            {
                return _EnableWindow;
            }
            set
            {
                if (value==false)
                {
                    _viewForDisalbeWindow.Frame = new CoreGraphics.CGRect(new CoreGraphics.CGPoint(0,0),new CoreGraphics.CGSize(Layout.Width,Layout.Height));
                }
                else
                {
                    _viewForDisalbeWindow.Frame = new CoreGraphics.CGRect(0, 0, 0, 0);
                }
                _EnableWindow = value;
            }
        }
        /// <summary>
        /// Overlay used to block the window. Layout_HandlerChanged adds it to the layout's native
        /// view.
        /// </summary>
        UIView _viewForDisalbeWindow = new UIView(new CoreGraphics.CGRect(0, 0, 0, 0));
        bool _EnableWindow=true;

        /// <summary>
        /// Adds the overlay, white with partial alpha, once the layout has a native view.
        /// </summary>
        private void Layout_HandlerChanged(object sender, EventArgs e)
        {
            UIView parentView;
            parentView = Layout.Handler?.PlatformView as UIView;
            if (parentView != null)
            {
                _viewForDisalbeWindow.BackgroundColor = UIColor.FromRGBA(255, 255, 255, 64);
                parentView.AddSubview(_viewForDisalbeWindow);
            }
        }

        /// <summary>
        /// Extension flags; they combine with |, and all five together make 31.
        /// </summary>
        [Flags]
        public enum DISPLAY_EXT : int
        {
            NONE = 0,
            X3F = 1,
            JPG = 2,
            TIF = 4,
            AVI = 8,
            X3I = 16,
        }
        /// <summary>
        /// Pending clipboard operation; None means there is nothing to paste.
        /// </summary>
        public enum enumCopyCutType : int
        {
            Cut = 0,
            Copy = 1,
            None = 2,
        }
        public enum enumCopyreeListType : int
        {
            Tree = 0,
            List = 1,
            None = 2,
        }
    }
}
