using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Foundation;
using AppKit;
using CoreGraphics;
using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Forms
{
    public partial class PrintDialogController : CtmDialogController
    {
        /// <summary>
        /// Values double as row indexes of matrixX3fAdj: loadPrintParameter selects row
        /// (int)setting, updateX3fAdjEnabled compares SelectedRow with Custom, and getImage maps
        /// rows 0, 1 and 2 to MODE_X3F, MODE_AUTO and MODE_LEVEL_ADJ.
        /// </summary>
        public enum X3FSetting : int
        {
            X3F = 0,
            Auto = 1,
            Custom = 2
        }
        
        /// <summary>
        /// Bounds of the copies-per-image count; the drop-down lists the strings "1" to "10", so a
        /// count n sits at index n - 1, and loadPrintParameter resets a stored count outside
        /// MIN..MAX to MIN.
        /// </summary>
        public enum SAME_PRINT
        {
            MIN = 1,
            MAX = 10,
        }

        /// <summary>
        /// Chooses which part of the dialog state initalizePrintDialogView rebuilds and whether
        /// picture files are reprocessed; the switch there maps each value to one of the
        /// initalizePreviewView methods and to a reload decision.
        /// </summary>
        public enum INITALIZE_PREVIEW_TYPE
        {
            ALL_INIT,                       //初期化（印刷設定呼び出し後の印刷サイズ設定変更）
            ALL_BASE_CHG,                   //初期化（プリンタ選択、用紙設定呼び出し後）
            PTN1_SAMEPRINT,                 //画像複数印刷変更
            PTN2_SIZELIST,                  //印刷サイズ変更
            PTN3_PAGE_CHANGE,                  //印刷サイズ変更不要系
            PTN4_X3FSETTING,                  //印刷サイズ変更不要系
            PTN5_NOT_FILE_RELOAD,                  //ファイル再読み込み不要系
        }

        /// <summary>
        /// Preference key holding the SPPA group index; it is read in loadPrintParameter and
        /// written in savePrintParameter only while the SPPA controller is enabled.
        /// </summary>
        public const string kSppaSelectGroup = "PrintSetting/SppaSelectGroup";

        /// <summary>
        /// Native-handle construction only creates the empty working lists; m_allItems,
        /// m_selectedItems and m_targetParams are filled only by the list-taking constructor.
        /// </summary>
        public PrintDialogController(IntPtr handle)
            : base(handle)
        {
            Initialize();
        }

        /// <summary>
        /// Exported so the Objective-C runtime can build the controller from an archive; like the
        /// handle constructor it only runs Initialize.
        /// </summary>
        [Export("initWithCoder:")]
        public PrintDialogController(NSCoder coder)
            : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// Loads the "PrintDialog" nib; a non-null clAdjustParamReview puts the dialog in review
        /// mode, where the target radio matrix and X3F settings are disabled and getImage takes the
        /// filter mode from the active review window.
        /// </summary>
        public PrintDialogController(List<CtmListViewItem> mainWindowItems, List<CtmListViewItem> mainWindowSelectedItems, 
        	ClassAdjustmentParameters clAdjustParamReview = null)
            : base("PrintDialog")
        {
            // Initialize must run before the loop below because it creates m_markedItems.
            Initialize();
            m_allItems = mainWindowItems;
            m_selectedItems = mainWindowSelectedItems;
            m_targetParams = clAdjustParamReview;
            // Marked items are gathered once here, in list order, from every item whose Mark flag
            // is set; later changes to Mark are not seen by the dialog.
            foreach (CtmListViewItem item in m_allItems)
            {
                if (item.Mark)
                {
                    m_markedItems.Add(item);
                }
            }
        }
        /// <summary>
        /// Data sources stay null until InitializeCustomLists creates them from the custom
        /// adjustment names.
        /// </summary>
        private void Initialize()
        {
            m_markedItems = new List<CtmListViewItem>();
            m_targetItems = new List<CtmListViewItem>();
            m_colDataSource = null;
            m_bwDataSource = null;
            m_isXEWindow = false;
        }

        /// <summary>
        /// Hides the base Window with a typed accessor so callers get the PrintDialog without
        /// casting.
        /// </summary>
        public new PrintDialog Window
        {
            get { return (PrintDialog)base.Window; }
        }
        /// <summary>
        /// When true, updateIfEnabled disables the whole target matrix and IsEnableSppaControler
        /// enables the SPPA selector without checking item versions.
        /// </summary>
        public bool IsXEWindow
        {
            get { return m_isXEWindow; }
            set { m_isXEWindow = value; }
        }

        /// <summary>
        /// Native image handle handed to the progress dialog in getImage and replaced by the handle
        /// it returns; a change from zero to non-zero sets isX3IEdit.
        /// </summary>
        public IntPtr inputimage
        {
            get { return m_inputimage; }
            set { m_inputimage = value; }
        }

        /// <summary>
        /// Native buffer returned by the progress dialog; releaseResources frees it with
        /// Marshal.FreeHGlobal when isX3IEdit is set and then resets it to zero so it is never
        /// freed twice.
        /// </summary>
        public IntPtr lensinfo
        {
            get { return m_lensinfo; }
            set { m_lensinfo = value; }
        }

        /// <summary>
        /// Native buffer handled like lensinfo: copied from the progress dialog in getImage and
        /// freed with FreeHGlobal in releaseResources.
        /// </summary>
        public IntPtr caminfo
        {
            get { return m_caminfo; }
            set { m_caminfo = value; }
        }

        /// <summary>
        /// Native value passed to and returned from the progress dialog together with the image,
        /// camera and lens handles; it is never freed here.
        /// </summary>
        public IntPtr uniqueID
        {
            get { return m_uniqueID; }
            set { m_uniqueID = value; }
        }

        /// <summary>
        /// Holds the printer and paper data, the print size list, the printable bounds and the
        /// PictureInfo list that every layout step reads and updates.
        /// </summary>
        private PrintManagerMac _printManagerMac = new PrintManagerMac();
        /// <summary>
        /// Parameter snapshot the current preview was built from; setPrintDialogParam replaces it
        /// only when a rebuilt snapshot differs or no same-check is asked for.
        /// </summary>
        private PrintDialogParam _printDialogParam;
        //AwakeFromNib中フラグ
        private bool _bInitalizingFlg = true;
        /// <summary>
        /// Information-print settings edited by InfoPrintDialogController; getPrintDialogParam
        /// passes them on only while the info checkbox is on.
        /// </summary>
        private PrintDialogInfo _printDialogInfo = new PrintDialogInfo();
        private PrintDialogHeadFoot _printDialogHeadFoot = new PrintDialogHeadFoot();
        /// <summary>
        /// Layout for the on-screen preview; initPreviewPicInfo disposes the old one before storing
        /// the new one.
        /// </summary>
        private PreviewPicInfo _previewPicInfoDialog = new PreviewPicInfo();
        /// <summary>
        /// Layout for the real print job, kept apart from the dialog copy so printing does not
        /// disturb the preview state.
        /// </summary>
        private PreviewPicInfo _previewPicInfoPrint = new PreviewPicInfo();
        private List<CtmListViewItem> m_allItems;
        private List<CtmListViewItem> m_selectedItems;
        private List<CtmListViewItem> m_markedItems;
        private List<CtmListViewItem> m_targetItems;
        private CtmSppaGroupButtonController m_sppaSelectorController;
        private NameListDataSource m_colDataSource;
        private NameListDataSource m_bwDataSource;
        CtmTextStepperController stepPageController;
        /// <summary>
        /// Source-size texts indexed like the matrixIf rows: 0 for all items, 1 for marked and 2
        /// for selected; in review mode only index 0 is filled and read.
        /// </summary>
        string[] m_sourceSizes = new string[] { "", "", "" };
        ClassAdjustmentParameters m_targetParams;
        /// <summary>
        /// One-shot timer that lets AwakeFromNib schedule previewErrorClose: instead of calling it
        /// while the window is still being set up.
        /// </summary>
        NSTimer m_timeErrorClose;
        IntPtr m_inputimage = IntPtr.Zero;
        IntPtr m_lensinfo = IntPtr.Zero;
        IntPtr m_caminfo = IntPtr.Zero;
        IntPtr m_uniqueID = IntPtr.Zero;
        /// <summary>
        /// Becomes true the first time getImage receives a native input image while none was held;
        /// releaseResources then finalizes the edit and frees the native buffers.
        /// </summary>
        bool isX3IEdit; //印刷時にHepMDecoderの呼び出し要否の判定に使用する。
        /// <summary>
        /// Last preview view shown; dialogOk passes it to makePrintNSView so each printed picture
        /// reuses the auto-crop rectangle of the matching preview picture.
        /// </summary>
        CtmNSViewPrintAll m_ViewPrintAll;
        private bool m_isXEWindow;

        /// <summary>
        /// Fallback screen resolution used when the screen's device description has no
        /// NSDeviceResolution entry; makePictureImage divides by the stored value when scaling to
        /// 300 dpi.
        /// </summary>
        const int DisplayDefaultPPI = 72;
        const string KeyDeviceResolution = "NSDeviceResolution";
        
        /// <summary>
        /// ヘッダフット設定ダイアログ表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void BtnHeadFootPrint_Activated (object sender, EventArgs e)
        {
            // 印字データ設定ダイアログへ渡す引数の生成
            // 文字表示ダイアログ呼出し
            var printHeaderFooterDialog = new PrintHeaderFooterDialogController(
            _printDialogHeadFoot.CharFont, _printDialogHeadFoot.AttributeColor,
            _printDialogHeadFoot.AttrIsBold, _printDialogHeadFoot.AttrIsItaric, _printDialogHeadFoot.AttrStrokeOut, _printDialogHeadFoot.AttrUnderLinePtn);
            // The window is fetched and ordered front before the text and position are set, so
            // those setters run on a controller whose nib is already loaded.
            var window = printHeaderFooterDialog.Window;
            window.MakeKeyAndOrderFront(this);

            // 文字、サイズ、位置
            printHeaderFooterDialog.TextHeadFoot = _printDialogHeadFoot.Message;
            // Text and position are set separately because the dialog constructor only receives
            // the font and attribute values.
            printHeaderFooterDialog.Position = _printDialogHeadFoot.PrintPositionHeadFoot;

            // ダイアログ表示
            if ((int)NSApplication.SharedApplication.RunModalForWindow(window) == (int)CtmDialogController.RETURN_CODE.OK)
            {
                // Settings are copied back only when the modal run returns OK; cancelling leaves
                // _printDialogHeadFoot untouched and skips the preview rebuild.
                BtnHeadFootPrint.ResetButton();
                
                // 文字データ設定ダイアログからの値の受け取り
                _printDialogHeadFoot.Message = printHeaderFooterDialog.TextHeadFoot;
                _printDialogHeadFoot.CharFont = printHeaderFooterDialog.PrintFont;
                _printDialogHeadFoot.PrintPositionHeadFoot = printHeaderFooterDialog.Position;

                // 太字、斜体、Strokeout、下線
                _printDialogHeadFoot.AttrIsBold = printHeaderFooterDialog.AttrIsBold;
                _printDialogHeadFoot.AttrIsItaric = printHeaderFooterDialog.AttrIsItaric;
                _printDialogHeadFoot.AttributeColor = printHeaderFooterDialog.AttributeColor;
                _printDialogHeadFoot.AttrStrokeOut = printHeaderFooterDialog.AttrStrokeOut;
                _printDialogHeadFoot.AttrUnderLinePtn = printHeaderFooterDialog.AttrUnderLinePtn;

                // Re-applies the fit mode of the currently selected size to the manager's current
                // bounds before the rebuild, so the layout is computed for that size.
                PrintSizeInfo printSizeInfo = _printManagerMac.GetCurrentPrintSizeInfo((int)DropDownListSizeList.SelectedIndex);
                _printManagerMac.SetPrintPicCurrentBounds(printSizeInfo.FitPaperSize);

                // 画面表示(プレビュー再描画)
                if (!initalizePrintDialogView(
                    stepPageController.IntValue,
                    PrintDialogController.INITALIZE_PREVIEW_TYPE.PTN5_NOT_FILE_RELOAD,
                    false))
                {
                    // A failed rebuild leaves no usable preview, so the dialog is cancelled, which
                    // also releases its resources.
                    previewErrorClose(this);
                }
            }
            // Disposed on both OK and cancel paths; the values needed later were already copied
            // into _printDialogHeadFoot.
            printHeaderFooterDialog.Dispose();
            printHeaderFooterDialog = null;
        }

        /// <summary>
        /// 用紙設定ダイアログ表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void BtnPrintInfo_Activated (object sender, EventArgs e)
        {
            // Paper name and orientation are captured before the page layout panel runs so a real
            // change can be detected afterwards.
            string currPaperName = this._printManagerMac.PrinterPaperName;
            NSPrintingOrientation currOrientation = this._printManagerMac.PrinterPaperOrientation;

            // 用紙設定ダイアログに変更があれば向きと用紙の情報が更新されます
            NSPageLayout pageLayout = new NSPageLayout();
            // NSPageLayout.RunModal returns 1 for the OK button; any other result ignores the
            // panel.
            if ((int)pageLayout.RunModal() == 1)
            {
                // Only a changed paper name or orientation triggers the ALL_BASE_CHG rebuild,
                // which reloads printer info and the size list but does not reprocess picture
                // files.
                if (currPaperName != pageLayout.PrintInfo.LocalizedPaperName
                        || currOrientation != pageLayout.PrintInfo.Orientation)
                {
                    // Page 1 is requested because the page count can change with the new paper.
                    BtnPrintInfo.ResetButton();
                    // 印字位置も変更
                    if (!initalizePrintDialogView(1,
                        PrintDialogController.INITALIZE_PREVIEW_TYPE.ALL_BASE_CHG,
                        false))
                    {
                        previewErrorClose(this);
                    }
                }
            }
        }

        /// <summary>
        /// プリンタオプションヘッダフット、情報印刷をそれぞれのコントローラに分離
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void BtnInfoPrintDlg_Activated (object sender, EventArgs e)
        {
            // The constructor receives the stored font and attributes; the check states and
            // position are set after the window is loaded.
            InfoPrintDialogController infoPrintDialog =
                    new InfoPrintDialogController(_printDialogInfo.CharFont,
                            _printDialogInfo.AttributeColor,
                            _printDialogInfo.AttrIsBold,
                            _printDialogInfo.AttrIsItaric,
                            _printDialogInfo.AttrStrokeOut,
                            _printDialogInfo.AttrUnderLinePtn);
            var window = infoPrintDialog.Window;
            window.MakeKeyAndOrderFront(this);

            infoPrintDialog.CheckedBaseInfo = _printDialogInfo.bBaseInfo;
            infoPrintDialog.CheckedPictureInfo = _printDialogInfo.bPhotoInfo;
            infoPrintDialog.Position = _printDialogInfo.PrintPositionInfo;

            // Values are taken back only on OK, then the preview is rebuilt on the current page
            // without reprocessing files because only the printed text changed.
            if ((int)NSApplication.SharedApplication.RunModalForWindow(window) == (int)CtmDialogController.RETURN_CODE.OK)
            {
                BtnInfoPrintDlg.ResetButton();
            
                _printDialogInfo.bBaseInfo = infoPrintDialog.CheckedBaseInfo;
                _printDialogInfo.bPhotoInfo = infoPrintDialog.CheckedPictureInfo;
                _printDialogInfo.CharFont = infoPrintDialog.PrintFont;
                _printDialogInfo.PrintPositionInfo = infoPrintDialog.Position;
                _printDialogInfo.AttributeColor = infoPrintDialog.AttributeColor;
                _printDialogInfo.AttrIsBold = infoPrintDialog.AttrIsBold;
                _printDialogInfo.AttrIsItaric = infoPrintDialog.AttrIsItaric;
                _printDialogInfo.AttrStrokeOut = infoPrintDialog.AttrStrokeOut;
                _printDialogInfo.AttrUnderLinePtn = infoPrintDialog.AttrUnderLinePtn;
                
                if (!initalizePrintDialogView(
                    stepPageController.IntValue,
                    PrintDialogController.INITALIZE_PREVIEW_TYPE.PTN5_NOT_FILE_RELOAD,
                    false))
                {
                    previewErrorClose(this);
                }
            }
            infoPrintDialog.Dispose();
            infoPrintDialog = null;
        }
        
		/// <summary>
		/// Handler for the colour custom-setting list; its selection only matters when the X3F
		/// matrix is on the Custom row.
		/// </summary>
		private void lstColor_SelectionChanged (object sender, EventArgs e)
        {
            // Ignored while settings are being rebuilt, because loadPrintParameter selects an item
            // in this list during initialization.
            if (!_bInitalizingFlg)
            {
                // Copies the chosen name into StringValue, since getImage and savePrintParameter
                // read the setting name from StringValue rather than from the index.
                lstColor.StringValue = (NSString)this.m_colDataSource.ObjectValueForItem(lstColor, lstColor.SelectedIndex);
                // PTN4_X3FSETTING marks only X3F and X3I pictures for reprocessing, because only
                // they depend on this setting.
                if (! initalizePrintDialogView(1,
                	                               INITALIZE_PREVIEW_TYPE.PTN4_X3FSETTING, false))
                {
                    previewErrorClose(this);
                }
            }
        }
		/// <summary>
		/// Same as the colour handler, for the black-and-white list.
		/// </summary>
		private void lstBw_SelectionChanged (object sender, EventArgs e)
        {
            if (!_bInitalizingFlg)
            {
                lstBw.StringValue = (NSString)this.m_bwDataSource.ObjectValueForItem(lstBw, lstBw.SelectedIndex);
                if (! initalizePrintDialogView(1,
                	                               INITALIZE_PREVIEW_TYPE.PTN4_X3FSETTING, false))
                {
                    previewErrorClose(this);
                }
            }
        }

        #region private
        /// <summary>
        /// The order matters: the buttons and UI parts come first, the page stepper next, then
        /// target items, and only then the full ALL_INIT rebuild that reads the stepper and the
        /// lists.
        /// </summary>
        public override void AwakeFromNib()
        {
        	base.AwakeFromNib ();
        	
            // Binds the print and cancel buttons to the OK and CANCEL return codes, which route to
            // dialogOk and dialogCancel.
            SetupTextButton(BtnPrint, RETURN_CODE.OK, false);
            SetupTextButton(BtnCancel, RETURN_CODE.CANCEL, false);
            InitializeUI();
            NSView superview = Window.ContentView;
            // The nib holds a placeholder view; a CtmTextStepperController is put in its place
            // with the same frame and the placeholder is disposed.
            if (TextStepperPage != null)
            {
                CGRect frame = TextStepperPage.Frame;
                stepPageController = new CtmTextStepperController();
                stepPageController.View.Frame = frame;
                stepPageController.MinValue = 1;
                stepPageController.StepperValueChanged += this.HandlePageValueChanged;
                superview.AddSubview(stepPageController.View);
                TextStepperPage.Dispose();
                TextStepperPage = null;
                // Starts at page 1 of 1; updatePageInfo sets the real page count after each
                // successful preview build.
                stepPageController.IntValue = 1;
                stepPageController.MaxValue = 1;
            }
            // Must come after InitializeUI because it selects matrixIf cells and
            // InitalizeSettingInfo writes the size text fields.
            InitializeTargetItems();
            // The last argument true makes initalizePreviewViewAll load the saved print, info and
            // header/footer preferences.
            if (!initalizePrintDialogView(
                1, 
                PrintDialogController.INITALIZE_PREVIEW_TYPE.ALL_INIT,
                false,
                true))
            {
                // On failure the close is scheduled on a 0.1 s timer in the common run loop mode
                // instead of called inside AwakeFromNib; previewErrorClose invalidates the timer
                // when it fires.
                ObjCRuntime.Selector sel = new ObjCRuntime.Selector("previewErrorClose:");
                m_timeErrorClose = NSTimer.CreateScheduledTimer(0.1, this, sel, null, false);
                NSRunLoop.Main.AddTimer(m_timeErrorClose, NSRunLoopMode.Common);
            }
            // Runs after the rebuild so the enable states reflect the X3F row restored from
            // preferences.
            updateX3fAdjEnabled();
        }

        /// <summary>
        /// Drops the data sources, unhooks every handler added in InitializeUI and
        /// InitializeCustomLists, disposes the owned helper objects and the window, then releases
        /// the outlets before the base dispose.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
        	if (this.m_colDataSource != null) {
                this.m_colDataSource = null;
            }
            if (this.m_bwDataSource != null) {
                this.m_bwDataSource = null;
            }
            
        	// Handlers are removed before the outlets are released so no event reaches a
        	// half-disposed controller.
        	lstColor.SelectionChanged  -= this.lstColor_SelectionChanged;
            lstBw.SelectionChanged  -= this.lstBw_SelectionChanged;

            this.DropDownListSizeList.SelectionChanged -= this.HandleSizeSelectionChanged;
            //ビューサイズの自動変更
            this.CheckBoxAutoReturn.Activated  -= this.CheckBoxAutoReturn_Activated;
            this.CheckBoxAutoClop.Activated  -= this.CheckBoxAutoCrop_Activated;
            //複数印刷
            this.CheckBoxSamePrint.Activated  -= this.CheckBoxSamePrint_Activated;
            //情報印刷
            this.ChechBoxInfoPrint.Activated  -= this.CheckBoxInfoPrint_Activated;
            //ヘッダフット印刷
            this.CheckBoxHeadFootPrint.Activated  -= this.CheckBoxHeadFootPrint_Activated;
            //情報印刷設定
            this.BtnInfoPrintDlg.Activated  -= this.BtnInfoPrintDlg_Activated;
            //ヘッダフット印刷設定
            this.BtnHeadFootPrint.Activated  -= this.BtnHeadFootPrint_Activated;
            //詳細設定
            this.BtnPrintInfo.Activated  -= this.BtnPrintInfo_Activated;
            //印刷サイズ
            this.DropDownListSizeList.SelectionChanged -= this.HandleSizeSelectionChanged;
            //印刷複数イメージ
            this.DropDownListSamePrint.SelectionChanged -= this.HandleSamePrintSelectionChanged;
            // The stepper and SPPA controllers are unsubscribed, detached from their superview and
            // disposed, in that order.
            if (stepPageController != null) {
                stepPageController.StepperValueChanged  -= this.HandlePageValueChanged;
                stepPageController.View.RemoveFromSuperview();
                stepPageController.Dispose();
                stepPageController = null;
            }
            if (m_sppaSelectorController != null) {
                m_sppaSelectorController.ValueChanged -= this.HandleSelectionChangedSppa;
                m_sppaSelectorController.View.RemoveFromSuperview();
                m_sppaSelectorController.Dispose();
                m_sppaSelectorController = null;
            }
            if (_printDialogParam != null)
            {
                _printDialogParam.Dispose();
                _printDialogParam = null;
            }
            if (_printManagerMac != null)
            {
                _printManagerMac.Dispose();
                _printManagerMac = null;
            }
            if (_printDialogInfo != null)
            {
                _printDialogInfo.Dispose();
                _printDialogInfo = null;
            }
            if (_printDialogHeadFoot != null)
            {
                _printDialogHeadFoot.Dispose();
                _printDialogHeadFoot = null;
            }
            if (_previewPicInfoDialog != null)
            {
                _previewPicInfoDialog.Dispose();
                _previewPicInfoDialog = null;
            }
            if (_previewPicInfoPrint != null)
            {
                _previewPicInfoPrint.Dispose();
                _previewPicInfoPrint = null;
            }
            // Window is disposed before ReleaseDesignerOutlets so the outlet views are still
            // reachable while the window tears down.
            Window.Dispose();
			ReleaseDesignerOutlets ();
			base.Dispose (disposing);
		}

        /// <summary>
        /// リソースの解放
        /// </summary>
        private void releaseResources()
        {
            // Removes the preview subviews and then every subview of the content view, so the
            // views created for the preview are released when the dialog closes.
            if (ViewPrintAllPage != null)
            {
                foreach (NSView subview in ViewPrintAllPage.Subviews)
                {
                    subview.RemoveFromSuperview();
                }
                ViewPrintAllPage = null;
            }
            foreach (NSView subview in Window.ContentView.Subviews)
            {
                subview.RemoveFromSuperview();
            }
            // The edit state created through getImage is finalized against the first item's file
            // info, then the native lens and camera buffers are freed and zeroed.
            if (isX3IEdit)
            {
                MainProcess.getInstance().finalizeEditImage(m_allItems[0].imageFileInfoItem.imageFileInfo, true,
                                                E_FREE_DLL.E_FREE_DLL_EDITT_PREVIEW, 1);
                if (IntPtr.Zero != lensinfo)
                {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(lensinfo);
                    lensinfo = IntPtr.Zero;
                }
                if (IntPtr.Zero != caminfo)
                {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(caminfo);
                    caminfo = IntPtr.Zero;
                }
                // Clears the shared edit-print flag on MainProcess after the native buffers are
                // gone.
                MainProcess.getInstance().isEditPrint = false;
            }
        }

        /// <summary>
        /// Builds the custom controls and wires every settings handler; loading saved values is
        /// left to initalizePreviewViewAll.
        /// </summary>
        private void InitializeUI()
        {
            // The SPPA placeholder view is swapped for a CtmSppaGroupButtonController view with
            // the same frame, like the page stepper in AwakeFromNib.
            if (sppaSelector != null) {
                CGRect frame = sppaSelector.Frame;
                m_sppaSelectorController = new CtmSppaGroupButtonController();
                m_sppaSelectorController.View.Frame = frame;
                Window.ContentView.AddSubview(m_sppaSelectorController.View);
                sppaSelector.Dispose();
                sppaSelector = null;
            }
            // Gives the three settings buttons the shared stay, rollover and click images.
            AppDelegate appDelegate = NSApplication.SharedApplication.Delegate as AppDelegate;
            appDelegate.SetupButtonImage(BtnInfoPrintDlg, "Universal_Btn_stay108.png", "Universal_Btn_rollover108.png", "Universal_Btn_click108.png", "");
            appDelegate.SetupButtonImage(BtnHeadFootPrint, "Universal_Btn_stay108.png", "Universal_Btn_rollover108.png", "Universal_Btn_click108.png", "");
            appDelegate.SetupButtonImage(BtnPrintInfo, "Universal_Btn_stay155.png", "Universal_Btn_rollover155.png", "Universal_Btn_click155.png", "");
            // Fills the colour and black-and-white lists before the other handlers are attached.
            InitializeCustomLists();
            //ビューサイズの自動変更
            this.CheckBoxAutoReturn.Activated  += this.CheckBoxAutoReturn_Activated;
            this.CheckBoxAutoClop.Activated  += this.CheckBoxAutoCrop_Activated;
            //複数印刷
            this.CheckBoxSamePrint.Activated  += this.CheckBoxSamePrint_Activated;
            //情報印刷
            this.ChechBoxInfoPrint.Activated  += this.CheckBoxInfoPrint_Activated;
            //ヘッダフット印刷
            this.CheckBoxHeadFootPrint.Activated  += this.CheckBoxHeadFootPrint_Activated;
            //情報印刷設定
            this.BtnInfoPrintDlg.Activated  += this.BtnInfoPrintDlg_Activated;
            //ヘッダフット印刷設定
            this.BtnHeadFootPrint.Activated  += this.BtnHeadFootPrint_Activated;
            //詳細設定
            this.BtnPrintInfo.Activated  += this.BtnPrintInfo_Activated;
            // Copy counts "1" to "10"; index 0 stands for one copy, and getPrintDialogParam reads
            // the count as SelectedIndex + 1.
            NameListDataSource sippaDataSorce = new NameListDataSource(Enumerable.Range(1, 10).ToList().Select(item => item.ToString()).ToList());
            this.DropDownListSamePrint.UsesDataSource = true;
            this.DropDownListSamePrint.DataSource = sippaDataSorce;
            this.DropDownListSamePrint.SelectItem(0);
            // Disabled until CheckBoxSamePrint is turned on; loadPrintParameter and
            // CheckBoxSamePrint_Activated set this state from the checkbox.
            this.DropDownListSamePrint.Enabled = false;
            //印刷サイズ
            this.DropDownListSizeList.SelectionChanged += this.HandleSizeSelectionChanged;
            //印刷複数イメージ
            this.DropDownListSamePrint.SelectionChanged += this.HandleSamePrintSelectionChanged;
            // Subscribed here, after the SPPA controller was created above; the handler ignores
            // senders that are not a CtmSppaGroupButtonController.
            m_sppaSelectorController.ValueChanged += this.HandleSelectionChangedSppa;
        }

        /// <summary>
        /// Fills m_targetItems with one of the three item lists, selects the matching row of
        /// matrixIf and labels the rows with counts and sizes.
        /// </summary>
        private void InitializeTargetItems()
        {
            // Cleared first so a repeated call does not append to an older target list.
            m_targetItems.Clear();
            // With an empty list the dialog prints the item of the active review window, which is
            // added both to m_allItems and to the targets.
            if (m_allItems.Count == 0) 
            {
                ReviewWindowController controller = (NSApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();
                m_allItems.Add(controller.Item);
                m_targetItems.Add(controller.Item);

            }
            else
            {
                List<CtmListViewItem> items = null;
                // Priority is selected, then marked, then all; the matrixIf row selected is 2, 1
                // or 0 to match, and the same indexes are used for m_sourceSizes.
                if (m_selectedItems.Count > 0)
                {
                    matrixIf.SelectCell(2, 0);
                    items = m_selectedItems;
                }
                else if (m_markedItems.Count > 0)
                {
                    matrixIf.SelectCell(1, 0);
                    items = m_markedItems;
                }
                else if (m_allItems.Count > 0)
                {
                    matrixIf.SelectCell(0, 0);
                    items = m_allItems;
                }
                // Items are copied rather than aliased, so later changes to m_targetItems leave
                // the caller's lists untouched.
                foreach (CtmListViewItem item in items)
                {
                    m_targetItems.Add(item);
                }
            }
            // In review mode the row titles keep their nib text; otherwise each row gets its count
            // and total size appended, with marked and selected rows changed only when the text is
            // non-empty.
            NSCell[] cells = matrixIf.Cells;
            if (m_targetParams == null)
            {
                string strCountAndSize = BusinessLogic.GetImagesCountAndTotalSizeString(m_allItems, true);
                cells[0].SetTitleWithMnemonic(cells[0].Title + strCountAndSize);
                strCountAndSize = BusinessLogic.GetImagesCountAndTotalSizeString(m_markedItems, true);
                if (strCountAndSize.Length > 0)
                {
                    cells[1].SetTitleWithMnemonic(cells[1].Title + strCountAndSize);
                }
                strCountAndSize = BusinessLogic.GetImagesCountAndTotalSizeString(m_selectedItems, true);
                if (strCountAndSize.Length > 0)
                {
                    cells[2].SetTitleWithMnemonic(cells[2].Title + strCountAndSize);
                }
                
            }
            // updateIfEnabled fills m_sourceSizes, which InitalizeSettingInfo then reads for the
            // selected row, so this order must stay.
            updateIfEnabled();
            InitalizeSettingInfo(m_targetItems);
        }

        /// <summary>
        /// Fills the colour and black-and-white lists from the custom adjustment names with an
        /// "original" entry in front.
        /// </summary>
        private void InitializeCustomLists()
        {
            // The name lists come from MainProcess's custom adjustment data; they are modified
            // below by inserting the first entry.
            MainProcess mp = MainProcess.getInstance();
            List<string> colors = mp.customAdjust.getColorNameList();
            List<string> bws = mp.customAdjust.getBWNameList();

            StringTxtData text = null;
            text = Utility.GetStringTxt4Control("E_STR_COMMON_SETTING_ORIGINAL");
            // Index 0 is the localized text of the "original" resource, or the resource key itself
            // when no text is found; the same entry is added to both lists.
            colors.Insert(0, text != null ? text.Text : "E_STR_COMMON_SETTING_ORIGINAL");
            bws.Insert(0, text != null ? text.Text : "E_STR_COMMON_SETTING_ORIGINAL");
            // The data sources are kept in fields because the selection handlers read the chosen
            // name back through them.
            m_colDataSource = new NameListDataSource(colors);
            m_bwDataSource = new NameListDataSource(bws);
            lstColor.UsesDataSource = true;
            lstColor.DataSource = m_colDataSource;
            // Both lists start on index 0; loadPrintParameter later selects the saved names when
            // preferences are loaded.
            this.lstColor.SelectItem(0);
            lstBw.UsesDataSource = true;
            lstBw.DataSource = m_bwDataSource;
            this.lstBw.SelectItem(0);
            // Handlers are attached after the initial selection so it does not start a rebuild.
            lstColor.SelectionChanged += this.lstColor_SelectionChanged;
            lstBw.SelectionChanged += this.lstBw_SelectionChanged;
        }

        /// <summary>
        /// Rebuilds the print size list for the given parameter, keeping the earlier choice when
        /// one exists; throws when the printer reports no sizes.
        /// </summary>
        private void initDropDownListSizeList(PrintDialogParam newPrintDialogParam)
        {
            // Defaults to index 0, used on the first build when nothing is selected yet.
            int targetIndex = 0;
            string targetSelect = null;
            PrintDefine.FIT_PAPER_SIZE targetFitSize = PrintDefine.FIT_PAPER_SIZE.NOFIT;
            // A previous choice exists only after the first build; it is remembered by the first
            // four characters of its name and by its fit mode.
            if (this.DropDownListSizeList.SelectedIndex > -1)
            {
                // Reads the index from _printDialogParam, so that snapshot must be set whenever
                // the list already has a selection.
                targetSelect = _printManagerMac.PrinterSizeNameList[this._printDialogParam.PrintSizeInfoIndex].Substring(0, 4);
                targetFitSize = _printManagerMac.GetCurrentPrintSizeInfo(this._printDialogParam.PrintSizeInfoIndex).FitPaperSize;
            }
            // The bounds are set from the old fit mode, or NOFIT on the first build, before the
            // new size list is computed.
            _printManagerMac.SetPrintPicCurrentBounds(targetFitSize);
            
            // Reads the screen's NSDeviceResolution entry; the width of that value becomes the dpi
            // used when scaling images for printing.
            NSString keyObject = new NSString(KeyDeviceResolution);
            NSValue resolutionDpi = ((NSObject)Window.Screen.DeviceDescription).ValueForKey(keyObject) as NSValue;
            if (resolutionDpi != null)
            {
                CGSize deviceResolution = resolutionDpi.CGSizeValue;
                _printManagerMac.ResolutionDpi = (int)(deviceResolution.Width);
            }
            else
            {
                // Screens that do not report a resolution fall back to 72 dpi.
                _printManagerMac.ResolutionDpi = DisplayDefaultPPI;
            }

            // DropDownListSizeListの生成
            _printManagerMac.InitializePictureSizeInfo(newPrintDialogParam);
            
            // The size list must not be empty, since later code indexes it with SelectedIndex.
            List<string> outList = _printManagerMac.PrinterSizeNameList.ToList<string>();
            if (outList.Count <= 0)
            {
                throw new InvalidOperationException("[PrintDialogController:initDropDownListSizeList] size error");
            }
            if (targetSelect != null)
            {
                // A previous NOFIT choice maps to the last entry; for example, with six sizes
                // index 5 is chosen.
                if (targetFitSize == PrintDefine.FIT_PAPER_SIZE.NOFIT)
                {
                    targetIndex = outList.Count - 1;
                }
                else
                {
                    // Otherwise the first entry whose first four characters match the old name
                    // wins; without a match index 0 stays selected.
                    for (int index = 0; index < outList.Count; index++)
                    {
                        if (targetSelect == outList[index].Substring(0, 4))
                        {
                            targetIndex = index;
                            break;
                        }
                    }
                }
            }
            // A fresh data source replaces the old one, so the list shows the sizes for the new
            // printer and paper.
            NameListDataSource dataSorce = new NameListDataSource(outList);
            this.DropDownListSizeList.UsesDataSource = true;
            this.DropDownListSizeList.DataSource = dataSorce;
            // Index 0 is selected before ReloadData and the target index after it, so the final
            // selection is made against the reloaded rows.
            this.DropDownListSizeList.SelectItem(0);
            this.DropDownListSizeList.ReloadData();
            this.DropDownListSizeList.SelectItem(targetIndex);
        }

        //オーバーライド　CtmDialogの印刷処理
        public override void dialogOk(object sender, EventArgs e)
        {
            // lockInputObj is static and also taken by initalizePrintDialogView; a C# lock is
            // re-entrant on the same thread, so the nested build below does not block.
            lock (lockInputObj)
            {
                int nextPageNo = 1;
                // Builds a PRINT-type view with image reprocessing forced for every picture,
                // passing the preview view so auto-crop rectangles carry over.
                CtmNSViewPrintAll viewPrintAll = makePrintNSView(
                    this._printDialogParam, PrintDefine.PREVIEW_TYPE.PRINT,
                    nextPageNo,
                    true, m_ViewPrintAll);
                // A null view means image creation failed; the dialog then stays open and only the
                // print button is reset.
                if(viewPrintAll != null)
                {
                    // Settings are saved and resources released only when PrintExec reports
                    // success; otherwise the dialog stays open for another try.
                    if (_printManagerMac.PrintExec(viewPrintAll))
                    {
                        savePrintParameter();
                        this.saveInfoPrintParameter(
                            _printDialogInfo);
                        this.saveHeadFootParameter(
                            _printDialogHeadFoot);
                        releaseResources();

                        // Closing goes through the base OK path only after releaseResources has
                        // freed the native edit data.
                        base.dialogOk(sender, e);
                    }
                    // The print view is disposed whether or not printing succeeded.
                    viewPrintAll.Dispose();
                    viewPrintAll = null;
                }
            }
            // Runs in all cases so the print button leaves its pressed look.
            BtnPrint.ResetButton();
        }
        
        //オーバーライド　CtmDialogのキャンセル処理
        public override void dialogCancel(object sender, EventArgs e)
        {
            // Resources are released before the base cancel closes the dialog.
            this.releaseResources();
            base.dialogCancel(sender, e);
        }

        /// <summary>
        /// Handler for the auto-rotate checkbox; it keeps the current page.
        /// </summary>
        private void CheckBoxAutoReturn_Activated(object sender, EventArgs e)
        {
            // The same-check is on, so when the rebuilt parameters equal the current ones no new
            // preview is drawn.
            if (! initalizePrintDialogView(
            		stepPageController.IntValue,
                    PrintDialogController.INITALIZE_PREVIEW_TYPE.PTN5_NOT_FILE_RELOAD,
                    true))
            {
                previewErrorClose(this);
            }
        }

        /// <summary>
        /// Handler for the auto-crop checkbox; it works like the auto-rotate handler and keeps the
        /// current page.
        /// </summary>
        private void CheckBoxAutoCrop_Activated(object sender, EventArgs e)
        {
            if (! initalizePrintDialogView(
            		stepPageController.IntValue,
                    PrintDialogController.INITALIZE_PREVIEW_TYPE.PTN5_NOT_FILE_RELOAD,
                    true))
            {
                previewErrorClose(this);
            }
        }

        /// <summary>
        /// Handler for the same-image-print checkbox.
        /// </summary>
        private void CheckBoxSamePrint_Activated(object sender, EventArgs e)
        {
            // The count list is usable only while the checkbox is on; the preview returns to page
            // 1 because the page count changes with the copies.
            DropDownListSamePrint.Enabled = (CheckBoxSamePrint.State == NSCellStateValue.On);
            //１ページ目に戻す
            if (! initalizePrintDialogView(
            		1,
                    PrintDialogController.INITALIZE_PREVIEW_TYPE.PTN5_NOT_FILE_RELOAD,
                    true))
            {
                previewErrorClose(this);
            }
        }

        /// <summary>
        /// Handler for the information-print checkbox.
        /// </summary>
        private void CheckBoxInfoPrint_Activated(object sender, EventArgs e)
        {
            // The settings button follows the checkbox; the rebuild runs without the same-check so
            // the preview is always redrawn.
            BtnInfoPrintDlg.Enabled = (ChechBoxInfoPrint.State == NSCellStateValue.On);
            if (! initalizePrintDialogView(
            		stepPageController.IntValue,
                    PrintDialogController.INITALIZE_PREVIEW_TYPE.PTN5_NOT_FILE_RELOAD,
                    false))
            {
                previewErrorClose(this);
            }
        }

        /// <summary>
        /// Handler for the header/footer checkbox.
        /// </summary>
        private void CheckBoxHeadFootPrint_Activated(object sender, EventArgs e)
        {
            // Besides enabling the settings button, the bounds are re-applied from the selected
            // size before the rebuild, as the header/footer dialog handler does.
            BtnHeadFootPrint.Enabled = (CheckBoxHeadFootPrint.State == NSCellStateValue.On);
            PrintSizeInfo printSizeInfo = _printManagerMac.GetCurrentPrintSizeInfo((int)DropDownListSizeList.SelectedIndex);
            _printManagerMac.SetPrintPicCurrentBounds(printSizeInfo.FitPaperSize);
            if (! initalizePrintDialogView(
            		stepPageController.IntValue,
                    PrintDialogController.INITALIZE_PREVIEW_TYPE.PTN5_NOT_FILE_RELOAD,
                    false))
            {
                previewErrorClose(this);
            }
        }

        /// <summary>
        /// Sets which target rows can be chosen and fills m_sourceSizes with the megapixel text for
        /// each item list.
        /// </summary>
        private void updateIfEnabled()
        {
            NSCell[] cells = matrixIf.Cells;
            // An XE window disables the whole matrix and every row; review mode disables the
            // matrix and the marked and selected rows.
            if (!IsXEWindow)
            {
                //全部
                if (m_targetParams == null)
                {
                    // Outside those modes each row is usable only when its list has items; the
                    // "all" row follows the whole matrix.
                    this.matrixIf.Enabled = m_allItems.Count > 0;
                    //チェック
                    cells[1].Enabled = m_markedItems.Count > 0;
                    //選択
                    cells[2].Enabled = m_selectedItems.Count > 0;
                }
                else
                {
                    this.matrixIf.Enabled = false;
                    //チェック
                    cells[1].Enabled = false;
                    //選択
                    cells[2].Enabled = false;
                }
            }
            else
            {
                this.matrixIf.Enabled = false;
                cells[0].Enabled = false;
                cells[1].Enabled = false;
                cells[2].Enabled = false;
            }
            //元画像サイズ
            if (m_targetParams != null)
            {
                // Review mode stores the size of the actual targets at index 0, which
                // GetImageSizeMP always reads in that mode.
                m_sourceSizes[0] = BusinessLogic.GetImageSizeMP(m_targetItems);
            }
            else
            {
                // Each index is filled only for a non-empty list, so m_sourceSizes entries for
                // empty lists keep their earlier text.
                if (m_allItems.Count > 0)
                {
                    m_sourceSizes[0] = BusinessLogic.GetImageSizeMP(m_allItems);
                }
                if (m_markedItems.Count > 0)
                {
                    m_sourceSizes[1] = BusinessLogic.GetImageSizeMP(m_markedItems);
                }
                if (m_selectedItems.Count > 0) 
                {
                    m_sourceSizes[2] = BusinessLogic.GetImageSizeMP(m_selectedItems);
                }
            }
        }

        /// <summary>
        /// Enables the X3F setting matrix when at least one target is an X3F or X3I file and the
        /// dialog is not in review mode.
        /// </summary>
        private void updateX3fAdjEnabled()
        {
            bool isEnabled = false;
            foreach (CtmListViewItem item in m_targetItems)
            {
                // The loop stops at the first X3F or X3I item, since one is enough to enable the
                // settings.
                if (BusinessLogic.isX3F(item) || BusinessLogic.isX3I(item))
                {
                    isEnabled = true;
                    break;
                }
            }
            // Review mode always disables the matrix, whatever the file types.
            if (m_targetParams != null)
            {
                isEnabled = false;
            }
            matrixX3fAdj.Enabled = isEnabled;
            // Enables setting radio and popup buttons.
            lstColor.Enabled = false;
            lstBw.Enabled = false;
            if (isEnabled)
            {
                lstColor.Enabled = (matrixX3fAdj.SelectedRow == (int)X3FSetting.Custom);
                lstBw.Enabled = (matrixX3fAdj.SelectedRow == (int)X3FSetting.Custom);
            }
            // The SPPA selector state is recomputed here because it depends on the matrix enable
            // state and row set just above.
            m_sppaSelectorController.Enabled = IsEnableSppaControler();
        }
		/// <summary>
		/// True only when the X3F matrix is enabled with its X3F row selected, and the window is an
		/// XE window or at least one target has a file info version of 0x40000 or more.
		/// </summary>
		bool IsEnableSppaControler()
        {
            bool isEnabled = false;
            if (matrixX3fAdj.Enabled && matrixX3fAdj.SelectedRow == (int)X3FSetting.X3F)
            {
                if(!IsXEWindow)
                {
	                // FirstOrDefault returns the first target meeting the version test, or null
	                // when none does.
	                CtmListViewItem item = 
	                	m_targetItems
	                       	.Where(ent => ent.imageFileInfoItem.imageFileInfo.version >= 0x40000u)
	                       		.FirstOrDefault();
	                    if (item != null)
	                    {
	                        isEnabled = true;
	                   }
	               }
                else
                {
                   isEnabled = true;
                }
            }
            return isEnabled;
        }

        /// <summary>
        /// Handler for the SPPA group selector; it rebuilds the picture list and reprocesses X3F
        /// and X3I pictures.
        /// </summary>
        private void HandleSelectionChangedSppa(object sender, EventArgs e)
        {
            if (!(sender is CtmSppaGroupButtonController))
            {
                return;
            }
            // The picture info list is rebuilt before the preview so the new group is applied to
            // fresh PictureInfo objects.
            InitalizeSettingInfo(m_targetItems);
            if (! initalizePrintDialogView(1,
            	                               INITALIZE_PREVIEW_TYPE.PTN4_X3FSETTING, false))
            {
                previewErrorClose(this);
            }
        }

        
        /// <summary>
        /// Handler for the print size list; re-selecting the size the current parameters already
        /// use does nothing.
        /// </summary>
        private void HandleSizeSelectionChanged(object sender, EventArgs e)
        {
            if (sender == DropDownListSizeList)
            {
                // The same-index check needs _printDialogParam, which is null until the first
                // parameter build succeeds.
                if(null != _printDialogParam &&
                    _printDialogParam.PrintSizeInfoIndex == (int)DropDownListSizeList.SelectedIndex)
                {
                    return;
                }

                //ビューの大きさも変わる
                PrintSizeInfo printSizeInfo = _printManagerMac.GetCurrentPrintSizeInfo((int)DropDownListSizeList.SelectedIndex);
                //印刷可能範囲の再取得
                _printManagerMac.SetPrintPicCurrentBounds(printSizeInfo.FitPaperSize);
                // The bounds above are updated even during initialization; the preview rebuild
                // runs only outside it.
                if (!_bInitalizingFlg)
                {
                    if (!initalizePrintDialogView(1, 
                        PrintDialogController.INITALIZE_PREVIEW_TYPE.PTN2_SIZELIST, false))
                    {
                        previewErrorClose(this);
                    }
                    // The stepper is set to page 1 after the rebuild, matching the page the
                    // preview was built for.
                    stepPageController.IntValue = 1;
                }
            }
        }

        /// <summary>
        /// Handler for the copies-per-image list; the stored count is SelectedIndex + 1, so index 2
        /// means 3 copies.
        /// </summary>
        private void HandleSamePrintSelectionChanged(object sender, EventArgs e)
        {
            if (sender == DropDownListSamePrint)
            {
                if (null != _printDialogParam &&
                    _printDialogParam.SameImagePrintCnt == (int)DropDownListSamePrint.SelectedIndex + 1)
                {
                    return;
                }
                // Skipped during initialization because loadPrintParameter selects an item in this
                // list.
                if (!_bInitalizingFlg)
                {
                    //1ページ目に戻す
                    int nextPageNo = 1;
                    // The rebuild starts on page 1 and uses the same-check, so an unchanged
                    // parameter set is not redrawn.
                    if (!initalizePrintDialogView(nextPageNo, 
                        PrintDialogController.INITALIZE_PREVIEW_TYPE.PTN1_SAMEPRINT, true))
                    {
                        previewErrorClose(this);
                    }
                    stepPageController.IntValue = nextPageNo;
                }
            }
        }

        /// <summary>
        /// Handler for the page stepper; a page change marks every picture for reprocessing.
        /// </summary>
        private void HandlePageValueChanged(object sender, EventArgs e)
        {
            if (sender == stepPageController)
            {
                // The stepper value is passed as the page number of the new preview parameters.
                if (! initalizePrintDialogView(stepPageController.IntValue, 
                                               INITALIZE_PREVIEW_TYPE.PTN3_PAGE_CHANGE, false))
                {
                        previewErrorClose(this);
                }
            }
        }

        /// <summary>
        /// Full rebuild: reloads printer info, optionally restores saved settings, rebuilds the
        /// size list, selects a size, computes picture sizes, updates control states and resizes
        /// the preview area.
        /// </summary>
        private void initalizePreviewViewAll(bool loadFlg)
        {
            // Stays null unless preferences are loaded; then it holds the saved size name matched
            // against the new list.
            string lstSizeSelectName = null;

            //フラグ設定
            _bInitalizingFlg = true;
            //プリント設定情報の初期化
            _printManagerMac.InializePrinterInfo();
            //ユーザー設定ファイルから値取得
            if (loadFlg)
            {
                // Loading the print parameters sets the checkboxes, lists and SPPA index that
                // getPrintDialogParam reads below.
                this.loadPrintParameter(ref lstSizeSelectName);
                this.loadInfoPrintParameter(ref _printDialogInfo);
                this.loadHeadFoodPrintParameter(ref _printDialogHeadFoot);
            }
            //印刷パラメータの設定
            int nextPageNo = 1;
            // This first parameter set is used only to build the size list; it is built again
            // below once the size selection is final.
            PrintDialogParam newPrintDialogParam = getPrintDialogParam(nextPageNo);
            if (newPrintDialogParam == null)
            {
                throw new Exception("[PrintDialogController:setPrintDialogParam] new error");
            }

            //印刷サイズ情報設定
            this.initDropDownListSizeList(newPrintDialogParam);
            // Without preferences the name of the size just selected by initDropDownListSizeList
            // is used, so loadDropDownIndex keeps that choice.
            if (!loadFlg)
            {
                lstSizeSelectName = _printManagerMac.PrinterSizeNameList.ToList<string>()[(int)this.DropDownListSizeList.SelectedIndex];
            }
            // Selects the named size, or index 0 when the name is not in the list.
            this.loadDropDownIndex(DropDownListSizeList, lstSizeSelectName);
            // The current bounds follow the fit mode of the final size before the picture sizes
            // are computed.
            PrintSizeInfo printSizeInfo = _printManagerMac.GetCurrentPrintSizeInfo((int)DropDownListSizeList.SelectedIndex);
            _printManagerMac.SetPrintPicCurrentBounds(printSizeInfo.FitPaperSize);

            //印刷パラメータの設定
            newPrintDialogParam = getPrintDialogParam(nextPageNo);
            // The second build picks up the final size index so InitializePictureSizeInfo works on
            // the chosen size.
            if (newPrintDialogParam == null)
            {
                throw new Exception("[PrintDialogController:setPrintDialogParam] new error");
            }
            
            //印刷パラメータから印刷用写真サイズ情報を算出
            _printManagerMac.InitializePictureSizeInfo(newPrintDialogParam);
            
            //印刷サイズによって活性非活性を切り替えコントロールの更新
            this.updateCtlPrintDialogParam();

            // The flag is cleared before the preview area is resized, so later handler calls
            // rebuild normally.
            _bInitalizingFlg = false;
            // resizeViewFromPrinterInfo reads the paper size and bounds the manager set during
            // this rebuild.
            this.resizeViewFromPrinterInfo();
        }

        /// <summary>
        /// 画像印刷枚数変更
        /// </summary>
        private void initalizePreviewViewPtn1SamePrint()
        {
            //フラグ設定
            _bInitalizingFlg = true;

            // The new parameter set is only checked for null here; setPrintDialogParam builds the
            // one that is kept.
            int nextPageNo = 1;
            PrintDialogParam newPrintDialogParam = getPrintDialogParam(nextPageNo);
            if (newPrintDialogParam == null)
            {
                throw new Exception("[PrintDialogController:setPrintDialogParam] new error");
            }
            //印刷パラメータから印刷用写真サイズ情報を算出は必要ない（複数印刷の時は印刷枚数変更はない）
			
            //印刷サイズによって活性非活性を切り替えコントロールの更新
            this.updateCtlPrintDialogParam();

            // Cleared at the end so handlers fired while the control states changed did not
            // rebuild.
            _bInitalizingFlg = false;
        }

        /// <summary>
        /// 印刷サイズ情報変更
        /// </summary>
        private void initalizePreviewViewPtn2SizeList()
        {
            //フラグ設定
            _bInitalizingFlg = true;
            // Page 1 is used because the page count may change with the size.
            int nextPageNo = 1;
            // Rebuilt from the controls so InitializePictureSizeInfo sees the newly selected size.
            PrintDialogParam newPrintDialogParam = getPrintDialogParam(nextPageNo);
            if (newPrintDialogParam == null)
            {
                throw new Exception("[PrintDialogController:setPrintDialogParam] new error");
            }
            //印刷パラメータから印刷用写真サイズ情報を算出
            _printManagerMac.InitializePictureSizeInfo(newPrintDialogParam);

            //印刷サイズによって活性非活性を切り替えコントロールの更新
            this.updateCtlPrintDialogParam();
            // Unlike the full rebuild, this does not reload printer info or resize the preview
            // area.
            _bInitalizingFlg = false;
        }

        /// <summary>
        /// 印刷サイズ情報変更
        /// </summary>
        private void initalizePreviewViewPtn3NoSize()
        {
            //フラグ設定
            _bInitalizingFlg = true;
            // Shared by page change, X3F setting change and the no-reload cases; it recomputes
            // picture sizes for the current controls.
            int nextPageNo = 1;
            PrintDialogParam newPrintDialogParam = getPrintDialogParam(nextPageNo);
            if (newPrintDialogParam == null)
            {
                throw new Exception("[PrintDialogController:setPrintDialogParam] new error");
            }
            //印刷パラメータから印刷用写真サイズ情報を算出
            _printManagerMac.InitializePictureSizeInfo(newPrintDialogParam);

            //印刷サイズによって活性非活性を切り替えコントロールの更新
            this.updateCtlPrintDialogParam();
            // The flag is cleared before initalizePrintDialogView rebuilds the parameter and the
            // view.
            _bInitalizingFlg = false;
        }

        /// <summary>
        /// The current value is set before the maximum; both come from the page that was just built
        /// and its total page count.
        /// </summary>
        private void updatePageInfo(int curValue, int maxValue)
        {
            stepPageController.IntValue = curValue;
            stepPageController.MaxValue = maxValue;
        }
       
        /// <summary>
        /// Review mode always reads index 0; otherwise the matrixIf row indexes m_sourceSizes
        /// directly.
        /// </summary>
        private string GetImageSizeMP(int matrixIfSelectedRow)
        {
            return (m_targetParams != null) ? m_sourceSizes[0] : m_sourceSizes[matrixIfSelectedRow];
        }

		/// <summary>
		/// Rebuilds the manager's picture list from the given items and shows the source size text
		/// for the selected target row.
		/// </summary>
		private void InitalizeSettingInfo(IList<CtmListViewItem> _inCtmListViewItemList)
        {
            // A new list replaces OrgPictureInfoList, so earlier PictureInfo objects and their
            // loaded images are no longer used.
            IList<PictureInfo> picInfoList = new List<PictureInfo>();
            int i = 0;
            foreach (CtmListViewItem item in _inCtmListViewItemList)
            {
                //macではカラーマネージメント周りの画像もここで使用する。
                i++;
                // The cached thumbnail is cloned, so later rotation of PictureInfo images does not
                // change the cache.
                Image img = item.GetCachedImage(CachedImageType.Thumbnail);
                Image image = null;
                if (img != null)
                {
                    image = (Image)img.Clone();
                }
                // Picture numbers start at 1 and follow the order of the items; the item is also
                // stored on the PictureInfo for later file lookups.
                PictureInfo picInfo = new PictureInfo(image, item, i, item.FileName);
                picInfo.initPhotoInfo();
                picInfo.ctmListViewItem = item;
                picInfoList.Add(picInfo);
            }
            this._printManagerMac.OrgPictureInfoList = picInfoList;
            // Uses the size text of the matrixIf row currently selected, or index 0 in review
            // mode.
            string sourceSizes = this.GetImageSizeMP((int)matrixIf.SelectedRow);
            // Texts starting with "E_STR_" are resource keys rather than size text; they are shown
            // through the resource lookup with the main size field cleared.
            string constNewLine = "E_STR_";
            //無サポートの対応
            if (sourceSizes.Substring(0, constNewLine.Length) != constNewLine)
            {
                // Size text is split by CutSourceSizeTextLF into a main line and an optional
                // second line.
                string inBuffer = sourceSizes;
                string outSizeText = null;
                string outSizeTextUnderline = null;
                BusinessLogic.CutSourceSizeTextLF(inBuffer, ref outSizeText, ref outSizeTextUnderline);
                TextSourceSize.StringValue = outSizeText;
                // The second field is updated only when a second line exists, so it keeps its old
                // text otherwise.
                if (!String.IsNullOrEmpty(outSizeTextUnderline))
                {
                    txtImageSizeUnder.StringValue = outSizeTextUnderline;
                }
            }
            else
            {
                TextSourceSize.StringValue = "";
                // Shows the resource string for the key, or the key when no resource is needed.
                txtImageSizeUnder.StringValue = Utility.GetResourceStringIfNeeded(sourceSizes);
            }
        }

        /// <summary>
        /// Fits a paper-shaped base view into the print area, then fits the printable area inside
        /// it at the same scale and updates the paper size labels.
        /// </summary>
        private void resizeViewFromPrinterInfo()
        {
            //印刷プレビュー用にポイント設定
            CGRect printAreaFrame = ViewPrintArea.Frame;
            // The paper size and printable bounds are in the same units, so only their ratios
            // matter below.
            CGSize printerPaperSize = _printManagerMac.PrinterPaperSize;
            CGRect onePageBounds = _printManagerMac.OnePagePrintCurrentBounds;
            nfloat printBaseWidth;
            nfloat printBaseHeight;
            // The longer paper side fills the area: with an area of 400 x 300 and paper of 842 x
            // 595, the base becomes 400 wide and 400 * 595 / 842, about 282.6, high.
            if (printerPaperSize.Width > printerPaperSize.Height)
            {
                printBaseWidth = printAreaFrame.Width;
                printBaseHeight = printBaseWidth * (printerPaperSize.Height / printerPaperSize.Width);
            }
            else
            {
                printBaseHeight = printAreaFrame.Height;
                printBaseWidth = printBaseHeight * (printerPaperSize.Width / printerPaperSize.Height);
            }
            // printBasePointX holds the vertical offset and printBasePointY the horizontal one;
            // the CGPoint below takes them in that crossed order, so the base is centered on both
            // axes, here at about (0, 8.7).
            nfloat printBasePointX = (printAreaFrame.Height - printBaseHeight) / 2;
            nfloat printBasePointY = (printAreaFrame.Width - printBaseWidth) / 2;
            ViewPrintBase.SetFrameOrigin(new CGPoint(printBasePointY, printBasePointX));
            ViewPrintBase.SetFrameSize(new CGSize(printBaseWidth, printBaseHeight));
            // The printable area uses the same scale as the paper: printable bounds 800 wide on
            // 842-wide paper give 800 * 400 / 842, about 380, and it is centered inside the base.
            nfloat printAllWidth = onePageBounds.Width * (printBaseWidth / printerPaperSize.Width);
            nfloat printAllHeight = onePageBounds.Height * (printBaseHeight / printerPaperSize.Height);
            nfloat printAllPointX = (printBaseWidth - printAllWidth) / 2;
            nfloat printAllPointY = (printBaseHeight - printAllHeight) / 2;

            // Old preview subviews are removed and disposed before the container is moved and
            // resized.
            foreach(NSView subview in ViewPrintAllPage.Subviews)
            {
                subview.RemoveFromSuperview();
                subview.Dispose();
            }
            ViewPrintAllPage.SetFrameOrigin(new CGPoint(printAllPointX, printAllPointY));
            ViewPrintAllPage.SetFrameSize(new CGSize(printAllWidth, printAllHeight));
            // 情報設定
            CGSize printerPaperSizeMM = _printManagerMac.PrinterPaperSizeMM;
            // Millimetre and inch sizes are shown with one decimal place each.
            TextPaperSize.StringValue = string.Format("{0:f1} x {1:f1}mm", printerPaperSizeMM.Width, printerPaperSizeMM.Height);
            CGSize printerPaperSizeINCH = _printManagerMac.PrinterPaperSizeINCH;
            TextPapaerSizeInch.StringValue = string.Format("{0:f1}\" x {1:f1}\"", printerPaperSizeINCH.Width, printerPaperSizeINCH.Height);
        }

         ///<summary>
         ///印刷パラメータを取得
         ///</summary>
         ///<param name="nextPageNo">対象ページ番号</param> 
        private bool setPrintDialogParam(int nextPageNo, bool isSameParamCheck)
        {
            // Builds the parameter set for the given page from the current controls.
            PrintDialogParam newPrintDialogParam = getPrintDialogParam(nextPageNo);
            if (newPrintDialogParam == null)
            {
                throw new Exception("[PrintDialogController:setPrintDialogParam] new error");
            }
            // With the same-check on, an unchanged parameter set returns false and the caller
            // keeps the current preview.
            if (isSameParamCheck && _printDialogParam != null
                && _printDialogParam.IsSameParam(newPrintDialogParam))
            {
                return false;
            }
            // The new set is kept as the one the preview and the print job are built from.
            _printDialogParam = newPrintDialogParam;

            return true;
        }

        /// <summary>
        /// 印刷サイズによって活性非活性を切り替えコントロールの更新
        /// </summary>
        private void updateCtlPrintDialogParam()
        {
            //印刷サイズインデックスの取得
            int printSize = (int)this.DropDownListSizeList.SelectedIndex;
            // A size must be selected; a negative index throws instead of indexing the size list.
            if (0 > printSize)
            {
                throw new Exception("[PrintDialogController:updateCtlPrintDialogParam] index error");
            }
            // NOFIT sizes cannot carry information text, so the checkbox is cleared and both it
            // and its settings button are disabled.
            if (_printManagerMac.GetCurrentPrintSizeInfo(printSize).FitPaperSize == PrintDefine.FIT_PAPER_SIZE.NOFIT)
            {
                this.ChechBoxInfoPrint.IntValue = 0;
                this.BtnInfoPrintDlg.Enabled = this.ChechBoxInfoPrint.Enabled = false;
            }
            else
            {
                // Only the checkbox is enabled again; the settings button is enabled by the
                // checkbox handler when the box is ticked.
                this.ChechBoxInfoPrint.Enabled = true;
            }
        }

        /// <summary>
        /// Asks the manager for a new layout of the current parameters and stores it in the dialog
        /// or print slot according to the preview type.
        /// </summary>
        private void initPreviewPicInfo(PrintDefine.PREVIEW_TYPE _previewType, int nextPageNo)
        {
            // Built from _printDialogParam, so that field must hold the parameters of the view
            // being made.
            PreviewPicInfo newPreviewPicInfo = _printManagerMac.InitializePreviewPicInfo(this._printDialogParam, _previewType);
            // The old layout of the same type is disposed before it is replaced, so the other
            // type's layout is untouched.
            if (PrintDefine.PREVIEW_TYPE.DIALOG == _previewType)
            {
                _previewPicInfoDialog.Dispose();
                _previewPicInfoDialog = newPreviewPicInfo;
            }
            else
            {
                _previewPicInfoPrint.Dispose();
                _previewPicInfoPrint = newPreviewPicInfo;
            }
        }

        /// <summary>
        /// Returns the layout of the given type as last built by initPreviewPicInfo.
        /// </summary>
        private PreviewPicInfo getPreviewPicInfo(PrintDefine.PREVIEW_TYPE _previewType)
        {
            if (PrintDefine.PREVIEW_TYPE.DIALOG == _previewType)
            {
                return _previewPicInfoDialog;
            }
            return _previewPicInfoPrint;
        }
        
        /// <summary>
        /// Central rebuild path: runs the init step for the given type, rebuilds the parameters,
        /// builds a new preview view and swaps it in; returns false only when the view could not be
        /// built.
        /// </summary>
        private bool initalizePrintDialogView(
            int nextPageNo,
            PrintDialogController.INITALIZE_PREVIEW_TYPE initPreviewType, 
            bool isParamSameCheck,
            bool loadFlg = false)
        {
            // Passed to makePrintNSView as its image request flag: true forces every picture to be
            // reprocessed, false reprocesses only pictures not yet loaded.
            bool isImageFileReload = false;
            // Takes the same static lock as dialogOk so a preview rebuild and a print build do not
            // run at once on different threads.
            lock (lockInputObj)
            {
                switch (initPreviewType)
                {
                    // The full rebuild with forced reprocessing is used on first opening and after
                    // the print settings are recalled.
                    case PrintDialogController.INITALIZE_PREVIEW_TYPE.ALL_INIT:
                        //ダイアログを呼び出した時の初期化と印刷ボタン押下時に使用。
                        //全部最初から作りなおすので画像の読み込みも必須。
                        initalizePreviewViewAll(loadFlg);
                        isImageFileReload = true;
                        break;
                    // Paper or printer changes get the full rebuild without forced reprocessing;
                    // pictures already loaded are kept.
                    case PrintDialogController.INITALIZE_PREVIEW_TYPE.ALL_BASE_CHG:
                        // 基本設定選択時
                        //全部最初から作りなおすので画像の読み込みも必須。
                        initalizePreviewViewAll(loadFlg);
                        isImageFileReload = false;
                        break;
                    // Copy count changes keep loaded pictures, since the same images are printed
                    // more times.
                    case PrintDialogController.INITALIZE_PREVIEW_TYPE.PTN1_SAMEPRINT:
                        // 複数イメージ印刷
                        //同一画像が印刷されるので新しく読み込む必要はなし
                        initalizePreviewViewPtn1SamePrint();
                        isImageFileReload = false;
                        break;
                    // Size changes need new picture sizes and page counts but keep loaded
                    // pictures.
                    case PrintDialogController.INITALIZE_PREVIEW_TYPE.PTN2_SIZELIST:
                        // 印刷サイズ変更
                        //印刷可能ページ数を再取得する必要がある
                        initalizePreviewViewPtn2SizeList();
                        isImageFileReload = false;
                        break;
                    // Page changes force reprocessing and also clear the loaded flag of every
                    // picture in the dialog layout.
                    case PrintDialogController.INITALIZE_PREVIEW_TYPE.PTN3_PAGE_CHANGE:
                        // ページ変更
                        //新しいページを表示する必要がある。
                        initalizePreviewViewPtn3NoSize();
                        isImageFileReload = true;
                        // setAllReload works on the dialog layout built for the previous page,
                        // before makePrintNSView replaces it.
                        setAllReload();
                        break;
                    // X3F setting changes clear the loaded flag only of X3F and X3I pictures, so
                    // other pictures keep their images.
                    case PrintDialogController.INITALIZE_PREVIEW_TYPE.PTN4_X3FSETTING:
                        initalizePreviewViewPtn3NoSize();
                        isImageFileReload = false;
                        setX3FSettingReload();
                        break;
                    // Information and header/footer changes only redraw text, so no picture is
                    // reloaded.
                    case PrintDialogController.INITALIZE_PREVIEW_TYPE.PTN5_NOT_FILE_RELOAD:
                        // 情報印刷
                        //新しく情報を付ける必要あり
                        initalizePreviewViewPtn3NoSize();
                        isImageFileReload = false;
                        break;
                    default:
                        // An unknown type changes nothing and counts as success.
                        return true;
                }
                //パラメータ再構築
                if (!setPrintDialogParam(nextPageNo, isParamSameCheck))
                {
                    // An unchanged parameter set counts as success and the current preview stays
                    // on screen.
                    return true;
                }
                // Dialog previews do not copy crop rectangles from an older view, so no view is
                // passed.
                CtmNSViewPrintAll viewPrintAll = makePrintNSView(
                    this._printDialogParam, PrintDefine.PREVIEW_TYPE.DIALOG,
                    nextPageNo,
                    isImageFileReload, null);
                if (viewPrintAll != null)
                {
                    // The page stepper maximum comes from the dialog layout that makePrintNSView
                    // has just built.
                    PreviewPicInfo previewPicInfo = getPreviewPicInfo(PrintDefine.PREVIEW_TYPE.DIALOG);
                    updatePageInfo(nextPageNo, previewPicInfo.AllPrintPageCount);
                    // Setting the container's bounds to the new view's full size maps that whole
                    // view onto the container frame scaled in resizeViewFromPrinterInfo.
                    ViewPrintAllPage.SetBoundsOrigin(new CGPoint(0,0));
                    ViewPrintAllPage.SetBoundsSize(new CGSize(viewPrintAll.Frame.Width, viewPrintAll.Frame.Height));
                    // Old preview views are removed and disposed, and a garbage collection is
                    // forced before the new view is added.
                    foreach (NSView subview in ViewPrintAllPage.Subviews)
                    {
                        subview.RemoveFromSuperview();
                        subview.Dispose();
                    }
                    // メモリーリーク対応(メモリーの領域確保時)
                    System.GC.Collect();
                    ViewPrintAllPage.AddSubview(viewPrintAll);
                    // Kept for dialogOk so printing can reuse the preview's auto-crop rectangles.
                    m_ViewPrintAll = viewPrintAll;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Clears the loaded flag on every picture in the dialog layout so makePictureImage
        /// reprocesses all of them.
        /// </summary>
        private void setAllReload()
        {
            foreach (PreviewPicInfoEach eaItem in getPreviewPicInfo(PrintDefine.PREVIEW_TYPE.DIALOG).PreviewPicInfoEachList)
            {
                if (true == eaItem.PictureInfoPtr.bImageLoadedFlg)
                {
                    eaItem.PictureInfoPtr.bImageLoadedFlg = false;
                }
            }
        }

        /// <summary>
        /// Clears the loaded flag only for X3F and X3I pictures, whose images depend on the X3F,
        /// colour, black-and-white and SPPA settings.
        /// </summary>
        private void setX3FSettingReload()
        {
            foreach (PreviewPicInfoEach eaItem in getPreviewPicInfo(PrintDefine.PREVIEW_TYPE.DIALOG).PreviewPicInfoEachList)
            {
                if (true == BusinessLogic.isX3F(eaItem.PictureInfoPtr.ctmListViewItem.imageFileInfoItem.imageFileInfo))
                {
                    if (true == eaItem.PictureInfoPtr.bImageLoadedFlg)
                    {
                        eaItem.PictureInfoPtr.bImageLoadedFlg = false;
                    }
                }
                if (true == BusinessLogic.isX3I(eaItem.PictureInfoPtr.ctmListViewItem.imageFileInfoItem.imageFileInfo))
                {
                    if (true == eaItem.PictureInfoPtr.bImageLoadedFlg)
                    {
                        eaItem.PictureInfoPtr.bImageLoadedFlg = false;
                    }
                }
            }
        }

        /// <summary>
        /// Exported under the selector name the AwakeFromNib timer uses, so it can be called both
        /// directly and from that timer.
        /// </summary>
        [Export("previewErrorClose:")]
        void previewErrorClose(NSObject sender)
        {
            // The timer is invalidated and disposed so it cannot fire again after the dialog
            // closes.
            if (m_timeErrorClose != null)
            {
                m_timeErrorClose.Invalidate();
                m_timeErrorClose.Dispose();
                m_timeErrorClose = null;
            }
            // Closes through dialogCancel, which also releases the native edit resources.
            dialogCancel(sender, null);
        }
         ///<summary>
         ///印刷パラメータを取得
         ///</summary>
         ///<param name="nextPageNo">対象ページ番号</param> 
        private PrintDialogParam getPrintDialogParam(int nextPageNo)
        {
            // Snapshot of the controls: size index, auto-rotate, auto-crop, copies, information
            // and header/footer options, plus the page number.
            int printSizeInfoIndex = (int)this.DropDownListSizeList.SelectedIndex;//印刷写真サイズタイプ
            bool bAutoReturn = this.CheckBoxAutoReturn.IntValue != 0;//その場印刷
            bool bAutoClop = this.CheckBoxAutoClop.IntValue != 0;//自動トリミング

            bool bSamePrint = this.CheckBoxSamePrint.IntValue != 0;//複数印刷
            // The copy count is SelectedIndex + 1, so index 0 means one copy.
            int samePrintCount = (int)this.DropDownListSamePrint.SelectedIndex + 1;//(数値を出力している)
            
            bool bInfoPrint = this.ChechBoxInfoPrint.IntValue != 0;//情報印刷
            PrintDialogInfo printDialogInfo = null;
            // The info and header/footer objects are passed only when their checkbox is on;
            // makePrintNSView rejects a set flag with a null object.
            if (bInfoPrint)
            {
                printDialogInfo = _printDialogInfo;
            }

            bool bHeaderFooterPrint = this.CheckBoxHeadFootPrint.IntValue != 0;//ヘッダフット
            PrintDialogHeadFoot printDialogHeadFoot = null;
            if (bHeaderFooterPrint)
            {
                printDialogHeadFoot = _printDialogHeadFoot;
            }
		
            int nowPageNo = nextPageNo;
            // The shared _printDialogInfo and _printDialogHeadFoot objects are passed, so later
            // edits to them are seen by this parameter set.
            return new PrintDialogParam(
                printSizeInfoIndex, bAutoReturn, bAutoClop, bSamePrint, samePrintCount, bInfoPrint, printDialogInfo, bHeaderFooterPrint, printDialogHeadFoot, nowPageNo);
        }
        
        ///<summary>
        ///印刷パラメータを取得
        ///</summary>
        ///<param name="nextPageNo">対象ページ番号</param> 
        ///<param name="_previewType">プレビュータイプ</param> 
        private CtmNSViewPrintAll makePrintNSView(PrintDialogParam _printDialogParam, 
            PrintDefine.PREVIEW_TYPE _previewType, 
            int nextPageNo, 
            bool bImageRequestFlg,
            CtmNSViewPrintAll dialogViewPrintAll = null)
        {
            // Validates the parameter set; a missing set, or an enabled info or header/footer
            // option without its settings object, throws.
            if (_printDialogParam == null)
            {
                throw new InvalidProgramException("[PrintDialogController:makePrintNSView] invalid parameter");
            }
            if (_printDialogParam.bInfoPrint && _printDialogParam.PrintDialogInfo == null)
            {
                throw new InvalidProgramException("[PrintDialogController:makePrintNSView] invalid parameter(info)");
            }
            if (_printDialogParam.bHeaderFooterPrint && _printDialogParam.PrintDialogHeadFoot == null)
            {
                throw new InvalidProgramException("[PrintDialogController:makePrintNSView] invalid parameter(headhood)");
            }

            //印刷可能ページ数等を含んだPreviewPicInfoを取得
            this.initPreviewPicInfo(_previewType, nextPageNo);

            // Reads back the layout just stored by initPreviewPicInfo for this preview type.
            PreviewPicInfo previewPicInfo = getPreviewPicInfo(_previewType);

            //印刷可能ページ数取得
            int canPrintPages = previewPicInfo.CurrentPreviewAllPageCount;
            // The container is one printable page wide and canPrintPages pages high: a page height
            // of 700 with 3 pages gives 2100.
            CGRect onePageBounds = this._printManagerMac.OnePagePrintCurrentBounds;
            //印刷画像の配置を決めるためのView本体
            CGRect boundsRect = new CGRect(0, 0, onePageBounds.Width, onePageBounds.Height * canPrintPages);
            // Frame and bounds share the same size, so the container draws at 1:1 in its own
            // coordinates.
            CGRect frameRect = new CGRect(0, 0, onePageBounds.Width, onePageBounds.Height * canPrintPages);
            
            CtmNSViewPrintAllController ctlNSViewPrintAll = new CtmNSViewPrintAllController();
            CtmNSViewPrintAll viewPrintAll = ctlNSViewPrintAll.View;
            viewPrintAll.SetFrameOrigin(new CGPoint(frameRect.X, frameRect.Y));
            viewPrintAll.SetFrameSize(new CGSize(frameRect.Width, frameRect.Height));
            viewPrintAll.SetBoundsOrigin(new CGPoint(boundsRect.X, boundsRect.Y));
            viewPrintAll.SetBoundsSize(new CGSize(boundsRect.Width, boundsRect.Height));
            // The page count and page height are stored on the view to drive page splitting when
            // it is drawn.
            viewPrintAll.AllPageCount = canPrintPages;
            viewPrintAll.PrintOnePageHeight = (float)onePageBounds.Height;
			// Orientation comes from the current paper setting so the view draws in the same
			// direction as the printer page.
			viewPrintAll.PrintOrientation = _printManagerMac.PrinterPaperOrientation;
            //ヘッダフットの描画を行なう
            if (_printDialogParam.bHeaderFooterPrint
                    && !String.IsNullOrEmpty(_printDialogParam.PrintDialogHeadFoot.Message))
            {   
                // Header and footer are set up only when the option is on and the message is
                // non-empty.
                viewPrintAll.InitalizePrintHeaderFooter(
                    _printDialogParam.PrintDialogHeadFoot,
                    _printManagerMac.PrintDialogHeadFootOutSize,
                    _printManagerMac.OnePagePrintCurrentBounds,
                    _printManagerMac.OnePagePrintAllImageBounds);
            }

            //各写真プレビュー生成
            if (!makeEachView(viewPrintAll, 
                              previewPicInfo, 
                              _previewType,
                              bImageRequestFlg,
                              dialogViewPrintAll))
            {
                // A failed picture build returns null, which callers treat as a failed preview or
                // print.
                return null;
            }

            return viewPrintAll;
        }

        /// <summary>
        /// First adds one placed, sized CtmNSViewPrintEach per layout entry, then has
        /// makePictureImage fetch the images, then hands each view its NSImage.
        /// </summary>
        private bool makeEachView(CtmNSViewPrintAll printAllView, PreviewPicInfo previewPicInfo, PrintDefine.PREVIEW_TYPE _previewType, bool bImageRequestFlg, CtmNSViewPrintAll dialogViewPrintAll = null)
        {
            //印刷サイズ情報取得
            PrintSizeInfo printSizeInfo = _printManagerMac.GetCurrentPrintSizeInfo(_printDialogParam.PrintSizeInfoIndex);
            // allImageCnt is the number of layout entries, which is also used to place pages in
            // the NOFIT case.
            int allImageCnt = previewPicInfo.PreviewPicInfoEachList.Count;
            int picCnt = 0;

            //ここから各画像のView生成
            //１ページ単位なので、最後のページを除けば「印刷サイズ情報」印刷枚数分通ります
            foreach (PreviewPicInfoEach eaItem in previewPicInfo.PreviewPicInfoEachList)
            {
                // Entries that are copies of one picture share the same PictureInfo.
                PictureInfo pictureInfo = eaItem.PictureInfoPtr;
                picCnt++;
                //areaRect生成用
                int printX = 0;
                int printY = 0;
                CtmNSViewPrintEachController ctlNSViewPrintEach = new CtmNSViewPrintEachController();
                CtmNSViewPrintEach viewOfPrint = ctlNSViewPrintEach.View;
                // For printing, the nth CtmNSViewPrintEach of the preview view passes its
                // auto-crop rectangle to the nth new view; other subview types are skipped in the
                // count.
                if (null != dialogViewPrintAll)
                {
                    int swIndex = 0;
                    for (int viewIndex = 0; viewIndex < dialogViewPrintAll.Subviews.Length; viewIndex++)
                    {
                        if (typeof(CtmNSViewPrintEach) == dialogViewPrintAll.Subviews[viewIndex].GetType())
                        {
                            swIndex++;
                            if (picCnt == swIndex)
                            {
                                viewOfPrint.AutoCropedRectEach = ((CtmNSViewPrintEach)dialogViewPrintAll.Subviews[viewIndex]).AutoCropedRectEach;
                                break;
                            }
                        }
                    }
                }
                CGRect outBounds;
                // NOFIT prints each picture alone on its own page, using the full image bounds of
                // a page.
                if (PrintDefine.FIT_PAPER_SIZE.NOFIT .Equals( printSizeInfo.FitPaperSize))
                {
                    CGRect onePageBounds = _printManagerMac.OnePagePrintCurrentBounds;
                    outBounds = _printManagerMac.OnePagePrintAllImageBounds;
                    // The first picture gets the largest offset: with 3 pictures and a page height
                    // of 700, picture 1 moves by 1400 and picture 3 by 0.
                    outBounds.Y += (allImageCnt - picCnt) * onePageBounds.Height;
                    // A per-view size info is built with the picture area's height and width in
                    // place of the size entry's values, and the view is placed at row 1, column 1.
                    PrintSizeInfo prSizeInfo = new PrintSizeInfo(printSizeInfo.HeightCount, 
                                                printSizeInfo.WidthCount, 
                                                printSizeInfo.Total, 
                                                (float)outBounds.Height, 
                                                (float)outBounds.Width, 
                                                printSizeInfo.FontSize, 
                                                printSizeInfo.FitPaperSize);
                    viewOfPrint.OwnRowY = 1;
                    viewOfPrint.OwnColumnX = 1;
                    viewOfPrint.OwnPrintSizeInfo = prSizeInfo;
                }
                else 
                {
                    // Grid sizes get their cell bounds and the row and column of picture picCnt
                    // from the manager.
                    outBounds = _printManagerMac.GetEachBoundsRect(picCnt, 
                                                allImageCnt, 
                                                _printDialogParam.PrintSizeInfoIndex,
                                                ref printX,
                                                ref printY);
                    viewOfPrint.OwnRowY = printY;
                    viewOfPrint.OwnColumnX = printX;
                    viewOfPrint.OwnPrintSizeInfo = printSizeInfo;
                }
                
                CGRect areaRect = new CGRect(outBounds.X, outBounds.Y, outBounds.Width, outBounds.Height);
                //ちょっと説明が必要かも
                //プレビューでは受け取ったエリアに画像を描くが、印刷ではCtmNSViewPrintAllDrawAreaですべての画像を描くため
                //ちょっと下にZ軸をずらしてから描くように調整している。
                viewOfPrint.SetFrameOrigin(new CGPoint(areaRect.X, areaRect.Y));
                // The view's bounds keep its own origin at 0,0, so drawing inside it uses local
                // coordinates.
                viewOfPrint.SetFrameSize(new CGSize(areaRect.Width, areaRect.Height));
                viewOfPrint.SetBoundsOrigin(new CGPoint(0, 0));
                viewOfPrint.SetBoundsSize(new CGSize(outBounds.Width, outBounds.Height));
                // InitializeDrawInfo sets the image area and the auto-rotate state read just
                // below.
                viewOfPrint.InitializeDrawInfo(this._printDialogParam, pictureInfo, 
                    this._printDialogParam.bAutoReturn, this._printDialogParam.bAutoClop);
                //エリアに入り切るか
                CGSize newSize = new CGSize((int)viewOfPrint.ImageAreaRect.Width, (int)viewOfPrint.ImageAreaRect.Height);
                int maxLengthOfArea = (int)Math.Max(newSize.Width, newSize.Height);
                int maxLengthOfOriginal = (int)Math.Max(eaItem.PictureInfoPtr.ImageSize.Width, eaItem.PictureInfoPtr.ImageSize.Height);
                int minLengthOfOriginal = (int)Math.Min(eaItem.PictureInfoPtr.ImageSize.Width, eaItem.PictureInfoPtr.ImageSize.Height);
                // Pictures are never enlarged beyond their original size: an area of 1200 x 800
                // for a 1000 x 600 original becomes 1000 x 600, and an 800 x 1200 area becomes 600
                // x 1000.
                if (maxLengthOfArea > maxLengthOfOriginal)
                {
                    if (newSize.Width > newSize.Height)
                    {
                        newSize = new CGSize(maxLengthOfOriginal, minLengthOfOriginal);
                    }
                    else
                    {
                        newSize = new CGSize(minLengthOfOriginal, maxLengthOfOriginal);
                    }
                }
                //回転するかどうか
                this.changeWidthHeight(
                    pictureInfo.bImageRotate, 
                    viewOfPrint.bOwnAutoReturn,
                    ref newSize);
                // The size is stored on the entry so makePictureImage can request images at that
                // size.
                eaItem.newImageSize = newSize;

                //一枚辺りのサイズに調整した描画エリアを追加
                printAllView.AddSubview(viewOfPrint);
            }
            //各画像のNSImage生成
            if (!this.makePictureImage(_previewType, previewPicInfo, bImageRequestFlg))
            {
                // A failed image fetch leaves the views without images and makes the whole build
                // fail.
                return false;
            }

            //各画像のNSImage生成
            int imageRefCnt = 0;
            // image holds the current NSImage and preOrgPicNo the picture it was made from, so
            // consecutive copies of one picture share one conversion.
            NSImage image = null;
            int preOrgPicNo = -1;
            // Views are matched to layout entries by position among the CtmNSViewPrintEach
            // subviews, so both lists must stay in the order the views were added.
            List<NSView> viewList = 
                printAllView.Subviews.Where(ex => ex.GetType().Name == "CtmNSViewPrintEach").ToList();
            // Second pass: each view receives the NSImage of its picture at the size computed in
            // the first pass.
            foreach (PreviewPicInfoEach eaItem in previewPicInfo.PreviewPicInfoEachList)
            {
                //Each画像に対する描画エリアの取得
                CtmNSViewPrintEach ctmNSViewPrintEach = (CtmNSViewPrintEach)viewList[imageRefCnt];
                PictureInfo pictureInfo = eaItem.PictureInfoPtr;
                // With auto-rotate the stored image is turned 270 degrees before conversion and
                // turned back 90 degrees afterwards, so it returns to its original orientation.
                if ((ctmNSViewPrintEach.bOwnAutoReturn) && (null != pictureInfo.Image))
                {
                    pictureInfo.Image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                }
                // The same flags drive both swaps, so this second call undoes the first one and
                // SetNSImage receives the size as it was before the first swap.
                CGSize newSize = eaItem.newImageSize;
                //回転するかどうか
                this.changeWidthHeight(
                    pictureInfo.bImageRotate, 
                    ctmNSViewPrintEach.bOwnAutoReturn, 
                    ref newSize);
                eaItem.newImageSize = newSize;
                // A new NSImage is made only when the picture number changes; three copies of one
                // picture in a row use one conversion.
                if (preOrgPicNo != eaItem.OrgPicNo)
                {
                    image = null;
                    if (null != pictureInfo.Image)
                    {
                        if (image != null)
                        {
                            image.Dispose();
                            image = null;
                        }
                        // The file info is passed along with the image to ToNSImage.
                        image = pictureInfo.Image.ToNSImage(eaItem.PictureInfoPtr.ctmListViewItem.imageFileInfoItem.imageFileInfo);
                    }
                    // Recorded even when no NSImage was made, so later copies of the same picture
                    // also stay blank.
                    preOrgPicNo = eaItem.OrgPicNo;
                }
                // When no NSImage could be made, the area stays blank and the next image moves on
                // to the next area.
                if (image == null)
                {
                    //NSImageが上手く生成できない時は白紙を印刷する
                    if (null == pictureInfo.Image)
                    {
                        // The log tells apart a missing source image from a failed conversion,
                        // with a picture number counting from 1.
                        LanveNorUtility.Log(
                            "[PrintDialog]makeEachView error : (1:src)picInfo.Image is null : picNo=["
                            + (imageRefCnt + 1).ToString() + "]", false);
                    }
                    else
                    {
                        LanveNorUtility.Log(
                            "[PrintDialog]makeEachView error : (2:dst)toNSImage is null : picNo=["
                            + (imageRefCnt + 1).ToString() + "]", false);
                    }
                    // The turn made before conversion is undone here too, since this path skips
                    // the code below.
                    if ((ctmNSViewPrintEach.bOwnAutoReturn) && (null != pictureInfo.Image))
                    {
                        pictureInfo.Image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    }
                    // The counter still moves on so the next entry is paired with the next view.
                    imageRefCnt++;
                    continue;
                }
                // The image is given with its size and the request flag for this build.
                ctmNSViewPrintEach.SetNSImage(image, eaItem.newImageSize, bImageRequestFlg);
                if ((ctmNSViewPrintEach.bOwnAutoReturn) && (null != pictureInfo.Image))
                {
                    pictureInfo.Image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                }
                imageRefCnt++;
            }
            // Disposes the NSImage still held after the loop.
            if (image != null)
            {
                image.Dispose();
                image = null;
            }

            // The dialog window is brought to the front again after the modal progress dialog has
            // closed.
            Window.MakeKeyAndOrderFront(this);
            return true;
        }

        /// <summary>
        /// Swaps width and height when exactly one of the two flags is true: rotate without
        /// auto-rotate, or auto-rotate without rotate; both true or both false leave the size
        /// alone.
        /// </summary>
        private void changeWidthHeight(bool bImageRotate, bool bOwnAutoReturn, ref CGSize newSize)
        {
            //イメージの調整分起動した時に行なう回転要否と
            if (bImageRotate)
            {
                // A picture already marked as rotated keeps its swapped size unless auto-rotate is
                // also on.
                if (!bOwnAutoReturn)
                {
                    PictureInfo.ChangeWidthHeight(ref newSize);
                }
            }
            //印刷オプションから変更
            else
            {
                // An unrotated picture is swapped only when auto-rotate turns it.
                if (bOwnAutoReturn)
                {
                    PictureInfo.ChangeWidthHeight(ref newSize);
                }
            }
        }

        /// <summary>
        /// Gathers pictures that need processing, works out their output sizes, fetches the images
        /// and stores them on matching PictureInfo objects; returns false only when no images came
        /// back.
        /// </summary>
        private bool makePictureImage(
            PrintDefine.PREVIEW_TYPE _previewType,
            PreviewPicInfo previewPicInfo,
            bool bImageRequestFlg)
        {
            // One entry per picture number, so copies of a picture are processed once.
            List<PreviewPicInfoEach> previewPicInfoEachlist = new List<PreviewPicInfoEach>();
            // An entry is processed when reprocessing is forced or its picture has no loaded
            // image, and its file type matches the test below.
            foreach (PreviewPicInfoEach item in previewPicInfo.PreviewPicInfoEachList)
            {
                //PrintDialogView初回時は別処理
                if (bImageRequestFlg || item.PictureInfoPtr.bImageLoadedFlg == false)
                {
                    //Bitmapか「すでに印刷向け加工を終えている」ものは処理をパスする
					if ((item.PictureInfoPtr.ctmListViewItem.imageFileInfoItem.imageFileInfo.FileType != 
					     LanveNor.Manager.FileIOManager.EmFileType.UNKNOWN) ||
					    item.PictureInfoPtr.ctmListViewItem.imageFileInfoItem.imageFileInfo.IsDortanexImage ||
					    (item.PictureInfoPtr.ctmListViewItem.imageFileInfoItem.imageFileInfo.FileType == 
					     LanveNor.Manager.FileIOManager.EmFileType.PROGUIDE_IMAGE_FILE))
                    {
                        // Skips entries whose picture number is already in the list, keeping the
                        // first one.
                        List<PreviewPicInfoEach> findList = previewPicInfoEachlist.Where(ex => item.OrgPicNo == ex.OrgPicNo).ToList();
                        if (null == findList || findList.Count == 0) 
                        {
                            // すでに追加されているキーの画像でない場合だけ追加。
                            previewPicInfoEachlist.Add(item);
                        }
                    }
                }
            }
            // Nothing left to process means every picture is already loaded, which counts as
            // success.
            if (previewPicInfoEachlist.Count() <= 0)
            {
                //すでに読み込まれている場合は読みなおさない
                return true;
            }
            // Items and sizes stay in the same order, so index i of each refers to the same
            // picture.
            List<CtmListViewItem> items = (List<CtmListViewItem>)previewPicInfoEachlist.Select(item => item.PictureInfoPtr.ctmListViewItem).ToList();
            List<CGSize> outputImageSize = (List<CGSize>)previewPicInfoEachlist.Select(item => item.newImageSize).ToList();
            // Cannot be empty here, since the list has at least one entry; the throw guards the
            // invariant.
            if (outputImageSize.Count <= 0)
            {
                throw new InvalidProgramException("[PrintDialogController:makePictureImage] count is 0");
            }

            for (int i = 0; i < items.Count; i++)
            {
                CGSize sourceSize;
                // Previews request images at the on-screen size as is.
                if (_previewType == PrintDefine.PREVIEW_TYPE.DIALOG)
                {
                    sourceSize = new CGSize(outputImageSize[i].Width, outputImageSize[i].Height);
                }
                else {
                    System.Drawing.Printing.PrintDocument pDoc = new System.Drawing.Printing.PrintDocument();
                    // Print images are scaled from screen dpi to 300 dpi with integer division:
                    // 600 x 400 at 72 dpi becomes 2500 x 1666.
                    int targetResolution = 300;
                    int widthResolution = targetResolution;
                    int heightResolution = targetResolution;
                    int printWidth = ((int)outputImageSize[i].Width * widthResolution) / _printManagerMac.ResolutionDpi;
                    int printHeight = ((int)outputImageSize[i].Height * heightResolution) / _printManagerMac.ResolutionDpi;
                    outputImageSize[i] = new CGSize(printWidth, printHeight);
                    sourceSize = new CGSize((int)outputImageSize[i].Width, (int)outputImageSize[i].Height);
                }
                //Mirror込みで考えると縦横入れ替わる場合がある。
                CGSize tsSize = BusinessLogic.GetImageSizeRotate(sourceSize, items[i].imageFileInfoItem.imageFileInfo);
                // When the file's orientation swaps the sides, the requested size is swapped too,
                // in whole pixels.
                if (sourceSize.Width != tsSize.Width || sourceSize.Height != tsSize.Height)
                {
		    outputImageSize[i]         
			    = new CGSize(
                    (int)tsSize.Width,
                    (int)tsSize.Height);
                }
            }

            // getImage runs the modal progress dialog and returns images in item order, or null
            // when it did not end with OK.
            List<Image> newImageList = getImage(items, outputImageSize, _previewType);
            // A null or empty result fails the whole build.
            if (newImageList == null || newImageList.Count == 0)
            {
                return false;
            }
			//１枚でもnullがあったらメッセージ出す
			bool isImageNull = false;
			// Any null image leads to one error message; the pictures that did load are still
			// used.
			foreach(Image eaImage in newImageList)
			{
				if(null == eaImage)
				{
					isImageNull = true;
				}
			}
			if(isImageNull)
			{
                MessageBoxDialogOK dialog = new MessageBoxDialogOK(
                    "E_STR_MSGDLG_ERROR", E_ErrMsgID.IDS_PRINT_CANNOT_MAKE_IMAGE.ToString(), null, true);
                dialog.RunModal(); 
                dialog.Dispose();
			}
	
            // Each new image goes to the first PictureInfo whose file name matches the item; that
            // picture's old image is disposed first.
            for (int i = 0; i < items.Count; i++)
            {
                CtmListViewItem item = items[i];
                foreach (PictureInfo eaItem in _printManagerMac.OrgPictureInfoList)
                {
                    if (eaItem.OrgFileName == item.FileName)
                    {
                        // The loaded flag is cleared first and set again only when the new image
                        // is not null, so a failed picture is retried on the next build.
                        eaItem.bImageLoadedFlg = false;
                        if (eaItem.Image != null)
                        {
                            eaItem.Image.Dispose();
                            eaItem.Image = null;
                        }
                        eaItem.Image = newImageList[i];
                        if (newImageList[i] == null)
                        {
                            break;
                        }
                        eaItem.bImageLoadedFlg = true;
                        break;
                    }
                }
            }

            // Only the list is cleared; the images now belong to the PictureInfo objects.
            newImageList.Clear();
            newImageList = null;
            return true;
        }

        /// <summary>
        /// Maps the X3F settings to a filter mode, runs the progress dialog that makes the images,
        /// takes over any native edit handles it returns and gives back the images.
        /// </summary>
        private List<Image> getImage(List<CtmListViewItem> items, List<CGSize> outputImageSize, PrintDefine.PREVIEW_TYPE previewType)
        {
            // An empty item list throws, since makePictureImage only calls this with at least one
            // item.
            if (items.Count <= 0)
            {
                throw new InvalidProgramException("[PrintDialogController:getImage] count is 0");
            }
            //X3F調整設定取得
            EmFilterMode mode = EmFilterMode.MODE_NO_REC;
            
            // Rows 0, 1 and 2 give MODE_X3F, MODE_AUTO and MODE_LEVEL_ADJ; any other row, such as
            // -1 with nothing selected, keeps MODE_NO_REC.
            switch ((int)matrixX3fAdj.SelectedRow)
            {
                case 0:
                    {
                        mode = EmFilterMode.MODE_X3F;
                    }
                    break;
                case 1:
                    {
                        mode = EmFilterMode.MODE_AUTO;
                    }
                    break;
                case 2:
                    {
                        mode = EmFilterMode.MODE_LEVEL_ADJ;
                    }
                    break;
            }
            // In review mode the filter mode of the active review window replaces the matrix
            // choice when such a window exists.
            if (m_targetParams != null)
            {
                ReviewWindowController controller = (NSApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();
                if (controller != null)
                {
                    mode = controller.FilterMode;
                }
            }
            List<Image> printImages = null;
            // The dialog receives items, sizes, filter mode, colour and black-and-white names,
            // SPPA group and review parameters; names come from the lists' StringValue.
            ProgressStatusDialogPrintController progressStatusDialog =
                new ProgressStatusDialogPrintController(items,
                outputImageSize,
                mode,
                this.lstColor.StringValue,
                this.lstBw.StringValue,
                this.getSelectGroup(m_sppaSelectorController.SelectedIndex),
                this.m_targetParams,
                previewType);
            // Current native handles are passed in so an existing edit session can be reused.
            progressStatusDialog.inputimage = inputimage;
            progressStatusDialog.caminfo = caminfo;
            progressStatusDialog.lensinfo = lensinfo;
            progressStatusDialog.uniqueID = uniqueID;
            NSWindow window = progressStatusDialog.Window;
            // Finish is wired to HandleFinishGetImage, which ends the modal session; only an OK
            // return code takes the images.
            progressStatusDialog.Finish += this.HandleFinishGetImage;

            if ((int)NSApplication.SharedApplication.RunModalForWindow(window) == (int)CtmDialogController.RETURN_CODE.OK)
            {
                // Returned native handles replace the stored ones; isX3IEdit is set only when none
                // was held before.
                if (progressStatusDialog.inputimage != IntPtr.Zero)
                {
                    if (inputimage == IntPtr.Zero)
                    {
                        isX3IEdit = true;
                    }
                    inputimage = progressStatusDialog.inputimage;
                    caminfo = progressStatusDialog.caminfo;
                    lensinfo = progressStatusDialog.lensinfo;
                    uniqueID = progressStatusDialog.uniqueID; 
                }
                printImages = progressStatusDialog.PrintImages;
            }
            else
            {
                // Any result other than OK yields null, which makePictureImage treats as failure.
                printImages = null; //バックグラウンドでFinished扱いされるので、取得中は落とされるようにした。
            }
            // The handler is removed before the dialog is disposed.
            progressStatusDialog.Finish -= this.HandleFinishGetImage;
            progressStatusDialog.Dispose();
            progressStatusDialog = null;
            return printImages;
        }

        /// <summary>
        /// Maps the SPPA selector index to a select group: 1, 2 and 3 give CATALOG_QX, CATALOG_X
        /// and FIRMWARE; 0, any other index, or a disabled selector gives AUTO.
        /// </summary>
        private E_SPPA_SELECT_GROUP getSelectGroup(int sppaCtlSelectIndex)
        {
            E_SPPA_SELECT_GROUP selectGroup = E_SPPA_SELECT_GROUP.SPPA_SELECT_GROUP_AUTO;
            if (m_sppaSelectorController.Enabled)
            {
                switch (sppaCtlSelectIndex)
                {
                    case 0:
                    {
                        selectGroup = E_SPPA_SELECT_GROUP.SPPA_SELECT_GROUP_AUTO;
                        break;
                    }
                    case 1:
                    {
                        selectGroup = E_SPPA_SELECT_GROUP.SPPA_SELECT_GROUP_CATALOG_QX;
                        break;
                    }
                    case 2:
                    {
                        selectGroup = E_SPPA_SELECT_GROUP.SPPA_SELECT_GROUP_CATALOG_X;
                        break;
                    }
                    case 3:
                    {
                        selectGroup = E_SPPA_SELECT_GROUP.SPPA_SELECT_GROUP_FIRMWARE;
                        break;
                    }
                    default:
                    {
                        selectGroup = E_SPPA_SELECT_GROUP.SPPA_SELECT_GROUP_AUTO;
                        break;
                    }
                }
            }
            return selectGroup;
        }

        /// <summary>
        /// Ends the modal loop started in getImage when the progress dialog reports it has
        /// finished.
        /// </summary>
        private void HandleFinishGetImage(object sender, EventArgs e)
        {
            NSApplication.SharedApplication.AbortModal();
        }

        #region 印刷パラメータ設定

        /// <summary>
        /// 印刷パラメータさいごの状態をファイルから読み込んで適用.
        /// </summary>
        private void loadPrintParameter(ref string lstSizeSelectName)
        {
            // Only the size name is returned; initalizePreviewViewAll matches it against the
            // rebuilt list.
            lstSizeSelectName = CommonPreference.sPrintSettingPrintSiz;
            // 自動回転
            bool bOption = CommonPreference.bPrintSettingAutoRotate;
            // Each saved boolean becomes an On or Off checkbox state, and the dependent list or
            // button is enabled to match.
            CheckBoxAutoReturn.State = bOption ? NSCellStateValue.On : NSCellStateValue.Off;
            // 自動トリミング
            bOption = CommonPreference.bPrintSettingAutoCrop;
            CheckBoxAutoClop.State = bOption ? NSCellStateValue.On : NSCellStateValue.Off;
            // 複数印刷
            bOption = CommonPreference.bPrintSettingPictCopy;
            CheckBoxSamePrint.State = bOption ? NSCellStateValue.On : NSCellStateValue.Off;
            int printPictCopyNumber = CommonPreference.iPrintSettingPictCopyNumber;
            // A stored count outside 1..10 becomes 1: both 0 and 12 select index 0.
            if (printPictCopyNumber < (int)SAME_PRINT.MIN || printPictCopyNumber > (int)SAME_PRINT.MAX)
            {
                printPictCopyNumber = (int)SAME_PRINT.MIN;
            }
            DropDownListSamePrint.SelectItem(printPictCopyNumber - 1);
            DropDownListSamePrint.Enabled = (CheckBoxSamePrint.State == NSCellStateValue.On);
            //情報印刷
            bOption = CommonPreference.bPrintSettingInfo;
            ChechBoxInfoPrint.State = bOption ? NSCellStateValue.On : NSCellStateValue.Off;
            BtnInfoPrintDlg.Enabled = (ChechBoxInfoPrint.State == NSCellStateValue.On);
            //ヘッダフット印刷
            bOption = CommonPreference.bPrintSettingHeader;
            CheckBoxHeadFootPrint.State = bOption ? NSCellStateValue.On : NSCellStateValue.Off;
            BtnHeadFootPrint.Enabled = (CheckBoxHeadFootPrint.State == NSCellStateValue.On);
            /***** X3F設定 *****/
            X3FSetting x3fSetting = (X3FSetting)CommonPreference.iPrintSettingX3FSetting;
            // The saved X3F setting is used directly as the matrix row.
            matrixX3fAdj.SelectCell((int)x3fSetting, 0);
            // The SPPA index comes from the XML preference file under kSppaSelectGroup.
            int iSelectGroup = LanveNor.Manager.PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue(kSppaSelectGroup);
			m_sppaSelectorController.SelectedIndex = iSelectGroup;

            string x3fName = CommonPreference.sPrintSettingX3FSettingName;
            // Saved setting names are matched against the lists; an unknown name selects index 0,
            // the "original" entry.
            loadDropDownIndex(lstColor, x3fName);
            x3fName = CommonPreference.sPrintSettingX3FSettingBWName;
            loadDropDownIndex(lstBw, x3fName);
        }

        /// <summary>
        /// 情報印刷の基本設定値を取り込み
        /// </summary>
        private void loadInfoPrintParameter(ref PrintDialogInfo paramPrintDialogInfo)
        {
            // ユーザー設定ファイルから取得
            // 基本情報
            bool bBaseInfo = CommonPreference.bInfoPrintSettingBasic;
            // Check states and position are always taken from preferences.
            paramPrintDialogInfo.bBaseInfo = bBaseInfo;
            // 撮影情報
            bool bPhotoInfo = CommonPreference.bInfoPrintSettingCapture;
            paramPrintDialogInfo.bPhotoInfo = bPhotoInfo;
            // 印字位置
            int intPrintPositionInfo = CommonPreference.iInfoPrintSettingPos;
            paramPrintDialogInfo.PrintPositionInfo = (PrintDefine.InfoPrintingPosition)intPrintPositionInfo;
            string strColor = CommonPreference.sInfoPrintSettingColor; 
            string strFont = CommonPreference.sInfoPrintSettingFont;
            // The font is parsed only when a colour or font string was saved; otherwise the
            // current font and attributes stay.
            if (!String.IsNullOrEmpty(strColor) || !String.IsNullOrEmpty(strFont))
            {
                NSColor attributeColor = NSColor.Black;
                bool attrIsBold = false;
                bool attrIsItaric = false;
                int attrStrokeOut = 0;
                int attrUnderLinePtn = 0;
                // Colour, bold, italic, strike-out and underline come back through ref parameters,
                // with black and no style as defaults.
                paramPrintDialogInfo.CharFont = PrintFontInfo.getFontParameter(strFont, strColor, ref attributeColor, ref attrIsBold, ref attrIsItaric, ref attrStrokeOut, ref attrUnderLinePtn);
                paramPrintDialogInfo.AttributeColor = attributeColor;
                paramPrintDialogInfo.AttrIsBold = attrIsBold;
                paramPrintDialogInfo.AttrIsItaric = attrIsItaric;
                paramPrintDialogInfo.AttrStrokeOut = attrStrokeOut;
                paramPrintDialogInfo.AttrUnderLinePtn = attrUnderLinePtn;
            }
        }

        /// <summary>
        /// Header / Footer印刷の基本設定値を取り込み
        /// </summary>
        private void loadHeadFoodPrintParameter(ref PrintDialogHeadFoot paramPrintDialogHeadFoot)
        {
            // ユーザー設定ファイルから取得
            // 文字
            string strAddStr = CommonPreference.sHeadFootPrintSettingText;
            // Header/footer text and position are always taken from preferences.
            paramPrintDialogHeadFoot.Message = strAddStr;
            // 印字位置
            int intPrintPositionInfo = CommonPreference.iHeadFootPrintSettingPos;
            paramPrintDialogHeadFoot.PrintPositionHeadFoot = (PrintDefine.HeaderFooterPosition)intPrintPositionInfo;
            string strColor = CommonPreference.sHeadFootPrintSettingColor; 
            string strFont = CommonPreference.sHeadFootPrintSettingFont;
            // Font and attributes are parsed only when a colour or font string exists, as for the
            // information settings.
            if (!String.IsNullOrEmpty(strColor) || !String.IsNullOrEmpty(strFont))
            {
                NSColor attributeColor = NSColor.Black;
                bool attrIsBold = false;
                bool attrIsItaric = false;
                int attrStrokeOut = 0;
                int attrUnderLinePtn = 0;
                paramPrintDialogHeadFoot.CharFont = PrintFontInfo.getFontParameter(strFont, strColor, ref attributeColor, ref attrIsBold, ref attrIsItaric, ref attrStrokeOut, ref attrUnderLinePtn);
                paramPrintDialogHeadFoot.AttributeColor = attributeColor;
                paramPrintDialogHeadFoot.AttrIsBold = attrIsBold;
                paramPrintDialogHeadFoot.AttrIsItaric = attrIsItaric;
                paramPrintDialogHeadFoot.AttrStrokeOut = attrStrokeOut;
                paramPrintDialogHeadFoot.AttrUnderLinePtn = attrUnderLinePtn;
            }
        }

        /// <summary>
        /// ドロップダウンリストのインデックスを設定
        /// </summary>
        private void loadDropDownIndex(CtmDropDownlist ctmDropDownlist, string selectStr)
        {
            // The list must already have rows; an empty list throws.
            if (ctmDropDownlist.Count <= 0)
            {
                throw new InvalidProgramException("[PrintDialogController:setDropDownIndex] not data set");
            }
            // Looks the name up through the list's NameListDataSource, so the list must use that
            // data source type.
            int idx = (int)((NameListDataSource)ctmDropDownlist.DataSource).IndexOfItem(ctmDropDownlist, selectStr);
            if (-1 == idx)
            {
                ctmDropDownlist.SelectItem(0);
                return;
            }
            // A found name selects its index; -1 selected index 0 above.
            ctmDropDownlist.SelectItem(idx);
        }

        /// <summary>
        /// カスタムパラメータ設定内容情報を格納
        /// </summary>
        private void savePrintParameter()
        {
            // 印刷サイズ
            CommonPreference.sPrintSettingPrintSiz = this.DropDownListSizeList.StringValue;
            // 自動回転
            CommonPreference.bPrintSettingAutoRotate = this.CheckBoxAutoReturn.State == NSCellStateValue.On;
            // 自動トリミング
            CommonPreference.bPrintSettingAutoCrop = this.CheckBoxAutoClop.State == NSCellStateValue.On;
            // 複数印刷
            CommonPreference.bPrintSettingPictCopy = this.CheckBoxSamePrint.State == NSCellStateValue.On;
            // Stored as the drop-down's integer value; loadPrintParameter expects a count from 1
            // to 10 and selects count - 1.
            CommonPreference.iPrintSettingPictCopyNumber = this.DropDownListSamePrint.IntValue;
            //情報印刷
            CommonPreference.bPrintSettingInfo = this.ChechBoxInfoPrint.State == NSCellStateValue.On;
            //ヘッダーフッター印刷
            CommonPreference.bPrintSettingHeader = this.CheckBoxHeadFootPrint.State == NSCellStateValue.On;

            /***** X3F設定 ******/
            CommonPreference.iPrintSettingX3FSetting = (int)this.matrixX3fAdj.SelectedRow;
            // The setting names are saved as text and matched by name on the next load.
            CommonPreference.sPrintSettingX3FSettingName = this.lstColor.StringValue;
            CommonPreference.sPrintSettingX3FSettingBWName = this.lstBw.StringValue;

            // The SPPA group is saved only while the selector is enabled, so a disabled selector
            // leaves the stored group unchanged.
            if (IsEnableSppaControler())
            {
                int iSppaCtlGroup = this.m_sppaSelectorController.SelectedIndex;
                LanveNor.Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(kSppaSelectGroup, iSppaCtlGroup.ToString(), true);
            }
        }

        /// <summary>
        /// 情報印刷の基本設定値を保存
        /// </summary>
        private void saveInfoPrintParameter(PrintDialogInfo paramPrintDialogInfo)
        {
            // 基本情報
            CommonPreference.bInfoPrintSettingBasic = paramPrintDialogInfo.bBaseInfo;
            // 撮影情報
            CommonPreference.bInfoPrintSettingCapture = paramPrintDialogInfo.bPhotoInfo;
            // 印字位置
            CommonPreference.iInfoPrintSettingPos = (int)paramPrintDialogInfo.PrintPositionInfo;
            // 文字設定
            string color = "";
            // getSaveFontParameter returns the font string and writes the colour string through
            // the ref parameter.
            CommonPreference.sInfoPrintSettingFont = PrintFontInfo.getSaveFontParameter(paramPrintDialogInfo.CharFont, paramPrintDialogInfo.AttributeColor, paramPrintDialogInfo.AttrIsBold, 
                paramPrintDialogInfo.AttrIsItaric, paramPrintDialogInfo.AttrStrokeOut, paramPrintDialogInfo.AttrUnderLinePtn, ref color);
            CommonPreference.sInfoPrintSettingColor = color;
        }

        /// <summary>
        /// Header / footer印刷の基本設定値を保存
        /// </summary>
        private void saveHeadFootParameter(PrintDialogHeadFoot paramPrintDialogHeadFoot)
        {
            // 文字
            CommonPreference.sHeadFootPrintSettingText = paramPrintDialogHeadFoot.Message;
            // 印字位置
            CommonPreference.iHeadFootPrintSettingPos = (int)paramPrintDialogHeadFoot.PrintPositionHeadFoot;
            // Filled by getSaveFontParameter through its ref parameter.
            string strColor = ""; 
            
            // The font and its attributes are packed into one string, while the colour goes into
            // strColor.
            string strFont = PrintFontInfo.getSaveFontParameter(paramPrintDialogHeadFoot.CharFont, paramPrintDialogHeadFoot.AttributeColor, paramPrintDialogHeadFoot.AttrIsBold,
                paramPrintDialogHeadFoot.AttrIsItaric, paramPrintDialogHeadFoot.AttrStrokeOut, paramPrintDialogHeadFoot.AttrUnderLinePtn, ref strColor);
            CommonPreference.sHeadFootPrintSettingColor = strColor;
            CommonPreference.sHeadFootPrintSettingFont = strFont;
        }
        
        #endregion
        #endregion
    }

}
