/*
 * Sets up and drives the main browser page: the folder tree, the thumbnail list, a main and a sub
 * picture box for image comparison, and two toolbars. AfterInitializeComponent wires the controls,
 * builds the hidden compare-switch buttons and hooks every event handler. It reads controls such
 * as cmbTreeUpper and folderTreeView without null checks, so those must already exist when it
 * runs. Toolbar clicks are turned into commands and either passed to the app delegate as selector
 * strings or handled here. A tree click resets the comparison state and reloads the list.
 * LoupeLockActive disables input and maximizing while a loupe window is open.
 */
using System;
using System.Threading;
using System.Collections.Generic;

using Foundation;
using Microsoft.Maui.Controls;
using UIKit;

using CoreGraphics;

using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Ui.View.CtmListViewRenderers;
using LanveNor.Ui.Utilities;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.FileIOManager;
namespace LanveNor.Ui.Forms
{
	[Microsoft.Maui.Controls.Xaml.XamlFilePath ("MainWindow.xaml")]
	public partial class MainWindow : Microsoft.Maui.Controls.ContentPage, IWindowDelegate, IToolbarItemValidation
	{
        #region "Event"
        /// <summary>
        /// Both picture boxes are set up the same way and share HandleCompareOverrapChangeButton,
        /// HandleMagnificationChangedMw, HandlePictureBoxOneClicked and HandlePictDragged, so those
        /// handlers must use the sender to tell the boxes apart. Only DispRectUpdated gets a
        /// separate handler for each box, and only the main box sets isCtmPictureBoxMw to true.
        /// </summary>
        public void AfterInitializeComponent()
        {
            cmbTreeUpper.CmbSelectMenuItem += HandleCmbTreeUpperChanged;
            if (pictureBoxMw != null)
            {
                Microsoft.Maui.Graphics.Rect r = pictureBoxMw.Frame;
                r.Width = 100;
                pictureBoxMw.Frame = r;
                pictureBoxMw.BackgroundColor = Microsoft.Maui.Graphics.Color.FromRgba(44f / 255f, 44f / 255f, 44f / 255f, 1f);

                compOverrollChangeMwBtn = new CtmButton { WidthRequest = 50, HeightRequest = 15};
                compOverrollChangeMwBtn.Activated += HandleCompareOverrapChangeButton;

                boxViewForChangeBtn = new BoxView { Color = Microsoft.Maui.Graphics.Color.FromRgba(64, 64, 64, 64)};
                pictureBoxMw.AbsLayout.Add(boxViewForChangeBtn);
                pictureBoxMw.AbsLayout.SetLayoutBounds(boxViewForChangeBtn, new Microsoft.Maui.Graphics.Rect(5, 5, 56, 21));
                pictureBoxMw.AbsLayout.SetLayoutBounds(compOverrollChangeMwBtn, new Microsoft.Maui.Graphics.Rect(8, 8, 50, 15));
                (UIApplication.SharedApplication.Delegate as AppDelegate).SetupButtonImage(compOverrollChangeMwBtn, "switch.png", "switch.png", "switch.png", "switch.png");
                boxViewForChangeBtn.IsVisible = false;
                compOverrollChangeMwBtn.IsVisible = false;
                var sv = pictureBoxMw.EnclosingScrollView;
                pictureBoxMw.InitScrollView();
                pictureBoxMw.MagnificationChanged += HandleMagnificationChangedMw;
                pictureBoxMw.AbsLayout.Children.Add(compOverrollChangeMwBtn);
                pictureBoxMw.PictOneClick += HandlePictureBoxOneClicked;
                pictureBoxMw.isCtmPictureBoxMw = true;
                pictureBoxMw.isSelectedPictureBox = true;
                pictureBoxMw.IsFitIn = true;

                pictureBoxMw.DispRectUpdated += HandleDispRectChanged4Mw;
                pictureBoxMw.PictDragged += HandlePictDragged;
                pictureBoxMw.RulersVisible = false;
                pictureBoxMw.AddObservers();
                sv.HorizontalScrollBarVisibility = ScrollBarVisibility.Never;
                sv.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
            }
            if (pictureBoxSubMw != null)
            {
                Microsoft.Maui.Graphics.Rect r = pictureBoxSubMw.Frame;
                r.Width = 100;
                pictureBoxSubMw.Frame = r;
                pictureBoxSubMw.BackgroundColor = Microsoft.Maui.Graphics.Color.FromRgba(44f / 255f, 44f / 255f, 44f / 255f, 1f);

                compOverrollChangeSubBtn = new CtmButton { WidthRequest = 50, HeightRequest = 15};
                compOverrollChangeSubBtn.Activated += HandleCompareOverrapChangeButton;

                boxViewForSubChangeBtn = new BoxView { Color = Microsoft.Maui.Graphics.Color.FromRgba(64, 64, 64, 64)};
                pictureBoxSubMw.AbsLayout.Add(boxViewForSubChangeBtn);
                pictureBoxSubMw.AbsLayout.SetLayoutBounds(boxViewForSubChangeBtn, new Microsoft.Maui.Graphics.Rect(5, 5, 56, 21));
                pictureBoxSubMw.AbsLayout.SetLayoutBounds(compOverrollChangeSubBtn, new Microsoft.Maui.Graphics.Rect(8, 8, 50, 15));
                (UIApplication.SharedApplication.Delegate as AppDelegate).SetupButtonImage(compOverrollChangeSubBtn, "switch.png", "switch.png", "switch.png", "switch.png");
                boxViewForSubChangeBtn.IsVisible = false;
                compOverrollChangeSubBtn.IsVisible = false;
                var sv = pictureBoxSubMw.EnclosingScrollView;
                pictureBoxSubMw.AbsLayout.Children.Add(compOverrollChangeSubBtn);
                pictureBoxSubMw.InitScrollView();
                pictureBoxSubMw.MagnificationChanged += HandleMagnificationChangedMw;
                pictureBoxSubMw.PictOneClick += HandlePictureBoxOneClicked;
                pictureBoxSubMw.PictDragged += HandlePictDragged;
                pictureBoxSubMw.DispRectUpdated += HandleDispRectChanged4Sub;
                pictureBoxSubMw.isCtmPictureBoxMw = false;
                pictureBoxSubMw.isSelectedPictureBox = true;
                pictureBoxSubMw.IsFitIn = true;
                pictureBoxSubMw.RulersVisible = false;
                pictureBoxSubMw.AddObservers();
                sv.HorizontalScrollBarVisibility = ScrollBarVisibility.Never;
                sv.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
            }

            if (splCmpDisp != null)
            {
                splCmpDisp.splitterThin = 0f;
                splCmpDisp.Subviews = new List<Microsoft.Maui.Controls.View>();
                splCmpDisp.Subviews.Add(cmpView0);
                splCmpDisp.Subviews.Add(cmpView1);
                splCmpDisp.Subviews[0].IsVisible = true;
                splCmpDisp.Subviews[1].IsVisible = false;
                splCmpDisp.absLayout = splitterThumbLayout;

            }
            if (splChangeDisp != null)
            {
                splChangeDisp.Subviews = new List<Microsoft.Maui.Controls.View>();
                splChangeDisp.Subviews.Add(splCmpDisp);
                splChangeDisp.Subviews.Add(ScrollViewForList);
                splChangeDisp.absLayout = splChangeDispLayout;
            }

            folderTreeView.mainWindowController = this;
            ctmListView.Frame = new CGRect(0, 0, 612, 208);
            ctmListView.ItemDoubleClick += HandleListViewDoubleClicked;
            ctmListView.SelectionChanged += HandleListViewSelectionChanged;
            ctmListView.OnResizeListView += HandleListViewOnResize;
            SetupBackgrouondColors();
            openPreference();
            InitializeToolbarItems();
            UpdateDisplayFilter();
            lblThumbUpper.Text = "";
            lblThumbBottom.Text = "";
            ctmListView.SetContextMenu();

            m_preDisplayRatio = E_ZOOM_SIZE.E_ZOOM_SIZE_25_NEW;
            ctmListView.isImageCompareSyncMode = true;

        }
        /// <summary>
        /// Fits only the main picture box, never the sub box.
        /// </summary>
        private void HandlePictClickEventHandler(object sender, PictClickEventArgs e)
        {
            ActionFitIn();
        }
        private void HandleViewDidEndLiveResize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each channel is 64/255, about 0.251, in Display P3. The layer colour is copied as well
        /// so the backing CALayer matches the view.
        /// </summary>
        private void SetupBackgrouondColors()
        {
            byte backgroundColorR = 64;
            byte backgroundColorG = 64;
            byte backgroundColorB = 64;
            ctmListView.BackgroundColor = UIColor.FromDisplayP3(backgroundColorR / 255.0f, backgroundColorG / 255.0f, backgroundColorB / 255.0f, 1.0f);
            ctmListView.Layer.BackgroundColor = ctmListView.BackgroundColor.CGColor;

        }

