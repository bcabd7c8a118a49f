/*
 * Builds a palette panel with six labelled buttons and a GhostCtrl, and passes most of its
 * settings on to that control. AwakeFromNib creates the buttons and the control, so every setter
 * and method that touches them must come after it. The panel keeps the adjustment parameters it is
 * handed and passes them along when capability data arrives. A one-shot flag marks the first
 * parameter set after the buttons are enabled, so the control can tell that set apart.
 */
using System.Runtime.CompilerServices;

using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.AdustPalette;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
namespace LanveNor.Ui.Forms;

using static LanveNor.Ui.Control.GhostCtrl;
public class GhostPanel : CtmPalettePanel
{

	#region View CTM Controller
    /// <summary>
    /// Assigned in AwakeFromNib; setEnableGhost dereferences all six, so it must not run before
    /// layout.
    /// </summary>
    Button btnGhostDark, btnGhostLight, btnGhostCool, btnGhostWarm, btnGhostSaturated, btnGhostMute;
    #endregion

    #region View CTM Control
	GhostCtrl ghostCtrl;
    #endregion
    
    #region Event Handler

    #endregion
    
    #region Helper
	bool enableGhost = false;
	/// <summary>
	/// Set to true by setEnableGhost(true) and cleared after the next AdjustParams set passes it
	/// on, so only the first AdjustParams set after enabling hands true to SetAdjustParams.
	/// </summary>
	bool firstGhost = false;
    #endregion

    #region データ
    /// <summary>
    /// Last value given to AdjustParams, null until then; it is passed to GhostCtrl when capability
    /// data arrives.
    /// </summary>
    ClassAdjustmentParameters adjustParams;
    #endregion
    

    [MethodImpl(MethodImplOptions.NoInlining)]
    public GhostPanel()
        : base()
    {

		Initialize();
    }
	
    #region コントロールへのデータ取得、データ更新、コールバック(PhotoProData不要)

  
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Initialize()
    {

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void AwakeFromNib()
    {
        base.AwakeFromNib();
        const int CTRL_X = 10;
        const int CTRL_Y = 35;
        const int CTRL_WIDTH = 90;
        Rect RectButton;
        
        // Buttons stack at x 10, width 90 and height 15, with tops 20 apart: 15, 35, 55, 75, 95
        // and 115.
        RectButton = new Rect(CTRL_X, CTRL_Y - 20, CTRL_WIDTH, 15);
        btnGhostDark = ButtonInitial(btnGhostDark, RectButton, "Dark"); 
        RectButton = new Rect(CTRL_X, CTRL_Y, CTRL_WIDTH, 15);
        btnGhostLight = ButtonInitial(btnGhostLight, RectButton, "Light");
        RectButton = new Rect(CTRL_X, CTRL_Y + 20, CTRL_WIDTH, 15);
        btnGhostCool = ButtonInitial(btnGhostCool, RectButton, "Cool");
        RectButton = new Rect(CTRL_X, CTRL_Y + 40, CTRL_WIDTH, 15);
        btnGhostWarm = ButtonInitial(btnGhostWarm, RectButton, "Warm");
        RectButton = new Rect(CTRL_X, CTRL_Y + 60, CTRL_WIDTH, 15);
        btnGhostSaturated = ButtonInitial(btnGhostSaturated, RectButton, "Saturated");
        RectButton = new Rect(CTRL_X, CTRL_Y + 80, CTRL_WIDTH, 15);
        btnGhostMute = ButtonInitial(btnGhostMute, RectButton, "Mute");
        
        // Created after the buttons, with this panel as owner; the setters below dereference it,
        // so they throw a NullReferenceException if called before AwakeFromNib.
        ghostCtrl = new GhostCtrl(this);

        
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
			// Uses whatever AdjustParams last stored, so set AdjustParams first or the control
			// gets null or older parameters.
			ghostCtrl.SetCapabilityData(adjustParams, CmnFunc.ConvCapbilityData2GhostCaps(value));
		}
	}

    public override ClassAdjustmentParameters AdjustParams
    {
        set
        {
            adjustParams = value;
			ghostCtrl.SetAdjustParams(value, firstGhost);
			firstGhost = false;
        }
    }

    public TYPES GhostType
    {
        set
        {
            ghostCtrl.SetGhostType(value);
		}
    }
    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void PlusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
    {
        ghostCtrl.PlusEqualAdjustParamChanged(func);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void MinusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
    {
        ghostCtrl.MinusEqualAdjustParamChanged(func);
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void setEnableGhost(bool enable)
    {
        enableGhost = enable;

        // Disabling leaves a pending firstGhost in place; only enabling raises it.
        if (enable)
            firstGhost = true;

        btnGhostDark.IsEnabled = enable;
        btnGhostLight.IsEnabled = enable;
        btnGhostCool.IsEnabled = enable;
        btnGhostWarm.IsEnabled = enable;
        btnGhostSaturated.IsEnabled = enable;
        btnGhostMute.IsEnabled  = enable;
        
        ghostCtrl.setEnableGhost( enable );
    }

}
