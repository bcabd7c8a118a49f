using LanveNor.Common;
using LanveNor.Common.Const;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Main.MainProcess;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Common;
using LanveNor.Ui.Utilities;
using LanveNor.PaletteDialog.Logic;

namespace LanveNor.Ui.Control;

public partial class ToneCurveCtrl : ContentView
{
    #region コンスタント

    /// <summary>
    /// スライダーの最大値
    /// </summary>
    private const int DEF_SLIDER_VALUE_MAX = 20;

    /// <summary>
    /// スライダーの最小値
    /// </summary>
    private const int DEF_SLIDER_VALUE_MIN = -20;

    /// <summary>
    /// スライダーのステップ値
    /// </summary>
    private const int DEF_SLIDER_VALUE_STEP = 1;

    /// <summary>
    /// スライダーの分母
    /// </summary>
    private const int DEF_SLIDER_VALUE_DEN = 10;

    /// <summary>
    /// スライダーの分子
    /// </summary>
    private const int DEF_SLIDER_VALUE_NUM = 0;
    #endregion

    /// <summary>
    /// Source of preset values for HandleSelectionChanged, which turns the dropdown's selected
    /// index into the ushort value it sends as TONING_PALETTE1.
    /// </summary>
    private DropDownDataSource? m_dataSource;

    /// <summary>
    /// Backing field for BatchDisplay; when true, the offset-slider drag handlers preview and
    /// report live, the reset button always performs the zero reset, and UpdateHistgramImage
    /// ignores new histograms.
    /// </summary>
    private bool _batchDisplay;
    /// <summary>
    /// Index (0–4) of the range-slider handle whose label is shown, or -1 for none;
    /// HandleExitedToneCurveSlider clears the labels only when the exiting handle matches this
    /// value, so leaving an older handle after entering a newer one keeps the newer label.
    /// </summary>
    private int _indexToneCurveSlider;

    #region プロパティ

    /// <summary>
    /// 調整パラメータ変更時イベントハンドラー
    /// </summary>
    internal event AdjustParamChangedEventHandler? AdjustParamChanged;

    /// <summary>
    /// ウィンドウIDを設定する
    /// </summary>
    public int usWindowID
    {
        set
        {
            // Turns the 1-based window ID into the 0-based index used for nPrevParam/nPrevValid;
            // for example, ID 1 gives index 0. Until this setter runs, the index stays -1 and
            // checkIdx is false.
            m_iWindowIdx = value - 1;
        }
    }



    /// <summary>
    /// ウィンドウインデックスチェック
    /// </summary>
    private bool checkIdx()
    {
        // The index is valid only inside the arrays sized in Initialize from the review window
        // count; with 3 windows, ID 4 gives index 3 and fails. Failing skips the per-window
        // save/restore and makes the filter-mode properties read NORMAL.
        return 0 <= m_iWindowIdx && m_iWindowIdx < nPrevValid.Length;
    }


    /// <summary>
    /// Drops this window's saved parameters and the cached last parameters, so the next entry into
    /// monochrome custom mode saves fresh state.
    /// </summary>
    public void clearPrevStatus()
    {
        if (checkIdx())
        {
            nPrevValid[m_iWindowIdx] = false;
        }
        // Cleared even when the window index is invalid.
        cLastParam = null;
    }

    /// <summary>
    /// Per-window parameters saved when monochrome camera-output custom mode begins; AdjustParams
    /// puts them back once the colour mode is no longer black-and-white. nPrevValid marks which
    /// entries currently hold saved data.
    /// </summary>
    private ClassAdjustmentParameters[] nPrevParam;
    private bool[] nPrevValid;

    /// <summary>
    /// フィルタモード
    /// </summary>
    public EmFilterMode eFilterMode
    {
        get
        {
            // With an invalid window index the getter always reports NORMAL, and the setter below
            // silently drops the write.
            if (!checkIdx()) return EmFilterMode.NORMAL;
            return m_eFilterMode;
        }
        set
        {
            if (checkIdx())
            {
                m_eFilterMode = value;
            }
        }
    }
    /// <summary>
    /// A single value for this control, not one per window, even though access is guarded by the
    /// window index check.
    /// </summary>
    private EmFilterMode m_eFilterMode;

    /// <summary>
    /// 以前のフィルタモード
    /// </summary>
    public EmFilterMode eLastFilterMode
    {
        get
        {
            if (!checkIdx()) return EmFilterMode.NORMAL;
            return m_eLastFilterMode;
        }
        set
        {
            if (checkIdx())
            {
                m_eLastFilterMode = value;
            }
        }
    }
    /// <summary>
    /// Set at the end of each completed AdjustParams to the current eFilterMode, so IsCustomMode
    /// compares the previous call's mode with the current one.
    /// </summary>
    private EmFilterMode m_eLastFilterMode;

    /// <summary>
    /// フィルタ復帰用の調整パラメータキャッシュ
    /// </summary>
    private ClassAdjustmentParameters cLastParam;

    // <summary>
    /// 前回のモード(Normal/Custom以外)からCustom Mode切り替えチェック
    /// </summary>
    private bool IsCustomMode()
    {
        // True only when the current mode is ALL and the previous one was NORMAL or ALL; for
        // example, previous NORMAL and now ALL gives true, and previous ALL and now NORMAL gives
        // false.
        return (eLastFilterMode == EmFilterMode.NORMAL || eLastFilterMode == EmFilterMode.ALL) && eFilterMode == EmFilterMode.ALL;
    }

    /// <summary>
    /// Set once in OnHandlerChanged. Until then AdjustParams and CapabilityData only store copies,
    /// because the sub-controls and the dropdown are not wired yet.
    /// </summary>
    private bool bHandlerChanged;
    /// <summary>
    /// Only the latest pending call is kept; each early call overwrites the previous copy.
    /// </summary>
    private ClassDllCapabilityData? tmpCapaData;
    private ClassAdjustmentParameters? tmpAdjParam;

    #endregion

    /// <summary>
    /// Label caches indexed by range-slider handle 0–4, filled by SetLabelSettings and read by
    /// UpadateLabel. Slots 0 and 4 hold the level text; slots 1–3 name the pair of adjacent tones.
    /// </summary>
    private readonly string[] _labelText = new string[5];
    private readonly Font[] _labelFont = new Font[5];
    private readonly Color[] _labelColor = new Color[5];

    /// <summary>
    /// Provides ToneSliderDatas, RangeSliderDatas and ProcessMode to this view, and drives the
    /// preset dropdown through the delegates assigned in AwakeFromNib.
    /// </summary>
    private LanveNor.PaletteDialog.Logic.ToneCurvePanelLogic logic = new();

    private int m_iWindowIdx = -1;

    /// <summary>
    /// Preset dropdown created here but placed on screen only in AwakeFromNib; its selection
    /// changes go straight to the logic object.
    /// </summary>
    private readonly CtmDropDownlist setting = new CtmDropDownlist();

    #region コンストラクタ

    public ToneCurveCtrl()
    {
        InitializeComponent();
        Initialize();
    }

    private void Initialize()
    {
        // No handle label is shown at start.
        _indexToneCurveSlider = -1;

        // Both arrays are sized to the number of review window entries present when the control is
        // constructed; any window index at or beyond that count fails checkIdx.
        var cArray = (MainProcess.getInstance().reviewWindowInfoManagement.reviewWindowInfoItemArray);
        nPrevParam = new ClassAdjustmentParameters[cArray.Length];
        nPrevValid = new bool[cArray.Length];
        for (int iIdx = 0; iIdx < cArray.Length; iIdx++)
        {
            nPrevValid[iIdx] = false;
        }
    }
    #endregion 

