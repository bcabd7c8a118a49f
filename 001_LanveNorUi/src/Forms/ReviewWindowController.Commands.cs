/*
 * Part of the review window controller that handles editing commands. It saves adjustment settings
 * for special-format files, behind a warning dialog and a read-only check, then rebuilds the
 * thumbnail and reloads file info. It also runs undo and redo of adjustments and sets the checked
 * state of the loupe-size menu. It prepares guide-panel parameters, dispatches and validates
 * toolbar commands, resizes the toolbar and info frames per character-icon size, and tracks loupe
 * lock. Shared state includes m_item, m_AdjustParam, m_MP and m_GuideCtlParam, with BaseImage
 * reads guarded by Utility.m_CritSecBaseImage. initGuideParam raises bRevInitRcDisp, and the next
 * setGuideParam call consumes it once.
 */
using System;
using System.Drawing;
using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Forms
{
	public partial class ReviewWindowController : NSWindowController, IWindowDelegate,
		IToolbarItemValidation, IErrDialogObserver
	{
		// Sドライブ上に設定保存し、編集ファイルがx3fの場合、そのメッセージを表示する
		public void x3fSettingFuncMsg(string strMsg)
		{
			// btn becomes OK in two ways: the stored preference suppresses the dialog, or the user
			// presses OK in it. Any other result falls through to HandleAdjustSectionChanged at
			// the end.
			var	btn = DialogResult.Cancel;
			string val;
			// 設定「警告メッセージ--Sドライブ上に設定を保存」のXMLからの値を取得
			val = LanveNor.Manager.PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Warning/X3FSaveAlert");
			bool	bNoX3FSettingToS = false;
			string	valNotSave = null;
			// The message key decides which preference controls suppression. The not-save message
			// uses Warning/X3FNotSaveAlert; any other message uses Warning/X3FSaveAlert.
			if (strMsg == "E_STR_MSGDLG_NOT_SAVE_SETTING")
			{
				valNotSave = LanveNor.Manager.PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Warning/X3FNotSaveAlert");
				// 設定は保存しない（常時保存にもかかわらず、保存できなかった場合のメッセージ）
				bNoX3FSettingToS = true;
			}
			// x3fの設定保存しない警告ときの常時表示しない設定があるとき処理を抜ける
			if ((valNotSave == "0") && bNoX3FSettingToS)
			{
				// Returning here skips the dialog, the save and the HandleAdjustSectionChanged
				// fallback.
				return;
			}
			// x3fの設定保存あるとき
			if (val == "0" && !bNoX3FSettingToS)
			{
				// When X3FSaveAlert is "0", saving goes ahead as if OK were pressed. For the
				// not-save message this value is ignored, so that dialog still shows unless
				// X3FNotSaveAlert is "0".
				btn = DialogResult.OK;
			}
			
			if (btn != DialogResult.OK )
			{
				// RunModal blocks until a button is pressed and returns which one, which decides
				// between saving and the fallback below.
				var	msgDlg = new MessageBoxDialogWarningSingular ("E_STR_MSGDLG_WARNING", strMsg);
				btn = msgDlg.RunModal ();
				// チェックボックスが有効ならSドライブ上への特殊形式ファイルに関する警告を表示しない設定を保存。
				if (msgDlg.ctmCheckBoxNoDisplayWarning.State == NSCellStateValue.On) {
					// 設定「設定を保存出来ませんでした」から警告を表示しない
					if (bNoX3FSettingToS)
					{
						// A ticked checkbox writes "0" to the key that matches the message type,
						// and also to Preference/AllWarning. This happens whichever button was
						// pressed.
						LanveNor.Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue ("Warning/X3FNotSaveAlert", "0", true);
					}
					else
					{
						// 環境設定の警告メッセージ「特殊形式ファイルを編集する場合--Sドライブ上に設定を保存」から警告を表示しない
						LanveNor.Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue ("Warning/X3FSaveAlert", "0", true);
					}
					// 環境設定の警告メッセージ「すべて表示する」から警告を表示しない（警告ウインドウから設定を保存しない場合）
					LanveNor.Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue ("Preference/AllWarning", "0", true);
				}
				// Disposed only after its checkbox state has been read above.
				msgDlg.Dispose ();
			}
			// ボタン「OK」なら、設定保存への実行。
			if (btn == DialogResult.OK) {
				// readonly判定
				Foundation.NSFileAttributes fileAttributes = null;
				// If the file or its folder is locked, a read-only error is shown on the main
				// thread and the method returns. Nothing is saved and the section is not reverted.
				if( NSUtility.IsFileDirLocked(m_item.imageFileInfoItem.imageFileInfo.FileName, ref fileAttributes) )
				{
					this.InvokeOnMainThread(delegate
						{
					// 保存先はreadonlyフォルダでした。設定の保存ができませんでした。
						MessageBoxDialogOK dialogReadOnly = new MessageBoxDialogOK(
							"E_STR_MSGDLG_ERROR",
							"E_STR_MSGDLG_ERR_READONLY",
							m_item.imageFileInfoItem.imageFileInfo.FileName,
							false);
						dialogReadOnly.RunModal();
						dialogReadOnly.Dispose();
						});

					return;
				}
				// Tools are disabled before the last section is recorded and the parameters are
				// saved.
				updateRvToolsEnable(false);
				m_MP.setSppaLastSection(m_item.imageFileInfoItem.imageFileInfo, rvToolController.eSppaSection, m_AdjustParam.eProcessMode);
				// X3Fなら x3f設定保存
				m_MP.saveX3FAdjustmentParametersMain(m_item.imageFileInfoItem.imageFileInfo, m_AdjustParam);
				// Files whose version is at or above 262144 also store the selected section, as an
				// int string, under SaveDlg/SppaSelectGroup.
				if(262144 <= m_item.imageFileInfoItem.imageFileInfo.version)
				{
					LanveNor.Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/SppaSelectGroup", ((int)rvToolController.eSppaSection).ToString(),true);
				}

				EmColor	emColor;
				uint	m_w32ColorFilterArray;
				m_w32ColorFilterArray = 0;
				emColor = EmColor.EM_COLOR_LINEAR;
				// emColor stays linear unless the tag mark value can be read. If it can, bit 1
				// picks circular and otherwise RGGB: a value of 3 gives circular, a value of 1
				// gives RGGB.
				if( LanveNor.Manager.FileIOManager.FileIOUtility.getFileTagMarkValue( m_item.imageFileInfoItem.imageFileInfo, ref m_w32ColorFilterArray ) )
				{
					if ( (m_w32ColorFilterArray & (1<<1)) != 0 )
					{
						emColor = EmColor.EM_COLOR_CIRCULAR;
					}else{
						emColor = EmColor.EM_COLOR_RGGB;
					}
				}

				// 変更した情報をサムネイルに反映
				var image = new Bitmap(BaseImage);
				// A copy of BaseImage is rotated, so the base image itself is untouched. Each
				// horizon variant rotates by the same angle as its plain one, and any other
				// eRotate value leaves the copy as it is.
				switch (AdjustParam.eRotate)
				{
				case ERotate.E_ROTATE_90:
				case ERotate.E_ROTATE_90_HORIZON:
					image.RotateFlip(RotateFlipType.Rotate90FlipNone);
					break;
				
				case ERotate.E_ROTATE_180:
				case ERotate.E_ROTATE_180_HORIZON:
					image.RotateFlip(RotateFlipType.Rotate180FlipNone);
					break;
				
				case ERotate.E_ROTATE_270:
				case ERotate.E_ROTATE_270_HORIZON:
					image.RotateFlip(RotateFlipType.Rotate270FlipNone);
					break;
			
				}

				// The thumbnail is built from the rotated copy, which is disposed right
				// afterwards.
				m_MP.setThumbnailImage (m_item.imageFileInfoItem.imageFileInfo, emColor, image);
				image.Dispose ();

				// サムネイルを更新
				m_item.RefreshThumbnailImage ();

				// 情報表示の更新
				UpdateAllReviewItemInfo ();

				// photoPro側もSPPAファイル情報を読み直す
				LanveNor.Manager.FileIOManager.FileIOManager fio;
				// File info is re-read into a fresh object and copied into the item only on
				// success. On failure the item keeps its previous info.
				fio = new LanveNor.Manager.FileIOManager.FileIOManager();
				LanveNor.Manager.FileIOManager.ImageFileInfo iFI;
				iFI = new LanveNor.Manager.FileIOManager.ImageFileInfo();
				if (fio.readFileInfo (m_item.imageFileInfoItem.imageFileInfo.FileName, iFI) == LanveNor.Manager.FileIOManager.EmReturn.EM_RETURN_SUCCESS) {
					m_item.imageFileInfoItem.imageFileInfo.copyFileInfo (iFI);
				}
			} else {
				// Reached when the dialog did not end with OK, including cancel. The section
				// change is handled with null event args.
				HandleAdjustSectionChanged (rvToolController, null);
			}
		}

		#region 元に戻す/やり直し
		public bool isUndo()
		{
			// ManageNumber is 1-based, so ManageNumber - 1 indexes this window's entry. The result
			// is true when its undo stack is non-empty.
			bool state = false;
			
			if (m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].undoRedo.getUndoStackListCount() > 0)
			{
				state = true;
			}
			
			return state;
		}

		public bool isRedo()
		{
			// Same lookup as isUndo, but it checks the redo stack.
			bool state = false;
			
			if (m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].undoRedo.getRedoStackListCount() > 0)
			{
				state = true;
			}
			
			return state;
		}

		public void undoAdjust()
		{
			//Undo無：実行しない
			if(!isUndo())
			{
				return;
			}

			// The clone keeps the pre-undo values, because undoAdjustment replaces m_AdjustParam
			// through ref and the preset update below compares old against new.
			ClassAdjustmentParameters	before = m_AdjustParam.clone();
			m_MP.undoAdjustment(ManageNumber - 1, ref m_AdjustParam);

			//パレットをアップデートする
			setPaletteParam(m_AdjustParam, m_capability, AdjustPaletteParamChanged, false);
			// The process mode of the restored parameters chooses whether color or monochrome
			// presets are updated.
			if(m_AdjustParam.eProcessMode == EProcessMode.E_PROCESS_COLOR)
			{
				BusinessLogic.UpdateFiledPresentsColor(before, false, ref m_AdjustParam);
			}else{
				BusinessLogic.UpdateFiledPresentsMono(before, false, ref m_AdjustParam);
			}
			//画像更新する
			getEditImageRequest(E_RPEventID.E_RP_EVENT_ID_REVIEW_UPDATED);
		}

		public void redoAdjust()
		{
			//Redo無：実行しない
			if(!isRedo())
			{
				return;
			}

			// Mirrors undoAdjust: it clones first, applies the redo through ref, refreshes the
			// palette, updates presets by mode and requests a new image.
			ClassAdjustmentParameters	before = m_AdjustParam.clone();
			m_MP.redoAdjustment(ManageNumber - 1, ref m_AdjustParam);

			//パレットをアップデートする
			setPaletteParam(m_AdjustParam, m_capability, AdjustPaletteParamChanged, false);
			if(m_AdjustParam.eProcessMode == EProcessMode.E_PROCESS_COLOR)
			{
				BusinessLogic.UpdateFiledPresentsColor(before, false, ref m_AdjustParam);
			}else{
				BusinessLogic.UpdateFiledPresentsMono(before, false, ref m_AdjustParam);
			}
			//画像更新する
			getEditImageRequest(E_RPEventID.E_RP_EVENT_ID_REVIEW_UPDATED);
		}

		/// <summary>
		/// PhotoProMainWindowController用メソッド
		/// </summary>
		/// <returns>The review menu title lock.</returns>
		public string GetReviewMenuTitleLock()
		{
			// The menu text comes from BusinessLogicMenu, based on whether this window shows a
			// duplicate and on the item's lock state.
			return BusinessLogicMenu.GetReviewMenuTitleLock(duplicateImage == DuplicateImage.Duplicate, m_item.Lock);
		}

		/// <summary>
		/// PhotoProMainWindowController用メソッド
		/// </summary>
		/// <returns>The review menu title mark.</returns>
		public string GetReviewMenuTitleMark()
		{
			return BusinessLogicMenu.GetReviewMenuTitleMark(duplicateImage == DuplicateImage.Duplicate, m_item.Mark);
		}
		#endregion

		#region PicturesBox関係
		/// <summary>
		/// 表示→拡大鏡設定Subメニュー初期表示項目チェック
		/// </summary>
		/// <param name="menuItem">Menu item.</param>
		public void updateDispLoupeConTextChecked(ref NSMenuItem menuItem)
		{
			// Each menu item's Tag holds an ELoupeSize. The item matching the current size is set
			// On and the other two sizes Off: with MID current, a LARGE-tagged item goes Off. Tags
			// or sizes outside these three leave the state unchanged.
			ELoupeSize	loupeSize = pictureBoxController.LoupeSize;
			switch (loupeSize) {
			case Common.ELoupeSize.E_LOUPE_SIZE_SMALL:
				switch ((Common.ELoupeSize)(int)menuItem.Tag) {
				case Common.ELoupeSize.E_LOUPE_SIZE_SMALL:
					menuItem.State = NSCellStateValue.On;
					break;
				case Common.ELoupeSize.E_LOUPE_SIZE_MID:
				case Common.ELoupeSize.E_LOUPE_SIZE_LARGE:
					menuItem.State = NSCellStateValue.Off;
					break;
				}
				break;
			case Common.ELoupeSize.E_LOUPE_SIZE_MID:
				switch ((Common.ELoupeSize)(int)menuItem.Tag) {
				case Common.ELoupeSize.E_LOUPE_SIZE_MID:
					menuItem.State = NSCellStateValue.On;
					break;
				case Common.ELoupeSize.E_LOUPE_SIZE_SMALL:
				case Common.ELoupeSize.E_LOUPE_SIZE_LARGE:
					menuItem.State = NSCellStateValue.Off;
					break;
				}
				break;
			case Common.ELoupeSize.E_LOUPE_SIZE_LARGE:
				switch ((Common.ELoupeSize)(int)menuItem.Tag) {
				case Common.ELoupeSize.E_LOUPE_SIZE_SMALL:
				case Common.ELoupeSize.E_LOUPE_SIZE_MID:
					menuItem.State = NSCellStateValue.Off;
					break;
				case Common.ELoupeSize.E_LOUPE_SIZE_LARGE:
					menuItem.State = NSCellStateValue.On;
					break;
				}
				break;
			}
		}
		#endregion

		#region ガイド関係
		private void initGuideParam()
		{
			m_GuideCtlParam.openGuideInfoFromPreference();
			// bColorPrev is false only when the file is X3F or X3I, is X3I or has a version of at
			// least 196608, and the item is Mono. A mono X3I is therefore false at any version,
			// while a mono X3F below that version is true.
			m_GuideCtlParam.bColorPrev = ((m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EM_FILE_X3F
			                               || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EM_FILE_X3I) &&
			                              ((196608u <= m_item.imageFileInfoItem.imageFileInfo.version || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EM_FILE_X3I ) &&
			                               m_item.Mono)) ? false : true;
			m_GuideCtlParam.FileInfo = m_item.imageFileInfoItem.imageFileInfo;
			m_GuideCtlParam.clsAdjustParam = m_AdjustParam;
			// Both navigation images are cleared before initNaviImage rebuilds them from the file
			// info.
			m_GuideCtlParam.imageNaviColor = null;
			m_GuideCtlParam.imageNaviMono = null;
			// Afterwards bRevInitRcDisp is raised, so that the next setGuideParam with a base
			// image tells the guide to reset its display rectangle.
			m_GuideCtlParam.initNaviImage(Item.imageFileInfoItem.imageFileInfo);
			// ガイドウィンドウの矩形を初期化
			bRevInitRcDisp = true;
		}

		private void setGuideParam()
		{
			m_Guide.PictureBoxController = this.pictureBoxController;
			// The picture box controller is attached and its display rect dispatched before the
			// guide parameters are filled in.
			pictureBoxController.DispatchDispRectUpdated();
			// レビュー画像 か EVFデジタルの場合のみ、本体画像を転送
			if(m_eRevWindowSts == E_RevWindowStatus.E_REVW_EVF_REVIEW_DISPLAY)
			{
				// The full base image goes to the guide only in the EVF review display state and
				// is null otherwise. Both assignments take the same lock that guards other
				// BaseImage reads here.
				lock(LanveNor.Ui.Utilities.Utility.m_CritSecBaseImage)
				{
					m_GuideCtlParam.orgImage = BaseImage;
				}
			}else{
				lock(LanveNor.Ui.Utilities.Utility.m_CritSecBaseImage)
				{
					m_GuideCtlParam.orgImage = null;
				}
			}
			// sppaまたはfileinfo
			m_GuideCtlParam.FileInfo = m_item.imageFileInfoItem.imageFileInfo;
			// ベース画像取得サイズ
			if(BaseImage != null)
			{
				// ワーク矩形初期化
				if(bRevInitRcDisp) {
					// The flag is passed on once and then cleared, so later calls do not
					// reinitialize the guide rectangle.
					m_Guide.bInitRcDisp = bRevInitRcDisp;
					bRevInitRcDisp = false;
				}
				// The guide gets the base image's pixel size with an empty rectangle.
				m_GuideCtlParam.setSizeBaseImage(CGRect.Empty, new CGSize((float)BaseImage.Size.Width, (float)BaseImage.Size.Height));
			}
			// GuideParam is assigned last, after all its fields have been set.
			m_Guide.GuideParam = this.m_GuideCtlParam;
		}

		private void resetGuideParam()
		{
			// Only the picture box link is removed; GuideParam stays assigned.
			m_Guide.PictureBoxController = null;
		}

		/// <summary>
		/// ヒストグラム警告画像を PictureBoxController に反映する
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		public void HaneleChangeHistWarningImage(object sender, EventArgs e)
		{
			if(this.pictureBoxController != null)
			{
				// The histogram-warning result image is shown when the warning is on and the image
				// exists; otherwise BaseImage is shown. Either conversion runs under the
				// base-image lock.
				NSImage newImage = null;
				if( m_GuideCtlParam.bWarning
				    && m_GuideCtlParam.resImage != null )
				{
					lock(Utility.m_CritSecBaseImage)
					{
						newImage = NSUtility.ToNSImage(m_GuideCtlParam.resImage, m_item.imageFileInfoItem.imageFileInfo);
					}
				}else{
					lock(Utility.m_CritSecBaseImage)
					{
						newImage = NSUtility.ToNSImage(BaseImage, m_item.imageFileInfoItem.imageFileInfo);
					}
				}
				// PictureBoxControllerを書き換え
				if (newImage != null) {
					// The NSImage is handed to the controller, then the local reference is
					// disposed and cleared.
					this.pictureBoxController.Image = newImage;
					newImage.Dispose();
					newImage = null;
				}

				// The loupe image is regenerated only in loupe mode with a non-negative origin.
				if (m_GuideCtlParam.bLoupeMode && OriginXY.X >= 0 && OriginXY.Y >= 0)
					this.createLoupeImage(false);
				LanveNorUtility.garbageCollect();
			}
		}

		/// <summary>
		/// ガイドウィンドウのセットアップ
		/// </summary>
		public void SetupGuideParam()
		{
			// The picker mode is copied from the picture box only after bPicerInit is set. The
			// guide parameters are refreshed in every case.
			if (revParam.bPicerInit) {
				m_GuideCtlParam.ePickerMode = this.pictureBoxController.PickerMode;
			}
			setGuideParam ();
		}
		#endregion

		#region UI関係
		public void HandleToolbarItemClicked(object sender, System.EventArgs e)
		{
			// アクティブウィンドウが有効で自身がアクティブでない
			ReviewWindowController activeWin = (NSApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();
			if( activeWin != this &&
				activeWin.IsLoupeLocking ) {
				return;
			}

			// Stepper events are sent to the step handler before any button handling.
			if(sender as Ui.UiParts.CtmTextStepperController != null) {
				this.HandleStepValueChanged (sender, e);
				return;
			}

			CtmButton btn = sender as CtmButton;
			CtmToolStrip.ECommands	id = CtmToolStrip.ECommands.ID_NONE;
			// タグを取得
			if (btn != null) {
				// The button Tag is read as a command id. Non-button senders keep ID_NONE, which
				// matches no case.
				id = (CtmToolStrip.ECommands)(int)btn.Tag;
			}
			switch (id) {
			// 上書き保存
			case CtmToolStrip.ECommands.BUTTONID_SAVE:
				// Save is a selector on this controller and runs only if it responds. Most other
				// buttons are forwarded to AppDelegate through CallAppDelegate.
				var	selector = new Selector("reviewSaveDocument:");
				if(this.RespondsToSelector(selector)) {
					this.PerformSelector(selector,this,0);
				}
				break;
			// プリント
			case CtmToolStrip.ECommands.BUTTONID_PRINT:
				CallAppDelegate("print:");
				break;
			// Fit In
			case CtmToolStrip.ECommands.BUTTONID_FITIN:
				this.actionFitIn();
				break;
			// Loupe
			case CtmToolStrip.ECommands.BUTTONID_LOUPE:
				ToggleDisplayLoupe(btn);
				break;
			// 90度回転
			case CtmToolStrip.ECommands.BUTTONID_ROTATE_R:
				CallAppDelegate("reviewRotateR:");
				break;
			// 90度回転
			case CtmToolStrip.ECommands.BUTTONID_ROTATE_L:
				CallAppDelegate("reviewRotateL:");
				break;
			// Mark
			case CtmToolStrip.ECommands.BUTTONID_MARK:
				CallAppDelegate("reviewmark:");
				break;
			// Lock
			case CtmToolStrip.ECommands.BUTTONID_LOCK:
				CallAppDelegate("reviewLockFiles:");
				break;
			// Delete
			case CtmToolStrip.ECommands.BUTTONID_DELETE:
				// The delete button is reset before the delete command is forwarded.
				btn.ResetButton ();
				CallAppDelegate("reviewDelete:");
				break;
			// Info
			case CtmToolStrip.ECommands.BUTTONID_INFO:
				CallAppDelegate("showInfoPanel:");
				break;
			// Full/fit
			case CtmToolStrip.ECommands.BUTTONID_FULLRES:
				actionFullRes ();
				break;
			// Guide
			case CtmToolStrip.ECommands.BUTTONID_GUIDE:
				ToggleShowHideGuidePanel(btn);
				break;
			// Adjust
			case CtmToolStrip.ECommands.BUTTONID_ADJPAL:
				ToggleShowHideAdjustPanel(btn);
				break;
			// アップデート
			case CtmToolStrip.ECommands.BUTTONID_UPDATE:
				CallAppDelegate("ShowUpdate:");
				break;
			// スライドショー
			case CtmToolStrip.ECommands.BUTTONID_SLIDESHOW:
			// モノクロ化
			case CtmToolStrip.ECommands.BUTTONID_MONOCHROME:
				// Slideshow and monochrome ids are accepted but do nothing here.
				break;
			}
		}

		public bool ValidateToolbarItem (CtmToolStrip.ECommands identifier)
		{
			// Every toolbar item is disabled while the picture box's loupe lock is active.
			if(pictureBoxController.LoupeLockActive) {
				return false;
			}
			// Identifiers without a case below default to enabled.
			bool bRes = true;
			switch (identifier) {
			// 保存
			case CtmToolStrip.ECommands.BUTTONID_SAVE:
				bRes = FuncMenuEnable.IsReviewFileSaveDocument_SEPARATE(m_item,false);
				break;
			// ROTATE
			case CtmToolStrip.ECommands.BUTTONID_ROTATE_L:
			case CtmToolStrip.ECommands.BUTTONID_ROTATE_R:
				bRes = FuncMenuEnable.IsReviewEditRotateRorL_SEPARATE(m_item, false, duplicateImage == DuplicateImage.Duplicate);
				break;
			// DELETE
			case CtmToolStrip.ECommands.BUTTONID_DELETE:
				bRes = FuncMenuEnable.IsReviewEditDelete_SEPARATE(m_item, false, duplicateImage == DuplicateImage.Duplicate);
				break;
			// LOCK
			case CtmToolStrip.ECommands.BUTTONID_LOCK:
				bRes = FuncMenuEnable.IsReviewEditLock_SEPARATE(m_item, false, duplicateImage == DuplicateImage.Duplicate);
				break;
			// MARK
			case CtmToolStrip.ECommands.BUTTONID_MARK:
				bRes = FuncMenuEnable.IsReviewEditMark_SEPARATE(m_item, false, duplicateImage == DuplicateImage.Duplicate);
				break;
			// 写真情報
			case CtmToolStrip.ECommands.BUTTONID_INFO:
				bRes = FuncMenuEnable.IsReviewFilePhotoInfo_SEPARATE(m_item, false, duplicateImage == DuplicateImage.Duplicate);
				break;
			// 印刷
			case CtmToolStrip.ECommands.BUTTONID_PRINT:
				bRes = FuncMenuEnable.IsReviewFilePrint_SEPARATE(m_item,false);
				break;
			// ファイルステップテキストブックス
			case CtmToolStrip.ECommands.TEXTSTEPID_FILE_IDX:
				bRes = FuncMenuEnable.IsReviewViewPageChange_SEPARATE(m_item,false, duplicateImage == DuplicateImage.Duplicate);
				break;
			// FITIN
			case CtmToolStrip.ECommands.BUTTONID_FITIN:
			case CtmToolStrip.ECommands.TEXTSTEPID_FITIN:
				// The fit-in button and the fit-in stepper share one check, which depends on
				// capability, full-resolution mode and EVF review state.
				bRes = FuncMenuEnable.IsReviewContextReviewFitIn_SEPARATE(m_item, false,
					m_capability, m_bFullResMode, m_eRevWindowSts == E_RevWindowStatus.E_REVW_EVF_REVIEW_DISPLAY);
				break;
			// 調整
			case CtmToolStrip.ECommands.BUTTONID_ADJPAL:
				bRes = FuncMenuEnable.IsReviewAdjustPalette_SEPARATE (m_item,false);
				break;
			// ガイド
			case CtmToolStrip.ECommands.BUTTONID_GUIDE:
				bRes = FuncMenuEnable.IsReviewAdjustGuide_SEPARATE (m_item,false);
				break;
			case CtmToolStrip.ECommands.BUTTONID_LOUPE:
				bRes = FuncMenuEnable.IsReviewBtnLoupeDisplay_SEPARATE(m_item, false,
					m_capability, m_bFullResMode, m_eRevWindowSts == E_RevWindowStatus.E_REVW_EVF_REVIEW_DISPLAY);
				break;
			case CtmToolStrip.ECommands.TEXTSTEPID_LOUPE:
				bRes = FuncMenuEnable.IsReviewBtnTextStepLoupe_SEPARATE(m_item, false, IsDisplayLoupe,
					m_eRevWindowSts == E_RevWindowStatus.E_REVW_EVF_REVIEW_DISPLAY);
				break;
			// 等倍・全体表示切替
			case CtmToolStrip.ECommands.BUTTONID_FULLRES:
				bRes = FuncMenuEnable.IsReviewBtnFullRes_SEPARATE(m_item, false,
					m_capability, m_eRevWindowSts == E_RevWindowStatus.E_REVW_EVF_REVIEW_DISPLAY);
				break;
			}
			return bRes;
		}

		public CtmRvToolCtrlController rvToolController 
		{
			get {
				// The as-cast returns null when the tool strip's controller is not a
				// CtmRvToolCtrlController.
				return frmToolStripTop.RvToolController() as CtmRvToolCtrlController;
			}
		}

		private void CallAppDelegate(string selector)
		{
			// selector の呼び出し先は AppDelegate
			AppDelegate appDelegate = NSApplication.SharedApplication.Delegate as AppDelegate;
			// The selector runs on AppDelegate with this controller as its argument. If
			// AppDelegate does not respond to it, nothing happens.
			Selector sel = new Selector(selector);
			if(appDelegate.RespondsToSelector(sel)) {
				appDelegate.PerformSelector(sel,this,0);
			}
		}
		#endregion

		#region UTレビュー用インフォメーション
		private void UpdateCharIconFrames(ECharIconSize displaySize)
		{
			NSUtility.SetupResourceTxt(new NSView[]{lblFileInfo});
			var frameTool = frmToolStripTop.Frame;
			var frameLockIconId = icoLock.Superview.Frame;
			NSScrollView scroll = pictureBoxController.View.EnclosingScrollView;
			var scrollFrame = scroll.Frame;
			nfloat	increase;
			CGRect	r;

			// フォントその他の変更
			NSFont	font=null;
			// MID and LARGE apply fixed fonts and geometry. Other sizes skip straight to the size
			// propagation after the switch.
			switch( displaySize ) {
			case Common.ECharIconSize.E_CHARICON_SIZE_MID:
				// メッセージ
				font = NSFont.FromFontName(CtmToolStrip.kToolStripFontName, CtmToolStrip.kToolStripFontMidSize);
				if (font != null)
					lblFileInfo.Font = font;
				// アスペクト比率(さらに右上に移動)
				if (font != null)	
					dropDnListAspect.Font = font;
				// The aspect dropdown is placed relative to the top of the content view, at y =
				// height - 66.
				dropDnListAspect.Frame = new CGRect(235, Window.ContentView.Frame.Size.Height-66, 91, 21);
				// ツールバー(Phoro/UT両方)の高さを変更
				increase = 73 - frameTool.Height;
				r = frameTool;
				r.Height += increase;
				r.Y -= increase;
				frmToolStripTop.Frame = r;
				// インフォ・プレビューエリアの高さを変更
				increase = 24 - frameLockIconId.Height;
				r = frameLockIconId;
				r.Height += increase;
				// The info area sits directly under the toolbar: its Y is the toolbar's Y minus
				// its own new height.
				r.Y = frmToolStripTop.Frame.Location.Y-r.Height;
				icoLock.Superview.Frame = r;
				// メッセージで隠れている部分を４ピクセル表示されないようにする
				r = scrollFrame;
				// The scroll view's height becomes the info area's Y plus 1.
				r.Height = icoLock.Superview.Frame.Location.Y + 1;
				scroll.Frame = r;
				break;
			case Common.ECharIconSize.E_CHARICON_SIZE_LARGE:
				// メッセージ
				font = NSFont.FromFontName(CtmToolStrip.kToolStripFontName, CtmToolStrip.kToolStripFontLargeSize);
				if (font != null)
					lblFileInfo.Font = font;
				// アスペクト比(さらに右上に移動)
				if (font != null)
					dropDnListAspect.Font = font;
				// Same steps as MID, with 85 for the toolbar, 28 for the info area and a larger
				// dropdown frame.
				dropDnListAspect.Frame = new CGRect(269, Window.ContentView.Frame.Size.Height-77, 109, 25);
				// ツールバー(Phoro/UT両方)の高さを変更
				increase = 85 - frameTool.Height;
				r = frameTool;
				r.Height += increase;
				r.Y -= increase;
				frmToolStripTop.Frame = r;
				// インフォ・プレビューエリアの高さを変更
				increase = 28 - frameLockIconId.Height;
				r = frameLockIconId;
				r.Height += increase;
				r.Y = frmToolStripTop.Frame.Location.Y-r.Height;
				icoLock.Superview.Frame = r;
				// メッセージで隠れている部分を４ピクセル表示されないようにする
				r = scrollFrame;
				r.Height = icoLock.Superview.Frame.Location.Y + 1;
				scroll.Frame = r;
				break;
			default:
				break;
			}
			((icoLock.Superview as CtmRvInfoBackground)).IconSize(displaySize);
			rvToolController.displaySize = displaySize;
			dropDnListAspect.displaySize = displaySize;
		}
		#endregion


        private CGSize m_ImageBaseSizeOffRotateOnAspect
        {
            get
            {
                // The getter caps the stored size by the binning size, scaled by the
                // base-to-unaspected ratio when that ratio is below 1. For example, base 3000x2000
                // over unaspected 4000x2000 with binning 2000x1500 gives 1500x1500. If either size
                // is empty, or the base already fits, the stored value is returned.
                if (CGSize.Empty != m_ImageBaseSizeOffRotateOnAspect_base
                    && CGSize.Empty != m_ImageBaseSizeBinning)
                {
                    int Width = (int)m_ImageBaseSizeBinning.Width;
                    int Height = (int)m_ImageBaseSizeBinning.Height;

                    double wRateRaw = (double)m_ImageBaseSizeOffRotateOnAspect_base.Width / (double)m_ImageBaseSizeOffRotateOffAspect.Width;
                    double hRateRaw = (double)m_ImageBaseSizeOffRotateOnAspect_base.Height / (double)m_ImageBaseSizeOffRotateOffAspect.Height;

                    if (wRateRaw < 1)
                        Width = (int)(Width * wRateRaw);
                    if (hRateRaw < 1)
                        Height = (int)(Height * hRateRaw);

                    if (m_ImageBaseSizeOffRotateOnAspect_base.Width > Width ||
                        m_ImageBaseSizeOffRotateOnAspect_base.Height > Height)
                        return new CGSize(Width, Height);
                }
                return m_ImageBaseSizeOffRotateOnAspect_base;
            }
            // The raw size is stored; the cap is applied only when it is read.
            set { m_ImageBaseSizeOffRotateOnAspect_base = value; }
        }

        #region LOUPE関係

		public bool IsLoupeLocking
		{
			get {
				// True only for E_LOUPE_MODE_LOCK_ON; other lock modes count as unlocked.
				return m_eLoupeLockMode == ELoupeLockMode.E_LOUPE_MODE_LOCK_ON;
			}
		}

		private void DisposeLoupeImage(bool fromSubThread=false)
		{
			// The loupe image is disposed and cleared, so repeat calls are harmless.
			if (m_LoupeImage != null) {
				m_LoupeImage.Dispose ();
				m_LoupeImage = null;
			}
			// When fromSubThread is true the view frame is left alone, keeping AppKit view changes
			// out of background calls.
			if (!fromSubThread) {
				m_loupeView.Frame = CGRect.Empty;
			}
		}

		#endregion

    }
}
