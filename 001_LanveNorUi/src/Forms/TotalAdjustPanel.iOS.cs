/*
 * Total adjustment palette panel. AwakeFromNib fetches its buttons and toggles from the shared
 * CtmPaletteItems registry, styles them and hands them back. It then creates a TotalAdjustCtrl,
 * which receives batch mode, capability data, parameters, picker changes, filter modes and change
 * handlers. A one-shot flag and an enabling flag decide how parameter sets and enabling reach the
 * buttons. Filter mode is kept locally because capability conversion needs it. A null parameter
 * set resets every button and toggle indicator before clearing the control.
 */
using System.Runtime.CompilerServices;

using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.Components.Toggle;
using LanveNor.Ui.View;
using LanveNor.Ui.Forms;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;

namespace LanveNor.Ui.Forms;

public class TotalAdjustPanel : CtmPalettePanel
{

    #region View CTM Controller
    /// <summary>
    /// btnAutoProcess, btnFaceDetect, btnSpeedBooster, btnLocalKaibakudo and btnLocalFillLight get
    /// ToggleButtonStyle in AwakeFromNib; the other nine get ButtonStyle.
    /// </summary>
    CtmPaletteToggleButton btnAutoProcess, btnFaceDetect, btnLocalKaibakudo, btnLocalFillLight;
	Button btnBrightness, btnContrast, btnHighlight, btnShadows, btnMidtone, btnWhite, btnBlack, btnSaturation;
    Button btnVignetting, btnSpeedBooster;
    #endregion

    #region View CTM Control
    TotalAdjustCtrl totalAdjustCtrl;
    #endregion

    #region Event Handler
    #endregion

    #region Helper
	bool enableTotalAdjust = false;
	/// <summary>
	/// Raised by setEnableTotalAdjust(true) and used up by the next non-null AdjustParams set,
	/// which passes it to the control and lowers it.
	/// </summary>
	bool firstCheckTotalAdjust = false;
	/// <summary>
	/// Gates both UpdatedPickerMode forwarding and whether setEnableTotalAdjust touches the two
	/// local toggles.
	/// </summary>
	bool enableLocalPicker = false;
	/// <summary>
	/// Copy of the last eFilterMode set, holding the enum's default until then; CapabilityData
	/// converts with it, so set eFilterMode before capability data.
	/// </summary>
	EmFilterMode filterMode;
    #endregion

    #region データ
    /// <summary>
    /// Only non-null AdjustParams values are stored here; CapabilityData passes this to the
    /// control.
    /// </summary>
    ClassAdjustmentParameters adjustParams;
    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TotalAdjustPanel()
        : base()
    {
		Initialize();
    }
	
    #region コントロールへのデータ取得、データ更新、コールバック

  
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Initialize()
    {

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void AwakeFromNib()
    {
        base.AwakeFromNib();

        UlabelToggleButton oButton = new UlabelToggleButton(0, 30, 5, 60, 15, ParentView.Frame.Width, 5, "Brightness", "CmPrkButton_sml.png", "CmPrkButtonRvs_sml.png", "CmPrkButtonGray_sml.png", LanveNor.Ui.View.CtmView.INTERACTION_MODE.eIM_NORMAL_INTERACTION, 9);
        // Each item follows the same three steps. It gets the button for its index from the shared
        // registry, passing this panel, its type name and ButtonHandler. It applies the style,
        // then passes the styled button back under the same index.
        btnBrightness = CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_BRIGHTNESS, this, this.GetType().ToString(), ButtonHandler);
        btnBrightness.Style = CtmPaletteItems.ButtonStyle;
        CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_BRIGHTNESS, btnBrightness);

