/*
 * Drives the vignetting correction panel without touching its controls directly: the view assigns
 * the public delegate fields, then feeds capability data and adjustment parameters through two
 * write-only properties. Capability data fills four SliderDataManage entries, one for each slider
 * type (radius, amount) and process mode (color, monochrome), and records whether lens-profile
 * correction is offered in each mode. Adjustment parameters then choose the process mode, set up
 * the lens-profile check box and both sliders from the matching entries, and enable the panel when
 * a slider or the lens-profile option is available. Capability data has to arrive before
 * adjustment parameters: until then every range is 0/0/0 and both sliders are disabled. Toggling
 * the check box sends the new state under the field ID picked by the last adjustment update.
 */
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using System;
using System.Collections.Generic;

namespace LanveNor.PaletteDialog.Logic
{
    #region VignettingCorrectionPanelLogic
    /// <summary>
    /// ビネッティング補正パネルロジック
    /// </summary>
    public partial class VignettingCorrectionPanelLogic : IDisposable
    {
        #region スライダータイプ
        /// <summary>
        /// Outer key of sliderDatas; together with an EProcessMode it selects one of the four
        /// SliderDataManage entries built in the constructor.
        /// </summary>
        private enum SliderType
        {
            /// <summary>
            /// スライダータイプ：半径
            /// </summary>
            RADIUS,
            /// <summary>
            /// スライダータイプ：量
            /// </summary>
            AMOUNT
        };
        #endregion

        #region プロパティ
        // --------------------------------------------------
        // Actionフィールド
        // --------------------------------------------------
        /// <summary>
        /// パネルの状態を設定する
        /// </summary>
        public Action<bool> setEnablePanel;
        /// <summary>
        /// 量スライダー　有効/無効を設定する
        /// </summary>
        public Action<bool> setEnableAmountSlider;
        /// <summary>
        /// 半径スライダー　有効/無効を設定する
        /// </summary>
        public Action<bool> setEnableRadiusSlider;
        /// <summary>
        /// レンズプロファイルチェック　有効/無効を設定する
        /// </summary>
        public Action<bool> setEnableLensProfileCheck;
        /// <summary>
        /// レンズプロファイルチェック　チェック状態を設定する
        /// </summary>
        public Action<bool> setCheckLensProfileCheck;
        /// <summary>
        /// 量スライダー　最大値、最小値、ステップ値を設定する
        /// </summary>
        public Action<int, int, int> setAmountSliderCapability;
        /// <summary>
        /// 半径スライダー　最大値、最小値、ステップ値を設定する
        /// </summary>
        public Action<int, int, int> setRadiusSliderCapability;
        /// <summary>
        /// 量スライダー　調整値を設定する
        /// </summary>
        public Action<ClassAdjustmentParameters.SRATIONAL> setAmountSliderAdjustparam;
        /// <summary>
        /// 半径スライダー　調整値を設定する
        /// </summary>
        public Action<ClassAdjustmentParameters.SRATIONAL> setRadiusSliderAdjustparam;
        /// <summary>
        /// 半径スライダー　設定値の設定（操作ログ用）
        /// </summary>
        public Action<EAdjustmentParameters> setRadiusSliderId;
        /// <summary>
        /// 量スライダー　設定値の設定（操作ログ用）
        /// </summary>
        public Action<EAdjustmentParameters> setAmountSliderId;
        /// <summary>
        /// レンズプロファイルチェックの状態を取得する
        /// </summary>
        public Func<bool> getCheckLensProfileCheck;
        /// <summary>
        /// 再描画する
        /// </summary>
        public Action invalidate;
        /// <summary>
        /// パレットを更新する
        /// </summary>
        public Action paletteUpdate;
        /// <summary>
        /// パラメータを更新する
        /// </summary>
        /// <remarks>画像データも更新されます</remarks>.
        public Action<EAdjustmentParameters, AdjustChangeParam> sendAdjustParamChangeMessage;
        /// <summary>
        /// レンズプロファイルチェック（外部参照)
        /// </summary>
        public Func<EProcessMode, bool> getVignettingProfileSwitchExt;

        /// <summary>
        /// スライダーに表示する情報管理用ディレクトリ
        /// </summary>
        private Dictionary<SliderType, Dictionary<EProcessMode, SliderDataManage>> sliderDatas;

