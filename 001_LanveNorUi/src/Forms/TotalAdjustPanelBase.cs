/*
 * Shared base for the whole-image adjustment palette. It holds seven sliders (exposure, contrast,
 * shadow, highlight, sharpness, saturation and X3FillLight), the btnSpuit button, a reset button
 * and a help check box. The constructor gives every slider the range -20 to 20 in steps of 1,
 * starting at 0. Depending on CommonPreference.eResetMode, the reset button either restores
 * capture-time values held by reviewWindow, picking color or monochrome fields by the concrete
 * subclass, or sets all sliders to 0. Check box changes go to the palette callbacks, and Dispose
 * releases the button images and child controls before the base class runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Common;
using LanveNor.Common;

using LanveNor;
namespace LanveNor.Ui.Forms
{
    public class TotalAdjustPanelBase : CtmPalettePanel
    {
        public CtmAdjustSlider mltSliderExposure;
        public CtmAdjustSlider mltSliderContrast;
        public CtmAdjustSlider mltSliderShadow;
        public CtmAdjustSlider mltSliderHighlight;
        public CtmAdjustSlider mltSliderSharpness;
        public CtmAdjustSlider mltSliderX3FillLight;
        public CtmButtonRepair btnSpuit;
        public CtmCmnButton btnTotalAdjustReset;
        public CtmAdjustSlider mltSliderSaturation;
        protected CtmCheckBox chkHlp;
        /// <summary>
        /// The setter is protected, so subclasses assign this id. It is sent as the adjustment id
        /// with each check box callback.
        /// </summary>
        protected EAdjustmentParameters eCkbHlpId { get; set; }

        /// <summary>
        /// Written by chkHlp_Enable and read back by isChkHlp_Enable. It starts true, and nothing
        /// in this class applies it to chkHlp.
        /// </summary>
        private bool chkHlpStatus = true; 

        public TotalAdjustPanelBase()
        {
            this.InitializeComponent();
            
            // With step 1 each slider has 41 positions, -20 through 20. Max and Min are set before
            // SliderValue, so the 0 is assigned once its range exists.
            this.mltSliderExposure.ctmMultiSlider.SliderMax = 20;
            this.mltSliderExposure.ctmMultiSlider.SliderMin = -20;
            this.mltSliderExposure.ctmMultiSlider.SliderStep = 1;
            this.mltSliderExposure.ctmMultiSlider.SliderValue = 0;

            this.mltSliderContrast.ctmMultiSlider.SliderMax = 20;
            this.mltSliderContrast.ctmMultiSlider.SliderMin = -20;
            this.mltSliderContrast.ctmMultiSlider.SliderStep = 1;
            this.mltSliderContrast.ctmMultiSlider.SliderValue = 0;
            
            this.mltSliderShadow.ctmMultiSlider.SliderMax = 20;
            this.mltSliderShadow.ctmMultiSlider.SliderMin = -20;
            this.mltSliderShadow.ctmMultiSlider.SliderStep = 1;
            this.mltSliderShadow.ctmMultiSlider.SliderValue = 0;

            this.mltSliderSharpness.ctmMultiSlider.SliderMax = 20;
            this.mltSliderSharpness.ctmMultiSlider.SliderMin = -20;
            this.mltSliderSharpness.ctmMultiSlider.SliderStep = 1;
            this.mltSliderSharpness.ctmMultiSlider.SliderValue = 0;
            
            this.mltSliderHighlight.ctmMultiSlider.SliderMax = 20;
            this.mltSliderHighlight.ctmMultiSlider.SliderMin = -20;
            this.mltSliderHighlight.ctmMultiSlider.SliderStep = 1;
            this.mltSliderHighlight.ctmMultiSlider.SliderValue = 0;
            
            this.mltSliderSaturation.ctmMultiSlider.SliderMax = 20;
            this.mltSliderSaturation.ctmMultiSlider.SliderMin = -20;
            this.mltSliderSaturation.ctmMultiSlider.SliderStep = 1;
            this.mltSliderSaturation.ctmMultiSlider.SliderValue = 0;

            this.mltSliderX3FillLight.ctmMultiSlider.SliderMax = 20;
            this.mltSliderX3FillLight.ctmMultiSlider.SliderMin = -20;
            this.mltSliderX3FillLight.ctmMultiSlider.SliderStep = 1;
            this.mltSliderX3FillLight.ctmMultiSlider.SliderValue = 0;

        }
        /// <summary>
        /// ÉäÉZÉbÉg
        /// </summary>
        private void btnTotalAdjustReset_Click(object sender, EventArgs e)
        {
            // Every panel reads the same shared preference, so all panels reset the same way. A
            // mode other than the two handled cases leaves the sliders untouched.
            switch (Common.CommonPreference.eResetMode)
            {
                case Common.EPaletteReset.E_PALETTE_RESET_CAMERA:

                    // The runtime subclass picks the branch. A panel that is neither
                    // TotalAdjustPanel nor MonoTotalAdjustPanel does nothing in camera mode.
                    if (this is TotalAdjustPanel)
                    {
                        if (reviewWindow != null)
                        {
                            // Each slider takes the slNum of its color entry in
                            // AdjustParam_forCaptReset.
                            mltSliderExposure.ctmMultiSlider.SliderValue = reviewWindow.AdjustParam_forCaptReset.srExposureColor.slNum;
                            mltSliderContrast.ctmMultiSlider.SliderValue = reviewWindow.AdjustParam_forCaptReset.srContrastColor.slNum;
                            mltSliderShadow.ctmMultiSlider.SliderValue = reviewWindow.AdjustParam_forCaptReset.srShadowColor.slNum;
                            mltSliderSaturation.ctmMultiSlider.SliderValue = reviewWindow.AdjustParam_forCaptReset.srSaturationColor.slNum;
                            mltSliderSharpness.ctmMultiSlider.SliderValue = reviewWindow.AdjustParam_forCaptReset.srSharpnessColor.slNum;
                            mltSliderHighlight.ctmMultiSlider.SliderValue = reviewWindow.AdjustParam_forCaptReset.srHighlightColor.slNum;
                            mltSliderX3FillLight.ctmMultiSlider.SliderValue = reviewWindow.AdjustParam_forCaptReset.srX3FillLightColor.slNum;
                        }
                        else
                        {
                            // Without a review window there are no capture values, so camera mode
                            // falls back to setting every slider to 0.
                            zeroReset();
                        }
                    }
                    else if (this is MonoTotalAdjustPanel)
                    {
                        if (reviewWindow != null)
                        {
                            // This branch uses the monochrome entries and never touches the
                            // saturation slider, so saturation keeps its current value here.
                            mltSliderExposure.ctmMultiSlider.SliderValue = reviewWindow.AdjustParam_forCaptReset.srExposureMonochrome.slNum;
                            mltSliderContrast.ctmMultiSlider.SliderValue = reviewWindow.AdjustParam_forCaptReset.srContrastMonochrome.slNum;
                            mltSliderShadow.ctmMultiSlider.SliderValue = reviewWindow.AdjustParam_forCaptReset.srShadowMonochrome.slNum;
                            mltSliderSharpness.ctmMultiSlider.SliderValue = reviewWindow.AdjustParam_forCaptReset.srSharpnessMonochrome.slNum;
                            mltSliderHighlight.ctmMultiSlider.SliderValue = reviewWindow.AdjustParam_forCaptReset.srHighlightMonochrome.slNum;
                            mltSliderX3FillLight.ctmMultiSlider.SliderValue = reviewWindow.AdjustParam_forCaptReset.srX3FillLightMonochrome.slNum;
                        }
                        else
                        {
                            zeroReset();
                        }
                    }
                    break;

                case EPaletteReset.E_PALETTE_RESET_0_RESET:

                    zeroReset();
                    break;

                default:

                    break;
            }

        }

        /// <summary>
        /// Sets all seven sliders, saturation included, to 0, the middle of their -20..20 range.
        /// </summary>
        private void zeroReset()
        {
            mltSliderExposure.ctmMultiSlider.SliderValue = 0;
            mltSliderContrast.ctmMultiSlider.SliderValue = 0;
            mltSliderShadow.ctmMultiSlider.SliderValue = 0;
            mltSliderSaturation.ctmMultiSlider.SliderValue = 0;
            mltSliderSharpness.ctmMultiSlider.SliderValue = 0;
            mltSliderHighlight.ctmMultiSlider.SliderValue = 0;
            mltSliderX3FillLight.ctmMultiSlider.SliderValue = 0;
        }

        /// <summary>
        /// Wraps the new checked state in a one-shot AdjustChangeParam and passes it, with
        /// eCkbHlpId, to one of two callbacks. While setting is true it goes to the batch callback
        /// and the method returns; otherwise it goes to the single callback. If the chosen callback
        /// is null, nothing is sent.
        /// </summary>
        protected void chkHlp_CheckedChanged(object sender, CtmCheckBox.CheckBoxEventArgs e)
        {
             if (setting)
            {
                if (CbPaletteParamBatch != null)
                {
                    AdjustChangeParam tag = new AdjustChangeParam();
                    tag.bValue = chkHlp.Checked;

                    CbPaletteParamBatch(eCkbHlpId, tag);

                    // The tag is disposed as soon as the callback returns, so a callback must not
                    // keep a reference to it.
                    tag.Dispose();
                    tag = null;
                }
                return;
            }
            if (CbPaletteParam != null)
            {
                AdjustChangeParam tag = new AdjustChangeParam();
                tag.bValue = chkHlp.Checked;

                CbPaletteParam(eCkbHlpId, tag);

                tag.Dispose();
                tag = null;
            }
        }

        /// <summary>
        /// Only records the flag; the check box itself is not enabled or disabled here.
        /// </summary>
        public void chkHlp_Enable(bool enable)
        {
            chkHlpStatus = enable;
        }

        public bool isChkHlp_Enable()
        {
            return chkHlpStatus;
        }


        /// <summary>
        /// Releases in this order: detaches the reset handler, disposes each state image of the
        /// reset button and then the button, disposes the sliders, disposes each btnSpuit image and
        /// then the button, and finally clears the callback and review window references before the
        /// base Dispose runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (this.reviewWindow != null) this.reviewWindow = null;

            // Detaching the Click handler stops a late click from reaching
            // btnTotalAdjustReset_Click after its sliders have been disposed.
            btnTotalAdjustReset.Click -= new EventHandler(this.btnTotalAdjustReset_Click);
            if (btnTotalAdjustReset != null)
            {
                // Each state image is checked for null separately because any of them may be
                // unset.
                if (btnTotalAdjustReset.clickImage != null)
                {
                    btnTotalAdjustReset.clickImage.Dispose();
                }

                if (btnTotalAdjustReset.stayImage != null)
                {
                    btnTotalAdjustReset.stayImage.Dispose();
                }

                if (btnTotalAdjustReset.nonactive != null)
                {
                    btnTotalAdjustReset.nonactive.Dispose();
                }

                if (btnTotalAdjustReset.onrolloverImage != null)
                {
                    btnTotalAdjustReset.onrolloverImage.Dispose();
                }

                if (btnTotalAdjustReset.onStayImage != null)
                {
                    btnTotalAdjustReset.onStayImage.Dispose();
                }

                if (btnTotalAdjustReset.rolloverImage != null)
                {
                    btnTotalAdjustReset.rolloverImage.Dispose();
                }

                btnTotalAdjustReset.Dispose();
            }

            if (mltSliderExposure != null)
            {
                mltSliderExposure.Dispose();
            }

            if (mltSliderContrast != null)
            {
                mltSliderContrast.Dispose();
            }

            if (mltSliderShadow != null)
            {
                mltSliderShadow.Dispose();
            }

            if (mltSliderHighlight != null)
            {
                mltSliderHighlight.Dispose();
            }

            if (mltSliderSharpness != null)
            {
                mltSliderSharpness.Dispose();
            }

            if (mltSliderX3FillLight != null)
            {
                mltSliderX3FillLight.Dispose();
            }
            // btnSpuit uses its own set of image properties, so its images are released separately
            // from the reset button's.
            if (btnSpuit != null)
            {
                if (btnSpuit.ImageClick != null)
                {
                    btnSpuit.ImageClick.Dispose();
                }

                if (btnSpuit.ImageStay != null)
                {
                    btnSpuit.ImageStay.Dispose();
                }

                if (btnSpuit.ImageNonActive != null)
                {
                    btnSpuit.ImageNonActive.Dispose();
                }

                if (btnSpuit.ImageRolloverOn != null)
                {
                    btnSpuit.ImageRolloverOn.Dispose();
                }

                if (btnSpuit.ImageStayOn != null)
                {
                    btnSpuit.ImageStayOn.Dispose();
                }
                if (btnSpuit.ImageRollover != null)
                {
                    btnSpuit.ImageRollover.Dispose();
                }
                btnSpuit.Dispose();
            }

            if (mltSliderSaturation != null)
            {
                mltSliderSaturation.Dispose();
            }

            // Clearing the callback reference means the disposed panel can no longer reach its
            // handler.
            this.m_CbPaletteParam = null;
            this.reviewWindow = null;

            base.Dispose(disposing);
        }

        

        #region Component Designer generated code
        /// <summary> 
        /// ÉfÉTÉCÉiÅ[ÉTÉ|Å[ÉgêßçÏïKóvïœêî
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// ÉfÉUÉCÉiÅ[ÉTÉ|Å[ÉgÇ…ïKóvÇ»É\ÉbÉh - Ç±ÇÃÉÅÉ\ÉbÉhÇÃì‡óeÇ 
        /// ÉRÅ[ÉhÉGÉfÉBÉ^Ç≈ïœçXÇ∑ÇÈÇ±Ç∆ÇÕÇ¢ÇΩÇµÇ‹ÇπÇÒÅB
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TotalAdjustPanelBase));
            this.mltSliderExposure = new LanveNor.Ui.UiParts.CtmAdjustSlider();
            this.mltSliderContrast = new LanveNor.Ui.UiParts.CtmAdjustSlider();
            this.mltSliderShadow = new LanveNor.Ui.UiParts.CtmAdjustSlider();
            this.mltSliderHighlight = new LanveNor.Ui.UiParts.CtmAdjustSlider();
            this.mltSliderSharpness = new LanveNor.Ui.UiParts.CtmAdjustSlider();
            this.mltSliderX3FillLight = new LanveNor.Ui.UiParts.CtmAdjustSlider();
            this.btnSpuit = new LanveNor.Ui.Control.CtmButtonRepair();
            this.btnTotalAdjustReset = new LanveNor.Ui.Control.CtmCmnButton();
            this.mltSliderSaturation = new LanveNor.Ui.UiParts.CtmAdjustSlider();
            this.chkHlp = new LanveNor.Ui.Control.CtmCheckBox();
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
            // mltSliderExposure
            // 
            this.mltSliderExposure.AutoSize = true;
            this.mltSliderExposure.BackColor = System.Drawing.Color.Transparent;
            this.mltSliderExposure.CbPaletteParam = null;
            this.mltSliderExposure.CbPaletteParamBatch = null;
            this.mltSliderExposure.Den = 0;
            this.mltSliderExposure.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.mltSliderExposure.Location = new System.Drawing.Point(15, 30);
            this.mltSliderExposure.Name = "mltSliderExposure";
            this.mltSliderExposure.Size = new System.Drawing.Size(218, 37);
            this.mltSliderExposure.TabIndex = 0;
            this.mltSliderExposure.Text = "E_STR_ADJ_ADJUST_EXPOSURE";
            // 
            // mltSliderContrast
            // 
            this.mltSliderContrast.AutoSize = true;
            this.mltSliderContrast.BackColor = System.Drawing.Color.Transparent;
            this.mltSliderContrast.CbPaletteParam = null;
            this.mltSliderContrast.CbPaletteParamBatch = null;
            this.mltSliderContrast.Den = 0;
            this.mltSliderContrast.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.mltSliderContrast.Location = new System.Drawing.Point(15, 66);
            this.mltSliderContrast.Name = "mltSliderContrast";
            this.mltSliderContrast.Size = new System.Drawing.Size(218, 37);
            this.mltSliderContrast.TabIndex = 0;
            this.mltSliderContrast.Text = "E_STR_ADJ_ADJUST_CONTRUST";
            // 
            // mltSliderShadow
            // 
            this.mltSliderShadow.AutoSize = true;
            this.mltSliderShadow.BackColor = System.Drawing.Color.Transparent;
            this.mltSliderShadow.CbPaletteParam = null;
            this.mltSliderShadow.CbPaletteParamBatch = null;
            this.mltSliderShadow.Den = 0;
            this.mltSliderShadow.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.mltSliderShadow.Location = new System.Drawing.Point(15, 99);
            this.mltSliderShadow.Name = "mltSliderShadow";
            this.mltSliderShadow.Size = new System.Drawing.Size(218, 37);
            this.mltSliderShadow.TabIndex = 0;
            this.mltSliderShadow.Text = "E_STR_ADJ_ADJUST_SHADOW";
            // 
            // mltSliderHighlight
            // 
            this.mltSliderHighlight.AutoSize = true;
            this.mltSliderHighlight.BackColor = System.Drawing.Color.Transparent;
            this.mltSliderHighlight.CbPaletteParam = null;
            this.mltSliderHighlight.CbPaletteParamBatch = null;
            this.mltSliderHighlight.Den = 0;
            this.mltSliderHighlight.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.mltSliderHighlight.Location = new System.Drawing.Point(15, 132);
            this.mltSliderHighlight.Name = "mltSliderHighlight";
            this.mltSliderHighlight.Size = new System.Drawing.Size(218, 37);
            this.mltSliderHighlight.TabIndex = 0;
            this.mltSliderHighlight.Text = "E_STR_ADJ_ADJUST_HILIGHT";
            // 
            // mltSliderSharpness
            // 
            this.mltSliderSharpness.AutoSize = true;
            this.mltSliderSharpness.BackColor = System.Drawing.Color.Transparent;
            this.mltSliderSharpness.CbPaletteParam = null;
            this.mltSliderSharpness.CbPaletteParamBatch = null;
            this.mltSliderSharpness.Den = 0;
            this.mltSliderSharpness.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.mltSliderSharpness.Location = new System.Drawing.Point(15, 198);
            this.mltSliderSharpness.Name = "mltSliderSharpness";
            this.mltSliderSharpness.Size = new System.Drawing.Size(218, 37);
            this.mltSliderSharpness.TabIndex = 3;
            this.mltSliderSharpness.Text = "E_STR_ADJ_ADJUST_SHARPNESS";
            // 
            // mltSliderX3FillLight
            // 
            this.mltSliderX3FillLight.AutoSize = true;
            this.mltSliderX3FillLight.BackColor = System.Drawing.Color.Transparent;
            this.mltSliderX3FillLight.CbPaletteParam = null;
            this.mltSliderX3FillLight.CbPaletteParamBatch = null;
            this.mltSliderX3FillLight.Den = 0;
            this.mltSliderX3FillLight.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.mltSliderX3FillLight.Location = new System.Drawing.Point(15, 231);
            this.mltSliderX3FillLight.Name = "mltSliderX3FillLight";
            this.mltSliderX3FillLight.Size = new System.Drawing.Size(218, 37);
            this.mltSliderX3FillLight.TabIndex = 4;
            this.mltSliderX3FillLight.Text = "E_STR_ADJ_ADJUST_X3FFILLLIGHT";
            // 
            // btnSpuit
            // 
            this.btnSpuit.AutoSize = true;
            this.btnSpuit.BackColor = System.Drawing.Color.Transparent;
            this.btnSpuit.BackgroundImage = global::LanveNor.Properties.Resources.LAE_OffStay;
            this.btnSpuit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSpuit.bSwitch = true;
            this.btnSpuit.bSwitchStatus = false;
            this.btnSpuit.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnSpuit.ImageClick = global::LanveNor.Properties.Resources.LAE_OnRollOver;
            this.btnSpuit.ImageNonActive = global::LanveNor.Properties.Resources.LAE_Unactive;
            this.btnSpuit.ImageRollover = global::LanveNor.Properties.Resources.LAE_OffRollOver;
            this.btnSpuit.ImageRolloverOn = global::LanveNor.Properties.Resources.LAE_OnRollOver;
            this.btnSpuit.ImageStay = global::LanveNor.Properties.Resources.LAE_OffStay;
            this.btnSpuit.ImageStayOn = global::LanveNor.Properties.Resources.LAE_OnStay;
            this.btnSpuit.Location = new System.Drawing.Point(46, 265);
            this.btnSpuit.Name = "btnSpuit";
            this.btnSpuit.Size = new System.Drawing.Size(40, 40);
            this.btnSpuit.TabIndex = 5;
            this.btnSpuit.ToolTipText = null;
            // 
            // btnTotalAdjustReset
            // 
            this.btnTotalAdjustReset.BackColor = System.Drawing.Color.Transparent;
            this.btnTotalAdjustReset.bSeton = false;
            this.btnTotalAdjustReset.clickImage = ((System.Drawing.Image)(resources.GetObject("btnTotalAdjustReset.clickImage")));
            this.btnTotalAdjustReset.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnTotalAdjustReset.FlatAppearance.BorderSize = 0;
            this.btnTotalAdjustReset.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnTotalAdjustReset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnTotalAdjustReset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnTotalAdjustReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTotalAdjustReset.ForeColor = System.Drawing.Color.White;
            this.btnTotalAdjustReset.Location = new System.Drawing.Point(122, 271);
            this.btnTotalAdjustReset.Name = "btnTotalAdjustReset";
            this.btnTotalAdjustReset.nonactive = ((System.Drawing.Image)(resources.GetObject("btnTotalAdjustReset.nonactive")));
            this.btnTotalAdjustReset.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("btnTotalAdjustReset.onrolloverImage")));
            this.btnTotalAdjustReset.onStayImage = ((System.Drawing.Image)(resources.GetObject("btnTotalAdjustReset.onStayImage")));
            this.btnTotalAdjustReset.rolloverImage = ((System.Drawing.Image)(resources.GetObject("btnTotalAdjustReset.rolloverImage")));
            this.btnTotalAdjustReset.Size = new System.Drawing.Size(108, 22);
            this.btnTotalAdjustReset.stayImage = ((System.Drawing.Image)(resources.GetObject("btnTotalAdjustReset.stayImage")));
            this.btnTotalAdjustReset.Tab = false;
            this.btnTotalAdjustReset.TabIndex = 6;
            this.btnTotalAdjustReset.Text = "E_STR_ADJ_ADJUST_RESET";
            this.btnTotalAdjustReset.ticked = false;
            this.btnTotalAdjustReset.ToneDown = false;
            this.btnTotalAdjustReset.Universal = true;
            this.btnTotalAdjustReset.UseVisualStyleBackColor = false;
            this.btnTotalAdjustReset.Click += new System.EventHandler(this.btnTotalAdjustReset_Click);
            // 
            // mltSliderSaturation
            // 
            this.mltSliderSaturation.AutoSize = true;
            this.mltSliderSaturation.BackColor = System.Drawing.Color.Transparent;
            this.mltSliderSaturation.CbPaletteParam = null;
            this.mltSliderSaturation.CbPaletteParamBatch = null;
            this.mltSliderSaturation.Den = 0;
            this.mltSliderSaturation.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.mltSliderSaturation.Location = new System.Drawing.Point(15, 165);
            this.mltSliderSaturation.Name = "mltSliderSaturation";
            this.mltSliderSaturation.Size = new System.Drawing.Size(218, 37);
            this.mltSliderSaturation.TabIndex = 7;
            this.mltSliderSaturation.Text = "E_STR_ADJ_ADJUST_SATURATION";
            // 
            // chkHlp
            // 
            this.chkHlp.BackColor = System.Drawing.Color.Transparent;
            this.chkHlp.Checked = false;
            this.chkHlp.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.chkHlp.Image = ((System.Drawing.Image)(resources.GetObject("chkHlp.Image")));
            this.chkHlp.Location = new System.Drawing.Point(18, 305);
            this.chkHlp.Name = "chkHlp";
            this.chkHlp.Size = new System.Drawing.Size(200, 15);
            this.chkHlp.TabIndex = 8;
            this.chkHlp.Text = "E_STR_ADJ_ADJUST_HLP_SWITCH";
            this.chkHlp.CheckedChanged += chkHlp_CheckedChanged;
            // 
            // TotalAdjustPanelBase
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.chkHlp);
            this.Controls.Add(this.btnTotalAdjustReset);
            this.Controls.Add(this.btnSpuit);
            this.Controls.Add(this.mltSliderX3FillLight);
            this.Controls.Add(this.mltSliderSharpness);
            this.Controls.Add(this.mltSliderSaturation);
            this.Controls.Add(this.mltSliderHighlight);
            this.Controls.Add(this.mltSliderShadow);
            this.Controls.Add(this.mltSliderContrast);
            this.Controls.Add(this.mltSliderExposure);
            this.Name = "TotalAdjustPanelBase";
            this.Size = new System.Drawing.Size(236, 353);
            this.Controls.SetChildIndex(this.mltSliderExposure, 0);
            this.Controls.SetChildIndex(this.mltSliderContrast, 0);
            this.Controls.SetChildIndex(this.mltSliderShadow, 0);
            this.Controls.SetChildIndex(this.mltSliderHighlight, 0);
            this.Controls.SetChildIndex(this.mltSliderSaturation, 0);
            this.Controls.SetChildIndex(this.mltSliderSharpness, 0);
            this.Controls.SetChildIndex(this.mltSliderX3FillLight, 0);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.btnSpuit, 0);
            this.Controls.SetChildIndex(this.btnTotalAdjustReset, 0);
            this.Controls.SetChildIndex(this.chkHlp, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion
    }
}
