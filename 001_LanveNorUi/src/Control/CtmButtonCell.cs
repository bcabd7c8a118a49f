/*
 * Custom NSButtonCell drawing. The bezel is replaced by the owning CtmButton's Image, drawn at
 * half opacity when NeedsAlpha is set, and the standard image drawing is suppressed. The title is
 * shifted by public offsets and can be preceded by an extra titleImage.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// Ctm button cell.
    /// </summary>
    [Foundation.Register("CtmButtonCell")]
    public class CtmButtonCell : NSButtonCell
    {
        public CtmButtonCell(IntPtr handle)
            : base(handle)
        {
            Initialize();
        }

        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public CtmButtonCell(NSCoder coder)
            : base(coder)
        {
            Initialize();
        }

        private void Initialize()
        {
        }

        public CtmButtonCell()
        {
            
       }
        /// <summary>
        /// Public fields set by callers. offsetX and offsetY move the title frame. imageOffsetX and
        /// imageOffsetY place titleImage.
        /// </summary>
        public NSImage titleImage;
        public int offsetX = 0;
        public int offsetY = 0;
        public int imageOffsetX = 0;
        public int imageOffsetY = 0;

        /// <summary>
        /// The image is stretched over the whole bezel frame. If the control view is not a
        /// CtmButton, or has no Image, no bezel is drawn.
        /// </summary>
        public override void DrawBezelWithFrame(CGRect frame, NSView controlView)
        {
            CtmButton btn = controlView as CtmButton;
            if (btn != null)
            {
                if (btn.Image != null)
                {
                    btn.Image.Draw(frame, new CGRect(CGPoint.Empty, btn.Image.Size),
                                   NSCompositingOperation.SourceOver, btn.NeedsAlpha ? 0.5f : 1.0f, btn.IsFlipped, null);
                }
            }

        }

        /// <summary>
        /// An empty override, so the cell's regular image is never drawn. The bezel draws the
        /// button's image instead.
        /// </summary>
        public override void DrawImage(NSImage image, CGRect frame, NSView controlView)
        {

        }

        public override CGRect DrawTitle(Foundation.NSAttributedString title, CGRect frame, NSView controlView)
        {
            // The frame moves before the base class draws the title. For example, offsetX 3 shifts
            // the text 3 points right.
            frame.X = frame.X + offsetX;
            frame.Y = frame.Y + offsetY;

            if (titleImage != null)
            {
                // Drawn at a fixed point built from the image offsets, independent of the title
                // frame.
                titleImage.Draw(new CGPoint(imageOffsetX, imageOffsetY), new CGRect(0, 0, titleImage.Size.Width, titleImage.Size.Height), NSCompositingOperation.SourceOver, 1);
            }

            return base.DrawTitle(title, frame, controlView);
        }  
        
    }
}
