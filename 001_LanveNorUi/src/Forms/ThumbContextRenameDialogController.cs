/*
 * Renames one file from a dialog. The full path comes from the constructor, and AwakeFromNib shows
 * the file name in a label and its name without extension in an edit field, then installs a window
 * delegate. dialogOk rejects empty or invalid names, then checks the lock state and the target
 * path before File.Move renames the file, and each failure ends as a cancel. Closing the window is
 * also turned into a cancel.
 */
using System;
using System.IO;
using AppKit;
using Foundation;
using LanveNor.Common;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.Forms
{
	[Register ("ThumbContextRenameDialogController")]
    public class ThumbContextRenameDialogController : CtmDialogController, IWindowClosingDelegate
    {
        #region Define Variable

		/// <summary>
		/// Full source path; only the string constructor sets it, and AwakeFromNib passes it to the
		/// initializer.
		/// </summary>
		private string m_sFileNameFull;
		/// <summary>
		/// After initialization it holds the name without extension, and whether it is empty
		/// decides how the target path is built.
		/// </summary>
		private string m_sFileName;
        private AboutBrirerelDialogDelegate m_delegate;

        #endregion

        #region Outlets

		[Outlet]
		private CtmButton BtnCancel { get; set; }

		[Outlet]
		private CtmButton BtnOK { get; set; }

		[Outlet]
		private NSTextField LabelFileName { get; set; }

		[Outlet]
		private NSTextField TextEditFileName { get; set; }

		private void ReleaseDesignerOutlets ()
		{
			if (LabelFileName != null) {
				LabelFileName.Dispose ();
				LabelFileName = null;
			}
			if (TextEditFileName != null) {
				TextEditFileName.Dispose ();
				TextEditFileName = null;
			}
			if (BtnOK != null) {
				BtnOK.Dispose ();
				BtnOK = null;
			}
			if (BtnCancel != null) {
				BtnCancel.Dispose ();
				BtnCancel = null;
			}
		}

        #endregion

        #region Constructors etc…
		public ThumbContextRenameDialogController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}

		[Export("initWithCoder:")]
		public ThumbContextRenameDialogController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		public ThumbContextRenameDialogController () : base ("ThumbContextRenameDialog")
		{
			Initialize ();
		}

		public ThumbContextRenameDialogController (string sFileNameFull)
			: base ("ThumbContextRenameDialog")
		{
			Initialize ();
			m_sFileNameFull = sFileNameFull;
		}

		void Initialize ()
		{
		}

		new public ThumbContextRenameDialog Window
		{
			get { return (ThumbContextRenameDialog)base.Window; }
		}

        protected override void Dispose(bool disposing)
        {
            // m_delegate is created in AwakeFromNib. The window's delegate is cleared before the
            // window itself is disposed.
            m_delegate.Dispose();
            m_delegate = null;

            Window.Delegate = null;
            Window.Dispose();
			ReleaseDesignerOutlets ();
			base.Dispose(disposing);
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib ();

			//以降テキスト・ボタンの設定
            SetupTextButton (BtnOK, RETURN_CODE.OK);
            SetupTextButton (BtnCancel, RETURN_CODE.CANCEL);

			InitializeComponentThumbContextRenameDialog (m_sFileNameFull);

            m_delegate = new AboutBrirerelDialogDelegate(this);
			// The delegate routes the window's close request to WindowShouldClose, which cancels
			// instead of closing directly.
			Window.Delegate = m_delegate;	//ボタンがふさがれてしまうのを防ぐために面倒でも、delegate化しておく
		}
        #endregion

        public override void dialogCancel(object sender, EventArgs e)
        {
            base.dialogCancel (sender, e);
        }

		public override void dialogOk(object sender, EventArgs e)
		{
			// An empty name cancels without a message. A name containing any of the listed
			// separator or reserved characters shows an error and then cancels.
			if (String.IsNullOrEmpty (TextEditFileName.StringValue))
			{
				//ファイル名が入力されていない場合はキャンセルと同じ
				dialogCancel(sender, e);
				return;
			}
			else if (TextEditFileName.StringValue.IndexOfAny (new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) != -1)
			{
				MessageBoxDialogOK msgdlg = new MessageBoxDialogOK ("E_STR_MSGDLG_ERROR", "E_STR_RENAMEDLG_INVALIDNAME");
				msgdlg.RunModal ();
				msgdlg.Dispose ();
				base.dialogCancel (sender, e);
				return;
			}

			// A false result cancels, and any exception, such as one from File.Move, shows its
			// message and cancels; only a successful move reaches base.dialogOk.
			try {
				if (!FileMoveThumbContextFileRenameDialogListView ())
				{
					base.dialogCancel (sender, e);
					return;
				}

			} catch (Exception exept) {
				MessageBoxDialogOK msgdlg = new MessageBoxDialogOK ("E_STR_MSGDLG_ERROR", exept.Message, null, true);
				msgdlg.RunModal ();
				msgdlg.Dispose ();
				base.dialogCancel (sender, e);
				return;
			}


            base.dialogOk(sender, e);
		}

		/// <summary>
		/// every time the window should close
		/// </summary>
		/// <returns><c>true</c>, if should close was windowed, <c>false</c> otherwise.</returns>
		/// <param name="sender">Sender.</param>
		public bool WindowShouldClose (NSObject sender)
		{
			//Call CANCEL Event while X Button has been touched
			dialogCancel (sender, null);
			// Returning false stops the window from closing itself, and dialogCancel handles the
			// close instead.
			return false;
		}

		//初期化
		private void InitializeComponentThumbContextRenameDialog(string sFileNameFull)
		{
			m_sFileNameFull = sFileNameFull;
			m_sFileName = Path.GetFileName (sFileNameFull);
			LabelFileName.StringValue = m_sFileName;
			// For example, /Photos/IMG_1.X3F puts IMG_1.X3F in the label and IMG_1 in the edit
			// field.
			TextEditFileName.StringValue = Path.GetFileNameWithoutExtension (m_sFileName);
			m_sFileName = TextEditFileName.StringValue;
		}

		//ファイル移動
		private bool FileMoveThumbContextFileRenameDialogListView()
		{
			//移動元ファイル
			String sPathFrom = m_sFileNameFull;

			//移動先ファイルパス
			String sPathTo = m_sFileNameFull;
			if (m_sFileName != "")
			{
				// The original extension is kept: editing IMG_1 to NEW gives /Photos/NEW.X3F.
				sPathTo = Path.Combine (Path.GetDirectoryName (sPathFrom), TextEditFileName.StringValue + Path.GetExtension (sPathFrom));
			}
			else
			{
				sPathTo = Path.GetDirectoryName(m_sFileNameFull) + "\\" + TextEditFileName.StringValue + ".jpg";
			}

			//変更対象ファイルかのチェック
			string emsg = null;
			string msgPath = null; //エラー表示するファイル名またはディレクトリ命メッセージが短くなるため専用変数
			NSFileAttributes dictionary = null; //built to be handed as out param in static call

			//ロックされているかどうかのチェック
			if (NSUtility.IsFileDirLocked (sPathFrom, out dictionary))
			{
				emsg = StringTextEnums.MSG_SAVE_FILELOCK.ToString ();
				msgPath = sPathFrom;
			}

			//ファイルが存在するかのチェック
			if (String.IsNullOrEmpty (emsg))
			{
				if (File.Exists (sPathTo))
				{
					emsg = StringTextEnums.MSG_SAVE_OUTPUTFILEEXIST.ToString ();
					msgPath = sPathTo;
				}
			}

			//ファイル移動に伴っての許可チェックを行う
			if (!String.IsNullOrEmpty (emsg))
			{
				MessageBoxDialogOK msgdlg = new MessageBoxDialogOK ("E_STR_MSGDLG_ERROR", (emsg).ToString (), msgPath);
				msgdlg.RunModal ();
				msgdlg.Dispose();
				return false;
			}
			
			//ファイル移動
			File.Move (sPathFrom, sPathTo);
			return true;
		}



    }
}