    private void addPresetList(ToneCurvePresetData data)
    {
        // Called by the logic object for each preset; the item text is the localized string for
        // the preset's text key.
        setting.Add(Utility.GetStringTxt4Control(data.GetText()).Text);
    }

    private void resetPresetList()
    {
        setting.RemoveAll();
    }

    private void setSelectIndexPreset(int value)
    {
        // -1 means no preset: the list is emptied and one empty item is added and selected, so the
        // dropdown shows a blank entry instead of a previous preset.
        if (value == -1)
        {
            resetPresetList();
            setting.Add(string.Empty);
            setting.SelectItem(0);
        }
        else
        {
            setting.SelectItem(value);
        }

    }

    private int getSelectIndexPreset()
    {
        return setting.SelectedIndex;
    }

    private void setEnablePresetComboBox(bool value)
    {
        setting.Enabled = value;
    }

    private void setIdPresetComboBox(EAdjustmentParameters value)
    {
    }

    //
    //  send ajust params change message
    //
    private void sendAdjustParamChangeMessage(EAdjustmentParameters id, AdjustChangeParam param)
    {
        // Messages from the logic object go out through the same event that the sliders use.
        AdjustParamChanged?.Invoke(id, param);
    }

    /// <summary>
    /// HandlerChangedイベントハンドラー
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">EventArgs</param>
    public void OnHandlerChanged(object? sender, EventArgs evt)
    {
        // AwakeFromNib runs first so that handlers and the dropdown exist. The flag is set before
        // the replay, because otherwise AdjustParams would store the copy again. Parameters are
        // replayed before capability data.
        AwakeFromNib();

        bHandlerChanged = true;
        if (tmpAdjParam != null) AdjustParams(tmpAdjParam);
        if (tmpCapaData != null) CapabilityData(tmpCapaData);
    }

    /// <summary>
    /// Awakes from nib
    /// </summary>
    public void AwakeFromNib()
    {

        // Each sub-control is wired only if it exists; Dispose removes the same handlers and sets
        // these references to null.
        if (viewToneCurve != null)
        {
            viewToneCurve.HandleRangeValueChangeCommit += HandleSliderValueInRectChangeCommit;
        }

        if (sliderToneCurve != null)
        {
            sliderToneCurve.HandleSlidersEntered += HandleEnteredToneCurveSlider;
            sliderToneCurve.HandleSlidersExited += HandleExitedToneCurveSlider;
            sliderToneCurve.HandleSliderValueChangeCommit += HandleToneCurveSliderValueChangeCommit;
        }

        //------------------------------------------------------
        // 下段枠付きスライダー

        if (sliderShadow != null)
        {
            sliderShadow.Title = "E_STR_ADJ_TONE_CURVE_SHADOW";
            sliderShadow.EnabledDraggingEvent = false;
            // Drag events feed the live curve preview in batch display; SliderValueChanged reports
            // the value once it is set.
            sliderShadow.SliderDragging += HandleSliderDraggingShadow;
            sliderShadow.SliderValueChanged += HandleSliderValueChanged;
        }

        if (sliderDark != null)
        {
            sliderDark.Title = "E_STR_ADJ_TONE_CURVE_DARK";
            sliderDark.EnabledDraggingEvent = false;
            sliderDark.SliderDragging += HandleSliderDraggingDark;
            sliderDark.SliderValueChanged += HandleSliderValueChanged;
        }

        if (sliderLight != null)
        {
            sliderLight.Title = "E_STR_ADJ_TONE_CURVE_LIGHT";
            sliderLight.EnabledDraggingEvent = false;
            sliderLight.SliderDragging += HandleSliderDraggingLight;
            sliderLight.SliderValueChanged += HandleSliderValueChanged;
        }

        if (sliderHighlight != null)
        {
            sliderHighlight.Title = "E_STR_ADJ_TONE_CURVE_HILIGHT";
            sliderHighlight.EnabledDraggingEvent = false;
            sliderHighlight.SliderDragging += HandleSliderDraggingHighlight;
            sliderHighlight.SliderValueChanged += HandleSliderValueChanged;
        }

        //------------------------------------------------------
        if (UIKit.UIApplication.SharedApplication.Delegate is AppDelegate delegateInstance)
        {
            // Button images are applied only when the application delegate is an AppDelegate; the
            // reset handler below is attached in every case.
            delegateInstance.SetupButtonImage(
              btnReset,
              "universal_btn_stay108.png",
              "universal_btn_rollover108.png",
              "universal_btn_click108.png",
              ""
              );
        }
        btnReset.Activated += HandleResetActivated;

        //------------------------------------------------------
        // 各パラメータの表示非表示の更新
        lblLevel.Text = "";
        // Labels stay blank until the pointer enters a range-slider handle.
        lblValue.Text = "";

        //------------------------------------------------------
        SetLabelSettings();

        // setupPromar
        this.logic.addPresetList = addPresetList;
        this.logic.resetPresetList = resetPresetList;
        this.logic.setSelectIndexPreset = setSelectIndexPreset;
        this.logic.getSelectIndexPreset = getSelectIndexPreset;
        this.logic.setEnablePresetComboBox = setEnablePresetComboBox;
        this.logic.setIdPresetComboBox = setIdPresetComboBox;
        this.logic.sendAdjustParamChangeMessage = sendAdjustParamChangeMessage;
        // Dropdown selection is handled entirely by the logic object, which reports back through
        // sendAdjustParamChangeMessage.
        setting.SelectionChanged += this.logic.OnPresetComboBoxSelectedIndexChanged;
        StringTxtData tooltip = Utility.GetStringTxt4Control(nameof(StringTextEnums.STR_FLT_PSePrst_TT));
        // The tooltip is set only on Mac Catalyst 15 or later.
        if (OperatingSystem.IsMacCatalystVersionAtLeast(15))
            setting.ToolTip = tooltip.Text;
        // Fixed frame inside AbsLayout's native view: origin (11, 6), size 221 × 26.
        setting.Frame = new CoreGraphics.CGRect(11, 6, 221, 26);
        setting.UpdateSize();

        (AbsLayout.Handler.PlatformView as UIKit.UIView).AddSubview(setting);
        // The dropdown has been added just before this call, so its text resources are set up
        // together with the other native subviews.
        NSUtility.SetupResourceTxt((AbsLayout.Handler.PlatformView as UIKit.UIView).Subviews);
    }

    //
    //  [prop] eProcessMode
    //
    public EPaletteProcessMode eProcessMode
    {
        set
        {
            // Write-only; the process mode is stored only in the logic object, and the reset
            // handler reads it back from there.
            logic.ProcessModeLogic = value;
        }
    }

    /// <summary>
    /// セレクションが変更されました.
    /// </summary>
    /// <param name="sender">送信者</param>
    /// <param name="e">Eイベントオブジェクト</param>
    private void HandleSelectionChanged(object sender, EventArgs e)
    {
        CtmDropDownlist? comboBox = sender as CtmDropDownlist;

        if (AdjustParamChanged != null)
        {
            AdjustChangeParam param = new AdjustChangeParam();
            // The selected index is looked up in m_dataSource and sent as a ushort under
            // TONING_PALETTE1.
            param.usValue = (ushort)m_dataSource.ValueAt(comboBox.SelectedIndex);
            AdjustParamChanged(EAdjustmentParameters.TONING_PALETTE1, param);
        }
    }

