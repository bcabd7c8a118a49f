/*
 * A slider thumb control that draws one of three images for its idle, pressed and hovered states,
 * and reports presses, drags, releases, hover changes and left/right arrow keys through events. It
 * never moves itself or changes SliderValue during a drag. BeginTracking captures the current
 * SliderValue and zeroes a running horizontal offset. ContinueTracking adds each movement to that
 * offset and hands the captured value and the offset to the drag listener, which works out any new
 * value itself. The SliderValue setter applies an optional lower limit.
 */
using System;
using Foundation;
using CoreGraphics;
using ObjCRuntime;
using UIKit;
using System.Linq;


namespace LanveNor.Ui.Control
{
    public class CtmSliderButton : UIControl
    {
        public delegate void KeyLeftRightHandler(object sender, bool isRight);
        public delegate void MouseDownHandler(object sender);
        /// <summary>
        /// The drag listener receives the value captured at press time and the total x offset since
        /// the press, not the latest step.
        /// </summary>
        public delegate void MouseDraggedHandler(object sender, double sliderValueInMDown, nfloat xDeltaFromMDown);
        public delegate void MouseEnteredHandler(object sender);
        public delegate void MouseExitedHandler(object sender);
        public delegate void MouseUpHandler(object sender);

        internal event KeyLeftRightHandler HandleKeyLeftRight;
        internal event MouseDownHandler HandleMouseDown;
        internal event MouseUpHandler HandleMouseUp;
        internal event MouseDraggedHandler HandleMouseDragged;
        internal event MouseEnteredHandler HandleMouseEntered;
        internal event MouseExitedHandler HandleMouseExited;

        /// <summary>
        /// The setter clamps only from below, and only while EnableLimitValueMin is set. With a
        /// limit of 0.2, assigning 0.1 stores 0.2 and assigning 0.5 stores 0.5. No upper bound is
        /// applied.
        /// </summary>
        public float SliderValue
        {
            get { return _sliderValue; }
            set
            {
                if (IsValidLimitValueMin())
                {
                    if (LimitValueMin > value)
                    {
                        _sliderValue = LimitValueMin;
                    }
                    else
                    {
                        _sliderValue = value;
                    }
                }
                else
                {
                    _sliderValue = value;
                }
            }
        }
        /// <summary>
        /// Holds float.MaxValue until a value is assigned, so a press before then captures MaxValue
        /// as the drag start.
        /// </summary>
        float _sliderValue = float.MaxValue;
        bool _isMouseDown;
        bool _isMouseOver;
        UIImage _imgMouseStay;
        UIImage _imgMouseClick;
        UIImage _imgMouseRollover;
        /// <summary>
        /// Draw paints this image; every state change reassigns it and then calls SetNeedsDisplay.
        /// </summary>
        UIImage _imgCurrent;
        CGRect _rectDirtyForDraw;
        LanveNor.Common.EAdjustmentParameters _id;
        public LanveNor.Common.EAdjustmentParameters Id {
            get { return _id; }
            set { _id = value; } 
        }

        /// <summary>
        /// These are reset in BeginTracking, so each drag is measured from its own press.
        /// </summary>
        double _sliderValueInMDown;
        nfloat _xDeltaFromMDown;

        public bool EnableLimitValueMin;
        public float LimitValueMin;

        /// <summary>
        /// Changing the limit leaves the stored value as it is; only later assignments through
        /// SliderValue are clamped.
        /// </summary>
        public void SetLimitValueMin(bool bEnable, float min) {
            EnableLimitValueMin = bEnable;
            LimitValueMin = min;
        }
        public bool IsValidLimitValueMin() {
            return EnableLimitValueMin;
        }

        public CtmSliderButton()
        {
            Initialize();
            BackgroundColor = UIColor.Clear;
        }



