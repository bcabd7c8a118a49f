/*
 * Sets up the main window once its nib has loaded and routes its user events. AwakeFromNib creates
 * the picture view controller, attaches handlers to the combo box, splitter, tree view, its data
 * source and the list view, then applies colors, preferences and toolbar handlers. Dispose
 * detaches those handlers again and tears the picture view down. Tree clicks, list selection and
 * toolbar commands run under the shared SyncObjectTree0 lock and refresh labels, image and toolbar
 * state. LoupeLockActive stops several of these handlers and locks parts of the window.
 */
using CoreGraphics;
using Foundation;
using System;
using AppKit;
using ObjCRuntime;
using LanveNor.Ui.Control;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.View;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.ListViewData;
using LanveNor.Common;
using LanveNor.Ui.View.CtmListViewRenderers;
using LanveNor.Ui.UiParts;

namespace LanveNor.Ui.Forms
{
	/*
	 * Routines for handling main work area
	*/
    public partial class MainWindowController : AppKit.NSWindowController, LanveNor.Ui.Control.IToolbarItemValidation
    {
        //----------------
        // initialization
        //----------------
        public override void AwakeFromNib()
        {
            // The nib's outlets are connected by the time AwakeFromNib runs, so the steps below
            // can use them.
            base.AwakeFromNib();

            // Dispose removes this subscription again.
            this.cmbTreeUpper.CmbSelectMenuItem += HandleCmbTreeUpperChanged;

            // The nib's picture box is only a placeholder: a CtmPictureBoxMwController view takes
            // its frame and becomes the scroll view's document view. If the outlet is null, no
            // controller is created here.
            if (pictureBoxMw != null)
            {
                CGRect frmRect = pictureBoxMw.Frame;
                // Only the width changes; the origin and height from the placeholder stay.
                frmRect.Width = 100;

                this.pictureBoxMwController = new CtmPictureBoxMwController();
                pictureBoxMwController.View.Frame = frmRect;

                // All three components are equal, so the color is a neutral gray at full opacity.
                float red = 0.17254902f;
                float green = 0.17254902f;
                float blue = 0.17254902f;
                NSColor backColor = NSColor.FromDeviceRgba(red, green, blue, 1.0f);

                // The as-cast gives null when the superview is not a clip view, and then the color
                // is not set.
                NSClipView clipView = pictureBoxMw.Superview as NSClipView;
                if (clipView != null)
                {
                    clipView.BackgroundColor = backColor;
                }

                // The view is added to the placeholder's superview first and then set as the
                // document view of the enclosing scroll view.
                pictureBoxMw.Superview.AddSubview(pictureBoxMwController.View);
                this.pictureBoxMw.EnclosingScrollView.DocumentView = pictureBoxMwController.View;

				// initialize CtmPictureBox ScrollView
				this.pictureBoxMwController.InitScrollView();

                // These three handlers are removed in Dispose before the controller is disposed.
                this.pictureBoxMwController.MagnificationChanged += HandleMagnificationChangedMw;
                this.pictureBoxMwController.View.PictDoubleClick += HandlePictureBoxDoubleClicked;
                this.pictureBoxMwController.View.PictDragged += HandlePictDragged;

                // Rulers start hidden.
                this.pictureBoxMwController.RulersVisible = false;

                this.pictureBoxMwController.AddObservers();
            }

            //-----------------
            // setup splitter
            //-----------------
            splitter.EndLiveResize += HandleViewDidEndLiveResize;

            //-----------------
		    // setup TreeView
            //-----------------
            NSTableColumn col = frmTreeView.TableColumns()[0];
            // A single editable TreeIconedCell becomes the data cell of the first column, so every
            // row in that column uses it.
            TreeIconedCell cell = new TreeIconedCell();
            cell.Editable = true;
            col.DataCell = cell;

		    // setup the treeview data
            OutlineViewDataSource source = new OutlineViewDataSource(this);

		    // get the root folders
		    source.SetVolume();

            // setup drag functions
            source.HandleDragFileCopy = HandleDragFileCopy;
            // Tree drag-and-drop copy and move operations come back to this controller through
            // these delegates. Dispose sets all four to null.
            source.HandleDragFileMove = HandleDragFileMove;
            source.HandleDragDirMove = HandleDragDirMove;
            source.HandleDragDirCopy = HandleDragDirCopy;

			// The source gets its reference to the tree view before it becomes the tree view's
			// data source.
			source.mCtmTreeView = frmTreeView;
            frmTreeView.DataSource = source;

            // The delegate is created with a reference back to this controller.
            frmTreeView.Delegate = new OutlineDelegate(this);
            frmTreeView.HandleTreeSingleClick += HandleTreeSingleClick;

            //-----------------
            // setup ListView
            //-----------------
            ctmListView.ItemDoubleClick += HandleListViewDoubleClicked;
            // The list view shares HandleDragFileCopy with the tree source. Dispose clears and
            // removes these hooks.
            ctmListView.SelectionChanged += HandleListViewSelectionChanged;
            ctmListView.HandleDragFileCopy = HandleDragFileCopy;
            ctmListView.OnResizeListView += HandleListViewOnResize;

            //-------------------------
            // Setup background colors
            //-------------------------
            SetupBackgrouondColors();

			// Runs after the colors are set and before the toolbar handlers are attached.
			openPreference();

			//-----------------
			// create toolbars
			//-----------------
			InitializeToolbarItems();

		    // setup the filemask on the ListView
            UpdateDisplayFilter();

		    // Both labels start empty. UpdateMainItemInfo fills them once the list selection
		    // changes.
		    lblThumbUpper.StringValue = "";
			lblThumbBottom.StringValue = "";

            // The list view receives keyboard focus when the window opens.
            Window.MakeFirstResponder(ctmListView);

            ctmListView.HandleContextMenu = this.HandleGetContextMenuListView;
            frmTreeView.HandleContextMenu = this.HandleGetContextMenuTreeView;

            // Register for mounting and unmounting notifications.
            NSWorkspace.SharedWorkspace.NotificationCenter.AddObserver(NSWorkspace.DidMountNotification, OnDidMount);
            // OnDidMount and OnDidUnmount run whenever the shared workspace reports that a volume
            // was mounted or unmounted.
            NSWorkspace.SharedWorkspace.NotificationCenter.AddObserver(NSWorkspace.DidUnmountNotification, OnDidUnmount);

            return;
        }
        /// <summary>
        /// Ignores the click arguments and fits the picture to the view through ActionFitIn.
        /// </summary>
        void HandlePictClickEventHandler(object sender, PictClickEventArgs e)
        {
            ActionFitIn();
        }

