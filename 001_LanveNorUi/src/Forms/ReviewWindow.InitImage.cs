/*
 * Loads the current item's preview into the review window and sets up the state that the first
 * edit request needs. initImage reads the binning and GPU preferences. Under the
 * Utility.m_CritSecBaseImage lock it fetches the preview image and fixes its orientation. It then
 * resets this window's slot in reviewWindowInfoItemArray (index ManageNumber - 1), builds the
 * first-generation adjustment parameters and works out crop and display pixel size.
 * getEditImageRequestFirst copies the binning and GPU values that initImage stored into
 * m_AdjustParam, so it relies on initImage having run first. It then sends the first preview
 * request through m_MP. The remaining members are small UI helpers and state properties.
 */
using CoreGraphics;
using Foundation;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using SkiaSharp;
using SkiaSharp.Views.iOS;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Main.MainProcess;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Guide;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Threading;
using UIKit;

namespace LanveNor.Ui.Forms;

public partial class ReviewWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
{
	/// <summary>
	/// Rebuilds the displayed image and all adjustment state for m_item. Steps run in order because
	/// later ones read earlier results: the rotated BaseImage feeds the aspect-ratio scale, and
	/// m_AdjustParam must be reset before the aspect crop overwrites its trimming fields.
	/// </summary>
	private void initImage(EmFilterMode filterMode, string customName)
	{
		// ビニング設定
		if (PreferenceManager.getSPhotoproXMLFileStringValue("Preference/Binning") == null)
		{
			// A missing binning preference and any nonzero value both turn binning off; only a
			// stored 0 turns it on.
			m_eBinningSetting = EBinningSettingParameters.E_BSETTING_OFF;
		}
		else if (PreferenceManager.getSPhotoproXMLFileIntValue("Preference/Binning") != 0)
		{
			m_eBinningSetting = EBinningSettingParameters.E_BSETTING_OFF;
		}
		else
		{
			m_eBinningSetting = EBinningSettingParameters.E_BSETTING_ON;
		}


		// GPU設定
		if (PreferenceManager.getSPhotoproXMLFileStringValue("Preference/GPU") == null ||
			0 != PreferenceManager.getSPhotoproXMLFileIntValue("Preference/GPU"))
		{
			// オン
			m_bGPUProcessing = true;
			// GPU
			if (m_stGPU != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(m_stGPU);
				m_stGPU = IntPtr.Zero;
			}
			// A missing GPU preference counts as on. Any earlier GPU structure is freed before a
			// new one is fetched, so only one unmanaged block is held through m_stGPU at a time.
			m_stGPU = m_MP.getGPUCardStructre();
		}
		else
		{
			// オフ
			m_bGPUProcessing = false;

			// GPU未使用
			if (m_stGPU != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(m_stGPU);
				m_stGPU = IntPtr.Zero;
			}
		}

		if (BaseImage != null)
		{
			BaseImage.Dispose();
			BaseImage = null;
		}
		// Resets view state to fit-in with an unknown pixel size. If the aspect setup below yields
		// nothing, PixelSize stays Size.Zero.
		m_mode = EReviewMode.Fitin;
		pictureBox.FitIn = true;
		pictureBox.PixelSize = Size.Zero;
		m_ImageBaseSizeBinning = Size.Zero;

		if (BusinessLogic.isX3F(m_item) || BusinessLogic.isX3I(m_item))
		{
			Monitor.Enter(Utility.m_CritSecBaseImage);
			try
			{
				// The old image is kept so it can be disposed once getPreviewImage has replaced
				// m_baseImage through the ref argument.
				SKImage oldImage = m_baseImage;
				//X3F・X3I プレビュー画像は事前に newStreamFromBytes でデコードしたStreamを返却する
				//相対的にX3F、X3Iが多く表現されてしまうので膨らませておく
				if (BusinessLogic.isX3F(m_item))
				{
					m_MP.getPreviewImage(m_item.imageFileInfoItem.imageFileInfo, ref m_baseImage);
					oldImage?.Dispose();
				}
				else
				{
					// For X3I files an extra argument is passed: half the x3fDataList count by
					// integer division, so 5 entries give 2.
					m_MP.getPreviewImage(m_item.imageFileInfoItem.imageFileInfo, ref m_baseImage, m_item.imageFileInfoItem.imageFileInfo.x3fDataList.Count / 2);
					oldImage?.Dispose();
				}

				m_MP.getInputImageDataformat(m_item.imageFileInfoItem.imageFileInfo);
			}
			finally
			{
				Monitor.Exit(Utility.m_CritSecBaseImage);
			}
		}
		else
		{
			Monitor.Enter(Utility.m_CritSecBaseImage);
			try
			{
				// When fetching the preview fails, only TYPE_FRAME_DNG gets a substitute: a solid
				// placeholder from makeDngFrameFixPreview. Other types keep whatever m_baseImage
				// holds.
				if (m_MP.getPreviewImage(m_item.imageFileInfoItem.imageFileInfo, ref m_baseImage) != EmReturn.RETURN_SUCCESS)
				{
					if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_FRAME_DNG)
					{
						makeDngFrameFixPreview(ref m_baseImage);
					}
				}
				else
				{
					UIImage uiImage = m_baseImage.ToUIImage();

					if (m_item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.TYPE_FRAME_JPEG)
					{
						// Maps the UIKit orientation of the decoded preview to a pixel rotation:
						// Down gives 180°, Left gives 90°, Right gives 270°. Up and the mirrored
						// orientations are left unchanged. TYPE_FRAME_JPEG is skipped.
						switch (uiImage.Orientation)
						{
							default:
								break;
							case UIImageOrientation.Up:
								break;
							case UIImageOrientation.Down:
								FileIOUtility.RotateFlip(ref m_baseImage, FileIOUtility.RotateFlipType.Rotate180FlipNone);
								break;
							case UIImageOrientation.Left:
								FileIOUtility.RotateFlip(ref m_baseImage, FileIOUtility.RotateFlipType.Rotate90FlipNone);
								break;
							case UIImageOrientation.Right:
								FileIOUtility.RotateFlip(ref m_baseImage, FileIOUtility.RotateFlipType.Rotate270FlipNone);
								break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(Utility.m_CritSecBaseImage);
			}
		}

		if (m_item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.TYPE_FRAME_JPEG)
		{
			// BaseImage is a property, and C# cannot pass a property by ref, so it is rotated
			// through a local and assigned back.
			SKImage rotatedImage = BaseImage;
			BusinessLogic.ImageRotate(ref rotatedImage, m_item.imageFileInfoItem.imageFileInfo);
			BaseImage = rotatedImage;
		}

		// True when the image's width and height are swapped by rotation. It is used further down
		// to swap the crop dimensions before scaling.
		bool flag = BusinessLogic.IsSizeRotate(m_item.imageFileInfoItem.imageFileInfo);

		MAUIUtility.WriteLine($"filterMode = {filterMode}, customName = {customName}: m_cancelValue = {m_cancelValue} => 0", "initImage", "/Users/devuser/Desktop/Brirerel/DRALEZO/Platforms/MacCatalyst/WindowForm/ReviewWindow.cs", 5930);
		m_cancelValue = 0;
		// m_AdjustParam now refers to the object stored in this window's slot, so later changes to
		// its fields are seen through the slot as well.
		m_AdjustParam = m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].clsAdjustmentParameters;
		m_bAdjustParamCustomBackupColor = false;
		m_bAdjustParamCustomBackupBw = false;
		using (ClassAdjustmentParameters clsAdjustmentParameters = new ClassAdjustmentParameters())
		{
			clsAdjustmentParameters.copy(ref m_AdjustParam);
		}
		// Takes a snapshot of the current parameters as the "old" state and clears undo history,
		// so a newly opened image starts with no undo steps.
		m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].clsOldAdjustmentParameters = m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].clsAdjustmentParameters.clone();
		m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].undoRedo.ClearHistoy();
		m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].strFileName = m_item.FileName;
		m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].imageFileInfo = m_item.imageFileInfoItem.imageFileInfo;

		// なりたてでColorとBWの場合は選択している方をセットする
		if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_RAW_DORTANEX ||
			m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_FRAME_DORTANEX ||
			m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_RAW_DNG ||
			m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_FRAME_DNG)
		{
			// Only the four DORTANEX and DNG types follow the item's Mono flag, with Mono
			// selecting E_W and colour selecting E_SPPA. Every other type is forced to E_SPPA.
			m_AdjustParam.eProcessMode = (m_item.Mono ? EProcessMode.E_W : EProcessMode.E_SPPA);
		}
		else
		{
			m_AdjustParam.eProcessMode = EProcessMode.E_SPPA;
		}

		pictureBox.ePickerMode = revParam.getPickerStatus(m_AdjustParam.eProcessMode, m_capability);

		// Xtransセクション設定
		setX3FSection(m_AdjustParam.eProcessMode);

		AdjustmentParametersIF adjParam = new AdjustmentParametersIF(m_item.imageFileInfoItem.imageFileInfo)
		{
			eColorSec = m_eColorSection,
			eMonoSec = m_eMonoSection
		};
		// Builds two parameter sets: the requested filter and custom name go into m_AdjustParam,
		// and the CUSTOM filter with an empty name goes into m_AdjustParamCustom.
		m_MP.getAdjustmentParametersFirstGeneration(filterMode, ManageNumber, customName, adjParam, ref m_AdjustParam);
		m_MP.getAdjustmentParametersFirstGeneration(EmFilterMode.CUSTOM, ManageNumber, string.Empty, adjParam, ref m_AdjustParamCustom);
		// The aspect and trim setup runs only when a capability exists and reports a trimming mode
		// above zero. Otherwise the display uses the item's full pixel size and trimming is
		// disabled.
		if (m_capability != null && 0 < m_capability.usTrimmingMode)
		{
			dropDnListAspect.DataFormat = m_item.imageFileInfoItem.imageFileInfo.DataFormat;
			dropDnListAspect.FileType = m_item.imageFileInfoItem.imageFileInfo.FileType;

			ushort[] array = new ushort[4];
			m_item.imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.EXLD_PROCESSING_SOFTWARE_VERSION, ref array);
			// Packs the four 16-bit version words into one 64-bit value, most significant first;
			// {1,2,3,4} becomes 0x0001000200030004.
			dropDnListAspect.ulProcessVer = ((ulong)array[0] << 48) + ((ulong)array[1] << 32) + ((ulong)array[2] << 16) + array[3];

			bool flag3 = m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_FRAME_DORTANEX || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_FRAME_DNG;

			// フレーム画像の場合には専用のダイアログを使用する
			if (flag3)
			{
				// The first version word picks the data source. A value of 7 passes that value
				// itself. 8 and every other value read the IFD entry 524431 and pass true when the
				// third element of its value list is nonzero. If that entry is missing, no data
				// source is set.
				if (array[0] == 8)
				{
					IfdEntry value2 = (m_item.imageFileInfoItem.imageFileInfo.IfdInfo.list.ContainsKey(524431u) ? m_item.imageFileInfoItem.imageFileInfo.IfdInfo.list[524431u] : null);
					if (value2 != null)
					{
						dropDnListAspect.SetDataSource(new AspectRatioDataSource(((byte)((List<object>)value2.Value)[2]) != 0));
					}
				}
				else if (array[0] == 7)
				{
					dropDnListAspect.SetDataSource(new AspectRatioDataSource(array[0]));
				}
				else
				{
					IfdEntry value3 = (m_item.imageFileInfoItem.imageFileInfo.IfdInfo.list.ContainsKey(524431u) ? m_item.imageFileInfoItem.imageFileInfo.IfdInfo.list[524431u] : null);
					if (value3 != null)
					{
						dropDnListAspect.SetDataSource(new AspectRatioDataSource(((byte)((List<object>)value3.Value)[2]) != 0));
					}
				}
			}
			else
			{
				dropDnListAspect.SetDataSource(new AspectRatioDataSource(m_item.imageFileInfoItem.imageFileInfo.DataFormat));
			}
			dropDnListAspect.usTrimmingMode = m_capability.usTrimmingMode;

			// Stays CGSize.Empty unless one of the crop calls below returns a size. An empty
			// result skips all trimming and pixel-size updates.
			CGSize result = CGSize.Empty;

			if (flag3)
			{
				MainProcess mainProcess = MainProcess.getInstance();
				ushort  defaultCropLeftX = 0;
				ushort  defaultCropLeftY = 0;
				ushort  defaultCropWidth = 0;
				ushort  defaultCropHeight = 0;
				System.Int64[]	lSizeTag = new System.Int64[2];

				// Reads the first two values of the default crop size tag into lSizeTag. The frame
				// branches then pass them to the table lookup as two ints.
				m_item.imageFileInfoItem.imageFileInfo.getTagValue(mainProcess.getTagIDDefaultCropSize(m_item.imageFileInfoItem.imageFileInfo), ref lSizeTag);

				if (array[0] == 8)
				{
					LanveNorUtility.getCropPosFromAspectRateTable(	
						Const.BAYER_BF_IMAGE_NOMAL_DATAS,
						((int)lSizeTag[0]),
						((int)lSizeTag[1]),
						m_AdjustParam.eAspectRatio,
						ref defaultCropLeftX,
						ref defaultCropLeftY,
						ref defaultCropWidth,
						ref defaultCropHeight);
				}
				else if (array[0] == 7)
				{
					// 6.2 ：RAWのアスペクト組み込み
					LanveNorUtility.getCropPosFromAspectRateTable(
						FileIOUtility.getCropZoomNomalSizeDataTables(m_item.imageFileInfoItem.imageFileInfo.FileType),
						((int)lSizeTag[0]),
						((int)lSizeTag[1]),
						m_AdjustParam.eAspectRatio,
						ref defaultCropLeftX,
						ref defaultCropLeftY,
						ref defaultCropWidth,
						ref defaultCropHeight);
				}
				else
				{
					// Frame DNG files use the frame table; other frame files in this branch use
					// the image table.
					Dictionary<Const.CropType, ReadOnlyCollection<Const.ASPECT_CROP_VALUE>> imageTable = Const.BAYER_IMAGE_NOMAL_DATAS;
					if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_FRAME_DNG)
					{
						imageTable = Const.BAYER_FRAME_NOMAL_DATAS;
					}
					LanveNorUtility.getCropPosFromAspectRateTable(
						imageTable,
						((int)lSizeTag[0]),
						((int)lSizeTag[1]),
						m_AdjustParam.eAspectRatio,
						ref defaultCropLeftX,
						ref defaultCropLeftY,
						ref defaultCropWidth,
						ref defaultCropHeight);
				}

				// 指定したアスペクトの画像サイズの取得
				result = dropDnListAspect.setInputImageCropForBayer(
					defaultCropLeftX,
					defaultCropLeftY,
					defaultCropWidth,
					defaultCropHeight,
					m_AdjustParam.eAspectRatio);
			}
			else 
			{
				// Non-frame files reuse the trimming edges already stored in m_AdjustParam.
				result = dropDnListAspect.setInputImageCrop(
					m_AdjustParam.usTrimmingLeft,
					m_AdjustParam.usTrimmingTop,
					m_AdjustParam.usTrimmingRight,
					m_AdjustParam.usTrimmingBottom);
			}
			if (result != CGSize.Empty)
			{
				// The crop edges chosen by the drop-down are written back into m_AdjustParam, so
				// the later edit request uses the aspect crop.
				m_ImageBaseSizeOffRotateOnAspect = new Size(result.Width, result.Height);
				m_AdjustParam.usTrimmingLeft = dropDnListAspect.usCropLeft;
				m_AdjustParam.usTrimmingTop = dropDnListAspect.usCropTop;
				m_AdjustParam.usTrimmingRight = dropDnListAspect.usCropRight;
				m_AdjustParam.usTrimmingBottom = dropDnListAspect.usCropBottom;
				float num = 0f;
				if (BaseImage != null)
				{
					// Long side divided by short side of the preview; a 600×400 preview gives 1.5.
					// At 1.5 or above, the scale below is based on width, or on height when
					// rotated.
					num = ((BaseImage.Width > BaseImage.Height) ? ((float)BaseImage.Width / (float)BaseImage.Height) : ((float)BaseImage.Height / (float)BaseImage.Width));
				}
				int num2 = m_AdjustParam.usTrimmingRight - m_AdjustParam.usTrimmingLeft;
				int num3 = m_AdjustParam.usTrimmingBottom - m_AdjustParam.usTrimmingTop;
				if (flag)
				{
					// When rotated, the crop width and height are swapped so they match the
					// rotated preview's axes.
					int num4 = num2;
					num2 = num3;
					num3 = num4;
				}
				float num5 = 0f;
				if (flag)
				{
					// The scale is the item's full pixel size over the cropped extent. For a
					// 6000×4000 item cropped to 3000×2000 (not rotated, ratio 1.5) the scale is 2,
					// so a 600×400 preview gets a PixelSize of 1200×800.
					num5 = (1.5f <= num) ? ((float)(float)m_item.ImageSize.Height / (float)num3) : ((float)(float)m_item.ImageSize.Width / (float)num2);
				}
				else
				{
					num5 = (1.5f <= num) ? ((float)(float)m_item.ImageSize.Width / (float)num2) : ((float)(float)m_item.ImageSize.Height / (float)num3);
				}
				if (BaseImage != null)
				{
					pictureBox.PixelSize = new Size(BaseImage.Width * num5, BaseImage.Height * num5);
				}
			}
		}
		else
		{
			pictureBox.PixelSize = new Size(m_item.ImageSize.Width, m_item.ImageSize.Height);
			dropDnListAspect.usTrimmingMode = 0;
		}
		if (BaseImage != null)
		{
            // The display is refreshed only when a preview exists: palettes are restored,
            // magnification is reset to 1 and the converted image is shown.
            PalettesRestoreInit();
			pictureBox.Magnification = 1;
			LanveNorUtility.Log("+++ before call ToNSImage in RevWndCtrler initImage()", false);
			UIImage image = LanveNor.Ui.Control.NSUtility.ToNSImage(BaseImage, m_item.imageFileInfoItem.imageFileInfo);
            LanveNorUtility.Log("--- after call ToNSImage in RevWndCtrler initImage()", false);
            pictureBox.Image = image;
		}
		// Saves the capture-time values that Palette1 uses for its reset. The duotone preset is
		// stored only when the original colour mode is duotone.
		if (m_capability != null)
		{
			// Palette1の元に戻す用に退避
			saveOriginalValuePalettePanelItem(adjParam);

			m_AdjustPalette1Controller.SetOriginalValues(m_AdjustParamCaptReset.eColorMode, m_AdjustParamCaptReset.eWhiteBalancePreset);
			m_AdjustPalette1Controller.SetOriginalSliderValue(m_AdjustParamCaptReset.srColorModeEffectSlider.slNum, m_AdjustParamCaptReset.srColorModeEffectSlider.slDen);

			if (EColorMode.E_DUOTONE == m_AdjustParamCaptReset.eColorMode)
			{
				m_AdjustPalette1Controller.SetOriginalPresetValue = m_AdjustParamCaptReset.eDuoTonePreset;
			}
		}
		// adjParam is disposed only here, after both first-generation calls and the palette save
		// have used it.
		adjParam.Dispose();
	}

	/// <summary>
	/// Builds a placeholder preview sized DNG_FRAME_FIX_PREVIEW_WIDTH ×
	/// DNG_FRAME_FIX_PREVIEW_HEIGHT. It is filled with a grey whose R, G and B all come from the
	/// background-colour table entry chosen by the review background preference. It returns
	/// RETURN_SUCCESS whenever no exception occurs. On an exception the bitmap is disposed and the
	/// exception is rethrown. The canvas is disposed in every case.
	/// </summary>
	public EmReturn makeDngFrameFixPreview(ref SKImage image)
	{
		EmReturn ret = EmReturn.RETURN_SUCCESS;
		SKBitmap bitmap = null;
		SKCanvas canvas = null;
		try
		{
			bitmap = new SKBitmap(DNG_FRAME_FIX_PREVIEW_WIDTH, DNG_FRAME_FIX_PREVIEW_HEIGHT, false);
			SKColor color = new SKColor(
				Const.bBgColorTable[CommonPreference.iReviewBackground],
				Const.bBgColorTable[CommonPreference.iReviewBackground],
				Const.bBgColorTable[CommonPreference.iReviewBackground]
				);
			SKPaint paint = new SKPaint();
			paint.Style = SKPaintStyle.Fill;
			paint.Color = color;
			canvas = new SKCanvas(bitmap);
			canvas.DrawRect(0, 0, bitmap.Width, bitmap.Height, paint);
			image = SKImage.FromBitmap(bitmap);
		}
		catch (Exception ex)
		{
			if (bitmap != null)
			{
				bitmap.Dispose();
				bitmap = null;
			}
			throw ex;
		}
		finally
		{
			canvas?.Dispose();
			canvas = null;
		}
		return ret;
	}

	/// <summary>
	/// 現在の用途がX3FかX3Iならのみ、X3のセクション設定を行う
	/// </summary>
	private void setX3FSection(EProcessMode eProcMode)
	{
		// Sections are fetched only when the file version reaches 262144 or the file is a DORTANEX
		// or DNG frame. Otherwise m_eColorSection, m_eMonoSection and the tool controller keep
		// their previous values.
		if (262144 <= m_item.imageFileInfoItem.imageFileInfo.version || //v2.18 以下（3.x too. v2.18相当）のXtransでは、色傾斜モードの取得は不要。
			 m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_FRAME_DORTANEX ||
			 m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_FRAME_DNG)
		{
			// カラーのセクション取得
			m_eColorSection = m_MP.getSppaLastSection(m_item.imageFileInfoItem.imageFileInfo, EProcessMode.E_SPPA);
			// モノクロのセクション取得
			m_eMonoSection = m_MP.getSppaLastSection(m_item.imageFileInfoItem.imageFileInfo, EProcessMode.E_W);

			// 色傾斜補正のため現在のセクション情報を反映
			if (eProcMode == EProcessMode.E_SPPA)
			{
				// The tool controller receives the section that matches the current process mode,
				// colour for E_SPPA and mono otherwise.
				rvToolController.eSppaSection = m_eColorSection;
			}
			else
			{
				rvToolController.eSppaSection = m_eMonoSection;
			}
		}
	}

	/// <summary>
	/// ctor後に1回だけ実施する処理。パラメータやUI初期化。
	/// </summary>
	private void getEditImageRequestFirst(EmFilterMode filterMode)
	{
		// Undo/Redo対象外バックアップ
		ClassAdjustmentParameters clsAutoAdjustmentParameters = m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].clsAutoAdjustmentParameters;

		// 前回全画面アンシャープ画像を拡大率で縮小したプレビュー画像表示。Windowサイズからプレビュー画像サイズ取得し設定する。
		setRequestProcessImageSize(ref m_AdjustParam, E_RPEventID.PPID_FIRST);

		////// 各種要求処理を発生させる
		// Undo/Redoのバッファの初期化

		//   SLD-2209（1155）　仕様変更 MaxUndoTimeから0に変更。
		//   プレビューが終了するまでは、Undo/Redoは出来ない。

		m_MP.clearUndoRedoBuffer(ManageNumber - 1);
		// Takes a new "old parameters" snapshot after the undo/redo buffer is cleared, so the
		// first preview starts with empty history.
		m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].clsOldAdjustmentParameters = m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].clsAdjustmentParameters.clone();
		m_AdjustParam.usWindowID = ((ushort)ManageNumber);

		// Marks the first request as issued and installs this window's cancel callback before the
		// request is sent.
		m_FirstRequestDone = true;
		CancelManager.funcCancelCallBack = m_funcCancelCallBack;

		// These three values come from the preferences read in initImage, so initImage must have
		// run before this method.
		m_AdjustParam.eBinningSetting = m_eBinningSetting;				// ビニング設定								
		m_AdjustParam.bGPUProcessing = m_bGPUProcessing;				// GPU(処理スイッチ)
		m_AdjustParam.stSavedGPUCard = m_stGPU;							// GPU(処理高速化用GPUデータ)

		var sc = pictureBox.EnclosingScrollView;
		// 現在Scroll内で確認できている範囲を算出
		//(ScrollX, ScrollY) は表示しているページの左上を表します (ページのコンテキスト内で相対的)
		var xy = new Rect(sc.ScrollX, sc.ScrollY, sc.Width, sc.Height);
		// The visible part of the scroll view, truncated to whole pixels, tells the first request
		// which area is on screen.
		System.Drawing.Rectangle inputImageVisibleRange = new System.Drawing.Rectangle((int)xy.X, (int)xy.Y, (int)xy.Width, (int)xy.Height);

		// 元画像のImageBaseのサイズからの幅・高さ拡大率
		Size imageSize = CalcuImageSize(m_AdjustParam.usWidth != 0 ? m_AdjustParam.usWidth : 1, m_AdjustParam.usHeight != 0 ? m_AdjustParam.usHeight : 1);
		// Scale from the rotated base image to the preview size. A 1500-wide preview of a
		// 6000-wide base gives 0.25.
		float ratio = (float)imageSize.Width / (float)ImageBaseSizeRotate.Width;

		// Any earlier zoom image is released before the first request.
		if (pictureBox.zoomImage != null)
		{
			pictureBox.zoomImage.Dispose();
			pictureBox.zoomImage = null;
		}

		m_MP.decision(E_RPEventID.PPID_FIRST,
					  ratio,	// プレビュー画像サイズを規定するための元画像のImageBaseからの幅・高さの拡大率
					  inputImageVisibleRange,
					  m_item.imageFileInfoItem.imageFileInfo,		// FirstRequest(最初のRequestなので、拡大パネルが非選択状態等はこちらを使用）
					  ref m_AdjustParam,
					  true,
					  (isZoomReviewMode() == true),
					  true,
					  m_bFullResMode,
					  frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).IsVisible,     // フルピクセル表示が出来るボタンか否か
					  m_mode == EReviewMode.Fitin,
					  m_GuideCtlParam.eLoupeLockStatus);								// 最初の要求時はFitIn画像なので、teFitInRequestを保持する。画像再表示すると倍率が変更になる場合があるため。

		// 機能プレビューの結果、アスペクト「全て表示」相当が選択されている場合はm_bFullResModeでプレビューを表示
		m_bFullResMode = (m_bFullResMode ? m_bFullResMode :
			 (frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).IsVisible && m_AdjustParam.uiDevelopingDesignation ==
			 1));

		///////////// Memo  ///////////////////
		// 現状(2012/11/20)、以下パラメータを使用し  PreviewFilter内にてプレビュー処理を制御している
		// m_AdjustParam.uTrimmingLeft, m_AdjustParam.uTrimmingTop, m_AdjustParam.uTrimmingRight, m_AdjustParam.uTrimmingBottom
		// m_item.imageFileInfoItem.imageFileInfo.DataFormat

		// 最初のアンシャープ要求
		m_MP.getEditImage(E_RPEventID.PPID_FIRST,
						  m_AdjustParam.clone(),
						  m_item.imageFileInfoItem.imageFileInfo,
						  ProgressBarCallBack,
						  (IntPtr)_gchSelf,
						  ImageEditEndCallBack,
						  IntPtr.Zero,
						  m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpLensInfo,
						  m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].rcInputImagePixel,
						  filterMode,
						  ref clsAutoAdjustmentParameters,
						  this);

		//プレビュー画像の表示
		//***********************
		m_AdjustParam.ulFieldPresents0 = 0;
		// These field-present flag words are zeroed only after getEditImage has been handed its
		// own clone of the parameters.
		m_AdjustParam.ulFieldPresents1 = 0;
		m_AdjustParam.ulFieldPresents2 = 0;
		m_AdjustParam.ulFieldPresents3 = 0;
		m_AdjustParam.ulFieldPresents4 = 0;
		m_AdjustParam.ulFieldPresents5 = 0;
	}

	private Size getPreviewImageSize(int iW, int iH, bool bForceFit = false)
	{
		// Delegates to the picture box, passing the force-fit flag through unchanged.
		return pictureBox.getPreviewImageSize(iW, iH, bForceFit);
	}

	public void UpdateReviewBarItemInfo()
	{
		//FileNameは画像処理の時点で作成するのに時間がかかるのでこのタイミングで取得
		string itemString = FuncPhotoInfo.GetItemString(m_item, true);
		// The tooltip and the label text show the same string.
		lblFileInfo.ToolTip = itemString;
		lblFileInfo.Text = itemString;
	}

	public void updateBtnStatus(LanveNor.Manager.DownloadManager.DownloadManager.UPDATE_APP _mode)
	{
		// The mode is set before updateBtnRv so that the button refresh sees the new value.
		frmToolStripTop.UpdateMode = _mode;
		frmToolStripTop.updateBtnRv();
	}

	private void item_valueChanged(object sender, EventArgs e)
	{
		// The display update runs whether or not the process mode changed.
		IsChangeProcessMode();

		UpdateDisplayChanged();
	}

	/// <summary>
	/// SLD対応
	/// 指定されたウィンドウの処理モード（カラー／モノクローム）の情報を変更する。
	/// </summary>
	/// <returns>モードの変更が行われたかどうか</returns>
	public bool IsChangeProcessMode()
	{
		// Acts only once the window status has reached E_RVST_CHANGE_END and the current mode
		// disagrees with the item's Mono flag. E_SPPA with Mono set counts as a mismatch, and so
		// does E_W without it.
		if (E_RevWindowStatus.E_RVST_CHANGE_END <= m_eRevWindowSts)
		{
			//X3Fはカラー／モノクローム変更なし。DNGはドライブ毎にモードが異なるのでFileTypeで判断する。
			if (((m_AdjustParam.eProcessMode == EProcessMode.E_W) && (!m_item.Mono)) ||
				((m_AdjustParam.eProcessMode == EProcessMode.E_SPPA) && (m_item.Mono)))
			{
				// Only the last active window applies the change, and only for the four DORTANEX
				// and DNG types. For every other case the method returns false.
				if (LastActive == this)
				{
					//X3Fはカラー／モノクローム変更なし。DNGはドライブ毎にモードが異なるのでFileTypeで判断する。
					if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_RAW_DORTANEX ||
						m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_FRAME_DORTANEX ||
						m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_RAW_DNG ||
						m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_FRAME_DNG)
					{
						AdjustChangeParam data = new AdjustChangeParam();
						// Sends 1 for monochrome and 0 for colour, routed through
						// AdjustPaletteParamChanged with the current ruler-inline position used as
						// the parameter id.
						data.usValue = (ushort)(m_item.Mono == true ? 1 : 0);
						AdjustPaletteParamChanged((EAdjustmentParameters)m_iRulerInLinePos, data);
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// These read-only properties report current display and panel state straight from the picture
	/// box, guide parameters and show/hide flags.
	/// </summary>
	public bool IsDisplayLoupe => pictureBox.LoupeMode == ELoupeMode.E_LOUPE_MODE_ON;

	public bool IsDisplayRuler => pictureBox.RulersVisible;

	public bool IsDisplayWarning => m_GuideCtlParam.bWarning;

	public bool IsShowAdjustPanel => m_bShowHideAdjust;
	public bool IsShowGuidePanel => m_bShowHideGuide;
}
