/*
 * Drives a tool strip with three parts: a save button, a three-way filter radio group and a name
 * drop-down list, plus a selector view. AwakeFromNib replaces the placeholder views from the XIB
 * with child controllers, then wires their events. These events are re-raised as
 * FilterModeChanged, BtnClicked, LstChanged and SectionChanged, each with null arguments. The
 * bInitialized flag is cleared while the code changes the list itself, so LstChanged fires only
 * for selection changes that it did not make. The display size and type setters re-pick button
 * images and re-place the children at fixed coordinates for each size. Dispose unhooks every
 * handler before it disposes the child controllers and outlets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using AppKit;
using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;

namespace LanveNor.Ui.Control
{
	[Register ("CtmRvToolCtrlController")]
	public class CtmRvToolCtrlController : NSViewController
	{
		CtmSppaSelectorVController m_sppaSelectorController;
		public const string kKeyCustomNameBW = "Filter/X3F_NameBW";
		public const string kKeyCustomName = "Filter/X3F_Name";
		/// <summary>
		/// Static and shared by every instance, and resolved once from the string table by the
		/// first Initialize. When the lookup returns null, the key text itself is stored.
		/// </summary>
		public static String kCustomNameNoTitle;
		public static String kCustomNameOriginal;

		/// <summary>
		/// Holds the custom names without the leading Original entry that the drop-down shows, so
		/// drop-down index i corresponds to m_NameList[i-1].
		/// </summary>
		private List<String> m_NameList;

		[Outlet]
		CtmButton btn { get; set; }

		[Outlet]
		CtmDropDownlist lst { get; set; }

		[Outlet]
		NSView matrix { get; set; }

		[Outlet]
		NSView sppaSelector { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (btn != null) {
				btn.Dispose ();
				btn = null;
			}

			if (lst != null) {
				lst.Dispose ();
				lst = null;
			}

			if (matrix != null) {
				matrix.Dispose ();
				matrix = null;
			}

			if (sppaSelector != null) {
				sppaSelector.Dispose ();
				sppaSelector = null;
			}
		}

		public CtmRvToolCtrlController (IntPtr handle) : base (handle)
		{
			this.Initialize();
		}

		[Export ("initWithCoder:")]
		public CtmRvToolCtrlController (NSCoder coder) : base (coder)
		{
			this.Initialize();
		}

		// Call to load from the XIB/NIB file
		public CtmRvToolCtrlController () : base ("CtmRvToolCtrl", NSBundle.MainBundle)
		{
			this.Initialize();
		}

		//盒子
		CtmHorizon3RadioButtonController horizon3Controller;

		//データリスト用の変数
		NameListDataSource m_DataSource;

		ECharIconSize m_displaySize;

		void Initialize ()
		{
			m_NameList = new List<string>();

			if (null == kCustomNameNoTitle) 
			{
				Manager.PreferenceManager.StringTxtData strData = Utility.GetStringTxt4Control("E_STR_COMMON_SETTING_NOTITLE");
				kCustomNameNoTitle = (strData!=null)? strData.Text: "E_STR_COMMON_SETTING_NOTITLE";
			}
			if (null == kCustomNameOriginal) 
			{
				Manager.PreferenceManager.StringTxtData strData = Utility.GetStringTxt4Control("E_STR_COMMON_SETTING_ORIGINAL");
				kCustomNameOriginal = (strData!=null)? strData.Text: "E_STR_COMMON_SETTING_ORIGINAL";
			}
		}

		public bool X3fSaveButtonEnabled {
			set {
				btn.Enabled = value;
			}
		}

		public CtmRvToolCtrl View 
		{
			get { return (CtmRvToolCtrl)base.View; }
		}

		#region override
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

			// The XIB placeholder is swapped for the controller's view at the same frame. The
			// placeholder is then disposed and nulled, so this replacement runs only once.
			if (null != sppaSelector) 
			{
				CoreGraphics.CGRect frame = sppaSelector.Frame;
				
				this.m_sppaSelectorController = new CtmSppaSelectorVController();
				this.m_sppaSelectorController.View.Frame = frame;	// won't work unless you do this
				
				// next line casues the xib file to use this class (as specifed in identity inspectory)
				sppaSelector.Superview.AddSubview ( this.m_sppaSelectorController.View );
				sppaSelector.RemoveFromSuperview();
				sppaSelector.Dispose ();
				sppaSelector = null;	// Dispose() が呼ばれたことを確かめるために入れる。
			}

			if (null != matrix) 
			{
				CoreGraphics.CGRect frame = matrix.Frame;

				horizon3Controller = new CtmHorizon3RadioButtonController();
				horizon3Controller.View.Frame = frame;
				horizon3Controller.MatrixSelectionChanged += HandleRadioSelectionChanged;
				View.AddSubview(horizon3Controller.View);

				matrix.RemoveFromSuperview();
				matrix.Dispose ();
				matrix = null;
			}

			//ĥVbg
			btn.Enabled = false;
			//RCbg
			btn.Activated += HandleBtnActivated;
			
			//RfBbg
			lst.UsesDataSource = true;

			//Data Sourceɐݒ肵
			lst.SelectionChanged += HandleSelectionChanged;

			//Brirerel`AbgɈڊ
			m_sppaSelectorController.ValueChanged += HandleSelectorChanged;

			// gboNGA
			View.HandleButtonActivatedPlus += Handle3ButtonActivatedPlus;
			// The three arrow and mouse events from the view let the radio group step and take
			// focus; see Handle3ButtonActivatedPlus.
			View.HandleButtonActivatedMinus += Handle3ButtonActivatedMinus;
			View.HandleButtonMouseDown += Handle3ButtonMouseDown;
		}

		protected override void Dispose (bool disposing)
		{
			// Handlers are removed before the child controllers and the view are disposed, so no
			// event can reach a half-released object.
			if (disposing) {
			// gboNGA
			if (ViewLoaded) {
			View.HandleButtonActivatedPlus -= Handle3ButtonActivatedPlus;
			View.HandleButtonActivatedMinus -= Handle3ButtonActivatedMinus;
			View.HandleButtonMouseDown -= Handle3ButtonMouseDown;
			}

			if ( null != m_sppaSelectorController ){
				m_sppaSelectorController.ValueChanged -= HandleSelectorChanged;
				m_sppaSelectorController.View.RemoveFromSuperview();
				m_sppaSelectorController.Dispose();
				m_sppaSelectorController = null;	// Dispose() が呼ばれたことを確かめるために入れる。	
			}

			if (horizon3Controller != null)
			{
				horizon3Controller.MatrixSelectionChanged -= HandleRadioSelectionChanged;
				horizon3Controller.View.RemoveFromSuperview();
				horizon3Controller.Dispose();
				horizon3Controller = null;	// Dispose() が呼ばれたことを確かめるために入れる。
			}

			//ĥVbg
			if (btn != null) btn.Activated -= HandleBtnActivated;

			//Data Sourceɐݒ肵
			if (lst != null) lst.SelectionChanged -= HandleSelectionChanged;
			
			if (ViewLoaded) View.Dispose();

			ReleaseDesignerOutlets();
			}
			
			base.Dispose (disposing);
		}

		public CtmHorizon3RadioButtonCell.Type DisplayType 
		{
			set{
				// The type is assigned before updateButton because updateButton reads
				// horizon3Controller.displayType to choose the button images and tooltip.
				horizon3Controller.displayType = value;
				updateButton();
				// The drop-down stays visible only for the TIFF and X3IMode types; every other
				// type hides it.
				lst.Hidden = ((value != CtmHorizon3RadioButtonCell.Type.TIFF && value != CtmHorizon3RadioButtonCell.Type.X3IMode )? true: false);
			}
		}

		public ECharIconSize displaySize 
		{
			set{
				m_displaySize = value;
				updateSize(m_displaySize);
			}
		}

		public bool bInitialized {private get;set;}

		#endregion override
		#region accessor
		public EmFilterMode FilterMode 
		{
			get {
				EmFilterMode filter = EmFilterMode.E_FILTER_NOTHING;
				// Radio index 0 maps to normal, 1 to black-and-white and 2 to custom; any other
				// index reports E_FILTER_NOTHING.
				switch(horizon3Controller.Value){
				case 0:
					filter = EmFilterMode.E_FILTER_NORMAL;
					break;
				case 1:
					filter = EmFilterMode.E_FILTER_BW;
					break;
				case 2:
					filter = EmFilterMode.E_FILTER_CUSTOM;
					break;
				default:	//抜けるための条件
					break;
				}
				return filter;
			}
			set {
				// Modes other than the three listed leave the radio group and the list untouched.
				switch(value){
				default:
					break;
				case EmFilterMode.E_FILTER_NORMAL:
					horizon3Controller.Value = 0;
					lst.Enabled = false;
					break;
				case EmFilterMode.E_FILTER_BW:
					horizon3Controller.Value = 1;
					lst.Enabled = false;
					break;
				case EmFilterMode.E_FILTER_CUSTOM:
					horizon3Controller.Value = 2;
					ReviewWindowController reveiw = (NSApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();
					// The custom list stays disabled while the active review window's loupe is
					// locked.
					if (reveiw != null && reveiw.IsLoupeLocking == true){
						lst.Enabled = false;
					}else{
						lst.Enabled = true;
					}
					break;
				}
			}
		}

		public List<string> NameList{
			set{
				m_NameList = value;
				
				//リスト用の変数に名前追加
				List<string> lCWname = new List<string>(m_NameList);
				// The Original entry is prepended only in the displayed copy. With names
				// ["A","B"], the drop-down shows [Original, A, B].
				lCWname.Insert(0,kCustomNameOriginal);
				
				// Cleared around the reload so that selection changes made by the reload do not
				// raise LstChanged.
				bInitialized = false;
				//Data Source
				m_DataSource = new NameListDataSource(lCWname);
				lst.DataSource = m_DataSource;
				
				//この呼び出しによってDataSourceを再読込する
				lst.ReloadData();	//再ロードしないと、テンプレをインポートしたときにリストが更新されないので、追加しました
				bInitialized = true;
			}
		}
		public string SelectedName{
			get{
				String strRtn = "";
				// Continuing the example above, index 2 returns m_NameList[1], which is "B", and
				// index 0 returns the Original text. With no selection (-1), or an empty name, the
				// result falls back to the list's text field.
				int idx = (int)lst.SelectedIndex;
				if (idx > 0)
				{
					strRtn = m_NameList[idx-1];
				}
				else if (idx == 0)
				{
					strRtn = kCustomNameOriginal;
				}

				if (strRtn == "")
				{
					strRtn = lst.StringValue;
				}
				return strRtn;
			}
			set{
				bInitialized = false;
				// A value that is found is selected and shown. A value that is not found only sets
				// the text, after any current selection is cleared, so a name missing from the
				// list still displays.
				int idx = (int)m_DataSource.IndexOfItem(lst,value);
				if ( 0 <= idx && idx < m_DataSource.ItemCount(lst) ) {
					lst.SelectItem(idx);
					lst.StringValue = value;
				}else{
					if (lst.SelectedIndex >= 0) {
						lst.DeselectItem(lst.SelectedIndex);
					}
					lst.StringValue = value;
				}				
				bInitialized = true;
			}
		}

		public E_SPPA_SELECT_GROUP eSppaSection
		{
			get{
				return (E_SPPA_SELECT_GROUP) m_sppaSelectorController.SelectedIndex;
			}
			set{
				// The value is written only when it differs from the current index, so assigning
				// the current section leaves the selector alone.
				if ( m_sppaSelectorController.SelectedIndex != (int) value ){
					m_sppaSelectorController.SelectedIndex = (int) value;
				}
			}
		}

		//Toolが00~
		public bool MonoMode{get;set;}

		public bool Enabled {
			set{
				btn.Enabled = value;
			}
		}

		/// <summary>
		/// The save button's enabled state doubles as the modified flag, so anything that changes
		/// btn.Enabled changes this result.
		/// </summary>
		public bool IsModified
		{
			get{
				return btn.Enabled;
			}
		}

		public void UpdateCtrlsEnabled(CtmListViewItem item, bool btnEnable, ReviewWindowController.DuplicateImage duplicateImage)
		{
			// The button starts disabled and is re-enabled only by the final check below.
			btn.Enabled = false;

			// ʓIɖ聸ifCaptureĝOoĥтөghۂALoʂɃtHʎŝĥڂόȂ悤ɖhށGpbNXZU2502
			ReviewWindowController reveiw = (NSApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();
			// While the loupe is locked, every control is disabled and nothing else is evaluated.
			if (reveiw != null && reveiw.IsLoupeLocking == true){
				btn.Enabled = false;
				horizon3Controller.Enabled = false;
				m_sppaSelectorController.Enabled = false;
				lst.Enabled = false;
				return;
			}else{
				m_sppaSelectorController.Enabled = true;
			}

			// This branch only ever enables the list; in other modes it keeps whatever state it
			// already had.
			if (FilterMode == EmFilterMode.E_FILTER_CUSTOM ){
				lst.Enabled = true;
			}

			// When item is null, bUnmatch stays true and the selector is hidden.
			bool bUnmatch = true;
			if (item != null)
			{
				bUnmatch = !BusinessLogic.CanSppaSelect(item.imageFileInfoItem.imageFileInfo);

				// The radio group is disabled when the image limit check fails or the file is a
				// 16-bit TIFF.
				if (item.imageFileInfoItem.imageFileInfo.getImageLimitStatus() == false || BusinessLogic.IsTiff16bit(item.imageFileInfoItem.imageFileInfo) == true){
					//JĥTCY܂RAWł̏ꍇɁAXVvɂAXCb`FޗLɂȂ肦Ȃ̂ŁALӂĭBGpbNXZU2668
					horizon3Controller.Enabled = false;
				}else{
					horizon3Controller.Enabled = true;
				}
			}
			m_sppaSelectorController.Hidden = bUnmatch;
			// For example, btnEnable true in black-and-white mode enables the save button unless
			// the image is a duplicate; normal mode always leaves it disabled.
			if (btnEnable == true && FilterMode != EmFilterMode.E_FILTER_NORMAL){
				// [hɂṼvFW[ZBGpbNXZU2633̑Ώ
				if (duplicateImage == ReviewWindowController.DuplicateImage.Duplicate){
					btn.Enabled = false;
				}else{
					btn.Enabled = btnEnable;
				}
			}
		}

		public void DisplayNameNoTitle()
		{
			// The guard stops the deselect and text change from raising LstChanged.
			bInitialized = false;
			if (lst.SelectedIndex >= 0) 
			{
				lst.DeselectItem(lst.SelectedIndex);
			}
			lst.StringValue = kCustomNameNoTitle;
			bInitialized = true;
		}

		#endregion accessor
		#region radioboxes

		/// <summary>
		///  [hύXC x g
		/// </summary>
		internal event EventHandler FilterModeChanged;

		/// <summary>
		///  {^N C x g
		/// </summary>
		internal event EventHandler BtnClicked;

		/// <summary>
		///  fLXgbNXύX C x g
		/// </summary>
		internal event EventHandler  LstChanged;
		
		/// <summary>
		///  Brirerel^Cv̕ύX
		/// </summary>
		internal event EventHandler SectionChanged;

		/// <summary>
		///  [hύXC x gnh
		/// </summary>
		public void HandleRadioSelectionChanged (object sender, EventArgs e)
		{
			// Subscribers get null arguments and must read FilterMode themselves.
			var mode = (int)horizon3Controller.Value;
			if (FilterModeChanged != null)
			{
				FilterModeChanged(this, null);
			}
		}
		#endregion

		#region button
		/// <summary>
		///  {^NbNC x gnh
		/// </summary>
		private void HandleBtnActivated (object sender, EventArgs e)
		{
			if (BtnClicked != null)
			{
				BtnClicked(this, null);
			}
		}
		#endregion

		#region selectlist
		/// <summary>
		///  fLXgbNXύX C x g
		/// </summary>
		private void HandleSelectionChanged (object sender, EventArgs e)
		{
			if (LstChanged != null)
			{
				// Selections made by NameList, SelectedName and DisplayNameNoTitle are made while
				// this flag is false, so they are not reported.
				if (bInitialized == true)
				{
					LstChanged(this, null);
				}
			}
		}
		#endregion selectlist

		#region selector;
		/// <summary>
		/// Brirerel^C v̕ύC x gnh
		/// </summary>
		public void HandleSelectorChanged(object sender, EventArgs e)
		{
			if (SectionChanged != null)
			{
				SectionChanged (this, null);
			}
		}
		#endregion selector;

		#region updateUI
		void updateButton()
		{
			AppDelegate del = NSApplication.SharedApplication.Delegate as AppDelegate;
			// Each case passes four images: stay, rollover, click and nonActive. The image name
			// prefix depends on the size, and the image family depends on the display type. A size
			// outside the three cases leaves the button images unchanged.
			switch(this.m_displaySize){
			case ECharIconSize.E_CHARICON_SIZE_NORMAL:
				if ( horizon3Controller.displayType == CtmHorizon3RadioButtonCell.Type.TIFF ){
					del.SetupButtonImage(btn,"X3FBtn_rv_Stay.png","X3FBtn_rv_Rollover.png","X3FBtn_rv_Click.png","X3FBtn_rv_nonActive.png");
				}else if ( horizon3Controller.displayType == CtmHorizon3RadioButtonCell.Type.X3IMode ){
					del.SetupButtonImage(btn,"X3IBtn_rv_Stay.png","X3IBtn_rv_Rollover.png","X3IBtn_rv_Click.png","X3IBtn_rv_nonActive.png");
				}else{
					del.SetupButtonImage(btn,"File_Btn__rv_Stay.png","File_Btn__rv_Rollover.png","File_Btn__rv_Click.png","File_Btn__rv_nonActive.png");
				}
				break;
			case ECharIconSize.E_CHARICON_SIZE_MID:
				if ( horizon3Controller.displayType == CtmHorizon3RadioButtonCell.Type.TIFF ){
					del.SetupButtonImage(btn,"X125_X3FBtn_rv_Stay.png","X125_X3FBtn_rv_Rollover.png","X125_X3FBtn_rv_Click.png","X125_X3FBtn_rv_nonActive.png");
				}else if ( horizon3Controller.displayType == CtmHorizon3RadioButtonCell.Type.X3IMode ){
					del.SetupButtonImage(btn,"X125_X3IBtn_rv_Stay.png","X125_X3IBtn_rv_Rollover.png","X125_X3IBtn_rv_Click.png","X125_X3IBtn_rv_nonActive.png");
				}else{
					del.SetupButtonImage(btn,"X125_File_Btn_rv_Stay.png","X125_File_Btn_rv_Rollover.png","X125_File_Btn_rv_Click.png","X125_File_Btn_rv_nonActive.png");
				}
				break;
			case ECharIconSize.E_CHARICON_SIZE_LARGE:
				if ( horizon3Controller.displayType == CtmHorizon3RadioButtonCell.Type.TIFF ){
					del.SetupButtonImage(btn,"X150_X3FBtn_rv_Stay.png","X150_X3FBtn_rv_Rollover.png","X150_X3FBtn_rv_Click.png","X150_X3FBtn_rv_nonActive.png");
				}else if ( horizon3Controller.displayType == CtmHorizon3RadioButtonCell.Type.X3IMode ){
					del.SetupButtonImage(btn,"X150_X3IBtn_rv_Stay.png","X150_X3IBtn_rv_Rollover.png","X150_X3IBtn_rv_Click.png","X150_X3IBtn_rv_nonActive.png");
				}else{
					del.SetupButtonImage(btn,"X150_File_Btn_rv_Stay.png","X150_File_Btn_rv_Rollover.png","X150_File_Btn_rv_Click.png","X150_File_Btn_rv_nonActive.png");
				}
				break;
			}

			Manager.PreferenceManager.StringTxtData strData = null;
			// TIFF and X3IMode share one tooltip key. If the lookup returns null, the tooltip is
			// set to an empty string.
			if ( horizon3Controller.displayType == CtmHorizon3RadioButtonCell.Type.TIFF ){
				strData = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_EXPLANATION_X3F_SETTING");
			}else if ( horizon3Controller.displayType == CtmHorizon3RadioButtonCell.Type.X3IMode ){
				strData = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_EXPLANATION_X3F_SETTING");
			}else{
				strData = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_SAVEIMAGEAS");
			}
			btn.ToolTip = (strData!=null)? strData.Text: "";
		}

		void updateSize(ECharIconSize displaySize)
		{
			NSFont font = null;
			// The button images are re-picked first. The size is then passed to the children
			// before they are positioned, because their views may change size with it.
			updateButton();
			// SPPA RadioBox, Button
			m_sppaSelectorController.IconSize = displaySize;
			horizon3Controller.displaySize = displaySize;
			// lst
			lst.displaySize = displaySize;

			switch(displaySize){
			case ECharIconSize.E_CHARICON_SIZE_NORMAL:
				m_sppaSelectorController.View.SetFrameOrigin(new CoreGraphics.CGPoint(45,6));
				horizon3Controller.View.SetFrameOrigin(new CoreGraphics.CGPoint(86,2));
				// The list is pinned to the top of the view. For example, with a view 60 points
				// tall, the normal 24-point list sits at y 36.
				lst.Frame = new CoreGraphics.CGRect( 86, this.View.Frame.Size.Height-24, 124, 24);
				break;
			case ECharIconSize.E_CHARICON_SIZE_MID:
				m_sppaSelectorController.View.SetFrameOrigin(new CoreGraphics.CGPoint(54,6));
				horizon3Controller.View.SetFrameOrigin(new CoreGraphics.CGPoint(106,2));
				// The list font changes only for MID and LARGE. Normal size keeps whatever font
				// the list already has.
				font = NSFont.FromFontName(CtmToolStrip.kToolStripFontName,CtmToolStrip.kToolStripFontMidSize);
				if( null != font ){
					lst.Font = font;
				}
				lst.Frame = new CoreGraphics.CGRect( 106, this.View.Frame.Size.Height-22, 152, 22);
				break;
			case ECharIconSize.E_CHARICON_SIZE_LARGE:
				m_sppaSelectorController.View.SetFrameOrigin(new CoreGraphics.CGPoint(64,6));
				horizon3Controller.View.SetFrameOrigin(new CoreGraphics.CGPoint(124,2));
				font = NSFont.FromFontName(CtmToolStrip.kToolStripFontName,CtmToolStrip.kToolStripFontLargeSize);
				if( null != font ){
					lst.Font = font;
				}
				lst.Frame = new CoreGraphics.CGRect( 124, this.View.Frame.Size.Height-25, 181, 25);
				break;
			}

			btn.SetFrameOrigin(CoreGraphics.CGPoint.Empty);
		}

		public void relocate4Palette()
		{
			// Only the radio group is forced to normal size here; m_displaySize and the other
			// children keep their current size.
			horizon3Controller.displaySize = ECharIconSize.E_CHARICON_SIZE_NORMAL;
			
			btn.SetFrameOrigin(new CoreGraphics.CGPoint(2,0));
			
			m_sppaSelectorController.View.SetFrameOrigin(new CoreGraphics.CGPoint(47,1));
			horizon3Controller.View.SetFrameOrigin(new CoreGraphics.CGPoint(91,8));
			
			// In the palette layout, the list spans the whole view width instead of a fixed width.
			lst.Frame = new CoreGraphics.CGRect( 0, this.View.Frame.Size.Height-24, this.View.Frame.Size.Width, 24);
		}
		#endregion

		#region gboNGAaN
		public void Handle3ButtonActivatedPlus (object sender, EventArgs e)
		{
			// ordeAWă悤ɂ
			if ( horizon3Controller.Value >= 2 ){
				updateOwnActive();
				return;
			}
			horizon3Controller.Value += 1;
			HandleRadioSelectionChanged(this,null);
			// L[AT|[ĝ߂
			updateOwnActive();
		}

		public void Handle3ButtonActivatedMinus (object sender, EventArgs e)
		{
			if ( horizon3Controller.Value <= 0 ){
				updateOwnActive();
				return;
			}
			horizon3Controller.Value -= 1;
			HandleRadioSelectionChanged(this,null);
			updateOwnActive();
		}

		public void Handle3ButtonMouseDown (object sender, EventArgs e)
		{
			updateOwnActive();
		}

		private void updateOwnActive()
		{
			// Brings the window forward as key window and gives the radio group first-responder
			// status, so later key presses go to the radio group.
			View.Window.MakeKeyAndOrderFront(this);
			View.Window.MakeFirstResponder(horizon3Controller.View);
		}
		#endregion gboNGAaN
	}
}
