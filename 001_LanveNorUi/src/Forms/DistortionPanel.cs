/*
 * Shows the distortion adjustment palette, made of a lens profile check box and one slider, and
 * keeps its state in DistortionPanelLogic. The constructor subscribes small setter and getter
 * methods to the logic's delegates, so the logic updates the controls, and it routes check box
 * toggles straight to the logic. Capability and adjustment data reach the logic through the
 * overridden setters. Changes go out through sendAdjustParamChangeMessage to the inherited palette
 * callbacks, and all subscriptions are removed when the window handle is destroyed.
 */
using System;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.PaletteDialog.Logic;
using LanveNor.UiParts;
using LanveNor.Ui.Utilities;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.UiParts;

namespace LanveNor.Ui.Forms
{
    public partial class DistortionPanel : CtmPalettePanel
    {
        /// <summary>
        /// Initialized with the field, before InitializeComponent runs, because the designer's
        /// eProcessMode assignment reaches the logic through this class's setter.
        /// </summary>
        private DistortionPanelLogic logic = new DistortionPanelLogic();
        private CtmToolTip toolTip;



        #region constructor        
        /// <summary>
        /// basic constructor
        /// </summary>
        public DistortionPanel()
        {
            InitializeComponent();
            // Toggling the lens profile check box is handled entirely by the logic.
            this.ckbLensProfile.CheckedChanged += new CtmCheckBox.CheckBoxEventHandler(this.logic.LensProfile_CheckedChanged);

            // These four delegates let the logic set the slider's range, value, parameter id and
            // enabled state.
            this.logic.setDistortionSliderCapability += setDistortionSliderCapability;
            this.logic.setDistortionSliderAdjust += setDistortionSliderAdjust;
            this.logic.setDistortionSliderId += setDistortionSliderId;
            this.logic.setDistortionSliderEnabled += setDistortionSliderEnabled;

            this.logic.setLensProfileChecked += setLensProfileChecked;
            // Lets the logic read the check state back when it needs it.
            this.logic.getLensProfileChecked += getLensProfileChecked;
            this.logic.setLensProfileEnabled += setLensProfileEnabled;

            this.logic.sendAdjustParamChangeMessage += sendAdjustParamChangeMessage;
            this.logic.setPanelEnabled += setPanelEnabled;

            // コントロールの状態変更を通知するデリゲートを登録
            this.logic.paletteViewChange += PaletteViewChange;
            this.logic.invalidate += invalidate;            
            

            // tooltipコントロールの初期化
            this.InitToolTips();

            // Every subscription made above is undone in the handler registered here.
            HandleDestroyed += DistortionPanel_HandleDestroyed;
        }

        public void InitToolTips()
        {
            toolTip = new CtmToolTip();

            // Both controls share this one localized profile text.
            string toolTipText = Utility.getStringTxt(StringTextEnums.STRING_ADJUST_DISTORTION_PROFILE.ToString()).Text;
            
            toolTip.SetToolTip(this.ckbLensProfile, toolTipText);
            toolTip.SetToolTip(this.ctmAdjSliderDistortionProfile, toolTipText);
        }
        private void DistortionPanel_HandleDestroyed(object sender, EventArgs e)
        {
            toolTip?.Dispose();
            toolTip = null;

            // The handler removes itself, so it does not run a second time on this instance.
            HandleDestroyed -= DistortionPanel_HandleDestroyed;

            // Removal works with a new delegate instance because delegates compare by target and
            // method.
            this.ckbLensProfile.CheckedChanged -= new CtmCheckBox.CheckBoxEventHandler(this.logic.LensProfile_CheckedChanged);

            this.logic.setDistortionSliderCapability -= setDistortionSliderCapability;
            this.logic.setDistortionSliderAdjust -= setDistortionSliderAdjust;
            this.logic.setDistortionSliderId -= setDistortionSliderId;
            this.logic.setDistortionSliderEnabled -= setDistortionSliderEnabled;

            this.logic.setLensProfileChecked -= setLensProfileChecked;
            this.logic.getLensProfileChecked -= getLensProfileChecked;
            this.logic.setLensProfileEnabled -= setLensProfileEnabled;

            this.logic.sendAdjustParamChangeMessage -= sendAdjustParamChangeMessage;
            this.logic.setPanelEnabled -= setPanelEnabled;

            // コントロールの状態変更を通知するデリゲートの登録を解除
            this.logic.paletteViewChange -= PaletteViewChange;
            this.logic.invalidate -= invalidate;
        }
        #endregion

