/*
 * Switches the app's top-level menu bar between three layouts (main, XE and review), rebuilds the
 * review window's adjustment and edit submenus for the current image type, and routes hardware key
 * presses to the view or list that should handle them. Each menu switch takes two steps. A
 * parameterless request method stores the target in eMenuChange and asks UIMenuSystem for a
 * rebuild. The overload that takes an IUIMenuBuilder then moves top-level menus between the
 * builder and three parking lists (m_lstMainItem, menuXE, menuReview), so each layout's menus can
 * be put back later; each such overload first checks isMenu4XE or isMenu4Review. Key handling
 * relies on LastTouchedView and the runtime type name of topWindow, which the property setter and
 * the press overrides share.
 */
using LanveNor.Ui.Forms;
using LanveNor.Ui.KeyWindow;
using LanveNor.Ui.Utilities;
using Foundation;
using LanveNor.Ui.Control;
using UIKit;
using Microsoft.Maui;
using Microsoft.Maui.Platform;
using ObjCRuntime;
using Microsoft.Maui.Controls.PlatformConfiguration;
using CoreGraphics;
using System;
using System.IO;
using System.Collections.Generic;
using LanveNor.Ui.View;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Main.MainProcess;
using System.Linq;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.DownloadManager;
using LanveNor.Common;
using LanveNor.Ui.Common;

namespace LanveNor.Ui
{
	public partial class AppDelegate : MauiUIApplicationDelegate
	{
        /// <summary>
        /// Parks the XE menus at root positions 1 to 3 on the end of menuXE and puts the parked
        /// review menus back before the Window menu. Inserting at the fixed index xeBase while
        /// counting down keeps their order: with menuXE holding [x, y] and children A, B, C,
        /// inserting C, then B, then A at index 2 gives [x, y, A, B, C].
        /// </summary>
        private void ReplaceMenuItems4ReviewFromXE(IUIMenuBuilder builder)
        {
            if (isMenu4Review == true)
            {
                return;
            }

            // The children array is read once before any removal, so indexes 1 to 3 keep pointing
            // at the original positions while menus are removed inside the loop.
            var children = builder.GetMenu(UIMenuIdentifier.Root.GetConstant()).Children;

            int xeBase = menuXE.Count;
            for (int i = 3; i >= 1; i--)
            {
                menuXE.Insert(xeBase, children[i]);
                if (children[i] is UIMenu menu)
                {
                    // Only UIMenu children are removed from the builder, but every child, commands
                    // included, is parked in menuXE.
                    builder.RemoveMenu(menu.Identifier.GetConstant());
                }
            }

            // Iterates over a copy because menuReview changes inside the loop; elements that are
            // not UIMenu are left in menuReview.
            var arr = menuReview.ToArray();
            for (int i = 0,c= arr.Length; i < c; i++)
            {
                if (arr[i] is UIMenu menu)
                {
                    menuReview.Remove(arr[i]);
                    // Each insertion goes directly before Window, so the restored menus appear in
                    // the same order as in the list.
                    builder.InsertSiblingMenuBefore(menu, UIMenuIdentifier.Window.GetConstant());
                }
            }
        }

        /// <summary>
        /// Target layout that the request methods store in eMenuChange before they ask for a menu
        /// rebuild.
        /// </summary>
        private enum EMenuChange
        {
            Main,
            XE,
            Review
        }
        /// <summary>
        /// Requests the main layout by setting eMenuChange and marking the menu system for rebuild
        /// and revalidation; the menus themselves are moved by the IUIMenuBuilder overload, not
        /// here.
        /// </summary>
        private void ReplaceMenuItems4Main()
        {
            //メニュー入れ替え
            eMenuChange = EMenuChange.Main;
            UIMenuSystem.MainSystem.SetNeedsRebuild();
            UIMenuSystem.MainSystem.SetNeedsRevalidate();
        }