        // --------------------------------------------------
        // lensプロファイルチェック
        // --------------------------------------------------
        /// <summary>
        /// レンズプロファイルチェック
        /// </summary>
        /// <remarks>解析画像とプログラム画像が異なる場合に内部で利用</remarks>.
        private bool lensProfileCheckExt { get { return (getVignettingProfileSwitchExt != null) && getVignettingProfileSwitchExt(ProcessMode); } }
        #endregion

        #region フィールド
        // --------------------------------------------------
        // 処理モード
        // --------------------------------------------------
        /// <summary>
        /// 処理モード(解析画像に対してのみ有効)
        /// </summary>
        private EProcessMode processModeAdjust = EProcessMode.E_PROCESS_MODE_COLOR;
        /// <summary>
        /// 画像処理モード
        /// </summary>
        /// <remarks>解析画像とプログラム画像が異なる場合、プログラム画像を優先</remarks>.
        private EProcessMode ProcessMode
        {
            // Resolves the mode used to index sliderDatas and to pick the lens-profile fields; the
            // mode stored from the parameters counts only when ProcessModeLogic is Both.
            get
            {
                if (ProcessModeLogic == EPaletteProcessMode.E_PROCESS_MODE_Both)
                {
                    return processModeAdjust;
                }
                else
                {
                    // Any ProcessModeLogic other than Both or COLOR maps to monochrome. For
                    // example, with ProcessModeLogic set to COLOR and parameters reporting
                    // monochrome, the getter still returns color, so the color slider entries and
                    // the color lens-profile field are used.
                    return (ProcessModeLogic == EPaletteProcessMode.E_PROCESS_MODE_COLOR) ? EProcessMode.E_PROCESS_MODE_COLOR : EProcessMode.E_PROCESS_MODE_MONO;
                }
            }
            // The setter always stores the value, even when the getter will ignore it, so
            // switching ProcessModeLogic back to Both returns the last mode received.
            set { processModeAdjust = value; }
        }

        /// <summary>
        /// プログラムで使う画像処理のモード
        /// </summary>
        public EPaletteProcessMode ProcessModeLogic = EPaletteProcessMode.E_PROCESS_MODE_Both;
        /// <summary>
        /// Dllレンズプロファイルチェック有効/無効(モノクロ）
        /// </summary>
        private bool lensProfileCapabilityMono = false;
        /// <summary>
        /// Dllレンズプロファイルチェック有効/無効（カラー）
        /// </summary>
        private bool lensProfileCapabilityColor = false;
        /// <summary>
        /// レンズプロファイルチェックのパラメータID
        /// </summary>
        private EAdjustmentParameters lensProfileFieldId = EAdjustmentParameters.E_FID_bVignettingProfileSwitchColor;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VignettingCorrectionPanelLogic()
        {
            // Builds all four entries up front; every later lookup indexes both keys directly, so
            // a combination missing here would throw KeyNotFoundException. Each entry is bound to
            // its parameter ID and to the private extractors below, which read the matching color
            // or monochrome field.
            sliderDatas = new Dictionary<SliderType, Dictionary<EProcessMode, SliderDataManage>>
            {
                {SliderType.RADIUS,new Dictionary<EProcessMode,SliderDataManage>
                {
                    {EProcessMode.E_PROCESS_MODE_COLOR,new SliderDataManage(EAdjustmentParameters.E_FID_srVignettingManualRadiusColor)
                        { getAdjustment=getRadiusColorAdjustment,
                          getCapabilityMaxValue=getRadiusColorMaxValue,
                          getCapabilityMinValue=getRadiusColorMinValue,
                          getCapabilityStepValue=getRadiusColorStepValue }
                    },
                    {EProcessMode.E_PROCESS_MODE_MONO,new SliderDataManage(EAdjustmentParameters.E_FID_srVignettingManualRadiusMonochrome)
                        { getAdjustment=getRadiusMonochromeAdjustment,
                          getCapabilityMaxValue=getRadiusMonochromeMaxValue,
                          getCapabilityMinValue=getRadiusMonochromeMinValue,
                          getCapabilityStepValue=getRadiusMonochromeStepValue }
                    }
                }},
                {SliderType.AMOUNT,new Dictionary<EProcessMode,SliderDataManage>
                {
                    {EProcessMode.E_PROCESS_MODE_COLOR,new SliderDataManage(EAdjustmentParameters.E_FID_srVignettingManualAmountColor)
                        { getAdjustment=getAmountColorAdjustment,
                          getCapabilityMaxValue=getAmountColorMaxValue,
                          getCapabilityMinValue=getAmountColorMinValue,
                          getCapabilityStepValue=getAmountColorStepValue }
                    },
                    {EProcessMode.E_PROCESS_MODE_MONO,new SliderDataManage(EAdjustmentParameters.E_FID_srVignettingManualAmountMonochrome)
                        { getAdjustment=getAmountMonochromeAdjustment,
                          getCapabilityMaxValue=getAmountMonochromeMaxValue,
                          getCapabilityMinValue=getAmountMonochromeMinValue,
                          getCapabilityStepValue=getAmountMonochromeStepValue}
                    }
                }}
            };
        }
        #endregion

