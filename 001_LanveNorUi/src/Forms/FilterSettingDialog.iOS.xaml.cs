/*
 * Edits the list filter through groups of checkboxes: six parent boxes (Mark, MonochromeMark,
 * Lock, Rating, Label, File), each with child boxes for individual values. LoadFilterDialog fills
 * the boxes from two bit masks read through SrvCommon. The first mask carries group and on/off
 * bits, and the second carries per-value rating, label and file type bits. FilterGrayOut and
 * HandleCheckBox keep the children in step with their parent through FitCheckItem, and the All On
 * and All Off buttons set every box at once. AwakeFromNib only sets appearance and subscribes the
 * layout redraw, so it does not touch any checked state.
 */
using Common_MAUI;
using Microsoft.Maui.Controls;
using LanveNor.Common;
using LanveNor.MainProcess;
using LanveNor.Ui;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;
using System;
using Microsoft.Maui;
using Microsoft.Maui.Essentials;
using Microsoft.Maui.Graphics;

namespace LanveNor.Ui.Forms
{
	public partial class FilterSettingDialog : CtmPage4Modal
	{
		//コンストラクタ
		public FilterSettingDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gives every checkbox the unchecked and checked title colors from GlobalConstantsApp and
		/// gives the four buttons their border color.
		/// </summary>
		public void AwakeFromNib()
		{
			Common.Common.WriteLineDebug(" 	FilterSettingDialog_AwakeFromNib 開始");

			// Drawing is deferred to absLayout_HandlerChanged, because the image bases are drawn
			// only once the layout has a platform handler.
			absLayout.HandlerChanged += absLayout_HandlerChanged;
			//ボタンのボーダーカラーを別途設定
			this.ButtonOK.BorderColor = GlobalConstantsApp.ButtonShadowColor;
			this.ButtonCancel.BorderColor = GlobalConstantsApp.ButtonShadowColor;
			this.ButtonAllOn.BorderColor = GlobalConstantsApp.ButtonShadowColor;
			this.ButtonAllOff.BorderColor = GlobalConstantsApp.ButtonShadowColor;

			// ボタンに新しい文字色セット
			Mark.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			Mark.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			MarkOn.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			MarkOn.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			MarkOff.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			MarkOff.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			MonochromeMark.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			MonochromeMark.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			MonochromeOn.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			MonochromeOn.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			MonochromeOff.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			MonochromeOff.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			Lock.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			Lock.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			LockOn.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			LockOn.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			LockOff.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			LockOff.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			Rating.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			Rating.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			RatingNone.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			RatingNone.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			RatingOne.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			RatingOne.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			RatingTwo.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			RatingTwo.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			RatingThree.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			RatingThree.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			RatingFour.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			RatingFour.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			RatingFive.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			RatingFive.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			Label.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			Label.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			LabelRed.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			LabelRed.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			LabelYellow.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			LabelYellow.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			LabelGreen.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			LabelGreen.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			LabelBlue.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			LabelBlue.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			LabelPurple.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			LabelPurple.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			LabelNone.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			LabelNone.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			File.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			File.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			FileX3F.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			FileX3F.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			FileX3I.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			FileX3I.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			FileTIFF.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			FileTIFF.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			FileJPEG.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			FileJPEG.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			FileDNG.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			FileDNG.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			FileAVI.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			FileAVI.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			// The All On and All Off buttons use the same title color pair as the checkboxes, so
			// they look like the rest of the dialog.
			ButtonAllOn.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			ButtonAllOn.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			ButtonAllOff.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			ButtonAllOff.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			Label.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			Label.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			Label.OffStatusTitleColor = GlobalConstantsApp.LabelUnCheckedColor;
			Label.OnStatusTitleColor = GlobalConstantsApp.LabelCheckedColor;

			Common.Common.WriteLineDebug(" 	FilterSettingDialog_AwakeFromNib 終了");
		}

