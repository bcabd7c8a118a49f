/*
 * Fills a ClassAdjustmentParameters record from the tags of an image file: focal length, aperture,
 * exposure, rotation, sensor model, color space, bracket, burst, white balance, color mode,
 * exposure time and focus. For most values the method first tries a binary or rational tag and
 * then falls back to a property string tag. Files below version 0x40000 that are not FOVi take
 * several fields from string tags, and newer files read binary ones. A value that cannot be found
 * gets a marker such as 65535 or -1/-1, and for many fields
 * SetAdjustmentParameters.ReSetFieldPresents clears its presence flag. Two smaller helpers shorten
 * the camera firmware version string and extract the main image through m_fileIoManager, logging
 * an error code on failure.
 */
using System;
using System.Collections.Generic;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Common;
using System.Drawing;
using System.Runtime.InteropServices;

namespace LanveNor.Main.MainProcess
{
	public partial class MainProcess
	{
		//AdjustParamを取得するメソッド
		public void fillAdjustParamFromFileInfo(ImageFileInfo _fileInfo, uint uiImageDataType, ref ClassAdjustmentParameters clAdjustParam)
		{
			// The ref parameter is updated field by field, and some fields can keep what the
			// caller put there: urShutterSpeed when both its parts are nonzero, eRotate when a
			// non-X3F orientation read fails, eSensorModel when an older file's sensor string
			// lacks a leading F, and eColorSpace when uiDevelopingDesignation is outside 0 to 3.
			float fwork = 0;
			float faperture = 0;
			ImageFileInfo targetInfo;

			if (_fileInfo.FileType == EmFileType.FOVi)
			{
				// A concatenated file is described by its first part, so every tag below but the
				// rotation (the file's own header, which the rotate writes) comes from
				// x3fDataList[0]. An empty list throws here.
				targetInfo = _fileInfo.x3fDataList[0];
			}
			else
			{
				targetInfo = _fileInfo;
			}
			// シャッタースピード
			if (clAdjustParam.urShutterSpeed.ulNum == 0 || clAdjustParam.urShutterSpeed.ulDen == 0)
			{
				// The file is consulted only when the caller's shutter speed has a zero numerator
				// or denominator, so a value already set, such as 1/125, is kept.
				clAdjustParam.urShutterSpeed = SetAdjustmentParametersFileIO.getShutterValueRational(targetInfo);
			}

			// 焦点距離
			uint[] aui = new uint[] { 0, 0 };
			// The array starts as {0,0}, so a tag that is not read leaves a zero denominator and
			// sends control to the string fallback.
			targetInfo.IfdInfo.getTagValue(EmTagID.TAG_FOCALLENGTH, ref aui);

			//　分母がなければ文字列タグの値から計算
			if (aui[1] != 0)
			{
				clAdjustParam.urFocalLength.ulNum = aui[0];
				clAdjustParam.urFocalLength.ulDen = aui[1];
			}
			else
			{
				string strtagfocallength = "0";
				// If the tag is not read the default "0" remains; it has neither a dot nor a
				// slash, so it yields 0/10.
				targetInfo.IfdInfo.getTagValue(EmTagID.TAG_PROP_FLENGTH, ref strtagfocallength);
				//0.52, 52/100, 52

				if (!string.IsNullOrEmpty(strtagfocallength))
				{
					// A decimal string keeps one fractional digit after rounding: "35.5" becomes
					// 355/10 and "35.56" becomes 356/10.
					if (strtagfocallength.IndexOf('.') >= 0)
					{
						// 数値文字列を実数に変換
						LanveNorUtility.floatParse(strtagfocallength, out fwork);
						clAdjustParam.urFocalLength.ulDen = 10;

						clAdjustParam.urFocalLength.ulNum = (uint)Math.Round(fwork * clAdjustParam.urFocalLength.ulDen);
					}
					else if (strtagfocallength.IndexOf('/') >= 0)
					{
						// "52/100" is split into 52 and 100, with any further parts ignored;
						// Convert.ToUInt32 throws on an empty or non-numeric part, as in "52/".
						string[] strwork = strtagfocallength.Split('/');

						clAdjustParam.urFocalLength.ulNum = Convert.ToUInt32(strwork[0]);
						clAdjustParam.urFocalLength.ulDen = Convert.ToUInt32(strwork[1]);
					}
					else
					{
						clAdjustParam.urFocalLength.ulDen = 10;
						// A whole number is scaled to tenths, so "52" becomes 520/10.
						clAdjustParam.urFocalLength.ulNum = Convert.ToUInt32(strtagfocallength) * 10;
					}

				}
				else
				{
					clAdjustParam.urFocalLength.ulNum = 0;
					clAdjustParam.urFocalLength.ulDen = 1;
				}
			}

			// 絞り値
			aui = new uint[] { 0, 0 };
			targetInfo.IfdInfo.getTagValue(EmTagID.TAG_FNUMBER, ref aui);

			//　分母がなければ文字列タグの値から計算
			if (aui[1] != 0)
			{
				clAdjustParam.urFNumber.ulNum = aui[0];
				clAdjustParam.urFNumber.ulDen = aui[1];
			}
			else
			{
				string strApertureValue = "0";
				// The aperture string follows the same three forms as the focal length but keeps
				// five decimal places: "2.5" becomes 250000/100000 and "4" becomes 400000/100000.
				targetInfo.IfdInfo.getTagValue(EmTagID.TAG_PROP_APERTURE, ref strApertureValue);

				//0.52, 52/100, 52
				if (!string.IsNullOrEmpty(strApertureValue))
				{
					if (strApertureValue.IndexOf('.') >= 0)
					{
						// 数値文字列を実数に変換
						LanveNorUtility.floatParse(strApertureValue, out faperture);
						clAdjustParam.urFNumber.ulDen = 100000;
						clAdjustParam.urFNumber.ulNum = (uint)Math.Round(faperture * clAdjustParam.urFNumber.ulDen);
					}
					else if (strApertureValue.IndexOf('/') >= 0)
					{
						string[] strwork = strApertureValue.Split('/');

						clAdjustParam.urFNumber.ulNum = Convert.ToUInt32(strwork[0]);
						clAdjustParam.urFNumber.ulDen = Convert.ToUInt32(strwork[1]);
					}
					else
					{
						clAdjustParam.urFNumber.ulDen = 100000;
						clAdjustParam.urFNumber.ulNum = Convert.ToUInt32(strApertureValue) * 100000;
					}

				}
				else
				{
					clAdjustParam.urFNumber.ulNum = 0;
					clAdjustParam.urFNumber.ulDen = 1;
				}
			}

			// 被写体からレンズまでの距離
			aui = new uint[] { 0, 0 };
			// Subject distance has no string fallback; a zero denominator is stored as 0/1.
			targetInfo.IfdInfo.getTagValue(EmTagID.TAG_SUBJECTDISTANCE, ref aui);
			if (aui[1] != 0)
			{
				clAdjustParam.urObjectDistance.ulNum = aui[0];
				clAdjustParam.urObjectDistance.ulDen = aui[1];
			}
			else
			{
				clAdjustParam.urObjectDistance.ulNum = 0;
				clAdjustParam.urObjectDistance.ulDen = 1;
			}

			// Exposure Comp
			int[] alexp = new int[] { 0, 0 };
			// A signed array is used because the bias can be negative; a zero denominator falls
			// back to the string tag.
			targetInfo.IfdInfo.getTagValue(EmTagID.TAG_EXPOSUREBIASVALUE, ref alexp);
			if (alexp[1] != 0)
			{
				clAdjustParam.srExposureCamera.slNum = alexp[0];
				clAdjustParam.srExposureCamera.slDen = alexp[1];
			}
			else
			{
				string strtagexpo = "";
				targetInfo.IfdInfo.getTagValue(EmTagID.TAG_PROP_EXPCOMP, ref strtagexpo);
				if (!string.IsNullOrEmpty(strtagexpo))
				{
					// 数値文字列を実数に変換
					float fexp = 0;
					// The string bias is stored in tenths and truncated toward zero by the int
					// cast: "-1.5" gives -15/10 and "0.25" gives 2/10. An empty string gives 0/10.
					LanveNorUtility.floatParse(strtagexpo, out fexp);
					clAdjustParam.srExposureCamera.slDen = 10;
					clAdjustParam.srExposureCamera.slNum = (int)(fexp * 10);
				}
				else
				{
					clAdjustParam.srExposureCamera.slNum = 0;
					clAdjustParam.srExposureCamera.slDen = 10;
				}
			}

			// ISO感度
			string isospeed = "";
			targetInfo.IfdInfo.getTagValue(EmTagID.TAG_PHOTOGRAPICSENSITIVITY, ref isospeed);
			// 00000032のように8ケタでアドレスされているので、uint変換
			if (isospeed != "")
			{
				UInt32 u32iso = 0;
				// An eight-digit string such as "00000100" parses to 100; a failed parse leaves 0
				// because TryParse resets its out value.
				UInt32.TryParse(isospeed, out u32iso);
				clAdjustParam.ulIsoSpeed = u32iso;

			}
			else
			{
				clAdjustParam.ulIsoSpeed = 0;
			}

			// 回転
			if (EmFileType.FOVb == targetInfo.FileType ||
				EmFileType.FOVi == targetInfo.FileType)
			{
				//0で0度回転、90で左90度回転、180で180度回転、270で右90度回転
				uint rotateFilp = 0;
				_fileInfo.IfdInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref rotateFilp);
				// Only the four exact degree values are mapped; any other number, such as 45,
				// gives E_ROTATE_UNKNOWN.
				switch (rotateFilp)
				{
					case 0:
						clAdjustParam.eRotate = ERotate.E_ROTATE_0;
						break;
					case 90:
						clAdjustParam.eRotate = ERotate.E_ROTATE_90CW;
						break;
					case 180:
						clAdjustParam.eRotate = ERotate.E_ROTATE_180;
						break;
					case 270:
						clAdjustParam.eRotate = ERotate.E_ROTATE_90CCW;
						break;
					default:
						clAdjustParam.eRotate = ERotate.E_ROTATE_UNKNOWN;
						break;
				}
			}
			else
			{
				UInt16 usRotFlip = 0;
				// For other file types the orientation tag's number becomes the ERotate value
				// unchanged, and if the read fails eRotate keeps its earlier value.
				if (EmReturn.OK == targetInfo.getTagValue(EmTagID.TAG_ORIENTATION, ref usRotFlip))
				{
					clAdjustParam.eRotate = (ERotate)usRotFlip;
				}
			}


