/*
 * Drives a stepper made of left and right arrow buttons around a text label on a background image,
 * showing a value as "n of max", a plain number with a suffix, a rate percentage or a scale
 * percentage. Property setters store a value and call update, which sets which buttons are enabled
 * and then rewrites the label. Button clicks go through HandleButtonActivated, which moves the
 * integer value by TickMarksCount within the bounds, raises StepperValueChanged and refreshes.
 * With m_bIsMwRate set the value runs the other way, with MaxValue <= value <= MinValue, and scale
 * values become powers of two. updateSize picks images and font for the display size and lays out
 * the parts; it runs from AwakeFromNib, on each view frame change and when IconSize is set.
 */
using System;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using AppKit;
using Foundation;
using ObjCRuntime;

namespace LanveNor.Ui.UiParts
{
	/// <summary>
	/// CtmTextStepper
	/// </summary>
	[Foundation.Register ("CtmTextStepperController")]
	public partial class CtmTextStepperController : AppKit.NSViewController
	{
		/// <summary>
		/// Chooses the label format in updateLabel; SCALE has no branch of its own there and takes
		/// the final else branch.
		/// </summary>
		public enum TYPES : uint
		{
			INDEX = 0,
			PLANE,
			SCALE,
			RATE,
		};
		
		// ------------------------------------------------------------
		
		#region -> Field(s)

		private Common.ECharIconSize	m_displaySize;
		/// <summary>
		/// Title colour kept apart from the label so Enabled can restore it after showing gray.
		/// </summary>
		private AppKit.NSColor			m_titleColor;

		private TYPES	m_type 				= TYPES.INDEX;
		
		/// <summary>
		/// Bounds and current integer value; when m_bIsMwRate is set, MinValue is the upper bound
		/// and MaxValue the lower.
		/// </summary>
		private int		m_minValue			= 1;
		private int		m_maxValue			= 100;
		private int		m_value				= 50;
		/// <summary>
		/// Fraction shown by the RATE type (0.25 shows as 25.0); the buttons change m_value, not
		/// this, so the RATE label only changes when FloatValue is set.
		/// </summary>
		private float	m_rate				= 0.00f;
		/// <summary>
		/// Step size for each button click and for the loops in getPrevValueFromRate.
		/// </summary>
		private int		m_numberOfTickMarks = 1;
		private string	m_suffix 			= "";
		
		private bool	m_enabled			= true;
		private bool	m_hidden			= false;
		
		#endregion
		
		#region -> Event Section
		/// <summary>
		/// Raised with null event args, only when a click actually changes m_value.
		/// </summary>
		internal event EventHandler StepperValueChanged;
		#endregion
		
		#region -> Managed Property(s)
		/// <summary>
		/// A plain auto-property, so setting it refreshes nothing until another setter calls
		/// update.
		/// </summary>
		public bool m_bIsMwRate { get; set; }
		#endregion

		#region -> Constructor
		#region Default Constructor
		// Called when created from unmanaged code
		public CtmTextStepperController (IntPtr handle) : base (handle)
		{
			this.Initialize ();
		}

		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public CtmTextStepperController (NSCoder coder) : base (coder)
		{
			this.Initialize ();
		}

		// Call to load from the XIB/NIB file
		public CtmTextStepperController () : base ("CtmTextStepper", NSBundle.MainBundle)
		{
			this.Initialize ();
		}

		/// <summary>
		/// Every constructor runs this; the display-size constructor overwrites m_displaySize only
		/// afterwards, because this method resets it to normal.
		/// </summary>
		private void Initialize ()
		{
			m_type = TYPES.INDEX;

			m_minValue = 1;
			m_maxValue = 100;
			m_value = 50;
			m_rate = 0.00f;
			m_numberOfTickMarks = 1;
			m_suffix = "";
			
			m_enabled = true;
			
			m_bIsMwRate = false;
			
			m_displaySize = Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
			m_titleColor = NSColor.White;
		}
		#endregion
		
