/*
 * A GPU-selection drop-down for UIKit on Mac Catalyst: a read-only text field with a background
 * image view, plus a button whose pull-down menu lists GPU entries from PreferenceManager.GPUInfo
 * or, when isGPU is false, a fixed list of localized texts. Picking an entry stores its position
 * in Index and raises CmbSelectMenuItem. Pressing Return raises the same event when the text is
 * non-empty. A pointer interaction and a hover recognizer set hoverState, and touches set
 * mouseState. Every SetNeedsDisplay call then swaps the button image by priority: disabled,
 * pressed, hover, stay. updateSize reloads the four button images for displaySize and lays out the
 * subviews.
 */
using System;
using System.Drawing;
using UIKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Utilities;
using System.Linq;
using System.Collections.Generic;
using System.Text;

namespace LanveNor.Ui.Control
{
	/// <summary>
	/// A UIView hosting a text field, a background view and a menu button; images, layout and menu
	/// are rebuilt whenever displaySize or isGPU changes.
	/// </summary>
	public class CtmCmbDropDown2 : UIView
	{
		/// <summary>
		/// Position of the last menu entry picked, taken from the number attached to each UICommand
		/// in SetMenu; stays 0 until a selection is made.
		/// </summary>
		public int Index = 0;
		/// <summary>
		/// Flag only stored and returned by SetInputEnterKey and GetInputEnterKey; Initialize
		/// clears it.
		/// </summary>
		private bool m_bInputEnter = false;
		/// <summary>
		/// 1 while the pointer is over the control, 0 otherwise; written by Hovering,
		/// PointerDelegate and ResetButton.
		/// </summary>
		protected int hoverState = 0;
		/// <summary>
		/// 1 while a touch is down, 0 otherwise; getBtnImage ranks it above hover.
		/// </summary>
		protected int mouseState = 0;

		private UIImageView m_imgviewDropBtn = null;
		private UIImageView m_imgviewDropList = null;

		private UIImage _stayImage;
		public UIImage stayImage {

			get {

				return _stayImage;
			}
			set {
				// The replaced image is disposed, so assigning null here releases it; Dispose and
				// updateSize rely on this.
				if( _stayImage!=null ) _stayImage.Dispose();
				_stayImage = (UIImage)value;
			}
		}

		private UIImage _rolloverImage;
		public UIImage rolloverImage {

			get {

				return _rolloverImage;
			}
			set {
				if( _rolloverImage!=null ) _rolloverImage.Dispose();
				_rolloverImage = value;
			}
		}

		private UIImage _downImage;
		public UIImage downImage {

			get {

				return _downImage;
			}
			set {
				if( _downImage!=null ) _downImage.Dispose();
				_downImage = value;
			}
		}

		private UIImage _disableImage;
		public UIImage disableImage {
			get {

				return _disableImage;
			}
			set {
				if( _disableImage!=null ) _disableImage.Dispose();
				_disableImage = value;
			}
		}

		/// <summary>
		/// SelectionChanged event
		/// </summary>
		public event EventHandler SelectionChanged;

		/// <summary>
		/// CmbSelectMenuItem event
		/// </summary>
		public event EventHandler CmbSelectMenuItem;

		/// <summary>
		/// When set, marks that the selection-changed event should be suppressed; this class only
		/// initializes it to false.
		/// </summary>
		public bool  isNotUseSelectionChengedEvent { get; set; }

		/// <summary>
		/// This is a TextField.
		/// </summary>
		private UITextField textField = new UITextField() ;

		/// <summary>
		/// This is a Btn.
		/// </summary>
		private UIButton button = new UIButton() ;

		/// <summary>
		/// 背景イメージビュー.
		/// </summary>
		private UIImageView backView = new UIImageView();

		/// <summary>
		/// 表示サイズ.
		/// </summary>
		private ECharIconSize m_displaySize;

		public ECharIconSize displaySize {
			get {
				return m_displaySize;
			}
			// Setting the size reloads the four button images and redoes the layout at once.
			set {
				m_displaySize = value;
				updateSize();
			}
		}