		/// <summary>
		/// Draws the image base of the Mark, Monochrome, Lock and Label boxes and of the six file
		/// type children, once the layout has its handler.
		/// </summary>
		void absLayout_HandlerChanged(object sender, EventArgs e)
		{
			this.Mark.DrawImageBase();
			this.MonochromeMark.DrawImageBase();
			this.Lock.DrawImageBase();

			this.MarkOn.DrawImageBase();
			this.MarkOff.DrawImageBase();

			this.MonochromeOn.DrawImageBase();
			this.MonochromeOff.DrawImageBase();

			this.LockOn.DrawImageBase();
			this.LockOff.DrawImageBase();

			//Label
			this.Label.DrawImageBase();
			this.LabelRed.DrawImageBase();
			this.LabelYellow.DrawImageBase();
			this.LabelGreen.DrawImageBase();
			this.LabelBlue.DrawImageBase();
			this.LabelPurple.DrawImageBase();
			this.LabelNone.DrawImageBase();

			this.FileX3F.DrawImageBase();
			this.FileX3I.DrawImageBase();
			this.FileTIFF.DrawImageBase();
			this.FileJPEG.DrawImageBase();
			this.FileDNG.DrawImageBase();
			this.FileAVI.DrawImageBase();
		}

		public void dialogOk(object sender, EventArgs e)
		{
		}

		public void dialogCancel(object sender, EventArgs e)
		{
			// Closes without reading or storing the state of any box.
			Close();
		}

		/// <summary>
		/// Checks every box in the Mark, Monochrome, Lock, Label and Rating groups directly, then
		/// checks the File parent and lets the file type children follow through FitCheckItem.
		/// </summary>
		public void dialogAllSelect(object sender, EventArgs e)
		{
			// 1.4b
			Common.Common.WriteLineDebug("	FilterSettingDialog_ButtonAllOn call.");

			Mark.IsChecked = true;
			MarkOn.IsChecked = true;
			MarkOff.IsChecked = true;

			MonochromeMark.IsChecked = true;
			MonochromeOn.IsChecked = true;
			MonochromeOff.IsChecked = true;

			Lock.IsChecked = true;
			LockOn.IsChecked = true;
			LockOff.IsChecked = true;

			Label.IsChecked = true;
			LabelRed.IsChecked = true;
			LabelYellow.IsChecked = true;
			LabelGreen.IsChecked = true;
			LabelBlue.IsChecked = true;
			LabelPurple.IsChecked = true;
			LabelNone.IsChecked = true;

			Rating.IsChecked = true;
			RatingNone.IsChecked = true;
			RatingOne.IsChecked = true;
			RatingTwo.IsChecked = true;
			RatingThree.IsChecked = true;
			RatingFour.IsChecked = true;
			RatingFive.IsChecked = true;

			// The file type children are not assigned IsChecked; each passes its own current value
			// together with the now-checked File parent to FitCheckItem.
			File.IsChecked = true;
			FileX3F.FitCheckItem(((bool)FileX3F.IsChecked), ((bool)File.IsChecked));
			FileX3I.FitCheckItem(((bool)FileX3I.IsChecked), ((bool)File.IsChecked));
			FileTIFF.FitCheckItem(((bool)FileTIFF.IsChecked), ((bool)File.IsChecked));
			FileJPEG.FitCheckItem(((bool)FileJPEG.IsChecked), ((bool)File.IsChecked));
			FileDNG.FitCheckItem(((bool)FileDNG.IsChecked), ((bool)File.IsChecked));
			FileAVI.FitCheckItem(((bool)FileAVI.IsChecked), ((bool)File.IsChecked));
		}

		/// <summary>
		/// Mirror of dialogAllSelect: every group box becomes unchecked, and the file type children
		/// go through FitCheckItem with their own value and File's new value of false.
		/// </summary>
		public void dialogAllCancel(object sender, EventArgs e)
		{
			// 1.4b
			Common.Common.WriteLineDebug("	FilterSettingDialog_ButtonAllOff call.");

			Mark.IsChecked = false;
			MarkOn.IsChecked = false;
			MarkOff.IsChecked = false;

			MonochromeMark.IsChecked = false;
			MonochromeOn.IsChecked = false;
			MonochromeOff.IsChecked = false;

			Lock.IsChecked = false;
			LockOn.IsChecked = false;
			LockOff.IsChecked = false;

			Label.IsChecked = false;
			LabelRed.IsChecked = false;
			LabelYellow.IsChecked = false;
			LabelGreen.IsChecked = false;
			LabelBlue.IsChecked = false;
			LabelPurple.IsChecked = false;
			LabelNone.IsChecked = false;

			Rating.IsChecked = false;
			RatingNone.IsChecked = false;
			RatingOne.IsChecked = false;
			RatingTwo.IsChecked = false;
			RatingThree.IsChecked = false;
			RatingFour.IsChecked = false;
			RatingFive.IsChecked = false;

			File.IsChecked = false;
			FileX3F.FitCheckItem(((bool)FileX3F.IsChecked), ((bool)File.IsChecked));
			FileX3I.FitCheckItem(((bool)FileX3I.IsChecked), ((bool)File.IsChecked));
			FileTIFF.FitCheckItem(((bool)FileTIFF.IsChecked), ((bool)File.IsChecked));
			FileJPEG.FitCheckItem(((bool)FileJPEG.IsChecked), ((bool)File.IsChecked));
			FileDNG.FitCheckItem(((bool)FileDNG.IsChecked), ((bool)File.IsChecked));
			FileAVI.FitCheckItem(((bool)FileAVI.IsChecked), ((bool)File.IsChecked));
		}

