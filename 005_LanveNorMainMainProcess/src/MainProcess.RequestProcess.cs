using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
#if __MACOS__
using Foundation;
#endif
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.ParameterManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.VersionCheckManager;

namespace LanveNor.Main.MainProcess{
	/// <summary>
	/// メインプロセスクラス
	/// </summary>
	public partial class MainProcess{
		/// <summary>
		/// ProcessComm.Commandが生成された時に呼び出されるイベント
		/// </summary>
		public event EventHandler FuncPrintImage_Load;

		/// <summary>
		/// 保存ダイアログのOKボタン活性化のイベント
		/// </summary>
		public event EventHandler FuncBtnOkEnabledTrue;

		/// <summary>
		/// ビットマップをコピー
		/// </summary>
		/// <returns><c>true</c>, if bitmap was created, <c>false</c> otherwise.</returns>
		/// <param name="src">Source.</param>
		/// <param name="bmp">Bmp.</param>
		/// <param name="iStartSize">I start size.</param>
		/// <param name="iHeight">I height.</param>
		private bool createBitmapFromIntPtr(IntPtr src, ref Bitmap bmp, int iStartSize, int iHeight){
			int iRGB = 0;
			byte[] btWork;
			//ビットマップにデータを一括コピー
			System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bmp.Width, System.Math.Abs(bmp.Height));
			// The source is assumed to hold 24bpp rows with the same Stride as the locked bitmap,
			// starting at iStartSize. Each row is staged through a managed buffer because
			// Marshal.Copy cannot copy pointer to pointer.
			System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(rect, 
				System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			// Samples 4 bytes every Stride/10 bytes to judge whether the source is blank. For
			// example, Stride 3000 and Height 2000 give a step of 300, so 20000 samples over
			// 6,000,000 bytes. A Stride below 10 gives a step of 0, and the loop never advances.
			for( int i = 0; i < bmpData.Stride * bmpData.Height; i += bmpData.Stride / 10 ){
				btWork = new byte[4];
				Marshal.Copy(src + i + iStartSize, btWork, 0, btWork.Length);
				iRGB += btWork[0];
				iRGB += btWork[1];
				iRGB += btWork[2];
				iRGB += btWork[3];
			}
			btWork = null;
			System.Console.WriteLine("★★★iRGB["+iRGB+"]");
			// A sample sum under 50 counts as an all-black or empty image. The bitmap is then left
			// unchanged and false is returned, but the bits must still be unlocked first.
			if( iRGB < 50 ){
				System.Console.WriteLine("★★★NoCopy");
				bmp.UnlockBits(bmpData);
				bmpData = null;
				return false;
			}
			btWork = new byte[bmpData.Stride];
			// A positive iHeight means the source rows are stored bottom-up, so row i of the
			// bitmap reads source row Height-i-1. Otherwise rows are copied in order. iStartSize
			// is the byte offset of the pixel data in src.
			if( 0 < iHeight ){
				for( int i = 0; i < bmpData.Height; i++ ){
					Marshal.Copy(src +
						(bmp.Height - i - 1) * bmpData.Stride + iStartSize, btWork, 0, bmpData.Stride);
					Marshal.Copy(btWork, 0, (IntPtr)(bmpData.Scan0 + i *
						bmpData.Stride), bmpData.Stride);
				}
			}else{
				for( int i = 0; i < bmpData.Height; i++ ){
					Marshal.Copy(src + i * bmpData.Stride + iStartSize, btWork, 0, bmpData.Stride);
					Marshal.Copy(btWork, 0, (IntPtr)(bmpData.Scan0 + i *
						bmpData.Stride), bmpData.Stride);
				}
			}
			btWork = null;
			//ビットマップのアンロック処理
			bmp.UnlockBits(bmpData);
			bmpData = null;
			return true;
		}


		//20150827
		private bool diffBitmapVsIntPtr(IntPtr src, ref Bitmap bmp, int iStartSize, int iHeight){
			byte[] btP1;
			byte[] btP2;
			System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height);
			System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(rect, 
				System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			btP1 = new byte[bmpData.Stride];
			btP2 = new byte[bmpData.Stride];
			for( int i = 0; i < bmpData.Height; i++ ){
				if( 0 < iHeight ){
					Marshal.Copy(src +
						(bmp.Height - i - 1) * bmpData.Stride + iStartSize, btP1, 0, bmpData.Stride);
				}else{
					Marshal.Copy(src + i * bmpData.Stride + iStartSize, btP1, 0, bmpData.Stride);
				}
				Marshal.Copy((IntPtr)(bmpData.Scan0 + i * 
					bmpData.Stride), btP2, 0, bmpData.Stride);
				// Stride padding bytes are compared as well, so they take part in the match.
				for( int xx = 0; xx < bmpData.Stride; xx++){
					if( btP1[xx] != btP2[xx] ){
						// Every return path unlocks the bitmap. A locked bitmap cannot be locked
						// again by the next caller.
						btP2 = null;
						btP1 = null;
						//ビットマップのアンロック処理
						bmp.UnlockBits(bmpData);
						bmpData = null;
						System.Console.WriteLine("★★★Not Match i[" + i + "] xx["+xx+"]");
						return true;
					}
				}
			}
			btP2 = null;
			btP1 = null;
			//ビットマップのアンロック処理
			bmp.UnlockBits(bmpData);
			bmpData = null;
			System.Console.WriteLine("★★★Match");
			return false;
		}

