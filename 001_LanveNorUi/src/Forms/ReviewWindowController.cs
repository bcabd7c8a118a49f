/*
 * Runs one review window that shows a single image, and routes menu and toolbar actions to the
 * main-process object m_MP, the tool controller rvToolController and the picture box controller.
 * Adjustment edits collect change flags in m_AdjustParam. When tickAdjustParamSend runs, it sends
 * a clone of those parameters to m_MP.getEditImage and clears the flags. The resulting image is
 * shown through the progress and end callbacks. Per-window data in m_MP is addressed through
 * ManageNumber - 1, so ManageNumber is treated as 1-based. The adjust and guide palettes and their
 * visibility flags are static, so every review window shares them. Access to the base image goes
 * through the lock object Utility.m_CritSecBaseImage.
 */
using CoreGraphics;
using Foundation;
using AppKit;
using ObjCRuntime;
using OpenTK.Graphics.OpenGL;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Guide;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;
using System.Linq;

namespace LanveNor.Ui.Forms
{
    [Register("ReviewWindowController")]
    public partial class ReviewWindowController : NSWindowController, IWindowDelegate,IToolbarItemValidation, IErrDialogObserver
    {
        private ReviewWindowDelegate m_delegate;
        CtmPictureBoxController pictureBoxController;

        CtmListViewItem m_item;
        CtmListViewItem m_itemReserved;
        /// <summary>
        /// Delete state of the shown item; it starts as UNDELETED.
        /// </summary>
        DeleteState m_eDeleted = DeleteState.UNDELETED;

        /// <summary>
        /// Read and written only through BaseImage, which holds the shared image lock while it
        /// swaps the reference.
        /// </summary>
        Image m_baseImage;
        bool m_reviewWindowErrorClose = false;

        private int m_cancelValue = 0;

        ClassDllCapabilityData m_capability;

        ClassAdjustmentParameters m_AdjustParam;
        /// <summary>
        /// Custom adjustment parameters, with the two flags below recording whether a colour or a
        /// black-and-white backup of them exists.
        /// </summary>
        ClassAdjustmentParameters m_AdjustParamCustom = null;
        bool m_bAdjustParamCustomBackupColor = false;
        bool m_bAdjustParamCustomBackupBw = false;

        ClassAdjustmentParameters m_AdjustParamBackup;
        bool m_bAdjustParamBackup;

        /// <summary>
        /// Adjustment change timer; tickAdjustParamSend sets it back to null when it runs.
        /// </summary>
        NSTimer m_AdjustChangeTimer = null;

        ProgressStatusDialogRevWindowFullResController m_dialogFullResCtrl = null;                            
        MainProcess m_MP;

        EReviewMode m_mode = EReviewMode.NORMAL;                        
        /// <summary>
        /// Zoom ratio and bounds kept so a view change can be restored afterwards.
        /// </summary>
        float m_fZoomRatioBackup = 0;
        CGRect m_BoundsBackup;

        DuplicateImage duplicateImage = DuplicateImage.No;

        /// <summary>
        /// Arms resetProgressBar: that action does its work only while this is non-null and nulls
        /// it, so a second call does nothing.
        /// </summary>
        NSTimer m_ResetProgresBarTimer = null;                   

        /// <summary>
        /// Starts as LOCK_ON, so the OFF-to-ON branch of the eLoupeLockMode setter cannot run until
        /// the mode has first been set to OFF.
        /// </summary>
        private ELoupeLockMode m_eLoupeLockMode = ELoupeLockMode.E_LOUPE_MODE_LOCK_ON;

        // ブラストクリーンから呼ばれるコールバック関数ポインタ
        CancelManager.funcCancelPtr m_funcCancelCallBack = null;

        // 実行経過状態
        E_RevWindowStatus m_eRevWindowSts = E_RevWindowStatus.E_PROGRESS;

        //Loupe調整中表示用パラメータ
        ClassAdjustmentParameters m_AdjustParamLoupe;

        /// <summary>
        /// Icon images for the black-and-white, mark and lock indicators, each paired with an
        /// inactive variant.
        /// </summary>
        private NSImage m_imgBW;
        private NSImage m_imgMark;
        private NSImage m_imgLock;
        private NSImage m_imgNonBW;
        private NSImage m_imgNonMark;
        private NSImage m_imgNonLock;

        // 初回 ImageRequest 要求したかどうか
        bool m_FirstRequestDone = false;

        // 二度目以降のオープン前に cascade をセットする
        bool m_bNeedsCascade = false;
        /// <summary>
        /// Timer used when displaying the loupe warning.
        /// </summary>
        private NSTimer m_DisplayLoupeWarningTimer;

        // ウィンドウクローズ
        bool m_bSavingInCloseOperation = false;
        // パレット非表示
        bool m_bPaletteRemoving = false;
        // ウィンドウサイズドラッグ中
        bool m_bManualResizing = false;