		/// <summary>
		/// This is a constractor for Styleguide.
		/// </summary>
		public CtmCmbDropDown2()
		{
			// All setup runs here, because the parameterless constructor is the only one shown.
			Initialize();
		}

		const int btnOffsetY =0;
		const int textOffsetX =4;

		bool bInitial = false;

		/// <summary>
		/// Initialize.
		/// </summary>
		private void Initialize()
		{
			// This Text Field for chckBox Text.
			textField.UserInteractionEnabled = false;

			// The field is made non-interactive above, so the user can change its text only
			// through the menu or code.
			textField.BackgroundColor = UIColor.FromRGBA(225, 255, 255, 1);
			textField.TextColor = UIColor.Black;
			// UIFont.FromName returns null when the font is missing, so the default font is kept
			// in that case.
			UIFont font = UIFont.FromName( "Verdana", 10 );
			if( font!=null ) textField.Font = font;

			// m_bEnabled is still false here, so the control starts disabled until Enabled is set.
			textField.Enabled = m_bEnabled;

			// drop down menu の初期化.
			m_displaySize = ECharIconSize.E_CHARICON_SIZE_NORMAL;
			isNotUseSelectionChengedEvent = false;
			// updateSize must run before the SetImage calls below, because it loads the images
			// they read; SetMenu then fills the button menu using the current isGPU value.
			updateSize();
			SetMenu();

			// set Buttom image
			button.SetImage( stayImage, UIControlState.Normal );
			button.SetImage( downImage, UIControlState.Highlighted );
			button.SetImage( disableImage, UIControlState.Disabled );
			button.Enabled = m_bEnabled;

			// マウスのロールオーバーの設定.
			UIPointerInteraction pointerInteraction = new UIPointerInteraction( new PointerDelegate( this ) );

			// The pointer interaction and the hover recognizer below both drive hoverState,
			// through PointerDelegate and Hovering.
			this.AddInteraction( pointerInteraction );
			UserInteractionEnabled = true;

			// put them
			this.AddSubview( backView );
			// Added in this order so the background sits behind the text, and the button is on
			// top.
			this.AddSubview( textField );
			this.AddSubview( button );

			// The selector string must match the Action attribute on Hovering, or hover events are
			// not delivered.
			UIHoverGestureRecognizer recognizer = new UIHoverGestureRecognizer( this, new ObjCRuntime.Selector( "hovering:" ) );
			AddGestureRecognizer( recognizer );

			SetInputEnterKey( false );

			// Until this is set, SetNeedsDisplay skips swapping the button image, so the calls
			// made inside updateSize during setup do not touch the button.
			bInitial = true;
		}

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
			// Lays out again once the view has its frame from the nib, since layout uses
			// Frame.Width.
			updateSize();
		}

		protected override void Dispose(bool disposing)
		{
			// Each setter disposes the held image, so nulling all four frees them before the view
			// is released.
			stayImage = null;
			rolloverImage = null;
			downImage = null;
			disableImage = null;

			base.Dispose(disposing);
		}