    /// <summary>
    /// Removes every handler and logic delegate attached in AwakeFromNib and sets the curve view
    /// and slider references to null; methods that use those references expect them to be set.
    /// </summary>
    protected void Dispose(bool disposing)
    {
        btnReset.Activated -= HandleResetActivated;

        this.logic.addPresetList -= addPresetList;
        this.logic.resetPresetList -= resetPresetList;
        this.logic.setSelectIndexPreset -= setSelectIndexPreset;
        this.logic.getSelectIndexPreset -= getSelectIndexPreset;
        this.logic.setEnablePresetComboBox -= setEnablePresetComboBox;
        this.logic.setIdPresetComboBox -= setIdPresetComboBox;
        this.logic.sendAdjustParamChangeMessage -= sendAdjustParamChangeMessage;
        setting.SelectionChanged -= this.logic.OnPresetComboBoxSelectedIndexChanged;

        if (viewToneCurve != null)
        {
            viewToneCurve.HandleRangeValueChangeCommit -= HandleSliderValueInRectChangeCommit;
            viewToneCurve = null;
        }

        if (sliderToneCurve != null)
        {
            sliderToneCurve.HandleSlidersEntered -= HandleEnteredToneCurveSlider;
            sliderToneCurve.HandleSlidersExited -= HandleExitedToneCurveSlider;
            sliderToneCurve.HandleSliderValueChangeCommit -= HandleToneCurveSliderValueChangeCommit;
            sliderToneCurve = null;
        }

        if (sliderShadow != null)
        {
            sliderShadow.SliderDragging -= HandleSliderDraggingShadow;
            sliderShadow.SliderValueChanged -= HandleSliderValueChanged;
            sliderShadow = null;
        }

        if (sliderDark != null)
        {
            sliderDark.SliderDragging -= HandleSliderDraggingDark;
            sliderDark.SliderValueChanged -= HandleSliderValueChanged;
            sliderDark = null;
        }

        if (sliderLight != null)
        {
            sliderLight.SliderDragging -= HandleSliderDraggingLight;
            sliderLight.SliderValueChanged -= HandleSliderValueChanged;
            sliderLight = null;
        }

        if (sliderHighlight != null)
        {
            sliderHighlight.SliderDragging -= HandleSliderDraggingHighlight;
            sliderHighlight.SliderValueChanged -= HandleSliderValueChanged;
            sliderHighlight = null;
        }
    }

    /// <summary>
    /// Builds the five label caches from localized strings. Example: shadow text "S" and dark text
    /// "D" give label 1 "S / D". The font comes from the first tone of each pair, and the colour
    /// comes from the first tone unless it is null, in which case the second is used. A missing
    /// string becomes "" with the default font.
    /// </summary>
    private void SetLabelSettings()
    {
        StringTxtData strLevel = Utility.GetStringTxt4Control("E_STR_ADJ_TONE_CURVE_LEVEL");
        StringTxtData strShadow = Utility.GetStringTxt4Control("E_STR_ADJ_TONE_CURVE_SHADOW");
        StringTxtData strDark = Utility.GetStringTxt4Control("E_STR_ADJ_TONE_CURVE_DARK");
        StringTxtData strLight = Utility.GetStringTxt4Control("E_STR_ADJ_TONE_CURVE_LIGHT");
        StringTxtData strHighlight = Utility.GetStringTxt4Control("E_STR_ADJ_TONE_CURVE_HILIGHT");

        string textShadowTonal = ((strShadow != null) && (strShadow.Text != null)) ? strShadow.Text : "";
        Font fontShadowTonal = ((strShadow != null) && (Font.Default != strShadow.StringFont)) ? strShadow.StringFont : Font.Default;
        Color? colorShadowTonal = ((strShadow != null) && (strShadow.StringColor != null)) ? strShadow.StringColor : null;

        string textDarkTonal = ((strDark != null) && (strDark.Text != null)) ? strDark.Text : "";
        Font fontDarkTonal = ((strDark != null) && (Font.Default != strDark.StringFont)) ? strDark.StringFont : Font.Default;
        Color? colorDarkTonal = ((strDark != null) && (strDark.StringColor != null)) ? strDark.StringColor : null;

        string textLightTonal = ((strLight != null) && (strLight.Text != null)) ? strLight.Text : "";
        Font fontLightTonal = ((strLight != null) && (Font.Default != strLight.StringFont)) ? strLight.StringFont : Font.Default;
        Color? colorLightTonal = ((strLight != null) && (strLight.StringColor != null)) ? strLight.StringColor : null;

        string textHighlightTonal = ((strHighlight != null) && (strHighlight.Text != null)) ? strHighlight.Text : "";
        Font fontHighlightTonal = ((strHighlight != null) && (Font.Default != strHighlight.StringFont)) ? strHighlight.StringFont : Font.Default;
        Color? colorHighlightTonal = ((strHighlight != null) && (strHighlight.StringColor != null)) ? strHighlight.StringColor : null;

        // All slots are reset before filling, so a missing level string leaves slots 0 and 4 empty
        // instead of stale.
        for (int i = 0; i < 5; i++)
        {
            _labelText[i] = "";
            _labelFont[i] = Font.Default;
            _labelColor[i] = null;
        }

        // The two end handles share the level text because UpadateLabel shows the whole range for
        // either of them.
        if (strLevel != null)
        {
            _labelText[0] = strLevel.Text;
            _labelFont[0] = strLevel.StringFont;
            _labelColor[0] = strLevel.StringColor;

            _labelText[4] = strLevel.Text;
            _labelFont[4] = strLevel.StringFont;
            _labelColor[4] = strLevel.StringColor;
        }

        _labelText[1] = textShadowTonal + " / " + textDarkTonal;
        _labelFont[1] = fontShadowTonal;
        _labelColor[1] = colorShadowTonal != null ? colorShadowTonal : colorDarkTonal;

        _labelText[2] = textDarkTonal + " / " + textLightTonal;
        _labelFont[2] = fontDarkTonal;
        _labelColor[2] = colorDarkTonal != null ? colorDarkTonal : colorLightTonal;

        _labelText[3] = textLightTonal + " / " + textHighlightTonal;
        _labelFont[3] = fontLightTonal;
        _labelColor[3] = colorLightTonal != null ? colorLightTonal : colorHighlightTonal;
    }

    /// <summary>
    /// バッチ表示をセットする・ゲットする。
    /// </summary>
    /// <value>
    /// バッチ表示
    /// </value>
    public bool BatchDisplay
    {
        get => _batchDisplay;
        set
        {
            _batchDisplay = value;
            // Also forwarded to the curve view, so the view must still be attached (not yet
            // disposed) when this is set.
            viewToneCurve.BatchDisplay = value;
        }
    }