		/// <summary>
		/// Only a sender named "File" has an effect: each file type child re-runs FitCheckItem with
		/// its own state and the parent's state. Any other name does nothing, and a sender that is
		/// not a CtmCheckBox throws InvalidCastException at the cast.
		/// </summary>
		private void HandleCheckBox(object sender, EventArgs e)
		{
			CtmCheckBox ctmCheckBox = (CtmCheckBox)sender;

			if (ctmCheckBox.Name == "File")
			{
				FileX3F.FitCheckItem(((bool)FileX3F.IsChecked), ((bool)File.IsChecked));
				FileX3I.FitCheckItem(((bool)FileX3I.IsChecked), ((bool)File.IsChecked));
				FileTIFF.FitCheckItem(((bool)FileTIFF.IsChecked), ((bool)File.IsChecked));
				FileJPEG.FitCheckItem(((bool)FileJPEG.IsChecked), ((bool)File.IsChecked));
				FileDNG.FitCheckItem(((bool)FileDNG.IsChecked), ((bool)File.IsChecked));
				FileAVI.FitCheckItem(((bool)FileAVI.IsChecked), ((bool)File.IsChecked));
			}
		}

		/// <summary>
		/// Public entry point that fills the boxes from the stored masks; it assigns IsChecked
		/// directly, so the boxes from InitializeComponent must already exist.
		/// </summary>
		public void LoadFilterDialog()
		{
			// 1.4b
			SetFilterDialogInformation();
		}