		/// <summary>
		/// Sets the menu.
		/// </summary>
		private void SetMenu()
		{
			// The display strings and subtitles are built in parallel; each display string becomes
			// one menu command whose index matches its list position.
			var tempMenuItems = new List<UIMenuElement>();
			var tempStringArray = new List<string>();
			var tempValueArray = new List<string>();
			// In GPU mode each entry joins the padded display name and GPU name with the vendor-id
			// field, and the unpadded display name becomes the subtitle.
			if( isGPU ) {
				for( int i = 0; i < PreferenceManager.GPUInfo.Count; i++ ) {
					string dispName = PreferenceManager.GPUInfo[i][(int)StringTextEnums.SIDM1_DISPLAY_MEMORYINFO];
					string gpuName = PreferenceManager.GPUInfo[i][(int)StringTextEnums.SIDM1_GPUINFO_NAME];
					string gpuHWInfo = PreferenceManager.GPUInfo[i][(int)StringTextEnums.SIDM1_GPUINFO_VENDERID];
					string padItem1 = PaddingInBytes( dispName, PadType.Char, 20 );
					string padItem2 = PaddingInBytes( gpuName, PadType.Char, 15 );
					string padItem3 = gpuHWInfo;

					tempStringArray.Add( padItem1 + "    " + padItem2 + "\t" + padItem3 );
					tempValueArray.Add( dispName );
				}
			}
			else {
				// The non-GPU list has eleven fixed localized entries and no subtitles; only the
				// first is padded, to 44.
				StringTxtData tempTextData = Utility.GetStringTxt4Control( StringTextEnums.SIDM1_CTRLTIPS_GPUSELECT_INTEGRATEGPU.ToString() );
				tempStringArray.Add( PaddingInBytes( tempTextData.Text, PadType.Char, 44 ) );
				tempTextData = Utility.GetStringTxt4Control( StringTextEnums.SIDM1_UI_GPU_AUTO_SELECTED.ToString() );
				tempStringArray.Add( tempTextData.Text );
				tempTextData = Utility.GetStringTxt4Control( StringTextEnums.SIDM1_UI_GPU_SIMULATION_AMD_RADEON_RX6900XT.ToString() );
				tempStringArray.Add( tempTextData.Text );
				tempTextData = Utility.GetStringTxt4Control( StringTextEnums.SIDM1_UI_GPU_SIMULATION_AMD_RADEON_RX6800XT.ToString() );
				tempStringArray.Add( tempTextData.Text );
				tempTextData = Utility.GetStringTxt4Control( StringTextEnums.SIDM1_UI_GPU_SIMULATION_AMD_RADEON_RX6800.ToString() );
				tempStringArray.Add( tempTextData.Text );
				tempTextData = Utility.GetStringTxt4Control( StringTextEnums.SIDM1_UI_GPU_SIMULATION_AMD_RADEON_RX580.ToString() );
				tempStringArray.Add( tempTextData.Text );
				tempTextData = Utility.GetStringTxt4Control( StringTextEnums.SIDM1_UI_GPU_SIMULATION_AMD_RADEON_RX6600.ToString() );
				tempStringArray.Add( tempTextData.Text );
				tempTextData = Utility.GetStringTxt4Control( StringTextEnums.SIDM1_UI_GPU_SIMULATION_AMD_RADEON_VII.ToString() );
				tempStringArray.Add( tempTextData.Text );
				tempTextData = Utility.GetStringTxt4Control( StringTextEnums.SIDM1_UI_GPU_SIMULATION_AMD_RADEON_RX5700XT.ToString() );
				tempStringArray.Add( tempTextData.Text );
				tempTextData = Utility.GetStringTxt4Control( StringTextEnums.SIDM1_UI_GPU_SIMULATION_AMD_RADEON_RX5500XT.ToString() );
				tempStringArray.Add( tempTextData.Text );
				tempTextData = Utility.GetStringTxt4Control( StringTextEnums.SIDM1_UI_GPU_SIMULATION_AMD_RADEON_RX550.ToString() );
				tempStringArray.Add( tempTextData.Text );
			}

			for(int i = 0; i < tempStringArray.Count; ++i) {
				// The loop index is attached as the command's property list; MenuSelected reads it
				// back into Index.
				var selector = UICommand.Create( tempStringArray[i], null, new ObjCRuntime.Selector( "menuSelected:" ), new NSNumber( i ) );
				if( OperatingSystem.IsMacCatalystVersionAtLeast( 15, 0, 0 ) ) {
					// Subtitles exist only for GPU entries, so non-GPU commands get none.
					if(i < tempValueArray.Count) {
						selector.Subtitle = tempValueArray[i];
					}
				}
				tempMenuItems.Add( selector );
			}
			button.Menu = UIMenu.Create( "", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, tempMenuItems.ToArray() );
			// The menu opens on a plain tap only when it has two or more entries; one GPU gives a
			// single entry and disables this.
			button.ShowsMenuAsPrimaryAction = 1 < this.button.Menu.Children.Length;
		}

		/// <summary>
		/// Sets the text field.
		/// </summary>
		/// <param name="strItem">String item</param>
		public void SetTextField(string strItem)
		{
			StringValue = strItem;
			// Tooltips are set only on Mac Catalyst 15 or later.
			if( OperatingSystem.IsMacCatalystVersionAtLeast( 15, 0, 0 ) ) {
				textField.ToolTip = strItem;
			}
		}

