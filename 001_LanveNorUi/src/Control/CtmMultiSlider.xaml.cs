/*
 * Wraps a platform slider with a native overlay for editing one adjustment parameter, chosen
 * through Id. Id also sets den, the divisor between the integer a caller passes to IntValue and
 * the slider's own Value. Once the handler exists, OnHandlerChanged rounds the track, adds a white
 * circular indicator and installs tap and pan recognizers that move the value directly;
 * ValueChanged then refreshes the value label and the indicator position. Plus/minus buttons,
 * arrow keys and reset also change the value, mostly after raising SliderDragging. PressesBegan
 * and PressesEnded start and stop a repeat timer on sbSpinButtonPlus for held arrow keys.
 */
using System.Runtime.CompilerServices;
using CoreAnimation;
using CoreGraphics;
using UIKit;
using System;
using Microsoft.Maui.Platform;
using LanveNor.Common;

namespace LanveNor.Ui.Control
{
    public partial class CtmMultiSlider : ContentView
        {
        /// <summary>
        /// Touch location from the previous pan step. Each Changed step measures its movement from
        /// here and then overwrites it, so a drag is applied in small increments.
        /// </summary>
        private CGPoint previousTouchPosition;
        /// <summary>
        /// White 15-point circle drawn on the native slider's layer. It is created in
        /// OnHandlerChanged, so it is null before the handler attaches, which ValueChanged checks
        /// for.
        /// </summary>
        private CALayer indicator;
        /// <summary>
        /// Divisor set through Id: 100 for exposure, 1 for the tone parameters, 10 for white
        /// balance. Other parameters leave it unchanged from its starting value of 0.
        /// </summary>
        private Int32 den;

        internal event EventHandler SliderValueChanged;
        /// <summary>
        /// Raised before the value moves from a tap, pan step, button press or key, and by
        /// HandleButtonActivated on its own.
        /// </summary>
        internal event CtmMultiSliderDraggingHandler SliderDragging;

        #region properties
        /// <summary>
        /// Stores the type and reloads the button images; only TYPE__PLUSMINUS assigns images in
        /// SetupButtonImage.
        /// </summary>
        public CtmMultiSlider.TYPES ButtonType
            {
            set
                {
                type = value;
                SetupButtonImage();
                }
            }

        /// <summary>
        /// Sets den before storing idParameter, so Id must be assigned before IntValue or any key
        /// handling, which read both. For example, exposure gives den 100, so IntValue 150 becomes
        /// slider value 1.5.
        /// </summary>
        public EAdjustmentParameters Id
            {
            set
                {
                switch(value)
                    {
                    default: break;
                    case EAdjustmentParameters.EAJP_TONE_EXPOSURE:          // -2.0 .... 2.0
                        {
                        this.Den = 100;
                        break;
                        }
                    case EAdjustmentParameters.EAJP_TONE_CONTRAST:          // -100 .... 100
                        {
                        this.Den = 1;
                        break;
                        }

                    case EAdjustmentParameters.EAJP_TONE_SHADOWS:           // -100 .... 100
                    case EAdjustmentParameters.EAJP_TONE_MIDTONES:          // -100 .... 100
                    case EAdjustmentParameters.EAJP_TONE_HIGHLIGHTS:        // -100 .... 100
                    case EAdjustmentParameters.EAJP_TONE_WHITES:            // -100 .... 100
                    case EAdjustmentParameters.EAJP_TONE_BLACKS:            // -100 .... 100
                    case EAdjustmentParameters.EAJP_TONE_CLARITY:           // -100 .... 100
                    case EAdjustmentParameters.EAJP_TONE_TEXTURE:           // -100 .... 100
                    case EAdjustmentParameters.EAJP_TONE_DEHAZE:            // -100 .... 100
                        {
                        this.Den = 1;
                        break;
                        }

                    case EAdjustmentParameters.EAJP_WHITEBALANCE_TEMPERATURE:  // -100 .... 100
                    case EAdjustmentParameters.EAJP_WHITEBALANCE_TWIN:      // -100 .... 100
                        {
                        this.Den = 10;
                        break;
                        }
                    }
                idParameter = value;
                }
            }

        public int Den { set { den = value; } }

