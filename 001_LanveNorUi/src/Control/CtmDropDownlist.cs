/*
 * Implements a drop-down control from a background image view, a read-only text field and a button
 * whose UIMenu lists the items of a DropDownDataSource. Picking a menu command fires the
 * "selectItem:" action, which maps the command back to an item. SelectItem then checks that
 * command, shows the item's text and raises SelectionChanged unless isNotUseSelectionChengedEvent
 * is set. One item can instead open a nested submenu (SetSubMenu), whose picks go through
 * SelectSubItem and add the sub-item title to the shown text. On Mac Catalyst 15 or later, a
 * selection toggles State on the existing menu commands. Otherwise the menu is rebuilt with the
 * new item checked.
 */
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using LanveNor.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using UIKit;

namespace LanveNor.Ui.Control
{
    public class CtmDropDownlist : UIControl
    {
        /// <summary>
        /// Set to 1 while the pointer is over the control and 0 otherwise, by Hovering, the hover
        /// setter and ResetButton. The image pickers read it to choose rollover art.
        /// </summary>
        protected int hoverState;
        /// <summary>
        /// Set to 1 during a touch and 0 after it. In every image picker it wins over hoverState,
        /// and only the disabled state wins over it.
        /// </summary>
        protected int mouseState;
        /// <summary>
        /// Overlay views built together by addUnEnabledView the first time setUnEnabledView or
        /// resetUnEnabledView needs them.
        /// </summary>
        private UIImageView m_imgviewDropBtn;
        private UIImageView m_imgviewDropList;
        /// <summary>
        /// Write-only; PointerDelegate uses it. It does not redraw, so callers follow it with
        /// SetNeedsDisplay.
        /// </summary>
        public int hover
        {
            set
            {
                hoverState = value;
            }
        }

        /// <summary>
        /// The setter disposes the image it held before storing the new one. Assigning null
        /// therefore releases the image, and updateSize and Dispose rely on that.
        /// </summary>
        public UIImage stayImage
        {
            get
            {
                return _stayImage;
            }
            set
            {
                if (_stayImage != null)
                {
                    _stayImage.Dispose();
                }
                _stayImage = value;
            }
        }
        public UIImage rolloverImage
        {
            get
            {
                return _rolloverImage;
            }
            set
            {
                if (_rolloverImage != null)
                {
                    _rolloverImage.Dispose();
                }
                _rolloverImage = value;
            }
        }
        public UIImage downImage
        {
            get
            {
                return _downImage;
            }
            set
            {
                if (_downImage != null)
                {
                    _downImage.Dispose();
                }
                _downImage = value;
            }
        }
        public UIImage disableImage
        {
            get
            {
                return _disableImage;
            }
            set
            {
                if (_disableImage != null)
                {
                    _disableImage.Dispose();
                }
                _disableImage = value;
            }
        }
        /// <summary>
        /// When true, SelectItem, DeselectItem, SelectSubItem and SelectionDidChange skip raising
        /// SelectionChanged. The selection, menu and text still update.
        /// </summary>
        public bool isNotUseSelectionChengedEvent { get; set; }

        UIImage _stayImage;

        UIImage _rolloverImage;
        UIImage _downImage;
        UIImage _disableImage;


        /// <summary>
        /// Starts true in Initialize, and only the displaySize setter clears it. While true, layout
        /// and images use the palette art and displaySize is ignored.
        /// </summary>
        private bool m_bOnPalette;

        LanveNor.Ui.Common.ECharIconSize m_displaySize;
        /// <summary>
        /// Assigning any size, even the normal one, leaves palette mode and reloads that size's
        /// images and layout at once.
        /// </summary>
        public LanveNor.Ui.Common.ECharIconSize displaySize
        {
            get
            {
                return m_displaySize;
            }
            set
            {
                m_displaySize = value;
                m_bOnPalette = false;
                updateSize();
            }
        }

        bool m_bUseMenu;
        UIMenuElement[] m_oSubMenu;
        /// <summary>
        /// A non-null array also marks the menu as using a submenu. SetSubMenu is the usual way to
        /// assign it.
        /// </summary>
        public UIMenuElement[] oSubMenu
        {
            get
            {
                return m_oSubMenu;
            }
            set
            {
                m_bUseMenu = value != null;
                m_oSubMenu = value;
            }
        }
        /// <summary>
        /// nSubKey is the data-source position of the item shown as a submenu. oSubMenu must be set
        /// first, because CreateSubMenu reads its Length. Passing -1 rebuilds the menu without
        /// checking a new sub-item, and a data source must already exist.
        /// </summary>
        public void SetSubMenu(UIMenuElement[] _oSubMenu, int nSubKey)
        {
            oSubMenu = _oSubMenu;
            m_nSubKey = nSubKey;
            CreateSubMenu(-1);
        }