		/// <summary>
		/// vキー入力時有効.
		/// </summary>
		/// <param name="bState">キーダウン中.</param>
		public void SetInputEnterKey( bool bState )
		{
			m_bInputEnter = bState;
		}

		public bool GetInputEnterKey()
		{
			return m_bInputEnter;
		}

		private string PaddingInBytes(string value, PadType type,int byteCount)
		{
			Encoding encode = Encoding.UTF8;
			int unitByteCount = 0;
			int vacancyBytes;

			// A string has more UTF-8 bytes than characters only when it holds a non-ASCII
			// character, so this branch handles the multi-byte case.
			if( value.Length < encode.GetByteCount( value ) ) {
				string tempValue = string.Empty;
				for(int i=0;i<value.Length;i++) {
					string tempStr = value.Substring( i, 1 );
					// Characters taking three or more UTF-8 bytes count as two width units, all
					// others as one.
					if( encode.GetByteCount( tempStr ) > 2 ) {
						unitByteCount += 2;
					}
					else {
						unitByteCount += 1;
					}
					// With byteCount 20, characters fit while the running width stays at or below
					// 18. Ten two-unit characters: the tenth brings it to 20, so ".." is appended
					// instead and the width becomes 22.
					if( unitByteCount <= byteCount - encode.GetByteCount("..") ) {
						tempValue += tempStr;
					}
					else {
						tempValue += "..";
						unitByteCount += encode.GetByteCount("..");
						break;
					}
				}
				value = tempValue;
			}
			else {
				// ASCII path: with byteCount 20, a 25-character string is cut to 18 characters
				// plus "..", giving width 20.
				if( value.Length > byteCount ) {
					value = value.Substring( 0, byteCount - encode.GetByteCount("..") );
					value += "..";
				}
				unitByteCount = value.Length;
			}

			// One backspace character is appended per four units of slack, rounded up, with at
			// least one. "GeForce" at 20 leaves 13, and 13/4 = 3.25 rounds up to 4. A slack of 0
			// or -2 yields 0, which is raised to 1.
			vacancyBytes = byteCount - unitByteCount;
			double vacancyCount = (double)vacancyBytes / 4;
			vacancyCount = Math.Ceiling( vacancyCount );
			if( (int)vacancyCount == 0 ) {
				vacancyCount = 1;
			}
			for( int i = 0; i < (int)vacancyCount; i++ ) {
				value += "\b";
			}
			return value;
		}


		private bool m_isGPU = true;

		/// <summary>
		/// Changing the mode rebuilds the menu right away; the default true makes Initialize build
		/// the GPU list.
		/// </summary>
		public bool isGPU {
			get {
				return m_isGPU;
			}
			set {
				m_isGPU = value;
				SetMenu();
			}
		}

		[Action( "menuSelected:" )]
		public void MenuSelected( NSObject sender )
		{
			// The sender is the UICommand built in SetMenu, whose property list is the entry's
			// NSNumber index.
			var idxObject = ( sender as UICommand ).PropertyList as NSNumber;
			Index = idxObject.Int32Value;

			// Clears any pressed state before redrawing; the text field is not updated here.
			mouseState = 0;
			SetNeedsDisplay();

			// Raised with a null sender and null args when a handler is attached.
			CmbSelectMenuItem?.Invoke( null,null );
		}

		public override void TouchesBegan( NSSet touches, UIEvent evt )
		{
			// The pressed image is set and redrawn, then TouchesEnded is called at once, which
			// resets mouseState to 0 in the same call.
			mouseState = 1;
			SetNeedsDisplay();
			base.TouchesBegan( touches, evt );

			TouchesEnded( touches, evt );
		}

		public override void TouchesEnded( NSSet touches, UIEvent evt )
		{
			mouseState = 0;
			SetNeedsDisplay();
		}

		//============================================================
		// ボタン表示制御取得.
		//============================================================
		/// <summary>
		/// hover.
		/// </summary>
		public int hover {
			// Write-only; it sets hoverState without redrawing, so callers such as PointerDelegate
			// call SetNeedsDisplay themselves.
			set{
				hoverState = value;
			}
		}

