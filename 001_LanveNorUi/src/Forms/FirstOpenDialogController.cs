using System;

using ObjCRuntime;
using Foundation;
using AppKit;

namespace LanveNor.Ui.Forms {
	[Register ("FirstOpenDialogController")]
	public class FirstOpenDialogController : NSWindowController {
		void ReleaseDesignerOutlets ()
		{
		}

		#region Init
		#region Constructors

		// Called when created from unmanaged code
		public FirstOpenDialogController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public FirstOpenDialogController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		// Call to load from the XIB/NIB file
		public FirstOpenDialogController () : base ("FirstOpenDialog")
		{
			Initialize ();
		}
		// Shared initialization code
		void Initialize ()
		{
		}
		#endregion
		#endregion

		/// <summary>
		/// This is a typed view of base.Window. The cast fails if the nib's window is of another
		/// class.
		/// </summary>
		public new FirstOpenDialog Window {
			get { return (FirstOpenDialog)base.Window; }
		}

		public override void AwakeFromNib () {
			base.AwakeFromNib ();
		}	
		protected override void Dispose (bool disposing) {
			
			// The window is disposed before the base controller, following the same order as the
			// other dialogs.
			if (disposing && IsWindowLoaded)
				Window?.Dispose ();
			base.Dispose(disposing);
		}
	}
}
