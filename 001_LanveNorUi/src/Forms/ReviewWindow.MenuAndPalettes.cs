/*
 * Decides, per menu item, whether a review-window command is enabled, reacts when the displayed
 * file disappears from disk, and sets the full-resolution toolbar and zoom/loupe state for a newly
 * loaded image. It also manages the adjustment palettes and guide dialog, which are static and so
 * shared by every review window. ValidateMenuItem first asks the app delegate, then picks a
 * FuncMenuEnable check by selector, and always hands the result back to the delegate to update the
 * item title. CreateAdjustPalette must run before CreateAdjustPalettePanel or UpdatePalettesOrder.
 * DisposeAdjustPalette stores the palette visibility bits in RevWindowPreference and clears the
 * statics so a later CreateAdjustPalette builds fresh ones.
 */
using System;
using System.Collections.Generic;

using LanveNor.Common;
using LanveNor.Main;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.View;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.AdustPalette;
using ImageDataFormatType = LanveNor.Manager.FileIOManager.EmImageDataFormatType;
using DortanexAltCommand = LanveNor.Ui.Control.CtmToolStrip.ECommands;
using LanveNor.Ui.ExPanel;
using LanveNor.Ui.Editor;
using SkiaSharp;
using LanveNor.Manager.ImageProcessingManager.ImageProcessor;
using LanveNor.Ui.Forms;
using System.Numerics;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using UIKit;
using Microsoft.Maui.Controls.Xaml;
using Foundation;
using CoreGraphics;
using Microsoft.Maui.Graphics;
using LanveNor.Main.Preference;
using NorvaTro.Common;
using LanveNor.Manager.FileIOManager.FileReader;
using Image = Microsoft.Maui.Controls.Image;
using LanveNor.Ui.Runtime;
//Code-Behind ファイル
namespace LanveNor.Ui.Forms {
	public partial class ReviewWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
	{
        /// <summary>
        /// Registers the method with the Objective-C runtime under the validateMenuItem: selector,
        /// so the platform can call it by that name to ask whether a menu item should be enabled.
        /// </summary>
        [Export("validateMenuItem:")]
        public bool ValidateMenuItem(UICommand anItem)
        {
            AppDelegate appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
            Console.WriteLine("Revi.ValidateMenuItem() --- in ["+anItem.Title+"]");
            // Starts as enabled, so an item whose selector matches none of the branches below
            // stays enabled as long as the app-level check passes.
            bool isenabled = true;
            // The app-level check runs first. When it returns false, none of the per-action checks
            // run, but the title update at the end still runs with the item disabled.
            if (!appDelegate.DisableItemIfNeeded(anItem))
            {
                isenabled = false;
            }
            else
            {
                // The loupe lock state is read once here and passed to every FuncMenuEnable helper
                // below.
                bool IsLoupeLockActive = this.pictureBox.LoupeLockActive;

                // The branches are tested in order against a Selector built from each action name,
                // and only the first match sets the result.
                if (anItem.Action == new ObjCRuntime.Selector("reviewNewDocument:"))
                {
                    // Opening a new review document also depends on how many review windows the
                    // app delegate currently counts.
                    isenabled = FuncMenuEnable.IsReviewFileOpenNew_SEPARATE(m_item, IsLoupeLockActive, appDelegate.ReviewWindowCount);
                }else if (anItem.Action == new ObjCRuntime.Selector("reviewSaveDocument:"))
                {
                    isenabled = FuncMenuEnable.IsReviewFileSaveDocument_SEPARATE(m_item, IsLoupeLockActive);
                }else if(anItem.Action == new ObjCRuntime.Selector("reviewShowInfoPanel:"))
                {
                    // The duplicate state goes to the helper as a bool that is true only for
                    // DuplicateImage.Duplicate; the same conversion is used by the edit and
                    // page-change checks below.
                    isenabled = FuncMenuEnable.IsReviewFilePhotoInfo_SEPARATE(m_item, IsLoupeLockActive, duplicateImage == DuplicateImage.Duplicate);
                    isenabled = FuncMenuEnable.IsReviewFilePhotoInfo_SEPARATE(m_item, IsLoupeLockActive, duplicateImage == DuplicateImage.Duplicate);
                }else if(anItem.Action == new ObjCRuntime.Selector("import:") || anItem.Action == new ObjCRuntime.Selector("export:"))
                {
                    isenabled = FuncMenuEnable.IsReviewFileImportExport_SEPARATE(m_item, IsLoupeLockActive);
                }else if(anItem.Action == new ObjCRuntime.Selector("ShowPrintDialogFromReview:"))
                {
                    isenabled = FuncMenuEnable.IsReviewFilePrint_SEPARATE(m_item, IsLoupeLockActive);
                }else if(anItem.Action == new ObjCRuntime.Selector("close:"))
                {
                    isenabled = FuncMenuEnable.IsReviewFileClose_SEPARATE(m_item, IsLoupeLockActive);
                }else if(anItem.Action == new ObjCRuntime.Selector("undo:"))
                {
                    // Undo and redo ask the app delegate's active review window, which may be a
                    // different window from this one.
                    isenabled = appDelegate.GetActiveReveiwWindow().isUndo();
                }else if(anItem.Action == new ObjCRuntime.Selector("redo:"))
                {
                    isenabled = appDelegate.GetActiveReveiwWindow().isRedo();
                }else if(anItem.Action == new ObjCRuntime.Selector("reviewRotateR:") | anItem.Action == new ObjCRuntime.Selector("reviewRotateL:"))
                {
                    isenabled = FuncMenuEnable.IsReviewEditRotateRorL_SEPARATE(m_item, IsLoupeLockActive, duplicateImage == DuplicateImage.Duplicate);
                }else if(anItem.Action == new ObjCRuntime.Selector("reviewMark:"))
                {
                    isenabled = FuncMenuEnable.IsReviewEditMark_SEPARATE(m_item, IsLoupeLockActive, duplicateImage == DuplicateImage.Duplicate);
                }else if(anItem.Action == new ObjCRuntime.Selector("reviewDelete:"))
                {
                    isenabled = FuncMenuEnable.IsReviewEditDelete_SEPARATE(m_item, IsLoupeLockActive, duplicateImage == DuplicateImage.Duplicate);
                }else if(anItem.Action == new ObjCRuntime.Selector("reviewLockFiles:"))
                {
                    isenabled = FuncMenuEnable.IsReviewEditLock_SEPARATE(m_item, IsLoupeLockActive, duplicateImage == DuplicateImage.Duplicate);
                }else if(anItem.Action == new ObjCRuntime.Selector("reviewX3fSetting:"))
                {
                    // The menu item carries its group as an NSNumber in PropertyList. The value
                    // plus one is cast to E_SPPA_SELECT_GROUP, so a tag of 2 selects the group
                    // whose underlying value is 3.
                    var tag =anItem.PropertyList as NSNumber;
                    int selectValue = (int)tag;
                    // The item is enabled only when that group's parameters are modified and the
                    // X3F helper below also agrees.
                    isenabled = isParamsModified((E_SPPA_SELECT_GROUP)(selectValue + 1));
                    if (isenabled)
                    {
                        isenabled = FuncMenuEnable.IsReviewEditX3f_SEPARATE(m_item, IsLoupeLockActive, duplicateImage == DuplicateImage.Duplicate);
                    }
                }else if(anItem.Action == new ObjCRuntime.Selector("moveBackward:"))
                {
                    // Uses the file-index stepper on the top toolbar to find the position of the
                    // current file among the files being stepped through.
                    CtmTextStepper textStepCon = this.frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FILE_IDX);
                    isenabled = FuncMenuEnable.IsReviewViewPageChange_SEPARATE(m_item, IsLoupeLockActive, duplicateImage == DuplicateImage.Duplicate);
                    if(isenabled)
                    {
                        // Backward is disabled on the first file. For example, with IntValue 1 and
                        // MinValue 1 the item is disabled even if the page-change check passed.
                        isenabled = !(textStepCon.IntValue == textStepCon.MinValue);
                    }
                }else if(anItem.Action == new ObjCRuntime.Selector("moveForward:"))
                {
                    CtmTextStepper textStepCon = this.frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FILE_IDX);
                    isenabled = FuncMenuEnable.IsReviewViewPageChange_SEPARATE(m_item, IsLoupeLockActive, duplicateImage == DuplicateImage.Duplicate);
                     if(isenabled)
                    {
                        // Forward is disabled when the stepper is at its MaxValue, mirroring the
                        // backward case.
                        isenabled = !(textStepCon.IntValue == textStepCon.MaxValue);
                    }
                }else if(anItem.Action == new ObjCRuntime.Selector("toggleDisplayLoupe:"))
                {
                    // Toggling the loupe depends on the camera capability, full-resolution mode,
                    // and whether the window is in single-image status.
                    isenabled = FuncMenuEnable.IsReviewBtnLoupeDisplay_SEPARATE(m_item, IsLoupeLockActive, m_capability, m_bFullResMode, m_eRevWindowSts == E_RevWindowStatus.RW_SINGLE);
                }else if(anItem.Action == new ObjCRuntime.Selector("loupeSize:"))
                {
                    // Loupe size needs the loupe to be on. Only when the item is enabled is its
                    // checkmark refreshed, through updateDispLoupeConTextChecked, which receives
                    // the item by reference.
                    isenabled= FuncMenuEnable.IsReviewContextLoupeSize_SEPARATE(m_item, IsLoupeLockActive, m_bFullResMode, pictureBox.LoupeMode == ELoupeMode.E_LOUPE_MODE_ON);
                    if(isenabled)
                    {
                        updateDispLoupeConTextChecked(ref anItem);
                    }
                }else if(anItem.Action == new ObjCRuntime.Selector("toggleDisplayRuler:"))
                {
                    isenabled = FuncMenuEnable.IsReviewViewRuler_SEPARATE(m_item, IsLoupeLockActive);
                }else if(anItem.Action == new ObjCRuntime.Selector("adjustmentSetting:"))
                {
                    isenabled = FuncMenuEnable.IsReviewAdjustModeFile_SEPARATE(m_item, IsLoupeLockActive);
                }else if(anItem.Action == new ObjCRuntime.Selector("toggleDisplayWarning:"))
                {
                    isenabled = FuncMenuEnable.IsReviewAdjustWarn_SEPARATE(m_item, IsLoupeLockActive);
                }else if(anItem.Action == new ObjCRuntime.Selector("toggleShowHideAdjustPanel:"))
                {
                    isenabled = FuncMenuEnable.IsReviewAdjustPalette_SEPARATE(m_item,IsLoupeLockActive);
                }else if(anItem.Action == new ObjCRuntime.Selector("toggleShowHideGuidePanel:"))
                {
                    isenabled = FuncMenuEnable.IsReviewAdjustGuide_SEPARATE(m_item, IsLoupeLockActive);
                }else if(anItem.Action == new ObjCRuntime.Selector("loupeSizeMenu:"))
                {
                    // Uses the same condition as loupeSize:, but does not refresh the checkmark.
                    isenabled = FuncMenuEnable.IsReviewContextLoupeSize_SEPARATE(m_item, IsLoupeLockActive, m_bFullResMode, pictureBox.LoupeMode == ELoupeMode.E_LOUPE_MODE_ON);
                }else if(anItem.Action == new ObjCRuntime.Selector("reviewFitIn:"))
                {
                    isenabled = FuncMenuEnable.IsReviewContextReviewFitIn_SEPARATE(m_item, IsLoupeLockActive, m_capability, m_bFullResMode, m_eRevWindowSts == E_RevWindowStatus.RW_SINGLE);
                }else if(anItem.Action == new ObjCRuntime.Selector("reviewZoom0250:"))
                {
                    // All five fixed-zoom selectors share this check with the current
                    // magnification. The zoom level named by the item itself is not passed in.
                    isenabled = FuncMenuEnable.IsReviewContextReviewSameSize_SEPARATE(m_item, IsLoupeLockActive, m_capability, m_bFullResMode, pictureBox.Magnification, m_eRevWindowSts == E_RevWindowStatus.RW_SINGLE);
                }else if(anItem.Action == new ObjCRuntime.Selector("reviewZoom0500:"))
                {
                    isenabled = FuncMenuEnable.IsReviewContextReviewSameSize_SEPARATE(m_item, IsLoupeLockActive, m_capability, m_bFullResMode, pictureBox.Magnification, m_eRevWindowSts == E_RevWindowStatus.RW_SINGLE);
                }else if(anItem.Action == new ObjCRuntime.Selector("reviewZoom1000:"))
                {
                    isenabled = FuncMenuEnable.IsReviewContextReviewSameSize_SEPARATE(m_item, IsLoupeLockActive, m_capability, m_bFullResMode, pictureBox.Magnification, m_eRevWindowSts == E_RevWindowStatus.RW_SINGLE);
                }else if(anItem.Action == new ObjCRuntime.Selector("reviewZoom2000:"))
                {
                    isenabled = FuncMenuEnable.IsReviewContextReviewSameSize_SEPARATE(m_item, IsLoupeLockActive, m_capability, m_bFullResMode, pictureBox.Magnification, m_eRevWindowSts == E_RevWindowStatus.RW_SINGLE);
                }else if(anItem.Action == new ObjCRuntime.Selector("reviewZoom4000:"))
                {
                    isenabled = FuncMenuEnable.IsReviewContextReviewSameSize_SEPARATE(m_item, IsLoupeLockActive, m_capability, m_bFullResMode, pictureBox.Magnification, m_eRevWindowSts == E_RevWindowStatus.RW_SINGLE);
                }
            }
            // Runs for every item, including ones disabled by the app-level check, and receives
            // the item by reference together with the final enabled flag.
            appDelegate.UpdateTitleStringFromState(ref anItem,isenabled);
            return (isenabled);
        }

        public void UpdateReviewWindowInitial()
        {
        }
        //タイマーイベント時のファイル存在復帰動作を行う
        public bool FuncFileWatch()
        {
            // Only windows in single-image status are checked; in any other status the method
            // returns false without touching the delete state.
            if (m_eRevWindowSts == E_RevWindowStatus.RW_SINGLE)
            {
                // ファイルがない場合
                if (!System.IO.File.Exists(m_item.FileName))
                {
                    //DeleteではなければDeleteにして終了
                    if (m_eDeleted != DeleteState.NeedDelete &&
                        m_eDeleted != DeleteState.Deleted)
                    {
                        // The first time the file is found missing, the state becomes NeedDelete
                        // and the index display is refreshed. Returns true so the caller knows
                        // something changed.
                        m_eDeleted = DeleteState.NeedDelete;
                        // Passes null to UpdateIndex rather than a new item.
                        UpdateIndex(null);
                        return true;
                    }
                    //Deleteならアクティブでない限り何もしない。アクティブなら閉じてEND_.Return(2)
                    else if (m_eDeleted == DeleteState.Deleted)
                    {

                        // In the Deleted state, the native UIWindow behind the MAUI window is
                        // ordered out first when it can be found, and then the MAUI window is
                        // closed. If the state is already NeedDelete, neither branch runs and the
                        // method returns false.
                        UIWindow uiw = ((Window)this.Window)?.Handler?.PlatformView as UIWindow;
                        if (null != uiw)
                        {
                            MacOSUtilsMgr.OrderOutWindow(uiw);
                        }
                        Application.Current.CloseWindow(this.Window);
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Every path through this method turns the zoom and loupe controls off. The method then
        /// chooses the full-resolution mode and the state of the FULLRES button from the
        /// preference, the capability, the data format and the file type.
        /// </summary>
        private void initFullResStatus()
        {
            // A format still undefined is looked up first, so the switches below see a real
            // format. Export and remote-camera resize files skip this lookup.
            if (m_item.imageFileInfoItem.imageFileInfo.DataFormat == (uint)ImageDataFormatType.E_IMAGE_DATA_FORMAT_UNDEF
                && m_item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.EXPORT_RESIZE_FILE 
                && m_item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.REMOTECAM_RESIZE_FILE)
            {
                MainProcess.MainProcess.getInstance().getInputImageDataformat(m_item.imageFileInfoItem.imageFileInfo);
            }

            //----------------------------------------------------------
            // Full Resolution mode
            //----------------------------------------------------------
            if (CommonPreference.bFullResolutionMode)
            {
                if (m_capability.IsSpecialUiFullRes())
                {
                    //fullresボタンが表示するようにする
                    //Dp3qはdisplayに表示しないのでfullresボタンは不要
                    switch (m_item.imageFileInfoItem.imageFileInfo.DataFormat)
                    {
                        // In both preference branches, the DP3Q formats listed here end with
                        // full-resolution mode off and the FULLRES button hidden.
                        case (uint)ImageDataFormatType.E_IMAGE_DATA_FORMAT_X3F_DP3Q_INTERPOLATED:
                        case (uint)ImageDataFormatType.E_IMAGE_DATA_FORMAT_X3F_DP3Q_INTERPOLATED_W_HOTPIX:
                        case (uint)ImageDataFormatType.E_IMAGE_DATA_FORMAT_X3F_DP3Q_V3:
                        case (uint)ImageDataFormatType.E_IMAGE_DATA_FORMAT_X3F_DP3Q_V3_W_HOTPIX:
                        case (uint)ImageDataFormatType.E_IMAGE_DATA_FORMAT_X3F_DP3Q_V4:
                        case (uint)ImageDataFormatType.E_IMAGE_DATA_FORMAT_X3F_DP3Q_V4_W_HOTPIX:
                        case (uint)ImageDataFormatType.E_IMAGE_DATA_FORMAT_X3F_DP3Q_UNKNOWN:
                        case (uint)ImageDataFormatType.E_IMAGE_DATA_FORMAT_X3F_DP3Q_UNKNOWN_W_HOTPIX:


                            // FullResで初期ロードされたときはフルレゾモードを解除する
                            m_bFullResMode = false;
                            setStatusZoomCtl(false);
                            setStatusLoupeCtl(false);
                           
                            // Hidden because these formats are not displayed in full resolution,
                            // so the button has no use.
                            frmToolStripTop.Button(DortanexAltCommand.BUTTONID_FULLRES).IsVisible = false;
                            break;
                        default:
                            // The button is made visible first, then hidden again below if the
                            // file turns out to be a resize file.
                            frmToolStripTop.Button(DortanexAltCommand.BUTTONID_FULLRES).IsVisible = true;
                            if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EXPORT_RESIZE_FILE ||
                                m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.REMOTECAM_RESIZE_FILE) 
                            {
                                // Export and remote-camera resize files never start in
                                // full-resolution mode.
                                m_bFullResMode = false;
                                setStatusZoomCtl(false);
                                setStatusLoupeCtl(false);

                                frmToolStripTop.Button(DortanexAltCommand.BUTTONID_FULLRES).IsVisible = false;
                                break;
                            }
                            // With the preference on and a supported format, the image starts in
                            // full-resolution mode and isMerrill is cleared.
                            this.pictureBox.isMerrill = false;
                            frmToolStripTop.Button(DortanexAltCommand.BUTTONID_FULLRES).IsVisible = true;
                            m_bFullResMode = true;
                            setStatusZoomCtl(false);
                            setStatusLoupeCtl(false);
                            frmToolStripTop.Button(DortanexAltCommand.BUTTONID_FULLRES).IsVisible = true;
                            break;
                    }
                }
                else
                {
                    // Without the special full-resolution capability, the mode is off and the
                    // button is hidden whatever the preference says.
                    this.pictureBox.isMerrill = false;
                    m_bFullResMode = false;
                    setStatusZoomCtl(false);
                    setStatusLoupeCtl(false);
                    frmToolStripTop.Button(DortanexAltCommand.BUTTONID_FULLRES).IsVisible = false;
                    
                }

            }
            //-----------------------------------------------------
            // 1:1モードOFF
            //-----------------------------------------------------
            else
            {
                // With the preference off, every path starts with full-resolution mode cleared.
                m_bFullResMode = false;

                if (m_capability.IsSpecialUiFullRes())
                {
                    switch (m_item.imageFileInfoItem.imageFileInfo.DataFormat)
                    {
                        case (uint)ImageDataFormatType.E_IMAGE_DATA_FORMAT_X3F_DP3Q_INTERPOLATED:
                        case (uint)ImageDataFormatType.E_IMAGE_DATA_FORMAT_X3F_DP3Q_INTERPOLATED_W_HOTPIX:
                        case (uint)ImageDataFormatType.E_IMAGE_DATA_FORMAT_X3F_DP3Q_V3:
                        case (uint)ImageDataFormatType.E_IMAGE_DATA_FORMAT_X3F_DP3Q_V3_W_HOTPIX:
                        case (uint)ImageDataFormatType.E_IMAGE_DATA_FORMAT_X3F_DP3Q_V4:
                        case (uint)ImageDataFormatType.E_IMAGE_DATA_FORMAT_X3F_DP3Q_V4_W_HOTPIX:
                        case (uint)ImageDataFormatType.E_IMAGE_DATA_FORMAT_X3F_DP3Q_UNKNOWN:
                        case (uint)ImageDataFormatType.E_IMAGE_DATA_FORMAT_X3F_DP3Q_UNKNOWN_W_HOTPIX:


                            // FullResで初期ロードされたときはフルレゾモードを解除する
                            m_bFullResMode = false;
                            setStatusZoomCtl(false);
                            setStatusLoupeCtl(false);

                            frmToolStripTop.Button(DortanexAltCommand.BUTTONID_FULLRES).IsVisible = false;
                            break;
                        default:
                            if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EXPORT_RESIZE_FILE ||
                                m_item.imageFileInfoItem.imageFileInfo.FileType ==EmFileType.REMOTECAM_RESIZE_FILE)
                            {
                                m_bFullResMode = false;
                                setStatusZoomCtl(false);
                                setStatusLoupeCtl(false);

                                frmToolStripTop.Button(DortanexAltCommand.BUTTONID_FULLRES).IsVisible = false;
                                break;
                            }
                            frmToolStripTop.Button(DortanexAltCommand.BUTTONID_FULLRES).IsVisible = true;
                            // In this branch a supported format keeps full-resolution mode off but
                            // sets isMerrill, the reverse of the preference-on branch.
                            this.pictureBox.isMerrill = true;
                            frmToolStripTop.Button(DortanexAltCommand.BUTTONID_FULLRES).Enabled = true;
                            setStatusZoomCtl(false);
                            setStatusLoupeCtl(false);
                            break;
                    }
                }
                else
                {
                    this.pictureBox.isMerrill = false;
                    frmToolStripTop.Button(DortanexAltCommand.BUTTONID_FULLRES).Enabled = false;
                    setStatusZoomCtl(false);
                    setStatusLoupeCtl(false);
                    frmToolStripTop.Button(DortanexAltCommand.BUTTONID_FULLRES).IsVisible = false;
                }
                // Re-evaluates the button's enabled state through ValidateToolbarItem, replacing
                // the Enabled values set at 311 and 320.
                frmToolStripTop.Button(DortanexAltCommand.BUTTONID_FULLRES).Enabled = ValidateToolbarItem(DortanexAltCommand.BUTTONID_FULLRES);
            }
            // Checked after both branches, so a snap resize file always ends in full-resolution
            // mode, even if a branch above turned it off.
            if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.SNAP_RESIZE_FILE)
            {
                m_bFullResMode = true;
                setStatusZoomCtl(false);
                setStatusLoupeCtl(false);

            }
        }
        /// <summary>
        /// Marks this window's file for deletion when the list contains its exact path. The check
        /// stops at the first match and does nothing for an empty list.
        /// </summary>
        public void Files2Trash(List<String> targets)
        {
            for (int i = 0; i < targets.Count; ++i)
            {
                // The comparison is exact, case-sensitive string equality, so a path spelled
                // differently from m_item.FileName does not match.
                if (targets[i] == m_item.FileName)
                {
                    m_eDeleted = DeleteState.NeedDelete;
                    return;
                }
            }
        }
        // 可視状態の[Adjustment Palette]の順番情報を更新
        public static void UpdatePalettesOrder( CtmPaletteDialog activeController )
        {

            // m_OrderedPalettes is shared by all windows and is ordered by activation, with the
            // most recent palette last. It must already exist, which means CreateAdjustPalette has
            // run.
            int index = m_OrderedPalettes.IndexOf(activeController);
            // <activeController>が未登録のとき
            if (index < 0)
            {
                m_OrderedPalettes.Add(activeController);
            }
            // 既登録で配列最終要素ではないとき
            else if (index != m_OrderedPalettes.Count-1)
            {

                // Moves the palette to the end. For example, activating A in [A, B, C] gives [B,
                // C, A]. Because Remove always comes before Add, a palette never appears twice.
                m_OrderedPalettes.Remove(activeController);
                m_OrderedPalettes.Add(activeController);
            }
            // 既登録かつ配列最終要素なら何もしない
        }
        //---------------------------------------------------------------
        // [Adjustment Palette]制御の一式を生成・初期化
        //---------------------------------------------------------------
        public static void CreateAdjustPalette()
        {
            // Only the first call creates anything. The null test is on palette 1 alone because
            // both palettes, the guide and the order list are always created together here.
            if (null == m_AdjustPalette1Controller)
            {
                m_AdjustPalette1Controller = new PaletteDialog1();
                m_AdjustPalette2Controller = new PaletteDialog2();
                m_Guide = new GuideDialog();

                m_OrderedPalettes = new List<CtmPaletteDialog>();
            }
        }
        //---------------------------------------------------------------
        // Adjustment Palette画面を生成・表示
        //---------------------------------------------------------------
        public static void CreateAdjustPalettePanel()
        {
            // Relies on CreateAdjustPalette having set these fields. Each palette builds its
            // panels only once, guarded by IsAddPanels.
            if (false == m_AdjustPalette1Controller.IsAddPanels)
            {
                m_AdjustPalette1Controller.AddPanels();
            }
            if (false == m_AdjustPalette2Controller.IsAddPanels)
            {
                m_AdjustPalette2Controller.AddPanels();
            }
            // Unlike the two palettes, the guide's AddPanels has no IsAddPanels guard and runs on
            // every call.
            m_Guide.AddPanels();
            
            // A separate window is shown only for a palette whose preference says it is not
            // docked.
            if ( ! RevWindowPreference.bDockingAdjustPalette1)
            {
                m_AdjustPalette1Controller.ShowWindowEx(m_AdjustPalette1Controller);
            }
            if (! RevWindowPreference.bDockingAdjustPalette2)
            {
                m_AdjustPalette2Controller.ShowWindowEx(m_AdjustPalette2Controller);
            }

            if (! RevWindowPreference.bDockingGuide)
            {
                m_Guide.ShowWindowEx(m_Guide);
            }
        }
        //---------------------------------------------------------------
        // [Adjustment Palette]関連のウィンドウを破棄する
        //---------------------------------------------------------------
        public static void DisposeAdjustPalette()
        {
            // Does nothing to the palettes when they were never created, but the cursor manager is
            // still destroyed at the end.
            if (null != m_AdjustPalette1Controller)
            {
                m_OrderedPalettes.Clear();

                m_AdjustPalette1Controller.closePreference();
                m_AdjustPalette2Controller.closePreference();

                // Visibility is written back to preferences only when preferences were loaded
                // earlier.
                if (true == m_bLoadedPreference)
                {
                    // パレットの初期状態を保存する
                    int const_a = 0, const_b = 0;
                    // Colorモード前半パレット+Colorモード後半パレットの表示状態を取得
                    uint dwPaletteStatePart1 = m_AdjustPalette1Controller.getPaletteState(EPaletteProcessMode.E_PROCESS_MODE_COLOR, ref const_a);
                    // After palette 1's call, const_a holds the number of palettes it reported,
                    // which is used as the shift below.
                    uint dwPaletteStatePart2 = m_AdjustPalette2Controller.getPaletteState(EPaletteProcessMode.E_PROCESS_MODE_COLOR, ref const_b);

                    // Colorモード後半パレットの表示状態をパレット数で左シフト
                    dwPaletteStatePart2 <<= const_a;

                    // Palette 2's bits sit above palette 1's. For example, if palette 1 reports 3
                    // palettes with bits 101 and palette 2 has bits 11, shifting gives 11000 and
                    // the combined value is 11101.
                    RevWindowPreference.uiPaletteState = dwPaletteStatePart1 | dwPaletteStatePart2;

                    // Monochromeモード前半パレット+Monochromeモード後半パレットの表示状態を取得
                    uint dwPaletteStatePart1BW = m_AdjustPalette1Controller.getPaletteState(EPaletteProcessMode.E_PROCESS_MODE_MONO, ref const_a);
                    // The mono calls refresh const_a, so the mono shift uses the count palette 1
                    // reports in mono mode.
                    uint dwPaletteStatePart2BW = m_AdjustPalette2Controller.getPaletteState(EPaletteProcessMode.E_PROCESS_MODE_MONO, ref const_b);

                    // Monochromeモード後半パレットの表示状態をパレット数で左シフト
                    dwPaletteStatePart2BW <<= const_a;

                    RevWindowPreference.uiPaletteStateBW = dwPaletteStatePart1BW | dwPaletteStatePart2BW;

                }


                m_Guide.closePreference();

                // Clearing these fields lets a later CreateAdjustPalette build new instances. The
                // order list is only emptied, not set to null.
                m_AdjustPalette1Controller = null;
                m_AdjustPalette2Controller = null;
                m_Guide = null;
            }

            // Runs whether or not the palettes existed.
            CursorManager.getInstance().Destroy();
        }
        // toggleButtonAdjustPalette_Click()内処理　チェックボックスのチェックが外れたときの処理
        private void HandlePaletteCloseBoxClicked(object sender, EventArgs e)
        {
            // The sender is matched against each dialog's native window. The guide toggles the
            // guide panel, either palette toggles the adjustment panel, and any other sender is
            // ignored.
            UIWindow? senderForm = sender as UIWindow;
            if (senderForm == m_Guide.GetUIWindow())
            {
                ToggleShowHideGuidePanel(senderForm);
            }
            else if ((senderForm == m_AdjustPalette1Controller.GetUIWindow()) || (senderForm == m_AdjustPalette2Controller.GetUIWindow()))
            {
                ToggleShowHideAdjustPanel(senderForm);
            }
        }
        /// <summary>
        /// Exposes m_bSavingInCloseOperation to callers as read-only.
        /// </summary>
        public bool bSavingInCloseOperation
        {
            get { return m_bSavingInCloseOperation; }
        }

    }
}