        /// <summary>
        /// Also dims the whole layout to half opacity while disabled.
        /// </summary>
        public Boolean Enabled
            {
            set
                {
                base.IsEnabled = value;
                AbsLayout.Opacity = value ? 1.0 : 0.5;
                }
            }

        /// <summary>
        /// Value 0 turns on every gesture recognizer of the native slider view, and any other value
        /// turns them all off. The slider handler must already exist, since its PlatformView is
        /// read.
        /// </summary>
        public new Int32 Dragging
            {
            set
                {
                UIView view = (UIView)slider.Handler.PlatformView;
                foreach (var gestureRecognizer in view.GestureRecognizers) gestureRecognizer.Enabled = value.Equals(0);
                }
            }
        #endregion properties

        #region methods
        /// <summary>
        /// InitializeComponent has to run first, because Initialize (reached through AwakeFromNib)
        /// and the subscriptions below use the child views it creates.
        /// </summary>
        public CtmMultiSlider()
            {
            InitializeComponent();

            this.HandlerChanged += OnHandlerChanged;
            this.AwakeFromNib();

            slider.ValueChanged += ValueChanged;

            slider.DragStarted += HandleChildSliderMouseDown;
            }

        /// <summary>
        /// Besides setting minimum sizes, enables plus and minus only when the app property
        /// SIO_QueueConnected holds true; the property is read once, at construction.
        /// </summary>
        private void Initialize()
            {
            // force minimum size
            MinimumHeightRequest = 24.0;
            MinimumWidthRequest = 24;

            btnPlus.IsEnabled = (Boolean)Application.Current.Properties["SIO_QueueConnected"];
            btnMinus.IsEnabled = (Boolean)Application.Current.Properties["SIO_QueueConnected"];
            }

        /// <summary>
        /// Runs when a thumb drag starts and clears the indicator layer's own background; its white
        /// sublayer is left as it is.
        /// </summary>
        public void HandleChildSliderMouseDown(Object sender, EventArgs e)  => indicator.BackgroundColor = UIColor.Clear.CGColor;
        
        /// <summary>
        /// Builds the overlay from the slider's platform view. The first layer and its first
        /// sublayer get corner radius 2, and the indicator is masked to a circle of radius 7.5
        /// centred at (7.5, 7.5), matching its 15x15 white sublayer.
        /// </summary>
        private void OnHandlerChanged(Object sender, EventArgs evt)
            {
            var slider = (UIView)this.slider.Handler.PlatformView;
            var track = slider.Layer.Sublayers![0];
            track.CornerRadius = 2;

            var tg = track.Sublayers![0];
            tg.CornerRadius = 2;

            indicator = new CALayer();
            indicator.SetNeedsLayout();

            CGPath path = new ();
            path.AddArc(7.5f, 7.5f, 7.5f, 0, 2 * 3.14159265359f, true);
            CAShapeLayer mask = new ();
            mask.Path = path;
            indicator.Mask = mask;

            indicator.AddSublayer(new CALayer
            {
                BackgroundColor = Color.FromRgb(255, 255, 255).ToCGColor(),
                Bounds = new CGRect(0, 0, 15, 15)
                });
            slider.Layer.AddSublayer(indicator);

            // Taps on the bare track, not on its subviews, jump the value. The fraction f = (x -
            // w/2) / (width - w), with w the indicator width, interpolates between Minimum and
            // Maximum. For example, Minimum -100, Maximum 100 and f 0.75 give 0.75*100 +
            // (-100)*0.25 = 50.
            var tapGestureRecognizer = new UITapGestureRecognizer(v =>
            {
                var tapLocation = v.LocationInView(slider);

                UIView clickView = slider.HitTest(tapLocation, null);

                if (clickView == slider)
                {
                    var newOrigin = tapLocation.X - indicator.Bounds.Width / 2;

                    var deltaOrigin = (float)(newOrigin / (this.slider.Width - indicator.Bounds.Width));
                    var delta = deltaOrigin * this.slider.Maximum + (this.slider.Minimum * (1 - deltaOrigin));

                    if (SliderDragging != null)
                        SliderDragging(this, EventArgs.Empty);

                    this.slider.Value = delta;
                }
            });

            slider.AddGestureRecognizer(tapGestureRecognizer);

            // Keeps the indicator at the value's share of the width when the slider is resized,
            // vertically centred. For example, value 50 on -100..100 gives ratio 0.75, three
            // quarters across.
            this.slider.SizeChanged += (s, e) =>
                {
                var ratio = (this.slider.Value - this.slider.Minimum) / (this.slider.Maximum - this.slider.Minimum);

                indicator.Position = new CGPoint
                    {
                    X = slider.Bounds.Width * ratio,
                    Y = slider.Bounds.Height / 2
                    };
            };
            slider.Layer.AddSublayer(indicator);

            // A drag moves the value by Maximum times the share of the width moved since the last
            // step. On a 200-point track with Maximum 100, moving 20 points right adds 10, and
            // moving left subtracts.
            UIPanGestureRecognizer panGestureRecognizer = new(v =>
            {
                switch (v.State)
                    {
                    case UIGestureRecognizerState.Began:
                        previousTouchPosition = v.LocationInView(slider);
                        break;

                    case UIGestureRecognizerState.Changed:
                        var currentTouchPosition = v.LocationInView(slider);
                        var delta = (float)(currentTouchPosition.X - previousTouchPosition.X);

                        if (SliderDragging != null)
                            SliderDragging(this, EventArgs.Empty);

                        this.slider.Value += this.slider.Maximum * (delta / slider.Bounds.Width);

                        previousTouchPosition = currentTouchPosition;

                        break;

                    case UIGestureRecognizerState.Failed:
                    case UIGestureRecognizerState.Ended:
                    case UIGestureRecognizerState.Cancelled:
                        break;
                    }
            });

            // Once the pan is recognized, the slider view receives a cancel for those touches,
            // leaving the drag to this recognizer.
            panGestureRecognizer.CancelsTouchesInView = true;

            slider.AddGestureRecognizer(panGestureRecognizer);
            }

