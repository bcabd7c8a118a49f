using LanveNor.Ui.Common;
namespace LanveNor.Ui.Control;

public partial class CtmCheckButton : ContentView
{
	//--------------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------------
	public string Title { set {ButtonText.Text = value;} }
	//--------------------------------------------------------------------------------------
	public string ToolTip { set {ToolTipProperties.SetText(this.ButtonText, value);} }
	//--------------------------------------------------------------------------------------
	public bool Checked { set{Check = value;} }
	private bool Check;
	//--------------------------------------------------------------------------------------
	public bool State { set{Check = value; SetImage();} }
	//--------------------------------------------------------------------------------------
	//メニュー内（自身）
	public event EventHandler CheckedChanged;
	//プロパティ
	public EventHandler Activated {set; private get;}

	//メニュー外
	public bool Enabled {set; private get;}
	//--------------------------------------------------------------------------------------
	public CtmCheckButton()
	{
		InitializeComponent();
	}

	public void OnHandlerChanged(object sender, EventArgs evt)
	{

	}
	//--------------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------------
	/// <summary>
	/// 画像表示
	/// </summary>
	private void SetImage()
	{
#if DEBUG_PUT_CONSOLE
		Debug.WriteLine("ModeCheckButton.SetImage:" + Check);
#endif
	//CM_CHECK_BOTT	OFF/ON画像
		BaseImage.Source = (Check ? UiImage.btnOn_on : UiImage.btnOff_on);
		IconImage.Source = (Check ? UiImage.Icon_chk2 : UiImage.Icon_chk);
	}
	//--------------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------------
	public void PerformClick(object sender)   //　CkeckCHangedイベント発火
	{
#if DEBUG_PUT_CONSOLE
		Debug.WriteLine("ModeCheckButton.PerformClick");
#endif
		CheckedChanged(sender, new EventArgs());
	}
}