		#region Custom Constructor
		//----------------------------------------------------------
		//		Constructor
		//----------------------------------------------------------
		public CtmTextStepperController (Common.ECharIconSize displaySize) : 
			base ("CtmTextStepper", NSBundle.MainBundle)
		{
			this.Initialize ();
			
			m_displaySize = displaySize;
		}
		#endregion
		#endregion
		
		#region -> Properties
		//------------------------------------------------------------
		//
		// Public properties
		//
		//------------------------------------------------------------
		public Common.ECharIconSize IconSize 
		{
			get { return this.m_displaySize; }
			// Reloads the images and font and relays the parts for the new size.
			set { this.m_displaySize = value; this.updateSize (); }
		}

		// Shortcut to the typed NIB
        public new CtmTextStepper View {
			get {
				return (CtmTextStepper) base.View;
			}
		}
		
		public TYPES DisplayType
		{
			// Only in m_bIsMwRate mode are the buttons refreshed too; otherwise only the label is
			// rewritten.
			set { m_type = value; if( m_bIsMwRate ){ update(); } else{ updateLabel(); } }
		}
		
		public Int32 MinValue
		{
			get { return m_minValue; }
			set { m_minValue = value; update(); }
		}
		
		public Int32 MaxValue
		{
			get { return m_maxValue; }
			set { m_maxValue = value; update(); }
		}

		public NSColor TextColor
		{
			get { return this.lblTitle.TextColor; }
			// Also stores the colour in m_titleColor so a later Enabled = true brings it back.
			set { this.lblTitle.TextColor = this.m_titleColor = value; this.lblTitle.SetNeedsDisplay(); }
		}

		public NSFont TextFont
		{
			get { return this.lblTitle.Font; }
			set { this.lblTitle.Font = value; this.lblTitle.SetNeedsDisplay(); }
		}
		
		public Int32 IntValue
		{
			get { return m_value; }
			set { m_value = value; update();}
		}
		
		public float FloatValue
		{
			get { return m_rate; }
			set { m_rate = value; update();}
		}
		
		public Int32 TickMarksCount {
			get { return m_numberOfTickMarks; }
			set { m_numberOfTickMarks = value; update();}
		}
		
		public string Suffix 
		{
			set { m_suffix = value; updateLabel(); } 
		}
		
		public bool Enabled
		{ 
			get { return m_enabled; }
			set
			{ 
				// Enabled goes to the buttons only through updateButtons, so a button at its bound
				// stays disabled even when enabled is true.
				m_enabled = value;
				updateButtons();
				
				lblTitle.Enabled = value;
				lblTitle.TextColor = (m_enabled) ? m_titleColor : NSColor.Gray;
			}
		}
		
		public bool Hiddlen {
			get { return this.m_hidden; }
			set { this.m_hidden = value; lblTitle.Hidden = this.m_hidden; }
		}
		
		public bool MouseDownContinuously {
			private get { return this.btnLeft.Continuous; }
			// Setting both buttons continuous makes a held arrow keep firing
			// HandleButtonActivated.
			set { this.btnLeft.Continuous = value; this.btnRight.Continuous = value; }
		}
		#endregion
		
		#region -> Constructor, Dealloc
		//-------------------------------------------------------
		//
		// AwakeFromNib
		//
		//-------------------------------------------------------
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			
			// OnResize calls updateSize whenever the view's frame changes.
			NSNotificationCenter.DefaultCenter.AddObserver (this, new Selector ("OnResize:"), NSView.FrameChangedNotification, View);
			this.updateSize ();
			
			btnLeft.Activated += HandleButtonActivated;
			btnRight.Activated += HandleButtonActivated;
			
			// Shows the initial label and button states once the outlets exist.
			update();
		}
		
		//-------------------------------------------------------
		//
		// Dispose
		//
		//-------------------------------------------------------
		protected override void Dispose (bool disposing)
		{
			// Unhooks the handlers and the observer before the outlets are released, so no click
			// or resize reaches the parts after they are disposed.
			btnLeft.Activated -= HandleButtonActivated;
			btnRight.Activated -= HandleButtonActivated;
			
			NSNotificationCenter.DefaultCenter.RemoveObserver (this);
			this.View.Dispose ();
			this.ReleaseDesignerOutlets ();
			base.Dispose (disposing);
		}
		#endregion
		
