/*
 * Handles the review window's menu and context-menu events. When a top-level menu opens, its
 * DropDownOpening handler sets each item's Enabled state, and some item texts, from FuncMenuEnable
 * checks. Those checks use the current item, the loupe lock read from MainWindow, and whether this
 * window shows a duplicate image. Click handlers mostly forward to methods elsewhere in the class,
 * or to the MainWindow singleton for dialogs, printing, deletion and exit. Undo and redo restore
 * adjustment parameters through the main process and put back the earlier zoom and display fields
 * before requesting a re-render. Printing copies binning and GPU settings into m_AdjustParam and
 * gives the print dialog a clone, between cashPictImage and returnPictImage.
 */
using LanveNor.Common;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Main.MainProcess;
using LanveNor.Ui;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using LanveNor.Ui.UiParts;

namespace LanveNor {
	/// <summary>
	/// ReviewWindow Class
	/// </summary>	
	public partial class ReviewWindow : Form
	{

		/// <summary>
		///  印刷。コンテキストメニューから
		/// </summary>
		private void mPrintConText_Click(object sender, EventArgs e) {
			// The MainWindow singleton is fetched first because it receives the input image
			// pointer and shows the print dialog below.
			MainWindow wMainWindow = MainWindow.GetInstance(null);
			// ペイントユーザー処理による関数アクセス禁止チェック 
			if( m_mainProcess.checkFuncImage() ) { //アクセス禁止 
				// When checkFuncImage reports access blocked, the attempt is logged and the
				// handler stops before any caching, dialog numbering or flag setting.
				LanveNorUtility.Log( "ReviewWindow.mPrintConText_Click() canceled for m_mainProcess.checkFuncImage() == true." );
				// Returning here is harmless because cashPictImage has not run yet, so there is
				// nothing for returnPictImage to restore.
				return ; // 処理停止 
			}
			
			// Paired with returnPictImage at the end of the method; both run only once the access
			// check has passed.
			cashPictImage();
			// Records which review window owns the open print dialog. ResetDisplayingPrintDialogNo
			// clears it after showPrintDialog returns.
			m_mainProcess.DisplayingPrintDialogNo = reviewWindowNo;

			// レビューウィンドウ 印刷ダイアログ 表示レビューウインドウ番号 ここまで 
			m_mainProcess.RequestComposeRetry = true;	//強制印刷ダイアログから呼び出された場合はフラグを立てる

			//templimagestringストック
			if (Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi) {
				// For FOVi files the dialog gets the input image pointer stored for this window.
				// The array is indexed with m_reviewWindowNo - 1, so window numbers count from 1
				// (window 1 reads element 0).
				wMainWindow.inputimage =
					m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray
					[m_reviewWindowNo - 1].cpInputImage;
			} else {
				// Any other file type sets the pointer to IntPtr.Zero, so a pointer left from an
				// earlier FOVi print is not carried into this one.
				wMainWindow.inputimage = IntPtr.Zero;
			}

			// Binning and GPU settings are written into m_AdjustParam itself, before cloning. The
			// clone carries them, and the live parameters keep them afterwards too.
			m_AdjustParam.eBinningSetting = m_eBinningSetting;
			// The GPU processing flag and saved GPU card come from this window's own fields, not
			// from the parameters already held.
			m_AdjustParam.bGPUProcessing = m_bGPUProcessing;
			m_AdjustParam.stSavedGPUCard = m_stbGPU;
		
			//印刷ダイアログ表示	//直接渡すとapplyと衝突する可能性があるので書き換える必要性がある時は複製をわたます
			ClassAdjustmentParameters printAdjustParam = m_AdjustParam.clone();
			// デベロップ指定 
			if( m_bFullResMode ) { // フルサイズ表示モード 
				// Full-resolution mode marks the clone with developing designation 1. Only the
				// clone changes, so m_AdjustParam keeps whatever designation it already had.
				printAdjustParam.uiDevelopingDesignation = 1u;
			} else {				// 通常モード 
				// Normal mode prints with designation 0, the same value mPrint_Click always uses.
				printAdjustParam.uiDevelopingDesignation = 0u;
			}
			// デベロップ指定 ここまで 
			wMainWindow.showPrintDialog(true, printAdjustParam, Item);

			//プリントダイアログ画面表示番号リセット
			m_mainProcess.ResetDisplayingPrintDialogNo();
			// Restores what cashPictImage set aside; it runs after the dialog number has been
			// reset.
			returnPictImage();

		}

		/// <summary>
		/// menuAdjutにマウスが乗った時
		/// </summary>
		private void menuAdjut_DropDownOpening(object sender, EventArgs e) {
			// Filled by GetReviewLoupeLock through ref, but this handler does not read it.
			int dispNo = 0;

			// The loupe lock flag is passed to every FuncMenuEnable check below, so each item's
			// state depends on it.
			bool bLoupe = MainWindow.GetReviewLoupeLock( ref dispNo );

			// SPPA起動判定 ＆＆ アクセス中でないこと 
			bool tempEnable = FuncMenuEnable.IsReviewAdjustX3f_SEPARATE(m_item, bLoupe);
			// Only the FOVi file type gets the X3I text keys; every other type, TIFF included,
			// gets the X3F keys.
			if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi) {
				mAdjustX3fG1.Text	= "E_STR_REVMENU_ADJUST_X3I_G1";
				mAdjustX3fG2.Text	= "E_STR_REVMENU_ADJUST_X3I_G2";
				mAdjustX3fG3.Text	= "E_STR_REVMENU_ADJUST_X3I_G3";
			} else {
				mAdjustX3fG1.Text	= "E_STR_REVMENU_ADJUST_X3F_G1";
				mAdjustX3fG2.Text	= "E_STR_REVMENU_ADJUST_X3F_G2";
				mAdjustX3fG3.Text	= "E_STR_REVMENU_ADJUST_X3F_G3";
			}

			// The three group items and their parent mAdjustX3f all take one shared result from
			// the X3F check.
			mAdjustX3fG1.Enabled = tempEnable;
			mAdjustX3fG2.Enabled = tempEnable;
			mAdjustX3fG3.Enabled = tempEnable;
			mAdjustX3f.Enabled = tempEnable;

