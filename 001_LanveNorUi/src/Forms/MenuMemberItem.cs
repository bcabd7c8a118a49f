/*
 * Describes menu entries and turns an ordered list of them into a UIKit menu. GetUIMenu walks the
 * list once, gathering commands and submenus into a pending group. Each SEPARATOR entry closes
 * that group as an untitled inline submenu, and whatever remains is closed at the end. The groups
 * become the children of one titled menu.
 */
using LanveNor.Common;
using LanveNor.Ui.Utilities;
using System.Collections.Generic;
using ObjCRuntime;
using UIKit;
using CoreGraphics;
using Foundation;

namespace LanveNor.Ui.Forms
{
    public class MenuMemberItem
    {
        /// <summary>
        /// Tag value meaning there is no numeric tag; GetUIMenu tests the same -1 value and then
        /// attaches OptionValue instead of a number.
        /// </summary>
        public const int iTagUndef = -1;
        public enum enumMenuMemberItemType
        {
            NORMAL_ONLY = 1,
            NORMAL_OR_NOT,

            SEPARATOR = 99,
        }
        public delegate UIMenu GetMenuDelegate();

        public bool Enabled { get; set; }
        public StringTextEnums TitleStringEnum { get; set; }
        public string SelectorActionName { get; set; }
        public int TagValue { get; set; }
        public string OptionValue { get; set; }
        public enumMenuMemberItemType eMenuMemberItemType { get; set; }
        public bool IsTypeState { get; set; }
        public UIMenu SubMenu { get; set; }
        public MenuMemberItem(bool enabled, enumMenuMemberItemType _eMenuMemberItemType, StringTextEnums titleStringEnum, string actionName, int tagValue, UIMenu submenu = null)
        {
            Enabled = enabled;
            eMenuMemberItemType = _eMenuMemberItemType;
            // Every item starts with IsTypeState true; only MenuMemberItemTypeNorOrNot can change
            // it, and only for NORMAL_OR_NOT items.
            IsTypeState = true;
            TitleStringEnum = titleStringEnum;
            SelectorActionName = actionName;
            TagValue = tagValue;
            SubMenu = submenu;
        }


        public static UIMenu GetUIMenu(string menuTitle, List<MenuMemberItem> menuMenberItemList)
        {
            List<UIMenuElement> elements = new List<UIMenuElement>();
            List<UIMenuElement> returnMenu = new List<UIMenuElement>();
            foreach (MenuMemberItem item in menuMenberItemList)
            {
                if (item.eMenuMemberItemType == enumMenuMemberItemType.SEPARATOR)
                {
                    // A separator closes the pending group as an inline submenu, so its items
                    // appear between dividers; a leading or repeated separator produces an empty
                    // group.
                    returnMenu.Add(UIMenu.Create("", null, 0, UIMenuOptions.DisplayInline, elements.ToArray()));
                    elements.Clear();
                    continue;
                }
                StringTextEnums strTextEnum;
                string funcName;
                if (item.eMenuMemberItemType == enumMenuMemberItemType.NORMAL_OR_NOT)
                {
                    strTextEnum = item.TitleStringEnum;
                    funcName = item.SelectorActionName;
                }
                else
                {
                    strTextEnum = item.TitleStringEnum;
                    funcName = item.SelectorActionName;
                }
                // The display title is looked up by the enum member's name.
                string strTxtNow = Utility.GetStringTxt4Control(strTextEnum.ToString()).Text;
                // サブメニューあり
                if (item.SubMenu != null)
                {
                    // The prebuilt submenu is added as is, so this item's title, selector and tag
                    // are not applied.
                    elements.Add(item.SubMenu);
                }
                else
                {
                    // For the represented object, a tag of 3 gives NSNumber 3, and a tag of -1
                    // gives OptionValue as an NSString, or null when OptionValue is null. An empty
                    // action name leaves the command without a selector.
                    elements.Add(UICommand.Create(strTxtNow, null,
                        string.IsNullOrEmpty(funcName) ? null : new Selector(funcName), (item.TagValue == -1) ? (item.OptionValue!=null)? new NSString(item.OptionValue):null : new NSNumber(item.TagValue)));
                }
            }
            // Items after the last separator still form a final group, which is added only when it
            // holds something.
            if (elements.Count > 0)
            {
                returnMenu.Add(UIMenu.Create("", null, 0, UIMenuOptions.DisplayInline, elements.ToArray()));
            }
            return UIMenu.Create(menuTitle, returnMenu.ToArray());
        }



        public static void MenuMemberItemTypeNorOrNot(ref MenuMemberItem item, bool state)
        {
            if (item.eMenuMemberItemType == enumMenuMemberItemType.NORMAL_OR_NOT)
            {
                item.IsTypeState = state;
            }
        }

        public static void DummyShowMessageAlart()
        {
            DATA_FOR_NSAlert alartData = new DATA_FOR_NSAlert();
            alartData.MessageText = "nothing to do";
            alartData.BtnTitle1 = "OK";
            MacOSUtilsMgr.RunModalInformationalAlert(ref alartData);
        }

    }
}
