/*
 * Mono toning panel that ties a slider, a reset button and a handle box (HandlerBox) together.
 * Slider moves are truncated to int, written into HandlerBox as text and value, and announced
 * through AdjustParamChanged; key moves raise KeyPointChanged before the same notice. Reset
 * returns the slider to the default toning value and resets the handle box. ChangeSriderEnable
 * reads the capability data set through CapabilityData to enable, disable or clamp the slider, and
 * the CMY label keeps only the text before the first '/'.
 */
using System;
using CoreGraphics;
using PreferenceApp;
using LanveNor.Common;
using LanveNor.Common.DortanexBasic;

using UIKit;
using LanveNor.PaletteRelatedDialog.Source.Ui.Control;
using LanveNor.PaletteRelatedDialog.Source.Args;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls;
using static LanveNor.Ui.Control.NSUtility;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Control;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MonoTorningCtrl : ContentView
{
    public EAdjustmentParameters Id
    {
        set
        {
            id = value;
            // Each assignment installs a new MyTriangleDrawable on HandlerBox, replacing the
            // previous one.
            var drawable = new MyTriangleDrawable(false);
            HandlerBox.ExternalDrawable = drawable;
        }
    }

    public MonoTorningCtrl()
    {
        InitializeComponent();

        bIsInitializing = true;

        this.btnReset.Clicked += new EventHandler(HandleButtonReset);

        this.sliderTorning.ValueChanged += new EventHandler(HandleSliderValueChanged);


        // Trims the label at the first '/', e.g. "A/B" becomes "A"; text without '/' gives -1 and
        // is left as it is.
        int length = this.lblCMY.Text.IndexOf('/');
        if (length >= 0)
            this.lblCMY.Text = this.lblCMY.Text.Substring(0, length);
    }

    internal event KeyPointChangeHandler KeyPointChanged;
    internal event AdjustParamChangedEventHandler AdjustParamChanged;

    //マウスクリック時
    public void MouseDown(object sender, EventArgs evt)
    {
        this.Focus();
    }

    public void KeyDown(object sender, KeyEventArgs evt, ref bool ret)
    {

        // The event is retargeted to HandlerBox before forwarding, and the ref flag carries the
        // handler's result back to the caller.
        evt.TargetView = this.HandlerBox;
        this.HandlerBox.KeyDown(sender, evt, ref ret);
    }

    public void OnHandleChanged(object sender, EventArgs evt)
    {
        didLoadMonoTorning = true;
    }

    //初期化
    public void AwakeFromNib()
    {
        this.HandlerBox.AwakeFromNib();
    }

    protected void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Removal works with new delegate instances because delegates with the same target and
            // method compare equal.
            this.btnReset.Clicked -= new EventHandler(HandleButtonReset);

            this.sliderTorning.ValueChanged -= new EventHandler(HandleSliderValueChanged);
        }
    }

    public bool BatchDisplay
    {
        set
        {
            this.cbDisplayAllFiles.Enabled = !value;
            this.cbDisplayAllFiles.Hidden = value;
            // State is forced Off whatever the value, so switching batch display off still leaves
            // the box unchecked.
            this.cbDisplayAllFiles.State = NSCellStateValue.Off;
        }
    }

    public void CapabilityData(ClassDllCapabilityData value)
    {
        dllCapabilityData = value;

        if (idDortanexPalette != null)
        {
            foreach (var ctrl in idDortanexPalette)
                ctrl.CapabilityData(dllCapabilityData);
        }
    }

    //通知
    private void notify()
    {
        // The sender is this control only; listeners get no details of what changed.
        if (AdjustParamChanged != null)
            this.AdjustParamChanged(this);
    }

    //カラー選択
    void HandleColorChanged(object sender, EventArgs e)
    {
        this.lblCMY.Text = ColorSelection.Name;

        int length = this.lblCMY.Text.IndexOf('/');
        if (length >= 0)
            this.lblCMY.Text = this.lblCMY.Text.Substring(0, length);
    }

    //リセットボタン
    void HandleButtonReset(object sender, EventArgs e)
    {
        // The slider is set through DoubleValue, and the handle box is then reset on its own.
        this.sliderTorning.DoubleValue = (double)AdjustDefaultValue.TONING;
        this.HandlerBox.Reset();
    }


    //パターンとかのタブ変更時
    void HandleSelectionChanged(Object sender, EventArgs e)
    {
        notify();
    }

    //キー変更時
    public void EventKeyDownPointChange(LanveNor.Ui.Control.NSUtility.enumKeyDirection keyDirection, bool bKeyUp)
    {
        // KeyPointChanged goes out before notify, so its listeners see the key move ahead of the
        // general change notice.
        if (KeyPointChanged != null)
            this.KeyPointChanged(this, keyDirection, bKeyUp);

        notify();
    }

    //スライダ値変更時
    void HandleSliderValueChanged(Object sender, EventArgs e)
    {
        // The (int) cast drops any fraction toward zero, e.g. 12.7 becomes 12, so HandlerBox
        // receives whole numbers only.
        int value = (int)this.sliderTorning.SliderValue;
        UpdateSliderValueChanged(value);
    }

    void UpdateSliderValueChanged(int sliderValue)
    {
        this.HandlerBox.ValueStr = sliderValue.ToString();

        this.HandlerBox.SetSliderValue(sliderValue);

        notify();
    }

    void ChangeSriderEnable()
    {
        // Missing capability data, a null capability map or an empty one all leave the slider
        // enabled with no limits applied.
        if (dllCapabilityData == null)
        {
            this.sliderTorning.Enabled = true;
            return;
        }

        if (dllCapabilityData.Capability == null)
        {
            this.sliderTorning.Enabled = true;
            return;
        }

        if (dllCapabilityData.Capability.Count == 0)
        {
            this.sliderTorning.Enabled = true;
            return;
        }

        // Command is cast to EAdjustmentParameters and used as the key; with no entry, the slider
        // is left as it is.
        if (dllCapabilityData.Capability.TryGetValue((EAdjustmentParameters)dllCapabilityData.Command, out AdjustmentParametersCapability capability))
        {
            // The ALL scope is checked first, and when it is limited the THISPOINT check below is
            // skipped; if neither is limited, the slider is unchanged.
            if (capability.IsKeyLimited(EEditObjectType.EEDITOBJECTTYPE_ALL) == true)
            {
                EnumCheckResult keyCheckResult = capability.GetKeyCheckResult(getThisPointShape(this.HandlerBox.SelectIndex), EEditObjectType.EEDITOBJECTTYPE_ALL, "ALL");
                switch (keyCheckResult)
                {
                    case EnumCheckResult.ECHECKRESULT_OK:
                        this.sliderTorning.Enabled = true;
                        break;

                    case EnumCheckResult.ECHECKRESULT_RANGEMAX:
                    case EnumCheckResult.ECHECKRESULT_RANGEOVER:
                        // Over-range results cap MaxValue at the default toning value, so the
                        // slider cannot go above it; a later OK result does not lift this cap.
                        this.sliderTorning.MaxValue = AdjustDefaultValue.TONING;
                        this.sliderTorning.Enabled = true;
                        break;

                    case EnumCheckResult.ECHECKRESULT_RANGEMIN:
                    case EnumCheckResult.ECHECKRESULT_RANGEUNDER:
                        // Under-range results raise MinValue to the default toning value in the
                        // same way.
                        this.sliderTorning.MinValue = AdjustDefaultValue.TONING;
                        this.sliderTorning.Enabled = true;
                        break;

                    case EnumCheckResult.ECHECKRESULT_NG:
                        this.sliderTorning.Enabled = false;
                        break;
                    default:
                        // Any result outside the six values handled above throws.
                        throw new ArgumentOutOfRangeException();
                }
            }
            else if (capability.IsKeyLimited(EEditObjectType.EEDITOBJECTTYPE_THISPOINT) == true)
            {
                // Uses the same result mapping as the ALL case, checked for the selected point
                // under the "NORMAL" label.
                EnumCheckResult keyCheckResult = capability.GetKeyCheckResult(getThisPointShape(this.HandlerBox.SelectIndex), EEditObjectType.EEDITOBJECTTYPE_THISPOINT, "NORMAL");
                switch (keyCheckResult)
                {
                    case EnumCheckResult.ECHECKRESULT_OK:
                        this.sliderTorning.Enabled = true;
                        break;

                    case EnumCheckResult.ECHECKRESULT_RANGEMAX:
                    case EnumCheckResult.ECHECKRESULT_RANGEOVER:
                        this.sliderTorning.MaxValue = AdjustDefaultValue.TONING;
                        this.sliderTorning.Enabled = true;
                        break;

                    case EnumCheckResult.ECHECKRESULT_RANGEMIN:
                    case EnumCheckResult.ECHECKRESULT_RANGEUNDER:
                        this.sliderTorning.MinValue = AdjustDefaultValue.TONING;
                        this.sliderTorning.Enabled = true;
                        break;

                    case EnumCheckResult.ECHECKRESULT_NG:
                        this.sliderTorning.Enabled = false;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
