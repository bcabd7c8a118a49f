using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Ui.UiParts;

namespace LanveNor.Ui.Forms {
    /// <summary>
    /// モノ　設定画面
    /// </summary>
    public class SettingMono : System.Windows.Forms.UserControl {
        private LanveNor.Ui.View.CtmListView ctmListView;

        /// <summary>
        /// カラーパレットデリゲート
        /// </summary>
        protected cbClassPaletteParamChangeBatch m_CbPaletteParamBatch;
        
        /// <summary>
        /// 調整デリゲート
        /// </summary>
        protected cbClassAdjustParamChangeBatch m_CbAdjustParamBatch;
        
        /// <summary>
        /// Dllの実装能力
        /// </summary>
        private LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData m_clsDllCapabilityData;
        
        /// <summary>
        /// 調整パラメータ
        /// </summary>
        private LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters m_clsAdjustmentParameters;
        
        /// <summary>
        /// 一括補正ダイアログのハンドル
        /// </summary>
        private BatchSettingDialog m_Owner;

        /// <summary>
        /// 一括補正ダイアログか
        /// </summary>
        public bool m_batchSetting;

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        private LanveNor.Ui.Control.CtmCmnButton ctmCmnButtonSave;

        private LanveNor.Ui.Control.CtmCmnButton ctmCmnButtonCancel;

        private LanveNor.Ui.Control.CtmCheckBox ctmCheckBoxAdjust;

        private LanveNor.Ui.Control.CtmCheckBox ctmCheckBoxResidual;

        private LanveNor.Ui.Control.CtmShadowLabel ctmShadowLabelCall;

        private LanveNor.Ui.Control.CtmCheckBox ctmCheckBoxCmx;

        private LanveNor.Ui.Control.CtmCheckBox ctmCheckBoxFlmGrn;

		private LanveNor.Ui.Control.CtmCheckBox ctmCheckBoxNr;

        private LanveNor.Ui.Control.CtmCheckBox ctmCheckBoxShadeff;

        private LanveNor.Ui.Control.CtmCheckBox ctmCheckBoxToning;

        private LanveNor.Ui.Control.CtmCheckBox ctmCheckBoxToneCurve;

        private LanveNor.Ui.Control.CtmCheckBox ctmCheckBoxDistortion;

        private LanveNor.Ui.Control.CtmCheckBox ctmCheckBoxDiffractionCorrection;

        private LanveNor.Ui.Control.CtmCheckBox ctmCheckBoxVignettingCorrection;

        private LanveNor.Ui.Control.CtmCheckBox ctmCheckBoxColorShading;

        private BatchAdjustModePanel batchAdjustModePanel;
        
        private MonoResidualNoisePanel monoResidualNoisePanel;
        
        private MonoTotalAdjustPanel monoTotalAdjustPanel;
        
        private MonoColorMixerPanel monoColorMixerPanel;

        private MonoFilmGrainPanel monoFilmGrainPanel;

        private MonoNoiseReductPanel monoNoiseReductPanel;

        private MonoVignettingEffectPanel monoVignettingEffectPanel;

        private MonoTorningPanel monoTorningPanel;

        private ToneCurvePanel toneCurvePanel;

        private LanveNor.Ui.Control.CtmGroupBox ctmGroupBoxImage;

        private LanveNor.Ui.Control.CtmRadioButton ctmRadioButtonSelectImage;

        private LanveNor.Ui.Control.CtmRadioButton ctmRadioButtonMarkImage;

        private LanveNor.Ui.Control.CtmRadioButton ctmRadioButtonAllImage;

        private LanveNor.Ui.Control.CtmShadowLabel ctmShadowLabel1;

        /// <summary>
        /// 画面フレームの絞込みメッセージと選択画面をサポートするコントロール。
        /// </summary>
        private LanveNor.Ui.UiParts.CtmSppaSelectorH ctmSppaSelectorH1;

        private LanveNor.Ui.Control.CtmCheckBox ctmCheckBoxAspect;

        private AspectSettingPanel aspectSettingPanel;

        private LanveNor.Ui.Control.CtmCommonButton ctmCmnButtonMono;

        private LanveNor.Ui.Control.CtmCommonButton ctmCmnButtonColor;

        /// <summary>
        /// 全てON
        /// </summary>
        private LanveNor.Ui.Control.CtmCmnButton ctmCmnButtonAllOn;
        /// <summary>
        /// 全てOFF
        /// </summary>
        private LanveNor.Ui.Control.CtmCmnButton ctmCmnButtonAllOff;

        private DistortionPanel distortionPanel;

        private DiffractionCorrectionPanel diffractionCorrectionPanel;

        private VignettingCorrectionPanel vignettingCorrectionPanel;

		private ColorShadingPanel colorShadingPanel;


        /// <summary>
        /// 一括補正ダイアログか
        /// </summary>
        public bool batchSetting {
            set
            {
                m_batchSetting = value;
                batchAdjustModePanel.batchSetting = true;
                monoResidualNoisePanel.batchSetting = true;
                monoTotalAdjustPanel.batchSetting = true;
                monoColorMixerPanel.batchSetting = true;
                monoFilmGrainPanel.batchSetting = true;
                monoNoiseReductPanel.batchSetting = true;
                monoVignettingEffectPanel.batchSetting = true;
                monoTorningPanel.batchSetting = true;
                aspectSettingPanel.batchSetting = true;
                toneCurvePanel.batchSetting = true;
            }
        }