        /// <summary>
        /// nSubIdx is zero-based, while nSubSelectedTab is one-based with 0 meaning none. For
        /// example, nSubSelectedTab 2 unchecks oSubMenu[1], and nSubIdx -1 checks nothing. The
        /// states are set on the oSubMenu elements themselves, which then become children of the
        /// rebuilt menu.
        /// </summary>
        private void CreateSubMenu(int nSubIdx)
        {

            // Clear previous selection
            if (0 < nSubSelectedTab && nSubSelectedTab <= oSubMenu.Length)
            {
                UICommand cmd = oSubMenu[nSubSelectedTab - 1] as UICommand;
                if (cmd != null)
                {

                    try
                    {
                        cmd.State = UIMenuElementState.Off;
                    }
                    catch (Exception ex)
                    {
                        LanveNorUtility.InitLog("# cmd = " + cmd, true);
                        LanveNorUtility.InitLog("# ex.Message = " + ex.Message, true);
                    }
                }
            }

            // Set selection for the specified index (if any)
            if (0 <= nSubIdx && nSubIdx < oSubMenu.Length)
            {
                UICommand cmd = oSubMenu[nSubIdx] as UICommand;
                if (cmd != null)
                {
                    try
                    {
                        cmd.State = UIMenuElementState.On;
                    }
                    catch (Exception ex)
                    {
                        LanveNorUtility.InitLog("# subcmd = " + cmd, true);
                        LanveNorUtility.InitLog("# ex.Message = " + ex.Message, true);
                    }
                }
            }

            // Update menu
            var actions = new List<UIMenuElement>();

            // Each command carries its item's Value as an NSNumber, so SelectItem(NSObject) maps a
            // pick back by value through IndexOfValue.
            for (int i = 0; i < m_DataSource.Count; ++i)
            {

                DropDownListItem item = m_DataSource[i] as DropDownListItem;
                int key = item.Value;
                UIMenuElement action;

                // The submenu slot is matched by list position, not by the item's Value.
                if (i == m_nSubKey)
                {
                    // Sub-menu entry
                    action = UIMenu.Create(item.Text ?? "", null, 0, UIMenuOptions.Destructive, m_oSubMenu);
                }
                else
                {
                    // Regular entry
                    action = UICommand.Create(
                        item.Text ?? "",
                        null,
                        new Selector("selectItem:"),
                        new NSNumber(key)
                    );
                }
                actions.Add(action);
            }

            // This replaces the whole menu but leaves ShowsMenuAsPrimaryAction as CreateMenu or
            // Add set it.
            button.Menu = UIMenu.Create("", null, 0, UIMenuOptions.DisplayInline, actions.ToArray());
        }


        /// <summary>
        /// One-based index of the checked sub-item, with 0 meaning none. SelectSubItem stores nIdx
        /// + 1 here.
        /// </summary>
        public int nSubSelectedTab { get; set; }

        /// <summary>
        /// Acts only when the submenu item is the current selection. The text becomes the item
        /// text, a space and the sub-item title, so item "Size" with sub-item "Large" shows "Size
        /// Large". It expects nSubSelectedTab to be at least 1.
        /// </summary>
        public void StringValueChange()
        {
            if (oSubMenu != null && 0 <= m_nSubKey && m_nSubKey == SelectedIndex)
            {
                UIMenuElement oElment = oSubMenu[nSubSelectedTab - 1];
                string subItem = (oElment != null ? " " + oElment.Title : "");
                StringValue = (m_DataSource[SelectedIndex] as DropDownListItem).Text + subItem;
            }
        }

        /// <summary>
        /// Write-only; it goes straight to the text field.
        /// </summary>
        public UIFont Font
        {
            set
            {
                textField.Font = value;
            }
        }

