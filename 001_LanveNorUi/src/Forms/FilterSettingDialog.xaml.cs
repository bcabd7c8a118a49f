/*
 * A modal dialog that edits six filter groups: Mark, Monochrome, Lock, Rating, Label and File.
 * Each group has one parent checkbox and several child checkboxes, and each group is stored as a
 * bit mask in a MainWindowPreference field. When the layout's handler changes, the button images
 * are set and AwakeFromNib reads the masks into the checkboxes, wires the events once and grays
 * out empty groups. Clicking a child checkbox goes through HandleCheckBox and then FilterGrayOut,
 * which keep the group's parent in step with its children. OK packs the checkboxes back into the
 * masks; Cancel closes without writing them.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using System;

namespace LanveNor.Ui.Forms;

public partial class FilterSettingDialog : CtmPage4Modal
{
	/// <summary>
	/// Guards the event wiring in AwakeFromNib, which runs on every handler change; wiring twice
	/// would add a second subscription, so each click would run its handler twice.
	/// </summary>
	private bool eventsWired;

	/// <summary>
	/// The constructor only builds the UI; preferences are not read until absLayout_HandlerChanged
	/// calls AwakeFromNib.
	/// </summary>
	public FilterSettingDialog()
	{
		// Must run before absLayout and the named checkboxes are used, because it creates the
		// elements declared in XAML.
		InitializeComponent();

		//---- 2016-06-18 半角文字割合調整
		foreach (Layout layout in new Layout[] { absLayout })
		{
			//リソース差替え&文字幅調整
			MAUIUtility.SetupResourceTxt(layout);
		}
	}


	/// <summary>
	/// Reloads the checkboxes from the preferences, subscribes handlers on the first call only,
	/// then applies the gray-out rule.
	/// </summary>
	public void AwakeFromNib()
	{
		// Runs on every call, so each handler change overwrites any unsaved checkbox edits with
		// the stored masks.
		this.LoadFilterDialog();
		if (!eventsWired)
		{
			eventsWired = true;
			// Only child checkboxes get HandleCheckBox; the six parent checkboxes (Mark, Rating,
			// etc.) get no handler in this class.
			MarkOn.Activated += HandleCheckBox;
			MarkOff.Activated += HandleCheckBox;
			MonochromeOn.Activated += HandleCheckBox;
			MonochromeOff.Activated += HandleCheckBox;
			LockOn.Activated += HandleCheckBox;
			LockOff.Activated += HandleCheckBox;
			RatingFive.Activated += HandleCheckBox;
			RatingFour.Activated += HandleCheckBox;
			RatingThree.Activated += HandleCheckBox;
			RatingTwo.Activated += HandleCheckBox;
			RatingOne.Activated += HandleCheckBox;
			RatingNone.Activated += HandleCheckBox;
			LabelRed.Activated += HandleCheckBox;
			LabelYellow.Activated += HandleCheckBox;
			LabelGreen.Activated += HandleCheckBox;
			LabelBlue.Activated += HandleCheckBox;
			LabelPurple.Activated += HandleCheckBox;
			LabelNone.Activated += HandleCheckBox;
			FileX3F.Activated += HandleCheckBox;
			FileX3I.Activated += HandleCheckBox;
			FileTIFF.Activated += HandleCheckBox;
			FileJPEG.Activated += HandleCheckBox;
			FileDNG.Activated += HandleCheckBox;
			FileAVI.Activated += HandleCheckBox;
			// The four buttons get their own handlers; All On and All Off keep the dialog open,
			// while OK and Cancel close it.
			ButtonOK.Activated += this.dialogOk;
			ButtonCancel.Activated += this.dialogCancel;
			ButtonAllOn.Activated += this.dialogAllSelect;
			ButtonAllOff.Activated += this.dialogAllCancel;
		}

		// With a null sender, FilterGrayOut changes only the groups with no child checked: their
		// parent is unchecked and disabled. Other parents keep their loaded State and Enabled.
		FilterGrayOut(null, null);
	}

	//------- METHODS FOR DELEGATES

	void absLayout_HandlerChanged(object sender, System.EventArgs e)
	{
		// Default ボタン（iOSのみ）を何だかかっこよくする
		AppDelegate appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;

		// The two All buttons share one image triple and OK/Cancel share another; each call passes
		// the stay, rollover and click images in that order.
		appDelegate.SetupButtonImage(ButtonAllOn, "universal_btn_stay155.png", "universal_btn_rollover155.png", "universal_btn_click155.png");
		appDelegate.SetupButtonImage(ButtonAllOff, "universal_btn_stay155.png", "universal_btn_rollover155.png", "universal_btn_click155.png");
		appDelegate.SetupButtonImage(ButtonOK, "universal_btn_stay108.png", "universal_btn_rollover108.png", "universal_btn_click108.png");
		appDelegate.SetupButtonImage(ButtonCancel, "universal_btn_stay108.png", "universal_btn_rollover108.png", "universal_btn_click108.png");

		// Loading runs here, after the button images are set, each time the layout's handler
		// changes. Events are wired only the first time.
		AwakeFromNib();
	}

	public void dialogOk(object sender, EventArgs e)
	{
		// Writes the masks before CloseWindow, so the preferences already hold the new filter when
		// the dialog goes away.
		this.SetFilterDialogInformation();
		// Marks the dialog as confirmed; Cancel uses 1 for the same field.
		retCode = 0;
		this.CloseWindow();
	}

	public void dialogCancel(object sender, EventArgs e)
	{
		// Cancel writes nothing back to MainWindowPreference, so the edits are dropped and the
		// next load shows the stored masks again.
		retCode = 1;
		this.CloseWindow();
	}

	public void dialogAllSelect(object sender, EventArgs e)
	{
		// Sets every parent and every child, so a later OK stores each mask with all its bits set
		// (7 for the three-box groups, 127 for the seven-box groups).
		Mark.State = true;
		MarkOn.State = true;
		MarkOff.State = true;
		MonochromeMark.State = true;
		MonochromeOn.State = true;
		MonochromeOff.State = true;
		Lock.State = true;
		LockOn.State = true;
		LockOff.State = true;
		Rating.State = true;
		RatingFive.State = true;
		RatingFour.State = true;
		RatingThree.State = true;
		RatingTwo.State = true;
		RatingOne.State = true;
		RatingNone.State = true;
		Label.State = true;
		LabelRed.State = true;
		LabelYellow.State = true;
		LabelGreen.State = true;
		LabelBlue.State = true;
		LabelPurple.State = true;
		LabelNone.State = true;
		File.State = true;
		FileX3F.State = true;
		FileX3I.State = true;
		FileTIFF.State = true;
		FileJPEG.State = true;
		FileDNG.State = true;
		FileAVI.State = true;

		// ALLチェック時にグレー表示
		FilterGrayOut(sender, e);
		// Set after the gray-out; OK or Cancel overwrite it if the user closes the dialog
		// afterwards.
		retCode = 5;
	}
	public void dialogAllCancel(object sender, EventArgs e)
	{
		// After everything is cleared, FilterGrayOut finds no child checked in any group, so every
		// parent ends up unchecked and disabled.
		Mark.State = false;
		MarkOn.State = false;
		MarkOff.State = false;
		MonochromeMark.State = false;
		MonochromeOn.State = false;
		MonochromeOff.State = false;
		Lock.State = false;
		LockOn.State = false;
		LockOff.State = false;
		Rating.State = false;
		RatingFive.State = false;
		RatingFour.State = false;
		RatingThree.State = false;
		RatingTwo.State = false;
		RatingOne.State = false;
		RatingNone.State = false;
		Label.State = false;
		LabelRed.State = false;
		LabelYellow.State = false;
		LabelGreen.State = false;
		LabelBlue.State = false;
		LabelPurple.State = false;
		LabelNone.State = false;
		File.State = false;
		FileX3F.State = false;
		FileX3I.State = false;
		FileTIFF.State = false;
		FileJPEG.State = false;
		FileDNG.State = false;
		FileAVI.State = false;

		// ALLチェック時にグレー表示
		FilterGrayOut(sender, e);

		// The All Off counterpart of the 5 set by All On; the dialog stays open.
		retCode = 6;
	}

	/// <summary>
	/// <para>フィルターダイアログ</para>
	/// <para>チェックボックスが押された時、他チェックボタンのチェック状態を調べます。</para>
	/// </summary>
	private void HandleCheckBox(object sender, EventArgs e)
	{
		// イベント発生先のチェックボタンを調べる

		if (sender == this.MarkOn)
		{
			// ON、OFF否のいずれかチェックされたら「Mark」にチェックを付ける
			if (MarkOn.State || MarkOff.State)
				Mark.State = true;
		}
		// The blocks are separate ifs, but only the one matching the sender runs. Each block only
		// ever turns the parent on. If the sender was just unchecked, the other children decide:
		// unchecking MarkOff while MarkOn is still set leaves Mark checked. If no child is left,
		// FilterGrayOut clears the parent.
		if (sender == this.MarkOff)
		{
			// ON、OFF否のいずれかチェックされたら「Mark」にチェックを付ける
			if (MarkOff.State || MarkOn.State)
				Mark.State = true;
		}

		// Same rule for the Monochrome pair, whose parent is MonochromeMark.
		if (sender == this.MonochromeOn)
		{
			// ON、OFF否のいずれかチェックされたら「Monochrome」にチェックを付ける
			if (MonochromeOn.State || MonochromeOff.State)
				MonochromeMark.State = true;
		}
		if (sender == this.MonochromeOff)
		{
			// ON、OFF否のいずれかチェックされたら「Monochrome」にチェックを付ける
			if (MonochromeOff.State || MonochromeOn.State)
				MonochromeMark.State = true;
		}

		// Same rule for the Lock pair.
		if (sender == this.LockOn)
		{
			// ON、OFF否のいずれかチェックされたら「Lock」にチェックを付ける
			if (LockOn.State || LockOff.State)
				Lock.State = true;
		}
		if (sender == this.LockOff)
		{
			// ON、OFF否のいずれかチェックされたら「Lock」にチェックを付ける
			if (LockOff.State || LockOn.State)
				Lock.State = true;
		}

		// Any of the six rating children, the one clicked included, turns Rating on.
		if (sender == this.RatingFive)
		{
			// No.1、No.2、No.3、No.4、No.5、対象のいずれかチェックされたら「Rating」にチェックを付ける
			if (RatingFive.State || RatingOne.State ||
				RatingTwo.State || RatingThree.State ||
				RatingFour.State || RatingNone.State)
				Rating.State = true;
		}
		if (sender == this.RatingFour)
		{
			// No.1、No.2、No.3、No.4、No.5、対象のいずれかチェックされたら「Rating」にチェックを付ける
			if (RatingFour.State || RatingOne.State ||
				RatingTwo.State || RatingThree.State ||
				RatingFive.State || RatingNone.State)
				Rating.State = true;
		}
		if (sender == this.RatingThree)
		{
			// No.1、No.2、No.3、No.4、No.5、対象のいずれかチェックされたら「Rating」にチェックを付ける
			if (RatingThree.State || RatingOne.State ||
				RatingTwo.State || RatingFour.State ||
				RatingFive.State || RatingNone.State)
				Rating.State = true;
		}
		if (sender == this.RatingTwo)
		{
			// No.1、No.2、No.3、No.4、No.5、対象のいずれかチェックされたら「Rating」にチェックを付ける
			if (RatingTwo.State || RatingOne.State ||
				RatingThree.State || RatingFour.State ||
				RatingFive.State || RatingNone.State)
				Rating.State = true;
		}
		if (sender == this.RatingOne)
		{
			// No.1、No.2、No.3、No.4、No.5、対象のいずれかチェックされたら「Rating」にチェックを付ける
			if (RatingOne.State || RatingTwo.State ||
				RatingThree.State || RatingFour.State ||
				RatingFive.State || RatingNone.State)
				Rating.State = true;
		}
		if (sender == this.RatingNone)
		{
			// No.1、No.2、No.3、No.4、No.5、対象のいずれかチェックされたら「Rating」にチェックを付ける
			if (RatingNone.State || RatingOne.State ||
				RatingTwo.State || RatingThree.State ||
				RatingFour.State || RatingFive.State)
				Rating.State = true;
		}

		// Any of the six colour or None children turns Label on.
		if (sender == this.LabelRed)
		{
			// Red、Yellow、Green、Blue、Purple、Noneのいずれかチェックされたら「Label」にチェックを付ける
			if (LabelRed.State || LabelYellow.State ||
				LabelGreen.State || LabelBlue.State ||
				LabelPurple.State || LabelNone.State)
				Label.State = true;
		}
		if (sender == this.LabelYellow)
		{
			// Red、Yellow、Green、Blue、Purple、Noneのいずれかチェックされたら「Label」にチェックを付ける
			if (LabelYellow.State || LabelRed.State ||
				LabelGreen.State || LabelBlue.State ||
				LabelPurple.State || LabelNone.State)
				Label.State = true;
		}
		if (sender == this.LabelGreen)
		{
			// Red、Yellow、Green、Blue、Purple、Noneのいずれかチェックされたら「Label」にチェックを付ける
			if (LabelGreen.State || LabelRed.State ||
				LabelYellow.State || LabelBlue.State ||
				LabelPurple.State || LabelNone.State)
				Label.State = true;
		}
		if (sender == this.LabelBlue)
		{
			// Red、Yellow、Green、Blue、Purple、Noneのいずれかチェックされたら「Label」にチェックを付ける
			if (LabelBlue.State || LabelRed.State ||
				LabelYellow.State || LabelGreen.State ||
				LabelPurple.State || LabelNone.State)
				Label.State = true;
		}
		if (sender == this.LabelPurple)
		{
			// Red、Yellow、Green、Blue、Purple、Noneのいずれかチェックされたら「Label」にチェックを付ける
			if (LabelPurple.State || LabelRed.State ||
				LabelYellow.State || LabelGreen.State ||
				LabelBlue.State || LabelNone.State)
				Label.State = true;
		}
		if (sender == this.LabelNone)
		{
			// Red、Yellow、Green、Blue、Purple、Noneのいずれかチェックされたら「Label」にチェックを付ける
			if (LabelNone.State || LabelRed.State ||
				LabelYellow.State || LabelGreen.State ||
				LabelBlue.State || LabelPurple.State)
				Label.State = true;
		}

		// Any of the six file-type children turns File on.
		if (sender == this.FileX3F)
		{
			// X3F、X3I、TIFF、JPEG、DNG、AVIのいずれかチェックされたら「File」にチェックを付ける
			if (FileX3F.State || FileX3I.State ||
				FileTIFF.State || FileJPEG.State ||
				FileDNG.State || FileAVI.State)
				File.State = true;
		}
		if (sender == this.FileX3I)
		{
			// X3F、X3I、TIFF、JPEG、DNG、AVIのいずれかチェックされたら「File」にチェックを付ける
			if (FileX3I.State || FileX3F.State ||
				FileTIFF.State || FileJPEG.State ||
				FileDNG.State || FileAVI.State)
				File.State = true;
		}
		if (sender == this.FileTIFF)
		{
			// X3F、X3I、TIFF、JPEG、DNG、AVIのいずれかチェックされたら「File」にチェックを付ける
			if (FileTIFF.State || FileX3F.State ||
				FileX3I.State || FileJPEG.State ||
				FileDNG.State || FileAVI.State)
				File.State = true;
		}
		if (sender == this.FileJPEG)
		{
			// X3F、X3I、TIFF、JPEG、DNG、AVIのいずれかチェックされたら「File」にチェックを付ける
			if (FileJPEG.State || FileX3F.State ||
				FileX3I.State || FileTIFF.State ||
				FileDNG.State || FileAVI.State)
				File.State = true;
		}
		if (sender == this.FileDNG)
		{
			// X3F、X3I、TIFF、JPEG、DNG、AVIのいずれかチェックされたら「File」にチェックを付ける
			if (FileDNG.State || FileX3F.State ||
				FileX3I.State || FileTIFF.State ||
				FileJPEG.State || FileAVI.State)
				File.State = true;
		}
		if (sender == this.FileAVI)
		{
			// X3F、X3I、TIFF、JPEG、DNG、AVIのいずれかチェックされたら「File」にチェックを付ける
			if (FileAVI.State || FileX3F.State ||
				FileX3I.State || FileTIFF.State ||
				FileJPEG.State || FileDNG.State)
				File.State = true;
		}

		// その他チェックボタンを判定
		FilterGrayOut(sender, e);
	}

	// フィルターダイアログの情報読み込み
	public void LoadFilterDialog()
	{
		// Each group is decoded the same way: all of its boxes are set true, then each box whose
		// bit is 0 is cleared. Bit 1 is always the parent. Example: eMarkState = 5 (1|4) gives
		// Mark and MarkOff checked and MarkOn unchecked. Bits above the ones tested are ignored.
		uint state = MainWindowPreference.eMarkState;
		Mark.State = true;
		MarkOn.State = true;
		MarkOff.State = true;
		if ((state & 1u) == 0x00)
			Mark.State = false;

		if ((state & 2u) == 0x00)
			MarkOn.State = false;

		if ((state & 4u) == 0x00)
			MarkOff.State = false;

		// Same three-bit layout: 1 is MonochromeMark, 2 is On, 4 is Off.
		state = MainWindowPreference.eMonoState;
		MonochromeMark.State = true;
		MonochromeOn.State = true;
		MonochromeOff.State = true;
		if ((state & 1u) == 0x00)
			MonochromeMark.State = false;

		if ((state & 2u) == 0x00)
			MonochromeOn.State = false;

		if ((state & 4u) == 0x00)
			MonochromeOff.State = false;

		state = MainWindowPreference.eLockState;
		Lock.State = true;
		LockOn.State = true;
		LockOff.State = true;
		if ((state & 1u) == 0x00)
			Lock.State = false;

		if ((state & 2u) == 0x00)
			LockOn.State = false;

		if ((state & 4u) == 0x00)
			LockOff.State = false;

		// The rating bits run from One (2) up to Five (32), with None at 64, the reverse of the
		// on-screen order. Example: eRateState = 35 (1|2|32) checks Rating, RatingOne and
		// RatingFive.
		state = MainWindowPreference.eRateState;
		Rating.State = true;
		RatingFive.State = true;
		RatingFour.State = true;
		RatingThree.State = true;
		RatingTwo.State = true;
		RatingOne.State = true;
		RatingNone.State = true;
		if ((state & 1u) == 0x00)
			Rating.State = false;

		if ((state & 2u) == 0x00)
			RatingOne.State = false;

		if ((state & 4u) == 0x00)
			RatingTwo.State = false;

		if ((state & 8u) == 0x00)
			RatingThree.State = false;

		if ((state & 16u) == 0x00)
			RatingFour.State = false;

		if ((state & 32u) == 0x00)
			RatingFive.State = false;

		if ((state & 64u) == 0x00)
			RatingNone.State = false;

		// Label bits: 2 Red, 4 Yellow, 8 Green, 16 Blue, 32 Purple, 64 None.
		state = MainWindowPreference.eLabelState;
		Label.State = true;
		LabelRed.State = true;
		LabelYellow.State = true;
		LabelGreen.State = true;
		LabelBlue.State = true;
		LabelPurple.State = true;
		LabelNone.State = true;
		if ((state & 1u) == 0x00)
			Label.State = false;

		if ((state & 2u) == 0x00)
			LabelRed.State = false;

		if ((state & 4u) == 0x00)
			LabelYellow.State = false;

		if ((state & 8u) == 0x00)
			LabelGreen.State = false;

		if ((state & 16u) == 0x00)
			LabelBlue.State = false;

		if ((state & 32u) == 0x00)
			LabelPurple.State = false;

		if ((state & 64u) == 0x00)
			LabelNone.State = false;

		// File bits: 2 X3F, 4 X3I, 8 TIFF, 16 JPEG, 32 DNG, 64 AVI.
		state = MainWindowPreference.eFileState;
		File.State = true;
		FileX3F.State = true;
		FileX3I.State = true;
		FileTIFF.State = true;
		FileJPEG.State = true;
		FileDNG.State = true;
		FileAVI.State = true;
		if ((state & 1u) == 0x00)
			File.State = false;

		if ((state & 2u) == 0x00)
			FileX3F.State = false;

		if ((state & 4u) == 0x00)
			FileX3I.State = false;

		if ((state & 8u) == 0x00)
			FileTIFF.State = false;

		if ((state & 16u) == 0x00)
			FileJPEG.State = false;

		if ((state & 32u) == 0x00)
			FileDNG.State = false;

		if ((state & 64u) == 0x00)
			FileAVI.State = false;
	}

	// フィルターダイアログの情報を登録
	private void SetFilterDialogInformation()
	{
		// The exact inverse of LoadFilterDialog with the same bit for each box, so saving and then
		// loading gives back the same checkboxes. Each mask is rebuilt from 0, so no earlier bit
		// survives a save.
		uint state = 0;
		state = 0;
		if (this.Mark.State)
		{
			state |= 1u;
		}
		if (this.MarkOn.State)
		{
			state |= 2u;
		}
		if (this.MarkOff.State)
		{
			state |= 4u;
		}
		// Example: Mark and MarkOn checked with MarkOff clear gives 1|2 = 3.
		MainWindowPreference.eMarkState = state;

		state = 0;
		if (this.MonochromeMark.State)
		{
			state |= 1u;
		}
		if (this.MonochromeOn.State)
		{
			state |= 2u;
		}
		if (this.MonochromeOff.State)
		{
			state |= 4u;
		}
		MainWindowPreference.eMonoState = state;

		state = 0;
		if (this.Lock.State)
		{
			state |= 1u;
		}
		if (this.LockOn.State)
		{
			state |= 2u;
		}
		if (this.LockOff.State)
		{
			state |= 4u;
		}
		MainWindowPreference.eLockState = state;

		// Example: Rating, RatingTwo and RatingNone checked gives 1|4|64 = 69.
		state = 0;
		if (this.Rating.State)
		{
			state |= 1u;
		}
		if (this.RatingOne.State)
		{
			state |= 2u;
		}
		if (this.RatingTwo.State)
		{
			state |= 4u;
		}
		if (this.RatingThree.State)
		{
			state |= 8u;
		}
		if (this.RatingFour.State)
		{
			state |= 16u;
		}
		if (this.RatingFive.State)
		{
			state |= 32u;
		}
		if (this.RatingNone.State)
		{
			state |= 64u;
		}
		MainWindowPreference.eRateState = state;

		// Same layout that LoadFilterDialog reads for labels.
		state = 0;
		if (this.Label.State)
		{
			state |= 1u;
		}
		if (this.LabelRed.State)
		{
			state |= 2u;
		}
		if (this.LabelYellow.State)
		{
			state |= 4u;
		}
		if (this.LabelGreen.State)
		{
			state |= 8u;
		}
		if (this.LabelBlue.State)
		{
			state |= 16u;
		}
		if (this.LabelPurple.State)
		{
			state |= 32u;
		}
		if (this.LabelNone.State)
		{
			state |= 64u;
		}
		MainWindowPreference.eLabelState = state;

		// Same layout that LoadFilterDialog reads for file types.
		state = 0;
		if (this.File.State)
		{
			state |= 1u;
		}
		if (this.FileX3F.State)
		{
			state |= 2u;
		}
		if (this.FileX3I.State)
		{
			state |= 4u;
		}
		if (this.FileTIFF.State)
		{
			state |= 8u;
		}
		if (this.FileJPEG.State)
		{
			state |= 16u;
		}
		if (this.FileDNG.State)
		{
			state |= 32u;
		}
		if (this.FileAVI.State)
		{
			state |= 64u;
		}
		MainWindowPreference.eFileState = state;
	}

	/// <summary>
	/// <para>フィルターダイアログ専用のUIUtilityMethodです</para>
	/// <para>eventごとにグレーマスクを掛けます。</para>
	/// </summary>
	/// <param name="sender">btn</param>
	/// <param name="e">ボタンの引数</param>
	private void FilterGrayOut(object sender, EventArgs e)
	{
		// ON、OFF否のいずれにもチェックがない場合
		if (!MarkOn.State && !MarkOff.State)
		{
			// Markにチェックがある場合は、外す
			Mark.State = false;
			// Markにグレーマスク掛ける
			Mark.Enabled = false;
		}
		else
		{
			// イベント発生先のチェックボタンを調べる
			if (sender != null && // 2016/8/27 残件No.56 ALLボタンのイベント処理不足
				(sender == this.MarkOn || sender == this.MarkOff || sender == this.ButtonAllOn))
			{
				//ON、OFFチェック時、Markを直ちにグレーアウト解除
				Mark.Enabled = true;
				// This branch runs only when a child of this group or All On raised the event and
				// at least one child is checked. A null sender, as from AwakeFromNib, or a control
				// from another group falls through both branches and leaves Mark's State and
				// Enabled as they were.
				Mark.State = true;
			}

			else if (sender != null && sender == this.ButtonAllOff) // 2016/8/27 残件No.56 ALLボタンのイベント処理不足
			{
				//ON、OFFチェック時、Mark見えないように
				Mark.State = false;
				Mark.Enabled = false;
			}
		}

		// Monochromeボタン処理
		if (!MonochromeOn.State && !MonochromeOff.State)
		{
			// MonochromeMark follows the same three-way rule as Mark: no child checked clears and
			// disables it, and a sender from its own group or All On enables and checks it.
			MonochromeMark.State = false;
			MonochromeMark.Enabled = false;
		}
		else
		{
			if (sender != null && // 2016/8/27 残件No.56 ALLボタンのイベント処理不足
				(sender == this.MonochromeOn || sender == this.MonochromeOff || sender == this.ButtonAllOn))
			{
				MonochromeMark.Enabled = true;
				MonochromeMark.State = true;
			}
			else if (sender != null && sender == this.ButtonAllOff) // 2016/8/27 残件No.56 ALLボタンのイベント処理不足
			{
				MonochromeMark.State = false;
				MonochromeMark.Enabled = false;
			}
		}

		// Lockボタン処理
		if (!LockOn.State && !LockOff.State)
		{
			// Lock follows the same rule with LockOn and LockOff as its children.
			Lock.State = false;
			Lock.Enabled = false;
		}
		else
		{
			if (sender != null && // 2016/8/27 残件No.56 ALLボタンのイベント処理不足
				(sender == this.LockOn || sender == this.LockOff || sender == this.ButtonAllOn))
			{
				Lock.Enabled = true;
				Lock.State = true;
			}
			else if (sender != null && sender == this.ButtonAllOff) // 2016/8/27 残件No.56 ALLボタンのイベント処理不足
			{
				Lock.State = false;
				Lock.Enabled = false;
			}
		}

		// Ratingボタン処理
		if (!RatingFive.State && !RatingFour.State && !RatingThree.State
			&& !RatingTwo.State && !RatingOne.State && !RatingNone.State)
		{
			// Rating is cleared only when all six rating children are off; with only RatingNone
			// checked it stays available.
			Rating.State = false;
			Rating.Enabled = false;
		}
		else
		{
			if (sender != null && // 2016/8/27 残件No.56 ALLボタンのイベント処理不足
				(sender == this.RatingNone || sender == this.RatingOne || sender == this.RatingTwo ||
				 sender == this.RatingThree || sender == this.RatingFour || sender == this.RatingFive || sender == this.ButtonAllOn))
			{
				// Clicking any rating child re-enables Rating even when it had been disabled by an
				// earlier empty state.
				Rating.Enabled = true;
				Rating.State = true;
			}
			else if (sender != null && sender == this.ButtonAllOff) // 2016/8/27 残件No.56 ALLボタンのイベント処理不足
			{
				Rating.State = false;
				Rating.Enabled = false;
			}
		}

		//Labelボタン処理
		if (!LabelRed.State && !LabelYellow.State && !LabelGreen.State
			&& !LabelBlue.State && !LabelPurple.State && !LabelNone.State)
		{
			// Label is grayed out only when none of its six children is checked.
			Label.State = false;
			Label.Enabled = false;
		}
		else
		{
			if (sender != null && // 2016/8/27 残件No.56 ALLボタンのイベント処理不足
				(sender == this.LabelRed || sender == this.LabelYellow ||
				 sender == this.LabelGreen || sender == this.LabelBlue ||
				 sender == this.LabelPurple || sender == this.LabelNone ||
				 sender == this.ButtonAllOn))
			{
				Label.Enabled = true;
				Label.State = true;
			}
			else if (sender != null && sender == this.ButtonAllOff) // 2016/8/27 残件No.56 ALLボタンのイベント処理不足
			{
				Label.State = false;
				Label.Enabled = false;
			}
		}

		// Fileボタン処理
		if (!FileX3F.State && !FileX3I.State && !FileTIFF.State &&
			!FileTIFF.State && !FileJPEG.State && !FileDNG.State && !FileAVI.State)
		{
			// File is cleared and disabled only when no file-type child is checked.
			File.State = false;
			File.Enabled = false;
		}
		else
		{
			if (sender != null && // 2016/8/27 残件No.56 ALLボタンのイベント処理不足
				(sender == this.FileX3F || sender == this.FileX3I ||
				 sender == this.FileTIFF || sender == this.FileJPEG ||
				 sender == this.FileDNG || sender == this.FileAVI ||
				 sender == this.ButtonAllOn))
			{
				// Clicking any file-type child or All On re-enables File and checks it.
				File.Enabled = true;
				File.State = true;
			}
			else if (sender != null && sender == this.ButtonAllOff) // 2016/8/27 残件No.56 ALLボタンのイベント処理不足
			{
				File.State = false;
				File.Enabled = false;
			}
		}
	}
}
