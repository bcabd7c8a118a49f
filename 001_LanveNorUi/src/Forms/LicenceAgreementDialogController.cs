/*
 * Shows a licence agreement in a read-only text view and lets the user copy it to the clipboard or
 * close the dialog. AwakeFromNib colours the window, skins both buttons, wires the copy button to
 * dialogOk and the OK button to dialogCancel, installs a window delegate built with this
 * controller, and then loads the text. The text is read from the culture directory as UTF-16. On
 * any read error, a localized message is shown instead. The loaded string is also kept in a text
 * field outside the view hierarchy, which dialogOk copies. Closing by button or by the title-bar
 * close stops the modal session with an OK response and closes the window.
 */
using AppKit;
using Foundation;
using ObjCRuntime;
using System;
using System.IO;
using System.Text;

using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;

using CoreGraphics;

using PreferenceManager = LanveNor.Manager.PreferenceManager.PreferenceManager;
using StringTxtData = LanveNor.Manager.PreferenceManager.StringTxtData;

namespace LanveNor.Ui.Forms {
	
	[Register ("LicenceAgreementDialogController")]
	public class LicenceAgreementDialogController : NSWindowController, IWindowClosingDelegate {
		
		/// <summary>
		/// File name joined onto the path from PreferenceManager.getCultureDirectoryPath.
		/// </summary>
		private const string sLicenseAgreementText = "License.txt";
		
		/// <summary>
		/// Passed to Encoding.GetEncoding to decode the licence file.
		/// </summary>
		private const string sStreamReaderEncodingCode = "utf-16";
		
		private AboutBrirerelDialogDelegate m_delegate;
		
		[Outlet]
		private CtmButton BtnLicenseCopy { get; set; }
		
		[Outlet]
		private CtmButton BtnOK { get; set; }
		
		[Outlet]
		private NSTextView InnerTextView { get; set; }
		
		[Outlet]
		private NSTextField LabelCaution { get; set; }
		
		[Outlet]
		private NSScrollView TextViewLicense { get; set; }
		
		private void ReleaseDesignerOutlets() {
			if (BtnLicenseCopy != null) {
				BtnLicenseCopy.Dispose ();
				BtnLicenseCopy = null;
			}

			if (BtnOK != null) {
				BtnOK.Dispose ();
				BtnOK = null;
			}

			if (LabelCaution != null) {
				LabelCaution.Dispose ();
				LabelCaution = null;
			}

			if (TextViewLicense != null) {
				TextViewLicense.Dispose ();
				TextViewLicense = null;
			}

			if (InnerTextView != null) {
				InnerTextView.Dispose ();
				InnerTextView = null;
			}
		}
		
		private NSPasteboardReading[] pasteboardReadingText {get;set;}
		
		/// <summary>
		/// Starts empty and is replaced in LicenseAgreementDialogRead with the loaded text, which
		/// dialogOk later puts on the pasteboard.
		/// </summary>
		private NSTextField _nsTextField = new NSTextField();
		
		public LicenceAgreementDialogController (IntPtr handle) : base (handle) {
			Initialize ();
		}
		
		[Export ("initWithCoder:")]
		public LicenceAgreementDialogController (NSCoder coder) : base (coder) {
			Initialize ();
		}

		public LicenceAgreementDialogController () : base ("LicenceAgreementDialog") {
			Initialize ();
		}
		
		void Initialize () {
		}
		
		// Shared initialization code
		
		//strongly typed window accessor
		public new LicenceAgreementDialog Window {
			get {
				return (LicenceAgreementDialog)base.Window;
			}
		}
		
		// called after the window is loaded
		public override void AwakeFromNib()
		{
			// perform base clase method.
			base.AwakeFromNib();
			
			// set title bar color.
			const float fVal1 = 0x2c / 255f;
			// All three channels are 0x2c / 255, about 0.17, so the background is an opaque dark
			// grey.
			const float fVal2 = 0x2c / 255f;
			const float fVal3 = 0x2c / 255f;
			Window.BackgroundColor = NSColor.FromDeviceRgba(fVal1, fVal2, fVal3, 1f);
			
			AppDelegate appDelegate = NSApplication.SharedApplication.Delegate as AppDelegate;
			appDelegate.SetupButtonImage(BtnLicenseCopy, "Universal_Btn_stay.png", "Universal_Btn_rollover.png", "Universal_Btn_click.png");
			appDelegate.SetupButtonImage(BtnOK, "Universal_Btn_stay108.png", "Universal_Btn_rollover108.png", "Universal_Btn_click108.png");
			
			// setup events
			BtnLicenseCopy.Activated += dialogOk;
			// The roles cross over: the copy button runs dialogOk, and the OK button runs
			// dialogCancel to close.
			BtnOK.Activated += dialogCancel;
			
			// setup the window event instance
			m_delegate = new AboutBrirerelDialogDelegate(this);
			Window.Delegate = m_delegate;
			
			
			// Runs last, after the window, buttons and delegate are set up.
			LicenseAgreementDialogRead();	// license agreement custom method called.
			

		}

