/*
 * Owner-drawn flat button that paints a skin image chosen from the mouse state, a toggle flag and
 * focus, then draws its text, optionally beside a small icon. The mouse and focus handlers only
 * update BtmSts, m_ticked and bFocusedMouseOperation and then invalidate. OnPaint reads that state
 * to pick m_SelfImage, so all drawing happens in one place. When the process name matches a
 * configured prefix, setting Text can resolve an E_STR_ key through setStringTxt, which may
 * replace the text, font and color. WndProc drops selected window messages before the base button
 * sees them.
 */
#region Using

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

using LanveNor.Common;
using LanveNor;
using LanveNor.Ui.Utilities;

#endregion

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// CtmButton の概要の説明です。
    /// </summary>
    public class CtmButton : System.Windows.Forms.Button

    {
        /// <summary>
        /// Mouse state that OnPaint maps to a skin; the default value zero is Stay.
        /// </summary>
        private enum BtmStatus : byte
        {
            /// <summary>
            /// stay
            /// </summary>
            Stay = 0,
            /// <summary>
            /// To click with mouse.
            /// </summary>
            Click = 1,
            /// <summary>
            /// To place mouse over.
            /// </summary>
            Rollover = 2,
        }

        #region Fields

        /// <summary>
        /// Default skins: click, stay and rollover serve the unticked state, and the On images
        /// serve the ticked state; the public image properties can replace any of them.
        /// </summary>
        private Image ClickImg = LanveNor.Properties.Resources.Thumb_List_click1;
        private Image StayImg = LanveNor.Properties.Resources.Thumb_List_stay1;
        private Image RolloverImg = LanveNor.Properties.Resources.Thumb_List_rollover1;	//マウスオーバー
        private Image OnStayImg = LanveNor.Properties.Resources.Thumb_List_ON_Stay1;
        private Image OnRolloverImg = LanveNor.Properties.Resources.Thumb_List_ON_Rollover1;
        /// <summary>
        /// Besides being the disabled skin, this image's size is the drawing size when neither
        /// Universal nor Tab is set, and a null value means no skin is drawn in that case.
        /// </summary>
        private Image NonActiveImg = LanveNor.Properties.Resources.Mark_non_active1;		//非アクティブ

        private E_SELF_ADJ m_ePickerMode = E_SELF_ADJ.E_SELF_ADJ_NONE;

        private System.ComponentModel.Container components = null;
        private bool m_Universal;
        private bool seton;
        private bool m_ticked;
        private bool m_tab;
        private BtmStatus BtmSts;
        /// <summary>
        /// Icon drawn left of the caption; the constructor resets it to null, so the icon layout
        /// applies only after textimage is assigned.
        /// </summary>
        private Image TextImage = LanveNor.Properties.Resources.Thumb_List_click1;
        /// <summary>
        /// Caption drawn next to TextImage; textimage moves the real Text here and leaves two
        /// spaces in Text so the non-empty test in OnPaint still passes.
        /// </summary>
        private string ImageString = "";
        /// <summary>
        /// Layout preset 1, 2 or 3 for the text offset and icon position; any other value centers
        /// the text and puts the icon at the top-left corner.
        /// </summary>
        private int ImageSize = 1;
        /// <summary>
        /// Skin picked by the latest OnPaint; it is kept between paints, so a state that matches no
        /// branch reuses the previous choice.
        /// </summary>
        private Image m_SelfImage = null;
        private bool m_ToneDown = false;

        #endregion

        #region Property

        /// <summary>
        /// Sets the mouse state from outside by casting the byte; a value other than 0, 1 or 2
        /// selects no skin in OnPaint, so m_SelfImage stays as it was.
        /// </summary>
        public byte Sts
        {
            set { BtmSts = (BtmStatus)value; }
        }

        /// <summary>
        /// OnMouseDown sets this and OnGotFocus clears it; OnPaint shows the focus highlight only
        /// while it is false, that is, for focus that did not come from a press.
        /// </summary>
        public bool bFocusedMouseOperation { get; set; } = false;

        /// <summary>
        /// To get or set, the picker mode type.
        /// </summary>
        [Category("Behavior"), Description("To get or set, the picker mode type."),
         Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public E_SELF_ADJ ePicerMode
        {
            get { return this.m_ePickerMode; }
            set { this.m_ePickerMode = value; }
        }

        #endregion


        #region WndProc

        /// <summary>
        /// Operation dealing with a specific message.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            if (LanveNorUtility.isUiPartsUnavailableWMMsg(m.Msg))
            {
                m.Result = IntPtr.Zero;
                return;
            }
            base.WndProc(ref m);
        }
        #endregion 


        #region Constructor
        /// <summary>
        /// CtmButton constructor.
        /// </summary>
		public CtmButton()
		{
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();

			// A flat style with no border and transparent pressed, hover and checked colors keeps
			// the standard button chrome from showing under the skins.
			FlatStyle = FlatStyle.Flat;
			FlatAppearance.BorderSize = 0;
			FlatAppearance.CheckedBackColor = Color.Transparent;
            FlatAppearance.MouseDownBackColor = Color.Transparent;
            FlatAppearance.MouseOverBackColor = Color.Transparent;
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			// UserPaint sends all drawing through OnPaint, and double buffering avoids flicker
			// when the skin changes on each mouse move.
			SetStyle((ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer), true);
			BackColor = Color.Transparent;
			// With no base Image, only the skin chosen in OnPaint is drawn; clearing TextImage
			// makes plain centered text the default layout.
			Image = null;
			TextImage = null;
		}
		#endregion

		#region Property
		/// <summary>
		/// Either this or Universal makes OnPaint stretch the skin over the client area instead of
		/// drawing it at NonActiveImg's size.
		/// </summary>
		public bool Tab
		{
			get { return m_tab; }
			set { m_tab = value; }
		}

		public bool ToneDown		//ボタンをトーンダウン表示するかどうかのフラグ
		{
			get { return m_ToneDown; }
			set 
			{
				m_ToneDown = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Picks the On skins when true; this setter does not repaint, so a change appears on the
		/// next paint.
		/// </summary>
		public bool ticked
		{
			get { return m_ticked; }
			set { m_ticked = value; }
		}

		public bool Universal
		{
			get { return m_Universal; }
			set { m_Universal = value; }
		}

		public Image clickImage
		{
			set { ClickImg = value; }
			get { return ClickImg; }
		}

		public Image stayImage
		{
			set { StayImg = value; }
			get { return StayImg; }
		}

		public Image rolloverImage
		{
			set { RolloverImg = value; }
			get { return RolloverImg;}
		}

		public Image onStayImage
		{
			set { OnStayImg = value; }
			get { return OnStayImg; }
		}

		public Image onrolloverImage
		{
			set { OnRolloverImg = value; }
			get { return OnRolloverImg; }
		}

		public Image nonactive
		{
			set { NonActiveImg = value; }
			get { return NonActiveImg; }
		}

		/// <summary>
		/// The first assignment moves Text into ImageString and sets Text to two spaces, so "Save"
		/// becomes ImageString "Save" and Text "  ". Later assignments keep that caption because
		/// Text already equals two spaces, and two spaces do not start with E_STR_, so no lookup
		/// replaces them.
		/// </summary>
		public Image textimage
		{
			set 
			{ 
				TextImage = value; 
				if ("  " != Text)
				{
					ImageString = Text;
					Text = "  ";
				}
			}
			get { return TextImage; }
		}

		public int imageSize
		{
			set { ImageSize = value; }
			get { return ImageSize; }
		}

		/// <summary>
		/// ON/OFFモードのフラグ
		/// </summary>
		[Description("The flag of ON/OFF mode."), Category("Behavior"), 
		 Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool bSeton
		{
			set { seton = value; }
			get { return seton; }
		}

		#endregion

		#region Event

		/// <summary>
		/// マウスボタンを押したときに発生します。
		/// </summary>
        /// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			// In ON/OFF mode each press flips the ticked state; the On skin appears once the state
			// returns to Rollover or Stay.
			if (seton == true)
			{
				if ( true == m_ticked )
				{
					m_ticked = false;
				}
				else
				{
					m_ticked = true;
				}
			}

            bFocusedMouseOperation = true;

			BtmSts = BtmStatus.Click;
			Invalidate();
		}

		/// <summary>
		/// マウス ボタンを離したときに発生します。
		/// </summary>
        /// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			BtmSts = BtmStatus.Stay;
			Invalidate();
		}

		/// <summary>
		/// マウスがコントロールの上に移動したときに発生します。
		/// </summary>
        /// <param name="e"></param>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);

			BtmSts = BtmStatus.Rollover;
			Invalidate();
		}

		/// <summary>
		/// マウス ポインタがコントロールから離れるときに発生します。
		/// </summary>
        /// <param name="e"></param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			BtmSts = BtmStatus.Stay;
			Invalidate();
		}

		/// <summary>
		/// Each move recomputes the state from the pointer position, so the Click state set on
		/// press turns into Rollover or Stay as soon as the pointer moves. While the mouse is
		/// captured, dragging outside the button gives Stay.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (!ClientRectangle.Contains(e.Location))
			{
				BtmSts = BtmStatus.Stay;
			}
			else
			{
				BtmSts = BtmStatus.Rollover;
			}
			Invalidate();
		}

		/// <summary>
		/// OnKeyUpイベントを発生させます。
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs kevent)
		{
			//ピッカーでない場合か、キーがスペースでない場合、KeyEventを発生
			if (kevent.KeyCode != Keys.Space || !(Parent is CtmMultiSlider))
			{
				base.OnKeyUp(kevent);
			}
		}
        #endregion

        #region Event

        /// <summary>
        /// Stores the value first, then runs the lookup only when the current process name starts
        /// with the configured prefix; the Process object is disposed either way.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;

                Process proc = System.Diagnostics.Process.GetCurrentProcess();
                if (proc != null)
                {
                    //カレントプロセスが、Standaloneの時だけ、Whiteリストを更新
                    if (proc.ProcessName.StartsWith(LanveNorUtility.ExeProcessname.sExeProcessName))
                    {
                        // setStringTxt may assign Text again and re-enter this setter; the nesting
                        // stops once the text no longer starts with E_STR_.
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
        /// Clears Image so the base paint draws no button image, then chooses the skin in priority
        /// order: disabled, then keyboard focus, then mouse state with the ticked flag. Example:
        /// enabled, focused by Tab and ticked gives OnRolloverImg even when the pointer is
        /// elsewhere.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{
			Image = null;
			pe.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
			if (false == Enabled)
			{
				m_SelfImage = nonactive;
			}
			else if (Focused == true && bFocusedMouseOperation == false)
			{
				// The click skin still wins under keyboard focus; otherwise the rollover skin for
				// the ticked state serves as the focus highlight.
				if (BtmSts == BtmStatus.Click)
				{
					m_SelfImage = clickImage;
				}
				else if (m_ticked == false)
				{
					m_SelfImage = RolloverImg;
				}
				else
				{
					m_SelfImage = OnRolloverImg;
				}
			}
			else if (BtmSts == BtmStatus.Click)
			{
				m_SelfImage = clickImage;
			}
            else if (BtmSts == BtmStatus.Rollover)
            {
                if (m_ticked == false)
                {
                    m_SelfImage = RolloverImg;
                }
                else
                {
                    m_SelfImage = OnRolloverImg;
                }
             }
			else if (BtmSts == BtmStatus.Stay)
			{
				if (m_ticked == false)
				{
					m_SelfImage = StayImg;
				}
				else
				{
					m_SelfImage = OnStayImg;
				}
			}

			// The base paint runs first, so the skin and the text are drawn over it.
			base.OnPaint(pe);
			// Tone-down swaps in the non-active skin only when that image exists; a disabled
			// button already has it from the first branch.
			if (null != NonActiveImg)
			{
				if ((false == Enabled)
					|| (true == ToneDown)
					)
				{
					m_SelfImage = nonactive;
				}
			}
			// Universal or Tab stretches the skin to the client area. Otherwise it is drawn at the
			// non-active image's size, and only when both images are set.
			if ((true == Universal ||  Tab == true)
				&& (null != m_SelfImage))
			{
				pe.Graphics.DrawImage(m_SelfImage
									, 0
									, 0
                                    , ClientRectangle.Width
                                    , ClientRectangle.Height
									);
			}
			else if ((null != m_SelfImage) && (null != NonActiveImg))
			{
				pe.Graphics.DrawImage(m_SelfImage
									, 0
									, 0
									, NonActiveImg.Size.Width
									, NonActiveImg.Height
									);
			}

			if ("" != Text)
			{
				SolidBrush brush;
				if ((false == Enabled)
					|| (true == ToneDown)
					)
				{
					// Dimmed text halves each channel at full opacity, so (200, 120, 40) becomes
					// (100, 60, 20).
					brush = new SolidBrush(Color.FromArgb(ForeColor.R / 2, ForeColor.G / 2, ForeColor.B / 2));
				}
				else
				{ 
					brush = new SolidBrush(ForeColor);
				}

				if (null != TextImage)
				{
					// Measures ImageString rather than Text with a 1000-pixel wrap width, then
					// centers it with a half-pixel upward shift.
					SizeF size = pe.Graphics.MeasureString(ImageString, Font, 1000);
					RectangleF RTXT = new RectangleF(
						(Size.Width / 2) - (size.Width / 2),
						(Size.Height / 2) - (size.Height / 2) - (float)0.5,
						size.Width,
						size.Height
						);
					int a = 0;
					int b = 0;
					// Each preset nudges the caption and puts the icon at x = a, with b centering
					// it vertically. For a control 24 pixels high and an icon 16 pixels high, case
					// 1 gives b = 12 - 8 - 1 = 3.
					switch (ImageSize)
					{
						case 1:
							RTXT.X += 7;
							RTXT.Y += 0;
							a = 14;
							b = ((Size.Height / 2) - (TextImage.Height / 2) - 1);
							break;
						case 2:
							RTXT.X += 5;
							RTXT.Y += 1;
							a = 9;
							b = ((Size.Height / 2) - (TextImage.Height / 2));
							break;
						case 3:
							RTXT.X += 7;
							RTXT.Y += 2;
							a = 6;
							b = ((Size.Height / 2) - (TextImage.Height / 2));
							break;
						default:;
							break;
					}
					pe.Graphics.DrawString(ImageString, Font, brush, RTXT);
					pe.Graphics.DrawImage(TextImage,
						a,
						b,
						TextImage.Width,
						TextImage.Height
						);
				}
				else
				{
					SizeF size = pe.Graphics.MeasureString(Text, Font, 1000);
					RectangleF RTXT = new RectangleF(
						(Size.Width / 2) - (size.Width / 2),
						(Size.Height / 2) - (size.Height / 2) - (float)0.5,
						size.Width,
						size.Height
						);
					// Black is drawn first and the colored copy one pixel right and down, so the
					// black copy shows as a shadow at the upper left.
					pe.Graphics.DrawString(Text, Font, Brushes.Black, RTXT);
					RTXT.X += 1;
					RTXT.Y += 1;
					pe.Graphics.DrawString(Text, Font, brush, RTXT);
				}
				brush.Dispose();
			}
		}

		Image doReSizeImage(Image img, int w, int h)
		{
			Bitmap bmp = new Bitmap(w, h); 
			Graphics gr = Graphics.FromImage(bmp);
			gr.FillRectangle(new SolidBrush(Color.White), 0, 0, w, h);
			gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			gr.DrawImage(img, 0, 0, w, h);
			gr.Dispose();
			return bmp;
		}

		/// <summary>
		/// タブモード時のボタン
		/// </summary>
		/// <param name="pe"></param>
		private void paintButtonTubMode(PaintEventArgs pe)
		{
			Image = null;
			pe.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
			if (false == Enabled)
			{
				m_SelfImage = nonactive;
			}
			else if (BtmSts == BtmStatus.Click)
			{
				m_SelfImage = clickImage;
			}
			else if (BtmSts == BtmStatus.Rollover)
			{
				if (false == m_ticked)
				{
					m_SelfImage = rolloverImage;
				}
				else
				{
					m_SelfImage = onrolloverImage;
				}
			}
			else if (BtmSts == BtmStatus.Stay)
			{
				if (false == m_ticked)
				{
					m_SelfImage = stayImage;
				}
				else
				{
					m_SelfImage = onStayImage;
				}
			}

			base.OnPaint(pe);
			if (null != NonActiveImg)
			{
				if ((false == Enabled)
					|| (true == ToneDown)
					)
				{
					m_SelfImage = nonactive;
				}
			}
			if ((true == Universal || Tab == true)
				&& (null != m_SelfImage))
			{
				pe.Graphics.DrawImage(m_SelfImage
									, 0
									, 0
                                    , ClientRectangle.Width
                                    , ClientRectangle.Height
									);
			}
			else
			{
				pe.Graphics.DrawImage(m_SelfImage
									, 0
									, 0
									, NonActiveImg.Size.Width
									, NonActiveImg.Height
									);
			}

            if ("" != Text)
			{
				SolidBrush brush;
				if ((false == Enabled)
					|| (true == ToneDown)
					)
				{
					brush = new SolidBrush(Color.FromArgb(ForeColor.R / 2, ForeColor.G / 2, ForeColor.B / 2));
				}
				else
				{
					brush = new SolidBrush(ForeColor);
				}
				SizeF size = pe.Graphics.MeasureString(Text, Font, 1000);
				RectangleF RTXT = new RectangleF(
					(Size.Width / 2) - (size.Width / 2),
					(Size.Height / 2) - (size.Height / 2) - (float)0.5,
					size.Width,
					size.Height
					);
				pe.Graphics.DrawString(Text, Font, Brushes.Black, RTXT);
				RTXT.X += 1;
				RTXT.Y += 1;
				pe.Graphics.DrawString(Text, Font, brush, RTXT);
				brush.Dispose();
			}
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
				// When the lookup finds a record, each non-null part replaces the text, font or
				// color; an unknown key blanks the caption instead of showing the raw key.
				LanveNor.Manager.PreferenceManager.StringTxtData wlData = Utility.GetStringTxt4Control(member);

				if (wlData != null)
				{
					// テキストを設定する。
					if (wlData.Text != null)
					{
						// This assignment re-enters the Text setter, which calls this method again
						// only if the new text also starts with E_STR_.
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

		#region Focus
		/// <summary>
		/// コントロールがフォーカスを取得したときに発生します。
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
            // Keyboard focus turns the focus highlight back on; a press that follows sets the flag
            // again in OnMouseDown.
            bFocusedMouseOperation = false;
            base.OnGotFocus(e);
			//強制で再描画
			Refresh();
		}

		/// <summary>
		/// コントロールがフォーカスを失ったときに発生します。
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			//強制で再描画
			Refresh();
		}
		#endregion

		#region Dispose

		/// <summary>
		/// リソースを解放する
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			if (m_SelfImage != null)
			{
				m_SelfImage.Dispose();
			}
			if (ClickImg != (Image)null)
			{
				ClickImg.Dispose();
			}
			if (StayImg != (Image)null)
			{
				StayImg.Dispose();
			}
			if (RolloverImg != (Image)null)
			{
				RolloverImg.Dispose();
			}
			if (OnStayImg != (Image)null)
			{
				OnStayImg.Dispose();
			}
			if (OnRolloverImg != (Image)null)
			{
				OnRolloverImg.Dispose();
			}
			if (NonActiveImg != (Image)null)
			{
				NonActiveImg.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion

		#region コンポーネント デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// CtmButton
			// 
			this.ResumeLayout(false);

		}
		#endregion
	}
}