        void HandleViewDidEndLiveResize(object sender, EventArgs e)
        {
            // After a live resize ends, the splitter limit becomes two thirds of the window width.
            // For example, a window 1200 wide gives a limit of 800.
            splitter.m_fMaxPoint = Window.Frame.Width / 3 * 2;
        }
        /// <summary>
        /// Reverses the setup in AwakeFromNib and InitializeToolbarItems so the controls stop
        /// calling into this controller. It then tears down the picture view, disposes the window,
        /// releases the outlets and calls the base last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.frmToolStripTop.ItemClicked -= HandleToolbarItemClicked;
            this.frmToolStripBottom.ItemClicked -= HandleToolbarItemClicked;

            // The data source is the OutlineViewDataSource assigned in AwakeFromNib. Its drag
            // delegates are cleared so it drops its references to this controller.
            OutlineViewDataSource source = frmTreeView.DataSource as OutlineViewDataSource;
            source.HandleDragFileCopy = null;
            source.HandleDragFileMove = null;
            source.HandleDragDirMove = null;
            source.HandleDragDirCopy = null;

            ctmListView.HandleDragFileCopy = null;
            this.cmbTreeUpper.CmbSelectMenuItem -= HandleCmbTreeUpperChanged;
            this.frmTreeView.HandleTreeSingleClick -= HandleTreeSingleClick;
            ctmListView.ItemDoubleClick -= HandleListViewDoubleClicked;
            ctmListView.SelectionChanged -= HandleListViewSelectionChanged;
            ctmListView.OnResizeListView -= HandleListViewOnResize;

            // Matches the conditional creation in AwakeFromNib.
            if (pictureBoxMwController != null)
            {
                this.pictureBoxMwController.MagnificationChanged -= HandleMagnificationChangedMw;
                this.pictureBoxMwController.View.PictDoubleClick -= HandlePictureBoxDoubleClicked;
                this.pictureBoxMwController.View.PictDragged -= HandlePictDragged;

                // The view is removed from its superview before the controller is disposed. The
                // field is then set to null so later checks see it as gone.
                this.pictureBoxMwController.View.RemoveFromSuperview();
                this.pictureBoxMwController.Dispose();
                this.pictureBoxMwController = null;
            }

			this.Window.Dispose();

            // Outlets are released only after every step above that uses them.
            ReleaseDesignerOutlets();

            base.Dispose(disposing);
		}