    /// <summary>
    /// オブジェクトにコマンド情報を通知する
    /// </summary>
    /// <param name="value">コマンド情報</param>
    void CapabilityDataSlider(CtmMultiSlider sliderController, ToneCurvePanelLogic.ToneSliderData sliderData)
    {
        // A zero sum means the logic object has no range data yet, so the defaults ±20 with step 1
        // are used. Example: max 100, min -100, step 1 gives a sum of 1, so the real range is
        // applied.
        if (sliderData.max + sliderData.min + sliderData.step > 0)
        {
            sliderController.SetValues(sliderData.max, sliderData.min, sliderData.step);
        }
        else
        {
            // 初期画面表示時ダミーデータ
            sliderController.SetValues(DEF_SLIDER_VALUE_MAX, DEF_SLIDER_VALUE_MIN, DEF_SLIDER_VALUE_STEP);
        }
    }

    public virtual void CapabilityData(ClassDllCapabilityData value)
    {
        // Before the handler is ready, the capability data is copied into a new object with
        // value.Copy and replayed from OnHandlerChanged.
        if (!bHandlerChanged)
        {
            tmpCapaData = new ClassDllCapabilityData();
            value.Copy(ref tmpCapaData);
            return;
        }

        // The logic object is updated before the curve view.
        logic.CapabilityData = value;
        viewToneCurve.CapabilityData = value;
    }

    /// <summary>
    /// スライダーの調整パラメータを設定する
    /// </summary>
    /// <param name="sliderController">CtmImageSliderオブジェクト</param>
    /// <param name="clAdjustment">ClassAdjustmentParameters</param>
    /// <param name="eEditParam">調整パラメータ名</param>
    /// <param name="sr">調整値情報</param>
    /// <param name="scRange">変更可能範囲</param>
    private bool AdjustParamsSlider(CtmMultiSlider sliderController, ClassAdjustmentParameters clAdjustment, EAdjustmentParameters eFieldPresentsNo, ClassAdjustmentParameters.SRATIONAL sr)
    {
        // For monochrome camera output with a valid window, the slider is disabled and shows 0
        // over a denominator of 10, and false is returned. Otherwise IsFieldPresentsOrg decides
        // whether it is enabled. The result is OR'd into AdjustParams' enabled flag.
        if (checkIdx() && clAdjustment.eColorMode == EColorMode.BLACK_AND_WHITE && clAdjustment.eProcessMode == EProcessMode.VERSION_CAMERA_OUTPUT)
        {
            sliderController.Enabled = false;
            sliderController.Den = DEF_SLIDER_VALUE_DEN;
            sliderController.IntValue = DEF_SLIDER_VALUE_NUM;
            return false;
        }

        bool isEnabled = SetAdjustmentParameters.IsFieldPresentsOrg(clAdjustment, eFieldPresentsNo);
        sliderController.Enabled = isEnabled;

        if (isEnabled)
        {
            sliderController.Den = sr.slDen;
            sliderController.IntValue = sr.slNum;
            // The Id decides which parameter HandleSliderValueChanged and the drag handlers
            // report.
            sliderController.Id = eFieldPresentsNo; // 設定する
        }
        else
        {
            sliderController.Den = DEF_SLIDER_VALUE_DEN;
            sliderController.IntValue = DEF_SLIDER_VALUE_NUM;
        }

        return isEnabled;
    }

    /// <summary>
    /// スライダー操作部の調整パラメータを設定する
    /// </summary>
    /// <param name="toneCurveSlider">CtmToneCurveSliderオブジェクト</param>
    /// <param name="index">操作部のインデックス (0 - 4)</param>
    /// <param name="clAdjustment">ClassAdjustmentParameters</param>
    /// <param name="eFieldPresentsNo">調整パラメータ名</param>
    /// <param name="sliderValue">調整値</param>
    /// <param name="scRange">変更可能範囲</param>
    private bool AdjustParamsToneCurveSliderButton(CtmToneCurveSlider toneCurveSlider, int index, ClassAdjustmentParameters clAdjustment, EAdjustmentParameters eFieldPresentsNo, ushort sliderValue)
    {
        // Only enabled state and Id are set here; handle positions are applied later through
        // SetToneCurveSliderValues.
        CtmToneCurveSliderButton sliderButton = toneCurveSlider.GetSlider(index);
        if (checkIdx() && clAdjustment.eColorMode == EColorMode.BLACK_AND_WHITE && clAdjustment.eProcessMode == EProcessMode.VERSION_CAMERA_OUTPUT)
        {
            sliderButton.Enabled = false;
            return false;
        }

        bool isEnabled = SetAdjustmentParameters.IsFieldPresentsOrg(clAdjustment, eFieldPresentsNo);
        sliderButton.Enabled = isEnabled;

        if (isEnabled)
        {
            sliderButton.Id = eFieldPresentsNo; // 設定する
        }

        return isEnabled;
    }