		/// <summary>
		/// ウィンドウIDから様々な情報を取得する。（画像処理アプリのカメラに関する機能識別）
		/// </summary>
		/// <param name="usWindowID">ウィンドウID</param>
		/// <returns> アプリケーション情報クラスの参照値</returns>
		private ClassDllCapabilityData getCapabilityClassFromWindowID(UInt16 usWindowID){

			// Window IDs are 1-based; 0 means no window has been processed yet.
			if (usWindowID == 0)
			{
				return null;
			}
			ImageFileInfo clsImageFileInfo = reviewWindowInfoManagement.reviewWindowInfoItemArray[usWindowID - 1].imageFileInfo;

			//ファイル情報
			if (clsImageFileInfo == null)
			{
				return null;
			}

			//ファイル情報を取得
			string cameraModel = "";
			UInt64 processVersion = 0;
			UInt32 x3fVersion = 0;
			checkX3FFileVersion(clsImageFileInfo, ref cameraModel, ref processVersion, ref x3fVersion);

			// The file version, camera model and process version filled in by checkX3FFileVersion, plus
			// the camera firmware and limit status, choose the image-processing module entry.
			return SelectDllCapabilityData.selectDllCapabilityData(
													clsDllCapabilityDataList, x3fVersion, cameraModel,
													processVersion, getCamFWVersion(clsImageFileInfo) , clsImageFileInfo.getImageLimitStatus());
		}

		/// <summary>
		/// 二値化設定が『高速優先』かどうかのEBinningSettingParameter値を返す
		/// </summary>
		/// <returns>EBinningSettingParameters値  trueの場合は 高速優先、falseの場合は画質優先など</returns>
		public static EBinningSettingParameters eBinningSetting() {
			// A stored preference of 0 means high-speed priority. Any other value means
			// image-quality priority.
			bool bFlag = PreferenceManager.getSPhotoproXMLFileIntValue("Preference/Binning") == 0;
			return (bFlag ? EBinningSettingParameters.E_BINNING_ALWAYS_ON : EBinningSettingParameters.E_BINNING_ALWAYS_OFF);
		}

		//ログアウト処理
		public void logOut(string errStr){

			// A null error string writes no log at all. An empty one is logged under
			// ERROR_CODE_C_15.
			if (errStr == null) {
				return;
			}
			if (errStr == "") {
				errStr = ERROR_CODE_C_15;
			}

			string sAppVersion;
			string sFilePath = "";
			string sPMsize;
			string timeStr;
			// DllInfo starts as null. String concatenation treats null as empty, so an empty
			// module list adds nothing to the message.
			string DllInfo = null;
			string StackTrace;

#if __MACOS__
			NSObject version2 = NSBundle.MainBundle.ObjectForInfoDictionary("CFBundleShortVersionString");
			sAppVersion = (version2 != null) ? version2.ToString() : "";
#else
			Assembly entryAssembly = Assembly.GetEntryAssembly();
			sAppVersion = (entryAssembly != null) ? entryAssembly.GetName().Version.ToString() : "";
#endif

			//20140819
			Process selfProc = System.Diagnostics.Process.GetCurrentProcess();

			selfProc.Refresh();
			// Private memory is reported in units of 1,000,000 bytes. For example, 734,003,200
			// bytes is logged as 734MB.
			Int64 lPMsize = selfProc.PrivateMemorySize64 / 1000000;
			sPMsize = lPMsize.ToString();

			selfProc.Dispose();

			DateTime dt = DateTime.Now;
			timeStr = dt.ToString("yyyyMMdd_HHmmss");

			string ProcessVer;
			string tmp = null;
			foreach (ClassDllCapabilityData pcDllCapabilityData in m_clsDllCapabilityDataList)
			{
				ProcessVer = "ProcessVersion:";
				tmp = pcDllCapabilityData.ulProcessVersion.ToString("x16");
				//最初の4文字
				string str = tmp.Substring(0, 4);
				// Only this first group also tests for lowercase f. ToString("x16") produces
				// lowercase digits.
				if (str.Contains("F") || str.Contains("f"))
				{
					//Fを含んでいたら
					ProcessVer += str;
				} else {
					try
					{
						int number;
						if (int.TryParse(str, out number))
						{
							ProcessVer += number.ToString();
						} else {
							ProcessVer += str;
						}
					} catch {
						//数値変換エラー
						ProcessVer += str;
					}
				}
				ProcessVer += ".";
				//次の4文字
				str = tmp.Substring(4, 4);
				//Fを含んでいたら
				if (str.Contains("F"))
				{
					ProcessVer += str;
				} else {
					try
					{
						int number;
						if (int.TryParse(str, out number))
						{
							ProcessVer += number.ToString();
						} else {
							ProcessVer += str;
						}
					} catch {
						//数値変換エラー
						ProcessVer += str;
					}
				}
				ProcessVer += ".";
				//次の4文字
				str = tmp.Substring(8, 4);
				if (str.Contains("F"))
				{
					ProcessVer += str;
				} else {
					try
					{
						int number;

						if (int.TryParse(str, out number))
						{
							ProcessVer += number.ToString();
						} else {
							ProcessVer += str;
						}
					} catch {
						//数値変換エラー
						ProcessVer += str;
					}
				}
				ProcessVer += ".";
				//最後の4文字
				str = tmp.Substring(12, 4);
				if (str.Contains("F"))
				{
					ProcessVer += str;
				} else {
					try
					{
						int number;
						if (int.TryParse(str, out number))
						{
							ProcessVer += number.ToString();
						} else {
							ProcessVer += str;
						}
					} catch {
						//数値変換エラー
						ProcessVer += str;
					}
				}
				DllInfo += ProcessVer;
				DllInfo += "\r\n";
			}

			foreach (ReviewWindowInfoItem reviewWindowInfoItem in m_reviewWindowInfoManagement.reviewWindowInfoItemArray)
			{
				// Only windows that have a file name are listed. The loop relies on unused slots
				// having a null strFileName.
				if (reviewWindowInfoItem.strFileName != null)
				{
					sFilePath += ("FilePath:");
					sFilePath += (reviewWindowInfoItem.strFileName);
					sFilePath += ("\r\n");
				}
			}

			// コールスタックを取得
			System.Diagnostics.StackFrame[] frames = (new System.Diagnostics.StackTrace(true)).GetFrames();

			StackTrace = "StackTrace:\r\n";

			//20140814 stack
			int jj = 1;

			foreach (StackFrame f in frames) {
				string sFile = f.GetFileName();
				string sLine = f.GetFileLineNumber().ToString();
				string sMethod = f.GetMethod().Name;
				string sType = f.GetMethod().ReflectedType.Name;

				StackTrace += "\t" + jj.ToString().PadLeft(3)+": ";
				jj++;

				//20140819
				if (sFile!=null)StackTrace += sFile;
				// A line number of 0 means no symbol information, so the file/line part is left
				// out for that frame.
				if (sLine!="0")StackTrace += "(" + sLine + ") :";

				StackTrace += sType+"::"+sMethod+"\r\n";
			}

			string LogOutFileMessage;
			LogOutFileMessage = "APP Version:";
			LogOutFileMessage += sAppVersion;
			LogOutFileMessage += "\r\n";
			LogOutFileMessage += DllInfo;
			LogOutFileMessage += "Date:"; 
			LogOutFileMessage += timeStr;
			LogOutFileMessage += "\r\n";
			LogOutFileMessage += sFilePath;
			//20140819
			LogOutFileMessage += "Process Memory:";
			LogOutFileMessage += sPMsize;
			LogOutFileMessage += "MB\r\nError code:";
			LogOutFileMessage += errStr;
			LogOutFileMessage += "\r\n";
			LogOutFileMessage += StackTrace;

			//使用アプリ名取得
			string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + Const.LIBRALY_DIRECTORY + Const.APP_SUPPORT_DIRECTORY, LanveNorUtility.ExeProcessname.sExeProcessName) + "/Log";