        #region デストラクタ
        /// <summary>
        /// デストラクタ
        /// </summary>
        public void Dispose()
        {
            // Detaches each extractor assigned in the constructor. Each field held exactly that
            // one delegate, so removal leaves it null, and a later CapabilityData or AdjustParam
            // set that reaches an extractor throws and is only logged by its catch.
            sliderDatas[SliderType.RADIUS][EProcessMode.E_PROCESS_MODE_COLOR].getAdjustment -= getRadiusColorAdjustment;
            sliderDatas[SliderType.RADIUS][EProcessMode.E_PROCESS_MODE_COLOR].getCapabilityMaxValue -= getRadiusColorMaxValue;
            sliderDatas[SliderType.RADIUS][EProcessMode.E_PROCESS_MODE_COLOR].getCapabilityMinValue -= getRadiusColorMinValue;
            sliderDatas[SliderType.RADIUS][EProcessMode.E_PROCESS_MODE_COLOR].getCapabilityStepValue -= getRadiusColorStepValue;

            // Monochrome radius entry, removed the same way as the color one.
            sliderDatas[SliderType.RADIUS][EProcessMode.E_PROCESS_MODE_MONO].getAdjustment -= getRadiusMonochromeAdjustment;
            sliderDatas[SliderType.RADIUS][EProcessMode.E_PROCESS_MODE_MONO].getCapabilityMaxValue -= getRadiusMonochromeMaxValue;
            sliderDatas[SliderType.RADIUS][EProcessMode.E_PROCESS_MODE_MONO].getCapabilityMinValue -= getRadiusMonochromeMinValue;
            sliderDatas[SliderType.RADIUS][EProcessMode.E_PROCESS_MODE_MONO].getCapabilityStepValue -= getRadiusMonochromeStepValue;

            // Amount entries follow the same pattern for color and then monochrome.
            sliderDatas[SliderType.AMOUNT][EProcessMode.E_PROCESS_MODE_COLOR].getAdjustment -= getAmountColorAdjustment;
            sliderDatas[SliderType.AMOUNT][EProcessMode.E_PROCESS_MODE_COLOR].getCapabilityMaxValue -= getAmountColorMaxValue;
            sliderDatas[SliderType.AMOUNT][EProcessMode.E_PROCESS_MODE_COLOR].getCapabilityMinValue -= getAmountColorMinValue;
            sliderDatas[SliderType.AMOUNT][EProcessMode.E_PROCESS_MODE_COLOR].getCapabilityStepValue -= getAmountColorStepValue;

            sliderDatas[SliderType.AMOUNT][EProcessMode.E_PROCESS_MODE_MONO].getAdjustment -= getAmountMonochromeAdjustment;
            sliderDatas[SliderType.AMOUNT][EProcessMode.E_PROCESS_MODE_MONO].getCapabilityMaxValue -= getAmountMonochromeMaxValue;
            sliderDatas[SliderType.AMOUNT][EProcessMode.E_PROCESS_MODE_MONO].getCapabilityMinValue -= getAmountMonochromeMinValue;
            sliderDatas[SliderType.AMOUNT][EProcessMode.E_PROCESS_MODE_MONO].getCapabilityStepValue -= getAmountMonochromeStepValue;

        }
        #endregion

        #region Private メソッド

