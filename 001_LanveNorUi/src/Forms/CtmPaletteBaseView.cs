/*
 * Supplies the container view for the palette panels. Its coordinates are flipped, so the palette
 * controller can stack panels downward from the top edge.
 */
using System;
using Foundation;
using AppKit;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Ui.Utilities;
using LanveNor.Manager;
using LanveNor.Manager.Process;
using LanveNor.Common;

namespace LanveNor.Ui.Forms
{
	/// <summary>
	/// Base view class for CtmPaletteCtrl.
	/// </summary>
	[Register("CtmPaletteBaseView")]
	public class CtmPaletteBaseView : NSView
	{
		#region Constructors
		public CtmPaletteBaseView(IntPtr handle) : base(handle)
		{
			Initialize();
		}

		[Export("initWithCoder:")]
		public CtmPaletteBaseView(NSCoder coder) : base(coder)
		{
			Initialize();
		}

		void Initialize()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// With Y growing downward, RecalcLayout can put the first panel at Y 0 and place each
		/// later panel at the running sum of the heights above it.
		/// </summary>
		public override bool IsFlipped
		{
			get {
				// Coordinate origin is upper-left.
				return true;
			}
		}
		#endregion
	}
}