			// Directory creation sits outside the try, so a failure here throws to the caller. A
			// failure writing the file is swallowed.
			if (!Directory.Exists(path)) {
				Directory.CreateDirectory(path);
			}
			// The file name carries the time to the second. Two logs written within the same
			// second share a name, and WriteAllText overwrites the earlier one.
			string txtFile = string.Format(path + "/BRIREREL_Log_{0}.txt", timeStr);
			try 
			{
				File.WriteAllText(txtFile, LogOutFileMessage);
			}catch(Exception){		
			}
		}

		/// <summary>
		/// eRpFirstRetryDlgOrderのゲッター
		/// </summary>
		/// <value>The e rp first retry dlg order.</value>
		public E_RPEventID eRpFirstRetryDlgOrder{ 
			get{
				return m_eRpFirstRetryDlgOrder; 
			} 
		}

		/// <summary>
		/// 継続フラグとして、中継部から印画部へ渡すのに利用する値。
		/// </summary>
		/// <value>The I app2 dll cancel I.</value>
		public int iApp2DllCancelID {
			// Fixed flag values passed between the app and the processing module: 1 requests
			// cancel, 0 means continue, and 65535 reports that a cancel has completed.
			get {
				return 1;
			}
		}
		public int iApp2DllNormalID {
			get {
				return 0;
			}
		}
		public int iDll2AppCancelDoneID {
			get {
				return 65535;
			}
		}

		/// <summary>
		/// Reads the slot of the newest request, not the one being processed.
		/// </summary>
		public object oProcessingFrom {
			get {
				return m_stRpOrder[(int) E_RPOrderNo.E_NEW].m_OrderParam.RevForm;
			}
		}

		public E_RPEventID eOldRpOrder {
			get {
				return m_stRpOrder[(int) E_RPOrderNo.E_OLD].m_eRpOrder;
			}
		}

		public E_RPEventID eNewRpOrder {
			get {
				return m_stRpOrder[(int) E_RPOrderNo.E_NEW].m_eRpOrder;
			}

		}

		/// <summary>
		/// 新規編集画像
		/// </summary>
		/// <value><c>true</c> if b new edit image; otherwise, <c>false</c>.</value>
		public bool bNewEditImage {
			get;
			set;
		}

		/// <summary>
		/// 要求経路制御（処理中）情報を管理するクラス
		/// </summary>
		/// <description>
		/// 処理中に発生した処理要求に対する制御情報
		/// </description>
		private void initRequestProcessOrderCtrl() {
			// Old holds the request being processed and New holds the latest arrival. Both
			// parameter objects are created here, so Copy calls elsewhere have a target.
			m_stRpOrder[(int) E_RPOrderNo.E_OLD].m_eRpOrder = E_RPEventID.E_RP_EVENT_NONE;
			m_stRpOrder[(int) E_RPOrderNo.E_OLD].m_OrderParam = new FuncImagePram();
			m_stRpOrder[(int) E_RPOrderNo.E_NEW].m_eRpOrder = E_RPEventID.E_RP_EVENT_NONE;
			m_stRpOrder[(int) E_RPOrderNo.E_NEW].m_OrderParam = new FuncImagePram();
			m_eRpFirstRetryDlgOrder = E_RPEventID.E_RP_EVENT_NONE;
			bNewEditImage = false;
		}

