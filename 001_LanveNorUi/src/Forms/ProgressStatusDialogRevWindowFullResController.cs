/*
 * Controls a nib-loaded progress dialog that has a cancel button. Construction fetches the main
 * process instance. AwakeFromNib wires up the cancel button, prepares the progress bar and starts
 * at step zero with cancel disabled. Each iStep value is passed to updateProgressValue, and a
 * positive value enables cancel. Cancelling disables the button and calls the cancel callback
 * given at construction, and FinishCtl closes the dialog through the base OK path.
 */
using System;

using AppKit;
using Foundation;
using ObjCRuntime;

namespace LanveNor.Ui.Forms
{
	[Register ("ProgressStatusDialogRevWindowFullResController")]
	public class ProgressStatusDialogRevWindowFullResController : ProgressStatusDialogBaseController
	{
		[Outlet]
		LanveNor.Ui.Control.CtmButton BtnCancel { get; set; }

		[Outlet]
		AppKit.NSProgressIndicator ProgressBarState { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (ProgressBarState != null) {
				ProgressBarState.Dispose ();
				ProgressBarState = null;
			}

			if (BtnCancel != null) {
				BtnCancel.Dispose ();
				BtnCancel = null;
			}
		}

		bool IsCanceld {
			get;
			set;
		}

		public int iStep {
			set {
				// Cancel turns on only once progress is above zero: setting 0 leaves it as is,
				// while setting 5 enables it. This setter never disables it.
				if (BtnCancel.Enabled == false && 0 < value) {
					BtnCancel.Enabled = true;
				}
				this.updateProgressValue (value);
			}
		}
		public bool isInterruptStart{get;set;}

		public ProgressStatusDialogRevWindowFullResController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}

		[Export ("initWithCoder:")]
		public ProgressStatusDialogRevWindowFullResController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		public ProgressStatusDialogRevWindowFullResController () : base ("ProgressStatusDialogRevWindowFullRes")
		{
			Initialize ();
		}

		public ProgressStatusDialogRevWindowFullResController (DelegateProgressBarFunc delegateProgressBarFunc, LanveNor.Main.MainProcess.CancelManager.funcCancelPtr cancelManagerCallBack) : base ("ProgressStatusDialogRevWindowFullRes")
		{
			m_cancelManagerCallBack = cancelManagerCallBack;
			Initialize ();
		}
		public delegate int DelegateProgressBarFunc(int iPercentage);
		#region private function

		void Initialize ()
		{
			m_MainProcess = LanveNor.Main.MainProcess.MainProcess.getInstance();

			isInterruptStart = false;
		}

		private LanveNor.Main.MainProcess.CancelManager.funcCancelPtr m_cancelManagerCallBack = null;

		#endregion



		public new ProgressStatusDialogRevWindowFullRes Window {
			get { return (ProgressStatusDialogRevWindowFullRes)base.Window; }
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

			this.SetupTextButton (BtnCancel, CtmDialogController.RETURN_CODE.CANCEL, false);

			// プログレスバー初期設定
			InitializeProgressBar (ProgressBarState);

			iStep = 0;

			IsCanceld = false;

			// Disabled after SetupTextButton, so cancel stays unavailable until iStep gets a
			// positive value.
			BtnCancel.Enabled = false;
		}

		protected override void Dispose (bool disposing)
		{
			// The window is disposed before the outlets are released and before the base class
			// disposes.
			Window.Dispose ();

			ReleaseDesignerOutlets ();

			base.Dispose (disposing);
		}

		public override void dialogCancel (object sender, EventArgs e)
		{
			// Disabling the button blocks repeated clicks during cancellation, but a later
			// positive iStep enables it again.
			BtnCancel.Enabled = false;

			// The callback is null for every constructor except the delegate one, so cancelling
			// then only disables the button.
			if (this.m_cancelManagerCallBack != null)
			{
				this.m_cancelManagerCallBack(Common.E_AppCtrlID.E_AppCtrlID_FREELAYOUT_LIST_P);
			}
		}
		
		public void FinishCtl ()
		{
			base.dialogOk (this, null);			
		}
	}
}
