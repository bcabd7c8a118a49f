/*
 * Drives a one-row, three-column radio matrix with an image label placed along each column. It
 * maps the selected column to a 1-based index and raises ValueChanged on each matrix action. The
 * display size and label images come from the CtmSppaSelectorBase base class. updateSize pushes
 * the size into every cell and swaps in fresh label images, and for the normal size it also
 * repositions the matrix and labels. AwakeFromNib runs updateSize once the outlets exist.
 */
using System;

using Foundation;
using AppKit;
using CoreGraphics;
using ObjCRuntime;
using LanveNor.Ui.Control;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.UiParts
{
	[Register("CtmSppaSelectorHController")]
	public class CtmSppaSelectorHController : CtmSppaSelectorBase
	{
		internal event EventHandler ValueChanged;

		[Outlet]
		private NSImageView imgG1 { get; set; }

		[Outlet]
		private NSImageView imgG2 { get; set; }

		[Outlet]
		private NSImageView imgG3 { get; set; }

		[Outlet]
		private NSMatrix matrix { get; set; }
		
		#region Constructors

		// Called when created from unmanaged code
		public CtmSppaSelectorHController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}

		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public CtmSppaSelectorHController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		// Call to load from the XIB/NIB file
		public CtmSppaSelectorHController () : base ("CtmSppaSelectorH")
		{
			Initialize ();
		}

		// Shared initialization code
		void Initialize ()
		{
		}

		#endregion

		//strongly typed view accessor
		public new CtmSppaSelectorH View {
			get {
				return (CtmSppaSelectorH) base.View;
			}
		}
		
		#region Events
		[Action("HandleSelectionChanged:")] private void HandleSelectionChanged(NSObject sender)
		{
			if( null != ValueChanged )
				ValueChanged(this, null);
		}
		#endregion
		
		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
			updateSize();
		}
		
		protected override void Dispose(bool disposing)
		{
			// Label images are disposed and detached before the view and outlets go, because
			// ReleaseDesignerOutlets nulls the image views these lines read.
			if( null != imgG1.Image )
			{
				imgG1.Image.Dispose();
				imgG1.Image = null ; 
			}
			if( null != imgG2.Image )
			{
				imgG2.Image.Dispose();
				imgG2.Image = null ; 
			}
			if( null != imgG3.Image )
			{
				imgG3.Image.Dispose();
				imgG3.Image = null ; 
			}
			View.Dispose();
			ReleaseDesignerOutlets();
			base.Dispose(disposing);
		}

		private void ReleaseDesignerOutlets()
		{
			if( null != imgG1 )
			{
				imgG1.Dispose();
				imgG1 = null;
			}
			if( null != imgG2 )
			{
				imgG2.Dispose();
				imgG2 = null;
			}
			if( null != imgG3 )
			{
				imgG3.Dispose();
				imgG3 = null;
			}
			if( null != matrix )
			{
				matrix.Dispose();
				matrix = null;
			}
		}
		
		#region Accessors
		public override bool Enabled
		{
			get
			{
				return matrix.Enabled;
			}
			set
			{
				matrix.Enabled = value;
				imgG1.Enabled = value;
				imgG2.Enabled = value;
				imgG3.Enabled = value;
			}
		}
		
		public override int SelectedIndex
		{
			get
			{
				// Column 0 reads as 1 and column 2 as 3. With nothing selected, SelectedColumn is
				// -1, giving 0.
				return (int) matrix.SelectedColumn + 1;
			}
			set
			{
				// Converts back to a zero-based column in row 0, so 2 selects cell (0,1).
				matrix.SelectCell(0, value - 1);
			}
		}
		#endregion
		
		#region Updates
		override protected void updateSize()
		{
			foreach( NSCell cell in matrix.Cells )
			{
				(cell as CtmOvalRadioButtonCell).displaySize = m_displaySize;
			}
			
			// Each call disposes the current label images before asking getLabelImage for new
			// ones.
			if( null != imgG1.Image )
				imgG1.Image.Dispose();
			if( null != imgG2.Image )
				imgG2.Image.Dispose();
			if( null != imgG3.Image )
				imgG3.Image.Dispose();
			
			imgG1.Image = getLabelImage(1);
			imgG2.Image = getLabelImage(2);
			imgG3.Image = getLabelImage(3);
			
			switch( m_displaySize )
			{
			// Only the normal size has a layout here, and any other size keeps the current frames.
			// Labels sit at x 21, 69 and 117, which is 48 points apart, and each takes its image's
			// size.
			case ECharIconSize.E_CHARICON_SIZE_NORMAL:
				matrix.Frame = new CGRect( new CGPoint(0,0), new CGSize(142,11) );
				
				imgG1.Frame = new CGRect( new CGPoint(21,0), imgG1.Image.Size );
				imgG2.Frame = new CGRect( new CGPoint(69,0), imgG2.Image.Size );
				imgG3.Frame = new CGRect( new CGPoint(117,0), imgG3.Image.Size );
				break;
			}
		}
		#endregion
		
		private	void	SelectCell( int nIndex )
		{
			switch( nIndex )
			{
			case 1:		matrix.SelectCell( 0, 0 );	break;
			case 2:		matrix.SelectCell( 0, 1 );	break;
			case 3:		matrix.SelectCell( 0, 2 );	break;
			default:	break;
			}
		}
	}
}