		/// <summary>
		/// 処理イベントテーブルを作成する: for each new request [new, old] against the request being
		/// processed, how the running work is handled.
		/// </summary>
		private E_RPEventProcessID[,] createRpEventTable() {
			int count = (int)E_RPEventID.E_RP_EVENT_NONE + 1;
			E_RPEventProcessID[,] table = new E_RPEventProcessID[count, count];
			for (int iNew = 0; iNew < count; iNew++) {
				for (int iOld = 0; iOld < count; iOld++) {
					E_RPEventID eNew = (E_RPEventID)iNew;
					E_RPEventID eOld = (E_RPEventID)iOld;
					if (eOld == E_RPEventID.E_RP_EVENT_FINISH_REV_WINDOW) {
						// 終了処理中の要求は受け付けない
						table[iNew, iOld] = E_RPEventProcessID.E_RP_PROCESS_NONE;
					} else if (eNew == E_RPEventID.E_RP_EVENT_FINISH_REV_WINDOW) {
						// ウィンドウを閉じる: 実行中の処理をキャンセルして終了を待つ
						table[iNew, iOld] = E_RPEventProcessID.E_RP_PROCESS_CANCEL_END_WAITE;
					} else if (eNew == E_RPEventID.E_RP_EVENT_NEW_REV_WINDOW) {
						// 再読込: 実行中の処理をキャンセルして読込を追加する
						table[iNew, iOld] = E_RPEventProcessID.E_RP_PROCESS_CANCEL_OLD_LEFT_NEW_ADD;
					} else if (eNew == eOld) {
						// 同じ要求: 最初の要求の完了を待つ
						table[iNew, iOld] = E_RPEventProcessID.E_RP_PROCESS_NO_CANCEL_FIRST_REQ_WAITE;
					} else if (eOld == E_RPEventID.E_RP_EVENT_SAVE || eOld == E_RPEventID.E_RP_EVENT_PRINT
						|| eNew == E_RPEventID.E_RP_EVENT_SAVE || eNew == E_RPEventID.E_RP_EVENT_PRINT
						|| eNew == E_RPEventID.E_RP_EVENT_SAVE_RUN || eNew == E_RPEventID.E_RP_EVENT_PRINT_RUN) {
						// 保存・印刷はキャンセルせず、終わってから次の要求を実行する
						table[iNew, iOld] = E_RPEventProcessID.E_RP_PROCESS_NO_CANCEL_RUN_REQ;
					} else if (eOld == E_RPEventID.E_RP_EVENT_NONE) {
						table[iNew, iOld] = E_RPEventProcessID.E_RP_PROCESS_NO_CANCEL_END_WAITE;
					} else {
						// 調整の変更: 実行中の現像をキャンセルし、調整値をまとめて再現像する
						table[iNew, iOld] = E_RPEventProcessID.E_RP_PROCESS_CANCEL_OLD_DEL_NEW_RETRY;
					}
				}
			}
			return table;
		}

		/// <summary>
		/// 要求経路制御における処理要求の設定を行う
		/// </summary>
		/// <param name="order">処理要求IDのリスト</param>
		/// <param name="sourceParam">処理要求のパラメータ</param>
		private void setNewOrder(E_RPEventID order, FuncImagePram sourceParam) {
			// The pending cancel from a retry dialog is cleared on every new order. It survives
			// only when this call sets it again below.
			m_eRpFirstRetryDlgOrder = E_RPEventID.E_RP_EVENT_NONE;

			//処理中判断
			if (m_stRpOrder[(int)(E_RPOrderNo.E_OLD)].m_eRpOrder == E_RPEventID.E_RP_EVENT_NEW_REV_WINDOW
				&& m_lockTaken) {
				//もし最初に、ロックされている場合
				if (order == E_RPEventID.E_RP_EVENT_PRINT_RUN || order == E_RPEventID.E_RP_EVENT_SAVE_RUN) {
					m_eRpFirstRetryDlgOrder = order;
					return;
				}
				m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_eRpOrder = order;
				if (sourceParam != null
					&& m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_OrderParam != null) {
					m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_OrderParam
						.Copy(sourceParam);
				}
			} else {
				//過去入力データをNewからOldに移す
				m_stRpOrder[(int) E_RPOrderNo.E_OLD].m_eRpOrder = m_stRpOrder[(int) E_RPOrderNo.E_NEW].m_eRpOrder;
				if (m_stRpOrder[(int) E_RPOrderNo.E_OLD].m_eRpOrder != E_RPEventID.E_RP_EVENT_NONE
					&& m_stRpOrder[(int) E_RPOrderNo.E_OLD].m_OrderParam != null
					&& m_stRpOrder[(int) E_RPOrderNo.E_NEW].m_OrderParam != null
				) {
					m_stRpOrder[(int) E_RPOrderNo.E_OLD].m_OrderParam
                        .Copy(m_stRpOrder[(int) E_RPOrderNo.E_NEW].m_OrderParam);
				}
                		//現在入力データをNewにセット
                		m_stRpOrder[(int) E_RPOrderNo.E_NEW].m_eRpOrder = order;
                if (sourceParam != null
                    && m_stRpOrder[(int) E_RPOrderNo.E_NEW].m_OrderParam != null
                ) {
                    m_stRpOrder[(int) E_RPOrderNo.E_NEW].m_OrderParam.Copy(sourceParam);
                }
			}
		}
		/// <summary>
		/// 要求経路制御の最優先実行処理を判断して実行する。
		/// </summary>
		/// <param name="order">処理要求ID</param>
		/// <param name="sourceParam">処理のパラメータ</param>
		public EReturnStatus getRequestProcessExecute(E_RPEventID order, FuncImagePram sourceParam){
			//１つ前の編集情報を保持しておきたい
			stRpOrder stOldOrder = m_stRpOrder[(int)E_RPOrderNo.E_NEW];

			LanveNorUtility.Log(
				"Cancel Logic : New Order[" + order.ToString() + "]", false);
			LanveNorUtility.Log(
				"Cancel Logic : Order Stac New[" + m_stRpOrder[(int)(E_RPOrderNo.E_NEW)].m_eRpOrder.ToString() + "]", false);
			LanveNorUtility.Log(
				"Cancel Logic : Order Stac Old[" + m_stRpOrder[(int)(E_RPOrderNo.E_OLD)].m_eRpOrder.ToString() + "]", false);
	
			//ロック獲得していない場かつ再リクエスト処理中ではない場合
			if (!m_lockTaken && !m_bReRequestProcess) {
				setNewOrder(order, sourceParam);
				return EReturnStatus.E_RTS_NORMAL;
			}

			//現像設計書を作れるのかチェックする
			if (checkDevelopingDesignation(sourceParam, order)) {

			
				setNewOrder(order, sourceParam);
				stRpOrder new_stRpOrder;
				// A FirstRetz still running, followed by anything other than another FirstRetz or
				// CloseAfterSave, is handled on a private copy. The shared slots are left as
				// setNewOrder arranged them.
				if (m_stRpOrder[(int)(E_RPOrderNo.E_OLD)].m_eRpOrder == E_RPEventID.E_RP_EVENT_NEW_REV_WINDOW
					&& m_stRpOrder[(int)(E_RPOrderNo.E_NEW)].m_eRpOrder != E_RPEventID.E_RP_EVENT_NEW_REV_WINDOW
					&& m_stRpOrder[(int)(E_RPOrderNo.E_NEW)].m_eRpOrder != E_RPEventID.E_RP_EVENT_CLOSE_AFTER_SAVE) {
					// A print or save cancel parked during the first retry blocks further
					// requests, and the caller gets QueuingError.
					if (m_eRpFirstRetryDlgOrder != E_RPEventID.E_RP_EVENT_NONE) {
						return EReturnStatus.E_RTS_BUSY_ERROR;
					}
					//データを一時保存しないといけない。
					new_stRpOrder = new stRpOrder();
					new_stRpOrder.m_eRpOrder = order;
					new_stRpOrder.m_OrderParam = new FuncImagePram();
					if (sourceParam != null) {
						new_stRpOrder.m_OrderParam.Copy(sourceParam);
					}
				} else {
					stOldOrder = m_stRpOrder[(int)E_RPOrderNo.E_OLD];
					new_stRpOrder = m_stRpOrder[(int)E_RPOrderNo.E_NEW];
				}

				LanveNorUtility.Log(
					"getRequestProcessExecute()："
					+ "old_stRpOrder.m_eRpOrder = [" + stOldOrder.m_eRpOrder.ToString() + "]"
					+ " new_stRpOrder.m_eRpOrder = [" + new_stRpOrder.m_eRpOrder.ToString() + "]", false);
				return getRequestProcessExecuteMain(stOldOrder, new_stRpOrder);
			} else {
				return EReturnStatus.E_RTS_BUSY_ERROR;
			}
	
		}

