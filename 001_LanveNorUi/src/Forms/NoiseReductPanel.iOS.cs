/*
 * Noise reduction palette panel that lays out NRL and NRC buttons. It hands parameters, capability
 * data, type and change handlers to a NoiseReductCtrl built in AwakeFromNib. When batch display
 * turns on, it hides the rows for both buttons in the list view's normal and batch collections.
 * Its content is wrapped in a bordered, hidden container before it is added to the layout.
 */
using System;
using System.Runtime.CompilerServices;

using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.AdustPalette;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
namespace LanveNor.Ui.Forms;

using static LanveNor.Ui.Control.NoiseReductCtrl;
public class NoiseReductPanel : CtmPalettePanel
{

	#region View CTM Controller
	Button btnNRL;
	Button btnNRC;
	#endregion

	#region View CTM Control
	NoiseReductCtrl noiseReductCtrl;
    #endregion
    
    #region Event Handler

    #endregion
    
    #region Helper
    #endregion

    #region データ
    /// <summary>
    /// Last AdjustParams value; CapabilityData hands it to the control, so parameters should arrive
    /// before capabilities.
    /// </summary>
    ClassAdjustmentParameters adjustParams;
    #endregion
    

    [MethodImpl(MethodImplOptions.NoInlining)]
    public NoiseReductPanel()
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
        
        // NRL sits at top 15 and NRC at top 35, each 90 wide and 15 high at x 10.
        RectButton = new Rect(CTRL_X, CTRL_Y - 20, CTRL_WIDTH, 15);
        btnNRL = ButtonInitial(btnNRL, RectButton, "NRL"); 
        RectButton = new Rect(CTRL_X, CTRL_Y, CTRL_WIDTH, 15);
        btnNRC = ButtonInitial(btnNRC, RectButton, "NRC");

        // Every member below that passes calls on dereferences this, so none of them may run
        // before AwakeFromNib.
        noiseReductCtrl = new NoiseReductCtrl(this);
        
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
			/* 画像調整の色むらを回避。バッチ採用時はNoiseReductはリストUIに追加しない。 */
			if(value == true){
				// While there is no list view yet, only the base setting applies.
				if(listUIView != null){
					// Four scans, one per button and collection. Each scan stops at its first
					// matching entry and hides it by that entry's index, so a button listed twice
					// keeps its later rows.
					foreach(CtmPalettePanel.AdjustCtrl temp in listUIView.adjustCtrl){
						if(temp.btn == this.btnNRL){
							listUIView.ChangeCollectionLayout(CollectionLayout.Hide, listUIView.adjustCtrl.IndexOf(temp));
							break;
						}
					}
					foreach(CtmPalettePanel.AdjustCtrl temp in listUIView.adjustCtrl){
						if(temp.btn == this.btnNRC){
							listUIView.ChangeCollectionLayout(CollectionLayout.Hide, listUIView.adjustCtrl.IndexOf(temp));
							break;
						}
					}
					// The same two buttons are then hidden in the batch collection, using indexes
					// looked up in that collection.
					foreach(CtmPalettePanel.AdjustCtrl temp in listUIView.batchAdjustCtrl){
						if(temp.btn == this.btnNRL){
							listUIView.ChangeCollectionLayout(CollectionLayout.Hide, listUIView.batchAdjustCtrl.IndexOf(temp));
							break;
						}
					}
					foreach(CtmPalettePanel.AdjustCtrl temp in listUIView.batchAdjustCtrl){
						if(temp.btn == this.btnNRC){
							listUIView.ChangeCollectionLayout(CollectionLayout.Hide, listUIView.batchAdjustCtrl.IndexOf(temp));
							break;
						}
					}
				}
			}
        }
    }

	public TYPES NoiseReductType
    {
        set
        {
			noiseReductCtrl.SetNoiseReductType(value);
		}
    }

	public override ClassDllCapabilityData CapabilityData
	{
		set
		{
	      noiseReductCtrl.SetCapabilityData(CmnFunc.ConvCapbilityData2NoiseReductCaps(value), adjustParams);
		}
	}

	public override ClassAdjustmentParameters AdjustParams
	{
		set
		{
			adjustParams = value;
	        noiseReductCtrl.SetAdjustParams(value);
		}
	}
	#endregion

	[MethodImpl(MethodImplOptions.NoInlining)]
    public override void PlusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
    {
        noiseReductCtrl.PlusEqualAdjustParamChanged(func);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void MinusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
    {
        noiseReductCtrl.MinusEqualAdjustParamChanged(func);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override  void AddContent(Microsoft.Maui.Controls.View content)
	{
	     // The content goes inside a border with fill (64, 59, 51), a 1-unit stroke (247, 214, 99)
	     // and margins of 100 horizontally and 10 vertically. The border starts hidden.
	     Border boder = new Border();
	     boder.Content = content;
	     boder.BackgroundColor = Color.FromRgb(64, 59, 51);
	     boder.StrokeThickness = 1;
	     boder.Stroke = Color.FromRgb(247,214,99);
	     boder.Margin = new Thickness(100, 10);
	     boder.IsVisible = false;
	     layout.Add(boder);
	}
}