        /// <summary>
        /// Leaves the review layout: parks root children 1 to 4 on menuReview, removes the UIMenu
        /// ones from the builder, then puts the main menus held in m_lstMainItem back before
        /// Window. Returns at once when isMenu4Review is false.
        /// </summary>
        private void ReplaceMenuItems4Main(IUIMenuBuilder builder)
        {
            //common
            if (isMenu4Review == false)
            {
                return;
            }

            var children = builder.GetMenu(UIMenuIdentifier.Root.GetConstant()).Children;
            // Four slots are taken here, against three in the XE transitions, so four top-level
            // entries after position 0 move to menuReview.
            for (int i = 1; i <= 4; i++)
            {
                if (children[i] is UIMenu menu)
                {
                    builder.RemoveMenu(menu.Identifier.GetConstant());
                }
                menuReview.Add(children[i]);
            }
            for (int i = 0; i < m_lstMainItem.Count; i++)
            {
                if (m_lstMainItem[i] is UIMenu)
                {
                    builder.InsertSiblingMenuBefore(m_lstMainItem[i] as UIMenu, UIMenuIdentifier.Window.GetConstant());
                }
            }
            // Clearing the list leaves m_lstMainItem empty once the main menus are back in the
            // bar; ReplaceMenuItems4XE refills it.
            m_lstMainItem.Clear();
        }
        /// <summary>
        /// Asks for a rebuild and revalidation like ReplaceMenuItems4Main, but leaves eMenuChange
        /// at its current value.
        /// </summary>
        private void ReplaceMenuItems4MainFromXE()
        {
            UIMenuSystem.MainSystem.SetNeedsRebuild();
            UIMenuSystem.MainSystem.SetNeedsRevalidate();
        }
        /// <summary>
        /// Leaves the XE layout: appends root children 1 to 3 to menuXE, then restores
        /// m_lstMainItem before Window and clears it. Returns when isMenu4XE is false.
        /// </summary>
        private void ReplaceMenuItems4MainFromXE(IUIMenuBuilder builder)
        {
            //common
            if (isMenu4XE == false)
            {
                return;
            }

            var children = builder.GetMenu(UIMenuIdentifier.Root.GetConstant()).Children;
            // Counting up with Add appends children 1, 2, 3 in bar order, so menuXE ends with them
            // as they stood.
            for (int i = 1; i <= 3; i++)
            {
                if (children[i] is UIMenu menu)
                {
                    builder.RemoveMenu(menu.Identifier.GetConstant());
                }
                menuXE.Add(children[i]);
            }
            // Only UIMenu entries of m_lstMainItem return to the bar; any other parked element is
            // discarded when the list is cleared below.
            for (int i = 0; i < m_lstMainItem.Count; i++)
            {
                if (m_lstMainItem[i] is UIMenu)
                {
                    builder.InsertSiblingMenuBefore(m_lstMainItem[i] as UIMenu, UIMenuIdentifier.Window.GetConstant());
                }
            }
            m_lstMainItem.Clear();
        }
        /// <summary>
        /// Requests the XE layout by setting eMenuChange to XE and marking the menu system for
        /// rebuild and revalidation.
        /// </summary>
        private void ReplaceMenuItems4XE()
        {
            //メニュー入れ替え
            eMenuChange = EMenuChange.XE;
            UIMenuSystem.MainSystem.SetNeedsRebuild();
            UIMenuSystem.MainSystem.SetNeedsRevalidate();
        }

        /// <summary>
        /// Enters the XE layout from main: parks root children 1 to 3 at the front of m_lstMainItem
        /// and moves every parked XE menu back into the bar. Returns when isMenu4XE is already
        /// true.
        /// </summary>
        private void ReplaceMenuItems4XE(IUIMenuBuilder builder)
        {
            if (isMenu4XE == true)
            {
                return;
            }

            var children = builder.GetMenu(UIMenuIdentifier.Root.GetConstant()).Children;

            //mainMenuの項目を失う
            for (int i = 3; i >= 1; i--)
            {                
                // Inserting at index 0 while counting down from 3 leaves children 1, 2, 3 in that
                // order at the head of m_lstMainItem.
                m_lstMainItem.Insert(0,children[i]);
                if (children[i] is UIMenu menu)
                {
                    builder.RemoveMenu(menu.Identifier.GetConstant());
                }
            }

            var arr = menuXE.ToArray();
            for (int i = 0, c = arr.Length; i < c; i++)
            {
                // Unlike the review restore above, every element is taken out of menuXE, but only
                // the UIMenu entries go back into the builder.
                menuXE.Remove(arr[i]);
                if (arr[i] is UIMenu menu)
                {
                    builder.InsertSiblingMenuBefore(menu, UIMenuIdentifier.Window.GetConstant());
                }
            }
        }