		/// <summary>
		/// Each group is decided by its bit in the first mask. Mark, Monochrome and Lock only ever
		/// set boxes to true, so a box that is already checked stays checked. Rating, Label and
		/// File fall back to the second mask when their group bit is clear.
		/// </summary>
		private void SetFilterDialogInformation()
		{
			// 1.4b
			int nFilterSetting1 = SrvCommon.GetFilterSetting1();

			// マーク
			if ((nFilterSetting1 & (int)GlobalConstants.FILTER1_MARK) != 0x00000000)
			{
				// A set group bit checks the parent and both of its children in one step.
				Mark.IsChecked = true;
				MarkOn.IsChecked = true;
				MarkOff.IsChecked = true;
			}
			// マーク
			if ((nFilterSetting1 & (int)GlobalConstants.FILTER1_MARK_ON) != 0x00000000)
			{
				// Example: with FILTER1_MARK_ON set and FILTER1_MARK clear, only MarkOn becomes
				// checked, and Mark and MarkOff keep whatever state they had.
				MarkOn.IsChecked = true;
			}
			// マーク
			if ((nFilterSetting1 & (int)GlobalConstants.FILTER1_MARK_OFF) != 0x00000000)
			{
				MarkOff.IsChecked = true;
			}

			// モノクロ
			if ((nFilterSetting1 & (int)GlobalConstants.FILTER1_MONOCHROME) != 0x00000000)
			{
				// Same pattern as Mark: the group bit checks all three boxes, and the ON and OFF
				// bits can each add one child.
				MonochromeMark.IsChecked = true;
				MonochromeOn.IsChecked = true;
				MonochromeOff.IsChecked = true;
			}
			// モノクロ
			if ((nFilterSetting1 & (int)GlobalConstants.FILTER1_MONOCHROME_ON) != 0x00000000)
			{
				MonochromeOn.IsChecked = true;
			}
			// モノクロ
			if ((nFilterSetting1 & (int)GlobalConstants.FILTER1_MONOCHROME_OFF) != 0x00000000)
			{
				MonochromeOff.IsChecked = true;
			}

			// ロック
			if ((nFilterSetting1 & (int)GlobalConstants.FILTER1_LOCK) != 0x00000000)
			{
				// Same pattern again for Lock; no bit in this group can uncheck a box.
				Lock.IsChecked = true;
				LockOn.IsChecked = true;
				LockOff.IsChecked = true;
			}
			// ロック
			if ((nFilterSetting1 & (int)GlobalConstants.FILTER1_LOCK_ON) != 0x00000000)
			{
				LockOn.IsChecked = true;
			}
			// ロック
			if ((nFilterSetting1 & (int)GlobalConstants.FILTER1_LOCK_OFF) != 0x00000000)
			{
				LockOff.IsChecked = true;
			}

			// レート
			if ((nFilterSetting1 & (int)GlobalConstants.FILTER1_RATING) != 0x00000000)
			{
				// With the rating group bit set, all seven rating boxes are checked and the second
				// mask is not read.
				Rating.IsChecked = true;
				RatingNone.IsChecked = true;
				RatingOne.IsChecked = true;
				RatingTwo.IsChecked = true;
				RatingThree.IsChecked = true;
				RatingFour.IsChecked = true;
				RatingFive.IsChecked = true;
			}
			else {
				// Otherwise each rating child is set true or false from its own bit, and the
				// Rating parent is left as it was. Example: if only FILTER2_RATING_THREE is set,
				// RatingThree is checked and the other five children are unchecked.
				int nFilterSetting2 = SrvCommon.GetFilterSetting2();
				RatingNone.IsChecked = ((nFilterSetting2 & (int)GlobalConstants.FILTER2_RATING_NONE) != 0x00000000);
				RatingOne.IsChecked = ((nFilterSetting2 & (int)GlobalConstants.FILTER2_RATING_ONE) != 0x00000000);
				RatingTwo.IsChecked = ((nFilterSetting2 & (int)GlobalConstants.FILTER2_RATING_TWO) != 0x00000000);
				RatingThree.IsChecked = ((nFilterSetting2 & (int)GlobalConstants.FILTER2_RATING_THREE) != 0x00000000);
				RatingFour.IsChecked = ((nFilterSetting2 & (int)GlobalConstants.FILTER2_RATING_FOUR) != 0x00000000);
				RatingFive.IsChecked = ((nFilterSetting2 & (int)GlobalConstants.FILTER2_RATING_FIVE) != 0x00000000);
			}

			// ラベル
			if ((nFilterSetting1 & (int)GlobalConstants.FILTER1_LABEL) != 0x00000000)
			{
				// With the label group bit set, the parent and all six colour and none children
				// are checked.
				Label.IsChecked = true;
				LabelRed.IsChecked = true;
				LabelYellow.IsChecked = true;
				LabelGreen.IsChecked = true;
				LabelBlue.IsChecked = true;
				LabelPurple.IsChecked = true;
				LabelNone.IsChecked = true;
			}
			else {
				// メインウィンドウの情報を反映させる
				int nFilterSetting2 = SrvCommon.GetFilterSetting2();

				// Unlike the Mark group, every label child here is assigned in both directions, so
				// a clear bit unchecks a box that was checked before.
				LabelNone.IsChecked = ((nFilterSetting2 & (int)GlobalConstants.FILTER2_LABEL_NONE) != 0x00000000);
				LabelRed.IsChecked = ((nFilterSetting2 & (int)GlobalConstants.FILTER2_LABEL_RED) != 0x00000000);
				LabelYellow.IsChecked = ((nFilterSetting2 & (int)GlobalConstants.FILTER2_LABEL_YELLOW) != 0x00000000);
				LabelGreen.IsChecked = ((nFilterSetting2 & (int)GlobalConstants.FILTER2_LABEL_GREEN) != 0x00000000);
				LabelBlue.IsChecked = ((nFilterSetting2 & (int)GlobalConstants.FILTER2_LABEL_BLUE) != 0x00000000);
				LabelPurple.IsChecked = ((nFilterSetting2 & (int)GlobalConstants.FILTER2_LABEL_PURPLE) != 0x00000000);
				LabelNone.IsChecked = ((nFilterSetting2 & (int)GlobalConstants.FILTER2_LABEL_NONE) != 0x00000000);
			}

			// ファイルタイプ
			if ((nFilterSetting1 & (int)GlobalConstants.FILTER1_FILETYPE) != 0x00000000)
			{
				// With the file type group bit set, the File parent and all six type boxes are
				// checked. Otherwise only the children are set from the second mask, and File
				// keeps its previous state.
				File.IsChecked = true;
				FileX3F.IsChecked = true;
				FileX3I.IsChecked = true;
				FileTIFF.IsChecked = true;
				FileJPEG.IsChecked = true;
				FileDNG.IsChecked = true;
				FileAVI.IsChecked = true;
			}
			else {
				// メインウィンドウの情報を反映させる
				int nFilterSetting2 = SrvCommon.GetFilterSetting2();

				// ファイルタイプX3F
				FileX3F.IsChecked = ((nFilterSetting2 & (int)GlobalConstants.FILTER2_FILETYPE_X3F) != 0x00000000);

				//3.gb
				FileX3I.IsChecked = ((nFilterSetting2 & (int)GlobalConstants.FILTER2_FILETYPE_X3I) != 0x00000000);

				// 「ファイルタイプTIFF」チェックの可否をセット
				FileTIFF.IsChecked = ((nFilterSetting2 & (int)GlobalConstants.FILTER2_FILETYPE_TIFF) != 0x00000000);

				// 「ファイルタイプJPEG」チェックの可否をセット
				FileJPEG.IsChecked = ((nFilterSetting2 & (int)GlobalConstants.FILTER2_FILETYPE_JPEG) != 0x00000000);

				// 「ファイルタイプDNG」チェックの可否をセット
				FileDNG.IsChecked = ((nFilterSetting2 & (int)GlobalConstants.FILTER2_FILETYPE_DNG) != 0x00000000);

				// 「ファイルタイプAVI」チェックの可否をセット
				FileAVI.IsChecked = ((nFilterSetting2 & (int)GlobalConstants.FILTER2_FILETYPE_AVI) != 0x00000000);
			}
		}

