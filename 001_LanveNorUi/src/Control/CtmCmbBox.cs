/*
 * Owner-drawn drop-down list that pairs each item's display text with a typed value of T, so
 * callers add, find and read values rather than strings. CtmAdd wraps each value in the private
 * ValueContainer, may first swap the text for a resource string via setStringTxt, and also copies
 * the text into a parallel list. OnDrawItem paints every row as a flat filled box with a two-tone
 * bevel, taking the text from that parallel list once CtmAdd has been used and from Items
 * otherwise. CtmSelectedItemValue and CtmGetSelectItem expect every item to have come through
 * CtmAdd with the same T.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LanveNor.Ui.Control
{
    public class CtmCmbBox : ComboBox
    {
        private LanveNor.cbClassPaletteParamChange m_CbPaletteParam;

        /// <description>『cbClassPaletteParamChange』の値を取得設定します｡</description>
        public LanveNor.cbClassPaletteParamChange CbPaletteParam
        {
            get
            {
                return this.m_CbPaletteParam;
            }
            set
            {
                this.m_CbPaletteParam = value;
            }
        } // property CbPaletteParam;

        /// <summary>
        /// Set by every CtmAdd call and never cleared here; once true, OnDrawItem reads row text
        /// from m_listItemClone instead of from Items.
        /// </summary>
        private bool m_bGenericTypeUsed;

        private LanveNor.Ui.Forms.cbClassPaletteParamChangeBatch m_CbPaletteParamBatch;

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <description>『cbClassPaletteParamChangeBacth』の値を取得設定します｡</description>
        public LanveNor.Ui.Forms.cbClassPaletteParamChangeBatch CbPaletteParamBatch
        {
            get
            {
                return this.m_CbPaletteParamBatch;
            }
            set
            {
                this.m_CbPaletteParamBatch = value;
            }
        } // property CbPaletteParamBatch;
        /// <summary>
        /// Display text of each item added through CtmAdd, appended in the same order as Items so
        /// the draw index can look it up directly.
        /// </summary>
        private List<string> m_listItemClone = new List<string>();

        /// <summary>
        /// Bevel pens for unselected rows: OnDrawItem strokes the left and top edges with the
        /// upper-left pen and the right and bottom edges with the lower-right pen.
        /// </summary>
        private Pen m_penNoSelectUpperLeft = new Pen(new SolidBrush(Color.FromArgb(135, 135, 137)), 1);

        private Pen m_penNoSelectLowerRight = new Pen(new SolidBrush(Color.FromArgb(119, 118, 121)), 1);

        /// <summary>
        /// Bevel pens for the selected row, lighter per channel than the unselected pair (207 and
        /// 189 against 135 and 119).
        /// </summary>
        private Pen m_penSelectUpperLeft = new Pen(new SolidBrush(Color.FromArgb(207, 202, 204)), 1);

        private Pen m_penSelectLowerRight = new Pen(new SolidBrush(Color.FromArgb(189, 185, 187)), 1);

        /// <summary>
        /// Instantiates a new instance of the <see cref="CtmCmbBox"/> class.
        /// </summary>
        public CtmCmbBox()
        {
            InitializeComponent();
            // Set Properties
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Font = new Font("Verdana", 7f);
            this.FlatStyle = FlatStyle.Flat;
            this.BackColor = Color.FromArgb(128, 127, 130);
            // OwnerDrawFixed makes the control call OnDrawItem for each row at one shared height,
            // and DropDownList above keeps the text read-only, so every shown string comes from
            // that drawing.
            this.DrawMode = DrawMode.OwnerDrawFixed;
        } // Constructor ()

        /// <summary>
        /// Cts the m_add.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="num">The num.</param>
        /// <param name="text">The text.</param>
        public void CtmAdd<T>(T num, string text)
        {
            this.m_bGenericTypeUsed = true;
            // The text is passed as both the lookup key and the output, so a key starting with
            // E_STR_ is replaced by its resource text and any other text is stored as given.
            this.setStringTxt(text, ref text);
            this.Items.Add(new ValueContainer<T>(num, text));
            // Reads back the item just appended, so the clone list receives exactly the text the
            // container holds, including any resource replacement.
            this.m_listItemClone.Add(((ValueContainer<T>)this.Items[this.Items.Count - 1]).Text);
        } // CtmAdd (T num, string text)

        /// <summary>
        /// Cts the m_selected item value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T CtmSelectedItemValue<T>()
        {
            // Requires a current selection whose item was added by CtmAdd with this same T; with
            // nothing selected SelectedItem is null and reading Value throws
            // NullReferenceException, and a different T throws InvalidCastException.
            return ((ValueContainer<T>)this.SelectedItem).Value;
        } // CtmSelectedItemValue ()

        /// <summary>
        /// Cts the m_get select item.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="num">The num.</param>
        /// <returns></returns>
        public int CtmGetSelectItem<T>(T num)
        {
            // Linear search for the first item whose value Equals num; returns its position in
            // Items, which suits SelectedIndex, or -1 when nothing matches or the list is empty.
            // The foreach casts every item to ValueContainer of T.
            int index = 0;
            foreach (ValueContainer<T> vc in this.Items)
            {
                if (vc.Value.Equals(num))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>Sets the string TXT.</summary>
        /// <param name="member">表示する文字列を特定するためのキー</param>
        /// <param name="text">文字列リソースから参照した文字列を設定</param>
        private void setStringTxt( string member, ref string text)
        {
            // Any exception from the lookup or the assignments is swallowed, so text keeps
            // whatever value it had when the exception occurred.
            try
            {
                // Only keys with the E_STR_ prefix are looked up; other text passes through, and
                // the control's font and colour are left unchanged.
                if (member.StartsWith("E_STR_"))
                {
                    LanveNor.Manager.PreferenceManager.StringTxtData sd = LanveNor.Ui.Utilities.Utility.GetStringTxt4Control(member);
                    if (sd != null)
                    {
                        //Control ResourceData
                        if (sd.Text != null)
                        {
                            text = sd.Text;
                        }
                        if (sd.StringFont != null)
                        {
                            // A resource entry restyles the whole combo box, so its font and
                            // foreground colour apply to every row, not just the item being added.
                            this.Font = sd.StringFont;
                        }
                        Color c = sd.StringColor;
                        this.ForeColor = c;
                    }
                    else
                    {
                        // When no entry is found the item keeps the key as its text, while the
                        // control's own Text is cleared.
                        this.Text = "";
                    }
                } // if range E_STR_
            } // try
            catch (Exception) { }
        } // setStringTxt( string member, ref string text)

        #region Override
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Index -1 is passed when there is no item to draw, such as the closed box with no
            // selection; returning avoids indexing either list with -1.
            if (e.Index == -1)
            {
                return;
            }

            String s = string.Empty;
            if (this.m_bGenericTypeUsed)
            {
                // idx here should not be used to index Items
                s = this.m_listItemClone[e.Index].ToString();
            }
            else
            {
                s = this.Items[e.Index].ToString();
            }

            // Declaration Variables
            Color c = Color.Empty;
            // Bevel corners inset one pixel vertically: for Bounds (0,0,100,15), p1 top-left is
            // (0,1), p2 bottom-left (0,14), p3 top-right (99,1) and p4 bottom-right (99,14).
            Point p1 = new Point(e.Bounds.X, e.Bounds.Y + 1);
            Point p2 = new Point(e.Bounds.X, e.Bounds.Y - 1 + e.Bounds.Height);
            Point p3 = new Point(e.Bounds.X + e.Bounds.Width - 1, e.Bounds.Y + 1);
            Point p4 = new Point(e.Bounds.X + e.Bounds.Width - 1, e.Bounds.Y + e.Bounds.Height - 1);
            SolidBrush sb = null;

            // Selected rows get a light fill, the lighter bevel pens and black text; the fill
            // brush is disposed as soon as the fill is done.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                sb = new SolidBrush(Color.FromArgb(204, 199, 201));
                e.Graphics.FillRectangle(sb, e.Bounds);
                e.Graphics.DrawLine(this.m_penSelectUpperLeft, p1, p2);
                e.Graphics.DrawLine(this.m_penSelectUpperLeft, p1, p3);
                e.Graphics.DrawLine(this.m_penSelectLowerRight, p3, p4);
                e.Graphics.DrawLine(this.m_penSelectLowerRight, p2, p4);
                c = Color.Black;
                sb.Dispose();
            }
            else
            {
                // Unselected rows keep the background from DrawBackground, then take the darker
                // bevel pens and whitesmoke text.
                e.DrawBackground();
                e.Graphics.DrawLine(this.m_penNoSelectUpperLeft, p1, p2);
                e.Graphics.DrawLine(this.m_penNoSelectUpperLeft, p1, p3);
                e.Graphics.DrawLine(this.m_penNoSelectLowerRight, p3, p4);
                e.Graphics.DrawLine(this.m_penNoSelectLowerRight, p2, p4);
                c = Color.WhiteSmoke;
            }
            SolidBrush brushFont = new SolidBrush(c);
            // Text area inset 5 pixels from the left and 1 from the top: Bounds (0,0,100,15) gives
            // (5,1,95,15).
            Rectangle r = new Rectangle(e.Bounds.X + 5, e.Bounds.Y + 1, e.Bounds.Width - 5, e.Bounds.Height);
            e.Graphics.DrawString(s, this.Font, brushFont, r);
            e.DrawFocusRectangle();
            // The base call raises the DrawItem event after the custom drawing, so any handlers
            // draw on top; the text brush is disposed only afterwards.
            base.OnDrawItem(e);
            brushFont.Dispose();
        }
        #endregion

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// Value Container
        /// </summary>
        /// <typeparam name="T"></typeparam>
        private class ValueContainer<T>
        {
            #region Value Container
            private T value;

            private string text;
            #endregion

            /// <summary>
            /// Instantiates a new instance of the <see cref="ValueContainer&lt;T&gt;"/> class.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <param name="text">The text.</param>
            public ValueContainer(T value, string text)
            {
                this.value = value;
                this.text = text;
            } // ValueContainer

            /// <description>『T』の値を取得設定します｡</description>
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
            } // property Value;

            /// <description>『string』の値を取得設定します｡</description>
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
            } // property Text;

            /// <summary>
            /// Converts to string.
            /// </summary>
            /// <returns>
            /// A <see cref="System.String"/> that represents this instance.
            /// </returns>
            public override string ToString()
            {
                // ComboBox turns an item into text through ToString, so a ValueContainer is shown
                // and searched by its text rather than by its type name.
                return this.text;
            } // ToString ()
        }	// class ValueContainer
    }
}