		[Action( "hovering:" )]
		public void Hovering( UIHoverGestureRecognizer hover )
		{
			// Only Began and Ended change state; Changed and the other states keep the current
			// hover value.
			switch(hover.State) {
				case UIGestureRecognizerState.Began:
					hoverState = 1;
					SetNeedsDisplay();
				break;
				case UIGestureRecognizerState.Changed:
				break;
				case UIGestureRecognizerState.Ended:
					hoverState = 0;
					SetNeedsDisplay();
				break;
				default:
				break;
			}
		}

		public override void PressesEnded( NSSet<UIPress> presses, UIPressesEvent evt )
		{
			// Only the first press in the set is examined.
			UIKey key = presses.ToArray().First().Key;
			if( key?.KeyCode == UIKeyboardHidUsage.KeyboardReturn ) {
				// Return does nothing while the field is empty; other keys are ignored, and the
				// base class is not called.
				if( string.IsNullOrEmpty( StringValue )) return;
				CmbSelectMenuItem?.Invoke( null, null );
				return;
			}
		}

		public override void SetNeedsDisplay()
		{
			// The button's normal-state image is replaced on every redraw request, so state
			// changes show as soon as SetNeedsDisplay is called.
			if(bInitial) button.SetImage( getBtnImage(), UIControlState.Normal );
			base.SetNeedsDisplay();
		}

		/// <summary>
		/// ButtonをDefaultの状態に戻す。
		/// </summary>
		public void ResetButton()
		{
			// Clears hover only; mouseState is left as it is.
			hoverState = 0;
			SetNeedsDisplay();
		}

		public void UpdateSize()
		{
			updateSize();
		}

		private void updateSize()
		{
			// The old images are disposed before the set for the current displaySize is loaded; an
			// unknown size falls back to the normal images.
			stayImage = null;
			rolloverImage = null;
			downImage = null;
			disableImage = null;

			switch(displaySize) {
				case ECharIconSize.E_CHARICON_SIZE_MID:
					stayImage = UIImage.FromFile( getImageFullpath("x125_fsf_pdbtn_stay.png") );
					downImage = UIImage.FromFile( getImageFullpath("x125_fsf_pdbtn_click.png") );
					rolloverImage = UIImage.FromFile( getImageFullpath("x125_fsf_pdbtn_rollover.png") );
					disableImage = UIImage.FromFile( getImageFullpath("x125_fsf_pdbtn_nonactive_m.png") );
					break;

				case ECharIconSize.E_CHARICON_SIZE_LARGE:
					stayImage = UIImage.FromFile( getImageFullpath("x150_fsf_pdbtn_stay.png") );
					downImage = UIImage.FromFile( getImageFullpath("x150_fsf_pdbtn_click.png") );
					rolloverImage = UIImage.FromFile( getImageFullpath("x150_fsf_pdbtn_rollover.png") );
					disableImage = UIImage.FromFile( getImageFullpath("x150_fsf_pdbtn_nonactive_m.png") );
					break;

				case ECharIconSize.E_CHARICON_SIZE_NORMAL:
				default:
					stayImage = UIImage.FromFile( getImageFullpath("fsf_pdbtn_stay.png") );
					downImage = UIImage.FromFile( getImageFullpath("fsf_pdbtn_click.png") );
					rolloverImage = UIImage.FromFile( getImageFullpath("fsf_pdbtn_rollover.png") );
					disableImage = UIImage.FromFile( getImageFullpath("fsf_pdbtn_nonactive_m.png") );
					break;
			}

			// The button sits flush right at the stay image's size. With a 200-wide frame and a
			// 20×22 image: button x=180, width 20; text field x=4, width 180; background x=0,
			// width 180.
			button.Frame = new CGRect( Frame.Width - stayImage.Size.Width, btnOffsetY, stayImage.Size.Width, stayImage.Size.Height );
			textField.Frame = new CGRect( textOffsetX, btnOffsetY, Frame.Width - stayImage.Size.Width, stayImage.Size.Height );
			backView.Frame = new CGRect( 0, 0, Frame.Width - stayImage.Size.Width, stayImage.Size.Height );

			SetNeedsDisplay();
		}

