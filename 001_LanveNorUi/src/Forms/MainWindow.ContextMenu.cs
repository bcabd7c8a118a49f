/*
 * Builds the right-click context menus for MainWindow's thumbnail list and folder tree, opens
 * files on double-click, and copies or moves folders. Each menu delegate collects MenuMemberItem
 * entries, each carrying a selector string such as "openDocument:", and turns them into a UIMenu
 * through MenuMemberItem.GetUIMenu. Before handing UIKit a menu configuration, the delegate first
 * tells its parent view about the right-click. The tree delegate writes its folder path into each
 * item's OptionValue so the selected action knows which folder it targets. The double-click
 * handler holds SemaphoreTree0 and pauses file watching, and it undoes both on each way out.
 */
using System.Security.Principal;
using CoreImage;
using CoreText;
using Foundation;
using ImageIO;
using LanveNor.Common;
using LanveNor.Main;
using LanveNor.ProcessManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Cropping;
using LanveNor.Ui.Events;
using LanveNor.Ui.MoveToProcess;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;
using UIKit;
using static LanveNor.Common.ImageUtil;
using EmFileType = LanveNor.Manager.FileIOManager.EmFileType;

namespace LanveNor.Ui.Forms;

public partial class MainWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
{
    /// <summary>
    /// Tells CopyCutDirectory whether to copy (Copy) or move (Cut) the source folder. Any other
    /// value, None included, runs the checks and the prompt and then neither copies nor moves.
    /// </summary>
    public enum enumCopyCutType
    {
        Cut,
        Copy,
        None
    }

    /// <summary>
    /// Tells the tree view apart from the list view, with None meaning neither.
    /// </summary>
    public enum enumCopyreeListType
    {
        Tree,
        List,
        None
    }


    /// <summary>
    /// Gives UIKit the thumbnail list's context menu. Call SetListView first so the press location
    /// reaches the list. Without it the menu still opens, but the list is not told.
    /// </summary>
    public class CtmListViewMenuDelegate : UIContextMenuInteractionDelegate
    {
        private CtmListView m_pParent;
        /// <summary>
        /// This static separator is shared by every instance, and the separator fields below add
        /// this same object at several places in one menu.
        /// </summary>
        public static MenuMemberItem SeparateMenuMemberItem = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.SEPARATOR, StringTextEnums.E_STR_CMD_QTITLE_SEPARATOR, null, 0);
        public void SetListView(CtmListView pParent)
        {
            this.m_pParent = pParent;
        }


