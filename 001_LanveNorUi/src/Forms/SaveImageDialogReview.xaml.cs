/*
 * Save dialog for a single image from the review window, described by fileInfo. It fills the size,
 * color and type lists, using the alternate size list, and sets the JPEG quality from
 * Core.Environment. The adjustment-mode label depends on whether the file is X3F and on the recall
 * state, and the X3F checkbox disables every SPPA entry while checked. GetIfdSetting copies the
 * list selections, the SPPA mode and the section set through eSppaSection into the Ifd.
 */
using System;
using System.Diagnostics;
using System.Net.WebSockets;
using LanveNor.Common;
using LanveNor.Main;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Control;
using LanveNor.View;
using CoreGraphics;
using LanveNor.Ui.View;

namespace LanveNor.Ui.Forms
{
    public partial class SaveImageDialogReview : SaveImageDialogBaseController
    {
        /// <summary>
        /// OnHandlerChangedPanel allows this to be null, but InitializePanelAdj reads it unchecked,
        /// so Initialize needs a non-null value.
        /// </summary>
        ImageFileInfo fileInfo;
        EmFilterMode filterMode;
        string customName;
        /// <summary>
        /// Set only through eSppaSection and copied into the Ifd by GetIfdSetting.
        /// </summary>
        E_SPPA_SELECT_GROUP m_eSppaSection;

        public SaveImageDialogReview()
        {
        }

        public SaveImageDialogReview(ImageFileInfo fileInfo, EmFilterMode filterMode, string customName)
        {
            this.fileInfo = fileInfo;
            this.filterMode = filterMode;
            this.customName = customName;
        }

        private void Initialize()
        {
            // 起動時の設定
	        Conf.FONT_BASE_FAMILY							=	Conf.DEFAULT_FONT_JAPANESE;
	        // Changes the global Conf font, which affects everything else that reads it
	        // afterwards.
	        Conf.FONT_BASE_SIZE								=	12;   


            // 画像調整の初期化
            InitializePanelAdj();


            updateEnalbeSppaSelector();
            sppaSelector.Initialize();

            // Called with null arguments to fill the thumbnail, image size and file name once at
            // start.
            handlerImgThumbnail(null, null);
            handlerLblImageSizeText(null, null);
            handlerLblFileNameText(null, null);

        }

        public void OnHandlerChangedReview(Object sender, EventArgs evt)
		{
            this.SetPanelSize();
            this.SetPanelSize();
            this.mainView.BorderColor = Conf.BASETONE_NORMAL();
            this.mainView.BackgroundColor = Conf.EDITVIEW_BACKGROUND_COLOR();

            this.lblFileNameText.Text = this.m_strFileName;
        }

		public void OnHandlerChangedPanel(Object sender, EventArgs evt)
		{
            // Uses the alternate size list; each list starts at the selection stored in
            // Core.Environment.
            lstOutputImageSize.Initialize(new SaveSizeDataSource(true), Core.Environment.SAVE_SIZE);
            lstColorSpace.Initialize(new SaveColorDataSource(), Core.Environment.OUTPUT_COLOR_SPACE);
            // X3F is offered as a file type only when fileInfo exists and is an X3F file.
            lstOutputFileType.Initialize(new SaveTypeDataSource((fileInfo != null)? this.fileInfo.isX3fFile : false), Core.Environment.OUTPUT_FILE_TYPE);
            lstOutputImageSize.SelectionChanged += new EventHandler(HandleTypeSelectionChanged);
            lstColorSpace.SelectionChanged += new EventHandler(HandleTypeSelectionChanged);
            lstOutputFileType.SelectionChanged += new EventHandler(HandleTypeSelectionChanged);
            // Run once so the initial selections take effect without a change event.
            this.HandleTypeSelectionChanged(null, null);

            this.panelFi.BackgroundColor = Conf.EDITVIEW_BACKGROUND_COLOR();
            this.panelFi.BorderColor = Conf.BASETONE_NORMAL();

        }

			public void OnHandlerChangedPanelOp(Object sender, EventArgs evt)
		{
            // Slider and label always start at the stored JPEG quality, whatever file type is
            // selected.
            sliderJpegQuality.Value = Core.Environment.JPEG_QUALITY;
            lblJpegQuality.Text = Core.Environment.JPEG_QUALITY.ToString();

            this.lblJpegQuality.TextColor = Conf.FONT_COLOR_ENABLED();
            this.lblPress.TextColor = Conf.FONT_COLOR_ENABLED();
        }

        // ---
        // --- Coreanimation  -----------------------------
        // ---
        public void AwakeFromNib()
        {
            this.panelAdj.BorderColor = Conf.BASETONE_NORMAL(); ;
            this.panelOp.BorderColor = Conf.BASETONE_NORMAL(); ;

            updateEnalbeSppaSelector();

        }

