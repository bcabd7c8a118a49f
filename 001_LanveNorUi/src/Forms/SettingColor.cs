using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;

namespace LanveNor.Ui.Forms
{
    public partial class SettingColor : UserControl
    {
        #region メンバ変数
        private LanveNor.Ui.View.CtmListView ctmListView; 
        protected cbClassPaletteParamChangeBatch m_CbPaletteParamBatch;
        protected cbClassAdjustParamChangeBatch m_CbAdjustParamBatch;
        private ClassDllCapabilityData m_clsDllCapabilityData;
        private ClassAdjustmentParameters m_clsAdjustmentParameters;
        private BatchSettingDialog m_Owner;
        //バッチ設定ダイアログの初期値設定変更
        public bool m_batchSetting = false;
        #endregion メンバ変数

        #region プロパティ
        //バッチ設定ダイアログの初期値設定変更
        public bool batchSetting
        {
            set
            {
                this.SuspendLayout();
                m_batchSetting = value;

                batchAdjustModePanel.batchSetting = true;
                totalAdjustPanel.batchSetting = true;
                residualNoisePanel.batchSetting = true;
                highlightCorrectPanel.batchSetting = true;
                whiteBalancePanel.batchSetting = true;
                colorModePanel.batchSetting = true;
                colorAdjustPanel.batchSetting = true;
                noiseReductPanel.batchSetting = true;
                chromaticAberratePanel.batchSetting = true;
                fringeCorrectPanel.batchSetting = true;
                aspectSettingPanel.batchSetting = true;
                ghostColorPanel.batchSetting = true;
                toneCurvePanel.batchSetting = true;
                this.ResumeLayout(false);
            }
        }
        /// <summary>
        /// Dllケーパビリティ
        /// </summary>
        public ClassDllCapabilityData Capability
        {
            set
            {
                batchAdjustModePanel.CapabilityData = value;
                // The designer already sets this flag to true. Here it is set again just before
                // this panel's CapabilityData is assigned.
                totalAdjustPanel.setting = true;
                totalAdjustPanel.CapabilityData = value;
                residualNoisePanel.CapabilityData = value;
                highlightCorrectPanel.CapabilityData = value;
                whiteBalancePanel.CapabilityData = value;
                colorModePanel.CapabilityData = value;
                colorAdjustPanel.CapabilityData = value;
                noiseReductPanel.CapabilityData = value;
                chromaticAberratePanel.CapabilityData = value;
                fringeCorrectPanel.CapabilityData = value;
                aspectSettingPanel.CapabilityData = value;
                ghostColorPanel.CapabilityData = value;
                toneCurvePanel.CapabilityData = value;
                distortionPanel.CapabilityData = value;
                diffractionCorrectionPanel.CapabilityData = value;
                vignettingCorrectionPanel.CapabilityData = value;
                colorShadingPanel.CapabilityData = value;
                // This is stored last for use by cbPaletteParamChangeBatch.
                m_clsDllCapabilityData = value;
            }
        }
        /// <summary>
        /// 現像パラメータ
        /// </summary>
        public ClassAdjustmentParameters AdjustParam
        {
            set
            {
                batchAdjustModePanel.AdjustParam = value;
                totalAdjustPanel.AdjustParam = value;
                residualNoisePanel.AdjustParam = value;
                highlightCorrectPanel.AdjustParam = value;
                whiteBalancePanel.AdjustParam = value;
                colorModePanel.AdjustParam = value;
                colorAdjustPanel.AdjustParam = value;
                noiseReductPanel.AdjustParam = value;
                chromaticAberratePanel.AdjustParam = value;
                fringeCorrectPanel.AdjustParam = value;
                aspectSettingPanel.AdjustParam = value;
                ghostColorPanel.AdjustParam = value;
	            
	            // The process mode is set to BOTH only after the first twelve panels have been
	            // given the value. The tone curve and the four lens-correction panels below
	            // receive it with that mode.
	            ClassAdjustmentParameters w_param;
		        w_param = value;
                w_param.eProcessMode = Common.EProcessMode.E_PROCESS_MODE_COLOR;
	            
                toneCurvePanel.AdjustParam = w_param;
                distortionPanel.AdjustParam = w_param;
                diffractionCorrectionPanel.AdjustParam = w_param;
                vignettingCorrectionPanel.AdjustParam = w_param;
                colorShadingPanel.AdjustParam = w_param;
                // This is the object that setUpdateAdjust later edits and hands to the progress
                // dialog.
                m_clsAdjustmentParameters = value;
                // Every reassignment resets the mode panel's change flag, including the one from
                // cbAdjustParamChangeBatch.
                batchAdjustModePanel.SettingChange = false;
            }
        }