			// プロセスバージョン
			string cameraModel = "";
			UInt64 processVersion = 0;
			UInt32 x3fVersion = 0;
			if (targetInfo.FileType == EmFileType.FOVi)
			{
				// targetInfo is already the first part of a FOVi file, so this branch runs only
				// when that part is itself FOVi, and then it uses that part's own first entry.
				checkX3FFileVersion(targetInfo.x3fDataList[0], ref cameraModel, ref processVersion, ref x3fVersion);
			}
			else
			{
				checkX3FFileVersion(targetInfo, ref cameraModel, ref processVersion, ref x3fVersion);
			}

			// The raw 64-bit value is cast straight to the enum. The sensor model checks below
			// read both processVersion and this field.
			clAdjustParam.eProcessVersion = (EProcessVersion)processVersion;

			//プロセスモード
			uint uiFileMark = 0;
			// The default is COLOR. For FOVb or FOVi files with a readable file mark, the bit of
			// value 2 switches to NONE: a mark of 3 gives NONE and a mark of 5 keeps COLOR.
			clAdjustParam.eProcessMode = EProcessMode.E_PROCESS_MODE_COLOR;
			if (targetInfo.FileType == EmFileType.FOVb || targetInfo.FileType == EmFileType.FOVi)
			{
				if (FileIOUtility.getFileTagMarkValue(targetInfo, ref uiFileMark))
				{
					if (0 != (uiFileMark & 2u))
					{
						if (targetInfo.FileType == EmFileType.FOVb || targetInfo.FileType == EmFileType.FOVi)
						{
							clAdjustParam.eProcessMode = EProcessMode.E_PROCESS_MODE_NONE;
						}
						else
						{
							clAdjustParam.eProcessMode = EProcessMode.E_PROCESS_MODE_COLOR;
						}
					}
					else
					{
						clAdjustParam.eProcessMode = EProcessMode.E_PROCESS_MODE_COLOR;
					}
				}
			}