		#region -> Sub Routine(s)
		
		//--------------------------------------------------------------------
		//
		// Get Prev Value From Rate
		//
		//--------------------------------------------------------------------
		private Int32 getPrevValueFromRate(System.Object sender)
		{
			// Turns m_rate back into the nearest step index so a RATE click can move from it.
			// Without m_bIsMwRate, rate 2.5 with step 1 ends at 2 for the right button, which then
			// moves to 3, and at 3 for the left button, which moves to 2.
			Int32 retValue = 1;
			
			if( m_bIsMwRate )
			{
				// Starts at index 3 (rate 1/8) and walks to smaller indices. For rate 0.2: at i=3,
				// 0.2 is not below 0.125, so retValue drops to 2; at i=2, 0.2 < 0.25, so the right
				// button gets 3 and moves to 2 (25%), and the left button gets 2 and moves to 3
				// (12.5%).
				retValue = 3;
				
				for(Int32 i=3; i >= this.MaxValue; i -= TickMarksCount)
				{
					Int32 pickerIndex = (Int32)System.Math.Pow(2, i);
					float pickerRateValue = 1/(float)pickerIndex;
					
					if( m_rate < pickerRateValue )
					{
						if( sender == this.btnRight ){ retValue++; }
						break;
					}
					
					retValue--;
				}
			}
			else
			{
				// An exact rate of 1.0 matches neither branch and keeps retValue 1.
				if( m_rate > 1.0f )
				{
					for(Int32 i=2; i <= this.MaxValue; i+=TickMarksCount)
					{
						if( m_rate < i )
						{
							if( sender == this.btnLeft ){ retValue++; }
							break;
						}
						
						retValue++;
					}
				}
				else if( m_rate < 1.0f )
				{
					for(Int32 i=0; i >= this.MinValue; i-=TickMarksCount)
					{					
						// Index i maps to rate 1/(2-i): 0 is 1/2 and -1 is 1/3. For rate 0.4, the
						// right button gets -1 and moves to 0 (50.0); the left button gets 0 and
						// moves to -1 (33.3).
						Int32 pickerIndex = (Int32)(2-i);
						float pickerRateValue = 1/(float)pickerIndex;
						
						if( m_rate > pickerRateValue )
						{
							if( sender == this.btnRight ){ retValue--; }
							break;
						}
						
						retValue--;
					}
				}
			}
			
			return retValue;
		}
		//--------------------------------------------------------------------
		//
		// Handle Button Activated
		//
		//--------------------------------------------------------------------
		void HandleButtonActivated(object sender, EventArgs e)
		{
			if( m_type == TYPES.RATE )
			{
				m_value = getPrevValueFromRate(sender);
			}
			
			// Saved so the event and refresh happen only when a bound check let the value move.
			int tmpValue = m_value;
			
			if( btnLeft == sender )
			{
				if( m_bIsMwRate )
				{
					// Inverted direction: left raises the value but never above MinValue.
					Int32 tempPosterity = m_value + TickMarksCount;
					if( MinValue >= tempPosterity ){ m_value = tempPosterity; }
				}
				else
				{
					Int32 tempPosterity = m_value - TickMarksCount;
					if( MinValue <= tempPosterity ){ m_value = tempPosterity; }
				}
			}
			else if( btnRight == sender )
			{
				if( m_bIsMwRate )
				{
					// Inverted direction: right lowers the value but never below MaxValue.
					Int32 tempPosterity = m_value - TickMarksCount;
					if( tempPosterity >= MaxValue ){ m_value = tempPosterity; }
				}
				else
				{
					Int32 tempPosterity = m_value + TickMarksCount;
					if( tempPosterity <= MaxValue ){ m_value = tempPosterity; }
				}
			}
			
			if( tmpValue != m_value )
			{
				// The event is raised before the controls are refreshed.
				if( null != this.StepperValueChanged ) { this.StepperValueChanged(this, null); }
				update();
			}
		}
		//--------------------------------------------------------------------
		//
		// Update Label
		//
		//--------------------------------------------------------------------
		private void updateLabel()
		{
			if( TYPES.INDEX == m_type )
			{
				lblTitle.StringValue = m_value.ToString() + " of " + this.MaxValue.ToString();
			}
			else if( TYPES.PLANE == m_type )
			{
				lblTitle.StringValue = m_value.ToString() + " " + m_suffix ;
			}
			else if( TYPES.RATE == m_type )
			{
				if( m_bIsMwRate )
				{
					lblTitle.StringValue = string.Format("{0:F1}{1}", m_rate*100f, m_suffix);
				}
				else{
					lblTitle.StringValue = string.Format("{0:F1} {1}", m_rate*100f, m_suffix);
				}
			}
			else
			{
				// Scale display. With m_bIsMwRate, value 2 shows 1/2^2*100 = "25.0" and value -1
				// shows 2^1*100 = "200.0".
				if( m_bIsMwRate )
				{
					if( IntValue < 0 )
					{
						Int32 pickerIndex = System.Math.Abs(IntValue);
						float pickerTestValue = (Int32)System.Math.Pow(2, pickerIndex);
						lblTitle.StringValue = (pickerTestValue*100f).ToString("0.0") + m_suffix;
					}
					else
					{
						Int32 pickerIndex = (Int32)System.Math.Pow(2, IntValue);
						float pickerTestValue = 1/(float)pickerIndex;
						lblTitle.StringValue = (pickerTestValue*100f).ToString("0.0") + m_suffix;
					}
				}
				else
				{
					// Without m_bIsMwRate, values of 1 or more show value*100 (3 gives "300"), and
					// lower values show 1/(2-value)*100 (0 gives "50.0", -1 gives "33.3").
					if( m_value >= 1 )
					{
						lblTitle.StringValue = (m_value*100).ToString() +m_suffix;
					}
					else
					{
						Int32 pickerIndex = (Int32)(2-IntValue);
						float pickerTestValue = 1/(float)pickerIndex;
						lblTitle.StringValue = (pickerTestValue*100f).ToString("0.0") + m_suffix;
					}
				}
			}
		}
		
