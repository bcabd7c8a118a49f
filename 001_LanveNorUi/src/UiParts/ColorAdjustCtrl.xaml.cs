/*
 * A panel of CMY color adjustment controls that turns changes from the color rect into label text,
 * ink triangle colors and a point image, and raises AdjustParamChanged with its Id after each
 * color change, reset or picker press. The filter mode setters decide whether the point image
 * shows. They also decide when the picker mode must be refreshed or cleared, which happens for
 * unsharp masking, low rebuild noise reduction and dust/hair. Capability data, read inside a
 * read-only transaction, decides whether reset is enabled. Alt+Z on key down or key release
 * presses the reset button.
 */
using System.Runtime.CompilerServices;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.UiParts;

public partial class ColorAdjustCtrl : ContentView
{
    // イベント
    internal event KeyPointChangeHandler? KeyPointChanged;
    /// <summary>
    /// Raised through notifyAdjustParam with false and the current Id, so listeners learn which
    /// adjustment changed.
    /// </summary>
    internal event AdjustParamChangedEventHandler? AdjustParamChanged;
    #region メンバ変数
    // ウィンドウID
    protected int m_usWindowID;

    /// <summary>
    /// ウィンドウIDの設定
    /// </summary>
    /// <param name="value">ウィンドウID</param>
    public int usWindowID
    {
        // Write-only; the stored value is not read anywhere in the code here.
        set { m_usWindowID = value; }
    }
    // clicked color
    private FColorFloat? m_prevClickedColor;
    /// <summary>
    /// clearPrevColor sets both remembered colors back to null together.
    /// </summary>
    private FColorFloat? m_prevClickedColor2;

    public void clearPrevColor()
    {
        m_prevClickedColor = null;
        m_prevClickedColor2 = null;
    }
    // Execute the process according to the FilterMode.
    // disableb colorpicker mode when changed the mode different from previous
    public EmFilterMode eFilterMode
    {
        set
        {
            // True only for the three modes in which the picker mode has to be refreshed.
            bool bChangeFilterMode = (EmFilterMode.eUnsharpMasking == value || EmFilterMode.eLowRebuildNoiseReduction == value
                    || EmFilterMode.eDustHair == value);
            // The button is refreshed only on a real switch into one of those modes while a picker
            // mode is active; unlike eLastFilterMode, this setter leaves m_ePickerColorMode as it
            // is.
            if (m_eFilterMode != value && bChangeFilterMode)
            {
                if (E_SELF_ADJ.eNone != m_ePickerColorMode)
                {
                    updatePickerBtn();
                }
            }
            m_eFilterMode = value;
            // The point image is shown only for the four area modes and hidden for every other
            // mode.
            switch (m_eFilterMode)
            {
                case EmFilterMode.eAreaSaturation:
                case EmFilterMode.eAreaColorBalance:
                case EmFilterMode.eAreaSkinTone:
                case EmFilterMode.eAreaBrightness:
                    abyPointImage.IsVisible = true;
                    break;
                default:
                    abyPointImage.IsVisible = false;
                    break;
            }
        }
    }
    // Last Filter Mode
    public EmFilterMode eLastFilterMode
    {
        set
        {
            // For the same three modes, an active picker mode is cleared to eNone before the
            // button is refreshed, so the button shows no picker.
            if (EmFilterMode.eUnsharpMasking == value || EmFilterMode.eLowRebuildNoiseReduction == value
                || EmFilterMode.eDustHair == value)
            {
                if (E_SELF_ADJ.eNone != m_ePickerColorMode)
                {
                    m_ePickerColorMode = E_SELF_ADJ.eNone;
                    updatePickerBtn();
                    //Workaround no9の対応　ここから
                    Window delayChangemodeDialog = new Window(new ContentPage());
                    App.Current.OpenWindow(delayChangemodeDialog);
                    App.Current.CloseWindow(delayChangemodeDialog);
                    //Workaround no9の対応　ここまで
                }
                // SOFCUTE is mapped to SHARPNESSNOISE here, and only when one of these three modes
                // is set.
                if (EAdjustmentParameters.SOFCUTE == Id)
                {
                    Id = EAdjustmentParameters.SHARPNESSNOISE;
                }
            }
        }
    }
    // 識別ID
    public EAdjustmentParameters Id { get; private set; }
    #endregion

