/*
 * Builds the Mac main menu bar and runs the startup checks of the application delegate. BuildMenu
 * first replaces the system Application, File, Edit, View and Help menus with custom ones whose
 * items carry action selectors. Then, depending on the eMenuChange field, it swaps File, Edit and
 * View for the prepared menuReview or menuXE sets and resets the field to None. FinishedLaunching
 * stops the launch when IsAppExist returns true, when MainProcess cannot be created, or when its
 * DLL version check returns nonzero. Otherwise it prepares the list view, the menu enable table,
 * the review window list and file watching.
 */
using Foundation;
using Microsoft.Maui;
using ObjCRuntime;
using LanveNor.Common;
using LanveNor.Main.CommandData;
using LanveNor.Main.MainProcess;
using LanveNor.Ui.Common;
using LanveNor.Ui.Dialog;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;
using UIKit;
using static LanveNor.Common.LanveNorUtility;

namespace LanveNor.Ui
{
    public partial class AppDelegate : MauiUIApplicationDelegate
    {
        /// <summary>
        /// Selects which layout the next BuildMenu applies on top of the defaults: None keeps the
        /// defaults, while Review and XE swap in the menuReview or menuXE sets.
        /// </summary>
        enum EMenuChange
        {
            None,Review, XE
        }

        /// <summary>
        /// Runs for each menu system UIKit asks about, but only the main system is reshaped. Items
        /// come from GetMenuElement, given a string key, a null, a selector naming the action and
        /// optionally a key equivalent with modifier flags. Related items are grouped into untitled
        /// DisplayInline menus, which UIKit shows as separated sections inside their parent menu.
        /// </summary>
        public override void BuildMenu(IUIMenuBuilder builder)
        {
            // The base call runs first so the system default menus exist before they are looked
            // up, removed or replaced below.
            base.BuildMenu(builder);

            // Other menu systems, such as context menus, get only the base behavior.
            if (builder.System == UIMenuSystem.MainSystem)
            {
                var appMenu = builder.GetMenu(UIMenuIdentifier.OpenRecent.GetConstant());
                var appMenuChildren = appMenu.Children;

                // Identifiers in this array are removed one by one; here it holds only the Bring
                // All to Front command.
                var removeChildrenForAppMenu = new NSString[] { UIMenuIdentifier.BringAllToFront.GetConstant() };
                foreach (var elm in removeChildrenForAppMenu)
                {
                    builder.RemoveMenu(elm);
                }

                // About and the built-in web link share one inline group at the top of the
                // Application menu.
                var about = GetMenuElement("E_STR_THUMBMENU_BRIREREL_ABOUT", null, new Selector("menuHelpAboutBRIREREL:"));
                var webUrl = GetMenuElement("E_STR_THUMBMENU_BRIREREL_WWNETWORK", null, new Selector("openBuiltInURL:"));
                var aboutMenu = UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, new UIMenuElement[] { about, webUrl });

                // Preferences gets Command+comma as its shortcut, and its selector comes from the
                // ActionShowPreferencePanel member rather than a literal.
                var preference = GetMenuElement("E_STR_THUMBMENU_BRIREREL_PREFERENCE", null, new Selector(ActionShowPreferencePanel), ",", UIKeyModifierFlags.Command);
                var optionsMenu = UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, new UIMenuElement[] { preference });