		/// <summary>
		/// 後処理時要求経路制御判断
		/// 現像、主編集、再編集中の判断
		/// </summary>
		/// <param name="old_stRpOrder">処理中の要求</param>
		/// <param name="new_stRpOrder">新しい処理要求</param>
		private EReturnStatus getRequestProcessExecuteMain(stRpOrder old_stRpOrder, stRpOrder new_stRpOrder) {
			EReturnStatus eEvtRet = EReturnStatus.E_RTS_BUSY_ERROR; //実処理を呼んだかどうか
			// Both order IDs are cast to byte to index the cancel table as [new, old]. Every
			// E_RPEventID value must fit in a byte and lie within the table's bounds.
			int iOldOrder = (byte) old_stRpOrder.m_eRpOrder;
			int iNewOrder = (byte) new_stRpOrder.m_eRpOrder;

			//キャンセル判定表より
			m_eProcessID = m_eRpEventTable[iNewOrder, iOldOrder];
			caseCancelProcessEvent(old_stRpOrder, new_stRpOrder);

			return eEvtRet;
		}


		/// <summary>
		/// 要求経路制御の処理実行
		/// </summary>
		/// <description>
		/// 処理中に他の処理要求が来た時の処理
		/// </description>
		private void caseCancelProcessEvent(stRpOrder old_stRpOrder, stRpOrder new_stRpOrder) {
			switch (m_eProcessID) {
				// Cancels the running work, then queues a retry whose adjustments merge the old
				// request with the new one. Trimming and output size come only from the new
				// request.
				case E_RPEventProcessID.E_RP_PROCESS_CANCEL_OLD_DEL_NEW_RETRY:
					if (CancelManager.funcCancelCallBack != null)
					{
						CancelManager.funcCancelCallBack(E_AppCtrlID.E_APPCTRL_CANCEL_ID);
					}
					m_bReRequestProcess = true;

					ClassAdjustmentParameters clWorkAdjustParam = new ClassAdjustmentParameters();
					// With no old request, merging starts from default parameters.
					if (old_stRpOrder.m_eRpOrder != E_RPEventID.E_RP_EVENT_NONE) {
						old_stRpOrder.m_OrderParam.m_clsAdjustmentParameters.copy(ref clWorkAdjustParam);
					}
					clWorkAdjustParam.Synthesize( new_stRpOrder.m_OrderParam.m_clsAdjustmentParameters );
					clWorkAdjustParam.usTrimmingBottom = new_stRpOrder.m_OrderParam.m_clsAdjustmentParameters.usTrimmingBottom;
					clWorkAdjustParam.usTrimmingLeft   = new_stRpOrder.m_OrderParam.m_clsAdjustmentParameters.usTrimmingLeft;
					clWorkAdjustParam.usTrimmingTop    = new_stRpOrder.m_OrderParam.m_clsAdjustmentParameters.usTrimmingTop;
					clWorkAdjustParam.usTrimmingRight  = new_stRpOrder.m_OrderParam.m_clsAdjustmentParameters.usTrimmingRight;
					clWorkAdjustParam.usWidth          = new_stRpOrder.m_OrderParam.m_clsAdjustmentParameters.usWidth;
					clWorkAdjustParam.usHeight         = new_stRpOrder.m_OrderParam.m_clsAdjustmentParameters.usHeight; 
					// The merged parameters replace the new request's parameters, and that request
					// is what the retry later runs.
					new_stRpOrder.m_OrderParam.clsAdjustmentParameters = clWorkAdjustParam;
					break;
				case E_RPEventProcessID.E_RP_PROCESS_CANCEL_END_WAITE:
					LanveNorUtility.Log( "+++MainProcess : Review Window Close wait set", false );
					if (CancelManager.funcCancelCallBack != null)
					{
						CancelManager.funcCancelCallBack(E_AppCtrlID.E_APPCTRL_CANCEL_ID);
					}
					m_bReRequestProcess = true;
					break;
				case E_RPEventProcessID.E_RP_PROCESS_NO_CANCEL_RUN_REQ:
					m_bReRequestProcess = true;
					break;
				case E_RPEventProcessID.E_RP_PROCESS_CANCEL_OLD_LEFT_NEW_ADD:
					if (CancelManager.funcCancelCallBack != null)
					{
						CancelManager.funcCancelCallBack(E_AppCtrlID.E_APPCTRL_CANCEL_ID);
					}
					m_bReRequestProcess = true;
                    // A reload that cancels running work marks the next edit as being for a
                    // freshly loaded image.
                    if (new_stRpOrder.m_eRpOrder == E_RPEventID.E_RP_EVENT_NEW_REV_WINDOW) {
                        bNewEditImage = true;
                    }
					break;
				case E_RPEventProcessID.E_RP_PROCESS_NO_CANCEL_FIRST_REQ_WAITE:
					m_bReRequestProcess = true;
					break;
				case E_RPEventProcessID.E_RP_PROCESS_NO_CANCEL_END_WAITE:
					m_bReRequestProcess = true;
					break;
				// A display error sets no retry flag, so nothing is re-run for it.
				case E_RPEventProcessID.E_RP_PROCESS_NONE:
					break;
				default:
					break;
			}

		}

