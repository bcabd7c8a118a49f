/*
 * Licence agreement panel. After the nib loads it uses its nib title as a key into the localized
 * string table and replaces the title only when a match exists. It then has NSUtility localize the
 * text of its content subviews.
 */
using System;
using System.Linq;
using Foundation;
using AppKit;
using LanveNor.Ui.Control;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Forms
{
	[Register ("LicenceAgreementDialog")]
	public class LicenceAgreementDialog : NSPanel
	{
		#region Constructors
		// Called when created from unmanaged code
		public LicenceAgreementDialog (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public LicenceAgreementDialog (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		void Initialize ()
		{
		}
		#endregion


		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			StringTxtData f = null;
			f = LanveNor.Ui.Utilities.Utility.GetStringTxt4Control( this.Title);
			if (f != null)
			{
				this.Title = f.Text;
			}
			NSUtility.SetupResourceTxt(this.ContentView.Subviews);
		}

		private void ReleaseDesignerOutlets ()
		{
		}
		
	}
}
