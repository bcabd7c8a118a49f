/*
 * Holds a tone curve palette panel that keeps four range sliders, a curve control with a
 * five-pointer limit bar, a preset combo box and a reset button in step with one set of adjustment
 * parameters. Parameters come in through the AdjustParam setter, which passes them to a
 * ToneCurvePanelLogic instance, reads slider and pointer data back from it, enables or disables
 * each control, and redraws the curve. The logic instance drives the combo box and sends changes
 * out through delegates that the constructor assigns and the public Dispose removes. Slider events
 * and curve drag events keep the slider values and the curve's adjust values matched both ways.
 * Per review window, the panel keeps a saved parameter set so that colour values can be restored
 * after a colour-process image was shown in monochrome; usWindowID must be set first, or the
 * window index stays invalid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utilities;
using LanveNor;
using LanveNor.PaletteDialog.Logic;
using LanveNor.UiParts;
using static LanveNor.Common.Const;
using LanveNor.Main.MainProcess;
using LanveNor.UiParts.ToneCurve.Logics;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// トーンカーブパレットUIクラス
    /// (CtmPalettePanelクラスから継承)
    /// </summary>
    public partial class ToneCurvePanel : CtmPalettePanel, IDisposable
    {
        /// <summary>
        /// Byte array that viewHistogram copies into the luminance array; while it is null,
        /// viewHistogram does nothing.
        /// </summary>
        public byte[] orgImage
        {
            get { return m_orgImage; }
            set { m_orgImage = value; }
        }

        /// <summary>
        /// Created by InitToolTips and disposed and set to null when the control handle is
        /// destroyed.
        /// </summary>
        LanveNor.UiParts.CtmToolTip toolTip;

        /// <summary>
        /// ROI領域外の画像部分
        /// </summary>
        byte[] m_orgImage = null;

        /// <summary>
        /// Write-only; stores the id minus one as the zero-based window index, so id 1 gives index
        /// 0. An id of 0, or never setting it, leaves an index that fails checkIdx.
        /// </summary>
        public int usWindowID
        {
            set
            {
                m_iWindowIdx = value - 1;
            }
        }

        /// <summary>
        /// Per review window: the parameter set saved when a colour-process image turned monochrome
        /// in custom mode, with nPrevValid marking which slots hold one. Both arrays are sized in
        /// the constructor from the review window count.
        /// </summary>
        ClassAdjustmentParameters[] nPrevParam;
        bool[] nPrevValid;

        /// <summary>
        /// True only when the window index lies inside the per-window arrays; with three review
        /// windows, indices 0 to 2 pass and the initial -1 fails.
        /// </summary>
        private bool checkIdx()
        {
            return 0 <= m_iWindowIdx && m_iWindowIdx < this.nPrevValid.Length;
        }

        /// <summary>
        /// Drops the current window's saved set and cLastParam, so the next switch to monochrome
        /// stores a clone of the incoming parameters instead of an older snapshot.
        /// </summary>
        public void clearPrevStatus()
        {
            if (checkIdx()) { nPrevValid[m_iWindowIdx] = false; }
            cLastParam = null;
        }

        /// <summary>
        /// 前データのモード
        /// <para>フィルター処理設定</para>
        /// </summary>
        EmFilterMode m_eFilterMode = EmFilterMode.NON_MODE;
        /// <summary>
        /// フィルター処理設定プロパティ
        /// </summary>
        public EmFilterMode eFilterMode
        {
            // With an invalid window index, reads give NON_MODE and writes are ignored, so
            // IsCustomMode is false until usWindowID is set.
            get { return checkIdx() ? m_eFilterMode : EmFilterMode.NON_MODE; }
            set { if (checkIdx()) { m_eFilterMode = value; } }
        }


        /// <summary>
        /// Filter mode seen on the previous AdjustParam call; it is copied from eFilterMode only at
        /// the end of a call that completes without an exception.
        /// </summary>
        EmFilterMode m_eLastFilterMode = EmFilterMode.NON_MODE;
        public EmFilterMode eLastFilterMode
        {
            get { return checkIdx() ? m_eLastFilterMode : EmFilterMode.NON_MODE; }
            set { if (checkIdx()) { m_eLastFilterMode = value; } }
        }

        /// <summary>
        /// Clone of the parameters given to the last AdjustParam call; it becomes the saved set
        /// when the next call switches to monochrome.
        /// </summary>
        ClassAdjustmentParameters cLastParam = null;
        /// <summary>
        /// True only when the current mode is CUSTOM_MODE and the previous one was NON_MODE or
        /// CUSTOM_MODE; a move to custom from any other mode gives false, so no parameters are
        /// saved or restored on that call.
        /// </summary>
        private bool IsCustomMode()
        {
            var bPrevModeCustom = eLastFilterMode == EmFilterMode.NON_MODE || eLastFilterMode == EmFilterMode.CUSTOM_MODE;
            return bPrevModeCustom && eFilterMode == EmFilterMode.CUSTOM_MODE;
        }

        /// <summary>
        /// Hides the base property so each write also reaches the logic object. InitializeComponent
        /// writes it, which works because the logic field is created by its initializer before the
        /// constructor body runs.
        /// </summary>
        public new EPaletteProcessMode eProcessMode
        {
            get { return base.eProcessMode; }
            set
            {
                base.eProcessMode = value;
                logic.ProcessModeLogic = value;
            }
        }

        /// <summary>
        /// Write-only; sets both batch flags, and when true unhooks the reset button's Tab handler
        /// that the constructor attached. Setting it to false does not hook the handler again.
        /// </summary>
        public bool batchSetting
        {
            set
            {
                this.m_batchSetting = value;
                this.setting = value;
                if (this.m_batchSetting && this.btnReset != null)
                {
                    this.btnReset.TabKeyDownEvent -= new System.EventHandler(this.BtnPaletteOpen_TabKeyDownEvent);
                }
            }
        }

        /// <summary>
        /// Forwards capability data to the logic and the curve, then refreshes the palette view.
        /// Any exception is caught and ignored, so a failure part way skips the remaining steps
        /// without notice.
        /// </summary>
        public override ClassDllCapabilityData CapabilityData
        {
            set
            {
                try
                {
                    logic.CapabilityData = value;
                    this.ctmToneCurve.CapabilityData = value;
                    this.paletteViewChange();
                }
                catch (Exception) { /*Donothing*/ }
            }
        }

        /// <summary>
        /// Passes the review-window callback on to the limit bar and marks the curve as in a review
        /// window; setting the batch callback clears that mark, so the last of the two setters
        /// decides it.
        /// </summary>
        public override cbClassPaletteParamChange CbPaletteParam
        {
            get => base.CbPaletteParam;
            set
            {
                base.CbPaletteParam = value;
                if (this.ctmToneCurve != null)
                {
                    this.ctmToneCurve.ctmLimitSlider.CbPaletteParam = value;
                }
                ctmToneCurve.IsReviewWindow = true;
            }
        }

        public override cbClassPaletteParamChangeBatch CbPaletteParamBatch
        {
            get => base.CbPaletteParamBatch;

            set
            {
                base.CbPaletteParamBatch = value;
                if (this.ctmToneCurve != null)
                {
                    this.ctmToneCurve.ctmLimitSlider.CbPaletteParamBatch = value;
                }
                ctmToneCurve.IsReviewWindow = false;
            }
        }

        /// <summary>
        /// Central path: loads parameters into logic, sets the sliders, limit pointers and curve
        /// from them, decides which controls are enabled, then redraws. On monochrome-to-colour
        /// switches it can show a saved set instead of the incoming one.
        /// </summary>
        public override ClassAdjustmentParameters AdjustParam
        {
            set
            {
                // Reports one limit pointer's current value, cast to ushort, under the pointer's
                // Id through the review-window callback; nothing is sent when that callback is not
                // set.
                void setLimitSlider(LanveNor.Ui.Control.LimitPointer slider, int nVal)
                {
                    if (this.ctmToneCurve.ctmLimitSlider.CbPaletteParam != null)
                    {
                        AdjustChangeParam p = new AdjustChangeParam();
                        p.usValue = (ushort)slider.Value;
                        this.ctmToneCurve.ctmLimitSlider.CbPaletteParam(slider.Id, p);
                        p.Dispose();
                    }
                }

                void setAdjustSlider(CtmAdjustSlider ctmAdjustSlider, ToneCurvePanelLogic.ToneSliderData sliderData)
                {
                    // A colour-process image in monochrome colour mode always disables the slider and shows 0. Otherwise the slider
                    // is enabled only when the field exists in the parameters, and its range, step
                    // and value are loaded only in that case.
                    if (value.eColorMode == EColorMode.E_COLOR_MODE_MONOCHROME && value.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
                    {
                        ctmAdjustSlider.Enabled = false;
                        ctmAdjustSlider.ctmMultiSlider.SliderValue = 0;
                    }
                    else
                    {
                        // The assignment inside the condition both sets Enabled and selects
                        // whether range, step and value are loaded, so a slider whose field is
                        // absent keeps its previous range and value while disabled.
                        if (ctmAdjustSlider.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, sliderData.Id))
                        {
                            ctmAdjustSlider.Den = sliderData.adjustValue.slDen;
                            ctmAdjustSlider.ctmMultiSlider.SliderValue = sliderData.adjustValue.slNum;
                            ctmAdjustSlider.Id = sliderData.Id;
                            ctmAdjustSlider.ctmMultiSlider.SliderMax = sliderData.max;
                            ctmAdjustSlider.ctmMultiSlider.SliderMin = sliderData.min;
                            ctmAdjustSlider.ctmMultiSlider.SliderStep = sliderData.step;
                        }
                    }
                }

                try
                {
                    // The logic gets the incoming parameters first so ToneSliderDatas and
                    // RangeSliderDatas below reflect them, unless a saved set replaces them in the
                    // restore branch.
                    logic.AdjustParam = value;
                    bool ctlEnable = false;
                    // param holds the set actually given to the curve; it stays the incoming value
                    // unless a saved set is restored.
                    var param = value;

                    bool nPrevChanged = false;

                    // Save and restore apply only to colour-process images. Trace: a colour call
                    // with set A leaves cLastParam = A; a monochrome call in custom mode stores A
                    // for the window; a later colour call in custom mode loads A into logic and
                    // the curve and clears the slot.
                    if (value.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
                    {
                        if (value.eColorMode == EColorMode.E_COLOR_MODE_MONOCHROME)
                        {
                            if (IsCustomMode())
                            {
                                // Only the first monochrome call after a clear stores a set; later
                                // monochrome calls keep that first one, so the restored values are
                                // the last colour ones.
                                if (!this.nPrevValid[m_iWindowIdx])
                                {
                                    this.nPrevParam[m_iWindowIdx] = this.cLastParam != null ? this.cLastParam : value.clone();
                                }
                                this.nPrevValid[m_iWindowIdx] = true;
                            }

                        }
                        else
                        {
                            // Restores only when the index is valid, a set is saved and both
                            // previous and current modes count as custom; nPrevChanged then makes
                            // the restored pointer values get sent out below.
                            if (checkIdx() && this.nPrevValid[m_iWindowIdx] && IsCustomMode())
                            {
                                this.logic.AdjustParam = this.nPrevParam[m_iWindowIdx];
                                param = nPrevParam[m_iWindowIdx];
                                clearPrevStatus();
                                nPrevChanged = true;
                            }
                        }
                    }
                    // Set on every call, including after a restore, so the snapshot is always the
                    // incoming parameters and not the restored ones.
                    this.cLastParam = value.clone();

                    // Slider data are read from the logic after any restore, so on a restore they
                    // carry the saved values.
                    var sliderDatas = logic.ToneSliderDatas;

                    setAdjustSlider(mltSliderShadow, sliderDatas[ToneCurvePanelLogic.ToneType.SHADOW]);
                    // ctlEnable becomes true when any of the four sliders, or later any of the
                    // five pointers, is enabled.
                    ctlEnable |= mltSliderShadow.Enabled;

                    setAdjustSlider(mltSliderDark, sliderDatas[ToneCurvePanelLogic.ToneType.DARK]);
                    ctlEnable |= mltSliderDark.Enabled;

                    setAdjustSlider(mltSliderLight, sliderDatas[ToneCurvePanelLogic.ToneType.LIGHT]);
                    ctlEnable |= mltSliderLight.Enabled;

                    setAdjustSlider(mltSliderHighlight, sliderDatas[ToneCurvePanelLogic.ToneType.HIGHLIGHT]);
                    ctlEnable |= mltSliderHighlight.Enabled;

                    // Indices 0 to 4 of the range data feed limit pointers 1 to 5 in order.
                    var rangeDatas = logic.RangeSliderDatas;
                    if (value.eColorMode == EColorMode.E_COLOR_MODE_MONOCHROME && value.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
                    {
                        // A monochrome image under colour process disables the curve and the combo
                        // box and selects its first entry; index 0 is a plain selection, not the
                        // -1 list reset.
                        ctmToneCurve.Enabled = false;
                        setSelectIndexPreset(0);
                        cmbCurveMode.Enabled = false;
                    }
                    else
                    {
                        //トーンカーブもクリア
                        if (ctmToneCurve.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, rangeDatas[0].adjustmentParameterId))
                        {
                            // Each of the five checks reassigns ctmToneCurve.Enabled, so after all
                            // five the curve's enabled state follows the fifth field alone, while
                            // ctlEnable records whether any field was present.
                            ctmToneCurve.ctmLimitSlider.Value1 = rangeDatas[0].adjustValue;
                            ctmToneCurve.ctmLimitSlider.limitPointer1.Id = rangeDatas[0].adjustmentParameterId;
                            // Pointers 1 and 5 receive values and Ids like the others but are
                            // disabled, unlike pointers 2 to 4.
                            ctmToneCurve.ctmLimitSlider.limitPointer1.Enabled = false;
                            ctlEnable = true;

                        }
                        if (ctmToneCurve.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, rangeDatas[1].adjustmentParameterId))
                        {
                            ctmToneCurve.ctmLimitSlider.Value2 = rangeDatas[1].adjustValue;
                            ctmToneCurve.ctmLimitSlider.limitPointer2.Id = rangeDatas[1].adjustmentParameterId;
                            ctlEnable = true;
                        }

                        if (ctmToneCurve.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, rangeDatas[2].adjustmentParameterId))
                        {
                            ctmToneCurve.ctmLimitSlider.Value3 = rangeDatas[2].adjustValue;
                            ctmToneCurve.ctmLimitSlider.limitPointer3.Id = rangeDatas[2].adjustmentParameterId;
                            ctlEnable = true;
                        }

                        if (ctmToneCurve.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, rangeDatas[3].adjustmentParameterId))
                        {
                            ctmToneCurve.ctmLimitSlider.Value4 = rangeDatas[3].adjustValue;
                            ctmToneCurve.ctmLimitSlider.limitPointer4.Id = rangeDatas[3].adjustmentParameterId;
                            ctlEnable = true;
                        }

                        if (ctmToneCurve.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, rangeDatas[4].adjustmentParameterId))
                        {
                            ctmToneCurve.ctmLimitSlider.Value5 = rangeDatas[4].adjustValue;
                            ctmToneCurve.ctmLimitSlider.limitPointer5.Id = rangeDatas[4].adjustmentParameterId;
                            ctmToneCurve.ctmLimitSlider.limitPointer5.Enabled = false;
                            ctlEnable = true;
                        }
                        // After a restore, the string colour and all five marker positions are
                        // sent back through the review-window callback when it is set. This is
                        // needed because only the panel's own controls changed, and the rest of
                        // the application still holds the monochrome values.
                        if (nPrevChanged)
                        {
                            var p = new AdjustChangeParam();
                            // The string colour is sent as the integer value of its enum.
                            p.iValue = (int)param.eToneCurveEditorStringColor;
                            ctmToneCurve.ctmLimitSlider.CbPaletteParam?.Invoke(EAdjustmentParameters.E_FID_eToneCurveEditorStringColor, p);

                            // Disposed only after the callback returns, since the callback
                            // receives this instance.
                            p.Dispose();

                            // Each pointer's value was just loaded from the restored set, so these
                            // calls send the restored positions.
                            setLimitSlider(ctmToneCurve.ctmLimitSlider.limitPointer1, ctmToneCurve.ctmLimitSlider.Value1);
                            setLimitSlider(ctmToneCurve.ctmLimitSlider.limitPointer2, ctmToneCurve.ctmLimitSlider.Value2);
                            setLimitSlider(ctmToneCurve.ctmLimitSlider.limitPointer3, ctmToneCurve.ctmLimitSlider.Value3);
                            setLimitSlider(ctmToneCurve.ctmLimitSlider.limitPointer4, ctmToneCurve.ctmLimitSlider.Value4);
                            setLimitSlider(ctmToneCurve.ctmLimitSlider.limitPointer5, ctmToneCurve.ctmLimitSlider.Value5);
                        }
                    }
                    // The curve receives param, which is the restored set after a restore and the
                    // incoming value otherwise.
                    ctmToneCurve.AdjustParam = param;

                    // On this process version the whole panel is disabled and the limit bar's
                    // canShow and the reset button's state are left as they were.
                    if (value.eProcessVersion == EProcessVersion.E_PROCESS_FFFE || value.eProcessVersion == EProcessVersion.E_PROCESS_FFFE)
                    {
                        Enabled = false;
                    }
                    else
                    {
                        Enabled = true;
                        // The limit bar and reset button are usable only when at least one slider
                        // or pointer field was present.
                        this.ctmToneCurve.ctmLimitSlider.canShow = ctlEnable;
                        this.btnReset.Enabled = ctlEnable;
                    }

                    // Runs after the enabled states are set, so the view refresh sees them.
                    this.paletteViewChange();

                    // With no usable field, the sliders and curve are zeroed, the histogram
                    // cleared and the images redrawn, so the curve shows a neutral state instead
                    // of stale values.
                    if (ctlEnable)
                    {
                        this.ctmToneCurve.mCanShow = true;
                        this.ctmToneCurve.drawToneCurveImage();
                        this.ctmToneCurve.drawLimitBarImage();
                    }
                    else
                    {
                        this.ctmToneCurve.mCanShow = false;
                        this.zeroReset();
                        this.ctmToneCurve.drawLimitBarImage();
                        ctmToneCurve.initHist();
                        this.ctmToneCurve.drawToneCurveImage();
                    }

                    this.Invalidate();
                    // Skipped when an exception occurs, so IsCustomMode on the next call still
                    // compares against the older mode.
                    this.eLastFilterMode = this.eFilterMode;
                    return;
                }
                catch (System.Exception exc)
                {
                    // Exceptions are logged and not rethrown, so controls set before the failure
                    // keep their new values.
                    LanveNorUtility.Log(exc.ToString(), false);
                }
            }
        }


        /// <summary>
        /// ヒストグラムの初期化
        /// </summary>
        public void initHistgram()
        {
            // Clears the curve's histogram.
            ctmToneCurve.initHist();
        }

        /// <summary>
        /// ヒストグラムの表示
        /// </summary>
        public void viewHistogram()
        {
            // Copies the stored bytes into the luminance array, clears the curve's data with
            // SetData(null), then shows the array as the histogram.
            if (m_orgImage != null)
            {
                rgbCount(m_orgImage);
                ctmToneCurve.SetData(null);
                ctmToneCurve.viewHist(piLumaCounts);
            }
        }

        /// <summary>
        /// 輝度ヒストグラムピクセル数の配列
        /// </summary>
        private int[] piLumaCounts = new int[128];


        /// <summary>
        /// InitializeComponent must run first since every following step uses its controls.
        /// </summary>
        public ToneCurvePanel()
        {
            InitializeComponent();

            // 　シャドウ
            mltSliderShadow.ctmMultiSlider.SliderMax = 20;
            // Each slider starts at -20 to 20, step 1, value 0; AdjustParam replaces range, step
            // and value when the matching field is present.
            mltSliderShadow.ctmMultiSlider.SliderMin = -20;
            mltSliderShadow.ctmMultiSlider.SliderStep = 1;
            mltSliderShadow.ctmMultiSlider.SliderValue = 0;

            // ダーク
            mltSliderDark.ctmMultiSlider.SliderMax = 20;
            mltSliderDark.ctmMultiSlider.SliderMin = -20;
            mltSliderDark.ctmMultiSlider.SliderStep = 1;
            mltSliderDark.ctmMultiSlider.SliderValue = 0;

            // 　ライト
            mltSliderLight.ctmMultiSlider.SliderMax = 20;
            mltSliderLight.ctmMultiSlider.SliderMin = -20;
            mltSliderLight.ctmMultiSlider.SliderStep = 1;
            mltSliderLight.ctmMultiSlider.SliderValue = 0;

            // ハイライト
            mltSliderHighlight.ctmMultiSlider.SliderMax = 20;
            mltSliderHighlight.ctmMultiSlider.SliderMin = -20;
            mltSliderHighlight.ctmMultiSlider.SliderStep = 1;
            mltSliderHighlight.ctmMultiSlider.SliderValue = 0;

            // The 0 to 255 limits are set before initSliderLimit so the pointers are placed inside
            // that range.
            ctmToneCurve.ctmLimitSlider.SliderLowerLimit = 0;
            ctmToneCurve.ctmLimitSlider.SliderUpperLimit = 255;
            ctmToneCurve.ctmLimitSlider.initSliderLimit();

            // Stays disabled until the logic enables it through setEnablePresetComboBox.
            this.cmbCurveMode.Enabled = false;

            
            // Tab and Shift+Tab on the palette-open button and Tab on the reset button share one
            // focus handler.
            BtnPaletteOpen.TabShiftKeyDownEvent += new EventHandler(BtnPaletteOpen_TabKeyDownEvent);
            // Any change on any of the four sliders copies all four values to the curve.
            this.mltSliderShadow.ctmMultiSlider.ctmSlider.ValueChanged += new System.EventHandler(this.MultiSlider_ValueChanged);
            this.mltSliderDark.ctmMultiSlider.ctmSlider.ValueChanged += new System.EventHandler(this.MultiSlider_ValueChanged);
            this.mltSliderLight.ctmMultiSlider.ctmSlider.ValueChanged += new System.EventHandler(this.MultiSlider_ValueChanged);
            this.mltSliderHighlight.ctmMultiSlider.ctmSlider.ValueChanged += new System.EventHandler(this.MultiSlider_ValueChanged);

            BtnPaletteOpen.TabKeyDownEvent += new EventHandler(BtnPaletteOpen_TabKeyDownEvent);
            this.btnReset.TabKeyDownEvent += new EventHandler(BtnPaletteOpen_TabKeyDownEvent);

            // Mouse down and up track which slider is being dragged so the curve can mark the
            // matching area.
            this.mltSliderShadow.ctmMultiSlider.ctmSlider.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MultiSlider_MouseDown);
            this.mltSliderDark.ctmMultiSlider.ctmSlider.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MultiSlider_MouseDown);
            this.mltSliderLight.ctmMultiSlider.ctmSlider.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MultiSlider_MouseDown);
            this.mltSliderHighlight.ctmMultiSlider.ctmSlider.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MultiSlider_MouseDown);
            this.mltSliderShadow.ctmMultiSlider.ctmSlider.MouseUp += new MouseEventHandler(this.MultiSlider_MouseUp);
            this.mltSliderDark.ctmMultiSlider.ctmSlider.MouseUp += new MouseEventHandler(this.MultiSlider_MouseUp);
            this.mltSliderLight.ctmMultiSlider.ctmSlider.MouseUp += new MouseEventHandler(this.MultiSlider_MouseUp);
            this.mltSliderHighlight.ctmMultiSlider.ctmSlider.MouseUp += new MouseEventHandler(this.MultiSlider_MouseUp);
            // Dragging on the curve moves the matching slider by the drag amount.
            this.ctmToneCurve.ToneCurveDragging +=new CtmToneCurve.ToneCurveDragHandler(this.ctmToneCurve_ToneCurveDragging);

            // The logic drives the combo box and sends parameter changes only through these
            // delegates; the public Dispose removes each one.
            logic.addPresetList = this.addPresetList;
            logic.resetPresetList = this.resetPresetList;
            logic.setSelectIndexPreset = this.setSelectIndexPreset;
            logic.getSelectIndexPreset = this.getSelectIndexPreset;
            logic.setEnablePresetComboBox = this.setEnablePresetComboBox;
            logic.setIdPresetComboBox = this.setIdPresetComboBox;
            logic.sendAdjustParamChangeMessage = this.sendAdjustParamChangeMessage;
            // Combo selections go straight to the logic.
            cmbCurveMode.SelectedIndexChanged += logic.OnPresetComboBoxSelectedIndexChanged;

            this.InitToolTips();
            // The tooltip is freed when the handle goes away, not in Dispose.
            this.HandleDestroyed += this.ToneCurvePanel_HandleDestroyed;

            // One saved-set slot per review window from the main process; the index derived from
            // usWindowID selects the slot.
            MainProcess mainProcess = LanveNor.Main.MainProcess.MainProcess.getInstance();
            ReviewWindowInfoItem[] items = mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray;
            nPrevParam = new ClassAdjustmentParameters[items.Length];
            nPrevValid = new bool[items.Length];
            for (int i = 0; i < items.Length; ++i) { nPrevValid[i] = false; }
        }

        /// <summary>
        /// Creates a tooltip and attaches the localised curve-mode text to the combo box; each call
        /// creates a new tooltip object.
        /// </summary>
        public void InitToolTips()
        {
            this.toolTip = new CtmToolTip();
            // ツールチップにトーンカーブの追加
            string strTooltip = Utility.getStringTxt(LanveNor.Common.StringTextEnums.E_STR_ADJ_TONE_CURVE_CURVE_MODE.ToString()).Text;
            this.toolTip.SetToolTip(this.cmbCurveMode, strTooltip);
        }

        /// <summary>
        /// Frees the tooltip and removes this handler, so it runs once.
        /// </summary>
        private void ToneCurvePanel_HandleDestroyed(object sender, EventArgs e)
        {
            this.toolTip?.Dispose();
            this.toolTip = null;
            this.HandleDestroyed -= this.ToneCurvePanel_HandleDestroyed;
        }

        /// <summary>
        /// Adds one preset entry keyed by its curve mode, with its display text.
        /// </summary>
        private void addPresetList(ToneCurvePresetData data)
        {
            this.cmbCurveMode.CtmAdd(data.eCurveMode, data.GetText());
        }

        /// <summary>
        /// Removes entries whose key is of the preset enum type.
        /// </summary>
        private void resetPresetList()
        {
            this.cmbCurveMode.CtmRemove<enTornCurveEditorPreset>();
        }

        /// <summary>
        /// Index -1 clears the presets and leaves one placeholder entry, key 0 with empty text,
        /// selected; any other index is selected as given.
        /// </summary>
        private void setSelectIndexPreset(int index)
        {
            if (index == -1) // 初期化
            {
                this.resetPresetList();
                this.cmbCurveMode.CtmAdd<int>(0, String.Empty);
                this.cmbCurveMode.SelectedIndex = 0;
            }
            else
            {
                this.cmbCurveMode.SelectedIndex = index;
            }
        }

        private int getSelectIndexPreset()
        {
            return this.cmbCurveMode.SelectedIndex;
        }

        private void setEnablePresetComboBox(bool value)
        {
            this.cmbCurveMode.Enabled = value;
        }

        private void setIdPresetComboBox(EAdjustmentParameters value)
        {
            this.cmbCurveMode.Id = value;
        }

        /// <summary>
        /// Sends the change to both the review-window and the batch callbacks, whichever are set.
        /// </summary>
        private void sendAdjustParamChangeMessage(EAdjustmentParameters id, AdjustChangeParam param)
        {
            this.CbPaletteParam?.Invoke(id, param);
            this.CbPaletteParamBatch?.Invoke(id, param);
        }

        /// <summary>
        /// Because the class lists IDisposable again, a call through that interface reaches this
        /// method, while a call through a Component reference goes to the base Dispose and skips
        /// the delegate removal here.
        /// </summary>
        public new void Dispose()
        {
            // Removing a new delegate instance works because delegate equality compares target and
            // method.
            this.ctmToneCurve.ToneCurveDragging -= new CtmToneCurve.ToneCurveDragHandler(this.ctmToneCurve_ToneCurveDragging);
            logic.addPresetList -= addPresetList;
            logic.resetPresetList -= resetPresetList;
            logic.setSelectIndexPreset -= setSelectIndexPreset;
            logic.getSelectIndexPreset -= getSelectIndexPreset;
            logic.setEnablePresetComboBox -= setEnablePresetComboBox;
            logic.setIdPresetComboBox -= setIdPresetComboBox;
            logic.sendAdjustParamChangeMessage -= sendAdjustParamChangeMessage;
            cmbCurveMode.SelectedIndexChanged -= logic.OnPresetComboBoxSelectedIndexChanged;
            base.Dispose();
        }

        //Shift+Tab押下によるフォーカス移動確認
        private void BtnPaletteOpen_TabKeyDownEvent(object sender, EventArgs e)
        {
            //ここでは先頭のPaletteParam.Palette1.HeadControlにフォーカスを与えているが、
            //それが不可能な時はこのコンロトール自身にフォーカスが行くので、
            //後はCtmCmnButton内部でポケットダイアルにフォーカスの処理を行う。
            BtnPaletteOpen.TabKeyFlag = false;
            // Only plain Tab moves focus. Focus goes to the first palette's head control when the
            // panel is closed and the event came from another button, or when it is open and the
            // event came from the palette-open button; TabKeyFlag is true only then.
            if ((System.Windows.Forms.Control.ModifierKeys != Keys.Shift))
            {
                //パレットオープン
                if (PanelViewStatus == false && sender != BtnPaletteOpen)
                {
                    PaletteParam.Palette1.HeadControl.Focus();
                    BtnPaletteOpen.TabKeyFlag = true;
                }
                //パレットオープン状態でなおかつボタンもタブキー無し
                else if (PanelViewStatus == true && sender == BtnPaletteOpen)
                {
                    PaletteParam.Palette1.HeadControl.Focus();
                    BtnPaletteOpen.TabKeyFlag = true;
                }
            }
        }


        /// <summary>
        /// 　「シャドウ＆ダーク＆ライト＆ハイライト」のスライダー値が変更したイベント
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベント引数</param>
        private void MultiSlider_ValueChanged(object sender, EventArgs e)
        {
            // All four values are copied on every change, whichever slider fired, so the curve
            // always matches the sliders.
            this.ctmToneCurve.CurveAdjust1 = this.mltSliderShadow.ctmMultiSlider.SliderValue;//　シャドウ
            this.ctmToneCurve.CurveAdjust2 = this.mltSliderDark.ctmMultiSlider.SliderValue;//　ダーク
            this.ctmToneCurve.CurveAdjust3 = this.mltSliderLight.ctmMultiSlider.SliderValue;//　ライト
            this.ctmToneCurve.CurveAdjust4 = this.mltSliderHighlight.ctmMultiSlider.SliderValue;//　ハイライト
            // During a slider drag the curve marks the dragged area, as set in
            // MultiSlider_MouseDown.
            if (this.bDraggingMultiSlider)
            {
                this.ctmToneCurve.ActiveAdjust = this.iDraggingMultiSlider;
            }
            this.ctmToneCurve.drawToneCurveImage();

        }

        /// <summary>
        /// ヒストグラムビューで表示するための輝度配列作成
        /// </summary>
        /// <param name="orgImage">原画像データ</param>
        private void rgbCount(byte[] orgImage)
        {
            // Copies each byte into piLumaCounts at the same index as an int, so the histogram
            // shows the bytes as given, 0 to 255, with no counting done here.
            LanveNorUtility.LogDebug("+++CurveInfoCountStart");
            LanveNorUtility.Log("Start", false);
            for (int i = 0; i < orgImage.Length; i++)
            {
                this.piLumaCounts[i] = orgImage[i];
            }
            LanveNorUtility.Log("End", false);


            LanveNorUtility.LogDebug("+++CurveInfoCountEnd");
        }

        // Dispose
        protected override void Dispose(bool disposing)
        {
            // Designer components are freed first, then the reset button's images and the button,
            // then the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (this.btnReset != null)
            {
                // Each image is checked for null since any of them may be unset.
                if (this.btnReset.clickImage != null)
                    this.btnReset.clickImage.Dispose();
                if (this.btnReset.stayImage != null)
                    this.btnReset.stayImage.Dispose();
                if (this.btnReset.nonactive != null)
                    this.btnReset.nonactive.Dispose();
                if (this.btnReset.onrolloverImage != null)
                    this.btnReset.onrolloverImage.Dispose();
                if (this.btnReset.rolloverImage != null)
                    this.btnReset.rolloverImage.Dispose();
                this.btnReset.Dispose();
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Created by its field initializer, so it exists before the constructor body and before
        /// InitializeComponent writes eProcessMode.
        /// </summary>
        ToneCurvePanelLogic logic = new ToneCurvePanelLogic();
        /// <summary>
        /// -1 until usWindowID is set, which makes checkIdx false.
        /// </summary>
        int m_iWindowIdx = -1;
        bool m_bEnable = true;
        /// <summary>
        /// Written by the batchSetting setter.
        /// </summary>
        public bool m_batchSetting;

        #region リセットボタンClickイベント処理
        /// <summary>
        ///  「リセットボタン」をクリックイベント
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベント引数</param>
        private void btnReset_Click(object sender, EventArgs e)
        {
            // リセット処理モードを参照
            switch (CommonPreference.eResetMode)
            {
                // Camera level takes the capture-time values from the review window; without a
                // review window it falls back to a zero reset.
                case EPaletteReset.E_PALETTE_RESET_CAMERA:      // カメラ設定レベル
                    if (reviewWindow != null)
                    {
                        var dict = new Dictionary<CtmToneCurveLogic.AreaAdjustType, int>();
                        // The colour process takes the regular curve fields and the monochrome one takes
                        // the monochrome editor fields. The values are set on the sliders before
                        // the curve itself is reset.
                        if (this.logic.ProcessMode == EProcessMode.E_PROCESS_MODE_COLOR )
                        {
                            dict.Add(CtmToneCurveLogic.AreaAdjustType.Shadow, reviewWindow.AdjustParam_forCaptReset.srShadowCurve.slNum);              // 　シャドウ
                            dict.Add(CtmToneCurveLogic.AreaAdjustType.Dark, reviewWindow.AdjustParam_forCaptReset.srDarkCurve.slNum);                     // ダーク
                            dict.Add(CtmToneCurveLogic.AreaAdjustType.Light, reviewWindow.AdjustParam_forCaptReset.srLightCurve.slNum);                   // 　ライト
                            dict.Add(CtmToneCurveLogic.AreaAdjustType.HighLight, reviewWindow.AdjustParam_forCaptReset.srHighlightCurve.slNum);           // ハイライト
                        }
                        else
                        {
                            dict.Add(CtmToneCurveLogic.AreaAdjustType.Shadow, reviewWindow.AdjustParam_forCaptReset.srToneCurveEditorShadowMonochrome.slNum);      // 　シャドウ
                            dict.Add(CtmToneCurveLogic.AreaAdjustType.Dark, reviewWindow.AdjustParam_forCaptReset.srToneCurveEditorDarkMonochrome.slNum);             // ダーク
                            dict.Add(CtmToneCurveLogic.AreaAdjustType.Light, reviewWindow.AdjustParam_forCaptReset.srToneCurveEditorLightMonochrome.slNum);           // 　ライト
                            dict.Add(CtmToneCurveLogic.AreaAdjustType.HighLight, reviewWindow.AdjustParam_forCaptReset.srToneCurveEditorHighlightMonochrome.slNum);    // ハイライト
                        }
                        // Setting the slider values raises ValueChanged, which copies them to the
                        // curve's adjust values before the curve is reset with the same numbers.
                        mltSliderShadow.ctmMultiSlider.SliderValue = dict[CtmToneCurveLogic.AreaAdjustType.Shadow];
                        mltSliderDark.ctmMultiSlider.SliderValue = dict[CtmToneCurveLogic.AreaAdjustType.Dark];
                        mltSliderLight.ctmMultiSlider.SliderValue = dict[CtmToneCurveLogic.AreaAdjustType.Light];
                        mltSliderHighlight.ctmMultiSlider.SliderValue = dict[CtmToneCurveLogic.AreaAdjustType.HighLight];

                        // The curve is reset with the same four values, then the limit bar returns
                        // to its initial pointers.
                        ctmToneCurve.reset(dict);
                        ctmToneCurve.ctmLimitSlider.initSliderLimit();
                    }
                    else
                    {
                        this.zeroReset();
                    }
                    break;

                case EPaletteReset.E_PALETTE_RESET_0_RESET:     //　0リセット
                    this.zeroReset();
                    break;
            }

            // Both images are redrawn after any reset mode, and also when the mode is neither
            // listed case and nothing was reset.
            ctmToneCurve.drawLimitBarImage();
            ctmToneCurve.drawToneCurveImage();

        }

        /// <summary>
        /// リセット処理（0リセット）
        /// </summary>
        private void zeroReset()
        {
            // Sliders go to 0 first, then the curve is reset with 0 for all four areas and the
            // limit bar reinitialised.
            mltSliderShadow.ctmMultiSlider.SliderValue = 0;
            mltSliderDark.ctmMultiSlider.SliderValue = 0;
            mltSliderLight.ctmMultiSlider.SliderValue = 0;
            mltSliderHighlight.ctmMultiSlider.SliderValue = 0;

            ctmToneCurve.reset(
                new Dictionary<CtmToneCurveLogic.AreaAdjustType, int>(){
                    { CtmToneCurveLogic.AreaAdjustType.Shadow  , 0 },
                    { CtmToneCurveLogic.AreaAdjustType.Dark  , 0 },
                    { CtmToneCurveLogic.AreaAdjustType.Light , 0 },
                    { CtmToneCurveLogic.AreaAdjustType.HighLight , 0 }
                }
            );

            ctmToneCurve.ctmLimitSlider.initSliderLimit();
        }
        #endregion


        #region　mltSliderを5Pointスライダの操作と同期


        /// <summary>
        /// 　マルチスライダーを5ポイントスライダ上でドラッグするイベント
        /// </summary>
        /// <param name="nPos">マルチスライダーのIndex</param>
        /// <param name="nVal">マルチスライダーのスライダー値</param>
        private void ctmToneCurve_ToneCurveDragging(int nPos, int nVal)
        {
            // Maps curve positions 1 to 4 to the shadow, dark, light and highlight sliders; any
            // other position returns with no change.
            CtmMultiSlider multiSlider;

            switch (nPos)
            {
                //Shadow
                case 1:
                    multiSlider = this.mltSliderShadow.ctmMultiSlider;
                    break;
                //Dark
                case 2:
                    multiSlider = this.mltSliderDark.ctmMultiSlider;
                    break;
                //Light
                case 3:
                    multiSlider = this.mltSliderLight.ctmMultiSlider;
                    break;
                //HighLight
                case 4:
                    multiSlider = this.mltSliderHighlight.ctmMultiSlider;
                    break;
                //全部　
                default:
                    multiSlider = null;
                    return;
            }
            //引数nValは現在の差分値なので絶対値に変換
            nVal += multiSlider.SliderValue;
            if (nVal < multiSlider.SliderMin)
            {
                multiSlider.SliderValue = multiSlider.SliderMin;
            }
            else if (nVal > multiSlider.SliderMax)
            {
                multiSlider.SliderValue = multiSlider.SliderMax;
            }
            else
            {
                multiSlider.SliderValue = nVal;
            }
        }

        /// <summary>
        /// Returns 1 to 4 for the inner slider of the shadow, dark, light or highlight control, and
        /// 0 for any other sender.
        /// </summary>
        private int ToMultiSliderIndexFromCtmSliderObject(object sender)
        {
            if (sender == this.mltSliderShadow.ctmMultiSlider.ctmSlider)
            {
                return 1;
            }
            else if (sender == this.mltSliderDark.ctmMultiSlider.ctmSlider)
            {
                return 2;
            }
            else if (sender == this.mltSliderLight.ctmMultiSlider.ctmSlider)
            {
                return 3;
            }
            else if (sender == this.mltSliderHighlight.ctmMultiSlider.ctmSlider)
            {
                return 4;
            }

            return 0;
        }

        /// <summary>
        /// Index and flag of the slider being dragged; both are cleared on mouse up.
        /// </summary>
        private int iDraggingMultiSlider = 0;
        private bool bDraggingMultiSlider = false;

        /// <summary>
        /// The flag is true only when the sender is one of the four sliders; the curve marks that
        /// area and is redrawn.
        /// </summary>
        private void MultiSlider_MouseDown(object sender, EventArgs e)
        {
            this.iDraggingMultiSlider = this.ToMultiSliderIndexFromCtmSliderObject(sender);
            this.bDraggingMultiSlider = this.iDraggingMultiSlider > 0;
            this.ctmToneCurve.ActiveAdjust = this.iDraggingMultiSlider;
            this.ctmToneCurve.drawToneCurveImage();
        }

        /// <summary>
        /// Clears the drag state and the curve's mark, then redraws.
        /// </summary>
        private void MultiSlider_MouseUp(object sender, EventArgs e)
        {
            this.iDraggingMultiSlider = 0;
            this.bDraggingMultiSlider = false;
            this.ctmToneCurve.ActiveAdjust = 0;
            this.ctmToneCurve.drawToneCurveImage();
        }
        #endregion
    }

}