        public cbClassPaletteParamChangeBatch CbPaletteParamBatch
        {
            set
            {
                batchAdjustModePanel.CbPaletteParamBatch = value;
                totalAdjustPanel.CbPaletteParamBatch = value;
                residualNoisePanel.CbPaletteParamBatch = value;
                highlightCorrectPanel.CbPaletteParamBatch = value;
                whiteBalancePanel.CbPaletteParamBatch = value;
                colorModePanel.CbPaletteParamBatch = value;
                colorAdjustPanel.CbPaletteParamBatch = value;
                noiseReductPanel.CbPaletteParamBatch = value;
                chromaticAberratePanel.CbPaletteParamBatch = value;
                fringeCorrectPanel.CbPaletteParamBatch = value;
                aspectSettingPanel.CbPaletteParamBatch = value;
                ghostColorPanel.CbPaletteParamBatch = value;
                toneCurvePanel.CbPaletteParamBatch = value;
                distortionPanel.CbPaletteParamBatch = value;
                diffractionCorrectionPanel.CbPaletteParamBatch = value;
                vignettingCorrectionPanel.CbPaletteParamBatch = value;
                colorShadingPanel.CbPaletteParamBatch = value;
            }
        }

        /// <summary>
        /// パレット値変更
        /// </summary>
        /// <param name="id">調整値のID</param>
        /// <param name="param">変更値</param>
        private void cbPaletteParamChangeBatch(EAdjustmentParameters id, AdjustChangeParam param)
        {
            // This writes into the parameters and capability data stored by AdjustParam and
            // Capability, so both must be set before any panel raises this callback.
            AdjustPaletteModifyControl.setPaletteParam(id, param, m_clsAdjustmentParameters, m_clsDllCapabilityData);
            // Any palette edit marks the batch preset in the mode panel as untitled.
            batchAdjustModePanel.setUntitled();
        }

        /// <summary>
        /// 現像パラメータが変更した時発生するコールバック
        /// </summary>
        private void cbAdjustParamChangeBatch()
        {
            // Reassigning the stored parameters pushes them back through every panel so that they
            // all show the same state.
            AdjustParam = m_clsAdjustmentParameters;
        }
        #endregion プロパティ