        /// <summary>
        /// Dllの実装能力
        /// </summary>
        public LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData Capability
        {
            set
            {
                /// <summary>
                /// 処理モードの設定
                /// </summary>
                batchAdjustModePanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
                batchAdjustModePanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO;

                batchAdjustModePanel.CapabilityData = value;

                monoResidualNoisePanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
                monoResidualNoisePanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO;
                monoResidualNoisePanel.CapabilityData = value;

                monoTotalAdjustPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
                monoTotalAdjustPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO;
                monoTotalAdjustPanel.CapabilityData = value;

                monoColorMixerPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
                monoColorMixerPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO;
                monoColorMixerPanel.CapabilityData = value;

                monoFilmGrainPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
                monoFilmGrainPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO;
                monoFilmGrainPanel.CapabilityData = value;

                monoNoiseReductPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
                monoNoiseReductPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO;
                monoNoiseReductPanel.CapabilityData = value;

                monoVignettingEffectPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
                monoVignettingEffectPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO;
                monoVignettingEffectPanel.CapabilityData = value;

                monoTorningPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
                monoTorningPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO;
                monoTorningPanel.CapabilityData = value;

                toneCurvePanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
                toneCurvePanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO;
                toneCurvePanel.CapabilityData = value;

				distortionPanel.CapabilityData = value;
				distortionPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
				distortionPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO;

				diffractionCorrectionPanel.CapabilityData = value;
				diffractionCorrectionPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
				diffractionCorrectionPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO;

				vignettingCorrectionPanel.CapabilityData = value;
				vignettingCorrectionPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
				vignettingCorrectionPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO;

				colorShadingPanel.CapabilityData = value;
				colorShadingPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
				colorShadingPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO;

                m_clsDllCapabilityData = value;

                aspectSettingPanel.CapabilityData = value;
            }
        }
        /// <summary>
        /// 調整パラメータ
        /// </summary>
        public LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters AdjustParam
        {
			set
            {
                batchAdjustModePanel.AdjustParam = value;
                monoTotalAdjustPanel.AdjustParam = value;
                monoResidualNoisePanel.AdjustParam = value;
                monoColorMixerPanel.AdjustParam = value;
                monoFilmGrainPanel.AdjustParam = value;
                monoNoiseReductPanel.AdjustParam = value;
                monoVignettingEffectPanel.AdjustParam = value;
                monoTorningPanel.AdjustParam = value;

                m_clsAdjustmentParameters = value;

                aspectSettingPanel.AdjustParam = value;
                
                LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters clsAdjustmentParameters = value;
                
                clsAdjustmentParameters.eProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO;
                toneCurvePanel.AdjustParam = clsAdjustmentParameters;
				distortionPanel.AdjustParam = clsAdjustmentParameters;
				diffractionCorrectionPanel.AdjustParam = clsAdjustmentParameters;
				vignettingCorrectionPanel.AdjustParam = clsAdjustmentParameters;
				colorShadingPanel.AdjustParam = clsAdjustmentParameters;

                batchAdjustModePanel.SettingChange = false;
            }
        }
        /// <summary>
        /// 設定
        /// </summary>
        public cbClassPaletteParamChangeBatch CbPaletteParamBatch
        {
            set
            {
                batchAdjustModePanel.CbPaletteParamBatch = value;
                monoResidualNoisePanel.CbPaletteParamBatch = value;
                monoTotalAdjustPanel.CbPaletteParamBatch = value;
                monoColorMixerPanel.CbPaletteParamBatch = value;
                monoFilmGrainPanel.CbPaletteParamBatch = value;
                monoNoiseReductPanel.CbPaletteParamBatch = value;
                monoVignettingEffectPanel.CbPaletteParamBatch = value;
                monoTorningPanel.CbPaletteParamBatch = value;
                aspectSettingPanel.CbPaletteParamBatch = value;
                toneCurvePanel.CbPaletteParamBatch = value;
				distortionPanel.CbPaletteParamBatch = value;
				diffractionCorrectionPanel.CbPaletteParamBatch = value;
				vignettingCorrectionPanel.CbPaletteParamBatch = value;
				colorShadingPanel.CbPaletteParamBatch = value;
            }
        }
        /// <summary>
        /// カラーパレットの値が変わった
        /// </summary>
        /// <param name="id">反映</param>
        /// <param name="param">振り分けポインタ</param>
        private void cbPaletteParamChangeBatch(LanveNor.Common.EAdjustmentParameters id, LanveNor.Ui.AdustPalette.AdjustChangeParam param)
        {
            LanveNor.Ui.AdustPalette.AdjustPaletteModifyControl.setPaletteParam(id, param, m_clsAdjustmentParameters,
                m_clsDllCapabilityData);
            batchAdjustModePanel.setUntitled();
        }
        /// <summary>
        /// 調整で使用するカラー以上なものか
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool IsAdjustChangeColor(LanveNor.Common.EAdjustmentParameters id)
        {
            switch (id)
            {
                case LanveNor.Common.EAdjustmentParameters.E_FID_srX3FillLightMonochrome:
                case LanveNor.Common.EAdjustmentParameters.E_FID_srMonochromeHPCorrectionLevel:
                case LanveNor.Common.EAdjustmentParameters.E_FID_bMonochromeHPCorrectionSwitch:
                case LanveNor.Common.EAdjustmentParameters.E_FID_srExposureMonochrome:
                case LanveNor.Common.EAdjustmentParameters.E_FID_srContrastMonochrome:
                case LanveNor.Common.EAdjustmentParameters.E_FID_srShadowMonochrome:
                case LanveNor.Common.EAdjustmentParameters.E_FID_srHighlightMonochrome:
                case LanveNor.Common.EAdjustmentParameters.E_FID_usColorMixingRed:
                case LanveNor.Common.EAdjustmentParameters.E_FID_eColorMode:
                case LanveNor.Common.EAdjustmentParameters.E_FID_usColorMixingBlue:
                case LanveNor.Common.EAdjustmentParameters.E_FID_bFilmGrainSwitch:
                case LanveNor.Common.EAdjustmentParameters.E_FID_srFilmGrainSize:
                case LanveNor.Common.EAdjustmentParameters.E_FID_srFilmGrainRoughness:
                    return true;
                default: break;
            }

            return false;
        }
        /// <summary>
        /// 調整パラメーターの変化
        /// </summary>
        private void cbAdjustParamChangeBatch()
        {
            AdjustParam = m_clsAdjustmentParameters;
        }

        /// <summary>
        /// サポート性能更新用
        /// </summary>
        private List<LanveNor.Common.EAdjustmentParameters> updataAdjust = new List<LanveNor.Common.EAdjustmentParameters>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingMono(BatchSettingDialog owner, CtmListView clv) {
            InitializeComponent();

            m_Owner = owner;
            ctmListView = clv;

            batchAdjustModePanel.mono = true;

            m_CbPaletteParamBatch = new cbClassPaletteParamChangeBatch(cbPaletteParamChangeBatch);

            m_CbAdjustParamBatch = new cbClassAdjustParamChangeBatch(cbAdjustParamChangeBatch);

            ctmCmnButtonColor.bTabMode = true; // 必ずTabのコントロールにする
            ctmCmnButtonColor.bTabStatus = false; // 必ず非アクティブにする
            ctmCmnButtonMono.bTabMode = true; // 必ずTabのコントロールにする
            ctmCmnButtonMono.bTabStatus = true; // 必ずアクティブにする

            ctmSppaSelectorH1.eSelectedGroup = E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG;
        }
        /// <summary>
        /// デリゲートを登録する
        /// </summary>
        /// <returns>void</returns>
        public void setCbPaletteParamBatch()
        {
            {
                /// <summary>
                /// 一括補正
                /// </summary>
                CbPaletteParamBatch = m_CbPaletteParamBatch;

                batchAdjustModePanel.CbAdjustParamBatch = m_CbAdjustParamBatch;
            }
        }

