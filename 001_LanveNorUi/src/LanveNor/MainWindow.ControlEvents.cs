/*
 * Handles the main window's control and form events and hands almost all real work to helper
 * methods of the same partial class and to the shared static MainProcess. Toolbar buttons open the
 * save, info, slideshow, review and print dialogs or run file operations on the focused
 * thumbnails. The three thumbnail-layout toggle buttons are kept so only one shows as on.
 * List-view clicks drive the context menu, the preview and the label and rating popups. Tree and
 * path-combo events move the folder tree. OnShown starts a timer whose first tick runs one-time
 * setup, and WndProc tracks activation, minimising and drive arrival or removal.
 */
using System;
using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Main.MainProcess;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LanveNor.Ui.Control;
using System.Drawing;
using System.Threading;
using LanveNor.Manager.PreferenceManager;
using System.Runtime.InteropServices;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.UiParts;

namespace LanveNor
{
    public partial class MainWindow : Form
    {
        // コンポーネント
        private static LanveNor.Main.MainProcess.MainProcess m_mainProcess;
        /// <summary>
        /// Native image handle; btnPrt_Click resets it to IntPtr.Zero just before the print dialog
        /// opens.
        /// </summary>
        public IntPtr inputimage { get; set; }
        /// <summary>
        /// Thumbnail size slider; ctmSlider_ValueChanged reads its inner ctmSlider value rather
        /// than the event sender.
        /// </summary>
        private static LanveNor.Ui.Control.CtmMultiSlider m_ThumbSlider;
        private string m_path;
        /// <summary>
        /// The dialog references are static, so every MainWindow instance shares them; each starts
        /// as null until its dialog is first shown.
        /// </summary>
        private static LanveNor.Ui.Forms.PrintReviewDialog mPrintReviewDialog = null;
        private static LanveNor.Ui.Forms.SlideshowDialog mSlideshowDialog = null;
        private static LanveNor.Ui.Forms.PhotoInfoDialog mPhotInfoDialog = null;
        private CtmButtonRepair btnBtmDispThumb;
        private CtmButtonRepair btnBtmThumbHorizontal;
        private CtmButtonRepair btnBtmThumbVertical;
        private CtmButtonRepair btnBtmDispSync;
        private CtmComboBox cmbBtmViewMode;
        private static LanveNor.Ui.Forms.FilterDialog mFilterDialog = null;
        private ToolStripDropDown popupLabel;
        private ToolStripDropDown popupRate;
        /// <summary>
        /// The cursors are built from PNG resources once, when the type is first used, and shared
        /// by every instance.
        /// </summary>
        private static Cursor m_curHandPalm = CursorCreator.CreateCursorFromPng(LanveNor.Properties.Resources.hand_01, 12, 12); // 手の平カーソル
        private static Cursor m_curHandGrasp = CursorCreator.CreateCursorFromPng(LanveNor.Properties.Resources.hand_02, 12, 12); // 掴みカーソル
        private static Cursor m_curLoupePlus = CursorCreator.CreateCursorFromPng(LanveNor.Properties.Resources.loupe_plus, 12, 12);
        /// <summary>
        /// Lets the designer offer this host item on ToolStrip and StatusStrip surfaces.
        /// </summary>
        [System.Windows.Forms.Design.ToolStripItemDesignerAvailability(System.Windows.Forms.Design.ToolStripItemDesignerAvailability.ToolStrip | System.Windows.Forms.Design.ToolStripItemDesignerAvailability.StatusStrip)]
        public class ToolStripMultiSlider : System.Windows.Forms.ToolStripControlHost
        {

            /// <summary>
            /// Each instance hosts a new CtmMultiSlider, so a slider control exists as soon as the
            /// item is constructed.
            /// </summary>
            public ToolStripMultiSlider()
                : base(new CtmMultiSlider())
            {
            }
        }
        // フラグ
        private bool m_initialized = false;
        /// <summary>
        /// Set by MainWindow_FormClosing when it cancels the close because checkFuncImage still
        /// reports true.
        /// </summary>
        private bool m_bCloseCancel = false;
        /// <summary>
        /// Set to true when the form starts closing, as the stop signal for the thumbnail
        /// extraction thread.
        /// </summary>
        public bool isStop = false;
        /// <summary>
        /// Ensures appAndLensUpdate_1st runs at most once, on the first initialisation tick.
        /// </summary>
        public bool isAppAndLensUpdate_1st = false;

        // UI定義
        /* メインウィンドウで使用するコントロールの宣言 */
        // TreeView
        private CtmCmbDropDown cmbTreeUpper;

        // Picturebox
        private Panel pnlThumb;
        /// <summary>
        /// Container between pnlThumb and ctmListView; its Location is one of the offsets summed to
        /// place the label and rating popups.
        /// </summary>
        private Panel pnlThumbMain;
        private LanveNor.Ui.View.CtmListView ctmListView;
        private LanveNor.Ui.Control.CtmTreeView treeView;
        private ContextMenuStrip contextMenuStripTreeView;
        private System.Windows.Forms.Timer initializeTimer;
        private CtmPictureBox pictBox;
        /// <summary>
        /// Created fresh for each tree selection and disposed when afterSelectTreeView returns.
        /// </summary>
        private ProgressStatusDialogNormal progressStatusDialogNormal;

