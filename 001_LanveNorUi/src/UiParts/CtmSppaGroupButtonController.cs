/*
 * Controls a radio matrix with one cell in row 0 and three cells in row 1, and exposes the choice
 * as a flat index from 0 to 3. It raises ValueChanged whenever the matrix fires its action. The
 * Enabled setter greys the lblLastSetting label in step with the matrix. AwakeFromNib hides the
 * unused first-row cells once the NIB outlets are connected.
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
	[Register("CtmSppaGroupButtonController")]
	public class CtmSppaGroupButtonController : NSViewController
	{
		internal event EventHandler ValueChanged;
		
		private bool	m_bEnabled;
		/// <summary>
		/// Colour the label gets back when re-enabled. Initialize sets it to white, and Enabled
		/// copies the label's own colour into it only while it is still null.
		/// </summary>
		private NSColor	m_bkTextColor;

		[Outlet]
		private NSTextField lblLastSetting { get; set; }

		[Outlet]
		private NSMatrix matrix { get; set; }

		#region Constructors

		// Called when created from unmanaged code
		public CtmSppaGroupButtonController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public CtmSppaGroupButtonController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		// Call to load from the XIB/NIB file
		public CtmSppaGroupButtonController () : base ("CtmSppaGroupButton", NSBundle.MainBundle)
		{
			Initialize ();
		}

		// Shared initialization code
		void Initialize ()
		{
			m_bkTextColor = NSColor.White;
		}

		#endregion

		//strongly typed view accessor
		public new CtmSppaGroupButton View {
			get {
				return (CtmSppaGroupButton) base.View;
			}
		}
		
		public bool Enabled
		{
			get
			{
				return m_bEnabled;
			}
			set
			{
				m_bEnabled = value;
				matrix.Enabled = m_bEnabled;

				if( null == m_bkTextColor && false == value )
					m_bkTextColor = lblLastSetting.TextColor;
				lblLastSetting.TextColor = (m_bEnabled) ? m_bkTextColor : NSColor.Gray;
			}
		}

		public int SelectedIndex
		{
			get
			{
				// Row 0 always gives 0. In row 1 the column is shifted up by one, so cell (1,2)
				// gives 3. With no selection both row and column are -1, so the result stays -1.
				int		iRow = (int) matrix.SelectedRow, iCol = (int) matrix.SelectedColumn, iIndex = -1;

				if( 0 == iRow )
					iIndex = 0;
				else if( 0 <= iCol )
					iIndex = iCol + 1;

				return	iIndex;
			}
			set
			{
				SelectCell( value );
			}
		}

		/// <summary>
		/// Reverses the SelectedIndex getter. Any value outside 0 to 3 leaves the selection
		/// unchanged.
		/// </summary>
		private	void	SelectCell( int nIndex )
		{
			switch( nIndex )
			{
			case 0:		matrix.SelectCell( 0, 0 );	break;
			case 1:		matrix.SelectCell( 1, 0 );	break;
			case 2:		matrix.SelectCell( 1, 1 );	break;
			case 3:		matrix.SelectCell( 1, 2 );	break;
			default:	break;
			}
		}
		
		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
			NSCell[] cells = matrix.Cells;
			for( int i = 0; i < cells.Length; i++ )
			{
				CtmOvalRadioButtonCell oradiobtncell = cells[i] as CtmOvalRadioButtonCell;
				if( null != oradiobtncell )
				{
					// NSMatrix lists cells in row-major order. With three columns, indices 1 and 2
					// are row 0, columns 1 and 2. They are hidden and disabled so that only cell
					// (0,0) shows in that row.
					if( 1 == i || 2 == i )
					{
						oradiobtncell.Hidden = true;
						oradiobtncell.Enabled = false;
					}
				}
			}
		}
		
		#region Events
		[Action("HandleSelectionChanged:")] private void HandleSelectionChanged(NSObject sender)
		{
			if( null != ValueChanged )
				ValueChanged(this, null);
		}
		#endregion
		
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if( null != matrix )
					View.Dispose();
				ReleaseDesignerOutlets();
			}
			base.Dispose(disposing);
		}

		private void ReleaseDesignerOutlets()
		{
			if( null != lblLastSetting )
			{
				lblLastSetting.Dispose();
				lblLastSetting = null;
			}
			if( null != matrix )
			{
				matrix.Dispose();
				matrix = null;
			}
		}
	}
}
