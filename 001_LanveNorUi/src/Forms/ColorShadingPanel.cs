/*
 * Shows a color shading adjustment palette made of an on/off check box and red and blue sliders,
 * and keeps its state in ColorShadingPanelLogic. The constructor subscribes this panel's small
 * setter and getter methods to the logic's delegates, so the logic drives every control change,
 * while the check box's CheckedChanged goes straight to the logic. Capability and adjustment data
 * come in through the overridden setters and are handed to the logic. Changes flow back out
 * through sendAdjustParamChangeMessage to the inherited palette callbacks. When the window handle
 * is destroyed, each subscription made in the constructor is removed and the tooltip is disposed.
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

namespace LanveNor.Ui.Forms
{
    public partial class ColorShadingPanel : CtmPalettePanel
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so the logic already exists when
        /// InitializeComponent assigns eProcessMode and this class's setter forwards that mode to
        /// the logic.
        /// </summary>
        private ColorShadingPanelLogic logic = new ColorShadingPanelLogic();
        /// <summary>
        /// Created in InitToolTips, then disposed and cleared in the HandleDestroyed handler.
        /// </summary>
        private CtmToolTip toolTip;

        #region constructor        
        /// <summary>
        /// basic constructor
        /// </summary>
        public ColorShadingPanel()
        {
            InitializeComponent();
            // Check box toggles are handled by the logic directly; the panel adds no handling of
            // its own.
            this.ckbColorShading.CheckedChanged += new CtmCheckBox.CheckBoxEventHandler(this.logic.ColorShading_CheckedChanged);
            
            // These four subscriptions let the logic push the capability range, enabled state,
            // value and parameter id into the red slider; the blue group below mirrors them.
            this.logic.setCapablityRedSlider += setCapablityRedSlider;
            this.logic.setEnableRedSlider += setEnableRedSlider;
            this.logic.setAdjustparamRedSlider += setAdjustparamRedSlider;
            this.logic.setAdjustparamIdRedSlider += setAdjustparamIdRedSlider;

            this.logic.setCapablityBlueSlider += setCapablityBlueSlider;
            this.logic.setEnableBlueSlider += setEnableBlueSlider;
            this.logic.setAdjustparamBlueSlider += setAdjustparamBlueSlider;
            this.logic.setAdjustparamIdBlueSlider += setAdjustparamIdBlueSlider;

            this.logic.setCheckColorShadingCheckBox += setCheckColorShadingCheckBox;
            this.logic.setEnableColorShadingCheckBox += setEnableColorShadingCheckBox;
            this.logic.setEnablePanel += setEnablePanel;

            // コントロールの状態変更を通知するデリゲートを登録
            this.logic.paletteViewChange += PaletteViewChange;
            this.logic.invalidate += invalidate;
            // Lets the logic read the current check state back from the control.
            this.logic.getCheckColorShadingCheckBox += getCheckColorShadingCheckBox;
            // The logic reports parameter changes outward through this route.
            this.logic.sendAdjustParamChangeMessage += sendAdjustParamChangeMessage;

            // tooltipコントロールの初期化
            this.InitToolTips();

            // Cleanup is tied to handle destruction, so once the window is gone the logic's
            // delegates no longer refer to this panel's methods.
            HandleDestroyed += ColorShadingPanel_HandleDestroyed;
        }

        /// <summary>
        /// tooltipの初期化、セット
        /// </summary>
        public void InitToolTips()
        {
            toolTip = new CtmToolTip();

            // One localized string is looked up once and shared by all three controls.
            string toolTipText = Utility.getStringTxt(StringTextEnums.STRING_ADJUST_COLOR_SHADING_TITLE.ToString()).Text;

            toolTip.SetToolTip(this.ctmAdjustSliderShadingBlue, toolTipText);
            toolTip.SetToolTip(this.ctmAdjustSliderShadingRed, toolTipText);
            toolTip.SetToolTip(this.ckbColorShading, toolTipText);
        }
        private void ColorShadingPanel_HandleDestroyed(object sender, EventArgs e)
        {
            toolTip?.Dispose();
            toolTip = null;

            // The handler removes itself, so it runs at most once for this instance.
            HandleDestroyed -= ColorShadingPanel_HandleDestroyed;

            // A new delegate instance still removes the one added in the constructor, because
            // delegate removal compares target and method, not object identity.
            this.ckbColorShading.CheckedChanged -= new CtmCheckBox.CheckBoxEventHandler(this.logic.ColorShading_CheckedChanged);

            this.logic.setCapablityRedSlider -= setCapablityRedSlider;
            this.logic.setEnableRedSlider -= setEnableRedSlider;
            this.logic.setAdjustparamRedSlider -= setAdjustparamRedSlider;
            this.logic.setAdjustparamIdRedSlider -= setAdjustparamIdRedSlider;

            this.logic.setCapablityBlueSlider -= setCapablityBlueSlider;
            this.logic.setEnableBlueSlider -= setEnableBlueSlider;
            this.logic.setAdjustparamBlueSlider -= setAdjustparamBlueSlider;
            this.logic.setAdjustparamIdBlueSlider -= setAdjustparamIdBlueSlider;

            this.logic.setCheckColorShadingCheckBox -= setCheckColorShadingCheckBox;
            this.logic.setEnableColorShadingCheckBox -= setEnableColorShadingCheckBox;
            this.logic.setEnablePanel -= setEnablePanel;

            // コントロールの状態変更を通知するデリゲートの登録を解除
            this.logic.paletteViewChange -= PaletteViewChange;
            this.logic.invalidate -= invalidate;
            this.logic.getCheckColorShadingCheckBox -= getCheckColorShadingCheckBox;
            this.logic.sendAdjustParamChangeMessage -= sendAdjustParamChangeMessage;
        }
        #endregion

        #region logic delegator

        /// <summary>
        /// Applies the logic's range and step to the red slider's inner multi-slider; the blue
        /// setter below does the same for its slider.
        /// </summary>
        private void setCapablityRedSlider(int max, int min, int step)
        {
            this.ctmAdjustSliderShadingRed.ctmMultiSlider.SliderMax = max;
            this.ctmAdjustSliderShadingRed.ctmMultiSlider.SliderMin = min;
            this.ctmAdjustSliderShadingRed.ctmMultiSlider.SliderStep = step;
        }
        private void setEnableRedSlider(bool enable)
        {
            this.ctmAdjustSliderShadingRed.Enabled = enable;
        }
        /// <summary>
        /// Splits the rational value: the denominator goes to the slider's Den and the numerator
        /// becomes the slider position, so slNum 5 with slDen 10 puts the slider at 5 with Den 10.
        /// </summary>
        private void setAdjustparamRedSlider(ClassAdjustmentParameters.SRATIONAL adjust)
        {
            this.ctmAdjustSliderShadingRed.Den = adjust.slDen;
            this.ctmAdjustSliderShadingRed.ctmMultiSlider.SliderValue = adjust.slNum;
        }
        private void setAdjustparamIdRedSlider(EAdjustmentParameters id)
        {
            this.ctmAdjustSliderShadingRed.Id = id;
        }

        private void setCapablityBlueSlider(int max, int min, int step)
        {
            this.ctmAdjustSliderShadingBlue.ctmMultiSlider.SliderMax = max;
            this.ctmAdjustSliderShadingBlue.ctmMultiSlider.SliderMin = min;
            this.ctmAdjustSliderShadingBlue.ctmMultiSlider.SliderStep = step;
        }
        private void setEnableBlueSlider(bool enable)
        {
            this.ctmAdjustSliderShadingBlue.Enabled = enable;
        }
        private void setAdjustparamBlueSlider(ClassAdjustmentParameters.SRATIONAL adjust)
        {
            this.ctmAdjustSliderShadingBlue.Den = adjust.slDen;
            this.ctmAdjustSliderShadingBlue.ctmMultiSlider.SliderValue = adjust.slNum;
        }
        private void setAdjustparamIdBlueSlider(EAdjustmentParameters id)
        {
            this.ctmAdjustSliderShadingBlue.Id = id;
        }

        private void setCheckColorShadingCheckBox(bool value)
        {
            this.ckbColorShading.Checked = value;
        }
        private void setEnableColorShadingCheckBox(bool enable)
        {
            this.ckbColorShading.Enabled = enable;
        }
        /// <summary>
        /// Disabling the panel also leaves its child controls disabled in WinForms.
        /// </summary>
        private void setEnablePanel(bool enable)
        {
            this.Enabled = enable;
        }
        
        /// <summary>
        /// 親へ調整パレット表示状態が変化したことを伝えます
        /// </summary>
        private void PaletteViewChange()
        {
            // Hands off to the inherited paletteViewChange member; this method is what the logic's
            // own delegate of the same name calls.
            paletteViewChange();
        }
        private void invalidate()
        {
            this.Invalidate();
        }
        private bool getCheckColorShadingCheckBox()
        {
            return this.ckbColorShading.Checked;
        }
        /// <summary>
        /// 親に変更があったことを通知。パラメータも通知する。
        /// </summary>
        private void sendAdjustParamChangeMessage(EAdjustmentParameters id, AdjustChangeParam param)
        {
            // Both inherited callbacks receive the same id and parameter, and the null-conditional
            // call skips either one if it is unset.
            CbPaletteParam?.Invoke(id, param);    //change param of image
            CbPaletteParamBatch?.Invoke(id, param);    //change param of image
        }
        #endregion

        #region get/set
        /// <summary>
        /// Declared without override, so it hides the base property: setting it through this type
        /// stores the mode in the base and also passes it to the logic.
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
                // Any exception the logic raises while applying capability data is logged through
                // LanveNorUtility.Log and not rethrown to the caller.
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
                try
                {
                    // Adjustment parameters get the same handling: the logic applies them, and an
                    // exception is logged, not rethrown.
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