        /// <summary>
        /// m_nSelectedIndex is reset to -1 first, so the following SelectedIndex = -1 returns at
        /// once in SelectItem without raising an event. Only on Catalyst 15+ is the menu rebuilt
        /// here, with nothing checked.
        /// </summary>
        public DropDownDataSource DataSource
        {
            get
            {
                return m_DataSource;
            }
            set
            {
                m_DataSource = value;
                m_nSelectedIndex = -1;
                textField.Text = "";

                if (OperatingSystem.IsMacCatalystVersionAtLeast(15, 0, 0))
                {
                    SelectedIndex = -1;
                    CreateMenu(SelectedIndex);
                }
                else
                {
                    SelectedIndex = -1;
                }
            }
        }
        /// <summary>
        /// Builds one command per item and checks the one at position nIdx; -1 or an out-of-range
        /// index checks none. ShowsMenuAsPrimaryAction makes a tap on the button open the menu.
        /// With no data source the existing menu is left as it is.
        /// </summary>
        private void CreateMenu(int nIdx)
        {

            if (m_DataSource != null)
            {
                // Update menu
                var actions = new List<UIMenuElement>();

                for (int i = 0; i < m_DataSource.Count; ++i)
                {

                    DropDownListItem item = m_DataSource[i] as DropDownListItem;
                    int key = item.Value;
                    UICommand action = UICommand.Create(
                        item.Text ?? "",
                        null,
                        new Selector("selectItem:"),
                        new NSNumber(key)
                    );
                    if (i == nIdx)
                    {
                        action.State = UIMenuElementState.On;
                    }
                    actions.Add(action);
                }
                button.Menu = UIMenu.Create("", null, 0, UIMenuOptions.DisplayInline, actions.ToArray());
                button.ShowsMenuAsPrimaryAction = true;
            }
        }

        /// <summary>
        /// Data-source position of the item that opens the submenu, or -1 for none.
        /// </summary>
        private int m_nSubKey = -1;