        public void AwakeFromNib()
            {
            Initialize();
            }

        /// <summary>
        /// When disposing, disconnects the platform handlers of the child views, skipping null
        /// ones.
        /// </summary>
        protected void Dispose(Boolean disposing)
            {
            if (disposing)
                {
                imgBk.Handler?.DisconnectHandler();
                AbsLayout.Handler?.DisconnectHandler();
                textFiledTitle.Handler?.DisconnectHandler();
                textFiledValue.Handler?.DisconnectHandler();
                btnPlus.Handler?.DisconnectHandler();
                btnMinus.Handler?.DisconnectHandler();
                slider.Handler?.DisconnectHandler();
                }
            }

        public void sliderEnabled(Boolean enable)
            {
            this.slider.IsEnabled = enable;
            }
            
        /// <summary>
        /// Toggles only the first recognizer in the native view's list, whereas Dragging switches
        /// all of them.
        /// </summary>
        public Boolean EnabledDraggingEvent
            {
            set
                {
                var slider = (UIView)this.slider.Handler.PlatformView;
                slider.GestureRecognizers[0].Enabled = value;
                }
            }

        public new String Title
            {
            set
                {
                textFiledTitle.Text = value;
                }
            }

        public new String ToolTip
            {
            set
                {
                this.SetValue(ToolTipProperties.TextProperty, value);
                }
            }

        public void setImage(String path)
            {
            imgBk.Source = path;
            }

