/*
 * Binds seven multi-slider controls and a highlight-recovery checkbox to adjustment parameters:
 * the CapabilityData setter copies each slider's max, min and step, and the AdjustParam setter
 * loads values, enables each control whose field is present and enables the panel if anything is
 * usable. In neutral colour mode the Fill Light and Saturation sliders are zeroed and disabled,
 * and their previous values are kept in per-window arrays, to be put back on a later custom-mode
 * update. These arrays are indexed by m_iWindowIdx, so usWindowID must be set before the
 * per-window members do anything. The Sharpness and X3 Fill Light sliders share a two-stage
 * tooltip. The owner-drawn tp cancels every popup and instead opens a second ToolTip, showTp,
 * while the cursor is inside a precomputed rectangle. Mouse enter and leave handlers close showTp,
 * and HandleDestroyed disposes both tooltips.
 */
using System;
using System.Collections.Generic;
using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.ImageProcessingManager;

using System.Windows.Forms;
using System.Drawing;
using LanveNor.Main.MainProcess;
using LanveNor.Ui.Control;

using LanveNor.Ui.Utilities;
using LanveNor.Ui.AdustPalette;



namespace LanveNor.Ui.Forms
{
    using M = LanveNor.Common.EAdjustmentParameters;
    public partial class TotalAdjustPanel : TotalAdjustPanelBase
    {

        //コントロールのツールチップ用
        private System.Windows.Forms.ToolTip tp = null;

        //コントロールのツールチップ表示専用
        private System.Windows.Forms.ToolTip showTp = null;

        //ツールチップの表示エリア Rectangle
        private Rectangle tpDispAreaRectSharp;
        /// <summary>
        /// Built in the constructor in the slider's coordinate space, like the Sharpness rectangle
        /// above, and tested against cursor points from mltSliderX3FillLight.PointToClient.
        /// </summary>
        private Rectangle tpDispAreaRectFill;

        //ツールチップ表示文字列
        private StringTxtData txtDataSharp = null;
        /// <summary>
        /// Loaded in the constructor before InitToolTips runs; InitToolTips and tp_Popup read its
        /// Text, so it must be set by then.
        /// </summary>
        private StringTxtData txtDataFill = null;


        //ツールチップ表示時の対象コントロールチェック用 SmapleNess
        private bool isSharpNessToolTipDisp = false;

        //ツールチップ表示時の対象コントロールチェック用 X3 Fill Light
        private bool isX3FillLightToolTipDisp = false;

        /// <summary>
        /// Stays -1 until usWindowID is assigned; checkIdx rejects -1, so until then every
        /// per-window member does nothing or returns NON_MODE.
        /// </summary>
        private int m_iWindowIdx = -1;
        /// <summary>
        /// One slot per review window, sized in the constructor; int.MaxValue marks a slot that
        /// holds no stored value.
        /// </summary>
        private int[] nPrevFillLight;
        private int[] nPrevSaturation;

        /// <summary>
        /// Converts the one-based window ID to an array index: ID 1 selects slot 0, and ID 0 gives
        /// -1, which checkIdx rejects.
        /// </summary>
        public int usWindowID { set { m_iWindowIdx = value - 1; } }

        /// <summary>
        /// Checks only nPrevFillLight's length; this also covers nPrevSaturation because the
        /// constructor creates both with the same length.
        /// </summary>
        private bool checkIdx()
        {
            return (0 <= m_iWindowIdx && m_iWindowIdx < nPrevFillLight.Length);
        }

        /// <summary>
        /// Puts the slot back to the int.MaxValue marker, so the next neutral-mode update captures
        /// fresh slider values instead of keeping old ones.
        /// </summary>
        public void clearPrevValue()
        {
            if (checkIdx())
            {
                // Both arrays are reset together; AdjustParam reads only nPrevFillLight to decide
                // whether the pair is filled.
                nPrevFillLight[m_iWindowIdx] = int.MaxValue;
                nPrevSaturation[m_iWindowIdx] = int.MaxValue;
            }
        }