			// センサーモデル
			string strSensorModel = string.Empty;

			if (targetInfo.version < 0x40000u && targetInfo.FileType != EmFileType.FOVi)
			{
				// Older files that are not FOVi take the sensor model from a string tag.
				targetInfo.IfdInfo.getTagValue(EmTagID.TAG_PROP_SENSORID, ref strSensorModel);
				if (strSensorModel != "")
				{
					if (strSensorModel.StartsWith("F"))
					{
						int sensorModelNum = 0;
						// The text after the leading F is parsed and cast to the enum, so "F20"
						// gives the enum value 20; a failed parse gives 0.
						Int32.TryParse(strSensorModel.Remove(0, 1), out sensorModelNum);
						clAdjustParam.eSensorModel = (ESensorModel)(UInt16)sensorModelNum;
					}
				}
				else
				{
					//プロセスバージョンからモデルチェック
					if (ClassImageProcessingConst.ulMajorVersionF13 == (processVersion & ClassImageProcessingConst.ulMajorVersionMask))
					{
						// With no sensor string, only the major version bits of processVersion,
						// masked with ulMajorVersionMask, choose F13 or F7; anything else gives
						// UNKNOWN.
						clAdjustParam.eSensorModel = ESensorModel.E_SENSOR_F13;

					}
					else if (ClassImageProcessingConst.ulMajorVersionF7 == (processVersion & ClassImageProcessingConst.ulMajorVersionMask))
					{
						clAdjustParam.eSensorModel = ESensorModel.E_SENSOR_F7;

					}
					else
					{
						clAdjustParam.eSensorModel = ESensorModel.E_SENSOR_UNKNOWN;
					}

				}
			}
			else
			{
				//プロセスバージョンがQuattroならセンサーモデルを固定する
				if (0x3000000000000L == (long)clAdjustParam.eProcessVersion)
				{
					// Newer files and FOVi compare the whole eProcessVersion, not just its major
					// bits, against 0x3000000000000; any other value gives UNKNOWN.
					clAdjustParam.eSensorModel = ESensorModel.E_SENSOR_F23;
				}
				else
				{
					clAdjustParam.eSensorModel = ESensorModel.E_SENSOR_UNKNOWN;
				}
			}


