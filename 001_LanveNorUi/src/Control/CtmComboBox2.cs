/*
 * Shows the current choice as one read-only grid row with three text columns next to an image
 * drop-down button, and opens a CtmComboBoxList2 popup below it to choose from. Items either hold
 * plain objects, matched by ToString against the grid's Text, or, after CtmAdd, ValueContainer
 * entries that line up index for index with string arrays whose first three strings fill the name,
 * ver and vram cells. A Stay, Rollover and Click state drives the grid background and the button's
 * Sts and images through mouse, focus and popup events. changeIconSize picks images, sizes and
 * font for the icon size, and needs the grid and button that InitializeComponent creates.
 */
using LanveNor;
using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;
using LanveNor.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanveNor.Ui.Control
{
	public class CtmComboBox2 : UserControl
	{
		/// <summary>
		/// Click means the popup list is open, Rollover means the pointer is over the control, and
		/// Stay is the idle look; btnDropDown.Sts follows it as 0, 1 and 2 for Stay, Click and
		/// Rollover.
		/// </summary>
		private enum E_CtrlStatus : byte
		{
			Stay,
			Click,
			Rollover
		}

		/// <summary>
		/// Pairs a caller's value with its display text; ToString returns the text, which is what
		/// SelectedIndex and SelectedItem compare with the grid's Text.
		/// </summary>
		private class ValueContainer<T>
		{
			private T value;

			private string text;

			public T Value
			{
				get
				{
					return value;
				}
				set
				{
					this.value = value;
				}
			}

			public string Text
			{
				get
				{
					return text;
				}
				set
				{
					text = value;
				}
			}

			public ValueContainer(T value, string text)
			{
				this.value = value;
				this.text = text;
			}

			public override string ToString()
			{
				return text;
			}
		}

		private bool m_AllLineDisp = false;

		private bool m_IconSizeFix = true;

		private int m_DropDownLines = 1;

		private int m_SelectedIndex;

		/// <summary>
		/// Set for good by the first CtmAdd; it switches SelectedIndex to the stored index and lets
		/// ListItem return data.
		/// </summary>
		private bool m_bGenericTypeUsed = false;

		private cbClassPaletteParamChange m_CbPaletteParam;

		private cbClassPaletteParamChangeBatch m_CbPaletteParamBatch;

		/// <summary>
		/// Runs parallel to items: entry i holds the column strings for Items[i] when CtmAdd filled
		/// both lists.
		/// </summary>
		private List<string[]> m_listItemClone = new List<string[]>();

		private List<object> items = new List<object>();

		private Image clickImage = Resources.Fsf_Pdbtn_click;

		private Image nonactiveImage = Resources.Fsf_Pdbtn_NonActive_W;

		private Image rolloverImage = Resources.Fsf_Pdbtn_rollover;

		private Image stayImage = Resources.Fsf_Pdbtn_stay;

		private E_CtrlStatus m_eCtrlStaus = E_CtrlStatus.Stay;

		private Pen penOutLine = new Pen(Color.FromArgb(26, 26, 26));

		private Pen penUnderLine = new Pen(Color.FromArgb(60, 60, 60));

		private Pen penStayInLineTop = new Pen(Color.FromArgb(82, 82, 82));

		private Pen penStayInLineLeft = new Pen(Color.FromArgb(76, 76, 75));

		private Pen penStayInLineBottom = new Pen(Color.FromArgb(65, 65, 65));

		private Pen penClickInLineTop = new Pen(Color.FromArgb(129, 129, 129));

		private Pen penClickInLineLeft = new Pen(Color.FromArgb(125, 125, 125));

		private Pen penClickInLineBottom = new Pen(Color.FromArgb(112, 112, 112));

		private ECharIconSize m_eIconSize;

		private IContainer components;

		public DataGridView grdList;

		public DataGridViewTextBoxColumn name;

		public DataGridViewTextBoxColumn ver;

		public DataGridViewTextBoxColumn vram;

		private CtmButton btnDropDown;

		private CtmComboBoxList2 comboBoxList;

		/// <summary>
		/// Setting it re-runs changeIconSize at once, so images and sizes change without waiting
		/// for another call.
		/// </summary>
		public bool IconSizeFix
		{
			get
			{
				return m_IconSizeFix;
			}
			set
			{
				m_IconSizeFix = value;
				changeIconSize();
			}
		}

		public bool AllLineDisp
		{
			get
			{
				return m_AllLineDisp;
			}
			set
			{
				m_AllLineDisp = value;
			}
		}

		public int DropDownLines
		{
			get
			{
				return m_DropDownLines;
			}
			set
			{
				m_DropDownLines = value;
			}
		}

		/// <summary>
		/// In generic mode the stored index is returned as is; otherwise the first item whose text
		/// equals the grid's Text wins, and -1 means no match.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				if (m_bGenericTypeUsed)
				{
					return m_SelectedIndex;
				}
				for (int i = 0; i < Items.Count; i++)
				{
					if (grdList.Text == Items[i].ToString())
					{
						return i;
					}
				}
				return -1;
			}
			set
			{
				// The index is stored even when out of range; cells and Text change only for
				// 0..Count-1. Neither branch raises SelectedIndexChanged.
				if (m_bGenericTypeUsed)
				{
					m_SelectedIndex = value;
					setlblSelectedItem(m_SelectedIndex);
					if (0 <= value && value < Items.Count)
					{
						grdList.Text = Items[value].ToString();
					}
				}
				else if (0 < Items.Count)
				{
					grdList.Text = Items[value].ToString();
					grdList.Invalidate();
				}
			}
		}

		public object SelectedItem
		{
			get
			{
				for (int i = 0; i < Items.Count; i++)
				{
					if (Items[i].ToString() == grdList.Text)
					{
						return Items[i];
					}
				}
				return null;
			}
			// Only a value whose text matches some item is written to the grid; an unmatched value
			// leaves the current text unchanged.
			set
			{
				for (int i = 0; i < Items.Count; i++)
				{
					if (Items[i].ToString() == value?.ToString())
					{
						grdList.Text = value?.ToString();
					}
				}
			}
		}

		public string SelectedText
		{
			get
			{
				return grdList.Text;
			}
			set
			{
				// The event fires only for a real change to a non-empty text, so assigning the
				// same text, or clearing it, raises nothing.
				if (grdList.Text != value)
				{
					grdList.Text = value;
					grdList.Invalidate();
					if (this.SelectedIndexChanged != null && !string.IsNullOrEmpty(grdList.Text))
					{
						this.SelectedIndexChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		public List<string[]> ListItemClone => m_listItemClone;

		/// <summary>
		/// Returns a new list so callers can't change the clone list, but the string arrays inside
		/// are the same objects.
		/// </summary>
		public List<string[]> ListItem
		{
			get
			{
				if (m_bGenericTypeUsed)
				{
					return new List<string[]>(m_listItemClone);
				}
				return new List<string[]>();
			}
		}

		public List<object> Items => items;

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
		/// Height of one row for the popup to use: grid height plus 2, so a 16-pixel grid gives 18.
		/// </summary>
		public int LineHight => grdList.Height + 2;

		public Font LineFont => grdList.Font;

		public cbClassPaletteParamChange CbPaletteParam
		{
			get
			{
				return m_CbPaletteParam;
			}
			set
			{
				m_CbPaletteParam = value;
			}
		}

		public cbClassPaletteParamChangeBatch CbPaletteParamBatch
		{
			get
			{
				return m_CbPaletteParamBatch;
			}
			set
			{
				m_CbPaletteParamBatch = value;
			}
		}

		public event EventHandler SelectedIndexChanged;

		public event EventHandler DropDown;

		public event EventHandler DropDownClosed;

		/// <summary>
		/// The single empty row added here is Rows[0], which setlblSelectedItem writes to;
		/// changeIconSize has to run after InitializeComponent because it sizes btnDropDown and
		/// grdList.
		/// </summary>
		public CtmComboBox2()
		{
			InitializeComponent();
			grdList.Rows.Add("", "", "");
			changeIconSize();
		}

		/// <summary>
		/// text[0] is the display string; setlblSelectedItem later reads indexes 0 to 2, so each
		/// array needs at least three strings.
		/// </summary>
		public void CtmAdd<T>(T num, string[] text)
		{
			m_bGenericTypeUsed = true;
			Items.Add(new ValueContainer<T>(num, text[0]));
			m_listItemClone.Add(text);
		}

		/// <summary>
		/// Empties both lists together, so their indexes stay in line; the generic flag and stored
		/// index are left as they are.
		/// </summary>
		public void CtmRemove<T>()
		{
			if (0 < Items.Count)
			{
				while (items.Count != 0)
				{
					Items.Remove(Items[0]);
				}
				while (m_listItemClone.Count != 0)
				{
					m_listItemClone.Remove(m_listItemClone[0]);
				}
			}
		}

		/// <summary>
		/// T must match the type used in CtmAdd or the cast fails; the item is found by display
		/// text, not by stored index.
		/// </summary>
		public T CtmSelectedItemValue<T>()
		{
			return ((ValueContainer<T>)SelectedItem).Value;
		}

		/// <summary>
		/// Returns the position of the first entry whose Value equals num, so with duplicate values
		/// the earlier one wins; -1 if none match.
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

		/// <summary>
		/// Every branch sets the grid width to the control width minus the button width minus 3.
		/// With the designer's width of 87 and a 25-pixel button that gives 59, and in the first
		/// and default branches the button then sits at grid Left + 59 - 2, overlapping the grid by
		/// two pixels.
		/// </summary>
		public void changeIconSize()
		{
			// The fixed small layout is used only when IconSizeFix is on and the size is still the
			// enum default; it also sets a 7-point font and returns early.
			if (m_IconSizeFix && m_eIconSize == default(ECharIconSize))
			{
				clickImage = Resources.Fsf_Pdbtn_click;
				nonactiveImage = Resources.Fsf_Pdbtn_NonActive_W;
				rolloverImage = Resources.Fsf_Pdbtn_rollover;
				stayImage = Resources.Fsf_Pdbtn_stay;
				btnDropDown.clickImage = clickImage;
				btnDropDown.nonactive = nonactiveImage;
				btnDropDown.rolloverImage = rolloverImage;
				btnDropDown.stayImage = stayImage;
				btnDropDown.Width = Resources.Fsf_Pdbtn_stay.Width;
				btnDropDown.Height = Resources.Fsf_Pdbtn_stay.Height;
				grdList.Width = base.Width - btnDropDown.Width - 1 - 2;
				grdList.Height = btnDropDown.Height - 1;
				btnDropDown.Left = grdList.Left + grdList.Width - 2;
				grdList.Font = new Font(grdList.Font.Name, 7f, GraphicsUnit.Point);
				btnDropDown.Invalidate();
				grdList.Invalidate();
				return;
			}
			switch (m_eIconSize)
			{
			case ECharIconSize.E_CHARICON_SIZE_MID:
				clickImage = Resources.X125_uPullDown_Click;
				nonactiveImage = Resources.X125_uPullDown_NonActive;
				rolloverImage = Resources.X125_uPullDown_Rollover;
				stayImage = Resources.X125_uPullDown_Stay;
				btnDropDown.clickImage = clickImage;
				btnDropDown.nonactive = nonactiveImage;
				btnDropDown.rolloverImage = rolloverImage;
				btnDropDown.stayImage = stayImage;
				btnDropDown.Width = Resources.X125_uPullDown_Stay.Width;
				btnDropDown.Height = Resources.X125_uPullDown_Stay.Height;
				grdList.Left = 2;
				grdList.Width = base.Width - btnDropDown.Width - 1 - 2;
				grdList.Height = btnDropDown.Height - 5;
				btnDropDown.Left = grdList.Left + grdList.Width;
				grdList.Font = new Font(grdList.Font.Name, 8f, GraphicsUnit.Point);
				break;
			case ECharIconSize.E_CHARICON_SIZE_LARGE:
				clickImage = Resources.X150_uPullDown_Click;
				nonactiveImage = Resources.X150_uPullDown_NonActive;
				rolloverImage = Resources.X150_uPullDown_Rollover;
				stayImage = Resources.X150_uPullDown_Stay;
				btnDropDown.clickImage = clickImage;
				btnDropDown.nonactive = nonactiveImage;
				btnDropDown.rolloverImage = rolloverImage;
				btnDropDown.stayImage = stayImage;
				btnDropDown.Width = Resources.X150_uPullDown_Stay.Width;
				btnDropDown.Height = Resources.X150_uPullDown_Stay.Height;
				grdList.Left = 2;
				grdList.Top = btnDropDown.Top + 2;
				grdList.Width = base.Width - btnDropDown.Width - 1 - 2;
				grdList.Height = btnDropDown.Height - 5;
				btnDropDown.Left = grdList.Left + grdList.Width;
				break;
			default:
				clickImage = Resources.uPullDown_Click;
				nonactiveImage = Resources.uPullDown_NonActive;
				rolloverImage = Resources.uPullDown_Rollover;
				stayImage = Resources.uPullDown_Stay;
				btnDropDown.clickImage = clickImage;
				btnDropDown.nonactive = nonactiveImage;
				btnDropDown.rolloverImage = rolloverImage;
				btnDropDown.stayImage = stayImage;
				btnDropDown.Width = Resources.uPullDown_Stay.Width;
				btnDropDown.Height = Resources.uPullDown_Stay.Height;
				grdList.Width = base.Width - btnDropDown.Width - 1 - 2;
				grdList.Height = btnDropDown.Height - 5;
				btnDropDown.Left = grdList.Left + grdList.Width - 2;
				break;
			}
			btnDropDown.Invalidate();
			grdList.Invalidate();
		}

		/// <summary>
		/// base.OnMouseEnter runs only outside the Click state, so MouseEnter listeners hear
		/// nothing while the popup is open.
		/// </summary>
		protected override void OnMouseEnter(EventArgs e)
		{
			if (m_eCtrlStaus != E_CtrlStatus.Click)
			{
				base.OnMouseEnter(e);
				m_eCtrlStaus = E_CtrlStatus.Rollover;
				grdList.BackColor = Color.FromArgb(121, 121, 121);
				btnDropDown.Sts = 2;
				btnDropDown.Invalidate();
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			if (m_eCtrlStaus != E_CtrlStatus.Click)
			{
				base.OnMouseLeave(e);
				m_eCtrlStaus = E_CtrlStatus.Stay;
				Invalidate();
				btnDropDown.Sts = 0;
				btnDropDown.Invalidate();
			}
		}

		/// <summary>
		/// Does nothing with one item or none. On open, all four button images become the click
		/// image so the button looks pressed, the popup is placed in screen coordinates just below
		/// the grid at the control's width, and DropDown fires before Show. A second call while
		/// open only restores images and state.
		/// </summary>
		private void lblSelectedItem_Click(object sender, EventArgs e)
		{
			if (m_eCtrlStaus != E_CtrlStatus.Click)
			{
				if (Items.Count <= 1)
				{
					return;
				}
				btnDropDown.clickImage = clickImage;
				btnDropDown.nonactive = clickImage;
				btnDropDown.rolloverImage = clickImage;
				btnDropDown.stayImage = clickImage;
				Point clientLocation = ClientRectangle.Location;
				Point screenLocation = PointToScreen(clientLocation);
				comboBoxList = new CtmComboBoxList2(this);
				comboBoxList.Closed += comboBoxList_Closed;
				comboBoxList.Top = screenLocation.Y + grdList.Height + 2;
				comboBoxList.Left = screenLocation.X;
				comboBoxList.Width = base.Width;
				if (this.DropDown != null)
				{
					this.DropDown(this, EventArgs.Empty);
				}
				comboBoxList.Show();
				m_eCtrlStaus = E_CtrlStatus.Click;
				btnDropDown.Sts = 1;
				btnDropDown.Invalidate();
			}
			else
			{
				btnDropDown.clickImage = clickImage;
				btnDropDown.nonactive = nonactiveImage;
				btnDropDown.rolloverImage = rolloverImage;
				btnDropDown.stayImage = stayImage;
				m_eCtrlStaus = E_CtrlStatus.Stay;
				btnDropDown.Sts = 0;
				btnDropDown.Invalidate();
			}
			Invalidate();
		}

		/// <summary>
		/// The popup is disposed and cleared so the next click builds a new one. State goes to
		/// Rollover, not Stay, and DropDownClosed fires last, after the visuals are reset.
		/// </summary>
		private void comboBoxList_Closed(object sender, EventArgs e)
		{
			Focus();
			if (comboBoxList != null)
			{
				comboBoxList.Dispose();
				comboBoxList = null;
			}
			btnDropDown.clickImage = clickImage;
			btnDropDown.nonactive = nonactiveImage;
			btnDropDown.rolloverImage = rolloverImage;
			btnDropDown.stayImage = stayImage;
			m_eCtrlStaus = E_CtrlStatus.Rollover;
			btnDropDown.Sts = 2;
			btnDropDown.Invalidate();
			grdList.Invalidate();
			if (this.DropDownClosed != null)
			{
				this.DropDownClosed(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Copies the three strings for idx into row 0's cells by column name; an out-of-range idx
		/// leaves the row unchanged.
		/// </summary>
		private void setlblSelectedItem(int idx)
		{
			if (ListItemClone.Count > idx && 0 <= idx)
			{
				grdList.Rows[0].Cells["name"].Value = ListItemClone[idx][0];
				grdList.Rows[0].Cells["ver"].Value = ListItemClone[idx][1];
				grdList.Rows[0].Cells["vram"].Value = ListItemClone[idx][2];
			}
		}

		private void CtmComboBox_Paint(object sender, PaintEventArgs e)
		{
		}

		/// <summary>
		/// Same visual change as OnMouseEnter without the base call; the button's enter and move
		/// handlers send their events here.
		/// </summary>
		private void lblSelectedItem_MouseMove(object sender, MouseEventArgs e)
		{
			if (m_eCtrlStaus != E_CtrlStatus.Click)
			{
				m_eCtrlStaus = E_CtrlStatus.Rollover;
				grdList.BackColor = Color.FromArgb(121, 121, 121);
				btnDropDown.Sts = 2;
				btnDropDown.Invalidate();
			}
		}

		/// <summary>
		/// Restores the normal image set as well, undoing the click images if the state was reset
		/// without closing through comboBoxList_Closed.
		/// </summary>
		private void lblSelectedItem_MouseLeave(object sender, EventArgs e)
		{
			if (m_eCtrlStaus != E_CtrlStatus.Click)
			{
				m_eCtrlStaus = E_CtrlStatus.Stay;
				btnDropDown.clickImage = clickImage;
				btnDropDown.nonactive = nonactiveImage;
				btnDropDown.rolloverImage = rolloverImage;
				btnDropDown.stayImage = stayImage;
				grdList.BackColor = Color.FromArgb(71, 71, 71);
				btnDropDown.Sts = 0;
				btnDropDown.Invalidate();
			}
		}

		private void btnDropDown_MouseClick(object sender, MouseEventArgs e)
		{
			lblSelectedItem_Click(sender, null);
		}

		private void btnDropDown_MouseEnter(object sender, EventArgs e)
		{
			lblSelectedItem_MouseMove(null, null);
		}

		private void btnDropDown_MouseLeave(object sender, EventArgs e)
		{
			lblSelectedItem_MouseLeave(null, null);
		}

		private void btnDropDown_MouseMove(object sender, MouseEventArgs e)
		{
			lblSelectedItem_MouseMove(null, null);
		}

		/// <summary>
		/// Space and Down act like a click, opening or closing the popup; other keys go to base
		/// processing, and the method returns true in both cases.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Space || keyData == Keys.Down)
			{
				lblSelectedItem_Click(null, null);
			}
			else
			{
				base.ProcessDialogKey(keyData);
			}
			return true;
		}

		/// <summary>
		/// Refresh repaints the button at once instead of waiting for the next paint pass.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			grdList.BackColor = Color.FromArgb(121, 121, 121);
			btnDropDown.Invalidate();
			btnDropDown.Refresh();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			grdList.BackColor = Color.FromArgb(71, 71, 71);
			btnDropDown.Invalidate();
			btnDropDown.Refresh();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the grid with three read-only, unsortable columns of 125, 70 and 60 pixels, no
		/// headers and full-row single selection, and sends both grid cell clicks and button clicks
		/// to lblSelectedItem_Click. The four state images set on the button here are replaced by
		/// the constructor's changeIconSize call.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			this.grdList = new System.Windows.Forms.DataGridView();
			this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ver = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.vram = new System.Windows.Forms.DataGridViewTextBoxColumn();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtmComboBox));
			this.btnDropDown = new CtmButton();
			this.SuspendLayout();
			// 
			// grdList
			// 
			this.grdList.AllowUserToAddRows = false;
			this.grdList.AllowUserToDeleteRows = false;
			this.grdList.AllowUserToResizeColumns = false;
			this.grdList.AllowUserToResizeRows = false;
			this.grdList.BackgroundColor = System.Drawing.SystemColors.Window;
			this.grdList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.grdList.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.grdList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.grdList.ColumnHeadersVisible = false;
			this.grdList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.name,
            this.ver,
            this.vram});
			this.grdList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdList.GridColor = System.Drawing.Color.Gray;
			this.grdList.Location = new System.Drawing.Point(0, 0);
			this.grdList.MultiSelect = false;
			this.grdList.Name = "grdList";
			this.grdList.ReadOnly = true;
			this.grdList.RowHeadersVisible = false;
			this.grdList.RowTemplate.Height = 23;
			this.grdList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.grdList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.grdList.Size = new System.Drawing.Size(59, 16);
			this.grdList.TabIndex = 12;
			this.grdList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.lblSelectedItem_Click);
			// 
			// name
			// 
			dataGridViewCellStyle.BackColor = System.Drawing.Color.White;
			dataGridViewCellStyle.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle.SelectionBackColor = System.Drawing.Color.LightGray;
			dataGridViewCellStyle.SelectionForeColor = System.Drawing.Color.Black;
			this.name.DefaultCellStyle = dataGridViewCellStyle;
			this.name.HeaderText = "name";
			this.name.Name = "name";
			this.name.ReadOnly = true;
			this.name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.name.Width = 125;
			this.name.DividerWidth = 0;
			// 
			// ver
			// 
			this.ver.DefaultCellStyle = dataGridViewCellStyle;
			this.ver.HeaderText = "ver";
			this.ver.Name = "ver";
			this.ver.ReadOnly = true;
			this.ver.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ver.Width = 70;
			this.ver.DividerWidth = 0;
			// 
			// vram
			// 
			this.vram.DefaultCellStyle = dataGridViewCellStyle;
			this.vram.HeaderText = "vram";
			this.vram.Name = "vram";
			this.vram.ReadOnly = true;
			this.vram.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.vram.Width = 60;
			this.vram.DividerWidth = 0;
			this.grdList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			// 
			// btnDropDown
			// 
			this.btnDropDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDropDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(26)))), ((int)(((byte)(26)))));
			this.btnDropDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnDropDown.bSeton = false;
			this.btnDropDown.clickImage = global::LanveNor.Properties.Resources.uPullDown_Click;
			this.btnDropDown.ePicerMode = unchecked((LanveNor.Common.E_SELF_ADJ)(-1));
			this.btnDropDown.FlatAppearance.BorderSize = 0;
			this.btnDropDown.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.btnDropDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnDropDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnDropDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDropDown.Location = new System.Drawing.Point(62, 0);
			this.btnDropDown.Margin = new System.Windows.Forms.Padding(0);
			this.btnDropDown.Name = "btnDropDown";
			this.btnDropDown.nonactive = global::LanveNor.Properties.Resources.uPullDown_NonActive;
			this.btnDropDown.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("btnDropDown.onrolloverImage")));
			this.btnDropDown.onStayImage = ((System.Drawing.Image)(resources.GetObject("btnDropDown.onStayImage")));
			this.btnDropDown.rolloverImage = global::LanveNor.Properties.Resources.uPullDown_Pal_rollover;
			this.btnDropDown.Size = new System.Drawing.Size(25, 20);
			this.btnDropDown.stayImage = global::LanveNor.Properties.Resources.uPullDown_Pal_Stay;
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
			// CtmComboBox2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.grdList);
			this.Controls.Add(this.btnDropDown);
			this.Font = new System.Drawing.Font("Verdana", 6.75F);
			this.Name = "CtmComboBox";
			this.Size = new System.Drawing.Size(87, 20);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.CtmComboBox_Paint);
			this.ResumeLayout(false);
		}
	}
}
