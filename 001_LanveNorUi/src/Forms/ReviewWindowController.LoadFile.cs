/*
 * Loads a list item into a review window and keeps the window, the shared palettes and the file
 * index in step with it. LoadFile first finishes the previous item: it saves its adjust parameters
 * and filter mode and drops its event handler. It then resets the UI, gets capability data for the
 * new file and requests the first edited image. Files2Trash marks the shown file, and UpdateIndex
 * then either moves to a neighbouring file or closes the window. Two adjust palettes and a guide
 * palette are static and shared by every window; LastActive moves their event wiring between
 * controllers, and the static methods create, order, float and dispose them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Foundation;
using AppKit;
using ObjCRuntime;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using LanveNor.Common;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Main;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.View;
using LanveNor.Ui.AdustPalette;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Forms
{
	public partial class ReviewWindowController : NSWindowController, IWindowDelegate, IToolbarItemValidation, IErrDialogObserver
	{
		/// <summary>
		/// Returns false and closes the window when no capability data exists for the file;
		/// otherwise returns true with the window in the stable state. bReloadFlg only controls the
		/// cleanup of the previous item (preferences and its temp image). The loupe, the capability
		/// finalize and the save steps run whenever their own conditions hold.
		/// </summary>
		public bool LoadFile(CtmListViewItem item, BusinessLogic.emumFileLoadFilterMode eFileLoadFilterMode, bool bReloadFlg = true)
		{
			// A duplicate's temp image belongs to the item being replaced, so it is deleted before
			// m_item changes.
			if (bReloadFlg && m_item != null) {
				closePreference ();
				if (duplicateImage == DuplicateImage.Duplicate) {
					LanveNor.Ui.Common.BusinessLogic.deleteTempImage (m_item);
				}
			}

			// Toggling instead of setting the mode directly lets ToggleDisplayLoupe undo its own
			// UI state before the new image is shown.
			if (pictureBoxController.LoupeMode == ELoupeMode.E_LOUPE_MODE_ON) {
				ToggleDisplayLoupe (null);
			}


			// A non-null capability means a previous image was loaded, so its edit is finalized
			// and its settings are saved before they are overwritten.
			if (null != m_capability) {
				m_MP.finalizeEditImageMain (m_capability, true, this.ManageNumber);


				// ManageNumber is 1-based, so window 1 refreshes array slot 0.
				m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray [this.ManageNumber - 1].refreshReviewWindowInfoItem ();

				LanveNorUtility.Log ("************ after refreshReviewWindowInfoItem()");

				revParam.setPickerStatus (m_AdjustParam.eProcessMode, pictureBoxController.PickerMode);
				LanveNor.Ui.Common.BusinessLogic.saveAdjustParameters (m_AdjustParam, m_item, rvToolController.SelectedName);

                // The filter mode is saved into the X3F/X3I slot or the other file-type slot,
                // based on the previous item's file type.
                if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FILETYPE_X3F ||
                    m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FILETYPE_X3I) {
					AdjustPreference.eX3F_FilterMode = rvToolController.FilterMode;

				} else {
					AdjustPreference.eJT_FilterMode = rvToolController.FilterMode;

				}


			}
			// Detaching here and reattaching at the end keeps exactly one valueChanged
			// subscription, always on the current item.
			if (m_item != null) {
				m_item.valueChanged -= new CtmListViewItem.ValueChangedHandler (item_valueChanged);
			}

			// The old duplicate state is captured before the reset, because three reload modes
			// carry it over to the new item.
			DuplicateImage eDuplicateImage = duplicateImage;
			this.m_item = item;
			this.duplicateImage = DuplicateImage.Non;

			switch (eFileLoadFilterMode) {
			// For these save/rotate reloads the window's previous duplicate state wins and is
			// written into the new item's info. Every other mode reads the state from the item's
			// own flag.
			case LanveNor.Ui.Common.BusinessLogic.emumFileLoadFilterMode.PIC_SAVE_SAME_JPEG_TIFF:
			case LanveNor.Ui.Common.BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW_ROTATE_SAME_JPEGTIFF:
			case LanveNor.Ui.Common.BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW_MAIN_ROTATE_SAME:
				{
					this.duplicateImage = eDuplicateImage;
					m_item.imageFileInfoItem.imageFileInfo.DuplicateImage = duplicateImage == DuplicateImage.Duplicate ? true : false;
					break;
				}
			default:
				{
					if (m_item.imageFileInfoItem.imageFileInfo.DuplicateImage == true) {
						duplicateImage = DuplicateImage.Duplicate;
					} else {
						duplicateImage = DuplicateImage.Unique;
					}
					break;
				}
			}

            // Mono items turn the colour palette off in the picture box.
            pictureBoxController.bColorPalette =!m_item.Mono;   // for PalleteDialog

			this.m_eDeleted = DeleteState.Exist;
			this.Window.Title = m_strTitlePrefix + item.FileName.NSString().LastPathComponent;


			m_GuideCtlParam.orgImage = null;

			updateRvToolsEnable (false);


			m_reviewWindowErrorClose = false;
			m_FirstRequestDone = false;
			this.m_eRevWindowSts = E_RevWindowStatus.E_STATUS_NONE;

			// X3F files check isX3F and X3I files check isX3I; each picks a specific review type
			// or falls back to the trimming layout. Other file types keep FileMode. RevWindowType
			// values are cast into the cell's own enum.
			bool  bIsRapidEditX3F = false;
			rvToolController.DisplayType = CtmHorizon3RadioButtonCell.Type.FileMode;
			if( item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FILETYPE_X3F ){
				bIsRapidEditX3F = BusinessLogic.isX3F( item );
				if(bIsRapidEditX3F){
					rvToolController.DisplayType = (CtmHorizon3RadioButtonCell.Type)RevWindowType.RETOUCH;
				} else {
					rvToolController.DisplayType = (CtmHorizon3RadioButtonCell.Type)RevWindowType.ADJUST_JPEGTIFF_TRIMMING;
				}
			} else if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FILETYPE_X3I) {
				bIsRapidEditX3F = BusinessLogic.isX3I(item);
				if(bIsRapidEditX3F){
					rvToolController.DisplayType = (CtmHorizon3RadioButtonCell.Type)RevWindowType.RAPIDEDIT;
				} else {
					rvToolController.DisplayType = (CtmHorizon3RadioButtonCell.Type)RevWindowType.ADJUST_JPEGTIFF_TRIMMING;
				}
			}

			// InitFilterMode returns the filter mode used for the rest of the load, based on the
			// load mode, the current tool selection and the adjust parameters.
			EmFilterMode ePrevFilterModeBoth = default(EmFilterMode);
			EmFilterMode eFilterMode = BusinessLogic.InitFilterMode (m_item, ref ePrevFilterModeBoth ,
				eFileLoadFilterMode, rvToolController.FilterMode, m_AdjustParam,
				rvToolController.SelectedName);

			UpdateDisplayChanged();

			// A duplicate gets the localized copy title; otherwise the item text is used.
			if (DuplicateImage.Duplicate == duplicateImage) {
				StringTxtData tmp_StringTxt = Ui.Utilities.Utility.GetStringTxt4Control(StringTextEnums.E_STR_REVIEWWINDOW_19_COPY.ToString());
				this.Window.Title = tmp_StringTxt.Text;
			} else {
				this.Window.Title = m_item.Text;
			}

			// The loupe and its lock are forced off here and in the guide parameters, so the new
			// image starts without any loupe state.
			eLoupeLockMode = ELoupeLockMode.E_LOUPE_MODE_LOCK_OFF;
			pictureBoxController.LoupeMode = ELoupeMode.E_LOUPE_MODE_OFF;
			pictureBoxController.OrgImageSize = m_item.ImageSize;
			pictureBoxController.uiRotateConstValue = LanveNor.Ui.Common.BusinessLogic.GetRotateConstValue (m_item.imageFileInfoItem.imageFileInfo);

			m_GuideCtlParam.bLoupeMode = false;
			m_GuideCtlParam.bLoupeLockMode = false;

			frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_LOUPE).State = NSCellStateValue.Off;
			frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).Enabled = false;

			// Mono and colour items use separate custom-adjust name lists and separate stored last
			// custom names.
			string prevCustomNameBoth = null;
			List<string> nameList = new List<string>();
			if (m_item.Mono) {
				nameList = m_MP.customAdjust.getBWNameList ();
				prevCustomNameBoth = PreferenceManager.getSPhotoproXMLFileStringValue ("Filter/X3F_NameBW");
			} else {
				nameList = m_MP.customAdjust.getColorNameList ();
				prevCustomNameBoth = PreferenceManager.getSPhotoproXMLFileStringValue ("Filter/X3F_Name");

			}
			m_PrevCustomName = prevCustomNameBoth;
			rvToolController.NameList = nameList;
			rvToolController.MonoMode = m_item.Mono;

			// For X3I the capability comes from the first entry of x3fDataList, so that list must
			// not be empty.
			if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FILETYPE_X3I) {
				m_capability = m_MP.getClassDllCapabilityData (m_item.imageFileInfoItem.imageFileInfo.x3fDataList[0]);
			}else{
				m_capability = m_MP.getClassDllCapabilityData (m_item.imageFileInfoItem.imageFileInfo);
			}

			// With no capability the file cannot be edited. Marking it Deleted before PerformClose
			// means WindowShouldClose skips the unsaved-changes prompt, which requires the Exist
			// state.
			if (null == m_capability) {
				string cameraModel = null;
				ulong processVersion = 0;
				uint x3fVersion = 0;
				m_MP.checkX3FFileVersion (m_item.imageFileInfoItem.imageFileInfo, ref cameraModel, ref processVersion, ref x3fVersion);

                LanveNorUtility.Log("************ E_ERRMSG_C_16 file:" + m_item.FileName);
				ErrDialog.showErrDialog ( E_ErrMsgID.E_ERRMSG_C_16 );
				m_eDeleted = DeleteState.Deleted;
				this.Window.PerformClose (this);
				return false;
			}

			// Only palette panels that are AdjustModePanel reload the name list set above.
			foreach (CtmPalettePanelController controller in m_AdjustPalette1Controller.PanelControllers) {
				AdjustModePanel panel = controller as AdjustModePanel;
				if (panel != null) {
					panel.UpdateNameList ();
				}
			}

			// Both base sizes start equal; the aspect dropdown uses the one for rotation off.
			m_ImageBaseSizeOffRotateOffAspect = m_ImageBaseSizeOffRotateOnAspect = getRevImageSize ();

			dropDnListAspect.InputBaseSize = m_ImageBaseSizeOffRotateOffAspect;

			initFullResStatus ();

			// The image is initialised before the guide and the tool values, because those steps
			// read the loaded image state.
			initImage(eFilterMode,prevCustomNameBoth);

			initGuideParam ();
			UpdateReviewWindowInitial ();
			// The section follows mono/colour, and the custom name is passed only in
			// JPEGTIFF_CUSTOM mode. For example, a colour item in FILTER_MODE_NORMAL gets
			// m_eColorSection and "".
			updateRvToolsValue (eFilterMode, (m_item.Mono) ? m_eMonoSection : m_eColorSection, (eFilterMode == EmFilterMode.JPEGTIFF_CUSTOM ? prevCustomNameBoth : ""));

			this.HandleMagnificationChanged (this, null);

			this.Window.MakeKeyAndOrderFront (this);

			// The first edit request is sent only when checkFuncImage is false, and this window is
			// recorded as last active first. WindowShouldClose reads that number to decide whether
			// a running request blocks closing.
			if( false == m_MP.checkFuncImage() ) {
				m_MP.reviewWindowInfoManagement.lastActiveWindowNo = this.ManageNumber;
				getEditImageRequestFirst (eFilterMode);
			}

			UpdateReviewBarItemInfo ();
			m_item.valueChanged += new CtmListViewItem.ValueChangedHandler (item_valueChanged);
			this.m_eRevWindowSts = E_RevWindowStatus.E_STATUS_STABLE;

			// The backup is a clone with all four field-present masks set to zero, so it keeps the
			// values but marks no field as present.
			m_AdjustParamBackup = m_AdjustParam.clone ();
			m_AdjustParamBackup.ulFieldPresents0 = 0; 
			m_AdjustParamBackup.ulFieldPresents1 = 0; 
			m_AdjustParamBackup.ulFieldPresents2 = 0;
			m_AdjustParamBackup.ulFieldPresents3 = 0;

			if (eFileLoadFilterMode == BusinessLogic.emumFileLoadFilterMode.PIC_SAVE_SAME_JPEG_TIFF) {
				rvToolController.X3fSaveButtonEnabled = false;

			}
			// WindowShouldClose disables the close button, so each successful load enables it
			// again.
			this.Window.StandardWindowButton(NSWindowButton.CloseButton).Enabled = true;

			// The menu refresh uses the main menu's top-level items by index (4 and 2). It depends
			// on that order and on the delegate being an AppDelegate.
			AppDelegate appDelegate = NSApplication.SharedApplication.Delegate as AppDelegate;
			NSMenuItem rootMenuItem = NSApplication.SharedApplication.MainMenu.ItemAt (4);
			appDelegate.ConfirmReviewAdjustMenuX3F (rootMenuItem.Submenu, m_item.imageFileInfoItem.imageFileInfo);

			rootMenuItem = NSApplication.SharedApplication.MainMenu.ItemAt (2);
			appDelegate.ConfirmReviewEditMenuX3F (rootMenuItem.Submenu, m_item.imageFileInfoItem.imageFileInfo);

			return true;
		}

		/// <summary>
		/// Fills the file-info label from the current item.
		/// </summary>
		public void UpdateReviewBarItemInfo()
		{
			this.lblFileInfo.StringValue = FuncPhotoInfo.GetItemString (m_item, true);
		}



		/// <summary>
		/// Re-syncs the file-index stepper after the item list changes. The m_eDeleted state picks
		/// the path: Deleted closes the window, NeedDelete opens a neighbouring file, and Exist
		/// re-locates the current file in the list.
		/// </summary>
		public void UpdateIndex(List<CtmListViewItem> safeItems)
		{
			CtmListViewItem item = m_item;

			/* for duplicating single image */
			if (m_item.imageFileInfoItem.imageFileInfo.DuplicateImage == true)
				return;

			// The stepper shows a 1-based position, for example "3" for list index 2.
			CtmTextStepperController textStepper = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FILE_IDX);
			if (m_eDeleted == DeleteState.Deleted) {
				this.Window.PerformClose(this);

			} else if (m_eDeleted == DeleteState.NeedDelete) {
				if (m_item.imageFileInfoItem.imageFileInfo.DuplicateImage == true)
				{
					return;
				}

				int targetCol = -1;
				// The stepper's old position becomes the 0-based index where the deleted file was.
				int deleteIndex = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FILE_IDX).IntValue - 1;

				// An empty list, a list from another folder, or a stepper maximum of 1 (only one
				// file) leaves nothing to move to, so the window closes.
				if (safeItems == null || safeItems.Count <= 0 || Path.GetDirectoryName(m_item.FileName) != Path.GetDirectoryName(safeItems[0].FileName)) {
					m_eDeleted = DeleteState.Deleted;
					this.Window.PerformClose(this);
					return;

				} else if (1 == textStepper.MaxValue) {
					m_eDeleted = DeleteState.Deleted;
					this.Window.PerformClose(this);
					return;
				}

				// Searches forward from the deleted slot for the first non-AVI item. If the slot
				// is past the end, it searches backward from the last item instead. Example: the
				// stepper showed 5 (deleteIndex 4) and 4 items remain, so the search starts at
				// index 3.
				if (deleteIndex < safeItems.Count) {
                    for (int lcIndex = deleteIndex; lcIndex < safeItems.Count; lcIndex++) {// 20160419
                        CtmListViewItem  itemTemp = safeItems[lcIndex];
                        if (itemTemp.imageFileInfoItem.imageFileInfo.FileType != EmFileType.FILETYPE_AVI) {
                            targetCol = lcIndex;
                            item = safeItems[targetCol];
                            break;
                        }
                    }
				} else
				if (0 < safeItems.Count) {
					for( int lcIndex = (safeItems.Count - 1) ; lcIndex >= 0 ;  lcIndex--){// 20160420 modify
                        if (safeItems[lcIndex].imageFileInfoItem.imageFileInfo.FileType != EmFileType.FILETYPE_AVI) {
							targetCol = lcIndex;
							item = safeItems[targetCol];
							break;
						}
					}
				}
				// Only AVI items were found, so nothing can be reviewed.
				if(targetCol < 0){
                    this.Window.PerformClose(this);
					return;
				}

				AppDelegate appDelegate = NSApplication.SharedApplication.Delegate as AppDelegate;
				// If the file is not readable yet, the check is retried once after blocking the
				// calling thread for one second. If it still fails, nothing is opened.
				if (BusinessLogic.canReadFile(item)) {
					appDelegate.OpenDocumentItem(item, BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW,-1);
				} else {
					LanveNorUtility.Log("***** reload by UpdateIndex() still failed. So wait 1sec and retry");
					System.Threading.Thread.Sleep(1000);
					if (BusinessLogic.canReadFile(item)) {
						appDelegate.OpenDocumentItem(item, BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW,-1);
					}
				}

			} else {
				/* for duplicating single image
					if reviw window image is duplicating image then don't handel duplicates
				*/
				if (m_item.imageFileInfoItem.imageFileInfo.DuplicateImage == true) {
					textStepper.Hiddlen = true;
					return;
				} else {
					textStepper.Hiddlen = false;
				}
				bool found = false;
				// Checks whether the current file is still in the list.
				foreach (CtmListViewItem sfItem in safeItems) {//20160419 Checking the duplicate image with review window image 
					if (sfItem.FileName == m_item.FileName) {
						found = true;
					}
				}

				// A file missing from the list is kept as its own clone, with the stepper fixed at
				// 1 of 1.
				if (!found) {//20160419 Normally, all are enabled text stepper, but when we showing not favourite picture then need to enable text stepper
					this.m_item = (CtmListViewItem)m_item.Clone();
					textStepper.IntValue = 1;
					textStepper.MaxValue = 1;
					return;
				}

				int i = 0;
				bool sameFolder = false;
				bool found1 = false;
				// Only index 0 is checked for the folder. If it differs, the loop exits with
				// sameFolder false and the stepper becomes 1 of 1. Otherwise a match updates the
				// item from the list entry, and i stops at its index.
				for ( ; i < safeItems.Count; i++) {
					if (i == 0) {
						string oldDir = NSUtility.StringByDeletingLastPathComponent (m_item.FileName);
						string newDir = NSUtility.StringByDeletingLastPathComponent (safeItems[i].FileName);
						if (oldDir != newDir) {
							break;

						} else {
							sameFolder = true;
						}
					}

					if (safeItems[i].FileName == m_item.FileName) {
						found1 = true;
						updateCtmListViewItem (safeItems [i]);
						break;
					}
				}
				// Example: a match at index 2 in a same-folder list of 5 gives a stepper of 3 of
				// 5.
				textStepper.IntValue = (found1) ? (i + 1) : 1;
				textStepper.MaxValue = (sameFolder && 0 < safeItems.Count) ? safeItems.Count : 1;
			}
		}




		/// <summary>
		/// Only marks the state as NeedDelete when the shown file is among the targets. UpdateIndex
		/// does the actual switch or close later.
		/// </summary>
		public void Files2Trash(List<string> targets)
		{
			for (int ii = 0; ii < targets.Count; ii++ ) {
				if (targets [ii] == m_item.FileName) {
					m_eDeleted = DeleteState.NeedDelete;
					break;
				}
			}
		}

		/// <summary>
		/// Read-only views of the display flags, used by callers such as menu validation.
		/// </summary>
		public bool IsDisplayLoupe{ get{return pictureBoxController.LoupeMode == ELoupeMode.E_LOUPE_MODE_ON; } }
		public bool IsDisplayRuler{ get{return pictureBoxController.RulersVisible; } }
		public bool IsDisplayWarning{ get{return m_GuideCtlParam.bWarning; } }
		public bool IsShowAdjustPanel{ get{return m_bShowHideAdjust; } }
		public bool IsShowGuidePanel{ get{return m_bShowHideGuide; } }

		/// <summary>
		/// The palettes and guide are shared. Changing the value unsubscribes the stored
		/// controller's handlers and saves its palettes, then stores the value and wires this
		/// controller's handlers. Setting the same value does nothing.
		/// </summary>
		public ReviewWindowController LastActive {
			get{
				return m_lastActive;
			}
			set {
				if (m_lastActive == value) {
					return;
				}

				if (null != m_lastActive) {
					m_AdjustPalette1Controller.MinusEqualAdjustParamChanged (m_lastActive.AdjustPaletteParamChanged);
					m_AdjustPalette2Controller.MinusEqualAdjustParamChanged (m_lastActive.AdjustPaletteParamChanged);
					m_lastActive.pictureBoxController.RemoveObservers();

					m_AdjustPalette1Controller.CloseBoxClicked -= m_lastActive.HandlePaletteCloseBoxClicked;
					m_AdjustPalette2Controller.CloseBoxClicked -= m_lastActive.HandlePaletteCloseBoxClicked;
					m_Guide.CloseBoxClicked -= m_lastActive.HandlePaletteCloseBoxClicked;
					m_AdjustPalette1Controller.PaletteDrop -= m_lastActive.HandlePaletteDrop;
					m_AdjustPalette2Controller.PaletteDrop -= m_lastActive.HandlePaletteDrop;
					m_Guide.PaletteDrop -= m_lastActive.HandlePaletteDrop;
					m_Guide.SetHandleHistgramView(this.HaneleChangeHistWarningImage, false);

					m_lastActive.resetGuideParam ();
					m_lastActive.PalettesSave ();
					m_lastActive.updateDockingPalette (false, false);


					// When no controller follows, the guide's histogram and navigator are
					// refreshed with cleared parameters.
					if (null == value) {

						m_lastActive.m_GuideCtlParam.orgImage = null;
						m_lastActive.m_GuideCtlParam.bLoupeMode = false;
						m_lastActive.m_GuideCtlParam.bLoupeLockMode = false;

						m_Guide.setGuideHistUpdate(m_lastActive.m_GuideCtlParam);
						m_Guide.setGuideNaviUpdate(m_lastActive.m_GuideCtlParam);
					}
				}

				m_lastActive = value;
				if (null != m_lastActive) {
					ApplyAdjustParametersToAdjPalette ();
					m_AdjustPalette1Controller.PlusEqualAdjustParamChanged (this.AdjustPaletteParamChanged);
					m_AdjustPalette2Controller.PlusEqualAdjustParamChanged (this.AdjustPaletteParamChanged);
					pictureBoxController.AddObservers();

					m_AdjustPalette1Controller.CloseBoxClicked += this.HandlePaletteCloseBoxClicked;
					m_AdjustPalette2Controller.CloseBoxClicked += this.HandlePaletteCloseBoxClicked;
					m_Guide.CloseBoxClicked += this.HandlePaletteCloseBoxClicked;
					m_AdjustPalette1Controller.PaletteDrop += this.HandlePaletteDrop;
					m_AdjustPalette2Controller.PaletteDrop += this.HandlePaletteDrop;
					m_Guide.PaletteDrop += this.HandlePaletteDrop;

					setGuideParam ();
					PalettesRestore ();
					updateDockingPalette (true, false);
					HandlePictureFrameChanged (this, null);
                    UpdatedPickerMode(false);
                    (NSApplication.SharedApplication.Delegate as AppDelegate).UpdatePhotoInfoPanel(true);
                    m_Guide.GuideParam = m_GuideCtlParam;
                    m_Guide.SetHandleHistgramView(this.HaneleChangeHistWarningImage, true);
				}
			}
		}

        /// <summary>
        /// Set from outside. DidBecomeKey turns it into a one-time warning, shown through a timer.
        /// </summary>
        public bool DisplayLoupeWarning { private get; set; }
        [Export("displayLoupeWarning:")]
        private void displayLoupeWarning(NSObject sender) {
            DisplayLoupeWarning = false;
            m_DisplayLoupeWarningTimer.Dispose();
            m_DisplayLoupeWarningTimer = null;

            MessageBoxDialogOK msgBox = new MessageBoxDialogOK("E_STR_MSGDLG_WARNING", "E_STR_MSGDLG_ERR_LOUPE_LOCK", null);
            msgBox.RunModal();
            msgBox.Dispose();
        }

        /// <summary>
        /// Visible, undocked palettes float while a review window is key. The guide uses
        /// m_bShowHideGuide, and the other palettes use m_bShowHideAdjust.
        /// </summary>
        public void DidBecomeKey(NSNotification notification)
		{
            (NSApplication.SharedApplication.Delegate as AppDelegate).OnActivateWindow(this.Window);
			for( int i = 0; i < m_OrderedPalettes.Count; i++ ){
				if ((m_OrderedPalettes[i].Window == m_Guide.Window ? m_bShowHideGuide : m_bShowHideAdjust) &&
				    !m_OrderedPalettes[i].IsDocking && !m_OrderedPalettes[i].Window.FloatingPanel) {
					m_OrderedPalettes[i].Window.FloatingPanel = true;
				}
			}

            // Scheduling a 0.2-second one-shot timer shows the warning after the window has become
            // key. The null check stops more than one timer from being scheduled.
            if (DisplayLoupeWarning && m_DisplayLoupeWarningTimer == null)
            {
                m_DisplayLoupeWarningTimer = NSTimer.CreateScheduledTimer(0.2, this, new Selector("displayLoupeWarning:"), null, false);
            }
        }

        public void DidResignKey(NSNotification notification)
		{

		}

		/// <summary>
		/// Undoes DidBecomeKey: visible, undocked palettes stop floating when the main window
		/// becomes key.
		/// </summary>
		public static void WillBecameKeyMainWindow()
		{
			for( int i = 0; i < m_OrderedPalettes.Count; i++ ){
				if ((m_OrderedPalettes[i].Window == m_Guide.Window ? m_bShowHideGuide : m_bShowHideAdjust) &&
				    !m_OrderedPalettes[i].IsDocking && m_OrderedPalettes[i].Window.FloatingPanel) {
					m_OrderedPalettes[i].Window.FloatingPanel = false;
				}
			}
		}

		/// <summary>
		/// Does nothing when no review window exists. Otherwise visible, undocked palettes are
		/// brought to the front or hidden, following application activation.
		/// </summary>
		public static void WillShowHidePalettesApplicationActive(int numOfReviewWindow, bool bActive )
		{
			if (numOfReviewWindow <= 0) {
				return;
			}
			for( int i = 0; i < m_OrderedPalettes.Count; i++ ){
				if( (m_OrderedPalettes[i].Window == m_Guide.Window ? m_bShowHideGuide : m_bShowHideAdjust) &&
				    !m_OrderedPalettes[i].IsDocking ){
					if( bActive == true ){
						m_OrderedPalettes[i].Window_OrderFront(NSApplication.SharedApplication);
					}else{
						m_OrderedPalettes[i].Window_OrderOut(NSApplication.SharedApplication);
					}
				}
			}
		}

		/// <summary>
		/// Moves the controller to the end of the list, or appends it if it is missing. Example:
		/// [A, B, C] with A active becomes [B, C, A]; if C is active, nothing changes.
		/// </summary>
		public static void UpdatePalettesOrder(CtmPaletteDialogController activeController)
		{ 
			int j = m_OrderedPalettes.IndexOf( activeController );
			if (0 > j) {
				m_OrderedPalettes.Add( activeController );
			} else if (m_OrderedPalettes.Count-1 != j) {
				m_OrderedPalettes.Remove( activeController );
				m_OrderedPalettes.Add( activeController );
			}
		}

		/// <summary>
		/// Palette 1 being null guards creation, so all three palettes and the order list are
		/// created together, only once.
		/// </summary>
		public static void CreateAdjustPalette()
		{
            if (m_AdjustPalette1Controller == null) {
                m_AdjustPalette1Controller = new PaletteDialog1();
                m_AdjustPalette2Controller = new PaletteDialog2();
                m_Guide = new GuideDialog();
                m_OrderedPalettes = new List<CtmPaletteDialogController>();

                m_AdjustPalette1Controller.ShowWindowEx(m_AdjustPalette1Controller);
                m_AdjustPalette2Controller.ShowWindowEx(m_AdjustPalette2Controller);
                m_Guide.ShowWindowEx(m_Guide);
            }
        }

        /// <summary>
        /// Needs CreateAdjustPalette first. The adjust palettes add panels only once, but the
        /// guide's AddPanels runs on every call.
        /// </summary>
        public static void CreateAdjustPalettePanel() {
            if (!m_AdjustPalette1Controller.IsAddPanels) {
                m_AdjustPalette1Controller.AddPanels();
            }

            if (!m_AdjustPalette2Controller.IsAddPanels) {
                m_AdjustPalette2Controller.AddPanels();
            }

            m_Guide.AddPanels();
        }

		/// <summary>
		/// Saves the palette states as one bit mask per mode: palette 2's bits are shifted past
		/// palette 1's count. Example: cnt1 3, ui1 0b101 and ui2 0b11 give 0b11101. The cursor
		/// manager is destroyed even when no palettes exist.
		/// </summary>
		public static void DisposeAdjustPalette()
		{
			if (null != m_AdjustPalette1Controller) {
                m_OrderedPalettes.Clear();

                m_AdjustPalette1Controller.closePreference();
                m_AdjustPalette2Controller.closePreference();

                if (m_bLoadedPreference) {
                    int cnt1 = 0, cnt2 = 0;
                    uint ui1 = m_AdjustPalette1Controller.getPaletteState(EPaletteProcessMode.E_PROCESS_MODE_COLOR, ref cnt1);
                    uint ui2 = m_AdjustPalette2Controller.getPaletteState(EPaletteProcessMode.E_PROCESS_MODE_COLOR, ref cnt2);
                    ui2 <<= cnt1;
                    RevWindowPreference.uiPaletteState = ui1 | ui2;

                    ui1 = m_AdjustPalette1Controller.getPaletteState(EPaletteProcessMode.E_PROCESS_MODE_MONO, ref cnt1);
                    ui2 = m_AdjustPalette2Controller.getPaletteState(EPaletteProcessMode.E_PROCESS_MODE_MONO, ref cnt2);
                    ui2 <<= cnt1;
                    RevWindowPreference.uiPaletteStateBW = ui1 | ui2;
                }

                m_Guide.closePreference();
                m_AdjustPalette1Controller.Dispose();
				m_AdjustPalette1Controller = null;

				m_AdjustPalette2Controller.Dispose();
				m_AdjustPalette2Controller = null;

				m_Guide.Dispose();
				m_Guide = null;
			}

			CursorManager.getInstance().Destroy ();
		}

		/// <summary>
		/// The sender window identifies which palette was closed, and the matching show/hide toggle
		/// runs.
		/// </summary>
		private void HandlePaletteCloseBoxClicked(Object sender, EventArgs e)
		{
			NSWindow win = sender as NSWindow;
			if( win == m_Guide.Window ){
				ToggleShowHideGuidePanel( win );
			} else if ( win == m_AdjustPalette1Controller.Window || win == m_AdjustPalette2Controller.Window ){ 
				ToggleShowHideAdjustPanel( win );
			}
		}

        public bool bSavingInCloseOperation
        {
            get { return m_bSavingInCloseOperation; }
        }

        /// <summary>
        /// Closing is refused, with the close button disabled, while this last-active window has an
        /// apply-misc request running. Otherwise the button is disabled and the delegate's
        /// closeReviewWindow: is queued with zero delay, and true is returned.
        /// </summary>
        public bool WindowShouldClose(NSObject sender)
        {
			NSWindow win = sender as NSWindow;
			LanveNorUtility.Log("Start");
			if( win == this.Window && m_MP.checkFuncImage() == true && this.ManageNumber == m_MP.reviewWindowInfoManagement.lastActiveWindowNo &&
				EReturnStatus.RETURN_EXECUTING == m_MP.getRequestProcessExecute(E_RPEventID._REQUEST_APPLY_MISC_V2_)){
				LanveNorUtility.Log("Cancel Return");
				this.Window.StandardWindowButton(NSWindowButton.CloseButton).Enabled = false;
				return false;
			}

			LanveNorUtility.Log("Closing run");

			// The save prompt is shown at most once per close. It is skipped for error closes and
			// for deleted files.
			if ( rvToolController.IsModified
			     && !m_reviewWindowErrorClose
			     && m_eDeleted == DeleteState.Exist
			     && !m_bSavingInCloseOperation) {

                 m_bSavingInCloseOperation = true;
                 this.ConfirmNotSaveFunc();
				
			}

			this.Window.StandardWindowButton(NSWindowButton.CloseButton).Enabled = false;
			(NSApplication.SharedApplication.Delegate as AppDelegate).PerformSelector(new Selector("closeReviewWindow:"), this.Window, 0);
            return true;
        }

		/// <summary>
		/// Updates the check state only for adjustmentSetting: items, based on the current filter
		/// mode.
		/// </summary>
		public void OnUpdateMenuItem(ref NSMenuItem anItem)
		{
			if (anItem.Action == new Selector ("adjustmentSetting:")) {
				nint nTag = anItem.Tag;
                EmFilterMode eFilterMode = this.rvToolController.FilterMode;
                switch (eFilterMode)
                {
                    case EmFilterMode.FILTER_MODE_NORMAL:
                        // In normal mode every tag at or below Normal is checked. When SPPA can be
                        // selected, only the tag equal to eSppaSection minus 1 stays on; for
                        // example, section 3 leaves only tag 2 checked.
                        anItem.State = ((int)AdjustingMenuItemTag.Normal >= nTag) ? NSCellStateValue.On : NSCellStateValue.Off;
                        if (BusinessLogic.CanSppaSelect(m_item.imageFileInfoItem.imageFileInfo))
                        {
                            int tmpValue = (int)this.rvToolController.eSppaSection - 1;
                            if (((int)AdjustingMenuItemTag.Normal >= nTag) && ((int)tmpValue != nTag))
                            {
                                anItem.State = NSCellStateValue.Off;
                            }
                        }
                        break;
                    case EmFilterMode.FILTER_MODE_RECIPE:
                        anItem.State = ((int)AdjustingMenuItemTag.BoFilter == nTag) ? NSCellStateValue.On : NSCellStateValue.Off;
                        break;
                    case EmFilterMode.JPEGTIFF_CUSTOM:
                        anItem.State = ((int)AdjustingMenuItemTag.BoFilterC == nTag) ? NSCellStateValue.On : NSCellStateValue.Off;
                        break;
                    default:
                        break;
                }
			}
		}
	}
}
