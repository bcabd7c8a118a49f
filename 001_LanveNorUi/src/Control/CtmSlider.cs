#nullable disable
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LanveNor.Properties;  // images

namespace LanveNor.Ui.Control
{
	/// <summary>
	/// Summary description for CtmSlider.
	/// </summary>
	public class CtmSlider : TrackBar
	{
		/// <summary>
		/// thumbimg is replaced on every paint by the image for the current state.
		/// </summary>
		private Image thumbimg = Resources.Thumb_Slider_stay1;
		private Image backimg = Resources.Thumb_Slider1;
		private Size imgsize;
		/// <summary>
		/// Track padding in pixels on each side; at Minimum the thumb centre sits at x = 7.
		/// </summary>
		private int side_space = 7;
		/// <summary>
		/// Holds the value after the last snap; OnValueChanged, OnPaint and OnMouseMove compare
		/// against it.
		/// </summary>
		int bvalue;    // previous next value
		int scroll_width;

		// ADD START 2016 5/17 CL FUN-PP2 Change log of display support.
		private bool m_ZeroStart = false;
		private System.Drawing.Bitmap m_ZeroStartImg = Resources.AdjSlider_nonCL_Pal;
        // ADD START 2016 10/20 CL FUN-104 MB button change to LT button.
	    private Panel m_PnlParent;
        // ADD  END  2016 10/20 CL FUN-104 MB button change to LT button.
	    public int iLimitValue = 0; //ADD FUN-PP4
		#region Public Properties

		/// <summary>
		/// Set Zero process ON or OFF
		/// </summary>
		public bool ZeroStart
		{
			get { return m_ZeroStart; }
			set { m_ZeroStart = value; }
		}
        // ADD START 2016 10/20 CL FUN-104 MB button change to LT button.
        /// <summary>
        /// Parent panel
        /// </summary>
        public Panel PnlParent
        {
            get { return m_PnlParent; }
            set { m_PnlParent = value; }
        }
        // ADD  END  2016 10/20 CL FUN-104 MB button change to LT button.
		#endregion


		// ADD  END  2016 5/17 CL FUN-PP2 Change log of display support.

		
		private enum BtmStatus : byte
		{
			Stay = 0,
			Click,
			Rollover
		};

		private BtmStatus btmsts;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		//KEEP START 2017 2/27 CL FUN-PP2 Change log for display PCC Load Error.
		public CtmSlider()
		{
			InitializeComponent();

			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			BackColor = Color.Transparent;
			
			// With the designer size of 158 this gives 158 - 14 = 144.
			scroll_width = this.Size.Width - side_space*2;
		}
		//KEEP START 2017 2/27 CL FUN-PP2 Change log for display PCC Load Error.

		public Image backimage
		{
			get
			{
												return backimg;
			}

			set
			{
												backimg = value;
				// The control is resized to the track plus 14 wide and the track plus half the
				// thumb tall, e.g. a 144 x 8 track with a 20-pixel thumb gives 158 x 18. The value
				// must not be null.
				imgsize.Width = backimg.Width + side_space * 2;
				imgsize.Height = backimg.Height + thumbimg.Height/2;
				this.Size = imgsize;
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			if (backimg != null)
			{
				Graphics g = pe.Graphics;

// ADD START 2016 5/20 CL FUN-PP2 llegal access excludes optimization.
				double percent;
				double space_px;
				Rectangle thumb_rect;

				if (backimg != null)
				{
					// The track is centred on half the thumb height, e.g. 20 / 2 - 8 / 2 = 6.
					Rectangle rect = new Rectangle(side_space, thumbimg.Height / 2 - backimg.Height / 2, backimg.Width, backimg.Height);
					if (m_ZeroStart)
					{
						// ZeroStart draws the alternate image at its own size, 4 pixels lower,
						// instead of stretching backimg to the rectangle.
						g.DrawImage(m_ZeroStartImg, rect.X, rect.Y + 4, m_ZeroStartImg.Size.Width, m_ZeroStartImg.Size.Height);
					}
					else
					{
						g.DrawImage(backimg, rect);
					}
				}


				// Disabled wins over everything; focus wins over the mouse state.
				if (this.Enabled)  // for NonActive
				{
					// ADD START 2016 4/20 CL FUN-PP4 Change for rollover/NonActive/focus for COP control change show.
					if (this.Focused)
					{
						thumbimg = Resources.Thumb_Slider_rollover1;
					}
					else if (btmsts == BtmStatus.Stay)
					{
						thumbimg = Resources.Thumb_Slider_stay1;
					}
					else if (btmsts == BtmStatus.Rollover)
					{
						thumbimg = Resources.Thumb_Slider_rollover1;
					}
					else if (btmsts == BtmStatus.Click)
					{
						thumbimg = Resources.Thumb_Slider_click1;
					}
					// ADD  END  2016 4/20 CL FUN-PP4 Change for rollover/NonActive/focus for COP control change show.
				}
				else
				{
					thumbimg = Resources.Thumb_Slider_NonActive;
				}

				// KEEP START 2016 5/23 CL FUN-PP2 Change log of display support.
				if ((Maximum - Minimum) == 0)
				{
					// Equal Maximum and Minimum would divide by zero, so the thumb is centred
					// instead.
					percent = 0.5;
				}
				else
				{
					// For Minimum 0, Maximum 100, Value 25 and a 144 track, the thumb centre lands
					// at 36 + 7 = 43, with its top fixed at y = 2.
					percent = (double)(Value - Minimum) / (double)(Maximum - Minimum);
				}
				// KEEP  END  2016 5/23 CL FUN-PP2 Change log of display support.

				space_px = backimg.Width * percent;

// MOD START 2016 5/27 CL FUN-PP2 Change log slidebar not display full.
				thumb_rect = new Rectangle((int)space_px - thumbimg.Width / 2 + side_space, 2, thumbimg.Width, thumbimg.Height);
// MOD  END 2016 5/27 CL FUN-PP2 Change log slidebar not display full.
				g.DrawImage(thumbimg, thumb_rect);
// MOD  END 2016 5/20 CL FUN-PP2 llegal access excludes optimization.

				if (Value != bvalue)
				{
					// If Value moved since the last snap, the snapping runs now, with null event
					// arguments.
					this.OnValueChanged(null); // trigger event
				}
			}
			else
			{
				base.OnPaint(pe);
			}
		}
		// KEEP  END  2016 3/11 CL FUN-PP2 Rebuild make files for RollOver solve.

		protected Bitmap CopyBitmap(Bitmap source, Rectangle part)
		{
			// Returns a new bitmap of part's size holding that region of source; the caller owns
			// it.
			Bitmap dest = new Bitmap(part.Width, part.Height);
			Graphics g = Graphics.FromImage(dest);
			g.DrawImage(source, 0, 0, part, GraphicsUnit.Pixel);
			g.Dispose();
			return dest;
		}

		// ADD START 2016 4/20 CL FUN-PP4 Change for rollover/NonActive/focus for COP control change show.
		/// <summary>
		/// Set image for MouseDown.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// Any button sets the click state, but only the left button repaints at once.
			btmsts = BtmStatus.Click;
			if (e.Button == MouseButtons.Left)
			{
				this.Invalidate();
			}
		}

