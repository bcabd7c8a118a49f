/*
 * Runs a dialog that collects settings for printing photo information: whether to include basic
 * info and shooting-time info, a print position picked from a dropdown, and a font with a colour.
 * The constructor stores the given font and text attributes in base-class properties. AwakeFromNib
 * wires the buttons, fills the dropdown from a PrintPositionInfoDataSource and points the shared
 * font manager at changeInfoFont:. After that, the font, attribute and colour callbacks update the
 * stored font and colour, and callers read the results through CheckedBaseInfo, CheckedPictureInfo
 * and Position.
 */
using System;
using System.Drawing;
using AppKit;
using Foundation;
using ObjCRuntime;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.Common;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Forms
{
	[Register ("InfoPrintDialogController")]
	public class InfoPrintDialogController : PhotoInfoFontBaseController
	{
		/// <summary>
		/// Maps dropdown indexes to InfoPrintingPosition values, and Position uses it in both
		/// directions.
		/// </summary>
		private PrintPositionInfoDataSource m_dataSource;

		[Outlet]
		CtmButton btnCancel { get; set; }

		[Outlet]
		CtmButton btnFont { get; set; }

		[Outlet]
		CtmButton btnOk { get; set; }

		[Outlet]
		NSButton chkBasic { get; set; }

		[Outlet]
		NSButton chkPhoto { get; set; }

		[Outlet]
		CtmDropDownlist lst { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (btnOk != null) {
				btnOk.Dispose ();
				btnOk = null;
			}

			if (btnCancel != null) {
				btnCancel.Dispose ();
				btnCancel = null;
			}

			if (btnFont != null) {
				btnFont.Dispose ();
				btnFont = null;
			}

			if (chkBasic != null) {
				chkBasic.Dispose ();
				chkBasic = null;
			}

			if (chkPhoto != null) {
				chkPhoto.Dispose ();
				chkPhoto = null;
			}

			if (lst != null) {
				lst.Dispose ();
				lst = null;
			}
		}

		#region Constructors

		// Called when created from unmanaged code
		public InfoPrintDialogController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public InfoPrintDialogController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		// Call to load from the XIB/NIB file
		public InfoPrintDialogController (NSFont font, NSColor attributeColor, bool attrIsBold, bool attrIsItaric, int attrStrokeOut, int attrUnderLinePtn) : base ("InfoPrintDialog")
		{
			Initialize ();
			
			// These base properties hold the working font and attributes, which the font and
			// colour callbacks later replace.
			PrintFont			= font;
			AttributeColor      = attributeColor;
			AttrIsBold			= attrIsBold;
			AttrIsItaric		= attrIsItaric;
			AttrStrokeOut		= attrStrokeOut;
			AttrUnderLinePtn	= attrUnderLinePtn;
		}
		// Shared initialization code
		void Initialize () {
		}
		#endregion
		// Shortcut to the strongly typed Window property
		public new InfoPrintDialog Window {
			get {
				return (InfoPrintDialog)base.Window;
			}
		}
		
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

			//OK・キャンセルボタンの初期化
            this.SetupTextButton(this.btnOk, CtmDialogController.RETURN_CODE.OK, false);
			this.SetupTextButton(this.btnCancel, CtmDialogController.RETURN_CODE.CANCEL, false);
			//ビューの初期化		
            ((AppDelegate)AppKit.NSApplication.SharedApplication.Delegate).SetupButtonImage(btnFont, "Universal_Btn_stay108.png",
            			"Universal_Btn_rollover108.png", "Universal_Btn_click108.png", "");

			m_dataSource = new PrintPositionInfoDataSource();
			this.lst.UsesDataSource = true;
			this.lst.DataSource = m_dataSource;
			// Index 0 is the default position until a caller sets Position.
			this.lst.SelectItem(0);

			this.InitaliseFont (AttributeColor);	//フォント設定初期化
			// Font panel changes are sent to changeInfoFont: instead of the default action, so
			// they update PrintFont.
			NSFontManager.SharedFontManager.Action = new Selector("changeInfoFont:");

            //イベントハンドラ
			this.btnFont.Activated		+=	this.HandleBtnFontActivated;
		}
		
		///<summary>
		/// 基本情報・撮影時情報を表示するかどうかのチェックボックスのチェック状態を取得する。
		/// (複合プロパティを参照)
		///</summary>
		public bool CheckedBaseInfo {
			get{
				return (this.chkBasic.State == NSCellStateValue.On);
			}
			set{
				this.chkBasic.State = (value == true ? NSCellStateValue.On : NSCellStateValue.Off);
			}
		}
		
		///<summary>
		/// 基本情報・撮影時情報を表示するかどうかのチェックボックのチェック状態を取得する。
		/// (複合プロパティを参照)
		///</summary>
		public bool CheckedPictureInfo {
			get{
				return (this.chkPhoto.State == NSCellStateValue.On);
			}
			set{
				this.chkPhoto.State = (value == true ? NSCellStateValue.On : NSCellStateValue.Off);
			}
		}

		protected override void Dispose(bool disposing){
			
			// The handler is detached before the window is disposed and the outlets are released.
			this.btnFont.Activated		-=	this.HandleBtnFontActivated;
			
			Window.Dispose ();
			this.ReleaseDesignerOutlets();
			base.Dispose(disposing);		
		}
		
		void HandleBtnFontActivated (object sender, EventArgs e)
		{
			//フォントの設定
			
			//ボタンの状態を解除する
			this.btnFont.ResetButton();
			//ウィンドウを前面表示
			this.Window.MakeKeyAndOrderFront(this);
			// The button is reset and the window brought forward before the base font action runs.
			this.ClickFontButton();
		}

		/// <summary>
		/// プロパティの値を取得／設定する。印字する基準位置を表します。
		/// </summary>
		public PrintDefine.InfoPrintingPosition Position{
			get{
				int pos = (int)this.lst.SelectedIndex;
				// The selected dropdown index is mapped through the data source to the enum value.
				return (PrintDefine.InfoPrintingPosition)m_dataSource.ValueAt(pos);
			}
			set{
				int idx = m_dataSource.IndexOfValue((int)value);
				// A value not found in the data source (index below 0), or an index past the list,
				// leaves the selection unchanged.
				if (0 <= idx && idx < this.lst.Count){
					this.lst.SelectItem(idx);
				}
			}
		}
		/// <summary>
		/// Changes the info font.
		/// </summary>
		/// <param name='sender'>
		/// Sender.
		/// </param>
		[Export("changeInfoFont:")]
        void changeInfoFont(NSObject sender)
        {
	        NSFontManager sendermanager = sender as NSFontManager;
			// ConvertFont applies the font panel's latest change to the current PrintFont, so
			// successive changes build on each other.
			PrintFont = sendermanager.ConvertFont (PrintFont);
        }
		/// <summary>
		/// Changes the attributes.
		/// </summary>
		/// <param name='sender'>
		/// Sender.
		/// </param>
		[Export("changeAttributes:")]
        void changeAttributes(NSObject sender)
        {
            // Takes the colour from the colour panel held in nsColorPanal.
            AttributeColor = this.nsColorPanal.Color;
        }

		/// <summary>
		/// Changes the color.
		/// </summary>
		/// <param name='sender'>
		/// Sender.
		/// </param>
		[Export("changeColor:")]
		protected override void changeColor(NSObject sender)
		{
			// Same update as changeAttributes, so either message from the colour panel sets
			// AttributeColor.
			AttributeColor = nsColorPanal.Color;
		}

	}
}