		private void SetIfNotNull(UIImage target, ref UIImage ret)
		{
			if (target != null) {
				if (ret != null)
					ret.Dispose();
				ret = target;
			}
		}

		public virtual UIImage getBtnImage()
		{
			// If any of the four images is missing, all four are reloaded, along with the layout.
			if( (null==stayImage) || (null==downImage) || (null==rolloverImage) || (null==disableImage) ) {
				updateSize();
			}

			// The priority order is disabled, then pressed, then hover, then stay.
			if( Enabled==false ) {
				return disableImage;
			}
			if( mouseState==1 ) {
				return downImage;
			}

			if( hoverState==1 ) {
				return rolloverImage;
			}

			return stayImage;
		}

		private string getImageFullpath( string path )
		{
			// Resolves a file name inside the app bundle's Contents/Resources folder.
			return System.IO.Path.Combine(
				System.IO.Path.Combine(NSBundle.MainBundle.BundlePath, "Contents/Resources/" ) ,
				path );
		}

		public virtual string getBkImagePath()
		{
			string result = "";
			// The same priority as the button images applies, except that a disabled control uses
			// the stay background.
			switch(displaySize) {
				case ECharIconSize.E_CHARICON_SIZE_MID:
					if(Enabled==true) {
						if(mouseState==1) {
							result = "x125_ustrarear_click.png";
						}
						else if(hoverState==1) {
							result = "x125_ustrarear_rollover.png";
						}
						else {
							result = "x125_ustrarear_stay.png";
						}
					}
					else {
						result = "x125_ustrarear_stay.png";
					}
					break;

				case ECharIconSize.E_CHARICON_SIZE_LARGE:
					if(Enabled==true) {
						if(mouseState==1) {
							result = "x150_ustrarear_click.png";
						}
						else if(hoverState==1) {
							result = "x150_ustrarear_rollover.png";
						}
						else {
							result = "x150_ustrarear_stay.png";
						}
					}
					else {
						result = "x150_ustrarear_stay.png";
					}
					break;

				case ECharIconSize.E_CHARICON_SIZE_NORMAL:
				default:
					if(Enabled==true) {
						if(mouseState==1) {
							result = "ustrarear_click.png";
						}
						else if(hoverState==1) {
							result = "ustrarear_rollover.png";
						}
						else {
							result = "ustrarear_stay.png";
						}
					}
					else {
						result = "ustrarear_stay.png";
					}
					break;
			}
			return getImageFullpath( result );
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// UnEnabledのView.
		/// </summary>
		void setUnEnabledView()
		{
			// The overlay views are created on first use, then shown or hidden.
			if( (null==m_imgviewDropBtn) && (null==m_imgviewDropList) ) {
				addUnEnabledView();
			}
			m_imgviewDropBtn.Hidden = false;
			m_imgviewDropList.Hidden = false;
		}
		void resetUnEnabledView()
		{
			if( (null==m_imgviewDropBtn)  && (null==m_imgviewDropList) ) {
				addUnEnabledView();
			}
			m_imgviewDropBtn.Hidden = true;
			m_imgviewDropList.Hidden = true;
		}

		void addUnEnabledView()
		{
			UIImage imgtmp = null;
			UIImage imgListtmp = null;
			switch(displaySize) {
				case ECharIconSize.E_CHARICON_SIZE_MID:
					imgtmp = UIImage.FromFile( getImageFullpath("x125_fsf_pdbtn_nonactive.png") );
					imgListtmp = UIImage.FromFile( getImageFullpath("x125_ustrarear_stay.png") );
					break;

				case ECharIconSize.E_CHARICON_SIZE_LARGE:
					imgtmp = UIImage.FromFile( getImageFullpath("x150_fsf_pdbtn_nonactive.png") );
					imgListtmp = UIImage.FromFile( getImageFullpath("x150_ustrarear_stay.png") );
					break;

				case ECharIconSize.E_CHARICON_SIZE_NORMAL:
				default:
					imgtmp = UIImage.FromFile( getImageFullpath("fsf_pdbtn_nonactive.png") );
					imgListtmp = UIImage.FromFile( getImageFullpath("ustrarear_stay.png") );
					break;
			}

			// The disabled overlay is placed 4 points down: the button image at the right edge,
			// and the list image across the remaining width.
			m_imgviewDropBtn = new UIImageView(new CGRect(
				this.Frame.Width - imgtmp.Size.Width, 4,
				imgtmp.Size.Width, imgtmp.Size.Height));
			this.m_imgviewDropBtn.Image = imgtmp;
			this.m_imgviewDropBtn.SizeThatFits(imgtmp.Size);
			m_imgviewDropList = new UIImageView(new CGRect(
				0, 4,
				this.Frame.Width - imgtmp.Size.Width, imgListtmp.Size.Height));
			this.m_imgviewDropList.Image = imgListtmp;
			this.m_imgviewDropList.SizeThatFits( imgListtmp.Size );

			this.AddSubview( (UIView)m_imgviewDropList );
			this.AddSubview( (UIView)m_imgviewDropBtn );
			imgtmp.Dispose();
			imgListtmp.Dispose();
		}

		//----------------------------------------------------------------------------
		private bool m_bEnabled;

		//----------------------------------------------------------------------------
		/// <summary>
		/// Enableステータス取得.
		/// </summary>
		public bool Enabled {
			get {
				return m_bEnabled;
			}
			set {
				m_bEnabled = value;

				// The text turns white when enabled and light gray when disabled; this overrides
				// the black set in Initialize.
				textField.Enabled = value;
				textField.TextColor = value ? UIColor.White : UIColor.LightGray;

				button.Enabled = value;

				SetNeedsDisplay();
			}
		}

		protected UIImage getBtnImagePalette()
		{
			// A new image is loaded on each call, with the same state priority as getBtnImage, and
			// returned to the caller.
			UIImage image = null;
			if( Enabled == true ) {
				if( mouseState == 1 ) {
					image = UIImage.FromFile( getImageFullpath("fsf_pdbtn_pal_click.png") );
				}
				else if( hoverState == 1 ) {
					image = UIImage.FromFile( getImageFullpath("fsf_pdbtn_pal_rollover.png") );
				}
				else {
					image = UIImage.FromFile( getImageFullpath("fsf_pdbtn_pal_stay.png") );
				}
			}
			else {
				image = UIImage.FromFile( getImageFullpath("fsf_pdbtn_pal_nonactive.png") );
			}
			return image;
		}

		protected string getBkImagePathPalette()
		{
			string strImagePath = "";
			// Ignores mouseState and returns a bare file name, not a bundle path as getBkImagePath
			// does.
			if( Enabled == true ) {
				if( hoverState == 1 ) {
					strImagePath = "x125_ustrarear_rollover.png";
				}
				else {
					strImagePath = "x125_ustrarear_stay.png";
				}
			}
			else {
				strImagePath = "x125_ustrarear_stay.png";
			}

			return strImagePath;
		}

		/// <summary>
		/// font.
		/// </summary>
		public UIFont Font {
			set {
				textField.Font = value;
			}
		}

		/// <summary>
		/// The text lives only in the text field; there is no separate backing value.
		/// </summary>
		public string StringValue {
			get {
				return textField.Text;
			}
			set {
				textField.Text = value;
			}
		}

		internal class PointerDelegate : UIPointerInteractionDelegate
		{
			/// <summary>
			/// Holds the owning control so that pointer region entry and exit can set its hover
			/// state and redraw it.
			/// </summary>
			CtmCmbDropDown2 drop;
			public PointerDelegate( CtmCmbDropDown2 parent )
			{
				this.drop = parent;
			}

			public override void WillEnterRegion( UIPointerInteraction interaction, UIPointerRegion region, IUIPointerInteractionAnimating animator )
			{
				drop.hover = 1;
				drop.SetNeedsDisplay();
			}

			public override void WillExitRegion( UIPointerInteraction interaction, UIPointerRegion region, IUIPointerInteractionAnimating animator )
			{
				drop.hover = 0;
				drop.SetNeedsDisplay();
			}
		}
		/// <summary>
		/// Passed to PaddingInBytes, which does not branch on its value.
		/// </summary>
		private enum PadType {
			Char,       //半角英数文字列
			Number      //半角数字文字列
		}
	}
}