			// 補正モードお化け解消用 各App.
			tempEnable = FuncMenuEnable.IsReviewAdjustModeFile_SEPARATE(m_item, bLoupe);
			// This second assignment replaces the one just above, so mAdjustX3f's final state
			// comes from the file-mode check, shared with the auto and custom items.
			mAdjustX3f.Enabled = tempEnable;
			mAdjustAuto.Enabled = tempEnable;
			mAdjustCustom.Enabled = tempEnable;

			// HighlightWarningアクティベート状態設定 
			// 新HighlightWarning対応 
			mAdjuctDispWarning.Enabled = FuncMenuEnable.IsReviewAdjustWarn_SEPARATE(m_item, bLoupe);

			// PaletteUIアクティベート状態設定 
			mAdjustDispPalete.Enabled = FuncMenuEnable.IsReviewAdjustPalette_SEPARATE(m_item, bLoupe);
			// PaletteUIアクティベート状態設定 ここまで 

			// ガイド表示
			// アクティベート状態設定 
			mAdjustDispGuide.Enabled = FuncMenuEnable.IsReviewAdjustGuide_SEPARATE(m_item, bLoupe);

			// LAE再設定
			checkX3fSettingMenuViewAdjust();
			// These setters run after all the FuncMenuEnable assignments above, so any state they
			// set is the one the user sees.
			setEnableAdjuctX3FAutoCustom();
			setEnableAdjuctDispWarning();
			setEnableAdjustDispPalete();
			setEnableAdjustDispGuide();
			setEnableAdjustForDataFormat();
		}


		/// <summary>
		/// ［DORTANEX PhotoPro X3F補正（X3I補正）］
		/// </summary>
		private void mAdjustX3f_Click(object sender, EventArgs e) {
			// The same X3F action is also reached from mAdjustX3fG_Click once a group has been
			// chosen.
			buttonAdjustX3f();
		}

		/// <summary>
		/// ［自動補正］
		/// </summary>
		private void mAdjustAuto_Click(object sender, EventArgs e) {
			buttonAdjustAuto();
		}

		/// <summary>
		/// ［カスタム（外部READ）］
		/// </summary>
		private void mAdjustCustom_Click(object sender, EventArgs e) {
			buttonAdjustCustom();
		}

		/// <summary>
		/// [ハイライト警告表示]:ハイライト警告表示の状態を変更します。
		/// </summary>
		private void mAdjuctDispWarn_Click(object sender, EventArgs e) {
			executeAdjuctDispWarn();
		}

		/// <summary>
		/// ［補正パレット］
		/// </summary>
		private void mAdjustDispPalete_Click(object sender, System.EventArgs e) {
			// The menu's sender and event arguments are passed through unchanged to the palette
			// dialog method.
			AdjPaletteDialogShow(sender, e);
		}

		/// <summary>
		/// ［ガイド］
		/// </summary>
		private void mAdjustDispGuide_Click(object sender, EventArgs e) {
			ShowGuideDialog();
		}


		/// <summary>
		/// 「現像手順」ボタン
		/// </summary>
		private void mAdjustX3fG_Click(object sender, EventArgs e) {
			// The sender is matched by Name against the three group items. The cast throws if the
			// sender is not a CtmToolStripMenuItem, and a name that matches none of them leaves
			// eSelectedSection unchanged.
			if (((CtmToolStripMenuItem)sender).Name.CompareTo(mAdjustX3fG1.Name) == 0) {
				m_MultiCtrlMid.eSelectedSection = E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1;
			} else if (((CtmToolStripMenuItem)sender).Name.CompareTo(mAdjustX3fG2.Name) == 0) {
				m_MultiCtrlMid.eSelectedSection = E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2;
			} else if (((CtmToolStripMenuItem)sender).Name.CompareTo(mAdjustX3fG3.Name) == 0) {
				m_MultiCtrlMid.eSelectedSection = E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3;
			}


			// パネル遷移 
			if (pnlAdjustMode != null) {
				// The adjust panel switches to the middle controller only when it exists;
				// buttonAdjustX3f below runs either way.
				pnlAdjustMode.setControl(m_MultiCtrlMid);

			}

			// ［DORTANEX PhotoPro X3F補正（X3I補正）］ボタンが展開される. 
			buttonAdjustX3f();
			
			// SPPAフィルター表示状態設定 
			if (FilterMode == EmFilterMode.X3F_MODE) { // モードがSPPA(SPPAフィルター表示) 
				// Only in X3F filter mode is the section change passed on, using the group value
				// set at the top of this handler.
				m_MultiCtrlMid_ChangeSelectedSection(m_MultiCtrlMid.eSelectedSection);
			}
			// SPPAフィルター表示状態設定 ここまで 
		}

		/// <summary>
		/// menuDispにマウスが乗った時
		/// </summary>
		private void menuDisp_DropDownOpening(object sender, EventArgs e) {
			// disp_no is filled by the lock call but is not used in this menu.
			int disp_no = 0;
			bool bLoupe = MainWindow.GetReviewLoupeLock(ref disp_no);

			// 前の画像／後ろの画像 アクティベート状態設定 
			setEnablePrevNextImage(bLoupe);
			// 前の画像／後ろの画像 アクティベート状態設定 ここまで 

			// ［拡大表示］ボタン 
			this.mDispLoupe.Enabled = FuncMenuEnable.IsReviewBtnLoupeDisplay_SEPARATE(
				m_item, bLoupe, m_Capability, m_bFullResMode,
				m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END);

			// [拡大表示エリア]コンテキストメニューのアクティベート状態設定 
			bool contextOn = FuncMenuEnable.IsReviewContextLoupeSize_SEPARATE(
				m_item, bLoupe, m_bFullResMode, (this.m_loupe == ELoupeMode.E_LOUPE_MODE_ON) );

			// [拡大表示 [小]]
			this.mDispLoupeSmall.Enabled = contextOn;

			// [拡大表示 [中]]
			this.mDispLoupeMiddle.Enabled = contextOn;

			// [拡大表示 [大]]
			this.mDispLoupeLarge.Enabled = contextOn;

			// [定規表示]
			mDispRuler.Enabled = FuncMenuEnable.IsReviewViewRuler_SEPARATE(m_item, bLoupe);
			// [定規表示] ここまで 

			setEnableDispLoupe();
			// As in the adjust menu, these two setters run after the Enabled assignments above and
			// can change their result.
			setEnableDispRuler();

		}

