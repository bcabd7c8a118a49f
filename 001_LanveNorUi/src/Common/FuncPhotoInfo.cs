/*
 * Builds the shooting-information text shown for image list items: fixed ten-entry lists for
 * main-window thumbnails, one-line label strings prefixed with the file name, and a print record.
 * Each public entry point first calls a createWindowLabel variant. That variant picks a formatter
 * class from the file type, SPPA eligibility, the result of checkSppaSection and the item's Mono
 * flag, and returns the formatter's PhotoInfoList. Single values are then pulled from that list by
 * getInfoString, which matches each row's first cell against a StringTextEnums key. The results
 * are either concatenated or returned. Three static lock objects serialize the thumbnail, label
 * and print paths separately, so calls on different paths are not excluded from one another.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Main.MainProcess;
using LanveNor.Ui.View;
using LanveNor.Ui.Utilities;
using LanveNor.Common;


namespace LanveNor.Ui.Common
{
	/// <summary>
	/// 撮影情報コモン処理
	/// </summary>
	public class FuncPhotoInfo
	{
		#region public変数
		/// <summary>
		/// These twelve keys are the only values this class passes to getInfoString; each one is
		/// compared with the first cell of a PhotoInfoData row, so a key that no formatter emits
		/// simply yields an empty string.
		/// </summary>
		private static readonly StringTextEnums EnumShootDate = StringTextEnums.MSG_SHOOTDATE;
		private static readonly StringTextEnums EnumExposureMode = StringTextEnums.MSG_EXPMODENAME;
		private static readonly StringTextEnums EnumExpoComp = StringTextEnums.MSG_EXPCOMPENSATION;
		private static readonly StringTextEnums EnumISO = StringTextEnums.MSG_ISO2;
		private static readonly StringTextEnums EnumWhiteBalance = StringTextEnums.MSG_WHITE_BALANCE_I;
		private static readonly StringTextEnums EnumColorMode = StringTextEnums.MSG_COLOR;
		private static readonly StringTextEnums EnumShutterSpeed = StringTextEnums.MSG_SHUTTERSPEED;
		private static readonly StringTextEnums EnumFsTop = StringTextEnums.MSG_FLASHDATA;
		private static readonly StringTextEnums EnumFoculLength = StringTextEnums.MSG_FOCAL_LENGTH;
		private static readonly StringTextEnums EnumLensModel = StringTextEnums.MSG_LENSINFO;
		private static readonly StringTextEnums EnumResolution = StringTextEnums.MSG_RESOLUTION;
		private static readonly StringTextEnums EnumCameraModel = StringTextEnums.MSG_CAMERANAME;
		#endregion

		#region private変数
		/// <summary>
		/// Taken by all three thumbnail-list builders (both GetPhotoInfoMainThumbnail overloads and
		/// GetPhotoInfoXEThumbnail), so only one of them builds a list at a time.
		/// </summary>
		private static object syncObject1 = new Object();
		/// <summary>
		/// Taken by both GetItemString overloads and GetItemStringXE around the whole label build,
		/// including the formatter construction inside editPhotoInfo.
		/// </summary>
		private static object syncObject2 = new Object();
		/// <summary>
		/// Taken only by GetPrintInfo; it does not exclude the thumbnail or label paths, which use
		/// their own objects.
		/// </summary>
		private static object syncObject3 = new Object();
		#endregion

		#region メインウインドウ撮影情報
		/// <summary>
		/// メインウインドウの撮影情報の表示
		/// </summary>
		/// <param name="item"></param>
		/// <param name="informationList"></param>
		public static void GetPhotoInfoMainThumbnail(CtmListViewItem item, List<string> informationList)
		{
			// The lock covers list construction and every append, so two callers sharing one
			// informationList under this lock never interleave their ten entries.
			lock (syncObject1)
			{
				// informationList is appended to, not cleared. Exactly ten strings are added in
				// the order date, time, flash data, shutter speed, ISO, resolution, file size,
				// focal length (held in expoComp), exposure mode and white balance, so callers
				// must read them by position.
				ImageFileInfo imageFileInfo = item.imageFileInfoItem.imageFileInfo;
				bool bIsMono = item.Mono;

				// サムネイル用撮影情報の作成
				List<PhotoInfoData> tempPhotoInfoList = createWindowLabel(item);
				// This list is non-null only when the item's own file type is FOVi; it is then
				// built from the container item itself rather than from the entry that
				// createWindowLabel picks out of x3fDataList.
				List<PhotoInfoData> thumbnailListX3I = createWindowLabelX3I(item);

				// 撮影日時取得
				string shootingDateTime = getInfoString(tempPhotoInfoList, EnumShootDate);
				// Date and time start empty so that, when the shooting date is missing, the first
				// two entries are still added and every later position stays fixed.
				string date = string.Empty;
				string time = string.Empty;
				if (!string.IsNullOrEmpty(shootingDateTime))
				{
					// The value is split on single spaces: "A B" gives date "A" and time "B", a
					// value with no space leaves time empty, and any third part is dropped.
					string[] dateTimeStr = shootingDateTime.Split(' ');
					date = dateTimeStr[0];
					if (2 <= dateTimeStr.Length)
					{
						time = dateTimeStr[1];
					}
				}

				// フラッシュデータ取得
				string fsTop = getInfoString(tempPhotoInfoList, EnumFsTop);

				// シャッダスピード取得
				string shutterSpeed = getInfoString(tempPhotoInfoList, EnumShutterSpeed);

				// ISO過敏度取得
				string isoSensi = getISO(tempPhotoInfoList);

				// 画素数(Resolution)取得
				string resolution = getInfoString(tempPhotoInfoList, EnumResolution);

				// ファイルサイズ取得
				string fileSize = getFileSize(imageFileInfo);

				// 焦点距離取得
				string expoComp = getInfoString(tempPhotoInfoList, EnumFoculLength);

				// 露出モード
				string expMode = getInfoString(tempPhotoInfoList, EnumExposureMode);

				// WB・カラーモード
				string wbMode = getInfoString(tempPhotoInfoList, EnumWhiteBalance);
				// For FOVi items the white balance from the container-level list replaces the one
				// read from the selected entry, even when the container value is empty.
				if (thumbnailListX3I != null)
				{
					wbMode = getInfoString(thumbnailListX3I, EnumWhiteBalance);
				}

				// X3I関連ファイルの表示対象外項目
				string extension = Path.GetExtension(item.imageFileInfoItem.imageFileInfo.FileName);
				// For FOVi the shutter speed and ISO are shown as the placeholder "---" instead of
				// the values read above; resolution and file size are kept.
				if (imageFileInfo.FileType == EmFileType.FOVi)
				{
					shutterSpeed = "---";
					isoSensi = "---";
				}
				else if (imageFileInfo.FileType == EmFileType.FOVb)
				{
					// Only the exact extensions ".x3i" and ".X3I" match, so a mixed-case ".X3i"
					// keeps its ISO and file size; for FOVb files with a matching extension both
					// are replaced by "---".
					if (extension.Equals(".x3i") || extension.Equals(".X3I"))
					{
						isoSensi = "---";
						fileSize = "---";
					}
				}

				// 日付
				informationList.Add(date);

				// 時刻
				informationList.Add(time);

				// フラッシュデータ
				informationList.Add(fsTop);

				// シャッタースピード
				informationList.Add(shutterSpeed);

				// ISO感度
				informationList.Add(isoSensi);

				// 画素数
				informationList.Add(resolution);

				// ファイルサイズ
				informationList.Add(fileSize);

				// 焦点距離
				informationList.Add(expoComp);

				// 露出モード
				informationList.Add(expMode);

				// WB・カラーモード
				informationList.Add(wbMode);
			}
		}

		/// <summary>
		/// メインウインドウの撮影情報(X3Iサムネイル撮影履歴)
		/// </summary>
		/// <param name="item"></param>
		/// <param name="informationList"></param>
		public static void GetPhotoInfoMainThumbnail(CtmListViewItem item, int index, List<string> informationList)
		{
			lock (syncObject1)
			{
				// The index selects an entry of x3fDataList and must be a valid position in it.
				// The file size below comes from that entry, not from the container.
				ImageFileInfo imageFileInfo = item.imageFileInfoItem.imageFileInfo.x3fDataList[index];
				bool bIsMono = item.Mono;

				// サムネイル用撮影情報の作成
				List<PhotoInfoData> tempPhotoInfoList = createWindowLabel(item, index);

				// 撮影日時取得
				string shootingDateTime = getInfoString(tempPhotoInfoList, EnumShootDate);
				string date = string.Empty;
				string time = string.Empty;
				// Same date/time split as the single-item overload: "A B" becomes date "A" and
				// time "B", and a missing value leaves both empty so the ten positions are
				// preserved.
				if (!string.IsNullOrEmpty(shootingDateTime))
				{
					string[] dateTimeStr = shootingDateTime.Split(' ');
					date = dateTimeStr[0];
					if (2 <= dateTimeStr.Length)
					{
						time = dateTimeStr[1];
					}
				}

				// フラッシュデータ取得
				string fsTop = getInfoString(tempPhotoInfoList, EnumFsTop);

				// シャッダスピード取得
				string shutterSpeed = getInfoString(tempPhotoInfoList, EnumShutterSpeed);

				// ISO過敏度取得
				string isoSensi = getISO(tempPhotoInfoList);

				// 画素数(Resolution)取得
				string resolution = getInfoString(tempPhotoInfoList, EnumResolution);

				// ファイルサイズ取得
				string fileSize = getFileSize(imageFileInfo);

				// 焦点距離取得
				string expoComp = getInfoString(tempPhotoInfoList, EnumFoculLength);

				// 露出モード
				string expMode = getInfoString(tempPhotoInfoList, EnumExposureMode);

				// WB・カラーモード
				string wbMode = getInfoString(tempPhotoInfoList, EnumWhiteBalance);

				// X3Iファイルの表示対象外項目
				if (imageFileInfo.FileType == EmFileType.FOVi)
				{
					// Unlike the single-item overload, there is no extension test and no
					// container-level white-balance override here; only the FOVi container type
					// hides shutter speed and ISO.
					shutterSpeed = "---";
					isoSensi = "---";
				}

				// 日付
				informationList.Add(date);

				// 時刻
				informationList.Add(time);

				// フラッシュデータ
				informationList.Add(fsTop);

				// シャッタースピード
				informationList.Add(shutterSpeed);

				// ISO感度
				informationList.Add(isoSensi);

				// 画素数
				informationList.Add(resolution);

				// ファイルサイズ
				informationList.Add(fileSize);

				// 焦点距離
				informationList.Add(expoComp);

				// 露出モード
				informationList.Add(expMode);

				// WB・カラーモード
				informationList.Add(wbMode);
			}
		}

		/// <summary>
		/// メインウインドウの撮影情報(XEサムネイル)
		/// </summary>
		/// <param name="item"></param>
		/// <param name="informationList"></param>
		public static void GetPhotoInfoXEThumbnail(CtmListViewItem item, List<string> informationList)
		{
			lock (syncObject1)
			{
				// This variant always reports ISO and file size as "---", whatever the file type,
				// and applies no FOVi or extension rules; the other eight entries follow the same
				// order as the main thumbnail list.
				ImageFileInfo imageFileInfo = item.imageFileInfoItem.imageFileInfo;
				bool bIsMono = item.Mono;

				// サムネイル用撮影情報の作成
				List<PhotoInfoData> tempPhotoInfoList = createWindowLabel(item);

				// 撮影日時取得
				string shootingDateTime = getInfoString(tempPhotoInfoList, EnumShootDate);
				string date = string.Empty;
				string time = string.Empty;
				// Same space split as the other builders, so a date with no time part still adds
				// an empty time entry.
				if (!string.IsNullOrEmpty(shootingDateTime))
				{
					string[] dateTimeStr = shootingDateTime.Split(' ');
					date = dateTimeStr[0];
					if (2 <= dateTimeStr.Length)
					{
						time = dateTimeStr[1];
					}
				}

				// フラッシュデータ取得
				string fsTop = getInfoString(tempPhotoInfoList, EnumFsTop);

				// シャッダスピード取得
				string shutterSpeed = getInfoString(tempPhotoInfoList, EnumShutterSpeed);

				// ISO過敏度取得
				string isoSensi = "---";

				// 画素数(Resolution)取得
				string resolution = getInfoString(tempPhotoInfoList, EnumResolution);

				// ファイルサイズ取得
				string fileSize = "---";

				// 焦点距離取得
				string expoComp = getInfoString(tempPhotoInfoList, EnumFoculLength);

				// 露出モード
				string expMode = getInfoString(tempPhotoInfoList, EnumExposureMode);

				// WB・カラーモード
				string wbMode = getInfoString(tempPhotoInfoList, EnumWhiteBalance);

				// 日付
				informationList.Add(date);

				// 時刻
				informationList.Add(time);

				// フラッシュデータ
				informationList.Add(fsTop);

				// シャッタースピード
				informationList.Add(shutterSpeed);

				// ISO感度
				informationList.Add(isoSensi);

				// 画素数
				informationList.Add(resolution);

				// ファイルサイズ
				informationList.Add(fileSize);

				// 焦点距離
				informationList.Add(expoComp);

				// 露出モード
				informationList.Add(expMode);

				// WB・カラーモード
				informationList.Add(wbMode);
			}
		}
		#endregion

		#region ウインドウラベル情報(ファイル名+情報)
		/// <summary>
		/// ウインドウラベル（Tips）用情報
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public static string GetItemString(CtmListViewItem item, bool bReviewWindow = false)
		{
			string itemStr = "";
			string fileName = "";

			lock (syncObject2)
			{
				// ファイル名
				if (item.imageFileInfoItem.imageFileInfo.DuplicateImage)
				{
					// Duplicate images are labelled with the file name taken from FileNameBase;
					// all others use FileName. Path.GetFileName strips any directory part in both
					// cases.
					fileName = Path.GetFileName(item.imageFileInfoItem.imageFileInfo.FileNameBase);
				}
				else
				{
					fileName = Path.GetFileName(item.imageFileInfoItem.imageFileInfo.FileName);
				}

				// 撮影情報
				string lensFilePath = null;
				// The lens database path is fetched from the MainProcess singleton only for the
				// review window; on the main window it stays null.
				if (bReviewWindow)
				{
					// レビュー用レンズ情報
					// レンズファイルパス取得
					MainProcess mainProcess = MainProcess.getInstance();
					lensFilePath = mainProcess.getLensDBPath();
				}

				// Called while syncObject2 is held, so formatter construction and the version
				// check in editPhotoInfo run inside this lock.
				string PhotoInfo = editPhotoInfo(item, bReviewWindow, lensFilePath);

				// 合体
				itemStr = fileName + " " + PhotoInfo;
			}
			return itemStr;
		}

		/// <summary>
		/// ウインドウラベル（Tips）用情報
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public static string GetItemString(CtmListViewItem item, int index, bool bReviewWindow = false)
		{
			string itemStr = "";
			string fileName = "";

			// The same lock as the single-item overload, so labels for an item and for its
			// x3fDataList entries are built one at a time.
			lock (syncObject2)
			{
				// ファイル名
				if (item.imageFileInfoItem.imageFileInfo.x3fDataList[index].DuplicateImage)
				{
					fileName = Path.GetFileName(item.imageFileInfoItem.imageFileInfo.x3fDataList[index].FileNameBase);
				}
				else
				{
					fileName = Path.GetFileName(item.imageFileInfoItem.imageFileInfo.x3fDataList[index].FileName);
				}

				// 撮影情報
				string lensFilePath = null;
				if (bReviewWindow)
				{
					// レビュー用レンズ情報
					// レンズファイルパス取得
					MainProcess mainProcess = MainProcess.getInstance();
					lensFilePath = mainProcess.getLensDBPath();
				}

				// The index overload of editPhotoInfo reads the same entry, so the file name and
				// the info describe one x3fDataList element.
				string PhotoInfo = editPhotoInfo(item, index, bReviewWindow, lensFilePath);

				// 合体
				itemStr = fileName + " " + PhotoInfo;
			}
			return itemStr;
		}

		/// <summary>
		/// ウインドウラベル（Tips）用情報
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public static string GetItemStringXE(CtmListViewItem item, bool bReviewWindow = false)
		{
			string itemStr = "";
			string fileName = "";

			lock (syncObject2)
			{
				// ファイル名
				fileName = Path.GetFileName(item.Text);

				// 撮影情報
				string lensFilePath = null;
				if (bReviewWindow)
				{
					// レビュー用レンズ情報
					// レンズファイルパス取得
					MainProcess mainProcess = MainProcess.getInstance();
					lensFilePath = mainProcess.getLensDBPath();
				}

				// editPhotoInfoXE omits ISO and file size, so XE labels never show them.
				string PhotoInfo = editPhotoInfoXE(item, bReviewWindow, lensFilePath);

				// 合体
				itemStr = fileName + " " + PhotoInfo;
			}

			return itemStr;
		}
		#endregion

		#region Tips表示文字列作成
		/// <summary>
		/// Tips表示文字列
		/// </summary>
		/// <param name="item"></param>
		/// <param name="bReviewWindow">true:表示ウインドウ表示、false:メインウインドウ表示（レビュー表示を削除する）</param>
		/// <param name="lensFilePath">表示ウインドウのレンズファイルパス</param>
		/// <returns></returns>
		private static string editPhotoInfo(CtmListViewItem item, bool bReviewWindow = false, string lensFilePath = null)
		{
			// itemStr starts as null and each present value is appended. The date goes in without
			// a separator and later values with a leading space, so a label with no date begins
			// with a space, and one with no values at all comes back as null.
			string itemStr = null;
			ImageFileInfo imageFileInfo = item.imageFileInfoItem.imageFileInfo;
			bool bIsMono = item.Mono;
			string tempStr = null;
			// Path.GetExtension returns null only for a null path, so a null FileName skips the
			// whole body and the method returns null; a name with no extension gives "" and is
			// processed normally.
			string extension = Path.GetExtension(item.imageFileInfoItem.imageFileInfo.FileName);
			if (extension != null)
			{
				// jpg、tiff、dngの場合
				List<PhotoInfoData> photoInfoList = createWindowLabel(item);
				// Non-null only for FOVi items; it is used below to override white balance and
				// colour mode and to open the colour-mode version gate.
				List<PhotoInfoData> thumbnailListX3I = createWindowLabelX3I(item);

				// 日付
				tempStr = getInfoString(photoInfoList, EnumShootDate);
				if (!string.IsNullOrEmpty(tempStr))
				{
					itemStr += tempStr;
				}

				// FS-Top
				tempStr = getInfoString(photoInfoList, EnumFsTop);
				if (!string.IsNullOrEmpty(tempStr))
				{
					itemStr += " " + tempStr;
				}

				// FOVi items show neither shutter speed nor ISO in the label.
				if (item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.FOVi)
				{

					// シャッタースピード
					tempStr = getInfoString(photoInfoList, EnumShutterSpeed);
					if (!string.IsNullOrEmpty(tempStr))
					{
						itemStr += " " + tempStr;
					}

					// For all other types, ISO is further dropped when the extension is exactly
					// ".x3i" or ".X3I".
					if (!extension.Equals(".x3i") && !extension.Equals(".X3I"))
					{
						// ISO感度
						tempStr = getISO(photoInfoList);
						if (!string.IsNullOrEmpty(tempStr))
						{
							itemStr += " " + tempStr;
						}
					}
				}

				// 露出モード
				tempStr = getInfoString(photoInfoList, EnumExposureMode);
				if (!string.IsNullOrEmpty(tempStr))
				{
					itemStr += " " + tempStr;
				}

				// 露出補正
				tempStr = getInfoString(photoInfoList, EnumExpoComp);
				// Exposure compensation is attached directly after the exposure mode in
				// parentheses, with no space, and is skipped when it is exactly "0.0". For
				// example, mode "P" and compensation "+0.3" give "P(+0.3)".
				if (!string.IsNullOrEmpty(tempStr) && ("0.0" != tempStr))
				{
					itemStr += "(" + tempStr + ")";
				}

				// 焦点距離
				tempStr = getInfoString(photoInfoList, EnumFoculLength);
				if (!string.IsNullOrEmpty(tempStr))
				{
					itemStr += (" " + tempStr);
				}

				// 撮影レンズ機種名
				if (bReviewWindow)
				{
					// レビュー表示用レンズ機種情報
					string lensName = getInfoString(photoInfoList, EnumLensModel);
					if (!string.IsNullOrEmpty(lensName))
					{
						itemStr += " (" + lensName + ")";
					}
				}

				// 画素数
				tempStr = getInfoString(photoInfoList, EnumResolution);
				if (!string.IsNullOrEmpty(tempStr))
				{
					itemStr += " " + tempStr;
				}

				// ファイルサイズ
				if (((item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.FOVb) || (!extension.Equals(".x3i") && !extension.Equals(".X3I"))))
				{
					tempStr = getFileSize(imageFileInfo);
					if (!string.IsNullOrEmpty(tempStr))
					{
						itemStr += " " + tempStr;
					}
				}

				// Monochrome items skip both white balance and colour mode, so their labels end at
				// resolution or file size.
				if (!bIsMono)
				{
					// WB
					tempStr = getInfoString(photoInfoList, EnumWhiteBalance);
					// For FOVi items the container-level white balance replaces the entry's value,
					// even if the container value turns out empty.
					if (thumbnailListX3I != null)
					{
						tempStr = getInfoString(thumbnailListX3I, EnumWhiteBalance);
					}
					if (!string.IsNullOrEmpty(tempStr))
					{
						itemStr += " " + tempStr;
					}

					// カラーモード
					string colorMode = getInfoString(photoInfoList, EnumColorMode);
					// The colour mode is read the same way: the container-level value wins
					// whenever the X3I list exists.
					if (thumbnailListX3I != null)
					{
						colorMode = getInfoString(thumbnailListX3I, EnumColorMode);
					}

					// The version check runs for every colour item, before the test on colorMode,
					// so it happens even when there is no colour mode to append.
					MainProcess mainProcess = MainProcess.getInstance();
					string cameraModel = null;
					ulong processVersion = 0;
					UInt32 x3fVersion = 0;
					// processVersion is filled in by reference. It stays 0 if the call leaves it
					// untouched, which fails the version gate below.
					mainProcess.checkX3FFileVersion(item.imageFileInfoItem.imageFileInfo, ref cameraModel, ref processVersion, ref x3fVersion);
					if (!string.IsNullOrEmpty(colorMode))
					{
						// The colour mode is appended only when the process version reported for
						// the file is at least this constant, or when an X3I container list
						// exists. If checkX3FFileVersion leaves processVersion at 0, the X3I case is the
						// only way in. Only the text before the first '(' is kept, so
						// "Vivid(High)" becomes "Vivid".
						if ((ulong)EProcessVersion.E_PROCESS_1200 <= processVersion || thumbnailListX3I != null)
						{
							string[] information = colorMode.Split('(');
							itemStr += ' ' + information[0];
						}
					}
				}
			}
			return itemStr;
		}

		/// <summary>
		/// Tips表示文字列
		/// </summary>
		/// <param name="item"></param>
		/// <param name="bReviewWindow">true:表示ウインドウ表示、false:メインウインドウ表示（レビュー表示を削除する）</param>
		/// <param name="lensFilePath">表示ウインドウのレンズファイルパス</param>
		/// <returns></returns>
		private static string editPhotoInfoXE(CtmListViewItem item, bool bReviewWindow = false, string lensFilePath = null)
		{
			// This variant has no extension test, never appends ISO or file size, and has no
			// container-level override. The colour mode is gated only on the process version.
			string itemStr = null;
			ImageFileInfo imageFileInfo = item.imageFileInfoItem.imageFileInfo;
			bool bIsMono = item.Mono;
			string tempStr = null;

			// 撮影情報の取得
			List<PhotoInfoData> photoInfoList = createWindowLabel(item);

			// 日付
			tempStr = getInfoString(photoInfoList, EnumShootDate);
			if (!string.IsNullOrEmpty(tempStr))
			{
				itemStr += tempStr;
			}

			// FS-Top
			tempStr = getInfoString(photoInfoList, EnumFsTop);
			if (!string.IsNullOrEmpty(tempStr))
			{
				itemStr += " " + tempStr;
			}

			// Only shutter speed depends on the FOVi type here; ISO is never part of an XE label.
			if (item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.FOVi)
			{
				// シャッタースピード
				tempStr = getInfoString(photoInfoList, EnumShutterSpeed);
				if (!string.IsNullOrEmpty(tempStr))
				{
					itemStr += " " + tempStr;
				}
			}
			// 露出モード
			tempStr = getInfoString(photoInfoList, EnumExposureMode);
			if (!string.IsNullOrEmpty(tempStr))
			{
				itemStr += " " + tempStr;
			}

			// 露出補正
			tempStr = getInfoString(photoInfoList, EnumExpoComp);
			// The same rule as the other builders: compensation "0.0" is hidden, and any other
			// value goes in parentheses directly after the exposure mode.
			if (!string.IsNullOrEmpty(tempStr) && ("0.0" != tempStr))
			{
				itemStr += "(" + tempStr + ")";
			}

			// 焦点距離
			tempStr = getInfoString(photoInfoList, EnumFoculLength);
			if (!string.IsNullOrEmpty(tempStr))
			{
				itemStr += (" " + tempStr);
			}

			// 撮影レンズ機種名
			if (bReviewWindow)
			{
				// レビュー表示用レンズ機種情報
				string lensName = getInfoString(photoInfoList, EnumLensModel);
				if (!string.IsNullOrEmpty(lensName))
				{
					itemStr += " (" + lensName + ")";
				}
			}

			// 画素数
			tempStr = getInfoString(photoInfoList, EnumResolution);
			if (!string.IsNullOrEmpty(tempStr))
			{
				itemStr += " " + tempStr;
			}


			if (!bIsMono)
			{
				// WB
				tempStr = getInfoString(photoInfoList, EnumWhiteBalance);
				if (!string.IsNullOrEmpty(tempStr))
				{
					itemStr += " " + tempStr;
				}

				// カラーモード
				string colorMode = getInfoString(photoInfoList, EnumColorMode);

				MainProcess mainProcess = MainProcess.getInstance();
				string cameraModel = null;
				ulong processVersion = 0;
				UInt32 x3fVersion = 0;
				mainProcess.checkX3FFileVersion(item.imageFileInfoItem.imageFileInfo, ref cameraModel, ref processVersion, ref x3fVersion);
				// Without the X3I list, a processVersion left at 0 by checkX3FFileVersion always
				// fails this gate, so the colour mode is then omitted.
				if (!string.IsNullOrEmpty(colorMode) && ((ulong)EProcessVersion.E_PROCESS_1200 <= processVersion))
				{
					// A colour mode without '(' comes back whole as element 0 of Split, so it is
					// appended unchanged.
					string[] information = colorMode.Split('(');
					itemStr += ' ' + information[0];
				}
			}
			return itemStr;
		}

		/// <summary>
		/// Tips表示文字列(X3Iサムネイル撮影履歴表示用)
		/// </summary>
		/// <param name="item"></param>
		/// <param name="bReviewWindow">true:表示ウインドウ表示、false:メインウインドウ表示（レビュー表示を削除する）</param>
		/// <param name="lensFilePath">表示ウインドウのレンズファイルパス</param>
		/// <returns></returns>
		private static string editPhotoInfo(CtmListViewItem item, int index, bool bReviewWindow = false, string lensFilePath = null)
		{
			// The file size and the version check below use x3fDataList[index]. Unlike the
			// single-item overload, there is no FOVi test, so shutter speed and ISO are always
			// attempted.
			string itemStr = null;
			ImageFileInfo imageFileInfo = item.imageFileInfoItem.imageFileInfo.x3fDataList[index];
			bool bIsMono = item.Mono;
			string tempStr = null;

			// サムネイル撮影情報
			List<PhotoInfoData> thumbnailList = createWindowLabel(item, index);

			// 日付
			tempStr = getInfoString(thumbnailList, EnumShootDate);
			if (!string.IsNullOrEmpty(tempStr))
			{
				itemStr += tempStr;
			}

			// FS-Top
			tempStr = getInfoString(thumbnailList, EnumFsTop);
			if (!string.IsNullOrEmpty(tempStr))
			{
				itemStr += " " + tempStr;
			}

			// シャッタースピード
			tempStr = getInfoString(thumbnailList, EnumShutterSpeed);
			if (!string.IsNullOrEmpty(tempStr))
			{
				itemStr += " " + tempStr;
			}

			// ISO感度
			tempStr = getISO(thumbnailList);
			// getISO returns "" when no ISO row exists, so the empty check also covers a missing
			// value here.
			if (!string.IsNullOrEmpty(tempStr))
			{
				itemStr += " " + tempStr;
			}

			// 露出モード
			tempStr = getInfoString(thumbnailList, EnumExposureMode);
			if (!string.IsNullOrEmpty(tempStr))
			{
				itemStr += " " + tempStr;
			}

			// 露出補正
			tempStr = getInfoString(thumbnailList, EnumExpoComp);
			// A compensation of exactly "0.0" is hidden; any other non-empty value is appended in
			// parentheses without a leading space.
			if (!string.IsNullOrEmpty(tempStr) && ("0.0" != tempStr))
			{
				itemStr += "(" + tempStr + ")";
			}

			// 焦点距離
			tempStr = getInfoString(thumbnailList, EnumFoculLength);
			if (!string.IsNullOrEmpty(tempStr))
			{
				itemStr += (" " + tempStr);
			}

			// 撮影レンズ機種名
			if (bReviewWindow)
			{
				// レビュー表示用レンズ機種情報
				string lensName = getInfoString(thumbnailList, EnumLensModel);
				if (!string.IsNullOrEmpty(lensName))
				{
					itemStr += " (" + lensName + ")";
				}
			}

			// 画素数
			tempStr = getInfoString(thumbnailList, EnumResolution);
			if (!string.IsNullOrEmpty(tempStr))
			{
				itemStr += " " + tempStr;
			}

			// ファイルサイズ
			tempStr = getFileSize(imageFileInfo);
			if (!string.IsNullOrEmpty(tempStr))
			{
				itemStr += " " + tempStr;
			}

			// The same mono rule applies: monochrome entries get no white balance or colour mode.
			if (!bIsMono)
			{
				// WB
				tempStr = getInfoString(thumbnailList, EnumWhiteBalance);
				if (!string.IsNullOrEmpty(tempStr))
				{
					itemStr += " " + tempStr;
				}

				// カラーモード
				string colorMode = getInfoString(thumbnailList, EnumColorMode);

				MainProcess mainProcess = MainProcess.getInstance();
				string cameraModel = null;
				ulong processVersion = 0;
				UInt32 x3fVersion = 0;
				// The version is read from the selected entry rather than from the container, so
				// entries of one container can differ in whether the colour mode appears.
				mainProcess.checkX3FFileVersion(item.imageFileInfoItem.imageFileInfo.x3fDataList[index], ref cameraModel, ref processVersion, ref x3fVersion);
				if (!string.IsNullOrEmpty(colorMode) && ((ulong)EProcessVersion.E_PROCESS_1200 <= processVersion))
				{
					string[] information = colorMode.Split('(');
					itemStr += ' ' + information[0];
				}
			}
			return itemStr;
		}
		#endregion

		#region プリント情報表示
		/// <summary>
		/// プリント情報
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public static FuncPotoInfoItemPrint GetPrintInfo(CtmListViewItem item)
		{
			// The record is created outside the lock but is filled only inside it. Any field whose
			// row is missing stays the empty string that getInfoString returns.
			FuncPotoInfoItemPrint infoPrint = new FuncPotoInfoItemPrint();
			lock (syncObject3)
			{
				// 撮影情報表示用変数生成
				List<PhotoInfoData> photoInfoList = createWindowLabel(item);

				// The print name comes from the list item's FileName with the directory removed,
				// not from the image file info used by the label builders.
				infoPrint.fileName = Path.GetFileName(item.FileName);
				infoPrint.dateTime = getInfoString(photoInfoList, EnumShootDate);
				infoPrint.cameraName = getInfoString(photoInfoList, EnumCameraModel);
				infoPrint.shutterSpeed = getInfoString(photoInfoList, EnumShutterSpeed);
				infoPrint.fsTop = getInfoString(photoInfoList, EnumFsTop);
				// ISO keeps the "ISO" prefix that getISO adds, while the other fields are the raw
				// display strings.
				infoPrint.isoSensitivity = getISO(photoInfoList);
				infoPrint.exposureRevision = getInfoString(photoInfoList, EnumExpoComp);
				infoPrint.focalLength = getInfoString(photoInfoList, EnumFoculLength);
			}
			return infoPrint;
		}
		#endregion

		#region ウインドウ撮影情報
		/// <summary>
		/// ウインドウに表示する撮影情報を取得
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		private static List<PhotoInfoData> createWindowLabel(CtmListViewItem item)
		{
			// Every formatter built here uses Kind_ThumnailLabel. The result is whatever list that
			// formatter leaves in PhotoInfoList after createListData_PhotoInfo.
			List<PhotoInfoData> photoInfoList = null;

			ImageFileInfo imageFileInfo = null;
			bool isMonoPhotoInfo;
			int isSPPADNGPhotoInfo;

			// For a FOVi container, the entry whose OrgIndex is 0 is used. If none has it, index
			// stays 0 and the first entry is taken, so x3fDataList must not be empty.
			if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi)
			{
				// サムネイル表示用撮影情報セット・・・最終撮影画像の場合
				// 最終撮影画像ファイルを取得する
				int index = 0;
				for (int i = 0; i < item.imageFileInfoItem.imageFileInfo.x3fDataList.Count(); ++i)
				{
					if (item.imageFileInfoItem.imageFileInfo.x3fDataList[i].OrgIndex == 0)
					{
						index = i;
						break;
					}
				}
				imageFileInfo = item.imageFileInfoItem.imageFileInfo.x3fDataList[index];
			}
			else
			{
				imageFileInfo = item.imageFileInfoItem.imageFileInfo;
			}

			isMonoPhotoInfo = item.Mono;

			isSPPADNGPhotoInfo = 0;
			// The SPPA-DNG flag is preset to 0 before the by-reference read, so a call that does
			// not write it leaves the value 0.
			imageFileInfo.getTagValue(EmTagID.TAGID_SPPADNG, ref isSPPADNGPhotoInfo);

			// FOVb and FOVi share one decision: CanSppaSelect false gives the V3 formatter,
			// otherwise checkSppaSection chooses between the V4 and BRIREREL formatters, each in a
			// colour or mono form.
			if ((imageFileInfo.FileType == EmFileType.FOVb) || (imageFileInfo.FileType == EmFileType.FOVi))
			{
				if (!BusinessLogic.CanSppaSelect(imageFileInfo))
				{
					// SPPA対象外の場合は既存処理
					if (!isMonoPhotoInfo)
					{
						PhotoInfoX3fV3Color tmpPhotoInfo = new PhotoInfoX3fV3Color(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
						tmpPhotoInfo.createListData_PhotoInfo();
						photoInfoList = tmpPhotoInfo.PhotoInfoList;
					}
					else
					{
						PhotoInfoX3fV3Bw tmpPhotoInfo = new PhotoInfoX3fV3Bw(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
						tmpPhotoInfo.createListData_PhotoInfo();
						photoInfoList = tmpPhotoInfo.PhotoInfoList;
					}
				}
				else
				{
					// SPPA対象で対応工程の場合
					bool isSpca = false;
					MainProcess mainProcess = MainProcess.getInstance();
					// Only an OK return selects the BRIREREL formatter; any other result falls back to
					// the V4 formatter.
					EmReturn emRetCheckSpca = mainProcess.checkSppaSection(imageFileInfo);
					if (emRetCheckSpca == EmReturn.OK)
					{
						// 工程が4の場合はSPCA対応情報を表示
						isSpca = true;
					}

					if (isSpca == false)
					{
						// 工程が3以下の場合はSPCA未対応情報（V4情報）を表示
						if (!isMonoPhotoInfo)
						{
							PhotoInfoX3fV4Color tmpPhotoInfo = new PhotoInfoX3fV4Color(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
							tmpPhotoInfo.createListData_PhotoInfo();
							photoInfoList = tmpPhotoInfo.PhotoInfoList;
						}
						else
						{
							PhotoInfoX3fV4Bw tmpPhotoInfo = new PhotoInfoX3fV4Bw(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
							tmpPhotoInfo.createListData_PhotoInfo();
							photoInfoList = tmpPhotoInfo.PhotoInfoList;
						}
					}
					else
					{
						// 工程が4の場合はSPCA対応情報を表示
						if (!isMonoPhotoInfo)
						{
							PhotoInfoX3fV4BRIRERELColor tmpPhotoInfo = new PhotoInfoX3fV4BRIRERELColor(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
							tmpPhotoInfo.createListData_PhotoInfo();
							photoInfoList = tmpPhotoInfo.PhotoInfoList;
						}
						else
						{
							PhotoInfoX3fV4BRIRERELBw tmpPhotoInfo = new PhotoInfoX3fV4BRIRERELBw(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
							tmpPhotoInfo.createListData_PhotoInfo();
							photoInfoList = tmpPhotoInfo.PhotoInfoList;
						}
					}
				}
			}
			else
			{
				// For other types with a flag of 0, JPEG, TIFF and DNG use the JpegTiff formatter
				// and return at once, so such a DNG never reaches the still-DNG branch.
				if (isSPPADNGPhotoInfo == 0)
				{
					if (((imageFileInfo.FileType == EmFileType.JPEG
								|| imageFileInfo.FileType == EmFileType.TIFF
								|| imageFileInfo.FileType == EmFileType.DNG)))
					{
						if (!isMonoPhotoInfo)
						{
							PhotoInfoJpegTiffColor tmpPhotoInfo = new PhotoInfoJpegTiffColor(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
							tmpPhotoInfo.createListData_PhotoInfo();
							photoInfoList = tmpPhotoInfo.PhotoInfoList;
						}
						else
						{
							PhotoInfoJpegTiffBw tmpPhotoInfo = new PhotoInfoJpegTiffBw(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
							tmpPhotoInfo.createListData_PhotoInfo();
							photoInfoList = tmpPhotoInfo.PhotoInfoList;
						}
						return photoInfoList;
					}
				}
				// Reached for any type when the flag is non-zero, or for non-JPEG/TIFF/DNG types:
				// a DNG then gets the still-DNG formatter, while JPEG, TIFF and all other types
				// get PhotoInfoNoSupport.
				if (((imageFileInfo.FileType == EmFileType.DNG)
							|| (imageFileInfo.FileType == EmFileType.DNG)
							|| (imageFileInfo.FileType == EmFileType.DNG)))
				{
					if (!isMonoPhotoInfo)
					{
						PhotoInfoStillDngColor tmpPhotoInfo = new PhotoInfoStillDngColor(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
						tmpPhotoInfo.createListData_PhotoInfo();
						photoInfoList = tmpPhotoInfo.PhotoInfoList;
					}
					else
					{
						PhotoInfoStillDngBw tmpPhotoInfo = new PhotoInfoStillDngBw(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
						tmpPhotoInfo.createListData_PhotoInfo();
						photoInfoList = tmpPhotoInfo.PhotoInfoList;
					}
				}
				else
				{
					PhotoInfoNoSupport tmpPhotoInfo = new PhotoInfoNoSupport(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
					tmpPhotoInfo.createListData_PhotoInfo();
					photoInfoList = tmpPhotoInfo.PhotoInfoList;
				}
			}

			return photoInfoList;
		}

		/// <summary>
		/// ウインドウに表示する撮影情報を取得
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		private static List<PhotoInfoData> createWindowLabelX3I(CtmListViewItem item)
		{
			// Returns null unless the item's own type is FOVi; callers test that null to decide
			// whether to use container-level white balance and colour mode.
			List<PhotoInfoData> photoInfoList = null;

			ImageFileInfo imageFileInfo = null;
			bool isMonoPhotoInfo;
			int isSPPADNGPhotoInfo;

			if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi)
			{
				// サムネイル表示用撮影情報セット・・・最終撮影画像の場合
				// 元画像ファイルを取得する
				imageFileInfo = item.imageFileInfoItem.imageFileInfo;
			}
			else
			{
				// 対象外
				return photoInfoList;
			}

			isMonoPhotoInfo = item.Mono;

			isSPPADNGPhotoInfo = 0;
			// Preset to 0 so a flag the call leaves unwritten is read as 0.
			imageFileInfo.getTagValue(EmTagID.TAGID_SPPADNG, ref isSPPADNGPhotoInfo);

			if ((imageFileInfo.FileType == EmFileType.FOVb) || (imageFileInfo.FileType == EmFileType.FOVi))
			{
				// The formatter choice matches createWindowLabel: V3 when CanSppaSelect is false,
				// otherwise V4 or BRIREREL depending on checkSppaSection, with colour or mono
				// chosen by item.Mono.
				if (!BusinessLogic.CanSppaSelect(imageFileInfo))
				{
					// SPPA対象外の場合は既存処理
					if (!isMonoPhotoInfo)
					{
						PhotoInfoX3fV3Color tmpPhotoInfo = new PhotoInfoX3fV3Color(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
						tmpPhotoInfo.createListData_PhotoInfo();
						photoInfoList = tmpPhotoInfo.PhotoInfoList;
					}
					else
					{
						PhotoInfoX3fV3Bw tmpPhotoInfo = new PhotoInfoX3fV3Bw(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
						tmpPhotoInfo.createListData_PhotoInfo();
						photoInfoList = tmpPhotoInfo.PhotoInfoList;
					}
				}
				else
				{
					// SPPA対象で対応工程の場合
					bool isSpca = false;
					MainProcess mainProcess = MainProcess.getInstance();
					EmReturn emRetCheckSpca = mainProcess.checkSppaSection(imageFileInfo);
					if (emRetCheckSpca == EmReturn.OK)
					{
						// 工程が4の場合はSPCA対応情報を表示
						isSpca = true;
					}

					if (isSpca == false)
					{
						// 工程が3以下の場合はSPCA未対応情報（V4情報）を表示
						if (!isMonoPhotoInfo)
						{
							PhotoInfoX3fV4Color tmpPhotoInfo = new PhotoInfoX3fV4Color(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
							tmpPhotoInfo.createListData_PhotoInfo();
							photoInfoList = tmpPhotoInfo.PhotoInfoList;
						}
						else
						{
							PhotoInfoX3fV4Bw tmpPhotoInfo = new PhotoInfoX3fV4Bw(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
							tmpPhotoInfo.createListData_PhotoInfo();
							photoInfoList = tmpPhotoInfo.PhotoInfoList;
						}
					}
					else
					{
						// 工程が4の場合はSPCA対応情報を表示
						if (!isMonoPhotoInfo)
						{
							PhotoInfoX3fV4BRIRERELColor tmpPhotoInfo = new PhotoInfoX3fV4BRIRERELColor(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
							tmpPhotoInfo.createListData_PhotoInfo();
							photoInfoList = tmpPhotoInfo.PhotoInfoList;
						}
						else
						{
							PhotoInfoX3fV4BRIRERELBw tmpPhotoInfo = new PhotoInfoX3fV4BRIRERELBw(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
							tmpPhotoInfo.createListData_PhotoInfo();
							photoInfoList = tmpPhotoInfo.PhotoInfoList;
						}
					}
				}
			}
			else
			{
				if (isSPPADNGPhotoInfo == 0)
				{
					if (((imageFileInfo.FileType == EmFileType.JPEG
								|| imageFileInfo.FileType == EmFileType.TIFF
								|| imageFileInfo.FileType == EmFileType.DNG)))
					{
						if (!isMonoPhotoInfo)
						{
							PhotoInfoJpegTiffColor tmpPhotoInfo = new PhotoInfoJpegTiffColor(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
							tmpPhotoInfo.createListData_PhotoInfo();
							photoInfoList = tmpPhotoInfo.PhotoInfoList;
						}
						else
						{
							PhotoInfoJpegTiffBw tmpPhotoInfo = new PhotoInfoJpegTiffBw(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
							tmpPhotoInfo.createListData_PhotoInfo();
							photoInfoList = tmpPhotoInfo.PhotoInfoList;
						}
						return photoInfoList;
					}
				}

				// In this variant every non-X3F type that is not handled by the JpegTiff branch
				// gets PhotoInfoNoSupport; there is no still-DNG branch.
				PhotoInfoNoSupport noSupportPhotoInfo = new PhotoInfoNoSupport(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
				noSupportPhotoInfo.createListData_PhotoInfo();
				photoInfoList = noSupportPhotoInfo.PhotoInfoList;
			}

			return photoInfoList;
		}

		/// <summary>
		/// ウインドウに表示する撮影情報を取得
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		private static List<PhotoInfoData> createWindowLabel(CtmListViewItem item, int index)
		{
			// With a FOVi container the formatter describes x3fDataList[index], which must be a
			// valid position; for any other type the index is ignored and the container is used.
			List<PhotoInfoData> photoInfoList = null;

			ImageFileInfo imageFileInfo = null;
			if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi)
			{
				// サムネイル表示用撮影情報セット・・・最終撮影画像の場合
				// 元画像ファイルを取得する
				imageFileInfo = item.imageFileInfoItem.imageFileInfo.x3fDataList[index];
			}
			else
			{
				imageFileInfo = item.imageFileInfoItem.imageFileInfo;
			}

			bool isMonoPhotoInfo = item.Mono;

			int isSPPADNGPhotoInfo = 0;
			// Preset to 0 before the by-reference read, so an unwritten flag counts as 0.
			imageFileInfo.getTagValue(EmTagID.TAGID_SPPADNG, ref isSPPADNGPhotoInfo);

			if ((imageFileInfo.FileType == EmFileType.FOVb) || (imageFileInfo.FileType == EmFileType.FOVi))
			{
				// The same V3/V4/BRIREREL choice as the other two builders, but it is applied to
				// the indexed entry.
				if (!BusinessLogic.CanSppaSelect(imageFileInfo))
				{
					// SPPA対象外の場合は既存処理
					if (!isMonoPhotoInfo)
					{
						PhotoInfoX3fV3Color tmpPhotoInfo = new PhotoInfoX3fV3Color(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
						tmpPhotoInfo.createListData_PhotoInfo();
						photoInfoList = tmpPhotoInfo.PhotoInfoList;
					}
					else
					{
						PhotoInfoX3fV3Bw tmpPhotoInfo = new PhotoInfoX3fV3Bw(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
						tmpPhotoInfo.createListData_PhotoInfo();
						photoInfoList = tmpPhotoInfo.PhotoInfoList;
					}
				}
				else
				{
					// SPPA対象で対応工程の場合
					bool isSpca = false;
					MainProcess mainProcess = MainProcess.getInstance();
					EmReturn emRetCheckSpca = mainProcess.checkSppaSection(imageFileInfo);

					if (emRetCheckSpca == EmReturn.OK)
					{
						// 工程が4の場合はSPCA対応情報を表示
						isSpca = true;
					}

					if (isSpca == false)
					{
						// 工程が3以下の場合はSPCA未対応情報（V4情報）を表示
						if (!isMonoPhotoInfo)
						{
							PhotoInfoX3fV4Color tmpPhotoInfo = new PhotoInfoX3fV4Color(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
							tmpPhotoInfo.createListData_PhotoInfo();
							photoInfoList = tmpPhotoInfo.PhotoInfoList;
						}
						else
						{
							PhotoInfoX3fV4Bw tmpPhotoInfo = new PhotoInfoX3fV4Bw(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
							tmpPhotoInfo.createListData_PhotoInfo();
							photoInfoList = tmpPhotoInfo.PhotoInfoList;
						}
					}
					else
					{
						// 工程が4の場合はSPCA対応情報を表示
						if (!isMonoPhotoInfo)
						{
							PhotoInfoX3fV4BRIRERELColor tmpPhotoInfo = new PhotoInfoX3fV4BRIRERELColor(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
							tmpPhotoInfo.createListData_PhotoInfo();
							photoInfoList = tmpPhotoInfo.PhotoInfoList;
						}
						else
						{
							PhotoInfoX3fV4BRIRERELBw tmpPhotoInfo = new PhotoInfoX3fV4BRIRERELBw(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
							tmpPhotoInfo.createListData_PhotoInfo();
							photoInfoList = tmpPhotoInfo.PhotoInfoList;
						}
					}
				}
			}
			else
			{
				if (isSPPADNGPhotoInfo == 0)
				{
					// When the flag is 0, JPEG, TIFF and DNG use the JpegTiff formatter and
					// return. With a non-zero flag, or for any other type, the code falls through
					// to PhotoInfoNoSupport; there is no still-DNG formatter here.
					if (((imageFileInfo.FileType == EmFileType.JPEG
								|| imageFileInfo.FileType == EmFileType.TIFF
								|| imageFileInfo.FileType == EmFileType.DNG
								|| imageFileInfo.FileType == EmFileType.DNG
								|| imageFileInfo.FileType == EmFileType.DNG
								|| imageFileInfo.FileType == EmFileType.DNG
						)))
					{
						if (!isMonoPhotoInfo)
						{
							PhotoInfoJpegTiffColor tmpPhotoInfo = new PhotoInfoJpegTiffColor(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
							tmpPhotoInfo.createListData_PhotoInfo();
							photoInfoList = tmpPhotoInfo.PhotoInfoList;
						}
						else
						{
							PhotoInfoJpegTiffBw tmpPhotoInfo = new PhotoInfoJpegTiffBw(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
							tmpPhotoInfo.createListData_PhotoInfo();
							photoInfoList = tmpPhotoInfo.PhotoInfoList;
						}
						return photoInfoList;
					}
				}

				PhotoInfoNoSupport noSupportPhotoInfo = new PhotoInfoNoSupport(imageFileInfo, PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel);
				noSupportPhotoInfo.createListData_PhotoInfo();
				photoInfoList = noSupportPhotoInfo.PhotoInfoList;
			}

			return photoInfoList;
		}

		/// <summary>
		/// 撮影情報コレクションから撮影値を取得する
		/// </summary>
		/// <param name="tmpPhotoInfoList">撮影情報コレクション</param>
		/// <param name="titleStringEnum">取得したい撮影情報のメッセージ列挙型</param>
		/// <returns></returns>
		private static string getInfoString(List<PhotoInfoData> tmpPhotoInfoList, StringTextEnums titleStringEnum)
		{
			string tMetaData = "";
		// Takes the first row whose first cell, unboxed as StringTextEnums, equals the key. Every
		// row's RowItems[0].oData must hold that enum type, or the cast throws. The list itself
		// must be non-null.
		PhotoInfoData getPhotoInfoData = tmpPhotoInfoList
			.Where(delegate (PhotoInfoData ex) { return (StringTextEnums)ex.RowItems[0].oData == titleStringEnum; }).FirstOrDefault<PhotoInfoData>();

		// "" is returned when no row matches, when the display data is null, or when it is not
		// exactly a System.String, so callers only need to test for empty.
		if (getPhotoInfoData != null) {
			if (getPhotoInfoData.DisplayItem.oData != null) {
				if (getPhotoInfoData.DisplayItem.oData.GetType() == typeof(System.String))
				{
					tMetaData = (string)getPhotoInfoData.DisplayItem.oData;
				}
			}
		}

			return tMetaData;
		}

		/// <summary>
		/// ISO感度文字列を取得する
		/// </summary>
		/// <param name="tmpPhotoInfoList">撮影情報コレクション</param>
		/// <returns></returns>
		private static string getISO(List<PhotoInfoData> tmpPhotoInfoList)
		{
			// A raw value such as "100" becomes "ISO100"; an empty or missing value stays ""
			// without the prefix.
			string ISO = getInfoString(tmpPhotoInfoList, EnumISO);
			if (!string.IsNullOrEmpty(ISO))
			{
				ISO = "ISO" + ISO;
			}
			return ISO;
		}
		#endregion

		#region ImageFileInfo用の個別処理
		/// <summary>
		/// ファイルタイプの文字列取得
		/// </summary>
		/// <param name="imageFileInfo"></param>
		/// <returns></returns>
		public static string getFileType(ImageFileInfo imageFileInfo)
		{
			// 文字列置き換え先
			string retType = null;

			// Maps the file type to a short label; FOVb gives "X3F" and FOVi gives "X3I". Any type
			// without a case returns null.
			switch (imageFileInfo.FileType)
			{
				case EmFileType.FOVb:
					retType = "X3F";
					break;

				case EmFileType.FOVi:
					retType = "X3I";
					break;

				case EmFileType.JPEG:
					retType = "JPEG";
					break;

				case EmFileType.TIFF:
					retType = "TIFF";
					break;

				case EmFileType.DNG:
					retType = "DNG";
					break;

				case EmFileType.AVI:
					retType = "AVI";
					break;
			}

			return retType;
		}

		/// <summary>
		/// 画素数
		/// </summary>
		/// <param name="imageFileInfo"></param>
		/// <returns></returns>
		public static string getImageSize(ImageFileInfo imageFileInfo)
		{
			// Delegates the megapixel text to BusinessLogic.GetImageSizeMP unchanged.
			return BusinessLogic.GetImageSizeMP(imageFileInfo);
		}

		/// <summary>
		/// ファイルサイズ
		/// </summary>
		/// <param name="imageFileInfo"></param>
		/// <returns></returns>
		public static string getFileSize(ImageFileInfo imageFileInfo)
		{
			// Bytes are divided by 1024 twice and shown with two decimals plus "MB". For example,
			// 1,572,864 bytes gives 1.5 and "1.50MB". The float keeps about seven significant
			// digits, and ToString follows the current culture's decimal separator.
			float tmpData = (float)imageFileInfo.fileSize / 1024 / 1024;
			return Math.Round(tmpData, 2).ToString("F2") + "MB";
		}

		/// <summary>
		/// 保存場所
		/// </summary>
		/// <param name="imageFileInfo"></param>
		/// <returns></returns>
		public static string getLoc(ImageFileInfo imageFileInfo)
		{
			// Returns the stored FileName as is, including any directory part, unlike the label
			// builders, which strip it.
			return imageFileInfo.FileName;
		}

		/// <summary>
		/// Returns the localized modified-date label followed by the date tag, a space and the time
		/// tag. Since concatenation treats null as empty, tags the calls leave null produce just
		/// the label and a space.
		/// </summary>
		public static string getDateTime(ImageFileInfo imageFileInfo)
		{
			string dateTime = null;

			// 更新日時
			string tempStr = getStringText("E_STR_INFO_MODIFIEDDATE");
			string dateStr = null;
			imageFileInfo.IfdInfo.getTagValue(EmTagID.TAGID_MODIFICATIONDATE, ref dateStr);
			string timeStr = null;
			imageFileInfo.IfdInfo.getTagValue(EmTagID.TAGID_MODIFICATIONTIME, ref timeStr);
			dateTime = tempStr + dateStr + " " + timeStr;
			return dateTime;
		}

		/// <summary>
		/// 文字取得
		/// </summary>
		/// <param name="stringText"></param>
		/// <returns></returns>
		private static string getStringText(string stringText)
		{
			// Falls back to "" when the text lookup returns null, so getDateTime never
			// concatenates a null label.
			StringTxtData stringData = Utility.GetStringTxt4Control(stringText);
			if (stringData != null)
			{
				return stringData.Text;
			}
			else
			{
				return string.Empty;
			}
		}
		#endregion

	}
}