			Int16 usFlash = 0;
			// フラッシュ
			if (EmReturn.OK == targetInfo.IfdInfo.getTagValue(EmTagID.TAG_FLASH, ref usFlash))
			{
				// Any nonzero numeric flash tag counts as fired. In the string fallback only the
				// exact text "OFF" means off, so "Off" gives true and an empty string gives false.
				clAdjustParam.bFlash = (0 != usFlash);
			}
			else
			{
				string strFlash = "";
				targetInfo.IfdInfo.getTagValue(EmTagID.TAG_PROP_FLASH, ref strFlash);
				if (!string.IsNullOrEmpty(strFlash))
				{
					if (strFlash.Equals("OFF"))
					{
						clAdjustParam.bFlash = false;
					}
					else
					{
						clAdjustParam.bFlash = true;
					}
				}
				else
				{
					clAdjustParam.bFlash = false;
				}
			}

			// 画素数
			string strImageWidth = "";
			if (targetInfo.IfdInfo.getTagValue(EmTagID.TAG_PROP_RESOLUTION, ref strImageWidth) != EmReturn.OK)
			{
				targetInfo.IfdInfo.getTagValue(EmTagID.TAG_IMAGEWIDTH, ref strImageWidth);
			}
			if (strImageWidth != "")
			{
				// Only "HI", "MED" and "LOW" are recognized. A numeric width read from
				// TAG_IMAGEWIDTH as a string falls to UNKNOWN, as does a missing value.
				switch (strImageWidth)
				{
					case "HI":
						clAdjustParam.eImageSize = E_IMAGE_SIZE.E_IMAGE_SIZE_HI;
						break;
					case "MED":
						clAdjustParam.eImageSize = E_IMAGE_SIZE.E_IMAGE_SIZE_MED;
						break;
					case "LOW":
						clAdjustParam.eImageSize = E_IMAGE_SIZE.E_IMAGE_SIZE_LOW;
						break;
					default:
						clAdjustParam.eImageSize = E_IMAGE_SIZE.E_IMAGE_SIZE_UNKNOWN;
						break;
				}
			}
			else
			{
				clAdjustParam.eImageSize = E_IMAGE_SIZE.E_IMAGE_SIZE_UNKNOWN;
			}

			if (clAdjustParam.uiDevelopingDesignation == 0 ||
				clAdjustParam.uiDevelopingDesignation == 1 ||
				clAdjustParam.uiDevelopingDesignation == 2 ||
				clAdjustParam.uiDevelopingDesignation == 3)
			{
				// X3Fカラースペース
				string ColorSpaceChange = PreferenceManager.getSPhotoproXMLFileStringValue("Preference/" + "X3FColorSpace");
				int iCheck = 0;
				try
				{
					int iChange = 0;
					// The X3FColorSpace preference picks the color space. 0 reads the camera's
					// tag, and a missing or non-numeric value also becomes 0 because TryParse
					// yields 0. 1 and 4 give sRGB, 2 and 3 give ProPhoto, and any other number
					// gives sRGB.
					int.TryParse(ColorSpaceChange, out iChange);
					iCheck = iChange;
				}
				catch (Exception)
				{
					iCheck = 0;
				}

				if (EmFileType.FOVb == targetInfo.FileType ||
					EmFileType.FOVi == targetInfo.FileType)
				{
					//X3Fのカラースペースを見る
					switch (iCheck)
					{
						case 0 :
							clAdjustParam.eColorSpace = getMakerColorSpaceFromTag(targetInfo);
							break;
						case 1 :
							clAdjustParam.eColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_SRGB;
							break;
						case 2 :
							clAdjustParam.eColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_PROPHOTO;
							break;
						case 3 :
							clAdjustParam.eColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_PROPHOTO;
							break;
						case 4 :
							clAdjustParam.eColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_SRGB;
							break;
						default :
							clAdjustParam.eColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_SRGB;
							break;
					}
					// getColorSpacePhoto receives the parameters with eColorSpace already set by
					// the switch, and its result replaces that value.
					clAdjustParam.eColorSpace = getColorSpacePhoto(targetInfo, clAdjustParam);

				}
				else
				{
					// X3Fでなければ不明とします
					clAdjustParam.eColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_UNKNOWN;

				}

			}

