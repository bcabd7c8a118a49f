using Microsoft.Maui.Handlers;
using System.Diagnostics;
using LanveNor.Ui.Common;
namespace LanveNor.Ui.Control;

public partial class CtmHorizon3RadioButton : ContentView
{
	//スタイル名
	public string RadioGrougName{ set; private get;  }
	//プロパティ
	private int selectedColumn;
	public int SelectedColumn {
		get { return selectedColumn; }
		set{
#if DEBUG_PUT_CONSOLE
			System.Diagnostics.Debug.WriteLine("CtmHorizon3RadioButton.SelectedColumn:" + value);
#endif
			selectedColumn = value;
		}
	}
	//--------------------------------------------------------------------------------------
	//イベント
	internal event EventHandler MatrixSelectionChanged;
	//--------------------------------------------------------------------------------------
	public CtmHorizon3RadioButton()
	{
	//コンポーネント初期化
		InitializeComponent();

	}
	//--------------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------------
	private void HandlerBox0_PointerReleased(object sender, EventArgs e)
	{
		matrix0.IsChecked = true;
		SelectionChanged(null , new EventArgs());
	}
	//--------------------------------------------------------------------------------------
	private void HandlerBox1_PointerReleased(object sender, EventArgs e)
	{
		matrix1.IsChecked = true;
		SelectionChanged(null , new EventArgs());
	}
	//--------------------------------------------------------------------------------------
	private void HandlerBox2_PointerReleased(object sender, EventArgs e)
	{
		matrix2.IsChecked = true;
		SelectionChanged(null , new EventArgs());
	}
	//--------------------------------------------------------------------------------------


	//--------------------------------------------------
	/// <summary>
	/// プロパティ設定
	/// </summary>
	public CtmHorizon3RadioButtonCell.Type displayType {
		get { return this.matrix0.displayType; }
		//プロパティ設定
		set{
		//プロパティ設定
			this.matrix0.displayType = value;
			this.matrix1.displayType = value;
			this.matrix2.displayType = value;
		}
	}
// サイズ
	public ECharIconSize displaySize { set {this.UpdateSize(value); } }
	//--------------------------------------------------------------------------------------

	//カラーモード
	public int Value{ set{
#if DEBUG_PUT_CONSOLE
		System.Diagnostics.Debug.WriteLine("CtmHorizon3RadioButton.Value" + value);
#endif
							if(value==0){matrix0.IsChecked = true;}
							if(value==1){matrix1.IsChecked = true;}
							if(value==2){matrix2.IsChecked = true;}
	}}
	//--------------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------------
	public bool Enabled {
		set{
#if DEBUG_PUT_CONSOLE
			System.Diagnostics.Debug.WriteLine("CtmHorizon3RadioButton.Enabled" + value);
#endif
			this.matrix0.Enabled = value;
			this.matrix1.Enabled = value;
			this.matrix2.Enabled = value;
		}
	}
//----------------------------------------------------------------------------
	private void SelectionChanged(object sender, EventArgs evt)
	{
		//デフォルトの値
		int index = 0;
		
		if(this.matrix0.IsEnabled == true
				&& RadioGrougName == this.matrix0.GroupName
				&& this.matrix0.IsChecked == true
				){

			//固定
			index = 0;
			matrix0.callCheckVisible();
		}else if(this.matrix1.IsEnabled == true
				&& RadioGrougName == this.matrix1.GroupName
				&& this.matrix1.IsChecked == true
				){
			//[固定]、[自動]
			index = 1;
			matrix1.callCheckVisible();
		}else if(this.matrix2.IsEnabled == true
				&& RadioGrougName == this.matrix2.GroupName
				&& this.matrix2.IsChecked == true
				){
			//[固定]、[自動]、[カスタム]、[背景色解析]、[X3F補助]
			index = 2;
			matrix2.callCheckVisible();
		}
		
		UpdateType2Cell();	//タイプ2モード　切替

		this.SelectedColumn =index;	
		MatrixSelectionChanged(this,new EventArgs());
	}
	//--------------------------------------------------------------------------------------
	// モード切替え
	private void UpdateType2Cell() {
	
		if(this.displayType == CtmHorizon3RadioButtonCell.Type.type2){
	// Type2

		}else if( this.displayType == CtmHorizon3RadioButtonCell.Type.type3 ){

	// Type3
	}
	}
//--------------------------------------------------------------------------------------
// アイコンサイズ
	private void UpdateSize(ECharIconSize displaySize) {

		//displayTypeは１・２は大きい３の時は小さいサイズ
		matrix0.displaySize = displaySize;
		matrix1.displaySize = displaySize;
		matrix2.displaySize = displaySize;

		//アイコンの設定
		imgAuto.Source = UiImageE.getIconImageSource(displaySize,EuTP_ICO.A_HRZN, false);
		imgCustom.Source = UiImageE.getIconImageSource(displaySize,EuTP_ICO.A_CUSTM, false);
		imgBk.Source = UiImageE.getIconImageSource(displaySize,EuTP_ICO.A_BKGND, false);
		imgX3F.Source = UiImageE.getIconImageSource(displaySize,EuTP_ICO.A_X3F, false);
	}
	//--------------------------------------------------
}
