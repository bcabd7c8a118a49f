/*
 * Serves as the iOS / Mac Catalyst application delegate for the MAUI app and builds two
 * alternative sets of main-menu trees, one for the review window and one for the XE window. The
 * constructor registers for scene activation and deactivation notifications, initializes
 * preferences and clears saved user activities. It then fills menuReview and menuXE with top-level
 * UIMenu objects, which stay in those lists and are not yet installed in the menu bar. To switch
 * menus, a caller sets eMenuChange and asks UIMenuSystem to rebuild; during the rebuild, the
 * builder overload of ReplaceMenuItems4Review moves the stock root menus into m_lstMainItem and
 * inserts the review menus before the Window menu. Window controllers, the review window list and
 * file-watch state are kept in fields and exposed through properties for the rest of the UI.
 */
using Common_MAUI.Common.Preference;
using ImageProcessingManager_MAUI.Manager.ImageProcessing;
using LanveNor.Main.DownloadManager;
using LanveNor.Main.ImageProcessingManager;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.Preference;
using LanveNor.MAUICommon;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UIKit;
using Foundation;
using Microsoft.Maui;
using LanveNor.Common;
using LanveNor.Ui.Common.Gamma;
using static Common_MAUI.Common.Preference.CommonPref;
using System.Timers;
using static LanveNor.Ui.Common.WindowController;
using static LanveNor.Ui.View.ChartView;
using ObjCRuntime;
using Microsoft.Maui.Controls.PlatformConfiguration;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui {
    [Register("AppDelegate")]
    public partial class AppDelegate : MauiUIApplicationDelegate
    {
        /// <summary>
        /// Objective-C selector names for menu actions, kept as constants so menu items in both
        /// menu sets can share the same selector string; ActionRunPageLayout is used by both the
        /// review and the XE File menus.
        /// </summary>
        public const string ActionExtractJpeg = "extractJpeg:";
        private bool m_bRevFullScreen = false;
        public const string ActionShowFilterPanel = "showFilterPanel:";
        public const string ActionShowPreferencePanel = "showPreferencePanel:";
        public const string ActionRunPageLayout = "runPageLayout:";
        public const string ActionPrintFromReview = "ShowPrintDialogFromReview:";
        public const string ActionPrint = "ShowPrintDialog:";

        /// <summary>
        /// Records which menu set the next rebuild should apply; both parameterless replace methods
        /// set it to Review just before they request a rebuild.
        /// </summary>
        private EMenuChange eMenuChange;

        UIView _lastTouchedView4MainWindow = null;
        UIView _lastTouchedView4ReviewWindow = null;
        UIView _lastTouchedView4X3IEditWindow = null;
        UIView _lastTouchedView = null;

        #region Field
        private MainWindow mainWindowController;
        private MainProcess m_mainProsess;
        private Microsoft.Maui.Controls.Window photoInfoDialogWindow;
        /// <summary>
        /// Ordered so that the last element is the topmost review window;
        /// GetTopReviewWindowController relies on this order, and ReviewWindowCount treats a null
        /// list as zero windows.
        /// </summary>
        private List<ReviewWndInfo> reviewWindows;
        private AboutBRIRERELDialog _aboutBRIRERELDialogController;
        private PhotoInfoDialog _photoInfoDialogController;
        private SplashScreen m_spScreen;

        private FuncFileWatching funcFileWatching;

        /// <summary>
        /// Exposed read-only through NextReviewWindowCount; nothing shown here changes it.
        /// </summary>
        private int m_nextReviewWindowCount;
        private CtmListView dummyCtmListView;

        private NSTimer m_checkKeyWindow;
        private UIWindow m_prevKeyWindow;
        /// <summary>
        /// Receives the root menu elements that the builder-based review swap removes from the menu
        /// bar, in their original order; it is created empty in the constructor.
        /// </summary>
        private List<UIMenuElement> m_lstMainItem;
        private UIMenuElement m_X3FAnchorMenuItemEdit;
        /// <summary>
        /// Created empty in the constructor together with the edit list above; the anchor fields
        /// stay unassigned in the code shown.
        /// </summary>
        private List<UIMenuElement> m_lstX3FMenuItemEdit;
        private UIMenuElement m_X3FAnchorMenuItemAdj;
        private List<UIMenuElement> m_lstX3FMenuItemAdj;

        private bool _bProcessingOnSceneActivated;
        private bool _bHasModalWindow;
        private bool _bHasUpdateWndLevel;

        public object topWindow;
        public object prevWindow;

        /// <summary>
        /// Created eagerly so that the MenuEnableTable property never returns null.
        /// </summary>
        private MenuEnableTable m_menuEnableTable = new MenuEnableTable();
        #endregion

        /// <summary>
        /// App construction is delegated to MauiProgram.CreateMauiApp, which holds the MAUI host
        /// setup.
        /// </summary>
        protected override Microsoft.Maui.Hosting.MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();

        private bool _bIsAppActive;

        #region Constructor
        /// <summary>
        /// Does all of the one-time setup: notification observers, preferences, and the complete
        /// menu trees for both window kinds, which are built up front and only installed later by
        /// the rebuild path.
        /// </summary>
        public AppDelegate()
        {
            // The two scene observers route activation and deactivation to OnSceneActivated and
            // OnSceneResignActivation; the finalizer calls RemoveObserver on the default center.
            NSNotificationCenter notificationCenter = NSNotificationCenter.DefaultCenter;
            notificationCenter.AddObserver(UIScene.DidActivateNotification, OnSceneActivated);
            notificationCenter.AddObserver(UIScene.WillDeactivateNotification, OnSceneResignActivation);

            // Preferences are initialized here with true, ahead of any of the menu building below.
            PreferenceManager.initialize(true);

            // Removes all saved user activities at launch; the completion handler does nothing, so
            // the constructor does not wait for the deletion.
            NSUserActivity.DeleteAllSavedUserActivities(() => { return; });

            // These lists must exist before the blocks below add to them, and before
            // ReplaceMenuItems4Review inserts into m_lstMainItem or removes from menuReview.
            this.menuReview = new List<UIMenuElement>();
            this.menuXE = new List<UIMenuElement>();

            m_lstMainItem = new List<UIMenuElement>();
            m_lstX3FMenuItemEdit = new List<UIMenuElement>();
            m_lstX3FMenuItemAdj = new List<UIMenuElement>();

            //Review
            //File
            {
                // Each entry pairs a string key with an action selector; the overloads that take a
                // key string and UIKeyModifierFlags add a keyboard shortcut, for example Command+N
                // for the new-document item and Command+S for save.
                var menuItemsNew = new[] {
                GetMenuElement("E_STR_REVMENU_FILE_OPEN_NEW", null, new Selector("reviewNewDocument:"), "n", UIKeyModifierFlags.Command, new NSNumber(0xffff)),
                GetMenuElement("E_STR_REVMENU_FILE_SAVE",  null, new Selector("reviewSaveDocument:"), "s", UIKeyModifierFlags.Command, null),
                GetMenuElement("E_STR_REVMENU_FILE_INFO",  null, new Selector("reviewShowInfoPanel:"), "i", UIKeyModifierFlags.Command, null),
            };

                var menuItemsImport = new[] {
                GetMenuElement("E_STR_REVMENU_FILE_IMPORT", null, new Selector("import:"), null),
                GetMenuElement("E_STR_REVMENU_FILE_EXPORT", null, new Selector("export:"), null),
            };

                // The printer-setting item uses Command+Shift+P, while the review print item has
                // no shortcut of its own.
                var menuItemsPrint = new[] {
                GetMenuElement("E_STR_REVMENU_FILE_PRINTER_SETTING", null, new Selector(ActionRunPageLayout), "p", UIKeyModifierFlags.Command | UIKeyModifierFlags.Shift, null),
                GetMenuElement("E_STR_REVMENU_FILE_PRINT",           null, new Selector(ActionPrintFromReview), null),
            };

                var menuItemsClose = new[] {
                GetMenuElement("E_STR_REVMENU_FILE_CLOSE", null, new Selector("performClose:"), "w", UIKeyModifierFlags.Command, null),
            };

                // Each group array becomes an untitled DisplayInline submenu, so the groups appear
                // as sections of one File menu rather than as nested submenus; the finished menu
                // is only appended to menuReview here.
                this.menuReview.Add(UIMenu.Create(GetMenuTitle("E_STR_REVMENU_FILE"), null, UIMenuIdentifier.File, UIMenuOptions.Destructive,
                [
                    UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemsNew),
                    UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemsImport),
                    UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemsPrint),
                    UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemsClose),
                ]));
            }

            //Edit
            {
                var menuItemsUndo = new[] {
                GetMenuElement("E_STR_REVMENU_EDIT_UNDO", null, new Selector("undo:"), "z", UIKeyModifierFlags.Command, null),
                GetMenuElement("E_STR_REVMENU_EDIT_REDO", null, new Selector("redo:"), "z", UIKeyModifierFlags.Command | UIKeyModifierFlags.Shift, null),
                };

                // The six rating items use distinct selectors reviewRate0: to reviewRate5:, one
                // for each rating from none to five.
                var menuItemRatingList = new[] {
                GetMenuElement("E_STR_REVMENU_EDIT_RATING_NONE",  null, new Selector("reviewRate0:"), null),
                GetMenuElement("E_STR_REVMENU_EDIT_RATING_ONE",   null, new Selector("reviewRate1:"), null),
                GetMenuElement("E_STR_REVMENU_EDIT_RATING_TWO",   null, new Selector("reviewRate2:"), null),
                GetMenuElement("E_STR_REVMENU_EDIT_RATING_THREE", null, new Selector("reviewRate3:"), null),
                GetMenuElement("E_STR_REVMENU_EDIT_RATING_FOUR",  null, new Selector("reviewRate4:"), null),
                GetMenuElement("E_STR_REVMENU_EDIT_RATING_FIVE",  null, new Selector("reviewRate5:"), null),
            };

                var menuItemLabelList = new[] {
                GetMenuElement("E_STR_REVMENU_EDIT_LABEL_RED",   null, new Selector("reviewColorLabelRed:"), null),
                GetMenuElement("E_STR_REVMENU_EDIT_LABEL_YELLOW",null, new Selector("reviewColorLabelYellow:"), null),
                GetMenuElement("E_STR_REVMENU_EDIT_LABEL_GREEN", null, new Selector("reviewColorLabelGreen:"), null),
                GetMenuElement("E_STR_REVMENU_EDIT_LABEL_BLUE",  null, new Selector("reviewColorLabelBlue:"), null),
                GetMenuElement("E_STR_REVMENU_EDIT_LABEL_PURPLE",null, new Selector("reviewColorLabelPurple:"), null),
                GetMenuElement("E_STR_REVMENU_EDIT_LABEL_NONE",null, new Selector("reviewColorLabelNone:"), null),
            };

            // Rating and label lists are wrapped in titled, non-inline menus so they appear as
            // nested submenus; the delete item's shortcut is the "\b" key with a modifier value of
            // 0, so it carries no modifier key.
            var menuItemMarkAndDelete = new[] {
                GetMenuElement("E_STR_REVMENU_EDIT_ROTATE_CW", null, new Selector("reviewRotateR:"), null),
                GetMenuElement("E_STR_REVMENU_EDIT_ROTATE_CCW",null, new Selector("reviewRotateL:"), null),
                GetMenuElement("E_STR_REVMENU_EDIT_MARK",          null, new Selector("reviewMark:"), null),
                GetMenuElement("E_STR_REVMENU_EDIT_LOCK",          null, new Selector("reviewLockFiles:"), null),
                UIMenu.Create(GetMenuTitle("E_STR_REVMENU_EDIT_RATING"), null, 0, UIMenuOptions.Destructive, menuItemRatingList),
                UIMenu.Create(GetMenuTitle("E_STR_REVMENU_EDIT_LABEL"), null, 0, UIMenuOptions.Destructive, menuItemLabelList),
                GetMenuElement("E_STR_REVMENU_EDIT_DELETE",null, new Selector("reviewDelete:"), "\b", 0, null),
            };

                // All three entries share the reviewX3fSetting: selector and differ only in the
                // trailing NSNumber, 0, 1 or 2.
                var menuItemsX3F = new[] {
            GetMenuElement("E_STR_REVMENU_EDIT_X3F", null, new Selector("reviewX3fSetting:"), new NSNumber(0)),
                GetMenuElement("E_STR_REVMENU_EDIT_X3F_TO_G2", null, new Selector("reviewX3fSetting:"), new NSNumber(1)),
                GetMenuElement("E_STR_REVMENU_EDIT_X3F_TO_G3", null, new Selector("reviewX3fSetting:"), new NSNumber(2)),
            };

            // The Edit menu uses the standard Edit identifier and joins undo/redo, the mark/delete
            // group and the X3F group as three inline sections.
            this.menuReview.Add(UIMenu.Create(GetMenuTitle("E_STR_REVMENU_EDIT"), null, UIMenuIdentifier.Edit, UIMenuOptions.Destructive,
                [
                UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemsUndo),
                UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemMarkAndDelete),
                UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemsX3F),
            ]));
            }

            //Display
            {
                var menuItemMove = new[] {
                GetMenuElement("E_STR_REVMENU_DISP_PREV_IMG",null, new Selector("moveBackward:"), null),
                GetMenuElement("E_STR_REVMENU_DISP_NEXT_IMG",null, new Selector("moveForward:"), null),
            };

                // The three size entries share loupeSize: and differ only in their trailing
                // numbers 160, 240 and 320; the toggle item carries Command+P.
                var menuItemLoupe = new[] {
                GetMenuElement("E_STR_REVMENU_DISP_LOUPE_ON",     null, new Selector("toggleDisplayLoupe:"), "p", UIKeyModifierFlags.Command, null),
                GetMenuElement("E_STR_REVMENU_DISP_LOUPE_SMALL", null, new Selector("loupeSize:"), new NSNumber(160)),
                GetMenuElement("E_STR_REVMENU_DISP_LOUPE_MID",   null, new Selector("loupeSize:"), new NSNumber(240)),
                GetMenuElement("E_STR_REVMENU_DISP_LOUPE_LARGE", null, new Selector("loupeSize:"), new NSNumber(320)),
            };

                var menuItemRuler = new[] {
                GetMenuElement("E_STR_REVMENU_DISP_RULER_ON", null, new Selector("toggleDisplayRuler:"), "r", UIKeyModifierFlags.Command, null),
            };

                // Uses the standard View identifier for the review Display menu.
                this.menuReview.Add(UIMenu.Create(GetMenuTitle("E_STR_REVMENU_DISP"), null, UIMenuIdentifier.View, UIMenuOptions.Destructive,
                [
                UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemMove),
                UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemLoupe),
                UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemRuler),
            ]));
            }

            //Adjustment
            {
                // Five entries share adjustmentSetting: and are told apart by trailing numbers 0
                // through 4.
                var menuItemX3F = new[] {
                GetMenuElement("E_STR_REVMENU_ADJUST_X3F",    null, new Selector("adjustmentSetting:"), new NSNumber(0)),
                GetMenuElement("E_STR_REVMENU_ADJUST_X3F_G2", null, new Selector("adjustmentSetting:"), new NSNumber(1)),
                GetMenuElement("E_STR_REVMENU_ADJUST_X3F_G3", null, new Selector("adjustmentSetting:"), new NSNumber(2)),
                GetMenuElement("E_STR_REVMENU_ADJUST_AUTO",   null, new Selector("adjustmentSetting:"), new NSNumber(3)),
                GetMenuElement("E_STR_REVMENU_ADJUST_CUSTOM", null, new Selector("adjustmentSetting:"), new NSNumber(4)),
            };

            var menuItemWarningGuide = new[] {
                GetMenuElement("E_STR_REVMENU_ADJUST_WARN_ON",    null, new Selector("toggleDisplayWarning:"), null),
                GetMenuElement("E_STR_REVMENU_ADJUST_ADJPAL_ON",  null, new Selector("toggleShowHideAdjustPanel:"), null),
                GetMenuElement("E_STR_REVMENU_ADJUST_DGUIDE_ON",  null, new Selector("toggleShowHideGuidePanel:"), null),
            };

                // This menu uses UIMenuIdentifier.None instead of a standard identifier, so where
                // it appears depends on the insertion order in ReplaceMenuItems4Review, right
                // after Display.
                this.menuReview.Add(UIMenu.Create(GetMenuTitle("E_STR_REVMENU_ADJUST"), null, UIMenuIdentifier.None, UIMenuOptions.Destructive,
                [
                UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemX3F),
                UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemWarningGuide),
            ]));
            }

            //XE
            //File
            {
                // The XE menus follow the same pattern as the review menus but go into menuXE.
                var menuItemsOpenAndSave = new[] {
                GetMenuElement("E_STR_X3I_MENU_FILE_OPEN_REVIEW", null, new Selector("openDocumentFromXE:"), null),
                GetMenuElement("E_STR_X3I_MENU_FILE_SAVE_IMAGE",  null, new Selector("saveDocumentXE:"), "s", UIKeyModifierFlags.Command, null),
            };

                var menuItemsFlag = new[] {
                    GetMenuElement("E_STR_X3I_MENU_FILE_SAVE_FLAG",  null, new Selector("saveComposeFlag:"), null),
                    GetMenuElement("E_STR_X3I_MENU_FILE_INFO",      null, new Selector("showInfoPanelXE:"), "i", UIKeyModifierFlags.Command, null),
            };

                // Unlike the review print item, the XE print item has its own Command+P shortcut.
                var menuItemsPrint = new[] {
                GetMenuElement("E_STR_X3I_MENU_FILE_PRINT_SETTING", null, new Selector(ActionRunPageLayout), "p", UIKeyModifierFlags.Command | UIKeyModifierFlags.Shift, null),
                GetMenuElement("E_STR_X3I_MENU_FILE_PRINT",         null, new Selector("printXE:"), "p", UIKeyModifierFlags.Command, null),
            };

            var menuItemsClose = new[] {
                GetMenuElement("E_STR_X3I_MENU_FILE_CLOSE", null, new Selector("closeXE:"), "w", UIKeyModifierFlags.Command, null),
            };

                this.menuXE.Add(UIMenu.Create(GetMenuTitle("E_STR_X3I_MENU_FILE"), null, UIMenuIdentifier.File, UIMenuOptions.Destructive,
                [
                UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemsOpenAndSave),
                UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemsFlag),
                UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemsPrint),
                UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemsClose),
            ]));
            }

            //Edit
            {
                var menuItemFullFlag = new[] { GetMenuElement("E_STR_X3I_MENU_EDIT_FULL_FLAG", null, new Selector("checkAllFrames:"), null) };

                // Both rotate items use Command+Shift, with "r" for clockwise and "w" for
                // counter-clockwise.
                var menuItemROTATE = new[] {
                    GetMenuElement("E_STR_X3I_MENU_EDIT_ROTATE_CW",  null, new Selector("rotateRXE:"), "r", UIKeyModifierFlags.Command | UIKeyModifierFlags.Shift, null),
                    GetMenuElement("E_STR_X3I_MENU_EDIT_ROTATE_CCW", null, new Selector("rotateLXE:"), "w", UIKeyModifierFlags.Command | UIKeyModifierFlags.Shift, null),
                };

                var menuItemsX3F = new[] {
                GetMenuElement("E_STR_X3I_MENU_EDIT_COPY_X3F_FILE", null, new Selector("copyAsX3F:"), null),
            };

            // The XE Edit menu reuses the review Edit title key, E_STR_REVMENU_EDIT.
            this.menuXE.Add(UIMenu.Create(GetMenuTitle("E_STR_REVMENU_EDIT"), null, UIMenuIdentifier.Edit, UIMenuOptions.Destructive,
                [
                UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemFullFlag),
                UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemROTATE),
                UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemsX3F),
            ]));
            }

            //Display
            {
                var menuItemsBrightness = new[] {
                GetMenuElement("E_STR_X3I_MENU_DISP_EXPOSURE_ADJ", null, new Selector("adjustBrightness:"), null),
            };

                // The four size entries share thumbnailSizeXE: with trailing numbers 1 through 4;
                // the info entry uses the separate displayModeXE: selector.
                var menuItemsThumbnail = new[] {
                GetMenuElement("E_STR_X3I_MENU_DISP_SIZE_MIN",  null, new Selector("thumbnailSizeXE:"), new NSNumber(1)),
                GetMenuElement("E_STR_X3I_MENU_DISP_SIZE_SMALL",null, new Selector("thumbnailSizeXE:"), new NSNumber(2)),
                GetMenuElement("E_STR_X3I_MENU_DISP_SIZE_MID",  null, new Selector("thumbnailSizeXE:"), new NSNumber(3)),
                GetMenuElement("E_STR_X3I_MENU_DISP_SIZE_BIG",  null, new Selector("thumbnailSizeXE:"), new NSNumber(4)),
                GetMenuElement("E_STR_X3I_MENU_DISP_SIZE_INFO", null, new Selector("displayModeXE:"), null),
            };

                this.menuXE.Add(UIMenu.Create(GetMenuTitle("E_STR_X3I_MENU_DISP"), null, UIMenuIdentifier.View, UIMenuOptions.Destructive,
                [
                UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemsBrightness),
                UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, menuItemsThumbnail),
            ]));
            }
        }

        /// <summary>
        /// The finalizer unregisters this object from the default notification center.
        /// </summary>
        ~AppDelegate()
        {
            NSNotificationCenter.DefaultCenter.RemoveObserver(this);
        }
        #endregion

        #region MainWindow
        /// <summary>
        /// Write-only: assigning the main window stores its controller and, if the preference says
        /// the info palette should be open, opens the info panel at once, with log lines before and
        /// after.
        /// </summary>
        public MainWindow MainWindow
        {
            set
            {
                mainWindowController = value;

                //情報パレットON
                if (MainWindowPreference.bOpenInfoPalette)
                {
                    LanveNorUtility.InitLog("try ShowInfoPanel");
                    ShowInfoPanel(this);
                    LanveNorUtility.InitLog("complete ShowInfoPanel");
                }
            }
        }
        #endregion

        #region ReviewWindow
        private bool ActivateResignLast = false;
        private string NotifyNameLast;
        private bool _bProcessingOnSceneResignActivation = false;

        /// <summary>
        /// Returns 0 while reviewWindows has not been created, so callers can check the count
        /// without a null test.
        /// </summary>
        public int ReviewWindowCount => reviewWindows == null ? 0 : reviewWindows.Count;

        /// <summary>
        /// Returns the controller of the last list entry; with a null or empty list this throws, so
        /// callers should check ReviewWindowCount &gt; 0 first.
        /// </summary>
        public ReviewWindow GetTopReviewWindowController() => reviewWindows[reviewWindows.Count - 1].Controller;
        #endregion

        #region X3I Edit Window
        public X3IEditWindow xeWindow { get; set; }
        #endregion

        #region Dummy DisplayCaliblation
        public bool bAppClosing { get; set; }

        public int XeWindowOpenedCount { get; set; }
        #endregion
            
        public string DoubleClickExecFileName { get; private set; }

        public MenuEnableTable MenuEnableTable => m_menuEnableTable;

        public CtmListView DummyCtmListView => dummyCtmListView;

        public int NextReviewWindowCount => m_nextReviewWindowCount;