        #region logic delegator

        /// <summary>
        /// Sets max, then min, then step on the inner multi-slider from the logic's capability
        /// data.
        /// </summary>
        private void setDistortionSliderCapability(int max, int min, int step)
        {
            this.ctmAdjSliderDistortionProfile.ctmMultiSlider.SliderMax = max;
            this.ctmAdjSliderDistortionProfile.ctmMultiSlider.SliderMin = min;
            this.ctmAdjSliderDistortionProfile.ctmMultiSlider.SliderStep = step;
        }
        private void setDistortionSliderAdjust(ClassAdjustmentParameters.SRATIONAL value)
        {
            // Splits the rational value: slDen sets the slider's Den and slNum its position, so
            // slNum -3 with slDen 100 gives position -3 with Den 100.
            this.ctmAdjSliderDistortionProfile.Den = value.slDen;
            this.ctmAdjSliderDistortionProfile.ctmMultiSlider.SliderValue = value.slNum;
        }
        private void setDistortionSliderId(EAdjustmentParameters id)
        {
            this.ctmAdjSliderDistortionProfile.Id = id;
        }

        private void setDistortionSliderEnabled(bool enable)
        {
            this.ctmAdjSliderDistortionProfile.Enabled = enable;
        }
        
        private void setLensProfileChecked(bool value)
        {
            this.ckbLensProfile.Checked = value;
        }
        private bool getLensProfileChecked()
        {
            return this.ckbLensProfile.Checked;
        }
        
        private void setLensProfileEnabled(bool value)
        {
            this.ckbLensProfile.Enabled = value;
        }

        /// <summary>
        /// Disabling the panel also leaves its child controls disabled in WinForms.
        /// </summary>
        private void setPanelEnabled(bool enable)
        {
            this.Enabled = enable;
        }
        
        /// <summary>
        /// 親へ調整パレット表示状態が変化したことを伝えます
        /// </summary>
        private void PaletteViewChange()
        {
            // Forwards to the inherited paletteViewChange member.
            paletteViewChange();
        }
        private void invalidate()
        {
            Invalidate();
        }

        /// <summary>
        /// 親に変更があったことを通知。パラメータも通知する。
        /// </summary>
        private void sendAdjustParamChangeMessage(EAdjustmentParameters id, AdjustChangeParam param)
        {
            // Each inherited callback is skipped when it is null, and both receive the same id and
            // parameter.
            CbPaletteParam?.Invoke(id, param);    //change param of image
            CbPaletteParamBatch?.Invoke(id, param);    //change param of image
            // Repaints the panel once the change has been reported.
            Invalidate();
        }
        #endregion

        #region get/set
        /// <summary>
        /// Hides the base property: the setter stores the mode in the base and hands it to the
        /// logic when it is set through a DistortionPanel reference.
        /// </summary>
        public EPaletteProcessMode eProcessMode
        {
            get
            {
                return base.eProcessMode;
            }
            set
            {
                base.eProcessMode = value;
                this.logic.ProcessModeLogic = value;
            }
        }

        /// <summary>
        /// Capability情報のgetter/setter
        /// </summary>
        public override ClassDllCapabilityData CapabilityData
        {
            set
            {
                // Exceptions from the logic are logged and not rethrown, so a failing capability
                // assignment does not reach the caller.
                try
                {
                    this.logic.CapabilityData = value;
                }
                catch (Exception ex)
                {
                    LanveNor.Common.LanveNorUtility.Log(ex.ToString(), false);
                }
            }
        }

        /// <summary>
        /// 調整パラメータのgetter/setter
        /// </summary>
        public override ClassAdjustmentParameters AdjustParam
        {
            set
            {
                // Adjustment parameters are handled the same way as CapabilityData.
                try
                {
                    this.logic.AdjustParam = value;
                }
                catch (Exception ex)
                {
                    LanveNor.Common.LanveNorUtility.Log(ex.ToString(), false);
                }
            }
        }

        #endregion
    }
}