        /// <summary>
        /// Makes the same request as ReplaceMenuItems4XE; the review-to-XE difference lies only in
        /// the builder overload below.
        /// </summary>
        private void ReplaceMenuItems4XEFromReview()
        {
            //メニュー入れ替え
            eMenuChange = EMenuChange.XE;
            UIMenuSystem.MainSystem.SetNeedsRebuild();
            UIMenuSystem.MainSystem.SetNeedsRevalidate();
        }

        /// <summary>
        /// Enters XE from review: the menus at root positions 1 to 3 go to the end of menuReview in
        /// bar order through the fixed index reviewBase, and the parked XE menus are restored
        /// before Window.
        /// </summary>
        private void ReplaceMenuItems4XEFromReview(IUIMenuBuilder builder)
        {
            if (isMenu4XE == true)
            {
                return;
            }

            var children = builder.GetMenu(UIMenuIdentifier.Root.GetConstant()).Children;

            //mainMenuの項目を失う
            int reviewBase = menuReview.Count;
            for (int i = 3; i >= 1; i--)
            {
                if (children[i] is UIMenu menu)
                {
                    builder.RemoveMenu(menu.Identifier.GetConstant());
                }
                menuReview.Insert(reviewBase, children[i]);
            }

            var arr = menuXE.ToArray();
            for (int i = 0, c = arr.Length; i < c; i++)
            {
                menuXE.Remove(arr[i]);
                if (arr[i] is UIMenu menu)
                {
                    builder.InsertSiblingMenuBefore(menu, UIMenuIdentifier.Window.GetConstant());
                }
            }
        }

        /// <summary>
        /// Rebuilds the review adjustment submenu for the image in the most recent review window
        /// and hands back a new inline menu through the ref parameter. The first entry is recreated
        /// with a title and shortcut chosen by file type, and later entries get X3I or X3F label
        /// variants. When BusinessLogic.CanSppaSelect is false, up to two adjustment entries are
        /// stashed in m_lstX3FMenuItemAdj and dropped. When it is true, the stash is inserted after
        /// the first entry and cleared.
        /// </summary>
        public void ConfirmReviewAdjustMenuX3F(ref UIMenu menu, ImageFileInfo argFileInfo=null)
        {
            // With no review window open, the menu is left exactly as passed in.
            if (reviewWindows.Count == 0)
            {
                return;
            }

            List<UIMenuElement> items = new List<UIMenuElement>(menu.Children);

            // Uses the last entry of reviewWindows; ManageNumber is one-based, so a ManageNumber
            // of 3 reads element 2 of reviewWindowInfoItemArray.
            ImageFileInfo fileInfo = m_mainProsess.reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindows[reviewWindows.Count - 1].Controller.ManageNumber - 1].imageFileInfo;
            // argFileInfo is used only when the window's own image info is null.
            if (fileInfo == null && argFileInfo != null)
            {
                fileInfo = argFileInfo;
            }
            // This flag decides both whether the stashed entries belong in the menu and which
            // label the first entry gets.
            bool bCreativeEnabled = BusinessLogic.CanSppaSelect(fileInfo);

            Selector _selector = new Selector("adjustmentSetting:");
            int befPos = 0;
            if(bCreativeEnabled)
            {
                //Creative Style
                for (int i=0; i< m_lstX3FMenuItemAdj.Count; i++)
                {
                    // befPos is 0, so stashed entries go back at positions 1, 2, ... right after
                    // the first entry; with items [head, C] and stash [A, B] the result is [head,
                    // A, B, C].
                    items.Insert(befPos + 1 + i, m_lstX3FMenuItemAdj[i]);
                }
                m_lstX3FMenuItemAdj.Clear();
            }

