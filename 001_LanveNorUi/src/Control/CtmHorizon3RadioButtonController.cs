/*
 * A view controller for a three-choice radio selector built on an NSMatrix, with a background
 * image and three label images laid out above it. Setting displaySize gives every cell that size,
 * reloads all four images for it and repositions the matrix and the labels. Setting displayType
 * changes only the first label image and pushes the type into the first cell. Because that setter
 * reads imgBk.Image, a displaySize must be set before it. A click in the matrix raises
 * MatrixSelectionChanged with the matrix's own sender.
 */
using System;

using Foundation;
using AppKit;
using CoreGraphics;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Control
{
	public partial class CtmHorizon3RadioButtonController : NSViewController
	{
		internal event EventHandler MatrixSelectionChanged;
		/// <summary>
		/// Starts as enum value 0, but every constructor then overwrites it through Initialize.
		/// </summary>
		public CtmHorizon3RadioButtonCell.Type m_displayType = 0;

		#region Constructors

		// Called when created from unmanaged code
		public CtmHorizon3RadioButtonController(IntPtr handle) : base(handle)
		{
			Initialize ();
		}

		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public CtmHorizon3RadioButtonController(NSCoder coder) : base(coder)
		{
			Initialize ();
		}

		// Call to load from the XIB/NIB file
		public CtmHorizon3RadioButtonController() : base("CtmHorizon3RadioButton", NSBundle.MainBundle)
		{
			Initialize ();
		}

		// Shared initialization code
		void Initialize ()
		{
			// The first label and the first cell show the X3F variant until displayType is
			// assigned.
			m_displayType = CtmHorizon3RadioButtonCell.Type.X3FMode;
		}
		#endregion

		//strongly typed view accessor
		public new CtmHorizon3RadioButton View {
			get {
				return (CtmHorizon3RadioButton)base.View;
			}
		}

        /// <summary>
        /// Wired as the matrix action. It forwards the matrix sender unchanged, with null event
        /// args.
        /// </summary>
        partial void SelectionChanged(NSObject sender)
		{
            if (MatrixSelectionChanged != null) {
                MatrixSelectionChanged(sender, null);
            }
        }

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

		}
        protected override void Dispose(bool disposing)
        {
            // Clearing target and action first stops the matrix from sending actions to this
            // controller while it is being torn down.
            matrix.Target = null;
            matrix.Action = null;
            // Release the NSImage from the Image property of NSImageView
            if (imgBk.Image != null)
            {
                imgBk.Image.Dispose();
                imgBk.Image = null;
            }
            if (imgX3F.Image != null)
            {
                imgX3F.Image.Dispose();
                imgX3F.Image = null;
            }
            if (imgAuto.Image != null)
            {
                imgAuto.Image.Dispose();
                imgAuto.Image = null;
            }
            if (imgCustom.Image != null)
            {
                imgCustom.Image.Dispose();
                imgCustom.Image = null;
            }

            
            // The root view is disposed before the outlet wrappers are released and before the
            // base dispose runs.
            this.View.Dispose();
            ReleaseDesignerOutlets();
            base.Dispose(disposing);
        }

		public CtmHorizon3RadioButtonCell.Type displayType {
			get {
				return m_displayType;
			}
			set{
				m_displayType = value;
				// Uses the first cell's current displaySize so the new label matches the scale
				// already in use. This fails if that cell is not a CtmHorizon3RadioButtonCell.
				CtmHorizon3RadioButtonCell cell = matrix.Cells [0] as CtmHorizon3RadioButtonCell;
				imgX3F.Image = getLabelImage (cell.displaySize, 0);
                // Puts the new label at x = 0 and y = background height + 1. For example, a
                // 21-pt-high background gives y = 22.
                this.imgX3F.Frame = new CGRect(new CGPoint(0, this.imgBk.Image.Size.Height + 1), imgX3F.Image.Size);
				updateType2Cell ();
			}
		}

		public ECharIconSize displaySize {
			set {
				updateSize (value);
			}
		}

		/// <summary>
		/// Reads and sets the column of row 0. NSMatrix reports -1 for SelectedColumn when no cell
		/// is selected.
		/// </summary>
		public new nint Value {
			get {
				return matrix.SelectedColumn;
			}
			set {
				matrix.SelectCell (0, value);
			}
		}

		public new bool Enabled {
			get {
				return matrix.Enabled;
			}
			set {
				matrix.Enabled = value;
			}
		}
                
        #region -----Private Function Method -----

		/// <summary>
		/// Pushes the stored type into the first cell only. It does nothing before the matrix
		/// outlet is connected.
		/// </summary>
		private void updateType2Cell(){
			if(matrix != null){
				(matrix.Cells [0] as CtmHorizon3RadioButtonCell).displayType = m_displayType;
			}
		}

		private void updateSize(ECharIconSize displaySize) {
			// Every cell must be a CtmHorizon3RadioButtonCell, or the cast gives null and the
			// assignment throws.
			foreach (NSCell cell in matrix.Cells) {
				(cell as CtmHorizon3RadioButtonCell).displaySize = displaySize;
			}

			// Disposes the old images before loading replacements, so no stale native images stay
			// behind when the size changes.
			if (this.imgBk.Image != null) {
				this.imgBk.Image.Dispose ();
			}
			if (this.imgX3F.Image != null) {
				this.imgX3F.Image.Dispose ();
			}
			if (this.imgAuto.Image != null) {
				this.imgAuto.Image.Dispose ();
			}
			if (this.imgCustom.Image != null) {
				this.imgCustom.Image.Dispose ();
			}

			this.imgBk.Image = getBkImage(displaySize);
			this.imgX3F.Image = getLabelImage(displaySize, 0);
			this.imgAuto.Image = getLabelImage(displaySize, 1);
			this.imgCustom.Image = getLabelImage(displaySize, 2);

            // Each known size gets its own matrix frame, and the negative origins push it past the
            // view's left and bottom edges. Any other value leaves the frame as it was.
            switch (displaySize)
            {
				case ECharIconSize.E_CHARICON_SIZE_NORMAL:
					matrix.Frame = new CGRect (new CGPoint (-16f, -1f), new CGSize (157f, 21f));
					break;
				case ECharIconSize.E_CHARICON_SIZE_MID:
					matrix.Frame = new CGRect (new CGPoint (-24f, -2f), new CGSize (200f, 21f));
					break;
				case ECharIconSize.E_CHARICON_SIZE_LARGE:
					matrix.Frame = new CGRect (new CGPoint (-28f, -7f), new CGSize (238f, 34f));
					break;
            }

        	// Layout for the labels: X3F sits at x = 1, Auto is centred and Custom is
        	// right-aligned, all one point above the background's height. Example: a 140-wide
        	// background with a 30-wide Auto and a 40-wide Custom gives x = round((140-2-30)/2) =
        	// 54 and x = 140-40-1 = 99.
        	this.imgBk.Frame = new CGRect (new CGPoint (0, 0), this.imgBk.Image.Size);
			this.imgX3F.Frame = new CGRect (new CGPoint (1, this.imgBk.Image.Size.Height + 1), this.imgX3F.Image.Size);
			this.imgAuto.Frame = new CGRect (new CGPoint ((float)(Math.Round ((this.imgBk.Image.Size.Width - 2 - this.imgAuto.Image.Size.Width) / 2)), this.imgBk.Image.Size.Height + 1), this.imgAuto.Image.Size);
			this.imgCustom.Frame = new CGRect (new CGPoint (this.imgBk.Image.Size.Width - this.imgCustom.Image.Size.Width - 1, this.imgBk.Image.Size.Height + 1), this.imgCustom.Image.Size);
		}

		/// <summary>
		/// Picks the background for each known size and returns null for any other value.
		/// </summary>
		private NSImage getBkImage(ECharIconSize displaySize) {
			NSImage imag = null;

			switch (displaySize) {
			case ECharIconSize.E_CHARICON_SIZE_NORMAL:
				imag = NSImage.ImageNamed ("SelecterBar_rv.png");
				break;
			case ECharIconSize.E_CHARICON_SIZE_MID:
				imag = NSImage.ImageNamed ("X125_SelecterBar_rv.png");
				break;
			case ECharIconSize.E_CHARICON_SIZE_LARGE:
				imag = NSImage.ImageNamed ("X150_SelecterBar_rv.png");
				break;
			}

			return imag;
		}

		/// <summary>
		/// nTag 0 is the first label, whose image also depends on m_displayType (X3F, X3I, or File
		/// for any other type). nTag 1 is Auto and nTag 2 is Custom. Mid and large sizes use the
		/// X125 and X150 image names. An unmatched size or tag returns null.
		/// </summary>
		private NSImage getLabelImage(ECharIconSize displaySize, int nTag) {
			NSImage imag = null;

			switch (displaySize) {
			case ECharIconSize.E_CHARICON_SIZE_NORMAL:
				switch (nTag) {
				case 0:
					if (this.m_displayType == CtmHorizon3RadioButtonCell.Type.X3FMode) {
						imag = NSImage.ImageNamed ("X3F_Str.png");
					} else if (this.m_displayType == CtmHorizon3RadioButtonCell.Type.X3IMode) {
						imag = NSImage.ImageNamed ("X3I_Str.png");
					} else {
						imag = NSImage.ImageNamed ("File_Str.png");
					}
					break;

				case 1:
					imag = NSImage.ImageNamed ("Auto_Str.png");
					break;

				case 2:
					imag = NSImage.ImageNamed ("Cstm_Str.png");
					break;
				}

				break;
			case ECharIconSize.E_CHARICON_SIZE_MID:
				switch (nTag) {
				case 0:
					if (this.m_displayType == CtmHorizon3RadioButtonCell.Type.X3FMode) {
						imag = NSImage.ImageNamed ("X125_X3F_Str.png");
					} else if (this.m_displayType == CtmHorizon3RadioButtonCell.Type.X3IMode) {
						imag = NSImage.ImageNamed ("X125_X3I_Str.png");
					} else {
						imag = NSImage.ImageNamed ("X125_File_Str.png");
					}
					break;

				case 1:
					imag = NSImage.ImageNamed ("X125_Auto_Str.png");
					break;

				case 2:
					imag = NSImage.ImageNamed ("X125_Cstm_Str.png");
					break;
				}

				break;
			case ECharIconSize.E_CHARICON_SIZE_LARGE:
				switch (nTag) {
				case 0:
					if (this.m_displayType == CtmHorizon3RadioButtonCell.Type.X3FMode) {
						imag = NSImage.ImageNamed ("X150_X3F_Str.png");
					} else if (this.m_displayType == CtmHorizon3RadioButtonCell.Type.X3IMode) {
						imag = NSImage.ImageNamed ("X150_X3I_Str.png");
					} else {
						imag = NSImage.ImageNamed ("X150_File_Str.png");
					}
					break;

				case 1:
					imag = NSImage.ImageNamed ("X150_Auto_Str.png");
					break;

				case 2:
					imag = NSImage.ImageNamed ("X150_Cstm_Str.png");
					break;
				}

				break;
			}

			return imag;
		}

        #endregion
    }
}