		/// <summary>
		/// [［前の画像］]
		/// </summary>
		private void mPrevImage_Click(object sender, EventArgs e) {
			// Previous and next navigation is handled entirely by the display methods; the menu
			// only forwards the click.
			displyaPrevImage();
		}

		/// <summary>
		/// [［後の画像］]
		/// </summary>
		private void mNextImage_Click(object sender, EventArgs e) {
			displyaNextImage();
		}

		#region "[拡大表示]"
		/// <summary>
		/// [拡大表示]
		/// </summary>
		private void mDispLoupeOnOff_Click(object sender, System.EventArgs e) {
			dispLoupeOnOff();
		}
		#endregion


		#region "SML切り替え"
		/// <summary>
		/// [［拡大表示 [小]］]
		/// </summary>
		private void mDispLoupeSmall_Click(object sender, EventArgs e) {
			// The small, middle and large handlers differ only in the ELoupeSize value they pass
			// to changeLoupeArea.
			changeLoupeArea(ELoupeSize.E_LOUPE_SIZE_SMALL);
		}

		/// <summary>
		/// [拡大表示 [中]]
		/// </summary>
		private void mDispLoupeMiddle_Click(object sender, EventArgs e) {
			this.changeLoupeArea(ELoupeSize.E_LOUPE_SIZE_MID);
		}

		/// <summary>
		/// [拡大表示 [大]]
		/// </summary>
		private void mDispLoupeLarge_Click(object sender, EventArgs e) {
			this.changeLoupeArea(ELoupeSize.E_LOUPE_SIZE_LARGE);
		}
		#endregion


		#region "[定規表示]"
		/// <summary>
		/// [定規表示]:メニュー「定規表示」やコンテキストメニュー「定規」がクリックされた時のイベントプロセスです。
		/// </summary>
		private void mDispRulerOff_Click(object sender, System.EventArgs e) {
			// The menu item and the context menu item share this one handler; changeRulerMode
			// works out the new state on its own.
			changeRulerMode();
		}
		#endregion  "[定規表示]ここまで"


		/// <summary>
		/// menuEditにマウスが乗った時
		/// </summary>
		private void menuEdit_DropDownOpening(object sender, System.EventArgs e) {
			int disp_no = 0;
			bool bLoupe = MainWindow.GetReviewLoupeLock(ref disp_no);

			//回転処理undo/redo対応用
			mUndo.Enabled = isUndo();
			// Undo and redo state comes from isUndo and isRedo rather than FuncMenuEnable, so the
			// loupe lock does not affect them.
			mRedo.Enabled = isRedo();

			// 回転右 左 
			mRotateR.Enabled = FuncMenuEnable.IsReviewEditRotateRorL_SEPARATE(m_item, bLoupe,
				duplicateImage == DuplicateImage.Duplicate);
			// Both rotate items use the same check with the same arguments, so they are always
			// enabled or disabled together.
			mRotateL.Enabled = FuncMenuEnable.IsReviewEditRotateRorL_SEPARATE(m_item, bLoupe,
				duplicateImage == DuplicateImage.Duplicate);
			// アクティベート状態設定 

			// 印付け 
			mMark.Enabled = FuncMenuEnable.IsReviewEditMark_SEPARATE(m_item, bLoupe,
				duplicateImage == DuplicateImage.Duplicate);
			mLock.Enabled = FuncMenuEnable.IsReviewEditLock_SEPARATE(m_item, bLoupe,
				duplicateImage == DuplicateImage.Duplicate);
			mDelete.Enabled = FuncMenuEnable.IsReviewEditDelete_SEPARATE(m_item, bLoupe,
				duplicateImage == DuplicateImage.Duplicate);

			// アクティベート状態設定 
			this.mMark.Text = BusinessLogicMenu.GetReviewMenuTitleMark(
				duplicateImage == DuplicateImage.Duplicate, m_item.Mark);

			// The mark and lock titles are recomputed from m_item's Mark and Lock values and the
			// duplicate state each time the menu opens.
			this.mLock.Text = BusinessLogicMenu.GetReviewMenuTitleLock(
				duplicateImage == DuplicateImage.Duplicate, m_item.Lock);

			// [☆☆☆☆☆（5つ星）]ボタン
			this.mRateOne.Enabled = FuncMenuEnable.IsReviewEditMark_SEPARATE(m_item, bLoupe,
				duplicateImage == DuplicateImage.Duplicate);

			// [☆☆☆☆（4つ星）]ボタン
			this.mRateTwo.Enabled = FuncMenuEnable.IsReviewEditMark_SEPARATE(m_item, bLoupe,
				duplicateImage == DuplicateImage.Duplicate);

			// [☆☆☆（3つ星）]ボタン
			this.mRateThree.Enabled = FuncMenuEnable.IsReviewEditMark_SEPARATE(m_item, bLoupe,
				duplicateImage == DuplicateImage.Duplicate);

			// [☆☆（2つ星）]ボタン
			this.mRateFour.Enabled = FuncMenuEnable.IsReviewEditMark_SEPARATE(m_item, bLoupe,
				duplicateImage == DuplicateImage.Duplicate);

			// [☆（1つ星）]ボタン
			this.mRateFive.Enabled = FuncMenuEnable.IsReviewEditMark_SEPARATE(m_item, bLoupe,
				duplicateImage == DuplicateImage.Duplicate);

			// [星なし]ボタン
			this.mRateNone.Enabled = FuncMenuEnable.IsReviewEditMark_SEPARATE(m_item, bLoupe,
				duplicateImage == DuplicateImage.Duplicate);

			//rateボタンのアクティベート状態から親メニューの状態を決める
			this.mRate.Enabled = (this.mRateOne.Enabled ||
				this.mRateTwo.Enabled ||
				this.mRateThree.Enabled ||
				this.mRateFour.Enabled ||
				this.mRateFive.Enabled ||
				this.mRateNone.Enabled) ? true : false;

			// [赤ラベル]
			this.mLabelRed.Enabled = FuncMenuEnable.IsReviewEditMark_SEPARATE(m_item, bLoupe,
				duplicateImage == DuplicateImage.Duplicate);

			// [黄ラベル]
			this.mLabelYellow.Enabled = FuncMenuEnable.IsReviewEditMark_SEPARATE(m_item, bLoupe,
				duplicateImage == DuplicateImage.Duplicate);

			// [緑ラベル]
			this.mLabelGreen.Enabled = FuncMenuEnable.IsReviewEditMark_SEPARATE(m_item, bLoupe,
				duplicateImage == DuplicateImage.Duplicate);

			// [青ラベル]
			this.mLabelBlue.Enabled = FuncMenuEnable.IsReviewEditMark_SEPARATE(m_item, bLoupe,
				duplicateImage == DuplicateImage.Duplicate);

			// [紫ラベル]
			this.mLabelPurple.Enabled = FuncMenuEnable.IsReviewEditMark_SEPARATE(m_item, bLoupe,
				duplicateImage == DuplicateImage.Duplicate);

			// [ラベル無し]
			this.mLabelNone.Enabled = FuncMenuEnable.IsReviewEditMark_SEPARATE(m_item, bLoupe,
				duplicateImage == DuplicateImage.Duplicate);

			//labelボタンのアクティベート状態から親メニューの状態を決める
			this.mLabel.Enabled = (
				this.mLabelRed.Enabled ||
				this.mLabelYellow.Enabled ||
				this.mLabelGreen.Enabled ||
				this.mLabelBlue.Enabled ||
				this.mLabelPurple.Enabled ||
				this.mLabelNone.Enabled
				) ? true : false;
			// 印付け ここまで 

			checkX3fSettingMenuView();

		}



