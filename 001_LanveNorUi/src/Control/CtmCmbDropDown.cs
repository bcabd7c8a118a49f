/*
 * A folder-path combo box: a borderless text box shows the current text and a custom image button
 * opens a pop-up list of folder paths. Clicking the button rebuilds Items from
 * MainWindowPreference.getArrayFolderPath(), wrapping each path in a ValueContainer with a 1-based
 * number. It then places a CtmCmbDropDownList under the control in screen coordinates and shows
 * it. While the list is open the control stays in the Click state, which freezes hover handling
 * until the list's Closed handler disposes it and restores the button images. Selection is not
 * stored as an index: SelectedIndex and SelectedItem find it by matching the text box contents
 * against item text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Ui.Common;
using LanveNor.Common;
using LanveNor;
using LanveNor.Ui.Forms;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// User control that pairs editSelectedItem with btnDropDown and draws its own bevel lines
    /// around the text area.
    /// </summary>
    public class CtmCmbDropDown : UserControl
    {
        #region private members

        /// <summary>
        /// Tooltip that SetText fills with the text it writes into the text box.
        /// </summary>
        private ToolTip m_ToolTip = new ToolTip();
        /// <summary>
        /// Back color given to the text box in every hover, focus and layout state, so its look
        /// does not change between states.
        /// </summary>
        private Color editColor = Color.FromArgb(225, 225, 225);
        private Color textColor = Color.FromArgb(0, 0, 0);
        private bool m_IconSizeFix = true;
        /// <summary>
        /// Stored and exposed through DropDownLines; nothing in this class reads it.
        /// </summary>
        private int m_DropDownLines = 1;
        private bool m_AllLineDisp;
        /// <summary>
        /// Written by the generic SelectedIndex setter only; the getter recomputes the index from
        /// the text instead of reading this.
        /// </summary>
        private int m_SelectedIndex;
        /// <summary>
        /// Display texts of the items added through CtmAdd, kept index-aligned with Items so
        /// SelectedIndex can match on text alone.
        /// </summary>
        private List<string> m_listItemClone = new List<string>();
        private bool m_bDropSelect;
        /// <summary>
        /// Set to true by the first CtmAdd call and not cleared anywhere, including CtmRemove, so
        /// SelectedIndex and ListItem keep using the clone list from then on.
        /// </summary>
        private bool m_bGenericTypeUsed;
        /// <summary>
        /// Holds either plain objects or ValueContainer instances; matching is done through
        /// ToString, which for a ValueContainer returns its text.
        /// </summary>
        private List<object> items = new List<object>();

        private cbClassPaletteParamChange m_CbPaletteParam;
        private cbClassPaletteParamChangeBatch m_CbPaletteParamBatch;

        /// <summary>
        /// Button images for each hover state; changeIconSize swaps them for the image set that
        /// fits the current icon size.
        /// </summary>
        private Image clickImage = global::LanveNor.Properties.Resources.Fsf_Pdbtn_click;
        private Image nonactiveImage = global::LanveNor.Properties.Resources.Fsf_Pdbtn_stay;
        private Image rolloverImage = global::LanveNor.Properties.Resources.Fsf_Pdbtn_rollover;
        private Image stayImage = global::LanveNor.Properties.Resources.Fsf_Pdbtn_stay;

        /// <summary>
        /// Pens for the bevel painted by CtmCmbDropDown_Paint: a top highlight, the inner fill
        /// lines and a dark bottom edge.
        /// </summary>
        private Pen penTopLine = new Pen(Color.FromArgb(77, 75, 75));
        private Pen penInLine = new Pen(Color.FromArgb(62, 60, 59));
        private Pen penUnderLine = new Pen(Color.FromArgb(26, 25, 18));

        /// <summary>
        /// Stay, Rollover or Click; Click means the pop-up list is open and makes the hover
        /// handlers do nothing.
        /// </summary>
        private E_CtrlStatus m_eCtrlStaus = E_CtrlStatus.Stay;
        private ECharIconSize m_eIconSize;
        /// <summary>
        /// The pop-up list while it is open; null before the first click and after
        /// comboBoxList_Closed disposes it.
        /// </summary>
        private CtmCmbDropDownList comboBoxList;

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.TextBox editSelectedItem;
        public CtmButtonRepair btnDropDown;

        #endregion

        #region constructor
        /// <summary>
        /// InitializeComponent must run first because changeIconSize sizes and positions the text
        /// box and button that it creates.
        /// </summary>
        public CtmCmbDropDown()
        {
            InitializeComponent();

            // Turning off AutoSize lets changeIconSize set the text box height directly instead of
            // leaving it fixed by the font.
            editSelectedItem.AutoSize = false;

            changeIconSize();
        }
        #endregion

        #region public event
        public event EventHandler SelectedIndexChanged;
        public event EventHandler DropDown;
        public event EventHandler DropDownClosed;
        #endregion



        #region public property
        /// <summary>
        /// Set to true whenever SelectedText actually changes the text; this class never resets it.
        /// </summary>
        public bool DropSelect
        {
            get { return m_bDropSelect; }
            set { m_bDropSelect = value; }
        }
        /// <summary>
        /// Changing this lays the control out again at once.
        /// </summary>
        public bool IconSizeFix
        {
            get { return m_IconSizeFix; }
            set { m_IconSizeFix = value; changeIconSize(); }
        }
        public bool AllLineDisp
        {
            get { return m_AllLineDisp; }
            set { m_AllLineDisp = value; }
        }
        public int DropDownLines
        {
            get { return m_DropDownLines; }
            set { m_DropDownLines = value; }
        }
        /// <summary>
        /// The getter returns the position of the first entry whose text equals the text box
        /// contents, or -1 when nothing matches. After any CtmAdd it searches ListItemClone,
        /// otherwise Items. For example, with items "C:\a" and "C:\b" and the box showing "C:\b",
        /// the result is 1.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                if (m_bGenericTypeUsed)
                {
                    for (int i = 0; i < ListItemClone.Count; i++)
                    {
                        if (editSelectedItem.Text == ListItemClone[i].ToString())
                        {
                            return i;
                        }
                    }
                    return -1;
                }
                for (int i = 0; i < Items.Count; i++)
                {
                    if (editSelectedItem.Text == Items[i].ToString())
                    {
                        return i;
                    }
                }
                return -1;
            }
            // In the generic case the index goes through SelectedText, so it also updates the
            // folder history; an index outside 0..Count-1 is ignored. In the plain case the text
            // is written directly and nothing happens when Items is empty.
            set
            {
                if (m_bGenericTypeUsed)
                {
                    m_SelectedIndex = value;
                    seteditSelectedItem(this.m_SelectedIndex);
                }
                else
                {
                    if (Items.Count > 0)
                    {
                        editSelectedItem.Text = Items[value].ToString();
                        editSelectedItem.Invalidate();
                    }
                }
            }
        }
        /// <summary>
        /// Returns the first entry whose ToString equals the shown text, or null. The setter
        /// changes the text only when some entry has the same ToString as the given value.
        /// </summary>
        public Object SelectedItem
        {
            get
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    if (Items[i].ToString() == editSelectedItem.Text)
                    {
                        return Items[i];
                    }
                }
                return null;
            }
            set
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    if (Items[i].ToString() == value?.ToString())
                    {
                        editSelectedItem.Text = value?.ToString();
                    }
                }
            }
        }
        public string SelectedText
        {
            get
            {
                return editSelectedItem.Text;
            }
            // Null, empty or unchanged text is ignored. An accepted value sets DropSelect and is
            // passed to MainWindowPreference.AddFolderDirArray, so every real text change through
            // this property is recorded in the folder history.
            set
            {
                if (editSelectedItem.Text != value)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        return;
                    }
                    m_bDropSelect = true;
                    editSelectedItem.Text = value;
                    editSelectedItem.Invalidate();
                    MainWindowPreference.AddFolderDirArray(value);
                }
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers can change it out of step with Items.
        /// </summary>
        public List<string> ListItemClone { get { return m_listItemClone; } }


        /// <summary>
        /// Always returns a new list. In the non-generic branch the foreach casts each item to
        /// string, so every item must then be a string.
        /// </summary>
        public List<string> ListItem
        {
            get
            {
                if (m_bGenericTypeUsed)
                {
                    return new List<string>(m_listItemClone);
                }
                else
                {
                    List<String> list = new List<string>();
                    foreach (string item in Items)
                    {
                        list.Add(item);
                    }
                    return list;


                }

            }
        }
        public List<Object> Items { get { return items; } }

        public ECharIconSize eIconSize
        {
            get
            {
                return m_eIconSize;
            }
            set
            {
                m_eIconSize = value;
                changeIconSize();
            }
        }
        /// <summary>
        /// Row height for the pop-up list: 20 for the normal size, 21 for MID and 23 for LARGE,
        /// each being the base height plus 2.
        /// </summary>
        public int LineHight
        {
            get
            {
                int Height = 18 + 2;

                switch (m_eIconSize)
                {
                    case ECharIconSize.E_CHARICON_SIZE_MID:
                        Height = 19 + 2;
                        break;
                    case ECharIconSize.E_CHARICON_SIZE_LARGE:
                        Height = 21 + 2;
                        break;
                }

                return Height;
            }
        }
        /// <summary>
        /// Shares the text box font, which changeIconSize sets to 8, 9 or 10.5 points.
        /// </summary>
        public Font LineFont { get { return editSelectedItem.Font; } }

        /// <summary>
        /// Callback holders that this class only stores and returns.
        /// </summary>
        public cbClassPaletteParamChange CbPaletteParam
        {
            set
            {
                m_CbPaletteParam = value;
            }
            get
            {
                return m_CbPaletteParam;
            }
        }
        public cbClassPaletteParamChangeBatch CbPaletteParamBatch
        {
            set
            {
                m_CbPaletteParamBatch = value;
            }
            get
            {
                return m_CbPaletteParamBatch;
            }
        }
        #endregion


        #region public method
        /// <summary>
        /// 最下項目を入力します。
        /// </summary>
        /// <param name="strItem">項目の文字列</param>
        public void SetText(string strItem)
        {
            // Writes the text directly, so unlike SelectedText it neither sets DropSelect nor
            // records folder history; the tooltip is set to the same text.
            editSelectedItem.Text = strItem;

            m_ToolTip.SetToolTip(editSelectedItem, editSelectedItem.Text);
        }
        #endregion

        /// <summary>
        /// Appends a value/text pair to Items and its text to ListItemClone at the same index, and
        /// switches the control into the generic, clone-list matching mode.
        /// </summary>
        public void CtmAdd<T>(T num, String text)
        {
            m_bGenericTypeUsed = true;
            Items.Add(new ValueContainer<T>(num, text));
            m_listItemClone.Add(((ValueContainer<T>)Items[Items.Count - 1]).Text);
        }

        /// <summary>
        /// Empties Items and ListItemClone by removing the first entry until none remain. When
        /// Items is already empty it returns early and leaves ListItemClone as it is.
        /// </summary>
        public void CtmRemove()
        {
            if (Items.Count == 0)
            {
                return;
            }
            while (items.Count != 0)
            {
                Items.Remove(Items[0]);
            }
            while (m_listItemClone.Count != 0)
            {
                m_listItemClone.Remove(m_listItemClone[0]);
            }
        }
        /// <summary>
        /// T must be the type used in CtmAdd or the cast fails; when no item matches the text,
        /// SelectedItem is null and reading Value throws.
        /// </summary>
        public T CtmSelectedItemValue<T>()
        {
            return ((ValueContainer<T>)(SelectedItem)).Value;

        }
        /// <summary>
        /// Returns the position of the first ValueContainer whose Value equals num, or -1. Every
        /// item must be a ValueContainer of the same T, because the foreach casts each one.
        /// </summary>
        public int CtmGetSelectItem<T>(T num)
        {
            int index = 0;
            foreach (ValueContainer<T> item in Items)
            {
                if (item.Value.Equals(num))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }


        #region private method
        /// <summary>
        /// Loads the image set for the current size and lays out the children from it. The control
        /// height becomes the stay image height, the button takes the image size and the text box
        /// fills the rest of the width. For example, at 238 pixels wide with a 26-pixel image the
        /// text box is 212 wide and the button starts at 2 + 212 = 214. The text box height and top
        /// inset grow with size: minus 5 and 2, minus 7 and 3, minus 9 and 4.
        /// </summary>
        public void changeIconSize()
        {
            // With IconSizeFix on, the normal size takes this branch; with it off, the same size
            // falls to the default case, which gives the same layout.
            if (m_IconSizeFix && this.m_eIconSize == ECharIconSize.E_CHARICON_SIZE_NORMAL)
            {
                clickImage = global::LanveNor.Properties.Resources.Fsf_Pdbtn_click;
                nonactiveImage = global::LanveNor.Properties.Resources.Fsf_Pdbtn_stay;
                rolloverImage = global::LanveNor.Properties.Resources.Fsf_Pdbtn_rollover;
                stayImage = global::LanveNor.Properties.Resources.Fsf_Pdbtn_stay;

                btnDropDown.ImageClick = clickImage;
                btnDropDown.ImageNonActive = nonactiveImage;
                btnDropDown.ImageRollover = rolloverImage;
                btnDropDown.ImageStay = stayImage;

                this.Height = nonactiveImage.Size.Height;
                btnDropDown.Size = new Size(nonactiveImage.Width, nonactiveImage.Height);
                btnDropDown.Invalidate();
                // The button was resized just above, so its width is already the image width here.
                editSelectedItem.Width = this.Width - btnDropDown.Width;
                editSelectedItem.Height = this.Height - 5;
                editSelectedItem.Top = 2;
                editSelectedItem.BackColor = this.editColor;

                btnDropDown.Left = editSelectedItem.Left + editSelectedItem.Width;
                btnDropDown.Top = 0;

                editSelectedItem.ForeColor = this.textColor;
                editSelectedItem.Font = new System.Drawing.Font(this.Font.Name, 8F,
                        System.Drawing.GraphicsUnit.Point);
                btnDropDown.Invalidate();
                editSelectedItem.Invalidate();
                return;
            }
            else
            {
                switch (m_eIconSize)
                {
                    // The MID and LARGE cases set Left to 2 explicitly and refresh the button at
                    // once so the larger image shows without waiting for the next paint.
                    case ECharIconSize.E_CHARICON_SIZE_MID:
                        {
                            clickImage = global::LanveNor.Properties.Resources.X125_Fsf_Pdbtn_click;
                            nonactiveImage = global::LanveNor.Properties.Resources.X125_Fsf_Pdbtn_stay;
                            rolloverImage = global::LanveNor.Properties.Resources.X125_Fsf_Pdbtn_rollover;
                            stayImage = global::LanveNor.Properties.Resources.X125_Fsf_Pdbtn_stay;

                            btnDropDown.ImageClick = clickImage;
                            btnDropDown.ImageNonActive = nonactiveImage;
                            btnDropDown.ImageRollover = rolloverImage;
                            btnDropDown.ImageStay = stayImage;

                            this.Height = nonactiveImage.Size.Height;
                            btnDropDown.Size = new Size(nonactiveImage.Width, nonactiveImage.Height);
                            btnDropDown.Invalidate();

                            editSelectedItem.Width = this.Width - nonactiveImage.Width;
                            editSelectedItem.Height = this.Height - 7;
                            editSelectedItem.Top = 3;
                            editSelectedItem.Left = 2;
                            editSelectedItem.BackColor = this.editColor;

                            btnDropDown.Left = editSelectedItem.Left + editSelectedItem.Width;
                            btnDropDown.Top = 0;

                            editSelectedItem.ForeColor = this.textColor;
                            editSelectedItem.Font = new System.Drawing.Font(this.Font.Name, 9F,
                                    System.Drawing.GraphicsUnit.Point);

                            btnDropDown.Invalidate();
                            btnDropDown.Refresh();
                            editSelectedItem.Invalidate();
                        }
                        break;
                    case ECharIconSize.E_CHARICON_SIZE_LARGE:
                        {
                            clickImage = global::LanveNor.Properties.Resources.X150_Fsf_Pdbtn_click;
                            nonactiveImage = global::LanveNor.Properties.Resources.X150_Fsf_Pdbtn_stay;
                            rolloverImage = global::LanveNor.Properties.Resources.X150_Fsf_Pdbtn_rollover;
                            stayImage = global::LanveNor.Properties.Resources.X150_Fsf_Pdbtn_stay;

                            btnDropDown.ImageClick = clickImage;
                            btnDropDown.ImageNonActive = nonactiveImage;
                            btnDropDown.ImageRollover = rolloverImage;
                            btnDropDown.ImageStay = stayImage;

                            this.Height = nonactiveImage.Size.Height;
                            btnDropDown.Size = new Size(nonactiveImage.Width, nonactiveImage.Height);
                            btnDropDown.Invalidate();
                            editSelectedItem.Width = this.Width - nonactiveImage.Width;
                            editSelectedItem.Height = this.Height - 9;
                            editSelectedItem.Top = 4;
                            editSelectedItem.Left = 2;
                            editSelectedItem.BackColor = this.editColor;

                            btnDropDown.Left = editSelectedItem.Left + editSelectedItem.Width;
                            btnDropDown.Top = 0;

                            editSelectedItem.ForeColor = this.textColor;
                            editSelectedItem.Font = new System.Drawing.Font(this.Font.Name, 10.5F,
                                    System.Drawing.GraphicsUnit.Point);

                            btnDropDown.Invalidate();
                            btnDropDown.Refresh();
                            editSelectedItem.Invalidate();
                        }
                        break;
                    default:
                        {
                            clickImage = global::LanveNor.Properties.Resources.Fsf_Pdbtn_click;
                            nonactiveImage = global::LanveNor.Properties.Resources.Fsf_Pdbtn_stay;
                            rolloverImage = global::LanveNor.Properties.Resources.Fsf_Pdbtn_rollover;
                            stayImage = global::LanveNor.Properties.Resources.Fsf_Pdbtn_stay;

                            btnDropDown.ImageClick = clickImage;
                            btnDropDown.ImageNonActive = nonactiveImage;
                            btnDropDown.ImageRollover = rolloverImage;
                            btnDropDown.ImageStay = stayImage;

                            this.Height = nonactiveImage.Size.Height;
                            btnDropDown.Size = new Size(nonactiveImage.Width, nonactiveImage.Height);
                            btnDropDown.Invalidate();
                            editSelectedItem.Width = this.Width - nonactiveImage.Width;
                            editSelectedItem.Height = this.Height - 5;
                            editSelectedItem.Top = 2;
                            editSelectedItem.BackColor = this.editColor;

                            btnDropDown.Left = editSelectedItem.Left + editSelectedItem.Width;
                            btnDropDown.Top = 0;

                            editSelectedItem.ForeColor = this.textColor;
                            editSelectedItem.Font = new System.Drawing.Font(this.Font.Name, 8F,
                                    System.Drawing.GraphicsUnit.Point);

                            btnDropDown.Invalidate();
                            editSelectedItem.Invalidate();
                        }
                        break;
                }
            }
            btnDropDown.Invalidate();
            editSelectedItem.Invalidate();
        }
        /// <summary>
        /// While the list is open (Click) hover changes are ignored, and in that case the base
        /// handler is not called either.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            if (m_eCtrlStaus != E_CtrlStatus.Click)
            {
                base.OnMouseEnter(e);
                m_eCtrlStaus = E_CtrlStatus.Rollover;
                editSelectedItem.BackColor = this.editColor;
                btnDropDown.Invalidate();
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            if (m_eCtrlStaus != E_CtrlStatus.Click)
            {
                base.OnMouseLeave(e);
                m_eCtrlStaus = E_CtrlStatus.Stay;
                this.Invalidate();
                btnDropDown.Invalidate();
            }
        }

        /// <summary>
        /// Runs when the pop-up closes. It disposes the list, puts back the normal images in place
        /// of the click image shown while open and marks the control as hovered. The Refresh calls
        /// redraw at once before DropDownClosed is raised.
        /// </summary>
        private void comboBoxList_Closed(object sender, EventArgs e)
        {
            this.Focus();
            if (comboBoxList != null)
            {
                comboBoxList.Dispose();
                comboBoxList = null;
            }
            btnDropDown.ImageClick = clickImage;
            btnDropDown.ImageNonActive = nonactiveImage;
            btnDropDown.ImageRollover = rolloverImage;
            btnDropDown.ImageStay = stayImage;
            m_eCtrlStaus = E_CtrlStatus.Rollover;
            btnDropDown.Invalidate();
            editSelectedItem.Invalidate();

            btnDropDown.Refresh();
            editSelectedItem.Refresh();

            if (DropDownClosed != null)
            {
                DropDownClosed(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Accepts only indexes inside ListItemClone; the text is set through SelectedText, so a
        /// valid index also updates folder history.
        /// </summary>
        private void seteditSelectedItem(int idx)
        {
            if (ListItemClone.Count > idx
                && idx >= 0)
            {
                SelectedText = ListItemClone[idx];
            }
        }
        #endregion

        #region control event handler


        /// <summary>
        /// Draws the bevel only up to the button's left edge, since the button paints its own
        /// image. The top line uses penTopLine at y 0 and the bottom line uses penUnderLine at
        /// Height-1. Columns 0 and 1 and the rows between use penInLine. The inner bottom band is
        /// 1, 3 or 4 rows thick for normal, MID and LARGE, matching the deeper text box insets set
        /// in changeIconSize.
        /// </summary>
        private void CtmCmbDropDown_Paint(object sender, PaintEventArgs e)
        {
            // 線をひく
            switch (m_eIconSize)
            {
                case ECharIconSize.E_CHARICON_SIZE_LARGE:
                    {
                        e.Graphics.DrawLine(penTopLine, 0, 0,
                            btnDropDown.Left, 0);

                        e.Graphics.DrawLine(penInLine, 0, 1,
                            btnDropDown.Left, 1);
                        e.Graphics.DrawLine(penInLine, 0, 2,
                            btnDropDown.Left, 2);

                        e.Graphics.DrawLine(penInLine, 0, 1, 0,
                            this.Height - 1);
                        e.Graphics.DrawLine(penInLine, 1, 1, 1,
                            this.Height - 1);

                        e.Graphics.DrawLine(penInLine, 0, this.Height - 5,
                            btnDropDown.Left, this.Height - 5);
                        e.Graphics.DrawLine(penInLine, 0, this.Height - 4,
                            btnDropDown.Left, this.Height - 4);
                        e.Graphics.DrawLine(penInLine, 0, this.Height - 3,
                            btnDropDown.Left, this.Height - 3);
                        e.Graphics.DrawLine(penInLine, 0, this.Height - 2,
                            btnDropDown.Left, this.Height - 2);

                        e.Graphics.DrawLine(penUnderLine, 0, this.Height - 1,
                            btnDropDown.Left, this.Height - 1);
                    }
                    break;
                case ECharIconSize.E_CHARICON_SIZE_MID:
                    {
                        e.Graphics.DrawLine(penTopLine, 0, 0,
                            btnDropDown.Left, 0);

                        e.Graphics.DrawLine(penInLine, 0, 1,
                            btnDropDown.Left, 1);

                        e.Graphics.DrawLine(penInLine, 0, 1, 0,
                            this.Height - 1);
                        e.Graphics.DrawLine(penInLine, 1, 1, 1,
                            this.Height - 1);

                        e.Graphics.DrawLine(penInLine, 0, this.Height - 4,
                            btnDropDown.Left, this.Height - 4);
                        e.Graphics.DrawLine(penInLine, 0, this.Height - 3,
                            btnDropDown.Left, this.Height - 3);
                        e.Graphics.DrawLine(penInLine, 0, this.Height - 2,
                            btnDropDown.Left, this.Height - 2);

                        e.Graphics.DrawLine(penUnderLine, 0, this.Height - 1,
                            btnDropDown.Left, this.Height - 1);
                    }
                    break;
                default:
                    {
                        e.Graphics.DrawLine(penTopLine, 0, 0,
                            btnDropDown.Left, 0);

                        e.Graphics.DrawLine(penInLine, 0, 1,
                            btnDropDown.Left, 1);

                        e.Graphics.DrawLine(penInLine, 0, 1, 0,
                            this.Height - 1);
                        e.Graphics.DrawLine(penInLine, 1, 1, 1,
                            this.Height - 1);

                        e.Graphics.DrawLine(penInLine, 0, this.Height - 2,
                            btnDropDown.Left, this.Height - 2);

                        e.Graphics.DrawLine(penUnderLine, 0, this.Height - 1,
                            btnDropDown.Left, this.Height - 1);
                    }
                    break;
            }
        }



        /// <summary>
        /// Also used for button hover through the button handlers, which pass null arguments;
        /// neither argument is read here.
        /// </summary>
        private void editSelectedItem_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_eCtrlStaus != E_CtrlStatus.Click)
            {
                m_eCtrlStaus = E_CtrlStatus.Rollover;
                editSelectedItem.BackColor = this.editColor;

                btnDropDown.Invalidate();
            }
        }
        /// <summary>
        /// Puts back the state images in case the click image was left on the button, then returns
        /// to Stay.
        /// </summary>
        private void editSelectedItem_MouseLeave(object sender, EventArgs e)
        {
            if (m_eCtrlStaus != E_CtrlStatus.Click)
            {
                m_eCtrlStaus = E_CtrlStatus.Stay;
                btnDropDown.ImageClick = clickImage;
                btnDropDown.ImageNonActive = nonactiveImage;
                btnDropDown.ImageRollover = rolloverImage;
                btnDropDown.ImageStay = stayImage;
                editSelectedItem.BackColor = this.editColor;

                btnDropDown.Invalidate();
            }
        }

        /// <summary>
        /// Does nothing while the list is already open, but the final Invalidate always runs. The
        /// list is rebuilt from the folder history on each click. An empty history, or an empty
        /// first path, ends the click without opening the list and without swapping the button
        /// images.
        /// </summary>
        private void btnDropDown_MouseClick(object sender, EventArgs e)
        {
            if (m_eCtrlStaus != E_CtrlStatus.Click)
            {
                CtmRemove();

                ArrayList FolderIDArray;
                // フォルダ移動履歴＋フォルダお気に入り数を取得します。
                FolderIDArray = MainWindowPreference.getArrayFolderPath();

                // 履歴がない場合は、ドロップリストを表示しないで終了します。
                if (FolderIDArray.Count == 0)
                {
                    return;
                }


                for (int i = 0; i < FolderIDArray.Count; i++)
                {
                    var idValue = (string)FolderIDArray[i];
                    // フォルダIDがNULLの場合は、続けて処理しないように終了します。
                    if (string.IsNullOrEmpty(idValue)) return;
                    // フォルダID
                    this.CtmAdd(i + 1, idValue);
                }

                AllLineDisp = true;

                // Shows the pressed image in every state while the list is open;
                // comboBoxList_Closed restores the normal images.
                btnDropDown.ImageClick = clickImage;
                btnDropDown.ImageNonActive = clickImage;
                btnDropDown.ImageRollover = clickImage;
                btnDropDown.ImageStay = clickImage;

                Rectangle clientRect = this.ClientRectangle;
                Point clientPos = clientRect.Location;
                Point screenPos = this.PointToScreen(clientPos);


                // Create the drop-down list and add items to it.
                comboBoxList = new CtmCmbDropDownList(this);
                comboBoxList.Closed += new EventHandler(comboBoxList_Closed);
                // The list sits 2 pixels right of the control's screen position and is exactly as
                // wide as the control. Its top is the text box height plus 4, 6 or 8 pixels,
                // growing with the icon size along with its margin.
                comboBoxList.Left = screenPos.X + 2;
                comboBoxList.Width = this.Width;

                switch (m_eIconSize)
                {
                    case ECharIconSize.E_CHARICON_SIZE_LARGE:
                        comboBoxList.Top = screenPos.Y + editSelectedItem.Height + 8;
                        comboBoxList.SetMargin(6);
                        comboBoxList.SetTextMargin(1);
                        break;
                    case ECharIconSize.E_CHARICON_SIZE_MID:
                        comboBoxList.Top = screenPos.Y + editSelectedItem.Height + 6;
                        comboBoxList.SetMargin(5);
                        comboBoxList.SetTextMargin(1);
                        break;
                    default:
                        comboBoxList.Top = screenPos.Y + editSelectedItem.Height + 4;
                        comboBoxList.SetMargin(4);
                        comboBoxList.SetTextMargin(1);
                        break;
                }

                // DropDown is raised before Show, so handlers run before the list is visible.
                if (DropDown != null) { DropDown(this, EventArgs.Empty); }

                comboBoxList.Show();


                editSelectedItem.BackColor = this.editColor;
                // Setting Click last blocks further hover and click handling until
                // comboBoxList_Closed resets the state.
                m_eCtrlStaus = E_CtrlStatus.Click;
                btnDropDown.Invalidate();
            }
            this.Invalidate();
        }
        private void btnDropDown_MouseEnter(object sender, EventArgs e)
        {
            editSelectedItem_MouseMove(null, null);
        }

        private void btnDropDown_MouseLeave(object sender, EventArgs e)
        {
            editSelectedItem_MouseLeave(null, null);
        }

        private void btnDropDown_MouseMove(object sender, MouseEventArgs e)
        {
            editSelectedItem_MouseMove(null, null);
        }

        /// <summary>
        /// Focus changes keep the same back color but redraw the button at once.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            editSelectedItem.BackColor = this.editColor;
            btnDropDown.Invalidate();
            btnDropDown.Refresh();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            editSelectedItem.BackColor = this.editColor;
            btnDropDown.Invalidate();
            btnDropDown.Refresh();
        }

        /// <summary>
        /// Enter records the typed path in the folder history only when it names an existing
        /// directory; other text is left in the box unrecorded.
        /// </summary>
        private void editSelectedItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                string strFolderIDOld = editSelectedItem.Text;


                if (!string.IsNullOrEmpty(strFolderIDOld))
                {
                    if (System.IO.Directory.Exists(strFolderIDOld)) MainWindowPreference.AddFolderDirArray(strFolderIDOld);
                }
            }
        }

        /// <summary>
        /// Marks the carriage return as handled so the single-line text box does not process it as
        /// input.
        /// </summary>
        private void editSelectedItem_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
            }
        }
        #endregion


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the text box and button, sets their layout and images, and connects the mouse,
        /// key, click and paint handlers used above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtmCmbDropDown));
            this.editSelectedItem = new System.Windows.Forms.TextBox();
            this.btnDropDown = new CtmButtonRepair();
            this.SuspendLayout();
            // 
            // editSelectedItem
            // 
            this.editSelectedItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.editSelectedItem.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.editSelectedItem.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editSelectedItem.Location = new System.Drawing.Point(2, 2);
            this.editSelectedItem.Margin = new System.Windows.Forms.Padding(0);
            this.editSelectedItem.Name = "editSelectedItem";
            this.editSelectedItem.Size = new System.Drawing.Size(212, 14);
            this.editSelectedItem.TabIndex = 0;
            this.editSelectedItem.TabStop = false;
            this.editSelectedItem.KeyDown += new System.Windows.Forms.KeyEventHandler(this.editSelectedItem_KeyDown);
            this.editSelectedItem.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.editSelectedItem_KeyPress);
            this.editSelectedItem.MouseLeave += new System.EventHandler(this.editSelectedItem_MouseLeave);
            this.editSelectedItem.MouseMove += new System.Windows.Forms.MouseEventHandler(this.editSelectedItem_MouseMove);
            // 
            // btnDropDown
            // 
            this.btnDropDown.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnDropDown.AutoSize = true;
            this.btnDropDown.BackgroundImage = global::LanveNor.Properties.Resources.Fsf_Pdbtn_stay;
            this.btnDropDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnDropDown.bFocusedMouseOperation = false;
            this.btnDropDown.bSwitch = true;
            this.btnDropDown.bSwitchStatus = false;
            this.btnDropDown.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnDropDown.ImageClick = ((System.Drawing.Image)(resources.GetObject("btnDropDown.ImageClick")));
            this.btnDropDown.ImageNonActive = ((System.Drawing.Image)(resources.GetObject("btnDropDown.ImageNonActive")));
            this.btnDropDown.ImageRollover = ((System.Drawing.Image)(resources.GetObject("btnDropDown.ImageRollover")));
            this.btnDropDown.ImageRolloverOn = null;
            this.btnDropDown.ImageStay = ((System.Drawing.Image)(resources.GetObject("btnDropDown.ImageStay")));
            this.btnDropDown.ImageStayOn = null;
            this.btnDropDown.IsIsSpecialUiEnable = false;
            this.btnDropDown.IsIsSpecialUiEnableEx = false;
            this.btnDropDown.Location = new System.Drawing.Point(214, 0);
            this.btnDropDown.Margin = new System.Windows.Forms.Padding(0);
            this.btnDropDown.Name = "btnDropDown";
            this.btnDropDown.Size = new System.Drawing.Size(26, 20);
            this.btnDropDown.TabIndex = 1;
            this.btnDropDown.TabStop = false;
            this.btnDropDown.ToolTipText = null;
            this.btnDropDown.Click += new System.EventHandler(this.btnDropDown_MouseClick);
            this.btnDropDown.MouseEnter += new System.EventHandler(this.btnDropDown_MouseEnter);
            this.btnDropDown.MouseLeave += new System.EventHandler(this.btnDropDown_MouseLeave);
            this.btnDropDown.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnDropDown_MouseMove);
            // 
            // CtmCmbDropDown
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(60)))), ((int)(((byte)(59)))));
            this.Controls.Add(this.btnDropDown);
            this.Controls.Add(this.editSelectedItem);
            this.Name = "CtmCmbDropDown";
            this.Size = new System.Drawing.Size(238, 19);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CtmCmbDropDown_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Pairs a value with its display text. ToString returns the text, which lets the
        /// text-matching in SelectedItem and SelectedIndex work on these items.
        /// </summary>
        private class ValueContainer<T>
        {
            public ValueContainer(T value, String text)
            {
                this.value = value;
                this.text = text;
            }
            public T Value { get { return value; } set { this.value = value; } }
            public String Text { get { return text; } set { text = value; } }
            public override string ToString()
            {
                return text;
            }
            T value;
            String text;

        }

        /// <summary>
        /// Hover and open state of the control; Click means the pop-up list is showing.
        /// </summary>
        private enum E_CtrlStatus : byte
        {
            Stay,
            Click,
            Rollover
        }
    }
}
