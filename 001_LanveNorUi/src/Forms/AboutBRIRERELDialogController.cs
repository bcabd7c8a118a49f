/*
 * Shows the application's about dialog. It builds a version label from the bundle short version,
 * or from the entry assembly's file version when that fails, shows the lens version and update
 * notes, and wires buttons for the licence, app update and lens update. The four-argument
 * constructor stores the update modes and version strings. AwakeFromNib then fills the labels,
 * sizes the detail label from a culture-specific Update_String.txt and grows the window by the
 * returned difference. When the window raises DisplayRevision, the version label switches to a
 * compact string built from the same split version parts; cancel restores the normal label. A
 * nested NSWindowDelegate routes the close button into dialogCancel.
 */
using System;
using System.Reflection;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Net;
using Foundation;
using AppKit;
using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.DownloadManager;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.Control;
using CoreGraphics;
using CoreAnimation;

namespace LanveNor.Ui.Forms
{
	[Register ("AboutBRIRERELDialogController")]
	public class AboutBRIRERELDialogController : LanveNor.Ui.Control.CtmDialogController,IWindowClosingDelegate
	{
		#region Const
		/// <summary>
		/// Base address and path are joined in setUpdateBtn, where the downloaded text is discarded
		/// and only success or failure matters.
		/// </summary>
		const string DOWNLOAD_SERVER_URL = "http://update-server.example";
		const string UPDINFO_A_TXT_FILE_URL = "/brirerel_updata/Update_APP.txt";

		const string sVersionT = "Version ";
		const string sRevisionT = " Revision ";
		#endregion
			
		#region Properties

		#region designer properties
		[Outlet]
		CtmButton btnAboutLicense { get; set; }

		[Outlet]
		CtmButton btnLensUpdate { get; set; }

		[Outlet]
		CtmButton btnOK { get; set; }

		[Outlet]
		CtmButton btnUpdate { get; set; }

		[Outlet]
		NSImageView ImageView { get; set; }

		[Outlet]
		NSTextField LabelDetail { get; set; }

		[Outlet]
		NSTextField Labell1 { get; set; }

		[Outlet]
		NSTextField Labell2 { get; set; }

		[Outlet]
		NSTextField Labell3 { get; set; }

		[Outlet]
		NSTextField Labell4 { get; set; }

		[Outlet]
		NSTextField LabelLens { get; set; }

		[Outlet]
		NSTextField LabelVersion { get; set; }
		#endregion

		/// <summary>
		/// Version split on '.', kept so DisplayRevision can rebuild the label from the same parts;
		/// index 0 is used as text, and indexes 1 to 3 are parsed as integers.
		/// </summary>
		private string []		sArrayVersion;
		/// <summary>
		/// Platform name appended to the normal label: Const.PLATFORM_NAME_MAC64 on the bundle
		/// path, Const.PLATFORM_NAME_MAC32 on the fallback path.
		/// </summary>
		private string			sArrayRevsion;

		/// <summary>
		/// Created in AwakeFromNib as the window's delegate and disposed in Dispose.
		/// </summary>
		private AboutBrirerelDialogDelegate m_delegate;

		/// <summary>
		/// Licence dialog, created on the first dialogOk and reused on later clicks.
		/// </summary>
		private LicenceAgreementDialogController _dialogController;
		/// <summary>
		/// Only the four-argument constructor sets these; the nib constructors leave
		/// UpdateCheckNone and empty strings, which sends setupdateText down its file-reading
		/// branch.
		/// </summary>
		private DownloadManager.UPDATE_APP m_mode = DownloadManager.UPDATE_APP.UpdateCheckNone;
		private string m_hpVersion = "";

		private DownloadManager.UPDATE_APP m_lensMode = DownloadManager.UPDATE_APP.UpdateCheckNone;
		private string m_LensVersion = "";

		#endregion Properties


		#region Constructors

		// Called when created from unmanaged code
		public AboutBRIRERELDialogController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}

		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public AboutBRIRERELDialogController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		/// <summary>
		/// The fields assigned here are read later in AwakeFromNib through setupdateText.
		/// </summary>
		public AboutBRIRERELDialogController (DownloadManager.UPDATE_APP _mode,string _HPVersion,DownloadManager.UPDATE_APP _lensMode,string _LensVersion) : base ("AboutBRIRERELDialog")
		{
			m_mode = _mode;
			m_hpVersion = _HPVersion;
			m_lensMode = _lensMode;
			m_LensVersion = _LensVersion;
			Initialize ();
		}

