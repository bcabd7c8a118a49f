/*
 * Drives a three-row, one-column radio matrix with an image label beside each row. It maps the
 * selected row to a 1-based index and raises ValueChanged on each matrix action. Label images and
 * the current display size come from the CtmSppaSelectorBase base class. updateSize, run from
 * AwakeFromNib, sets the size on every cell, replaces the label images, and lays out the matrix
 * and labels for the normal, mid or large size. Hidden and Enabled are applied to the matrix and
 * all three labels together, and both getters read the matrix.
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
	[Register("CtmSppaSelectorVController")]
	public class CtmSppaSelectorVController : CtmSppaSelectorBase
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
		public CtmSppaSelectorVController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}

		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public CtmSppaSelectorVController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		// Call to load from the XIB/NIB file
		public CtmSppaSelectorVController () : base ("CtmSppaSelectorV")
		{
			Initialize ();
		}

		// Shared initialization code
		void Initialize ()
		{
		}

		#endregion

		//strongly typed view accessor
		public new CtmSppaSelectorV View {
			get {
				return (CtmSppaSelectorV) base.View;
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
		
		/// <summary>
		/// Images are freed and detached first, while the image view outlets still exist.
		/// ReleaseDesignerOutlets then nulls those outlets.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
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
		
		public override bool Hidden
		{
			get
			{
				return matrix.Hidden;
			}
			set
			{
				matrix.Hidden = value;
				imgG1.Hidden = value;
				imgG2.Hidden = value;
				imgG3.Hidden = value;
			}
		}
		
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
				// Row 0 reads as 1 and row 2 as 3, and no selection gives -1 + 1 = 0. The setter
				// maps back to a row in column 0, so 3 selects cell (2,0).
				return (int) matrix.SelectedRow + 1;
			}
			set
			{
				matrix.SelectCell(value - 1, 0);
			}
		}

		
		#region updates
		override protected void updateSize()
		{
			foreach( NSCell cell in matrix.Cells )
				(cell as CtmOvalRadioButtonCell).displaySize = m_displaySize;
			
			// The current label images are disposed before getLabelImage supplies replacements for
			// the new size.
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
			// Labels share one x offset to the right of the matrix and step by 12 in y (0, 12,
			// 24). Each is sized to its image.
			case ECharIconSize.E_CHARICON_SIZE_NORMAL:
				matrix.Frame = new CGRect( new CGPoint(0,0), new CGSize(35,35) );
				
				imgG1.Frame = new CGRect( new CGPoint(22, 0), imgG1.Image.Size );
				imgG2.Frame = new CGRect( new CGPoint(22,12), imgG2.Image.Size );
				imgG3.Frame = new CGRect( new CGPoint(22,24), imgG3.Image.Size );
				break;
			// Mid size widens the matrix to 41 by 41 and moves the labels to x 25 with a 14-point
			// step: 1, 15, 29.
			case ECharIconSize.E_CHARICON_SIZE_MID:
				matrix.Frame = new CGRect( new CGPoint(0,0), new CGSize(41,41) );
				
				imgG1.Frame = new CGRect( new CGPoint(25, 1), imgG1.Image.Size );
				imgG2.Frame = new CGRect( new CGPoint(25,15), imgG2.Image.Size );
				imgG3.Frame = new CGRect( new CGPoint(25,29), imgG3.Image.Size );
				break;
			// Large size uses a 49 by 47 matrix, and the label steps are 17 then 16 (0, 17, 33).
			// Sizes without a case keep their current frames.
			case ECharIconSize.E_CHARICON_SIZE_LARGE:
				matrix.Frame = new CGRect( new CGPoint(0,0), new CGSize(49,47) );
				
				imgG1.Frame = new CGRect( new CGPoint(28, 0), imgG1.Image.Size );
				imgG2.Frame = new CGRect( new CGPoint(28,17), imgG2.Image.Size );
				imgG3.Frame = new CGRect( new CGPoint(28,33), imgG3.Image.Size );
				break;
			}
		}
		#endregion
		
		private	void	SelectCell( int nIndex )
		{
			switch( nIndex )
			{
			case 1:		matrix.SelectCell( 0, 0 );	break;
			case 2:		matrix.SelectCell( 1, 0 );	break;
			case 3:		matrix.SelectCell( 2, 0 );	break;
			default:	break;
			}
		}
	}
}