        /// <summary>
        /// A single field shared by all windows; checkIdx only controls whether it can be read or
        /// written.
        /// </summary>
        EmFilterMode m_eFilterMode = EmFilterMode.NON_MODE;
        public EmFilterMode eFilterMode
        {
            // Without a valid window index this reads as NON_MODE, so IsCustomMode returns false
            // and nothing is captured or restored.
            get { if (!checkIdx()) { return EmFilterMode.NON_MODE; } return m_eFilterMode; }
            set { if (checkIdx()) { m_eFilterMode = value; } }
        }

        /// <summary>
        /// Assigned eFilterMode at the end of each AdjustParam update, so IsCustomMode always
        /// compares against the mode of the previous update.
        /// </summary>
        EmFilterMode m_eLastFilterMode = EmFilterMode.NON_MODE;
        public EmFilterMode eLastFilterMode
        {
            get { if (!checkIdx()) { return EmFilterMode.NON_MODE; } return m_eLastFilterMode; }
            set { if (checkIdx()) { m_eLastFilterMode = value; } }
        }

        /// <summary>
        /// True only when the current mode is CUSTOM_MODE and the previous one was NON_MODE or
        /// CUSTOM_MODE. Example: last CUSTOM and current CUSTOM gives true; last some other mode
        /// and current CUSTOM gives false.
        /// </summary>
        private bool IsCustomMode()
        {
            // NON_MODE counts as custom here, so the first update after construction can still
            // capture or restore values.
            bool isLastCustom = (EmFilterMode.NON_MODE == eLastFilterMode || EmFilterMode.CUSTOM_MODE == eLastFilterMode);
            return (isLastCustom && EmFilterMode.CUSTOM_MODE == eFilterMode);
        }

        //一括調整設定ON
        public bool m_batchSetting = false;
        /// <summary>
        /// Write-only; it also sets the base class's setting, and it calls reFormat whatever value
        /// is assigned.
        /// </summary>
        public bool batchSetting
        {
            set
            {
                m_batchSetting = value;
                setting = value;
                this.reFormat();

            }
        }

        /// <summary>
        /// Removing btnSpuit from Controls when it is already absent does nothing, so repeated
        /// calls do no harm.
        /// </summary>
        public void reFormat()
        {
            //一括設定のときは、スポイドを無効にする
            this.Controls.Remove(btnSpuit);
        }