            for (int i = 0; i < items.Count; i++)
            {
                var c = items[i] as UICommand;
                if (i == 0)
                {
                    string text = string.Empty;
                    if (bCreativeEnabled)
                    {
                        if(fileInfo.FileType == EmFileType.X3I_FILE)
                        {
                            text = "E_STR_REVMENU_ADJUST_X3I_G1";
                        }
                        else
                        {
                            text = "E_STR_REVMENU_ADJUST_X3F_G1";
                        }
                    }
                    else
                    {
                        // When the creative option is off, every X3F-family type shares the X3F
                        // label; any other non-null file gets the JPEG label for JPEG_FILE and the
                        // TIFF label otherwise. A null fileInfo leaves text empty.
                        if (fileInfo != null && (fileInfo.FileType == EmFileType.X3F_FILE || fileInfo.FileType == EmFileType.X3I_FILE ||
                            fileInfo.FileType == EmFileType.X3I_ORG_FILE || fileInfo.FileType == EmFileType.X3IP_FILE))
                        {
                            text = "E_STR_REVMENU_ADJUST_X3F";
                        }
                        else if (fileInfo != null)
                        {
                            text = fileInfo.FileType == EmFileType.JPEG_FILE ? "E_STR_REVMENU_ADJUST_JPEG" : "E_STR_REVMENU_ADJUST_TIFF";
                        }
                    }

                    var txtView0 = Utility.GetStringTxt4Control(text);

                    if (txtView0 != null)
                    {
                        UIKeyModifierFlags modifierFlags = UIKeyModifierFlags.Command;

                        // ShortcutKey2 is parsed as a numeric UIKeyModifierFlags value and ORed
                        // onto Command; a value that fails to parse yields 0 and leaves just
                        // Command. For example, "131072" (Shift) gives Command+Shift.
                        if (txtView0.ShortcutKey2 != null && txtView0.ShortcutKey2 != "")
                        {
                            int x = 0;
                            int.TryParse(txtView0.ShortcutKey2, out x);
                            modifierFlags |= (UIKeyModifierFlags)x;
                        }

                        string keyev = "";
                        if (txtView0.ShortcutKey1 != null && txtView0.ShortcutKey1 != "")
                        {
                            // The key equivalent is lower-cased, so a table key of "E" is
                            // registered as "e".
                            keyev = (txtView0.ShortcutKey1).ToLower();
                        }

                        // The first entry is replaced by a new UIKeyCommand that uses the
                        // adjustmentSetting: selector and a property list of 0.
                        c = UIKeyCommand.Create(txtView0.Text, null, _selector, keyev, modifierFlags, new NSNumber(0));
                    }
                    else
                    {
                        //fileinfo is null
                        c = UIKeyCommand.Create("", null, _selector, new NSNumber(0));
                    }
                }
                else
                {
                    var txtView2 = Utility.GetStringTxt4Control(StringTextEnums.E_STR_REVMENU_ADJUST_X3I_G2.ToString());
                    var txtView3 = Utility.GetStringTxt4Control(StringTextEnums.E_STR_REVMENU_ADJUST_X3F_G2.ToString());

                    var txtView4 = Utility.GetStringTxt4Control(StringTextEnums.E_STR_REVMENU_ADJUST_X3I_G2_G1.ToString());
                    var txtView5 = Utility.GetStringTxt4Control(StringTextEnums.E_STR_REVMENU_ADJUST_X3F_G2_G1.ToString());

                    string newTxt = c.Title;

                    //x3iscreative
                    if (fileInfo?.FileType == EmFileType.X3I_FILE && c.Title == txtView2.Text)
                    {
                        newTxt = txtView4.Text;
                    }
                    if (fileInfo?.FileType == EmFileType.X3I_FILE && c.Title == txtView3.Text)
                    {
                        newTxt = txtView5.Text;
                    }
                    if (fileInfo?.FileType == EmFileType.X3F_FILE && c.Title == txtView4.Text)
                    {
                        newTxt = txtView2.Text;
                    }
                    if (fileInfo?.FileType == EmFileType.X3F_FILE && c.Title == txtView5.Text)
                    {
                        newTxt = txtView3.Text;
                    }
                    if (c.Title != newTxt)
                    {
                        c.Title = newTxt;
                    }
                    var temp = c.PropertyList as NSNumber;
                    // Stash rule: the entry must use adjustmentSetting:, carry an NSNumber
                    // property list of 2 or below, and be seen while the creative option is off,
                    // with at most two entries held in total.
                    if (c.Action == _selector && temp != null && temp.Int32Value <= 2 && bCreativeEnabled == false && m_lstX3FMenuItemAdj.Count < 2)
                    {
                        m_lstX3FMenuItemAdj.Add(c);
                    }
                }
                // Writing c back puts the recreated first entry and the retitled commands into
                // items.
                items[i] = c;
            }
            if(bCreativeEnabled == false)
            {
                //remove creative menu
                for (int j = menu.Children.Count() - 1; j >= 0; j--)
                {
                    var item = items[j];
                    for (int i = 0; i < m_lstX3FMenuItemAdj.Count; i++)
                    {
                        if (item.Title == m_lstX3FMenuItemAdj[i].Title)
                        {
                            items.Remove(item);
                        }
                    }
                }
            }
            // The caller's reference now points to a new untitled inline menu; the UIMenu that was
            // passed in is left unchanged.
            menu = UIMenu.Create("", null, 0, UIMenuOptions.DisplayInline, items.ToArray());
        }

