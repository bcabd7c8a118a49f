/*
 * Panel for a single vignetting effect amount. The constructor sets the title "Vignetting Effect",
 * and capability data becomes one value list drawn through DisplayLabel. AdjustParams just records
 * its value.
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

public class MonoVignettingEffectPanel : CtmPalettePanel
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
    public MonoVignettingEffectPanel()
        : base()
    {
		Initialize();
		
		// The title text is fixed here rather than taken from capability data.
		this.txtAdjustPalette.Text = "Vignetting Effect";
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

	public override ClassDllCapabilityData CapabilityData
	{
		set
		{
			IfDllCommonDefine.IF_MONO_VIGNETTING_EFFECT_CAPABILITY_DATA CapbilityData = CmnFunc.ConvCapbilityData2MonoVignettingEffectCaps(value);
			// Cleared so that each capability set leaves exactly one entry.
			capandParamList.Clear();
			#region Amount追加
			List<string> list = new List<string>();
			// Steps from usMin up to and including usMax by usStep; min 0, max 100 and step 5
			// yield 21 strings. usStep must be above zero for the loop to end.
			for (int i = (int)CapbilityData.usMin; i <= CapbilityData.usMax; i += CapbilityData.usStep)
			{
				list.Add(i.ToString());
			}
			// Passes true with DisplayLabel as the drawing callback, where the film grain panel
			// passes DisplayLabelInitial.
			ClassAdjustCapabilityData capability = new ClassAdjustCapabilityData(true, DrawningCallback: DisplayLabel, Name: E_SELF_ADJ.E_ADJ_VIGNETTING_EFFECT_AMOUNT, list, CapbilityData.usDefa);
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
