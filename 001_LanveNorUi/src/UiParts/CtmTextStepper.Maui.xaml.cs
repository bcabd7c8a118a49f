/*
 * Numeric stepper with left and right buttons around a text label. Both buttons feed
 * HandleButtonActivated, which computes the new value from the button's Idtf, the display type and
 * the Ctrl and Shift keys. It then clamps the value to the range, stores it, calls update to
 * refresh button enablement and label text, and raises StepperValueChanged. Most property setters
 * only record into the values table; IntValue and FloatValue clamp against the range fields and
 * refresh at once. The constructor builds the children, while Initialize, reached through
 * AwakeFromNib, sets the default range.
 */
namespace LanveNor.Ui.UiParts;
using System.Text;
using Common_MAUI.PreferenceData;
using Common_MAUI.Generic;
using Common_MAUI.UiUtility;
using Microsoft.Maui.Graphics;
using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Common.ExtStructure;
using LanveNor.Ui.UiParts.iOS;

[Microsoft.Maui.Controls.Xaml.XamlFilePath("UiParts/CtmTextStepper.xaml")]
public partial class CtmTextStepper : ContentView
{
    #region override
    /// <summary>
    /// Gives the same tag to both buttons, the label and the background image.
    /// </summary>
    public void SetupTag(int tag)
    {
        this.Tag = tag;

        this.btnLeft.SetupTag(tag);
        this.btnRight.SetupTag(tag);

        this.lblTitle.SetupTag(tag);
        this.imgBk.SetupTag(tag);
    }
    #endregion

    #region private data member
    public CtmTextStepper()
	{
		InitializeComponent();
    }
    #endregion

    #region event
    internal event EventHandler? StepperValueChanged;
    #endregion

    #region property
    /// <summary>
    /// This CheckBox is for the MW rate UI
    /// </summary>
    public bool m_bIsMwRate { set => values[nameof(m_bIsMwRate)] = value; }

    #endregion// #region MyClass: private data member

    #region S1C_PhotoPro
    void Initialize()
    {
        values[nameof(_suffix)] = "";

        values[nameof(_Display)] = 2;
        values[nameof(_TickMarksCount)] = 39;

        // The defaults are a range of 0 to 100 with 101 tick marks and value 0, set both in the
        // values table and in the fields.
        values[nameof(_MinValue)] = 0;
        values[nameof(_MaxValue)] = 100;
        values[nameof(_TickMarksCount)] = 101;
        values[nameof(_Value)] = false;
        values[nameof(_float_Value)] = (float)0.0;

        _suffix = "";
        _MinValue = 0;
        _MaxValue = 100;
        _TickMarksCount = 101;
        _Value = 0;

        _Enable = true;

        // Forces both buttons to the 14x13 icon size regardless of IconSize, then refreshes layout
        // and label.
        btnRight.IconSize = ECharIconSize.kCharBoxIconSize_14x13;
        btnLeft.IconSize = ECharIconSize.kCharBoxIconSize_14x13;

        updateSize();
        update();
    }
    /// <summary>
    /// Builds no children and ignores displaySize, unlike the parameterless constructor.
    /// </summary>
    public CtmTextStepper(ECharIconSize displaySize)
    {
    }
    public ECharIconSize IconSize { set => values[nameof(_IconSize)] = value; }
    public TYPES DisplayType { set => values[nameof(_Display)] = value; }
    /// <summary>
    /// The range is bounded below by 0 and above by Model.EOS_V_LIMIT2 when assigned.
    /// </summary>
    public int MinValue { set => values[nameof(_MinValue)] = Math.Max(value, 0); }
    public int MaxValue { set => values[nameof(_MaxValue)] = Math.Min(value, Model.EOS_V_LIMIT2); }
    /// <summary>
    /// Clamps against _MinValue and _MaxValue as they stand, e.g. 150 with a range of 0 to 100
    /// stores 100. It then refreshes the label and buttons without raising StepperValueChanged.
    /// </summary>
    public int IntValue
    {
        set
        {
            var v = Math.Min(value, _MaxValue);
            v = Math.Max(v, _MinValue);
            values[nameof(_Value)] = v;
            update();
        }
    }
    public float FloatValue
    {
        set
        {
            var v = Math.Min(value, _MaxValue);
            v = Math.Max(v, _MinValue);
            values[nameof(_float_Value)] = v;
            update();
        }
    }
    public int TickMarksCount { set => values[nameof(_TickMarksCount)] = Math.Max(0, value); }
    public string Suffix { set => values[nameof(_suffix)] = $"{value ?? ""}"; }
    public Microsoft.Maui.Graphics.Color TextColor { set => values[nameof(m_textColor)] = value; }
    public Microsoft.Maui.Font TextFont { set => values[nameof(m_textFont)] = value; }