        #region 半径(カラー)
        /// <summary>
        /// 半径（カラー）の調整値を取得する
        /// </summary>
        /// <param name="parameters">調整値</param>
        /// <returns>調整値</returns>
        private ClassAdjustmentParameters.SRATIONAL getRadiusColorAdjustment(ClassAdjustmentParameters parameters)
        {
            // Used when the radius slider is in color mode; returns the rational as stored, with
            // no check against the capability range.
            return parameters.srVignettingManualRadiusColor;
        }
        /// <summary>
        /// 半径（カラー）の最大値を取得する
        /// </summary>
        /// <param name="capabilityData">Dll Capability情報</param>
        /// <returns>半径（カラー）の最大値</returns>
        private int getRadiusColorMaxValue(ClassDllCapabilityData capabilityData)
        {
            // Capability limits are rationals, but only the slNum member is taken, so the slider
            // range is always integral.
            return capabilityData.srVignettingManualRadiusColorMax.slNum;
        }
        /// <summary>
        /// 半径（カラー）の最小値を取得する
        /// </summary>
        /// <param name="capabilityData">Dll Capability情報</param>
        /// <returns>半径（カラー）の最小値</returns>
        private int getRadiusColorMinValue(ClassDllCapabilityData capabilityData)
        {
            return capabilityData.srVignettingManualRadiusColorMin.slNum;
        }
        /// <summary>
        /// 半径（カラー）のステップ値を取得する
        /// </summary>
        /// <param name="capabilityData">Dll Capability情報</param>
        /// <returns>半径（カラー）のステップ値</returns>
        private int getRadiusColorStepValue(ClassDllCapabilityData capabilityData)
        {
            // Becomes the third argument of setRadiusSliderCapability when color is the active
            // mode.
            return capabilityData.srVignettingManualRadiusColorStep.slNum;
        }
        #endregion

        #region 量（カラー）
        /// <summary>
        /// 量（カラー）の調整値を取得する
        /// </summary>
        /// <param name="parameters">調整値</param>
        /// <returns>調整値</returns>
        private ClassAdjustmentParameters.SRATIONAL getAmountColorAdjustment(ClassAdjustmentParameters parameters)
        {
            // Read only when the parameters mark the color amount field as present.
            return parameters.srVignettingManualAmountColor;
        }
        /// <summary>
        /// 量（カラー）の最大値を取得する
        /// </summary>
        /// <param name="capabilityData">Dll Capability情報</param>
        /// <returns>量（カラー）の最大値</returns>
        private int getAmountColorMaxValue(ClassDllCapabilityData capabilityData)
        {
            // As with radius, only the slNum member of the capability limit is used.
            return capabilityData.srVignettingManualAmountColorMax.slNum;
        }
        /// <summary>
        /// 量（カラー）の最小値を取得する
        /// </summary>
        /// <param name="capabilityData">Dll Capability情報</param>
        /// <returns>量（カラー）の最小値</returns>
        private int getAmountColorMinValue(ClassDllCapabilityData capabilityData)
        {
            return capabilityData.srVignettingManualAmountColorMin.slNum;
        }
        /// <summary>
        /// 量（カラー）のステップ値を取得する
        /// </summary>
        /// <param name="capabilityData">Dll Capability情報</param>
        /// <returns>量（カラー）のステップ値</returns>
        private int getAmountColorStepValue(ClassDllCapabilityData capabilityData)
        {
            return capabilityData.srVignettingManualAmountColorStep.slNum;
        }
        #endregion