        /// <summary>
        /// The displaySize argument only reaches cmbTreeUpper. Label sizing follows
        /// CommonPreference.eCharIconSize instead.
        /// </summary>
        private void SetupInnerSplitContents(ECharIconSize displaySize)
        {
            LanveNor.Manager.PreferenceManager.StringTxtData tmpTxtData = null;

            // The loops stop at the null entry, not at the array length. A new label must go
            // before the null; without it they run past the end and throw.
            Microsoft.Maui.Controls.Label[] lblsAry = {
                lblThumbUpper,
                lblTreeBottom,
                lblThumbBottom,
                lblThumbBottomDisp,
                null    // marker
            };

            for (int i = 0; lblsAry[i] != null; i++)
            {
                // The label's current text is the lookup key and is then replaced by the result. A
                // second call would look up the already replaced text, and a label with no match
                // keeps its text and style.
                tmpTxtData = Utility.GetStringTxt4Control(lblsAry[i].Text);
                if (tmpTxtData != null)
                {
                    lblsAry[i].Text = tmpTxtData.Text;
                    lblsAry[i].TextColor = tmpTxtData.StringColor;
                    lblsAry[i].FontFamily = tmpTxtData.StringFont.Family;
                    lblsAry[i].FontSize = tmpTxtData.StringFont.Size;
                }
            }
            // multi-selected folder message
            tmpTxtData = Utility.GetStringTxt4Control("E_STR_THUMB_DIR_CONT_MULTI");
            if (tmpTxtData != null)
            {
                lblTreeBottom.TextColor = tmpTxtData.StringColor;
                lblTreeBottom.FontFamily = tmpTxtData.StringFont.Family;
                lblTreeBottom.FontSize = tmpTxtData.StringFont.Size;
            }

            float height = 0;

            // MID uses a height of 24 and LARGE a height of 28. NORMAL and any other value leave
            // the frames and fonts as they are.
            switch (CommonPreference.eCharIconSize)
            {
                case ECharIconSize.E_CHARICON_SIZE_MID:
                    height = 24;
                    Microsoft.Maui.Font testFontMid = Microsoft.Maui.Font.OfSize(LanveNor.Ui.Control.CtmToolStrip.kToolStripFontName, LanveNor.Ui.Control.CtmToolStrip.kToolStripFontMidSize);

                    for (int i = 0; lblsAry[i] != null; i++)
                    {
                        Microsoft.Maui.Graphics.Rect r = lblsAry[i].Frame;
                        // The first two labels (lblThumbUpper, lblTreeBottom) are pinned to their
                        // own bottom edge. For example, with a bounds height of 30 and MID, Y = 30
                        // - 24 = 6. The other labels sit at Y = 0.
                        if (i < 2)
                        {
                            r.Y = lblsAry[i].Bounds.Height - height;
                        }
                        else
                        {
                            r.Y = 0;
                        }
                        r.Height = height;
                        // lblThumbBottom is inset by one pixel at the top and the bottom, so with
                        // MID it ends up with Y = 1 and a height of 22.
                        if (lblsAry[i] == lblThumbBottom)
                        {
                            r.Y += 1;
                            r.Height -= 2;
                        }
                        lblsAry[i].Frame= r;
                        // The toolbar font replaces the label font only when OfSize gave something
                        // other than the default font.
                        if (testFontMid != Microsoft.Maui.Font.Default)
                        {
                            lblsAry[i].FontFamily = testFontMid.Family;
                            lblsAry[i].FontSize = testFontMid.Size;
                        }
                    }
                    break;
                case ECharIconSize.E_CHARICON_SIZE_LARGE:
                    height = 28;
                    Microsoft.Maui.Font testFontLarge = Microsoft.Maui.Font.OfSize(LanveNor.Ui.Control.CtmToolStrip.kToolStripFontName, LanveNor.Ui.Control.CtmToolStrip.kToolStripFontLargeSize);

                    for (int i = 0; lblsAry[i] != null; i++)
                    {
                        Microsoft.Maui.Graphics.Rect r = lblsAry[i].Frame;
                        if (i < 2)
                        {
                            r.Y = lblsAry[i].Bounds.Height - height;
                        }
                        else
                        {
                            r.Y = 0;
                        }
                        r.Height = height;
                        if (lblsAry[i] == lblThumbBottom)
                        {
                            r.Y += 1;
                            r.Height -= 2;
                        }
                        lblsAry[i].Frame = r;
                        if (testFontLarge != Microsoft.Maui.Font.Default)
                        {
                            lblsAry[i].FontFamily = testFontLarge.Family;
                            lblsAry[i].FontSize = testFontLarge.Size;
                        }
                    }
                    break;
                case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                    height = 20;

                    for (int i = 0; lblsAry[i] != null; i++)
                    {
                    }
                    break;
            }
            // The stored folder list is read before the combo rebuilds its drop-down menu from it.
            MainWindowPreference.readXmlArrayFolderDir();
            cmbTreeUpper.displaySize = displaySize;
            cmbTreeUpper.RightPos = cmbTreeUpper.WidthRequest;
            cmbTreeUpper.AfterInitializeComponent();
            cmbTreeUpper.UpdateDropDownMenu();

        }
        /// <summary>
        /// Both toolbars share one handler, which tells commands apart by the sender's Tag.
        /// </summary>
        private void InitializeToolbarItems()
        {
            frmToolStripTop.ItemClicked += HandleToolbarItemClicked;
            frmToolStripBottom.ItemClicked += HandleToolbarItemClicked;
        }