    public bool Enabled { set => values[nameof(_Enable)] = value; }
    public bool Hiddlen { set => values[nameof(m_bEnableHidden)] = value; }
    public bool MouseDownContinuously { set; get; }
    #endregion

    #region OBJC_CAMERA
    #region AwakeFromNib
    public void AwakeFromNib()
    {
        Initialize();
    }
    #endregion// #region AwakeFromNib

    #region zAutoConservative
    protected void Dispose(bool disposing)
    {
    }
    #endregion// #region zAutoConservative

    /// <summary>
    /// Branch order matters. In delay mode every button except Idtf 100 steps through the delay
    /// table, so Idtf 0 jumps to the minimum only outside delay mode. Otherwise Idtf 100 sets the
    /// maximum and Idtf 0 the minimum. Plain left/right presses move by 1, with Ctrl by 10, and
    /// with Ctrl and Shift to the end of the range.
    /// </summary>
    void HandleButtonActivated(object? sender, EventArgs e)
    {
        CtmPushButton2? btn = (CtmPushButton2?)sender;
        float fValue;

        if (btn != null && _Display == TYPES.kDelayType && btn.Idtf != 100)
        {
            int index = btn.Idtf;
            // The table index comes from the button id and the current value, and the value
            // becomes that table entry.
            index = AppSystemMng.GetCameraDelayIndex(index, _Value);
            _Value = AppSystemMng.cameraDelayTime[index];
        }
        else if (btn != null && btn.Idtf == 100)
        {
            _Value = _MaxValue;
        }
        else if (btn != null && btn.Idtf == 0)
        {
            _Value = _MinValue;
        }
        else
        {
            if (btn == btnLeft)
            {
                ushort state = Control.UtilFuncs.GetKeyState(Control.UtilFuncs.VK_CONTROL);

                // A set high bit in the returned state means the key is held.
                if ((state & 0x8000) != 0)
                {
                    state = Control.UtilFuncs.GetKeyState((int)Keys.ShiftKey);

                    if ((state & 0x8000) != 0)
                        _Value = _MinValue;
                    else
                        _Value -= 10;
                }
                else
                    _Value--;
            }
            else
            {

                ushort state = Control.UtilFuncs.GetKeyState(Control.UtilFuncs.VK_CONTROL);

                if ((state & 0x8000) != 0)
                {
                    state = Control.UtilFuncs.GetKeyState((int)Keys.ShiftKey);

                    if ((state & 0x8000) != 0)
                        _Value = _MaxValue;
                    else
                        _Value += 10;
                }
                else
                    _Value++;
            }

            fValue = _Value;
            // Values within ±100 stay as they are; beyond that the excess is doubled: 50 stays 50,
            // 101 becomes 102 and -150 becomes -200.
            fValue -= (int)Math.Min(Math.Abs(_Value), (uint)100) * Math.Sign(_Value);
            fValue += (int)_Value;

            _Value = (int)fValue;
        }

        // Clamping comes after every branch, so _Value stays within _MinValue.._MaxValue.
        _Value = (int)CommonKit.clip(_MinValue, _Value, _MaxValue);

        // Recomputes the float from the clamped integer with the same branches. The ±100 rule can
        // make it differ from _Value, e.g. a clamped 150 gives fValue 200.
        if (btn != null && _Display == TYPES.kDelayType && btn.Idtf != 100)
        {
            fValue = _Value;
        }
        else if (btn != null && btn.Idtf == 100)
        {
            _Value = _MaxValue;
            fValue = (float)_MaxValue;
        }
        else if (btn != null && btn.Idtf == 0)
        {
            _Value = _MinValue;
            fValue = (float)_MinValue;
        }
        else
        {
            fValue = _Value;
            fValue -= (int)Math.Min(Math.Abs(_Value), (uint)100) * Math.Sign(_Value);
            fValue += (int)_Value;
        }
        // Both the field and the values table get the float, so later label updates can read it.
        _float_Value = fValue;
        values[nameof(_float_Value)] = fValue;

        update();

        // Raised on every button press, even when the value did not change.
        StepperValueChanged?.Invoke(this, EventArgs.Empty);
    }
    void updateLabel()
    {
        StringBuilder sb = new();
        lblTitle.TextAlignment = TextAlignment.Center;

        // In bracket mode the text is the exposure step value, and the _MaxValue == 1 test that
        // follows decides the label's visibility over the earlier > 9999 check.
        if (_Display == TYPES.kBracketsType)
        {
            if (_MaxValue > 9999)
                lblTitle.Hidden = true;
            else
                lblTitle.Hidden = false;

            sb.Append(OkyModelML.CameraFunc.Model.getInstancePreference().ExposureSetting.AEBStepValue / 8 / OkyModelML.CameraFunc.Model.EabFormatStep);

            if (_MaxValue == 1)
            {
                sb.Append(" ");
                lblTitle.Hidden = false;
            }
            else
            {
                sb.Append("   ");
                lblTitle.Hidden = true;
            }
        }
        else if (_Display == TYPES.kHDRType)
        {
            // HDR mode only ever hides the label here; a maximum up to 9999 keeps the previous
            // visibility.
            if (_MaxValue > 9999)
                lblTitle.Hidden = true;

            sb.Append(OkyModelML.CameraFunc.Model.getInstancePreference().ExposureSetting.AEBStepValue / 8 / OkyModelML.CameraFunc.Model.EabFormatStep);
            sb.Append(" ");
        }
        else
        {
            lblTitle.Hidden = false;
            if (_Display == TYPES.kDelayType)
            {
                // Delay mode writes the display value into the values table, not into _Value.
                values[nameof(_Value)] = AppSystemMng.getDelayShowValue(_Value);
            }

            float num = _float_Value;

            // Flash values below 10 show a blank instead of a number.
            if (_Display == TYPES.kFlashType && _Value < 10)
            {
                sb.Append(" ");
            }
            else
            {
                // Fractional values print _float_Value in fixed-point format; whole values print
                // _Value.
                if (CommonKit.IS_FRACTION(_Value))
                    sb.Append($"{num:F}");
                else
                    sb.Append($"{_Value}");
            }

            // Four trailing spaces are added while either button has focus.
            if (btnLeft.IsFocused || btnRight.IsFocused)
                sb.Append($"{_suffix}    ");
            else
                sb.Append($"{_suffix}");
        }

        lblTitle.Text = sb.ToString();
    }
    // -(void)updateButtons
    void updateButtons()
    {
        // Check if min and max has been reached
        if (_Value <= _MinValue)
            btnLeft.Enabled = false;
        else
            btnLeft.Enabled = true;

        // Each button is disabled at its end of the range, so when _MinValue equals _MaxValue both
        // are off.
        if (_Value >= _MaxValue)
            btnRight.Enabled = false;
        else
            btnRight.Enabled = true;
    }