    #region コンストラクタ
    public ColorAdjustCtrl()
    {
        InitializeComponent();
        //Typeによって初期化のタイミングがずれた為、初期化内容を全てここに記述
        InitializeTypeValue();
        
        // The handler stays null until OnHandlerChanged attaches HandlerBox.
        this.ctmColorRect.Handler = null;
    }
    #endregion

    private void Initialize()
    {

    }

    #region 処理
    // Key down
    public void KeyDown(object sender, KeyEventArgs evt, ref bool ret)
    {
        // A hidden panel ignores keys and leaves ret unchanged, so the caller can pass the key on.
        if (!this.IsVisible)
            return;
            
        switch (evt.ASCIIValue)
        {
            case KeyCode.ASCII_KEY_z:
            case KeyCode.ASCII_KEY_Z:
                // Z without Alt returns before ret is set, so only Alt+Z counts as handled.
                if (0 == ((int)evt.Flags & (int)WFlags.AltMask))
                {
                    return;
                }
                // On key down the reset button is pressed only while it is enabled; KeyRelease
                // presses it without checking.
                if (btnReset.IsEnabled)
                {
                    btnReset.SubmitKey();
                }
                break;
            default: return;
        }
        // Reached only for Alt+Z, and marks the key as handled for the caller.
        ret = true;
    }

    // Key up
    public void KeyRelease(object sender, KeyEventArgs evt, ref bool ret)
    {
        if (!this.IsVisible)
            return;
            
        switch (evt.ASCIIValue)
        {
            case KeyCode.ASCII_KEY_z:
            case KeyCode.ASCII_KEY_Z:
                if (0 == ((int)evt.Flags & (int)WFlags.AltMask))
                {
                    return;
                }
                btnReset.SubmitKey();
                break;
            default: return;
        }
        ret = true;
    }