		// Shared initialization code
		void Initialize ()
		{
		}
		#endregion

		//strongly typed window accessor
		public new AboutBRIRERELDialog Window {
			get {
				return (AboutBRIRERELDialog)base.Window;
			}
		}
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			// Each return code pairs a button with the matching override below. btnOK uses CANCEL
			// and simply dismisses, while the licence button uses OK because dialogOk is
			// overridden to open the licence dialog.
			this.SetupTextButton(btnOK, RETURN_CODE.CANCEL, false);
			this.SetupTextButton(btnAboutLicense, RETURN_CODE.OK, true);
			this.SetupTextButton(btnUpdate, RETURN_CODE.UPDATE, true);
			this.SetupTextButton(btnLensUpdate, RETURN_CODE.LENSUPDATE, true);

			setupBackgroundImage( "BRIREREL_Splash_Screen.png");
			setAssemlyVersion ();
			// setupdateText returns how much taller LabelDetail became than its nib height, or 0.
			// The window grows by that amount with its origin kept, and in AppKit's bottom-left
			// coordinates the extra height extends upward.
			int sizeAdd = setupdateText ();
			this.Window.SetFrame (new CGRect (this.Window.Frame.X, this.Window.Frame.Y, this.Window.Frame.Width, this.Window.Frame.Height + sizeAdd), false);
			this.LabelDetail.Display ();
			this.Window.Display ();
			// double click to show versionString
			Window.DisplayRevision += DisplayRevision;