			// フラッシュ
			int[] aiFlash = new int[] { 0, 0 };
			// Flash compensation follows the exposure compensation pattern. The rational tag is
			// tried first, then the string is stored in tenths and truncated ("-1.5" gives
			// -15/10), and a missing value gives 0/10.
			targetInfo.IfdInfo.getTagValue(EmTagID.TAG_FLASHEXPCOMP, ref aiFlash);
			if (aiFlash[1] != 0)
			{
				clAdjustParam.srFlashExposure.slNum = aiFlash[0];
				clAdjustParam.srFlashExposure.slDen = aiFlash[1];
			}
			else
			{
				string strFlash = "";
				targetInfo.IfdInfo.getTagValue(EmTagID.TAG_PROP_FLASHEXPCOMP, ref strFlash);
				if (!string.IsNullOrEmpty(strFlash))
				{
					float fFlash = 0;
					LanveNorUtility.floatParse(strFlash, out fFlash);
					clAdjustParam.srFlashExposure.slDen = 10;
					clAdjustParam.srFlashExposure.slNum = (int)(fFlash * 10);
				}
				else
				{
					clAdjustParam.srFlashExposure.slNum = 0;
					clAdjustParam.srFlashExposure.slDen = 10;
				}
			}
			// 画像固有ID
			string strBuff = "";
			// If the string ID is not read, header bytes become uppercase hex pairs: {0x0A, 0xFF}
			// gives "0AFF". A null result or one of another type leaves the empty string.
			if (targetInfo.IfdInfo.getTagValue(EmTagID.TAG_IMAGEUNIQUEID, ref strBuff) != EmReturn.OK)
			{
				// みつからなかったらTIFFタグから。
				object data = SetAdjustmentParametersFileIO.getTagValueCustom(targetInfo, EmTagID.TAG_HEAD_UNIQUE_ID);
				if (null != data && typeof(byte[]) == data.GetType())
				{
					for (int i = 0; i < ((byte[])data).Length; i++)
					{
						strBuff += ((byte[])data)[i].ToString("X2");
					}
				}
			}

			// StringToHGlobalAnsi allocates unmanaged memory even for an empty string. The pointer
			// in pImageUniqueID owns that memory, which must be released with Marshal.FreeHGlobal.
			clAdjustParam.pImageUniqueID = Marshal.StringToHGlobalAnsi(strBuff);

			//現像指定（Image Data Type)
			clAdjustParam.eImageData = (E_IMAGE_DATA)uiImageDataType;

			// バースト/ブラケットスレショルド値
			strBuff = "";
			targetInfo.IfdInfo.getTagValue(EmTagID.TAG_PROP_BRACKET, ref strBuff);
			if (strBuff == "")
			{
				// みつからなかったらEXIFタグから。
				targetInfo.IfdInfo.getTagValue(EmTagID.TAG_AUTOBRACKETINGMODE, ref strBuff);
			}
			if (strBuff != "")
			{
				// Exactly three space-separated tokens are expected, with numbers in the first and
				// third. "3 - 5" packs to (3 << 8) | 5 = 773, and any other token count gives
				// 65535 with the presence flag cleared.
				string[] strnum = strBuff.Split(' ');
				if (strnum.Length != 3)
				{
					clAdjustParam.usBracket = 65535;
					SetAdjustmentParameters.ReSetFieldPresents(clAdjustParam, EAdjustmentParameters.E_FID_usBracket);
				}
				else
				{
					ushort low = 65535;
					ushort high = 65535;
					bool bResult = ushort.TryParse(strnum[0], out low);

					bool bResult2 = ushort.TryParse(strnum[2], out high);
					if (!bResult || !bResult2)
					{
						// If either number fails to parse, the bracket is 65535; in this case the
						// presence flag is left as it is.
						clAdjustParam.usBracket = 65535;
					}
					else
					{
						clAdjustParam.usBracket = (ushort)((UInt32)low << 8 | high);
					}
				}
			}
			else
			{
				clAdjustParam.usBracket = 65535;
				SetAdjustmentParameters.ReSetFieldPresents(clAdjustParam, EAdjustmentParameters.E_FID_usBracket);
			}