		//--------------------------------------------------------------------
		//
		// Update Buttons
		//
		//--------------------------------------------------------------------
		private void updateButtons()
		{
			if( TYPES.RATE == m_type )
			{
				if( m_bIsMwRate )
				{
					// Rate bounds as powers of two: MaxValue 3 gives 0.125. Left is allowed while
					// the rate is above the MinValue rate, and right while it is below the
					// MaxValue rate.
					float MaxRate = (float)(1/Math.Pow(2, MaxValue));
					float MinRate = (float)(1/Math.Pow(2, MinValue));
					
					btnLeft.Enabled = (MinRate < m_rate ) ? m_enabled : false;
					btnRight.Enabled = (MaxRate > m_rate ) ? m_enabled : false;
				}
				else
				{
					// Without m_bIsMwRate, the RATE type does no bound check here; the bound
					// checks in HandleButtonActivated still apply.
					btnLeft.Enabled = m_enabled;
					btnRight.Enabled = m_enabled;
				}
			}
			else
			{
				// In inverted mode, left is enabled while the value is below MinValue and right
				// while it is above MaxValue.
				if( m_bIsMwRate )
				{
					btnLeft.Enabled = (MinValue > m_value) ? m_enabled : false;
					btnRight.Enabled = (MaxValue < m_value) ? m_enabled : false;
				}
				else
				{
					btnLeft.Enabled = (MinValue < m_value ) ? m_enabled : false;
					btnRight.Enabled = (MaxValue > m_value ) ? m_enabled : false;
				}
			}
		}
		