        #region コンストラクタ
        /// <summary>
        /// These are the adjustment IDs handed to the progress dialog. The list is rebuilt by
        /// setUpdateAdjust before each run.
        /// </summary>
        private List<EAdjustmentParameters> updataAdjust = new List<EAdjustmentParameters>();
        /// <summary>
        /// 配色パターン設定
        /// </summary>
        /// <param name="owner">owner</param>
        public SettingColor(BatchSettingDialog owner, Ui.View.CtmListView clv)
        {
            InitializeComponent();
            this.m_Owner = owner;
            this.ctmListView = clv;
            this.batchAdjustModePanel.mono = false;
            // The delegates are only created here. The panels do not receive them until
            // setCbPaletteParamBatch is called.
            this.m_CbPaletteParamBatch = new cbClassPaletteParamChangeBatch(this.cbPaletteParamChangeBatch);
            this.m_CbAdjustParamBatch = new cbClassAdjustParamChangeBatch(this.cbAdjustParamChangeBatch);

            // モノクローム、カラータブ 表示
            ctmCmnButtonColor.bTabMode = true;
            ctmCmnButtonColor.bTabStatus = true;
            ctmCmnButtonMono.bTabMode = true;
            ctmCmnButtonMono.bTabStatus = false;
            // This replaces the standard group set by the designer, so the progress dialog gets
            // the batch group unless the user picks another.
            ctmSppaSelectorH1.eSelectedGroup = E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG;
        }
        /// <summary>
        /// This connects the palette and adjust callbacks to every panel. The callbacks touch the
        /// stored parameters, so call it after AdjustParam and Capability are set.
        /// </summary>
        public void setCbPaletteParamBatch()
        {
            CbPaletteParamBatch = m_CbPaletteParamBatch;
            batchAdjustModePanel.CbAdjustParamBatch = m_CbAdjustParamBatch;

        }
        #endregion //コンストラクタ
        private void SettingColor_Load(object sender, EventArgs e)
        {
            ctmRadioButtonAllImage.Checked = false;
            ctmRadioButtonMarkImage.Checked = false;
            ctmRadioButtonSelectImage.Checked = false;
            ctmRadioButtonAllImage.Enabled = false;
            ctmRadioButtonMarkImage.Enabled = false;
            ctmRadioButtonSelectImage.Enabled = false;
            //画像が選択されているかを調べる
            if (m_Owner.getFileCount(EmSelectImage.ALL_SOURCE, false) != 0)
            {
                ctmRadioButtonAllImage.Checked = true;
                ctmRadioButtonAllImage.Enabled = true;
            }
            if (m_Owner.getFileCount(EmSelectImage.MARK_SOURCE, false) != 0)
            {
                ctmRadioButtonAllImage.Checked = false;
                ctmRadioButtonMarkImage.Enabled = true;
                ctmRadioButtonMarkImage.Checked = true;
            }
            if (m_Owner.getFileCount(EmSelectImage.SELECT_SOURCE, false) != 0)
            {
                ctmRadioButtonAllImage.Checked = false;
                ctmRadioButtonMarkImage.Checked = false;
                ctmRadioButtonSelectImage.Enabled = true;
                ctmRadioButtonSelectImage.Checked = true;
            }
            // If every source is empty, no radio button is checked and Save is disabled. This is
            // why getImageKind can fall back to the selected source.
            if (!ctmRadioButtonAllImage.Enabled
                && !ctmRadioButtonMarkImage.Enabled
                && !ctmRadioButtonSelectImage.Enabled)
            {
                ctmCmnButtonSave.Enabled = false;
            }
            else
            {
                ctmCmnButtonSave.Enabled = true;
            }
        }
        private void ctmCmnButtonColor_Click(object sender, EventArgs e)
        {
            m_Owner.viewColor();
        }
        private void ctmCmnButtonMono_Click(object sender, EventArgs e)
        {
            m_Owner.viewMono();
        }
        private void ctmCmnButtonCancel_Click(object sender, EventArgs e)
        {
            m_Owner.cancel();
        }
        private void ctmCmnButtonSave_Click(object sender, EventArgs e)
        {
            // When the progress dialog is cancelled, the view that fileUpdate hid is shown again
            // and the settings dialog stays open. Otherwise the owner exits.
            if( ! this.fileUpdate() )
            {
                m_Owner.viewShow();
                return ;
            }
            m_Owner.exit();
        }