        /// <summary>
        /// Converts an integer to the slider value by parameter. Exposure and white balance divide
        /// by den using decimal, so 150 with den 100 gives exactly 1.5, and 35 with den 10 gives
        /// 3.5. Tone parameters and the fallback use the integer as is. den must be nonzero for the
        /// dividing cases, since decimal division by zero throws, so Id must be set first.
        /// </summary>
        public Int32 IntValue
            {
            set
                {
                switch (idParameter)
                    {
                    default:
                        {
                        this.slider.Value = (Double)value;
                        break;
                        }

                    case EAdjustmentParameters.EAJP_TONE_EXPOSURE:          // -2.0 .... 2.0
                        {
                        Decimal dcs = (Decimal)value / (Decimal)this.den;
                        this.slider.Value = (Double)dcs;
                        break;
                        }

                    case EAdjustmentParameters.EAJP_TONE_CONTRAST:          // -100 .... 100

                    case EAdjustmentParameters.EAJP_TONE_SHADOWS:           // -100 .... 100
                    case EAdjustmentParameters.EAJP_TONE_MIDTONES:          // -100 .... 100
                    case EAdjustmentParameters.EAJP_TONE_HIGHLIGHTS:        // -100 .... 100
                    case EAdjustmentParameters.EAJP_TONE_WHITES:            // -100 .... 100
                    case EAdjustmentParameters.EAJP_TONE_BLACKS:            // -100 .... 100
                    case EAdjustmentParameters.EAJP_TONE_CLARITY:           // -100 .... 100
                    case EAdjustmentParameters.EAJP_TONE_TEXTURE:           // -100 .... 100
                    case EAdjustmentParameters.EAJP_TONE_DEHAZE:            // -100 .... 100
                        {
                        this.slider.Value = value;
                        break;
                        }

                    case EAdjustmentParameters.EAJP_WHITEBALANCE_TEMPERATURE:  // -100 .... 100
                    case EAdjustmentParameters.EAJP_WHITEBALANCE_TWIN:      // -100 .... 100
                        {
                        Decimal dcs = (Decimal)value / (Decimal)this.den;
                        this.slider.Value = (Double)dcs;
                        break;
                        }
                    }
                }
            }

        public int MinValue { set => slider.Minimum = (Double)value; }
        public int MaxValue { set => slider.Maximum = (Double)value; }

        public void SetValues(Int32 max, Int32 min, Int32 step)
            {
            slider.Minimum = (Double)min;
            slider.Maximum = (Double)max;
            }

        /// <summary>
        /// Adds one container layer of tick marks below the track, each 2 wide and 5 tall, anchored
        /// at the bottom centre; a count of 3 uses bounds origin y 25, other counts 12. Ticks sit
        /// at width/(value-1)*index, with index stepping by max(1, value/2). A count of 3 gives
        /// indices 0, 1, 2 and a count of 5 gives 0, 2, 4; both place ticks left, middle and right.
        /// The handler must already exist.
        /// </summary>
        public Int32 TickMarksCount
            {
            set
                {
                var slider = (UIView)this.slider.Handler.PlatformView;
                var counter = new CALayer();
                var path = value.Equals(3) ? new CGRect(0, 25, 2, 5) : new CGRect(0, 12, 2, 5);
                counter.AnchorPoint = new CGPoint(0.5, 1.0);
                counter.Bounds = path;

                for (Int32 index = 0; index < value; )
                    {
                    var aLayer = new CALayer
                        {
                        Bounds = path,
                        Position = new CGPoint(slider.Bounds.Width / (value - 1) * index, slider.Bounds.Height + 5),
                        BackgroundColor = Color.FromRgb(94, 94, 92).ToCGColor()
                        };
                    // Each tick is added inside its own transaction with a one-second animation
                    // duration.
                    CATransaction.Begin();
                    CATransaction.AnimationDuration = 1.0;
                    counter.AddSublayer(aLayer);
                    CATransaction.Commit();
                    slider.Layer.AddSublayer(counter);
                    index = index + Math.Max(1, value / 2);
                    }
                }
            }

        public bool bUseValueLabel { set => textFiledValue.IsVisible = value; }
        public new string Format { set => textFiledValue.Text = value; }

        /// <summary>
        /// Other types leave the button sources unchanged.
        /// </summary>
        private void SetupButtonImage()
            {
            if (type == TYPES.TYPE__PLUSMINUS)
                {
                btnPlus.Source = "small_plus_nor";
                btnMinus.Source = "small_minus_nor";
                }
            }

