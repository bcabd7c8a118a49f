/*
 * A checkbox cell that draws its own box from bundled images, choosing between disabled, hover and
 * normal artwork, and overlays a check mark when the state is On. ShowsBorderOnlyWhileMouseInside
 * makes AppKit send mouse enter and exit events to the cell. Those set a hover flag and request a
 * redraw of the box area recorded during drawing.
 */
using System;

using Foundation;
using AppKit;
using CoreGraphics;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Common;

namespace LanveNor.Ui.Control
{
    [Foundation.Register("CtmCheckButtonCell")]
    public class CtmCheckButtonCell : NSButtonCell
    {
        /// <summary>
        /// 1 while the pointer is inside the cell, otherwise 0.
        /// </summary>
        private int m_hoverState;
        /// <summary>
        /// Frame recorded on the first DrawImage call. It stays empty until then, so hover changes
        /// before the first draw invalidate nothing.
        /// </summary>
        private CGRect m_validateRect;

        public CtmCheckButtonCell(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public CtmCheckButtonCell(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        public CtmCheckButtonCell()
        {
            Initialize();
        }

        void Initialize()
        {
            m_hoverState = 0;
            m_validateRect = new CGRect(0, 0, 0, 0);
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            // Without this, AppKit does not deliver MouseEntered and MouseExited to the cell, and
            // the hover artwork never appears.
            this.ShowsBorderOnlyWhileMouseInside = true;
        }

        public override void MouseEntered(NSEvent theEvent)
        {
            m_hoverState = 1;
            this.ControlView.SetNeedsDisplayInRect(m_validateRect);
            base.MouseEntered(theEvent);
        }

        public override void MouseExited(NSEvent theEvent)
        {
            m_hoverState = 0;
            this.ControlView.SetNeedsDisplayInRect(m_validateRect);
            base.MouseExited(theEvent);
        }

        public override void DrawImage(NSImage image, CGRect frame, NSView controlView)
        {
            NSCellStateValue state = this.State;
            bool enabled = this.Enabled;
            // Insets the drawing rectangle by 2 points on each side. For example, an 18x18 frame
            // at (0,0) becomes a 14x14 rectangle at (2,2).
            int offset = 2;

            CGRect temp = frame;
            temp.Width -= offset * 2;
            temp.Height -= offset * 2;
            temp.X += offset;
            temp.Y += offset;

            if (m_validateRect.IsEmpty)
            {
                m_validateRect = frame;
            }
            string imagePath;
            // A disabled cell uses the disabled image even while hovered. Hover is checked only
            // for enabled cells.
            if (!enabled)
            {
                imagePath = "CheckBox_nonActive.png";
            }
            else if (m_hoverState != 0)
            {
                imagePath = "ChkBox_rollover.png";
            }
            else
            {
                imagePath = "ChkBox_Stay.png";
            }
            using (NSImage cbImage = NSImage.ImageNamed(imagePath))
            {
                // A zero source rectangle draws the whole image, scaled into the inset rectangle.
                cbImage.Draw(temp, new CGRect(0, 0, 0, 0), NSCompositingOperation.SourceOver, 1, controlView.IsFlipped, null);
            }

            // Only the On state gets a check mark. Mixed and Off show just the box.
            if (state == NSCellStateValue.On)
            {
                using (NSImage checkImage = NSImage.ImageNamed("Check.png"))
                {
                    checkImage.Draw(temp, new CGRect(0, 0, 0, 0), NSCompositingOperation.SourceOver, 1, controlView.IsFlipped, null);
                }
            }
        }
    }
}
