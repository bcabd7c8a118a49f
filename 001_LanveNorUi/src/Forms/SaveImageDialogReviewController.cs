/*
 * Runs the save dialog for an image under review. AwakeFromNib uses the ImageFileInfo, filter mode
 * and custom name given to the constructor to fill the output, folder/name and adjustment panels,
 * and removes the adjustment panel when the source is neither JPEG nor JHEP. The X3F checkbox, the
 * file version and the file type decide whether the SPPA selector is enabled, and toggling the box
 * checks this again. dialogOk checks the folder and stores preferences before the base class
 * completes the dialog. Callers then read the chosen path, the X3F flag and the SPPA group, and
 * GetIfdSetting writes the adjustment mode tag.
 */
using System;
using System.IO;
using AppKit;
using CoreGraphics;
using Foundation;

using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.FileIOManager;

using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utilities;

using LanveNor.Main.MainProcess;

namespace LanveNor.Ui.Forms
{
    [Register ("SaveImageDialogReviewController")]
    public class SaveImageDialogReviewController : SaveImageDialogBaseController
    {
        #region private member
        /// <summary>
        /// Source image, set by the three-argument constructor after Initialize has cleared it.
        /// AwakeFromNib reads it without a null check, so it needs a value before the nib wakes.
        /// </summary>
        private ImageFileInfo m_fileInfo;
        /// <summary>
        /// Decides the adjustment label text, the starting state of the X3F checkbox, SPPA
        /// availability and the ADJUSTMENT_MODE tag value.
        /// </summary>
        private EmFilterMode m_filterMode;
        /// <summary>
        /// Custom adjustment name, appended after a dash to the adjustment label only when the mode
        /// is neither X3F nor AUTO.
        /// </summary>
        private string m_cstmName;
        /// <summary>
        /// True while HandleBtnOkEnabledTrue is subscribed to MainProcess, so Dispose unsubscribes
        /// only if the handler has not already removed itself.
        /// </summary>
        private bool m_listenBtnOKEvent;
        /// <summary>
        /// Created in InitializePanelAdj to replace the sppaSelector placeholder view; it is owned
        /// here and disposed in Dispose.
        /// </summary>
        private CtmSppaSelectorHController m_sppaSelectorController;
        #endregion

        #region outlets
        [Outlet]
        private CtmButton btnCancel { get; set; }

        [Outlet]
        private CtmButton btnOk { get; set; }

        [Outlet]
        private CtmButton btnSelectFolder { get; set; }

        [Outlet]
        private NSButton chkSaveX3f { get; set; }

        [Outlet]
        private NSTextField lblAdjustmentModeSetting { get; set; }

        [Outlet]
        private NSTextField lblFileNameText { get; set; }

        [Outlet]
        private NSTextField lblIfSourcesizeText { get; set; }

        [Outlet]
        private NSTextField lblJpegQuality { get; set; }

        [Outlet]
        private CtmDropDownlist lstColorSpace { get; set; }

        [Outlet]
        private CtmDropDownlist lstOutputFileType { get; set; }

        [Outlet]
        private CtmDropDownlist lstOutputImageSize { get; set; }

        [Outlet]
        private CtmDialogPanelBase panelAdj { get; set; }

        [Outlet]
        private CtmDialogPanelBase panelFi { get; set; }

        [Outlet]
        private CtmDialogPanelBase panelOp { get; set; }

        [Outlet]
        private NSView sliderJpegQuality { get; set; }

        [Outlet]
        private NSView sppaSelector { get; set; }

        [Outlet]
        private NSTextField txtFileName { get; set; }

        [Outlet]
        private NSTextField txtFolder { get; set; }