        #region 半径（モノクロ）
        /// <summary>
        /// 半径（モノクロ）の調整値を取得する
        /// </summary>
        /// <param name="parameters">調整値</param>
        /// <returns>調整値</returns>
        private ClassAdjustmentParameters.SRATIONAL getRadiusMonochromeAdjustment(ClassAdjustmentParameters parameters)
        {
            // Used instead of the color extractor whenever ProcessMode resolves to monochrome.
            return parameters.srVignettingManualRadiusMonochrome;
        }
        /// <summary>
        /// 半径（モノクロ）の最大値を取得する
        /// </summary>
        /// <param name="capabilityData">Dll Capability情報</param>
        /// <returns>半径（モノクロ）の最大値</returns>
        private int getRadiusMonochromeMaxValue(ClassDllCapabilityData capabilityData)
        {
            // A nonzero value here, or in the matching min or step, is enough to enable the
            // monochrome radius slider.
            return capabilityData.srVignettingManualRadiusMonochromeMax.slNum;
        }
        /// <summary>
        /// 半径（モノクロ）の最小値を取得する
        /// </summary>
        /// <param name="capabilityData">Dll Capability情報</param>
        /// <returns>半径（モノクロ）の最小値</returns>
        private int getRadiusMonochromeMinValue(ClassDllCapabilityData capabilityData)
        {
            return capabilityData.srVignettingManualRadiusMonochromeMin.slNum;
        }
        /// <summary>
        /// 半径（モノクロ）のステップ値を取得する
        /// </summary>
        /// <param name="capabilityData">Dll Capability情報</param>
        /// <returns>半径（モノクロ）のステップ値</returns>
        private int getRadiusMonochromeStepValue(ClassDllCapabilityData capabilityData)
        {
            return capabilityData.srVignettingManualRadiusMonochromeStep.slNum;
        }
        #endregion

        #region 量（モノクロ）
        /// <summary>
        /// 量（モノクロ）の調整値を取得する
        /// </summary>
        /// <param name="parameters">調整値</param>
        /// <returns>調整値</returns>
        private ClassAdjustmentParameters.SRATIONAL getAmountMonochromeAdjustment(ClassAdjustmentParameters parameters)
        {
            // Read only when the parameters mark the monochrome amount field as present.
            return parameters.srVignettingManualAmountMonochrome;
        }
        /// <summary>
        /// 量（モノクロ）の最大値を取得する
        /// </summary>
        /// <param name="capabilityData">Dll Capability情報</param>
        /// <returns>量（モノクロ）の最大値</returns>
        private int getAmountMonochromeMaxValue(ClassDllCapabilityData capabilityData)
        {
            // Only slNum is used; a limit of 0 counts toward treating the slider as unavailable.
            return capabilityData.srVignettingManualAmountMonochromeMax.slNum;
        }
        /// <summary>
        /// 量（モノクロ）の最小値を取得する
        /// </summary>
        /// <param name="capabilityData">Dll Capability情報</param>
        /// <returns>量（モノクロ）の最小値</returns>
        private int getAmountMonochromeMinValue(ClassDllCapabilityData capabilityData)
        {
            return capabilityData.srVignettingManualAmountMonochromeMin.slNum;
        }
        /// <summary>
        /// 量（モノクロ）のステップ値を取得する
        /// </summary>
        /// <param name="capabilityData">Dll Capability情報</param>
        /// <returns>量（モノクロ）のステップ値</returns>
        private int getAmountMonochromeStepValue(ClassDllCapabilityData capabilityData)
        {
            return capabilityData.srVignettingManualAmountMonochromeStep.slNum;
        }
        #endregion

        #endregion
    }
    #endregion

    #region Public
    public partial class VignettingCorrectionPanelLogic
    {
        #region CapabilityData
        /// <summary>
        /// Capability情報を設定する
        /// </summary>
        public ClassDllCapabilityData CapabilityData
        {
            // Until this runs, every entry's range is 0/0/0 and setSliderSetting disables both
            // sliders, so this must come before AdjustParam.
            set
            {
                try
                {
                    // These flags decide whether the lens-profile check box is enabled and, when
                    // neither slider has a range, whether the panel as a whole is enabled.
                    lensProfileCapabilityMono = value.bVignettingProfileSwitchMonochrome;
                    lensProfileCapabilityColor = value.bVignettingProfileSwitchColor;

                    // Ranges for both modes are loaded here, so a later mode change in AdjustParam
                    // needs no new capability data.
                    sliderDatas[SliderType.RADIUS][EProcessMode.E_PROCESS_MODE_COLOR].setCapability(value);
                    sliderDatas[SliderType.RADIUS][EProcessMode.E_PROCESS_MODE_MONO].setCapability(value);
                    sliderDatas[SliderType.AMOUNT][EProcessMode.E_PROCESS_MODE_COLOR].setCapability(value);
                    sliderDatas[SliderType.AMOUNT][EProcessMode.E_PROCESS_MODE_MONO].setCapability(value);
                    // If paletteUpdate is unassigned, this throws after the flags and ranges above
                    // have already been stored.
                    paletteUpdate();
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and swallowed, so the caller is not told that the
                    // update stopped partway.
                    LanveNorUtility.Log(ex.ToString(), false);
                }
            }
        }
        #endregion