		/// <summary>
		/// DevelopingDesignationパラメータをリセットします。
		/// </summary>
		/// <param name="tempAdjustParam">エディット操作反映前のパラメータ</param>
		/// <param name="m_AdjustParam">エディット操作反映後のパラメータ（デベロップ指定以外の要素がリセットされている）</param>
		private void ResetDevelopingDesignationParam( ClassAdjustmentParameters tempAdjustParam, ref ClassAdjustmentParameters m_AdjustParam ) {

			//以下はDevelopingDesignation関連アジャストパラメータを復元する
			m_AdjustParam.uiDevelopingDesignation = tempAdjustParam.uiDevelopingDesignation;		// デベロップ指定
			// Besides uiDevelopingDesignation, the crop edges, display edges and display ratio are
			// copied back. Every other field keeps the value undo or redo produced. The ref
			// parameter named m_AdjustParam hides the field of the same name; callers pass the
			// field, so the writes land there.
			m_AdjustParam.usZoomBottom = tempAdjustParam.usZoomBottom;								// 切り出し先　下
			m_AdjustParam.usZoomLeft = tempAdjustParam.usZoomLeft;									// 切り出し先　左
			m_AdjustParam.usZoomRight = tempAdjustParam.usZoomRight;								// 切り出し先　右
			m_AdjustParam.usZoomTop = tempAdjustParam.usZoomTop;									// 切り出し先　上
			m_AdjustParam.usZoomDisplayBottom = tempAdjustParam.usZoomDisplayBottom;				// DevelopingDesignation下
			m_AdjustParam.usZoomDisplayRight = tempAdjustParam.usZoomDisplayRight;					// DevelopingDesignation右
			m_AdjustParam.usZoomDisplayTop = tempAdjustParam.usZoomDisplayTop;						// DevelopingDesignation上
			m_AdjustParam.usZoomDisplayLeft = tempAdjustParam.usZoomDisplayLeft;					// DevelopingDesignation左
			// With these fields restored, undo and redo change the adjustments while the zoom
			// ratio and visible area stay as they were before the step.
			m_AdjustParam.srDisplayRatio = tempAdjustParam.srDisplayRatio;							// 表示ズーム率

		}

		/// <summary>
		/// [元に戻す]メニュー、コンテキストメニュー押下時の処理です.
		/// </summary>
		private void mUndo_Click(object sender, EventArgs e) {
			// When isUndo reports no step, the handler returns before cloning the parameters or
			// calling the main process.
			if (!isUndo()) {
				return;
			}

			//以下はDevelopingDesignationパラメータ復元用
			ClassAdjustmentParameters tempAdjustParam = m_AdjustParam.clone();

			// BackupItemのデータを加工結果に反映 
			m_mainProcess.undoAdjustment(this.m_reviewWindowNo - 1, ref m_AdjustParam);

			// The titles are recomputed after undoAdjustment, so they show m_item as it is once
			// the backup has been applied.
			this.mMark.Text = BusinessLogicMenu.GetReviewMenuTitleMark(
				duplicateImage == DuplicateImage.Duplicate, m_item.Mark);
			this.mLock.Text = BusinessLogicMenu.GetReviewMenuTitleLock(
				duplicateImage == DuplicateImage.Duplicate, m_item.Lock);

			//パレットUI表示状態の値が変わっているのでリセット
			PaletteParam.setPaletteParam(m_AdjustParam, m_Capability, this.m_CbPaletteParamChange, false);

			// The palette and aspect controls are reloaded from the restored parameters; the same
			// callback and a false flag are passed to both.
			setAspectParam(m_AdjustParam, m_Capability, this.m_CbPaletteParamChange, false);

			// The restored eProcessMode decides between the colour and mono update. The pre-undo
			// clone is passed as the first argument, and the restored parameters by ref.
			if (m_AdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR) {
				// UpdateReviewImage
				BusinessLogic.UpdateFiledPresentsColor(tempAdjustParam, false, ref m_AdjustParam, true);
			} else {
				// UpdateReviewImage
				BusinessLogic.UpdateFiledPresentsMono(tempAdjustParam, false, ref m_AdjustParam, true);
			}

			//エディットバックアップからのDevelopingDesignationパラメータを復元する。
			ResetDevelopingDesignationParam(tempAdjustParam, ref m_AdjustParam);

			// The histogram flag is derived only after the designation fields are put back, so it
			// sees the final parameter set.
			m_bHistogramUpdate = isHistogramUpdate(m_AdjustParam);

			// リクエスト実行
			getEditImageRequest(E_RPEventID.E_RP_EVENT_SETTING);

		}