        /// <summary>
        /// [イベントハンドラー]ロード
        /// </summary>
        private void SettingMono_Load(object sender, EventArgs e) {
            this.ctmRadioButtonAllImage.Checked = false;
            this.ctmRadioButtonMarkImage.Checked = false;
            this.ctmRadioButtonSelectImage.Checked = false;

            this.ctmRadioButtonAllImage.Enabled = false;
            this.ctmRadioButtonMarkImage.Enabled = false;
            this.ctmRadioButtonSelectImage.Enabled = false;
            /* 初期設定 */
            if (m_Owner.getFileCount(EmSelectImage.ALL_SOURCE, true) != 0) {
                this.ctmRadioButtonAllImage.Checked = true;
                this.ctmRadioButtonAllImage.Enabled = true;
            }
            if (m_Owner.getFileCount(EmSelectImage.MARK_SOURCE, true) != 0) {
                this.ctmRadioButtonAllImage.Checked = false;
                this.ctmRadioButtonMarkImage.Enabled = true;
                this.ctmRadioButtonMarkImage.Checked = true;
            }
            if (m_Owner.getFileCount(EmSelectImage.SELECT_SOURCE, true) != 0) {
                this.ctmRadioButtonAllImage.Checked = false;
                this.ctmRadioButtonMarkImage.Checked = false;
                this.ctmRadioButtonSelectImage.Enabled = true;
                this.ctmRadioButtonSelectImage.Checked = true;
            }
            if (this.ctmRadioButtonAllImage.Enabled
                || this.ctmRadioButtonMarkImage.Enabled
                || this.ctmRadioButtonSelectImage.Enabled) {
                this.ctmCmnButtonSave.Enabled = true;
            }
            else {
                this.ctmCmnButtonSave.Enabled = false;
            }

            monoColorMixerPanel.Reset();
        }

        /// <summary>
        /// [イベントハンドラ]カラー表示
        /// </summary>
        private void ctmCmnButtonColor_Click(object sender, EventArgs e) {
            m_Owner.viewColor();
        }

        /// <summary>
        /// [イベントハンドラ]モノ
        /// </summary>
        private void ctmCmnButtonMono_Click(object sender, EventArgs e) {
            m_Owner.viewMono();
        }

        /// <summary>
        /// [イベントハンドラー]キャンセル
        /// </summary>
        private void ctmCmnButtonCancel_Click(object sender, EventArgs e) {
            m_Owner.cancel();
        }

        /// <summary>
        /// [イベントハンドラー]保存
        /// </summary>
        private void ctmCmnButtonSave_Click(object sender, EventArgs e) {
            if (!fileUpdate()) {
                m_Owner.viewShow();
            }
            else {
                m_Owner.exit();
            }
        }

        /// <summary>
        /// 全てON
        /// </summary>
        private void ctmCmnButtonAllOn_Click(object sender, EventArgs e) 
        {
            ctmCheckBoxAdjust.Checked           = true;
            ctmCheckBoxResidual.Checked         = true;
            ctmCheckBoxCmx.Checked              = true;
            ctmCheckBoxFlmGrn.Checked           = true;
            ctmCheckBoxNr.Checked               = true;
            ctmCheckBoxShadeff.Checked          = true;
            ctmCheckBoxToning.Checked           = true;
            ctmCheckBoxToneCurve.Checked        = true;
            ctmCheckBoxAspect.Checked           = true;
            ctmCheckBoxDistortion.Checked       = true;
            ctmCheckBoxDiffractionCorrection.Checked = true;
            ctmCheckBoxVignettingCorrection.Checked = true;
            ctmCheckBoxColorShading.Checked = true;
        }

        /// <summary>
        /// 全てOFF
        /// </summary>
        private void ctmCmnButtonAllOff_Click(object sender, EventArgs e) 
        {
            ctmCheckBoxAdjust.Checked           = false;
            ctmCheckBoxResidual.Checked         = false;
            ctmCheckBoxCmx.Checked              = false;
            ctmCheckBoxFlmGrn.Checked           = false;
            ctmCheckBoxNr.Checked               = false;
            ctmCheckBoxShadeff.Checked          = false;
            ctmCheckBoxToning.Checked           = false;
            ctmCheckBoxToneCurve.Checked        = false;
            ctmCheckBoxAspect.Checked           = false;
            ctmCheckBoxDistortion.Checked       = false;
            ctmCheckBoxDiffractionCorrection.Checked = false;
            ctmCheckBoxVignettingCorrection.Checked = false;
            ctmCheckBoxColorShading.Checked = false;
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        private bool fileUpdate() {
            ClassAdjustmentParameters clsAdjustmentParameters = new ClassAdjustmentParameters();
            List<int> fileList = new List<int>();
            EmSelectImage selectImageKind;

            selectImageKind = getImageKind();

            m_Owner.makeFileList(selectImageKind, fileList, true);

            m_Owner.viewHide();

            setUpdateAdjust();

            ProgressStatusDialogBatch PrgDlgBatch = new ProgressStatusDialogBatch(ctmListView, fileList, 
				m_clsAdjustmentParameters, EmColor.MONOCHROME, updataAdjust, ctmSppaSelectorH1.eSelectedGroup);

            if (PrgDlgBatch.ShowDialog(this) == DialogResult.Cancel) {
                PrgDlgBatch.Dispose();
                return false;
            }
            PrgDlgBatch.Dispose();
            
            return true;
        }

        /// <summary>
        /// 更新調整の設定
        /// </summary>
        private void setUpdateAdjust()
        {
            int iWork = monoNoiseReductPanel.getLumaNoiseMonochrome();
            m_clsAdjustmentParameters.srLumaNoiseMonochrome.slNum = iWork;

            iWork = monoNoiseReductPanel.getBandingNoiseColor();
            m_clsAdjustmentParameters.srBandingNoiseMonochrome.slNum = iWork;

            updataAdjust.Clear();
            if (ctmCheckBoxResidual.Checked) 
            {
                updataAdjust.Add(EAdjustmentParameters.E_FID_srSharpnessColor);
            }
            if (ctmCheckBoxAdjust.Checked) 
            {
                /// <summary>
                /// 一括補正サポート
                /// </summary>
                updataAdjust.Add(EAdjustmentParameters.E_FID_srExposureMonochrome);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srContrastMonochrome);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srShadowMonochrome);
            
                updataAdjust.Add(EAdjustmentParameters.E_FID_srHighlightMonochrome);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srX3FillLightMonochrome);
                updataAdjust.Add(EAdjustmentParameters.E_FID_bMonochromeHPCorrectionSwitch);