        // Tool bars (set from the bar of the icon size in use)
        private CtmMwToolOpenRvBtnsS revbtns;
        private CtmMwToolThumbS m_MultiCtrlRight;
        private CtmButtonRepair btnImgSave;
        private CtmButtonRepair btnInfo;
        private CtmButtonRepair btnPrt;
        private CtmButtonRepair btnSlideShow;
        private CtmButtonRepair btnRotate_L;
        private CtmButtonRepair btnDelete;
        private CtmButtonRepair btnLock;
        private CtmButtonRepair btnMono;
        private CtmButtonRepair btnRotate_R;
        private CtmButtonRepair btnMark;
        private CtmButtonRepair btnReview;
        private CtmButtonRepair btnNReview;
        private CtmCmnButton btnUpdateInfo;
        private CtmMultiSlider toolStripMultiSlider;
        private CtmButtonRepair btnBtmList;
        private CtmButtonRepair btnBtmImgComp;
        private CtmComboBox cmbBtmZoom;
        private Panel pnlThumbBottom2;
        private ToolTip ToolTipFilter = new ToolTip();

        // Wait after a modal dialog closes, in milliseconds
        private const int iDelayMsec = 100;
        // Thumbnail slider value of the "large" size (its maximum)
        private const int imThumbLarge_ClickValue = 20;

        // Largest image (bytes, 3 a pixel) read whole for the preview in a 32-bit process, in a
        // 64-bit one, and by the main process in a 64-bit one
        private const long IMAGE_MAX_SIZE_32BIT = 180000000L;
        private const long IMAGE_MAX_SIZE_64BIT = 192000000L;
        private const long IMAGE_MAX_SIZE_64BIT_MAINPROCESS = 192000000L;

        // State
        private static MainWindow m_MainWindow = null;
        /// <summary>
        /// Auto-property that starts false.
        /// </summary>
        public bool isShowDialog { get; set; } = false;
        public bool isComparison = false;
        public bool isDisplaySync = false;
        private bool isThumbChanging = false;
        private bool m_bFitInZoom = false;
        /// <summary>
        /// Current comparison layout, one of Horizontal, Vertical or Overlap.
        /// </summary>
        private compViewMode m_compView;
        private int m_ThumbSize;
        private Size m_thumbSizeReal;
        private int m_iExternalRetryCount = 0;
        private Image m_ImageBaseQuickCheck = null;
        private Image m_ImageSubQuickCheck = null;
        private TreeNode m_copyFolderPathTreeView = null;
        private Thread AnimateThread = null;
        /// <summary>
        /// Drag state: whether a drag is under way and which mouse button started it.
        /// </summary>
        private bool IsDragging = false;
        private MouseButtons DraggingButton = MouseButtons.None;
        private string downAppVer = "";
        public string localLensVer = "";
        private string downLensVer = "";
        /// <summary>
        /// Callback delegates of the MainProcess types for progress reporting and for the end of an
        /// image edit.
        /// </summary>
        private LanveNor.Main.MainProcess.funcProgressBarPtr m_funcProgressBarCallBack = null;
        private LanveNor.Main.MainProcess.funcImageEditEndPtr m_funcImageEditEndCallBack = null;
        private LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters clsAdjustmentParameters;
        private LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData clsDllCapabilityData;
        private System.Collections.Generic.List<LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData> clsDllCapabilityDataList;


        // メソッド
        protected override void OnShown(EventArgs e)
        {
            // The tree's scroll view is adjusted before base.OnShown raises the Shown event.
            if (treeView != null)
            {
                treeView.treeWnd_ChangeScrollView();
            }
            base.OnShown(e);
            // Setup is deferred to the timer, so tickInitializeTimer runs only after the window is
            // visible; a null timer means no deferred setup is started.
            if ((!m_initialized) && (initializeTimer != null))
            {
                initializeTimer.Enabled = true;
            }
            // Restores the maximised state saved in the preferences after the form has been shown.
            if (MainWindowPreference.bMaxSize)
            {
                this.WindowState = FormWindowState.Maximized;
            }
        }

        /// <summary>
        /// Save is aborted when showCloseReviewWindowMsgDialog returns false; otherwise the file
        /// watcher is disabled before the save dialog opens.
        /// </summary>
        private void btnImgSave_Click(object sender, EventArgs e)
        {
            if (!(showCloseReviewWindowMsgDialog()))
            {
                return;
            }

            // ファイルウォッチャーを外す
            LanveNorUtility.DisableWatcher();
            showSaveImageDialog();
        }
        private void btnInfo_Click(object sender, EventArgs e)
        {
            // The dialog is shown first and then filled with the current selection's data.
            showPhotoDialog(this);
            setItemToPhotoDialogFromMain();
        }

        private void btnSlideShow_Click(object sender, EventArgs e)
        {
            showSlideshowDialog();
        }

        /// <summary>
        /// Public so it can be called outside this handler as well. For a focused FOVi item,
        /// runReviewWindowDisposed(2) runs before runReviewWindow. LanveNorException is rethrown
        /// unchanged; any other exception is passed to throwDortanexException.
        /// </summary>
        public void btnReview_Click(object sender, EventArgs e)
        {
            try
            {
                // X3Iレビューウインドウのオブジェクトを破棄
                if (ctmListView.Items.FocusedItem != null && ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi)
                {
                    runReviewWindowDisposed(2);
                }
                runReviewWindow();
            }
            catch (LanveNorException se)
            {
                // rethrow
                throw se;
            }
            catch (Exception se)
            {
                LanveNorException.throwDortanexException(se);
            }
        }

        /// <summary>
        /// Same flow as btnReview_Click but calls runReviewWindow(true), then refreshes the toolbar
        /// buttons with UpdateToolStripButton.
        /// </summary>
        private void btnNReview_Click(object sender, EventArgs e)
        {
            try
            {
                // X3Iレビューウインドウのオブジェクトを破棄
                if (ctmListView.Items.FocusedItem != null && ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi)
                {
                    runReviewWindowDisposed(2);
                }
                
                runReviewWindow(true);
                UpdateToolStripButton();
            }
            catch (LanveNorException se)
            {
                // rethrow
                throw se;
            }
            catch (Exception se)
            {
                LanveNorException.throwDortanexException(se);
            }

        }