        /// <summary>
        /// Disposes each outlet and sets it to null; Dispose calls it only after the chkSaveX3f
        /// handler has been detached.
        /// </summary>
        private void ReleaseDesignerOutlets ()
        {
            if (btnCancel != null) {
                btnCancel.Dispose ();
                btnCancel = null;
            }
            if (btnOk != null) {
                btnOk.Dispose ();
                btnOk = null;
            }
            if (btnSelectFolder != null) {
                btnSelectFolder.Dispose ();
                btnSelectFolder = null;
            }
            if (chkSaveX3f != null) {
                chkSaveX3f.Dispose ();
                chkSaveX3f = null;
            }
            if (lblAdjustmentModeSetting != null) {
                lblAdjustmentModeSetting.Dispose ();
                lblAdjustmentModeSetting = null;
            }
            if (lblFileNameText != null) {
                lblFileNameText.Dispose ();
                lblFileNameText = null;
            }
            if (lblIfSourcesizeText != null) {
                lblIfSourcesizeText.Dispose ();
                lblIfSourcesizeText = null;
            }
            if (lblJpegQuality != null) {
                lblJpegQuality.Dispose ();
                lblJpegQuality = null;
            }
            if (lstColorSpace != null) {
                lstColorSpace.Dispose ();
                lstColorSpace = null;
            }
            if (lstOutputFileType != null) {
                lstOutputFileType.Dispose ();
                lstOutputFileType = null;
            }
            if (lstOutputImageSize != null) {
                lstOutputImageSize.Dispose ();
                lstOutputImageSize = null;
            }
            if (panelAdj != null) {
                panelAdj.Dispose ();
                panelAdj = null;
            }
            if (panelFi != null) {
                panelFi.Dispose ();
                panelFi = null;
            }
            if (panelOp != null) {
                panelOp.Dispose ();
                panelOp = null;
            }
            if (sliderJpegQuality != null) {
                sliderJpegQuality.Dispose ();
                sliderJpegQuality = null;
            }
            if (sppaSelector != null) {
                sppaSelector.Dispose ();
                sppaSelector = null;
            }
            if (txtFileName != null) {
                txtFileName.Dispose ();
                txtFileName = null;
            }
            if (txtFolder != null) {
                txtFolder.Dispose ();
                txtFolder = null;
            }
        }
        #endregion

        #region constructer, dispose, initialize
        public SaveImageDialogReviewController(IntPtr handle) : base(handle)
		{
            Initialize();
        }

		[Export("initWithCoder:")]
        public SaveImageDialogReviewController(NSCoder coder) : base(coder)
		{
            Initialize();
        }

        /// <summary>
        /// Initialize runs first because it resets m_fileInfo to null, so the arguments must be
        /// stored after it.
        /// </summary>
        public SaveImageDialogReviewController(ImageFileInfo fileInfo, EmFilterMode filterMode, string customName) : base("SaveImageDialogReview")
		{
            Initialize ();
            m_fileInfo = fileInfo;
            m_filterMode = filterMode;
            m_cstmName = customName;

        }

		void Initialize ()
		{
            m_fileInfo = null;
        }

		new public SaveImageDialogReview Window
		{
			get { return (SaveImageDialogReview)base.Window; }
		}

