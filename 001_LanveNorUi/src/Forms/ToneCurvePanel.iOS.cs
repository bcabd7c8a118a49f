/*
 * Tone curve palette panel that creates three toggle buttons, RGB, Hue Vs All and Hue Vs Sat, all
 * reporting to the inherited ButtonHandler. Capability data only empties the inherited
 * capandParamList, and AdjustParams only records its value. Four base properties are hidden by
 * setters declared with new in this class.
 */
using System.Runtime.CompilerServices;

using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Components.Toggle;
using LanveNor.Ui.View;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
namespace LanveNor.Ui.Forms;

public partial class ToneCurvePanel : CtmPalettePanel
{

	#region View CTM Controller

	#endregion

	#region View CTM Control
    CtmPaletteToggleButton btnRGB, btnHueVsAll, btnHueVsSat;


    #endregion
    
    #region Event Handler

    #endregion

    #region Helper
   #endregion

    #region データ
    ClassAdjustmentParameters adjustParams;
    #endregion
    

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ToneCurvePanel()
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

        // ParentView.Frame.Width is read here, so ParentView must be set before AwakeFromNib runs;
        // the first argument counts 0, 1 and 2 across the three buttons.
        UlabelToggleButton oButton = new UlabelToggleButton(0, 30, 5, 60, 15, ParentView.Frame.Width, 5, "RGB", "CmPrkButton.png", "CmPrkButtonRvs.png", "CmPrkButtonGray.png", LanveNor.Ui.View.CtmView.INTERACTION_MODE.eIM_NORMAL_INTERACTION, 9);
        btnRGB = new CtmPaletteToggleButton(oButton);
        // Registering the same ButtonHandler on each toggle sends every toggle change through one
        // method.
        btnRGB.RegisterToggleChangedCallback(ButtonHandler);

        UlabelToggleButton oButton2 = new UlabelToggleButton(1, 40, 5, 60, 15, ParentView.Frame.Width, 5, "Hue Vs All", "CmPrkButton.png", "CmPrkButtonRvs.png", "CmPrkButtonGray.png", LanveNor.Ui.View.CtmView.INTERACTION_MODE.eIM_NORMAL_INTERACTION, 9);
        btnHueVsAll = new CtmPaletteToggleButton(oButton2);
        btnHueVsAll.RegisterToggleChangedCallback(ButtonHandler);
        
        UlabelToggleButton oButton3 = new UlabelToggleButton(2, 50, 5, 70, 15, ParentView.Frame.Width, 5, "Hue Vs Sat", "CmPrkButton.png", "CmPrkButtonRvs.png", "CmPrkButtonGray.png", LanveNor.Ui.View.CtmView.INTERACTION_MODE.eIM_NORMAL_INTERACTION, 9);
        btnHueVsSat = new CtmPaletteToggleButton(oButton3);
        btnHueVsSat.RegisterToggleChangedCallback(ButtonHandler);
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
        }
    }


	public override ClassDllCapabilityData CapabilityData
	{
		set
		{
            // After every set, capandParamList is empty, so this panel offers no value lists.
            IfDllCommonDefine.IF_DLL_TONE_CURVE_CAPABILITY_DATA CapbilityData = CmnFunc.ConvCapbilityData2ToneCurveCaps(value);
			// リストリセット
            capandParamList.Clear();
		}
	}

	public override ClassAdjustmentParameters AdjustParams
	{
		set
		{
            adjustParams = value;
		}
	}


	[MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateHistgramImage(byte[] histData)
    {

    }

    #endregion


    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void PlusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
    {

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void MinusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
    {

    }

    /// <summary>
    /// Declared with new, not override. Code holding a CtmPalettePanel reference reaches the base
    /// eProcessMode, and only a ToneCurvePanel reference reaches this setter, which keeps nothing.
    /// </summary>
    public new AdustPalette.EPaletteProcessMode eProcessMode
    {
        set
        {
        }
    }

	/// <summary>
	/// Also hidden with new, so which usWindowID runs depends on the static type of the reference.
	/// </summary>
	public new int usWindowID
	{
		set
		{
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void clearPrevStatus()
	{
	}

	/// <summary>
	/// Same rule as eProcessMode: the base eFilterMode is hidden, not overridden.
	/// </summary>
	public new EmFilterMode eFilterMode
	{
		set
		{
		}
	}

	public new EmFilterMode eLastFilterMode
	{
		set
		{
		}
	}

}