        /// <summary>
        /// Shows the value in the same integer units IntValue takes. Exposure multiplies by 100
        /// (1.5 shows 150), tone values are rounded by the "0" format, and white balance multiplies
        /// by den (3.5 with den 10 shows 35). Other parameters leave the text unchanged.
        /// </summary>
        private void updateValueLabel()
            {
            switch(idParameter)
                {
                case EAdjustmentParameters.EAJP_TONE_EXPOSURE:
                    // ±3.00EV (100 strength)
                    textFiledValue.Text = ((Int32)Math.Round(slider.Value * 100)).ToString();
                    break;

                case EAdjustmentParameters.EAJP_TONE_CONTRAST:
                case EAdjustmentParameters.EAJP_TONE_BLACKS:
                case EAdjustmentParameters.EAJP_TONE_SHADOWS:
                case EAdjustmentParameters.EAJP_TONE_MIDTONES:
                case EAdjustmentParameters.EAJP_TONE_HIGHLIGHTS:
                case EAdjustmentParameters.EAJP_TONE_WHITES:
                case EAdjustmentParameters.EAJP_TONE_CLARITY:
                case EAdjustmentParameters.EAJP_TONE_TEXTURE:
                case EAdjustmentParameters.EAJP_TONE_DEHAZE:
                    // ±100 (1 strength)
                    textFiledValue.Text = slider.Value.ToString("0");
                    break;

                case EAdjustmentParameters.EAJP_WHITEBALANCE_TEMPERATURE:  // ±100 (1 strength)
                case EAdjustmentParameters.EAJP_WHITEBALANCE_TWIN:      // ±100 (1 strength)
                    textFiledValue.Text = (slider.Value * den).ToString("0");
                    break;
                }
            }

        /// <summary>
        /// Only reports a drag start; it does not change the value.
        /// </summary>
        private void HandleButtonActivated(Object sender, EventArgs e)
            {
            if (SliderDragging != null)
                SliderDragging(this, EventArgs.Empty);
            }

        /// <summary>
        /// Runs for every value change, including those set by taps, pans, buttons and keys. The
        /// indicator moves only after OnHandlerChanged has created it and the native view exists.
        /// </summary>
        public void ValueChanged(Object sender, EventArgs evt)
            {
            updateValueLabel();

            if (indicator != null && this.slider.Handler?.PlatformView is UIView view)
                {
                var ratio = (this.slider.Value - this.slider.Minimum) / (this.slider.Maximum - this.slider.Minimum);
                indicator.Position = new CGPoint
                    {
                    X = view.Bounds.Width * ratio,
                    Y = view.Bounds.Height / 2
                    };
                }
            }

        private void HandleButtonActivatedPlus(Object sender, EventArgs e)
            {
            if (SliderDragging != null)
                SliderDragging(this, EventArgs.Empty);

            // Buttons move the raw slider value, not the scaled integer: exposure moves by a whole
            // 1.0 (100 hundredths), and white balance by 1.0 (10 tenths).
            var delta = 1;

            // Each case sets delta to 1, so one press adds the same amount for every listed
            // parameter; for example, contrast 20 becomes 21.
            switch(idParameter)
                {
                case EAdjustmentParameters.EAJP_TONE_EXPOSURE:          // ±3.00EV (100 strength)
                    {
                    delta = 1;
                    break;
                    }

                case EAdjustmentParameters.EAJP_TONE_CONTRAST:          // ±100 (1 strength)
                    {
                    delta = 1;
                    break;
                    }

                case EAdjustmentParameters.EAJP_TONE_SHADOWS:           // ±100 (1 strength)
                case EAdjustmentParameters.EAJP_TONE_MIDTONES:          // ±100 (1 strength)
                case EAdjustmentParameters.EAJP_TONE_HIGHLIGHTS:        // ±100 (1 strength)
                case EAdjustmentParameters.EAJP_TONE_WHITES:            // ±100 (1 strength)
                case EAdjustmentParameters.EAJP_TONE_BLACKS:            // ±100 (1 strength)
                case EAdjustmentParameters.EAJP_TONE_CLARITY:           // ±100 (1 strength)
                case EAdjustmentParameters.EAJP_TONE_TEXTURE:           // ±100 (1 strength)
                case EAdjustmentParameters.EAJP_TONE_DEHAZE:            // ±100 (1 strength)
                    {
                    delta = 1;
                    break;
                    }

                case EAdjustmentParameters.EAJP_WHITEBALANCE_TEMPERATURE:  // ±100 (1 strength)
                case EAdjustmentParameters.EAJP_WHITEBALANCE_TWIN:      // ±100 (1 strength)
                    {
                    delta = 1;
                    break;
                    }
                }

            if (!delta.Equals(0)) 
                this.slider.Value = this.slider.Value + delta;
            }

