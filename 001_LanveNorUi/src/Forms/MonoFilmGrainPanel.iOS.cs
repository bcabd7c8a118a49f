/*
 * Panel for the film grain amount. The constructor titles it "Film Grain", and capability data
 * becomes one value list for the amount, drawn through DisplayLabelInitial. AdjustParams only
 * keeps the value it is given.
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

public class MonoFilmGrainPanel : CtmPalettePanel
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
    public MonoFilmGrainPanel()
        : base()
    {
		Initialize();
		this.txtAdjustPalette.Text = "Film Grain";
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
			IfDllCommonDefine.IF_DLL_FILMGRAIN_CAPABILITY_DATA CapbilityData = CmnFunc.ConvCapbilityData2MonoFilmGrainCaps(value);
			// Emptied first so that only the single amount entry is present after each set.
			capandParamList.Clear();
			#region Amount追加
			List<string> list = new List<string>();
			// Inclusive from ucMin to ucMax by ucStep; for example 0, 100 and 10 give eleven
			// strings, "0" to "100". ucStep must be positive for the loop to stop.
			for (int i = (int)CapbilityData.ucMin; i <= CapbilityData.ucMax; i += CapbilityData.ucStep)
			{
				list.Add(i.ToString());
			}
			// Unlike the color-mixer entries, this one passes true and a drawing callback,
			// DisplayLabelInitial, along with the amount id and ucDefa.
			ClassAdjustCapabilityData capability = new ClassAdjustCapabilityData(true, DrawningCallback: DisplayLabelInitial, Name: E_SELF_ADJ.E_ADJ_FILMGRAIN_AMOUNT, list, CapbilityData.ucDefa);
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