		UlabelToggleButton oButton2 = new UlabelToggleButton(1, 40, 5, 60, 15, ParentView.Frame.Width, 5, "Contrast", "CmPrkButton_sml.png", "CmPrkButtonRvs_sml.png", "CmPrkButtonGray_sml.png", LanveNor.Ui.View.CtmView.INTERACTION_MODE.eIM_NORMAL_INTERACTION, 9);
        btnContrast = CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_CONTRAST, this, this.GetType().ToString(), ButtonHandler);
        btnContrast.Style = CtmPaletteItems.ButtonStyle;
        CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_CONTRAST, btnContrast);

		UlabelToggleButton oButton3 = new UlabelToggleButton(2, 50, 5, 70, 15, ParentView.Frame.Width, 5, "Saturation", "CmPrkButton_sml.png", "CmPrkButtonRvs_sml.png", "CmPrkButtonGray_sml.png", LanveNor.Ui.View.CtmView.INTERACTION_MODE.eIM_NORMAL_INTERACTION, 9);
        btnSaturation = CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_SATURATION, this, this.GetType().ToString(), ButtonHandler);
        btnSaturation.Style = CtmPaletteItems.ButtonStyle;
        CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_SATURATION, btnSaturation);

        btnHighlight = CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_HIGHLIGHT, this, this.GetType().ToString(), ButtonHandler);
        btnHighlight.Style = CtmPaletteItems.ButtonStyle;
        CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_HIGHLIGHT, btnHighlight);

        btnShadows = CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_SHADOW, this, this.GetType().ToString(), ButtonHandler);
        btnShadows.Style = CtmPaletteItems.ButtonStyle;
        CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_SHADOW, btnShadows);

        btnMidtone = CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_MIDTONE, this, this.GetType().ToString(), ButtonHandler);
        btnMidtone.Style = CtmPaletteItems.ButtonStyle;
        CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_MIDTONE, btnMidtone);

        btnWhite = CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_WHITE, this, this.GetType().ToString(), ButtonHandler);
        btnWhite.Style = CtmPaletteItems.ButtonStyle;
        CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_WHITE, btnWhite);

        btnBlack = CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_BLACK, this, this.GetType().ToString(), ButtonHandler);
        btnBlack.Style = CtmPaletteItems.ButtonStyle;
        CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_BLACK, btnBlack);

        btnAutoProcess = CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_AUTOPROCESS, this, this.GetType().ToString(), ButtonHandler);
        btnAutoProcess.Style = CtmPaletteItems.ToggleButtonStyle;
        CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_AUTOPROCESS, btnAutoProcess);

        btnVignetting = CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_VIGNETTING, this, this.GetType().ToString(), ButtonHandler);
        btnVignetting.Style = CtmPaletteItems.ButtonStyle;
        CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_VIGNETTING, btnVignetting);

        btnFaceDetect = CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_FACEDET, this, this.GetType().ToString(), ButtonHandler);
        btnFaceDetect.Style = CtmPaletteItems.ToggleButtonStyle;
        CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_FACEDET, btnFaceDetect);

        btnSpeedBooster = CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_SPEEDBOOSTER, this, this.GetType().ToString(), ButtonHandler);
        btnSpeedBooster.Style = CtmPaletteItems.ToggleButtonStyle;
        CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_SPEEDBOOSTER, btnSpeedBooster);

        btnLocalKaibakudo = CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_LOCAL_KAIBAKUDO, this, this.GetType().ToString(), ButtonHandler);
        btnLocalKaibakudo.Style = CtmPaletteItems.ToggleButtonStyle;
        CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_LOCAL_KAIBAKUDO, btnLocalKaibakudo);

        btnLocalFillLight = CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_LOCAL_FILLLIGHT, this, this.GetType().ToString(), ButtonHandler);
        btnLocalFillLight.Style = CtmPaletteItems.ToggleButtonStyle;
        CtmPaletteItems.Instance.SetCtmItemFrame(CtmPaletteItems.CtmItemControllerIndex.ePB_BTN_LOCAL_FILLLIGHT, btnLocalFillLight);

        // Created after all fourteen items exist; every member below that calls into it throws a
        // NullReferenceException if reached before AwakeFromNib.
        totalAdjustCtrl = new TotalAdjustCtrl(this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
         base.Dispose(disposing);
    }

    public override bool BatchDisplay
    {
		set
		{
		    base.BatchDisplay = value;
            totalAdjustCtrl.SetBatchDisplay(value);
		}
	}

    public override bool LoupeLockActive
    {
        set
        {
            // Loupe lock on (true) turns both local toggles off and enables them; lock off turns
            // them on and disables them.
            btnLocalFillLight.ToggleOn = !value;
            btnLocalKaibakudo.ToggleOn = !value;
            btnLocalKaibakudo.IsEnabled = value;
            btnLocalFillLight.IsEnabled = value;
        }
    }

    public override ClassDllCapabilityData CapabilityData
    {
        set
        {
            // Conversion depends on filterMode as well as on the capability data. For example,
            // after eFilterMode is set, a new capability set converts with that mode, while an
            // earlier set keeps the mode it was converted with.
            totalAdjustCtrl.SetCapabilityData(CmnFunc.ConvCapbilityData2TotalAdjustCaps(value, filterMode), adjustParams);
        }
    }

    public override ClassAdjustmentParameters AdjustParams
    {
        set
        {
            // A null set resets the eight buttons (0 to 7) and the five toggles (0 to 4) through
            // the base helpers, restores btnVignetting's text color and clears the control. The
            // stored adjustParams and firstCheckTotalAdjust keep their values.
            if (value == null)
            {
                EPaletteTotalAdjustChangeButton(0, false);
                EPaletteTotalAdjustChangeButton(1, false);
                EPaletteTotalAdjustChangeButton(2, false);
                EPaletteTotalAdjustChangeButton(3, false);
                EPaletteTotalAdjustChangeButton(4, false);
                EPaletteTotalAdjustChangeButton(5, false);
                EPaletteTotalAdjustChangeButton(6, false);
                EPaletteTotalAdjustChangeButton(7, false);
                btnVignetting.TextColor   = FontColor;

                EPaletteTotalAdjustChangeToggleButton(0, false);
                EPaletteTotalAdjustChangeToggleButton(1, false);
                EPaletteTotalAdjustChangeToggleButton(2, false);
                EPaletteTotalAdjustChangeToggleButton(3, false);
                EPaletteTotalAdjustChangeToggleButton(4, false);

                totalAdjustCtrl.SetAdjustParams(null);
            }
            else
            {
                adjustParams = value;
                // Passes the inherited eProcessMode and the one-shot flag; lowering the flag right
                // after means only the first non-null set after enabling carries true.
                totalAdjustCtrl.SetAdjustParams(value, eProcessMode, firstCheckTotalAdjust);
                firstCheckTotalAdjust = false;
            }
        }
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
    public override void UpdatedPickerMode(E_SELF_ADJ newMode)
    {
        // The base always handles the mode change. Forwarding to the control happens only when
        // enableLocalPicker is true and the mode is WHITE, BLACK, KAIBAKUDO or LIGHT.
        base.UpdatedPickerMode(newMode);
        if (enableLocalPicker == true)
        {
            if (   (newMode == E_SELF_ADJ.E_ADJ_BASE_TOTALADJUST_WHITE)
                || (newMode == E_SELF_ADJ.E_ADJ_BASE_TOTALADJUST_BLACK)
                || (newMode == E_SELF_ADJ.E_ADJ_BASE_TOTALADJUST_KAIBAKUDO)
                || (newMode == E_SELF_ADJ.E_ADJ_BASE_TOTALADJUST_LIGHT)
               )
            {
                totalAdjustCtrl.ChangedPicker(newMode);
            }
        }
    }

    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void PlusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
    {
        totalAdjustCtrl.PlusEqualAdjustParamChanged(func);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void MinusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
    {
        totalAdjustCtrl.MinusEqualAdjustParamChanged(func);
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void setEnableTotalAdjust(bool enable)
    {
        enableTotalAdjust = enable;
		
        // Disabling leaves a pending flag raised; only enabling sets it.
        if (enable)
            firstCheckTotalAdjust = true;

		// Twelve controls follow enable directly; the two local toggles are handled below.
		btnBrightness.IsEnabled  = enable;
		btnContrast.IsEnabled    = enable;
		btnSaturation.IsEnabled  = enable;
		btnHighlight.IsEnabled   = enable;
		btnShadows.IsEnabled     = enable;
		btnMidtone.IsEnabled     = enable;
		btnWhite.IsEnabled       = enable;
		btnBlack.IsEnabled       = enable;
		btnVignetting.IsEnabled  = enable;
        btnAutoProcess.IsEnabled = enable;
        btnFaceDetect.IsEnabled  = enable;
        btnSpeedBooster.IsEnabled = enable;

		// The local toggles change only when enable equals enableLocalPicker, and then only while
		// their ToggleOn is false; a toggle that is on keeps its enabled state. For example, with
		// enableLocalPicker false, enable(false) disables any local toggle that is off, and
		// enable(true) leaves both alone.
		if (enableLocalPicker == enable)
        {
			if (btnLocalKaibakudo.ToggleOn == false)
            {
                btnLocalKaibakudo.IsEnabled = enable;
            }
			if (btnLocalFillLight.ToggleOn == false)
            {
                btnLocalFillLight.IsEnabled = enable;
            }
        }
    }

    public int usWindowID
    {
        set
        {
            // Only the panel ID changes; the control is not told.
            this.ID = value;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
	public void clearPrevValue()
	{
        totalAdjustCtrl.clearPrevValue();
	}

	public new EmFilterMode eFilterMode
	{
		set
		{
            // Kept locally for CapabilityData and passed on so the control has the same mode.
            filterMode = value;
            totalAdjustCtrl.eFilterMode = value;
		}
	}

	public new EmFilterMode eLastFilterMode
	{
		set
		{
            // Passed on only; CapabilityData does not use the last filter mode.
            totalAdjustCtrl.eLastFilterMode = value;
		}
	}
}