        /// <summary>
        /// Reviewウィンドウ表示領域を描画しなおす
        /// </summary>
        bool bRevInitRcDisp = false;

        /// <summary>
        /// A value of (-1, -1) means no origin; ToggleDisplayLoupe puts OriginXY back to that value
        /// when the loupe is switched off.
        /// </summary>
        CGPoint OriginXY = new CGPoint(-1, -1);
        CGPoint OriginXY_bak = new CGPoint(-1, -1);
        CGPoint m_PtImage = new CGPoint(-1, -1);

        /// <summary>
        /// Size limit, where (-1, -1) means none has been set.
        /// </summary>
        CGSize m_limitSize = new CGSize(-1, -1);

        // 直前のルーペのマウス座標
        CGPoint m_ptLoupePointOld = new CGPoint(0, 0);

        /// <summary>
        /// Loupe image released through DisposeLoupeImage when the loupe is turned off.
        /// </summary>
        Image m_LoupeImage = null;

        NSTimer m_TimerLoupeRequest = null;

        CtmLoupeImageView m_loupeView = null;

        /// <summary>
        /// Parameters exposed read-only through AdjustParamCaptReset.
        /// </summary>
        ClassAdjustmentParameters m_AdjustParamCaptReset = null;

        // ガイドの制御を行うクラス
        // GuideDialogのGuideParamをセットするときはこの項目もセットする
        GuideParamBase m_GuideCtlParam = new GuideParamBase();

        /// <summary>
        /// Chooses the developing designation in tickAdjustParamSend when the loupe is not locked:
        /// 1 (full) when true, 0 (quick) when false.
        /// </summary>
        public bool m_bFullResMode = false;
        /// <summary>
        /// Mouse state, reset to Stay when the loupe is switched off.
        /// </summary>
        private MouseState m_mouseSts = MouseState.Stay;

        /// <summary>
        /// Static, so every review window shares these palettes and flags; toggling a palette in
        /// one window flips the flag for all of them.
        /// </summary>
        static PaletteDialog1 m_AdjustPalette1Controller = null;
        static PaletteDialog2 m_AdjustPalette2Controller = null;
        static GuideDialog  m_Guide = null;
        static bool m_bShowHideAdjust = false;
        static bool m_bShowHideGuide = false;

        /// <summary>
        /// Hides the base property and casts it, so the window loaded for this controller must be a
        /// ReviewWindow or the cast throws.
        /// </summary>
        public new ReviewWindow Window
        {
            get { return (ReviewWindow)(base.Window); }
        }

        /// <summary>
        /// When this is null, the LOCK_ON-to-LOCK_OFF branch of eLoupeLockMode only changes the
        /// mode and skips reapplying the parameters.
        /// </summary>
        public ReviewWindowController LastActive { get; set; }

        public CtmRvToolCtrlController rvToolController { get; private set; }

        /// <summary>
        /// Reads the lock state from the tool controller, not from m_eLoupeLockMode.
        /// </summary>
        public bool IsLoupeLocking
        {
            get { return rvToolController.LoupeLocking; }
        }

        #region OutLetProperties

        /// <summary>
        /// Interface outlets connected when the window is loaded; ReleaseDesignerOutlets disposes
        /// each of them.
        /// </summary>
        [Outlet]
        private CtmCmbAspectSetting dropDnListAspect { get; set; }

        [Outlet]
        private CtmToolStrip frmToolStripTop { get; set; }

        [Outlet]
        private NSImageView icoBW { get; set; }

        [Outlet]
        private NSImageView icoLock { get; set; }

        [Outlet]
        private NSImageView icoMark { get; set; }

        [Outlet]
        private NSTextField lblFileInfo { get; set; }

        [Outlet]
        private NSView pictureBox { get; set; }

        [Outlet]
        private NSProgressIndicator progRender { get; set; }

        [Outlet]
        private CtmSplitView splitL { get; set; }

        [Outlet]
        private CtmSplitView splitR { get; set; }

        #endregion

        #region OutLetActions