        //Edit時のメニュー入れ替え GetMenuElement	        
        public void ConfirmReviewEditMenuX3F(ref UIMenu menu, ImageFileInfo argFileInfo=null)
        {
            if (reviewWindows.Count == 0)
            {
                return;
            }

            List<UIMenuElement> items = new List<UIMenuElement>(menu.Children);

            // Picks the image info the same way as the adjustment menu: the last review window
            // first, argFileInfo as fallback.
            ImageFileInfo fileInfo = m_mainProsess.reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindows[reviewWindows.Count - 1].Controller.ManageNumber - 1].imageFileInfo;
            if (fileInfo == null && argFileInfo != null)
            {
                fileInfo = argFileInfo;
            }

            // These four label texts identify the entries that depend on the creative option;
            // command titles are compared against them below.
            var txtView0 = Utility.GetStringTxt4Control(StringTextEnums.E_STR_REVMENU_EDIT_X3F_G1.ToString());
            var txtView1 = Utility.GetStringTxt4Control(StringTextEnums.E_STR_REVMENU_EDIT_X3F_G2.ToString());

            var txtView2 = Utility.GetStringTxt4Control(StringTextEnums.E_STR_REVMENU_EDIT_X3I_G1.ToString());
            var txtView3 = Utility.GetStringTxt4Control(StringTextEnums.E_STR_REVMENU_EDIT_X3I_G2.ToString());
            bool bCreativeEnabled = BusinessLogic.CanSppaSelect(fileInfo);

            Selector selector = new Selector("reviewX3fSetting:");

