/*
 * White balance palette panel with Area, Spot and Preset toggles, a SWhiteBalanceSheet and a
 * WhiteBalanceCtrl. Change handlers are registered with both the sheet and the control, so one
 * handler hears from both. Capability data is written into the stored parameters' WhiteBalance, so
 * AdjustParams must be set first. Each parameter set refreshes the sheet with the preset held in
 * OriginalValue.
 */
using System.Collections.Generic;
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

public class WhiteBalancePanel : CtmPalettePanel
{

    #region View CTM Controller
    SWhiteBalanceSheet wbalSheetUpArea;
    Control.WhiteBalanceCtrl wbalSheetCtrl;
    #endregion

    #region View CTM Control
    CtmPaletteToggleButton btnAREA, btnSPOT, btnPRESET;
    #endregion
    
    #region Event Handler
    #endregion
    
    #region Helper
    /// <summary>
    /// Preset handed to the sheet on every AdjustParams set. It is E_IMAGE_JPEG_AUTO until
    /// OriginalValue sets another, so set OriginalValue before AdjustParams.
    /// </summary>
    EWhiteBalancePreset nOriginalValue = EWhiteBalancePreset.E_IMAGE_JPEG_AUTO;
	bool firstWBChange = false;
    #endregion

    #region データ
    ClassAdjustmentParameters adjustParams;
    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    public WhiteBalancePanel()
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

        UlabelToggleButton oButton = new UlabelToggleButton(0, 30, 5, 60, 15, ParentView.Frame.Width, 5, "Area", "CmPrkButton.png", "CmPrkButtonRvs.png", "CmPrkButtonGray.png", LanveNor.Ui.View.CtmView.INTERACTION_MODE.eIM_NORMAL_INTERACTION, 9);
        btnAREA = new CtmPaletteToggleButton(oButton);
        btnAREA.RegisterToggleChangedCallback(ButtonHandler);

        UlabelToggleButton oButton2 = new UlabelToggleButton(1, 40, 5, 60, 15, ParentView.Frame.Width, 5, "Spot", "CmPrkButton.png", "CmPrkButtonRvs.png", "CmPrkButtonGray.png", LanveNor.Ui.View.CtmView.INTERACTION_MODE.eIM_NORMAL_INTERACTION, 9);
        btnSPOT = new CtmPaletteToggleButton(oButton2);
        btnSPOT.RegisterToggleChangedCallback(ButtonHandler);

        UlabelToggleButton oButton3 = new UlabelToggleButton(2, 50, 5, 70, 15, ParentView.Frame.Width, 5, "Preset", "CmPrkButton.png", "CmPrkButtonRvs.png", "CmPrkButtonGray.png", LanveNor.Ui.View.CtmView.INTERACTION_MODE.eIM_NORMAL_INTERACTION, 9);
        btnPRESET = new CtmPaletteToggleButton(oButton3);
        btnPRESET.RegisterToggleChangedCallback(ButtonHandler);
		
        wbalSheetUpArea = new SWhiteBalanceSheet();
        // Starts at DEF_WBAL_PICKER, the same ID that usWindowID gives for a window ID of 0.
        wbalSheetUpArea.ID = (int) CtmView.GET_BOAD_ID.DEF_WBAL_PICKER;
 
        wbalSheetCtrl = new Control.WhiteBalanceCtrl();
     }

    public override ClassDllCapabilityData CapabilityData
	{
		set
		{
			List<ClassWb担当内部設定値> capb = CmnFunc.ConvCapbilityData2WhiteBalanceCaps(value);
			// Dereferences adjustParams, so a null or absent AdjustParams set before this throws a
			// NullReferenceException.
			adjustParams.WhiteBalance.Set担当内部設定値(capb);
		}
	}

    public override ClassAdjustmentParameters AdjustParams
    {
        set
        {
            adjustParams = value;
            // Focus moves to btnPRESET only when real parameters arrive and that toggle is
            // disabled.
            if (value != null && !this.btnPRESET.IsEnabled)
            {
                this.ButtonFocus = this.btnPRESET;
            }
			// The sheet is refreshed and firstWBChange raised on every set, including a null one.
			wbalSheetUpArea.Updated(nOriginalValue);
			firstWBChange = true;
        }
    }

    public EWhiteBalancePreset OriginalValue
    {
        set
        {
            nOriginalValue = value;
        }
    }

    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void PlusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
    {
        // Registering in both places means a handler added here receives changes from the sheet
        // and from the control; MinusEqual removes it from both.
        wbalSheetUpArea.RegisterWhiteBalanceChangedCallback(func);
        wbalSheetCtrl.PlusEqualAdjustParamChanged(func);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void MinusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
    {
        wbalSheetUpArea.UnRegisterWhiteBalanceChangedCallback(func);
        wbalSheetCtrl.MinusEqualAdjustParamChanged(func);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void clearPrevValue()
	{
        wbalSheetCtrl.clearPrevValue();
	}


    public int usWindowID
    {
        set
        {
            this.ID = value;
            // The sheet ID is offset from the window ID; for example, window 3 gives the sheet 3 +
            // DEF_WBAL_PICKER.
            wbalSheetUpArea.ID = value + (int)CtmView.GET_BOAD_ID.DEF_WBAL_PICKER;
        }
    }

	public new EmFilterMode eFilterMode
	{
		set
		{

            // Only the control keeps the filter mode; the panel stores no copy.
            wbalSheetCtrl.eFilterMode = value;
		}
	}


	public new EmFilterMode eLastFilterMode
	{
		set
		{
            wbalSheetCtrl.eLastFilterMode = value;
		}
	}
}