		/// <summary>
		/// [やり直し]メニュー、コンテキストメニュー押下時の処理です.
		/// </summary>
		private void mRedo_Click(object sender, EventArgs e) {
			// Mirrors mUndo_Click step for step, with isRedo as the guard and redoAdjustment in
			// place of undoAdjustment.
			if (!isRedo()) {
				return;
			}

			//以下はDevelopingDesignationパラメータ復元用
			ClassAdjustmentParameters tempAdjustParam = m_AdjustParam.clone();

			// BackupItemのデータを加工結果に反映 
			m_mainProcess.redoAdjustment(this.m_reviewWindowNo - 1, ref m_AdjustParam);


			// Recomputed after redoAdjustment for the same reason as in undo: the texts follow
			// m_item once the backup is applied.
			this.mMark.Text = BusinessLogicMenu.GetReviewMenuTitleMark(
				duplicateImage == DuplicateImage.Duplicate, m_item.Mark);
			this.mLock.Text = BusinessLogicMenu.GetReviewMenuTitleLock(
				duplicateImage == DuplicateImage.Duplicate, m_item.Lock);

			//パレットUI表示状態の値が変わっているのでリセット
			PaletteParam.setPaletteParam(m_AdjustParam, m_Capability, this.m_CbPaletteParamChange, false);

			setAspectParam(m_AdjustParam, m_Capability, this.m_CbPaletteParamChange, false);

			if (m_AdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR) {
				// UpdateReviewImage
				BusinessLogic.UpdateFiledPresentsColor(tempAdjustParam, false, ref m_AdjustParam, true);
			} else {
				// UpdateReviewImage
				BusinessLogic.UpdateFiledPresentsMono(tempAdjustParam, false, ref m_AdjustParam, true);
			}

			//エディットバックアップからのDevelopingDesignationパラメータを復元する。
			ResetDevelopingDesignationParam(tempAdjustParam, ref m_AdjustParam);

			// As in undo, this is evaluated after ResetDevelopingDesignationParam, just before the
			// SETTING request is sent.
			m_bHistogramUpdate = isHistogramUpdate(m_AdjustParam);

			// リクエスト実行
			getEditImageRequest(E_RPEventID.E_RP_EVENT_SETTING);
		}


		/// <summary>
		/// ［画像右回転］
		/// </summary>
		private void btnRotate_R_Click(object sender, EventArgs e) {
			// Right rotation passes Rotate90FlipNone (90 degrees clockwise). Left rotation passes
			// Rotate270FlipNone, which equals 90 degrees counter-clockwise.
			rotateFileFunc(System.Drawing.RotateFlipType.Rotate90FlipNone);
		}

		/// <summary>
		/// ［画像左回転］
		/// </summary> 
		private void btnRotate_L_Click(object sender, EventArgs e) {
			rotateFileFunc(System.Drawing.RotateFlipType.Rotate270FlipNone);
		}

		/// <summary>
		/// [印を付ける]メニュー、ボタン、コンテキストメニュー押下時の処理です.
		/// </summary>
		private void mMark_Click(object sender, EventArgs e) {
			markFileFunc();
		}

		#region "[☆☆☆☆☆（5つ星）]"
		/// <summary>
		/// [☆☆☆☆☆（5つ星）]メニュー、ボタン、コンテキストメニュー押下時の処理です.
		/// </summary>
		private void mRateOne_Click(object sender, System.EventArgs e) {
			// The value passed follows the handler name: mRateOne passes 1 through mRateFive
			// passing 5, and mRateNone passes 0.
			rateFileFunc(1);
		}
		#endregion


		#region "[☆☆☆☆（4つ星）]"
		/// <summary>
		/// [☆☆☆☆（4つ星）]メニュー、ボタン、コンテキストメニュー押下時の処理です.
		/// </summary>
		private void mRateTwo_Click(object sender, System.EventArgs e) {
			rateFileFunc(2);
		}
		#endregion


		#region "[☆☆☆（3つ星）]"
		/// <summary>
		/// [☆☆☆（3つ星）]メニュー、ボタン、コンテキストメニュー押下時の処理です.
		/// </summary> 
		private void mRateThree_Click(object sender, System.EventArgs e) {
			rateFileFunc(3);
		}
		#endregion


		#region "[☆☆（2つ星）]"
		/// <summary>
		/// [☆☆（2つ星）]メニュー、ボタン、コンテキストメニュー押下時の処理です.
		/// </summary> 
		private void mRateFour_Click(object sender, System.EventArgs e) {
			rateFileFunc(4);
		}
		#endregion


		#region "[☆（1つ星）]"
		/// <summary>
		/// [☆（1つ星）]メニュー、ボタン、コンテキストメニュー押下時の処理です.
		/// </summary> 
		private void mRateFive_Click(object sender, System.EventArgs e) {
			rateFileFunc(5);
		}
		#endregion


		#region "[星なし]"
		/// <summary>
		/// [星なし]メニュー、ボタン、コンテキストメニュー押下時の処理です.
		/// </summary> 
		private void mRateNone_Click(object sender, System.EventArgs e) {
			rateFileFunc(0);
		}
		#endregion


		#region "[赤ラベル]"
		/// <summary>
		/// [赤ラベル]メニュー、ボタン、コンテキストメニュー押下時の処理です.
		/// </summary>
		private void mLabelRed_Click(object sender, System.EventArgs e) {
			// Label handlers pass 1 to 5 in the order red, yellow, green, blue, purple, and 0 for
			// no label.
			this.labelFileFunc(1);
		}
		#endregion


		#region "[黄ラベル]"
		/// <summary>
		/// The yellow label passes 2, between red (1) and green (3).
		/// </summary>
		private void mLabelYellow_Click(object sender, System.EventArgs e) {
			this.labelFileFunc(2);
		}
		#endregion


