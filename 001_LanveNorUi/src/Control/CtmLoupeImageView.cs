/*
 * A UIImageView that holds its owning CtmPictureBox and asks it for the current cursor unless the
 * owner's loupe lock is active. Touch-began events are swallowed without reaching the base class.
 */
using System;

using UIKit;
using Foundation;
using CoreGraphics;

namespace LanveNor.Ui.Control
{
	//--------------------------------------------------------------------------
	// UIImageView extend class
	//--------------------------------------------------------------------------
	public class CtmLoupeImageView : UIImageView
	{
		private CtmPictureBox? m_parentController;

		/// <summary>
		/// A view created with this handle constructor has no owner, so ResetCursorRects needs the
		/// other constructor.
		/// </summary>
		public CtmLoupeImageView(IntPtr handle) : base(handle)
		{
			Initialize();
		}

		private void Initialize()
		{
		}

		public CtmLoupeImageView(CtmPictureBox parent)
		{
			m_parentController = parent;
			Initialize();
		}

		protected override void Dispose(bool disposing)
		{
			m_parentController = null;
			base.Dispose(disposing);
		}

		public void ResetCursorRects()
		{
			if (m_parentController!.LoupeLockActive)
			{
				return;
			}
			m_parentController.GetCurrentCursor();
		}

		public override void TouchesBegan(NSSet? touches, UIEvent? evt) 
		{
			return;
		}
	}
}