            int befPos = 0;
            if (bCreativeEnabled)
            {
                //x3iscreative
                for (int i=0; i< m_lstX3FMenuItemEdit.Count; i++)
                {
                    // Copy() puts duplicates of the stashed commands into the menu, and the stash
                    // itself is cleared right after.
                    items.Insert(befPos + 1 + i, (UIMenuElement)m_lstX3FMenuItemEdit[i].Copy());
                }

                m_lstX3FMenuItemEdit.Clear();
            }
            for (int i = 0; i < items.Count; i++)
            {
                var c = items[i] as UICommand;                
                if (i == 0)
                {
                    // Chooses the TO_G1 label when the creative option is on; an X3I file
                    // overrides both choices with the EDIT_X3I label.
                    var txtView = Utility.GetStringTxt4Control(bCreativeEnabled ? "E_STR_REVMENU_EDIT_X3F_TO_G1" : "E_STR_REVMENU_EDIT_X3F");

                    if (fileInfo?.FileType == EmFileType.X3I_FILE)
                    {
                        txtView = Utility.GetStringTxt4Control(StringTextEnums.E_STR_REVMENU_EDIT_X3I.ToString());
                    }

                    if (txtView != null)
                    {
                        UIKeyModifierFlags modifierFlags = UIKeyModifierFlags.Command;

                        if (txtView.ShortcutKey2 != null && txtView.ShortcutKey2 != "")
                        {
                            int x = 0;
                            int.TryParse(txtView.ShortcutKey2, out x);
                            modifierFlags |= (UIKeyModifierFlags)x;
                        }

                        string keyev = "";
                        if (txtView.ShortcutKey1 != null && txtView.ShortcutKey1 != "")
                        {
                            keyev = (txtView.ShortcutKey1).ToLower();
                        }
                        // Keeps the entry's existing action and replaces only title and shortcut;
                        // when the label lookup fails, the original first entry stays as it was.
                        c = UIKeyCommand.Create(txtView.Text, null, c.Action, keyev, modifierFlags, new NSNumber(0));
                    }
                }
                else
                {
                    //x3iscreative
                    string newTxt = c.Title;
                    // X3I files show X3I labels and X3F files show X3F labels; for example, an X3I
                    // file turns an entry titled with the X3F_G1 text into the X3I_G1 text.
                    if (fileInfo?.FileType == EmFileType.X3I_FILE && c.Title == txtView0.Text)
                    {
                        newTxt = txtView2.Text;
                    }
                    if (fileInfo?.FileType == EmFileType.X3I_FILE && c.Title == txtView1.Text)
                    {
                        newTxt = txtView3.Text;
                    }
                    if (fileInfo?.FileType == EmFileType.X3F_FILE && c.Title == txtView2.Text)
                    {
                        newTxt = txtView0.Text;
                    }
                    if (fileInfo?.FileType == EmFileType.X3F_FILE && c.Title == txtView3.Text)
                    {
                        newTxt = txtView1.Text;
                    }
                    c.Title = newTxt;

                    // The check runs after retitling, so an entry matches in whichever label set
                    // it now shows.
                    if (c.Title == txtView0.Text
                        || c.Title == txtView1.Text
                        || c.Title == txtView2.Text
                        || c.Title == txtView3.Text)
                    {
                        if (bCreativeEnabled == false && m_lstX3FMenuItemEdit.Count < 2)
                        {
                            m_lstX3FMenuItemEdit.Add(c);
                        }
                    }
                }
                items[i] = c;
            }
            if (bCreativeEnabled == false)
            {
                //remove creative menu
                for (int i = items.Count-1; i >= 0; i--)
                {
                    // Unlike the adjustment menu, removal matches the four label texts directly,
                    // so every such entry goes, even beyond the two that were stashed.
                    var item = items[i];
                    if (item.Title == txtView0.Text
                        || item.Title == txtView1.Text
                        || item.Title == txtView2.Text
                        || item.Title == txtView3.Text)
                    {
                        items.Remove(item);
                    }
                }
            }
            menu = UIMenu.Create("", null, 0, UIMenuOptions.DisplayInline, items.ToArray());
        }

        //Register a last touch view
        public UIView LastTouchedView
        {
            get
            {
                return _lastTouchedView;
            }

            // Besides the shared field, the setter keeps a copy for each window kind, chosen by
            // the runtime type name of topWindow; a null topWindow or any other type name updates
            // only _lastTouchedView.
            set
            {
                _lastTouchedView = value;
                string topName = this.topWindow?.GetType().Name;

                if (topName == "MainWindow")
                {
                    // バインディング内からWindowが切り替わる可能性がある場合の対応
                    _lastTouchedView4MainWindow = _lastTouchedView;
                }
                else if (topName == "ReviewWindow")
                {
                    _lastTouchedView4ReviewWindow = _lastTouchedView;
                }
                else if (topName == "X3IEditWindow")
                {
                    _lastTouchedView4X3IEditWindow = _lastTouchedView;
                }
            }
        }

        /// <summary>
        /// Routes a key press in a fixed order: the spacebar compare toggle on the main window,
        /// Return in a save dialog, the top review window's view, and finally the kind of
        /// LastTouchedView. Only the first press in the set is examined.
        /// </summary>
        public override void PressesBegan(NSSet<UIPress> presses, UIPressesEvent evt)
        {
            // Space on the main window with no modal open toggles the compare overlap button and
            // is not passed on.
            if (topWindow.GetType().Name == "MainWindow"
                && mainWindowController != null
                && !CtmModalWnd.HasModalWindow
                && presses.ToArray().First().Key.KeyCode == UIKeyboardHidUsage.KeyboardSpacebar)
            {
                mainWindowController.HandleCompareOverrapChangeButton(null, null);
                return;
            }

            // FilePath変更中のショートカットキー処理
            var modalWnd = CtmModalWnd.CurModalWnd;

            // Return or Enter confirms a save-image dialog shown as the current modal window.
            if (modalWnd?.Page is SaveImageDialogBaseController sidbc)
            {
                if (presses.ToArray().First().Key.KeyCode == UIKeyboardHidUsage.KeyboardReturnOrEnter)
                {
                    sidbc.dialogOk(null, null);
                    return;
                }
            }

            if (this.LastTouchedView != null)
            {
                UIKey key = presses.ToArray().First().Key;

                // A top review window gets the key first through its handler view's box; a true
                // result consumes the key before the LastTouchedView dispatch.
                if (topWindow.GetType().Name == "ReviewWindow")
                {
                    var rwc = GetTopReviewWindowController();
                    if (rwc != null)
                    {
                        if (((MyView)rwc.HandlerView).myBox?.SendKeyPressed(((long)key.KeyCode), ((long)key.ModifierFlags)) == true)
                        {
                            return;
                        }
                    }
                }

                if (this.LastTouchedView is MyView w)
                {
                    // Only an explicit false result passes the press on; a true result or a null
                    // myBox ends the method with nothing else done. An unhandled key goes to the
                    // main or XE window's list view when that window is on top with no modal open,
                    // and to base otherwise.
                    if (w.myBox?.SendKeyPressed(((long)key.KeyCode), ((long)key.ModifierFlags)) == false)
                    {
                        //　Reviewで左右キーでフレーム切り替え対応
                        if (topWindow.GetType().Name == "MainWindow" &&
                            mainWindowController != null && !CtmModalWnd.HasModalWindow)
                        {
                            mainWindowController.ListView.PressesBegan(presses, evt);
                        }
                        else if (topWindow.GetType().Name == "X3IEditWindow" &&
                            xeWindow != null && !CtmModalWnd.HasModalWindow)
                        {
                            xeWindow.ListView.PressesBegan(presses, evt);
                        }
                        else
                        {
                            base.PressesBegan(presses, evt);
                        }
                        return;
                    }
                }
                else if (this.LastTouchedView is CtmSlider w2)
                {
                    // A slider that does not handle the key passes it to base; a handled key stops
                    // here.
                    if (w2.SendKeyPressed(((long)key.KeyCode), ((long)key.ModifierFlags)) == false)
                    {
                        base.PressesBegan(presses, evt);
                        return;
                    }
                }
                else if (this.LastTouchedView is CtmListView w3)
                {
                    // List views receive the raw press event and handle it themselves.
                    w3.PressesBegan(presses, evt);
                    return;
                }
                else
                {
                    base.PressesBegan(presses, evt);
                    return;
                }
            }
            else
            {
                base.PressesBegan(presses, evt);
            }

        }

        /// <summary>
        /// Mirrors PressesBegan for releases, calling SendKeyReleased, but has no spacebar, dialog,
        /// review-window or slider branch, so a release over a slider goes to base.
        /// </summary>
        public override void PressesEnded(NSSet<UIPress> presses, UIPressesEvent evt)
        {
            if (this.LastTouchedView != null)
            {
                UIKey key = presses.ToArray().First().Key;

                if (this.LastTouchedView is MyView w)
                {
                    if (w.myBox?.SendKeyReleased(((long)key.KeyCode), ((long)key.ModifierFlags)) == false)
                    {
                        //　Reviewで左右キーでフレーム切り替え対応
                        if (topWindow.GetType().Name == "MainWindow" &&
                            mainWindowController != null && !CtmModalWnd.HasModalWindow)
                        {
                            mainWindowController.ListView.PressesEnded(presses, evt);
                        }
                        else if (topWindow.GetType().Name == "X3IEditWindow" &&
                            xeWindow != null && !CtmModalWnd.HasModalWindow)
                        {
                            xeWindow.ListView.PressesEnded(presses, evt);
                        }
                        else
                        {
                            base.PressesEnded(presses, evt);
                        }
                        return;
                    }
                }
                else if (this.LastTouchedView is CtmListView w2)
                {
                    w2.PressesEnded(presses, evt);
                    return;
                }
                else
                {
                    base.PressesEnded(presses, evt);
                    return;
                }
            }
            else
            {
                base.PressesEnded(presses, evt);
            }
        }

        /// <summary>
        /// Treats a cancelled press as a release: it calls SendKeyReleased and forwards to
        /// PressesEnded on the list views and on base, exactly as PressesEnded does.
        /// </summary>
        public override void PressesCancelled(NSSet<UIPress> presses, UIPressesEvent evt)
        {
            if (this.LastTouchedView != null)
            {
                UIKey key = presses.ToArray().First().Key;

                if (this.LastTouchedView is MyView w)
                {
                    if (w.myBox?.SendKeyReleased(((long)key.KeyCode), ((long)key.ModifierFlags)) == false)
                    {
                        //　Reviewで左右キーでフレーム切り替え対応
                        if (topWindow.GetType().Name == "MainWindow" &&
                            mainWindowController != null && !CtmModalWnd.HasModalWindow)
                        {
                            mainWindowController.ListView.PressesEnded(presses, evt);
                        }
                        else if (topWindow.GetType().Name == "X3IEditWindow" &&
                            xeWindow != null && !CtmModalWnd.HasModalWindow)
                        {
                            xeWindow.ListView.PressesEnded(presses, evt);
                        }
                        else
                        {
                            base.PressesEnded(presses, evt);
                        }
                        return;
                    }
                }
                else if (this.LastTouchedView is CtmListView w2)
                {
                    w2.PressesEnded(presses, evt);
                    return;
                }
                else
                {
                    base.PressesEnded(presses, evt);
                    return;
                }
            }
            else
            {
                base.PressesEnded(presses, evt);
            }
        }

        /// <summary>
        /// Sets KeyPressing on the top review window controller; does nothing unless the type name
        /// of topWindow is ReviewWindow.
        /// </summary>
        public void SetReviewWindowKeyProcess(bool bProcess)
        {
            if (topWindow.GetType().Name == "ReviewWindow")
            {
                GetTopReviewWindowController().KeyPressing = bProcess;
            }
        }


        // *******************************************
        // メニューの文字を取得
        // ******************************************
        private string GetMenuTitle(string source)
        {
            // Falls back to the key itself when the text table has no entry, so the menu shows the
            // raw key.
            var txtView = Utility.GetStringTxt4Control(source);
            if (txtView == null)
            {
                return source;
            }
            return txtView.Text;
        }


        /// <summary>
        /// The shortcut can come only from the text table, because the key equivalent starts empty
        /// and the modifier mask starts at 0.
        /// </summary>
        private UIMenuElement GetMenuElement(string title, UIImage image, Selector selector, NSObject propertyList)
        {
            return GetMenuElement(title, image, selector, "", 0, propertyList);
        }
        /// <summary>
        /// Builds a menu command whose title and shortcut come from the text table entry named by
        /// title, falling back to the raw title and the key equivalent passed in. The result is a
        /// plain UICommand unless the key equivalent ends up non-empty; then it is rebuilt as a
        /// UIKeyCommand with the same title, image, selector and property list.
        /// </summary>
        private UIMenuElement GetMenuElement(string title, UIImage image, Selector selector, string KeyEquivalent, UIKeyModifierFlags KeyEquivalentModifierMask, NSObject propertyList)
        {
            var txtView = Utility.GetStringTxt4Control(title);

            string txt = txtView != null ? txtView.Text : title;
            UICommand uiCommand = UICommand.Create(txt, image, selector, propertyList);

            // Both Delete entries ignore the table shortcuts and keep whatever key equivalent and
            // mask the caller passed.
            bool bControlFlag = false;
            // EditControl
            if (title == StringTextEnums.E_STR_THUMBMENU_EDIT_DELETE.ToString()     //Delete
                || title == StringTextEnums.E_STR_REVMENU_EDIT_DELETE.ToString())   //Delete
            {
                bControlFlag = true;
            }

            if (txtView != null && bControlFlag == false)
            {
                if (txtView.ShortcutKey2 != null && txtView.ShortcutKey2 != "")
                {
                    int x = 0;
                    int.TryParse(txtView.ShortcutKey2, out x);
                    // Here the table value replaces the mask instead of being ORed onto Command as
                    // in the Confirm methods, so the table must hold "1048576" to get Command; a
                    // value that fails to parse clears the mask to 0.
                    KeyEquivalentModifierMask = (UIKeyModifierFlags)x;
                }
                if (txtView.ShortcutKey1 != null && txtView.ShortcutKey1 != "")
                {
                    KeyEquivalent = (txtView.ShortcutKey1).ToLower();
                }
            }

            if (KeyEquivalent != "")
            {
                uiCommand = UIKeyCommand.Create(
                   txt,
                   image,
                   selector,
                   KeyEquivalent,
                   KeyEquivalentModifierMask,
                   propertyList);
            }

            return uiCommand;
        }

        /// <summary>
        /// Requests the review layout but only marks the menu system for rebuild, without the
        /// revalidate call that the other request methods make.
        /// </summary>
        public void RebuildMenu()
        {
            eMenuChange = EMenuChange.Review;
            UIMenuSystem.MainSystem.SetNeedsRebuild();
        }
    }
}