        /// <summary>
        /// Copies max, min and step from the capability data into each slider's ctmMultiSlider.
        /// Every exception is swallowed, so a throw partway through leaves the remaining sliders,
        /// the eyedropper and paletteViewChange unchanged.
        /// </summary>
        public override ClassDllCapabilityData CapabilityData
        {
            set
            {
                try
                {
                    //Exposure コントロールの初期化
                    mltSliderExposure.ctmMultiSlider.SliderMax = value.srExposureColorMax.slNum;
                    mltSliderExposure.ctmMultiSlider.SliderMin = value.srExposureColorMin.slNum;
                    mltSliderExposure.ctmMultiSlider.SliderStep = value.srExposureColorStep.slNum;


                    //Contrast コントロールの初期化
                    mltSliderContrast.ctmMultiSlider.SliderMax = value.srContrastColorMax.slNum;
                    mltSliderContrast.ctmMultiSlider.SliderMin = value.srContrastColorMin.slNum;

                    mltSliderContrast.ctmMultiSlider.SliderStep = value.srContrastColorStep.slNum;


                    //Shadow コントロールの初期化
                    mltSliderShadow.ctmMultiSlider.SliderMax = value.srShadowColorMax.slNum;
                    mltSliderShadow.ctmMultiSlider.SliderMin = value.srShadowColorMin.slNum;

                    mltSliderShadow.ctmMultiSlider.SliderStep = value.srShadowColorStep.slNum;


                    //Sharpness コントロールの初期化
                    mltSliderSharpness.ctmMultiSlider.SliderMax = value.srSharpnessColorMax.slNum;
                    mltSliderSharpness.ctmMultiSlider.SliderMin = value.srSharpnessColorMin.slNum;

                    mltSliderSharpness.ctmMultiSlider.SliderStep = value.srSharpnessColorStep.slNum;


                    //Highlight コントロールの初期化
                    mltSliderHighlight.ctmMultiSlider.SliderMax = value.srHighlightColorMax.slNum;
                    mltSliderHighlight.ctmMultiSlider.SliderMin = value.srHighlightColorMin.slNum;

                    mltSliderHighlight.ctmMultiSlider.SliderStep = value.srHighlightColorStep.slNum;

                    //Saturation コントロールの初期化
                    mltSliderSaturation.ctmMultiSlider.SliderMax = value.srSaturationColorMax.slNum;
                    mltSliderSaturation.ctmMultiSlider.SliderMin = value.srSaturationColorMin.slNum;

                    mltSliderSaturation.ctmMultiSlider.SliderStep = value.srSaturationColorStep.slNum;


                    //X3 Fill Light コントロールの初期化
                    mltSliderX3FillLight.ctmMultiSlider.SliderMax = value.srX3FillLightColorMax.slNum;
                    mltSliderX3FillLight.ctmMultiSlider.SliderMin = value.srX3FillLightColorMin.slNum;

                    mltSliderX3FillLight.ctmMultiSlider.SliderStep = value.srX3FillLightColorStep.slNum;



                    //スポイドの初期化
                    if (btnSpuit.IsIsSpecialUiEnableEx == false)
                    {
                        // btnSpuit.Enabled follows the capability only while IsIsSpecialUiEnableEx
                        // is false, but IsIsSpecialUiEnable is updated on every assignment.
                        btnSpuit.Enabled = value.IsSpecialUiColorExposure();
                    }
                    btnSpuit.IsIsSpecialUiEnable = value.IsSpecialUiColorExposure();


                    //パネルの表示状態を最新のものに更新
                    paletteViewChange();

                }
                catch (Exception ex)
                {
                    //ignore exception
                }

            }
        }

        /// <summary>
        /// Loads values and enabled states from the parameters, with special handling of Fill Light
        /// and Saturation in neutral colour mode, then updates the panel and records the filter
        /// mode. Any exception is swallowed, which can leave the controls partly updated.
        /// </summary>
        public override ClassAdjustmentParameters AdjustParam
        {
            set
            {
                try
                {
                    // Set true as soon as any control can be used, or when the neutral or restore
                    // paths run; it becomes the panel's Enabled state.
                    bool m_bEnabled = false;
                    // Field presence for Saturation and Fill Light is read first because the
                    // neutral-mode branch overrides both flags before they are used.
                    bool m_bSaturationEnabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srSaturationColor);
                    bool m_bX3FillLightEnabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srX3FillLightColor);

                    // Example for window slot 0: the slot is empty, the mode is custom, and the
                    // sliders show 30 and 10. Both values are stored and both sliders are set to
                    // 0. On a later neutral update the slot is no longer int.MaxValue, so 30 and
                    // 10 are kept and not overwritten with 0.
                    if (EColorMode.E_COLOR_MODE_NEUTRAL == value.eColorMode)
                    {
                        // Values are captured only into an empty slot and only in custom mode, so
                        // repeated neutral updates keep the first captured pair.
                        if (checkIdx() && (int.MaxValue == nPrevFillLight[m_iWindowIdx]) && IsCustomMode())
                        {
                            //直前までがX3以外のときは値を保存
                            nPrevFillLight[m_iWindowIdx] = mltSliderX3FillLight.ctmMultiSlider.SliderValue;
                            nPrevSaturation[m_iWindowIdx] = mltSliderSaturation.ctmMultiSlider.SliderValue;
                        }
                        //X3に変える時はFILL LIGHTとSATURATIONをOFFにする               
                        mltSliderX3FillLight.ctmMultiSlider.SliderValue = 0;
                        mltSliderSaturation.ctmMultiSlider.SliderValue = 0;
                        // Forcing both flags false makes the later Saturation and Fill Light
                        // blocks skip, leaving both sliders at 0 and disabled. m_bEnabled keeps
                        // the panel usable even if no other field is present.
                        m_bSaturationEnabled = false;
                        m_bX3FillLightEnabled = false;
                        m_bEnabled = true;

                    }
                    else if (checkIdx() && int.MaxValue != nPrevFillLight[m_iWindowIdx])
                    {
                        // Outside custom mode nothing is restored and the slot stays filled until
                        // a later custom-mode update or a call to clearPrevValue.
                        if (IsCustomMode())
                        {
                            //前の値に戻す
                            mltSliderX3FillLight.ctmMultiSlider.SliderValue = nPrevFillLight[m_iWindowIdx];
                            mltSliderSaturation.ctmMultiSlider.SliderValue = nPrevSaturation[m_iWindowIdx];
                            //値をクリアする
                            clearPrevValue();
                        }
                        // The panel is enabled whenever a stored pair exists, whether or not it
                        // was restored in this call.
                        m_bEnabled = true;
                    }
                    //各コントロールを使用可能にしてみる
                    mltSliderSaturation.Enabled = m_bSaturationEnabled;
                    mltSliderX3FillLight.Enabled = m_bX3FillLightEnabled;

                    // The assignment inside the condition sets Enabled from field presence and
                    // branches on the same result; an absent field leaves the slider disabled with
                    // its previous value.
                    if (mltSliderExposure.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, M.E_FID_srExposureColor))
                    {
                        mltSliderExposure.Den = value.srExposureColor.slDen;
                        mltSliderExposure.ctmMultiSlider.SliderValue = value.srExposureColor.slNum;
                        // Records which parameter field this slider edits, using the alias M.
                        mltSliderExposure.Id = M.E_FID_srExposureColor;
                        m_bEnabled = true;

                    }


