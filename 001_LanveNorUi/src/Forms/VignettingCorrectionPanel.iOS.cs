/*
 * Vignetting correction palette panel with Enable and Info toggle buttons wired to the inherited
 * ButtonHandler. Capability data is converted and the inherited capandParamList is emptied.
 * AdjustParams records its value, and ProcessMode records a mode that starts as EPPM_IMAGING.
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

public class VignettingCorrectionPanel : CtmPalettePanel
{

    #region View CTM Controller
    #endregion

    #region View CTM Control
    CtmPaletteToggleButton btnEnable, btnInfo;

    #endregion
    
    #region Event Handler

    #endregion
    
    #region Helper
    /// <summary>
    /// Holds the last ProcessMode set; it is EPPM_IMAGING until one arrives.
    /// </summary>
    EPaletteProcessMode ePaletteProcessMode = EPaletteProcessMode.EPPM_IMAGING;
    #endregion

    #region データ
    ClassAdjustmentParameters adjustParams;
    #endregion
    

    [MethodImpl(MethodImplOptions.NoInlining)]
    public VignettingCorrectionPanel()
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

		// ParentView.Frame.Width is read, so ParentView must be set first; both toggles send their
		// changes to ButtonHandler.
		UlabelToggleButton oButton = new UlabelToggleButton(0, 30, 5, 60, 15, ParentView.Frame.Width, 5, "Enable", "CmPrkButton.png", "CmPrkButtonRvs.png", "CmPrkButtonGray.png", LanveNor.Ui.View.CtmView.INTERACTION_MODE.eIM_NORMAL_INTERACTION, 9);
        btnEnable = new CtmPaletteToggleButton(oButton);
        btnEnable.RegisterToggleChangedCallback(ButtonHandler);

        UlabelToggleButton oButton2 = new UlabelToggleButton(1, 40, 5, 40, 15, ParentView.Frame.Width, 5, "Info", "CmPrkButton.png", "CmPrkButtonRvs.png", "CmPrkButtonGray.png", LanveNor.Ui.View.CtmView.INTERACTION_MODE.eIM_NORMAL_INTERACTION, 9);
        btnInfo = new CtmPaletteToggleButton(oButton2);
        btnInfo.RegisterToggleChangedCallback(ButtonHandler);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
         base.Dispose(disposing);
    }


    public override ClassDllCapabilityData CapabilityData
	{
		set
		{
            IfDllCommonDefine.IF_DLL_VIGNETTING_CORRECT_CAPABILITY_DATA CapbilityData = CmnFunc.ConvCapbilityData2VignettingC(value);

            // Every capability set leaves capandParamList empty, so the panel offers no value
            // lists of its own.
            capandParamList.Clear();
		}
	}

	public override ClassAdjustmentParameters AdjustParams
	{
		set
		{
            // Stored as given, null included.
            adjustParams = value;
		}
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

    public EPaletteProcessMode ProcessMode
    {
        set
        {
            // Stored in a field separate from the inherited eProcessMode, so setting one does not
            // change the other.
            ePaletteProcessMode = value;
        }
    }
}