        /// <summary>
        /// The trailing numbers 0, 1 and ushort.MaxValue on these four items are passed to
        /// MenuMemberItem unchanged.
        /// </summary>
        private MenuMemberItem mThumbContextDispColor = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_COLOR, "openDocument:", 0);

        private MenuMemberItem mThumbContextDispBW = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_BW, "openDocumentMonochrome:", 1);
        private MenuMemberItem mThumbContextDispNew = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_NEW, "newDocument:", ushort.MaxValue);
        private MenuMemberItem mThumbContextDispX3I = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_NEW_X3I, "newXEDocument:", ushort.MaxValue);

        private MenuMemberItem toolStripSeparatorConText1 = SeparateMenuMemberItem;

        private MenuMemberItem mThumbContextRename = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_RENAME, "renameFile:");

        private MenuMemberItem toolStripSeparatorConText2 = SeparateMenuMemberItem;

        private MenuMemberItem mThumbContextExtractJpeg = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_EXTRACT_JPEG, "extractJpeg:");

        private MenuMemberItem mThumbContextRotateCw = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_ROTATE_CW, "rotateR:");

        /// <summary>
        /// Created with visible set to false, like the mono item below. Both are still added to the
        /// list, so whether they show is up to MenuMemberItem.
        /// </summary>
        private MenuMemberItem mThumbContextRotateCcw = new MenuMemberItem(false, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_ROTATE_CCW, "rotateL:");

        /// <summary>
        /// Mark, mono and lock use NORMAL_OR_NOT, while every other item here uses NORMAL_ONLY.
        /// </summary>
        private MenuMemberItem mThumbContextMark = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_OR_NOT, StringTextEnums.E_STR_THUMB_MARK, "mark:");

        private MenuMemberItem mThumbContextBW = new MenuMemberItem(false, MenuMemberItem.enumMenuMemberItemType.NORMAL_OR_NOT, StringTextEnums.E_STR_THUMB_MONO, "mono:");

        private MenuMemberItem mThumbContextLock = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_OR_NOT, StringTextEnums.E_STR_THUMB_LOCK, "lockFiles:");

        private MenuMemberItem mThumbContextDelete = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_DELETE, "delete:");

        private MenuMemberItem toolStripSeparatorConText3 = SeparateMenuMemberItem;

        private MenuMemberItem mThumbContextSlideshow = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_SLIDESHOW, "slideShow:");

        private MenuMemberItem toolStripSeparatorConText4 = SeparateMenuMemberItem;

        private MenuMemberItem mThumbContextCut = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_CUT, "cutList:");

        private MenuMemberItem mThumbContextCopy = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_COPY, "copyList:");

        private MenuMemberItem mThumbContextPast = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_PAST, "pasteList:");

        private MenuMemberItem toolStripSeparatorConText5 = SeparateMenuMemberItem;

        private MenuMemberItem mThumbContextInfo = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_INFORMATION, "showInfoPanel:");


        /// <summary>
        /// Builds a new rating submenu on every call. Six items with selectors rate0: to rate5:
        /// become a UIMenu titled with the localized E_STR_THUMB_RATING text. That UIMenu is then
        /// attached to a parent item with selector rate: and number -1.
        /// </summary>
        private MenuMemberItem mThumbContextRating()
        {
            List<MenuMemberItem> list = new List<MenuMemberItem>();
            list.Add(new MenuMemberItem(visible: true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_RETING_0, "rate0:"));
            list.Add(new MenuMemberItem(visible: true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_RETING_1, "rate1:"));
            list.Add(new MenuMemberItem(visible: true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_RETING_2, "rate2:"));
            list.Add(new MenuMemberItem(visible: true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_RETING_3, "rate3:"));
            list.Add(new MenuMemberItem(visible: true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_RETING_4, "rate4:"));
            list.Add(new MenuMemberItem(visible: true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_RETING_5, "rate5:"));
            var sub_menu = MenuMemberItem.GetUIMenu(Utility.GetStringTxt4Control(StringTextEnums.E_STR_THUMB_RATING.ToString()).Text, list);

            MenuMemberItem result = new MenuMemberItem(visible: true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_RATING, "rate:",-1,sub_menu);
            list.Clear();

            list = null;

            return result;
        }


        /// <summary>
        /// Built the same way as the rating submenu, but with six colour items. The sixth pairs the
        /// E_STR_THUMB_COLOR_6 text with the color0: selector, so the selector numbers do not
        /// follow the text numbers.
        /// </summary>
        private MenuMemberItem mThumbContextLabel()
        {
            List<MenuMemberItem> list = new List<MenuMemberItem>();
            list.Add(new MenuMemberItem(visible: true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_COLOR_1, "color1:"));
            list.Add(new MenuMemberItem(visible: true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_COLOR_2, "color2:"));
            list.Add(new MenuMemberItem(visible: true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_COLOR_3, "color3:"));
            list.Add(new MenuMemberItem(visible: true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_COLOR_4, "color4:"));
            list.Add(new MenuMemberItem(visible: true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_COLOR_5, "color5:"));
            list.Add(new MenuMemberItem(visible: true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_COLOR_6, "color0:"));
            var sub_menu = MenuMemberItem.GetUIMenu(Utility.GetStringTxt4Control(StringTextEnums.E_STR_THUMB_VIEW_COLOR_NAME.ToString()).Text, list);

            MenuMemberItem result = new MenuMemberItem(visible: true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_VIEW_COLOR_NAME, "color:", -1, sub_menu);
            list.Clear();

            list = null;

            return result;
        }

        /// <summary>
        /// UIKit calls this through the configuration's action provider, and suggestedActions is
        /// ignored. It fills the list in display order and returns it as an untitled UIMenu.
        /// </summary>
        public UIMenu HandleGetContextMenuListView(UIMenuElement[] suggestedActions)
        {

            List<MenuMemberItem> list = new List<MenuMemberItem>();
            list.Add(this.mThumbContextDispColor);
            list.Add(this.mThumbContextDispBW);
            list.Add(this.mThumbContextDispNew);
            list.Add(this.mThumbContextDispX3I);
            list.Add(this.toolStripSeparatorConText1);
            list.Add(this.mThumbContextRename);
            list.Add(this.toolStripSeparatorConText2);
            list.Add(this.mThumbContextMark);
            list.Add(this.mThumbContextBW);
            list.Add(this.mThumbContextLock);

            // Rating and label are built per call rather than held in fields, so every time the
            // menu opens it gets new submenu objects.
            list.Add(mThumbContextRating());
            list.Add(mThumbContextLabel());


            // The order of the Add calls sets the on-screen order, not the order the fields are
            // declared in. Extract JPEG and the rotate items therefore appear after the two
            // submenus.
            list.Add(this.mThumbContextExtractJpeg);
            list.Add(this.mThumbContextRotateCw);
            list.Add(this.mThumbContextRotateCcw);
            list.Add(this.mThumbContextDelete);
            list.Add(this.toolStripSeparatorConText3);
            list.Add(this.mThumbContextSlideshow);
            list.Add(this.toolStripSeparatorConText4);
            list.Add(this.mThumbContextCut);
            list.Add(this.mThumbContextCopy);
            list.Add(this.mThumbContextPast);
            list.Add(this.toolStripSeparatorConText5);
            list.Add(this.mThumbContextInfo);
            var result = MenuMemberItem.GetUIMenu("", list);
            list.Clear();

            list = null;

            var del = UIApplication.SharedApplication.Delegate;

            return result;
        }

        /// <summary>
        /// Tells the list where the press happened before any items exist. The configuration is
        /// then created with a null identifier and a null preview provider, and
        /// HandleGetContextMenuListView later supplies the items.
        /// </summary>
        public override UIContextMenuConfiguration GetConfigurationForMenu(UIContextMenuInteraction interaction, CoreGraphics.CGPoint location)
        {

            if (this.m_pParent != null)
            {
                m_pParent.mouseRightClicked(location);
            }
            return UIContextMenuConfiguration.Create(null, null, HandleGetContextMenuListView);
        }

    }

    /// <summary>
    /// Context menu for a single folder-tree node. Each instance is tied, when built, to the tree,
    /// to the node view it reports on right-click, and to that node's folder path.
    /// </summary>
    public class CtmTreeViewMenuDelegate : UIContextMenuInteractionDelegate
    {
        DRALEZO.FolderTree.FolderTreeView m_parent;
        MyBox m_self;
        string fullPath;
        public static MenuMemberItem SeparateMenuMemberItem = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.SEPARATOR, StringTextEnums.E_STR_CMD_QTITLE_SEPARATOR, null, 0);

        private string _sTreeViewMenuTitle = "TreeViewContextMenu";
        private MenuMemberItem mThumbDirContextNewDir = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_NEWDIR, "newFolder:");
        private MenuMemberItem mThumbDirContextCut = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_DIR_CUT, "cutTree:");
        private MenuMemberItem mThumbDirContextCopy = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_DIR_COPY, "copyTree:");
        private MenuMemberItem mThumbDirContextPaste = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_DIR_PAST, "pasteTree:");
        private MenuMemberItem mThumbDirContextDelete = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_THUMB_DIR_DELETE, "deleteFolder:");
        private MenuMemberItem toolStripSeparatorConText1 = SeparateMenuMemberItem;

        public CtmTreeViewMenuDelegate(DRALEZO.FolderTree.FolderTreeView parent, MyBox self, string path)
        {
            this.m_parent = parent;
            this.m_self = self;
            fullPath = path;
        }

        /// <summary>
        /// Writes fullPath into each item's OptionValue before adding it, so the handlers know
        /// which folder was clicked. The items are instance fields, so the value stays on them
        /// between openings. The one separator field is added twice: after new-folder and again
        /// before delete.
        /// </summary>
        public UIMenu HandleGetContextMenuTreeView(UIMenuElement[] suggestedActions)
        {
            List<MenuMemberItem> list = new List<MenuMemberItem>();
            mThumbDirContextNewDir.OptionValue = this.fullPath;
            list.Add(mThumbDirContextNewDir);
            list.Add(toolStripSeparatorConText1);
            mThumbDirContextCut.OptionValue = this.fullPath;
            list.Add(mThumbDirContextCut);
            mThumbDirContextCopy.OptionValue = this.fullPath;
            list.Add(mThumbDirContextCopy);
            mThumbDirContextPaste.OptionValue = this.fullPath;
            list.Add(mThumbDirContextPaste);
            list.Add(toolStripSeparatorConText1);
            mThumbDirContextDelete.OptionValue = this.fullPath;
            list.Add(mThumbDirContextDelete);
            var result = MenuMemberItem.GetUIMenu("", list);
            list.Clear();

            list = null;

            return result;
        }
        
        public override UIContextMenuConfiguration GetConfigurationForMenu(UIContextMenuInteraction interaction, CoreGraphics.CGPoint location)
        {
            // With no tree set, the right-click notice is skipped, but the menu is still offered.
            m_parent?.RightClick(m_self);
            return UIContextMenuConfiguration.Create(null, null, HandleGetContextMenuTreeView);
        }
    }

    /// <summary>
    /// Bit flags with one bit per file kind, so kinds combine with |. For example, JPG | TIF is
    /// 0x02 | 0x04 = 0x06, and NONE (0) means no kind is set.
    /// </summary>
    [Flags]
    public enum DISPLAY_EXT
    {
        NONE = 0x00,
        X3F = 0x01,
        JPG = 0x02,
        TIF = 0x04,
        AVI = 0x08,
        X3I = 0x10,
        DNG = 0x20
    }

    /// <summary>
    /// Runs as async void and catches its errors inside. File watching is paused before the
    /// semaphore wait, so it also stays paused while waiting for SemaphoreTree0.
    /// </summary>
    async void MainWindow_DidDoubleClickHandlerAsync()
    {
        LanveNorUtility.LogDebug("+++DoubleClicked");
        AppDelegate appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
        appDelegate.PauseFileWatch = true;

        // Waits for other holders of SemaphoreTree0 to finish. From here on, every exit must
        // release the semaphore once and resume file watching.
        await SemaphoreTree0.WaitAsync();

        // While the loupe lock is on, the double-click is ignored. This return sits outside the
        // try/finally, so it does its own release and unpause.
        if (LoupeLockActive)
        {
            SemaphoreTree0.Release();
            appDelegate.PauseFileWatch = false;
            return;
        }

        try
        {
            try
            {
                // The first branch is taken when CtmIsSFFFileExist reports a match for the list
                // with these flags. Even then, a file opens only if something is selected.
                if (BusinessLogicMenu.CtmIsSFFFileExist(ctmListView, true, false, true, false, false))
                {
                    if (ctmListView.SelectedItems.Count != 0)
                    {
                        var focusedItem = ctmListView.Items.FocusedItem;
                        // A focused X3I file opens through newXEDocument: when IsX3IEditWondowOpen
                        // returns true. Anything else, including no focused item, goes through
                        // openDocument:.
                        if (focusedItem != null && focusedItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.X3I && IsX3IEditWondowOpen())
                        {
                            CallAppDelegate("newXEDocument:");
                        }
                        else
                        {
                            CallAppDelegate("openDocument:");
                        }
                    }
                }
                else
                {
                    var focusedItem = ctmListView.Items.FocusedItem;
                    if (focusedItem != null)
                    {
                        EmFileType fileType = focusedItem.imageFileInfoItem.imageFileInfo.FileType;
                        // Raw types that are not flagged as Dortanex images are rejected with C_03
                        // before any version check. The return still runs the finally.
                        if ((fileType == EmFileType.X3F || fileType == EmFileType.X3I || fileType == EmFileType.DNG || fileType == EmFileType.SFD)
                            && !focusedItem.imageFileInfoItem.imageFileInfo.IsDortanexImage)
                        {
                            ErrDialog.showErrDialog(E_ErrMsgID.E_ERRMSG_C_03, null, null, null);
                            return;
                        }
                    }

                    // With nothing focused, there is nothing to check or report.
                    if (focusedItem == null)
                        return;

                    EmFileType focusedFileType = focusedItem.imageFileInfoItem.imageFileInfo.FileType;
                    // JPG and TIF end here with no message. Every other type has its version read
                    // and then always gets the C_16 error. For example, a focused DNG flagged as a
                    // Dortanex image passes the check above and ends here with C_16.
                    if (focusedFileType != EmFileType.JPG && focusedFileType != EmFileType.TIF)
                    {
                        string cameraModel = null;
                        ulong processVersion = 0;
                        uint x3fVersion = 0;
                        LanveNor.Main.MainProcess.MainProcess.getInstance().checkX3FFileVersion(focusedItem.imageFileInfoItem.imageFileInfo, ref cameraModel, ref processVersion, ref x3fVersion);
                        LanveNorUtility.Log("************ E_ERRMSG_C_16 file:" + focusedItem.FileName, false);
                        ErrDialog.showErrDialog(E_ErrMsgID.E_ERRMSG_C_16, null, null, null);
                    }
                }
            }
            catch (LanveNorException ex)
            {
                // The error id's name and the file name in brackets go to an OK dialog; a file
                // a.x3f appears as "[a.x3f]".
                string fileName = "[" + ex.strFileName + "]";
                MessageBoxDialogOK messageBoxDialog = new MessageBoxDialogOK(ex.eErrMsgId.ToString(), fileName, null, true);
                messageBoxDialog.RunModal();
                messageBoxDialog.Dispose();
            }
            catch (Exception)
            {
                // Any other exception falls back to a general error dialog keyed by E_ERRMSG_C_14.
                MessageBoxDialogOK messageBoxDialog = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", E_ErrMsgID.E_ERRMSG_C_14.ToString(), null, true);
                messageBoxDialog.RunModal();
                messageBoxDialog.Dispose();
            }
        }
        finally
        {
            // Runs on every path out of the outer try and matches the single WaitAsync above.
            SemaphoreTree0.Release();
            appDelegate.PauseFileWatch = false;
        }
    }

    /// <summary>
    /// Copies or moves sourceDirName to destDirName. It refuses a destination inside the source. It
    /// asks before overwriting when isExistsFolder reports a clash, and that call can also change
    /// destDirName through ref. Each file under the source is mapped to a destination path by
    /// string replacement. Any exception ends in a dialog showing its message.
    /// </summary>
    async void CopyCutDirectory(string sourceDirName, string destDirName, enumCopyCutType eCopyCutType)
    {
        try
        {
            // Stops before touching any file when isSubFolder reports the destination as nested in
            // the source.
            if (isSubFolder(sourceDirName, destDirName))
            {
                MessageBoxDialogOK messageBoxDialog = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", "E_STR_THUMB_MESSAGE_NOTCREATEFILE", null, false);
                messageBoxDialog.RunModal();
                messageBoxDialog.Dispose();
                return;
            }

            // Starts as OK so that, when there is no clash, the work goes ahead without asking.
            DialogResult result = DialogResult.OK;
            if (isExistsFolder(sourceDirName, ref destDirName))
            {
                result = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_OVERWRITE_MSG1", destDirName).RunModal();
            }

            // srcDirs comes from file paths, so it holds only folders that contain at least one
            // file. For files /a/x/1.jpg and /a/x/2.jpg, Distinct leaves the single entry /a/x,
            // and an empty subfolder is not listed.
            List<string> srcFiles = Directory.GetFiles(sourceDirName, "*.*", SearchOption.AllDirectories).ToList();
            List<string> srcDirs = srcFiles.Select(ex => Path.GetDirectoryName(ex)).Distinct().ToList();

            if (result == DialogResult.OK)
            {
                // Each destination replaces every occurrence of sourceDirName in the path. With
                // source /p/a and destination /q/a, /p/a/img.jpg becomes /q/a/img.jpg.
                List<string> dstFiles = srcFiles.Select(ex => ex.Replace(sourceDirName, destDirName)).ToList();
                List<string> dstDirs = dstFiles.Select(ex => Path.GetDirectoryName(ex)).Distinct().ToList();

                // Copy gets the file and folder lists worked out above, while Cut moves the whole
                // folder in one call.
                if (eCopyCutType == enumCopyCutType.Copy)
                {
                    copyDirectory(sourceDirName, destDirName, dstFiles, dstDirs);
                }
                else if (eCopyCutType == enumCopyCutType.Cut)
                {
                    // If the source folder itself is locked, the move is dropped without any
                    // message.
                    NSFileAttributes attributes = null;
                    if (NSUtility.IsFileDirLocked(sourceDirName, ref attributes))
                        return;

                    // Unlock locked items before moving and remember their attributes
                    Dictionary<string, NSFileAttributes> lockedItems = new Dictionary<string, NSFileAttributes>();
                    // Each locked file, and then each locked folder, is unlocked before the move.
                    // Its saved attributes are stored under its source path so they can be put
                    // back afterwards.
                    foreach (string filePath in srcFiles)
                    {
                        attributes = null;
                        if (NSUtility.IsFileDirLocked(filePath, ref attributes))
                        {
                            NSUtility.UnlockFileDir(filePath, ref attributes);
                            lockedItems.Add(filePath, attributes);
                        }
                    }
                    foreach (string dirPath in srcDirs)
                    {
                        attributes = null;
                        if (NSUtility.IsFileDirLocked(dirPath, ref attributes))
                        {
                            NSUtility.UnlockFileDir(dirPath, ref attributes);
                            lockedItems.Add(dirPath, attributes);
                        }
                    }

                    // The move runs only after every lock found has been lifted.
                    moveDirectory(sourceDirName, destDirName);

                    // Restore the locks at the destination
                    if (lockedItems.Count > 0)
                    {
                        foreach (KeyValuePair<string, NSFileAttributes> item in lockedItems)
                        {
                            // Each saved path is mapped to its moved location with the same
                            // replacement used for copies, and the saved attributes are set there.
                            // A failure here is only logged and does not stop the other items.
                            string dstPath = item.Key.Replace(sourceDirName, destDirName);
                            if (item.Value != null)
                            {
                                NSError error;
                                if (!NSFileManager.DefaultManager.SetAttributes(item.Value, dstPath, out error))
                                {
                                    LanveNorUtility.Log(" failed to lock[3] dstPath=" + dstPath + ", err=" + error?.ToString(), false);
                                }
                                else
                                {
                                    LanveNorUtility.Log(" locked[3] dstPath=" + dstPath, false);
                                }
                            }
                        }
                    }

                    // Only a Cut clears the general pasteboard's strings. This line is reached
                    // only if the move did not throw.
                    UIPasteboard.General.Strings = null;
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception from the checks, file listing, copy or move ends here, and its message
            // is shown as the dialog text.
            MessageBoxDialogOK messageBoxDialog = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", ex.Message, null, true);
            messageBoxDialog.RunModal();
            messageBoxDialog.Dispose();
        }
    }
}
