/*
 * A tone-curve slider knob that draws one of three images based on press and hover state and
 * reports input through events, leaving its own value to listeners. Tracking works in three steps:
 * BeginTracking snapshots SliderValue and zeroes the drag delta, ContinueTracking adds each
 * horizontal move and sends the snapshot and running total to HandleMouseDragged, and EndTracking
 * restores the resting image. A hover recognizer toggles the hover state through the exported
 * hovering: selector. Left and right arrow presses raise HandleKeyLeftRight, and every handler
 * calls SetNeedsDisplay so that Draw paints the newly chosen image.
 */
using System;
using System.Linq;
using UIKit;
using Foundation;
using CoreGraphics;
using ObjCRuntime;

using static LanveNor.Common.CommonUtility;
using LanveNor.Common;

namespace LanveNor.Ui.Control
{
    public class CtmToneCurveSliderButton : UIControl
    {
        /// <summary>
        /// isRight is true for the right arrow and false for the left arrow.
        /// </summary>
        public delegate void KeyLeftRightHandler(object sender, bool isRight);
        internal event KeyLeftRightHandler HandleKeyLeftRight;

        public delegate void MouseDownHandler(object sender);
        internal event MouseDownHandler HandleMouseDown;

        public delegate void MouseUpHandler(object sender);
        internal event MouseUpHandler HandleMouseUp;

        /// <summary>
        /// Listeners receive the value captured at press time and the total horizontal movement
        /// since then, so they can compute an absolute new value instead of adding up steps.
        /// </summary>
        public delegate void MouseDraggedHandler(object sender, ushort sliderValueInMDown, nfloat xDeltaFromMDown);
        internal event MouseDraggedHandler HandleMouseDragged;

        public delegate void MouseEnteredHandler(object sender);
        internal event MouseEnteredHandler HandleMouseEntered;

        public delegate void MouseExitedHandler(object sender);
        internal event MouseExitedHandler HandleMouseExited;

        /// <summary>
        /// _isMouseDown and _isMouseOver together decide which image _imgCurrent holds after each
        /// press, release or hover change.
        /// </summary>
        private bool _isMouseDown;
        private bool _isMouseOver;
        private UIImage _imgMouseStay;    //マウスのイメージ
        private UIImage _imgMouseClick;    //マウスのイメージ
        private UIImage _imgMouseRollover;    //マウスのイメージ
        private UIImage _imgCurrent;    //マウスのイメージ
        private CGRect _rectDirtyForDraw;

        private ushort _sliderValue;
        private EAdjustmentParameters _id; // KeyDown / KeyUp / MouseDragged時の処理を、イベント経由で委譲し.

        public ushort SliderValue
        {
            get
            {
                return _sliderValue;
            }

            set
            {
                _sliderValue = value;
            }
        }

        public EAdjustmentParameters Id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }

        private ushort _sliderValueInMDown = 0; // MouseDown時のスライダーの値を保持する. MouseDragged時の処理で、相対的に値を変更する.
        private nfloat _xDeltaFromMDown = 0;  // MouseDown時のマウスポインタX座標を保持する. MouseDragged時の処理で、相対的に値を変更する.

        public CtmToneCurveSliderButton()
        {
            Initialize();
            BackgroundColor = UIColor.Clear;
        }