    public void HandleActiveColorAdjust(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// ハンドラ変更通知。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="evt"></param>
    public void OnHandlerChanged(object? sender, EventArgs? evt)
    {//ウインドウクリック処理連携
        // Links the color rect to the handler box so that window clicks reach it.
        this.ctmColorRect.Handler = this.HandlerBox;
    }

    public void AwakeFromNib()
    {
        // Runs only on Mac Catalyst; other platforms skip it.
        if (DeviceInfo.Platform == DevicePlatform.MacCatalyst)
        {
            ctmColorRect.Options.FIColorRectBaseView.AwakeFromNib();
        }
    }

    /// <summary>
    /// 終了処理

    /// </summary>
    protected void Dispose(bool disposing)
    { }
    #endregion　処理

    #region プロパティ
    private bool batchDisplay = false;
    public bool BatchDisplay
    {
        set
        {
            // Turning batch display on refreshes the picker button before the flag is stored.
            if (value)
            {
                updatePickerBtn();
                this.batchDisplay = true;
            }
            else
            {
                this.batchDisplay = false;
            }
        }
    }
    public bool LoupeLockActive
    {
        // Forwards to the color rect's handler, which the constructor sets to null, so this needs
        // OnHandlerChanged to have run first.
        set
        { ctmColorRect.Handler.PixelLoupeWindow_LoupeLockInfoSetActive(value); }
    }

    /// <summary>
    /// ピッカーボタンの画像を更新する。
    /// </summary>
    protected void updatePickerBtn()
    { }
    #endregion

    public void CapabilityData(ClassDllCapabilityData value)
    {
        this.Capability = value;
        // Start and end bracket the read of m_bDataIsDefinit.
        value.eDataBaseTransaction(EmDataBaseAction.ReadOnlyStart);//トランザクション開始
        if (this.Capability.m_bDataIsDefinit)
        {
            // With definite data, reset is disabled and the labels show the same zeroed silver
            // state that resetValue sets.
            this.btnReset.IsEnabled = false;
            this.lblA.Text = "";
            this.lblB.Text = "";
            this.lblM.Text = "";
            this.lblG.Text = "";
            this.lblCMY.Text = "     0.0     0.0     0.0";
            this.lblCMY.TextColor = Colors.Silver;
            this.checkMenuChanged();
        }
        else
        {
            this.btnReset.IsEnabled = true;
        }
        value.eDataBaseTransaction(EmDataBaseAction.ReadOnlyEnd);//トランザクション終了
    }

    public void UpdatedPickerMode(E_SELF_ADJ newMode)
    {
        switch (newMode)
        {
            case E_SELF_ADJ.eAreaSaturation:
            case E_SELF_ADJ.eAreaColorBalance:
            case E_SELF_ADJ.eAreaSkinTone:
            case E_SELF_ADJ.eAreaBrightness:
                // Mirrors eFilterMode: for the four area picker modes the column point image is
                // hidden, and for all others it is shown.
                this.colPointImage.IsVisible = false;
                break;
            default:
                this.colPointImage.IsVisible = true;
                break;
        }
    }

    private void notifyAdjustParam()
    {
        AdjustParamChanged?.Invoke(this, new AdjustParamChangedEventArgs(false, this.Id));
    }

    #region callback
    /// <summary>
    /// カラー調整変更
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void HandleColorChanged(object sender, EventArgs e)
    {
        // The sender must be an FIColorItem, or the cast throws InvalidCastException.
        var colorCollHandler = (FIColorItem)sender;

        // The mat getter is held until eRelease below; the Hue, Saturation and Brightness blocks
        // run after it is released.
        FMatGetter mg = new ImageProcessingManager().getProcessDelegate().getMatGetterMutex();

        // UpdateColor is a set of flags, each tested on its own, so several blocks can run and the
        // last one decides lblCMY.
        if (0 != (int)(colorCollHandler.UpdateColor & FColorFloatWithT.UpdatedColor.CMYK))
        {
            // boolColor is true when the saturation parameter is 0.
            bool boolColor = (mg._param.UValInt[Constants.PARAM_INT_SATURATION] == 0) ? true : false;

            colorCollHandler.ColorChangedColorRect(boolColor);

            FColorFloat col = colorCollHandler.CurrentColor;
            this.lblCMY.Text = col.eFormattedString(Constants.EFormatCounts.CMYK);
            // 着色部分
            trgInk.yellowOpacity = 0.0f;
            trgInk.cyanOpacity = 0.0f;
            trgInk.magentaOpacity = 0.0f;

            switch (this.m_eFilterMode)
            {
                case EmFilterMode.eAreaSaturation:
                case EmFilterMode.eAreaColorBalance:
                case EmFilterMode.eAreaSkinTone:
                case EmFilterMode.eAreaBrightness:
                    //ポイント画像を表示
                    trgInk.yellowOpacity = 0.5f;
                    trgInk.cyanOpacity = 0.5f;
                    trgInk.magentaOpacity = 0.5f;
                    //defaultColor()時はfalse
                    abyPointImage.IsVisible = !boolColor;
                    // ポイント画像を更新
                    abyPointImage.repositionPointImage(
                                        trgInk.yellowOpacity
                                        , trgInk.magentaOpacity
                                        , trgInk.cyanOpacity
                    );
                    break;
            }
            // Each ink starts white and takes the color's RGB only if its own channel is at least
            // 50; with c=60, m=20, y=70, cyan and yellow take the RGB and magenta stays white.
            if (!boolColor)
            {
                trgInk.yellowColor = Colors.White;
                trgInk.cyanColor = Colors.White;
                trgInk.magentaColor = Colors.White;
                Color rgb = col.cmyk2rgb();
                if (col.y >= 50) trgInk.yellowColor = rgb;
                if (col.c >= 50) trgInk.cyanColor = rgb;
                if (col.m >= 50) trgInk.magentaColor = rgb;
            }
        }
        // Released here, after the only read of mg._param.
        mg.eRelease();

        if (0 != (int)(colorCollHandler.UpdateColor & FColorFloatWithT.UpdatedColor.Hue))
        {
            colorCollHandler.CurrentColor.nonatomicHue = colorCollHandler.Hue;
            this.lblCMY.Text = colorCollHandler.CurrentColor.eFormattedString(Constants.EFormatCounts.CMYK);
        }
        if (0 != (int)(colorCollHandler.UpdateColor & FColorFloatWithT.UpdatedColor.Saturation))
        {
            colorCollHandler.CurrentColor.nonatomicSaturation = colorCollHandler.Saturation;
            this.lblCMY.Text = colorCollHandler.CurrentColor.eFormattedString(Constants.EFormatCounts.CMYK);
        }
        if (0 != (int)(colorCollHandler.UpdateColor & FColorFloatWithT.UpdatedColor.Brightness))
        {
            colorCollHandler.CurrentColor.nonatomicBrightness = colorCollHandler.Brightness;
            this.lblCMY.Text = colorCollHandler.CurrentColor.eFormattedString(Constants.EFormatCounts.CMYK);
        }

        // Formats steps and sizes as "steps.sizes"; 3 steps and 12 sizes give "3.12". lblB and
        // lblG are not written here.
        this.lblA.Text = string.Format("{0:D}.{1:D}",
                colorCollHandler.IMajorSteps, colorCollHandler.IMajorSizes);
        this.lblM.Text = string.Format("{0:D}.{1:D}",
                colorCollHandler.IMinorSteps, colorCollHandler.IMinorSizes);

        notifyAdjustParam();
    }

    //リセットボタンが押された
    private void HandleButtonReset(object sender, EventArgs e)
    {
        // The values are reset before listeners are told, so they see the default state.
        resetValue();
        notifyAdjustParam();
    }

    private void HandleButtonPicker(object sender, EventArgs e)
    {
        // A set b_b3 swallows one press: it is cleared, and neither the mode nor any listener
        // changes.
        if (this.b_b3)
        {
            this.b_b3 = false;
            return;
        }

        // Each of the seven supported filter modes maps to the picker mode of the same name; any
        // other mode gives eNone.
        switch (m_eFilterMode)
        {
            case EmFilterMode.eUnsharpMasking:
                m_ePickerColorMode = E_SELF_ADJ.eUnsharpMasking; break;
            case EmFilterMode.eLowRebuildNoiseReduction:
                m_ePickerColorMode = E_SELF_ADJ.eLowRebuildNoiseReduction; break;
            case EmFilterMode.eDustHair:
                m_ePickerColorMode = E_SELF_ADJ.eDustHair; break;
            case EmFilterMode.eAreaSaturation:
                m_ePickerColorMode = E_SELF_ADJ.eAreaSaturation; break;
            case EmFilterMode.eAreaColorBalance:
                m_ePickerColorMode = E_SELF_ADJ.eAreaColorBalance; break;
            case EmFilterMode.eAreaSkinTone:
                m_ePickerColorMode = E_SELF_ADJ.eAreaSkinTone; break;
            case EmFilterMode.eAreaBrightness:
                m_ePickerColorMode = E_SELF_ADJ.eAreaBrightness; break;
            default: m_ePickerColorMode = E_SELF_ADJ.eNone; break;
        }
        notifyAdjustParam();
    }
    #endregion

    /// <summary>
    /// 値をデフォルト値に戻す
    /// </summary>
    private void resetValue()
    {
        // Restores the default CMY, blanks the labels, zeroes the ink opacities, hides the point
        // image and disables reset until the next change.
        ctmColorRect.ResetValueCMY();
        lblA.Text = lblB.Text = lblM.Text = lblG.Text = "";
        this.lblCMY.Text = "     0.0     0.0     0.0";
        btnReset.IsEnabled = false;
        trgInk.yellowOpacity = 0.0f;
        trgInk.cyanOpacity = 0.0f;
        trgInk.magentaOpacity = 0.0f;
        this.abyPointImage.repositionPointImage(0.0f, 0.0f, 0.0f);
        this.abyPointImage.IsVisible = false;
        this.lblCMY.TextColor = Colors.Silver;
        this.checkMenuChanged();
    }

    /// <summary>
    /// CMY値を設定
    /// </summary>
    /// <param name="CMY">float値のCMY色情報</param>
    public void setValue(FColorFloat CMY)
    {
        // FColorFloatPickrの直接代入はしない
        ctmColorRect.setValueFromCMY(CMY);
        // The value is also stored as OrgValue on the base view once the rect has been set from
        // it.
        ctmColorRect.Options.FIColorRectBaseView.OrgValue = CMY;
    }

    /// <summary>
    /// ボタン操作の許可及び不許可
    /// </summary>
    /// <param name="bEnable">true=許可、false=不許可</param>
    private void Enable(bool bEnable)
    {
        // Also enables or disables the ink triangle, and shows the dropper as white when enabled
        // or light gray when disabled.
        ctmColorRect.IsEnabled = bEnable;

        this.btnReset.IsEnabled = bEnable;
        if (bEnable)
        {
            btnDropper.BackgroundColor = Colors.White;
            trgInk.IsEnabled = true;
        }
        else
        {
            btnDropper.BackgroundColor = Colors.LightGray;
            trgInk.IsEnabled = false;
        }

        return;
    }
}