        [Action("adjustmentSetting:")]
        private void AdjustmentSetting(NSObject sender)
        {
            // The sender must be an NSMenuItem, because its Tag selects the filter mode.
            NSMenuItem menuItem = sender as NSMenuItem;
            EmFilterMode filterMode = EmFilterMode.STANDARD;
            E_SPPA_SELECT_GROUP section = E_SPPA_SELECT_GROUP.NONE;
            // Tags 0 to 2 select SPPA with section Tag + 1, so tag 1 gives section value 2. Tag 3
            // selects custom and tag 4 selects black and white. Any other tag keeps STANDARD with
            // no section, which skips the section step below.
            switch (menuItem.Tag) {
            case 0:
            case 1:
            case 2:
                filterMode = EmFilterMode.SPPA;
                section = (E_SPPA_SELECT_GROUP)((int)menuItem.Tag + 1);
                break;
            case 3:
                filterMode = EmFilterMode.CUSTOM;
                break;
            case 4:
                filterMode = EmFilterMode.B_AND_W;
                break;
            }
            // The section is changed only when the image allows SPPA selection and the section is
            // actually new. Its handler runs before the filter mode is handled.
            if (BusinessLogic.CanSppaSelect(m_item.imageFileInfoItem.imageFileInfo) &&
                section != E_SPPA_SELECT_GROUP.NONE && rvToolController.eSppaSection != section) {
                rvToolController.eSppaSection = section;
                HandleAdjustSectionChanged(rvToolController, null);
            }
            // Each property change is followed by an explicit call to its handler, and only when
            // the value differs.
            if (rvToolController.FilterMode != filterMode) {
                rvToolController.FilterMode = filterMode;
                HandleFilterModeChanged(rvToolController, null);
            }
        }

        [Action("export:")]
        private void Export(NSObject sender)
        {
            // Offers a save panel for an XML settings file, starting at the default import/export
            // folder, and hands the chosen path to m_MP.export.
            String title = getImportExportText("E_STR_REVIEW_EMPORT_TITLE");
            NSSavePanel panel = NSSavePanel.SavePanel;
            panel.Title = title;
            panel.NameFieldStringValue = "setting.xml";
            panel.AllowedFileTypes = new string[] { "xml" };
            panel.CanCreateDirectories = true;
            panel.ExtensionHidden = false;
            panel.CanSelectHiddenExtension = true;
            panel.DirectoryUrl = new NSUrl(GetDefaultForderImportExport());
            var result = panel.RunModal();
            // A RunModal result of 1 is the OK response; cancelling skips the export.
            if (result == 1) {
                var url = panel.Url;
                if (url == null) return;
                String file = url.Path;

                m_MP.export(file);
            }
            panel.Close();
            panel.Dispose();
            panel = null;
        }
               
        [Action("import:")]
        private void Import(NSObject sender)
        {
            // Reads an XML settings file into a new CustomAdjust, merges its colour and
            // black-and-white settings into the main process's set, and then refreshes every name
            // list that shows them.
            String title = getImportExportText("E_STR_REVIEW_IMPORT_TITLE");
            NSOpenPanel panel = NSOpenPanel.OpenPanel;
            panel.Title = title;
            panel.AllowedFileTypes = new string[] { "xml" };
            panel.DirectoryUrl = new NSUrl(GetDefaultForderImportExport());
            var result = panel.RunModal();

            if (result == 1) {
                var url = panel.Url;
                if (url == null) return;
                String file = url.Path;

                CustomAdjust customAdjust = new CustomAdjust();
                m_MP.import(file, ref customAdjust);

                // customAdjust2 is the main process's current set; the two add calls merge the
                // imported settings into it.
                CustomAdjust customAdjust2 = m_MP.customAdjust;
                BusinessLogic.addColorSetting(customAdjust2, customAdjust);
                BusinessLogic.addBwSetting(customAdjust2, customAdjust);

                // The tool controller gets the black-and-white names for a mono item and the
                // colour names otherwise.
                List<string> list = m_item.Mono ? 
                    m_MP.customAdjust.getBWNameList() : 
                    m_MP.customAdjust.getColorNameList();

                rvToolController.NameList = list;
                // The palette is static, so the shared palette's mode panels are refreshed for all
                // windows.
                foreach (CtmPalettePanelController ctr in m_AdjustPalette1Controller.PanelControllers) {
                    AdjustModePanel adj = ctr as AdjustModePanel;
                    if (adj != null) { adj.UpdateNameList(); }
                }
            }
            panel.Close();
            panel.Dispose();
            panel = null;
        }
        
        [Action("loupeSize:")]
        private void LoupeSize(NSObject sender)
        {
            // The menu item's Tag is cast straight to ELoupeSize.
            ELoupeSize mode = (ELoupeSize)(int)(sender as NSMenuItem).Tag;            
            pictureBoxController.LoupeSize = mode;
        }
        [Action("loupeSizeMenu:")]
        private void loupeSizeMenu(NSObject obj)
        {
            // 何もしない
            // UXD上、ここが選択できるようになってはいけないので空で実装しているだけ
        }

        [Action("moveBackward:")]
        private void MoveBackward(NSObject sender)
        {
            // The file-index stepper counts from 1, while the list index used below counts from 0.
            CtmTextStepperController txtCtrl = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FILE_IDX);

            if (txtCtrl.IntValue == txtCtrl.MinValue) return; //念のため