		#region "[緑ラベル]"
		/// <summary>
		/// [緑ラベル]メニュー、ボタン、コンテキストメニュー押下時の処理です.
		/// </summary> 
		private void mLabelGreen_Click(object sender, System.EventArgs e) {
			this.labelFileFunc(3);
		}
		#endregion


		#region "[青ラベル]"
		/// <summary>
		/// [青ラベル]メニュー、ボタン、コンテキストメニュー押下時の処理です.
		/// </summary>
		private void mLabelBlue_Click(object sender, System.EventArgs e) {
			this.labelFileFunc(4);
		}
		#endregion


		#region "[紫ラベル]"
		/// <summary>
		/// [紫ラベル]メニュー、ボタン、コンテキストメニュー押下時の処理です.
		/// </summary> 
		private void mLabelPurple_Click(object sender, System.EventArgs e) {
			this.labelFileFunc(5);
		}
		#endregion


		#region "[ラベル無し]"
		/// <summary>
		/// [ラベル無し]メニュー、ボタン、コンテキストメニュー押下時の処理です.
		/// </summary>
		private void mLabelNone_Click(object sender, System.EventArgs e) {
			labelFileFunc(0);
		}
		#endregion


		#region "[ロック/ロック解除]"
		/// <summary>
		/// [ロック/ロック解除]メニュー、ボタン、コンテキストメニュー押下時の処理です.
		/// </summary>
		private void mLock_Click(object sender, System.EventArgs e) {
			lockFileFunc();
		}
		#endregion

		#region "[ファイル削除]"
		/// <summary>
		/// [ファイル削除]メニュー、ボタン押下時の処理です.
		/// </summary>
		private void mDelete_Click(object sender, System.EventArgs e) {
			// The file count and current position are read before the access check and the
			// deletion, because both change once the file is gone.
			try {
				int icnt = m_MultiCtrlLeft.ctmtxtstepFileNo.MaxValue;
				int index = m_MultiCtrlLeft.ctmtxtstepFileNo.IntValue;

				String fileName = m_item.FileName;
				MainWindow wLibraryWindow = MainWindow.GetInstance(null);
	
				// ペイントユーザー関数アクセス禁止チェック 
				if( m_mainProcess.checkFuncImage() ) { // アクセス禁止 
					// A blocked access returns quietly from inside the try, without setting the
					// error-close flag.
					return; // 処理停止 
				}
				
				// When deleteFileFunc returns false, the window and its controls are left exactly
				// as they were.
				if (wLibraryWindow.deleteFileFunc( fileName )) {
					// If the step control's maximum was 1, the deleted file was the only one, so
					// the window closes and marks the close as an error close.
					if (1 == icnt) {
						m_reviewWindowErrorClose = true;
						this.Close();
					} else {
						// 保存するボタン Enable 変更 
						m_MultiCtrlMid.btnPltSave.Enabled = false;
						// 保存するボタン Enable 変更 ここまで 

						if (EReturnStatus.E_RTS_NORMAL != m_mainProcess.getRequestProcessExecute(E_RPEventID.E_RP_EVENT_NEW_REV_WINDOW, null)) {
							//前の画像だけ無い場合は後ろを表示させる。ファイルが無い場合はビューワが上記の処理で閉じてる。
							//これで後ろがあればそれを選択する。隣がなければさらに前を表示する。
							if (m_clv.SafeItems.Count == index -1) {
								// This fallback runs only when the new-review-window request does
								// not return E_RTS_NORMAL. Example: with 5 files and the 5th
								// shown, 4 remain, which equals 5 - 1, so setNextPrevItem gets 4.
								setNextPrevItem(m_clv.SafeItems.Count);
							} else {
								// Example: with 5 files and the 3rd shown, 4 remain, which does
								// not equal 3 - 1, so setNextPrevItem gets 3, the same position
								// number as before the delete.
								setNextPrevItem(index);
							}
						}
					}
				}
			} catch (LanveNorException wLanveNorException) {
				// The error-close flag is set, and this window and the file name are attached to
				// the exception before it is rethrown to an outer handler.
				m_reviewWindowErrorClose = true;
				wLanveNorException.oWindow = this;
				wLanveNorException.strFileName = m_item.FileName;
				throw wLanveNorException;
			} catch (Exception wException) {
				m_reviewWindowErrorClose = true;
				// Any other exception is passed, with the file name and this window, to a static
				// helper on the exception type that raises it.
				LanveNorException.throwDortanexException(wException, m_item.FileName, this);
			}
		}



		#endregion


		#region "[X3Fファイルのビューア補正設定]"
		/// <summary>
		/// [X3Fファイルのビューア補正と言う表記に伴う修正]
		/// </summary>
		private void mX3fSetting_Click(object sender, System.EventArgs e)
		{
			// Files that are not TIFF or FOVi and have a version below 0x00040000 run
			// x3fSettingFunc only while mAdjustX3f is in the adjust menu. All other files run it
			// only when the click comes from a CtmButtonRepair.
			if (this.imageFileInfo.FileType != EmFileType.TIFF && this.imageFileInfo.version < 0x00040000
					&& this.imageFileInfo.FileType != EmFileType.FOVi && this.imageFileInfo.FileType != EmFileType.FOVi && this.imageFileInfo.FileType != EmFileType.FOVi) {
				if(this.menuAdjut.DropDownItems.Contains(this.mAdjustX3f)) {
					x3fSettingFunc();
				}
			} else {
				if (sender is CtmButtonRepair)  x3fSettingFunc();
			}
		}
		#endregion