        /// <summary>
        /// Position of the selected item, or -1 for none.
        /// </summary>
        private int m_nSelectedIndex = -1;
        /// <summary>
        /// The setter goes through SelectItem, so it gets the same range checks, menu update and
        /// event.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return m_nSelectedIndex;
            }
            set
            {
                SelectItem(value);
            }
        }
        /// <summary>
        /// Action target for every item command. The command's PropertyList holds the item Value,
        /// which is turned back into a list position. With Add, Values 0, 1, 2 equal positions 0,
        /// 1, 2, but the lookup also works when they differ.
        /// </summary>
        [Action("selectItem:")]
        public void SelectItem(NSObject sender)
        {

            UICommand cmd = sender as UICommand;
            if (cmd != null)
            {
                NSNumber num = cmd.PropertyList as NSNumber;
                if (num != null)
                {
                    int nIdx = m_DataSource.IndexOfValue(num.Int32Value);
                    SelectItem(nIdx);
                }
            }
        }
        /// <summary>
        /// Selecting the current index again does nothing and raises no event. With no data source
        /// the selection and text are cleared without an event. An out-of-range index leaves
        /// everything unchanged.
        /// </summary>
        public void SelectItem(int nIdx)
        {

            if (m_nSelectedIndex == nIdx)
            {
                return;
            }

            if (m_DataSource == null)
            {

                m_nSelectedIndex = -1;

                textField.Text = "";
            }
            else if (0 <= nIdx && nIdx < m_DataSource.Count)
            {
                // On Catalyst 15+ the existing menu is updated by position. This depends on its
                // children being in data-source order, as CreateMenu, CreateSubMenu and Add build
                // them.
                if (OperatingSystem.IsMacCatalystVersionAtLeast(15, 0, 0))
                {

                    // Clear previous selection
                    if (0 <= m_nSelectedIndex && m_nSelectedIndex < m_DataSource.Count)
                    {
                        // The old index is still in m_nSelectedIndex here, because it is
                        // overwritten only after the menu update.
                        UICommand prevCmd = button.Menu.Children[m_nSelectedIndex] as UICommand;
                        if (prevCmd != null)
                        {
                            try
                            {
                                prevCmd.State = UIMenuElementState.Off;
                            }
                            catch (Exception ex)
                            {
                                LanveNorUtility.InitLog("# prevCmd = " + prevCmd, true);
                                LanveNorUtility.InitLog("# ex.Message = " + ex.Message, true);
                            }
                        }
                    }

                    // Set selection for the specified index (if any)
                    UICommand cmd = button.Menu.Children[nIdx] as UICommand;
                    // The submenu entry is a UIMenu rather than a UICommand, so the cast yields
                    // null and that row gets no check mark.
                    if (cmd != null)
                    {
                        try
                        {
                            cmd.State = UIMenuElementState.On;
                        }
                        catch (Exception ex)
                        {
                            LanveNorUtility.InitLog("# cmd = " + cmd, true);
                            LanveNorUtility.InitLog("# ex.Message = " + ex.Message, true);
                        }
                    }
                }
                else
                {
                    CreateMenu(nIdx);
                }

                // Stored only after the menu update, so the previous-selection block above still
                // sees the old index.
                m_nSelectedIndex = nIdx;

                textField.Text = (m_DataSource[nIdx] as DropDownListItem).Text;
                if (false == isNotUseSelectionChengedEvent)
                {
                    if (SelectionChanged != null)
                    {
                        SelectionChanged(this, EventArgs.Empty);
                    }
                }

            }
        }
        /// <summary>
        /// Only clears the selection when nIdx is the selected index. SelectionChanged is raised
        /// either way, unless isNotUseSelectionChengedEvent is set.
        /// </summary>
        public void DeselectItem(int nIdx)
        {
            if (m_nSelectedIndex == nIdx)
            {
                m_nSelectedIndex = -1;

                if (OperatingSystem.IsMacCatalystVersionAtLeast(15, 0, 0))
                {
                    // Every command is unchecked, not only the one at nIdx.
                    foreach (var elm in button.Menu.Children)
                    {
                        UICommand cmd = elm as UICommand;
                        if (cmd != null)
                        {
                            try
                            {
                                cmd.State = UIMenuElementState.Off;
                            }
                            catch (Exception ex)
                            {
                                LanveNorUtility.InitLog("# cmd = " + cmd, true);
                                LanveNorUtility.InitLog("# ex.Message = " + ex.Message, true);
                            }
                        }
                    }

                }
                else
                {
                    // m_nSelectedIndex is already -1 here, so the rebuilt menu has nothing
                    // checked.
                    CreateMenu(m_nSelectedIndex);
                }
                textField.Text = "";

            }
            if (false == isNotUseSelectionChengedEvent)
            {
                if (SelectionChanged != null)
                {
                    SelectionChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Action target for sub-item commands. Their PropertyList number is taken as one-based, so
        /// a value of 1 selects sub-item 0.
        /// </summary>
        [Action("selectSubItem:")]
        public void SelectSubItem(NSObject sender)
        {
            UICommand cmd = sender as UICommand;
            if (cmd != null)
            {
                NSNumber num = cmd.PropertyList as NSNumber;
                if (num != null)
                {
                    SelectSubItem(num.Int32Value - 1);
                }
            }
        }
        /// <summary>
        /// First makes the submenu's parent item the main selection. If that changes the selection,
        /// SelectItem raises SelectionChanged too, so one call can raise it twice. The sub-item
        /// check moves next, then the index is recorded and the text updated.
        /// </summary>
        public void SelectSubItem(int nIdx)
        {
            if (0 <= nIdx && nIdx < oSubMenu.Length)
            {
                SelectedIndex = m_nSubKey;

                if (OperatingSystem.IsMacCatalystVersionAtLeast(15, 0, 0))
                {
                    // If the child at m_nSubKey is not a UIMenu, for example after CreateMenu or
                    // Add rebuilt the menu, no check mark changes.
                    UIMenu subMenu = button.Menu.Children[m_nSubKey] as UIMenu;
                    if (subMenu != null)
                    {
                        // Clear previous selection
                        if (0 < nSubSelectedTab && nSubSelectedTab <= oSubMenu.Length)
                        {
                            UICommand prevCmd = subMenu.Children[nSubSelectedTab - 1] as UICommand;
                            if (prevCmd != null)
                            {
                                try
                                {
                                    prevCmd.State = UIMenuElementState.Off;
                                }
                                catch (Exception ex)
                                {
                                    LanveNorUtility.InitLog("# cmd = " + prevCmd, true);
                                    LanveNorUtility.InitLog("# ex.Message = " + ex.Message, true);
                                }
                            }
                        }

                        // Set selection for the specified index
                        UICommand cmd = subMenu.Children[nIdx] as UICommand;
                        if (cmd != null)
                        {
                            try
                            {
                                cmd.State = UIMenuElementState.On;
                            }
                            catch (Exception ex)
                            {
                                LanveNorUtility.InitLog("# cmd = " + cmd, true);
                                LanveNorUtility.InitLog("# ex.Message = " + ex.Message, true);
                            }
                        }
                    }
                }
                else
                {
                    CreateSubMenu(nIdx);
                }

                // Updated after the check marks move, so the block above could still uncheck the
                // previous sub-item.
                nSubSelectedTab = nIdx + 1;
                StringValueChange();
                if (false == isNotUseSelectionChengedEvent)
                {
                    if (SelectionChanged != null)
                    {
                        SelectionChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Display-only; Initialize turns its user interaction off, and taps reach the button.
        /// </summary>
        private UITextField textField = new UITextField();

        /// <summary>
        /// Hosts the item menu and shows the drop-down arrow image.
        /// </summary>
        UIButton button = new UIButton();
        UIImageView backView = new UIImageView();

        /// <summary>
        /// The sender is this control, except from SelectionDidChange, which passes the
        /// notification's object and null arguments.
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Each constructor sets up subviews and state through Initialize.
        /// </summary>
        public CtmDropDownlist()
        {
            Initialize();
        }

        public CtmDropDownlist(IntPtr handle)
            : base(handle)
        {
            Initialize();
        }
        [Export("initWithCoder:")]
        public CtmDropDownlist(NSCoder coder)
            : base(coder)
        {
            Initialize();
        }
        /// <summary>
        /// m_bEnabled is still false here, so the control starts disabled with light-gray text.
        /// m_bOnPalette is set before updateSize so that the palette layout is used. bInitial is
        /// set last, so SetNeedsDisplay loads no images until the subviews exist.
        /// </summary>
        void Initialize()
        {

            textField.UserInteractionEnabled = false;
            textField.TextColor = m_bEnabled ? UIColor.White : UIColor.LightGray;

            // FromName returns null when the font is unavailable, and the text field then keeps
            // its default font.
            UIFont font = UIFont.FromName("Verdana", 9);
            if (font != null)
            {
                textField.Font = font;
            }
            textField.Enabled = m_bEnabled;

            button.TouchDown += OnBtnClick;

            m_bOnPalette = true;

            m_displaySize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            isNotUseSelectionChengedEvent = false;

            updateSize();

            // In palette mode these properties are still null, because the palette branch of
            // updateSize doesn't load them. The Normal image comes later from getBtnImage in
            // SetNeedsDisplay.
            button.SetImage(stayImage, UIControlState.Normal);
            button.SetImage(downImage, UIControlState.Highlighted);
            button.SetImage(disableImage, UIControlState.Disabled);
            button.Enabled = m_bEnabled;

            // Pointer enter and exit from the delegate and the hover recognizer below both drive
            // hoverState.
            UIPointerInteraction pointerInteraction = new UIPointerInteraction(new PointerDelegate(this));
            AddInteraction(pointerInteraction);


            UserInteractionEnabled = true;
            AddSubview(backView);
            AddSubview(textField);
            AddSubview(button);

            UIHoverGestureRecognizer hover = new UIHoverGestureRecognizer(this, new Selector("hovering:"));
            AddGestureRecognizer(hover);

            bInitial = true;
        }

        /// <summary>
        /// Re-runs layout once the nib has set the frame, since every frame in updateSize is
        /// derived from Frame.Width.
        /// </summary>
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            updateSize();
        }
        /// <summary>
        /// Assigning null through the image setters disposes each held image before the base
        /// disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            stayImage = null;
            rolloverImage = null;
            downImage = null;
            disableImage = null;

            base.Dispose(disposing);
        }


        public void OnBtnClick(object sender, EventArgs evt)
        {
        }

        /// <summary>
        /// Raises SelectionChanged with the notification's object as sender, unless events are
        /// turned off.
        /// </summary>
        public void SelectionDidChange(NSNotification notification)
        {
            if (true == isNotUseSelectionChengedEvent)
            {
                return;
            }
            if (SelectionChanged != null)
            {
                SelectionChanged(notification.Object, null);
            }
        }

        /// <summary>
        /// TouchesEnded is called within this same call, so mouseState returns to 0 at once. The
        /// second SetNeedsDisplay then loads the non-pressed images.
        /// </summary>
        public override void TouchesBegan(NSSet touches, UIEvent evt)
        {
            mouseState = 1;
            SetNeedsDisplay();

            base.TouchesBegan(touches, evt);
            TouchesEnded(touches, evt);
        }
        public override void TouchesEnded(NSSet touches, UIEvent evt)
        {
            mouseState = 0;
            SetNeedsDisplay();
        }

        /// <summary>
        /// Only Began and Ended change hoverState. Other states, such as Cancelled, leave it as it
        /// was.
        /// </summary>
        [Action("hovering:")]
        public void Hovering(UIHoverGestureRecognizer hover)
        {
            switch (hover.State)
            {
                case UIGestureRecognizerState.Began:
                    hoverState = 1;
                    SetNeedsDisplay();
                    break;
                case UIGestureRecognizerState.Ended:
                    hoverState = 0;
                    SetNeedsDisplay();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reloads the background and button images from files on every call once bInitial is set.
        /// The background path is resolved twice, so backView and textField each get their own
        /// UIImage.
        /// </summary>
        public override void SetNeedsDisplay()
        {

            if (bInitial)
            {
                backView.Image = UIImage.FromFile(getBkImagePath());
                textField.Background = UIImage.FromFile(getBkImagePath());
                button.SetImage(getBtnImage(), UIControlState.Normal);
            }
            base.SetNeedsDisplay();
        }

        /// <summary>
        /// Clears hover without redrawing; the next SetNeedsDisplay shows the change.
        /// </summary>
        public void ResetButton()
        {
            hoverState = 0;
        }

        public void UpdateSize()
        {
            updateSize();
        }

        /// <summary>
        /// The button sits at the right edge with its image's width, and the text field and back
        /// view take the rest of the width. For example, a frame 200 wide with a 20-wide image puts
        /// the button at x 180. The palette layout sits at y 0 and the sized layout at y 4.
        /// </summary>
        private void updateSize()
        {
            if (m_bOnPalette)
            {
                // A fresh palette image is loaded only to read its size; it is not kept.
                UIImage img = getBtnImagePalette();
                button.Frame = new CGRect(this.Frame.Width - img.Size.Width, 0, img.Size.Width, img.Size.Height);
                textField.Frame = new CGRect(textOffsetX, 0, this.Frame.Width - img.Size.Width, img.Size.Height);
                backView.Frame = new CGRect(0, 0, this.Frame.Width - img.Size.Width, img.Size.Height);
                return;
            }
            else
            {
                // Nulling each image first disposes the previous set, so switching sizes does not
                // keep the old images alive.
                stayImage = null;
                rolloverImage = null;
                downImage = null;
                disableImage = null;
                switch (displaySize)
                {
                    case Ui.Common.ECharIconSize.E_CHARICON_SIZE_MID:
                        stayImage = UIImage.FromFile(getImageFullpath("x125_upulldown_stay.png"));
                        downImage = UIImage.FromFile(getImageFullpath("x125_upulldown_click.png"));
                        rolloverImage = UIImage.FromFile(getImageFullpath("x125_upulldown_rollover.png"));
                        disableImage = UIImage.FromFile(getImageFullpath("x125_upulldown_nonactive.png"));
                        break;
                    case Ui.Common.ECharIconSize.E_CHARICON_SIZE_LARGE:
                        stayImage = UIImage.FromFile(getImageFullpath("x150_upulldown_stay.png"));
                        downImage = UIImage.FromFile(getImageFullpath("x150_upulldown_click.png"));
                        rolloverImage = UIImage.FromFile(getImageFullpath("x150_upulldown_rollover.png"));
                        disableImage = UIImage.FromFile(getImageFullpath("x150_upulldown_nonactive.png"));
                        break;
                    case Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL:
                    default:
                        stayImage = UIImage.FromFile(getImageFullpath("upulldown_stay.png"));
                        downImage = UIImage.FromFile(getImageFullpath("upulldown_click.png"));
                        rolloverImage = UIImage.FromFile(getImageFullpath("upulldown_rollover.png"));
                        disableImage = UIImage.FromFile(getImageFullpath("upulldown_nonactive.png"));
                        break;
                }
                // All frames come from stayImage's size, so the stay image file must load for the
                // chosen size.
                button.Frame = new CGRect(this.Frame.Width - stayImage.Size.Width, 4, stayImage.Size.Width, stayImage.Size.Height);
                textField.Frame = new CGRect(textOffsetX, 4, this.Frame.Width - stayImage.Size.Width, stayImage.Size.Height);
                backView.Frame = new CGRect(0, 4, this.Frame.Width - stayImage.Size.Width, stayImage.Size.Height);
                // Applies the new images once the layout is in place.
                SetNeedsDisplay();
            }
        }

        /// <summary>
        /// Replaces ret only when target is non-null, disposing the image ret held before.
        /// </summary>
        private void SetIfNotNull(UIImage target, ref UIImage ret)
        {
            if (target != null)
            {
                if (ret != null)
                    ret.Dispose();
                ret = target;
            }
        }
        /// <summary>
        /// Priority is disabled, then pressed, then hover, then stay. In palette mode a newly
        /// loaded image is returned on each call. If any sized image is missing, updateSize reloads
        /// them; its SetNeedsDisplay calls back here, and that call finds them loaded, which ends
        /// the recursion.
        /// </summary>
        public virtual UIImage getBtnImage()
        {
            if (m_bOnPalette)
            {
                return getBtnImagePalette();
            }
            if (stayImage == null || downImage == null || rolloverImage == null || disableImage == null)
            {
                updateSize();
            }
            if (Enabled == false)
            {
                return disableImage;
            }
            else if (mouseState == 1)
            {
                return downImage;
            }
            else if (hoverState == 1)
            {
                return rolloverImage;
            }
            return stayImage;
        }

        /// <summary>
        /// Resolves a file name under Contents/Resources of the main bundle, the resource folder of
        /// a Mac app bundle.
        /// </summary>
        private string getImageFullpath(string path)
        {
            return System.IO.Path.Combine(System.IO.Path.Combine(NSBundle.MainBundle.BundlePath, "Contents/Resources/"), path);
        }
        //オーバーライドして、各ぐりのイメージパスを状態に合わせて返す
        public virtual string getBkImagePath()
        {
            // Palette mode takes its file name from getBkImagePathPalette and ignores displaySize.
            if (m_bOnPalette)
            {
                return getImageFullpath(getBkImagePathPalette());
            }
            // When disabled, each size uses its stay background, since there is no separate
            // disabled background file.
            string path = "";
            switch (displaySize)
            {
                case Ui.Common.ECharIconSize.E_CHARICON_SIZE_MID:
                    if (Enabled == true)
                    {
                        if (mouseState == 1)
                        {
                            path = "x125_ustrarear_click.png";
                        }
                        else if (hoverState == 1)
                        {
                            path = "x125_ustrarear_rollover.png";
                        }
                        else
                        {
                            path = "x125_ustrarear_stay.png";
                        }
                    }
                    else
                    {
                        path = "x125_ustrarear_stay.png";
                    }
                    break;
                case Ui.Common.ECharIconSize.E_CHARICON_SIZE_LARGE:
                    if (Enabled == true)
                    {
                        if (mouseState == 1)
                        {
                            path = "x150_ustrarear_click.png";
                        }
                        else if (hoverState == 1)
                        {
                            path = "x150_ustrarear_rollover.png";
                        }
                        else
                        {
                            path = "x150_ustrarear_stay.png";
                        }
                    }
                    else
                    {
                        path = "x150_ustrarear_stay.png";
                    }
                    break;
                case Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL:
                default:
                    if (Enabled == true)
                    {
                        if (mouseState == 1)
                        {
                            path = "ustrarear_click.png";
                        }
                        else if (hoverState == 1)
                        {
                            path = "ustrarear_rollover.png";
                        }
                        else
                        {
                            path = "ustrarear_stay.png";
                        }
                    }
                    else
                    {
                        path = "ustrarear_stay.png";
                    }
                    break;
            }
            return getImageFullpath(path);
        }

        /// <summary>
        /// Creates the overlays on first use, then shows them over the control.
        /// </summary>
        private void setUnEnabledView()
        {
            if ((m_imgviewDropBtn == null) && (m_imgviewDropList == null))
            {
                addUnEnabledView();
            }
            m_imgviewDropBtn.Hidden = false;
            m_imgviewDropList.Hidden = false;
        }
        /// <summary>
        /// Creates the overlays on first use, like setUnEnabledView, but hides them.
        /// </summary>
        private void resetUnEnabledView()
        {
            if ((m_imgviewDropBtn == null) && (m_imgviewDropList == null))
            {
                addUnEnabledView();
            }
            m_imgviewDropBtn.Hidden = true;
            m_imgviewDropList.Hidden = true;
        }
        /// <summary>
        /// Builds two overlay image views from the disabled arrow and the stay background of the
        /// current size. They are framed at y 4 like the sized layout: the arrow at the right edge
        /// and the background across the remaining width.
        /// </summary>
        private void addUnEnabledView()
        {
            UIImage imgDrop = null;
            UIImage imgList = null;
            switch (displaySize)
            {
                case Ui.Common.ECharIconSize.E_CHARICON_SIZE_MID:
                    imgDrop = UIImage.FromFile(getImageFullpath("x125_upulldown_nonactive.png"));
                    imgList = UIImage.FromFile(getImageFullpath("x125_ustrarear_stay.png"));
                    break;
                case Ui.Common.ECharIconSize.E_CHARICON_SIZE_LARGE:
                    imgDrop = UIImage.FromFile(getImageFullpath("x150_upulldown_nonactive.png"));
                    imgList = UIImage.FromFile(getImageFullpath("x150_ustrarear_stay.png"));
                    break;
                case Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL:
                default:
                    imgDrop = UIImage.FromFile(getImageFullpath("upulldown_nonactive.png"));
                    imgList = UIImage.FromFile(getImageFullpath("ustrarear_stay.png"));
                    break;
            }
            m_imgviewDropBtn = new UIImageView(new CGRect(this.Frame.Width - imgDrop.Size.Width, 4, imgDrop.Size.Width, imgDrop.Size.Height));
            m_imgviewDropBtn.Image = imgDrop;
            m_imgviewDropBtn.SizeThatFits(imgDrop.Size);

            m_imgviewDropList = new UIImageView(new CGRect(0, 4, this.Frame.Width - imgDrop.Size.Width, imgList.Size.Height));
            m_imgviewDropList.Image = imgList;
            m_imgviewDropList.SizeThatFits(imgList.Size);

            this.AddSubview(m_imgviewDropList);
            this.AddSubview(m_imgviewDropBtn);
            imgDrop.Dispose();
            imgList.Dispose();
        }

        /// <summary>
        /// Left inset of the text field inside the control, in points.
        /// </summary>
        private const int textOffsetX = 10;

        /// <summary>
        /// Keeps SetNeedsDisplay from loading images until Initialize has finished.
        /// </summary>
        private bool bInitial = false;

        private DropDownDataSource m_DataSource;


        /// <summary>
        /// Creates the data source when none exists. The new item's Value is the count before
        /// adding, so with an empty start Values match positions. The menu is then rebuilt with no
        /// command checked, even if an item is selected.
        /// </summary>
        public void Add(string text)
        {
            if (m_DataSource == null)
            {
                m_DataSource = new DropDownDataSource();
            }

            DropDownListItem item = new DropDownListItem(m_DataSource.Count, text);
            m_DataSource.Add(item);

            // Update menu
            var actions = new List<UIMenuElement>();

            for (int i = 0; i < m_DataSource.Count; ++i)
            {

                DropDownListItem all_actions = m_DataSource[i] as DropDownListItem;
                int key = all_actions.Value;
                UICommand action = UICommand.Create(
                    all_actions.Text ?? "",
                    null,
                    new Selector("selectItem:"),
                    new NSNumber(key)
                );
                actions.Add(action);
            }

            button.Menu = UIMenu.Create("", null, 0, UIMenuOptions.DisplayInline, actions.ToArray());
            button.ShowsMenuAsPrimaryAction = true;
        }

        /// <summary>
        /// Clears the items, selection and text, but leaves the button's menu as it was and raises
        /// no event.
        /// </summary>
        public void RemoveAll()
        {
            if (m_DataSource != null)
            {
                m_DataSource.Clear();
            }

            m_nSelectedIndex = -1;
            textField.Text = "";
        }

        /// <summary>
        /// Reads the data source directly, so DataSource or Add must have run first.
        /// </summary>
        public int Count
        {
            get
            {
                return m_DataSource.Count;
            }
        }

        /// <summary>
        /// Shown text only; setting it changes neither the selection nor the menu.
        /// </summary>
        public string StringValue
        {
            get
            {
                return textField.Text;
            }
            set
            {
                textField.Text = value;
            }
        }


        /// <summary>
        /// The control starts disabled until Enabled is set to true.
        /// </summary>
        private bool m_bEnabled = false;
        public bool Enabled
        {
            get
            {
                return m_bEnabled;
            }
            // Keeps the text field, text color and button in step with the flag, then redraws so
            // the image pickers can apply disabled art.
            set
            {
                m_bEnabled = value;
                textField.Enabled = value;
                textField.TextColor = value ? UIColor.White : UIColor.LightGray;
                button.Enabled = value;
                SetNeedsDisplay();
            }
        }

        /// <summary>
        /// Loads a new image on every call: the disabled art, or else pressed, hover or stay in
        /// that order.
        /// </summary>
        protected UIImage getBtnImagePalette()
        {
            UIImage img = null;
            if (Enabled == true)
            {
                if (mouseState == 1)
                {
                    img = UIImage.FromFile(getImageFullpath("upulldown_pal_click.png"));
                }
                else if (hoverState == 1)
                {
                    img = UIImage.FromFile(getImageFullpath("upulldown_pal_rollover.png"));
                }
                else
                {
                    img = UIImage.FromFile(getImageFullpath("upulldown_pal_stay.png"));
                }
            }
            else
            {
                img = UIImage.FromFile(getImageFullpath("upulldown_pal_nonactive.png"));
            }
            return img;
        }

        /// <summary>
        /// Returns a bare file name that getBkImagePath turns into a full path. The palette
        /// background has no pressed art and always uses the x125 set.
        /// </summary>
        protected string getBkImagePathPalette()
        {
            string path = "";
            if (Enabled == true)
            {
                if (hoverState == 1)
                {
                    path = "x125_ustrarear_rollover.png";
                }
                else
                {
                    path = "x125_ustrarear_stay.png";
                }
            }
            else
            {
                path = "x125_ustrarear_stay.png";
            }
            return path;
        }

        #region Class PointerDelegate

        /// <summary>
        /// Passes pointer entry and exit on the control to hover, and redraws so the rollover art
        /// shows or clears.
        /// </summary>
        internal class PointerDelegate : UIPointerInteractionDelegate
        {
            /// <summary>
            /// The control whose hover state this delegate updates.
            /// </summary>
            private CtmDropDownlist drop;

            public PointerDelegate(CtmDropDownlist parent)
            {
                drop = parent;
            }

            public override void WillEnterRegion(UIPointerInteraction interaction, UIPointerRegion region, IUIPointerInteractionAnimating animator)
            {
                drop.hover = 1;
                drop.SetNeedsDisplay();
            }

            public override void WillExitRegion(UIPointerInteraction interaction, UIPointerRegion region, IUIPointerInteractionAnimating animator)
            {
                drop.hover = 0;
                drop.SetNeedsDisplay();
            }
        }
        #endregion
    }
}