        #endregion

        #region "Access"
        private const int kCollectionBehaviorFullScreenPrimary = 128;
        private const int kCollectionBehaviorFullScreenNone = 512;

        /// <summary>
        /// Setting this also locks or unlocks the tree, both picture boxes, the toolbars and the
        /// window's maximize behaviour.
        /// </summary>
        public bool LoupeLockActive
        {
            set
            {
                if (ctmListView != null)
                {
                    // Loupe Windowを出している時のListViewはアプリケーション外の
                    // Loupe WindowをActiveにさせてしまうため、Loupe Window起動中には
                    // 選択ボックスを表示しない。
                    ctmListView.bLoupeLock = value;
                }
                m_bLoupeLockActive = value;
                // The tree and the bottom toolbar simply follow the lock. The top toolbar is
                // disabled on lock, but on unlock its items are recomputed through UpdateEnabled
                // instead of all being enabled.
                folderTreeView.IsEnabled = !value;
                pictureBoxMw.LoupeLockMode = value;
                pictureBoxSubMw.LoupeLockMode = value;
                frmToolStripBottom.Enabled = !value;
                if (value)
                {
                    frmToolStripTop.Enabled = !value;
                }
                else
                {

                    frmToolStripTop.UpdateEnabled(this);
                }
                if (value)
                {
                    // Loupe Window起動中はウィンドウをmaximizeさせない(togglefullscreenで
                    // Full Screen 相当にさせればよい)
                    long styleMask = MacOSUtilsMgr.GetWindowStyleMask(_uiw);
                    // Clears the value-8 bit of the style mask on lock; the unlock branch sets the
                    // same bit back.
                    styleMask = (styleMask & ~8L);
                    MacOSUtilsMgr.SetWindowStyleMask(_uiw, styleMask);
                    MacOSUtilsMgr.SetCollectionBehavior(_uiw, kCollectionBehaviorFullScreenNone);
                }
                else
                {
                    // Loupe Window起動中はウィンドウをmaximizeさせない(togglefullscreenで
                    // Full Screen 相当にさせればよい)
                    long styleMask = MacOSUtilsMgr.GetWindowStyleMask(_uiw);
                    styleMask = (styleMask | 8);
                    MacOSUtilsMgr.SetWindowStyleMask(_uiw, styleMask);
                    MacOSUtilsMgr.SetCollectionBehavior(_uiw, kCollectionBehaviorFullScreenPrimary);
                }
            }
            // The getter is private and is read by ValidateToolbarItem.
            private get
            {
                return (m_bLoupeLockActive);
            }
        }