        #region AdjustParam
        /// <summary>
        /// Write-only entry point for new adjustment parameters; the steps below run in this order
        /// because each one reads ProcessMode as set by the first.
        /// </summary>
        public ClassAdjustmentParameters AdjustParam
        {
            set
            {
                try
                {
                    // Set first because updateLensProfileCheckBox, the slider lookups and
                    // EnablePanel all read ProcessMode.
                    ProcessMode = value.eProcessMode;
                    // Also records lensProfileFieldId, which CkbLensProfile_CheckedChanged uses on
                    // the next toggle.
                    updateLensProfileCheckBox(value);
                    // Amount is set up before radius; each call enables or disables its slider
                    // from the stored range and sends a value only if the field is present.
                    sliderDatas[SliderType.AMOUNT][ProcessMode].setSliderSetting(setAmountSliderCapability, setEnableAmountSlider, setAmountSliderId, setAmountSliderAdjustparam, value);
                    sliderDatas[SliderType.RADIUS][ProcessMode].setSliderSetting(setRadiusSliderCapability, setEnableRadiusSlider, setRadiusSliderId, setRadiusSliderAdjustparam, value);
                    // Evaluated after the sliders so that the panel state reflects the ranges just
                    // applied.
                    setEnablePanel(EnablePanel());
                    paletteUpdate();
                    // Redraws after every adjustment update, including one that leaves both
                    // sliders disabled.
                    invalidate();
                }
                catch (Exception ex)
                {
                    LanveNorUtility.Log(ex.ToString(), false);
                }
            }
        }
        /// <summary>
        /// パネルの状態を返す
        /// </summary>
        /// <returns>パネルの状態</returns>
        private bool EnablePanel()
        {
            // Either slider having a nonzero range enables the panel. Otherwise the result depends
            // only on whether lens-profile correction is offered in the current mode. For example,
            // color mode with both ranges at 0/0/0 and lensProfileCapabilityColor true gives true.
            if ((sliderDatas[SliderType.RADIUS][ProcessMode].getSliderEnable()) || (sliderDatas[SliderType.AMOUNT][ProcessMode].getSliderEnable()))
            {
                return true;
            }
            if (ProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
            {
                return lensProfileCapabilityColor;
            }
            // Every mode other than color falls through to the monochrome flag.
            return lensProfileCapabilityMono;
        }
        #endregion
        /// <summary>
        /// レンズプロファイルチェックボックスの状態を更新する
        /// </summary>
        /// <param name="adjustmentParameters">At-180用パラメータ</param>
        private void updateLensProfileCheckBox(ClassAdjustmentParameters adjustmentParameters)
        {
            // Both branches below overwrite these locals; the defaults only give them a value.
            bool enabled = false;
            bool check = false;
            // Color selects the color ID, capability flag and parameter value; any other mode
            // selects the monochrome set.
            if (ProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
            {
                lensProfileFieldId = EAdjustmentParameters.E_FID_bVignettingProfileSwitchColor;
                enabled = lensProfileCapabilityColor;
                check = adjustmentParameters.bVignettingProfileSwitchColor;
            }
            else
            {
                lensProfileFieldId = EAdjustmentParameters.E_FID_bVignettingProfileSwitchMonochrome;
                enabled = lensProfileCapabilityMono;
                check = adjustmentParameters.bVignettingProfileSwitchMonochrome;
            }

            // When lens-profile correction is not offered, the box is also unchecked whatever the
            // parameters hold. For example, monochrome mode with the capability false and the
            // parameter true gives a disabled, unchecked box.
            if (enabled)
            {
                setEnableLensProfileCheck(true);
                setCheckLensProfileCheck(check);
            }
            else
            {
                setEnableLensProfileCheck(false);
                setCheckLensProfileCheck(false);
            }
        }
        /// <summary>
        /// レンズプロファイルチェックボックスが変化した際の処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        public void CkbLensProfile_CheckedChanged(object sender, EventArgs e)
        {
            // Reads the state back from the view rather than from the event arguments, and sends
            // it under the color or monochrome ID chosen by the last AdjustParam; before any
            // AdjustParam, that is the color ID. Unlike the two setters, this handler has no
            // catch, so an unassigned callback or a failing send throws to whatever raised the
            // event.
            AdjustChangeParam changeParam = new AdjustChangeParam() { bValue = getCheckLensProfileCheck() };
            sendAdjustParamChangeMessage(lensProfileFieldId, changeParam);
            // The change object is disposed right after the send, so anything that keeps a
            // reference to it ends up holding a disposed object.
            changeParam.Dispose();
            // Only a redraw follows; paletteUpdate is not called on a toggle.
            invalidate();
        }
    }
    #endregion

    #region SliderDataManage
    public partial class VignettingCorrectionPanelLogic
    {
        /// <summary>
        /// スライダー情報管理クラス
        /// </summary>
        private class SliderDataManage
        {
            #region プロパティ

            /// <summary>
            /// 調整値取得用関数
            /// </summary>
            public Func<ClassAdjustmentParameters, ClassAdjustmentParameters.SRATIONAL> getAdjustment;
            /// <summary>
            /// Capability最大値取得用関数
            /// </summary>
            public Func<ClassDllCapabilityData, int> getCapabilityMaxValue;
            /// <summary>
            /// Capability最小値取得用関数
            /// </summary>
            public Func<ClassDllCapabilityData, int> getCapabilityMinValue;
            /// <summary>
            /// Capabilityステップ値取得用関数
            /// </summary>
            public Func<ClassDllCapabilityData, int> getCapabilityStepValue;
            #endregion

            #region フィールド
            /// <summary>
            /// 最大値
            /// </summary>
            private int MaxValue = 0;
            /// <summary>
            /// 最小値
            /// </summary>
            private int MinValue = 0;
            /// <summary>
            /// ステップ値
            /// </summary>
            private int StepValue = 0;
            /// <summary>
            /// パラメーターID
            /// </summary>
            private EAdjustmentParameters AdjustmentParametersId = EAdjustmentParameters.E_FID_usWidth;
            #endregion

            #region コンストラクタ
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="parameters">パラメーターID</param>
            public SliderDataManage(EAdjustmentParameters parameters)
            {
                // The ID stays fixed for the life of the entry; it is passed to the view for the
                // operation log and also used to test whether the field is present.
                AdjustmentParametersId = parameters;
            }
            #endregion

            #region Public
            /// <summary>
            /// Copies the three limits out through the extractors, so later calls need no
            /// capability object; all three extractors must be assigned, or this throws.
            /// </summary>
            public void setCapability(ClassDllCapabilityData data)
            {
                MaxValue = this.getCapabilityMaxValue(data);
                MinValue = this.getCapabilityMinValue(data);
                StepValue = this.getCapabilityStepValue(data);
            }

            /// <summary>
            /// Pushes one slider's state to the view through the callbacks it is given. For
            /// example, max 100, min 0 and step 1 enable the slider and send (100, 0, 1) in max,
            /// min, step order. A range of 0/0/0 only disables it, leaving the range, ID and value
            /// the view last received.
            /// </summary>
            public void setSliderSetting(Action<int, int, int> setSliderCapability, Action<bool> setEnable, Action<EAdjustmentParameters> setID, Action<ClassAdjustmentParameters.SRATIONAL> setAdjustparam, ClassAdjustmentParameters adjustmentParameters)
            {
                if ((0 != MaxValue) || (0 != MinValue) || (0 != StepValue))
                {
                    setEnable(true);
                    setSliderCapability(MaxValue, MinValue, StepValue);
                    setID(AdjustmentParametersId);
                    // The value is sent only when the field is marked present; otherwise the
                    // slider keeps whatever value it showed before.
                    if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustmentParameters, AdjustmentParametersId))
                    {
                        ClassAdjustmentParameters.SRATIONAL value = getAdjustment(adjustmentParameters);
                        setAdjustparam(value);
                    }
                }
                else
                {
                    setEnable(false);
                }
            }
            /// <summary>
            /// Applies the same nonzero test as setSliderSetting without touching the view;
            /// EnablePanel relies on it.
            /// </summary>
            public bool getSliderEnable()
            {
                return (0 != MaxValue) || (0 != MinValue) || (0 != StepValue);
            }

            #endregion
        }
    }
    #endregion
}
