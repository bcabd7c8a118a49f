/*
 * Drives a monochrome toning panel made of a preset drop-down, a color wheel, an effect-level
 * slider, a reset button and a CMY text label. OnHandleChanged builds the native views in
 * AwakeFromNib and then replays any capability data and parameters that arrived earlier,
 * capability data first. CapabilityData sets the per-channel maxima and the slider range.
 * AdjustParams pushes incoming values into the controls. User actions on the wheel, list, slider,
 * reset button or arrow keys recompute RGB gains and raise AdjustParamChanged. The shared flags
 * m_bCmbBoxChanged, m_bSliderChanged and m_bInitialized stop these handlers from feeding back into
 * each other.
 */
using System;
using System.Linq;

using UIKit;
using CoreGraphics;
using CoreImage;
using Foundation;
using CoreFoundation;
using ObjCRuntime;
using AppKit;

using Common_MAUI;
using static LanveNor.Common.Const;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Forms;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Common;
using LanveNor.Common;

namespace LanveNor.Ui.Control;

public partial class MonoTorningCtrl : Microsoft.Maui.Controls.ContentView
{
    /// <summary>
    /// Only wires the key handler and sets the label defaults here; the wheel, list and slider are
    /// configured later in AwakeFromNib, once the native handler exists.
    /// </summary>
    public MonoTorningCtrl()
    {
        InitializeComponent();

        // Arrow keys reach KeyDown, which raises KeyPointChanged; AwakeFromNib subscribes
        // EventKeyDownPointChange to that event so the keys nudge the color wheel.
        HandlerBox.KeyPressed += KeyDown;
        lblCMY.TextColor = Microsoft.Maui.Graphics.Colors.White;
        lblCMY.FontFamily = UIFont.SystemFontOfSize(UIFont.SmallSystemFontSize).FamilyName;
        lblCMY.FontSize = UIFont.SmallSystemFontSize;
        // HandleButtonReset treats a label reading "0" as a neutral color and selects the OFF
        // preset in that case.
        lblCMY.Text = "0";
    }

    /// <summary>
    /// Both views are created with the control but are added to the layout only in AwakeFromNib, at
    /// fixed frames.
    /// </summary>
    CtmColorAdjust color = new CtmColorAdjust();
    CtmDropDownlist lst = new CtmDropDownlist();

    private EAdjustmentParameters m_colorId;

    /// <summary>
    /// Per-channel maxima from the capability data; every gain in this class is a raw channel value
    /// divided by the matching maximum.
    /// </summary>
    private ushort m_usMonochromeToneRedMax;
    private ushort m_usMonochromeToneRedMin;
    private ushort m_usMonochromeToneGreenMax;
    private ushort m_usMonochromeToneGreenMin;
    private ushort m_usMonochromeToneBlueMax;
    private ushort m_usMonochromeToneBlueMin;
    /// <summary>
    /// Rebuilt only when the capability preset value changes, so a stored USER custom color
    /// survives repeated CapabilityData calls.
    /// </summary>
    MonoTornDataSource m_dataSource;

    internal event KeyPointChangeHandler KeyPointChanged;
    public delegate void KeyPointChangeHandler(NSUtility.enumKeyDirection keyDirection, bool bMouseUp);

    internal event AdjustParamChangedEventHandler AdjustParamChanged;
    /// <summary>
    /// When true, HandleButtonReset ignores the preference and always uses the 0-reset mode.
    /// </summary>
    public bool BatchDisplay { private get; set; } // true=一括 false=通常

    /// <summary>
    /// Id under which HandleSelectionChanged reports the chosen preset value.
    /// </summary>
    private EAdjustmentParameters m_Id = EAdjustmentParameters.E_ADJPARAM_MONOCHROMETORNING;
    public EAdjustmentParameters Id
    {
        get { return m_Id; }
        set { m_Id = value; }
    }
    /*****************************************************************/

    public void MouseDown(object sender, EventArgs evt)
    {
        // Records this control's native view as the last touched view on the app delegate; the
        // color, reset and selection paths call this after user changes.
        var d = UIApplication.SharedApplication.Delegate as AppDelegate;
        d.LastTouchedView = HandlerBox.Handler.PlatformView as UIView;
    }

