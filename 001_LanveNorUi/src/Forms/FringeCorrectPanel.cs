/*
 * Hosts a palette panel for green and magenta fringe correction. Two checkboxes together form one
 * four-way switch. Each colour has a draggable hue strip, drawn by a shared CtmHueDeFringe helper,
 * plus a hue-range slider and a dosage slider. The AdjustParam setter loads incoming parameters
 * into the controls while m_bLogicEvent is raised. User input from the boxes, strips, arrow keys
 * and sliders becomes a switch or hue value, which is reported through CbPaletteParam, or through
 * CbPaletteParamBatch when the first is null. Any hue or slider edit also ticks that colour's box.
 * The reset button either restores captured values or returns everything to defaults, and one-shot
 * flags keep the resulting slider events from counting as user edits.
 */
namespace LanveNor.Ui.Forms
{
    using System;
    using System.Windows.Forms;
    using LanveNor.Common;
    using LanveNor.Manager.ImageProcessingManager;
    using LanveNor.Ui.AdustPalette;
    using LanveNor.Ui.Common;
    using System.ComponentModel;
    using System.Drawing;
    using LanveNor.Ui.Control;
    using LanveNor.Ui.UiParts;

    /// <summary>
    /// Fringe correct panel.
    /// </summary>
    public class FringeCorrectPanel : CtmPalettePanel
    {
        /// <summary>
        /// Public backing field of batchSetting. Writing it directly skips the base setting update
        /// and the reFormat call that the property makes.
        /// </summary>
        public bool m_batchSetting;
        /// <summary>
        /// One helper draws both hue strips. Each colour passes its own bitmaps, graphics objects,
        /// rectangles and positions, and all of them are stored as fields on this one object. It is
        /// created in InitializeComponentCtmHueDeFringe, so it is null until the constructor
        /// reaches that call.
        /// </summary>
        private CtmHueDeFringe hueDefringe;
        /// <summary>
        /// Box states that the non-camera reset writes back. Both start false and nothing here
        /// reassigns them, so that reset always ends with the switch at E_DEFRINGE_OFF.
        /// </summary>
        private bool ckbDefaultGreen = false;
        private bool ckbDefaultMagenta = false;
        /// <summary>
        /// Current four-way switch (G, M, GM or OFF). The checkbox Sub methods derive it from the
        /// boxes, and changeDefringeSwitch mirrors it back onto them.
        /// </summary>
        private EFringeCorrectionSwitch m_eDefringeSwitch = EFringeCorrectionSwitch.E_DEFRINGE_M;
        /// <summary>
        /// Parameter ID under which the switch is reported. AdjustParam assigns it when the switch
        /// field is present; until then it holds the enum default.
        /// </summary>
        private EAdjustmentParameters m_eSwichId;
        /// <summary>
        /// Last hue position of each strip, in the units returned by
        /// PointCalucPictureImageHueToImageHueDefringe. These are the values changeDefringeHueValue
        /// sends. 33 matches the constructor's starting position.
        /// </summary>
        private short m_ssDefringeGreenHue = 33;
        private short m_ssDefringeMagentaHue = 33;
        /// <summary>
        /// IDs used to report each hue. They are assigned only when AdjustParam sees the matching
        /// hue field, so a hue reported earlier goes out under the enum default.
        /// </summary>
        private EAdjustmentParameters m_eHueDefringeGreenId;
        private EAdjustmentParameters m_eHueDefringeMagentaId;
        /// <summary>
        /// One-shot flags, raised just before a reset writes a slider value. The slider's
        /// ValueChanged handler clears its flag and skips ticking the checkbox, so a reset is not
        /// taken for a user edit.
        /// </summary>
        private bool m_bResetGreenRange = false;
        private bool m_bResetGreenFuzziness = false;
        private bool m_bResetMagentaRange = false;
        private bool m_bResetMagentaFuzziness = false;
        /// <summary>
        /// Set by every drag move on a hue strip. MouseUp reports the hue only when its flag is
        /// set, then clears it, so a press and release without movement sends nothing.
        /// </summary>
        private bool m_bMoveGreenHue = false;
        private bool m_bMoveMagentaHue = false;
        /// <summary>
        /// True while AdjustParam is loading values. Slider handlers check it and then leave the
        /// checkboxes and switch alone.
        /// </summary>
        private bool m_bLogicEvent = false;

        /// <summary>
        ///     preview setting mode.
        /// </summary>
        public bool batchSetting { get { return m_batchSetting; } set { m_batchSetting = value; setting = value; this.reFormat(); } }

        /// <summary>
        ///     reformat
        /// </summary>
        public void reFormat()
        {
            // Removes the picker button from the panel. batchSetting calls this for both true and
            // false assignments.
            Controls.Remove(ctmButtonPicker);
        }

        /// <summary>
        ///     A switch ID.
        /// </summary>
        public EAdjustmentParameters eSwichId { get { return m_eSwichId; } set { m_eSwichId = value; } }
        /// <summary>
        ///     A green hue defringe ID.
        /// </summary>
        public EAdjustmentParameters eHueDefringeGreenId { get { return m_eHueDefringeGreenId; } set { m_eHueDefringeGreenId = value; } }
        /// <summary>
        ///     A magenta hue defringe ID.
        /// </summary>
        public EAdjustmentParameters eHueDefringeMagentaId { get { return m_eHueDefringeMagentaId; } set { m_eHueDefringeMagentaId = value; } }

        /// <summary>
        ///     Capability of  fringe correct
        /// </summary>
        public override ClassDllCapabilityData CapabilityData
        {
            // Copies max, min and step into all four sliders from the capability data, then sets
            // the picker's enabled state from IsSpecialUiDefringe.
            set
            {
                // Any exception ends the copy silently. Sliders set before the failing read keep
                // their new bounds, and later ones keep their old bounds.
                try
                {
                    this.ctmAdjustSliderHueRangeGreen.ctmMultiSlider.SliderMax = value.srDefringeGreenRangeMax.slNum;
                    this.ctmAdjustSliderHueRangeGreen.ctmMultiSlider.SliderMin = value.srDefringeGreenRangeMin.slNum;
                    this.ctmAdjustSliderHueRangeGreen.ctmMultiSlider.SliderStep = value.srDefringeGreenRangeStep.slNum;

                    this.ctmAdjustSliderDosageGreen.ctmMultiSlider.SliderMax = value.srDefringeGreenFuzzinessMax.slNum;
                    this.ctmAdjustSliderDosageGreen.ctmMultiSlider.SliderMin = value.srDefringeGreenFuzzinessMin.slNum;
                    this.ctmAdjustSliderDosageGreen.ctmMultiSlider.SliderStep = value.srDefringeGreenFuzzinessStep.slNum;

                    this.ctmAdjustSliderHueRangeMagenta.ctmMultiSlider.SliderMax = value.srDefringeMagentaRangeMax.slNum;
                    this.ctmAdjustSliderHueRangeMagenta.ctmMultiSlider.SliderMin = value.srDefringeMagentaRangeMin.slNum;
                    this.ctmAdjustSliderHueRangeMagenta.ctmMultiSlider.SliderStep = value.srDefringeMagentaRangeStep.slNum;

                    this.ctmAdjustSliderDosageMagenta.ctmMultiSlider.SliderMax = value.srDefringeMagentaFuzzinessMax.slNum;
                    this.ctmAdjustSliderDosageMagenta.ctmMultiSlider.SliderMin = value.srDefringeMagentaFuzzinessMin.slNum;
                    this.ctmAdjustSliderDosageMagenta.ctmMultiSlider.SliderStep = value.srDefringeMagentaFuzzinessStep.slNum;


                    // The capability drives the picker's Enabled only while IsIsSpecialUiEnableEx
                    // is false. IsIsSpecialUiEnable is updated in either case.
                    if (!this.ctmButtonPicker.IsIsSpecialUiEnableEx)
                    {
                        this.ctmButtonPicker.Enabled = value.IsSpecialUiDefringe();
                    }

                    this.ctmButtonPicker.IsIsSpecialUiEnable = value.IsSpecialUiDefringe();


                }
                catch (System.Exception)
                {
                }

            }
        }