    /// <summary>
    /// Buttons are refreshed first, then the label; in delay mode the label pass may rewrite the
    /// values table entry.
    /// </summary>
    void update()
    {
        updateButtons();
        updateLabel();
    }

    public void OnResize(object? sender, EventArgs evt)
    {
        updateSize();
    }
    /// <summary>
    /// The buttons sit side by side around the horizontal center and are centered vertically: width
    /// 100, height 30 and 20 by 10 buttons put the left one at (30, 10) and the right one at (50,
    /// 10). The label and background cover the whole control from the layout origin.
    /// </summary>
    void updateSize()
    {
        var actRect = this.GetFromAbsLayout();
        double dx = actRect.X;
        double dy = actRect.Y;

        var w = (int)Width;
        var h = (int)Height;

        var btnHeight = btnLeft.Height;
        var btnWidth = btnLeft.Width;

        // Align all children in the center
        btnLeft.SetInAbosoluteLayout(w / 2 - btnWidth, (h - btnHeight) / 2, btnWidth, btnHeight);
        btnRight.SetInAbosoluteLayout(w / 2, (h - btnHeight) / 2, btnWidth, btnHeight);
        lblTitle.SetInAbosoluteLayout(dx, dy, Width, Height);
        imgBk.SetInAbosoluteLayout(dx, dy, Width, Height);

        update();
    }
    #endregion// #region Member function