    public void KeyDown(object? sender, KeyEventArgs evt, ref bool ret)
    {
        NSUtility.enumKeyDirection keyDirection = NSUtility.checkButtonDownDirection(evt.KeyCode, evt.ModifierFlags);

        // No event is raised for this direction.
        if (NSUtility.enumKeyDirection.NON_KEYUP == keyDirection)
        {
            return;
        }
        if (KeyPointChanged != null)
        {
            KeyPointChanged(keyDirection, false);
        }
        return;
    }

    public void OnHandleChanged(object? sender, EventArgs evt)
    {
        // AwakeFromNib must run first, because the replayed calls need the native views and the
        // slider and list handlers to exist.
        AwakeFromNib();

        // Values passed in before the native handler exists are held in tmpAdjParam and
        // tmpCapaData. They are replayed here, capability data before the parameters, once the
        // platform views are built.
        bHandlerChanged = true;
        if (tmpCapaData != null)
        {
            CapabilityData(tmpCapaData);
        }
        if (tmpAdjParam != null)
        {
            AdjustParams(tmpAdjParam);
        }
    }

    public void AwakeFromNib()
    {
        var del = UIApplication.SharedApplication.Delegate as AppDelegate;

        // Reset button gets separate images for its normal, rollover and click states.
        del.SetupButtonImage(btnReset, "universal_btn_stay108.png", "universal_btn_rollover108.png", "universal_btn_click108.png", "");

        // カラー設定
        color.EnableColorMixing = false;
        color.ColorValueChange += HandleColorChanged;
        UIImageView imageViewColorBase = new(del.GetResourceImage("colorwheelring.png"));
        imageViewColorBase.BackgroundColor = UIColor.Clear;
        color.AddSubview(imageViewColorBase);

        // ボタン
        btnReset.Activated += HandleButtonReset;

        lst.SelectionChanged += HandleSelectionChanged;

        var viewHandler = AbsLayout.Handler.PlatformView as UIView;
        // Runs before color and lst are added, so it applies resource text only to the views
        // already in the layout.
        NSUtility.SetupResourceTxt(viewHandler.Subviews);

        sliderTorning.SliderValueChanged += HandleSliderValueChanged;
        sliderTorning.ButtonType = CtmMultiSlider.TYPES.PLUSMINUS;
        sliderTorning.Title = "";

        StringTxtData stringTxtData = Utility.GetStringTxt4Control(StringTextEnums.IDS_STR_ADJ_TORNINGLEVELSLIDER.ToString());
        sliderTorning.ToolTip = stringTxtData.Text;

        m_bCmbBoxChanged = false;
        KeyPointChanged += EventKeyDownPointChange;
        // AddSubview
        color.Frame = new CGRect(130, 75, 100, 100);
        viewHandler.AddSubview(color);

        lst.Frame = new CGRect(8, 6, 221, 26);
        lst.UpdateSize();
        viewHandler.AddSubview(lst);
    }
    /// <summary>
    /// Detaches the handlers that AwakeFromNib attached and releases the slider reference.
    /// </summary>
    protected void Dispose(bool disposing)
    {
        color.ColorValueChange -= HandleColorChanged;
        btnReset.Activated -= HandleButtonReset;
        lst.SelectionChanged -= HandleSelectionChanged;

        KeyPointChanged -= EventKeyDownPointChange;

        if (sliderTorning != null)
        {
            sliderTorning.SliderValueChanged -= HandleSliderValueChanged;
            sliderTorning = null;
        }
    }
    public void CapabilityData(ClassDllCapabilityData value)
    {
        // Before the handler exists, a copy is buffered for OnHandleChanged to replay, and nothing
        // else is applied.
        if (!bHandlerChanged)
        {
            tmpCapaData = new();
            value.Copy(ref tmpCapaData);
            return;
        }
        m_usMonochromeToneRedMax = value.usMonochromeToneRedMax;
        m_usMonochromeToneRedMin = value.usMonochromeToneRedMin;
        m_usMonochromeToneGreenMax = value.usMonochromeToneGreenMax;
        m_usMonochromeToneGreenMin = value.usMonochromeToneGreenMin;
        m_usMonochromeToneBlueMax = value.usMonochromeToneBlueMax;
        m_usMonochromeToneBlueMin = value.usMonochromeToneBlueMin;

        // If any of max, min or step is nonzero, the capability's own slider range is used and the
        // slider may be enabled.
        if ((value.srMonochromeToneEffectSliderMax.slNum != 0)
            || (value.srMonochromeToneEffectSliderMin.slNum != 0)
            || (value.srMonochromeToneEffectSliderStep.slNum != 0))
        {
            sliderTorning.Enabled = true;
            isValidCapabilityEffectSlider = true;
            sliderTorning.SetValues((int)value.srMonochromeToneEffectSliderMax.slNum, (int)value.srMonochromeToneEffectSliderMin.slNum, (int)value.srMonochromeToneEffectSliderStep.slNum);
        }
        else
        {
            // 最大値も最小値もstepも0だった場合はデフォルト値を代入する
            sliderTorning.SetValues(10, -10, 1);
            sliderTorning.IntValue = 0;
            // With the flag false, ChangeSriderEnable keeps the slider disabled whatever preset is
            // chosen.
            sliderTorning.Enabled = false;
            isValidCapabilityEffectSlider = false;
        }

        if (m_dataSource == null || m_dataSource.UsMonoTonePreset != value.usMonochromeTonePreset)
        {
            m_dataSource = new MonoTornDataSource(value.usMonochromeTonePreset);
        }

        lst.DataSource = m_dataSource;
        // The list can be used only when the capability reports a positive preset value.
        lst.Enabled = value.usMonochromeTonePreset > 0;
    }
    public bool AdjustParams(ClassAdjustmentParameters value)
    {
        // Buffered the same way as CapabilityData; reports true without touching the controls.
        if (!bHandlerChanged)
        {
            tmpAdjParam = new();
            value.copy(ref tmpAdjParam);
            return true;
        }
        // Keeps notify and HandleSelectionChanged from raising AdjustParamChanged while this
        // method updates the controls.
        m_bInitialized = false;
        bool bRet = false;

        /* 現在のパラメータを退避 */
        FColorFloat color_gain = new(color.RGB.R, color.RGB.G, color.RGB.B);

        /* RGBレベルに関するパラメータ設定 */
        if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_ADJPARAM_MONOCHROMETORNING_SLIDER))
        {
            sliderTorning.Id = EAdjustmentParameters.E_ADJPARAM_MONOCHROMETORNING_SLIDER;

            bRet = true;	// 調整パラメータは表示された
        }

        // Den and the slider value are applied whether or not the slider field is present.
        sliderTorning.Den = value.srMonochromeToneEffectSlider.slDen;
        sliderTorning.IntValue = (int)value.srMonochromeToneEffectSlider.slNum;


        if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_ADJPARAM_MONOCHROMETORNING))
        {
            // 値を参照してプリセットGUIへ表示内容反映
            int monoPreset = (int)value.eMonochromeTonePreset;
            var index = m_dataSource.IndexOfValue(monoPreset);
            // An index out of range leaves the current selection unchanged.
            if (0 <= index && index < lst.Count)
            {
                lst.SelectItem(index);
            }

            bRet = true;	// 調整パラメータは表示された
        }

        // Slider enablement is re-evaluated after the preset selection may have changed.
        ChangeSriderEnable();

        if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_ADJPARAM_MONOCHROMETONE_R)
            && SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_ADJPARAM_MONOCHROMETONE_G)
            && SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_ADJPARAM_MONOCHROMETONE_B))
        {
            // 値を参照してCtmColorAdjustへ表示内容反映
            color.Enabled = true;

            // UIKitカラーパレットに設定されている値と、データから払い出された値が等しくない場合にのみ再設定
            if ((value.usMonochromeToneRed.CompareTo((ushort)(color.RGB.R * m_usMonochromeToneRedMax)) != 0)
                || (value.usMonochromeToneGreen.CompareTo((ushort)(color.RGB.G * m_usMonochromeToneGreenMax)) != 0)
                || (value.usMonochromeToneBlue.CompareTo((ushort)(color.RGB.B * m_usMonochromeToneBlueMax)) != 0))
            {
                // The gain is the raw value divided by max, as in the other conversions. If max
                // is 0, the result is infinity or NaN.
                color_gain.R = (double)(value.usMonochromeToneRed) / m_usMonochromeToneRedMax;
                color_gain.G = (double)(value.usMonochromeToneGreen) / m_usMonochromeToneGreenMax;
                color_gain.B = (double)(value.usMonochromeToneBlue) / m_usMonochromeToneBlueMax;
                if (value.eMonochromeTonePreset == enMonochromeTorningPreset.MONOPRESET_USER)
                {
                    // Stores the gain as the USER custom color, which UpdateSliderValueChanged
                    // later reads back through ColorOfValue.
                    m_dataSource.UpdateCustomValue(color_gain);
                }
                // Recomputes the gain from the selected preset and the slider and pushes it to the
                // wheel; for presets other than USER the wheel gets table-derived gains, not
                // color_gain.
                UpdateSliderValueChanged(sliderTorning.IntValue);
            }

            // Later color notifications are reported under this id.
            m_colorId = EAdjustmentParameters.E_ADJPARAM_MONOCHROMETONE_B;
            bRet = true;
        }
        else
        {
            color.Enabled = false;
            // The returned value is decided here in the RGB branch, which assigns it last.
            bRet = false;
        }

        m_bInitialized = true;
        return bRet;
    }
    /// <summary>
    /// Sends the wheel's RGB gains as floats under m_colorId, but only after AdjustParams has
    /// finished.
    /// </summary>
    void notify()
    {
        if (AdjustParamChanged != null && m_bInitialized)
        {
            AdjustChangeParam param = new AdjustChangeParam();
            param.floatR = (float)color.RGB.R;
            param.floatG = (float)color.RGB.G;
            param.floatB = (float)color.RGB.B;
            AdjustParamChanged(m_colorId, param);
        }
    }

    void HandleColorChanged(object sender, EventArgs e)
    {
        // A false flag means the user moved the wheel, so the wheel color becomes the USER custom
        // value and USER is selected; programmatic updates set the flag to skip this.
        if (!m_bCmbBoxChanged)
        {
            m_dataSource.UpdateCustomValue(color.RGB);
            var index = m_dataSource.IndexOfValue((int)enMonochromeTorningPreset.MONOPRESET_USER);
            if ((0 <= index) && (index < lst.Count))
            {
                lst.SelectItem(index);
            }
        }

        lblCMY.Text = color.GetFilterString();

        // While an arrow key is held, the event carries KEYDOWN and nothing is sent; the key
        // release or a mouse change sends the value.
        if (((CtmColorAdjust.KeyEventArgs)e) == null || ((CtmColorAdjust.KeyEventArgs)e).ownKeyState != CtmColorAdjust.OwnKeyState.KEYDOWN)
        {
            notify();
        }
        // During a slider-driven update, the slider handler owns the event, so MouseDown is
        // skipped.
        if (!m_bSliderChanged)
        {
            MouseDown(null, null);
        }
    }
    void HandleButtonReset(object sender, EventArgs e)
    {
        // Neutral gains of 1.0 are used unless camera reset supplies other values.
        FColorFloat color_gain = new(1.0, 1.0, 1.0);

        EPaletteReset resetMode = CommonPreference.eResetMode;
        if (BatchDisplay)
        {
            resetMode = EPaletteReset.E_PALETTE_RESET_0_RESET;
        }
        switch (resetMode)
        {
            case EPaletteReset.E_PALETTE_RESET_CAMERA:
                var review = (UIApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();
                // Captured values are turned into gains only if at least one channel is nonzero;
                // otherwise the gains stay neutral.
                if ((review.AdjustParamCaptReset.usMonochromeToneRed != 0)
                    || (review.AdjustParamCaptReset.usMonochromeToneGreen != 0)
                    || (review.AdjustParamCaptReset.usMonochromeToneBlue != 0))
                {
                    color_gain = new(
                    (float)(review.AdjustParamCaptReset.usMonochromeToneRed) / (float)m_usMonochromeToneRedMax,
                    (float)(review.AdjustParamCaptReset.usMonochromeToneGreen) / (float)m_usMonochromeToneGreenMax,
                    (float)(review.AdjustParamCaptReset.usMonochromeToneBlue) / (float)m_usMonochromeToneBlueMax);
                }
                sliderTorning.IntValue = review.AdjustParamCaptReset.srMonochromeToneEffectSlider.slNum;
                break;
            case EPaletteReset.E_PALETTE_RESET_0_RESET:
                sliderTorning.IntValue = 0;
                break;
            // Any other mode keeps the neutral gains and leaves the slider value as it is.
            default:
                break;
        }

        // Set so that the HandleColorChanged fired by SetGrayBalance does not switch the list to
        // USER.
        m_bCmbBoxChanged = true;
        color.SetGrayBalance(color_gain);

        if (lblCMY.Text == "0")
        {
            var index = m_dataSource.IndexOfValue((int)enMonochromeTorningPreset.MONOPRESET_OFF);
            if ((0 <= index) && (index < lst.Count))
            {
                lst.SelectItem(index);
            }
        }
        else if (resetMode == EPaletteReset.E_PALETTE_RESET_CAMERA)
        {
            var review = (UIApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();
            FColorInt colorInt = new((int)review.AdjustParamCaptReset.usMonochromeToneRed,
                                            (int)review.AdjustParamCaptReset.usMonochromeToneGreen,
                                             (int)review.AdjustParamCaptReset.usMonochromeToneBlue);
            // Looks for a table row whose raw RGB matches the captured values exactly and selects
            // its preset; if none matches, the captured preset value is used instead.
            var p = MONOTONE_CALC_DATAS.Where(ex => ex.R == colorInt.R && ex.G == colorInt.G && ex.B == colorInt.B).FirstOrDefault();
            if (p != null)
            {
                var index = m_dataSource.IndexOfValue((int)p.preset);
                if ((0 <= index) && (index < lst.Count))
                {
                    lst.SelectItem(index);
                }
            }
            else
            {
                var index = m_dataSource.IndexOfValue((int)review.AdjustParamCaptReset.eMonochromeTonePreset);
                if ((0 <= index) && (index < lst.Count))
                {
                    lst.SelectItem(index);
                }
            }
        }

        m_bCmbBoxChanged = false;
        // Runs after the flag is cleared: recomputes the wheel from the selected preset and slider
        // and sends the slider value.
        HandleSliderValueChanged(sliderTorning, null);
        MouseDown(null, null);
    }

    void HandleSelectionChanged(object sender, EventArgs e)
    {
        // Keeps the wheel updates made during the recompute from switching the selection to USER.
        m_bCmbBoxChanged = true;

        CtmDropDownlist cd = (CtmDropDownlist)sender;

        if (AdjustParamChanged != null && m_bInitialized)
        {
            int iValue = m_dataSource.ValueAt(cd.SelectedIndex);
            // カラーパレットがUSERかそうでないかは内部で自動的に判定される

            HandleSliderValueChanged(sliderTorning, null);

            AdjustChangeParam param = new AdjustChangeParam()
            {
                iValue = iValue,
            };
            // Only the preset message carries this flag; notify then sends the RGB gains in a
            // separate parameter object.
            param.isWaitSendAdjustParam = true;
            AdjustParamChanged(m_Id, param);
            param.isWaitSendAdjustParam = false;
            notify();
            param.Dispose();
            // Leaving OFF or USER can enable the slider, and entering them disables it and resets
            // it to 0.
            ChangeSriderEnable();
        }
        m_bCmbBoxChanged = false;
    }

    public void EventKeyDownPointChange(NSUtility.enumKeyDirection keyDirection, bool bKeyUp)
    {
        // Each arrow moves the wheel one step on one axis in the KEYDOWN state, so
        // HandleColorChanged holds back its notification.
        switch (keyDirection)
        {
            case NSUtility.enumKeyDirection.UP://Yellow
                color.UpdateFromKey(0, -1, CtmColorAdjust.OwnKeyState.KEYDOWN);
                break;
            case NSUtility.enumKeyDirection.DOWN://Blue
                color.UpdateFromKey(0, 1, CtmColorAdjust.OwnKeyState.KEYDOWN);
                break;
            case NSUtility.enumKeyDirection.LEFT://Magenta
                color.UpdateFromKey(-1, 0, CtmColorAdjust.OwnKeyState.KEYDOWN);
                break;
            case NSUtility.enumKeyDirection.RIGHT://CYAN
                color.UpdateFromKey(1, 0, CtmColorAdjust.OwnKeyState.KEYDOWN);
                break;
            case NSUtility.enumKeyDirection.NON_KEYUP:
                color.UpdateFromKey(0, 0, CtmColorAdjust.OwnKeyState.KEYUP);
                break;
            default:
                break;
        }
    }

    #region Slider

    void HandleSliderValueChanged(object sender, EventArgs e)
    {
        var slider = (CtmMultiSlider)sender;
        // Tells HandleColorChanged that this update comes from the slider, so it skips MouseDown.
        m_bSliderChanged = true;

        int sliderValue = (int)slider.IntValue;

        // Com削減処理記事143の内容の反映
        UpdateSliderValueChanged(sliderValue);

        if (AdjustParamChanged != null)
        {
            AdjustChangeParam param = new AdjustChangeParam();
            param.iValue = sliderValue;
            // The slider value is sent even while AdjustParams is applying values; slider.Id is
            // set by AdjustParams when the slider field is present.
            AdjustParamChanged(slider.Id, param);
        }
        m_bSliderChanged = false;
    }
    /// <summary>
    /// Com削減処理記事143の内容の反映
    /// </summary>
    /// <param name="sliderValue"></param>
    void UpdateSliderValueChanged(int sliderValue)
    {
        // The preset value of the selected list row decides which table row drives the gains.
        int monoPreset = m_dataSource.ValueAt(lst.SelectedIndex);

        // Com削減処理記事143の内容の反映
        // プリセット表示からRGB値算出テーブルを検索
        int nValue = 0;
        // Integer division by Den, so 30 with Den 10 gives 3, and 35 with Den 10 also gives 3.
        sliderValue /= sliderTorning.Den;
        enMonochromeTorningPreset priset = (enMonochromeTorningPreset)monoPreset;
        // Takes the first table row whose preset equals the selected one.
        var monoTornCalcData = MONOTONE_CALC_DATAS.Find(data => data.preset.Equals(priset));

        // プリセットが「USER」の場合はスライダーは調整によって位置が変わる必要があるので、
        // DllCalcMonotornの計算式を利用して計算を行いGainを求める
        // それ以外はスライダーの値は常に0となる
        int calcuSliderRGB(ushort colorValue, int sliderVal)
        {
            // Integer arithmetic: colorValue 40000 with slider 1 gives 40000*6/5 = 48000 minus
            // 32768/5 = 6553, that is 41447; slider 0 returns colorValue unchanged.
            return colorValue * (5 + sliderVal) / 5 - 32768 * (sliderVal) / 5;
        }

        FColorFloat gain = null;
        FColorFloat tmpColor = m_dataSource.ColorOfValue(lst.SelectedIndex);

        // Rows marked bDoCalc scale with the slider; other rows use nValue 0, so the table RGB is
        // used as is, unless USER has a stored custom color, which is used directly.
        if (monoTornCalcData.bDoCalc)
        {
            nValue = sliderValue;
        }
        else if (tmpColor != null)  // 調色には固定値を代入
        {
            if (priset == enMonochromeTorningPreset.MONOPRESET_USER)
            {
                gain = tmpColor;
            }
        }
        if (gain == null)
        {
            gain = new FColorFloat();
            gain.R = (double)calcuSliderRGB(monoTornCalcData.R, nValue) / m_usMonochromeToneRedMax;
            gain.G = (double)calcuSliderRGB(monoTornCalcData.G, nValue) / m_usMonochromeToneGreenMax;
            gain.B = (double)calcuSliderRGB(monoTornCalcData.B, nValue) / m_usMonochromeToneBlueMax;
        }
        ChangeSriderEnable();
        // The flag is held around UpdateFromRGBgains so the resulting HandleColorChanged does not
        // select USER.
        m_bCmbBoxChanged = true;

        color.UpdateFromRGBgains(gain);

        lblCMY.Text = color.GetFilterString();
        m_bCmbBoxChanged = false;

    }

    /// <summary>
    /// スライダーの有効無効を、OFF以外の場合は有効化、OFFの場合は初期化＆無効化
    /// </summary>
    void ChangeSriderEnable()
    {
        // Enabled only when the capability range is valid and the selected preset is neither OFF
        // nor USER; a disabled slider is forced to 0.
        if (isValidCapabilityEffectSlider)
        {
            sliderTorning.Enabled = isValidCapabilityEffectSlider && (lst.SelectedIndex != m_dataSource.IndexOfValue((int)enMonochromeTorningPreset.MONOPRESET_OFF)
                                                                        && lst.SelectedIndex != m_dataSource.IndexOfValue((int)enMonochromeTorningPreset.MONOPRESET_USER));
        }
        else
        {
            sliderTorning.Enabled = false;
        }

        sliderTorning.IntValue = sliderTorning.Enabled ? sliderTorning.IntValue : 0;
    }

    /// <summary>
    /// Set by CapabilityData when the capability reports a slider range.
    /// </summary>
    bool isValidCapabilityEffectSlider;
    bool m_bInitialized = false;
    /// <summary>
    /// True while code, not the user, changes the wheel or list; HandleColorChanged then leaves the
    /// preset selection alone.
    /// </summary>
    bool m_bCmbBoxChanged = false;
    bool m_bSliderChanged;

    /// <summary>
    /// Set by OnHandleChanged; until then CapabilityData and AdjustParams only buffer their input
    /// in the two fields below.
    /// </summary>
    bool bHandlerChanged;
    ClassDllCapabilityData tmpCapaData;
    ClassAdjustmentParameters tmpAdjParam;
    #endregion

}
