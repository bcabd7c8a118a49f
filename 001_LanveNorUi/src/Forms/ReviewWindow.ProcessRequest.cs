/*
 * Builds image-processing requests for a review window and keeps its toolbar and scroll position
 * in step with them. Each request path picks a developing designation and an output width and
 * height for the adjustment parameters. The choice depends on the loupe state, the review mode
 * (fit-in or zoom), the file type and data format, and the full-resolution flag. The result goes
 * to m_MP.getEditImage together with this window's entry in reviewWindowInfoItemArray.
 * CalcuImageSize is the size rule every path shares. The picker path zeroes m_AdjustParam's
 * presence masks after sending, so the next request carries only the fields it marks again.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using Common;
using Common_MAUI;
using CoreGraphics;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using LanveNor.Common;
using LanveNor.Common.Value;
using LanveNor.CustomTextItem;
using LanveNor.Main;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.HistgramManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PaletteManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Controls;
using LanveNor.Ui.Extensions;
using Window = Microsoft.Maui.Controls.Window;
using Point = Microsoft.Maui.Graphics.Point;
using Size = Microsoft.Maui.Graphics.Size;
using Rect = Microsoft.Maui.Graphics.Rect;

namespace LanveNor.Ui.Forms
{
	public partial class ReviewWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
	{
		/// <summary>
		/// Centres the image in its scroll view after the displayed size changes. Example: a frame
		/// 800 wide, a pixel width of 1000 and magnification 1.0 give necessaryWidth 1000 and setX
		/// = (1000 - 800) / 2 = 100.
		/// </summary>
		private void updateScroll_AfterChangeAspectRatio()
		{
			ScrollView enclosingScrollView = this.pictureBox.EnclosingScrollView;
			Rect _frame = enclosingScrollView.Frame;
			double necessaryWidth = (this.pictureBox.PixelSize.Width * this.pictureBox.Magnification); // 縦表示で横に長い画像表示の時に、後の処理で横にスクロールを設定するためのY値
			double necessaryHeight = (this.pictureBox.PixelSize.Height * this.pictureBox.Magnification); // 横表示で縦に長い画像表示の時に、後の処理で縦にスクロールを設定するためのX値
			double setX = 0.0;
			double setY = 0.0;
			// SetScrolledPosition is called only when at least one axis overflows the frame; if
			// both fit, the current scroll position is left alone. An axis that fits is passed as
			// 0 because setX and setY start at 0.
			if (_frame.Width < necessaryWidth || _frame.Height < necessaryHeight)
			{
				// 縦に長い画像でウィンドウより画像が長い場合、横にスクロールさせる
				if (_frame.Width < necessaryWidth)
				{
					setX = (necessaryWidth - _frame.Width) / 2;
				}
				// 横に長い画像でウィンドウより画像が長い場合、縦にスクロールさせる
				if (_frame.Height < necessaryHeight)
				{
					setY = (necessaryHeight - _frame.Height) / 2;
				}
				enclosingScrollView.SetScrolledPosition(setX, setY);
			}
		}

		/// <summary>
		/// Sends a request only for PSD, TIFF, DNG and DNG_FILE files, and only while m_MP.isQuick
		/// is true; otherwise it returns without touching any state.
		/// </summary>
		private void getEditImageRequestQuick(E_RPEventID eID)
		{
			if (this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.PSD ||
				this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TIFF ||
				this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
				this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG_FILE)
			{
				if (!this.m_MP.isQuick)
				{
					return;
				}

				Console.WriteLine("@@@@@@@@@@@ getEditImageRequestQuick !!!!!!!!!!!");
				this.pictureBox.ScrollPointAfterAspectRatioChanged = Point.Zero;
				var _imageSize = this.pictureBox.PixelSize;
				// The size is based on the picture box's pixel size and reduced by CalcuImageSize.
				// The ushort casts drop fractions, and sizes must stay within 0–65535.
				_imageSize = this.CalcuImageSize((NFloat)_imageSize.Width, (NFloat)_imageSize.Height);
				// Width and height are written into m_AdjustParam itself, so they remain there
				// after this request for later requests to build on.
				this.m_AdjustParam.usWidth = (ushort)_imageSize.Width;
				this.m_AdjustParam.usHeight = (ushort)_imageSize.Height;
				// The designation is overridden on the clone and not on m_AdjustParam, so the
				// stored parameters keep their own uiDevelopingDesignation.
				var _paramAdjustmentParam = this.m_AdjustParam.clone();
				_paramAdjustmentParam.uiDevelopingDesignation = 9;
				// ManageNumber is 1-based here: window 1 reads element 0 of
				// reviewWindowInfoItemArray, so ManageNumber must be at least 1.
				this.m_MP.getEditImage(eID,
									   _paramAdjustmentParam,
									   this.m_item.imageFileInfoItem.imageFileInfo,
									   new funcPtrPercentage(ReviewWindow.ProgressBarCallBack),
									   GCHandle.ToIntPtr(this._gchSelf),
									   new MainProcess.funcImageEditEndPtr(this.ImageEditEndCallBack),
									   this.m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[this.ManageNumber - 1].cpInputImage,
									   this.m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[this.ManageNumber - 1].cpLensInfo,
									   this.m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[this.ManageNumber - 1].rcInputImagePixel,
									   this,
									   this.rvToolController.FilterMode
									   );
				// m_QuickAdjustParam is filled by the decision_B paths of the picker request; it
				// is cleared once this request has been sent.
				this.m_QuickAdjustParam = null;
			}
		}

		/// <summary>
		/// Does nothing unless the window status is CMP_DECISON and no loupe lock is active. When
		/// full-resolution mode is on, or the full-resolution button is hidden, it enables the 1:1,
		/// fit-in, loupe and zoom controls. Otherwise, if the full-resolution button is enabled, it
		/// disables them.
		/// </summary>
		public void UpdateFullResStatus()
		{
			if (m_eRevWindowSts != E_RevWindowStatus.CMP_DECISON)
			{
				return;
			}

			if (IsLoupeLocking)
			{
				return;
			}

			// 拡大モード時(フルレゾボタン有効時)の標準表示/実視認モードボタン有効化処理
			if (this.m_bFullResMode || (!this.frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).IsVisible))
			{
				this.frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_1_1).Enabled = true;
				this.frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FITIN).Enabled = true;
				this.frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).Enabled = true;
				this.frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN).Enabled = true;
				// The image loupe controller follows the loupe button's current State instead of
				// being forced on.
				this.frmToolStripTop.ImageLoupeController().Enabled(this.frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_LOUPE).State);

				this.frmToolStripTop.ImageZoomRController().Enabled(true);
				this.frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_LOUPE).Enabled = true;

				// 実視認ユーザー定義拡大率時
				if (this.pictureBox.LoupeMode == ELoupeMode.E_LOUPE_MODE_OFF)
				{
					// This overrides the enable set a few lines above, so with the loupe off the
					// loupe step control stays disabled.
					this.frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).Enabled = false;
				}
			}
			// 標準表示/ループモードを無効化しているとき、フルレゾボタンが有効ならもう一度無効化する。
			else if (this.frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).Enabled)
			{
				this.frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_1_1).Enabled = false;
				this.frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FITIN).Enabled = false;
				this.frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN).Enabled = false;
				this.frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_LOUPE).Enabled = false;
			}

			// フルレゾボタン有効化処理
			this.frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).Enabled = this.ValidateToolbarItem(CtmToolStrip.ECommands.BUTTONID_FULLRES);

		}

		/// <summary>
		/// Changes param only for CHG_SCALING events or when loupe lock status is COMPLETE; for any
		/// other case param is returned untouched. Because param is passed by ref, the caller can
		/// point it at a backup set of parameters, as setRequestProcessEventBuckUpOnRequesting does
		/// with m_AdjustParamBackup.
		/// </summary>
		private void setRequestProcessImageSize(ref ClassAdjustmentParameters param, E_RPEventID eId)
		{
			if (eId == E_RPEventID.CHG_SCALING || m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.COMPLETE)
			{

				// ループ表示ルーペロック表示か、
				if ((m_mouseSts == MOUSE_STS.UP && ELoupeMode.E_LOUPE_MODE_ON == pictureBox.LoupeMode) || (this.IsLoupeLocking))
				{
					// In the loupe branch, a COMPLETE lock selects LOUPELOCK and any other lock
					// status selects LOUPE. Width and height are then flagged as present and set
					// to the fixed preview size.
					if (m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.COMPLETE)
					{

						// ロック
						param.uiDevelopingDesignation = HistgramManager.DesignationOfDevelopment.LOUPELOCK;
					}
					else
					{

						// プレビュー定義
						param.uiDevelopingDesignation = HistgramManager.DesignationOfDevelopment.LOUPE;
					}

					param.ulFieldPresents0 |= ClassAdjustmentParameters.OFFSET_WIDTH;
					param.ulFieldPresents0 |= ClassAdjustmentParameters.OFFSET_HEIGHT;
					param.usWidth = (ushort)DNG_FRAME_FIX_PREVIEW_WIDTH;
					param.usHeight = (ushort)DNG_FRAME_FIX_PREVIEW_WIDTH;
				}

				else
				{
					// ループ表示(ルーペロック中 / マウスDown中ではない)

					// 処理開始指定(uiDevelopingDesignation)に表示ズーム指定があって
					//  場合はズーム指定とする
					//  その他                              実視認とする (uiFitParamSpecifiedToZoomBitPosは 1 固定で実装している)
					// Width , Heightは全て更新->だと描画？の問題あり 普段の場合も通常通り更新する様に変更2015/9/18
					switch (param.uiDevelopingDesignation)
					{
						// Only the zoom-type, BACKWARD_ORG and ZOOM_UP_1_DEFAULT designations are
						// rewritten; any other designation matches no case and keeps its value.
						// The tests run in this order: CHG_ASPECT, CHG_IMAGE_SIZE, TIFF or PSD,
						// full-resolution mode, then a file open in a non-fit-in mode with the
						// full-resolution button visible. If none applies, the designation becomes
						// DEFAULT.
						case HistgramManager.DesignationOfDevelopment.ZOOM_UP_2:
						case HistgramManager.DesignationOfDevelopment.ZOOM_1:
						case HistgramManager.DesignationOfDevelopment.ZOOM_UP_1:
						case HistgramManager.DesignationOfDevelopment.ZOOM_DOWN_1:
						case HistgramManager.DesignationOfDevelopment.ZOOM_UP_OTHER:
						case HistgramManager.DesignationOfDevelopment.ZOOM_DOWN_OTHER:
						case HistgramManager.DesignationOfDevelopment.BACKWARD_ORG:
						case HistgramManager.DesignationOfDevelopment.ZOOM_UP_1_DEFAULT:
							if (eId == E_RPEventID.CHG_ASPECT)
							{
								param.uiDevelopingDesignation = HistgramManager.DesignationOfDevelopment.ZOOM_UP_OTHER;
								break;
							}
							else if (eId == E_RPEventID.CHG_IMAGE_SIZE)
							{
								// For image-size changes the current rate comes from
								// getRatioMagnificationBeforeDecision, using the measure-display
								// flag derived from the Exif info. decision_A then rewrites param
								// in place.
								double nowRate = pictureBox.getRatioMagnificationBeforeDecision(param, isDisplayMedesureParam(this.m_item.imageFileInfoItem.imageFileInfo.ExifInfo));
								this.m_MP.decision_A(nowRate, this.m_item.imageFileInfoItem.imageFileInfo, ref param, false, this.isZoomReviewMode(), false);
								break;
							}
							else if (this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TIFF ||
									 this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.PSD)
							{
								// TIFF and PSD use the same decision, but pass false instead of
								// the Exif-derived flag.
								double nowRate = pictureBox.getRatioMagnificationBeforeDecision(param, false);
								this.m_MP.decision_A(nowRate, this.m_item.imageFileInfoItem.imageFileInfo, ref param, false, this.isZoomReviewMode(), false);
								break;
							}
							else if (this.m_bFullResMode)
							{

								param.uiDevelopingDesignation = HistgramManager.DesignationOfDevelopment.ZOOM_1;
								break;
							}
							else if ((frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).IsVisible) &&
									 (eId == E_RPEventID.FILE_OPEN) &&
									 (m_mode != EReviewMode.Fitin))
							{

								// ファイル切り替え後に拡大モードの場合フルレゾ表示する。
								param.uiDevelopingDesignation = HistgramManager.DesignationOfDevelopment.ZOOM_1;
								// Setting the flag here means later requests for this window take
								// the full-resolution case above without the file-open test.
								this.m_bFullResMode = true;
								break;
							}
							else
							{
								param.uiDevelopingDesignation = HistgramManager.DesignationOfDevelopment.DEFAULT;
							}



							break;
					}

				}
				// ループ表示、ルーペロック表示、ルーペロック確定の場合はルーペロック領域はOFF
				param.rcLoupeLockImagePixel.top = -1;
				param.rcLoupeLockImagePixel.left = -1;
				param.rcLoupeLockImagePixel.right = -1;
				param.rcLoupeLockImagePixel.bottom = -1;

				// The base size is the picture box's pixel size, or the trimming rectangle when
				// the capability has a trimming mode above 0. Example: trimming 100–1100
				// horizontally and 50–850 vertically gives 1000 x 800, or 800 x 1000 when
				// IsSizeRotate is true.
				var _imageSize = this.pictureBox.PixelSize;
				var _isSizeRotate = BusinessLogic.IsSizeRotate(this.m_item.imageFileInfoItem.imageFileInfo);
				// A null m_capability skips trimming and keeps the pixel size.
				if (m_capability != null && 0 < m_capability.usTrimmingMode)
				{
					if (!_isSizeRotate)
					{
						_imageSize = new Size(param.usTrimmingRight - param.usTrimmingLeft, param.usTrimmingBottom - param.usTrimmingTop);
					}
					else
					{
						_imageSize = new Size(param.usTrimmingBottom - param.usTrimmingTop, param.usTrimmingRight - param.usTrimmingLeft);
					}
				}
				_imageSize = this.CalcuImageSize((float)_imageSize.Width, (float)_imageSize.Height);

				// This also runs after the loupe branch, so the computed size replaces the fixed
				// preview size whenever they differ. A presence bit is set only for a dimension
				// whose value actually changes.
				if (param.usWidth != (ushort)_imageSize.Width)
				{
					param.ulFieldPresents0 |= ClassAdjustmentParameters.OFFSET_WIDTH;
					param.usWidth = (ushort)_imageSize.Width;
				}
				if (param.usHeight != (ushort)_imageSize.Height)
				{
					param.ulFieldPresents0 |= ClassAdjustmentParameters.OFFSET_HEIGHT;
					param.usHeight = (ushort)_imageSize.Height;
				}

			}
		}

		/// <summary>
		/// Returns the processing size for a given image size and never enlarges it. In fit-in mode
		/// the ratio is the smaller of view width / width and view height / height. Example: a view
		/// of 800 x 600 and an image of 4000 x 3000 give ratios 0.2 and 0.2, so the result is 800 x
		/// 600. A ratio of 1 or more keeps the input size.
		/// </summary>
		private Size CalcuImageSize(NFloat width, NFloat height)
		{
			Size _result = Size.Zero;
			float _ratio = 0.0f;
			if (this.m_mode == EReviewMode.Fitin)
			{
				// 画像の大きさが実視認の時に、実視認サイズを処理のwidthとheightにする為に実視認ratioを計算
				Size _viewSize = this.pictureBox.getFrameSize();
				// The division is floating point, so a zero width or height gives an infinite
				// ratio instead of an exception. If both are zero the ratio is infinite, and the
				// result is 0 x 0.
				_ratio = Math.Min((float)_viewSize.Width / (float)width, (float)_viewSize.Height / (float)height);
				if (_ratio >= 1.0f)
				{
					_result = new Size(width, height);
				}
				else
				{
					_result = new Size(width * _ratio, height * _ratio);
				}
			}
			else
			{
				// In any mode other than fit-in the picture box magnification is the ratio. For
				// example, 0.5 halves both sides, while 2.0 keeps the input size.
				_ratio = this.pictureBox.Magnification;
				if (_ratio >= 1.0f)
				{
					_result = new Size(width, height);
				}
				else
				{
					_result = new Size(width * _ratio, height * _ratio);
				}
			}
			// If either side exceeds the original image size, the whole original size replaces the
			// result, including a side that was smaller.
			if (this.pictureBox.OrgImageSize.Width < _result.Width || this.pictureBox.OrgImageSize.Height < _result.Height)
			{
				_result = this.pictureBox.OrgImageSize;
			}
			return _result;
		}

		/// <summary>
		/// Proceeds only when lastActiveWindowNo is 0 or equals this window's ManageNumber. It
		/// resets the tools to untitled, chooses the designation and size, fills the window ID,
		/// cancel callback and GPU settings, and sends a clone with the picker type and position.
		/// Finally it zeroes the presence masks.
		/// </summary>
		private void getEditImageRequestWithPicker(E_SELF_ADJ eType, ushort usPositionX, ushort usPositionY)
		{
			if (m_MP.reviewWindowInfoManagement.lastActiveWindowNo != 0 && m_MP.reviewWindowInfoManagement.lastActiveWindowNo != ManageNumber)
			{
				return;
			}
			this.pictureBox.ScrollPointAfterAspectRatioChanged = Point.Zero;
			// The tool reset runs before any designation is chosen, so the palette controller is
			// updated even if the request settles on DEFAULT.
			confirmRvToolsUntitled();

			//処理開始指定がズーム指定かつフィットインに戻したとき
			if (m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.COMPLETE
				|| (m_mouseSts == MOUSE_STS.UP && ELoupeMode.E_LOUPE_MODE_ON == pictureBox.LoupeMode))
			{
				//ループ表示の場合はloupe表示
				if (m_GuideCtlParam.eLoupeLockStatus != E_LOUPELOCK_STATUS.DISABLE
					&& m_GuideCtlParam.eLoupeLockStatus != E_LOUPELOCK_STATUS.ENABLE)
				{

					// ロック
					m_AdjustParam.uiDevelopingDesignation = HistgramManager.DesignationOfDevelopment.LOUPELOCK;
					// The lock rectangle is m_LoupeRect rounded to whole pixels, with right = X +
					// Width and bottom = Y + Height. Example: X 10.4 and Width 200.6 give left 10,
					// right 211 and usWidth 201.
					m_AdjustParam.rcLoupeLockImagePixel.top = (int)Math.Round(m_LoupeRect.Y);
					m_AdjustParam.rcLoupeLockImagePixel.left = (int)Math.Round(m_LoupeRect.X);
					m_AdjustParam.rcLoupeLockImagePixel.right = (int)Math.Round(m_LoupeRect.X + m_LoupeRect.Width);
					m_AdjustParam.rcLoupeLockImagePixel.bottom = (int)Math.Round(m_LoupeRect.Y + m_LoupeRect.Height);
					m_AdjustParam.ulFieldPresents0 |= ClassAdjustmentParameters.OFFSET_WIDTH;
					m_AdjustParam.ulFieldPresents0 |= ClassAdjustmentParameters.OFFSET_HEIGHT;
					m_AdjustParam.usWidth = (ushort)Math.Round(this.m_LoupeRect.Width);
					m_AdjustParam.usHeight = (ushort)Math.Round(this.m_LoupeRect.Height);
				}
				else
				{
					//ループ表示以外
					if (this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
						this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG_FILE)
					{
						// DNG files are switched to DNG_JPEG_FILE_DATA so they pass the format
						// test below. After the decision they are set to NORMAL, whatever the
						// format was before.
						this.m_item.imageFileInfoItem.imageFileInfo.DataFormat = (uint)eDngFileDataFormatType.DNG_JPEG_FILE_DATA;
					}

					uint _dataFormat = this.m_item.imageFileInfoItem.imageFileInfo.DataFormat;
					if (_dataFormat == (uint)eDngFileDataFormatType.FOVEON ||
						_dataFormat == (uint)eDngFileDataFormatType.FOVEON_A ||
						_dataFormat == (uint)eDngFileDataFormatType.FOVEON_B ||
						_dataFormat == (uint)eDngFileDataFormatType.FOVEON_C ||
						_dataFormat == (uint)eDngFileDataFormatType.FOVEON_D ||
						_dataFormat == (uint)eDngFileDataFormatType.FOVEON_E ||
						_dataFormat == (uint)eDngFileDataFormatType.FOVEON_F ||
						_dataFormat == (uint)eDngFileDataFormatType.FOVEON_G ||
						_dataFormat == (uint)eDngFileDataFormatType.DNG_JPEG_FILE_DATA)
					{
						// MAKE_SMAALL_IMAGE is chosen only in zoom mode, with a picker mode other
						// than MODE_NORMAL and a magnification above
						// RevWindowPreference.iLoupeScale.
						if (isZoomReviewMode() && m_GuideCtlParam.ePickerMode != E_PickerMode.MODE_NORMAL && pictureBox.Magnification > RevWindowPreference.iLoupeScale)
						{
							Size _imageSize = this.pictureBox.PixelSize;
							_imageSize = this.CalcuImageSize((float)_imageSize.Width, (float)_imageSize.Height);
							this.m_AdjustParam.uiDevelopingDesignation = HistgramManager.DesignationOfDevelopment.MAKE_SMAALL_IMAGE;
							this.m_AdjustParam.usWidth = (ushort)_imageSize.Width;
							this.m_AdjustParam.usHeight = (ushort)_imageSize.Height;
						}

						// decision_A works on a clone sized by CalcuImageSize. Only the resulting
						// designation is copied back, so m_AdjustParam's width and height are not
						// changed by it.
						if (m_AdjustParam.uiDevelopingDesignation != HistgramManager.DesignationOfDevelopment.MAKE_SMAALL_IMAGE)
						{

							double nowRate = pictureBox.getRatioMagnification();
							//実視認 / ズーム指定の決定
							Size _imageSize = this.pictureBox.PixelSize;
							_imageSize = this.CalcuImageSize((float)_imageSize.Width, (float)_imageSize.Height);
							ClassAdjustmentParameters _paramAdjustmentParam = this.m_AdjustParam.clone();
							_paramAdjustmentParam.usWidth = (ushort)_imageSize.Width;
							_paramAdjustmentParam.usHeight = (ushort)_imageSize.Height;
							this.m_MP.decision_A(nowRate, this.m_item.imageFileInfoItem.imageFileInfo, ref _paramAdjustmentParam, false, this.isZoomReviewMode(), false);
							m_AdjustParam.uiDevelopingDesignation = _paramAdjustmentParam.uiDevelopingDesignation;
						}
						else
						{
							//倍率指定の決定
							ScrollView enclosingScrollView = this.pictureBox.EnclosingScrollView;
							float ratio = this.pictureBox.Magnification;
							// The scroll offset and frame size are converted from view units to
							// image pixels by dividing by the magnification, then truncated to
							// int. Example: ScrollX 400 with ratio 2 gives X 200, and a frame 800
							// wide gives width 400.
							Rect _frame = new Rect(enclosingScrollView.ScrollX / ratio, enclosingScrollView.ScrollY / ratio, enclosingScrollView.Frame.Size.Width / ratio, enclosingScrollView.Frame.Size.Height / ratio);
							Rectangle scrollFrame = new Rectangle((int)_frame.X, (int)_frame.Y, (int)_frame.Width, (int)_frame.Height);

							double nowRate = pictureBox.getRatioMagnification();
							m_MP.decision_B(ratio, scrollFrame, ref m_AdjustParam, false, this.isDisplayMedesureParam(this.m_item.imageFileInfoItem.imageFileInfo.ExifInfo)); // 切取情報の可能性もあるので、切出し無しで倍率を決定する->ズームツールで非表示を選択したときに当る
							m_QuickAdjustParam = m_AdjustParam.clone(); //Optimaへの切り替え時はパラメータ変更イベントが未通知の確定情報を引き継ぐ
						}
						if (this.m_item.imageFileInfoItem.imageFileInfo.DataFormat == (uint)eDngFileDataFormatType.DNG_JPEG_FILE_DATA)
						{
							this.m_item.imageFileInfoItem.imageFileInfo.DataFormat = (uint)eDngFileDataFormatType.NORMAL;
						}
					}
					else if (this.m_bFullResMode)
					{
						m_AdjustParam.uiDevelopingDesignation = HistgramManager.DesignationOfDevelopment.ZOOM_1;
					}
					else
					{
						m_AdjustParam.uiDevelopingDesignation = HistgramManager.DesignationOfDevelopment.DEFAULT;
					}

					// Every designation except MAKE_SMAALL_IMAGE gets these reset zoom values. A
					// small-image request keeps the zoom rectangle and display ratio that
					// decision_B wrote into m_AdjustParam.
					if (m_AdjustParam.uiDevelopingDesignation != HistgramManager.DesignationOfDevelopment.MAKE_SMAALL_IMAGE)
					{
						//ズーム逆写像 / スクロール逆写像下のみ有効
						m_AdjustParam.usZoomDisplayLeft = 65535;
						m_AdjustParam.usZoomDisplayRight = 0;
						m_AdjustParam.usZoomDisplayTop = 65535;
						m_AdjustParam.usZoomDisplayBottom = 0;
						m_AdjustParam.usZoomLeft = 65535;
						m_AdjustParam.usZoomRight = 0;
						m_AdjustParam.usZoomTop = 65535;
						m_AdjustParam.usZoomBottom = 0;
						m_AdjustParam.srDisplayRatio.slDen = int.MaxValue;	//ズーム表示の見た目の倍率：分母
						m_AdjustParam.srDisplayRatio.slNum = int.MaxValue;	//ズーム表示の見た目の倍率：分子
					}

					// ループ表示、ルーペロック表示、ルーペロック確定以外のときはループ表示領域はOFF
					m_AdjustParam.rcLoupeLockImagePixel.top = -1;
					m_AdjustParam.rcLoupeLockImagePixel.left = -1;
					m_AdjustParam.rcLoupeLockImagePixel.right = -1;
					m_AdjustParam.rcLoupeLockImagePixel.bottom = -1;
					//width, heightは全て更新
					Size imageSize = this.pictureBox.PixelSize;
					imageSize = this.CalcuImageSize((float)imageSize.Width, (float)imageSize.Height);
					// For MAKE_SMAALL_IMAGE the width and height presence bits are cleared. For
					// other designations they are set only when a size changed. The size itself is
					// written in both cases.
					if (m_AdjustParam.uiDevelopingDesignation != HistgramManager.DesignationOfDevelopment.MAKE_SMAALL_IMAGE)
					{
						if (m_AdjustParam.usWidth != (ushort)imageSize.Width)
						{
							m_AdjustParam.ulFieldPresents0 |= ClassAdjustmentParameters.OFFSET_WIDTH;
						}
						if (m_AdjustParam.usHeight != (ushort)imageSize.Height)
						{
							m_AdjustParam.ulFieldPresents0 |= ClassAdjustmentParameters.OFFSET_HEIGHT;
						}
					}
					else
					{
						m_AdjustParam.ulFieldPresents0 &= (uint)(~(ClassAdjustmentParameters.OFFSET_WIDTH));
						m_AdjustParam.ulFieldPresents0 &= (uint)(~(ClassAdjustmentParameters.OFFSET_HEIGHT));
					}
					m_AdjustParam.usWidth = (ushort)imageSize.Width;
					m_AdjustParam.usHeight = (ushort)imageSize.Height;
				}
			}
			else
			{
				//決定処理を含む(フィットインに切り替わる時も含む)

				if (this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
					this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG_FILE)
				{
					this.m_item.imageFileInfoItem.imageFileInfo.DataFormat = (uint)eDngFileDataFormatType.DNG_JPEG_FILE_DATA;
				}

				uint _dataFormat = this.m_item.imageFileInfoItem.imageFileInfo.DataFormat;
				if (_dataFormat == (uint)eDngFileDataFormatType.FOVEON ||
					_dataFormat == (uint)eDngFileDataFormatType.FOVEON_A ||
					_dataFormat == (uint)eDngFileDataFormatType.FOVEON_B ||
					_dataFormat == (uint)eDngFileDataFormatType.FOVEON_C ||
					_dataFormat == (uint)eDngFileDataFormatType.FOVEON_D ||
					_dataFormat == (uint)eDngFileDataFormatType.FOVEON_E ||
					_dataFormat == (uint)eDngFileDataFormatType.FOVEON_F ||
					_dataFormat == (uint)eDngFileDataFormatType.FOVEON_G ||
					_dataFormat == (uint)eDngFileDataFormatType.DNG_JPEG_FILE_DATA)
				{
					if (isZoomReviewMode() && m_GuideCtlParam.ePickerMode != E_PickerMode.MODE_NORMAL && pictureBox.Magnification > RevWindowPreference.iLoupeScale)
					{
						Size _imageSize = this.pictureBox.PixelSize;
						_imageSize = this.CalcuImageSize((float)_imageSize.Width, (float)_imageSize.Height);
						this.m_AdjustParam.uiDevelopingDesignation = HistgramManager.DesignationOfDevelopment.MAKE_SMAALL_IMAGE;
						this.m_AdjustParam.usWidth = (ushort)_imageSize.Width;
						this.m_AdjustParam.usHeight = (ushort)_imageSize.Height;
					}

					if (m_AdjustParam.uiDevelopingDesignation != HistgramManager.DesignationOfDevelopment.MAKE_SMAALL_IMAGE)
					{

						double nowRate = pictureBox.getRatioMagnification();
						//実視認 / ズーム指定の決定
						Size _imageSize = this.pictureBox.PixelSize;
						_imageSize = this.CalcuImageSize((float)_imageSize.Width, (float)_imageSize.Height);
						ClassAdjustmentParameters _paramAdjustmentParam = this.m_AdjustParam.clone();
						_paramAdjustmentParam.usWidth = (ushort)_imageSize.Width;
						_paramAdjustmentParam.usHeight = (ushort)_imageSize.Height;
						this.m_MP.decision_A(nowRate, this.m_item.imageFileInfoItem.imageFileInfo, ref _paramAdjustmentParam, false, this.isZoomReviewMode(), false);
						m_AdjustParam.uiDevelopingDesignation = _paramAdjustmentParam.uiDevelopingDesignation;
					}
					else
					{
						//倍率指定の決定
						ScrollView enclosingScrollView = this.pictureBox.EnclosingScrollView;
						float ratio = this.pictureBox.Magnification;
						Rect _frame = new Rect(enclosingScrollView.ScrollX / ratio, enclosingScrollView.ScrollY / ratio, enclosingScrollView.Frame.Size.Width / ratio, enclosingScrollView.Frame.Size.Height / ratio);
						Rectangle scrollFrame = new Rectangle((int)_frame.X, (int)_frame.Y, (int)_frame.Width, (int)_frame.Height);

						double nowRate = pictureBox.getRatioMagnification();
						m_MP.decision_B(ratio, scrollFrame, ref m_AdjustParam, false, this.isDisplayMedesureParam(this.m_item.imageFileInfoItem.imageFileInfo.ExifInfo)); // 切取情報の可能性もあるので、切出し無しで倍率を決定する->ズームツールで非表示を選択したときに当る
						m_QuickAdjustParam = m_AdjustParam.clone(); //Optimaへの切り替え時はパラメータ変更イベントが未通知の確定情報を引き継ぐ
					}

					if (this.m_item.imageFileInfoItem.imageFileInfo.DataFormat == (uint)eDngFileDataFormatType.DNG_JPEG_FILE_DATA)
					{
						this.m_item.imageFileInfoItem.imageFileInfo.DataFormat = (uint)eDngFileDataFormatType.NORMAL;
					}
				}
				else if (this.m_bFullResMode)
				{
					m_AdjustParam.uiDevelopingDesignation = HistgramManager.DesignationOfDevelopment.ZOOM_1;
				}
				else
				{
					m_AdjustParam.uiDevelopingDesignation = HistgramManager.DesignationOfDevelopment.DEFAULT;
				}

				if (m_AdjustParam.uiDevelopingDesignation != HistgramManager.DesignationOfDevelopment.MAKE_SMAALL_IMAGE)
				{
					//ズーム逆写像 / スクロール逆写像下のみ有効
					m_AdjustParam.usZoomDisplayLeft = 65535;
					m_AdjustParam.usZoomDisplayRight = 0;
					m_AdjustParam.usZoomDisplayTop = 65535;
					m_AdjustParam.usZoomDisplayBottom = 0;
					m_AdjustParam.usZoomLeft = 65535;
					m_AdjustParam.usZoomRight = 0;
					m_AdjustParam.usZoomTop = 65535;
					m_AdjustParam.usZoomBottom = 0;
					m_AdjustParam.srDisplayRatio.slDen = int.MaxValue;	//ズーム表示の見た目の倍率：分母
					m_AdjustParam.srDisplayRatio.slNum = int.MaxValue;	//ズーム表示の見た目の倍率：分子
				}

				// ループ表示、ルーペロック表示、ルーペロック確定以外のときはループ表示領域はOFF
				m_AdjustParam.rcLoupeLockImagePixel.top = -1;
				m_AdjustParam.rcLoupeLockImagePixel.left = -1;
				m_AdjustParam.rcLoupeLockImagePixel.right = -1;
				m_AdjustParam.rcLoupeLockImagePixel.bottom = -1;
				//width, heightは全て更新
				Size imageSize = this.pictureBox.PixelSize;
				imageSize = this.CalcuImageSize((float)imageSize.Width, (float)imageSize.Height);
				if (m_AdjustParam.uiDevelopingDesignation != HistgramManager.DesignationOfDevelopment.MAKE_SMAALL_IMAGE)
				{
					if (m_AdjustParam.usWidth != (ushort)imageSize.Width)
					{
						m_AdjustParam.ulFieldPresents0 |= ClassAdjustmentParameters.OFFSET_WIDTH;
					}
					if (m_AdjustParam.usHeight != (ushort)imageSize.Height)
					{
						m_AdjustParam.ulFieldPresents0 |= ClassAdjustmentParameters.OFFSET_HEIGHT;
					}
				}
				else
				{
					m_AdjustParam.ulFieldPresents0 &= (uint)(~(ClassAdjustmentParameters.OFFSET_WIDTH));
					m_AdjustParam.ulFieldPresents0 &= (uint)(~(ClassAdjustmentParameters.OFFSET_HEIGHT));
				}

				m_AdjustParam.usWidth = (ushort)imageSize.Width;
				m_AdjustParam.usHeight = (ushort)imageSize.Height;
			}
			// The window ID comes from ManageNumber, the same 1-based number used to index
			// reviewWindowInfoItemArray.
			m_AdjustParam.usWindowID = (ushort)this.ManageNumber;

			// タップ or タップドラッグ状態時に、処理を中断出来る画面について、必要なパラメータをセットして、コールバックを設定    (javaの実装を参考)
			CancelManager.funcCancelCallBack = this.m_funcCancelCallBack;

			// Binning, GPU use and the saved GPU card are copied from this window's fields on
			// every picker request.
			m_AdjustParam.eBinningSetting = m_eBinningSetting;
			m_AdjustParam.bGPUProcessing = m_bGPUProcessing;
			m_AdjustParam.stSavedGPUCard = m_stGPU;

			// m_AdjustParam.clone() is passed, not m_AdjustParam itself. Unlike the quick request,
			// this overload takes no GCHandle or filter mode, but does take the picker type and
			// position.
			this.m_MP.getEditImage(
			   this.m_AdjustParam.clone(),
			   this.m_item.imageFileInfoItem.imageFileInfo,
			   new funcPtrPercentage(ReviewWindow.ProgressBarCallBack),
			   new MainProcess.funcImageEditEndPtr(this.ImageEditEndCallBack),
			   this.m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[this.ManageNumber - 1].cpInputImage,
			   this.m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[this.ManageNumber - 1].cpLensInfo,
			   this.m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[this.ManageNumber - 1].rcInputImagePixel,
			   eType,
			   usPositionX,
			   usPositionY
			   );

			// Zeroing all six presence masks after sending means the next request starts with no
			// fields flagged and must mark whatever it changes.
			m_AdjustParam.ulFieldPresents0 = 0;
			m_AdjustParam.ulFieldPresents1 = 0;
			m_AdjustParam.ulFieldPresents2 = 0;
			m_AdjustParam.ulFieldPresents3 = 0;
			m_AdjustParam.ulFieldPresents4 = 0;
			m_AdjustParam.ulFieldPresents5 = 0;

		}

		/// <summary>
		/// Recomputes the image size on m_AdjustParamBackup only for the two palette events; all
		/// other events leave the backup untouched. setRequestProcessImageSize acts only for
		/// CHG_SCALING or a COMPLETE loupe lock, so for these events the backup changes only when
		/// the lock is COMPLETE.
		/// </summary>
		private void setRequestProcessEventBuckUpOnRequesting(E_RPEventID eId)
		{
			switch (eId)
			{
			case E_RPEventID.CHG_PALLETE_CONTENT:       // パレットなどの入力値変更
			case E_RPEventID.CHG_PALLETE_PART:              // パレット部品の変更(要求処理中)
				setRequestProcessImageSize(ref m_AdjustParamBackup, eId);  // 表示ズーム情報を算出し、要求定義バックアップに設定
				break;
			}
		}

		private bool isZoomReviewMode()
		{
			// Only Zoom counts; Fitin and any other mode return false.
			return (m_mode == EReviewMode.Zoom);
		}

		// 全`Tools'を`(Untitled)'に
		private void confirmRvToolsUntitled()
		{
			// やっつけ修正QC_00298
			bool _bUpdated = false;
			// The old mode and name are read before anything is reset, to decide whether anything
			// changed. If the filter is already ORIGINAL and the name is already the untitled one,
			// the method returns without updating the palette controller.
			EmFilterMode _theOldMode = this.rvToolController.FilterMode;
			string _theOldOtherName = this.rvToolController.SelectedName;
			if (_theOldMode != EmFilterMode.ORIGINAL)
			{
				this.rvToolController.FilterMode = EmFilterMode.ORIGINAL;
				_bUpdated = true;
			}
			if (_theOldOtherName != CtmRvToolCtrl.kCustomNameNoTitle)
			{
				this.rvToolController.DisplayNameNoTitle();
				_bUpdated = true;
			}
			if (!_bUpdated)
			{
				return;
			}
			// The palette controller receives monochrome or color mode from m_item.Mono, together
			// with the ORIGINAL filter and the untitled name.
			var _mono = (this.m_item.Mono) ? EPaletteProcessMode.E_PROCESS_MODE_MONO : EPaletteProcessMode.E_PROCESS_MODE_COLOR;
			this.m_AdjustPalette1Controller.UpdateRvToolsValue(_mono, EmFilterMode.ORIGINAL, this.rvToolController.eSppaSection, CtmRvToolCtrl.kCustomNameNoTitle);
		}

		/// <summary>
		/// Returns a scroll rectangle for the decision and sets ratio and fit by ref. fit is capped
		/// at 1. The decision ratio is the magnification capped at 1, or fit in fit-in mode.
		/// Example: a 6000 x 4000 base with fit 0.2 gives usWidth 1200, usHeight 800, and half
		/// sizes of 600 and 400.
		/// </summary>
		private Rectangle getParamCallDecision(ref ClassAdjustmentParameters paramAdjustmentParam, ref float ratio, ref float fit)
		{
			{
				ratio = pictureBox.Magnification;
				fit = pictureBox.getRatioMagnification();
				if (fit > 1.0)
					fit = 1.0f;

				float _diecisionRatio = ratio;
				if (_diecisionRatio > 1.0)
					_diecisionRatio = 1.0f;

				if (m_mode == EReviewMode.Fitin)
				{
					_diecisionRatio = fit;
				}

				double wight = m_ImageBaseSizeOffRotateOnAspect.Width / 2 * _diecisionRatio;
				double Height = m_ImageBaseSizeOffRotateOnAspect.Height / 2 * _diecisionRatio;
				paramAdjustmentParam.usWidth = (ushort)(m_ImageBaseSizeOffRotateOnAspect.Width * _diecisionRatio);
				paramAdjustmentParam.usHeight = (ushort)(m_ImageBaseSizeOffRotateOnAspect.Height * _diecisionRatio);
				// The image counts as portrait only when its height is greater than its width; a
				// square keeps the landscape order.
				if (pictureBox.OrgImageSize.Height > pictureBox.OrgImageSize.Width)
				{
					Height = m_ImageBaseSizeOffRotateOnAspect.Width / 2 * _diecisionRatio;
					wight = m_ImageBaseSizeOffRotateOnAspect.Height / 2 * _diecisionRatio;
					paramAdjustmentParam.usHeight = (ushort)(m_ImageBaseSizeOffRotateOnAspect.Width * _diecisionRatio);
					paramAdjustmentParam.usWidth = (ushort)(m_ImageBaseSizeOffRotateOnAspect.Height * _diecisionRatio);
				}


				ScrollView enclosingScrollView = this.pictureBox.EnclosingScrollView;
				Rect _frame = new Rect(enclosingScrollView.ScrollX, enclosingScrollView.ScrollY, enclosingScrollView.Width, enclosingScrollView.Height);
				Rectangle scrollFrame = new Rectangle((int)_frame.X, (int)_frame.Y, (int)_frame.Width, (int)_frame.Height);

				// In fit-in mode the returned ratio becomes fit, so callers receive the ratio used
				// for the frame.
				if (m_mode == EReviewMode.Fitin)
					ratio = fit;

				if (ratio < 1.0)
				{
					scrollFrame.X = (int)(scrollFrame.X * ratio);
					scrollFrame.Y = (int)(scrollFrame.Y * ratio);
					scrollFrame.Width = (int)(scrollFrame.Width * ratio);
					scrollFrame.Height = (int)(scrollFrame.Height * ratio);
				}
				// X and Y are always recomputed as half the scaled size minus half the frame,
				// which centres the rectangle on the image. Example: fit 0.2 and a view of 800 x
				// 600 scale the frame to 160 x 120, giving X = 600 - 80 = 520 and Y = 400 - 60 =
				// 340.
				if (ratio >= 1.0)
				{
					scrollFrame.X = (int)(wight - scrollFrame.Width / ratio / 2);
					scrollFrame.Y = (int)(Height - scrollFrame.Height / ratio / 2);
				}
				else
				{
					scrollFrame.X = (int)(wight - scrollFrame.Width / 2);
					scrollFrame.Y = (int)(Height - scrollFrame.Height / 2);
				}

				return scrollFrame;
			}
		}

		/// <summary>
		/// Returns true as soon as any of the six presence masks has a bit that the tone-curve
		/// parameters lack. Example: 0b0110 against 0b0100 leaves 0b0010, so it returns true. Bits
		/// present only in the tone-curve parameters never count.
		/// </summary>
		private bool isHistogramUpdate(ClassAdjustmentParameters adjustParam)
		{
			if ((adjustParam.ulFieldPresents0 & ~this.m_AdjustParamForToneCurve.ulFieldPresents0) != 0)
			{
				return true;
			}
			if ((adjustParam.ulFieldPresents1 & ~this.m_AdjustParamForToneCurve.ulFieldPresents1) != 0)
			{
				return true;
			}
			if ((adjustParam.ulFieldPresents2 & ~this.m_AdjustParamForToneCurve.ulFieldPresents2) != 0)
			{
				return true;
			}
			if ((adjustParam.ulFieldPresents3 & ~this.m_AdjustParamForToneCurve.ulFieldPresents3) != 0)
			{
				return true;
			}
			if ((adjustParam.ulFieldPresents4 & ~this.m_AdjustParamForToneCurve.ulFieldPresents4) != 0)
			{
				return true;
			}
			if ((adjustParam.ulFieldPresents5 & ~this.m_AdjustParamForToneCurve.ulFieldPresents5) != 0)
			{
				return true;
			}
			return false;
		}
	}
}