        /// <summary>
        /// Loads the three state images from the app delegate and starts on the resting image.
        /// </summary>
        private void Initialize()
        {
            _isMouseDown = false;
            _isMouseOver = false;
            AppDelegate appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
            _imgMouseStay = appDelegate.GetResourceImage("tonecurve_slider_stay.png");
            _imgMouseClick = appDelegate.GetResourceImage("tonecurve_slider_click.png");
            _imgMouseRollover = appDelegate.GetResourceImage("tonecurve_slider_rollover.png");
            _imgCurrent = _imgMouseStay;
            _rectDirtyForDraw = new CGRect(0, 0, Frame.Width, Frame.Height);

            // The selector string must match the Export name on hovering, or hover changes will
            // not reach this control.
            UIHoverGestureRecognizer uiHoverGestureRecognizer = new UIHoverGestureRecognizer(this, new Selector("hovering:"));
            AddGestureRecognizer(uiHoverGestureRecognizer);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        //--------------------------------------------------------------------
        // UIViewクラスのパブリックメソッドのオーバーライド
        //--------------------------------------------------------------------
        public override bool CanBecomeFirstResponder
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Draws the image chosen by the latest state change into the rectangle UIKit asks to
        /// repaint.
        /// </summary>
        public override void Draw(CGRect dirtyRect)
        {
            _imgCurrent.Draw(dirtyRect);
        }

        //--------------------------------------------------------------------
        // UIControlクラスのパブリックメソッドのオーバーライド
        //--------------------------------------------------------------------
        public override bool BeginTracking(UITouch uitouch, UIEvent uievent)
        {
            // Returning false makes UIKit skip ContinueTracking and EndTracking for this touch, so
            // a disabled knob neither changes state nor raises events.
            if (!Enabled)
            {
                return false;
            }

            // Focus is moved to the knob on press and on release, so arrow keys reach it after
            // mouse use.
            BecomeFirstResponder();
            _isMouseDown = true;

            // A press made while the pointer hovers keeps the rollover image; the click image
            // shows only for a press without hover, such as a plain touch.
            _imgCurrent = _isMouseOver ? _imgMouseRollover : _imgMouseClick;

            // Snapshotting the value and zeroing the delta makes every later drag event relative
            // to this press.
            _sliderValueInMDown = _sliderValue;
            _xDeltaFromMDown = 0;
            if (HandleMouseDown != null)
            {
                HandleMouseDown(this);
            }

            SetNeedsDisplay();
            return true;
        }

        public override void EndTracking(UITouch uitouch, UIEvent uievent)
        {
            if (!Enabled)
            {
                return;
            }
            BecomeFirstResponder();
            _isMouseDown = false;
            _imgCurrent = _imgMouseStay;

            if (HandleMouseUp != null)
            {
                HandleMouseUp(this);
            }
            SetNeedsDisplay();
        }

        public override bool ContinueTracking(UITouch uitouch, UIEvent uievent)
        {
            if (!Enabled)
            {
                return false;
            }

            if (HandleMouseDragged != null)
            {
                // Uses window coordinates from LocationInView(null), so moving the knob itself
                // does not skew the step. For example, moves of +5 then -2 points send a delta of
                // 3 with the same snapshot value.
                _xDeltaFromMDown += uitouch.LocationInView(null).X - uitouch.PreviousLocationInView(null).X;
                HandleMouseDragged(this, _sliderValueInMDown, _xDeltaFromMDown);
            }
            SetNeedsDisplay();
            return true;
        }

        [Export("hovering:")]
        public void hovering(UIHoverGestureRecognizer hover)
        {
            // Other recognizer states, such as Changed, leave the state alone and only request a
            // redraw.
            switch (hover.State)
            {
                case UIGestureRecognizerState.Began:
                    _isMouseOver = true;
                    _imgCurrent = _imgMouseRollover;
                    if (HandleMouseEntered != null)
                    {
                        HandleMouseEntered(this);
                    }
                    break;
                case UIGestureRecognizerState.Ended:
                    _isMouseOver = false;
                    // Leaving while still pressed falls back to the click image, which matches
                    // what BeginTracking shows for a press without hover.
                    _imgCurrent = _isMouseDown ? _imgMouseClick : _imgMouseStay;
                    if (HandleMouseExited != null)
                    {
                        HandleMouseExited(this);
                    }
                    break;
            }
            SetNeedsDisplay();
        }

        public override void PressesBegan(NSSet<UIPress> presses, UIPressesEvent evt)
        {
            if (!Enabled)
            {
                return;
            }
            // While a drag is in progress, key presses go to the base class so that arrows cannot
            // change the value mid-drag.
            if (_isMouseDown)
            {
                base.PressesBegan(presses, evt);
                return;
            }
            // These are the USB HID keyboard usage IDs for the right and left arrow keys.
            const int UIKeyboardHIDUsageKeyboardRightArrow = 79;
            const int UIKeyboardHIDUsageKeyboardLeftArrow = 80;
            // Only the first press in the set is examined.
            UIKey pressedKey = presses.ToArray().First().Key;
            // Arrow handling happens only when NSUtility.IsNonKeyModifier accepts the event;
            // otherwise the press goes to the base class unchanged.
            if (NSUtility.IsNonKeyModifier(evt))
            {
                UIKeyboardHidUsage key = pressedKey.KeyCode;
                if (key == (UIKeyboardHidUsage)UIKeyboardHIDUsageKeyboardLeftArrow)
                {
                    if (HandleKeyLeftRight != null)
                    {
                        HandleKeyLeftRight(this, false);
                    }
                    SetNeedsDisplay();
                }
                else if (key == (UIKeyboardHidUsage)UIKeyboardHIDUsageKeyboardRightArrow)
                {
                    if (HandleKeyLeftRight != null)
                    {
                        HandleKeyLeftRight(this, true);
                    }
                    SetNeedsDisplay();
                }
                else
                {
                    // Keys other than the two arrows move up the responder chain.
                    base.PressesBegan(presses, evt);
                }
            }
            else
            {
                base.PressesBegan(presses, evt);
            }
        }
    }
}