                // Hide and hide others share the H key and differ only by Shift, so each key and
                // modifier pair stays distinct.
                var hide = GetMenuElement("E_STR_THUMBMENU_BRIREREL_HIDE", null, new Selector("hide:"), "h", UIKeyModifierFlags.Command);
                var hideOther = GetMenuElement("E_STR_THUMBMENU_BRIREREL_OTHERHIDE", null, new Selector("hideOtherApplications:"), "h", UIKeyModifierFlags.Command | UIKeyModifierFlags.Shift);
                var showAll = GetMenuElement("E_STR_THUMBMENU_BRIREREL_SHOWALL", null, new Selector("unhideAllApplications:"));
                var remoteRuuMenu = UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, new UIMenuElement[] { hide, hideOther, showAll });
                var exit = GetMenuElement("E_STR_THUMBMENU_BRIREREL_APP_EXIT", null, new Selector("terminate:"), "q", UIKeyModifierFlags.Command);
                var exitMenu = UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, new UIMenuElement[] { exit });

                // The Services menu is fetched from the builder inside the argument list. It is
                // therefore read before ReplaceMenu drops the old Application menu, and it is
                // placed back between Preferences and the hide group.
                builder.ReplaceMenu(UIMenuIdentifier.Application.GetConstant(), UIMenu.Create(
                    GetMenuTitle("E_STR_THUMBMENU_BRIREREL"), null, UIMenuIdentifier.Application, UIMenuOptions.Destructive,
                         new UIMenuElement[] { aboutMenu, optionsMenu, builder.GetMenu(UIMenuIdentifier.Services.GetConstant()), remoteRuuMenu, exitMenu }
                ));


                // 未使用メニュー
                builder.RemoveMenu(UIMenuIdentifier.Format.GetConstant());

                // EMenu-File
                var openDocumentMenuChild = GetMenuElement("E_STR_THUMBMENU_FILE_OPEN_COLOR", null, new Selector("openDocument:"), NSNumber.FromInt32(0));
                // The two open items differ in selector and in the extra number passed with them:
                // 0 for the first open item and 1 for the second.
                var openDocumentMenuChild2 = GetMenuElement("E_STR_THUMBMENU_FILE_OPEN_BW", null, new Selector("openDocumentMonochrome:"), NSNumber.FromInt32(1));
                // Command+N here and Command+Shift+N for sort by name in the View menu are
                // distinct pairs.
                var newDocumentMenuChild = GetMenuElement("E_STR_THUMBMENU_FILE_OPEN_NEW", null, new Selector("newDocument:"), "n", UIKeyModifierFlags.Command);
                var newXEDocumentMenuChild = GetMenuElement("E_STR_THUMBMENU_FILE_OPEN_X3I_EDIT", null, new Selector("newXEDocument:"));
                var newDocumentMenu = UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, new UIMenuElement[] { openDocumentMenuChild, openDocumentMenuChild2, newDocumentMenuChild, newXEDocumentMenuChild });

                // Rename, save and JPEG extraction form the second File group; only save has a
                // shortcut, Command+S.
                var renameDocumentMenuChild = GetMenuElement("E_STR_THUMBMENU_FILE_RENAME", null, new Selector("changeFileNames:"));
                var saveDocumentMenuChild = GetMenuElement("E_STR_THUMBMENU_FILE_SAVE", null, new Selector("saveDocument:"), "s", UIKeyModifierFlags.Command);
                var extractJpegMenuChild = GetMenuElement("E_STR_THUMBMENU_FILE_EXTRACT_JPEG", null, new Selector(ActionExtractJpeg));
                var saveDocumentMenu = UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, new UIMenuElement[] { renameDocumentMenuChild, saveDocumentMenuChild, extractJpegMenuChild });

                var Info = GetMenuElement("E_STR_THUMBMENU_FILE_INFO", null, new Selector("showInfoPanel:"), "i", UIKeyModifierFlags.Command);
                var InfoMenu = UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, new UIMenuElement[] { Info });

                // Page layout and print share the P key and are told apart by Shift.
                var printerSetting = GetMenuElement("E_STR_THUMBMENU_FILE_PRINTER_SETTING", null, new Selector(ActionRunPageLayout), "p", UIKeyModifierFlags.Command | UIKeyModifierFlags.Shift);
                var printMenu = GetMenuElement("E_STR_THUMBMENU_FILE_PRINT", null, new Selector(ActionPrint), "p", UIKeyModifierFlags.Command);
                var printGroupMenu = UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, new UIMenuElement[] { printerSetting, printMenu });
                var sudeMenu = UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, new UIMenuElement[] { GetMenuElement("E_STR_THUMBMENU_FILE_SLIDESHOW", null, new Selector("slideShow:")) });

                var fileMenu = new UIMenuElement[] { newDocumentMenu, saveDocumentMenu, InfoMenu, printGroupMenu, sudeMenu };
                // Five inline groups become the File menu: new and open, save, info, print, and
                // slide show. It replaces the system menu under the same File identifier, so later
                // replacements by identifier still find it.
                builder.ReplaceMenu(UIMenuIdentifier.File.GetConstant(), UIMenu.Create(GetMenuTitle("E_STR_THUMBMENU_FILE"), null, UIMenuIdentifier.File, UIMenuOptions.Destructive, fileMenu));

                //EMenu_EDIT
                builder.RemoveMenu(UIMenuIdentifier.StandardEdit.GetConstant());

                // StandardEdit was removed just above, so cut, copy and paste are rebuilt here
                // with their usual Command shortcuts.
                var batchMenuChild = GetMenuElement("E_STR_THUMBMENU_EDIT_BATCH", null, new Selector("batchSetting:"));

                var editCut = GetMenuElement("E_STR_THUMBMENU_EDIT_CUT", null, new Selector("cut:"), "x", UIKeyModifierFlags.Command);
                var editCopy = GetMenuElement("E_STR_THUMBMENU_EDIT_COPY", null, new Selector("copy:"), "c", UIKeyModifierFlags.Command);
                var editPaste = GetMenuElement("E_STR_THUMBMENU_EDIT_PASTE", null, new Selector("paste:"), "v", UIKeyModifierFlags.Command);

                // The six rating items map in order to the selectors rate0 through rate5.
                var editStar = GetMenuElement("E_STR_THUMBMENU_EDIT_RATING_NONE", null, new Selector("rate0:"));
                var editStar1 = GetMenuElement("E_STR_THUMBMENU_EDIT_RATING_ONE", null, new Selector("rate1:"));
                var editStar2 = GetMenuElement("E_STR_THUMBMENU_EDIT_RATING_TWO", null, new Selector("rate2:"));
                var editStar3 = GetMenuElement("E_STR_THUMBMENU_EDIT_RATING_THREE", null, new Selector("rate3:"));
                var editStar4 = GetMenuElement("E_STR_THUMBMENU_EDIT_RATING_FOUR", null, new Selector("rate4:"));
                var editStar5 = GetMenuElement("E_STR_THUMBMENU_EDIT_RATING_FIVE", null, new Selector("rate5:"));

                // The label selectors do not follow list order: the five colors use color1 to
                // color5, and the none item uses color0 and is placed last.
                var editColor = GetMenuElement("E_STR_THUMBMENU_EDIT_LABEL_RED", null, new Selector("color1:"));
                var editColor1 = GetMenuElement("E_STR_THUMBMENU_EDIT_LABEL_YELLOW", null, new Selector("color2:"));
                var editColor2 = GetMenuElement("E_STR_THUMBMENU_EDIT_LABEL_GREEN", null, new Selector("color3:"));
                var editColor3 = GetMenuElement("E_STR_THUMBMENU_EDIT_LABEL_BLUE", null, new Selector("color4:"));
                var editColor4 = GetMenuElement("E_STR_THUMBMENU_EDIT_LABEL_PURPLE", null, new Selector("color5:"));
                var editColor5 = GetMenuElement("E_STR_THUMBMENU_EDIT_LABEL_NONE", null, new Selector("color0:"));

                var editMark = GetMenuElement("E_STR_THUMBMENU_EDIT_MARK", null, new Selector("mark:"));
                var editMono = GetMenuElement("E_STR_THUMBMENU_EDIT_BW", null, new Selector("mono:"));
                var editLock = GetMenuElement("E_STR_THUMBMENU_EDIT_LOCK", null, new Selector("lockFiles:"), "l", UIKeyModifierFlags.Command);
                var editRotate = GetMenuElement("E_STR_THUMBMENU_EDIT_ROTATE_CW", null, new Selector("rotateR:"));
                var editRotateL = GetMenuElement("E_STR_THUMBMENU_EDIT_ROTATE_CCW", null, new Selector("rotateL:"));
                // The key equivalent is the backspace character with no modifier flags, so Delete
                // fires on the plain key.
                var editDelete = GetMenuElement("E_STR_THUMBMENU_EDIT_DELETE", null, new Selector("delete:"), "\u0008", 0);

                var editAllSel = GetMenuElement("E_STR_THUMBMENU_EDIT_SEL_ALL", null, new Selector("selectAllItems:"), "a", UIKeyModifierFlags.Command);
                var editMarkSel = GetMenuElement("E_STR_THUMBMENU_EDIT_SEL_MARK", null, new Selector("selectMarkItems:"));
                var editMonoSel = GetMenuElement("E_STR_THUMBMENU_EDIT_SEL_BW", null, new Selector("selectBWItems:"));
                var editLockSel = GetMenuElement("E_STR_THUMBMENU_EDIT_SEL_LOCK", null, new Selector("selectLockItems:"));
                var editFreeSel = GetMenuElement("E_STR_THUMBMENU_EDIT_SEL_FREE", null, new Selector("selectFreeItems:"));
                var editInvertSel = GetMenuElement("E_STR_THUMBMENU_EDIT_SEL_INVERT", null, new Selector("selectInvertItems:"));

                var editAllSelMenu = UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, new UIMenuElement[] { editAllSel, editMarkSel, editMonoSel, editLockSel, editFreeSel, editInvertSel });
                // Rating and label become nested titled submenus inside this inline group, placed
                // between lock and the rotate items.
                var editMarkMenu = UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, new UIMenuElement[] { editMark, editMono, editLock, UIMenu.Create(GetMenuTitle("E_STR_THUMBMENU_EDIT_RATING"), null, UIMenuIdentifier.None, UIMenuOptions.Destructive, new UIMenuElement[] { editStar, editStar1, editStar2, editStar3, editStar4, editStar5 }),
                UIMenu.Create(GetMenuTitle("E_STR_THUMBMENU_EDIT_LABEL"), null, UIMenuIdentifier.None, UIMenuOptions.Destructive, new UIMenuElement[] { editColor, editColor1, editColor2, editColor3, editColor4, editColor5 }), editRotate, editRotateL, editDelete });

                var editMenu = UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, new UIMenuElement[] { batchMenuChild });

                var editCopyMenu = UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, new UIMenuElement[] { editCut, editCopy, editPaste });

                // The Edit menu groups come in this order: selection, marking and editing,
                // clipboard, then batch settings.
                var editAllMenu = UIMenu.Create(GetMenuTitle("E_STR_THUMBMENU_EDIT"), null, UIMenuIdentifier.Edit, UIMenuOptions.Destructive,
                    new UIMenuElement[] { editAllSelMenu, editMarkMenu, editCopyMenu, editMenu });
                builder.ReplaceMenu(UIMenuIdentifier.Edit.GetConstant(), editAllMenu);

                // EMENU_DISP
                var imageThumb = GetMenuElement("E_STR_THUMBMENU_DISP_MODE_THUMB", null, new Selector("displayThumbnailModeT:"));
                // Thumbnail, horizontal and vertical modes form the first View group.
                var imageH = GetMenuElement("E_STR_THUMBMENU_DISP_MODE_HOLIZONTAL", null, new Selector("displayThumbnailModeH:"));
                var imageV = GetMenuElement("E_STR_THUMBMENU_DISP_MODE_VERTICAL", null, new Selector("displayThumbnailModeV:"));

                var size_min = GetMenuElement("E_STR_THUMBMENU_DISP_SIZE_MIN", null, new Selector("thumbnailSizeMin:"));
                var size_small = GetMenuElement("E_STR_THUMBMENU_DISP_SIZE_SMALL", null, new Selector("thumbnailSizeS:"));
                var size_mid = GetMenuElement("E_STR_THUMBMENU_DISP_SIZE_MID", null, new Selector("thumbnailSizeM:"));
                var size_big = GetMenuElement("E_STR_THUMBMENU_DISP_SIZE_BIG", null, new Selector("thumbnailSizeL:"));
                var size_info = GetMenuElement("E_STR_THUMBMENU_DISP_SIZE_INFO", null, new Selector("displayMode:"));

                // Command+F opens the filter panel through the ActionShowFilterPanel selector.
                var filter = GetMenuElement("E_STR_THUMBMENU_DISP_FILTER", null, new Selector(ActionShowFilterPanel), "f", UIKeyModifierFlags.Command);

                var order_name = GetMenuElement("E_STR_THUMBMENU_DISP_SORT_NAME", null, new Selector("displayOrderByName:"), "n", UIKeyModifierFlags.Command | UIKeyModifierFlags.Shift);
                var order_stars = GetMenuElement("E_STR_THUMBMENU_DISP_SORT_RATING", null, new Selector("displayOrderByRate:"));
                var order_label = GetMenuElement("E_STR_THUMBMENU_DISP_SORT_LABEL", null, new Selector("displayOrderByLabel:"));
                var order_time = GetMenuElement("E_STR_THUMBMENU_DISP_SORT_TYPE", null, new Selector("displayOrderByType:"));
                var order_size = GetMenuElement("E_STR_THUMBMENU_DISP_SORT_SIZE", null, new Selector("displayOrderBySize:"));
                // Like sort by name, sort by date takes Command+Shift.
                var order_date = GetMenuElement("E_STR_THUMBMENU_DISP_SORT_DATE", null, new Selector("displayOrderByDate:"), "d", UIKeyModifierFlags.Command | UIKeyModifierFlags.Shift);
                // Command+R toggles the sort direction separately from the chosen sort key.
                var invereseSortMeunu = GetMenuElement("E_STR_THUMBMENU_DISP_INV_SORT", null, new Selector("toggleSortOrder:"), "r", UIKeyModifierFlags.Command);

                var refreshMeunu = GetMenuElement("E_STR_THUMBMENU_DISP_REFRESH", null, new Selector("refresh:"));

                // The View menu is built in one expression from six inline groups: display mode,
                // size, filter, sort key, sort direction and refresh.
                builder.ReplaceMenu(UIMenuIdentifier.View.GetConstant(), UIMenu.Create(GetMenuTitle("E_STR_THUMBMENU_DISP"), null, UIMenuIdentifier.View, UIMenuOptions.Destructive
                    , new UIMenuElement[] { UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, new UIMenuElement[] { imageThumb, imageH, imageV }),
                                            UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, new UIMenuElement[] { size_min, size_small, size_mid, size_big, size_info }),
                                            UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, new UIMenuElement[] { filter }),
                                            UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline,
                                            new UIMenuElement[] { order_name, order_stars, order_label, order_time, order_size, order_date }),
                UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, new UIMenuElement[] { invereseSortMeunu }),
                 UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, new UIMenuElement[] { refreshMeunu })
                    }));

                //EMENU_Help
                var helpMeunu = GetMenuElement("E_STR_THUMBMENU_HELP_HELP", null, new Selector("showHelpPdf:"), "?", UIKeyModifierFlags.Command);
                // The two update items share a group separate from the help item, which uses
                // Command+question mark.
                var lensUPdateMeunu = GetMenuElement("E_STR_THUMBMENU_HELP_LDUPDATE", null, new Selector("updateLenzsData:"));
                var brirerelUPdateMeunu = GetMenuElement("E_STR_THUMBMENU_HELP_SPPUPDATE", null, new Selector("menuHelpUpdateBRIREREL:"));
                var helpMenu = UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, new UIMenuElement[] { helpMeunu });
                var updateHelpMenu = UIMenu.Create("", null, UIMenuIdentifier.None, UIMenuOptions.DisplayInline, new UIMenuElement[] { lensUPdateMeunu, brirerelUPdateMeunu });
                // Help is replaced last among the default menus, with the help group above the
                // update group.
                builder.ReplaceMenu(UIMenuIdentifier.Help.GetConstant(), UIMenu.Create(GetMenuTitle("E_STR_THUMBMENU_HELP"), null, UIMenuIdentifier.Help, UIMenuOptions.Destructive, new UIMenuElement[] { helpMenu, updateHelpMenu }));
                // The chosen layout is logged before it is applied.
                Log(eMenuChange.ToString(), false);
                // This runs after every default is in place, so the Review or XE menus override
                // the default File, Edit and View menus by identifier. None leaves them as built.
                switch (eMenuChange)
                {
                    case EMenuChange.Review:

                        // Each element is cast with as, which yields null for any element that is
                        // not a UIMenu.
                        builder.ReplaceMenu(UIMenuIdentifier.File.GetConstant(), menuReview[0] as UIMenu);
                        builder.ReplaceMenu(UIMenuIdentifier.Edit.GetConstant(), menuReview[1] as UIMenu);
                        builder.ReplaceMenu(UIMenuIdentifier.View.GetConstant(), menuReview[2] as UIMenu);
                        // Review also adds a fourth menu, inserted as a sibling ahead of the
                        // Window menu.
                        builder.InsertSiblingMenuBefore(menuReview[3] as UIMenu, UIMenuIdentifier.Window.GetConstant());
                        break;
                    case EMenuChange.XE:

                        // XE swaps only the three standard menus and adds no extra menu.
                        builder.ReplaceMenu(UIMenuIdentifier.File.GetConstant(), menuXE[0] as UIMenu);
                        builder.ReplaceMenu(UIMenuIdentifier.Edit.GetConstant(), menuXE[1] as UIMenu);
                        builder.ReplaceMenu(UIMenuIdentifier.View.GetConstant(), menuXE[2] as UIMenu);
                        break;
                }
                // Resetting makes the layout last for one build. A later rebuild returns to the
                // defaults unless the field is set again first.
                eMenuChange = EMenuChange.None;


                var windows = builder.GetMenu(UIMenuIdentifier.OpenRecent.GetConstant());
                var windowChildren = windows?.Children;
                
            }
        }

        /// <summary>
        /// Every action check goes unchanged to the base implementation.
        /// </summary>
        public override bool CanPerform(Selector action, NSObject withSender)
        {
            return base.CanPerform(action, withSender);
        }

        /// <summary>
        /// Returns false to abort startup in three cases. Only the path that passes all checks
        /// starts file watching and returns true.
        /// </summary>
        public override bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
        {
            // Base setup runs before any check, so the base delegate is initialized even when
            // launch is aborted.
            base.FinishedLaunching(application, launchOptions);
            // When IsAppExist reports true, the application is terminated before any process or UI
            // setup.
            if (IsAppExist())
            {
                MacOSUtilsMgr.TerminateApplication();
                return false;
            }
            string errorText;
            // Any exception from MainProcess.getInstance counts as a fatal startup failure, and
            // the exception object itself is not inspected.
            try
            {
                InitLog("try MainProcess.getInstance ()");

                m_mainProsess = MainProcess.getInstance();
            }
            catch (Exception)
            {
                // The warning text comes from getErrorMsgWithEnvironmentLang.
                errorText = getErrorMsgWithEnvironmentLang();
                // The user profile path is joined with LIBRALY_DIRECTORY and APP_SUPPORT_DIRECTORY
                // by plain concatenation, which adds no separators. It is then combined with the
                // process name by Path.Combine, and "/Log" is appended.
                string localPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + Const.LIBRALY_DIRECTORY
                    + Const.APP_SUPPORT_DIRECTORY, ExeProcessname.sExeProcessName) + "/Log";

                // Directory.CreateDirectory also creates any missing parent folders, so the path
                // shown in the message exists afterwards.
                if (!Directory.Exists(localPath))
                {
                    Directory.CreateDirectory(localPath);
                }
                // The message text is built with the log folder path added and shown in a modal
                // warning before the application ends.
                if (!string.IsNullOrEmpty(localPath)) errorText += "\n[ " + localPath + " ]";

                // The dialog runs modally and is disposed before the application is terminated.
                Forms.MessageBoxDialogOK em = new("E_STR_MSGDLG_WARNING", errorText, null, true);
                em.RunModal();
                em.Dispose();
                MacOSUtilsMgr.TerminateApplication();
                return false;
            }

            // A nonzero result from getDllVerInfo also stops the launch with a warning. This
            // branch returns false without calling TerminateApplication.
            if (m_mainProsess.getDllVerInfo() != 0)
            {
                errorText = getErrorMsgWithEnvironmentLang();
                Forms.MessageBoxDialogOK xm = new("E_STR_MSGDLG_WARNING", errorText, null, true);
                xm.RunModal();
                xm.Dispose();
                return false;
            }
            // Setup starts only once all checks pass: the list view is created with true and the
            // menu enable table is initialized.
            dummyCtmListView = new CtmListView(true);
            m_menuEnableTable.Initalze();
            InitLog("try MainWindow MakeKeyAndOrderFront");
            InitLog("complete MainWindow MakeKeyAndOrderFront");

            // A fresh list is made on each launch, so it starts empty.
            reviewWindows = new List<ReviewWndInfo>();

            // This branch runs only when DoubleClickExecFileName has been set, and it logs its
            // progress markers.
            if (DoubleClickExecFileName != null)
            {
                Log("--- FinishedLaunching: (20) : InitDoubleClickFileOpenReviewWindow exec", false);
                InitLog("try InitDoubleClickFileOpenReviewWindow");
                int returnWindowNum = 0;
                InitLog("complete InitDoubleClickFileOpenReviewWindow");
                if (returnWindowNum != 0)
                {
                    Log("--- FinishedLaunching: (21) : closeSplashScreen exec", false);
                }
            }
            // File watching is created and started last, after every check has passed, so it is
            // never started when the launch is aborted.
            funcFileWatching = new FuncFileWatching();

            InitLog("try funcFileWatching.RunStart");
            funcFileWatching.RunStart(true);
            InitLog("complete FinishedLaunching");
            return true;
        }
    }
}