		/// <summary>
		/// 処理要の処理要求に対するキャンセル発生時の判断
		/// </summary>
		/// <param name="new_stRpOrder">処理要求</param>
		private void caseFirstRetryCancelProcessEvent(stRpOrder old_stRpOrder, stRpOrder new_stRpOrder) {
			switch (m_eProcessID) {
				case E_RPEventProcessID.E_RP_PROCESS_CANCEL_OLD_DEL_NEW_RETRY:
					m_bReRequestProcess = true;
					if (old_stRpOrder.m_eRpOrder != E_RPEventID.E_RP_EVENT_NONE) {
						old_stRpOrder.m_OrderParam.m_clsAdjustmentParameters.copy(ref m_clRetryAdjustParam);
					}
					m_clRetryAdjustParam.Synthesize( new_stRpOrder.m_OrderParam.m_clsAdjustmentParameters );
					break;
				case E_RPEventProcessID.E_RP_PROCESS_CANCEL_END_WAITE:
					LanveNorUtility.Log( "+++MainProcess : Review Window Close wait set", false );
					m_bReRequestProcess = true;
					break;
				case E_RPEventProcessID.E_RP_PROCESS_NO_CANCEL_RUN_REQ:
					m_bReRequestProcess = true;
					break;
				case E_RPEventProcessID.E_RP_PROCESS_CANCEL_OLD_LEFT_NEW_ADD:
					new_stRpOrder.m_OrderParam.m_clsAdjustmentParameters.copy(ref m_clRetryAdjustParam);
					m_bReRequestProcess = true;
					break;
				case E_RPEventProcessID.E_RP_PROCESS_NO_CANCEL_FIRST_REQ_WAITE:
					m_bReRequestProcess = true;
					break;
				case E_RPEventProcessID.E_RP_PROCESS_NO_CANCEL_END_WAITE:
					m_bReRequestProcess = true;
					break;
				case E_RPEventProcessID.E_RP_PROCESS_NONE:
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// 継続フラグがセットされている場合は、取込を再実行
		/// </summary>
		private void endRequestProcess() {

            // Called when a processing run ends. Without the retry flag it only re-enables saving.
            // With it, New is promoted to Old and the queued request is dispatched.
            bNewEditImage = false;
			if (!m_bReRequestProcess) {
				LanveNorUtility.Log("+Loupe+CancelRetryUnnecessary", false);
				// The callback is made only while a save dialog has subscribed to
				// FuncBtnOkEnabledTrue.
				if (FuncBtnOkEnabledTrue != null && CancelManager.funcCancelCallBack != null)
				{
					//２回以上実行した場合は、ボタン制御はファイル取込(reload)で行われる。
					//ここでは、保存ボタンで実行した場合の制御を行う(CancelDeveloping()だけコールされる。)
					CancelManager.funcCancelCallBack(E_AppCtrlID.E_APPCTRL_SAVE_ID);
				}
			} else {
				LanveNorUtility.Log("+Loupe+CancelRetry", false);
				// Promoting New to Old first makes the dispatched request count as the running
				// one, so requests arriving during the retry compare against it.
				m_stRpOrder[(int)(E_RPOrderNo.E_OLD)].m_eRpOrder = m_stRpOrder[(int)(E_RPOrderNo.E_NEW)].m_eRpOrder;
				m_stRpOrder[(int)(E_RPOrderNo.E_OLD)].m_OrderParam.Copy(m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_OrderParam);
				LanveNorUtility.Log("+Loupe+CancelRetryOrder[" + m_stRpOrder[(int)(E_RPOrderNo.E_NEW)].m_eRpOrder.ToString() + "]", false); 
				switch (m_stRpOrder[(int)(E_RPOrderNo.E_OLD)].m_eRpOrder) {
					case E_RPEventID.E_RP_EVENT_MODE:
					case E_RPEventID.E_RP_EVENT_PALETTE:
					case E_RPEventID.E_RP_EVENT_NEW_PREVIEW:
					case E_RPEventID.E_RP_EVENT_FINISH_REV_WINDOW:
					case E_RPEventID.E_RP_EVENT_SETTING:
					case E_RPEventID.E_RP_EVENT_PRINT:
					case E_RPEventID.E_RP_EVENT_SAVE:
					case E_RPEventID.E_RP_EVENT_ZOOM:
					case E_RPEventID.E_RP_EVENT_LOUPE:
					case E_RPEventID.E_RP_EVENT_RESIZE:
						// These orders re-run the edit with the merged parameters. The flag is
						// cleared only after the call returns.
						getEditImageMainRetry(m_stRpOrder[(int)(E_RPOrderNo.E_OLD)].m_OrderParam.clsAdjustmentParameters,
						                      m_stRpOrder[(int)(E_RPOrderNo.E_OLD)].m_OrderParam); 
						m_bReRequestProcess = false;
						break;
                    case E_RPEventID.E_RP_EVENT_CLOSE_AFTER_SAVE:
                        m_bReRequestProcess = false;
                        LanveNorUtility.Log( "+++MainProcess : Review Window Close Run", false );
                        if (CancelManager.funcCancelCallBack != null) {
                            CancelManager.funcCancelCallBack(E_AppCtrlID.E_APPCTRL_CLOSE_ID);
                        }
                        break;
					case E_RPEventID.E_RP_EVENT_NEW_REV_WINDOW:
						m_bReRequestProcess = false;
						LanveNorUtility.Log( "+++MainProcess : Review Window Reload Run", false );
						if (CancelManager.funcCancelCallBack != null) {
							CancelManager.funcCancelCallBack(E_AppCtrlID.E_APPCTRL_RELOAD_ID);
						}
						break;
					case E_RPEventID.E_RP_EVENT_PRINT_RUN:
						// 印刷実行時
						m_bReRequestProcess = false;
						LanveNorUtility.Log("+++MainProcess : Review Window Print Run", false);
						if (CancelManager.funcCancelCallBack != null) {
							CancelManager.funcCancelCallBack(E_AppCtrlID.E_APPCTRL_PRINT_ID);
						}
						break;
					case E_RPEventID.E_RP_EVENT_SAVE_RUN:
						m_bReRequestProcess = false;
						LanveNorUtility.Log( "+++MainProcess : Review Window Save Run", false );
						if (CancelManager.funcCancelCallBack != null) {
							CancelManager.funcCancelCallBack(E_AppCtrlID.E_APPCTRL_SAVE_ID);
						}

						break;

					// Unknown orders drop the retry and do nothing else.
					default: 
						m_bReRequestProcess = false;
                        break;
				}
			}
		}


		/// <summary>
		/// 処理中情報の初期化
		/// </summary>
		public void delRequestProcessExecuteInfo() {
			m_stRpOrder[(int)E_RPOrderNo.E_OLD].m_eRpOrder = E_RPEventID.E_RP_EVENT_NONE;
			m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_eRpOrder = E_RPEventID.E_RP_EVENT_NONE;
			// The parameter objects are replaced, not cleared, so references held elsewhere keep
			// their old contents.
			m_stRpOrder[(int)E_RPOrderNo.E_OLD].m_OrderParam = null;
			m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_OrderParam = null;
			m_stRpOrder[(int)E_RPOrderNo.E_OLD].m_OrderParam = new FuncImagePram();
			m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_OrderParam = new FuncImagePram();
			m_eRpFirstRetryDlgOrder = E_RPEventID.E_RP_EVENT_NONE;
			m_bReRequestProcess = false;
		}

		/// <summary>
		/// 印刷ダイアログを開いた時に呼び出されるメソッド
		/// </summary>
		public void PrintImage_Load() {
			if (FuncPrintImage_Load != null) {
                FuncPrintImage_Load(this, null);
			}
		}

		/// <summary>
		/// 保存ダイアログのOKボタン活性化
		/// </summary>
		public void SaveBtnOkEnabledTrue() {
			if (FuncBtnOkEnabledTrue != null) {
                FuncBtnOkEnabledTrue(this, null);
			}
		}

		/// <summary>
		/// 一番最初に実行されていた編集のリトライ条件を設定
		/// </summary>
		/// <param name="order"></param>
		/// <param name="clAdjustparam"></param>
		public void setAdjustparamFirstRetry(E_RPEventID order,
		                                  ClassAdjustmentParameters clAdjustparam) {
			//FirstRetryは、図フォームは必ずRunning以降にしか入ってこない
			FuncImagePram sourceParam = null;
			
			// Old is checked before New, so a running FirstRetz takes the new adjustments ahead of
			// a queued one. A clone is stored so later edits by the caller do not affect it.
			if (m_stRpOrder[(int)E_RPOrderNo.E_OLD].m_eRpOrder == E_RPEventID.E_RP_EVENT_NEW_REV_WINDOW) {
				sourceParam = m_stRpOrder[(int)E_RPOrderNo.E_OLD].m_OrderParam;
			} else if (m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_eRpOrder == E_RPEventID.E_RP_EVENT_NEW_REV_WINDOW) {
				sourceParam = m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_OrderParam;
			}

			if (sourceParam != null) {
				//20140613 Damp
				sourceParam.clsAdjustmentParameters = clAdjustparam.clone();
			}

			// With no FirstRetz in either slot, sourceParam stays null and the order passes
			// through without parameters.
			getRequestProcessExecute(order, sourceParam);

		}

		public void setOrDerParamFirstRetry(ClassAdjustmentParameters clsAdjustmentParameters,
		                                    ImageFileInfo fileInfo,
		                                    funcProgressBarPtr progressBarCallBack,
		                                    funcImageEditEndPtr imageEditEndCallBack,
		                                    nint cpInputImage,
		                                    nint cpLensInfo,
		                                    stRECT rcInputImagePixel,
		                                    EmFilterMode filterMode,
		                                    ClassAdjustmentParameters clsAutoAdjustmentParameters,
		                                    Object oRevForm) {
			// 初めの要求として退避しておく
	        //20140328
			m_bReRequestProcess = true;
			m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_OrderParam.fileInfo = fileInfo;
			m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_OrderParam.progressBarCallBack = progressBarCallBack;
			m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_OrderParam.imageEditEndCallBack = imageEditEndCallBack;
			m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_OrderParam.clsAdjustmentParameters = clsAdjustmentParameters;
			m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_OrderParam.cpInputImage = cpInputImage;
			m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_OrderParam.cpLensInfo = cpLensInfo;
			m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_OrderParam.rcInputImagePixel = rcInputImagePixel;
			m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_OrderParam.clsAutoAdjustmentParameters = clsAutoAdjustmentParameters;
			m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_OrderParam.filterMode = filterMode;
			m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_OrderParam.RevForm = oRevForm;
			// Stores the first request as Running in New. It becomes Old when the next order
			// arrives or when endRequestProcess promotes it.
			m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_eRpOrder = E_RPEventID.E_RP_EVENT_PALETTE; 
		}

		private bool chkCancelFirstRetry() {
			bool bRet = true; 
			// Returns false in exactly the case where getRequestProcessExecute handles the request
			// on a private copy.
			if (m_stRpOrder[(int)(E_RPOrderNo.E_OLD)].m_eRpOrder == E_RPEventID.E_RP_EVENT_NEW_REV_WINDOW
				&& m_stRpOrder[(int)(E_RPOrderNo.E_NEW)].m_eRpOrder != E_RPEventID.E_RP_EVENT_NEW_REV_WINDOW
				&& m_stRpOrder[(int)(E_RPOrderNo.E_NEW)].m_eRpOrder != E_RPEventID.E_RP_EVENT_CLOSE_AFTER_SAVE) {
				bRet = false;
			}
			return bRet;
		}

		/// <summary>
		/// ダイアログ表示後に新しい編集条件を受ける時に、使用される要求経路制御
		/// </summary>
		/// <description>
		/// ダイアログ表示後を制御するため、Cancelではなく例外的に最優先実行処理通過後。
		/// </description>
		/// <param name="order">処理要求</param>
		/// <param name="sourceParam">処理要求パラメータ</param>
		public EReturnStatus getRequestProcessExecuteDlgFirstRetry(E_RPEventID order, FuncImagePram sourceParam) {
			//ここに来る時は、絶対にFirstRetryか、画像再編集.
			setNewOrder(order, sourceParam);

			stRpOrder old_stRpOrder = m_stRpOrder[(int)(E_RPOrderNo.E_OLD)];
			stRpOrder new_stRpOrder = m_stRpOrder[(int)(E_RPOrderNo.E_NEW)];
			return getRequestProcessExecuteMain(old_stRpOrder, new_stRpOrder);
		}

		/// <summary>
		/// 現像設計書が作成可能かどうかをチェックする。
		/// 終了処理の要求は、処理中の要求も終了処理である場合を除いて保留にする。
		/// </summary>
		/// <param name="newOrder">処理要求パラメータ</param>
		/// <param name="eNewOrderEventId">処理要求ID</param>
		/// <returns><c>true</c>, if developing designation was checked, <c>false</c> otherwise.</returns>
		private bool checkDevelopingDesignation(FuncImagePram newOrder, E_RPEventID eNewOrderEventId) {
			//現像設計書を作るのに情報がない時は、飛ばす。
			if (newOrder == null ||
				(m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_OrderParam == null
				&& m_stRpOrder[(int)E_RPOrderNo.E_OLD].m_OrderParam == null)) {
				return true;
			}

			E_RPEventID evtForFromCheck = E_RPEventID.E_RP_EVENT_NONE;
			// The New slot is compared when it has parameters; otherwise Old is used.
			if (m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_OrderParam != null) {
				evtForFromCheck = m_stRpOrder[(int)E_RPOrderNo.E_NEW].m_eRpOrder;
			} else {
				evtForFromCheck = m_stRpOrder[(int)E_RPOrderNo.E_OLD].m_eRpOrder;
			}

			// A close request is held back unless the request being compared is also a close.
			if (eNewOrderEventId == E_RPEventID.E_RP_EVENT_FINISH_REV_WINDOW && evtForFromCheck != E_RPEventID.E_RP_EVENT_FINISH_REV_WINDOW) {

				//処理保留
				return false;
			}
			return true;
		}

		/// <summary>
		/// ロックフラグ、または待機用フラグがONになっているかどうかを返す。
		/// </summary>
		/// <returns><c>true</c>, if func image was checked, <c>false</c> otherwise.</returns>
		public bool checkFuncImage() {
			// True while processing holds the lock or a retry is still queued.
			if (lockTaken
				|| m_bReRequestProcess
			) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// 保存ダイアログが表示されているかどうかを返す
		/// </summary>
		/// <returns><c>true</c>, if saved dialog was checked, <c>false</c> otherwise.</returns>
		public bool isImageSaveDialogDisplayed() {
			bool bRet = false;
			// An open save dialog is detected only by whether something has subscribed to
			// FuncBtnOkEnabledTrue.
			if (FuncBtnOkEnabledTrue != null) {
				bRet = true;

			} else {
				bRet = false;
			}
			return bRet;
		}

		// ダイアログ表示状態 雛形 Start
		public int DisplayingPrintDialogNoDefault {
			// -1 means no print dialog is being displayed, and ResetDisplayingPrintDialogNo
			// restores that value.
			get { return -1; }
		}

		public int DisplayingPrintDialogNo {
			set { m_nDisplayingPrintDialogNo = value; }
			get { return m_nDisplayingPrintDialogNo; }
		}

		public void ResetDisplayingPrintDialogNo() {
			m_nDisplayingPrintDialogNo = -1;
		}
		// ダイアログ表示状態 雛形 End

		#region 削除データ\対応
		public int getThumbnailImage(string fileName, ref System.Drawing.Image img, ImageFileInfo fileInfo) {
			// These overloads always request the colour thumbnail.
			return (getThumbnailImage(fileName, EmColor.COLOR, ref img, fileInfo));
		}

		public int getThumbnailImage(string fileName, ref System.Drawing.Image img, ImageFileInfo fileInfo, int targetIndex) {
			return (getThumbnailImage(fileName, EmColor.COLOR, ref img, fileInfo, targetIndex));
		}
		#endregion
	}
}
