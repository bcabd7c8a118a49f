/*
 * Decides, for each menu command, context-menu entry and button, whether it should be enabled. The
 * checks cover the main list view, the folder tree, a single item in a review window and the X3I
 * window. Each method is a static yes/no query over the state it is given: the list view's items
 * and selection, a tree's selected node, one item's type, lock and limit flags, window counts, or
 * a capability object. Most methods first return false when bLoupeLock is set and then pass the
 * rest of the decision to BusinessLogicMenu, BusinessLogic or one of the small private helpers at
 * the bottom. No state is kept between calls, so they can be called in any order; the only reads
 * from outside are the MainProcess singleton flag and the caller-supplied paste delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LanveNor.Ui.View;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.Common
{
    /// <summary>
    /// Has only static members, so every answer comes from its arguments plus whatever the called
    /// business-logic helpers read. Callers usually pass the current loupe state as bLoupeLock on
    /// each call rather than having it stored here.
    /// </summary>
    public class FuncMenuEnable
    {
        #region 必要な引数 "System.Windows.Forms.TreeView treeView" または "LanveNor.Ui.View.CtmListView ctmListView" のprefix
        // メイン

        public delegate bool DelegateCkFunc1();

        // Fileメニュー
        public delegate bool DelegateMainMenuCheck(CtmListView ctmListView, bool bLoupeLock);

        /// <summary>
        /// Colour-open needs three things to pass in order: no loupe lock, a reference item that
        /// does not block colour mode (see CheckLockWithColorMode with bIsMono false), and a
        /// positive answer from CtmIsSFFFileExist.
        /// </summary>
        public static bool IsMainFileOpenColor(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // モノクロ選択中ではメニューを押せない
            if (false == CheckLockWithColorMode(ctmListView, false)) { return false; }

            // The fourth argument is computed here from whether the list has any selection, so the
            // same call serves both the selected and the unselected case.
            return BusinessLogicMenu.CtmIsSFFFileExist(ctmListView, true, false, 0 < ctmListView.SelectedItems.Count, false, true);
        }

        /// <summary>
        /// Same gates as the colour variant with the colour-mode test inverted, plus a
        /// monochrome-file check that runs only when the SFF check has already passed.
        /// </summary>
        public static bool IsMainFileOpenMono(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // カラー選択中ではメニューを押せない
            if (false == CheckLockWithColorMode(ctmListView, true)) { return false; }

            bool bReturn = BusinessLogicMenu.CtmIsSFFFileExist(ctmListView, true, false, 0 < ctmListView.SelectedItems.Count, false, true);
            if (bReturn)
            {
                // A false result here disables the command even when the SFF check succeeded.
                bReturn = BusinessLogicMenu.CtmIsFileExistMonochrome(ctmListView, true, false, 0 < ctmListView.SelectedItems.Count, false, true);
            }

            return bReturn;
        }

        /// <summary>
        /// Unlike the two variants above, this one skips the colour-mode lock test, so the lock and
        /// Mono flags of the current item do not affect it.
        /// </summary>
        public static bool IsMainFileOpenColorMono(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            return BusinessLogicMenu.CtmIsSFFFileExist(ctmListView, true, false, 0 < ctmListView.SelectedItems.Count, false, true);
        }

        /// <summary>
        /// Picks one reference item: the first selected item, or the first item in the list when
        /// nothing is selected. For a locked item of type NON, TIFF or DNG it returns true only
        /// when the item's Mono flag equals bIsMono. Example: a locked DNG with Mono true gives
        /// false for the colour check (bIsMono false) and true for the mono check.
        /// </summary>
        private static bool CheckLockWithColorMode(CtmListView ctmListView, bool bIsMono)
        {
            CtmListViewItem itemCur = null;
            // When SelectedItems is null or empty, the code falls back to the first list item
            // instead of failing.
            if ((ctmListView.SelectedItems != null) && (0 < ctmListView.SelectedItems.Count))
            {
                itemCur = ctmListView.SelectedItems[0];
            }
            else if (0 < ctmListView.Items.Count)
            {
                itemCur = ctmListView.Items[0];
            }
            // An empty list leaves no reference item, so both colour and mono open become
            // disabled.
            if (itemCur == null) { return false; }

            // LockItem以外は判定できない
            if ((Manager.FileIOManager.EmFileType.NON != itemCur.imageFileInfoItem.imageFileInfo.FileType) &&
                (Manager.FileIOManager.EmFileType.TIFF != itemCur.imageFileInfoItem.imageFileInfo.FileType) &&
                (Manager.FileIOManager.EmFileType.DNG != itemCur.imageFileInfoItem.imageFileInfo.FileType) && 
                (Manager.FileIOManager.EmFileType.DNG != itemCur.imageFileInfoItem.imageFileInfo.FileType))
            {
                // File types other than NON, TIFF and DNG are never blocked by lock or colour mode
                // here.
                return true;
            }

            // LOCK状態以外は判定しない
            if (false == itemCur.Lock) { return true; }

            // 同じカラー なら
            if (bIsMono == itemCur.Mono)
            {
                // Ok!
                return true;
            }

            return false;
        }

        /// <summary>
        /// The command must pass the SFF check first, then the window limits, then the TIFF rule;
        /// each later step can only clear the result. Example on a 64-bit process: review=2, X3I=0,
        /// XE=0 stays true; review=3 gives false; any open X3I or XE window gives false.
        /// </summary>
        public static bool IsMainFileOpenNew_SEPARATE(CtmListView ctmListView, bool bLoupeLock, int reviewWindowCount, int reviewX3IWindowCount, int xeWindowCount)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            bool bReturn = BusinessLogicMenu.CtmIsSFFFileExist(ctmListView, true, false, (ctmListView.SelectedItems.Count > 0), false, true);

            if (bReturn)
            {
                // MaxWindowCountなら
                if (reviewWindowCount >= 3)
                {
                    // Three or more open review windows is the limit on 64-bit processes.
                    bReturn = false;
                }

                // 32bit版は1ウィンドウのみ
                if(IntPtr.Size == 4)
                {
                    // This assignment replaces the earlier result, so on a 32-bit process (pointer
                    // size 4) only review<1 counts: 0 gives true, 1 gives false. The X3I and XE
                    // checks come after it so they can still force false.
                    bReturn = reviewWindowCount < 1;
                }

                // RVX3Iが開いていたら
                if (reviewX3IWindowCount >= 1)
                {
                    bReturn = false;
                }

                // XEが開いていたら
                if (xeWindowCount >= 1)
                {
                    bReturn = false;
                }
            }

            // すべてTiffなら
            if (bReturn)
            {
                // The TIFF rule only applies while at least one review window is already open;
                // with none open, a TIFF-only choice can still open the first window.
                if (reviewWindowCount > 0)
                {
                    // Counts TIFF items among the selection when there is one, otherwise among all
                    // list items.
                    int iTiffCount = 0;
                    if (ctmListView.SelectedItems.Count() > 0)
                    {
                        for (int iCount = 0; iCount < ctmListView.SelectedItems.Count(); iCount++)
                        {
                            CtmListViewItem item = ctmListView.SelectedItems[iCount];

                            // Tiffなら
                            if (item.imageFileInfoItem.imageFileInfo.FileType == Manager.FileIOManager.EmFileType.TIFF)
                            {
                                iTiffCount++;
                            }
                        }

                        // The counts are equal only when every selected item is TIFF. Example:
                        // with 2 selected TIFF files the result is false; with one TIFF and one
                        // other file it stays true.
                        if (iTiffCount == ctmListView.SelectedItems.Count())
                        {
                            bReturn = false;
                        }
                    }
                    else
                    {
                        for (int iCount = 0; iCount < ctmListView.Items.Count(); iCount++)
                        {
                            CtmListViewItem item = ctmListView.Items[iCount];

                            // Tiffなら
                            if (item.imageFileInfoItem.imageFileInfo.FileType == Manager.FileIOManager.EmFileType.TIFF)
                            {
                                iTiffCount++;
                            }
                        }

                        // An empty list also makes the counts equal (0 == 0), which leaves the
                        // command disabled.
                        if (iTiffCount == ctmListView.Items.Count())
                        {
                            bReturn = false;
                        }
                    }
                }
            }

            return bReturn;
        }

        /// <summary>
        /// Enabled when not loupe-locked and CtmIsX3IFileExist reports a match, with the selection
        /// flag built as in the open commands.
        /// </summary>
        public static bool IsMainFileOpenFrameCheck(CtmListView ctmListView, bool bLoupeLock, int reviewWindowCount)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            return BusinessLogicMenu.CtmIsX3IFileExist(ctmListView, true, false, (ctmListView.SelectedItems.Count > 0), false, true);
        }

        // Fileメニュー

        public static bool IsMainFileRename(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPESTATE中は、メニュー操作出来ない
            if (bLoupeLock) { return false; }

            // isMainRenameExistCheck repeats the loupe test and then asks IsRenameExistFile about
            // the whole list.
            return isMainRenameExistCheck(ctmListView, bLoupeLock);
        }

        /// <summary>
        /// Save is enabled when either the X3f check or the DNG Process6 check passes.
        /// </summary>
        public static bool IsMainFileSave(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE状態なら
            if (bLoupeLock) { return false; }

            // The single '|' evaluates both checks on every call and then ORs the results.
            bool bReturn = BusinessLogicMenu.CtmIsX3fExist(ctmListView, true, false, false, true)
                        | BusinessLogicMenu.CtmIsDNGProcess6Exist(ctmListView, true, false, false, true, true);

            return bReturn;
        }

        /// <summary>
        /// Uses the same X3f/DNG pair as Save, but with a different second argument to the X3f
        /// check and a different last argument to the DNG check.
        /// </summary>
        public static bool IsMainFileExtractJpeg(CtmListView ctmListView, bool bLoupeLock)
        {
            if (bLoupeLock)
            {
                return false;
            }

            // Either check passing is enough to enable the command.
            bool bReturn = BusinessLogicMenu.CtmIsX3fExist(ctmListView, false, false, false, true)
                        | BusinessLogicMenu.CtmIsDNGProcess6Exist(ctmListView, true, false, false, true, false);

            // すべてX3Iファイルなら
            BusinessLogic.IsAllX3i(ctmListView.SafeItems.ToList());

            return bReturn;
        }

        /// <summary>
        /// Only the loupe state matters; the photo-info command stays enabled with an empty list.
        /// </summary>
        public static bool IsMainFilePhotoInfo(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE中は無効
            return isMainCom2NoFileOK(ctmListView, bLoupeLock);
        }

        /// <summary>
        /// Disabled on 32-bit processes whatever the loupe state; on 64-bit only the loupe lock is
        /// checked.
        /// </summary>
        public static bool IsMainFilePrinterSetting(CtmListView ctmListView, bool bLoupeLock)
        {
            // 32bit版は無効
            if (IntPtr.Size == 4) { return false; }

            return isMainCom2NoFileOK(ctmListView, bLoupeLock);
        }

        /// <summary>
        /// Print passes through three stages: the process must be 64-bit, not loupe-locked and have
        /// a picture (IsExistPicture); then list-wide type checks can clear it; then a non-empty
        /// selection settles the result by itself.
        /// </summary>
        public static bool IsMainFilePrint(CtmListView ctmListView, bool bLoupeLock)
        {
            // 32bit版は無効
            if (IntPtr.Size == 4) { return false; }

            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // If no picture is found, the later stages are skipped and the command stays disabled.
            bool bReturn = BusinessLogicMenu.IsExistPicture(ctmListView, true);

            if (bReturn)
            {
                // One snapshot of all items is reused by the three list-wide type checks.
                List<CtmListViewItem> allItems = ctmListView.SafeItems.ToList();

                // すべてTiffなら
                if (BusinessLogic.IsAllTiff16bit(allItems))
                {
                    // These three checks only ever set false, so any one of them matching is
                    // enough to disable the command.
                    bReturn = false;
                }

                // すべてX3Iなら
                if (BusinessLogic.IsAllX3i(allItems))
                {
                    bReturn = false;
                }

                // すべてTiffまたはX3Iなら
                if (BusinessLogic.IsAllTiffOrX3I(allItems))
                {
                    bReturn = false;
                }

                // 選択中のファイルに印刷可能なものがあれば有効
                if (ctmListView.SelectedItems.Count > 0)
                {
                    // With a selection, this loop overrides the list-wide checks: the first
                    // selected item that can be printed sets true and stops the loop. Example:
                    // selection [16-bit TIFF, JPEG] gives false and then true.
                    for (int iCount = 0; iCount < ctmListView.SelectedItems.Count; iCount++)
                    {
                        CtmListViewItem item = ctmListView.SelectedItems[iCount];

                        // An item cannot be printed when its type is in IncompatiblePrintTypes or
                        // it is a 16-bit TIFF according to IsTiff16bit.
                        if (BusinessLogicMenu.IncompatiblePrintTypes.Contains(item.imageFileInfoItem.imageFileInfo.FileType)
                            || BusinessLogic.IsTiff16bit(item.imageFileInfoItem.imageFileInfo))
                        {
                            bReturn = false;
                        }
                        else
                        {
                            bReturn = true;
                            break;
                        }
                    }
                }
            }

            return bReturn;
        }

        /// <summary>
        /// Disabled on 32-bit processes and during loupe; otherwise IsExistNotAVI decides.
        /// </summary>
        public static bool IsMainFileSlideShow(CtmListView ctmListView, bool bLoupeLock)
        {
            // 32bit版は無効
            if (IntPtr.Size == 4) { return false; }

            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            return BusinessLogicMenu.IsExistNotAVI(ctmListView, true);
        }

        public static bool IsMainFilePreferenseSetting(CtmListView ctmListView, bool bLoupeLock)
        {
            // Needs no file; only the loupe state can disable it.
            return isMainCom2NoFileOK(ctmListView, bLoupeLock);
        }

        public static bool IsMainFileTerminate(CtmListView ctmListView, bool bLoupeLock)
        {
            // Terminate stays enabled even during loupe, because isMainCom1AlwaysOK returns true
            // without looking at its arguments.
            return isMainCom1AlwaysOK(ctmListView, bLoupeLock);
        }

        // Editメニュー

        public static bool IsMainEditSelAll(CtmListView ctmListView, bool bLoupeLock)
        {
            // Select-all needs at least one file in the list (isMainCom3ExistCheck) and no loupe
            // lock.
            return isMainCom3ExistCheck(ctmListView, bLoupeLock);
        }

        public static bool IsMainEditSelMark(CtmListView ctmListView, bool bLoupeLock)
        {
            return isMainCom3ExistCheck(ctmListView, bLoupeLock);
        }

        public static bool IsMainEditSelMono(CtmListView ctmListView, bool bLoupeLock)
        {
            return isMainCom3ExistCheck(ctmListView, bLoupeLock);
        }

        public static bool IsMainEditSelLock(CtmListView ctmListView, bool bLoupeLock)
        {
            return isMainCom3ExistCheck(ctmListView, bLoupeLock);
        }

        public static bool IsMainEditSelFree(CtmListView ctmListView, bool bLoupeLock)
        {
            // Deselect needs a current selection, so it uses the selection helper instead of the
            // existence helper used by the other selection commands.
            return isMainCom4SelectCheck(ctmListView, bLoupeLock);
        }

        public static bool IsMainEditSelInvert(CtmListView ctmListView, bool bLoupeLock)
        {
            return isMainCom3ExistCheck(ctmListView, bLoupeLock);
        }

        /// <summary>
        /// Rotation is allowed when CtmIsPicState accepts RotateR, unless every selected item is a
        /// 16-bit TIFF.
        /// </summary>
        public static bool IsMainEditRotateR(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // If CtmIsPicState refuses, the TIFF test below is skipped.
            bool bReturn = BusinessLogicMenu.CtmIsPicState(ctmListView, BusinessLogicMenu.enumEditMenuState.RotateR);

            // 選択中がすべてTiffなら無効
            if (bReturn)
            {
                // The selection is rebuilt from SafeItems by filtering on each item's Selected
                // flag.
                List<CtmListViewItem> selectedItems = ctmListView.SafeItems.Where(item => item.Selected).ToList();
                // With nothing selected the count test fails, so the TIFF rule cannot disable the
                // command and the CtmIsPicState result stands.
                if (selectedItems != null && selectedItems.Count > 0 && BusinessLogic.IsAllTiff16bit(selectedItems))
                {
                    bReturn = false;
                }
            }

            return bReturn;
        }

        /// <summary>
        /// Mirrors the right rotation, with the RotateL state passed to CtmIsPicState.
        /// </summary>
        public static bool IsMainEditRotateL(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // If CtmIsPicState refuses, the TIFF test below is skipped.
            bool bReturn = BusinessLogicMenu.CtmIsPicState(ctmListView, BusinessLogicMenu.enumEditMenuState.RotateL);

            // 選択中がすべてTiffなら無効
            if (bReturn)
            {
                // Same filtering of SafeItems by the Selected flag as in the right rotation.
                List<CtmListViewItem> selectedItems = ctmListView.SafeItems.Where(item => item.Selected).ToList();
                if (selectedItems != null && selectedItems.Count > 0 && BusinessLogic.IsAllTiff16bit(selectedItems))
                {
                    bReturn = false;
                }
            }

            return bReturn;
        }

        public static bool IsMainEditMark(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // The mark command depends only on the loupe state and CtmIsPicState with the Mark
            // state.
            return BusinessLogicMenu.CtmIsPicState(ctmListView, BusinessLogicMenu.enumEditMenuState.Mark);
        }

        public static bool IsMainEditMono(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // The monochrome toggle needs both the Mono picture state and a monochrome-capable
            // file.
            bool bReturn = BusinessLogicMenu.CtmIsPicState(ctmListView, BusinessLogicMenu.enumEditMenuState.Mono);
            if (bReturn)
            {
                // The fourth argument is fixed to true here, while the file-open checks pass
                // whether the list has a selection.
                bReturn = BusinessLogicMenu.CtmIsFileExistMonochrome(ctmListView, true, false, true, false, false);
            }

            return bReturn;
        }

        public static bool IsMainEditLock(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // The lock command depends only on the loupe state and CtmIsPicState with the Lock
            // state.
            return BusinessLogicMenu.CtmIsPicState(ctmListView, BusinessLogicMenu.enumEditMenuState.Lock);
        }

        public static bool IsMainEditRate(CtmListView ctmListView, bool bLoupeLock, BusinessLogicMenu.enumEditMenuState enumEditMenuState)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // The caller chooses which rating state CtmIsPicState checks.
            return BusinessLogicMenu.CtmIsPicState(ctmListView, enumEditMenuState);
        }

        public static bool IsMainEditLabel(CtmListView ctmListView, bool bLoupeLock, BusinessLogicMenu.enumEditMenuState enumEditMenuState)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // The caller chooses which label state CtmIsPicState checks, the same way as for
            // ratings.
            return BusinessLogicMenu.CtmIsPicState(ctmListView, enumEditMenuState);
        }

        public static bool IsMainEditDelete(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // Delete needs a selection and at least one selected item that is not locked.
            bool bReturn = isMainCom4SelectCheck(ctmListView, bLoupeLock);

            // 選択中がすべてロックなら無効
            if (bReturn)
            {
                // When every selected item is locked the command is disabled, because a locked
                // file is not to be deleted. Example: 3 selected, 1 unlocked keeps it enabled.
                bReturn = !BusinessLogicMenu.IsSelectedAllLock(ctmListView);
            }

            return bReturn;
        }

        public static bool IsMainEditCopy(CtmListView ctmListView, bool bLoupeLock)
        {
            // Copy needs a selection and no loupe lock.
            return isMainCom4SelectCheck(ctmListView, bLoupeLock);
        }

        public static bool IsMainEditCut(CtmListView ctmListView, bool bLoupeLock)
        {
            // Cut follows the same rule as copy.
            return isMainCom4SelectCheck(ctmListView, bLoupeLock);
        }

        public static bool IsMainEditPaste_SEPAREATE(CtmListView ctmListView, bool bLoupeLock, DelegateCkFunc1 canPasteFunc)
        {
            // A null delegate throws before the loupe check, so callers must always supply one.
            if (canPasteFunc == null) { throw new Exception("invalid param"); }

            bool bReturn = isMainCom2NoFileOK(ctmListView, bLoupeLock);

            // 貼り付けチェック
            if (bReturn)
            {
                // The paste probe runs only when the loupe check has passed, so it is not called
                // during loupe.
                bReturn = canPasteFunc();
            }

            return bReturn;
        }

        public static bool IsMainEditBatch(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // The X3f and DNG checks are called with a different flag pattern depending on whether
            // anything is selected.
            bool bReturn = false;
            if (ctmListView.SelectedItems.Count > 0)
            {
                // Selected case: the third argument is true and the fourth false for both checks.
                bReturn = BusinessLogicMenu.CtmIsX3fExist(ctmListView, true, false, true, false)
                        | BusinessLogicMenu.CtmIsDNGProcess6Exist(ctmListView, true, false, true, false, true);
            }
            else
            {
                // Unselected case: the third argument is false and the fourth true.
                bReturn = BusinessLogicMenu.CtmIsX3fExist(ctmListView, true, false, false, true)
                        | BusinessLogicMenu.CtmIsDNGProcess6Exist(ctmListView, true, false, false, true, true);
            }

            return bReturn;
        }

        // Viewメニュー

        public static bool IsMainViewDisplayThumbnailMode(CtmListView ctmListView, bool bLoupeLock)
        {
            // Every View menu entry below needs no file and depends only on the loupe state.
            return isMainCom2NoFileOK(ctmListView, bLoupeLock);
        }

        public static bool IsMainViewThumbnailSize(CtmListView ctmListView, bool bLoupeLock)
        {
            return isMainCom2NoFileOK(ctmListView, bLoupeLock);
        }

        public static bool IsMainViewThumbnailMode(CtmListView ctmListView, bool bLoupeLock)
        {
            return isMainCom2NoFileOK(ctmListView, bLoupeLock);
        }

        public static bool IsMainViewDisplayExtension(CtmListView ctmListView, bool bLoupeLock)
        {
            return isMainCom2NoFileOK(ctmListView, bLoupeLock);
        }

        public static bool IsMainViewDisplayProperties(CtmListView ctmListView, bool bLoupeLock)
        {
            return isMainCom2NoFileOK(ctmListView, bLoupeLock);
        }

        public static bool IsMainViewDisplayOrder(CtmListView ctmListView, bool bLoupeLock)
        {
            return isMainCom2NoFileOK(ctmListView, bLoupeLock);
        }

        public static bool IsMainViewSortOrder(CtmListView ctmListView, bool bLoupeLock)
        {
            return isMainCom2NoFileOK(ctmListView, bLoupeLock);
        }

        public static bool IsMainViewRefresh(CtmListView ctmListView, bool bLoupeLock)
        {
            // Refresh follows the same loupe-only rule as the other View entries.
            return isMainCom2NoFileOK(ctmListView, bLoupeLock);
        }

        // Helpメニュー

        public static bool IsMainHelpLanveNor(CtmListView ctmListView, bool bLoupeLock)
        {
            // This Help entry stays enabled during loupe, like Terminate.
            return isMainCom1AlwaysOK(ctmListView, bLoupeLock);
        }

        public static bool IsMainHelpUpdateLenzsData(CtmListView ctmListView, bool bLoupeLock)
        {
            // The remaining Help entries are disabled only during loupe.
            return isMainCom2NoFileOK(ctmListView, bLoupeLock);
        }

        public static bool IsMainHelpUpdateBRIREREL(CtmListView ctmListView, bool bLoupeLock)
        {
            return isMainCom2NoFileOK(ctmListView, bLoupeLock);
        }

        public static bool IsMainHelpAboutBRIREREL(CtmListView ctmListView, bool bLoupeLock)
        {
            return isMainCom2NoFileOK(ctmListView, bLoupeLock);
        }

        public static bool IsMainHelpDortanexWWNet(CtmListView ctmListView, bool bLoupeLock)
        {
            return isMainCom2NoFileOK(ctmListView, bLoupeLock);
        }

        /// <summary>
        /// Tier 1 of the shared rules: always true, even when the loupe lock is set.
        /// </summary>
        private static bool isMainCom1AlwaysOK(CtmListView ctmListView, bool bLoupeLock)
        {
            // Comment : Terminate
            return true;
        }

        /// <summary>
        /// Tier 2: disabled only by the loupe lock; the list contents are not read.
        /// </summary>
        private static bool isMainCom2NoFileOK(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE中は無効
            if (bLoupeLock) { return false; }

            return true;
        }

        /// <summary>
        /// Tier 3: needs no loupe lock and at least one file in the list according to IsExistFile.
        /// </summary>
        private static bool isMainCom3ExistCheck(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE中は無効
            if (bLoupeLock) { return false; }

            return BusinessLogicMenu.IsExistFile(ctmListView);
        }

        /// <summary>
        /// Tier 4: needs no loupe lock and a selection according to IsSelectedFile.
        /// </summary>
        private static bool isMainCom4SelectCheck(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE中は無効
            if (bLoupeLock) { return false; }

            return BusinessLogicMenu.IsSelectedFile(ctmListView);
        }

        /// <summary>
        /// Rename tier: no loupe lock and IsRenameExistFile must accept the list as a whole.
        /// </summary>
        private static bool isMainRenameExistCheck(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE中は無効
            if (bLoupeLock) { return false; }

            return BusinessLogicMenu.IsRenameExistFile(ctmListView);
        }


        // Ｔｒｅｅ側

        public static bool IsMainTreeNewFolder(CtmTreeView treeView, bool bLoupeLock)
        {
            // 選択ノードが無ければ無効
            return isMainTreeSelectedCheck(treeView, bLoupeLock);
        }
        /// <summary>
        /// Tree copy follows the same rule as the other tree commands: a selected node and no loupe
        /// lock.
        /// </summary>
        public static bool IsMainTreeCopy(CtmTreeView treeView, bool bLoupeLock)
        {
            // 選択ノードが無ければ無効
            return isMainTreeSelectedCheck(treeView, bLoupeLock);
        }
        /// <summary>
        /// Tree cut uses the same rule.
        /// </summary>
        public static bool IsMainTreeCut(CtmTreeView treeView, bool bLoupeLock)
        {
            // 選択ノードが無ければ無効
            return isMainTreeSelectedCheck(treeView, bLoupeLock);
        }
        /// <summary>
        /// Tree paste combines the node-selection rule with the caller's paste probe.
        /// </summary>
        public static bool IsMainTreePaste_SEPAREATE(CtmTreeView treeView, bool bLoupeLock, DelegateCkFunc1 canPasteFunc)
        {
            // As in the list-view paste, a null delegate throws before any other check.
            if (canPasteFunc == null) { throw new Exception("invalid param"); }

            // 選択ノードが無ければ無効
            bool bReturn = isMainTreeSelectedCheck(treeView, bLoupeLock);

            // 貼り付けチェック
            if (bReturn)
            {
                // The probe runs only when a node is selected and loupe is off.
                bReturn = canPasteFunc();
            }

            // The result is true only when both the node rule and the probe agree.
            return bReturn;
        }
        /// <summary>
        /// Tree delete needs only a selected node and no loupe lock.
        /// </summary>
        public static bool IsMainTreeDelete(CtmTreeView treeView, bool bLoupeLock)
        {
            // 選択ノードが無ければ無効
            return isMainTreeSelectedCheck(treeView, bLoupeLock);
        }

        /// <summary>
        /// Shared rule for the folder tree: no loupe lock and a selected node in the tree's
        /// treeWnd.
        /// </summary>
        private static bool isMainTreeSelectedCheck(CtmTreeView treeView, bool bLoupeLock)
        {
            // loupe 中は無効
            if (bLoupeLock) { return false; }

            // Reads SelectedNode from the wrapped treeWnd control, not from the CtmTreeView
            // itself.
            return treeView.treeWnd.SelectedNode != null;
        }
        #endregion "必要な引数" のprefix


        #region 必要な引数 "LanveNor.Ui.View.CtmListViewItem ctmListViewItem" のprefix
        // サブレビュー

        public delegate bool DelegateXEMenuCheck(CtmListView ctmListView, bool bLoupeLock);

        // Fileメニュー
        public static bool IsReviewFileOpenNew_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock, int iReviewWindowCount)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // 有効ならば判定する
            bool bReturn = (iReviewWindowCount < 3) ? true : false;

            // 32bit版は1ウィンドウのみ
            if(IntPtr.Size == 4)
            {
                // On 32-bit processes this replaces the limit of three with a single-window limit.
                // Example: count 0 gives true, count 1 gives false.
                bReturn = iReviewWindowCount < 1;
            }

            // Tiffならば
            if (ctmListViewItem.imageFileInfoItem.imageFileInfo.FileType == Manager.FileIOManager.EmFileType.TIFF)
            {
                // A TIFF item always disables opening a new review window, whatever the count;
                // this step comes last so it overrides both limits.
                bReturn = false;
            }

            return bReturn;
        }

        /// <summary>
        /// The 16-bit TIFF test comes before the loupe test, so such items return false at once.
        /// After that, the new-edit flag and the limit status can each only clear the result.
        /// </summary>
        public static bool IsReviewFileSaveDocument_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock)
        {
            if (BusinessLogic.IsTiff16bit(ctmListViewItem.imageFileInfoItem.imageFileInfo))
            {
                return false;
            }

            // Only the loupe state decides at this point.
            bool bReturn = isReviewCom7LoupeLockCkOnly(ctmListViewItem, bLoupeLock);

            // new edit画像の場合はメニュー無効
            if (bReturn && Main.MainProcess.MainProcess.getInstance().bNewEditImage)
            {
                // Reads bNewEditImage from the MainProcess singleton, so the answer also depends
                // on state held outside this item.
                bReturn = false;
            }

            // リミットファイルの場合はメニュー無効
            if (!ctmListViewItem.imageFileInfoItem.imageFileInfo.getImageLimitStatus())
            {
                // The limit status is checked even when the result is already false; it can never
                // turn the command back on.
                bReturn = false;
            }

            // Only an item that passed every step above returns true.
            return bReturn;
        }

        /// <summary>
        /// Photo info is disabled during loupe and in a duplicate window.
        /// </summary>
        public static bool IsReviewFilePhotoInfo_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock, bool bDupulicate)
        {
            // LOUPE STATEじゃない かつ 重複ウィンドウ出ていない で 有効
            if (bLoupeLock) { return false; }

            // 重複ウィンドウなら 無効
            bool bReturn = true;
            // isNotDuplicate returns the negation of bDupulicate, so true means a duplicate
            // window.
            if (!isNotDuplicate(ctmListViewItem, bDupulicate)) { bReturn = false; }

            // Neither the item's lock flag nor its file type affects this command.
            return bReturn;
        }

        /// <summary>
        /// Import/export depends only on the loupe state.
        /// </summary>
        public static bool IsReviewFileImportExport_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock)
        {
            // LOUPE中は無効
            return isReviewCom7LoupeLockCkOnly(ctmListViewItem, bLoupeLock);
        }

        /// <summary>
        /// Disabled on 32-bit processes; on 64-bit only the loupe lock is checked.
        /// </summary>
        public static bool IsReviewFilePrinterSetting_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock)
        {
            //32bitなら
            if(IntPtr.Size == 4) { return false; }

            // LOUPE中は無効
            return isReviewCom7LoupeLockCkOnly(ctmListViewItem, bLoupeLock);
        }

        /// <summary>
        /// Starts false, so a 16-bit TIFF item skips the block below and stays disabled.
        /// </summary>
        public static bool IsReviewFilePrint_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock)
        {
            // The three checks below run only for items that are not 16-bit TIFF.
            bool bReturn = false;

            // Tiffは除外
            if(!BusinessLogic.IsTiff16bit(ctmListViewItem.imageFileInfoItem.imageFileInfo))
            {
                // LOUPE中は無効
                bReturn = isReviewCom7LoupeLockCkOnly(ctmListViewItem, bLoupeLock);

                // リミットファイルの場合はメニュー無効
                if (!ctmListViewItem.imageFileInfoItem.imageFileInfo.getImageLimitStatus())
                {
                    // A limited file disables printing even when the loupe check passed.
                    bReturn = false;
                }

                // 64bit版のみメニュー表示
                if(IntPtr.Size == 4) { bReturn = false; }
            }

            // For example, a 64-bit process, no loupe and a non-limited JPEG item give true.
            return bReturn;
        }

        /// <summary>
        /// Closing the window is blocked only by the loupe lock.
        /// </summary>
        public static bool IsReviewFileClose_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock)
        {
            // LOUPE中は無効
            return isReviewCom7LoupeLockCkOnly(ctmListViewItem, bLoupeLock);
        }

        public static bool IsReviewFileTerminate_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock)
        {
            // Terminate in a review window is always enabled, as in the main window.
            return isReviewCom6AlwaysOK(ctmListViewItem, bLoupeLock);
        }

        // Editメニュー

        public static bool IsReviewEditRotateRorL_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock, bool bDupulicate)
        {
            // Tiffは除外
            if(BusinessLogic.IsTiff16bit(ctmListViewItem.imageFileInfoItem.imageFileInfo))
            {
                // 16-bit TIFF items cannot be rotated, and this check comes before the loupe test.
                return false;
            }

            // LOUPESTATE と lockFileItem 状態 で メニューを操作しない
            if (bLoupeLock) { return false; }

            // Starts enabled; the lock and limit tests can only clear it.
            bool bReturn = true;

            // lock で 無効
            if (!isNotLock(ctmListViewItem))
            {
                // A locked item cannot be rotated.
                bReturn = false;
            }
            
            // リミットファイルの場合はメニュー無効
            if (!ctmListViewItem.imageFileInfoItem.imageFileInfo.getImageLimitStatus())
            {
                // A limited file cannot be rotated either.
                bReturn = false;
            }

            // For example, an unlocked, non-limited item outside loupe gives true.
            return bReturn;
        }

        // マーク
        public static bool IsReviewEditMark_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock, bool bDupulicate)
        {
            // LOUPESTATE と lockFileItem 状態と DupulicateウィンドウON で メニューを操作しない
            if (bLoupeLock) { return false; }

            // Starts enabled; each test below can only clear it.
            bool bReturn = true;

            // lock と DupulicateウィンドウON で 無効
            if (!isNotLock(ctmListViewItem) || !isNotDuplicate(ctmListViewItem, bDupulicate))
            {
                // Either a locked item or a duplicate window disables marking.
                bReturn = false;
            }
            
            // The mark value is read only when the earlier tests passed.
            if (bReturn)
            {
                // Receives the mark value by reference from getFileTagMarkValue.
                UInt32 uiMarkValue = 0;
                if (false == Manager.FileIOManager.FileIOUtility.getFileTagMarkValue(ctmListViewItem.imageFileInfoItem.imageFileInfo, ref uiMarkValue))
                {
                    // A failed read of the mark value disables the command.
                    bReturn = false;
                }
            }

            // true means the item is unlocked, not in a duplicate window, and has a readable mark
            // value.
            return bReturn;
        }

        // ロック
        public static bool IsReviewEditLock_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock, bool bDupulicate)
        {
            // LOUPESTATE と DupulicateウィンドウON で メニューを操作しない
            if (bLoupeLock) { return false; }

            // DupulicateウィンドウON なら 無効
            return isNotDuplicate(ctmListViewItem, bDupulicate);
        }

        /// <summary>
        /// Delete in a review window needs no loupe lock, an unlocked item and a window that is not
        /// a duplicate.
        /// </summary>
        public static bool IsReviewEditDelete_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock, bool bDupulicate)
        {
            // LOUPESTATE と lockFileItem 状態と DupulicateウィンドウON で メニューを操作しない
            if (bLoupeLock) { return false; }

            // Starts enabled; the combined test below can only clear it.
            bool bReturn = true;

            // lock と DupulicateウィンドウON で 無効
            if (!isNotLock(ctmListViewItem) || !isNotDuplicate(ctmListViewItem, bDupulicate))
            {
                // Either a locked item or a duplicate window makes it false.
                bReturn = false;
            }

            // For example, an unlocked item in the main review window gives true.
            return bReturn;
        }

        /// <summary>
        /// Same rule as review delete: no loupe lock, an unlocked item and no duplicate window.
        /// </summary>
        public static bool IsReviewEditX3f_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock, bool bDupulicate)
        {
            // LOUPESTATE と lockFileItem 状態と DupulicateウィンドウON で メニューを操作しない
            if (bLoupeLock) { return false; }

            // Seeds the result from the loupe-only helper.
            bool bReturn = isReviewCom7LoupeLockCkOnly(ctmListViewItem, bLoupeLock);

            // lock と DupulicateウィンドウON で 無効
            if (!isNotLock(ctmListViewItem) || !isNotDuplicate(ctmListViewItem, bDupulicate))
            {
                // A locked item or a duplicate window overrides that seed.
                bReturn = false;
            }

            // For example, an unlocked item in a non-duplicate window outside loupe gives true.
            return bReturn;
        }

        // View
        public static bool IsReviewViewPageChange_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock, bool bDupulicate)
        {
            // 重複ウィンドウで無効
            if (bDupulicate) { return false; }

            // LOUPE中でなければ 有効
            return isReviewCom7LoupeLockCkOnly(ctmListViewItem, bLoupeLock);
        }

        /// <summary>
        /// The ruler toggle depends only on the loupe state.
        /// </summary>
        public static bool IsReviewViewRuler_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock)
        {
            // LOUPE中は無効
            return isReviewCom7LoupeLockCkOnly(ctmListViewItem, bLoupeLock);
        }
        
        /// <summary>
        /// The X3f adjust command depends only on the loupe state.
        /// </summary>
        public static bool IsReviewAdjustX3f_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock)
        {
            // LOUPE中は無効
            return isReviewCom7LoupeLockCkOnly(ctmListViewItem, bLoupeLock);
        }

        /// <summary>
        /// Adjust-mode file needs no loupe lock and a file that is not limited.
        /// </summary>
        public static bool IsReviewAdjustModeFile_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock)
        {
            // LOUPE中は無効
            bool bReturn = isReviewCom7LoupeLockCkOnly(ctmListViewItem, bLoupeLock);
            
            // リミットファイルの場合はメニュー無効
            if (!ctmListViewItem.imageFileInfoItem.imageFileInfo.getImageLimitStatus())
            {
                // A limited file overrides the loupe result.
                bReturn = false;
            }

            // For example, a limited file outside loupe gives false.
            return bReturn;
        }
        
        public static bool IsReviewAdjustWarn_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock)
        {
            // Always enabled, even during loupe and regardless of the item.
            return true;
        }
        
        /// <summary>
        /// The palette depends only on the loupe state.
        /// </summary>
        public static bool IsReviewAdjustPalette_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock)
        {
            // LOUPE中は無効
            return isReviewCom7LoupeLockCkOnly(ctmListViewItem, bLoupeLock);
        }
        
        /// <summary>
        /// The guide depends only on the loupe state.
        /// </summary>
        public static bool IsReviewAdjustGuide_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock)
        {
            // LOUPE中は無効
            return isReviewCom7LoupeLockCkOnly(ctmListViewItem, bLoupeLock);
        }
        
        /// <summary>
        /// The aspect-ratio entry depends only on the loupe state.
        /// </summary>
        public static bool IsReviewAdjustAspectRatio_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock)
        {
            // LOUPE中は無効
            return isReviewCom7LoupeLockCkOnly(ctmListViewItem, bLoupeLock);
        }
        
        /// <summary>
        /// Saving needs a non-16-bit-TIFF item, no duplicate window, no loupe lock and a file that
        /// is not limited, tested in that order.
        /// </summary>
        public static bool IsReviewAdjustX3fSave_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock, bool bDupulicate)
        {
            // Tiffは除外
            if(BusinessLogic.IsTiff16bit(ctmListViewItem.imageFileInfoItem.imageFileInfo))
            {
                // Returns at once for 16-bit TIFF, before the duplicate or loupe state is looked
                // at.
                return false;
            }

            // 重複ウィンドウが出ていない かつ LOUPE中でないで 有効
            if (bDupulicate) { return false; }

            // Only the loupe state remains to be checked at this point.
            bool bReturn = isReviewCom7LoupeLockCkOnly(ctmListViewItem, bLoupeLock);

            // リミットファイルの場合はメニュー無効
            if (!ctmListViewItem.imageFileInfoItem.imageFileInfo.getImageLimitStatus())
            {
                // A limited file disables saving even when everything else passed.
                bReturn = false;
            }

            // For example, a non-limited X3f outside loupe in the main window gives true.
            return bReturn;
        }
        
        public static bool IsReviewHelpLanveNor_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock)
        {
            // This Help entry is always enabled in review windows, including during loupe.
            return isReviewCom6AlwaysOK(ctmListViewItem, bLoupeLock);
        }

        public static bool IsReviewHelpUpdateBRIREREL_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock)
        {
            // LOUPE中は無効
            return isReviewCom7LoupeLockCkOnly(ctmListViewItem, bLoupeLock);
        }

        public static bool IsReviewHelpAboutBRIREREL_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock)
        {
            // LOUPE中は無効
            return isReviewCom7LoupeLockCkOnly(ctmListViewItem, bLoupeLock);
        }

        public static bool IsReviewHelpDortanexSPPWWNet_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock)
        {
            // LOUPE中は無効
            return isReviewCom7LoupeLockCkOnly(ctmListViewItem, bLoupeLock);
        }

        /// <summary>
        /// Returns false during loupe; otherwise the result is exactly the LoupeMode flag passed
        /// in.
        /// </summary>
        public static bool IsReviewContextLoupeSize_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock
                                                           , bool bFullResMode, bool LoupeMode)
        {
            // The loupe lock wins over LoupeMode.
            if (bLoupeLock) { return false; }

            if (LoupeMode)
            {
                return LoupeMode;
            }
            
            // Outside loupe, true when LoupeMode is true and false when it is false.
            return LoupeMode;
        }


        /// <summary>
        /// Fit-in needs no loupe lock, a finished initial request, a positive IsLoupeZoomMenuEnable
        /// for the capability and a file that is not limited.
        /// </summary>
        public static bool IsReviewContextReviewFitIn_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock
                                                             , Manager.ImageProcessingManager.ClassDllCapabilityData capability, bool bFullResMode                                                             
                                                             , bool bInitRequestEnd)
        {
            // Loupe lock is checked first.
            if (bLoupeLock) { return false; }

            // RV-X3I 起動完了前はOFF  
            if (bInitRequestEnd == false) { return false; }

            // A null capability makes this false, which disables the command.
            bool bReturn = IsLoupeZoomMenuEnable(capability, bFullResMode);
            if(!ctmListViewItem.imageFileInfoItem.imageFileInfo.getImageLimitStatus())
            {
                // A limited file overrides the zoom-capability result.
                bReturn = false;
            }
            return bReturn;
        }

        /// <summary>
        /// Uses the same gates as fit-in.
        /// </summary>
        public static bool IsReviewContextReviewSameSize_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock
                                                                , Manager.ImageProcessingManager.ClassDllCapabilityData capability, bool bFullResMode
                                                                , int parcent, bool bInitRequestEnd)
        {
            // Loupe lock is checked first.
            if (bLoupeLock) { return false; }

            // RV-X3I 起動完了前はOFF  
            if (bInitRequestEnd == false) { return false; }

            // The same zoom-capability rule as fit-in.
            bool bReturn = IsLoupeZoomMenuEnable(capability, bFullResMode);
            if (!ctmListViewItem.imageFileInfoItem.imageFileInfo.getImageLimitStatus())
            {
                // A limited file disables the command here as well.
                bReturn = false;
            }
            return bReturn;
        }

        /// <summary>
        /// Same gates as the zoom entries but without the file-limit check, so a limited file can
        /// still show the loupe.
        /// </summary>
        public static bool IsReviewBtnLoupeDisplay_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock
                               , Manager.ImageProcessingManager.ClassDllCapabilityData capability, bool bFullResMode
                               , bool bInitRequestEnd)
        {
            // Loupe lock is checked first.
            if (bLoupeLock) { return false; }

            // RV-X3I 起動完了前はOFF
            if (bInitRequestEnd == false) { return false; }

            // Outside loupe and after initialization, capability and full-res mode decide.
            return IsLoupeZoomMenuEnable(capability, bFullResMode);
        }

        /// <summary>
        /// Once loupe is off and initialization has finished, the button simply follows
        /// bIsDisplayLoupe.
        /// </summary>
        public static bool IsReviewBtnTextStepLoupe_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock
                                                           , bool bIsDisplayLoupe, bool bInitRequestEnd)
        {
            // Loupe lock is checked first.
            if (bLoupeLock) { return false; }

            // RV-X3I 起動完了前はOFF  
            if (bInitRequestEnd == false) { return false; }

            // Outside loupe and after initialization, the button is enabled only while the loupe
            // is shown.
            return bIsDisplayLoupe;
        }

        /// <summary>
        /// Full-res needs a finished initial request and a capability that reports
        /// IsSpecialUiFullRes; any TIFF item then disables it.
        /// </summary>
        public static bool IsReviewBtnFullRes_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock
                                  , Manager.ImageProcessingManager.ClassDllCapabilityData capability
                                  , bool bInitRequestEnd)
        {
            // Loupe lock is checked first.
            if (bLoupeLock) { return false; }

            // RV-X3I 起動完了前はOFF
            if (bInitRequestEnd == false) { return false; }

            // RV-X3I capabilityが未設定時はOFF
            bool bReturn = ((capability != null) && capability.IsSpecialUiFullRes());

            // This test covers every TIFF item, not only 16-bit ones, unlike several other review
            // checks.
            if(ctmListViewItem.imageFileInfoItem.imageFileInfo.FileType == Manager.FileIOManager.EmFileType.TIFF)
            {
                bReturn = false;
            }
            
            // For example, a non-null capability with IsSpecialUiFullRes true and a non-TIFF item
            // give true.
            return bReturn;
        }

        // FileMenu

        public static bool IsX3IFileOpenNew_SEPARATE(CtmListView ctmListView, bool bLoupeLock, int reviewWindowCount)
        {
            // LOUPE状態ではメニューを押せない
            if(bLoupeLock) { return false;}

            // 有効ならば判定する
            bool bReturn = true;

            // MaxWindowCountならば
            if (reviewWindowCount >= 3)
            {
                // The X3I window uses only the limit of three review windows: count 2 gives true
                // and count 3 gives false. It has no 32-bit or TIFF rule.
                bReturn = false;
            }

            return bReturn;
        }

        /// <summary>
        /// X3I save is blocked only during loupe.
        /// </summary>
        public static bool IsX3IFileSave(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE状態ではメニューを押せない
            if(bLoupeLock) { return false; }

            // 有効ならば判定する
            return true;
        }

        /// <summary>
        /// Same loupe-only rule.
        /// </summary>
        public static bool IsX3IFileSaveFlag(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // 有効ならば判定する
            return true;
        }

        /// <summary>
        /// Same loupe-only rule.
        /// </summary>
        public static bool IsX3IFileFlagOn(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // 有効ならば判定する
            return true;
        }

        /// <summary>
        /// Rotation in the X3I window is blocked only during loupe.
        /// </summary>
        public static bool IsX3IEditRotateR(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // 有効ならば判定する
            return true;
        }

        /// <summary>
        /// Same loupe-only rule.
        /// </summary>
        public static bool IsX3IEditRotateL(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // 有効ならば判定する
            return true;
        }

        /// <summary>
        /// Copy in the X3I window needs a selection, read directly from SelectedItems.Count.
        /// </summary>
        public static bool IsX3ICopy(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // 選択ファイル無し なら Copy 無効
            return (ctmListView.SelectedItems.Count > 0);
        }

        /// <summary>
        /// The brightness entry is blocked only during loupe.
        /// </summary>
        public static bool IsX3IBrightness(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // 有効ならば判定する
            return true;
        }

        /// <summary>
        /// The X3I zoom entries share one pattern: disabled during loupe or for a limited file.
        /// </summary>
        public static bool IsX3IContextReviewFitIn_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock
                                                          , float parcent)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // Starts enabled; the limit test below can only clear it.
            bool bReturn = true;

            // A limited file disables this zoom entry.
            if(!ctmListViewItem.imageFileInfoItem.imageFileInfo.getImageLimitStatus())
            {
                bReturn = false;
            }

            // For example, a non-limited file outside loupe gives true.
            return bReturn;
        }

        /// <summary>
        /// Besides the shared zoom rules, same-size is disabled while the view is already at scale
        /// 1.
        /// </summary>
        public static bool IsX3IContextReviewSameSize_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock
                                                             , float parcent)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // 等倍表示中は無効
            if(parcent == 1f) { return false; }

            // Starts enabled; the limit test below can only clear it.
            bool bReturn = true;

            // A limited file disables this zoom entry.
            if (!ctmListViewItem.imageFileInfoItem.imageFileInfo.getImageLimitStatus())
            {
                bReturn = false;
            }

            // For example, parcent 0.5 with a non-limited file gives true.
            return bReturn;
        }

        /// <summary>
        /// Follows the shared zoom pattern.
        /// </summary>
        public static bool IsX3IContextReview400_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock
                                                           , float parcent)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // Starts enabled; the limit test below can only clear it.
            bool bReturn = true;

            // A limited file disables this zoom entry.
            if (!ctmListViewItem.imageFileInfoItem.imageFileInfo.getImageLimitStatus())
            {
                bReturn = false;
            }

            // For example, a non-limited file outside loupe gives true.
            return bReturn;
            
        }

        /// <summary>
        /// Follows the shared zoom pattern.
        /// </summary>
        public static bool IsX3IContextReview200_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock
                                                           , float parcent)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) { return false; }

            // Starts enabled; the limit test below can only clear it.
            bool bReturn = true;

            // A limited file disables this zoom entry.
            if (!ctmListViewItem.imageFileInfoItem.imageFileInfo.getImageLimitStatus())
            {
                bReturn = false;
            }

            // For example, a non-limited file outside loupe gives true.
            return bReturn;
        }

        /// <summary>
        /// Follows the shared zoom pattern.
        /// </summary>
        public static bool IsX3IContextReview025_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock
                                                           , float parcent)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) 
            { 
                // Loupe lock returns before anything else.
                return false; 
            }

            // Starts enabled; the limit test below can only clear it.
            bool bReturn = true;

            // A limited file disables this zoom entry.
            if (!ctmListViewItem.imageFileInfoItem.imageFileInfo.getImageLimitStatus())
            {
                bReturn = false;
            }

            // For example, a non-limited file outside loupe gives true.
            return bReturn;
        }

        /// <summary>
        /// Follows the shared zoom pattern.
        /// </summary>
        public static bool IsX3IContextReview050_SEPARATE(CtmListViewItem ctmListViewItem, bool bLoupeLock
                                                           , float parcent)
        {
            // LOUPE状態ではメニューを押せない
            if (bLoupeLock) 
            { 
                // Loupe lock returns before anything else.
                return false; 
            }

            // Starts enabled; the limit test below can only clear it.
            bool bReturn = true;

            // A limited file disables this zoom entry.
            if (!ctmListViewItem.imageFileInfoItem.imageFileInfo.getImageLimitStatus())
            {
                bReturn = false;
            }

            // For example, a non-limited file outside loupe gives true.
            return bReturn;
        }


        /// <summary>
        /// The context-menu rename uses IsRenameExistFileSelect, while the File-menu rename uses
        /// IsRenameExistFile over the whole list.
        /// </summary>
        public static bool IsMainContextRename(CtmListView ctmListView, bool bLoupeLock)
        {
            // LOUPESTATE中は、メニュー操作出来ない
            if (bLoupeLock) { return false; }

            // Asks IsRenameExistFileSelect about the current selection.
            return BusinessLogicMenu.IsRenameExistFileSelect(ctmListView);
        }

        public static bool IsMainQuickCheckDispContextMenu(CtmListView ctmListView, bool bLoupeLock)
        {
            // Quick check in the context menu needs a selection and no loupe lock.
            return isMainCom4SelectCheck(ctmListView, bLoupeLock);
        }
        #endregion "必要な引数" のprefix




        // サブレビュー

        private static bool isReviewCom6AlwaysOK(CtmListViewItem ctmListViewItem, bool bLoupeLock)
        {
            // Comment : Terminate
            return true;
        }

        /// <summary>
        /// Review-window counterpart of isMainCom2NoFileOK: only the loupe lock can disable.
        /// </summary>
        private static bool isReviewCom7LoupeLockCkOnly(CtmListViewItem ctmListViewItem, bool bLoupeLock)
        {
            // LOUPE中は無効
            if (bLoupeLock) { return false; }

            // Outside loupe, the item itself never affects this answer.
            return true;
        }

        /// <summary>
        /// true when the item's Lock flag is clear.
        /// </summary>
        private static bool isNotLock(CtmListViewItem ctmListViewItem)
        {
            // Reads only the Lock property of the item.
            return !(ctmListViewItem.Lock);
        }

         /// <summary>
         /// Returns the negation of bDupulicate, so a duplicate window gives false.
         /// </summary>
         private static bool isNotDuplicate(CtmListViewItem ctmListViewItem, bool bDupulicate)
        {
            // Starts true and switches to false only for a duplicate.
            bool bReturn = true;

            // 重複アイテムならば
            if (bDupulicate)
            {
                bReturn = false;
            }

            // For example, bDupulicate false gives true.
            return bReturn;
        }

        /// <summary>
        /// コンテキストメニュー　Loupe系　有効無効判定関数
        /// </summary>
        /// <param name="capability"></param>
        /// <param name="bFullResMode"></param>
        /// <returns></returns>
        private static bool IsLoupeZoomMenuEnable(Manager.ImageProcessingManager.ClassDllCapabilityData capability
                                                             , bool bFullResMode)
        {
            // A null capability leaves this false, so every loupe or zoom entry that depends on it
            // is disabled.
            bool bReturn = false;

            if (capability != null)
            {
                // A capability without the special full-res UI enables the entries outright.
                if (capability.IsSpecialUiFullRes())
                {
                    // With the special full-res UI, process versions below this constant enable
                    // the entries only in full-res mode. Example: special UI, version below the
                    // constant and bFullResMode false give false.
                    if (capability.ulProcessVersion < 0x0003000000000000UL)
                    {
                        if (bFullResMode)
                        {
                            bReturn = true;
                        }
                    }
                    else
                    {
                        // At or above the constant, the entries are enabled whatever the full-res
                        // mode.
                        bReturn = true;
                    }
                }
                else
                {
                    // No special full-res UI: enabled whatever bFullResMode says.
                    bReturn = true;
                }
            }

            return bReturn;
        }
    }
}
