/*
 * UIKit control that passes touches, key presses and pointer hover events on to an IMyBox, which
 * can also decide the control's first-responder state. Key and touch handlers use only the first
 * item of each set, and touch positions are given in this view's coordinates. With no myBox set,
 * touch and hover events reach only the base class, and the first-responder properties fall back
 * to the base class.
 */
using System;
using System.Linq;
using CoreGraphics;
using Foundation;
using LanveNor.Manager.ImageProcessingManager;
using UIKit;

namespace LanveNor.Ui.Control {
    public class MyView : UIControl {

        private IMyBox _myBox;

        public IMyBox myBox {
            get {
                return _myBox;
            }
            set{
                _myBox = value;
            }
        }

        public MyView() : base() {}

        #region Support Keyboard
        public override bool CanBecomeFirstResponder {
            get { 
                // myBox answers with a number: below zero defers to UIKit, 1 means yes, and any
                // other value means no. A null myBox also defers to UIKit.
                if (myBox == null || (myBox?.CanBecomeFirstResponder < 0)) {
                    return base.CanBecomeFirstResponder;
                } else {
                    return myBox.CanBecomeFirstResponder == 1 ? true : false;
                }
            }
        }
        public override bool IsFirstResponder {
            get { 
                if (myBox == null || (myBox?.IsFirstResponder < 0)) {
                    return base.IsFirstResponder;
                } else {
                    return myBox.IsFirstResponder == 1 ? true : false;
                }
            }
        }

        public override void PressesBegan(NSSet<UIPress> presses, UIPressesEvent evt)
        {
            UIKey key = presses.ToArray().First().Key;
            // The press is passed to the base class only when myBox returns false. With no myBox,
            // the null result does not equal false, so the press is not passed on.
            if (myBox?.SendKeyPressed((long)key.KeyCode, (long)key.ModifierFlags) == false)
            {
                base.PressesBegan(presses, evt);
            }
        }
        public override void PressesEnded(NSSet<UIPress> presses, UIPressesEvent evt)
        {
            UIKey key = presses.ToArray().First().Key;
            if (myBox?.SendKeyReleased((long)key.KeyCode, (long)key.ModifierFlags) == false)
            {
                base.PressesEnded(presses, evt);
            }
        }
        #endregion

        public override void TouchesBegan(NSSet touches, UIEvent evt) {
            base.TouchesBegan(touches, evt);
            // Pointer-pressed is sent before the mouse-down that carries the coordinates, the same
            // order TouchesEnded uses for release and mouse-up.
            myBox?.SendPointerPressed();
            var touch = touches.ToArray<UITouch>().First().LocationInView(this);
            myBox?.SendMouseDown(touch.X, touch.Y);
        }
        public override void TouchesEnded(NSSet touches, UIEvent evt) {
            base.TouchesEnded(touches, evt);
            myBox?.SendPointerReleased();
            var touch = touches.ToArray<UITouch>().First().LocationInView(this);
            // The release also passes the event's modifier flags, which the mouse-down in
            // TouchesBegan does not.
            myBox?.SendMouseUp(touch.X, touch.Y,(long)evt.ModifierFlags);
            var app = UIApplication.SharedApplication.Delegate as AppDelegate;
            // The app delegate keeps this view as the last one touched.
            app.LastTouchedView = this;
        }
        public override void TouchesMoved(NSSet touches, UIEvent evt) {
            base.TouchesMoved(touches, evt);
            var touch = touches.ToArray<UITouch>().First().LocationInView(this);
            myBox?.SendMouseDrag(touch.X, touch.Y, (long)evt.ModifierFlags);
        }
        // マウスカーソル移動時
        [Action("hovering:")]
        public void hovering(UIHoverGestureRecognizer hover) {
            switch (hover.State) {
                case UIGestureRecognizerState.Began:
                // On Mac Catalyst 15 or later, the tooltip is copied from myBox when the hover
                // starts, but only if it differs from the current one.
                if (OperatingSystem.IsMacCatalystVersionAtLeast(15, 0, 0) && myBox != null && ToolTip != myBox.Tooltip) {
                    ToolTip = myBox.Tooltip ;
                }
                    myBox?.SendPointerEntered();
                    break;
                case UIGestureRecognizerState.Changed:
                    // Entered is sent again on every hover change, followed by the position in
                    // this view's coordinates.
                    myBox?.SendPointerEntered();
                    var loc = hover.LocationInView(this);
                    myBox?.SendPointerMoved(loc.X, loc.Y);
                    break;
                case UIGestureRecognizerState.Ended:
                    myBox?.SendPointerExited();
                    break;
                default:
                    break;
            }
        }

        [Action("rightClick:")]
        public void RightClick(UITapGestureRecognizer tap) {
            _ = tap.ButtonMask;
        }
    }
}
