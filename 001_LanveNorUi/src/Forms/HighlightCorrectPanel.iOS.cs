/*
 * Turns highlight-correction capability data into two value lists, one for HHCTEMP and one for
 * HHCHUE, held in the inherited capandParamList in that order. AdjustParams only records the
 * parameters it is given.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.AdustPalette;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
namespace LanveNor.Ui.Forms;

public class HighlightCorrectPanel : CtmPalettePanel
{

	#region View CTM Controller

	#endregion

	#region View CTM Control

	#endregion
	
	#region Event Handler

	#endregion
	
	#region Helper

	#endregion

	#region データ
	ClassAdjustmentParameters adjustParams;
	#endregion

	[MethodImpl(MethodImplOptions.NoInlining)]
    public HighlightCorrectPanel()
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

			IfDllCommonDefine.IF_DLL_HIGHLIGHT_CORRECT_CAPABILITY_DATA CapbilityData = CmnFunc.ConvCapbilityData2HighlightCaps(value);
			// Cleared first so each capability set replaces the lists instead of appending to the
			// earlier ones.
			capandParamList.Clear();
			#region H Correct開始値の追加
			List<string> list = new List<string>();
			// Builds every value from min to max inclusive, in step increments, as strings. For
			// example, min -100, max 100 and step 50 give -100, -50, 0, 50 and 100. The step must
			// be positive for the loop to end, and a min above max gives an empty list.
			for (int i = (int)CapbilityData.sMinHHCTemp; i <= CapbilityData.sMaxHHCTemp; i += CapbilityData.sStepHHCTemp)
			{
				list.Add(i.ToString());
			}
			// Registered under the HHCTEMP id together with the sDefaHHCTemp default; it lands at
			// index 0 because the list was just cleared.
			ClassAdjustCapabilityData capability = new ClassAdjustCapabilityData(false, Name: E_SELF_ADJ.E_ADJ_HIGHLIGHT_CORRECT_HHCTEMP, list, CapbilityData.sDefaHHCTemp);
			capandParamList.Add(capability);
			#endregion

			#region H Correct方向の追加
			list = new List<string>();
			// Same inclusive stepping, using the hue min, max and step.
			for (int i = (int)CapbilityData.sMinHHCHue; i <= CapbilityData.sMaxHHCHue; i += CapbilityData.sStepHHCHue)
			{
				list.Add(i.ToString());
			}
			capability = new ClassAdjustCapabilityData(false, Name: E_SELF_ADJ.E_ADJ_HIGHLIGHT_CORRECT_HHCHUE, list, CapbilityData.sDefaHHCHue);
			capandParamList.Add(capability);
			#endregion
		}
	}

	public override ClassAdjustmentParameters AdjustParams
	{
		set
		{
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

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void setEnableHighlightCorrect(bool enable)
    {

    }

}