        public override void AwakeFromNib()
        {
            base.AwakeFromNib ();

            //以降テキスト・ボタンの設定
            SetupTextButton (btnOk, RETURN_CODE.OK);
            SetupTextButton (btnCancel, RETURN_CODE.CANCEL);

            // The JPEG quality controls get a flag that is true only for JPEG or JHEP sources.
            InitializePanelOP (lstOutputImageSize, lstColorSpace, lstOutputFileType, sliderJpegQuality, lblJpegQuality,
                ((m_fileInfo.FileType == EmFileType.JPEG) || (m_fileInfo.FileType == EmFileType.JHEP)));

            InitializePanelSP (btnSelectFolder, txtFolder, txtFileName);
            InitializePanelAdj ();

            txtFolder.Editable = true;

            // Non-JPEG/JHEP sources get no adjustment settings: the panel gets zero width, the
            // window loses the panel's height, and the size and color space lists are disabled.
            if ((EmFileType.JPEG != m_fileInfo.FileType) && (EmFileType.JHEP != m_fileInfo.FileType))
            {
                CGRect panelAdjFrame = panelAdj.Frame;
                panelAdjFrame.Width = 0;
                panelAdj.Frame = panelAdjFrame;

                //上下縮める
                CGRect windowFrame = Window.Frame;
                // Only the width was changed, so panelAdj.Frame.Height still holds the full panel
                // height.
                windowFrame.Height -= panelAdj.Frame.Height;
                Window.SetFrame (windowFrame, false);

                foreach (NSView surbView in Window.ContentView.Subviews)
                {
                    //高さ変えたのでパネルとボタン以外は下にしておく
                    CtmButton btn = surbView as CtmButton;
                    // Panels and buttons keep their frames, and every other subview has its Y
                    // raised by the removed height. For example, a 120-point panel moves a label
                    // at Y 40 to Y 160.
                    if ((surbView != panelAdj) && (surbView != panelFi) && (btn == null))
                    {
                        CGRect rect = surbView.Frame;
                        rect.Y += panelAdjFrame.Height;
                        surbView.Frame = rect;
                    }
                }
                lstOutputImageSize.Enabled = false;
                lstColorSpace.Enabled = false;
            }
            else
            {
                // The dash survives only in the custom branch, which gives label text, then '-',
                // then the custom name; the X3F and AUTO branches clear it.
                string str = "-";

                StringTxtData strData;
                if (m_filterMode == EmFilterMode.X3F)
                {
                    strData = Utility.GetStringTxt4Control ("E_STR_SAVEDLG_ADJ_X3F");
                    str = "";
                    // In X3F mode the box stays disabled through the preference step below, so
                    // X3fChecked reports false whatever state it shows.
                    chkSaveX3f.Enabled = false;
                }
                else if (m_filterMode == EmFilterMode.AUTO)
                {
                    strData = Utility.GetStringTxt4Control ("E_STR_SAVEDLG_ADJ_AUTO");
                    str = "";
                    chkSaveX3f.Enabled = true;
                    chkSaveX3f.State = NSCellStateValue.On;
                }
                else
                {
                    strData = Utility.GetStringTxt4Control ("E_STR_SAVEDLG_ADJ_CUSTOM");
                    str += m_cstmName;
                    chkSaveX3f.Enabled = true;
                    chkSaveX3f.State = NSCellStateValue.On;
                }
                //自動の場合"ファイル名の続き"を書かないので、必ずしも2つ生成されるわけではない
                if (null != strData) {
                    lblAdjustmentModeSetting.StringValue += strData.Text;
                }
                lblAdjustmentModeSetting.StringValue += str;

                //--------------------------------------------------
                // 以下はv6.5系での画像サイズ追加にともない挿入。
                //--------------------------------------------------
                m_isV4Included = false;
                // A file with version 0x00040000 or above, or a JHEP file, is checked for the
                // RESOLUTION_MODE tag; for JHEP the tag is read from the first entry of
                // x3fDataList.
                if ( 0x00040000 <= m_fileInfo.version || EmFileType.JHEP == m_fileInfo.FileType ) {
                    string resolB;
                    EmReturn rtn;
                    if ( EmFileType.JHEP == m_fileInfo.FileType ) {
                        rtn = ((X3fData)m_fileInfo.x3fDataList[0]).getTagValue( EmTagID.RESOLUTION_MODE, out resolB );
                    } else {
                        rtn = m_fileInfo.getTagValue( EmTagID.RESOLUTION_MODE, out resolB );
                    }
                    // Only a successful read with the exact value "HI" selects the size list that
                    // has the extra entry. A null data source leaves the list as it was.
                    if ( ( EmReturn.EXIT_OK == rtn ) && ( "HI" == resolB ) ) {
                        m_isV4Included = true;
                    }
                }
                
                if ( true == m_isV4Included ) {
                    if ( null != m_sizeDataSourceWithSHI ) {                      
                        lstOutputImageSize.DataSource = m_sizeDataSourceWithSHI;
                        lstOutputImageSize.ReloadData();
                    }
                } else {
                    if ( null != m_sizeDataSource ) {
                        lstOutputImageSize.DataSource = m_sizeDataSource;
                        lstOutputImageSize.ReloadData();
                    }
                }
            }

            // ファイル名
            string src = null;
            // For a duplicate image, FileNameBase supplies both the shown name and the folder
            // instead of FileName.
            if (m_fileInfo.DuplicateImage)
            {
                src = m_fileInfo.FileNameBase;
            }
            else
            {
                src = m_fileInfo.FileName;
            }
            string fileName = Path.GetFileName (src);
            lblFileNameText.StringValue = fileName;

            // 元サイズ
            lblIfSourcesizeText.StringValue = BusinessLogic.GetImageSizeMP (m_fileInfo);

            txtFileName.StringValue = fileName;
            // Runs the output file type handler once, as if the list had changed, after the name
            // field has been filled.
            HandleTypeSelectionChanged (lstOutputFileType, null);

            // 保存先
            int index = src.LastIndexOf ("/");
            txtFolder.StringValue = src.Substring (0, index);

            //前回設定の読み込み
            openPreference ();

            bool is_locked = false;
            NSFileAttributes dictionary = null;
            is_locked = NSUtility.IsFileDirLocked (m_fileInfo.FileName, out dictionary);
            // Only for a non-duplicate, unlocked source is the check restored from the kChkX3F
            // preference ("1" means on), replacing the On state set in the AUTO and custom
            // branches. Otherwise the box is forced off and disabled.
            if (!m_fileInfo.DuplicateImage && !is_locked)
            {
				string resultX3fChecked = PreferenceManager.getSPhotoproXMLFileStringValue(kChkX3F);

				chkSaveX3f.State = (resultX3fChecked == "1")? NSCellStateValue.On : NSCellStateValue.Off;

			}else {
				chkSaveX3f.State = NSCellStateValue.Off;
                chkSaveX3f.Enabled = false;
            }

            //SPPAの情報のロードと表示
            updateEnalbeSppaSelector ();

            //---------------------------------------ネットワークチェック中の対応
            //保存ボタン無効
            if (EReturnStatus.NG == MainProcess.getInstance().getRequestProcessExecute(E_RPEventID.REPID_CHECK_INTERNET_CONNECTION, null))
            {
                btnOk.Enabled = false;
                MainProcess.getInstance().FuncBtnOkEnabledTrue += HandleBtnOkEnabledTrue;
                m_listenBtnOKEvent = true;
            }
            //---------------------------------------

        }
        #endregion

