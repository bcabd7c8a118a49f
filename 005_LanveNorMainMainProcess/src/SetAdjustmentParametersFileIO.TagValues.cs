/*
 * Writes a monochrome set of image adjustment parameters into tags of an image file's BRIREREL
 * region, and reads back boxed tag values, the shutter speed as a rational, and whether a lens
 * profile file exists. Each write helper looks up the tag's field type, sets the value on the
 * ImageFileInfo and adds the tag's IFD entry to the caller's Ifd. When a set fails, the integer
 * and SRATIONAL writers write the BRIREREL section to the file, reload it and retry, replacing the
 * caller's ImageFileInfo through ref. Callers chaining writes must therefore keep passing the same
 * ref variable. Shutter reading runs from getShutterValueRational through getShutterValueSub and
 * getTagValueCustom, reducing parsed decimals with gcd.
 */
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LanveNor.Main.MainProcess
{
	/// <summary>
	/// @~english
	/// @brief	Function category for setting image adjustment parameters <br>
	/// The image adjustment parameters are acquired or changed by this function category <br>
	/// 
	/// @~japanese
	/// @brief	画像調整パラメータの設定機能 <br>
	/// 本機能分類は画像調整パラメータを取得し、画像調整パラメータを変更する。
	/// </summary>
	public partial class SetAdjustmentParametersFileIO
	{
		/// <summary>
		/// Picks the BRIREREL region from the last SPPA section for this process mode, then writes
		/// each monochrome adjustment into that region in a fixed order. Each tag ID is the region
		/// kind OR'd with the tag ID. Any write can swap imageFileInfo for a reloaded copy, which
		/// is why both imageFileInfo and ifd are passed by ref to every call.
		/// </summary>
		private static EmReturn AdjustmentParametersStructDataToClassDataSpecificV4Mono(ref ImageFileInfo imageFileInfo, ClassAdjustmentParameters clsAdjustment, ref Ifd ifd, EProcessMode mode)
		{

			// The section is chosen from clsAdjustment.eProcessMode, while the crop decision
			// further down uses the mode parameter.
			E_SPPA_SELECT_GROUP lastSection = MainProcess.getInstance().getSppaLastSection(imageFileInfo, clsAdjustment.eProcessMode);
			EmTagKind region = EmTagKind.TAG_KIND_BRIREREL1;

			// Group 1 and any group not listed keep region 1.
			switch (lastSection)
			{
				case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1:
					break;
				case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2:
					region = EmTagKind.TAG_KIND_BRIREREL2;
					break;
				case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3:
					region =EmTagKind.TAG_KIND_BRIREREL3;
					break;
				default:
					break;
			}

			// The SRATIONAL helper writes a numerator/denominator pair; the plain helper converts
			// its value to the tag's BYTE, SHORT or SSHORT type.
			setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_EXPOSURE_ADJUST, clsAdjustment.srExposureMonochrome, ref ifd);
			setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_CONTRAST_ADJUST, clsAdjustment.srContrastMonochrome, ref ifd);
			setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_SHADOW_ADJUST, clsAdjustment.srShadowMonochrome, ref ifd);
			setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_HIGHLIGHT_ADJUST, clsAdjustment.srHighlightMonochrome, ref ifd);
			setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_SHARPNESS_ADJUST, clsAdjustment.srSharpnessMonochrome, ref ifd);
			setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_X3_FILL_LIGHT_ADJUST, clsAdjustment.srX3FillLightMonochrome, ref ifd);
			setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_COLOR_MIXING_RED, clsAdjustment.usColorMixingRed, ref ifd);
			setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_COLOR_MIXING_GREEN, clsAdjustment.usColorMixingGreen, ref ifd);
			setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_COLOR_MIXING_BLUE, clsAdjustment.usColorMixingBlue, ref ifd);
			// Booleans go through Convert, so true is stored as 1 and false as 0 in the tag's
			// integer type.
			setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_FILM_GRAIN_ONOFF_SW, clsAdjustment.bFilmGrainSwitch, ref ifd);
			setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_FILM_GRAIN_SIZE, clsAdjustment.srFilmGrainSize, ref ifd);
			setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_FILM_GRAIN_ROUGHNESS, clsAdjustment.srFilmGrainRoughness, ref ifd);
			setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_LUMA_NOISE_REDUC_LVL, clsAdjustment.srLumaNoiseMonochrome, ref ifd);
			setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_BANDING_NOISE_REDUC_LVL, clsAdjustment.srBandingNoiseMonochrome, ref ifd);
			setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_VIGNETTING_SW, clsAdjustment.bVignettingEffectSwitch, ref ifd);
			setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_VIGNETTING_POSITION, clsAdjustment.srVignettingEffectMidpoint, ref ifd);
			setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_VIGNETTING_ADJUST, clsAdjustment.srVignettingEffectAmount, ref ifd);
			setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_TONING_COLORS_RED, clsAdjustment.usMonochromeToneRed, ref ifd);
			setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_TONING_COLORS_GREEN, clsAdjustment.usMonochromeToneGreen, ref ifd);
			setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_TONING_COLORS_BLUE, clsAdjustment.usMonochromeToneBlue, ref ifd);

			stRECT stTrimmingInfo;
			// The crop rectangle is written only when the mode argument is mono; the trimming
			// values are widened to int for stRECT and narrowed back to ushort by the RECT writer.
			if (mode == EProcessMode.E_PROCESS_MODE_MONO)
			{
				stTrimmingInfo = new stRECT((int)clsAdjustment.usTrimmingLeft, (int)clsAdjustment.usTrimmingTop, (int)clsAdjustment.usTrimmingRight, (int)clsAdjustment.usTrimmingBottom);
				setAdjustmentParameterToImageFileInfoV4_RECT(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_CROP_AREA, stTrimmingInfo, ref ifd);
			}

			// When DataFormat is 0, MainProcess.getInputImageDataformat is called with this file
			// info before the switch below reads DataFormat.
			if (imageFileInfo.DataFormat == 0)
			{
				MainProcess.getInstance().getInputImageDataformat(imageFileInfo);
			}

			// For the listed FW version 2 and version 3 formats the HP correction switch is
			// cleared on clsAdjustment, so the tag is written as 0 whatever the caller set; any
			// other format keeps the caller's value.
			switch (imageFileInfo.DataFormat)
			{
				case (uint)EFileBytes.FW_VER2_BIT8_COMPRESS:
				case (uint)EFileBytes.FW_VER2_BIT12_COMPRESS:
				case (uint)EFileBytes.FW_VER2_BIT8_NONCOMPRESS:
				case (uint)EFileBytes.FW_VER2_BIT12_NONCOMPRESS:
				case (uint)EFileBytes.FW_VER3_BIT8_COMPRESS:
				case (uint)EFileBytes.FW_VER3_BIT12_COMPRESS:
					clsAdjustment.bMonochromeHPCorrectionSwitch = false;
					break;
			}

			if (clsAdjustment.bMonochromeHPCorrectionSwitch)
			{
				setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_HPC_SW, 1, ref ifd);
			}
			else
			{
				setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_BW_HPC_SW, 0, ref ifd);
			}

			// Only the result of this last write becomes the method's return value; the return
			// codes of the earlier writes are not kept.
			return setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)region | (uint)EmTagID.TAG_BRIREREL_RESIDUAL_NOISE_REDUC_LVL_MONO, clsAdjustment.srResidualMonochrome, ref ifd);

		}

		/// <summary>
		/// Enum values 32 and up are tested at bit value − 32 of the same 32-bit field. C# masks an
		/// int shift count to its low five bits, so 1 &lt;&lt; (value − 32) equals 1 &lt;&lt;
		/// bitPos for values below 32 as well. Example: value 5 gives bitPos 5, and 1 &lt;&lt; −27
		/// is 1 &lt;&lt; 5, which is 32. The result is true exactly when that bit is set.
		/// </summary>
		private static bool checkFieldPresentsBit(UInt32 field, EAdjustmentParameters eAjdustParam)
		{
			int bitPos = (int)eAjdustParam;
			if (32 <= bitPos)
			{
				bitPos -= 32;
			}
			if (((int)field & (1 << bitPos)) == (1 << ((int)eAjdustParam - 32)))
			{
				return true;
			}
			else
			{
				return false;
			}
		}


		/// <summary>
		/// Writes one integer-typed tag and adds its IFD entry to ifd. If the set fails, or the
		/// field type is not BYTE, SHORT or SSHORT so nothing is set, it goes into the
		/// rewrite-and-reload path below.
		/// </summary>
		private static EmReturn setAdjustmentParameterToImageFileInfoV4(ref ImageFileInfo imageFileInfo, uint tagHead, object value, ref Ifd ifd)
		{
			FileIOSPP fileIOSPP = new FileIOSPP();
			// The 0xFFFF mask drops the region part of tagHead, and the field-type table is
			// indexed by the low 16 bits less one. For example, a tag whose low bits are 1 reads
			// entry 0.
			EmFieldType type = fileIOSPP.FieldType(imageFileInfo)[((int)tagHead & 0xFFFF) - 1];

			EmReturn retCode = EmReturn.NG;
			try
			{
				// Convert throws OverflowException when the value does not fit the target type,
				// for example 300 to BYTE. The catch rethrows it, and finally still logs NG
				// because retCode was never set.
				switch (type)
				{
					case EmFieldType.BYTE:
						{
							retCode = imageFileInfo.setTagValue((EmTagID)tagHead, Convert.ToByte(value));
						}
						break;
					case EmFieldType.SHORT:
						{
							retCode = imageFileInfo.setTagValue((EmTagID)tagHead, Convert.ToUInt16(value));
						}
						break;
					case EmFieldType.SSHORT:
						{
							retCode = imageFileInfo.setTagValue((EmTagID)tagHead, Convert.ToInt16(value));
						}
						break;
				}
			}
			catch
			{
				throw;
			}
			finally
			{
				// Runs on success, failure and exception alike, so every non-OK outcome of the
				// first attempt is logged, including NG from an unmatched field type.
				if (retCode != EmReturn.OK)
				{
					LanveNorUtility.Log("return from imageFileInfo.setTagValue retCode:" + retCode.ToString(), false);
				}
			}
			// Flushes the BRIREREL section to disk and closes the file before rereading it, so the
			// reread sees the updated section.
			if (retCode != EmReturn.OK)
			{
				FileIOReadWrite fileIORead = new FileIOReadWrite();
				retCode = fileIORead.openUpdate(imageFileInfo.FileName);
				retCode = fileIOSPP.updateBrirerelSection(fileIORead, imageFileInfo);
				fileIORead.close();
				FileIOManager fileIOMgr = new FileIOManager();
				ImageFileInfo ifi = new ImageFileInfo();

				retCode = fileIOMgr.readFileInfo(imageFileInfo.FileName, ifi);
				// The caller's imageFileInfo now refers to the reloaded object, and later writes
				// in the caller's sequence act on it.
				imageFileInfo = ifi;

				// After the reread, the tag is written again as its field type.
				if (type == EmFieldType.BYTE)
				{
					retCode = imageFileInfo.setTagValue((EmTagID)tagHead, Convert.ToByte(value));
				}
				else if (type == EmFieldType.SHORT)
				{
					retCode = imageFileInfo.setTagValue((EmTagID)tagHead, Convert.ToUInt16(value));
				}
				else if (type == EmFieldType.SSHORT)
				{
					retCode = imageFileInfo.setTagValue((EmTagID)tagHead, Convert.ToInt16(value));
				}
				// FILE_SIZE_ORVER rather than OK tells the caller that the file was rewritten and
				// imageFileInfo replaced. If the retried set fails, its code is returned and no
				// IFD entry is added.
				if (retCode == EmReturn.OK)
				{
					ifd.addEntry(imageFileInfo.fineIfdEntry(tagHead));
					return EmReturn.FILE_SIZE_ORVER;
				}
			}
			else
			{
				// First-attempt success: the entry is taken from the unchanged imageFileInfo and
				// OK is returned.
				ifd.addEntry(imageFileInfo.fineIfdEntry(tagHead));
			}

			return retCode;
		}
		/// <summary>
		/// Same flow as the integer writer, for a single signed rational passed as a two-element
		/// int array with the numerator first. A field type other than SRATIONAL leaves retCode at
		/// NG and leads into the rewrite-and-reload path.
		/// </summary>
		private static EmReturn setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref ImageFileInfo imageFileInfo, uint tagHead, ClassAdjustmentParameters.SRATIONAL value, ref Ifd ifd)
		{
			FileIOSPP fileIOSPP = new FileIOSPP();
			EmFieldType type = fileIOSPP.FieldType(imageFileInfo)[((int)tagHead & 0xFFFF) - 1];

			EmReturn retCode = EmReturn.NG;
			try
			{
				if (type == EmFieldType.SRATIONAL)
				{
					int[] temp = new int[2];
					temp[0] = value.slNum;
					temp[1] = value.slDen;
					retCode = imageFileInfo.setTagValue((EmTagID)tagHead, temp);
				}
			}
			catch
			{
				throw;
			}
			finally
			{
				if (retCode != EmReturn.OK)
				{
					LanveNorUtility.Log("return from imageFileInfo.setTagValue retCode:" + retCode.ToString(), false);
				}
			}

			// Same recovery as the integer writer: the BRIREREL section is written and the file
			// closed, then the file is reloaded into a new ImageFileInfo that replaces the
			// caller's, and the set is tried again.
			if (retCode != EmReturn.OK)
			{
				FileIOReadWrite fileIORead = new FileIOReadWrite();
				retCode = fileIORead.openUpdate(imageFileInfo.FileName);
				retCode = fileIOSPP.updateBrirerelSection(fileIORead, imageFileInfo);
				fileIORead.close();
				FileIOManager fileIOMgr = new FileIOManager();
				ImageFileInfo ifi = new ImageFileInfo();

				retCode = fileIOMgr.readFileInfo(imageFileInfo.FileName, ifi);
				imageFileInfo = ifi;

				if (type == EmFieldType.SRATIONAL)
				{
					int[] temp = new int[2];
					temp[0] = value.slNum;
					temp[1] = value.slDen;
					retCode = imageFileInfo.setTagValue((EmTagID)tagHead, temp);
				}
				if (retCode == EmReturn.OK)
				{
					ifd.addEntry(imageFileInfo.fineIfdEntry(tagHead));
					return EmReturn.FILE_SIZE_ORVER;
				}
			}
			else
			{
				ifd.addEntry(imageFileInfo.fineIfdEntry(tagHead));
			}

			return retCode;


		}
		/// <summary>
		/// Unsigned counterpart for RATIONAL tags, with no reload-and-retry step. A failed or
		/// type-mismatched set is only logged, the tag gets no IFD entry, and the caller receives
		/// no return code.
		/// </summary>
		private static void setAdjustmentParameterToImageFileInfoV4_RATIONAL(ref ImageFileInfo imageFileInfo, uint tagHead, ClassAdjustmentParameters.RATIONAL value, ref Ifd ifd)
		{
			FileIOSPP fileIOSPP = new FileIOSPP();
			EmFieldType type = fileIOSPP.FieldType(imageFileInfo)[((int)tagHead & 0xFFFF) - 1];

			EmReturn retCode = EmReturn.NG;
			try
			{
				if (type == EmFieldType.RATIONAL)
				{
					uint[] temp = new uint[2];
					temp[0] = value.ulNum;
					temp[1] = value.ulDen;
					retCode = imageFileInfo.setTagValue((EmTagID)tagHead, temp);
				}
			}
			catch
			{
				throw;
			}
			finally
			{
				if (retCode != EmReturn.OK)
				{
					LanveNorUtility.Log("return from imageFileInfo.setTagValue retCode:" + retCode.ToString(), false);
				}
			}

			if (retCode == EmReturn.OK)
			{
				ifd.addEntry(imageFileInfo.fineIfdEntry(tagHead));
			}
		}

		/// <summary>
		/// Writes a rectangle as four SHORTs in left, top, right, bottom order, and only when the
		/// tag's field type is SHORT. As with the RATIONAL writer, a failure is only logged, with
		/// no retry and no IFD entry. Each ushort cast keeps just the low 16 bits of its int, so
		/// values outside 0–65535 wrap.
		/// </summary>
		private static void setAdjustmentParameterToImageFileInfoV4_RECT(ref ImageFileInfo imageFileInfo, uint tagHead, stRECT value, ref Ifd ifd)
		{
			FileIOSPP fileIOSPP = new FileIOSPP();
			EmFieldType type = fileIOSPP.FieldType(imageFileInfo)[((int)tagHead & 0xFFFF) - 1];

			EmReturn retCode = EmReturn.NG;
			try
			{
				if (type == EmFieldType.SHORT)
				{
					ushort[] temp = new ushort[4];
					temp[0] = (ushort)value.left;
					temp[1] = (ushort)value.top;
					temp[2] = (ushort)value.right;
					temp[3] = (ushort)value.bottom;
					retCode = imageFileInfo.setTagValue((EmTagID)tagHead, temp);
				}
			}
			catch
			{
				throw;
			}
			finally
			{
				if (retCode != EmReturn.OK)
				{
					LanveNorUtility.Log("return from imageFileInfo.setTagValue retCode:" + retCode.ToString(), false);
				}
			}

			if (retCode == EmReturn.OK)
			{
				ifd.addEntry(imageFileInfo.fineIfdEntry(tagHead));
			}
		}

		/// <summary>
		/// Returns a tag value boxed in a type that matches its field type. It returns null when
		/// the tag has no IFD entry, when its type is NON or not listed, or when a requested date
		/// part cannot be parsed. The three date IDs are not read directly but derived from the
		/// date-time strings.
		/// </summary>
		public static object getTagValueCustom(ImageFileInfo clsImageFileInfo, EmTagID uiId)
		{
			object @object = null;
			string value = null;
			byte pByte = 0;
			Double dd = 0.0;
			float ff = 0;
			UInt32[] r = new UInt32[2];
			Int16 sd = 0;
			UInt16 d = 0;
			int ii = 0;
			UInt32 ud = 0;
			// 撮影日の年・月・日: DateTimeOriginal (なければ DateTime) の "YYYY:MM:DD hh:mm:ss" から
			if (uiId == EmTagID.INFO_TAG_ID_DATE_YEAR_ORIGINAL || uiId == EmTagID.INFO_TAG_ID_DATE_MONTH_ORIGINAL || uiId == EmTagID.INFO_TAG_ID_DATE_DAY_ORIGINAL)
			{
				if (clsImageFileInfo.getTagValue(EmTagID.TAG_DATETIMEORIGINAL, ref value) != EmReturn.OK || String.IsNullOrEmpty(value))
				{
					value = null;
					clsImageFileInfo.getTagValue(EmTagID.TAG_DATETIME, ref value);
				}
				// Splitting on ':' and ' ' puts year, month and day at indexes 0, 1 and 2. A null
				// value becomes an empty string, which splits into one empty element; that element
				// fails to parse, so null is returned.
				string[] asDate = (value ?? "").Split(':', ' ');
				int iPart = (uiId == EmTagID.INFO_TAG_ID_DATE_YEAR_ORIGINAL) ? 0 : (uiId == EmTagID.INFO_TAG_ID_DATE_MONTH_ORIGINAL) ? 1 : 2;
				ushort usPart;
				// Trailing NUL characters and spaces are trimmed before parsing; a part that is
				// not numeric or lies outside 0–65535 gives null.
				if (iPart < asDate.Length && UInt16.TryParse(asDate[iPart].Trim('\0', ' '), out usPart))
				{
					return usPart;
				}
				return null;
			}
			IfdEntry ifdEntry = clsImageFileInfo.fineIfdEntry(uiId);
			if (ifdEntry == null)
			{
				return null;
			}
			EmFieldType tag_type = ifdEntry.fieldType;
			switch (tag_type)
			{
				case (EmFieldType.ASCII):
				case (EmFieldType.UNICODE):
				{
					clsImageFileInfo.getTagValue(uiId, ref value);
					@object = value;
					break;

				}
				case (EmFieldType.BYTE):
				{
					// A count above 1 returns a byte array sized to the count; a single value
					// returns one byte.
					if (1 < ifdEntry.count)
					{
						byte[] byteArray = new byte[ifdEntry.count];
						clsImageFileInfo.getTagValue(uiId, ref byteArray);
						@object = byteArray;

					}
					else
					{
						clsImageFileInfo.getTagValue(uiId, ref pByte);
						@object = pByte;
					}
					break;
				}
				case (EmFieldType.DFLOAT):
				{
					clsImageFileInfo.getTagValue(uiId, ref dd);
					@object = dd;
					break;
				}
				case (EmFieldType.FLOAT):
				{
					clsImageFileInfo.getTagValue(uiId, ref ff);
					@object = ff;
					break;
				}
				case (EmFieldType.LONG):
				{
					clsImageFileInfo.getTagValue(uiId, ref ud);
					@object = ud;
					break;
				}
				case (EmFieldType.SLONG):
				{
					clsImageFileInfo.getTagValue(uiId, ref ii);
					@object = ii;
					break;
				}
				// RATIONAL always comes back as a two-element UInt32 array, while SRATIONAL below
				// is sized 2 × count, so a multi-value SRATIONAL tag returns every pair.
				case (EmFieldType.RATIONAL):
				{
					clsImageFileInfo.getTagValue(uiId, ref r);
					@object = r;
					break;
				}
				// SBYTE is read into the unsigned byte variable and returned as a byte.
				case (EmFieldType.SBYTE):
				{
					clsImageFileInfo.getTagValue(uiId, ref pByte);
					@object = pByte;
					break;
				}
				case (EmFieldType.SHORT):
				{
					clsImageFileInfo.getTagValue(uiId, ref d);
					@object = d;
					break;
				}
				case (EmFieldType.SRATIONAL):
				{
					int[] temp = new int[2 * ifdEntry.count];
					clsImageFileInfo.getTagValue(uiId, ref temp);
					@object = temp;
					break;
				}
				case (EmFieldType.SSHORT):
				{
					clsImageFileInfo.getTagValue(uiId, ref sd);
					@object = sd;
					break;
				}
				case (EmFieldType.UNDEFINED):
				{
					if (1 < ifdEntry.count)
					{
						byte[] byteArray = new byte[ifdEntry.count];
						clsImageFileInfo.getTagValue(uiId, ref byteArray);
						@object = byteArray;
					}
					else
					{
						clsImageFileInfo.getTagValue(uiId, ref pByte);
						@object = pByte;
					}
					break;
				}
				case EmFieldType.NON:
				{
					break;
				}
			}
			return @object;
		}

		/// <summary>
		/// Divides numerator by denominator in float. getShutterValueSub never returns a zero
		/// denominator, so when no exposure value is found the result is 0 / 1 = 0. For example,
		/// 1/250 gives 0.004.
		/// </summary>
		public static float getShutterValueFloat(ImageFileInfo imageFileInfo)
		{
			ClassAdjustmentParameters.RATIONAL value = getShutterValueRational(imageFileInfo);

			return (float)value.ulNum / value.ulDen;

		}

		/// <summary>
		/// JPEG from 0x00040000u on, TIFF, TIFF_DP1 and X3F read the SPII current
		/// exposure and then EXIF exposure time. Older JPEG reads the two maker tags. Any other
		/// type leaves both entries at the enum default.
		/// </summary>
		public static ClassAdjustmentParameters.RATIONAL getShutterValueRational(ImageFileInfo imageFileInfo)
		{
			EmTagID[] eTagID = new EmTagID[2];
			if ((imageFileInfo.FileType == EmFileType.JPEG && 0x00040000u <= imageFileInfo.version) ||
				 imageFileInfo.FileType == EmFileType.TIFF ||
				 imageFileInfo.FileType == EmFileType.TIFF ||
				 imageFileInfo.FileType == EmFileType.FOVb)
			{
				eTagID[0] = EmTagID.TAG_PROP_EXPTIME;
				eTagID[1] = EmTagID.TAG_EXPOSURETIME;
			}
			else if (imageFileInfo.FileType == EmFileType.JPEG)
			{
				eTagID[0] = EmTagID.TAG_PROP_SHUTTER;
				eTagID[1] = EmTagID.TAG_SHUTTERSPEEDVALUE;
			}
			return getShutterValueSub(imageFileInfo, eTagID);
		}

		/// <summary>
		/// Looks up each tag in turn and turns the result into a rational. A later tag that yields
		/// a value overwrites an earlier one, so the second tag wins when both parse. Strings are
		/// parsed as fractions or decimals, UInt32[] results are used as they stand, and any other
		/// type is ignored.
		/// </summary>
		private static ClassAdjustmentParameters.RATIONAL getShutterValueSub(ImageFileInfo imageFileInfo, EmTagID[] eIDs)
		{

			ClassAdjustmentParameters.RATIONAL retRat = new ClassAdjustmentParameters.RATIONAL();
			UInt32[] rational = new UInt32[2];
			string str = "0";


			foreach (EmTagID id in eIDs)
			{
				object result = getTagValueCustom(imageFileInfo, id);
				if (result != null)
				{
					if (result.GetType() == typeof(string))
					{
						str = (string)result;
						// A position of 0 counts as not found, so '.' is tried first, then ',',
						// then '/'. A string with none of these leaves rational unchanged.
						int pos = str.IndexOf('.');
						if (0 >= pos)
						{
							pos = str.IndexOf(',');
							if (0 >= pos)
							{
								pos = str.IndexOf('/');
							}
						}
						// A fraction such as "1/250" is numerator over denominator.
						if (0 < pos && '/' == str[pos])
						{
							UInt32.TryParse(str.Substring(0, pos), out rational[0]);
							UInt32.TryParse(str.Substring(pos + 1), out rational[1]);
						}
						else if (0 < pos)
						{
							// Decimal example: for "0.004", pos is 1 and removing the separator
							// leaves "0004", which parses to 4. The denominator is 10^(4 − 1) =
							// 1000, and gcd 4 reduces the pair to 1/250. A separator at the end
							// gives 10^0 = 1.
							int slTemp = 0;
							str = str.Remove(pos, 1);
							int.TryParse(str, out slTemp);
							rational[0] = (UInt32)slTemp;
							rational[1] = (UInt32)System.Math.Pow(10, str.Length - pos);
							UInt32 ldGcm = gcd(rational[0], rational[1]);
							if (0 < ldGcm)
							{
								rational[0] /= ldGcm;
								rational[1] /= ldGcm;
							}
						}
					}

					if (result.GetType() == typeof(UInt32[]))
					{
						// The array returned for a RATIONAL tag is taken directly as the
						// numerator/denominator pair.
						rational = (UInt32[])result;
					}


				}
			}
			// A zero numerator or denominator, including the case where neither tag yields
			// anything, falls back to 0/1, so callers can always divide.
			if ((0 < rational[0]) && (0 < rational[1]))
			{
				retRat.ulNum = rational[0];
				retRat.ulDen = rational[1];
			}
			else
			{
				retRat.ulNum = 0;
				retRat.ulDen = 1;
			}
			return retRat;
		}

		// 最大公約数を求める関数
		private static UInt32 gcd(UInt32 x, UInt32 y)
		{
			// Euclid's algorithm using alternating remainders. y must be non-zero on entry, or the
			// first % throws DivideByZeroException; the only caller passes a power of ten. For x =
			// 4 and y = 1000, x stays 4, then y becomes 0, and 4 is returned.
			while (true)
			{
				x = x % y;
				if (x == 0)
					return y;

				y = y % x;
				if (y == 0)
					return x;
			}
		}

		/// <summary>
		/// @if (SYMBOL_ENGLISH)
		/// @~english
		///
		/// @brief Gets the presence or absence of lens profile data (.lpi)file.
		///
		/// @param[in] _fileInfo file information structure
		///
		/// @return Existence of the file　[true : exists ,false : not exists]
		///
		/// This function gets the presence or absence of lens profile data file (.lpi) which should be applied 
		/// to the zoom image or specified file.
		///
		///
		/// @attention
		///	-None
		///
		/// @endif
		///
		/// @if (SYMBOL_JAPANESE)
		/// @~japanese
		/// @brief レンズプロファイルデータファイル有無取得
		///
		/// @param[in] _fileInfo ファイル情報構造体
		///
		/// @return レンズプロファイルデータファイル有無　[true :有り ,false :無し]
		///
		/// 本function はズーム画像または指定ファイルに適用すべき、レンズプロファイルデータファイル(.lpi)の
		/// 有無を取得する。
		///
		///
		/// @attention
		///	-None
		///
		/// @endif
		/// </summary>
		public static bool getLensProfileExistence(ImageFileInfo _fileInfo)
		{
			// For FOVb files the lens tags are read from the first entry of x3fDataList rather
			// than from the container itself.
			ImageFileInfo fileInfo = _fileInfo;
			if (_fileInfo.FileType == EmFileType.FOVb)
			{
				fileInfo = _fileInfo.x3fDataList[0];
			}
			// 1.ファイル名を作成
			string filePath = MainProcess.getInstance().getLensDBPath();
			EmReturn retCode = EmReturn.OK;

			string lensProfileFilename = null;
			// TAG_MODEL is the fallback when the lens model tag cannot be read; if neither reads
			// OK, there is no name to look up.
			retCode = (fileInfo.getTagValue(EmTagID.TAG_LENSMODEL, ref lensProfileFilename));
			if (retCode != EmReturn.OK)
			{
				retCode = (fileInfo.getTagValue(EmTagID.TAG_MODEL, ref lensProfileFilename));
			}
			if (retCode != EmReturn.OK)
			{
				return false;
			}

			// For example, a lens model of ABC gives <lens DB path>/ABC.lpi. The tag string is
			// used exactly as read.
			string fileName = filePath + "/" + lensProfileFilename;
			fileName = fileName + ".lpi";
			// ------------------------------------------------------
			// 2.ファイル存在確認
			// ------------------------------------------------------

			if (!File.Exists(fileName))
			{
				// File.Exists also returns false, rather than throwing, for an invalid path or one
				// the process cannot access, so those cases count as no profile.
				return false;
			}

			return true;
		}
	}
}