    #region Generated

    /// <summary>
    /// Runs once because of _InitComplete. Sizes from _IconSize are applied only when a handler is
    /// already present. The buttons take _IconSize as it is at this point, and both route Clicked
    /// to HandleButtonActivated. OnHandlerChanged is both subscribed and called directly at the
    /// end.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("btnRight")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("btnLeft")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("lblTitle")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("imgBk")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("AbsLayout")]
    private void InitializeComponent()
    {
        if (_InitComplete)
            return;

        _InitComplete = true;
        double scale = 1;

        HandlerChanged += OnHandlerChanged;
        if (Handler != null)
        {
            switch (_IconSize)
            {
                case ECharIconSize.kCharBoxIconSize_10x9:
                    WidthRequest = CtmResource.CtmResource_Dep.SIZE_FULL + 2; HeightRequest = CtmResource.CtmResource_Dep.SIZE_FULL;
                    scale = 0.64;
                    break;
                case ECharIconSize.kCharBoxIconSize_14x13:
                    WidthRequest = CtmResource.CtmResource_Dep.SIZE_KEEP3; HeightRequest = CtmResource.CtmResource_Dep.SIZE_QUARTER_FULL;
                    scale = 0.78;
                    break;
                case ECharIconSize.kCharBoxIconSize_23x19:
                    WidthRequest = CtmResource.CtmResource_Dep.DELETE_BTN_RECT_WIDTH; HeightRequest = CtmResource.CtmResource_Dep.DELETE_BTN_RECT_WIDTH;
                    break;
                case ECharIconSize.kCharBoxIconSize_46x38:
                    WidthRequest = CtmResource.CtmResource_Dep.SIZE_FULL; HeightRequest = CtmResource.CtmResource_Dep.SIZE_FULL;
                    break;
                case ECharIconSize.kCharBoxIconSize_30x27:
                    WidthRequest = CtmResource.CtmResource_Dep.SIZE_HALF; HeightRequest = CtmResource.CtmResource_Dep.SIZE_HALF;
                    break;
                case ECharIconSize.kCharBoxIconSize_18x17:
                    WidthRequest = CtmResource.CtmResource_Dep.SIZE_KEEP3; HeightRequest = CtmResource.CtmResource_Dep.SIZE_KEEP3;
                    break;
                case ECharIconSize.kCharBoxIconSize_25x21:
                    WidthRequest = CtmResource.CtmResource_Dep.SIZE_HALF; HeightRequest = CtmResource.CtmResource_Dep.SIZE_KEEP3;
                    break;
                case ECharIconSize.kCharBoxIconSize_30x25:
                    WidthRequest = CtmResource.CtmResource_Dep.SIZE_HALF; HeightRequest = CtmResource.CtmResource_Dep.DELETE_BTN_RECT_WIDTH;
                    break;
                default: break;
            }
        }

        btnRight = new() { IconSize = _IconSize };
        btnLeft = new() { IconSize = _IconSize };
        lblTitle = new();
        imgBk = new();
        AbsLayout = new AbsoluteLayout();
        var scriptOwner = this;
        btnRight.StepperParent = scriptOwner;
        btnRight.Clicked += scriptOwner.HandleButtonActivated;
        btnLeft.StepperParent = scriptOwner;
        btnLeft.Clicked += scriptOwner.HandleButtonActivated;
        imgBk.Source = "ct_box_14x13.png";
        imgBk.SizeChange2SubViewSize();

        Content = AbsLayout;

        Loaded += (_, _) => scriptOwner.OnLoaded();
        Unloaded += (_, _) => scriptOwner.OnUnloaded();

        this.OnHandlerChanged(this, new());
        return;
    }

    #endregion
}