		/// <summary>
		/// Set image for MouseEnter.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			btmsts = BtmStatus.Rollover;
			this.Invalidate();
		}

		/// <summary>
		/// Set image for MouseMove.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// While dragging, a moved value repaints and is snapped right away.
			if (Value != bvalue)
			{
				this.Invalidate();
				this.OnValueChanged(null); // trigger event
			}
		}

		/// <summary>
		/// Set image for MouseUp.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			btmsts = BtmStatus.Rollover;
			this.Invalidate();
		}

		/// <summary>
		/// Set image for MouseLeave.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			btmsts = BtmStatus.Stay;
			this.Invalidate();
		}
		// ADD  END  2016 4/20 CL FUN-PP4 Change for rollover/NonActive/focus for COP control change show.

		protected override void OnValueChanged(EventArgs e)
		{
			// SmallChange is forced to at least 1 before it is used as a divisor.
			if (this.SmallChange <= 0)
			{
				this.SmallChange = 1;
			}
			// A value of 0 is never snapped.
			if (Value != 0)
			{

				int sign = Math.Sign(Value - bvalue);
				// Snaps toward zero to a multiple of SmallChange, e.g. step 5 turns 13 into 10 and
				// -13 into -10.
				int v = (Value / SmallChange) * SmallChange;
				if (v != bvalue)
				{
					Value = v;
				}
				else
				{
					// If snapping lands back on the previous value, step one SmallChange in the
					// direction moved, e.g. 10 to 12 becomes 15. Assigning Value re-enters this
					// method through the TrackBar setter.
					Value = Math.Min(Maximum, Math.Max(Minimum, ((bvalue + sign * SmallChange) / SmallChange) * SmallChange));
				}
			}
			// Recorded only after snapping, so later comparisons see the snapped value.
			bvalue = Value;	


			base.OnValueChanged(e);
		}

		/// <summary>
		/// Not calling the base keeps the wheel from changing Value.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// mouse wheel is ignored
		}
		/// <summary>
		/// This hides TrackBar.Value rather than overriding it. Non-zero iLimitValue caps
		/// assignments, e.g. a limit of 80 turns 95 into 80, and 0 means no cap. Sets made through
		/// a TrackBar reference, or by TrackBar itself, bypass the cap.
		/// </summary>
		public int Value
		{
			get { return base.Value; }
			set
			{
				//ADD START FUN-PP4
				if (iLimitValue != 0)
				{
					if (iLimitValue >= value)
					{
						base.Value = value;
					}
					else
					{
						base.Value = iLimitValue;
					}
				}
				else
				{
					base.Value = value;
				}
				//ADD END FUN-PP4
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			if (thumbimg != null)
			{
				thumbimg.Dispose();
			}
			if (backimg != null)
			{
				backimg.Dispose();
			}
			if (m_ZeroStartImg != null)
			{
				m_ZeroStartImg.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// CtmSlider
			// 
			this.AutoSize = false;
			this.Size = new System.Drawing.Size(158, 22);
			this.TickStyle = System.Windows.Forms.TickStyle.None;
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
