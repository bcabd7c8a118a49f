/*
 * Drives a slider flanked by minus and plus buttons, with a title field and a value label. Button
 * clicks come either from the buttons' own mouse-down events or from the plus/minus events of the
 * hosting CtmMultiSlider view. All of them go through HandleButtonActivated, which moves the
 * slider one tick step, refreshes the label and raises SliderValueChanged. Dragging the slider
 * reaches ValueChanged through its action instead. The label shows the slider value divided by
 * Den, formatted with Format. Outlets are only connected once the nib loads, so properties that
 * touch the slider or buttons need AwakeFromNib to have run first.
 */
using System;

using Foundation;
using AppKit;

using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Control
{
    [Register("CtmMultiSliderController")]
    public class CtmMultiSliderController : NSViewController
    {
        public enum TYPES : uint {
            PLUSMINUS   =   0,
            ARROW       =   1,
        }
        /// <summary>
        /// Selects the button image set; any value other than PLUSMINUS gets the arrow images.
        /// </summary>
        private TYPES m_type;
        private LanveNor.Common.EAdjustmentParameters m_id;
        /// <summary>
        /// Divisor applied to the slider value before it is shown; Initialize leaves it at 0 until
        /// Den is set.
        /// </summary>
        private int m_den;
        /// <summary>
        /// Title color from the last Title lookup, restored whenever the control is re-enabled;
        /// while null, the field keeps whatever color it already has.
        /// </summary>
        private NSColor m_titleColor;
        private bool _bUseValueLabel    =   true;
		private string _Format = "0.0";

        [Outlet]
        private CtmButton btnMinus { get; set; }

        [Outlet]
        private CtmButton btnPlus { get; set; }

        [Outlet]
        private CtmSlider slider { get; set; }

        [Outlet]
        private NSTextField textFiledTitle { get; set; }

        [Outlet]
        private NSTextField textFiledValue { get; set; }

		/// <summary>
		/// Raised with null event args after a drag or a button or plus/minus step; not raised when
		/// IntValue is set in code.
		/// </summary>
		internal event EventHandler SliderValueChanged;
        
        #region Constructors

        // Called when created from unmanaged code
        public CtmMultiSliderController(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public CtmMultiSliderController(NSCoder coder) : base(coder)
        {
            Initialize();
        }
		// Call to load from the XIB/NIB file
		public CtmMultiSliderController() : base ("CtmMultiSlider", NSBundle.MainBundle)
        {
            Initialize();
        }
        void Initialize ()
        {
            m_type = TYPES.PLUSMINUS;
            m_id = 0x00000000;
            m_den = 0;
        }
        #endregion
		//strongly typed view accessor
		public new CtmMultiSlider View {
			get {
				return (CtmMultiSlider)base.View;
			}
		}
        public override void AwakeFromNib ()
        {
            base.AwakeFromNib ();
            SetupButtonImage();
            // The slider snaps to tick marks, so button steps and drags land on the same
            // positions.
            this.slider.AllowsTickMarkValuesOnly = true;
            this.btnMinus.HandleButtonMouseDown += new EventHandler(HandleButtonActivated);
            this.btnPlus.HandleButtonMouseDown += new EventHandler(HandleButtonActivated);
            this.textFiledValue.StringValue = "";
            
            // The hosting view's plus/minus events go through wrappers that pass the matching
            // button as sender, so one handler serves both input paths.
            this.View.HandleButtonActivatedPlus += new EventHandler(HandleButtonActivatedPlus);
            this.View.HandleButtonActivatedMinus += new EventHandler(HandleButtonActivatedMinus);
            // Mouse-down on the slider is forwarded to the view, the same notification
            // HandleButtonActivated sends after each step.
            this.slider.HandleMouseDown += this.View.HandleChildSliderMouseDown;


        }
        protected override void Dispose (bool disposing)
        {
            // Handlers are unhooked only when the view is loaded, since reading View on an
            // unloaded controller would load the nib just to tear it down.
            if ( disposing && null != this.slider && this.ViewLoaded ) {
                if ( null != this.btnMinus ) {
                    this.btnMinus.HandleButtonMouseDown -= HandleButtonActivated;
                }
                if ( null != this.btnPlus ) {
                    this.btnPlus.HandleButtonMouseDown -= HandleButtonActivated;
                }
                this.View.HandleButtonActivatedPlus -= HandleButtonActivatedPlus;
                this.View.HandleButtonActivatedMinus -= HandleButtonActivatedMinus;
                // Clearing target and action stops the slider from sending ValueChanged: to this
                // controller after it is disposed.
                this.slider.Target = null;
                this.slider.Action = null;

                this.slider.HandleMouseDown -= this.View.HandleChildSliderMouseDown;
                this.View.Dispose();
            }
            if ( disposing ) {
                ReleaseDesignerOutlets ();
            }
            
            base.Dispose (disposing);
        }
        #region Common Methods
        public void sliderEnabled (bool enable)
        {
            Enabled = enable;
        }
		#endregion
		[Action("ValueChanged:")]
		private void ValueChanged(NSObject sender)
        {
            updateValueLabel();
            if (null != SliderValueChanged)
            {
                SliderValueChanged(this, null);
            }
        }
        private void ReleaseDesignerOutlets()
        {
            if ( null != this.slider ) {
                this.slider.Dispose();
                this.slider = null;
            }
            if ( null != this.textFiledTitle ) {
                this.textFiledTitle.Dispose();
                this.textFiledTitle = null;
            }
            if ( null != this.textFiledValue ) {
                this.textFiledValue.Dispose();
                this.textFiledValue = null;
            }
            if ( null != this.btnMinus ) {
                this.btnMinus.Dispose();
                this.btnMinus = null;
            }
            if ( null != this.btnPlus ) {
                this.btnPlus.Dispose();
                this.btnPlus = null;
            }
        }
        /// <summary>
        /// Changing the type re-applies the images and forces both buttons to redraw; the buttons
        /// must already be loaded.
        /// </summary>
        public TYPES ButtonType {
			set {
                m_type = value;
                SetupButtonImage ();
                this.btnMinus.SetNeedsDisplay();
                this.btnPlus.SetNeedsDisplay();
            }
        }
        public LanveNor.Common.EAdjustmentParameters Id {
            get   { return m_id; }
            set { m_id = value; }
        }
        public int Den {
            get   { return m_den; }
            set { m_den = value; }
        }
        public bool Enabled {
            get 
            {
               return this.slider.Enabled;
            }
            set 
            {
                // Acts only when the enabled state actually changes, so repeated calls leave
                // colors and visibility alone. While disabled, the value label is hidden and the
                // title turns gray; re-enabling restores the stored title color if one exists.
                if( (this.slider.Enabled ? 1 : 0) != (value ? 1 : 0) )
                {
                    this.slider.Enabled = value;
                    this.btnMinus.Enabled = value;
                    this.btnPlus.Enabled = value;
                    this.textFiledValue.Hidden = !value;
                    if( (null != m_titleColor) && this.slider.Enabled){
                        this.textFiledTitle.TextColor = m_titleColor;
                    }
                    if (!this.slider.Enabled){
                        this.textFiledTitle.TextColor = NSColor.Gray;
                    }
                }
            }
        }

        public override string Title
        {
            set
            {
                // Cleared first, so a key with no lookup result leaves an empty title rather than
                // the previous text.
                this.textFiledTitle.StringValue = "";
                // The value is a lookup key; the shown text, font and color all come from the
                // returned data.
                StringTxtData stringTxt = LanveNor.Ui.Utilities.Utility.GetStringTxt4Control(value);
                if (null != stringTxt)
                {
                    this.textFiledTitle.StringValue = stringTxt.Text;
                    this.textFiledTitle.Font = stringTxt.StringFont;
                    m_titleColor = stringTxt.StringColor;
                    // Same color rule as Enabled, so a title set while disabled stays gray until
                    // the control is re-enabled.
                    if ((null != m_titleColor) && this.slider.Enabled)
                    {
                        this.textFiledTitle.TextColor = m_titleColor;
                    }
                    if (!this.slider.Enabled)
                    {
                        this.textFiledTitle.TextColor = NSColor.Gray;
                    }
                }

            }
        }
        public int IntValue
		{
			get { return this.slider.IntValue; }
			set
			{
				 // Setting the slider in code does not send its action, so the label is refreshed
				 // here and SliderValueChanged is not raised.
				 this.slider.IntValue = value;
				 updateValueLabel();
			}
		}
		public int MinValue
		{
			get { return (int)this.slider.MinValue ; }
			set
			{
				if( this.slider.MinValue != value )
				{
					this.slider.MinValue = (Double)value;
				}
			}
		}
		public int MaxValue
		{
			get { return (int)this.slider.MaxValue; }
			set
			{
                if (this.slider.MaxValue != value)
                {
                    this.slider.MaxValue = (Double)value;
                }
			}
		}
        public int TickMarksCount
        {
            set
            {
                if (this.slider.TickMarksCount != value)
                {
                    this.slider.TickMarksCount = (nint)value;
                }
            }
        }		
        /// <summary>
        /// Read only when the label is refreshed; when false, the next refresh clears the label
        /// text.
        /// </summary>
        public Boolean bUseValueLabel {
            set {
               _bUseValueLabel = value;
            }
        }
        public string Format{
                    set {
                        _Format = value;
                    }
                } 
                        /// <summary>
                        /// Each button gets stay, rollover and click images through the application
                        /// delegate, so this relies on NSApplication's delegate being an
                        /// AppDelegate.
                        /// </summary>
                        private void SetupButtonImage()
        {
			AppDelegate appDelegate = NSApplication.SharedApplication.Delegate as AppDelegate;
			if( TYPES.PLUSMINUS == m_type ) {
	            appDelegate.SetupButtonImage(this.btnMinus, "Slider_Minus_Pal_Stay.png", "Slider_Minus_Pal_rollover.png", "Slider_Minus_Pal_click.png", "");
	            appDelegate.SetupButtonImage(this.btnPlus, "Slider_Plus_Pal_Stay.png", "Slider_Plus_Pal_rollover.png", "Slider_Plus_Pal_click.png", "");
			} else {
	            appDelegate.SetupButtonImage(this.btnMinus, "ArrowBtnL_Guide_Stay.png", "ArrowBtnL_Guide_rollover.png", "ArrowBtnL_Guide_click.png", "");
	            appDelegate.SetupButtonImage(this.btnPlus, "ArrowBtnR_Guide_Stay.png", "ArrowBtnR_Guide_rollover.png", "ArrowBtnR_Guide_click.png", "");
			}
        }
        private void updateValueLabel()
		{
			if( this._bUseValueLabel )
			{
                // Example: FloatValue 25, Den 10 and the default Format "0.0" give "2.5"; the text
                // that remains is the one formatted with _Format.
                this.textFiledValue.StringValue = (this.slider.FloatValue/Den).ToString("0.0");
                this.textFiledValue.StringValue = (this.slider.FloatValue/Den).ToString(this._Format);
			}
			else
			{
				this.textFiledValue.StringValue = "";
			}
		}
        private void HandleButtonActivated(object sender, EventArgs e)
        {
            // Ignored while disabled; this check also covers the plus/minus view events.
            if( !Enabled ) { return ; }
            
            // Direction is chosen by comparing the sender with the two button outlets; any other
            // sender leaves the value unchanged but still refreshes the label and raises the
            // event.
            if (this.btnMinus == sender)
            {
                // The step is the integer range divided by the number of tick intervals. For
                // example, min 0, max 100 and 11 ticks give 100/10 = 10; with 8 ticks, 100/7
                // truncates to 14.
                this.slider.IntValue -= (int)(this.slider.MaxValue - this.slider.MinValue)/((int)this.slider.TickMarksCount-1);
            }
            else if (this.btnPlus == sender)
            {
                this.slider.IntValue += (int)(this.slider.MaxValue - this.slider.MinValue)/((int)this.slider.TickMarksCount-1);
            }
            
            updateValueLabel();
            
            if (null != SliderValueChanged)
            {
                SliderValueChanged(this, null);
            }

            // Tells the hosting view the slider was touched, as a real mouse-down on the slider
            // would.
            this.View.HandleChildSliderMouseDown(this, null);
        }
        private void HandleButtonActivatedPlus(object sender, EventArgs e)
        {
            if (!Enabled) { return; }
            HandleButtonActivated(this.btnPlus, e);
        }
        private void HandleButtonActivatedMinus(object sender, EventArgs e)
        {
            if (!Enabled) { return; }
            HandleButtonActivated(this.btnMinus, e);
        }
    }
}
