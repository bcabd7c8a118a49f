/*
 * Converts mono color-mixer capability data into six value lists, Red, Orange, Yellow, Green, Blue
 * and Magenta, stored in that order in the inherited capandParamList. Each list covers its
 * channel's range as strings and is paired with that channel's default. AdjustParams only records
 * the parameters, and BatchDisplay passes straight to the base class.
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

public class MonoColorMixerPanel : CtmPalettePanel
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
    public MonoColorMixerPanel()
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
			IfDllCommonDefine.IF_DLL_MONOCOLORMIXER_CAPABILITY_DATA CapbilityData = CmnFunc.ConvCapbilityData2MonoColorMixerCaps(value);
			// Clearing before adding makes a repeated capability set replace all six entries;
			// without it the list would grow by six on every set.
			capandParamList.Clear();
			#region Red追加
			List<string> list = new List<string>();
			// Inclusive range in step increments: min -50, max 50 and step 25 give -50, -25, 0, 25
			// and 50. The step has to be positive for the loop to stop, and a min above max leaves
			// the list empty.
			for (int i = (int)CapbilityData.sMinRed; i <= CapbilityData.sMaxRed; i += CapbilityData.sStepRed)
			{
				list.Add(i.ToString());
			}
			// The default is passed by name here and by position for the other channels; both bind
			// to the same fourth parameter.
			ClassAdjustCapabilityData capability = new ClassAdjustCapabilityData(false, Name: E_SELF_ADJ.E_ADJ_MONOCOLORMIXER_RED, list, defa: CapbilityData.sDefaRed);
			capandParamList.Add(capability);
			#endregion

			#region Orange追加
			// A new list for each channel means no two capabilities are handed the same list
			// object.
			list = new List<string>();
			for (int i = (int)CapbilityData.sMinOrange; i <= CapbilityData.sMaxOrange; i += CapbilityData.sStepOrange)
			{
				list.Add(i.ToString());
			}
			// Orange and the remaining channels repeat the Red steps, each with its own min, max,
			// step and default fields.
			capability = new ClassAdjustCapabilityData(false, Name: E_SELF_ADJ.E_ADJ_MONOCOLORMIXER_ORANGE, list, CapbilityData.sDefaOrange);
			capandParamList.Add(capability);
			#endregion

			#region Yellow追加
			list = new List<string>();
			for (int i = (int)CapbilityData.sMinYellow; i <= CapbilityData.sMaxYellow; i += CapbilityData.sStepYellow)
			{
				list.Add(i.ToString());
			}
			capability = new ClassAdjustCapabilityData(false, Name: E_SELF_ADJ.E_ADJ_MONOCOLORMIXER_YELLOW, list, CapbilityData.sDefaYellow);
			capandParamList.Add(capability);
			#endregion

			#region Green追加
			list = new List<string>();
			for (int i = (int)CapbilityData.sMinGreen; i <= CapbilityData.sMaxGreen; i += CapbilityData.sStepGreen)
			{
				list.Add(i.ToString());
			}
			capability = new ClassAdjustCapabilityData(false, Name: E_SELF_ADJ.E_ADJ_MONOCOLORMIXER_GREEN, list, CapbilityData.sDefaGreen);
			capandParamList.Add(capability);
			#endregion

			#region Blue追加
			list = new List<string>();
			for (int i = (int)CapbilityData.sMinBlue; i <= CapbilityData.sMaxBlue; i += CapbilityData.sStepBlue)
			{
				list.Add(i.ToString());
			}
			capability = new ClassAdjustCapabilityData(false, Name: E_SELF_ADJ.E_ADJ_MONOCOLORMIXER_BLUE, list, CapbilityData.sDefaBlue);
			capandParamList.Add(capability);
			#endregion

			#region Magenta追加
			// Magenta is added last, so it sits at index 5 of capandParamList.
			list = new List<string>();
			for (int i = (int)CapbilityData.sMinMagenta; i <= CapbilityData.sMaxMagenta; i += CapbilityData.sStepMagenta)
			{
				list.Add(i.ToString());
			}
			capability = new ClassAdjustCapabilityData(false, Name: E_SELF_ADJ.E_ADJ_MONOCOLORMIXER_MAGENTA, list, CapbilityData.sDefaMagenta);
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

}
