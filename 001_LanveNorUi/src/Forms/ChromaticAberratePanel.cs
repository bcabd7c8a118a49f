/*
 * Edits the chromatic aberration settings of one adjustment palette: a lens profile checkbox, a
 * manual checkbox and four sliders (profile amount, red, blue, balance). CapabilityData has to be
 * assigned before anything else. It sets the slider ranges and picks the tooltip style. It also
 * picks one of two strategy pairs: a bitmask mode where profile and manual can both be on, or an
 * exclusive mode with only one switch at a time. AdjustParam then loads values into the controls
 * and enables the panel only when at least one relevant field is present. Each checkbox change
 * first updates m_eColorAberrationSwitchMode through setColorAberrationSwitchMode, then calls
 * changeColorAberrationSwitch, which syncs the controls and reports the mode through
 * CbPaletteParam or CbPaletteParamBatch.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Ui.Control;

using LanveNor.Common;
using LanveNor.UiParts;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.UiParts;


namespace LanveNor.Ui.Forms
{
    public partial class ChromaticAberratePanel : CtmPalettePanel
    {
        /// <summary>
        /// Standard tooltip on the lens profile checkbox, used for process versions below the
        /// CapabilityData threshold; it is created and cleared together with tpDispArea.
        /// </summary>
        private ToolTip tp = null;
        /// <summary>
        /// Tooltip that tp_Popup creates by hand while the cursor is inside tpDispArea;
        /// ctl_CommonMouseLeave disposes it and resets it to null.
        /// </summary>
        private ToolTip showTp = null;
        /// <summary>
        /// Invisible hover rectangle that tp_Popup and ctl_CommonMouseLeave test the cursor
        /// position against.
        /// </summary>
        private Panel tpDispArea = null;
        /// <summary>
        /// Tooltip style for process versions at or above the CapabilityData threshold; it replaces
        /// tp, showTp and tpDispArea.
        /// </summary>
        private CtmToolTip ctmToolTip = null;

        /// <summary>
        /// Help text loaded in InitToolTips and shown by both tp and showTp.
        /// </summary>
        private Manager.PreferenceManager.StringTxtData txtData;

        /// <summary>
        /// When true, the lens profile checkbox stays enabled in AdjustParam even when
        /// pLensProfileData is zero.
        /// </summary>
        public bool m_batchSetting;

        /// <summary>
        /// Write-only: stores the flag and also copies it into the inherited setting.
        /// </summary>
        public bool batchSetting
        {
            set
            {
                m_batchSetting = value;
                this.setting = value;

               

                reFormat();

            }
        }

        public void reFormat()
        {

        }

        /// <summary>
        /// Last value given to AdjustParam; changeColorAberrationSwitchSupportBoth reads its
        /// bCACorrectionEffect and bColorAberrationAllowedOFF flags, so in bitmask mode AdjustParam
        /// must run before any checkbox change.
        /// </summary>
        private Manager.ImageProcessingManager.ClassAdjustmentParameters adjustParam;

        //色収差補正 Mode
        private EColorAberrationSwitch m_eColorAberrationSwitchMode = EColorAberrationSwitch.E_ABERRATION_OFF;

        /// <summary>
        /// Strategy pair chosen in CapabilityData; both stay null until then, so checkbox events
        /// before CapabilityData cannot be handled.
        /// </summary>
        private Action changeColorAberrationSwitch = null;                    // 色収差補正切り替え変更時の処理
        private Action<EColorAberrationSwitch, Boolean> setColorAberrationSwitchMode = null;
        private bool isSupportColorAberrationSwitchModeBoth;

        /// <summary>
        /// Method to Set Supported Both Mode
        /// </summary>
        /// <param name="aberrationSwitch"></param>
        /// <param name="flg"></param>
        private void setColorAberrationSwitchModeSupportBoth(EColorAberrationSwitch aberrationSwitch, bool flg) {
            // Bitmask mode: true ORs the bit in and false clears only that bit, so with
            // MANUAL|PROFILE set, clearing MANUAL leaves PROFILE.
            m_eColorAberrationSwitchMode = flg ? (m_eColorAberrationSwitchMode | aberrationSwitch) : (EColorAberrationSwitch)((ushort)m_eColorAberrationSwitchMode & ~((ushort)aberrationSwitch));
        }

        /// <summary>
        /// Method to Set Not Supported Both Mode
        /// </summary>
        /// <param name="aberrationSwitch"></param>
        /// <param name="flg"></param>
        private void setColorAberrationSwitchModeSupportSwitch(EColorAberrationSwitch aberrationSwitch, bool flg) {
            // Exclusive mode: true replaces the whole mode with the given switch, and false sets
            // OFF whichever switch was cleared; with MANUAL set, checking PROFILE gives PROFILE
            // alone.
            m_eColorAberrationSwitchMode = flg
                    ? aberrationSwitch
                    : EColorAberrationSwitch.E_ABERRATION_OFF;
        }

        /// <summary>
        /// Get state of Color Aberration
        /// </summary>
        /// <param name="aberrationSwitch"></param>
        private bool getStateColorAberrationSwitchMode(EColorAberrationSwitch aberrationSwitch) {
            // True when any bit of the argument overlaps the current mode.
            return ((m_eColorAberrationSwitchMode & aberrationSwitch) > 0);
        }

        /// <summary>
        /// Field id sent with each mode callback; AdjustParam sets it to
        /// E_FID_eColorAberrationSwitch before it calls changeColorAberrationSwitch.
        /// </summary>
        private EAdjustmentParameters m_Id;

        public EAdjustmentParameters Id
        {
            get
            {
                return this.m_Id;
            }
            set
            {
                this.m_Id = value;
            }
        }

        public override Manager.ImageProcessingManager.ClassDllCapabilityData CapabilityData
        {
            set
            {
                try
                {
                    // At or above this version threshold the older hover tooltips are released and
                    // ctmToolTip takes over; below it, the reverse happens.
                    if ((value.ulProcessVersion >= 0x0006000000000000)) {
                        DisposeBeforeE_PROCESS_6000Tooltips();
                        initAfterE_PROCESS_6000Tooltips();
                    } else {
                        DisposeAfterE_PROCESS_6000Tooltips();
                        InitToolTips();
                    }
                    // Each slider takes its max, min and step from the capability numerators; if
                    // all three are zero, isValidSliderSettings treats the slider as unconfigured.
                    this.ctmAdjSliderColorAberrationProfile.ctmMultiSlider.SliderMax = value.srColorAberrationProfileMax.slNum;
                    this.ctmAdjSliderColorAberrationProfile.ctmMultiSlider.SliderMin = value.srColorAberrationProfileMin.slNum;
                    this.ctmAdjSliderColorAberrationProfile.ctmMultiSlider.SliderStep = value.srColorAberrationProfileStep.slNum;

                    this.ctmAdjSliderAberrationRed.ctmMultiSlider.SliderMax = value.srColorAberrationRedMax.slNum;
                    this.ctmAdjSliderAberrationRed.ctmMultiSlider.SliderMin = value.srColorAberrationRedMin.slNum;
                    this.ctmAdjSliderAberrationRed.ctmMultiSlider.SliderStep = value.srColorAberrationRedStep.slNum;

                    this.ctmAdjSliderAberrationBlue.ctmMultiSlider.SliderMax = value.srColorAberrationBlueMax.slNum;
                    this.ctmAdjSliderAberrationBlue.ctmMultiSlider.SliderMin = value.srColorAberrationBlueMin.slNum;
                    this.ctmAdjSliderAberrationBlue.ctmMultiSlider.SliderStep = value.srColorAberrationBlueStep.slNum;

                    this.ctmAdjSliderAberrationBalance.ctmMultiSlider.SliderMax = value.srColorAberrationControlMax.slNum;
                    this.ctmAdjSliderAberrationBalance.ctmMultiSlider.SliderMin = value.srColorAberrationControlMin.slNum;
                    this.ctmAdjSliderAberrationBalance.ctmMultiSlider.SliderStep = value.srColorAberrationControlStep.slNum;
                    //最初はColorAberrationCorrecitonがOFFなので無効にしておく
                    this.ctmAdjSliderAberrationBalance.Enabled = false;

                    // If both MANUAL and PROFILE are accepted together, the bitmask strategy is
                    // used and the checkboxes can be on at once; otherwise the exclusive strategy
                    // is used.
                    if(LanveNorUtility.IsSuportAberrationSwitch(value.usColorAberrationSwitch,
                                        EColorAberrationSwitch.E_ABERRATION_MANUAL |
                                        EColorAberrationSwitch.E_ABERRATION_PROFILE)) {
                        setColorAberrationSwitchMode = setColorAberrationSwitchModeSupportBoth;
                        changeColorAberrationSwitch = changeColorAberrationSwitchSupportBoth;
                        isSupportColorAberrationSwitchModeBoth = true;
                    } else {
                        setColorAberrationSwitchMode = setColorAberrationSwitchModeSupportSwitch;
                        changeColorAberrationSwitch = changeColorAberrationSwitchSupportSwitch;
                        isSupportColorAberrationSwitchModeBoth = false;
                    }

                    paletteViewChange();
                }
                catch (Exception ex)
                {
                    // Errors are only logged, so the sliders and delegates can be left partly
                    // configured.
                    Debug.WriteLine(ex.Message);
                }
            }
        }

        public override Manager.ImageProcessingManager.ClassAdjustmentParameters AdjustParam
        {
            set
            {
                this.adjustParam = value;
                try
                {
                    // Set to true by each relevant field found in value; if it stays false, the
                    // whole panel is disabled at the end.
                    bool enabled = false;

                    if (isSupportColorAberrationSwitchModeBoth) {// BOTHモードSupport

                        // Bitmask mode takes the stored mode as it is; changeColorAberrationSwitch
                        // then works out the lock state of the lens profile checkbox from the
                        // adjustParam just assigned.
                        this.m_eColorAberrationSwitchMode = value.eColorAberrationSwitch;
                        this.Id = EAdjustmentParameters.E_FID_eColorAberrationSwitch;

                        changeColorAberrationSwitch();

                    } else {// BOTHモードSupportしない
                        // Exclusive mode touches the checkboxes only when the switch field is
                        // present; without it, both checkboxes are disabled.
                        if (Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_eColorAberrationSwitch)) {
                        //レンズプロファイル補正データ(pLensProfileData)がnullの場合、レンズプロファイル補正有効(Enabled)を無効(disabled)にする
                            if (value.pLensProfileData != (IntPtr)0) {

                            } else if (!m_batchSetting) {
                            //レンズプロファイル補正データ(pLensProfileData)がnullの場合、レンズプロファイル補正有効(Enabled)を無効(disabled)にする
                                this.ckbLensProfile.Enabled = false;
                                this.ckbLensProfile.Checked = false;
                            }

                            // With profile data present, or in batch mode, the checkbox is
                            // enabled. Otherwise, outside batch mode, it was disabled and
                            // unchecked just above; in batch mode it is left as it was.
                            if (value.pLensProfileData != (IntPtr)0 || m_batchSetting) {
                                this.ckbLensProfile.Enabled = true;
                            }

                            this.ckbManual.Enabled = true;

                            // Mode and Id are set before the handler runs, so the callback reports
                            // the incoming mode under the switch field id.
                            this.m_eColorAberrationSwitchMode = value.eColorAberrationSwitch;
                             this.Id = EAdjustmentParameters.E_FID_eColorAberrationSwitch;

                            changeColorAberrationSwitch.Invoke();

                            enabled = true;
                        } else {
                            this.ckbLensProfile.Enabled = false;
                            this.ckbManual.Enabled = false;
                        }

                        // The profile slider follows the checkbox state left by the handler and is
                        // enabled only if the checkbox is both enabled and checked.
                        if (this.ckbLensProfile.Enabled && this.ckbLensProfile.Checked == true) {
                            this.ctmAdjSliderColorAberrationProfile.Enabled = true;
                        } else {
                            this.ctmAdjSliderColorAberrationProfile.Enabled = false;
                        }
                    }

                    // In each block below, the slider gets its denominator and numerator and its
                    // own field Id, so its later edits are reported under that field.
                    if (Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srColorAberrationProfile))
                    {
                        this.ctmAdjSliderColorAberrationProfile.Den = value.srColorAberrationProfile.slDen;
                        this.ctmAdjSliderColorAberrationProfile.ctmMultiSlider.SliderValue = value.srColorAberrationProfile.slNum;
                        this.ctmAdjSliderColorAberrationProfile.Id = EAdjustmentParameters.E_FID_srColorAberrationProfile;

                        enabled = true;
                    }
                    if (Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srColorAberrationRed))
                    {
                        this.ctmAdjSliderAberrationRed.Den = value.srColorAberrationRed.slDen;
                        this.ctmAdjSliderAberrationRed.ctmMultiSlider.SliderValue = value.srColorAberrationRed.slNum;
                        this.ctmAdjSliderAberrationRed.Id = EAdjustmentParameters.E_FID_srColorAberrationRed;

                        enabled = true;
                    }
                    if (Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srColorAberrationBlue))
                    {
                        this.ctmAdjSliderAberrationBlue.Den = value.srColorAberrationBlue.slDen;
                        this.ctmAdjSliderAberrationBlue.ctmMultiSlider.SliderValue = value.srColorAberrationBlue.slNum;
                        this.ctmAdjSliderAberrationBlue.Id = EAdjustmentParameters.E_FID_srColorAberrationBlue;

                        enabled = true;
                    }
                    if (Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srColorAberrationControl))
                    {
                        this.ctmAdjSliderAberrationBalance.Den = value.srColorAberrationControl.slDen;
                        this.ctmAdjSliderAberrationBalance.ctmMultiSlider.SliderValue = value.srColorAberrationControl.slNum;
                        this.ctmAdjSliderAberrationBalance.Id = EAdjustmentParameters.E_FID_srColorAberrationControl;

                        enabled = true;
                    }

                    // The panel is enabled when any of the five fields was found; if none was, it
                    // is disabled.
                    if (enabled == false)
                    {
                        this.Enabled = false;
                    }
                    else
                    {
                        this.Enabled = true;
                    }
                    
                    paletteViewChange();

                    Invalidate();
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.Message);
                }
            }
        }

        /// <summary>
        /// Starts with the older hover tooltips; CapabilityData swaps them if the process version
        /// calls for the newer style.
        /// </summary>
        public ChromaticAberratePanel()
        {
            InitializeComponent();

            // The profile slider is shown without its own title label.
            this.ctmAdjSliderColorAberrationProfile.lblAdjustTitle.Visible = false;

            this.ckbLensProfile.CheckedChanged += this.ckbLensProfile_CheckedChanged;
            this.ckbManual.CheckedChanged += this.ckbManual_CheckedChanged;

            InitToolTips();
            // Tooltip objects and strategy delegates are released when the window handle is
            // destroyed.
            this.HandleDestroyed += this.ChromaticAberratePanel_HandleDestroyed;
        }

        /// <summary>
        /// A slider counts as configured if max, min or step is nonzero; 0/0/0, as left before
        /// CapabilityData, returns false.
        /// </summary>
        private bool isValidSliderSettings(CtmAdjustSlider slider) {
            return (slider.ctmMultiSlider.SliderMax != 0 ||
                    slider.ctmMultiSlider.SliderMin != 0 ||
                    slider.ctmMultiSlider.SliderStep != 0);
        }

        /// <summary>
        /// Both handlers depend on the strategy delegates set by CapabilityData.
        /// </summary>
        private void ckbManual_CheckedChanged(object sender, CtmCheckBox.CheckBoxEventArgs e)
        {
            setColorAberrationSwitchMode(EColorAberrationSwitch.E_ABERRATION_MANUAL, e.Checked);
            changeColorAberrationSwitch.Invoke();
        }
        private void ckbLensProfile_CheckedChanged(object sender, CtmCheckBox.CheckBoxEventArgs e)
        {
            setColorAberrationSwitchMode(EColorAberrationSwitch.E_ABERRATION_PROFILE, e.Checked);
            changeColorAberrationSwitch.Invoke();
        }

        /// <summary>
        /// Exclusive sync matches the exact mode value; a combined value such as MANUAL|PROFILE
        /// goes to default and returns without a callback or repaint.
        /// </summary>
        private void changeColorAberrationSwitchSupportSwitch() {

            switch(m_eColorAberrationSwitchMode) {
                case EColorAberrationSwitch.E_ABERRATION_PROFILE:
                    // Profile is checked only if the checkbox is enabled, and its slider is
                    // enabled only when the checkbox ends up both enabled and checked.
                    if (this.ckbLensProfile.Enabled) {
                        this.ckbLensProfile.Checked = true;
                    }

                    if (this.ckbLensProfile.Enabled && this.ckbLensProfile.Checked) {
                        this.ctmAdjSliderColorAberrationProfile.Enabled = true;
                    }
                    this.ckbManual.Checked = false;
                    this.ctmAdjSliderAberrationRed.Enabled = false;
                    this.ctmAdjSliderAberrationBlue.Enabled = false;
                    
                    break;
                case EColorAberrationSwitch.E_ABERRATION_MANUAL:
                    this.ckbLensProfile.Checked = false;
                    this.ctmAdjSliderColorAberrationProfile.Enabled = false;
                    this.ckbManual.Checked = true;
                    this.ctmAdjSliderAberrationRed.Enabled = true;
                    this.ctmAdjSliderAberrationBlue.Enabled = true;
                    break;
                case EColorAberrationSwitch.E_ABERRATION_OFF:
                    this.ckbLensProfile.Checked = false;
                    this.ctmAdjSliderColorAberrationProfile.Enabled = false;
                    this.ckbManual.Checked = false;
                    this.ctmAdjSliderAberrationRed.Enabled = false;
                    this.ctmAdjSliderAberrationBlue.Enabled = false;
                    break;
                default:
                    return;
            }
            // Only one callback is notified: CbPaletteParamBatch is used only when CbPaletteParam
            // is null.
            if(CbPaletteParam != null)
            {
                
                // param is disposed right after the call, so the callback must not keep it.
                AdjustChangeParam param = new AdjustChangeParam();
                param.usValue = (ushort)m_eColorAberrationSwitchMode;

                this.CbPaletteParam(this.Id, param);
                
                param.Dispose();
            }
            else if(CbPaletteParamBatch != null)
            {
                AdjustChangeParam param = new AdjustChangeParam();
                param.usValue = (ushort)m_eColorAberrationSwitchMode;

                this.CbPaletteParamBatch(this.Id, param);
                
                param.Dispose();
            }

            Invalidate();
        }

        /// <summary>
        /// Lens profile lock state from adjustParam: with no correction effect, the profile bit is
        /// cleared and locked; if OFF is allowed, the user may toggle it; otherwise the bit is
        /// forced on and locked.
        /// </summary>
        private void changeColorAberrationSwitchSupportBoth() {

            if (!adjustParam.bCACorrectionEffect) {
                this.ckbLensProfile.Enabled = false;
                setColorAberrationSwitchMode(EColorAberrationSwitch.E_ABERRATION_PROFILE, false);
            } else if (adjustParam.bColorAberrationAllowedOFF) {
                this.ckbLensProfile.Enabled = true;
            } else {
                this.ckbLensProfile.Enabled = false;
                setColorAberrationSwitchMode(EColorAberrationSwitch.E_ABERRATION_PROFILE, true);
            }

            // The checkboxes show the mode bits as they stand after the forcing above.
            bool isEnabledLP = this.getStateColorAberrationSwitchMode(EColorAberrationSwitch.E_ABERRATION_PROFILE);
            this.ckbLensProfile.Checked = isEnabledLP;

            this.ckbManual.Enabled = true;// マニュアルだけ常にやらせる
            bool isEnabledManual = this.getStateColorAberrationSwitchMode(EColorAberrationSwitch.E_ABERRATION_MANUAL);
            this.ckbManual.Checked = isEnabledManual;

            // Profile and balance sliders need the effect flag, allowed-OFF, the profile bit and
            // configured ranges; when profile is forced on, they stay disabled.
            this.ctmAdjSliderColorAberrationProfile.Enabled = adjustParam.bCACorrectionEffect && adjustParam.bColorAberrationAllowedOFF && isEnabledLP && isValidSliderSettings(ctmAdjSliderColorAberrationProfile);
            this.ctmAdjSliderAberrationBalance.Enabled = adjustParam.bCACorrectionEffect && adjustParam.bColorAberrationAllowedOFF && isEnabledLP && isValidSliderSettings(ctmAdjSliderAberrationBalance);

            // 色補正バランスSliderの有効・無効はColorAberrationCorrectionEffectではなく、マニュアル（isEnabledManual）で判定する
            this.ctmAdjSliderAberrationBlue.Enabled = isEnabledManual && isValidSliderSettings(ctmAdjSliderAberrationBlue);
            this.ctmAdjSliderAberrationRed.Enabled = isEnabledManual && isValidSliderSettings(ctmAdjSliderAberrationRed);

            // Unlike the exclusive variant, both callbacks are invoked when both are set, and they
            // share the same param.
            AdjustChangeParam param = new AdjustChangeParam();
            param.usValue = (ushort)m_eColorAberrationSwitchMode;

            this.CbPaletteParam?.Invoke(this.Id, param);
            this.CbPaletteParamBatch?.Invoke(this.Id, param);

            param.Dispose();

            this.Invalidate();
        }

        /// <summary>
        /// Releases any earlier hover tooltip state first, so calling this again does not stack
        /// handlers.
        /// </summary>
        public void InitToolTips()
        {
            DisposeBeforeE_PROCESS_6000Tooltips();

            // Hover area starts at the lens profile checkbox row, spans the panel width less two
            // pixels and is as tall as the profile slider.
            this.tpDispArea = new Panel();
            this.tpDispArea.Location = new Point(1, this.ckbLensProfile.Location.Y);
            this.tpDispArea.Size = new Size(this.Width -2, this.ctmAdjSliderColorAberrationProfile.Height);
            this.tpDispArea.BackColor = Color.Transparent;
            this.tpDispArea.SendToBack();

            this.txtData = Utility.getStringTxt(StringTextEnums.STR_HELP_PA_ADJ.ToString());

            this.tpDispArea = new Panel();
            this.tpDispArea.Location = new Point(1, this.ckbLensProfile.Location.Y);
            this.tpDispArea.Size = new Size(this.Width - 2, this.ctmAdjSliderColorAberrationProfile.Height);
            this.tpDispArea.BackColor = Color.Transparent;
            this.tpDispArea.SendToBack();

            this.txtData = Utility.getStringTxt(StringTextEnums.STR_HELP_PA_ADJ.ToString());

            // 1 s initial and reshow delay, 10 s before auto-hide.
            this.tp = new ToolTip();
            this.tp.InitialDelay = 1000;
            this.tp.ReshowDelay = 1000;
            this.tp.AutoPopDelay = 10000;
            this.tp.ShowAlways = false;
            this.tp.OwnerDraw = false;
            this.tp.SetToolTip(ckbLensProfile, this.txtData.Text);
            this.ckbLensProfile.MouseLeave += this.ctl_CommonMouseLeave;
            this.ctmAdjSliderColorAberrationProfile.MouseLeave += this.ctl_CommonMouseLeave;
            this.tpDispArea.MouseLeave += this.ctl_CommonMouseLeave;

            // MouseLeave is raised per control, so it is hooked on the slider's children and on
            // the CtmMultiSlider's inner controls too; otherwise moving onto a child would not
            // reach ctl_CommonMouseLeave.
            for (int i = 0; i < this.ctmAdjSliderColorAberrationProfile.Controls.Count; i++)
            {
                if ((this.ctmAdjSliderColorAberrationProfile.Controls[i] as CtmMultiSlider) != null)
                {
                    for (int j = 0; j < this.ctmAdjSliderColorAberrationProfile.Controls[i].Controls.Count; j++)
                    {
                        this.ctmAdjSliderColorAberrationProfile.Controls[i].Controls[j].MouseLeave += this.ctl_CommonMouseLeave;
                    }
                }
                this.ctmAdjSliderColorAberrationProfile.Controls[i].MouseLeave += this.ctl_CommonMouseLeave;
            }
        }

        /// <summary>
        /// The same advisory caution text is attached to all six controls.
        /// </summary>
        private void initAfterE_PROCESS_6000Tooltips() {
            DisposeAfterE_PROCESS_6000Tooltips();

            this.ctmToolTip = new CtmToolTip();
            string txt = Utility.getStringTxt(StringTextEnums.STR_TOOLTIP_ADJUSTMENT_ADVISORY_CAUTIONS.ToString()).Text;
            ctmToolTip.SetToolTip(ctmAdjSliderColorAberrationProfile, txt);
            ctmToolTip.SetToolTip(ctmAdjSliderAberrationRed, txt);
            ctmToolTip.SetToolTip(ctmAdjSliderAberrationBlue, txt);
            ctmToolTip.SetToolTip(ctmAdjSliderAberrationBalance, txt);
            ctmToolTip.SetToolTip(ckbManual, txt);
            ctmToolTip.SetToolTip(ckbLensProfile, txt);
        }

        /// <summary>
        /// The standard popup is always cancelled; a manual showTp appears only if lens profile is
        /// enabled, the cursor is inside tpDispArea and no showTp exists yet.
        /// </summary>
        private void tp_Popup(object sender, PopupEventArgs e)
        {
            e.Cancel = true;

            if (this.ckbLensProfile.Enabled == false)
            {
                return;
            }

            // Over the hover area itself, nothing is shown while lens profile is unchecked.
            if (e.AssociatedControl == this.tpDispArea && this.ckbLensProfile.Checked == false)
            {
                return;
            }

            Point p = this.PointToClient(Cursor.Position);
            Rectangle r = new Rectangle(this.tpDispArea.Location, this.tpDispArea.Size);
            
            //カーソルの座標が描画する範囲内にあり、ツールチップが表示されていない場合、処理を続行する
            if (r.Contains(new Point(p.X, p.Y)) && this.showTp == null)
            {
                this.showTp = new ToolTip();
                // Shown at offset (-30, 40) from the area for 10 seconds.
                this.showTp.Show(this.txtData.Text, this.tpDispArea, -30, 40, 10000);
            }
        }

        /// <summary>
        /// tp and tpDispArea are created and cleared together, so the null check also guards tp
        /// below.
        /// </summary>
        private void ctl_CommonMouseLeave(object sender, EventArgs e)
        {
            if (this.tpDispArea == null)
            {
                return;
            }

            Point p = this.PointToClient(Cursor.Position);
            Rectangle r = new Rectangle(this.tpDispArea.Location, this.tpDispArea.Size);

            //カーソルの座標が描画する範囲内に含まれていない、かつ、ツールチップが表示されている場合、処理を続行する
            if (r.Contains(new Point(p.X, p.Y)) == false)
            {
                // Leaving the area hides and disposes the manual tooltip, so the next tp_Popup can
                // create a new one.
                if (this.showTp != null)
                {
                    this.showTp.Hide((System.Windows.Forms.Control)sender);
                    this.showTp.Active = false;
                    this.showTp.Dispose();
                }
                this.showTp = null;
            }
            // Turning tp off and on again resets its timers, so it can pop up again on the next
            // hover.
            this.tp.Active = false;
            this.tp.Active = true;
        }
        
        /// <summary>
        /// Clearing the delegates leaves them null, as they were before CapabilityData.
        /// </summary>
        private void ChromaticAberratePanel_HandleDestroyed(object sender, EventArgs e)
        {
            DisposeBeforeE_PROCESS_6000Tooltips();
            DisposeAfterE_PROCESS_6000Tooltips();
            changeColorAberrationSwitch -= changeColorAberrationSwitchSupportBoth;
            changeColorAberrationSwitch -= changeColorAberrationSwitchSupportSwitch;
            setColorAberrationSwitchMode -= setColorAberrationSwitchModeSupportBoth;
            setColorAberrationSwitchMode -= setColorAberrationSwitchModeSupportSwitch;
        }

        /// <summary>
        /// Mirrors the hookup in InitToolTips; it can be called repeatedly, since removing a
        /// handler that is not attached does nothing and each object is set to null after disposal.
        /// </summary>
        private void DisposeBeforeE_PROCESS_6000Tooltips() {
            if(ckbLensProfile != null){
                this.ckbLensProfile.MouseLeave -= this.ctl_CommonMouseLeave;
            }
            if(ctmAdjSliderColorAberrationProfile != null) {
                this.ctmAdjSliderColorAberrationProfile.MouseLeave -= this.ctl_CommonMouseLeave;
                for (int i = 0; i < this.ctmAdjSliderColorAberrationProfile.Controls.Count; i++) {
                    if (this.ctmAdjSliderColorAberrationProfile.Controls[i] is CtmMultiSlider) {
                        for (int j = 0; j < this.ctmAdjSliderColorAberrationProfile.Controls[i].Controls.Count; j++)
                        {
                            this.ctmAdjSliderColorAberrationProfile.Controls[i].Controls[j].MouseLeave -= this.ctl_CommonMouseLeave;
                        }
                    }
                    this.ctmAdjSliderColorAberrationProfile.Controls[i].MouseLeave -= this.ctl_CommonMouseLeave;
                }
            }
            if(tpDispArea != null){
                this.tpDispArea.MouseLeave -= this.ctl_CommonMouseLeave;
            }
            this.showTp?.Dispose();
            this.showTp = null;
            this.tp?.Dispose();
            this.tp = null;
            this.tpDispArea?.Dispose();
            this.tpDispArea = null;
        }

        /// <summary>
        /// Counterpart for the newer style: disposes ctmToolTip and sets it to null, so repeated
        /// calls do nothing.
        /// </summary>
        private void DisposeAfterE_PROCESS_6000Tooltips() {
            this.ctmToolTip?.Dispose();
            this.ctmToolTip = null;
        }
    }
}
