/*
 * Draws a radio-style button cell from bundled images instead of the standard bezel: a base image
 * at the frame origin and, when the cell is enabled and on, an active image overlaid two points
 * in. displaySize picks which image set is used. DrawTitle shifts the title right by the base
 * image width so the text starts past the graphic. Setting Hidden to true stops bezel and title
 * drawing and disables the cell. While Hidden stays true, the Enabled setter ignores every
 * assignment, so callers must clear Hidden before they can enable the cell again.
 */
using System;
using System.Linq;
using Foundation;
using AppKit;
using CoreGraphics;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Control
{
    [Register ("CtmOvalRadioButtonCell")]
	public class CtmOvalRadioButtonCell : NSButtonCell
	{
		/// <summary>
		/// Applied only while the cell is enabled; a disabled cell always draws its title in gray,
		/// whatever this holds.
		/// </summary>
		public NSColor StringColor{private get;set;}

		public NSFont StringFont{private get;set;}

		private bool m_Hidden = false;

		public ECharIconSize displaySize{get;set;}

		/// <summary>
		/// Clearing Hidden does not re-enable the cell; Enabled must be set again afterwards.
		/// </summary>
		public bool Hidden
		{
			private get{
				return m_Hidden;
			}
			set{
				m_Hidden = value;
				if (m_Hidden == true ) 
				{
					base.Enabled = false;
				}
			}
		}

		public override bool Enabled
		{ 
			get
			{ 
				return base.Enabled;
			} 
			set
			{ 
				if (Hidden == false)
				{
					base.Enabled = value; 
				}
			} 
		}

		#region Constructors

		// Called when created from unmanaged code
		public CtmOvalRadioButtonCell (IntPtr handle) : base (handle)
		{
			Initialize();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public CtmOvalRadioButtonCell (NSCoder coder) : base (coder)
		{
			Initialize();
		}

		// Shared initialization code
		void Initialize ()
		{
			// Both constructors run this, so every cell starts at the normal image size until
			// displaySize is assigned.
			displaySize = ECharIconSize.E_CHARICON_SIZE_NORMAL;
			
			this.BezelStyle = NSBezelStyle.RegularSquare;
		}
		#endregion

		protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);
		}

		public override void DrawBezelWithFrame (CGRect frame, NSView controlView)
		{
			if (Hidden)
			{
				return;
			}

			NSCellStateValue state = State;
			using (NSImage image = NSImage.ImageNamed(getBaseImage()))
			{
				// A zero source rectangle makes AppKit draw the whole image, at its natural size,
				// anchored at the frame origin.
				image.Draw(new CGRect(frame.X, frame.Y, image.Size.Width, image.Size.Height), new CGRect(0f, 0f, 0f, 0f), NSCompositingOperation.SourceOver, 1.0f, controlView.IsFlipped, null);
			}

			if (Enabled && state == NSCellStateValue.On) 
			{
				using (NSImage image = getActiveImage())
				{
					image.Draw(new CGRect(frame.X + 2, frame.Y + 2, image.Size.Width, image.Size.Height), new CGRect(0f, 0f, 0f, 0f), NSCompositingOperation.SourceOver, 1.0f, controlView.IsFlipped, null);
				}
			}
		}

		/// <summary>
		/// Left empty so the button's own image is never drawn; only the images from
		/// DrawBezelWithFrame appear.
		/// </summary>
		public override void DrawImage (NSImage image, CGRect frame, NSView controlView)
		{
		}

		public override CGRect DrawTitle (NSAttributedString title, CGRect frame, NSView controlView)
		{
			if (Hidden)
			{
				return CGRect.Empty;
			}

			// The image is loaded only to learn its width. For example, a 16-point-wide base image
			// moves a title frame at x 0 to x 16.
			NSImage image = NSImage.ImageNamed(getBaseImage());

			frame.X = frame.X + image.Size.Width;
			image.Dispose();
			image = null;
	
			// The attribute dictionary is built only when something overrides the default look;
			// otherwise the incoming title is passed through untouched.
			if (null != StringColor || null != StringFont || !Enabled)
			{
				NSMutableDictionary dictionary = new NSMutableDictionary();
				if (!Enabled)
				{
					dictionary.Add(NSStringAttributeKey.ForegroundColor, NSColor.Gray);
				}
				else if( null != StringColor ){
					dictionary.Add(NSStringAttributeKey.ForegroundColor, StringColor);
				}
				if (null != StringFont)
				{
					dictionary.Add(NSStringAttributeKey.Font, StringFont);
				}
				else
				{
					Console.WriteLine("CtmOvalRadioButtonCell.DrawTitle() StringFont is null.");
					NSFont font = NSFont.FromFontName("Verdana", 9);
					if( font == null)
					{
						font = NSFont.FromFontName("Lucida Grande", 9);
					}
					dictionary.Add(NSStringAttributeKey.Font, font);
				}
				// Built from this.Title with the new attributes, so any attributes on the incoming
				// title are replaced.
				title = new NSMutableAttributedString(this.Title, dictionary);
			}
			return base.DrawTitle(title, frame, controlView);
		}

		private string getBaseImage()
		{
			string imageName;
			// Any size other than MID or LARGE falls through to the normal image.
			switch(displaySize){
				case ECharIconSize.E_CHARICON_SIZE_MID:
					imageName = "X125_G_Base.png";
					break;
				case ECharIconSize.E_CHARICON_SIZE_LARGE:
					imageName="X150_G_Base.png";
					break;
				case ECharIconSize.E_CHARICON_SIZE_NORMAL:
				default:
					imageName="G_Base.png";
					break;
			}
			return imageName;
		}

		private NSImage getActiveImage()
		{
			NSImage image = null;
			// This switch has no default, so a size outside the three listed values leaves the
			// result null.
			switch(this.displaySize){
				case ECharIconSize.E_CHARICON_SIZE_NORMAL:
					image = NSImage.ImageNamed("G_Active.png");
					break;
				case ECharIconSize.E_CHARICON_SIZE_MID:
					image = NSImage.ImageNamed("X125_G_Active.png");
					break;
				case ECharIconSize.E_CHARICON_SIZE_LARGE:
					image = NSImage.ImageNamed("X150_G_Active.png");
					break;
			}
			return image;
		}
	}
}