		#region "[現像手順のビューア補正と言う表記に伴う修正]"
		/// <summary>
		/// [現像手順のビューア補正と言う表記に伴う修正]:
		/// </summary>
		private void mX3fSettingG_Click(object sender, EventArgs e) {
			// Whether mAdjustX3fG1 is in the adjust menu decides if the group items apply; when it
			// is not there, nothing is changed.
			if (!this.menuAdjut.DropDownItems.Contains(this.mAdjustX3fG1)) { //メニューの表示条件を参照
				return;
			}
			// Name matching works as in mAdjustX3fG_Click: an unmatched sender leaves the selected
			// section unchanged, and a non-menu-item sender makes the cast throw.
			if (((CtmToolStripMenuItem)sender).Name.CompareTo(this.mX3fSettingG1.Name) == 0) {
				m_MultiCtrlMid.eSelectedSection = E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1;
			}
			else if (((CtmToolStripMenuItem)sender).Name.CompareTo(this.mX3fSettingG2.Name) == 0) {
				m_MultiCtrlMid.eSelectedSection = E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2;
			}
			else if (((CtmToolStripMenuItem)sender).Name.CompareTo(this.mX3fSettingG3.Name) == 0) {
				m_MultiCtrlMid.eSelectedSection = E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3;
			}

			// パネル遷移 
			if (pnlAdjustMode != null) {
				pnlAdjustMode.setControl(m_MultiCtrlMid);
			}

			// Unlike mAdjustX3fG_Click, this path calls x3fSettingFunc and does not pass the
			// section change on in X3F filter mode.
			x3fSettingFunc();
		}
		#endregion

		/// <summary>
		/// menuFileにマウスが乗った時
		/// </summary>
		private void menuFile_DropDownOpening(object sender, System.EventArgs e) {
			int disp_no = 0;
			// Here disp_no is used: it is passed to the new-review check below, alongside the lock
			// flag.
			bool bLoupe = MainWindow.GetReviewLoupeLock(ref disp_no);

			// [新規レビュー]
			this.mNewReview.Enabled = FuncMenuEnable.IsReviewFileOpenNew_SEPARATE(m_item, bLoupe, disp_no);

			// [ドキュメントを保存] 
			mSaveData.Enabled = FuncMenuEnable.IsReviewFileSaveDocument_SEPARATE(m_item, bLoupe);
			// [ドキュメントを保存] ここまで 

			// [写真情報] 
			this.mInfo.Enabled = FuncMenuEnable.IsReviewFilePhotoInfo_SEPARATE(m_item,
				bLoupe, duplicateImage == DuplicateImage.Duplicate);
			// [写真情報] ここまで 

			// [環境設定のインポート] 
			mImport.Enabled = FuncMenuEnable.IsReviewFileImportExport_SEPARATE(m_item, bLoupe);
			// [環境設定のインポート] ここまで 

			// [環境設定のエクスポート] 
			this.mExport.Enabled = FuncMenuEnable.IsReviewFileImportExport_SEPARATE(m_item, bLoupe);
			// [環境設定のエクスポート] ここまで 

			// [印刷設定] 
			this.mPrinterSetting.Enabled = FuncMenuEnable.IsReviewFilePrinterSetting_SEPARATE(m_item, bLoupe);
			// [印刷設定] ここまで 

			// [印刷] 
			this.mPrint.Enabled = FuncMenuEnable.IsReviewFilePrint_SEPARATE(m_item, bLoupe);
			// [印刷] ここまで 

			// [ウインドウを閉じる]
			mClose.Enabled = FuncMenuEnable.IsReviewFileClose_SEPARATE(m_item, bLoupe);
			// [ウインドウを閉じる] ここまで 

			// [終了] 
			mExit.Enabled = FuncMenuEnable.IsReviewFileTerminate_SEPARATE(m_item, bLoupe);
			// [終了] ここまで 

		}

		/// <summary>
		/// [新規レビュー]
		/// </summary>
		private void mNewReview_Click(object sender, System.EventArgs e) {
			try {
				MainWindow wLibraryWindow = MainWindow.GetInstance(null);
				// runReviewWindow receives true and the current item. Exceptions are handled the
				// same way as in mDelete_Click.
				wLibraryWindow.runReviewWindow(true, m_item);
			} catch (LanveNorException wLanveNorException) {
				m_reviewWindowErrorClose = true;
				wLanveNorException.oWindow = this;
				wLanveNorException.strFileName = m_item.FileName;
				throw wLanveNorException;
			} catch (Exception wException) {
				m_reviewWindowErrorClose = true;
				LanveNorException.throwDortanexException(wException, m_item.FileName, this);
			}
		}

		/// <summary>
		/// [ドキュメントを保存]
		/// </summary>
		private void mSaveData_Click(object sender, System.EventArgs e) {
			// When the click comes from a toolbar button, isStayAfterMouseUp is set after the save
			// dialog method returns.
			showSaveImageRev();

			//メニューが閉じてしまわないようにする
			if (sender is CtmToolBarButton) {
				(sender as CtmToolBarButton).isStayAfterMouseUp = true;
			}
		}

		/// <summary>
		/// [写真情報]
		/// </summary>
		private void mInfo_Click(object sender, System.EventArgs e) {
			MainWindow wParentWindow = MainWindow.GetInstance(null);
			// The photo dialog is shown first, and only then given this window and its item.
			wParentWindow.showPhotoDialog(this);
			wParentWindow.setItemToPhotoDialogFromRev(this, m_item);
		}


		/// <summary>
		/// ［環境設定のインポート］
		/// </summary>
		private void mImport_Click(object sender, System.EventArgs e) {
			importSetting();
		}

		/// <summary>
		/// [環境設定のエクスポート]
		/// </summary>
		private void mExport_Click(object sender, System.EventArgs e) {
			exportSetting();
		}


		/// <summary>
		/// [プリンタ設定]
		/// </summary>
		private void mPrinterSetting_Click(object sender, EventArgs e) {
			// Printer settings are handled entirely by MainWindow; this window sets no state of
			// its own.
			MainWindow wLibraryWindow = MainWindow.GetInstance(null);
			wLibraryWindow.showPrinterSettig();
		}

