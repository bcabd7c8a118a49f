/*
 * Owner-drawn check box built on UserControl that draws a box image, a check mark when checked,
 * and shadowed text to the right of the box. The Image field holds the current box skin, and the
 * enabled, mouse, focus and paint handlers swap it. A click, or Space or Return, toggles m_checked
 * and then reports the new value through CheckedChanged; setting Checked in code repaints but
 * raises no event. Setting Text can resolve an E_STR_ key into text, font and color, and WndProc
 * drops the messages the utility flags.
 */
#region using

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

using LanveNor.Common;
using LanveNor;
using LanveNor.Ui.Utilities;

#endregion

// ====================================================================
// CtmCheckBox.cs
// 概要・・・カスタマイズチェックボックス
// ====================================================================

namespace LanveNor.Ui.Control
{
    public class CtmCheckBox : System.Windows.Forms.UserControl

    {
        #region Field
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Current box skin, replaced by the handlers with the stay, rollover or non-active
        /// resource; OnPaint needs it to be non-null.
        /// </summary>
        private Image m_Image;
        private bool m_checked;
		#endregion

		#region Property
		/// <summary>
		/// チェックボックスのイメージ
		/// </summary>
		public Image Image
		{
			set { m_Image = value; }
			get { return m_Image; }
		}

		/// <summary>
		/// Repaints at once; CheckedChanged is raised only by the click and key toggles, never by
		/// this setter.
		/// </summary>
		public bool Checked
		{
			set
			{
				m_checked = value;
				Refresh();
			}
			get 
			{ 
				return m_checked; 
			}
		}

        #endregion

        #region コントロールの処理

        /// <summary>
        /// プロパティ値が変更された場合に発生する
        /// </summary>
        [Category("Behavior"), Description("Gets or sets Text"), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;

                // The lookup runs only under the configured process name, and setStringTxt may set
                // Text again, re-entering this setter.
                Process proc = System.Diagnostics.Process.GetCurrentProcess();
                if (proc != null)
                {
                    //カレントプロセスが、Standaloneの時だけ、Whiteリストを更新
                    if (proc.ProcessName.StartsWith(LanveNorUtility.ExeProcessname.sExeProcessName))
                    {
                        setStringTxt(value);
                    }
                }
                if (proc != null)
                {
                    proc.Dispose();
                }

            }
        }