			// バースト
			strBuff = "";
			targetInfo.IfdInfo.getTagValue(EmTagID.TAG_PROP_BURST, ref strBuff);
			if (strBuff == "")
			{
				// みつからなかったらEXIFタグから。
				targetInfo.IfdInfo.getTagValue(EmTagID.TAG_NUMOFBURST, ref strBuff);
			}
			if (strBuff != "")
			{
				ushort value = 65535;
				// A failed parse leaves 0, since TryParse resets its out value, so only a literal
				// "65535" clears the presence flag.
				UInt16.TryParse(strBuff, out value);
				clAdjustParam.usBurst = value;
				if (clAdjustParam.usBurst == 65535)
				{
					SetAdjustmentParameters.ReSetFieldPresents(clAdjustParam, EAdjustmentParameters.E_FID_usBurst);
				}
			}
			else
			{
				clAdjustParam.usBurst = 65535;
				SetAdjustmentParameters.ReSetFieldPresents(clAdjustParam, EAdjustmentParameters.E_FID_usBurst);
			}
			string strWB = "";
			if (targetInfo.version < 0x40000u && targetInfo.FileType != EmFileType.FOVi)
			{
				targetInfo.IfdInfo.getTagValue(EmTagID.TAG_PROP_WB_DESC, ref strWB);
				if (strWB != "")
				{
					// Older files map white balance strings case-sensitively, and pairs of
					// synonyms share a preset: Sunlight and Daylight, Overcast and Cloudy,
					// Incandescent and Tungsten. Unmatched or empty strings give UNKNOWN and clear
					// the presence flag.
					switch (strWB)
					{
						case "Auto":
							clAdjustParam.eWB_Desc = EWhiteBalancePreset.E_WB_AUTO;
							break;
						case "Sunlight":
							clAdjustParam.eWB_Desc = EWhiteBalancePreset.E_WB_DAYLIGHT;
							break;
						case "Daylight":
							clAdjustParam.eWB_Desc = EWhiteBalancePreset.E_WB_DAYLIGHT;
							break;
						case "Shade":
							clAdjustParam.eWB_Desc = EWhiteBalancePreset.E_WB_SHADE;
							break;
						case "Overcast":
							clAdjustParam.eWB_Desc = EWhiteBalancePreset.E_WB_OVERCAST;
							break;
						case "Cloudy":
							clAdjustParam.eWB_Desc = EWhiteBalancePreset.E_WB_OVERCAST;
							break;
						case "Incandescent":
							clAdjustParam.eWB_Desc = EWhiteBalancePreset.E_WB_INCANDESCENT;
							break;
						case "Tungsten":
							clAdjustParam.eWB_Desc = EWhiteBalancePreset.E_WB_INCANDESCENT;
							break;
						case "Fluorescent":
							clAdjustParam.eWB_Desc = EWhiteBalancePreset.E_WB_FLUORESCENT;
							break;
						case "Flash":
							clAdjustParam.eWB_Desc = EWhiteBalancePreset.E_WB_FLASH;
							break;
						case "Custom":
							clAdjustParam.eWB_Desc = EWhiteBalancePreset.E_WB_CUSTOM;
							break;
						case "Monochrome":
							clAdjustParam.eWB_Desc = EWhiteBalancePreset.E_WB_MONOCHROME;
							break;
						default:
							clAdjustParam.eWB_Desc = EWhiteBalancePreset.E_WB_UNKNOWN;
							SetAdjustmentParameters.ReSetFieldPresents(clAdjustParam, EAdjustmentParameters.E_FID_eWB_Desc);
							break;
					}
				}
				else
				{
					clAdjustParam.eWB_Desc = EWhiteBalancePreset.E_WB_UNKNOWN;
					SetAdjustmentParameters.ReSetFieldPresents(clAdjustParam, EAdjustmentParameters.E_FID_eWB_Desc);
				}
			}
			else
			{
				Byte data = 0;
				targetInfo.IfdInfo.getTagValue(EmTagID.TAG_WHITEBALANCEDESC, ref data);
				// Newer files and FOVi cast the byte tag straight to EWhiteBalancePreset, so the
				// tag's numbering is the enum's.
				clAdjustParam.eWB_Desc = (EWhiteBalancePreset)data;
			}

			string strColorMode = "";
			if (targetInfo.version < 0x40000u && targetInfo.FileType != EmFileType.FOVi)
			{
				targetInfo.IfdInfo.getTagValue(EmTagID.TAG_PROP_CM_DESC, ref strColorMode);
				if (strColorMode != "")
				{
					// Color mode strings are matched exactly, and unmatched or empty ones give
					// UNKNOWN with the presence flag cleared. Newer files cast the byte tag
					// directly, as for white balance.
					switch (strColorMode)
					{
						case "Standard":
							clAdjustParam.eCM_Desc = EColorMode.E_COLOR_MODE_STANDARD;
							break;
						case "Vivid":
							clAdjustParam.eCM_Desc = EColorMode.E_COLOR_MODE_VIVID;
							break;
						case "Neutral":
							clAdjustParam.eCM_Desc = EColorMode.E_COLOR_MODE_NEUTRAL;
							break;
						case "Portrait":
							clAdjustParam.eCM_Desc = EColorMode.E_COLOR_MODE_PORTRAIT;
							break;
						case "Landscape":
							clAdjustParam.eCM_Desc = EColorMode.E_COLOR_MODE_LANDSCAPE;
							break;
						case "FCBlue":
							clAdjustParam.eCM_Desc = EColorMode.E_COLOR_MODE_FCBLUE;
							break;
						case "Sepia":
							clAdjustParam.eCM_Desc = EColorMode.E_COLOR_MODE_SEPIA;
							break;
						case "Monochrome":
							clAdjustParam.eCM_Desc = EColorMode.E_COLOR_MODE_MONOCHROME;
							break;
						default:
							clAdjustParam.eCM_Desc = EColorMode.E_COLOR_MODE_UNKNOWN;
							SetAdjustmentParameters.ReSetFieldPresents(clAdjustParam, EAdjustmentParameters.E_FID_eCM_Desc);
							break;
					}
				}
				else
				{
					clAdjustParam.eCM_Desc = EColorMode.E_COLOR_MODE_UNKNOWN;
					SetAdjustmentParameters.ReSetFieldPresents(clAdjustParam, EAdjustmentParameters.E_FID_eCM_Desc);
				}
			}
			else
			{
				Byte data = 0;
				targetInfo.IfdInfo.getTagValue(EmTagID.TAG_COLORMODEDESC, ref data);
				clAdjustParam.eCM_Desc = (EColorMode)data;
			}