		#region Private Methods
		//-------------------
		// private methods
		//-------------------
        private void SetupBackgrouondColors()
        {
			// The components come from hex bytes divided by 255. For example, 0x3e is 62, and
			// 62/255 gives about 0.243.
			float red   = 0x3e/255.0f;
			float green = 0x3c/255.0f;
            float blue  = 0x3b/255.0f;
            NSColor backColor = NSColor.FromDeviceRgba(red, green, blue, 1.0f);

            // tree view
            frmTreeView.BackgroundColor = backColor;
            // The tree, its bottom label and the thumbnail labels all share one background color.
            lblTreeBottom.BackgroundColor = backColor;

            // thumbnail view
            lblThumbUpper.BackgroundColor = backColor;
            lblThumbBottomDisp.BackgroundColor = backColor;

            // The list's clip view gets the same color only when the list sits inside a clip view.
            NSClipView clipView = ctmListView.Superview as NSClipView;
            if (clipView != null)
            {
                clipView.BackgroundColor = backColor;
            }
        }

        /// <summary>
        /// Localizes the header and footer labels and sizes them by CommonPreference.eCharIconSize.
        /// It then fits the tree scroll view and splitter between them. The displaySize argument is
        /// only handed on to cmbTreeUpper.
        /// </summary>
        private void SetupInnerSplitContents(ECharIconSize displaySize)
        {
            StringTxtData stringTxtData = null;

            // all labels
            NSTextField[] labels = new NSTextField[]
            {
                this.cmbTreeUpper, this.lblThumbUpper,
                this.lblTreeBottom, this.lblThumbBottom, this.lblThumbBottomDisp, null
            };

            // The array ends with a null entry, and each loop stops there, so five labels are
            // handled. Indexes 0 and 1 are the top bar, and the rest are bottom labels.
            for (int i = 0; labels[i] != null; i++)
            {
                // Each label's current text serves as the lookup key. When a match is found, the
                // label's text, color and font are replaced. A null result leaves the label as it
                // is.
                stringTxtData = LanveNor.Ui.Utilities.Utility.GetStringTxt4Control(labels[i].StringValue);
                if (stringTxtData != null)
                {
                    labels[i].StringValue  = stringTxtData.Text;
                    labels[i].TextColor    = stringTxtData.StringColor;
                    labels[i].Font         = stringTxtData.StringFont;
                }
            }

            // lblTreeBottom takes only the color and font of this entry. Its text stays as set
            // above.
            stringTxtData = LanveNor.Ui.Utilities.Utility.GetStringTxt4Control("E_STR_THUMB_DIR_CONT_MULTI");
            if (stringTxtData != null)
            {
                this.lblTreeBottom.TextColor = stringTxtData.StringColor;
                this.lblTreeBottom.Font = stringTxtData.StringFont;
            }

            // If the preference matches none of the three cases, toolbarHeight stays 0. The tree
            // scroll view then takes the full height minus 1.
            float toolbarHeight = 0;
            switch (CommonPreference.eCharIconSize)
            {
                case ECharIconSize.E_CHARICON_SIZE_MID:
                    toolbarHeight = 24f;
                    NSFont fontMd = NSFont.FromFontName(CtmToolStrip.kToolStripFontName, CtmToolStrip.kToolStripFontMidSize);

                    for (int i = 0; labels[i] != null; i++)
                    {
                        CGRect frmRect = labels[i].Frame;
                        // The two top labels are pinned to the top edge. For example, a superview
                        // 600 high with the mid size of 24 gives Y = 576. The bottom labels sit at
                        // Y = 0.
                        if (i < 2)
                        {
                            frmRect.Y = (labels[i].Superview.Bounds.Height - toolbarHeight);
                        }
                        else
                        {
                            frmRect.Y = 0;
                        }
                        frmRect.Height = toolbarHeight;

                        // lblThumbBottom is inset by one point at top and bottom. With the mid
                        // size this gives Y = 1 and a height of 22.
                        if (labels[i] == this.lblThumbBottom)
                        {
                            frmRect.Y += 1;
                            frmRect.Height -= 2;
                        }

                        labels[i].Frame = frmRect;
                        // The font is replaced only when FromFontName found it. Otherwise the
                        // localized font stays.
                        if (fontMd != null)
                        {
                            labels[i].Font = fontMd;
                        }
                    }
                    break;

                case ECharIconSize.E_CHARICON_SIZE_LARGE:
                    {
                        // The large size uses the same layout as the mid size, with a bar height
                        // of 28.
                        toolbarHeight = 28f;
                        NSFont fontLg = NSFont.FromFontName(CtmToolStrip.kToolStripFontName, CtmToolStrip.kToolStripFontLargeSize);

                        for (int i = 0; labels[i] != null; i++)
                        {
                            CGRect frmRect = labels[i].Frame;
                            if (i < 2)
                            {
                                frmRect.Y = (labels[i].Superview.Bounds.Height - toolbarHeight);
                            }
                            else
                            {
                                frmRect.Y = 0;
                            }
                            frmRect.Height = toolbarHeight;

                            if (labels[i] == this.lblThumbBottom)
                            {
                                frmRect.Y += 1;
                                frmRect.Height -= 2;
                            }

                            labels[i].Frame = frmRect;
                            if (fontLg != null)
                            {
                                labels[i].Font = fontLg;
                            }
                        }

                        break;
                    }

                case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                    // At the normal size only the combo box moves, one point lower than the other
                    // sizes would place it. A superview 600 high gives Y = 579 and a height of 20.
                    // The other labels keep their nib frames.
                    toolbarHeight = 20f;
                    for (int i = 0; labels[i] != null; i++)
                    {
                        if (labels[i] == this.cmbTreeUpper)
                        {
                            CGRect comboFrame = labels[i].Frame;
                            comboFrame.Y = labels[i].Superview.Bounds.Height - (toolbarHeight + 1);
                            comboFrame.Height = toolbarHeight;
                            labels[i].Frame = comboFrame;
                            break;
                        }
                    }
                    break;
            }

            MainWindowPreference.readXmlArrayFolderDir();

            //------------------
            // update treeview
            //------------------
            cmbTreeUpper.displaySize = displaySize;

			// get enclosing scroll view
			NSScrollView scrollView = frmTreeView.EnclosingScrollView;
			CGRect scrollViewRect = scrollView.Frame;
            // The tree scroll view fills the space between the two bars, less one point. For
            // example, 600 − 2×24 − 1 = 551. It starts just above lblTreeBottom, whose height
            // comes from the nib at the normal size.
            scrollViewRect.Height = scrollView.Superview.Bounds.Height - (toolbarHeight*2) - 1;
            scrollViewRect.Y = lblTreeBottom.Frame.Height;
			scrollView.Frame = scrollViewRect;

            //------------------
			// update splitter
            //------------------

			CGRect splitterRect = splChangeDisp.Frame;
            // The splitter takes the same vertical extent as the tree scroll view.
            splitterRect.Height = scrollViewRect.Height;
            splitterRect.Y      = scrollViewRect.Y;
			splChangeDisp.Frame = splitterRect;
        }