        /// <summary>
        /// Starts at true, so an identifier with no enable-table entry stays enabled. A main-menu
        /// check delegate is used first. An entry with only a tree check is disabled. Otherwise
        /// only BUTTONID_NEWREVIEW is recomputed, and every other identifier stays true.
        /// </summary>
        public bool ValidateToolbarItem(CtmToolStrip.ECommands identifier)
        {
            bool ret = true;
            var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
            var itemMenuEnable = appDelegate.MenuEnableTable.GetMenuEnableMainButton(identifier);
            if (itemMenuEnable != null)
            {
                if (itemMenuEnable.DelegateMainMenuCheck != null)
                {
                    ret = itemMenuEnable.DelegateMainMenuCheck(ctmListView, LoupeLockActive);
                }
                else if (itemMenuEnable.DelegateTreeCheck != null)
                {
                    ret = false;
                }
                else
                {
                    int isUpper = 0;
                    int isLower = 0;
                    // isUpper is 1 when the first frame-check window slot holds a form.
                    if (LanveNor.Main.MainProcess.MainProcess.getInstance().frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm != null)
                    {
                        isUpper = 1;
                    }
                    // isLower is 1 only when exactly one review window is open and its file type
                    // is X3F.
                    if (appDelegate.ReviewWindowCount == 1
                        && appDelegate.GetTopReviewWindowController().Item.imageFileInfoItem.imageFileInfo.FileType == LanveNor.Manager.FileIOManager.EmFileType.EmFileTypeX3F)
                    {
                        isLower = 1;
                    }
                    if (identifier == CtmToolStrip.ECommands.BUTTONID_NEWREVIEW)
                    {
                        ret = FuncMenuEnable.IsMainFileOpenNew_SEPARATE(ctmListView, LoupeLockActive, appDelegate.ReviewWindowCount, isLower, isUpper);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Thumbnail sizing only works with the default renderer, so an active list button is
        /// clicked to switch back first.
        /// </summary>
        private void UpdateThumbnailSize(float newValue)
        {
            if (frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_LIST).State == true)
            {
                // switch back to default renderer since thumbnail size only support there
                frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_LIST).PerformClick(this);
            }

            // The float is cut to an integer square, so a slider value of 123.7 gives a 123x123
            // thumbnail.
            Microsoft.Maui.Graphics.Size commonSize = new Microsoft.Maui.Graphics.Size((int)newValue, (int)newValue);
            ctmListView.ThumbnailSize = (CGSize)commonSize;

            ctmListView.Refresh();

            // The quick-check splitter is repositioned for every display mode except
            // thumbnail-only.
            if (m_eDispStatus != E_DISP_THUMB_STATUS.E_DISP_THUMB)
            {
                setSplitterPositionOfQuickCheck();
            }
        }
        #endregion

        #region "Methods"
        /// <summary>
        /// File watching, background thumbnail caching and display are paused, and the cache is
        /// cleared before reloading. If the tree has no selection, all three pauses are lifted
        /// again and nothing else changes.
        /// </summary>
        public void HandleTreeSingleClick(object sender, EventArgs e)
        {
            var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;

            appDelegate.PauseFileWatch = true;

            // don't populate thumbnails that are about to be deleted
            ctmListView.PauseBWThumbnailCache = true;
            ctmListView.ClearThumbnailCache();

            ctmListView.PauseDisplay = true;

            // if there is no selected row, don't do anything
            if (folderTreeView.SelectedRows.Count == 0)
            {
                ctmListView.PauseDisplay = false;
                ctmListView.PauseBWThumbnailCache = false;
                appDelegate.PauseFileWatch = false;
                return;
            }

            // Reloads the list items and refreshes the top toolbar before the comparison state is
            // reset.
            TreeSelectionDidChange(null);

            LanveNorUtility.Log("end TreeSelectionDidChange", false);

            pictureBoxMw.clearImage();
            LanveNorUtility.Log("end pictureBoxMw.clearImage", false);
            pictureBoxSubMw.clearImage();
            LanveNorUtility.Log("end pictureBoxSubMw.clearImage", false);

            // After a reload only the main box is selected, and every list item loses both its
            // main and its sub selection.
            pictureBoxMw.isSelectedPictureBox = true;
            pictureBoxSubMw.isSelectedPictureBox = false;
            foreach (var item in ctmListView.Items)
            {
                item.SelectedNonRefresh = false;
                item.SelectedSub = false;
            }
            // Comparison is fully turned off: the list flags, the sync button, the compare slider
            // (reset to 0) and the app delegate's mode are all set to none.
            ctmListView.isImageCompareMode = false;
            ctmListView.isImageCompareSyncMode = false;
            frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_IMAGE_COMPARE_SYNC).Enabled = false;
            frmToolStripBottom.ImageCompareController().Enabled(false);
            LanveNorUtility.Log("end frmToolStripBottom.ImageCompareController().Enabled(false)", false);
            frmToolStripBottom.ImageCompareController().IntValue = 0;
            appDelegate.ChangedCompareMode(E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_NONE);
            LanveNorUtility.Log("end appDelegate.ChangedCompareMode(E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_NONE)", false);

            // Image Compare Mode Disable
            frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_IMAGE_COMPARE).State = false;
            // With both paths cleared, the picture area shows the "image not selected" message
            // instead of an image.
            mainPath = null;
            LanveNorUtility.Log("end mainPath = null", false);
            subPath = null;
            LanveNorUtility.Log("end subPath = null", false);
            lblPictBoxErrMsg.Text = getStringText("E_STR_INFO_IMAGE_NOT_SELECT");
            lblPictBoxErrMsg.IsVisible = true;
            m_eImageCompareMode = E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_NONE;

            // Caching and file watching resume only after all the state above has been reset.
            ctmListView.PauseBWThumbnailCache = false;

            appDelegate.PauseFileWatch = false;

            // The path combo shows the selected folder's full path only if the tree returns a
            // selected item.
            var selectedItem = folderTreeView.SelectedItem;
            if(selectedItem != null)
            {
                string f_path = selectedItem.fullPath;
                cmbTreeUpper.SetTextField(f_path);
                LanveNorUtility.Log("end cmbTreeUpper.SetTextField", false);
            }
        }