        protected override void Dispose(bool disposing)
        {
            Debug.WriteLine("SaveImageDialogReview.Dispose");
            if (disposing)
            {
                // マネージド状態を破棄します (マネージド オブジェクト)。
                this.Controls.Clear();
            }

        }

        private void HandleBtnOkEnabledTrue(Object sender, EventArgs e)
        {
        }

        // ---
        // --- メソッド  ----------------------------
        // ---
        private void InitializePanelAdj()
        {
            // 画像調整
            if (this.Environment.isToneCurveNeutral() == true)
            {
                // The adjustment panel's background shows whether the tone curve is neutral.
                this.panelAdj.BackgroundColor = Conf.TONECURVE_SQUARE_BACKGROUND_COLOR();
            }
            else
            {
                this.panelAdj.BackgroundColor = Conf.TONECURVE_SQUARE_NON_ADJUSTED_BACKGROUND_COLOR();
            }

            if (this.fileInfo.isX3fFile)
            {
                // x3f ファイルの場合
		        this.lblAdjustmentModeSetting.TextColor = Conf.FONT_COLOR_DISABLED();

                // WB_SPPA and any unlisted value share the automatic label.
                switch (Core.Environment.X3F_ALGORITHM)
                {
                    case (int)Core.X3fAlgorithm.WB:
                        this.lblAdjustmentModeSetting.Text = NameDef.Instance.getName(NameDef.TERM_SAVE_X3F_SAME_WB);
                        break;
                    case (int)Core.X3fAlgorithm.SPPA:
                        this.lblAdjustmentModeSetting.Text = NameDef.Instance.getName(NameDef.TERM_SAVE_X3F_SAME_SPPA);
                        break;
                    case (int)Core.X3fAlgorithm.WB_SPPA:
                    default:
                        this.lblAdjustmentModeSetting.Text = NameDef.Instance.getName(NameDef.TERM_SAVE_X3F_SAME_AUTO);
                        break;
                }

            }
            else
            {
                // For non-X3F files the label shows the SPPA term when recall is on, otherwise the
                // name for the current mode index; both cases use the disabled colour.
                if (this.Environment.isRecallSppa() == true)
                {
                    this.lblAdjustmentModeSetting.TextColor = Conf.FONT_COLOR_DISABLED();
                    this.lblAdjustmentModeSetting.Text = NameDef.Instance.getName(NameDef.TERM_SPPA);
                }
                else
                {
                    this.lblAdjustmentModeSetting.TextColor = Conf.FONT_COLOR_DISABLED();
                    this.lblAdjustmentModeSetting.Text = NameDef.Instance.getName(this.getRadioModeIndex());
                }
            }

            // The X3F checkbox appears only for X3F files, while the SPPA selector is always
            // shown.
            this.chkSaveX3f.Visibility = fileInfo.isX3fFile;
            this.sppaSelector.Visibility = true;

            this.chkSaveX3f.SetStyle(CtmCheckBox.STYLE_CHECKBOX);

            // The handler is attached here, so it is added each time InitializePanelAdj runs.
            this.chkSaveX3f.MouseClick += new System.EventHandler(this.HandleChkChanged);
            this.chkSaveX3f.Text = NameDef.Instance.getName(NameDef.TERM_SAVE_X3F);
        }

        private void updateEnalbeSppaSelector()
        {
            // Both selector slots, 0 and 1, get the same mode index.
            this.sppaSelector.setFunctional(0, this.getRadioModeIndex());
            this.sppaSelector.setFunctional(1, this.getRadioModeIndex());
        }

        private void HandleChkChanged(Object sender, EventArgs e)
        {
            // Checking the X3F box disables every SPPA entry; unchecking passes false.
            this.sppaSelector.disableAll(this.chkSaveX3f.Checked());
        }

        // ---
        // --- イベントのバインド  -----------------------------
        // ---
        public override void dialogOk(Object sender, EventArgs e)
        {
            // Persists the typed folder as the output path for later dialogs.
            Core.Environment.OUTPUT_PATH = this.txtFolder.StringValue;
        }

        public override void dialogCancel(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Write-only; the value reaches the Ifd only through GetIfdSetting.
        /// </summary>
        public E_SPPA_SELECT_GROUP eSppaSection
        {
            set
            {
                this.m_eSppaSection = value;
            }
        }

        /// <summary>
        /// Unlike the main-window dialog, this sets no IF value and no multi-TIFF list.
        /// </summary>
        public override void GetIfdSetting(ref Ifd ifd)
        {
            ifd.nOutputImageSize = (int)this.lstOutputImageSize.SelectedItem;
            ifd.nOutputColorSpace = (int)(this.lstColorSpace.SelectedItem);
            ifd.nOutputFileType = (int)(this.lstOutputFileType.SelectedItem);       // ファイルフォーマット
			
            ifd.eSppaSection = this.m_eSppaSection;
            ifd.sppaMode = this.sppaSelector.getMode();
        }
    }
}