    /// <summary>
    /// Central update. It stores the value in the logic object, may swap in monochrome defaults or
    /// restored parameters, sets ranges and values on the sliders and handles, passes offset limits
    /// and parameters to the curve view, and enables or disables the whole panel. It returns false
    /// only for the two process versions checked below.
    /// </summary>
    public virtual bool AdjustParams(ClassAdjustmentParameters value)
    {
        if (!bHandlerChanged)
        {
            // Before the handler is ready, only a copy is kept and replayed from OnHandlerChanged;
            // true is returned without touching any control.
            tmpAdjParam = new ClassAdjustmentParameters();
            value.copy(ref tmpAdjParam);
            return true;
        }

        // Set first so that ToneSliderDatas and RangeSliderDatas below reflect this value.
        logic.AdjustParam = value;

        bool enabled = false;

        // Display copy; it may be replaced with monochrome defaults or restored parameters, so
        // that value itself is not modified.
        ClassAdjustmentParameters dispAdjustmentParameters = value.clone();

        // Applies only to camera output with a valid window. In black-and-white custom mode, the
        // state is saved once and a neutral monochrome curve is shown. When the colour mode leaves
        // black-and-white while saved state exists, that state is restored.
        if (checkIdx() && value.eProcessMode == EProcessMode.VERSION_CAMERA_OUTPUT)
        {
            if (value.eColorMode == EColorMode.BLACK_AND_WHITE)
            {
                if (IsCustomMode())
                {
                    if (!nPrevValid[m_iWindowIdx])
                    {
                        // cLastParam holds the previous call's value, so the saved state is what
                        // was shown before switching to black-and-white; on the first call the
                        // current value is used.
                        nPrevParam[m_iWindowIdx] = cLastParam != null ? cLastParam : value.clone();

                        // Neutral curve: handles evenly spread at 0, 64, 128, 192 and 255 with all
                        // four offsets at 0. It is given to the logic object and broadcast so
                        // listeners apply it.
                        dispAdjustmentParameters.eToneCurveEditorStringColor = enTornCurveEditorPreset.MONOCHROME_PRESET_DEFAULT;
                        dispAdjustmentParameters.usToneCurveEditorRangeSlider1st = 0;
                        dispAdjustmentParameters.usToneCurveEditorRangeSlider2nd = 64;
                        dispAdjustmentParameters.usToneCurveEditorRangeSlider3rd = 128;
                        dispAdjustmentParameters.usToneCurveEditorRangeSlider4th = 192;
                        dispAdjustmentParameters.usToneCurveEditorRangeSlider5th = 255;

                        dispAdjustmentParameters.srShadowCurve.slNum = 0;
                        dispAdjustmentParameters.srDarkCurve.slNum = 0;
                        dispAdjustmentParameters.srLightCurve.slNum = 0;
                        dispAdjustmentParameters.srHighlightCurve.slNum = 0;

                        logic.AdjustParam = dispAdjustmentParameters;
                        AdjustParamSend(dispAdjustmentParameters);
                    }
                    // Marking the window as saved makes later black-and-white calls skip the save,
                    // so the pre-monochrome state is not overwritten.
                    nPrevValid[m_iWindowIdx] = true;
                }
                // The preset dropdown is disabled for every black-and-white camera-output call,
                // custom mode or not.
                setting.Enabled = false;
            }
            else if (nPrevValid[m_iWindowIdx] && IsCustomMode())
            {
                // The saved object itself becomes the display parameters, and clearPrevStatus then
                // forgets it so it is not restored a second time.
                logic.AdjustParam = nPrevParam[m_iWindowIdx];
                dispAdjustmentParameters = nPrevParam[m_iWindowIdx];
                AdjustParamSend(dispAdjustmentParameters);
                clearPrevStatus();
            }
        }

        // Remembered for the next call; see the save step above.
        cLastParam = value.clone();
        // enabled starts from the dropdown's state, so an enabled dropdown alone keeps the reset
        // button and curve enabled.
        enabled |= setting.Enabled;

        var dataDictionary = logic.ToneSliderDatas;

        // Ranges are applied before values so that each value lands inside its slider's range.
        CapabilityDataSlider(sliderShadow, dataDictionary[ToneCurvePanelLogic.ToneType.SHADOW]);
        CapabilityDataSlider(sliderDark, dataDictionary[ToneCurvePanelLogic.ToneType.DARK]);
        CapabilityDataSlider(sliderLight, dataDictionary[ToneCurvePanelLogic.ToneType.LIGHT]);
        CapabilityDataSlider(sliderHighlight, dataDictionary[ToneCurvePanelLogic.ToneType.HIGHLIGHT]);
        enabled |= AdjustParamsSlider(sliderShadow, value, dataDictionary[ToneCurvePanelLogic.ToneType.SHADOW].Id, dataDictionary[ToneCurvePanelLogic.ToneType.SHADOW].adjustValue);
        enabled |= AdjustParamsSlider(sliderDark, value, dataDictionary[ToneCurvePanelLogic.ToneType.DARK].Id, dataDictionary[ToneCurvePanelLogic.ToneType.DARK].adjustValue);
        enabled |= AdjustParamsSlider(sliderLight, value, dataDictionary[ToneCurvePanelLogic.ToneType.LIGHT].Id, dataDictionary[ToneCurvePanelLogic.ToneType.LIGHT].adjustValue);
        enabled |= AdjustParamsSlider(sliderHighlight, value, dataDictionary[ToneCurvePanelLogic.ToneType.HIGHLIGHT].Id, dataDictionary[ToneCurvePanelLogic.ToneType.HIGHLIGHT].adjustValue);

        var datas = logic.RangeSliderDatas;
        // Each handle takes its parameter Id from the matching RangeSliderDatas entry. Handle
        // values themselves are applied further down.
        enabled |= AdjustParamsToneCurveSliderButton(sliderToneCurve, 0, value, datas[0].adjustmentParameterId, datas[0].adjustValue);
        enabled |= AdjustParamsToneCurveSliderButton(sliderToneCurve, 1, value, datas[1].adjustmentParameterId, datas[1].adjustValue);
        enabled |= AdjustParamsToneCurveSliderButton(sliderToneCurve, 2, value, datas[2].adjustmentParameterId, datas[2].adjustValue);
        enabled |= AdjustParamsToneCurveSliderButton(sliderToneCurve, 3, value, datas[3].adjustmentParameterId, datas[3].adjustValue);
        enabled |= AdjustParamsToneCurveSliderButton(sliderToneCurve, 4, value, datas[4].adjustmentParameterId, datas[4].adjustValue);
        // Handle limits span from handle 0's minimum to handle 4's maximum; the curve view gets
        // the same upper bound.
        sliderToneCurve.SetSlidersLimit((ushort)datas[0].min, (ushort)datas[4].max);
        sliderToneCurve.Slider1stRangeMin = (ushort)datas[1].min;
        sliderToneCurve.Slider5thRangeMin = (ushort)datas[4].max;
        viewToneCurve.SlidersRangeMax = (ushort)datas[4].max;

        // Equal min and max, such as 0 and 0 before capabilities arrive, fall back to ±20 for the
        // curve view's offset range.
        CorrentMaxMin(dataDictionary[ToneCurvePanelLogic.ToneType.SHADOW].max, dataDictionary[ToneCurvePanelLogic.ToneType.SHADOW].min, out int shadowMax, out int shadowMin);
        viewToneCurve.ShadowOffsetMax = shadowMax;
        viewToneCurve.ShadowOffsetMin = shadowMin;

        CorrentMaxMin(dataDictionary[ToneCurvePanelLogic.ToneType.DARK].max, dataDictionary[ToneCurvePanelLogic.ToneType.DARK].min, out int darkMax, out int darkMin);
        viewToneCurve.DarkOffsetMax = darkMax;
        viewToneCurve.DarkOffsetMin = darkMin;

        CorrentMaxMin(dataDictionary[ToneCurvePanelLogic.ToneType.LIGHT].max, dataDictionary[ToneCurvePanelLogic.ToneType.LIGHT].min, out int lightMax, out int lightMin);
        viewToneCurve.LightOffsetMax = lightMax;
        viewToneCurve.LightOffsetMin = lightMin;

        CorrentMaxMin(dataDictionary[ToneCurvePanelLogic.ToneType.HIGHLIGHT].max, dataDictionary[ToneCurvePanelLogic.ToneType.HIGHLIGHT].min, out int hilightMax, out int hilightMin);
        viewToneCurve.HighlightOffsetMax = hilightMax;
        viewToneCurve.HighlightOffsetMin = hilightMin;

        // Not a copy: eProcessMode is written into dispAdjustmentParameters itself, which is a
        // clone of value except when saved parameters were restored.
        ClassAdjustmentParameters _param = dispAdjustmentParameters;
        _param.eProcessMode = logic.ProcessMode;
        viewToneCurve.AdjustmentParameters = _param;

        // Black And White Proのときはトーンカーブ設定無効
        if ((long)value.eProcessVersion == -562949953421312L ||
                (long)value.eProcessVersion == -281474976710656L)
        {
            // Returns before the reset button, the curve's enabled state, the handle positions and
            // eLastFilterMode are updated, so these keep their state from the previous call.
            return false;
        }

        // When anything is enabled, the handles move to the logic object's values. Otherwise they
        // go to 0/64/128/192/255, the panel is disabled and the histogram is cleared. In both
        // cases the curve is redrawn from the current offset slider values.
        if (enabled)
        {
            btnReset.Enabled = true;
            viewToneCurve.ToneEbnable(true);
            SetToneCurveSliderValues(datas[0].adjustValue, datas[1].adjustValue, datas[2].adjustValue, datas[3].adjustValue, datas[4].adjustValue);
            UpdateToneCurveImage(sliderToneCurve, sliderShadow.IntValue, sliderDark.IntValue, sliderLight.IntValue, sliderHighlight.IntValue);
        }
        else
        {
            btnReset.Enabled = false;
            viewToneCurve.ToneEbnable(false);
            SetToneCurveSliderValues(0, 64, 128, 192, 255);
            UpdateToneCurveImage(sliderToneCurve, sliderShadow.IntValue, sliderDark.IntValue, sliderLight.IntValue, sliderHighlight.IntValue);
            ClearHistgramImage();
        }

        // Recorded for the next call's IsCustomMode check.
        eLastFilterMode = eFilterMode;

        return true;
    }