        /// <summary>
        /// WndProc – コントロールで Windows メッセージを処理する
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            //UI部品で利用できないメッセージの処理はしない。
            if (LanveNorUtility.isUiPartsUnavailableWMMsg(m.Msg))
            {
                m.Result = IntPtr.Zero;
                return;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// CtmCheckBox コントラクタです。
        /// </summary>
        public CtmCheckBox()
        {
            InitializeComponent();
            // The box starts light-colored with the stay skin, and a transparent, double-buffered,
            // user-painted surface shows only the drawn images and text.
            this.ForeColor = Color.WhiteSmoke;
            Image = LanveNor.Properties.Resources.ChkBox_Stay;
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle((ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer), true);
            BackColor = Color.Transparent;
        }

        /// <summary>
        /// CtmCheckBox EnabledChangedイベントハンドラ処理。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            // A change in Enabled resets the skin to the matching resource, which drops any hover
            // or focus look.
            if (!this.Enabled)
            {
                Image = LanveNor.Properties.Resources.CheckBox_nonActive;
            }
            else
            {
                Image = LanveNor.Properties.Resources.ChkBox_Stay;
            }
            Invalidate();
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// CtmCheckBox MouseEnterイベントハンドラ処理。
        /// </summary>
        /// <param name="eventargs"></param>
        protected override void OnMouseEnter(EventArgs eventargs)
        {
            // A disabled box keeps its non-active skin on hover, but the repaint still runs.
            if (this.Enabled)
            {
                Image = LanveNor.Properties.Resources.ChkBox_rollover;
            }
            Invalidate();
            base.OnMouseEnter(eventargs);
        }

        /// <summary>
        /// CtmCheckBox MouseLeaveイベントハンドラ処理。
        /// </summary>
        /// <param name="eventargs"></param>
        protected override void OnMouseLeave(EventArgs eventargs)
		{
			if(this.Enabled)
			{
				Image = LanveNor.Properties.Resources.ChkBox_Stay;
			}
			Invalidate();
			base.OnMouseLeave(eventargs);
		}

        #region CheckBoxEventHandler

        /// <summary>
        /// Checked holds the state after the toggle, as both places that raise the event set it
        /// from m_checked.
        /// </summary>
        public class CheckBoxEventArgs : EventArgs
        {
            public bool Checked;
        }

        public delegate void CheckBoxEventHandler(object sender, CheckBoxEventArgs e);

        public event CheckBoxEventHandler CheckedChanged;

        #endregion


        /// <summary>
        /// CtmCheckBox Clickイベントハンドラ処理。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
		{
			// A disabled click neither toggles nor raises CheckedChanged, but it still repaints
			// and reaches base.OnClick.
			if (this.Enabled)
			{
				if (true == m_checked)
				{
					m_checked = false;
				}
				else
				{
					m_checked = true;
				}
				// m_checked is updated before handlers run, so reading Checked inside a handler
				// matches e.Checked.
				if (CheckedChanged != null) {
					CheckBoxEventArgs args = new CheckBoxEventArgs();
					args.Checked = m_checked;
					CheckedChanged(this, args);
				}
			}
			Invalidate();
			base.OnClick(e);
		}

		/// <summary>
		/// コントロール描画時の処理
		/// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(PaintEventArgs pe)
		{
            pe.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            
            //フォーカスを持っている
			if ( Focused == true )
			{
				// The rollover skin stays in Image after the paint until MouseLeave, LostFocus or
				// an Enabled change resets it.
				Image = LanveNor.Properties.Resources.ChkBox_rollover;
			}

            //チェックボックスの画像を描画する。
            pe.Graphics.DrawImage( Image
								, 0
								, 0
								, Image.Size.Width
								, Image.Size.Height
								);

			//フラグが立ったらチェックマークを描く
			if ( Checked )
			{
				// A checked, disabled box uses its own dimmed check mark.
				if ( Enabled == false )
				{
					pe.Graphics.DrawImage( LanveNor.Properties.Resources.CheckBox_nonActive_Checked
										, 0
										, 0
										, LanveNor.Properties.Resources.CheckBox_nonActive_Checked.Size.Width
										, LanveNor.Properties.Resources.CheckBox_nonActive_Checked.Size.Height
										);
				}
				else
				{
					pe.Graphics.DrawImage(	LanveNor.Properties.Resources.Check
										, 0
										, 0
										, LanveNor.Properties.Resources.Check.Size.Width
										, LanveNor.Properties.Resources.Check.Size.Height
										);
				}
			}

            //引数で渡された文字列を文字に変換し、色やフォントを設定して描画して
            //チェックボックスの画像の右横に描画する
            SizeF size = pe.Graphics.MeasureString(Text, Font, 1000);
			// The text starts 14 pixels from the left, past the box, and is drawn black first,
			// then in color one pixel right and down as a shadow.
			RectangleF TXT = new RectangleF(14, 0, size.Width, size.Height);
			pe.Graphics.DrawString(Text, Font, Brushes.Black, TXT);
			TXT.X += 1; TXT.Y += 1;

            //フォームで設定した色をコントロールに設定
            SolidBrush solidbrush = new SolidBrush(ForeColor);

			//Disaable時は、着色色をくらくする。
			//＜コツ＞SolidBrashはIDisposable継承で、Brushにキャストするか、DrawStringの引数にSolidBrashを使う。
			if (! Enabled)
			{
                solidbrush.Dispose();
                // Keeps the alpha and halves each channel, so the default WhiteSmoke (245, 245,
                // 245) becomes (122, 122, 122).
                Color dskDispColor = Color.FromArgb((int)ForeColor.A, ForeColor.R / 2, ForeColor.G / 2, ForeColor.B / 2);
                solidbrush = new SolidBrush(dskDispColor);
			}

			pe.Graphics.DrawString(Text, Font, solidbrush, TXT);

			// The base paint runs after the box and text are already drawn on the same Graphics.
			base.OnPaint(pe);

			//SolidBrash使用後のみ、Dispose。
			solidbrush.Dispose();
		}
		#endregion

		#region SettingResource

		/// <summary>
		/// ホワイトリストからテキストの設定を行います。
		/// </summary>
		/// <param name="member">ホワイトリストの設定文字列</param>
		private void setStringTxt(string member)
		{
			// 0バイト文字列または無効な文字列はとばす。
			if (member.StartsWith("E_STR_") == true)
			{
				// A found record replaces each non-null part. An unknown key clears the text, and
				// that empty string ends the re-entry through the Text setter.
				LanveNor.Manager.PreferenceManager.StringTxtData wlData = Utility.GetStringTxt4Control(member);

				if (wlData != null)
				{
					// テキストを設定する。
					if (wlData.Text != null)
					{
						Text = wlData.Text;
					}

					if (wlData.StringFont != null)
					{
						this.Font = wlData.StringFont;
					}

					if (wlData.StringColor != null)
					{
						Color newColor = wlData.StringColor;
						this.ForeColor = newColor;
					}
				}
				else
				{
					Text = "";
				}
			}
        }
        #endregion

        #region CtmCheif_KeyDown
        /// <summary>
        /// CtmCheckBoxでスペース押下、Enter押下処理。
        /// </summary>
        private void CtmCheckBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Handles Space and Return on key down, wired in InitializeComponent; it toggles
            // directly instead of calling OnClick, so no Click event is raised for keys.
            if ((e.KeyCode == System.Windows.Forms.Keys.Space) ||
                (e.KeyCode == System.Windows.Forms.Keys.Return)
                )
            {
                if (this.Enabled)
                {
                    if (true == m_checked)
                    {
                        m_checked = false;
                    }
                    else
                    {
                        m_checked = true;
                    }
                    if (CheckedChanged != null)
                    {
                        CheckBoxEventArgs args = new CheckBoxEventArgs();
                        args.Checked = m_checked;
                        CheckedChanged(this, args);
                    }
                }
                Invalidate();
            }
        }
        #endregion

        #region Focus
        /// <summary>
        /// コントロールがフォーカスを取得したときに発生します。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            //強制で再描画
            Refresh();
        }

        /// <summary>
        /// コントロールがフォーカスを失ったときに発生します。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            // Restores the plain skin that OnPaint replaced with rollover while the box was
            // focused.
            if (!this.Enabled)
            {
                Image = LanveNor.Properties.Resources.CheckBox_nonActive;
            }
            else
            {
                Image = LanveNor.Properties.Resources.ChkBox_Stay;
            }

            //強制で再描画
            Refresh();
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Dispose – リソースを解放する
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

		#endregion

		#region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// CtmCheckBox InitializeComponent処理。
        /// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // CtmCheckBox
            // 
            this.Name = "CtmCheckBox";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CtmCheckBox_KeyDown);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
