/*
 * Residual noise palette panel with RA and HA buttons. Their parameters, capability data, type and
 * change handlers go to a ResidualNoiseCtrl created in AwakeFromNib. Turning batch display on
 * hides both buttons' rows in the list view's normal and batch collections; turning it off only
 * reaches the base setter.
 */
using System;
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

using static LanveNor.Ui.Control.ResidualNoiseCtrl;
public partial class ResidualNoisePanel : CtmPalettePanel
{

	#region View CTM Controller
	Button btnRA;
	Button btnHA;
	#endregion

	#region View CTM Control
	ResidualNoiseCtrl residualNoiseCtrl;
    #endregion
    
    #region Event Handler

    #endregion
    
    #region Helper
    #endregion

    #region データ
    /// <summary>
    /// Handed to the control with capability data, so set AdjustParams before CapabilityData.
    /// </summary>
    ClassAdjustmentParameters adjustParams;
    #endregion
    

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ResidualNoisePanel()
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
        
        // RA sits at top 15 and HA at top 35; both are 90 by 15 at x 10.
        RectButton = new Rect(CTRL_X, CTRL_Y - 20, CTRL_WIDTH, 15);
        btnRA = ButtonInitial(btnRA, RectButton, "RA"); 
        RectButton = new Rect(CTRL_X, CTRL_Y, CTRL_WIDTH, 15);
        btnHA = ButtonInitial(btnHA, RectButton, "HA");

        // Must exist before any setter or handler method below runs, since each of them calls into
        // it.
        residualNoiseCtrl = new ResidualNoiseCtrl(this);
        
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
			/* 画像調整の色むらを回避。バッチ採用時はResidualNoiseはリストUIに追加しない。 */
			if(value == true){
				// Skipped entirely while listUIView is null.
				if(listUIView != null){
					// For each button, the first matching AdjustCtrl is hidden at its own index
					// and the scan stops. For example, if btnHA sits at index 4 of adjustCtrl,
					// ChangeCollectionLayout gets Hide and 4.
					foreach(CtmPalettePanel.AdjustCtrl temp in listUIView.adjustCtrl){
						if(temp.btn == this.btnRA){
							listUIView.ChangeCollectionLayout(CollectionLayout.Hide, listUIView.adjustCtrl.IndexOf(temp));
							break;
						}
					}
					foreach(CtmPalettePanel.AdjustCtrl temp in listUIView.adjustCtrl){
						if(temp.btn == this.btnHA){
							listUIView.ChangeCollectionLayout(CollectionLayout.Hide, listUIView.adjustCtrl.IndexOf(temp));
							break;
						}
					}
					// Indexes here are looked up in batchAdjustCtrl itself.
					foreach(CtmPalettePanel.AdjustCtrl temp in listUIView.batchAdjustCtrl){
						if(temp.btn == this.btnRA){
							listUIView.ChangeCollectionLayout(CollectionLayout.Hide, listUIView.batchAdjustCtrl.IndexOf(temp));
							break;
						}
					}
					foreach(CtmPalettePanel.AdjustCtrl temp in listUIView.batchAdjustCtrl){
						if(temp.btn == this.btnHA){
							listUIView.ChangeCollectionLayout(CollectionLayout.Hide, listUIView.batchAdjustCtrl.IndexOf(temp));
							break;
						}
					}
				}
			}
        }
    }

    public TYPES ResidualNoiseType
    {
        set
        {
			residualNoiseCtrl.SetResidualNoiseType(value);
		}
    }

	public override ClassDllCapabilityData CapabilityData
	{
		set
		{
			// Converts the generic capability data to the residual-noise form before passing it on
			// with the stored parameters.
			residualNoiseCtrl.SetCapabilityData(CmnFunc.ConvCapbilityData2ResidualNCaps(value), adjustParams);
		}
	}

	public override ClassAdjustmentParameters AdjustParams
	{
		set
		{
			adjustParams = value;
	        // Stored first so that a later CapabilityData set sees the same parameters the control
	        // received.
	        residualNoiseCtrl.SetAdjustParams(value);
		}
	}
	#endregion

	[MethodImpl(MethodImplOptions.NoInlining)]
    public override void PlusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
    {
        residualNoiseCtrl.PlusEqualAdjustParamChanged(func);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void MinusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
    {
        residualNoiseCtrl.MinusEqualAdjustParamChanged(func);
	}
}
