/*
 * A combo box cell that draws itself from images supplied by the CtmDropDownlist containing it.
 * The button image is right-aligned, and the background image fills the remaining width to its
 * left, dimmed when disabled. The string value is then drawn at a fixed left inset, grey when
 * disabled. If the list returns no button image, the method returns before drawing anything, text
 * included.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;

namespace LanveNor.Ui.Control {
    [Foundation.Register("CtmComboBoxCell")]
    public class CtmComboBoxCell : NSComboBoxCell {
		#region Constructors
		
		// Called when created from unmanaged code
		public CtmComboBoxCell (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public CtmComboBoxCell (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		
		// Shared initialization code
		void Initialize ()
		{
		}

		#endregion
		
        public override void DrawWithFrame (CGRect frame, NSView inView)
        {
            // The cell assumes it sits inside a CtmDropDownlist, which supplies both images.
            var dropDownList = inView as CtmDropDownlist;
            CGRect rect = frame;
            CGRect backFrame = frame;

			using (NSImage img = dropDownList.getBtnImage ()) {
				if (img == null) {
					return;
				} else {
					rect.Height = img.Size.Height;

					if (inView.IsFlipped) {
						// In a flipped view y grows downward, so adding the height difference
						// aligns the image with the frame's bottom edge. For example, a frame
						// height of 26 and an image height of 22 shift it down 4 points.
						rect.Y = rect.Y + (frame.Height - img.Size.Height);
					}

					rect.Width = img.Size.Width;
					// Right-aligned: the image's left edge is the frame's right edge minus the
					// image width.
					rect.X = (frame.X + frame.Width) - img.Size.Width;
					img.Draw (rect, new CGRect (CGPoint.Empty, img.Size), NSCompositingOperation.SourceOver, 1, inView.IsFlipped, null);
				}
							
				var path = dropDownList.getBkImagePath ();

				backFrame.Height = img.Size.Height;
				if (inView.IsFlipped) {
					backFrame.Y = backFrame.Y + (frame.Height - img.Size.Height);
				}
				// The background takes the width left over after the button. An empty path skips
				// the background, and the button image is still drawn.
				backFrame.Width = frame.Width - img.Size.Width;
				if (path != "") {
					using (NSImage backImg = NSImage.ImageNamed (path)) {
							backImg.Draw (backFrame, CGRect.Empty, NSCompositingOperation.SourceOver, (!this.Enabled) ? (nfloat)0.5 : (nfloat)1.0, inView.IsFlipped, null);
					}
				}
			}
            if (StringValue != null &&  StringValue.Length > 0)
            {
                var attr = new NSMutableDictionary();
                if (Font != null)
                    attr.SetValueForKey(Font, NSAttributedString.FontAttributeName);
                attr.SetValueForKey((NSObject)(Enabled ? TextColor : NSColor.Gray), NSAttributedString.ForegroundColorAttributeName);

                var str = (NSString)StringValue;

				// Text is measured with the cell's font to centre it roughly. For example, a
				// 22-point background and 14-point text give offsetY 8, so the text sits 2 points
				// below backFrame.Y.
				CGSize size = PrintFontInfo.GetDrawSizeFromFont (Font, StringValue, 1);
                nfloat offsetY = backFrame.Height - size.Height;
                str.DrawString(new CGPoint(7, backFrame.Y + offsetY / 4), attr);
                attr.Dispose();
                attr = null;
            }
        }
    }
}