    /// <summary>
    /// サンプル画像更新
    /// </summary>
    private void AdjustParamSend(ClassAdjustmentParameters cParam)
    {
        // Broadcasts the preset colour and the four offsets, also moving each offset slider. The
        // five handle values are then reported under each handle's current Id; these Ids come from
        // the previous AdjustParams call, because this runs before the handle Ids are set. One
        // param object is reused for the first five events.
        AdjustChangeParam param = new AdjustChangeParam();
        param.iValue = (int)cParam.eToneCurveEditorStringColor;
        AdjustParamChanged?.Invoke(EAdjustmentParameters.TONE_CURVE_EDITOR_STRING_COLOR, param);
        param.iValue = cParam.srShadowCurve.slNum;
        AdjustParamChanged?.Invoke(EAdjustmentParameters.TONAL_SLIDER_SHADOW, param);
        sliderShadow.IntValue = param.iValue;

        param.iValue = cParam.srDarkCurve.slNum;
        AdjustParamChanged?.Invoke(EAdjustmentParameters.TONAL_SLIDER_DARK, param);
        sliderDark.IntValue = param.iValue;

        param.iValue = cParam.srLightCurve.slNum;
        AdjustParamChanged?.Invoke(EAdjustmentParameters.TONAL_SLIDER_LIGHT, param);
        sliderLight.IntValue = param.iValue;

        param.iValue = cParam.srHighlightCurve.slNum;
        AdjustParamChanged?.Invoke(EAdjustmentParameters.TONAL_SLIDER_HIGHLIGHT, param);
        sliderHighlight.IntValue = param.iValue;
        param.Dispose();
        // These calls only report values; the handles move later through SetToneCurveSliderValues
        // in AdjustParams.
        ChangeToneCurveSliderValue(sliderToneCurve.GetSlider(0), cParam.usToneCurveEditorRangeSlider1st);
        ChangeToneCurveSliderValue(sliderToneCurve.GetSlider(1), cParam.usToneCurveEditorRangeSlider2nd);
        ChangeToneCurveSliderValue(sliderToneCurve.GetSlider(2), cParam.usToneCurveEditorRangeSlider3rd);
        ChangeToneCurveSliderValue(sliderToneCurve.GetSlider(3), cParam.usToneCurveEditorRangeSlider4th);
        ChangeToneCurveSliderValue(sliderToneCurve.GetSlider(4), cParam.usToneCurveEditorRangeSlider5th);
    }

    /// <summary>
    /// スライダー値補正
    /// </summary>
    static void CorrentMaxMin(int srcMax, int srcMin, out int destMax, out int destMin)
    {
        // Example: 50 and -50 pass through unchanged; 0 and 0 become 20 and -20.
        if (srcMax != srcMin)
        {
            destMax = srcMax;
            destMin = srcMin;
        }
        else
        {
            destMax = DEF_SLIDER_VALUE_MAX;
            destMin = DEF_SLIDER_VALUE_MIN;
        }
    }

    /// <summary>
    /// [Event] スライダー値変更
    /// </summary>
    /// <param name="sender">送信者</param>
    /// <param name="e">Eイベントオブジェクト</param>
    protected void HandleSliderValueChanged(object? sender, EventArgs e)
    {
        // Reports the slider's IntValue under its Id. The curve view's movable-area display is
        // cleared even when no listener is attached.
        if (AdjustParamChanged != null)
        {
            CtmMultiSlider? slider = sender as CtmMultiSlider;
            AdjustChangeParam param = new();
            if (slider is null)
                return;

            param.iValue = slider.IntValue;
            AdjustParamChanged(slider.Id, param);
            param.Dispose();
        }

        viewToneCurve.ClearMovableArea();
    }

    /// <summary>
    /// Redraws the curve from the five handle values and four offsets, and draws the movable area
    /// for the offset at index. The display refreshes once if either drawing step reports a change.
    /// </summary>
    private void HandleSliderDragging(int index, int sv, bool isStart)
    {
        bool update = false;

        // トーンカーブを更新
        if (viewToneCurve.ChangeLine(sliderToneCurve.GetSliderValue(0), sliderToneCurve.GetSliderValue(1), sliderToneCurve.GetSliderValue(2), sliderToneCurve.GetSliderValue(3),
                sliderToneCurve.GetSliderValue(4), sliderShadow.IntValue, sliderDark.IntValue, sliderLight.IntValue, sliderHighlight.IntValue))
        {
            update = true;
        }

        // 可動範囲表示
        if (viewToneCurve.DrawMovableArea(index, sv, isStart, sliderToneCurve.GetSliderValue(0), sliderToneCurve.GetSliderValue(1), sliderToneCurve.GetSliderValue(2), sliderToneCurve.GetSliderValue(3), sliderToneCurve.GetSliderValue(4)))
        {
            update = true;
        }

        if (update)
        {
            viewToneCurve.UpdateDisplay();
        }
    }

    /// <summary>
    /// ドラッグ終了で値を通知
    /// </summary>
    protected void HandleSliderDraggingValueChanged(CtmMultiSlider slider)
    {
        // Reports the slider's value during a drag; the Id set in AdjustParamsSlider chooses the
        // parameter.
        if (AdjustParamChanged != null)
        {
            AdjustChangeParam param = new AdjustChangeParam();
            param.iValue = slider.IntValue;
            AdjustParamChanged(slider.Id, param);
            param.Dispose();
        }
    }

    protected void HandleSliderDraggingShadow(object? sender, bool isStart)
    {
        // Drag preview and drag reporting happen only in batch display; otherwise nothing is sent
        // while dragging.
        if (!BatchDisplay)
        {
            return;
        }

        if (sender is CtmMultiSlider slider)
        {
            // Index 0–3 stands for shadow, dark, light and highlight, the same mapping
            // HandleSliderValueInRectChangeCommit uses.
            HandleSliderDragging(0, slider.IntValue, isStart);

            HandleSliderDraggingValueChanged(slider);
        }
    }

    protected void HandleSliderDraggingDark(object? sender, bool isStart)
    {
        if (!BatchDisplay)
        {
            return;
        }
        if (sender is CtmMultiSlider slider)
        {
            HandleSliderDragging(1, slider.IntValue, isStart);

            HandleSliderDraggingValueChanged(slider);
        }
    }

    protected void HandleSliderDraggingLight(object? sender, bool isStart)
    {
        if (!BatchDisplay)
        {
            return;
        }

        if (sender is CtmMultiSlider slider)
        {
            HandleSliderDragging(2, slider.IntValue, isStart);

            HandleSliderDraggingValueChanged(slider);
        }
    }

    protected void HandleSliderDraggingHighlight(object? sender, bool isStart)
    {
        if (!BatchDisplay)
        {
            return;
        }

        if (sender is CtmMultiSlider slider)
        {
            HandleSliderDragging(3, slider.IntValue, isStart);

            HandleSliderDraggingValueChanged(slider);
        }
    }