        private void HandleButtonActivatedMinus(Object sender, EventArgs e)
            {
            if (SliderDragging != null)
                SliderDragging(this, EventArgs.Empty);

            var delta = 1;

            // Each listed parameter sets -1, moving the raw value down by 1.0; for example, white
            // balance 3.5 becomes 2.5, shown as 25.
            switch(idParameter)
                {
                case EAdjustmentParameters.EAJP_TONE_EXPOSURE:          // ±3.00EV (100 strength)
                    {
                    delta = -1;
                    break;
                    }

                case EAdjustmentParameters.EAJP_TONE_CONTRAST:          // ±100 (1 strength)
                    {
                    delta = -1;
                    break;
                    }

                case EAdjustmentParameters.EAJP_TONE_SHADOWS:           // ±100 (1 strength)
                case EAdjustmentParameters.EAJP_TONE_MIDTONES:          // ±100 (1 strength)
                case EAdjustmentParameters.EAJP_TONE_HIGHLIGHTS:        // ±100 (1 strength)
                case EAdjustmentParameters.EAJP_TONE_WHITES:            // ±100 (1 strength)
                case EAdjustmentParameters.EAJP_TONE_BLACKS:            // ±100 (1 strength)
                case EAdjustmentParameters.EAJP_TONE_CLARITY:           // ±100 (1 strength)
                case EAdjustmentParameters.EAJP_TONE_TEXTURE:           // ±100 (1 strength)
                case EAdjustmentParameters.EAJP_TONE_DEHAZE:            // ±100 (1 strength)
                    {
                    delta = -1;
                    break;
                    }

                case EAdjustmentParameters.EAJP_WHITEBALANCE_TEMPERATURE:  // ±100 (1 strength)
                case EAdjustmentParameters.EAJP_WHITEBALANCE_TWIN:      // ±100 (1 strength)
                    {
                    delta = -1;
                    break;
                    }
                }

            if (!delta.Equals(0)) this.slider.Value = this.slider.Value + delta;
            }

        /// <summary>
        /// Forwards only the four arrows and reset to KeyPressed; for every key, ret receives
        /// evt.bUsed.
        /// </summary>
        public void KeyDown(Object sender, KeyEventArgs evt, ref Boolean ret)
            {
            switch (evt.KeyCode)
                {
                case EKeyCode.EKC_ARROW_LEFT:           // arrow left
                case EKeyCode.EKC_ARROW_RIGHT:          // arrow right
                case EKeyCode.EKC_ARROW_UP:             // arrow up
                case EKeyCode.EKC_ARROW_DOWN:           // arrow down
                case EKeyCode.EKC_RESET:
                    {
                    this.KeyPressed(evt);
                    break;
                    }
                }

            ret = evt.bUsed;
            }