            //印刷ダイアログ表示中など処理中途中でのオープン抑止
            if (!FuncMenuEnable.IsReviewViewPageChange_SEPARATE(m_item, IsLoupeLocking, duplicateImage == DuplicateImage.Duplicate)) return;

            // Unless the window-change request comes back as RET_REQ_EXECUTE, the pending request
            // info is deleted and the app delegate moves the list selection. Otherwise only the
            // display and the stepper are updated here.
            if (EReturnStatus.RET_REQ_EXECUTE != m_MP.getRequestProcessExecute(E_RPEventID.E_ID_WINDOW_CHANGE, null)) {
                m_MP.delRequestProcessExecuteInfo();

                // Example: a stepper value of 5 is list index 4, so this requests index 3, the
                // previous item.
                int value = txtCtrl.IntValue - 1 - 1; // m_history is 0-based

                (NSApplication.SharedApplication.Delegate as AppDelegate).RequestMoveListViewItem(value);
            } else {
                UpdateDisplayChanged();

                txtCtrl.IntValue--;
            }

            // Preferences are closed on both paths.
            closePreference();
        }

        [Action("moveForward:")]
        private void MoveForward(NSObject sender)
        {
            // Mirrors MoveBackward, but stops at the stepper's maximum and steps forward.
            CtmTextStepperController txtCtrl = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FILE_IDX);

            if (txtCtrl.IntValue == txtCtrl.MaxValue) return;    //念のため

            //印刷ダイアログ表示中など処理中途中でのオープン抑止
            if (!FuncMenuEnable.IsReviewViewPageChange_SEPARATE(m_item, IsLoupeLocking, duplicateImage == DuplicateImage.Duplicate)) return;

            if (EReturnStatus.RET_REQ_EXECUTE != m_MP.getRequestProcessExecute(E_RPEventID.E_ID_WINDOW_CHANGE,null)) {
                m_MP.delRequestProcessExecuteInfo();

                // Example: a stepper value of 5 is list index 4, so this requests index 5, the
                // next item.
                int value = txtCtrl.IntValue - 1 + 1; // m_history is 0-based

                (NSApplication.SharedApplication.Delegate as AppDelegate).RequestMoveListViewItem(value);
            } else {
                UpdateDisplayChanged();

                txtCtrl.IntValue++;
            }