			// Exp&Now
			string strExpnow = "";
			int[] expnow = new int[] { 0, 0 };
			if (targetInfo.version < 0x40000u && targetInfo.FileType != EmFileType.FOVi)
			{
				targetInfo.IfdInfo.getTagValue(EmTagID.TAG_PROP_EXPNET, ref strExpnow);

				if (strExpnow != "")
				{
					float fExpnow = 0;
					// The older string is stored in hundredths and truncated: "1.5" gives 150/100.
					// An unparsable or empty string leaves {0,0}, which falls to -1/-1 below.
					if (LanveNorUtility.floatParse(strExpnow, out fExpnow))
					{
						expnow[0] = (int)(fExpnow * 100);
						expnow[1] = 100;
					}
				}
			}
			else
			{
				// Newer files read the signed rational tag directly into the same array.
				targetInfo.IfdInfo.getTagValue(EmTagID.TAG_EXPNET, ref expnow);
			}
			if (expnow[1] != 0)
			{
				clAdjustParam.srExpnet.slNum = expnow[0];
				clAdjustParam.srExpnet.slDen = expnow[1];
			}
			else
			{
				// -1/-1 marks a missing value, and the presence flag for srExpnet is cleared.
				clAdjustParam.srExpnet.slNum = -1;
				clAdjustParam.srExpnet.slDen = -1;
				SetAdjustmentParameters.ReSetFieldPresents(clAdjustParam, EAdjustmentParameters.E_FID_srExpnet);
			}

			// 露出時間
			string strExptime = "";
			UInt32[] exposuretime = new UInt32[2];
			if (targetInfo.version < 0x40000u && targetInfo.FileType != EmFileType.FOVi)
			{
				targetInfo.IfdInfo.getTagValue(EmTagID.TAG_PROP_EXPTIME, ref strExptime);
				if (strExptime != "")
				{
					Int32 value = 0;
					if (Int32.TryParse(strExptime, out value))
					{
						// Older files take an integer string as is, with a denominator of 1.
						exposuretime[0] = (uint)value;
						exposuretime[1] = 1;
					}
				}
			}
			else
			{
				targetInfo.IfdInfo.getTagValue(EmTagID.TAG_EXPOSURETIME, ref exposuretime);
				if (exposuretime[1] != 0)
				{
					// Newer files divide the rational, scale it by 1000 and truncate: 1/250 gives
					// 4/1 and 30/1 gives 30000/1. A zero denominator skips the conversion.
					exposuretime[0] = (UInt32)(((float)exposuretime[0] / (float)exposuretime[1]) * 1000);
					exposuretime[1] = 1;
				}
			}
			// A zero denominator after either path gives -1/-1 and clears the presence flag.
			if (exposuretime[1] != 0)
			{
				clAdjustParam.srExptime.slNum = (int)exposuretime[0];
				clAdjustParam.srExptime.slDen = (int)exposuretime[1];
			}
			else
			{
				clAdjustParam.srExptime.slNum = -1;
				clAdjustParam.srExptime.slDen = -1;
				SetAdjustmentParameters.ReSetFieldPresents(clAdjustParam, EAdjustmentParameters.E_FID_srExptime);
			}

			// Focus
			string strFocus = "";
			// Focus tries the property string first and then TAG_FOCUSMODE. Only the four exact
			// strings are recognized; anything else gives UNKOWN and clears the presence flag.
			targetInfo.IfdInfo.getTagValue(EmTagID.TAG_PROP_FOCUS, ref strFocus);
			if (strFocus == "")
			{
				targetInfo.IfdInfo.getTagValue(EmTagID.TAG_FOCUSMODE, ref strFocus);
			}
			if (strFocus != "")
			{
				switch (strFocus)
				{
					case "AF":
						clAdjustParam.eFocus = E_FOCUS_MODE.E_FOCUS_AF;
						break;
					case "NO LOCK":
						clAdjustParam.eFocus = E_FOCUS_MODE.E_FOCUS_NO_LOCK;
						break;
					case "M":
						clAdjustParam.eFocus = E_FOCUS_MODE.E_FOCUS_M;
						break;
					case "AUTOSELECT":
						clAdjustParam.eFocus = E_FOCUS_MODE.E_FOCUS_AUTOSELECT;
						break;
					default:
						clAdjustParam.eFocus = E_FOCUS_MODE.E_FOCUS_UNKOWN;
						SetAdjustmentParameters.ReSetFieldPresents(clAdjustParam, EAdjustmentParameters.E_FID_eFocus);
						break;
				}
			}
			else
			{
				clAdjustParam.eFocus = E_FOCUS_MODE.E_FOCUS_UNKOWN;
				SetAdjustmentParameters.ReSetFieldPresents(clAdjustParam, EAdjustmentParameters.E_FID_eFocus);
			}