		//--------------------------------------------------------------------
		//
		// Update
		//
		//--------------------------------------------------------------------
		private void update()
		{
			// Buttons first, then label; both read the current fields, so each setter stores its
			// field before calling this.
			updateButtons();
			updateLabel();
		}
		
		//--------------------------------------------------------------------
		//
		// OnResize
		//
		//--------------------------------------------------------------------
		[Action ("OnResize:")]
		public void OnResize (NSNotification notification)
		{
			updateSize();
		}
		
		private void updateSize()
		{
			CoreGraphics.CGRect frameToBe = this.View.Frame;
			AppDelegate appDel = NSApplication.SharedApplication.Delegate as AppDelegate;
			
			// Disposes the old background image before replacing it.
			if( null != this.imgBk.Image ) { this.imgBk.Image.Dispose(); }			
			NSFont useFont = null;
			
			// The normal size keeps the label's current font; only the mid and large sizes load
			// the tool-strip font, and only when that font is found.
			switch( m_displaySize )
			{
			    case ECharIconSize.E_CHARICON_SIZE_NORMAL:
			        imgBk.Image = NSImage.ImageNamed("uStrAreaLR_Active.png");
			        appDel.SetupButtonImage(btnLeft, "uArrowL_Stay.png", "uArrowL_Rollover.png", "uArrowL_Click.png", "uArrowL_NonActive.png");
			        appDel.SetupButtonImage(btnRight, "uArrowR_Stay.png", "uArrowR_Rollover.png", "uArrowR_Click.png", "uArrowR_NonActive.png");
			        break;
			    case ECharIconSize.E_CHARICON_SIZE_MID:
			        imgBk.Image = NSImage.ImageNamed("X125_uStrAreaLR_Active.png");
			        appDel.SetupButtonImage(btnLeft, "X125_uArrowL_Stay.png", "X125_uArrowL_Rollover.png", "X125_uArrowL_Click.png", "X125_uArrowL_NonActive.png");
			        appDel.SetupButtonImage(btnRight, "X125_uArrowR_Stay.png", "X125_uArrowR_Rollover.png", "X125_uArrowR_Click.png", "X125_uArrowR_NonActive.png");
					
					useFont = NSFont.FromFontName(CtmToolStrip.kToolStripFontName, CtmToolStrip.kToolStripFontMidSize);
					if( null != useFont ) { lblTitle.Font = useFont; }
			        break;
			    case ECharIconSize.E_CHARICON_SIZE_LARGE:
			        imgBk.Image = NSImage.ImageNamed("X150_uStrAreaLR_Active.png");
			        appDel.SetupButtonImage(btnLeft, "X150_uArrowL_Stay.png", "X150_uArrowL_Rollover.png", "X150_uArrowL_Click.png", "X150_uArrowL_NonActive.png");
			        appDel.SetupButtonImage(btnRight, "X150_uArrowR_Stay.png", "X150_uArrowR_Rollover.png", "X150_uArrowR_Click.png", "X150_uArrowR_NonActive.png");
					
					useFont = NSFont.FromFontName(CtmToolStrip.kToolStripFontName, CtmToolStrip.kToolStripFontLargeSize);
					if( null != useFont ) { lblTitle.Font = useFont; }
			        break;
			}

			// Left button at the origin, right button flush against the right edge.
			btnLeft.SetFrameOrigin(CoreGraphics.CGPoint.Empty);
			btnRight.SetFrameOrigin(new CoreGraphics.CGPoint(frameToBe.Width - btnRight.Frame.Width, 0));
			
			
			// Background and label fill the gap between the buttons and take the left button's
			// height; for a 200-wide view with 20-wide buttons, that is x=20 and width 160.
			CoreGraphics.CGRect newFrame = new CoreGraphics.CGRect( btnLeft.Frame.Width, 0, frameToBe.Width - (btnLeft.Frame.Width + btnRight.Frame.Width), btnLeft.Frame.Height );
			imgBk.Frame = newFrame;
			lblTitle.Frame = newFrame;
		}
		#endregion
	}
}