				/// <summary>
				/// フォーカスフリー
				/// </summary>
				updataAdjust.Add(EAdjustmentParameters.E_FID_srSharpnessMonochrome);
            }
            if (ctmCheckBoxCmx.Checked) 
            {
                /// <summary>
                /// 一括補正サポート
                /// </summary>
                updataAdjust.Add(EAdjustmentParameters.E_FID_usColorMixingBlue);
            }
            if (ctmCheckBoxFlmGrn.Checked) 
            {
                /// <summary>
                /// 一括補正サポート
                /// </summary>
                updataAdjust.Add(EAdjustmentParameters.E_FID_bFilmGrainSwitch);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srFilmGrainSize);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srFilmGrainRoughness);
            }
            if (ctmCheckBoxNr.Checked) 
            {
                /// <summary>
                /// 内部ノイズ除去
                /// </summary>
                updataAdjust.Add(EAdjustmentParameters.E_FID_srLumaNoiseColor);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srBandingNoiseMonochrome);

            }
            if (ctmCheckBoxShadeff.Checked) 
            {
                /// <summary>
                /// 一括補正サポート
                /// </summary>
                updataAdjust.Add(EAdjustmentParameters.E_FID_bVignettingEffectSwitch);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srVignettingEffectMidpoint);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srVignettingEffectAmount);
			}
            if (ctmCheckBoxToning.Checked)
            {
                /// <summary>
                /// 一括補正サポート
                /// </summary>
                updataAdjust.Add(EAdjustmentParameters.E_FID_usMonochromeToneBlue);
                updataAdjust.Add(EAdjustmentParameters.E_FID_eMonochromeTonePreset);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srMonochromeToneEffectSlider);
            }
            if (this.ctmCheckBoxAspect.Checked)
            {
                /// <summary>
                /// アスペクト比選択
                /// </summary>
                updataAdjust.Add(EAdjustmentParameters.E_FID_eAspectRatio);
            }
			if (this.ctmCheckBoxToneCurve.Checked)
			{
				updataAdjust.Add(EAdjustmentParameters.E_FID_pToneCurveEditorPointsMonochrome);
				updataAdjust.Add(EAdjustmentParameters.E_FID_eToneurveEditorStringMonochrome);
				updataAdjust.Add(EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider1stMonochrome);
				updataAdjust.Add(EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider2ndMonochrome);
				updataAdjust.Add(EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider3rdMonochrome);
				updataAdjust.Add(EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider4thMonochrome);
				updataAdjust.Add(EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider5thMonochrome);
				updataAdjust.Add(EAdjustmentParameters.E_FID_srToneCurveEditorShadowMonochrome);
				updataAdjust.Add(EAdjustmentParameters.E_FID_srToneCurveEditorDarkMonochrome);
				updataAdjust.Add(EAdjustmentParameters.E_FID_srToneCurveEditorLightMonochrome);
				updataAdjust.Add(EAdjustmentParameters.E_FID_srToneCurveEditorHighlightMonochrome);
			}
			if (this.ctmCheckBoxDistortion.Checked)
			{
				updataAdjust.Add(EAdjustmentParameters.E_FID_bDistortionProfileSwitchMonochrome);
			}
			if (this.ctmCheckBoxDiffractionCorrection.Checked)
			{
				updataAdjust.Add(EAdjustmentParameters.E_FID_bDiffractionSwitchColor);
			}
			if (this.ctmCheckBoxVignettingCorrection.Checked)
			{
				updataAdjust.Add(EAdjustmentParameters.E_FID_bVignettingProfileSwitchMonochrome);
				updataAdjust.Add(EAdjustmentParameters.E_FID_srVignettingManualAmountMonochrome);
				updataAdjust.Add(EAdjustmentParameters.E_FID_srVignettingManualRadiusMonochrome);
			}
			if (this.ctmCheckBoxColorShading.Checked)
			{
				updataAdjust.Add(EAdjustmentParameters.E_FID_bShadingCorrectionSwitchMonochrome);
			}
        }

        /// <summary>
        /// 選択枚数の種類を返す
        /// </summary>
        private EmSelectImage getImageKind() {
            if (this.ctmRadioButtonAllImage.Checked) {
                return EmSelectImage.ALL_SOURCE;
            }
            if (this.ctmRadioButtonMarkImage.Checked) {
                return EmSelectImage.MARK_SOURCE;
            }
            return EmSelectImage.SELECT_SOURCE;
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose( bool disposing ) {
            if( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region デザイナの生成したコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingMono));
            this.monoTorningPanel = new MonoTorningPanel();
            this.monoVignettingEffectPanel = new MonoVignettingEffectPanel();
            this.monoNoiseReductPanel = new MonoNoiseReductPanel();
            this.monoFilmGrainPanel = new MonoFilmGrainPanel();
            this.monoColorMixerPanel = new MonoColorMixerPanel();
            this.monoResidualNoisePanel = new MonoResidualNoisePanel();
            this.monoTotalAdjustPanel = new MonoTotalAdjustPanel();
            this.batchAdjustModePanel = new BatchAdjustModePanel();
            this.ctmCheckBoxToning = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxShadeff = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxNr = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxFlmGrn = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxCmx = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmShadowLabelCall = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmCheckBoxAdjust = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxResidual = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxToneCurve = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCmnButtonCancel = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmCmnButtonSave = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmGroupBoxImage = new LanveNor.Ui.Control.CtmGroupBox();
            this.ctmRadioButtonSelectImage = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRadioButtonMarkImage = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRadioButtonAllImage = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmShadowLabel1 = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmSppaSelectorH1 = new LanveNor.Ui.UiParts.CtmSppaSelectorH();
            this.ctmCheckBoxAspect = new LanveNor.Ui.Control.CtmCheckBox();
            this.aspectSettingPanel = new AspectSettingPanel();
            this.ctmCmnButtonMono = new LanveNor.Ui.Control.CtmCommonButton();
            this.ctmCmnButtonColor = new LanveNor.Ui.Control.CtmCommonButton();
            this.toneCurvePanel = new ToneCurvePanel();
            this.ctmCmnButtonAllOn = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmCmnButtonAllOff = new LanveNor.Ui.Control.CtmCmnButton();
            this.distortionPanel = new LanveNor.Ui.Forms.DistortionPanel();
            this.diffractionCorrectionPanel = new LanveNor.Ui.Forms.DiffractionCorrectionPanel();
            this.vignettingCorrectionPanel = new LanveNor.Ui.Forms.VignettingCorrectionPanel();
            this.colorShadingPanel = new LanveNor.Ui.Forms.ColorShadingPanel();
            this.ctmCheckBoxDistortion = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxDiffractionCorrection = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxVignettingCorrection = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxColorShading = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmGroupBoxImage.SuspendLayout();
            this.SuspendLayout();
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
            // monoTorningPanel
            // 
            this.monoTorningPanel.BackColor = System.Drawing.Color.Transparent;
            this.monoTorningPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.monoTorningPanel.CbPaletteParam = null;
            this.monoTorningPanel.CbPaletteParamBatch = null;
            this.monoTorningPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.monoTorningPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
            this.monoTorningPanel.IsFirst = false;
            this.monoTorningPanel.Location = new System.Drawing.Point(954, 27);
            this.monoTorningPanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.monoTorningPanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.monoTorningPanel.Name = "monoTorningPanel";
            this.monoTorningPanel.PanelViewStatus = false;
            this.monoTorningPanel.setting = true;
            this.monoTorningPanel.Size = new System.Drawing.Size(239, 169);
            this.monoTorningPanel.TabIndex = 26;
            // 
            // monoVignettingEffectPanel
            // 
            this.monoVignettingEffectPanel.BackColor = System.Drawing.Color.Transparent;
            this.monoVignettingEffectPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.monoVignettingEffectPanel.CbPaletteParam = null;
            this.monoVignettingEffectPanel.CbPaletteParamBatch = null;
            this.monoVignettingEffectPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.monoVignettingEffectPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
            this.monoVignettingEffectPanel.Id = ((LanveNor.Common.EAdjustmentParameters)(0));
            this.monoVignettingEffectPanel.IsFirst = false;
            this.monoVignettingEffectPanel.Location = new System.Drawing.Point(713, 266);
            this.monoVignettingEffectPanel.MaximumSize = new System.Drawing.Size(236, 153);
            this.monoVignettingEffectPanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.monoVignettingEffectPanel.Name = "monoVignettingEffectPanel";
            this.monoVignettingEffectPanel.PanelViewStatus = false;
            this.monoVignettingEffectPanel.setting = true;
            this.monoVignettingEffectPanel.Size = new System.Drawing.Size(239, 153);
            this.monoVignettingEffectPanel.TabIndex = 22;
            // 
            // monoNoiseReductPanel
            // 
            this.monoNoiseReductPanel.BackColor = System.Drawing.Color.Transparent;
            this.monoNoiseReductPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.monoNoiseReductPanel.CbPaletteParam = null;
            this.monoNoiseReductPanel.CbPaletteParamBatch = null;
            this.monoNoiseReductPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.monoNoiseReductPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
            this.monoNoiseReductPanel.IsFirst = false;
            this.monoNoiseReductPanel.Location = new System.Drawing.Point(237, 331);
            this.monoNoiseReductPanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.monoNoiseReductPanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.monoNoiseReductPanel.Name = "monoNoiseReductPanel";
            this.monoNoiseReductPanel.PanelViewStatus = false;
            this.monoNoiseReductPanel.setting = true;
            this.monoNoiseReductPanel.Size = new System.Drawing.Size(239, 180);
            this.monoNoiseReductPanel.TabIndex = 10;
            // 
            // monoFilmGrainPanel
            // 
            this.monoFilmGrainPanel.BackColor = System.Drawing.Color.Transparent;
            this.monoFilmGrainPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.monoFilmGrainPanel.CbPaletteParam = null;
            this.monoFilmGrainPanel.CbPaletteParamBatch = null;
            this.monoFilmGrainPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.monoFilmGrainPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
            this.monoFilmGrainPanel.Id = ((LanveNor.Common.EAdjustmentParameters)(0));
            this.monoFilmGrainPanel.IsFirst = false;
            this.monoFilmGrainPanel.Location = new System.Drawing.Point(237, 182);
            this.monoFilmGrainPanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.monoFilmGrainPanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.monoFilmGrainPanel.Name = "monoFilmGrainPanel";
            this.monoFilmGrainPanel.PanelViewStatus = false;
            this.monoFilmGrainPanel.setting = true;
            this.monoFilmGrainPanel.Size = new System.Drawing.Size(239, 144);
            this.monoFilmGrainPanel.TabIndex = 8;
            // 
            // monoColorMixerPanel
            // 
            this.monoColorMixerPanel.BackColor = System.Drawing.Color.Transparent;
            this.monoColorMixerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.monoColorMixerPanel.CbPaletteParam = null;
            this.monoColorMixerPanel.CbPaletteParamBatch = null;
            this.monoColorMixerPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.monoColorMixerPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
            this.monoColorMixerPanel.IsFirst = false;
            this.monoColorMixerPanel.Location = new System.Drawing.Point(237, 27);
            this.monoColorMixerPanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.monoColorMixerPanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.monoColorMixerPanel.Name = "monoColorMixerPanel";
            this.monoColorMixerPanel.PanelViewStatus = false;
            this.monoColorMixerPanel.setting = true;
            this.monoColorMixerPanel.Size = new System.Drawing.Size(239, 143);
            this.monoColorMixerPanel.TabIndex = 6;
            // 
            // monoTotalAdjustPanel
            // 
            this.monoTotalAdjustPanel.BackColor = System.Drawing.Color.Transparent;
            this.monoTotalAdjustPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.monoTotalAdjustPanel.CbPaletteParam = null;
            this.monoTotalAdjustPanel.CbPaletteParamBatch = null;
            this.monoTotalAdjustPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.monoTotalAdjustPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
            this.monoTotalAdjustPanel.IsFirst = false;
            this.monoTotalAdjustPanel.Location = new System.Drawing.Point(0, 185);
            this.monoTotalAdjustPanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.monoTotalAdjustPanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.monoTotalAdjustPanel.Name = "monoTotalAdjustPanel";
            this.monoTotalAdjustPanel.PanelViewStatus = false;
            this.monoTotalAdjustPanel.setting = true;
            this.monoTotalAdjustPanel.Size = new System.Drawing.Size(239, 347);
            this.monoTotalAdjustPanel.TabIndex = 4;
            // 
            // monoResidualNoisePanel
            // 
            this.monoResidualNoisePanel.BackColor = System.Drawing.Color.Transparent;
            this.monoResidualNoisePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.monoResidualNoisePanel.CbPaletteParam = null;
            this.monoResidualNoisePanel.CbPaletteParamBatch = null;
            this.monoResidualNoisePanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.monoResidualNoisePanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
            this.monoResidualNoisePanel.IsFirst = false;
            this.monoResidualNoisePanel.Location = new System.Drawing.Point(0, 110);
            this.monoResidualNoisePanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.monoResidualNoisePanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.monoResidualNoisePanel.Name = "monoResidualNoisePanel";
            this.monoResidualNoisePanel.PanelViewStatus = false;
            this.monoResidualNoisePanel.setting = true;
            this.monoResidualNoisePanel.Size = new System.Drawing.Size(239, 92);
            this.monoResidualNoisePanel.TabIndex = 2;
            // 
            // batchAdjustModePanel
            // 
            this.batchAdjustModePanel.BackColor = System.Drawing.Color.Transparent;
            this.batchAdjustModePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.batchAdjustModePanel.CbAdjustParamBatch = null;
            this.batchAdjustModePanel.CbPaletteParam = null;
            this.batchAdjustModePanel.CbPaletteParamBatch = null;
            this.batchAdjustModePanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR;
            this.batchAdjustModePanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_Both;
            this.batchAdjustModePanel.Id = ((LanveNor.Common.EAdjustmentParameters)(0));
            this.batchAdjustModePanel.IsFirst = false;
            this.batchAdjustModePanel.Location = new System.Drawing.Point(9, 60);
            this.batchAdjustModePanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.batchAdjustModePanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.batchAdjustModePanel.Name = "batchAdjustModePanel";
            this.batchAdjustModePanel.PanelViewStatus = false;
            this.batchAdjustModePanel.setting = true;
            this.batchAdjustModePanel.SettingChange = false;
            this.batchAdjustModePanel.Size = new System.Drawing.Size(239, 52);
            this.batchAdjustModePanel.TabIndex = 0;
            // 
            // ctmCheckBoxToning
            // 
            this.ctmCheckBoxToning.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxToning.Checked = true;
            this.ctmCheckBoxToning.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxToning.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxToning.Image")));
            this.ctmCheckBoxToning.Location = new System.Drawing.Point(957, 31);
            this.ctmCheckBoxToning.Name = "ctmCheckBoxToning";
            this.ctmCheckBoxToning.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxToning.TabIndex = 25;
            this.ctmCheckBoxToning.Text = "E_STR_ADJ_TONING_TITLE";
            // 
            // ctmCheckBoxShadeff
            // 
            this.ctmCheckBoxShadeff.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxShadeff.Checked = true;
            this.ctmCheckBoxShadeff.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxShadeff.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxShadeff.Image")));
            this.ctmCheckBoxShadeff.Location = new System.Drawing.Point(718, 272);
            this.ctmCheckBoxShadeff.Name = "ctmCheckBoxShadeff";
            this.ctmCheckBoxShadeff.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxShadeff.TabIndex = 21;
            this.ctmCheckBoxShadeff.Text = "E_STR_ADJ_SHADEFF_TITLE";
            // 
            // ctmCheckBoxNr
            // 
            this.ctmCheckBoxNr.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxNr.Checked = true;
            this.ctmCheckBoxNr.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxNr.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxNr.Image")));
            this.ctmCheckBoxNr.Location = new System.Drawing.Point(242, 328);
            this.ctmCheckBoxNr.Name = "ctmCheckBoxNr";
            this.ctmCheckBoxNr.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxNr.TabIndex = 9;
            this.ctmCheckBoxNr.Text = "E_STR_ADJ_NR_TITLE";
            // 
            // ctmCheckBoxFlmGrn
            // 
            this.ctmCheckBoxFlmGrn.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxFlmGrn.Checked = true;
            this.ctmCheckBoxFlmGrn.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxFlmGrn.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxFlmGrn.Image")));
            this.ctmCheckBoxFlmGrn.Location = new System.Drawing.Point(242, 186);
            this.ctmCheckBoxFlmGrn.Name = "ctmCheckBoxFlmGrn";
            this.ctmCheckBoxFlmGrn.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxFlmGrn.TabIndex = 7;
            this.ctmCheckBoxFlmGrn.Text = "E_STR_ADJ_FLMGRN_TITLE";
            // 
            // ctmCheckBoxCmx
            // 
            this.ctmCheckBoxCmx.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxCmx.Checked = true;
            this.ctmCheckBoxCmx.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxCmx.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxCmx.Image")));
            this.ctmCheckBoxCmx.Location = new System.Drawing.Point(242, 31);
            this.ctmCheckBoxCmx.Name = "ctmCheckBoxCmx";
            this.ctmCheckBoxCmx.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxCmx.TabIndex = 5;
            this.ctmCheckBoxCmx.Text = "E_STR_ADJ_CMX_TITLE";
            // 
            // ctmShadowLabelCall
            // 
            this.ctmShadowLabelCall.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelCall.Location = new System.Drawing.Point(3, 28);
            this.ctmShadowLabelCall.Name = "ctmShadowLabelCall";
            this.ctmShadowLabelCall.Shadow = true;
            this.ctmShadowLabelCall.Size = new System.Drawing.Size(222, 19);
            this.ctmShadowLabelCall.TabIndex = 27;
            this.ctmShadowLabelCall.TabStop = false;
            this.ctmShadowLabelCall.Text = "E_STR_BATCH_CALL_SETTING";
            this.ctmShadowLabelCall.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelCall.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelCall.TextFont = new System.Drawing.Font("Verdana", 7F);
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
            // ctmCheckBoxToneCurve
            // 
            this.ctmCheckBoxToneCurve.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxToneCurve.Checked = true;
            this.ctmCheckBoxToneCurve.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxToneCurve.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxToneCurve.Image")));
            this.ctmCheckBoxToneCurve.Location = new System.Drawing.Point(479, 31);
            this.ctmCheckBoxToneCurve.Name = "ctmCheckBoxToneCurve";
            this.ctmCheckBoxToneCurve.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxToneCurve.TabIndex = 11;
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
            this.ctmCheckBoxDistortion.TabIndex = 15;
            this.ctmCheckBoxDistortion.Text = "E_STR_ADJ_DISTORTION_TITLE";
            // 
            // ctmCheckBoxDiffractionCorrection
            // 
            this.ctmCheckBoxDiffractionCorrection.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxDiffractionCorrection.Checked = true;
            this.ctmCheckBoxDiffractionCorrection.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxDiffractionCorrection.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxDiffractionCorrection.Image")));
            this.ctmCheckBoxDiffractionCorrection.Location = new System.Drawing.Point(718, 106);
            this.ctmCheckBoxDiffractionCorrection.Name = "ctmCheckBoxDiffractionCorrection";
            this.ctmCheckBoxDiffractionCorrection.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxDiffractionCorrection.TabIndex = 17;
            this.ctmCheckBoxDiffractionCorrection.Text = "E_STR_ADJ_DC_TITLE";
            // 
            // ctmCheckBoxVignettingCorrection
            // 
            this.ctmCheckBoxVignettingCorrection.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxVignettingCorrection.Checked = true;
            this.ctmCheckBoxVignettingCorrection.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxVignettingCorrection.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxVignettingCorrection.Image")));
            this.ctmCheckBoxVignettingCorrection.Location = new System.Drawing.Point(718, 155);
            this.ctmCheckBoxVignettingCorrection.Name = "ctmCheckBoxVignettingCorrection";
            this.ctmCheckBoxVignettingCorrection.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxVignettingCorrection.TabIndex = 19;
            this.ctmCheckBoxVignettingCorrection.Text = "E_STR_ADJ_VC_TITLE";
            // 
            // ctmCheckBoxColorShading
            // 
            this.ctmCheckBoxColorShading.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxColorShading.Checked = true;
            this.ctmCheckBoxColorShading.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxColorShading.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxColorShading.Image")));
            this.ctmCheckBoxColorShading.Location = new System.Drawing.Point(718, 392);
            this.ctmCheckBoxColorShading.Name = "ctmCheckBoxColorShading";
            this.ctmCheckBoxColorShading.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxColorShading.TabIndex = 23;
            this.ctmCheckBoxColorShading.Text = "E_STR_ADJ_COLOR_SHADING_TITLE";
            // 
            // ctmCmnButtonCancel
            // 
            this.ctmCmnButtonCancel.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonCancel.bFocusedMouseOperation = false;
            this.ctmCmnButtonCancel.bSeton = false;
            this.ctmCmnButtonCancel.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.clickImage")));
            this.ctmCmnButtonCancel.ePicerMode = ((LanveNor.Common.E_SELF_ADJ)(-1));
            this.ctmCmnButtonCancel.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonCancel.FlatStyle = FlatStyle.Flat;
            this.ctmCmnButtonCancel.Location = new System.Drawing.Point(1016, 648);
            this.ctmCmnButtonCancel.Name = "ctmCmnButtonCancel";
            this.ctmCmnButtonCancel.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.nonactive")));
            this.ctmCmnButtonCancel.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.onrolloverImage")));
            this.ctmCmnButtonCancel.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.onStayImage")));
            this.ctmCmnButtonCancel.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.rolloverImage")));
            this.ctmCmnButtonCancel.Size = new System.Drawing.Size(110, 22);
            this.ctmCmnButtonCancel.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.stayImage")));
            this.ctmCmnButtonCancel.Tab = false;
            this.ctmCmnButtonCancel.TabIndex = 7;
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
            this.ctmCmnButtonSave.bFocusedMouseOperation = false;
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
            this.ctmCmnButtonSave.Size = new System.Drawing.Size(180, 23);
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
            // ctmGroupBoxImage
            // 
            this.ctmGroupBoxImage.BackColor = System.Drawing.Color.Transparent;
            this.ctmGroupBoxImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmGroupBoxImage.Controls.Add(this.ctmRadioButtonSelectImage);
            this.ctmGroupBoxImage.Controls.Add(this.ctmRadioButtonMarkImage);
            this.ctmGroupBoxImage.Controls.Add(this.ctmRadioButtonAllImage);
            this.ctmGroupBoxImage.Location = new System.Drawing.Point(238, 611);
            this.ctmGroupBoxImage.Name = "ctmGroupBoxImage";
            this.ctmGroupBoxImage.Size = new System.Drawing.Size(200, 60);
            this.ctmGroupBoxImage.TabIndex = 29;
            this.ctmGroupBoxImage.TabStop = false;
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
            this.ctmRadioButtonSelectImage.usItemNo = ((ushort)(0));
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
            this.ctmRadioButtonMarkImage.usItemNo = ((ushort)(0));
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
            this.ctmRadioButtonAllImage.usItemNo = ((ushort)(0));
            // 
            // ctmShadowLabel1
            // 
            this.ctmShadowLabel1.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabel1.fAlignment = 0F;
            this.ctmShadowLabel1.Location = new System.Drawing.Point(26, 615);
            this.ctmShadowLabel1.Name = "ctmShadowLabel1";
            this.ctmShadowLabel1.Shadow = true;
            this.ctmShadowLabel1.Size = new System.Drawing.Size(150, 13);
            this.ctmShadowLabel1.TabIndex = 32;
            this.ctmShadowLabel1.TabStop = false;
            this.ctmShadowLabel1.Text = "E_STR_BATCH_SAVE_STG_TARGET";
            this.ctmShadowLabel1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabel1.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabel1.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmSppaSelectorH1
            // 
            this.ctmSppaSelectorH1.bLastSetting = false;
            this.ctmSppaSelectorH1.eSelectedGroup = LanveNor.Common.E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG;
            this.ctmSppaSelectorH1.Location = new System.Drawing.Point(26, 630);
            this.ctmSppaSelectorH1.Name = "ctmSppaSelectorH1";
            this.ctmSppaSelectorH1.Size = new System.Drawing.Size(191, 12);
            this.ctmSppaSelectorH1.TabIndex = 31;
            this.ctmSppaSelectorH1.TabStop = false;
            // 
            // ctmCheckBoxAspect
            // 
            this.ctmCheckBoxAspect.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxAspect.Checked = true;
            this.ctmCheckBoxAspect.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxAspect.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxAspect.Image")));
            this.ctmCheckBoxAspect.Location = new System.Drawing.Point(480, 472);
            this.ctmCheckBoxAspect.Name = "ctmCheckBoxAspect";
            this.ctmCheckBoxAspect.Size = new System.Drawing.Size(222, 19);
            this.ctmCheckBoxAspect.TabIndex = 13;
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
            this.aspectSettingPanel.Location = new System.Drawing.Point(475, 462);
            this.aspectSettingPanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.aspectSettingPanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.aspectSettingPanel.Name = "aspectSettingPanel";
            this.aspectSettingPanel.PanelViewStatus = false;
            this.aspectSettingPanel.setting = true;
            this.aspectSettingPanel.Size = new System.Drawing.Size(239, 69);
            this.aspectSettingPanel.TabIndex = 14;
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
            this.ctmCmnButtonMono.Location = new System.Drawing.Point(597, 2);
            this.ctmCmnButtonMono.Name = "ctmCmnButtonMono";
            this.ctmCmnButtonMono.Size = new System.Drawing.Size(596, 21);
            this.ctmCmnButtonMono.TabIndex = 36;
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
            this.ctmCmnButtonColor.imageClick = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMono.imageClick")));
            this.ctmCmnButtonColor.imageNoActive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMono.imageNoActive")));
            this.ctmCmnButtonColor.imageOnRollover = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMono.imageOnRollover")));
            this.ctmCmnButtonColor.imageOnStay = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMono.imageOnStay")));
            this.ctmCmnButtonColor.imageRollover = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMono.imageRollover")));
            this.ctmCmnButtonColor.imageStay = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMono.imageStay")));
            this.ctmCmnButtonColor.Location = new System.Drawing.Point(0, 0);
            this.ctmCmnButtonColor.Name = "ctmCmnButtonColor";
            this.ctmCmnButtonColor.Size = new System.Drawing.Size(596, 21);
            this.ctmCmnButtonColor.TabIndex = 35;
            this.ctmCmnButtonColor.TabStop = false;
            this.ctmCmnButtonColor.Text = "E_STR_ADJ_TAB_COLOR";
            this.ctmCmnButtonColor.Click += new System.EventHandler(this.ctmCmnButtonColor_Click);
            // 
            // toneCurvePanel
            // 
            this.toneCurvePanel.BackColor = System.Drawing.Color.Transparent;
            this.toneCurvePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toneCurvePanel.CbPaletteParam = null;
            this.toneCurvePanel.CbPaletteParamBatch = null;
            this.toneCurvePanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO;
            this.toneCurvePanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
            this.toneCurvePanel.IsFirst = false;
            this.toneCurvePanel.Location = new System.Drawing.Point(476, 27);
            this.toneCurvePanel.MaximumSize = new System.Drawing.Size(236, 600);
            this.toneCurvePanel.MinimumSize = new System.Drawing.Size(239, 0);
            this.toneCurvePanel.Name = "toneCurvePanel";
            this.toneCurvePanel.PanelViewStatus = false;
            this.toneCurvePanel.setting = true;
            this.toneCurvePanel.Size = new System.Drawing.Size(239, 403);
            this.toneCurvePanel.TabIndex = 12;
            // 
            // distortionPanel
            // 
            this.distortionPanel.BackColor = System.Drawing.Color.Transparent;
            this.distortionPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.distortionPanel.CbPaletteParam = null;
            this.distortionPanel.CbPaletteParamBatch = null;
            this.distortionPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO;
            this.distortionPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
            this.distortionPanel.IsFirst = false;
            this.distortionPanel.Location = new System.Drawing.Point(715, 27);
            this.distortionPanel.MaximumSize = new System.Drawing.Size(237, 74);
            this.distortionPanel.MinimumSize = new System.Drawing.Size(237, 74);
            this.distortionPanel.Name = "distortionPanel";
            this.distortionPanel.PanelViewStatus = false;
            this.distortionPanel.setting = true;
            this.distortionPanel.Size = new System.Drawing.Size(237, 74);
            this.distortionPanel.TabIndex = 16;
            // 
            // diffractionCorrectionPanel
            // 
            this.diffractionCorrectionPanel.BackColor = System.Drawing.Color.Transparent;
            this.diffractionCorrectionPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.diffractionCorrectionPanel.CbPaletteParam = null;
            this.diffractionCorrectionPanel.CbPaletteParamBatch = null;
            this.diffractionCorrectionPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO;
            this.diffractionCorrectionPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
            this.diffractionCorrectionPanel.IsFirst = false;
            this.diffractionCorrectionPanel.Location = new System.Drawing.Point(715, 99);
            this.diffractionCorrectionPanel.MaximumSize = new System.Drawing.Size(237, 50);
            this.diffractionCorrectionPanel.MinimumSize = new System.Drawing.Size(237, 50);
            this.diffractionCorrectionPanel.Name = "diffractionCorrectionPanel";
            this.diffractionCorrectionPanel.PanelViewStatus = false;
            this.diffractionCorrectionPanel.setting = true;
            this.diffractionCorrectionPanel.Size = new System.Drawing.Size(237, 50);
            this.diffractionCorrectionPanel.TabIndex = 18;
            // 
            // vignettingCorrectionPanel
            // 
            this.vignettingCorrectionPanel.BackColor = System.Drawing.Color.Transparent;
            this.vignettingCorrectionPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.vignettingCorrectionPanel.CbPaletteParam = null;
            this.vignettingCorrectionPanel.CbPaletteParamBatch = null;
            this.vignettingCorrectionPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO;
            this.vignettingCorrectionPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
            this.vignettingCorrectionPanel.IsFirst = false;
            this.vignettingCorrectionPanel.Location = new System.Drawing.Point(715, 150);
            this.vignettingCorrectionPanel.MaximumSize = new System.Drawing.Size(239, 117);
            this.vignettingCorrectionPanel.MinimumSize = new System.Drawing.Size(239, 117);
            this.vignettingCorrectionPanel.Name = "vignettingCorrectionPanel";
            this.vignettingCorrectionPanel.PanelViewStatus = false;
            this.vignettingCorrectionPanel.setting = true;
            this.vignettingCorrectionPanel.Size = new System.Drawing.Size(239, 117);
            this.vignettingCorrectionPanel.TabIndex = 20;
            // 
            // colorShadingPanel
            // 
            this.colorShadingPanel.BackColor = System.Drawing.Color.Transparent;
            this.colorShadingPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.colorShadingPanel.CbPaletteParam = null;
            this.colorShadingPanel.CbPaletteParamBatch = null;
            this.colorShadingPanel.eAdjustParamProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO;
            this.colorShadingPanel.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
            this.colorShadingPanel.IsFirst = false;
            this.colorShadingPanel.Location = new System.Drawing.Point(715, 386);
            this.colorShadingPanel.MaximumSize = new System.Drawing.Size(237, 118);
            this.colorShadingPanel.MinimumSize = new System.Drawing.Size(237, 118);
            this.colorShadingPanel.Name = "colorShadingPanel";
            this.colorShadingPanel.PanelViewStatus = false;
            this.colorShadingPanel.setting = true;
            this.colorShadingPanel.Size = new System.Drawing.Size(237, 118);
            this.colorShadingPanel.TabIndex = 24;
            // 
            // SettingMono
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
            this.BackgroundImage = global::LanveNor.Properties.Resources.setting_dialog_mono;
            this.Controls.Add(this.ctmCmnButtonMono);
            this.Controls.Add(this.ctmCmnButtonColor);
            this.Controls.Add(this.ctmCheckBoxAspect);
            this.Controls.Add(this.aspectSettingPanel);
            this.Controls.Add(this.ctmShadowLabel1);
            this.Controls.Add(this.ctmSppaSelectorH1);
            this.Controls.Add(this.ctmGroupBoxImage);
            this.Controls.Add(this.batchAdjustModePanel);
            this.Controls.Add(this.ctmCheckBoxToning);
            this.Controls.Add(this.ctmCheckBoxShadeff);
            this.Controls.Add(this.ctmCheckBoxNr);
            this.Controls.Add(this.ctmCheckBoxFlmGrn);
            this.Controls.Add(this.ctmCheckBoxCmx);
            this.Controls.Add(this.ctmShadowLabelCall);
            this.Controls.Add(this.ctmCheckBoxAdjust);
            this.Controls.Add(this.ctmCheckBoxResidual);
            this.Controls.Add(this.ctmCheckBoxToneCurve);
            this.Controls.Add(this.ctmCheckBoxDistortion);
            this.Controls.Add(this.ctmCheckBoxDiffractionCorrection);
            this.Controls.Add(this.ctmCheckBoxVignettingCorrection);
            this.Controls.Add(this.ctmCheckBoxColorShading);
            this.Controls.Add(this.ctmCmnButtonCancel);
            this.Controls.Add(this.ctmCmnButtonSave);
            this.Controls.Add(this.monoFilmGrainPanel);
            this.Controls.Add(this.monoColorMixerPanel);
            this.Controls.Add(this.monoVignettingEffectPanel);
            this.Controls.Add(this.monoNoiseReductPanel);
            this.Controls.Add(this.monoTorningPanel);
            this.Controls.Add(this.monoTotalAdjustPanel);
            this.Controls.Add(this.monoResidualNoisePanel);
            this.Controls.Add(this.toneCurvePanel);
            this.Controls.Add(this.ctmCmnButtonAllOn);
            this.Controls.Add(this.ctmCmnButtonAllOff);
            this.Controls.Add(this.distortionPanel);
            this.Controls.Add(this.diffractionCorrectionPanel);
            this.Controls.Add(this.vignettingCorrectionPanel);
            this.Controls.Add(this.colorShadingPanel);
            this.Name = "SettingMono";
            this.Size = new System.Drawing.Size(1192, 682);
            this.Load += new System.EventHandler(this.SettingMono_Load);
            this.ctmGroupBoxImage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