        /// <summary>
        /// The rotate, mono, mark, lock and delete buttons each hand off to the matching *FileFunc
        /// helper.
        /// </summary>
        private void btnRotate_L_Click(object sender, EventArgs e)
        {
            bool isSuccess = leftRotateFileFunc();
        }

        private void btnRotate_R_Click(object sender, EventArgs e)
        {
            bool isSuccess = rightRotateFileFunc();
        }

        private void btnMono_Click(object sender, EventArgs e)
        {
            monoFileFunc();
        }

        private void btnMark_Click(object sender, EventArgs e)
        {
            markFileFunc();
        }

        private void btnLock_Click(object sender, EventArgs e)
        {
            lockFileFunc();
        }
        private void btnDelete_Click(object sender, EventArgs e)
        {
            deleteFileFunc();
        }

        /// <summary>
        /// Does nothing but log while checkFuncImage reports true. An open review window is closed
        /// through its message dialog before printing starts.
        /// </summary>
        private void btnPrt_Click(object sender, EventArgs e)
        {
            // 印刷ウィンドウが開いている場合は印刷しない
            if (m_mainProcess.checkFuncImage())
            {
                LanveNorUtility.Log("MainWindow.btnPrt_Click() canceled for m_mainProcess.checkFuncImage() == true.");
                return;
            }

            // レビューウィンドウが開いている場合は強制的に閉じさせる
            if (existPreviewWindow())
            {
                showClosingReviewWindowMsgDialog();
            }

            // 印刷ウィンドウを立ち上げた時点でメインウィンドウから入力しているのでInPutImageは0になるから初期化
            inputimage = IntPtr.Zero;
            showPrintDialog();
        }

        /// <summary>
        /// Clearing ActiveControl moves focus off the button after the update-info dialog closes.
        /// </summary>
        private void btnUpdateInfo_Click(object sender, EventArgs e)
        {
            ShowUpdateInfoDialog(m_updateAndLens);
            this.ActiveControl = null;
        }

        /// <summary>
        /// Event-signature adapters that forward to the parameterless changeThumbSizeL and
        /// changeThumbSizeS overloads.
        /// </summary>
        private void changeThumbSizeL(object sender, EventArgs e)
        {
            changeThumbSizeL();
        }
        private void changeThumbSizeS(object sender, EventArgs e)
        {
            changeThumbSizeS();
        }

        #region [ コンポーネント イベント／メッソド処理 ]

        private void btnBtmList_Click(object sender, EventArgs e)
        {
            // The cast requires the handler to be attached only to CtmButtonRepair buttons; any
            // other sender throws InvalidCastException.
            listStyleChanged((CtmButtonRepair)sender);
        }

        private void ctmSlider_ValueChanged(object sender, EventArgs e)
        {
            viewThumb(m_ThumbSlider.ctmSlider.Value);
        }

        /// <summary>
        /// When the grid layout is already active, the click only re-asserts the button states:
        /// grid on, the other two off, scroll-button restriction off. Otherwise setDispThumbStatus
        /// switches the layout.
        /// </summary>
        private void ctmBtnDispThumb_Clic(object sender, EventArgs e)
        {
            if (m_DispStatus == E_DISP_THUMB_STATUS.E_DISP_THUMB)
            {
                btnBtmDispThumb.bSwitchStatus = true;                   // ボタンのオン
                btnBtmThumbHorizontal.bSwitchStatus = false;          // ボタンのオフ
                btnBtmThumbVertical.bSwitchStatus = false;          // ボタンのオフ
                ctmListView.m_bScrollBtnStint = false;
            }
            else
            {
                setDispThumbStatus(E_DISP_THUMB_STATUS.E_DISP_THUMB);
            }
        }

        /// <summary>
        /// e.X and e.Y are relative to the button, so the test uses its client rectangle. A release
        /// inside leaves the state for the Click handler; a release outside inverts bSwitchStatus.
        /// </summary>
        private void ctmBtmDispThumb_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Point pos = new Point(e.X, e.Y);
            // マウスアップがボタンの内側だったら
            if (btnBtmDispThumb.ClientRectangle.Contains(pos))
            {
                return;
            }
            btnBtmDispThumb.bSwitchStatus = !btnBtmDispThumb.bSwitchStatus; // ステータスを反転する
        }

        /// <summary>
        /// Horizontal counterpart of ctmBtnDispThumb_Clic; here m_bScrollBtnStint is set to true.
        /// </summary>
        private void ctmBtnThumbHorizontal_Clic(object sender, EventArgs e)
        {
            if (m_DispStatus == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
            {
                btnBtmDispThumb.bSwitchStatus = false;                	// ボタンのオフ
                btnBtmThumbHorizontal.bSwitchStatus = true;         // ボタンのオン
                btnBtmThumbVertical.bSwitchStatus = false;          // ボタンのオフ
                ctmListView.m_bScrollBtnStint = true;
            }
            else
            {
                setDispThumbStatus(E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL);
            }
        }

        /// <summary>
        /// Same release-outside inversion as ctmBtmDispThumb_MouseUp, applied to the horizontal
        /// button.
        /// </summary>
        private void ctmBtnThumbHorizontal_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Point pos = new Point(e.X, e.Y);
            // マウスアップがボタンの内側だったら
            if (btnBtmThumbHorizontal.ClientRectangle.Contains(pos))
            {
                return;
            }
            btnBtmThumbHorizontal.bSwitchStatus = !btnBtmThumbHorizontal.bSwitchStatus; // ステータスを反転する
        }