        /// <summary>
        /// Both toolbar strips send clicks to one handler. Dispose removes both subscriptions.
        /// </summary>
        private void InitializeToolbarItems()
        {
			this.frmToolStripTop.ItemClicked += HandleToolbarItemClicked;
			this.frmToolStripBottom.ItemClicked += HandleToolbarItemClicked;
        }



		//-------------------
		// public properties
		//-------------------
        public bool LoupeLockActive
        {
            // The getter is private, so other classes can only set the lock.
            private get { return m_bLoupeLockActive; }
            set
            {
                m_bLoupeLockActive = value;

                // While locked, the tree and the bottom strip are disabled and the picture
                // controller enters loupe lock mode. Unlocking reverses all three.
                this.frmTreeView.Enabled = !value;
                pictureBoxMwController.LoupeLockMode = value;
                this.frmToolStripBottom.Enabled = !value;

                // When locking, the whole top strip is disabled. When unlocking, UpdateEnabled
                // gets this controller, which implements IToolbarItemValidation, so each button
                // gets its own state instead of all being turned on.
                if (value)
                {
                    frmToolStripTop.Enabled = !value;
                }
                else
                {
                    // assure all button are properly enabled
                    frmToolStripTop.UpdateEnabled(this);
                }

                // XOR flips the Resizable bit, so locking removes resizing only when the bit was
                // set. Unlocking ORs the bit back in, which has no effect if it is already set.
                if (value)
                {
                    // disable zoom button of main window
                    Window.StyleMask ^= NSWindowStyle.Resizable;
                }
                else
                {
                    Window.StyleMask |= NSWindowStyle.Resizable;
                }
            }
        }