            closePreference();
        }

        /// <summary>
        /// Printing is handled by the app delegate's preview print.
        /// </summary>
        [Action("printReview:")]
        private void printReview(NSObject obj)
        {
            (NSApplication.SharedApplication.Delegate as AppDelegate).ActionPreviewPrint();
        }

        /// <summary>
        /// プログレスバーリセット
        /// </summary>
        /// <param name="sender"></param>
        [Action("resetProgressBar:")]
        private void resetProgressBar(NSObject sender)
        {
            // The timer is disposed and nulled first, so the rest of this method runs once per
            // armed timer.
            if (m_ResetProgresBarTimer != null) {
                m_ResetProgresBarTimer.Dispose(); 
                m_ResetProgresBarTimer = null;

                NSImage image;
                LanveNorUtility.Log("★★★★★★★★★resetProgressBar");

                // With warnings off, the base image is shown. With warnings on, the guide's result
                // image is shown when there is one, and the base image otherwise.
                if (m_GuideCtlParam.bWarning == false) {
                    image = NSUtility.ToNSImage(BaseImage, m_item.imageFileInfoItem.imageFileInfo);
                } else if (m_GuideCtlParam.resImage != null) {
                    // Imageに対して処理をするので、クリティカルセクションで囲む
                    Monitor.Enter(Utility.m_CritSecBaseImage);

                    try {
                        LanveNorUtility.Log("!!!!! try NSUtility.ToNSImage m_GuideCtlParam.resImage !!!!!");
                        image = NSUtility.ToNSImage(m_GuideCtlParam.resImage, m_item.imageFileInfoItem.imageFileInfo);
                        LanveNorUtility.Log("!!!!! complete NSUtility.ToNSImage m_GuideCtlParam.resImage !!!!!");
                    } finally {
                        Monitor.Exit(Utility.m_CritSecBaseImage);
                    }
                } else {
                    // Imageに対して処理をするので、クリティカルセクションで囲む
                    Monitor.Enter(Utility.m_CritSecBaseImage);

                    try {
                        image = NSUtility.ToNSImage(BaseImage, m_item.imageFileInfoItem.imageFileInfo);
                    } finally {
                        Monitor.Exit(Utility.m_CritSecBaseImage);
                    }
                }

                // The NSImage is disposed right after it is assigned to the picture box. A null
                // conversion result raises the unexpected-error dialog on the main thread instead.
                if (image != null) {
                    pictureBoxController.Image = image;
                    image.Dispose();
                } else {
                    E_ErrMsgID eErrMsgID = Utility.chgErrMsgId((int)E_STR_ERROR_ID.E_STR_OTHER_ERRORS_UNEXPECTEDLY);
                    InvokeOnMainThread(() => ErrDialog.showErrDialog(eErrMsgID, null, this, null));
                }
                // The progress value is reset to 0 whether or not the image was converted.
                setProgressValue(0);
            }
        }

        [Action("reviewFitIn:")]
        private void reviewFitIn(NSObject obj)
        {
            actionFitIn();
        }

        [Action("reviewSameSize:")]
        private void reviewSameSize(NSObject obj)
        {
            actionSameSize();
        }

        /// <summary>
        /// 「データを保存」を選択された時
        /// </summary>
        /// <param name="sender"></param>
        [Action("reviewSaveDocument:")]
        private void SaveDocument(NSObject sender)
        {
            AppDelegate app = NSApplication.SharedApplication.Delegate as AppDelegate;

            // Saves using the tool controller's current filter mode, selected name and SPPA
            // section, together with m_AdjustParam.
            SaveDocumentFunc(app, m_item, rvToolController.FilterMode, rvToolController.SelectedName, 
                rvToolController.eSppaSection, m_AdjustParam);
        }

        [Action("tickAdjustParamSend:")]
        private void tickAdjustParamSend(NSObject sender)
        {
            LanveNorUtility.Log(".........Timer End");
            m_AdjustChangeTimer = null;

            // パラメータ設定
            ClassAdjustmentParameters param = m_AdjustParam.clone();

            // A request is sent only when there are inner fields and at least one presence flag is
            // set. With inner fields but no flags set, nothing is changed.
            if (param.usNumberOfFieldsInner != 0) {

                if(param.ulFieldPresents0 != 0 ||
                   param.ulFieldPresents1 != 0 ||
                   param.ulFieldPresents2 != 0 ||
                   param.ulFieldPresents3 != 0) {

                    // edit:UNDO用画像で部分処理を止める
                    m_MP.setAjustmentValue(ManageNumber - 1);
                    // The flags are cleared once they have been captured in the clone, so the next
                    // tick sends only changes made after this one.
                    m_AdjustParam.ulFieldPresents0 = 0;
                    m_AdjustParam.ulFieldPresents1 = 0;
                    m_AdjustParam.ulFieldPresents2 = 0;
                    m_AdjustParam.ulFieldPresents3 = 0;

                    // Under loupe lock, designation 3 is used and bits 0 and 1 are set, which the
                    // unlocked path below uses for width and height. The size comes from the lock
                    // rectangle: left 100 and right 400 give a width of 300.
                    if (eLoupeLockMode == ELoupeLockMode.E_LOUPE_MODE_LOCK_ON) {
                        // LoupeLockの場合
                        param.uiDevelopingDesignation = 3;
                        param.ulFieldPresents0 |= 1;
                        param.ulFieldPresents0 |= 2;
                        param.usWidth = (ushort)(param.rcLoupeLockImagePixel.right - param.rcLoupeLockImagePixel.left);
                        param.usHeight = (ushort)(param.rcLoupeLockImagePixel.bottom - param.rcLoupeLockImagePixel.top);
                        
                    } else {
                        // LoupeNonLockの場合
                        param.rcLoupeLockImagePixel.top = -1;
                        param.rcLoupeLockImagePixel.left = -1;
                        param.rcLoupeLockImagePixel.right = -1;
                        param.rcLoupeLockImagePixel.bottom = -1;

                        CGSize imageSize = pictureBoxController.PixelSize;

                        // The picture box's pixel size is passed through CalcuImageSize before
                        // being compared and sent.
                        imageSize = CalcuImageSize(imageSize.Width, imageSize.Height);

                        // A width or height that differs from the stored size sets bit 0 or bit 1
                        // in m_AdjustParam, whose flags were cleared just above; the clone being
                        // sent is not affected.
                        if (m_AdjustParam.usWidth != (ushort)imageSize.Width) {
                            m_AdjustParam.ulFieldPresents0 |= (1 << 0);
                        }

                        if (m_AdjustParam.usHeight != (ushort)imageSize.Height) {
                            m_AdjustParam.ulFieldPresents0 |= (1 << 1);
                        }

                        param.usWidth = (ushort)imageSize.Width;
                        param.usHeight = (ushort)imageSize.Height;

                        if (m_bFullResMode) {
                            param.uiDevelopingDesignation = 1; // Full
                        } else {
                            param.uiDevelopingDesignation = 0; // Quick
                        }

                    }

                    // ブラストクリーンから呼ばれるコールバック関数のポインタを渡す

                    CancelManager.funcCancelCallBack = m_funcCancelCallBack;

                    // Requests an edited image for this window's slot ManageNumber - 1, using that
                    // slot's input image, lens info and input rectangle. Progress is reported
                    // through ProgressBarCallBack and completion through ImageEditEndCallBack.
                    m_MP.getEditImage(E_RPEventID.E_ID_CONDITION_CHANGE,
                                      param,
                                      m_item.imageFileInfoItem.imageFileInfo,
                                      ProgressBarCallBack,
                                      ImageEditEndCallBack,
                                      m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpInputImage,
                                      m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpLensInfo,
                                      m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].rcInputImagePixel,
                                      this,
                                      FilterMode);
                    
                }
            } else { 
                // With no inner fields, the pending flags are discarded without sending anything.
                m_AdjustParam.ulFieldPresents0 = 0;
                m_AdjustParam.ulFieldPresents1 = 0;
                m_AdjustParam.ulFieldPresents2 = 0;
                m_AdjustParam.ulFieldPresents3 = 0;
            }
        }

        /// <summary>
        /// ルーペ表示
        /// </summary>
        /// <param name="sender"></param>
        [Action("toggleDisplayLoupe:")]
        private void ToggleDisplayLoupe(NSObject sender)
        {
            // 対応辞書にないメニューの場合はイベントが発生しない。
            // ドロワーのプレビューボタンのように処理が処理時間が問題になる場合で必要な場合は機能追加して下さい。
            bool isLoupeLockActive = pictureBoxController.LoupeLockActive;
            // The loupe is toggled only when FuncMenuEnable allows it for the current item, lock
            // state, capability, full-resolution mode and completion state.
            if (!FuncMenuEnable.IsReviewBtnLoupeDisplay_SEPARATE(m_item, isLoupeLockActive, m_capability, m_bFullResMode,
                    (m_eRevWindowSts == E_RevWindowStatus.E_COMPLETE))) return;

            ELoupeMode elm = pictureBoxController.LoupeMode == ELoupeMode.E_LOUPE_MODE_ON ?
                ELoupeMode.E_LOUPE_MODE_OFF : ELoupeMode.E_LOUPE_MODE_ON;

            pictureBoxController.LoupeMode = elm;
            // The new mode is stored in the window preference as well as in the picture box.
            RevWindowPreference.eLoupeMode = elm;

            NSButton btn = frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_LOUPE);
            btn.State = elm == ELoupeMode.E_LOUPE_MODE_ON ? NSCellStateValue.On : NSCellStateValue.Off;

            CtmTextStepperController stepper = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE);
            // The loupe stepper is enabled only while the loupe button is on.
            stepper.Enabled = (btn.State == NSCellStateValue.On);

            // 現在の状態をガイドさんに伝える
            m_GuideCtlParam.bLoupeMode = (elm == ELoupeMode.E_LOUPE_MODE_ON);
            if (!m_GuideCtlParam.bLoupeMode) {
                // Turning the loupe off also clears the lock flag in the guide parameters before
                // the guide is updated.
                m_GuideCtlParam.bLoupeLockMode = false;
            }
            m_Guide.setGuideNaviUpdate(m_GuideCtlParam);

            frmToolStripTop.UpdateEnabled(this);

            // The mouse position is in screen coordinates. The window-base conversion is what the
            // mouse handlers and the cursor update receive.
            CGPoint p = NSEvent.CurrentMouseLocation;
            CGPoint wp = Window.ConvertScreenToBase(p);
            if (elm == ELoupeMode.E_LOUPE_MODE_ON) {
                // The test uses the window frame with its height cut to the picture view's height,
                // measured from the frame's origin.
                CGRect r = Window.Frame;
                r.Height = pictureBoxController.View.Frame.Height;
                if (r.Contains(p)) {
                    // A synthetic mouse move makes the loupe appear at once when the pointer is
                    // already over the picture.
                    HandlePictureMouseMoved(this, new PictMouseMovedEventArgs(wp));
                }
            } else {
                // Switching off resets the mouse state and the -1 origin and releases the loupe
                // image.
                m_mouseSts = MouseState.Stay;
                OriginXY.X = -1;
                OriginXY.Y = -1;
                DisposeLoupeImage(false);
            }

            pictureBoxController.UpdateShowHideCursor(wp);
        }

        [Action("toggleDisplayRuler:")]
        private void ToggleDisplayRuler(NSObject sender)
        {
            // After the rulers are toggled, the frame-changed handler is run again so the picture
            // layout is recomputed.
            pictureBoxController.RulersVisible = !pictureBoxController.RulersVisible;

            HandlePictureFrameChanged(this, null);
        }

        /// <summary>
        /// 警告表示/非表示
        /// </summary>
        /// <param name="sender"></param>
        [Action("toggleDisplayWarning:")]
        private void ToggleDisplayWarning(NSObject sender)
        {
            // bGuideMode equals the current warning flag; the flag is inverted and the whole guide
            // parameter set is pushed to the guide.
            bool bGuideMode = !!m_GuideCtlParam.bWarning;
            m_GuideCtlParam.bWarning = !bGuideMode;
            m_Guide.GuideParam = m_GuideCtlParam;

            // The checkbox receives the new state, which resetProgressBar also reads when choosing
            // the image to show.
            m_Guide.updateWarningCheckBox(!bGuideMode);
        }


        /// <summary>
        /// ADJUSTパレット表示/非表示
        /// </summary>
        [Action("toggleShowHideAdjustPanel:")]
        private void ToggleShowHideAdjustPanel(NSObject sender)
        {
            // The static flag is flipped before the null checks, so it changes even when no
            // palette exists yet.
            m_bShowHideAdjust = !m_bShowHideAdjust;

            if (m_AdjustPalette1Controller == null) return;
            if (m_capability == null) return;

            bool isWindow = false;
            bool isDialog = false;
            // A floating palette is ordered front or out. A docked one is restored to, or saved
            // from, its remembered docking side.
            if (!m_AdjustPalette1Controller.IsDocking) {
                if (m_bShowHideAdjust) {
                    m_AdjustPalette1Controller.Window_OrderFront(this);
                } else {
                    m_AdjustPalette1Controller.Window_OrderOut(this);
                }
                isWindow = true;
            } else {
                // ドッキングの場合、おぼえている状態でドッキングを復帰させる
                // 途中から表示の場合もOKにする
                if (m_bShowHideAdjust) {
                    PaletteRestore(CtmSectionBar.PALETTE_TYPE.PALETTE1, m_AdjustPalette1Controller.IsDockRight);
                } else {
                    PaletteSave(CtmSectionBar.PALETTE_TYPE.PALETTE1, m_AdjustPalette1Controller.IsDockRight, true);
                }
            }

            if (!m_AdjustPalette2Controller.IsDocking) {
                if (m_bShowHideAdjust) {
                    m_AdjustPalette2Controller.Window_OrderFront(this);
                } else {
                    m_AdjustPalette2Controller.Window_OrderOut(this);
                }
                isDialog = true;
            } else {
                // A docked second palette is restored only when it has valid panels; otherwise it
                // is saved as hidden.
                if (m_bShowHideAdjust && m_AdjustPalette2Controller.IsValidPanels()) {
                    PaletteRestore(CtmSectionBar.PALETTE_TYPE.PALETTE2, m_AdjustPalette2Controller.IsDockRight);
                } else {
                    PaletteSave(CtmSectionBar.PALETTE_TYPE.PALETTE2, m_AdjustPalette2Controller.IsDockRight, true);
                }
            }

            // Runs when at least one palette is docked. The docking area stays shown while either
            // the adjust flag or the guide flag is set.
            if (!isWindow || !isDialog) {
                updateDockingPalette(m_bShowHideAdjust || m_bShowHideGuide, true);
            }
        }

        /// <summary>
        /// Guide パレット表示/非表示
        /// </summary>
        /// <param name="sender"></param>
        [Action("toggleShowHideGuidePanel:")]
        private void ToggleShowHideGuidePanel(NSObject sender)
        {
            // A floating guide is ordered front or out. Only the docked path restores or saves it
            // and refreshes the docking area.
            m_bShowHideGuide = !m_bShowHideGuide;

            if (!m_Guide.IsDocking) {
                if (m_bShowHideGuide) {
                    m_Guide.Window_OrderFront(this);
                } else {
                    m_Guide.Window_OrderOut(this);
                }
            } else {
                // ドッキングの場合、おぼえている状態でドッキングを復帰させる
                // 途中から表示の場合もOKにする
                if (m_bShowHideGuide) {
                    PaletteRestore(CtmSectionBar.PALETTE_TYPE.GUIDE, m_Guide.IsDockRight);
                } else {
                    PaletteSave(CtmSectionBar.PALETTE_TYPE.GUIDE, m_Guide.IsDockRight, true);
                }
                updateDockingPalette(m_bShowHideAdjust || m_bShowHideGuide, true);
            }
        }
        #endregion

        /// <summary>
        /// 設定した各 Outlet をNULLに設定し、Disposeする。
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            // Each outlet is disposed and nulled, so a repeated call skips outlets that are
            // already released.
            if (dropDnListAspect != null) { dropDnListAspect.Dispose(); dropDnListAspect = null; }
            if (frmToolStripTop != null) { frmToolStripTop.Dispose(); frmToolStripTop = null; }
            if (icoBW != null) { icoBW.Dispose(); icoBW = null; }
            if (icoLock != null) { icoLock.Dispose(); icoLock = null; }
            if (icoMark != null) { icoMark.Dispose(); icoMark = null; }
            if (lblFileInfo != null) { lblFileInfo.Dispose(); lblFileInfo = null; }
            if (progRender != null) { progRender.Dispose(); progRender = null; }
            if (splitL != null) { splitL.Dispose(); splitL = null; }
            if (splitR != null) { splitR.Dispose(); splitR = null; }
            if (pictureBox != null) { pictureBox.Dispose(); pictureBox = null; }
        }

        public void WillCloseByError()
        {
            // Only records that the window is closing because of an error.
            m_reviewWindowErrorClose = true;
        }

        /// <summary>
        /// Pass-throughs to the tool controller's current selections.
        /// </summary>
        public EmFilterMode FilterMode { get { return rvToolController.FilterMode; } }
        public String CustomName { get { return rvToolController.SelectedName; } }
        public E_SPPA_SELECT_GROUP eSppaSection { get { return rvToolController.eSppaSection; } }

        /// <summary>
        /// LoupLock 状態管理の切り替え
        /// </summary>
        public ELoupeLockMode eLoupeLockMode
        {
            get { return m_eLoupeLockMode; }
            set
            {
                // On OFF to ON, m_AdjustParam is snapshotted into m_AdjustParamLoupe, and this
                // window's undo/redo buffer is cleared. The stored old parameters become the
                // current ones.
                if (m_eLoupeLockMode == ELoupeLockMode.E_LOUPE_MODE_LOCK_OFF &&
                    value == ELoupeLockMode.E_LOUPE_MODE_LOCK_ON) {

                    m_AdjustParamLoupe = new ClassAdjustmentParameters();
                    m_AdjustParam.copy(ref m_AdjustParamLoupe);
                    // Ｌｏｕｐｅ－Ｌｏｃｋ開始時点まで　パラメータ履歴をゼロにする
                    m_MP.clearUndoRedoBuffer(ManageNumber - 1);
                    m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber-1].clsOldAdjustmentParameters = m_AdjustParam.clone();
                }

                // On ON to OFF, the mode is assigned first so that code run below already sees
                // OFF. Setting the same value runs neither branch.
                if (value == ELoupeLockMode.E_LOUPE_MODE_LOCK_OFF &&
                     m_eLoupeLockMode == ELoupeLockMode.E_LOUPE_MODE_LOCK_ON) {

                    m_eLoupeLockMode = value;
                    // 状態を調整中の状態に戻す

                    if (LastActive != null) {
                        // When LastActive is set, the presence flags from the loupe snapshot are
                        // merged into m_AdjustParam using the colour or mono rule. The snapshot is
                        // then disposed, an edited image is requested, and undo history restarts
                        // from the current parameters.
                        if(m_AdjustParam.eProcessMode == EProcessMode.COLOR) {
                            // カラー（CMYK）の場合

                            BusinessLogic.UpdateFiledPresentsColor(m_AdjustParamLoupe, false, ref m_AdjustParam);
                        }else {
                            // モノクロの場合
                            BusinessLogic.UpdateFiledPresentsMono(m_AdjustParamLoupe, false, ref m_AdjustParam);
                        }
                        m_AdjustParamLoupe.Dispose();
                        m_AdjustParamLoupe = null;

                        getEditImageRequest(E_RPEventID.E_ID_CONDITION_CHANGE);

                        //現在のパラメータをＵＮＤＯ用に保存（この後はＵＮＤＯ可能になる）
                        m_MP.clearUndoRedoBuffer(ManageNumber - 1);
                        m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber-1].clsOldAdjustmentParameters = m_AdjustParam.clone();
                    }
                }

                // Assigned on every path, including the ones that assigned it already.
                m_eLoupeLockMode = value;
            }
        }

        public ClassAdjustmentParameters AdjustParamCaptReset
        {
            get { return m_AdjustParamCaptReset;}
        }

        /// <summary>
        /// Reserved list item kept alongside the current m_item.
        /// </summary>
        public CtmListViewItem ReservedItem
        {
            get {
                return m_itemReserved;
            }
            set
            {
                m_itemReserved = value;
            }
        }

        public Image BaseImage
        {
            get
            {
                // The lock covers only reading or swapping the reference, not work done later on
                // the image. Callers that process the image take the same lock themselves, as
                // resetProgressBar does.
                Monitor.Enter(Utility.m_CritSecBaseImage);
                try
                {
                    return m_baseImage;
                }
                finally
                {
                    Monitor.Exit(Utility.m_CritSecBaseImage);
                }
            }
            set
            {
                Monitor.Enter(Utility.m_CritSecBaseImage);
                try
                {
                    m_baseImage = value;
                }
                finally
                {
                    Monitor.Exit(Utility.m_CritSecBaseImage);
                }
            }
        }

        /// <summary>
        /// Review window parameters; nothing shown here reads or writes them.
        /// </summary>
        public ReviewWindowParam revParam { get; set; }
    }
}