        #region dispose
        /// <summary>
        /// Detaches the handlers and removes the SPPA controller before ReleaseDesignerOutlets
        /// nulls chkSaveX3f, and disposes the window before the base class runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            chkSaveX3f.Activated -= HandleChkChanged;

            if (m_listenBtnOKEvent)
            {
                MainProcess.getInstance().FuncBtnOkEnabledTrue -= HandleBtnOkEnabledTrue;
            }
            if (m_sppaSelectorController != null)
            {
                m_sppaSelectorController.View.RemoveFromSuperview();
                m_sppaSelectorController.Dispose();
                m_sppaSelectorController = null;
            }

            releaseSliderJpegQuality ();

            Window.Dispose();

            ReleaseDesignerOutlets();

            base.Dispose(disposing);
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// 保存ボタンの有効化
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void HandleBtnOkEnabledTrue (object sender, EventArgs e)
        {
            // Unsubscribes itself and clears the flag, so Dispose does not remove it a second
            // time; OK is re-enabled at most once per subscription.
            MainProcess.getInstance().FuncBtnOkEnabledTrue -= HandleBtnOkEnabledTrue;
            m_listenBtnOKEvent = false;
            btnOk.Enabled = true;
        }
        #endregion

        #region initialize
        //SPPA周りの初期化
        private void InitializePanelAdj ()
        {
            // Puts a CtmSppaSelectorHController view with the same frame into the same superview,
            // then disposes the placeholder. A missing placeholder leaves m_sppaSelectorController
            // null.
            if (sppaSelector != null)
            {
                CGRect elmRect = sppaSelector.Frame;
                m_sppaSelectorController = new CtmSppaSelectorHController ();
                m_sppaSelectorController.View.Frame = elmRect;
                sppaSelector.Superview.AddSubview (m_sppaSelectorController.View);
                sppaSelector.Dispose();
                sppaSelector = null;
            }
            // Subscribed here and removed in Dispose; each toggle of the box recomputes SPPA
            // availability.
            chkSaveX3f.Activated += HandleChkChanged;
        }
        #endregion

