/*
 * A radio button cell that draws its own images and title styling instead of the standard look.
 * DrawImage ignores the image it is given and picks one from the cell's enabled and checked state.
 * DrawTitle rebuilds the title using StringColor, StringFont, or gray when the cell is disabled.
 */
using System;

using Foundation;
using AppKit;
using CoreGraphics;

namespace LanveNor.Ui.Control
{
    [Register("CtmRadioButtonCell")]
    public class CtmRadioButtonCell : NSButtonCell
    {
        #region Constructors

		/// <summary>
		/// Optional title styling read by DrawTitle; null leaves that attribute at the cell's
		/// default.
		/// </summary>
		public NSColor StringColor { get; set; }
		public NSFont StringFont { get; set; }
        
        // Called when created from unmanaged code
        public CtmRadioButtonCell(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public CtmRadioButtonCell(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        void Initialize ()
        {

        }
        #endregion

        protected override void Dispose (bool disposing)
        {
            base.Dispose (disposing);
        }
        
        public override void DrawImage(NSImage image, CGRect frame, NSView controlView)
        {
            NSCellStateValue state = this.State;
            string imageName;
            if( false == this.Enabled )
            {
                imageName = "radio_btn_nonActive.png";
            }
            else if( NSCellStateValue.On == state )
            {
                // The checked look has two layers: the inactive ring drawn at full size, then the
                // selection mark drawn inset inside it.
                imageName = "radio_btn_nonActive.png";
                using (NSImage baseImage = NSImage.ImageNamed(imageName))
                {
                    // A zero source rectangle draws the whole image into frame.
                    baseImage.Draw(frame, new CGRect(0f, 0f, 0f, 0f), NSCompositingOperation.SourceOver, 1f, controlView.IsFlipped, null);
                }
                imageName = "Select_Auto.png";
                // Example: a 16×16 frame at (0,0) becomes 11×11 at (3,3) for the mark.
                frame.Width -= 5;
                frame.Height -= 5;
                frame.X += 3;
                frame.Y += 3;
            }
            else
            {
                imageName = "radio_btn.png";
            }
            using (NSImage drawImage = NSImage.ImageNamed(imageName))
            {
                drawImage.Draw(frame, new CGRect(0f, 0f, 0f, 0f), NSCompositingOperation.SourceOver, 1f, controlView.IsFlipped, null);
            }
        }
			
        // This is called after drawInterior:. Here we draw the text of the button (title) and set up its highlight color.
	    public override CGRect DrawTitle(NSAttributedString title, CGRect frame, NSView controlView)
        {
            // The title is rebuilt only when some styling applies, and disabled gray takes
            // precedence over StringColor. The new string is built from the plain Title, so any
            // attributes on the incoming title are dropped.
            if( null != StringColor || null != StringFont || false == this.Enabled )
			{
	            var fontAttributes = new NSMutableDictionary();
				if( false == Enabled )
				{
					fontAttributes.Add (NSStringAttributeKey.ForegroundColor, NSColor.Gray);
				}
				else if( null != StringColor ){
                	fontAttributes.Add (NSStringAttributeKey.ForegroundColor, StringColor);
				}
				if( null != StringFont )
				{
	                fontAttributes.Add (NSStringAttributeKey.Font, StringFont);
				}
				title = new NSMutableAttributedString (this.Title, fontAttributes);
			}
            return base.DrawTitle(title, frame, controlView);
        }

        private void ReleaseDesignerOutlets()
        {
        }
    }
}