        /// <summary>
        /// The notification argument is not read, so callers pass null.
        /// </summary>
        public void TreeSelectionDidChange(NSNotification notification)
        {
            UpdateDisplayItems(true);
            frmToolStripTop.UpdateEnabled(this);
        }

        /// <summary>
        /// The command comes from the Tag of a CtmButton or a CtmSlider2; any other sender keeps
        /// ID_NONE and reaches the default branch. A CtmTextStepper first runs
        /// HandleStepValueChangedMw and then still goes through the switch.
        /// </summary>
        public async void HandleToolbarItemClicked(System.Object sender, System.EventArgs e)
        {
            CtmButton btn = sender as CtmButton;
            CtmToolStrip.ECommands eCommand = LanveNor.Ui.Control.CtmToolStrip.ECommands.ID_NONE;
            if (btn != null)
            {
                eCommand = (CtmToolStrip.ECommands)btn.Tag;
            }
            CtmSlider2 slider = sender as CtmSlider2;
            if(slider != null) {
                eCommand = (CtmToolStrip.ECommands)slider.Tag;
            }
            if (sender is LanveNor.Ui.UiParts.CtmTextStepper)
            {
                HandleStepValueChangedMw(sender, e);
            }
            _ = Handler?.PlatformView;
            switch(eCommand)
            {
                // These commands are passed to the app delegate as selector strings.
                case CtmToolStrip.ECommands.BUTTONID_SAVE:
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
                    CallAppDelegate("slideShow:");
                    break;
                case CtmToolStrip.ECommands.BUTTONID_PRINT:
                    CallAppDelegate("ShowPrintDialog:");
                    break;
                case CtmToolStrip.ECommands.BUTTONID_MARK:
                    CallAppDelegate("mark:");
                    break;
                case CtmToolStrip.ECommands.BUTTONID_MONOCHROME:
                    CallAppDelegate("mono:");
                    break;
                case CtmToolStrip.ECommands.BUTTONID_LOCK:
                    CallAppDelegate("lockFiles:");
                    break;
                case CtmToolStrip.ECommands.BUTTONID_DELETE:
                    CallAppDelegate("delete:");
                    break;
                case CtmToolStrip.ECommands.BUTTONID_REVIEW:
                    CallAppDelegate("openDocument:");
                    break;
                case CtmToolStrip.ECommands.BUTTONID_NEWREVIEW:
                    CallAppDelegate("newDocument:");
                    break;
                case CtmToolStrip.ECommands.BUTTONID_UPDATE:
                    CallAppDelegate("showUpdate:");
                    break;
                case CtmToolStrip.ECommands.SLIDERID_ZOOM:
                    UpdateThumbnailSize(frmToolStripBottom.Slider().Value);
                    break;
                case CtmToolStrip.ECommands.BUTTONID_LIST:
                    HandleToggleRenderer(sender, e);
                    break;
                case CtmToolStrip.ECommands.BUTTONID_DISP_THUMB:
                    HandleToggleDispThumb(E_DISP_THUMB_STATUS.E_DISP_THUMB);
                    break;
                case CtmToolStrip.ECommands.BUTTONID_THUMB_H:
                    HandleToggleDispThumb(E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL);
                    break;
                case CtmToolStrip.ECommands.BUTTONID_THUMB_V:
                    HandleToggleDispThumb(E_DISP_THUMB_STATUS.E_DISP_VERTICAL);
                    break;
                // The selected box is fitted first. The other box follows only in compare-sync
                // mode.
                case CtmToolStrip.ECommands.BUTTONID_FITIN_MW:
                    if (pictureBoxMw.isSelectedPictureBox)
                    {
                        ActionFitIn();
                        if (m_imageCompareSyncMode == true)
                        {
                            ActionFitInForSubWindow();
                        }
                    }
                    else
                    {
                        ActionFitInForSubWindow();
                        if (m_imageCompareSyncMode == true)
                        {
                            ActionFitIn();
                        }
                    }
                    break;
                case CtmToolStrip.ECommands.BUTTONID_IMAGE_COMPARE:
                    HandleToggleImageCompare(sender, e);
                    break;
                case CtmToolStrip.ECommands.BUTTONID_IMAGE_COMPARE_SYNC:
                    HandleToggleImageCompareSync(sender, e);
                    break;
                case CtmToolStrip.ECommands.BUTTONID_ORIGINAL_SIZE:
                    // The zoom is reset to 25% on both boxes before the selected box is zoomed to
                    // level 0.
                    pictBoxMainAndSub(E_ZOOM_SIZE.E_ZOOM_SIZE_25_NEW, true, true);
                    if (pictureBoxMw.isSelectedPictureBox)
                    {
                        ZoomPictBox(0);
                        if (m_imageCompareSyncMode == true)
                        {
                            // While the sub box is zoomed, its DispRectUpdated handler is detached
                            // so HandleDispRectChanged4Sub does not run for that zoom. The branch
                            // below does not detach the main box's handler.
                            pictureBoxSubMw.DispRectUpdated -= HandleDispRectChanged4Sub;
                            ZoomPictBoxForSubWindow(0);
                            pictureBoxSubMw.DispRectUpdated += HandleDispRectChanged4Sub;
                        }
                    }
                    else
                    {
                        ZoomPictBoxForSubWindow(0);
                        if (m_imageCompareSyncMode == true)
                        {
                            ZoomPictBox(0);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The renderer swap runs inside SemaphoreTree0. The sender must be a CtmButton, because
        /// its State chooses the renderer: false gives the default renderer and true gives tiles.
        /// </summary>
        public void HandleToggleRenderer(object sender, EventArgs e)
        {
            // Mutex
            SemaphoreTree0.Wait();
            if ((sender as CtmButton).State == false)
            {
                // switch to default renderer
                DefaultRenderer renderer = new DefaultRenderer();
                int intValue = (int)frmToolStripBottom.Slider().Value;
                // A slider value of 110 leaves the current thumbnail size unchanged; any other
                // value, such as 150, sets a 150x150 size.
                if (intValue != 110)
                {
                    ctmListView.ThumbnailSize = new CGSize((float)intValue, (float)intValue);
                }
                ctmListView.SetRenderer(renderer);
            }
            else
            {
                TilesRenderer renderer = new TilesRenderer();
                ctmListView.SetRenderer(renderer);
            }
            SemaphoreTree0.Release();

            if (m_eDispStatus != E_DISP_THUMB_STATUS.E_DISP_THUMB)
            {
                setSplitterPositionOfQuickCheck();
            }
        }

        /// <summary>
        /// Returns true when the "Preference/X3IEdit" integer preference is nonzero, and false when
        /// it is 0.
        /// </summary>
        private bool IsX3IEditWondowOpen()
        {
            if (LanveNor.Manager.PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Preference/X3IEdit") != 0)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
