/*
 * Drives an AppKit window that shows the open X3I item's entries as list rows, lets the user tick
 * which entries are composed, previews one selected entry in a zoomable picture box, and writes
 * the tick state back into the file's TAG_HEAD_MARK_BITS header tag. AwakeFromNib wires the list,
 * toolbars and picture box, fills the list through a modal progress dialog, and applies stored
 * window preferences. After that, selection changes drive initImage, which decodes and shows one
 * entry. Most handlers take the static SyncObjectTree0 lock and set the app delegate's
 * PauseFileWatch flag, so the periodic FuncFileWatch scan returns early instead of rescanning a
 * half-updated list. Tree, clipboard and file-copy helpers share that lock and the general
 * pasteboard. _eCopyCutType carries the cut or copy intent from CopyFunc to PasteFunc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using Foundation;
using AppKit;
using ObjCRuntime;
using CoreGraphics;
using System.Threading;

using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.View;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Forms
{
	[Register ("X3IEditWindowController")]
	public class X3IEditWindowController : NSWindowController , IToolbarItemValidation , IWindowDelegate
	{
		#region -Constants

		/// <summary>
		/// Bit flags OR-ed together into m_displayExt. getSelectDirFileList turns each set bit into
		/// glob patterns, while the switches in UpdateDisplayFilter and DisplayExt2FormatFilter
		/// match only exact combinations, so a mask such as X3F|JPG matches none of their cases.
		/// </summary>
		[Flags]
		public enum DISPLAY_EXT { NONE=0x00, X3F=0x01, JPG=0x02, TIF=0x04, AVI=0x08, X3I=0x10 };
		public enum enumCopyCutType { Cut, Copy, None };
		public enum enumCopyreeListType { Tree, List, None };

		/// <summary>
		/// Zoom presets held in m_preZoom. Every value except PRE_ZOOM_FIT is a power-of-two
		/// exponent: ZoomPictBox sets magnification to 1/2^value, so -2 gives 4.0, -1 gives 2.0, 0
		/// gives 1.0 and 3 gives 0.125. PRE_ZOOM_FIT is compared against as the fit-to-view marker.
		/// </summary>
		private const int PRE_ZOOM_FIT	= 99;
		private const int PRE_ZOOM_400	= -2;
		private const int PRE_ZOOM_200	= -1;
		private const int PRE_ZOOM_125	=  3;
		private const int PRE_ZOOM_SAM	=  0;

		#endregion

		#region -Member Variables

		private FullScreenViewController	m_slideShowController;
		private NSMutableDictionary		m_slideShowOptions;
		private DISPLAY_EXT				m_displayExt;
		private DISPLAY_PROP			m_displayProp;
		private SortColumn				m_displayOrder;
		private SortOrder				m_orderReverse;
		private string					m_strPrefixFilter;
		/// <summary>
		/// The X3I list item this window edits. AwakeFromNib, UpdateDisplayItems and the
		/// compose-flag code all dereference it, so it must be supplied through the item
		/// constructor before the window loads.
		/// </summary>
		private CtmListViewItem			m_item		= null;		// 選択されている CtmListViewItem
		/// <summary>
		/// Last zoom choice, re-applied after each selection change and thumbnail rebuild so a
		/// newly selected entry opens at the same scale and scroll point.
		/// </summary>
		private int						m_preZoom	= PRE_ZOOM_FIT;
		/// <summary>
		/// When true, HandleDispRectChanged skips recording the scroll origin; only the public
		/// isIgnoreRectChangeEvent property writes it.
		/// </summary>
		private bool					m_isIgnoreRectChangeEvent;

		private CtmPictureBoxXwController				pictureBoxXwController;

		/// <summary>
		/// Layout of the list and picture splitter. Any value other than E_DISP_THUMB means the
		/// picture pane is visible, which gates initImage, UpdateReviewWindowRotate and the divider
		/// recalculations.
		/// </summary>
		private E_DISP_THUMB_STATUS				m_eDispStatus		= E_DISP_THUMB_STATUS.E_DISP_THUMB;

		// Divider位置を0か適切な値まで変更するのに、Timerを使用する。
		private NSTimer m_delayStartTimer;

		/// <summary>
		/// Window delegate created in Initialize and attached in AwakeFromNib; this field keeps the
		/// managed delegate referenced for as long as the controller lives.
		/// </summary>
		private X3IEditWindowDelegate m_delegate;

		#region - Adjust Brightness (輝度調整)
		private bool m_isAdjustBrightness	= false;
		#endregion
		#region - Image screening (Loupe Lock)
		/// <summary>
		/// Backing flag for LoupeLockActive. HandlePictDragged reads the field directly to ignore
		/// drags while the lock is on.
		/// </summary>
		private bool m_bLoupeLockActive		= false; // for Quick Check Window
		#endregion
		#region -=== file watcher ===-
		/// <summary>
		/// Together with _fileWatchPreAllFileCount, this is the snapshot written by saveExecInfo.
		/// FuncFileWatch compares a filtered folder's current total file count against it only when
		/// the same folder is scanned again; -1 means no snapshot yet.
		/// </summary>
		private string _fileWatchPreDirName;
		private int _fileWatchPreAllFileCount = -1;
		/// <summary>
		/// Tree item that was the parent of a folder cut by CopyFunc. PasteFunc reloads it after
		/// the move; a copy, or a paste of files, leaves it null.
		/// </summary>
		private NSObject _cutSrcParentObject = null;
		#endregion

		/// <summary>
		/// Pending clipboard intent. CopyFunc sets it, PasteFunc and CtmIsPasteState default it to
		/// Copy when the pasteboard was filled elsewhere, and it stays Cut after a cut paste.
		/// </summary>
		private enumCopyCutType _eCopyCutType = enumCopyCutType.None;

		#endregion

		// NSPasteboard
		public readonly string[] availableTypes = new string[] { NSPasteboard.NSFilenamesType } ;

		// Context menu of ListView
		private string _sListViewMenuTitle = "ListViewComtextMenu";
		/// <summary>
		/// Entries for the list's context menu, in the order HandleGetContextMenuListView adds
		/// them. Each names a selector that AppKit routes through ValidateMenuItem before enabling
		/// it. Both separator fields hold the same static SeparateMenuMemberItem instance.
		/// </summary>
		private MenuMemberItem mThumbContextDisp				= new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_CONTEXT_DISP_ZOOM						, "OpenDocumentFromXE:"				, 65535, null);
		private MenuMemberItem mThumbContextSaveImage			= new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_CONTEXT_SAVE_IMAGE					, "saveDocumentXE:"					, 65535, null);
		private MenuMemberItem mThumbContextSaveComposeFlag		= new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_CONTEXT_SAVE_COMPOSEFLAG			, "saveComposeFlag:"				, 65535, null);
		private MenuMemberItem mThumbContextInfo				= new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_CONTEXT_DISP_INFO	            , "showInfoPanelXE:"				, -1, null);
		private MenuMemberItem toolStripSeparatorConText1		= SeparateMenuMemberItem;
		private MenuMemberItem mThumbContextCheckAllFrame		= new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_CONTEXT_CHECK_ALLFRAME			, "checkAllFrames:"					, 65535, null);
		private MenuMemberItem toolStripSeparatorConText2		= SeparateMenuMemberItem;
		private MenuMemberItem mThumbContextRotateCw			= new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_CONTEXT_ROTATE_RIGHT			, "rotateRXE:"						, -1, null);
		private MenuMemberItem mThumbContextRotateCcw			= new MenuMemberItem(false, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_CONTEXT_ROTATE_LEFT			, "rotateLXE:"						, -1, null);
		private MenuMemberItem mThumbContextCopy				= new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_CONTEXT_COPY					, "copyAsX3F:"						, -1, null);

		#region -Outlets

		/// <summary>
		/// Outlets are filled from the X3IEditWindow nib. ReleaseDesignerOutlets disposes most of
		/// them on teardown.
		/// </summary>
		[Outlet]
		private CtmListView ctmListView { get; set; }

		[Outlet]
		private CtmToolStrip frmToolStripBottom { get; set; }

		[Outlet]
		private CtmToolStrip frmToolStripTop { get; set; }

		[Outlet]
		private CtmTreeView frmTreeView { get; set; }

		[Outlet]
		private NSTextField lblThumbBottom { get; set; }

		[Outlet]
		private NSTextField lblThumbBottomDisp { get; set; }

		[Outlet]
		private NSTextField lblThumbUpper { get; set; }

		[Outlet]
		private NSTextField lblTreeBottom { get; set; }

		[Outlet]
		private CtmCmbDropDown cmbTreeUpper { get; set; }

		[Outlet]
		private NSScrollView scrollViewList { get; set; }

		[Outlet]
		private NSScrollView scrollViewTree { get; set; }

		[Outlet]
		private CtmSplitterMainWindow splitter { get; set; }

		[Outlet]
		private CtmSplitterDispThumb splChangeDisp { get; set; }

		/// <summary>
		/// Placeholder view from the nib. AwakeFromNib installs the controller-owned picture view
		/// in its place as the scroll view's document view.
		/// </summary>
		[Outlet]
		private NSView pictureBoxXw { get; set; }

		/// <summary>
		/// Overlay text that initImage shows in place of an image when zero or several rows are
		/// selected, or when the item cannot be previewed.
		/// </summary>
		[Outlet]
		private NSTextField lblPictBoxErrMsg { get; set; }

		#endregion

		#region -Actions

		/// <summary>
		/// Maps the menu item's Tag onto four points of the bottom slider's range: 1 is the
		/// minimum, 2 a quarter of the way, 3 halfway and 4 the maximum; any other tag keeps the
		/// minimum. With an example range of 50 to 250, tag 2 gives 100 and tag 3 gives 150. The
		/// slider is moved before the size is applied, so the slider and the list's thumbnail size
		/// agree.
		/// </summary>
		[Action ("thumbnailSizeXE:")]
		private void thumbnailSizeXE (NSObject sender)
		{
			NSMenuItem menuItem = sender as NSMenuItem;
			CtmSlider slider = frmToolStripBottom.Slider ();
			float value = (float)slider.MinValue;
			switch ((long)menuItem.Tag) {
			case 1:
				value = (float)slider.MinValue;
				break;
			case 2:
				value = (float)(slider.MinValue + (slider.MaxValue - slider.MinValue) / 4d);
				break;
			case 3:
				value = (float)(slider.MinValue + (slider.MaxValue - slider.MinValue) / 2d);
				break;
			case 4:
				value = (float)slider.MaxValue;
				break;
			}
			slider.FloatValue = value;
			UpdateThumbnailSize (value);
		}

		/// <summary>
		/// Only turns the list button on; if it is already on, nothing happens, so this action
		/// never leaves list mode. HandleToggleRenderer is called directly because setting State in
		/// code does not send the button's action.
		/// </summary>
		[Action ("displayModeXE:")]
		private void displayModeXE (NSObject sender)
		{
			NSButton button = frmToolStripBottom.Button (CtmToolStrip.ECommands.BUTTONID_LIST);
			if (button.State == NSCellStateValue.Off) {
				button.State = NSCellStateValue.On;
				HandleToggleRenderer (button, null);
			}
		}

		/// <summary>
		/// The menu action wrappers here forward to the public methods of the same name, which the
		/// toolbar handler also calls.
		/// </summary>
		[Action ("copyAsX3F:")]
		private void copyAsX3F (NSObject sender)
		{
			copyAsX3F ();
		}

		[Action ("saveComposeFlag:")]
		private void saveComposeFlag (NSObject sender)
		{
			saveComposeFlag ();
		}

		[Action ("adjustBrightness:")]
		private void adjustBrightness (NSObject sender)
		{
			adjustBrightness ();
		}

		/// <summary>
		/// Disposes the outlet wrappers and nulls the properties, so later access sees null rather
		/// than a disposed object. Dispose calls it after releasing the window.
		/// </summary>
		private void ReleaseDesignerOutlets ()
		{
			if (ctmListView != null) {
				ctmListView.Dispose ();
				ctmListView = null;
			}
			if (frmToolStripBottom != null) {
				frmToolStripBottom.Dispose ();
				frmToolStripBottom = null;
			}
			if (frmToolStripTop != null) {
				frmToolStripTop.Dispose ();
				frmToolStripTop = null;
			}
			if (frmTreeView != null) {
				frmTreeView.Dispose ();
				frmTreeView = null;
			}
			if (lblThumbBottom != null) {
				lblThumbBottom.Dispose ();
				lblThumbBottom = null;
			}
			if (lblThumbBottomDisp != null) {
				lblThumbBottomDisp.Dispose ();
				lblThumbBottomDisp = null;
			}
			if (lblThumbUpper != null) {
				lblThumbUpper.Dispose ();
				lblThumbUpper = null;
			}
			if (lblTreeBottom != null) {
				lblTreeBottom.Dispose ();
				lblTreeBottom = null;
			}
			if (cmbTreeUpper != null) {
				cmbTreeUpper.Dispose ();
				cmbTreeUpper = null;
			}
			if (scrollViewTree != null) {
				scrollViewTree.Dispose ();
				scrollViewTree = null;
			}
			if (splitter != null) {
				splitter.Dispose ();
				splitter = null;
			}
			if (scrollViewList != null) {
				scrollViewList.Dispose ();
				scrollViewList = null;
			}
		}

		#endregion

		#region -Constructors
		/// <summary>
		/// Used when the runtime creates the managed wrapper for an existing native controller.
		/// </summary>
		public X3IEditWindowController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		
		/// <summary>
		/// Main entry point: loads the nib by name, then stores the item; Initialize does not touch
		/// m_item. AwakeFromNib reads Item, so the window must not be loaded before this
		/// assignment. NSWindowController loads its nib lazily on first Window access.
		/// </summary>
		public X3IEditWindowController (CtmListViewItem item) : base ("X3IEditWindow")
		{
			Initialize ();
			m_item		= item;
		}
		
		[Export ("initWithCoder:")]
		public X3IEditWindowController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		
		public X3IEditWindowController () : base ("X3IEditWindow")
		{
			Initialize ();
		}

		// Shared initialization code
		void Initialize ()
		{
			// Resets the view state shared by every constructor: all five formats shown, no
			// property filter, name order ascending, thumbnail-only layout and fit zoom. The
			// delegate is created here but attached to the window only in AwakeFromNib.
			m_slideShowController	= null;
			m_slideShowOptions		= null;
			
			m_displayExt			= DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.AVI | DISPLAY_EXT.X3I;
			m_displayProp			= DISPLAY_PROP.ALL;
			m_displayOrder			= SortColumn.Name;
			m_orderReverse			= SortOrder.Ascending;
			m_strPrefixFilter		= "";
			
			m_eDispStatus			= E_DISP_THUMB_STATUS.E_DISP_THUMB;
			m_preZoom				= PRE_ZOOM_FIT;

			m_delegate = new X3IEditWindowDelegate(this);

			m_isAdjustBrightness = false;
			
			m_isIgnoreRectChangeEvent	= false;
			
		}
		#endregion

		/// <summary>
		/// Hides the base property with a typed one; the cast throws if the nib's window is not an
		/// X3IEditWindow.
		/// </summary>
		public new X3IEditWindow Window
		{
			get { return (X3IEditWindow)base.Window; }
		}

		/// <summary>
		/// Order matters here. The picture box controller must exist before openPreference, which
		/// calls HandleToggleDispThumb and uses pictureBoxXwController. The list is filled by
		/// UpdateDisplayItems before SelectionChanged is hooked, so selection events raised during
		/// the fill are not handled. Preferences and toolbar handlers are set up before the window
		/// is shown at the end.
		/// </summary>
		public override void AwakeFromNib()
		{
			base.AwakeFromNib ();

			Window.Delegate = m_delegate;

			// Title is the main file's name without its folder; Item must be non-null by this
			// point.
			Window.Title = Path.GetFileName(Item.imageFileInfoItem.imageFileInfo.FileName);
			
			//----------------------------------------------------------
			//ViewXw
			//----------------------------------------------------------
			if (pictureBoxXw != null)
			{
				// The controller's view takes the placeholder's frame with the width forced to
				// 100, then becomes the scroll view's document view. InitScrollView runs only
				// after that installation.
				CGRect frame = pictureBoxXw.Frame;
				frame.Width = 100;
				pictureBoxXwController = new CtmPictureBoxXwController ();
				pictureBoxXwController.View.Frame = frame;
				
				// HandleDispRectChanged records the visible origin on each update.
				// HandleListViewSelectionChanged detaches and re-attaches this same handler around
				// an image reload.
				pictureBoxXwController.DispRectUpdated += HandleDispRectChanged;
				
				// Each channel is 44/255, used for the picture clip view's background.
				nfloat r = 44.0f/255.0f;
				nfloat g = 44.0f/255.0f;
				nfloat b = 44.0f/255.0f;
				NSColor filterColor = NSColor.FromDeviceRgba(r, g, b, 1.0f);
				
				NSClipView cview = pictureBoxXw.Superview as NSClipView;
				if (cview != null) {
					cview.BackgroundColor = filterColor;
				}
				
				pictureBoxXw.Superview.AddSubview(pictureBoxXwController.View);
				pictureBoxXw.EnclosingScrollView.DocumentView = pictureBoxXwController.View;
				pictureBoxXwController.InitScrollView();
				
				pictureBoxXwController.MagnificationChanged += HandleMagnificationChangedXw;
				pictureBoxXwController.View.PictDoubleClick += HandlePictureBoxDoubleClicked;
				pictureBoxXwController.View.PictDragged     += HandlePictDragged;
				
				pictureBoxXwController.RulersVisible = false;
				
				pictureBoxXwController.AddObservers();
			}
			//----------------------------------------------------------
			//ListView
			//----------------------------------------------------------
			splitter.EndLiveResize += HandleViewDidEndLiveResize;
			
			// Fills the list once, before the selection handler below is attached.
			UpdateDisplayItems();
			
			ctmListView.SelectionChanged += HandleListViewSelectionChanged;
			
			ctmListView.HandleDragFileCopy = HandleDragFileCopy;
			ctmListView.OnResizeListView += HandleListViewOnResize;
            #region -=== QC-Unix-4.02 ===-
            // Row checkboxes are clickable here, and each click copies the tick states into the
            // item's x3fDataList.
            ctmListView.AllowCheckBoxClick = true;
			ctmListView.ItemCheckBoxClick += HandleCheckBoxClicked;
            #endregion -=== QC-Unix-4.02 ===-
			
			// Background Colors
			SetupBackgrouondColors();
			// Preference
			openPreference();
			// Toolbar
			InitializeToolbarItems();
			
			UpdateDisplayFilter();
			
			// Blank until a single row is selected, when UpdateMainItemInfo writes the info
			// string.
			lblThumbUpper.StringValue = "";
			Window.MakeFirstResponder(ctmListView);
			ctmListView.HandleContextMenu = HandleGetContextMenuListView;
		    ctmListView.WindowMode = 2;
            #region -=== QC-Unix-4.02 ===-
		    // The list scrolls sideways only, matching the single horizontal row that
		    // setSplitterPositionOfQuickCheck requests in horizontal layout.
		    ctmListView.EnclosingScrollView.HasHorizontalScroller = true;
			ctmListView.EnclosingScrollView.HasVerticalScroller = false;
            #endregion -=== QC-Unix-4.02 ===-

			Window.MakeKeyAndOrderFront(this);
		}

		#region -Context menu / Copy / Paste of ListView

		/// <summary>
		/// Builds a new menu on every request from the fixed item fields in display order. It then
		/// hands the menu to the app delegate's updateMenuTitle2 before returning it.
		/// </summary>
		public NSMenu HandleGetContextMenuListView ()
		{
			NSMenu menu = null;
			List<MenuMemberItem> items = new List<MenuMemberItem>();
			items.Add(mThumbContextDisp);
			items.Add(mThumbContextSaveImage);
			items.Add(mThumbContextSaveComposeFlag);
			items.Add(mThumbContextInfo);
			items.Add(toolStripSeparatorConText1);
			items.Add(mThumbContextCheckAllFrame);
			items.Add(toolStripSeparatorConText2);
			items.Add(mThumbContextRotateCw);
			items.Add(mThumbContextRotateCcw);
			items.Add(mThumbContextCopy);
			menu = MenuMemberItem.GetNSMenu(_sListViewMenuTitle, items);
			items.Clear();
			items = null;
			(NSApplication.SharedApplication.Delegate as AppDelegate).updateMenuTitle2(menu, null);
			return menu;
		}

		/// <summary>
		/// Collects the selected rows' file paths in selection order and puts them on the
		/// pasteboard as a cut; nothing happens with no selection. ActionCopyListView below differs
		/// only in passing true for copy.
		/// </summary>
		public void ActionCutListView ()
		{
			if (ctmListView.SelectedItems.Count == 0) {
				return;
			}
			string[] fileNames = new string[ctmListView.SelectedItems.Count];
			int index = 0;
			foreach (CtmListViewItem item in ctmListView.SelectedItems) {
				fileNames[index] = item.FileName;
				index++;
			}
			CopyFunc(fileNames, false, false);
		}

		public void ActionCopyListView ()
		{
			if (ctmListView.SelectedItems.Count == 0) {
				return;
			}
			string[] fileNames = new string[ctmListView.SelectedItems.Count];
			int index = 0;
			foreach (CtmListViewItem item in ctmListView.SelectedItems) {
				fileNames[index] = item.FileName;
				index++;
			}
			CopyFunc(fileNames, true, false);
		}

		/// <summary>
		/// Pauses the file watcher for the paste so FuncFileWatch returns early instead of
		/// rescanning a folder while files are being copied. PasteFunc sets and clears the same
		/// flag, so it is already false when control returns here.
		/// </summary>
		public void ActionPasteListView ()
		{
			AppDelegate pApp = NSApplication.SharedApplication.Delegate as AppDelegate;
			pApp.PauseFileWatch = true;
			lock (SyncObjectTree0) {
				PasteFunc();
			}
			pApp.PauseFileWatch = false;
		}

		/// <summary>
		/// Same pause pattern around deleteFolderFunc. Its trash move completes in a callback,
		/// which can run after the flag here has been cleared.
		/// </summary>
		public void ActionDeleteFolderTreeView ()
		{
			AppDelegate pApp = NSApplication.SharedApplication.Delegate as AppDelegate;
			pApp.PauseFileWatch = true;
			lock (SyncObjectTree0) {
				deleteFolderFunc();
			}
			pApp.PauseFileWatch = false;
		}

		#endregion

		private void HandleItemCheckBoxClickEventHandler (object sender, ItemEventArgs e)
		{
		}

		private void HandlePictClickEventHandler (object sender, PictClickEventArgs e)
		{
			ActionFitIn();
		}

		/// <summary>
		/// After a live resize, caps the outer splitter at two thirds of the window width; a
		/// 900-point window gives 600.
		/// </summary>
		void HandleViewDidEndLiveResize (object sender, EventArgs e)
		{
			splitter.m_fMaxPoint = (Window.Frame.Width / 3) * 2;
		}

		/// <summary>
		/// Unhooks the events wired in AwakeFromNib and InitializeToolbarItems before disposing
		/// anything. The picture controller is disposed first, then the window, then the outlets it
		/// contains.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			frmToolStripTop.ItemClicked -= HandleToolbarItemClicked;
			frmToolStripBottom.ItemClicked -= HandleToolbarItemClicked;
			ctmListView.HandleDragFileCopy = null;
			ctmListView.ItemDoubleClick -= HandleListViewDoubleClicked;
			ctmListView.SelectionChanged -= HandleListViewSelectionChanged;
			ctmListView.OnResizeListView -= HandleListViewOnResize;

			if (pictureBoxXwController != null) {
				pictureBoxXwController.MagnificationChanged -= HandleMagnificationChangedXw;
				pictureBoxXwController.View.PictDoubleClick -= HandlePictureBoxDoubleClicked;
				pictureBoxXwController.View.PictDragged     -= HandlePictDragged;
				pictureBoxXwController.Dispose ();
				pictureBoxXwController      = null;
			}
			// release the NSWindow
			this.Window.Dispose();

			// Release any references to any of the objects loaded from the nib file
			ReleaseDesignerOutlets();
			
			base.Dispose(disposing);
		}
		
		#region -Setup
		
		/// <summary>
		/// One colour (62, 60, 59 over 255) is used for both the info label and the list's clip
		/// view background.
		/// </summary>
		private void SetupBackgrouondColors ()
		{

			nfloat r = 62.0f/255.0f;
			nfloat g = 60.0f/255.0f;
			nfloat b = 59.0f/255.0f;
			NSColor filterColor = NSColor.FromDeviceRgba(r, g, b, 1.0f);
			lblThumbUpper.BackgroundColor = filterColor;

			NSClipView cview = ctmListView.Superview as NSClipView;
			if (cview != null) {
				cview.BackgroundColor = filterColor;
			}
		}
		
		/// <summary>
		/// Applies localized text, colour and font to the header label and sizes it for the
		/// icon-size preference. texts ends with a null sentinel that stops each loop, so only
		/// lblThumbUpper is visited. With medium or large icons, the label is set to 24 or 28
		/// points high at the top of its superview. The normal branch looks for cmbTreeUpper, which
		/// is not in the array, so that size leaves the nib frame unchanged.
		/// </summary>
		private void SetupInnerSplitContents(ECharIconSize displaySize)
		{
			StringTxtData strData = null;
		    NSTextField[] texts = { this.lblThumbUpper, null };
			for (int i = 0; texts[i] != null; i++)
			{
				// The label's current text is passed as the lookup key. When it resolves, the
				// text, colour and font are replaced from the result.
				strData = Utility.GetStringTxt4Control(texts[i].StringValue);
				if (strData != null)
				{
					texts[i].StringValue = strData.Text;
					texts[i].TextColor = strData.StringColor;
					texts[i].Font          = strData.StringFont;
				}
			}
			
			strData = Utility.GetStringTxt4Control(StringTextEnums.E_STR_THUMB_DIR_CONT_MULTI.ToString());

			float height = 0;
			switch (CommonPreference.eCharIconSize)
			{
			case ECharIconSize.E_CHARICON_SIZE_MID:
				height = 24.0f;
				NSFont font1 = NSFont.FromFontName(CtmToolStrip.kToolStripFontName, CtmToolStrip.kToolStripFontMidSize);
				for (int i = 0; texts[i] != null; i++)
				{
					CGRect frame = texts[i].Frame;
					if (i < 2)
					{
						// Y = superview height - label height puts the label against the top edge
						// when the superview is not flipped. For example, a 500-point superview
						// with the large size gives Y = 472.
						frame.Y = texts[i].Superview.Bounds.Height - height;
					}
					else
					{
						frame.Y = 0;
					}
					frame.Height = height;
					if (texts[i] == this.lblThumbBottom)
					{
						frame.Y += 1;
						frame.Height -= 2;
					}
					texts[i].Frame = frame;
					if (font1 != null)
					{
						texts[i].Font = font1;
					}
				}
				break;
			case ECharIconSize.E_CHARICON_SIZE_LARGE:
				height = 28.0f;
				NSFont font2 = NSFont.FromFontName(CtmToolStrip.kToolStripFontName, CtmToolStrip.kToolStripFontLargeSize);
				for (int i = 0; texts[i] != null; i++)
				{
					CGRect frame = texts[i].Frame;
					if (i < 2)
					{
						frame.Y = texts[i].Superview.Bounds.Height - height;
					}
					else
					{
						frame.Y = 0;
					}
					frame.Height = height;
					if (texts[i] == this.lblThumbBottom)
					{
						frame.Y += 1;
						frame.Height -= 2;
					}
					texts[i].Frame = frame;
					if (font2 != null)
					{
						texts[i].Font = font2;
					}
				}
				break;
			case ECharIconSize.E_CHARICON_SIZE_NORMAL:
				height = 20.0f;
				for (int i = 0; texts[i] != null; i++)
				{
					if ((object)texts[i] == (object)this.cmbTreeUpper)
					{
						CGRect frame = texts[i].Frame;
						frame.Y = texts[i].Superview.Bounds.Height - (height + 1.0f);
						frame.Height = height;
						texts[i].Frame = frame;
						break;
					}
				}
				break;
			}
			
			MainWindowPreference.readXmlArrayFolderDir();
		}	
		#endregion

		/// <summary>
		/// Both toolbars share one click handler, which dispatches on the sender's Tag.
		/// </summary>
		private void InitializeToolbarItems()
		{
			frmToolStripTop.ItemClicked += HandleToolbarItemClicked;
			frmToolStripBottom.ItemClicked += HandleToolbarItemClicked;
		}
		
		#region - Image screening (Loupe Lock)
		/// <summary>
		/// While the lock is on, the tree, the bottom toolbar and the top toolbar are disabled and
		/// resizing is removed. Turning it off re-enables the tree and bottom bar and lets
		/// UpdateEnabled recompute each top button. The getter is private; ValidateMenuItem,
		/// ValidateToolbarItem and the list handlers read it to refuse work while locked.
		/// </summary>
		public bool LoupeLockActive
		{
			private get { return m_bLoupeLockActive; }
			set {
				m_bLoupeLockActive = value;
				
				this.frmTreeView.Enabled = ! value;
				this.pictureBoxXwController.LoupeLockMode = value;
				
				this.frmToolStripBottom.Enabled = ! value;
				if (value == true) {
					this.frmToolStripTop.Enabled = ! value;
				} else {
					this.frmToolStripTop.UpdateEnabled(this);
				}

				// XOR flips the Resizable bit, so starting from a resizable window it turns
				// resizing off; the else branch sets the bit again with OR.
				if (value == true) {
					// 画像確認中はリサイズ出来ないウインドウにする
					this.Window.StyleMask ^= NSWindowStyle.Resizable;
				} else {
					this.Window.StyleMask |= NSWindowStyle.Resizable;
				}
			}
		}
		#endregion
		
		#region -Validation
		
		//--------------------------------------------------
		// Validate Toolbar Item
		//--------------------------------------------------
		public bool ValidateToolbarItem( CtmToolStrip.ECommands identifier)
		{
			
			// Looks the command up in the app delegate's enable table, and commands with no entry
			// stay enabled. An entry's own check delegate decides when present. Without one,
			// REVIEW depends on the open review window count, and X3I is enabled only when the
			// item is unlocked and some tick differs from its saved state.
			bool ret = true;
			AppDelegate pApp = NSApplication.SharedApplication.Delegate as AppDelegate;
			MenuEnableItemXE itemXE = pApp.MenuEnableTable.GetMenuEnableXEButton (identifier);
			if (itemXE != null) {
				if (itemXE.DelegateXEMenuCheck != null) {
					ret = itemXE.DelegateXEMenuCheck (this.ctmListView, this.LoupeLockActive);
				} else if (identifier == CtmToolStrip.ECommands.BUTTONID_REVIEW) {
					ret = FuncMenuEnable.IsX3IFileOpenNew_SEPARATE (this.ctmListView, this.LoupeLockActive, pApp.ReviewWindowCount);
				} else if (identifier == CtmToolStrip.ECommands.BUTTONID_X3I) {
					ret = ! m_item.Lock && isChangeCheckState ();
				}
			}
			return ret;
		}
		//--------------------------------------------------
		// Update MenuItem
		//--------------------------------------------------
		
		public void OnUpdateMenuItem(ref NSMenuItem anItem)
		{
			// Sets radio-style check marks: each item's Tag is cast to the enum its selector
			// concerns and compared with the current filter or order. displayExtension needs an
			// exact match, so with the default all-formats mask only an item tagged with that full
			// mask is checked. toggleSortOrder is checked when the order is descending.
			if (anItem.Action == new Selector("displayExtension:")) {
				DISPLAY_EXT ext = (DISPLAY_EXT)(int)anItem.Tag;
				anItem.State = m_displayExt == ext ? NSCellStateValue.On : NSCellStateValue.Off;
				return;
			}

			if (anItem.Action == new Selector("displayProperties:")) {
				DISPLAY_PROP prop = (DISPLAY_PROP)(int)anItem.Tag;
				anItem.State = m_displayProp == prop ? NSCellStateValue.On : NSCellStateValue.Off;
				return;
			}

			if (anItem.Action == new Selector("displayOrderBy:")) {
				SortColumn column = (SortColumn)(int)anItem.Tag;
				anItem.State = m_displayOrder == column ? NSCellStateValue.On : NSCellStateValue.Off;
				return;
			}

			if (anItem.Action == new Selector("toggleSortOrder:")) {
				anItem.State = m_orderReverse == SortOrder.Descending ? NSCellStateValue.On : NSCellStateValue.Off;
				return;
			}
			
		}

		#endregion

		/// <summary>
		/// Applies a slider value as a square thumbnail size, truncated to whole points (120.7
		/// gives 120 by 120). In list mode the list button is clicked first. That click re-enters
		/// HandleToolbarItemClicked and HandleToggleRenderer, which take SyncObjectTree0 again; the
		/// nested lock does not block because Monitor locks are re-entrant on the same thread.
		/// </summary>
		private void UpdateThumbnailSize(float newValue)
		{
			lock (SyncObjectTree0)
			{

				// サムネイルの表示がリストになっている場合は、リストビューに切り替えてから再描画する
				if (this.frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_LIST).State == NSCellStateValue.On)
				{
					// PerformClick sends the button's action as a user click would, so the
					// renderer change is handled before the new size is set.
					this.frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_LIST).PerformClick(this);
				}
				
				CGSize thumbnailSize = new CGSize(new System.nfloat((int)newValue), new System.nfloat((int)newValue));
				ctmListView.ThumbnailSize = thumbnailSize;
				
				
				// The divider limit depends on ThumbnailSize, so it is recomputed whenever the
				// picture pane is showing.
				if (m_eDispStatus != E_DISP_THUMB_STATUS.E_DISP_THUMB)
				{
					setSplitterPositionOfQuickCheck();
				}
			}
		}
		
		#region -Tree

		/// <summary>
		/// Runs when the tree selection changes, as forwarded by OutlineDelegate. File watching and
		/// the thumbnail cache worker are paused and the cache cleared before the reload. Afterward
		/// the picture is cleared, and the path box shows the newly selected folder.
		/// </summary>
		public void HandleTreeSingleClick (object sender, EventArgs e)
		{
			AppDelegate pApp = NSApplication.SharedApplication.Delegate as AppDelegate;
			pApp.PauseFileWatch = true;
			
			// フォルダ切り替わり時に前のディレクトリの情報を持ち回さないようにする
			ctmListView.PauseBWThumbnailCache = true;
			ctmListView.ClearThumbnailCache ();
			
			lock (SyncObjectTree0)
			{
				if (this.frmTreeView.SelectedRows.Count == 0)
				{
					return;
				}
				
				TreeSelectionDidChange(null);
			}
			pictureBoxXwController.clearImage (true);
			ctmListView.PauseBWThumbnailCache = false;
			pApp.PauseFileWatch = false;
			
			FileSystemItem item = this.frmTreeView.ItemAtRow (this.frmTreeView.SelectedRow) as FileSystemItem;
			if (item != null ) {
				string sPath = item.fullPath;
				this.cmbTreeUpper.SetTextField (sPath);
			}
		}
		
		/// <summary>
		/// Reloads the list and refreshes the top toolbar's enabled state; the notification
		/// argument is not read.
		/// </summary>
		public void TreeSelectionDidChange(NSNotification notification)
		{
			UpdateDisplayItems(true);
			
		    frmToolStripTop.UpdateEnabled(this);
		}
		#endregion

		#region -Toolbar
		/// <summary>
		/// Takes the command from the Tag of a CtmButton or NSSlider sender; any other sender
		/// leaves ID_NONE and reaches the default case. A CtmTextStepperController sender is
		/// handled before the switch. Most buttons forward to the app delegate by selector name, so
		/// toolbar and menu share one implementation.
		/// </summary>
		public void HandleToolbarItemClicked (object sender, EventArgs e)
		{
            CtmButton cButton = sender as CtmButton;
			CtmToolStrip.ECommands identifier = CtmToolStrip.ECommands.ID_NONE;
			if ( cButton != null){
	    		identifier = (CtmToolStrip.ECommands)(int)cButton.Tag;
	     	}
			NSSlider nSlider = sender as NSSlider;
			if ( nSlider != null){
				identifier = (CtmToolStrip.ECommands)(int)nSlider.Tag;
			}
			
            if ( sender is CtmTextStepperController ){
                HandleStepValueChangedXw(sender, e);
            }

			switch (identifier)
			{
			// Main menu View
            case CtmToolStrip.ECommands.BUTTONID_REVIEW:
				CallAppDelegate("OpenDocumentFromXE:");
				break;
			case CtmToolStrip.ECommands.BUTTONID_SAVE:
				CallAppDelegate("saveDocumentXE:");
				break;
			case CtmToolStrip.ECommands.BUTTONID_X3I:
                #region -=== QC-Unix-4.02 ===-
				saveComposeFlag();
                #endregion -=== QC-Unix-4.02 ===-
				break;
			case CtmToolStrip.ECommands.BUTTONID_INFO:
				CallAppDelegate("showInfoPanelXE:");
				break;
			case CtmToolStrip.ECommands.BUTTONID_PRINT:
				CallAppDelegate("printXE:");
				break;
			case CtmToolStrip.ECommands.BUTTONID_ALLFRAME_ON:
				CallAppDelegate("checkAllFrames:");
				break;
			case CtmToolStrip.ECommands.BUTTONID_ROTATE_R:
				CallAppDelegate("rotateRXE:");
				break;
			case CtmToolStrip.ECommands.BUTTONID_ROTATE_L:
				CallAppDelegate("rotateLXE:");
				break;
            case CtmToolStrip.ECommands.BUTTONID_BRIGHTNESS:
                #region -=== QC-Unix-4.02 ===-
				adjustBrightness();
                #endregion -=== QC-Unix-4.02 ===-
				break;
			case CtmToolStrip.ECommands.BUTTONID_X3F:
                #region -=== QC-Unix-4.02 ===-
				copyAsX3F();
                #endregion -=== QC-Unix-4.02 ===-
				break;
			// The slider's integer value becomes the new square thumbnail size.
			case CtmToolStrip.ECommands.SLIDERID_ZOOM:
				UpdateThumbnailSize(this.frmToolStripBottom.Slider().IntValue);
				break;
			case CtmToolStrip.ECommands.BUTTONID_LIST:
				HandleToggleRenderer(sender, e);
				break;
            case CtmToolStrip.ECommands.BUTTONID_FITIN_XW:
				ActionFitIn();
                break;
            case CtmToolStrip.ECommands.BUTTONID_SLIDESHOW:
				break;
			default:
				break;
			}
		}
		#endregion
		#region -Renderer
		/// <summary>
		/// sender must be the list NSButton: On installs the tile renderer and Off the default
		/// renderer. Before the default renderer is set, the thumbnail size is resynced from the
		/// slider unless the slider reads exactly 110, in which case the current size is kept.
		/// </summary>
		public void HandleToggleRenderer (object sender, EventArgs e)
		{
			lock (SyncObjectTree0)
			{
				if ((sender as NSButton).State == NSCellStateValue.On)
				{
					CtmListViewRenderers.TilesRenderer renderer = new CtmListViewRenderers.TilesRenderer();
					ctmListView.SetRenderer(renderer);
				}
				else
				{
					CtmListViewRenderers.DefaultRenderer renderer = new CtmListViewRenderers.DefaultRenderer();
					int iWidth = this.frmToolStripBottom.Slider().IntValue;
					if (iWidth != 110)
					{
						CGSize thumbnailSize = new CGSize(new System.nfloat(iWidth), new System.nfloat(iWidth));
						ctmListView.ThumbnailSize = thumbnailSize;
					}
					ctmListView.SetRenderer(renderer);
				}
			}
			
			// setSplitterPositionOfQuickCheck reserves different bottom space depending on the
			// list button (65 instead of 40 points in horizontal layout), so the limit is
			// recomputed after every renderer change.
			if (m_eDispStatus != E_DISP_THUMB_STATUS.E_DISP_THUMB)
			{
				setSplitterPositionOfQuickCheck();
			}
		}
		#endregion
		#region -ListView
		
		/// <summary>
		/// Does nothing while the loupe lock is on. If CtmIsSFFFileExist approves the selection,
		/// the document opens through the app delegate. Otherwise, a RAW focused item that
		/// IsDortanexImage rejects shows E_ERRMSG_C_02. Any other focused item has its X3F version
		/// read and then shows E_ERRMSG_C_16. Exceptions become message boxes, and the finally
		/// block resumes file watching for every path inside the try.
		/// </summary>
		public void HandleListViewDoubleClicked (object sender, ItemClickEventArgs e)
		{
			LanveNorUtility.LogDebug("+++DoubleClicked");
			AppDelegate pApp = NSApplication.SharedApplication.Delegate as AppDelegate;			// App Delegate
			pApp.PauseFileWatch = true;
			lock (SyncObjectTree0)
			{
				if(LoupeLockActive){
					return;
				}

				try
				{
					if (BusinessLogicMenu.CtmIsSFFFileExist(ctmListView, true, false, true, false, false) == true)
					{
						if (ctmListView.SelectedItems.Count > 0)
						{
							CallAppDelegate("OpenDocument:");
						}
						return;
					}
					
					// リストで明らかにX3Fではないファイルを選択した場合、エラーメッセージ出す
					if (ctmListView.Items.FocusedItem != null){
						if (ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EmFileType_RAW){
							if(!ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.IsDortanexImage){
								ErrDialog.showErrDialog(E_ErrMsgID.E_ERRMSG_C_02, null, null, null);
								return;
							}
						}
					}

					string cameraModel = null;
					ulong processVersion = 0x0000;
					uint x3fVersion = 0;
					if (ctmListView.Items.FocusedItem != null) {
						LanveNor.Main.MainProcess.MainProcess.getInstance().checkX3FFileVersion(ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo, ref cameraModel, ref processVersion, ref x3fVersion);
						LanveNorUtility.Log("************ E_ERRMSG_C_16 file:" + ctmListView.Items.FocusedItem.FileName, false);
						ErrDialog.showErrDialog(E_ErrMsgID.E_ERRMSG_C_16, null, null, null);
					} else {
						return;
					}
				}
				catch (LanveNorException ex)
				{
					var fsb = new MessageBoxDialogOK(ex.eErrMsgId.ToString(), "[" + ex.strFileName + "]", null, true);
					fsb.RunModal();
					fsb.Dispose();
				}
				catch (Exception)
				{
					var fsb = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", E_ErrMsgID.E_ERRMSG_F_13.ToString(), null, true);
					fsb.RunModal();
					fsb.Dispose();
				}
				finally
				{
					pApp.PauseFileWatch = false;
				}

			}
		}
		
		/// <summary>
		/// Stores the visible rect's origin divided by the preset's magnification 1/2^m_preZoom in
		/// nowPoint. For example, with m_preZoom at -1 the magnification is 2, so an origin of
		/// (400, 300) is stored as (200, 150). Skipped when e is null or isIgnoreRectChangeEvent is
		/// set.
		/// </summary>
		private void HandleDispRectChanged (object sender, DispRectUpdatedEventArgs e)
		{
			if ( e != null && ! m_isIgnoreRectChangeEvent) {
				float mag = 1f/(float) Math.Pow (2, m_preZoom);
				nfloat x = e.DispRect.X / mag;
				nfloat y = e.DispRect.Y / mag;
				Console.WriteLine(this + "@HandleDispRectChanged:" + x + "," + y);
				pictureBoxXwController.nowPoint = new CGPoint(x,y);
			}
		}

		/// <summary>
		/// The rect handler is detached while the new entry is loaded, zoomed and scrolled, so rect
		/// updates raised by initImage, ZoomPictBox or ScrollPoint are not recorded into nowPoint
		/// before it is used to restore the previous position.
		/// </summary>
		public void HandleListViewSelectionChanged (object sender, EventArgs e)
		{
			pictureBoxXwController.DispRectUpdated -= HandleDispRectChanged;
			lock (SyncObjectTree0)
			{
				if(LoupeLockActive){
					return;
				}
				
				UpdateMainItemInfo();

				((AppDelegate)NSApplication.SharedApplication.Delegate).UpdatePhotoInfoPanelXE ();
				
				initImage();
				// Fit mode only mirrors the computed magnification into the stepper. A fixed
				// preset is re-applied, and the view is scrolled back to the stored nowPoint.
				if (m_preZoom == PRE_ZOOM_FIT){
					this.frmToolStripBottom.TextStepController (CtmToolStrip.ECommands.TEXTSTEPID_FITIN_XW).FloatValue = pictureBoxXwController.Magnification;
				} else {
					ZoomPictBox (m_preZoom);
					Console.WriteLine(this + "@:" + pictureBoxXwController.nowPoint);
					pictureBoxXwController.View.ScrollPoint (pictureBoxXwController.nowPoint);
				}
				
				frmToolStripTop.UpdateEnabled(this);
			}
			pictureBoxXwController.DispRectUpdated += HandleDispRectChanged;
		}

		/// <summary>
		/// Shows the info string only for a single selection; zero or several rows blank the label.
		/// </summary>
		public void UpdateMainItemInfo ()
		{
			CtmListView.CtmListViewSelectedItemCollection col = ctmListView.SelectedItems;
			if (col.Count == 1) {
				lblThumbUpper.StringValue = FuncPhotoInfo.GetItemString(col[0], false);
			} else {
				lblThumbUpper.StringValue = "";
			}
		}
		
		/// <summary>
		/// After a rotation, resets the open row's cached image size and reloads the preview, but
		/// only when the picture pane is visible.
		/// </summary>
		public void UpdateReviewWindowRotate ()
		{
			if (m_eDispStatus != E_DISP_THUMB_STATUS.E_DISP_THUMB)
			{
				CtmListViewItem item = GetCtmListViewOpenItem();
				if (item == null) return;
				item.ResetImageSize();
				
				initImage();
			}
		}		
		/// <summary>
		/// Handles the CtmListView1 on resize.
		/// </summary>
		/// <param name='sender'>
		/// Sender.
		/// </param>
		public void HandleListViewOnResize (object sender, EventArgs e)
		{
			// A list resize changes the space the divider may use, so the limit is recomputed;
			// with no image, the controller resizes its empty scroll area instead.
			if (m_eDispStatus != E_DISP_THUMB_STATUS.E_DISP_THUMB)
			{
				setSplitterPositionOfQuickCheck();
				if ( pictureBoxXwController.Image == null ){
					pictureBoxXwController.updatedScrollViewNoImageFrameSize ();
				}
			}
		}
		#endregion
		#region -CheckBox
		/// <summary>
		/// Copies each row's tick into Compose of the x3fDataList entry at the same position, so
		/// row i must correspond to x3fDataList[i]. It then enables the X3I toolbar button only
		/// when the ticks now differ from the saved state.
		/// </summary>
		public void HandleCheckBoxClicked (object sender, ItemEventArgs e)
		{
			for (int i = 0; i < this.ctmListView.Items.Count (); i++) {
				CtmListViewItem listItem = ctmListView.Items [i];
				m_item.imageFileInfoItem.imageFileInfo.x3fDataList [i].Compose = listItem.Checked;
			}
			// X3IのToolボタン状態更新。
			ctmListView.Refresh ();
			this.frmToolStripTop.Button (CtmToolStrip.ECommands.BUTTONID_X3I).Enabled = ValidateToolbarItem (CtmToolStrip.ECommands.BUTTONID_X3I);
		}
		#endregion
		#region -SlideShow
		
		/// <summary>
		/// Ends the slide show. The handler is unsubscribed first so it does not run again for the
		/// same view. The view then leaves full screen with the options it entered with, and is
		/// hidden, removed and disposed before a collection is forced.
		/// </summary>
		public void HandleRequestedQuit (object sender, EventArgs e)
		{
			// make sure to stop the slide show and clean up our mess
			m_slideShowController.View.RequestedQuit -= HandleRequestedQuit;
			m_slideShowController.View.ExitFullscreenModeWithOptions (m_slideShowOptions);
			m_slideShowController.View.Hidden = true;
			m_slideShowController.View.RemoveFromSuperview ();
			m_slideShowController.Dispose ();
            m_slideShowController = null;
            LanveNorUtility.garbageCollect();
		}
		#endregion
		
        #region -=== QC-Unix-4.02 ===-
		/// <summary>
		/// Needs at least three ticked rows; fewer shows a caution and writes nothing. After
		/// confirmation it reads TAG_HEAD_MARK_BITS, keeps the tag's two low bits and places the
		/// tick mask above them. After a successful write, each row's InitialChecked is set to
		/// Checked, so isChangeCheckState reports no pending change.
		/// </summary>
		public void saveComposeFlag()
		{
			if (getCheckedCount ()<3) {
				// InvokeOnMainThread blocks until the lambda has run, so dialogResult below is
				// already set when it is tested.
				InvokeOnMainThread(
					() => {
			    		var a = new MessageBoxDialogOK("E_STR_MSGDLG_CAUTION_X3I_NUMBER", null, null, false);
	            		a.RunModal();
	            		a.Dispose();
				});
				return;
			}

			DialogResult dialogResult = DialogResult.OK;

			InvokeOnMainThread(
					() => {
			    		var b = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_WARN_X3I_COMP_FLAG", null);
	            		dialogResult = b.RunModal();
	            		b.Dispose();
			});

			if (dialogResult == DialogResult.OK) {
				uint checkStateInit = 0;
				if (m_item.imageFileInfoItem.imageFileInfo.getTagValue (EmTagID.TAG_HEAD_MARK_BITS, ref checkStateInit) == EmReturn.RET_ERR) {
					LanveNorUtility.LogDebug ("getTagValue error:TAG_HEAD_MARK_BITS");
					return;
				}
				// Only bits 0 and 1 of the stored value survive; every higher bit is replaced by
				// the new mask.
				uint mark = checkStateInit & 0x03;
				uint check = getCheckedState ();
				
				// Example: ticked rows with OrgIndex 0 and 2 give mask 5, shifted to 20; with a
				// stored low value of 1 the tag becomes 21.
				uint value = (uint)((check << 2) | mark);
				Ifd ifd = setIfdTagHead (Convert.ToUInt32 (EmTagID.TAG_HEAD_MARK_BITS), value);
				
				if (new FileIOX3ifileInfo ().writeX3iInfo (m_item.imageFileInfoItem.imageFileInfo, ifd) == EmReturn.RET_ERR) {
					LanveNorUtility.LogDebug ("writeX3iInfo error:TAG_HEAD_MARK_BITS");
					return;
				}

				// Records the written state as the new baseline that isChangeCheckState compares
				// against.
				for (int i = 0; i < this.ctmListView.Items.Count (); i++) {
					CtmListViewItem listItem = ctmListView.Items [i];
					listItem.InitialChecked = listItem.Checked;
				}
			}
		}
		#endregion -=== QC-Unix-4.02 ===-
		#region - Adjust Brightness (輝度調整)
		/// <summary>
		/// Flips the brightness flag and mirrors it in the toolbar button. The selection is then
		/// narrowed to the first selected row alone. initImage chooses its decoding path from
		/// AdjustBrightness and loads an image only when exactly one row is selected.
		/// </summary>
		public void adjustBrightness()
		{
			AdjustBrightness = !AdjustBrightness;

			if (AdjustBrightness)
			{
				this.frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_BRIGHTNESS).State = NSCellStateValue.On;
			}
			else
			{
				this.frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_BRIGHTNESS).State = NSCellStateValue.Off;
			}
				
			if (this.ctmListView.SelectedItems.Count > 0) {
				int index = this.ctmListView.SelectedItems [0].Index;
				foreach (CtmListViewItem item in this.ctmListView.Items) {
					item.Selected = false;
				}
				this.ctmListView.Items [index].Selected = true;
			}
		}
		#endregion - Adjust Brightness (輝度調整)
        #region -=== QC-Unix-4.02 ===-
		/// <summary>
		/// For each selected row, extracts that entry's bytes from the open container using the
		/// OrgIndex of the x3fDataList entry at the row's index. The bytes go to a temp file named
		/// after the container and the row's 1-based index: row 2 of /a/IMG.X3I becomes IMG_3.X3F.
		/// The temp paths then replace the general pasteboard's contents as a file-name list. A
		/// failed open stops the method before the pasteboard is touched.
		/// </summary>
		public void copyAsX3F()
		{
			if (this.ctmListView.SelectedItems.Count < 1){
				return;
			}
			byte[] imgData = null;

			string[] tmpFiles = new string[this.ctmListView.SelectedItems.Count];
			for (int i = 0; i < this.ctmListView.SelectedItems.Count; i++)
			{
				ImageFileInfo file = m_item.imageFileInfoItem.imageFileInfo;
				int index = this.ctmListView.SelectedItems [i].Index;
				FileIOReadWrite fileRead = new FileIOReadWrite();
				if(fileRead.openRead(file.FileName) != EmReturn.RET_OK)
				{
					LanveNorUtility.Log("read image failed.", false);
					return;
				}
				if(new FileIOX3ifileInfo().extractX3FData(fileRead, file, file.x3fDataList[index].OrgIndex, ref imgData) != EmReturn.RET_OK)
				{
					LanveNorUtility.Log("read image failed.", false);
				}

				// Built from the Const path pieces under SpecialFolder.Personal and the running
				// process name.
				string tmpFileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal) 
					+ Const.LIBRALY_DIRECTORY 
					+ Const.APP_SUPPORT_DIRECTORY + "/"
					+ (string)LanveNorUtility.ExeProcessname.sExeProcessName 
					+ Const.TMP_DIRECTORY + "/"; 

				tmpFiles[i] = tmpFileName
					+ Path.GetFileNameWithoutExtension(file.FileName)+ "_"+ (index+1) + ".X3F";

				if(fileRead.openWrite(tmpFiles[i]) != EmReturn.RET_OK)
				{
					LanveNorUtility.Log("read image failed.", false);
					return;
				}

				if(fileRead.writeBytes(imgData) != EmReturn.RET_OK)
				{
					LanveNorUtility.Log("read image failed.", false);
				}
				fileRead.close();
			}

			NSPasteboard pasteboard = NSPasteboard.GeneralPasteboard;
			pasteboard.ClearContents(); // typesおよびdataの両方とも消えます
			
			// dragタイプをclipboardにセット
			pasteboard.DeclareTypes( availableTypes, this);
			
			var a = NSArray.FromStrings(tmpFiles);
			pasteboard.SetPropertyListForType(a, NSPasteboard.NSFilenamesType);
			pasteboard.Dispose ();
		}
        #endregion -=== QC-Unix-4.02 ===-
		#region -Window delegate
		
		public void DidBecomeKey (NSNotification notification)
		{
		}

		public void DidResignKey (NSNotification notification)
		{
		}

		public void DidResize (NSNotification notification)
		{
		}
		
		private void updateDockingPalette(bool bResign, bool bUserExecDockingOperation = false){
			
		}

		/// <summary>
		/// Closing is refused only when a save is confirmed with fewer than three ticks. With no
		/// pending change, the window closes at once. With a change and the warning enabled, OK
		/// writes the mask as saveComposeFlag does and closes. When the warning is disabled or
		/// declined, every tick is reverted to InitialChecked and the window closes.
		/// </summary>
		public bool WindowShouldClose (NSObject sender)
		{
			// 合成フラグが変更されている場合は、保存するか元の状態に戻してから閉じる。
			bool ret = true;
			if (isChangeCheckState ()) {
				// The preference string "1" turns the overwrite warning on, and any other value
				// skips it. Ticking the dialog's do-not-show box writes "0" both to this key and
				// to the global warning switch.
				int flag = PreferenceManager.getSPhotoproXMLFileStringValue ("Warning/ComposeFlagOverWriteAlert").Equals ("1") ? 1 : 0;

				DialogResult dialogResult = DialogResult.OK;
				if (flag == 1) {
					var b = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_WARN_X3I_COMP_FLAG", null);
					dialogResult = b.RunModal();
					
					if (b.ctmCheckBoxNoDisplayWarning.State == NSCellStateValue.On) {
						PreferenceManager.setSPhotoproXMLFileValue ("Warning/ComposeFlagOverWriteAlert", "0", true);
						PreferenceManager.setSPhotoproXMLFileValue ("Preference/AllWarning", "0", true);
					}
					b.Dispose();

					if (dialogResult == DialogResult.OK) {
						if (getCheckedCount () < 3) {
							var a = new MessageBoxDialogOK("E_STR_MSGDLG_CAUTION_X3I_NUMBER", null, null, false);
							a.RunModal();
							a.Dispose();
							return false;
						}

						uint checkStateInit = 0;
						// Unlike saveComposeFlag, a failed tag read does not stop the write;
						// checkStateInit then stays 0, so the two mark bits are written as 0.
						m_item.imageFileInfoItem.imageFileInfo.getTagValue (EmTagID.TAG_HEAD_MARK_BITS, ref checkStateInit);
						uint mark = checkStateInit & 0x03;
						uint check = getCheckedState ();

						uint value = (uint)((check << 2) | mark);
						Ifd ifd = setIfdTagHead (Convert.ToUInt32 (EmTagID.TAG_HEAD_MARK_BITS), value);

						if (new FileIOX3ifileInfo ().writeX3iInfo (m_item.imageFileInfoItem.imageFileInfo, ifd) == EmReturn.RET_ERR) {
							LanveNorUtility.LogDebug ("writeX3iInfo error:TAG_HEAD_MARK_BITS");
						}
						return ret;
					}
				}
				ImageFileInfo imageFileInfo = m_item.imageFileInfoItem.imageFileInfo;
				// Discard path: the loop bound is the x3fDataList size, which again relies on one
				// row per entry.
				for (int i = 0; i < imageFileInfo.x3fDataList.Count; i++) {
					ctmListView.Items [i].Checked = ctmListView.Items [i].InitialChecked;
				}
			}
			return ret;
		}

		public void WillStartLiveResize (NSNotification notification)
		{
		}

		public void DidEndLiveResize (NSNotification notification)
		{
		}

		/// <summary>
		/// Saves window geometry and thumbnail settings while the window still exists, then clears
		/// FrameCheckWindowForm in slot 0 of the main process's frame-check window array.
		/// </summary>
		public void WillClose (NSNotification notification)
		{
			closePreference();
			
			LanveNor.Main.MainProcess.MainProcess.getInstance().frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm = null;
		}

		#endregion

		#region Properties

		public CtmListView refCtmListView
		{
			get { return ctmListView; }
		}
		
		public CtmListView.CtmListViewItemCollection Items
		{
			get { return ctmListView.Items; }
		}
		
		/// <summary>
		/// Built by ctmListView.CreateSafeItems in HandleFinishProgressMakeCtmListViewItem.
		/// </summary>
		public List<CtmListViewItem> SafeItems
		{
			get { return ctmListView.SafeItems; }
		}
		
		public CtmListView.CtmListViewSelectedItemCollection SelectedItems
		{
			get { return ctmListView.SelectedItems; }
		}
		
		/// <summary>
		/// The setter replaces m_item only when one is already set. A window built without an item
		/// therefore cannot receive one here, while null can still overwrite a set item.
		/// </summary>
		public CtmListViewItem Item
		{
			get { return m_item; }
			set {
				if (m_item != null) {
					m_item = value;
				}
			}
		}
		
		public bool AdjustBrightness
		{
			get { return m_isAdjustBrightness;  }
			set { m_isAdjustBrightness = value; }
		}

		public bool isIgnoreRectChangeEvent
		{
			get { return m_isIgnoreRectChangeEvent;  }
			set { m_isIgnoreRectChangeEvent = value; }
		}
		#endregion

		// To open viewer
		public CtmListViewItem GetCtmListViewOpenItem ()
		{
			// Returns the first selected row, or row 0 when nothing is selected; it returns null
			// only for an empty list.
			if (ctmListView.Items.Count <= 0)
				return null;
			var n = 0;
			if (ctmListView.SelectedItems.Count > 0) {
				n = ctmListView.SelectedItems [0].Index;
			}
			var item = ctmListView.Items [n];
			return item;
		}
		
		/// <summary>
		/// Sends the action to the app delegate with this controller as the argument after a zero
		/// delay, so it runs on a later run-loop pass rather than inside the caller. Selectors the
		/// delegate does not implement are dropped without notice.
		/// </summary>
		private void CallAppDelegate (String selector)
		{
			var appDelegate = NSApplication.SharedApplication.Delegate as AppDelegate;
			var mySel = new Selector(selector);
			if ( appDelegate.RespondsToSelector(mySel) )
				appDelegate.PerformSelector(mySel, this, 0.0);
		}

		/// <summary>
		/// Resolves captions for the current format and property filters. The prefix text is stored
		/// in m_strPrefixFilter on the first call only. The format and property captions are looked
		/// up into locals, and a mask that matches no case, such as X3F|JPG, leaves strData null.
		/// </summary>
		private void UpdateDisplayFilter ()
		{
			LanveNor.Manager.PreferenceManager.StringTxtData strData = null;

			if (m_strPrefixFilter == "" ) {
				strData = Utility.GetStringTxt4Control(StringTextEnums.E_STR_THUMB_DISPLAY_FILTER.ToString());
				if (strData != null) {
					m_strPrefixFilter = strData.Text;
					strData = null;
				}
			}
			
			// TITLESTRING_FILTERE_FORMAT
			switch (m_displayExt) {
			case DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.AVI | DISPLAY_EXT.X3I:
				if (m_displayProp != DISPLAY_PROP.ALL) {
					strData = Utility.GetStringTxt4Control (StringTextEnums.E_STR_THUMB_DISP_IMG.ToString ());
				}
				break;
			case DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.X3I:
				strData = (m_displayProp == DISPLAY_PROP.ALL) ?
						Utility.GetStringTxt4Control (StringTextEnums.E_STR_THUMB_DISP_ONLY_STILL.ToString ())
						:
						Utility.GetStringTxt4Control (StringTextEnums.E_STR_THUMB_DISP_STILL.ToString ());
				break;
			case DISPLAY_EXT.X3F:
				strData = (m_displayProp == DISPLAY_PROP.ALL) ?
					Utility.GetStringTxt4Control(StringTextEnums.E_STR_THUMB_DISP_ONLY_X3F.ToString()):
					Utility.GetStringTxt4Control(StringTextEnums.E_STR_THUMB_DISP_X3F.ToString());
				break;
			case DISPLAY_EXT.X3I:
				strData = (m_displayProp == DISPLAY_PROP.ALL) ?
					Utility.GetStringTxt4Control(StringTextEnums.E_STR_THUMB_DISP_ONLY_X3I.ToString()):
					Utility.GetStringTxt4Control(StringTextEnums.E_STR_THUMB_DISP_X3I.ToString());
				break;
			case DISPLAY_EXT.JPG:
				strData = (m_displayProp == DISPLAY_PROP.ALL) ?
					Utility.GetStringTxt4Control(StringTextEnums.E_STR_THUMB_DISP_ONLY_JPEG.ToString()):
					Utility.GetStringTxt4Control(StringTextEnums.E_STR_THUMB_DISP_JPEG.ToString());
				break;
			case DISPLAY_EXT.TIF:
				strData = (m_displayProp == DISPLAY_PROP.ALL) ?
					Utility.GetStringTxt4Control(StringTextEnums.E_STR_THUMB_DISP_ONLY_TIFF.ToString()):
					Utility.GetStringTxt4Control(StringTextEnums.E_STR_THUMB_DISP_TIFF.ToString());
				break;
			}
			
			if (strData != null) {
				String filterText	 = strData.Text;
				strData = null;
			}
			
			// TITLESTRING_FILTERE_PROPERTY
			switch (m_displayProp) {
			case DISPLAY_PROP.MARK:
				strData = Utility.GetStringTxt4Control(StringTextEnums.E_STR_THUMB_DISP_MARKED.ToString());
				break;
			case DISPLAY_PROP.NO_MARK:
				strData = Utility.GetStringTxt4Control(StringTextEnums.E_STR_THUMB_DISP_UNMARKED.ToString());
				break;
			case DISPLAY_PROP.MONO:
				strData = Utility.GetStringTxt4Control(StringTextEnums.E_STR_THUMB_DISP_BW_MARKED.ToString());
				break;
			case DISPLAY_PROP.NO_MONO:
				strData = Utility.GetStringTxt4Control(StringTextEnums.E_STR_THUMB_DISP_BW_UNMARKED.ToString());
				break;
			case DISPLAY_PROP.LOCK:
				strData = Utility.GetStringTxt4Control(StringTextEnums.E_STR_THUMB_DISP_LOCKED.ToString());
				break;
			case DISPLAY_PROP.NO_LOCK:
				strData = Utility.GetStringTxt4Control(StringTextEnums.E_STR_THUMB_DISP_UNLOCKED.ToString());
				break;
			default:
				strData = (m_displayProp == DISPLAY_PROP.ALL && m_displayExt == (DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.AVI | DISPLAY_EXT.X3I)) ?
					Utility.GetStringTxt4Control(StringTextEnums.E_STR_THUMB_DISP_ALL_IMG.ToString()):
					strData;
				break;
			}
		}

		/// <summary>
		/// Reloads only when the selected tree folder's path equals currentFolder exactly, so a
		/// trailing slash or different letter case counts as another folder.
		/// </summary>
		public void UpdateDisplayItemsIfNeeded( string currentFolder) {
            FileSystemItem item = this.frmTreeView.ItemAtRow(this.frmTreeView.SelectedRow) as FileSystemItem;
			if ((item != null) && (item.fullPath == currentFolder)) {
    			UpdateDisplayItems();				
			}
		}


		/// <summary>
		/// Clears the list and gathers the main file's folder through the extension filter, keeping
		/// only entries equal to the main file's own path. The rows are built in a modal progress
		/// dialog driven by FuncMenuEditDetailXE. HandleFinishProgressMakeCtmListViewItem ends the
		/// modal loop, so this method blocks until building ends.
		/// </summary>
		public void UpdateDisplayItems(bool bSelectedClear = false){
            CGRect visRect = CGRect.Empty;
            // The visible rect is captured only when rows are selected, and only then is the
            // scroll position restored after the reload.
            if (ctmListView.Items != null && ctmListView.SelectedItems != null && ctmListView.SelectedItems.Count > 0) {
                visRect = ctmListView.VisibleRect();
            }
			// add item
			ctmListView.Items.Clear();
			
			string folderName = System.IO.Path.GetDirectoryName(m_item.imageFileInfoItem.imageFileInfo.FileName);
			
			List<string> files = getSelectDirFileList(folderName);
			// add 
			var strMainFileName = m_item.imageFileInfoItem.imageFileInfo.FileName;
			// Steps back after each RemoveAt so no entry is skipped. For example, [a, main, b]
			// loses a at index 0, then index 0 is checked again and main is kept, then b is
			// removed, leaving [main]. If the main file's extension is filtered out, the list ends
			// empty.
			for(int i=0;i<files.Count();i++){
				if(strMainFileName.Equals(files[i]) == false){
					files.RemoveAt(i);
					i--;
				}
			}
			
			var action = new FuncMenuEditDetailXE(ctmListView);
			var dialog2 = new ProgressStatusDialogNormalController(files.Count, action.ListDelegateThreadFuncStart, action.ListDelegatThreadFuncNext, action.ListDelegateThreadFuncEnd);
			action.files						= files;
			action.displayProp					= this.m_displayProp;
			action.displayOrder					= this.m_displayOrder;
			action.orderReverse					= this.m_orderReverse;

			if (dialog2 != null) {
				dialog2.Finish += HandleFinishProgressMakeCtmListViewItem;
				NSWindow sheet = dialog2.Window;
				NSApplication.SharedApplication.RunModalForWindow(sheet);
				var ret = dialog2.ResultCount;
				dialog2.Finish -= HandleFinishProgressMakeCtmListViewItem;
				dialog2.Dispose();
				dialog2 = null;
			}
			// Only the horizontal offset is restored; Y is reset to 0.
			if (visRect != CGRect.Empty) {
				ctmListView.ScrollPoint(new CGPoint(visRect.X, 0));
			}
		}

		/// <summary>
		/// Ends the RunModalForWindow loop started in UpdateDisplayItems, then builds the safe item
		/// list and refreshes toolbar enablement.
		/// </summary>
		private void HandleFinishProgressMakeCtmListViewItem(object sender, EventArgs e) {
			NSApplication.SharedApplication.AbortModal();
				
			//safeitemを作成
			ctmListView.CreateSafeItems();
			
			frmToolStripTop.UpdateEnabled(this);
		}
		
		/// <summary>
		/// Adds one glob per extension spelling, in both letter cases, for each format bit set, and
		/// concatenates Directory.GetFiles results in pattern order, so files are grouped by
		/// pattern rather than sorted. Any exception, such as denied access, returns the files
		/// gathered so far.
		/// </summary>
		private List<string> getSelectDirFileList(string path){
			List<string> ExtList = new List<string>();
			if ((m_displayExt & DISPLAY_EXT.AVI) != 0) {
				ExtList.Add ("*.avi");
				ExtList.Add ("*.AVI");
			}
			
			if ((m_displayExt & DISPLAY_EXT.JPG) != 0) {
				ExtList.Add ("*.jpeg");
				ExtList.Add ("*.jpg");
				ExtList.Add ("*.jpe");
				ExtList.Add ("*.JPEG");
				ExtList.Add ("*.JPG");
				ExtList.Add ("*.JPE");
			}
			if ((m_displayExt & DISPLAY_EXT.TIF) != 0) {
				ExtList.Add ("*.tif");
				ExtList.Add ("*.tiff");
				ExtList.Add ("*.TIF");
				ExtList.Add ("*.TIFF");
			}
			if ((m_displayExt & DISPLAY_EXT.X3F) != 0) {
				ExtList.Add ("*.x3f");
				ExtList.Add ("*.X3F");
			}
			if ((m_displayExt & DISPLAY_EXT.X3I) != 0) {
				ExtList.Add ("*.x3i");
				ExtList.Add ("*.X3I");
			}
			List<string> files = new List<string>();
			foreach (string fileType in ExtList) {
				try {
					files.AddRange(Directory.GetFiles (path, fileType));
				} catch (Exception ){
					// アクセス権が無い
					Console.WriteLine (" Access denied path:" + path);
					return files;
				}
			}
			return files;
		}
		
		// update Ctm Thumbnail
		public void UpdateListViewThumbnail()
		{
			lock (SyncObjectTree0)
			{
				// Rebuilds the list's thumbnail cache under the tree lock; the zoom is then
				// re-applied outside it as after a selection change.
				ctmListView.thumbnailCacheRebuild();
			}
		 	if ( m_preZoom == PRE_ZOOM_FIT ) {
				this.frmToolStripBottom.TextStepController (CtmToolStrip.ECommands.TEXTSTEPID_FITIN_XW).FloatValue  = pictureBoxXwController.Magnification;
		 	} else {
				ZoomPictBox (m_preZoom);
				Console.WriteLine(this + "@:" + pictureBoxXwController.nowPoint);
				pictureBoxXwController.View.ScrollPoint(pictureBoxXwController.nowPoint);
			}
		}

		/// <summary>
		/// AppKit calls this for each menu item targeted at this controller. The app delegate's
		/// DisableItemIfNeeded can veto first. Otherwise each known selector has its own check,
		/// selectors not listed (pictBoxZoom0125: among them) stay enabled, and the four listed
		/// zoom items need exactly one selected row. The result goes to UpdateTitleStringFromState
		/// so the title can follow it.
		/// </summary>
		[Export("validateMenuItem:")]
		public bool ValidateMenuItem(NSObject item)
		{
			AppDelegate pApp = NSApplication.SharedApplication.Delegate as AppDelegate;
			NSMenuItem menuItem = item as NSMenuItem;
			Console.WriteLine ("XE.ValidateMenuItem() --- in [" + menuItem.Title + "]");	
			bool ret = true;

			if ( ! pApp.DisableItemIfNeeded (ref menuItem)) {
				ret = false;
			} else {
				bool bLoupeLockActive = LoupeLockActive;
				
				// Select Menu
				if (menuItem.Action == new ObjCRuntime.Selector ("OpenDocumentFromXE:")) {
					ret = FuncMenuEnable.IsX3IFileOpenNew_SEPARATE (this.ctmListView, bLoupeLockActive, pApp.ReviewWindowCount);
					
				} else if (menuItem.Action == new ObjCRuntime.Selector ("saveDocumentXE:")) {
					ret = FuncMenuEnable.IsX3IFileSave (this.ctmListView, bLoupeLockActive);
					
				} else if (menuItem.Action == new ObjCRuntime.Selector ("saveComposeFlag:")) {
					ret = ! m_item.Lock && isChangeCheckState();

				} else if (menuItem.Action == new ObjCRuntime.Selector ("showInfoPanelXE:")) {
					ret = FuncMenuEnable.IsMainFilePhotoInfo(this.ctmListView, bLoupeLockActive);
					
				} else if (menuItem.Action == new ObjCRuntime.Selector ("printXE:")) {
					ret = FuncMenuEnable.IsMainFilePrint (this.ctmListView, bLoupeLockActive);
					
				} else if (menuItem.Action == new ObjCRuntime.Selector ("closeXE:")) {
					ret = FuncMenuEnable.IsMainFileTerminate (this.ctmListView, bLoupeLockActive);
					
				} else if (menuItem.Action == new ObjCRuntime.Selector ("terminateXE:")) {
					ret = FuncMenuEnable.IsMainFileTerminate (this.ctmListView, bLoupeLockActive);
					
				} else if (menuItem.Action == new ObjCRuntime.Selector ("checkAllFrames:")) {
					ret = FuncMenuEnable.IsX3IFileFlagOn (this.ctmListView, bLoupeLockActive);
					
				} else if (menuItem.Action == new ObjCRuntime.Selector ("rotateRXE:")) {
					ret = FuncMenuEnable.IsX3IEditRotateR (this.ctmListView, bLoupeLockActive);
					
				} else if (menuItem.Action == new ObjCRuntime.Selector ("rotateLXE:")) {
					ret = FuncMenuEnable.IsX3IEditRotateL (this.ctmListView, bLoupeLockActive);
					
				} else if (menuItem.Action == new ObjCRuntime.Selector ("copyAsX3F:")) {
					ret = FuncMenuEnable.IsX3ICopy (this.ctmListView, bLoupeLockActive);
					
				} else if (menuItem.Action == new ObjCRuntime.Selector ("adjustBrightness:")) {
					ret = FuncMenuEnable.IsX3IBrightness (this.ctmListView, bLoupeLockActive);
					
				} else if (menuItem.Action == new ObjCRuntime.Selector ("thumbnailSizeXE:")) {
					ret = FuncMenuEnable.IsMainViewThumbnailSize (this.ctmListView, bLoupeLockActive);
					
				} else if (menuItem.Action == new ObjCRuntime.Selector ("displayModeXE:")) {
					ret = FuncMenuEnable.IsMainViewThumbnailMode (this.ctmListView, bLoupeLockActive);
					
				} else if (menuItem.Action == new ObjCRuntime.Selector ("pictBoxZoom4000:")) {
					if (ctmListView.SelectedItems.Count != 1) {
						ret = false;
					}else{
						ret = FuncMenuEnable.IsX3IContextReview400_SEPARATE (this.m_item, bLoupeLockActive, 400.0f);
					}
					
				} else if (menuItem.Action == new ObjCRuntime.Selector ("pictBoxZoom2000:")) {
					if (ctmListView.SelectedItems.Count != 1) {
						ret = false;
					}else{
						ret = FuncMenuEnable.IsX3IContextReview200_SEPARATE (this.m_item, bLoupeLockActive, 200.0f);
					}
					
				} else if (menuItem.Action == new ObjCRuntime.Selector ("pictBoxSameSize:")) {
					if (ctmListView.SelectedItems.Count != 1) {
						ret = false;
					}else{
						ret = FuncMenuEnable.IsX3IContextReviewSameSize_SEPARATE (this.m_item, bLoupeLockActive, 100.0f);
					}
					
				} else if (menuItem.Action == new ObjCRuntime.Selector ("pictBoxFitIn:")) {
					if (ctmListView.SelectedItems.Count != 1) {
						ret = false;
					} else {
						ret = FuncMenuEnable.IsX3IContextReviewFitIn_SEPARATE (this.m_item, bLoupeLockActive, 100.0f);
					}
				}
			}
			// Update title with state.
			pApp.UpdateTitleStringFromState (ref menuItem, ret);
			return ret;
		}
		
		/// <summary>
		/// X3I EDIT Window preferenceの反映
		/// </summary>
		private void openPreference ()
		{
			// Restores the saved frame, reading the stored right and bottom values as width and
			// height, the same way closePreference writes them, then zooms the window if it was
			// maximized.
			CGRect frame = new CGRect(
					XEWindowPreference.iWindowLeft,
					XEWindowPreference.iWindowTop,
					XEWindowPreference.iWindowRight,
					XEWindowPreference.iWindowBottom
					);
			Window.SetFrame(frame, false);

			if (XEWindowPreference.bMaxSize)
			{
				Window.Zoom(this);
			}

			// toolbarアイコンサイズの変更,リサイズ処理
			frmToolStripTop.IconSize = CommonPreference.eCharIconSize;
			frmToolStripTop.Type = CtmToolStrip.TYPES.XETOP;
			frmToolStripBottom.IconSize = CommonPreference.eCharIconSize;
			frmToolStripBottom.Type = CtmToolStrip.TYPES.XEBOTTOM;
			// Opens the horizontal picture layout. Because Initialize leaves the state at
			// thumbnail, this call also runs initImage.
			HandleToggleDispThumb(E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL);
			
			// ツールバーやスプリッターの位置を調整する
			CGRect frame1 = frmToolStripTop.Frame;
			CGRect frame2 = splitter.Frame;
			CGRect frame3 = frmToolStripBottom.Frame;
			
			nfloat h;
			switch (CommonPreference.eCharIconSize) {
			// Medium and large icons grow the top bar downward and the bottom bar upward to 59 or
			// 67 points, then fit the splitter between them. Example: a 40-point top bar at Y 560
			// grows by 19 to 59 and moves to Y 541. If the bottom bar also starts at 40 it grows
			// to 59, and the splitter spans Y 59 with height 482.
			case ECharIconSize.E_CHARICON_SIZE_MID:
				h = 59.0f - frame1.Height;
				frame = frame1;
				frame.Height += h;
				frame.Y -= h;
				frmToolStripTop.Frame = frame;

				h = 59.0f - frame1.Height;
				frame = frame3;
				frame.Height += h;
				frmToolStripBottom.Frame = frame;

				frame = frame2;
				frame2.Height = frmToolStripTop.Frame.Y - frmToolStripBottom.Frame.Height;
				frame2.Y = frmToolStripBottom.Frame.Height;
				splitter.Frame = frame2;
				break;
			case ECharIconSize.E_CHARICON_SIZE_LARGE:
				h = 67.0f - frame1.Height;
				frame = frame1;
				frame.Height += h;
				frame.Y -= h;
				frmToolStripTop.Frame = frame;

				h = 67.0f - frame1.Height;
				frame = frame3;
				frame.Height += h;
				frmToolStripBottom.Frame = frame;

				frame = frame2;
				frame2.Height = frmToolStripTop.Frame.Y - frmToolStripBottom.Frame.Height;
				frame2.Y = frmToolStripBottom.Frame.Height;
				splitter.Frame = frame2;
				break;
			default:
				break;
			}

			// X3I Edit Windowの設定を内部のコンポーネントへ反映させる
			SetupInnerSplitContents(CommonPreference.eCharIconSize);
			// iThumbSize is a step index. Step = (max - min) / 19 in integer math, and value = min
			// + step × index. With min 60 and max 250, the step is 10, so index 5 gives 110.
			// closePreference inverts this.
			int iWindowMode = XEWindowPreference.iThumbSize;
			
            var mySlider = frmToolStripBottom.Slider();
			mySlider.IntValue = (int)mySlider.MinValue + ((int)(mySlider.MaxValue - mySlider.MinValue) / 19) * iWindowMode;

			UpdateThumbnailSize(mySlider.IntValue);
			
			// Stored list mode is restored through the same action the menu uses.
			if (XEWindowPreference.bThumbWithInfo == true)
			{
				displayModeXE(this);
			}
		}

		/// <summary>
		/// Selects the folder of the file the app was launched with, or otherwise the last used
		/// folder.
		/// </summary>
		public void InitAfterAppExec ()
		{
			LanveNorUtility.InitLog("start InitAfterAppExec", false);
			setTreeViewSelectedDirectory (true);
		}

		/// <summary>
		/// Tries to select the launch file in the list and open it, tearing down any earlier retry
		/// timer first. If the file is missing while the main progress bar shows, a half-second
		/// repeating timer is started whose tick disposes it and calls this method again, retrying
		/// until the bar is gone. Otherwise the list is rebuilt once and the selection retried.
		/// Returns whether the file was selected.
		/// </summary>
		public bool InitDoubleClickFileOpenReviewWindow ()
		{

			if (m_delayStartTimer != null) {
				m_delayStartTimer.Invalidate ();
				m_delayStartTimer.Dispose ();
				m_delayStartTimer = null;
			}
			
			AppDelegate pApp = NSApplication.SharedApplication.Delegate as AppDelegate;
			string selFileName = pApp.DoubleClickExecFileName;

			// ファイル名がnullの場合、ダブルクリックからの呼び出しではない
			bool ret = false;
			if (String.IsNullOrEmpty(pApp.DoubleClickExecFileName) == false) {
				ret = ctmListView.SelectFileName(selFileName);
			}
			if (ret == true) {
				this.CallAppDelegate ("OpenDocument:");
			} else {
				LanveNorUtility.Log("selFileName is not included in ctmListViewItem: So call UpdateDisplayItem()", false);
				if (LanveNorUtility.isMainProgressBarShowing) {
					// The lambda ignores its timer argument; timerDelayStart_Tick stops the timer
					// held in m_delayStartTimer.
					m_delayStartTimer = NSTimer.CreateRepeatingScheduledTimer(0.5, a => { timerDelayStart_Tick(this);});
				} else {
					UpdateDisplayItems();
					ret = ctmListView.SelectFileName (selFileName);
					if (ret == true) {
						this.CallAppDelegate ("OpenDocument:");
					} else {
						LanveNorUtility.Log(
							"selFileName is not included in ctmListViewItem: after UpdateListViewItems() Why????????", false);
					}
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Chooses the launch file's folder, or the last used folder trimmed at '/' until an
		/// existing ancestor appears: /Volumes/Card/DCIM/old becomes /Volumes/Card/DCIM if only
		/// that exists. If the tree has no row for the path, the Pictures folder is tried. A
		/// successful selection returns early, so toolbar enablement is refreshed here only when
		/// neither path has a row.
		/// </summary>
		private void setTreeViewSelectedDirectory (bool bAppExec = false)
		{
			string sPath = null;
			AppDelegate pApp = NSApplication.SharedApplication.Delegate as AppDelegate;

			if (bAppExec == true && string.IsNullOrEmpty (pApp.DoubleClickExecFileName) == false) {
				sPath = System.IO.Path.GetDirectoryName (pApp.DoubleClickExecFileName);
			} else {
				sPath = MainWindowPreference.sLastDir;

				// 前回使われたディレクトリが存在しないならば、
				// 上に辿りながら遡っていき、最初に存在したフォルダを表示する
				while (System.IO.Directory.Exists (sPath) == false) {
					// Stops at a single character or when the only slash is at position 0, so the
					// loop ends even when no ancestor exists.
					if (sPath.Length <= 1) {
						break;
					}
					var lastSlash = sPath.LastIndexOf ("/");
					if (lastSlash <= 0) {
						break;
					}
					sPath = sPath.Substring (0, lastSlash);
				}
			}
			var source = this.frmTreeView.DataSource as OutlineViewDataSource;
			var id = source.RowIndexFromPath (this.frmTreeView, sPath, null);
			
			if (id >= 0) {
				this.frmTreeView.SelectRow (id, false);
				return;
			} else {
				// 見つからない場合はピクチャフォルダを選択する
				sPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);

				id = source.RowIndexFromPath (this.frmTreeView, sPath, null);
				if (id >= 0) {
					this.frmTreeView.SelectRow (id, false);
					return;
				}
			}

			frmToolStripTop.UpdateEnabled(this);
		}
		#region -Filter conversion
	    /// <summary>
	    /// Converts the list view's format filter to extension bits; E_ALL gives all five bits.
	    /// DisplayExt2FormatFilter below is the inverse for the five masks it lists, and any other
	    /// mask, AVI alone included, maps to E_ALL.
	    /// </summary>
	    private DISPLAY_EXT FormatFilter2DisplayExt (EListViewFormatFilter filter)
		{
			var ext = DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.AVI | DISPLAY_EXT.X3I;
			switch (filter) {
			case EListViewFormatFilter.E_X3F:
				ext = DISPLAY_EXT.X3F;
				break;
			
			case EListViewFormatFilter.E_X3I:
				ext = DISPLAY_EXT.X3I;
				break;

			case EListViewFormatFilter.E_JPG:
				ext = DISPLAY_EXT.JPG;
				break;
			
			case EListViewFormatFilter.E_TIFF:
				ext = DISPLAY_EXT.TIF;
				break;
			
			case EListViewFormatFilter.E_PICTURE_ONLY:
				ext = DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.X3I;
				break;
			
				case EListViewFormatFilter.E_ALL:
				break;
			
			}
		    return ext;
		}

		private EListViewFormatFilter DisplayExt2FormatFilter (DISPLAY_EXT ext)
		{
			var filter = EListViewFormatFilter.E_ALL;

			switch (ext) {
			case DISPLAY_EXT.X3F:
				filter = EListViewFormatFilter.E_X3F;
				break;

			case DISPLAY_EXT.X3I:
				filter = EListViewFormatFilter.E_X3I;
				break;

			case DISPLAY_EXT.JPG:
				filter = EListViewFormatFilter.E_JPG;
				break;

			case DISPLAY_EXT.TIF:
				filter = EListViewFormatFilter.E_TIFF;
				break;

			case DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.X3I:
				filter = EListViewFormatFilter.E_PICTURE_ONLY;
				break;

			case DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.AVI | DISPLAY_EXT.X3I:
				break;
			}
			return filter;
		}

		/// <summary>
		/// One-to-one mapping between state filters and display properties. E_ALL_MARK and ALL are
		/// the defaults in each direction, and DisplayProp2StateFilter below is the inverse.
		/// </summary>
		private DISPLAY_PROP StateFilter2DisplayProp (EListViewStateFilter filter)
		{
			var prop = DISPLAY_PROP.ALL;

			switch (filter) {
			case EListViewStateFilter.E_ONLY_MARK:
				prop = DISPLAY_PROP.MARK;
				break;

			case EListViewStateFilter.E_ONLY_NONMARK:
				prop = DISPLAY_PROP.NO_MARK;
				break;

			case EListViewStateFilter.E_ONLY_MONO:
				prop = DISPLAY_PROP.MONO;
				break;

			case EListViewStateFilter.E_ONLY_NONMONO:
				prop = DISPLAY_PROP.NO_MONO;
				break;

			case EListViewStateFilter.E_ONLY_LOCK:
				prop = DISPLAY_PROP.LOCK;
				break;

			case EListViewStateFilter.E_ONLY_NONLOCK:
				prop = DISPLAY_PROP.NO_LOCK;
				break;

			case EListViewStateFilter.E_ALL_MARK:
				break;
			}
			return prop;
		}

		private EListViewStateFilter DisplayProp2StateFilter (DISPLAY_PROP prop)
		{
			var filter = EListViewStateFilter.E_ALL_MARK;

			switch (prop) {
			case DISPLAY_PROP.MARK:
				filter = EListViewStateFilter.E_ONLY_MARK;
				break;

			case DISPLAY_PROP.NO_MARK:
				filter = EListViewStateFilter.E_ONLY_NONMARK;
				break;

			case DISPLAY_PROP.MONO:
				filter = EListViewStateFilter.E_ONLY_MONO;
				break;

			case DISPLAY_PROP.NO_MONO:
				filter = EListViewStateFilter.E_ONLY_NONMONO;
				break;

			case DISPLAY_PROP.LOCK:
				filter = EListViewStateFilter.E_ONLY_LOCK;
				break;

			case DISPLAY_PROP.NO_LOCK:
				filter = EListViewStateFilter.E_ONLY_NONLOCK;
				break;

			case DISPLAY_PROP.ALL:
				break;
			}
			return filter;
		}

		/// <summary>
		/// Category maps to the extension column, and name is the default in both directions.
		/// </summary>
		private SortColumn SortMode2DisplayOrder (EListViewSortMode mode)
		{
			var col = SortColumn.Name;

			switch (mode) {
			case EListViewSortMode.E_CATEGORY:
				col = SortColumn.Extension;
				break;

			case EListViewSortMode.E_SIZE:
				col = SortColumn.Size;
				break;

			case EListViewSortMode.E_DATE:
				col = SortColumn.Date;
				break;

			case EListViewSortMode.E_NAME:
				break;
			}
			return col;
		}

		private EListViewSortMode DisplayOrder2SortMode (SortColumn col)
		{
			var mode = EListViewSortMode.E_NAME;

			switch (col) {
			case SortColumn.Extension:
				mode = EListViewSortMode.E_CATEGORY;
				break;

			case SortColumn.Size:
				mode = EListViewSortMode.E_SIZE;
				break;

			case SortColumn.Date:
				mode = EListViewSortMode.E_DATE;
				break;

			case SortColumn.Name:
				break;
			}
			return mode;
		}
		#endregion

		public void UpdateToolStripEnabled ()
		{
			this.frmToolStripTop.UpdateEnabled (this);
		}

		/// <summary>
		/// Closes the preference.
		/// </summary>
		public void closePreference ()
		{
			// Geometry is stored only for a normal window, so a minimized or zoomed window keeps
			// the last normal frame while bMaxSize records the zoom. The right and bottom fields
			// receive width and height, matching openPreference.
			CGRect frame = this.Window.Frame;
			if (!this.Window.IsMiniaturized && !this.Window.IsZoomed) {
				XEWindowPreference.iWindowLeft	= (int)frame.X;
				XEWindowPreference.iWindowTop	= (int)frame.Y;
				XEWindowPreference.iWindowRight	= (int)frame.Width;
				XEWindowPreference.iWindowBottom= (int)frame.Height;
			}
			
			XEWindowPreference.bMaxSize	= this.Window.IsZoomed;
			
			CtmSlider cSlider = this.frmToolStripBottom.Slider();
			// Turns the slider value back into a step index. With min 60, max 250 and value 115,
			// (115 - 60) / 10 gives 5, because integer division drops the remainder.
			XEWindowPreference.iThumbSize = (int)(cSlider.IntValue - cSlider.MinValue) / ((int)(cSlider.MaxValue - cSlider.MinValue) / 19);
			
			// The list button's state is saved and replayed by openPreference through
			// displayModeXE.
			XEWindowPreference.bThumbWithInfo = (this.frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_LIST).State == NSCellStateValue.On);
		}
		
		/// <summary>
		/// Gets the ctm list view all x3x.
		/// </summary>
		/// <returns>
		/// The ctm list view all x3x.
		/// </returns>
		public List<CtmListViewItem> GetCtmListViewAllX3xList (bool bSensorDllCapability)
		{
			// Filters rows by IsX3FExistAndCapability with the given capability flag. The Selected
			// variant below applies the same test to the selection only.
			return ctmListView.Items.Where (ex => BusinessLogicMenu.IsX3FExistAndCapability (ex, bSensorDllCapability)).ToList ();
		}

		/// <summary>
		/// Gets the ctm list view selected x3x.
		/// </summary>
		/// <returns>
		/// The ctm list view selected x3x.
		/// </returns>
		public List<CtmListViewItem> GetCtmListViewSelectedX3xList (bool bSensorDllCapability)
		{
			return ctmListView.SelectedItems.Where (ex => BusinessLogicMenu.IsX3FExistAndCapability (ex, bSensorDllCapability)).ToList ();
		}

		#region -Zoom menu
		/// <summary>
		/// Each zoom action stores its preset in m_preZoom before applying it, so later selection
		/// changes reopen entries at the same scale. With no image loaded, ZoomPictBox returns
		/// early, yet the preset is still stored.
		/// </summary>
		[Export ("pictBoxSameSize:")]
		public void pictBoxSameSize(NSObject sender)
		{
			m_preZoom = PRE_ZOOM_SAM;
			this.ZoomPictBox(PRE_ZOOM_SAM);
		}
		[Export ("pictBoxZoom4000:")]
		public void pictBoxZoom4000(NSObject sender)
		{
			m_preZoom = PRE_ZOOM_400;
			this.ZoomPictBox(PRE_ZOOM_400);
		}
		[Export ("pictBoxZoom2000:")]
		public void pictBoxZoom2000(NSObject sender)
		{
			m_preZoom = PRE_ZOOM_200;
			this.ZoomPictBox(PRE_ZOOM_200);
		}
		[Export ("pictBoxZoom0125:")]
		public void pictBoxZoom0125(NSObject sender)
		{
			m_preZoom = PRE_ZOOM_125;
			this.ZoomPictBox(PRE_ZOOM_125);
		}

		[Export ("pictBoxFitIn:")]
		public void pictBoxFitIn(NSObject sender)
		{
			m_preZoom = PRE_ZOOM_FIT;
			this.ActionFitIn();
		}
		#endregion

		/// <summary>
		/// Ticks every row and redraws. Compose and InitialChecked are left unchanged, so
		/// isChangeCheckState reports a change when any row was unticked before.
		/// </summary>
		public void checkAllFrames ()
		{
			for (int i = 0; i < this.ctmListView.Items.Count(); i++) {
				this.ctmListView.Items [i].Checked = true;
			}
			this.ctmListView.Refresh ();
		}

		#region - DidMount/DidUnmount

		/// <summary>
		/// Reads the mounted volume's path from the notification's NSDevicePath key and only logs
		/// it.
		/// </summary>
		private void OnDidMount(NSNotification notification) {
			string devicePath = (string) (NSString) notification.UserInfo.ValueForKey((NSString)"NSDevicePath");
			LanveNorUtility.Log("[OnDidMount] start : [" + devicePath + "]", false);
			LanveNorUtility.Log ("[OnDidMount] end", false);
		}

		private void OnDidUnmount(NSNotification notification) {
		}

		#endregion - DidMount/DidUnmount

		#region - ctmListView drag event for drag and drop.

		private void HandleDragFileCopy (List<string> srcFileList, string dstFolder)
		{
		}

		/// <summary>
		/// Moves the dropped files into dstFolder under the tree lock via pasteFileFunc. A null
		/// list or an empty destination is ignored.
		/// </summary>
		private void HandleDragFileMove (List<string> srcFileList, string dstFolder)
		{
			string dirPath = dstFolder;

			if (srcFileList == null || srcFileList.Count < 0 || string.IsNullOrEmpty (dirPath)) {
				return;
			}

			lock (SyncObjectTree0) {
				pasteFileFunc (srcFileList, dirPath, enumCopyCutType.Cut);
			}
		}

		/// <summary>
		/// After the move, reloads the parent of the folder that was selected before it, found from
		/// the item captured before selection was lost.
		/// </summary>
		private void HandleDragDirMove (string srcFolder, string dstFolder)
		{
			string srcDirPath = srcFolder;
			string dstDirPath = dstFolder;
			
			if (string.IsNullOrEmpty (srcDirPath) || string.IsNullOrEmpty (dstDirPath)) {
				return;
			}

			lock (SyncObjectTree0) {
				// フォルダを移動すると選択状態が外れるので、移動前にItemを取得しておく
				NSObject returnItem			= ((frmTreeView.ItemAtRow (this.frmTreeView.SelectedRow)));
				if (returnItem == null) {
					return;
				}
				FileSystemItem still	= returnItem as FileSystemItem;


				pasteFolderFunc (srcDirPath, dstDirPath, enumCopyCutType.Cut);

				if (still != null) {
					FileSystemItem parent = frmTreeView.GetParent (still) as FileSystemItem;
					if (parent != null) {						
						updateTreeView(parent);
					}

				}
			}
		}

		/// <summary>
		/// Copies a dropped folder into dstFolder under the tree lock. Empty source or destination
		/// paths are ignored.
		/// </summary>
		private void HandleDragDirCopy (string srcFolder, string dstFolder)
		{
			string srcDirPath = srcFolder;
			string dstDirPath = dstFolder;
			
			if (string.IsNullOrEmpty (srcDirPath) || string.IsNullOrEmpty (dstDirPath)) {
				return;
			}

			lock (SyncObjectTree0) {
				pasteFolderFunc (srcDirPath, dstDirPath, enumCopyCutType.Copy);
			}
		}
		#endregion - ctmListView drag event for drag and drop.



		#region - Observer/Delegate for Watching file changing

		/// <summary>
		/// Checks the tree's selected folder against disk. PauseFileWatch is re-read between steps,
		/// so a pause set by another handler ends the scan at the next checkpoint. If the folder is
		/// gone, the nearest existing ancestor is reloaded and its count saved. Otherwise a
		/// vanished listed file or a changed file count triggers a full reload, and a changed
		/// subfolder count reloads only the tree item. Exceptions end the scan without notice.
		/// </summary>
		public void FuncFileWatch()
		{
			AppDelegate pApp = NSApplication.SharedApplication.Delegate as AppDelegate;
			if (pApp.PauseFileWatch) {
				debugWatchLog(1, "--- [FuncFileWatch](71)--- watch pause return");
				return;
			}

			lock (SyncObjectTree0)
			{
				try
				{
					// フォルダツリーの選択行が負数なら何もしない
					if (this.frmTreeView.SelectedRow < 0)
					{
						return;
					}

					if (pApp.PauseFileWatch) {
						debugWatchLog(1, "--- [FuncFileWatch](72)--- watch pause return");
						return;
					}

					NSObject returnItem = frmTreeView.ItemAtRow (this.frmTreeView.SelectedRow);
					if (returnItem == null) {
						return;
					}

					if (pApp.PauseFileWatch) {
						debugWatchLog(1, "--- [FuncFileWatch](73)--- watch pause return");
						return;
					}

					FileSystemItem item = returnItem as FileSystemItem;
					if (item == null || string.IsNullOrEmpty (item.fullPath)) {
						debugWatchLog(1, "*** [FuncFileWatch](95)--- [end]--[select FileSystemItem  is null error]-");
						return;
					}

					var currentFolder = item.fullPath;
					
					// Walks parent links until an existing folder is found, reloading it and
					// saving snapshots for both that folder and the vanished one.
					if (!Directory.Exists (currentFolder)) {
						FileSystemItem parentSearch = item;
						while (parentSearch != null) {
							if (pApp.PauseFileWatch) {
								debugWatchLog(1, "--- [FuncFileWatch](74)--- watch pause return");
								return;
							}

							parentSearch = parentSearch.parent;
							if (parentSearch != null && Directory.Exists (parentSearch.fullPath)) {
								updateTreeView (parentSearch);
								UpdateDisplayItems ();
								UpdateDisplayFilter ();
								ctmListView.Refresh ();
								// save execInfo
								saveExecInfo(parentSearch.fullPath);
								saveExecInfo(currentFolder);
								break;
							}
						}
					} else {
						// 選択したフォルダが存在している。選択したフォルダ以下に削除や移動は無いか調べる。
						bool isFileDelete = false;
						bool isChangeFolder = false;

						// ファイルの削除と移動を調べる
						foreach (LanveNor.Ui.View.CtmListViewItem item1 in ctmListView.Items) {
							if (pApp.PauseFileWatch) {
								debugWatchLog(1, "--- [FuncFileWatch](75)--- watch pause return");
								return;
							}

							// Any listed row whose file no longer exists is enough to force a
							// reload, so the loop stops at the first.
							if (!File.Exists (item1.FileName)) {
								isFileDelete = true;
								break;
							}
						}
					
						if (pApp.PauseFileWatch) {
							debugWatchLog(1, "--- [FuncFileWatch](76)--- watch pause return");
							return;
						}

						// ファイルの増加を調べる
						List<string> files = getSelectDirFileList(currentFolder);
						// With no property filter the list holds every matching file, so more rows
						// than files means something was removed. With a filter, rows cannot be
						// compared to files, so the folder's total file count is compared with the
						// snapshot from the previous scan of the same folder: for example, a
						// snapshot of 12 against 11 now triggers a reload.
						if (m_displayProp == DISPLAY_PROP.ALL){
							if (ctmListView.Items.Count > files.Count) {
								isFileDelete = true;
							}
						} else {
							// フィルタリングしているので、前回と同じディレクトリで
							// ファイル数が変わっていれば、変更されていると解釈する。
							if((_fileWatchPreDirName == currentFolder) && (_fileWatchPreAllFileCount != getDirAllFileCount(currentFolder))) {
								isFileDelete = true;
							}
						}

						if (pApp.PauseFileWatch) {
							debugWatchLog(1, "--- [FuncFileWatch](77)--- watch pause return");
							return;
						}

						// フォルダの削除と移動を調べる
						int cnt = item.numberOfChildren;
						if (cnt > 1) {
							for (int i = 0; i < cnt; i++) {
								if (pApp.PauseFileWatch) {
									debugWatchLog(1, "--- [FuncFileWatch](78)--- watch pause return");
									return;
								}

								if (item.childAtIndex(i) != null && !Directory.Exists (currentFolder)) {
									isChangeFolder = true;
									break;
								}
							}
						}

						if (pApp.PauseFileWatch) {
							debugWatchLog(1, "--- [FuncFileWatch](79)--- watch pause return");
							return;
						}

						// フォルダの増加を調べる
						NSUrl url = new NSUrl(currentFolder, true);
						NSArray array = new NSArray();
						NSError error;
						// Hidden entries are skipped by the enumeration option. A null result ends
						// the scan with nothing reloaded.
						NSUrl[] dirs = NSFileManager.DefaultManager.GetDirectoryContent(url, array, NSDirectoryEnumerationOptions.SkipsHiddenFiles, out error);

						if (dirs == null) {
							return;
						} 

						String[] arrDirs = new string[dirs.Length];
						for (int i = 0; i < dirs.Length; i++) {
							arrDirs [i] = dirs [i].Path;
						}
						dirs = null;

						int dirCnt = 0;
						if (arrDirs != null) {
							foreach (string target in arrDirs) {
								if (pApp.PauseFileWatch) {
									debugWatchLog(1, "--- [FuncFileWatch](80)--- watch pause return");
									return;
								}
								string temp = target;
								// An entry counts as a folder when it is not a file and
								// FileSystemItem.isInvisible rejects it.
								if ( !File.Exists(temp) && (FileSystemItem.isInvisible((NSString)temp) == false)){
									dirCnt++;
								}
							}

							if (pApp.PauseFileWatch) {
								debugWatchLog(1, "--- [FuncFileWatch](81)--- watch pause return");
								return;
							}

							if (dirCnt != cnt) {
								isChangeFolder = true;
							}
						}
						if (pApp.PauseFileWatch) {
							debugWatchLog(1, "--- [FuncFileWatch](82)--- watch pause return");
							return;
						}

						if (isFileDelete) {
							updateTreeView(item);
							UpdateDisplayItems ();
							UpdateDisplayFilter ();
							ctmListView.Refresh ();
						} else if (isChangeFolder) {
							updateTreeView(item);
						}
						// The snapshot is refreshed on every scan of an existing folder, so a
						// count change is reported once.
						saveExecInfo(currentFolder);
					}
					return;
				}
				catch (Exception)
				{
					// 非表示フォルダで引っかかるだけともいえるので、何もしない。
					return;
				}
			}
		}

		private void saveExecInfo(string lastDirName) {
			_fileWatchPreDirName = lastDirName;
			_fileWatchPreAllFileCount = getDirAllFileCount(lastDirName);
		}

		/// <summary>
		/// Counts only the folder's direct files, not its subfolders. An unreadable folder counts
		/// as 0, which can differ from a stored count and cause a reload.
		/// </summary>
		private int getDirAllFileCount(string dirName) {
			try
			{
				string[] files = Directory.GetFiles (dirName);
				return (files == null)? 0 : files.Length;
			}
			catch (Exception msg)
			{
				LanveNorUtility.Log("Directory.GetFiles() path:" + dirName + " Exception occurred:" + msg.Message, false);
				return 0;
			}
		}

		/// <summary>
		/// Only levels below 2 are logged; every call here passes 1.
		/// </summary>
		private void debugWatchLog(int level, string message) {
			if (level >= 2) {
				return;
			}
			LanveNorUtility.Log(message, false);
		}
		#endregion


		#region -Start Thread support
            /// <summary>
            /// Stops and disposes the repeating timer before retrying, so each tick leaves at most
            /// one new timer running.
            /// </summary>
            private void timerDelayStart_Tick(NSObject sender)
            {
                if (m_delayStartTimer != null)
                {
                    m_delayStartTimer.Invalidate();
                    m_delayStartTimer.Dispose();
                    m_delayStartTimer = null;
                }
                LanveNorUtility.Log("@@@ timer fired ", false);
                InitDoubleClickFileOpenReviewWindow();
            }
		#endregion

		#region -=== Exec FileConverter ===-
			/// <summary>
			/// Starts the FileConverter app bundle that sits beside the entry assembly, unless a
			/// process of that name is already running.
			/// </summary>
			private void runFileConverter () {
				bool isExecAleady = false;
				foreach (System.Diagnostics.Process ps in System.Diagnostics.Process.GetProcessesByName ("FileConverter"))
			    	{
			    		// 既に起動している場合は起動させない
			    		if (ps.ProcessName.Equals ("FileConverter")) {
			    			isExecAleady = true;
			    		}
			    	}
				if ( ! isExecAleady) {
					var psi = new System.Diagnostics.ProcessStartInfo ();
					var currentDir = Path.GetDirectoryName (System.Reflection.Assembly.GetEntryAssembly ().Location);
					psi.FileName = currentDir + "/FileConverter.app";
					LanveNorUtility.Log ("currentDir: " + currentDir, false);
					psi.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
					
					LanveNorUtility.Log ("System.Environment.UserDomainName: " + System.Environment.UserDomainName, false);
					LanveNorUtility.Log ("System.Environment.UserName: " + System.Environment.UserName, false);
					
					System.Diagnostics.Process.Start (psi);
				}
			}
		#endregion

		#region -Tree path input

		/// <summary>
		/// Navigates the tree to a typed path. One trailing slash is trimmed ('/Volumes/Card/'
		/// becomes '/Volumes/Card', while '/' stays). An existing folder with a tree row is
		/// selected, added to the folder list and written back to the box. Anything else shows an
		/// error, with the box disabled while the alert is modal.
		/// </summary>
		public void HandleCmbTreeUpperChanged(object sender, EventArgs e){
			string txt =  this.cmbTreeUpper.StringValue;
			
			if (string.IsNullOrEmpty (txt)) {
				return;
			}

			// 末尾に「/」がついている場合は削除する。
			if (txt.EndsWith ("/") && txt.Count () > 1) {
				int count = txt.Count ();
				txt = txt.Substring (0, count - 1);
			}

			bool exists = false;
			if (Directory.Exists (txt)) {
				var source = this.frmTreeView.DataSource as OutlineViewDataSource;
				var id = source.RowIndexFromPath (this.frmTreeView, txt, null);

				if (id >= 0) {
					this.frmTreeView.SelectRow (id, false);
					exists = true;

					// ディレクトリ検索が成功したらお気に入りに登録する
					MainWindowPreference.AddFolderDirArray (txt);
					this.cmbTreeUpper.StringValue = txt;
				}
			} 

			if (exists == false) {
				this.cmbTreeUpper.Enabled = false;
				var a = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", "E_STR_RENAMEDLG_MSG_ALERT", null, false);
				a.RunModal();
				a.Dispose();
				this.cmbTreeUpper.Enabled = true;
			}
		}

		#endregion

		#region -=== FileEdit Functions ===-
		/// <summary>
		/// Runs the mark worker over the selected rows in a modal progress sheet;
		/// HandleFinishProgressDialog ends the modal loop when the worker finishes. monoFileFunc
		/// below follows the same pattern with the mono worker.
		/// </summary>
		public void markFileFunc () {
			lock (SyncObjectTree0) {
				int total = this.ctmListView.SelectedItems.Count;
				if (total <= 0)
				{
					return;
				}
                
                FuncMenuEditDetailXE action = new FuncMenuEditDetailXE(this.ctmListView);
				ProgressStatusDialogNormalController dialog;
				dialog = new ProgressStatusDialogNormalController (total, action.MarkDelegateThreadFuncStart, action.MarkDelegatThreadFuncNext, action.MarkDelegateThreadFuncEnd);
				if (dialog != null) {
					dialog.Finish += HandleFinishProgressDialog;
					NSWindow sheet = dialog.Window;
					sheet.MakeKeyAndOrderFront(this);
					nint result = NSApplication.SharedApplication.RunModalForWindow (sheet);
					dialog.Finish -= HandleFinishProgressDialog;
					var count = dialog.ResultCount;
					dialog.Dispose();
					dialog = null;
				}
			}
		}

		public void monoFileFunc () {
			lock (SyncObjectTree0) {
				int total = this.ctmListView.SelectedItems.Count;
				if (total <= 0)
				{
					return;
				}
                FuncMenuEditDetailXE action = new FuncMenuEditDetailXE(this.ctmListView);
				ProgressStatusDialogNormalController dialog;
				dialog = new ProgressStatusDialogNormalController (total, action.MonoDelegateThreadFuncStart, action.MonoDelegatThreadFuncNext, action.MonoDelegateThreadFuncEnd);
				if (dialog != null) {
					dialog.Finish += HandleFinishProgressDialog;
					NSWindow sheet = dialog.Window;
					sheet.MakeKeyAndOrderFront(this);
					nint result = NSApplication.SharedApplication.RunModalForWindow (sheet);
					dialog.Finish -= HandleFinishProgressDialog;
					var count = dialog.ResultCount;
					dialog.Dispose();
					dialog = null;
				}
			}
		}

		/// <summary>
		/// Rotation covers every row, not only the selection. The list is redrawn when the dialog
		/// reports results, and the photo info panel is updated when the modal response is 0. The
		/// preview is then reloaded if the picture pane is visible; leftRotateFileFunc does the
		/// same with the left worker, reloading inside the lock.
		/// </summary>
		public void rightRotateFileFunc () {
			lock (SyncObjectTree0) {
				int total = this.ctmListView.Items.Count;
				if (total <= 0)
				{
					return;
				}
				FuncMenuEditDetailXE action = new FuncMenuEditDetailXE(this.ctmListView);
                
                ProgressStatusDialogNormalController dialog;
				dialog = new ProgressStatusDialogNormalController (total, action.RotateDelegateThreadFuncStart, action.RotateRightDelegatThreadFuncNext, action.RotateDelegateThreadFuncEnd);
				if (dialog != null) {
					dialog.Finish += HandleFinishProgressDialog;
					NSWindow sheet = dialog.Window;
					sheet.MakeKeyAndOrderFront(this);
					nint result = NSApplication.SharedApplication.RunModalForWindow (sheet);
					dialog.Finish -= HandleFinishProgressDialog;
					if (dialog.ResultCount > 0) {
						ctmListView.Refresh ();

					}
					if (result == 0) {
						((AppDelegate)NSApplication.SharedApplication.Delegate).UpdatePhotoInfoPanel(false);
					}

					dialog.Dispose();
					dialog = null;
				}
			}
			if (m_eDispStatus != E_DISP_THUMB_STATUS.E_DISP_THUMB){
				initImage();
			}
		}
		
		public void leftRotateFileFunc () {
			lock (SyncObjectTree0) {
				int total = this.ctmListView.Items.Count;
				if (total <= 0)
				{
					return;
				}
				FuncMenuEditDetailXE action = new FuncMenuEditDetailXE(this.ctmListView);
                
                ProgressStatusDialogNormalController dialog;
				dialog = new ProgressStatusDialogNormalController (total, action.RotateDelegateThreadFuncStart, action.RotateLeftDelegatThreadFuncNext, action.RotateDelegateThreadFuncEnd);

				if (dialog != null) {
					dialog.Finish += HandleFinishProgressDialog;
					NSWindow sheet = dialog.Window;
					sheet.MakeKeyAndOrderFront(this);
					nint result = NSApplication.SharedApplication.RunModalForWindow (sheet);
					dialog.Finish -= HandleFinishProgressDialog;
					if (dialog.ResultCount > 0) {
						ctmListView.Refresh ();
					}
					if (result == 0) {
						((AppDelegate)NSApplication.SharedApplication.Delegate).UpdatePhotoInfoPanel(false);
					}

					dialog.Dispose();
					dialog = null;
				}
				if (m_eDispStatus != E_DISP_THUMB_STATUS.E_DISP_THUMB){
					initImage();
				}
			}
		}

		/// <summary>
		/// Shared Finish handler. AbortModal makes RunModalForWindow return, so the caller can read
		/// ResultCount and dispose the dialog.
		/// </summary>
		private void HandleFinishProgressDialog(object sender, EventArgs e) {
			NSApplication.SharedApplication.AbortModal();
		}

		/// <summary>
		/// Unlike mark and mono, there is no empty-selection check. The top toolbar is refreshed
		/// afterward because ValidateToolbarItem reads the item's lock state.
		/// </summary>
		public void lockFileFunc (){
			lock (SyncObjectTree0) {
				var total = this.ctmListView.SelectedItems.Count;
				FuncMenuEditDetailXE action = new FuncMenuEditDetailXE(this.ctmListView);
                
                ProgressStatusDialogNormalController dialog;
				dialog = new ProgressStatusDialogNormalController (total, action.LockDelegateThreadFuncStart, action.LockDelegatThreadFuncNext, action.LockDelegateThreadFuncEnd);
				if (dialog != null) {
					dialog.Finish += HandleFinishProgressDialog;
					NSWindow sheet = dialog.Window;
					sheet.MakeKeyAndOrderFront(this);
					nint result = NSApplication.SharedApplication.RunModalForWindow (sheet);
					dialog.Finish -= HandleFinishProgressDialog;
					var count = dialog.ResultCount;
					dialog.Dispose();
					dialog = null;
				}
			}
            frmToolStripTop.UpdateEnabled(this);
		}
		#endregion

		/// <summary>
		/// Wraps one value in a new IFD entry with count 1 for writeX3iInfo. The uint overload
		/// writes a LONG field and the ushort overload a SHORT, chosen by the argument's static
		/// type.
		/// </summary>
		public Ifd setIfdTagHead(uint tagHead, uint value)
        {
            Ifd ifd = new Ifd();
            IfdEntry ientry = new IfdEntry();

            ientry.count = (uint)1;
            ientry.fieldType = EmFieldType.EmFieldType_LONG;
            ientry.tagId = tagHead;
            ientry.Value.Add(value);
            ifd.addEntry(ientry);
				
            return ifd;
		}
        public Ifd setIfdTagHead(uint tagHead, ushort value)
        {
            Ifd ifd = new Ifd();
            IfdEntry ientry = new IfdEntry();

            ientry.count = (uint)1;
            ientry.fieldType = EmFieldType.EmFieldType_SHORT;
            ientry.tagId = tagHead;
            ientry.Value.Add(value);
            ifd.addEntry(ientry);

            return ifd;
        }

        /// <summary>
        /// Sets bit OrgIndex for each ticked row, so the mask follows the entries' order in the
        /// file rather than list position. Example: ticked rows with OrgIndex 1 and 3 give 0b1010 =
        /// 10. C# takes uint shift counts modulo 32, so OrgIndex must stay below 32 for each entry
        /// to get its own bit.
        /// </summary>
        public uint getCheckedState() {
	 		uint iRet = 0;
			uint incNum = 1;		
			for(int i=0;i<this.ctmListView.Items.Count();i++){
				if(ctmListView.Items[i].Checked == true) {
					int x3ifileIndex = m_item.imageFileInfoItem.imageFileInfo.x3fDataList[i].OrgIndex;
              		iRet |= (uint)( incNum << x3ifileIndex);
				}
			}
			return iRet;
		}
        /// <summary>
        /// True as soon as any row's tick differs from the baseline recorded at load or at the last
        /// save.
        /// </summary>
        public bool isChangeCheckState() {
			bool isChange = false;
			foreach(CtmListViewItem item in ctmListView.Items){
				if(item.InitialChecked != item.Checked){
					isChange = true;
					break;
				}
			}
			return isChange;
		}
        public int getCheckedCount() {
	 		int checkedNum = 0;
			for(int i=0;i<this.ctmListView.Items.Count;i++){
				if(ctmListView.Items[i].Checked == true) {
					checkedNum++;
				}
			}
			return checkedNum;
		}


	#region -=== Copy n Paste methods for ListViewItem ===-
    /// <summary>
    /// Pastes files into dstPath through a modal progress worker. For more than one file, it first
    /// finds the first name already present at the destination and hands that path and a starting
    /// dialog result to the worker. The result becomes OK once a file before the first clash has
    /// been checked, and stays Cancel when the first file clashes or only one file is pasted. A
    /// worker that sets bRefreshListView forces a thumbnail cache rebuild.
    /// </summary>
    public void pasteFileFunc(List<string> srcFileNameList, string dstPath, enumCopyCutType eCopyCutType)
    {
		DialogResult result = DialogResult.Cancel;
		string stDuplicationSaveFileMultiple = "";

		bool isDialogResultMultipleDisplay = true;
		string message = PreferenceManager.getSPhotoproXMLFileStringValue("Warning/FileOverWriteAlert");
		
		try
		{
			// 複数ファイルペースト時に上書き対象を確認
			if (srcFileNameList.Count > 1) {
				for(int i=0;i<srcFileNameList.Count;i++){
					stDuplicationSaveFileMultiple = dstPath  + "/" + Path.GetFileName(srcFileNameList[i]);
					
					// ペースト先に同名ファイルがあれば
					if(File.Exists(stDuplicationSaveFileMultiple)){
						break;
					}
					// 同名ファイルが無ければ、次のファイルを確認する。
					stDuplicationSaveFileMultiple = "";
					result = DialogResult.OK;
				}
			}

			FuncMenuEditDetailXE action = new FuncMenuEditDetailXE(this.ctmListView);
			ProgressStatusDialogNormalController dialog;
			dialog = new ProgressStatusDialogNormalController(srcFileNameList.Count, action.PasteDelegateThreadFuncStart, action.PasteDelegatThreadFuncNext, action.PasteDelegateThreadFuncEnd);
			action.files									= srcFileNameList;
			action.stOverWrite								= message;
			action.m_bMessageBoxDialogWarningMultipleDisplay	= isDialogResultMultipleDisplay;
			action.dstPath									= dstPath;
			action.m_dialogResult							= result;
			action.m_sDuplicationSaveFileMultiple			= stDuplicationSaveFileMultiple;
			action.eCopyCutType								= eCopyCutType;

			
			if (dialog != null) {
				dialog.Finish += HandleFinishProgressDialog;
				NSWindow sheet = dialog.Window;
				sheet.MakeKeyAndOrderFront(this);
				nint modalResult = NSApplication.SharedApplication.RunModalForWindow (sheet);
				dialog.Finish -= HandleFinishProgressDialog;
				var count = dialog.ResultCount;
				dialog.Dispose();
				dialog = null;
			}
			
			if( action.bRefreshListView == true ){
				ctmListView.thumbnailCacheRebuildForce();
			}
		}
		catch (Exception msg)
		{
			var a = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", msg.Message, null, true);
	        a.RunModal();
	        a.Dispose();
		}
	} // end void pasteFileFunc()
	#endregion

		#region - delete of ctmListView for UNIX serise menu
		/// <summary>
		/// Deletes the selected rows' files; the overload with a name deletes only that file.
		/// </summary>
		public bool deleteFileFunc ()
	    {
	        return deleteFileFunc(null);
	    }

		/// <summary>
		/// With a null name and every selected row locked, returns true without asking or deleting;
		/// this also happens with an empty selection, since 0 equals 0. Locked rows are skipped.
		/// The confirmation appears unless its preference is "0": the plain key governs selections
		/// without locks, the lock-aware key those with any. Only OK proceeds, with watching paused
		/// while the worker deletes and deleted paths removed from review windows.
		/// </summary>
		public bool deleteFileFunc (string strFileName)
	    {
			bool ret = false;
			bool isDialogResult = true;
			DialogResult result = DialogResult.OK;

		    if (strFileName == null)
			    {
				    var length = 0;
				    foreach (CtmListViewItem item in ctmListView.SelectedItems) {
					    if (item.Lock) {
						    length++;
					    }
				    }
				    if (length == ctmListView.SelectedItems.Count) {
					    return true;
				    }
			    }

			string message	 = LanveNor.Manager.PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Warning/FileDeleteAlert");
			// ロックファイルありの表示メッセージ制御
			var lockMsgDeleteOnOff	= "E_STR_THUMB_MESSAGE_SELDEL";
			string lockMsgDelete		= null;
			bool isUnlockCtmListViewItemExist = false;
			string deleteFolderPath = Path.GetDirectoryName (strFileName);

			// アイテム配列から削除ファイルを得る
			if (strFileName == null && checkLockFiles()) {
				lockMsgDeleteOnOff			= "E_STR_THUMB_MESSAGE_UNLOCKDEL";
				lockMsgDelete				= LanveNor.Manager.PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Warning/FileDeleteAlertWithLock");
				isUnlockCtmListViewItemExist = true;
			}
			// 削除メッセージの表示。ロックファイルを含む場合の処理に気を付ける
			if((message == "0" && (isUnlockCtmListViewItemExist == false)) ||
			   (lockMsgDelete == "0"  &&  isUnlockCtmListViewItemExist == true)) {
				isDialogResult = false;	
			}
			if(isDialogResult) {
				var d = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_WARNING", lockMsgDeleteOnOff);
		        result = d.RunModal();
				if (d.ctmCheckBoxNoDisplayWarning.State == NSCellStateValue.On) {
					if(isUnlockCtmListViewItemExist){
						PreferenceManager.setSPhotoproXMLFileValue ("Warning/FileDeleteAlertWithLock", "0", true);
					}else{
						PreferenceManager.setSPhotoproXMLFileValue ("Warning/FileDeleteAlert", "0", true);
					}
					PreferenceManager.setSPhotoproXMLFileValue ("Preference/AllWarning", "0", true);
				}
		        d.Dispose();
			}
	        if (result != DialogResult.OK) {
				return ret;
	        }

			#region - Pause FileWatch
			AppDelegate pApp = NSApplication.SharedApplication.Delegate as AppDelegate;
			pApp.PauseFileWatch = true;
			#endregion
			string errorString = "";
	        lock (SyncObjectTree0)
	        {
					List<string> deleteFileLists = new List<string>();
					
					if (strFileName == null) {
						foreach (CtmListViewItem item in ctmListView.SelectedItems) {
							if (! item.Lock) {
								deleteFileLists.Add(item.FileName);
							}
						}
					}else{
						deleteFileLists.Add(strFileName);
					}
					
					List<string> deletedListFileName = new List<string>();
					var funcsDeleteAction		= new FuncMenuEditDetail(this.ctmListView);
					var dlg_Dialog				= new ProgressStatusDialogNormalController(1, funcsDeleteAction.DeleteDelegateThreadFuncStart, funcsDeleteAction.DeleteDelegatThreadFuncNext, funcsDeleteAction.DeleteDelegateThreadFuncEnd);
					funcsDeleteAction.files		= deleteFileLists;
			    	if (dlg_Dialog != null) {
						dlg_Dialog.Finish += HandleFinishProgressDialog;
						dlg_Dialog.StartCompletePercentage = 40;
						NSWindow sheet = dlg_Dialog.Window;
						sheet.MakeKeyAndOrderFront(this);
						nint result1 = NSApplication.SharedApplication.RunModalForWindow (sheet);
						dlg_Dialog.Finish -= HandleFinishProgressDialog;
						var count = dlg_Dialog.ResultCount;
						if (result1 == 0)
						{
							deletedListFileName = funcsDeleteAction.deletedFiles;
							ret = true;
							
						}else{
							errorString = funcsDeleteAction.errorString;
						}
						dlg_Dialog.Finish -= HandleFinishProgressDialog;
						dlg_Dialog.Dispose();
						dlg_Dialog = null;
					}
					// review内削除処理
					pApp.ReviewAllFiles2Trash(deletedListFileName);
			} // end lock

			//Pause解除
			pApp.PauseFileWatch = false;
			#region - error case

			// A worker error string is shown as a sheet on this window after the lock is released.
			if (errorString.Length != 0) {
				var a = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", errorString, null, true);
				a.RunSheetModal(this.Window);
	        	a.Dispose();
			}

			#endregion
			return ret;
	    }

		/// <summary>
		/// True when any selected row is locked; the loop does not stop at the first.
		/// </summary>
		public bool checkLockFiles()
		{
			var flag = false;
			foreach (CtmListViewItem item in ctmListView.SelectedItems) {
				if (item.Lock) {
					flag = true;
				}
			}
			return flag;
		}

		/// <summary>
		/// Creates a uniquely named folder inside the tree's selected folder and reloads that tree
		/// item. A failed name search shows the localized system-error text, or the English
		/// fallback when that text is missing or empty.
		/// </summary>
		private void makeNewFolderFunc()
		{
			StringTxtData erMsgStr = Utility.GetStringTxt4Control(StringTextEnums.E_STR_MSGDLG_ERR_SYSTEM_ERR.ToString());
			string erMsg = "A system error has occurred. Please restart the computer.";
			if (erMsgStr != null) {
				if (erMsgStr.Text != null) {
					if (erMsgStr.Text != "") {
				    	erMsg = erMsgStr.Text;
					}
				}
			}
			string curDir = GetSelectedFolderPath();
			if (!String.IsNullOrEmpty(curDir)) {		// 選択中のフォルダが取得できなかったらなにもしない
				try {
					string makeDir = makeNewFolderName(curDir);
					if(makeDir != "") {					// 正しくフォルダ名が取得出来たら新規作成
						System.IO.Directory.CreateDirectory(makeDir);	// フォルダ作成
						updateCurrentTreeView();		// フォルダの再表示
					}else{
						var a = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", erMsg, null, true);
						a.RunModal();
						a.Dispose();
					}
				} catch (Exception msg)
				{
					var a = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", msg.Message, null, true);
					a.RunModal();
					a.Dispose();
				}
			}
		}
		/// <summary>
		/// Starts with the localized new-folder name and appends " (2)", " (3)" and so on until a
		/// free path is found. For example, with "New Folder" and "New Folder (2)" present, it
		/// returns "New Folder (3)". Returns an empty string when the localized name is missing or
		/// no number up to int.MaxValue is free.
		/// </summary>
		private string makeNewFolderName(string sNewMakePath)
		{
			string retstr = "";

			StringTxtData newFolderStr = Utility.GetStringTxt4Control(StringTextEnums.E_STR_THUMB_DIR_CONTEXT_NEWDIR.ToString());
			if (newFolderStr != null) {
				if (newFolderStr.Text != null) {
					if (newFolderStr.Text != "") {
				    	var newDirName = newFolderStr.Text;
				    	
				    	var dirName	= sNewMakePath + "/" + newDirName;
				    	retstr = dirName;
				    	int i = 1;
				    	do {
				    		if (! Directory.Exists (retstr))
				    			return retstr;
				    		i++;
				    		retstr = dirName + " (" + i.ToString () + ")";
				    	} while (i != int.MaxValue);
				    	retstr = ""; // 空き名が見つからなければ中止
					}
				}
			}
			return retstr;
		}
		private void updateCurrentTreeView(){
			NSObject obj		= this.frmTreeView.ItemAtRow(this.frmTreeView.SelectedRow);	// 切り替え前のディレクトリを取得
			if (obj == null) { return; }
			updateTreeView (obj);
		}

		/// <summary>
		/// 親フォルダを選択状態にして、親フォルダのツリーアイテムを更新する
		/// </summary>
		private void updateParentTreeView(){
			NSObject obj		= this.frmTreeView.ItemAtRow(this.frmTreeView.SelectedRow);	// 切り替え前のディレクトリを取得
			if (obj == null) { return; }
			NSObject parent		= frmTreeView.GetParent(obj);						

			this.frmTreeView.SelectRow (frmTreeView.RowForItem (parent), false);
			updateTreeView (parent);

		}		

		/// <summary>
		/// treeviewの指定アイテムの情報を更新する
		/// 子アイテムをリセットしてからReloadするのでフォルダの展開もすべて閉じてしまう
		/// </summary>
		public void updateTreeView(NSObject obj)
		{
			// Null is ignored, so PasteFunc can pass _cutSrcParentObject, which is null after
			// copies and file pastes.
			if (obj == null) {
				return;
			}

		 	FileSystemItem itemData = obj as FileSystemItem;
			itemData.resetChildlen();
			this.frmTreeView.ReloadItem (itemData, true);

			this.frmTreeView.Display ();
		}

		public void UpdateTreeUpper (string strPath)
		{
			this.cmbTreeUpper.SetTextField (strPath);
		}

		private void updateCurrentListView(){
            UpdateDisplayItems();
            UpdateDisplayFilter();
		}

		#region - Copy n Paste methods with AppKit.Cocoa

		/// <summary>
		/// Contexts Menu Copy Ctm List Items
		/// </summary>
		/// <param name='fileStrings'>
		/// File strings.
		/// </param>
		/// <param name='isCopyOrCut'>
		/// Is copy or cut. Copy: true, Cut:false
		/// </param>
		/// <param name='isDirectory'>
		/// Is directory.
		/// </param>
		private void CopyFunc (string[] fileStrings, bool isCopyOrCut, bool isDirectory)
		{
			// Clipboard state is reset first, so a failed pasteboard write leaves no stale cut.
			// When the list is written, isCopyOrCut selects Copy (true) or Cut (false). For
			// folders, the selected tree item's parent is also remembered so PasteFunc can reload
			// it after a move.
			this._eCopyCutType	= enumCopyCutType.None;
			this._cutSrcParentObject = null;
			
			NSPasteboard pasteboard = NSPasteboard.GeneralPasteboard;
			pasteboard.ClearContents(); // typesおよびdataの両方とも消えます
			
			// dragタイプをclipboardにセット
			pasteboard.DeclareTypes( availableTypes, this);

			var pasteDataNS = NSArray.FromStrings(fileStrings);
			
			// clipboardにデータをセット
			if(pasteboard.SetPropertyListForType(pasteDataNS, NSPasteboard.NSFilenamesType)) {
				if (!isCopyOrCut) {
					this._eCopyCutType = enumCopyCutType.Cut;
				} else {
					this._eCopyCutType = enumCopyCutType.Copy;
				}

				if (isDirectory) {
					NSObject returnItem			= ((frmTreeView.ItemAtRow (this.frmTreeView.SelectedRow)));
					if (returnItem == null) {
						return;
					}
					NSObject tmpParent	= frmTreeView.GetParent(returnItem);						
					this._cutSrcParentObject = NSObject.FromObject (tmpParent);

				}
			}
			pasteboard.Dispose ();
		}

		/// <summary>
		/// Reads the file-name list from the general pasteboard; a missing or empty list resets the
		/// clipboard state. A single entry that is not an existing file is pasted as a folder,
		/// because IsDirectoryPath returns true for nonexistent paths. Anything else is pasted as
		/// files into the selected folder.
		/// </summary>
		private void PasteFunc ()
		{
			NSPasteboard pasteboard = NSPasteboard.GeneralPasteboard;
			NSArray fileStrings =
					(NSArray)pasteboard.GetPropertyListForType (NSPasteboard.NSFilenamesType);
			
			// clipboardに入っているfilelist数が0なら
			if (fileStrings == null || fileStrings.Count <= 0) {
				this._eCopyCutType	= enumCopyCutType.None;
				this._cutSrcParentObject = null;
				return;
			}
			if (this._eCopyCutType == enumCopyCutType.None) {
				this._eCopyCutType	= enumCopyCutType.Copy;
			}
			
			// ペーストはファイルのみか、フォルダのみのどちらか。
			bool isDirList = false;
			if (fileStrings.Count == 1) {
				string str = GetStringFromIntPtr (fileStrings.ValueAt (0));
				if (IsDirectoryPath (str)) {
					isDirList = true;
				}
			}
			
			var pApp = NSApplication.SharedApplication.Delegate as AppDelegate;
			pApp.PauseFileWatch = true;
			
			lock (SyncObjectTree0)
			{
				// フォルダのペースト
				if (isDirList) {
					string srcDirName = GetStringFromIntPtr (fileStrings.ValueAt (0));
					string dstDirName = GetSelectedFolderPath ();
					pasteFolderFunc (srcDirName, dstDirName, this._eCopyCutType);

					updateCurrentTreeView ();
					// After a copy, _cutSrcParentObject is null, which updateTreeView ignores.
					updateTreeView (this._cutSrcParentObject);
				// ファイルのペースト
				} else {
					var fileList = new List<string> ();
					for (uint i = 0; i < fileStrings.Count; i++) {
						string str = GetStringFromIntPtr (fileStrings.ValueAt (i));
						fileList.Add (str);
					}
			
					var dstPath = GetSelectedFolderPath ();

					pasteFileFunc (fileList, dstPath, this._eCopyCutType);

					updateCurrentTreeView ();
					updateCurrentListView ();
				}
			} // end lock
			pApp.PauseFileWatch = false;
			
			// After a cut, the state is kept, so a later paste of the same pasteboard is handled
			// as a cut again. A folder cut clears the pasteboard, so that case ends up empty
			// instead.
			if (this._eCopyCutType != enumCopyCutType.Cut)
			{
				this._eCopyCutType	= enumCopyCutType.None;
				this._cutSrcParentObject = null;
			}
		}

		/// <summary>
		/// ディレクトリをコピー、もしくは移動する.
		/// </summary>
		private void pasteFolderFunc (string sourceDirName, string destDirName, enumCopyCutType eCopyCutType) {
				
			// Rejects pasting a folder into itself or below it, and asks before merging into an
			// existing folder of the same name. The destination is the selected folder plus the
			// source's last path component, as rewritten by isExistsFolder. Destination file paths
			// come from a string Replace of the source prefix, so each file keeps its relative
			// path.
			try
			{
				// 自分自身を含む子フォルダに対するペーストかどうか調べる。
				if (isSubFolder (sourceDirName, destDirName)) {
					var a1 = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", "E_STR_THUMB_MESSAGE_NOTCREATEFILE", null, false);
					a1.RunModal();
					a1.Dispose();
					return;
				}

				DialogResult result = DialogResult.OK;

				// ペースト先が存在する場合は上書き確認をする
				if (isExistsFolder (sourceDirName, ref destDirName)) {
					var b = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_OVERWRITE_MSG1", destDirName);
		            result = b.RunModal();
		            b.Dispose();
				}
	            
				// Dir内の全filelistを保持
				var files = (Directory.GetFiles (sourceDirName, "*.*", SearchOption.AllDirectories)).ToList ();
				// Lists each folder holding at least one file once. Folders with no files anywhere
				// beneath them appear in neither list, so copyDirectory does not recreate them.
				var directoryList = ((((files.Select (str => Path.GetDirectoryName(str))).Distinct()).ToList ()));

				if (result == DialogResult.OK) {
				    var FilesAtDestination	= files.Select (str => str.Replace(sourceDirName, destDirName)).ToList();
				    
				    var DirPathListInDestFilelist	= (((FilesAtDestination.Select (str => Path.GetDirectoryName(str))).Distinct()).ToList ());
				    
				    if (eCopyCutType == enumCopyCutType.Copy) {
				    	copyDirectory (sourceDirName, destDirName, FilesAtDestination, DirPathListInDestFilelist);
				    				    				    
				    } else if (eCopyCutType == enumCopyCutType.Cut) {
						// A locked source folder aborts the move. Otherwise each locked file and
						// file-holding folder is unlocked with its attributes remembered. The tree
						// is moved, and those attributes are set again on the matching destination
						// paths. The pasteboard is cleared afterward, so the moved paths cannot be
						// pasted a second time.
						NSFileAttributes lockAttributes = null;
						if (NSUtility.IsFileDirLocked (sourceDirName, ref lockAttributes)) {
							return;
						}

						// ロックされたファイル・フォルダは一旦解除し、移動後に元に戻す
						Dictionary<string, NSFileAttributes> serMap	= new Dictionary<string, NSFileAttributes> ();
						foreach (var item in files) {
							lockAttributes = null;
							if (NSUtility.IsFileDirLocked (item, ref lockAttributes)) {
								NSUtility.UnlockFileDir (item, ref lockAttributes);
								serMap.Add (item, lockAttributes);
							}
						}
						foreach (var stLock in directoryList) {
							lockAttributes = null;
							if (NSUtility.IsFileDirLocked (stLock, ref lockAttributes)) {
								NSUtility.UnlockFileDir (stLock, ref lockAttributes);
								serMap.Add (stLock, lockAttributes);
							}
						}
						
						moveDirectory (sourceDirName, destDirName);

						if (serMap.Count > 0) {
							foreach (KeyValuePair<string, NSFileAttributes> keyvalue in serMap) {
								var path = keyvalue.Key.Replace (sourceDirName, destDirName);
								if (keyvalue.Value != null) {
									NSError anError = null;
									if (! NSFileManager.DefaultManager.SetAttributes (keyvalue.Value, path, out anError)) {
										LanveNorUtility.Log (" failed to lock[3] dstPath="+(String)path+", err="+anError, false);
									} else {
										LanveNorUtility.Log (" locked[3] dstPath="+(String)path, false);
									}
								}
							}
						}

						NSPasteboard.GeneralPasteboard.ClearContents();
				    }
				} // if (result == DialogResult.OK) {
			}
			catch (Exception msg)
			{
				var a = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", msg.Message, null, true);
		        a.RunModal();
		        a.Dispose();
			} // end try-catch
			
			return;
		} // end void pasteFolderFunc()

		/// <summary>
		/// An existing file gives false; any other path, whether an existing folder or nothing at
		/// all, counts as a directory.
		/// </summary>
		private bool IsDirectoryPath (string path)
		{
			if (File.Exists (path)) {
				return false;
			} else if (Directory.Exists (path)) {
				return true;
			}
			return true;
		}

		/// <summary>
		/// Turns an NSString handle from NSArray.ValueAt into a managed string.
		/// </summary>
		private string GetStringFromIntPtr (IntPtr intPtr)
		{
			return NSString.FromHandle (intPtr);
		}

		/// <summary>
		/// Null when no tree row is selected.
		/// </summary>
		private string GetSelectedFolderPath ()
		{
			string currentSelectFolderPath	= null;

			if (frmTreeView.ItemAtRow (frmTreeView.SelectedRow) == null) {
				return currentSelectFolderPath;
			}
			
			var itemData	= frmTreeView.ItemAtRow (frmTreeView.SelectedRow) as FileSystemItem;

			currentSelectFolderPath = itemData.fullPath;
			
			return currentSelectFolderPath;
		}
		
		/// <summary>
		/// Null when no row is selected or the selected folder has no parent item.
		/// </summary>
		private string GetSelectedFolderParentPath (){
			string parentNameStr = null;
			
			if (frmTreeView.ItemAtRow (frmTreeView.SelectedRow) == null) {
				return parentNameStr;
			}
			
			var itemData	= frmTreeView.ItemAtRow (frmTreeView.SelectedRow) as FileSystemItem;
			
			FileSystemItem	parentFsItem	= itemData.parent;
			if ( parentFsItem == null ){
				return parentNameStr;
			}
			
			parentNameStr = parentFsItem.fullPath;
			return parentNameStr;
		}
		
		/// <summary>
		/// Creates dstpath only when it is missing and then copies attributePath's attributes to
		/// it; an existing destination keeps its own attributes.
		/// </summary>
		private void MakeDirectory (string dstpath, string attributePath)
		{
			// ディレクトリ作成
			if (!System.IO.Directory.Exists (dstpath)) {
				System.IO.Directory.CreateDirectory (dstpath);
				// 作成したディレクトリに元と同じ属性を与える
				System.IO.File.SetAttributes (dstpath, System.IO.File.GetAttributes (attributePath));
			}
		}

		/// <summary>
		/// ファイルをコピーするメソッド.
		/// 読み取り専用属性は一時的に解除してコピーし、元に戻す。
		/// </summary>
		///
		/// <param name="sourceDirName">
		///  コピー元のファイル名
		/// </param>
		/// <param name="destDirName">
		///  コピー先のファイル名
		/// </param>
		public static void ContextMenuCopyFile(
		string sourceDirName, string destDirName)
		{
			// Copies with overwrite even when either side is read-only: both sides drop the flag
			// for the copy, and if either had it, both end with ReadOnly as their only attribute.
			// A missing source is skipped.
			var srcatt = new FileInfo(sourceDirName);
			var dstatt = new FileInfo (destDirName);
			
			bool set = false;
			if (srcatt.Exists)
			{
				if ((srcatt.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
					set = true;
					srcatt.Attributes = FileAttributes.Normal;
				}
				if (dstatt.Exists && (dstatt.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
					set = true;
					dstatt.Attributes = FileAttributes.Normal;
				}
				File.Copy(sourceDirName, destDirName, true);

				if (set) {
					srcatt.Attributes = FileAttributes.ReadOnly;
					dstatt.Attributes = FileAttributes.ReadOnly;
				}
			}
		}
		/// <summary>
		/// ディレクトリをコピーするメソッド.
		/// </summary>
		///
		/// <param name="sourceDirName">
		///  コピー元のフォルダ名
		/// </param>
		/// <param name="destDirName">
		///  コピー先のフォルダ名
		/// </param>
        public void copyDirectory(
            string sourceDirName, string destDirName, List<string> copyDestFileList, List<string> copyDestDirList
            )
        {
            // ディレクトリ作成
            MakeDirectory(destDirName, sourceDirName);

            // Copies only what the precomputed lists allow. A file is copied when its destination
            // path is in copyDestFileList, and a subfolder is entered when some entry of
            // copyDestDirList starts with its destination path. A trailing separator is added so
            // names can be appended directly: "/dst/photos" becomes "/dst/photos/".
            if (destDirName[destDirName.Length - 1] != Path.DirectorySeparatorChar)
                destDirName = destDirName + Path.DirectorySeparatorChar;
			

			foreach (string file in Directory.GetFiles(sourceDirName)) {
				var destfileName = destDirName + Path.GetFileName(file);
				
				var query 		= (copyDestFileList.Where(ex => ex == destfileName)).ToList();
				var queryCount	= query.Count;
				if (queryCount > 0) {
					ContextMenuCopyFile(file, destfileName);
				}
			}
			
			foreach (string dir in Directory.GetDirectories(sourceDirName)) {
				var dstDir	= destDirName + Path.GetFileName(dir);
                var dstDirLength		= dstDir.Length;
				var count		= 0;
				
				foreach (string copyDestDir in copyDestDirList) {
                    if (copyDestDir.Length >= dstDirLength && copyDestDir.Substring(0, dstDirLength) == dstDir) {
                        count++;
					}
				}
				if (count > 0) {
					copyDirectory (dir, dstDir, copyDestFileList, copyDestDirList);
				}
			}
        }

        /// <summary>
        /// ディレクトリを移動（カット）するメソッド.
        /// </summary>
        ///
        /// <param name="sourceDirName">
        ///  移動元のフォルダ名
        /// </param>
        /// <param name="destDirName">
        ///  移動先のフォルダ名
        /// </param>
		private void moveDirectory (string sourceDirName, string destDirName)
		{

			// ディレクトリ作成
			if (!System.IO.Directory.Exists (destDirName)) {
				// Recreates the folder with the source's attributes, moves each file by copying
				// and then deleting it, and recurses into subfolders. The source tree is deleted
				// last. The destination gains a trailing separator before names are appended.
				System.IO.Directory.CreateDirectory (destDirName);
				// 作成したディレクトリに元と同じ属性を与える
				System.IO.File.SetAttributes (destDirName, System.IO.File.GetAttributes (sourceDirName));
			}
			
			if (destDirName [destDirName.Length - 1] != System.IO.Path.DirectorySeparatorChar) {
				destDirName = destDirName + System.IO.Path.DirectorySeparatorChar;
			}
			
			foreach (string file in System.IO.Directory.GetFiles (sourceDirName)) {
				string srcatt		= file;
				string dstatt		= destDirName + System.IO.Path.GetFileName (file);
				ContextMenuCopyFile (srcatt, dstatt);
				ContextMenuDeleteFile (srcatt);
			}
			foreach (string dir in System.IO.Directory.GetDirectories (sourceDirName)) {
				moveDirectory (dir, destDirName + System.IO.Path.GetFileName (dir));
			}
			System.IO.Directory.Delete (sourceDirName, true);
		}
		/// <summary>
		/// ファイルを削除するメソッド.
		/// </summary>
		///
		/// <param name="stFilePath">
		///  削除するファイル名
		/// </param>
		public static void ContextMenuDeleteFile (string stFilePath)
		{
			// Clears ReadOnly before deleting; a missing path is ignored.
			var srcatt = new FileInfo (stFilePath);
			if (srcatt.Exists) {
				// ReadOnlyの場合はNormalに変更
				if ((srcatt.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
					srcatt.Attributes = FileAttributes.Normal;
				}
				srcatt.Delete ();
			}
		}

		/// <summary>
		/// Determines whether destDirName is sub folder.
		/// </summary>
		/// <param name="sourceDirName">
		/// Source dir name.
		/// </param>
		/// <param name="destDirName">
		/// Destination dir name.
		/// </param>
		private bool isSubFolder (string sourceDirName, string destDirName)
		{
			// Compares the '/'-separated parts position by position and returns true only when the
			// destination is the source or lies below it. Example: source /a/b with destination
			// /a/b/c matches the parts "", a and b, so it returns true. Destination /a runs out of
			// parts while the source has more, so it returns false. Destination /a/x differs at x,
			// so it also returns false.
			bool ret = true;
			
			string[] a = sourceDirName.Split(new Char[] { '/' });
			string[] c = destDirName.Split(new Char[] { '/' });

			for (int i = 0; i < a.Length; i++) {
				if ((i != a.Length - 1) && (i == c.Length - 1)) {
					ret = false;
					break;
				} else if (!a[i].Equals (c[i])) {
					ret = false;
					break;
				}
			}
			
			return ret;
		}

		/// <summary>
		///  既にペースト先が存在するかを調査する
		/// </summary>
		private bool isExistsFolder (string sourceDirName, ref string destDirName)
		{
			// Rewrites destDirName to the path the pasted folder will take, the destination plus
			// the source's last part: /x/photos into /y gives /y/photos. Returns whether that
			// folder already exists.
			bool ret	= false;
			string src	= destDirName;
			
			string[] srcDirName	= sourceDirName.Split(new Char[] { '/' });
			src = src + "/" + srcDirName[srcDirName.Length - 1];
			
			if (Directory.Exists (src)) {
				ret	= true;
			}
			
			destDirName = src;
			return ret;
		}

		/// <summary>
		///  Pasteboardの状態を確認し、Paste可能かを返す
		/// </summary>
		private bool CtmIsPasteState ()
		{
			// Reports whether the pasteboard holds file names. Like PasteFunc, it resets the
			// clipboard state when the list is empty and defaults it to Copy otherwise.
			NSPasteboard pasteboard = NSPasteboard.GeneralPasteboard;
			NSArray fileStrings =
					(NSArray)pasteboard.GetPropertyListForType (NSPasteboard.NSFilenamesType);
			
			// clipboardに入っているfilelist数が0又は無いなら
			if (fileStrings == null || fileStrings.Count <= 0) {
				this._eCopyCutType	= enumCopyCutType.None;
				return false;
			}
			
			if (this._eCopyCutType == enumCopyCutType.None) {
				this._eCopyCutType	= enumCopyCutType.Copy;
			}
			
			return true;
		}

		private void deleteFolderFunc ()
		{
			// After confirmation, sends the selected folder to the Trash. Its direct files are
			// listed before the call, because the completion callback runs once the folder has
			// moved. On success, the tree selection moves to the parent and those files are
			// dropped from review windows and the main window's list.
			string currentSelectFolderPath	= this.GetSelectedFolderPath ();
			
			if (String.IsNullOrEmpty(currentSelectFolderPath)) {
				return;
			}
			
			DialogResult result = DialogResult.Cancel;
			
			var a = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_WARNING", "E_STR_THUMB_MESSAGE_DELFOLDER");
	        result = a.RunModal();
	        a.Dispose();
			if (result == DialogResult.OK) {
				try {
					NSMutableArray url = new NSMutableArray();
					url.Add (NSUrl.FromFilename (currentSelectFolderPath));

					string[] delArry	= Directory.GetFiles(currentSelectFolderPath);

					// フォルダをゴミ箱へ移動する
					NSWorkspace.SharedWorkspace.RecycleUrls(url, delegate (NSDictionary urls2, NSError error) {
						if (error == null) {
							updateParentTreeView ();
							
							// reviewの表示対象ファイルを削除
							List<String> pFiles = (delArry.ToList<string>());
							var pApp = NSApplication.SharedApplication.Delegate as AppDelegate;
							pApp.ReviewAllFiles2Trash(pFiles);
							pApp.UpdateMainWindowDisplayItemsDelete();
                        }
					});
				} catch (Exception msg) {
					var a2 = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", msg.Message, null, true);
					a2.RunModal();
					a2.Dispose();

				} // end try-catch
			} // end if (result == DialogResult.OK)
		} // end void deleteFolderFunc()
		#endregion
		#endregion

		#region - ラベル表示更新
		
		/// <summary>
		/// The stepper's integer is the zoom exponent: 1 gives magnification 0.5 and -2 gives 4.
		/// Any stepper change leaves fit mode and becomes the new preset.
		/// </summary>
		private void HandleStepValueChangedXw (object sender, EventArgs e)
		{
			CtmTextStepperController c = sender as CtmTextStepperController;

			pictureBoxXwController.FitIn = false;

			int iRomaji = c.IntValue;
			
			m_preZoom = iRomaji;
			float dtRomaji = 1.0f / (float) Math.Pow (2, iRomaji);
			pictureBoxXwController.Magnification = dtRomaji;
			
			c.DisplayType = CtmTextStepperController.TYPES.SCALE;
		}

	/// <summary>
	/// Shows the controller's magnification in the stepper as a rate whenever it changes.
	/// </summary>
	void HandleMagnificationChangedXw (object sender, EventArgs e)
		{
			frmToolStripBottom.TextStepController (CtmToolStrip.ECommands.TEXTSTEPID_FITIN_XW).DisplayType = CtmTextStepperController.TYPES.RATE;
			frmToolStripBottom.TextStepController (CtmToolStrip.ECommands.TEXTSTEPID_FITIN_XW).FloatValue  = pictureBoxXwController.Magnification;
		}
		
		#endregion

		#region - Zoom
		/// <summary>
		/// A double-click toggles between fit-to-view and 1:1, which is preset 0.
		/// </summary>
		private void HandlePictureBoxDoubleClicked (object sender, PictClickEventArgs e)
		{
			if (pictureBoxXwController.FitIn) {
				m_preZoom = PRE_ZOOM_SAM;
				ZoomPictBox (PRE_ZOOM_SAM);
			} else {
				m_preZoom = PRE_ZOOM_FIT;
				ActionFitIn ();
			}
		}
		
		/// <summary>
		/// Pans by the drag delta, inverting Y for a flipped view, and clamps the origin to between
		/// 0 and the image size minus the visible size on each axis. Example: with the visible rect
		/// at X 300, width 400, on a 1000-wide image, a delta of -50 moves X to 350, and any result
		/// above 600 is held at 600.
		/// </summary>
		private void HandlePictDragged (object sender, PictDraggedEventArgs e)
		{
			if (m_bLoupeLockActive) {
				return;
			}

			nfloat img_x = e.Location.X - e.OldLocation.X;
			nfloat img_y = e.Location.Y - e.OldLocation.Y;
			CGRect rect = ((CtmPictureBoxXw)sender).EnclosingScrollView.DocumentVisibleRect;
			CGSize size = pictureBoxXwController.PixelSize;
			CGPoint newpos = rect.Location;

			if (((CtmPictureBoxXw)sender).IsFlipped) {
				img_y *= (-1);
			}

			newpos.X -= img_x;
			newpos.Y -= img_y;

			if (newpos.X > (size.Width - rect.Width)) {
				newpos.X = (size.Width - rect.Width);
			} else if (newpos.X < 0) {
				newpos.X = 0;
			}
			if (newpos.Y > (size.Height - rect.Height)) {
				newpos.Y = (size.Height - rect.Height);
			} else if (newpos.Y < 0) {
				newpos.Y = 0;
			}

			pictureBoxXwController.View.ScrollPoint (newpos);
		}
		
		/// <summary>
		/// Sets the stepper and magnification from an exponent, 1/2^iValue: 3 gives 0.125 and -2
		/// gives 4. Does nothing without an image, leaving the stepper unchanged.
		/// </summary>
		private void ZoomPictBox (int iValue)
		{
			if ( pictureBoxXwController.Image == null ) return;

			pictureBoxXwController.FitIn = false;
			
			CtmTextStepperController tStepper = this.frmToolStripBottom.TextStepController (CtmToolStrip.ECommands.TEXTSTEPID_FITIN_XW);
			tStepper.IntValue = iValue;
			
			float dtRomaji = 1.0f / (float) Math.Pow (2, iValue);
			
			pictureBoxXwController.Magnification = dtRomaji;

			tStepper.DisplayType = CtmTextStepperController.TYPES.SCALE;
		}
		
		/// <summary>
		/// Fit mode needs a loaded image; without one, neither the controller nor m_preZoom
		/// changes.
		/// </summary>
		private void ActionFitIn ()
		{
			if ( pictureBoxXwController.Image == null ) return;

			pictureBoxXwController.FitIn = true;
			m_preZoom = PRE_ZOOM_FIT;
		}
		
		#endregion


		#region - HandleToggleDispThumb
		/// <summary>
		/// サムネイル表示状態の切り替え
		/// </summary>
		/// <param name='eDispThumbStatus'>
		/// 表示状態
		/// </param>
		private void HandleToggleDispThumb (E_DISP_THUMB_STATUS eDispThumbStatus)
		{
			// Switches between thumbnail-only and the two picture layouts. Thumbnail mode clears
			// the picture, restores the renderer from the list button by the same 110 rule as
			// HandleToggleRenderer, and hides the picture pane. The split modes show the pane, set
			// its orientation and recompute the divider. Fit and zoom controls are enabled only if
			// an image is already loaded, and leaving thumbnail mode calls initImage.
			bool bToggleZoomFitIn = false;
			E_DISP_THUMB_STATUS eCurDisp = m_eDispStatus;
	        m_eDispStatus = eDispThumbStatus;
			splChangeDisp.eDispThumbStatus	= eDispThumbStatus;
			
			ctmListView.m_eThumbType = eDispThumbStatus;
			
			if (eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_THUMB) {
				// 画像を閉じる
				pictureBoxXwController.clearImage (true);
	            bToggleZoomFitIn = false;

	            // ListView用Renderer変更処理
	            if (this.frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_LIST).State == NSCellStateValue.On)
				{
	                CtmListViewRenderers.TilesRenderer renderer = new CtmListViewRenderers.TilesRenderer();
					ctmListView.SetRenderer(renderer);
				}
				else
				{
	                CtmListViewRenderers.DefaultRenderer renderer = new CtmListViewRenderers.DefaultRenderer();
					int iWidth = this.frmToolStripBottom.Slider().IntValue;
					if (iWidth != 110)
					{
						CGSize thumbnailSize = new CGSize(new System.nfloat(iWidth), new System.nfloat(iWidth));
						ctmListView.ThumbnailSize = thumbnailSize;
					}
					ctmListView.SetRenderer(renderer);
				}

	            // 画像表示側は非表示にする 
				splChangeDisp.Subviews [0].Hidden = true;
			} else if (eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL) {
				if (pictureBoxXwController.Image != null) {
	                bToggleZoomFitIn = true;
	            }
	            splChangeDisp.Subviews [0].Hidden = false;
				
				splChangeDisp.IsVertical	= false;
				
				// セパレータの位置調整
	            setSplitterPositionOfQuickCheck();
	            
				if ( pictureBoxXwController.Image == null ) {
					pictureBoxXwController.updatedScrollViewNoImageFrameSize ();
				}
			} else if (eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_VERTICAL) {
				if (pictureBoxXwController.Image != null) {
	                bToggleZoomFitIn = true;
	            }

				splChangeDisp.Subviews [0].Hidden = false;
				
	            // バーチカル表示の設定
				splChangeDisp.IsVertical	= true;
				
				// セパレータの位置調整
	            setSplitterPositionOfQuickCheck();
	            
				if ( pictureBoxXwController.Image == null ) {
					pictureBoxXwController.updatedScrollViewNoImageFrameSize ();
				}
			}

            // FitIn、ZOOM比率ボタン状態制御
            setEnabledFrmToolStripBottom(bToggleZoomFitIn);
			if (eCurDisp == E_DISP_THUMB_STATUS.E_DISP_THUMB) {
				initImage ();
			}
		} // end HandleToggleDispThumb
		
		/// <summary>
		/// Enables or disables the fit button and zoom stepper together and redraws the bottom bar.
		/// </summary>
		private void setEnabledFrmToolStripBottom (bool bEnableFlag)
		{
            frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_FITIN_XW).Enabled = bEnableFlag;
            frmToolStripBottom.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN_XW).Enabled = bEnableFlag;
            frmToolStripBottom.Display();
		}

		#endregion
		
		#region - initImage
		/// <summary>
		/// initImage
		/// </summary>
		private void initImage ()
		{			
			// Loads the preview for the open row. In thumbnail mode, with zero or several rows
			// selected, or for types other than RAW and AVI, a message or nothing is shown and the
			// zoom controls are disabled. Fit mode clears the picture with true before loading,
			// while a fixed preset passes false.
			lblPictBoxErrMsg.StringValue = "";
			lblPictBoxErrMsg.Hidden		= true;
			
			// サムネイル表示の場合は、通常の動作から抜ける。
			if (m_eDispStatus == E_DISP_THUMB_STATUS.E_DISP_THUMB) {
				setEnabledFrmToolStripBottom (false);
				return;
			}

			// 1ファイル以外を選択している場合はメッセージを表示する
	        if (1 != ctmListView.SelectedItems.Count)
	        {
				string key = "";
				if (ctmListView.SelectedItems.Count == 0) {
					key = StringTextEnums.E_STR_INFO_IMAGE_NOT_SELECT.ToString ();
				} else {
					key = StringTextEnums.E_STR_INFO_IMAGE_MULTI_SELECT.ToString ();
				}
				lblPictBoxErrMsg.StringValue	= getStringText (key);
				lblPictBoxErrMsg.Hidden			= false;
				
	            pictureBoxXwController.clearImage (true);
	            setEnabledFrmToolStripBottom (false);
				return;
			}

			if (m_preZoom == PRE_ZOOM_FIT) {
				pictureBoxXwController.clearImage (true);
			} else {
				pictureBoxXwController.clearImage (false);
			}

	    	CtmListViewItem cPictureBoxItem = GetCtmListViewOpenItem();
	        if ( cPictureBoxItem == null ){
	            return;
			}
			
            System.Drawing.Image cImage			= null;
            NSImage nsImage	= null;
			NSImage inImage		= null;
			
			if (checkDispImage (cPictureBoxItem)) {
				lock(Utilities.Utility.m_CritSecBaseImage)
				{
					// With brightness adjustment, the main image is extracted to a fixed JPEG in
					// the app's temp folder, after any old copy is deleted. It is read back and
					// developed by getEditImage; if the JPEG cannot be read, the in-camera preview
					// is fetched as well. Otherwise only the in-camera preview is used. Both paths
					// run under the shared base-image lock.
					if (AdjustBrightness) {
						// 輝度調整
						var puchiJpgFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "/Library/Application Support"
					        , LanveNorUtility.ExeProcessname.sExeProcessName)
					        + "/Temp"
					        + "/AdjustBrightness.jpg";
						if (File.Exists (puchiJpgFile)) {
							File.Delete (puchiJpgFile);
						}
						LanveNor.Main.MainProcess.MainProcess.getInstance ().extractMainImage (cPictureBoxItem.imageFileInfoItem.imageFileInfo , puchiJpgFile);

						FileIOManager fileIOManager = new FileIOManager();
						ImageFileInfo pJpgHaitteruiRamu2 = new ImageFileInfo();
						EmReturn opened = fileIOManager.readFileInfo(puchiJpgFile, pJpgHaitteruiRamu2);
						if (opened != EmReturn.RET_OK && opened != EmReturn.RET_ERR_WARN) {
							// jpegファイル識別エラー
							LanveNor.Main.MainProcess.MainProcess.getInstance().getInCameraJPEGImageForMac(cPictureBoxItem.imageFileInfoItem.imageFileInfo, ref inImage);
						}
						
						// 現像した画像の取得
						getEditImage (pJpgHaitteruiRamu2, ref cImage, cPictureBoxItem.imageFileInfoItem.imageFileInfo);
						
						LanveNor.Main.MainProcess.MainProcess.getInstance ().finalizeEditImage (pJpgHaitteruiRamu2, false, 0,
						                                                          E_FREE_DLL.FREE_DLL_NON);
					} else {
						LanveNor.Main.MainProcess.MainProcess.getInstance ().getInCameraJPEGImageForMac(cPictureBoxItem.imageFileInfoItem.imageFileInfo, ref inImage);
					}
				}

				// Rotation is applied to the in-camera image when one was fetched, and otherwise
				// to the developed bitmap.
				if (inImage != null) {
					nsImage = BusinessLogic.NSImageRotate (inImage, cPictureBoxItem.imageFileInfoItem.imageFileInfo);
				} else {
					BusinessLogic.ImageRotate (cImage, cPictureBoxItem.imageFileInfoItem.imageFileInfo);
				}
				
				// トリミングがある場合はトリミング後のサイズを表示サイズにする
				ClassDllCapabilityData classDllCapability = LanveNor.Main.MainProcess.MainProcess.getInstance ().getClassDllCapabilityData (cPictureBoxItem.imageFileInfoItem.imageFileInfo);
				// With a trimming mode, the displayed pixel size is the crop rectangle obtained by
				// applying the decoded image's aspect ratio to the full image size. Width and
				// height are swapped for the calculation when the image is rotated, and swapped
				// back when stored.
				if (classDllCapability != null && classDllCapability.usTrimmingMode > 0) {
					
					UInt16 usX0 		= 0;
					UInt16 usY0 		= 0;
					UInt16 usX1 		= 0;
					UInt16 usY1 		= 0;
					nfloat x3fpixwidth 		= cPictureBoxItem.ImageSize.Width;
					nfloat x3fpixhight 		= cPictureBoxItem.ImageSize.Height;
					
					nint imgWidth;
					nint imgHeight;
					if (nsImage != null) {
						imgWidth	= (nint) nsImage.Size.Width;
						imgHeight	= (nint) nsImage.Size.Height;
					} else {
						imgWidth	= cImage.Width;
						imgHeight	= cImage.Height;
					}
					bool rotateSize 		= BusinessLogic.IsSizeRotate (cPictureBoxItem.imageFileInfoItem.imageFileInfo);
					
					if (rotateSize == true) {
						BusinessLogic.ChangeSizeWH (ref x3fpixwidth, ref x3fpixhight);
						BusinessLogic.ChangeSizeWH (ref imgWidth, ref imgHeight);
					}
					
					LanveNorUtility.getCropPosFromAspectRate ((int) x3fpixwidth,(int) x3fpixhight,
					                                               LanveNorUtility.getAspectRateFromCropPos ((ushort)imgWidth,(ushort) imgHeight, 0, 0), 
					                                               ref usX0, ref usY0, ref usX1, ref usY1);
			
					if (rotateSize == false) {
						pictureBoxXwController.PixelSize = new CGSize(usX1 - usX0, usY1 - usY0);
					} else {
						pictureBoxXwController.PixelSize = new CGSize(usY1 - usY0, usX1 - usX0);
					}
				} else {
					// トリミング値無し
					pictureBoxXwController.PixelSize = cPictureBoxItem.ImageSize;
				}
				
				// The developed bitmap wins when both images exist; it is converted to an NSImage
				// and then disposed. The NSImage path disposes its wrapper after handing it to the
				// controller.
				if (cImage != null) {
					NSImage outImage = Ui.Control.NSUtility.ToNSImage (cImage, cPictureBoxItem.imageFileInfoItem.imageFileInfo);
					pictureBoxXwController.Image = outImage;
					
					cImage.Dispose ();
					setEnabledFrmToolStripBottom (true);
					return;
				} else if (nsImage != null) {
					pictureBoxXwController.Image = nsImage;
					nsImage.Dispose ();
					setEnabledFrmToolStripBottom (true);
					return;
				} else {
					lblPictBoxErrMsg.StringValue	= getStringText ("E_STR_MESSAGE_QUICK_NO_IMAGE");
					lblPictBoxErrMsg.Hidden			= false;
					setEnabledFrmToolStripBottom (false);
				}
			} else {
				lblPictBoxErrMsg.StringValue = getStringText ("E_STR_MESSAGE_QUICK_NO_IMAGE");
				lblPictBoxErrMsg.Hidden	= false;
				setEnabledFrmToolStripBottom (false);
			}
				
		}

		private void getEditImage (ImageFileInfo imageFileInfo
          	, ref System.Drawing.Image image, ImageFileInfo imageFileInfoX3F)
		{
			// Develops imageFileInfo with first-generation adjustment parameters at the source's
			// full pixel size, writing the result into image. It then rotates the result by
			// eRotate: LEFT by 90, HALF_ALL by 180 and RIGHT by 270 degrees, each clockwise. Since
			// pRect starts at zero, the size always comes from GetImageSize.
			if ( imageFileInfo != null ){
				LanveNor.Main.MainProcess.MainProcess.getInstance().getCapabilityDataClass(imageFileInfo);
	            Ifd ifd = new Ifd();

	            // パラメータセット
	            ClassAdjustmentParameters pAdjustmentParams = new ClassAdjustmentParameters();
	            pAdjustmentParams.eProcessMode = EProcessMode.NOMAL;
	            IntPtr pParams = IntPtr.Zero;
	            IntPtr pLensInfo = IntPtr.Zero;
	            stRECT pRect;
	            pRect.left = 0;
	            pRect.top = 0;
	            pRect.right = 0;
	            pRect.bottom = 0;
	            //---------------------
	            //adjustment parameters
	            //---------------------
	            AdjustmentParametersIF adjustmentParametersIF = new AdjustmentParametersIF (imageFileInfo);
	            adjustmentParametersIF.setBrirerelSection (E_SPPA_SELECT_GROUP.SPPA_GROUP);
				LanveNor.Main.MainProcess.MainProcess.getInstance().getAdjustmentParametersFirstGeneration(EmFilterMode.SILKYPIX_X3F_VER1
				                                                                             , 0, "無題", adjustmentParametersIF, ref pAdjustmentParams);
				if (pRect.right == 0){
					System.Drawing.Size src			= FileIOUtility.GetImageSize(imageFileInfo);
					pRect.right	= src.Width;
					pRect.bottom	= src.Height;
				}

				//fixed size 
				float scale2 = 1.0F;
				pAdjustmentParams.usHeight = (UInt16)Math.Round((double)(pRect.bottom * scale2));
				pAdjustmentParams.usWidth  = (UInt16)Math.Round((double)((UInt16)pRect.right * scale2));

				LanveNor.Main.MainProcess.MainProcess.getInstance().getEditImageMainX3I (
					E_RPEventID.RP_RINGO
					, pAdjustmentParams
					, imageFileInfo
					, new funcProgressBarPtr(progressBarCallBack)
					, new funcImageEditEndPtr(ImageEditEndCallBack)
					, pParams
					, pLensInfo
					, pRect
					, this
                    , ref image
                    , imageFileInfoX3F
                );

				adjustmentParametersIF.Dispose();
				
				switch (pAdjustmentParams.eRotate) {
				case ERotate.LEFT:
					// 90度回転
	                image.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
	                break;
				case ERotate.HALF_ALL:
					// 180度回転
	                image.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
					break;
	            case ERotate.RIGHT:
					// 270度回転
	                image.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
					break;
				default:
				    break;
				}
			} // end getEditImage ... if (imageFileInfo != null)
		} // end void getEditImage (ImageFileInfo imageFileInfo)

		/// <summary>
		/// Ignores the percentage and returns the main process's iApp2DllNormalID to the caller.
		/// </summary>
		private int progressBarCallBack(int iPercentage) {
            return LanveNor.Main.MainProcess.MainProcess.getInstance().iApp2DllNormalID;
        }

		public void ImageEditEndCallBack (IntPtr cpInputImage, IntPtr cpLensInfo 
                                          , System.Drawing.Bitmap bmOutputImage, stRECT rcInputImagePixel 
                                          , IntPtr cpCamFile, int returnStatus, FuncImagePram param)
		{
			// do nothing
			return;
		}
        #endregion

		
		#region checkDispImage
        // 表示可能な画像であるか判定
		private bool checkDispImage (CtmListViewItem ctmListItem)
			{
				
				// Only RAW and AVI entries get a preview; other types show the no-image message.
				bool bReturn = false;
			if (ctmListItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EmFileType_RAW
			    || ctmListItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EmFileType_AVI) {
					bReturn = true;
				}
				return bReturn;
			}
		#endregion checkDispImage

		#region setSplitterPositionOfQuickCheck
		private void setSplitterPositionOfQuickCheck ()
		  {
		  	// Sets the divider limit and moves the divider there, reserving space for the
		  	// thumbnails and the bottom view buttons. Horizontal: frame height minus thumbnail
		  	// height minus 40 (65 in list mode) minus 10, e.g. 600 - 110 - 40 - 10 = 440.
		  	// Vertical: frame width minus thumbnail width minus 35 (170 in list mode). Horizontal
		  	// layout then asks the list for a single row.
		  	nfloat maxPos = 0;
			
		  	int bottomHeight = 40;	// ビューボタンの高さ
		  	int bottomWidth = 35;	// ビューボタンの横幅
		  	if (this.frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_LIST).State == NSCellStateValue.On) {
		    	bottomHeight = 65;
				bottomWidth = 170;
		  	}
			
			if (splChangeDisp.eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL) {
		  		maxPos	 = (splChangeDisp.Frame.Height - ctmListView.ThumbnailSize.Height) - bottomHeight - 10;
			} else if (splChangeDisp.eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_VERTICAL) {
				maxPos	 = (splChangeDisp.Frame.Width - ctmListView.ThumbnailSize.Width) - bottomWidth;
			}
			splChangeDisp.m_fMaxMinPoint		= maxPos;
			
			splChangeDisp.SetPositionOfDivider (maxPos, 0);
			
		    splChangeDisp.Display ();
		    if (splChangeDisp.eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL) {
             	ctmListView.navigationManager.displayOfOneHorizontalRow ();
		    }
		  }
		#endregion

		#region getStringText
		/// <summary>
		/// Returns an empty string when the key has no localized text.
		/// </summary>
		private string getStringText(string stringText)
		{
			var mtx = LanveNor.Ui.Utilities.Utility.GetStringTxt4Control (stringText);
			if (mtx != null) {
				return mtx.Text;
			}
			return String.Empty;
		}
		#endregion getStringText

		#region -Private Variables

		/// <summary>
		/// Shared separator entry; the same instance fills both separator slots of the context
		/// menu.
		/// </summary>
		public static MenuMemberItem SeparateMenuMemberItem = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.SEPARATOR, default(StringTextEnums), null, 0, null);

		/// <summary>
		/// Static, so every window of this class and the file-watch scan serialize on one lock.
		/// Handlers nest it freely because Monitor locks are re-entrant on the same thread.
		/// </summary>
		private static object SyncObjectTree0		= new object ();
		private static object 	SyncObjectTree1mini	= new object ();
		
		#endregion
		
		#region -=== OutlineView Delegate ===-
		/// <summary>
		/// Bridges the tree's selection-change notification to HandleTreeSingleClick on the owning
		/// controller.
		/// </summary>
		private class OutlineDelegate : NSOutlineViewDelegate
		{
			X3IEditWindowController parent;
		
			public OutlineDelegate (X3IEditWindowController parent)
			{
				this.parent = parent;
			}
		
			public override void SelectionDidChange(NSNotification notification)
			{
				parent.HandleTreeSingleClick(this, null); // entry point
			}
			
		}
		
		#endregion
	}
}
