/*
 * Runs a two-stage lens data download behind a dialog with a cancel button. AwakeFromNib starts
 * the info text download. Its callback, which arrives on another thread, checks the result and
 * then either starts the zip download or closes the dialog. The zip callback stores its code in
 * lensupdateCode and then closes. checkRrturnCode turns a result code into a modal message box and
 * decides whether to continue. m_iStep and m_bCancel are shared by the callbacks, the timer
 * handler and dialogCancel, which sets m_bCancel so later callbacks and the timer stop short.
 */
using System;
using System.Runtime.CompilerServices;
using AppKit;
using Foundation;
using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Forms
{
    [global::Foundation.Register("LensDownloadingDialogController")]
    public class LensDownloadingDialogController : CtmDialogController
    {
		/// <summary>
		/// m_iStep decides how checkRrturnCode reads code 0. During INFO_DOWN it means continue
		/// with no message; during DATA_DOWN it shows the success message.
		/// </summary>
		private enum ELensDownloadingFuncStep
		{
			E_LENS_DOWN_CONSTRUCTOR,
			E_LENS_DOWN_INFO_DOWN,
			E_LENS_DOWN_DATA_DOWN,
		};

		private Foundation.NSTimer timer;
		public DownloadManager m_downloadManager;
		private ELensDownloadingFuncStep m_iStep;
		private bool m_bCancel;

		[Outlet]
		private CtmButton btnCancel { get; set; }

		[Outlet]
		private NSTextFieldCell textMessage { get; set; }

		private void ReleaseDesignerOutlets ()
		{
			if (textMessage != null) {
				textMessage.Dispose ();
				textMessage = null;
			}
			if (btnCancel != null) {
				btnCancel.Dispose ();
				btnCancel = null;
			}
		}

		/// <summary>
		/// Holds the zip download's result code once notifyDownLoadZip runs. It stays 1 if the
		/// dialog closes before then, for example after an info download failure.
		/// </summary>
		public int lensupdateCode = 1;

		#region Constructors

		// Called when created from unmanaged code
		public LensDownloadingDialogController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public LensDownloadingDialogController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		
		// Call to load from the XIB/NIB file
		public LensDownloadingDialogController () : base ("LensDownloadingDialog")
		{
			Initialize ();
		}

		// Shared initialization code
		void Initialize ()
		{
		}

		#endregion

		//strongly typed window accessor
		public new LensDownloadingDialog Window {
			get {
				return (LensDownloadingDialog)base.Window;
			}
		}

		//
		// XIBファイルから生成された時にAwakeFromNibが呼ばれます
		//
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			
			//
			// テキストと枠付きボタンを設定する
			//
			SetupTextButton( this.btnCancel, RETURN_CODE.CANCEL, false );
			//
			// テキストの文字列を差し替え
			//
			NSUtility.SetupResourceTxt( ((LensDownloadingDialog)Window).ContentView.Subviews );

			// The step must be INFO_DOWN before the first callback, so that code 0 from the info
			// download counts as continue rather than success.
			m_iStep = ELensDownloadingFuncStep.E_LENS_DOWN_INFO_DOWN;
			m_downloadManager = new DownloadManager ();
			m_downloadManager.startFileDownloadUpdInfoLTxt(notifyDownLoadUpdInfoLTxt);

		}

		protected override void Dispose(bool disposing){

			// The timer is invalidated before it is disposed, which takes it off the run loop so
			// no later tick reaches timCloseTick.
			if (timer != null) {
				timer.Invalidate ();
				timer.Dispose ();
				timer = null;
			}
			Window.Dispose();
			ReleaseDesignerOutlets ();
			base.Dispose (disposing);
		}


		//送出されたnotifyから非同期で呼ばれます。
		[Export ("timCloseTick:")]
		public void timCloseTick (NSObject sender)
		{
			if (timer != null) {
				timer.Invalidate ();
				timer.Dispose ();
				timer = null;
			}
			// Skipped once the main-thread close queued by execCloseTimer has run, because that
			// close sets m_bCancel, so this path adds no second dialogCancel.
			if (!m_bCancel) {
				dialogCancel (sender, null);
			}
		}
		//送出されたnotifyから非同期で呼ばれます。
		private void execCloseTimer()
		{


			if (timer != null) {
				timer.Dispose ();
				timer = null;
			}
			// The half-second timer is a fallback close through timCloseTick; it does nothing if
			// the main-thread close queued just below has already run.
			timer = Foundation.NSTimer.CreateScheduledTimer (0.5, this, new ObjCRuntime.Selector ("timCloseTick:"), null, false);

			this.InvokeOnMainThread (delegate {
				dialogCancel (this, null);
			});

		}
	
		//別スレッドから呼ばれる。
		public bool notifyDownLoadUpdInfoLTxt(int code)
		{
			bool rtCode = true;

			// Here checkRrturnCode returns true only for code 0, since m_iStep is still INFO_DOWN.
			// Any other code, such as 101, shows its message and closes instead.
			if (checkRrturnCode (code) && !m_bCancel) {
				m_downloadManager.startFileDownloadLpdUpdZip (notifyDownLoadZip);
			} else {
				execCloseTimer();
			}
			// Set after the check, so only the zip callback's code 0 is reported as success.
			m_iStep = ELensDownloadingFuncStep.E_LENS_DOWN_DATA_DOWN;

			return rtCode;
		}
		//別スレッドから呼ばれる
		public bool notifyDownLoadZip(int code)
		{
			bool rtCode = true;

			if (timer != null) {  
				timer.Dispose ();  
				timer = null; 
			}

			// The return value is ignored because at DATA_DOWN every code leads to a close. Known
			// codes, including 0, also show a message box first.
			checkRrturnCode (code);
			lensupdateCode = code;
			execCloseTimer ();

			return rtCode;
		}


		//
		// キャンセルボタンハンドラ : 何かのエラーが返ってきても、ExitStatusOccurredが呼ばれる前提
		//
		public override void dialogCancel(object sender, EventArgs e)
		{	
			// Set first, so that the timer tick and a late info callback treat the dialog as
			// already closing.
			this.m_bCancel = true;
			m_downloadManager.startFileDownloadUpdInfoLTxt();
			base.dialogCancel (sender, e);
		}

		private bool checkRrturnCode(int code){

			bool bRowErrorCheck = false;

			string MsgTitleID = null;

			string stringTextDataID = null;
			string MsgText = null;
			string MsgTitle = null;
			StringTxtData stringTxtData = null;

			// Each known code picks a title ID. Unknown codes leave it null, so no box is shown
			// and false is returned.
			switch (code) {
			case -2:
				MsgTitleID = StringTextEnums.IDS_CAP_REC_SETTING_CANCEL.ToString ();//[キャンセル]
				break;
			case 0:
				if (m_iStep == ELensDownloadingFuncStep.E_LENS_DOWN_DATA_DOWN) {
					bRowErrorCheck = false;
					MsgTitleID = StringTextEnums.IDS_MSG_LENS_DATA_DL_SUCCESS.ToString ();//［更新データのダウンロードが完了しました］
				} else {
					bRowErrorCheck = true;
				}
				break;
			case 101:
				bRowErrorCheck = false;
				MsgTitleID = StringTextEnums.IDS_TRUE_ERROR_SERVERCONNECT.ToString ();//［ネットワーク接続エラーです］
				break;
			case 102:
				MsgTitleID = StringTextEnums.IDS_MSG_FILE_SAVE_ERROR.ToString ();//[ファイル保存エラー] レンズデータダウンロード失敗
				break;
			case 111:
				MsgTitleID = StringTextEnums.IDS_MSG_FILE_SAVE_ERROR.ToString ();//[ファイル保存エラー] レンズデータダウンロード失敗
				break;
			case 121:
				MsgTitleID = StringTextEnums.IDS_MSG_FILE_SAVE_ERROR.ToString ();//[ファイル保存エラー] レンズデータダウンロード失敗
				break;
			case 201:
				MsgTitleID = StringTextEnums.IDS_MSG_DISK_FULL.ToString ();//[ディスク空き容量アラート]
				break;
			case 211:
				MsgTitleID = StringTextEnums.IDS_MSG_DISK_FULL.ToString ();//[ディスク空き容量アラート]
				break;
			case 221:
				MsgTitleID = StringTextEnums.IDS_MSG_DISK_FULL.ToString ();//[ディスク空き容量アラート]
				break;
			case 301:
				MsgTitleID = StringTextEnums.IDS_MSG_LENS_DATA_DL_ERROR.ToString ();
				break;
			case 901:
				MsgTitleID = StringTextEnums.IDS_MSG_LENS_DATA_DL_ERROR.ToString ();
				break;
			default:
				MsgTitleID = null;
				break;
			}

			if (MsgTitleID != null) {
				// The body text always comes from IDS_FIRM_UPDATE_ERROR, even under the success
				// title. A failed lookup gives an empty string, while a record whose Text is null
				// leaves MsgText null.
				stringTextDataID = StringTextUtility.GetStringText (StringTextEnums.IDS_FIRM_UPDATE_ERROR.ToString ());
				if (stringTextDataID != null) {
					stringTxtData = PreferenceManager.getStringTxtData (stringTextDataID);
					if (stringTxtData != null) {
						if (stringTxtData.Text != null) {
							MsgText = stringTxtData.Text;
						}
					} else {
						MsgText = "";
					}
				} else {
					MsgText = "";
				}

				// The title is resolved the same way, for example code 111 maps to
				// IDS_MSG_FILE_SAVE_ERROR.
				stringTextDataID = StringTextUtility.GetStringText (MsgTitleID);
				if (stringTextDataID != null) {
					stringTxtData = PreferenceManager.getStringTxtData (stringTextDataID);
					if (stringTxtData != null) {
						if (stringTxtData.Text != null) {
							MsgTitle = stringTxtData.Text;
						}
					} else {
						MsgTitle = "";
					}
				} else {
					MsgTitle = "";
				}

				// The box runs modally on the main thread. The cancel button is disabled first,
				// and nothing in this class enables it again.
				this.InvokeOnMainThread (delegate {
					btnCancel.Enabled = false;
					
					// ok
					var au = new MessageBoxDialogOK(MsgText, MsgTitle);
					au.RunModal ();
					au.Dispose ();
				});
			}
			return bRowErrorCheck;
		}
    }

}
