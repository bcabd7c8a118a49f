/*
 * Extends a radio button with an icon image that it creates itself, and with write-only properties
 * that pass settings to that image or to the button.
 */
using Microsoft.Maui.Handlers;
using LanveNor.Ui.Common;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
namespace LanveNor.Ui.Control;

public partial class CtmHorizon3RadioButtonCell : RadioButton
{
// アイコンイメージ
	public ImageSource IconImageSource { set {this.iconImage.Source = value; } }
	//アイコンのImageオブジェクトを取得する。
	private Microsoft.Maui.Controls.Image iconImage;
	//--------------------------------------------------
	public bool IconImageVisible { set{this.iconImage.IsVisible =value; } }
	/// <summary>
	/// Lays out the button itself, not the icon, within the given rectangle.
	/// </summary>
	public Rect IconLayout { set { this.Layout(value);}   }

	public ECharIconSize displaySize { get; set;}
	//カスタム
	int tag;
	/// <summary>
	/// The stored tag can be set but is not read back here.
	/// </summary>
	public int Tag { set { this.tag = value; } }
	//--------------------------------------------------
	public Type displayType { get; set; }
	//--------------------------------------------------
	//Enabled
	public bool Enabled { set {this.InputTransparent = !value; } }
	/// <summary>
	/// The icon image is created here so the icon setters have an object to write to.
	/// </summary>
	public CtmHorizon3RadioButtonCell()
	{
		iconImage = new Microsoft.Maui.Controls.Image();
		iconImage.Background = Colors.Transparent; 
	}

	/// <summary>
	/// クリック
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="evt"></param>
	private void OnChcekChanged(object sender, EventArgs evt)
	{
	}
}