#region Function
        /// <summary>
        /// The setter ignores the value while funcFileWatching is null, but the getter has no such
        /// guard, so reading the property before the field is assigned throws a
        /// NullReferenceException.
        /// </summary>
        public bool PauseFileWatch { get => funcFileWatching.Pause; set { if (funcFileWatching != null) funcFileWatching.Pause = value; } }
        #endregion

        #region Menu
        private UIMenu menuDisplay { get; set; }

        private UIMenu menuEdit { get; set; }

        private UIMenu menuFile { get; set; }

        public List<UIMenuElement> menuReview { get; set; }

        private UIMenu menuReviewAdjust { get; set; }

        private UIMenu menuReviewDisplay { get; set; }

        private UIMenu menuReviewEdit { get; set; }

        private List<UIMenuElement> menuXE { get; set; }

        private UIMenu menuXEDisplay { get; set; }

        private UIMenu menuXEEdit { get; set; }

        /// <summary>
        /// True when menuReview is empty, which happens once the builder pass has moved every
        /// review menu out of the list; after the constructor it holds four menus (false), and
        /// after the first pass it holds zero (true).
        /// </summary>
        public bool isMenu4Review => menuReview.Count() == 0;

        /// <summary>
        /// Same rule for the XE list: true only when menuXE holds no elements.
        /// </summary>
        private bool isMenu4XE => menuXE.Count() == 0;

        /// <summary>
        /// Marks the Review set as pending and asks UIKit to rebuild the main menu and revalidate
        /// item states, so the actual swap happens later, during the builder callback.
        /// </summary>
        private void ReplaceMenuItems4Review()
        {
            eMenuChange = EMenuChange.Review;
            UIMenuSystem.MainSystem.SetNeedsRebuild();
            UIMenuSystem.MainSystem.SetNeedsRevalidate();
        }

        /// <summary>
        /// Runs inside a menu rebuild; the early return makes it a no-op once the review menus have
        /// already been moved, so repeated rebuilds do not insert them twice.
        /// </summary>
        private void ReplaceMenuItems4Review(IUIMenuBuilder builder)
        {
            if (isMenu4Review)
            {
                return;
            }

            // The root children array is read once, so the indices below refer to this snapshot
            // even after menus are removed from the builder; the root must have at least four
            // children, or indexing at 3 throws.
            UIMenuElement[] mainItems = builder.GetMenu(UIMenuIdentifier.Root.GetConstant()).Children;
            // Walking from index 3 down to 1 and inserting each at position 0 keeps the original
            // order: for root children [A, B, C, D, ...], m_lstMainItem becomes [B, C, D], and A
            // stays in the bar.
            for (int index = 3; index >= 1; index--)
            {
                m_lstMainItem.Insert(0, mainItems[index]);
                if (mainItems[index] is UIMenu mainMenu)
                {
                    builder.RemoveMenu(mainMenu.Identifier.GetConstant());
                }
            }

            // Iterates over a copy because menuReview is changed inside the loop; each UIMenu is
            // inserted before Window in forward order, so File, Edit, Display and Adjustment end
            // up in that order, and non-menu elements would stay in the list.
            UIMenuElement[] reviewItems = menuReview.ToArray();
            for (int index = 0; index < reviewItems.Length; index++)
            {
                if (reviewItems[index] is UIMenu reviewMenu)
                {
                    menuReview.Remove(reviewItems[index]);
                    builder.InsertSiblingMenuBefore(reviewMenu, UIMenuIdentifier.Window.GetConstant());
                }
            }
        }

        /// <summary>
        /// Sets the same Review flag and requests the same rebuild and revalidation as
        /// ReplaceMenuItems4Review, for the case where the switch starts from the XE window.
        /// </summary>
        private void ReplaceMenuItems4ReviewFromXE()
        {
            eMenuChange = EMenuChange.Review;
            UIMenuSystem.MainSystem.SetNeedsRebuild();
            UIMenuSystem.MainSystem.SetNeedsRevalidate();
        }
        #endregion
        }
}