        /// <summary>
        /// Defaults to enabled and looks up the command's entry in the app delegate's enable table.
        /// A list-based check comes first, then a tree-based one. Without either, only
        /// BUTTONID_NEWREVIEW is computed and other commands stay enabled. A command with no entry
        /// is enabled.
        /// </summary>
        public bool ValidateToolbarItem(CtmToolStrip.ECommands identifier)
		{
			bool enabled = true;

            AppDelegate appDelegate = (NSApplication.SharedApplication.Delegate as AppDelegate);
            MenuEnableItemMain menuMainEnableData = appDelegate.MenuEnableTable.GetMenuEnableMainButton(identifier);

            if (menuMainEnableData != null)
            {
                if (menuMainEnableData.DelegateMainMenuCheck != null)
                {
                    enabled = menuMainEnableData.DelegateMainMenuCheck(ctmListView, LoupeLockActive);
                }
                else if (menuMainEnableData.DelegateTreeCheck != null)
                {
                    enabled = menuMainEnableData.DelegateTreeCheck(frmTreeView, LoupeLockActive);
                }
                else{
                    // silteIndex becomes 1 when the first frame check window form exists.
                    // separateIndex becomes 1 when exactly one review window is open and its image
                    // is x3i. Both values feed IsMainFileOpenNew_SEPARATE.
                    int silteIndex = 0;
                    int separateIndex = 0;

                    if (Main.MainProcess.MainProcess.getInstance().frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm != null)
                    {
                        silteIndex = 1;
                    }

                    if (appDelegate.ReviewWindowCount == 1 && appDelegate.GetTopReviewWindowController().Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.x3i)
                    {
                        separateIndex = 1;
                    }

                    if (identifier == CtmToolStrip.ECommands.BUTTONID_NEWREVIEW)
                    {
                        enabled = FuncMenuEnable.IsMainFileOpenNew_SEPARATE(ctmListView, LoupeLockActive, appDelegate.ReviewWindowCount, separateIndex, silteIndex);
                    }
                }
            }

			return enabled;
		}

        public void OnUpdateMenuItem(ref NSMenuItem anItem)
        {
            // Each item's Action selector picks which setting it shows, and its Tag holds the enum
            // value. For example, a displayOrderBy: item whose tag equals m_displayOrder gets a
            // checkmark. Items with other actions are left unchanged.
            if (anItem.Action == new ObjCRuntime.Selector("displayExtension:"))
            {
                DISPLAY_EXT ext = (DISPLAY_EXT) (int)anItem.Tag;
                anItem.State = (m_displayExt == ext ? NSCellStateValue.On : NSCellStateValue.Off);
            }
            else if (anItem.Action == new ObjCRuntime.Selector("displayProperties:"))
            {
                DISPLAY_PROP prop = (DISPLAY_PROP) (int)anItem.Tag;
                anItem.State = (m_displayProp == prop ? NSCellStateValue.On : NSCellStateValue.Off);
            }
            else if (anItem.Action == new ObjCRuntime.Selector("displayOrderBy:"))
            {
                SortColumn sortOrder = (SortColumn) (int)anItem.Tag;
                anItem.State = (m_displayOrder == sortOrder ? NSCellStateValue.On : NSCellStateValue.Off);
            }
            else if (anItem.Action == new ObjCRuntime.Selector("toggleSortOrder:"))
            {
                // The item is checked only for descending order.
                anItem.State = (m_orderReverse == SortOrder.Descending ? NSCellStateValue.On : NSCellStateValue.Off);
            }
        }

		#endregion

		#region Private Methods
		/// <summary>
		/// Sets the list thumbnails to a square of the slider value, under the tree lock.
		/// </summary>
		private void UpdateThumbnailSize(float newValue)
		{
            lock (SyncObjectTree0)
            {
                // if the ungrouped button is selected, deselect when the slider is being changed
                if (this.frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_LIST).State == NSCellStateValue.On)
                {
                    // The click turns the list button off. If the click reaches a handler that
                    // takes SyncObjectTree0 on this thread, the nested lock does not block,
                    // because Monitor locks are reentrant.
                    this.frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_LIST).PerformClick(this);
                }

                // update the item sizes
                CGSize thumbnailSize = new CGSize((int)newValue, (int)newValue);