                    if (mltSliderContrast.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, M.E_FID_srContrastColor))
                    {
                        mltSliderContrast.Den = value.srContrastColor.slDen;
                        mltSliderContrast.ctmMultiSlider.SliderValue = value.srContrastColor.slNum;
                        mltSliderContrast.Id = M.E_FID_srContrastColor;
                        m_bEnabled = true;
                    }

                    if (mltSliderShadow.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, M.E_FID_srShadowColor))
                    {
                        mltSliderShadow.Den = value.srShadowColor.slDen;
                        mltSliderShadow.ctmMultiSlider.SliderValue = value.srShadowColor.slNum;
                        mltSliderShadow.Id = M.E_FID_srShadowColor;
                        m_bEnabled = true;
                    }

                    // Uses the flag computed earlier rather than presence, so neutral mode skips
                    // this block. A value restored above is overwritten here whenever the field is
                    // present.
                    if (m_bSaturationEnabled)
                    {
                        mltSliderSaturation.Den = value.srSaturationColor.slDen;
                        mltSliderSaturation.ctmMultiSlider.SliderValue = value.srSaturationColor.slNum;
                        mltSliderSaturation.Id = M.E_FID_srSaturationColor;
                        m_bEnabled = true;
                    }

                    if (mltSliderSharpness.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, M.E_FID_srSharpnessColor))
                    {
                        mltSliderSharpness.Den = value.srSharpnessColor.slDen;
                        mltSliderSharpness.ctmMultiSlider.SliderValue = value.srSharpnessColor.slNum;
                        mltSliderSharpness.Id = M.E_FID_srSharpnessColor;
                        m_bEnabled = true;
                    }

                    if (mltSliderHighlight.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, M.E_FID_srHighlightColor))
                    {
                        mltSliderHighlight.Den = value.srHighlightColor.slDen;
                        mltSliderHighlight.ctmMultiSlider.SliderValue = value.srHighlightColor.slNum;
                        mltSliderHighlight.Id = M.E_FID_srHighlightColor;
                        m_bEnabled = true;
                    }
                    // Like Saturation, a restored Fill Light value is replaced by the incoming
                    // field value when that field is present.
                    if (m_bX3FillLightEnabled)
                    {
                        mltSliderX3FillLight.Den = value.srX3FillLightColor.slDen;
                        mltSliderX3FillLight.ctmMultiSlider.SliderValue = value.srX3FillLightColor.slNum;
                        mltSliderX3FillLight.Id = M.E_FID_srX3FillLightColor;
                        m_bEnabled = true;
                    }

                    //ハイライトリカバリーチェックボックス
                    if (!isChkHlp_Enable())
                    {
                        // When isChkHlp_Enable reports false, the checkbox is cleared and disabled
                        // whatever the parameters say, and it does not count toward m_bEnabled.
                        chkHlp.Enabled = false;
                        this.chkHlp.Checked = false;

                    }
                    else if (chkHlp.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, M.E_FID_bColorHPCorrectionSwitch))
                    {
                        // Reached only when the checkbox is allowed and the field is present;
                        // eCkbHlpId records the field that the checkbox edits.
                        this.chkHlp.Checked = value.bColorHPCorrectionSwitch;
                        this.eCkbHlpId = M.E_FID_bColorHPCorrectionSwitch;

                        m_bEnabled = true;

                    }

                    // The panel ends disabled only if no field is present, the mode is not neutral
                    // and no stored pair exists. After the redraw, eLastFilterMode takes the
                    // current mode for the next update.
                    this.Enabled = m_bEnabled;
                    //パネルの表示状態を最新のものに更新
                    paletteViewChange();

                    //再描画実行
                    this.Invalidate();

                    //lastの値更新
                    eLastFilterMode = eFilterMode;

                }
                catch (Exception ex)
                {
                    //ignore exception
                }

            }
        }

        /// <summary>
        /// InitializeComponent must run first, because the tooltip rectangles and event wiring
        /// below read the sliders' child controls.
        /// </summary>
        public TotalAdjustPanel()
        {
            //コンポーネント初期化
            InitializeComponent();

            // The window count is read once here, so per-window slots exist only for the windows
            // known at construction.
            MainProcess mp = MainProcess.getInstance();
            ReviewWindowInfoItem[] windows = mp.reviewWindowInfoManagement.reviewWindowInfoItemArray;
            nPrevFillLight = new int[windows.Length];
            nPrevSaturation = new int[windows.Length];
            // Every slot starts at the int.MaxValue marker, meaning no stored values.
            for (int i = 0; i < windows.Length; ++i)
            {
                nPrevFillLight[i] = int.MaxValue;
                nPrevSaturation[i] = int.MaxValue;
            }

            //ツールチップ コンストラクタ	
            //SampleNess　:　コントロール領域Rect取得
            Point pos = mltSliderSharpness.ctmMultiSlider.Location;
            // Width runs from ctmButtonL's left edge to ctmButtonR's right edge, and height is
            // ctmButtonR's height. Example: ctmButtonL at X=0 and ctmButtonR at X=196 with width
            // 20 gives a width of 216.
            Size sz = new Size(mltSliderSharpness.ctmMultiSlider.ctmButtonR.Location.X + mltSliderSharpness.ctmMultiSlider.ctmButtonR.Width - mltSliderSharpness.ctmMultiSlider.ctmButtonL.Location.X, mltSliderSharpness.ctmMultiSlider.ctmButtonR.Height);
            tpDispAreaRectSharp = new Rectangle(pos, sz);

            //SampleNess　:　ツールチップ表示文字列取得
            txtDataSharp = Utility.getStringTxt(StringTextEnums.STR_IDC_RADIOB_SHARPNESS.ToString());

            //X3 Fill Light　:　コントロール領域Rect取得
            pos = mltSliderX3FillLight.ctmMultiSlider.Location;
            // Same span calculation for the Fill Light slider, using its own buttons.
            sz = new Size(mltSliderX3FillLight.ctmMultiSlider.ctmButtonR.Location.X + mltSliderX3FillLight.ctmMultiSlider.ctmButtonR.Width - mltSliderX3FillLight.ctmMultiSlider.ctmButtonL.Location.X, mltSliderX3FillLight.ctmMultiSlider.ctmButtonR.Height);
            tpDispAreaRectFill = new Rectangle(pos, sz);

            //X3 Fill Light　:　ツールチップ表示文字列取得
            txtDataFill = Utility.getStringTxt(StringTextEnums.STR_IDC_RADIOB_FILLIGHT.ToString());

            //ツールチップ初期化
            this.InitToolTips();

            //マウスカーソル追跡ため
            mltSliderSharpness.MouseLeave += new EventHandler(ctl_SharpNessMouseLeave);
            mltSliderSharpness.MouseEnter += new EventHandler(ctl_SharpNessMouseEnter);

            // MouseEnter and MouseLeave are raised per control, so handlers are attached to the
            // slider, its direct children and the children of any CtmMultiSlider child. Controls
            // nested deeper are not hooked.
            for (int i = 0; i < mltSliderSharpness.Controls.Count; i++)
            {
                if (mltSliderSharpness.Controls[i] is CtmMultiSlider)
                {
                    for (int j = 0; j < mltSliderSharpness.Controls[i].Controls.Count; j++)
                    {
                        mltSliderSharpness.Controls[i].Controls[j].MouseLeave += new EventHandler(ctl_SharpNessMouseLeave);
                        mltSliderSharpness.Controls[i].Controls[j].MouseEnter += new EventHandler(ctl_SharpNessMouseEnter);
                    }
                }
                mltSliderSharpness.Controls[i].MouseLeave += new EventHandler(ctl_SharpNessMouseLeave);
                mltSliderSharpness.Controls[i].MouseEnter += new EventHandler(ctl_SharpNessMouseEnter);
            }

            //マウスカーソル追跡ため　X3
            mltSliderX3FillLight.MouseLeave += new EventHandler(ctl_X3FillLightMouseLeave);
            mltSliderX3FillLight.MouseEnter += new EventHandler(ctl_X3FillLightMouseEnter);

            for (int i = 0; i < mltSliderX3FillLight.Controls.Count; i++)
            {
                if (mltSliderX3FillLight.Controls[i] is CtmMultiSlider)
                {
                    for (int j = 0; j < mltSliderX3FillLight.Controls[i].Controls.Count; j++)
                    {
                        mltSliderX3FillLight.Controls[i].Controls[j].MouseLeave += new EventHandler(ctl_X3FillLightMouseLeave);
                        mltSliderX3FillLight.Controls[i].Controls[j].MouseEnter += new EventHandler(ctl_X3FillLightMouseEnter);
                    }
                }
                mltSliderX3FillLight.Controls[i].MouseLeave += new EventHandler(ctl_X3FillLightMouseLeave);
                mltSliderX3FillLight.Controls[i].MouseEnter += new EventHandler(ctl_X3FillLightMouseEnter);

            }

            //Windowが閉じられた時に、呼び出される
            this.HandleDestroyed += new EventHandler(TotalAdjustPanel_HandleDestroyed);
        }

        #region ToolTip メンバ

        /// <summary>
        /// ツールチップ初期化
        /// </summary>
        public void InitToolTips()
        {

            // ネイティブ版では、スライダーにはなかったツールチップ
            if (tp != null)
            {
                // Calling InitToolTips again replaces tp, so the previous instance is deactivated
                // and disposed first.
                tp.Active = false;
                tp.Dispose();
                tp = null;
            }

            tp = new ToolTip();
            // Delays are in milliseconds: 1 s before the first popup and before a reshow, and 10 s
            // before it hides.
            tp.InitialDelay = 1000;
            tp.ReshowDelay = 1000;
            tp.AutoPopDelay = 10000;
            tp.ShowAlways = false;

            // tp never draws anything itself, because tp_Popup cancels every popup; its popup
            // event only acts as the timed trigger for showTp.
            tp.OwnerDraw = true;      // オーナードローモードにする (ユーザーが描写をおこないます)
            tp.Popup += new PopupEventHandler(tp_Popup);          //Popupイベントハンドラ追加

            //SampleNess
            tp.SetToolTip(mltSliderSharpness, txtDataSharp.Text);
            // The same text is set on the same control tree that the constructor hooked, so
            // hovering any of these controls can raise tp's Popup.
            for (int i = 0; i < mltSliderSharpness.Controls.Count; i++)
            {
                if (mltSliderSharpness.Controls[i] is CtmMultiSlider)
                {
                    for (int j = 0; j < mltSliderSharpness.Controls[i].Controls.Count; j++)
                    {
                        tp.SetToolTip(mltSliderSharpness.Controls[i].Controls[j], txtDataSharp.Text);
                    }
                }
                tp.SetToolTip(mltSliderSharpness.Controls[i], txtDataSharp.Text);
            }


            //X3 Fill Light
            tp.SetToolTip(mltSliderX3FillLight, txtDataFill.Text);
            for (int i = 0; i < mltSliderX3FillLight.Controls.Count; i++)
            {
                if (mltSliderX3FillLight.Controls[i] is CtmMultiSlider)
                {
                    for (int j = 0; j < mltSliderX3FillLight.Controls[i].Controls.Count; j++)
                    {
                        tp.SetToolTip(mltSliderX3FillLight.Controls[i].Controls[j], txtDataFill.Text);
                    }
                }
                tp.SetToolTip(mltSliderX3FillLight.Controls[i], txtDataFill.Text);
            }

            //ツールチップ表示中の場合に、対象クラスの判定するためのもの
            isSharpNessToolTipDisp = false;
            // Both flags are cleared because any showTp from before is no longer tracked against
            // the new tp.
            isX3FillLightToolTipDisp = false;
        }

        /// <summary>
        /// 「コントロールにマウスカーソルを置いて一定時間経過後」後、マウスカーソルが移動した時
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        void tp_Popup(object sender, PopupEventArgs e)
        {
            // Cancelling always keeps tp's own window from appearing; only showTp, created below,
            // is displayed.
            e.Cancel = true;

            // Screen coordinates are converted into each slider's client space so they can be
            // compared with the rectangles built in the constructor.
            Point cursor_ptn = Cursor.Position;                             //マウスの位置を画面座標から取得

            Point ptnSharp = mltSliderSharpness.PointToClient(cursor_ptn);  // マウスの位置をControl内座標に変換
            Point ptnFill = mltSliderX3FillLight.PointToClient(cursor_ptn);

            // ツールチップ表示エリアの場合に、第二のToolTipで文字を表示する
            if (tpDispAreaRectSharp.Contains(new Point(ptnSharp.X, ptnSharp.Y)) && showTp == null)
            {
                // Created only when no showTp exists, so at most one is open at a time. It appears
                // 20 px below the cursor for 10 s.
                showTp = new ToolTip();
                Point my = ptnSharp;
                showTp.Show(txtDataSharp.Text, mltSliderSharpness, my.X, my.Y + 20, 10000);

                //各クラスのフラグ
                isSharpNessToolTipDisp = true;
                isX3FillLightToolTipDisp = false;
            }
            // Checked after Sharpness; if the Sharpness branch just created showTp, this branch
            // cannot also run in the same call.
            if (tpDispAreaRectFill.Contains(new Point(ptnFill.X, ptnFill.Y)) && showTp == null)
            {
                showTp = new ToolTip();
                Point my = ptnFill;
                showTp.Show(txtDataFill.Text, mltSliderX3FillLight, my.X, my.Y + 20, 10000);

                //各クラスのフラグ
                isSharpNessToolTipDisp = false;
                isX3FillLightToolTipDisp = true;
            }

        }


        //コントロールからカーソルがはずれた時の処理
        void ctl_SharpNessMouseLeave(object sender, System.EventArgs e)
        {
            //カーソース位置が、表示エリア外かの判定
            Point cursor_ptn = Cursor.Position;
            // MouseLeave also fires when the cursor moves between the slider's child controls, so
            // showTp is closed only once the cursor is outside the rectangle.
            Point ptnSharp = mltSliderSharpness.PointToClient(cursor_ptn);  // マウスの位置をControl内座標に変換
            // ツールチップ表示エリア外の場合に、第二のToolTipを非表示にする
            if (!tpDispAreaRectSharp.Contains(new Point(ptnSharp.X, ptnSharp.Y)))
            {
                //第二のToolTip非表示化
                if (showTp != null)
                {
                    System.Windows.Forms.Control myC = (System.Windows.Forms.Control)sender;
                    showTp.Hide(myC);
                    showTp.Active = false;
                    showTp.Dispose();
                }
                // Clearing showTp lets tp_Popup create a new one on the next hover.
                showTp = null;
                isSharpNessToolTipDisp = false;
            }

            //既存のツールチップをリセット（再度ツールチップを表示するため）
            tp.Active = false;
            // Turning tp off and on again resets its state, so it can raise Popup again for the
            // same controls.
            tp.Active = true;
        }

        //コントロールからカーソルがはずれた時の処理
        //X3
        void ctl_X3FillLightMouseLeave(object sender, System.EventArgs e)
        {
            //カーソース位置が、表示エリア外かの判定
            Point cursor_ptn = Cursor.Position;
            // Same check as for Sharpness, using the Fill Light rectangle and flag.
            Point ptnFill = mltSliderX3FillLight.PointToClient(cursor_ptn);  // マウスの位置をControl内座標に変換

            // ツールチップ表示エリア外の場合に、第二のToolTipを非表示にする
            if (!tpDispAreaRectFill.Contains(new Point(ptnFill.X, ptnFill.Y)))
            {
                //第二のToolTip非表示化
                if (showTp != null)
                {
                    System.Windows.Forms.Control myC = (System.Windows.Forms.Control)sender;
                    showTp.Hide(myC);
                    showTp.Active = false;
                    showTp.Dispose();
                }
                showTp = null;
                isX3FillLightToolTipDisp = false;
            }

            //既存のツールチップをリセット（再度ツールチップを表示するため）
            tp.Active = false;
            tp.Active = true;
        }


        //コントロールの上にカーソルがきた時に表示する
        void ctl_SharpNessMouseEnter(object sender, EventArgs e)
        {
            //isSharpNessToolTipDispがfalseのとき
            //isX3FillLightToolTipDispがtrueのときにtrueにすると、チラチラする
            //ツールチップ表示状態リセット
            if (isX3FillLightToolTipDisp)               //ツールチップ表示中の対象をチェック
            {
                // Entering Sharpness closes showTp only when it belongs to Fill Light; a Sharpness
                // tooltip already open is left as it is.
                if (showTp != null)
                {
                    System.Windows.Forms.Control myC = (System.Windows.Forms.Control)sender;
                    showTp.Hide(myC);
                    showTp.Active = false;
                    showTp.Dispose();
                }
                showTp = null;
                isX3FillLightToolTipDisp = false;
            }

        }

        void ctl_X3FillLightMouseEnter(object sender, EventArgs e)
        {
            //isX3FillLightToolTipDispがfalseのとき
            //isSharpNessToolTipDispがtrueのときにtrueにすると、チラチラする
            //ツールチップ表示状態リセット
            if (isSharpNessToolTipDisp)           //ツールチップ表示中の対象をチェック
            {
                // Mirror of the Sharpness case: only a showTp that belongs to Sharpness is closed
                // here.
                if (showTp != null)
                {
                    System.Windows.Forms.Control myC = (System.Windows.Forms.Control)sender;
                    showTp.Hide(myC);
                    showTp.Active = false;
                    showTp.Dispose();
                }
                showTp = null;
                isSharpNessToolTipDisp = false;
            }

        }


        /// <summary>
        /// Windowが閉じられた時にToolTipのリソースを開放する
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントデータ</param>
        void TotalAdjustPanel_HandleDestroyed(object sender, System.EventArgs e)
        {
            // Both tooltips are disposed and set to null when the handle is destroyed;
            // InitToolTips would have to run again to recreate tp.
            if (showTp != null)
            {
                showTp.Dispose();
                showTp = null;
            }
            if (tp != null)
            {
                tp.Dispose();
                tp = null;
            }
        }



        #endregion ToolTip メンバ



    }
}