        /// <summary>
        /// Records the key for PressesEnded, then acts only on the first or last touch of a press,
        /// so events in between change nothing.
        /// </summary>
        public void KeyPressed(KeyEventArgs evt)
            {
            iKeyCode = evt.KeyCode;
            if (!evt.bFirstTouch && !evt.bLastTouch) return;

            Int32 step = 0;

            switch (idParameter)
                {
                // Works in hundredths: slider 1.5 times den 100 gives 150. Left and right move by
                // 1, up and down by 10, and reset goes to 0. The result is clamped to -300..300
                // before IntValue divides it back; for example, up from 150 gives 160, which
                // becomes slider 1.6. SliderDragging is raised for every handled key here, reset
                // included.
                case EAdjustmentParameters.EAJP_TONE_EXPOSURE:    // ±3.00EV by ±0.01EV
                    {
                    Single fval = (Single)(slider.Value * den);
                    if (evt.KeyCode == EKeyCode.EKC_ARROW_LEFT)         // decrease
                        fval = (fval - 1.0f);
                    else if (evt.KeyCode == EKeyCode.EKC_ARROW_RIGHT)   // increase
                        fval = (fval + 1.0f);
                    else if (evt.KeyCode == EKeyCode.EKC_ARROW_UP)      // increase
                        fval = (fval + 10.0f);
                    else if (evt.KeyCode == EKeyCode.EKC_ARROW_DOWN)    // decrease
                        fval = (fval - 10.0f);
                    else if (evt.KeyCode == EKeyCode.EKC_RESET)         // reset
                        fval = 0.0f;

                    if (fval > 300.0f) fval = 300.0f; else if (fval < -300.0f) fval = -300.0f;

                    IntValue = (Int32)fval;
                    if (SliderDragging != null) SliderDragging(this, evt);
                    break;
                    }

                // Only left and right step by 1; up and down do nothing, and reset sets 0 directly
                // without raising SliderDragging. The old value is the rounded slider value times
                // den, so 20.4 steps right to 21.
                case EAdjustmentParameters.EAJP_TONE_CONTRAST:    // ±100 by ±1
                    {
                    if (evt.KeyCode == EKeyCode.EKC_ARROW_LEFT)         // decrease
                        step = -1;
                    else if (evt.KeyCode == EKeyCode.EKC_ARROW_RIGHT)   // increase
                        step = 1;
                    else if (evt.KeyCode == EKeyCode.EKC_ARROW_UP)      // disabled
                        step = 0;
                    else if (evt.KeyCode == EKeyCode.EKC_ARROW_DOWN)    // disabled
                        step = 0;
                    else if (evt.KeyCode == EKeyCode.EKC_RESET)         // reset
                        IntValue = 0;

                    if (step != 0)
                        {
                        Int32 iOldValue = (Int32)Math.Round(slider.Value * den);

                        IntValue = (iOldValue + step);

                        if (SliderDragging != null) SliderDragging(this, evt);
                        }
                    break;
                    }

                // Left and right step by 1, up and down by 10, clamped to -100..100.
                // SliderDragging fires only when the value actually moves: up from 95 gives 100
                // and fires, but up from 100 stays at 100 and does not. Reset sets 0 without
                // raising it.
                case EAdjustmentParameters.EAJP_TONE_SHADOWS:     // ±100 by ±1
                case EAdjustmentParameters.EAJP_TONE_MIDTONES:    // ±100 by ±1
                case EAdjustmentParameters.EAJP_TONE_HIGHLIGHTS:  // ±100 by ±1
                case EAdjustmentParameters.EAJP_TONE_WHITES:      // ±100 by ±1
                case EAdjustmentParameters.EAJP_TONE_BLACKS:      // ±100 by ±1
                case EAdjustmentParameters.EAJP_TONE_CLARITY:     // ±100 by ±1
                case EAdjustmentParameters.EAJP_TONE_TEXTURE:     // ±100 by ±1
                case EAdjustmentParameters.EAJP_TONE_DEHAZE:      // ±100 by ±1
                    {
                    if (evt.KeyCode == EKeyCode.EKC_ARROW_LEFT)         // decrease
                        step = -1;
                    else if (evt.KeyCode == EKeyCode.EKC_ARROW_RIGHT)   // increase
                        step = 1;
                    else if (evt.KeyCode == EKeyCode.EKC_ARROW_UP)      // increase
                        step = 10;
                    else if (evt.KeyCode == EKeyCode.EKC_ARROW_DOWN)    // decrease
                        step = -10;
                    else if (evt.KeyCode == EKeyCode.EKC_RESET)         // reset
                        IntValue = 0;

                    if (step != 0)
                        {
                        Int32 iOldValue = (Int32)Math.Round(slider.Value * den);
                        Int32 iNewValue = (iOldValue + step);
                        Boolean bChanged = false;

                        if (iNewValue > 100)
                            {
                            iNewValue = 100;
                            bChanged = !(iNewValue == iOldValue);
                            }
                        else if (iNewValue < -100)
                            {
                            iNewValue = -100;
                            bChanged = !(iNewValue == iOldValue);
                            }
                        else
                            {
                            bChanged = true;
                            }

                        IntValue = iNewValue;
                        if (bChanged == true)
                            {
                            if (SliderDragging != null) SliderDragging(this, evt);
                }
                        }

                    break;
                    }

                // Arrow keys return without any change for white balance; only reset sets 0, again
                // without raising SliderDragging.
                case EAdjustmentParameters.EAJP_WHITEBALANCE_TEMPERATURE:  // ±100 by ±1
                case EAdjustmentParameters.EAJP_WHITEBALANCE_TWIN:      // ±100 by ±1
                    {
                    if (evt.KeyCode == EKeyCode.EKC_ARROW_LEFT)
                        return;
                    else if (evt.KeyCode == EKeyCode.EKC_ARROW_RIGHT)
                        return;
                    else if (evt.KeyCode == EKeyCode.EKC_ARROW_UP)
                        return;
                    else if (evt.KeyCode == EKeyCode.EKC_ARROW_DOWN)
                        return;
                    else if (evt.KeyCode == EKeyCode.EKC_RESET)         // reset
                        {
                        IntValue = 0;
                        }
                    break;
}
}
            }