        /// <summary>
        ///     Adjust param.
        /// </summary>
        public override ClassAdjustmentParameters AdjustParam
        {
            // Loads a parameter set into the controls. Each field is applied only when
            // IsFieldPresentsOrg reports it present. Each slider's Enabled is assigned inside its
            // if condition, so an absent field disables its slider and leaves its value unchanged.
            set
            {
                try
                {
                    // Raised first, so that slider ValueChanged events caused by the assignments
                    // below do not tick checkboxes. It is lowered at the end and also in the
                    // catch.
                    m_bLogicEvent = true;
                    bool bInfoUpdate = false;
                    // When the switch field is present, both boxes are enabled and synced to it.
                    // Without the field, both boxes are disabled but keep whatever ticks they had.
                    if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_eDefringeSwitch) == true)
                    {
                        this.ckbGreen.Enabled = true;
                        this.ckbMagenta.Enabled = true;
                        this.m_eDefringeSwitch = value.eDefringeSwitch;
                        // The ID is set before changeDefringeSwitch runs, because that call
                        // reports the switch straight back through the callbacks under eSwichId.
                        eSwichId = EAdjustmentParameters.E_FID_eDefringeSwitch;
                        this.changeDefringeSwitch();

                        bInfoUpdate = true;
                    }
                    else
                    {
                        this.ckbGreen.Enabled = false;
                        this.ckbMagenta.Enabled = false;
                    }
                    if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_ssDefringeGreenHue) == true)
                    {
                        // Positions the green strip and redraws its mask for the current range,
                        // without reporting the hue back.
                        setGreenHueValue(value.ssDefringeGreenHue);
                        m_eHueDefringeGreenId = EAdjustmentParameters.E_FID_ssDefringeGreenHue;
                        bInfoUpdate = true;
                    }
                    // The assignment inside the condition does two jobs: it enables or disables
                    // the slider, and it decides whether the slider is loaded with the field's
                    // numerator, denominator and ID.
                    if ((this.ctmAdjustSliderHueRangeGreen.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srDefringeGreenRange)) == true)
                    {
                        ctmAdjustSliderHueRangeGreen.Den = value.srDefringeGreenRange.slDen;
                        ctmAdjustSliderHueRangeGreen.ctmMultiSlider.SliderValue = value.srDefringeGreenRange.slNum;
                        ctmAdjustSliderHueRangeGreen.Id = EAdjustmentParameters.E_FID_srDefringeGreenRange;
                        bInfoUpdate = true;
                    }

                    if ((this.ctmAdjustSliderDosageGreen.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srDefringeGreenFuzziness)) == true)
                    {
                        ctmAdjustSliderDosageGreen.Den = value.srDefringeGreenFuzziness.slDen;
                        ctmAdjustSliderDosageGreen.ctmMultiSlider.SliderValue = value.srDefringeGreenFuzziness.slNum;
                        ctmAdjustSliderDosageGreen.Id = EAdjustmentParameters.E_FID_srDefringeGreenFuzziness;
                        bInfoUpdate = true;
                    }

                    if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_ssDefringeMagentaHue) == true)
                    {
                        setMagentaHueValue(value.ssDefringeMagentaHue);
                        m_eHueDefringeMagentaId = EAdjustmentParameters.E_FID_ssDefringeMagentaHue;
                        bInfoUpdate = true;
                    }

                    if ((this.ctmAdjustSliderHueRangeMagenta.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srDefringeMagentaRange)) == true)
                    {
                        ctmAdjustSliderHueRangeMagenta.Den = value.srDefringeMagentaRange.slDen;
                        ctmAdjustSliderHueRangeMagenta.ctmMultiSlider.SliderValue = value.srDefringeMagentaRange.slNum;
                        ctmAdjustSliderHueRangeMagenta.Id = EAdjustmentParameters.E_FID_srDefringeMagentaRange;
                        bInfoUpdate = true;
                    }

                    if ((this.ctmAdjustSliderDosageMagenta.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srDefringeMagentaFuzziness)) == true)
                    {
                        ctmAdjustSliderDosageMagenta.Den = value.srDefringeMagentaFuzziness.slDen;
                        ctmAdjustSliderDosageMagenta.ctmMultiSlider.SliderValue = value.srDefringeMagentaFuzziness.slNum;
                        ctmAdjustSliderDosageMagenta.Id = EAdjustmentParameters.E_FID_srDefringeMagentaFuzziness;
                        bInfoUpdate = true;
                    }

                    // The panel is disabled only when none of the seven fields is present. A
                    // single present field, for example only srDefringeMagentaRange, is enough to
                    // enable it.
                    if (bInfoUpdate == false)
                    {
                        this.Enabled = false;
                    }
                    else
                    {
                        this.Enabled = true;
                    }
                    // These run only when every step succeeded. On an exception the catch just
                    // lowers m_bLogicEvent, so controls loaded before the failure keep their new
                    // values.
                    this.paletteViewChange();
                    this.Invalidate();
                    m_bLogicEvent = false;
                }
                catch (System.Exception)
                {
                    m_bLogicEvent = false;
                }
            }
        }


        /// <summary>
        /// A constructor.
        /// </summary>
        public FringeCorrectPanel()
        {
            // number_of_color is fixed at 2, so only the magenta box starts ticked. The switch
            // cases for 1 and 3 are not reached.
            try
            {
                ushort number_of_color = 2;
                bool initalValueGreen = false;
                bool initalValueMagenta = false;
                switch (number_of_color)
                {
                    case 1:/* Green */
                        initalValueGreen = true;
                        break;
                    case 2:/* Magenta */
                        initalValueMagenta = true;
                        break;
                    case 3:/* Both */
                        initalValueGreen = true;
                        initalValueMagenta = true;
                        break;
                }

                // Starting positions: 5 for each range and dosage slider, and 33 for each hue
                // strip.
                int initalHueRangeGreen = 5;
                int initalHueRangeMagenta = 5;
                short initalSliderGreen = 33;
                short initalSliderMagenta = 33;
                int initalDosageGreen = 5;
                int initalDosageMagenta = 5;
                // Must run first, because every control touched below is created here.
                this.InitializeComponent();

                // Each box's state is set before its CheckedChanged handler is attached, so the
                // starting value neither runs the switch table nor reports through the callbacks.
                this.ckbGreen.Checked = initalValueGreen;
                this.ckbGreen.CheckedChanged += new CtmCheckBox.CheckBoxEventHandler(this.CheckBoxStatusChangeGreen);
                this.ckbMagenta.Checked = initalValueMagenta;
                this.ckbMagenta.CheckedChanged += new CtmCheckBox.CheckBoxEventHandler(this.CheckBoxStatusChangeMagenta);

                // Range slider values are set before their handlers are attached. They are also
                // set before InitializeComponentCtmHueDeFringe, which reads them to draw the first
                // mask. All four sliders get a LargeChange of 2.
                this.ctmAdjustSliderHueRangeGreen.ctmMultiSlider.ctmSlider.Value = initalHueRangeGreen;
                this.ctmAdjustSliderHueRangeGreen.ctmMultiSlider.ctmSlider.ValueChanged += new EventHandler(this.AdjustSliderValueChangeHueRangeGreen);
                this.ctmAdjustSliderHueRangeGreen.ctmMultiSlider.ctmSlider.LargeChange = 2;
                this.ctmAdjustSliderHueRangeMagenta.ctmMultiSlider.ctmSlider.Value = initalHueRangeMagenta;
                this.ctmAdjustSliderHueRangeMagenta.ctmMultiSlider.ctmSlider.ValueChanged += new EventHandler(this.AdjustSliderValueChangeHueRangeMagenta);
                this.ctmAdjustSliderHueRangeMagenta.ctmMultiSlider.ctmSlider.LargeChange = 2;

                // Called after both range sliders hold their starting values and before the dosage
                // sliders are touched.
                this.InitializeComponentCtmHueDeFringe(initalSliderGreen, initalSliderMagenta);

                this.ctmAdjustSliderDosageGreen.ctmMultiSlider.ctmSlider.Value = initalDosageGreen;
                this.ctmAdjustSliderDosageGreen.ctmMultiSlider.ctmSlider.ValueChanged += new EventHandler(this.AdjustSliderValueChangeDosageGreen);
                this.ctmAdjustSliderDosageGreen.ctmMultiSlider.ctmSlider.LargeChange = 2;
                this.ctmAdjustSliderDosageMagenta.ctmMultiSlider.ctmSlider.Value = initalDosageMagenta;
                this.ctmAdjustSliderDosageMagenta.ctmMultiSlider.ctmSlider.ValueChanged += new EventHandler(this.AdjustSliderValueChangeDosageMagenta);
                this.ctmAdjustSliderDosageMagenta.ctmMultiSlider.ctmSlider.LargeChange = 2;
                // Arrow keys pressed while a strip container has focus arrive through these
                // handlers.
                this.ucAdjustPictureBoxGreen.CtmProcessDialogKey += new LanveNor.Ui.Control.GeneralProcessDialogKeyControl.ProcessDialogKeyHandler(this.ucAdjustPictureBoxGreen_CtmProcessDialogKey);
                this.ucAdjustPictureBoxMagenta.CtmProcessDialogKey += new LanveNor.Ui.Control.GeneralProcessDialogKeyControl.ProcessDialogKeyHandler(ucAdjustPictureBoxMagenta_CtmProcessDialogKey);

                // Tab pressed on the open button or on the reset button goes to TabKeyDownEvent,
                // which may move focus to the next palette.
                BtnPaletteOpen.TabKeyDownEvent += new EventHandler(TabKeyDownEvent);
                ctmCmnButtonReset.TabKeyDownEvent += new EventHandler(TabKeyDownEvent);

            }
            catch (System.Exception exception)
            {
                throw exception;
            }
        }

        // Call key event handler
        private void TabKeyDownEvent(object sender, EventArgs e)
        {
            if (Control.ModifierKeys != Keys.Shift)//Only Tab
            {
                // Palette OPEN
                if (PanelViewStatus == true)
                {
                    // With the palette open, Tab on the open button jumps to Palette2's head
                    // control. With it closed, the reset button is the only other sender, and Tab
                    // from it jumps there instead. TabKeyFlag is raised in both cases.
                    if (sender == BtnPaletteOpen)
                    {
                        PaletteParam.Palette2.HeadControl.Focus();
                        BtnPaletteOpen.TabKeyFlag = true;// without message setting process.
                    }
                }//Palette CLOSE
                else
                {
                    if (sender != BtnPaletteOpen)
                    {
                        PaletteParam.Palette2.HeadControl.Focus();
                        BtnPaletteOpen.TabKeyFlag = true;// without message setting process.
                    }
                }
            }
        }

        /// <summary>
        /// A destructor.
        /// </summary>
        ~FringeCorrectPanel()
        {
            // The finalizer releases the two graphics objects the helper keeps. The helper can be
            // null if the constructor failed before creating it.
            if (this.hueDefringe != null)
            {
                if (this.hueDefringe.m_graphicsObjGreen != null) this.hueDefringe.m_graphicsObjGreen.Dispose();
                if (this.hueDefringe.m_graphicsObjMagenta != null) this.hueDefringe.m_graphicsObjMagenta.Dispose();
            }
        }

        #region eFrog
        /// <summary>
        /// CheckedChanged handler for the green box. The work lives in the Sub so that slider,
        /// mouse and key handlers can call it after ticking the box in code.
        /// </summary>
        private void CheckBoxStatusChangeGreen(object sender, CtmCheckBox.CheckBoxEventArgs e)
        {
            this.CheckBoxStatusChangeGreenSub();
        }
        /// <summary>
        /// Maps the two box states to the switch: both ticked gives GM, green alone gives G,
        /// magenta alone gives M, and neither gives OFF. For example, ticking green while magenta
        /// is ticked gives E_DEFRINGE_GM, which changeDefringeSwitch then applies and reports.
        /// </summary>
        private void CheckBoxStatusChangeGreenSub()
        {
            if (this.ckbGreen.Checked == true)
            {
                if (this.ckbMagenta.Checked == true)
                {
                    this.m_eDefringeSwitch = EFringeCorrectionSwitch.E_DEFRINGE_GM;
                }
                else
                {
                    this.m_eDefringeSwitch = EFringeCorrectionSwitch.E_DEFRINGE_G;
                }
            }
            else
            {
                if (this.ckbMagenta.Checked == true)
                {
                    this.m_eDefringeSwitch = EFringeCorrectionSwitch.E_DEFRINGE_M;
                }
                else
                {
                    this.m_eDefringeSwitch = EFringeCorrectionSwitch.E_DEFRINGE_OFF;
                }
            }
            this.changeDefringeSwitch();
        }
        /// <summary>
        /// CheckedChanged handler for the magenta box; it defers to the Sub for the same reason as
        /// the green one.
        /// </summary>
        private void CheckBoxStatusChangeMagenta(object sender, CtmCheckBox.CheckBoxEventArgs e)
        {
            this.CheckBoxStatusChangeMagentaSub();
        }
        /// <summary>
        /// Same table as the green Sub, tested from the magenta box first. Both Subs give the same
        /// switch for every pair of box states.
        /// </summary>
        private void CheckBoxStatusChangeMagentaSub()
        {
            if (this.ckbMagenta.Checked == true)
            {
                if (this.ckbGreen.Checked == true)
                {
                    this.m_eDefringeSwitch = EFringeCorrectionSwitch.E_DEFRINGE_GM;
                }
                else
                {
                    this.m_eDefringeSwitch = EFringeCorrectionSwitch.E_DEFRINGE_M;
                }
            }
            else
            {
                if (this.ckbGreen.Checked == true)
                {
                    this.m_eDefringeSwitch = EFringeCorrectionSwitch.E_DEFRINGE_G;
                }
                else
                {
                    this.m_eDefringeSwitch = EFringeCorrectionSwitch.E_DEFRINGE_OFF;
                }
            }
            this.changeDefringeSwitch();
        }
        /// <summary>
        /// Mirrors the switch onto both boxes, then reports it as an unsigned value under eSwichId.
        /// Any value outside the four cases falls to the OFF branch and unticks both boxes.
        /// </summary>
        private void changeDefringeSwitch()
        {
            switch (this.m_eDefringeSwitch)
            {
                case EFringeCorrectionSwitch.E_DEFRINGE_G:
                    this.ckbGreen.Checked = true;
                    this.ckbMagenta.Checked = false;
                    break;

                case EFringeCorrectionSwitch.E_DEFRINGE_M:
                    this.ckbGreen.Checked = false;
                    this.ckbMagenta.Checked = true;
                    break;

                case EFringeCorrectionSwitch.E_DEFRINGE_GM:
                    this.ckbGreen.Checked = true;
                    this.ckbMagenta.Checked = true;
                    break;

                case EFringeCorrectionSwitch.E_DEFRINGE_OFF:
                default:
                    this.ckbGreen.Checked = false;
                    this.ckbMagenta.Checked = false;
                    break;
            }

            // CbPaletteParam takes precedence. CbPaletteParamBatch is used only when the first is
            // null, and with neither set nothing is reported. The parameter object is disposed
            // right after the call.
            if (this.CbPaletteParam != null)
            {
                AdjustChangeParam p_param = new AdjustChangeParam();

                p_param.usValue = (ushort)this.m_eDefringeSwitch;

                this.CbPaletteParam(this.eSwichId, p_param);

                p_param.Dispose();
            }
            else if (this.CbPaletteParamBatch != null)
            {
                AdjustChangeParam p_param = new AdjustChangeParam();

                p_param.usValue = (ushort)this.m_eDefringeSwitch;

                this.CbPaletteParamBatch(this.eSwichId, p_param);

                p_param.Dispose();
            }

            // Repaints the panel so both boxes show the new switch.
            this.Invalidate();
        }

        /// <summary>
        ///     Event of changing adjusting sliders.
        /// </summary>
        /// <param name="sender"> Sender </param>
        /// <param name="e"> Event parameter </param>
        private void AdjustSliderValueChangeHueRangeGreen(object sender, EventArgs e)
        {
            /* Calculate and display the range of insertion color */
            this.hueDefringe.NonMaskAreaCalucHueDefringe(
                this.ctmAdjustPictureBoxHueSliderGreen,
                this.ctmAdjustPictureBoxHueSliderCursorLeftGreen,
                this.ctmAdjustPictureBoxHueSliderCursorRightGreen,
                ((CtmSlider)sender).Value);

            // A raised reset flag consumes exactly one event: it is cleared and the box is left
            // alone. Otherwise, outside AdjustParam loading, moving this slider ticks green and
            // recomputes the switch, so G stays G, M becomes GM and OFF becomes G.
            if (m_bResetGreenRange == true)
            {
                m_bResetGreenRange = false;
            }
            else
            {
                if (m_bLogicEvent == false)
                {
                    this.ckbGreen.Checked = true;
                    CheckBoxStatusChangeGreenSub();
                }
            }
        }
        /// <summary>
        /// Magenta counterpart. It redraws the magenta mask for the new range, then follows the
        /// same flag and tick rules.
        /// </summary>
        private void AdjustSliderValueChangeHueRangeMagenta(object sender, EventArgs e)
        {
            /* Calculate and display the range of insertion color */
            this.hueDefringe.NonMaskAreaCalucHueDefringe(
                 this.ctmAdjustPictureBoxHueSliderMagenta,
                          this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta,
                          this.ctmAdjustPictureBoxHueSliderCursorRightMagenta,
                          ((CtmSlider)sender).Value);

            // Clears the flag that the reset raised for this value and leaves the switch
            // unchanged.
            if (m_bResetMagentaRange == true)
            {
                m_bResetMagentaRange = false;
            }
            else
            {
                if (m_bLogicEvent == false)
                {
                    this.ckbMagenta.Checked = true;
                    CheckBoxStatusChangeMagentaSub();
                }
            }
        }
        /// <summary>
        /// Dosage sliders draw nothing. They only apply the reset-flag and tick rules for green.
        /// </summary>
        private void AdjustSliderValueChangeDosageGreen(object sender, EventArgs e)
        {
            if (m_bResetGreenFuzziness == true)
            {
                m_bResetGreenFuzziness = false;
            }
            else
            {
                if (m_bLogicEvent == false)
                {
                    this.ckbGreen.Checked = true;
                    CheckBoxStatusChangeGreenSub();
                }
            }
        }
        /// <summary>
        /// Magenta dosage follows the same rules, ticking magenta, so moving it while the switch is
        /// G turns the switch to GM.
        /// </summary>
        private void AdjustSliderValueChangeDosageMagenta(object sender, EventArgs e)
        {
            if (m_bResetMagentaFuzziness == true)
            {
                m_bResetMagentaFuzziness = false;
            }
            else
            {
                if (m_bLogicEvent == false)
                {
                    this.ckbMagenta.Checked = true;
                    CheckBoxStatusChangeMagentaSub();
                }
            }
        }

        /// <summary>
        ///     Event of InitializeFringeCorrectPanel
        /// </summary>
        /// <param name="ssDefringeHueGreen"> Initialize position on the green slider </param>
        /// <param name="ssDefringeHueMagenta"> Initialize position on the magenta slider </param>
        private void InitializeComponentCtmHueDeFringe(short ssDefringeHueGreen, short ssDefringeHueMagenta)
        {
            // The helper is created before either colour is initialised, because both calls pass
            // its fields by reference.
            this.hueDefringe = new LanveNor.Ui.Control.CtmHueDeFringe();
            InitializeHueDefringeGreen(ssDefringeHueGreen);
            InitializeHueDefringeMagenta(ssDefringeHueMagenta);
        }
        /// <summary>
        /// Fills the helper's green fields from the green hue image and guide arrow, placing the
        /// strip at the given hue. It then draws the mask for the current range slider value.
        /// </summary>
        private void InitializeHueDefringeGreen(short ssDeFringeHueGreen)
        {
            /* FringeCorrectPanel HueDefringe initialization */
            this.hueDefringe.InitializeHueDefringe(
                ssDeFringeHueGreen,
                this.ctmAdjustPictureBoxHueSliderGreen,
                this.ctmAdjustPictureBoxHueSliderCursorLeftGreen,
                this.ctmAdjustPictureBoxHueSliderCursorRightGreen,
                this.ctmAdjustPictureBoxHueSliderGuideArrowGreen,
                ref this.hueDefringe.m_bitmapCanvasGreen,
                ref this.hueDefringe.m_graphicsObjGreen,
                ref this.hueDefringe.m_bitmapImageGreen,
                LanveNor.Properties.Resources.Hue_Green,
                ref this.hueDefringe.m_desRectGreen,
                ref this.hueDefringe.m_srcRectGreen,
                ref this.hueDefringe.m_iSrcDisplayXGreen,
                LanveNor.Properties.Resources.guide_arrow,
                ref this.hueDefringe.m_iPosXMouseDownGreen);

            // Detaches the move handler that InitializeComponent attached. Dragging then takes
            // effect only between a MouseDown, which attaches it, and a MouseUp, which removes it.
            this.ctmAdjustPictureBoxHueSliderGreen.MouseMove -=
                new MouseEventHandler(this.HueDeFringeSliderMouseMoveGreen);

            /* Calculate and display the range of insertion color */
            this.hueDefringe.NonMaskAreaCalucHueDefringe(
                this.ctmAdjustPictureBoxHueSliderGreen,
                this.ctmAdjustPictureBoxHueSliderCursorLeftGreen,
                this.ctmAdjustPictureBoxHueSliderCursorRightGreen,
                this.ctmAdjustSliderHueRangeGreen.ctmMultiSlider.ctmSlider.Value);
        }
        /// <summary>
        /// Magenta version of the green initialiser. It fills the helper's magenta fields and
        /// likewise leaves MouseMove detached until a press.
        /// </summary>
        private void InitializeHueDefringeMagenta(short ssDeFringeHueMagenta)
        {
            /* FringeCorrectPanel HueDefringe initialization */
            this.hueDefringe.InitializeHueDefringe(
                ssDeFringeHueMagenta,
                this.ctmAdjustPictureBoxHueSliderMagenta,
                this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta,
                this.ctmAdjustPictureBoxHueSliderCursorRightMagenta,
                this.ctmAdjustPictureBoxHueSliderGuideArrowMagenta,
                ref this.hueDefringe.m_bitmapCanvasMagenta,
                ref this.hueDefringe.m_graphicsObjMagenta,
                ref this.hueDefringe.m_bitmapImageMagenta,
                LanveNor.Properties.Resources.Hue_Magenta,
                ref this.hueDefringe.m_desRectMagenta,
                ref this.hueDefringe.m_srcRectMagenta,
                ref this.hueDefringe.m_iSrcDisplayXMagenta,
                LanveNor.Properties.Resources.guide_arrow,
                ref this.hueDefringe.m_iPosXMouseDownMagenta);

            this.ctmAdjustPictureBoxHueSliderMagenta.MouseMove -=
                new MouseEventHandler(this.HueDeFringeSliderMouseMoveMagenta);

            /* Calculate and display the range of insertion color */
            this.hueDefringe.NonMaskAreaCalucHueDefringe(
                this.ctmAdjustPictureBoxHueSliderMagenta,
                this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta,
                this.ctmAdjustPictureBoxHueSliderCursorRightMagenta,
                this.ctmAdjustSliderHueRangeMagenta.ctmMultiSlider.ctmSlider.Value);
        }

        /// <summary>
        /// Resets the color hue degree slider to its default position when reset button was clicked.
        /// </summary>
        /// <param name="sender"> Sender </param>
        /// <param name="e"> Event parameter </param>
        private void ctmCmnButtonReset_Click(object sender, EventArgs e)
        {
            // Outside batch mode with camera reset selected, the values captured for the image are
            // restored instead, and the defaults below are skipped.
            if ((this.batchSetting == false) && (CommonPreference.eResetMode == EPaletteReset.E_PALETTE_RESET_CAMERA))
            {
                paletteResetShootingAdjust();
                return;
            }

            /* Hue color parameter resets to initial value */
            this.ckbGreen.Checked = this.ckbDefaultGreen;
            // Each box is set and its Sub run in turn, so the switch is recomputed and reported
            // twice. With both defaults false, the first call gives M or OFF depending on magenta,
            // and the second always ends at OFF.
            this.CheckBoxStatusChangeGreenSub();
            this.ckbMagenta.Checked = this.ckbDefaultMagenta;
            this.CheckBoxStatusChangeMagentaSub();

            // A flag is raised only when the value will actually change, so each flag is paired
            // with a ValueChanged event expected to clear it.
            if (this.ctmAdjustSliderHueRangeGreen.ctmMultiSlider.ctmSlider.Value != this.hueDefringe.m_constiAdjustSliderDefault)
            {
                m_bResetGreenRange = true;
                this.ctmAdjustSliderHueRangeGreen.ctmMultiSlider.ctmSlider.Value = this.hueDefringe.m_constiAdjustSliderDefault;
            }
            if (this.ctmAdjustSliderHueRangeMagenta.ctmMultiSlider.ctmSlider.Value != this.hueDefringe.m_constiAdjustSliderDefault)
            {
                m_bResetMagentaRange = true;
                this.ctmAdjustSliderHueRangeMagenta.ctmMultiSlider.ctmSlider.Value = this.hueDefringe.m_constiAdjustSliderDefault;
            }

            // Both strips return to the helper's default centre. Each mask is redrawn using the
            // range slider value that was just reset above.
            this.hueDefringe.ResetHueDefringe(
                this.hueDefringe.m_constssPictureImageCenterDefault,
                this.ctmAdjustPictureBoxHueSliderGreen,
                this.hueDefringe.m_bitmapCanvasGreen,
                this.hueDefringe.m_graphicsObjGreen,
                this.hueDefringe.m_bitmapImageGreen,
                this.hueDefringe.m_desRectGreen,
                ref this.hueDefringe.m_srcRectGreen,
                ref this.hueDefringe.m_iSrcDisplayXGreen,
                ref this.hueDefringe.m_iPosXMouseDownGreen);
            this.hueDefringe.NonMaskAreaCalucHueDefringe(
                this.ctmAdjustPictureBoxHueSliderGreen,
                this.ctmAdjustPictureBoxHueSliderCursorLeftGreen,
                this.ctmAdjustPictureBoxHueSliderCursorRightGreen,
                this.ctmAdjustSliderHueRangeGreen.ctmMultiSlider.ctmSlider.Value);
            this.hueDefringe.ResetHueDefringe(
                this.hueDefringe.m_constssPictureImageCenterDefault,
                this.ctmAdjustPictureBoxHueSliderMagenta,
                this.hueDefringe.m_bitmapCanvasMagenta,
                this.hueDefringe.m_graphicsObjMagenta,
                this.hueDefringe.m_bitmapImageMagenta,
                this.hueDefringe.m_desRectMagenta,
                ref this.hueDefringe.m_srcRectMagenta,
                ref this.hueDefringe.m_iSrcDisplayXMagenta,
                ref this.hueDefringe.m_iPosXMouseDownMagenta);
            this.hueDefringe.NonMaskAreaCalucHueDefringe(
                this.ctmAdjustPictureBoxHueSliderMagenta,
                this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta,
                this.ctmAdjustPictureBoxHueSliderCursorRightMagenta,
                this.ctmAdjustSliderHueRangeMagenta.ctmMultiSlider.ctmSlider.Value);

            // The stored hues follow the strips to the default centre and are reported under each
            // colour's hue ID.
            this.m_ssDefringeGreenHue = this.hueDefringe.m_constssPictureImageCenterDefault;
            this.m_ssDefringeMagentaHue = this.hueDefringe.m_constssPictureImageCenterDefault;
            this.changeDefringeHueValue(this.m_eHueDefringeGreenId, this.m_ssDefringeGreenHue);
            this.changeDefringeHueValue(this.m_eHueDefringeMagentaId, this.m_ssDefringeMagentaHue);

            // Reset the dosage slider
            if (this.ctmAdjustSliderDosageGreen.ctmMultiSlider.ctmSlider.Value != this.hueDefringe.m_constiAdjustSliderDefault)
            {
                m_bResetGreenFuzziness = true;
                this.ctmAdjustSliderDosageGreen.ctmMultiSlider.ctmSlider.Value = this.hueDefringe.m_constiAdjustSliderDefault;
            }
            if (this.ctmAdjustSliderDosageMagenta.ctmMultiSlider.ctmSlider.Value != this.hueDefringe.m_constiAdjustSliderDefault)
            {
                m_bResetMagentaFuzziness = true;
                this.ctmAdjustSliderDosageMagenta.ctmMultiSlider.ctmSlider.Value = this.hueDefringe.m_constiAdjustSliderDefault;
            }
            // Invalidate(true) also repaints every child control.
            this.Invalidate(true);
        }

        /// <summary>
        /// Reset the display result based on the uploaded image when reset button was clicked.
        /// Reset only when the image is loaded and "CONFIRM" button was not clicked.
        /// </summary>
        private void paletteResetShootingAdjust()
        {
            // This restores every control from the values kept at capture time. Each slider reset
            // flag is raised just before its value is set, and only when the value changes, so the
            // restore does not tick a box through the slider handlers and no flag is left set.
            try
            {
                /* Hue color parameter resets to initial value */
                m_eDefringeSwitch = reviewWindow.AdjustParam_forCaptReset.eDefringeSwitch;
                this.changeDefringeSwitch();

                // set*HueValue moves the strip and mask without reporting, so each restored hue is
                // then sent explicitly. changeDefringeSwitch above has already synced the boxes
                // and reported the restored switch.
                setGreenHueValue(reviewWindow.AdjustParam_forCaptReset.ssDefringeGreenHue);
                changeDefringeHueValue(this.m_eHueDefringeGreenId, reviewWindow.AdjustParam_forCaptReset.ssDefringeGreenHue);

                if (this.ctmAdjustSliderHueRangeGreen.ctmMultiSlider.ctmSlider.Value != (short)reviewWindow.AdjustParam_forCaptReset.srDefringeGreenRange.slNum)
                {
                    m_bResetGreenRange = true;
                    this.ctmAdjustSliderHueRangeGreen.ctmMultiSlider.ctmSlider.Value = (short)reviewWindow.AdjustParam_forCaptReset.srDefringeGreenRange.slNum;
                }
                if (this.ctmAdjustSliderDosageGreen.ctmMultiSlider.ctmSlider.Value != (short)reviewWindow.AdjustParam_forCaptReset.srDefringeGreenFuzziness.slNum)
                {
                    m_bResetGreenFuzziness = true;
                    this.ctmAdjustSliderDosageGreen.ctmMultiSlider.ctmSlider.Value = (short)reviewWindow.AdjustParam_forCaptReset.srDefringeGreenFuzziness.slNum;
                }

                setMagentaHueValue(reviewWindow.AdjustParam_forCaptReset.ssDefringeMagentaHue);
                this.changeDefringeHueValue(this.m_eHueDefringeMagentaId, reviewWindow.AdjustParam_forCaptReset.ssDefringeMagentaHue);

                if (this.ctmAdjustSliderHueRangeMagenta.ctmMultiSlider.ctmSlider.Value != (short)reviewWindow.AdjustParam_forCaptReset.srDefringeMagentaRange.slNum)
                {
                    m_bResetMagentaRange = true;
                    this.ctmAdjustSliderHueRangeMagenta.ctmMultiSlider.ctmSlider.Value = (short)reviewWindow.AdjustParam_forCaptReset.srDefringeMagentaRange.slNum;
                }
                if (this.ctmAdjustSliderDosageMagenta.ctmMultiSlider.ctmSlider.Value != reviewWindow.AdjustParam_forCaptReset.srDefringeMagentaFuzziness.slNum)
                {
                    m_bResetMagentaFuzziness = true;
                    this.ctmAdjustSliderDosageMagenta.ctmMultiSlider.ctmSlider.Value = reviewWindow.AdjustParam_forCaptReset.srDefringeMagentaFuzziness.slNum;
                }

                this.Invalidate(true);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// A function of clicking to boost the hue correction slider.
        /// </summary>
        /// <param name="sender"> Sender </param>
        /// <param name="e"> Event parameter </param>
        private void HueDeFringeSliderMouseClickGreen(object sender, MouseEventArgs e)
        {
            // Only a left click moves the strip.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            /* Move a slider to the place where it's clicked */
            this.hueDefringe.DoubleClickHueDefringe(
                this.ctmAdjustPictureBoxHueSliderGreen,
                this.hueDefringe.m_bitmapCanvasGreen,
                this.hueDefringe.m_graphicsObjGreen,
                this.hueDefringe.m_bitmapImageGreen,
                this.hueDefringe.m_desRectGreen,
                ref this.hueDefringe.m_srcRectGreen,
                ref this.hueDefringe.m_iSrcDisplayXGreen);
            // The hue is read back from the strip's new source X rather than from the click point.
            // Green is then reported and ticked, which moves the switch from M to GM or from OFF
            // to G.
            m_ssDefringeGreenHue = (short)this.hueDefringe.PointCalucPictureImageHueToImageHueDefringe(this.hueDefringe.m_srcRectGreen.X);
            this.changeDefringeHueValue(this.m_eHueDefringeGreenId, this.m_ssDefringeGreenHue);
            this.ckbGreen.Checked = true;
            this.CheckBoxStatusChangeGreenSub();
        }
        /// <summary>
        /// Magenta counterpart of the click handler.
        /// </summary>
        private void HueDeFringeSliderMouseClickMagenta(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            /* Move a slider to the place where it's clicked */
            this.hueDefringe.DoubleClickHueDefringe(
                this.ctmAdjustPictureBoxHueSliderMagenta,
                this.hueDefringe.m_bitmapCanvasMagenta,
                this.hueDefringe.m_graphicsObjMagenta,
                this.hueDefringe.m_bitmapImageMagenta,
                this.hueDefringe.m_desRectMagenta,
                ref this.hueDefringe.m_srcRectMagenta,
                ref this.hueDefringe.m_iSrcDisplayXMagenta);
            m_ssDefringeMagentaHue = (short)this.hueDefringe.PointCalucPictureImageHueToImageHueDefringe(this.hueDefringe.m_srcRectMagenta.X);
            this.changeDefringeHueValue(this.m_eHueDefringeMagentaId, this.m_ssDefringeMagentaHue);
            this.ckbMagenta.Checked = true;
            this.CheckBoxStatusChangeMagentaSub();
        }
        /// <summary>
        /// A left press starts a drag.
        /// </summary>
        private void HueDeFringeSliderMouseDownGreen(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            /* Set the start position of picture box */
            this.ctmAdjustPictureBoxHueSliderGreen.MouseMove +=
                new MouseEventHandler(this.HueDeFringeSliderMouseMoveGreen);
            // The cursor X, in the strip's own client coordinates, becomes the drag origin that
            // MouseMoveHueDefringe works from.
            Point ptMouseClientPos = this.ctmAdjustPictureBoxHueSliderGreen.PointToClient(Cursor.Position);
            this.hueDefringe.m_iPosXMouseDownGreen = ptMouseClientPos.X;
        }
        /// <summary>
        /// Magenta counterpart of the press handler.
        /// </summary>
        private void HueDeFringeSliderMouseDownMagenta(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            /* Set the start position of picture box */
            this.ctmAdjustPictureBoxHueSliderMagenta.MouseMove +=
                new MouseEventHandler(this.HueDeFringeSliderMouseMoveMagenta);
            Point ptMouseClientPos = this.ctmAdjustPictureBoxHueSliderMagenta.PointToClient(Cursor.Position);
            this.hueDefringe.m_iPosXMouseDownMagenta = ptMouseClientPos.X;
        }
        /// <summary>
        /// Ends a drag by detaching the move handler, so later moves without a press do nothing.
        /// </summary>
        private void HueDeFringeSliderMouseUpGreen(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            /* Release process for picture box operation */
            this.ctmAdjustPictureBoxHueSliderGreen.MouseMove -=
                new MouseEventHandler(this.HueDeFringeSliderMouseMoveGreen);
            // After a drag, the final hue is reported once and green is ticked. A release with no
            // movement in between sends nothing.
            if (m_bMoveGreenHue == true)
            {
                this.changeDefringeHueValue(this.m_eHueDefringeGreenId, this.m_ssDefringeGreenHue);
                m_bMoveGreenHue = false;
                this.ckbGreen.Checked = true;
                this.CheckBoxStatusChangeGreenSub();
            }
        }
        /// <summary>
        /// Magenta counterpart of the release handler.
        /// </summary>
        private void HueDeFringeSliderMouseUpMagenta(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            /* Release process for picture box operation */
            this.ctmAdjustPictureBoxHueSliderMagenta.MouseMove -=
                new MouseEventHandler(this.HueDeFringeSliderMouseMoveMagenta);
            if (m_bMoveMagentaHue == true)
            {
                this.changeDefringeHueValue(this.m_eHueDefringeMagentaId, this.m_ssDefringeMagentaHue);
                m_bMoveMagentaHue = false;
                this.ckbMagenta.Checked = true;
                this.CheckBoxStatusChangeMagentaSub();
            }
        }
        /// <summary>
        /// Each move shifts the strip and updates the stored hue but does not report it. MouseUp
        /// sends the final value, so a drag produces one update rather than one per move.
        /// </summary>
        private void HueDeFringeSliderMouseMoveGreen(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            /* Move a slider */
            this.hueDefringe.MouseMoveHueDefringe(
                this.ctmAdjustPictureBoxHueSliderGreen,
                this.hueDefringe.m_bitmapCanvasGreen,
                this.hueDefringe.m_graphicsObjGreen,
                this.hueDefringe.m_bitmapImageGreen,
                this.hueDefringe.m_desRectGreen,
                ref this.hueDefringe.m_srcRectGreen,
                ref this.hueDefringe.m_iSrcDisplayXGreen,
                ref this.hueDefringe.m_iPosXMouseDownGreen);
            m_ssDefringeGreenHue = (short)this.hueDefringe.PointCalucPictureImageHueToImageHueDefringe(this.hueDefringe.m_srcRectGreen.X);
            m_bMoveGreenHue = true;
        }
        /// <summary>
        /// Magenta counterpart of the move handler.
        /// </summary>
        private void HueDeFringeSliderMouseMoveMagenta(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            /* Move a slider */
            this.hueDefringe.MouseMoveHueDefringe(
                this.ctmAdjustPictureBoxHueSliderMagenta,
                this.hueDefringe.m_bitmapCanvasMagenta,
                this.hueDefringe.m_graphicsObjMagenta,
                this.hueDefringe.m_bitmapImageMagenta,
                this.hueDefringe.m_desRectMagenta,
                ref this.hueDefringe.m_srcRectMagenta,
                ref this.hueDefringe.m_iSrcDisplayXMagenta,
                ref this.hueDefringe.m_iPosXMouseDownMagenta);
            m_ssDefringeMagentaHue = (short)this.hueDefringe.PointCalucPictureImageHueToImageHueDefringe(this.hueDefringe.m_srcRectMagenta.X);
            m_bMoveMagentaHue = true;
        }

        /// <summary>
        /// Sends a hue as a signed value under the given ID. It uses the same callback precedence
        /// and disposal as changeDefringeSwitch.
        /// </summary>
        private void changeDefringeHueValue(EAdjustmentParameters Id, short Value)
        {
            if (this.CbPaletteParam != null)
            {
                AdjustChangeParam p_param = new AdjustChangeParam();

                p_param.sValue = Value;

                this.CbPaletteParam(Id, p_param);

                p_param.Dispose();
            }
            else if (this.CbPaletteParamBatch != null)
            {
                AdjustChangeParam p_param = new AdjustChangeParam();

                p_param.sValue = Value;

                this.CbPaletteParamBatch(Id, p_param);

                p_param.Dispose();
            }
        }

        /// <summary>
        /// Places the green strip at Value and redraws its mask for the current range without
        /// reporting. Callers that need the value sent call changeDefringeHueValue themselves.
        /// </summary>
        private void setGreenHueValue(short Value)
        {
            /* HueDefringe initialization */
            this.hueDefringe.ResetHueDefringe(
                Value,
                this.ctmAdjustPictureBoxHueSliderGreen,
                this.hueDefringe.m_bitmapCanvasGreen,
                this.hueDefringe.m_graphicsObjGreen,
                this.hueDefringe.m_bitmapImageGreen,
                this.hueDefringe.m_desRectGreen,
                ref this.hueDefringe.m_srcRectGreen,
                ref this.hueDefringe.m_iSrcDisplayXGreen,
                ref this.hueDefringe.m_iPosXMouseDownGreen);
            this.hueDefringe.NonMaskAreaCalucHueDefringe(
                this.ctmAdjustPictureBoxHueSliderGreen,
                this.ctmAdjustPictureBoxHueSliderCursorLeftGreen,
                this.ctmAdjustPictureBoxHueSliderCursorRightGreen,
                this.ctmAdjustSliderHueRangeGreen.ctmMultiSlider.ctmSlider.Value);
            this.m_ssDefringeGreenHue = Value;
            this.Invalidate(true);
        }

        /// <summary>
        /// Magenta counterpart of the green setter, also without reporting.
        /// </summary>
        private void setMagentaHueValue(short Value)
        {
            /* HueDefringe initialization */
            this.hueDefringe.ResetHueDefringe(
                Value,
                this.ctmAdjustPictureBoxHueSliderMagenta,
                this.hueDefringe.m_bitmapCanvasMagenta,
                this.hueDefringe.m_graphicsObjMagenta,
                this.hueDefringe.m_bitmapImageMagenta,
                this.hueDefringe.m_desRectMagenta,
                ref this.hueDefringe.m_srcRectMagenta,
                ref this.hueDefringe.m_iSrcDisplayXMagenta,
                ref this.hueDefringe.m_iPosXMouseDownMagenta);
            this.hueDefringe.NonMaskAreaCalucHueDefringe(
                this.ctmAdjustPictureBoxHueSliderMagenta,
                this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta,
                this.ctmAdjustPictureBoxHueSliderCursorRightMagenta,
                this.ctmAdjustSliderHueRangeMagenta.ctmMultiSlider.ctmSlider.Value);
            this.m_ssDefringeMagentaHue = Value;
            this.Invalidate(true);
        }

        /// <summary>
        /// Arrow-key move: shifts the strip by iMove units, reports the new hue at once and ticks
        /// green. Refresh paints the strip before the next key is handled.
        /// </summary>
        private void HueDeFringeSliderMouseMoveGreenForKeyEvent(int iMove)
        {
            /* Move a slider */
            this.hueDefringe.KeyMoveHueDefringe(
                this.ctmAdjustPictureBoxHueSliderGreen,
                this.hueDefringe.m_bitmapCanvasGreen,
                this.hueDefringe.m_graphicsObjGreen,
                this.hueDefringe.m_bitmapImageGreen,
                this.hueDefringe.m_desRectGreen,
                iMove,
                ref this.hueDefringe.m_srcRectGreen,
                ref this.hueDefringe.m_iSrcDisplayXGreen
                );
            m_ssDefringeGreenHue = (short)this.hueDefringe.PointCalucPictureImageHueToImageHueDefringe(this.hueDefringe.m_srcRectGreen.X);
            
            changeDefringeHueValue(this.m_eHueDefringeGreenId, this.m_ssDefringeGreenHue);
            this.ckbGreen.Checked = true;
            this.CheckBoxStatusChangeGreenSub();
            this.ctmAdjustPictureBoxHueSliderGreen.Refresh();
        }

        /// <summary>
        /// A click on any part of the green strip focuses its container, so that arrow keys then
        /// reach ucAdjustPictureBoxGreen_CtmProcessDialogKey.
        /// </summary>
        private void ctmAdjustPictureBoxHueSliderGuideArrowGreen_Click(object sender, EventArgs e)
        {
            this.ucAdjustPictureBoxGreen.Focus();
        }
        private void ctmAdjustPictureBoxHueSliderGreen_Click(object sender, EventArgs e)
        {
            this.ucAdjustPictureBoxGreen.Focus();
        }
        private void ctmAdjustPictureBoxHueSliderCursorRightGreen_Click(object sender, EventArgs e)
        {
            this.ucAdjustPictureBoxGreen.Focus();
        }
        private void ctmAdjustPictureBoxHueSliderCursorLeftGreen_Click(object sender, EventArgs e)
        {
            this.ucAdjustPictureBoxGreen.Focus();
        }
        /// <summary>
        /// Magenta counterpart of the arrow-key move, with the same immediate report, tick and
        /// refresh.
        /// </summary>
        private void HueDeFringeSliderMouseMoveMagentaForKeyEvent(int iMove)
        {
            /* Move a slider */
            this.hueDefringe.KeyMoveHueDefringe(
                this.ctmAdjustPictureBoxHueSliderMagenta,
                this.hueDefringe.m_bitmapCanvasMagenta,
                this.hueDefringe.m_graphicsObjMagenta,
                this.hueDefringe.m_bitmapImageMagenta,
                this.hueDefringe.m_desRectMagenta,
                iMove,
                ref this.hueDefringe.m_srcRectMagenta,
                ref this.hueDefringe.m_iSrcDisplayXMagenta);
            m_ssDefringeMagentaHue = (short)this.hueDefringe.PointCalucPictureImageHueToImageHueDefringe(this.hueDefringe.m_srcRectMagenta.X);
            changeDefringeHueValue(this.m_eHueDefringeMagentaId, this.m_ssDefringeMagentaHue);
            this.ckbMagenta.Checked = true;
            this.CheckBoxStatusChangeMagentaSub();
            this.ctmAdjustPictureBoxHueSliderMagenta.Refresh();
        }

        /// <summary>
        /// The magenta pictures sit on the panel itself, not inside ucAdjustPictureBoxMagenta.
        /// Clicking them still focuses that container, so arrow keys reach the magenta key handler.
        /// </summary>
        private void ctmAdjustPictureBoxHueSliderGuideArrowMagenta_Click(object sender, EventArgs e)
        {
            this.ucAdjustPictureBoxMagenta.Focus();
        }
        private void ctmAdjustPictureBoxHueSliderMagenta_Click(object sender, EventArgs e)
        {
            this.ucAdjustPictureBoxMagenta.Focus();
        }

        private void ctmAdjustPictureBoxHueSliderCursorLeftMagenta_Click(object sender, EventArgs e)
        {
            this.ucAdjustPictureBoxMagenta.Focus();
        }
        private void ctmAdjustPictureBoxHueSliderCursorRightMagenta_Click(object sender, EventArgs e)
        {
            this.ucAdjustPictureBoxMagenta.Focus();
        }
        #endregion

        #region Hue Adjust slider KeyEvents

        private void ucAdjustPictureBoxGreen_CtmProcessDialogKey(Keys keyData)
        {

            // Only the key code is tested, so a modified arrow such as Shift+Left still moves the
            // strip by 2. Every other key goes to the base ProcessDialogKey.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                    /* Move a slider to left */
                    HueDeFringeSliderMouseMoveGreenForKeyEvent(-2);
                    break;
                case Keys.Right:
                    /* Move a slider to right */
                    HueDeFringeSliderMouseMoveGreenForKeyEvent(2);
                    break;
                default:
                    base.ProcessDialogKey(keyData);
                    break;
            }
        }
        /// <summary>
        /// Magenta key handler, with the same ±2 step and fallback to the base class.
        /// </summary>
        private void ucAdjustPictureBoxMagenta_CtmProcessDialogKey(Keys keyData)
        {

            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                    /* Move a slider to left */
                    HueDeFringeSliderMouseMoveMagentaForKeyEvent(-2);
                    break;
                case Keys.Right:
                    /* Move a slider to right */
                    HueDeFringeSliderMouseMoveMagentaForKeyEvent(2);
                    break;
                default:
                    base.ProcessDialogKey(keyData);
                    break;
            }
        }
        #endregion

        #region Getter/Setter
        /// <summary>
        /// Tail control.
        /// </summary>
        public override Control TailControl
        {
            get
            {
                // With the palette open, the head control is returned as the tail. With it closed,
                // the reset button is the last control.
                if (PanelViewStatus == true)
                {
                    return HeadControl;
                }
                else
                {
                    return ctmCmnButtonReset;
                }
            }
        }
        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"> true if managed resources should be disposed; otherwise, false. </param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only when disposing is true. The handler removals
            // and control disposals below run for either value.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Detaches the reset click and the four mouse handlers of each strip that
            // InitializeComponent attached.
            this.ctmCmnButtonReset.Click -= new System.EventHandler(this.ctmCmnButtonReset_Click);
            this.ctmAdjustPictureBoxHueSliderGreen.MouseClick -= new System.Windows.Forms.MouseEventHandler(this.HueDeFringeSliderMouseClickGreen);
            this.ctmAdjustPictureBoxHueSliderGreen.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.HueDeFringeSliderMouseDownGreen);
            this.ctmAdjustPictureBoxHueSliderGreen.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.HueDeFringeSliderMouseMoveGreen);
            this.ctmAdjustPictureBoxHueSliderGreen.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.HueDeFringeSliderMouseUpGreen);
            this.ctmAdjustPictureBoxHueSliderMagenta.MouseClick -= new System.Windows.Forms.MouseEventHandler(this.HueDeFringeSliderMouseClickMagenta);
            this.ctmAdjustPictureBoxHueSliderMagenta.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.HueDeFringeSliderMouseDownMagenta);
            this.ctmAdjustPictureBoxHueSliderMagenta.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.HueDeFringeSliderMouseMoveMagenta);
            this.ctmAdjustPictureBoxHueSliderMagenta.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.HueDeFringeSliderMouseUpMagenta);

            // Each control's images are disposed before the control itself.
            if (this.ctmCmnButtonReset != null)
            {
                if (this.ctmCmnButtonReset.nonactive != null) this.ctmCmnButtonReset.nonactive.Dispose();
                if (this.ctmCmnButtonReset.onrolloverImage != null) this.ctmCmnButtonReset.onrolloverImage.Dispose();
                if (this.ctmCmnButtonReset.onStayImage != null) this.ctmCmnButtonReset.onStayImage.Dispose();
                if (this.ctmCmnButtonReset.rolloverImage != null) this.ctmCmnButtonReset.rolloverImage.Dispose();
                this.ctmCmnButtonReset.Dispose();
            }
            if (this.ctmButtonPicker != null)
            {
                if (this.ctmButtonPicker.ImageNonActive != null) this.ctmButtonPicker.ImageNonActive.Dispose();
                if (this.ctmButtonPicker.ImageRolloverOn != null) this.ctmButtonPicker.ImageRolloverOn.Dispose();
                if (this.ctmButtonPicker.ImageStayOn != null) this.ctmButtonPicker.ImageStayOn.Dispose();
                if (this.ctmButtonPicker.ImageRollover != null) this.ctmButtonPicker.ImageRollover.Dispose();
                if (this.ctmButtonPicker.ImageStay != null) this.ctmButtonPicker.ImageStay.Dispose();
                if (this.ctmButtonPicker.ImageClick != null) this.ctmButtonPicker.ImageClick.Dispose();
                this.ctmButtonPicker.Dispose();
            }
            if (this.ctmAdjustPictureBoxHueSliderGreen != null)
            {
                if (this.ctmAdjustPictureBoxHueSliderGreen.Image != null) this.ctmAdjustPictureBoxHueSliderGreen.Image.Dispose();
                this.ctmAdjustPictureBoxHueSliderGreen.Dispose();
            }
            if (this.ctmAdjustPictureBoxHueSliderMagenta != null)
            {
                if (this.ctmAdjustPictureBoxHueSliderMagenta.Image != null) this.ctmAdjustPictureBoxHueSliderMagenta.Image.Dispose();
                this.ctmAdjustPictureBoxHueSliderMagenta.Dispose();
            }
            if (this.ckbGreen != null)
            {
                if (this.ckbGreen.Image != null) this.ckbGreen.Image.Dispose();
                this.ckbGreen.Dispose();
            }
            if (this.ckbMagenta != null)
            {
                if (this.ckbMagenta.Image != null) this.ckbMagenta.Image.Dispose();
                this.ckbMagenta.Dispose();
            }
            // The base class is disposed last, after this panel's own controls.
            base.Dispose(disposing);
        }
        /// <summary>
        /// Initializes new component.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::LanveNor.Ui.Forms.FringeCorrectPanel));
            this.ctmAdjustSliderDosageGreen = new CtmAdjustSlider();
            this.ctmAdjustSliderHueRangeMagenta = new CtmAdjustSlider();
            this.ctmAdjustSliderDosageMagenta = new CtmAdjustSlider();
            this.ctmAdjustSliderHueRangeGreen = new CtmAdjustSlider();
            this.ckbGreen = new CtmCheckBox();
            this.ckbMagenta = new CtmCheckBox();
            this.ctmCmnButtonReset = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmButtonPicker = new LanveNor.Ui.Control.CtmButtonRepair();
            this.ctmAdjustPictureBoxHueSliderGuideArrowGreen = new System.Windows.Forms.PictureBox();
            this.ctmAdjustPictureBoxHueSliderCursorRightGreen = new System.Windows.Forms.PictureBox();
            this.ctmAdjustPictureBoxHueSliderCursorLeftGreen = new System.Windows.Forms.PictureBox();
            this.ctmAdjustPictureBoxHueSliderGreen = new System.Windows.Forms.PictureBox();
            this.ctmShadowLabel1 = new CtmShadowLabel();
            this.ctmShadowLabel2 = new CtmShadowLabel();
            this.ucAdjustPictureBoxGreen = new LanveNor.Ui.Control.GeneralProcessDialogKeyControl();
            this.ucAdjustPictureBoxMagenta = new LanveNor.Ui.Control.GeneralProcessDialogKeyControl();
            this.ctmAdjustPictureBoxHueSliderMagenta = new System.Windows.Forms.PictureBox();
            this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta = new System.Windows.Forms.PictureBox();
            this.ctmAdjustPictureBoxHueSliderCursorRightMagenta = new System.Windows.Forms.PictureBox();
            this.ctmAdjustPictureBoxHueSliderGuideArrowMagenta = new System.Windows.Forms.PictureBox();

            ((System.ComponentModel.ISupportInitialize)(this.ctmAdjustPictureBoxHueSliderGuideArrowGreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctmAdjustPictureBoxHueSliderCursorRightGreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctmAdjustPictureBoxHueSliderCursorLeftGreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctmAdjustPictureBoxHueSliderGreen)).BeginInit();
            this.ucAdjustPictureBoxGreen.SuspendLayout();

            ((System.ComponentModel.ISupportInitialize)(this.ctmAdjustPictureBoxHueSliderMagenta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctmAdjustPictureBoxHueSliderCursorRightMagenta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctmAdjustPictureBoxHueSliderGuideArrowMagenta)).BeginInit();

            this.SuspendLayout();
            // 
            // BtnPaletteOpen
            // 
            this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.Image")));
            // 
            // LblPaletteTilete
            // 
            this.LblPaletteTilete.TabIndex = 1;// without message setting process
            // 
            // ctmAdjustSliderDosageGreen
            // 
            this.ctmAdjustSliderDosageGreen.AutoSize = true;
            this.ctmAdjustSliderDosageGreen.BackColor = System.Drawing.Color.Transparent;
            this.ctmAdjustSliderDosageGreen.CbPaletteParam = null;
            this.ctmAdjustSliderDosageGreen.CbPaletteParamBatch = null;
            this.ctmAdjustSliderDosageGreen.Den = 0;
            this.ctmAdjustSliderDosageGreen.Id = default(EAdjustmentParameters);
            this.ctmAdjustSliderDosageGreen.Location = new System.Drawing.Point(17, 118);
            this.ctmAdjustSliderDosageGreen.Name = "ctmAdjustSliderDosageGreen";
            this.ctmAdjustSliderDosageGreen.Size = new System.Drawing.Size(209, 38);
            this.ctmAdjustSliderDosageGreen.TabIndex = 6; // without message setting process.
            this.ctmAdjustSliderDosageGreen.Text = "E_STR_ADJ_FC_GRN_AMOUNT";
            // 
            // ctmAdjustSliderHueRangeMagenta
            // 
            this.ctmAdjustSliderHueRangeMagenta.AutoSize = true;
            this.ctmAdjustSliderHueRangeMagenta.BackColor = System.Drawing.Color.Transparent;
            this.ctmAdjustSliderHueRangeMagenta.CbPaletteParam = null;
            this.ctmAdjustSliderHueRangeMagenta.CbPaletteParamBatch = null;
            this.ctmAdjustSliderHueRangeMagenta.Den = 0;
            this.ctmAdjustSliderHueRangeMagenta.Id = default(EAdjustmentParameters);
            this.ctmAdjustSliderHueRangeMagenta.Location = new System.Drawing.Point(17, 216);
            this.ctmAdjustSliderHueRangeMagenta.Name = "ctmAdjustSliderHueRangeMagenta";
            this.ctmAdjustSliderHueRangeMagenta.Size = new System.Drawing.Size(209, 38);
            this.ctmAdjustSliderHueRangeMagenta.TabIndex = 10; // without message setting process.
            this.ctmAdjustSliderHueRangeMagenta.Text = "E_STR_ADJ_FC_MGN_WIDTH";
            // 
            // ctmAdjustSliderDosageMagenta
            // 
            this.ctmAdjustSliderDosageMagenta.AutoSize = true;
            this.ctmAdjustSliderDosageMagenta.BackColor = System.Drawing.Color.Transparent;
            this.ctmAdjustSliderDosageMagenta.CbPaletteParam = null;
            this.ctmAdjustSliderDosageMagenta.CbPaletteParamBatch = null;
            this.ctmAdjustSliderDosageMagenta.Den = 0;
            this.ctmAdjustSliderDosageMagenta.Id = default(EAdjustmentParameters);
            this.ctmAdjustSliderDosageMagenta.Location = new System.Drawing.Point(17, 251);
            this.ctmAdjustSliderDosageMagenta.Name = "ctmAdjustSliderDosageMagenta";
            this.ctmAdjustSliderDosageMagenta.Size = new System.Drawing.Size(209, 38);
            this.ctmAdjustSliderDosageMagenta.TabIndex = 11; // without message setting process.
            this.ctmAdjustSliderDosageMagenta.Text = "E_STR_ADJ_FC_MGN_AMOUNT";
            // 
            // ctmAdjustSliderHueRangeGreen
            // 
            this.ctmAdjustSliderHueRangeGreen.AutoSize = true;
            this.ctmAdjustSliderHueRangeGreen.BackColor = System.Drawing.Color.Transparent;
            this.ctmAdjustSliderHueRangeGreen.CbPaletteParam = null;
            this.ctmAdjustSliderHueRangeGreen.CbPaletteParamBatch = null;
            this.ctmAdjustSliderHueRangeGreen.Den = 0;
            this.ctmAdjustSliderHueRangeGreen.Id = default(EAdjustmentParameters);
            this.ctmAdjustSliderHueRangeGreen.Location = new System.Drawing.Point(17, 83);
            this.ctmAdjustSliderHueRangeGreen.Name = "ctmAdjustSliderHueRangeGreen";
            this.ctmAdjustSliderHueRangeGreen.Size = new System.Drawing.Size(209, 38);
            this.ctmAdjustSliderHueRangeGreen.TabIndex = 5; // without message setting process.
            this.ctmAdjustSliderHueRangeGreen.Text = "E_STR_ADJ_FC_GRN_WIDTH";
            // 
            // ckbGreen
            // 
            this.ckbGreen.AutoSize = true;
            this.ckbGreen.BackColor = System.Drawing.Color.Transparent;
            this.ckbGreen.Checked = false;
            this.ckbGreen.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ckbGreen.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ckbGreen.Image = ((System.Drawing.Image)(resources.GetObject("ckbGreen.Image")));
            this.ckbGreen.Location = new System.Drawing.Point(21, 30);
            this.ckbGreen.Name = "ckbGreen";
            this.ckbGreen.Size = new System.Drawing.Size(158, 16);
            this.ckbGreen.TabIndex = 2; // without message setting process.
            this.ckbGreen.Text = "E_STR_ADJ_FC_GREEN";
            // 
            // ckbMagenta
            // 
            this.ckbMagenta.AutoSize = true;
            this.ckbMagenta.BackColor = System.Drawing.Color.Transparent;
            this.ckbMagenta.Checked = false;
            this.ckbMagenta.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ckbMagenta.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ckbMagenta.Image = ((System.Drawing.Image)(resources.GetObject("ckbMagenta.Image")));
            this.ckbMagenta.Location = new System.Drawing.Point(21, 163);
            this.ckbMagenta.Name = "ckbMagenta";
            this.ckbMagenta.Size = new System.Drawing.Size(152, 17);
            this.ckbMagenta.TabIndex = 7; // without message setting process.
            this.ckbMagenta.Text = "E_STR_ADJ_FC_MAGENTA";
            // 
            // ctmCmnButtonReset
            // 
            this.ctmCmnButtonReset.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonReset.bSeton = false;
            this.ctmCmnButtonReset.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonReset.clickImage")));
            this.ctmCmnButtonReset.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonReset.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonReset.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonReset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonReset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonReset.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ctmCmnButtonReset.ForeColor = System.Drawing.Color.White;
            this.ctmCmnButtonReset.Location = new System.Drawing.Point(122, 291);
            this.ctmCmnButtonReset.Name = "ctmCmnButtonReset";
            this.ctmCmnButtonReset.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonReset.nonactive")));
            this.ctmCmnButtonReset.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonReset.onrolloverImage")));
            this.ctmCmnButtonReset.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonReset.onStayImage")));
            this.ctmCmnButtonReset.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonReset.rolloverImage")));
            this.ctmCmnButtonReset.Size = new System.Drawing.Size(109, 23);
            this.ctmCmnButtonReset.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonReset.stayImage")));
            this.ctmCmnButtonReset.Tab = false;
            this.ctmCmnButtonReset.TabIndex = 13; // without message setting process.
            this.ctmCmnButtonReset.Text = "E_STR_ADJ_FC_RESET";
            this.ctmCmnButtonReset.ticked = false;
            this.ctmCmnButtonReset.ToneDown = false;
            this.ctmCmnButtonReset.Universal = true;
            this.ctmCmnButtonReset.UseVisualStyleBackColor = false;
            this.ctmCmnButtonReset.Click += new System.EventHandler(this.ctmCmnButtonReset_Click);
            // 
            // ctmButtonPicker
            // 
            this.ctmButtonPicker.AutoSize = true;
            this.ctmButtonPicker.BackgroundImage = global::LanveNor.Properties.Resources.FRG_OffStay;
            this.ctmButtonPicker.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmButtonPicker.bSwitch = true;
            this.ctmButtonPicker.bSwitchStatus = false;
            this.ctmButtonPicker.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_DEFRINGE;
            this.ctmButtonPicker.ImageClick = global::LanveNor.Properties.Resources.FRG_OnRollOver;
            this.ctmButtonPicker.ImageNonActive = global::LanveNor.Properties.Resources.FRG_Unactive;
            this.ctmButtonPicker.ImageRollover = global::LanveNor.Properties.Resources.FRG_OffRollOver;
            this.ctmButtonPicker.ImageRolloverOn = global::LanveNor.Properties.Resources.FRG_OnRollOver;
            this.ctmButtonPicker.ImageStay = global::LanveNor.Properties.Resources.FRG_OffStay;
            this.ctmButtonPicker.ImageStayOn = global::LanveNor.Properties.Resources.FRG_OnStay;
            this.ctmButtonPicker.IsIsSpecialUiEnable = false;
            this.ctmButtonPicker.IsIsSpecialUiEnableEx = false;
            this.ctmButtonPicker.Location = new System.Drawing.Point(44, 286);
            this.ctmButtonPicker.Name = "ctmButtonPicker";
            this.ctmButtonPicker.Size = new System.Drawing.Size(40, 40);
            this.ctmButtonPicker.TabIndex = 12; // without message setting process.
            this.ctmButtonPicker.TabStop = false;
            this.ctmButtonPicker.ToolTipText = null;
            // 
            // ctmAdjustPictureBoxHueSliderGuideArrowGreen
            // 
            this.ctmAdjustPictureBoxHueSliderGuideArrowGreen.Location = new System.Drawing.Point(1, 2);
            this.ctmAdjustPictureBoxHueSliderGuideArrowGreen.Name = "ctmAdjustPictureBoxHueSliderGuideArrowGreen";
            this.ctmAdjustPictureBoxHueSliderGuideArrowGreen.Size = new System.Drawing.Size(150, 7);
            this.ctmAdjustPictureBoxHueSliderGuideArrowGreen.TabIndex = 37;
            this.ctmAdjustPictureBoxHueSliderGuideArrowGreen.TabStop = false;
            this.ctmAdjustPictureBoxHueSliderGuideArrowGreen.Click += new System.EventHandler(this.ctmAdjustPictureBoxHueSliderGuideArrowGreen_Click);
            // 
            // ctmAdjustPictureBoxHueSliderCursorRightGreen
            // 
            this.ctmAdjustPictureBoxHueSliderCursorRightGreen.BackColor = System.Drawing.Color.Transparent;
            this.ctmAdjustPictureBoxHueSliderCursorRightGreen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmAdjustPictureBoxHueSliderCursorRightGreen.ErrorImage = null;
            this.ctmAdjustPictureBoxHueSliderCursorRightGreen.InitialImage = null;
            this.ctmAdjustPictureBoxHueSliderCursorRightGreen.Location = new System.Drawing.Point(80, 13);
            this.ctmAdjustPictureBoxHueSliderCursorRightGreen.Name = "ctmAdjustPictureBoxHueSliderCursorRightGreen";
            this.ctmAdjustPictureBoxHueSliderCursorRightGreen.Size = new System.Drawing.Size(71, 5);
            this.ctmAdjustPictureBoxHueSliderCursorRightGreen.TabIndex = 36;
            this.ctmAdjustPictureBoxHueSliderCursorRightGreen.TabStop = false;
            this.ctmAdjustPictureBoxHueSliderCursorRightGreen.Click += new System.EventHandler(this.ctmAdjustPictureBoxHueSliderCursorRightGreen_Click);
            // 
            // ctmAdjustPictureBoxHueSliderCursorLeftGreen
            // 
            this.ctmAdjustPictureBoxHueSliderCursorLeftGreen.BackColor = System.Drawing.Color.Transparent;
            this.ctmAdjustPictureBoxHueSliderCursorLeftGreen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmAdjustPictureBoxHueSliderCursorLeftGreen.ErrorImage = null;
            this.ctmAdjustPictureBoxHueSliderCursorLeftGreen.InitialImage = null;
            this.ctmAdjustPictureBoxHueSliderCursorLeftGreen.Location = new System.Drawing.Point(1, 13);
            this.ctmAdjustPictureBoxHueSliderCursorLeftGreen.Name = "ctmAdjustPictureBoxHueSliderCursorLeftGreen";
            this.ctmAdjustPictureBoxHueSliderCursorLeftGreen.Size = new System.Drawing.Size(71, 5);
            this.ctmAdjustPictureBoxHueSliderCursorLeftGreen.TabIndex = 35;
            this.ctmAdjustPictureBoxHueSliderCursorLeftGreen.TabStop = false;
            this.ctmAdjustPictureBoxHueSliderCursorLeftGreen.Click += new System.EventHandler(this.ctmAdjustPictureBoxHueSliderCursorLeftGreen_Click);
            // 
            // ctmAdjustPictureBoxHueSliderGreen
            // 
            this.ctmAdjustPictureBoxHueSliderGreen.Location = new System.Drawing.Point(1, 11);
            this.ctmAdjustPictureBoxHueSliderGreen.Name = "ctmAdjustPictureBoxHueSliderGreen";
            this.ctmAdjustPictureBoxHueSliderGreen.Size = new System.Drawing.Size(150, 7);
            this.ctmAdjustPictureBoxHueSliderGreen.TabIndex = 34;
            this.ctmAdjustPictureBoxHueSliderGreen.TabStop = false;
            this.ctmAdjustPictureBoxHueSliderGreen.Click += new System.EventHandler(this.ctmAdjustPictureBoxHueSliderGreen_Click);
            this.ctmAdjustPictureBoxHueSliderGreen.MouseClick += new MouseEventHandler(this.HueDeFringeSliderMouseClickGreen);
            this.ctmAdjustPictureBoxHueSliderGreen.MouseDown += new MouseEventHandler(this.HueDeFringeSliderMouseDownGreen);
            this.ctmAdjustPictureBoxHueSliderGreen.MouseMove += new MouseEventHandler(this.HueDeFringeSliderMouseMoveGreen);
            this.ctmAdjustPictureBoxHueSliderGreen.MouseUp += new MouseEventHandler(this.HueDeFringeSliderMouseUpGreen);

            // 
            // ctmShadowLabel1
            // 
            this.ctmShadowLabel1.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabel1.fAlignment = 0F;
            this.ctmShadowLabel1.Location = new System.Drawing.Point(33, 45);
            this.ctmShadowLabel1.Name = "ctmShadowLabel1";
            this.ctmShadowLabel1.Shadow = true;
            this.ctmShadowLabel1.Size = new System.Drawing.Size(146, 21);
            this.ctmShadowLabel1.TabIndex = 3; // without message setting process.
            this.ctmShadowLabel1.TabStop = false;
            this.ctmShadowLabel1.Text = "E_STR_ADJ_FC_GRN_HUE";
            this.ctmShadowLabel1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabel1.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabel1.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabel2
            // 
            this.ctmShadowLabel2.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabel2.fAlignment = 0F;
            this.ctmShadowLabel2.Location = new System.Drawing.Point(33, 178);
            this.ctmShadowLabel2.Name = "ctmShadowLabel2";
            this.ctmShadowLabel2.Shadow = false;
            this.ctmShadowLabel2.Size = new System.Drawing.Size(151, 19);
            this.ctmShadowLabel2.TabIndex = 8; // without message setting process.
            this.ctmShadowLabel2.TabStop = false;
            this.ctmShadowLabel2.Text = "E_STR_ADJ_FC_MGN_HUE";
            this.ctmShadowLabel2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabel2.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabel2.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ucAdjustPictureBoxGreen
            // 
            this.ucAdjustPictureBoxGreen.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
            this.ucAdjustPictureBoxGreen.Controls.Add(this.ctmAdjustPictureBoxHueSliderGuideArrowGreen);
            this.ucAdjustPictureBoxGreen.Controls.Add(this.ctmAdjustPictureBoxHueSliderGreen);
            this.ucAdjustPictureBoxGreen.Controls.Add(this.ctmAdjustPictureBoxHueSliderCursorLeftGreen);
            this.ucAdjustPictureBoxGreen.Controls.Add(this.ctmAdjustPictureBoxHueSliderCursorRightGreen);
            this.ucAdjustPictureBoxGreen.Location = new System.Drawing.Point(29, 62);
            this.ucAdjustPictureBoxGreen.Name = "ucAdjustPictureBoxGreen";
            this.ucAdjustPictureBoxGreen.Size = new System.Drawing.Size(152, 18);
            this.ucAdjustPictureBoxGreen.TabIndex = 4; // without message setting process.
            // 
            // ucAdjustPictureBoxMagenta
            // 
            this.ucAdjustPictureBoxMagenta.Location = new System.Drawing.Point(30, 198);
            this.ucAdjustPictureBoxMagenta.Name = "ucAdjustPictureBoxMagenta";
            this.ucAdjustPictureBoxMagenta.Size = new System.Drawing.Size(152, 13);
            this.ucAdjustPictureBoxMagenta.TabIndex = 9; // without message setting process.
            // 
            // ctmAdjustPictureBoxHueSliderMagenta
            // 
            this.ctmAdjustPictureBoxHueSliderMagenta.Location = new System.Drawing.Point(30, 205);
            this.ctmAdjustPictureBoxHueSliderMagenta.Name = "ctmAdjustPictureBoxHueSliderMagenta";
            this.ctmAdjustPictureBoxHueSliderMagenta.Size = new System.Drawing.Size(150, 7);
            this.ctmAdjustPictureBoxHueSliderMagenta.TabIndex = 38;
            this.ctmAdjustPictureBoxHueSliderMagenta.TabStop = false;
            this.ctmAdjustPictureBoxHueSliderMagenta.Click += new System.EventHandler(this.ctmAdjustPictureBoxHueSliderMagenta_Click);
            this.ctmAdjustPictureBoxHueSliderMagenta.MouseClick += new MouseEventHandler(this.HueDeFringeSliderMouseClickMagenta);
            this.ctmAdjustPictureBoxHueSliderMagenta.MouseDown += new MouseEventHandler(this.HueDeFringeSliderMouseDownMagenta);
            this.ctmAdjustPictureBoxHueSliderMagenta.MouseMove += new MouseEventHandler(this.HueDeFringeSliderMouseMoveMagenta);
            this.ctmAdjustPictureBoxHueSliderMagenta.MouseUp += new MouseEventHandler(this.HueDeFringeSliderMouseUpMagenta);
            // 
            // ctmAdjustPictureBoxHueSliderCursorLeftMagenta
            // 
            this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta.BackColor = System.Drawing.Color.Transparent;
            this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta.ErrorImage = null;
            this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta.InitialImage = null;
            this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta.Location = new System.Drawing.Point(30, 207);
            this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta.Name = "ctmAdjustPictureBoxHueSliderCursorLeftMagenta";
            this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta.Size = new System.Drawing.Size(72, 5);
            this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta.TabIndex = 39;
            this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta.TabStop = false;
            this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta.Click += new System.EventHandler(this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta_Click);
            // 
            // ctmAdjustPictureBoxHueSliderCursorRightMagenta
            // 
            this.ctmAdjustPictureBoxHueSliderCursorRightMagenta.BackColor = System.Drawing.Color.Transparent;
            this.ctmAdjustPictureBoxHueSliderCursorRightMagenta.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmAdjustPictureBoxHueSliderCursorRightMagenta.ErrorImage = null;
            this.ctmAdjustPictureBoxHueSliderCursorRightMagenta.InitialImage = null;
            this.ctmAdjustPictureBoxHueSliderCursorRightMagenta.Location = new System.Drawing.Point(109, 207);
            this.ctmAdjustPictureBoxHueSliderCursorRightMagenta.Name = "ctmAdjustPictureBoxHueSliderCursorRightMagenta";
            this.ctmAdjustPictureBoxHueSliderCursorRightMagenta.Size = new System.Drawing.Size(71, 5);
            this.ctmAdjustPictureBoxHueSliderCursorRightMagenta.TabIndex = 40;
            this.ctmAdjustPictureBoxHueSliderCursorRightMagenta.TabStop = false;
            this.ctmAdjustPictureBoxHueSliderCursorRightMagenta.Click += new System.EventHandler(this.ctmAdjustPictureBoxHueSliderCursorRightMagenta_Click);
            // 
            // ctmAdjustPictureBoxHueSliderGuideArrowMagenta
            // 
            this.ctmAdjustPictureBoxHueSliderGuideArrowMagenta.Location = new System.Drawing.Point(30, 196);
            this.ctmAdjustPictureBoxHueSliderGuideArrowMagenta.Name = "ctmAdjustPictureBoxHueSliderGuideArrowMagenta";
            this.ctmAdjustPictureBoxHueSliderGuideArrowMagenta.Size = new System.Drawing.Size(150, 7);
            this.ctmAdjustPictureBoxHueSliderGuideArrowMagenta.TabIndex = 41;
            this.ctmAdjustPictureBoxHueSliderGuideArrowMagenta.TabStop = false;
            this.ctmAdjustPictureBoxHueSliderGuideArrowMagenta.Click += new System.EventHandler(this.ctmAdjustPictureBoxHueSliderGuideArrowMagenta_Click);

            // 
            // FringeCorrect
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.ctmAdjustPictureBoxHueSliderGuideArrowMagenta);
            this.Controls.Add(this.ctmAdjustPictureBoxHueSliderCursorRightMagenta);
            this.Controls.Add(this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta);
            this.Controls.Add(this.ctmAdjustPictureBoxHueSliderMagenta);
            this.Controls.Add(this.ucAdjustPictureBoxGreen);
            this.Controls.Add(this.ctmShadowLabel2);
            this.Controls.Add(this.ctmShadowLabel1);
            this.Controls.Add(this.ctmButtonPicker);
            this.Controls.Add(this.ctmCmnButtonReset);
            this.Controls.Add(this.ckbMagenta);
            this.Controls.Add(this.ckbGreen);
            this.Controls.Add(this.ctmAdjustSliderHueRangeGreen);
            this.Controls.Add(this.ctmAdjustSliderDosageMagenta);
            this.Controls.Add(this.ctmAdjustSliderHueRangeMagenta);
            this.Controls.Add(this.ctmAdjustSliderDosageGreen);
            this.Controls.Add(this.ucAdjustPictureBoxMagenta);
            eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.MaximumSize = new System.Drawing.Size(236, 550);
            this.Name = "FringeCorrectPanel";
            this.Size = new System.Drawing.Size(236, 357);
            this.Controls.SetChildIndex(this.ucAdjustPictureBoxMagenta, 0);
            this.Controls.SetChildIndex(this.ctmAdjustSliderDosageGreen, 0);
            this.Controls.SetChildIndex(this.ctmAdjustSliderHueRangeMagenta, 0);
            this.Controls.SetChildIndex(this.ctmAdjustSliderDosageMagenta, 0);
            this.Controls.SetChildIndex(this.ctmAdjustSliderHueRangeGreen, 0);
            this.Controls.SetChildIndex(this.ckbGreen, 0);
            this.Controls.SetChildIndex(this.ckbMagenta, 0);
            this.Controls.SetChildIndex(this.ctmCmnButtonReset, 0);
            this.Controls.SetChildIndex(this.ctmButtonPicker, 0);
            this.Controls.SetChildIndex(this.ctmShadowLabel1, 0);
            this.Controls.SetChildIndex(this.ctmShadowLabel2, 0);
            this.Controls.SetChildIndex(this.ucAdjustPictureBoxGreen, 0);
            this.Controls.SetChildIndex(this.ctmAdjustPictureBoxHueSliderMagenta, 0);
            this.Controls.SetChildIndex(this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta, 0);
            this.Controls.SetChildIndex(this.ctmAdjustPictureBoxHueSliderCursorRightMagenta, 0);
            this.Controls.SetChildIndex(this.ctmAdjustPictureBoxHueSliderGuideArrowMagenta, 0);
            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ctmAdjustPictureBoxHueSliderGuideArrowGreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctmAdjustPictureBoxHueSliderCursorRightGreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctmAdjustPictureBoxHueSliderCursorLeftGreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctmAdjustPictureBoxHueSliderGreen)).EndInit();
            this.ucAdjustPictureBoxGreen.ResumeLayout(false);

            ((System.ComponentModel.ISupportInitialize)(this.ctmAdjustPictureBoxHueSliderMagenta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctmAdjustPictureBoxHueSliderCursorLeftMagenta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctmAdjustPictureBoxHueSliderCursorRightMagenta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctmAdjustPictureBoxHueSliderGuideArrowMagenta)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Designer container; it is not assigned in this class, so the disposing branch above
        /// finds it null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Range and dosage sliders of each colour. Their own callbacks are set to null in
        /// InitializeComponent.
        /// </summary>
        private CtmAdjustSlider ctmAdjustSliderDosageGreen;
        private CtmAdjustSlider ctmAdjustSliderHueRangeMagenta;
        private CtmAdjustSlider ctmAdjustSliderDosageMagenta;
        private CtmAdjustSlider ctmAdjustSliderHueRangeGreen;
        private CtmCheckBox ckbGreen;
        private CtmCheckBox ckbMagenta;
        /// <summary>
        /// Reset button wired to ctmCmnButtonReset_Click. TabKeyDownEvent and TailControl treat it
        /// as the last stop while the palette is closed.
        /// </summary>
        private LanveNor.Ui.Control.CtmCmnButton ctmCmnButtonReset;
        /// <summary>
        /// Picker button. CapabilityData enables it and reFormat removes it from the panel.
        /// </summary>
        private LanveNor.Ui.Control.CtmButtonRepair ctmButtonPicker;
        /// <summary>
        /// Green strip pictures are children of ucAdjustPictureBoxGreen, with coordinates relative
        /// to it. InitializeComponent moves each panel child to index 0 in turn, so the last one
        /// moved, the palette title label, ends on top.
        /// </summary>
        private System.Windows.Forms.PictureBox ctmAdjustPictureBoxHueSliderGuideArrowGreen;
        private System.Windows.Forms.PictureBox ctmAdjustPictureBoxHueSliderCursorRightGreen;
        private System.Windows.Forms.PictureBox ctmAdjustPictureBoxHueSliderCursorLeftGreen;
        private System.Windows.Forms.PictureBox ctmAdjustPictureBoxHueSliderGreen;
        private CtmShadowLabel ctmShadowLabel1;
        private CtmShadowLabel ctmShadowLabel2;
        /// <summary>
        /// Focusable containers that deliver arrow keys for each strip through CtmProcessDialogKey.
        /// </summary>
        private LanveNor.Ui.Control.GeneralProcessDialogKeyControl ucAdjustPictureBoxGreen;
        private LanveNor.Ui.Control.GeneralProcessDialogKeyControl ucAdjustPictureBoxMagenta;
        /// <summary>
        /// Magenta strip pictures are placed on the panel at absolute coordinates overlapping
        /// ucAdjustPictureBoxMagenta. For example, the strip at y 205 with height 7 lies within
        /// that container's 198 to 211 span.
        /// </summary>
        private System.Windows.Forms.PictureBox ctmAdjustPictureBoxHueSliderMagenta;
        private System.Windows.Forms.PictureBox ctmAdjustPictureBoxHueSliderCursorLeftMagenta;
        private System.Windows.Forms.PictureBox ctmAdjustPictureBoxHueSliderCursorRightMagenta;
        private System.Windows.Forms.PictureBox ctmAdjustPictureBoxHueSliderGuideArrowMagenta;
    }
}