    private void SetSliderValue(CtmMultiSlider sliderController, int num)
    {
        // Disabled sliders are left unchanged. Enabled ones get the value and then go through the
        // same handler as a user change, so listeners are notified.
        if (sliderController.Enabled)
        {
            sliderController.IntValue = num;
            HandleSliderValueChanged(sliderController, EventArgs.Empty);
        }
    }

    private void ChangeToneCurveSliderValue(CtmToneCurveSliderButton sliderButton, ushort sv)
    {
        // Sends the value under the handle's Id without moving the handle on screen.
        if (AdjustParamChanged != null)
        {
            AdjustChangeParam param = new AdjustChangeParam();
            param.usValue = sv;
            AdjustParamChanged(sliderButton.Id, param);
            param.Dispose();
        }
    }

    private void SetToneCurveSliderValue(CtmToneCurveSlider toneCurveSlider, int index, ushort sv)
    {
        CtmToneCurveSliderButton sliderButton = toneCurveSlider.GetSlider(index);
        // Disabled handles are skipped, so no value is reported for them.
        if (sliderButton.Enabled)
        {
            ChangeToneCurveSliderValue(sliderButton, sv);
        }
    }

    private void SetToneCurveSliderValues(ushort sv0, ushort sv1, ushort sv2, ushort sv3, ushort sv4)
    {
        // 各スライダーの値を反映してリミットを再設定 値が変更されていたらtrue
        if (sliderToneCurve.ChangeSliderValues(sv0, sv1, sv2, sv3, sv4))
        {
            // スライダーを再描画
            sliderToneCurve.UpdateDisplay();
        }
    }

    /// <summary>
    /// [Event] リセットボタンクリック
    /// </summary>
    /// <param name="sender">送信者</param>
    /// <param name="e">Eイベントオブジェクト</param>
    protected void HandleResetActivated(object? sender, EventArgs e)
    {
        // The reset mode comes from the preference, but batch display always forces the zero
        // reset. Other reset modes match no case and do nothing.
        var ePaletteReset = CommonPreference.eResetMode;

        if (_batchDisplay)
        {
            ePaletteReset = EPaletteReset.E_PALETTE_RESET_0_RESET;
        }

        var resetRangeDatas = viewToneCurve.resetRangeDatas;
        switch (ePaletteReset)
        {
            case EPaletteReset.E_PALETTE_RESET_CAMERA:
                ushort usVal1 = 0;
                ushort usVal2 = 0;
                ushort usVal3 = 0;
                ushort usVal4 = 0;
                ushort usVal5 = 0;
                int slShadow = 0;
                int slDark = 0;
                int slLight = 0;
                int slHiLight = 0;

                // Capture-time reset values are read from the active review window's
                // AdjustParamCaptReset.
                var captParam = (UIKit.UIApplication.SharedApplication.Delegate as AppDelegate)?.GetActiveReveiwWindow()?.AdjustParamCaptReset;

                // Camera output uses the colour fields; every other process mode uses the
                // Monochrome fields.
                if (logic.ProcessMode == EProcessMode.VERSION_CAMERA_OUTPUT)
                {
                    usVal1 = captParam.usToneCurveEditorRangeSlider1st;
                    usVal2 = captParam.usToneCurveEditorRangeSlider2nd;
                    usVal3 = captParam.usToneCurveEditorRangeSlider3rd;
                    usVal4 = captParam.usToneCurveEditorRangeSlider4th;
                    usVal5 = captParam.usToneCurveEditorRangeSlider5th;
                    slShadow = captParam.srShadowCurve.slNum;
                    slDark = captParam.srDarkCurve.slNum;
                    slLight = captParam.srLightCurve.slNum;
                    slHiLight = captParam.srHighlightCurve.slNum;
                }
                else
                {
                    usVal1 = captParam.usToneCurveEditorRangeSlider1stMonochrome;
                    usVal2 = captParam.usToneCurveEditorRangeSlider2ndMonochrome;
                    usVal3 = captParam.usToneCurveEditorRangeSlider3rdMonochrome;
                    usVal4 = captParam.usToneCurveEditorRangeSlider4thMonochrome;
                    usVal5 = captParam.usToneCurveEditorRangeSlider5thMonochrome;
                    slShadow = captParam.srToneCurveEditorShadowMonochrome.slNum;
                    slDark = captParam.srToneCurveEditorDarkMonochrome.slNum;
                    slLight = captParam.srToneCurveEditorLightMonochrome.slNum;
                    slHiLight = captParam.srToneCurveEditorHighlightMonochrome.slNum;
                }

                SetSliderValue(sliderShadow, slShadow);
                SetSliderValue(sliderDark, slDark);
                SetSliderValue(sliderLight, slLight);
                SetSliderValue(sliderHighlight, slHiLight);

                // Values are reported first, then the handles are moved and limits reset in one
                // step below.
                SetToneCurveSliderValue(sliderToneCurve, 0, usVal1);
                SetToneCurveSliderValue(sliderToneCurve, 1, usVal2);
                SetToneCurveSliderValue(sliderToneCurve, 2, usVal3);
                SetToneCurveSliderValue(sliderToneCurve, 3, usVal4);
                SetToneCurveSliderValue(sliderToneCurve, 4, usVal5);
                SetToneCurveSliderValues(usVal1, usVal2, usVal3, usVal4, usVal5);

                // 表示更新
                UpdateToneCurveImage(sliderToneCurve, sliderShadow.IntValue, sliderDark.IntValue, sliderLight.IntValue, sliderHighlight.IntValue);

                break;
            case EPaletteReset.E_PALETTE_RESET_0_RESET:
                SetSliderValue(sliderShadow, 0);
                SetSliderValue(sliderDark, 0);
                SetSliderValue(sliderLight, 0);
                SetSliderValue(sliderHighlight, 0);

                // Runs only when the curve view supplies exactly five reset points; each point's X
                // is used as a handle value.
                if (resetRangeDatas.Length == 5)
                {
                    // When isChekAllSliderFirstOnBatch is true, handles are reported from 4 down
                    // to 0, otherwise from 0 up to 4; with startIndex 4, i = 0 gives 4 and i = 4
                    // gives 0.
                    int startIndex = sliderToneCurve.isChekAllSliderFirstOnBatch() ? 4 : 0;
                    for (int i = 0; i < 5; i++)
                    {
                        int index = startIndex == 0 ? i : (startIndex - i);
                        SetToneCurveSliderValue(sliderToneCurve, index, (ushort)resetRangeDatas[index].X);
                    }
                    SetToneCurveSliderValues((ushort)resetRangeDatas[0].X, (ushort)resetRangeDatas[1].X, (ushort)resetRangeDatas[2].X, (ushort)resetRangeDatas[3].X, (ushort)resetRangeDatas[4].X);
                }

                // 表示更新
                UpdateToneCurveImage(sliderToneCurve, sliderShadow.IntValue, sliderDark.IntValue, sliderLight.IntValue, sliderHighlight.IntValue);

                break;
        }
    }

    /// <summary>
    /// Does nothing without a curve view or range slider, for example after Dispose; it redraws
    /// only when ChangeLine reports a change.
    /// </summary>
    private void UpdateToneCurveImage(CtmToneCurveSlider? toneCurveSlider, int svShadow, int svDark, int svLight, int svHighlight)
    {
        if (viewToneCurve is null || toneCurveSlider is null)
        {
            return;
        }

        if (viewToneCurve.ChangeLine(toneCurveSlider.GetSliderValue(0), toneCurveSlider.GetSliderValue(1), toneCurveSlider.GetSliderValue(2), toneCurveSlider.GetSliderValue(3),
                toneCurveSlider.GetSliderValue(4), svShadow, svDark, svLight, svHighlight))
        {
            viewToneCurve.UpdateDisplay();
        }
    }

