/*
 * Composite slider made of a left button, a CtmSlider and a right button laid out in one row and
 * sized to fit them. The buttons step the slider value down or up by SliderStep, or by 1 when the
 * step is not positive, clamped to Minimum and Maximum, whether clicked or pressed with Space or
 * Return. Each image or margin setter re-runs thisSizeChage, which sizes each button to its stay
 * image, centres the shorter parts vertically and resizes the control. Setting SliderMax or
 * SliderMin recomputes the slider's LargeChange.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanveNor.Ui.Control
{
	/// <summary>
	/// CtmMultiSlider の概要の説明をします。
	/// </summary>
	public class CtmMultiSlider : UserControl
	{
		/// <summary>
		/// Layout scratch values that thisSizeChage sets on each call: cntSize is reused for each
		/// button size and then the whole control size, and btnY and sliderY are the vertical
		/// offsets that centre the buttons or the slider.
		/// </summary>
		private  Size		cntSize;
		private  int		sliderSideMargin = 0;
		private  int		btnY;
		private  int		sliderY;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// ボタン左クラス
		/// </summary>
		public CtmButtonRepair ctmButtonL;
		/// <summary>
		/// ボタン右クラス
		/// </summary>
		public CtmButtonRepair ctmButtonR;
		/// <summary>
		/// スライダークラス
		/// </summary>
		public CtmSlider ctmSlider;

        /// <summary>
        /// Backing value for CtmMultSliderenabled; it mirrors what was last pushed to the three
        /// children, not the control's own Enabled.
        /// </summary>
        private bool ctmMultSliderenabled = true;

        public CtmMultiSlider()
		{
			InitializeComponent();

            this.SetStyle(ControlStyles.UserPaint, true);
            // スタイルをサポート
			SetStyle( ControlStyles.SupportsTransparentBackColor, true );
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            
			// 背景色を指定
			this.BackColor = Color.Transparent;
			// Layout must run after InitializeComponent, because it reads both buttons' ImageStay
			// images, which the designer code assigns.
			thisSizeChage();
		}

		/// <summary>
		/// tab移動順を指定
		/// </summary>
		/// <param name="isDefault">true～通常の移動(スライダー → ボタンR → ボタンL)、false～ボタン移動(ボタンL → スライダー → ボタンR)</param>
		public void SetTabOrder( bool isDefault )
		{
			// Default mode takes both buttons out of tab navigation so only the slider can be
			// tabbed to; the other mode tabs left button, slider, right button.
			if ( isDefault )
			{
				this.ctmButtonL.TabStop = false;
				this.ctmButtonR.TabStop = false;
				this.ctmSlider.TabIndex = 0;
			}
			else
			{
				this.ctmButtonL.TabStop  = true;
				this.ctmButtonR.TabStop  = true;
				this.ctmButtonL.TabIndex = 0;
				this.ctmSlider.TabIndex  = 1;
				this.ctmButtonR.TabIndex = 2;
			}
		}

		#region プロパティ
		/// <summary>
		/// Ctms the m_buttonR_imagestay.
		/// </summary>
		/// <value>The image of ctmButtonR.</value>
		public System.Drawing.Image CtmButtonRstayImage
		{
			get{ return ctmButtonR.ImageStay;}
			set
			{
				// The stay image is also used as the background image, and layout re-runs because
				// a button's size comes from this image.
				this.ctmButtonR.BackgroundImage = ctmButtonR.ImageStay = value;
				thisSizeChage();
			}
		}
		/// <summary>
		/// Ctms the m_buttonR_imagerollover.
		/// </summary>
		/// <value>The image of ctmButtonR.</value>
		public System.Drawing.Image CtmButtonRrolloverImage
		{
			get{return ctmButtonR.ImageRollover;}
			set
			{
				ctmButtonR.ImageRollover = value;
				thisSizeChage();
			}
		}
		/// <summary>
		/// Ctms the m_buttonR_imageclick.
		/// </summary>
		/// <value>The ctm_button R_imageclick.</value>
		public System.Drawing.Image CtmButtonRclickImage
		{
			get{return ctmButtonR.ImageClick;}
			set
			{
				ctmButtonR.ImageClick = value;
				thisSizeChage();
			}
		}
		/// <summary>
		/// Ctms the m_buttonR_nonactive.
		/// </summary>
		/// <value>The ctm_button R_nonactive.</value>
		public System.Drawing.Image CtmButtonRnonactive
		{
			get{return ctmButtonR.ImageNonActive;}
			set
			{
				ctmButtonR.ImageNonActive = value;
				thisSizeChage();
			}
		}

		/// <summary>
		/// Ctms the m_buttonL_imagestay.
		/// </summary>
		/// <value>The Image of ctmButtonL.</value>
		public System.Drawing.Image CtmButtonLstayImage
		{
			get{return ctmButtonL.ImageStay;}
			set
			{
				this.ctmButtonL.BackgroundImage = ctmButtonL.ImageStay = value;
				thisSizeChage();
			}
		}
		/// <summary>
		/// Ctms the m_buttonL_imagerollover.
		/// </summary>
		/// <value>The Image of ctmButtonL.</value>
		public System.Drawing.Image CtmButtonLrolloverImage
		{
			get{ return ctmButtonL.ImageRollover;}
			set
			{
				ctmButtonL.ImageRollover = value;
				thisSizeChage();
			}
		}
		/// <summary>
		/// Ctms the m_buttonL_imageclick.
		/// </summary>
		/// <value>The ctm_button L_imageclick.</value>
		public System.Drawing.Image CtmButtonLclickImage
		{
			get{ return ctmButtonL.ImageClick;}
			set
			{
				ctmButtonL.ImageClick = value;
				thisSizeChage();
			}
		}
		/// <summary>
		/// Ctms the m_buttonL_nonactive.
		/// </summary>
		/// <value>The ctm_button L_nonactive.</value>
		public System.Drawing.Image CtmButtonLnonactive
		{
			get{ return ctmButtonL.ImageNonActive;}
			set
			{
				ctmButtonL.ImageNonActive = value;
				thisSizeChage();
			}
		}
        /// <summary>
        /// Ctms the m_mult slider enabled.
        /// </summary>
        /// <value><c>true</c> if [ctm_mult slider enabled]; otherwise, <c>false</c>.</value>
        [
        System.ComponentModel.Category( "Behavior" ),
        System.ComponentModel.Description( "Enabled setter/getter." ),
        System.ComponentModel.DefaultValue( true)
        ]
        public bool CtmMultSliderenabled
        {
            get { return ctmMultSliderenabled; }
            set
            {
                // Enables or disables the two buttons and the slider together; the setter does not
                // change this control's own Enabled.
                ctmMultSliderenabled = value;
                ctmButtonL.Enabled = value;
                ctmButtonR.Enabled = value;
                ctmSlider.Enabled = value;
            }
        }

		/// <summary>
		/// スライダーのバックイメージ
		/// </summary>
		public System.Drawing.Image CtmSliderBackimage
		{
			get{return ctmSlider.backimage;}
			set
			{
				ctmSlider.backimage = value;
				thisSizeChage();
			}
		}
		/// <summary>
		/// スライダーmax値の変更
		/// </summary>
		/// <value>The slider_max.</value>
		public int SliderMax
		{
			get{return ctmSlider.Maximum;}
			set
			{
				// LargeChange is recomputed from the new range, so it follows every change of
				// Maximum or Minimum.
				ctmSlider.Maximum = value;
				SetLargeStep();
			}
		}
		/// <summary>
		/// スライダーmin値の変更
		/// </summary>
		/// <value>The slider_min.</value>
		public int SliderMin
		{
			get{return ctmSlider.Minimum;}
			set
			{
				ctmSlider.Minimum = value;
				SetLargeStep();
			}
		}
		/// <summary>
		/// スライダーstep値の変更
		/// </summary>
		/// <value>The slider_step.</value>
		public int SliderStep
		{
			get{return ctmSlider.SmallChange;}
			set{ ctmSlider.SmallChange = value;}
		}
		/// <summary>
		/// スライダーValueの変更
		/// </summary>
		/// <value>The slider_value.</value>
		public int SliderValue
		{
			get{return ctmSlider.Value;}
			// Clamps into range before assigning: with Minimum 0 and Maximum 100, setting 150
			// stores 100 and -5 stores 0.
			set{ ctmSlider.Value = Math.Min(Math.Max(value, ctmSlider.Minimum), ctmSlider.Maximum);}
		}

		/// <summary>
		///	スライダー幅の調整
		/// </summary>
		public int SliderSideMargin
		{
			get{return sliderSideMargin;}
			set
			{
				// Margin is added on both sides of the slider, so it widens the control by twice
				// its value.
				sliderSideMargin = value;
				thisSizeChage();
			}
		}
		#endregion
		/// <summary>
		/// スライダーの目盛りを設定
		/// </summary>
		private void SetLargeStep()
		{
			try
			{
				// One fifth of the summed absolute bounds, using integer division: 0 to 100 gives
				// 20, -10 to 10 gives 4 and 0 to 4 gives 0; if computing or setting the value
				// throws, LargeChange falls back to 3.
				ctmSlider.LargeChange
					= (Math.Abs(ctmSlider.Minimum) + Math.Abs(ctmSlider.Maximum)) / 5;
			}
			catch ( Exception ){ ctmSlider.LargeChange = 3;}
		}
		/// <summary>
		/// コントロールのサイズを調整
		/// </summary>
		private void thisSizeChage()
		{
			// Each button is sized to exactly its stay image, replacing any size set earlier by
			// the designer.
			cntSize.Height	= ctmButtonR.ImageStay.Height;
			cntSize.Width	= ctmButtonR.ImageStay.Width;
			ctmButtonR.Size	= cntSize;
			cntSize.Height	= ctmButtonL.ImageStay.Height;
			cntSize.Width	= ctmButtonL.ImageStay.Width;
			ctmButtonL.Size	= cntSize;
			sliderY = 0;
			btnY = 0;
			// Picks the taller button (the left one on a tie) and compares it with the slider; the
			// taller part sets the control height and the shorter is offset by half the
			// difference. With both buttons 35x34 and the slider 158x19, the height is 34 and
			// sliderY = 17 - 9 = 8.
			if(ctmButtonL.Size.Height < ctmButtonR.Size.Height)
			{
				if(ctmButtonR.Size.Height < ctmSlider.Size.Height)
				{
					cntSize.Height = ctmSlider.Size.Height;
					btnY = ctmSlider.Size.Height / 2 - ctmButtonR.Size.Height / 2;
				}
				else
				{
					cntSize.Height = ctmButtonR.Size.Height;
					sliderY = ctmButtonR.Size.Height / 2 - ctmSlider.Size.Height / 2;
				}
			}
			else
			{
				if(ctmButtonL.Size.Height < ctmSlider.Size.Height)
				{
					cntSize.Height = ctmSlider.Size.Height;
					btnY = ctmSlider.Size.Height / 2 - ctmButtonL.Size.Height / 2;
				}
				else
				{
					cntSize.Height = ctmButtonL.Size.Height;
					sliderY = ctmButtonL.Size.Height / 2 - ctmSlider.Size.Height / 2;
				}
			}
			// Width is both buttons, the slider and the margin twice: 35 + 35 + 158 + 0 = 228 for
			// the sizes above, placing the left button at x 0, the slider at x 35 and the right
			// button at x 193.
			cntSize.Width	= ctmButtonL.Size.Width + ctmButtonR.Size.Width
							+ ctmSlider.Width + sliderSideMargin * 2;
			this.Size = cntSize;
			ctmButtonL.Location = new Point( 0, btnY);
			ctmSlider.Location	= new Point( ctmButtonL.Size.Width + sliderSideMargin, sliderY);
			ctmButtonR.Location = new Point(
                ctmButtonL.Size.Width + sliderSideMargin +
                ctmSlider.Size.Width + sliderSideMargin, btnY);

			this.Invalidate();
		}
		/// <summary>
		/// ボタン右クリック時動作
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void ctmButtonR_Click(object sender, System.EventArgs e)
		{
			// Moves by SliderStep, or by 1 when the step is zero or negative, stopping at Maximum,
			// and only while the value is below Maximum.
			if(ctmSlider.Maximum > ctmSlider.Value)
			{
				ctmSlider.Value	= Math.Min(ctmSlider.Value + ((SliderStep > 0)? SliderStep: 1), ctmSlider.Maximum);
				ctmSlider.Invalidate();
			}
		}
		/// <summary>
		/// ボタン左クリック時動作
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void ctmButtonL_Click(object sender, System.EventArgs e)
		{
			// Mirror of the right button downward: value 3, SliderStep 5 and Minimum 0 give max(3
			// - 5, 0) = 0; a value already at Minimum is left untouched.
			if(ctmSlider.Minimum < ctmSlider.Value)
			{
				ctmSlider.Value = Math.Max(ctmSlider.Value - ((SliderStep > 0)? SliderStep: 1), ctmSlider.Minimum);
				ctmSlider.Invalidate();
			}
		}

		private void ctmButtonR_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Space or Return on the focused right button makes the same clamped step up as a
			// click.
			if ( ( e.KeyCode == Keys.Space ) || ( e.KeyCode == Keys.Return ) )
			{
				if(ctmSlider.Maximum > ctmSlider.Value)
				{
					ctmSlider.Value	= Math.Min(ctmSlider.Value + ((SliderStep > 0)? SliderStep: 1), ctmSlider.Maximum);
					ctmSlider.Invalidate();
				}
			}
		}

		private void ctmButtonL_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Space or Return on the focused left button makes the same clamped step down as a
			// click.
			if ( ( e.KeyCode == Keys.Space ) || ( e.KeyCode == Keys.Return ) )
			{
				if(ctmSlider.Minimum < ctmSlider.Value)
				{
					ctmSlider.Value = Math.Max(ctmSlider.Value - ((SliderStep > 0)? SliderStep: 1), ctmSlider.Minimum);
					ctmSlider.Invalidate();
				}
			}
		}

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtmMultiSlider));
			this.ctmSlider = new CtmSlider();
			this.ctmButtonL = new CtmButtonRepair();
			this.ctmButtonR = new CtmButtonRepair();
			((System.ComponentModel.ISupportInitialize)(this.ctmSlider)).BeginInit();
			this.SuspendLayout();
			// 
			// ctmSlider
			// 
			this.ctmSlider.AutoSize = false;
			this.ctmSlider.BackColor = System.Drawing.Color.Transparent;
			this.ctmSlider.backimage = ((System.Drawing.Image)(resources.GetObject("ctmSlider.backimage")));
			this.ctmSlider.Location = new System.Drawing.Point(16, 91);
			this.ctmSlider.Name = "ctmSlider";
			this.ctmSlider.PnlParent = null;
			this.ctmSlider.Size = new System.Drawing.Size(158, 19);
			this.ctmSlider.TabIndex = 0;
			this.ctmSlider.TickStyle = System.Windows.Forms.TickStyle.None;
			this.ctmSlider.ZeroStart = false;
			// 
			// ctmButtonL
			// 
			this.ctmButtonL.AutoSize = true;
			this.ctmButtonL.BackgroundImage = global::LanveNor.Properties.Resources.Thumb_Small_Stay1;
			this.ctmButtonL.BackgroundImageLayout = ImageLayout.None;
			this.ctmButtonL.bSwitch = false;
			this.ctmButtonL.bSwitchStatus = false;
			this.ctmButtonL.ImageClick = global::LanveNor.Properties.Resources.Thumb_Small_click1;
			this.ctmButtonL.ImageNonActive = global::LanveNor.Properties.Resources.Thumb_Small_non_active1;
			this.ctmButtonL.ImageRollover = global::LanveNor.Properties.Resources.Thumb_Small_rollover1;
			this.ctmButtonL.ImageRolloverOn = null;
			this.ctmButtonL.ImageStay = global::LanveNor.Properties.Resources.Thumb_Small_Stay1;
			this.ctmButtonL.ImageStayOn = null;
			this.ctmButtonL.Location = new System.Drawing.Point(16, 22);
			this.ctmButtonL.Name = "ctmButtonL";
			this.ctmButtonL.Size = new System.Drawing.Size(35, 34);
			this.ctmButtonL.TabStop = false;
			this.ctmButtonL.ToolTipText = null;
			this.ctmButtonL.Click += new System.EventHandler(this.ctmButtonL_Click);
			this.ctmButtonL.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ctmButtonL_KeyDown);
			// 
			// ctmButtonR
			// 
			this.ctmButtonR.AutoSize = true;
			this.ctmButtonR.BackgroundImage = global::LanveNor.Properties.Resources.Thumb_Large_stay1;
			this.ctmButtonR.BackgroundImageLayout = ImageLayout.None;
			this.ctmButtonR.bSwitch = false;
			this.ctmButtonR.bSwitchStatus = false;
			this.ctmButtonR.ImageClick = global::LanveNor.Properties.Resources.Thumb_Large_click1;
			this.ctmButtonR.ImageNonActive = global::LanveNor.Properties.Resources.Thumb_Large_non_active1;
			this.ctmButtonR.ImageRollover = global::LanveNor.Properties.Resources.Thumb_Large_rollover1;
			this.ctmButtonR.ImageRolloverOn = null;
			this.ctmButtonR.ImageStay = global::LanveNor.Properties.Resources.Thumb_Large_stay1;
			this.ctmButtonR.ImageStayOn = null;
			this.ctmButtonR.Location = new System.Drawing.Point(122, 22);
			this.ctmButtonR.Name = "ctmButtonR";
			this.ctmButtonR.Size = new System.Drawing.Size(35, 34);
			this.ctmButtonR.TabStop = false;
			this.ctmButtonR.ToolTipText = null;
			this.ctmButtonR.Click += new System.EventHandler(this.ctmButtonR_Click);
			this.ctmButtonR.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ctmButtonR_KeyDown);
			// 
			// CtmMultiSlider
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.ctmButtonR);
			this.Controls.Add(this.ctmButtonL);
			this.Controls.Add(this.ctmSlider);
			this.DoubleBuffered = true;
			this.Name = "CtmMultiSlider";
			this.Size = new System.Drawing.Size(192, 150);
			((System.ComponentModel.ISupportInitialize)(this.ctmSlider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