        /// <summary>
        /// Vertical counterpart; like horizontal it sets m_bScrollBtnStint to true.
        /// </summary>
        private void ctmBtnThumbVertical_Clic(object sender, EventArgs e)
        {
            if (m_DispStatus == E_DISP_THUMB_STATUS.E_DISP_VERTICAL)
            {
                btnBtmDispThumb.bSwitchStatus = false;              	// ボタンのオフ
                btnBtmThumbHorizontal.bSwitchStatus = false;          // ボタンのオフ
                btnBtmThumbVertical.bSwitchStatus = true;          // ボタンのオン
                ctmListView.m_bScrollBtnStint = true;
            }
            else
            {
                setDispThumbStatus(E_DISP_THUMB_STATUS.E_DISP_VERTICAL);
            }
        }

        /// <summary>
        /// Same release-outside inversion, applied to the vertical button.
        /// </summary>
        private void ctmBtnThumbVertical_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Point pos = new Point(e.X, e.Y);
            // マウスアップがボタンの内側だったら
            if (btnBtmThumbVertical.ClientRectangle.Contains(pos))
            {
                return;
            }
            btnBtmThumbVertical.bSwitchStatus = !btnBtmThumbVertical.bSwitchStatus; // ステータスを反転する
        }

        private void btnFitin_Click(object sender, EventArgs e)
        {
            btnFitin_Click_Func();
        }

        private void btnFull_Click(object sender, EventArgs e)
        {
            // A ratio of 1f selects 100% display.
            ZoomPictbox_SelectRatio(1f);
        }

        /// <summary>
        /// Takes only the sender, unlike the other handlers, so it matches a delegate type with a
        /// single parameter.
        /// </summary>
        private void ctmBtnLR_Click(object sender)
        {
            ctmZoomBtn_Click_Func();
        }
        private void ctmBtnDispSync_Click(object sender, EventArgs e)
        {
            compDispSyncChanged(((CtmButtonRepair)sender).bSwitchStatus); // ステータスをそのまま渡す
        }

        /// <summary>
        /// Sync and view-mode controls are usable only while comparison is switched on; their state
        /// is set before imageCompChecked runs.
        /// </summary>
        private void ctmBtnImgComp_Click(object sender, EventArgs e)
        {
            if (((CtmButtonRepair)sender).bSwitchStatus)
            {
                btnBtmDispSync.Enabled = true;
                cmbBtmViewMode.Enabled = true;
            }
            else
            {
                btnBtmDispSync.Enabled = false;
                cmbBtmViewMode.Enabled = false;
            }
            imageCompChecked(((CtmButtonRepair)sender).bSwitchStatus); // ステータスをそのまま渡す
        }

        private void cmbBtmViewMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            compViewModeChanged(((CtmComboBox)sender).SelectedIndex);
        }

        private void cmbBtmZoom_SelectedIndexChanged(object sender, EventArgs e)
        {

            // SelectedIndex is -1 when the combo has no selection; returning here keeps -1 from
            // being used as an array index.
            if (((CtmComboBox)sender).SelectedIndex == -1)
            {
                return;
            }

            // The index picks a zoom ratio from m_fDisplayMagnificationStepMw; for example index 0
            // uses the first step in that array.
            ZoomPictbox_SelectRatio(m_fDisplayMagnificationStepMw[((CtmComboBox)sender).SelectedIndex]);
        }

        private void ctmListView_ItemDoubleClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                LanveNorUtility.LogDebug("+++MainDoubleClick");

                // レビューウィンドウ または ルーペ が開いているとき 起動しない
                int x = 0;
                // GetReviewLoupeLock returning true means a review window or loupe is open, so the
                // double-click is ignored.
                bool retSts = GetReviewLoupeLock(ref x);
                if (retSts)
                {
                    return;
                }


                // Only left-button double-clicks act; other buttons fall through with nothing
                // done.
                if (e.Buttons.Equals(MouseButtons.Left))
                {
                    // Opens a review or X3I window only for viewable files; otherwise the later
                    // branches show an error for non-Dortanex RAW, ORF or X3F files, and other types
                    // are silently ignored.
                    if (BusinessLogicMenu.CtmIsSFFFileExist(ctmListView, true, false, true, false, false))
                    {
                        // A review or X3I window opens only if at least one item is selected.
                        if (ctmListView.SelectedItems.Count != 0)
                        {
                            if (ctmListView.Items.FocusedItem != null &&
                                ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi &&
                                MainWindowPreference.bOpenX3IWindow)
                            {
                                // プレビューウィンドウが開いている場合
                                if (existPreviewWindow())
                                {
                                    //メッセージボックスを閉じる
                                    showClosingReviewWindowMsgDialog();
                                }

                                // X3Iプレビューウインドウを立ち上げたので破棄しとく
                                runReviewWindowDisposed(1);

                                // For a focused FOVi item with the X3I preference on, any preview
                                // window is closed and the old X3I object disposed first. The new
                                // window is then stored in slot 0 of frameCheckWindowInfoItemArray
                                // before the non-modal Show.
                                X3IEditWindow x3iEditWindow = null;
                                // X3Iレビューウインドウを新規に開く
                                x3iEditWindow = new X3IEditWindow(true, e.Item);

                                m_mainProcess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm = x3iEditWindow;

                                x3iEditWindow.Show();
                            }
                            else
                            {
                                // X3Iレビューウインドウのオブジェクトを破棄
                                if (ctmListView.Items.FocusedItem != null &&
                                    ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi)
                                {
                                    // Otherwise a focused FOVi item still has its X3I review
                                    // object disposed, with argument 3, before the normal review
                                    // window opens.
                                    runReviewWindowDisposed(3);
                                }

                                //レビューウィンドウを開いているとき
                                Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "□□□□□□□□□□□□□□□ レビューウィンドウを開く Start:" + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff"));
                                runReviewWindow();

                            }
                        }

                    }
                    else if (ctmListView.Items.FocusedItem != null
                          && ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb
                          && !ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.IsDortanexImage)
                    {
                        LanveNor.Ui.Common.ErrDialog.showErrDialog(E_ErrMsgID.E_ErrMsg_UnknownMaker, null, null, null);
                    }
                    else if (ctmListView.Items.FocusedItem != null
                          && ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON)
                    {
                        // 閲覧不可メッセージを表示する
                        LanveNor.Ui.Common.ErrDialog.showErrDialog(E_ErrMsgID.E_ErrMsg_NotSupport, null, null, null);
                    }
                    else if (ctmListView.Items.FocusedItem != null
                          && ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb)
                    {
                        // For the remaining FOVb files, the version check runs only when
                        // m_mainProcess exists. Its ref results are not used afterwards, and the
                        // not-supported dialog is shown either way.
                        string item_en_name = ctmListView.Items.FocusedItem != null ? ctmListView.Items.FocusedItem.FileName : "";
                        System.Exception notUseExceptionMsg = null;
                        if (m_mainProcess != null)
                        {
                            string cameraModel = null;
                            UInt64 processVersion = 0;
                            uint x3fVersion = 0;
                            m_mainProcess.checkX3FFileVersion(ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo, ref cameraModel, ref processVersion, ref x3fVersion);
                        }
                        LanveNor.Ui.Common.ErrDialog.showErrDialog(E_ErrMsgID.E_ErrMsg_NotSupport, null, null, notUseExceptionMsg);
                    }
                }
            }
            catch (LanveNorException se)
            {
                // rethrow
                throw se;
            }
            catch (Exception se)
            {
                LanveNorException.throwDortanexException(se);
            }
        }

        private void ctmListView_Click(object sender, EventArgs e)
        {
            // A plain click on the list refreshes the context menu for the no-item case (false); a
            // click on an item uses true.
            contextMenuStripOpeningListView(false);
        }

        private void ctmListView_ItemClick(object sender, ItemClickEventArgs e)
        {
            contextMenuStripOpeningListView(true);
            // Re-clicking the item at OtherFocusIndex refreshes the picture box with cangePictBox.
            if (ctmListView.OtherFocusIndex == e.Item.Index)
            {
                cangePictBox();
            }
        }

        /// <summary>
        /// 一覧のサムネイルが選択されている場合 選択されているサムネイルの情報を表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CtmListView_SelectionChanged(object sender, EventArgs e)
        {
            // Order matters: the window state is updated first, then the photo dialog, the
            // thumbnail preview and the context menu, and finally the neighbouring images are
            // pre-read.
            MainWindowUpdate();

            setItemToPhotoDialogFromMain();
            dispThumbPictBox();
            contextMenuStripOpeningListView(false);
            getPreInputImages();
        }

        /// <summary>
        /// Exits without a popup for a null or locked item, while a review window or loupe is open,
        /// or when label editing is not allowed for the selection.
        /// </summary>
        private void CtmListView_ItemLabelMouseClick(object sender, ItemEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }

            if (e.Item.Lock)
            {
                return;
            }

            int x = 0;
            int y = 0;
            int innerWidth = 0;
            bool retSts = GetReviewLoupeLock(ref x, ref y, ref innerWidth);
            if (retSts)
            {
                return;
            }


            if (!FuncMenuEnable.IsMainEditLabel(ctmListView, false, BusinessLogicMenu.enumEditMenuState.LabelNone))
            {
                return;
            }
            // The previous popup is disposed before a new one is built, so at most one label popup
            // exists.
            if (popupLabel != null) popupLabel.Dispose();
            popupLabel = new ToolStripDropDown();
            popupLabel.Margin = Padding.Empty;
            popupLabel.Padding = Padding.Empty;
            CtmPopupLabel cm = new CtmPopupLabel(e.Item);
            cm.TopLevel = false;
            // Every colour button also closes the popup through PopupLabel_Click. The handle
            // delegates point the popup at the window's own label handlers.
            cm.ctmBtnLabelRed.Click += new EventHandler(PopupLabel_Click);
            cm.ctmBtnLabelNone.Click += new EventHandler(PopupLabel_Click);
            cm.ctmBtnLabelYellow.Click += new EventHandler(PopupLabel_Click);
            cm.ctmBtnLabelGreen.Click += new EventHandler(PopupLabel_Click);
            cm.ctmBtnLabelBlue.Click += new EventHandler(PopupLabel_Click);
            cm.ctmBtnLabelPurple.Click += new EventHandler(PopupLabel_Click);
            cm.handleNone = mLabelNone_Click;
            cm.handleRed = mLabelRed_Click;
            cm.handleYellow = mLabelYellow_Click;
            cm.handleGreen = mLabelGreen_Click;
            cm.handleBlue = mLabelBlue_Click;
            cm.handlePurple = mLabelPurple_Click;
            // The popup form is embedded as a non-top-level control inside a ToolStripControlHost
            // with zero margin and padding.
            var host = new ToolStripControlHost(cm);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            popupLabel.Items.Add(host);

            // Screen position is the form location plus the panel and list offsets plus the item's
            // RateLabelLocation. It is centred on that point, shifted 8 right and 29 down; for
            // example, offsets totalling X=500 with cm.Width=100 give 500-50+8=458.
            Point p = new Point(Location.X + pnlThumb.Location.X + pnlThumbMain.Location.X + ctmListView.Location.X + e.Item.RateLabelLocation.X - cm.Width / 2 + 8, Location.Y + pnlThumb.Location.Y + pnlThumbMain.Location.Y + ctmListView.Location.Y + e.Item.RateLabelLocation.Y + 29);
            popupLabel.Show(new Point(p.X, p.Y));

        }

        /// <summary>
        /// Closing with CloseCalled dismisses the popup after any label button is clicked.
        /// </summary>
        private void PopupLabel_Click(object sender, EventArgs e)
        {
            if (popupLabel != null)
            {
                popupLabel.Close(ToolStripDropDownCloseReason.CloseCalled);
            }
        }

        /// <summary>
        /// Rating twin of CtmListView_ItemLabelMouseClick, with the same guards, disposal of the
        /// previous popup and placement maths.
        /// </summary>
        private void CtmListView_ItemRateMouseClick(object sender, ItemEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }

            if (e.Item.Lock)
            {
                return;
            }

            int x = 0;
            int y = 0;
            int innerWidth = 0;
            bool retSts = GetReviewLoupeLock(ref x, ref y, ref innerWidth);
            if (retSts)
            {
                return;
            }

            if (!FuncMenuEnable.IsMainEditRate(ctmListView, false, BusinessLogicMenu.enumEditMenuState.RateNone))
            {
                return;
            }
            if (popupRate != null) popupRate.Dispose();
            popupRate = new ToolStripDropDown();
            popupRate.Margin = Padding.Empty;
            popupRate.Padding = Padding.Empty;
            CtmPopupRate cm = new CtmPopupRate(e.Item);
            cm.TopLevel = false;
            cm.ctmBtnRateNone.Click += new EventHandler(PopupRate_Click);
            cm.ctmBtnRateOne.Click += new EventHandler(PopupRate_Click);
            cm.ctmBtnRateTwo.Click += new EventHandler(PopupRate_Click);
            cm.ctmBtnRateThree.Click += new EventHandler(PopupRate_Click);
            cm.ctmBtnRateFour.Click += new EventHandler(PopupRate_Click);
            cm.ctmBtnRateFive.Click += new EventHandler(PopupRate_Click);
            cm.handle0 = mRateNone_Click;
            cm.handle1 = mRateOne_Click;
            cm.handle2 = mRateTwo_Click;
            cm.handle3 = mRateThree_Click;
            cm.handle4 = mRateFour_Click;
            cm.handle5 = mRateFive_Click;
            var host = new ToolStripControlHost(cm);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            popupRate.Items.Add(host);

            Point p = new Point(Location.X + pnlThumb.Location.X + pnlThumbMain.Location.X + ctmListView.Location.X + e.Item.RateLabelLocation.X - cm.Width / 2 + 8, Location.Y + pnlThumb.Location.Y + pnlThumbMain.Location.Y + ctmListView.Location.Y + e.Item.RateLabelLocation.Y + 29);
            popupRate.Show(new Point(p.X, p.Y));

        }

        /// <summary>
        /// Closes the rating popup after any rating button is clicked.
        /// </summary>
        private void PopupRate_Click(object sender, EventArgs e)
        {
            if (popupRate != null)
            {
                popupRate.Close(ToolStripDropDownCloseReason.CloseCalled);
            }
        }
        #endregion


        /// <summary>
        /// treeWnd AfterSelect
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeWnd_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // 進捗ダイアログを表示する
            progressStatusDialogNormal = new ProgressStatusDialogNormal();
            // The modeless progress dialog and wait cursor stay up while afterSelectTreeView runs
            // synchronously on the UI thread; both are removed when it returns.
            progressStatusDialogNormal.setDialogPositionManual(this, progressStatusDialogNormal);  // WindowStateに応じた位置に表示
            progressStatusDialogNormal.Show(this);
            this.Cursor = Cursors.WaitCursor;

            afterSelectTreeView(e);

            // 進捗ダイアログを非表示にする
            progressStatusDialogNormal.Dispose();
            this.Cursor = Cursors.Default;
        }


        /// <summary>
        /// ツリービューのノードのラベル編集が終了したときに発生するイベントを処理します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeWnd_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Esc キーが押された場合は何もしない
            if (!e.CancelEdit)
            {
                // カレントのパスを取得
                m_path = ((ShellItem)treeView.treeWnd.SelectedNode.Tag).Path;

                // m_path is taken from the ShellItem in the selected node's Tag; a node whose Tag
                // is not a ShellItem would throw here.
                updateListView();
            }
            // Puts back the context menu that treeWnd_BeforeLabelEdit removed, whether or not the
            // edit was cancelled.
            treeView.ContextMenuStrip = contextMenuStripTreeView;
        }


        /// <summary>
        /// ツリービューのノードのラベルの編集を開始しようとしているときに発生するイベントを処理します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeWnd_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Removing the menu for the length of the edit keeps it from opening over the label
            // editor; treeWnd_AfterLabelEdit restores it.
            treeView.ContextMenuStrip = null;
        }


        /// <summary>
        /// Treeのマウス押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeWnd_MouseDown(object sender, MouseEventArgs e)
        {
            // Re-attaches the tree context menu on every press, in case a label edit left it
            // detached.
            treeView.ContextMenuStrip = contextMenuStripTreeView;
        }

        private void treeWnd_MouseUp(object sender, MouseEventArgs e)
        {
            contextMenuStripOpeningTreeView(e);
        }

        /// <summary>
        /// Public; shows the tree's rename path (m_strRenamePath) in the path combo text.
        /// </summary>
        public void treeWnd_Rename()
        {
            cmbTreeUpper.SetText(treeView.treeWnd.m_strRenamePath);
        }

        private void editSelectedItem_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter applies the typed path; other keys just edit the text.
            if (e.KeyData == Keys.Return)
            {
                string seldir = cmbTreeUpper.editSelectedItem.Text;
                SelectedItemSetDir(seldir);
            }
        }
        private void editSelectedItem_TextChanged(object sender, EventArgs e)
        {
            // Text changes from typing are ignored; a change counts only when DropSelect marks a
            // drop-down pick, and the flag is cleared so later typing does not navigate.
            bool bDropDownSelect = cmbTreeUpper.DropSelect;
            if (bDropDownSelect)
            {
                string seldir = cmbTreeUpper.editSelectedItem.Text;
                SelectedItemSetDir(seldir);
                cmbTreeUpper.DropSelect = false;
            }
        }
        /// <summary>
        /// ドロップダウン/PATH表示 項目選択時/手入力(Enter)時処理
        /// </summary>
        /// <param name="strDir">選択項目(フルパス) 最終記号が\なら\除去</param>
        private void SelectedItemSetDir(string strDir)
        {
            // One trailing backslash is removed: C:\Photos\ becomes C:\Photos and C:\ becomes C:.
            // An empty input does nothing.
            string strTmpDir = strDir;

            // 最終記号が\なら除去
            if (strTmpDir.EndsWith("\\"))
            {
                int length = strTmpDir.Count();
                string strChange = strTmpDir.Substring(0, length - 1);
                strTmpDir = strChange;
            }
            // パス取得ができている場合
            if (!String.IsNullOrEmpty(strTmpDir))
            {
                // フォルダが存在し、CinemaDNGフォルダでないこと
                if (Directory.Exists(strTmpDir) && (!m_mainProcess.isCinemaDNGFolder(strTmpDir)))
                {
                    // The horizontal scroll maximum is recorded before navigation so it can be
                    // compared afterwards.
                    int priorPos = treeView.GetHScrollMaxValue();

                    // デスクトップ展開有無
                    treeView.IsDeskTopExpand();

                    // ネットワークPCか
                    if (strTmpDir.StartsWith("\\"))
                    {
                        // 最初の1文字は要らないので削除
                        int iLength = strTmpDir.Count();
                        string strChangeNetwork = strTmpDir.Substring(1, iLength - 1);

                        // ネットワークパスを取得
                        string strNodePath = treeView.GetNetworkNodePath();

                        // ツリー上のネットワークPCに繋がっていたら
                        if (!String.IsNullOrEmpty(strNodePath))
                        {
                            // Splitting \\server\share\dir on backslash gives "", "", "server",
                            // "share", "dir". The loop appends \server, then \share followed by "
                            // (\\server)", then \dir to the network node path.
                            string[] strArrChangged = strTmpDir.Split('\\');
                            // 最終フォルダまで
                            for (int i = 2; i < strArrChangged.Count(); i++)
                            {
                                string strTmp = strArrChangged[i];
                                strNodePath += '\\';
                                strNodePath += strTmp;
                                if (i == 3)
                                {
                                    strNodePath += " (\\\\";
                                    strNodePath += strArrChangged[2];
                                    strNodePath += ")";
                                }
                            }
                            treeView.setTreeViewTargetNetWorkNodePath(strNodePath);
                        }
                    }
                    else
                    {
                        treeView.setTreeViewTargetPath(strTmpDir);
                    }
                    int aftPos = treeView.GetHScrollMaxValue();

                    // 上書きならスクロールを右端にする
                    if (aftPos > priorPos)
                    {
                        treeView.treeWnd_ChangHScrollPos(0);
                    }

                }
                else
                {
                    MessageBoxDialogOK m = new MessageBoxDialogOK(StringTextEnums.STR_WARNING_PRINT_RAW_MSG.ToString());
                    m.ShowDialog();
                    m.Dispose();
                }
            }
        }
        private void editSelectedItem_Enter(object sender, EventArgs e)
        {
            // m_bComboActive marks the path box as focused; editSelectedItem_Leave clears it.
            m_bComboActive = true;

            // 変換対象情報を更新
            mEdit_DropDownOpening(this, null);
        }
        private void editSelectedItem_Leave(object sender, EventArgs e)
        {
            m_bComboActive = false;
        }

        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The steps run in order: the global closing flag, the thumbnail thread stop flag and
            // the cache pause are set before any process is killed or the window torn down.
            try
            {
                // Ｘボタンが押された時点でフラグ持たす変数
                LanveNor.Main.MainProcess.MainProcess.AppClosing = true;

                // サムネイル取り出しスレッドを停止させる
                isStop = true;

                // 終了時にサムネイルキャッシュに保存するために終了前に待つ処理
                ctmListView.PauseBWThunailCashe = true;

                // 残っているFileConverterプロセスを終了させる
                System.Diagnostics.Process[] prc = System.Diagnostics.Process.GetProcessesByName("FileConverter");
                try
                {
                    foreach (System.Diagnostics.Process p in prc)
                    {
                        p.Kill();
                    }
                }
                catch { }

                // 初期化が完了する前の終了を防ぐために
                // 初期化タイマーを無効にする
                initializeTimer.Enabled = false;

                // exitMainWindow runs even when the close is cancelled just below.
                exitMainWindow();

                // While checkFuncImage still reports true, the close is cancelled and
                // m_bCloseCancel records that.
                if (m_mainProcess.checkFuncImage())
                {
                    //フラグを立てとく
                    m_bCloseCancel = true;

                    //閉じる処理をキャンセルする
                    e.Cancel = true;
                }
            }
            catch (LanveNorException se)
            {
                // rethrow
                se.oWindow = this;
                // The window is attached to the exception before it is rethrown; other exceptions
                // are passed with this window.
                throw se;
            }
            catch (Exception se)
            {
                LanveNorException.throwDortanexException(se, null, this);
            }
        }

        /// <summary>
        /// If any open form is modal, that form is activated and base.OnActivated is skipped, so
        /// the main window's Activated event is not raised. Only the first modal form found is
        /// activated.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.Modal)
                {
                    // モーダル開いてる間の動作
                    form.Activate();
                    return;
                }

            }

            // オーナーフォームに戻る
            base.OnActivated(e);
        }

        //IDの定義
        private enum DBT : int
        {
            DBT_DEVICEARRIVAL = 0x8000,
            DBT_DEVICEQUERYREMOVE = 0x8001,
            DBT_DEVICEQUERYREMOVEFAILED = 0x8002,
            DBT_DEVICEREMOVEPENDING = 0x8003,
            DBT_DEVICEREMOVECOMPLETE = 0x8004,
        }

        //構造体の定義
        struct DEV_BROADCAST_VOLUME
        {
            public uint dbcv_size;
            public uint dbcv_devicetype;
            public uint dbcv_reserved;
            public uint dbcv_unitmask;
        }

        /// <summary>
        /// ウィンドウメッセージをフックする
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            const int WM_ACTIVATE = 0x0006;
            const int WM_SYSCOMMAND = 0x0112;
            const int WM_DEVICECHANGE = 0x0219;
            const int SC_MINIMIZE = 0xF020;

            int wParam;
            DEV_BROADCAST_VOLUME db;

            switch (m.Msg)
            {
                case WM_ACTIVATE:
                    // A non-zero low word of WParam means the window was activated rather than
                    // deactivated; the photo dialog is then refreshed.
                    wParam = m.WParam.ToInt32() & 0xffff;

                    if (wParam != 0)
                    {
                        setItemToPhotoDialogFromMain();
                    }
                    break;
                case WM_SYSCOMMAND:
                    // The low four bits of a WM_SYSCOMMAND WParam are used by the system, so they
                    // are masked off before comparing with SC_MINIMIZE.
                    int wParamMaxMin = m.WParam.ToInt32() & 0xFFF0;

                    if (wParamMaxMin == SC_MINIMIZE)
                    {
                        //最小化押下フラグ
                        pictBox.m_bScMaxMin = true;
                    }
                    break;
                case WM_DEVICECHANGE:
                    //イベントを判別
                    switch ((DBT)m.WParam.ToInt32())
                    {
                        case DBT.DBT_DEVICEARRIVAL:
                            //ボリューム（ドライブ）が増えたとき
                            db = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(m.LParam,
                                typeof(DEV_BROADCAST_VOLUME));

                            //タイプがボリュームの時
                            if (db.dbcv_devicetype == 0x00000002)
                                treeView.AddVolume(db.dbcv_unitmask);
                            break;
                        case DBT.DBT_DEVICEREMOVECOMPLETE:
                            //ボリューム（ドライブ）が減ったとき
                            db = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(m.LParam,
                                typeof(DEV_BROADCAST_VOLUME));
                            //タイプがボリュームの時
                            if (db.dbcv_devicetype == 0x00000002)
                                treeView.RemoveVolume(db.dbcv_unitmask);
                            break;
                    }
                    break;
            }

            // 既定の処理を行う
            base.WndProc(ref m);
        }

        /// <summary>
        /// Comparison layout selected by the bottom view-mode combo.
        /// </summary>
        private enum compViewMode : int
        {
            Horizontal = 0,
            Vertical = 1,
            Overlap = 2
        }

        /// <summary>
        /// The timer is disabled first, so it acts as a one-shot even if m_initialized were still
        /// false.
        /// </summary>
        private void tickInitializeTimer(object sender, EventArgs e)
        {
            initializeTimer.Enabled = false;

            if (!m_initialized)
            {
                m_initialized = true;

                // The wait cursor is set both on the form and as the current cursor while the tree
                // loads.
                this.Cursor = this.Cursor = Cursor.Current = Cursors.WaitCursor;

                // 設定ファイルからTreeViewを初期化.
                initTreeView();

                if (!isAppAndLensUpdate_1st)
                {
                    isAppAndLensUpdate_1st = true;
                    appAndLensUpdate_1st();
                }

#region <<<<<<<<<< Undo/Redo >>>>>>>>>>
                //画面オープン後にイベントをセットする
                Application.Idle += new EventHandler(Application_Idle);
#endregion

                //情報パレットウィンドウ自動表示
                if (MainWindowPreference.bOpenInfoPalette)
                {
                    showPhotoDialog(this);
                    setItemToPhotoDialogFromMain();
                }

                // Restores the default cursor on the form and as the current cursor once setup has
                // finished.
                this.Cursor = this.Cursor = Cursor.Current = Cursors.Default;
            }
        }

        //プログレスバー　代替え
        private delegate void setPercentageProgressBarDelegate(int iPercentageDen, int iPercentageNum);
        /// <summary>
        /// Parameterless delegate type.
        /// </summary>
        private delegate void InvalidateDelegate();

        /// <summary>
        /// [外部アプリ起動が完了するまで待つ]の設定
        /// trueであるならば、operationFinishedHandlerを作成し、外部アプリ起動するプロセスを呼ぶ
        /// </summary>
        /// <param name="info">外部アプリの起動情報を設定する</param>
        public delegate void setExternalAppRunDelegate(ApplicationRunInfo info);

        /// <summary>
        /// Mouse position states relative to the picture box and the image it shows.
        /// </summary>
        private enum MouseState : int
        {
            EnterPictBox = 0, //PictBoxに入った時
            EnterImage = 1, //Imageに入った時
            Stay = 2, //滞在中
            EnterChange = 3 //PictBoxからImageに入るとき
        }

        /// <summary>
        /// List-view refresh states: none, changed, or running.
        /// </summary>
        private enum E_LISTVIEW_UPDATE_STATUS : int
        {
            E_LISTVIEW_UPDATE_NONE = 0,
            E_LISTVIEW_UPDATE_CHANGED = 1,
            E_LISTVIEW_UPDATE_RUN = 2
        }
    }
}