        /// <summary>
        /// Chks the saved x3f button.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        void HandleChkChanged (object sender, EventArgs e)
        {
            updateEnalbeSppaSelector();
        }

        /// <summary>
        /// SppaSelectorの表示とデータの有効化
        /// </summary>
        private void updateEnalbeSppaSelector ()
        {
            //x3f以外の調整で、x3f保存のチェックが外されている場合はsppaはfalse
            bool isSPPAAvailable = !((m_filterMode != EmFilterMode.X3F)
                && chkSaveX3f.Enabled && (chkSaveX3f.State == NSCellStateValue.Off));
            // Even after the checkbox test, SPPA also needs version 0x00040000 or above, or a JHEP
            // source. For example, AUTO mode with the box on and a version 0x00030000 JPEG gives
            // false, while X3F mode with a JHEP source gives true whatever the box shows.
            if (isSPPAAvailable)
            {
                isSPPAAvailable = false;
                if ((0x00040000 <= m_fileInfo.version) || (EmFileType.JHEP == m_fileInfo.FileType))
                {
                    isSPPAAvailable = true;
                }
            }
            m_sppaSelectorController.Enabled = isSPPAAvailable;
        }

        public override void dialogOk(object sender, EventArgs e)
        {
            //保存先フォルダが存在しない場合
            if (!Directory.Exists(txtFolder.StringValue))
            {
                // A missing folder shows an error and returns without closing the dialog, so the
                // user can correct the path.
                MessageBoxDialogOK dialog = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", "E_STR_RENAMEDLG_MSG_ALERT");
                dialog.RunModal();
                dialog.Dispose();
                return;
            }

            closePreference();	//アラートを通過したのでプリファレンスへの記憶を
															//ここで記述することによって、ダイアログではなく、
															//メインの処理に突入していると思われる。
			if (chkSaveX3f.Enabled)
			{
				PreferenceManager.setSPhotoproXMLFileValue(kChkX3F, (chkSaveX3f.State == NSCellStateValue.On) ? "1" : "0", true);
			}

			base.dialogOk (sender, e);
        }

		//プロパティ
		public String FileNameWithoutExtension
		{
   			get
   			{
				// Cuts at the last '.': IMG_1.X3F gives IMG_1 and a.b.jpg gives a.b, while a name
				// without a dot comes back unchanged.
				string src = txtFileName.StringValue;
				int index = src.LastIndexOf('.');
				if (index >= 0)
				{
		    		src = src.Substring(0, index);
				}

		    	return src;
			}
		}

		public String SaveFilePathName
		{
   			get
   			{
				// Built from both fields as they read at call time; the name is used as typed,
				// extension included.
				return Path.Combine (txtFolder.StringValue, txtFileName.StringValue);
			}
		}

		public bool X3fChecked
		{
			get
			{
				// False whenever the box is disabled, even if its state shows on.
				return ((chkSaveX3f.Enabled) && (chkSaveX3f.State == NSCellStateValue.On));
			}
		}

		public E_SPPA_SELECT_GROUP eSppaSection
		{
			// Casts the selector index straight to the enum, so the selector's item order must
			// match the E_SPPA_SELECT_GROUP values.
			get { return (E_SPPA_SELECT_GROUP)m_sppaSelectorController.SelectedIndex; }
			set 
			{ 
				m_sppaSelectorController.SelectedIndex = (int)value;
			}
		}

		public override void GetIfdSetting (ref Ifd ifd)
		{
			base.GetIfdSetting (ref ifd);
			String strAdj = null;
			// AUTO and CUSTOM map to their own names; X3F and any other mode fall through to
			// "X3F".
			switch (m_filterMode)
			{
			case EmFilterMode.AUTO: strAdj = "Auto"; break;
			case EmFilterMode.CUSTOM: strAdj = "Custom"; break;
			case EmFilterMode.X3F:
			default: strAdj = "X3F"; break;
			}
			if(!String.IsNullOrEmpty(strAdj))BusinessLogic.AddIfdEntryAscii (ifd, EmTagID.ADJUSTMENT_MODE, strAdj);
		}
    }
}