    private void ClearHistgramImage()
    {
        // 128 zero-filled bins make an empty histogram.
        byte[] histData = new byte[128];
        for (int i = 0; i < histData.Length; ++i)
        {
            histData[i] = 0;
        }

        if (viewToneCurve.ChangeHistogram(histData))
        {
            viewToneCurve.UpdateDisplay();
        }
    }

    public void UpdateHistgramImage(byte[]? histData)
    {
        // Ignored in batch display or while the panel is disabled (reset button off); a null
        // histogram clears the display.
        if (_batchDisplay || !btnReset.Enabled)
        {
            return;
        }

        if (histData != null)
        {
            if (viewToneCurve.ChangeHistogram(histData))
            {
                viewToneCurve.UpdateDisplay();
            }
        }
        else
        {
            ClearHistgramImage();
        }
    }

    /// <summary>
    /// [Event] トーンカーブ用横スライダー値変更確定
    /// </summary>
    /// <param name="sender">送信者</param>
    /// <param name="e">Eイベントオブジェクト</param>
    protected void HandleToneCurveSliderValueChangeCommit(object sender, int index, bool isCommit)
    {
        // Moving an end handle reports all five handle values, starting from the opposite end: 4
        // down to 0 for the left handle, 0 up to 4 for the right. A middle handle reports only its
        // own value. The label and the curve are then refreshed.
        CtmToneCurveSlider toneCurveSlider = (CtmToneCurveSlider)sender;

        if (index == 0) // 一番左
        {
            // 左から順に固定値通知
            ushort sv0 = toneCurveSlider.GetSliderValue(0);
            ushort sv1 = toneCurveSlider.GetSliderValue(1);
            ushort sv2 = toneCurveSlider.GetSliderValue(2);
            ushort sv3 = toneCurveSlider.GetSliderValue(3);
            ushort sv4 = toneCurveSlider.GetSliderValue(4);
            ChangeToneCurveSliderValue(toneCurveSlider.GetSlider(4), sv4);
            ChangeToneCurveSliderValue(toneCurveSlider.GetSlider(3), sv3);
            ChangeToneCurveSliderValue(toneCurveSlider.GetSlider(2), sv2);
            ChangeToneCurveSliderValue(toneCurveSlider.GetSlider(1), sv1);
            ChangeToneCurveSliderValue(toneCurveSlider.GetSlider(0), sv0);
        }
        else if (4 == index) // 一番右
        {
            // 右から順に固定値通知
            ushort sv0 = toneCurveSlider.GetSliderValue(0);
            ushort sv1 = toneCurveSlider.GetSliderValue(1);
            ushort sv2 = toneCurveSlider.GetSliderValue(2);
            ushort sv3 = toneCurveSlider.GetSliderValue(3);
            ushort sv4 = toneCurveSlider.GetSliderValue(4);
            ChangeToneCurveSliderValue(toneCurveSlider.GetSlider(0), sv0);
            ChangeToneCurveSliderValue(toneCurveSlider.GetSlider(1), sv1);
            ChangeToneCurveSliderValue(toneCurveSlider.GetSlider(2), sv2);
            ChangeToneCurveSliderValue(toneCurveSlider.GetSlider(3), sv3);
            ChangeToneCurveSliderValue(toneCurveSlider.GetSlider(4), sv4);
        }
        else // 中間
        {
            // 中間固定値通知
            ChangeToneCurveSliderValue(toneCurveSlider.GetSlider(index), toneCurveSlider.GetSliderValue(index));
        }

        UpadateLabel(toneCurveSlider, index);
        UpdateToneCurveImage(toneCurveSlider, sliderShadow.IntValue, sliderDark.IntValue, sliderLight.IntValue, sliderHighlight.IntValue);
    }

    /// <summary>
    /// [Event] トーンカーブ用横スライダーエンター
    /// </summary>
    /// <param name="sender">送信者</param>
    /// <param name="e">Eイベントオブジェクト</param>
    protected void HandleEnteredToneCurveSlider(object sender, int index)
    {
        UpadateLabel(sender as CtmToneCurveSlider, index);
    }

    /// <summary>
    /// ラベル更新
    /// </summary>
    /// <param name="sender">送信者</param>
    /// <param name="e">Eイベントオブジェクト</param>
    protected void UpadateLabel(CtmToneCurveSlider? toneCurveSlider, int index)
    {
        if (toneCurveSlider == null)
        {
            return;
        }

        // Remembered so that HandleExitedToneCurveSlider can tell whether the label belongs to the
        // handle being left.
        _indexToneCurveSlider = index;

        //------------------------------------------------------
        // 各パラメータの表示非表示の更新
        lblLevel.Text = "";
        lblValue.Text = "";

        if (index == 0 || 4 == index)
        {
            // An end handle shows the whole range, for example handles at 0 and 255 give "0-255";
            // a middle handle shows only its own value.
            lblValue.Text = String.Format("{0}-{1}", toneCurveSlider.GetSliderValue(0), toneCurveSlider.GetSliderValue(4));
        }
        else
        {
            lblValue.Text = String.Format("{0}", toneCurveSlider.GetSliderValue(index));
        }

        if (_labelText[index] != null)
        {
            lblLevel.Text = _labelText[index];
        }

        // The font is applied only when it is not the default, so otherwise the labels keep the
        // font set for an earlier handle.
        if (Font.Default != _labelFont[index])
        {
            lblLevel.FontFamily = _labelFont[index].Family;
            lblLevel.FontSize = _labelFont[index].Size;

            lblValue.FontFamily = _labelFont[index].Family;
            lblValue.FontSize = _labelFont[index].Size;
        }

        if (_labelColor[index] != null)
        {
            lblLevel.TextColor = _labelColor[index];
            lblValue.TextColor = _labelColor[index];
        }
    }

    /// <summary>
    /// [Event] トーンカーブ用横スライダーエグジット
    /// </summary>
    /// <param name="sender">送信者</param>
    /// <param name="e">Eイベントオブジェクト</param>
    protected void HandleExitedToneCurveSlider(object sender, int index)
    {
        // An exit from a handle other than the one last entered leaves the labels unchanged.
        if (index != _indexToneCurveSlider)
        {
            return;
        }

        lblLevel.Text = "";
        lblValue.Text = "";
    }

    /// <summary>
    /// [Event] スライダー値変更(ビュー上での変更確定(0-255)
    /// </summary>
    /// <param name="sender">送信者</param>
    /// <param name="index">スライダー順番</param>
    /// <param name="sv">スライダー値</param>
    protected void HandleSliderValueInRectChangeCommit(object sender, int index, int sv)
    {
        // Offset changes made on the curve view map indexes 0–3 to shadow, dark, light and
        // highlight; other indexes are ignored, and SetSliderValue skips disabled sliders.
        switch (index)
        {
            default: /* nop */ break;
            case 0: SetSliderValue(sliderShadow, sv); break;
            case 1: SetSliderValue(sliderDark, sv); break;
            case 2: SetSliderValue(sliderLight, sv); break;
            case 3: SetSliderValue(sliderHighlight, sv); break;
        }
    }
}
