/*
 * Shows a dialog with the details of one selected image: header labels for format, pixel size,
 * file size and location, a thumbnail, and two scrolling tables of title/value rows. AwakeFromNib
 * restores the saved window frame, styles and wires the buttons, shows the selection passed to the
 * list constructor through SetPhotoInfoFile, and then lays out the scroll content.
 * SetPhotoInfoFile clears the previous state, fills the header labels, and calls getPhotoInfo,
 * which picks a PhotoInfoImageBase subclass by file type, version and mono flag to build both row
 * lists. setTableInfo then wraps those lists in PhotoInfoDataSource objects, and setImage loads
 * the thumbnail. The copy button turns the labels and both data sources into tab-separated
 * clipboard text. Closing saves the frame to PhotoInfoPreference, ends the modal session and
 * raises Finish.
 */
using System;
using System.IO;
using System.Collections.Generic;
using CoreGraphics;
using AppKit;
using Foundation;
using ObjCRuntime;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.Common;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Ui.View;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// Registers the class with the Objective-C runtime under this name, so the nib can create it
    /// by that name.
    /// </summary>
    [Register("PhotoInfoDialogController")]
    public class PhotoInfoDialogController : NSWindowController, IWindowClosingDelegate
    {
		/// <summary>
		/// Height in points of one table row; initalizeScrollView multiplies it by each line count,
		/// for example 18 × 22 = 396 for the photo list.
		/// </summary>
		const int SCROOLVIEW_ROW_HEIGHT = 18;
		/// <summary>
		/// Lower bound for the window height, set in initalizeScrollView; the minimum width keeps
		/// whatever value the window already has.
		/// </summary>
		const float WINDOW_MIN_HEIGHT = 400.0f;		
		/// <summary>
		/// Static, so every instance shares this lock; SetPhotoInfoFile holds it while clearing and
		/// rebuilding, and calls from any instance therefore run one after another.
		/// </summary>
		private static object syncObject = new object();

        #region -------- field member --------
		/// <summary>
		/// Selection handed to the list constructor; AwakeFromNib shows it once, and Dispose clears
		/// it.
		/// </summary>
		List<CtmListViewItem> _startCtmListViewList = null;
		/// <summary>
		/// The single item currently shown; setImage reads its thumbnail, and setHeaderValue checks
		/// its type through it.
		/// </summary>
		CtmListViewItem _item = null;
		/// <summary>
		/// Size of viewSelect as loaded from the nib; SetPhotoInfoFile gives this size to whichever
		/// panel is shown and shrinks the other panel to zero.
		/// </summary>
		CGRect _upInfoVisibleRect;
		ImageFileInfo _imageFileInfo = null;
		/// <summary>
		/// Kept in a field so the window delegate stays referenced while attached and can be
		/// disposed together with the controller.
		/// </summary>
		AboutBrirerelDialogDelegate _delegate = null;
		/// <summary>
		/// Held here as well as on the table views, because getClipboardCopyData reads TitleList
		/// and DataList from these fields.
		/// </summary>
		PhotoInfoDataSource _dataSourcePhotoInfo = null;
		PhotoInfoDataSource _dataSourceX3fInfo = null;		
		/// <summary>
		/// Row counts set by initPhotoListInfo; they size the tables and are passed to each data
		/// source.
		/// </summary>
		int _photoListLineMax = 0;
		int _x3fListLineMax = 0;
		/// <summary>
		/// getPhotoInfo may replace these instances with the lists owned by a PhotoInfoImageBase
		/// instead of filling them.
		/// </summary>
		List<PhotoInfoData> _tblPhotoInfoList = new List<PhotoInfoData>();
		List<PhotoInfoData> _tblX3FInfoList = new List<PhotoInfoData>();
        #endregion

        #region -------- outlets --------
		[Outlet]
		CtmButton btnClipboardCopy { get; set; }

		[Outlet]
		CtmButton btnClose { get; set; }

		[Outlet]
		NSImageView imageView { get; set; }

		[Outlet]
		NSTextField lblImageRect { get; set; }

		[Outlet]
		NSTextField lblInfoFileLocTitle { get; set; }

		[Outlet]
		NSTextField lblInfoFileLocValue { get; set; }

		[Outlet]
		NSTextField lblInfoFileSizeTitle { get; set; }

		[Outlet]
		NSTextField lblInfoFileSizeValue { get; set; }

		[Outlet]
		NSTextField lblInfoFormatTitle { get; set; }

		[Outlet]
		NSTextField lblInfoFormatValue { get; set; }

		[Outlet]
		NSTextField lblInfoPictSizeTitle { get; set; }

		[Outlet]
		NSTextField lblInfoPictSizeValue { get; set; }

		[Outlet]
		NSTextField lblInfoTitle { get; set; }

		[Outlet]
		NSTextField lblNoSelectMes { get; set; }

		[Outlet]
		NSTextField lblX3fTitle { get; set; }

		[Outlet]
		CtmPhotoInfoView PhotoInfoView { get; set; }

		[Outlet]
		NSScrollView scrollAllView { get; set; }

		[Outlet]
		NSView scrollInView { get; set; }

		[Outlet]
		NSView viewNoSelect { get; set; }

		[Outlet]
		NSView viewSelect { get; set; }

		[Outlet]
		CtmPhotoInfoView X3fInfoView { get; set; }

		/// <summary>
		/// Disposes every outlet and sets its property to null. Dispose calls this last, after its
		/// own code has read the outlets; calling it earlier would leave those reads on null.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (btnClipboardCopy != null) {
				btnClipboardCopy.Dispose ();
				btnClipboardCopy = null;
			}
			if (btnClose != null) {
				btnClose.Dispose ();
				btnClose = null;
			}
			if (imageView != null) {
				imageView.Dispose ();
				imageView = null;
			}
			if (lblImageRect != null) {
				lblImageRect.Dispose ();
				lblImageRect = null;
			}
			if (lblInfoFileLocTitle != null) {
				lblInfoFileLocTitle.Dispose ();
				lblInfoFileLocTitle = null;
			}
			if (lblInfoFileLocValue != null) {
				lblInfoFileLocValue.Dispose ();
				lblInfoFileLocValue = null;
			}
			if (lblInfoFileSizeTitle != null) {
				lblInfoFileSizeTitle.Dispose ();
				lblInfoFileSizeTitle = null;
			}
			if (lblInfoFileSizeValue != null) {
				lblInfoFileSizeValue.Dispose ();
				lblInfoFileSizeValue = null;
			}
			if (lblInfoFormatTitle != null) {
				lblInfoFormatTitle.Dispose ();
				lblInfoFormatTitle = null;
			}
			if (lblInfoFormatValue != null) {
				lblInfoFormatValue.Dispose ();
				lblInfoFormatValue = null;
			}
			if (lblInfoPictSizeTitle != null) {
				lblInfoPictSizeTitle.Dispose ();
				lblInfoPictSizeTitle = null;
			}
			if (lblInfoPictSizeValue != null) {
				lblInfoPictSizeValue.Dispose ();
				lblInfoPictSizeValue = null;
			}
			if (lblInfoTitle != null) {
				lblInfoTitle.Dispose ();
				lblInfoTitle = null;
			}
			if (lblNoSelectMes != null) {
				lblNoSelectMes.Dispose ();
				lblNoSelectMes = null;
			}
			if (lblX3fTitle != null) {
				lblX3fTitle.Dispose ();
				lblX3fTitle = null;
			}
			if (PhotoInfoView != null) {
				PhotoInfoView.Dispose ();
				PhotoInfoView = null;
			}
			if (scrollAllView != null) {
				scrollAllView.Dispose ();
				scrollAllView = null;
			}
			if (scrollInView != null) {
				scrollInView.Dispose ();
				scrollInView = null;
			}
			if (viewNoSelect != null) {
				viewNoSelect.Dispose ();
				viewNoSelect = null;
			}
			if (viewSelect != null) {
				viewSelect.Dispose ();
				viewSelect = null;
			}
			if (X3fInfoView != null) {
				X3fInfoView.Dispose ();
				X3fInfoView = null;
			}
		}
        #endregion

        #region -------- Constructors --------
        // Called when created from unmanaged code
        public PhotoInfoDialogController(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public PhotoInfoDialogController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        // Call to load from the XIB/NIB file
        public PhotoInfoDialogController(List<CtmListViewItem> selectedItems) : base("PhotoInfoDialog")
        {
			// Only stored here, because the outlets are not connected until AwakeFromNib, which is
			// where the list is shown.
			_startCtmListViewList = selectedItems;
            Initialize();
        }
        
        // Shared initialization code
        void Initialize()
        {
        }
        #endregion
        
        #region -------- Finish Event --------
        /// <summary>
        /// Raised by dialogCancel after the window is closed, with null event arguments.
        /// </summary>
        internal event EventHandler Finish;
        #endregion

        //strongly typed window accessor
        public new PhotoInfoDialog Window
        {
            // The cast requires the nib's window to be a PhotoInfoDialog; any other window type
            // throws InvalidCastException.
            get { return (PhotoInfoDialog)base.Window; }
        }
        
        /// <summary>
        /// The order matters: initPhotoListInfo must run before SetPhotoInfoFile and
        /// initalizeScrollView, because both use the line counts, and with counts of 0 the tables
        /// would get zero height and zero rows.
        /// </summary>
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
			//---------->Preference
			loadPreference();
			
			// The three channels are equal, so the colour is a neutral gray; each channel is
			// divided by 255 to give the 0–1 range that FromDeviceRgba takes.
			float r = (float)0x2C;
	       	float g = (float)0x2C;
	       	float b = (float)0x2C;
			Window.BackgroundColor = NSColor.FromDeviceRgba(r/255.0f, g/255.0f, b/255.0f, 1);
			// With an `as` cast, app is null if the delegate is not an AppDelegate, and the next
			// call then throws.
			AppDelegate app = NSApplication.SharedApplication.Delegate as AppDelegate;
			app.SetupButtonImage(btnClipboardCopy, "Universal_Btn_stay.png", "Universal_Btn_rollover.png", "Universal_Btn_click.png", "");
			app.SetupButtonImage(btnClose, "Universal_Btn_stay108.png", "Universal_Btn_rollover108.png", "Universal_Btn_click108.png", "");
			// Dispose detaches these same two handlers, so a renamed handler must be changed in
			// both places.
			this.btnClipboardCopy.Activated += dialogOk;
			this.btnClose.Activated += dialogCancel;
			// Captured before SetPhotoInfoFile runs, because that call can shrink viewSelect to
			// 0×0, and a later capture would store that empty size.
			_upInfoVisibleRect = this.viewSelect.Frame;
				
			_delegate = new AboutBrirerelDialogDelegate(this);
           	Window.Delegate = _delegate;
			//---------->Multi-language support
			NSUtility.SetupResourceTxt(this.Window.ContentView.Subviews);
			NSUtility.SetupResourceTxt(this.viewNoSelect.Subviews);
			NSUtility.SetupResourceTxt(this.viewSelect.Subviews);
			//---------->initialize
			initPhotoListInfo();
			// A null list, or a list whose count is not one, shows the no-selection panel instead
			// of image data.
			SetPhotoInfoFile(_startCtmListViewList);
			initalizeScrollView();
			
			// VerticalScroller can be null when the scroll view has no vertical scroller, hence
			// the check before changing its style.
			NSScroller vScroller = this.scrollAllView.VerticalScroller;
			if (vScroller != null) {
				// Change scroll style
				vScroller.ScrollerStyle = NSScrollerStyle.Overlay;
			}
        }
        
        /// <summary>
        /// Releases the data sources, row lists, image, window delegate, button handlers and
        /// window, and then the outlets. It reads PhotoInfoView, X3fInfoView, scrollInView,
        /// imageView, _delegate and Window directly, so it expects AwakeFromNib to have run, and it
        /// does the same work whatever the value of disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
			if (PhotoInfoView.DataSource != null) {
				PhotoInfoView.DataSource.Dispose();
				PhotoInfoView.DataSource = null;
			}
			if (X3fInfoView.DataSource != null) {
				X3fInfoView.DataSource.Dispose();
				X3fInfoView.DataSource = null;
			}
			
			if(_dataSourcePhotoInfo != null){
				_dataSourcePhotoInfo.Dispose();
				_dataSourcePhotoInfo = null;
			}
			if(_dataSourceX3fInfo != null){
				_dataSourceX3fInfo.Dispose();
				_dataSourceX3fInfo = null;
			}
			_imageFileInfo = null;
			_item = null;
			// Dispose NSView
			foreach (var view in this.scrollInView.Subviews) {
				view.RemoveFromSuperview();
				view.Dispose();
			}
			// Dispose out of NSView
			foreach (var view in this.PhotoInfoView.Subviews) {
				view.RemoveFromSuperview();
				view.Dispose();
			}
			if (_startCtmListViewList != null) {
				_startCtmListViewList.Clear();
				_startCtmListViewList = null;
			}
			if (this._tblPhotoInfoList != null) {
				this._tblPhotoInfoList.Clear();
				this._tblPhotoInfoList = null;
			}
			if (this._tblX3FInfoList != null) {
				this._tblX3FInfoList.Clear();
				this._tblX3FInfoList = null;
			}
			
			if(this.imageView.Image != null)
			{
				this.imageView.Image.Dispose();
				this.imageView.Image = null;
			}
			_delegate.Dispose();
			_delegate = null;			

			// The delegate is detached from the window before the window itself is disposed below.
			Window.Delegate = null;
			if (btnClipboardCopy != null) {
				btnClipboardCopy.Activated -= dialogOk;
			}
			if (btnClose != null) {
				btnClose.Activated -= dialogCancel;
			}
			
			// The background colour created in AwakeFromNib is disposed and replaced with Clear
			// before the window is disposed.
			Window.BackgroundColor.Dispose();
			Window.BackgroundColor = NSColor.Clear;						
			Window.Dispose();
            // Outlets are released only after every step above that still reads them, and the base
            // class is disposed last.
            ReleaseDesignerOutlets();
            base.Dispose(disposing);
        }
        


		/// <summary>
		/// Inits the photo list info.
		/// </summary>
		public void initPhotoListInfo() 
		{
			// Fixed row counts for the two tables; getPhotoInfo also uses the second count to pad
			// the settings list with blank rows.
			_photoListLineMax = 22;
			_x3fListLineMax = 27;
		}
		
		//---------->Resize
		/// <summary>
		/// initalize ScrollView
		/// </summary>
		private void initalizeScrollView() 
		{
			// Adjust the dimensions of ScrollView
			float scrollPhotoHeight = (int)SCROOLVIEW_ROW_HEIGHT * _photoListLineMax;
			// With the counts from initPhotoListInfo this gives 18 × 27 = 486 points, against 396
			// for the photo list.
			float scrollX3fHeight = (int)SCROOLVIEW_ROW_HEIGHT * _x3fListLineMax;
			// Size of total height 
			nfloat allHeight = this.lblInfoTitle.Frame.Height + scrollPhotoHeight
					+ this.lblX3fTitle.Frame.Height + scrollX3fHeight +14;
			/* Frame size*/
			CGSize contentSize = this.scrollInView.Frame.Size;
			// The content view's height becomes the total computed above; its width is left
			// unchanged.
			contentSize.Height = allHeight;
			this.scrollInView.SetFrameSize(contentSize);
			// Title of exif information
			CGRect textFrame = this.lblInfoTitle.Frame;
			// AppKit places the origin at the bottom left, so layout starts from the top. With
			// 17-point labels, allHeight = 17 + 396 + 17 + 486 + 14 = 930, and the title sits at Y
			// = 930 − 17 − 2 = 911.
			textFrame.Y = allHeight - textFrame.Height - 2;
			this.lblInfoTitle.SetFrameOrigin(textFrame.Location);
			// List of exif information
			CGRect infoFrame = this.PhotoInfoView.Frame;
			infoFrame.Height = scrollPhotoHeight;
			// Each element is placed below the previous one with a 2-point gap. Continuing the
			// example: photo table Y = 911 − 396 − 2 = 513, settings title 513 − 17 − 2 = 494, and
			// settings table 494 − 486 − 2 = 6.
			infoFrame.Y = textFrame.Y - infoFrame.Height - 2;
			this.PhotoInfoView.SetFrameOrigin(infoFrame.Location);
			this.PhotoInfoView.SetFrameSize(infoFrame.Size);
			// Title of X3F information
			CGRect textFrameX3f = this.lblX3fTitle.Frame;
			textFrameX3f.Y = infoFrame.Y - textFrameX3f.Height - 2;
			this.lblX3fTitle.SetFrameOrigin(textFrameX3f.Location);
			
			// List of X3F information
			CGRect infoFrameX3f = this.X3fInfoView.Frame;
			infoFrameX3f.Height = scrollX3fHeight;
			infoFrameX3f.Y = textFrameX3f.Y - infoFrameX3f.Height - 2;
			this.X3fInfoView.SetFrameOrigin(infoFrameX3f.Location);
			this.X3fInfoView.SetFrameSize(infoFrameX3f.Size);			
			
			// Adjust visibility area
			CGPoint scrollOrigin = this.scrollInView.Frame.Location;
			// When the content is taller than the scroll view, it scrolls to the top part, which
			// starts at contentHeight − visibleHeight; 930 of content in a 500-point view scrolls
			// to Y = 430.
			if (this.scrollInView.Frame.Height > this.scrollAllView.Frame.Height) {
				scrollOrigin.Y = this.scrollInView.Frame.Height - this.scrollAllView.Frame.Height;
				this.scrollInView.ScrollPoint(scrollOrigin);
			}
			
			// Resize set of window size
			// Setting the maximum window size
			CGSize maxSize = Window.MaxSize;
			// The maximum height is the content height plus a constant 183, so with the example
			// content the window can grow to at most 1113 points.
			maxSize.Height = allHeight + 183;
			Window.MaxSize = maxSize;
			// Set the minimum window size
			CGSize minSize = Window.MinSize;
			minSize.Height = WINDOW_MIN_HEIGHT;
			Window.MinSize = minSize;
		}
				
        /// <summary>
        /// Copies the dialog contents, not confirms anything. The pasteboard is cleared first,
        /// because AppKit requires clearContents before new data is written.
        /// </summary>
        public void dialogOk(object sender, EventArgs e)
        {
			NSPasteboard pasteBoard = NSPasteboard.GeneralPasteboard;
			pasteBoard.ClearContents();
			string data = getClipboardCopyData();
			// The legacy plain-string pasteboard type name is passed as a literal.
			pasteBoard.SetStringForType(data, "NSStringPboardType");
        }
        
        /// <summary>
        /// The frame is saved before Close, so it is read while the window is still open.
        /// StopModalWithCode ends a running modal session with code 1, and Finish is raised last,
        /// once the window is closed.
        /// </summary>
        public void dialogCancel(object sender, EventArgs e)
        {
			//---------->Preference	
			savePreference();	
			NSApplication.SharedApplication.StopModalWithCode(1);
			Close();
			if (Finish != null) {
				Finish(this, null);
			}
        }
		
        /// <summary>
        /// Returns false so AppKit does not close the window by itself; dialogCancel closes it
        /// after saving the preference. The title-bar close button and the close button therefore
        /// take the same path.
        /// </summary>
        public Boolean WindowShouldClose(NSObject sender)
        {
            dialogCancel(sender, null);
            return false;
        }
        
        /// <summary>
        /// Sets the photo info file.
        /// </summary>
        /// <param name="itemList">Item list.</param>
        public void SetPhotoInfoFile(List<CtmListViewItem> itemList) 
		{	
			// A single item marked as a duplicate image returns before the lock and before
			// clearVal, so the dialog keeps showing what it showed before.
			if(itemList != null && itemList.Count == 1 && itemList[0].imageFileInfoItem.imageFileInfo.DuplicateImage)
			{
				return;
			}
			lock(syncObject)
			{
				// Runs on every path past the duplicate check, resetting the title, labels, data
				// sources and image before either branch fills them again.
				clearVal();
				if (itemList == null || itemList.Count != 1) {
					String msg = "E_STR_INFO_IMAGE_NOT_SELECT";
					// A null or empty list keeps the not-selected message; two or more items
					// switch to the multi-selection message.
					if (itemList != null && itemList.Count >= 2) {
						msg = "E_STR_INFO_IMAGE_MULTI_SELECT";
					}
					this.lblNoSelectMes.StringValue = getStringText(msg);
					// Tables still get data sources on this path, filled with PhotoInfoNoSupport
					// placeholder rows built with a null file.
					getPhotoInfoNoData();
					setTableInfo();
					// Clear image
					if(this.imageView.Image != null)
					{
						this.imageView.Image.Dispose();
						this.imageView.Image = null;
					}
					// Adjust the dimensions of the field
					this.viewNoSelect.SetFrameSize(new CGSize(_upInfoVisibleRect.Size));
					this.viewSelect.SetFrameSize(new CGSize(0.0f, 0.0f));
					// Disable the clipboard button
					this.btnClipboardCopy.Enabled = false;	
					return;
				}
				
				// Set the size of the field 
				this.viewNoSelect.SetFrameSize(new CGSize(0.0f, 0.0f));
				this.viewSelect.SetFrameSize(new CGSize(_upInfoVisibleRect.Size));			
				
				_item = itemList[0];
				_imageFileInfo = _item.imageFileInfoItem.imageFileInfo;
				string txt = getStringText("E_STR_INFO_TITLE");
				string ext = System.IO.Path.GetExtension(_imageFileInfo.FileName);
				
				// The extension check is case-sensitive, so only ".x3i" and ".X3I" match. For an
				// X3F entry inside such a file, the title uses the base name plus SortNum, for
				// example "ABC.X3I" with SortNum 2 gives "ABC_2", and the header shows dashes.
				if(ext.Equals(".x3i") || ext.Equals(".X3I")) {
					if(_imageFileInfo.FileType == EmFileType.RAW_X3F){
						string file = Path.GetFileNameWithoutExtension(_imageFileInfo.FileName) + "_" + _imageFileInfo.SortNum.ToString();
						Window.Title = txt + " - " + file;
						setHeaderValueForX3FinX3I(_imageFileInfo);
					} else{
						Window.Title = txt + " - " + Path.GetFileName(_imageFileInfo.FileName);
						setHeaderValue(_imageFileInfo);
					}
				} else {
					Window.Title = txt + " - " + Path.GetFileName(_imageFileInfo.FileName);
					setHeaderValue(_imageFileInfo);
				}
				// getPhotoInfo must fill the row lists before setTableInfo wraps them; setImage
				// comes last and may take longest.
				getPhotoInfo(_imageFileInfo, _item.Mono);
				setTableInfo();
				setImage();
				this.btnClipboardCopy.Enabled = true;	
				// Forces an immediate redraw of the window with the new contents.
				Window.Display();
			}
		}
		
		/// <summary>
		/// Gets the photo info.
		/// </summary>
		/// <returns>The photo info.</returns>
		/// <param name="imageFileInfo">Image file info.</param>
		/// <param name="bMonoFlg">If set to <c>true</c> b mono flg.</param>
		private void getPhotoInfo(ImageFileInfo imageFileInfo, bool bMonoFlg) 
		{	
			// Both lists are emptied first; a list stays empty if its build step below does not
			// succeed.
			_tblPhotoInfoList.Clear();
			_tblX3FInfoList.Clear();
			PhotoInfoImageBase photoImgBase = null;
			PhotoInfoImageBase photoImgBaseX3I = null;
			Int32 iVal = 0;
			// Reads the CanonSetting2 tag into iVal. Only JPEG, TIFF or PNG files with a value of
			// 0 use the JpegTiff classes; any other non-X3F, non-X3I file falls through to
			// PhotoInfoNoSupport.
			imageFileInfo.getTagValue(EmTagID.CanonSetting2, ref iVal);

			String orgExt = System.IO.Path.GetExtension(imageFileInfo.FileName);
			if(imageFileInfo.FileType == EmFileType.RAW_X3F) {
				// RAW_X3F: when CanSppaSelect is false, the V3 classes are used; when it is true,
				// the V4 classes are used, and checkSppaSection success picks the BRIREREL
				// variants. Each case picks Bw or Color by the mono flag.
				if(!BusinessLogic.CanSppaSelect(imageFileInfo)) {
					if (!bMonoFlg) {
						photoImgBase = new PhotoInfoX3fV3Color(_imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
					} else {
						photoImgBase = new PhotoInfoX3fV3Bw(_imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
					}	
				} else {
					bool bBrirerelFlag = false;			
					if(MainProcess.getInstance().checkSppaSection(imageFileInfo) == EmReturn._EM_RETURN_SUCCESS) {
						bBrirerelFlag = true;
					}
					if(!bBrirerelFlag) {
						if(!bMonoFlg) {
							photoImgBase = new PhotoInfoX3fV4Color(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
						}else {
							photoImgBase = new PhotoInfoX3fV4Bw(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
						}
					}else {
						if(!bMonoFlg) {
							photoImgBase = new PhotoInfoX3fV4BRIRERELColor(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
						}else {
							photoImgBase = new PhotoInfoX3fV4BRIRERELBw(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
						}
					}
				}
			} else {
				if(iVal == 0 && (imageFileInfo.FileType == EmFileType.JPEG || imageFileInfo.FileType == EmFileType.TIFF || imageFileInfo.FileType == EmFileType.PNG)) {
					if(!bMonoFlg) {
						photoImgBase = new PhotoInfoJpegTiffColor(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
					}else {
						photoImgBase = new PhotoInfoJpegTiffBw(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
					}
				} else if(imageFileInfo.FileType == EmFileType.X3I) {
					UInt32 version = 0;	
					MainProcess mainProcess = MainProcess.getInstance();
					// Reads the version from the first entry, so an X3I file needs at least one
					// entry in x3fDataList, or this index throws.
					version = imageFileInfo.x3fDataList[0].version;
					
					// Picks the first entry whose OrgIndex is 0; if none matches, idxX3F stays 0
					// and the first entry is used.
					int idxX3F = 0;
					for (int i = 0; i < imageFileInfo.x3fDataList.Count; i++) {
						if (imageFileInfo.x3fDataList[i].OrgIndex == 0) {
							idxX3F = i;
							break;
						}
					}
					// v3 or v4 or v4 Brirerel
					if(0x40000u <= version) {	// X3I V4
						if(mainProcess.checkSppaSection(imageFileInfo) == EmReturn._EM_RETURN_SUCCESS) {
							if(bMonoFlg) {
								photoImgBase = new PhotoInfoX3fV4BRIRERELBw(imageFileInfo.x3fDataList[idxX3F], PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
								// photoImgBaseX3I, built from the whole file, is only created on
								// the V4 branch with an BRIREREL section. On the other branches the
								// header and start rows passed on below stay null.
								photoImgBaseX3I = new PhotoInfoX3fV4BRIRERELBw(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
							}else{
								photoImgBase = new PhotoInfoX3fV4BRIRERELColor(imageFileInfo.x3fDataList[idxX3F], PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
								photoImgBaseX3I = new PhotoInfoX3fV4BRIRERELColor(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
							}
						}else{
							if(bMonoFlg) {
								photoImgBase = new PhotoInfoX3fV4Bw(imageFileInfo.x3fDataList[idxX3F], PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
							}else {
								photoImgBase = new PhotoInfoX3fV4Color(imageFileInfo.x3fDataList[idxX3F], PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
							}
						}						
					} else {	// X3I V3
						if(bMonoFlg) {
							photoImgBase = new PhotoInfoX3fV3Bw(imageFileInfo.x3fDataList[idxX3F], PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
						}else {
							photoImgBase = new PhotoInfoX3fV3Color(imageFileInfo.x3fDataList[idxX3F], PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
						}
					}
				} else {
					photoImgBase = new PhotoInfoNoSupport(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
				}
			}
			if(null != photoImgBase) {
				// X3I: the photo list comes from the per-entry object, with header and start rows
				// from photoImgBaseX3I. photoImgBase is then replaced by a whole-file V4 object,
				// plain or BRIREREL by checkSppaSection, for the settings list, and this happens
				// for V3 versions too.
				if(imageFileInfo.FileType == EmFileType.X3I) {
					PhotoInfoData infoDataX3FHeader = null;
					PhotoInfoData infoDataX3FStart = null;
					if(null != photoImgBaseX3I) {
						photoImgBaseX3I.createListData_PhotoInfoX3IWBCM(ref infoDataX3FHeader, ref infoDataX3FStart);
					}
					photoImgBase.createListData_PhotoInfoX3I(imageFileInfo, infoDataX3FHeader, infoDataX3FStart);
					_tblPhotoInfoList = photoImgBase.PhotoInfoList;
					if(MainProcess.getInstance().checkSppaSection(imageFileInfo) == EmReturn._EM_RETURN_SUCCESS) {
						if(bMonoFlg) {
							photoImgBase = new PhotoInfoX3fV4BRIRERELBw(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
						}else{
							photoImgBase = new PhotoInfoX3fV4BRIRERELColor(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
						}
					}else{
						if(bMonoFlg) {
							photoImgBase = new PhotoInfoX3fV4Bw(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
						}else {
							photoImgBase = new PhotoInfoX3fV4Color(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
						}
					}
					EReturnStatus status = photoImgBase.createListData_X3iInfo();
					// The settings list is replaced only on success. A null SettingInfoList
					// becomes _x3fListLineMax blank rows (27), so the table still has rows to
					// draw.
					if(status == EReturnStatus._SUCCESS){
						_tblX3FInfoList = photoImgBase.SettingInfoList;
						if (_tblX3FInfoList == null) {
							_tblX3FInfoList = new List<PhotoInfoData>();
							for (int i = 0; i < _x3fListLineMax; i++) {
								_tblX3FInfoList.Add(new PhotoInfoData());
							}
						}
					}
				} else {
					// Uses the original extension, so an X3F entry taken from an X3I file builds
					// its rows with createListData_PhotoInfoX3iInX3f.
					if(orgExt.Equals(".x3i") || orgExt.Equals(".X3I")) {
						photoImgBase.createListData_PhotoInfoX3iInX3f();
					} else {
						photoImgBase.createListData_PhotoInfo();
					}
					_tblPhotoInfoList = photoImgBase.PhotoInfoList;
					if(photoImgBase.createListData_X3fInfo() == EReturnStatus._SUCCESS) {
						_tblX3FInfoList = photoImgBase.SettingInfoList;
						if (_tblX3FInfoList == null) {
							_tblX3FInfoList = new List<PhotoInfoData>();
							for (int i = 0; i < _x3fListLineMax; i++) {
								_tblX3FInfoList.Add(new PhotoInfoData());
							}
						}
					}
				}				
			}
		}
		
		/// <summary>
		/// Gets the photo info no data.
		/// </summary>
		/// <returns>The photo info no data.</returns>
		private void getPhotoInfoNoData() 
		{	
			// Built with a null file, this yields the placeholder rows that both tables show when
			// no single image is selected.
			PhotoInfoNoSupport photoImgBase = new PhotoInfoNoSupport(null, PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
			photoImgBase.createListData_PhotoInfo();
			photoImgBase.createListData_X3fInfo();
			_tblPhotoInfoList = photoImgBase.PhotoInfoList;
			_tblX3FInfoList = photoImgBase.SettingInfoList;
		}

		/// <summary>
		/// Clears the val.
		/// </summary>
		/// <returns>The val.</returns>
		private void clearVal() 
		{	
			// Resets the title to the base text without a file name; the section title label is
			// emptied until a header method sets it again.
			string txt = getStringText("E_STR_INFO_TITLE");
			Window.Title = txt;
			this.lblInfoPictSizeValue.StringValue = "";
			this.lblInfoFileLocValue.StringValue = "";
			this.lblInfoFileSizeValue.StringValue = "";
			this.lblInfoFormatValue.StringValue = "";
			this.lblInfoTitle.StringValue = txt;
			this.lblX3fTitle.StringValue = "";
			
			if (PhotoInfoView.DataSource != null) {
				PhotoInfoView.DataSource.Dispose();
				PhotoInfoView.DataSource =  null;
			}
			if (X3fInfoView.DataSource != null) {
				X3fInfoView.DataSource.Dispose();
				X3fInfoView.DataSource = null;
			}
			
			if(this.imageView.Image != null)
			{
				this.imageView.Image.Dispose();
				this.imageView.Image = null;
			}
			
			// Only subviews whose runtime type name is exactly NSImageView are removed; subclasses
			// with other type names stay in place.
			foreach (NSView v in this.PhotoInfoView.Subviews) {
				if(v.GetType().Name =="NSImageView"){
					v.RemoveFromSuperview();
					v.Dispose();
				}
			}
		}
		
		/// <summary>
		/// Sets the header value.
		/// </summary>
		/// <returns>The header value.</returns>
		/// <param name="imageFileInfo">Image file info.</param>
		private void setHeaderValue(ImageFileInfo imageFileInfo) 
		{	
			string strVal = null;
			// A null file type goes through setTextFieldOKNG, so the label shows the unavailable
			// text instead of an empty value.
			strVal = FuncPhotoInfo.getFileType(imageFileInfo);
			setTextFieldOKNG(this.lblInfoFormatValue, strVal
								, "E_STR_INFO_FORMAT_VAL", "E_STR_INFO_NR_UNAVAILABLE");
			strVal = FuncPhotoInfo.getImageSize(imageFileInfo);
						
			setShadowFontColor(this.lblInfoPictSizeValue, "E_STR_INFO_PICT_SIZE_VAL", strVal);
			strVal = FuncPhotoInfo.getFileSize(imageFileInfo);
			setShadowFontColor(this.lblInfoFileSizeValue, "E_STR_INFO_FILE_SIZE_VAL", strVal);
			strVal = FuncPhotoInfo.getLoc(imageFileInfo);
			setShadowFontColor(this.lblInfoFileLocValue, "E_STR_INFO_FILE_LOC_VAL", strVal);
			// X3F and X3I items show the settings heading in lblX3fTitle; other items show their
			// modified date in that label instead.
			if(BusinessLogic.isX3F(_item) || BusinessLogic.isX3I(_item)) {
				setShadowLabel(this.lblX3fTitle, "E_STR_INFO_X3FSETTING");
			} else {
				strVal = FuncPhotoInfo.getDateTime(imageFileInfo);
				setShadowFontColor(this.lblX3fTitle, "E_STR_INFO_MODIFIEDDATE", strVal);
			}
		}
		
		/// <summary>
		/// Sets the header value for x3 fin x3 i.
		/// </summary>
		/// <returns>The header value for x3 fin x3 i.</returns>
		/// <param name="imageFileInfo">Image file info.</param>
		private void setHeaderValueForX3FinX3I(ImageFileInfo imageFileInfo) 
		{	
			// Every value is the non-null "-", so setTextFieldOKNG always takes its OK branch
			// here.
			string strVal = "-";
			setTextFieldOKNG(this.lblInfoFormatValue, strVal
								, "E_STR_INFO_FORMAT_VAL", "E_STR_INFO_NR_UNAVAILABLE");
			strVal = "-";					
			setShadowFontColor(this.lblInfoPictSizeValue, "E_STR_INFO_PICT_SIZE_VAL", strVal);
			strVal = "-";
			setShadowFontColor(this.lblInfoFileSizeValue, "E_STR_INFO_FILE_SIZE_VAL", strVal);
			strVal = "-";
			setShadowFontColor(this.lblInfoFileLocValue, "E_STR_INFO_FILE_LOC_VAL", strVal);
			setShadowLabel(this.lblX3fTitle, "E_STR_INFO_X3FSETTING");
		}
		
		/// <summary>
		/// Sets the table info.
		/// </summary>
		private void setTableInfo() 
		{	
			// initTableView clears both data sources and replaces the column cells before the new
			// sources are attached. The previous sources were already disposed in clearVal.
			initTableView();
			this._dataSourcePhotoInfo = new PhotoInfoDataSource(_tblPhotoInfoList, _photoListLineMax);
			PhotoInfoView.DataSource = this._dataSourcePhotoInfo;
			                      
			this._dataSourceX3fInfo = new PhotoInfoDataSource(_tblX3FInfoList, _x3fListLineMax);
			X3fInfoView.DataSource = this._dataSourceX3fInfo;		
		}
		
		/// <summary>
		/// Inits the table view.
		/// </summary>
		private void initTableView() 
		{
			PhotoInfoView.DataSource = null;
			// A single MyCellData instance is shared by every column of both tables.
			MyCellData valData = new MyCellData(" ", null);
			foreach (NSTableColumn col in PhotoInfoView.TableColumns()) {
				col.DataCell = new PotoInfoCell(valData, NSColor.Black , null, 0, 0);		
			}
			
			X3fInfoView.DataSource = null;
			foreach (NSTableColumn col in X3fInfoView.TableColumns()) {
				col.DataCell = new PotoInfoCell(valData, NSColor.Black , null, 0, 0);		
			}
		}
  		
		/// <summary>
		/// Returns an empty string when the key is not found, so callers never receive null.
		/// </summary>
		private string getStringText(string stringText)
		{
			StringTxtData valData = null;
			valData = Utility.GetStringTxt4Control(stringText);
			if (valData != null) 
			{
				return valData.Text;
			}
			return string.Empty;
		}
		
		/// <summary>
		/// Sets the shadow label.
		/// </summary>
		/// <param name="txtField">Text field.</param>
		/// <param name="stringEnum">String enum.</param>
		private void setShadowLabel(NSTextField txtField, string stringEnum) 
		{	
			StringTxtData strTxtData = null;
			// If the lookup fails, nothing is changed, and the label keeps its earlier text,
			// colour and font.
			strTxtData = Utility.GetStringTxt4Control(stringEnum);
			if(strTxtData != null ){
				txtField.StringValue = strTxtData.Text;
				txtField.TextColor = strTxtData.StringColor;
				txtField.Font = strTxtData.StringFont;
			}
		}
		
		/// <summary>
		/// Sets the color of the shadow font.
		/// </summary>
		/// <param name="txtField">Text field.</param>
		/// <param name="stringEnum">String enum.</param>
		/// <param name="stringValue">String value.</param>
		private void setShadowFontColor(NSTextField txtField, string stringEnum, string stringValue) 
		{	
			StringTxtData strTxtData = null;
			strTxtData = Utility.GetStringTxt4Control(stringEnum);
			// Colour and font are applied only when the key is found, but the text is always set.
			if(strTxtData != null ){
				txtField.TextColor = strTxtData.StringColor;
				txtField.Font = strTxtData.StringFont;
			}
			txtField.StringValue = stringValue;
		}

		/// <summary>
		/// Sets the text field OK.
		/// </summary>
		/// <returns>The text field OK.</returns>
		/// <param name="txtField">Text field.</param>
		private void setTextFieldOKNG(NSTextField txtField, string strVal, string stringEnumOK, string stringValueNG) 
		{	
			// A null value shows the text of the unavailable key; any non-null value, including an
			// empty one, is shown with the OK styling.
			if (strVal != null) {
				setShadowFontColor(txtField, stringEnumOK, strVal);
			} else {
				setShadowLabel(txtField, stringValueNG);
			}
		}
		
		/// <summary>
		/// Gets the clipboard copy data.
		/// </summary>
		/// <returns>The clipboard copy data.</returns>
        private string getClipboardCopyData()
		{	
			// Starts as null; C# treats null as empty when concatenating, so the first += yields
			// plain text. Each line has the form title, tab, value, newline.
			string strPasteVal = null;
			StringTxtData valData = null;
			valData = Utility.GetStringTxt4Control(StringTextEnums.E_STR_INFO_FILE_NAME.ToString());

			// The file name is taken from the location label's text with Path.GetFileName, so it
			// reflects what the dialog shows.
			strPasteVal += valData.Text + "\t"
				+ Path.GetFileName(this.lblInfoFileLocValue.StringValue) + Environment.NewLine;
			strPasteVal += this.lblInfoFormatTitle.StringValue + "\t"
				+ this.lblInfoFormatValue.StringValue + Environment.NewLine;
			strPasteVal += this.lblInfoPictSizeTitle.StringValue + "\t"
				+ this.lblInfoPictSizeValue.StringValue.Replace("\n", "").Replace("\r", "") + Environment.NewLine;
			strPasteVal += this.lblInfoFileSizeTitle.StringValue + "\t"
				+ this.lblInfoFileSizeValue.StringValue + Environment.NewLine;
			strPasteVal += this.lblInfoFileLocTitle.StringValue + "\t"
				+ this.lblInfoFileLocValue.StringValue + Environment.NewLine;
			
			// Reads the data sources set by setTableInfo, so SetPhotoInfoFile must have run. Rows
			// are copied only when the title and value lists have the same length.
			List<string> titleList = _dataSourcePhotoInfo.TitleList;
			List<string> dataList = _dataSourcePhotoInfo.DataList;
			if (titleList != null && dataList != null && titleList.Count == dataList.Count) {
				for (int i = 0; i < titleList.Count; i++) {
					strPasteVal += titleList[i] + "\t" +  dataList[i] + Environment.NewLine;
				}
			} // Is not processed if cannot be obtained
			valData = Utility.GetStringTxt4Control(StringTextEnums.E_STR_INFO_X3FSETTING.ToString());
			strPasteVal += valData.Text + Environment.NewLine;
			titleList = _dataSourceX3fInfo.TitleList;
			dataList = _dataSourceX3fInfo.DataList;
			if (titleList != null && dataList != null && titleList.Count == dataList.Count) {
				for (int i = 0; i < titleList.Count; i++) {
					strPasteVal += titleList[i] + "\t" +  dataList[i] + Environment.NewLine;
				} 
			} // Is not processed if cannot be obtained
			return strPasteVal;
		}
		
		/// <summary>
		/// Sets the image.
		/// </summary>
		private void setImage() 
		{	
			// Any exception in this block is caught and not rethrown, so a failed thumbnail leaves
			// the image view empty, as clearVal left it.
			try
			{
			NSImage nsImage = null;
			System.Drawing.Image image = null;
			// Use thumbnail images
			if(_item.imageFileInfoItem.imageThumb != null)
			{
				// The cached thumbnail is cloned, so disposing the working copy after conversion
				// leaves the cached image intact.
				image = (System.Drawing.Image)_item.imageFileInfoItem.imageThumb.Clone();
			}
			else{
				// Without a cached thumbnail, one is fetched through MainProcess and rotated in
				// place according to the file info.
				MainProcess.getInstance().getThumbnailImage(_item.imageFileInfoItem.imageFileInfo.FileName, ref image, _item.imageFileInfoItem.imageFileInfo);
				BusinessLogic.ImageRotate(image, _item.imageFileInfoItem.imageFileInfo);
			}
			
			// No thumbnail could be obtained, so the view stays empty.
			if(image == null){
				return;
			}
			LanveNorUtility.Log("+++ before call ToNSImage in PhotoInfoCtrler setImage()");
			nsImage = NSUtility.ToNSImage(image,_item.imageFileInfoItem.imageFileInfo);
			LanveNorUtility.Log("--- after call ToNSImage in PhotoInfoCtrler setImage()");
			// Post processing of images
			image.Dispose();
			image = null;
			// The previous NSImage is disposed before the new one is assigned, so only one image
			// is held by the view.
			if(this.imageView.Image != null)
			{
				this.imageView.Image.Dispose();
			}
			this.imageView.Image = nsImage;
			nsImage = null;
			this.imageView.Display();
			}
			catch(Exception ex)
			{
				string errMessage = ex.Message;
			}
		}
		
		/// <summary>
		/// Loads the preference.
		/// </summary>
		private void loadPreference() {	
			// Restores the full saved frame when ContainsScreen accepts the saved position;
			// otherwise it keeps the window's current Left and Top and applies only the saved
			// width and height.
			if(Utility.ContainsScreen(PhotoInfoPreference.iWindowX
							, PhotoInfoPreference.iWindowY
							, (int)Window.MinSize.Width - 12	//Margin of left and right
							, 12
							, 12
							, 12))
			{
				Window.SetFrame(new CGRect(PhotoInfoPreference.iWindowX
						, PhotoInfoPreference.iWindowY
						, PhotoInfoPreference.iWindowWidth
						, PhotoInfoPreference.iWindowHeight), true);						
			}
			else{
				Window.SetFrame(new CGRect(Window.Frame.Left
						, Window.Frame.Top
						, PhotoInfoPreference.iWindowWidth
						, PhotoInfoPreference.iWindowHeight), true);
			}
		}
		
		/// <summary>
		/// Saves the preference.
		/// </summary>
		private void savePreference() {	
			// The int casts truncate fractional points, so a frame X of 100.7 is saved as 100.
			PhotoInfoPreference.iWindowX = (int)Window.Frame.X;
			PhotoInfoPreference.iWindowY = (int)Window.Frame.Y;
			PhotoInfoPreference.iWindowWidth = (int)Window.Frame.Width;
			PhotoInfoPreference.iWindowHeight = (int)Window.Frame.Height;
		}		
    }
}