        private void ctmCmnButtonAllOn_Click(object sender, EventArgs e)
        {
            // This covers the same sixteen checkboxes that setUpdateAdjust reads. Keep the two
            // lists and All Off in step.
            ctmCheckBoxAspect.Checked = true;
            ctmCheckBoxAdjust.Checked = true;
            ctmCheckBoxResidual.Checked = true;
            ctmCheckBoxGhost.Checked = true;
            ctmCheckBoxColMode.Checked = true;
            ctmCheckBoxFc.Checked = true;
            ctmCheckBoxToneCurve.Checked = true;
            ctmCheckBoxWb.Checked = true;
            ctmCheckBoxHlc.Checked = true;
            ctmCheckBoxCb.Checked = true;
            ctmCheckBoxNr.Checked = true;
            ctmCheckBoxCa.Checked = true;
            ctmCheckBoxDistortion.Checked = true;
            ctmCheckBoxDiffractionCorrection.Checked = true;
            ctmCheckBoxVignettingCorrection.Checked = true;
            ctmCheckBoxColorShading.Checked = true;
        }

        private void ctmCmnButtonAllOff_Click(object sender, EventArgs e)
        {
            // This clears the same sixteen checkboxes as All On. With all of them off, the update
            // list is empty.
            ctmCheckBoxAspect.Checked = false;
            ctmCheckBoxAdjust.Checked = false;
            ctmCheckBoxResidual.Checked = false;
            ctmCheckBoxGhost.Checked = false;
            ctmCheckBoxColMode.Checked = false;
            ctmCheckBoxFc.Checked = false;
            ctmCheckBoxToneCurve.Checked = false;
            ctmCheckBoxWb.Checked = false;
            ctmCheckBoxHlc.Checked = false;
            ctmCheckBoxCb.Checked = false;
            ctmCheckBoxNr.Checked = false;
            ctmCheckBoxCa.Checked = false;
            ctmCheckBoxDistortion.Checked = false;
            ctmCheckBoxDiffractionCorrection.Checked = false;
            ctmCheckBoxVignettingCorrection.Checked = false;
            ctmCheckBoxColorShading.Checked = false;
        }

        /// <summary>
        /// 画像の更新
        /// </summary>
        /// <returns>復帰値</returns>
        private bool fileUpdate()
        {
            ClassAdjustmentParameters clsAdjustmentParametersCopy = new ClassAdjustmentParameters();
            List<int> fileList = new List<int>();
            EmSelectImage imageKind;
            imageKind = this.getImageKind();
            // The file list is built from the radio selection before the view is hidden and before
            // the progress dialog starts.
            m_Owner.makeFileList(imageKind, fileList, false);

            m_Owner.viewHide();
            // This must run before the dialog is built, so that the parameters and updataAdjust
            // passed to it reflect the current panel state.
            setUpdateAdjust();

            ProgressStatusDialogBatch dialog = new ProgressStatusDialogBatch(ctmListView, fileList, m_clsAdjustmentParameters, EmColor.COLOR, updataAdjust,this.ctmSppaSelectorH1.eSelectedGroup);
            // Forms shown with ShowDialog are not disposed when they close, so both paths dispose
            // the dialog. Only Cancel counts as failure.
            if (dialog.ShowDialog(this) == DialogResult.Cancel)
            {
				dialog.Dispose();
                return false;
            }
			dialog.Dispose();
            return true;
        }