		/// <summary>
		/// [印刷]
		/// </summary>
		private void mPrint_Click(object sender, EventArgs e) {
			MainWindow wMainWindow = MainWindow.GetInstance(null);
			// ペイントユーザー処理による関数アクセス禁止チェック 
			if (m_mainProcess.checkFuncImage()) { //アクセス禁止 
				LanveNorUtility.Log("ReviewWindow.mPrintClick() canceled for m_mainProcess.checkFuncImage() == true.");
				return; // 処理停止 
			}

			// Follows the same steps as mPrintConText_Click, except that the designation is always
			// 0 and RequestComposeRetry is set after the dialog returns rather than before.
			cashPictImage();
			m_mainProcess.DisplayingPrintDialogNo = reviewWindowNo;

			// レビューウィンドウ 印刷ダイアログ 表示レビューウインドウ番号 ここまで 
			//templimagestringストック
			if (Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi) {
				wMainWindow.inputimage =
					m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray
					[m_reviewWindowNo - 1].cpInputImage;
			} else {
				wMainWindow.inputimage = IntPtr.Zero;
			}

			m_AdjustParam.eBinningSetting = m_eBinningSetting;
			m_AdjustParam.bGPUProcessing = m_bGPUProcessing;
			m_AdjustParam.stSavedGPUCard = m_stbGPU;

			//印刷ダイアログ表示	//直接渡すとapplyと衝突する可能性があるので書き換える必要性がある時は複製をわたます
			ClassAdjustmentParameters printAdjustParam = m_AdjustParam.clone();
			// Full-resolution mode is not checked here; the clone always carries developing
			// designation 0.
			printAdjustParam.uiDevelopingDesignation = 0u;
			wMainWindow.showPrintDialog(true, printAdjustParam, Item);

			m_mainProcess.RequestComposeRetry = true;	//強制印刷ダイアログから呼び出された場合はフラグを立てる

			//プリントダイアログ画面表示番号リセット
			m_mainProcess.ResetDisplayingPrintDialogNo();
			// Restores the image set aside by cashPictImage, after the dialog number has been
			// cleared.
			returnPictImage();
		}

		/// <summary>
		/// [ウインドウを閉じる]
		/// </summary>
		private void mClose_Click(object sender, System.EventArgs e) {
			// Closes through normal form closing, without setting the error-close flag that the
			// delete and exception paths set.
			Close();
		}



		/// <summary>
		/// [終了]
		/// </summary>
		private void mExit_Click(object sender, System.EventArgs e) {
			MainWindow wMainWindow = MainWindow.GetInstance(null);
			// Exit is delegated to MainWindow, which owns the application-wide shutdown.
			wMainWindow.ApplicationExit();
		}

		#region "ヘルプメニュー"

		/// <summary>
		/// menumHelpにマウスが乗った時
		/// </summary>
		private void menuHelp_DropDownOpening(object sender, EventArgs e) {
			int disp_no = 0;
			bool bLoupe = MainWindow.GetReviewLoupeLock(ref disp_no);

			// Each help item uses its own FuncMenuEnable check; unlike the other menus, no
			// setEnable helpers run afterwards.
			this.mHelpBRIREREL.Enabled = FuncMenuEnable.IsReviewHelpLanveNor_SEPARATE(m_item, bLoupe);
			this.mUpdateBRIREREL.Enabled = FuncMenuEnable.IsReviewHelpUpdateBRIREREL_SEPARATE(m_item, bLoupe);
			this.mAboutBRIREREL.Enabled = FuncMenuEnable.IsReviewHelpAboutBRIREREL_SEPARATE(m_item, bLoupe);
			this.mSWN.Enabled = FuncMenuEnable.IsReviewHelpDortanexSPPWWNet_SEPARATE(m_item, bLoupe);
		}

		/// <summary>
		/// ［DORTANEX PhotoPro ヘルプ］
		/// </summary>
		private void mHelpBRIREREL_Click(object sender, EventArgs e) {
			MainWindow wParentWindow = MainWindow.GetInstance(null);
			wParentWindow.showHelpFile();
		}

		/// <summary>
		/// ［Web上のアップデート情報を表示］
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mUpdateBRIREREL_Click(object sender, EventArgs e) {
			MainWindow wParentWindow = MainWindow.GetInstance(null);
			wParentWindow.ShowUpdateInfoDialog();
		}

		/// <summary>
		/// ［DORTANEX PhotoPro バージョン情報］
		/// </summary>
		private void mAboutBRIREREL_Click(object sender, EventArgs e) {
			MainWindow wParentWindow = MainWindow.GetInstance(null);
			wParentWindow.showAboutBrirerelDialog();
		}

		/// <summary>
		/// ［DORTANEX PhotoPro.WW］
		/// </summary>
		private void mSWN_Click(object sender, EventArgs e) {
			MainWindow wParentWindow = MainWindow.GetInstance(null);
			wParentWindow.showSWNDialog();
		}
		#endregion


		#region "操作カーソル情報"
		/// <summary>
		/// 操作時の画面上のカーソル情報
		/// </summary>
		private static Cursor m_curLae = CursorCreator.CreateCursorFromPng( LanveNor.Properties.Resources.LAE_Cursor, 8, 19 );
		/// <summary>
		/// These cursors are static, so they are built once from embedded PNG resources when the
		/// class is first used and shared by every review window.
		/// </summary>
		private static Cursor m_curEyeDrop = CursorCreator.CreateCursorFromPng(LanveNor.Properties.Resources.EyeDropCursor, 1, 14);
		private static Cursor m_curFrg = CursorCreator.CreateCursorFromPng(LanveNor.Properties.Resources.FRG_Cursor, 5, 17);

		private static Cursor m_curHandPalm = CursorCreator.CreateCursorFromPng(LanveNor.Properties.Resources.hand_01, 12, 12);
		private static Cursor m_curHandGrasp = CursorCreator.CreateCursorFromPng(LanveNor.Properties.Resources.hand_02, 12, 12);

		private static Cursor m_curLoupePlus = CursorCreator.CreateCursorFromPng(LanveNor.Properties.Resources.loupe_plus, 12, 12);
		private static Cursor m_curLoupeLock = CursorCreator.CreateCursorFromPng(LanveNor.Properties.Resources.Lopelock_icon, 0, 0);

		#endregion


		/// <summary>
		/// 左側のコントロールをツールストリップに配置するためのホスト
		/// </summary>
		[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)] 
		public class ToolStripMultiControllersLeft: ToolStripControlHost {
			/// <summary>
			/// Wraps a new ctmRvToolctrlLeftS in a ToolStripControlHost so it can sit in a
			/// ToolStrip. The attribute makes it selectable in the designer for ToolStrip and
			/// StatusStrip, and each host creates its own control.
			/// </summary>
			public ToolStripMultiControllersLeft(): base(new ctmRvToolctrlLeftS()) {}
		}


	}


}
