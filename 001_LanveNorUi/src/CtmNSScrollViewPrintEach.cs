/*
 * Turns touch drags into manual scrolling of this scroll view and reports the visible area to its
 * parent. TouchesBegan records the finger position and the current ContentOffset. TouchesMoved and
 * TouchesEnded measure the displacement from that start point and pass it to UpdateContentOffset,
 * which clamps and applies the new offset. The visible rectangle is written back to the parent as
 * AutoCropedRectEach only when a touch ends or when the scroll view raises DraggingEnded.
 */
using System.Linq;
using UIKit;
using Foundation;
using CoreGraphics;
using System.Runtime.InteropServices;
using LanveNor.Ui.Control;

namespace LanveNor.Ui
{
    public class CtmNSScrollViewPrintEach : UIScrollView
    {
        private CGPoint _startPos;
        private CGPoint _startContentOffset;

        public bool bAutoClop { get; set; }

        public CtmNSScrollViewPrintEach(CGRect frame)
            : base(frame)
        {
            this.BackgroundColor = UIColor.Clear;
            this.DraggingEnded += CtmNSScrollViewPrintEach_DraggingEnded;
        }

        public override void TouchesBegan(NSSet touches, UIEvent evt)
        {
            base.TouchesBegan(touches, evt);
            UITouch[] touchArray = touches.ToArray<UITouch>();
            // The location is taken in the superview because the scroll view's own coordinates
            // move with ContentOffset, which would make the deltas drift while scrolling.
            _startPos = touchArray.First().LocationInView(this.Superview);
            _startContentOffset = ContentOffset;
        }

        /// <summary>
        /// Expects the superview to be a CtmNSViewPrintEach. The crop rectangle is the current
        /// offset plus this view's frame size, which is the part of the content now visible.
        /// </summary>
        private void SetAutoCropedRectEach()
        {
            (this.Superview as CtmNSViewPrintEach).AutoCropedRectEach = new CGRect(ContentOffset, this.Frame.Size);
        }

        /// <summary>
        /// Dragging right gives a positive delta, which lowers the offset so the content follows
        /// the finger. Example: with a start X of 500, content width 1000 and frame width 400, a
        /// delta of -200 gives 700; since 1000 - 700 &lt; 400, it becomes 600. A delta of +600
        /// gives -100, which is clamped to 0. bSave is true only when the touch ends.
        /// </summary>
        private void UpdateContentOffset(double DeltaX, double DeltaY, bool bSave)
        {
            double offsetX = _startContentOffset.X - DeltaX;
            if (offsetX < 0)
            {
                offsetX = 0;
            }
            else if (ContentSize.Width - offsetX < this.Frame.Size.Width)
            {
                offsetX = ContentSize.Width - this.Frame.Size.Width;
            }
            double offsetY = _startContentOffset.Y - DeltaY;
            if (offsetY < 0)
            {
                offsetY = 0;
            }
            else if (ContentSize.Height - offsetY < this.Frame.Size.Height)
            {
                offsetY = ContentSize.Height - this.Frame.Size.Height;
            }
            ContentOffset = new CGPoint(offsetX, offsetY);
            if (bSave)
            {
                SetAutoCropedRectEach();
            }
        }

        public override void TouchesMoved(NSSet touches, UIEvent evt)
        {
            base.TouchesMoved(touches, evt);
            CGPoint pos = touches.ToArray<UITouch>().First().LocationInView(this.Superview);
            NFloat deltaX = pos.X - _startPos.X;
            NFloat deltaY = pos.Y - _startPos.Y;
            UpdateContentOffset(deltaX, deltaY, false);
        }

        public override void TouchesEnded(NSSet touches, UIEvent evt)
        {
            base.TouchesEnded(touches, evt);
            CGPoint pos = touches.ToArray<UITouch>().First().LocationInView(this.Superview);
            NFloat deltaX = pos.X - _startPos.X;
            NFloat deltaY = pos.Y - _startPos.Y;
            UpdateContentOffset(deltaX, deltaY, true);
        }

        private void CtmNSScrollViewPrintEach_DraggingEnded(object sender, DraggingEventArgs e)
        {
            SetAutoCropedRectEach();
        }

        public void SetFrameOrigin(CGPoint pos)
        {
            NSUtility.SetFrameOrigin(this, pos);
        }
        public void SetFrameSize(CGSize size)
        {
            NSUtility.SetFrameSize(this, size);
        }
        public void SetBoundsOrigin(CGPoint pos)
        {
            NSUtility.SetBoundsOrigin(this, pos);
        }
        public void SetBoundsSize(CGSize size)
        {
            NSUtility.SetBoundsSize(this, size);
        }

        /// <summary>
        /// Returns the first subview as the scrolled content, or null when there are no subviews.
        /// </summary>
        public UIView ContentView
        {
            get
            {
                UIView[] subViews = this.Subviews;
                if (subViews.Length != 0)
                {
                    return subViews[0];
                }
                return null;
            }
        }
    }
}
