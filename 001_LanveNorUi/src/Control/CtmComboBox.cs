/*
 * A custom-drawn drop-down selector built from a label that shows the chosen text and an image
 * button. It opens a separate CtmComboBoxList placed on screen below or above it. Items live in
 * Items, either as plain objects matched by their ToString text or, once CtmAdd has been called,
 * as value/text pairs whose texts are mirrored in ListItemClone by index. Selection is held as the
 * label's text rather than a stored index, so SelectedIndex and SelectedItem search for that text.
 * A three-state mouse status (Stay, Rollover, Click) drives the button images, the label
 * background and the bevel colors painted around the label; the list's Closed event returns the
 * control to Rollover. An optional child combo box and child list let a selected item show as its
 * own text plus the child's text.
 */
namespace LanveNor.Ui.Control
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Manager;
    using LanveNor;
    using Utilities;
    using Common;
    using Forms;


    /// <summary>
    /// Control that allows the user to select an item from a pop-up list.
    /// </summary>
    public class CtmComboBox : UserControl
    {
        #region フィールド
        /// <summary>
        /// 状態
        /// </summary>
        private enum E_CtrlStatus : byte
        {
            /// <summary>
            /// Stay is the idle look, Rollover is set on hover and after the list closes, and Click
            /// is held while the list is open; every hover and leave handler skips its work while
            /// the state is Click.
            /// </summary>
            Stay = 0,
            Click,
            Rollover
        }

        /// <summary>
        /// リストの出る方向
        /// </summary>
        public enum E_Direction
        {
            /// <summary>
            /// Bottom opens the list just under the label; Top moves it above the control once its
            /// shown height is known.
            /// </summary>
            Bottom = 0,
            Top
        }

        /// <summary>
        /// Whether to fit the icon size
        /// </summary>
        private bool m_IconSizeFix = true;

        /// <summary>
        /// Displayed number of rows of the list that is displayed by drop-down
        /// </summary>
        private int m_DropDownLines = 1;

        /// <summary>
        /// Whether all lines are displayed
        /// </summary>
        private bool m_AllLineDisp = false;

        /// <summary>
        /// The list of variable
        /// </summary>
        private List<String> m_listItemClone = new List<String>();

        /// <summary>
        /// List for use at GenericType
        /// </summary>
        private List<object> items = new List<object>();

        /// <summary>
        /// Index number of the selection item
        /// </summary>
        private int m_SelectedIndex = 0;

        /// <summary>
        /// Whether the generic type is used
        /// </summary>
        private bool m_bGenericTypeUsed = false;

        /// <summary>
        /// Palette parameter change callback
        /// </summary>
        private LanveNor.cbClassPaletteParamChange m_CbPaletteParam;
        private cbClassPaletteParamChangeBatch m_CbPaletteParamBatch;

        /// <summary>
        /// Drop-down list
        /// </summary>
        private CtmComboBoxList comboBoxList;

        /// <summary>
        /// Child combo box
        /// </summary>
        private CtmComboBox m_comboBoxChild;

        /// <summary>
        /// Drop-down list of the child
        /// </summary>
        private CtmComboBoxList m_comboBoxListChild;
        
        /// <summary>
        /// Child key number
        /// </summary>
        private int m_nChildKey = -1;

        /// <summary>
        /// Character string of a child key to compare
        /// </summary>
        private string m_strChildKey = String.Empty;

        /// <summary>
        /// The variable of the drawing text
        /// </summary>
        private string m_spText = String.Empty;

        /// <summary>
        /// Character string of the lblSelectedItem.Text cloning
        /// </summary>
        private string m_KeyName = String.Empty;

        /// <summary>
        /// The state variable of the mouse
        /// </summary>
        private E_CtrlStatus m_eCtrlStaus = E_CtrlStatus.Stay;

        /// <summary>
        /// Icon size
        /// </summary>
        private ECharIconSize m_eIconSize = ECharIconSize.E_CHARICON_SIZE_NORMAL;

        /// <summary>
        /// Click時image
        /// </summary>
        private Image clickImage = LanveNor.Properties.Resources.uPullDown_Click;

        /// <summary>
        /// コントロール非アクティブ時image
        /// </summary>
        private Image nonactiveImage = LanveNor.Properties.Resources.uPullDown_NonActive;

        /// <summary>
        /// Over mouse時image
        /// </summary>
        private Image rolloverImage = LanveNor.Properties.Resources.uPullDown_Rollover;

        /// <summary>
        /// コントロール非Moveスタンバイ状態時image
        /// </summary>
        private Image stayImage = LanveNor.Properties.Resources.uPullDown_Stay;

        /// <summary>
        /// A pen drawing Outline
        /// </summary>
        private Pen penOutLine = new Pen(Color.FromArgb(26, 26, 26));

        /// <summary>
        /// A pen drawing Underline
        /// </summary>
        private Pen penUnderLine = new Pen(Color.FromArgb(60, 60, 60));

        /// <summary>
        /// ボタンMoveスタンバイ状態時のUp端の線を描くペン
        /// </summary>
        private Pen penStayInLineTop = new Pen(Color.FromArgb(82, 82, 82));

        /// <summary>
        /// ボタンMoveスタンバイ状態時の左端の線を描くペン
        /// </summary>
        private Pen penStayInLineLeft = new Pen(Color.FromArgb(76, 76, 75));

        /// <summary>
        /// ボタンMoveスタンバイ状態時の下端の線を描くペン
        /// </summary>
        private Pen penStayInLineBottom = new Pen(Color.FromArgb(65, 65, 65));

        /// <summary>
        /// A pen drawing the line at the top end of when you click the button
        /// </summary>
        private Pen penClickInLineTop = new Pen(Color.FromArgb(129, 129, 129));

        /// <summary>
        /// A pen drawing the line at the left end of when you click the button
        /// </summary>
        private Pen penClickInLineLeft = new Pen(Color.FromArgb(125, 125, 125));

        /// <summary>
        /// A pen drawing the line at the bottom end of when you click the button
        /// </summary>
        private Pen penClickInLineBottom = new Pen(Color.FromArgb(112, 112, 112));

        /// <summary>
        /// This class only stores it and hands it out through NotSelectedCmbList; it starts as an
        /// empty array rather than null.
        /// </summary>
        private int[] m_NotSelectedCmbList = new int[0];

        /// <summary>
        /// Read in lblSelectedItem_Click after the list is shown; the default Bottom keeps the list
        /// below the label.
        /// </summary>
        private E_Direction m_DropListDirection = E_Direction.Bottom;
        #endregion

        #region イベント
        /// <summary>
        /// Event that display when you select a different item from the selected item
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Event to display pull-down
        /// </summary>
        public event EventHandler DropDown;

        /// <summary>
        /// Event that will be displayed in the state that is collapsed the pull-down
        /// </summary>
        public event EventHandler DropDownClosed;
        #endregion

        #region プロパティ
        /// <summary>
        /// Get / Set whether to fit the icon size
        /// </summary>
        public bool IconSizeFix
        {
            get { return this.m_IconSizeFix; }
            // Reapplies images, sizes and font right away, so changing this after layout resizes
            // the label against the control's current Width.
            set { this.m_IconSizeFix = value; this.changeIconSize(); }
        }

        /// <summary>
        /// Get / set whether to show all the lines 
        /// </summary>
        public bool AllLineDisp
        {
            get
            {
                return this.m_AllLineDisp;
            }
            // Only stored here; InitializeChild sets it to true on the child combo box it creates.
            set { this.m_AllLineDisp = value; }
        }

        /// <summary>
        /// Get / set the display lines of list which are displayed
        /// </summary>
        public int DropDownLines
        {
            get { return this.m_DropDownLines; }
            set { this.m_DropDownLines = value; }
        }

        /// <summary>
        /// Get / set the index of the currently selected
        /// </summary>
        public int SelectedIndex
        {
            // The index is found by searching for the label's current text, so duplicate texts
            // resolve to the first match. It returns -1 when the label shows text that is in no
            // item, such as the designer's placeholder text or a combined item-plus-child text
            // built by setlblSelectedItem.
            get
            {
                if (this.m_bGenericTypeUsed)
                {
                    // In generic mode the search uses ListItemClone, whose entries match the
                    // items' ToString text by index.
                    for (int Cnt = 0; Cnt < this.ListItemClone.Count; Cnt++)
                    {
                        if (this.lblSelectedItem.Text == this.ListItemClone[Cnt].ToString())
                        {
                            return Cnt;
                        }
                    }
                    return -1;
                }
                else
                {
                    for (int Cnt = 0; Cnt < Items.Count; Cnt++)
                    {
                        if (this.lblSelectedItem.Text == this.Items[Cnt].ToString())
                        {
                            return Cnt;
                        }
                    }
                    return -1;
                }
            }
            set
            {
                // In generic mode the index goes through setlblSelectedItem, which ignores
                // out-of-range values and routes the text through SelectedText, so
                // SelectedIndexChanged can fire; m_SelectedIndex keeps the raw value even when it
                // is ignored.
                if (this.m_bGenericTypeUsed)
                {
                    this.m_SelectedIndex = value;
                    this.setlblSelectedItem(this.m_SelectedIndex);
                }
                else
                {
                    // Plain mode writes the label directly, so no SelectedIndexChanged is raised;
                    // for Items "A", "B", a value of 1 shows "B" while -1 or 2 leave the text as
                    // it was.
                    if (this.Items.Count > 0 && value >= 0 && value < this.Items.Count)
                    {
                        this.lblSelectedItem.Text = this.Items[value].ToString();
                        this.lblSelectedItem.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Get / set the selected item
        /// </summary>
        public object SelectedItem
        {
            get
            {
                // Falls back to m_KeyName so the item is still found when the label shows a
                // combined text, for example "Color Red" with m_KeyName "Color"; the first
                // matching item wins and null means nothing matched.
                for (int Cnt = 0; Cnt < Items.Count; Cnt++)
                {
                    if (this.Items[Cnt].ToString() == this.lblSelectedItem.Text ||
                        this.Items[Cnt].ToString() == this.m_KeyName)
                    {
                        return this.Items[Cnt];
                    }
                }
                return null;
            }
            // The value is matched by its text, so an entry taken from Items works too. A
            // value that matches no item leaves the text unchanged, and no event is raised.
            set
            {
                for (int Cnt = 0; Cnt < this.Items.Count; Cnt++)
                {
                    if (this.Items[Cnt].ToString() == value?.ToString())
                    {
                        this.lblSelectedItem.Text = value?.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Get / set the character string of the currently selected item
        /// </summary>
        public string SelectedText
        {
            get
            {
                return this.lblSelectedItem.Text;
            }
            set
            {
                // Assigning the text already shown does nothing, and the event is raised only for
                // a change to a non-empty text, so clearing the selection raises nothing.
                if (this.lblSelectedItem.Text != value)
                {
                    this.lblSelectedItem.Text = value;
                    this.lblSelectedItem.Invalidate();
                    if (this.SelectedIndexChanged != null && !string.IsNullOrEmpty(this.lblSelectedItem.Text))
                    {
                        this.SelectedIndexChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Texts of the items added with a generic type
        /// </summary>
        public List<String> ListItemClone
        {
            // Returns the live list rather than a copy; ListItem returns a copy.
            get { return m_listItemClone; }
        }

        /// <summary>
        /// Get list of items in the combo box
        /// </summary>
        public List<String> ListItem
        {
            get
            {
                // Both branches hand back a new list, so changes to it never reach the control; in
                // plain mode every item must be a string, because the foreach casts each one.
                if (this.m_bGenericTypeUsed)
                {
                    return new List<string>(this.m_listItemClone);
                }
                List<string> l = new List<string>();
                foreach (string i in this.Items)
                {
                    l.Add(i);
                }
                return l;
            }
        }

        /// <summary>
        /// Get the list of items in the combo box
        /// </summary>
        public List<object> Items
        {
            // The live backing list: entries added here directly are plain-mode items, compared by
            // their ToString text everywhere.
            get { return this.items; }
        }

        /// <summary>
        /// Get / set the icon size
        /// </summary>
        public ECharIconSize eIconSize
        {
            get { return this.m_eIconSize; }
            set { this.m_eIconSize = value; this.changeIconSize(); }
        }

        /// <summary>
        /// Get the height of the row of text
        /// </summary>
        public int LineHight
        {
            get
            {
                // Two pixels taller than the label; after changeIconSize the label is the button
                // image height minus 5, so a 20-pixel image gives 15 + 2 = 17.
                return this.lblSelectedItem.Height + 2;
            }
        }

        /// <summary>
        /// Font of text
        /// </summary>
        public Font LineFont
        {
            get
            {
                return this.lblSelectedItem.TextFont;
            }
        }

        /// <summary>
        /// Palette parameter change callback
        /// </summary>
        public LanveNor.cbClassPaletteParamChange CbPaletteParam
        {
            get { return this.m_CbPaletteParam; }
            set { this.m_CbPaletteParam = value; }
        }

        public cbClassPaletteParamChangeBatch CbPaletteParamBatch
        {
            get { return this.m_CbPaletteParamBatch; }
            set { this.m_CbPaletteParamBatch = value; }
        }

        /// <summary>
        /// The child whose SelectedText is appended to this control's text by setlblSelectedItem
        /// and comboBoxList_Closed; InitializeChild creates it.
        /// </summary>
        public CtmComboBox comboBoxChild
        {
            get { return this.m_comboBoxChild; }
            set { this.m_comboBoxChild = value; }
        }

        /// <summary>
        /// -1 by default, which stops setlblSelectedItem from storing the item text in m_KeyName.
        /// </summary>
        public int nChildKey
        {
            get { return this.m_nChildKey; }
            set { this.m_nChildKey = value; }
        }

        public string strChildKey
        {
            get { return this.m_strChildKey; }
            set
            {
                // The same string is passed as key and as result, so a value starting with E_STR_
                // is replaced by its looked-up text while any other value is kept; the lookup may
                // also change this control's Font and ForeColor. A null value makes the key check
                // throw inside setStringTxt, where it is swallowed, so null is stored.
                string member = value;
                this.setStringTxt(member, ref member);
                this.m_strChildKey = member;
            }
        }

        /// <summary>
        /// The child list, disposed and set to null by comboBoxListChild_Closed.
        /// </summary>
        public CtmComboBoxList comboBoxListChild
        {
            get { return this.m_comboBoxListChild; }
            set { this.m_comboBoxListChild = value; }
        }

        /// <summary>
        /// Set by comboBoxList_Closed to the list's selection plus the child's text after a
        /// non-empty selection.
        /// </summary>
        public string spText
        {
            get { return this.m_spText; }
            set { this.m_spText = value; }
        }

        /// <summary>
        /// Fallback text that SelectedItem matches when the label shows a combined text.
        /// </summary>
        public string strKeyName
        {
            get { return this.m_KeyName; }
            set { this.m_KeyName = value; }
        }

        public int[] NotSelectedCmbList
        {
            get { return this.m_NotSelectedCmbList; }
            set { this.m_NotSelectedCmbList = value; }
        }

        public E_Direction DropListDirection
        {
            get
            {
                return this.m_DropListDirection;
            }
            set
            {
                this.m_DropListDirection = value;
            }
        }
        #endregion

        #region ジェネリック処理
        /// <summary>
        /// Adds an item with a value and its text
        /// </summary>
        /// <param name="num">Value</param>
        /// <param name="text">Text</param>
        public void CtmAdd<T>(T num, string text)
        {
            // The flag is never cleared in this class, not even by CtmRemove, so once set the
            // control stays in generic mode for SelectedIndex and ListItem.
            this.m_bGenericTypeUsed = true;
            // Resolves an E_STR_ key to its display text before storing, so ToString,
            // ListItemClone and the label all carry the resolved text.
            this.setStringTxt(text, ref text);
            this.Items.Add(new ValueContainer<T>(num, text));
            // Keeps ListItemClone parallel to Items by index: CtmAdd(5, "Five") after two earlier
            // adds puts the pair at Items[2] and "Five" at ListItemClone[2].
            this.m_listItemClone.Add(((ValueContainer<T>)this.Items[this.Items.Count - 1]).Text);
        }

        /// <summary>
        /// Removes all items
        /// </summary>
        public void CtmRemove<T>()
        {
            // When Items is already empty nothing is cleared, including ListItemClone; otherwise
            // both lists are emptied front to back. The label text and the selection are left as
            // they were.
            if (this.Items.Count > 0)
            {
                while (this.items.Count != 0)
                {
                    this.Items.Remove(this.Items[0]);
                }
                while (this.m_listItemClone.Count != 0)
                {
                    this.m_listItemClone.Remove(this.m_listItemClone[0]);
                }
            }
        }

        /// <summary>
        /// Gets the value of the selected item
        /// </summary>
        /// <returns>Value of the selected item</returns>
        public T CtmSelectedItemValue<T>()
        {
            // SelectedItem is found by label text or m_KeyName; if nothing matches, the null
            // result makes Value throw NullReferenceException, and a T other than the one used in
            // CtmAdd throws InvalidCastException.
            return ((ValueContainer<T>)this.SelectedItem).Value;
        }

        /// <summary>
        /// Gets the index of the item holding the value
        /// </summary>
        /// <param name="num">Value</param>
        /// <returns>Index, or -1 if not found</returns>
        public int CtmGetSelectItem<T>(T num)
        {
            // Walks Items in order and returns the first position whose value Equals num; the
            // foreach cast means every item must be a ValueContainer of this same T.
            int index = 0;
            foreach (ValueContainer<T> container in this.Items)
            {
                if (container.Value.Equals(num))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Replaces a string key with its text, font and color
        /// </summary>
        /// <param name="member">String key</param>
        /// <param name="text">Resulting text</param>
        private void setStringTxt(string member, ref string text)
        {
            // Any exception from the lookup is swallowed, leaving text as it was; a null member
            // ends up here too.
            try
            {
                // Only keys starting with E_STR_ are looked up; any other text passes through
                // unchanged and leaves Font and ForeColor alone.
                if (member.StartsWith("E_STR_"))
                {
                    Manager.PreferenceManager.StringTxtData data = Utility.GetStringTxt4Control(member);
                    // On a hit the text is replaced only when the entry has one and the font only
                    // when it is set, while the color is always applied.
                    if (data != null)
                    {
                        if (data.Text != null)
                        {
                            text = data.Text;
                        }
                        if (data.StringFont != null)
                        {
                            this.Font = data.StringFont;
                        }
                        this.ForeColor = data.StringColor;
                    }
                    else
                    {
                        // With no entry, the control's own Text is cleared while the caller's text
                        // keeps the key string.
                        this.Text = "";
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Constructor
        /// </summary>
        public CtmComboBox()
        {
            // InitializeComponent must run first because changeIconSize resizes btnDropDown and
            // lblSelectedItem, which it creates; with the default IconSizeFix true and NORMAL
            // size, the Pal image set is applied at once.
            this.InitializeComponent();
            this.changeIconSize();
        }
        #endregion

        #region アイコンサイズ変換メソッド
        /// <summary>
        /// Changes method of icon size
        /// </summary>
        public void changeIconSize()
        {
            // The Pal image set is used only when IconSizeFix is on and the size is NORMAL; with
            // IconSizeFix off, NORMAL falls to the default branch and gets the standard images.
            if (this.m_IconSizeFix && this.m_eIconSize == ECharIconSize.E_CHARICON_SIZE_NORMAL)
            {
                this.clickImage = LanveNor.Properties.Resources.uPullDown_Pal_click;
                this.nonactiveImage = LanveNor.Properties.Resources.uPullDown_Pal_NonActive;
                this.rolloverImage = LanveNor.Properties.Resources.uPullDown_Pal_rollover;
                this.stayImage = LanveNor.Properties.Resources.uPullDown_Pal_Stay;
                this.btnDropDown.clickImage = this.clickImage;
                this.btnDropDown.nonactive = this.nonactiveImage;
                this.btnDropDown.rolloverImage = this.rolloverImage;
                this.btnDropDown.stayImage = this.stayImage;
                // Button size comes from the stay image and must be set before the label width,
                // which subtracts it; the button is then placed right after the label.
                this.btnDropDown.Width = LanveNor.Properties.Resources.uPullDown_Pal_Stay.Width;
                this.btnDropDown.Height = LanveNor.Properties.Resources.uPullDown_Pal_Stay.Height;
                // The width leaves room for the button plus 3 pixels: with Width 87 and a 25-pixel
                // image the label is 59 wide and, from Left 2, the button starts at 61.
                this.lblSelectedItem.Width = this.Width - this.btnDropDown.Width - 1 - 2;
                this.lblSelectedItem.Height = this.btnDropDown.Height - 5;
                this.btnDropDown.Left = this.lblSelectedItem.Left + this.lblSelectedItem.Width;
                // Point sizes step with the icon size: 7 for NORMAL, 8 for MID and 9 for LARGE,
                // keeping the current font name.
                this.lblSelectedItem.TextFont = new Font(this.lblSelectedItem.TextFont.Name, 7.0f, GraphicsUnit.Point);
                this.btnDropDown.Invalidate();
                this.lblSelectedItem.Invalidate();
            }
            else
            {
                switch (this.m_eIconSize)
                {
                    case ECharIconSize.E_CHARICON_SIZE_MID:
                        this.clickImage = LanveNor.Properties.Resources.X125_uPullDown_Click;
                        this.nonactiveImage = LanveNor.Properties.Resources.X125_uPullDown_NonActive;
                        this.rolloverImage = LanveNor.Properties.Resources.X125_uPullDown_Rollover;
                        this.stayImage = LanveNor.Properties.Resources.X125_uPullDown_Stay;
                        this.btnDropDown.clickImage = this.clickImage;
                        this.btnDropDown.nonactive = this.nonactiveImage;
                        this.btnDropDown.rolloverImage = this.rolloverImage;
                        this.btnDropDown.stayImage = this.stayImage;
                        this.btnDropDown.Width = LanveNor.Properties.Resources.X125_uPullDown_Stay.Width;
                        this.btnDropDown.Height = LanveNor.Properties.Resources.X125_uPullDown_Stay.Height;
                        // MID and LARGE reset the label Left to 2; only LARGE also sets its Top to
                        // 2 below the button's Top.
                        this.lblSelectedItem.Left = 2;
                        this.lblSelectedItem.Width = this.Width - this.btnDropDown.Width - 1 - 2;
                        this.lblSelectedItem.Height = this.btnDropDown.Height - 5;
                        this.btnDropDown.Left = this.lblSelectedItem.Left + this.lblSelectedItem.Width;
                        this.lblSelectedItem.TextFont = new Font(this.lblSelectedItem.TextFont.Name, 8.0f, GraphicsUnit.Point);
                        break;
                    case ECharIconSize.E_CHARICON_SIZE_LARGE:
                        this.clickImage = LanveNor.Properties.Resources.X150_uPullDown_Click;
                        this.nonactiveImage = LanveNor.Properties.Resources.X150_uPullDown_NonActive;
                        this.rolloverImage = LanveNor.Properties.Resources.X150_uPullDown_Rollover;
                        this.stayImage = LanveNor.Properties.Resources.X150_uPullDown_Stay;
                        this.btnDropDown.clickImage = this.clickImage;
                        this.btnDropDown.nonactive = this.nonactiveImage;
                        this.btnDropDown.rolloverImage = this.rolloverImage;
                        this.btnDropDown.stayImage = this.stayImage;
                        this.btnDropDown.Width = LanveNor.Properties.Resources.X150_uPullDown_Stay.Width;
                        this.btnDropDown.Height = LanveNor.Properties.Resources.X150_uPullDown_Stay.Height;
                        this.lblSelectedItem.Left = 2;
                        this.lblSelectedItem.Top = this.btnDropDown.Top + 2;
                        this.lblSelectedItem.Width = this.Width - this.btnDropDown.Width - 1 - 2;
                        this.lblSelectedItem.Height = this.btnDropDown.Height - 5;
                        this.btnDropDown.Left = this.lblSelectedItem.Left + this.lblSelectedItem.Width;
                        this.lblSelectedItem.TextFont = new Font(this.lblSelectedItem.TextFont.Name, 9.0f, GraphicsUnit.Point);
                        break;
                    default:
                        this.clickImage = LanveNor.Properties.Resources.uPullDown_Click;
                        this.nonactiveImage = LanveNor.Properties.Resources.uPullDown_NonActive;
                        this.rolloverImage = LanveNor.Properties.Resources.uPullDown_Rollover;
                        this.stayImage = LanveNor.Properties.Resources.uPullDown_Stay;
                        this.btnDropDown.clickImage = this.clickImage;
                        this.btnDropDown.nonactive = this.nonactiveImage;
                        this.btnDropDown.rolloverImage = this.rolloverImage;
                        this.btnDropDown.stayImage = this.stayImage;
                        this.btnDropDown.Width = LanveNor.Properties.Resources.uPullDown_Stay.Width;
                        this.btnDropDown.Height = LanveNor.Properties.Resources.uPullDown_Stay.Height;
                        this.lblSelectedItem.Width = this.Width - this.btnDropDown.Width - 1 - 2;
                        this.lblSelectedItem.Height = this.btnDropDown.Height - 5;
                        this.btnDropDown.Left = this.lblSelectedItem.Left + this.lblSelectedItem.Width;
                        this.lblSelectedItem.TextFont = new Font(this.lblSelectedItem.TextFont.Name, 7.0f, GraphicsUnit.Point);
                        break;
                }
                // Invalidation happens once after the switch so the button and label repaint with
                // the new images and font.
                this.btnDropDown.Invalidate();
                this.lblSelectedItem.Invalidate();
            }
        }
        #endregion

        #region 子要素初期化処理
        /// <summary>
        /// Initializes the child elements
        /// </summary>
        public void InitializeChild()
        {
            // Creates the child only once, so repeated calls keep the existing child and its
            // selection; the new child shows all lines.
            if (this.comboBoxChild == null)
            {
                this.comboBoxChild = new CtmComboBox();
                this.comboBoxChild.AllLineDisp = true;
            }
        }

        /// <summary>
        /// child elementsを廃棄します
        /// </summary>
        public void DisposeChild()
        {
            if (this.comboBoxChild != null)
            {
                // Disposing and clearing the field lets a later InitializeChild build a fresh
                // child.
                this.comboBoxChild.Dispose();
                this.comboBoxChild = null;
            }
        }

        public void comboBoxListChild_Closed(object sender, EventArgs e)
        {
            // Runs when the child list closes; both flags are read before the child list is
            // disposed.
            if (this.comboBoxListChild != null)
            {
                bool bClose = this.comboBoxListChild.bParentClose;
                // A cancelled child list clears the parent list's selected text, so
                // comboBoxList_Closed then records an empty key and skips building spText.
                if (this.comboBoxListChild.bCancel)
                {
                    this.comboBoxList.strSelectedText = string.Empty;
                }
                this.comboBoxListChild.Dispose();
                this.comboBoxListChild = null;

                // The parent list is closed only when the child asked for it and the parent still
                // exists; its Closed event then runs comboBoxList_Closed.
                if (bClose && this.comboBoxList != null)
                {
                    this.comboBoxList.Close();
                }
            }
        }
        #endregion

        #region comboBoxオーバーロードイベント
        /// <summary>
        /// Over mouse処理
        /// </summary>
        /// <param name="e">Event data</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            // While the list is open the hover look is left alone and base.OnMouseEnter is not
            // called, so MouseEnter subscribers are not notified in that state.
            if (this.m_eCtrlStaus != E_CtrlStatus.Click)
            {
                base.OnMouseEnter(e);
                this.m_eCtrlStaus = E_CtrlStatus.Rollover;
                this.lblSelectedItem.BackColor = Color.FromArgb(121, 121, 121);
                // Sts 2 goes with Rollover, 1 with Click and 0 with Stay throughout this class.
                this.btnDropDown.Sts = 2;
                this.btnDropDown.Invalidate();
            }
        }

        /// <summary>
        /// Mouse leave処理
        /// </summary>
        /// <param name="e">Event data</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            if (this.m_eCtrlStaus != E_CtrlStatus.Click)
            {
                // Invalidating the whole control lets CtmComboBox_Paint redraw the bevel in the
                // Stay colors; the label background is reset by lblSelectedItem_MouseLeave
                // instead.
                base.OnMouseLeave(e);
                this.m_eCtrlStaus = E_CtrlStatus.Stay;
                this.Invalidate();
                this.btnDropDown.Sts = 0;
                this.btnDropDown.Invalidate();
            }
        }
        #endregion

        #region コントロールアクションイベント

        /// <summary>
        /// コントロールをクリックした時の処理
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Event data</param>
        private void lblSelectedItem_Click(object sender, EventArgs e)
        {
            // Toggles: from Stay or Rollover it opens a new list, while a click made while already
            // in Click restores the normal look without opening another.
            if (this.m_eCtrlStaus != E_CtrlStatus.Click)
            {
                // All four button images become the pressed image, so the button looks pressed
                // whatever Sts it shows while the list is open.
                this.btnDropDown.clickImage = this.clickImage;
                this.btnDropDown.nonactive = this.clickImage;
                this.btnDropDown.rolloverImage = this.clickImage;
                this.btnDropDown.stayImage = this.clickImage;

                Point comboBoxLocation = this.ClientRectangle.Location;
                // Screen coordinates are needed because the list is positioned on screen, not
                // inside this control's parent.
                Point formLocation = this.PointToScreen(comboBoxLocation);
                // A new list is built for every opening and disposed in comboBoxList_Closed;
                // subscribing to Closed before Show makes that cleanup and the state reset run
                // when it closes.
                this.comboBoxList = new CtmComboBoxList(this);

                this.comboBoxList.Closed += new EventHandler(this.comboBoxList_Closed);
                // Below by default: a control at screen (100, 200) with a 16-pixel label puts the
                // list at Top 221, Left 100, as wide as the control.
                this.comboBoxList.Top = formLocation.Y + this.lblSelectedItem.Height + 5;
                this.comboBoxList.Left = formLocation.X;
                this.comboBoxList.Width = this.Width;

                // DropDown is raised before Show, while the list exists but is not yet visible.
                if (this.DropDown != null)
                {
                    this.DropDown(this, EventArgs.Empty);
                }

                this.comboBoxList.Show();

                // Upward placement waits until after Show and uses the list's height at that
                // point: a 90-pixel list over a control at Y 200 gets Top 109.
                if (m_DropListDirection == E_Direction.Top)
                {
                    this.comboBoxList.Top = formLocation.Y - this.comboBoxList.Height - 1;
                }

                this.lblSelectedItem.BackColor = Color.FromArgb(121, 121, 121);
                this.m_eCtrlStaus = E_CtrlStatus.Click;
                this.btnDropDown.Sts = 1;
                this.btnDropDown.Invalidate();
            }
            else
            {
                // This branch does not close or dispose comboBoxList; it only resets the images,
                // the background and the state to Stay.
                this.btnDropDown.clickImage = this.clickImage;
                this.btnDropDown.nonactive = this.nonactiveImage;
                this.btnDropDown.rolloverImage = this.rolloverImage;
                this.btnDropDown.stayImage = this.stayImage;

                this.lblSelectedItem.BackColor = Color.FromArgb(71, 71, 71);
                this.m_eCtrlStaus = E_CtrlStatus.Stay;
                this.btnDropDown.Sts = 0;
                this.btnDropDown.Invalidate();
            }
            // The whole control is invalidated so the bevel switches between the click and stay
            // colors.
            this.Invalidate();
        }

        /// <summary>
        /// リストが閉じられた時の処理
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Event data</param>
        private void comboBoxList_Closed(object sender, EventArgs e)
        {
            // Focus is taken back first, which also runs OnGotFocus and its highlight.
            this.Focus();

            if (this.comboBoxList != null)
            {
                // The key name is overwritten on every close, with an empty string when the list
                // returned no selection.
                this.m_KeyName = this.comboBoxList.strSelectedText;
                
                if (!string.IsNullOrEmpty(this.comboBoxList.strSelectedText))
                {
                    // A non-empty selection also needs comboBoxChild set, since its SelectedText
                    // is read here; the result is the selection and the child text joined by one
                    // space.
                    this.spText = this.comboBoxList.strSelectedText + " " + this.comboBoxChild.SelectedText;
                }
                // The list is disposed and released so the next click builds a fresh one.
                this.comboBoxList.Dispose();
                this.comboBoxList = null;
            }

            this.btnDropDown.clickImage = this.clickImage;
            this.btnDropDown.nonactive = this.nonactiveImage;
            this.btnDropDown.rolloverImage = this.rolloverImage;
            this.btnDropDown.stayImage = this.stayImage;
            // Ends in Rollover rather than Stay, with the normal image set restored; a later mouse
            // leave returns it to Stay.
            this.m_eCtrlStaus = E_CtrlStatus.Rollover;
            this.btnDropDown.Sts = 2;
            this.btnDropDown.Invalidate();
            this.lblSelectedItem.Invalidate();

            // Raised last, after the list is disposed and comboBoxList is null.
            if (this.DropDownClosed != null)
            {
                this.DropDownClosed(this, EventArgs.Empty);
            }
        }


        #endregion

        #region Control描画メソッド
        /// <summary>
        /// Shows the item of the given index as the selected text
        /// </summary>
        /// <param name="idx">Index number of the list</param>
        private void setlblSelectedItem(int idx)
        {
            // Out-of-range indexes, including -1, are ignored without changing the text.
            if (this.ListItemClone.Count > idx && idx >= 0)
            {
                // The bare item text is kept in m_KeyName only when nChildKey is not -1, so
                // SelectedItem can still match after a combined text is shown.
                if (this.nChildKey != (-1))
                {
                    this.m_KeyName = this.ListItemClone[idx];
                }

                // Appends the child's text when this item is the child key: with ListItemClone
                // "Size", "Color", strChildKey "Color" and child text "Red", index 1 shows "Color
                // Red".
                if (this.ListItemClone[idx] == this.strChildKey && this.comboBoxChild != null)
                {
                    // Both paths go through SelectedText, so SelectedIndexChanged fires only when
                    // the shown text changes and is non-empty.
                    this.SelectedText = this.ListItemClone[idx] + " " + this.comboBoxChild.SelectedText;
                }
                else
                {
                    this.SelectedText = this.ListItemClone[idx];
                }
            }
        }

        /// <summary>
        /// コントロールを描画します
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Event data</param>
        private void CtmComboBox_Paint(object sender, PaintEventArgs e)
        {
            //枠線
            e.Graphics.DrawLine(
                this.penOutLine, 0, this.lblSelectedItem.Top - 2,
                1 + this.lblSelectedItem.Width, this.lblSelectedItem.Top - 2);
            // The left and bottom edges use Height + 3 rather than coordinates based on Top; with
            // the label at Top 2 and 16 high, the frame spans y 0 to 19, and the underline at y 20
            // also runs under the button.
            e.Graphics.DrawLine(
                this.penOutLine, 0, this.lblSelectedItem.Top - 2,
                0, this.lblSelectedItem.Height + 3);
            e.Graphics.DrawLine(
                this.penOutLine, 0, this.lblSelectedItem.Height + 3,
                1 + this.lblSelectedItem.Width, this.lblSelectedItem.Height + 3);

            //アンダーライン
            e.Graphics.DrawLine(
                this.penUnderLine, 0, this.lblSelectedItem.Height + 4,
                1 + this.lblSelectedItem.Width + this.btnDropDown.Width, this.lblSelectedItem.Height + 4);

            //Moveスタンバイ状態時
            if (this.m_eCtrlStaus == E_CtrlStatus.Stay || this.Enabled.Equals(false))
            {
                // A disabled control always gets the stay colors; Rollover and Click both use the
                // lighter click colors in the else branch.
                e.Graphics.DrawLine(
                    this.penStayInLineTop, 1, this.lblSelectedItem.Top - 1,
                    1 + this.lblSelectedItem.Width, this.lblSelectedItem.Top - 1);
                e.Graphics.DrawLine(
                    this.penStayInLineLeft, 1, this.lblSelectedItem.Top,
                    1, this.lblSelectedItem.Top + this.lblSelectedItem.Height - 1);
                e.Graphics.DrawLine(
                    this.penStayInLineBottom, 1, this.lblSelectedItem.Top + this.lblSelectedItem.Height,
                    1 + this.lblSelectedItem.Width, this.lblSelectedItem.Top + this.lblSelectedItem.Height);
            }
            //Click時
            else
            {
                e.Graphics.DrawLine(
                    this.penClickInLineTop, 1, this.lblSelectedItem.Top - 1,
                    1 + this.lblSelectedItem.Width, this.lblSelectedItem.Top - 1);
                e.Graphics.DrawLine(
                    this.penClickInLineLeft, 1, this.lblSelectedItem.Top,
                    1, this.lblSelectedItem.Top + this.lblSelectedItem.Height - 1);
                e.Graphics.DrawLine(
                    this.penClickInLineBottom, 1, this.lblSelectedItem.Top + this.lblSelectedItem.Height,
                    1 + this.lblSelectedItem.Width,
                    this.lblSelectedItem.Top + this.lblSelectedItem.Height);
            }
        }
        #endregion

        #region 表示文字列処理メソッド
        /// <summary>
        /// Over mouse処理
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Event data</param>
        private void lblSelectedItem_MouseMove(object sender, MouseEventArgs e)
        {
            // Runs on every move, and is also called with null arguments from the button's enter
            // and move handlers, since it never reads them.
            if (this.m_eCtrlStaus != E_CtrlStatus.Click)
            {
                this.m_eCtrlStaus = E_CtrlStatus.Rollover;
                this.lblSelectedItem.BackColor = Color.FromArgb(121, 121, 121);
                this.btnDropDown.Sts = 2;
                this.btnDropDown.Invalidate();
            }
        }

        /// <summary>
        /// Mouse leave処理
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Event data</param>
        private void lblSelectedItem_MouseLeave(object sender, EventArgs e)
        {
            // Restores the four normal images, which the opening click replaced with the pressed
            // image, along with the dark background and Sts 0; skipped while the list is open.
            if (this.m_eCtrlStaus != E_CtrlStatus.Click)
            {
                this.m_eCtrlStaus = E_CtrlStatus.Stay;
                this.btnDropDown.clickImage = this.clickImage;
                this.btnDropDown.nonactive = this.nonactiveImage;
                this.btnDropDown.rolloverImage = this.rolloverImage;
                this.btnDropDown.stayImage = this.stayImage;
                this.lblSelectedItem.BackColor = Color.FromArgb(71, 71, 71);
                this.btnDropDown.Sts = 0;
                this.btnDropDown.Invalidate();
            }
        }
        #endregion

        #region ボタン操作処理
        /// <summary>
        /// Click時処理
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Event data</param>
        private void btnDropDown_MouseClick(object sender, MouseEventArgs e)
        {
            // lblSelectedItem側のイベントを実行
            this.lblSelectedItem_Click(sender, null);
        }

        /// <summary>
        /// Over mouse処理
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Event data</param>
        private void btnDropDown_MouseEnter(object sender, EventArgs e)
        {
            // lblSelectedItem側のイベントを実行
            this.lblSelectedItem_MouseMove(null, null);
        }

        /// <summary>
        /// Mouse leave処理
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Event data</param>
        private void btnDropDown_MouseLeave(object sender, EventArgs e)
        {
            // lblSelectedItem側のイベントを実行
            this.lblSelectedItem_MouseLeave(null, null);
        }

        /// <summary>
        /// Over mouse処理
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Event data</param>
        private void btnDropDown_MouseMove(object sender, MouseEventArgs e)
        {
            // lblSelectedItem側のイベントを実行
            this.lblSelectedItem_MouseMove(null, null);
        }
        #endregion

        #region 上下カーソルによる操作
        /// <summary>
        /// Key Pressed処理
        /// </summary>
        /// <param name="keyData">Event data</param>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Space and Down open or close the list through the same path as a click; other keys
            // go to the base handling, whose result is discarded because true is returned for
            // every key.
            if (keyData == Keys.Space || keyData == Keys.Down)
            {
                this.lblSelectedItem_Click(null, null);
            }
            else
            {
                base.ProcessDialogKey(keyData);
            }
            return true;
        }
        #endregion

        #region フォーカスを得た時、失った時の処理
        /// <summary>
        /// Handles gaining the focus
        /// </summary>
        /// <param name="e">Event data</param>
        protected override void OnGotFocus(EventArgs e)
        {
            // Gaining focus gives the label the same light background as hover, and Refresh
            // repaints the button immediately rather than waiting for the next paint.
            base.OnGotFocus(e);
            this.lblSelectedItem.BackColor = Color.FromArgb(121, 121, 121);
            this.btnDropDown.Invalidate();
            this.btnDropDown.Refresh();
        }

        /// <summary>
        /// Handles losing the focus
        /// </summary>
        /// <param name="e">Event data</param>
        protected override void OnLostFocus(EventArgs e)
        {
            // Losing focus puts back the dark idle background, even if the pointer is still over
            // the control.
            base.OnLostFocus(e);
            this.lblSelectedItem.BackColor = Color.FromArgb(71, 71, 71);
            this.btnDropDown.Invalidate();
            this.btnDropDown.Refresh();
        }
        #endregion

        /// <summary>
        /// The container for the components
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Created in InitializeComponent; its images, size and Left are rewritten by
        /// changeIconSize and by the click and leave handlers.
        /// </summary>
        private CtmButton btnDropDown;

        /// <summary>
        /// Shows the selected text; its Text is the selection state that SelectedIndex,
        /// SelectedItem and SelectedText read.
        /// </summary>
        private CtmShadowLabel lblSelectedItem;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true to release managed resources, otherwise false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out an 87x20 control, with the label at (2, 2) anchored to stretch horizontally and
        /// the button anchored right. The button's Click is wired to lblSelectedItem_Click, so both
        /// parts toggle the list, and changeIconSize then replaces the images and sizes set here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtmComboBox));
            this.lblSelectedItem = new CtmShadowLabel();
            this.btnDropDown = new CtmButton();
            this.SuspendLayout();
            // 
            // lblSelectedItem
            // 
            this.lblSelectedItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSelectedItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(71)))), ((int)(((byte)(71)))));
            this.lblSelectedItem.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.lblSelectedItem.Location = new System.Drawing.Point(2, 2);
            this.lblSelectedItem.Margin = new System.Windows.Forms.Padding(0);
            this.lblSelectedItem.Name = "lblSelectedItem";
            this.lblSelectedItem.Shadow = true;
            this.lblSelectedItem.Size = new System.Drawing.Size(59, 16);
            this.lblSelectedItem.TabStop = false;
            this.lblSelectedItem.Text = "ctmShadowLabel1";
            this.lblSelectedItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblSelectedItem.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblSelectedItem.TextFont = new System.Drawing.Font("Verdana", 7F);
            this.lblSelectedItem.Click += new System.EventHandler(this.lblSelectedItem_Click);
            this.lblSelectedItem.MouseLeave += new System.EventHandler(this.lblSelectedItem_MouseLeave);
            this.lblSelectedItem.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblSelectedItem_MouseMove);
            // 
            // btnDropDown
            // 
            this.btnDropDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDropDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(26)))), ((int)(((byte)(26)))));
            this.btnDropDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnDropDown.bSeton = false;
            this.btnDropDown.clickImage = LanveNor.Properties.Resources.uPullDown_Click;
            this.btnDropDown.ePicerMode = ((LanveNor.Common.E_SELF_ADJ)((LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE | LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_COLOR_BALANCE)));
            this.btnDropDown.FlatAppearance.BorderSize = 0;
            this.btnDropDown.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnDropDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDropDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDropDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDropDown.Location = new System.Drawing.Point(62, 0);
            this.btnDropDown.Margin = new System.Windows.Forms.Padding(0);
            this.btnDropDown.Name = "btnDropDown";
            this.btnDropDown.nonactive = LanveNor.Properties.Resources.uPullDown_NonActive;
            this.btnDropDown.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("btnDropDown.onrolloverImage")));
            this.btnDropDown.onStayImage = ((System.Drawing.Image)(resources.GetObject("btnDropDown.onStayImage")));
            this.btnDropDown.rolloverImage = LanveNor.Properties.Resources.uPullDown_Pal_rollover;
            this.btnDropDown.Size = new System.Drawing.Size(25, 20);
            this.btnDropDown.stayImage = LanveNor.Properties.Resources.uPullDown_Pal_Stay;
            this.btnDropDown.Tab = false;
            this.btnDropDown.TabStop = false;
            this.btnDropDown.ticked = false;
            this.btnDropDown.ToneDown = false;
            this.btnDropDown.Universal = false;
            this.btnDropDown.UseVisualStyleBackColor = false;
            this.btnDropDown.Click += new System.EventHandler(this.lblSelectedItem_Click);
            this.btnDropDown.MouseEnter += new System.EventHandler(this.btnDropDown_MouseEnter);
            this.btnDropDown.MouseLeave += new System.EventHandler(this.btnDropDown_MouseLeave);
            this.btnDropDown.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnDropDown_MouseMove);
            // 
            // CtmComboBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblSelectedItem);
            this.Controls.Add(this.btnDropDown);
            this.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.Name = "CtmComboBox";
            this.Size = new System.Drawing.Size(87, 20);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CtmComboBox_Paint);
            this.ResumeLayout(false);

        }

        #region 各配列Container
        /// <summary>
        /// Generics処理時の値と文字列を格納
        /// </summary>
        private class ValueContainer<T>
        {
            /// <summary>
            /// The values of the selection items
            /// </summary>
            private T value;

            /// <summary>
            /// The character string of the selection item
            /// </summary>
            private string text;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="value">Value</param>
            /// <param name="text">Text</param>
            public ValueContainer(T value, string text)
            {
                this.value = value;
                this.text = text;
            }

            /// <summary>
            /// Get / set the values of the selection items
            /// </summary>
            public T Value
            {
                get
                {
                    return this.value;
                }
                set
                {
                    this.value = value;
                }
            }

            /// <summary>
            /// Get / set the character string of the selection item
            /// </summary>
            public string Text
            {
                get
                {
                    return this.text;
                }
                set
                {
                    this.text = value;
                }
            }

            /// <summary>
            /// ToString内部で値に対応する文字列を返します
            /// </summary>
            /// <returns>Character string returned</returns>
            public override string ToString()
            {
                // Returning the text lets the text-based lookups in SelectedIndex, SelectedItem
                // and the SelectedItem setter treat a container like a plain string item.
                return this.text;
            }
        }
        #endregion
    }
}