        /// <summary>
        /// Stops a running key repeat: zeroes the step on sbSpinButtonPlus, invalidates its timer
        /// and clears bPressActive. Does nothing when no repeat is active.
        /// </summary>
        public void InvalidatePressTimer()
            {
            if (bPressActive)
                {
                sbSpinButtonPlus.seekStep = 0;
                sbSpinButtonPlus.InvalidateTimer();
                bPressActive = false;
                }
            }

        /// <summary>
        /// Starts key repeat for arrows. A different arrow arriving while a repeat runs stops the
        /// old one first. If nothing is running, the key is applied once through KeyPressed with
        /// bRepeat cleared, and the timer on sbSpinButtonPlus restarts with step 20 for up and down
        /// or 17 for left and right. Pressing the key that is already repeating changes nothing.
        /// ret reports bUsed as read after that first KeyPressed, or as it came in otherwise.
        /// </summary>
        private void PressesBegan(Object sender, KeyEventArgs evt, ref Boolean ret)
            {
            var bUsed = evt.bUsed;
            iKeyCode = evt.KeyCode;

            switch (iKeyCode)
                {
                case EKeyCode.EKC_ARROW_LEFT:           // arrow left
                case EKeyCode.EKC_ARROW_RIGHT:          // arrow right
                case EKeyCode.EKC_ARROW_UP:             // arrow up
                case EKeyCode.EKC_ARROW_DOWN:           // arrow down
                    {
                    if (bPressActive && iKeyCode != seekState.iKeyCode)
                        {
                        sbSpinButtonPlus.seekStep = 0;
                        sbSpinButtonPlus.InvalidateTimer();
                        bPressActive = false;
                        }

                    if (!bPressActive)
                        {
                        seekState.dState = 1;
                        seekState.iKeyCode = iKeyCode;
                        evt.bRepeat = false;
                        KeyPressed(evt);
                        bUsed = evt.bUsed;

                        if (evt.KeyCode == EKeyCode.EKC_ARROW_UP || evt.KeyCode == EKeyCode.EKC_ARROW_DOWN)
                            {
                            sbSpinButtonPlus.seekStep = 20;
                            }
                        else
                            {
                            sbSpinButtonPlus.seekStep = 17;
                            }

                        sbSpinButtonPlus.InvalidateTimer();
                        sbSpinButtonPlus.CreateTimer();
                        bPressActive = true;
                        }
                    break;
                    }
                default: break;
                }

            ret = bUsed;
            }

        /// <summary>
        /// Stops the repeat only when the released key matches the last key recorded in iKeyCode;
        /// releasing another key leaves it running.
        /// </summary>
        private void PressesEnded(Object sender, KeyEventArgs evt, ref Boolean ret)
            {
            Boolean bUsed = evt.bUsed;
            if (iKeyCode == evt.KeyCode)
                {
                sbSpinButtonPlus.seekStep = 0;
                sbSpinButtonPlus.InvalidateTimer();
                bPressActive = false;
                }

            ret = bUsed;
            }

        private void SetReviewWindowKeyProcess(Boolean bProcess)
            {
            }

        /// <summary>
        /// Subscribe and unsubscribe the given handler on KeyEvent.
        /// </summary>
        public void AddKeyHandle(KeyEventHandler handle) => KeyEvent += handle;
        public void RemoveKeyHandle(KeyEventHandler handle) => KeyEvent -= handle;
        #endregion methods
        }
    }