			// 将来拡張デバッグ用フィールドのセット(サマリ情報だけ)
			clAdjustParam.srDebug3.slNum = 0;
			// The debug fields are reset to fixed values on every call, with zero rationals given
			// a denominator of 10, like the other signed rationals here.
			clAdjustParam.srDebug3.slDen = 10;
			clAdjustParam.srDebug4.slNum = 0;
			clAdjustParam.srDebug4.slDen = 10;
			clAdjustParam.usDebug7 = 0;
			clAdjustParam.usDebug8 = 0;
			clAdjustParam.eDebug9 = EWhiteBalancePreset.E_WB_AUTO;
			clAdjustParam.eDebug10 = EColorMode.E_COLOR_MODE_STANDARD;
			clAdjustParam.pDebug13 = System.IntPtr.Zero;
			clAdjustParam.pDebug14 = System.IntPtr.Zero;
			clAdjustParam.srDebug15.slNum = 0;
			clAdjustParam.srDebug15.slDen = 10;
			clAdjustParam.srDebug16.slNum = 0;
			clAdjustParam.srDebug16.slDen = 10;
			clAdjustParam.srDebug17.slNum = 0;
			clAdjustParam.srDebug17.slDen = 10;
			clAdjustParam.srDebug18.slNum = 0;
			clAdjustParam.srDebug18.slDen = 10;
			clAdjustParam.srDebug19.slNum = 0;
			clAdjustParam.srDebug19.slDen = 10;
			clAdjustParam.srDebug20.slNum = 0;
			clAdjustParam.srDebug20.slDen = 10;
			clAdjustParam.usDebug21 = 0;
			clAdjustParam.usDebug22 = 0;
			clAdjustParam.usDebug23 = 0;
			clAdjustParam.usDebug24 = 0;
			clAdjustParam.usDebug25 = 0;
			clAdjustParam.bDebug26 = true;
			clAdjustParam.bDebug27 = true;
			clAdjustParam.bDebug28 = true;
		}

		public string getCamFWVersion(ImageFileInfo fileInfo)
		{
			// Keeps the first two dot-separated parts: "1.02.3" gives "1.02" and "2.10" stays as
			// it is. "105", which has no dot, gives null, and a missing or empty tag gives "1.00".
			string strVersion = "";

			// カメラバージョンの取得
			fileInfo.getTagValue(EmTagID.TAG_CAMERAFIRMWAREVERSION, ref strVersion);
			if (strVersion != "")
			{
				// 1番目のドットを検索
				int startindex = strVersion.IndexOf(".");

				// 1番目のドットがなければnullを返す。
				if (startindex < 0)
				{
					return null;
				}

				// ドットまえの情報うけとり
				string strBefore = strVersion.Substring(0, startindex);

				// ドット以降のうけとり
				string strAfter = strVersion.Substring(startindex + 1);

				int endindex = strAfter.IndexOf(".");

				string strAfter1 = "";
				if (endindex == -1)
				{
					strAfter1 = strAfter;
				}
				else
				{
					strAfter1 = strAfter.Substring(0, endindex);
				}

				strVersion = strBefore + "." + strAfter1;
			}
			else
			{
				// カメラバージョンがない場合は'1.00'を返す。
				strVersion = "1.00";
			}
			return strVersion;
		}

		public int extractMainImage(ImageFileInfo fileInfo, string outFileName)
		{
			// Returns 0 on success and -1 on failure. A null fileInfo or a non-OK result from
			// m_fileIoManager returns -1 without throwing.
			int iResult = 0;
			string errid = ERROR_CODE_C_14;
			try
			{
				if (null != fileInfo)
				{
					if (m_fileIoManager.extractMainImage(fileInfo, outFileName) != EmReturn.OK)
					{
						iResult = -1;
					}
				}
				else
				{
					iResult = -1;
				}
			}
			catch (LanveNorException e)
			{
				// A LanveNorException passes through with iResult still 0, so the finally
				// block does not log it.
				throw e;
			}
			catch (Exception e)
			{
				// iResult is set before throwDortanexException, so the finally block logs errid
				// even if that call throws. errid is passed by ref and may change before it is
				// logged.
				iResult = -1;
				LanveNorException.throwDortanexException(e, ref errid);
			}
			finally
			{
				// Only a nonzero iResult is logged here, which covers the null input, a non-OK
				// result and the general exception path.
				if (0 != iResult)
				{
					logOut(errid);
				}
			}
			return iResult;
		}
	}
}