                // The cast truncates the slider value, so 95.7 gives a 95×95 thumbnail.
                ctmListView.ThumbnailSize = thumbnailSize;
                // Outside thumbnail-only mode, the splitter position is recomputed after the size
                // change.
                if (m_eDispStatus != Common.E_DISP_THUMB_STATUS.E_DISP_THUMB)
                {
                    this.setSplitterPositionOfQuickCheck();
                }

            }			
		}
		#endregion

		#region Delegated and notification methods
		/// <summary>
		/// Pauses the file watch and background thumbnail caching and clears the cache. It then
		/// reloads the display under the lock by calling TreeSelectionDidChange directly.
		/// Afterwards it clears the picture, resumes both and shows the selected path in the combo
		/// box.
		/// </summary>
		public void HandleTreeSingleClick(object sender, EventArgs e)
		{
            AppDelegate mainWindowDel = (NSApplication.SharedApplication.Delegate as AppDelegate);

            mainWindowDel.PauseFileWatch = true;

            ctmListView.PauseBWThumbnailCache = true;
            ctmListView.ClearThumbnailCache();
            lock (SyncObjectTree0)
            {
                // With no selected row, the picture and the combo box text are left as they were.
                if (frmTreeView.SelectedRows.Count == 0)
                {
                    // With no selected row, the file watch and the thumbnail cache are resumed
                    // before returning.
                    ctmListView.PauseBWThumbnailCache = false;
                    mainWindowDel.PauseFileWatch = false;
                    return;
                }
                // don't use Tree Select Event.
                TreeSelectionDidChange(null);
            }
            // The picture is cleared after the list has been reloaded for the new folder.
            this.pictureBoxMwController.clearImage();
            ctmListView.PauseBWThumbnailCache = false;

            mainWindowDel.PauseFileWatch = false;

            // Rows that are not a FileSystemItem leave the combo text unchanged.
            FileSystemItem item = frmTreeView.ItemAtRow(frmTreeView.SelectedRow) as FileSystemItem;
            if (item != null)
            {
                string treePath = item.fullPath;
                cmbTreeUpper.SetTextField(treePath);
    		}
        }

        /// <summary>
        /// The notification argument is not used, which lets callers pass null. The display is
        /// reloaded first, so the toolbar state reflects the new items.
        /// </summary>
        public void TreeSelectionDidChange(Foundation.NSNotification notification)
 		{
            UpdateDisplayItems(true);
            // assure all button are properly enabled
            this.frmToolStripTop.UpdateEnabled(this);
 		}

        /// <summary>
        /// The command id comes from the Tag of a CtmButton or NSSlider sender. Any other sender
        /// leaves ID_NONE, which matches no case. A CtmTextStepperController sender is passed to
        /// HandleStepValueChangedMw first.
        /// </summary>
        public void HandleToolbarItemClicked(object sender, EventArgs e)
        {
            CtmButton button = sender as CtmButton;
            CtmToolStrip.ECommands menuIdent = CtmToolStrip.ECommands.ID_NONE;

            if (button != null)
            {
                menuIdent = (CtmToolStrip.ECommands)(int)button.Tag;
            }

            NSSlider slider = sender as NSSlider;
            if (slider != null)
            {
                menuIdent = (CtmToolStrip.ECommands)(int)slider.Tag;
            }

            if (sender is CtmTextStepperController)
            {
                HandleStepValueChangedMw(sender, e);
            }

            switch (menuIdent)
            {
                case CtmToolStrip.ECommands.BUTTONID_SAVE:
                    // Most commands are passed on by selector name to CallAppDelegate.
                    CallAppDelegate("saveDocument:");
                    break;

                case CtmToolStrip.ECommands.BUTTONID_INFO:
                    CallAppDelegate("showInfoPanel:");
                    break;

                case CtmToolStrip.ECommands.BUTTONID_ROTATE_L:
                    CallAppDelegate("rotateL:");
                    break;

                case CtmToolStrip.ECommands.BUTTONID_ROTATE_R:
                    CallAppDelegate("rotateR:");
                    break;

                case CtmToolStrip.ECommands.BUTTONID_SLIDESHOW:
                    {
					    // slideShow:, lockFiles: and delete: are sent to this controller only when
					    // it responds to them. Otherwise the click does nothing.
					    Selector selector = new Selector("slideShow:");
					    if (RespondsToSelector(selector))
					    {
                            PerformSelector(selector, this, 0);
					    }
                    }
                    break;

                case CtmToolStrip.ECommands.BUTTONID_PRINT:
                    CallAppDelegate("print:");
                    break;

                case CtmToolStrip.ECommands.BUTTONID_MARK:
                    CallAppDelegate("mark:");
                    break;

                case CtmToolStrip.ECommands.BUTTONID_MONOCHROME:
                    CallAppDelegate("mono:");
                    break;

                case CtmToolStrip.ECommands.BUTTONID_LOCK:
			    {
					Selector selector = new Selector("lockFiles:");
					if (RespondsToSelector(selector))
					{
                        PerformSelector(selector, this, 0);
					}
			    }
                    break;

                case CtmToolStrip.ECommands.BUTTONID_DELETE:
			    {
					Selector selector = new Selector("delete:");
					if (RespondsToSelector(selector))
					{
                        PerformSelector(selector, this, 0);
					}
                }
                    break;

                case CtmToolStrip.ECommands.BUTTONID_REVIEW:
                    CallAppDelegate("OpenDocument:");
                    break;
                case CtmToolStrip.ECommands.BUTTONID_NEWREVIEW:
                    CallAppDelegate("NewDocument:");
                    break;
                case CtmToolStrip.ECommands.BUTTONID_UPDATE:
                    CallAppDelegate("ShowUpdate:");
                    break;

                case CtmToolStrip.ECommands.SLIDERID_ZOOM:
                    // The slider's current integer value becomes the thumbnail size.
                    UpdateThumbnailSize(this.frmToolStripBottom.Slider().IntValue);
                    break;

                case CtmToolStrip.ECommands.BUTTONID_LIST:
                    // The sender is passed along so the handler can read the button's state.
                    HandleToggleRenderer(sender, e);
                    break;

                case CtmToolStrip.ECommands.BUTTONID_DISP_THUMB:
                    // The three display buttons each map to one E_DISP_THUMB_STATUS value.
                    HandleToggleDispThumb(Common.E_DISP_THUMB_STATUS.E_DISP_THUMB);
                    break;

                case CtmToolStrip.ECommands.BUTTONID_THUMB_H:
                    HandleToggleDispThumb(Common.E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL);
                    break;

                case CtmToolStrip.ECommands.BUTTONID_THUMB_V:
                    HandleToggleDispThumb(Common.E_DISP_THUMB_STATUS.E_DISP_VERTICAL);
                    break;

                case CtmToolStrip.ECommands.BUTTONID_FITIN_MW:
                    ActionFitIn();
                    break;
            }
        }

        /// <summary>
        /// The sender must be an NSButton. When it is on, the tiles renderer is used. When it is
        /// off, the default renderer returns, and the slider sets the thumbnail size unless it
        /// reads 110. For example, a slider at 150 gives 150×150, while 110 keeps the current size.
        /// </summary>
        public void HandleToggleRenderer(object sender, EventArgs e)
        {
            lock (SyncObjectTree0)
            {
                if ((sender as NSButton).State == NSCellStateValue.On)
                {
                    TilesRenderer renderer = new TilesRenderer();
                    ctmListView.SetRenderer(renderer);
                }
                else
                {
                    DefaultRenderer renderer = new DefaultRenderer();

                    int newSliderValue = this.frmToolStripBottom.Slider().IntValue;
                    if (newSliderValue != 110)
                    {
                        // The size is set before the renderer is swapped.
                        ctmListView.ThumbnailSize = new CGSize(newSliderValue, newSliderValue);
                    }

                    ctmListView.SetRenderer(renderer);
                }
            }

            // The splitter is repositioned after the lock is released, only outside thumbnail-only
            // mode.
            if (m_eDispStatus != Common.E_DISP_THUMB_STATUS.E_DISP_THUMB)
            {
                this.setSplitterPositionOfQuickCheck();
            }
        }

        /// <summary>
        /// Opens the focused item when CtmIsSFFFileExist passes and items are selected. An x3i item
        /// opens as NewXEDocument when the X3IEdit preference is set, and anything else opens as
        /// OpenDocument. Otherwise, a jpeg or x3i item without IsDortanexImage shows an info
        /// dialog, and an x3f item shows a version warning.
        /// </summary>
        public void HandleListViewDoubleClicked(object sender, ItemClickEventArgs e)
        {
            LanveNorUtility.LogDebug("+++DoubleClicked");

            AppDelegate mainWindowDel = (NSApplication.SharedApplication.Delegate as AppDelegate);

            mainWindowDel.PauseFileWatch = true;
            lock (SyncObjectTree0)
            {
                // Double clicks are ignored while loupe lock is active. Returning here skips the
                // finally below, so the file watch is resumed before returning.
                if (LoupeLockActive)
                {
                    mainWindowDel.PauseFileWatch = false;
                    return;
                }
                try
                {
                    if (BusinessLogicMenu.CtmIsSFFFileExist(ctmListView, true, false, true, false, false))
                    {
                        if (ctmListView.SelectedItems.Count != 0)
                        {
                            if (ctmListView.Items.FocusedItem != null
                                && ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.x3i
                                && IsX3IEditWondowOpen())
                                CallAppDelegate("NewXEDocument:");
                            else
                                CallAppDelegate("OpenDocument:");
                        }
                    }
                    else
                    {
                        if (ctmListView.Items.FocusedItem != null)
                        {
                            if (ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.jpeg
                                || ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.x3i)
                            {
                                if (!ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.IsDortanexImage)
                                {
                                    ErrDialog.showErrDialog(E_ErrMsgID.INF_EFFECTS_FILE_DIR, null, null, null);
                                    // Returning inside the try still runs the finally block, so
                                    // the file watch resumes.
                                    return;
                                }
                            }
                        }
                        if (ctmListView.Items.FocusedItem != null)
                        {
                            if (ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.x3f)
                            {
                                string cameraModel = null;
                                ulong processVersion = 0;
                                uint x3fVersion = 0;
                                // The file version is checked, and the file name is logged before
                                // the warning dialog appears.
                                Main.MainProcess.MainProcess.getInstance().checkX3FFileVersion(ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo, ref cameraModel, ref processVersion, ref x3fVersion);
								LanveNorUtility.Log("************ E_ERRMSG_C_16 file:" + ctmListView.Items.FocusedItem.FileName, false);
								ErrDialog.showErrDialog(E_ErrMsgID.WARN_X3FFILE_CURVER, null, null, null);
                            }
                        }
                    }
                }
                catch (LanveNorException ex)
                {
                    // The dialog shows the error id and the file name in brackets, for example
                    // "[a.x3f]". Any other exception shows a generic error dialog. In every case
                    // the finally block resumes the file watch.
                    string errorMessage = "[" + ex.strFileName + "]";
                    MessageBoxDialogOK messageBoxDialog = new MessageBoxDialogOK(ex.eErrMsgId.ToString(), errorMessage, null, true);
                    messageBoxDialog.RunModal();
                    messageBoxDialog.Dispose();
                }
                catch (Exception)
                {
                    MessageBoxDialogOK messageBoxDialog = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", E_ErrMsgID.E_ERRMSG_C_02.ToString(), null, true);
                    messageBoxDialog.RunModal();
                    messageBoxDialog.Dispose();
                }
                finally
                {
                    mainWindowDel.PauseFileWatch = false;
                }
            }
        }

        private bool IsX3IEditWondowOpen()
        {
            // Any nonzero preference value counts as open. Zero gives false.
            if (PreferenceManager.getSPhotoproXMLFileIntValue("Preference/X3IEdit") != 0)
                return true;
            return false;
        }

        /// <summary>
        /// Ignored while loupe lock is active. Otherwise it refreshes the labels, the info panel,
        /// the image, the magnification readout and the top toolbar.
        /// </summary>
        public void HandleListViewSelectionChanged(object sender, EventArgs e)
        {
            lock (SyncObjectTree0)
            {
                if (this.LoupeLockActive)
                {
                    return;
                }
                UpdateMainItemInfo();
                (NSApplication.SharedApplication.Delegate as AppDelegate).UpdatePhotoInfoPanel(false);
                initImage();
                // Read after initImage, so the readout shows the magnification of the newly loaded
                // image.
                this.frmToolStripBottom.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN_MW).FloatValue = this.pictureBoxMwController.Magnification;
                frmToolStripTop.UpdateEnabled(this);
            }
        }

        public void UpdateMainItemInfo()
        {
            CtmListView.CtmListViewSelectedItemCollection selected = ctmListView.SelectedItems;
            // With exactly one selected item, the upper label shows its details and the bottom
            // label uses the single-image keys. With zero or several items, the upper label is
            // empty and the bottom label uses the multi-image keys.
            if (selected.Count == 1)
            {
                this.lblThumbUpper.StringValue = FuncPhotoInfo.GetItemString(selected[0], false);
                this.lblThumbBottom.StringValue = BusinessLogic.GetSelectedCountAndTotalSizeString(selected, "E_STR_THUMB_SEL_IMAGE_SINGLE", "E_STR_THUMB_SEL_IMAGE_SIZE");
            }
            else
            {
                this.lblThumbUpper.StringValue = "";
                this.lblThumbBottom.StringValue = BusinessLogic.GetSelectedCountAndTotalSizeString(selected, "E_STR_THUMB_SEL_IMAGE_MULTI", "E_STR_THUMB_SEL_IMAGE_SIZE");
            }
        }

        /// <summary>
        /// Outside thumbnail-only mode, resets the open item's image size and reloads the image.
        /// When no item is open, nothing happens.
        /// </summary>
        public void UpdateReviewWindowRotate()
        {
            if (m_eDispStatus != Common.E_DISP_THUMB_STATUS.E_DISP_THUMB)
            {
                CtmListViewItem ctmListViewOpenItem = GetCtmListViewOpenItem();

                if (ctmListViewOpenItem == null)
                {
                    return;
                }

                ctmListViewOpenItem.ResetImageSize();
                initImage();
            }
        }
        #endregion

	}   // MainWindowController
} // LanveNor.Ui.Forms namespace