		// perform dispose method, the name defined in base class is protected.
		protected override void Dispose(bool disposing) {
			// release window event instance
			m_delegate.Dispose();
			// The delegate is released and detached before the window is disposed.
			m_delegate = null;
			Window.Delegate = null;
			
			// clear event
			if (BtnLicenseCopy != null) BtnLicenseCopy.Activated -= dialogOk;
			if (BtnOK != null) BtnOK.Activated -= dialogCancel;
			
			// The colour created in AwakeFromNib is disposed and then replaced with the clear
			// colour, so the window no longer refers to the disposed object.
			Window.BackgroundColor.Dispose();
			Window.BackgroundColor = NSColor.Clear;
			
			Window.Dispose();
			ReleaseDesignerOutlets();
			
			// base class call last.
			base.Dispose(disposing);
		}
		// AboutBrirerel_Dialog_ok
		public void dialogOk (object sender, EventArgs e) {
			// copy clip board		
			NSPasteboard pasteboard = NSPasteboard.GeneralPasteboard;
			pasteboard.ClearContents();

			// Copies the text gathered at load time, which is the error message when the file
			// could not be read.
			pasteboard.SetStringForType(_nsTextField.StringValue, "NSStringPboardType");
		}

		// AboutBrirerel_Dialog_cancel
		public void dialogCancel (object sender, EventArgs e) {
			// Ends the modal session with OK whichever path closed the dialog.
			NSApplication.SharedApplication.StopModalWithCode((Int32)NSModalResponse.OK);
			Close();
		}
		
		public bool WindowShouldClose(NSObject sender) {
			// set when X button is clicked.
			dialogCancel(sender, null);
			// Returning false stops AppKit's own close; dialogCancel has already stopped the modal
			// session and closed the window.
			return false;
		}
		
		// LicenceAgreementDialog_Read
		private void LicenseAgreementDialogRead() {
			
			// license agreement text.
			string licenseAgreementPath = 
				Path.Combine(PreferenceManager.getCultureDirectoryPath(), 
				             sLicenseAgreementText);
			
			// set text
			NSTextField textField = new NSTextField();
			// Any failure to open or decode the file, such as a missing License.txt, falls back to
			// the localized error text.
			try {
				using (StreamReader streamReader = new StreamReader(
					licenseAgreementPath, Encoding.GetEncoding (sStreamReaderEncodingCode))) {
					textField.StringValue = streamReader.ReadToEnd();
				}
			} catch (Exception) {
				StringTxtData stringtxt = Utility.GetStringTxt4Control( "E_STR_LICENCEDLG_CANNOT_READ" );
				textField.StringValue = stringtxt.Text;
			}
			_nsTextField = textField;
			
			// Maintain display.
			// select all contents and set font.
			InnerTextView.SelectAll(this);
			var currentRange = InnerTextView.SelectedRange;
			
			// Place the cursor at the end of the sentence
			var tempRange = new NSRange(currentRange.Length, 0);
			InnerTextView.SetSelectedRange(tempRange);
			
			// Set text
			InnerTextView.InsertText((NSString)textField.StringValue);
			
			InnerTextView.Editable = false;
			
			// reacquire
			InnerTextView.SelectAll(this);
			currentRange = InnerTextView.SelectedRange;
			
			// font setting
			NSFont font = NSFont.FromFontName("Verdana", 10);
			// FromFontName returns null when the font is not installed, so a second font is tried.
			if (font == null) {
				font = NSFont.FromFontName("Lucida Grande", 10);
			}
			InnerTextView.SetFont(font, currentRange);
			
			//set the cursor to the beginning of the sentence
			InnerTextView.SetSelectedRange(new NSRange(0, 0));
			

			// origin point is (0,0).
			TextViewLicense.ContentView.SetBoundsOrigin(new CGPoint(0, 0));
		}
	}
}