		// 「マーク以下の」GRAYOUT制御
		private void FilterGrayOut(object sender, EventArgs e)
		{
			// The sender is cast to CtmCheckBox twice, once to log its name and once to use it; a
			// different sender type throws InvalidCastException.
			Common.Common.WriteLineDebug(" 	FilterSettingDialog_FilterGrayOut");

			Common.Common.WriteLineDebug("sender name is : " + ((CtmCheckBox)sender).Name);

			CtmCheckBox ctmCheckBox = (CtmCheckBox)sender;
			// The parent's new value is passed as both arguments of FitCheckItem, unlike
			// HandleCheckBox, which passes each child's own state first. Example: unchecking Lock
			// calls LockOn.FitCheckItem(false, false) and LockOff.FitCheckItem(false, false).
			Boolean bFit = ((bool)ctmCheckBox.IsChecked);

			// The branch is chosen by the Name string, and the monochrome parent is matched by the
			// name "Monochrome". A sender whose name matches no branch changes nothing.
			if (ctmCheckBox.Name == "Mark")
			{
				MarkOn.FitCheckItem(bFit, bFit);
				MarkOff.FitCheckItem(bFit, bFit);
			}
			else if (ctmCheckBox.Name == "Monochrome")
			{
				MonochromeOn.FitCheckItem(bFit, bFit);
				MonochromeOff.FitCheckItem(bFit, bFit);
			}
			else if (ctmCheckBox.Name == "Lock")
			{
				LockOn.FitCheckItem(bFit, bFit);
				LockOff.FitCheckItem(bFit, bFit);
			}
			else if (ctmCheckBox.Name == "Rating")
			{
				RatingNone.FitCheckItem(bFit, bFit);
				RatingOne.FitCheckItem(bFit, bFit);
				RatingTwo.FitCheckItem(bFit, bFit);
				RatingThree.FitCheckItem(bFit, bFit);
				RatingFour.FitCheckItem(bFit, bFit);
				RatingFive.FitCheckItem(bFit, bFit);
			}
			else if (ctmCheckBox.Name == "Label")
			{
				LabelRed.FitCheckItem(bFit, bFit);
				LabelYellow.FitCheckItem(bFit, bFit);
				LabelGreen.FitCheckItem(bFit, bFit);
				LabelBlue.FitCheckItem(bFit, bFit);
				LabelPurple.FitCheckItem(bFit, bFit);
				LabelNone.FitCheckItem(bFit, bFit);
			}
			else if (ctmCheckBox.Name == "File")
			{
				// The File parent's children are driven by its own value here, while
				// HandleCheckBox drives them by each child's state plus the parent's.
				FileX3F.FitCheckItem(bFit, bFit);
				FileX3I.FitCheckItem(bFit, bFit);
				FileTIFF.FitCheckItem(bFit, bFit);
				FileJPEG.FitCheckItem(bFit, bFit);
				FileDNG.FitCheckItem(bFit, bFit);
				FileAVI.FitCheckItem(bFit, bFit);
			}
		}
	}
}
