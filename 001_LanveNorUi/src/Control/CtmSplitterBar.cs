/*
 * A draggable splitter bar that reports a clamped position while it is dragged but never stores
 * that position itself. On press it records the window-space point and the current Pos. Each drag
 * event then computes Pos-at-press plus the offset along the active axis (x when MoveHorizontal,
 * otherwise y) and clamps it to PosMin..PosMax. It raises HandleMouseDragged only when the result
 * differs from Pos, so the owner must write Pos back. On hover, an AppKit resize cursor is chosen
 * from whether Pos sits at a limit. That cursor is kept in trackingCursor, reapplied throughout
 * tracking, and dropped on release.
 */
using System;
using Foundation;
using CoreGraphics;
using ObjCRuntime;
using AppKit;
using UIKit;

namespace LanveNor.Ui.Control
{
    public class CtmSplitterBar : UIControl
    {
        public delegate void MouseDownHandler(object sender);
        public delegate void MouseDraggedHandler(object sender, double pos);
        public delegate void MouseEnteredHandler(object sender);
        public delegate void MouseExitedHandler(object sender);
        public delegate void MouseUpHandler(object sender);

        internal event MouseDownHandler HandleMouseDown;
        internal event MouseUpHandler HandleMouseUp;
        internal event MouseDraggedHandler HandleMouseDragged;
        internal event MouseEnteredHandler HandleMouseEntered;
        internal event MouseExitedHandler HandleMouseExited;

        bool _isMouseDown;
        bool _isMouseOver;
        UIImage _imgBar;

        /// <summary>
        /// Pos is read here and never assigned. If the owner does not update it after a drag event,
        /// the change test and the cursor choice keep comparing against the old value.
        /// </summary>
        public float Pos;
        public float PosMax;
        public float PosMin;

        CoreGraphics.CGPoint _PtInDown;
        double _PosInMDown;
        nfloat _DeltaFromMDown;

        public bool MoveHorizontal = true;
        /// <summary>
        /// Set by hovering and applied again before and after the drag listener runs, so the resize
        /// cursor stays shown while dragging.
        /// </summary>
        NSCursor trackingCursor = null;

        public CtmSplitterBar()
        {
            Initialize();
        }



        void Initialize()
        {
            _isMouseDown = false;
            _isMouseOver = false;

            var ad = UIApplication.SharedApplication.Delegate as AppDelegate;
            _imgBar = ad.GetResourceImage("splitter.png");

            UIHoverGestureRecognizer hover = new UIHoverGestureRecognizer(this, new Selector("hovering:"));
            this.AddGestureRecognizer(hover);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

        }

        public override bool CanBecomeFirstResponder { get { return true; } }

        // Call when calling SetNeedsDisplay
        public override void Draw(CoreGraphics.CGRect dirtyRect)
        {
            // Only the horizontal mode paints the bar image; a vertical bar draws nothing here.
            if (MoveHorizontal)
            {// 水平
                _imgBar.Draw(dirtyRect, CGBlendMode.Normal, 1f);
            }
        }
        // Call when an mouse button is pressed while the mouse cursor is inside the control.
        public override bool BeginTracking(UITouch uitouch, UIEvent uievent)
        {
            if (!Enabled)
                return false;

            if (trackingCursor != null)
                trackingCursor.Set();

            // The window becomes first responder, not the bar itself.
            Window.BecomeFirstResponder();

            _isMouseDown = true;
            // Stores an absolute start point, so each drag offset is recomputed from the press
            // rather than summed from steps.
            _PtInDown = uitouch.LocationInView(null);
            _PosInMDown = Pos;
            _DeltaFromMDown = 0;

            if (HandleMouseDown != null)
                HandleMouseDown(this);

            if (trackingCursor != null)
                trackingCursor.Set();

            return true;
        }

        // Call when an mouse button is released after it has been pressed inside control. It is not called if the mouse is released outside the control.
        public override void EndTracking(UITouch uitouch, UIEvent uievent)
        {
            if (!Enabled)
                return;

            Window.BecomeFirstResponder();

            _isMouseDown = false;

            if (HandleMouseUp != null)
                HandleMouseUp(this);

            // Release always restores the arrow cursor, even with the pointer still over the bar;
            // a resize cursor returns only at the next hover Began.
            NSCursor.ArrowCursor.Set();

            // Once cleared, a new drag without a fresh hover event sets no cursor during tracking.
            if (trackingCursor != null)
                trackingCursor = null;
        }

        // Call when the mouse is dragged while the mouse button is pressed.
        public override bool ContinueTracking(UITouch uitouch, UIEvent uievent)
        {
            if (!Enabled)
                return false;

            if (trackingCursor != null)
                trackingCursor.Set();

            if (HandleMouseDragged != null)
            {
                if (MoveHorizontal)
                {
                    _DeltaFromMDown = (uitouch.LocationInView(null).X - _PtInDown.X);
                }
                else
                {
                    _DeltaFromMDown = (uitouch.LocationInView(null).Y - _PtInDown.Y);
                }

                // For example, with Pos 200 at press and limits 100 and 400, moving -150 gives 50,
                // which is clamped to 100; moving +50 gives 250.
                double pos = _PosInMDown + _DeltaFromMDown;

                if (pos < PosMin)
                {
                    pos = PosMin;
                }
                else if (PosMax < pos)
                {
                    pos = PosMax;
                }

                // This suppresses repeated events, such as continuing to drag past a limit once
                // Pos is already at 100.
                if (pos != Pos)
                {
                    HandleMouseDragged(this, pos);
                }
            }

            if (trackingCursor != null)
                trackingCursor.Set();

            return true;
        }

        [Action("hovering:")]
        public void hovering(UIHoverGestureRecognizer hover)
        {
            NSCursor cursor = null;

            switch (hover.State)
            {
                case UIGestureRecognizerState.Began:	// mouse cursor is inside of the control
                    _isMouseOver = true;

                    // The comparisons use exact float equality, so a Pos slightly off a limit gets
                    // the two-way cursor. At PosMin only larger values are reachable, so a
                    // one-direction cursor is shown.
                    if (Pos == PosMin)
                    {
                        cursor = MoveHorizontal ? NSCursor.ResizeRightCursor : NSCursor.ResizeDownCursor;
                    }
                    else if (Pos == PosMax)
                    {
                        cursor = MoveHorizontal ? NSCursor.ResizeLeftCursor : NSCursor.ResizeUpCursor;
                    }
                    else
                    {
                        cursor = MoveHorizontal ? NSCursor.ResizeLeftRightCursor : NSCursor.ResizeUpDownCursor;
                    }

                    if (HandleMouseEntered != null)
                        HandleMouseEntered(this);

                    break;

                case UIGestureRecognizerState.Ended:	// mouse cursor is outside of the control
                    _isMouseOver = false;

                    // Leaving during a press keeps the resize cursor; EndTracking restores the
                    // arrow later.
                    if (!_isMouseDown)
                    {
                        cursor = NSCursor.ArrowCursor;
                    }

                    if (HandleMouseExited != null)
                        HandleMouseExited(this);

                    break;

                default:
                    break;
            }

            // Only Began, and Ended without a press, set a cursor; other states leave
            // trackingCursor unchanged.
            if (cursor != null)
            {
                cursor.Set();
                trackingCursor = cursor;
            }
        }
    }
}