			// Routes the window's close button through AboutBrirerelDialogDelegate to
			// WindowShouldClose below.
			this.m_delegate = new AboutBrirerelDialogDelegate(this);
			this.Window.Delegate = this.m_delegate;
		}

		#region Button Event
		/// <summary>
		/// Tears down in reverse of setup: licence dialog, revision handler, window delegate, then
		/// the window and outlets before the base class.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (null != this._dialogController) {
				this._dialogController.Dispose ();
				this._dialogController = null;
			}
			Window.DisplayRevision -= DisplayRevision;

			this.m_delegate.Dispose();
			this.m_delegate = null;

			this.Window.Delegate = null;
			this.m_delegate = null;

			this.Window.Dispose ();
			ReleaseDesignerOutlets ();
			base.Dispose (disposing);
		}

		/// <summary>
		/// Reached from btnAboutLicense; it brings the licence dialog to the front as its own
		/// window and does not call the base handler, so this dialog stays open.
		/// </summary>
		public override void dialogOk (object sender, EventArgs e)
		{
			if (null == this._dialogController) {
				this._dialogController = new LicenceAgreementDialogController ();
			}
			this._dialogController.ShowWindow (this);
			this._dialogController.Window.MakeKeyAndOrderFront (this);
			this.Window.Display();
		}
		/// <summary>
		/// Re-running setAssemlyVersion resets LabelVersion to the normal format, replacing any
		/// revision string shown by DisplayRevision before the base cancel handling runs.
		/// </summary>
		public override void dialogCancel (object sender, EventArgs e)
		{
			setAssemlyVersion ();
			base.dialogCancel (sender, e);
		}

		/// <summary>
		/// Opens the update page first, then runs the base update handling and finally the base
		/// cancel handling.
		/// </summary>
		public override void dialogUpdate(object sender, EventArgs e)
		{
			this.showUpdate(sender, e);
			base.dialogUpdate(sender, e);
			base.dialogCancel (sender, e);
		}

		/// <summary>
		/// Starts the lens update through the application delegate, then runs the base lens-update
		/// and cancel handling.
		/// </summary>
		public override void dialogLensUpdate(object sender, EventArgs e)
		{
			((AppDelegate)NSApplication.SharedApplication.Delegate).UpdateLensAuto ();
			base.dialogLensUpdate(sender, e);
			base.dialogCancel (sender, e);
		}
		#endregion

		#region WindowsEvent
		/// <summary>
		/// Called through AboutBrirerelDialogDelegate when the close button is used; it sends the
		/// close into dialogCancel and returns false so AppKit does not close the window itself.
		/// </summary>
		public bool WindowShouldClose (NSObject sender)
		{
			/**
			* Force Close using 'x' button.
			*/
			this.dialogCancel (sender, null);
			return false;
		}
		#endregion

		#region otherMethod
		/// <summary>
		/// Disposes each designer outlet and nulls it; the null checks skip outlets that were never
		/// connected.
		/// </summary>
		private void ReleaseDesignerOutlets ()
		{
			if (btnAboutLicense != null) {
				btnAboutLicense.Dispose ();
				btnAboutLicense = null;
			}

			if (btnOK != null) {
				btnOK.Dispose ();
				btnOK = null;
			}

			if (btnUpdate != null) {
				btnUpdate.Dispose ();
				btnUpdate = null;
			}

			if (btnLensUpdate != null) {
				btnLensUpdate.Dispose ();
				btnLensUpdate = null;
			}

			if (ImageView != null) {
				ImageView.Dispose ();
				ImageView = null;
			}

			if (LabelDetail != null) {
				LabelDetail.Dispose ();
				LabelDetail = null;
			}

			if (LabelVersion != null) {
				LabelVersion.Dispose ();
				LabelVersion = null;
			}

			if (LabelLens != null) {
				LabelLens.Dispose ();
				LabelLens = null;
			}

			if (Labell1 != null) {
				Labell1.Dispose ();
				Labell1 = null;
			}

			if (Labell2 != null) {
				Labell2.Dispose ();
				Labell2 = null;
			}

			if (Labell3 != null) {
				Labell3.Dispose ();
				Labell3 = null;
			}

			if (Labell4 != null) {
				Labell4.Dispose ();
				Labell4 = null;
			}
		}

		/// <summary>
		/// Probes the update server by downloading the info text. Success enables btnUpdate and
		/// leaves btnLensUpdate as it is, while any exception disables both update buttons. The
		/// application status refresh runs on both outcomes.
		/// </summary>
		public void setUpdateBtn()
		{
			//ネット未接続の場合にエラーで終了する。
			try{
				Uri uri = new Uri(DOWNLOAD_SERVER_URL + UPDINFO_A_TXT_FILE_URL);
				var request = new WebClient();
				request.DownloadString(uri.ToString());
				request.Dispose();
				this.btnUpdate.Enabled = true;
			}catch(Exception){
				this.btnUpdate.Enabled = false;
				this.btnLensUpdate.Enabled = false;
			}
			((AppDelegate)AppKit.NSApplication.SharedApplication.Delegate).UpdateAppStatus ();
		}

		private void setupBackgroundImage (string backgroundImage)
		{
		}

		/// <summary>
		/// Fills LabelLens and LabelDetail and returns the change in LabelDetail's height in points
		/// for AwakeFromNib.
		/// </summary>
		private int setupdateText()
		{
			// Version Lens

			string LensVersion = this.m_LensVersion;
			string versionTxt = null;

			// Inserts a dot before the last character: "12" becomes "1.2", "105" becomes "10.5",
			// and a single "5" becomes "0.5". A null or empty value leaves versionTxt null, which
			// concatenates as empty text.
			if (LensVersion != null && LensVersion.Length >= 2)
			{
				string lastChar = LensVersion.Substring(LensVersion.Length - 1, 1);
				versionTxt = LensVersion.Substring(0, LensVersion.Length - 1) + "." + lastChar;
			}
			else if (LensVersion != null && LensVersion.Length == 1)
			{
				string c = LensVersion;
				versionTxt = "0" + "." + c;
			}

			// LensDevCheckUpdate adds the TEXT1184 note below the version and leaves btnLensUpdate
			// as it was; any other mode shows only the version and disables btnLensUpdate.
			if (this.m_lensMode == DownloadManager.UPDATE_APP.LensDevCheckUpdate) {

				StringTxtData txtData = Ui.Utilities.Utility.GetStringTxt4Control (StringTextEnums.TEXT1182.ToString ());

				StringTxtData txtImUpdData = Ui.Utilities.Utility.GetStringTxt4Control (StringTextEnums.TEXT1184.ToString ());

				NSDictionary attributes = new NSMutableDictionary ();
				((NSMutableDictionary)attributes).SetValueForKey (txtData.StringFont, NSStringAttributeKey.Font);
				((NSMutableDictionary)attributes).SetValueForKey (txtData.StringColor, NSStringAttributeKey.ForegroundColor);

				var paragraphStyle = new NSMutableParagraphStyle ();
				paragraphStyle.Alignment = NSTextAlignment.Left;

				((NSMutableDictionary)attributes).SetValueForKey (paragraphStyle, NSStringAttributeKey.ParagraphStyle);
				var AttributeString = new NSAttributedString (txtData.Text + " " + versionTxt + "\n\n" + txtImUpdData.Text, attributes);

				this.LabelLens.AttributedStringValue = AttributeString;

			} else {

				StringTxtData txtData = Ui.Utilities.Utility.GetStringTxt4Control (StringTextEnums.TEXT1182.ToString ());

				NSDictionary attributes = new NSMutableDictionary ();
				((NSMutableDictionary)attributes).SetValueForKey (txtData.StringFont, NSStringAttributeKey.Font);
				((NSMutableDictionary)attributes).SetValueForKey (txtData.StringColor, NSStringAttributeKey.ForegroundColor);

				var paragraphStyle = new NSMutableParagraphStyle ();
				paragraphStyle.Alignment = NSTextAlignment.Left;

				((NSMutableDictionary)attributes).SetValueForKey (paragraphStyle, NSStringAttributeKey.ParagraphStyle);
				var AttributeString = new NSAttributedString (txtData.Text + " " + versionTxt, attributes);

				this.LabelLens.AttributedStringValue = AttributeString;

				this.btnLensUpdate.Enabled = false;
			}

			// Detail
			var sizeWindow = LabelDetail.Frame.Height;
			// DevCheckUpdate shows two fixed strings in the TEXT1185 style and keeps the nib
			// height, so it returns 0.
			if(this.m_mode == DownloadManager.UPDATE_APP.DevCheckUpdate)
			{
				StringTxtData txtData = Ui.Utilities.Utility.GetStringTxt4Control(StringTextEnums.TEXT6103.ToString());
				StringTxtData txtData4File = Ui.Utilities.Utility.GetStringTxt4Control (StringTextEnums.TEXT1185.ToString ());

				NSDictionary attributes = new NSMutableDictionary ();
				((NSMutableDictionary)attributes).SetValueForKey (txtData4File.StringFont, NSStringAttributeKey.Font);
				((NSMutableDictionary)attributes).SetValueForKey (txtData4File.StringColor, NSStringAttributeKey.ForegroundColor);

				var paragraphStyle = new NSMutableParagraphStyle ();
				paragraphStyle.Alignment = NSTextAlignment.Left;

				((NSMutableDictionary)attributes).SetValueForKey (paragraphStyle, NSStringAttributeKey.ParagraphStyle);
				var AttributeString = new NSAttributedString (txtData4File.Text + "\n\n" +txtData.Text, attributes);

				this.LabelDetail.AttributedStringValue = AttributeString;

				// Both update buttons move 30 points right, both here and after a successful file
				// read, but not when reading fails.
				this.btnUpdate.SetFrameOrigin (new CGPoint( this.btnUpdate.Frame.X+30, this.btnUpdate.Frame.Y));
				this.btnLensUpdate.SetFrameOrigin (new CGPoint( this.btnLensUpdate.Frame.X+30, this.btnLensUpdate.Frame.Y));
				return 0;
			}
			else
			{
				// The WhatsNew flag and a non-empty m_hpVersion are written before reading, so
				// they persist even if the read below fails.
				PreferenceManager.setSPhotoproXMLFileValue ("Preference/WhatsNew", "1", true);
				if( m_hpVersion != null && !m_hpVersion.Equals("")) {
					PreferenceManager.setSPhotoproXMLFileValue ("Preference/hpVersion", m_hpVersion, true);
				}

				// A missing or unreadable file is caught below and leaves LabelDetail with its nib
				// text.
				string stringTxtPath = Path.Combine(PreferenceManager.getCultureDirectoryPath(), "Update_String.txt");

				StreamReader sr = null;
				try
				{
					StringTxtData txtData = Ui.Utilities.Utility.GetStringTxt4Control(StringTextEnums.TEXT6103.ToString());

					NSDictionary attributes = new NSMutableDictionary ();
					((NSMutableDictionary)attributes).SetValueForKey (txtData.StringFont, NSStringAttributeKey.Font);
					((NSMutableDictionary)attributes).SetValueForKey (txtData.StringColor, NSStringAttributeKey.ForegroundColor);

					var paragraphStyle = new NSMutableParagraphStyle ();
					paragraphStyle.Alignment = NSTextAlignment.Left;

					((NSMutableDictionary)attributes).SetValueForKey (paragraphStyle, NSStringAttributeKey.ParagraphStyle);

					//文言情報テキスト読込
					sr = new StreamReader(stringTxtPath);

					{
						string details = null;
						// Rows are 17 points each. The count starts at 1, adds 1 per line, and
						// adds one more row per full 120 UTF-8 bytes in a line longer than 120
						// bytes. For example, three lines, one of them 250 bytes, give 1 + 3 + 2 =
						// 6 rows, or 102 points.
						int _height = 1;
						while (sr.Peek() >= 0) {
							string str =sr.ReadLine();
							details += str+"\n";
							Encoding enc = Encoding.UTF8;
							if(120 < enc.GetByteCount(str))
							{
								int a = enc.GetByteCount(str)/120;
								_height = _height+a;
							}
							_height++;
						}

						// LensCheckUpdate appends the TEXT6104 text after a spacer line; otherwise
						// two spacer lines are added. Neither addition counts toward _height.
						if(this.m_mode == DownloadManager.UPDATE_APP.LensCheckUpdate)
						{
							details += "  \n";
							StringTxtData txtData4File = Ui.Utilities.Utility.GetStringTxt4Control (StringTextEnums.TEXT6104.ToString ());
							details += txtData4File.Text+"\n";
						}
						else
						{
							details += "  \n";
							details += "  \n";
						}

						var AttributeString = new NSAttributedString (details, attributes);

						this.LabelDetail.AttributedStringValue = AttributeString;
						this.LabelDetail.SetFrameSize(new CGSize(this.LabelDetail.Frame.Width, _height*17));

						if (null != sr) {
							sr.Close ();
						}
						this.btnUpdate.SetFrameOrigin (new CGPoint( this.btnUpdate.Frame.X+30, this.btnUpdate.Frame.Y));
						this.btnLensUpdate.SetFrameOrigin (new CGPoint( this.btnLensUpdate.Frame.X+30, this.btnLensUpdate.Frame.Y));
						// New label height minus nib height: with 6 rows and an 85-point nib label
						// this returns 102 - 85 = 17.
						return _height*17-(int)sizeWindow;
					}

				}
				catch
				{
					// Any exception in the try, including from the string lookups before the
					// reader opens, ends here and returns 0, so the window keeps its nib size.
					if (null != sr) {
						sr.Close ();
					}
					return 0;
				}
			}

		}

		/// <summary>
		/// Opens the URL stored under Preference/UpdateURL in DevCheckUpdate mode, or under
		/// Preference/UpdateDetail otherwise; nothing opens when the value is null.
		/// </summary>
		public void showUpdate(object sender, EventArgs e)
		{
			string detailURL = null;

			if(this.m_mode == DownloadManager.UPDATE_APP.DevCheckUpdate)
			{
				detailURL = PreferenceManager.getSPhotoproXMLFileStringValue("Preference/UpdateURL");
			}
			else
			{
				detailURL = PreferenceManager.getSPhotoproXMLFileStringValue("Preference/UpdateDetail");
			}

			if (null != detailURL) {
				Foundation.NSUrl url = new NSUrl (detailURL);
				AppKit.NSWorkspace.SharedWorkspace.OpenUrl (url);
			}
		}

		// アセンブリのバージョン情報（FileVersion　AssemblyVersion）が正常に取得できない場合がある対策

		private void setAssemlyVersion()
		{
			// Resolved before the try so the fallback can read its file version.
			System.Reflection.Assembly myAssembly = Assembly.GetEntryAssembly ();
			// Any exception here, such as the bundle key being absent, switches to the
			// file-version path. Minor and sub parts are shown in hex and become 0 when missing or
			// non-numeric: "2.10.3" gives "Version 2.A.3." followed by the platform name.
			try{
				sArrayRevsion = Const.PLATFORM_NAME_MAC64;
				string	sVer;
				sVer = Foundation.NSString.FromHandle(Foundation.NSBundle.MainBundle.ObjectForInfoDictionary("CFBundleShortVersionString").Handle);
				sArrayVersion	= sVer.Split( new Char [] {'.'});
				int iTempVer = 0;
				if (sArrayVersion.Length >= 2)
				{
					if( !int.TryParse(sArrayVersion[1], out iTempVer) ) {
						iTempVer = 0;
					}
				}
				int iTempSubVer = 0;
				if (sArrayVersion.Length >= 3)
				{
					if( !int.TryParse(sArrayVersion[2], out iTempSubVer) ) {
						iTempSubVer = 0;
					}
				}
				this.LabelVersion.StringValue	= sVersionT + sArrayVersion[0] + "."
					+ iTempVer.ToString( "X1" ) + "."
					+ iTempSubVer.ToString( "X1" ) + "."
					+ sArrayRevsion;
			}catch{
				//Entry.exeアセンブリのバージョン情報の取得
				FileVersionInfo fileVerInfo = FileVersionInfo.GetVersionInfo(myAssembly.Location);
				// Same formatting as the bundle path, but from the file version and with the other
				// platform constant as suffix.
				sArrayVersion	= fileVerInfo.FileVersion.Split( new Char [] {'.'});
				int iTempVer = 0;
				if (sArrayVersion.Length >= 2)
				{
					if( !int.TryParse(sArrayVersion[1], out iTempVer) ) {
						iTempVer = 0;
					}
				}
				int iTempSubVer = 0;
				if (sArrayVersion.Length >= 3)
				{
					if( !int.TryParse(sArrayVersion[2], out iTempSubVer) ) {
						iTempSubVer = 0;
					}
				}

				sArrayRevsion	= Const.PLATFORM_NAME_MAC32;
				this.LabelVersion.StringValue	= sVersionT + sArrayVersion[0] + "."
					+ iTempVer.ToString( "X1" ) + "."
					+ iTempSubVer.ToString( "X1" ) + "."
					+ sArrayRevsion;

				}
			}
		/// <summary>
		/// double click to show new revision
		/// </summary>
		private void DisplayRevision(Object sender, EventArgs e)
		{
			int iTempRev = 0;
			if (sArrayVersion.Length >= 4)
			{
				if( !int.TryParse(sArrayVersion[3], out iTempRev) ) {
					iTempRev = 0;
				}
			}

			int iTempVer = 0;
			if (sArrayVersion.Length >= 2)
			{
				if( !int.TryParse(sArrayVersion[1], out iTempVer) ) {
					iTempVer = 0;
				}
			}

			int iTempSubVer = 0;
			if (sArrayVersion.Length >= 3)
			{
				if( !int.TryParse(sArrayVersion[2], out iTempSubVer) ) {
					iTempSubVer = 0;
				}
			}

			int iTempPlatfomeId = 2;
			this.LabelVersion.StringValue = "BRIREREL_"+sArrayVersion[0]
				+ iTempVer.ToString( "X1" )
				+ iTempSubVer.ToString( "X1" )
				+ iTempRev.ToString( "X4" )
				+ iTempPlatfomeId.ToString();
		}
		#endregion
	}

	/// <summary>
	/// Window delegate that forwards the close request to an IWindowClosingDelegate, letting the
	/// controller decide whether the window closes.
	/// </summary>
	class AboutBrirerelDialogDelegate : NSWindowDelegate
	{
		internal IWindowClosingDelegate m_delegate;

		public AboutBrirerelDialogDelegate(IWindowClosingDelegate target)
		{
			this.m_delegate = target;
		}

		public override bool WindowShouldClose(NSObject sender)
		{
			return this.m_delegate.WindowShouldClose(sender);
		}
	}
}