        /// <summary>
        /// 更新する調整項目の設定
        /// </summary>
        private void setUpdateAdjust()
        {
            // The panel selections are written into the parameters whether or not their checkboxes
            // are ticked. The checkboxes only decide which IDs go into updataAdjust.
            EWhiteBalancePreset tmpWb = whiteBalancePanel.getSelectedIndex();
            m_clsAdjustmentParameters.eWhiteBalancePreset = tmpWb;

            EColorMode tmpCol = colorModePanel.getSelectedIndex();
            m_clsAdjustmentParameters.eColorMode = tmpCol;

            EColorModeDuoTone tmpColDou = colorModePanel.getSelectedIndexDuoTone();
            m_clsAdjustmentParameters.eDuoTonePreset = tmpColDou;

            int iChromaColor = noiseReductPanel.getChromaNoiseColor();
            m_clsAdjustmentParameters.srChromaNoiseColor.slNum = iChromaColor;

            int iLumaColor = noiseReductPanel.getLumaNoiseColor();
            m_clsAdjustmentParameters.srLumaNoiseColor.slNum = iLumaColor;

            int iBandingColor = noiseReductPanel.getBandingNoiseColor();
            m_clsAdjustmentParameters.srBandingNoiseColor.slNum = iBandingColor;

            // Black-and-white mode overwrites the colour-only values with neutral settings. Colour
            // adjust red, green and blue go to the midpoint 0x8000. The tone curve goes to the
            // straight preset, with its five range sliders evenly spaced at 0, 64, 128, 192 and
            // 255 and all four curve points at zero.
            if (tmpCol == EColorMode.E_COLOR_MODE_MONOCHROME)
            {
                m_clsAdjustmentParameters.eWhiteBalancePreset = EWhiteBalancePreset.E_WB_MONOCHROME;
                m_clsAdjustmentParameters.srSaturationColor.slNum = (short)0;
                m_clsAdjustmentParameters.srX3FillLightColor.slNum = (short)0;
                m_clsAdjustmentParameters.usColorAdjustRed = (ushort)0x8000;
                m_clsAdjustmentParameters.usColorAdjustGreen = (ushort)0x8000;
                m_clsAdjustmentParameters.usColorAdjustBlue = (ushort)0x8000;
                m_clsAdjustmentParameters.eToneCurveEditorStringColor = enTornCurveEditorPreset.TCE_PRESET_STRAIGHT;
                m_clsAdjustmentParameters.usToneCurveEditorRangeSlider1st = (ushort)0;
                m_clsAdjustmentParameters.usToneCurveEditorRangeSlider2nd = (ushort)0x40;
                m_clsAdjustmentParameters.usToneCurveEditorRangeSlider3rd = (ushort)0x80;
                m_clsAdjustmentParameters.usToneCurveEditorRangeSlider4th = (ushort)0xC0;
                m_clsAdjustmentParameters.usToneCurveEditorRangeSlider5th = (ushort)0xFF;
                m_clsAdjustmentParameters.srShadowCurve.slNum = (short)0;
                m_clsAdjustmentParameters.srDarkCurve.slNum = (short)0;
                m_clsAdjustmentParameters.srLightCurve.slNum = (short)0;
                m_clsAdjustmentParameters.srHighlightCurve.slNum = (short)0;
            }
            else
            {
                // In any mode other than black-and-white, the duo-tone preset is replaced with the
                // delete value, whatever the colour mode panel offered.
                m_clsAdjustmentParameters.eDuoTonePreset = EColorModeDuoTone.E_DOUT_DELETE;
            }
            // updataAdjust is a field that is rebuilt on every save. Clearing it keeps IDs from an
            // earlier, cancelled attempt out of this run, and each ID is added at most once per
            // call.
            updataAdjust.Clear();

            // 詳細調整
            if (ctmCheckBoxResidual.Checked)
            {
                // The detail checkbox contributes only the process-mode ID.
                updataAdjust.Add(EAdjustmentParameters.E_FID_eProcessMode);
            }
            // 微調整
            if (ctmCheckBoxAdjust.Checked)
            {
                updataAdjust.Add(EAdjustmentParameters.E_FID_srExposureColor);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srContrastColor);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srShadowColor);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srHighlightColor);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srSaturationColor);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srSharpnessColor);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srX3FillLightColor);
                updataAdjust.Add(EAdjustmentParameters.E_FID_bColorHPCorrectionSwitch);
            }
            // 白飛び補正
            if (ctmCheckBoxHlc.Checked)
            {
                updataAdjust.Add(EAdjustmentParameters.E_FID_srHighlightCorrection);
            }
            // WB調整
            if (ctmCheckBoxWb.Checked)
            {
                updataAdjust.Add(EAdjustmentParameters.E_FID_eWhiteBalancePreset);
                // This test reads the local tmpWb, which still holds the panel's choice. The
                // black-and-white branch above forces the stored preset to monochrome, but that does
                // not decide whether the temperature bias is listed.
                if(tmpWb == EWhiteBalancePreset.E_WB_COLOR_TEMP)
                {
                    updataAdjust.Add(EAdjustmentParameters.E_FID_srWhiteBalanceTemperature);
                }
            }
            // モード調整
            if (ctmCheckBoxColMode.Checked)            {
                updataAdjust.Add(EAdjustmentParameters.E_FID_eColorMode);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srX3FillLightColor);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srSaturationColor);
            }
            // 彩度・色味調整
            if (ctmCheckBoxCb.Checked)
            {
                updataAdjust.Add(EAdjustmentParameters.E_FID_usColorAdjustBlue);
            }
            // ノイズ除去
            if (ctmCheckBoxNr.Checked)
            {
                updataAdjust.Add(EAdjustmentParameters.E_FID_srLumaNoiseColor);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srChromaNoiseColor);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srBandingNoiseColor);
            }
            // 色収差調整
            if (ctmCheckBoxCa.Checked)
            {
                updataAdjust.Add(EAdjustmentParameters.E_FID_eColorAberrationSwitch);
            }
            //フリンジ補正
            if (ctmCheckBoxFc.Checked)
            {
                updataAdjust.Add(EAdjustmentParameters.E_FID_eDefringeSwitch);
            }
            //ゴースト低減
            if (ctmCheckBoxGhost.Checked)
            {
                updataAdjust.Add(EAdjustmentParameters.E_FID_usGCRemovalColor);
            }
            //アスペクト設定
            if (ctmCheckBoxAspect.Checked)
            {
                // The aspect setting is listed as a single ID.
                updataAdjust.Add(EAdjustmentParameters.E_FID_eAspectRatio);
            }
            //トーンカーブ
            if (ctmCheckBoxToneCurve.Checked)
            {
                updataAdjust.Add(EAdjustmentParameters.E_FID_pToneCurveEditorPointsColor);
                updataAdjust.Add(EAdjustmentParameters.E_FID_eToneCurveEditorStringColor);
                updataAdjust.Add(EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider1st);
                updataAdjust.Add(EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider2nd);
                updataAdjust.Add(EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider3rd);
                updataAdjust.Add(EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider4th);
                updataAdjust.Add(EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider5th);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srShadowCurve);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srDarkCurve);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srLightCurve);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srHighlightCurve);
            }
            //ディストーション
            if (ctmCheckBoxDistortion.Checked)
            {
                updataAdjust.Add(EAdjustmentParameters.E_FID_bDistortionProfileSwitchColor);
            }
            //回折補正
            if (ctmCheckBoxDiffractionCorrection.Checked)
            {
                updataAdjust.Add(EAdjustmentParameters.E_FID_bDiffractionSwitchColor);
            }
            //周辺補正
            if (ctmCheckBoxVignettingCorrection.Checked)
            {
                updataAdjust.Add(EAdjustmentParameters.E_FID_bVignettingProfileSwitchColor);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srVignettingManualAmountColor);
                updataAdjust.Add(EAdjustmentParameters.E_FID_srVignettingManualRadiusColor);

            }
            //カラーシェーディング補正
            if (ctmCheckBoxColorShading.Checked)
            {
                updataAdjust.Add(EAdjustmentParameters.E_FID_bShadingCorrectionSwitchColor);
            }
        }

        /// <summary>
        /// 画像の種類の取得
        /// </summary>
        /// <returns></returns>
        private EmSelectImage getImageKind()
        {
            // If no radio button is checked, this falls through to the selected source. Load
            // disables Save in that case.
            if (ctmRadioButtonAllImage.Checked)
            {
                return EmSelectImage.ALL_SOURCE;
            }
            else if (ctmRadioButtonMarkImage.Checked)
            {
                return EmSelectImage.MARK_SOURCE;
            }
            else
            {
                return EmSelectImage.SELECT_SOURCE;
            }
        }
    }
}
