using LanveNor.Ui.AdustPalette;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.Forms
{
    partial class SettingColor
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingColor));
            this.ctmCmnButtonMono = new LanveNor.Ui.Control.CtmCommonButton();
            this.ctmCmnButtonColor = new LanveNor.Ui.Control.CtmCommonButton();
            this.ctmCheckBoxAspect = new LanveNor.Ui.Control.CtmCheckBox();
            this.aspectSettingPanel = new LanveNor.Ui.Forms.AspectSettingPanel();
            this.ctmShadowLabel1 = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmSppaSelectorH1 = new LanveNor.Ui.UiParts.CtmSppaSelectorH();
            this.ctmCheckBoxCb = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxNr = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxCa = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxHlc = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxAdjust = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxResidual = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxGhost = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxColMode = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxFc = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxToneCurve = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmGroupBoxImage = new LanveNor.Ui.Control.CtmGroupBox();
            this.ctmRadioButtonAllImage = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRadioButtonMarkImage = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRadioButtonSelectImage = new LanveNor.Ui.Control.CtmRadioButton();
            this.fringeCorrectPanel = new LanveNor.Ui.Forms.FringeCorrectPanel();
            this.ghostColorPanel = new LanveNor.Ui.Forms.GhostColorPanel();
            this.colorAdjustPanel = new LanveNor.Ui.Forms.ColorAdjustPanel();
            this.colorModePanel = new LanveNor.Ui.Forms.ColorModePanel();
            this.batchAdjustModePanel = new LanveNor.Ui.Forms.BatchAdjustModePanel();
            this.highlightCorrectPanel = new LanveNor.Ui.Forms.HighlightCorrectPanel();
            this.totalAdjustPanel = new LanveNor.Ui.Forms.TotalAdjustPanel();
            this.residualNoisePanel = new LanveNor.Ui.Forms.ResidualNoisePanel();
            this.ctmCheckBoxWb = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmShadowLabelCall = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmCmnButtonCancel = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmCmnButtonSave = new LanveNor.Ui.Control.CtmCmnButton();
            this.chromaticAberratePanel = new LanveNor.Ui.Forms.ChromaticAberratePanel();
            this.whiteBalancePanel = new LanveNor.Ui.Forms.WhiteBalancePanel();
            this.noiseReductPanel = new LanveNor.Ui.Forms.NoiseReductPanel();
            this.toneCurvePanel = new LanveNor.Ui.Forms.ToneCurvePanel();
            this.distortionPanel = new LanveNor.Ui.Forms.DistortionPanel();
            this.diffractionCorrectionPanel = new LanveNor.Ui.Forms.DiffractionCorrectionPanel();
            this.vignettingCorrectionPanel = new LanveNor.Ui.Forms.VignettingCorrectionPanel();
            this.colorShadingPanel = new LanveNor.Ui.Forms.ColorShadingPanel();
            this.ctmCheckBoxDistortion = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxDiffractionCorrection = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxVignettingCorrection = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxColorShading = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCmnButtonAllOn = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmCmnButtonAllOff = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmGroupBoxImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctmCmnButtonMono
            // 
            this.ctmCmnButtonMono.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMono.BackgroundImage")));
            this.ctmCmnButtonMono.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ctmCmnButtonMono.bTabMode = false;
            this.ctmCmnButtonMono.bTabStatus = false;
            this.ctmCmnButtonMono.imageClick = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMono.imageClick")));
            this.ctmCmnButtonMono.imageNoActive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMono.imageNoActive")));
            this.ctmCmnButtonMono.imageOnRollover = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMono.imageOnRollover")));
            this.ctmCmnButtonMono.imageOnStay = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMono.imageOnStay")));
            this.ctmCmnButtonMono.imageRollover = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMono.imageRollover")));
            this.ctmCmnButtonMono.imageStay = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMono.imageStay")));
            this.ctmCmnButtonMono.Location = new System.Drawing.Point(597, 0);
            this.ctmCmnButtonMono.Name = "ctmCmnButtonMono";
            this.ctmCmnButtonMono.Size = new System.Drawing.Size(596, 21);
            this.ctmCmnButtonMono.TabIndex = 34;
            this.ctmCmnButtonMono.TabStop = false;
            this.ctmCmnButtonMono.Text = "E_STR_ADJ_TAB_BW";
            this.ctmCmnButtonMono.Click += new System.EventHandler(this.ctmCmnButtonMono_Click);
            // 
            // ctmCmnButtonColor
            // 
            this.ctmCmnButtonColor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonColor.BackgroundImage")));
            this.ctmCmnButtonColor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ctmCmnButtonColor.bTabMode = false;
            this.ctmCmnButtonColor.bTabStatus = false;
            this.ctmCmnButtonColor.imageClick = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonColor.imageClick")));
            this.ctmCmnButtonColor.imageNoActive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonColor.imageNoActive")));
            this.ctmCmnButtonColor.imageOnRollover = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonColor.imageOnRollover")));
            this.ctmCmnButtonColor.imageOnStay = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonColor.imageOnStay")));
            this.ctmCmnButtonColor.imageRollover = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonColor.imageRollover")));
            this.ctmCmnButtonColor.imageStay = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonColor.imageStay")));
            this.ctmCmnButtonColor.Location = new System.Drawing.Point(0, 2);
            this.ctmCmnButtonColor.Name = "ctmCmnButtonColor";
            this.ctmCmnButtonColor.Size = new System.Drawing.Size(596, 21);
            this.ctmCmnButtonColor.TabIndex = 33;
            this.ctmCmnButtonColor.TabStop = false;
            this.ctmCmnButtonColor.Text = "E_STR_ADJ_TAB_COLOR";
            this.ctmCmnButtonColor.Click += new System.EventHandler(this.ctmCmnButtonColor_Click);
            // 
            // ctmCheckBoxAspect
            // 
            this.ctmCheckBoxAspect.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxAspect.Checked = true;
            this.ctmCheckBoxAspect.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxAspect.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxAspect.Image")));
            this.ctmCheckBoxAspect.Location = new System.Drawing.Point(479, 546);
            this.ctmCheckBoxAspect.Name = "ctmCheckBoxAspect";
            this.ctmCheckBoxAspect.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxAspect.TabIndex = 17;
            this.ctmCheckBoxAspect.Text = "E_STR_BATCH_ASPECT_TITLE";
            // 
            // aspectSettingPanel
            // 
            this.aspectSettingPanel.BackColor = System.Drawing.Color.Transparent;
            this.aspectSettingPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.aspectSettingPanel.CbPaletteParam = null;
            this.aspectSettingPanel.CbPaletteParamBatch = null;
            this.aspectSettingPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.aspectSettingPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.aspectSettingPanel.IsFirst = false;
            this.aspectSettingPanel.Location = new System.Drawing.Point(475, 541);
            this.aspectSettingPanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.aspectSettingPanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.aspectSettingPanel.Name = "aspectSettingPanel";
            this.aspectSettingPanel.PanelViewStatus = false;
            this.aspectSettingPanel.setting = true;
            this.aspectSettingPanel.Size = new System.Drawing.Size(239, 69);
            this.aspectSettingPanel.TabIndex = 18;
            // 
            // ctmShadowLabel1
            // 
            this.ctmShadowLabel1.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabel1.fAlignment = 0F;
            this.ctmShadowLabel1.Location = new System.Drawing.Point(26, 615);
            this.ctmShadowLabel1.Name = "ctmShadowLabel1";
            this.ctmShadowLabel1.Shadow = true;
            this.ctmShadowLabel1.Size = new System.Drawing.Size(150, 13);
            this.ctmShadowLabel1.TabIndex = 2;
            this.ctmShadowLabel1.TabStop = false;
            this.ctmShadowLabel1.Text = "E_STR_BATCH_SAVE_STG_TARGET";
            this.ctmShadowLabel1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabel1.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabel1.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmSppaSelectorH1
            // 
            this.ctmSppaSelectorH1.AutoSize = true;
            this.ctmSppaSelectorH1.bLastSetting = false;
            this.ctmSppaSelectorH1.eSelectedGroup = LanveNor.Common.E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG;
            this.ctmSppaSelectorH1.Location = new System.Drawing.Point(26, 630);
            this.ctmSppaSelectorH1.Name = "ctmSppaSelectorH1";
            this.ctmSppaSelectorH1.Size = new System.Drawing.Size(191, 12);
            this.ctmSppaSelectorH1.TabIndex = 3;
            this.ctmSppaSelectorH1.TabStop = false;
            // 
            // ctmCheckBoxCb
            // 
            this.ctmCheckBoxCb.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxCb.Checked = true;
            this.ctmCheckBoxCb.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxCb.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxCb.Image")));
            this.ctmCheckBoxCb.Location = new System.Drawing.Point(242, 231);
            this.ctmCheckBoxCb.Name = "ctmCheckBoxCb";
            this.ctmCheckBoxCb.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxCb.TabIndex = 9;
            this.ctmCheckBoxCb.Text = "E_STR_ADJ_CB_TITLE";
            // 
            // ctmCheckBoxNr
            // 
            this.ctmCheckBoxNr.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxNr.Checked = true;
            this.ctmCheckBoxNr.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxNr.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxNr.Image")));
            this.ctmCheckBoxNr.Location = new System.Drawing.Point(242, 460);
            this.ctmCheckBoxNr.Name = "ctmCheckBoxNr";
            this.ctmCheckBoxNr.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxNr.TabIndex = 11;
            this.ctmCheckBoxNr.Text = "E_STR_ADJ_NR_TITLE";
            // 
            // ctmCheckBoxCa
            // 
            this.ctmCheckBoxCa.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxCa.Checked = true;
            this.ctmCheckBoxCa.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxCa.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxCa.Image")));
            this.ctmCheckBoxCa.Location = new System.Drawing.Point(718, 105);
            this.ctmCheckBoxCa.Name = "ctmCheckBoxCa";
            this.ctmCheckBoxCa.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxCa.TabIndex = 21;
            this.ctmCheckBoxCa.Text = "E_STR_ADJ_CA_TITLE";
            // 
            // ctmCheckBoxHlc
            // 
            this.ctmCheckBoxHlc.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxHlc.Checked = true;
            this.ctmCheckBoxHlc.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxHlc.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxHlc.Image")));
            this.ctmCheckBoxHlc.Location = new System.Drawing.Point(479, 473);
            this.ctmCheckBoxHlc.Name = "ctmCheckBoxHlc";
            this.ctmCheckBoxHlc.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxHlc.TabIndex = 15;
            this.ctmCheckBoxHlc.Text = "E_STR_ADJ_HLC_TITLE";
            // 
            // ctmCheckBoxAdjust
            // 
            this.ctmCheckBoxAdjust.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxAdjust.Checked = true;
            this.ctmCheckBoxAdjust.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxAdjust.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxAdjust.Image")));
            this.ctmCheckBoxAdjust.Location = new System.Drawing.Point(4, 190);
            this.ctmCheckBoxAdjust.Name = "ctmCheckBoxAdjust";
            this.ctmCheckBoxAdjust.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxAdjust.TabIndex = 3;
            this.ctmCheckBoxAdjust.Text = "E_STR_ADJ_ADJUST_TITLE";
            // 
            // ctmCheckBoxResidual
            // 
            this.ctmCheckBoxResidual.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxResidual.Checked = true;
            this.ctmCheckBoxResidual.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxResidual.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxAdjust.Image")));
            this.ctmCheckBoxResidual.Location = new System.Drawing.Point(4, 120);
            this.ctmCheckBoxResidual.Name = "ctmCheckBoxResidual";
            this.ctmCheckBoxResidual.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxResidual.TabIndex = 1;
            this.ctmCheckBoxResidual.Text = "E_STR_ADJ_DETAIL_TITLE";
            // 
            // ctmCheckBoxGhost
            // 
            this.ctmCheckBoxGhost.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxGhost.Checked = true;
            this.ctmCheckBoxGhost.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxGhost.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxAdjust.Image")));
            this.ctmCheckBoxGhost.Location = new System.Drawing.Point(957, 356);
            this.ctmCheckBoxGhost.Name = "ctmCheckBoxGhost";
            this.ctmCheckBoxGhost.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxGhost.TabIndex = 31;
            this.ctmCheckBoxGhost.Text = "E_STR_ADJ_GHOST_TITLE";
            // 
            // ctmCheckBoxColMode
            // 
            this.ctmCheckBoxColMode.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxColMode.Checked = true;
            this.ctmCheckBoxColMode.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxColMode.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxColMode.Image")));
            this.ctmCheckBoxColMode.Location = new System.Drawing.Point(242, 133);
            this.ctmCheckBoxColMode.Name = "ctmCheckBoxColMode";
            this.ctmCheckBoxColMode.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxColMode.TabIndex = 7;
            this.ctmCheckBoxColMode.Text = "E_STR_ADJ_COLMODE_TITLE";
            // 
            // ctmCheckBoxFc
            // 
            this.ctmCheckBoxFc.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxFc.Checked = true;
            this.ctmCheckBoxFc.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxFc.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxFc.Image")));
            this.ctmCheckBoxFc.Location = new System.Drawing.Point(957, 31);
            this.ctmCheckBoxFc.Name = "ctmCheckBoxFc";
            this.ctmCheckBoxFc.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxFc.TabIndex = 29;
            this.ctmCheckBoxFc.Text = "E_STR_ADJ_FC_TITLE";
            // 
            // ctmCheckBoxToneCurve
            // 
            this.ctmCheckBoxToneCurve.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxToneCurve.Checked = true;
            this.ctmCheckBoxToneCurve.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxToneCurve.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxToneCurve.Image")));
            this.ctmCheckBoxToneCurve.Location = new System.Drawing.Point(479, 31);
            this.ctmCheckBoxToneCurve.Name = "ctmCheckBoxToneCurve";
            this.ctmCheckBoxToneCurve.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxToneCurve.TabIndex = 13;
            this.ctmCheckBoxToneCurve.Text = "E_STR_ADJ_TONE_CURVE_TITLE";
            // 
            // ctmCheckBoxDistortion
            // 
            this.ctmCheckBoxDistortion.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxDistortion.Checked = true;
            this.ctmCheckBoxDistortion.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxDistortion.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxDistortion.Image")));
            this.ctmCheckBoxDistortion.Location = new System.Drawing.Point(718, 31);
            this.ctmCheckBoxDistortion.Name = "ctmCheckBoxDistortion";
            this.ctmCheckBoxDistortion.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxDistortion.TabIndex = 19;
            this.ctmCheckBoxDistortion.Text = "E_STR_ADJ_DISTORTION_TITLE";
            // 
            // ctmCheckBoxDiffractionCorrection
            // 
            this.ctmCheckBoxDiffractionCorrection.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxDiffractionCorrection.Checked = true;
            this.ctmCheckBoxDiffractionCorrection.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxDiffractionCorrection.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxDiffractionCorrection.Image")));
            this.ctmCheckBoxDiffractionCorrection.Location = new System.Drawing.Point(718, 304);
            this.ctmCheckBoxDiffractionCorrection.Name = "ctmCheckBoxDiffractionCorrection";
            this.ctmCheckBoxDiffractionCorrection.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxDiffractionCorrection.TabIndex = 23;
            this.ctmCheckBoxDiffractionCorrection.Text = "E_STR_ADJ_DC_TITLE";
            // 
            // ctmCheckBoxVignettingCorrection
            // 
            this.ctmCheckBoxVignettingCorrection.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxVignettingCorrection.Checked = true;
            this.ctmCheckBoxVignettingCorrection.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxVignettingCorrection.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxVignettingCorrection.Image")));
            this.ctmCheckBoxVignettingCorrection.Location = new System.Drawing.Point(718, 354);
            this.ctmCheckBoxVignettingCorrection.Name = "ctmCheckBoxVignettingCorrection";
            this.ctmCheckBoxVignettingCorrection.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxVignettingCorrection.TabIndex = 25;
            this.ctmCheckBoxVignettingCorrection.Text = "E_STR_ADJ_VC_TITLE";
            // 
            // ctmCheckBoxColorShading
            // 
            this.ctmCheckBoxColorShading.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxColorShading.Checked = true;
            this.ctmCheckBoxColorShading.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxColorShading.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxColorShading.Image")));
            this.ctmCheckBoxColorShading.Location = new System.Drawing.Point(718, 473);
            this.ctmCheckBoxColorShading.Name = "ctmCheckBoxColorShading";
            this.ctmCheckBoxColorShading.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxColorShading.TabIndex = 27;
            this.ctmCheckBoxColorShading.Text = "E_STR_ADJ_COLOR_SHADING_TITLE";
            // 
            // ctmGroupBoxImage
            // 
            this.ctmGroupBoxImage.BackColor = System.Drawing.Color.Transparent;
            this.ctmGroupBoxImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmGroupBoxImage.Controls.Add(this.ctmRadioButtonAllImage);
            this.ctmGroupBoxImage.Controls.Add(this.ctmRadioButtonMarkImage);
            this.ctmGroupBoxImage.Controls.Add(this.ctmRadioButtonSelectImage);
            this.ctmGroupBoxImage.Location = new System.Drawing.Point(238, 611);
            this.ctmGroupBoxImage.Name = "ctmGroupBoxImage";
            this.ctmGroupBoxImage.Size = new System.Drawing.Size(200, 60);
            this.ctmGroupBoxImage.TabIndex = 1;
            this.ctmGroupBoxImage.TabStop = false;
            // 
            // ctmRadioButtonAllImage
            // 
            this.ctmRadioButtonAllImage.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonAllImage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonAllImage.BackgroundImage")));
            this.ctmRadioButtonAllImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonAllImage.bBackGroundImage = true;
            this.ctmRadioButtonAllImage.Checked = false;
            this.ctmRadioButtonAllImage.Font = new System.Drawing.Font("Verdana", 7F);
            this.ctmRadioButtonAllImage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonAllImage.Location = new System.Drawing.Point(9, 7);
            this.ctmRadioButtonAllImage.Name = "ctmRadioButtonAllImage";
            this.ctmRadioButtonAllImage.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonAllImage.SelectImage")));
            this.ctmRadioButtonAllImage.Shadow = true;
            this.ctmRadioButtonAllImage.Size = new System.Drawing.Size(147, 17);
            this.ctmRadioButtonAllImage.TabIndex = 0;
            this.ctmRadioButtonAllImage.TabStop = false;
            this.ctmRadioButtonAllImage.Text = "E_STR_SAVEDLG_FI_ALL";
            this.ctmRadioButtonAllImage.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonAllImage.usItemNo = ((short)(0));
            // 
            // ctmRadioButtonMarkImage
            // 
            this.ctmRadioButtonMarkImage.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonMarkImage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonMarkImage.BackgroundImage")));
            this.ctmRadioButtonMarkImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonMarkImage.bBackGroundImage = true;
            this.ctmRadioButtonMarkImage.Checked = false;
            this.ctmRadioButtonMarkImage.Font = new System.Drawing.Font("Verdana", 7F);
            this.ctmRadioButtonMarkImage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonMarkImage.Location = new System.Drawing.Point(9, 26);
            this.ctmRadioButtonMarkImage.Name = "ctmRadioButtonMarkImage";
            this.ctmRadioButtonMarkImage.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonMarkImage.SelectImage")));
            this.ctmRadioButtonMarkImage.Shadow = true;
            this.ctmRadioButtonMarkImage.Size = new System.Drawing.Size(147, 17);
            this.ctmRadioButtonMarkImage.TabIndex = 1;
            this.ctmRadioButtonMarkImage.TabStop = false;
            this.ctmRadioButtonMarkImage.Text = "E_STR_SAVEDLG_FI_MARK";
            this.ctmRadioButtonMarkImage.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonMarkImage.usItemNo = ((short)(0));
            // 
            // ctmRadioButtonSelectImage
            // 
            this.ctmRadioButtonSelectImage.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonSelectImage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonSelectImage.BackgroundImage")));
            this.ctmRadioButtonSelectImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonSelectImage.bBackGroundImage = true;
            this.ctmRadioButtonSelectImage.Checked = false;
            this.ctmRadioButtonSelectImage.Font = new System.Drawing.Font("Verdana", 7F);
            this.ctmRadioButtonSelectImage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonSelectImage.Location = new System.Drawing.Point(9, 46);
            this.ctmRadioButtonSelectImage.Name = "ctmRadioButtonSelectImage";
            this.ctmRadioButtonSelectImage.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonSelectImage.SelectImage")));
            this.ctmRadioButtonSelectImage.Shadow = true;
            this.ctmRadioButtonSelectImage.Size = new System.Drawing.Size(147, 17);
            this.ctmRadioButtonSelectImage.TabIndex = 2;
            this.ctmRadioButtonSelectImage.TabStop = false;
            this.ctmRadioButtonSelectImage.Text = "E_STR_SAVEDLG_FI_SELECT";
            this.ctmRadioButtonSelectImage.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonSelectImage.usItemNo = ((short)(0));
            // 
            // fringeCorrectPanel
            // 
            this.fringeCorrectPanel.AutoSize = true;
            this.fringeCorrectPanel.BackColor = System.Drawing.Color.Transparent;
            this.fringeCorrectPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.fringeCorrectPanel.CbPaletteParam = null;
            this.fringeCorrectPanel.CbPaletteParamBatch = null;
            this.fringeCorrectPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.fringeCorrectPanel.eHueDefringeGreenId = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.fringeCorrectPanel.eHueDefringeMagentaId = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.fringeCorrectPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.fringeCorrectPanel.eSwichId = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.fringeCorrectPanel.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.fringeCorrectPanel.IsFirst = false;
            this.fringeCorrectPanel.Location = new System.Drawing.Point(954, 27);
            this.fringeCorrectPanel.MaximumSize = new System.Drawing.Size(236, 550);
            this.fringeCorrectPanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.fringeCorrectPanel.Name = "fringeCorrectPanel";
            this.fringeCorrectPanel.PanelViewStatus = false;
            this.fringeCorrectPanel.setting = true;
            this.fringeCorrectPanel.Size = new System.Drawing.Size(239, 321);
            this.fringeCorrectPanel.TabIndex = 30;
            // 
            // ghostColorPanel
            // 
            this.ghostColorPanel.AutoSize = true;
            this.ghostColorPanel.BackColor = System.Drawing.Color.Transparent;
            this.ghostColorPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ghostColorPanel.CbPaletteParam = null;
            this.ghostColorPanel.CbPaletteParamBatch = null;
            this.ghostColorPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.ghostColorPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.ghostColorPanel.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ghostColorPanel.IsFirst = false;
            this.ghostColorPanel.Location = new System.Drawing.Point(954, 352);
            this.ghostColorPanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.ghostColorPanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.ghostColorPanel.Name = "ghostColorPanel";
            this.ghostColorPanel.PanelViewStatus = false;
            this.ghostColorPanel.setting = true;
            this.ghostColorPanel.Size = new System.Drawing.Size(239, 42);
            this.ghostColorPanel.TabIndex = 32;
            // 
            // colorAdjustPanel
            // 
            this.colorAdjustPanel.AutoSize = true;
            this.colorAdjustPanel.BackColor = System.Drawing.Color.Transparent;
            this.colorAdjustPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.colorAdjustPanel.CbPaletteParam = null;
            this.colorAdjustPanel.CbPaletteParamBatch = null;
            this.colorAdjustPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.colorAdjustPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.colorAdjustPanel.IsFirst = false;
            this.colorAdjustPanel.Location = new System.Drawing.Point(237, 225);
            this.colorAdjustPanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.colorAdjustPanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.colorAdjustPanel.Name = "colorAdjustPanel";
            this.colorAdjustPanel.PanelViewStatus = false;
            this.colorAdjustPanel.setting = true;
            this.colorAdjustPanel.Size = new System.Drawing.Size(239, 229);
            this.colorAdjustPanel.TabIndex = 10;
            // 
            // colorModePanel
            // 
            this.colorModePanel.BackColor = System.Drawing.Color.Transparent;
            this.colorModePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.colorModePanel.CbPaletteParam = null;
            this.colorModePanel.CbPaletteParamBatch = null;
            this.colorModePanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.colorModePanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.colorModePanel.IsFirst = false;
            this.colorModePanel.Location = new System.Drawing.Point(237, 129);
            this.colorModePanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.colorModePanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.colorModePanel.Name = "colorModePanel";
            this.colorModePanel.PanelViewStatus = false;
            this.colorModePanel.setting = true;
            this.colorModePanel.Size = new System.Drawing.Size(239, 63);
            this.colorModePanel.TabIndex = 8;
            // 
            // batchAdjustModePanel
            // 
            this.batchAdjustModePanel.AutoSize = true;
            this.batchAdjustModePanel.BackColor = System.Drawing.Color.Transparent;
            this.batchAdjustModePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.batchAdjustModePanel.CbAdjustParamBatch = null;
            this.batchAdjustModePanel.CbPaletteParam = null;
            this.batchAdjustModePanel.CbPaletteParamBatch = null;
            this.batchAdjustModePanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.batchAdjustModePanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_Both;
            this.batchAdjustModePanel.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.batchAdjustModePanel.IsFirst = false;
            this.batchAdjustModePanel.Location = new System.Drawing.Point(9, 60);
            this.batchAdjustModePanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.batchAdjustModePanel.MinimumSize = new System.Drawing.Size(230, 0);
            this.batchAdjustModePanel.Name = "batchAdjustModePanel";
            this.batchAdjustModePanel.PanelViewStatus = false;
            this.batchAdjustModePanel.setting = true;
            this.batchAdjustModePanel.SettingChange = false;
            this.batchAdjustModePanel.Size = new System.Drawing.Size(230, 52);
            this.batchAdjustModePanel.TabIndex = 0;
            // 
            // highlightCorrectPanel
            // 
            this.highlightCorrectPanel.AutoSize = true;
            this.highlightCorrectPanel.BackColor = System.Drawing.Color.Transparent;
            this.highlightCorrectPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.highlightCorrectPanel.CbPaletteParam = null;
            this.highlightCorrectPanel.CbPaletteParamBatch = null;
            this.highlightCorrectPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.highlightCorrectPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.highlightCorrectPanel.IsFirst = false;
            this.highlightCorrectPanel.Location = new System.Drawing.Point(476, 464);
            this.highlightCorrectPanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.highlightCorrectPanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.highlightCorrectPanel.Name = "highlightCorrectPanel";
            this.highlightCorrectPanel.PanelViewStatus = false;
            this.highlightCorrectPanel.setting = true;
            this.highlightCorrectPanel.Size = new System.Drawing.Size(239, 86);
            this.highlightCorrectPanel.TabIndex = 16;
            // 
            // totalAdjustPanel
            // 
            this.totalAdjustPanel.AutoSize = true;
            this.totalAdjustPanel.BackColor = System.Drawing.Color.Transparent;
            this.totalAdjustPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.totalAdjustPanel.CbPaletteParam = null;
            this.totalAdjustPanel.CbPaletteParamBatch = null;
            this.totalAdjustPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.totalAdjustPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.totalAdjustPanel.IsFirst = false;
            this.totalAdjustPanel.Location = new System.Drawing.Point(1, 186);
            this.totalAdjustPanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.totalAdjustPanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.totalAdjustPanel.Name = "totalAdjustPanel";
            this.totalAdjustPanel.PanelViewStatus = false;
            this.totalAdjustPanel.setting = true;
            this.totalAdjustPanel.Size = new System.Drawing.Size(239, 327);
            this.totalAdjustPanel.TabIndex = 4;
            // 
            // residualNoisePanel
            // 
            this.residualNoisePanel.AutoSize = true;
            this.residualNoisePanel.BackColor = System.Drawing.Color.Transparent;
            this.residualNoisePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.residualNoisePanel.CbPaletteParam = null;
            this.residualNoisePanel.CbPaletteParamBatch = null;
            this.residualNoisePanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.residualNoisePanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.residualNoisePanel.IsFirst = false;
            this.residualNoisePanel.Location = new System.Drawing.Point(1, 110);
            this.residualNoisePanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.residualNoisePanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.residualNoisePanel.Name = "residualNoisePanel";
            this.residualNoisePanel.PanelViewStatus = false;
            this.residualNoisePanel.setting = true;
            this.residualNoisePanel.Size = new System.Drawing.Size(239, 92);
            this.residualNoisePanel.TabIndex = 2;
            // 
            // ctmCheckBoxWb
            // 
            this.ctmCheckBoxWb.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxWb.Checked = true;
            this.ctmCheckBoxWb.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxWb.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxWb.Image")));
            this.ctmCheckBoxWb.Location = new System.Drawing.Point(242, 31);
            this.ctmCheckBoxWb.Name = "ctmCheckBoxWb";
            this.ctmCheckBoxWb.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxWb.TabIndex = 5;
            this.ctmCheckBoxWb.Text = "E_STR_ADJ_WB_TITLE";
            // 
            // ctmShadowLabelCall
            // 
            this.ctmShadowLabelCall.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelCall.fAlignment = 0F;
            this.ctmShadowLabelCall.Location = new System.Drawing.Point(3, 28);
            this.ctmShadowLabelCall.Name = "ctmShadowLabelCall";
            this.ctmShadowLabelCall.Shadow = true;
            this.ctmShadowLabelCall.Size = new System.Drawing.Size(222, 19);
            this.ctmShadowLabelCall.TabIndex = 10;
            this.ctmShadowLabelCall.TabStop = false;
            this.ctmShadowLabelCall.Text = "E_STR_BATCH_CALL_SETTING";
            this.ctmShadowLabelCall.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelCall.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelCall.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmCmnButtonCancel
            // 
            this.ctmCmnButtonCancel.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonCancel.bSeton = false;
            this.ctmCmnButtonCancel.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.clickImage")));
            this.ctmCmnButtonCancel.ePicerMode = ((LanveNor.Common.E_SELF_ADJ)(-1));
            this.ctmCmnButtonCancel.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonCancel.Location = new System.Drawing.Point(1016, 648);
            this.ctmCmnButtonCancel.Name = "ctmCmnButtonCancel";
            this.ctmCmnButtonCancel.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.nonactive")));
            this.ctmCmnButtonCancel.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.onrolloverImage")));
            this.ctmCmnButtonCancel.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.onStayImage")));
            this.ctmCmnButtonCancel.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.rolloverImage")));
            this.ctmCmnButtonCancel.Size = new System.Drawing.Size(109, 23);
            this.ctmCmnButtonCancel.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.stayImage")));
            this.ctmCmnButtonCancel.Tab = false;
            this.ctmCmnButtonCancel.TabIndex = 13;
            this.ctmCmnButtonCancel.TabStop = false;
            this.ctmCmnButtonCancel.Text = "E_STR_PROGDLG_CANCEL";
            this.ctmCmnButtonCancel.ticked = false;
            this.ctmCmnButtonCancel.ToneDown = false;
            this.ctmCmnButtonCancel.Universal = true;
            this.ctmCmnButtonCancel.UseVisualStyleBackColor = false;
            this.ctmCmnButtonCancel.Click += new System.EventHandler(this.ctmCmnButtonCancel_Click);
            // 
            // ctmCmnButtonSave
            // 
            this.ctmCmnButtonSave.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonSave.bSeton = false;
            this.ctmCmnButtonSave.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonSave.clickImage")));
            this.ctmCmnButtonSave.ePicerMode = ((LanveNor.Common.E_SELF_ADJ)(-1));
            this.ctmCmnButtonSave.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonSave.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonSave.Location = new System.Drawing.Point(28, 648);
            this.ctmCmnButtonSave.Name = "ctmCmnButtonSave";
            this.ctmCmnButtonSave.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonSave.nonactive")));
            this.ctmCmnButtonSave.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonSave.onrolloverImage")));
            this.ctmCmnButtonSave.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonSave.onStayImage")));
            this.ctmCmnButtonSave.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonSave.rolloverImage")));
            this.ctmCmnButtonSave.Size = new System.Drawing.Size(180, 22);
            this.ctmCmnButtonSave.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonSave.stayImage")));
            this.ctmCmnButtonSave.Tab = false;
            this.ctmCmnButtonSave.TabIndex = 4;
            this.ctmCmnButtonSave.TabStop = false;
            this.ctmCmnButtonSave.Text = "E_STR_BATCH_SAVE_BUTTON";
            this.ctmCmnButtonSave.ticked = false;
            this.ctmCmnButtonSave.ToneDown = false;
            this.ctmCmnButtonSave.Universal = true;
            this.ctmCmnButtonSave.UseVisualStyleBackColor = false;
            this.ctmCmnButtonSave.Click += new System.EventHandler(this.ctmCmnButtonSave_Click);
            // 
            // ctmCmnButtonAllOn
            // 
            this.ctmCmnButtonAllOn.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonAllOn.bSeton = false;
            this.ctmCmnButtonAllOn.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonSave.clickImage")));
            this.ctmCmnButtonAllOn.ePicerMode = ((LanveNor.Common.E_SELF_ADJ)(-1));
            this.ctmCmnButtonAllOn.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonAllOn.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonAllOn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonAllOn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonAllOn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonAllOn.Location = new System.Drawing.Point(753, 626);
            this.ctmCmnButtonAllOn.Name = "ctmCmnButtonAllOn";
            this.ctmCmnButtonAllOn.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonSave.nonactive")));
            this.ctmCmnButtonAllOn.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonSave.onrolloverImage")));
            this.ctmCmnButtonAllOn.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonSave.onStayImage")));
            this.ctmCmnButtonAllOn.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonSave.rolloverImage")));
            this.ctmCmnButtonAllOn.Size = new System.Drawing.Size(180, 22);
            this.ctmCmnButtonAllOn.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonSave.stayImage")));
            this.ctmCmnButtonAllOn.Tab = false;
            this.ctmCmnButtonAllOn.TabIndex = 4;
            this.ctmCmnButtonAllOn.TabStop = false;
            this.ctmCmnButtonAllOn.Text = "E_STR_BATCH_SAVE_STG_ALL_ON";
            this.ctmCmnButtonAllOn.ticked = false;
            this.ctmCmnButtonAllOn.ToneDown = false;
            this.ctmCmnButtonAllOn.Universal = true;
            this.ctmCmnButtonAllOn.UseVisualStyleBackColor = false;
            this.ctmCmnButtonAllOn.Click += new System.EventHandler(this.ctmCmnButtonAllOn_Click);
            // 
            // ctmCmnButtonAllOff
            // 
            this.ctmCmnButtonAllOff.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonAllOff.bSeton = false;
            this.ctmCmnButtonAllOff.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonSave.clickImage")));
            this.ctmCmnButtonAllOff.ePicerMode = ((LanveNor.Common.E_SELF_ADJ)(-1));
            this.ctmCmnButtonAllOff.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonAllOff.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonAllOff.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonAllOff.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonAllOff.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonAllOff.Location = new System.Drawing.Point(753, 648);
            this.ctmCmnButtonAllOff.Name = "ctmCmnButtonAllOff";
            this.ctmCmnButtonAllOff.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonSave.nonactive")));
            this.ctmCmnButtonAllOff.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonSave.onrolloverImage")));
            this.ctmCmnButtonAllOff.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonSave.onStayImage")));
            this.ctmCmnButtonAllOff.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonSave.rolloverImage")));
            this.ctmCmnButtonAllOff.Size = new System.Drawing.Size(180, 22);
            this.ctmCmnButtonAllOff.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonSave.stayImage")));
            this.ctmCmnButtonAllOff.Tab = false;
            this.ctmCmnButtonAllOff.TabIndex = 4;
            this.ctmCmnButtonAllOff.TabStop = false;
            this.ctmCmnButtonAllOff.Text = "E_STR_BATCH_SAVE_STG_ALL_OFF";
            this.ctmCmnButtonAllOff.ticked = false;
            this.ctmCmnButtonAllOff.ToneDown = false;
            this.ctmCmnButtonAllOff.Universal = true;
            this.ctmCmnButtonAllOff.UseVisualStyleBackColor = false;
            this.ctmCmnButtonAllOff.Click += new System.EventHandler(this.ctmCmnButtonAllOff_Click);
            // 
            // chromaticAberratePanel
            // 
            this.chromaticAberratePanel.AutoSize = true;
            this.chromaticAberratePanel.BackColor = System.Drawing.Color.Transparent;
            this.chromaticAberratePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.chromaticAberratePanel.CbPaletteParam = null;
            this.chromaticAberratePanel.CbPaletteParamBatch = null;
            this.chromaticAberratePanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.chromaticAberratePanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.chromaticAberratePanel.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.chromaticAberratePanel.IsFirst = false;
            this.chromaticAberratePanel.Location = new System.Drawing.Point(713, 101);
            this.chromaticAberratePanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.chromaticAberratePanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.chromaticAberratePanel.Name = "chromaticAberratePanel";
            this.chromaticAberratePanel.PanelViewStatus = false;
            this.chromaticAberratePanel.setting = true;
            this.chromaticAberratePanel.Size = new System.Drawing.Size(239, 172);
            this.chromaticAberratePanel.TabIndex = 22;
            // 
            // whiteBalancePanel
            // 
            this.whiteBalancePanel.AutoSize = true;
            this.whiteBalancePanel.BackColor = System.Drawing.Color.Transparent;
            this.whiteBalancePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.whiteBalancePanel.CbPaletteParam = null;
            this.whiteBalancePanel.CbPaletteParamBatch = null;
            this.whiteBalancePanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.whiteBalancePanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.whiteBalancePanel.IsFirst = false;
            this.whiteBalancePanel.Location = new System.Drawing.Point(237, 27);
            this.whiteBalancePanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.whiteBalancePanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.whiteBalancePanel.Name = "whiteBalancePanel";
            this.whiteBalancePanel.PanelViewStatus = false;
            this.whiteBalancePanel.setting = true;
            this.whiteBalancePanel.Size = new System.Drawing.Size(239, 106);
            this.whiteBalancePanel.TabIndex = 6;
            // 
            // noiseReductPanel
            // 
            this.noiseReductPanel.AutoSize = true;
            this.noiseReductPanel.BackColor = System.Drawing.Color.Transparent;
            this.noiseReductPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.noiseReductPanel.CbPaletteParam = null;
            this.noiseReductPanel.CbPaletteParamBatch = null;
            this.noiseReductPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.noiseReductPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.noiseReductPanel.IsFirst = false;
            this.noiseReductPanel.Location = new System.Drawing.Point(237, 461);
            this.noiseReductPanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.noiseReductPanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.noiseReductPanel.Name = "noiseReductPanel";
            this.noiseReductPanel.PanelViewStatus = false;
            this.noiseReductPanel.setting = true;
            this.noiseReductPanel.Size = new System.Drawing.Size(239, 148);
            this.noiseReductPanel.TabIndex = 12;
            // 
            // toneCurvePanel
            // 
            this.toneCurvePanel.AutoSize = true;
            this.toneCurvePanel.BackColor = System.Drawing.Color.Transparent;
            this.toneCurvePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toneCurvePanel.CbPaletteParam = null;
            this.toneCurvePanel.CbPaletteParamBatch = null;
            this.toneCurvePanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.toneCurvePanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.toneCurvePanel.IsFirst = false;
            this.toneCurvePanel.Location = new System.Drawing.Point(476, 27);
            this.toneCurvePanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.toneCurvePanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.toneCurvePanel.Name = "toneCurvePanel";
            this.toneCurvePanel.PanelViewStatus = false;
            this.toneCurvePanel.setting = true;
            this.toneCurvePanel.Size = new System.Drawing.Size(239, 403);
            this.toneCurvePanel.TabIndex = 14;
            // 
            // distortionPanel
            // 
            this.distortionPanel.AutoSize = true;
            this.distortionPanel.BackColor = System.Drawing.Color.Transparent;
            this.distortionPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.distortionPanel.CbPaletteParam = null;
            this.distortionPanel.CbPaletteParamBatch = null;
            this.distortionPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.distortionPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.distortionPanel.IsFirst = false;
            this.distortionPanel.Location = new System.Drawing.Point(715, 27);
            this.distortionPanel.MaximumSize = new System.Drawing.Size(237, 74);
            this.distortionPanel.MinimumSize = new System.Drawing.Size(237, 74);
            this.distortionPanel.Name = "distortionPanel";
            this.distortionPanel.PanelViewStatus = false;
            this.distortionPanel.setting = true;
            this.distortionPanel.Size = new System.Drawing.Size(237, 154);
            this.distortionPanel.TabIndex = 20;
            // 
            // diffractionCorrectionPanel
            // 
            this.diffractionCorrectionPanel.AutoSize = true;
            this.diffractionCorrectionPanel.BackColor = System.Drawing.Color.Transparent;
            this.diffractionCorrectionPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.diffractionCorrectionPanel.CbPaletteParam = null;
            this.diffractionCorrectionPanel.CbPaletteParamBatch = null;
            this.diffractionCorrectionPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.diffractionCorrectionPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.diffractionCorrectionPanel.IsFirst = false;
            this.diffractionCorrectionPanel.Location = new System.Drawing.Point(715, 298);
            this.diffractionCorrectionPanel.MaximumSize = new System.Drawing.Size(237, 50);
            this.diffractionCorrectionPanel.MinimumSize = new System.Drawing.Size(237, 50);
            this.diffractionCorrectionPanel.Name = "diffractionCorrectionPanel";
            this.diffractionCorrectionPanel.PanelViewStatus = false;
            this.diffractionCorrectionPanel.setting = true;
            this.diffractionCorrectionPanel.Size = new System.Drawing.Size(237, 50);
            this.diffractionCorrectionPanel.TabIndex = 24;
            // 
            // vignettingCorrectionPanel
            // 
            this.vignettingCorrectionPanel.AutoSize = true;
            this.vignettingCorrectionPanel.BackColor = System.Drawing.Color.Transparent;
            this.vignettingCorrectionPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.vignettingCorrectionPanel.CbPaletteParam = null;
            this.vignettingCorrectionPanel.CbPaletteParamBatch = null;
            this.vignettingCorrectionPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.vignettingCorrectionPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.vignettingCorrectionPanel.IsFirst = false;
            this.vignettingCorrectionPanel.Location = new System.Drawing.Point(715, 348);
            this.vignettingCorrectionPanel.MaximumSize = new System.Drawing.Size(239, 117);
            this.vignettingCorrectionPanel.MinimumSize = new System.Drawing.Size(239, 117);
            this.vignettingCorrectionPanel.Name = "vignettingCorrectionPanel";
            this.vignettingCorrectionPanel.PanelViewStatus = false;
            this.vignettingCorrectionPanel.setting = true;
            this.vignettingCorrectionPanel.Size = new System.Drawing.Size(239, 117);
            this.vignettingCorrectionPanel.TabIndex = 26;
            // 
            // colorShadingPanel
            // 
            this.colorShadingPanel.AutoSize = true;
            this.colorShadingPanel.BackColor = System.Drawing.Color.Transparent;
            this.colorShadingPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.colorShadingPanel.CbPaletteParam = null;
            this.colorShadingPanel.CbPaletteParamBatch = null;
            this.colorShadingPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.colorShadingPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.colorShadingPanel.IsFirst = false;
            this.colorShadingPanel.Location = new System.Drawing.Point(715, 464);
            this.colorShadingPanel.MaximumSize = new System.Drawing.Size(237, 118);
            this.colorShadingPanel.MinimumSize = new System.Drawing.Size(237, 118);
            this.colorShadingPanel.Name = "colorShadingPanel";
            this.colorShadingPanel.PanelViewStatus = false;
            this.colorShadingPanel.setting = true;
            this.colorShadingPanel.Size = new System.Drawing.Size(237, 118);
            this.colorShadingPanel.TabIndex = 28;
            // 
            // SettingColor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
            this.BackgroundImage = global::LanveNor.Properties.Resources.setting_dialog_color;
            this.Controls.Add(this.ctmCmnButtonMono);
            this.Controls.Add(this.ctmCmnButtonColor);
            this.Controls.Add(this.ctmCheckBoxAspect);
            this.Controls.Add(this.aspectSettingPanel);
            this.Controls.Add(this.ctmShadowLabel1);
            this.Controls.Add(this.ctmSppaSelectorH1);
            this.Controls.Add(this.ctmCheckBoxCb);
            this.Controls.Add(this.ctmCheckBoxNr);
            this.Controls.Add(this.ctmCheckBoxCa);
            this.Controls.Add(this.ctmCheckBoxHlc);
            this.Controls.Add(this.ctmCheckBoxAdjust);
            this.Controls.Add(this.ctmCheckBoxResidual);
            this.Controls.Add(this.ctmCheckBoxGhost);
            this.Controls.Add(this.ctmCheckBoxColMode);
            this.Controls.Add(this.ctmCheckBoxFc);
            this.Controls.Add(this.ctmCheckBoxToneCurve);
            this.Controls.Add(this.ctmGroupBoxImage);
            this.Controls.Add(this.fringeCorrectPanel);
            this.Controls.Add(this.ghostColorPanel);
            this.Controls.Add(this.colorAdjustPanel);
            this.Controls.Add(this.colorModePanel);
            this.Controls.Add(this.batchAdjustModePanel);
            this.Controls.Add(this.highlightCorrectPanel);
            this.Controls.Add(this.residualNoisePanel);
            this.Controls.Add(this.totalAdjustPanel);
            this.Controls.Add(this.ctmCheckBoxWb);
            this.Controls.Add(this.ctmShadowLabelCall);
            this.Controls.Add(this.ctmCmnButtonCancel);
            this.Controls.Add(this.ctmCmnButtonSave);
            this.Controls.Add(this.ctmCmnButtonAllOn);
            this.Controls.Add(this.ctmCmnButtonAllOff);
            this.Controls.Add(this.ctmCheckBoxDistortion);
            this.Controls.Add(this.ctmCheckBoxDiffractionCorrection);
            this.Controls.Add(this.ctmCheckBoxVignettingCorrection);
            this.Controls.Add(this.ctmCheckBoxColorShading);
            this.Controls.Add(this.chromaticAberratePanel);
            this.Controls.Add(this.whiteBalancePanel);
            this.Controls.Add(this.noiseReductPanel);
            this.Controls.Add(this.toneCurvePanel);
            this.Controls.Add(this.distortionPanel);
            this.Controls.Add(this.diffractionCorrectionPanel);
            this.Controls.Add(this.vignettingCorrectionPanel);
            this.Controls.Add(this.colorShadingPanel);
            this.Name = "SettingColor";
            this.Size = new System.Drawing.Size(1192, 682);
            this.Load += new System.EventHandler(this.SettingColor_Load);
            this.ctmGroupBoxImage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Control.CtmCmnButton ctmCmnButtonSave;
        private Control.CtmCmnButton ctmCmnButtonCancel;
        private Control.CtmCheckBox ctmCheckBoxAdjust;
        private Control.CtmCheckBox ctmCheckBoxResidual;
        private Control.CtmCheckBox ctmCheckBoxGhost;
        private Control.CtmShadowLabel ctmShadowLabelCall;
        private Control.CtmCheckBox ctmCheckBoxHlc;
        private Control.CtmCheckBox ctmCheckBoxWb;
        private Control.CtmCheckBox ctmCheckBoxColMode;
        private Control.CtmCheckBox ctmCheckBoxCb;
        private Control.CtmCheckBox ctmCheckBoxNr;
        private Control.CtmCheckBox ctmCheckBoxCa;
        private Control.CtmCheckBox ctmCheckBoxFc;
        private Control.CtmCheckBox ctmCheckBoxToneCurve;
        private Control.CtmCheckBox ctmCheckBoxDistortion;
        private Control.CtmCheckBox ctmCheckBoxDiffractionCorrection;
        private Control.CtmCheckBox ctmCheckBoxVignettingCorrection;
        private Control.CtmCheckBox ctmCheckBoxColorShading;
        private TotalAdjustPanel totalAdjustPanel;
        private ResidualNoisePanel residualNoisePanel;
        private HighlightCorrectPanel highlightCorrectPanel;
        private BatchAdjustModePanel batchAdjustModePanel;
        private WhiteBalancePanel whiteBalancePanel;
        private ColorModePanel colorModePanel;
        private ColorAdjustPanel colorAdjustPanel;
        private NoiseReductPanel noiseReductPanel;
        private ChromaticAberratePanel chromaticAberratePanel;
        private FringeCorrectPanel fringeCorrectPanel;
        private GhostColorPanel ghostColorPanel;
        private ToneCurvePanel toneCurvePanel;
        private CtmGroupBox ctmGroupBoxImage;
        private CtmRadioButton ctmRadioButtonAllImage;
        private CtmRadioButton ctmRadioButtonMarkImage;
        private CtmRadioButton ctmRadioButtonSelectImage;
        private UiParts.CtmSppaSelectorH ctmSppaSelectorH1;
        private CtmShadowLabel ctmShadowLabel1;
        private AspectSettingPanel aspectSettingPanel;
        private CtmCheckBox ctmCheckBoxAspect;
        private CtmCommonButton ctmCmnButtonColor;
        private CtmCommonButton ctmCmnButtonMono;
        private CtmCmnButton ctmCmnButtonAllOn;
        private CtmCmnButton ctmCmnButtonAllOff;
        private DistortionPanel distortionPanel;
        private DiffractionCorrectionPanel diffractionCorrectionPanel;
        private VignettingCorrectionPanel vignettingCorrectionPanel;
        private ColorShadingPanel colorShadingPanel;
    }
}