        void Initialize()
        {
            _isMouseDown = false;
            _isMouseOver = false;

            var ad = UIApplication.SharedApplication.Delegate as AppDelegate;
            _imgMouseStay = ad.GetResourceImage("thumb_slider_stay.png");
            _imgMouseClick = ad.GetResourceImage("thumb_slider_click.png");
            _imgMouseRollover = ad.GetResourceImage("thumb_slider_rollover.png");
            _imgCurrent = _imgMouseStay;
            _rectDirtyForDraw = new CGRect(0, 0, Frame.Width, Frame.Height);

            // Pointer enter and leave reach the hovering: action below, which maintains
            // _isMouseOver.
            UIHoverGestureRecognizer hover = new UIHoverGestureRecognizer(this, new Selector("hovering:"));
            this.AddGestureRecognizer(hover);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// First-responder status lets PressesBegan receive the arrow keys after the thumb is
        /// pressed.
        /// </summary>
        public override bool CanBecomeFirstResponder { get { return true; } }

        // Call when calling SetNeedsDisplay
        public override void Draw(CGRect dirtyRect)
        {
            _imgCurrent.Draw(dirtyRect, CGBlendMode.Normal, 1f);
        }
        // Call when an mouse button is pressed while the mouse cursor is inside the control.
        public override bool BeginTracking(UITouch uitouch, UIEvent uievent)
        {
            if (!Enabled)
                return false;


            // Taking focus on press means the following arrow keys are delivered to this control.
            BecomeFirstResponder();

            _isMouseDown = true;
            // While the pointer hovers, a press keeps the rollover image. The click image appears
            // only for a press without hover, or when the pointer leaves during a press.
            _imgCurrent = _isMouseOver ? _imgMouseRollover : _imgMouseClick;
            _sliderValueInMDown = _sliderValue;
            _xDeltaFromMDown = 0;

            if (HandleMouseDown != null)
                HandleMouseDown(this);

            SetNeedsDisplay();
            return true;
        }

        // Call when an mouse button is released after it has been pressed inside control. It is not called if the mouse is released outside the control.
        public override void EndTracking(UITouch uitouch, UIEvent uievent)
        {
            if (!Enabled)
                return;

            BecomeFirstResponder();

            _isMouseDown = false;
            // Release always returns to the idle image, even if the pointer is still over the
            // thumb; hovering only brings back the rollover image on its next Began.
            _imgCurrent = _imgMouseStay;

            if (HandleMouseUp != null)
                HandleMouseUp(this);

            SetNeedsDisplay();
        }
        // Call when the mouse is dragged while the mouse button is pressed.
        public override bool ContinueTracking(UITouch uitouch, UIEvent uievent)
        {
            if (!Enabled)
                return false;

            if (HandleMouseDragged != null)
            {
                // The x movement is measured in window coordinates since the previous touch event
                // and added to the running sum. For example, moves of +3 then -1 give an offset of
                // 2. The sum is only updated while a drag listener is attached.
                _xDeltaFromMDown += (uitouch.LocationInView(null).X - uitouch.PreviousLocationInView(null).X);
                HandleMouseDragged(this, _sliderValueInMDown, _xDeltaFromMDown);
            }

            SetNeedsDisplay();
            return true;
        }

        [Action("hovering:")]
        public void hovering(UIHoverGestureRecognizer hover)
        {
            if (!Enabled)
                return;

            switch (hover.State)
            {
                case UIGestureRecognizerState.Began:	// mouse cursor is inside of the control
                    _isMouseOver = true;
                    _imgCurrent = _imgMouseRollover;

                    if (HandleMouseEntered != null)
                        HandleMouseEntered(this);

                    break;

                case UIGestureRecognizerState.Ended:	// mouse cursor is outside of the control
                    _isMouseOver = false;
                    // Leaving during a press keeps the click image, so the thumb still looks held.
                    _imgCurrent = _isMouseDown ? _imgMouseClick : _imgMouseStay;

                    if (HandleMouseExited != null)
                        HandleMouseExited(this);

                    break;

                default:
                    break;
            }

            // This runs for every recognizer state, including ones that change nothing.
            SetNeedsDisplay();
        }

        public override void PressesBegan(NSSet<UIPress> presses, UIPressesEvent evt)
        {
            if (!Enabled)
                return;

            // During a press, keys go up the responder chain instead of being handled as thumb
            // moves.
            if (_isMouseDown)
            {
                base.PressesBegan(presses, evt);
                return;
            }

            // Only the first press in the set is examined.
            var key = presses.ToArray().First().Key;

            // When this check fails, the press is passed to the base class untouched.
            if (!NSUtility.IsNonKeyModifier(evt))
            {
                base.PressesBegan(presses, evt);
                return;
            }

            // Arrow keys only report a direction (true means right); changing the value is left to
            // the listener.
            switch (key.KeyCode)
            {
                case UIKeyboardHidUsage.KeyboardRightArrow:
                    if (HandleKeyLeftRight != null)
                        HandleKeyLeftRight(this, true);
                    SetNeedsDisplay();
                    break;
                case UIKeyboardHidUsage.KeyboardLeftArrow:
                    if (HandleKeyLeftRight != null)
                        HandleKeyLeftRight(this, false);
                    SetNeedsDisplay();
                    break;
                default:
                    base.PressesBegan(presses, evt);
                    break;
            }
        }
    }
}
