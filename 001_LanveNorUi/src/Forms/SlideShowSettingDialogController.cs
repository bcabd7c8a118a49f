/*
 * Slideshow settings dialog for transition style, seconds per slide and looping. On load it fills
 * the transition list from a TransitionDataSource and restores the three values from preference
 * keys under SlideShow/. On OK it reads the controls into the public properties and writes them
 * back to preferences before the base OK handling runs. The transition is stored as a list index
 * but exposed as the data source's style value.
 */
using System;
using Foundation;
using AppKit;
using LanveNor.Ui.Control;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Forms
{
	[Register ("SlideShowSettingDialogController")]
	public class SlideShowSettingDialogController : CtmDialogController
	{
		#region Properties

		#region designer properties
		[Outlet]
		NSTextField lblTransition { get; set; }

		[Outlet]
		NSTextField lblDistSecond { get; set; }

		[Outlet]
		NSButton chkLoop { get; set; }

		[Outlet]
		CtmButton btnCancel { get; set; }

		[Outlet]
		CtmButton btnOk { get; set; }

		[Outlet]
		CtmDropDownlist comboDuration { get; set; }

		[Outlet]
		CtmDropDownlist comboTransition { get; set; }
		#endregion

		#region private properties
		/// <summary>
		/// Supplies the transition list and maps the selected index to the style value kept at OK;
		/// owned here and disposed in Dispose.
		/// </summary>
		private Control.TransitionDataSource m_dataSource;

		/// <summary>
		/// Holds the stored preference string after openPreference, but the data source's style
		/// value after dialogOk.
		/// </summary>
		private string m_transitionStyle;
		private int m_duration;
		private bool m_loop;

		/// <summary>
		/// Type stores the selected list index as text, Duration the seconds, and Loop "1" or "0".
		/// </summary>
		private const string kSettingType     = "SlideShow/Type";
		private const string kSettingDuration = "SlideShow/Duration";
		private const string kSettingLoop     = "SlideShow/Loop";
		#endregion

		#region Public properties
		public string TransitionStyle {
			get { return m_transitionStyle; }
			private set { m_transitionStyle = value; }
		}

		public int Duration {
			get { return m_duration; }
			private set { m_duration = value; }
		}

		public bool Loop {
			get { return m_loop; }
			private set { m_loop = value; }
		}
		#endregion
		#endregion


		#region Constructors

		// Called when created from unmanaged code
		public SlideShowSettingDialogController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}

		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public SlideShowSettingDialogController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		// Call to load from the XIB/NIB file
		public SlideShowSettingDialogController () : base ("SlideShowSettingDialog")
		{
			Initialize ();
		}

		// Shared initialization code
		void Initialize ()
		{
		}
		#endregion


		#region Public methods
		public new SlideShowSettingDialog Window {
			get { return (SlideShowSettingDialog)base.Window; }
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

			// resource
			RenameUserInterfaceItems(this.Window.ContentView.Subviews);

			this.SetupTextButton(btnOk, RETURN_CODE.OK, false);
			this.SetupTextButton(btnCancel, RETURN_CODE.CANCEL, false);

			this.m_dataSource = new Control.TransitionDataSource();
			this.comboTransition.DataSource = this.m_dataSource;

			// Runs after the data source is attached, so the stored index is selected in a filled
			// list.
			this.openPreference();
		}

		protected override void Dispose (bool disposing)
		{
			if (null != this.m_dataSource) {
				this.m_dataSource.Dispose ();
				this.m_dataSource = null;
			}

			this.Window.Dispose();

			ReleaseDesignerOutlets ();
			base.Dispose (disposing);
		}
		#endregion


		#region Overrides
		public override void dialogOk (object sender, EventArgs e)
		{
			// All three controls are read before closePreference, which saves m_duration and
			// m_loop. Duration is the combo's displayed integer text, not its index.
			this.m_transitionStyle = this.m_dataSource.ObjectValueForStyle (Convert.ToInt32(this.comboTransition.SelectedIndex));
			this.m_duration = ((NSTextField)this.comboDuration).Cell.IntValue;
			this.m_loop = this.chkLoop.State == NSCellStateValue.On;

			this.closePreference ();

			base.dialogOk (sender, e);
		}
		#endregion


		#region Private methods
		private void ReleaseDesignerOutlets ()
		{
			if (lblTransition != null) {
				lblTransition.Dispose ();
				lblTransition = null;
			}

			if (lblDistSecond != null) {
				lblDistSecond.Dispose ();
				lblDistSecond = null;
			}

			if (chkLoop != null) {
				chkLoop.Dispose ();
				chkLoop = null;
			}

			if (btnCancel != null) {
				btnCancel.Dispose ();
				btnCancel = null;
			}

			if (btnOk != null) {
				btnOk.Dispose ();
				btnOk = null;
			}

			if (comboDuration != null) {
				comboDuration.Dispose ();
				comboDuration = null;
			}

			if (comboTransition != null) {
				comboTransition.Dispose ();
				comboTransition = null;
			}
		}

		private void openPreference ()
		{
			this.m_transitionStyle = PreferenceManager.getSPhotoproXMLFileStringValue (kSettingType);
			this.m_duration = PreferenceManager.getSPhotoproXMLFileIntValue (kSettingDuration);
			string strLoop = PreferenceManager.getSPhotoproXMLFileStringValue (kSettingLoop);
			// Only the exact string "1" turns looping on; a missing or other value leaves it off.
			this.m_loop = (strLoop == "1" ? true : false);

			int typ = 0;
			bool isInt = int.TryParse (this.m_transitionStyle, out typ);
			// A non-numeric stored type selects item 0. Duration is 1-based while the list is
			// 0-based, so a stored 3 selects item 2.
			this.comboTransition.SelectItem (isInt ? (nint)typ : 0);
			this.comboDuration.SelectItem (this.m_duration - 1);
			this.chkLoop.State = this.m_loop ? NSCellStateValue.On : NSCellStateValue.Off;
		}

		private void closePreference ()
		{
			// The type is saved as the selected index, matching how openPreference reads it back,
			// not as the style value held in TransitionStyle.
			PreferenceManager.setSPhotoproXMLFileValue (kSettingType, this.comboTransition.SelectedIndex.ToString(), true);
			PreferenceManager.setSPhotoproXMLFileValue (kSettingDuration, this.m_duration.ToString(), true);
			PreferenceManager.setSPhotoproXMLFileValue (kSettingLoop, (this.m_loop ? "1" : "0"), true);
		}
		#endregion

	}
}
